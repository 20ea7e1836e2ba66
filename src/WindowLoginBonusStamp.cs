/*
 * Drives a login bonus stamp card window as a per-frame state machine. Init builds the background,
 * the window, the OK button, two texts and one set of stamp sprites per server-reported slot, then
 * either opens at once or passes through INIT into WAIT. Open fills the card through ChangeDisp
 * from the server's login bonus data and plays the window's opening clip. When that clip ends,
 * VIEW_LIST plays a timed fade-and-shrink on the newly earned stamp and then unlocks input. The
 * owning screen calls UpdateInput each frame and reads GetConnectData, where pressing OK sets
 * BACK_SCENE; Close plays the closing clip and returns the window to WAIT.
 */
#define RELEASE

using UnityEngine;

/// <summary>
/// ログインボーナスウィンドウ
/// </summary>
public class WindowLoginBonusStamp : MonoBehaviour
{
	//! レイアウト.
	private enum eLayout
	{
		/// <summary>
		/// Sprite i is created from layout entry i + START, so the first eSprite.MAX entries here
		/// must keep the same order as eSprite.
		/// </summary>
		START = 0,

		BG_BLACK = START,
		WINDOW_BONUS,
		/// <summary>
		/// The sprite-creation loop does not build these four icon entries; each one is reused as
		/// the template for every stamp slot.
		/// </summary>
		SPR_ICON_STAMP,
		SPR_ICON_PLATE,
		SPR_ICON_NO_GET,
		SPR_ICON_GET,

		MAX,
		NULL = -1
	}

	//! スプライト.
	private enum eSprite
	{
		BG_BLACK = 0,
		WINDOW_BONUS,

		MAX,
		NULL = -1
	}

	//! ボタン.
	private enum eButton
	{
		OK = 0,

		MAX,
		NULL = -1
	}

	//! テキスト.
	private enum eText
	{
		LOGIN_COUNT = 0,
		MESSAGE_GET_ITEM,

		MAX,
		NULL = -1
	}

	//! ステート.
	public enum eProcess
	{
		/// <summary>
		/// Close and IsOpen test ranges of these values, so WAIT_EFFECT and VIEW_LIST must stay
		/// adjacent and in this order.
		/// </summary>
		INIT = 0,	//!< 初期化.
		WAIT,		//!< 待機.
		OPEN,		//!< 開く.
		WAIT_EFFECT,//!< エフェクト待ち
		VIEW_LIST,	//!< リスト表示
		CLOSE,		//!< 閉じる.

		MAX,
		NULL = -1
	}

	//! コンディション.
	public enum eCondition
	{
		BACK_SCENE = 0,	// 呼び出し元のシーンを戻る.
		CHANGE_PROCESS,	// プロセスを切り替え.

		MAX,
		NULL = -1
	}

	/// <summary>
	/// ウィンドウからの制御情報.
	/// </summary>
	public class ConnectData
	{
		public bool					m_InputEnable;			// 入力有効フラグ.
		public eProcess				m_Process;				// プロセス状態.
		public eCondition			m_Condition;			// コンディション.
		public bool					m_DisableParentInput;	// 親画面の入力を禁止する.

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public ConnectData()
		{
			// The owner reads a NULL process and condition until the first UpdateInput call fills
			// this in.
			Clear();
		}

		/// <summary>
		/// クリア.
		/// </summary>
		public void Clear()
		{
			m_InputEnable		= false;
			m_Process			= eProcess.NULL;
			m_Condition			= eCondition.NULL;
			m_DisableParentInput= false;
		}

		/// <summary>
		/// セット.
		/// </summary>
		public void Set(bool input, eProcess proc)
		{
			// Set leaves m_Condition and m_DisableParentInput untouched, so UpdateInput clears
			// first and calls Set last, which keeps the flags raised in between.
			m_InputEnable	= input;
			m_Process		= proc;
		}
	}

	/// <summary>
	/// スタンプ.
	/// </summary>
	public class BonusStamp
	{
		public GameSprite2D				m_StampIcon;		// スタンプアイコン.
		public GameSprite2D				m_TextPlate;		// テキストプレート.
		public GameSprite2D				m_NoGetIcon;		// 未取得アイコン.
		public GameSprite2D				m_GetIcon;			// 取得アイコン.
		public GameFont					m_DateText;			// 日付テキスト.
		public Vector3					m_Pos;				// ボーナスリストの座標.
		public Vector2					m_Size;				// ボーナスリストのサイズ.
		/// <summary>
		/// The constructor does not assign this, so it stays false until ChangeDisp finds data for
		/// the slot.
		/// </summary>
		public bool						m_Visible;			// 表示フラグ.
		public int						m_BonusID;			// ボーナスID.
		/// <summary>
		/// Stays -1 until ChangeDisp stores the slot's index into the per-stamp arrays of the login
		/// bonus data.
		/// </summary>
		public int						m_StampIndex;		// スタンプインデックス.
		public MenuServerDataMan.eItemKind	m_ItemKind;		// アイテム種別.
		public int						m_ItemID;			// アイテムID.
		public int						m_ItemValue;		// アイテム量.


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BonusStamp()
		{
			m_StampIcon		= null;
			m_TextPlate		= null;
			m_NoGetIcon		= null;
			m_GetIcon		= null;
			m_DateText		= null;

			m_Pos			= Vector3.zero;
			m_Size			= Vector2.zero;
			m_BonusID		= 0;
			m_StampIndex	= -1;
			m_ItemKind		= MenuServerDataMan.eItemKind.NULL;
			m_ItemID		= 0;
			m_ItemValue		= 0;
			return;
		}
	}

	[SerializeField]
	private TextAsset			m_SpriteLayout;
	[SerializeField]
	private TextAsset			m_BtnSpriteLayout;

	private GameObject			m_Gui;						//!< ウィンドウ親.
	private GameObject			m_Btn;						//!< ボタン親.
	private GameSpriteMan.SpriteInit[]	m_SpriteInit;		//!< スプライトの初期化情報.
	private GameSprite2D[]		m_Sprite;					//!< スプライト.
	private GameSpriteMan.SpriteInit[]	m_BtnSpriteInit;	//!< ボタンスプライトの初期化情報.
	private GameButton[]		m_Button;					//!< ボタン.
	private GameFont[]			m_Text;						//!< テキスト.
	private BonusStamp[]		m_BonusStamp;				//!< ログインボーナスリスト


