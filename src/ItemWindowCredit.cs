/*
 * Turns a list of element IDs into a scrolling credits roll, built on the slot recycling of
 * ItemWindowBase. Each ID is a row number in CREDIT_TABLE. The row's pair picks a kind of text and
 * an index into one of four string arrays. Initialize creates the object and runs the setup calls
 * in a fixed order. InitSprite then builds one sprite and one text per slot. When scrolling reuses
 * a slot, RecycleItem reads the table again and restyles that slot's existing text. This class
 * turns each slot sprite's own renderer off wherever it touches it, so only the text children are
 * drawn.
 */
using UnityEngine;

public class ItemWindowCredit : ItemWindowBase
{
	/// <summary>
	/// The values match the first column of CREDIT_TABLE and are cast from it in GetCreditParam;
	/// MAX has no case there.
	/// </summary>
	public enum eKind
	{
		COMPANY,

		TITLE,

		HUMAN,

		SPECIAL,

		MAX
	}

	/// <summary>
	/// Collects the arguments for Initialize; m_IDList and m_IDNum go straight to InitItem, and
	/// each ID ends up as a CREDIT_TABLE row number.
	/// </summary>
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
	/// Holds the text and look of one credit line as built by GetCreditParam; the default
	/// constructor gives empty white text at size 1 at the slot origin.
	/// </summary>
	protected class TextParam
	{
		public string m_Text;

		public Vector3 m_Pos;

		public float m_Size;

		public FontStyle m_Style;

		public Color m_Color;

		public TextParam()
		{
			m_Text = string.Empty;
			m_Pos = Vector3.zero;
			m_Size = 1f;
			m_Style = FontStyle.Normal;
			m_Color = new Color(1f, 1f, 1f, 1f);
		}

		public TextParam(string text, Vector3 pos, float size, FontStyle style, Color color)
		{
			m_Text = text;
			m_Pos = pos;
			m_Size = size;
			m_Style = style;
			m_Color = color;
		}
	}

	/// <summary>
	/// One text object per slot, indexed like m_SpriteItem; each is created under its slot sprite's
	/// transform.
	/// </summary>
	protected GameFont[] m_ItemParamCreditName;

	/// <summary>
	/// Read when a CREDIT_TABLE row has kind COMPANY; GetCreditParam draws entry 0 larger and
	/// entries 1 and 3 in orange.
	/// </summary>
	private string[] COMPANY_NAME = new string[] {
		"King of Sports Sample Ring League",
		"DEVELOPMENT TEAM",
		"SAMPLE STUDIO LTD.",
		"MANAGEMENT TEAM",
		"Sample Ring League Ltd.",
	};

	/// <summary>
	/// Read for rows of kind TITLE, always drawn orange at size 0.5.
	/// </summary>
	private string[] TITLE_NAME = new string[] {
		"Director & Planner",
		"Programmer",
		"Designer",
		"Sound SE",
		"Special Thanks",
		"Management Planning Department",
		"Business Development Section",
		"Deputy Manager",
		"Public Relations Department Contents Section",
		"Public Relations Entertainment Management Section",
		"Public Relations Department Contents Section",
		"Image Content Production",
		"Trailer Director",
		"WEB System/Sample Web Systems Ltd.",
		"WEB Director/Sample Web Systems Ltd.",
		"Merchandise Department Logistics Section Manager",
		"Merchandise Department General Manager",
		"Management Planning Department Director",
		"Director",
		"President",
		"Chairman",
		"Northwind Holdings Ltd. President",
	};

