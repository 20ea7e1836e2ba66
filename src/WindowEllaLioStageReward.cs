/*
 * Builds a reward window from two serialized layout assets and lets the player claim achievement
 * rewards from it. The window has eight window sprites, one close button and a 5-by-3 grid of
 * fifteen reward buttons, all under the WINDOW_02 sprite. Call order is Initialize (after Awake),
 * then InitializeSeries to load each cell's achievement data, then Open once IsClose reports WAIT.
 * Update steps m_Process from INIT to WAIT, from OPEN to SELECT_LIST, and from CLOSE back to WAIT.
 * While the list is shown, the caller calls UpdateInput each frame and reads GetConnectData, where
 * GET_ACHIEVEMENT and an achievement ID are set when a COMPLETE reward is claimed.
 */
using UnityEngine;
using System;

// ニュージャパンステージ達成報酬ウィンドウ
public class WindowEllaLioStageReward : MonoBehaviour
{
	// データ型宣言---------------------------------------------------------------
	public enum eProcess
	{
		/// <summary>
		/// The numeric order matters: Close compares states with &lt; and &lt;=, so only
		/// WAIT_EFFECT and SELECT_LIST lie in the range it accepts. MAX sizes m_CancelProcessFlag,
		/// and NULL (-1) cannot index that array.
		/// </summary>
		INIT = 0,       // 初期化
		WAIT,           // シーケンス処理待機
		OPEN,           // ウィンドウ開始演出
		WAIT_EFFECT,    // 演出待機
		SELECT_LIST,    // 表示一覧
		CLOSE,          // ウィンドウ終了演出
		MAX,            // 最大数
		NULL = -1,      // 不明
	}

	/// <summary>
	/// Result codes written into ConnectData.m_Condition: UpdateInputSelectList sets
	/// GET_ACHIEVEMENT and UpdateWaitEffect sets CHANGE_PROCESS.
	/// </summary>
	public enum eCondition
	{
		BACK_SCENE = 0,     // 前シーンに戻る
		CHANGE_PROCESS,		// 進行処理変更.
		GET_ACHIEVEMENT,	// 実績達成報酬を受け取った
		MAX,				// 最大数
		NULL = -1,			// 不明
	}

	/// <summary>
	/// Result handed to the caller by GetConnectData. UpdateInput clears it at the start of each
	/// call, so a condition or selected ID lasts only until the next UpdateInput call.
	/// </summary>
	public class ConnectData
	{
		public bool m_InputEnable;
		public eProcess m_Process;
		public eCondition m_Condition;
		public int m_SelectAchievementID;
		/// <summary>
		/// Calls Clear so a new instance starts in the same state as a cleared one.
		/// </summary>
		public ConnectData()
		{
			Clear();
		}
		public void Clear()
		{
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
			m_SelectAchievementID = 0;
		}
		/// <summary>
		/// Leaves m_Condition and m_SelectAchievementID alone, so values written during the same
		/// input pass survive it.
		/// </summary>
		public void Set(bool input, eProcess proc)
		{
			m_InputEnable = input;
			m_Process = proc;
		}
	}

	/// <summary>
	/// One grid cell: a two-entry button with six icon sprites parented under it, plus the
	/// achievement fields that InitializeSeries copies in.
	/// </summary>
	public class RewardButton
	{
		public GameButton		m_Button;
		public GameSprite2D		m_IconDifficulty;
		public GameSprite2D		m_IconRewardNJG;
		public GameSprite2D		m_IconRewardItem;
		public GameSprite2D		m_IconRewardItemNum;
		public GameSprite2D		m_IconReceivable;
		public GameSprite2D		m_IconGet;
		/// <summary>
		/// Grid position taken from rewardBtnPos in Initialize. GetCenterPos returns it as a
		/// Vector2, dropping z.
		/// </summary>
		public Vector3			m_BasePos;
		public int				m_Index;

		public int							m_ID;
		public int							m_StageLevel;
		public string						m_Title;
		public string						m_Category;
		public int							m_Value;
		public int							m_Value2;
		/// <summary>
		/// Chooses which status icon SetVisible shows. Only COMPLETE lets UpdateInputSelectList
		/// claim the cell.
		/// </summary>
		public MenuServerDataMan.eNJSRewardCond m_BonusStatus;
		public MenuServerDataMan.eItemKind	m_ItemKind;
		public int							m_ItemID;
		public int							m_ItemValue;
		/// <summary>
		/// True only when the item kind is GOLD. The NJG icon is then rendered, and the item and
		/// number icons are not.
		/// </summary>
		public bool							m_DispItemNJG;

		public RewardButton()
		{
			m_Button = null;
			m_IconDifficulty = null;
			m_IconRewardNJG = null;
			m_IconRewardItem = null;
			m_IconRewardItemNum = null;
			m_IconReceivable = null;
			m_IconGet = null;
			m_BasePos = Vector3.zero;
			// Stays -1 until Initialize assigns the slot index 0 to 14.
			m_Index = -1;

			m_ID = 0;
			m_StageLevel = 0;
			m_Title = string.Empty;
			m_Category = string.Empty;
			m_Value = 0;
			m_Value2 = 0;
			// PLAY is neither COMPLETE nor GET, so until data is loaded both status icons stay
			// hidden and the cell cannot be claimed.
			m_BonusStatus = MenuServerDataMan.eNJSRewardCond.PLAY;
			m_ItemKind = MenuServerDataMan.eItemKind.NULL;
			m_ItemID = 0;
			m_ItemValue = 0;
			m_DispItemNJG = false;
		}

