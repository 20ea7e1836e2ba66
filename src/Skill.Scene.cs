/*
 * Drives the Skill and SkillTag levels as a phase machine that Update steps each frame.
 * COMMUNICATION fetches six lists one at a time. LOAD_DATA builds or reuses the menu UI and
 * creates the edit tab that matches the mode. A short WAIT and INIT_DISP follow, then a fade into
 * MAIN. MAIN passes input first to the menu and then to the tab, and turns tab conditions into
 * server requests through StartRequest. StartRequest parks the kind and parameters in fields that
 * phaseCommunicationRequest sends. Every exit goes through TransNextScene: it sends the edited
 * user data, fades out, then loads GetLevelName(m_NextScene).
 */
using UnityEngine;

/// <summary>
/// Skill シーン(技編集). The level script of the scenes "Skill" (TabSkillEdit) and "SkillTag"
/// (TabSkillEditTag): it loads the user's skills, performances, voices and the shop list, builds the
/// menu interface and the edit tab, drives the tab every frame and carries out what the tab reports
/// (buying, selling, clearing NEW marks) against the server, then sends the user data and goes back
/// to the scene it was entered from.
/// Other scenes set s_SourceScene before loading "Skill" or "SkillTag"; the edit tab also reads it
/// (a championship, REGULATION, limits the skills it may equip).
/// </summary>
public partial class Skill : MonoBehaviour
{
	/// <summary>
	/// Every value has a level in GetLevelName. MAX and NULL fall back to the main menu of the
	/// current match mode.
	/// </summary>
	public enum eNextScene
	{
		MAIN_MENU = 0,					// メインメニュー
		MAIN_MENU_TAG,					// メインメニュー-タッグ

		MAP,							// マップ
		MAP_TAG,						// マップ-タッグ

		ONLINE,							// オンライン
		ONLINE_TAG,						// オンライン-タッグ

		REGULATION,						// 選手権試合
		REGULATION_TAG,					// 選手権試合-タッグ

		RAID,							// レイドバトル
		RAID_TAG,						// レイドバトル-タッグ

		G1,								// G1

		STAR,							// スター
		STAR_TAG,						// スター-タッグ

		PURCHASE,						// 課金
		TRAINING,						// 訓練

		MAX,
		NULL = -1
	}

	/// <summary>
	/// Static and never reset here. BACK_SCENE from either the menu or the tab returns to this
	/// value, with MAIN_MENU as the default.
	/// </summary>
	public static eNextScene s_SourceScene = eNextScene.MAIN_MENU;

	private enum ePhase
	{
		COMMUNICATION = 0,				// 通信待ち.
		LOAD_DATA,						// データの読み込み.
		INIT_DISP,						// 表示の初期化.
		MAIN,							// メイン.
		SELECT_RECHARGE,				// 回復項目選択.
		COMMUNICATION_REQUEST,			// タブからの要求(購入・売却・NEW解除)の通信.
		COMMUNICATION_UPDATE_USER_DATA,	// ユーザーデータ反映通知.
		FADE_IN,						// フェードイン.
		FADE_OUT,						// フェードアウト.
		WAIT,							// 待機.
		NEXT_LEVEL,						// シーン移行.

		MAX,
		NULL = -1
	}

	[SerializeField] private GameObject m_MainMenuInterfacePrefab;
	[SerializeField] private GameObject m_TabSkillEditPrefab;
	[SerializeField] private GameObject m_TabSkillEditTagPrefab;

	private MainMenuInterface	m_MainMenuGUI = null;
	private TabSkillEdit		m_TabSkillEdit = null;
	private TabSkillEditTag		m_TabSkillEditTag = null;
	private bool				m_TagFlag = false;

	/// <summary>
	/// Set only by TransNextScene and read only in phaseNextLevel.
	/// </summary>
	private eNextScene	m_NextScene = eNextScene.NULL;
	private ePhase		m_Phase = ePhase.NULL;
	private ePhase		m_NextPhase = ePhase.NULL;
	private bool		m_InitPhase = false;
	/// <summary>
	/// Seconds remaining in the WAIT phase, counted down by phaseWait.
	/// </summary>
	private float		m_WaitTimer = 0.0f;
	private bool		m_InputEnable = false;
	private bool		m_DisableInput = false;
	/// <summary>
	/// Index into the request list in phaseCommunication. It runs from 0 to 6 and is reset only in
	/// Awake.
	/// </summary>
	private int			m_LoadDataNum = 0;

