/*
 * A Unity menu window where the player spends gold (UserData.SpecialMoney) to refill action points
 * or raise their maximum, run as a state machine over eProcess. Init builds a backdrop sprite,
 * nine buttons, seven texts and five WindowCommon panels from layout assets, and attaches each
 * control to its panel. Update runs the current state's per-frame work, such as timed transitions
 * and purchase requests to MenuServerDataMan. The owner calls UpdateInput to read buttons, then
 * reads GetConnectData to learn whether input was used and whether the scene should end, the state
 * changed or user data changed. Every panel switch goes through SetDrawWaitEffect, which closes
 * the panels being left, opens the next one and holds the machine in WAIT_EFFECT for 0.2 seconds;
 * a purchase needs both Update and UpdateInput to keep being called, because each moves a
 * different step of m_NetworkTask.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowRecharge : MonoBehaviour
{
	// コネクト情報

	public class ConnectData
	{
		// @param	入力を受け付けているかどうか.
		public bool m_InputEnable;
		// @param	対象の処理番号.
		public eProcess m_Process;
		// @param	コンディション.
		public eCondition m_Condition;
		// @param	自身以下のボタン入力を無効化.
		public bool m_DisableParentInput;

		/**
		 * @brief	コンストラクタ.
		 */
		public ConnectData()
		{
			Clear();
		}

		/**
		 * @brief	クリア.
		 */
		public void Clear()
		{
			// UpdateInput calls Clear at the start of every call, so a condition or disable flag
			// written by Update is visible only until the next UpdateInput call.
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
			m_DisableParentInput = false;
		}

		/**
		 * @brief	データをセット.
		 * @param	input	入力を受け付けているかどうか.
		 * @param	proc	対象の処理番号.
		 * @return	なし.
		 */
		public void Set(bool input, eProcess proc)
		{
			// Set leaves m_Condition and m_DisableParentInput alone, so values the per-state input
			// handlers wrote earlier in the same UpdateInput call survive it.
			m_InputEnable = input;
			m_Process = proc;
		}
	}

	//------------------------------------------------------------

	// ボタン.

	enum eButton
	{
		/// <summary>
		/// The order matters: these values index m_Button and butSizeTable, and each panel's
		/// buttons are handled as one contiguous range, for example RechargeNoButton through
		/// RechargeYesButton.
		/// </summary>
		START = 0,

		BackButton = START,				// バックボタン.
		RechargeButton,					// 回復ボタン.
		MaxUpButton,					// 上限アップボタン.

		RechargeNoButton,				// 回復しないボタン.
		RechargeYesButton,				// 回復するボタン.
		MaxUpNoButton,					// 上限アップしないボタン.
		MaxUpYesButton,					// 上限アップするボタン.

		ReturnButton,					// もどるボタン.
		CoinBuyButton,					// コイン購入ボタン.
		
		MAX,
		NULL = -1
	}

	// スプライト.

	enum eSprite
	{
		/// <summary>
		/// There is only one sprite; Init creates it from layout entry eLayout.START, the entry
		/// that is adjusted for full screen.
		/// </summary>
		START = 0,

		Black = START,			// ブラック

		MAX,
		NULL = -1
	}

	// テキスト.

	enum eText
	{
		/// <summary>
		/// These values index m_Text and the textPos table in Init, and loops such as
		/// EXPLAIN_CONFIRM_MAX_UP through CHANGE_PARAM_CONFIRM_MAX_UP rely on this order.
		/// </summary>
		START = 0,

		EXPLAIN_CONFIRM_RECHARGE = START,		// 説明、回復を決めるとき.
		QUESTION_CONFIRM_RECHARGE,				// 質問、回復を決めるとき.
		EXPLAIN_CONFIRM_MAX_UP,					// 説明、上限アップを決めるとき.
		QUESTION_CONFIRM_MAX_UP,				// 質問、上限アップを決めるとき.
		CHANGE_PARAM_CONFIRM_MAX_UP,			// 変更後の数値、上限アップを決めるとき.
		EXPLAIN_SELECT_BUY_COIN,				// 説明、金を購入する.
		MESSAGE_DISP_RESULT,					// メッセージ、結果を表示している時.

		MAX,
		NULL = -1
	}

	// ウィンドウコモン.

	enum eWindowCommon
	{
		/// <summary>
		/// Each value indexes m_WindowCommon and windowCommonName. Init reads its layout from
		/// the matching eLayout entry.
		/// </summary>
		START = 0,

		SELECT_SPIRIT = START,		// 回復項目を選択.
		CONFIRM_RECHARGE,			// 決定回復を選択.
		CONFIRM_MAX_UP,				// 決定上限UPを選択.
		SELECT_BUY_COIN,			// 金を購入.
		DISP_RESULT,				// 結果表示.

		MAX,
		NULL = -1
	}

	// 配置情報.
	enum eLayout
	{
		/// <summary>
		/// These values index m_SpriteInit. WindowConfirmMaxUp comes before WindowConfirmRecharge
		/// here but after it in eWindowCommon, so Init maps one to the other through
		/// windowLayoutIdx.
		/// </summary>
		START = 0,

		Black = START,				// Black
		WindowSelectSpirit,			// WindowSelectSpirit
		WindowConfirmMaxUp,			// WindowConfirmMaxUp
		WindowConfirmRecharge,		// WindowConfirmRecharge
		WindowBuyCoin,				// WindowBuyCoin
		WindowDispResult,			// WindowDispResult
		
		MAX,
		NULL = -1,
	}
	
	// ネットワークタスク.
	public enum eNetworkTask
	{
		/// <summary>
		/// NULL means no purchase is in progress. An input handler sets REQUEST, Update moves it to
		/// COMMUNICATION and then FINISH, and the input handler turns FINISH back into NULL.
		/// </summary>
		REQUEST_UPDATE_USER_DATA = 0,		// ユーザーデータの更新を要求.
		COMMUNICATION_UPDATE_USER_DATA,		// ユーザーデータの更新中.
		FINISH_UPDATE_USER_DATA,			// ユーザーデータの更新終了.
		MAX,
		NULL = -1
	}

	// 処理番号.
	public enum eProcess
	{
		/// <summary>
		/// Close accepts only states after OPEN and before CLOSE, and m_CancelProcessFlag is
		/// indexed by these values, so a new state's position decides whether it can be closed.
		/// </summary>
		INIT = 0,				// 初期化
		WAIT,					// 閉じた時の待機中
		OPEN,					// 開く
		WAIT_EFFECT,			// ウィンドウを開くエフェクト待ち
		SELECT_SPIRIT,			// 回復項目を選択
		CONFIRM_RECHARGE,		// 決定回復を選択
		CONFIRM_MAX_UP,			// 決定上限UPを選択
		SELECT_BUY_COIN,		// 金を購入
		DISP_RESULT,			// 結果表示
		CLOSE,					// 閉める
		
		MAX,
		NULL = -1
	}
	// 処理結果.
	public enum eResult
	{
		/// <summary>
		/// Set by the SELECT_SPIRIT input handler just before it switches to DISP_RESULT;
		/// SetDispDispResult uses it to pick the message.
		/// </summary>
		MAX_ACTION_POINT = 0,		// もう満タンです.
		LIMIT_ACTION_POINT,			// リミット超えにつき.
		MAX,
		NULL = -1
	}
	// 条件.
	public enum eCondition
	{
		/// <summary>
		/// Reported to the owner through ConnectData.m_Condition.
		/// </summary>
		BACK_SCENE = 0,				// シーン終了.
		CHANGE_PROCESS,				// 処理切り替わり.
		CHANGE_USER_DATA,			// ユーザーデータ更新.
		MAX,
		NULL = -1
	}
	
	//============================================================

	/** 必要ゴールド.	*/
	const int	BUY_RECHARGE_AP_GOLD	= 1;
	/// <summary>
	/// Default prices that Awake copies into m_BuyRechargeAP and m_BuyMaxAP; SetBuyAPPrice can
	/// replace them.
	/// </summary>
	const int	BUY_MAX_AP_GOLD			= 5;

