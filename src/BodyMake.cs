/*
 * Runs the body-edit menu scene as a per-frame phase machine: Awake prepares the shared main-menu
 * UI and starts at COMMUNICATION, and Update sends each frame to the method for m_Phase. Data
 * moves from five server fetches, through building sprites, buttons, text, input and the two
 * wrestler models, into a MAIN loop. There the TabBodyEdit tab reports selections, which are
 * applied to the player (look parts) and partner (parameter parts) models and to UserData. On
 * leaving, the current parts JSON is compared with a snapshot taken in phaseInitDisp, and if it
 * differs a confirmation window decides whether to upload, discard or keep editing. Exits end with
 * a user-data upload, a fade-out and phaseNextLevel, which saves, resets the 3D scene and loads
 * the scene chosen from m_NextScene and s_SourceScene; phases share m_InitPhase, which ChangePhase
 * clears so each phase runs its setup half until that half sets it.
 */
using UnityEngine;

public class BodyMake : MonoBehaviour
{
	/// <summary>
	/// m_Gui parents the plate sprites and text created in phaseLoadData; m_Btn parents the buttons
	/// until they are moved under the message window's root.
	/// </summary>
	[SerializeField]
	private GameObject	m_Gui;
	[SerializeField]
	private GameObject	m_Btn;
	/// <summary>
	/// Layout read by CreateSpriteInitArray with eLayout.MAX entries; the first eSprite.MAX of them
	/// become m_Sprite, created in index order.
	/// </summary>
	[SerializeField]
	private TextAsset	m_SpriteLayout;
	/// <summary>
	/// Must hold two consecutive sprite entries per eButton value, ten in all, because
	/// phaseLoadData hands each button ButtonSpriteNum+1 = 2 entries starting at a running offset.
	/// </summary>
	[SerializeField]
	private TextAsset	m_BtnSpriteLayout;

	/// <summary>
	/// Instantiated only when no MAIN_MENU_UI child exists yet under the persistent
	/// PARENT_MAIN_MENU_UI object; otherwise the existing one is reinitialised.
	/// </summary>
	[SerializeField]
	private GameObject	m_MainMenuInterfacePrefab;
	[SerializeField]
	private GameObject	m_TabBodyEditPrefab;
	[SerializeField]
	private GameObject	m_WindowCommonPrefab;
	[SerializeField]
	private GameObject	m_WindowCamera3Prefab;
	[SerializeField]
	private GameObject	m_WindowCamera4Prefab;


	/// <summary>
	/// Order must match the request array in phaseCommunication: m_LoadDataNum walks 0..4, and
	/// reaching MAX (5) ends the fetch loop.
	/// </summary>
	private enum eLoadKind
	{
		PERFORMANCE = 0,
		VOICE,
		HAVE_PERFORMANCE,
		HAVE_VOICE,
		SHOP_ITEM,
		MAX,

		NULL = -1,
	}


	/// <summary>
	/// Update dispatches on this value; ChangePhase sets the current one together with the
	/// follow-up phase that FADE_IN, FADE_OUT and WAIT move to.
	/// </summary>
	private enum ePhase
	{
		COMMUNICATION = 0,
		LOAD_DATA,
		INIT_DISP,
		MAIN,
		ZOOM_CAMERA_SELECT_POINT,
		CONFIRM_CHANGE,
		SELECT_RECHARGE,
		COMMUNICATION_BUY_SHOP_ITEM,
		COMMUNICATION_SELECT_NEW_PARTS,
		COMMUNICATION_UPDATE_WRESTLER_DATA,
		COMMUNICATION_UPDATE_WRESTLER_PARAM,
		COMMUNICATION_UPDATE_USER_DATA_LAST,
		TUTORIAL,
		FADE_IN,
		FADE_OUT,
		WAIT,
		NEXT_LEVEL,
		MAX,

		NULL = -1,
	}


	/// <summary>
	/// Destinations for phaseNextLevel. As m_NextScene only MAIN_MENU and PURCHASE select their own
	/// branch; the other values matter as s_SourceScene, where they pick the scene to return to.
	/// </summary>
	public enum eNextScene
	{
		MAIN_MENU = 0,
		MAIN_MENU_TAG,
		PURCHASE,
		MAP,
		MAP_TAG,
		ONLINE,
		ONLINE_TAG,
		REGULATION,
		REGULATION_TAG,
		RAID,
		RAID_TAG,
		G1,
		STAR,
		STAR_TAG,
		ELLALIO_STAGE,
		MAX,

		NULL = -1,
	}


	/// <summary>
	/// Static, so it survives scene loads; phaseNextLevel reads it to choose the return scene and
	/// resets it to MAIN_MENU when a regulation-style map has no battle data.
	/// </summary>
	public static eNextScene s_SourceScene = eNextScene.MAIN_MENU;


	private enum eSprite
	{
		PLATE_BODY_MAKE = 0,
		PLATE_TITLE_EDIT,

		MAX,
	}


	private enum eButton
	{
		CHANGE_NO = 0,
		CHANGE_2_NO,
		CHANGE_YES,
		CHANGE_2_YES,
		CHANGE_CANCEL,

		MAX,
	}


	private enum eText
	{
		MESSAGE = 0,

		MAX,
	}


	private enum eSwipe
	{
		ROTATE_PLAYER = 0,

		MAX,

		NULL = -1,
	}


	/// <summary>
	/// START and PLATE_BODY_MAKE share value 0, so MAX is 2, the count passed to
	/// CreateSpriteInitArray.
	/// </summary>
	private enum eLayout
	{
		START = 0,

		PLATE_BODY_MAKE = 0,
		PLATE_TITLE_EDIT,

		MAX,
	}


	/// <summary>
	/// Pending tutorial trigger: the phase that sees the matching selection resets it to NULL and
	/// enters TUTORIAL.
	/// </summary>
	private enum eTutorialChangeCond
	{
		SELECT_POINT_HEAD = 0,
		SELECT_POINT_UPPER,
		SELECT_POINT_LOWER,
		SELECT_POINT_SKIN_COLOR,
		SELECT_PARTS,
		MAX,

		NULL = -1,
	}


	/// <summary>
	/// MAX and MIN positions are the player's local position at pinch 0 and pinch 100; their Y
	/// values are equal, so only X and Z move with the pinch.
	/// </summary>
	private const float	MAX_PLAYER_POS_X		= -1.0f;
	private const float	MAX_PLAYER_POS_Y		= -1.15f;
	private const float	MAX_PLAYER_POS_Z		= 3.8f;

	private const float	MIN_PLAYER_POS_RATE		= 0.3f;
	private const float	MIN_PLAYER_POS_X		= -0.3f;
	private const float	MIN_PLAYER_POS_Y		= -1.15f;
	private const float	MIN_PLAYER_POS_Z		= 1.14f;

	/// <summary>
	/// Each DIF constant is MAX minus MIN (for example -1.0 - -0.3 = -0.7 and 3.8 - 1.14 = 2.66),
	/// so MIN + DIF*rate spans MIN at rate 0 to MAX at rate 1.
	/// </summary>
	private const float	DIF_PLAYER_POS_X		= -0.7f;
	private const float	DIF_PLAYER_POS_Y		= 0.0f;
	private const float	DIF_PLAYER_POS_Z		= 2.66f;

	/// <summary>
	/// Matches the rotation UpdatePlayerModel derives from a horizontal scroll of 390: 360 - 390/2
	/// = 165.
	/// </summary>
	private const float	INIT_PLAYER_ROT_Y		= 165f;
	private const float	PLAYER_ROTATE_RATE		= 2.0f;

	private const float	CAMERA_Y_INIT_RATE		= 0.6f;
	/// <summary>
	/// CAMERA_Y_MAX is the camera Y with the vertical scroll at CAMERA_MOVE_Y_SCREEN;
	/// CAMERA_MOVE_Y_MAX is the extra offset reached at scroll 0, giving a camera range from 0.3
	/// down to -0.7.
	/// </summary>
	private const float	CAMERA_Y_MAX			= 0.3f;

	private const float	CAMERA_MOVE_Y_MAX		= -1f;
	private const float	CAMERA_MOVE_Y_SCREEN	= 200f;

	/// <summary>
	/// Pinch range and start value for m_InputPinch; 40 gives rate 1 - 40/100 = 0.6, placing the
	/// player at x = -0.3 + -0.7*0.6 = -0.72 and z = 1.14 + 2.66*0.6 = 2.736.
	/// </summary>
	private const float	PINCH_MIN				= 0f;
	private const float	PINCH_MAX				= 100f;
	private const float	PINCH_INIT				= 40f;
	private const float	PINCH_RATE				= 0.3f;

	/// <summary>
	/// Seconds for the eased camera and pinch move in phaseZoomCameraSelectPoint.
	/// </summary>
	private const float	CAMERA_ZOOM_TIME		= 0.2f;

	private GameSpriteMan.SpriteInit[]	m_SpriteInit;
	private GameSprite2D[]				m_Sprite;

	private GameSpriteMan.SpriteInit[]	m_BtnSpriteInit;
	private GameButton[]				m_Button;

	private GameFont[]	m_Text;

	private MainMenuInterface	m_MainMenuGUI;
	private TabStatusView		m_TabStatusView;
	private TabBodyEdit			m_TabBodyEdit;

	private WindowCommon	m_WindowMessage;

	/// <summary>
	/// The player model shows the look parts and the partner is loaded from the parameter save
	/// data; the positioning code pushes one of the two 10 units back along Z so they never share
	/// the display spot.
	/// </summary>
	private GameObject			m_PlayerWrestler;
	private WrestlerController	m_PlayerController;
	private GameObject			m_EnemyWrestler;
	private WrestlerController	m_EnemyController;

	/// <summary>
	/// Snapshot taken in phaseInitDisp; compared with the current data to detect unsaved edits, and
	/// restored when the user declines to save.
	/// </summary>
	private string	m_InitPartsJson;
	private string	m_InitPartsParamJson;
	private int[]	m_InitPartsCursor;
	private int[]	m_InitPartsParamCursor;

	/// <summary>
	/// Last look JSON written by ChangePlayerParts.
	/// </summary>
	private string	m_LastPartsJson;

	private eNextScene	m_NextScene;


	/// <summary>
	/// m_InitPhase false means the current phase still has to run its setup half; ChangePhase
	/// clears it on every phase change.
	/// </summary>
	private ePhase	m_Phase;
	private ePhase	m_NextPhase;
	private bool	m_InitPhase;