	private bool				m_InputEnable;				//!< 入力有効フラグ.
	private int					m_BonusID;					//!< ログインボーナスID
	private int					m_BonusStampMax;			//!< ログインボーナスリストの個数
	private int					m_BonusStampNum;			//!< ボーナス回数
	/// <summary>
	/// Slot whose stamp matches the newest earned stamp ID, or -1 when there is none;
	/// UpdateViewList animates only this slot.
	/// </summary>
	private int					m_BonusStampIndex;			//!< ログインボーナスリストのインデックス.

	private eProcess			m_Process;					//!< プロセス状態
	/// <summary>
	/// Only VIEW_LIST is handled as a next state; UpdateWaitEffect moves on to it after 0.2
	/// seconds.
	/// </summary>
	private eProcess			m_NextProcess;				//!< ループする時の次のプロセス状態.
	/// <summary>
	/// One flag per eProcess value. SetDrawWaitEffect sets the flag of the state being left;
	/// UpdateWaitEffect hides that state's layout and then clears every flag.
	/// </summary>
	private bool[]				m_CancelProcessFlag;		//!< キャンセルアニメプロセスの情報
	/// <summary>
	/// False means the current state's first-frame setup has not run yet; each transition resets it
	/// so the next state runs its setup.
	/// </summary>
	private bool				m_InitProcess;				//!< 初期化プロセスの制御.
	private float				m_ProcessTimer;				//!< プロセス用タイマー.
	private bool				m_ProcessPlayAnimeStart;	//!< アニメーションの再生制御（開始）.
	private bool				m_ProcessPlayAnimeEnd;		//!< アニメーションの再生制御（終了）.
	private bool				m_ProcessClearDraw;			//!< ウィンドウを待機にする場合に描画を外すかどうか.
	/// <summary>
	/// True from the first VIEW_LIST frame until the get-stamp effect finishes; UpdateInputViewList
	/// forces input off while it is set.
	/// </summary>
	private bool				m_GetStampDisableInput;		//!< スタンプの獲得演出の時に入力を無効にする.
	/// <summary>
	/// Holding last frame's timer lets UpdateViewList catch the single frame in which the timer
	/// crosses a threshold, so the icon switch and the SE each fire once.
	/// </summary>
	private float				m_GetStampOldTimer;			//!<前のフレームのタイマー.
	private ConnectData			m_Connect;					//!< ウィンドウからの制御情報.


	/// <summary>
	/// 生成時.
	/// </summary>
	private void Awake()
	{
		// NULL keeps Update idle and makes UpdateInput return false until Init runs.
		m_Process	= eProcess.NULL;
	}

	/// <summary>
	/// 更新.
	/// </summary>
	private void Update()
	{
		// NULL and MAX have no case, so the window does nothing in those states.
		switch(m_Process) {
		case eProcess.INIT:
			UpdateInit();
			break;
		case eProcess.WAIT:
			UpdateWait();
			break;
		case eProcess.OPEN:
			UpdateOpen();
			break;
		case eProcess.WAIT_EFFECT:
			UpdateWaitEffect();
			break;
		case eProcess.VIEW_LIST:
			UpdateViewList();
			break;
		case eProcess.CLOSE:
			UpdateClose();
			break;
		}
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init(bool open = true)
	{
		m_InputEnable			= false;
		m_BonusID				= 0;
		m_BonusStampMax			= 0;
		m_BonusStampNum			= 0;
		m_BonusStampIndex		= 0;

		m_Process				= eProcess.NULL;
		m_NextProcess			= eProcess.NULL;
		// Sized to eProcess.MAX so it can be indexed directly by (int)state.
		m_CancelProcessFlag		= new bool[(int)eProcess.MAX];
		for( int i = 0; i < (int)eProcess.MAX; i++ )
		{
			m_CancelProcessFlag[i] = false;
		}

		m_InitProcess			= false;
		m_ProcessTimer			= 0.0f;
		m_ProcessPlayAnimeStart	= true;
		m_ProcessPlayAnimeEnd	= true;
		m_ProcessClearDraw		= true;
		m_GetStampDisableInput	= false;
		m_GetStampOldTimer		= 0.0f;

		m_Connect				= new ConnectData();

		// レイアウトの生成.	
		m_Gui = new GameObject("GUI");
		// Sprites go under GUI and buttons under BTN, both children of this object.
		m_Gui.transform.parent = this.transform;
		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = this.transform;

		// The layout asset must supply at least eLayout.MAX entries, because the loops below index
		// every eLayout value.
		m_SpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);

		// スプライトの生成.
		int spriteMax		= (int)eSprite.MAX;
		m_Sprite			= new GameSprite2D[spriteMax];

		for( int i = 0; i < (int)eSprite.MAX; i++ )
		{
			int layoutIdx			= (int)(i + (int)eLayout.START);
			m_Sprite[i]				= MonoSingleton<GameSpriteMan>.instance.Create(
										m_SpriteInit[layoutIdx],
										GameSpriteMan.eOriginMode.CENTER,
										m_Gui.transform);
			m_Sprite[i].SetLayer( GameSpriteMan.eLayer.WINDOW_2 );
		}

		// ボタンスプライトの生成.
		m_BtnSpriteInit		= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout);

		// ボタンの生成.
		int[] btnSpriteTop	= new int[] 
		{
			1,//OK.
		};

		// Each button takes btnSpriteTop[i]+1 consecutive entries of the button sprite list,
		// starting at btnInitSearch; OK uses entries 0 and 1, and the next button would start at
		// 2.
		int btnInitSearch	= 0;
		m_Button			= new GameButton[(int)eButton.MAX];
		for( int i = 0; i < (int)eButton.MAX; i++ )
		{
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(
				ref m_BtnSpriteInit,
				btnSpriteTop[i]+1,
				btnInitSearch,
				m_Btn.transform);
			m_Button[i].SetLayer( GameSpriteMan.eLayer.WINDOW_2 );

			btnInitSearch += ( btnSpriteTop[i] + 1 );
		}

		//レイアウトの土台の大きさを基にテキストを表示して動かす

		//フォントの生成.
		m_Text				= new GameFont[(int)eText.MAX];

		Vector3[] posTable	= new Vector3[(int)eText.MAX]
		{
			new Vector3(870.0f,  94.0f, 12.0f),//ログイン回数
			new Vector3( 20.0f, 587.0f, 12.0f),//獲得アイテム
		};

