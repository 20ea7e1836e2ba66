/*
 * Drives the tag-match status screen as a per-frame phase machine. Update dispatches on m_Phase,
 * and ChangePhase sets the current phase, an optional follow-up phase that the fade and wait
 * phases hand over to, and clears m_InitPhase so each phase's first-call setup runs once. Startup
 * fetches five kinds of server data one after another, then builds sprites, input handlers, the
 * main-menu GUI, the status view and the camera viewport, then waits briefly, places both
 * wrestlers and fades in to the main or tutorial phase. In the main phase the main-menu GUI, the
 * status view and the orbiting 3D camera take input in that order, and each can consume it for the
 * rest. Leaving goes through a user-data upload, a fade-out and a scene load chosen by
 * m_NextScene.
 */
using UnityEngine;

/// <summary>
/// ステータスシーン
/// </summary>
public class StatusTag : MonoBehaviour {

	//! レイアウト.
	private enum eLayout{
		/// <summary>
		/// START and PLATE_STATUS are both 0. Sprite i is built from entry i of the array made from
		/// m_SpriteLayout, so this order must match that layout; MAX (5) is the number of sprites
		/// created.
		/// </summary>
		START = 0,
		PLATE_STATUS  = START,	//!< プレート.
		PLATE_STATUS_TITLE,	    //!< タイトル.
		BODY_BUTTON_FLASH,	    //!< 身体能力ボタンフラッシュ.
		BODY_EDIT_ICON_FLASH,   //!< 名前編集アイコンフラッシュ.
		BACK_BUTTON_FLASH,	    //!< ボタンフラッシュ.
		MAX,
	};

	//! 通信フェイズのデータ読込種別.
	private enum eLoadKind{
		/// <summary>
		/// MAX (5) is the number of sequential requests phaseCommunication makes, and it must equal
		/// the length of that method's request array, whose order mirrors these entries.
		/// </summary>
		PERFORMANCE = 0,	//!< 戦績.
		VOICE,				//!< ボイス.
		HAVE_ACHIEVEMENT,	//!< 称号.
		CHAMPION,			//!< 歴代王者.
		MISSION,			//!< ミッション.
		MAX,
		NULL = -1,
	};
	//! 遷移先.
	public enum eNextScene{
		/// <summary>
		/// Passed to TransNextScene and read by phaseNextLevel to pick the scene to load; NULL
		/// means no transition has been requested yet.
		/// </summary>
		MAIN_MENU = 0,				//!< メインメニュー.
		PURCHASE,					//!< 購入.
		MAX,
		NULL = -1,
	};
	//! メインフェイズ.
    private enum ePhase
    {
        /// <summary>
        /// FADE_IN, FADE_OUT and WAIT switch to m_NextPhase when they finish, so entering them
        /// needs a follow-up phase given to ChangePhase.
        /// </summary>
        COMMUNICATION = 0,					//!< 通信.
        LOAD_DATA,							//!< データ読み込み.
        INIT_DISP,							//!< 画面初期化.
        MAIN,								//!< メイン.
        SELECT_RECHARGE,					//!< 申し込みの確認.
        COMMUNICATION_UPDATE_USER_DATA,	    //!< ユーザーデータ更新中.
		TUTORIAL,							//!< チュートリアル.
		FADE_IN,							//!< フェード・イン.
		FADE_OUT,							//!< フェード・アウト.
		WAIT,								//!< ウェイト.
		NEXT_LEVEL,							//!< 指定シーン読み込み.
		MAX,
		NULL = -1,
	};
	//! スプライト.
	private enum eSprite{
		/// <summary>
		/// Same values as eLayout and used to index m_Sprite. phaseTutorial also compares tutorial
		/// message numbers with these values, so message 2 drives the BODY_BUTTON_FLASH sprite.
		/// </summary>
		PLATE_STATUS  = 0,	//!< プレート.
		PLATE_STATUS_TITLE,	//!< タイトル.
		BODY_BUTTON_FLASH,	//!< 身体能力ボタンフラッシュ.
		BODY_EDIT_ICON_FLASH,//!< 名前編集アイコンフラッシュ.
		BACK_BUTTON_FLASH,	//!< ボタンフラッシュ.
		MAX,
	};
	//! スワイプ.
	private enum eSwipe{
		/// <summary>
		/// Only one swipe handler exists (MAX is 1); its horizontal scroll sets the orbit angle and
		/// its vertical scroll sets the model height.
		/// </summary>
		ROTATE_PLAYER = 0,	//!< プレイヤー回転.
		MAX,
		NULL = -1,
	};

	private const float			MAX_PLAYER_POS_X = -1.0f;
	private const float			MAX_PLAYER_POS_Y = -1.15f;
	private const float			MAX_PLAYER_POS_Z = 3.8f;

	private const float			MIN_PLAYER_POS_RATE= 0.3f;
	private const float			MIN_PLAYER_POS_X = -0.3f;
	private const float			MIN_PLAYER_POS_Y = -1.15f;
	private const float			MIN_PLAYER_POS_Z = 1.14f;

	private const float			DIF_PLAYER_POS_X = -0.7f;
	private const float			DIF_PLAYER_POS_Y = 0.0f;
	private const float			DIF_PLAYER_POS_Z = 2.66f;

    /// <summary>
    /// Initial x offsets put the player 0.5 left and the partner 0.5 right of MIN_PLAYER_POS_X,
    /// giving x values of -0.8 and 0.2.
    /// </summary>
    private const float	        DIF_TAG_PLAYER_POS_X = -0.5f;
    private const float	        DIF_TAG_PARTNER_POS_X =   0.5f;
	private const float			DIF_TAG_POS_Z = 1.0f;

