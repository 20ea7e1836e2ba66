/*
 * Draws an integer as a row of sprite digits, thousands commas and a leading plus or minus sign.
 * Every image comes from a 26-slot atlas table, whose second half is used when m_MinusNumber is
 * set. Initialize builds the GameObject and runs setup in a fixed order: atlas table, zero-display
 * flag, display parameters, sprite creation, then position. InitSprite creates one digit sprite
 * per m_MaxDigit place, (m_MaxDigit - 1) / 3 commas and one symbol. ChangeDisp reuses those same
 * sprites for a new value. A value of zero is passed to SetVisible as hidden unless m_AddDisp0 is
 * set.
 */
using UnityEngine;

/// <summary>
/// 数値割合UIユーティリティ [加減算タイプ]
/// </summary>
public class NumberAdd : NumberBase
{
    #region Constant
	/// <summary>
	/// Indexes 0–12 are the digit, comma, plus and minus images used when m_MinusNumber is false,
	/// and 13–25 repeat that order for when it is true. Adding SUB_NUMBER_0 (13) to an ADD index
	/// gives its counterpart, and MAX (26) is the table size.
	/// </summary>
	public enum eSettingSub
	{
		ADD_NUMBER_0 = 0,
		ADD_NUMBER_1,
		ADD_NUMBER_2,
		ADD_NUMBER_3,
		ADD_NUMBER_4,
		ADD_NUMBER_5,
		ADD_NUMBER_6,
		ADD_NUMBER_7,
		ADD_NUMBER_8,
		ADD_NUMBER_9,
		ADD_COMMA,
		ADD_PLUS,
		ADD_MINUS,
		SUB_NUMBER_0,
		SUB_NUMBER_1,
		SUB_NUMBER_2,
		SUB_NUMBER_3,
		SUB_NUMBER_4,
		SUB_NUMBER_5,
		SUB_NUMBER_6,
		SUB_NUMBER_7,
		SUB_NUMBER_8,
		SUB_NUMBER_9,
		SUB_COMMA,
		SUB_PLUS,
		SUB_MINUS,
		MAX,
	}
    #endregion

    #region Field
    /// <summary>
    /// When false, a value of exactly zero makes InitSprite and ChangeDisp pass false to
    /// SetVisible. It is set by SetAddDisp0 before InitSprite reads it.
    /// </summary>
    protected bool m_AddDisp0;
    #endregion

