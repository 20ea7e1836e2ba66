/*
 * Drives a scrolling grid window that shows a list of element IDs as sprites, with touch
 * selection, a selection cursor and an optional press cursor. Setup runs InitCsv, InitDispParam,
 * InitItem and InitSprite in that order. The CSV rows become the texture table that element IDs
 * index, the display parameters fix the line length and sprite pool size, the ID list fixes
 * element counts and scroll limits, and InitSprite builds the pool and the element-to-grid tables.
 * Each frame UpdateInput hit-tests the first touch against the pooled sprites, and UpdateRecycle
 * reassigns sprites to elements when scrolling moves the first covered line. Results are read back
 * through the Get and Is methods, while Change, Reload and the scroll setters re-skin or move the
 * existing sprites without recreating them.
 */
using UnityEngine;
using System;

public class ItemWindowBase : DispObject
{	
	//-------------------------------------------------------------------
	// 定義
			
	public const int	ITEM_LINE_MAX	= 8;
	/// <summary>
	/// Number of lines allowed along the scroll axis, so InitItem accepts at most LINE_MAX times
	/// the line length elements.
	/// </summary>
	public const int	LINE_MAX		= 1024;
	/// <summary>
	/// Compared against raw touch positions, so it is in device pixels: moving the finger this far
	/// from the press point cancels the press.
	/// </summary>
	public const float	PUSH_MOVE_DISABLE = 20f;		// タッチ座標の許容範囲
	/// <summary>
	/// Returned in place of an element ID when there is no cursor, no press or no match.
	/// </summary>
	public const int	DISABLE_ITEM	 = -1;
	
	/// <summary>
	/// Texture info for one CSV row, built by CreateSpriteInit; an element ID is used as the index
	/// of its row in m_SpriteParam.
	/// </summary>
	public struct SpriteChangeTexture
	{
		public Rect		m_Rect;			// 表示矩形
		public Rect		m_TexUv;
		public float	m_Depth;
		public string	m_TexPath;
		public bool		m_Rot;			// true = 回転
		public string	m_Name;
		public bool		m_TexPack;		// true = テクスチャパックされたデータ
		
		public SpriteChangeTexture( SpriteChangeTexture src )
		{
			m_Rect		= src.m_Rect;
			m_TexUv		= src.m_TexUv;
			m_Depth		= src.m_Depth;
			m_TexPath	= src.m_TexPath;
			m_Rot		= src.m_Rot;
			m_Name		= src.m_Name;
			m_TexPack	= src.m_TexPack;
		}
	};

	/// <summary>
	/// Display settings handed to InitDispParam, which clamps m_ItemLineMax to 1..ITEM_LINE_MAX
	/// before using it.
	/// </summary>
	public struct InitParam
	{
		public bool		m_AllLoad;			// 全ロードフラグ
		public eScroll	m_ScrollDir;		// スクロール方向
		
		public Vector2 	m_WindowSize;		// ウインドウサイズ
		public Vector2 	m_ItemSize;			// アイテムサイズ
		public int		m_ItemLineMax;		// アイテムの縦or横最大個数
		public GameSpriteMan.eLayer	m_SpriteLayer;	// スプライトレイヤー

		// The windows' create params set an InitParam they fill later to null: null gives the empty one.
		public sealed class Null { private Null() {} }
		/// <summary>
		/// The private constructor means no Null instance can exist, so only the null literal
		/// converts; it yields the default struct, whose zero line length InitDispParam raises to 1
		/// and whose zero scroll value is HORIZON.
		/// </summary>
		public static implicit operator InitParam( Null none ) { return new InitParam(); }

		public InitParam( bool all, eScroll scr, float wndWid, float wndHei, float itemWid, float itemHei
			, int max, GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.WINDOW_1 )
		{
			m_AllLoad = all;
			m_ScrollDir = scr;
			
			m_WindowSize = new Vector2( wndWid, wndHei );
			m_ItemSize = new Vector2( itemWid, itemHei );
			m_ItemLineMax = max;
			m_SpriteLayer = layer;
		}
	};

	/// <summary>
	/// Counts along the horizontal and vertical axes plus a total; along the scroll axis x or y
	/// counts lines, across it items per line.
	/// </summary>
	public struct Count
	{
		public int		x;		// 横(スプライト数)
		public int		y;		// 縦(スプライト数)
		public int		num;	// 総数
		public Count( Count src )
		{
			x = src.x;
			y = src.y;
			num = src.num;
		}
	};
	
	// スクロール方向
	public enum eScroll
	{
		HORIZON = 0,	// 横スクロール
		VERTICAL = 1,	// 縦スクロール
		MAX = 2,
	};

	// スクロール方向の別名(派生ウインドウでの呼び名). m_ScrollDir と直接比べられるよう eScroll の値.
	public static class eScrollDir
	{
		public const eScroll HORIZONTAL	= eScroll.HORIZON;
		public const eScroll H			= eScroll.HORIZON;
		public const eScroll X			= eScroll.HORIZON;
		public const eScroll SCROLL_H	= eScroll.HORIZON;
		public const eScroll LEFT		= eScroll.HORIZON;
		public const eScroll DIR_V		= eScroll.VERTICAL;
	}
	/// <summary>
	/// Single-constant aliases that all resolve to eScroll.HORIZON; FAVORITE_DIR.NORMAL has the
	/// same underlying value 0.
	/// </summary>
	public static class eMenuScrollDir		{ public const eScroll HORIZONTAL = eScroll.HORIZON; }
	public static class eItemWindowScroll	{ public const eScroll H = eScroll.HORIZON; }
	public static class eDirection			{ public const eScroll H = eScroll.HORIZON; }
	public enum FAVORITE_DIR				{ NORMAL = (int)eScroll.HORIZON, }
		
	//-------------------------------------------------------------------
	// 変数
	
	// 保持するスプライト情報
	protected GameSpriteMan.SpriteInit	m_SpriteInitBase;
	protected GameSpriteMan.SpriteInit	m_SpriteInitCursor;
	protected GameSpriteMan.SpriteInit	m_SpriteInitTouchCursor;	// 押下した位置へのカーソル
	protected GameObject		m_SpriteParent;				// スプライトの親オブジェクト
	/// <summary>
	/// Pooled item sprites, m_ItemMax.num of them; sprite t shows the element whose list index is
	/// m_ItemIndexList[t].
	/// </summary>
	protected GameSprite2D[]	m_SpriteItem;
	protected int				m_SpriteItemNum;			// 生成したスプライトの数
	protected GameSpriteMan.eLayer	m_SpriteLayer;		// 表示レイヤー
	protected GameSprite2D	m_SpriteCursor;
	protected GameSprite2D	m_SpriteTouchCursor;		// 押下した位置へのカーソル
	/// <summary>
	/// Texture table built from the CSV by InitCsv; GetSpriteInit indexes it with element IDs, and
	/// pool slots with no data use row 0.
	/// </summary>
	protected SpriteChangeTexture[]	m_SpriteParam;		// スプライトを切り替えて登録するテクスチャ情報
	protected int						m_SpriteParamNum;
	
	// 初期化パラメータ
	protected bool			m_AllLoad;			// 全ロードフラグ
	protected eScroll			m_ScrollDir;		// スクロール方向
	protected Vector2 		m_WindowSize;		// ウインドウサイズ
	protected Vector2 		m_ItemSize;			// アイテムサイズ
	protected int				m_ItemLineMax;		// アイテムの縦or横最大個数
	/// <summary>
	/// Along the scroll axis this is LINE_MAX, across it the line length; num is the cap InitItem
	/// applies to the ID list.
	/// </summary>
	protected Count			m_ElementMax;		// 縦or横にセットされる最大個数(むしろ、設置できる個数)
	/// <summary>
	/// Size of the sprite pool; equal to m_ElementMax when m_AllLoad is set.
	/// </summary>
	protected Count			m_ItemMax;			// 縦or横に入るギリギリの数(スプライトの数のようなもの)
	protected bool			m_EnableCursor;		// カーソル生成フラグ
	protected bool			m_EnableTouchCursor;// タッチ位置にカーソル生成フラグ
	protected bool			m_DispCursor;		// カーソル表示フラグ
	protected bool			m_DisableSelect;	// 選択状態禁止フラグ
	protected bool			m_DisableSelect2;	// 選択状態禁止フラグ2
	/// <summary>
	/// When set, disabled items can still be pressed and chosen like enabled ones.
	/// </summary>
	protected bool			m_DisableInput;		// 入力受け付け
	