	/// <summary>
	/// UpdatePlayerModel sets camera distance to CAMERA_TARGET_DIST_MAX minus CAMERA_ZOOM_DIST
	/// times pinch/PINCH_MAX. Pinch 0 gives 4.0, the initial 40 gives 3.0 and 100 gives 1.5.
	/// </summary>
	private const float			CAMERA_ZOOM_DIST = 2.5f;
	private const float			CAMERA_TARGET_DIST_MAX = 4.0f;

	/// <summary>
	/// The partner starts 15 degrees further round, at 190.
	/// </summary>
	private const float			INIT_PLAYER_ROT_Y = 175.0f;
	private const float			PLAYER_ROTATE_RATE = 2.0f;

	/// <summary>
	/// The vertical swipe range is 0 to CAMERA_MOVE_Y_SCREEN (200) and starts at 0.6 of it, 120;
	/// UpdatePlayerModel turns that into a height offset through CAMERA_MOVE_Y_MAX.
	/// </summary>
	private const float			CAMERA_Y_INIT_RATE = 0.6f;
	private const float			CAMERA_Y_MAX = 0.3f;

	private const float			CAMERA_MOVE_Y_MAX = -1.0f;
	private const float			CAMERA_MOVE_Y_SCREEN = 200.0f;


	//! ピンチのMin.
	private const float		PINCH_MIN = 0.0f;
	//! ピンチのMax.
	private const float		PINCH_MAX = 100.0f;
	//! ピンチの初期位置.
	private const float		PINCH_INIT = 40.0f;
	//! ピンチの影響度.
	private const float		PINCH_RATE = 0.3f;

	//! 遷移元シーン.
	public static eNextScene s_SourceScene = eNextScene.MAIN_MENU;

	/// <summary>
	/// Parent transform for the sprites created in phaseLoadData.
	/// </summary>
	[SerializeField]
	private GameObject	m_Gui = null;
	[SerializeField]
	private TextAsset	m_SpriteLayout = null;

	// Windows.
	[SerializeField]
	private GameObject	m_MainMenuInterfacePrefab = null;
	[SerializeField]
	private GameObject	m_TabStatusViewPrefab = null;

	/// <summary>
	/// Instantiated once in phaseLoadData and left at the scene root.
	/// </summary>
	[SerializeField]
	private GameObject	m_WindowCamera3Prefab = null;

	[SerializeField]
	private GameObject m_TutorialManPrefab = null;
	
	//! スプライトの初期化情報.
	private GameSpriteMan.SpriteInit[]	m_SpriteInit = null;
	//! スプライト.
	private GameSprite2D[]				m_Sprite = null;

	//! ボタン初期化情報.
	private GameSpriteMan.SpriteInit[]	m_BtnSpriteInit;

	//! ボタン.
	private GameButton[]				m_Button;

	//! メインメニューGUI.
	private MainMenuInterface m_MainMenuGUI = null;

	//! ステータス選択画面.
	private TabStatusView m_TabStatusView = null;

	//! プレイヤーラスラー.
	private GameObject	m_PlayerWrestler = null;
	//! プレイヤーのプレイヤーコントローラ.
	private WrestlerController m_PlayerController = null;

    //! タッグレスラー.
    private GameObject m_TagWrestler = null;
    //! タッグのプレイヤーコントローラ.
    private WrestlerController m_TagController = null;

	//! 次のシーン.
	private eNextScene m_NextScene = eNextScene.NULL;

	//! フェイズ.
	private ePhase m_Phase = ePhase.NULL;
	//! 次回フェイズ.
	private ePhase m_NextPhase = ePhase.NULL;
	//! フェイズ内の初期処理完了判定.
	private bool		m_InitPhase = false;
	//! ウェイトのタイマー.
	private float		m_WaitTimer = 0.0f;

	//! 入力許可
	private bool		m_InputEnable = false;
	//! 親の入力無効
	private bool		m_DisableInput = false;

	//! データ読込数.
	private int			m_LoadDataNum = 0;

	//! 画面外のカメラレクト.
	private Rect		m_InitCameraRect = new Rect( 0.0f, 0.0f, 0.0f, 0.0f );

	//! 購入へ移行した元
	private MainMenuInterface.eAction	m_RechargeAction = MainMenuInterface.eAction.NULL;

	//! スワイプ入力制御.
	private InputSwipe[] m_InputSwipe = null;

	//! ピンチ入力制御.
	private InputPinch m_InputPinch = null;

	//! スクロール量.
	private float[] m_Scroll = null;

	//! チュートリアル制御.
	private TutorialMan m_TutorialMan = null;
	//! チュートリアルカウンター.
	private int m_TutorialCount = 0;

