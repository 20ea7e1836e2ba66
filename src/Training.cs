/*
 * Sets up and runs a training scene as a per-frame phase machine. Awake resets every field,
 * attaches or reuses a persistent main-menu UI object, starts the menu music, builds the owned
 * skill list sorted by computed real power, and then enters the COMMUNICATION phase. Update sends
 * each frame to the handler for m_Phase. The handlers share m_InitPhase: while it is false, a
 * handler does its one-time setup and sets it true. On later frames it polls until the work is
 * done and then calls ChangePhase. The shown path fetches four kinds of server data in turn, waits
 * for the menu UI's own communication to finish, and then moves to LOAD_DATA.
 */
using UnityEngine;

public partial class Training : MonoBehaviour
{
	[SerializeField] private GameObject m_Gui;
	[SerializeField] private GameObject m_Btn;
	[SerializeField] private GameObject m_Ring;
	[SerializeField] private GameObject m_Rope;
	[SerializeField] private TextAsset m_SpriteBGLayout;
	[SerializeField] private TextAsset m_SpriteLayout;
	[SerializeField] private TextAsset m_BtnSpriteLayout;
	[SerializeField] private TextAsset m_IconSpriteLayout;
	[SerializeField] private TextAsset m_ItemWindowSpriteLayout;
	[SerializeField] private TextAsset m_ScrollButtonSpriteLayout;
	[SerializeField] private TextAsset m_NumberItemWindowSpriteLayout;
	[SerializeField] private TextAsset m_MeterItemWindowSpriteLayout;
	[SerializeField] private TextAsset m_IconItemWindowSpriteLayout;
	/// <summary>
	/// The array has one layout slot per NumberBase.eKind value, up to NUM. The size is only the
	/// default, because serialization in the inspector can replace the array with one of another
	/// length.
	/// </summary>
	[SerializeField] private TextAsset[] m_NumberSpriteLayout = new TextAsset[ (int)(NumberBase.eKind.NUM) ];
	[SerializeField] private GameObject m_InterfaceTrainingSkillPrefab;
	[SerializeField] private GameObject m_InterfaceFingerGesturePrefab;
	[SerializeField] private GameObject m_MainMenuInterfacePrefab;
	[SerializeField] private GameObject m_WindowCommonPrefab;
	[SerializeField] private GameObject m_NoticeItemGetPrefab;
	[SerializeField] private GameObject m_TutorialManPrefab;
	private GameObject				m_GuiBG;
	private GameSpriteMan.SpriteInit[]	m_SpriteBGInit;
	private GameSprite2D[]			m_SpriteBG;
	private GameSpriteMan.SpriteInit[]	m_SpriteInit;
	private GameSprite2D[]			m_Sprite;
	private	GameSpriteMan.SpriteInit[]	m_BtnSpriteInit;
	private GameButton[]			m_Button;
	private GameFont[]				m_Text;
	private NumberBase[]			m_Number;
	private IconBase[]				m_Icon;
	private ItemWindowBase[]		m_ItemWindow;
	private ScrollButtonBase[]		m_ScrollButton;
	private InterfaceTrainingSkill[]	m_InterfaceTrainingSkill;
	private Battle_FingerGesture	m_InterfaceFingerGesture;
	private MainMenuInterface		m_MainMenuGUI;
	private WindowCommon			m_WindowMessage;
	private NoticeItemGet			m_NoticeItemGet;
	private GameObject[]			m_PlayerWrestler;
	private WrestlerController[]	m_PlayerController;
	private int						m_PlayAnimID;
	private int						m_PlaySkillAnimID;
	private Animation				m_CameraAnimation;
	private string					m_CameraAnimeName;
	private Animation				m_RopeAnimation;
	private eNextScene				m_NextScene;
	private ePhase					m_Phase;
	private ePhase					m_NextPhase;
	private bool					m_InitPhase;
	private float					m_WaitTimer;
	private bool					m_InputEnable;
	private bool					m_DisableInput;
	private eProcess				m_Process;
	private eProcess				m_NextProcess;
	private bool[]					m_CancelProcessFlag;
	private bool					m_InitProcess;
	private float					m_ProcessTimer;
	private float					m_ProcessTimerOld;
	private int						m_ProcessState;
	private bool					m_ProcessPlayAnimeStart;
	private bool					m_ProcessPlayAnimeEnd;
	private bool					m_ProcessClearDraw;
	private bool					m_DisableInputProcess;
	private bool					m_DisableInputPhase;
	private Rect					m_InitCameraRect;
	private Rect					m_InitCameraRectEff;
	private const float				CAMERA_TARGET_DIST_MAX = 13.0f;
	/// <summary>
	/// These are negative sentinels for m_PlayAnimID and m_PlaySkillAnimID. Awake starts both IDs
	/// at PLAY_ANIME_DISABLE.
	/// </summary>
	private const int				PLAY_ANIME_DISABLE = -2, PLAY_ANIME_COMMON = -1;
	private int						m_LoadDataNum;
	private int						m_SkillMax;
	private int						m_SelectSkillID;
	private bool					m_SelectSkillGrowUpFlag;
	private int 					m_ChangeSkillID;
	/// <summary>
	/// Both the AP cost here and the NJG cost on the next line have field initializers. Awake
	/// assigns the same values again, 1 and 3.
	/// </summary>
	private int						m_TrainingNeedAP = 1;
	private int						m_TrainingNeedNJG = 3;
	private bool					m_YesFlag;
	private int						m_SortSkillType;
	private int						m_SortSkillLevel;
	private int						m_OldSortSkillType;
	private int						m_OldSortSkillLevel;
	private bool[]					m_SortLimitedFlag;
	private bool[]					m_SortLimitedOnTimingFlag;
	private int[]					m_SortLimitedButtonLayout;
	private int						m_TrainerNum;
	/// <summary>
	/// This initializer can use TRAINER_MAX before its declaration because it is a compile-time
	/// constant. Awake still allocates a fresh zeroed array of the same size.
	/// </summary>
	private int[]					m_TrainerList = new int[ (int)(TRAINER_MAX) ];
	private const int				TRAINER_MAX = 3;
	private bool					m_TagFlag;
	private int						m_RefereeVoiceType;
	private MenuServerDataMan.eTrainingMode		m_TrainingMode;
	private eProcess				m_TrainingProcess;
	private int						m_TrainingPlayCount;
	private int						m_TrainingNowPushCount;
	private int						m_TrainingTotalPushCount;
	private int						m_TrainingLevelUpCount;
	private int						m_TrainingNowMotionCount;
	private int						m_TrainingRestTapCount;
	private int						m_TrainingNowTapPoint;
	private int						m_TrainingTotalTapPoint;
	private float					m_GameTime;
	private float					m_OldGameTime;
	private float					m_CheckPushTimer;
	private const float				CHECK_PUSH_TIME = 1.0f;
	private int						m_CheckPushCount;
	private float					m_PlayAnimeSpeed;
	private bool					m_RequestStop;
	private float					m_TimingRingScale;
	private float					m_TimingRingScaleSpeed;
	private bool					m_TimingPush;
	private eTimingResult			m_TimingResult;
	private bool					m_TimingFailedFinish;
	private int						m_TimingNumberAnimation;
	private int						m_CountUpNum;
	private float					m_AddDisciplinePoint;
	private float					m_AddBattleNumTrainingNJG;
	private bool					m_ConfirmRetryTraining;
	private const int				MINI_GAME_TIME = 10;
	private const float				TOUCH_CONV_SPEED_RATE = 3.0f;
	private const float				SPEED_UP_MAX = 0.5f;
	private const float				SPEED_DOWN_MAX = 1.0f;
	private const int				ADD_BONUS_MAX = 50;
	private const int				MINI_GAME_TIMING_TAP = 5;
	private const float				INIT_TIMING_ANIM_SPEED = 0.9f;
	private const float				INIT_TIMING_RING_SPEED = 1.2f;
	private InputSwipe[]			m_InputSwipe;
	/// <summary>
	/// This holds a single scroll value, which Awake also reallocates and zeroes.
	/// </summary>
	private float[]					m_Scroll = new float[ (int)(1) ];
	private	Waiting					m_Waiting;
	private MainMenuInterface.eAction m_RechargeAction;
	private TutorialMan			m_TutorialMan;
	private eTutorial				m_Tutorial;
	private eTutorial				m_TutorialFinish;
	private int						m_TutorialCount;
	private int						m_SetActionPoint;
	private int						m_SetNeckDamage;
	private int						m_SetArmDamage;
	private int						m_SetWaistDamage;
	private int						m_SetLegDamage;
	private int						m_SetHurt;
	private int						m_SetNeckLasting;
	private int						m_SetArmLasting;
	private int						m_SetWaistLasting;
	private int						m_SetLegLasting;
	private int						m_PlayGachaID;

