/*
 * Runs the option scene as a per-frame phase machine that Update dispatches on m_Phase. Awake
 * reuses or creates the persistent main-menu UI, spawns the option window and starts in
 * MAIN_MENU_UPDATE. After the main-menu communication ends, the flow loads the camera and player
 * wrestler, waits briefly, shows the display, fades in, and polls both UIs in SELECT. Leaving goes
 * through TransNextScene and a user-data upload. If dress-up was switched off since entry,
 * wrestler edit data is also sent before fade-out and level load. Each phase shares m_InitPhase,
 * which ChangePhase resets, so a phase sets up on its first frames and polls afterwards.
 */
#define RELEASE

using UnityEngine;

/// <summary>
/// オプション.
/// </summary>
public class Option : MonoBehaviour {
	//*************************************************
	// public.
	//*************************************************
	// 次のシーン.
	public enum eNextScene{
		/// <summary>
		/// phaseInitDisp and phaseNextLevel read these values from s_SourceScene to tell where the
		/// scene was entered from, while m_NextScene holds where to go.
		/// </summary>
		MAIN_MENU = 0,
		PURCHASE,
		TITLE,			// Loginを...
		MAIN_MENU_TAG,

		MAX,
		NULL = -1,
	};
	/// <summary>
	/// Static so it survives scene loads. TITLE makes phaseInitDisp call Open(true), MAIN_MENU_TAG
	/// makes phaseNextLevel load "MainMenuTag", and any other value returns to "MainMenu".
	/// </summary>
	public static eNextScene s_SourceScene = eNextScene.MAIN_MENU;

	//*************************************************
	// private.
	//*************************************************
	private enum ePhase{
		/// <summary>
		/// Update calls the matching phase method every frame, so each phase must return quickly
		/// and poll instead of blocking.
		/// </summary>
		MAIN_MENU_UPDATE = 0,		// メインメニュー更新.
		LOAD_DATA,					// データのロード.
		INIT_DISP,					// 初期画面.
		SELECT,						// 選択中.

		SELECT_RECHARGE,			// 購入するか選択中.

		CHECK_ACT_COMMUNICATION,	// completedして自動通信の流れ開始.
		COMMUNICATION_UPDATE_USER_DATA,	// ユーザーデータUpdate通信.
		COMMUNICATION_LOAD_WRESTLER,	// レスラー情報受信.
		COMMUNICATION_SAVE_WRESTLER,	// レスラー情報送信.

		/// <summary>
		/// These three phases move to m_NextPhase once their fade or timer finishes.
		/// </summary>
		FADE_IN,			// フェード中.
		FADE_OUT,			// フェード中.
		WAIT,				// 待ち.
		NEXT_LEVEL,			// 次のステージへ.

		MAX,
		NULL = -1,
	};

	//=========================================================================
	// インスペクター設定.
	[SerializeField]
	private GameObject m_Gui = null;
	[SerializeField]
	private GameObject m_Btn = null;
	[SerializeField]
	private GameObject m_MainMenuInterfacePrefab = null;	// メインメニューのインターフェース.
	[SerializeField]
	private GameObject m_WindowOptionPrefab = null;			// オプションウインドウ.
	[SerializeField]
	private GameObject m_WindowCamera4Prefab = null;		// 4Block用Camera.

	// クラス.
	private MainMenuInterface m_MainMenuGUI = null;										// メインメニューのインターフェース.
	private	WindowOption	m_WindowOption	= null;										// オプションウインドウ.
	private	Camera			m_WindowCamera4	= null;										// 4block用Camera.

	private GameObject m_PlayerWrestler = null;		// プレイヤーのレスラー情報.
	private WrestlerController m_PlayerController = null;

	// フェーズ.
	private ePhase m_Phase     = ePhase.NULL;
	/// <summary>
	/// m_InitPhase stays false until a phase's setup succeeds, so a setup that returns early is
	/// simply retried on the next frame.
	/// </summary>
	private ePhase m_NextPhase = ePhase.NULL;
	private bool   m_InitPhase = false;

	// 汎用.
	private float	m_WaitTimer	= 0.0f;		// 待ち時間.