		/// <summary>
		/// The icons are parented under the button's transform in Initialize, so deactivating the
		/// button's GameObject deactivates them too.
		/// </summary>
		public void SetActive( bool active )
		{
			m_Button.gameObject.SetActive( active );
		}

		/// <summary>
		/// Showing turns on the base parts but only the status icon that matches m_BonusStatus:
		/// receivable for COMPLETE, get for GET, neither for anything else. Hiding turns off all
		/// seven.
		/// </summary>
		public void SetVisible( bool visible )
		{
			if( visible == true )
			{
				m_Button.SetVisible( visible );
				m_IconDifficulty.SetVisible( visible );
				m_IconRewardNJG.SetVisible( visible );
				m_IconRewardItem.SetVisible( visible );
				m_IconRewardItemNum.SetVisible( visible );
				m_IconReceivable.SetVisible( ( m_BonusStatus == MenuServerDataMan.eNJSRewardCond.COMPLETE ) ? true : false );
				m_IconGet.SetVisible( ( m_BonusStatus == MenuServerDataMan.eNJSRewardCond.GET ) ? true : false );
			}
			else
			{
				m_Button.SetVisible( visible );
				m_IconDifficulty.SetVisible( visible );
				m_IconRewardNJG.SetVisible( visible );
				m_IconRewardItem.SetVisible( visible );
				m_IconRewardItemNum.SetVisible( visible );
				m_IconReceivable.SetVisible( visible );
				m_IconGet.SetVisible( visible );
			}
		}

		/// <summary>
		/// Returns the stored grid position, not the live transform position.
		/// </summary>
		public Vector2 GetCenterPos()
		{
			return m_BasePos;
		}
	}

	/// <summary>
	/// Indexes m_Sprite. The values equal the first eight eLayout entries, so sprite i is built
	/// from layout entry START + i.
	/// </summary>
	private enum eSprite
	{
		WINDOW_01 = 0,
		WINDOW_02,
		WINDOW_03,
		PLATE_TITLE,
		MARK_REWARD_BONUS,
		TEXT_CONDITION_01,
		TEXT_CONDITION_02,
		TEXT_CONDITION_03,
		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Entry order in the m_SpriteLayout asset. Entries 0 to 7 are the window sprites, and 8 to 15
	/// are templates instanced once per reward button, so MAX is 16.
	/// </summary>
	private enum eLayout
	{
		START = 0,
		WINDOW_01 = START,
		WINDOW_02,
		WINDOW_03,
		PLATE_TITLE,
		MARK_REWARD_BONUS,
		TEXT_CONDITION_01,
		TEXT_CONDITION_02,
		TEXT_CONDITION_03,

		/// <summary>
		/// OFF (8) and ON (9) must stay adjacent, because each reward button is created from the ON
		/// - OFF + 1 = 2 entries starting at OFF.
		/// </summary>
		LAYOUT_REWARD_BASE_BUTTON_OFF,
		LAYOUT_REWARD_BASE_BUTTON_ON,
		LAYOUT_REWARD_ICON_DIFFICULTY,
		LAYOUT_REWARD_ICON_NJG,
		LAYOUT_REWARD_ICON_CONTENTS,
		LAYOUT_REWARD_ICON_CONTENTS_NUM,
		LAYOUT_REWARD_ICON_RECEIVABLE,
		LAYOUT_REWARD_ICON_GET,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// The only button in m_Button is CLOSE, so MAX is 1.
	/// </summary>
	private enum eButton
	{
		CLOSE = 0,
		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Matches the 15 positions in rewardBtnPos (3 rows of 5), and is also the number of
	/// achievement indices InitializeSeries reads.
	/// </summary>
	private const int REWARD_ICON_MAX = 15;

	// メンバ変数-----------------------------------------------------------------
	// ここから先は、エディタでの設定を前提とする
	[SerializeField]
	private TextAsset m_SpriteLayout;		// スプライト配置データ
	/// <summary>
	/// Layout entries for the close button, read separately from m_SpriteLayout.
	/// </summary>
	[SerializeField]
	private TextAsset m_BtnSpriteLayout;	// ボタン配置データ

	/// <summary>
	/// Parents created in Awake. Initialize uses them, so it must run after Awake.
	/// </summary>
	private GameObject m_Gui;				// GUI
	private GameObject m_Btn;				// Button

	private GameSpriteMan.SpriteInit[]		m_SpriteInit;		// スプライト生成データ
	private GameSprite2D[]					m_Sprite;			// スプライト
	private GameSpriteMan.SpriteInit[]		m_BtnSpriteInit;	// ボタンの初期化データ
	private GameButton[]					m_Button;			// ボタン
	private RewardButton[]					m_RewardButton;		// 報酬ボタン

	/// <summary>
	/// Layer applied to every sprite and button that Initialize creates.
	/// </summary>
	private GameSpriteMan.eLayer m_InitLayer;	// 初期化したレイヤー

