/*
 * Runs a gacha menu screen as a per-frame phase state machine on a Unity MonoBehaviour. Awake
 * resets the screen state, starts the menu music and enters the COMMUNICATION phase. Update then
 * calls one phase method each frame, chosen by m_Phase. The communication phases send server
 * requests one at a time. They use m_InitPhase as a "request already sent" flag and poll
 * MenuServerDataMan.IsComplete on later frames, then move on to LOAD_DATA, stopping at the event
 * texture fetch first when it applies. The serialized layouts and prefabs, the selection and
 * purchase state, the GachaParam table (22 rows of 5 entries, each an int and a texture name) and
 * the flags are instance fields read by the phase methods.
 */
using UnityEngine;

public partial class Gacha : MonoBehaviour {

	[ SerializeField ]
	private GameObject m_Gui  = null;

	[ SerializeField ]
	private GameObject m_Btn = null;

	[ SerializeField ]
	private TextAsset m_SpriteBGLayout = null;

	[ SerializeField ]
	private TextAsset m_SpriteLayout = null;

	[ SerializeField ]
	private TextAsset m_BtnSpriteLayout = null;

	/// <summary>
	/// Starts as a two-slot array of null layouts. A value serialized in the inspector replaces it,
	/// so the slot count used at run time is whatever the scene stores.
	/// </summary>
	[ SerializeField ]
	private TextAsset[] m_NumberSpriteLayout = new TextAsset[ 2 ];

	/// <summary>
	/// Unlike the neighbouring layout arrays, this one has no default array, so it stays null
	/// unless the inspector assigns one.
	/// </summary>
	[ SerializeField ]
	private TextAsset[] m_NumberPriceSpriteLayout = null;

	[ SerializeField ]
	private TextAsset[] m_ScrollButtonLayout = new TextAsset[ 1 ];

	[ SerializeField ]
	private TextAsset[] m_IconSpriteLayout = new TextAsset[ 1 ];

	[ SerializeField ]
	private TextAsset m_IconNewSSpriteLayout = null;

	[ SerializeField ]
	private TextAsset m_IconLevelSpriteLayout = null;

	[ SerializeField ]
	private GameObject m_WindowCommonPrefab = null;

	[ SerializeField ]
	private GameObject m_WindowWebViewPrefab = null;

	[ SerializeField ]
	private GameObject m_WindowGachaBonusPrefab = null;

	[ SerializeField ]
	private GameObject m_WindowGachaBonusGetPrefab = null;

	[ SerializeField ]
	private GameObject m_NoticeItemGetPrefab = null;

	[ SerializeField ]
	private GameObject m_TutorialManPrefab = null;

	[ SerializeField ]
	private GameObject m_WindowCamera3Prefab = null;

	private GameSpriteMan.SpriteInit[] m_SpriteBGInit = null;

	private GameSprite2D[] m_SpriteBG = null;
	
	private GameSpriteMan.SpriteInit[] m_SpriteInit = null;
	private GameSprite2D[] m_Sprite = null;

	
	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit = null;
	private GameButton[] m_Button = null;

	private GameFont[] m_Text = null;

	private NumberBase[] m_Number = null;
	private IconBase[] m_Icon = null;

	/// <summary>
	/// All three texture path constants hold the same path, so the title plate and both currency
	/// icons load from one texture.
	/// </summary>
	private const string TITLE_PLATE_FILE_NAME = "Ui/Textures/Gacha/gacha_03";
	private const string ICON_MONEY_FILE_NAME = "Ui/Textures/Gacha/gacha_03";
	private const string ICON_GOLD_FILE_NAME = "Ui/Textures/Gacha/gacha_03";

	private const float GACHA_SPACE_GROUP_X = 450.0f;
	private const float GACHA_SPACE_GROUP_Y = 164.0f;
	private const float GACHA_SPACE_CATEGORY = 95.0f;
	private const int GACHA_CATEGORY_IS_GROUP = -1;

