/*
 * Draws an integer with sprite digits, commas and a sign. The atlas is split into consecutive
 * 13-image sets, called patterns, and every sprite shows images from the current pattern
 * m_NowPattern. Initialize fills the table and sets the starting pattern before creating sprites.
 * ChangeDisp shows a new value within the current pattern, while ChangePattern redraws the current
 * value in another pattern. SetAnime turns cycling on or off; while on, Update steps to the next
 * pattern every m_AnimeCount seconds and wraps to pattern 0 after the last.
 */
using UnityEngine;

/// <summary>
/// 数値割合UIユーティリティ [アニメーション]
/// </summary>
public class NumberAnime : NumberBase
{
    #region Constant
    /// <summary>
    /// Layout of one pattern: image k of pattern p sits at 13 * p + k in m_SpriteParam, e.g. digit
    /// 4 of pattern 2 is at index 30.
    /// </summary>
    public enum eSettingSub
	{
		FIRST_NUMBER_0 = 0,
		FIRST_NUMBER_1,
		FIRST_NUMBER_2,
		FIRST_NUMBER_3,
		FIRST_NUMBER_4,
		FIRST_NUMBER_5,
		FIRST_NUMBER_6,
		FIRST_NUMBER_7,
		FIRST_NUMBER_8,
		FIRST_NUMBER_9,
		FIRST_COMMA,
		FIRST_PLUS,
		FIRST_MINUS,
		MAX,
	}
	#endregion

    #region Field
	/// <summary>
	/// Computed from the atlas size in SetTextureAtlas; stays 0 if the atlas is too short.
	/// </summary>
	protected int m_MaxPattern;		// 総アニメーションパターン数
    /// <summary>
    /// Clamped by SetNowPattern and advanced modulo m_MaxPattern by UpdateAnime.
    /// </summary>
    protected int m_NowPattern;		// 現在表示中のアニメーションパターン

    /// <summary>
    /// True while UpdateAnime steps patterns; changed only by SetAnime.
    /// </summary>
    protected bool  m_BootAnime;
    /// <summary>
    /// Seconds gathered toward the next step; it keeps the leftover after each step.
    /// </summary>
    protected float m_AnimeTimer;
    /// <summary>
    /// Seconds per pattern, from SetAnime; at 0 or below, no step ever happens.
    /// </summary>
    protected float m_AnimeCount;
	#endregion

    #region Private Method
    
	/// <summary>
    /// Awake
    /// </summary>
    private void Awake()
	{
		Clear();

        m_MaxPattern = 0;
        m_NowPattern = 0;

        m_BootAnime = false;
        m_AnimeTimer = 0.0f;
        m_AnimeCount = 0.0f;
    }
    
