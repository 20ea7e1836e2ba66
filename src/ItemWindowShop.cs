/*
 * Builds a scrolling shop list window. Each grid slot shows an item's name, two prices (m_Money
 * and m_Gold) with coin icons, the item icon, six effect icons, and a sale or new-release badge.
 * Initialize creates the GameObject and sets it up in a fixed order, because InitSprite reads the
 * sprite tables stored by InitSpriteFix. InitSprite creates every slot's parts once. ChangeSprite
 * later reuses them through RecycleItem, rewriting text, textures, depth and visibility for the
 * current element list. Update polls input and recycling unless the global script manager reports
 * a pause.
 */
using UnityEngine;

//	アイテムウィンドウ+詳細ショップ //
public class ItemWindowShop : ItemWindowBase
{
	//	一つのアイテムが持つ特性の要素最大数 //
	private	const	int					ITEM_EFFECT_MAX		= 6 ;

	//	作成用引数 //
	public class CreateParam
	{
		/// <summary>
		/// Window name, rect and depth come from m_SpriteInitBase, and every slot sprite copies its
		/// rect size, texture, UV and rotation.
		/// </summary>
		public GameSpriteMan.SpriteInit 	m_SpriteInitBase ;
		/// <summary>
		/// Indexed by eIcon values, so it needs at least 22 entries: effect icons at 10–19 and
		/// coins at 20 and 21.
		/// </summary>
		public GameSpriteMan.SpriteInit[] 	m_ShopPlateSpriteInit ;
		public GameSpriteMan.SpriteInit[] 	m_SpriteInitIconSale ;
		public GameSpriteMan.SpriteInit[]	m_SpriteInitIconNewRelease ;
		public Transform					m_Parent ;
		public CsvToArray					m_CsvToArray ;
		public InitParam					m_InitParam ;
		/// <summary>
		/// Passed unchanged to InitItem together with m_IDNum.
		/// </summary>
		public int[]						m_IDList ;
		public int							m_IDNum ;

		public CreateParam( GameSpriteMan.SpriteInit spriteInitBase, GameSpriteMan.SpriteInit[] shopPlateSpriteInit, GameSpriteMan.SpriteInit[] spriteInitIconSale, GameSpriteMan.SpriteInit[] spriteInitIconNewRelease, Transform parent, CsvToArray csvToArray, InitParam initParam, int[] idList, int idNum )
		{
			m_SpriteInitBase = spriteInitBase ;
			m_ShopPlateSpriteInit = shopPlateSpriteInit ;
			m_SpriteInitIconSale = spriteInitIconSale ;
			m_SpriteInitIconNewRelease = spriteInitIconNewRelease ;
			m_Parent = parent ;
			m_CsvToArray = csvToArray ;
			m_InitParam = initParam ;
			m_IDList = idList ;
			m_IDNum = idNum ;
		}
	}

	//	アイコンIDの定義（グローバルと異なる） //
	private enum eIcon
	{
		/// <summary>
		/// Indices into m_ShopPlateSpriteInit. ICON_S_MAX and COIN_MAX are counts, not indices,
		/// which is why ICON_S_MAX equals ICON_MAX.
		/// </summary>
		ICON_01			=  0,
		ICON_02			=  1,
		ICON_03			=  2,
		ICON_04			=  3,
		ICON_05			=  4,
		ICON_06			=  5,
		ICON_07			=  6,
		ICON_08			=  7,
		ICON_09			=  8,
		ICON_10			=  9,
		ICON_MAX		= 10,

		/// <summary>
		/// Small effect icons start at ICON_MAX, so ICON_S_01 is 10 and ICON_S_10 is 19.
		/// </summary>
		ICON_S_01		= ICON_MAX +  0,
		ICON_S_02		= ICON_MAX +  1,
		ICON_S_03		= ICON_MAX +  2,
		ICON_S_04		= ICON_MAX +  3,
		ICON_S_05		= ICON_MAX +  4,
		ICON_S_06		= ICON_MAX +  5,
		ICON_S_07		= ICON_MAX +  6,
		ICON_S_08		= ICON_MAX +  7,
		ICON_S_09		= ICON_MAX +  8,
		ICON_S_10		= ICON_MAX +  9,
		ICON_S_MAX		= 10,

		/// <summary>
		/// The two coin icons follow the effect icons; MAX (22) is the total number of table
		/// entries.
		/// </summary>
		COIN_A			= 20,
		COIN_B			= 21,
		COIN_MAX		=  2,

		MAX				= 22
	}

	//	パーツ種別定義 //
	private	enum	eKind
	{
		/// <summary>
		/// Each value is a row index into tblPos in InitSprite, so this order must match that
		/// table's nine rows.
		/// </summary>
		NAME				= 0,	//	文字	//
		PRICE_A				= 1,	//	文字	//
		PRICE_B				= 2,	//	文字	//
		ICON				= 3,	//	アイコンスプライト	//
		ICON_PRICE_KIND_A	= 4,	//	価格アイコン種別スプライトA	//
		ICON_PRICE_KIND_B	= 5,	//	価格アイコン種別スプライトB	//
		ICON_EFFECT			= 6,	//	アイテム効果アイコン	//
		SALE				= 7,	//	売り切れアイコン	//
		NEW_RELEASE			= 8,	//	アイコン_New赤	//
		MAX					= 9
	}