	private const float PLATE_GROUP_TITLE_Y = 32.0f;
	private const float PLATE_GROUP_PRICE_X = -56.0f;
	private const float PLATE_GROUP_PRICE_Y = 11.0f;
	private const float PLATE_CATEGORY_TITLE_X = -58.0f;
	private const float PLATE_CATEGORY_TITLE_Y = 16.0f;
	private const float PLATE_CATEGORY_FREE_X = 134.0f;
	private const float PLATE_CATEGORY_COIN_X = 96.0f;
	private const float PLATE_CATEGORY_PRICE_X = 160.0f;
	private const float PLATE_CATEGORY_PRICE_Y = 1.0f;

	private GachaButton[] m_GachaButtonGroup = null;
	private GachaButton[] m_GachaButtonCategory = null;

	private GameSprite2D[] m_SpriteResult = null;
	private IconBase[] m_IconResultNewS = null;
	private IconBase[] m_IconResultLevel = null;
	private ItemWindowBase[] m_ItemWindow = null;
	private ScrollButtonBase[] m_ScrollButton = null;

	private const float PAGE_SIZE_GROUP = 528.0f;
	private const float PAGE_SIZE_CATEGORY = 486.0f;

	private WindowCommon m_WindowCommon = null;
	private WindowCommon m_WindowTicket = null;
	private WindowCommon m_WindowMessage = null;
	private GameObject m_GuiBG = null;

	private WindowWebView m_WindowWebView = null;
	private WindowGachaBonus m_WindowGachaBonus = null;
	private WindowGachaBonusGet m_WindowGachaBonusGet = null;
	private NoticeItemGet m_NoticeItemGet = null;

	//キャラクター系
	private GameObject[] m_PlayerWrestler = null;
	/// <summary>
	/// Holds the controller components for the wrestler objects in m_PlayerWrestler.
	/// </summary>
	private WrestlerController[] m_PlayerController = null;

	//フェーズ変更
	private ePhase  m_Phase = ePhase.NULL;
	/// <summary>
	/// The phase queued to follow the current one. Awake and both communication phases pass
	/// ePhase.NULL as this second ChangePhase argument.
	/// </summary>
	private ePhase  m_NextPhase = ePhase.NULL;
	/// <summary>
	/// False means the current phase has not yet run its one-time setup. Each phase method does its
	/// setup and then sets this to true, so setup runs only on the first frame of a phase.
	/// </summary>
	private bool m_InitPhase  = false;
	private float	m_WaitTimer   = 0.0f;
	private eNextScene  m_NextScene = eNextScene.NULL;

	private bool m_InputEnable = false;

	/// <summary>
	/// Index into the request list in phaseCommunication. It runs from 0 through 7: each completed
	/// request adds one, and reaching 7 ends the request loop.
	/// </summary>
	private int m_LoadDataNum = 0;

	private int m_SelectGroupIndex = 0;
	private int m_SelectCategoryIndex = 0;
	private int m_SelectDetailGachaGroup = 0;
	private int m_GroupNum = 0;
	private int m_GroupButtonMax = 0;
	private int m_GroupButtonNum = 0;
	private bool m_OnWindowCategory = false;

	private bool m_OnWindowTicket = false;

	private string m_WarningMessage = string.Empty;

	private int m_TicketID = 0;

	private bool m_OpenBonusHtml = false;
	
	private const float GATE_ANIME_OPEN_TIME = 0.66f;
	private const float GET_ITEM_APPEAR_TIME = 2.85f;

	private int m_PlayGachaID = 0;
	private int m_PlayGachaPrice = 0;
	private int m_PlayGachaPriceCategory = 0;
	private eCheckPlayGacha m_PlayGachaCheck = eCheckPlayGacha.NULL;

	private int m_GachaBonusUseNJG = 0;
	
	private int m_ItemGetNum = 0;
	// 受取アイテムで表示するものを選択
	private int m_SelectGetItemResultIndex = -1;
	
	private MenuServerDataMan.eItemKind m_ItemKind = MenuServerDataMan.eItemKind.NULL;
	private int m_ItemID = 0;
	private int m_ItemValue = 0;
	private int m_ItemBaseAddCount = 0;
	

	//通信タスク
	private eNetworkTask m_NetworkTask = eNetworkTask.NULL;
	private string	m_MessageText = string.Empty;	//エラー文章
	private bool m_AllGet = false;
	private bool m_AllMax = false;
	 
