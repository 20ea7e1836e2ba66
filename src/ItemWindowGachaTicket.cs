/*
 * Shows consumable items in a scrolling grid, each slot drawn as the item's icon with its name and
 * held count beside it. Element IDs are consumable item IDs looked up through ConsumeItemInfo. An
 * ID of zero or less stands for an empty slot with no name and a count of 0. Initialize sets up
 * CSV data, display parameters and the item list before InitSprite builds one sprite and two texts
 * per slot. When scrolling reuses a slot, RecycleItem fetches the new item's data and hides both
 * texts if the count is 0.
 */
using UnityEngine;

public class ItemWindowGachaTicket : ItemWindowBase
{
	/// <summary>
	/// Indexes the text offsets in InitSprite: NAME for the item name, NUM for the held count.
	/// </summary>
	private enum eKind
	{
		NAME = 0,	//アイテム名
		NUM,		//所持数

		MAX
	}

	public class CreateParam
	{
		public GameSpriteMan.SpriteInit m_SpriteInitBase;

		public Transform m_Parent;

		public CsvToArray m_CsvToArray;

		public ItemWindowBase.InitParam m_InitParam;

		public int[] m_IDList;

		public int m_IDNum;

		public CreateParam(GameSpriteMan.SpriteInit spriteInitBase, Transform parent, CsvToArray csvToArray, ItemWindowBase.InitParam initParam, int[] idList, int idNum)
		{
			m_SpriteInitBase = spriteInitBase;
			m_Parent = parent;
			m_CsvToArray = csvToArray;
			m_InitParam = initParam;
			m_IDList = idList;
			m_IDNum = idNum;
		}
	}

	/// <summary>
	/// Name text per slot, created under that slot's sprite transform.
	/// </summary>
	protected GameFont[] m_ItemParamItemName;
	/// <summary>
	/// Held-count text per slot, drawn as "X " followed by the number.
	/// </summary>
	protected GameFont[] m_ItemParamItemNum;
	/// <summary>
	/// Held count last read for each slot, used to build the count text.
	/// </summary>
	protected int[] m_ItemParamItemHaveNum;

	public ItemWindowGachaTicket()
	{
	}

	void Awake()
	{
		// Unity runs this inside AddComponent in Initialize, so Clear and the layer come before
		// the setup calls.
		this.Clear();

		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
	}

    void Update()
    {
        if(MonoSingleton<GlobalScriptMan>.instance.IsPause() == true) {
            return;
        }

		UpdateInput();
		UpdateRecycle();
	}

	//生成
    public static ItemWindowGachaTicket Initialize(ItemWindowGachaTicket.CreateParam  createParam)
	{
		// Setup runs InitCsv, InitDispParam, InitItem and InitSprite in that order; InitSprite
		// reads the counts and the element list that the earlier steps leave in place.
		GameObject obj = null;
		ItemWindowGachaTicket window = null;

		//表示名でオブジェクトを作成
		obj = new GameObject(createParam.m_SpriteInitBase.m_Name);
		if(createParam.m_Parent != null) {
			obj.transform.parent = createParam.m_Parent;
		}

		//メインオブジェクトの作成
		window = obj.AddComponent<ItemWindowGachaTicket>();

		//CSVデータのセット
		window.InitCsv(createParam.m_CsvToArray);

		//パラメータの初期化
		window.InitDispParam(createParam.m_InitParam);

		//アイテム数の初期化
		window.InitItem(createParam.m_IDList, createParam.m_IDNum);

		//スプライトの初期化
		window.InitSprite(createParam.m_SpriteInitBase);

		//座標設定
		window.SetPosition(
			(createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width*0.5f),
			(createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height*0.5f),
			createParam.m_SpriteInitBase.m_Depth
		);
		return window;
	}

