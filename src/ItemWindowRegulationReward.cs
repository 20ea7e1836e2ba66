/*
 * Shows a scrolling grid of event reward rows: each slot is a plate carrying the points needed,
 * the reward's name and count, its icon and a claimed mark. Initialize sets the display
 * parameters, the two-entry icon sprite table and the element IDs before InitSprite builds every
 * slot, and then positions the window. Each element ID is a key into MenuServerDataMan's series
 * event point data; an ID of 0 or missing data yields point 0, the name "DisableData" and no
 * claimed mark. RecycleItem refills a reused slot in place, while SetVisible, ChangeSprite and
 * IsRewardComplete keep the claimed mark hidden unless that slot's reward is complete.
 */
using UnityEngine;

public class ItemWindowRegulationReward : ItemWindowBase
{
	/// <summary>
	/// Passed to GetItemNameAndValue as the line length at which long reward names wrap.
	/// </summary>
	private const int CHANGE_LINE_CHAR_NUM = 30; //名前を改行する際に使用する文字数

	// Private

	protected GameSpriteMan.SpriteInit[] m_SpriteInitReward = null;
	

	// Item

	protected GameFont[]			m_ItemParamRewardPoint = null;
	protected GameFont[] 			m_ItemParamRewardName = null;
	protected GameFont[] 			m_ItemParamRewardValue = null;
	/// <summary>
	/// Icon and claimed-mark sprites, one per slot, created as children of the slot's plate.
	/// SetVisible recognises the mark among those children by its transform.
	/// </summary>
	protected GameSprite2D[]		m_ItemParamRewardSpriteItem = null;
	protected GameSprite2D[] 		m_ItemParamRewardSpriteComplete = null;


	// キー.
	private enum eKind
	{
		/// <summary>
		/// Each value indexes the four offsets built in InitSprite, and MAX sizes that array.
		/// </summary>
		POINT	= 0,	// ポイント.
		NAME,			// 素材/アイテム名.
		ICON_ITEM,		// 素材/アイテムアイコン.
		ICON_COMPLETE,	// 報酬受け取り済みアイコン.
		MAX		= 4,	// 最大数.
	};

	private enum eType
	{
		/// <summary>
		/// Indexes m_SpriteInitReward, which needs at least two entries: the placeholder icon and
		/// the claimed mark.
		/// </summary>
		ICON_ITEM_DUMMY	= 0,	// アイテムアイコンダミー.
		ICON_COMPLETE,			// 報酬受け取り済みアイコン.
		MAX,					// 最大数.
	};

	/// <summary>
	/// 初期化のためのパラメータ格納用クラス.
	/// </summary>
	public class CreateParam
	{
		// メンバ.
		public GameSpriteMan.SpriteInit m_SpriteInitBase = null;
		public GameSpriteMan.SpriteInit[] m_SpriteInitReward = null;
		public Transform m_Parent = null;
		public CsvToArray m_CsvToArray = null;
		public InitParam m_InitParam = null;
		/// <summary>
		/// Element IDs, each used as a key into the series event point data.
		/// </summary>
		public int[] m_IDList = null;
		public int m_IDNum = 0;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public CreateParam(GameSpriteMan.SpriteInit spriteInitBase, GameSpriteMan.SpriteInit[] spriteInitReward, Transform parent, CsvToArray csvToArray, InitParam initParam, int[] idList, int idNum)
		{
			m_SpriteInitBase = spriteInitBase; 
			m_SpriteInitReward = spriteInitReward;
			m_Parent = parent;
			m_CsvToArray = csvToArray;
			m_InitParam = initParam;
			m_IDList = idList;
			m_IDNum = idNum;
		}
	}


	/// <summary>
	/// パラメータ初期化.
	/// </summary>
	private void Awake()
	{
		// Runs during AddComponent in Initialize, before any other setup call.
		Clear();

		// レイヤー優先度を明示指定.
		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
	}