	//	各アイテムの使用するスプライト情報 //
	protected	GameSpriteMan.SpriteInit[]	m_ShopPlateSpriteInit ;
	protected	GameSpriteMan.SpriteInit[]	m_SpriteInitIconSale ;
	protected	GameSpriteMan.SpriteInit[]	m_SpriteInitIconNewRelease ;

	//	各アイテムの使用するスプライト実体群 //
	protected	GameFont[]					m_ItemParamItemName ;
	/// <summary>
	/// Each per-slot array is sized m_SpriteItemNum in InitSprite and indexed by slot number
	/// (count), not by element index.
	/// </summary>
	protected	GameFont[]					m_ItemParamItemPriceA ;
	protected	GameFont[]					m_ItemParamItemPriceB ;
	protected	GameSprite2D[]				m_ItemParamItemSprite ;
	protected	GameSprite2D[]				m_ItemParamItemPriceKindSpriteA ;
	protected	GameSprite2D[]				m_ItemParamItemPriceKindSpriteB ;
	/// <summary>
	/// Indexed [slot, effect], with ITEM_EFFECT_MAX columns per slot.
	/// </summary>
	protected	GameSprite2D[,]				m_ItemParamItemEffectSprite ;

	/// <summary>
	/// Badges are IconBase objects parented to each slot. m_Sale == 1 selects this one and m_Sale
	/// == 2 selects the new-release one, so at most one shows.
	/// </summary>
	protected	IconBase[]					m_ItemParamItemSale ;			//	ショップ売却品	//
	protected	IconBase[]					m_ItemParamItemNewRelease ;		//	ニューリリース	//

	public	ItemWindowShop()
	{
	}

	// Use this for initialization
	void Awake()
	{
		// Awake runs while AddComponent is executing in Initialize. The layer is therefore already
		// set when InitSprite passes m_SpriteLayer to every font, sprite and badge.
		Clear();

		m_SpriteLayer	= GameSpriteMan.eLayer.WINDOW_1 ;
	}

	// Update is called once per frame
	void Update()
	{
		// While paused, neither input nor recycling runs, so the list stays frozen.
		if( MonoSingleton<GlobalScriptMan>.instance.IsPause() == true ){
			return ;
		}

		UpdateInput() ;
		UpdateRecycle() ;
	}

	/// <summary>
	/// Factory that builds the window from CreateParam and returns the component.
	/// </summary>
	public	static	ItemWindowShop	Initialize( CreateParam createParam )
	{
		GameObject		newObject		= null ;
		ItemWindowShop	itemWindowShop	= null ;

		newObject = new GameObject( createParam.m_SpriteInitBase.m_Name ) ;
		if( createParam.m_Parent != null ){
			newObject.transform.parent = createParam.m_Parent ;
		}
		itemWindowShop = newObject.AddComponent<ItemWindowShop>() ;

		// The order matters: InitSpriteFix must store the plate, sale and new tables before
		// InitSprite indexes them.
		itemWindowShop.InitCsv( createParam.m_CsvToArray ) ;
		itemWindowShop.InitDispParam( createParam.m_InitParam ) ;
		itemWindowShop.InitSpriteFix( createParam.m_ShopPlateSpriteInit, createParam.m_SpriteInitIconSale, createParam.m_SpriteInitIconNewRelease ) ;
		itemWindowShop.InitItem( createParam.m_IDList, createParam.m_IDNum ) ;
		itemWindowShop.InitSprite( createParam.m_SpriteInitBase ) ;

		// Treats the base rect's x and y as its centre and passes the corner to SetPosition. For
		// example, x=400 and width=600 give 100; y=300 and height=200 give 200.
		itemWindowShop.SetPosition( createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width  * 0.5f,
									createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height * 0.5f,
									createParam.m_SpriteInitBase.m_Depth ) ;

		return itemWindowShop ;
	}