    #region Private Method
    /// <summary>
    /// Awake
    /// </summary>
    private void Awake()
	{
		Clear();

        m_AddDisp0 = false;

        // Allocated here because AddComponent runs Awake at once, so the 26-slot table exists
        // before Initialize calls SetTextureAtlas to fill it.
        m_SpriteParam = new SpriteChangeTexture[(int)eSettingSub.MAX];
	}
    
    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
    }

	/// <summary>
	/// OnDestroy
	/// </summary>
	void OnDestroy()
	{
	}
    #endregion

    #region Public Method

    /// <summary>
    /// 初期設定
    /// </summary>
    public static NumberAdd Initialize(GameSpriteMan.SpriteInit spriteInitBase, Transform parent, GameSpriteMan.SpriteInit[] spriteInit, InitParam initParam, bool addDisp0)
	{
		GameObject parentChildObj = null;
		NumberAdd numberObj = null;

		// 親子付け用GameObject作成：
		parentChildObj = new GameObject(spriteInitBase.m_Name);
		// With no parent, the new object stays at the scene root.
		if(parent != null)
		{
			parentChildObj.transform.parent = parent;
		}

		// 本体コンポーネント追加：
		numberObj = parentChildObj.AddComponent<NumberAdd>();

        // アトラステクスチャ設定：
        numberObj.SetTextureAtlas(spriteInit);

        // Must come before InitSprite, whose final zero check reads m_AddDisp0.
        numberObj.SetAddDisp0(addDisp0);

		// 表示設定：
		numberObj.InitDispParam(initParam);

        // 表示スプライト初期化：
        numberObj.InitSprite(spriteInitBase);

        // Done last, after every child sprite exists under this transform; the base rect's x and y
        // and its depth give the position.
        numberObj.SetPosition((float)spriteInitBase.m_Rect.x,(float)spriteInitBase.m_Rect.y,spriteInitBase.m_Depth); 

		return numberObj;
	}
    

    
	/// <summary>
	/// アトラステクスチャを設定
	/// </summary>
	public override void SetTextureAtlas(GameSpriteMan.SpriteInit[] spriteInit)
	{
		// A short atlas is only logged, and no slot of the table is filled.
		if(spriteInit.Length < (int)eSettingSub.MAX)
		{
			Debug.LogError("Error : Use atlas data count, Need count difference. (" + spriteInit.Length + " <= " + (int)eSettingSub.MAX + ") object:" + transform.name);
			return;
		}
		m_EnableComma  = true;
		m_EnableSymbol = true;

		// 表示情報作成：
		for(int i = 0; i < (int)eSettingSub.MAX; i++)
		{
            int changeIndex = i;

			// 使用しない画像を[コンマ][記号]を "0" 画像に変えて設定可能にする：
			changeIndex = (m_EnableComma  == false && i >= (int)eSettingSub.ADD_COMMA) ? (int)eSettingSub.ADD_NUMBER_0 : changeIndex;
			changeIndex = (m_EnableSymbol == false && i >= (int)eSettingSub.ADD_PLUS)  ? (int)eSettingSub.ADD_NUMBER_0 : changeIndex;

            m_SpriteParam[i] = new SpriteChangeTexture(spriteInit[changeIndex].m_Rect, spriteInit[changeIndex].m_TexUv, spriteInit[changeIndex].m_Rot, spriteInit[changeIndex].m_Tex);
		}
	}

    /// <summary>
    /// 表示データ初期化
    /// </summary>
    public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase)
    {
        m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);

        int numberWork = m_Number;

        // 数字スプライト作成：
        m_SpriteNumberNum = m_MaxDigit;
        m_SpriteNumber = new GameSprite2D[m_SpriteNumberNum];
        for(int i = 0; i < m_SpriteNumberNum; i++)
		{
			// Digits are taken lowest first, so i = 0 is the ones place; for 305 the loop yields
			// 5, 0, 3, then zeros.
			int no = numberWork % 10;
            // Negative values read the second half of the table, e.g. digit 7 becomes index 20,
            // SUB_NUMBER_7.
            no = m_MinusNumber ? ((int)eSettingSub.SUB_NUMBER_0 + no) : no;

			GameSpriteMan.SpriteInit spriteInit = GetSpriteInit(i, no);

            m_SpriteNumber[i] = MonoSingleton<GameSpriteMan>.instance.Create(spriteInit, GameSpriteMan.eOriginMode.CENTER, transform);
			m_SpriteNumber[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(spriteInit.m_Rect.x, spriteInit.m_Rect.y, spriteInit.m_Depth);

			// 表示/非表示設定：
			bool enable = (m_EmptyDisp0 == true || numberWork >= 1 || i == 0) ? true : false;	// ※0の場合、桁数にかかわらず、一番下のスプライトだけは表示を行う：

			// 生成時には基本表示されるので、非表示に設定：
            m_SpriteNumber[i].SetVisible(enable);

            // Once only leading zeros remain, numberWork is 0, which hides those places. With 305
            // and m_MaxDigit 5, places 3 and 4 stay hidden unless m_EmptyDisp0 is set.
            numberWork /= 10;
		}

        // コンマスプライト作成：
		int commaNo = (int)eSettingSub.ADD_COMMA;
        // One comma per full group of three places above the first: m_MaxDigit 3 gives 0, 4 gives
        // 1, 7 gives 2.
        m_SpriteCommaNum = (m_MaxDigit - 1) / 3;
        m_SpriteComma = new GameSprite2D[m_SpriteCommaNum];
		for(int i = 0; i < m_SpriteCommaNum; i++)
        {
			int no = commaNo;
            // The comma index 10 becomes 23, SUB_COMMA, for negative values.
            no = m_MinusNumber ? ((int)eSettingSub.SUB_NUMBER_0 + no) : no;

			GameSpriteMan.SpriteInit spriteInit = GetSpriteInitComma(i, no);

            m_SpriteComma[i] = MonoSingleton<GameSpriteMan>.instance.Create(spriteInit, GameSpriteMan.eOriginMode.CENTER, transform);
            m_SpriteComma[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(spriteInit.m_Rect.x, spriteInit.m_Rect.y, spriteInit.m_Depth);

			// 表示/非表示設定：
			bool enable = (m_EmptyDisp0 == true || m_NumberDigit >= (4 + (i * 3))) ? true : false;
			// Comma i also needs m_NumberDigit of at least 4 + 3i, i.e. 4 for the first comma and
			// 7 for the second, unless m_EmptyDisp0 is set.
			enable &= m_UseComma;	// コンマは、使用する場合のみ表示処理を行う

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteComma[i].SetVisible(enable);
        }
        // 記号スプライト作成：
        {
			int symbolNo = (m_MinusNumber == false) ? (int)eSettingSub.ADD_PLUS : (int)eSettingSub.ADD_MINUS;

            int no = symbolNo;
            // Non-negative values use ADD_PLUS (11). Negative ones take ADD_MINUS (12) plus 13,
            // landing on SUB_MINUS (25), so SUB_PLUS is never read.
            no = m_MinusNumber ? ((int)eSettingSub.SUB_NUMBER_0 + no) : no;

            GameSpriteMan.SpriteInit spriteInit = GetSpriteInitSymbol(no);

            m_SpriteSymbol = MonoSingleton<GameSpriteMan>.instance.Create(spriteInit, GameSpriteMan.eOriginMode.CENTER, transform);
            m_SpriteSymbol.transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(spriteInit.m_Rect.x, spriteInit.m_Rect.y, spriteInit.m_Depth);

			// 表示/非表示設定：
			bool enable = true;
			enable &= m_UseSymbol;	// 記号は、使用する場合のみ表示処理を行う

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteSymbol.SetVisible(enable);
        }

        // ゼロの値と、ゼロを表示しない場合で、0を表示する場合の例外処理：
        if(m_Number == 0)
        {
            // Only the zero case sets object-level visibility here; a nonzero value leaves it as
            // it was at creation.
            bool visible = (m_AddDisp0 == true)? true : false;
            SetVisible(visible);
        }
    }
    
	/// <summary>
	/// ゲージを変更する
	/// </summary>
	public override void ChangeDisp(int number)
    {
        // The stored value is updated first; everything below reads m_Number and m_MinusNumber,
        // not the argument.
        SetNumber(number);

        int numberWork = m_Number;

        // 数字スプライト更新：
        for(int i = 0; i < m_SpriteNumberNum; i++)
        {
            int no = numberWork % 10;
            no = m_MinusNumber ? ((int)eSettingSub.SUB_NUMBER_0 + no) : no;

			// Position is recomputed from the place and the new image index, then the quad is
			// resized to that image's rect and its UVs switched.
			Vector3 pos = GetSpritePos(i, no);

            m_SpriteNumber[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(pos.x, pos.y, pos.z);

            m_SpriteNumber[i].SetVertices(m_SpriteParam[no].m_Rect.width, m_SpriteParam[no].m_Rect.height, true);
			m_SpriteNumber[i].SetUv(m_SpriteParam[no].m_TexUv, m_SpriteParam[no].m_Rot);

            // 表示/非表示設定：
            bool enable = (m_EmptyDisp0 == true || numberWork >= 1 || i == 0) ? true : false;	// ※0の場合、桁数にかかわらず、一番下のスプライトだけは表示を行う：

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteNumber[i].SetVisible(enable);

            numberWork /= 10;
        }

        // コンマスプライト更新：
        int commaNo = (int)eSettingSub.ADD_COMMA;
        // Commas are only moved and re-shown; their images stay as chosen in InitSprite.
        for(int i = 0; i < m_SpriteCommaNum; i++)
        {
            int no = commaNo;
            no = m_MinusNumber ? ((int)eSettingSub.SUB_NUMBER_0 + no) : no;

			Vector3 pos = GetSpritePosComma(i, no);

            m_SpriteComma[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(pos.x, pos.y, pos.z);

            // 表示/非表示設定：
            bool enable = (m_EmptyDisp0 == true || m_NumberDigit >= (4 + (i * 3))) ? true : false;
			enable &= m_UseComma;	// コンマは、使用する場合のみ表示処理を行う

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteComma[i].SetVisible(enable);
        }
        // 記号スプライト更新：
        {
			int symbolNo = (m_MinusNumber == false) ? (int)eSettingSub.ADD_PLUS : (int)eSettingSub.ADD_MINUS;

            int no = symbolNo;
            no = m_MinusNumber ? ((int)eSettingSub.SUB_NUMBER_0 + no) : no;

			Vector3 pos = GetSpritePosSymbol();

            m_SpriteSymbol.transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(pos.x, pos.y, pos.z);

            // The symbol is re-textured, so a sign change swaps between the plus and minus images.
            m_SpriteSymbol.SetVertices(m_SpriteParam[no].m_Rect.width, m_SpriteParam[no].m_Rect.height, true);
            m_SpriteSymbol.SetUv(m_SpriteParam[no].m_TexUv, m_SpriteParam[no].m_Rot);

			// 表示/非表示設定：
			bool enable = true;
			enable &= m_UseSymbol;	// 記号は、使用する場合のみ表示処理を行う

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteSymbol.SetVisible(enable);
        }

        // ゼロの値と、ゼロを表示しない場合で、0を表示する場合の例外処理：
        {
            // Unlike InitSprite, this always sets visibility, so a display hidden at zero shows
            // again once the value is nonzero.
            bool visibleAlways = true;
            if(m_Number == 0)
            {
                visibleAlways = (m_AddDisp0 == true)? true : false;
            }
            SetVisible(visibleAlways);
        }
    }

    /// <summary>
    /// ゼロ表示値を設定する
    /// </summary>
    public void SetAddDisp0(bool addDisp0)
    {
        // Takes effect at the next InitSprite or ChangeDisp; this setter does not change
        // visibility itself.
        m_AddDisp0 = addDisp0;
    }

	#endregion
}