    //-------------------------------------------------------------------------------------------
    /// <summary>
    /// 開始関数
    /// </summary>
    void Awake()
    {
			//　ルートにスクリプトアタッチ.
		{
			// Attached before any manager below is used in this method.
			this.gameObject.AddComponent<GlobalScriptManLoader>();
		}

		//　通信データマネージャーアタッチ.
		MenuServerDataMan.AddComponent();

		// メニューの共通シーン情報を初期化.
		MenuCommon.InitializeScene();

		// ゲーム内マッチモード.
		MonoSingleton<UserData>.instance.GameMatchMode = UserData.eMatch.TAG;

		//　次のシーン.
        m_NextScene = eNextScene.NULL;

		//　フェイズ.
        m_Phase = ePhase.NULL;
		//　次回フェイズ.
        m_NextPhase = ePhase.NULL;

		//　フェイズ内の初期処理.
        m_InitPhase = false;
		//　ウェイトのタイマー.
        m_WaitTimer = 0.0f;

		//　タブスクロールの入力可能.
		m_InputEnable = false;
		//　親の入力不可.
		m_DisableInput = false;

		//　データ読込数.
        m_LoadDataNum = 0;

		//　カメラレクト.
        m_InitCameraRect = new Rect( 0.0f, 0.0f, 0.0f, 0.0f );

		//　申し込みから購入を選択した.
        m_RechargeAction = MainMenuInterface.eAction.NULL;

		//　スクロールの初期化.
		m_Scroll = new float[ 1 ];
		// One scroll slot is allocated and zeroed.
		for( int i = 0; i < 1; i++ ){
			m_Scroll[ i ] = 0.0f;
		}

		//　チュートリアルの初期化.
		m_TutorialMan = null;
		m_TutorialCount = 0;
		TutorialMan.eScene eTutorialScene = TutorialMan.eScene.PROFILE;
		// A tutorial manager exists only when the PROFILE tutorial is enabled. phaseInitDisp
		// treats a null m_TutorialMan as no tutorial, and phaseTutorial is reached only when it is
		// non-null.
		if( TutorialMan.IsEnableTutorial( eTutorialScene ) == true ){
			GameObject chekatsuObj = Instantiate( m_TutorialManPrefab ) as GameObject;
			m_TutorialMan = chekatsuObj.GetComponent<TutorialMan>();
			// Parenting it to this object ties its lifetime to this scene object, since Unity
			// destroys children with their parent.
			m_TutorialMan.transform.parent = this.transform;
			m_TutorialMan.Init( eTutorialScene );
		}

			//BGM.
		MonoSingleton<GameBgmMan>.instance.Play( GameBgmMan.eBgmNum.MENU_BGM );
		MonoSingleton<GameBgmMan>.instance.SetLoop( true );

			//　初期フェイズ.
        ChangePhase( ePhase.COMMUNICATION );
    }

    //-------------------------------------------------------------------------------------------
    /// <summary>
    /// 毎フレーム呼ばれます
    /// </summary>
    void Update()
    {
		// NULL and MAX have no case, so while m_Phase holds either, nothing runs. Awake always
		// starts at COMMUNICATION.
		switch( m_Phase ){
		case ePhase.COMMUNICATION:
			phaseCommunication();
			break;
		case ePhase.LOAD_DATA:
			phaseLoadData();
			break;
		case ePhase.INIT_DISP:
			phaseInitDisp();
			break;
		case ePhase.MAIN:
			phaseMain();
			break;
		case ePhase.SELECT_RECHARGE:
			phaseSelectRecharge();
			break;
		case ePhase.COMMUNICATION_UPDATE_USER_DATA:
			phaseCommunicationUpdateUserData();
			break;
		case ePhase.TUTORIAL:
			phaseTutorial();
			break;
		case ePhase.FADE_IN:
			phaseFadeIn();
			break;
		case ePhase.FADE_OUT:
			phaseFadeOut();
			break;
		case ePhase.WAIT:
			phaseWait();
			break;
		case ePhase.NEXT_LEVEL:
			phaseNextLevel();
			break;
		}
    }

