/*
 * A coin purchase window built as a Unity MonoBehaviour, run as a small state machine driven by
 * the caller. Awake creates the GUI and BTN container objects, Init builds sprites, buttons,
 * texts, scroll bars, swipe inputs, the purchase item rows and two child windows, and InitDisp
 * starts the first step. The caller then calls UpdateInput once per frame and reads GetConnectData
 * afterwards. Every change of step goes through SetDrawWaitEffect, which parks the window in
 * WAIT_EFFECT for 0.2 seconds before UpdateWaitEffect switches to the requested step and hides the
 * drawing of the step that was left.
 */
using UnityEngine;

public class WindowPurchaseCoin : MonoBehaviour
{
	//-------------------------------------.
	//	データ定義.
	//-------------------------------------.

	//プロセス.
	public enum eProcess
	{
		/// <summary>
		/// WAIT_EFFECT is the holding step between two real steps; MAX sizes m_CancelProcessFlag,
		/// so a new step must be added before MAX.
		/// </summary>
		WAIT_EFFECT = 0,		//エフェクト待ち.
		SELECT_AGE,				//年齢を選択.
		SELECT_COIN,			//購入するアイテムを選択.
		CONFIRM_BUY,			//購入確認.
		MESSAGE_OVER_EXPENSE,	//所持上限額オーバー.
		MAX,
		NULL = -1,
	};

	//--- ポップアップ出現条件 ---.
	public enum eCondition
	{
		/// <summary>
		/// Reported to the caller through ConnectData.m_Condition; it is reset to NULL at the start
		/// of each UpdateInput, so a value lasts for one frame.
		/// </summary>
		BACK_SCENE = 0,		// シーンを戻る.
		CHANGE_PROCESS,		// プロセスを変える.
		BUY_GOLD,			// ゴールドを購入決定ボタン.
		BUY_MONEY,			// マネーを購入決定ボタン.
		MAX,
		NULL = -1,			// 未指定.
	}

	//タイプ.
	public enum eType{
		/// <summary>
		/// Besides naming the currency, the values are used as numbers: 0 and 1 pick the price and
		/// value columns in CreatePurchaseItem's tables and multiply PURCHASE_ITEM_MOVE_X when
		/// placing buy buttons.
		/// </summary>
		BUY_GOLD = 0,
		BUY_MONEY,
		MAX,
		NULL = -1
	};

	// 画像レイアウト.
	private enum eLayout{
		/// <summary>
		/// START and BG share 0. The first eleven entries match eSprite one to one, so an eLayout
		/// index can address m_Sprite for those entries; the later entries serve only as templates
		/// that are copied and shifted.
		/// </summary>
		START = 0,

		BG = 0,

		GAUGE_GOLD,
		GAUGE_MONEY,

		WINDOW_SELECT_AGE_01,
		WINDOW_SELECT_AGE_02,
		WINDOW_SELECT_AGE_03,

		TEXT_SELECT_AGE_01,
		TEXT_SELECT_AGE_02,
		TEXT_SELECT_AGE_03,
		TEXT_SELECT_AGE_04,
		TEXT_SELECT_AGE_05,

		SCROLL_BUTTON_GOLD,
		SCROLL_BUTTON_MONEY,

		PLATE_GOLD,
		PLATE_MONEY,

		BUTTON_BUY_OFF,
		BUTTON_BUY_ON,

		MAX,
		NULL = -1,
	}

	//シート画像タイプ.
	private enum eSprite{
		/// <summary>
		/// Mirrors the first eleven eLayout entries in the same order; Init relies on this to
		/// create m_Sprite[i] from m_SpriteInit[i].
		/// </summary>
		BG = 0,

		GAUGE_GOLD,
		GAUGE_MONEY,

		WINDOW_SELECT_AGE_01,
		WINDOW_SELECT_AGE_02,
		WINDOW_SELECT_AGE_03,

		TEXT_SELECT_AGE_01,
		TEXT_SELECT_AGE_02,
		TEXT_SELECT_AGE_03,
		TEXT_SELECT_AGE_04,
		TEXT_SELECT_AGE_05,

		MAX,
		NULL = -1,
	};

	//スワイプタイプ.
	private enum eSwipe{
		SCROLL_GOLD_ITEM = 0,
		SCROLL_MONEY_ITEM,
		MAX,
		NULL = -1
	};

	/// <summary>
	/// The order matches eAge, because UpdateSelectAge casts the pressed button index straight to
	/// eAge.
	/// </summary>
	private enum eButton{
		SELECT_AGE_01 = 0,
		SELECT_AGE_02,
		SELECT_AGE_03,
		MAX,
		NULL = -1,
	};

	//テキストタイプ.
	private enum eText{
		/// <summary>
		/// The one text slot, reparented under the common window in Init.
		/// </summary>
		MESSAGE_OVER_EXPENSE = 0,
		MAX,
	};

	/// <summary>
	/// Index 0 is the gold column and 1 the money column, matching m_Scroll and m_InputSwipe.
	/// </summary>
	private enum eScrollButton{
		SELECT_GOLD = 0,
		SELECT_MONEY,
		MAX,
		NULL = -1
	};

	// 購入できるアイテムの数.
	private const int MAX_PURCHASE_GOLD_NUM = 6;
	/// <summary>
	/// Both counts size the item arrays and bound the index check in CreatePurchaseItem; the gold
	/// price table holds six rows, so raising the gold count alone would index past it.
	/// </summary>
	private const int MAX_PURCHASE_MONEY_NUM = 6;

	// アイテムが表示される位置.
	const float PURCHASE_ITEM_MOVE_X = 442.0f;
	/// <summary>
	/// Row spacing: item index n is shifted down by 166 times n. The X step separates the gold and
	/// money buy buttons.
	/// </summary>
	const float PURCHASE_ITEM_MOVE_Y = 166.0f;


	// プレイヤーの年齢.
	private enum eAge{
		/// <summary>
		/// Stored in m_SelectAge from the pressed button index; 0, 1 and 2 match eButton order.
		/// </summary>
		UNDER_16 = 0,
		UNDER_20,
		OVER_20,
		MAX
	}

	//--------------------------------------.
	//	アタッチ項目.
	//--------------------------------------.
	[SerializeField]
	private TextAsset			m_SpriteLayout;			//スプライトレイアウト.
	/// <summary>
	/// Layout assets parsed by GameSpriteMan in Init; m_SpriteLayout must hold at least eLayout.MAX
	/// entries.
	/// </summary>
	[SerializeField]
	private TextAsset			m_BtnSpriteLayout;		//ボタンのスプライトレイアウト.
	[SerializeField]
	private TextAsset			m_ScrollButtonSpriteLayout;	// スクロールボタンのスプライトレイアウト.

	[SerializeField]
	private GameObject 			m_PurchaseCoinCameraPrefab = null;	// アイテムを購入するカメラのプレファブ.

	[SerializeField]
	private GameObject			m_WindowConfirmMoneyPrefab;		// ウインドウ確認UIのプレファブ.
	[SerializeField]
	private GameObject			m_WindowCommonPrefab;			// ウインドウ共通UIのプレファブ.