	//	スプライト初期化 //
	public	override	void InitSprite( GameSpriteMan.SpriteInit spriteInitBase )
	{
		m_SpriteInitBase = new GameSpriteMan.SpriteInit( spriteInitBase ) ;

		m_SpriteParent = new GameObject( "SpriteParent" ) ;
		m_SpriteParent.transform.parent = this.transform ;

		// One sprite per grid cell (m_ItemMax.num), however many elements exist. Elements beyond
		// that are shown by recycling slots.
		m_SpriteItemNum = m_ItemMax.num ;

		//	スプライト実体対応 //
		m_SpriteItem			= new GameSprite2D[ m_SpriteItemNum ] ;
		// Sized from the element count through MenuCommon.ArraySize; ChangeSprite rebuilds these
		// arrays the same way.
		m_ElementDataIndexX		= new int[MenuCommon.ArraySize( m_ElementNum.num )] ;
		m_ElementDataIndexY		= new int[MenuCommon.ArraySize( m_ElementNum.num )] ;
		m_DisableItem			= new bool[m_SpriteItemNum] ;

		//	スプライト定義実体対応 //
		m_ItemParamItemName					= new GameFont[       m_SpriteItemNum ] ;
		m_ItemParamItemPriceA				= new GameFont[       m_SpriteItemNum ] ;
		m_ItemParamItemPriceB				= new GameFont[       m_SpriteItemNum ] ;
		m_ItemParamItemSprite				= new GameSprite2D[   m_SpriteItemNum ] ;
		m_ItemParamItemPriceKindSpriteA		= new GameSprite2D[   m_SpriteItemNum ] ;
		m_ItemParamItemPriceKindSpriteB		= new GameSprite2D[   m_SpriteItemNum ] ;
		m_ItemParamItemEffectSprite			= new GameSprite2D[   m_SpriteItemNum, ITEM_EFFECT_MAX ] ;

		m_ItemParamItemSale					= new IconBase[	      m_SpriteItemNum ] ;
		m_ItemParamItemNewRelease			= new IconBase[       m_SpriteItemNum ] ;

		int	count = 0 ;
		// Rows form the outer loop and columns the inner loop; count numbers the slots in that
		// walk order.
		for( int iItemV  = 0 ; iItemV  < m_ItemMax.y ; iItemV ++ ){
		for( int iItemH  = 0 ; iItemH  < m_ItemMax.x ; iItemH ++ ){
			// Maps the cell to an element index: column-major when scrolling horizontally,
			// row-major otherwise. With m_ItemLineMax=3 and cell H=2, V=1, horizontal gives
			// 2*3+1=7 and vertical gives 1*3+2=5.
			int		iIndex		= ( m_ScrollDir == eDirection.H ) ? (iItemH * m_ItemLineMax + iItemV ) : (iItemV * m_ItemLineMax + iItemH ) ;
			// Cells past the element list still get built, using element 0, and are hidden through
			// isVisible.
			int		element		= ( iIndex  < m_ElementNum.num ) ? m_ElementList[ iIndex ] : 0 ;
			int		itemKind	= element ;

			// Either lookup may return null. The code then falls back to "DisableData", "----"
			// prices and icon id 1.
			ConsumeItemData					itemData = MonoSingleton<ConsumeItemInfo>.instance.GetData( itemKind ) ;
			MenuServerDataMan.ShopItemParam	shopItemParam  = MenuServerDataMan.GetComponent().GetShopItemConsumeItemData( itemKind ) ;

			m_DisableItem[ count ]	= false ;

			// The parts below are parented to m_SpriteItem[count].transform, so that slot must
			// hold this sprite once CreateSprite returns.
			GameSprite2D sprite = CreateSprite( count, element, iItemH, iItemV ) ;
			m_ItemIndexList[ count ]	= iIndex ;
			// Only the first m_ItemNum slots are visible. With m_ItemNum=5, slots 0–4 show and
			// slot 5 onward is hidden.
			bool	isVisible			= ( ( count + 1 ) > m_ItemNum ) ? false : true ;
			sprite.transform.GetComponent<Renderer>().enabled	= isVisible ;

			// Offsets are proportional to m_ItemSize, and the rows follow eKind order. With
			// m_ItemSize.x=400, NAME sits at x=-128. Badges get z -1.2, which is 0.2 lower than
			// the other parts.
			Vector3[]		tblPos = new Vector3[]{
				new Vector3( m_ItemSize.x * -0.32f, m_ItemSize.y * -0.30f, -1.000f ),	// NAME //
				new Vector3( m_ItemSize.x *  0.11f, m_ItemSize.y *  0.05f, -1.000f ),				// PRICE_A //
				new Vector3( m_ItemSize.x *  0.33f, m_ItemSize.y *  0.05f, -1.000f ),				// PRICE_B //
				new Vector3( m_ItemSize.x * -0.40f, m_ItemSize.y * -0.02f, -1.000f ),				// ICON //
				new Vector3( m_ItemSize.x *  0.08f, m_ItemSize.y *  0.16f, -1.000f ),				// ICON_PRICE_KIND_A //
				new Vector3( m_ItemSize.x *  0.29f, m_ItemSize.y *  0.16f, -1.000f ),				// ICON_PRICE_KIND_B //
				new Vector3( m_ItemSize.x * -0.27f, m_ItemSize.y *  0.15f, -1.000f ),			// ICON_EFFECT //
				new Vector3( m_ItemSize.x * -0.41f, m_ItemSize.y * -0.34f, -1.200f ),	// ICON_SALE //
				new Vector3( m_ItemSize.x * -0.41f, m_ItemSize.y * -0.34f, -1.200f ) ,	// ICON_NEW_RELEASE //
			} ;

			Transform	trans	= m_SpriteItem[ count ].transform ;

			//	NAME //
			{
				int		index = (int)eKind.NAME ;

				string	setStr = ( itemData != null ) ? itemData.Name : "DisableData" ;

				// Only the name gets scale 0.6, and then line spacing 0.6 and font size 26.
				m_ItemParamItemName		 [ count ] = CreateFont( setStr, trans, tblPos[ index ].x, tblPos[ index ].y, tblPos[ index ].z, 0.6f, (int)m_SpriteLayer, isVisible ) ;
				m_ItemParamItemName		 [ count ].SetLineSpacing( 0.6f ) ;
				m_ItemParamItemName		 [ count ].SetFontSize( 26 ) ;
			}

			//	PRICE_A //
			{
				int		index = (int)eKind.PRICE_A ;

				// -1 marks "no price". Any non-negative value is printed, so 0 shows "0", while a
				// missing or negative value shows "----".
				int		setInt = ( shopItemParam != null ) ? shopItemParam.m_Money : -1 ;
				string	setStr = ( setInt >= 0 ) ? ( setInt.ToString() ) : ( "----" ) ;

				m_ItemParamItemPriceA	 [ count ] = CreateFont( setStr, trans, tblPos[ index ].x, tblPos[ index ].y, tblPos[ index ].z, 0.55f, (int)m_SpriteLayer, isVisible ) ;
			}

			//	PRICE_B //
			{
				int		index = (int)eKind.PRICE_B ;

				int		setInt = ( shopItemParam != null ) ? shopItemParam.m_Gold : -1 ;
				string	setStr = ( setInt >= 0 ) ? ( setInt.ToString() ) : ( "----" ) ;

				m_ItemParamItemPriceB	 [ count ] = CreateFont( setStr, trans, tblPos[ index ].x, tblPos[ index ].y, tblPos[ index ].z, 0.55f, (int)m_SpriteLayer, isVisible ) ;
			}

			//	ICON //
			{
				int		index = (int)eKind.ICON ;

				// Missing item data falls back to icon id 1.
				int setInt			= ( itemData != null ) ? itemData.ID: 1 ;
				GameSpriteMan.SpriteInit spriteInit = GetSpriteInitIcon( setInt ) ;

				m_ItemParamItemSprite	 [ count ] = CreateSprite(  spriteInit, trans, tblPos[ index ].x, tblPos[ index ].y, tblPos[ index ].z, 1.00f, (int)m_SpriteLayer, isVisible ) ;
			}

			//	ICON_PRICE_KIND_A //
			{
				int		index = (int)eKind.ICON_PRICE_KIND_A ;

				// Each coin icon is fixed per price column: COIN_A beside m_Money and COIN_B
				// beside m_Gold.
				int		setInt				= (int)eIcon.COIN_A ;

				m_ItemParamItemPriceKindSpriteA	 [ count ] = CreateSprite( m_ShopPlateSpriteInit[ setInt ], trans, tblPos[ index ].x, tblPos[ index ].y, tblPos[ index ].z, 1.00f, (int)m_SpriteLayer, isVisible ) ;
			}

			//	ICON_PRICE_KIND_B //
			{
				int index = (int)eKind.ICON_PRICE_KIND_B ;

				int		setInt				= (int)eIcon.COIN_B ;

				m_ItemParamItemPriceKindSpriteB [ count ] = CreateSprite( m_ShopPlateSpriteInit[ setInt ], trans, tblPos[ index ].x, tblPos[ index ].y, tblPos[ index ].z, 1.00f, (int)m_SpriteLayer, isVisible ) ;
			}

			//	ICON_EFFECT //
			{
				int		index = (int)eKind.ICON_EFFECT ;

				// Six effect sprites are always created per slot, used or not, so RecycleItem can
				// later reuse all of them.
				for( int effectIndex = 0 ; effectIndex < ITEM_EFFECT_MAX ; effectIndex ++ ){
					float	add_z		= 0.0f ;
					// NULL means this effect slot is empty.
					ConsumeItemData.eItemEffect	useEffectID	= MenuServerDataMan.GetComponent().GetItemUsePoint( itemData, effectIndex, false ) ;
					if( useEffectID == ConsumeItemData.eItemEffect.NULL ){
						useEffectID	= ConsumeItemData.eItemEffect.NON ;
						// An empty slot still gets a sprite (using NON), but shifted 100 further
						// down on z. RecycleItem uses the same z shift to hide effects.
						add_z		= -100.0f ;
					}

					// Maps the eItemEffect value to an eIcon index, so the value must be 0–9. For
					// example, value 2 selects ICON_S_03, which is 12.
					int[] useEffectSpriteTbl = {	//	スプライト選択  //
						(int)eIcon.ICON_S_01,		//	0 :  00_未使用  //
						(int)eIcon.ICON_S_01,		//	1 :  99_未使用  //
						(int)eIcon.ICON_S_03,		//	2 :  01_HP回復  //
						(int)eIcon.ICON_S_04,		//	3 :  02_TP回復  //
						(int)eIcon.ICON_S_10,		//	4 :  03_共闘(HP回復) //
						(int)eIcon.ICON_S_06,		//	5 :  04_ゲージ溜める //
						(int)eIcon.ICON_S_07,		//	6 :  05_ゲージ解放  //
						(int)eIcon.ICON_S_08,		//	7 :  06_ゲージ削る(猶予減らす) //
						(int)eIcon.ICON_S_09,		//	8 :  07_ゲージ削る(自ターン延長) //
						(int)eIcon.ICON_S_05,		//	9 :  08_成長  //
					} ;
					int		useEffectNo	 = useEffectSpriteTbl[(int)useEffectID] ;

					// An ICON_S_01 result for an item with RecoverActionPoint 10 or more switches
					// to ICON_S_02.
					if( ( useEffectNo == (int)eIcon.ICON_S_01 ) && ( itemData.RecoverActionPoint >= 10 ) ){
						//	共闘アイテム	//
						useEffectNo = (int)eIcon.ICON_S_02 ;
					}
					// Effects line up to the right at steps of ICON_S_01's width. With a width of
					// 30, effect 3 sits at the base x plus 90.
					m_ItemParamItemEffectSprite	[ count, effectIndex ] = CreateSprite( m_ShopPlateSpriteInit[ useEffectNo ], trans, tblPos[ index ].x + m_ShopPlateSpriteInit[ (int)eIcon.ICON_S_01 ].m_Rect.width * effectIndex, tblPos[ index ].y, tblPos[ index ].z + add_z, 1.00f, (int)m_SpriteLayer, isVisible ) ;
				}
			}

			//	価格ウインドウ表示制御 //
			bool	priceAEnable	= ( shopItemParam != null && shopItemParam.m_Money >= 0 ) ? ( true ) : ( false ) ;
			// A price and its coin icon show only when shop data exists and the value is
			// non-negative. Otherwise the "----" text is hidden along with the icon.
			m_ItemParamItemPriceKindSpriteA	 [ count ].SetVisible( priceAEnable ) ;
			m_ItemParamItemPriceA	 [ count ].SetVisible( priceAEnable ) ;

			bool	priceBEnable	= ( shopItemParam != null && shopItemParam.m_Gold >= 0 ) ? ( true ) : ( false ) ;
			m_ItemParamItemPriceKindSpriteB	[ count ].SetVisible( priceBEnable ) ;
			m_ItemParamItemPriceB			[ count ].SetVisible( priceBEnable ) ;

			//	ICON_SALE //
			{
				int index = (int)eKind.SALE ;

				bool	isSaleItem = ( ( shopItemParam != null ) && ( shopItemParam.m_Sale == 1 ) ) ? ( true ) : ( false ) ;
				// Created with the slot transform as parent and start index 0, then shown only
				// when the slot is visible and it is a sale item.
				m_ItemParamItemSale[ count ] = IconBase.Initialize( m_SpriteInitBase, trans, m_SpriteInitIconSale, 0 ) ;
				bool	isVisibleSale = ( isVisible && isSaleItem ) ? ( true ) : ( false ) ;
				m_ItemParamItemSale[ count ].SetVisible( isVisibleSale ) ;
				// Converts the table offset through GetDistance2D before using it as
				// localPosition.
				Vector3	pos = MonoSingleton<GameScreenMan>.instance.GetDistance2D( tblPos[ index ].x, tblPos[ index ].y, tblPos[ index ].z ) ;
				m_ItemParamItemSale[ count ].transform.localPosition = pos ;
				m_ItemParamItemSale[ count ].SetLayer( (int)m_SpriteLayer ) ;
				m_ItemParamItemSale[ count ].StartAnime( 0.125f ) ;
			}

			//	ICON_NEW_RELEASE //
			{
				int index = (int)eKind.NEW_RELEASE ;

				// m_Sale == 2 marks a new release, which is exclusive with the sale value 1.
				bool	isReleaseItem = ( ( shopItemParam != null ) && ( shopItemParam.m_Sale == 2 ) ) ? ( true ) : ( false ) ;
				m_ItemParamItemNewRelease[ count ] = IconBase.Initialize( m_SpriteInitBase, trans, m_SpriteInitIconNewRelease, 0 ) ;
				bool	isVisibleNew = ( isVisible && isReleaseItem ) ? ( true ) : ( false ) ;
				m_ItemParamItemNewRelease[ count ].SetVisible( isVisibleNew ) ;
				Vector3	pos = MonoSingleton<GameScreenMan>.instance.GetDistance2D( tblPos[ index ].x, tblPos[ index ].y, tblPos[ index ].z ) ;
				m_ItemParamItemNewRelease[ count ].transform.localPosition = pos ;
				m_ItemParamItemNewRelease[ count ].SetLayer( (int)m_SpriteLayer ) ;
				m_ItemParamItemNewRelease[ count ].StartAnime( 0.125f ) ;
			}

			// Stops after m_ItemMax.num slots even if the grid is larger. Setting both counters to
			// their limits and breaking ends the outer loop as well.
			count ++ ;
			if( count >= m_ItemMax.num ){
				iItemH = m_ItemMax.x ;
				iItemV = m_ItemMax.y ;
				break ;
			}
		}
		}

		// Runs only after every slot exists and m_ItemIndexList is filled.
		InitElementIndex() ;
	}

