/*
 * Runs the status screen as a phase machine that Update advances once per frame. Awake resets
 * state, may create a tutorial manager, starts the menu music and enters COMMUNICATION. That phase
 * makes six server requests in turn, then LOAD_DATA builds sprites, swipe and pinch input and the
 * menu bar, waits briefly, sets up the display and fades in to MAIN or TUTORIAL. Leaving goes
 * through TransNextScene, which first sends the user data, then fades out, saves and loads the
 * scene picked from m_NextScene and s_SourceScene. ChangePhase clears m_InitPhase, so each phase
 * runs its one-time setup on its first frame.
 */
using UnityEngine;

/// <summary>
/// ステータス
/// </summary>
public class Status : MonoBehaviour
{
	// Private enum.
	private enum eLayout
	{
		/// <summary>
		/// START shares value 0 with PLATE_STATUS. MAX is the entry count passed to
		/// CreateSpriteInitArray, and phaseLoadData reads entry i for eSprite i, so both enums must
		/// keep the same order.
		/// </summary>
		START = 0,

		PLATE_STATUS = START,
		PLATE_STATUS_TITLE,
		BODY_BUTTON_FLASH,
		BODY_EDIT_ICON_FLASH,
		BACK_BUTTON_FLASH,

		MAX
	}

	private enum eLoadKind
	{
		/// <summary>
		/// One value per startup request. MAX (6) is the number of requests phaseCommunication
		/// makes, and its request array lists the same six kinds in this order.
		/// </summary>
		PERFORMANCE,
		VOICE,
		HAVE_SKILL,
		HAVE_ACHIEVEMENT,
		CHAMPION,
		MISSION,

		MAX,
		NULL	= -1
	}

	public enum eNextScene
	{
		/// <summary>
		/// MAIN_MENU and MAIN_MENU_TAG are also used as values of s_SourceScene, to choose which
		/// menu scene BACK returns to.
		/// </summary>
		MAIN_MENU,
		MAIN_MENU_TAG,
		PURCHASE,

		MAX,
		NULL	= -1
	}

	// スキル一覧のレベル絞り込み(0..5 が各レベル、6 が全レベル: Training の並べ替えの段階).
	public enum SKILL_MARK
	{
		FREEDOM = 6,	// 絞り込みなし(全レベル)
	}

	private enum ePhase
	{
		COMMUNICATION, // 通信待ち.
		LOAD_DATA, // データの読み込み.
		INIT_DISP, // 表示の初期化.
		MAIN, // メインメニュー.
		SELECT_RECHARGE, // 回復項目選択.
		COMMUNICATION_UPDATE_USER_DATA, // ユーザーデータ反映通知.
		TUTORIAL, // チュートリアル.
		FADE_IN, // フェードイン.
		FADE_OUT, // フェードアウト.
		WAIT, // 待機.
		NEXT_LEVEL, // シーン移行.

		MAX,
		NULL = -1
	}

	/// <summary>
	/// Indexes m_Sprite and, through the same index, m_SpriteInit, so the order must match eLayout.
	/// </summary>
	private enum eSprite
	{
		PLATE_STATUS = 0,
		PLATE_STATUS_TITLE,
		BODY_BUTTON_FLASH,
		BODY_EDIT_ICON_FLASH,
		BACK_BUTTON_FLASH,

		MAX,
	}

	private enum eSwipe
	{
		/// <summary>
		/// The one swipe handles both axes: horizontal scroll turns the model and vertical scroll
		/// moves it up and down.
		/// </summary>
		ROTATE_PLAYER,
		
		MAX,
		NULL	= -1
	}

	// const values.
	private const float MAX_PLAYER_POS_X = -1.0f;
	private const float MAX_PLAYER_POS_Y = -1.15f;
	private const float MAX_PLAYER_POS_Z = 3.8f;
	private const float MIN_PLAYER_POS_RATE = 0.3f;
	private const float MIN_PLAYER_POS_X = -0.3f;
	private const float MIN_PLAYER_POS_Y = -1.15f;
	private const float MIN_PLAYER_POS_Z = 1.14f;
	/// <summary>
	/// Pinch rate 1 puts the model at the MAX position and rate 0 at the MIN position. The
	/// differences are X -0.7, Y 0 and Z 2.66; only x and z are interpolated.
	/// </summary>
	private const float DIF_PLAYER_POS_X = MAX_PLAYER_POS_X - MIN_PLAYER_POS_X;
	private const float DIF_PLAYER_POS_Y = MAX_PLAYER_POS_Y - MIN_PLAYER_POS_Y;
	private const float DIF_PLAYER_POS_Z = MAX_PLAYER_POS_Z - MIN_PLAYER_POS_Z;