	// タブから受けた通信要求.
	private MenuServerDataMan.eKind	m_RequestKind = MenuServerDataMan.eKind.NULL;
	/// <summary>
	/// Passed positionally to Request, and their meaning depends on the kind. A buy sends (shop id,
	/// 1, 0). A sell sends (TECHNIC, skill id, count as float). A NEW-mark clear sends (id, 0, 0).
	/// </summary>
	private int			m_RequestParam0 = 0;
	private int			m_RequestParam1 = 0;
	private float		m_RequestParam2 = 0.0f;
	/// <summary>
	/// When true, a finished request is followed by one more RECEIVE_HAVE_SKILL request before
	/// control returns to MAIN.
	/// </summary>
	private bool		m_RequestReloadHave = false;

	/// <summary>
	/// Records whether the failed process was the massage or the rehabilitation, so that
	/// phaseSelectRecharge can call SetCommunicationRehabilitation after a recharge.
	/// </summary>
	private MainMenuInterface.eAction	m_RechargeAction = MainMenuInterface.eAction.NULL;

	//----------------------------------------------------------------------------
	// 初期化.
	//----------------------------------------------------------------------------
	void Awake()
	{
		gameObject.AddComponent<GlobalScriptManLoader>();
		MenuServerDataMan.AddComponent();
		MenuCommon.InitializeScene();

		// シーン名でシングルかタッグかを決める.
		m_TagFlag = ( Application.loadedLevelName == "SkillTag" );
		// Sets the global match mode, which GetLevelName's fallback also reads.
		MonoSingleton<UserData>.instance.GameMatchMode = m_TagFlag ? UserData.eMatch.TAG : UserData.eMatch.SINGLE;

		m_NextScene		= eNextScene.NULL;
		m_LoadDataNum	= 0;
		m_InputEnable	= false;
		m_DisableInput	= false;
		m_RechargeAction = MainMenuInterface.eAction.NULL;

		MonoSingleton<GameBgmMan>.instance.Play( GameBgmMan.eBgmNum.MENU_BGM );
		MonoSingleton<GameBgmMan>.instance.SetLoop( true );

		// The menu UI is not built until every list has been received in COMMUNICATION.
		ChangePhase( ePhase.COMMUNICATION );
	}

	//----------------------------------------------------------------------------
	// 更新.
	//----------------------------------------------------------------------------
	void Update()
	{
		switch( m_Phase )
		{
		case ePhase.COMMUNICATION:					phaseCommunication();					break;
		case ePhase.LOAD_DATA:						phaseLoadData();						break;
		case ePhase.INIT_DISP:						phaseInitDisp();						break;
		case ePhase.MAIN:							phaseMain();							break;
		case ePhase.SELECT_RECHARGE:				phaseSelectRecharge();					break;
		case ePhase.COMMUNICATION_REQUEST:			phaseCommunicationRequest();			break;
		case ePhase.COMMUNICATION_UPDATE_USER_DATA:	phaseCommunicationUpdateUserData();		break;
		case ePhase.FADE_IN:						phaseFadeIn();							break;
		case ePhase.FADE_OUT:						phaseFadeOut();							break;
		case ePhase.WAIT:							phaseWait();							break;
		case ePhase.NEXT_LEVEL:						phaseNextLevel();						break;
		}
	}

