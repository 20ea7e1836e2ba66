/*
 * Drives a battle skill deck selection window. It builds sprites, buttons, texts, numbers and
 * icons from layout assets and shows the three skills of the current deck (or tag deck) with their
 * computed damage. The user pages through decks with buttons or a swipe. A parent calls Init once,
 * then each frame calls UpdateInput and reads GetConnectData, while Unity's Update advances the
 * state machine held in m_Process. Opening runs INIT (only when Init is told not to open), WAIT,
 * OPEN, then SELECT; closing runs SELECT, CLOSE, then WAIT, and both transitions wait on
 * animations of the sprite at index 1. The chosen deck lives in the UserData singleton, so paging
 * writes there first and then redraws through ChangeDispDeckSkill.
 */
using UnityEngine;

public class WindowSelectBattleSkill : MonoBehaviour
{
	// デッキレイアウト
	[SerializeField]
	private TextAsset	m_SpriteLayout;
	/// <summary>
	/// Layout for the button sprites; Init reads two entries per button from it, in eButton order.
	/// </summary>
	[SerializeField]
	private TextAsset	m_BtnSpriteLayout;
	// 数字レイアウト
	[SerializeField]
	private TextAsset[]	m_NumberSpriteLayout	= new TextAsset[(int)eNumber.MAX];
	// アイコンレイアウト
	[SerializeField]
	private TextAsset[]	m_IconSpriteLayout		= new TextAsset[(int)eIcon.MAX];

	// 座標用
	private GameObject								m_Gui;
	// ボタン用
	private GameObject								m_Btn;
	// スプライト
	private GameSpriteMan.SpriteInit[]				m_SpriteInit;
	/// <summary>
	/// Indexed by eSprite; index 1 (WINDOW_SELECT_SKILL_02) becomes the parent of every other
	/// element, so its open and close animations carry the whole window.
	/// </summary>
	private GameSprite2D[]							m_Sprite;
	// ボタンスプライト
	private GameSpriteMan.SpriteInit[]				m_BtnSpriteInit;
	// ボタン
	private GameButton[]							m_Button;
	// 文字
	private GameFont[]								m_Text;
	// 数字
	private NumberBase[]							m_Number;
	// アイコン
	private IconBase[]								m_Icon;
	// レイヤー
	private GameSpriteMan.eLayer					m_InitLayer;
	// 入力
	private bool									m_InputEnable;
	// スワイプ制御
	private InputSwipe								m_InputSwipe;

	/// <summary>
	/// Whether a previous deck exists; set by ChangeDispDeckSkill, it gates the left button's
	/// visibility, its hold animation and a rightward swipe.
	/// </summary>
	private bool									m_EnableSelectDeckL;
	/// <summary>
	/// Whether a next deck exists (current index below DeckNum - 1); it gates the right button and
	/// a leftward swipe the same way.
	/// </summary>
	private bool									m_EnableSelectDeckR;

	/// <summary>
	/// Skill IDs of the three slots of the displayed deck; Awake seeds them with 1, 2, 3 until
	/// ChangeDispDeckSkill reads the real deck.
	/// </summary>
	private int[]									m_SelectSkillID;
	/// <summary>
	/// Per slot, the computed damage truncated to int minus the skill's base Damage; the power-up
	/// icons show this value.
	/// </summary>
	private int[]									m_PowerUpSkill;

	private string									m_TitleText;
	private string									m_ExplainText;

	/// <summary>
	/// When true the window pages through UserData.TagSkillSetId and the tag deck, and uses partner
	/// stats for damage; otherwise it uses SelectDeck and the main player's stats.
	/// </summary>
	private bool									m_TagFlag;
	/// <summary>
	/// Only when this is true do slots shared with the main deck get the "ng" plate, dimmed text
	/// and a disabled FIGHT button; Awake sets it false.
	/// </summary>
	private bool									m_TagSameSkillForbidFlag;

	/// <summary>
	/// Level cap for damage previews; a negative value means no cap, and a value of 0 or more
	/// clamps the player or tag level down to it.
	/// </summary>
	private int										m_MaxLevel;

	/// <summary>
	/// Together with m_TagFlag, decides whether the screen change buttons are shown when the
	/// selection view opens.
	/// </summary>
	private bool                                    m_EnableSceneFlag;

	/// <summary>
	/// 接続用データ
	/// </summary>
	public class ConnectData
	{
		/// <summary>
		/// Copy of the window's input enable flag after this frame's input handling.
		/// </summary>
		public bool		m_InputEnable;
		/// <summary>
		/// Process state at the end of UpdateInput, for the parent to poll.
		/// </summary>
		public eProcess	m_Process;
		/// <summary>
		/// Why the parent is being notified: INPUT_BUTTON after a reportable button press,
		/// CHANGE_PROCESS when a wait effect finishes.
		/// </summary>
		public eCondition m_Condition;
		/// <summary>
		/// Asks the parent to ignore its own input while this window is animating or waiting on an
		/// effect.
		/// </summary>
		public bool		m_DisableParentInput;
		/// <summary>
		/// Which button was pressed; valid only when m_Condition is INPUT_BUTTON.
		/// </summary>
		public eInput	m_Input;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ConnectData()
		{
			// Starts from the same neutral values that UpdateInput restores at the start of every
			// frame.
			Clear();
		}

		/// <summary>
		/// クリア
		/// </summary>
		public void Clear()
		{
			m_InputEnable	= false;
			m_Process		= eProcess.NULL;
			m_Condition	= eCondition.NULL;
			m_DisableParentInput	= false;
			m_Input			= eInput.NULL;
		}

		/// <summary>
		/// 外からの設定
		/// </summary>
		public void Set(bool input, eProcess proc)
		{
			m_InputEnable	= input;
			m_Process		= proc;
		}
	}
	
	/// <summary>
	/// Current state; Update dispatches on it, and Open, Close, IsOpen and IsClose compare it
	/// against the enum order INIT &lt; WAIT &lt; OPEN &lt; WAIT_EFFECT &lt; SELECT &lt; CLOSE.
	/// </summary>
	private eProcess								m_Process;
	/// <summary>
	/// State to enter once the wait effect finishes; only SELECT is handled by UpdateWaitEffect.
	/// </summary>
	private eProcess								m_NextProcess;
	/// <summary>
	/// One flag per process, marking the states left through SetDrawWaitEffect so their drawing can
	/// be torn down; cleared together when a wait effect completes.
	/// </summary>
	private bool[]									m_CancelProcessFlag;
	/// <summary>
	/// Per state "first frame done" latch: each Update* sets it on its first call, and transitions
	/// reset it to false.
	/// </summary>
	private bool									m_InitProcess;
	/// <summary>
	/// Seconds spent in WAIT_EFFECT; compared against 0.2 before moving to SELECT.
	/// </summary>
	private float									m_ProcessTimer;
	/// <summary>
	/// When false, SetDispSelect skips the opening animation; Open clears it for a non-animated
	/// open and restores it right afterwards.
	/// </summary>
	private bool									m_ProcessPlayAnimeStart;
	private bool									m_ProcessPlayAnimeEnd;
	/// <summary>
	/// Controls whether UpdateWaitEffect hides the cancelled states' drawing before switching.
	/// </summary>
	private bool									m_ProcessClearDraw;
	/// <summary>
	/// Records an Open call made while still in INIT, so UpdateInit can replay it once the window
	/// reaches WAIT.
	/// </summary>
	private bool									m_RequestInitOpenFlag;
	/// <summary>
	/// Animation argument for the replayed Open.
	/// </summary>
	private bool									m_RequestInitOpenAnimeFlag;

