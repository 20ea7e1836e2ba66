/*
 * Shows a scrolling grid of ranking rows, each a plate sprite with rank, name, win, lose and point
 * texts laid over it. Initialize builds the window in a fixed order: it records the ranking type,
 * display parameters, plate sprite table and element IDs, and then InitSprite creates one plate
 * and five texts per slot. Each slot's data is fetched from MenuServerDataMan by element ID.
 * GetSpriteInit picks the plate, while InitSprite and RecycleItem fill the texts, and RecycleItem
 * refills a reused slot in place. m_FontVisible keeps each row's own text flag, so SetVisible can
 * show or hide whole rows without revealing the texts of rows whose data is not enabled.
 */
using UnityEngine;

public class ItemWindowRanking : ItemWindowBase
{

	// Private

	protected GameSpriteMan.SpriteInit[] m_SpriteInitRanking = null;
	

	// Item

	protected GameFont[] m_ItemParamRankingRank = null;
	/// <summary>
	/// Like the rank texts, there is one text per slot for each column. All five arrays are sized
	/// m_ItemMax.num in InitSprite and indexed by slot, not by element.
	/// </summary>
	protected GameFont[] m_ItemParamRankingName = null;
	protected GameFont[] m_ItemParamRankingWin = null;
	protected GameFont[] m_ItemParamRankingLose = null;
	protected GameFont[] m_ItemParamRankingPoint = null;
	/// <summary>
	/// Per-slot copy of the ranking data's m_Enable flag. SetFontVisible ANDs it with the row's
	/// visibility, so a row without enabled data shows its plate but none of its texts.
	/// </summary>
	private bool[] m_FontVisible = null;

	/// <summary>
	/// ランキングの種類.
	/// </summary>
	protected eRankingType m_RankingType = eRankingType.NORMAL;


	// キー.
	private enum eKind
	{
		/// <summary>
		/// Column keys. Each value indexes the five text offsets built in InitSprite, and MAX sizes
		/// that array, so a new column needs a new key before MAX.
		/// </summary>
		RANK	= 0,	// ランク.
		NAME,			// 名前.
		WIN,			// 勝利数.
		LOSE,			// 敗北数.
		POINT,			// プロレスポイント.
		MAX		= 5,	// 最大数.
	};

	private enum eType
	{
		/// <summary>
		/// Plate kinds. Each value indexes m_SpriteInitRanking in GetSpriteInit, so the table
		/// passed to Initialize needs at least four entries in this order.
		/// </summary>
		PLATE_NORMAL	= 0,	// 通常時プレート.
		PLATE_CHAMPION,			// ちゃんぴおん時プレート.
		PLATE_MINE,				// 自分のデータ.
		PLATE_DAILY_CHAMPION,	// 日間ちゃんぴおんのみのときのプレート
		MAX,					// 最大数.
	};

	/// <summary>
	/// ランキングの種類.
	/// </summary>
	public enum eRankingType
	{
		NORMAL			= 0,	// 通常ばーじょん.
		/// <summary>
		/// EVENT_ROB_STAR reuses the win and lose columns for other values. DAILY_CHAMPION blanks
		/// the number columns on champion rows and gives them their own plate.
		/// </summary>
		EVENT_ROB_STAR,			// イベント・ロブスター用.
		DAILY_CHAMPION,			// 日間チャンピオン用.
		MAX,					// 最大数.
	};

	/// <summary>
	/// 初期化のためのパラメータ格納用クラス.
	/// </summary>
	public class CreateParam
	{
		// メンバ.
		public GameSpriteMan.SpriteInit m_SpriteInitBase = null;
		public GameSpriteMan.SpriteInit[] m_SpriteInitRanking = null;
		public Transform m_Parent = null;
		public CsvToArray m_CsvToArray = null;
		public InitParam m_InitParam = null;
		/// <summary>
		/// Element IDs, each a key into the ranking data. m_IDNum is handed to InitItem together
		/// with them.
		/// </summary>
		public int[] m_IDList = null;
		public int m_IDNum = 0;
		/// <summary>
		/// Stays NORMAL when the constructor's last argument is left out.
		/// </summary>
		public eRankingType m_RankingType = eRankingType.NORMAL;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public CreateParam(GameSpriteMan.SpriteInit spriteInitBase, GameSpriteMan.SpriteInit[] spriteInitRanking, Transform parent, CsvToArray csvToArray, InitParam initParam, int[] idList, int idNum, eRankingType rankingType = eRankingType.NORMAL)
		{
			m_SpriteInitBase = spriteInitBase; 
			m_SpriteInitRanking = spriteInitRanking;
			m_Parent = parent;
			m_CsvToArray = csvToArray;
			m_InitParam = initParam;
			m_IDList = idList;
			m_IDNum = idNum;
			m_RankingType = rankingType;
		}
	}