	//----------------------------------------------------------------------------
	// 通信：所持技・演出・ボイスとショップの一覧を順に受け取る.
	//----------------------------------------------------------------------------
	private void phaseCommunication()
	{
		// The order of this array fixes the order of the six requests; it is rebuilt on every
		// call.
		MenuServerDataMan.eKind[] kind = new MenuServerDataMan.eKind[]
		{
			MenuServerDataMan.eKind.RECEIVE_PERFORMANCE,
			MenuServerDataMan.eKind.RECEIVE_VOICE,
			MenuServerDataMan.eKind.RECEIVE_HAVE_SKILL,
			MenuServerDataMan.eKind.RECEIVE_HAVE_PERFORMANCE,
			MenuServerDataMan.eKind.RECEIVE_HAVE_VOICE,
			MenuServerDataMan.eKind.RECEIVE_SHOP_ITEM_SKILL_EDIT,
		};
		if( m_InitPhase == false )
		{
			// One kind per round. With m_InitPhase set, later frames only poll IsComplete.
			MenuServerDataMan.GetComponent().Request( kind[ m_LoadDataNum ] );
			MonoSingleton<IconMan>.instance.Set( IconMan.eKind.COMMUNICATION );
			m_InitPhase = true;
		}
		else if( MenuServerDataMan.GetComponent().IsComplete() )
		{
			// Pre-increment: after the sixth request completes, m_LoadDataNum becomes 6, which
			// equals kind.Length, and the phase ends. For earlier counts, clearing m_InitPhase
			// without ChangePhase stays in COMMUNICATION and sends the next kind on the following
			// frame.
			if( ++m_LoadDataNum < kind.Length )
			{
				m_InitPhase = false;
			}
			else
			{
				MonoSingleton<IconMan>.instance.Reset( IconMan.eKind.COMMUNICATION );
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				ChangePhase( ePhase.LOAD_DATA );
			}
		}
	}

	//----------------------------------------------------------------------------
	// 読み込み：メニューのUIと編集タブを作る.
	//----------------------------------------------------------------------------
	private void phaseLoadData()
	{
		GameObject mainMenuParent = GameObject.Find( "PARENT_MAIN_MENU_UI" );
		if( mainMenuParent == null )
		{
			mainMenuParent = new GameObject( "PARENT_MAIN_MENU_UI" );
			DontDestroyOnLoad( mainMenuParent );
		}
		// As in the other menu scenes, the persistent parent lets a menu UI left by an earlier
		// scene be reinitialised instead of duplicated.
		Transform value = mainMenuParent.transform.Find( "MAIN_MENU_UI" );
		if( value == null )
		{
			GameObject mmui = (GameObject)Instantiate( m_MainMenuInterfacePrefab );
			m_MainMenuGUI = mmui.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Init( MainMenuInterface.eBGType.NORMAL,
								GameSpriteMan.eLayer.WINDOW_3, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK );
			mmui.transform.name = "MAIN_MENU_UI";
			m_MainMenuGUI.transform.parent = mainMenuParent.transform;
		}
		else
		{
			m_MainMenuGUI = value.gameObject.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Reinit( MainMenuInterface.eBGType.NORMAL,
								GameSpriteMan.eLayer.WINDOW_3, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK );
		}

		// Only one tab is created and parented to this object. The other field stays null, and
		// SetDisableInputTab and phaseNextLevel rely on that null check to pick the live tab.
		if( m_TagFlag )
		{
			GameObject tab = (GameObject)Instantiate( m_TabSkillEditTagPrefab );
			tab.transform.parent = transform;
			m_TabSkillEditTag = tab.GetComponent<TabSkillEditTag>();
			m_TabSkillEditTag.Init();
		}
		else
		{
			GameObject tab = (GameObject)Instantiate( m_TabSkillEditPrefab );
			tab.transform.parent = transform;
			m_TabSkillEdit = tab.GetComponent<TabSkillEdit>();
			m_TabSkillEdit.Init();
		}

		// ChangePhase does not touch m_WaitTimer, so setting it afterwards is safe. This gives a
		// 0.1 second pause before INIT_DISP.
		ChangePhase( ePhase.WAIT, ePhase.INIT_DISP );
		m_WaitTimer = 0.1f;
	}

	//----------------------------------------------------------------------------
	// 表示の初期化.
	//----------------------------------------------------------------------------
	private void phaseInitDisp()
	{
		m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );
		m_MainMenuGUI.SetEnableCommunicationMainMenu( true, true );