	/// <summary>
	/// Output record rebuilt every frame by UpdateInput and returned by GetConnectData; the parent
	/// reads it after calling UpdateInput.
	/// </summary>
	private ConnectData								m_Connect;
	
	/// <summary>
	/// SpriteData
	/// </summary>
	private enum eSprite
	{
		WINDOW_SELECT_SKILL_01,
		WINDOW_SELECT_SKILL_02,
		WINDOW_SELECT_SKILL_03,
		FRAME_SKILL_SET,
		TEXT_SKILL_SET_01,
		TEXT_SKILL_SET_02,
		PLATE_SKILL_01,
		PLATE_SKILL_02,
		PLATE_SKILL_03,
		MAX,
		NULL = -1,
	}

	/// <summary>
	/// ButtonData
	/// </summary>
	private enum eButton
	{
		SKILL_SET_LEFT,
		SKILL_SET_RIGHT,
		CLOSE,
		FIGHT,
		CHANGE_SKILL_EDIT,
		CHANGE_BODY_PARTS,
		CHANGE_ITEM,
        CHANGE_GACHA,

        MAX,
		NULL = -1,
	}

	/// <summary>
	/// 文字データ
	/// </summary>
	private enum eText
	{
		TITLE,
		EXPLAIN,

		DECK_SKILL_NAME_1,
		DECK_SKILL_NAME_2,
		DECK_SKILL_NAME_3,

		DECK_SKILL_LEVEL_1,
		DECK_SKILL_LEVEL_2,
		DECK_SKILL_LEVEL_3,

		DECK_SKILL_DAMAGE_1,
		DECK_SKILL_DAMAGE_2,
		DECK_SKILL_DAMAGE_3,

		DECK_SKILL_DISCIPLINE_1,
		DECK_SKILL_DISCIPLINE_2,
		DECK_SKILL_DISCIPLINE_3,

		DECK_SKILL_COUNT_1,
		DECK_SKILL_COUNT_2,
		DECK_SKILL_COUNT_3,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// 数字データ
	/// </summary>
	private enum eNumber
	{
		SKILL_SET,
		MAX,
		NULL = -1,
	}

	/// <summary>
	/// アイコンデータ
	/// </summary>
	private enum eIcon
	{
		SLOT_SKILL_TYPE_01,
		SLOT_SKILL_TYPE_02,
		SLOT_SKILL_TYPE_03,
		 
		POWER_UP_SKILL_01,
		POWER_UP_SKILL_02,
		POWER_UP_SKILL_03,
		MAX,
		NULL = -1,
	}

	/// <summary>
	/// 入力
	/// </summary>
	public enum eInput
	{
		CLOSE,
		FIGHT,
		CHANGE_SKILL_EDIT,
		CHANGE_BODY_PARTS,
		CHANGE_ITEM,
		CHANGE_GACHA,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// 処理
	/// </summary>
	public enum eProcess
	{
		INIT,
		WAIT,				
		OPEN,				
		WAIT_EFFECT,		
		SELECT,			
		CLOSE,
		MAX,
		NULL = -1,
	}

	public enum eCondition
	{
		BACK_SCENE,			// シーン戻す
		CHANGE_PROCESS,	// 閉じる
		INPUT_BUTTON,		// ボタン押した
		MAX,
		NULL = -1,
	}

	// レイアウトの処理用
	private enum eLayout
	{
		/// <summary>
		/// Maps each element to its entry in the sprite layout array made in Init: sprites use 0-8,
		/// the skill set number 9, and the six icons 10-15, so MAX is 16.
		/// </summary>
		START				= WINDOW_SELECT_SKILL_01,
		WINDOW_SELECT_SKILL_01		= (int)eSprite.WINDOW_SELECT_SKILL_01,
		WINDOW_SELECT_SKILL_02		= (int)eSprite.WINDOW_SELECT_SKILL_02,
		WINDOW_SELECT_SKILL_03		= (int)eSprite.WINDOW_SELECT_SKILL_03,
		FRAME_SKILL_SET			= (int)eSprite.FRAME_SKILL_SET,
		TEXT_SKILL_SET_01			= (int)eSprite.TEXT_SKILL_SET_01,
		TEXT_SKILL_SET_02			= (int)eSprite.TEXT_SKILL_SET_02,
		PLATE_SKILL_01			= (int)eSprite.PLATE_SKILL_01,
		PLATE_SKILL_02			= (int)eSprite.PLATE_SKILL_02,
		PLATE_SKILL_03			= (int)eSprite.PLATE_SKILL_03,
	
		/// <summary>
		/// The number widget follows directly after the last window sprite, so its layout entry is
		/// eSprite.MAX (9).
		/// </summary>
		NUMBER_SKILL_SET			= (int)eSprite.MAX,

		/// <summary>
		/// Icons follow the number; Init adds the eIcon index to this base, so SLOT_SKILL_TYPE_01
		/// maps to 10 and POWER_UP_SKILL_03 to 15.
		/// </summary>
		ICON_SKILL_TYPE_01			= NUMBER_SKILL_SET + 1,
		ICON_SKILL_TYPE_02,
		ICON_SKILL_TYPE_03,
		ICON_POWER_UP_SKILL_01,
		ICON_POWER_UP_SKILL_02,
		ICON_POWER_UP_SKILL_03,

		MAX					= ICON_POWER_UP_SKILL_03 + 1,
		NULL				= -1,
	}

	//================================================================================
	// 初期化
	//================================================================================
	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		//================================
		// 変数初期化
		//================================
		m_InputEnable	= false;
		// Used as the default when Init has not run yet; Init overwrites it.
		m_InitLayer		= GameSpriteMan.eLayer.FRONT;
		m_EnableSelectDeckL = false;
		m_EnableSelectDeckR = false;

		m_SelectSkillID	= new int[3];
		m_PowerUpSkill	= new int[3];
	
		m_TitleText		= string.Empty;
		m_ExplainText	= string.Empty;

		m_TagFlag		= false;
		m_TagSameSkillForbidFlag	= false;

		// -1 leaves the damage preview levels uncapped until Init or SetMaxLevel provides a cap.
		m_MaxLevel = -1;

		m_EnableSceneFlag = false;

		for (int i = 0; i < 3; i++)
		{
			m_SelectSkillID[i]	= 1 + i;
			m_PowerUpSkill[i]	= 0;
		}

		m_Process			= eProcess.NULL;
		m_NextProcess		= eProcess.NULL;
		// Sized by eProcess.MAX so any real state can index it; NULL (-1) is checked before
		// indexing in SetDrawWaitEffect.
		m_CancelProcessFlag	= new bool[(int)eProcess.MAX];
		for (int i = 0; i < (int)eProcess.MAX; i++)
		{
			m_CancelProcessFlag[i]	= false;
		}
		m_InitProcess				= false;
		m_ProcessTimer				= 0.0f;
		m_ProcessPlayAnimeStart		= true;
		m_ProcessPlayAnimeEnd		= true;
		m_ProcessClearDraw			= true;
		m_RequestInitOpenFlag		= false;
		m_RequestInitOpenAnimeFlag	= false;

