using UnityEngine;

/// <summary>
/// Mail list whose rows show the mail title on a plate that differs for new and already-read mail.
/// </summary>
public class ItemWindowMail : ItemWindowBase

{
	//=========================================================================================
	//!< Inner class
	//=========================================================================================
	public class CreateParam
	{
		public GameSpriteMan.SpriteInit m_SpriteInitBase;
		/// <summary>
		/// Indexed by eType: unopened plate, opened plate, then the plate used for the touch
		/// cursor.
		/// </summary>
		public GameSpriteMan.SpriteInit[] m_SpriteInitMail;
		public Transform m_Parent;
		public CsvToArray m_CsvToArray;
		public ItemWindowBase.InitParam m_InitParam;
		public int[] m_IDList;
		public int m_IDNum;
		public CreateParam(
			GameSpriteMan.SpriteInit spriteInitBase,
			GameSpriteMan.SpriteInit[] spriteInitMail,
			Transform parent,
			CsvToArray csvToArray,
			ItemWindowBase.InitParam initParam,
			int[] idList,
			int idNum
			)
		{
			m_SpriteInitBase	= spriteInitBase;
			m_SpriteInitMail	= spriteInitMail;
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
		TITLE = 0,

		MAX,
	}
	//!< スプライト内部種別
	//!< 番号
	private enum eType
	{
		/// <summary>
		/// The order here must match the order of the sprite-init array handed to InitSpriteFix.
		/// </summary>
		PLATE_UNOPENED = 0,
		PLATE_OPENED,
		PLATE_SELECT,

		MAX,
	}
	//=========================================================================================
	//!< メソッド
	//=========================================================================================
	//メンバ
	//通常スプライト
	protected GameSpriteMan.SpriteInit[]	m_SpriteInitMail;
	//文字
	protected GameFont[]					m_ItemParamMailTitle;

	/*
		アタッチされたインスタンスが初期化されるときに1度だけ呼ばれる
		ゲームオブジェクトが非アクティブでも呼ばれる
		初回のUpdateの前に呼ばれる
	*/
	//初期化
	private void Awake()
	{
		Clear();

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
	public static ItemWindowMail Initialize(CreateParam createParam)
	{
		//生成情報
		GameObject		newObj		= null;			//生成オブジェクト
		ItemWindowMail	ui			= null;			//生成コンポーネント
		Transform		parent		= null;			//親

		//生成
		newObj	= new GameObject(createParam.m_SpriteInitBase.m_Name);

		//親
		parent = createParam.m_Parent;
		if(parent != null)
		{
			newObj.transform.parent = parent;
		}

		//コンポーネント
		ui = newObj.AddComponent<ItemWindowMail>();

		//初期化
		ui.InitDispParam(createParam.m_InitParam);
		// The mail plate sprites must be stored before InitSprite, whose per-row sprite setup and
		// touch cursor read them.
		ui.InitSpriteFix(createParam.m_SpriteInitMail);
		ui.InitItem(createParam.m_IDList, createParam.m_IDNum);
		ui.InitSprite(createParam.m_SpriteInitBase);
		ui.SetPosition(createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width * 0.5f,
							createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height * 0.5f,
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
		m_ElementDataIndexX			= new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY			= new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_DisableItem				= new bool[m_SpriteItemNum];
		//各種インスタンス生成
		m_ItemParamMailTitle		= new GameFont[m_SpriteItemNum];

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
				// Cells past the end of the data get element 0, which is treated as having no
				// mail.
				int	element			= elementIndex < m_ElementNum.num ?
										m_ElementList[elementIndex] : 0;	//0=空白

				int mailID			= element;

				//管理用のフラグ
				m_DisableItem[cnt]	= false;	//階層毎の選択数制限を取り除いたので不要



				//スプライトの作成
				GameSprite2D	spr = CreateSprite(cnt,element,iItemH,iItemV);
				//どのアイテムかの格納
				m_ItemIndexList[cnt] = elementIndex;
				
				//visibleの設定
				bool	isVisible	= cnt + 1 > m_ItemNum ? false : true;	//表示されている一行分の件数(itemMaxNumではない)
				spr.transform.GetComponent<Renderer>().enabled	= isVisible;

				//タイトル
				string	mailTitle	= "test";
				// IDs below 1, or IDs with no mail data, keep the placeholder title.
				if(mailID >= 1)
				{
					MenuServerDataMan.MailParam	mailParam	= MenuServerDataMan.GetComponent().GetMailData(mailID);//セクションへの参照持っとくのが面倒くさいので
					if(mailParam != null)
					{
						mailTitle	= mailParam.m_Title;
					}
				}

				//コンポーネント更新 式 *m_ItemSize*0.58f+m_ItemPadding→これは親に追加することで対応

				Vector3[]		position	= new Vector3[(int)eKind.MAX] {
					new Vector3(m_ItemSize.x*-0.31f, m_ItemSize.y*-0.38f, -1f),						//TITLE
				};

				Transform		group		= m_SpriteItem[cnt].transform;
				int				kind		= (int)eKind.TITLE;
				m_ItemParamMailTitle[cnt]	= CreateFont(mailTitle,group,position[kind].x,position[kind].y,position[kind].z,0.65f,(int)m_SpriteLayer,isVisible);
				// Line spacing is set after creation, so a title running onto several lines stays
				// within its plate.
				m_ItemParamMailTitle[cnt].SetLineSpacing(0.62f);

				if (++cnt >= m_ItemMax.num)
				{
					iItemH = m_ItemMax.x;
					iItemV = m_ItemMax.y;
					break;
				}
			}
		}
		InitElementIndex();

		//タッチ用のカーソルも作る
		InitTouchCursor(m_SpriteInitMail[(int)eType.PLATE_SELECT]);
	}
	//通常スプライト専用
	public void InitSpriteFix(GameSpriteMan.SpriteInit[] spriteInitMail)
	{
		m_SpriteInitMail		= spriteInitMail;
	}