	/// <summary>
	/// Read through the second column of rows of kind HUMAN, drawn white at size 0.46.
	/// </summary>
	private string[] HUMAN_NAME = new string[] {
		"Aiden Porter",
		"Bella Quinn",
		"Carl Ridley",
		"Dana Shore",
		"Evan Tate",
		"Fiona Upton",
		"Gavin Vale",
		"Hana Wells",
		"Ivan Yates",
		"Julia Zane",
		"Kyle Archer",
		"Lena Brooks",
		"Mason Clay",
		"Nora Dale",
		"Owen Ellis",
		"Paula Frost",
		"Quentin Grey",
		"Rita Hale",
		string.Empty,
		string.Empty,
		"Sam Irwin",
		"Tara Jules",
		"Umar Keene",
		"Vera Lane",
		"Wade Moss",
		"Xena North",
		"Yuri Oakes",
		"Zoe Pike",
		"Adam Reed",
		"Beth Stone ",
		"Cole Trent",
		"Dina Vance",
		"Eli Ward",
		"Faye York",
		"Glen Abbot",
		"Hugo Bell",
		"Iris Cole",
		"Jack Dunn",
		"Kara Eaton",
		"Liam Ford",
		"Mia Gates",
		"Nick Hart",
		"Olga Ives",
		"Pete Jory",
		string.Empty,
		"Rhea Knox (Sample Planning Ltd.)",
		"Seth Lowe (Northwind Holdings Ltd.)",
		string.Empty,
		string.Empty,
		string.Empty,
		"Sample Score Ltd.",
		"Sample Web Systems Ltd.",
		"Sample Music Ltd.",
		"Sample Portal Ltd.",
		"Sample Curry House Ltd.",
		"Sample Diner Ltd.",
		"Sample Daily News",
		"Sample Publishing Ltd.",
		"Sample Media Ltd.",
		"Sample Video Ltd.",
		"Sample Broadcast",
		"Northwind Holdings Ltd.",
		string.Empty,
		string.Empty,
		string.Empty,
	};

	/// <summary>
	/// Read for rows of kind SPECIAL; rows {3,0} pick entry 0, which the table places between
	/// groups and at both ends.
	/// </summary>
	private string[] SPECIAL_NAME = new string[] {
		string.Empty,
		"Dear Professional wrestlers,",
		"we are greatful for everyone's support.",
		"©Sample Ring League Ltd. ©SAMPLE STUDIO LTD.",
		"©Sample Artist / Sample Design Office.",
		"©Sample Mask League",
	};

	/// <summary>
	/// Each row is {kind, index}: the first value casts to eKind and the second indexes that kind's
	/// array. Slots past the element count use ID 0, so row 0 must stay a valid row. Example: row 4
	/// is {0,1}, which gives COMPANY_NAME[1] in orange at size 0.6. An ID at or beyond the row
	/// count throws on lookup.
	/// </summary>
	public static int[,] CREDIT_TABLE = new int[,] {
		{3,0},
		{0,0},
		{3,0},
		{3,0},
		{0,1},
		{3,0},
		{0,2},
		{3,0},

		{1,0},
		{2,0},
		{2,1},
		{2,2},
		{3,0},

		{1,1},
		{2,3},
		{2,4},
		{2,5},
		{2,6},
		{2,7},
		{3,0},

		{1,2},
		{2,8},
		{2,9},
		{2,10},
		{2,11},
		{2,12},
		{2,13},
		{3,0},

		{1,3},
		{2,50},
		{3,0},

		{1,4},
		{2,14},
		{2,15},
		{2,16},
		{2,17},
		{3,0},

		{3,0},
		{0,3},
		{3,0},
		{0,4},
		{3,0},

		{1,5},
		{1,6},
		{1,7},
		{2,20},
		{3,0},

		{1,5},
		{2,21},
		{3,0},

		{1,5},
		{1,6},
		{2,22},
		{3,0},

		{1,8},
		{2,23},
		{2,24},
		{3,0},

		{1,9},
		{2,25},
		{3,0},

		{1,10},
		{1,11},
		{2,26},
		{2,27},
		{3,0},

		{1,12},
		{2,28},
		{3,0},

		{1,13},
		{2,29},
		{3,0},

		{1,14},
		{2,30},
		{2,31},
		{3,0},

		{1,15},
		{2,32},
		{3,0},

		{1,16},
		{2,33},
		{3,0},

		{1,17},
		{2,34},
		{3,0},

		{1,18},
		{2,35},
		{3,0},

		{1,19},
		{2,36},
		{3,0},

		{1,20},
		{2,37},
		{3,0},

		{1,21},
		{2,38},
		{3,0},

		{1,4},
		{2,40},
		{2,41},
		{2,42},
		{2,43},
		{2,39},
		{2,45},
		{2,46},
		{3,0},

		{2,52},
		{2,53},
		{2,54},
		{2,55},
		{2,56},
		{2,57},
		{2,58},
		{2,59},
		{2,60},
		{2,61},
		{3,0},

		{3,1},
		{3,2},
		{3,0},
		{3,3},
		{3,4},
		{3,5},
		{3,0},
		{3,0},
};