	//----------------------------------------------------------------------------
	/**
	 *	初期化
	 */
	//----------------------------------------------------------------------------
	private void Awake()
	{
		// The loader component is attached first in Awake, before any of the singleton calls
		// below.
		this.gameObject.AddComponent<GlobalScriptManLoader>();

		MenuServerDataMan.AddComponent();
		MenuCommon.InitializeScene();

		m_NoticeItemGet		= null;
		// Neither animation ID refers to an animation yet, so both start at the disable sentinel
		// rather than at 0 or PLAY_ANIME_COMMON.
		m_PlayAnimID		= PLAY_ANIME_DISABLE;
		m_PlaySkillAnimID	= PLAY_ANIME_DISABLE;
		m_CameraAnimation	= null;
		m_CameraAnimeName	= string.Empty;
		m_NextScene			= eNextScene.NULL;
		
		m_Phase				= ePhase.NULL;
		m_NextPhase			= ePhase.NULL;
		m_InitPhase			= false;
		m_WaitTimer			= 0.0f;
		m_InputEnable		= false;
		m_DisableInput		= false;

		m_Process			= eProcess.NULL;
		m_NextProcess		= eProcess.NULL;
		// There is one cancel flag per eProcess value, sized by eProcess.NUM, and all of them
		// start cleared.
		m_CancelProcessFlag = new bool[ (int)(eProcess.NUM) ];
		for( int i = 0; i < (int)(eProcess.NUM); i ++ )
		{
			m_CancelProcessFlag[ i ] = false;
		}
		m_InitProcess		= false;
		m_ProcessTimer		= 0.0f;
		m_ProcessTimerOld	= 0.0f;
		m_ProcessState		= 0;
		m_ProcessPlayAnimeStart	= true;
		m_ProcessPlayAnimeEnd	= true;
		m_ProcessClearDraw	= true;
		m_DisableInputProcess = false;
		m_DisableInputPhase = false;

		m_InitCameraRect		= new Rect( 0.0f, 0.0f, 0.0f, 0.0f );
		m_InitCameraRectEff		= new Rect( 0.0f, 0.0f, 0.0f, 0.0f );

		m_LoadDataNum		= 0;
		m_SkillMax			= 0;
		m_SelectSkillID		= 0;
		m_SelectSkillGrowUpFlag	= false;
		m_ChangeSkillID		= 0;
		m_TrainingNeedAP	= 1;
		m_TrainingNeedNJG	= 3;
		m_YesFlag			= false;
		m_SortSkillType		= 0;
		m_SortSkillLevel	= (int)Status.SKILL_MARK.FREEDOM;
		// The old sort values start at -1, so they differ from the starting current type of 0
		// until they are assigned.
		m_OldSortSkillType	= -1;
		m_OldSortSkillLevel	= -1;

		m_SortLimitedFlag	= new bool[ (int)(InterfaceSkillList.eSortLimitedIndex.NUM) ];
		m_SortLimitedOnTimingFlag	= new bool[ (int)(InterfaceSkillList.eSortLimitedIndex.NUM)];
		m_SortLimitedButtonLayout	= new int[ (int)(InterfaceSkillList.eSortLimitedIndex.NUM) ];
		for( int i = 0; i < (int)(InterfaceSkillList.eSortLimitedIndex.NUM); i ++ )
		{
			m_SortLimitedFlag[ i ] = false;
			m_SortLimitedOnTimingFlag[i] = false;
			// Every limited-sort button starts with the NULL layout, and both of its flags start
			// cleared.
			m_SortLimitedButtonLayout[ i ] = (int)(InterfaceSkillList.eSortLimitedLayout.NULL);
		}
		m_TrainerNum		= 0;
		m_TrainerList		= new int[ (int)(TRAINER_MAX) ];
		for( int i = 0; i < (int)(TRAINER_MAX); i ++ )
		{
			m_TrainerList[ i ] = 0;
		}
		m_TagFlag			= false;
		m_RefereeVoiceType	= 0;
		m_TrainingMode		= MenuServerDataMan.eTrainingMode.NULL;
		m_TrainingKind		= MenuServerDataMan.eTrainingKind.NULL;
		m_TrainingProcess	= eProcess.NULL;
		m_TrainingPlayCount		= 0;
		
		m_TrainingNowPushCount	= 0;
		m_TrainingTotalPushCount	= 0;
		m_TrainingLevelUpCount	= 0;
		m_TrainingNowMotionCount	= 0;
		m_TrainingRestTapCount	= 0;
		m_TrainingNowTapPoint	= 0;
		m_TrainingTotalTapPoint	= 0;
		m_GameTime			= 0.0f;
		m_OldGameTime		= 0.0f;
		m_CheckPushTimer	= 0.0f;
		m_CheckPushCount	= 0;
		m_PlayAnimeSpeed	= 0.0f;
		m_RequestStop		= false;
		m_TimingRingScale	= 0.0f;
		m_TimingRingScaleSpeed	= 0.0f;
		m_TimingPush		= false;
		m_TimingResult		= eTimingResult.NULL;
		m_TimingFailedFinish	= false;
		m_TimingNumberAnimation	= 0;
		m_CountUpNum		= 0;
		m_AddDisciplinePoint	= 0;
		m_AddBattleNumTrainingNJG = 0;
		m_FinishTraining	= false;
		m_LevelUpSkillDisp	= false;
		m_ConfirmRetryTraining	= false;
		m_RetryTraining		= false;
		m_Scroll			= new float[ (int)(1) ];
		for( int i = 0; i < (int)(1); i ++ )
		{
			m_Scroll[ i ] = 0;
		}
		m_RechargeAction = MainMenuInterface.eAction.NULL;
		m_TutorialMan		= null;
		m_Tutorial			= eTutorial.NULL;
		m_TutorialFinish	= eTutorial.NULL;
		m_TutorialCount		= 0;
		m_SetActionPoint	= 0;
		m_SetNeckDamage		= 0;
		m_SetArmDamage		= 0;
		m_SetWaistDamage	= 0;
		m_SetLegDamage		= 0;
		m_SetHurt			= 0;
		m_SetNeckLasting	= 0;
		m_SetArmLasting		= 0;
		m_SetWaistLasting	= 0;
		m_SetLegLasting		= 0;
		m_PlayGachaID	= 0;

		// メニューのUI管理オブジェクトを取得.
		GameObject parenMainMenuUI = GameObject.Find( "PARENT_MAIN_MENU_UI" );
		// The parent is looked up by name and created only when it is missing. DontDestroyOnLoad
		// lets it and its children outlive scene loads, so a later load of this scene can find the
		// cached MAIN_MENU_UI child.
		if( parenMainMenuUI == null )
		{
			parenMainMenuUI = new GameObject( "PARENT_MAIN_MENU_UI" );
			DontDestroyOnLoad( parenMainMenuUI );
		}
		Transform trans = parenMainMenuUI.transform.Find( "MAIN_MENU_UI" );
		// When there is no cached child, the prefab is instantiated and initialized. When the
		// child exists, it gets Reinit with the same four arguments, so both paths leave
		// m_MainMenuGUI set up for the training background.
		if( trans == null )
		{
			GameObject prefab = (GameObject)Instantiate( m_MainMenuInterfacePrefab );
			m_MainMenuGUI = prefab.GetComponent< MainMenuInterface >();
			m_MainMenuGUI.Init(
				MainMenuInterface.eBGType.TRAINING_RANGE,
				GameSpriteMan.eLayer.WINDOW_2,
				GameSpriteMan.eLayer.BACK,			// MEMO : 少し余裕見てる.
				MainMenuInterface.eBackType.BACK
			);
			// The instance must be renamed from the "(Clone)" name that Instantiate gives.
			// Otherwise the transform.Find above would never match it on a later load, and a
			// second copy would be created.
			prefab.transform.name = "MAIN_MENU_UI";
			// The new UI is parented under the persistent object, so it survives the scene change
			// together with it.
			m_MainMenuGUI.transform.parent = parenMainMenuUI.transform;
		}
		else
		{
			// キャッシュしているもののインターフェースのタイプを調べて使用.
			GameObject mainMenuUIObject = trans.gameObject;
			m_MainMenuGUI = mainMenuUIObject.GetComponent< MainMenuInterface >();
			m_MainMenuGUI.Reinit(
				MainMenuInterface.eBGType.TRAINING_RANGE,
				GameSpriteMan.eLayer.WINDOW_2,
				GameSpriteMan.eLayer.BACK,			// MEMO : 少し余裕見てる.
				MainMenuInterface.eBackType.BACK
			);
		}
		
		// メニューの前のシーンがマイルームor技リストならタグ付け.
		if(    s_SourceScene == eNextScene.MAIN_MENU_TAG
				|| s_SourceScene == eNextScene.SKILL_TAG )
		{
			// m_TagFlag stays false for every other source scene.
			m_TagFlag = true;
		}

		MonoSingleton< GameBgmMan >.instance.Play( GameBgmMan.eBgmNum.MENU_BGM );
		MonoSingleton< GameBgmMan >.instance.SetLoop( true );

		// Waiting is read from this same GameObject. phaseCommunication calls SetExec on it, so
		// the component must be present.
		m_Waiting = this.gameObject.GetComponent< Waiting >();
		
		// ユーザーが保有する技リストを作成.
		MonoSingleton< SkillInfo >.instance.ListSort( SkillInfo.eSortType.ALL, true );
		
		// ユーザーが保有する技の実効パワーを算出.
		SetSkillRealPower();
		
		// ソートは実効パワー降順.
		MonoSingleton< SkillInfo >.instance.ListSort( SkillInfo.eSortType.REAL_POWER, true );

		// GUI_BG is created without a parent, so it belongs to this scene and is not kept across
		// loads.
		m_GuiBG					= new GameObject( "GUI_BG" );

		// COMMUNICATION becomes the phase only after the skill list has been sorted by ALL, given
		// real powers, and re-sorted by REAL_POWER. The REAL_POWER sort needs the values that
		// SetSkillRealPower computes first.
		ChangePhase( ePhase.COMMUNICATION, ePhase.NULL );
	}