		TextAnchor[] anchorTable = new TextAnchor[(int)eText.MAX]
		{
			TextAnchor.MiddleRight,
			TextAnchor.MiddleLeft,
		};

		// フォントサイズ
		float[] sizeTable = new float[(int)eText.MAX]
		{
			0.70f,//ログイン回数
			0.55f,//獲得アイテム
		};
		
		// テキストの設定
		for( int i = 0; i < (int)eText.MAX; i++ )
		{
			m_Text[i]				= MonoSingleton<GameFontMan>.instance.Create(
				GameFontMan.eFontType.JAPANESE,
				posTable[i].x,
				posTable[i].y,
				string.Empty, null);
			m_Text[i].SetSize( sizeTable[i] );
			m_Text[i].SetLineSpacing(0.53f);	// 行間を設定
			m_Text[i].SetVisible( true );
			m_Text[i].SetAnchor( anchorTable[i] );
			// Texts are reparented to the window sprite so they move with it; scale is reset to
			// one and z is set to -0.5 so they sit in front of the window.
			m_Text[i].gameObject.layer = 26;
			m_Text[i].transform.parent = m_Sprite[(int)eSprite.WINDOW_BONUS].transform;
			m_Text[i].transform.localScale = Vector3.one;
			Vector3 localPos = m_Text[i].transform.localPosition;
			localPos.z = -0.5f;
			m_Text[i].transform.localPosition = localPos;
		}

		//ボーナススタンプ情報
		m_BonusStampMax	= MenuServerDataMan.GetComponent().GetLoginBonusStampMax();
		// With zero or a negative count the stamp array stays null, and every later loop bounded
		// by m_BonusStampMax runs no iterations.
		if( m_BonusStampMax >= 1 )
		{
			m_BonusStamp			= new BonusStamp[m_BonusStampMax];

			//個数分生成
			for( int i = 0; i < m_BonusStampMax; i++ )
			{
				m_BonusStamp[i]				= new BonusStamp();

				//スタンプ画像
				m_BonusStamp[i].m_StampIcon	= MonoSingleton<GameSpriteMan>.instance.Create(
					m_SpriteInit[(int)eLayout.SPR_ICON_STAMP],
					GameSpriteMan.eOriginMode.CENTER,
					m_Gui.transform);
				m_BonusStamp[i].m_StampIcon.SetLayer( GameSpriteMan.eLayer.WINDOW_2 );

				//テキストプレート
				m_BonusStamp[i].m_TextPlate	= MonoSingleton<GameSpriteMan>.instance.Create(
					m_SpriteInit[(int)eLayout.SPR_ICON_PLATE],
					GameSpriteMan.eOriginMode.CENTER,
					m_Gui.transform);
				m_BonusStamp[i].m_TextPlate.SetLayer( GameSpriteMan.eLayer.WINDOW_2 );
				// The plate and both get-state icons hang under the stamp icon, so moving or
				// scaling the stamp moves them too.
				m_BonusStamp[i].m_TextPlate.transform.parent = m_BonusStamp[i].m_StampIcon.transform;

				//未取得アイコン
				m_BonusStamp[i].m_NoGetIcon	= MonoSingleton<GameSpriteMan>.instance.Create(
					m_SpriteInit[(int)eLayout.SPR_ICON_NO_GET],
					GameSpriteMan.eOriginMode.CENTER,
					m_Gui.transform);
				m_BonusStamp[i].m_NoGetIcon.SetLayer( GameSpriteMan.eLayer.WINDOW_2 );
				m_BonusStamp[i].m_NoGetIcon.transform.parent = m_BonusStamp[i].m_StampIcon.transform;

				//取得アイコン
				m_BonusStamp[i].m_GetIcon	= MonoSingleton<GameSpriteMan>.instance.Create(
					m_SpriteInit[(int)eLayout.SPR_ICON_GET],
					GameSpriteMan.eOriginMode.CENTER,
					m_Gui.transform);
				m_BonusStamp[i].m_GetIcon.SetLayer( GameSpriteMan.eLayer.WINDOW_2 );
				m_BonusStamp[i].m_GetIcon.transform.parent = m_BonusStamp[i].m_StampIcon.transform;

				//日付テキスト
				m_BonusStamp[i].m_DateText	= MonoSingleton<GameFontMan>.instance.Create(
					GameFontMan.eFontType.JAPANESE,
					0,
					0,
					string.Empty, null);
				m_BonusStamp[i].m_DateText.gameObject.layer = 26;
				m_BonusStamp[i].m_DateText.SetAnchor( TextAnchor.LowerCenter );
				// The date text hangs under the plate, so its local position in ChangeDisp is
				// relative to the plate.
				m_BonusStamp[i].m_DateText.transform.parent = m_BonusStamp[i].m_TextPlate.transform;
			}
		}


		// 親付け.
		Transform baseParent	= m_Sprite[(int)eSprite.WINDOW_BONUS].transform;
		m_Button[(int)eButton.OK].transform.parent		= baseParent;
		for( int i = 0; i < m_BonusStampMax; i++)
		{
			m_BonusStamp[i].m_StampIcon.transform.parent	= baseParent;
		}