	// データパラメータ
	protected int				m_ItemNum;			// 現在格納してある要素数
	/// <summary>
	/// Element IDs in list order; list index i sits at grid cell (m_ElementDataIndexX[i],
	/// m_ElementDataIndexY[i]).
	/// </summary>
	protected int[]			m_ElementList;		// 格納してある要素のIDリスト
	protected Count			m_ElementNum;		// 現在格納してある要素数(理論値)
	protected Count			m_ItemLineNum;		// 現在格納してある要素数(理論値)
	protected Vector2 		m_ElementAllSize;	// 全体のサイズ
	/// <summary>
	/// Holds an element ID, not a list index, or DISABLE_ITEM when SetCursor found no match.
	/// </summary>
	protected int						m_SelectCursor;		// カーソルで選択されている現在の要素ID
	protected int[]					m_ElementDataIndexX;// 要素のインデックス(table[t])と位置(X)の対応表
	protected int[]					m_ElementDataIndexY;// 要素のインデックス(table[t])と位置(Y)の対応表
	/// <summary>
	/// One flag per pooled sprite; this class only sets entries to false, in InitSprite.
	/// </summary>
	protected bool[]					m_DisableItem;		// 表示スプライトが選択不可か(true == 選択できない)
	
	// 移動用パラメータ
	protected Vector2			m_ScrollScreen;		// 表示位置を変化（ダイレクト値）
	/// <summary>
	/// Added to the scroll before the parent is moved, and its magnitude is subtracted before
	/// UpdateRecycle picks the start line.
	/// </summary>
	protected Vector2			m_ScrollOffsetScreen;// 表示位置を変化する値（ダイレクト値のオフセット）
	protected Vector2			m_Scroll;			// 表示位置を変化（GameSpriteMan.SetScroll()用）
	/// <summary>
	/// Total size minus window size along the scroll axis, zero across it; negative when the
	/// content is smaller than the window.
	/// </summary>
	protected Vector2			m_ScrollMax;		// 最大スクロール量
	/// <summary>
	/// Seconds left during which UpdateInput ignores input; counted down by Time.deltaTime.
	/// </summary>
	protected float			m_DisableTime;		// 選択不能時間
	/// <summary>
	/// First-touch position in device pixels with the origin at the top left.
	/// </summary>
	protected Vector2			m_PushPos;			// タッチ判定領域
	/// <summary>
	/// True from a press inside the window until the finger moves PUSH_MOVE_DISABLE away or a frame
	/// passes with no touch, so it is still true in the release frame.
	/// </summary>
	protected bool			m_PushEnable;		// タッチした瞬間
	protected int				m_PushIndex;		// タッチした瞬間のスプライトのインデックス(m_SpriteItem[t])
	protected bool			m_ChosenItem;		// 決定した
	protected int						m_ChosenElement;	// 決定した要素のID
	protected int				m_ChosenIndex;		// 決定したスプライトのインデックス(m_SpriteItem[t])
	protected int				m_PushDisableIndex;	// タッチした瞬間の選択不可なスプライトのインデックス(m_SpriteItem[t])
	protected bool			m_ChosenDisableItem;// 決定した(要素が選択できない)
	protected int						m_ChosenDisableElement;// 決定した要素のID(要素が選択できない)
	protected bool			m_DisableRecycle;	// リサイクル禁止
	protected bool			m_ForceRecycle;		// 強制リサイクル
	/// <summary>
	/// First line along the scroll axis that the pool covers, set by UpdateRecycle.
	/// </summary>
	protected int				m_ItemStartLine;	// 表示の先頭ライン
	
	// 再生成用パラメータ
	protected int[]			m_ItemIndexList;		// スプライト(i)に対する要素のインデックス(m_ElementDataIndex[])
	
	
	
	//-------------------------------------------------------------------
	// MonoBehaviour主要メソッド
	
	void Awake()
	{
		// Clear sets the layer to BACK, so the WINDOW_1 default must be assigned after it.
		Clear();
		
		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
	}
    void Update()
	{
		// Input is handled before recycling, so hit tests in a frame use the sprite assignment
		// left by the previous recycle.
		UpdateInput();
		
		UpdateRecycle();
    }

    void OnDestroy()
    {
    }
		
	
	//-------------------------------------------------------------------
	// その他のメソッド
	
	public static ItemWindowBase Initialize( GameSpriteMan.SpriteInit spriteInitBase, Transform parent
		, CsvToArray csvToArray, InitParam initParam, int[] id_list, int id_num )
	{
		// The setup calls below must run in this order: InitDispParam sets the line length and
		// pool size that InitItem reads, and InitItem sets the element counts and index list that
		// InitSprite fills. InitItem receives id_list.Length as the count, so id_list must not be
		// null. The window is then placed at the rect's top-left corner, as m_Rect x and y are
		// taken as its centre.
		GameObject gameObject = null;
		ItemWindowBase itemWindow = null;
		
		// ゲームオブジェクトの生成
		gameObject = new GameObject( spriteInitBase.m_Name );
		if( parent != null )
		{
			gameObject.transform.parent = parent;
		}
		// コンポーネント作成
		itemWindow = gameObject.AddComponent<ItemWindowBase>();
		
		// 生成テーブルの設定
		itemWindow.InitCsv( csvToArray );
		
		// 表示パラメータの設定
		itemWindow.InitDispParam( initParam );
		
		// データ要素の設定
		itemWindow.InitItem( id_list, id_list.Length );
		
		// (ウインドウの)スプライトの設定
		itemWindow.InitSprite( spriteInitBase );
		
		// 位置の反映
		itemWindow.SetPosition( spriteInitBase.m_Rect.x - spriteInitBase.m_Rect.width * 0.5f
								, spriteInitBase.m_Rect.y - spriteInitBase.m_Rect.height * 0.5f, spriteInitBase.m_Depth );
		
		return itemWindow;
	}
		
	// スプライトを切り替えて登録するテクスチャ情報の作成
	public void InitCsv( CsvToArray csvToArray )
	{
		// A null table keeps any m_SpriteParam already built, so Change with a null table keeps
		// the current textures.
		if( csvToArray == null ) return;
		
		// One entry per CSV line; line i becomes texture row i, which element ID i selects.
		m_SpriteParamNum = csvToArray.GetLineCount();
		m_SpriteParam = new SpriteChangeTexture[ m_SpriteParamNum ];
		for( int i=0; i<m_SpriteParamNum; i++ )
		{
			// アトラス情報はここで作成してるぽ
			m_SpriteParam[ i ] = CreateSpriteInit( csvToArray.GetArray( i ) );
		}
	}
		
	// 初期化パラメータの設定
	public void InitDispParam( InitParam init )
	{
		// ItemLineMaxは8まで
		init.m_ItemLineMax = init.m_ItemLineMax >= 1 ? 
							(init.m_ItemLineMax <= ITEM_LINE_MAX ? init.m_ItemLineMax : ITEM_LINE_MAX) : 1;
		
		// 全ロードフラグ
		m_AllLoad = init.m_AllLoad;
		
		// スクロール方向
		m_ScrollDir = init.m_ScrollDir;
		
		// ウインドウサイズ
		m_WindowSize = init.m_WindowSize;
		
		// アイテムサイズ
		m_ItemSize = init.m_ItemSize;
		
		// ライン数/個数
		m_ItemLineMax = init.m_ItemLineMax;

		// ElementMax
		m_ElementMax.x = (m_ScrollDir==eScroll.HORIZON) ? LINE_MAX  : init.m_ItemLineMax;
		// Along the scroll axis up to LINE_MAX lines are allowed, across it the clamped line
		// length (0 becomes 1, 12 becomes 8); num is the element cap InitItem enforces.
		m_ElementMax.y = (m_ScrollDir==eScroll.VERTICAL) ? LINE_MAX : init.m_ItemLineMax;
		m_ElementMax.num = LINE_MAX * init.m_ItemLineMax;
		
		// ItemMax
		m_ItemMax.x = (m_ScrollDir==eScroll.HORIZON) ? (int)( init.m_WindowSize.x / init.m_ItemSize.x ) +2 : init.m_ItemLineMax;
		// The pool along the scroll axis is the number of whole items that fit in the window plus
		// 2. Example: vertical scroll, window height 400, item height 100, line length 3 gives y =
		// 4 + 2 = 6, x = 3, num = 18.
		m_ItemMax.y = (m_ScrollDir==eScroll.VERTICAL) ? (int)( init.m_WindowSize.y / init.m_ItemSize.y ) +2 : init.m_ItemLineMax;
		m_ItemMax.num = m_ItemMax.x * m_ItemMax.y;
		
		// スプライトレイヤー
		m_SpriteLayer = init.m_SpriteLayer;
		
		// With all-load the pool covers every possible element, so each element gets its own
		// sprite and UpdateRecycle returns at once.
		if( m_AllLoad )
		{
			m_ItemMax = new Count( m_ElementMax );
		}
	}
	