	/// <summary>
	/// パラメータ初期化.
	/// </summary>
	private void Awake()
	{
		// Awake runs inside AddComponent in Initialize, so the NORMAL default set below is
		// overwritten later by SetRankingType.
		Clear();

		// レイヤー優先度を明示指定.
		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
		// イベント起動しなくともリサイクルを行うようにフラグをオフにする.
		m_DisableRecycle = true;
		// デフォルト.
		m_RankingType = eRankingType.NORMAL;
	}


	/// <summary>
	/// 更新.
	/// </summary>
	void Update()
	{
		// ポーズ中.
		if (MonoSingleton<GlobalScriptMan>.instance.IsPause())
		{
			// While paused, neither input nor recycling runs, so the list stays where it is.
			return;
		}

		// 操作更新.
		UpdateInput();
		// リサイクル更新.
		UpdateRecycle();
	}


	/// <summary>
	/// ウィンドウ初期化.
	/// </summary>
	public static ItemWindowRanking Initialize(CreateParam createParam)
	{
		// The calls below depend on their order. AddComponent triggers Awake, which resets the
		// ranking type, so SetRankingType must follow it. InitSpriteFix and InitItem must come
		// before InitSprite, which reads the plate table and the element list. SetPosition comes
		// last.
		GameObject itemWindowGenerator = null;
		ItemWindowRanking itemWindow = null;

		//------------------------------------------------------------
		// 自身を登録するGameObjectを作成.
		itemWindowGenerator = new GameObject(createParam.m_SpriteInitBase.m_Name);
		// ウィンドウ用のGameObjectを生成.
		if (createParam.m_Parent != null)
		{
			// With a null parent the window stays at the scene root.
			itemWindowGenerator.transform.parent = createParam.m_Parent;
		}

		//------------------------------------------------------------
		// アイテムウィンドウ初期化.
		itemWindow = itemWindowGenerator.AddComponent<ItemWindowRanking>();

		//------------------------------------------------------------
		// ランキングの種類を記録.
		itemWindow.SetRankingType(createParam.m_RankingType);

		// メッセージウィンド表示パラメータ初期化.
		itemWindow.InitDispParam(createParam.m_InitParam);

		// スプライト初期調整データを設定する.
		itemWindow.InitSpriteFix(createParam.m_SpriteInitRanking);

		// 要素数とスプライトIDを登録.
		itemWindow.InitItem(createParam.m_IDList, createParam.m_IDNum);

		// スプライト生成.
		itemWindow.InitSprite(createParam.m_SpriteInitBase);

		// 座標設定.
		float fPosX = createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width * 0.5f;
		// The base rect's x and y are moved back by half its width and height. For example, x 100
		// with width 400 gives fPosX -100.
		float fPosY = createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height * 0.5f;
		itemWindow.SetPosition(fPosX, fPosY, createParam.m_SpriteInitBase.m_Depth);

		return itemWindow;
	}