	private eAnime m_WindowPlayAnime = eAnime.NULL;

	private bool m_YesFlag = false;
	private bool m_InitWindowFadeInFlag = false;

	private const int GACHA_ITEM_LIST_LINE_NUM = 5;
	private const float GACHA_ITEM_LIST_WIDTH = 140.0f;
	private const float GACHA_ITEM_LIST_HEIGHT = 160.0f;

	//エフェクト
	private eEffectTask m_EffectTask = eEffectTask.NULL;
	private bool m_InitEffectTask = false;
	private float m_EffectTime = 0.0f;
	private Animation m_CameraAnimation = null;
	private string m_CameraAnimeNameGacha = string.Empty;

	private int m_Money = 0;
	private int m_Gold = 0;

	private TutorialMan	m_TutorialMan = null;

	private int m_TutorialCount = 0;
	private eTutorialChangeCond	m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;


	//-----------------------------------------------------
	private GachaParam[,] GACHA_PARAM_TABLE = new GachaParam[,]{
			{ new GachaParam(  0, "gacha_moji_01.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam(  0, "gacha_moji_05.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam(  0, "gacha_moji_05.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 11, "gacha_moji_01.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 12, "gacha_moji_15.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 12, "gacha_moji_15.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 13, "gacha_moji_16.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 13, "gacha_moji_16.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 14, "gacha_moji_19.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 14, "gacha_moji_19.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 15, "gacha_moji_20.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 15, "gacha_moji_20.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam(  9, "gacha_moji_17.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 10, "gacha_moji_18.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam(  1, "gacha_moji_06.png") , new GachaParam(  2, "gacha_moji_07.png"), new GachaParam(  3, "gacha_moji_08.png"), new GachaParam(  4, "gacha_moji_09.png"), new GachaParam(  5, "gacha_moji_10.png")},
			{ new GachaParam(  6, "gacha_moji_12.png") , new GachaParam(  7, "gacha_moji_11.png"), new GachaParam(  8, "gacha_moji_13.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam(  9, "gacha_moji_14.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 10, "gacha_moji_04.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 10, "gacha_moji_12.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 10, "gacha_moji_12.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 10, "gacha_moji_04.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
			{ new GachaParam( 10, "gacha_moji_04.png") , new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png"), new GachaParam(  0, "gacha_moji_01.png")},
	};

	/// <summary>
	/// DISABLE_TICKET is a named value of 0, and m_TicketID also starts at 0 in Awake.
	/// </summary>
	private const int DISABLE_TICKET = 0;

	private const int PLAY_ANIME_DISABLE = -2;
	private const int PLAY_ANIME_COMMON = -1;

	private InputSwipe[] m_InputSwipe = null;
	/// <summary>
	/// Scroll offsets. Awake sizes this array to one element.
	/// </summary>
	private float[] m_Scroll = null;

	/// <summary>
	/// Taken from this same GameObject in Awake. phaseCommunication calls SetExec on it without a
	/// null check, so a Waiting component must already be attached before the first Update.
	/// </summary>
	private Waiting m_Waiting = null;

	/// <summary>
	/// Runs once before the first Update and sets the screen to its starting state. The manager
	/// components are added before any request is made, because the first phaseCommunication frame
	/// calls MenuServerDataMan.GetComponent().Request.
	/// </summary>
	void Awake () {
	
		// Adds the global script loader to this object before anything else touches the shared
		// managers.
		this.gameObject.AddComponent< GlobalScriptManLoader >();

		MenuServerDataMan.AddComponent();
		MenuCommon.InitializeScene();
		

		// Sets every phase, selection, purchase, network, effect and tutorial field to its
		// starting value. m_SelectGetItemResultIndex starts at -1, while the other counters and
		// IDs start at 0.
		m_Phase = ePhase.NULL;
		m_NextPhase = ePhase.NULL;
		m_InitPhase  = false;
		m_WaitTimer   = 0.0f;
		m_NextScene = eNextScene.NULL;
		m_InputEnable = false;
		m_LoadDataNum = 0;
		m_SelectGroupIndex = 0;
		m_SelectCategoryIndex = 0;
		m_SelectDetailGachaGroup = 0;
		m_GroupNum = 0;
		m_GroupButtonMax = 0;
		m_GroupButtonNum = 0;
		m_OnWindowCategory = false;
		m_OnWindowTicket = false;
		m_WarningMessage = string.Empty;
		m_TicketID = 0;
		m_OpenBonusHtml = false;
		m_PlayGachaID = 0;
		m_PlayGachaPrice = 0;
		m_PlayGachaPriceCategory = 0;
		m_PlayGachaCheck = eCheckPlayGacha.NULL;
		m_GachaBonusUseNJG = 0;
		m_ItemGetNum = 0;
		m_SelectGetItemResultIndex = -1;
		m_ItemKind = MenuServerDataMan.eItemKind.NULL;
		m_ItemID = 0;
		m_ItemValue = 0;
		m_ItemBaseAddCount = 0;
		m_NetworkTask = eNetworkTask.NULL;
		m_MessageText = string.Empty;
		m_AllGet = false;
		m_AllMax = false;
		m_WindowPlayAnime = eAnime.NULL;
		m_YesFlag = false;
		m_InitWindowFadeInFlag = false;
		m_EffectTask = eEffectTask.NULL;
		m_InitEffectTask = false;
		m_EffectTime = 0.0f;
		m_CameraAnimation = null;
		m_CameraAnimeNameGacha = string.Empty;

		m_Money = 0;
		m_Gold = 0;

		m_TutorialMan = null;
		m_TutorialCount = 0;
		m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;

		// A single-element scroll array whose one entry the loop sets to 0.
		m_Scroll = new float[ 1 ];
		for (int i = 0; i < 1; i++) {

			m_Scroll[ i ] = 0.0f;
		}

		// Creates an empty root-level GameObject named GUI_BG and keeps a reference to it in
		// m_GuiBG.
		m_GuiBG = new GameObject( "GUI_BG" );

		m_Waiting = gameObject.GetComponent< Waiting >();

		// Starts the menu background music and sets it to loop while this screen runs.
		MonoSingleton<GameBgmMan>.instance.Play( GameBgmMan.eBgmNum.MENU_BGM );
		MonoSingleton<GameBgmMan>.instance.SetLoop( true ); 

		// Enters the first phase. m_InitPhase is false here, so the first Update sends the first
		// server request.
		ChangePhase( ePhase.COMMUNICATION, ePhase.NULL );
	}
	
	/// <summary>
	/// Sends each frame to exactly one phase method. A phase with no case, such as ePhase.NULL,
	/// makes the frame do nothing, which is the state before Awake's ChangePhase call.
	/// </summary>
	void Update () {
		
		switch( m_Phase ) {
		case ePhase.COMMUNICATION: 
			phaseCommunication();
			break;
		case ePhase.COMMUNICATION_EVENT: 
			phaseCommunicationEvent();
			break;
		case ePhase.LOAD_DATA: 
			phaseLoadData();
			break;
		case ePhase.INIT_DISP: 
			phaseInitDisp();
			break;
		case ePhase.SELECT_GACHA:
			phaseSelectGacha();
			break;
		case ePhase.CONFIRM_PLAY:
			phaseConfirmPlay();
			break;
		case ePhase.QUESTION_PURCHASE:
			phaseQuestionPurchase();
			break;
		case ePhase.CONFIRM_TICKET:
			phaseQuestionTicket();
			break;
		case ePhase.CONFIRM_BONUS:
			phaseConfirmBonus();
			break;
		case ePhase.MESSAGE:
			phaseMessage();
			break;
		case ePhase.WEB_VIEW:
			phaseWebView();
			break;
		case ePhase.EFFECT_GACHA:
			phaseEffectGacha();
			break;
		case ePhase.PLAY_GACHA_UPDATE:
			phasePlayGachaUpdate();
			break;
		// The tutorial phase runs through this same dispatch, so it advances one step per frame
		// like the other phases.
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

	//通信待ち
	private void phaseCommunication() {

		// First frame: sends the request at index m_LoadDataNum, shows the communication icon and
		// starts the waiting display. Later frames only poll for completion. This keeps exactly
		// one request in flight at a time.
		if( m_InitPhase == false ) {

			 // The order of this list is the order of the requests, because m_LoadDataNum indexes
			 // it directly. It holds seven kinds, which matches the literal 7 tested below, so
			 // adding or removing a kind means changing that limit as well.
			 MenuServerDataMan.eKind[] resList = new MenuServerDataMan.eKind[]
			 { 
				 MenuServerDataMan.eKind.RECEIVE_PERFORMANCE , 
				 MenuServerDataMan.eKind.RECEIVE_VOICE , 
				 MenuServerDataMan.eKind.RECEIVE_HAVE_PERFORMANCE , 
				 MenuServerDataMan.eKind.RECEIVE_HAVE_VOICE,  
				 MenuServerDataMan.eKind.RECEIVE_GACHA,
				 MenuServerDataMan.eKind.RECEIVE_GACHA_ITEM,
				 MenuServerDataMan.eKind.RECEIVE_GACHA_BONUS,
				
				};

			
			//データ取得
			MenuServerDataMan.GetComponent().Request( resList[ m_LoadDataNum ] , 0 , 0 , 0.0f , string.Empty , null , false );
			
			//通信中アイコン
			MonoSingleton<IconMan>.instance.Set( IconMan.eKind.COMMUNICATION , 0.0f , 0.0f );
			// The icon is set and offset to (320, 240) on each of the seven sends, because this
			// block runs again for every request.
			MonoSingleton<IconMan>.instance.SetOffsetPos( IconMan.eKind.COMMUNICATION , new Vector2( 320.0f , 240.0f ) );
			m_Waiting.SetExec( true , false );
			m_InitPhase = true;
		} else {
			// Until the request reports complete, nothing changes and the same request keeps
			// waiting on the following frames.
			if( MenuServerDataMan.GetComponent().IsComplete() == true ) {

				m_LoadDataNum++;

				// Example: after the first request completes, m_LoadDataNum is 1, which is below
				// 7, so m_InitPhase is cleared and the next frame sends RECEIVE_VOICE. After the
				// seventh (RECEIVE_GACHA_BONUS) completes, it is 7 and the else branch runs.
				if( m_LoadDataNum < 7 ) {
					
					m_InitPhase = false;
				} else {

					// A non-null entry for arguments (3, 0) in the received gacha data sends the
					// screen to the extra event texture request. A null entry skips straight to
					// loading.
					MenuServerDataMan.GachaParam gacha_data = MenuServerDataMan.GetComponent().GetGachaDataForIndex( 3 , 0 );

					if( gacha_data != null ) {

						// The communication icon is not reset on this path. It stays visible
						// through phaseCommunicationEvent, which resets it when its own request
						// completes.
						ChangePhase( ePhase.COMMUNICATION_EVENT , ePhase.NULL );
					} else {

						// Hides the communication icon and clears the server manager's continue
						// flag before loading starts. phaseCommunicationEvent does the same on its
						// path.
						MonoSingleton<IconMan>.instance.Reset( IconMan.eKind.COMMUNICATION );
						MenuServerDataMan.GetComponent().ClearContinueFlag();
					
						ChangePhase( ePhase.LOAD_DATA , ePhase.NULL );
					}
						
				}
			}
		}	
	}
	
	/// <summary>
	/// Uses the same send-once-then-poll pattern as phaseCommunication, but for a single event
	/// texture request. It sends only if m_InitPhase is false on entry. phaseCommunication leaves
	/// it true when it switches phases, so the phase change must clear it.
	/// </summary>
	private void phaseCommunicationEvent() {

		if( m_InitPhase == false ) {

			//データ取得
			MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.RECEIVE_GACHA_EVENT_TEXTURE ,
													0 , 
													0 , 
													0.0f , 
													string.Empty , 
													 null , 
													false );
			
			m_InitPhase = true;
		} else {
			// When the request completes, this phase hides the icon left on by phaseCommunication,
			// clears the continue flag and moves to LOAD_DATA. Until then it keeps polling each
			// frame.
			if( MenuServerDataMan.GetComponent().IsComplete() == true ) {

			    MonoSingleton<IconMan>.instance.Reset( IconMan.eKind.COMMUNICATION );
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				ChangePhase( ePhase.LOAD_DATA , ePhase.NULL );
			}
		}	
	}

}