		if( m_TagFlag )
		{
			m_TabSkillEditTag.InitDisp();
		}
		else
		{
			m_TabSkillEdit.InitDisp();
		}
		ChangePhase( ePhase.FADE_IN, ePhase.MAIN );
	}

	//----------------------------------------------------------------------------
	// メイン：タブを動かし、タブの結果を処理する.
	//----------------------------------------------------------------------------
	private void phaseMain()
	{
		// UpdateInputCommon returns false when the menu consumed the input or changed the phase
		// (leaving, purchase, recharge). In either case the tab is not updated this frame.
		m_InputEnable = true;
		m_InputEnable = UpdateInputCommon( m_InputEnable );
		if( m_InputEnable == false )
		{
			return;
		}

		if( m_TagFlag )
		{
			// The tab returns true when it consumed the input. Its m_DisableParentInput is copied
			// into m_DisableInput, which makes UpdateInputCommon skip the menu from the next
			// frame.
			m_InputEnable &= m_TabSkillEditTag.UpdateInput( m_InputEnable ) ? false : true;
			TabSkillEditTag.ConnectData connect = m_TabSkillEditTag.GetConnectData();
			m_DisableInput = connect.m_DisableParentInput;
			switch( connect.m_Condition )
			{
			case TabSkillEditTag.eCondition.BACK_SCENE:				TransNextScene( s_SourceScene );	break;
			case TabSkillEditTag.eCondition.BUY_SKILL:
			case TabSkillEditTag.eCondition.BUY_PERFORMANCE:
			case TabSkillEditTag.eCondition.BUY_VOICE:
			// The tag tab adds two-platoon variants, which reuse the same buy and NEW-clear
			// requests as their single counterparts.
			case TabSkillEditTag.eCondition.BUY_TWO_PLATOONS:		RequestBuy( connect.m_BuyItemID );	break;
			case TabSkillEditTag.eCondition.SELL_SKILL:				RequestSell( connect.m_SellSkillID, connect.m_SellSkillNum );	break;
			case TabSkillEditTag.eCondition.SELECT_NEW_SKILL:
			case TabSkillEditTag.eCondition.SELECT_NEW_TWO_PLATOONS_SKILL:
				RequestSelectNew( MenuServerDataMan.eKind.TRANSMIT_SELECT_NEW_SKILL, connect.m_SelectItemID );	break;
			case TabSkillEditTag.eCondition.SELECT_NEW_PERFORMANCE:
				RequestSelectNew( MenuServerDataMan.eKind.TRANSMIT_SELECT_NEW_PERFORMANCE, connect.m_SelectItemID );	break;
			case TabSkillEditTag.eCondition.SELECT_NEW_VOICE:
				RequestSelectNew( MenuServerDataMan.eKind.TRANSMIT_SELECT_NEW_VOICE, connect.m_SelectItemID );	break;
			}
		}
		else
		{
			m_InputEnable &= m_TabSkillEdit.UpdateInput( m_InputEnable ) ? false : true;
			TabSkillEdit.ConnectData connect = m_TabSkillEdit.GetConnectData();
			m_DisableInput = connect.m_DisableParentInput;
			switch( connect.m_Condition )
			{
			case TabSkillEdit.eCondition.BACK_SCENE:				TransNextScene( s_SourceScene );	break;
			case TabSkillEdit.eCondition.BUY_SKILL:
			case TabSkillEdit.eCondition.BUY_PERFORMANCE:
			case TabSkillEdit.eCondition.BUY_VOICE:					RequestBuy( connect.m_BuyItemID );	break;
			case TabSkillEdit.eCondition.SELL_SKILL:				RequestSell( connect.m_SellSkillID, connect.m_SellSkillNum );	break;
			case TabSkillEdit.eCondition.SELECT_NEW_SKILL:
				RequestSelectNew( MenuServerDataMan.eKind.TRANSMIT_SELECT_NEW_SKILL, connect.m_SelectItemID );	break;
			case TabSkillEdit.eCondition.SELECT_NEW_PERFORMANCE:
				RequestSelectNew( MenuServerDataMan.eKind.TRANSMIT_SELECT_NEW_PERFORMANCE, connect.m_SelectItemID );	break;
			case TabSkillEdit.eCondition.SELECT_NEW_VOICE:
				RequestSelectNew( MenuServerDataMan.eKind.TRANSMIT_SELECT_NEW_VOICE, connect.m_SelectItemID );	break;
			}
		}
	}

	// 購入：ショップIDを1つ買い、所持一覧を受け取り直す.
	private void RequestBuy( int shopItemID )
	{
		// Always a quantity of 1. Ownership changes, so the owned-skill list is reloaded.
		StartRequest( MenuServerDataMan.eKind.TRANSMIT_BUY_SHOP_ITEM, shopItemID, 1, 0.0f, true );
	}

	// 売却：技を指定数売り、所持一覧を受け取り直す.
	private void RequestSell( int skillID, int num )
	{
		// The sell kind goes in param0, the skill id in param1, and the count becomes the float
		// param2.
		StartRequest( MenuServerDataMan.eKind.TRANSMIT_SELL_SHOP_ITEM, (int)MenuServerDataMan.eSellKind.TECHNIC, skillID, num, true );
	}

	// NEWマークの解除.
	private void RequestSelectNew( MenuServerDataMan.eKind kind, int id )
	{
		// Clearing a NEW mark changes no counts, so no reload follows.
		StartRequest( kind, id, 0, 0.0f, false );
	}

	/// <summary>
	/// Tab input is locked so the tab cannot raise another request while this one runs. It is
	/// unlocked only when phaseCommunicationRequest returns to MAIN.
	/// </summary>
	private void StartRequest( MenuServerDataMan.eKind kind, int param0, int param1, float param2, bool reloadHave )
	{
		m_RequestKind		= kind;
		m_RequestParam0		= param0;
		m_RequestParam1		= param1;
		m_RequestParam2		= param2;
		m_RequestReloadHave	= reloadHave;
		SetDisableInputTab( true );
		ChangePhase( ePhase.COMMUNICATION_REQUEST );
	}

	//----------------------------------------------------------------------------
	// タブからの要求の通信. 購入・売却の後は所持技を受け取り直してからメインへ戻る.
	//----------------------------------------------------------------------------
	private void phaseCommunicationRequest()
	{
		if( m_InitPhase == false )
		{
			// Waits for the previous continue flag to clear, then retries Request on each frame
			// until it is accepted.
			if( MenuServerDataMan.GetComponent().IsContinueFlag() )
			{
				return;
			}
			if( MenuServerDataMan.GetComponent().Request( m_RequestKind, m_RequestParam0, m_RequestParam1, m_RequestParam2 ) == false )
			{
				return;
			}
			MonoSingleton<IconMan>.instance.Set( IconMan.eKind.COMMUNICATION );
			m_InitPhase = true;
			return;
		}

		if( MenuServerDataMan.GetComponent().IsComplete() == false )
		{
			return;
		}
		MenuServerDataMan.GetComponent().ClearContinueFlag();

		// Trace for a buy: the buy completes, the reload flag is cleared, the kind becomes
		// RECEIVE_HAVE_SKILL and m_InitPhase is reset. The next frame sends it, and when it
		// completes the flag is already false, so control reaches MAIN. The icon stays up across
		// both requests.
		if( m_RequestReloadHave )
		{
			// 所持数が変わったので一覧を受け取り直す.
			m_RequestReloadHave = false;
			MenuServerDataMan.GetComponent().ClearData( MenuServerDataMan.eKind.RECEIVE_HAVE_SKILL );	// 受信済みの種類は解除しないと再要求できない.
			m_RequestKind = MenuServerDataMan.eKind.RECEIVE_HAVE_SKILL;
			m_RequestParam0 = 0;
			m_RequestParam1 = 0;
			m_RequestParam2 = 0.0f;
			m_InitPhase = false;
			return;
		}

		// Reached only after the last request, including any reload, has completed.
		MonoSingleton<IconMan>.instance.Reset( IconMan.eKind.COMMUNICATION );
		SetDisableInputTab( false );
		ChangePhase( ePhase.MAIN );
	}

	//----------------------------------------------------------------------------
	// 回復項目選択.
	//----------------------------------------------------------------------------
	private void phaseSelectRecharge()
	{
		// The first frame opens the recharge selection in the menu and locks the tab.
		if( m_InitPhase == false )
		{
			m_MainMenuGUI.SetSelectRecharge();
			SetDisableInputTab( true );
			m_InitPhase = true;
			return;
		}

		m_InputEnable = true;
		m_InputEnable &= m_MainMenuGUI.UpdateInput( m_InputEnable ) ? false : true;
		// Keeps waiting while the selection or the recharge is still running, and until the menu
		// reports IsCommunicationWaitUseConsumeItem.
		if( m_MainMenuGUI.IsSelectRecharge() || m_MainMenuGUI.IsRecharge() )
		{
			return;
		}
		if( m_MainMenuGUI.IsCommunicationWaitUseConsumeItem() == false )
		{
			return;
		}

		MainMenuInterface.eAction action = m_MainMenuGUI.GetAction();
		SetDisableInputTab( false );
		// Choosing purchase leaves through TransNextScene, so the user data is sent before the
		// Purchase level loads.
		if( action == MainMenuInterface.eAction.PURCHASE )
		{
			TransNextScene( eNextScene.PURCHASE );
			return;
		}
		// After a recharge, if this selection was opened because a massage or rehabilitation
		// failed, the menu's SetCommunicationRehabilitation is called.
		if( action == MainMenuInterface.eAction.NJG_RECHARGE || action == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK )
		{
			m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );
			if( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE
					|| m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION )
			{
				m_MainMenuGUI.SetCommunicationRehabilitation();
			}
		}
		MenuServerDataMan.GetComponent().ClearContinueFlag();
		ChangePhase( ePhase.MAIN );
	}

	//----------------------------------------------------------------------------
	// ユーザーデータ(装備した技・演出・ボイス)を送ってから次のシーンへ.
	//----------------------------------------------------------------------------
	private void phaseCommunicationUpdateUserData()
	{
		if( m_InitPhase == false )
		{
			if( MenuServerDataMan.GetComponent().IsContinueFlag() )
			{
				return;
			}
			// Tag mode sends the tag user data, and single mode sends the single user data.
			MenuServerDataMan.eKind kind = m_TagFlag ? MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_TAG_DATA : MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA;
			// 編集したスキルセットを送信用の文字列にする(AnalyzeSkillSetText / AnalyzeTagSkillSetText が読み戻す).
			if( m_TagFlag ) MonoSingleton<UserData>.instance.CreateTagSkillSetText();
			else MonoSingleton<UserData>.instance.CreateSkillSetText();
			// The skill-set text is rebuilt on every frame that Request is tried, until it is
			// accepted.
			if( MenuServerDataMan.GetComponent().Request( kind ) == false )
			{
				return;
			}
			// Menu communication is switched off once the final send has been accepted.
			m_MainMenuGUI.SetEnableCommunicationMainMenu( false, false );
			m_InitPhase = true;
		}
		else if( MenuServerDataMan.GetComponent().IsComplete() )
		{
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			// The level load happens only after this send completes and the fade-out finishes.
			ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
		}
	}

	private void phaseFadeIn()
	{
		// FadeIn returns true when finished. In this scene that advances INIT_DISP's chosen next
		// phase, MAIN.
		if( MonoSingleton<FadeScreen>.instance.FadeIn() == true )
		{
			ChangePhase( m_NextPhase );
		}
	}

	private void phaseFadeOut()
	{
		if( MonoSingleton<FadeScreen>.instance.FadeOut() == true )
		{
			ChangePhase( m_NextPhase );
		}
	}

	private void phaseWait()
	{
		// Frame-rate independent. For example, 0.1 seconds at 60 fps lasts about six frames before
		// INIT_DISP.
		m_WaitTimer -= Time.deltaTime;
		if( m_WaitTimer <= 0.0f )
		{
			ChangePhase( m_NextPhase );
		}
	}

	//----------------------------------------------------------------------------
	// シーン移行.
	//----------------------------------------------------------------------------
	private void phaseNextLevel()
	{
		MenuCommon.FinalizeScene();
		// Only the tab that exists is finished; the other field is null.
		if( m_TabSkillEdit != null ) m_TabSkillEdit.Finish();
		if( m_TabSkillEditTag != null ) m_TabSkillEditTag.Finish();

		// The user data is saved and the cache cleared before LoadLevel replaces the scene.
		MonoSingleton<UserData>.instance.Save();
		MonoSingleton<GameDataMan>.instance.CacheClear();

		Application.LoadLevel( GetLevelName( m_NextScene ) );
	}

	/// <summary>
	/// The level loaded for each scene to go to. A source scene with no level of its own returns to
	/// the main menu of the same match mode.
	/// </summary>
	public static string GetLevelName( eNextScene scene )
	{
		switch( scene )
		{
		case eNextScene.MAIN_MENU:			return "MainMenu";
		case eNextScene.MAIN_MENU_TAG:		return "MainMenuTag";
		case eNextScene.MAP:				return "MapMenu";
		case eNextScene.MAP_TAG:			return "MapMenuTag";
		case eNextScene.ONLINE:				return "MapOnline";
		case eNextScene.ONLINE_TAG:			return "MapOnlineTag";
		case eNextScene.REGULATION:			return "MapRegulation";
		case eNextScene.REGULATION_TAG:		return "MapRegulationTag";
		case eNextScene.RAID:				return "MapRaid";
		case eNextScene.RAID_TAG:			return "MapRaidTag";
		case eNextScene.G1:					return "MapG1";
		case eNextScene.STAR:				return "MapStar";
		case eNextScene.STAR_TAG:			return "MapStarTag";
		case eNextScene.PURCHASE:			return "Purchase";
		case eNextScene.TRAINING:			return "Training";
		}
		// The fallback reads the match mode set in Awake, so from SkillTag it returns
		// "MainMenuTag".
		return ( MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG ) ? "MainMenuTag" : "MainMenu";
	}

	//----------------------------------------------------------------------------
	// メニュー共通の入力.
	//----------------------------------------------------------------------------
	private bool UpdateInputCommon( bool inputEnable )
	{
		// While the tab is holding the menu off, the menu is not updated. The caller's value is
		// returned unchanged, so the tab still runs.
		if( m_DisableInput )
		{
			return inputEnable;
		}

		inputEnable &= m_MainMenuGUI.UpdateInput( inputEnable ) ? false : true;
		MainMenuInterface.ConnectData connectData = m_MainMenuGUI.GetConnectData();

		// Leaving or purchase returns false after TransNextScene. A finished massage or
		// rehabilitation also returns false; only a failed one switches to SELECT_RECHARGE and
		// records which process failed.
		switch( connectData.m_Condition )
		{
		case MainMenuInterface.eCondition.BACK_SCENE:
			TransNextScene( s_SourceScene );
			return false;
		case MainMenuInterface.eCondition.PARCHASE_SCENE:
			TransNextScene( eNextScene.PURCHASE );
			return false;
		case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS:
			if( connectData.m_Failed == true )
			{
				ChangePhase( ePhase.SELECT_RECHARGE );
				m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
			}
			return false;
		case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS:
			if( connectData.m_Failed == true )
			{
				ChangePhase( ePhase.SELECT_RECHARGE );
				m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
			}
			return false;
		}

		// Any open recharge, massage, rehabilitation or rename window locks the tab. The value is
		// recomputed every frame, so the lock lifts once they are all closed.
		bool disableInput = false;
		disableInput |= connectData.m_OpenWindowRecharge;
		disableInput |= connectData.m_SelectMassage;
		disableInput |= connectData.m_SelectRehabilitation;
		disableInput |= connectData.m_SelectRecharge;
		disableInput |= connectData.m_Rename;
		SetDisableInputTab( disableInput );

		return inputEnable;
	}

	private void SetDisableInputTab( bool disable )
	{
		if( m_TabSkillEdit != null ) m_TabSkillEdit.SetDisableInput( disable );
		if( m_TabSkillEditTag != null ) m_TabSkillEditTag.SetDisableInput( disable );
	}

	private void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		m_Phase		= phase;
		m_NextPhase	= next;
		m_InitPhase	= false;
	}

	/// <summary>
	/// ChangePhase leaves m_NextScene alone, so the order of these two lines does not matter. Every
	/// exit sends the user data first.
	/// </summary>
	private void TransNextScene( eNextScene scene )
	{
		ChangePhase( ePhase.COMMUNICATION_UPDATE_USER_DATA );
		m_NextScene = scene;
	}
}