	// 次のシーン.
	private eNextScene m_NextScene = eNextScene.NULL;


	/// <summary>
	/// m_InputEnable is rebuilt each SELECT frame and finally gates the option window's input.
	/// m_DisableInput is copied from the option window and skips main-menu input on the following
	/// frame.
	/// </summary>
	private bool		m_InputEnable		= false;		// 入力を有効にするか.
	private bool		m_DisableInput		= false;		// 入力を無効にするか.
	/// <summary>
	/// Snapshot of the dress-up setting at entry; a change from true to false on exit triggers the
	/// wrestler edit upload.
	/// </summary>
	private bool		m_StartDivideParts	= false;		// 開始時の着せ替えフラグ.

	/// <summary>
	/// Holds the wrestler edit JSON received in phaseCommunicationLoadWrestler, which
	/// GetEditPartsSaveDataEx parses when no player wrestler exists.
	/// </summary>
	private string		m_EditStringData	= string.Empty;

	/// <summary>
	/// Remembers which fighting-spirit action failed, so phaseSelectRecharge can restart
	/// rehabilitation communication after a recharge.
	/// </summary>
	private MainMenuInterface.eAction	m_RechargeAction = MainMenuInterface.eAction.NULL;	// 購入か選択しているメニュー.


	//=========================================================================
	// MonoBehaviour.
	//=========================================================================
	/// <summary>
	/// 生成時.
	/// </summary>
	void Awake()
	{
		//-----------------------------------------------
		// インスタンス.
		this.gameObject.AddComponent<GlobalScriptManLoader>();
		MenuServerDataMan.AddComponent();

		//-----------------------------------------------
		// シーン初期化.
		MenuCommon.InitializeScene();


		//-----------------------------------------------
		// 変数初期化.
		m_Phase			= ePhase.NULL;
		m_NextPhase		= ePhase.NULL;
		m_InitPhase		= false;
		m_WaitTimer		= 0.0f;

		m_NextScene		= eNextScene.NULL;

		m_InputEnable		= false;
		m_DisableInput		= false;
		// Compared against UserData.instance.IsDressup after TransNextScene overwrites it from the
		// option window.
		m_StartDivideParts	= UserData.instance.IsDressup;
		m_EditStringData	= string.Empty;

		m_RechargeAction	= MainMenuInterface.eAction.NULL;

		//-----------------------------------------------
		// メインメニューインターフェース.
		GameObject parentMenu = GameObject.Find("PARENT_MAIN_MENU_UI");
		// The parent is kept across scene loads with DontDestroyOnLoad, so the main-menu UI child
		// survives too. The first visit instantiates it and calls Init; later visits find
		// "MAIN_MENU_UI" and call Reinit.
		if( parentMenu == null) {
			parentMenu = new GameObject("PARENT_MAIN_MENU_UI");
			DontDestroyOnLoad(parentMenu);
		}

		Transform osanpoTransform = parentMenu.transform.Find("MAIN_MENU_UI");
		if(osanpoTransform == null)
		{
			var mainMenu = Instantiate(m_MainMenuInterfacePrefab);
			m_MainMenuGUI = mainMenu.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Init(MainMenuInterface.eBGType.STADIUM, GameSpriteMan.eLayer.WINDOW_4, GameSpriteMan.eLayer.FRONT, MainMenuInterface.eBackType.BACK);
			mainMenu.transform.name = "MAIN_MENU_UI";
			// Parenting under the persistent object is what keeps this UI alive for the next
			// visit.
			m_MainMenuGUI.transform.parent = parentMenu.transform;

		}
		else {
			var mainMenu = osanpoTransform.gameObject;
			m_MainMenuGUI = mainMenu.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Reinit(MainMenuInterface.eBGType.STADIUM, GameSpriteMan.eLayer.WINDOW_4, GameSpriteMan.eLayer.FRONT, MainMenuInterface.eBackType.BACK);
		}

		//-----------------------------------------------
		// オプションウインドウ
		{
			// The option window is created fresh for every visit, and phaseNextLevel calls Finish
			// on it before the next level loads.
			var option = Instantiate(m_WindowOptionPrefab);
			m_WindowOption = option.GetComponent<WindowOption>();
			m_WindowOption.Init(false, false);
		}


		// フェーズ変更.
		ChangePhase(ePhase.MAIN_MENU_UPDATE, ePhase.NULL);

		// BGM再生.
		GameBgmMan.instance.Play(GameBgmMan.eBgmNum.MENU_BGM);
		GameBgmMan.instance.SetLoop(true);
	}