	// リストのパースと各初期化
	public void InitItem( int[] id_list, int id_num )
	{
		// The ID count is clamped to 0..m_ElementMax.num; a longer list is cut with a warning.
		if( id_num < 0 )
		{
			id_num = 0;
		}
		else if( id_num > m_ElementMax.num )
		{
			Debug.LogWarning( "Item window get id list over["+id_num+" > "+m_ElementMax.num+"]" );
			id_num = m_ElementMax.num;
		}
		
		// Also catches a window whose InitDispParam was never run, since Clear leaves both values
		// at zero.
		if( m_ItemLineMax <= 0 )
		{
			Debug.LogError( "Disable m_ItemLineMax : "+m_ItemLineMax );
			return;
		}
		if( m_ItemMax.num <= 0 )
		{
			Debug.LogError( "Disable m_ItemMax.num : "+m_ItemMax.num );
			return;
		}
		
		// 設置可能なアイテム数
		m_ItemNum = ( id_num < m_ItemMax.num ) ? id_num : m_ItemMax.num;
		
		// 総数からライン数を求める ※ line数 * line個数 >= 格納してある要素数
		int ln = (id_num==0) ? 0 : 1+((id_num-1) / m_ItemLineMax);
		int wid = (id_num < m_ItemLineMax) ? id_num : m_ItemLineMax;	// 横(縦)幅
		
		// 要素の数
		m_ElementNum.num = id_num;
		m_ElementNum.x = (m_ScrollDir==eScroll.HORIZON) ? ln : wid;
		m_ElementNum.y = (m_ScrollDir==eScroll.VERTICAL) ? ln : wid;
		
		// 設置してあるアイテムの数
		m_ItemLineNum.num = (m_ItemNum==0) ? 0 : 1+((m_ItemNum-1) / m_ItemLineMax);
		m_ItemLineNum.x = (m_ScrollDir==eScroll.HORIZON) ? m_ItemLineNum.num : wid;
		m_ItemLineNum.y = (m_ScrollDir==eScroll.VERTICAL) ? m_ItemLineNum.num : wid;
		
		// 全体のサイズ
		m_ElementAllSize = new Vector2( m_ItemSize.x * m_ElementNum.x, m_ItemSize.y * m_ElementNum.y );
		
		// 最大スクロール量
		m_ScrollMax.x = (m_ScrollDir==eScroll.HORIZON) ? m_ElementAllSize.x - m_WindowSize.x : 0f;
		// Only the scroll axis can scroll; a list shorter than the window gives a negative limit
		// here.
		m_ScrollMax.y = (m_ScrollDir==eScroll.VERTICAL) ? m_ElementAllSize.y - m_WindowSize.y : 0f;
		
		// 要素のIDリスト
		m_ElementList = new int[ MenuCommon.ArraySize( m_ElementNum.num ) ];
		// Only the first m_ElementNum.num IDs are copied, so id_list must hold at least that many
		// entries.
		for( int i=0; i<m_ElementNum.num; i++ )
		{
			m_ElementList[ i ] = id_list[ i ];
		}
		
		// アイテムとy要素の関連のない値で初期化
		m_ItemIndexList = new int[ m_ItemMax.num ];
		// Every sprite starts unassigned; InitSprite or ChangeSprite fills the slots.
		for( int i=0; i<m_ItemMax.num; i++ )
		{
			m_ItemIndexList[ i ] = -1;
		}
	}
	
	// スプライト生成
	// * m_SpriteItem[]	表示しているスプライトのインスタンス
	// * m_ElementDataIndex[]	要素のインデックスと位置[X][Y]の対応表
	public virtual void InitSprite( GameSpriteMan.SpriteInit spriteInitBase )
	{
		// ベース間隔の保持
		m_SpriteInitBase = new GameSpriteMan.SpriteInit( spriteInitBase );
		
		// 親(GameSpriteの親ではない)オブジェクトの生成
		m_SpriteParent = new GameObject( "SpriteParent" );
		// The pool hangs under one parent, so SetScrollH/SetScrollV move every item, the cursor
		// and the press cursor by moving this object.
		m_SpriteParent.transform.parent = base.transform;
		
		// GameSprite2Dの取得
		m_SpriteItemNum = m_ItemMax.num;
		m_SpriteItem = new GameSprite2D[ m_SpriteItemNum ];
		
		// リサイクル用のインデックス(検索用?)
		m_ElementDataIndexX	 = new int[ MenuCommon.ArraySize( m_ElementNum.num ) ];
		m_ElementDataIndexY	 = new int[ MenuCommon.ArraySize( m_ElementNum.num ) ];
		m_DisableItem = new bool[ m_SpriteItemNum ];

		int t=0;
		// 横長
		if( m_ScrollDir == eScroll.HORIZON )
		{
			// Horizontal scroll fills column by column: list index i = h * line length + v, so
			// with a line length of 3, index 4 is column 1, row 1. In both branches sprite t gets
			// list index t, because the inner loop runs exactly the line length.
			for( int h=0; h<m_ItemMax.x; h++ )
			{
				for( int v=0; v<m_ItemMax.y; v++ )
				{
					int i = h*m_ItemLineMax+v;
					// Slots past the data use element 0, so m_SpriteParam needs at least one row
					// even for an empty list.
					int element = (i<m_ElementNum.num) ? m_ElementList[ i ] : 0;
					
					m_DisableItem[t] = false;
					
					// スプライト生成
					GameSprite2D disp = CreateSprite( t, element, h, v );
					
					// インデックス保持
					m_ItemIndexList[t] = i;
					// Incremented before the visibility test below, so sprites 0 to m_ItemNum - 1
					// are drawn and the rest are hidden.
					t++;
					
					// 表示するアイテム数以上は描画しない
					disp.transform.GetComponent<Renderer>().enabled = ( t > m_ItemNum ? false : true );
					// Setting h and v to their limits leaves both loops once the pool is full.
					if( t >= m_ItemMax.num ) { h = m_ItemMax.x; v = m_ItemMax.y; break; }
				}
			}
		}
		// 縦長
		else if( m_ScrollDir == eScroll.VERTICAL )
		{
			// Vertical scroll fills row by row: i = v * line length + h.
			for( int v=0; v<m_ItemMax.y; v++ )
			{
				for( int h=0; h<m_ItemMax.x; h++ )
				{
					int i = v*m_ItemLineMax+h;
					int element = (i<m_ElementNum.num) ? m_ElementList[ i ] : 0;
					
					m_DisableItem[t] = false;
					
					// スプライト生成
					GameSprite2D disp = CreateSprite( t, element, h, v );
					
					// インデックス保持
					m_ItemIndexList[t] = i;
					t++;

					// 表示するアイテム数以上は描画しない
					disp.transform.GetComponent<Renderer>().enabled = ( t > m_ItemNum ? false : true );
					if( t >= m_ItemMax.num ) { h = m_ItemMax.x; v = m_ItemMax.y; break; }
				}
			}
		}
		
		// Must run after the table arrays above are allocated; it fills them for every element,
		// not just the pooled ones.
		InitElementIndex();
	}

	// カーソル生成
	// * m_SpriteCursor	カーソルのインスタンス
	public virtual void InitCursor( GameSpriteMan.SpriteInit spriteInitCursor, int element = 0, bool disp = true )
	{
		// The cursor is a child of the sprite parent, so it scrolls with the items.
		m_SpriteInitCursor = new GameSpriteMan.SpriteInit( spriteInitCursor );
		m_SpriteCursor = MonoSingleton<GameSpriteMan>.instance.Create( spriteInitCursor, GameSpriteMan.eOriginMode.CENTER, m_SpriteParent.transform );
		m_SpriteCursor.SetLayer( m_SpriteLayer );
		
		m_EnableCursor = true;
		m_DispCursor = disp;
		SetCursor( element );
		// SetCursor has just set the renderer from the disp flag; this hides it again, so the
		// cursor first appears on the next SetCursor call, such as SetVisible(true) or a choice
		// made in UpdateInput.
		m_SpriteCursor.transform.GetComponent<Renderer>().enabled = false;
	}
	
	// タッチ位置にカーソル生成
	public virtual void InitTouchCursor( GameSpriteMan.SpriteInit spriteInitTouch )
	{
		// Stays hidden until UpdateInput places it on a pressed selectable item.
		m_SpriteInitTouchCursor = new GameSpriteMan.SpriteInit( spriteInitTouch );
		m_SpriteTouchCursor = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInitTouchCursor, GameSpriteMan.eOriginMode.CENTER, m_SpriteParent.transform );
		m_SpriteTouchCursor.SetLayer( m_SpriteLayer );
		