	/// <summary>
	/// The caller's enable flag for this frame. It is cleared once a button press or touch-down
	/// consumes input, which is how UpdateInput reports consumption.
	/// </summary>
	private bool m_InputEnable;				// 入力最終判定
	private eProcess m_Process;				// 表示処理状態
	/// <summary>
	/// State that WAIT_EFFECT switches to once its timer expires.
	/// </summary>
	private eProcess m_NextProcess;			// 次の処理
	/// <summary>
	/// Indexed by eProcess and set for the state being left in SetDrawWaitEffect. UpdateWaitEffect
	/// hides that state's drawing and then resets every flag.
	/// </summary>
	private bool[] m_CancelProcessFlag;		// 処理中に一度でも違う状態になるよう要求がきた
	/// <summary>
	/// First-frame latch. UpdateInit uses it to delay the move to WAIT by one frame.
	/// </summary>
	private bool m_InitProcess;				// 初期化処理：初期化処理で一度通しますか？
	/// <summary>
	/// Seconds spent in WAIT_EFFECT, reset on entry and on exit.
	/// </summary>
	private float m_ProcessTimer;			// 処理時間
	private bool m_ProcessPlayAnimeStart;	// 処理用アニメーション：演出をつけますか：開始
	private bool m_ProcessPlayAnimeEnd;		// 処理用アニメーション：演出をつけますか：終了
	/// <summary>
	/// When true, UpdateWaitEffect hides the drawing of canceled states before it switches state.
	/// </summary>
	private bool m_ProcessClearDraw;		// 処理用アニメーション：演出をつけますか：クリア
	private ConnectData m_Connect;          // つなぎデータ

	// 関数定義-------------------------------------------------------------------
	void Awake()
	{
		// 各変数初期化
		m_InitLayer = GameSpriteMan.eLayer.FRONT;
		m_InputEnable = false;
		// Stays NULL until Initialize, so Update does nothing and UpdateInput returns false.
		m_Process = eProcess.NULL;
		m_NextProcess = eProcess.NULL;
		// Six entries, INIT to CLOSE, one per real state.
		m_CancelProcessFlag = new bool[(int)eProcess.MAX];
		for( int i = 0; i < ( int )eProcess.MAX; i++ )
		{
			m_CancelProcessFlag[i] = false;
		}
		m_InitProcess = false;
		m_ProcessTimer = 0.0f;
		m_ProcessPlayAnimeStart = true;
		m_ProcessPlayAnimeEnd = true;
		m_ProcessClearDraw = true;
		m_Connect = new ConnectData();

		// GUI
		m_Gui = new GameObject( "GUI" );
		// Everything created later ends up under this object's transform, so SetActiveObject shows
		// or hides the whole window.
		m_Gui.transform.parent = this.transform;

		// Button
		m_Btn = new GameObject( "BTN" );
		m_Btn.transform.parent = this.transform;
	}

	// ==============================================
	// 更新処理
	// ==============================================
	void Update()
	{
		// SELECT_LIST does no per-frame work here, because its input runs through UpdateInput from
		// the caller. WAIT and NULL do nothing.
		switch( m_Process )
		{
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

		case eProcess.SELECT_LIST:
			break;

		case eProcess.CLOSE:
			UpdateClose();
			break;
		}
	}

	// ==============================================
	// 外部用関数
	// ==============================================
	// --------------------------------
	// 初期化
	// --------------------------------
	public void Initialize( GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.FRONT )
	{
		// 扱いレイヤー設定.
		this.m_InitLayer = layer;

		// 各スプライト作成
		m_Sprite = new GameSprite2D[( int )eSprite.MAX];
		
		// Reads all 16 layout entries, but the loop below makes sprites only from the first eight.
		// The rest are templates used for the reward buttons.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout, ( int )eLayout.MAX );
		for( int i = 0; i < ( int )eSprite.MAX; i++ )
		{
			int layoutNo = ( int )eLayout.START + i;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[layoutNo], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			this.m_Sprite[i].SetLayer( this.m_InitLayer );
		}

		m_Button = new GameButton[(int)eButton.MAX];
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_BtnSpriteLayout );

		// diff[0] is eButton.MAX, which is 1, so the close button takes 1 + 1 = 2 consecutive
		// entries starting at position 0, and position then advances by 2.
		int[] diff = new int[] {
				(int)( eButton.MAX ),
		};
		int position = 0;
		for( int i = 0; i < (int)eButton.MAX; i++ )
		{
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create( ref m_BtnSpriteInit, 1 + diff[i], position, m_Btn.transform );
			m_Button[i].SetLayer( this.m_InitLayer );
			position += diff[i] + 1;
		}