	/// <summary>
    /// Update
    /// </summary>
    void Update()
    {
        // Runs every frame, but time is only counted while the animation is on.
        UpdateAnime();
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
    public static NumberAnime Initialize(GameSpriteMan.SpriteInit spriteInitBase, Transform parent, GameSpriteMan.SpriteInit[] spriteInit, InitParam initParam, int initPattern = 0)
	{
		// SetNowPattern must follow SetTextureAtlas, because its clamp uses the m_MaxPattern
		// computed there. While m_MaxPattern is still 0, any pattern of 0 or more becomes 0.
		GameObject parentChildObj = null;
		NumberAnime numberObj = null;

		// 親子付け用GameObject作成：
		parentChildObj = new GameObject(spriteInitBase.m_Name);
		if(parent != null)
		{
			parentChildObj.transform.parent = parent;
		}

		// 本体コンポーネント追加：
		numberObj = parentChildObj.AddComponent<NumberAnime>();

        // アトラステクスチャ設定：
        numberObj.SetTextureAtlas(spriteInit);

        // 現在のアニメーションパターン設定：
        numberObj.SetNowPattern(initPattern);

        // 表示設定：
        numberObj.InitDispParam(initParam);

        // 表示スプライト初期化：
        numberObj.InitSprite(spriteInitBase);

        numberObj.SetPosition((float)spriteInitBase.m_Rect.x, (float)spriteInitBase.m_Rect.y, spriteInitBase.m_Depth);

		return numberObj;
	}
    

    
	/// <summary>
	/// アトラステクスチャを設定
	/// </summary>
    public override void SetTextureAtlas(GameSpriteMan.SpriteInit[] spriteInit)
	{
		// A short atlas is only logged: m_MaxPattern stays 0 and this method allocates no table.
		if(spriteInit.Length < (int)eSettingSub.MAX)
		{
			Debug.LogError("Error : Use atlas data count, Need count difference. (" + spriteInit.Length + " <= " + (int)eSettingSub.MAX + ") object:" + transform.name);
			return;
		}

		m_EnableComma  = true;
		m_EnableSymbol = true;

		// アニメーションパターン総数计算：
		m_MaxPattern = spriteInit.Length / (int)eSettingSub.MAX;

		// 表示情報作成：
		int max = m_MaxPattern * (int)eSettingSub.MAX;

		// Integer division drops trailing images that do not fill a whole set: 40 entries give 3
		// patterns and a 39-slot table.
		m_SpriteParam = new SpriteChangeTexture[max];

		for(int i = 0; i < max; i++)
		{
            int changeIndex = i;

			// 使用しない画像を[コンマ][記号]を "0" 画像に変えて設定可能にする：
			changeIndex = (m_EnableComma  == false && i >= (int)eSettingSub.FIRST_COMMA) ? (int)eSettingSub.FIRST_NUMBER_0 : changeIndex;
			// Both flags are true here, so each slot i copies spriteInit[i]. A false flag would
			// send every slot from the comma or symbol index onward, across all patterns, to the
			// first zero image.
			changeIndex = (m_EnableSymbol == false && i >= (int)eSettingSub.FIRST_PLUS)  ? (int)eSettingSub.FIRST_NUMBER_0 : changeIndex;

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
            int no = numberWork % 10;
            // Digit d of the current pattern, e.g. pattern 1 and digit 5 give 18.
            int tableNo = ((int)eSettingSub.MAX * m_NowPattern) + no;

            GameSpriteMan.SpriteInit spriteInit = GetSpriteInit(i, tableNo);

            m_SpriteNumber[i] = MonoSingleton<GameSpriteMan>.instance.Create(spriteInit, GameSpriteMan.eOriginMode.CENTER, transform);
            m_SpriteNumber[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(spriteInit.m_Rect.x, spriteInit.m_Rect.y, spriteInit.m_Depth);

            // 表示/非表示設定：
            bool enable = (m_EmptyDisp0 == true || numberWork >= 1 || i == 0) ? true : false;	// ※0の場合、桁数にかかわらず、一番下のスプライトだけは表示を行う：

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteNumber[i].SetVisible(enable);

            // Once the value's digits run out, numberWork is 0 and higher places are hidden unless
            // m_EmptyDisp0 is set; the ones place always shows.
            numberWork /= 10;
        }

        // コンマスプライト作成：
        int commaNo = (int)eSettingSub.FIRST_COMMA;
        // One comma per full group of three places above the first: m_MaxDigit 4 gives 1, 7 gives
        // 2.
        m_SpriteCommaNum = (m_MaxDigit - 1) / 3;
        m_SpriteComma = new GameSprite2D[m_SpriteCommaNum];
        for(int i = 0; i < m_SpriteCommaNum; i++)
        {
			int no = commaNo;
            int tableNo = ((int)eSettingSub.MAX * m_NowPattern) + no;

			GameSpriteMan.SpriteInit spriteInit = GetSpriteInitComma(i, tableNo);

            m_SpriteComma[i] = MonoSingleton<GameSpriteMan>.instance.Create(spriteInit, GameSpriteMan.eOriginMode.CENTER, transform);
            m_SpriteComma[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(spriteInit.m_Rect.x, spriteInit.m_Rect.y, spriteInit.m_Depth);

			// 表示/非表示設定：
			bool enable = (m_EmptyDisp0 == true || m_NumberDigit >= (4 + (i * 3))) ? true : false;
			// Comma i also needs m_NumberDigit of at least 4 + 3i, unless m_EmptyDisp0 is set.
			enable &= m_UseComma;	// コンマは、使用する場合のみ表示処理を行う

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteComma[i].SetVisible(enable);
        }
        // 記号スプライト作成：
        {
			// The sign is shown only through this image choice, FIRST_PLUS or FIRST_MINUS, inside
			// the current pattern.
			int symbolNo = (m_MinusNumber == false) ? (int)eSettingSub.FIRST_PLUS : (int)eSettingSub.FIRST_MINUS;

            int no = symbolNo;
            int tableNo = ((int)eSettingSub.MAX * m_NowPattern) + no;

            GameSpriteMan.SpriteInit spriteInit = GetSpriteInitSymbol(tableNo);

            m_SpriteSymbol = MonoSingleton<GameSpriteMan>.instance.Create(spriteInit, GameSpriteMan.eOriginMode.CENTER, transform);
            m_SpriteSymbol.transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(spriteInit.m_Rect.x, spriteInit.m_Rect.y, spriteInit.m_Depth);

			// 表示/非表示設定：
			bool enable = true;
			enable &= m_UseSymbol;	// 記号は、使用する場合のみ表示処理を行う

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteSymbol.SetVisible(enable);
        }
    }
    
	/// <summary>
	/// ゲージを変更する
	/// </summary>
	public override void ChangeDisp(int number)
    {
        // The new value is stored first and read back through m_Number; the current pattern is
        // unchanged.
        SetNumber(number);

        int numberWork = m_Number;

        // 数字スプライト更新：
        for(int i = 0; i < m_SpriteNumberNum; i++)
        {
            int no = numberWork % 10;
            int tableNo = ((int)eSettingSub.MAX * m_NowPattern) + no;

			Vector3 pos = GetSpritePos(i, tableNo);

            m_SpriteNumber[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(pos.x, pos.y, pos.z);

            m_SpriteNumber[i].SetVertices(m_SpriteParam[tableNo].m_Rect.width, m_SpriteParam[tableNo].m_Rect.height, true);
			m_SpriteNumber[i].SetUv(m_SpriteParam[tableNo].m_TexUv, m_SpriteParam[tableNo].m_Rot);

            // 表示/非表示設定：
            bool enable = (m_EmptyDisp0 == true || numberWork >= 1 || i == 0) ? true : false;	// ※0の場合、桁数にかかわらず、一番下のスプライトだけは表示を行う：

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteNumber[i].SetVisible(enable);

            numberWork /= 10;
        }

        // コンマスプライト更新：
        int commaNo = (int)eSettingSub.FIRST_COMMA;
        // Commas are only moved and re-shown here; ChangePattern is the path that re-textures
        // them.
        for(int i = 0; i < m_SpriteCommaNum; i++)
        {
            int no = commaNo;
            int tableNo = ((int)eSettingSub.MAX * m_NowPattern) + no;

			Vector3 pos = GetSpritePosComma(i, tableNo);

            m_SpriteComma[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(pos.x, pos.y, pos.z);

            // 表示/非表示設定：
            bool enable = (m_EmptyDisp0 == true || m_NumberDigit >= (4 + (i * 3))) ? true : false;
			enable &= m_UseComma;	// コンマは、使用する場合のみ表示処理を行う

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteComma[i].SetVisible(enable);
        }
        // 記号スプライト更新：
        {
			int symbolNo = (m_MinusNumber == false) ? (int)eSettingSub.FIRST_PLUS : (int)eSettingSub.FIRST_MINUS;

            int no = symbolNo;
            int tableNo = ((int)eSettingSub.MAX * m_NowPattern) + no;

			Vector3 pos = GetSpritePosSymbol();

            m_SpriteSymbol.transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(pos.x, pos.y, pos.z);

            // Re-texturing the symbol makes a sign change swap the plus and minus images.
            m_SpriteSymbol.SetVertices(m_SpriteParam[tableNo].m_Rect.width, m_SpriteParam[tableNo].m_Rect.height, true);
            m_SpriteSymbol.SetUv(m_SpriteParam[tableNo].m_TexUv, m_SpriteParam[tableNo].m_Rot);
	
			// 表示/非表示設定：
			bool enable = true;
			enable &= m_UseSymbol;	// 記号は、使用する場合のみ表示処理を行う

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteSymbol.SetVisible(enable);
        }
    }
    
	/// <summary>
	/// アニメーションのオンオフ
	/// 引数：boot … trueならON（前回起動時falseなら初期パターンからアニメ開始）/falseならOFF
	/// 引数：time … １パターン当たりの時間（秒）
	/// 引数：pattern … アニメーション起動時にパターンを変更したい場合は指定する
	/// </summary>
	public override void SetAnime(bool boot, float time = 1.0f, int initPattern = 0)
    {
        // Any change of state, starting or stopping, redraws in initPattern, so stopping also
        // leaves that pattern on screen. A call with the same state keeps the current pattern.
        if(boot != m_BootAnime)
        {
            // 何らかの形で起動されたので、初期パターンに設定から開始：
            ChangePattern(initPattern);
        }
        m_BootAnime = boot;

        // The timer restarts, so the first step comes one full interval after this call.
        m_AnimeCount = time;
        m_AnimeTimer = 0.0f;	// ※念のためリセット：
    }

	/// <summary>
	/// アニメパターン変更
	/// </summary>
	public override bool ChangePattern(int pattern)
	{
		// Kept to report whether the requested pattern, after clamping, differs from the one shown
		// before.
		int bkPat = m_NowPattern;

		// アニメパターンを変更するための情報準備：
		SetNowPattern(pattern);

        // Every sprite is redrawn from the current value in the new pattern.
        int numberWork = m_Number;

        // 数字スプライト更新：
        for(int i = 0; i < m_SpriteNumberNum; i++)
        {
            int no = numberWork % 10;
            int tableNo = ((int)eSettingSub.MAX * m_NowPattern) + no;

			Vector3 pos = GetSpritePos(i, tableNo);

            m_SpriteNumber[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(pos.x, pos.y, pos.z);

            m_SpriteNumber[i].SetVertices(m_SpriteParam[tableNo].m_Rect.width, m_SpriteParam[tableNo].m_Rect.height, true);
			m_SpriteNumber[i].SetUv(m_SpriteParam[tableNo].m_TexUv, m_SpriteParam[tableNo].m_Rot);

            // 表示/非表示設定：
            bool enable = (m_EmptyDisp0 == true || numberWork >= 1 || i == 0) ? true : false;	// ※0の場合、桁数にかかわらず、一番下のスプライトだけは表示を行う：

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteNumber[i].SetVisible(enable);

            numberWork /= 10;
        }

        // コンマスプライト更新：
        int commaNo = (int)eSettingSub.FIRST_COMMA;
        for(int i = 0; i < m_SpriteCommaNum; i++)
        {
            int no = commaNo;
            int tableNo = ((int)eSettingSub.MAX * m_NowPattern) + no;

			Vector3 pos = GetSpritePosComma(i, tableNo);

            m_SpriteComma[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(pos.x, pos.y, pos.z);

            // Comma images are swapped here, unlike in ChangeDisp, so the commas match the new
            // pattern.
            m_SpriteComma[i].SetVertices(m_SpriteParam[tableNo].m_Rect.width, m_SpriteParam[tableNo].m_Rect.height, true);
			m_SpriteComma[i].SetUv(m_SpriteParam[tableNo].m_TexUv, m_SpriteParam[tableNo].m_Rot);

            // 表示/非表示設定：
            bool enable = (m_EmptyDisp0 == true || m_NumberDigit >= (4 + (i * 3))) ? true : false;
			enable &= m_UseComma;	// コンマは、使用する場合のみ表示処理を行う

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteComma[i].SetVisible(enable);
        }
        // 記号スプライト更新：
        {
			int symbolNo = (m_MinusNumber == false) ? (int)eSettingSub.FIRST_PLUS : (int)eSettingSub.FIRST_MINUS;

            int no = symbolNo;
            int tableNo = ((int)eSettingSub.MAX * m_NowPattern) + no;

			Vector3 pos = GetSpritePosSymbol();

            m_SpriteSymbol.transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(pos.x, pos.y, pos.z);

            m_SpriteSymbol.SetVertices(m_SpriteParam[tableNo].m_Rect.width, m_SpriteParam[tableNo].m_Rect.height, true);
            m_SpriteSymbol.SetUv(m_SpriteParam[tableNo].m_TexUv, m_SpriteParam[tableNo].m_Rot);
	
			// 表示/非表示設定：
			bool enable = true;
			enable &= m_UseSymbol;	// 記号は、使用する場合のみ表示処理を行う

            // 生成時には基本表示されるので、非表示に設定：
            m_SpriteSymbol.SetVisible(enable);
        }

		// UpdateAnime advances m_NowPattern before calling, so this returns false there, and that
		// caller ignores the result.
		return (bkPat != m_NowPattern) ? true : false;
    }

	/// <summary>
	/// 表示するパターンを変更する
	/// </summary>
    public void SetNowPattern(int pattern)
    {
		// Values at or above m_MaxPattern clamp to the last pattern: with 3 patterns, 5 becomes 2;
		// with none, 0.
		m_NowPattern = (pattern < m_MaxPattern) ? pattern : (m_MaxPattern > 0 ? m_MaxPattern - 1 : 0);
    }
    
	/// <summary>
	/// (内部処理用)アニメ更新
	/// </summary>
    protected void UpdateAnime()
    {
        if(m_BootAnime)
        {
            m_AnimeTimer += Time.deltaTime;

            // Only one step can happen per frame; a leftover still at or above the interval
            // triggers again on the next frame.
            if((m_AnimeCount > 0.0f) && (m_AnimeTimer >= m_AnimeCount))
            {
                // 次のパターン用の画像に変更してタイマーリセット：
                m_AnimeTimer -= m_AnimeCount;

                // 次の表示を設定：
                m_NowPattern = ((m_NowPattern + 1) % m_MaxPattern);

                // With 3 patterns, the order runs 0, 1, 2, 0.
                ChangePattern(m_NowPattern);
            }
        }
    }
    #endregion
}