		m_EnableTouchCursor = true;
		m_SpriteTouchCursor.transform.GetComponent<Renderer>().enabled = false;
	}
	
	// テクスチャ切り替え用情報の作成
	protected virtual SpriteChangeTexture CreateSpriteInit( string[] init )
	{
		// CSV columns: 1 texture or atlas base path, 2 atlas entry name or NULL, 3 to 6 rect x, y,
		// width, height, 7 depth, 8 name; column 0 is not read. float.Parse throws on a
		// non-numeric field.
		SpriteChangeTexture tex = new SpriteChangeTexture();
		// アトラス名の指定がある場合
		if( init[2] != "NULL" )
		{
			// With an atlas entry, the atlas file named after column 1 is selected before the UV
			// and rotation lookups below; when column 1 is NULL, no atlas file is selected here.
			if( init[1] != "NULL" )
			{
				MonoSingleton<GameSpriteAtlas>.instance.SetAtlasFile( init[1] + "_atlas" );
			}
			tex.m_Rect.x		= float.Parse( init[3] );
			tex.m_Rect.y		= float.Parse( init[4] );
			tex.m_Rect.width	= float.Parse( init[5] );
			tex.m_Rect.height	= float.Parse( init[6] );
			tex.m_Depth			= float.Parse( init[7] );
			tex.m_TexUv			= MonoSingleton<GameSpriteAtlas>.instance.GetDrawInfo( init[2] );
			tex.m_Rot			= MonoSingleton<GameSpriteAtlas>.instance.GetRotated( init[2] );
			tex.m_TexPath		= init[1];
			tex.m_Name			= init[8];
			tex.m_TexPack		= true;
		}
		// アトラスファイルパス指定
		else
		{
			tex.m_Rect.x		= float.Parse( init[3] );
			tex.m_Rect.y		= float.Parse( init[4] );
			tex.m_Rect.width	= float.Parse( init[5] );
			tex.m_Rect.height	= float.Parse( init[6] );
			tex.m_Depth			= float.Parse( init[7] );
			// Without an atlas the rect itself is stored as UV, but GetSpriteInit replaces it with
			// the full texture size because m_TexPack is false.
			tex.m_TexUv			= tex.m_Rect;
			tex.m_Rot			= false;	// 回転させるよりも、m_Rectで回している
			tex.m_TexPath		= init[1];
			tex.m_Name			= init[8];
			tex.m_TexPack		= false;
		}
		
		return tex;
	}
	
	// スプライト生成
	protected virtual GameSprite2D CreateSprite( int iSprite, int element, int iItemH, int iItemV )
	{
		// スプライト情報の設定
		GameSpriteMan.SpriteInit info = GetSpriteInit( element, iItemH, iItemV );
		
		// スプライトの生成
		m_SpriteItem[ iSprite ] = MonoSingleton<GameSpriteMan>.instance.Create( info, GameSpriteMan.eOriginMode.CENTER, m_SpriteParent.transform );
		m_SpriteItem[ iSprite ].SetLayer( m_SpriteLayer );
		
		return m_SpriteItem[ iSprite ];
	}
	
	// アイテムに付けるスプライトの生成
	// x,y,z : 親(アイテムのスプライトなど)の中心からの位置(ゲーム座標系)
	protected GameSprite2D CreateSprite( GameSpriteMan.SpriteInit info, Transform parent, float x, float y, float z, float scale, int layer, bool visible )
	{
		// Positions are offsets in game coordinates; the same 480, 320 base that GetSpritePos adds
		// is applied here.
		GameSprite2D sprite = MonoSingleton<GameSpriteMan>.instance.Create( info, GameSpriteMan.eOriginMode.CENTER, parent );
		sprite.SetPosition( 480f + x, 320f + y, z );
		sprite.SetScale( scale, scale );
		sprite.SetLayer( layer );
		sprite.SetVisible( visible );
		
		return sprite;
	}
	
	// アイテムに付ける文字の生成
	// x,y,z : 親(アイテムのスプライトなど)の中心からの位置(ゲーム座標系)  size : 文字の大きさ
	protected GameFont CreateFont( string text, Transform parent, float x, float y, float z, float size, int layer, bool visible )
	{
		// Created at the origin with the Japanese font type, then moved, sized, layered and shown
		// like the sprite overload above.
		GameFont font = MonoSingleton<GameFontMan>.instance.Create( GameFontMan.eFontType.JAPANESE, 0f, 0f, text, parent );
		font.SetPosition( 480f + x, 320f + y, z );
		font.SetSize( size );
		font.SetLayer( layer );
		font.SetVisible( visible );
		
		return font;
	}
	
	// スプライト情報の取得
	protected virtual GameSpriteMan.SpriteInit GetSpriteInit( int element, int iItemH, int iItemV )
	{
		// Size, texture and UV come from the texture row selected by the element ID, and position
		// comes from the grid cell; an ID outside m_SpriteParam throws.
		GameSpriteMan.SpriteInit init = new GameSpriteMan.SpriteInit();
		
		Vector3 pos = GetSpritePos( iItemH, iItemV );
		init.m_Rect		= m_SpriteParam[element].m_Rect;
		init.m_Rect.x	= pos.x;
		init.m_Rect.y	= pos.y;
		init.m_Depth	= 0f;
		init.m_Tex 		= MonoSingleton<GameDataMan>.instance.LoadTexture( m_SpriteParam[element].m_TexPath );
		if( m_SpriteParam[element].m_TexPack )
		{
			init.m_TexUv = m_SpriteParam[element].m_TexUv;
		}
		else
		{
			// Unpacked textures show the whole image: the UV rect is the texture's full pixel
			// size.
			init.m_TexUv = new Rect( 0f, 0f, init.m_Tex.width, init.m_Tex.height );
		}
		init.m_Rot		= m_SpriteParam[element].m_Rot;	// 回転させるよりも、m_Rectで回している
		init.m_Name 	= "SpriteItem_"+iItemV+"_"+iItemH;
		
		return init;
	}
	
	// スプライトの位置の取得(左上原点ゲーム座標系)
	// * スプライトの原点の取得に注意 ← GameSpriteにGetOrigin()実装したからもういいや
	protected Vector3 GetSpritePos( int iItemH, int iItemV )
	{
		// Returns the centre of grid cell (h, v) in game coordinates: the 480, 320 base plus h and
		// v whole items plus half an item. With 100 × 80 items, cell (2, 1) gives x = 480 + 200 +
		// 50 = 730, y = 320 + 80 + 40 = 440.
		Vector3 pos = new Vector3( 0f, 0f, 0f );
		
		// 左上座標
		pos.x	+= 480f;
		pos.y	+= 320f;
		
		// 要素座標
		pos.x	+= m_ItemSize.x * iItemH;
		pos.y	+= m_ItemSize.y * iItemV;
		
		// 中心点(スプライト原点:中心)
		pos.x	+= m_ItemSize.x * 0.5f;
		pos.y	+= m_ItemSize.y * 0.5f;
		
		return pos;
	}
	
	// 新規 size
	protected Vector3 GetSpritePos( int iItemH, int iItemV, float itemWidth, float itemHeight )
	{
		// Same calculation as the overload above, with the item size passed in instead of
		// m_ItemSize.
		Vector3 pos = new Vector3( 0f, 0f, 0f );
		
		// 左上座標
		pos.x	+= 480f;
		pos.y	+= 320f;
		
		// 要素座標
		pos.x	+= itemWidth * iItemH;
		pos.y	+= itemHeight * iItemV;
		
		// 中心点(スプライト原点:中心)
		pos.x	+= itemWidth * 0.5f;
		pos.y	+= itemHeight * 0.5f;
		
		return pos;
	}

	// 画面現在の表示スプライトの位置の取得(左上原点ゲーム座標系)
	protected Vector3 GetSpritePosNowScreen( int iSprite )
	{
		// Undoes GetSpritePos to get the cell's top-left corner, then adds the window's screen
		// position and the current scroll. The result is the item's top-left on screen before the
		// aspect conversion in UpdateInput. It reads the game-coordinate position stored on the
		// sprite.
		Vector3 pos = (Vector3)m_SpriteItem[ iSprite ].GetPosition();

		// 左上座標
		pos.x	-= 480f;
		pos.y	-= 320f;
		
		// 中心点取得(スプライト原点:中心)
		pos.x	-= m_ItemSize.x * 0.5f;
		pos.y	-= m_ItemSize.y * 0.5f;

		// スクリーン座標
		pos.x	+= m_ScreenPos.x;
		pos.y	+= m_ScreenPos.y;

		// 画面スクロールの反映
		pos.x	+= m_ScrollScreen.x;
		pos.y	+= m_ScrollScreen.y;
		
		return pos;
	}
	
	// 横(縦)のインデックスを格納
	protected virtual void InitElementIndex()
	{
		// 要素のインデックスと位置[H][V]の対応表
		int t = 0;
		// Uses the same ordering as InitSprite, so list index t maps to (t / line length, t % line
		// length) horizontally and (t % line length, t / line length) vertically; with line length
		// 3, t = 5 gives (1, 2) horizontally and (2, 1) vertically. An empty list runs no
		// iterations.
		if( m_ScrollDir == eScroll.HORIZON )
		{
			for( int h=0; h<m_ElementNum.x; h++ )
			{
				for( int v=0; v<m_ElementNum.y; v++ )
				{
					m_ElementDataIndexX[ t ] = h;
					m_ElementDataIndexY[ t ] = v;
					
					// 要素の数以上は採用しない
					if( ++t >= m_ElementNum.num ) { h = m_ElementNum.x; v = m_ElementNum.y; break; }
				}
			}
		}
		else if( m_ScrollDir == eScroll.VERTICAL )
		{
			for( int v=0; v<m_ElementNum.y; v++ )
			{
				for( int h=0; h<m_ElementNum.x; h++ )
				{
					m_ElementDataIndexX[ t ] = h;
					m_ElementDataIndexY[ t ] = v;
					
					// 要素の数以上は採用しない
					if( ++t >= m_ElementNum.num ) { h = m_ElementNum.x; v = m_ElementNum.y; break; }
				}
			}
		}
	}
	
	// 初期化
	protected void Clear()
	{
		// Resets every field to its empty state; -1 indices mean no press or choice, and the layer
		// is BACK until Awake overrides it.
		m_Visible			= true;
		m_ScreenPos			= Vector3.zero;
		m_Position			= Vector3.zero;
		m_Rot				= Vector3.zero;
		m_Scale				= Vector2.one;
		
		m_SpriteParent		= null;
		m_SpriteItem		= null;
		m_SpriteItemNum		= 0;
		m_SpriteLayer		= GameSpriteMan.eLayer.BACK;
		m_SpriteCursor		= null;
		m_SpriteTouchCursor	= null;
		m_SpriteParam		= null;
		m_SpriteParamNum	= 0;
		
		m_AllLoad			= false;
		m_ScrollDir			= eScroll.VERTICAL;
		m_WindowSize		= Vector2.zero;
		m_ItemSize			= Vector2.zero;
		m_ItemLineMax		= 0;
		m_ElementMax		= new Count();
		m_ItemMax			= new Count();
		m_EnableCursor		= false;
		m_EnableTouchCursor	= false;
		m_DispCursor		= false;
		m_DisableSelect		= false;
		m_DisableSelect2	= false;
		m_DisableInput		= false;
		
		m_ElementList		= null;
		m_ElementNum		= new Count();
		m_ItemLineNum		= new Count();
		m_ItemNum			= 0;
		m_ElementAllSize	= Vector2.zero;
		m_SelectCursor		= 0;
		m_ElementDataIndexX	= null;
		m_ElementDataIndexY	= null;
		m_DisableItem		= null;
		
		m_ScrollScreen		= Vector2.zero;
		m_ScrollOffsetScreen= Vector2.zero;
		m_Scroll			= Vector2.zero;
		m_ScrollMax			= Vector2.zero;
		m_DisableTime		= 0f;
		m_PushPos			= Vector2.zero;
		m_PushEnable		= false;
		m_PushIndex			= -1;
		m_ChosenItem		= false;
		m_ChosenElement		= -1;
		m_ChosenIndex		= -1;
		m_PushDisableIndex	= -1;
		m_ChosenDisableItem	= false;
		m_ChosenDisableElement	= -1;
		m_DisableRecycle	= false;
		m_ForceRecycle		= false;
		m_ItemStartLine		= 0;
		
		m_ItemIndexList		= null;
	}

	// 入力更新
	protected virtual void UpdateInput()
	{
		// 決定状態リセット
		m_ChosenItem = false;
		// Choice results last one frame: they are cleared at the start of every call, before any
		// early return, so IsChosenItem is true only until the next Update.
		m_ChosenElement = -1;
		m_ChosenDisableItem = false;
		m_ChosenDisableElement = -1;
		m_ChosenIndex = -1;
		
		// Hidden windows, a running disable timer, either select-disable flag and an empty list
		// all stop here; the press state is left as it was.
		if( m_Visible == false ) return;
		
		// 選択不能時間
		if( m_DisableTime > 0f )
		{
			// The frame in which the timer runs out still returns, so input resumes on the next
			// frame.
			m_DisableTime -= Time.deltaTime;
			return;
		}
				
		// 表示切り替え等で選択を禁止中
		if( m_DisableSelect || m_DisableSelect2 ) return;
		
		// データが格納されていない、もしくはウインドウのサイズがゼロ
		if( m_ElementNum.num == 0 ) return;
		
		// 入力チェックの前に物理タッチ座標を画面実座標比へ変換する
		bool firsttouch = false;
		bool push = false;
		bool release = false;
		Vector3 Finger = new Vector3( -1000f, -1000f, 0f );
		// Only the first touch is read; y is flipped so positions have a top-left origin. With no
		// touch the finger is left far outside any window, and a touch in the Canceled phase sets
		// none of the three flags.
		if( Input.touchCount > 0 )
		{
			firsttouch = (Input.GetTouch( 0 ).phase == TouchPhase.Began) ? true : false;
			push = (Input.GetTouch( 0 ).phase == TouchPhase.Moved || Input.GetTouch( 0 ).phase == TouchPhase.Stationary) ? true : false;
			release = (Input.GetTouch( 0 ).phase == TouchPhase.Ended) ? true : false;
			Finger = new Vector3( Input.GetTouch( 0 ).position.x, Screen.height - Input.GetTouch( 0 ).position.y, 0 );
		}
		
		// アスペクト比適用座標
		Vector2 itemSize 	= MonoSingleton<GameScreenMan>.instance.ConvertAspectWH( m_ItemSize.x, m_ItemSize.y );
		
		// 入力
		if( firsttouch == true )
		{
			// 実座標へ変換
			Vector2 basePos = MonoSingleton<GameScreenMan>.instance.ConvertAspectXY( m_ScreenPos.x, m_ScreenPos.y );
			// Window and item rectangles are converted to device pixels to match the touch
			// position.
			Vector2 baseSize = MonoSingleton<GameScreenMan>.instance.ConvertAspectWH( m_WindowSize.x, m_WindowSize.y );
			
			// ウインドウなので、枠の外はスルー
			if( Finger.x < basePos.x || (basePos.x+baseSize.x) < Finger.x || Finger.y < basePos.y || (basePos.y+baseSize.y) < Finger.y )
			{
				return;
			}
			
			// The press is recorded even when it lands between items, so the release then clears
			// state without making a choice.
			m_PushPos		= Finger;
			m_PushEnable	= true;
			// The first data-carrying sprite under the finger wins; sprites with a disabled
			// renderer or inactive object are skipped.
			for( int i=0; i<m_ItemNum; i++ )
			{
				// 非表示スプライトは表示座標が違うのでスルー
				if( m_SpriteItem[i].gameObject.activeSelf == false || m_SpriteItem[i].transform.GetComponent<Renderer>().enabled == false ) continue;
				
				Vector2 pos2D = (Vector2)GetSpritePosNowScreen( i );
				
				// 実座標へ変換
				Vector2 itempos = MonoSingleton<GameScreenMan>.instance.ConvertAspectXY( pos2D.x, pos2D.y );
				
				if( itempos.x <= Finger.x && Finger.x <= itempos.x + itemSize.x && itempos.y <= Finger.y && Finger.y <= itempos.y + itemSize.y )
				{
					// 選択範囲内
					if( m_DisableItem[i]==false || m_DisableInput )
					{
						m_PushIndex = i;
						if( m_EnableTouchCursor )
						{
							// 座標計算		// -> GetSpritePosNowScreen()
							int itemIndex = m_ItemIndexList[ i ];	// 押下された番地に対するインデックス
							// The press cursor goes to the grid cell of the element this sprite
							// shows, in parent-local coordinates, so it moves with later
							// scrolling.
							Vector3 pos = GetSpritePos(
								  m_ElementDataIndexX[itemIndex]
								, m_ElementDataIndexY[itemIndex] );
							
							
							// モバイル環境では解像度を縦横で自動調整しており、
							// ゲームオブジェクトの座標はゲーム解像度になっているため、
							// 座標移動時にはゲーム解像度からデバイス(モニタ)解像度に
							// 変換してやる必要がある。
							// 以下解像度変換を行うメソッド
							m_SpriteTouchCursor.transform.localPosition		= MonoSingleton<GameScreenMan>.instance.GetPosition2D(
								  pos.x
								, pos.y
								, m_SpriteTouchCursor.transform.localPosition.z );
											
							m_SpriteTouchCursor.transform.GetComponent<Renderer>().enabled = true;
							
							ChangeTouchCursor();
						}
						break;
					}
					
					// 非選択範囲
					else
					{
						// Presses on disabled items are tracked separately, so the release can
						// report them through IsChosenDisableItem.
						m_PushDisableIndex = i;
						break;
					}
				}
			}
		}
		// 入力中
		else if( push == true )
		{
			// タッチ判定範囲
			if( m_PushEnable && Vector2.Distance( Finger, m_PushPos ) >= PUSH_MOVE_DISABLE )
			{
				// Moving PUSH_MOVE_DISABLE or more from the press point turns the press into a
				// drag. A press at (100, 200) with the finger now at (112, 216) is 20 away and
				// cancels it, hiding the press cursor and dropping both indices so the release
				// chooses nothing.
				m_PushEnable = false;
				// カーソルも消す※リリース時の処理を入力中に判別している
				if( m_PushIndex >= 0 )
				{
					if( m_EnableTouchCursor && m_SpriteTouchCursor.transform.GetComponent<Renderer>().enabled )
					{
						m_SpriteTouchCursor.transform.GetComponent<Renderer>().enabled = false;
					}
					m_PushIndex = -1;
				}
				if( m_PushDisableIndex >= 0 )
				{
					m_PushDisableIndex = -1;
				}
			}
		}
		// 離す
		else if( release == true )
		{
			// A cancelled press, or one that began outside the window, ends here without a choice.
			if( m_PushEnable == false )
			{
				return;
			}
			
			// 座標判定用の座標の保持
			Finger = m_PushPos;
			
			// 押下されている間に、スプライトの座標の取得で、画面外へ移動した場合に無効を発動
			// 選択時点の座標で決定できるのは、いかがなものかね？
			for( int i=0; i<m_ItemNum; i++ )
			{
				// 決定したと判断されるスプライト以外は見ない
				if( (i != m_PushIndex) && (i != m_PushDisableIndex) ) continue;
				
				// 非表示スプライトは表示座標が違うのでスルー
				if( m_SpriteItem[i].gameObject.activeSelf == false || m_SpriteItem[i].transform.GetComponent<Renderer>().enabled == false ) continue;
				
				// The press position, not the release position, is tested against where the
				// pressed sprite is now, so if the list scrolled the item away from the press
				// point nothing is chosen.
				Vector2 pos2D = (Vector2)GetSpritePosNowScreen( i ) ;
				
				// 実座標へ変換
				Vector2 itempos = MonoSingleton<GameScreenMan>.instance.ConvertAspectXY( pos2D.x, pos2D.y );
				
				if( itempos.x <= Finger.x && Finger.x <= itempos.x + itemSize.x && itempos.y <= Finger.y && Finger.y <= itempos.y + itemSize.y )
				{
					// 選択範囲内
					if( m_DisableItem[i]==false || m_DisableInput )
					{
						int itemIndex = m_ItemIndexList[i];							// 押下された番地に対する要素のID
						// The chosen element ID is looked up through the sprite's current list
						// index, and SetCursor below moves the cursor to it.
						int element = ( itemIndex < m_ElementNum.num ) ? m_ElementList[ itemIndex ] : 0;	// アイテム無し
						m_ChosenItem = true;
						m_ChosenElement = element;
						m_ChosenIndex = i;
						
						// カーソルの移動
						SetCursor( element );
						
						break;
					}
					
					// 選択不能範囲
					else
					{
						int itemIndex = m_ItemIndexList[i];							// 押下された番地に対する要素のID
						int element = ( itemIndex < m_ElementNum.num ) ? m_ElementList[ itemIndex ] : 0;	// アイテム無し
						m_ChosenDisableItem = true;
						m_ChosenDisableElement = element;
						
						break;
					}
				}
			}
			
			// カーソルも消す
			if( m_PushIndex >= 0 )
			{
				// The press ends here whether or not anything was chosen; m_PushEnable stays true
				// until the next frame without a touch.
				if( m_EnableTouchCursor && m_SpriteTouchCursor.transform.GetComponent<Renderer>().enabled )
				{
					m_SpriteTouchCursor.transform.GetComponent<Renderer>().enabled = false;
				}
				m_PushIndex = -1;
			}
			if( m_PushDisableIndex >= 0 )
			{
				m_PushDisableIndex = -1;
			}
		}
		// なにもない
		else
		{
			// No touch, or a touch in the Canceled phase, hides the press cursor and ends the
			// press.
			if( m_EnableTouchCursor && m_SpriteTouchCursor.transform.GetComponent<Renderer>().enabled )
			{
				m_SpriteTouchCursor.transform.GetComponent<Renderer>().enabled = false;
			}
			m_PushEnable = false;
		}
	}
	
	// スプライトリサイクル
	// * 新規で横スクロール実装中	ライン移動に対応
	protected virtual void UpdateRecycle()
	{
		// 全ロードフラグ
		if( m_AllLoad ) return;
		
		// リサイクル禁止
		if( m_DisableRecycle ) return;
		
		// If the pool outnumbers the data, every element already has its own sprite. Passing this
		// check means the ID count is at least the pool size, so the data spans at least itemmax
		// lines and the start line computed below is never negative.
		if( m_SpriteItemNum > m_ItemNum ) return;
		
		float sc = Math.Abs( m_ScrollDir==eScroll.HORIZON ? m_ScrollScreen.x : m_ScrollScreen.y );
		float os = Math.Abs( m_ScrollDir==eScroll.HORIZON ? m_ScrollOffsetScreen.x : m_ScrollOffsetScreen.y );
		// Distance scrolled along the axis past the offset, by magnitude.
		float scroll = sc - os;
		float sz = (m_ScrollDir==eScroll.HORIZON) ? m_ItemSize.x : m_ItemSize.y; 
		int itemmax = (m_ScrollDir==eScroll.HORIZON) ? m_ItemMax.x : m_ItemMax.y;		// x line
		int max     = (m_ScrollDir==eScroll.HORIZON) ? m_ElementNum.x : m_ElementNum.y;	// max  line
		
		// スクロール量から割り出して上位置のラインを算出
		int startLine = m_ItemStartLine;
		// The start line is the whole number of items scrolled, clamped so the pool never runs
		// past the last line. Vertical example: item height 100, 10 lines, a pool of 6 lines;
		// scroll 350 gives 3, while scroll 550 gives 5, clamped to 10 - 6 = 4.
		int inti = (int)(scroll / sz);
		if( sc < os )
		{
			m_ItemStartLine = 0;
		}
		else if( inti <= 0 )
		{
			m_ItemStartLine = 0;
		}
		else
		{
			m_ItemStartLine = inti;
		}
		if( m_ItemStartLine + itemmax > max )
		{
			m_ItemStartLine = max - itemmax;
		}

		// 同じラインならリサイクル関数を通らないようにする
		// 強制リサイクルフラグが立っているときはスルー
		if( m_ForceRecycle )
		{
			// The force flag is only consumed once the checks above pass, so a forced reload
			// during all-load or disabled recycling stays pending.
			m_ForceRecycle = false;
		}
		else
		if( startLine == m_ItemStartLine )
		{
			return;
		}
		
		// After this call m_ItemIndexList holds the new assignment and workIndexList holds the
		// previous one.
		int[] workIndexList = SetRecycleItemIndexList();
		
		for( int i=0; i<m_ItemMax.num; i++ )
		{
			if( workIndexList[ i ] != m_ItemIndexList[i] )
			{
				int itemIndex = m_ItemIndexList[i];
				// A slot whose new list index is negative, meaning past the last element, gets its
				// previous index back and its sprite is left unchanged.
				if( itemIndex < 0 )	// disable
				{
					m_ItemIndexList[i] = workIndexList[ i ];
					continue;
				}
				// Otherwise the sprite is redrawn for the element at its new list index and that
				// element's grid cell.
				int element = ( itemIndex < m_ElementNum.num ) ? m_ElementList[ itemIndex ] : 0;
				int itemH = ( itemIndex < m_ElementNum.num ) ? m_ElementDataIndexX[itemIndex] : 0;
				int itemV = ( itemIndex < m_ElementNum.num ) ? m_ElementDataIndexY[itemIndex] : 0;
				RecycleItem( itemIndex, i, element, itemH, itemV );
			}
		}
	}
	
	protected int[] SetRecycleItemIndexList()
	{
		int[] m_ItemIndexListWork = new int[ m_ItemMax.num ];
		int wkup = m_ItemLineMax * m_ItemStartLine;
		
		int[] workIndexList = new int[ m_ItemMax.num ];
		
		for( int i=0; i<m_ItemMax.num; i++ )
		{
			m_ItemIndexListWork[i] = m_ItemIndexList[i];
			int t = wkup + i;
			if( t >= m_ElementNum.num )
			{
				workIndexList[ i ] = -1;
				continue;
			}
			else
			{
				workIndexList[ i ] = t;
			}
		}
		// Counts how many freed sprites have been handed out, so each new index takes the next
		// freed one.
		int cuts = 0;
		for( int i=0; i<m_ItemMax.num; i++ )
		{
			bool beffind = false;
			for( int j=0; j<m_ItemMax.num; j++ )
			{
				if( m_ItemIndexListWork[j] == workIndexList[ i ] )
				{
					m_ItemIndexList[j] = m_ItemIndexListWork[j];
					beffind = true;
					break;
				}
			}
			if( !beffind )
			{
				int cuts2 = 0;
				for( int j=0; j<m_ItemMax.num; j++ )
				{
					bool find = false;
					for( int u=0; u<m_ItemMax.num; u++ )
					{					
						if( m_ItemIndexListWork[j] == workIndexList[ u ] )
						{
							find = true;
							break;
						}
					}
					if( !find )
					{
						if( cuts2 == cuts )
						{
							m_ItemIndexList[j] = workIndexList[ i ];
							cuts++;
							break;
						}
						cuts2++;
					}
				}
			}
		}
		
		return m_ItemIndexListWork;
	}
	
	/// <summary>
	/// Overridable per-sprite refresh called by UpdateRecycle and ReloadSprite; the base version
	/// redraws through ChangeSprite.
	/// </summary>
	protected virtual GameSprite2D RecycleItem( int elementIndex, int iIndex, int element, int iItemH, int iItemV )
	{
		// リサイクル
		GameSprite2D disp = ChangeSprite( iIndex, element, iItemH, iItemV );
		
		return disp;
	}
	
	// スプライト更新
	protected GameSprite2D ChangeSprite( int iSprite, int element, int iItemH, int iItemV )
	{
		// スプライト情報の設定
		GameSpriteMan.SpriteInit info = GetSpriteInit( element, iItemH, iItemV );

		// スプライトの更新
		// UvoffsetがNULLのものは処理しない
		if( info.m_TexUv.width == 0f && info.m_TexUv.height == 0f )
		{
			// Returned untouched when the row's UV rect is zero-sized.
			return m_SpriteItem[ iSprite ];
		}
		
		m_SpriteItem[ iSprite ].SetTexture( info.m_Tex );
		m_SpriteItem[ iSprite ].SetVertices( info.m_Rect.width, info.m_Rect.height, true );	// 画像を拡大してる
		m_SpriteItem[ iSprite ].SetUv( info.m_TexUv, info.m_Rot );
		
		// スプライトの座標
		m_SpriteItem[ iSprite ].SetPosition( info.m_Rect.x, info.m_Rect.y, 0f );
		// The game-coordinate position stored just above is what GetSpritePosNowScreen reads for
		// hit tests, and the transform gets the same point converted by GetPosition2D; both must
		// be set to keep them in step.
		m_SpriteItem[ iSprite ].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(
							  info.m_Rect.x
							, info.m_Rect.y
							, 0f );
		
		return m_SpriteItem[ iSprite ];
	}
	
	// タッチ位置にカーソル生成
	protected virtual void ChangeTouchCursor(){}
	
	// 選択カーソル生成
	protected virtual void ChangeSelectCursor(){}