	//----------------------------------------------------------------------------
	/**
	 *	更新
	 */
	//----------------------------------------------------------------------------
	private void Update()
	{
		// A phase without a case here, such as NULL, does nothing that frame.
		switch( m_Phase )
		{
		case ePhase.COMMUNICATION:					phaseCommunication();	break;
		case ePhase.MAIN_MENU_UPDATE:				phaseMainMenuUpdate();	break;
		case ePhase.LOAD_DATA:						phaseLoadData();		break;
		case ePhase.INIT_DISP:						phaseInitDisp();		break;
		case ePhase.MAIN:							phaseMain();			break;
		case ePhase.SELECT_RECHARGE:				phaseSelectRecharge();	break;
		case ePhase.SELECT_PURCHASE:				phaseSelectPurchase();	break;
		case ePhase.MESSAGE:						phaseMessage();			break;
		case ePhase.COMMUNICATION_TRAINING_SKILL:			phaseCommunicationTrainingSkill();				break;
		case ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST:	phaseCommunicationUpdateUserDataLast();			break;
		case ePhase.COMMUNICATION_UPDATE_USER_DATA_TUTORIAL:phaseCommunicationUpdateUserDataTutorial();		break;
		case ePhase.COMMUNICATION_UPDATE_USER_DATA:			phaseCommunicationUpdateUserData();		break;
		case ePhase.COMMUNICATION_PLAY_GACHA_TUTORIAL:		phaseCommunicationPlayGachaTutorial();			break;
		case ePhase.TUTORIAL:						phaseTutorial();		break;
		case ePhase.FADE_IN:						phaseFadeIn();			break;
		case ePhase.FADE_OUT:						phaseFadeOut();			break;
		case ePhase.WAIT:							phaseWait();			break;
		case ePhase.NEXT_LEVEL:						phaseNextLevel();		break;

		}
	}
	
