/*
 * Runs the coin-purchase scene as a phase machine that Update steps through once per frame. Awake
 * creates or reuses the shared main-menu UI under a persistent parent. The phases then wait for
 * the menu's own communication, fetch the shop items, create the purchase window, fade in and let
 * the user choose. A chosen pack's value is sent as a billing request, and control then returns to
 * selection. A back request from the menu or the window fades out and loads the level that
 * SourceSceneName gives for s_SourceScene.
 */
using UnityEngine;

/// <summary>
/// Purchase シーン: コイン購入ウインドウ(WindowPurchaseCoin)を置き、戻るで s_SourceScene のシーンへ戻る.
/// 他のシーンは読み込む前に s_SourceScene で入ってきたシーンを伝える.
/// </summary>
public class Purchase : MonoBehaviour
{
	/// <summary>
	/// Each value maps to a level name in SourceSceneName. MAX and NULL have no case there and fall
	/// through to the main menu of the current match mode.
	/// </summary>
	public enum eNextScene
	{
		MAP = 0,
		ITEM,
		ITEM_TAG,
		BODY_MAKE,
		BODY_MAKE_TAG,
		GACHA,
		RANKING,
		STATUS,
		STATUS_TAG,
		TRAINING,
		TRIVIA,
		OPTION,

		MAX,
		NULL = -1
	}

	/// <summary>
	/// Static, and never reset by this class, so it keeps whatever the last caller set. Left at
	/// NULL, the scene returns to MainMenu or MainMenuTag.
	/// </summary>
	public static eNextScene s_SourceScene = eNextScene.NULL;

	//*************************************************
	// private.
	//*************************************************
	private enum ePhase
	{
		MAIN_MENU_UPDATE = 0,		// メインメニュー更新.
		COMMUNICATION,				// 通信-ショップ商品(課金相当).
		LOAD_DATA,					// データのロード.
		SELECT,						// 選択中.
		COMMUNICATION_BILLING,		// 通信-課金.
		FADE_IN,					// フェードイン.
		FADE_OUT,					// フェードアウト.
		NEXT_LEVEL,					// 次のシーンへ.

		MAX,
		NULL = -1
	}

	[SerializeField]
	private GameObject m_MainMenuInterfacePrefab = null;	// メインメニューのインターフェース.
	[SerializeField]
	private GameObject m_WindowPurchaseCoinPrefab = null;	// コイン購入ウインドウ.

	private MainMenuInterface	m_MainMenuGUI			= null;
	private WindowPurchaseCoin	m_WindowPurchaseCoin	= null;

	private ePhase	m_Phase			= ePhase.NULL;
	/// <summary>
	/// Read only by the FADE_IN and FADE_OUT phases, which switch to it once the fade reports
	/// completion.
	/// </summary>
	private ePhase	m_NextPhase		= ePhase.NULL;
	private bool	m_InitPhase		= false;
	/// <summary>
	/// Copied each frame from the window's m_DisableParentInput. While it is true, phaseSelect
	/// skips the menu's input, so the menu's back button cannot leave the scene while a window
	/// dialog is open.
	/// </summary>
	private bool	m_DisableInput	= false;
	private int		m_BillingMoney	= 0;		// 課金で得るマネー.

	/// <summary>
	/// 生成時.
	/// </summary>
	void Awake()
	{
		this.gameObject.AddComponent<GlobalScriptManLoader>();
		MenuServerDataMan.AddComponent();
		MenuCommon.InitializeScene();

		// メインメニューインターフェース.
		GameObject parentMenu = GameObject.Find("PARENT_MAIN_MENU_UI");
		// The parent survives level loads through DontDestroyOnLoad. A menu UI built by an earlier
		// scene is therefore found and reinitialised here instead of being instantiated a second
		// time.
		if( parentMenu == null ){
			parentMenu = new GameObject("PARENT_MAIN_MENU_UI");
			DontDestroyOnLoad(parentMenu);
		}
		Transform found = parentMenu.transform.Find("MAIN_MENU_UI");
		if( found == null ){
			GameObject mainMenu = Instantiate(m_MainMenuInterfacePrefab) as GameObject;
			m_MainMenuGUI = mainMenu.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Init(MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.WINDOW_4, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK);
			mainMenu.transform.name = "MAIN_MENU_UI";
			m_MainMenuGUI.transform.parent = parentMenu.transform;
		}
		else{
			m_MainMenuGUI = found.gameObject.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Reinit(MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.WINDOW_4, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK);
		}

		ChangePhase( ePhase.MAIN_MENU_UPDATE );

		GameBgmMan.instance.Play(GameBgmMan.eBgmNum.MENU_BGM);
		GameBgmMan.instance.SetLoop(true);
	}