//-------------------------------------------------------------------
#region -オーバーライド-

	// 変更
	public void Change( CsvToArray csvToArray, int[] id_list, int id_num )
	{
		// ２次元リスト作成
		InitCsv( csvToArray );
		
		// スプライトの設定
		InitItem( id_list, id_list.Length );
		
		// (ウインドウの)スプライトの設定
		ChangeSprite();
	}
	
	// リロード
	public void Reload()
	{
		// Redraws every assigned sprite from its current list index without moving the scroll.
		ReloadSprite();
	}
	public void ReloadScrollH( float scroll )
	{
		SetScrollH( scroll );
		// Forces UpdateRecycle to reassign and redraw even when the start line is unchanged.
		m_ForceRecycle = true;
		UpdateRecycle();
	}
	public void ReloadScrollV( float scroll )
	{
		SetScrollV( scroll );
		m_ForceRecycle = true;
		UpdateRecycle();
	}
	
	// 表示切り替え
	public override void SetVisible( bool visible )
	{
		
		// Sprites at or past m_ItemNum stay hidden whatever visible is.
		if( m_SpriteItemNum > m_ItemNum )
		{
			for( int i=0; i<m_SpriteItemNum; i++ )
			{
				m_SpriteItem[ i ].transform.GetComponent<Renderer>().enabled = ( i < m_ItemNum ? visible : false );
			}
		}
		else
		{
			for( int i=0; i<m_SpriteItemNum; i++ )
			{
				m_SpriteItem[ i ].transform.GetComponent<Renderer>().enabled = ( i < m_ItemNum ? visible : false );
			}
		}
		if( visible )
		{
			// Showing re-places the cursor on the last selected element, while hiding turns its
			// renderer off; the press cursor is not changed here.
			SetCursor( m_SelectCursor );
		}
		else if( m_EnableCursor )
		{
			m_SpriteCursor.transform.GetComponent<Renderer>().enabled = visible;
		}
		
		// UpdateInput returns early while this is false.
		m_Visible = visible;
	}
	
	// カーソルの配置
	public void SetCursor( int element )
	{
		// Without InitCursor there is no cursor sprite, so nothing happens.
		if( m_EnableCursor == false )
		{
			return;
		}
		
		if( m_ElementNum.num == 0 )
		{
			// An empty list parks the cursor at -10, -10 with no selection.
			m_SpriteCursor.transform.localPosition = new Vector3( -10f, -10f, m_SpriteCursor.transform.localPosition.z );
			m_SelectCursor = DISABLE_ITEM;
			return;
		}
		
		// When an ID appears more than once, the first list position holding it is used. The
		// cursor goes to that element's grid cell in parent-local coordinates, whether or not a
		// sprite currently shows it.
		m_SelectCursor = element;
		bool find = false;
		for( int t=0; t<m_ElementNum.num; t++ )
		{
			int ec = t;
			int elec = ( ec < m_ElementNum.num ) ? m_ElementList[ ec ] : 0;	// アイテム無
			if( elec == element )
			{
				int itemIndex = ( ec < m_ElementNum.num ) ? ec     : 0;
				int itemH 	  = ( ec < m_ElementNum.num ) ? m_ElementDataIndexX[itemIndex] : 0;
				int itemV 	  = ( ec < m_ElementNum.num ) ? m_ElementDataIndexY[itemIndex] : 0;
				Vector3 pos = GetSpritePos( itemH, itemV );
				
				// モバイル環境では解像度を縦横で自動調整しており、
				// ゲームオブジェクトの座標はゲーム解像度になっているため、
				// 座標移動時にはゲーム解像度からデバイス(モニタ)解像度に
				// 変換してやる必要がある。
				// 以下解像度変換を行うメソッド
				m_SpriteCursor.transform.localPosition		= MonoSingleton<GameScreenMan>.instance.GetPosition2D(
					  pos.x
					, pos.y
					, m_SpriteCursor.transform.localPosition.z );
				find = true;
				ChangeSelectCursor();
				break;
			}
		}
		if( !find )
		{
			m_SpriteCursor.transform.localPosition = new Vector3( -10f, -10f, m_SpriteCursor.transform.localPosition.z );
			m_SelectCursor = DISABLE_ITEM;
		}
		// The renderer follows the display flag even when the cursor was parked.
		m_SpriteCursor.transform.GetComponent<Renderer>().enabled = m_DispCursor;
	}
	
	/// <summary>
	/// Re-skins the existing pool for a new list with the same layout as InitSprite. The pool is
	/// the one InitSprite created, so the pool size from InitDispParam must not have changed;
	/// m_DisableItem is left as it was.
	/// </summary>
	public virtual void ChangeSprite()
	{
		// リサイクル用のインデックス(検索用?)
		
		m_ElementDataIndexX = new int[ MenuCommon.ArraySize( m_ElementNum.num ) ];
		m_ElementDataIndexY = new int[ MenuCommon.ArraySize( m_ElementNum.num ) ];
		int t = 0;
		// 横長
		if( m_ScrollDir == eScroll.HORIZON )
		{
			for( int h=0; h<m_ItemMax.x; h++ )
			{
				for( int v=0; v<m_ItemMax.y; v++ )
				{
					// Sprite t gets list index t, as in InitSprite, whatever the current scroll
					// position.
					int itemIndex = h * m_ItemLineMax + v;
					int element = (itemIndex < m_ElementNum.num) ? m_ElementList[ itemIndex ] : 0;
					
					// スプライト更新
					GameSprite2D disp = ChangeSprite( t, element, h, v );
					
					m_ItemIndexList[t] = itemIndex;
					t++;
					
					// 表示するアイテム数以上は描画しない
					disp.transform.GetComponent<Renderer>().enabled = ( t > m_ItemNum ? false : true );
					// 生成アイテムを設置アイテム数で打ち切り
					if( t >= m_ItemMax.num ) { h = m_ItemMax.x; v = m_ItemMax.y; break; }
				}
			}
		}
		// 縦長
		else if( m_ScrollDir == eScroll.VERTICAL )
		{
			for( int v=0; v<m_ItemMax.y; v++ )
			{
				for( int h=0; h<m_ItemMax.x; h++ )
				{
					int itemIndex = v * m_ItemLineMax + h;
					int element = (itemIndex < m_ElementNum.num) ? m_ElementList[ itemIndex ] : 0;

					// スプライト更新
					GameSprite2D disp = ChangeSprite( t, element, h, v );
					
					m_ItemIndexList[t] = itemIndex;
					t++;
					
					// 表示するアイテム数以上は描画しない
					disp.transform.GetComponent<Renderer>().enabled = ( t > m_ItemNum ? false : true );
					
					// 生成アイテムを設置アイテム数で打ち切り
					if( t >= m_ItemMax.num ) { h = m_ItemMax.x; v = m_ItemMax.y; break; }
				}
			}
		}
		// Rebuilds the grid tables for the new element count.
		InitElementIndex();
	}
	
	public virtual void ReloadSprite()
	{
		for( int i=0; i<m_ItemMax.num; i++ )
		{
			int itemIndex = m_ItemIndexList[i];
			// Unassigned sprites are skipped.
			if( itemIndex < 0 )	continue;
			int element = ( itemIndex < m_ElementNum.num ) ? m_ElementList[ itemIndex ] : 0;
			int itemH = ( itemIndex < m_ElementNum.num ) ? m_ElementDataIndexX[itemIndex] : 0;
			int itemV = ( itemIndex < m_ElementNum.num ) ? m_ElementDataIndexY[itemIndex] : 0;
			RecycleItem( itemIndex, i, element, itemH, itemV );
		}
	}

	public virtual void ClearTouchCursor()
	{
	}

	public virtual void ClearSelectCursor()
	{
	}