    //-------------------------------------------------------------------------------------------
    /// <summary>
    /// 通信にて拡張データを取得する.
    /// </summary>
    void phaseCommunication()
    {
		// 初期化.
		if( m_InitPhase == false ){
			
			// Indexed by m_LoadDataNum, so each pass sends one request. The five entries line up
			// with eLoadKind.
			MenuServerDataMan.eKind[] rData = new MenuServerDataMan.eKind[]{	MenuServerDataMan.eKind.RECEIVE_PERFORMANCE,
																				MenuServerDataMan.eKind.RECEIVE_VOICE,
																				MenuServerDataMan.eKind.RECEIVE_HAVE_ACHIEVEMENT,
																				MenuServerDataMan.eKind.RECEIVE_CHAMPION,
																				MenuServerDataMan.eKind.RECEIVE_MISSION };

				// 通信.
			MenuServerDataMan.GetComponent().Request( rData[ m_LoadDataNum ] );

				// 画面表示.
			MonoSingleton<IconMan>.instance.Set( IconMan.eKind.COMMUNICATION );

			// With the flag set, later frames poll for completion instead of sending the request
			// again.
			m_InitPhase = true;
			return;
		}
		//　更新.
		else{

			if( MenuServerDataMan.GetComponent().IsComplete() == true ){

				int num = (int)eLoadKind.MAX;
				// The counter advances after each completed request. With MAX at 5, completions 1
				// to 4 clear m_InitPhase so the next kind is requested, and the fifth makes the
				// counter 5, which ends the loop.
				if( ( ++m_LoadDataNum ) < num ){
					m_InitPhase = false;
				}
				else{

					// 画面表示.
					MonoSingleton<IconMan>.instance.Reset( IconMan.eKind.COMMUNICATION );

					//	継続フラグの消去.
					MenuServerDataMan.GetComponent().ClearContinueFlag();

					// 保存シーンへ.
					ChangePhase( ePhase.LOAD_DATA );

				}
			}
			return;
		}
    }
    //-------------------------------------------------------------------------------------------
    /// <summary>
    /// シーンを表示するのに必要なデータを読み込む
    /// </summary>
    void phaseLoadData()
    {
		//　スプライトの作成.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout, (int)eLayout.MAX );
		// All five sprites go on FRONT and use the same index as eSprite, which the layer and
		// visibility calls below rely on.
		m_Sprite = new GameSprite2D[ (int)eLayout.MAX ];
		for( int i = 0; i < (int)eLayout.MAX; i++ ){
			int sprite_id = ( int )i;
			m_Sprite[ i ] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[ sprite_id ], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_Sprite[ i ].SetLayer( GameSpriteMan.eLayer.FRONT );
		}
		//　スプライトレイヤー設定.
		m_Sprite[ (int)eSprite.BODY_EDIT_ICON_FLASH ].SetLayer( GameSpriteMan.eLayer.WINDOW_1 );
		//　スプライト非表示.
		m_Sprite[ (int)eSprite.BODY_BUTTON_FLASH ].SetVisible( false );
		// The flash sprites stay hidden until the tutorial shows them. The plate is hidden as
		// well.
		m_Sprite[ (int)eSprite.BODY_EDIT_ICON_FLASH ].SetVisible( false );
		m_Sprite[ (int)eSprite.BACK_BUTTON_FLASH  ].SetVisible( false );
		m_Sprite[ (int)eSprite.PLATE_STATUS ].SetVisible( false );



		// A one-element array; the loop below runs once, for ROTATE_PLAYER.
		m_InputSwipe = new InputSwipe[ (int)eSwipe.MAX ];
		Rect swipe_area = new Rect( 0.0f, 0.0f, 576.0f, 640.0f );
		for( int i = 0; i <= (int)eSwipe.ROTATE_PLAYER; i++ ){

			//　キャラクタ表示X.
			m_InputSwipe[ (int)i ] = new InputSwipe();
			m_InputSwipe[ (int)i ].SetSwipeParamSlideOnly();
			m_InputSwipe[ (int)i ].SetScrollLoop( true, false );
			m_InputSwipe[ (int)i ].SetEnableArea( swipe_area );
			// Horizontal scroll is set up with 0, 720 and 370. UpdatePlayerModel halves the
			// horizontal value to get the orbit angle, so 720 would give 360 degrees.
			m_InputSwipe[ (int)i ].Initialize( 0.0f, 360.0f * 2.0f, 370.0f );

			//　キャラクタ表示Y.
			m_InputSwipe[ (int)i ].InitializeVertical( 0.0f, CAMERA_MOVE_Y_SCREEN, CAMERA_MOVE_Y_SCREEN * CAMERA_Y_INIT_RATE );
		}

		m_InputPinch = new InputPinch();
		m_InputPinch.Initialize( PINCH_MIN, PINCH_MAX, PINCH_INIT, PINCH_RATE );
		m_InputPinch.Update( false );
		

		//　プレイヤーオブジェクト.
		m_PlayerWrestler = GameObject.Find( "PlayerWrestler" );
		// Both objects must exist in the scene under these names. If Find returns null, the
		// GetComponent call throws a NullReferenceException.
		m_PlayerController = m_PlayerWrestler.GetComponent<WrestlerController>();
        //　タッグオブジェクト.
        m_TagWrestler = GameObject.Find("TagWrestler");
        m_TagController = m_TagWrestler.GetComponent<WrestlerController>();

		//	メインメニューUIを生成.
		GameObject parent_main_menu_obj = null;
		{
			parent_main_menu_obj = GameObject.Find( "PARENT_MAIN_MENU_UI" );
			// The parent is created once and marked DontDestroyOnLoad, so the UI under it survives
			// scene loads and is found again on later visits.
			if( parent_main_menu_obj == null ){
				parent_main_menu_obj = new GameObject( "PARENT_MAIN_MENU_UI" );
				GameObject.DontDestroyOnLoad( parent_main_menu_obj );
			}
			string name = "MAIN_MENU_UI";
			Transform find = parent_main_menu_obj.transform.Find( name );
			// The first visit instantiates the UI and calls Init. When a child of that name
			// already exists, it is reused and Reinit is called with the same settings.
			if( find == null ){
				GameObject newMainMenuGuiObj = Instantiate( m_MainMenuInterfacePrefab ) as GameObject;
				m_MainMenuGUI = newMainMenuGuiObj.GetComponent< MainMenuInterface >();
				m_MainMenuGUI.Init( MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.WINDOW_3, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK);
				// Renaming the clone lets transform.Find above locate it on the next visit.
				newMainMenuGuiObj.transform.name = name;
				m_MainMenuGUI.transform.parent = parent_main_menu_obj.transform;
			}
			else{
				GameObject main_menu_obj = find.gameObject;
				m_MainMenuGUI = main_menu_obj.GetComponent< MainMenuInterface >();
				m_MainMenuGUI.Reinit( MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.WINDOW_3, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK);
			}
		}
		GameObject newTabStatusViewObj = Instantiate( m_TabStatusViewPrefab ) as GameObject;
		m_TabStatusView = newTabStatusViewObj.GetComponent<TabStatusView>();
		m_TabStatusView.Init();

		//　カメラ移動.
		Camera cashCamera = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );
		// The camera starts at the origin with no rotation. UpdatePlayerModel repositions it every
		// main-phase frame.
		cashCamera.gameObject.transform.position = Vector3.zero;
		cashCamera.gameObject.transform.rotation = Quaternion.Euler( Vector3.zero );
		//　カメラから外れたところにレクトを設定.
		{

			//　高さ固定.
			float worap = 560.0f;
			float width_dif_x = worap / Screen.width;
			float dif_x_ = 0.0f;
			float left = 0.0f;
			float width_ = 960.0f;
			float view_width = worap;
			float display = (float)Screen.width / (float)Screen.height;
			float target = 1.5f;
			float height_rate = Screen.height / 640.0f;
			// Wider than 3:2, the 960x640 layout is scaled by screen height and centred. On
			// 1136x640, width_ is 960, each margin is 88, left is about 0.077 and the viewport
			// width 560/1136 is about 0.49.
			if( display > target ){
				width_ = 960.0f * height_rate;
				
				// 両端の部分.
				dif_x_ = ( Screen.width - width_ ) * 0.5f;
				left = dif_x_ / Screen.width;
				
				view_width = worap * height_rate;
				width_dif_x = view_width / Screen.width;
			}
			// Narrower than 3:2, the width fraction is fixed at 560/960, about 0.58, and left
			// stays 0. At exactly 3:2, the default 560/Screen.width is kept.
			if( display < target ){
				width_dif_x = worap / 960.0f;
			}
			
			// カメラ初期位置設定.
			m_InitCameraRect = cashCamera.rect;
			// The rect as it was on entry is saved in m_InitCameraRect so phaseNextLevel can
			// restore it. Only x and width change; y and height are kept.
			Rect windowRect = cashCamera.rect;
			windowRect.x = left;
			windowRect.width = width_dif_x;
			cashCamera.rect = windowRect;

		}