	/// <summary>
	/// 毎フレーム.
	/// </summary>
	void Update()
	{
		switch( m_Phase ){
		case ePhase.MAIN_MENU_UPDATE:		phaseMainMenuUpdate();		break;
		case ePhase.COMMUNICATION:			phaseCommunication();		break;
		case ePhase.LOAD_DATA:				phaseLoadData();			break;
		case ePhase.SELECT:					phaseSelect();				break;
		case ePhase.COMMUNICATION_BILLING:	phaseCommunicationBilling();	break;
		case ePhase.FADE_IN:				if( FadeScreen.instance.FadeIn() ){ ChangePhase( m_NextPhase ); }	break;
		case ePhase.FADE_OUT:				if( FadeScreen.instance.FadeOut() ){ ChangePhase( m_NextPhase ); }	break;
		case ePhase.NEXT_LEVEL:				phaseNextLevel();			break;
		}
	}

	/// <summary>
	/// メインメニュー更新.
	/// </summary>
	void phaseMainMenuUpdate()
	{
		// On the first frames this keeps enabling menu communication until IsCommunicationMainMenu
		// reports true, then shows the communication icon. Later frames wait for that flag to turn
		// false, then move on to fetching shop items.
		if( !m_InitPhase ){
			m_MainMenuGUI.SetEnableCommunicationMainMenu( true, true );
			if( !m_MainMenuGUI.IsCommunicationMainMenu() ){ return; }
			IconMan.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );
			m_InitPhase = true;
		}
		else if( !m_MainMenuGUI.IsCommunicationMainMenu() ){
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			ChangePhase( ePhase.COMMUNICATION );
		}
	}

	/// <summary>
	/// 通信-ショップ商品(課金相当): WindowPurchaseCoin がマネーの商品を読む.
	/// </summary>
	void phaseCommunication()
	{
		if( !m_InitPhase ){
			// Request returning false leaves m_InitPhase unset, so the request is retried on the
			// next frame. The icon set during the main-menu phase stays up until this request
			// completes.
			if( !MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.RECEIVE_SHOP_ITEM_PURCHASE ) ){ return; }
			m_InitPhase = true;
		}
		else if( MenuServerDataMan.GetComponent().IsComplete() ){
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			IconMan.instance.Reset( IconMan.eKind.COMMUNICATION );
			ChangePhase( ePhase.LOAD_DATA );
		}
	}

	/// <summary>
	/// データのロード.
	/// </summary>
	void phaseLoadData()
	{
		GameObject window = Instantiate(m_WindowPurchaseCoinPrefab) as GameObject;
		m_WindowPurchaseCoin = window.GetComponent<WindowPurchaseCoin>();
		m_WindowPurchaseCoin.Init();
		m_WindowPurchaseCoin.InitDisp();

		m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );

		// The window is created exactly once per visit. Returning from billing goes straight to
		// SELECT and reuses it.
		ChangePhase( ePhase.FADE_IN, ePhase.SELECT );
	}

	/// <summary>
	/// 選択中.
	/// </summary>
	void phaseSelect()
	{
		// If the menu consumes the input (UpdateInput returns true), the window receives false, so
		// a single touch is never handled by both.
		bool inputEnable = true;

		if( !m_DisableInput ){
			inputEnable &= !m_MainMenuGUI.UpdateInput( inputEnable );
			if( m_MainMenuGUI.GetConnectData().m_Condition == MainMenuInterface.eCondition.BACK_SCENE ){
				ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
				return;
			}
		}

		m_WindowPurchaseCoin.UpdateInput( inputEnable );
		WindowPurchaseCoin.ConnectData connect = m_WindowPurchaseCoin.GetConnectData();
		// Read after the window's update, so the new value first takes effect on the next frame's
		// menu check.
		m_DisableInput = connect.m_DisableParentInput;
		switch( connect.m_Condition ){
		case WindowPurchaseCoin.eCondition.BACK_SCENE:
			ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
			break;
		case WindowPurchaseCoin.eCondition.BUY_MONEY:
			MenuServerDataMan.ShopItemParam pack = MenuServerDataMan.GetComponent().GetShopItemMoneyData( connect.m_CoinKind );
			// A kind with no shop entry sends 0. For example, a pack whose m_Value is 500 sets
			// m_BillingMoney to 500.
			m_BillingMoney = (pack != null) ? pack.m_Value : 0;
			ChangePhase( ePhase.COMMUNICATION_BILLING );
			break;
		}
	}

	/// <summary>
	/// 通信-課金: 決済の結果はサーバーが返すマネーで UserData に反映される.
	/// </summary>
	void phaseCommunicationBilling()
	{
		if( !m_InitPhase ){
			// No request is sent while the continue flag from the previous communication is still
			// set.
			if( MenuServerDataMan.GetComponent().IsContinueFlag() ){ return; }
			// The request passes 2 on the iPhone player and 1 on every other platform.
			int payment = (Application.platform == RuntimePlatform.IPhonePlayer) ? 2 : 1;
			// A fresh GUID in "N" format (32 hex digits, no hyphens) is built on each attempt. If
			// Request returns false, the retry on the next frame carries a different one.
			if( !MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_PURCHASE_BILLING, payment, m_BillingMoney, 0.0f, System.Guid.NewGuid().ToString("N") ) ){ return; }
			IconMan.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );
			m_InitPhase = true;
		}
		else if( MenuServerDataMan.GetComponent().IsComplete() ){
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			IconMan.instance.Reset( IconMan.eKind.COMMUNICATION );
			m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );
			ChangePhase( ePhase.SELECT );
		}
	}

	/// <summary>
	/// 入ってきたシーンに戻る.
	/// </summary>
	void phaseNextLevel()
	{
		// The scene is finalised and the game-data cache is cleared before LoadLevel replaces it.
		MenuCommon.FinalizeScene();
		GameDataMan.instance.CacheClear();
		Application.LoadLevel( SourceSceneName( s_SourceScene ) );
	}

	/// <summary>
	/// s_SourceScene のシーン名.
	/// </summary>
	public static string SourceSceneName( eNextScene scene )
	{
		switch( scene ){
		case eNextScene.MAP:			return "MapMenu";
		case eNextScene.ITEM:			return "Item";
		case eNextScene.ITEM_TAG:		return "ItemTag";
		case eNextScene.BODY_MAKE:		return "BodyMake";
		case eNextScene.BODY_MAKE_TAG:	return "BodyMakeTag";
		case eNextScene.GACHA:			return "GachaMenu";
		case eNextScene.RANKING:		return "Ranking";
		case eNextScene.STATUS:			return "Status";
		case eNextScene.STATUS_TAG:		return "StatusTag";
		case eNextScene.TRAINING:		return "Training";
		case eNextScene.TRIVIA:			return "Trivia";
		case eNextScene.OPTION:			return "Option";
		}
		return ( MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG ) ? "MainMenuTag" : "MainMenu";
	}

	/// <summary>
	/// Clearing m_InitPhase makes the new phase run its first-frame branch. When next is omitted,
	/// it is NULL.
	/// </summary>
	void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		m_Phase = phase;
		m_NextPhase = next;
		m_InitPhase = false;
	}
}