	/// <summary>
	/// Horizontal scroll counts half-degrees. The start scroll (360 - 165) * 2 = 390 maps back to
	/// 360 - 390 / 2 = 165 degrees in UpdatePlayerModel.
	/// </summary>
	private const float INIT_PLAYER_ROT_Y = 165.0f;
	private const float PLAYER_ROTATE_RATE = 2.0f;

	/// <summary>
	/// The vertical scroll range is 0..200 and starts at 200 * 0.6 = 120. CAMERA_MOVE_Y_MAX scales
	/// the normalized scroll into the height offset.
	/// </summary>
	private const float CAMERA_Y_INIT_RATE = 0.6f;
	private const float CAMERA_Y_MAX = 0.3f;
	private const float CAMERA_MOVE_Y_MAX = -1.0f;
	private const float CAMERA_MOVE_Y_SCREEN = 200.0f;

	/// <summary>
	/// The pinch starts at 40 of 0..100, giving rate 1 - 40 / 100 = 0.6: x = -0.3 + -0.7 * 0.6 =
	/// -0.72, z = 1.14 + 2.66 * 0.6 = 2.736.
	/// </summary>
	private const float PINCH_MIN = 0.0f;
	private const float PINCH_MAX = 100.0f;
	private const float PINCH_INIT = 40.0f;
	private const float PINCH_RATE = 0.3f;

	// private members.
	[SerializeField] private GameObject m_Gui;
	/// <summary>
	/// Layout text that CreateSpriteInitArray turns into one init entry per eLayout value.
	/// </summary>
	[SerializeField] private TextAsset m_SpriteLayout;

	[SerializeField] private GameObject m_MainMenuInterfacePrefab;
	[SerializeField] private GameObject m_TabStatusViewPrefab;
	[SerializeField] private GameObject m_WindowCamera3Prefab;
	[SerializeField] private GameObject m_TutorialManPrefab;

	private GameSpriteMan.SpriteInit[] m_SpriteInit = null;
	private GameSprite2D[] m_Sprite = null;
	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit = null;
	private GameButton[] m_Button = null;

	/// <summary>
	/// Assigned in phaseLoadData and null before it, so only phases after LOAD_DATA may use these.
	/// </summary>
	private MainMenuInterface m_MainMenuGUI = null;
	private TabStatusView m_TabStatusView = null;

	private GameObject m_PlayerWrestler = null;
	private WrestlerController m_PlayerController = null;

	// シーン遷移用.
	private eNextScene	m_NextScene = eNextScene.NULL;

	// 状態遷移用.
	private ePhase	m_Phase = ePhase.NULL;
	/// <summary>
	/// Target phase for FADE_IN, FADE_OUT and WAIT, which move to it once they finish.
	/// </summary>
	private ePhase	m_NextPhase = ePhase.NULL;
	/// <summary>
	/// False on entry to a phase. Handlers set it true after their first-frame setup.
	/// </summary>
	private bool	m_InitPhase = false;
	/// <summary>
	/// Seconds left in WAIT, counted down by frame time.
	/// </summary>
	private float	m_WaitTimer = 0.0f;

	/// <summary>
	/// Per-frame input flag. Each consumer that uses the input clears it so later consumers skip
	/// it.
	/// </summary>
	private bool	m_InputEnable = false;
	/// <summary>
	/// Copied from the status view in phaseMain. When set, the next frame's UpdateInputCommon skips
	/// the menu bar.
	/// </summary>
	private bool	m_DisableInput = false;

	/// <summary>
	/// Index of the current startup request, 0..5.
	/// </summary>
	private int m_LoadDataNum = 0;

	// 通信後のアクション.
	private MainMenuInterface.eAction	m_RechargeAction = MainMenuInterface.eAction.NULL;

	// スワイプ操作用.
	private InputSwipe[] m_InputSwipe = null;
	private InputPinch m_InputPinch = null;
	private float[] m_Scroll = null;

	// チュートリアル用.
	private TutorialMan m_TutorialMan = null;
	/// <summary>
	/// Steps 0, 1 and 2 of the paused body-button tutorial step; reset to 0 whenever the tutorial
	/// advances.
	/// </summary>
	private int m_TutorialCount = 0;