#endregion
//-------------------------------------------------------------------
#region -ユーザーインターフェース-

	// スクロール
	public void SetScrollH( float scroll )
	{
		// The raw value is kept for hit tests and recycling. The parent is moved by that value
		// plus the offset, with the 480 base, after GetPosition2D conversion, and only its x
		// changes.
		m_ScrollScreen.x = scroll;
		scroll += (m_ScrollOffsetScreen.x);
		
		// 左上座標
		scroll	+= 480f;
		
		// モバイル環境では解像度を縦横で自動調整しており、
		// ゲームオブジェクトの座標はゲーム解像度になっているため、
		// 座標移動時にはゲーム解像度からデバイス(モニタ)解像度に
		// 変換してやる必要がある。
		// 以下解像度変換を行うメソッド
		Vector3 poff			= MonoSingleton<GameScreenMan>.instance.GetPosition2D( scroll, 0, 0 );
		m_Scroll.x	= poff.x;
		
		// 描画機能をバイパスしてゲームオブジェクトの移動を反映する
		Vector3 pos			= m_SpriteParent.transform.localPosition;
		pos.x				= m_Scroll.x;
		m_SpriteParent.transform.localPosition	= pos;
	}
	
	public void SetScrollV( float scroll )
	{
		// Vertical counterpart of SetScrollH, using the 320 base and the parent's y.
		m_ScrollScreen.y = scroll;
		scroll += m_ScrollOffsetScreen.y;
		
		// 左上座標
		scroll	+= 320f;
		
		// モバイル環境では解像度を縦横で自動調整しており、
		// ゲームオブジェクトの座標はゲーム解像度になっているため、
		// 座標移動時にはゲーム解像度からデバイス(モニタ)解像度に
		// 変換してやる必要がある。
		// 以下解像度変換を行うメソッド
		Vector3 poff		= MonoSingleton<GameScreenMan>.instance.GetPosition2D( 0, scroll, 0 );
		m_Scroll.y	= poff.y;
		
		// 描画機能をバイパスしてゲームオブジェクトの移動を反映する
		Vector3 pos			= m_SpriteParent.transform.localPosition;
		pos.y				= m_Scroll.y;
		m_SpriteParent.transform.localPosition	= pos;
	}
	
	// 選択不能時間
	public void SetDisableTime( float disable_time )
	{
		// Counted down in UpdateInput; input is ignored until it reaches zero.
		m_DisableTime = disable_time;
	}
	
	// 選択状態禁止フラグ
	public void SetDisableSelect( bool flag )
	{
		m_DisableSelect = flag;
	}
	public void SetDisableSelect2( bool flag )
	{
		m_DisableSelect2 = flag;
	}
	
	// 入力受け付けフラグ
	public void SetDisableInput( bool bDisable )
	{
		m_DisableInput = bDisable;
	}
			
	// 最大スクロールサイズの取得
	public float GetMaxSizeX()
	{
		return m_ElementAllSize.x + m_ScrollOffsetScreen.x;
	}
	public float GetMaxSizeY()
	{
		return m_ElementAllSize.y + m_ScrollOffsetScreen.y;
	}
	// 最大スクロール量
	public float GetMaxScrollX()
	{
		return m_ScrollMax.x + m_ScrollOffsetScreen.x;
	}
	public float GetMaxScrollY()
	{
		return m_ScrollMax.y + m_ScrollOffsetScreen.y;
	}
	// ベースとなるスクロール位置の取得 要素ID を指定してスクロール量を取得
	public float GetBasePosScrollX( int element, bool center = false )
	{
		int l = -1;
		for( int i=0; i<m_ElementNum.num; i++ )
		{
			if( m_ElementList[i] == element )
			{
				l = i / m_ItemLineMax;
				break;
			}
		}
		if( l < 0 ) return -1f;

		float pos =  l*m_ItemSize.x;
		if( center )
		{
			pos -= m_WindowSize.x * 0.5f;
			pos += m_ItemSize.x * 0.5f;
		}
		if( pos > m_ScrollMax.x ) pos = m_ScrollMax.x;

		return pos;
	}
	public float GetBasePosScrollY( int element, bool center = false )
	{
		// Vertical counterpart of GetBasePosScrollX, using item and window heights.
		int l = -1;
		for( int i=0; i<m_ElementNum.num; i++ )
		{
			if( m_ElementList[i] == element )
			{
				l = i / m_ItemLineMax;
				break;
			}
		}
		if( l < 0 ) return -1f;
		
		float pos =  l*m_ItemSize.y;
		if( center )
		{
			pos -= m_WindowSize.y * 0.5f;
			pos += m_ItemSize.y * 0.5f;
		}
		if( pos > m_ScrollMax.y ) pos = m_ScrollMax.y;

		return pos;
	}
	
	// 幅の取得(スプレッドシートとの位置合わせ用)
	public float GetWindowWidth()
	{
		return m_WindowSize.x;
	}
	
	// 高さの取得(スプレッドシートとの位置合わせ用)
	public float GetWindowHeight()
	{
		return m_WindowSize.y;
	}
	
	// 左上座標
	public Vector2 GetLeftTopPos()
	{
		return (Vector2)m_ScreenPos;
	}
	
	// 中心点座標
	public Vector2 GetCenterPos()
	{
		return new Vector2( m_ScreenPos.x + m_WindowSize.x * 0.5f
							, m_ScreenPos.y + m_WindowSize.y * 0.5f );
	}
	
	// 選択カーソルの選択
	public int GetCursorElement()
	{
		if( m_EnableCursor == false )
		{
			return DISABLE_ITEM;	// アイテムなし
		}

		return m_SelectCursor;
	}
	
	// 押下カーソルの座標にある要素
	public int GetTouchCursorElement()
	{
		// Reports the element under an ongoing press on a selectable item, which lasts from the
		// touch until it is cancelled or released. It needs the press cursor to have been created,
		// even though the press index is tracked without it.
		if( m_EnableTouchCursor == false )
		{
			return DISABLE_ITEM;	// アイテムなし
		}
		
		if( m_PushIndex < 0 )
		{
			return DISABLE_ITEM;
		}
		
		int itemIndex = m_ItemIndexList[m_PushIndex];					// 押下された番地に対する要素のID
		int element = ( itemIndex < m_ElementNum.num ) ? m_ElementList[ itemIndex ] : 0;	// アイテム無し

		return element;
	}

	// 押下カーソルの座標にある要素(無効)
	public int GetTouchCursorDisableElement()
	{
		// Same as GetTouchCursorElement, for a press on a disabled item.
		if( m_EnableTouchCursor == false )
		{
			return DISABLE_ITEM;	// アイテムなし
		}
		
		if( m_PushDisableIndex < 0 )
		{
			return DISABLE_ITEM;
		}
		
		int itemIndex = m_ItemIndexList[m_PushDisableIndex];			// 押下された番地に対する要素のID
		int element = ( itemIndex < m_ElementNum.num ) ? m_ElementList[ itemIndex ] : 0;	// アイテム無し
		
		return element;
	}
	
	// 派生クラスが場合、カーソルで指している場所の情報を返せる
	public virtual string GetCursorText()
	{
		return string.Empty;
	}

	// 決定時点で選択している要素を返す
	public int GetChosenElement()
	{
		// Valid only in the frame of the release; UpdateInput resets it to -1 at the start of each
		// frame.
		return m_ChosenElement;
	}

	// 決定時点で選択している要素を返す(選択不可)
	public int GetChosenDisableElement()
	{
		return m_ChosenDisableElement;
	}
	
	// 押した瞬間を返す
	public bool IsInput()
	{
		return m_PushEnable;
	}

	// 決定したか
	public bool IsChosenItem()
	{
		return m_ChosenItem;
	}
	
	// 決定したか(要素が選択できない)
	public bool IsChosenDisableItem()
	{
		return m_ChosenDisableItem;
	}
	
	// 指定要素が選択できるか(複数表示の該当アイテムが全て選択できないものか)
	public bool IsElementDisable( int element )
	{
		// Only sprites carrying data are searched, and the first one showing the ID decides; an ID
		// with no sprite in the pool reports false.
		for( int i=0; i<m_ItemNum; i++ )
		{
			int itemIndex = m_ItemIndexList[i];							// 押下された番地に対する要素のID
			int el = ( itemIndex < m_ElementNum.num ) ? m_ElementList[ itemIndex ] : 0;	// アイテム無し
			if( element == el ) return m_DisableItem[i];
		}
		
		return false;
	}
#endregion
	
}	// class