	//	固定スプライト初期化 //
	public	void	InitSpriteFix( GameSpriteMan.SpriteInit[] shopPlateSpriteInit, GameSpriteMan.SpriteInit[] spriteInitIconSale, GameSpriteMan.SpriteInit[] spriteInitIconNewRelease )
	{
		// Stores references only; this must be called before InitSprite.
		m_ShopPlateSpriteInit		= shopPlateSpriteInit ;
		m_SpriteInitIconSale		= spriteInitIconSale ;
		m_SpriteInitIconNewRelease	= spriteInitIconNewRelease ;
	}

	//	各アイテムスプライト基本設定情報作成	//
	protected override GameSpriteMan.SpriteInit GetSpriteInit( int element, int iItemH, int iItemV )
	{
		GameSpriteMan.SpriteInit	spriteInit ;
		spriteInit = new GameSpriteMan.SpriteInit() ;

		// The slot takes its position from GetSpritePos, its size from the base rect, and depth 0.
		Vector3						pos = GetSpritePos( iItemH, iItemV ) ;

		spriteInit.m_Rect			= m_SpriteInitBase.m_Rect ;
		spriteInit.m_Rect.x			= pos.x ;
		spriteInit.m_Rect.y			= pos.y ;
		spriteInit.m_Depth			= 0.0f ;

		spriteInit.m_Tex			= m_SpriteInitBase.m_Tex ;
		spriteInit.m_TexUv			= m_SpriteInitBase.m_TexUv ;
		spriteInit.m_Rot			= m_SpriteInitBase.m_Rot ;
		// For example, row 1, column 2 is named "SpriteItem_1_2".
		spriteInit.m_Name			= "SpriteItem_" + iItemV + "_" + iItemH ;

		return spriteInit ;
	}