	//--------------------------------------.
	//	データ.
	//--------------------------------------.
	//購入アイテム.
	public class PurchaseItem
	{
		/// <summary>
		/// One purchasable row: a plate sprite, its buy button and two texts parented to the
		/// sprite, so they follow it when scrolled.
		/// </summary>
		public GameSprite2D				m_Sprite;			// 表示中の画像クラス.
		public GameButton				m_Button;			// ボタンクラス.
		public GameFont					m_TextBefore;		// 値段のテキスト.
		public GameFont					m_TextAfter;		// 獲得数量のテキスト.

		public eType					m_Type;				// 購入タイプ.
		public int						m_BeforePrice;		// 値段( 購入前 )
		public int						m_AfterPrice;		// 獲得出来る数量( 購入後 ).
		/// <summary>
		/// The constructor and Clear give the same empty state, with type NULL and zero prices.
		/// </summary>
		public PurchaseItem(){
			Clear();
		}
		public void Clear(){
			m_Sprite = null;
			m_Button = null;
			m_TextBefore = null;
			m_TextAfter = null;
			m_Type = eType.NULL;
			m_BeforePrice = 0;
			m_AfterPrice = 0;
		}
	}

	//接続データ.
	public class ConnectData
	{
		/// <summary>
		/// Clear resets the first four fields on every UpdateInput. m_FinishSelectAge, m_CoinKind,
		/// m_BuyItemID and both prices are set only in the constructor and by handlers, so they
		/// keep their values across frames.
		/// </summary>
		public bool				m_InputEnable;			// 入力の受付状態.
		public eProcess			m_Process;				// プロセス.
		public eCondition		m_Condition;			// 条件によって返す値を変える.
		public bool 			m_DisableParentInput;	// 親の入力を無効にする.
		public bool				m_FinishSelectAge;		// 年齢選択が終了したときに true.

		public int				m_CoinKind;				// 通貨の種類.
		public int				m_BuyItemID;			// 購入するアイテムのID.
		public int				m_BeforePrice;			// 購入前の値段.
		public int				m_AfterPrice;			// 購入後の値段(表示用).

		//コンストラクタで追加したm_FinishSelectAgeを初期化.
		public ConnectData(){
			// Clear covers only the per-frame fields, so the longer-lived fields are zeroed here
			// once.
			Clear ();
			m_FinishSelectAge = false;
			m_CoinKind = 0;
			m_BuyItemID = 0;
			m_BeforePrice = 0;
			m_AfterPrice = 0;
		}

		public void Clear(){
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
			m_DisableParentInput = false;
		}

		/// <summary>
		/// Called at the end of UpdateInput so the caller sees this frame's input state and step.
		/// </summary>
		public void Set( bool input, eProcess proc ){
			m_InputEnable = input;
			m_Process = proc;
		}
	}

	//------------------------------------------.
	//	プライベート変数.
	//------------------------------------------.
	private GameObject			m_Gui;					//GUIの親オブジェクト.
	/// <summary>
	/// Container for every button; m_Gui holds sprites and texts. Both are created in Awake and
	/// must exist before Init parents objects to them.
	/// </summary>
	private GameObject			m_Btn;

	/// <summary>
	/// Parsed layout entries indexed by eLayout, kept after Init because CreatePurchaseItem copies
	/// entries from it.
	/// </summary>
	private GameSpriteMan.SpriteInit[]			m_SpriteInit;		//スプライト生成情報.
	private GameSprite2D[]						m_Sprite;			//表示中の画像クラス.
	
	private GameSpriteMan.SpriteInit[]			m_BtnSpriteInit;		//ボタン.スプライト生成情報.
	private GameButton[]						m_Button;				//ボタンクラス.

	private GameFont[]							m_Text;					//ゲームフォント.

	private ScrollButtonBase[] 					m_ScrollButton;			// ゴールドとマネーのスクロールボタン.

	private PurchaseItem[]						m_PurchaseItemGold;		// 購入できるゴールドのアイテム.
	private PurchaseItem[]						m_PurchaseItemMoney;	// 購入できるマネーのアイテム.

	private WindowConfirmMoney					m_WindowConfirmMoney;	// 購入確認.
	private WindowCommon						m_WindowCommon;			// オーバーした上限額のWindow.

	private bool								m_InputEnable;			// 入力の受付状態.
	/// <summary>
	/// Sent as the coin kind to the confirm window and to the caller; it is set to 0 in Awake.
	/// </summary>
	private int									m_SelectCoinID;			// 選択したコインのID( 0がGold, 1がマネー ).
	private GameSpriteMan.eLayer				m_InitLayer;			// 初期化レイヤー.

	private eAge								m_SelectAge;			// プレイヤーの年齢.
	private string								m_MessageText;			// メッセージ.

	//プロセス関連.
	private eProcess							m_Process;				// 現在のプロセス.
	private eProcess							m_NextProcess;			// 次に移行するプロセス.
	/// <summary>
	/// One flag per eProcess. The step being left is marked in SetDrawWaitEffect, its drawing is
	/// hidden when the wait ends, and all flags are then cleared.
	/// </summary>
	private bool[]								m_CancelProcessFlag;	// プロセスをキャンセルするフラグ.
	private bool								m_InitProcess;			// 初期化処理.
	private float								m_ProcessTimer;			// プロセスで利用するタイマー.
	private bool								m_ProcessPlayAnimeStart;	// プロセスでアニメーションを再生することができるか.
	private bool								m_ProcessPlayAnimeEnd;		// プロセスでアニメーションを削除するか.
	private bool								m_ProcessClearDraw;			// プロセスで描画を消すか.

	// Swipe関係.
	private InputSwipe[] 						m_InputSwipe;			// +入力.

	/// <summary>
	/// Current vertical scroll per column, 0 for gold and 1 for money, written from the swipe input
	/// and applied to the item rows.
	/// </summary>
	private float[]								m_Scroll;				// スクロール.

	// 引数に使う.
	private ConnectData 						m_Connect;				// 接続データ.

	//----------------------
	//	Unityイベント.
	//----------------------
	//初期化.
	void Awake () {
		// Everything here is plain state; visual objects are built later in Init, which needs the
		// GUI and BTN objects made below.
		m_InputEnable = false;
		m_SelectCoinID = 0;
		m_InitLayer = GameSpriteMan.eLayer.PURCHASE_COIN;

		m_SelectAge = eAge.UNDER_16;
		m_MessageText = string.Empty;

		//プロセス.
		m_Process = eProcess.NULL;
		m_NextProcess = eProcess.NULL;
		m_CancelProcessFlag = new bool[(int)eProcess.MAX];
		for( int i = 0; i < (int)eProcess.MAX; i++ ){
			m_CancelProcessFlag[i] = false;
		}
		m_InitProcess = false;
		m_ProcessTimer = 0.0f;
		m_ProcessPlayAnimeStart = true;
		m_ProcessPlayAnimeEnd = true;
		m_ProcessClearDraw = true;

		m_Scroll = new float[2];
		for (int i = 0; i < 2; i++) {
			m_Scroll [i] = 0.0f;
		}
		//-------------------.

		m_Connect = new ConnectData();

		//２Ｄ表示物ぶらさげる用オブジェクト.
		{
			GameObject obj = new GameObject("GUI");
			obj.transform.parent = transform;
			m_Gui = obj;
		}

		//ボタンランプぶらさげる用オブジェクト.
		{
			GameObject obj = new GameObject("BTN");
			obj.transform.parent = transform;
			m_Btn = obj;
		}
	}
	