		m_Connect = new ConnectData();

		// Container for sprites, texts, numbers and icons; Init later reparents most of them under
		// the main window sprite.
		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = base.transform;

		// Container the buttons are created under before they are also reparented to the main
		// window sprite.
		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = base.transform;
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		// States with no case here (NULL before Init, MAX) do nothing each frame.
		switch (m_Process)
		{
		case eProcess.INIT:			UpdateInit();			break;
		case eProcess.WAIT:			UpdateWait();			break;
		case eProcess.OPEN :		UpdateOpen();			break;
		case eProcess.WAIT_EFFECT:	UpdateWaitEffect();		break;
		case eProcess.SELECT :		UpdateSelect();			break;
		case eProcess.CLOSE :		UpdateClose();			break;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(
		string title = "技選択",
		string explain = "",
		GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.FRONT,
		bool tag = false,
		int maxLevel = -1,
		bool open = true,
		bool enableScene = false)
	{
		// Title and explanation strings are only stored here; SetDispSelect writes them into the
		// text objects when the window opens.
		m_TitleText		= title;
		m_ExplainText	= explain;
		m_InitLayer		= layer;

		m_TagFlag		= tag;

		m_MaxLevel = maxLevel;

		m_EnableSceneFlag = enableScene;

		//================================
		// スプライト生成
		//================================
		m_SpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
		m_Sprite		= new GameSprite2D[(int)eSprite.MAX];
		for (int i = 0; i < (int)eSprite.MAX; i++)
		{
			int no		= i + (int)eLayout.START;
			// START is 0, so sprite i takes layout entry i and is centred under the GUI container.
			m_Sprite[i]	= MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[no], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(m_InitLayer);
		}

		//================================
		// ボタン生成
		//================================
		m_Button			= new GameButton[(int)eButton.MAX];
		// -1 appears to leave the entry count to the layout itself; the button loop below needs 16
		// entries (8 buttons times 2).
		m_BtnSpriteInit		= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
		// One frame per button; each button then consumes frameHashNum + 1 = 2 consecutive layout
		// entries.
		int[] frameHashNum	= new int[]		{1, 1,
											 1, 1, 1, 1,
											 1, 1};
		int hashNo			= 0;
		for (int i = 0; i < (int)eButton.MAX; i++)
		{
			// hashNo walks 0, 2, 4, ... 14, so button i reads entries 2i and 2i+1 of the shared
			// init array.
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, frameHashNum[i] + 1, hashNo, m_Btn.transform);
			m_Button[i].SetLayer(m_InitLayer);
			hashNo += frameHashNum[i] + 1;
		}

		// Hand tuned nudges applied after creation for four buttons; the others keep their layout
		// positions.
		m_Button[(int)eButton.CHANGE_SKILL_EDIT].SetPosOffset(-10, 0);
		m_Button[(int)eButton.CHANGE_BODY_PARTS].SetPosOffset(-20, 0);
		m_Button[(int)eButton.CHANGE_ITEM].SetPosOffset(370, -67f);
		m_Button[(int)eButton.CLOSE].SetPosOffset(-204, 0);

		//================================
		// 文字生成
		//================================
		m_Text					= new GameFont[(int)eText.MAX];
		// One entry per eText member in the same order (17 in all). Skill rows are 61 pixels
		// apart, and each row has level at x 349, damage at 409, discipline at 499 and count at
		// 589, with the name 21 pixels above the level.
		MenuCommon.InitTextParam[] initText = new MenuCommon.InitTextParam[]
		{
			new MenuCommon.InitTextParam(true, new Vector3(480f, 44f, 8f),	1.0f, 0.6f, TextAnchor.MiddleCenter, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(480f, 124f, 8f),	0.6f, 0.6f, TextAnchor.MiddleCenter, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),

			new MenuCommon.InitTextParam(true, new Vector3(349, 320f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(349, 381f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(349, 442f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),

			new MenuCommon.InitTextParam(true, new Vector3(349, 341f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(349, 402f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(349, 463f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),

			new MenuCommon.InitTextParam(true, new Vector3(409, 341f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(409, 402f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(409, 463f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),

			new MenuCommon.InitTextParam(true, new Vector3(499, 341f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(499, 402f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(499, 463f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),

			new MenuCommon.InitTextParam(true, new Vector3(589, 341f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(589, 402f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(589, 463f, 8f),	0.5f, 0.7f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
		};
		for (int i = 0; i < (int)eText.MAX; i++)
		{
			// Only x and y go to the font factory; z is applied separately below through
			// SetGameObjectPosZ after the text is reparented.
			Vector2 pos			= (Vector2)initText[i].m_Position;
			m_Text[i]			= MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, pos.x, pos.y);
			m_Text[i].SetSize(initText[i].m_Size);
			m_Text[i].SetVisible(initText[i].m_Visible);
			m_Text[i].SetLineSpacing(initText[i].m_LineSpace);
			m_Text[i].SetAnchor(initText[i].m_Anchor);
			m_Text[i].gameObject.layer		= (int)initText[i].m_Layer;
			m_Text[i].transform.parent		= m_Gui.transform;
			m_Text[i].transform.localScale	= Vector3.one;
			// Applied after setting the parent and scale, so the z offset is relative to the GUI
			// container.
			MenuCommon.SetGameObjectPosZ(m_Text[i].transform, initText[i].m_Position.z);
			// Names the object after its eText member, for example GAME_FONT_DECK_SKILL_DAMAGE_2.
			m_Text[i].transform.name		= "GAME_FONT_" + ((eText)i).ToString();
		}

		//================================
		// 数字生成
		//================================
		NumberBase.InitParam[] initNumber = new NumberBase.InitParam[]
		{
			new NumberBase.InitParam(1, 1, NumberBase.ePivot.RIGHT, false, false, true, 20.0f, 20.0f),
		};
		m_Number				= new NumberBase[(int)eNumber.MAX];
		for (int i = 0; i < (int)eNumber.MAX; i++)
		{
			// With one number widget, i is 0 and sprno is 9, the entry that follows the window
			// sprites.
			int sprno			= (int)eLayout.NUMBER_SKILL_SET + i;
			GameSpriteMan.SpriteInit[] initNumberSprite = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i]);
			m_Number[i]			= NumberBase.Initialize(m_SpriteInit[sprno], m_Gui.transform, initNumberSprite, initNumber[i]);
			m_Number[i].SetLayer((int)m_InitLayer);
		}

		//================================
		// アイコン生成
		//================================
		GameSpriteMan.SpriteInit[] initSprite;
		m_Icon					= new IconBase[(int)eIcon.MAX];
		// The three slot type icons share the layout at index 0 of m_IconSpriteLayout.
		initSprite				= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout[0]);
		for (int i = (int)eIcon.SLOT_SKILL_TYPE_01; i <= (int)eIcon.SLOT_SKILL_TYPE_03; i++)
		{
			// i runs 0-2 here, so no is 10-12.
			int no				= (int)eLayout.ICON_SKILL_TYPE_01 + i;
			m_Icon[i]			= IconBase.Initialize(m_SpriteInit[no], m_Gui.transform, initSprite, 0);
			m_Icon[i].SetLayer((int)m_InitLayer);
		}
		// The power-up icons use the layout at index 3, which matches eIcon.POWER_UP_SKILL_01.
		initSprite				= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout[3]);
		for (int i = (int)eIcon.POWER_UP_SKILL_01; i <= (int)eIcon.POWER_UP_SKILL_03; i++)
		{
			int no				= (int)eLayout.ICON_SKILL_TYPE_01 + i;
			// i runs 3-5, so no is 13-15; these are arrow up/down icons created with the extra
			// 0.18 parameter.
			m_Icon[i]			= IconArrowUpDown.Initialize(m_SpriteInit[no], m_Gui.transform, initSprite, 1, 0.18f);
			m_Icon[i].SetLayer((int)m_InitLayer);
		}

		//================================
		// 座標変動入力情報クラス生成
		//================================
		m_InputSwipe = new InputSwipe();
		// Sets up the swipe tracker that UpdateInputSelect feeds each frame to page decks
		// horizontally.
		m_InputSwipe.SetSwipeParam(10.0f, 1.0f, 0.0f, 0.0f);
		m_InputSwipe.Initialize(0.0f, 1.0f, 0.0f, 0);

		//================================
		// 親子関係の設定
		//================================
		Transform trans			= m_Sprite[(int)eSprite.WINDOW_SELECT_SKILL_02].transform;
		m_Sprite[(int)eSprite.WINDOW_SELECT_SKILL_01].transform.parent		= trans;
		m_Sprite[(int)eSprite.WINDOW_SELECT_SKILL_03].transform.parent		= trans;
		for (int i = (int)eSprite.FRAME_SKILL_SET; i <= (int)eSprite.PLATE_SKILL_03; i++)
		{
			m_Sprite[i].transform.parent		= trans;
		}

		// Covers all eight buttons, including CHANGE_GACHA.
		for (int i = (int)eButton.SKILL_SET_LEFT; i <= (int)eButton.CHANGE_GACHA; i++)
		{
			m_Button[i].transform.parent		= trans;
		}

		for (int i = (int)eText.TITLE; i <= (int)eText.DECK_SKILL_COUNT_3; i++)
		{
			m_Text[i].transform.parent			= trans;
		}

		for (int i = (int)eNumber.SKILL_SET; i <= (int)eNumber.SKILL_SET; i++)
		{
			m_Number[i].transform.parent		= trans;
		}

		for (int i = (int)eIcon.SLOT_SKILL_TYPE_01; i <= (int)eIcon.POWER_UP_SKILL_03; i++)
		{
			m_Icon[i].transform.parent			= trans;
		}

		// With open true, the state is forced to WAIT first because Open only proceeds from WAIT;
		// otherwise UpdateInit waits two frames, hides everything and then settles in WAIT.
		if (open == true)
		{
			m_Process						= eProcess.WAIT;
			Open(true);
		}
		else
		{
			m_Process						= eProcess.INIT;
		}
	}
	
	//================================================================================
	// 外部制御
	//================================================================================
	/// <summary>
	/// 開く
	/// </summary>
	public bool Open(bool open = true)
	{
		// A call during INIT is remembered and replayed by UpdateInit; calls in any other non-WAIT
		// state are ignored and return false.
		if (m_Process != eProcess.WAIT)
		{
			if (m_Process == eProcess.INIT)
			{
				m_RequestInitOpenFlag		= true;
				m_RequestInitOpenAnimeFlag	= open;
			}
			return false;
		}

		// Clearing the flag before SetDrawWaitEffect makes SetDispSelect skip the opening
		// animation; it is restored to true immediately after.
		if (open == false)
		{
			m_ProcessPlayAnimeStart			= false;
		}
		// This marks WAIT as cancelled, shows the selection view (which sets SELECT), then
		// switches to WAIT_EFFECT with SELECT as next; the OPEN assignment below then replaces
		// WAIT_EFFECT.
		SetDrawWaitEffect(eProcess.SELECT, true);
		m_ProcessPlayAnimeStart				= true;

		if (open == true)
		{
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
		}

		// UpdateOpen moves on to SELECT once animation 0 on sprite 1 has finished.
		m_Process						= eProcess.OPEN;

		return true;
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public bool Close()
	{
		// Passes only in SELECT: NULL, INIT, WAIT, OPEN and WAIT_EFFECT all compare ≤ WAIT_EFFECT,
		// and CLOSE is rejected by the second test.
		if ((m_Process <= eProcess.WAIT_EFFECT) || (eProcess.CLOSE <= m_Process))
		{
			return false;
		}

		// 1はデッキ選択スプライトレイアウトの番号
		m_Sprite[1].AnimPlay(3);
		// Sampling applies the first frame of close animation 3 at once; UpdateClose then waits
		// for it to end before hiding everything.
		m_Sprite[1].AnimSample();
		m_Process	= eProcess.CLOSE;
	
		return true;
	}

	/// <summary>
	/// インプット更新
	/// </summary>
	public bool UpdateInput(bool enable = true)
	{
		// The record is reset every call, so conditions and inputs from earlier frames never carry
		// over.
		m_Connect.Clear();

		if (m_Process == eProcess.NULL)
		{
			return false;
		}

		// UpdateInputSelect may clear this when a button is pressed or held down, which the return
		// value then reports.
		m_InputEnable = enable;
		switch (m_Process)
		{
		// While the wait effect runs, the parent is asked to hold its own input.
		case eProcess.WAIT_EFFECT:
			m_Connect.m_DisableParentInput = true;
			break;
		case eProcess.SELECT:			
			UpdateInputSelect();						
			break;
		}
		m_Connect.Set(m_InputEnable, m_Process);

		// True only when input was offered and this window consumed it this frame; for example,
		// enable = true with the FIGHT button pressed returns true, and in OPEN or WAIT_EFFECT it
		// returns false.
		return (enable == true) && (m_InputEnable == false);
	}

	/// <summary>
	/// 接続用データ取得
	/// </summary>
	public ConnectData GetConnectData()
	{
		return m_Connect;
	}

	/// <summary>
	/// 終了処理
	/// </summary>
	public void Finish()
	{
		
	}

	/// <summary>
	/// 画面の有効/無効設定
	/// </summary>
	public void SetActiveObject(bool active)
	{
		gameObject.SetActive(active);
	}

	/// <summary>
	/// Max LevelのSet
	/// </summary>
	public void SetMaxLevel(int maxLevel = -1)
	{
		// Does not redraw; the new cap shows on the next ChangeDispDeckSkill, that is, on opening
		// or paging.
		m_MaxLevel = maxLevel;
	}

	//================================================================================
	// 状態取得
	//================================================================================
	/// <summary>
	/// 開いているか
	/// </summary>
	public bool IsOpen()
	{
		// Open means WAIT_EFFECT or SELECT. OPEN comes before WAIT_EFFECT in the enum, so it does
		// not count as open.
		return (eProcess.WAIT_EFFECT <= m_Process) && (m_Process < eProcess.CLOSE) ? true : false;
	}

	// 閉じているか
	public bool IsClose()
	{
		// True only in WAIT; INIT, OPEN and CLOSE count as neither open nor closed.
		return m_Process == eProcess.WAIT ? true : false;
	}

	//================================================================================
	// Init
	//================================================================================

	/// <summary>
	/// 初期化
	/// </summary>
	private void UpdateInit()
	{
		// The first frame only sets the latch, so the hide and switch happen on the second Update
		// after entering INIT.
		if (m_InitProcess == false)
		{
			m_InitProcess		= true;
		}
		else
		{
			ClearDraw();
			m_Process			= eProcess.WAIT;

			//================================
			// リクエストのオープン
			//================================
			if (m_RequestInitOpenFlag == true)
			{
				// The queued Open now succeeds, because the state was just set to WAIT.
				Open(m_RequestInitOpenAnimeFlag);
				m_RequestInitOpenFlag		= false;
			}
		}
	}

	//================================================================================
	// 待機
	//================================================================================

	/// <summary>
	/// 待機
	/// </summary>
	private void UpdateWait()
	{
		// do nothing
	}

	//================================================================================
	// 開く
	//================================================================================

	/// <summary>
	/// 開く
	/// </summary>
	private void UpdateOpen()
	{
		bool isAnim					= true;
		// Reported on the record, but UpdateInput rebuilds that record on each call.
		m_Connect.m_DisableParentInput = true;

		// 1はデッキ選択スプライトレイアウトの番号
		isAnim						= !m_Sprite[1].IsAnim(0);
		if (isAnim == true)
		{
			m_Process				= eProcess.SELECT;
			m_InitProcess			= false;
		}
	}

	//================================================================================
	// 待機エフェクト
	//================================================================================
	/// <summary>
	/// 待機エフェクト
	/// </summary>
	private void UpdateWaitEffect()
	{
		bool next						= false;

		if (m_InitProcess == false)
		{
			m_InitProcess				= true;
		}

		m_ProcessTimer					+= Time.deltaTime;
		switch (m_NextProcess)
		{
		// Only SELECT has a delay: 0.2 seconds of accumulated deltaTime.
		case eProcess.SELECT :				next = (m_ProcessTimer >= 0.2f) ? true : false;			break;
		}

		//================================
		// エフェクト終了
		//================================
		if (next == true)
		{
			//================================
			// 終了処理
			//================================
			if (m_ProcessClearDraw == true)
			{
				// Tears down the drawing of every state flagged as cancelled; only SELECT has a
				// teardown.
				for (int i = 0; i < (int)eProcess.MAX; i++)
				{
					if (m_CancelProcessFlag[i] == true)
					{
						switch ((eProcess)i)
						{
						case eProcess.SELECT:	ClearDrawSelect();	break;
						}
					}
				}
			}

			//================================
			// 各値の初期化
			//================================
			m_Process							= m_NextProcess;
			m_NextProcess						= eProcess.NULL;
			for (int i = 0; i < (int)eProcess.MAX; i++)
			{
				m_CancelProcessFlag[i]			= false;
			}
			m_InitProcess						= false;
			m_ProcessTimer						= 0.0f;
			m_ProcessPlayAnimeStart				= true;
			m_ProcessPlayAnimeEnd				= true;
			m_ProcessClearDraw					= true;

			m_Connect.m_Condition				= eCondition.CHANGE_PROCESS;
		}
	}

	//================================================================================
	// 選択
	//================================================================================
	/// <summary>
	/// 選択
	/// </summary>
	private void UpdateSelect()
	{
		if (m_InitProcess == false)
		{
			m_InitProcess			= true;
		}
	}
	 
	//================================================================================
	// 閉じる
	//================================================================================

	/// <summary>
	/// 閉じる
	/// </summary>
	private void UpdateClose()
	{
		bool isAnim					= false;

		// 1はデッキ選択スプライトレイアウトの番号
		isAnim						= !m_Sprite[1].IsAnim(3);
		if (isAnim == true)
		{
			ClearDraw();
			m_Process				= eProcess.WAIT;
			m_InitProcess			= false;
		}
	}

	//================================================================================
	// 入力更新
	//================================================================================
	
	//================================
	// 選択入力
	//================================
	private void UpdateInputSelect()
	{
		// Buttons are tested in the order CLOSE, FIGHT, left, right, then screen changes. A press
		// reports and returns; a button that is only held down clears m_InputEnable, which stops
		// all later tests and the swipe in this frame.
		for (int i = (int)eButton.CLOSE; i <= (int)eButton.CLOSE; i++)
		{
			if (m_InputEnable == true)
			{
				if (m_Button[i].IsButton() == true)
				{
					m_InputEnable									= false;
					// CLOSE only reports to the parent; the window itself is closed when the
					// parent calls Close.
					m_Connect.m_Condition							= eCondition.INPUT_BUTTON;
					m_Connect.m_Input					= eInput.CLOSE;
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if (m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					break;
				}
			}
		}

		for (int i = (int)eButton.FIGHT; i <= (int)eButton.FIGHT; i++)
		{
			if (m_InputEnable == true)
			{
				if (m_Button[i].IsButton() == true)
				{
					m_InputEnable									= false;
					m_Connect.m_Condition							= eCondition.INPUT_BUTTON;
					m_Connect.m_Input								= eInput.FIGHT;
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					return;
				}
				else if (m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					break;
				}
			}
		}

		// Left goes to the previous deck and clamps at 0, so from index 0 it stays at 0; the
		// matching UserData parameters are then reapplied before the redraw.
		for (int i = (int)eButton.SKILL_SET_LEFT; i <= (int)eButton.SKILL_SET_LEFT; i++)
		{
			if (m_InputEnable == true)
			{
				if (m_Button[i].IsButton() == true)
				{
					m_InputEnable = false;
					if (m_TagFlag == true)
					{
						MonoSingleton<UserData>.instance.TagSkillSetId		= (MonoSingleton<UserData>.instance.TagSkillSetId > 0) ? MonoSingleton<UserData>.instance.TagSkillSetId - 1 : 0;
						MonoSingleton<UserData>.instance.ApplyTagFullParam(-1, 0);
					}
					else
					{
						MonoSingleton<UserData>.instance.SelectDeck			= (MonoSingleton<UserData>.instance.SelectDeck > 0) ? MonoSingleton<UserData>.instance.SelectDeck - 1 : 0;
						MonoSingleton<UserData>.instance.ApplyFullParam(-1, 0);
					}
					ChangeDispDeckSkill();
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if (m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					break;
				}
			}
		}

		for (int i = (int)eButton.SKILL_SET_RIGHT; i <= (int)eButton.SKILL_SET_RIGHT; i++)
		{
			if (m_InputEnable == true)
			{
				if (m_Button[i].IsButton() == true)
				{
					m_InputEnable = false;
					if (m_TagFlag == true)
					{
						// Right goes to the next deck and clamps at DeckNum - 1; for example, with
						// DeckNum 3 and index 2 it stays at 2.
						MonoSingleton<UserData>.instance.TagSkillSetId	= (MonoSingleton<UserData>.instance.TagSkillSetId < MonoSingleton<UserData>.instance.DeckNum - 1) ? MonoSingleton<UserData>.instance.TagSkillSetId + 1 : MonoSingleton<UserData>.instance.DeckNum - 1;
						MonoSingleton<UserData>.instance.ApplyTagFullParam(-1, 0);
					}
					else
					{
						MonoSingleton<UserData>.instance.SelectDeck		= (MonoSingleton<UserData>.instance.SelectDeck < MonoSingleton<UserData>.instance.DeckNum - 1) ? MonoSingleton<UserData>.instance.SelectDeck + 1 : MonoSingleton<UserData>.instance.DeckNum - 1;
						MonoSingleton<UserData>.instance.ApplyFullParam(-1, 0);
					}
					ChangeDispDeckSkill();
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if (m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		
		// Covers CHANGE_SKILL_EDIT, CHANGE_BODY_PARTS and CHANGE_ITEM but not CHANGE_GACHA.
		for (int i = (int)eButton.CHANGE_SKILL_EDIT; i <= (int)eButton.CHANGE_ITEM; i++)
		{
			if (m_InputEnable == true)
			{
				if (m_Button[i].IsButton() == true)
				{
					m_InputEnable									= false;
					m_Connect.m_Condition							= eCondition.INPUT_BUTTON;
					int buttonOffset								= i - (int)eButton.CHANGE_SKILL_EDIT;
					// The eInput values are in the same order as these buttons; for example,
					// CHANGE_ITEM has offset 2 and maps to eInput.CHANGE_ITEM.
					m_Connect.m_Input				= eInput.CHANGE_SKILL_EDIT + buttonOffset;
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					return;
				}
				else if (m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					break;
				}
			}
		}

		//================================
		// 押しっぱなしサポート
		//================================
		if (m_EnableSelectDeckL == true)
		{
			// Restarts animation 0 whenever it stops, so an available arrow keeps animating while
			// it is shown.
			if (m_Button[(int)eButton.SKILL_SET_LEFT].IsAnim(0) == false)
			{
				m_Button[(int)eButton.SKILL_SET_LEFT].AnimPlay(0);
			}
		}
		if (m_EnableSelectDeckR == true)
		{
			if (m_Button[(int)eButton.SKILL_SET_RIGHT].IsAnim(0) == false)
			{
				m_Button[(int)eButton.SKILL_SET_RIGHT].AnimPlay(0);
			}
		}

		//================================
		// Swipe入力
		//================================
		m_InputSwipe.Update(m_InputEnable);
		if (m_InputSwipe.IsEndSlide() == true)
		{
			float scrollH = m_InputSwipe.GetSwipeScrollH();
			// A negative horizontal scroll (finger moving left) goes to the next deck, and a
			// positive one to the previous deck, each only if that neighbour exists.
			if ((scrollH < 0.0f) && (m_EnableSelectDeckR == true))
			{
				if (m_TagFlag == true)
				{
					MonoSingleton<UserData>.instance.TagSkillSetId	= (MonoSingleton<UserData>.instance.TagSkillSetId < MonoSingleton<UserData>.instance.DeckNum - 1) ? MonoSingleton<UserData>.instance.TagSkillSetId + 1 : MonoSingleton<UserData>.instance.DeckNum - 1;
					MonoSingleton<UserData>.instance.ApplyTagFullParam(-1, 0);
				}
				else
				{
					MonoSingleton<UserData>.instance.SelectDeck		= (MonoSingleton<UserData>.instance.SelectDeck < MonoSingleton<UserData>.instance.DeckNum - 1) ? MonoSingleton<UserData>.instance.SelectDeck + 1 : MonoSingleton<UserData>.instance.DeckNum - 1;
					MonoSingleton<UserData>.instance.ApplyFullParam(-1, 0);
				}
				ChangeDispDeckSkill();
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			}
			else if ((scrollH > 0.0f) && (m_EnableSelectDeckL == true))
			{
				if (m_TagFlag == true)
				{
					MonoSingleton<UserData>.instance.TagSkillSetId	= (MonoSingleton<UserData>.instance.TagSkillSetId > 0) ? MonoSingleton<UserData>.instance.TagSkillSetId - 1 : 0;
					MonoSingleton<UserData>.instance.ApplyTagFullParam(-1, 0);
				}
				else
				{
					MonoSingleton<UserData>.instance.SelectDeck		= (MonoSingleton<UserData>.instance.SelectDeck > 0) ? MonoSingleton<UserData>.instance.SelectDeck - 1 : 0;
					MonoSingleton<UserData>.instance.ApplyFullParam(-1, 0);
				}
				ChangeDispDeckSkill();
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			}
		}
	}

	/// <summary>
	/// 待機エフェクトの描画
	/// </summary>
	private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
	{
		if (m_Process != eProcess.NULL)
		{
			// Marks the state being left so its drawing can be cleared when the wait effect ends.
			m_CancelProcessFlag[(int)m_Process]	= true;
		}
		for (int i = 0; i < (int)eProcess.MAX; i++)
		{
			if (m_CancelProcessFlag[i] == true)
			{
				switch ((eProcess)i)
				{
				case eProcess.SELECT:
					{
						// For a cancelled SELECT, the close animation is started at once when
						// m_ProcessPlayAnimeEnd allows it.
						if (m_ProcessPlayAnimeEnd == true)
						{
							// 1はデッキ選択スプライトレイアウトの番号
							m_Sprite[1].AnimPlay(3);
							m_Sprite[1].AnimSample();
						}
					}
					break;
				}
			}
		}

		switch (nextProcess)
		{
		case eProcess.SELECT :			SetDispSelect(changeProcess);					break;
		}

		// Set last, replacing the SELECT that SetDispSelect just assigned.
		m_Process				= eProcess.WAIT_EFFECT;
		m_NextProcess			= nextProcess;
		m_ProcessTimer			= 0.0f;
	}

	//================================
	// 選択処理
	//================================
	/// <summary>
	/// 選択の描画
	/// </summary>
	private void SetDispSelect(bool changeProcess = false)
	{
		// Activates all nine window sprites, which ClearDraw and ClearDrawSelect deactivate.
		for (int i = (int)eSprite.WINDOW_SELECT_SKILL_01; i < (int)eSprite.MAX; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}

		if ((changeProcess == true) && (m_ProcessPlayAnimeStart == true))
		{
			// 1はデッキ選択スプライトレイアウトの番号
			m_Sprite[1].AnimPlay(0);
			m_Sprite[1].AnimSample();
		}

		// Shows left, right, CLOSE and FIGHT; ChangeDispDeckSkill below then sets left and right
		// again based on the deck bounds.
		for (int i = (int)eButton.SKILL_SET_LEFT; i <= (int)eButton.FIGHT; i++)
		{
			m_Button[i].SetVisible(true);
		}
		
		for (int i = (int)eText.TITLE; i < (int)eText.MAX; i++)
		{
			m_Text[i].SetVisible(true);
		}
		m_Text[(int)eText.TITLE].SetText(m_TitleText);
		m_Text[(int)eText.EXPLAIN].SetText(m_ExplainText);

		for (int i = (int)eNumber.SKILL_SET; i < (int)eNumber.MAX; i++)
		{
			m_Number[i].SetVisible(true);
		}

		for (int i = (int)eIcon.SLOT_SKILL_TYPE_01; i < (int)eIcon.MAX; i++)
		{
			m_Icon[i].SetVisible(true);
		}

		// タッグ選択時またはシーン遷移有効時のみ画面遷移ボタンを表示する
		if ((m_TagFlag == true) || (m_EnableSceneFlag == true))
		{
			for (int i = (int)eButton.CHANGE_SKILL_EDIT; i <= (int)eButton.CHANGE_ITEM; i++)
			{
				m_Button[i].SetVisible(true);
			}
		}

		// Fills in names, damage, icons and button states for the current deck before the window
		// is seen.
		ChangeDispDeckSkill();

		m_Process				= eProcess.SELECT;
	}

	/// <summary>
	/// 描画のクリア
	/// </summary>
	private void ClearDrawSelect()
	{
		// Has the same effect as ClearDraw; UpdateWaitEffect calls this one when tearing down a
		// cancelled SELECT.
		for (int i = (int)eSprite.WINDOW_SELECT_SKILL_01; i < (int)eSprite.MAX; i++)
		{
			m_Sprite[i].gameObject.SetActive(false);
		}

		for (int i = (int)eButton.SKILL_SET_LEFT; i < (int)eButton.MAX; i++)
		{
			m_Button[i].SetVisible(false);
		}
		
		for (int i = (int)eText.TITLE; i < (int)eText.MAX; i++)
		{
			m_Text[i].SetVisible(false);
		}

		for (int i = (int)eNumber.SKILL_SET; i < (int)eNumber.MAX; i++)
		{
			m_Number[i].SetVisible(false);
		}

		for (int i = (int)eIcon.SLOT_SKILL_TYPE_01; i < (int)eIcon.MAX; i++)
		{
			m_Icon[i].SetVisible(false);
		}
	}

	/// <summary>
	/// 描画のクリア
	/// </summary>
	private void ClearDraw()
	{
		// Hides every element; used when leaving INIT and after the close animation ends.
		for (int i = 0; i < (int)eSprite.MAX; i++)
		{
			m_Sprite[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < (int)eButton.MAX; i++)
		{
			m_Button[i].SetVisible(false);
		}
		for (int i = 0; i < (int)eText.MAX; i++)
		{
			m_Text[i].SetVisible(false);
		}
		for (int i = 0; i < (int)eNumber.MAX; i++)
		{
			m_Number[i].SetVisible(false);
		}
		for (int i = 0; i < (int)eIcon.MAX; i++)
		{
			m_Icon[i].SetVisible(false);
		}
	}

	/// <summary>
	/// 表示されているデッキのスキルに合わせて情報更新
	/// </summary>
	private void ChangeDispDeckSkill()
	{
		float[] damage			= new float[3];

		// True for a tag slot whose skill does not appear in the main deck; stays true for every
		// slot outside tag mode.
		bool[] sameSkillCheck	= new bool[3];
		for (int i = 0; i < 3; i++)
		{
			sameSkillCheck[i]	= true;
		}

		if (m_TagFlag == true)
		{
			int[] deckSkillID	= new int[]
			{
				MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 0),
				MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 1),
				MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 2)
			};

			int[] tagDeckSkillID = new int[]
			{
				MonoSingleton<UserData>.instance.GetTagDeckSkillId(MonoSingleton<UserData>.instance.TagSkillSetId, 0),
				MonoSingleton<UserData>.instance.GetTagDeckSkillId(MonoSingleton<UserData>.instance.TagSkillSetId, 1),
				MonoSingleton<UserData>.instance.GetTagDeckSkillId(MonoSingleton<UserData>.instance.TagSkillSetId, 2)
			};

			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					// The tag deck is compared against the main deck at SelectDeck; for example, a
					// tag skill that is also in main slot 2 marks its own slot as conflicting.
					if (tagDeckSkillID[i] == deckSkillID[j])
					{
						sameSkillCheck[i] = false;
						break;
					}
				}
			}
		}

		// Deck index being shown: the tag set in tag mode, otherwise the main deck.
		int deckSet		= m_TagFlag == true ? MonoSingleton<UserData>.instance.TagSkillSetId : MonoSingleton<UserData>.instance.SelectDeck;

		// For example, with DeckNum 4 and deckSet 0, only the right arrow is enabled; with deckSet
		// 3, only the left.
		m_EnableSelectDeckL = (deckSet > 0) ? true : false;
		m_EnableSelectDeckR = (deckSet < MonoSingleton<UserData>.instance.DeckNum - 1) ? true : false;

		//================================
		// スキルの取得
		//================================
		if (m_TagFlag == true)
		{
			for (int i = 0; i < 3; i++)
			{
				m_SelectSkillID[i]		= MonoSingleton<UserData>.instance.GetTagDeckSkillId(deckSet, i);
			}
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				m_SelectSkillID[i]		= MonoSingleton<UserData>.instance.GetDeckSkillId(deckSet, i);
			}
		}

		//================================
		// パワーアップ
		//================================
		for (int i = 0; i < 3; i++)
		{
			int skillId					= m_SelectSkillID[i];
			SkillInfoData skillInfo		= MonoSingleton<SkillInfo>.instance.GetData(skillId);

			if (m_TagFlag == true)
			{
				int styleCondition	= MenuCommon.GetPartnerDamageCondition();
				int tagLv			= MonoSingleton<UserData>.instance.TagLevel;
				// Clamps the level only when a cap of 0 or more is set; for example, cap 10 and
				// level 25 computes with level 10.
				if (m_MaxLevel >= 0)
				{
					if (tagLv > m_MaxLevel)
					{
						tagLv = m_MaxLevel;
					}
				}
				// Partner damage uses the tag stats, the partner damage condition and the tag
				// bonus technic point.
				damage[i]			= BattleConst.GetDamage(skillId,
															MonoSingleton<UserData>.instance.TagStyle,
															true,
															tagLv,
															MonoSingleton<UserData>.instance.TagAttackUpRateFullPoint,
															MonoSingleton<UserData>.instance.TagCombinationUpSkillId,
															MonoSingleton<UserData>.instance.TagCombinationUpSkillNum,
															MonoSingleton<UserData>.instance.TagCombinationUpSkillAttack,
															MonoSingleton<UserData>.instance.TagHurtCategory,
															styleCondition,
															0, -1,
															 BattleConst.eMemberType.PARTNER,
															MonoSingleton<UserData>.instance.TagBonusTechnicPoint);
			}
			else
			{
				int styleCondition	= MenuCommon.GetPlayerDamageCondition();
				int pawerLv			= MonoSingleton<UserData>.instance.level;
				if (m_MaxLevel >= 0)
				{
					if (pawerLv > m_MaxLevel)
					{
						pawerLv = m_MaxLevel;
					}
				}
				// Main player damage uses the main stats, the player damage condition and a bonus
				// of 0.
				damage[i]			= BattleConst.GetDamage(skillId,
															MonoSingleton<UserData>.instance.Style,
															true,
															pawerLv,
															MonoSingleton<UserData>.instance.AttackUpRateFullPoint,
															MonoSingleton<UserData>.instance.CombinationUpSkillId,
															MonoSingleton<UserData>.instance.CombinationUpSkillNum,
															MonoSingleton<UserData>.instance.CombinationUpSkillAttack,
															MonoSingleton<UserData>.instance.HurtCategory,
															styleCondition,
															0, -1,
															BattleConst.eMemberType.MAIN,
															0);
			}
			// Truncates the damage toward zero before subtracting; for example, 152.7 against a
			// base of 120 gives 32.
			m_PowerUpSkill[i]	= (int)damage[i] - skillInfo.Damage;
		}

		// デッキ3つのすべてが同じスキルかどうかのチェック
		bool allSkillSame			= true;
		if (m_TagFlag == true)
		{
			for (int i = 0; i < 3; i++)
			{
				string spriteTexName	= "Ui/Textures/Map/map";
				string material			= "EquipmentSkill_Plate_off.png";

				// Chooses the "ng" texture only for a conflicting slot when forbidding is on; the
				// slot equal to SpecialSkill_Slot uses the special skill plate image in both
				// cases.
				if (sameSkillCheck[i] == false && m_TagSameSkillForbidFlag == true)
				{
					spriteTexName		= "Ui/Textures/Map/map_4";
					if (i == MonoSingleton<UserData>.instance.SpecialSkill_Slot)
					{
						material		= "SpecialSkill_Plate_ng.png";
					}
					else
					{
						material		= "EquipmentSkill_Plate_ng.png";
					}
					allSkillSame		= false;
				}
				else
				{
					spriteTexName		= "Ui/Textures/Map/map";
					if (i == MonoSingleton<UserData>.instance.SpecialSkill_Slot)
					{
						material		= "SpecialSkill_Plate_off.png";
					}
					else
					{
						material		= "EquipmentSkill_Plate_off.png";
					}
				}
				// Plates 6-8 follow slot order 0-2.
				int sprno				= (int)eLayout.PLATE_SKILL_01 + i;
				m_Sprite[sprno].ChangeSpriteTexture(spriteTexName, material, true);
			}
		}

		// 表示設定
		m_Button[(int)eButton.SKILL_SET_LEFT].SetVisible(m_EnableSelectDeckL);
		m_Button[(int)eButton.SKILL_SET_RIGHT].SetVisible(m_EnableSelectDeckR);
		if (allSkillSame == true)
		{
			m_Button[(int)eButton.FIGHT].SetDisable(false);
			m_Button[(int)eButton.FIGHT].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.ALPHA);
		}
		else
		{
			m_Button[(int)eButton.FIGHT].SetDisable(true);
			m_Button[(int)eButton.FIGHT].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
		}

		// Shows the 0-based deck index as 1-based, so deck 0 shows "1".
		int swipeSetNumber			= deckSet + 1;
		m_Number[(int)eNumber.SKILL_SET].ChangeDisp(swipeSetNumber);

		for (int i = 0; i < 3; i++)
		{
			// The slot icons are the first three eIcon members, so iconno equals i and indexes
			// m_SelectSkillID directly.
			int iconno				= i + (int)eIcon.SLOT_SKILL_TYPE_01;
			SkillInfoData skillDat	= MonoSingleton<SkillInfo>.instance.GetData(m_SelectSkillID[iconno]);
			m_Icon[iconno].ChangeDisp((int)skillDat.AttackAttribute);
		}

		for (int i = (int)eIcon.POWER_UP_SKILL_01; i <= (int)eIcon.POWER_UP_SKILL_03; i++)
		{
			int iconno				= i - (int)eIcon.POWER_UP_SKILL_01;
			int damageValue			= (int)damage[iconno];
			Vector3 iconPos			= (Vector3)m_Text[(int)eText.DECK_SKILL_DAMAGE_1 + iconno].GetPosition();
			// Places the arrow to the right of the damage text, moving 11 pixels per digit; for
			// example, damage 1234 has 4 digits and gets x + 74, y - 20.
			iconPos.x				+= 30 + damageValue.ToString().Length * 11;
			iconPos.y				-= 20;
			// Keeps the icon's own depth rather than the text's.
			iconPos.z				= m_Icon[i].transform.localPosition.z;
			m_Icon[i].ChangeDisp(m_PowerUpSkill[iconno]);
			m_Icon[i].SetPosition(iconPos.x, iconPos.y, iconPos.z);
		}

		// 透過設定
		Color transColor			= new Color(1.0f, 1.0f, 1.0f, 1.0f);
		// Dimming used for tag slots that conflict with the main deck when forbidding is on.
		Color tagAlphColor			= new Color(0.6f, 0.6f, 0.6f, 0.6f);

		// スキルテキスト更新
		for (int i = 0; i < 3; i++)
		{
			int skillId					= m_SelectSkillID[i];
			SkillInfoData skillInfo		= MonoSingleton<SkillInfo>.instance.GetData(skillId);
			int skillCount = skillInfo.DefaultCount + skillInfo.BaseAddCount;    //基本使用回数補正値込みのスキル使用回数
			// A bonus count of 1 or more is appended with a full width plus; for example,
			// DefaultCount 2, BaseAddCount 1 and AddCount 2 give "3＋2".
			string skillAfterCount = skillInfo.AddCount >= 1 ? "＋" + skillInfo.AddCount : string.Empty;
			int skillDamage				= (int)damage[i];
			string name					= skillInfo.SkillName;
			string level				= MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, skillInfo.SkillRange);
			string damageText			= MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, skillDamage);
			// Empty when the discipline is negative; otherwise a leading space separates it from
			// the damage text.
			string discipline			= (skillInfo != null && (int)skillInfo.Discipline >= 0) ? " " + MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE, skillInfo.Discipline) : string.Empty;
			string count                = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING,   skillCount + skillAfterCount);

			m_Text[((int)eText.DECK_SKILL_NAME_1 + i)].SetText(name);
			m_Text[((int)eText.DECK_SKILL_LEVEL_1 + i)].SetText(level);
			m_Text[((int)eText.DECK_SKILL_DAMAGE_1 + i)].SetText(damageText);
			m_Text[((int)eText.DECK_SKILL_DISCIPLINE_1 + i)].SetText(discipline);
			m_Text[((int)eText.DECK_SKILL_COUNT_1 + i)].SetText(count);

			// 19文字より長い場合は1文字ごとに横幅を縮小する
			int limit					= 19;
			if (skillInfo.SkillName.Length <= limit)
			{
				m_Text[((int)eText.DECK_SKILL_NAME_1 + i)].transform.localScale = Vector3.one;
			}
			else
			{
				// Shrinks the width by 0.035 per character over 19; for example, a 23 character
				// name gets scale 1 - 4 × 0.035 = 0.86.
				float scale				= 1.0f - ((skillInfo.SkillName.Length - limit) * 0.035f);
				m_Text[((int)eText.DECK_SKILL_NAME_1 + i)].transform.localScale	= new Vector3(scale, 1.0f, 1.0f);
			}

			Color colorTemp				= transColor;
			if (m_TagFlag == true)
			{
				colorTemp				= (sameSkillCheck[i] == false) && (m_TagSameSkillForbidFlag == true) ? tagAlphColor : transColor;
			}
			// Sets the same colour on all five texts of the row, so a conflicting tag slot is
			// dimmed as a whole.
			m_Text[((int)eText.DECK_SKILL_NAME_1 + i)].gameObject.GetComponent<Renderer>().material.color  = colorTemp;
			m_Text[((int)eText.DECK_SKILL_LEVEL_1 + i)].gameObject.GetComponent<Renderer>().material.color = colorTemp;
			m_Text[((int)eText.DECK_SKILL_DAMAGE_1 + i)].gameObject.GetComponent<Renderer>().material.color = colorTemp;
			m_Text[((int)eText.DECK_SKILL_DISCIPLINE_1 + i)].gameObject.GetComponent<Renderer>().material.color    = colorTemp;
			m_Text[((int)eText.DECK_SKILL_COUNT_1 + i)].gameObject.GetComponent<Renderer>().material.color = colorTemp;

		}
	}
}
