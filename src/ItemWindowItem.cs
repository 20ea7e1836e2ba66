/*
 * Builds and runs a scrolling grid window of consumable items, where each slot shows an item icon
 * and an "X n" label with the held count read from ConsumeItemInfo. Initialize creates the
 * GameObject and then calls InitCsv, InitDispParam, InitItem, InitSprite and SetPosition in that
 * order, because InitSprite reads m_ItemMax, m_ElementNum and m_ElementList. InitSprite creates
 * one sprite and one label per slot. ChangeSprite repeats the same slot walk through RecycleItem
 * to refresh icons and counts in place. Update does nothing while the game is paused and otherwise
 * runs input and recycling.
 */
using UnityEngine;

public class ItemWindowItem : ItemWindowBase
{
	//=========================================================================================
	//!< Inner class
	//=========================================================================================
	public class CreateParam
	{
		public GameSpriteMan.SpriteInit m_SpriteInitBase;
		public Transform m_Parent;
		public CsvToArray m_CsvToArray;
		public ItemWindowBase.InitParam m_InitParam;
		public int[] m_IDList;
		public int m_IDNum;
		public CreateParam(
			GameSpriteMan.SpriteInit spriteInitBase,
			Transform parent,
			CsvToArray csvToArray,
			ItemWindowBase.InitParam initParam,
			int[] idList,
			int idNum
			)
		{
			m_SpriteInitBase	= spriteInitBase;
			m_Parent			= parent;
			m_CsvToArray		= csvToArray;
			m_InitParam			= initParam;
			m_IDList			= idList;
			m_IDNum				= idNum;
		}
	}
	//!< 番号
	private enum eKind
	{
		NUM = 0,

		MAX,
	}
	//メンバ
	//Component
	//Textなど
	protected GameFont[]	m_ItemParamItemNum;
	protected int[]			m_ItemParamItemHaveNum;
	//=========================================================================================
	//!< メソッド
	//=========================================================================================
	/*
		アタッチされたインスタンスが初期化されるときに1度だけ呼ばれる
		ゲームオブジェクトが非アクティブでも呼ばれる
		初回のUpdateの前に呼ばれる
	*/
	//初期化
	private void Awake()
	{
		Clear();

		// The same layer is passed to CreateFont, so the count labels share the window's layer.
		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
	}
	//更新
	private void Update()
	{
		if (MonoSingleton<GlobalScriptMan>.instance.IsPause()) return;

		UpdateInput();
		UpdateRecycle();
	}