	//更新.
	void Update () {
	
	}

	//----------------------
	//	その他関数
	//----------------------

	//初期化.
	public void Init () {
		//-------------------
		//	スプライト.
		//-------------------
		{
			//レイアウト情報の解析.
			m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout, (int)eLayout.MAX );

			//背景の拡大率調整.
			{
				// The background entry is resized for the device's full screen before any sprite
				// is created from it.
				GameSpriteMan.SpriteInit m = m_SpriteInit[(int)eLayout.BG];
				m = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen( m );
				m_SpriteInit[(int)eLayout.BG] = m;
			}

			m_Sprite = new GameSprite2D[(int)eSprite.MAX];
			for( int i = 0; i < (int)eSprite.MAX; i++ ){
				// START is 0, so index equals i; this works because eSprite and eLayout list their
				// first eleven entries in the same order.
				int index = (int)(eLayout.START + i);
				//生成.
				m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[index], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
				//レイヤーを指定.
				m_Sprite[i].SetLayer( m_InitLayer );
				
			}
		}

		//-------------------
		//	ボタン.
		//-------------------
		{
			//初期化情報の配列.
			m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_BtnSpriteLayout, -1 );
			
			//同一画像で詰める場合の利用指標.
			int[] eSelectArr = new int[(int)eButton.MAX] {1,1,1};