	//	アイコン初期化情報作成	//
	protected virtual GameSpriteMan.SpriteInit GetSpriteInitIcon( int element )
	{
		GameSpriteMan.SpriteInit	spriteInit ;
		spriteInit = new GameSpriteMan.SpriteInit() ;

		int							iconIndex	= element ;
		Vector3						pos = GetSpritePos( 0, 0 ) ;

		// The icon rect is fixed at 48×48 and placed at cell (0,0)'s position.
		spriteInit.m_Rect			= new Rect( 0.0f, 0.0f, 48.0f, 48.0f) ;
		spriteInit.m_Rect.x			= pos.x ;
		spriteInit.m_Rect.y			= pos.y ;
		spriteInit.m_Depth			= 0.0f ;

		// The texture path comes from the item id, and the UV covers the whole loaded texture.
		string								texPath	= MenuCommon.GetConsumeItemIconTexturePath( iconIndex, false );

		spriteInit.m_Tex			= MonoSingleton<GameDataMan>.instance.LoadTexture( texPath ) ;
		spriteInit.m_TexUv			= new Rect( 0, 0, spriteInit.m_Tex.width, spriteInit.m_Tex.height ) ;
		spriteInit.m_Rot			= false ;
		spriteInit.m_Name			= "SpriteItem_Icon" ;

		return spriteInit ;
	}