	//----------------------------------------------------------------------------
	/**
	 *	フェーズ遷移：通信.
	 */
	//----------------------------------------------------------------------------
	private void phaseCommunication()
	{
		// The setup branch sends one request, for the data kind at index m_LoadDataNum, and then
		// waits on later frames for IsComplete.
		if( m_InitPhase == false ){
			// The order of this array sets the order of the requests: owned skills first, then
			// technic enhance points, trainers and trainer training.
			MenuServerDataMan.eKind[] dataList = new MenuServerDataMan.eKind[]{
				MenuServerDataMan.eKind.RECEIVE_HAVE_SKILL,
				MenuServerDataMan.eKind.RECEIVE_TECHNIC_ADD_ENHANCE_POINTS,
				MenuServerDataMan.eKind.RECEIVE_TRAINER, 
				MenuServerDataMan.eKind.RECEIVE_TRAINER_TRAINING,
				};
			MenuServerDataMan.GetComponent().Request( dataList[ m_LoadDataNum ], 0, 0, 0.0f, "", null );

			// 通信Icon.
			MonoSingleton< IconMan >.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );
			// The communication icon is offset to (320, 240).
			MonoSingleton< IconMan >.instance.SetOffsetPos( IconMan.eKind.COMMUNICATION, new Vector2( 320.0f, 240.0f ) );

			// ウェイト開始.
			m_Waiting.SetExec( true );
			
			// Setting the flag stops the request from being sent again while the previous one is
			// still in progress.
			m_InitPhase = true;
		}
		else if( MenuServerDataMan.GetComponent().IsComplete() == true )
		{
			// num has to equal the length of dataList. For example, after the third completion
			// m_LoadDataNum becomes 3, which is less than 4, so m_InitPhase is cleared and the
			// next frame requests RECEIVE_TRAINER_TRAINING. After the fourth completion it becomes
			// 4, and the phase moves on.
			int num = 4;
			if( (++ m_LoadDataNum) < num )
			{
				// Clearing the flag sends the next frame back into the setup branch, which issues
				// the next request.
				m_InitPhase = false;
			}
			else
			{
				// The continue flag is cleared only once, after all four requests have completed.
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				ChangePhase( ePhase.MAIN_MENU_UPDATE, ePhase.NULL );
			}
		}
	}
	
	//----------------------------------------------------------------------------
	/**
	 *	フェーズ遷移：メニューの更新.
	 */
	//----------------------------------------------------------------------------
	private void phaseMainMenuUpdate()
	{
		// SetEnableCommunicationMainMenu is called again on every frame until the menu reports
		// that its communication is active. Each early return leaves m_InitPhase false, so the
		// call is retried on the next frame.
		if( m_InitPhase == false )
		{
			//コミュニケーションIconを表示状態にする
			m_MainMenuGUI.SetEnableCommunicationMainMenu( true, true );

			if( m_MainMenuGUI.IsCommunicationMainMenu() == false )
			{
				return;
			}

			// 通信Icon.
			MonoSingleton< IconMan >.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );

			m_InitPhase = true;
		}
		else if( m_MainMenuGUI.IsCommunicationMainMenu() == false )
		{
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			// This Reset takes down the communication icon that the Set calls in this phase and in
			// phaseCommunication turned on.
			MonoSingleton< IconMan >.instance.Reset( IconMan.eKind.COMMUNICATION );
			ChangePhase( ePhase.LOAD_DATA, ePhase.NULL );
		}
	}
}