			// 画面外ウィンドウカメラ.
		GameObject newWindowCamera3Obj = Instantiate( m_WindowCamera3Prefab ) as GameObject;
		newWindowCamera3Obj.transform.parent = null ;


			//　ウェイトへ.
        ChangePhase( ePhase.WAIT, ePhase.INIT_DISP );
        // ChangePhase does not touch the timer, so it is set afterwards, giving a 0.1 second wait
        // before INIT_DISP.
        m_WaitTimer = 0.1f;
    }

    //-------------------------------------------------------------------------------------------
    void phaseInitDisp()
    {
		// プレイヤーラスラー初期位置設定.
		m_PlayerWrestler.transform.localPosition = new Vector3( MIN_PLAYER_POS_X + DIF_TAG_PLAYER_POS_X,	DIF_PLAYER_POS_Y + MIN_PLAYER_POS_Y,	MIN_PLAYER_POS_Z );
		// The player stands at (-0.8, -1.15, 1.14) facing 175 degrees. The partner stands at (0.2,
		// -1.15, 1.14) facing 190.
		m_PlayerWrestler.transform.localRotation = Quaternion.Euler(0.0f,	INIT_PLAYER_ROT_Y,	0.0f );
        m_TagWrestler.transform.localPosition = new Vector3(MIN_PLAYER_POS_X + DIF_TAG_PARTNER_POS_X, DIF_PLAYER_POS_Y + MIN_PLAYER_POS_Y, MIN_PLAYER_POS_Z);
        m_TagWrestler.transform.localRotation = Quaternion.Euler(0.0f, (INIT_PLAYER_ROT_Y + 15.0f), 0.0f);

		//　プレーヤーコントローラ初期化.
		m_PlayerController.CommonPlay( BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK );
        //　タッグコントローラ初期化.
        m_TagController.CommonPlay(BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK);




			//　メインメニューGUI初期化.
		m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );
		// Re-enables main-menu communication, which phaseCommunicationUpdateUserData turns off
		// before leaving.
		m_MainMenuGUI.SetEnableCommunicationMainMenu( true, true );




			//　表示の初期化.
		m_TabStatusView.InitDisp();

			//　テクスチャ差し替えのために一度実行.
		UpdatePlayerModel( false );


		// Without a tutorial manager, or with one that is not ready, the fade-in leads to MAIN;
		// otherwise it leads to TUTORIAL.
		if(	( m_TutorialMan == null ) || ( m_TutorialMan.IsReady() == false ) ){
			
				//　フェードインへ.
			ChangePhase( ePhase.FADE_IN, ePhase.MAIN );
		}
		else{
			
				//　フェードインへ.
			ChangePhase( ePhase.FADE_IN, ePhase.TUTORIAL );
		}
    }

    //-------------------------------------------------------------------------------------------
    /// <summary>
    /// タブ選択可能.
    /// </summary>
    void phaseMain()
    {
		// Input starts enabled each frame and is passed down in order. A handler that reports it
		// used the input clears the flag for the handlers after it.
		m_InputEnable = true;

		//　画面上部.
		m_InputEnable = UpdateInputCommon( m_InputEnable );
		//　表示が無効のときは入力処理しない仕組みになっているので戻す.
		if( m_InputEnable == false ){
			// The flag is false when the main-menu GUI took the input or asked for a scene change
			// or recharge, so the status view and 3D model are skipped this frame. m_DisableInput
			// is then copied from the status view's output, and the next frame's UpdateInputCommon
			// reads it.
			return;
		}

		//　ステータス表示内の入力処理.
		m_InputEnable &= m_TabStatusView.UpdateInput( m_InputEnable ) == true ? false : true;
		//　ステータス表示からの出力処理.
		TabStatusView.ConnectData statusConnect = m_TabStatusView.GetConnectData();
		
		//　ここで親の入力を制御する.
		if( statusConnect.m_EnableControl3D == true ){
			
				//　回転量から位置と角度を更新する.
			m_InputEnable = UpdatePlayerModel( m_InputEnable );
		}
		
			//　親の入力は見た目上、確定した状況で制御する.
		m_DisableInput = statusConnect.m_DisableParentInput;
    }

	//-------------------------------------------------------------------------------------------
	void phaseSelectRecharge()
	{
		// The first frame shows the purchase confirmation and blocks tab scrolling. Later frames
		// wait for the GUI to finish.
		if( m_InitPhase == false ){
			
				// デバッグ表示.
			Debug.Log( "Trans before recharge : act["
				+ MonoSingleton<UserData>.instance.ActionPoint + " / " + MonoSingleton<UserData>.instance.MaxActionPoint
				+ "]"
				);
			
			//　購入確認画面の表示.
			m_MainMenuGUI.SetSelectRecharge();
			//　タブスクロールの入力を受け付けないように設定.
			m_TabStatusView.SetDisableInput( true );

			m_InitPhase = true;
			return;
		}

		m_InputEnable = true;

		// A true return from UpdateInput means the GUI used the input.
		m_InputEnable &= ( m_MainMenuGUI.UpdateInput( m_InputEnable ) == true ) ? false : true;

		//　購入確認画面の表示中は抜ける.
		if( m_MainMenuGUI.IsSelectRecharge() == true	) {	
			// Nothing is decided while the confirmation, the notice window or the consume-item
			// communication is still active.
			return;
		}
		//	通知ウィンドウ表示中.
		if( m_MainMenuGUI.IsRecharge() == true ) {
			return;
		}
		//　処理を抜けることを待つ.
		if( m_MainMenuGUI.IsCommunicationWaitUseConsumeItem() == false ) {
			
			return;
		}
		//　次の状態へ遷移.
		MainMenuInterface.eAction eAction = m_MainMenuGUI.GetAction();
		// Every outcome except PURCHASE goes back to MAIN and unblocks tab scrolling first.
		ePhase return_phase = ePhase.MAIN;

			//　タブスクロールの入力を受け付けないように設定.
		m_TabStatusView.SetDisableInput( false );
		
		if( eAction == MainMenuInterface.eAction.NJG_RECHARGE ) {

				//　表示を合わせる.
			m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );
			//　メインに戻る.
			ChangePhase( return_phase );

				//　闘志のみ回復用としては何も表示処理が行われない状態で遷移するので.
				//　再起動処理.
			if( ( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE )
			||	( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION )
			){
				// m_RechargeAction, recorded in UpdateInputCommon when a massage or rehabilitation
				// failed, decides whether that recovery communication is restarted after the
				// recharge.
				m_MainMenuGUI.SetCommunicationRehabilitation();
			}
		}
		else if( eAction == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK ) {

				//　表示を合わせる.
			m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );
				//　継続フラグの消去.
			MenuServerDataMan.GetComponent().ClearContinueFlag();
				//　メインに戻る.
			ChangePhase( return_phase );

				//　闘志のみ回復用としては何も表示処理が行われない状態で遷移するので.
				//　再起動処理.
			if ( ( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE )
			||	( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION )
			){
				// Same restart as the NJG_RECHARGE branch, after clearing the continue flag.
				m_MainMenuGUI.SetCommunicationRehabilitation();
			}
		}
		else if( eAction == MainMenuInterface.eAction.PURCHASE ) {

			//　ユーザーデータの更新シーンに遷移( 更新後は購入シーンへ遷移 ).
			TransNextScene( eNextScene.PURCHASE );
		}
		else {
			//　継続フラグの消去.
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			//　メインに戻る.
			ChangePhase( return_phase );
		}
	}

	//-------------------------------------------------------------------------------------------
	void phaseCommunicationUpdateUserData()
	{
		// 初期化.
		if( m_InitPhase == false ){

			//　更新要求.
			if ( MenuServerDataMan.GetComponent().IsContinueFlag() == true ) {
				// While a previous exchange's continue flag is still set, the upload is not sent,
				// and the check repeats next frame.
				return;
			}

			// A refused request is retried on the following frame, because m_InitPhase stays
			// false.
			if ( MenuServerDataMan.GetComponent().Request(	MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA ) == false ) {
				return;
			}
			// Main-menu communication is switched off while the upload runs.
			m_MainMenuGUI.SetEnableCommunicationMainMenu( false, false );

			m_InitPhase = true;
			return;
		}
		//　更新.
		else{

			// Once the upload completes, the screen fades out and NEXT_LEVEL loads the scene
			// stored by TransNextScene.
			if ( MenuServerDataMan.GetComponent().IsComplete() == true ) {

				//　継続フラグの消去.
				MenuServerDataMan.GetComponent().ClearContinueFlag();

				//　次へ遷移
				ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
			}
			return;
		}
	}

	//-------------------------------------------------------------------------------------------
	void phaseTutorial()
	{
		if( m_InitPhase == false ){

			// Play is called once, on the first frame of the phase.
			m_TutorialMan.Play();

			m_InitPhase = true;
		}
		else{

			// A tutorial advance restarts the two-step pause handling below.
			if( m_TutorialMan.IsAdvance() == true ){
				m_TutorialCount = 0;
			}
 
			//　終了確認.
			if( m_TutorialMan.IsFinish() == true ) {

				//　メッセージ、漫才師のアニメーションを表示しないようにする.
				m_Sprite[ (int)eSprite.BODY_BUTTON_FLASH ].SetVisible( false );
				// On finish, all three flash sprites are hidden before returning to MAIN.
				m_Sprite[(int)eSprite.BODY_EDIT_ICON_FLASH].SetVisible(false);
				m_Sprite[(int)eSprite.BACK_BUTTON_FLASH].SetVisible(false);
			
				//　チュートリアル状態戻り.
				ChangePhase( ePhase.MAIN );
				m_InitPhase = true;
				return;
			}

			// Message numbers are compared with eSprite values. Message 2 shows and animates the
			// body-button flash, and message 3 hides it again.
			int nAppear = m_TutorialMan.GetAppearMessage();
			if( nAppear == (int)eSprite.BODY_BUTTON_FLASH ){

				// メッセージそれぞれの表示切り替え.
				m_Sprite[ (int)eSprite.BODY_BUTTON_FLASH ].SetVisible( true );
				m_Sprite[ (int)eSprite.BODY_BUTTON_FLASH ].AnimPlay(0);

			}else
			if( nAppear == (int)eSprite.BODY_EDIT_ICON_FLASH ){
				m_Sprite[ (int)eSprite.BODY_BUTTON_FLASH ].SetVisible( false );
			}else
			if( nAppear == 5 ){

				// Message 5 hides the edit-icon flash and shows and animates the back-button
				// flash.
				m_Sprite[ (int)eSprite.BODY_EDIT_ICON_FLASH ].SetVisible( false );
				m_Sprite[ (int)eSprite.BACK_BUTTON_FLASH ].SetVisible( true );
				m_Sprite[ (int)eSprite.BACK_BUTTON_FLASH ].AnimPlay(0);
			}

				//　停止情報.
			if( m_TutorialMan.IsPause() == true ) {

				//　前回表示したと思われるメッセージ番号.
				int nLast = m_TutorialMan.GetLastAppearMessage();

				//　しゃべり終わったかどうか.
				if( nLast == (int)eSprite.BODY_BUTTON_FLASH ){

					// While paused after message 2, the first paused frame plays a sound and sets
					// the counter to 1. The next one asks the tutorial to advance and sets it to
					// 2, after which nothing happens until IsAdvance resets it to 0.
					if( m_TutorialCount == 0 ){
						m_TutorialCount = 1;
						MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					}
					else if( m_TutorialCount == 1) {
						
						//　チュートリアル進める.
						m_TutorialMan.RequestOutputAdvance();
						m_TutorialCount = 2;
					}
				}
				
			}
		}
	}

    //-------------------------------------------------------------------------------------------
    void phaseFadeIn()
    {
		// FadeIn is called every frame and returns true once the fade is finished.
		if( MonoSingleton<FadeScreen>.instance.FadeIn() == true ) {
			
			ChangePhase( m_NextPhase );
		}
    }

    //-------------------------------------------------------------------------------------------
    void phaseFadeOut()
    {
		if( MonoSingleton<FadeScreen>.instance.FadeOut() == true ) {
			
			ChangePhase( m_NextPhase );
		}
    }

    //-------------------------------------------------------------------------------------------
    void phaseWait()
    {
        // Counts down by frame time, so with 0.1 the phase changes on the first frame where the
        // total elapsed time reaches 0.1 seconds.
        m_WaitTimer -= Time.deltaTime;
        if (m_WaitTimer <= 0.0f)
        {
			ChangePhase( m_NextPhase );
        }
    }

	//-------------------------------------------------------------------------------------------
	/// <summary>
	/// 次のシーンに遷移する.
	/// </summary>
	void phaseNextLevel()
	{
			// メニューの共通シーン情報を破棄.
		MenuCommon.FinalizeScene();
		
		//　後処理.
		m_TabStatusView.Finish();

		// ユーザーデータの保存.
		MonoSingleton<UserData>.instance.Save();
		
			//　プレハブを見えないように移動.
		m_PlayerWrestler.transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
		// The player model goes to the shared hide position with zero rotation.
		m_PlayerWrestler.transform.localRotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );

			//　カメラを元に戻す.
		Camera cashCamera = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );
		cashCamera.gameObject.transform.localPosition = Vector3.zero;
		cashCamera.gameObject.transform.localRotation = Quaternion.Euler( Vector3.zero );
		// Restores the viewport saved in phaseLoadData.
		cashCamera.rect = m_InitCameraRect;

			//　次のシーンへ.
		if( m_NextScene == eNextScene.MAIN_MENU ){

				//　GameDataキャッシュクリア.
			MonoSingleton<GameDataMan>.instance.CacheClear();

			// The GameData cache is cleared before either scene load.
			Application.LoadLevel( "MainMenuTag" );
		}
		else if( m_NextScene == eNextScene.PURCHASE ){

			//　購入シーンで使用するのでpurchaseのクラスに保存.
			Purchase.s_SourceScene = Purchase.eNextScene.STATUS_TAG;

				//　GameDataキャッシュクリア.
			MonoSingleton<GameDataMan>.instance.CacheClear();

			// Purchase.s_SourceScene is set first, so the purchase scene is told it was entered
			// from this screen.
			Application.LoadLevel( "Purchase" );
		}
	}

	//-------------------------------------------------------------------------------------------
	/// <summary>
	/// プレイヤーモデルの更新.
	/// </summary>
	bool UpdatePlayerModel( bool inputEnable )
	{
		float				scrollY		= 0.0f;
		Camera				UICamera	= MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );
        float               zoom        = 0.0f;
        float               angle       = 0.0f;

		//　ピンチでズームの計算.
		m_InputPinch.Update( inputEnable );
		float fPinch = m_InputPinch.GetPinch();
		float fPinchRate = fPinch / PINCH_MAX;
		zoom = CAMERA_TARGET_DIST_MAX - CAMERA_ZOOM_DIST * fPinchRate;
		// Pinch 40 gives a rate of 0.4 and a zoom of 4.0 - 2.5 * 0.4 = 3.0. An active pinch
		// consumes the input, so the swipe below gets none that frame.
		inputEnable &= m_InputPinch.IsPinch() ? false : true;

		//　回転量を変換.
		m_InputSwipe[ (int)eSwipe.ROTATE_PLAYER ].Update( inputEnable );
		angle = m_InputSwipe[ (int)eSwipe.ROTATE_PLAYER ].GetScrollH();
		// Halving the scroll gives the angle, so a scroll of 370 becomes 185 degrees.
		angle *= 0.5f;
		inputEnable &= m_InputSwipe[ (int)eSwipe.ROTATE_PLAYER ].IsInput() ? false : true;

			//　チームラスラー基準位置.
		Vector3 trans = new Vector3( MIN_PLAYER_POS_X, 0.0f,  MIN_PLAYER_POS_Z );
		// The camera offset is zoom along +z, rotated about Y by the angle and added to the team
		// centre (-0.3, 0, 1.14). At angle 0 and zoom 3, the camera is at (-0.3, 0, 4.14), looking
		// at the centre.
		Vector3 pos = Quaternion.Euler( 0.0f, angle, 0.0f ) * new Vector3( 0.0f, 0.0f, zoom );
		pos += trans;

			//　カメラ位置.
		UICamera.transform.localPosition = pos;
			//　カメラ向き.
		UICamera.transform.LookAt( trans );

			//　カメラ位置( カメラエフェクト用 ).
		Camera pCameraUIEffect = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_EFFECT );
		// The effect camera gets the same position and target so both views stay aligned.
		pCameraUIEffect.transform.localPosition = pos;
			//　カメラ向き( カメラエフェクト用 ).
		pCameraUIEffect.transform.LookAt( trans );

		//　上下ずらし.
		scrollY = m_InputSwipe[ (int)eSwipe.ROTATE_PLAYER ].GetScrollV();
		scrollY /= CAMERA_MOVE_Y_SCREEN;
		// scrollY becomes -1 + scroll/200. The initial 120 gives -0.4, so the models sit at -1.45
		// + 0.4 = -1.05. Scroll 0 gives -0.45, and scroll 200 gives -1.45.
		scrollY = CAMERA_MOVE_Y_MAX - scrollY * CAMERA_MOVE_Y_MAX;

		float fHeight = -1.45f;
		Vector3 spine = m_PlayerWrestler.transform.localPosition;
		spine.y = fHeight - scrollY;
		m_PlayerWrestler.transform.localPosition = spine;
		Vector3 spine2 = m_TagWrestler.transform.localPosition;
		// Only y changes, the same for both wrestlers; x and z keep what phaseInitDisp set.
		spine2.y = fHeight - scrollY;
		m_TagWrestler.transform.localPosition = spine2;

		// Returns the flag after pinch and swipe have had their chance to consume it.
		return inputEnable;
	}

    //-------------------------------------------------------------------------------------------
    /// <summary>
    /// ステータスシーンの入力処理.
    /// </summary>
    bool UpdateInputCommon( bool inputEnable )
    {
		//　親の入力が無効のときは抜ける.
		if( m_DisableInput == true ){
			// While the status view has disabled parent input, the main-menu GUI is not polled and
			// the flag passes through unchanged.
			return inputEnable;
		}

		//　メインメニューGUIでの入力情報を取得.
		inputEnable &= ( m_MainMenuGUI.UpdateInput( inputEnable ) == true ) ? false : true;
		
		MainMenuInterface.ConnectData sConnectData = m_MainMenuGUI.GetConnectData();
		switch( sConnectData.m_Condition ){
		
			//　前に戻りたい.
		case MainMenuInterface.eCondition.BACK_SCENE:

			TransNextScene( eNextScene.MAIN_MENU );
			// A scene change was requested, so false stops all further input handling this frame.
			return false;
		
			//　購入画面に遷移したい.
		case MainMenuInterface.eCondition.PARCHASE_SCENE:

				//　購入シーンへ.
			TransNextScene( eNextScene.PURCHASE );
			return false;
		
		// A failed massage opens the recharge confirmation and records the source action for
		// phaseSelectRecharge. Success or failure, input stops here for the frame.
		case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS:
			
			//　回復処理の完了.
			{
					//　申し込み確認へ.
				if( sConnectData.m_Failed ){
					ChangePhase( ePhase.SELECT_RECHARGE );
					//　購入シーンに飛んだ元を控えておく.
					m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
				}
			}
			return false;
			
		// Same handling for rehabilitation, recording the rehabilitation action instead.
		case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS:
			
			//　回復処理の完了.
			{
					//　申し込み確認へ.
				if( sConnectData.m_Failed ){
					ChangePhase( ePhase.SELECT_RECHARGE );
					//　購入シーンに飛んだ元を控えておく.
					m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
				}
			}
			return false;
		}

		//　開いた状態によって親の入力はスクロールを受け付けないようにしておく.
		bool bInputControlDisableScroll = false;
		
		//　スクロールを殺す状態を取得.
		bInputControlDisableScroll |= sConnectData.m_OpenWindowRecharge ? true : false;
		bInputControlDisableScroll |= sConnectData.m_SelectMassage ? true : false;
		bInputControlDisableScroll |= sConnectData.m_SelectRehabilitation ? true : false;
		// Any open recharge, massage, rehabilitation, confirmation or rename window blocks tab
		// scrolling. The result is written every frame, so closing the window re-enables
		// scrolling.
		bInputControlDisableScroll |= sConnectData.m_SelectRecharge ? true : false;
		
			// 名前編集.
		bInputControlDisableScroll |= sConnectData.m_Rename ? true : false;

			//　タブスクロールコントローラをとりあえずセットしていく.
		m_TabStatusView.SetDisableInput( bInputControlDisableScroll );

		// Reached only when no condition above returned, so the flag reflects whether the GUI used
		// the input.
		return inputEnable;
	}

    //-------------------------------------------------------------------------------------------
    /// <summary>
    /// フェーズ切り替え
    /// </summary>
    void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
    {
        m_Phase = phase;
        m_NextPhase = next;
        // Clearing this flag makes the new phase run its first-call setup. A phase without a
        // follow-up gets NULL as m_NextPhase.
        m_InitPhase = false;
    }

    //-------------------------------------------------------------------------------------------
    /// <summary>
    /// ユーザーデータの更新シーンに遷移する準備.
    /// </summary>
    void TransNextScene( eNextScene scene )
	{
			//　ユーザーデータを更新してシーン遷移.
		ChangePhase( ePhase.COMMUNICATION_UPDATE_USER_DATA );
		// The scene is stored here, and phaseNextLevel reads it after the user-data upload and
		// fade-out finish.
		m_NextScene = scene;
	}
}