	/// <summary>
	/// Seconds left in the WAIT phase before it moves to m_NextPhase.
	/// </summary>
	private float	m_WaitTimer;
	/// <summary>
	/// Input is passed as a flag down a chain of handlers, each clearing it when it uses the touch
	/// so later handlers in the same frame ignore it.
	/// </summary>
	private bool	m_InputEnable;

	/// <summary>
	/// Set at the end of phaseMain from the tab's m_DisableParentInput; when true,
	/// UpdateInputCommon skips main-menu input on the next frame.
	/// </summary>
	private bool	m_DisableInput;
	

	private int	m_LoadDataNum;

	/// <summary>
	/// Index 0..4 into the zoom tables of phaseZoomCameraSelectPoint; -1 until a point is selected.
	/// </summary>
	private int	m_SelectPointID;


	/// <summary>
	/// Item sent with TRANSMIT_BUY_SHOP_ITEM and parts id sent with TRANSMIT_SELECT_NEW_PARTS.
	/// </summary>
	private int	m_ShopItemID;
	private int	m_SelectItemID;

	/// <summary>
	/// When true, the confirmation window uses the two-button layout without cancel; only the
	/// PLAY_PURCHASE path sets it.
	/// </summary>
	private bool	m_ChangeQuestion2Flag;

	/// <summary>
	/// Result of the confirmation window; both stay false after choosing no.
	/// </summary>
	private bool	m_ChangeYesFlag;
	private bool	m_ChangeCancelFlag;

	/// <summary>
	/// Scene passed to TransNextScene once the final user-data upload completes.
	/// </summary>
	private eNextScene	m_RequestNextScene;


	/// <summary>
	/// Which recovery action failed, so phaseSelectRecharge can restart it after a recharge.
	/// </summary>
	private MainMenuInterface.eAction	m_RechargeAction;


	/// <summary>
	/// Start and target values captured when a zoom begins and interpolated until m_ZoomTime
	/// reaches CAMERA_ZOOM_TIME.
	/// </summary>
	private float	m_ZoomTime;
	private float	m_SrcCameraPosY;
	private float	m_DestCameraPosY;
	

	private float	m_SrcPinch;
	private float	m_DestPinch;


	private InputSwipe[]	m_InputSwipe;
	private InputPinch	m_InputPinch;


	private float[]	m_Scroll;


	/// <summary>
	/// X and Z follow the pinch; Y stays at MIN_PLAYER_POS_Y.
	/// </summary>
	private Vector3	m_PlayerLocalPosition;

	private eTutorialChangeCond	m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;
	/// <summary>
	/// While true, UpdateInputCommon ignores the main menu entirely.
	/// </summary>
	private bool	m_TutorialPlay;

	/// <summary>
	/// Runs before any Update, so every field is reset here and the phase machine starts at
	/// COMMUNICATION.
	/// </summary>
	void Awake()
	{
		// Adds the global and server-data managers the later phases rely on; each communication
		// phase reaches the server through MenuServerDataMan.GetComponent.
		gameObject.AddComponent<GlobalScriptManLoader> ();
		MenuServerDataMan.AddComponent();
		MenuCommon.InitializeScene();
		
		MonoSingleton<UserData>.instance.GameMatchMode = UserData.eMatch.SINGLE;

		m_InitPartsJson	= string.Empty;
		m_InitPartsParamJson	= string.Empty;
		// One icon id per edit-parts category, filled in phaseInitDisp and written back when
		// changes are discarded.
		m_InitPartsCursor	= new int[(int)BattleConst.eEditPartsCategory.MAX];
		m_InitPartsParamCursor	= new int[(int)BattleConst.eEditPartsCategory.MAX];
		for( int i=0; i<(int)BattleConst.eEditPartsCategory.MAX; i++ )
		{
			m_InitPartsCursor[i] = 0;
			m_InitPartsParamCursor[i] = 0;
		}
		m_LastPartsJson	= string.Empty;

		m_NextScene		= eNextScene.NULL;

		m_Phase			= ePhase.NULL;
		m_NextPhase		= ePhase.NULL;
		m_InitPhase		= false;

		m_WaitTimer		= 0;
		m_InputEnable	= false;

		m_DisableInput	= false;

		m_LoadDataNum	= 0;

		m_SelectPointID	= -1;

		m_ShopItemID		= 0;
		m_SelectItemID		= 0;

		m_ChangeQuestion2Flag	= false;

		m_ChangeYesFlag		= false;
		m_ChangeCancelFlag	= false;

		m_RequestNextScene	= eNextScene.NULL;

		m_ZoomTime			= 0;
		m_SrcCameraPosY		= 0;
		m_DestCameraPosY	= 0;

		m_SrcPinch	= 0;
		m_DestPinch	= 0;

		m_RechargeAction	= MainMenuInterface.eAction.NULL;

		m_Scroll	= new float[(int)eSwipe.MAX];
		for( int i=0; i<(int)eSwipe.MAX; i++ )
		{
			m_Scroll[i]	= 0;
		}

		m_PlayerLocalPosition	= Vector3.zero;

		m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;
		m_TutorialPlay		= false;


		// The parent is kept across scene loads, so a main-menu UI made by an earlier scene is
		// found as its MAIN_MENU_UI child and reinitialised instead of being created twice.
		GameObject	menuGO = GameObject.Find("PARENT_MAIN_MENU_UI");
		if( menuGO == null )
		{
			menuGO	= new GameObject("PARENT_MAIN_MENU_UI");
			DontDestroyOnLoad(menuGO);
		}
		Transform	menuTransform = menuGO.transform.Find("MAIN_MENU_UI");
		if( menuTransform == null )
		{
			GameObject	mainMenuInterfaceGO	= Instantiate<GameObject>(m_MainMenuInterfacePrefab);
			m_MainMenuGUI	= mainMenuInterfaceGO.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Init(
				MainMenuInterface.eBGType.NORMAL,
				GameSpriteMan.eLayer.WINDOW_4, GameSpriteMan.eLayer.BACK,
				MainMenuInterface.eBackType.BACK);
			// Renamed so the Find above locates it when a later scene starts.
			mainMenuInterfaceGO.transform.name = "MAIN_MENU_UI";
			m_MainMenuGUI.transform.parent = menuGO.transform;
		}
		else
		{
			var	menuGO2 = menuTransform.gameObject;
			m_MainMenuGUI = menuGO2.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Reinit(
				MainMenuInterface.eBGType.NORMAL,
				GameSpriteMan.eLayer.WINDOW_4, GameSpriteMan.eLayer.BACK,
				MainMenuInterface.eBackType.BACK);
		}


		MonoSingleton<GameBgmMan>.instance.Play(GameBgmMan.eBgmNum.MENU_BGM);
		MonoSingleton<GameBgmMan>.instance.SetLoop(true);
		
		// Starts the five sequential server fetches.
		ChangePhase(ePhase.COMMUNICATION);
	}


	/// <summary>
	/// One phase method runs per frame; a phase change made inside it takes effect on the next
	/// frame.
	/// </summary>
	void Update()
	{
		switch( m_Phase )
		{
		case ePhase.COMMUNICATION:						phaseCommunication();						break;
		case ePhase.LOAD_DATA:							phaseLoadData();							break;
		case ePhase.INIT_DISP:							phaseInitDisp();							break;
		case ePhase.MAIN:								phaseMain();								break;
		case ePhase.ZOOM_CAMERA_SELECT_POINT:			phaseZoomCameraSelectPoint();				break;
		case ePhase.CONFIRM_CHANGE:						phaseConfirmChange();						break;
		case ePhase.SELECT_RECHARGE:					phaseSelectRecharge();						break;
		case ePhase.COMMUNICATION_BUY_SHOP_ITEM:		phaseCommunicationBuyShopItem();			break;
		case ePhase.COMMUNICATION_SELECT_NEW_PARTS:		phaseCommunicationSelectNewParts();			break;
		case ePhase.COMMUNICATION_UPDATE_WRESTLER_DATA:	phaseCommunicationUpdateWrestlerData();		break;
		case ePhase.COMMUNICATION_UPDATE_WRESTLER_PARAM:phaseCommunicationUpdateWrestlerParam();	break;
		case ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST:phaseCommunicationUpdateUserDataLast();		break;
		case ePhase.FADE_IN:							phaseFadeIn();								break;
		case ePhase.FADE_OUT:							phaseFadeOut();								break;
		case ePhase.WAIT:								phaseWait();								break;
		case ePhase.NEXT_LEVEL:							phaseNextLevel();							break;
		}
	}