			// Each button takes eSelectArr[i] + 1 consecutive sprite entries. With every entry set
			// to 1, buttons 0, 1 and 2 start at sprite numbers 0, 2 and 4.
			int spriteNo = 0;
			m_Button = new GameButton[(int)eButton.MAX];
			for (int i = 0; i < (int)eButton.MAX; i++) {
				m_Button [i] = MonoSingleton<GameButtonMan>.instance.Create( ref m_BtnSpriteInit, eSelectArr[i] + 1, spriteNo, m_Btn.transform ); 
				m_Button [i].SetLayer (m_InitLayer);
				//次の画像ナンバー.
				spriteNo += eSelectArr[i] + 1;
			}
		}
		
		//-------------------
		//	テキスト.
		//-------------------
		{
			m_Text = new GameFont[(int)eText.MAX];
			Vector3[] posArr = new Vector3[(int)eText.MAX]{
				new Vector3( 480.0f, 320.0f, 4.0f )
			};
			float[] sizeArr = new float[(int)eText.MAX]{
				0.6f
			};
			
			for( int i = 0; i < (int)eText.MAX; i++ ){
				Vector2 pos = (Vector2)posArr[i];
				m_Text[i] = MonoSingleton<GameFontMan>.instance.Create( GameFontMan.eFontType.JAPANESE, pos.x, pos.y, string.Empty );
				m_Text[i].SetSize( sizeArr[i] );
				m_Text[i].SetVisible( true );
				m_Text[i].gameObject.layer = (int)m_InitLayer;
				m_Text[i].SetAnchor( TextAnchor.MiddleCenter );
				//ぶらさげ.
				m_Text[i].transform.parent = m_Gui.transform;
				//スケールを反転している場合に正常な値に戻す.
				m_Text[i].transform.localScale = Vector3.one;
				MenuCommon.SetGameObjectPosZ( m_Text[i].transform, posArr[i].z );
			}
		}

		// Each row builds its own sprite, button and texts; money rows read server data at this
		// point.
		m_PurchaseItemGold = new PurchaseItem[MAX_PURCHASE_GOLD_NUM];
		for( int i = 0; i < MAX_PURCHASE_GOLD_NUM; i++ ){
			m_PurchaseItemGold[i] = CreatePurchaseItem( eType.BUY_GOLD, i );
		}
		m_PurchaseItemMoney = new PurchaseItem[MAX_PURCHASE_MONEY_NUM];
		for( int i = 0; i < MAX_PURCHASE_MONEY_NUM; i++ ){
			m_PurchaseItemMoney [i] = CreatePurchaseItem( eType.BUY_MONEY, i );
		}

		// All buy buttons start disabled, with the inactive sprite drawn in gray scale.
		for( int i = 0; i < MAX_PURCHASE_GOLD_NUM; i++ ){
			m_PurchaseItemGold[i].m_Button.SetDisable(true, false);
            m_PurchaseItemGold[i].m_Button.GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
		}
		for( int i = 0; i < MAX_PURCHASE_MONEY_NUM; i++ ){
			m_PurchaseItemMoney [i].m_Button.SetDisable(true, false);
            m_PurchaseItemMoney[i].m_Button.GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
		}


		// スクロールボタン作成.
		const int SCROLL_BUTTON_FRAME_SPACE = 10;							// フレームの上下間の間隔.
		const float SCROLL_BUTTON_ORIGIB_Y = 92.0f;								// スクロールボタン原点Y.
		
		int windowID = (int)eLayout.SCROLL_BUTTON_GOLD;
		// Bottom edge of the gold scroll bar's layout rect, its center Y minus half its height.
		// For example, y 100 and height 40 give 80.
		float windowOriginY = (m_SpriteInit[windowID].m_Rect.y - m_SpriteInit[windowID].m_Rect.height * 0.5f);
		
		// The bar area starts at Y 92 and its height fills the screen down to the frame minus a 10
		// pixel gap; with the 80 above, the height is 640 - 80 - 10 = 550.
		Rect scrollButtonRect = new Rect( 0.0f, SCROLL_BUTTON_ORIGIB_Y, 960.0f, 640.0f - windowOriginY - SCROLL_BUTTON_FRAME_SPACE );
		m_ScrollButton = new ScrollButtonBase[(int)eScrollButton.MAX];
		
		// スクロールボタン.
		GameSpriteMan.SpriteInit[] sprInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_ScrollButtonSpriteLayout, 6 );
		
		for (int i = 0; i < (int)eScrollButton.MAX; ++i) {
			
			float areaHeight = (float)scrollButtonRect.height;
			float[] posArr = new float[(int)eScrollButton.MAX] {
				996.0f, 996.0f
			};
			
			ScrollButtonBase.InitParam param = new ScrollButtonBase.InitParam(
				ScrollButtonBase.eDir.VERTICAL,
				posArr[i],
				areaHeight,
				0.0f,
				true
				);
			
			// The gold and money scroll bars use consecutive layout entries, SCROLL_BUTTON_GOLD
			// then SCROLL_BUTTON_MONEY.
			int spriteNo = (int)eLayout.SCROLL_BUTTON_GOLD + i;
			
			m_ScrollButton[i]
				= ScrollButtonBase.Initialize( m_SpriteInit[spriteNo], m_Gui.transform, sprInit, param );
			m_ScrollButton[i].SetLayer( (int)m_InitLayer );
		}
		// The purchase camera is instantiated as a child of this window.
		GameObject cameraobject = Instantiate (m_PurchaseCoinCameraPrefab) as GameObject;
		cameraobject.transform.parent = this.transform;
		{
			// InputSwipeの初期化.
			m_InputSwipe = new InputSwipe[2];
			for (int i = 0; i < 2; ++i) {
				// The scroll limit is the negative of 996 minus the visible height; with a height
				// of 550 this gives -446, against a minimum argument of 0.
				float[] ScrollMax = new float[2] { (996.0f - scrollButtonRect.height) * -1, (996.0f - scrollButtonRect.height) * -1};
				float ScrollMin = 0.0f;
				
				// Each swipe area covers one plate column: the plate's center X minus half its
				// width, the plate's width, and the full 640 pixel height. A drag on the gold
				// column therefore moves only the gold list.
				Rect[] touchAreaArr_ = new Rect[2] {
					new Rect(m_SpriteInit[(int)eLayout.PLATE_GOLD].m_Rect.x - m_SpriteInit[(int)eLayout.PLATE_GOLD].m_Rect.width * 0.5f, 0.0f, m_SpriteInit[(int)eLayout.PLATE_GOLD].m_Rect.width, 640.0f),
					new Rect(m_SpriteInit[(int)eLayout.PLATE_MONEY].m_Rect.x - m_SpriteInit[(int)eLayout.PLATE_MONEY].m_Rect.width * 0.5f, 0.0f, m_SpriteInit[(int)eLayout.PLATE_MONEY].m_Rect.width, 640.0f)
				};
				
				m_InputSwipe[i] = new InputSwipe();
				m_InputSwipe[i].SetSwipeParam( 10.0f, 0.78f, 0.88f, 0.03f );
				m_InputSwipe[i].SetEnableArea( touchAreaArr_[i] );
				
				// Starts each swipe at the current m_Scroll value, which is 0 after Awake.
				m_InputSwipe[i].Initialize( ScrollMax[i], ScrollMin, m_Scroll[i] );
			}
		}

		// The confirm window and the common message window become children of this object and are
		// used by the CONFIRM_BUY and MESSAGE_OVER_EXPENSE steps.
		GameObject wco = Instantiate(m_WindowConfirmMoneyPrefab) as GameObject;
		m_WindowConfirmMoney = wco.GetComponent<WindowConfirmMoney>();
		m_WindowConfirmMoney.transform.parent = transform;
		m_WindowConfirmMoney.Init(0, false);
		AnimationClip in_clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip( "Ui/Animations/Equip/SkillText_in" );
		AnimationClip out_clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip( "Ui/Animations/Equip/SkillText_out" );

		GameObject wc = Instantiate(m_WindowCommonPrefab) as GameObject;
		m_WindowCommon = wc.GetComponent<WindowCommon>();
		m_WindowCommon.transform.parent = transform;
		m_WindowCommon.Init( m_InitLayer, false, in_clip, out_clip, 5.0f );
		// WINDOW_SELECT_AGE_02 becomes the parent of the other age window pieces, texts and
		// buttons. The animation that SetDrawWaitEffect plays on this one sprite therefore moves
		// the whole age dialog.
		Transform childTransform = m_Sprite [(int)eSprite.WINDOW_SELECT_AGE_02].transform;

		m_Sprite[(int)eSprite.WINDOW_SELECT_AGE_01].transform.parent = childTransform;
		m_Sprite[(int)eSprite.WINDOW_SELECT_AGE_03].transform.parent = childTransform;
		m_Sprite[(int)eSprite.TEXT_SELECT_AGE_01].transform.parent = childTransform;
		m_Sprite[(int)eSprite.TEXT_SELECT_AGE_02].transform.parent = childTransform;
		m_Sprite[(int)eSprite.TEXT_SELECT_AGE_03].transform.parent = childTransform;
		m_Sprite[(int)eSprite.TEXT_SELECT_AGE_04].transform.parent = childTransform;
		m_Sprite[(int)eSprite.TEXT_SELECT_AGE_05].transform.parent = childTransform;
		m_Button[(int)eButton.SELECT_AGE_01].transform.parent = childTransform;
		m_Button[(int)eButton.SELECT_AGE_02].transform.parent = childTransform;
		m_Button[(int)eButton.SELECT_AGE_03].transform.parent = childTransform;

		string txtString = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.OPEN_BETA_MESSAGE);
		
		// This notice text is also parented to the age window, so it animates and scrolls with
		// that dialog.
		GameFont mText = MonoSingleton<GameFontMan>.instance.Create( GameFontMan.eFontType.JAPANESE, 0.0f, 0.57f, txtString );
		mText.transform.parent = childTransform;
		mText.gameObject.layer = LayerMask.NameToLayer("PurchaseCoin");
		mText.gameObject.transform.localPosition = new Vector3(0, 0, 0);
		mText.SetPosition( 480.0f, 320.0f, 9.0f );
		mText.SetAnchor( TextAnchor.MiddleCenter );
		mText.SetAlignment( TextAlignment.Center );
		mText.SetLineSpacing( 0.5f );
		mText.SetColor( 1, 0, 0, 1 );
		mText.SetSize( 0.7f );
		Transform buttonTransform = m_WindowCommon.GetRootTransform();
		// The message text moves under the common window's root, so it is placed relative to that
		// window in SetDispMessageOverExpense.
		m_Text[0].transform.parent = buttonTransform;
	}

	//表示の初期化.
	///コイン購入ウィンドウ出現時の毎回行う設定を行います.
	public void InitDisp(){

		//年齢選択待ちプロセスに設定する.
		SetDrawWaitEffect( eProcess.SELECT_AGE, true );

		//毎回の表示設定.
		ClearDrawSelectCoin();
		// SetDrawWaitEffect above shows the age dialog and queues SELECT_AGE after the 0.2 second
		// wait; Init must have run first.
		ClearDrawConfirmBuy();
		ClearDrawMessageOverExpense();
	}
	//入力の更新.
	public bool UpdateInput( bool enable = true ){
		// Before InitDisp, m_Process is NULL and nothing is updated.
		if (m_Process == eProcess.NULL) {
			return false;
		}

		// The condition and input flags from the previous frame are dropped, so the caller must
		// read GetConnectData after this call and within the same frame.
		m_Connect.Clear();

		// Each step handler lowers m_InputEnable when it consumes a touch, so later widgets in the
		// same frame ignore that touch.
		m_InputEnable = enable;
		
		switch( m_Process ){
		case eProcess.WAIT_EFFECT:					UpdateWaitEffect();					break;
		case eProcess.SELECT_AGE:						UpdateSelectAge();					break;
		case eProcess.SELECT_COIN:					UpdateSelectCoin();					break;
		case eProcess.CONFIRM_BUY:					UpdateConfirmBuy();					break;
		case eProcess.MESSAGE_OVER_EXPENSE:			UpdateMessageOverExpense();			break;
		}

		m_Connect.Set( m_InputEnable, m_Process );

		// Returns true only when input was offered and a step consumed it. For example, enable
		// true and an age button press give true, while enable false gives false.
		if( enable && !m_InputEnable ){
			return true;
		}
		else{
			return false;
		}
	}

	/// <summary>
	/// Returns the same instance every time, which UpdateInput clears and refills.
	/// </summary>
	public ConnectData GetConnectData(){
		return m_Connect;
	}

	public void Finish(){
		
	}

	///オブジェクト表示非表示.
	public void SetActiveObject( bool active ){
		// Shows or hides the whole window hierarchy with gameObject.SetActive.
		gameObject.SetActive( active );
	}

	// 次のプロセスへの移行待ち.
	private void UpdateWaitEffect(){
		// Runs while m_Process is WAIT_EFFECT and counts time until the queued m_NextProcess may
		// start.
		bool end = false;

		// effectStart is set to true, so the first call marks the process as started and the timer
		// begins counting in the same frame.
		if( !m_InitProcess ){

			bool effectStart = true;
		
			if( effectStart ){
				m_InitProcess = true;
			}
		}
		//初回エフェクトが終わった後なら通る.
		if( m_InitProcess ){
			m_ProcessTimer += Time.deltaTime;
		}

		// 処理.
		switch( m_NextProcess ){
		// Each listed target waits 0.2 seconds. For any other m_NextProcess, end stays false and
		// the window stays in WAIT_EFFECT.
		case eProcess.SELECT_AGE:
			end = ( m_ProcessTimer >= 0.2f );
			break;
		case eProcess.SELECT_COIN:
			end = ( m_ProcessTimer >= 0.2f );
			break;
		case eProcess.CONFIRM_BUY:
			end = ( m_ProcessTimer >= 0.2f );
			break;
		case eProcess.MESSAGE_OVER_EXPENSE:
			end = ( m_ProcessTimer >= 0.2f );
			break;
		}

		if( end == true ){
			// Drawing is hidden only for the steps flagged when the transition began, for example
			// the age dialog after leaving SELECT_AGE.
			if( m_ProcessClearDraw ){
				for( int i = 0; i < (int)eProcess.MAX; i++ ){
					if( m_CancelProcessFlag[i] ){
						switch( (eProcess)i ){
						case eProcess.SELECT_AGE:						ClearDrawSelectAge();		break;
						case eProcess.SELECT_COIN:						ClearDrawSelectCoin();		break;
						case eProcess.CONFIRM_BUY:						ClearDrawConfirmBuy();		break;
						case eProcess.MESSAGE_OVER_EXPENSE:				ClearDrawMessageOverExpense();	break;
						}
					}
				}
			}
			
			// The switch happens only after the clear above, so the outgoing step's visuals are
			// gone when the new step first updates.
			m_Process = m_NextProcess;
			m_NextProcess = eProcess.NULL;
			
			// Flags, timer and animation switches return to their defaults so the next transition
			// starts clean, even after a handler set m_ProcessPlayAnimeStart to false.
			for( int i = 0; i < (int)eProcess.MAX; i++ ){
				m_CancelProcessFlag[i] = false;
			}
			m_InitProcess = false;
			m_ProcessTimer = 0.0f;
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;

			// This tells the caller, for this frame, that a step has just started.
			m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
		}
	}

	// 年齢選択の更新.
	private void UpdateSelectAge(){
		// Loops over the three age buttons; index i also selects the eAge value.
		for( int i = 0; i <= (int)eButton.MAX - 1; i++ ){
			//ボタンを押したとき.
			if( m_InputEnable ){
				// A completed press records the age, queues SELECT_COIN and plays a sound, then
				// returns so no other button is checked this frame.
				if( m_Button[i].IsButton() ){
					m_InputEnable = false;
					m_SelectAge = (eAge)i;

					SetDrawWaitEffect(eProcess.SELECT_COIN, true);
					//SE再生.
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
					return;
				}
				//ボタンを触っているとき.
				else if( m_Button[i].IsDown() ){
					// A button still held down blocks input for the remaining buttons without
					// choosing an age.
					m_InputEnable = false;
					break;
				}
			}
		}
	}

	// コイン購入の更新.
	private void UpdateSelectCoin(){
		// The two columns are handled in order, gold then money; input taken by column 0 is no
		// longer available to column 1 in the same frame.
		for( int i = 0; i < (int)eScrollButton.MAX; i++ ){
			int rectNo = i;
			int scrollButtonNo = i;
			
			bool inputSwipeOnTouch = false;
			bool inputButtonOnTouch = false;
			
			//InputSwipeのUpdate.
			m_InputSwipe[rectNo].Update( m_InputEnable );
			// The swipe is updated first and its scroll value saved; if it takes the touch, the
			// scroll bar receives input as disabled.
			m_Scroll[rectNo] = m_InputSwipe[rectNo].GetScrollV();
			m_InputEnable &= ( m_InputSwipe[rectNo].IsInput() ) ? false : true;
			inputSwipeOnTouch = m_InputSwipe[rectNo].IsInput();
			
			//ScrollButtonのUpdate.
			inputButtonOnTouch = m_ScrollButton[scrollButtonNo].UpdateInput( m_InputEnable );
			// Input taken by the scroll bar is also removed from the shared flag.
			m_InputEnable &= ( inputButtonOnTouch ) ? false : true;
			
			
			//InputSwipeの入力を受け取っていたら.
			if( inputSwipeOnTouch ){
				// While swiping, the bar's handle follows the list. The rate is the scroll value
				// divided by GetMinScrollV, computed with MenuCommon.Division and 0.0f as its
				// third argument.
				float minScrollV = m_InputSwipe[rectNo].GetMinScrollV();
				float rate = MenuCommon.Division( m_Scroll[rectNo], minScrollV, 0.0f );
				m_ScrollButton[scrollButtonNo].ChangeDispRate( rate );
			}
			//ボタンなら.
			else if( inputButtonOnTouch ){
				// While the bar is dragged, the list follows the bar instead, which is the reverse
				// direction of the swipe case.
				float rate = m_ScrollButton[scrollButtonNo].GetMoveRate();
				
				// The swipe is stopped before its position is overwritten from the bar.
				m_InputSwipe[rectNo].StopScroll();
				float minScroll = m_InputSwipe[rectNo].GetMinScrollV();
				float maxScroll = m_InputSwipe[rectNo].GetMaxScrollV();
				// Linear interpolation from the maximum to the minimum. For example, a maximum of
				// 0, a minimum of -446 and a rate of 0.5 give -223.
				float changeScroll = maxScroll + ( minScroll - maxScroll ) * rate;
				
				m_InputSwipe[rectNo].SetScrollV( changeScroll );
			}
			else{
				// With no touch, the handle is still synced each frame so any remaining swipe
				// motion shows on the bar.
				float minScrollV = m_InputSwipe[rectNo].GetMinScrollV();
				float rate = MenuCommon.Division( m_Scroll[rectNo], minScrollV, 0.0f );
				m_ScrollButton[scrollButtonNo].ChangeDispRate( rate );
			}
		}

		// Applied after both columns so each row uses this frame's scroll value.
		ApplyPurchaseItemScroll ();

	}

	// 購入確認の表示.
	private void UpdateConfirmBuy(){
		// The caller is asked to ignore its own input each frame while the confirm window is up.
		m_Connect.m_DisableParentInput = true;
		// The confirm window receives the input first and removes it from this window if it used
		// it.
		m_InputEnable &= ( m_WindowConfirmMoney.UpdateInput( m_InputEnable ) ) ? false :true;

		// 次のシーンに遷移する処理.
		WindowConfirmMoney.ConnectData connect = m_WindowConfirmMoney.GetConnectData();
		// The confirm window reports through its own ConnectData; only a button result ends this
		// step.
		switch (connect.m_Condition) {
		// The chosen item's kind and shop ID are copied into m_Connect for the caller; a cancel
		// copies nothing.
		case WindowConfirmMoney.eCondition.INPUT_BUTTON:
			if (connect.m_Input == WindowConfirmMoney.eInput.BUY) {
				m_Connect.m_Condition = eCondition.BUY_MONEY;
				m_Connect.m_CoinKind = m_SelectCoinID;
				m_Connect.m_BuyItemID = connect.m_ShopItemID;
				Debug.Log ("Buy money money : money id[" + m_SelectCoinID + "] shop id[" + m_Connect.m_BuyItemID + "]");
			} else if (connect.m_Input == WindowConfirmMoney.eInput.BUY_GOLD) {
				m_Connect.m_Condition = eCondition.BUY_MONEY;
				m_Connect.m_CoinKind = m_SelectCoinID;
				m_Connect.m_BuyItemID = connect.m_ShopItemID;
				Debug.Log ("Buy money gold : money id[" + m_SelectCoinID + "] shop id[" + m_Connect.m_BuyItemID + "]");
			} else if (connect.m_Input == WindowConfirmMoney.eInput.BUY_CANCEL) {
				
			}

			// どのように戻るか
			m_ProcessPlayAnimeStart = false;	// アニメを表示しない.
			m_ProcessPlayAnimeEnd = true;		// アニメを削除する.
			m_ProcessClearDraw = true;			// 描画を消す.
			// Every button result returns to SELECT_COIN without a start animation, while the
			// confirm step's drawing is still cleared through the cancel flags.
			SetDrawWaitEffect( eProcess.SELECT_COIN, true );

			break;
		case WindowConfirmMoney.eCondition.CHANGE_PROCESS:
			break;
		default:
			break;
		}
	}


	//上限額を超えてしまうときのメッセージ.
	private void UpdateMessageOverExpense(){
		// As with the confirm window, the caller's input is disabled while this message is shown.
		m_Connect.m_DisableParentInput = true;

		// Any mouse or touch press while the window is fully open starts closing it. While it is
		// opening or closing, neither branch runs.
		if( m_WindowCommon.IsOpen() ){
			if( Input.GetMouseButtonDown(0) ){
				m_InputEnable = false;
				m_WindowCommon.Close(true);
				//SE再生.
				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
			}
		}
		else if( m_WindowCommon.IsClose() ){
			// The text is hidden here because it lives under the common window and is otherwise
			// left visible.
			m_Text[0].SetVisible( false );
			//どのように戻るか
			m_ProcessPlayAnimeStart = false;	//アニメを表示しない.
			m_ProcessPlayAnimeEnd = true;		//アニメを削除する.
			m_ProcessClearDraw = true;			//描画を消す.
			// The window returns to the coin list once the close has finished.
			SetDrawWaitEffect( eProcess.SELECT_COIN, true );
			
		}
	}

	//プロセスで描画する処理によってProcessを変更したいときに使用する処理.
	private void SetDrawWaitEffect( eProcess nextProcess, bool changeProcess = false ){
		//キャンセルフラグを設定する.
		if( m_Process != eProcess.NULL ){
			// The step being left is flagged; when called from InitDisp, m_Process may still be
			// NULL, so nothing is flagged.
			m_CancelProcessFlag[(int)m_Process] = true;
		}
		
		//毎回の表示設定.
		for( int i = 0; i < (int)eProcess.MAX; i++ ){
			// Flags set by earlier transitions still queued are processed here as well, because
			// flags are cleared only when a wait ends.
			if( m_CancelProcessFlag[i] ){
				switch( (eProcess)i ){
				case eProcess.SELECT_AGE:
					if( m_ProcessPlayAnimeEnd ){
						// The range holds only WINDOW_SELECT_AGE_02, which carries the whole age
						// dialog as children since Init.
						int beginCounter = (int)eSprite.WINDOW_SELECT_AGE_02;
						int endCounter = (int)eSprite.WINDOW_SELECT_AGE_02;
						for( int j = beginCounter; j <= endCounter; j++ ){
							// AnimSample applies the first frame of animation 3 right away instead
							// of waiting for the next animation update.
							m_Sprite[j].AnimPlay( 3 );
							m_Sprite[j].AnimSample();
						}
					}
					break;
				case eProcess.SELECT_COIN:
					if( m_ProcessPlayAnimeEnd ){
					}
					break;
				case eProcess.CONFIRM_BUY:
					if( m_ProcessPlayAnimeEnd ){
					}
					break;
				case eProcess.MESSAGE_OVER_EXPENSE:
					if( m_ProcessPlayAnimeEnd ){
					}
					break;
				}
			}
		}
		
		// The new step's visuals are shown now, during the wait; each SetDisp method also sets
		// m_Process.
		switch( nextProcess ){
		case eProcess.SELECT_AGE:						SetDispSelectAge( changeProcess );				break;
		case eProcess.SELECT_COIN:						SetDispSelectCoin( changeProcess );		break;
		case eProcess.CONFIRM_BUY:						SetDispConfirmBuy( changeProcess );		break;
		case eProcess.MESSAGE_OVER_EXPENSE:				SetDispMessageOverExpense( changeProcess );		break;
		}
		
		// This overwrites the m_Process value set by the SetDisp call above, so the window waits
		// first and UpdateWaitEffect installs nextProcess afterwards.
		m_Process = eProcess.WAIT_EFFECT;
		m_NextProcess = nextProcess;
		m_ProcessTimer = 0.0f;
	}
	
	//年齢選択の描画.
	private void SetDispSelectAge( bool changeProcess = false ){
		// These eLayout values index m_Sprite directly, which works because they lie in the range
		// that eLayout shares with eSprite.
		for( int i = (int)eLayout.WINDOW_SELECT_AGE_01; i <= (int)eLayout.TEXT_SELECT_AGE_05; i++ ){
			m_Sprite[i].SetVisible( true );
		}

		if( changeProcess && m_ProcessPlayAnimeStart ){
		}
		for( int i = (int)eButton.SELECT_AGE_01; i <= (int)eButton.SELECT_AGE_03; i++ ){
			m_Button[i].SetVisible( true );
		}
		// This value is replaced by WAIT_EFFECT in SetDrawWaitEffect right after this returns.
		m_Process = eProcess.SELECT_AGE;
	}
	
	//コイン購入の描画.
	private void SetDispSelectCoin( bool changeProcess = false ){
		if( changeProcess && m_ProcessPlayAnimeStart ){
		}
		// This marks the end of age selection for the caller; Clear does not reset it.
		m_Connect.m_FinishSelectAge = true;
		m_Process = eProcess.SELECT_COIN;
	}
	//購入確認の描画.
	private void SetDispConfirmBuy( bool changeProcess = false ){
		// The confirm window opens for the current coin ID when the step is queued, not when the
		// wait ends.
		m_WindowConfirmMoney.Open (m_SelectCoinID);

		if( changeProcess && m_ProcessPlayAnimeStart ){
		}
		m_Process = eProcess.CONFIRM_BUY;
	}
	//上限額を超えてしまうときのメッセージの描画.
	private void SetDispMessageOverExpense( bool changeProcess = false ){

		// m_MessageText is set to empty in Awake, and this step shows whatever it holds at the
		// time.
		int fontNo = (int)eText.MESSAGE_OVER_EXPENSE;
		m_Text[fontNo].SetText( m_MessageText );
		// The text is placed at 0,0 on X and Y; its parent is the common window's root since Init.
		MenuCommon.SetGameObjectPosXY( m_Text[fontNo].transform, 0.0f, 0.0f );
		m_Text[fontNo].SetVisible( true );

		if( changeProcess && m_ProcessPlayAnimeStart ){

			// The window is opened only when a start animation is allowed;
			// UpdateMessageOverExpense then waits for it to report open.
			m_WindowCommon.SetPosition( 480.0f, 320.0f, -1.0f );
			m_WindowCommon.SetSize( 420.0f, 240.0f );
			m_WindowCommon.Open( string.Empty, true );
		}
		m_Process = eProcess.MESSAGE_OVER_EXPENSE;
	}
	
	//年齢選択の描画をクリア.
	private void ClearDrawSelectAge(){
		// Hides the same sprites and buttons that SetDispSelectAge shows; UpdateWaitEffect calls
		// this when the flagged age step is left.
		for( int i = (int)eLayout.WINDOW_SELECT_AGE_01; i <= (int)eLayout.TEXT_SELECT_AGE_05; i++ ){
			m_Sprite[i].SetVisible( false );
		}
		for( int i = (int)eButton.SELECT_AGE_01; i <= (int)eButton.SELECT_AGE_03; i++ ){
			m_Button[i].SetVisible(false);
		}
	}
	
	//コイン購入の描画をクリア.
	private void ClearDrawSelectCoin(){
		
	}
	//購入確認の描画をクリア.
	private void ClearDrawConfirmBuy(){
		
	}
	//上限額を超えてしまうときのメッセージの描画をクリア.
	private void ClearDrawMessageOverExpense(){

	}

	/////Private Method
	/// <summary>
	/// 各ノルンアイテムを作成する
	/// </summary>
	/// <returns>作成したノルンアイテム</returns>
	/// <param name="type">Type.</param>
	private PurchaseItem CreatePurchaseItem( eType type, int index ){
		// An index outside 0 to count-1 returns null after logging, and Init then reads that null
		// row's button.
		PurchaseItem purchaseItem = new PurchaseItem();	// 戻り値.

		// Set only for money rows whose server data is missing; it hides the buy button.
		bool disableWindow = false;						// 非表示に出来る人.
		// ゴールドの場合.
		if ( type == eType.BUY_GOLD ) {
			// 引数の範囲内ではない場合.
			if( index < 0 || MAX_PURCHASE_GOLD_NUM <= index ){
				// Logs the type and index and gives no item.
				Debug.LogError( "Disable create purchase item param[" + type + "] index[" + index + "]" );
				return null;
			}

			// ゴールドの値段が決まっているため、それを適応.
			int[,] priceGoldData = new int[,]{
				// price,value.
				{ 2, 3 },
				{ 4, 10 },
				{ 9, 25 },
				{ 15, 50 },
				{ 28, 100 },
				{ 56, 220 }
			};
			// Column 0 holds the price and column 1 the value, addressed here with eType.BUY_GOLD
			// and eType.BUY_MONEY as 0 and 1. For example, index 2 gives price 9 and value 25.
			purchaseItem.m_Type = type;
			purchaseItem.m_BeforePrice = priceGoldData[index, (int)eType.BUY_GOLD];
			purchaseItem.m_AfterPrice = priceGoldData[index, (int)eType.BUY_MONEY];

			// The plate entry is copied rather than edited, so m_SpriteInit keeps the unshifted
			// template for the other rows.
			int sprNo = (int)eLayout.PLATE_GOLD;

			GameSpriteMan.SpriteInit magazineFrameSprInit = new GameSpriteMan.SpriteInit(m_SpriteInit[sprNo]);
			// Rows stack downward from the template: index 3 moves 166 * 3 = 498 pixels in Y.
			magazineFrameSprInit.m_Rect.y += PURCHASE_ITEM_MOVE_Y * index;
			
			// 画像化.
			purchaseItem.m_Sprite = MonoSingleton<GameSpriteMan>.instance.Create( magazineFrameSprInit, GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			string spriteSheetPath = "Ui/Textures/Purchase/purchase_coin";
			// The texture name is built from index + 1, so index 0 gives "gold_01.png" and index 5
			// gives "gold_06.png".
			string texturePath = "gold_0" + (index+1) + ".png";
			purchaseItem.m_Sprite.ChangeSpriteTexture( spriteSheetPath, texturePath );
			purchaseItem.m_Sprite.SetLayer( m_InitLayer );

		} else if ( type == eType.BUY_MONEY ) {
			// 引数の範囲内ではない場合.
			if( index < 0 || MAX_PURCHASE_MONEY_NUM <= index ){
				Debug.LogError( "Disable create purchase item param[" + type + "] index[" + index + "]" );
				return null;
			}

			// マネーの値段はサーバーから受け取ったものを参照する.
			{
				// Money rows read price and value per index from the server data manager.
				MenuServerDataMan.ShopItemParam shopItemMoneyData = MenuServerDataMan.GetComponent().GetShopItemMoneyData(index);

				// Missing data yields 0 for both price and value, and the row's button is later
				// hidden.
				int itemPrice = (shopItemMoneyData != null) ? shopItemMoneyData.m_Price : 0;
				int itemValue = (shopItemMoneyData != null) ? shopItemMoneyData.m_Value : 0;

				// Every row of this table holds the same pair, so the lookup below returns
				// itemPrice and itemValue for any index in range.
				int[,] priceMoneyData = new int[,]{
					// price,value.
					{ itemPrice, itemValue },
					{ itemPrice, itemValue },
					{ itemPrice, itemValue },
					{ itemPrice, itemValue },
					{ itemPrice, itemValue },
					{ itemPrice, itemValue }
				};
				purchaseItem.m_Type = type;
				purchaseItem.m_BeforePrice = priceMoneyData[index, (int)eType.BUY_GOLD];
				purchaseItem.m_AfterPrice = priceMoneyData[index, (int)eType.BUY_MONEY];

				int sprNo = (int)eLayout.PLATE_MONEY;
			
				GameSpriteMan.SpriteInit magazineFrameSprInit = new GameSpriteMan.SpriteInit(m_SpriteInit[sprNo]);
				// Same vertical step as the gold rows, starting from the money plate's own
				// template position.
				magazineFrameSprInit.m_Rect.y += PURCHASE_ITEM_MOVE_Y * index;
			
				// 画像化.
				purchaseItem.m_Sprite = MonoSingleton<GameSpriteMan>.instance.Create( magazineFrameSprInit, GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
				string spriteSheetPath = "Ui/Textures/Purchase/purchase_coin";
				// Gives "silver_01.png" to "silver_06.png" for indices 0 to 5.
				string texturePath = "silver_0" + (index+1) + ".png";
				purchaseItem.m_Sprite.ChangeSpriteTexture( spriteSheetPath, texturePath );
				purchaseItem.m_Sprite.SetLayer( m_InitLayer );

				// サーバーから取得したデータが正常なデータではないので非表示にする.
				disableWindow = (shopItemMoneyData == null) ? true : false;

			}
		}
		
		// ボタン作成.
		int buttonNo = (int)eLayout.BUTTON_BUY_OFF;

		// The off and on buy button sprites are consecutive layout entries, BUTTON_BUY_OFF and
		// then BUTTON_BUY_ON.
		GameSpriteMan.SpriteInit buttonBuyOffSprInit = new GameSpriteMan.SpriteInit(m_SpriteInit[buttonNo]);
		GameSpriteMan.SpriteInit buttonBuyOnSprInit = new GameSpriteMan.SpriteInit(m_SpriteInit[buttonNo+1]);
	
		// Gold buttons stay at the template X and money buttons move 442 to the right, since
		// (int)type is 0 or 1.
		buttonBuyOffSprInit.m_Rect.x += PURCHASE_ITEM_MOVE_X * (int)type;
		buttonBuyOnSprInit.m_Rect.x += PURCHASE_ITEM_MOVE_X * (int)type;
		// The same vertical step as the plates keeps each button aligned with its row.
		buttonBuyOffSprInit.m_Rect.y += PURCHASE_ITEM_MOVE_Y * index;
		buttonBuyOnSprInit.m_Rect.y += PURCHASE_ITEM_MOVE_Y * index;

		// ボタンを作成.
		purchaseItem.m_Button = MonoSingleton<GameButtonMan>.instance.Create( buttonBuyOffSprInit, buttonBuyOnSprInit, m_Btn.transform );
		// The button is parented to the BTN container, not to the plate sprite, so
		// ApplyPurchaseItemScroll moves it separately.
		purchaseItem.m_Button.SetLayer( m_InitLayer );

		// サーバーから来たデータが異常だったら非表示.
		if (disableWindow) {
			// A hidden button still exists and is still disabled by Init and moved by the scroll.
			purchaseItem.m_Button.SetVisible (false);
		}

		// 表示機能.
		Vector3 beforePriceDisplacementArray = MonoSingleton<GameScreenMan>.instance.GetDistance2D( 140.0f, 8.0f, -1.0f );
		// The price text is parented to the plate sprite below, so it needs no scroll offset of
		// its own.
		string beforePriceText = purchaseItem.m_BeforePrice.ToString();
		purchaseItem.m_TextBefore = MonoSingleton<GameFontMan>.instance.Create( GameFontMan.eFontType.JAPANESE, 0.0f, 0.0f, beforePriceText );
		purchaseItem.m_TextBefore.SetSize( 0.6f );
		purchaseItem.m_TextBefore.SetVisible( true );
		purchaseItem.m_TextBefore.SetAnchor( TextAnchor.LowerRight );
		purchaseItem.m_TextBefore.gameObject.layer = (int)m_InitLayer;
		purchaseItem.m_TextBefore.gameObject.transform.parent = purchaseItem.m_Sprite.gameObject.transform;
		purchaseItem.m_TextBefore.gameObject.transform.localPosition = beforePriceDisplacementArray;

		// The value text sits lower and further right than the price text, at offsets 160 and -27
		// against 140 and 8.
		Vector3 afterPriceDisplacementArray = MonoSingleton<GameScreenMan>.instance.GetDistance2D( 160.0f, -27.0f, -1.0f );
		string afterPriceText = "";
		// The suffix depends only on type; a money row with missing data shows "0 NJS".
		if (type == eType.BUY_GOLD) {
			afterPriceText = purchaseItem.m_AfterPrice + " NJG";
		} else {
			afterPriceText = purchaseItem.m_AfterPrice + " NJS";
		}
		purchaseItem.m_TextAfter = MonoSingleton<GameFontMan>.instance.Create( GameFontMan.eFontType.JAPANESE, 0.0f, 0.0f, afterPriceText );
		purchaseItem.m_TextAfter.SetSize( 0.6f );
		purchaseItem.m_TextAfter.SetVisible( true );
		purchaseItem.m_TextAfter.SetAnchor( TextAnchor.MiddleRight );
		purchaseItem.m_TextAfter.gameObject.layer = (int)m_InitLayer;
		// Like the price text, it becomes a child of the plate sprite and keeps its offset from
		// it.
		purchaseItem.m_TextAfter.gameObject.transform.parent = purchaseItem.m_Sprite.gameObject.transform;
		purchaseItem.m_TextAfter.gameObject.transform.localPosition = afterPriceDisplacementArray;

		return purchaseItem;
	}

	/////Private Method
	/// <summary>
	/// 商品にスクロールを適応させる.
	/// </summary>
	private void ApplyPurchaseItemScroll(){
		// Index 0 of m_Scroll drives every gold row and index 1 every money row, matching the
		// swipe and scroll bar order.
		for (int i = 0; i < MAX_PURCHASE_GOLD_NUM; i++) {
			// Sprite and button both receive the offset because the button is not a child of the
			// sprite; texts follow through their parent sprite.
			m_PurchaseItemGold[i].m_Sprite.SetPosOffset( 0.0f, m_Scroll[0] );
			m_PurchaseItemGold[i].m_Button.SetPosOffset( 0.0f, m_Scroll[0] );
		}
		
		for (int i = 0; i < MAX_PURCHASE_MONEY_NUM; i++) {
			m_PurchaseItemMoney[i].m_Sprite.SetPosOffset( 0.0f, m_Scroll[1] );
			m_PurchaseItemMoney[i].m_Button.SetPosOffset( 0.0f, m_Scroll[1] );
		}
	}
}