	/// <summary>
	/// Static, so the value is kept across scene loads. phaseNextLevel reads it to pick the menu
	/// scene to return to.
	/// </summary>
	public static eNextScene	s_SourceScene = eNextScene.MAIN_MENU;
	
	// Function.

	// パラメータ初期化.
	void Awake()
	{
		// GLobalScriptManを付加.
		gameObject.AddComponent<GlobalScriptManLoader>();

		// 通信ハンドラを追加.
		MenuServerDataMan.AddComponent();

		MenuCommon.InitializeScene();

		// 固有変数の初期化.
		MonoSingleton<UserData>.instance.GameMatchMode	= UserData.eMatch.SINGLE;
		m_NextScene			= eNextScene.NULL;
		m_Phase				= ePhase.NULL;
		m_NextPhase			= ePhase.NULL;
		m_InitPhase			= false;
		m_WaitTimer			= 0.0f;

		m_InputEnable		= false;
		m_DisableInput		= false;

		m_LoadDataNum = 0;

		m_RechargeAction = MainMenuInterface.eAction.NULL;
		// One scroll value per eSwipe entry, all starting at 0.
		m_Scroll				= new float[(int)eSwipe.MAX];
		for( int i = 0; i < (int)eSwipe.MAX; ++i )
		{
			m_Scroll[i]			= 0.0f;
		}
		m_TutorialMan = null;
		m_TutorialCount = 0;
		TutorialMan.eScene scene = TutorialMan.eScene.PROFILE;
		// The manager exists only when the PROFILE tutorial is enabled. Otherwise m_TutorialMan
		// stays null and phaseInitDisp goes straight to MAIN.
		if( TutorialMan.IsEnableTutorial(scene) == true )
		{
			GameObject tutorialObj = (GameObject)Instantiate(m_TutorialManPrefab);
			m_TutorialMan = tutorialObj.GetComponent<TutorialMan>();
			m_TutorialMan.transform.parent = transform;
			m_TutorialMan.Init(scene);
		}

		// The menu music is started here and set to loop.
		MonoSingleton<GameBgmMan>.instance.Play(GameBgmMan.eBgmNum.MENU_BGM);
		MonoSingleton<GameBgmMan>.instance.SetLoop(true);

		// 初期フェーズを設定.
		ChangePhase( ePhase.COMMUNICATION );
	}

	// 更新.
	void Update()
	{
		// フェーズ毎の更新.
		switch( m_Phase )
		{
		// Exactly one handler runs per frame. NULL and MAX match no case and do nothing.
		case ePhase.COMMUNICATION:					phaseCommunication();					break;
		case ePhase.LOAD_DATA:						phaseLoadData();						break;
		case ePhase.INIT_DISP:						phaseInitDisp();						break;
		case ePhase.MAIN:							phaseMain();							break;
		case ePhase.SELECT_RECHARGE:				phaseSelectRecharge();					break;
		case ePhase.COMMUNICATION_UPDATE_USER_DATA:	phaseCommunicationUpdateUserData();		break;
		case ePhase.TUTORIAL:						phaseTutorial();						break;
		case ePhase.FADE_IN:						phaseFadeIn();							break;
		case ePhase.FADE_OUT:						phaseFadeOut();							break;
		case ePhase.WAIT:							phaseWait();							break;
		case ePhase.NEXT_LEVEL:						phaseNextLevel();						break;
		}
	}