	/// <summary>
	/// Sends one fetch per setup half and, once it completes, clears m_InitPhase so the next frame
	/// sends the next kind; with MAX = 5 the fifth completion moves on to LOAD_DATA.
	/// </summary>
	void phaseCommunication()
	{
		if( !m_InitPhase )
		{
			MenuServerDataMan.eKind[] kind =
			{
				MenuServerDataMan.eKind.RECEIVE_PERFORMANCE,
				MenuServerDataMan.eKind.RECEIVE_VOICE,
				MenuServerDataMan.eKind.RECEIVE_HAVE_PERFORMANCE,
				MenuServerDataMan.eKind.RECEIVE_HAVE_VOICE,
				MenuServerDataMan.eKind.RECEIVE_SHOP_ITEM_BODY_MAKE,
			};
			// kind[m_LoadDataNum] stays in range only while m_LoadDataNum is below 5, which the
			// check in the polling half keeps.
			MenuServerDataMan.GetComponent().Request(kind[m_LoadDataNum], 0, 0, 0, string.Empty, null, false);

			MonoSingleton<IconMan>.instance.Set(IconMan.eKind.COMMUNICATION, 0, 0);

			m_InitPhase = true;
		}
		else
		{
			if( MenuServerDataMan.GetComponent().IsComplete() )
			{
				m_LoadDataNum++;
				// Example: when the fetch of kind 4 completes the counter becomes 5, which is not
				// below MAX, so the icon is reset and loading continues.
				if( m_LoadDataNum < (int)eLoadKind.MAX )
				{
					m_InitPhase = false;
				}
				else
				{
					MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);
					MenuServerDataMan.GetComponent().ClearContinueFlag();
					ChangePhase(ePhase.LOAD_DATA);
				}
			}
		}
	}


	/// <summary>
	/// Runs in a single frame: builds the 2D sprites, dialog buttons, message text, swipe and pinch
	/// input, finds or creates the two wrestlers, creates the tab and message window, then waits
	/// 0.1 s before INIT_DISP.
	/// </summary>
	void phaseLoadData()
	{
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for( int i=0; i<(int)eSprite.MAX; i++ )
		{
			int	no = i;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[no], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
		}
		// Only the title-edit plate stays visible.
		m_Sprite[(int)eSprite.PLATE_BODY_MAKE].SetVisible(false);

		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout);
		int[]	ButtonSpriteNum =
		{
			1,	// CHANGE_NO
			1,	// CHANGE_2_NO
			1,	// CHANGE_YES
			1,	// CHANGE_2_YES
			1,	// CHANGE_CANCEL
		};
		// spriteNo advances by 2 per button, so the buttons start at entries 0, 2, 4, 6 and 8.
		int	spriteNo = 0;
		m_Button = new GameButton[(int)eButton.MAX];
		for( int i=0; i<(int)eButton.MAX; i++ )
		{
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(
				ref m_BtnSpriteInit, ( ButtonSpriteNum[i] + 1 ), spriteNo, m_Btn.transform );
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
			spriteNo += ButtonSpriteNum[i] + 1;
		}

		m_Text = new GameFont[(int)eText.MAX];
		Vector3[]	TextPosInitArray =
		{
			new Vector3( 480, 320, 5),	// MESSAGE
		};
		for( int i=0; i<(int)eText.MAX; i++ )
		{
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, TextPosInitArray[i].x, TextPosInitArray[i].y, string.Empty);
			m_Text[i].SetSize(CAMERA_Y_INIT_RATE);
			m_Text[i].SetVisible(true);
			m_Text[i].gameObject.layer	= 22;
			m_Text[i].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[i].transform.parent	= m_Gui.transform;
			m_Text[i].transform.localScale	= Vector3.one;
			MenuCommon.SetGameObjectPosZ(m_Text[i].transform, TextPosInitArray[i].z);
		}


		m_InputSwipe	= new InputSwipe[(int)eSwipe.MAX];
		Rect	EnableArea = new Rect( 0, 0, 576, 640 );
		// The loop covers only ROTATE_PLAYER; the swipe reacts inside a 576 by 640 area.
		for( eSwipe ic = 0; ic <= eSwipe.ROTATE_PLAYER; ic++ )
		{
			m_InputSwipe[(int)ic] = new InputSwipe();
			m_InputSwipe[(int)ic].SetSwipeParamSlideOnly();
			m_InputSwipe[(int)ic].SetScrollLoop(true);
			m_InputSwipe[(int)ic].SetEnableArea(EnableArea);

			// Horizontal scroll is set up with 0, 720 and 390; after UpdatePlayerModel halves it,
			// 720 units make a full 360 degree turn and 390 gives 360 - 195 = 165, the same as
			// INIT_PLAYER_ROT_Y.
			m_InputSwipe[(int)ic].Initialize( 0, 360*2, 360+30, 0 );
			// Vertical values 0, 200 and 120 feed the camera height; a scroll of 120 gives camera
			// Y -0.1 in UpdatePlayerModel.
			m_InputSwipe[(int)ic].InitializeVertical( 0, CAMERA_MOVE_Y_SCREEN, CAMERA_MOVE_Y_SCREEN*0.6f, 0 );
		}


		m_InputPinch	= new InputPinch();
		m_InputPinch.Initialize( PINCH_MIN, PINCH_MAX, PINCH_INIT, PINCH_RATE, 0 );
		// Updated once with input off before phaseInitDisp reads GetPinch.
		m_InputPinch.Update(false);


		{
			// The player wrestler must already exist in the scene, since GetComponent is called on
			// the Find result directly.
			m_PlayerWrestler	= GameObject.Find("PlayerWrestler");
			m_PlayerController	= m_PlayerWrestler.GetComponent<WrestlerController>();
			
			m_EnemyWrestler		= GameObject.Find("PartnerWrestler");
			// The partner reloads the parameter parts save data whether it was found or newly
			// created.
			var dollStr			= MonoSingleton<UserData>.instance.GetEditPartsParamSaveData();
			if( m_EnemyWrestler == null )
			{
				m_EnemyWrestler = new GameObject("PartnerWrestler");

				m_EnemyController = m_EnemyWrestler.AddComponent<WrestlerController>();
				m_EnemyController.SetEditPartsSaveData(dollStr, MonoSingleton<UserData>.instance.ShapeName);

				// A new partner is placed under GlobalGameMan, so that object must be in the
				// scene.
				m_EnemyWrestler.transform.parent	= GameObject.Find("GlobalGameMan").transform;
			}else{
				m_EnemyController	= m_EnemyWrestler.GetComponent<WrestlerController>();
				m_EnemyController.SetEditPartsSaveData(dollStr, MonoSingleton<UserData>.instance.ShapeName);
			}
			
			// Parked at the hide position until phaseInitDisp places it.
			m_EnemyWrestler.transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
			m_EnemyWrestler.transform.localRotation	= Quaternion.Euler(0, 0, 0);
			m_EnemyController.SetDisableUpdateUserData( true );
		}

		GameObject	tabGO = Instantiate<GameObject>(m_TabBodyEditPrefab);
		m_TabBodyEdit = tabGO.GetComponent<TabBodyEdit>();
		m_TabBodyEdit.Init();

		AnimationClip	animationClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip	animationClipOut = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");

		GameObject	windowGO = Instantiate<GameObject>(m_WindowCommonPrefab);
		m_WindowMessage = windowGO.GetComponent<WindowCommon>();
		m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_4, false, animationClip, animationClipOut);

		Camera	camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
		camera.gameObject.transform.position = Vector3.zero;
		camera.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);

		var homeRankingWindow = Instantiate<GameObject>(m_WindowCamera3Prefab);
		homeRankingWindow.transform.parent = null;

		var homeNewsWindow = Instantiate<GameObject>(m_WindowCamera4Prefab);
		homeNewsWindow.transform.parent = null;

		// Buttons and message text are reparented under the window root so they move with the
		// window, and put on the FONT layer together with it.
		Transform	rootTransform = m_WindowMessage.GetRootTransform();
		m_Button[(int)eButton.CHANGE_NO].transform.parent		= rootTransform;
		m_Button[(int)eButton.CHANGE_2_NO].transform.parent		= rootTransform;
		m_Button[(int)eButton.CHANGE_YES].transform.parent		= rootTransform;
		m_Button[(int)eButton.CHANGE_2_YES].transform.parent	= rootTransform;
		m_Button[(int)eButton.CHANGE_CANCEL].transform.parent	= rootTransform;
		m_Text[(int)eText.MESSAGE].transform.parent				= rootTransform;

		m_Button[(int)eButton.CHANGE_NO].SetLayer(GameSpriteMan.eLayer.FONT);
		m_Button[(int)eButton.CHANGE_2_NO].SetLayer(GameSpriteMan.eLayer.FONT);
		m_Button[(int)eButton.CHANGE_YES].SetLayer(GameSpriteMan.eLayer.FONT);
		m_Button[(int)eButton.CHANGE_2_YES].SetLayer(GameSpriteMan.eLayer.FONT);
		m_Button[(int)eButton.CHANGE_CANCEL].SetLayer(GameSpriteMan.eLayer.FONT);

		m_WindowMessage.SetLayer(GameSpriteMan.eLayer.FONT);

		// m_WaitTimer is set after ChangePhase, which does not touch it, and phaseWait reads it
		// from the next frame on.
		ChangePhase(ePhase.WAIT, ePhase.INIT_DISP);
		m_WaitTimer		= 0.1f;
	}


	/// <summary>
	/// Places the models from the current pinch, snapshots the starting look and parameter data for
	/// later change checks, starts idle animations and resets the UI, then fades in to MAIN.
	/// </summary>
	void phaseInitDisp()
	{
		m_PlayerLocalPosition	= new Vector3(MIN_PLAYER_POS_X, MIN_PLAYER_POS_Y, MIN_PLAYER_POS_Z);
		m_PlayerWrestler.transform.localPosition	= m_PlayerLocalPosition;
		m_PlayerWrestler.transform.localRotation	= Quaternion.Euler(0, INIT_PLAYER_ROT_Y, 0);
		{
			float	pinch = m_InputPinch.GetPinch();
			float	rate = 1.0f - pinch/PINCH_MAX;
			Vector3	difPos = new Vector3(DIF_PLAYER_POS_X, DIF_PLAYER_POS_Y, DIF_PLAYER_POS_Z);

			Vector3	lp = m_PlayerLocalPosition;
			lp.x = MIN_PLAYER_POS_X + difPos.x*rate;
			lp.z = MIN_PLAYER_POS_Z + difPos.z*rate;
			m_PlayerLocalPosition	= lp;

			m_PlayerWrestler.transform.localPosition	= lp;
			m_EnemyWrestler.transform.localPosition	= lp;

			// Both models are placed at lp first; then in dress-up mode 0, or outside dress-up,
			// the partner is moved 10 units back, and in other dress-up modes the player is. The
			// same block appears in phaseZoomCameraSelectPoint and UpdatePlayerModel.
			if( MonoSingleton<UserData>.instance.IsDressup )
			{
				if( MonoSingleton<UserData>.instance.EditPartsSelectMode == 0 )
				{
					Vector3	hp = m_PlayerLocalPosition;
					hp.z	-= 10.0f;
					m_EnemyWrestler.transform.localPosition	= hp;
				}
				else
				{
					Vector3	hp = m_PlayerLocalPosition;
					hp.z	-= 10.0f;
					m_PlayerWrestler.transform.localPosition = hp;
				}
			}
			else
			{
				Vector3	hp = m_PlayerLocalPosition;
				hp.z	-= 10.0f;
				m_EnemyWrestler.transform.localPosition	= hp;
			}
		}


		// Taken after loading, so these strings equal the current data until the user edits; the
		// comparisons made on leaving rely on that.
		m_InitPartsJson			= m_PlayerController.GetEditPartsSaveData();
		m_InitPartsParamJson	= MonoSingleton<UserData>.instance.GetEditPartsParamSaveData();
		for( int i=0; i<(int)BattleConst.eEditPartsCategory.MAX; i++ )
		{
			m_InitPartsCursor[i]		= MonoSingleton<UserData>.instance.GetEditPartsIconId((BattleConst.eEditPartsCategory)i);
			m_InitPartsParamCursor[i]	= MonoSingleton<UserData>.instance.GetEditPartsParamIconId((BattleConst.eEditPartsCategory)i);
		}


		m_PlayerController.CommonPlay(BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK);
		m_EnemyController.CommonPlay(BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK);


		m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
		m_MainMenuGUI.SetEnableCommunicationMainMenu(true, true);

		m_TabBodyEdit.InitDisp();

		for( int i=0; i<(int)eButton.MAX; i++ )
		{
			m_Button[i].SetVisible(false);
		}
		for( int i=0; i<(int)eText.MAX; i++ )
		{
			m_Text[i].SetVisible(false);
		}


		// A non-zero SelectedParts is stored by the PLAY_PURCHASE branch before leaving for the
		// purchase scene; here it reopens the buy confirmation and reapplies that part.
		if( MonoSingleton<UserData>.instance.SelectedParts > 0 )
		{
			m_TabBodyEdit.StartDispConfirmBuy(MonoSingleton<UserData>.instance.SelectedPartsPoint, MonoSingleton<UserData>.instance.SelectedPartsPointDecide, MonoSingleton<UserData>.instance.SelectedParts);
			ChangePlayerParts( MonoSingleton<UserData>.instance.SelectedParts, 0, true );
			ChangeEnemyParts( MonoSingleton<UserData>.instance.SelectedParts );
		}
		// Cleared unconditionally so a stored selection is replayed only once.
		MonoSingleton<UserData>.instance.SelectedParts				= 0;
		MonoSingleton<UserData>.instance.SelectedPartsPoint			= 0;
		MonoSingleton<UserData>.instance.SelectedPartsPointDecide	= 0;


		// Called with input off to apply the initial swipe values to rotation and camera height.
		UpdatePlayerModel(false);
		m_PlayerController.ChampionBeltVisible(false);


		ChangePhase(ePhase.FADE_IN, ePhase.MAIN);
	}


	/// <summary>
	/// Input passes in order through the main menu, the tab and the 3D model controls, each able to
	/// consume it; the tab's ConnectData then decides what changed this frame.
	/// </summary>
	void phaseMain()
	{
		m_InputEnable	= true;
		// UpdateInputCommon returns false when it has started another phase or used the touch, and
		// the frame stops here.
		m_InputEnable	= UpdateInputCommon(m_InputEnable);
		if( !m_InputEnable ){	return;	}

		bool	disableParentInput	= false;


		bool		openWindowRecharge = m_MainMenuGUI.IsOpenPlayerConditionWindow();
		m_TabBodyEdit.SetDisableInputAreaOverButton( openWindowRecharge ? true : false );
		// UpdateInput returning true means the tab used the touch, which turns input off for the
		// model controls.
		m_InputEnable	&= m_TabBodyEdit.UpdateInput(m_InputEnable) ? false : true;
		TabBodyEdit.ConnectData connectData = m_TabBodyEdit.GetConnectData();
		if( connectData.m_EnableControl3D )
		{
			// Rotation, pinch and camera height respond only when the tab allows 3D control.
			m_InputEnable = UpdatePlayerModel(m_InputEnable);
		}
		disableParentInput	|= connectData.m_DisableParentInput;
		switch( connectData.m_Condition )
		{
		case TabBodyEdit.eCondition.SELECT_POINT:
			// The point id indexes the five-entry zoom tables, so it must be 0..4.
			m_SelectPointID	= connectData.m_PointID;
			ChangePhase(ePhase.ZOOM_CAMERA_SELECT_POINT);
			break;

		case TabBodyEdit.eCondition.SELECT_PARTS:
			// The selected part goes onto the player look and into the parameter data; a part
			// flagged new is then reported to the server.
			ChangePlayerParts( connectData.m_PartsId, connectData.m_PartsColor, connectData.m_UpdateParam );
			ChangeEnemyPartsParamOnly(connectData.m_PartsId);
			// Ids below 1 skip the EditPartsInfo lookup, leaving editPartsData null.
			var editPartsData = connectData.m_PartsId >= 1
				? MonoSingleton<EditPartsInfo>.instance.GetData(connectData.m_PartsId)
				: null;
			if( editPartsData != null && editPartsData.NewFlag )
			{
				m_SelectItemID	= connectData.m_PartsId;
				ChangePhase(ePhase.COMMUNICATION_SELECT_NEW_PARTS);
			}
			else if (m_TutorialPhaseChangeCond == eTutorialChangeCond.SELECT_PARTS)
			{
				m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;
				ChangePhase(ePhase.TUTORIAL);
				// Set after ChangePhase, which clears it, so the TUTORIAL phase starts with its
				// setup half already marked done.
				m_InitPhase = true;
			}
			break;

		case TabBodyEdit.eCondition.SELECT_PARTS_ONLY:
			// Only the parameter side changes here: the partner model and parameter ids are
			// updated and the full parameters reapplied.
			ChangeEnemyParts( connectData.m_PartsId );
			MonoSingleton<UserData>.instance.ApplyFullParam();
			m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
			var editPartsData2 = connectData.m_PartsId >= 1
				? MonoSingleton<EditPartsInfo>.instance.GetData(connectData.m_PartsId)
				: null;
			if( editPartsData2 != null && editPartsData2.NewFlag )
			{
				m_SelectItemID	= connectData.m_PartsId;
				ChangePhase(ePhase.COMMUNICATION_SELECT_NEW_PARTS);
			}
			else if (m_TutorialPhaseChangeCond == eTutorialChangeCond.SELECT_PARTS)
			{
				m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;
				ChangePhase(ePhase.TUTORIAL);
				m_InitPhase = true;
			}
			break;

		case TabBodyEdit.eCondition.CHANGE_PARTS_PARAM_TO_LOOK:
			// Copies the parameter parts onto the player's look when any parts type differs
			// between the two sets; changeFlag only records whether at least one mismatch exists.
			bool	changeFlag = false;
			for( int i=0; i<(int)BattleConst.eEditPartsType.MAX; i++ )
			{
				if(!changeFlag && MonoSingleton<UserData>.instance.GetEditPartsId((BattleConst.eEditPartsType)i) != MonoSingleton<UserData>.instance.GetEditPartsParamId((BattleConst.eEditPartsType)i))
				{
					changeFlag	= true;
				}
			}
			if( changeFlag )
			{
				string	lookParts = MonoSingleton<UserData>.instance.GetEditPartsParamSaveData();
				Debug.Log("パラメータパーツを見た目に反映:" + lookParts);
				m_PlayerController.SetEditPartsSaveData(lookParts, MonoSingleton<UserData>.instance.ShapeName);
				m_PlayerController.CommonPlay(BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK);

				m_TabBodyEdit.SetChangeEquipToLook(lookParts);
				m_TabBodyEdit.SetDisableChangeEquipToLookButton( false );
			}
			break;

		case TabBodyEdit.eCondition.CHANGE_MODEL:
			break;

		case TabBodyEdit.eCondition.BUY_PARTS:
			m_ShopItemID	= connectData.m_BuyItemID;
			ChangePhase(ePhase.COMMUNICATION_BUY_SHOP_ITEM);
			break;

		case TabBodyEdit.eCondition.PLAY_PURCHASE:
			// Stored in UserData so phaseInitDisp can restore the choice when this scene is loaded
			// again.
			MonoSingleton<UserData>.instance.SelectedParts				= connectData.m_SelectItemID;
			MonoSingleton<UserData>.instance.SelectedPartsPoint			= connectData.m_PointID;
			MonoSingleton<UserData>.instance.SelectedPartsPointDecide	= connectData.m_PointDecideID;
			
			// The player is put back on the part recorded as old before leaving; for id 0 a
			// fallback id is chosen by category.
			int	partsId = connectData.m_OldPartsID;
			{
				// 履歴をたどる
				if( connectData.m_OldPartsID == 0 )
				{
					if( connectData.m_OldPartsCategory == (int)BattleConst.eEditPartsCategory.BELT )
					{
						partsId = 243;
					}
					else if( connectData.m_OldPartsCategory == (int)BattleConst.eEditPartsCategory.PACK )
					{
						partsId = 506;
					}
					else if( connectData.m_OldPartsCategory == (int)BattleConst.eEditPartsCategory.DRARIREN )
					{
						// For DRARIREN the fallback comes from save-data JSON, entry 15 of its
						// PartsId array, read from the parameter data in select mode 1 and from
						// the player's look otherwise.
						string	saveDataStr = string.Empty;
						if( MonoSingleton<UserData>.instance.EditPartsSelectMode == 1 )
						{
							saveDataStr = MonoSingleton<UserData>.instance.GetEditPartsParamSaveData();
						}
						else
						{
							saveDataStr = m_PlayerController.GetEditPartsSaveData();
						}
						Debug.Log( "bef trans purchase : mode["+MonoSingleton<UserData>.instance.EditPartsSelectMode+"] old parts["+connectData.m_OldPartsID+"] old cate["+connectData.m_OldPartsCategory+"] return edit str["+saveDataStr+"]" );						
						
					    var jsonData        = LitJson.JsonMapper.ToObject( saveDataStr );
						partsId             = (int)jsonData[ "PartsId" ][ 15 ];
					}
				}
			}

			ChangePlayerParts( partsId, connectData.m_OldColorID, true );
			ChangeEnemyParts( partsId );

			string	comparePartsJson	= m_PlayerController.GetEditPartsSaveData();
			string	compareParamJson	= MonoSingleton<UserData>.instance.GetEditPartsParamSaveData();
			// If anything differs from the snapshot the user is asked first, with the two-button
			// layout; otherwise the final user-data upload runs and the purchase scene loads after
			// it.
			if( comparePartsJson != m_InitPartsJson || compareParamJson != m_InitPartsParamJson )
			{
				m_RequestNextScene	= eNextScene.PURCHASE;
				m_ChangeQuestion2Flag	= true;
				ChangePhase(ePhase.CONFIRM_CHANGE);
			}
			else
			{
				m_RequestNextScene	= eNextScene.PURCHASE;
				ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
			}
			break;
		}
		// Recorded for the next frame's UpdateInputCommon.
		m_DisableInput	= disableParentInput;
	}


	/// <summary>
	/// Eases the camera height and pinch from their current values to the targets for
	/// m_SelectPointID over 0.2 s, moving the models each frame, then returns to MAIN or, when a
	/// tutorial condition matches the point, to TUTORIAL.
	/// </summary>
	void phaseZoomCameraSelectPoint()
	{
		if( !m_InitPhase )
		{
			// Camera offsets per point are 0, 0.3, 0.9, 0.4 and 0.4. Point 2 gives camera Y 0.3 +
			// -1*0.9 = -0.6 and swipe scroll 200 - 200*0.9 = 20.
			float[]	CAMERA_MOVE_Y = new float[5]
			{
				MIN_PLAYER_POS_RATE * 0.0f,
				MIN_PLAYER_POS_RATE * 1.0f,
				MIN_PLAYER_POS_RATE * 3.0f,
				MIN_PLAYER_POS_RATE * 1.3333333f,
				MIN_PLAYER_POS_RATE * 1.3333333f,
			};

			float	destPosY = MIN_PLAYER_POS_RATE + CAMERA_MOVE_Y_MAX * CAMERA_MOVE_Y[m_SelectPointID];
			float	destSwipeScroll = CAMERA_MOVE_Y_SCREEN - CAMERA_MOVE_Y_SCREEN * CAMERA_MOVE_Y[m_SelectPointID];

			Camera	camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
			// The vertical swipe is set to the scroll that UpdatePlayerModel maps to the same
			// camera Y (20/200 = 0.1, then -1 + 0.1 + 0.3 = -0.6), so the camera does not jump
			// when MAIN resumes.
			m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].SetScrollV(destSwipeScroll);
			m_ZoomTime			= 0;
			m_SrcCameraPosY		= camera.transform.localPosition.y;
			m_DestCameraPosY	= destPosY;

			{
				// Pinch targets are 80 for points 0 to 2 and 40 for points 3 and 4; these locals
				// shadow the class constant of the same name.
				float	PINCH_MAX_BASE = 100;
				float	PINCH_INIT = 40f;
				float[]	pinchArray = new float[5]
				{
					PINCH_MAX_BASE*0.8f,
					PINCH_MAX_BASE*0.8f,
					PINCH_MAX_BASE*0.8f,
					PINCH_INIT,
					PINCH_INIT,
				};
				m_SrcPinch	= m_InputPinch.GetPinch();
				m_DestPinch	= pinchArray[m_SelectPointID];
			}


			m_InitPhase = true;
		}
		else
		{
			// rate is clamped to 1 and squared, so motion starts slowly: at 0.1 s rate is 0.5 and
			// the move is 25% done.
			m_ZoomTime += Time.deltaTime;
			float	rate = m_ZoomTime/CAMERA_ZOOM_TIME;
			rate = rate > 1.0f ? 1.0f : rate;
			rate *= rate;
		
			Camera	camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
			Vector3	cp = camera.transform.localPosition;
			float	dif = m_DestCameraPosY - m_SrcCameraPosY;
			cp.y = m_SrcCameraPosY + dif*rate;
			camera.transform.localPosition = cp;
			
			{
				float	pinch = (m_DestPinch - m_SrcPinch)*rate + m_SrcPinch;
				// The interpolated pinch is pushed into InputPinch so later manual pinching
				// continues from it.
				m_InputPinch.SetPinch(pinch);
				m_InputPinch.Update(false);

				float	rateX = 1.0f - pinch/PINCH_MAX;
				Vector3	difPos = new Vector3(DIF_PLAYER_POS_X, DIF_PLAYER_POS_Y, DIF_PLAYER_POS_Z);

				Vector3	lp = m_PlayerLocalPosition;
				lp.x = MIN_PLAYER_POS_X + difPos.x*rateX;
				lp.z = MIN_PLAYER_POS_Z + difPos.z*rateX;
				m_PlayerLocalPosition	= lp;

				m_PlayerWrestler.transform.localPosition	= lp;
				m_EnemyWrestler.transform.localPosition		= lp;

				if( MonoSingleton<UserData>.instance.IsDressup )
				{
					if( MonoSingleton<UserData>.instance.EditPartsSelectMode == 0 )
					{
						Vector3	hp = m_PlayerLocalPosition;
						hp.z	-= 10.0f;
						m_EnemyWrestler.transform.localPosition	= hp;
					}
					else
					{
						Vector3	hp = m_PlayerLocalPosition;
						hp.z	-= 10.0f;
						m_PlayerWrestler.transform.localPosition = hp;
					}
				}
				else
				{
					Vector3	hp = m_PlayerLocalPosition;
					hp.z	-= 10.0f;
					m_EnemyWrestler.transform.localPosition	= hp;
				}
			}
			// Each tutorial condition matches one point id from 0 to 3; a non-matching point
			// leaves the condition pending and goes to MAIN.
			if( m_ZoomTime >= CAMERA_ZOOM_TIME )
			{
				if (m_TutorialPhaseChangeCond == eTutorialChangeCond.SELECT_POINT_HEAD)
				{
					if (m_SelectPointID == 0)
					{
						m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;
						ChangePhase(ePhase.TUTORIAL);
						m_InitPhase = true;
						return;
					}
				}
				else if (m_TutorialPhaseChangeCond == eTutorialChangeCond.SELECT_POINT_UPPER)
				{
					if (m_SelectPointID == 1)
					{
						m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;
						ChangePhase(ePhase.TUTORIAL);
						m_InitPhase = true;
						return;
					}
				}
				else if (m_TutorialPhaseChangeCond == eTutorialChangeCond.SELECT_POINT_LOWER)
				{
					if (m_SelectPointID == 2)
					{
						m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;
						ChangePhase(ePhase.TUTORIAL);
						m_InitPhase = true;
						return;
					}
				}
				else if (m_TutorialPhaseChangeCond == eTutorialChangeCond.SELECT_POINT_SKIN_COLOR)
				{
					if (m_SelectPointID == 3)
					{
						m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;
						ChangePhase(ePhase.TUTORIAL);
						m_InitPhase = true;
						return;
					}
				}
				ChangePhase(ePhase.MAIN);
			}
		}
	}


	/// <summary>
	/// The setup half blocks tab input and opens the save-changes window in one of two layouts; the
	/// polling half reads the buttons while it is open and, once closed, hides them and moves on
	/// based on m_ChangeYesFlag and m_ChangeCancelFlag.
	/// </summary>
	void phaseConfirmChange()
	{
		if( !m_InitPhase )
		{
			m_TabBodyEdit.SetDisableInput( true );

			// Two-button layout (no and yes) in a 380-wide window; the else branch adds cancel in
			// a 480-wide window.
			if( m_ChangeQuestion2Flag )
			{
				m_WindowMessage.SetPosition( 480, 320, -1f );
				m_WindowMessage.SetSize( 380, 180 );

				string	message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BM_CONFIRM_SAVE_CHANGE);
				m_Text[(int)eText.MESSAGE].SetText(message);
				m_Text[(int)eText.MESSAGE].gameObject.layer	= 22;
				m_Text[(int)eText.MESSAGE].SetPosition(new Vector2(480, 320-20));
				m_Text[(int)eText.MESSAGE].SetVisible(true);

				m_Button[(int)eButton.CHANGE_2_NO].SetVisible(true);
				MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CHANGE_2_NO].transform, 0, 0);

				m_Button[(int)eButton.CHANGE_2_YES].SetVisible(true);
				MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CHANGE_2_YES].transform, 0, 0);
			}
			else
			{
				m_WindowMessage.SetPosition( 480, 320, -1f );
				m_WindowMessage.SetSize( 480, 180 );

				string	message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BM_CONFIRM_SAVE_CHANGE);
				m_Text[(int)eText.MESSAGE].SetText(message);
				m_Text[(int)eText.MESSAGE].gameObject.layer	= 22;
				m_Text[(int)eText.MESSAGE].SetPosition(new Vector2(480, 320-20));
				m_Text[(int)eText.MESSAGE].SetVisible(true);

				m_Button[(int)eButton.CHANGE_NO].SetVisible(true);
				MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CHANGE_NO].transform, 0, 0);

				m_Button[(int)eButton.CHANGE_YES].SetVisible(true);
				MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CHANGE_YES].transform, 0, 0);

				m_Button[(int)eButton.CHANGE_CANCEL].SetVisible(true);
				MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CHANGE_CANCEL].transform, 0, 0);
			}
			
			m_WindowMessage.Open(string.Empty, true);
			m_InitPhase = true;
		}
		else
		{
			m_InputEnable	= true;
			if( m_WindowMessage.IsOpen() )
			{
				// Covers CHANGE_NO and CHANGE_2_NO, indices 0 and 1.
				for( int i=(int)eButton.CHANGE_NO; i<=(int)eButton.CHANGE_2_NO; i++ )
				{
					if( m_InputEnable )
					{
						// A completed press consumes input, and so does a press still held down,
						// so the later loops cannot react in the same frame.
						if( m_Button[i].IsButton() )
						{
							m_InputEnable	= false;

							m_ChangeYesFlag		= false;
							m_ChangeCancelFlag	= false;

							m_WindowMessage.Close(true);

							// No means discard: the look data, parameter ids and category cursors
							// are restored from the snapshot, and the look id in UserData is then
							// taken from the restored player.
							m_PlayerController.SetEditPartsSaveData(
								m_InitPartsJson,
								MonoSingleton<UserData>.instance.ShapeName
							);
							MonoSingleton<UserData>.instance.SetEditPartsParamId(m_InitPartsParamJson);
							for( int ic=0; ic<(int)BattleConst.eEditPartsCategory.MAX; ic++ )
							{
								MonoSingleton<UserData>.instance.SetEditPartsIconId( (BattleConst.eEditPartsCategory)ic, m_InitPartsCursor[ic] );
								MonoSingleton<UserData>.instance.SetEditPartsParamIconId( (BattleConst.eEditPartsCategory)ic, m_InitPartsParamCursor[ic] );
							}
							string	photoStr = m_PlayerController.GetEditPartsSaveData();
							MonoSingleton<UserData>.instance.SetEditPartsId(photoStr);

							m_PlayerController.CommonPlay(BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK);

							MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
							break;
						}
						else if( m_Button[i].IsDown() )
						{
							m_InputEnable	= false;
							break;
						}
					}
				}

				// Covers CHANGE_YES and CHANGE_2_YES, indices 2 and 3.
				for( int i=(int)eButton.CHANGE_YES; i<=(int)eButton.CHANGE_2_YES; i++ )
				{
					if( m_InputEnable )
					{
						if( m_Button[i].IsButton() )
						{
							m_InputEnable	= false;

							m_ChangeYesFlag		= true;
							m_ChangeCancelFlag	= false;

							m_WindowMessage.Close(true);

							MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
							break;
						}
						else if( m_Button[i].IsDown() )
						{
							m_InputEnable	= false;
							break;
						}
					}
				}

				for( int i=(int)eButton.CHANGE_CANCEL; i<=(int)eButton.CHANGE_CANCEL; i++ )
				{
					if( m_InputEnable )
					{
						if( m_Button[i].IsButton() )
						{
							m_InputEnable	= false;

							m_ChangeYesFlag		= false;
							m_ChangeCancelFlag	= true;

							m_WindowMessage.Close(true);

							MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
							break;
						}
						else if( m_Button[i].IsDown() )
						{
							m_InputEnable	= false;
							break;
						}
					}
				}
			}
			else if( m_WindowMessage.IsClose() )
			{
				m_Button[(int)eButton.CHANGE_NO].SetVisible(false);
				m_Button[(int)eButton.CHANGE_2_NO].SetVisible(false);
				m_Button[(int)eButton.CHANGE_YES].SetVisible(false);
				m_Button[(int)eButton.CHANGE_2_YES].SetVisible(false);
				m_Button[(int)eButton.CHANGE_CANCEL].SetVisible(false);
				m_Text[(int)eText.MESSAGE].SetVisible(false);

				// Yes uploads the edit, then the parameters, then user data; cancel returns to
				// editing; no goes straight to the user-data upload and the requested scene.
				if( m_ChangeYesFlag )
				{
					ChangePhase(ePhase.COMMUNICATION_UPDATE_WRESTLER_DATA);
				}
				else if( m_ChangeCancelFlag )
				{
					ChangePhase(ePhase.MAIN);
				}
				else
				{
					ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
				}
			}
		}
	}


	/// <summary>
	/// Hands control to the main menu's recharge selection after a failed massage or rehabilitation
	/// and waits until it reaches the consume-item wait; then it re-enables the tab and picks the
	/// next phase from the chosen action.
	/// </summary>
	void phaseSelectRecharge()
	{
		if( !m_InitPhase )
		{
			m_MainMenuGUI.SetSelectRecharge();
			m_TabBodyEdit.SetDisableInput( true );
			m_InitPhase = true;
		}
		else
		{
			m_InputEnable	= true;
			m_InputEnable	&= m_MainMenuGUI.UpdateInput(m_InputEnable) ? false : true;

			// Each early return keeps polling on the next frame.
			if( m_MainMenuGUI.IsSelectRecharge() )	return;
			if( m_MainMenuGUI.IsRecharge() )		return;
			if( !m_MainMenuGUI.IsCommunicationWaitUseConsumeItem() )	return;

			MainMenuInterface.eAction	action = m_MainMenuGUI.GetAction();

			ePhase	nextPhase = ePhase.MAIN;

			{
				m_TabBodyEdit.SetDisableInput( false );

				if( action == MainMenuInterface.eAction.NJG_RECHARGE )
				{
					m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
					ChangePhase(nextPhase);
					// After a recharge, the failed action recorded in UpdateInputCommon is
					// restarted.
					if( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE
					||	m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION )
					{
						m_MainMenuGUI.SetCommunicationRehabilitation();
					}
				}
				else if( action == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK )
				{
					m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
					MenuServerDataMan.GetComponent().ClearContinueFlag();
					ChangePhase(nextPhase);
					if( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE || m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION )
					{
						m_MainMenuGUI.SetCommunicationRehabilitation();
					}
				}
				else if( action == MainMenuInterface.eAction.PURCHASE )
				{
					// Leaving for purchase from here clears any stored selection, then follows the
					// same change check as the menu's purchase button.
					MonoSingleton<UserData>.instance.SelectedParts				= 0;
					MonoSingleton<UserData>.instance.SelectedPartsPoint			= 0;
					MonoSingleton<UserData>.instance.SelectedPartsPointDecide	= 0;

					string	comparePartsJson	= m_PlayerController.GetEditPartsSaveData();
					string	compareParamJson	= MonoSingleton<UserData>.instance.GetEditPartsParamSaveData();
					if( comparePartsJson != m_InitPartsJson || compareParamJson != m_InitPartsParamJson )
					{
						m_RequestNextScene	= eNextScene.PURCHASE;
						ChangePhase(ePhase.CONFIRM_CHANGE);
					}
					else
					{
						m_RequestNextScene	= eNextScene.PURCHASE;
						ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
					}
				}
				else
				{
					MenuServerDataMan.GetComponent().ClearContinueFlag();
					ChangePhase(nextPhase);
				}
			}
		}
	}


	/// <summary>
	/// Setup sends one request with m_ShopItemID and 1; if the continue flag is still set or
	/// Request returns false, m_InitPhase stays false and it retries next frame.
	/// </summary>
	void phaseCommunicationBuyShopItem()
	{
		if( !m_InitPhase )
		{
			if( MenuServerDataMan.GetComponent().IsContinueFlag() )	return;
			if( !MenuServerDataMan.GetComponent().Request(
				MenuServerDataMan.eKind.TRANSMIT_BUY_SHOP_ITEM,
				m_ShopItemID,
				1,
				0,
				string.Empty, null, false) ) return;

			m_InitPhase = true;
		}
		else
		{
			// On completion the menu and tab redraw before MAIN resumes.
			if( MenuServerDataMan.GetComponent().IsComplete() )
			{
				m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
				m_TabBodyEdit.ChangeDisp();
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				
				ChangePhase(ePhase.MAIN);
			}
		}
	}


	/// <summary>
	/// Reports a newly selected part with the same retry pattern, then resumes MAIN or enters
	/// TUTORIAL when that condition is pending.
	/// </summary>
	void phaseCommunicationSelectNewParts()
	{
		if( !m_InitPhase )
		{
			if( MenuServerDataMan.GetComponent().IsContinueFlag() )	return;
			if( !MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_SELECT_NEW_PARTS, m_SelectItemID, 0, 0, string.Empty, null, false) )	return;

			m_InitPhase = true;
		}
		else
		{
			if( MenuServerDataMan.GetComponent().IsComplete() )
			{
				m_TabBodyEdit.ChangeDisp();
				MenuServerDataMan.GetComponent().ClearContinueFlag();

				if (m_TutorialPhaseChangeCond == eTutorialChangeCond.SELECT_PARTS)
				{
					m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;
					ChangePhase(ePhase.TUTORIAL);
					m_InitPhase = true;
				}
				else
				{
					ChangePhase(ePhase.MAIN);
				}
			}
		}
	}


	/// <summary>
	/// First of three chained uploads; waits until no continue flag is pending and the request kind
	/// is allowed.
	/// </summary>
	void phaseCommunicationUpdateWrestlerData()
	{
		if( !m_InitPhase )
		{
			if( MenuServerDataMan.GetComponent().IsContinueFlag() )	return;
			if( !MenuServerDataMan.GetComponent().IsEnableRequest(MenuServerDataMan.eKind.TRANSMIT_UPDATE_WRESTLER_EDIT) )	return;

			m_MainMenuGUI.SetEnableCommunicationMainMenu(false, false);

			// Unused part names are cleared before reading the save data, so the uploaded string
			// and UserData get the same value.
			m_PlayerController.ClearNoUseEditPartsName();
			string	saveData = m_PlayerController.GetEditPartsSaveData();
			if(
				!MenuServerDataMan.GetComponent().Request(
					MenuServerDataMan.eKind.TRANSMIT_UPDATE_WRESTLER_EDIT,
					saveData,
					string.Empty)
				)
			{
			 	return;
			}
			
			// UserData is updated only after Request accepts, so a refused request leaves it
			// unchanged for the retry.
			MonoSingleton<UserData>.instance.SetEditPartsId(saveData);

			m_InitPhase = true;
		}
		else
		{
			if( MenuServerDataMan.GetComponent().IsComplete() )
			{
				ChangePhase(ePhase.COMMUNICATION_UPDATE_WRESTLER_PARAM);
			}
		}
	}


	/// <summary>
	/// Second upload, sending the extended parameter save data.
	/// </summary>
	void phaseCommunicationUpdateWrestlerParam()
	{
		if( !m_InitPhase )
		{
			if( !MenuServerDataMan.GetComponent().IsEnableRequest(MenuServerDataMan.eKind.TRANSMIT_UPDATE_WRESTLER_EDIT_PARAM) )	return;

			string	saveData = MonoSingleton<UserData>.instance.GetEditPartsParamSaveDataEx();
			if(
				!MenuServerDataMan.GetComponent().Request(
					MenuServerDataMan.eKind.TRANSMIT_UPDATE_WRESTLER_EDIT_PARAM,
					saveData,
					string.Empty)
				)
			 {
			 	return;
			 }

			m_InitPhase = true;
		}
		else
		{
			if( MenuServerDataMan.GetComponent().IsComplete() )
			{
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
			}
		}
	}


	/// <summary>
	/// Final upload shared by every exit path; its completion starts the fade to the requested
	/// scene.
	/// </summary>
	void phaseCommunicationUpdateUserDataLast()
	{
		if( !m_InitPhase )
		{
			if( MenuServerDataMan.GetComponent().IsContinueFlag() )	return;

			m_MainMenuGUI.SetEnableCommunicationMainMenu(false, false);

			TutorialMan.TogetherTutorialFlag();

			if( !MenuServerDataMan.GetComponent().Request(
				MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA,
				0, 0, 0, string.Empty, null, false) )	return;

			m_InitPhase = true;
		}
		else
		{
			if( MenuServerDataMan.GetComponent().IsComplete() )
			{
				MenuServerDataMan.GetComponent().ClearContinueFlag();

				TransNextScene(m_RequestNextScene);
			}
		}
	}


	/// <summary>
	/// FadeIn is called every frame until it reports done; ChangePhase then leaves m_NextPhase at
	/// NULL.
	/// </summary>
	void phaseFadeIn()
	{
		if( !MonoSingleton<FadeScreen>.instance.FadeIn() )	return;

		ChangePhase(m_NextPhase);
	}


	void phaseFadeOut()
	{
		if( !MonoSingleton<FadeScreen>.instance.FadeOut() )	return;

		ChangePhase(m_NextPhase);
	}


	/// <summary>
	/// The caller must set m_WaitTimer; a value at or below zero advances on the first frame.
	/// </summary>
	void phaseWait()
	{
		m_WaitTimer	-= Time.deltaTime;
		if( m_WaitTimer <= 0 )
		{
			ChangePhase(m_NextPhase);
		}
	}


	/// <summary>
	/// Runs once at the end of the fade-out: tears down the scene, saves UserData, hides both
	/// models, resets the camera and cache, then loads a scene.
	/// </summary>
	void phaseNextLevel()
	{
		MenuCommon.FinalizeScene();

		m_TabBodyEdit.Finish();


		MonoSingleton<UserData>.instance.Save();
		MonoSingleton<UserData>.instance.ApplyFullParam();


		m_PlayerWrestler.transform.localPosition	= MenuCommon.WRESTLER_HIDE_POSITION;
		m_PlayerWrestler.transform.localRotation	= Quaternion.Euler(0, 0, 0);
		m_EnemyWrestler.transform.localPosition	= MenuCommon.WRESTLER_HIDE_POSITION;
		Camera	camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
		camera.gameObject.transform.localPosition = Vector3.zero;
		camera.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);


		MonoSingleton<GameDataMan>.instance.CacheClear();


		if( m_NextScene == eNextScene.MAIN_MENU )
		{
			// Select mode is reset only on this return path, not when going to purchase.
			MonoSingleton<UserData>.instance.EditPartsSelectMode	= 0;
			// Each destination scene's own s_SourceScene is set to PARTS before loading it, where
			// it has one.
			if( s_SourceScene == eNextScene.MAIN_MENU )
			{
				Application.LoadLevel("MainMenu");
			}
			else if( s_SourceScene == eNextScene.MAIN_MENU_TAG )
			{
				Application.LoadLevel("MainMenuTag");
			}
			else if( s_SourceScene == eNextScene.MAP )
			{
				MapMenu.s_SourceScene	= MapMenu.eNextScene.PARTS;
				Application.LoadLevel("MapMenu");
			}
			else if( s_SourceScene == eNextScene.MAP_TAG )
			{
				MapMenuTag.s_SourceScene	= MapMenuTag.eNextScene.PARTS;
				Application.LoadLevel("MapMenuTag");
			}
			else if( s_SourceScene == eNextScene.ONLINE )
			{
				MapOnline.s_SourceScene	= MapOnline.eNextScene.PARTS;
				Application.LoadLevel("MapOnline");
			}
			else if( s_SourceScene == eNextScene.ONLINE_TAG )
			{
				MapOnlineTag.s_SourceScene	= MapOnlineTag.eNextScene.PARTS;
				Application.LoadLevel("MapOnlineTag");
			}
			else if( s_SourceScene == eNextScene.REGULATION )
			{
				// Regulation, raid, G1 and star maps fall back to the main menu (their tag
				// variants to MainMenuTag) when RegulationBattleInfo has no data, and
				// s_SourceScene is reset to MAIN_MENU.
				if(MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
				{
					s_SourceScene	= eNextScene.MAIN_MENU;
					MapRegulation.s_SourceScene	= MapRegulation.eNextScene.MAIN_MENU;
					Application.LoadLevel("MainMenu");
				}
				else
				{
					MapRegulation.s_SourceScene	= MapRegulation.eNextScene.PARTS;
					Application.LoadLevel("MapRegulation");
				}
			}
			else if( s_SourceScene == eNextScene.REGULATION_TAG )
			{
				if(MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
				{
					s_SourceScene	= eNextScene.MAIN_MENU;
					MapRegulationTag.s_SourceScene	= MapRegulationTag.eNextScene.MAIN_MENU;
					Application.LoadLevel("MainMenuTag");
				}
				else
				{
					MapRegulationTag.s_SourceScene	= MapRegulationTag.eNextScene.PARTS;
					Application.LoadLevel("MapRegulationTag");
				}
			}
			else if( s_SourceScene == eNextScene.RAID )
			{
				if(MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
				{
					s_SourceScene	= eNextScene.MAIN_MENU;
					MapRaid.s_SourceScene	= MapRaid.eNextScene.MAIN_MENU;
					Application.LoadLevel("MainMenu");
				}
				else
				{
					MapRaid.s_SourceScene	= MapRaid.eNextScene.PARTS;
					Application.LoadLevel("MapRaid");
				}
			}
			else if( s_SourceScene == eNextScene.RAID_TAG )
			{
				if(MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
				{
					s_SourceScene	= eNextScene.MAIN_MENU;
					MapRaidTag.s_SourceScene	= MapRaidTag.eNextScene.MAIN_MENU;
					Application.LoadLevel("MainMenuTag");
				}
				else
				{
					MapRaidTag.s_SourceScene	= MapRaidTag.eNextScene.PARTS;
					Application.LoadLevel("MapRaidTag");
				}
			}
			else if (s_SourceScene == eNextScene.G1)
			{
				if (MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
				{
					s_SourceScene = eNextScene.MAIN_MENU;
					MapG1.s_SourceScene = MapG1.eNextScene.MAIN_MENU;
					Application.LoadLevel("MainMenu");
				}
				else
				{
					MapG1.s_SourceScene = MapG1.eNextScene.PARTS;
					Application.LoadLevel("MapG1");
				}
			}
			else if (s_SourceScene == eNextScene.STAR)
			{
				if (MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
				{
					s_SourceScene = eNextScene.MAIN_MENU;
					MapStar.s_SourceScene = MapStar.eNextScene.MAIN_MENU;
					Application.LoadLevel("MainMenu");
				}
				else
				{
					MapStar.s_SourceScene = MapStar.eNextScene.PARTS;
					Application.LoadLevel("MapStar");
				}
			}
			else if (s_SourceScene == eNextScene.STAR_TAG)
			{
				if (MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
				{
					s_SourceScene = eNextScene.MAIN_MENU;
					MapStarTag.s_SourceScene = MapStarTag.eNextScene.MAIN_MENU;
					Application.LoadLevel("MainMenuTag");
				}
				else
				{
					MapStarTag.s_SourceScene = MapStarTag.eNextScene.PARTS;
					Application.LoadLevel("MapStarTag");
				}
			}
			else if (s_SourceScene == eNextScene.ELLALIO_STAGE)
			{
				EllaLioStage.s_SourceScene = EllaLioStage.eNextScene.PARTS;
				Application.LoadLevel("EllaLioStage");
			}
			else
			{
				// Sources without a branch here, such as PURCHASE, load MainMenu.
				Application.LoadLevel("MainMenu");
			}
		}
		else if( m_NextScene == eNextScene.PURCHASE )
		{
			// Tells the purchase scene that it was entered from here.
			Purchase.s_SourceScene	= Purchase.eNextScene.BODY_MAKE;
			Application.LoadLevel("Purchase");
		}
		else
		{
			// A NULL or any other m_NextScene also loads MainMenu.
			Application.LoadLevel("MainMenu");
		}
	}

	/// <summary>
	/// Applies pinch to distance, horizontal swipe to rotation and vertical swipe to camera height,
	/// passing input on only when no gesture used it; called with false it just reapplies the
	/// stored values.
	/// </summary>
	bool UpdatePlayerModel(bool inputEnable)
	{
		Camera	camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);

		float	camera_y = 0;

		// ピンチ
		{
			m_InputPinch.Update(inputEnable);

			float	pinch = m_InputPinch.GetPinch();
			// Pinch 0 gives rate 1 and the MAX position (-1.0, 3.8); pinch 100 gives rate 0 and
			// the MIN position (-0.3, 1.14).
			float	rate = 1.0f - pinch/PINCH_MAX;
			Vector3	difPos = new Vector3(DIF_PLAYER_POS_X, DIF_PLAYER_POS_Y, DIF_PLAYER_POS_Z);

			Vector3	lp = m_PlayerLocalPosition;
			lp.x = MIN_PLAYER_POS_X + difPos.x*rate;
			lp.z = MIN_PLAYER_POS_Z + difPos.z*rate;
			m_PlayerLocalPosition	= lp;

			m_PlayerWrestler.transform.localPosition	= lp;
			m_EnemyWrestler.transform.localPosition		= lp;

			if( MonoSingleton<UserData>.instance.IsDressup )
			{
				if( MonoSingleton<UserData>.instance.EditPartsSelectMode == 0 )
				{
					Vector3	hp = m_PlayerLocalPosition;
					hp.z	-= 10.0f;
					m_EnemyWrestler.transform.localPosition	= hp;
				}
				else
				{
					Vector3	hp = m_PlayerLocalPosition;
					hp.z	-= 10.0f;
					m_PlayerWrestler.transform.localPosition = hp;
				}
			}
			else
			{
				Vector3	hp = m_PlayerLocalPosition;
				hp.z	-= 10.0f;
				m_EnemyWrestler.transform.localPosition	= hp;
			}

			// A pinch in progress blocks swiping this frame.
			inputEnable &= m_InputPinch.IsPinch() ? false : true;
		}

		// 回転
		{
			m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].Update(inputEnable);
			// Halving maps the 0..720 scroll onto one turn, and subtracting from 360 turns the
			// model against the raw scroll, so 390 gives 165 degrees.
			float	z = m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].GetScrollH()/2.0f;
			z = 360 - z;
			m_PlayerWrestler.transform.localRotation	= Quaternion.Euler(0, z, 0);
			m_EnemyWrestler.transform.localRotation		= Quaternion.Euler(0, z, 0);
		}

		// カメラY
		{
			camera_y = m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].GetScrollV();
			camera_y /= CAMERA_MOVE_Y_SCREEN;
			// Scroll 200 gives offset 0 and camera Y 0.3; scroll 0 gives -1 and camera Y -0.7;
			// scroll 120 gives -0.4 and camera Y -0.1.
			camera_y = CAMERA_MOVE_Y_MAX - camera_y*CAMERA_MOVE_Y_MAX;
			inputEnable &= m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].IsInput() ? false : true;

			Vector3	cp = camera.transform.localPosition;
			cp.y = CAMERA_Y_MAX + camera_y;
			camera.transform.localPosition = cp;
		}

		return inputEnable;
	}


	/// <summary>
	/// Handles the main menu's back and purchase buttons and failed recovery actions, each of which
	/// changes phase or ends the frame by returning false. Otherwise it returns the input flag and
	/// blocks tab input while the menu reports a recharge window, a massage, rehabilitation or
	/// recharge selection, or a rename.
	/// </summary>
	bool UpdateInputCommon(bool inputEnable)
	{
		// With m_DisableInput or a running tutorial the main menu gets no update and the tab's
		// disable state is left as it was.
		if( m_DisableInput )	return inputEnable;

		if( m_TutorialPlay )
		{
			return inputEnable;
		}
		
		inputEnable &= m_MainMenuGUI.UpdateInput(inputEnable) ? false : true;
		MainMenuInterface.ConnectData	connectData = m_MainMenuGUI.GetConnectData();
		switch( connectData.m_Condition )
		{
		case MainMenuInterface.eCondition.BACK_SCENE:
			{
				string	comparePartsJson	= m_PlayerController.GetEditPartsSaveData();
				string	compareParamJson	= MonoSingleton<UserData>.instance.GetEditPartsParamSaveData();
				// Unsaved edits go through CONFIRM_CHANGE first; without edits the final upload
				// starts directly.
				if( comparePartsJson != m_InitPartsJson || compareParamJson != m_InitPartsParamJson )
				{
					m_RequestNextScene	= eNextScene.MAIN_MENU;
					ChangePhase(ePhase.CONFIRM_CHANGE);
				}
				else
				{
					m_RequestNextScene	= eNextScene.MAIN_MENU;
					ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
				}
			}
			return false;

		case MainMenuInterface.eCondition.PARCHASE_SCENE:
			MonoSingleton<UserData>.instance.SelectedParts				= 0;
			MonoSingleton<UserData>.instance.SelectedPartsPoint			= 0;
			MonoSingleton<UserData>.instance.SelectedPartsPointDecide	= 0;

			{
				string	comparePartsJson	= m_PlayerController.GetEditPartsSaveData();
				string	compareParamJson	= MonoSingleton<UserData>.instance.GetEditPartsParamSaveData();
				if( comparePartsJson != m_InitPartsJson || compareParamJson != m_InitPartsParamJson )
				{
					m_RequestNextScene	= eNextScene.PURCHASE;
					ChangePhase(ePhase.CONFIRM_CHANGE);
				}
				else
				{
					m_RequestNextScene	= eNextScene.PURCHASE;
					ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
				}
			}
			return false;

		// A failed massage or rehabilitation opens recharge selection and records which one to
		// retry; a success just returns false.
		case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS:
			if( connectData.m_Failed )
			{
				ChangePhase(ePhase.SELECT_RECHARGE);
				m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
			}
			return false;
		case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS:
			if( connectData.m_Failed )
			{
				ChangePhase(ePhase.SELECT_RECHARGE);
				m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
			}
			return false;
		}

		{
			bool	inputDisable = false;

			inputDisable |= connectData.m_OpenWindowRecharge ? true : false;

			inputDisable |= connectData.m_SelectMassage ? true : false;
			inputDisable |= connectData.m_SelectRehabilitation ? true : false;
			inputDisable |= connectData.m_SelectRecharge ? true : false;

			inputDisable |= connectData.m_Rename ? true : false;

			m_TabBodyEdit.SetDisableInput( inputDisable );

			return inputEnable;
		}
	}


	/// <summary>
	/// Puts a part on the player model and into the look data in UserData, adjusting dependent
	/// selections first; ids of 0 or below are ignored.
	/// </summary>
	void ChangePlayerParts(int partsId, int partsColor, bool updateParam)
	{
		if( partsId <= 0 )	return;

		EditPartsData	editPartsData	= MonoSingleton<EditPartsInfo>.instance.GetData(partsId);
		// Choosing a non-DRARIREN part while a DRARIREN is selected clears the package-set
		// selection in the tab.
		if( editPartsData.Category != (int)BattleConst.eEditPartsCategory.DRARIREN )
		{
			int		DRARIREN = MonoSingleton<UserData>.instance.GetEditPartsIconIdSelectMode(BattleConst.eEditPartsCategory.DRARIREN);
			if( DRARIREN > 0 )
			{
				m_TabBodyEdit.SetSelectPartsID( TabBodyEdit.eTotalDecideParts.PACKAGE_SET, 0 );
			}
		}


		// A head or mask choice sets mask part 233 on the player and in the tab unless it is
		// already selected.
		if( editPartsData.Category == (int)BattleConst.eEditPartsCategory.HEAD
		||	editPartsData.Category == (int)BattleConst.eEditPartsCategory.MASK )
		{
			int	MASK = MonoSingleton<UserData>.instance.GetEditPartsIdSelectMode(BattleConst.eEditPartsType.MASK);
			if( MASK != 233 )
			{
				m_PlayerController.SetEditParts( 233, 0 );
				m_TabBodyEdit.SetSelectPartsID( TabBodyEdit.eTotalDecideParts.HEAD_MASK, 233 );
			}
		}


		// The look changes only outside dress-up or in dress-up select mode 0; otherwise only the
		// adjustments above and the parameter refresh apply.
		if( MonoSingleton<UserData>.instance.IsDressup )
		{
			if( MonoSingleton<UserData>.instance.EditPartsSelectMode == 0 )
			{
				m_PlayerController.SetEditParts(partsId, partsColor);
				m_LastPartsJson	= m_PlayerController.GetEditPartsSaveData();
				MonoSingleton<UserData>.instance.SetEditPartsId(m_LastPartsJson);
			}
		}
		else
		{
			m_PlayerController.SetEditParts(partsId, partsColor);
			m_LastPartsJson	= m_PlayerController.GetEditPartsSaveData();
			MonoSingleton<UserData>.instance.SetEditPartsId(m_LastPartsJson);
		}

		// Reapplies the full parameters and redraws the menu so shown values follow the new part.
		if( updateParam )
		{
			MonoSingleton<UserData>.instance.ApplyFullParam();
			m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
		}

		m_TabBodyEdit.SetDisableChangeEquipToLookButton( false );
	}


	/// <summary>
	/// Parameter-side counterpart: the same dependent rules are written into the parameter ids, and
	/// the partner model itself changes only in dress-up with a select mode other than 0.
	/// </summary>
	void ChangeEnemyParts(int partsId)
	{
		if( partsId <= 0 )	return;

		EditPartsData	editPartsData	= MonoSingleton<EditPartsInfo>.instance.GetData(partsId);
		if( editPartsData.Category != (int)BattleConst.eEditPartsCategory.DRARIREN )
		{
			int		DRARIREN = MonoSingleton<UserData>.instance.GetEditPartsIconIdSelectMode(BattleConst.eEditPartsCategory.DRARIREN);
			if( DRARIREN > 0 )
			{
				m_TabBodyEdit.SetSelectPartsID( TabBodyEdit.eTotalDecideParts.PACKAGE_SET, 0 );
				MonoSingleton<UserData>.instance.SetEditPartsParamId( BattleConst.eEditPartsType.DRARIREN, 0 );
			}
		}


		if( editPartsData.Category == (int)BattleConst.eEditPartsCategory.HEAD
		||	editPartsData.Category == (int)BattleConst.eEditPartsCategory.MASK )
		{
			int	MASK = MonoSingleton<UserData>.instance.GetEditPartsIdSelectMode(BattleConst.eEditPartsType.MASK);
			if( MASK != 233 )
			{
				m_EnemyController.SetEditParts( 233, 0 );
				m_TabBodyEdit.SetSelectPartsID( TabBodyEdit.eTotalDecideParts.HEAD_MASK, 233 );
				MonoSingleton<UserData>.instance.SetEditPartsParamId( BattleConst.eEditPartsType.MASK, 233 );
			}
		}


		if( MonoSingleton<UserData>.instance.IsDressup )
		{
			if( MonoSingleton<UserData>.instance.EditPartsSelectMode != 0 )
			{
				m_EnemyController.SetEditParts(partsId, 0);
			}
		}

		m_TabBodyEdit.SetDisableChangeEquipToLookButton( false );
	}


	/// <summary>
	/// Outside dress-up, adjusts only the parameter ids for the dependent rules and reapplies the
	/// full parameters if one changed; the chosen part itself is not written here.
	/// </summary>
	void ChangeEnemyPartsParamOnly(int partsId)
	{
		if( MonoSingleton<UserData>.instance.IsDressup )	return;
		if( partsId <= 0 )	return;

		bool	enemyChange = false;
		EditPartsData	editPartsData	= MonoSingleton<EditPartsInfo>.instance.GetData(partsId);
		if( editPartsData.Category != (int)BattleConst.eEditPartsCategory.DRARIREN )
		{
			int		DRARIREN = MonoSingleton<UserData>.instance.GetEditPartsParamId(BattleConst.eEditPartsType.DRARIREN);
			if( DRARIREN > 0 )
			{
				MonoSingleton<UserData>.instance.SetEditPartsParamId( BattleConst.eEditPartsType.DRARIREN, 0 );
				enemyChange	= true;
			}
		}


		if( editPartsData.Category == (int)BattleConst.eEditPartsCategory.HEAD
		||	editPartsData.Category == (int)BattleConst.eEditPartsCategory.MASK )
		{
			int		MASK = MonoSingleton<UserData>.instance.GetEditPartsParamId(BattleConst.eEditPartsType.MASK);
			if( MASK != 233 )
			{
				MonoSingleton<UserData>.instance.SetEditPartsParamId( BattleConst.eEditPartsType.MASK, 233 );
				enemyChange	= true;
			}
		}


		if( enemyChange )
		{
			MonoSingleton<UserData>.instance.ApplyFullParam();
			m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
		}
	}


	/// <summary>
	/// Clearing m_InitPhase makes the new phase run its setup half on its next frame; callers that
	/// set m_InitPhase afterwards skip it. next defaults to NULL and is read only by FADE_IN,
	/// FADE_OUT and WAIT.
	/// </summary>
	void ChangePhase(ePhase phase, ePhase next = ePhase.NULL)
	{
		m_Phase		= phase;
		m_NextPhase	= next;
		m_InitPhase	= false;
	}


	/// <summary>
	/// Fades out and then runs phaseNextLevel, which loads the scene chosen from m_NextScene.
	/// </summary>
	void TransNextScene(eNextScene scene)
	{
		ChangePhase(ePhase.FADE_OUT, ePhase.NEXT_LEVEL);
		m_NextScene	= scene;
	}
}