	//----------------------------------------
	//スプライトの個別生成
	protected override GameSpriteMan.SpriteInit GetSpriteInit(int element,int iItemH,int iItemV)
	{
		GameSpriteMan.SpriteInit spriteInit	= new GameSpriteMan.SpriteInit();

		int mailID = element;

		bool isOpen = false;
		if(mailID >= 1)
		{
			MenuServerDataMan.MailParam	mailParam	= MenuServerDataMan.GetComponent().GetMailData(mailID);//セクションへの参照持っとくのが面倒くさいので
			if(mailParam != null)
			{
				// m_New set means the mail has not been read yet, so it picks the unopened plate;
				// missing data falls back to the opened plate.
				isOpen = mailParam.m_New;
			}
		}

		int				idxInit		= isOpen ? (int)eType.PLATE_UNOPENED : (int)eType.PLATE_OPENED;
		//生成情報
		Vector2 pos = GetSpritePos(iItemH,iItemV);
		//パラメータ設定
		spriteInit.m_Rect	= m_SpriteInitBase.m_Rect;
		spriteInit.m_Rect.x	= pos.x;
		spriteInit.m_Rect.y	= pos.y;
		spriteInit.m_Depth	= 0.0f;
		// Texture, UV and rotation come from the chosen plate, while position and size come from
		// the shared base rect.
		spriteInit.m_Tex	= m_SpriteInitMail[idxInit].m_Tex;
		spriteInit.m_TexUv	= m_SpriteInitMail[idxInit].m_TexUv;
		spriteInit.m_Rot	= m_SpriteInitMail[idxInit].m_Rot;
		spriteInit.m_Name	= "SpriteItem_" + iItemV + "_" + iItemH;

		return spriteInit;
	}

	//---------------------------------------
	//アイテムの更新
	protected override GameSprite2D RecycleItem(int elementIndex,int iIndex,int element,int iItemH,int iItemV)
	{
		//タイトル
		int mailId = element;

		string	mailTitle	= "test";
		if(mailId >= 1)
		{
			MenuServerDataMan.MailParam	mailParam	= MenuServerDataMan.GetComponent().GetMailData(mailId);//セクションへの参照持っとくのが面倒くさいので
			if(mailParam != null)
			{
				mailTitle	= mailParam.m_Title;
			}
		}

		// The plate sprite is swapped before the title text is set, so new and read state follow
		// the recycled ID.
		GameSprite2D spr = ChangeSprite(iIndex,element,iItemH,iItemV);
		m_ItemParamMailTitle[iIndex].SetText(mailTitle);

		return spr;
	}
	//---------------------------------------
	//表示切替オーバーライド
	public override void SetVisible(bool visible)
	{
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
				bool	isVisible	= i < m_ItemNum ? visible : false;

				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = isVisible;


				foreach (Transform tran in m_SpriteItem[i].transform)
				{
					tran.GetComponent<Renderer>().enabled = isVisible;
				}
			}
		}

		// Unlike the item list, the cursor is left as it is here.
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
				int	elementIndex	= m_ScrollDir == eScrollDir.HORIZONTAL ? iItemH * m_ItemLineMax + iItemV : iItemV * m_ItemLineMax + iItemH;
				int	element			= elementIndex < m_ElementNum.num ?
									m_ElementList[elementIndex] : 0;	//0=空白

				//スプライトの更新
				GameSprite2D spr = RecycleItem(elementIndex,cnt,element,iItemH,iItemV);
				//どのアイテムかの格納
				m_ItemIndexList[cnt] = elementIndex;

				bool	isVisible	= cnt + 1 > m_ItemNum ? false : true;

				spr.transform.GetComponent<Renderer>().enabled	= isVisible;
				// The title renderer is toggled with the row, so hidden rows show no leftover
				// title.
				m_ItemParamMailTitle[cnt].SetVisible(isVisible);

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