	//	アイテムリソースの更新 + スプライトの作成 //
	protected override GameSprite2D RecycleItem( int elementIndex, int iIndex, int element, int iItemH, int iItemV )
	{
		// The second parameter is the slot number, because ChangeSprite passes count there. All
		// per-slot arrays below are indexed by it, while elementIndex is the grid index.
		int eKind = element ;
		ConsumeItemData					itemData = MonoSingleton<ConsumeItemInfo>.instance.GetData( eKind ) ;
		MenuServerDataMan.ShopItemParam	shopItemParam  = MenuServerDataMan.GetComponent().GetShopItemConsumeItemData( eKind ) ;

		//	スプライト作成 //
		GameSprite2D	sprite		= null ;
		// Retargets the existing slot sprite. ChangeSprite then sets the returned sprite's
		// renderer.
		sprite = ChangeSprite( iIndex, element, iItemH, iItemV ) ;

		//	NAME //
		{
			string setStr = ( itemData != null ) ? itemData.Name : "DisableData" ;
			// The fonts created in InitSprite are reused; only their text changes.
			m_ItemParamItemName[ iIndex ].SetText( setStr ) ;
		}

		//	PRICE　//
		{
			int		setInt = ( shopItemParam != null ) ? shopItemParam.m_Money : -1 ;
			string	setStr = ( setInt >= 0 ) ? ( setInt.ToString() ) : ( "----" ) ;
			m_ItemParamItemPriceA[ iIndex ].SetText( setStr ) ;

			setInt = ( shopItemParam != null ) ? shopItemParam.m_Gold : -1 ;
			setStr = ( setInt >= 0 ) ? ( setInt.ToString() ) : ( "----" ) ;
			m_ItemParamItemPriceB[ iIndex ].SetText( setStr ) ;
		}

		//	ICON //
		{
			int setInt			= ( itemData != null ) ? itemData.ID: 1 ;
			GameSpriteMan.SpriteInit spriteInit = GetSpriteInitIcon( setInt ) ;

			// Swaps the texture on the existing icon sprite instead of creating a new one.
			m_ItemParamItemSprite[ iIndex ].ChangeSpriteTexture( spriteInit ) ;
		}

		//	ICON_PRICE_KIND //
		{
			// Same visibility rule as InitSprite: shop data must exist and the value must be at
			// least 0.
			int		priceAEnable	= ( shopItemParam != null && shopItemParam.m_Money >= 0 ) ? ( 1 ) : ( 0 ) ;
			bool	setBool1		= ( priceAEnable == 1 ) ? ( true ) : ( false ) ;
			m_ItemParamItemPriceKindSpriteA	[ iIndex ].SetVisible( setBool1 ) ;
			m_ItemParamItemPriceA			[ iIndex ].SetVisible( setBool1 ) ;

			int		priceBEnable	= ( shopItemParam != null && shopItemParam.m_Gold >= 0 ) ? ( 1 ) : ( 0 ) ;
			bool	setBool2		= ( priceBEnable == 1 ) ? ( true ) : ( false ) ;
			m_ItemParamItemPriceKindSpriteB	[ iIndex ].SetVisible( setBool2 ) ;
			m_ItemParamItemPriceB			[ iIndex ].SetVisible( setBool2 ) ;
		}

		//	ICON_EFFECT //
		for( int iEffect = 0 ; iEffect < ITEM_EFFECT_MAX ; iEffect ++ ){
			ConsumeItemData.eItemEffect	cost				;
			cost = MenuServerDataMan.GetComponent().GetItemUsePoint( itemData, iEffect, false ) ;
			// An empty effect is hidden by moving its z to -100; its texture is left as it was.
			if( cost == ConsumeItemData.eItemEffect.NULL ){
				Vector3	localPos = m_ItemParamItemEffectSprite[ iIndex, iEffect ].transform.localPosition ;
				localPos.z = -100.0f ;
				m_ItemParamItemEffectSprite[ iIndex, iEffect ].transform.localPosition = localPos ;
			}
			else{		int[] useEffectSpriteTbl = {	//	スプライト選択  //
						(int)eIcon.ICON_S_01,		//	0 :  00_未使用  //
						(int)eIcon.ICON_S_01,		//	1 :  99_未使用  //
						(int)eIcon.ICON_S_03,		//	2 :  01_HP回復  //
						(int)eIcon.ICON_S_04,		//	3 :  02_TP回復  //
						(int)eIcon.ICON_S_10,		//	4 :  03_共闘(HP回復) //
						(int)eIcon.ICON_S_06,		//	5 :  04_ゲージ溜める //
						(int)eIcon.ICON_S_07,		//	6 :  05_ゲージ解放  //
						(int)eIcon.ICON_S_08,		//	7 :  06_ゲージ削る(猶予減らす) //
						(int)eIcon.ICON_S_09,		//	8 :  07_ゲージ削る(自ターン延長) //
						(int)eIcon.ICON_S_05,		//	9 :  08_成長  //
						} ;
				// Uses the same table as InitSprite: the value must be 0–9, and 2 maps to index
				// 12.
				int		useEffectNo	 = useEffectSpriteTbl[(int)cost] ;

				if( ( useEffectNo == (int)eIcon.ICON_S_01 ) && ( itemData.RecoverActionPoint >= 10 ) ){
					//	共闘アイテム	//
					useEffectNo = (int)eIcon.ICON_S_02 ;
				}

				m_ItemParamItemEffectSprite[ iIndex, iEffect ].ChangeSpriteTexture( m_ShopPlateSpriteInit[ useEffectNo ] ) ;
				Vector3	localPos = m_ItemParamItemEffectSprite[ iIndex, iEffect ].transform.localPosition ;
				// Restores z to -1.0 so an icon hidden earlier by the -100 shift reappears.
				localPos.z  = -1.0f ;
				m_ItemParamItemEffectSprite[ iIndex, iEffect ].transform.localPosition = localPos ;
			}
		}

		//	ICON_SALE //
		{
			bool	isSaleItem = ( ( shopItemParam != null ) && ( shopItemParam.m_Sale == 1 ) ) ? ( true ) : ( false ) ;
			// Here visibility depends only on m_Sale being 1.
			m_ItemParamItemSale[ iIndex ].SetVisible( ( isSaleItem ) ? ( true ) : ( false ) ) ;
		}

		//	ICON_NEW_RELEASE //
		{
			bool	isReleaseItem = ( ( shopItemParam != null ) && ( shopItemParam.m_Sale == 2 ) ) ? ( true ) : ( false ) ;
			m_ItemParamItemNewRelease[ iIndex ].SetVisible( ( isReleaseItem ) ? ( true ) : ( false ) ) ;
		}

		return sprite ;
	}