	/// <summary>
	/// 更新.
	/// </summary>
	void Update()
	{
		// ポーズ中.
		if (MonoSingleton<GlobalScriptMan>.instance.IsPause())
		{
			// While paused, neither input nor recycling runs.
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
	public static ItemWindowRegulationReward Initialize(CreateParam createParam)
	{
		// InitSpriteFix and InitItem must come before InitSprite, which reads the icon table and
		// the element list. SetPosition comes last, once the sprites exist.
		GameObject itemWindowGenerator = null;
		ItemWindowRegulationReward itemWindow = null;

		//------------------------------------------------------------
		// 自身を登録するGameObjectを作成.
		itemWindowGenerator = new GameObject(createParam.m_SpriteInitBase.m_Name);
		// ウィンドウ用のGameObjectを生成.
		if (createParam.m_Parent != null)
		{
			itemWindowGenerator.transform.parent = createParam.m_Parent;
		}

		//------------------------------------------------------------
		// アイテムウィンドウ初期化.
		itemWindow = itemWindowGenerator.AddComponent<ItemWindowRegulationReward>();

		//------------------------------------------------------------
		// メッセージウィンド表示パラメータ初期化.
		itemWindow.InitDispParam(createParam.m_InitParam);

		// スプライト初期調整データを設定する.
		itemWindow.InitSpriteFix(createParam.m_SpriteInitReward);

		// 要素数とスプライトIDを登録.
		itemWindow.InitItem(createParam.m_IDList, createParam.m_IDNum);

		// スプライト生成.
		itemWindow.InitSprite(createParam.m_SpriteInitBase);

		// 座標設定.
		float fPosX = createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width * 0.5f;
		// Same half-size shift as in the ranking window: x 100 with width 400 gives -100.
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
			// The error is only logged; with no elements, every slot gets ID 0 and shows the
			// fallback texts.
			Debug.LogError("Error Element Num is 0.");
		}

		// 座標計算用に必要な情報を記録しておく.
		m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);

		// 親.
		m_SpriteParent = new GameObject("SpriteParent");
		m_SpriteParent.transform.parent = this.transform;

		// スプライト配列確保.
		m_SpriteItemNum					= m_ItemMax.num;
		// Per-slot arrays hold m_ItemMax.num entries and are filled slot by slot in the loop
		// below.
		m_SpriteItem					= new GameSprite2D[m_SpriteItemNum];
		m_ElementDataIndexX				= new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY				= new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_DisableItem					= new bool[m_SpriteItemNum];
		
		m_ItemParamRewardPoint			= new GameFont[m_SpriteItemNum];
		m_ItemParamRewardName			= new GameFont[m_SpriteItemNum];
		m_ItemParamRewardSpriteItem		= new GameSprite2D[m_SpriteItemNum];
		m_ItemParamRewardSpriteComplete	= new GameSprite2D[m_SpriteItemNum];


		// スプライト生成.
		//
		// Ｘ・Ｙ軸で、インベントリ件数分のスプライトを生成.
		//
		int i = 0;
		for (int iItemV = 0; iItemV < m_ItemMax.y; iItemV++)
		{
			for (int iItemH = 0; iItemH < m_ItemMax.x; iItemH++)
			{
				// Column-major for horizontal scrolling, row-major otherwise. For example, with
				// m_ItemLineMax 2, row 1, column 0 maps to 2 vertically and 1 horizontally.
				int iIndex = ((int)m_ScrollDir == (int)eScrollDir.SCROLL_H) ? (iItemH * m_ItemLineMax + iItemV) : (iItemV * m_ItemLineMax + iItemH);
				// Cells past the element list get ID 0, which is never looked up.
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
				// Only the first m_ItemNum slots show their plate.
				itemSprite.transform.GetComponent<Renderer>().enabled = enable;


				//--------------------------------------------------------
				// 個別表示情報.
				int iPoint					= iElementID;
				
				// イベント報酬.
				MenuServerDataMan.SeriesEventPointParam eventPointParam = (iPoint == 0) ? null : MenuServerDataMan.GetComponent().GetSeriesEventPointData(iPoint);
				
				
				// フォント作成.
				Vector3[] vPosFont = new Vector3[(int)eKind.MAX] {
					new Vector3(m_ItemSize.x * -0.28f, m_ItemSize.y *  -0.1f, -1.0f),
					new Vector3(m_ItemSize.x * -0.12f, m_ItemSize.y *  0.02f, -1.0f),
					new Vector3(m_ItemSize.x * -0.2f,  m_ItemSize.y *  0.0f,  -1.0f),
					new Vector3(m_ItemSize.x *  0.41f, m_ItemSize.y *  0.0f,  -1.5f),
				};
				// Offsets are fractions of m_ItemSize. The claimed mark uses z -1.5 against -1.0
				// for the other parts, so it sits at its own depth, 0.5 further along z.
				Transform parent = m_SpriteItem[i].transform;
				
				//------------------------------------------------------------
				// ポイント.
				{
					int kind = (int)eKind.POINT;
					// Reads "0" when there is no data for the slot.
					string name = ((eventPointParam != null) ? eventPointParam.m_Point : 0 ).ToString();
					m_ItemParamRewardPoint[i] = CreateFont(name,  parent, vPosFont[kind].x, vPosFont[kind].y, vPosFont[kind].z, 0.65f, (int)m_SpriteLayer, enable);
					m_ItemParamRewardPoint[i].SetAnchor(TextAnchor.UpperRight);
					m_ItemParamRewardPoint[i].SetLineSpacing(0.6f);
				}

				//------------------------------------------------------------
				// 素材「名前」・アイテム「名前 ×数量」.
				{
					int kind = (int)eKind.NAME;
					// Names wrap at 30 characters. With no data, the text is "DisableData".
					string name = (eventPointParam != null) ? 
									MenuCommon.GetItemNameAndValue(eventPointParam.m_ThisItemKind, 
																		eventPointParam.m_ThisItemID, 
																		eventPointParam.m_ThisItemNum, 
																		CHANGE_LINE_CHAR_NUM) : "DisableData";
					m_ItemParamRewardName[i] = CreateFont(name, parent, vPosFont[kind].x, vPosFont[kind].y, vPosFont[kind].z, 0.65f, (int)m_SpriteLayer, enable);
					m_ItemParamRewardName[i].SetAnchor(TextAnchor.MiddleLeft);
					m_ItemParamRewardName[i].SetLineSpacing(0.6f);

				}

				//------------------------------------------------------------
				// 報酬アイコン.
				{
					int kind				= (int)eKind.ICON_ITEM;
					int type				= (int)eType.ICON_ITEM_DUMMY;
					
					// Created from the placeholder entry first. With data, the texture is then
					// replaced; without data, the placeholder stays.
					m_ItemParamRewardSpriteItem[i] =  CreateSprite(m_SpriteInitReward[type], parent, vPosFont[kind].x, vPosFont[kind].y, vPosFont[kind].z, 1.0f, (int)m_SpriteLayer, enable);
					
					if(eventPointParam != null)
					{

						// アイテムアイコンテクスチャパス取得.
						string path = string.Empty;
						string name = string.Empty;
						// When the result is true, path names a standalone texture that is loaded
						// whole. Otherwise, path and name are handed to ChangeSpriteTexture.
						bool   bPath = MenuCommon.GetItemIconTexturePath(ref path, ref name , eventPointParam.m_ThisItemKind, eventPointParam.m_ThisItemID, true);

						// アイテムアイコン.		
						if (bPath)
						{
							Texture texture = MonoSingleton<GameDataMan>.instance.LoadTexture(path);
							m_ItemParamRewardSpriteItem[i].SetTexture(texture);

							// The UV rect spans the whole texture in pixels; for example, a 128 by
							// 128 texture gives (0, 0, 128, 128).
							Rect uvRect = new Rect(0.0f, 0.0f, texture.width, texture.height);
							m_ItemParamRewardSpriteItem[i].SetUv(uvRect);
						}
						else
						{
							m_ItemParamRewardSpriteItem[i].ChangeSpriteTexture(path, name, true);
						}
						
						if(MenuServerDataMan.eItemKind.PERFORMANCE == eventPointParam.m_ThisItemKind ||
						   MenuServerDataMan.eItemKind.VOICE == eventPointParam.m_ThisItemKind)
						{
							//アイコンが大きすぎるため少し小さくする
							m_ItemParamRewardSpriteItem[i].SetScale(0.87f, 0.87f);
						}
						else
						{
							// Other item kinds are reset to full scale, so a recycled sprite does
							// not keep the smaller size.
							m_ItemParamRewardSpriteItem[i].SetScale(1.0f, 1.0f);
						}
					}
				}

				//------------------------------------------------------------
				// 報酬受け取り完了アイコン.
				{
					int kind				= (int)eKind.ICON_COMPLETE;
					int type				= (int)eType.ICON_COMPLETE;
					bool flg				= (eventPointParam != null && eventPointParam.m_Complete ) ? true : false;
					// The mark starts visible only if the reward is complete and the slot lies
					// within m_ItemNum.
					bool fontEnable			= (flg && enable) ? true : false;

					m_ItemParamRewardSpriteComplete[i] =  CreateSprite(m_SpriteInitReward[type], parent, vPosFont[kind].x, vPosFont[kind].y, vPosFont[kind].z, 1.0f, (int)m_SpriteLayer, fontEnable);
				}

				i++;
				// Stops after m_ItemMax.num slots. Setting both counters to their limits also ends
				// the outer loop.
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
    public void InitSpriteFix(GameSpriteMan.SpriteInit[] spriteInitReward)
    {
        // InitSprite reads this table for the icon and mark sprites, so it must be set first.
        m_SpriteInitReward = spriteInitReward;
    }

    ///----------------------------------------------
    /// @brief  Sprite初期化用のデータ取得予定のGetter.
    protected override GameSpriteMan.SpriteInit GetSpriteInit(int element, int iItemH, int iItemV)
    {
        GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();

        // Every plate uses the base sprite's texture; only the position and name differ from cell
        // to cell.
        Vector3 pos = GetSpritePos(iItemH, iItemV);
        spriteInit.m_Rect = m_SpriteInitBase.m_Rect;
        spriteInit.m_Rect.x = pos.x;
        spriteInit.m_Rect.y = pos.y;
        spriteInit.m_Depth = 0.0f;
        spriteInit.m_Tex = m_SpriteInitBase.m_Tex;
        spriteInit.m_TexUv = m_SpriteInitBase.m_TexUv;
        spriteInit.m_Rot = m_SpriteInitBase.m_Rot;
        // Named by row and then column, such as "SpriteItem_1_3".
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
		int iElementID				= element;

		// ID 0 is not looked up, and both ID 0 and missing data give null.
		MenuServerDataMan.SeriesEventPointParam eventPointParam = (iElementID == 0) ? null : MenuServerDataMan.GetComponent().GetSeriesEventPointData(iElementID);
		
		// 個別表示情報.
		string name					= ((eventPointParam != null) ? eventPointParam.m_Point : 0).ToString();
		// Texts are worked out before the plate is reassigned, using the same fallbacks as
		// InitSprite.
		string itemName				= (eventPointParam != null) ? MenuCommon.GetItemNameAndValue(eventPointParam.m_ThisItemKind, 
																			eventPointParam.m_ThisItemID, 
																			eventPointParam.m_ThisItemNum, 
																			CHANGE_LINE_CHAR_NUM) : "DisableData";
				
		//------------------------------------------------------------
		// スプライト再割当て.
		GameSprite2D itemSprite = ChangeSprite(iIndex, iElementID, iItemH, iItemV);

		//------------------------------------------------------------
		// ポイント.
		{
			// iIndex is the slot and indexes the per-slot texts and sprites.
			m_ItemParamRewardPoint[iIndex].SetText(name);
		}


		//------------------------------------------------------------
		// 素材「名前」・アイテム「名前 ×数量」.
		{
			m_ItemParamRewardName[iIndex].SetText(itemName);
		}

		//------------------------------------------------------------
		// 報酬アイコン.
		{

			// Without data, the icon sprite is left as it was.
			if(eventPointParam != null)
			{

				// アイテムアイコンテクスチャパス取得.
				string path = string.Empty;
				string atlasName = string.Empty;
				bool   bPath = MenuCommon.GetItemIconTexturePath(ref path, ref atlasName, eventPointParam.m_ThisItemKind, eventPointParam.m_ThisItemID, true);

				// アイテムアイコン.		
				if (bPath)
				{
					Texture texture = MonoSingleton<GameDataMan>.instance.LoadTexture(path);
					m_ItemParamRewardSpriteItem[iIndex].SetTexture(texture);

					Rect uvRect = new Rect(0.0f, 0.0f, texture.width, texture.height);
					m_ItemParamRewardSpriteItem[iIndex].SetUv(uvRect);
				}
				else
				{
					m_ItemParamRewardSpriteItem[iIndex].ChangeSpriteTexture(path, atlasName, true);
				}

				if(MenuServerDataMan.eItemKind.PERFORMANCE == eventPointParam.m_ThisItemKind ||
				   MenuServerDataMan.eItemKind.VOICE == eventPointParam.m_ThisItemKind)
				{
					//アイコンが大きすぎるため少し小さくする
					m_ItemParamRewardSpriteItem[iIndex].SetScale(0.87f, 0.87f);
				}
				else
				{
					m_ItemParamRewardSpriteItem[iIndex].SetScale(1.0f, 1.0f);
				}
			}
		}

		//------------------------------------------------------------
		// 報酬受け取り完了アイコン.
		{
			bool flg				= (eventPointParam != null && eventPointParam.m_Complete ) ? true : false;
			// Here the mark follows m_Complete alone. ChangeSprite and SetVisible also apply the
			// row's m_ItemNum limit.
			m_ItemParamRewardSpriteComplete[iIndex].SetVisible(flg);
		}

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
			// Slots at or past m_ItemNum stay hidden whatever visible is.
			for (int i = 0; i < m_SpriteItemNum; i++)
			{
				bool enable = ((i < m_ItemNum) ? visible : false);
				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = enable;
				foreach (Transform child in m_SpriteItem[i].transform)
				{
					// The claimed mark is checked against the data through IsRewardComplete, so
					// showing a row never reveals the mark of an unclaimed reward. Every other
					// child follows the row.
					child.GetComponent<Renderer>().enabled = (child == m_ItemParamRewardSpriteComplete[i].transform) ? (enable && IsRewardComplete(i)) : enable;
				}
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
					child.GetComponent<Renderer>().enabled = (child == m_ItemParamRewardSpriteComplete[i].transform) ? (enable && IsRewardComplete(i)) : enable;
				}
			}
		}
		// 表示状態を記録.
		m_Visible = visible;
	}

	/// <summary>
	/// Whether the reward shown in the given slot has been claimed.
	/// </summary>
	private bool IsRewardComplete(int slot)
	{
		// The slot's element index comes from m_ItemIndexList, which InitSprite and ChangeSprite
		// fill. For example, slot 0 holding element index 4 looks up m_ElementList[4].
		int iIndex = m_ItemIndexList[slot];
		int iElementID = ((iIndex < m_ElementNum.num) ? m_ElementList[iIndex] : 0);
		// The data is fetched again on every call, so the result reflects whatever
		// GetSeriesEventPointData returns at that moment.
		MenuServerDataMan.SeriesEventPointParam eventPointParam = (iElementID == 0) ? null : MenuServerDataMan.GetComponent().GetSeriesEventPointData(iElementID);
		return (eventPointParam != null && eventPointParam.m_Complete);
	}


	/// <summary>
	/// ネットワーク再接続などの際にテーブル生成しなおす
	/// </summary>
	public override void ChangeSprite()
	{
		// エレメントなしでは不正.
		if (m_ElementNum.num == 0)
		{
			Debug.LogError("Error Element Num is 0.");
		}

		// Only the element index arrays are rebuilt; the plates and their parts are reused through
		// RecycleItem.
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
				// Same slot-to-element mapping as InitSprite, following the scroll direction.
				int iIndex = ((int)m_ScrollDir == (int)eScrollDir.SCROLL_H) ? (iItemH * m_ItemLineMax + iItemV) : (iItemV * m_ItemLineMax + iItemH);
				int iElementID = ((iIndex < m_ElementNum.num) ? m_ElementList[iIndex] : 0);


				// i is the slot and is passed as RecycleItem's iIndex, so the same sprites and
				// texts are refilled.
				GameSprite2D itemSprite = RecycleItem(iIndex, i, iElementID, iItemH, iItemV);

				// インデックス情報設定.
				m_ItemIndexList[i] = iIndex;
				
				// 表示・非表示設定.
				bool enable = (((i + 1) <= m_ItemNum) ? true : false);
				// The plate is shown only for the first m_ItemNum slots.
				itemSprite.transform.GetComponent<Renderer>().enabled = enable;

				// Slot visibility is applied last; the claimed mark stays shown only for completed
				// rewards, and slots past m_ItemNum stay hidden.
				m_ItemParamRewardPoint[i].SetVisible(enable);
				m_ItemParamRewardName[i].SetVisible(enable);
				m_ItemParamRewardSpriteItem[i].SetVisible(enable);
				m_ItemParamRewardSpriteComplete[i].SetVisible(enable && IsRewardComplete(i));

				i++;
				// Stops after m_ItemMax.num slots, as in InitSprite.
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
}