	/// <summary>
	/// 毎フレーム.
	/// </summary>
	void Update()
	{
		switch( m_Phase )
		{
		case ePhase.MAIN_MENU_UPDATE:		phaseMainMenuUpdate();	break;
		case ePhase.LOAD_DATA:				phaseLoadData();		break;
		case ePhase.INIT_DISP:				phaseInitDisp();		break;
		case ePhase.SELECT:					phaseSelect();			break;

		case ePhase.SELECT_RECHARGE:		phaseSelectRecharge();	break;

		case ePhase.CHECK_ACT_COMMUNICATION:			phaseCheckActCommunication();			break;
		case ePhase.COMMUNICATION_UPDATE_USER_DATA:		phaseCommunicationUpdateUserData();		break;
		case ePhase.COMMUNICATION_LOAD_WRESTLER:		phaseCommunicationLoadWrestler();		break;
		case ePhase.COMMUNICATION_SAVE_WRESTLER:		phaseCommunicationSaveWrestler();		break;

		case ePhase.FADE_IN:				phaseFadeIn();			break;
		case ePhase.FADE_OUT:				phaseFadeOut();			break;
		case ePhase.WAIT:					phaseWait();			break;
		case ePhase.NEXT_LEVEL:				phaseNextLevel();		break;

		}
	}