	public ItemWindowCredit()
	{
	}

	/// <summary>
	/// Unity runs this inside AddComponent in Initialize, so Clear and the layer are set before
	/// InitDispParam and the later setup calls.
	/// </summary>
	void Awake()
	{
		this.Clear();

		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
	}

    void Update()
    {
        // While the game is paused, neither input nor slot recycling runs for this window.
        if(MonoSingleton<GlobalScriptMan>.instance.IsPause() == true) {
            return;
        }

		UpdateInput();
		UpdateRecycle();
	}

	//生成
    public static ItemWindowCredit Initialize(ItemWindowCredit.CreateParam  createParam)
	{
		// Setup order matters: InitSprite is called only after InitDispParam and InitItem, and it
		// reads m_ItemMax, m_ElementNum and m_ElementList.
		GameObject obj = null;
		ItemWindowCredit window = null;

		//表示名でオブジェクトを作成
		obj = new GameObject(createParam.m_SpriteInitBase.m_Name);
		// With no parent given, the new object stays at the scene root.
		if(createParam.m_Parent != null) {
			obj.transform.parent = createParam.m_Parent;
		}

		//メインオブジェクトの作成
		window = obj.AddComponent<ItemWindowCredit>();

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
		// SetPosition above receives x minus half the width and y minus half the height. For
		// example, a rect at (100, 50) sized 200 by 40 is placed at (0, 30).
		return window;
	}