	//	スプライトの表示非表示を管理する //
	public override void SetVisible( bool visible )
	{
		// Slots at or past m_ItemNum are forced hidden. With m_ItemNum=3 and 6 slots, slots 3–5
		// stay hidden even when visible is true.
		if( m_SpriteItemNum > m_ItemNum ){
			for( int iIndex = 0 ; iIndex < m_SpriteItemNum ; iIndex ++ ){
				bool	isVisible = ( iIndex < m_ItemNum ) ? ( visible ) : ( false ) ;
				m_SpriteItem[ iIndex ].transform.GetComponent<Renderer>().enabled = isVisible ;
				// Iterating a Transform visits direct children only, so only parts parented
				// directly to the slot are toggled.
				foreach( Transform trans in m_SpriteItem[ iIndex ].transform ){
					if( trans.GetComponent<Renderer>() ){
						trans.GetComponent<Renderer>().enabled = isVisible ;
					}
				}
			}
		}
		else{
			for( int iIndex = 0 ; iIndex < m_SpriteItemNum ; iIndex ++ ){
				bool	isVisible = ( iIndex < m_ItemNum ) ? ( visible ) : ( false ) ;
				m_SpriteItem[ iIndex ].transform.GetComponent<Renderer>().enabled = isVisible ;
				foreach( Transform trans in m_SpriteItem[ iIndex ].transform ){
					if( trans.GetComponent<Renderer>() ){
						trans.GetComponent<Renderer>().enabled = isVisible ;
					}
				}
			}
		}

		// Showing also calls SetCursor with the current selection to refresh the cursor. Hiding
		// only disables the cursor renderer, if there is one.
		if( visible == true ){
			//	カーソルの更新処理含む	//
			SetCursor( m_SelectCursor ) ;
		}
		else{
			if( m_SpriteCursor ){
				m_SpriteCursor.transform.GetComponent<Renderer>().enabled = false ;
			}
		}

		m_Visible = visible ;
	}