	//=========================================================================
	// Phase.
	//=========================================================================
	/// <summary>
	/// メインメニュー更新.
	/// </summary>
	void phaseMainMenuUpdate()
	{
		// 初期化.
		if( !m_InitPhase )
		{
			// On the first frames this enables communication, and setup completes only once
			// IsCommunicationMainMenu reports true. Later frames wait until it reports false, then
			// clear the continue flag, hide the icon and move to LOAD_DATA.
			m_MainMenuGUI.SetEnableCommunicationMainMenu( true, true );
			if(!m_MainMenuGUI.IsCommunicationMainMenu()){
				return;
			}

			IconMan.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );

			// フラグ.
			m_InitPhase = true;
		}
		else {
			if( !m_MainMenuGUI.IsCommunicationMainMenu() )
			{
				MenuServerDataMan.GetComponent().ClearContinueFlag();		// 自動通信中かいなか.

				IconMan.instance.Reset( IconMan.eKind.COMMUNICATION );

				ChangePhase( ePhase.LOAD_DATA, ePhase.NULL );
			}
		}
	}

	/// <summary>
	/// データの読み込み.
	/// </summary>
	void phaseLoadData()
	{
		// データの読み込み.
		{
			{
				// The camera is detached to the scene root and is not stored in a field.
				var widowCamera = Instantiate(m_WindowCamera4Prefab);
				widowCamera.transform.parent = null;
			}

			m_PlayerWrestler = GameObject.Find( "PlayerWrestler" );
			// When no "PlayerWrestler" object exists the controller stays null, and later the edit
			// data is downloaded before it is saved.
			m_PlayerController = (m_PlayerWrestler != null) ? m_PlayerWrestler.GetComponent<WrestlerController>() : null;
		}

		// 初期画面へ.
		ChangePhase( ePhase.WAIT, ePhase.INIT_DISP );
		// phaseWait subtracts Time.deltaTime each frame. At 60 fps about 0.0167 is removed per
		// frame, so the timer reaches zero or below after 6 frames, then INIT_DISP runs.
		m_WaitTimer = 0.1f;
	}

	/// <summary>
	/// 初期画面.
	/// </summary>
	void phaseInitDisp()
	{
		//　メインメニューの画面に変更する.
		m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);

		// Only a TITLE source opens the window with true; every other source passes false.
		if(s_SourceScene == eNextScene.TITLE)
		{
			m_WindowOption.Open(true);
		} else
		{
			m_WindowOption.Open(false);
		}

		// SELECT starts only after FadeScreen reports the fade-in finished.
		ChangePhase( ePhase.FADE_IN, ePhase.SELECT );
	}

	/// <summary>
	/// 選択中.
	/// </summary>
	void phaseSelect()
	{
		// 入力.
		m_InputEnable = true;

		// While the option window asked to block its parent, the main menu gets no input.
		// m_InputEnable then stays true for the window this frame.
		if( !m_DisableInput )
		{
			// メインメニュー.
			m_InputEnable &= !(m_MainMenuGUI.UpdateInput( m_InputEnable) );

			
			// 接続情報取得.
			MainMenuInterface.ConnectData connectData = m_MainMenuGUI.GetConnectData();

			// 閉じれる状態か.
			m_InputEnable &= m_MainMenuGUI.IsClosePlayerCondition() ? true : false;
			// BACK_SCENE returns at once, so the option window is not updated that frame.
			// PARCHASE_SCENE breaks out and still updates the window below.
			switch( connectData.m_Condition )
			{
			case MainMenuInterface.eCondition.BACK_SCENE:	//戻る.
				TransNextScene( eNextScene.MAIN_MENU );
				return;
			case MainMenuInterface.eCondition.PARCHASE_SCENE:
				TransNextScene( eNextScene.PURCHASE );
				break;
			case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS:
				{
					if(connectData.m_Failed)
					{
						// A failed massage or rehabilitation switches to the yes/no recharge
						// prompt. The option window still runs for the rest of this frame.
						ChangePhase( ePhase.SELECT_RECHARGE, ePhase.NULL );
						m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
					}
					break;
				}
			case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS:
				{
					if(connectData.m_Failed)
					{
						ChangePhase( ePhase.SELECT_RECHARGE, ePhase.NULL );
						m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
					}
					break;
				}
			}
		}


		// オプションウィンドウ.
		m_WindowOption.UpdateInput( m_InputEnable );
		WindowOption.ConnectData	connectOptionData = m_WindowOption.GetConnectData();
		// Takes effect on the next frame, in the m_DisableInput check above.
		m_DisableInput = connectOptionData.m_DisableParentInput;

		// オプションも閉じるか.
		switch( connectOptionData.m_Condition )
		{
		case WindowOption.eCondition.BACK_SCENE:	//戻る.
			m_WindowOption.Close();
			// User data is saved here, and TransNextScene then sets IsDressup and starts the
			// user-data upload.
			UserData.instance.Save();
			TransNextScene( eNextScene.MAIN_MENU );
			break;

		case WindowOption.eCondition.GET_ITEM_SERIAL_CODE:
		{
			break;
		}

		case WindowOption.eCondition.GET_ITEM_GPS:
		{
			break;
		}
		}
	}

	/// <summary>
	/// 購入するか選択中.
	/// </summary>
	void phaseSelectRecharge()
	{
		// 初期化.
		if(!m_InitPhase)
		{
			Debug.Log("Trans before recharge : act[" + UserData.instance.ActionPoint + " / " + UserData.instance.MaxActionPoint + "]");

			// はい・いいえで選択させる.
			m_MainMenuGUI.SetSelectRecharge();

			// フラグ.
			m_InitPhase = true;
		}
		else
		{
			// 入力.
			m_InputEnable = true;
			// Each later check returns until the prompt, the recharge and the consume-item
			// communication have all finished, polled again every frame.
			m_InputEnable &= !(m_MainMenuGUI.UpdateInput( m_InputEnable) );


			// はい・いいえを選択しているか.
			if( m_MainMenuGUI.IsSelectRecharge() ){ return; }

			// チャージ中か.
			if( m_MainMenuGUI.IsRecharge() ){ return; }


			// チャージした後なので、通信中.
			if( !m_MainMenuGUI.IsCommunicationWaitUseConsumeItem() ){ return; }

			// NJG_RECHARGE and USE_ITEM_STAMINA_DRINK return to the default display and SELECT,
			// re-running rehabilitation communication if a fighting-spirit action had failed.
			// PURCHASE leaves the scene, and any other action just returns to SELECT.
			MainMenuInterface.eAction  mmiAction = m_MainMenuGUI.GetAction();

			ePhase				iPhase		= ePhase.SELECT;

			if( mmiAction == MainMenuInterface.eAction.NJG_RECHARGE )
			{
				m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);

				// Passing one argument sets the next phase to NULL.
				ChangePhase( iPhase );

				if( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE
				   || m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION ){
					m_MainMenuGUI.SetCommunicationRehabilitation();
				}
			}
			else if( mmiAction == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK )
			{
				// メインメニューの画面に変更する.
				m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);

				MenuServerDataMan.GetComponent().ClearContinueFlag();		// 自動通信中かいなか.
				ChangePhase( iPhase );

				if( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE
				   || m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION ){
					m_MainMenuGUI.SetCommunicationRehabilitation();
				}
			}
			else if( mmiAction == MainMenuInterface.eAction.PURCHASE )
			{
				// This starts the user-data upload before the purchase scene loads.
				TransNextScene( eNextScene.PURCHASE );
			}
			else
			{
				MenuServerDataMan.GetComponent().ClearContinueFlag();	// 自動通信中かいなか.
				ChangePhase( iPhase );
			}
		}
	}


	/// <summary>
	/// completedして自動通信の流れ開始.
	/// </summary>
	void phaseCheckActCommunication()
	{
		// 初期化.
		if(!m_InitPhase)
		{
			// 自動通信中.
			if( MenuServerDataMan.GetComponent().IsContinueFlag() ){
				// Leaving m_InitPhase false retries this check on the next frame.
				return;
			}

			// ユーザーデータ送信可能か.
			if( !MenuServerDataMan.GetComponent().IsEnableRequest( MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA ) ){
				return;
			}

			m_MainMenuGUI.SetEnableCommunicationMainMenu( false, false );

			// フラグ.
			m_InitPhase = true;
		}
		else
		{
			// 着せ替え設定が変更されて無効になったか.
			if( m_StartDivideParts != UserData.instance.IsDressup &&
			   !UserData.instance.IsDressup ){

				// レスラーパラメーター送信.
				if( m_PlayerController != null )
				{
					// This is the same dress-up branch as in phaseCommunicationUpdateUserData
					// below.
					ChangePhase( ePhase.COMMUNICATION_SAVE_WRESTLER );
				}
				else
				{
					// プレイヤーのレスラーなし.
					{
						// レスラー情報受信.
						ChangePhase( ePhase.COMMUNICATION_LOAD_WRESTLER );
					}
				}
			}
			else
			{
				ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
			}
		}
	}

	/// <summary>
	/// Setup waits for the continue flag to clear, and a rejected Request leaves m_InitPhase false
	/// so it is retried next frame. On completion, dress-up that was on at entry and is now off
	/// leads to saving the wrestler edit, loading it first when no controller exists. Otherwise the
	/// flag is cleared and the scene fades out to NEXT_LEVEL.
	/// </summary>
	void phaseCommunicationUpdateUserData()
	{
		// 初期化.
		if(!m_InitPhase)
		{
			// 自動通信中.
			if( MenuServerDataMan.GetComponent().IsContinueFlag() ){
				return;
			}

			m_MainMenuGUI.SetEnableCommunicationMainMenu( false, false );

			// ユーザーデータ送信.
			if( !MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA, 0,0, 0.0f, string.Empty, null ) ){
				return;
			}

			// フラグ.
			m_InitPhase = true;
		}
		else
		{
			// 完了.
			if( MenuServerDataMan.GetComponent().IsComplete() )
			{
				// 着せ替え設定が変更されて無効になったか.
				if( m_StartDivideParts != UserData.instance.IsDressup &&
				   !UserData.instance.IsDressup ){

					// レスラーパラメーター送信.
					if( m_PlayerController != null )
					{
						ChangePhase( ePhase.COMMUNICATION_SAVE_WRESTLER );
					}
					else
					{
						// プレイヤーのレスラーなし.
						{
							// レスラー情報受信.
							ChangePhase( ePhase.COMMUNICATION_LOAD_WRESTLER );
						}
					}
				}
				else
				{
					MenuServerDataMan.GetComponent().ClearContinueFlag();		// 自動通信中かいなか.
					ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
				}
			}
		}
	}


	/// <summary>
	/// Once the request completes, the raw response from NetworkUtility is stored in
	/// m_EditStringData for the save phase that follows.
	/// </summary>
	void phaseCommunicationLoadWrestler()
	{
		// 初期化.
		if(!m_InitPhase)
		{
			// リクエスト可能か.
			if( !MenuServerDataMan.GetComponent().IsEnableRequest( MenuServerDataMan.eKind.RECEIVE_WRESTLER_EDIT ) ){
				return;
			}

			// リクエスト.
			MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.RECEIVE_WRESTLER_EDIT, 0, 0, 0.0f, string.Empty, null );

			// アイコン.
			IconMan.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );

			// フラグ.
			m_InitPhase = true;
		}
		else
		{
			// 完了.
			if( MenuServerDataMan.GetComponent().IsComplete() )
			{
				// データ取得.
				m_EditStringData = NetworkUtility.instance.GetData();

				// 保存.
				ChangePhase( ePhase.COMMUNICATION_SAVE_WRESTLER );
			}
		}
	}

	/// <summary>
	/// Only the JSON from a GetEditPartsSaveDataEx method is sent. UserData is updated from
	/// saveData only after the request is accepted, so a rejected request changes nothing locally
	/// and is retried next frame.
	/// </summary>
	void phaseCommunicationSaveWrestler()
	{
		// 初期化.
		if(!m_InitPhase)
		{
			// リクエスト可能か.
			if( !MenuServerDataMan.GetComponent().IsEnableRequest( MenuServerDataMan.eKind.TRANSMIT_UPDATE_WRESTLER_EDIT_PARAM ) ){
				return;
			}

			// 編集データ.
			string saveData = string.Empty;
			string saveEmptyData = string.Empty;

			// レスラーがよばれてるか.
			if( m_PlayerController != null )
			{
				// 編集データ取得.
				saveData = m_PlayerController.GetEditPartsSaveData();
				saveEmptyData = m_PlayerController.GetEditPartsSaveDataEx();
			}
			else
			{
				// 編集データ取得.
				saveData = m_EditStringData;
				// Without a controller, the JSON is rebuilt from the edit data downloaded in
				// phaseCommunicationLoadWrestler.
				saveEmptyData = GetEditPartsSaveDataEx();
			}

			// 着せ替え情報.
			if( !MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_UPDATE_WRESTLER_EDIT_PARAM, saveEmptyData, string.Empty ) )
			{
				return;
			}

			// データ保存.
			UserData.instance.SetEditPartsParamId( saveData );
			// These three UserData calls run in order: edit ids, then icon id, then full
			// parameters.
			UserData.instance.SetEditPartsParamIconId();
			UserData.instance.ApplyFullParam();

			// アイコン.
			IconMan.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );

			// フラグ.
			m_InitPhase = true;

		}
		else
		{
			// 完了.
			if( MenuServerDataMan.GetComponent().IsComplete() )
			{
				MenuServerDataMan.GetComponent().ClearContinueFlag();		// 自動通信中かいなか.
				// This is the last upload of the exit flow, so it clears the continue flag and
				// fades out before loading.
				ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
			}
		}
	}

	/// <summary>
	/// フェード中.
	/// </summary>
	void phaseFadeIn()
	{
		// フェードイン.
		if(	FadeScreen.instance.FadeIn() )
		{
			// The phase advances once FadeIn returns true, taking the target stored when the fade
			// began.
			ChangePhase( m_NextPhase );
		}
	}

	/// <summary>
	/// フェード中.
	/// </summary>
	void phaseFadeOut()
	{
		// フェードアウト.
		if( FadeScreen.instance.FadeOut() ){
			ChangePhase( m_NextPhase );
		}
	}

	/// <summary>
	/// 待ち.
	/// </summary>
	void phaseWait()
	{
		// 時間減算.
		m_WaitTimer -= Time.deltaTime;

		// 待ち終了.
		if( m_WaitTimer <= 0.0f )
		{
			// The timer is not clamped, so any overshoot below zero is discarded.
			ChangePhase( m_NextPhase );
		}
	}

	/// <summary>
	/// シーンをまたがっているものは削除.
	/// </summary>
	void phaseNextLevel()
	{
		//-----------------------------------------------
		// フレームの削除.
		MenuCommon.FinalizeScene();
		// Scene-wide objects and the data cache are released before the level loads. The main-menu
		// UI survives through its persistent parent.
		m_WindowOption.Finish();
		GameDataMan.instance.CacheClear();


		// 次のシーン.
		switch( m_NextScene )
		{
		// MAIN_MENU_TAG as source leads to "MainMenuTag". MAIN_MENU, TITLE and PURCHASE sources
		// all load "MainMenu".
		case eNextScene.MAIN_MENU:		// MENU.
			{
				// 遷移始めのシーンに戻る.
				if( s_SourceScene == eNextScene.MAIN_MENU ) {
					Application.LoadLevel( "MainMenu" );
				} else if (s_SourceScene == eNextScene.MAIN_MENU_TAG) {
					Application.LoadLevel( "MainMenuTag" );
				} else
				{
					Application.LoadLevel( "MainMenu" );
				}
				break;
			}
		case eNextScene.PURCHASE:		// 購入.
		{
				// Records OPTION as the purchase scene's source before loading it.
				Purchase.s_SourceScene = Purchase.eNextScene.OPTION;
				Application.LoadLevel( "Purchase" );
				break;
			}
		}
	}


	/// <summary>
	/// フェーズ変更.
	/// </summary>
	void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		// フェーズ.
		m_Phase = phase;
		// Both phases are replaced and setup is re-armed, so a phase method that calls this ends
		// its own run; the new phase starts on the next Update.
		m_NextPhase = next;

		// 初期化.
		m_InitPhase = false;
	}

	/// <summary>
	/// 次のシーンに推移.
	/// </summary>
	void TransNextScene( eNextScene scene )
	{
		// 次のシーン.
		m_NextScene = scene;

		// 着せ替えするか.
		UserData.instance.IsDressup = m_WindowOption.GetLocalIsDressup();

		// 通信へ.
		ChangePhase( ePhase.COMMUNICATION_UPDATE_USER_DATA, ePhase.NULL );

	}


	// レスラー編集データ取得.
	public string GetEditPartsSaveDataEx()
	{
		// 編集データ取得.
		WrestlerEditParts.EditPartsIdInfo editInfo = LitJson.JsonMapper.ToObject<WrestlerEditParts.EditPartsIdInfo>( m_EditStringData );

		// JSON文字列作成.
		string	jsonString = "{";

		{	// 着せ替え情報.
			// パーツ.
			jsonString += "\\\"PartsId\\\":[";
			// Builds a JSON object with PartsId and ColorNum arrays of exactly 17 values each.
			// Quotes around keys are written as backslash-quote, so the output can sit inside
			// another JSON string. Both arrays parsed from m_EditStringData need at least 17
			// entries.
			for( int i=0 ;i<17 ;i++ )
			{
				jsonString += editInfo.PartsId[ i ].ToString();
				// This skips the comma after index 16. For example, parts 3,0,5 and so on produce
				// \"PartsId\":[3,0,5,...] with no trailing comma.
				if( (i+1) < 17 ) {
					jsonString += ",";
				}
			}
			// The comma here separates the PartsId array from the ColorNum key.
			jsonString += "],";

			// 色.
			jsonString += "\\\"ColorNum\\\":[";
			for( int i=0 ;i<17 ;i++ )
			{
				jsonString += editInfo.ColorNum[ i ].ToString();
				if( (i+1) < 17 ) {
					jsonString += ",";
				}
			}
			jsonString += "]";
		}
		jsonString += "}";

		// The result looks like {\"PartsId\":[...],\"ColorNum\":[...]} and is sent as the edit
		// parameter in phaseCommunicationSaveWrestler.
		return jsonString;
	}

}