		//! 直接Openするかしないか.
		if(open) {
			m_Process				= eProcess.WAIT;
			Open(1);
		} else {
			m_Process				= eProcess.INIT;
		}
		return;
	}

	/// <summary>
	/// ウインドウを開く.
	/// </summary>
	public bool Open( int bonusID)
	{
		// A second Open while the window is opening, shown or closing is rejected and returns
		// false.
		if( m_Process != eProcess.WAIT )
		{
			return false;
		}
		//! スプライト表示.
		for( int i = (int)eSprite.BG_BLACK; i <= (int)eSprite.BG_BLACK; i++ )
		{
			m_Sprite[i].gameObject.SetActive( true );
		}

		// Besides showing the list, this marks WAIT as the cancelled state, records VIEW_LIST as
		// the next state and zeroes m_ProcessTimer; the WAIT_EFFECT state it sets is replaced by
		// OPEN below.
		SetDrawWaitEffect(eProcess.VIEW_LIST, true);

		// The card contents are set before the opening clip is sampled, so the first frame already
		// shows the right texture and stamps.
		ChangeDisp(bonusID);

		for( int i = (int)eSprite.WINDOW_BONUS; i <= (int)eSprite.WINDOW_BONUS; i++ )
		{
			// Clip 0 is the clip UpdateOpen waits on; AnimSample applies its first frame right
			// away.
			m_Sprite[i].AnimPlay((int)0);
			m_Sprite[i].AnimSample();
		}

		MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_004);

		// Ends in OPEN rather than WAIT_EFFECT, so IsOpen stays false and Close is refused until
		// the opening clip ends.
		m_Process		= eProcess.OPEN;
		return true;
	}

	/// <summary>
	/// ウィンドウを閉じる.
	/// </summary>
	public bool Close()
	{
		// Closing is allowed only from WAIT_EFFECT or VIEW_LIST; calls during OPEN, CLOSE or WAIT
		// return false.
		if(m_Process < eProcess.WAIT_EFFECT || eProcess.VIEW_LIST < m_Process) {
			return false;
		}

		for( int i = (int)eSprite.WINDOW_BONUS; i <= (int)eSprite.WINDOW_BONUS; i++ )
		{
			// Clip 3 is the closing clip that UpdateClose waits on.
			m_Sprite[i].AnimPlay((int)3);
			m_Sprite[i].AnimSample();
		}

		m_Process		= eProcess.CLOSE;
		return true;
	}

	/// <summary>
	/// ウインドウの入力.
	/// </summary>
	public bool UpdateInput(bool enable = true)
	{
		if(m_Process == eProcess.NULL) {
			return false;
		}

		// The connect data is rebuilt on every call, so a condition lasts for one call only.
		m_Connect.Clear();
		m_InputEnable = enable;

		switch(m_Process) {
		case eProcess.WAIT_EFFECT:
			{
				// While a wait effect runs, this window keeps the parent screen's input blocked
				// but reads no buttons itself.
				m_Connect.m_DisableParentInput = true;
			}
			break;
		case eProcess.VIEW_LIST:
			{
				UpdateInputViewList();
			}
			break;
		}

		m_Connect.Set( m_InputEnable, m_Process );
		// True when input was offered but this window used it up, whether by a press, by a finger
		// held down, or because the get-stamp effect was still running.
		return enable && !m_InputEnable;
	}

	/// <summary>
	/// ウィンドウからの情報取得.
	/// </summary>
	public ConnectData GetConnectData()
	{
		return m_Connect;
	}

	/// <summary>
	/// 終了.
	/// </summary>
	public void Finish()
	{
		return;
	}

	/// <summary>
	/// オブジェクトを有効設定.
	/// </summary>
	public void SetActiveObject(bool active)
	{
		this.gameObject.SetActive(active);
		return;
	}

	/// <summary>
	/// ウィンドウを開いているか取得.
	/// </summary>
	public bool IsOpen()
	{
		// OPEN is not counted as open, so a window still running its opening clip reports neither
		// open nor closed.
		return (eProcess.WAIT_EFFECT <= m_Process && m_Process <= eProcess.VIEW_LIST) ? true : false;
	}
	
	/// <summary>
	/// ウィンドウを閉じているか取得.
	/// </summary>
	public bool IsClose()
	{
		return (m_Process == eProcess.WAIT) ? true : false;
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	private void UpdateInit()
	{
		// The first INIT frame only sets the flag; the next frame hides everything and moves to
		// WAIT.
		if(m_InitProcess == false) {
			m_InitProcess = true;
			return;
		}

		// 待機.
		ClearDraw();
		m_Process = eProcess.WAIT;
	}

	/// <summary>
	/// 待機.
	/// </summary>
	private void UpdateWait()
	{
		return;
	}

	/// <summary>
	/// 開く.
	/// </summary>
	private void UpdateOpen()
	{
		bool	isAnim = true;
		m_Connect.m_DisableParentInput = true;
		for( int i = (int)eSprite.WINDOW_BONUS; i <= (int)eSprite.WINDOW_BONUS; i++ )
		{
			isAnim		= m_Sprite[i].IsAnim(0) ? true : false;
		}
		
		// Resetting m_InitProcess lets VIEW_LIST run its first-frame setup. m_ProcessTimer was
		// zeroed in Open and does not advance during OPEN, so the effect timing starts from the
		// list's first frame.
		if(isAnim == false) {
			m_Process		= eProcess.VIEW_LIST;
			m_InitProcess	= false;
		}
		return;
	}

	/// <summary>
	/// ボタンの演出終了
	/// </summary>
	private void UpdateWaitEffect()
	{
		bool isAnimEnd	= false;

		if( m_InitProcess == false )
		{
			m_InitProcess = true;
		}

		// タイマーを進める.
		m_ProcessTimer	+= Time.deltaTime;

		switch( m_NextProcess)
		{
			case eProcess.VIEW_LIST:
			{
				// With any next state other than VIEW_LIST, isAnimEnd stays false and the window
				// remains in WAIT_EFFECT.
				isAnimEnd		= (m_ProcessTimer >= 0.2f) ? true : false;
			}
			break;
		}

		if(isAnimEnd)
		{
			// Hides the layout of each cancelled state before switching; clearing
			// m_ProcessClearDraw beforehand would keep that layout on screen.
			if(m_ProcessClearDraw)
			{
				for( int i = 0; i < (int)eProcess.MAX; i++ )
				{
					if(m_CancelProcessFlag[i] == true) {
						switch((eProcess)i) {
						case eProcess.VIEW_LIST:
							{
								ClearDrawViewList();
							}
							break;
						}
					}
				}
			}

			// All per-state controls go back to their defaults so the new state starts from a
			// clean first frame, and CHANGE_PROCESS tells the owner that the state changed.
			m_Process = m_NextProcess;
			m_NextProcess = eProcess.NULL;
			for( int i = 0; i < (int)eProcess.MAX; i++ )
			{
				m_CancelProcessFlag[i] = false;
			}

			m_InitProcess			= false;
			m_ProcessTimer			= 0.0f;
			m_ProcessPlayAnimeStart	= true;
			m_ProcessPlayAnimeEnd	= true;
			m_ProcessClearDraw		= true;

			m_Connect.m_Condition	= eCondition.CHANGE_PROCESS;
		}
		return;
	}

	/// <summary>
	/// ボタンリスト表示
	/// </summary>
	private void UpdateViewList()
	{
		// The old value is read before adding this frame's delta, so old < threshold <= new holds
		// on exactly one frame.
		m_GetStampOldTimer = m_ProcessTimer;

		m_ProcessTimer += Time.deltaTime;

		//初期化
		if(m_InitProcess == false) {
			// The first VIEW_LIST frame only locks input and zeroes the old timer; the effect
			// starts on the next frame.
			m_GetStampDisableInput	= true;
			m_GetStampOldTimer		= 0.0f;
			m_InitProcess			= true;
			return;
		}

		float makeIconTime		= 1.00f;	//アイコン生成までの間
		float animeStringTime	= 0.20f;	//アニメーションにかかる時間

		//ここからタイマー基準でアニメーション設定	

		//アイコン取得
		float easeTime		= makeIconTime;
		// 1/(0.2*0.2) = 25, so the eased value (t-1)^2*25 goes from 0 to 1 over the 0.2 seconds
		// after the icon appears.
		float easeTimeAdd	= 1.0f / (animeStringTime * animeStringTime);
		// At m_ProcessTimer 1.0 the get icon of the newly earned stamp starts to render; until
		// then ChangeDisp keeps it hidden.
		if
			(m_BonusStampIndex >= 0 && m_GetStampOldTimer < easeTime &&
				easeTime <= m_ProcessTimer)
		{
			// m_BonusStampIndex is set only by ChangeDisp when a stamp matches the newly earned
			// ID; otherwise it stays -1 and no stamp is animated.
			m_BonusStamp[m_BonusStampIndex].m_GetIcon.SetRender(true);
		}

		// At t=1.1, (0.1)^2*25 = 0.25, giving alpha 0.25 and scale 1+(0.75*2) = 2.5; from t=1.2 on
		// the value is clamped to 1, giving alpha 1 and scale 1.
		if(m_BonusStampIndex >= 0 && m_ProcessTimer >= easeTime)
		{
			float changeAlpha		= (m_ProcessTimer - easeTime);
			float useAlpha			= changeAlpha * changeAlpha;

			//透明度
			float alpha				= useAlpha * easeTimeAdd;
			alpha					= alpha > 1 ? 1 : alpha;
			m_BonusStamp[m_BonusStampIndex].m_GetIcon.SetAlpha(alpha);

			//倍率
			float scale				= useAlpha * easeTimeAdd;
			scale					= scale > 1 ? 1 : scale;
			// Maps eased 0..1 to scale 3..1, so the stamp drops in from three times its size.
			scale					= 1.0f + ((1.0f - scale) * 2.0f);
			m_BonusStamp[m_BonusStampIndex].m_GetIcon.transform.
				localScale			= new Vector3(scale, scale, 1.0f);
		}

		//スタンプ獲得演出表示中のSEと入力無効
		float inputTime1		= makeIconTime + animeStringTime;	//入力を受け付ける時間
																	//演出中にSE再生
		if
			(m_GetStampOldTimer < inputTime1 &&
				inputTime1 <= m_ProcessTimer)
		{
			// At 1.2 seconds (icon delay plus effect time) input unlocks and the stamp SE plays
			// once. This also happens when no slot is animated.
			m_GetStampDisableInput = false;
			MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001);
		}


		return;
	}

	/// <summary>
	/// 閉じる.
	/// </summary>
	private void UpdateClose()
	{
		bool	isAnim = false;
		for( int i = (int)eSprite.WINDOW_BONUS; i <= (int)eSprite.WINDOW_BONUS; i++ )
		{
			isAnim		= m_Sprite[i].IsAnim(3) ? true : false;
		}

		// The window hides everything and returns to WAIT only when clip 3 is no longer playing.
		if(isAnim == false) {
			ClearDraw();
			m_Process = eProcess.WAIT;
		}
		// Parent input stays blocked for every CLOSE frame, including the frame that switches back
		// to WAIT.
		m_Connect.m_DisableParentInput = true;
		return;
	}

	//-------------------------------------------------------------
	//!	ビューリストの入力.
	//-------------------------------------------------------------
	private void UpdateInputViewList()
	{
		// While the list is shown the parent screen never receives input.
		m_Connect.m_DisableParentInput = true;

		//獲得演出中は入力無効
		if(m_GetStampDisableInput)
		{
			m_InputEnable = false;
		}

		// ボタンの入力.  
		for( int i = (int)eButton.OK; i <= (int)eButton.OK; i++ )
		{
			if(m_InputEnable) {
				// A completed press closes the flow by asking the owner to go back; a press still
				// held only uses up this frame's input so the parent gets nothing.
				if(m_Button[i].IsButton()) {
					m_InputEnable				= false;
					m_Connect.m_Condition = eCondition.BACK_SCENE;
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002);
					break;
				}
				else if(m_Button[i].IsDown()) {
					m_InputEnable				= false;
					break;
				}
			}
		}
		return;
	}

	// 準備演出を設定.
	private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
	{
		// 現在の状態を次で変化させる状態でキャンセル.
		if(m_Process != eProcess.NULL) {
			// Records the state being left so UpdateWaitEffect can hide its layout when it
			// switches.
			m_CancelProcessFlag[ (int)m_Process ] = true;
		}

		switch(nextProcess) {
		case eProcess.VIEW_LIST:
			{
				SetDispViewList(changeProcess);
			}
			break;
		}

		// Overrides the VIEW_LIST set inside SetDispViewList; the timer restarts for the 0.2
		// second wait.
		m_Process		= eProcess.WAIT_EFFECT;
		m_NextProcess	= nextProcess;
		m_ProcessTimer	= 0.0f;
	}
	
	/// <summary>
	/// リスト表示
	/// </summary>
	private void SetDispViewList(bool changeProcess = false)
	{
		for( int i = (int)eSprite.WINDOW_BONUS; i <= (int)eSprite.WINDOW_BONUS; i++ )
		{
			m_Sprite[i].gameObject.SetActive( true );
		}

		for( int i = (int)eButton.OK; i <= (int)eButton.OK; i++ )
		{
			m_Button[i].SetVisible( true );
		}

		for( int i = (int)eText.LOGIN_COUNT; i <= (int)eText.MESSAGE_GET_ITEM; i++ )
		{
			m_Text[i].SetVisible( true );
		}

		for( int i = 0; i < m_BonusStampMax; i++ )
		{
			m_BonusStamp[i].m_StampIcon.gameObject.SetActive( true );
			m_BonusStamp[i].m_TextPlate.gameObject.SetActive( true );
			m_BonusStamp[i].m_NoGetIcon.gameObject.SetActive( true );
			m_BonusStamp[i].m_GetIcon.gameObject.SetActive( true );
			m_BonusStamp[i].m_DateText.SetVisible( true );
		}

		// Callers reached through SetDrawWaitEffect replace this state right after the call.
		m_Process	= eProcess.VIEW_LIST;
	}

	/// <summary>
	/// ビューリスト消去
	/// </summary>
	private void ClearDrawViewList()
	{
		//スプライト
		for( int i = (int)eSprite.WINDOW_BONUS; i <= (int)eSprite.WINDOW_BONUS; i++ )
		{
			// Hides the window, button, texts and stamps but not the black background, which only
			// ClearDraw turns off.
			m_Sprite[i].gameObject.SetActive( false);
		}

		//ボタン
		for( int i = (int)eButton.OK; i <= (int)eButton.OK; i++ )
		{
			m_Button[i].SetVisible( false);
		}

		//テキスト
		for( int i = (int)eText.LOGIN_COUNT; i <= (int)eText.MESSAGE_GET_ITEM; i++ )
		{
			m_Text[i].SetVisible( false);
		}

		//ステッカー
		for( int i = 0; i < m_BonusStampMax; i++ )
		{
			m_BonusStamp[i].m_StampIcon.gameObject.SetActive( false);
			m_BonusStamp[i].m_TextPlate.gameObject.SetActive( false);
			m_BonusStamp[i].m_NoGetIcon.gameObject.SetActive( false);
			m_BonusStamp[i].m_GetIcon.gameObject.SetActive( false);
			m_BonusStamp[i].m_DateText.SetVisible( false);
		}
	}

	/// <summary>
	/// 各レイアウトを一斉に有効にする.
	/// </summary>
	private void SetDisp()
	{
		// スプライト.
		for( int i = 0; i < (int)eSprite.MAX; i++ )
		{
			// Shows sprites, buttons and texts only; the stamp objects are left as they are.
			m_Sprite[i].gameObject.SetActive( true );
		}

		// ボタン.
		for( int i = 0; i < (int)eButton.MAX; i++ )
		{
			m_Button[i].SetVisible( true );
		}

		// テキスト.
		for( int i = 0; i < (int)eText.MAX; i++ )
		{
			m_Text[i].SetVisible( true );
		}
	}

	/// <summary>
	/// 各レイアウトを一斉に消去.
	/// </summary>
	private void ClearDraw()
	{
		// スプライト.
		for( int i = 0; i < (int)eSprite.MAX; i++ )
		{
			// Hides every layout object, the background and all stamp slots included.
			m_Sprite[i].gameObject.SetActive( false );
		}

		// ボタン.
		for( int i = 0; i < (int)eButton.MAX; i++ )
		{
			m_Button[i].SetVisible( false );
		}

		// テキスト.
		for( int i = 0; i < (int)eText.MAX; i++ )
		{
			m_Text[i].SetVisible( false );
		}

		// ボーナスリスト
		for( int i = 0; i < m_BonusStampMax; i++ )
		{
			m_BonusStamp[i].m_StampIcon.gameObject.SetActive( false );
			m_BonusStamp[i].m_TextPlate.gameObject.SetActive( false );
			m_BonusStamp[i].m_NoGetIcon.gameObject.SetActive( false );
			m_BonusStamp[i].m_GetIcon.gameObject.SetActive( false );
			m_BonusStamp[i].m_DateText.SetVisible( false );
		}
	}

	/// <summary>
	/// 表示内容の変更
	/// </summary>
	public void ChangeDisp(int bonusID)
	{
		m_BonusID			= bonusID;
		// Reset so that a bonus with no matching stamp, or missing data, animates no slot.
		m_BonusStampIndex	= -1;

		//指定のログインボーナスデータを取得
		MenuServerDataMan.LoginBonusParam logintBonus = MenuServerDataMan.GetComponent().GetLoginBonusData(m_BonusID);
		// On missing data the rest of the display keeps whatever the last call set.
		if (logintBonus == null )
		{
			Debug.LogWarning("Warning not fine login bonus data[" + m_BonusID + "]");
			return;
		}
		
		//ボーナスのスタンプ回数
		m_BonusStampNum = logintBonus.m_StampMax;

		//各レベル報酬設定最大数
		int dataMax				= MenuServerDataMan.GetComponent().GetLoginBonusGetItemMax();

		//最後に登録されたステッカーのIDを取得
		int nowStampID			= 0;

		// Takes the stamp ID of the first get-item row for this bonus; it stays 0 if there is
		// none, so no stamp counts as new.
		for( int i = 0; i < dataMax; i++ )
		{
			MenuServerDataMan.LoginBonusGetItemParam getItem
				= MenuServerDataMan.GetComponent().GetLoginBonusGetItemData(i);

			if (getItem.m_BonusID == bonusID)
			{
				nowStampID = getItem.m_StampID;
				break;
			}
		}

		//背景設定
		string texturePath		= "Ui/Textures/MainMenu/Login/login_bonus_" + logintBonus.m_PicNo.ToString("00");
		string fileName			= "login_bg01.png";
		// m_PicNo is written with two digits, so 3 gives login_bonus_03; the same folder name plus
		// _atlas is used for the plate atlas below.
		m_Sprite[(int)eSprite.WINDOW_BONUS].ChangeSpriteTexture(
			texturePath, fileName, true);

		//獲得報酬一覧設定	
		//ログイン日数
		int day					= 0;
		//獲得アイテム
		string getItemText		= string.Empty;
		//登録前テキスト
		int pre					= 0;

		//獲得アイテム設定.
		for( int i = 0; i < dataMax; i++ )
		{
			MenuServerDataMan.LoginBonusGetItemParam getItem
				= MenuServerDataMan.GetComponent().GetLoginBonusGetItemData(i);
			
			string itemName = string.Empty;

			// Every row for this bonus adds one line to the message, and day takes the total day
			// of the last matching row.
			if (getItem.m_BonusID == bonusID)
			{
				//種別ごとにテキストを変更
				switch (getItem.m_ItemKind)
				{
				case MenuServerDataMan.eItemKind.MONEY:	//ワタリ
					itemName	+= MonoSingleton<ProgramTextMan>.instance.GetText(
									ProgramTextMan.eTarget.WCR_CONTENT_GET_NJS, getItem.m_ItemValue);
					break;
				case MenuServerDataMan.eItemKind.GOLD:	//ネビュラ
					itemName	+= MonoSingleton<ProgramTextMan>.instance.GetText(
									ProgramTextMan.eTarget.WCR_CONTENT_GET_NJG, getItem.m_ItemValue);
					break;
				case MenuServerDataMan.eItemKind.CONSUME_ITEM://回復アイテム
					{
						ConsumeItemData consumeData		
							= MonoSingleton<ConsumeItemInfo>.instance.GetData((int)getItem.m_ItemID);
						itemName	+= MonoSingleton<ProgramTextMan>.instance.GetText(
									ProgramTextMan.eTarget.WLBS_CONTENT_GET_CONSUME_ITEM,
									getItem.m_ItemValue, consumeData.Name);
					}
					break;
				case MenuServerDataMan.eItemKind.EDIT_PARTS://着せ替えパーツ
					{
						EditPartsData editData		
							= MonoSingleton<EditPartsInfo>.instance.GetData((int)getItem.m_ItemID);
						itemName	+= MonoSingleton<ProgramTextMan>.instance.GetText(
									ProgramTextMan.eTarget.WLBS_CONTENT_GET_EDIT_PARTS, editData.Name);
					}
					break;
				case MenuServerDataMan.eItemKind.TECHNIC://スキル
					{
						SkillInfoData skillData		
							= MonoSingleton<SkillInfo>.instance.GetData((int)getItem.m_ItemID);
						string skillMark	= MonoSingleton<ProgramTextMan>.instance.
												GetTextSkillAttribute( skillData.AttackAttribute );
						itemName			+= skillMark;
						itemName	+= MonoSingleton<ProgramTextMan>.instance.GetText(
									ProgramTextMan.eTarget.WLBS_CONTENT_GET_SKILL, skillData.SkillName);
					}
					break;
				case MenuServerDataMan.eItemKind.PERFORMANCE://演出
					{
						PerformanceInfoData perfData		
							= MonoSingleton<PerformanceInfo>.instance.GetData((int)getItem.m_ItemID);
						itemName	+= MonoSingleton<ProgramTextMan>.instance.GetText(
									ProgramTextMan.eTarget.WLBS_CONTENT_GET_PERFORMANCE, perfData.m_Name);
					}
					break;
				case MenuServerDataMan.eItemKind.VOICE:
					{
						int voiceCharaID	= MenuCommon.GetVoiceCharacterID(getItem.m_ItemID);
						VoiceInfoData data  = MonoSingleton<VoiceInfo>.instance.GetData(voiceCharaID);
						itemName			+= MonoSingleton<ProgramTextMan>.instance.GetText(
											ProgramTextMan.eTarget.WLBS_CONTENT_GET_VOICE, data.m_Name);
					}
					break;
				}

				// The closing phrase is appended for every kind, including kinds the switch does
				// not handle, whose line then holds only this phrase.
				itemName	+= MonoSingleton<ProgramTextMan>.instance.GetText(
									ProgramTextMan.eTarget.WLBS_CONTENT_GET_POST_TEXT);

				//改行コード埋め込み
				int payLoadStringMax	= 80;
				// Lines are limited with a payload of 80 for the message text.
				itemName	=	MenuCommon.ConvertCheckCodeText(itemName, payLoadStringMax);

				// Lines are joined with newlines, with no newline before the first.
				if( pre > 0)
				{
					getItemText += "\n";
				}
				getItemText	+= itemName;
				pre++;
				day			= getItem.m_TotalDay;
			}
		}
		//獲得アイテム表示
		m_Text[(int)eText.MESSAGE_GET_ITEM].SetText(getItemText);

		//	ログイン日設定
		Vector2 countPos	= new Vector2((float)logintBonus.m_CountX, (float)logintBonus.m_CountY);
		// The login count text moves to the position given by the bonus data before the day count
		// is written.
		m_Text[(int)eText.LOGIN_COUNT].SetPosition(countPos);
		m_Text[(int)eText.LOGIN_COUNT].SetText(day.ToString());

		// texture生成.
		MonoSingleton<GameSpriteAtlas>.instance.SetAtlasFile( texturePath + "_atlas");
		fileName		= "login_item_box.png";
		// Plate size comes from the item box entry in this bonus's atlas, so every plate has the
		// same size.
		Rect	labelRect= MonoSingleton<GameSpriteAtlas>.instance.GetDrawInfo(fileName);

		//獲得報酬一覧設定	
		for( int i = 0; i < m_BonusStampMax; i++ )
		{
			//各ボーナスステッカーのインデックス取得
			int getStampIndex = MenuServerDataMan.GetComponent().GetLoginBonusStampIndex(m_BonusID, i);
			// Slots with no stamp in this bonus are hidden and keep their previous position and
			// item data.
			if (getStampIndex < 0 )
			{
				//登録がない場合は表示しない
				m_BonusStamp[i].m_StampIcon.SetRender(false);
				m_BonusStamp[i].m_TextPlate.SetRender(false);
				m_BonusStamp[i].m_NoGetIcon.SetRender(false);
				m_BonusStamp[i].m_GetIcon.SetRender(false);
				m_BonusStamp[i].m_DateText.SetVisible(false);
				continue;
			}

			// isListGet compares the slot number with the stamp count; isNewGet and isAlreadyGet
			// compare stamp IDs with the newest earned ID. With newest ID 3, ID 2 is already
			// earned, ID 3 is new and ID 4 is not earned.
			bool isListGet		= (i < m_BonusStampNum) ? true : false;
			bool isNewGet		= (logintBonus.m_ItemStampID[getStampIndex] == nowStampID)	? true : false;
			bool isAlreadyGet	= (logintBonus.m_ItemStampID[getStampIndex] <= nowStampID)	? true : false;

			//各アイコンの位置設定
			m_BonusStamp[i].m_Pos = new Vector3(
				logintBonus.m_ItemStampRect[getStampIndex].x, 
				logintBonus.m_ItemStampRect[getStampIndex].y,
				m_SpriteInit[(int)eLayout.SPR_ICON_STAMP].m_Depth);
			m_BonusStamp[i].m_Size	= new Vector2(
				logintBonus.m_ItemStampRect[getStampIndex].width, 
				logintBonus.m_ItemStampRect[getStampIndex].height);
			m_BonusStamp[i].m_Visible		= true;
			m_BonusStamp[i].m_BonusID		= m_BonusID;
			m_BonusStamp[i].m_StampIndex	= getStampIndex;

			m_BonusStamp[i].m_ItemKind		= logintBonus.m_ItemKind[getStampIndex];
			m_BonusStamp[i].m_ItemID		= logintBonus.m_ItemID[getStampIndex];
			m_BonusStamp[i].m_ItemValue		= logintBonus.m_ItemValue[getStampIndex];

			//獲得直後のアイコンインデックス記憶
			if(isNewGet)
			{
				// If several slots match, the last one is animated.
				m_BonusStampIndex	= i;
			}

			// アイコンサイズの設定をする(設定したサイズに伸ばす)
			m_SpriteInit[(int)eLayout.SPR_ICON_STAMP].m_Rect = logintBonus.m_ItemStampRect[getStampIndex];

			//ボーナスアイコン設定
			m_BonusStamp[i].m_StampIcon.SetPosition(m_BonusStamp[i].m_Pos);
			m_BonusStamp[i].m_StampIcon.SetVertices(m_BonusStamp[i].m_Size.x, m_BonusStamp[i].m_Size.y);

			// Puts the plate just below the stamp: with y 100, stamp height 80 and plate height
			// 20, the plate y is 100+40+10 = 150.
			float plateY			= labelRect.height;
			float plateYP			= logintBonus.m_ItemStampRect[getStampIndex].y +
										(m_BonusStamp[i].m_Size.y * 0.5f) + (plateY * 0.5f);
			Vector3 platePos		= new Vector3(
				logintBonus.m_ItemStampRect[getStampIndex].x,
				plateYP,
				m_SpriteInit[(int)eLayout.SPR_ICON_PLATE].m_Depth);
			m_BonusStamp[i].m_TextPlate.SetPosition(platePos);
			m_BonusStamp[i].m_TextPlate.SetVertices(labelRect.width, plateY);

			//未取得アイコン
			Vector3 noGetIconPos	= new Vector3(
				logintBonus.m_ItemStampRect[getStampIndex].x,
				logintBonus.m_ItemStampRect[getStampIndex].y,
				m_SpriteInit[(int)eLayout.SPR_ICON_NO_GET].m_Depth);
			m_BonusStamp[i].m_NoGetIcon.SetPosition(noGetIconPos);
			m_BonusStamp[i].m_NoGetIcon.SetVertices(m_BonusStamp[i].m_Size.x, m_BonusStamp[i].m_Size.y);

			//取得アイコン
			Vector3 getIconPos		= new Vector3(
				logintBonus.m_ItemStampRect[getStampIndex].x,
				logintBonus.m_ItemStampRect[getStampIndex].y,
				m_SpriteInit[(int)eLayout.SPR_ICON_GET].m_Depth);
			m_BonusStamp[i].m_GetIcon.SetPosition(getIconPos);
			m_BonusStamp[i].m_GetIcon.SetVertices(m_BonusStamp[i].m_Size.x, m_BonusStamp[i].m_Size.y);

			//スタンプアイコンの設定
			{
				string StampTexturePath	= string.Empty;
				string StampFileName	= string.Empty;
				bool isTexture =MenuCommon.GetItemIconTexturePath(
								ref StampTexturePath, ref StampFileName,
								m_BonusStamp[i].m_ItemKind, m_BonusStamp[i].m_ItemID, true);

				//演出画像の場合は直でテクスチャを渡す
				if (isTexture == true)
				{
					// The whole loaded texture is used, with a UV rect of its full pixel size.
					Texture stampTexture	= MonoSingleton<GameDataMan>.instance.LoadTexture(StampTexturePath);
					m_BonusStamp[i].m_StampIcon.SetTexture(stampTexture);
					Rect uvRect				= new Rect(
						0.0f, 0.0f,	stampTexture.width, stampTexture.height);
					m_BonusStamp[i].m_StampIcon.SetUv(uvRect);
				}
				else
				{
					m_BonusStamp[i].m_StampIcon.ChangeSpriteTexture(
						StampTexturePath, StampFileName, true);
				}

				//拡大・縮小
				if(!isAlreadyGet)
				{
					//未取得の場合は縮小
					Vector3 scale = m_BonusStamp[i].m_StampIcon.transform.localScale * 1.0f;
					// Not-yet-earned stamps keep their scale, while earned performance and voice
					// icons are drawn at 0.98 of their current scale.
					m_BonusStamp[i].m_StampIcon.transform.localScale = scale;
				}
				else if (m_BonusStamp[i].m_ItemKind == MenuServerDataMan.eItemKind.PERFORMANCE ||	//演出
						m_BonusStamp[i].m_ItemKind == MenuServerDataMan.eItemKind.VOICE	)			//音声
				{
					//演出の場合等は縮小
					Vector3 scale = m_BonusStamp[i].m_StampIcon.transform.localScale * 0.98f;
					m_BonusStamp[i].m_StampIcon.transform.localScale = scale;
				}
				else
				{
					//それ以外はそのサイズで	
					Vector3 scale = m_BonusStamp[i].m_StampIcon.transform.localScale * 1.0f;
					m_BonusStamp[i].m_StampIcon.transform.localScale = scale;
				}

			}


			//日付を表示
			string dateTest	= MonoSingleton<ProgramTextMan>.instance.
								GetText( ProgramTextMan.eTarget.WLBS_CONTENT_STAMP_COUNT_TEXT,
								logintBonus.m_ItemStampID[getStampIndex]);
			// The date text is offset in the plate's local space.
			Vector3 dateTestPos	= MonoSingleton<GameScreenMan>.instance.GetDistance2D(0, 8, -0.5f);
			m_BonusStamp[i].m_DateText.SetText(dateTest);
			m_BonusStamp[i].m_DateText.SetSize(0.5f);
			m_BonusStamp[i].m_DateText.transform.localPosition = dateTestPos;

			//描画オフ
			m_BonusStamp[i].m_StampIcon.SetRender(isListGet);
			// Plates and dates show for every slot that has a stamp; the stamp icon shows only for
			// slots below the stamp count; the get icon shows only for stamps earned before,
			// because the new one appears later in UpdateViewList.
			m_BonusStamp[i].m_TextPlate.SetRender(true);
			m_BonusStamp[i].m_NoGetIcon.SetRender(false);
			m_BonusStamp[i].m_GetIcon.SetRender((isAlreadyGet && !isNewGet) ? true : false);
			m_BonusStamp[i].m_DateText.SetVisible(true);
		}

		return;
	}


	/// <summary>
	/// 処理をリスタート
	/// </summary>
	public void RestartProcess()
	{
		// Makes the current state run its first-frame setup again with a zeroed timer; in
		// VIEW_LIST this replays the get-stamp effect and locks input again.
		m_InitProcess			= false;
		m_ProcessTimer			= 0.0f;
	}

}