	//	スプライト入れ替え処理 //
	public override void ChangeSprite()
	{
		// Rebuilt because the element count may have changed since InitSprite.
		m_ElementDataIndexX		= new int[MenuCommon.ArraySize( m_ElementNum.num )] ;
		m_ElementDataIndexY		= new int[MenuCommon.ArraySize( m_ElementNum.num )] ;

		int	count = 0 ;
		for( int iItemV  = 0 ; iItemV  < m_ItemMax.y ; iItemV ++ ){
		for( int iItemH  = 0 ; iItemH  < m_ItemMax.x ; iItemH ++ ){
			// Same order as InitSprite: column-major for horizontal scrolling, row-major
			// otherwise.
			int		iIndex			= ( m_ScrollDir == eDirection.H ) ? (iItemH * m_ItemLineMax + iItemV ) : (iItemV * m_ItemLineMax + iItemH ) ;
			int		element			= ( iIndex  < m_ElementNum.num ) ? m_ElementList[ iIndex ] : 0 ;
			// Passes count as the slot index and iIndex as the grid index, matching RecycleItem's
			// parameters.
			GameSprite2D sprite		= RecycleItem( iIndex, count, element, iItemH, iItemV ) ;
			m_ItemIndexList[ count ]	= iIndex ;
			count ++ ;
			// count is already incremented here, so count > m_ItemNum hides slots from index
			// m_ItemNum onward. With m_ItemNum=4, the fifth slot (count 5) is hidden.
			sprite.transform.GetComponent<Renderer>().enabled	= ( count > m_ItemNum ) ? ( false ) : ( true ) ;
			if( count >= m_ItemMax.num ){
				iItemH = m_ItemMax.x ;
				iItemV = m_ItemMax.y ;
				break ;
			}
		}
		}

		InitElementIndex() ;
	}

	/// <summary>
	/// Returns the name text of the slot whose element equals m_SelectCursor. The match is on
	/// element id, not slot number, and the result is empty when the cursor is disabled or no slot
	/// matches.
	/// </summary>
	public override	string	GetCursorText()
	{
		if( m_EnableCursor == false ){
			return string.Empty ;
		}

		for( int i = 0 ; i < m_ItemMax.num ; i++ ){
			int		iIndex			= (int)m_ItemIndexList[ i ] ;
			// An index past the element list yields element 0, as in InitSprite.
			int		element			= ( iIndex  < m_ElementNum.num ) ? m_ElementList[ iIndex ] : 0 ;
			int		eKind		= element ;
			if( m_SelectCursor == eKind ){
				return m_ItemParamItemName[ i ].GetText() ;
			}
		}

		return string.Empty ;
	}

}