		// The reward buttons are parented to WINDOW_02, the sprite whose clips Open and Close
		// play, so the grid moves with it.
		this.m_RewardButton = new RewardButton[REWARD_ICON_MAX];
		Transform parent = this.m_Sprite[(int)eSprite.WINDOW_02].transform;
		// Row-major grid with rows at y 224, 349 and 474 and columns at x 256 to 705. Slot i uses
		// row i/5 and column i%5, so slot 7 is at (480, 349).
		Vector2[] rewardBtnPos = new Vector2[]
		{
			new Vector2( 256.0f, 224.0f ),
			new Vector2( 368.0f, 224.0f ),
			new Vector2( 480.0f, 224.0f ),
			new Vector2( 592.0f, 224.0f ),
			new Vector2( 705.0f, 224.0f ),
			new Vector2( 256.0f, 349.0f ),
			new Vector2( 368.0f, 349.0f ),
			new Vector2( 480.0f, 349.0f ),
			new Vector2( 592.0f, 349.0f ),
			new Vector2( 705.0f, 349.0f ),
			new Vector2( 256.0f, 474.0f ),
			new Vector2( 368.0f, 474.0f ),
			new Vector2( 480.0f, 474.0f ),
			new Vector2( 592.0f, 474.0f ),
			new Vector2( 705.0f, 474.0f ),
		};
		// Entries 1 to 6 are per-icon offsets from the cell position, in the order difficulty,
		// NJG, item, item number, receivable, get.
		Vector2[] rewardIconPos = new Vector2[]
		{
			new Vector2(  0.0f,   0.0f ),
			new Vector2( 12.0f, -20.0f ),
			new Vector2( -12.0f,  18.0f ),
			new Vector2( -28.0f,  19.0f ),
			new Vector2(  16.0f,  18.0f ),
			new Vector2( -24.0f, -36.0f ),
			new Vector2(   0.0f,   0.0f ),
		};
		for( int i = 0; i < REWARD_ICON_MAX; i++ )
		{
			m_RewardButton[i] = new RewardButton();
			// Two template entries starting at LAYOUT_REWARD_BASE_BUTTON_OFF (8), since 9 - 8 + 1
			// = 2.
			m_RewardButton[i].m_Button						= MonoSingleton<GameButtonMan>.instance.Create( ref this.m_SpriteInit, (int)eLayout.LAYOUT_REWARD_BASE_BUTTON_ON - (int)eLayout.LAYOUT_REWARD_BASE_BUTTON_OFF + 1, (int)( eLayout.LAYOUT_REWARD_BASE_BUTTON_OFF - eLayout.START ), m_Btn.transform );
			m_RewardButton[i].m_IconDifficulty				= MonoSingleton<GameSpriteMan>.instance.Create( this.m_SpriteInit[(int)( eLayout.LAYOUT_REWARD_ICON_DIFFICULTY - eLayout.START )], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_RewardButton[i].m_IconRewardNJG				= MonoSingleton<GameSpriteMan>.instance.Create( this.m_SpriteInit[(int)( eLayout.LAYOUT_REWARD_ICON_NJG - eLayout.START )], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_RewardButton[i].m_IconRewardItem				= MonoSingleton<GameSpriteMan>.instance.Create( this.m_SpriteInit[(int)( eLayout.LAYOUT_REWARD_ICON_CONTENTS - eLayout.START )], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_RewardButton[i].m_IconRewardItemNum			= MonoSingleton<GameSpriteMan>.instance.Create( this.m_SpriteInit[(int)( eLayout.LAYOUT_REWARD_ICON_CONTENTS_NUM - eLayout.START )], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_RewardButton[i].m_IconReceivable				= MonoSingleton<GameSpriteMan>.instance.Create( this.m_SpriteInit[(int)( eLayout.LAYOUT_REWARD_ICON_RECEIVABLE - eLayout.START )], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_RewardButton[i].m_IconGet						= MonoSingleton<GameSpriteMan>.instance.Create( this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_GET - eLayout.START )], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_RewardButton[i].m_BasePos						= rewardBtnPos[i];
			m_RewardButton[i].m_Index						= i;
			m_RewardButton[i].m_Button.SetLayer( this.m_InitLayer );
			m_RewardButton[i].m_IconDifficulty.SetLayer( this.m_InitLayer );
			m_RewardButton[i].m_IconRewardNJG.SetLayer( this.m_InitLayer );
			m_RewardButton[i].m_IconRewardItem.SetLayer( this.m_InitLayer );
			m_RewardButton[i].m_IconRewardItemNum.SetLayer( this.m_InitLayer );
			m_RewardButton[i].m_IconReceivable.SetLayer( this.m_InitLayer );
			m_RewardButton[i].m_IconGet.SetLayer( this.m_InitLayer );
			// Suffixes the name with a two-digit slot number, from _00 to _14.
			m_RewardButton[i].m_Button.gameObject.name		= m_RewardButton[i].m_Button.gameObject.name + "_" + i.ToString( "00" );
			// The button is reparented to the window after creation, and the six icons are then
			// reparented to the button.
			m_RewardButton[i].m_Button.transform.parent		= parent;
			m_RewardButton[i].m_IconDifficulty.transform.parent	= m_RewardButton[i].m_Button.transform;
			m_RewardButton[i].m_IconRewardNJG.transform.parent	= m_RewardButton[i].m_Button.transform;
			m_RewardButton[i].m_IconRewardItem.transform.parent = m_RewardButton[i].m_Button.transform;
			m_RewardButton[i].m_IconRewardItemNum.transform.parent = m_RewardButton[i].m_Button.transform;
			m_RewardButton[i].m_IconReceivable.transform.parent = m_RewardButton[i].m_Button.transform;
			m_RewardButton[i].m_IconGet.transform.parent	= m_RewardButton[i].m_Button.transform;
			m_RewardButton[i].m_Button.SetPosition( rewardBtnPos[i].x, rewardBtnPos[i].y );
			// The offset is the cell position minus the template's layout rect position plus the
			// icon offset. For slot 0's difficulty icon that gives 256 - rect.x + 12 horizontally
			// and 224 - rect.y - 20 vertically.
			m_RewardButton[i].m_IconDifficulty.SetPosOffset( rewardBtnPos[i].x - this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_DIFFICULTY - eLayout.START )].m_Rect.x + rewardIconPos[1].x, rewardBtnPos[i].y - this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_DIFFICULTY - eLayout.START )].m_Rect.y + rewardIconPos[1].y );
			m_RewardButton[i].m_IconRewardNJG.SetPosOffset( rewardBtnPos[i].x - this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_NJG - eLayout.START )].m_Rect.x + rewardIconPos[2].x, rewardBtnPos[i].y - this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_NJG - eLayout.START )].m_Rect.y + rewardIconPos[2].y );
			m_RewardButton[i].m_IconRewardItem.SetPosOffset( rewardBtnPos[i].x - this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_CONTENTS - eLayout.START )].m_Rect.x + rewardIconPos[3].x, rewardBtnPos[i].y - this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_CONTENTS - eLayout.START )].m_Rect.y + rewardIconPos[3].y );
			m_RewardButton[i].m_IconRewardItemNum.SetPosOffset( rewardBtnPos[i].x - this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_CONTENTS_NUM - eLayout.START )].m_Rect.x + rewardIconPos[4].x, rewardBtnPos[i].y - this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_CONTENTS_NUM - eLayout.START )].m_Rect.y + rewardIconPos[4].y );
			m_RewardButton[i].m_IconReceivable.SetPosOffset( rewardBtnPos[i].x - this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_RECEIVABLE - eLayout.START )].m_Rect.x + rewardIconPos[5].x, rewardBtnPos[i].y - this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_RECEIVABLE - eLayout.START )].m_Rect.y + rewardIconPos[5].y );
			m_RewardButton[i].m_IconGet.SetPosOffset( rewardBtnPos[i].x - this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_GET - eLayout.START )].m_Rect.x + rewardIconPos[6].x, rewardBtnPos[i].y - this.m_SpriteInit[( int )( eLayout.LAYOUT_REWARD_ICON_GET - eLayout.START )].m_Rect.y + rewardIconPos[6].y );
		}

		// Still the WINDOW_02 transform. The other window sprites and the close button are
		// attached to it below.
		parent = this.m_Sprite[(int)eSprite.WINDOW_02].transform;

		this.m_Sprite[(int)eSprite.WINDOW_01].transform.parent = parent;
		this.m_Sprite[(int)eSprite.WINDOW_03].transform.parent = parent;
		this.m_Sprite[(int)eSprite.PLATE_TITLE].transform.parent = parent;
		this.m_Sprite[(int)eSprite.MARK_REWARD_BONUS].transform.parent = parent;
		this.m_Sprite[(int)eSprite.TEXT_CONDITION_01].transform.parent = parent;
		this.m_Sprite[(int)eSprite.TEXT_CONDITION_02].transform.parent = parent;
		this.m_Sprite[(int)eSprite.TEXT_CONDITION_03].transform.parent = parent;

		this.m_Button[(int)eButton.CLOSE].transform.parent = parent;

		// Set last, so Update starts the INIT step only after every sprite and button exists.
		this.m_Process = eProcess.INIT;
	}

	/// <summary>
	/// Needs Initialize first, because it writes into m_RewardButton. It reads achievement entries
	/// 0 to 14 by index and uses only element 0 of each item array.
	/// </summary>
	public void InitializeSeries( int seriesID )
	{
		string texturePath = "Ui/Textures/EllaLioStage/njr_menu_00";
		for( int i = 0; i < REWARD_ICON_MAX; i++ )
		{
			MenuServerDataMan.EllaLioStageAchievementParam achievementData = MenuServerDataMan.GetComponent().GetEllaLioStageAchievementDataForIndex( i ) ;

			// Input achievement data.
			this.m_RewardButton[i].m_ID							= achievementData.m_ID;
			this.m_RewardButton[i].m_StageLevel					= achievementData.m_StageLevel;
			this.m_RewardButton[i].m_Title						= achievementData.m_Title;
			this.m_RewardButton[i].m_Category					= achievementData.m_Category;
			this.m_RewardButton[i].m_Value						= achievementData.m_Value;
			this.m_RewardButton[i].m_Value2						= achievementData.m_Value2;
			this.m_RewardButton[i].m_BonusStatus				= achievementData.m_BonusStatus;
			this.m_RewardButton[i].m_ItemKind					= achievementData.m_ItemKind[0];
			this.m_RewardButton[i].m_ItemID						= achievementData.m_ItemID[0];
			this.m_RewardButton[i].m_ItemValue					= achievementData.m_ItemValue[0];
			// GOLD alone selects the NJG icon display for this cell.
			this.m_RewardButton[i].m_DispItemNJG				= ( achievementData.m_ItemKind[0] != MenuServerDataMan.eItemKind.GOLD ) ? false : true;
			// Update Sprite.
			string difficultyTextureName						= "njr_Difficulty_" + this.m_RewardButton[i].m_StageLevel.ToString( "00" ) + ".png";
			this.m_RewardButton[i].m_IconDifficulty.ChangeSpriteTexture( texturePath, difficultyTextureName );
			// Item NJG
			int point = this.m_RewardButton[i].m_ItemValue;
			// Clamped to 1 to 3, so a value of 5 gives "housyu_njg3.png" and 0 gives
			// "housyu_njg1.png".
			point = ( point < 1 ) ? 1 : ( point > 3 ) ? 3 : point;
			string textureImageName								= "housyu_njg" + point + ".png";
			this.m_RewardButton[i].m_IconRewardNJG.ChangeSpriteTexture( texturePath, textureImageName );
			this.m_RewardButton[i].m_IconRewardNJG.SetRender( ( this.m_RewardButton[i].m_DispItemNJG ) ? true : false );
			// Item Gacha
			switch( this.m_RewardButton[i].m_ItemKind )
			{
				// Item kinds with no case leave the item icon's texture as it was.
				case MenuServerDataMan.eItemKind.MONEY:
					string itemNestTexPath							= "Ui/Textures/Gacha/gacha_03";
					string itemNestTexture							= "gacha_button_coin2.png";
					this.m_RewardButton[i].m_IconRewardItem.ChangeSpriteTexture( itemNestTexPath, itemNestTexture, true );
					break;
				case MenuServerDataMan.eItemKind.GOLD:
					string itemNestTexPath2							= "Ui/Textures/Gacha/gacha_03";
					string itemNestTexture2							= "gacha_button_coin.png";
					this.m_RewardButton[i].m_IconRewardItem.ChangeSpriteTexture( itemNestTexPath2, itemNestTexture2, true );
					break;
				case MenuServerDataMan.eItemKind.CONSUME_ITEM:
					Texture consumeContentTexture					= MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture( this.m_RewardButton[i].m_ItemID, true );
					// The UV rect spans the whole icon texture in pixels.
					Rect consumeContentUv							= new Rect( 0.0f, 0.0f, consumeContentTexture.width, consumeContentTexture.height );
					this.m_RewardButton[i].m_IconRewardItem.SetTexture( consumeContentTexture );
					this.m_RewardButton[i].m_IconRewardItem.SetUv( consumeContentUv );
					break;
				case MenuServerDataMan.eItemKind.EDIT_PARTS:
					Texture editPartsContentTexture					= MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture( this.m_RewardButton[i].m_ItemID, true );
					Rect editPartsContentUv							= new Rect( 0.0f, 0.0f, editPartsContentTexture.width, editPartsContentTexture.height );
					this.m_RewardButton[i].m_IconRewardItem.SetTexture( editPartsContentTexture );
					this.m_RewardButton[i].m_IconRewardItem.SetUv( editPartsContentUv );
					break;
				case MenuServerDataMan.eItemKind.TECHNIC:
					SkillInfoData skillInfoData						= MonoSingleton<SkillInfo>.instance.GetData( this.m_RewardButton[i].m_ItemID );
					string[] skillContentTexIconName				= new string[]
					{
						"techiconL_02.png",	// BLOW
						"techiconL_01.png",	// BULLET
						"techiconL_03.png",	// ENERGY
						"tag_icon03_off.png",	// UNKNOWN.
					};
					string skillContentTexPath						= "Ui/Textures/Battle/skill_icon_2";
					// Select Attribute.
					string skillContentTexName						= skillContentTexIconName[( int )skillInfoData.AttackAttribute];
					this.m_RewardButton[i].m_IconRewardItem.ChangeSpriteTexture( skillContentTexPath, skillContentTexName, true );
					break;
				case MenuServerDataMan.eItemKind.PERFORMANCE:
					string gachaGetPerformanceTexPath				= "Ui/Textures/Gacha/gacha_get_01";
					string gachaGetPerformanceTexName				= "GachaGet_Performance_icon.png";
					this.m_RewardButton[i].m_IconRewardItem.ChangeSpriteTexture( gachaGetPerformanceTexPath, gachaGetPerformanceTexName, true );
					break;
				case MenuServerDataMan.eItemKind.VOICE:
					string gachaGetVoiceTexPath						= "Ui/Textures/Gacha/gacha_get_01";
					string gachaGetVoiceTexName						= "GachaGet_Voice_icon.png";
					this.m_RewardButton[i].m_IconRewardItem.ChangeSpriteTexture( gachaGetVoiceTexPath, gachaGetVoiceTexName, true );
					break;
			}
			// The item icon is rendered only for non-GOLD kinds, so the texture set in the GOLD
			// case stays hidden.
			this.m_RewardButton[i].m_IconRewardItem.SetRender( ( this.m_RewardButton[i].m_DispItemNJG ) ? false : true );
			// Item Num
			int amount											= this.m_RewardButton[i].m_ItemValue;
			// Clamped to 1 to 10 and written with two digits, so 12 gives "housyu_x10.png" and 4
			// gives "housyu_x04.png".
			amount												= ( amount < 1 ) ? 1 : ( amount > 10 ) ? 10 : amount;
			string textureNumberName						= "housyu_x" + amount.ToString( "00" ) + ".png";
			this.m_RewardButton[i].m_IconRewardItemNum.ChangeSpriteTexture( texturePath, textureNumberName );
			this.m_RewardButton[i].m_IconRewardItemNum.SetRender( ( this.m_RewardButton[i].m_DispItemNJG ) ? false : true );
		}
	}

	// --------------------------------
	// 開始処理依頼
	// --------------------------------
	public bool Open()
	{
		// Opens only from WAIT, reached after INIT finishes or after a close completes.
		if( m_Process != eProcess.WAIT )
		{
			return false;
		}

		// Marks WAIT as canceled, shows the list and sets WAIT_EFFECT with SELECT_LIST as the next
		// state.
		SetDrawWaitEffect( (eProcess.SELECT_LIST), true );

		int playAnime = ( int )eSprite.WINDOW_02;
		// Clip 0 plays on WINDOW_02, the parent of every other part.
		this.m_Sprite[playAnime].AnimPlay( 0 );
		this.m_Sprite[playAnime].AnimSample();

		// Replaces the WAIT_EFFECT just set, so on the next Update UpdateOpen moves straight to
		// SELECT_LIST.
		m_Process = eProcess.OPEN;

		return true;
	}

	// --------------------------------
	// 終了処理依頼
	// --------------------------------
	public bool Close()
	{
		// Accepts only WAIT_EFFECT and SELECT_LIST. A second Close while in CLOSE returns false.
		if( m_Process < eProcess.WAIT_EFFECT ||
			eProcess.CLOSE <= m_Process )
		{
			return false;
		}

		int playAnime = ( int )eSprite.WINDOW_02;
		// UpdateClose polls clip 3 to detect the end of the close animation.
		this.m_Sprite[playAnime].AnimPlay( 3 );
		this.m_Sprite[playAnime].AnimSample();

		m_Process = eProcess.CLOSE;

		return true;
	}

	// --------------------------------
	// 入力更新処理
	// --------------------------------
	public bool UpdateInput( bool enable = true )
	{
		// Returns before clearing, so ConnectData keeps its last contents while uninitialized.
		if( m_Process == eProcess.NULL )
		{
			return false;
		}

		// Cleared each call, so a claimed ID is visible only until the next UpdateInput.
		m_Connect.Clear();
		m_InputEnable = enable;
		switch( m_Process )
		{
			case eProcess.WAIT_EFFECT:
				break;

			case eProcess.SELECT_LIST:
				UpdateInputSelectList();
				break;
		}
		m_Connect.Set( m_InputEnable, m_Process );

		// True only when the caller enabled input and something consumed it. Pressing close with
		// enable true returns true, and enable false always returns false.
		return enable && !m_InputEnable;
	}

	/// <summary>
	/// The same instance is returned every time, and its contents are overwritten by the next
	/// UpdateInput.
	/// </summary>
	public ConnectData GetConnectData()
	{
		return m_Connect;
	}

	public void Finish()
	{
	}

	// --------------------------------
	// 自身ゲームObjectの表示設定
	// --------------------------------
	public void SetActiveObject( bool active )
	{
		this.gameObject.SetActive( active );
	}

	public bool IsOpen()
	{
		// OPEN and CLOSE count as neither open nor closed.
		if( m_Process == eProcess.WAIT_EFFECT ||
			m_Process == eProcess.SELECT_LIST )
		{
			return true;
		}
		
		return false;
	}

	public bool IsClose()
	{
		// INIT and NULL also return false here.
		if( m_Process == eProcess.WAIT )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Reapplies visibility so the status icons reflect m_BonusStatus. A claim changes the status
	/// without redrawing, so this refreshes it.
	/// </summary>
	public void SetDispRewardIcon()
	{
		for( int i = 0; i < REWARD_ICON_MAX; i++ )
		{
			this.m_RewardButton[i].SetVisible( true );
		}
	}

	// ==============================================
	// 内部更新処理
	// ==============================================
	private void UpdateInit()
	{
		// The first frame only sets the latch. The second hides everything and enters WAIT.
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
	
	private void UpdateWait()
	{
		return;
	}
	
	private void UpdateOpen()
	{
		// Always true, so OPEN lasts exactly one Update.
		bool finished = true;
		if( finished )
		{
			m_Process = eProcess.SELECT_LIST;
		}
	}	

	private void UpdateWaitEffect()
	{
		bool changeProcess = false;

		if( m_InitProcess == false )
		{
			m_InitProcess = true;
		}

		m_ProcessTimer += Time.deltaTime;

		// Only SELECT_LIST has a timer, 0.2 seconds. Any other next state never leaves
		// WAIT_EFFECT.
		switch( m_NextProcess )
		{
		case eProcess.SELECT_LIST:
			changeProcess = ( m_ProcessTimer >= 0.2f ) ? true : false;
			break;
		}

		if( changeProcess )
		{
			// Hides the drawing of each canceled state. Only SELECT_LIST has a clear routine.
			if( m_ProcessClearDraw )
			{
				for( int i = 0; i < ( int )eProcess.MAX; i++ )
				{
					if( m_CancelProcessFlag[i] )
					{
						switch( ( eProcess )i )
						{
						case eProcess.SELECT_LIST:
							ClearDrawSelectList();
							break;
						}
					}
				}
			}

			m_Process = m_NextProcess;
			m_NextProcess = eProcess.NULL;

			// Resets all per-transition flags so the next SetDrawWaitEffect starts clean.
			for( int i = 0; i < ( int )eProcess.MAX; i++ )
			{
				m_CancelProcessFlag[i] = false;
			}
			m_InitProcess = false;
			m_ProcessTimer = 0.0f;
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;

			// Tells the caller the state changed. The next UpdateInput clears this.
			m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
		}

		return;
	}
	
	private void UpdateClose()
	{
		bool finished = false;
		// The loop covers WINDOW_02 only. Finished becomes true once clip 3 is no longer playing.
		for( int i = (int)eSprite.WINDOW_02; i <= (int)eSprite.WINDOW_02; i++ )
		{
			finished = ( this.m_Sprite[i].IsAnim( 3 ) == false ) ? true : false;
		}

		if( finished )
		{
			// Hiding everything and returning to WAIT lets Open succeed again.
			ClearDraw();

			m_Process = eProcess.WAIT;
		}
	}

	// --------------------------------
	// 入力処理（一覧表示）
	// --------------------------------
	private void UpdateInputSelectList()
	{
		// 閉じる.
		for( int i = 0; i < ( int )eButton.MAX; i++ )
		{
			// A full press on close starts Close and returns. A touch-down only consumes input, so
			// reward cells are not checked on that frame.
			if( m_InputEnable == true )
			{
				if( this.m_Button[i].IsButton() )
				{
					m_InputEnable = false;
					this.Close();
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 ) ;
					return;
				}
				else if( this.m_Button[i].IsDown() )
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		// 報酬受け取り.
		for( int i = 0; i < REWARD_ICON_MAX; i++ )
		{
			// Cells with PLAY or GET status are skipped, so a claimed cell cannot be claimed
			// twice.
			if( this.m_RewardButton[i].m_BonusStatus != MenuServerDataMan.eNJSRewardCond.COMPLETE )
			{	// クリアしていたら受け取れる
				continue;
			}
			if( m_InputEnable == true )
			{
				// The first pressed COMPLETE cell wins, and the loop returns at once.
				if( this.m_RewardButton[i].m_Button.IsButton() )
				{
					m_InputEnable = false;
					// Gets the reward of that button.
					m_Connect.m_Condition				= eCondition.GET_ACHIEVEMENT;
					m_Connect.m_SelectAchievementID		= ( this.m_RewardButton[i].m_ID );
					// Display settings are updated.
					this.m_RewardButton[i].m_BonusStatus= MenuServerDataMan.eNJSRewardCond.GET;
					MenuServerDataMan.EllaLioStageAchievementParam tableParam	= MenuServerDataMan.GetComponent().GetEllaLioStageAchievementData( this.m_RewardButton[i].m_ID );
					// GET is written into the param returned for this ID as well.
					tableParam.m_BonusStatus							= MenuServerDataMan.eNJSRewardCond.GET;
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 ) ;
					return;
				}
				else if( this.m_RewardButton[i].m_Button.IsDown() )
				{
					m_InputEnable = false;
					break;
				}
			}
		}
	}

	// ==============================================
	// その他の補助関数
	// ==============================================
	// --------------------------------
	// 演出付き処理開始後直で描画するもの
	// --------------------------------
	private void SetDrawWaitEffect( eProcess nextProcess, bool changeProcess = false )
	{
		// Marks the state being left. NULL is skipped because -1 cannot index the flag array.
		if( m_Process != eProcess.NULL )
		{
			m_CancelProcessFlag[( int )m_Process] = true;
		}

		for( int i = 0; i < ( int )eProcess.MAX; i++ )
		{
			if( m_CancelProcessFlag[i] )
			{
				switch( ( eProcess )i )
				{
				case eProcess.SELECT_LIST:
					if( m_ProcessPlayAnimeEnd )
					{
					}
					break;
				}
			}
		}

		switch( nextProcess )
		{
		case eProcess.SELECT_LIST:
			// SetDispSelectList sets m_Process to SELECT_LIST, which the next lines overwrite with
			// WAIT_EFFECT.
			SetDispSelectList( changeProcess );
			break;
		}
		m_Process = eProcess.WAIT_EFFECT;
		m_NextProcess = nextProcess;
		// Restarts the timer that UpdateWaitEffect compares against 0.2 seconds.
		m_ProcessTimer = 0.0f;
	}

	// --------------------------------
	// 表示設定（一覧情報）
	// --------------------------------
	private void SetDispSelectList( bool changeProcess = false )
	{
		for( int i = (int)eSprite.WINDOW_01; i <= (int)eSprite.TEXT_CONDITION_03; i++ )
		{
			// MARK_REWARD_BONUS stays hidden in the list view, while ClearDrawSelectList still
			// hides it.
			if( i == ( int )eSprite.MARK_REWARD_BONUS )
			{
				continue;
			}
			this.m_Sprite[i].SetVisible( true );
		}

		if( changeProcess == true &&
			m_ProcessPlayAnimeStart == true )
		{
		}

		for( int i = (int)eButton.CLOSE; i <= (int)eButton.CLOSE; i++ )
		{
			this.m_Button[i].SetVisible( true );
		}

		for( int i = 0; i < REWARD_ICON_MAX; i++ )
		{
			this.m_RewardButton[i].SetVisible( true );
		}

		m_Process = eProcess.SELECT_LIST;
	}

	// --------------------------------
	// 描画のクリア（一覧情報）
	// --------------------------------
	private void ClearDrawSelectList()
	{
		for( int i = (int)eSprite.WINDOW_01; i <= (int)eSprite.TEXT_CONDITION_03; i++ )
		{
			this.m_Sprite[i].SetVisible( false );
		}

		for( int i = (int)eButton.CLOSE; i <= (int)eButton.CLOSE; i++ )
		{
			this.m_Button[i].SetVisible( false );
		}

		for( int i = 0; i < REWARD_ICON_MAX; i++ )
		{
			this.m_RewardButton[i].SetVisible( false );
		}
	}

	// --------------------------------
	// 描画開始処理
	// --------------------------------
	private void SetDisp()
	{
		// Same as SetDispSelectList except that it also shows MARK_REWARD_BONUS and leaves
		// m_Process unchanged.
		for( int i = ( int )eSprite.WINDOW_01; i <= ( int )eSprite.TEXT_CONDITION_03; i++ )
		{
			this.m_Sprite[i].SetVisible( true );
		}

		for( int i = ( int )eButton.CLOSE; i <= ( int )eButton.CLOSE; i++ )
		{
			this.m_Button[i].SetVisible( true );
		}

		for( int i = 0; i < REWARD_ICON_MAX; i++ )
		{
			this.m_RewardButton[i].SetVisible( true );
		}
	}

	// --------------------------------
	// 描画の強制リセット
	// --------------------------------
	private void ClearDraw()
	{
		// Hides every window sprite, the close button and all fifteen cells. UpdateInit and
		// UpdateClose call it before entering WAIT.
		for( int i = ( int )eSprite.WINDOW_01; i <= ( int )eSprite.TEXT_CONDITION_03; i++ )
		{
			this.m_Sprite[i].SetVisible( false );
		}

		for( int i = ( int )eButton.CLOSE; i <= ( int )eButton.CLOSE; i++ )
		{
			this.m_Button[i].SetVisible( false );
		}

		for( int i = 0; i < REWARD_ICON_MAX; i++ )
		{
			this.m_RewardButton[i].SetVisible( false );
		}
	}
}