	/// <summary>
	/// スプライト生成.
	/// </summary>
	public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase)
	{
		// エレメントなしでは不正.
		if (m_ElementNum.num == 0)
		{
			// The error is only logged, and the method carries on. With no elements, every cell
			// below gets element ID 0 and so shows placeholder data.
			Debug.LogError("Error Element Num is 0.");
		}

		// 座標計算用に必要な情報を記録しておく.
		m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);

		// 親.
		m_SpriteParent = new GameObject("SpriteParent");
		// A child of this window, so it moves with it.
		m_SpriteParent.transform.parent = this.transform;

		// スプライト配列確保.
		m_SpriteItemNum			= m_ItemMax.num;
		// Every per-slot array is sized m_ItemMax.num, the number of sprite slots, which can be
		// fewer than the elements. The element index arrays are sized from the element count
		// instead.
		m_SpriteItem			= new GameSprite2D[m_SpriteItemNum];
		m_ElementDataIndexX		= new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY		= new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_DisableItem			= new bool[m_SpriteItemNum];

		m_ItemParamRankingRank	= new GameFont[m_SpriteItemNum];
		m_ItemParamRankingName	= new GameFont[m_SpriteItemNum];
		m_ItemParamRankingWin	= new GameFont[m_SpriteItemNum];
		m_ItemParamRankingLose	= new GameFont[m_SpriteItemNum];
		m_ItemParamRankingPoint	= new GameFont[m_SpriteItemNum];
		m_FontVisible			= new bool[m_SpriteItemNum];


		// スプライト生成.
		//
		// Ｘ・Ｙ軸で、インベントリ件数分のスプライトを生成.
		//
		int i = 0;
		for (int iItemV = 0; iItemV < m_ItemMax.y; iItemV++)
		{
			for (int iItemH = 0; iItemH < m_ItemMax.x; iItemH++)
			{
				// Maps a grid cell to an element index, column-major for horizontal scrolling and
				// row-major otherwise. For example, with m_ItemLineMax 2, the cell at row 1,
				// column 0 gives 2 when scrolling vertically and 1 when scrolling horizontally.
				int iIndex = ((int)m_ScrollDir == (int)eScrollDir.SCROLL_H) ? (iItemH * m_ItemLineMax + iItemV) : (iItemV * m_ItemLineMax + iItemH);
				// Cells past the end of the element list get ID 0, which the lookup below skips.
				int iElementID = ((iIndex < m_ElementNum.num) ? m_ElementList[iIndex] : 0);

				// 停止中(初回は必ずオン).
				m_DisableItem[i] = false;

				// スプライト生成.
				GameSprite2D itemSprite = CreateSprite(i, iElementID, iItemH, iItemV);

				// インデックス情報設定.
				m_ItemIndexList[i] = iIndex;


				//--------------------------------------------------------
				// 表示・非表示設定.
				bool enable = (((i + 1) <= m_ItemNum) ? true : false);
				// Only the first m_ItemNum slots show their plate. For example, with m_ItemNum 3,
				// slots 0 to 2 are shown and slot 3 is hidden, since 4 > 3.
				itemSprite.transform.GetComponent<Renderer>().enabled = enable;


				//--------------------------------------------------------
				// 個別表示情報.
				int rank			= i;
				// Placeholders are used when the ID is below 1 or no ranking data exists. Rank
				// then defaults to the slot number and flg stays false, so these texts are created
				// hidden.
				string name			= "dummy";
				int win				= 0;
				int lose			= 0;
				int wrestlerPoint	= 0;
				bool flg			= false;	// 自分のスコアがしっかり出たかどうか（ランキング外であれば非表示に）.
				bool champion		= false;
				bool isDailyChampion= false;	// 日間チャンピオンであるかどうか.

				if (iElementID >= 1)
				{
					// ランキングデータ取得.
					MenuServerDataMan.RankingParam rankingParam = MenuServerDataMan.GetComponent().GetRankingData(iElementID);
					if (rankingParam != null)
					{
						rank			= rankingParam.m_Rank;
						name			= rankingParam.m_UserName;
						win				= rankingParam.m_Win;
						lose			= rankingParam.m_Lose;
						wrestlerPoint	= rankingParam.m_WrestlerPoint;
						flg				= (rankingParam.m_Enable ? true : false);
						champion		= rankingParam.m_Champion;

						// 一部表示が特殊系はここで処理.

						// ロブスターイベント.
						if (m_RankingType == eRankingType.EVENT_ROB_STAR)
						{
							// 星の数をここの勝利数枠で動的に表示するので入れ替える.
							win = rankingParam.m_Value;
							// In the event ranking, the win column shows m_Value and the lose
							// column shows the real win count.
							lose = rankingParam.m_Win;
						}
						// 日間チャンピオン系.
						else if (m_RankingType == eRankingType.DAILY_CHAMPION)
						{
							if (champion)
							{
								// Only champion rows in the daily ranking get this flag, and it
								// blanks every column except the name.
								isDailyChampion = true;
							}
						}
					}
				}

				// フォント作成.
				Vector3[] vPosFont = new Vector3[(int)eKind.MAX] {
					new Vector3(m_ItemSize.x * -0.42f, m_ItemSize.y * -0.33f, -1.0f),
					new Vector3(m_ItemSize.x * -0.25f, m_ItemSize.y * -0.33f, -1.0f),
					new Vector3(m_ItemSize.x *  0.16f, m_ItemSize.y * -0.33f, -1.0f),
					new Vector3(m_ItemSize.x *  0.29f, m_ItemSize.y * -0.33f, -1.0f),
					new Vector3(m_ItemSize.x *  0.48f, m_ItemSize.y * -0.33f, -1.0f),
				};
				// The texts are parented to the plate sprite; SetVisible toggles them with the
				// plate but keeps them hidden while the row's text flag is off.
				Transform parent = m_SpriteItem[i].transform;
				// Text size for every CreateFont call below. The column offsets above are
				// fractions of m_ItemSize, so they scale with the plate. For example, rank sits
				// 0.42 item widths left of the plate's origin and points 0.48 to the right, all
				// 0.33 heights down at z -1.
				float fSizeW = 0.6f;

				// Stored so that SetVisible can later keep this row's texts hidden even while the
				// row itself is shown.
				m_FontVisible[i] = flg;
				// Texts start visible only if the slot is within m_ItemNum and the data is
				// enabled.
				enable &= flg;


				//------------------------------------------------------------
				// ランク.

				if (champion)
				{
					// ちゃんぴおんにおいては"C"に変更.
					m_ItemParamRankingRank[i] = CreateFont(isDailyChampion ? string.Empty : "C", parent, vPosFont[(int)eKind.RANK].x, vPosFont[(int)eKind.RANK].y, vPosFont[(int)eKind.RANK].z, fSizeW, (int)m_SpriteLayer, enable);
				}
				else
				{
					// Non-champion rows print the numeric rank. A champion row prints "C" instead,
					// and a daily champion row prints nothing in either case.
					m_ItemParamRankingRank[i] = CreateFont(isDailyChampion ? string.Empty : rank.ToString(), parent, vPosFont[(int)eKind.RANK].x, vPosFont[(int)eKind.RANK].y, vPosFont[(int)eKind.RANK].z, fSizeW, (int)m_SpriteLayer, enable);
				}
				// Rank is centred on its offset, the name is left-aligned and the three number
				// columns are right-aligned.
				m_ItemParamRankingRank[i].SetAnchor(TextAnchor.UpperCenter);

				//------------------------------------------------------------
				// ユーザー名.

				m_ItemParamRankingName[i] = CreateFont(name, parent, vPosFont[(int)eKind.NAME].x, vPosFont[(int)eKind.NAME].y, vPosFont[(int)eKind.NAME].z, fSizeW, (int)m_SpriteLayer, enable);
				m_ItemParamRankingName[i].SetAnchor(TextAnchor.UpperLeft);

				//------------------------------------------------------------
				// 勝利数.
				m_ItemParamRankingWin[i] = CreateFont(isDailyChampion ? string.Empty : win.ToString(), parent, vPosFont[(int)eKind.WIN].x, vPosFont[(int)eKind.WIN].y, vPosFont[(int)eKind.WIN].z, fSizeW, (int)m_SpriteLayer, enable);
				m_ItemParamRankingWin[i].SetAnchor(TextAnchor.UpperRight);

				//------------------------------------------------------------
				// 敗北数.
				m_ItemParamRankingLose[i] = CreateFont(isDailyChampion ? string.Empty : lose.ToString(), parent, vPosFont[(int)eKind.LOSE].x, vPosFont[(int)eKind.LOSE].y, vPosFont[(int)eKind.LOSE].z, fSizeW, (int)m_SpriteLayer, enable);
				m_ItemParamRankingLose[i].SetAnchor(TextAnchor.UpperRight);

				//------------------------------------------------------------
				// プロレスポイント.
				m_ItemParamRankingPoint[i] = CreateFont(isDailyChampion ? string.Empty : wrestlerPoint.ToString(), parent, vPosFont[(int)eKind.POINT].x, vPosFont[(int)eKind.POINT].y, vPosFont[(int)eKind.POINT].z, fSizeW, (int)m_SpriteLayer, enable);
				m_ItemParamRankingPoint[i].SetAnchor(TextAnchor.UpperRight);

				// Stops after m_ItemMax.num slots even if the grid has more cells. Setting both
				// counters to their limits also ends the outer loop, because it then increments
				// iItemV past m_ItemMax.y.
				i++;
				if (i >= m_ItemMax.num)
				{
					iItemH = m_ItemMax.x;
					iItemV = m_ItemMax.y;
					break;
				}
			}
		}

		// エレメント情報設定.
		InitElementIndex();
	}

	/// <summary>
	/// スプライト上書き用のパラメータのみを持ってくる.
	/// </summary>
	/// <param name="spriteInitRanking">スプライト上書きパラメータ</param>
	public void InitSpriteFix(GameSpriteMan.SpriteInit[] spriteInitRanking){
		// GetSpriteInit indexes this table by plate kind, so it must be set before InitSprite
		// creates any plate.
		m_SpriteInitRanking = spriteInitRanking;
	}

    ///----------------------------------------------
    /// @brief  Sprite初期化用のデータ取得予定のGetter.
    protected override GameSpriteMan.SpriteInit GetSpriteInit(int element, int iItemH, int iItemV)
    {
        // Plate choice: the normal plate by default, the player's own plate if m_Mine is set, and
        // a champion plate if m_Champion is set, which takes precedence over m_Mine. IDs below 1,
        // and IDs without data, keep the normal plate.
        GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();

        int type = (int)eType.PLATE_NORMAL;
        if (element >= 1)
        {
            // ランキングデータ取得.
            MenuServerDataMan.RankingParam rankingParam = MenuServerDataMan.GetComponent().GetRankingData(element);
            if (rankingParam != null)
            {
                type = rankingParam.m_Mine ? (int)eType.PLATE_MINE : type;
                if (rankingParam.m_Champion) {
                    if (m_RankingType == eRankingType.DAILY_CHAMPION) {
                        type = (int)eType.PLATE_DAILY_CHAMPION;
                    } else {
                        type = (int)eType.PLATE_CHAMPION;
                    }
                }
            }
        }

        Vector3 pos = GetSpritePos(iItemH, iItemV, m_ItemSize.x, m_ItemSize.y - 4); // y軸位置をそのままだと下に1サイズ空いて表示されるので, すこしずらして表示する
        // Starts from the base rect so the size carries over. Only position, depth, texture, UV,
        // rotation and name are replaced.
        spriteInit.m_Rect = m_SpriteInitBase.m_Rect;
        spriteInit.m_Rect.x = pos.x;
        spriteInit.m_Rect.y = pos.y;
        spriteInit.m_Depth = 0.0f;
        spriteInit.m_Tex = m_SpriteInitRanking[type].m_Tex;
        spriteInit.m_TexUv = m_SpriteInitRanking[type].m_TexUv;
        spriteInit.m_Rot = m_SpriteInitRanking[type].m_Rot;
        // Named by row and then column, so row 2, column 0 becomes "SpriteItem_2_0".
        spriteInit.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;

        return spriteInit;
    }

	/// <summary>
	/// 指定したスプライトを再利用する.
	/// </summary>
	protected override GameSprite2D RecycleItem(int elementIndex, int iIndex, int element, int iItemH, int iItemV)
	{
		//------------------------------------------------------------
		// 引数情報.

		// エレメント情報.
		int iElementID = element;

		//------------------------------------------------------------
		// ユーザーデータ


		// 個別表示情報.
		int rank					= iIndex;
		// Here iIndex is the slot, and it indexes the text arrays. Unlike in InitSprite, the name
		// defaults to empty and rank defaults to the slot number. Without data, flg stays false
		// and the slot's texts are hidden below.
		string name					= string.Empty;
		int win						= 0;
		int lose					= 0;
		int wrestlerPoint			= 0;
		bool flg					= false;	// 自分のスコアがしっかり出たかどうか（ランキング外であれば非表示に）.
		bool champion				= false;
		bool isDailyChampion		= false;	// 日間チャンピオンであるかどうか.


		if (iElementID >= 1)
		{
			// ランキングデータ取得.
			MenuServerDataMan.RankingParam rankingParam = MenuServerDataMan.GetComponent().GetRankingData(iElementID);
			if (rankingParam != null)
			{
				rank			= rankingParam.m_Rank;
				name			= rankingParam.m_UserName;
				win				= rankingParam.m_Win;
				lose			= rankingParam.m_Lose;
				wrestlerPoint	= rankingParam.m_WrestlerPoint;
				flg				= (rankingParam.m_Enable ? true : false);
				champion		= rankingParam.m_Champion;

				// 一部表示が特殊系はここで処理.

				// ロブスターイベント.
				if (m_RankingType == eRankingType.EVENT_ROB_STAR)
				{
					// 星の数をここの勝利数枠で動的に表示するので入れ替える.
					win = rankingParam.m_Value;
					// Same column swap and daily champion rule as in InitSprite, so a recycled row
					// reads the same as a freshly built one.
					lose = rankingParam.m_Win;
				}
				// 日間チャンピオン系.
				else if (m_RankingType == eRankingType.DAILY_CHAMPION)
				{
					if (champion)
					{
						isDailyChampion = true;
					}
				}
			}
		}


		//------------------------------------------------------------
		// スプライト再割当て.
		GameSprite2D itemSprite = ChangeSprite(iIndex, iElementID, iItemH, iItemV);

		//------------------------------------------------------------
		// ランク.

		if (champion)
		{
			// ちゃんぴおんにおいては"C"に変更.
			m_ItemParamRankingRank[iIndex].SetText(isDailyChampion ? string.Empty : "C");
		}
		else
		{
			// Texts are rewritten in place; none are recreated during recycling.
			m_ItemParamRankingRank[iIndex].SetText(isDailyChampion ? string.Empty : rank.ToString());
		}
		//------------------------------------------------------------
		// ユーザー名.
		{
			m_ItemParamRankingName[iIndex].SetText(name);
		}
		//------------------------------------------------------------
		// 勝利数.
		m_ItemParamRankingWin[iIndex].SetText(isDailyChampion ? string.Empty : win.ToString());
		//------------------------------------------------------------
		// 敗北数.
		m_ItemParamRankingLose[iIndex].SetText(isDailyChampion ? string.Empty : lose.ToString());
		//------------------------------------------------------------
		// プロレスポイント.
		m_ItemParamRankingPoint[iIndex].SetText(isDailyChampion ? string.Empty : wrestlerPoint.ToString());
		//------------------------------------------------------------
		// 表示・非表示.
		bool fonttEnable = flg;
		// Visibility here depends only on the data's m_Enable, not on m_ItemNum. It is saved so
		// that SetVisible and SetFontVisible keep these texts hidden while the flag is off.
		m_FontVisible[iIndex] = fonttEnable;
		m_ItemParamRankingRank[iIndex].SetVisible(fonttEnable);
		m_ItemParamRankingName[iIndex].SetVisible(fonttEnable);
		m_ItemParamRankingWin[iIndex].SetVisible(fonttEnable);
		m_ItemParamRankingLose[iIndex].SetVisible(fonttEnable);
		m_ItemParamRankingPoint[iIndex].SetVisible(fonttEnable);

		return itemSprite;
	}

	/// <summary>
	/// 表示・非表示設定.
	/// </summary>
	/// <param name="visible">true:表示する, false:表示しない</param>
	public override void SetVisible(bool visible)
	{
		// スプライト総数 > データ総数 なら, 内部で非表示になっているものは除外する.
		if (m_SpriteItemNum > m_ItemNum)
		{
			// Slots at or past m_ItemNum are hidden whatever visible is. For example, with 4 slots
			// and m_ItemNum 2, slots 2 and 3 stay off.
			for (int i = 0; i < m_SpriteItemNum; i++)
			{
				bool enable = ((i < m_ItemNum) ? visible : false);
				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = enable;
				// Each font and sprite is a child of the plate, so this turns all of them on or
				// off with their row; texts whose row flag is off stay hidden.
				foreach (Transform child in m_SpriteItem[i].transform)
				{
					child.GetComponent<Renderer>().enabled = enable;
				}
				// Runs after the child loop, which can switch text renderers back on, so that rows
				// whose flag is off end up hidden again.
				SetFontVisible(i, enable);
			}
		}
		else
		{
			for (int i = 0; i < m_SpriteItemNum; i++)
			{
				bool enable = ((i < m_ItemNum) ? visible : false);
				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = enable;
				foreach (Transform child in m_SpriteItem[i].transform)
				{
					child.GetComponent<Renderer>().enabled = enable;
				}
				SetFontVisible(i, enable);
			}
		}
		// 表示状態を記録.
		m_Visible = visible;
	}

	private void SetFontVisible(int i, bool enable)
	{
		// For example, a shown row (enable true) whose data flag is false has all five of its
		// texts hidden.
		bool fontEnable = enable && m_FontVisible[i];
		m_ItemParamRankingRank[i].SetVisible(fontEnable);
		m_ItemParamRankingName[i].SetVisible(fontEnable);
		m_ItemParamRankingWin[i].SetVisible(fontEnable);
		m_ItemParamRankingLose[i].SetVisible(fontEnable);
		m_ItemParamRankingPoint[i].SetVisible(fontEnable);
	}


	/// <summary>
	/// ネットワーク再接続などの際にテーブル生成しなおす
	/// </summary>
	public override void ChangeSprite()
	{
		// エレメントなしでは不正.
		if (m_ElementNum.num == 0)
		{
			// As in InitSprite, this is only logged.
			Debug.LogError("Error Element Num is 0.");
		}

		// Only the element index arrays are rebuilt. The existing plates and texts are reused
		// through RecycleItem.
		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];


		// スプライト生成.
		//
		// Ｘ・Ｙ軸で、インベントリ件数分のスプライトを生成.
		//
		int i = 0;
		for (int iItemV = 0; iItemV < m_ItemMax.y; iItemV++)
		{
			for (int iItemH = 0; iItemH < m_ItemMax.x; iItemH++)
			{
				// Row-major mapping: with m_ItemLineMax 3, row 1, column 2 gives element index 5.
				int iIndex = (iItemV * m_ItemLineMax + iItemH);
				int iElementID = ((iIndex < m_ElementNum.num) ? m_ElementList[iIndex] : 0);


				// i is the slot and is passed as RecycleItem's iIndex, so the same plate and texts
				// are refilled.
				GameSprite2D itemSprite = RecycleItem(iIndex, i, iElementID, iItemH, iItemV);

				// インデックス情報設定.
				m_ItemIndexList[i] = iIndex;
				
				// 表示・非表示設定.
				bool enable = (((i + 1) <= m_ItemNum) ? true : false);
				// The plate is shown only for the first m_ItemNum slots; the texts keep the flag
				// that RecycleItem gave them.
				itemSprite.transform.GetComponent<Renderer>().enabled = enable;

				i++;
				if (i >= m_ItemMax.num)
				{
					iItemH = m_ItemMax.x;
					iItemV = m_ItemMax.y;
					break;
				}
			}
		}
		// エレメント情報設定.
		InitElementIndex();
	}

	/// <summary>
	/// ランキングの種類を設定する.
	/// </summary>
	public void SetRankingType(eRankingType rankingType)
	{
		// InitSprite, RecycleItem and GetSpriteInit all read this value. If it changes after
		// InitSprite, built rows keep their old look until they are recycled.
		m_RankingType = rankingType;
	}
}