	//スプライトを初期化
	public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase)
	{
		GameSprite2D spr = null;

		//初期スプライト
		m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);

		//スプライト親オブジェクトを作成
		m_SpriteParent = new GameObject("SpriteParent");
		m_SpriteParent.transform.parent = this.transform;

		//スプライト生成数
		m_SpriteItemNum = m_ItemMax.num;

		//アイテム用スプライト生成
		m_SpriteItem = new GameSprite2D[m_SpriteItemNum];

		//表示アイテム用データを確保
		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];

		//アイテムごとの非表示フラグ
		m_DisableItem = new bool[m_SpriteItemNum];

		//アイテム用文字
		m_ItemParamItemName = new GameFont[m_SpriteItemNum];
		m_ItemParamItemNum = new GameFont[m_SpriteItemNum];

		//アイテム所持数
		m_ItemParamItemHaveNum = new int[m_SpriteItemNum];

		//座標用インデックス初期化
		int index = 0;
		for(int j=0; j<m_ItemMax.y; j++) {
			for(int i=0; i<m_ItemMax.x; i++) {
				//スクロールに合わせたアイテムインデックスを求める
				int item = ((int)m_ScrollDir==(int)eScrollDir.X) ? (i*m_ItemLineMax + j) : (j*m_ItemLineMax + i);
				//表示用IDを取得
				int item_id = (item<m_ElementNum.num) ? m_ElementList[item] : (0);

				//アイテムデータ取得
				int consume_id = item_id;
				// IDs of zero or less skip the lookup, so empty slots get an empty name and a
				// count of 0 without calling ConsumeItemInfo.
				ConsumeItemData cs_data = (consume_id<=0) ? null : MonoSingleton<ConsumeItemInfo>.instance.GetData(consume_id);
				string item_name = (consume_id<=0)	? string.Empty : cs_data.Name;
				int item_num = (consume_id<=0) ? 0 : cs_data.HaveNum;

				//初期は表示しておく
				m_DisableItem[index] = false;

				//アイテム画像
				spr = CreateSprite(index, item_id, i, j);

				m_ItemIndexList[index] = item;

				//インデックス内ならば表示
				bool visible = ((index+1)>m_ItemNum) ? false : true;

				// In this first build, name and count are shown even for a held count of 0; only
				// RecycleItem hides them.
				spr.transform.GetComponent<Renderer>().enabled = visible;

				//アイテムパラメータの値を保存
				m_ItemParamItemHaveNum[index] = item_num;

				//テキスト
				Vector3[] ItemParamOffset = new Vector3[]{
					new Vector3(m_ItemSize.x*0.58f, m_ItemSize.y*-0.35f, -1.0f),
					new Vector3(m_ItemSize.x*0.58f, m_ItemSize.y*0.05f, -1.0f),
				};
				// The offsets scale with m_ItemSize. For an item 100 wide and 80 tall, the name
				// sits at (58, -28) and the count at (58, 4), both at z -1.
				Transform spr_buf = m_SpriteItem[index].transform;

				int offset_index;
				offset_index = (int)eKind.NAME;
				m_ItemParamItemName[index] = CreateFont(item_name, spr_buf,
					 ItemParamOffset[offset_index].x, ItemParamOffset[offset_index].y, ItemParamOffset[offset_index].z,
					 0.6f, (int)m_SpriteLayer, visible
				);
				offset_index = (int)eKind.NUM;
				m_ItemParamItemNum[index] = CreateFont("X " + m_ItemParamItemHaveNum[index], spr_buf,
					 ItemParamOffset[offset_index].x, ItemParamOffset[offset_index].y, ItemParamOffset[offset_index].z,
					 0.6f, (int)m_SpriteLayer, visible
				);

				index += 1;

				if(index >= m_ItemMax.num) {
					i = m_ItemMax.x; j = m_ItemMax.y;
					break;
				}
			}
		}

		//位置をテーブル再設定
		InitElementIndex();
	}

	//形を構成する情報を取得
	protected override GameSpriteMan.SpriteInit GetSpriteInit(int element, int iItemH, int iItemV)
	{
		GameSpriteMan.SpriteInit p = new GameSpriteMan.SpriteInit();

		int id = element;

		//座標は指定位置を返す
		Vector3 pos = GetSpritePos(iItemH, iItemV);
		p.m_Rect = m_SpriteInitBase.m_Rect;
		p.m_Rect.x = pos.x;
		p.m_Rect.y = pos.y;
		p.m_Depth = 0f;
		// Each item loads its own icon by ID, and the UV rect covers the whole texture in pixels,
		// e.g. 0 to 128 on both axes for a 128-pixel icon.
		string texture_path = MenuCommon.GetConsumeItemIconTexturePath(id, false);
		p.m_Tex = MonoSingleton<GameDataMan>.instance.LoadTexture(texture_path);
		p.m_TexUv = new Rect(0f, 0f, p.m_Tex.width, p.m_Tex.height);
		p.m_Rot = false;
		p.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;
		return	p;
	}

	//アイテムひとつを更新する
	protected override GameSprite2D RecycleItem(int elementIndex, int iIndex, int element, int iItemH, int iItemV)
	{
		GameSprite2D spr = null;

		int consume_id = element;
		// Same lookup as in InitSprite: an ID of zero or less means an empty name and a count of
		// 0.
		ConsumeItemData cs_data = (consume_id<=0) ? null : MonoSingleton<ConsumeItemInfo>.instance.GetData(consume_id);
		string item_name = (consume_id<=0)	? string.Empty : cs_data.Name;
		int item_num = (consume_id<=0) ? 0 : cs_data.HaveNum;

		//アイテムパラメータの値を保存
		m_ItemParamItemHaveNum[iIndex] = item_num;

		//アイテム画像変更
		spr = ChangeSprite(iIndex, element, iItemH, iItemV);

		//アイテムの値更新
		m_ItemParamItemName[iIndex].SetText(item_name);		//アイテム名
		m_ItemParamItemNum[iIndex].SetText("X " + item_num);		//所持数

		//所持してなければ非表示
		bool item_visible = (item_num<=0) ? false : true;
		m_ItemParamItemName[iIndex].SetVisible(item_visible);
		m_ItemParamItemNum[iIndex].SetVisible(item_visible);

		return	spr;
	}

	//表示切り替え
	public override void SetVisible(bool visible)
	{
		// Here sprites and their children share one mask, so icons show together with their texts.
		// Slots at or past m_ItemNum stay hidden, and the selection cursor follows visible.
		int i;

		//アイテムより大きい場合はスプライトを非表示
		if(m_SpriteItemNum > m_ItemNum) {
			for(i=0; i<m_SpriteItemNum; i++) {
				bool mask = (i<m_ItemNum) ? visible : false;
				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = mask;
				foreach(Transform trans in m_SpriteItem[i].transform) {
					trans.GetComponent<Renderer>().enabled = mask; ;
				}
			}
		}
		//アイテムよりスプライトの方が多い場合はアイテムの数だけ表示する
		else {
			for(i=0; i<m_SpriteItemNum; i++) {
				bool mask = (i<m_ItemNum) ? visible : false;
				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = mask;
				foreach(Transform trans in m_SpriteItem[i].transform) {
					trans.GetComponent<Renderer>().enabled = mask;
				}
			}
		}

		//演出用のカーソル生成(operaterの枠外)
		if(visible) {
			//表示ならば描画
			SetCursor(m_SelectCursor);
		} else {
			//非表示ならば非表示
			if(m_SpriteCursor) {
				// The cursor sprite may not exist yet, so it is hidden only when present.
				m_SpriteCursor.transform.GetComponent<Renderer>().enabled = false;
			}
		}
		m_Visible = visible;
	}

	//アイテム更新
	public override void ChangeSprite()
	{
		// Re-fills every slot through RecycleItem. Because index is raised before the test, index
		// > m_ItemNum here means the same as (index+1) > m_ItemNum in InitSprite.
		GameSprite2D spr;

		//表示アイテム用データを確保
		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];

		//座標用インデックス初期化
		int index = 0;
		for(int j=0; j<m_ItemMax.y; j++) {
			for(int i=0; i<m_ItemMax.x; i++) {
				//アイテムインデックスを求める
				int item = ((int)m_ScrollDir==(int)eScrollDir.X) ? (i*m_ItemLineMax + j) : (j*m_ItemLineMax + i);
				//表示IDを取得
				int item_id = (item<m_ElementNum.num) ? m_ElementList[item] : (0);

				//アイテム更新
				spr = RecycleItem(item, index, item_id, i, j);
				m_ItemIndexList[index] = item;

				index += 1;

				//インデックス内ならば表示
				bool visible = (index>m_ItemNum) ? false : true;

				spr.transform.GetComponent<Renderer>().enabled = visible;

				// Forcing i and j to their limits before the break ends both loops once
				// m_ItemMax.num slots are refreshed.
				if(index >= m_ItemMax.num) {
					i = m_ItemMax.x; j = m_ItemMax.y;
					break;
				}
			}
		}

		//位置をテーブル再設定
		InitElementIndex();
	}
}