	//---------------------------------------
	//生成
	public static ItemWindowItem Initialize(CreateParam createParam)
	{
		//生成情報
		GameObject	newObj		= null;			//生成オブジェクト
		ItemWindowItem	ui			= null;			//生成コンポーネント
		Transform	parent		= null;			//親

		//生成
		newObj	= new GameObject(createParam.m_SpriteInitBase.m_Name);

		//親
		parent = createParam.m_Parent;
		// With a null parent the object stays at the scene root.
		if(parent != null)
		{
			newObj.transform.parent = parent;
		}

		//コンポーネント
		ui = newObj.AddComponent<ItemWindowItem>();

		//初期化
		ui.InitCsv(createParam.m_CsvToArray);
		ui.InitDispParam(createParam.m_InitParam);
		ui.InitItem(createParam.m_IDList,createParam.m_IDNum);
		ui.InitSprite(createParam.m_SpriteInitBase);
		// The rect's x and y are treated as its centre, so for example x=100 and width=40 pass 80
		// as the left edge.
		ui.SetPosition(createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width*0.5f,
							createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height*0.5f,
							createParam.m_SpriteInitBase.m_Depth);

		return ui;
	}
	//---------------------------------------
	//初期化
	public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase)
	{
		//初期情報
		m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);

		//スプライトの親の初期化
		m_SpriteParent = new GameObject("SpriteParent");
		m_SpriteParent.transform.parent = transform;

		//各アイテム
		m_SpriteItemNum				= m_ItemMax.num;
		m_SpriteItem				= new GameSprite2D[m_SpriteItemNum];
		// These index arrays are sized from the element count, not the slot count.
		m_ElementDataIndexX			= new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY			= new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_DisableItem				= new bool[m_SpriteItemNum];
		m_ItemParamItemNum			= new GameFont[m_SpriteItemNum];
		m_ItemParamItemHaveNum		= new int[m_SpriteItemNum];

		//スプライトの初期情報の作成
		int	cnt	= 0;
		for (int iItemV = 0; iItemV < m_ItemMax.y; iItemV++)
		{
			for (int iItemH = 0; iItemH < m_ItemMax.x; iItemH++)
			{
				//アイテムに割り当てるデータ配列のインデックス算出
				int	elementIndex	= m_ScrollDir == eScrollDir.HORIZONTAL ?
										iItemH * m_ItemLineMax + iItemV :	//横スクロール
										iItemV * m_ItemLineMax + iItemH;	//縦スクロール

				// Slots past the element list get element 0, which marks a blank slot and skips
				// the held count lookup.
				int	element			= elementIndex < m_ElementNum.num ?
										m_ElementList[elementIndex] : 0;	//0=空白

				//consumeIDはelementを使うとめんどいのでそのまま使う
				int	consumeID = element;
				int	haveNum	= consumeID > 0 ?
							MonoSingleton<ConsumeItemInfo>.instance.GetHaveNum(consumeID) : 0;

				//管理用のフラグ
				m_DisableItem[cnt]		= false;

				//スプライトの作成
				GameSprite2D	spr = CreateSprite(cnt,element,iItemH,iItemV);
				//どのアイテムかの格納
				m_ItemIndexList[cnt] = elementIndex;

				// Slots at index m_ItemNum or above are hidden; with m_ItemNum=5, the slot with
				// cnt=5 is hidden.
				bool						isVisible	= cnt + 1 > m_ItemNum ? false : true;
				spr.transform.GetComponent<Renderer>().enabled	= isVisible;

				m_ItemParamItemHaveNum[cnt]	= haveNum;

				//それぞれの座標変換 式 *m_ItemSize*0.58f+m_ItemPadding→これは親に追加することで対応

				Vector3[]		position	= new Vector3[(int)eKind.MAX] {
					new Vector3(m_ItemSize.x*0.58f, m_ItemSize.y*-0.15f, -1f),						//NUM
				};

				Transform		group		= m_SpriteItem[cnt].transform;
				int				kind		= (int)eKind.NUM;
				m_ItemParamItemNum[cnt]		= CreateFont("X " + m_ItemParamItemHaveNum[cnt],group,position[kind].x,position[kind].y,position[kind].z,0.6f,(int)m_SpriteLayer,isVisible);	//数表示

				// Stops after m_ItemMax.num slots even if the x by y grid is larger; setting both
				// counters to their limits and breaking leaves both loops.
				if (++cnt >= m_ItemMax.num)
				{
					iItemH = m_ItemMax.x;
					iItemV = m_ItemMax.y;
					break;
				}
			}
		}
		// Called after m_ItemIndexList is filled for every created slot.
		InitElementIndex();
	}

	//----------------------------------------
	//スプライトの個別生成
	protected override GameSpriteMan.SpriteInit GetSpriteInit(int element,int iItemH,int iItemV)
	{
		GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();

		//consumeIDはelementを使うとめんどいのでそのまま使う
		int id = element;

		//座標を算出
		Vector2 pos = GetSpritePos(iItemH,iItemV);

		//パラメータ設定
		spriteInit.m_Rect       = m_SpriteInitBase.m_Rect;
		spriteInit.m_Rect.x     = pos.x;
		spriteInit.m_Rect.y     = pos.y;
		spriteInit.m_Depth      = 0.0f;
		spriteInit.m_Tex        = MonoSingleton<GameDataMan>.instance.LoadTexture(MenuCommon.GetConsumeItemIconTexturePath(id, false));
		// The UV rect covers the whole texture in pixel units.
		spriteInit.m_TexUv      = new Rect(0.0f,0.0f,spriteInit.m_Tex.width,spriteInit.m_Tex.height);
		spriteInit.m_Rot        = false;
		spriteInit.m_Name		= "SpriteItem_" + iItemV + "_" + iItemH;

		return spriteInit;
	}

	//---------------------------------------
	//アイテムの更新
	protected override GameSprite2D RecycleItem(int elementIndex,int iIndex,int element,int iItemH,int iItemV)
	{
		int consumeID = element;

		//持ってる数更新　表示のため
		int haveNum = consumeID <= 0 ? 0 : MonoSingleton<ConsumeItemInfo>.instance.GetHaveNum(consumeID);
		m_ItemParamItemHaveNum[iIndex]	= haveNum;

		GameSprite2D spr			= ChangeSprite(iIndex,element,iItemH,iItemV);
		m_ItemParamItemNum[iIndex].SetText("X " + m_ItemParamItemHaveNum[iIndex]);
		bool isVisible = haveNum <= 0 ? false : true;
		m_ItemParamItemNum[iIndex].SetVisible(isVisible);

		return spr;
	}
	//---------------------------------------
	//表示切替オーバーライド
	public override void SetVisible(bool visible)
	{
		// Either way, slots at index m_ItemNum or above stay hidden whatever visible is, and each
		// slot's child renderers, such as its count label, take the same state.
		if (m_SpriteItemNum > m_ItemNum)
		{
			for (int i = 0; i < m_SpriteItemNum; i++)
			{
				//表示ナンバーはcivisibleで対応
				bool	isVisible	= i < m_ItemNum ? visible : false;

				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = isVisible;

				foreach (Transform tran in m_SpriteItem[i].transform)
				{
					tran.GetComponent<Renderer>().enabled = isVisible;
				}
			}
		}
		else
		{
			for (int i = 0; i < m_SpriteItemNum; i++)
			{
				//表示ナンバーはcivisibleで対応
				bool isVisible = i < m_ItemNum ? visible : false;

				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = isVisible;
				foreach(Transform tran in m_SpriteItem[i].transform)
				{
					tran.GetComponent<Renderer>().enabled = isVisible;
				}
			}
		}

		// Showing the window redraws the cursor at m_SelectCursor, while hiding it only turns off
		// the cursor renderer if a cursor exists.
		if (visible)
		{
			SetCursor(m_SelectCursor);
		}
		else
		{
			if(m_SpriteCursor)
			{
				m_SpriteCursor.transform.GetComponent<Renderer>().enabled	= false;
			}
		}
		m_Visible							= visible;
	}

	//リスト全体更新
	public override void ChangeSprite()
	{
		//各アイテム
		m_ElementDataIndexX			= new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY			= new int[MenuCommon.ArraySize(m_ElementNum.num)];

		//スプライトの初期情報の作成
		int	cnt	= 0;
		for (int iItemV = 0; iItemV < m_ItemMax.y; iItemV++)
		{
			for (int iItemH = 0; iItemH < m_ItemMax.x; iItemH++)
			{

				//アイテムに割り当てるデータ配列のインデックス算出
				int	elementIndex	= m_ScrollDir == eScrollDir.HORIZONTAL ?
										iItemH * m_ItemLineMax + iItemV :	//横スクロール
										iItemV * m_ItemLineMax + iItemH;	//縦スクロール
				int	element			= elementIndex < m_ElementNum.num ?
										m_ElementList[elementIndex] : 0;	//0=空白

				//スプライトの更新
				GameSprite2D	spr = RecycleItem(elementIndex,cnt,element,iItemH,iItemV);
				//どのアイテムかの格納
				m_ItemIndexList[cnt] = elementIndex;

				// The slot sprite is hidden by slot index, but its label's visibility was already
				// set from the held count in RecycleItem.
				bool isVisible = cnt + 1 > m_ItemNum ? false : true;

				spr.transform.GetComponent<Renderer>().enabled	= isVisible;
				if (++cnt >= m_ItemMax.num)
				{
					iItemH = m_ItemMax.x;
					iItemV = m_ItemMax.y;
					break;
				}
			}
		}

		InitElementIndex();
	}
};