	// 通信待ち.
	private void phaseCommunication()
	{
		// 初期化.
		if( m_InitPhase == false )
		{
			MenuServerDataMan.eKind[] kind = new MenuServerDataMan.eKind[]
			{
				MenuServerDataMan.eKind.RECEIVE_PERFORMANCE,
				MenuServerDataMan.eKind.RECEIVE_VOICE,
				MenuServerDataMan.eKind.RECEIVE_HAVE_SKILL,
				MenuServerDataMan.eKind.RECEIVE_HAVE_ACHIEVEMENT,
				MenuServerDataMan.eKind.RECEIVE_CHAMPION,
				MenuServerDataMan.eKind.RECEIVE_MISSION,
			};
			// One request per round, chosen by m_LoadDataNum. Clearing m_InitPhase below starts
			// the next round.
			MenuServerDataMan.GetComponent().Request( kind[m_LoadDataNum] );

			// アイコン表示登録.
			MonoSingleton<IconMan>.instance.Set(IconMan.eKind.COMMUNICATION);

			// 初期化完了.
			m_InitPhase = true;
		}
		else
		{
			// 通信完了待ち.
			if(MenuServerDataMan.GetComponent().IsComplete())
			{
				// After the sixth request completes, ++m_LoadDataNum gives 6, which is not below
				// 6, so the loop ends and LOAD_DATA begins.
				int maxDataNum = (int)eLoadKind.MAX;

				// 通信完了.
				// 残りの通信を進める.
				if(++m_LoadDataNum < maxDataNum )
				{
					m_InitPhase = false;
				}
				else
				{
					// アイコン表示解除.
					MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);
					
					MenuServerDataMan.GetComponent().ClearContinueFlag();

					// 次のフェーズへ.
					ChangePhase( ePhase.LOAD_DATA );
				}
			}
		}
	}
	
	// データの読み込み.
	private void phaseLoadData()
	{
		// スプライトの読み込み.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout, (int)eLayout.MAX);

		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for( int i = 0; i < (int)eSprite.MAX; ++i )
		{
			int key = i;
			// The loop uses i both as the sprite slot and as the layout key, which relies on
			// eSprite matching eLayout.
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[key], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_Sprite[i].SetLayer( GameSpriteMan.eLayer.FRONT );
		}
		// The loop put every sprite on FRONT. This one is moved to WINDOW_1 afterwards.
		m_Sprite[(int)eSprite.BODY_EDIT_ICON_FLASH].SetLayer( GameSpriteMan.eLayer.WINDOW_1 );

		// The flash sprites stay hidden until the tutorial shows them.
		m_Sprite[(int)eSprite.BODY_BUTTON_FLASH].SetVisible( false );
		m_Sprite[(int)eSprite.BODY_EDIT_ICON_FLASH].SetVisible( false );
		m_Sprite[(int)eSprite.BACK_BUTTON_FLASH].SetVisible( false );
		m_Sprite[(int)eSprite.PLATE_STATUS].SetVisible( false );


		m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];
		// Swipes count only inside this 576 x 640 area.
		Rect clip_rect = new Rect(0,0,576,640);

		// Covers index 0 only, the ROTATE_PLAYER entry.
		for( int i = 0 ; i <= (int)eSwipe.ROTATE_PLAYER; ++i )
		{
			m_InputSwipe[i] = new InputSwipe();
			m_InputSwipe[i].SetSwipeParamSlideOnly();
			m_InputSwipe[i].SetScrollLoop(true);
			m_InputSwipe[i].SetEnableArea(clip_rect);
			// Range 0..720 with looping, so rotation wraps. It starts at 390, which is 165
			// degrees.
			m_InputSwipe[i].Initialize(0.0f, 360.0f / 0.5f, (360.0f - INIT_PLAYER_ROT_Y) * 2.0f, (int)eSwipe.ROTATE_PLAYER);
			// Vertical range 0..200, starting at 120.
			m_InputSwipe[i].InitializeVertical(0.0f, CAMERA_MOVE_Y_SCREEN, CAMERA_MOVE_Y_SCREEN * CAMERA_Y_INIT_RATE, (int)eSwipe.ROTATE_PLAYER);
		}

		// Initialize pinch.
		m_InputPinch = new InputPinch();
		m_InputPinch.Initialize(PINCH_MIN, PINCH_MAX, PINCH_INIT, PINCH_RATE);
		// Update(false) pushes the start value to the UI without reading touches.
		m_InputPinch.Update(false);	// Set UI value.

		// レスラー.
		m_PlayerWrestler = GameObject.Find( "PlayerWrestler" );
		m_PlayerController = m_PlayerWrestler.GetComponent<WrestlerController>();
		
		// コミュニケーション起動中に戻ってきた場合を考慮する.
		GameObject mainMenuParent = GameObject.Find( "PARENT_MAIN_MENU_UI" );
		if( mainMenuParent == null )
		{
			// 作成.
			mainMenuParent = new GameObject( "PARENT_MAIN_MENU_UI" );
			DontDestroyOnLoad(mainMenuParent);
		}

		Transform value = mainMenuParent.transform.Find( "MAIN_MENU_UI" );
		if( value == null )
		{
			// メニューバー.
			GameObject mmui = (GameObject)Instantiate( m_MainMenuInterfacePrefab );
			m_MainMenuGUI = mmui.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Init( MainMenuInterface.eBGType.NORMAL,
								GameSpriteMan.eLayer.WINDOW_3, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK );
			// Renamed so a later visit finds it through transform.Find.
			mmui.transform.name = "MAIN_MENU_UI";
			m_MainMenuGUI.transform.parent = mainMenuParent.transform;
		}
		else
		{
			GameObject mmui = value.gameObject;
			m_MainMenuGUI = mmui.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Reinit( MainMenuInterface.eBGType.NORMAL,
								GameSpriteMan.eLayer.WINDOW_3, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK );
		}

		// ステータス画面.
		GameObject tabSV = (GameObject)Instantiate( m_TabStatusViewPrefab );
		m_TabStatusView = tabSV.GetComponent<TabStatusView>();
		m_TabStatusView.Init();

		// カメラリセット.
		Camera camera = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );
		// Puts the 3D camera back at the origin with no rotation.
		camera.gameObject.transform.position = Vector3.zero;
		camera.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);

		GameObject window3 = (GameObject)Instantiate(m_WindowCamera3Prefab);
		window3.transform.parent = null;

		// Waits 0.1 s in WAIT before INIT_DISP runs.
		ChangePhase(ePhase.WAIT,ePhase.INIT_DISP);
		m_WaitTimer = 0.1f;
	}
	
	// 表示の初期化.
	private void phaseInitDisp()
	{
		// プレイヤー表示初期化.
		m_PlayerWrestler.transform.localPosition = new Vector3(MIN_PLAYER_POS_X, MIN_PLAYER_POS_Y, MIN_PLAYER_POS_Z);
		m_PlayerWrestler.transform.localRotation = Quaternion.Euler(0.0f, INIT_PLAYER_ROT_Y, 0.0f);

		// Pinch update.
		float pinch = m_InputPinch.GetPinch();
		float rate = 1.0f - pinch / PINCH_MAX;

		Vector3 dif_max_min_pos = new Vector3(DIF_PLAYER_POS_X, DIF_PLAYER_POS_Y, DIF_PLAYER_POS_Z);
		Vector3 player_pos = m_PlayerWrestler.transform.localPosition;
		player_pos.x = MIN_PLAYER_POS_X + dif_max_min_pos.x * rate;
		player_pos.z = MIN_PLAYER_POS_Z + dif_max_min_pos.z * rate;
		m_PlayerWrestler.transform.localPosition = player_pos;

		// モーション初期化.
		m_PlayerController.CommonPlay(BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK );

		// メインメニュー.
		m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );
		m_MainMenuGUI.SetEnableCommunicationMainMenu( true, true );

		m_TabStatusView.InitDisp();

		// Passing false applies the start rotation and height from the swipe values without
		// reading input.
		UpdatePlayerModel(false);

		// The tutorial runs only if a manager was created and reports it is ready.
		if( m_TutorialMan == null || !m_TutorialMan.IsReady() )
		{
			ChangePhase( ePhase.FADE_IN, ePhase.MAIN );
		}
		else
		{
			ChangePhase( ePhase.FADE_IN, ePhase.TUTORIAL );
		}
	}

	// メインメニュー.
	private void phaseMain()
	{
		// 入力.
		m_InputEnable = true;
		// UpdateInputCommon returns false when it has changed phase or handled a process result.
		// The early return then skips the status view for this frame.
		m_InputEnable = UpdateInputCommon(m_InputEnable);
		if( m_InputEnable == false )
		{
			return;
		}
		// If the status view used the input, the 3D model gets none.
		m_InputEnable &= m_TabStatusView.UpdateInput(m_InputEnable) ? false : true;

		// Get information from the status view.
		TabStatusView.ConnectData connectData = m_TabStatusView.GetConnectData();

		// Control 3D models.
		if( connectData.m_EnableControl3D == true )
		{
			m_InputEnable = UpdatePlayerModel(m_InputEnable);
		}

		// Takes effect on the next frame's UpdateInputCommon.
		m_DisableInput = connectData.m_DisableParentInput;
	}

	// 回復項目選択.
	private void phaseSelectRecharge()
	{
		// 初期化.
		if( m_InitPhase == false )
		{
			Debug.Log( "Trans before recharge : act["
						+ MonoSingleton<UserData>.instance.ActionPoint + " / "
						+ MonoSingleton<UserData>.instance.MaxActionPoint + "]" );

			// The first frame opens recharge selection and locks the status view. It returns so
			// that input starts on the next frame.
			m_MainMenuGUI.SetSelectRecharge();
			m_TabStatusView.SetDisableInput(true);

			// 初期化完了.
			m_InitPhase = true;
			return;
		}

		// 入力.
		m_InputEnable = true;
		// The code below runs only after selection ends, the recharge is no longer in progress and
		// the item-use wait has finished.
		m_InputEnable &= m_MainMenuGUI.UpdateInput(m_InputEnable) ? false : true;
		if( m_MainMenuGUI.IsSelectRecharge() )
		{
			return;
		}

		// 通信中は実行しない.
		if( m_MainMenuGUI.IsRecharge() )
		{
			return;
		}

		// アイテム消費処理がまだの場合は抜ける.
		if( m_MainMenuGUI.IsCommunicationWaitUseConsumeItem() == false )
		{
			return;
		}

		// 回復処理後のアクション.
		{
			MainMenuInterface.eAction action = m_MainMenuGUI.GetAction();
			ePhase changePhase = ePhase.MAIN;

			m_TabStatusView.SetDisableInput(false);

			// After a recharge or a stamina drink, a recharge that was forced by a failed massage
			// or rehabilitation sends that request again. m_RechargeAction records which one.
			if( action == MainMenuInterface.eAction.NJG_RECHARGE )
			{
				// 表示初期化.
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );

				ChangePhase(changePhase);

				if( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE
						|| m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION )
				{
					// リハビリ選択完了.
					// マッサージ/リハビリの再通信.
					m_MainMenuGUI.SetCommunicationRehabilitation();
				}
			}
			else if( action == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK )
			{
				// 表示初期化.
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );

				// 通信を使用するので.
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				// The continue flag is cleared before the phase change.
				ChangePhase(changePhase);

				if( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE
						|| m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION )
				{
					// リハビリ選択完了.
					// マッサージ/リハビリの再通信.
					m_MainMenuGUI.SetCommunicationRehabilitation();
				}
			}
			else if( action == MainMenuInterface.eAction.PURCHASE )
			{
				// 課金.
				TransNextScene( eNextScene.PURCHASE );
			}
			else
			{
				// 表示初期化必要なし.
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				// Any other action returns to MAIN without resetting the menu display.
				ChangePhase(changePhase);
			}
		}
	}

	// ユーザーデータ反映通知.
	private void phaseCommunicationUpdateUserData()
	{
		// 初期化.
		if( m_InitPhase == false )
		{
			// モデル情報がためられているならまだ送信しない.
			if( MenuServerDataMan.GetComponent().IsContinueFlag() )
			{
				// m_InitPhase stays false, so the check repeats every frame until the flag clears.
				return;
			}

			// 通信開始.
			if( MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA ) == false )
			{
				// 通信できない.
				return;
			}
			// 表示情報を変更.
			m_MainMenuGUI.SetEnableCommunicationMainMenu( false, false );
		
			// 初期化完了.
			m_InitPhase = true;
		}
		else
		{
			// 通信完了待ち.
			if(MenuServerDataMan.GetComponent().IsComplete())
			{
				// 通信完了.
				MenuServerDataMan.GetComponent().ClearContinueFlag();

				// 通信終了.
				ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
			}
		}
	}
	
	// チュートリアル.
	private void phaseTutorial()
	{
		if( m_InitPhase == false )
		{
			m_TutorialMan.Play();
			m_InitPhase = true;
			return;
		}

		// Each time the tutorial advances, the paused-step counter starts over.
		if( m_TutorialMan.IsAdvance() )
		{
			m_TutorialCount = 0;
		}

		// On finish, the flash sprites are hidden and control returns to MAIN, which does not read
		// m_InitPhase.
		if( m_TutorialMan.IsFinish() )
		{
			m_Sprite[(int)eSprite.BODY_BUTTON_FLASH].SetVisible( false );
			m_Sprite[(int)eSprite.BODY_EDIT_ICON_FLASH].SetVisible( false );
			m_Sprite[(int)eSprite.BACK_BUTTON_FLASH].SetVisible( false );

			// 終了したらメインメニューに戻る.
			ChangePhase( ePhase.MAIN );
			m_InitPhase = true;
			return;
		}

		// The current message decides which flash sprite is shown or hidden.
		int messageNum = m_TutorialMan.GetAppearMessage();
		if( (int)TutorialMan.eMessageList.STATUS_BODY_BUTTON == messageNum )
		{
			m_Sprite[(int)eSprite.BODY_BUTTON_FLASH].SetVisible( true );
			m_Sprite[(int)eSprite.BODY_BUTTON_FLASH].AnimPlay(0);
		}
		else
		if( (int)TutorialMan.eMessageList.STATUS_CANCEL_BODY_BUTTON == messageNum )
		{
			m_Sprite[(int)eSprite.BODY_BUTTON_FLASH].SetVisible( false );
		}
		else
		if( (int)TutorialMan.eMessageList.STATUS_CANCEL_BACK_BUTTON == messageNum )
		{
			m_Sprite[(int)eSprite.BODY_EDIT_ICON_FLASH].SetVisible( false );
			m_Sprite[(int)eSprite.BACK_BUTTON_FLASH].SetVisible( true );
			m_Sprite[(int)eSprite.BACK_BUTTON_FLASH].AnimPlay(0);
		}

		if( m_TutorialMan.IsPause() )
		{
			int lastMessageNum = m_TutorialMan.GetLastAppearMessage();
			if( (int)TutorialMan.eMessageList.STATUS_BODY_BUTTON == lastMessageNum )
			{
				// On the first paused frame the sound plays. On the next, the tutorial is told to
				// advance. The count then stays at 2 until IsAdvance resets it.
				if( m_TutorialCount == 0 )
				{
					m_TutorialCount = 1;
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
				}
				else
				if( m_TutorialCount == 1 )
				{
					// 進める.
					m_TutorialMan.RequestOutputAdvance();
					m_TutorialCount = 2;
				}
			}
		}
	}
	
	// フェードイン.
	private void phaseFadeIn()
	{
		// Polls the fade every frame and moves to m_NextPhase once it returns true.
		if( MonoSingleton<FadeScreen>.instance.FadeIn() == true )
		{
			ChangePhase(m_NextPhase);
		}
	}
	
	// フェードアウト.
	private void phaseFadeOut()
	{
		if( MonoSingleton<FadeScreen>.instance.FadeOut() == true )
		{
			ChangePhase(m_NextPhase);
		}
	}

	// 待機.
	private void phaseWait()
	{
		// For example, 0.1 s at 60 fps lasts about 6 frames.
		m_WaitTimer -= Time.deltaTime;
		if( m_WaitTimer <= 0.0f )
		{
			ChangePhase(m_NextPhase);
		}
	}
	
	// シーン移行.
	private void phaseNextLevel()
	{
		// Tears down the screen, saves the user data, hides the model, resets the camera and
		// clears the cache before loading the next scene.
		MenuCommon.FinalizeScene();
		m_TabStatusView.Finish();

		// ユーザーデータ保存.
		MonoSingleton<UserData>.instance.Save();

		// GUIのモデルを動かす処理.
		m_PlayerWrestler.transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
		m_PlayerWrestler.transform.localRotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );
		Camera camera = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );
		camera.gameObject.transform.localPosition = Vector3.zero;
		camera.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);

		// データをクリア.
		MonoSingleton<GameDataMan>.instance.CacheClear();

		// MAIN_MENU_TAG loads MainMenuTag. Any other source loads MainMenu.
		if( m_NextScene == eNextScene.MAIN_MENU )
		{
			// シーンを読み込む.
			if( s_SourceScene == eNextScene.MAIN_MENU )
			{
				Application.LoadLevel( "MainMenu" );
			}
			else
			if( s_SourceScene == eNextScene.MAIN_MENU_TAG )
			{
				Application.LoadLevel( "MainMenuTag" );
			}
			else
			{
				Application.LoadLevel( "MainMenu" );
			}
		}
		else
		if( m_NextScene == eNextScene.PURCHASE )
		{
			// Records this screen as Purchase's source before loading it.
			Purchase.s_SourceScene = Purchase.eNextScene.STATUS;
			Application.LoadLevel( "Purchase" );
		}
	}

	/// <summary>
	/// Applies the pinch first, then the swipe. Each one consumes the input it used, and the method
	/// returns whatever input is left.
	/// </summary>
	private bool UpdatePlayerModel(bool inputEnable)
	{
		float swipe_move = 0.0f;

		m_InputPinch.Update( inputEnable );
		float pinch = m_InputPinch.GetPinch();
		float rate = 1.0f - pinch / PINCH_MAX;

		Vector3 dif_max_min_pos = new Vector3(DIF_PLAYER_POS_X, DIF_PLAYER_POS_Y, DIF_PLAYER_POS_Z);
		Vector3 player_pos = m_PlayerWrestler.transform.localPosition;
		player_pos.x = MIN_PLAYER_POS_X + dif_max_min_pos.x * rate;
		player_pos.z = MIN_PLAYER_POS_Z + dif_max_min_pos.z * rate;
		m_PlayerWrestler.transform.localPosition = player_pos;

		// While pinching, the swipe gets no input.
		inputEnable &= m_InputPinch.IsPinch() ? false : true;

		// 入力更新.
		m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].Update( inputEnable );

		// プレイヤー回転.
		float yrot = m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].GetScrollH();
		// Scroll 390 gives 165 degrees, 0 gives 360 and 720 gives 0.
		yrot = 360.0f - yrot / 2.0f;
		m_PlayerWrestler.transform.localRotation = Quaternion.Euler( 0.0f, yrot, 0.0f );

		// カメラ.
		swipe_move = m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].GetScrollV();

		// 正規化(-1.0 ~ 1.0).
		swipe_move /= CAMERA_MOVE_Y_SCREEN;
		// Scroll 120 gives 0.6 and then -1 - 0.6 * -1 = -0.4. The result runs from -1 at scroll 0
		// to 0 at scroll 200.
		swipe_move = CAMERA_MOVE_Y_MAX - swipe_move * CAMERA_MOVE_Y_MAX;

		inputEnable &= m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].IsInput() ? false : true;

		// プレイヤーの上下移動.
		float player_y = MIN_PLAYER_POS_Y - 0.3f;
		Vector3 player_pos_temp = m_PlayerWrestler.transform.localPosition;
		player_pos_temp.y = player_y - swipe_move;
		m_PlayerWrestler.transform.localPosition = player_pos_temp;

		return inputEnable;
	}

	// 共通入力.
	private bool UpdateInputCommon(bool inputEnable)
	{
		// 無効指定されていたら動作しない.
		if(m_DisableInput)
		{
			// Returns the incoming flag unchanged, so the status view still receives input.
			return inputEnable;
		}

		// 入力.
		inputEnable &= m_MainMenuGUI.UpdateInput(inputEnable) ? false : true;
		MainMenuInterface.ConnectData connectData = m_MainMenuGUI.GetConnectData();

		// Back and purchase start the user-data send and leave the screen. A failed massage or
		// rehabilitation opens recharge selection and records which process caused it.
		switch(connectData.m_Condition)
		{
		case MainMenuInterface.eCondition.BACK_SCENE:
			{
				// メインメニュー.
				TransNextScene(eNextScene.MAIN_MENU);
				return false;
			}
		case MainMenuInterface.eCondition.PARCHASE_SCENE:
			{
				// 課金.
				TransNextScene(eNextScene.PURCHASE);
				return false;
			}
		case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS:
			{
				if(connectData.m_Failed == true)
				{
					// マッサージ後、活力不足.
					ChangePhase(ePhase.SELECT_RECHARGE);
					m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
				}
				return false;
			}
		case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS:
			{
				if(connectData.m_Failed == true)
				{
					// リハビリ後、活力不足.
					ChangePhase(ePhase.SELECT_RECHARGE);
					m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
				}
				return false;
			}
		}

		// While any recharge, massage, rehabilitation or rename window is open, the status view is
		// locked.
		bool disableInput = false;
		disableInput |= connectData.m_OpenWindowRecharge ? true : false;
		disableInput |= connectData.m_SelectMassage ? true : false;
		disableInput |= connectData.m_SelectRehabilitation ? true : false;
		disableInput |= connectData.m_SelectRecharge ? true : false;
		disableInput |= connectData.m_Rename ? true : false;
		m_TabStatusView.SetDisableInput(disableInput);

		return inputEnable;
	}

	
	// フェーズ変更.
	private void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		// Every phase change clears m_InitPhase. next defaults to NULL when the new phase needs no
		// follow-up.
		m_Phase = phase;
		m_NextPhase = next;
		m_InitPhase = false;
	}
	
	// シーン遷移.
	private void TransNextScene( eNextScene scene )
	{
		// ユーザーデータ反映通知をするため画面遷移直前に一度フェーズを入れる.
		ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA);
		m_NextScene = scene;
	}
}