//============================================================
//レイアウト情報
//============================================================

	// レイアウトデータ
	//--------------------------------------------------
	// @param	2DUIレイアウトコンバータで作成したレイアウト.
	[SerializeField] TextAsset				m_SpriteLayout			= null;
	// @param	2DUIレイアウトコンバータで作成したレイアウト.
	[SerializeField] TextAsset				m_BtnSpriteLayout		= null;
	// @param	ウィンドウコモンのプレハブ.
	[SerializeField] GameObject				m_WindowCommonPrefab	= null;
	// @param	コイン購入用カメラのプレハブ.
	[SerializeField] GameObject				m_PurchaseCoinCameraPrefab	= null;

	/// <summary>
	/// m_Gui holds the sprite and the window panels; m_Btn holds the buttons only until Init moves
	/// them under their panels.
	/// </summary>
	GameObject							m_Gui				= null;
	GameObject							m_Btn				= null;
	/// <summary>
	/// Sized to eLayout.MAX and indexed by eLayout; the panels read their position, size and depth
	/// from it.
	/// </summary>
	GameSpriteMan.SpriteInit[]			m_SpriteInit		= null;
	GameSprite2D[]						m_Sprite			= null;
	/// <summary>
	/// Each button takes two consecutive entries from this array, in eButton order.
	/// </summary>
	GameSpriteMan.SpriteInit[]			m_BtnSpriteInit		= null;
	GameButton[]						m_Button			= null;
	GameFont[]							m_Text				= null;
	
	/// <summary>
	/// One panel per eWindowCommon value; buttons and texts are children of the panel roots.
	/// </summary>
	WindowCommon[]						m_WindowCommon		= null;
	
	//============================================================

	bool					m_InputEnable;				// 入力を受け付けているかどうか.

	eProcess				m_Process;					// 現在の処理番号.
	eProcess				m_NextProcess;				// 次の処理番号.
	eProcess				m_OldProcess;				// 前回の処理番号.

	/// <summary>
	/// Indexed by eProcess. Marks the states being left, whose panels SetDrawWaitEffect closes and
	/// whose controls UpdateWaitEffect hides. All flags are cleared when the wait ends.
	/// </summary>
	bool[]					m_CancelProcessFlag;		// エフェクト待ち時にキャンセルする処理番号.

	/// <summary>
	/// A first-frame marker shared by UpdateInit, UpdateWaitEffect and UpdateClose, each of which
	/// does a setup step when it is false.
	/// </summary>
	bool					m_InitProcess;				// 初期化処理.
	float					m_ProcessTimer;				// 各処理用のタイマー.
	bool					m_ProcessPlayAnimeStart;	// 各処理用のアニメーション再生(開始).
	bool					m_ProcessPlayAnimeEnd;		// 各処理用のアニメーション再生(終了).
	bool					m_ProcessClearDraw;			// 各処理用の描画クリア.

	/// <summary>
	/// While this is not NULL, the confirm input handlers ignore buttons.
	/// </summary>
	eNetworkTask			m_NetworkTask;				// ネットワークタスク.

	eResult					m_Result;					// 処理結果.

	/// <summary>
	/// Used for the gold check, the price in the explanation text and the local deduction after the
	/// server confirms.
	/// </summary>
	int						m_BuyRechargeAP;		// 回復に必要なゴールド
	int						m_BuyMaxAP;				// 上限アップに必要なゴールド
	
	ConnectData				m_Connect;					// コネクト情報
	
	/**
	 * @brief	アーウェイク時処理.
	 */
	void Awake()
	{
		m_InputEnable				= false;
		
		m_Process					= eProcess.NULL;
		m_NextProcess				= eProcess.NULL;
		m_OldProcess				= eProcess.NULL;

		// One flag per eProcess value, so states can be flagged by their numeric value.
		m_CancelProcessFlag			= new bool[(int)eProcess.MAX];
		for( int i = 0; i < (int)eProcess.MAX; i++ )
		{
			m_CancelProcessFlag[i]	= false;
		}
		
		m_InitProcess				= false;
		m_ProcessTimer				= 0.0f;
		// These are the defaults that UpdateWaitEffect restores after each transition. Input
		// handlers change them before calling SetDrawWaitEffect to decide whether the old panel is
		// closed and its controls hidden.
		m_ProcessPlayAnimeStart		= true;
		m_ProcessPlayAnimeEnd		= true;
		m_ProcessClearDraw			= true;
		
		m_NetworkTask				= eNetworkTask.NULL;
		
		m_Result					= eResult.NULL;
		
		// SetBuyAPPrice may overwrite these once Awake has run.
		m_BuyRechargeAP		= BUY_RECHARGE_AP_GOLD;
		m_BuyMaxAP		= BUY_MAX_AP_GOLD;
		
		m_Connect					= new ConnectData();
	}

	/** 更新処理 */
	void Update()
	{
		// No case matches NULL, so nothing happens each frame until Init sets a state.
		switch( m_Process )
		{
		case eProcess.INIT:					UpdateInit();					break;
		case eProcess.WAIT:					UpdateWait();					break;
		case eProcess.OPEN:					UpdateOpen();					break;
		case eProcess.WAIT_EFFECT:			UpdateWaitEffect();				break;
		case eProcess.SELECT_SPIRIT:		UpdateSelectSpirit();			break;
		case eProcess.CONFIRM_RECHARGE:		UpdateConfirmRecharge();		break;
		case eProcess.CONFIRM_MAX_UP:		UpdateConfirmMaxUp();			break;
		case eProcess.SELECT_BUY_COIN:		UpdateSelectBuyCoin();			break;
		case eProcess.DISP_RESULT:			UpdateDispResult();				break;
		case eProcess.CLOSE:				UpdateClose();					break;
		}
	}
	
	//============================================================

	public void	Init(
		bool	open	= true
	){
		//---------------------------------
		m_Gui				= new GameObject("GUI");
		// Init must run before Open, Close or Update do any work, because they all index the
		// arrays it creates.
		m_Gui.transform.parent			= this.transform;
		m_Btn				= new GameObject("BTN");
		m_Btn.transform.parent			= this.transform;
		//---------------------------------

		// スプライトの初期化
		m_SpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout, (int)eLayout.MAX );
		// Entry 0 is the Black backdrop; it is adjusted to the device's full screen before the
		// sprite is created from it.
		m_SpriteInit[0] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[0]);
		m_Sprite		= new GameSprite2D[(int)eSprite.MAX];
		for( int i = 0; i < (int)eSprite.MAX; i++ )
		{
			// With eSprite.MAX equal to 1, only layout entry 0 is used here.
			int sprInitIdx = (int)eLayout.START + i;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[sprInitIdx], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_Sprite[i].SetLayer( GameSpriteMan.eLayer.PURCHASE_COIN );
		}
		
		// ボタンの初期化
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_BtnSpriteLayout );
		// One entry per eButton value; each button consumes its entry plus one sprite-init
		// entries.
		int[] butSizeTable = {
			1,		// BackButton					
			1,		// RechargeButton				
			1,		// MaxUpButton				
			1,		// RechargeNoButton				
			1,		// RechargeYesButton				
			1,		// MaxUpNoButton				
			1,		// MaxUpYesButton				
			1,		// ReturnButton		
			1		// CoinBuyButton		
		};
		int butIdx = 0;
		m_Button = new GameButton[(int)eButton.MAX];
		for (int i = 0; i < (int)eButton.MAX; i++)
		{
			// The start offset grows by two for each button: BackButton starts at 0,
			// RechargeButton at 2, and CoinBuyButton at 16.
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create( ref m_BtnSpriteInit, butSizeTable[i] + 1, butIdx, m_Btn.transform );
			m_Button[i].SetLayer( GameSpriteMan.eLayer.PURCHASE_COIN );
			butIdx += butSizeTable[i] + 1;
		}

		// テキストの初期化
		m_Text = new GameFont[(int)eText.MAX];
		// One position per eText value, in the same order; z is applied separately through
		// SetGameObjectPosZ because Create takes only x and y.
		Vector3[] textPos = {
			new Vector3( 480.0f, 260.0f, 7.0f ),	//eText.EXPLAIN_CONFIRM_RECHARGE
			new Vector3( 480.0f, 360.0f, 7.0f ),
			new Vector3( 500.0f, 240.0f, 7.0f ),
			new Vector3( 480.0f, 380.0f, 7.0f ),
			new Vector3( 480.0f, 310.0f, 7.0f ),
			new Vector3( 480.0f, 300.0f , 6.6f),
			new Vector3( 480.0f, 320.0f , 6.2f)
		};
		// Texts start empty; the SetDisp methods fill them each time their panel opens.
		string[] text = {
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		};
		for( int i = 0; i < (int)eText.MAX; i++ )
		{
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create( GameFontMan.eFontType.JAPANESE, textPos[i].x, textPos[i].y, text[i] );

			m_Text[i].SetSize( 0.7f );
			m_Text[i].SetVisible( true );
			m_Text[i].gameObject.layer = 29;
			m_Text[i].SetAnchor( TextAnchor.MiddleCenter );
			m_Text[i].SetLineSpacing( 0.7f );
			
			m_Text[i].transform.localScale = Vector3.one;

			MenuCommon.SetGameObjectPosZ( m_Text[i].transform, textPos[i].z );
		}
		
		// Both clips are shared by all five panels through WindowCommon.Init.
		AnimationClip inClip	= MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip outClip	= MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");

		// ウィンドウコモンの初期化
		string[] windowCommonName = { "WindowCommonSelectSpirit", "WindowCommonConfirmRecharge", "WindowCommonConfirmMaxUp", "WindowCommonSelectBuyCoin", "WindowCommonDispResult" };
		m_WindowCommon = new WindowCommon[(int)eWindowCommon.MAX];
		// This maps each eWindowCommon index to its eLayout entry; for example, CONFIRM_RECHARGE
		// (1) reads eLayout.WindowConfirmRecharge (3).
		int[] windowLayoutIdx = { (int)eLayout.WindowSelectSpirit, (int)eLayout.WindowConfirmRecharge, (int)eLayout.WindowConfirmMaxUp, (int)eLayout.WindowBuyCoin, (int)eLayout.WindowDispResult };
		for( int i = 0; i < (int)eWindowCommon.MAX; i++ )
		{
			// The matching layout entry gives this window's rect and depth. For example, window 0
			// reads WindowSelectSpirit.
			int sprInitIdx			= windowLayoutIdx[i];
			// Each panel is a separate instance of the same prefab; the loop only sets its layout
			// and name.
			GameObject instObj		= Instantiate( m_WindowCommonPrefab );

			m_WindowCommon[i]		= instObj.GetComponent<WindowCommon>();
			m_WindowCommon[i].Init( GameSpriteMan.eLayer.PURCHASE_COIN, false, inClip, outClip );
			m_WindowCommon[i].SetPosition( m_SpriteInit[sprInitIdx].m_Rect.x, m_SpriteInit[sprInitIdx].m_Rect.y, m_SpriteInit[sprInitIdx].m_Depth );
			m_WindowCommon[i].SetSize( m_SpriteInit[sprInitIdx].m_Rect.width, m_SpriteInit[sprInitIdx].m_Rect.height );
			m_WindowCommon[i].transform.parent = m_Gui.transform;
			m_WindowCommon[i].name = windowCommonName[i];
		}
		
		Transform parent		= null;
		// Buttons and texts become children of their panel's root so they follow that panel's
		// transform.
		parent					= m_WindowCommon[(int)eWindowCommon.SELECT_SPIRIT].GetRootTransform();
		m_Button[(int)eButton.BackButton].transform.parent		= parent;
		m_Button[(int)eButton.RechargeButton].transform.parent	= parent;
		m_Button[(int)eButton.MaxUpButton].transform.parent		= parent;
		
		parent					= m_WindowCommon[(int)eWindowCommon.CONFIRM_RECHARGE].GetRootTransform();
		m_Button[(int)eButton.RechargeNoButton].transform.parent	= parent;
		m_Button[(int)eButton.RechargeYesButton].transform.parent	= parent;
		m_Text[(int)eText.EXPLAIN_CONFIRM_RECHARGE].transform.parent	= parent;
		m_Text[(int)eText.QUESTION_CONFIRM_RECHARGE].transform.parent	= parent;

		parent					= m_WindowCommon[(int)eWindowCommon.CONFIRM_MAX_UP].GetRootTransform();
		m_Button[(int)eButton.MaxUpNoButton].transform.parent		= parent;
		m_Button[(int)eButton.MaxUpYesButton].transform.parent		= parent;
		m_Text[(int)eText.EXPLAIN_CONFIRM_MAX_UP].transform.parent	= parent;
		m_Text[(int)eText.QUESTION_CONFIRM_MAX_UP].transform.parent	= parent;
		m_Text[(int)eText.CHANGE_PARAM_CONFIRM_MAX_UP].transform.parent	= parent;

		parent					= m_WindowCommon[(int)eWindowCommon.SELECT_BUY_COIN].GetRootTransform();
		m_Button[(int)eButton.ReturnButton].transform.parent	= parent;
		m_Button[(int)eButton.CoinBuyButton].transform.parent	= parent;
		m_Text[(int)eText.EXPLAIN_SELECT_BUY_COIN].transform.parent	= parent;

		parent					= m_WindowCommon[(int)eWindowCommon.DISP_RESULT].GetRootTransform();
		m_Text[(int)eText.MESSAGE_DISP_RESULT].transform.parent		= parent;

		// The coin-purchase camera prefab is instantiated as a child of this window.
		GameObject obj			= Instantiate( m_PurchaseCoinCameraPrefab );
		obj.transform.parent		= this.transform;

		// Open accepts only WAIT, so the state is set to WAIT first. With open false, the INIT
		// state takes two Update frames to hide everything and reach WAIT.
		if( open )
		{
			m_Process = eProcess.WAIT;
			Open();
		}
		else
		{
			m_Process = eProcess.INIT;
		}
	}

	/**
	 * @brief	メニュー開く指示.
	 * @param	なし.
	 * @return	開いたかどうか.
	 */
	public bool Open()
	{
		// Only a window that is fully closed (WAIT) can open, so repeated calls while it is
		// already open return false.
		if( m_Process != eProcess.WAIT )
		{
			return	false;
		}
		
		// The loop runs from START to Black, which covers the single backdrop sprite.
		for( int i = (int)eSprite.START; i <= (int)eSprite.Black; i++ )
		{
			m_Sprite[i].gameObject.SetActive( true );
		}

		// This shows the selection buttons and panel and flags WAIT as the state being left. It
		// leaves m_Process at WAIT_EFFECT with m_NextProcess set to SELECT_SPIRIT, which the next
		// step overrides.
		SetDrawWaitEffect( eProcess.SELECT_SPIRIT, true );

		// These hide the other panels' buttons and texts, which would otherwise still be active
		// after Init when open is true.
		ClearDrawConfirmRecharge();
		ClearDrawConfirmMaxUp();
		ClearDrawSelectBuyCoin();
		ClearDrawDispResult();
		
		// This overrides the WAIT_EFFECT set above, so UpdateOpen, not the 0.2-second wait, moves
		// the machine to SELECT_SPIRIT.
		m_Process = eProcess.OPEN;
		
		return	true;
	}

	/**
	 * @brief	メニューを閉じる指示.
	 * @param	なし.
	 * @return	閉じる指示を受け付けたかどうか.
	 */
	public bool Close()
	{
		// Accepted only for WAIT_EFFECT through DISP_RESULT; calls during INIT, WAIT, OPEN or
		// CLOSE return false.
		if( m_Process <= eProcess.OPEN || eProcess.CLOSE <= m_Process )
		{
			return	false;
		}
		
		m_Process = eProcess.CLOSE;
		// This makes UpdateClose start with its first-frame step, which closes every panel.
		m_InitProcess = false;
		
		return	true;
	}
	
	//============================================================
	
	public bool UpdateInput( bool enable = true )
	{
		// Before Init sets a state, this returns false without touching m_Connect.
		if( m_Process == eProcess.NULL )
		{
			return	false;
		}

		// This clears last frame's report, including any condition Update wrote since the previous
		// call.
		m_Connect.Clear();
		m_InputEnable = enable;
		
		switch( m_Process )
		{
		// During a transition, input is neither read nor used, but parent input stays disabled.
		case eProcess.WAIT_EFFECT:			// エフェクト待ち中
			m_Connect.m_DisableParentInput = true;
			break;
		case eProcess.SELECT_SPIRIT:		// 回復項目を選択
			UpdateInputSelectSpirit();
			break;
		case eProcess.CONFIRM_RECHARGE:		// 確認回復を選択
			UpdateInputConfirmRecharge();
			break;
		case eProcess.CONFIRM_MAX_UP:		// 確認上限UPを選択
			UpdateInputConfirmMaxUp();
			break;
		case eProcess.SELECT_BUY_COIN:		// 金を購入
			UpdateInputSelectBuyCoin();
			break;
		case eProcess.DISP_RESULT:			// 結果表示
			UpdateInputDispResult();
			break;
		}

		// Handlers may have already moved m_Process to WAIT_EFFECT, so the report carries the
		// state after this frame's input.
		m_Connect.Set( m_InputEnable, m_Process );

		// True when input was allowed and a handler used it, by a press, a held button or an
		// in-progress purchase. States without a handler keep m_InputEnable equal to enable, so
		// they return false.
		return	enable && m_InputEnable == false;
	}
	
	//============================================================
	
	public ConnectData GetConnectData()
	{
		// The same ConnectData instance is returned every time and is overwritten by the next
		// UpdateInput call.
		return	m_Connect;
	}
	
	//============================================================

	/** 終了処理 */
	public void	Finish()
	{
	}
	
	//============================================================
	public void SetActiveObject( bool active )
	{
		// This toggles the whole GameObject, so Update also stops while it is inactive.
		gameObject.SetActive( active );
	}
	
	//============================================================
	public void	SetBuyAPPrice(
		int	recharge,
		int	max
	){
		// The new prices take effect the next time a confirm panel opens and at the next gold
		// check.
		m_BuyRechargeAP	= recharge;
		m_BuyMaxAP			= max;
	}
	
	//============================================================
	
	/**
	 * @brief	外部呼出し用 閉じているかの確認.
	 * @param	なし.
	 * @return	閉じているかどうか.
	 */
	public bool IsWait()
	{
		// After Init(false), this becomes true only on the second Update frame, when UpdateInit
		// reaches WAIT.
		return	m_Process == eProcess.WAIT ? true : false;
	}

	//============================================================
	
	/**
	 * @brief	初期化処理.
	 */
	void UpdateInit()
	{
		// The first frame only sets the marker; the second hides every control and waits for Open.
		// m_InitProcess is left true afterwards.
		if( m_InitProcess == false )
		{
			m_InitProcess = true;
		}
		else
		{
			ClearDraw();
			m_Process = eProcess.WAIT;
		}
	}

	/**
	 * @brief	待機処理.
	 */
	void UpdateWait()
	{
	}

	/**
	 * @brief	メニューオープン処理.
	 */
	void UpdateOpen()
	{
		bool			finish;

		finish	= true;

		// This flag is set during Update, so the owner sees it only if it reads GetConnectData
		// before the next UpdateInput call.
		m_Connect.m_DisableParentInput	= true;

		if( finish )
		{
			// OPEN lasts one frame; the SELECT_SPIRIT display was already set up by Open.
			m_Process = eProcess.SELECT_SPIRIT;
		}
	}

	/**
	 * @brief	エフェクト待機処理.
	 */
	void UpdateWaitEffect()
	{
		bool transEnd = false;
		// SetDrawWaitEffect also sets the timer to zero, so this reset matters only when the
		// marker was left false.
		if( m_InitProcess == false )
		{
			m_ProcessTimer = 0.0f;
			m_InitProcess = true;
		}

		// Each of the five panel states listed below waits 0.2 seconds; for example, at 60 fps the
		// switch happens on the twelfth frame.
		m_ProcessTimer += Time.deltaTime;
		switch( m_NextProcess )
		{
		case eProcess.SELECT_SPIRIT:
			transEnd = m_ProcessTimer >= 0.2f ? true : false;
			break;

		case eProcess.CONFIRM_RECHARGE:
			transEnd = m_ProcessTimer >= 0.2f ? true : false;
			break;

		case eProcess.CONFIRM_MAX_UP:
			transEnd = m_ProcessTimer >= 0.2f ? true : false;
			break;

		case eProcess.SELECT_BUY_COIN:
			transEnd = m_ProcessTimer >= 0.2f ? true : false;
			break;

		case eProcess.DISP_RESULT:
			transEnd = m_ProcessTimer >= 0.2f ? true : false;
			break;
		}
		
		if( transEnd )
		{
			// m_ProcessClearDraw is false when a panel opens on top of another, for example the
			// confirm panel over the selection buttons, so the flagged state's controls stay
			// visible.
			if( m_ProcessClearDraw )
			{
				for( int i = 0; i < (int)eProcess.MAX; i++ )
				{
					if( m_CancelProcessFlag[i] )
					{
						switch( (eProcess)i )
						{
						case eProcess.SELECT_SPIRIT:				ClearDrawSelectSpirit();		break;
						case eProcess.CONFIRM_RECHARGE:				ClearDrawConfirmRecharge();		break;
						case eProcess.CONFIRM_MAX_UP:				ClearDrawConfirmMaxUp();		break;
						case eProcess.SELECT_BUY_COIN:				ClearDrawSelectBuyCoin();		break;
						case eProcess.DISP_RESULT:					ClearDrawDispResult();			break;
						}
					}
				}
			}

			// This enters the state that SetDrawWaitEffect prepared; the next UpdateInput call
			// then routes input to that state's handler.
			m_Process = m_NextProcess;
			m_NextProcess = eProcess.NULL;
			
			// Flags are cleared whether or not they were used, so each transition starts with no
			// states flagged.
			for( int i = 0; i < (int)eProcess.MAX; i++ )
			{
				m_CancelProcessFlag[i] = false;
			}
			
			m_InitProcess = false;
			m_ProcessTimer = 0.0f;
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;
			// Reported as a state change only until the next UpdateInput call clears m_Connect.
			m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
		}
	}
	
	//============================================================
	
	void UpdateSelectSpirit()
	{
	}
	

	void UpdateConfirmRecharge()
	{
		// This runs only while the state is CONFIRM_RECHARGE and a purchase was started by the Yes
		// button; the state does not change while the purchase runs.
		switch( m_NetworkTask )
		{
		// ユーザーデータの更新を要求.
		case eNetworkTask.REQUEST_UPDATE_USER_DATA:
			{
				// While the server manager still has its continue flag set, the request waits and
				// is retried on the next frame.
				if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
				{
					break;
				}
				
				// ゴールドを消費してアクションポイントを回復させる.
				if( !MenuServerDataMan.GetComponent().Request(
						MenuServerDataMan.eKind.TRANSMIT_BUY_ACTION_POINT,
						1
					)
				){
					// A refused request leaves the task at REQUEST, so it is sent again on the
					// next frame.
					break;
				}

				Debug.Log(
					"Act before buy recharge ap act[" +
					MonoSingleton<UserData>.instance.ActionPoint + " / " + MonoSingleton<UserData>.instance.MaxActionPoint + "] " +
					"money[" + MonoSingleton<UserData>.instance.GameMoney + "] " +
					"gold[" + MonoSingleton<UserData>.instance.SpecialMoney + "] " +
					"recharge[" + m_BuyRechargeAP + "] " +
					"max up[" + m_BuyMaxAP + "]"
				);
				
				// The "before" log runs once, only after the request was accepted.
				m_NetworkTask = eNetworkTask.COMMUNICATION_UPDATE_USER_DATA;
			}
			break;
		// ユーザーデータの更新中.
		case eNetworkTask.COMMUNICATION_UPDATE_USER_DATA:
			{
				// The wait has no timeout and stays in COMMUNICATION until IsComplete reports
				// true.
				if( MenuServerDataMan.GetComponent().IsComplete() == true )
				{
					MenuServerDataMan.GetComponent().ClearContinueFlag();
					
					// The local gold is reduced here by the current price, separately from
					// whatever the server's reply updates.
					MonoSingleton<UserData>.instance.SpecialMoney -= m_BuyRechargeAP;

					Debug.Log(
						"Act After buy recharge ap act[" +
						MonoSingleton<UserData>.instance.ActionPoint + " / " + MonoSingleton<UserData>.instance.MaxActionPoint + "] " +
						"money[" + MonoSingleton<UserData>.instance.GameMoney + "] " +
						"gold[" + MonoSingleton<UserData>.instance.SpecialMoney + "] " +
						"recharge[" + m_BuyRechargeAP + "] " +
						"max up[" + m_BuyMaxAP + "]"
					);
					
					// UpdateInputConfirmRecharge notices FINISH, reports CHANGE_USER_DATA and
					// returns to the selection panel.
					m_NetworkTask = eNetworkTask.FINISH_UPDATE_USER_DATA;
				}
			}
			break;
		// ユーザーデータの更新終了.
		case eNetworkTask.FINISH_UPDATE_USER_DATA:
			// FINISH is cleared by the input handler, not here.
			break;
		}
	}

	void UpdateConfirmMaxUp()
	{

		// This follows the same steps as UpdateConfirmRecharge, with request argument 2 and price
		// m_BuyMaxAP.
		switch( m_NetworkTask )
		{
		// ユーザーデータの更新を要求.
		case eNetworkTask.REQUEST_UPDATE_USER_DATA:
			{
				if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
				{
					break;
				}
				
				// ゴールドを消費してアクションポイントを増やす.
				if (!MenuServerDataMan.GetComponent().Request(
						MenuServerDataMan.eKind.TRANSMIT_BUY_ACTION_POINT,
						2
					)
				){
					break;
				}

				Debug.Log(
					"Act before buy max ap act[" +
					MonoSingleton<UserData>.instance.ActionPoint + " / " + MonoSingleton<UserData>.instance.MaxActionPoint + "] " +
					"money[" + MonoSingleton<UserData>.instance.GameMoney + "] " +
					"gold[" + MonoSingleton<UserData>.instance.SpecialMoney + "] " +
					"recharge[" + m_BuyRechargeAP + "] " +
					"max up[" + m_BuyMaxAP + "]"
				);
				
				m_NetworkTask = eNetworkTask.COMMUNICATION_UPDATE_USER_DATA;
			}
			break;
		// ユーザーデータの更新中.
		case eNetworkTask.COMMUNICATION_UPDATE_USER_DATA:
			{
				if( MenuServerDataMan.GetComponent().IsComplete() == true )
				{
					MenuServerDataMan.GetComponent().ClearContinueFlag();

					// The maximum-up price is subtracted from the local gold once the server
					// reports completion.
					MonoSingleton<UserData>.instance.SpecialMoney -= m_BuyMaxAP;

					Debug.Log(
						"Act After buy max ap act[" +
						MonoSingleton<UserData>.instance.ActionPoint + " / " + MonoSingleton<UserData>.instance.MaxActionPoint + "] " +
						"money[" + MonoSingleton<UserData>.instance.GameMoney + "] " +
						"gold[" + MonoSingleton<UserData>.instance.SpecialMoney + "] " +
						"recharge[" + m_BuyRechargeAP + "] " +
						"max up[" + m_BuyMaxAP + "]"
					);
					
					m_NetworkTask = eNetworkTask.FINISH_UPDATE_USER_DATA;
				}
			}
			break;
		// ユーザーデータの更新終了.
		case eNetworkTask.FINISH_UPDATE_USER_DATA:
			break;
		}
	}
	
	void UpdateSelectBuyCoin()
	{
	}
	
	void UpdateDispResult()
	{
	}
	
	void UpdateClose()
	{
		bool			finish;
		
		// The first frame asks all five panels to close and returns; later frames wait until every
		// panel reports closed.
		if( m_InitProcess == false )
		{
			for( int i = 0; i < (int)eWindowCommon.MAX; i++ )
			{
				m_WindowCommon[i].Close(true);
			}

			m_InitProcess = true;
			// Returning here skips setting m_DisableParentInput for this frame.
			return;
		}
		// メニューを閉じるアニメーションのプレイ終了を待つ
		else
		{
			finish = true;
			for( int i = 0; i < (int)eWindowCommon.MAX; i++ )
			{
				// A single panel that is still open keeps finish false, so the window stays in
				// CLOSE.
				finish &= m_WindowCommon[i].IsClose() ? true : false;
			}
			
			if( finish )
			{
				ClearDraw();
				m_Process = eProcess.WAIT;
			}
		}
		
		// Parent input stays disabled on every frame of the closing wait.
		m_Connect.m_DisableParentInput = true;
	}
	
	void UpdateInputSelectSpirit()
	{
		// Each loop below covers exactly one button. A press acts and returns, and a held button
		// only sets m_InputEnable false, which makes the later loops skip their buttons.
		m_Connect.m_DisableParentInput = true;

		for( int i = (int)eButton.BackButton; i <= (int)eButton.BackButton; i++ )
		{
			if( m_InputEnable )
			{
				// オーソドックスなボタン操作 画面内でタッチした個所から指定領域から離れていない場合有効となるボタン
				if (m_Button[i].IsButton())
				{
					m_InputEnable = false;
					// The state does not change; the owner is expected to act on BACK_SCENE read
					// from GetConnectData.
					m_Connect.m_Condition = eCondition.BACK_SCENE;

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if (m_Button[i].IsDown())
				{
					// A held but unreleased button uses this frame's input without acting.
					m_InputEnable = false;
					break;
				}
			}
		}
		for(int i = (int)eButton.RechargeButton; i <= (int)eButton.RechargeButton; i++ )
		{
			if( m_InputEnable )
			{
				// オーソドックスなボタン操作 画面内でタッチした個所から指定領域から離れていない場合有効となるボタン	メッセージ制御の場合
				if (m_Button[i].IsButton())
				{
					m_InputEnable = false;
					m_ProcessPlayAnimeStart = true;
					m_ProcessPlayAnimeEnd = false;
					m_ProcessClearDraw = false;
					// Full action points go to the result message instead of the confirm panel;
					// for example, 5 of 5 shows MAX_ACTION_POINT. The selection panel stays open
					// behind it because m_ProcessPlayAnimeEnd and m_ProcessClearDraw are false.
					if( MonoSingleton<UserData>.instance.ActionPoint >= MonoSingleton<UserData>.instance.MaxActionPoint )
					{
						m_Result = eResult.MAX_ACTION_POINT;
						SetDrawWaitEffect( eProcess.DISP_RESULT, true );
					}
					else
					{
						//問題なし
						SetDrawWaitEffect( eProcess.CONFIRM_RECHARGE, true );
					}

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if (m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}

		for(int i = (int)eButton.MaxUpButton; i <= (int)eButton.MaxUpButton; i++ )
		{
			if( m_InputEnable )
			{
				// オーソドックスなボタン操作 画面内でタッチした個所から指定領域から離れていない場合有効となるボタン
				if (m_Button[i].IsButton())
				{
					m_InputEnable = false;
					m_ProcessPlayAnimeStart = true;
					m_ProcessPlayAnimeEnd = false;
					m_ProcessClearDraw = false;
					// A maximum of 10 or more shows LIMIT_ACTION_POINT instead; a maximum of 9
					// opens the confirm panel showing 9 to 10.
					if( MonoSingleton<UserData>.instance.MaxActionPoint >= 10 )
					{
						m_Result = eResult.LIMIT_ACTION_POINT;
						SetDrawWaitEffect( eProcess.DISP_RESULT, true );
					}
					else
					{
						//問題なし
						SetDrawWaitEffect( eProcess.CONFIRM_MAX_UP, true );
					}

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if (m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
	}
	void UpdateInputConfirmRecharge()
	{
		// Input behind this panel stays disabled for as long as it is shown.
		m_Connect.m_DisableParentInput = true;
		
		// While a purchase is running, buttons are ignored and the input counts as used. Only the
		// FINISH step is acted on here.
		if( m_NetworkTask != eNetworkTask.NULL )
		{
			m_InputEnable = false;
			if( m_NetworkTask == eNetworkTask.FINISH_UPDATE_USER_DATA )
			{
				// Resetting the task to NULL lets the buttons work again the next time this panel
				// opens.
				m_NetworkTask = eNetworkTask.NULL;

				m_Connect.m_Condition = eCondition.CHANGE_USER_DATA;
				m_ProcessPlayAnimeStart = false;
				m_ProcessPlayAnimeEnd = true;
				m_ProcessClearDraw = true;
				SetDrawWaitEffect( eProcess.SELECT_SPIRIT, true );
			}
			// ウィンドウコモンで入力を抑制しているためここでは何もしない
			return;
		}

		for(int i = (int)eButton.RechargeNoButton; i <= (int)eButton.RechargeNoButton; i++ )
		{
			if( m_InputEnable )
			{
				// オーソドックスなボタン操作 画面内でタッチした個所から指定領域から離れていない場合有効となるボタン
				if (m_Button[i].IsButton())
				{
					// No closes the confirm panel (m_ProcessPlayAnimeEnd true) and hides its
					// controls after the wait; the selection buttons are shown again.
					m_InputEnable = false;
					m_ProcessPlayAnimeStart = false;
					m_ProcessPlayAnimeEnd = true;
					m_ProcessClearDraw = true;
					SetDrawWaitEffect( eProcess.SELECT_SPIRIT, true );

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if (m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}

		for(int i = (int)eButton.RechargeYesButton; i <= (int)eButton.RechargeYesButton; i++ )
		{
			if( m_InputEnable )
			{
				// オーソドックスなボタン操作 画面内でタッチした個所から指定領域から離れていない場合有効となるボタン
				if (m_Button[i].IsButton())
				{
					m_InputEnable = false;

					// ゴールドが足りていれば.
					if (MonoSingleton<UserData>.instance.SpecialMoney >= m_BuyRechargeAP)
					{
						// Gold equal to the price is enough; for example, 1 gold with a price of 1
						// starts the purchase. The state does not change, so UpdateConfirmRecharge
						// drives the request on the next Update.
						m_NetworkTask = eNetworkTask.REQUEST_UPDATE_USER_DATA;
					}
					// ゴールドが足りなければ.
					else
					{
						// The current state is remembered so the Return button on the coin panel
						// can come back to this confirm panel, which stays open beneath it.
						m_OldProcess = m_Process;
						m_ProcessPlayAnimeStart = true;
						m_ProcessPlayAnimeEnd = false;
						m_ProcessClearDraw = false;
						SetDrawWaitEffect( eProcess.SELECT_BUY_COIN, true );
					}

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

					return;
				}
				else if (m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
	}
	void UpdateInputConfirmMaxUp()
	{
		m_Connect.m_DisableParentInput = true;
		
		// Same purchase-in-progress handling as UpdateInputConfirmRecharge.
		if( m_NetworkTask != eNetworkTask.NULL )
		{
			m_InputEnable = false;
			if( m_NetworkTask == eNetworkTask.FINISH_UPDATE_USER_DATA )
			{
				m_NetworkTask = eNetworkTask.NULL;
				
				m_Connect.m_Condition = eCondition.CHANGE_USER_DATA;
				m_ProcessPlayAnimeStart = false;
				m_ProcessPlayAnimeEnd = true;
				m_ProcessClearDraw = true;
				SetDrawWaitEffect( eProcess.SELECT_SPIRIT, true );
			}
			// ウィンドウコモンで入力を抑制しているためここでは何もしない
			return;
		}
		
		for(int i = (int)eButton.MaxUpNoButton; i <= (int)eButton.MaxUpNoButton; i++ )
		{
			if( m_InputEnable )
			{
				// オーソドックスなボタン操作 画面内でタッチした個所から指定領域から離れていない場合有効となるボタン
				if (m_Button[i].IsButton())
				{
					m_InputEnable = false;
					m_ProcessPlayAnimeStart = false;
					m_ProcessPlayAnimeEnd = true;
					m_ProcessClearDraw = true;
					SetDrawWaitEffect( eProcess.SELECT_SPIRIT, true );
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if (m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		
		for(int i = (int)eButton.MaxUpYesButton; i <= (int)eButton.MaxUpYesButton; i++ )
		{
			if( m_InputEnable )
			{
				// オーソドックスなボタン操作 画面内でタッチした個所から指定領域から離れていない場合有効となるボタン
				if (m_Button[i].IsButton())
				{
					m_InputEnable = false;
					
					// ゴールドが足りていれば.
					if (MonoSingleton<UserData>.instance.SpecialMoney >= m_BuyMaxAP)
					{
						m_NetworkTask = eNetworkTask.REQUEST_UPDATE_USER_DATA;
					}
					// ゴールドが足りなければ.
					else
					{
						// As with recharge, this state is remembered for the Return button while
						// the coin panel opens on top.
						m_OldProcess = m_Process;
						m_ProcessPlayAnimeStart = true;
						m_ProcessPlayAnimeEnd = false;
						m_ProcessClearDraw = false;
						SetDrawWaitEffect( eProcess.SELECT_BUY_COIN, true );
					}
					
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if (m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
	}
	
	void UpdateInputSelectBuyCoin()
	{
		// The coin panel is reached only from a confirm panel that lacked gold, so m_OldProcess
		// holds that confirm state here.
		m_Connect.m_DisableParentInput = true;

		for( int i = (int)eButton.ReturnButton; i <= (int)eButton.ReturnButton; i++ )
		{
			if( m_InputEnable )
			{
				// オーソドックスなボタン操作 画面内でタッチした個所から指定領域から離れていない場合有効となるボタン
				if (m_Button[i].IsButton())
				{
					m_InputEnable = false;
					m_ProcessPlayAnimeStart = false;
					m_ProcessPlayAnimeEnd = true;
					m_ProcessClearDraw = true;
					// This returns to whichever confirm panel opened the coin panel; its text is
					// set again from the current prices and data.
					SetDrawWaitEffect( m_OldProcess, true );

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if (m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}

		for(int i = (int)eButton.CoinBuyButton; i <= (int)eButton.CoinBuyButton; i++ )
		{
			if( m_InputEnable )
			{
				// オーソドックスなボタン操作 画面内でタッチした個所から指定領域から離れていない場合有効となるボタン	メッセージ制御の場合
				if (m_Button[i].IsButton())
				{
					// A press here only uses the input and plays the sound; it does not change the
					// state.
					m_InputEnable = false;

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

					return;
				}
				else if (m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
	}
	
	void UpdateInputDispResult()
	{
		// The result panel closes on any primary mouse press or touch, not on a specific button.
		m_Connect.m_DisableParentInput = true;

		if( m_InputEnable )
		{
			// ウィンドウのIsButtonだと後ろのタッチボタンを押せなくなる
			if ( Input.GetMouseButtonDown(0) )
			{
				// Returning closes the result panel and hides its text after the wait. The
				// selection panel, which stayed open underneath, is opened again by
				// SetDispSelectSpirit.
				m_InputEnable = false;
				m_ProcessPlayAnimeStart = false;
				m_ProcessPlayAnimeEnd = true;
				m_ProcessClearDraw = true;
				SetDrawWaitEffect( eProcess.SELECT_SPIRIT, true );

				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				return;
			}
		}
	}

	void SetDrawWaitEffect( eProcess nextProcess, bool changeProcess = false )
	{
		// The state being left is flagged, so UpdateWaitEffect can hide its controls when the wait
		// ends if m_ProcessClearDraw is still true.
		if( m_Process != eProcess.NULL )
		{
			m_CancelProcessFlag[(int)m_Process] = true;
		}

		// Flagged panels are closed with their animation only when m_ProcessPlayAnimeEnd is true;
		// otherwise they stay open under the next panel.
		for( int i = 0; i < (int)eProcess.MAX; i++ )
		{
			if( m_CancelProcessFlag[i] )
			{
				switch( (eProcess)i )
				{
				// The selection panel is never closed here; it is closed only by UpdateClose.
				case eProcess.SELECT_SPIRIT:			break;
				case eProcess.CONFIRM_RECHARGE:
					{
						if( m_ProcessPlayAnimeEnd )
						{
							for( int j = (int)eWindowCommon.CONFIRM_RECHARGE; j <= (int)eWindowCommon.CONFIRM_RECHARGE; j++ )
							{
								m_WindowCommon[j].Close(true);
							}
						}
					}
					break;

				case eProcess.CONFIRM_MAX_UP:
					{
						if( m_ProcessPlayAnimeEnd )
						{
							for( int j = (int)eWindowCommon.CONFIRM_MAX_UP; j <= (int)eWindowCommon.CONFIRM_MAX_UP; j++ )
							{
								m_WindowCommon[j].Close(true);
							}
						}
					}
					break;

				case eProcess.SELECT_BUY_COIN:
					{
						if( m_ProcessPlayAnimeEnd )
						{
							for( int j = (int)eWindowCommon.SELECT_BUY_COIN; j <= (int)eWindowCommon.SELECT_BUY_COIN; j++ )
							{
								m_WindowCommon[j].Close(true);
							}
						}
					}
					break;

				case eProcess.DISP_RESULT:
					{
						if( m_ProcessPlayAnimeEnd )
						{
							for( int j = (int)eWindowCommon.DISP_RESULT; j <= (int)eWindowCommon.DISP_RESULT; j++ )
							{
								m_WindowCommon[j].Close(true);
							}
						}
					}
					break;
				}
			}
		}

		// The next panel is opened at once, so its opening plays during the 0.2-second wait.
		switch( nextProcess )  
		{
		case eProcess.SELECT_SPIRIT:		SetDispSelectSpirit( changeProcess );		break;
		case eProcess.CONFIRM_RECHARGE:		SetDispConfirmRecharge( changeProcess );	break;
		case eProcess.CONFIRM_MAX_UP:		SetDispConfirmMaxUp( changeProcess );	break;
		case eProcess.SELECT_BUY_COIN:		SetDispSelectBuyCoin( changeProcess );		break;
		case eProcess.DISP_RESULT:			SetDispDispResult( changeProcess );			break;
		}

		// Each SetDisp method sets m_Process to its own state, but that is overridden here, so
		// input is ignored until the wait ends.
		m_Process = eProcess.WAIT_EFFECT;
		m_NextProcess = nextProcess;
		m_ProcessTimer = 0.0f;
	}

	void SetDispSelectSpirit( bool changeProcess = false )
	{
		if( changeProcess )
		{
			if( m_ProcessPlayAnimeStart )
			{
			}
		}

		// Shows BackButton, RechargeButton and MaxUpButton together.
		for(int i = (int)eButton.BackButton; i <= (int)eButton.MaxUpButton; i++ )
		{
			m_Button[i].gameObject.SetActive(true);
		}
		
		for( int i = (int)eWindowCommon.SELECT_SPIRIT; i <= (int)eWindowCommon.SELECT_SPIRIT; i++ )
		{
			m_WindowCommon[i].Open(string.Empty, true);
		}

		// This value lasts only until SetDrawWaitEffect or Open overrides it.
		m_Process = eProcess.SELECT_SPIRIT;
	}
	
	void SetDispConfirmRecharge( bool changeProcess = false )
	{
		if( changeProcess )
		{
			if( m_ProcessPlayAnimeStart )
			{
			}
		}

		for(int i = (int)eButton.RechargeNoButton; i <= (int)eButton.RechargeYesButton; i++ )
		{
			m_Button[i].gameObject.SetActive(true);
		}

		for(int i = (int)eText.EXPLAIN_CONFIRM_RECHARGE; i <= (int)eText.QUESTION_CONFIRM_RECHARGE; i++ )
		{
			m_Text[i].gameObject.SetActive(true);
		}

		//============================================================
		// 説明文章設定
		string text	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WR_DETAIL_RECOVERY_FIGHTING_SPIRIT, m_BuyRechargeAP );
		// The explanation is built from the current recharge price, so a SetBuyAPPrice call is
		// reflected the next time this panel opens.
		m_Text[(int)eText.EXPLAIN_CONFIRM_RECHARGE].SetText(text);

		//============================================================
		// 質問文章設定
		text	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WR_QUESTION_RECOVERY_FIGHTING_SPIRIT);
		m_Text[(int)eText.QUESTION_CONFIRM_RECHARGE].SetText(text);

		for( int i = (int)eWindowCommon.CONFIRM_RECHARGE; i <= (int)eWindowCommon.CONFIRM_RECHARGE; i++ )
		{
			m_WindowCommon[i].Open(string.Empty, true);
		}

		// Overridden to WAIT_EFFECT by SetDrawWaitEffect right after this returns.
		m_Process = eProcess.CONFIRM_RECHARGE;
	}
	
	void SetDispConfirmMaxUp( bool changeProcess = false )
	{
		if( changeProcess )
		{
			if( m_ProcessPlayAnimeStart )
			{
			}
		}
		
		for(int i = (int)eButton.MaxUpNoButton; i <= (int)eButton.MaxUpYesButton; i++ )
		{
			m_Button[i].gameObject.SetActive(true);
		}
		
		for(int i = (int)eText.EXPLAIN_CONFIRM_MAX_UP; i <= (int)eText.CHANGE_PARAM_CONFIRM_MAX_UP; i++ )
		{
			m_Text[i].gameObject.SetActive(true);
		}

		//============================================================
		// 説明文章設定
		string text	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WR_DETAIL_MAX_UP_FIGHTING_SPIRIT, m_BuyMaxAP );
		m_Text[(int)eText.EXPLAIN_CONFIRM_MAX_UP].SetText(text);
		
		//============================================================
		// 質問文章設定
		text	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WR_QUESTION_MAX_UP_FIGHTING_SPIRIT);
		m_Text[(int)eText.QUESTION_CONFIRM_MAX_UP].SetText(text);
		
		//============================================================
		// 変更後の数値設定
		text	= MonoSingleton<ProgramTextMan>.instance.GetText(
			ProgramTextMan.eTarget.WR_PARAMETER_MAX_UP_FIGHTING_SPIRIT,
			MonoSingleton<UserData>.instance.MaxActionPoint, MonoSingleton<UserData>.instance.MaxActionPoint + 1);
		// The text shows the current maximum and that value plus one; for example, a maximum of 7
		// is shown as 7 and 8.
		m_Text[(int)eText.CHANGE_PARAM_CONFIRM_MAX_UP].SetText(text);

		for( int i = (int)eWindowCommon.CONFIRM_MAX_UP; i <= (int)eWindowCommon.CONFIRM_MAX_UP; i++ )
		{
			m_WindowCommon[i].Open(string.Empty, true);
		}

		m_Process = eProcess.CONFIRM_MAX_UP;
	}
	
	void SetDispSelectBuyCoin( bool changeProcess = false )
	{
		if( changeProcess )
		{
			if( m_ProcessPlayAnimeStart )
			{
			}
		}

		for(int i = (int)eButton.ReturnButton; i <= (int)eButton.CoinBuyButton; i++ )
		{
			m_Button[i].gameObject.SetActive(true);
		}
		// The coin-buy button is activated with the rest of the panel and then made invisible, so
		// only Return is shown.
		m_Button[(int)eButton.CoinBuyButton].SetVisible(false);

		for(int i = (int)eText.EXPLAIN_SELECT_BUY_COIN; i <= (int)eText.EXPLAIN_SELECT_BUY_COIN; i++ )
		{
			m_Text[i].gameObject.SetActive(true);
		}

		//============================================================
		// 説明文章設定
		string text	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WR_MESSAGE_SHORT_NJG);
		m_Text[(int)eText.EXPLAIN_SELECT_BUY_COIN].SetText(text);

		for( int i = (int)eWindowCommon.SELECT_BUY_COIN; i <= (int)eWindowCommon.SELECT_BUY_COIN; i++ )
		{
			m_WindowCommon[i].Open(string.Empty, true);
		}

		m_Process = eProcess.SELECT_BUY_COIN;
	}

	// 結果表示
	void SetDispDispResult( bool changeProcess = false )
	{
		if( changeProcess )
		{
			if( m_ProcessPlayAnimeStart )
			{
			}
		}

		for(int i = (int)eText.MESSAGE_DISP_RESULT; i <= (int)eText.MESSAGE_DISP_RESULT; i++ )
		{
			m_Text[i].gameObject.SetActive(true);
		}

		// Each result uses its own message text but the same position; an m_Result of NULL leaves
		// the previous text in place.
		switch(m_Result)
		{
		case eResult.MAX_ACTION_POINT:
			{
			//============================================================
			// 説明文章設定
			string text	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WR_MESSAGE_FULL_FIGHTIN_SPIRIT);
			m_Text[(int)eText.MESSAGE_DISP_RESULT].SetText(text);
			// This overrides the position the text was given in Init for this message.
			m_Text[(int)eText.MESSAGE_DISP_RESULT].SetPosition(new Vector2( 480.0f, 310.0f) );
			}
			break;
		case eResult.LIMIT_ACTION_POINT:
			{
			//============================================================
			// 説明文章設定
			string text	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WR_MESSAGE_LIMIT_FIGHTIN_SPIRIT_MAX);
			m_Text[(int)eText.MESSAGE_DISP_RESULT].SetText(text);
			m_Text[(int)eText.MESSAGE_DISP_RESULT].SetPosition(new Vector2( 480.0f, 310.0f) );
			}
			break;
		}

		for( int i = (int)eWindowCommon.DISP_RESULT; i <= (int)eWindowCommon.DISP_RESULT; i++ )
		{
			m_WindowCommon[i].Open(string.Empty, true);
		}

		m_Process = eProcess.DISP_RESULT;
	}

	void ClearDrawSelectSpirit()
	{
		// Only the buttons are hidden here; panels are opened and closed separately, through
		// WindowCommon.
		for(int i = (int)eButton.BackButton; i <= (int)eButton.MaxUpButton; i++ )
		{
			m_Button[i].gameObject.SetActive(false);
		}

		for( int i = (int)eWindowCommon.SELECT_SPIRIT; i <= (int)eWindowCommon.SELECT_SPIRIT; i++ )
		{
		}
	}

	void ClearDrawConfirmRecharge()
	{
		for(int i = (int)eButton.RechargeNoButton; i <= (int)eButton.RechargeYesButton; i++ )
		{
			m_Button[i].gameObject.SetActive(false);
		}
		
		for(int i = (int)eText.EXPLAIN_CONFIRM_RECHARGE; i <= (int)eText.QUESTION_CONFIRM_RECHARGE; i++ )
		{
			m_Text[i].gameObject.SetActive(false);
		}
		
		for( int i = (int)eWindowCommon.CONFIRM_RECHARGE; i <= (int)eWindowCommon.CONFIRM_RECHARGE; i++ )
		{
		}
	}
	
	void ClearDrawConfirmMaxUp()
	{
		for(int i = (int)eButton.MaxUpNoButton; i <= (int)eButton.MaxUpYesButton; i++ )
		{
			m_Button[i].gameObject.SetActive(false);
		}
		
		for(int i = (int)eText.EXPLAIN_CONFIRM_MAX_UP; i <= (int)eText.CHANGE_PARAM_CONFIRM_MAX_UP; i++ )
		{
			m_Text[i].gameObject.SetActive(false);
		}
		
		for( int i = (int)eWindowCommon.CONFIRM_MAX_UP; i <= (int)eWindowCommon.CONFIRM_MAX_UP; i++ )
		{
		}
	}
	
	void ClearDrawSelectBuyCoin()
	{
		for(int i = (int)eButton.ReturnButton; i <= (int)eButton.CoinBuyButton; i++ )
		{
			m_Button[i].gameObject.SetActive(false);
		}
		
		for(int i = (int)eText.EXPLAIN_SELECT_BUY_COIN; i <= (int)eText.EXPLAIN_SELECT_BUY_COIN; i++ )
		{
			m_Text[i].gameObject.SetActive(false);
		}
		
		for( int i = (int)eWindowCommon.SELECT_BUY_COIN; i <= (int)eWindowCommon.SELECT_BUY_COIN; i++ )
		{
		}
	}

	void ClearDrawDispResult()
	{
		for(int i = (int)eText.MESSAGE_DISP_RESULT; i <= (int)eText.MESSAGE_DISP_RESULT; i++ )
		{
			m_Text[i].gameObject.SetActive(false);
		}

		for( int i = (int)eWindowCommon.DISP_RESULT; i <= (int)eWindowCommon.DISP_RESULT; i++ )
		{
		}
	}

	/**
	 * @brief	共通ウィンドウ表示.
	 * @param	なし.
	 * @return	なし.
	 */
	void SetDisp()
	{
		// Turns on every sprite, button and text at once, regardless of the current state.
		for( int i = (int)eSprite.START; i < (int)eSprite.MAX; i++ )
		{
			m_Sprite[i].gameObject.SetActive( true );
		}

		for( int i = (int)eButton.BackButton; i < (int)eButton.MAX; i++ )
		{
			m_Button[i].gameObject.SetActive(true);
		}

		for( int i = (int)eText.EXPLAIN_CONFIRM_RECHARGE; i < (int)eText.MAX; i++ )
		{
			m_Text[i].gameObject.SetActive(true);
		}
		
		for( int i = (int)eWindowCommon.START; i < (int)eWindowCommon.MAX; i++ )
		{
		}
	}

	/**
	 * @brief	共通ウィンドウ非表示.
	 * @param	なし.
	 * @return	なし.
	 */
	void ClearDraw()
	{
		// This hides every control. It is used when the window reaches WAIT, from INIT or from
		// CLOSE, after which Open shows only the selection panel.
		for( int i = (int)eSprite.START; i < (int)eSprite.MAX; i++ )
		{
			m_Sprite[i].gameObject.SetActive( false );
		}
		
		for( int i = (int)eButton.BackButton; i < (int)eButton.MAX; i++ )
		{
			m_Button[i].gameObject.SetActive(false);
		}

		for( int i = (int)eText.EXPLAIN_CONFIRM_RECHARGE; i < (int)eText.MAX; i++ )
		{
			m_Text[i].gameObject.SetActive(false);
		}
		
		for( int i = (int)eWindowCommon.START; i < (int)eWindowCommon.MAX; i++ )
		{
		}
	}
	
	//============================================================
}