	//スプライトを初期化
	public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase)
	{
		// Builds m_ItemMax.num slots, each with a sprite and a text, and records in
		// m_ItemIndexList which list position each slot shows. InitElementIndex then rebuilds the
		// position tables.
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
		m_ItemParamCreditName = new GameFont[m_SpriteItemNum];

		//座標用インデックス初期化
		int index = 0;
		// Walks the slot grid row by row; the early exit below stops both loops once m_ItemMax.num
		// slots exist.
		for(int j=0; j<m_ItemMax.y; j++) {
			for(int i=0; i<m_ItemMax.x; i++) {
				//スクロールに合わせたアイテムインデックスを求める
				int item = ((int)m_ScrollDir==(int)eScrollDir.X) ? (i*m_ItemLineMax + j) : (j*m_ItemLineMax + i);
				//表示用IDを取得
				int credit_id = (item<m_ElementNum.num) ? m_ElementList[item] : (0);

				//テーブルから値取得
				int credit_id0 = credit_id;
				// Slot (i, j) shows list position i*m_ItemLineMax + j when scrolling on X, and
				// j*m_ItemLineMax + i otherwise. For example, m_ItemLineMax 3 with i=1, j=2 gives
				// 7 in the second case. Positions past m_ElementNum.num read row 0.
				int credit_kind = CREDIT_TABLE[credit_id0, 0];
				int credit_index = CREDIT_TABLE[credit_id0, 1];

				//アイテム画像
				spr = CreateSprite(index, credit_id, i, j);

				m_ItemIndexList[index] = item;

				//インデックス内ならば表示
				bool visible = ((index+1)>m_ItemNum) ? false : true;

				//初期は非表示にしておく(あとで計測して再設定する)
				spr.transform.GetComponent<Renderer>().enabled = false;

				//テキスト
				Transform spr_buf = m_SpriteItem[index].transform;
				// Only slots below m_ItemNum get visible text: with m_ItemNum 5, slots 0 to 4 show
				// and slot 5 onward is created hidden.
				TextParam tp = GetCreditParam(credit_kind, credit_index);
				m_ItemParamCreditName[index] = CreateFont(tp.m_Text, spr_buf,
					 tp.m_Pos.x, tp.m_Pos.y, tp.m_Pos.z,
					 1f, (int)m_SpriteLayer, visible
				);
				// The centered anchor together with GetCreditParam's zero x and y offsets places
				// each line in the middle of its slot.
				m_ItemParamCreditName[index].SetAnchor(TextAnchor.MiddleCenter);
				m_ItemParamCreditName[index].SetSize(tp.m_Size);
				m_ItemParamCreditName[index].SetStyle(tp.m_Style);
				m_ItemParamCreditName[index].SetColor(tp.m_Color.r, tp.m_Color.g, tp.m_Color.b, tp.m_Color.a);

				index += 1;
				// Setting i and j to their limits before the break also ends the outer loop,
				// because j is then past m_ItemMax.y.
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
		// Every slot reuses the base sprite's texture, UV, rotation and size; only x and y come
		// from GetSpritePos for the slot's grid place.
		GameSpriteMan.SpriteInit p = new GameSpriteMan.SpriteInit();

		//座標は指定位置を返す
		Vector3 pos = GetSpritePos(iItemH, iItemV);
		p.m_Rect = m_SpriteInitBase.m_Rect;
		p.m_Rect.x = pos.x;
		p.m_Rect.y = pos.y;
		p.m_Depth = 0f;
		p.m_Tex = m_SpriteInitBase.m_Tex;
		p.m_TexUv = m_SpriteInitBase.m_TexUv;
		p.m_Rot = m_SpriteInitBase.m_Rot;
		// The name gives the row and then the column, e.g. SpriteItem_2_1 for iItemH 1 and iItemV
		// 2.
		p.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;
		return	p;
	}

	//テキストを構成する情報を取得
	protected TextParam GetCreditParam(int creditKind, int index)
	{
		// A kind outside COMPANY to SPECIAL matches no case and returns the default empty white
		// text; an index past its array throws.
		TextParam tp = new TextParam();
		switch((eKind)creditKind) {
			case eKind.COMPANY:
				tp.m_Text = COMPANY_NAME[index];
				tp.m_Pos  = new Vector3(m_ItemSize.x*0f, m_ItemSize.y*0f, -1.0f);
				tp.m_Size = 0.6f;
				tp.m_Style = FontStyle.Normal;
				tp.m_Color = new Color(1f, 1f, 1f, 1f);
				// Company entry 0 is drawn larger, and entries 1 and 3 turn orange, unlike the
				// white used for the other company entries.
				if(index == 0) {
					tp.m_Size = 0.7f;
				} else if(index == 1 || index == 3) {
					tp.m_Color = new Color(1f, 0.6f, 0f, 1f);
				}
				break;
			case eKind.TITLE:
				tp.m_Text = TITLE_NAME[index];
				tp.m_Pos  = new Vector3(m_ItemSize.x*0f, m_ItemSize.y*0f, -1.0f);
				tp.m_Size = 0.5f;
				tp.m_Style = FontStyle.Normal;
				tp.m_Color = new Color(1f, 0.6f, 0f, 1f);
				break;
			case eKind.HUMAN:
				tp.m_Text = HUMAN_NAME[index];
				tp.m_Pos  = new Vector3(m_ItemSize.x*0f, m_ItemSize.y*0f, -1.0f);
				tp.m_Size = 0.46f;
				tp.m_Style = FontStyle.Normal;
				tp.m_Color = new Color(1f, 1f, 1f, 1f);
				break;
			case eKind.SPECIAL:
				tp.m_Text = SPECIAL_NAME[index];
				tp.m_Pos  = new Vector3(m_ItemSize.x*0f, m_ItemSize.y*0f, -1.0f);
				tp.m_Size = 0.46f;
				tp.m_Style = FontStyle.Normal;
				tp.m_Color = new Color(1f, 1f, 1f, 1f);
				break;
		}


		return tp;
	}

	//アイテムひとつを更新する
	protected override GameSprite2D RecycleItem(int elementIndex, int iIndex, int element, int iItemH, int iItemV)
	{
		// Points slot iIndex at a new element: looks up its table row again, swaps the sprite
		// through ChangeSprite, and restyles the existing text object rather than creating one.
		GameSprite2D spr = null;

		//アイテム画像変更
		int credit_id = element;
		int credit_id0 = credit_id;
		int credit_kind = CREDIT_TABLE[credit_id0, 0];
		int credit_index = CREDIT_TABLE[credit_id0, 1];

		spr = ChangeSprite(iIndex, credit_id, iItemH, iItemV);

		//初期は非表示
		spr.transform.GetComponent<Renderer>().enabled= false;

		//テキスト変更
		TextParam tp = GetCreditParam(credit_kind, credit_index);
		// The offset goes through GetDistance2D and is then set as the text's local position
		// below; InitSprite passes it to CreateFont unconverted.
		Vector3 v= MonoSingleton<GameScreenMan>.instance.GetDistance2D(tp.m_Pos.x, tp.m_Pos.y, tp.m_Pos.z);
		m_ItemParamCreditName[iIndex].SetText(tp.m_Text);
		m_ItemParamCreditName[iIndex].SetSize(tp.m_Size);
		m_ItemParamCreditName[iIndex].SetStyle(tp.m_Style);
		m_ItemParamCreditName[iIndex].SetColor(tp.m_Color.r, tp.m_Color.g, tp.m_Color.b, tp.m_Color.a);
		//全体座標をテキストに足しこむ
		m_ItemParamCreditName[iIndex].transform.localPosition = v;

		return	spr;
	}

	/// <summary>
	/// Refreshes every slot in place through RecycleItem, using the same slot-to-position rule as
	/// InitSprite, after reallocating the per-element index arrays to m_ElementNum.num.
	/// </summary>
	public override void ChangeSprite()
	{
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
				int credit_id = (item<m_ElementNum.num) ? m_ElementList[item] : (0);

				//アイテム更新
				spr = RecycleItem(item, index, credit_id, i, j);
				m_ItemIndexList[index] = item;

				index += 1;

				// As in InitSprite, the slot sprite's own renderer stays off and only its text is
				// meant to show.
				spr.transform.GetComponent<Renderer>().enabled= false;

				if(index >= m_ItemMax.num) {
					i = m_ItemMax.x; j = m_ItemMax.y;
					break;
				}
			}
		}

		//位置をテーブル再設定
		InitElementIndex();
	}

	//表示切り替え
	public override void SetVisible(bool visible)
	{
		// Each slot sprite's own renderer is turned off. Only its child renderers, such as the
		// slot text, follow visible, and slots at or past m_ItemNum stay hidden.
		int i;

		//アイテムより大きい場合はスプライトを非表示
		if(m_SpriteItemNum > m_ItemNum) {
			for(i=0; i<m_SpriteItemNum; i++) {
				bool mask = (i<m_ItemNum) ? visible : false;
				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = false;
				foreach(Transform trans in m_SpriteItem[i].transform) {
					trans.GetComponent<Renderer>().enabled = mask;
				}
			}
		}
		//アイテムよりスプライトの方が多い場合はアイテムの数だけ表示する
		else {
			for(i=0; i<m_SpriteItemNum; i++) {
				bool mask = (i<m_ItemNum) ? visible : false;
				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = false;
				foreach(Transform trans in m_SpriteItem[i].transform) {
					trans.GetComponent<Renderer>().enabled = mask;
				}
			}
		}

		// Stores the requested state even though slots past m_ItemNum remain hidden.
		m_Visible = visible;
	}
}
