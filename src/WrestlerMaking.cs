/*
 * Drives the new-wrestler screen as a per-frame state machine: Update dispatches on an ePhase
 * value, and while that phase is SELECT a second eProcess value picks which input handler runs.
 * Startup fetches edit parts data. phaseLoadData then builds sprites, buttons, texts, a message
 * window, a scrollable guide and five body models before fading in, sometimes through a tutorial.
 * The player enters a name, a fighting style and a body, or a user ID and transfer code;
 * confirmations go through a shared MESSAGE phase that routes on m_Message once its window closes.
 * Creating sends a chain of requests that writes starting parts, skills and decks into UserData,
 * while a confirmed transfer stores the returned account and reloads user, wrestler and tag data;
 * both chains end in NEXT_LEVEL, which saves and loads the next scene. Every process change goes
 * through SetDrawWaitEffect and a 0.2 second WAIT_EFFECT, steered by three animation and clear
 * flags that each handler sets just before calling it.
 */
#define RELEASE

using UnityEngine;
using LitJson;

//*****************************************************************************
// レスラーメイキングクラス
//*****************************************************************************

public class WrestlerMaking : MonoBehaviour
{
	//=========================================================================
	// [Enum] : ボタンタイプ
	//=========================================================================
	private enum eButtonType
	{
		/// <summary>
		/// phaseMessage picks one of these per message from a table indexed by eMessage. NON shows
		/// no button and any mouse press closes the window. CLOSE shows only the close button.
		/// YES_NO shows the yes and no pair and records the answer in m_MessageYes. NULL is only
		/// the value held from Awake until the first message opens.
		/// </summary>
		NON = 0,
		CLOSE,		// 閉じる
		YES_NO,		// はい/いいえ

		MAX,
		NULL = -1
	}

	//=========================================================================
	// [Enum] : プロセス
	//=========================================================================
	private enum eProcess
	{
		/// <summary>
		/// Sub-states run by phaseSelect while the phase is SELECT. WAIT_EFFECT is the 0.2 second
		/// transition entered through SetDrawWaitEffect; the real target waits in m_NextProcess and
		/// becomes m_Process when UpdateWaitEffect ends the wait. Every value up to MAX also
		/// indexes m_CancelProcessFlag, so the integer values here double as array slots.
		/// </summary>
		WAIT_EFFECT = 0,

		SELECT_ITEM,				// 項目の選択
		INPUT_WRESTLER_NAME,		// レスラーネームの入力
		INPUT_WRESTLER_TYPE,		// ファイトスタイルの入力
		INPUT_MY_WRESTLER,			// 画像の入力

		SELECT_MODEL_CHANGE,		// 自分の画像の選択（コード入力への切り替え）
		INPUT_MODEL_CHANGE,			// 自分の画像の入力

		INPUT_USER_ID,				// ユーザーIDの入力
		INPUT_CHANGE_ID,			// 引き継ぎコードの入力

		// 説明
		GUIDE_MODEL_CHANGE,

		/// <summary>
		/// MAX sizes m_CancelProcessFlag. A new process has to sit before it and needs a case in
		/// phaseSelect, UpdateWaitEffect and SetDrawWaitEffect; without the UpdateWaitEffect case
		/// its wait never sets isEnd, and without the phaseSelect case nothing runs for it.
		/// </summary>
		MAX,
		/// <summary>
		/// NULL means no process. Awake starts with it, so the first SetDrawWaitEffect call, made
		/// from phaseInit, flags nothing for cancellation.
		/// </summary>
		NULL = -1
	}


	//=========================================================================
	// [Enum] : フェイズ
	//=========================================================================
	private enum ePhase
	{
		/// <summary>
		/// Top-level states, one handler each, dispatched by Update. ChangePhase sets the current
		/// phase and an optional follow-up in m_NextPhase; FADE_IN, FADE_OUT and the DISABLE_CHAR
		/// message read that follow-up to know where to go next. Every communication phase sends
		/// one request on its entry frame and polls NetworkUtility on later frames.
		/// </summary>
		COMMUNICATION_LOAD_EDITPARTS,

		// 準備中
		LOAD_DATA,
		INIT,

		// 選択
		SELECT,

		// メッセージ
		MESSAGE,

		// 通信
		COMMUNICATION_INITIALIZE_USER_DATA,
		/// <summary>
		/// This group and the phase before it form the creation chain, in this order: send the user
		/// body, add the style's third skill, mark that skill selected, send the user body again,
		/// then upload the chosen model's parts. A skill ID of zero or less skips the two skill
		/// steps.
		/// </summary>
		COMMUNICATION_ADD_USER_SKILL_DATA,
		COMMUNICATION_SELECT_NEW_SKILL,
		COMMUNICATION_SAVE_USER_DATA,
		COMMUNICATION_UPDATE_WRESTLER_DATA,

		/// <summary>
		/// Transfer chain, in this order: send the two codes, then reload user data, edit parts
		/// and, for accounts with a registered tag, tag data, before fading out to NEXT_LEVEL.
		/// </summary>
		COMMUNICATION_MODEL_CHANGE,
		COMMUNICATION_LOAD_USER_DATA,
		COMMUNICATION_LOAD_WRESTLER,
		COMMUNICATION_LOAD_USER_TAG_DATA,

		// チュートリアル
		TUTORIAL,

		// フェード
		FADE_IN,
		FADE_OUT,

		// 次レベル
		NEXT_LEVEL,

		MAX,
		/// <summary>
		/// Update has no case for NULL or MAX, so in those states no phase code runs at all; Awake
		/// leaves NULL only through its own ChangePhase call.
		/// </summary>
		NULL = -1
	}

	//=========================================================================
	// [Enum] : メッセージ
	//=========================================================================
	private enum eMessage
	{
		/// <summary>
		/// Index into the text table and the button-type table built on phaseMessage's entry frame.
		/// Both arrays hold one entry per value in exactly this order, so a new message needs an
		/// entry at the same position in each. phaseMessage also branches on this value once the
		/// window has closed to decide the next phase.
		/// </summary>
		INPUT_NAME,
		CONFIRM_MAKE,
		CONFIRM_CHANGE,
		FAILED_CHANGE,
		DISABLE_CHAR,

		MAX,
		NULL = -1
	}


	//=========================================================================
	// [Enum] : レイアウト
	//=========================================================================
	private enum eLayout
	{
		/// <summary>
		/// Indexes the init array read from m_SpriteLayout, which is created with MAX entries. It
		/// matches eSprite entry for entry, START and BG_01 both being 0, and adds
		/// SCROLL_BUTTON_TEXT_GUIDE at the end. That extra entry is the base given to
		/// ScrollButtonBase.Initialize and is never turned into a GameSprite2D, because the sprite
		/// loop stops at eSprite.MAX.
		/// </summary>
		START = 0,

		BG_01 = 0,			// [背景]BG_01
		BG_02,				// [背景]BG_02
		BG_BLACK_01,		// [背景]BLACK_01
		BG_BLACK_02,		// [背景]BLACK_02

		TOP_01,				// [上部]TOP_01
		TOP_02,				// [上部]TOP_02

		ENTRY_FIELD_01,		// [レスラーネーム]ENTRY_FIELD_01
		ENTRY_FIELD_02,		// [ファイトスタイル]ENTRY_FIELD_02
		ENTRY_FIELD_03,		// [選手画像]ENTRY_FIELD_03

		// プレート
		PLATE_WRESTLER_NAME,	// [レスラーネーム]PLATE_WRESTLER_NAME
		PLATE_WRESTLER_TYPE,	// [ファイトスタイル]PLATE_WRESTLER_TYPE
		PLATE_MY_WRESTLER,		// [選手画像]PLATE_MY_WRESTLER

		// [Mark]
		DRARIREN_MARK_01,			// [おまけ]DRARIREN_MARK_01
		DRARIREN_MARK_01_2,			// [おまけ]DRARIREN_MARK_01_2
		DRARIREN_MARK_03,			// [おまけ]DRARIREN_MARK_03
		DRARIREN_MARK_03_2,			// [おまけ]DRARIREN_MARK_03_2

		// [Logo]
		DRARIREN_LOGO_01,			// [おまけ]DRARIREN_LOGO_01
		DRARIREN_LOGO_01_2,			// [おまけ]DRARIREN_LOGO_01_2
		DRARIREN_LOGO_02,			// [おまけ]DRARIREN_LOGO_02

		// [gui]ファイトスタイルの入力
		WINDOW_WRESTLER_TYPE_01,
		WINDOW_WRESTLER_TYPE_02,
		WINDOW_WRESTLER_TYPE_03,
		TITLE_WRESTLER_TYPE,

		// [gui]選手画像の入力
		WINDOW_MY_WRESTLER_01,
		WINDOW_MY_WRESTLER_02,
		WINDOW_MY_WRESTLER_03,
		TITLE_MY_WRESTLER,

		// 黒背景
		BLACK,

		// [gui]モデルチェンジ
		WINDOW_MODEL_CHANGE_01,
		WINDOW_MODEL_CHANGE_02,
		WINDOW_MODEL_CHANGE_03,

		// [gui]ID入力
		WINDOW_INPUT_ID_01,
		WINDOW_INPUT_ID_02,
		WINDOW_INPUT_ID_03,

		TEXT_INPUT_ID_01,
		TEXT_INPUT_ID_02,

		PLATE_USER_ID,
		PLATE_CHANGE_ID,

		// [フィールド]
		CHANGE_ENTRY_FIELD_01,
		CHANGE_ENTRY_FIELD_02,

		// 説明文
		WINDOW_GUIDE_01,
		WINDOW_GUIDE_02,
		WINDOW_GUIDE_03,

		// スクロールボタン
		GUIDE_SCROLL_BUTTON_BASE,

		/// <summary>
		/// Exists only here, one past the last eSprite value; phaseLoadData reads it as the base
		/// layout for the guide's scroll button.
		/// </summary>
		SCROLL_BUTTON_TEXT_GUIDE,
		 
		MAX
	};

	//=========================================================================
	public enum eBody
	{
		// インデックス
		JR_HEAVY,
		/// <summary>
		/// Body indices in the order of the MY_WRESTLER buttons, the two model arrays, the shape
		/// name and skin tables in UpdateInputMyWrestler, the shape texts in SetDrawSelectItem and
		/// the rows of both tables in InitEdit. m_MyWrestler holds one of these values, JR_HEAVY
		/// being 0.
		/// </summary>
		HEAVY,
		SUPER_HEAVY,
		MACHO,
		SUMO,

		MAX,
		NULL = -1
	}

	//=========================================================================
	// [Enum] : スプライト
	//=========================================================================
	private enum eSprite
	{
		/// <summary>
		/// Indexes m_Sprite, one GameSprite2D per value created from the same slot of m_SpriteInit.
		/// Many loops walk a range between two members, such as TOP_01 to PLATE_MY_WRESTLER for
		/// layering or WINDOW_INPUT_ID_01 to CHANGE_ENTRY_FIELD_02 for the ID window, so inserting
		/// a member changes what those ranges cover.
		/// </summary>
		BG_01 = 0,			// [背景]BG_01
		BG_02,				// [背景]BG_02
		BG_BLACK_01,		// [背景]BLACK_01
		BG_BLACK_02,		// [背景]BLACK_02

		TOP_01,				// [上部]TOP_01
		TOP_02,				// [上部]TOP_02
		
		/// <summary>
		/// ENTRY_FIELD_01 to 03 are the tap targets for name, style and body. phaseLoadData places
		/// each item text 0.5 in front of ENTRY_FIELD_01 plus that text's eText index, which relies
		/// on this order matching WRESTLER_NAME, WRESTLER_TYPE, MY_WRESTLER.
		/// </summary>
		ENTRY_FIELD_01,		// [レスラーネーム]ENTRY_FIELD_01
		ENTRY_FIELD_02,		// [ファイトスタイル]ENTRY_FIELD_02
		ENTRY_FIELD_03,		// [選手画像]ENTRY_FIELD_03
		
		// プレート
		PLATE_WRESTLER_NAME,	// [レスラーネーム]PLATE_WRESTLER_NAME
		PLATE_WRESTLER_TYPE,	// [ファイトスタイル]PLATE_WRESTLER_TYPE
		PLATE_MY_WRESTLER,		// [選手画像]PLATE_MY_WRESTLER
		
		// [Mark]
		DRARIREN_MARK_01,			// [おまけ]DRARIREN_MARK_01
		DRARIREN_MARK_01_2,			// [おまけ]DRARIREN_MARK_01_2
		DRARIREN_MARK_03,			// [おまけ]DRARIREN_MARK_03
		DRARIREN_MARK_03_2,			// [おまけ]DRARIREN_MARK_03_2

		// [Logo]
		DRARIREN_LOGO_01,			// [おまけ]DRARIREN_LOGO_01
		DRARIREN_LOGO_01_2,			// [おまけ]DRARIREN_LOGO_01_2
		DRARIREN_LOGO_02,			// [おまけ]DRARIREN_LOGO_02

		// [gui]ファイトスタイルの入力
		WINDOW_WRESTLER_TYPE_01,
		WINDOW_WRESTLER_TYPE_02,
		WINDOW_WRESTLER_TYPE_03,
		TITLE_WRESTLER_TYPE,

		// [gui]選手画像の入力
		WINDOW_MY_WRESTLER_01,
		WINDOW_MY_WRESTLER_02,
		WINDOW_MY_WRESTLER_03,
		TITLE_MY_WRESTLER,

		// 黒背景
		BLACK,
		
		// [gui]モデルチェンジ
		WINDOW_MODEL_CHANGE_01,
		WINDOW_MODEL_CHANGE_02,
		WINDOW_MODEL_CHANGE_03,
		
		// [gui]ID入力
		WINDOW_INPUT_ID_01,
		WINDOW_INPUT_ID_02,
		WINDOW_INPUT_ID_03,
		
		TEXT_INPUT_ID_01,
		TEXT_INPUT_ID_02,

		PLATE_USER_ID,
		PLATE_CHANGE_ID,

		// [フィールド]
		CHANGE_ENTRY_FIELD_01,
		CHANGE_ENTRY_FIELD_02,

		// 説明文
		WINDOW_GUIDE_01,
		WINDOW_GUIDE_02,
		WINDOW_GUIDE_03,

		// スクロールボタン
		GUIDE_SCROLL_BUTTON_BASE,

		/// <summary>
		/// One less than eLayout.MAX, so the final layout entry is left out of the sprite creation
		/// loop.
		/// </summary>
		MAX
	};

	//=========================================================================
	// [Enum] : ボタン
	//=========================================================================
	private enum eButton
	{
		/// <summary>
		/// Indexes m_Button. phaseLoadData gives each button a count of 2 and a start offset into
		/// the button layout, so button n starts at entry 2n and the order here has to follow that
		/// file. Handlers derive choices by subtracting the first member of a run, so the
		/// WRESTLER_TYPE and MY_WRESTLER runs must stay contiguous and ordered.
		/// </summary>
		OK = 0,
		MODEL_CHANGE,
		MESSAGE_CLOSE,
		MESSAGE_NO,
		MESSAGE_YES,
		/// <summary>
		/// WRESTLER_TYPE_01 to 04 give styles 0 to 3; MY_WRESTLER_01 to 05 give bodies 0 to 4 in
		/// eBody order.
		/// </summary>
		WRESTLER_TYPE_01,
		WRESTLER_TYPE_02,
		WRESTLER_TYPE_03,
		WRESTLER_TYPE_04,
		MY_WRESTLER_01,
		MY_WRESTLER_02,
		MY_WRESTLER_03,
		MY_WRESTLER_04,
		MY_WRESTLER_05,
		GUIDE_MODEL_CHANGE,
		INPUT_CHANGE_ID,
		CLOSE,
		CHANGE_NO,
		CHANGE_YES,
		GUIDE_CLOSE,

		MAX
	};

	//=========================================================================
	// [Enum] : テキスト
	//=========================================================================
	private enum eText
	{
		/// <summary>
		/// Indexes m_Text. The first three pair with ENTRY_FIELD_01 to 03 by offset, and the
		/// textPosition table in phaseLoadData lists one position per value in this order.
		/// </summary>
		WRESTLER_NAME,
		WRESTLER_TYPE,
		MY_WRESTLER,
		USER_ID,
		CHANGE_ID,
		MESSAGE,
		GUIDE_CHANGE,

		MAX,
	}

	//=========================================================================
	// [Enum] : スクロール
	//=========================================================================
	private enum eSwipe {
		/// <summary>
		/// Index into m_InputSwipe and m_Scroll; only the guide text scrolls, and it shares this
		/// index with eScrollButton.SCROLL_GUIDE_CHANGE.
		/// </summary>
		SCROLL_GUIDE_CHANGE,

		MAX,
		NULL	 = -1
	}

	//=========================================================================
	// [Enum] : iテムスクロールボタン
	//=========================================================================
	private enum eScrollButton {
		/// <summary>
		/// Index into m_ScrollButton; the guide process uses it together with
		/// eSwipe.SCROLL_GUIDE_CHANGE and eText.GUIDE_CHANGE.
		/// </summary>
		SCROLL_GUIDE_CHANGE,

		MAX
	}

	//=========================================================================
	// フィールド
	//=========================================================================
	[SerializeField] private GameObject		   	m_Gui;
	/// <summary>
	/// Parent for every button made in phaseLoadData, while m_Gui parents the sprites, item texts
	/// and scroll button until some are moved under window sprites.
	/// </summary>
	[SerializeField] private GameObject		   	m_Btn;
	/// <summary>
	/// Layout data for GameSpriteMan.CreateSpriteInitArray: screen sprites indexed by eLayout,
	/// buttons at two entries each, and the scroll button parts, of which 6 entries are requested.
	/// </summary>
	[SerializeField] private TextAsset			m_SpriteLayout;
	[SerializeField] private TextAsset			m_BtnSpriteLayout;
	[SerializeField] private TextAsset			m_ScrollButtonSpriteLayout;
	/// <summary>
	/// Instantiated in phaseLoadData; the message window prefab always, the tutorial prefab only
	/// when TutorialMan.IsEnableTutorial allows the scene.
	/// </summary>
	[SerializeField] private GameObject			m_WindowCommonPrefab;
	[SerializeField] private GameObject			m_TutorialManPrefab;

	/// <summary>
	/// Text shown in the guide process; its newline count sets the scroll range in
	/// SetDrawGuideModelChange.
	/// </summary>
	[SerializeField] private TextAsset			m_GuideChangeText;

	//-------------------------------------------------------------------------
	// スプライト情報
	//-------------------------------------------------------------------------
	private	GameSpriteMan.SpriteInit []		 	m_SpriteInit;				// スプライト初期化情報
	/// <summary>
	/// Button sprite data, handed by ref to GameButtonMan.Create once for each button.
	/// </summary>
	private	GameSpriteMan.SpriteInit []			m_BtnSpriteInit;			// スプライト初期化情報

	/// <summary>
	/// These arrays are built in phaseLoadData and afterwards reached only by enum index; nothing
	/// reads them before that phase has run.
	/// </summary>
	private GameSprite2D []				 		m_Sprite;					// ゲーム2Dスプライト
	private GameButton []				 		m_Button;					// ゲームボタン
	private GameFont []					 		m_Text;						// ゲームフォント
	private ScrollButtonBase []					m_ScrollButton;

	/// <summary>
	/// One window serves every eMessage. MESSAGE_CLOSE, MESSAGE_NO, MESSAGE_YES and the MESSAGE
	/// text are parented to its root so they move with it.
	/// </summary>
	private WindowCommon						m_WindowMessage;			// メッセージ用

	//-------------------------------------------------------------------------
	// 3Dプレイヤー
	//-------------------------------------------------------------------------
	private WrestlerController[]			 	m_PlayerController;			// プレイヤー
	/// <summary>
	/// One model per eBody, all at the same spot; only the entry at m_MyWrestler is active once a
	/// body is picked, and its controller supplies the parts data uploaded in
	/// COMMUNICATION_UPDATE_WRESTLER_DATA.
	/// </summary>
	private GameObject[]				 		m_PlayerWrestler;			// プレイヤーオブジェクト
	//-------------------------------------------------------------------------
	// 保存用
	//-------------------------------------------------------------------------
	private	string						 		m_WrestlerName;				// レスラー名
	/// <summary>
	/// Style from 0 to 3, set by the WRESTLER_TYPE buttons; it indexes the style texts and chooses
	/// the skill set in InitSkill.
	/// </summary>
	private	int							 		m_WrestlerType;				// レスラーの種類
	/// <summary>
	/// Body from 0 to 4 in eBody order; it chooses the shown model, the shape text and the InitEdit
	/// row.
	/// </summary>
	private	int							 		m_MyWrestler;				// マイレスラー
	/// <summary>
	/// Typed for a transfer, each cut to 12 characters, and sent with the OS details in
	/// COMMUNICATION_MODEL_CHANGE.
	/// </summary>
	private string						 		m_UserID;					// ユーザーID
	private string						 		m_ChangeID;					// 引き継ぎコード
	
	/// <summary>
	/// Has to be set before ChangePhase to MESSAGE, because phaseMessage indexes both of its tables
	/// with it on entry.
	/// </summary>
	private eMessage							m_Message;					// メッセージ
	/// <summary>
	/// Written only by the yes and no buttons and read after the window closes, only for
	/// CONFIRM_MAKE and CONFIRM_CHANGE.
	/// </summary>
	private bool								m_MessageYes;				// メッセージボタンのはいボタン
	private eButtonType							m_MessageButtonType;		// ボタンの種類

	/// <summary>
	/// Set by InitSkill to the style's Skill3; zero or less makes both skill phases jump straight
	/// to saving user data.
	/// </summary>
	private int									m_AddHaveSkillID;			// 追加で所有する必殺技ID

	//-------------------------------------------------------------------------
	// テキスト情報
	//-------------------------------------------------------------------------
	private Color						 		m_TextColor;				// テキストカラー
	/// <summary>
	/// Cast to int for fontSize in Awake, so a fractional size would lose its fraction.
	/// </summary>
	private float						 		m_TextSize;					// テキストサイズ
	private GUIStyle					 		m_Style;					// スタイル
	private GUIStyleState				 		m_StyleState;				// スタイルステート
	/// <summary>
	/// Inspector-assigned style for English text; Awake gives it the same size and colour as
	/// m_Style.
	/// </summary>
	[SerializeField] private GUIStyle			m_Style_English;
	[SerializeField] private GUIStyleState		m_StyleState_English;

	//-------------------------------------------------------------------------
	// フェーズ処理
	//-------------------------------------------------------------------------
	private ePhase						 		m_Phase;					// フェーズ
	/// <summary>
	/// Read only by FADE_IN, FADE_OUT and the DISABLE_CHAR message. ChangePhase overwrites it on
	/// every call, defaulting to NULL, so it only holds for the phase just set.
	/// </summary>
	private ePhase						 		m_NextPhase;				// 次フェーズ
	/// <summary>
	/// False on entering a phase. Each phase method runs its entry work when it is false, sets it
	/// true, then polls on later frames; ChangePhase clears it again.
	/// </summary>
	private	bool								m_InitPhase;				// フェーズ初期化フラグ
	/// <summary>
	/// Set true at the top of every SELECT frame and every TUTORIAL polling frame, and cleared by
	/// the first handler that acts or sees a button held, so one touch cannot trigger two handlers
	/// in the same frame.
	/// </summary>
	private	bool								m_InputEnable;				// 入力許可フラグ
	/// <summary>
	/// The open TouchScreenKeyboard; the text input processes poll its done flag and set it back to
	/// null after reading the text.
	/// </summary>
	private TouchScreenKeyboard 				m_Keyboard;					// キーボード
	/// <summary>
	/// Guide text position with zero scroll; each guide frame sets the text to this plus the scroll
	/// offset.
	/// </summary>
	private Vector3								m_GuideDefaultPos;

	//-------------------------------------------------------------------------
	// プロセス処理
	//-------------------------------------------------------------------------
	private	eProcess					 		m_Process;					// プロセス
	/// <summary>
	/// Target of the running WAIT_EFFECT; set to NULL once that target becomes m_Process.
	/// </summary>
	private	eProcess					 		m_NextProcess;				// 次プロセス
	/// <summary>
	/// One flag per eProcess, set for the process being left. When the wait ends, flagged processes
	/// have their drawing cleared if m_ProcessClearDraw is true, and then every flag is reset.
	/// </summary>
	private	bool[]					 			m_CancelProcessFlag;		// キャンセルプロセスフラグ
	/// <summary>
	/// phaseInit uses it for a one-frame delay; UpdateWaitEffect sets it on its first frame and
	/// clears it when the wait ends.
	/// </summary>
	private bool						 		m_InitProcess;				// プロセス初期化フラグ
	/// <summary>
	/// Seconds spent in the current WAIT_EFFECT; reset to 0 by SetDrawWaitEffect and again when the
	/// wait ends.
	/// </summary>
	private	float						 		m_ProcessTimer;				// プロセス演出用タイマー
	/// <summary>
	/// Set by a handler just before SetDrawWaitEffect. Start lets the next window play animation 0,
	/// End lets the window being left play animation 3, and ClearDraw hides the left process once
	/// the wait ends. Overlays opened over the item screen use true, false, false so the item
	/// screen stays drawn beneath; UpdateWaitEffect restores all three to true afterwards.
	/// </summary>
	private	bool						 		m_ProcessPlayAnimeStart;	// プロセスアニメ再生：開始
	private	bool						 		m_ProcessPlayAnimeEnd;		// プロセスアニメ再生：終了
	private	bool						 		m_ProcessClearDraw;			// プロセス描画クリア

	/// <summary>
	/// Swipe tracker and the last vertical scroll value for each eSwipe; m_Scroll is read back from
	/// the tracker on every guide frame.
	/// </summary>
	private InputSwipe[]						m_InputSwipe;
	private float[]								m_Scroll;
	//---------------------------------------------------------------------
	// チュートリアル
	//---------------------------------------------------------------------
	private TutorialMan							m_TutorialMan;				// チュートリアルマン
	/// <summary>
	/// Progress within a tutorial step: 0 waits for the tap the step asks for, 1 means that tap
	/// happened and control came back, 2 means advance was requested. It returns to 0 whenever the
	/// tutorial reports that it advanced.
	/// </summary>
	private	int									m_TutorialCount;			// チュートリアルカウント		

	//---------------------------------------------------------------------
	// ネットワーク
	//---------------------------------------------------------------------
	private bool								m_NetworkError;				// 初期化失敗時のフラグ



	/// <summary>
	/// Name length bounds: the OK button refuses names shorter than 2, and names longer than 11 are
	/// cut when the keyboard closes.
	/// </summary>
	public	const	int MAX_WRESTLER_NAME_NUM	= 11;
	public	const	int MIN_WRESTLER_NAME_NUM			 = 2;
	/// <summary>
	/// Length caps for the user ID and transfer code, applied after disallowed characters are
	/// removed.
	/// </summary>
	private const	int	MAX_USER_ID_NUM			= 12;
	private	const	int	MAX_CHANGE_ID_NUM		= 12;
	/// <summary>
	/// Height of the visible guide area; used for the camera window and swipe area, the scroll
	/// range and the scroll bar's visible size.
	/// </summary>
	private const	float GUIDE_WINDOW_HEIGHT		= 370f;

	//*************************************************************************
	//
	// MonoBehaviour側
	//
	//*************************************************************************

	//=========================================================================
	//
	// 初期化関数 (Awake)
	//
	//=========================================================================
	private void Awake()
	{
		// グローバルクラスを生成
		gameObject.AddComponent<GlobalScriptManLoader>();

		// シーン初期化
		MenuCommon.InitializeScene();

		// ゲームごとの設定
		MonoSingleton<UserData>.instance.GameMatchMode = UserData.eMatch.SINGLE;

		//---------------------------------------------------------------------
		// ローカル変数初期化
		//---------------------------------------------------------------------
		// レスラー名
		m_WrestlerName			= string.Empty;

		// レスラーの種類
		m_WrestlerType			= 0;

		// マイレスラー
		m_MyWrestler			= 0;
		
		// ユーザーID
		m_UserID				= string.Empty;

		// 引き継ぎコード
		m_ChangeID				= string.Empty;

		// メッセージ
		m_Message				= eMessage.NULL;

		// メッセージYESボタン
		m_MessageYes			= false;
		// NULL until phaseMessage reads its table on entry.
		m_MessageButtonType		= eButtonType.NULL;

		// 追加所有スキルを初期化
		m_AddHaveSkillID	 = 0;

		// テキストカラー
		m_TextColor				= Color.white;

		// テキストサイズ
		m_TextSize				= 30;

		// スタイル作成
		m_Style					= new GUIStyle();
		// With m_TextSize at 30 the cast gives a fontSize of 30.
		m_Style.fontSize		= (int)m_TextSize;

		// スタイルステート作成
		m_StyleState			= new GUIStyleState();
		// White goes into the normal state of both styles.
		m_StyleState.textColor	= m_TextColor;

		// スタイルステートをスタイルに登録
		m_Style.normal			= m_StyleState;

		// スタイル作成(EnglishMode)
		m_Style_English.fontSize = (int)m_TextSize;

		// スタイルステート作成(EnglishMode)
		m_StyleState_English.textColor = m_TextColor;

		// スタイルステートをスタイルに登録(EnglishMode)
		m_Style_English.normal = m_StyleState_English;

		// フェーズ初期化
		m_Phase					= ePhase.NULL;
		// With the phase at NULL, Update runs nothing until the ChangePhase at the end of Awake.
		m_NextPhase				= ePhase.NULL;
		m_InitPhase				= false;

		// 入力許可フラグ
		m_InputEnable			= false;

		// キーボード
		m_Keyboard				= null;

		// 説明文(初期位置保管用)
		m_GuideDefaultPos		= Vector3.zero;

		// プロセス初期化
		m_Process				= eProcess.NULL;
		m_NextProcess			= eProcess.NULL;

		// Sized to eProcess.MAX so every process value, WAIT_EFFECT included, has a slot.
		m_CancelProcessFlag	= new bool[(int)eProcess.MAX];
		for ( int i = 0; i < ( int)eProcess.MAX; i++ )
		{
			m_CancelProcessFlag[i]	= false;
		}

		m_InitProcess			= false;
		m_ProcessTimer			= 0;
		// All three start true. This is the state UpdateWaitEffect restores after each transition,
		// and it is what a handler gets when it calls SetDrawWaitEffect without setting them.
		m_ProcessPlayAnimeStart	= true;
		m_ProcessPlayAnimeEnd	= true;
		m_ProcessClearDraw		= true;

		// スクロール初期化
		m_Scroll				= new float[(int)eSwipe.MAX]; ;
		// One scroll value per eSwipe, starting at the top.
		for ( int i = 0; i < ( int)eSwipe.MAX; i++ )
		{
			m_Scroll[i]			= 0;
		}

		//-----------------------------------------------------------------
		// チュートリアル
		//-----------------------------------------------------------------
		m_TutorialMan				= null;
		// TutorialMan is created only in phaseLoadData, and only when the tutorial is enabled;
		// every later use checks for null first or is reached only through such a check.
		m_TutorialCount				= 0;



		//-------------------------------------------------------------------------
		// フルスクリーンをフェードインする
		//-------------------------------------------------------------------------
		MonoSingleton<FadeScreen>.instance.SetFadeOn();

		//-------------------------------------------------------------------------
		// 呼び出し準備
		//-------------------------------------------------------------------------
		m_Process				= eProcess.NULL;
		// The first phase fetches edit parts data; sprites and models are built only after that
		// request succeeds.
		ChangePhase( ePhase.COMMUNICATION_LOAD_EDITPARTS );

		// Set while a transfer request is failing and cleared once ErrorWait lets the transfer
		// phase return to SELECT.
		m_NetworkError			= false;
		if ( m_NetworkError )
		{
		}
	}

	//=========================================================================
	//
	// 更新関数 (Update)
	//
	//=========================================================================
	private void Update()
	{
		// One phase handler per frame. Phases change only through ChangePhase, so a new phase
		// first runs on the next frame with m_InitPhase false.
		switch ( m_Phase )
		{
			case ePhase.COMMUNICATION_LOAD_EDITPARTS:

				phaseCommunicationLoadEditPartsInfo();
				break;

			// 準備中
			case ePhase.LOAD_DATA:

				phaseLoadData();
				break;

			case ePhase.INIT:

				phaseInit();
				break;

			// 選択
			case ePhase.SELECT:

				phaseSelect();
				break;

			// メッセージ
			case ePhase.MESSAGE:

				phaseMessage();
				break;

			// 通信
			case ePhase.COMMUNICATION_INITIALIZE_USER_DATA:

				phaseCommunicationInitializeUserData();
				break;

			// 通信
			case ePhase.COMMUNICATION_ADD_USER_SKILL_DATA:

				phaseCommunicationAddUserSkillData();
				break;

			// 通信
			case ePhase.COMMUNICATION_SELECT_NEW_SKILL:

				phaseCommunicationSelectNewSkill();
				break;

			// 通信
			case ePhase.COMMUNICATION_SAVE_USER_DATA:

				phaseCommunicationSaveUserData();
				break;

			// 通信
			case ePhase.COMMUNICATION_UPDATE_WRESTLER_DATA:

				phaseCommunicationUpdateWrestlerData();
				break;

			// 通信
			case ePhase.COMMUNICATION_MODEL_CHANGE:

				phaseCommunicationModelChange();
				break;

			// 通信
			case ePhase.COMMUNICATION_LOAD_USER_DATA:

				phaseCommunicationLoadUserData();
				break;

			// 通信
			case ePhase.COMMUNICATION_LOAD_WRESTLER:

				phaseCommunicationLoadWrestler();
				break;

			// 通信
			case ePhase.COMMUNICATION_LOAD_USER_TAG_DATA:

				phaseCommunicationLoadUserTagData();
				break;

			// チュートリアル
			case ePhase.TUTORIAL:

				phaseTutorial();
				break;

			// フェード
			case ePhase.FADE_IN:

				phaseFadeIn();
				break;
			case ePhase.FADE_OUT:

				phaseFadeOut();
				break;

			// 次レベル
			case ePhase.NEXT_LEVEL:

				phaseNextLevel();
				break;
		}
	}

	//=========================================================================
	//
	// 破棄関数 (OnDestroy)
	//
	//=========================================================================
	private void OnDestroy()
	{
		// Drops the model and controller references; both arrays are created in phaseLoadData with
		// eBody.MAX entries, the count this loop walks.
		for( int i = 0 ; i < ( int)eBody.MAX ; i++ )
		{
			m_PlayerController[i]		= null;
			m_PlayerWrestler[i]			= null;
		}
		m_PlayerController				= null;
		m_PlayerWrestler				= null;
	}

	//*************************************************************************
	//
	// フェーズ関数
	//
	//*************************************************************************

	//=========================================================================
	//
	// フェーズ通信(EditPartsInfo情報取得)準備
	//
	//=========================================================================
	private void phaseCommunicationLoadEditPartsInfo()
	{
		//---------------------------------------------------------------------
		// フェーズ初期化
		//---------------------------------------------------------------------
		if ( !m_InitPhase )
		{
			// フェーズ開始時の初期処理を記述----------

			// LoadEditPartsInfo読み込みを開始する
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1105 );

			// 通信アイコンを表示
			MonoSingleton<IconMan>.instance.Set( IconMan.eKind.COMMUNICATION );

			// 初期化
			m_InitPhase	= true;

			// ----------
		}
		//---------------------------------------------------------------------
		// フェーズ処理
		//---------------------------------------------------------------------
		else
		{
			// フェーズ処理を記述----------

			// LoadEditPartsInfo処理が終了したか
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() )
			{
				// 成功したか
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() )
				{
					//---------------
					// 通信の成功時
					//---------------
					MonoSingleton<EditPartsInfo>.instance.SetEditPartsData( MonoSingleton<NetworkUtility>.instance.GetData() );
					// The data goes to EditPartsInfo before anything is built, and the screen is
					// built on the next frame. On failure the same request is resent each time
					// ErrorWait returns true; this phase has no other way out than success.
					ChangePhase( ePhase.LOAD_DATA );
				}
				//失敗したか
				else
				{
					//---------------
					// 通信の失敗時
					//---------------
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait() )
					{
						// リクエストを行う
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1105 );
					}
				}
			}

			// ----------
		}
	}

	//=========================================================================
	//
	// フェーズ準備中
	//
	//=========================================================================
	private void phaseLoadData()
	{
		//---------------------------------------------------------------------
		// スプライトの描画
		//---------------------------------------------------------------------
		m_SpriteInit		= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout , ( int)eLayout.MAX );

		// The four backgrounds and BLACK are fitted to the full device screen before any sprite is
		// created, so Create receives the adjusted init data.
		m_SpriteInit[( int)eSprite.BG_01]				= MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen( m_SpriteInit[( int)eSprite.BG_01] );
		m_SpriteInit[( int)eSprite.BG_02]				= MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen( m_SpriteInit[( int)eSprite.BG_02] );
		m_SpriteInit[( int)eSprite.BG_BLACK_01]			= MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen( m_SpriteInit[( int)eSprite.BG_BLACK_01] );
		m_SpriteInit[( int)eSprite.BG_BLACK_02]			= MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen( m_SpriteInit[( int)eSprite.BG_BLACK_02] );

		m_SpriteInit[( int)eSprite.BLACK]				= MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[(int)eSprite.BLACK]);

		// Every sprite starts on the BACK layer. The two ranges that follow move the top bar,
		// fields and plates, then every window from WINDOW_WRESTLER_TYPE_01 to
		// GUIDE_SCROLL_BUTTON_BASE, to FRONT, leaving backgrounds, marks and logos at the back.
		m_Sprite			= new GameSprite2D[( int)eSprite.MAX];
		for( int i = 0; i < ( int)eSprite.MAX; ++i )
		{
			int index = i;
			 // Origin is the sprite centre, and each sprite is parented to m_Gui.
			 m_Sprite[i]	= MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[index] , GameSpriteMan.eOriginMode.CENTER , m_Gui.transform );
			 m_Sprite[i].SetLayer( GameSpriteMan.eLayer.BACK );
		}

		// 上部からプレートまでをフロントに
		for ( int i = ( int)eSprite.TOP_01; i <= ( int)eSprite.PLATE_MY_WRESTLER; ++i)
		{
			m_Sprite [i].SetLayer( GameSpriteMan.eLayer.FRONT );
		}

		// ウィンドウ類をフロントに
		for ( int i = ( int)eSprite.WINDOW_WRESTLER_TYPE_01; i <= ( int)eSprite.GUIDE_SCROLL_BUTTON_BASE; ++i)
		{
			m_Sprite [i].SetLayer( GameSpriteMan.eLayer.FRONT );
		}

		//---------------------------------------------------------------------
		// スプライトのアニメを再生
		//---------------------------------------------------------------------
		// 加算合成
		for ( int i = ( int)eSprite.BG_02 ; i <= ( int)eSprite.BG_02; i++ )
		{
			// Additive blending for BG_02 alone, then for the marks and logos.
			m_Sprite[i].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		}

		for ( int i = ( int)eSprite.DRARIREN_MARK_01 ; i <= ( int)eSprite.DRARIREN_LOGO_02; i++ )
		{
			m_Sprite[i].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		}
		
		for ( int i = ( int)eSprite.BG_01; i <= ( int)eSprite.BG_BLACK_02; i++)
		{
			// Animation 0 starts only for the backgrounds, marks and logos; window sprites get
			// their animations later, when their process opens or closes.
			m_Sprite[i].AnimPlay( 0 );
		}

		for ( int i = ( int)eSprite.DRARIREN_MARK_01 ; i <= ( int)eSprite.DRARIREN_LOGO_02; i++)
		{ 
			m_Sprite[i].AnimPlay( 0 );
		}

		//---------------------------------------------------------------------
		// ボタン情報の設定
		//---------------------------------------------------------------------
		int[]	btnLayout		= {1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1};
		int		layoutSum		= 0;

		m_BtnSpriteInit		= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_BtnSpriteLayout , -1 );
		m_Button			= new GameButton[( int)eButton.MAX];
		for( int i = 0; i < ( int)eButton.MAX; i++ )
		{
			m_Button[i]		= MonoSingleton<GameButtonMan>.instance.Create( ref m_BtnSpriteInit , btnLayout[i] + 1 , layoutSum , m_Btn.transform );
			m_Button[i].SetLayer( GameSpriteMan.eLayer.FRONT );

			// Advances the offset by this button's two entries, so after the last button it is 40.
			layoutSum		+= btnLayout[i] + 1;
		}

		//---------------------------------------------------------------------
		// テキスト情報の取得
		//---------------------------------------------------------------------
		m_Text			= new GameFont[( int)eText.MAX];

		// One x,y per eText value in enum order, passed to GameFontMan.Create; z is replaced later
		// from the sprite it should sit in front of.
		Vector3[]	textPosition			= new Vector3[] {
			new Vector3( 550, 152, 0 ),		// WRESTLER_NAME
			new Vector3( 550, 262, 0 ),		// WRESTLER_TYPE
			new Vector3( 550, 372, 0 ),		// MY_WRESTLER
			new Vector3( 300, 218, 0 ),		// USER_ID
			new Vector3( 300, 322, 0 ),		// CHANGE_ID
			new Vector3( 480, 300, 0 ),		// MESSAGE
			new Vector3( 480, 160, 0 ),		// GUIDE_CHANGE
		};

		// WRESTLER_NAME から　MY_WRESTLER　まで
		for( int i = ( int)eText.WRESTLER_NAME; i <= ( int)eText.MY_WRESTLER; ++i )
		{
			// The three item texts use scale 0.7, layer 21 and m_Gui as parent.
			Vector2 pos = ( Vector2)textPosition[i];
			m_Text[i]			= MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, pos.x, pos.y, string.Empty, null);
			m_Text[i].SetSize( 0.7f );
			m_Text[i].SetVisible( true );

			m_Text[i].gameObject.layer				= 21;
			m_Text[i].transform.parent				= m_Gui.transform;
			// Assigning parent keeps the world transform, so local scale is set back to one
			// explicitly.
			m_Text[i].transform.localScale			= Vector3.one;

			Vector3 tempPos	= m_Text[i].transform.localPosition;
			// eText index i pairs with ENTRY_FIELD_01 + i, so WRESTLER_TYPE, index 1, is placed
			// 0.5 in front of ENTRY_FIELD_02.
			tempPos.z		= m_Sprite[( int)eSprite.ENTRY_FIELD_01 + i].transform.localPosition.z - 0.5f;
			m_Text[i].transform.localPosition		= tempPos;
		}

		// USER_ID → CHANGE_ID
		for( int i = ( int)eText.USER_ID; i <= ( int)eText.CHANGE_ID; ++i )
		{
			Vector2 pos = ( Vector2)textPosition[i];
			m_Text[i]			= MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, pos.x, pos.y, string.Empty, null);
			// The user ID and transfer code texts use scale 0.8 and take their depth from
			// CHANGE_ENTRY_FIELD_01; both are later moved under WINDOW_INPUT_ID_02.
			m_Text[i].SetSize( 0.8f );
			m_Text[i].SetVisible( true );

			m_Text[i].gameObject.layer				= 21;
			m_Text[i].transform.parent				= m_Gui.transform;
			m_Text[i].transform.localScale			= Vector3.one;

			Vector3 tempPos	= m_Text[i].transform.localPosition;
			tempPos.z	= m_Sprite[( int)eSprite.CHANGE_ENTRY_FIELD_01].transform.localPosition.z - 0.5f;
			m_Text[i].transform.localPosition		= tempPos;
		}

		// MESSAGE
		for( int i = ( int)eText.MESSAGE; i <= ( int)eText.MESSAGE; ++i )
		{
			Vector2 pos = ( Vector2)textPosition[i];
			m_Text[i]			= MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, pos.x, pos.y, string.Empty, null);
			m_Text[i].SetSize( 0.6f );
			m_Text[i].SetVisible( true );
			// The message text is centred and drawn on layer 25; it is later moved under the
			// message window root.
			m_Text[i].SetAnchor( TextAnchor.MiddleCenter );

			m_Text[i].gameObject.layer				= 25;
			m_Text[i].transform.parent				= m_Gui.transform;
			m_Text[i].transform.localScale			= Vector3.one;

			Vector3 tempPos	= m_Text[i].transform.localPosition;
			tempPos.z	= m_Sprite[( int)eSprite.CHANGE_ENTRY_FIELD_01].transform.localPosition.z - 0.5f;
			m_Text[i].transform.localPosition		= tempPos;
		}

		// GUIDE_CHANGE
		for( int i = ( int)eText.GUIDE_CHANGE; i <= ( int)eText.GUIDE_CHANGE; ++i )
		{
			Vector2 pos = ( Vector2)textPosition[i];
			m_Text[i]			= MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, pos.x, pos.y, string.Empty, null);
			m_Text[i].SetSize( 0.6f );
			m_Text[i].SetVisible( true );
			// Anchored at the upper centre, so the scroll offset added to its position moves the
			// first line.
			m_Text[i].SetAnchor( TextAnchor.UpperCenter );

			m_Text[i].gameObject.layer				= 25;
			m_Text[i].transform.parent				= m_Gui.transform;
			m_Text[i].transform.localScale			= Vector3.one;

			Vector3 tempPos	= m_Text[i].transform.localPosition;
			tempPos.z	= m_Sprite[( int)eSprite.WINDOW_GUIDE_02].transform.localPosition.z - 0.5f;
			// Recorded after the guide text is parented to m_Gui and given its depth;
			// UpdateGuideModelChange adds the scroll offset to this value.
			m_Text[i].transform.localPosition		= tempPos;

			// 初期位置の保存
			m_GuideDefaultPos = m_Text[i].transform.localPosition;
		}

		// Replaced further down by a rect built from the ID window layout before any use.
		Rect windowRect = new Rect(
			0, 0,
			960, GUIDE_WINDOW_HEIGHT
		);

		//---------------------------------------------------------------------
		// ScrollButton描画
		//---------------------------------------------------------------------
		m_ScrollButton = new ScrollButtonBase[(int)eScrollButton.MAX];
		// Six entries are read from the scroll button layout and shared with every scroll button
		// built in the loop.
		GameSpriteMan.SpriteInit[] buttonSpriteInits = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonSpriteLayout, 6);

		for (int i = 0; i < (int)eScrollButton.MAX; ++i) {
			// Fixed starting values for bar length and display range; SetDrawGuideModelChange
			// later calls ChangeDispParam with sizes taken from the guide text.
			float length				= 100f;		// すべてのテキストの合計Y(※決打ち)
			float dispRange				= 200f;		// 表示領域
			ScrollButtonBase.InitParam buttonInitParam = new ScrollButtonBase.InitParam(
				ScrollButtonBase.eDir.VERTICAL,
				dispRange,						// 表示幅
				length,							// バーレングス
				0f,								// バーの位置
				true							// フォア描画
			);
			// Uses the extra eLayout entry past eSprite.MAX as the button's base layout.
			int baseLayout = (int)eLayout.SCROLL_BUTTON_TEXT_GUIDE;
			m_ScrollButton[i]			= ScrollButtonBase.Initialize(m_SpriteInit[baseLayout], m_Gui.transform, buttonSpriteInits, buttonInitParam);
			// Same layer number, 21, as the item and ID texts.
			m_ScrollButton[i].SetLayer(21);
		}

		//-----------------------------------------------------------------
		// カメラの位置を初期化にする
		//-----------------------------------------------------------------
		Camera grpCamera = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );
		// The 3D camera is reset to the origin with no rotation before the models are placed in
		// front of it.
		grpCamera.gameObject.transform.localPosition	= Vector3.zero;
		grpCamera.gameObject.transform.localRotation	= Quaternion.Euler( Vector3.zero );

		// The guide area is centred on WINDOW_INPUT_ID_02's layout point shifted by -20 in x and
		// +15 in y, 40 narrower than that layout and 370 tall. With x 480, y 320 and width 600,
		// the rect starts at 460 - 280 = 180 and 335 - 185 = 150, sized 560 by 370.
		float winRect_width		= m_SpriteInit[( int)eLayout.WINDOW_INPUT_ID_02].m_Rect.x - 20.0f;
		float winRect_height	= m_SpriteInit[( int)eLayout.WINDOW_INPUT_ID_02].m_Rect.y + 15.0f;
		float winRect_rectW		= m_SpriteInit[( int)eLayout.WINDOW_INPUT_ID_02].m_Rect.width		- 40.0f	;
		float winRect_rectH		= GUIDE_WINDOW_HEIGHT;
		windowRect = new Rect(
			winRect_width - winRect_rectW * 0.5f,
			winRect_height - winRect_rectH * 0.5f,
			winRect_rectW,
			winRect_rectH
		);
		// Limits the WINDOW_1 camera to the guide area; phaseNextLevel restores it to 960 by 640
		// before leaving the scene.
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( windowRect , GameCameraMan.eCamera.WINDOW_1 , false );

		//-----------------------------------------------------------------
		// スクロール制御
		//-----------------------------------------------------------------
		m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];
		for ( int i = 0; i < ( int)eSwipe.MAX; i++ )
		{
			m_InputSwipe[i] = new InputSwipe();
			// Every swipe tracker gets the same parameters and reads touches only inside the guide
			// area rect.
			m_InputSwipe[i].SetSwipeParam( 10.0f, 0.78f, 0.88f, 0.03f );
			m_InputSwipe[i].SetEnableArea(windowRect);
		}

		//-----------------------------------------------------------------
		// WindowCommonによるメッセージウィンドウを作成
		//-----------------------------------------------------------------
		AnimationClip inAnime	= MonoSingleton<GameDataMan>.instance.LoadAnimationClip( "Ui/Animations/Equip/SkillText_in" );
		// The message window loads both animation clips, opens on the FRONT layer and is placed at
		// 480,320 with size 540 by 200.
		AnimationClip outAnime	= MonoSingleton<GameDataMan>.instance.LoadAnimationClip( "Ui/Animations/Equip/SkillText_out" );
		GameObject messageWindowGameObj = Instantiate<GameObject>( m_WindowCommonPrefab );
		m_WindowMessage			= messageWindowGameObj.GetComponent<WindowCommon>();
		m_WindowMessage.Init( GameSpriteMan.eLayer.FRONT , false , inAnime , outAnime );
		// 480,320 is also where phaseMessage puts the text of a message with no buttons.
		m_WindowMessage.SetPosition( 480 , 320 );
		m_WindowMessage.SetSize( 540 , 200 );

		//-----------------------------------------------------------------
		// 親設定
		//-----------------------------------------------------------------
		// WINDOW_COMMON
		Transform rootTransform = m_WindowMessage.GetRootTransform();
		// The three message buttons and the message text follow the message window root.
		m_Button[( int)eButton.MESSAGE_CLOSE].transform.parent		= rootTransform;
		m_Button[( int)eButton.MESSAGE_NO].transform.parent			= rootTransform;
		m_Button[( int)eButton.MESSAGE_YES].transform.parent		= rootTransform;
		m_Text[( int)eText.MESSAGE].transform.parent				= rootTransform;

		// ファイトスタイル
		m_Sprite[( int)eSprite.WINDOW_WRESTLER_TYPE_01].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_WRESTLER_TYPE_02].transform;
		// Each overlay groups its frame pieces, title, buttons and texts under its _02 sprite, the
		// sprite its animations play on; through Unity's transform hierarchy any move or scale of
		// that sprite carries the group, and deactivating it hides the group.
		m_Sprite[( int)eSprite.WINDOW_WRESTLER_TYPE_03].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_WRESTLER_TYPE_02].transform;
		m_Sprite[( int)eSprite.TITLE_WRESTLER_TYPE].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_WRESTLER_TYPE_02].transform;
		m_Button[( int)eButton.WRESTLER_TYPE_01].transform.parent	=
		m_Sprite[( int)eSprite.WINDOW_WRESTLER_TYPE_02].transform;
		m_Button[( int)eButton.WRESTLER_TYPE_02].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_WRESTLER_TYPE_02].transform;
		m_Button[( int)eButton.WRESTLER_TYPE_03].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_WRESTLER_TYPE_02].transform;
		m_Button[( int)eButton.WRESTLER_TYPE_04].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_WRESTLER_TYPE_02].transform;

		// 選手画像
		m_Sprite[( int)eSprite.WINDOW_MY_WRESTLER_01].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MY_WRESTLER_02].transform;
		m_Sprite[( int)eSprite.WINDOW_MY_WRESTLER_03].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MY_WRESTLER_02].transform;
		m_Sprite[( int)eSprite.TITLE_MY_WRESTLER].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MY_WRESTLER_02].transform;
		m_Button[( int)eButton.MY_WRESTLER_01].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MY_WRESTLER_02].transform;
		m_Button[( int)eButton.MY_WRESTLER_02].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MY_WRESTLER_02].transform;
		m_Button[( int)eButton.MY_WRESTLER_03].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MY_WRESTLER_02].transform;
		m_Button[( int)eButton.MY_WRESTLER_04].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MY_WRESTLER_02].transform;
		m_Button[( int)eButton.MY_WRESTLER_05].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MY_WRESTLER_02].transform;

		// モデルチェンジ
		m_Sprite[( int)eSprite.WINDOW_MODEL_CHANGE_01].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MODEL_CHANGE_02].transform;
		m_Sprite[( int)eSprite.WINDOW_MODEL_CHANGE_03].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MODEL_CHANGE_02].transform;
		m_Button[( int)eButton.GUIDE_MODEL_CHANGE].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MODEL_CHANGE_02].transform;
		m_Button[( int)eButton.INPUT_CHANGE_ID].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MODEL_CHANGE_02].transform;
		m_Button[( int)eButton.CLOSE].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_MODEL_CHANGE_02].transform;

		// ID入力
		m_Sprite[( int)eSprite.BLACK].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;
		// The black background, both entry fields, both ID texts and the yes and no buttons all
		// hang under WINDOW_INPUT_ID_02.
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_01].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_03].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;
		m_Sprite[( int)eSprite.TEXT_INPUT_ID_01].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;
		m_Sprite[( int)eSprite.TEXT_INPUT_ID_02].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;
		m_Sprite[( int)eSprite.PLATE_USER_ID].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;
		m_Sprite[( int)eSprite.PLATE_CHANGE_ID].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;
		m_Sprite[( int)eSprite.CHANGE_ENTRY_FIELD_01].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;
		m_Sprite[( int)eSprite.CHANGE_ENTRY_FIELD_02].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;
		m_Button[( int)eButton.CHANGE_NO].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;
		m_Button[( int)eButton.CHANGE_YES].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;
		m_Text[( int)eText.USER_ID].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;
		m_Text[( int)eText.CHANGE_ID].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_INPUT_ID_02].transform;

		// 説明
		m_Sprite[( int)eSprite.WINDOW_GUIDE_01].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_GUIDE_02].transform;
		m_Sprite[( int)eSprite.WINDOW_GUIDE_03].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_GUIDE_02].transform;
		m_Sprite[( int)eSprite.GUIDE_SCROLL_BUTTON_BASE].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_GUIDE_02].transform;
		// The guide text and its scroll button move with WINDOW_GUIDE_02; the text's local
		// position is then set relative to this parent on every guide frame.
		m_Text[( int)eText.GUIDE_CHANGE].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_GUIDE_02].transform;
		// The single scroll button joins the guide window so it shows and hides with it.
		m_ScrollButton[(int)eScrollButton.SCROLL_GUIDE_CHANGE].transform.parent =
		m_Sprite[( int)eSprite.WINDOW_GUIDE_02].transform;

		//-----------------------------------------------------------------
		// チュートリアルマン作成
		//-----------------------------------------------------------------
		TutorialMan.eScene scene	= TutorialMan.eScene.WRESTLER_MAKING;
		// When the tutorial is not enabled for this scene, m_TutorialMan stays null and every
		// tutorial check in phaseInit, UpdateWaitEffect and phaseNextLevel is skipped.
		if ( TutorialMan.IsEnableTutorial( scene ) )
		{
			GameObject tutorialObject	= Instantiate<GameObject>( m_TutorialManPrefab );
			m_TutorialMan				= tutorialObject.GetComponent<TutorialMan>();
			m_TutorialMan.transform.parent	= transform;
			m_TutorialMan.Init( scene );
		}

		//---------------------------------------------------------------------
		//	プレイヤーモデル生成
		//---------------------------------------------------------------------
		m_PlayerController		= new WrestlerController[(int)eBody.MAX];
		m_PlayerWrestler		= new GameObject[(int)eBody.MAX];

		// One parts set name per body, in eBody order, passed to SetEditParts for the matching
		// model.
		string[]	playerInfo	= new string[] {
			"default_init_A" ,
			"default_init_B" ,
			"default_init_C" ,
			"default_init_D" ,
			"default_init_E",
		};

		for( int i = 0; i < ( int)eBody.MAX; ++i )
		{
			m_PlayerWrestler[i]					= new GameObject( "PlayerWrestlerWM" + i );
			m_PlayerController[i]				= m_PlayerWrestler[i].AddComponent<WrestlerController>();
			m_PlayerController[i].SetEditParts( playerInfo[i] , true );

			// All five models share position and rotation; the unchosen ones are only hidden, so
			// switching body just toggles which one is active.
			m_PlayerWrestler[i].transform.localPosition		= new Vector3( -1.00f , -1.00f , 3.0f );
			m_PlayerWrestler[i].transform.localRotation		= Quaternion.Euler( 0 , 165.0f , 0 );
			// Every model starts its menu stand loop; the four non-default bodies are then hidden,
			// leaving JR_HEAVY, which matches m_MyWrestler starting at 0.
			m_PlayerController[i].CommonPlay( BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK );
		}

		// ヘビー級
		m_PlayerWrestler[( int)eBody.HEAVY].SetActive( false );

		// スーパーヘビー級
		m_PlayerWrestler[( int)eBody.SUPER_HEAVY].SetActive( false );

		// マッチョ
		m_PlayerWrestler[( int)eBody.MACHO].SetActive( false );

		// 力士
		m_PlayerWrestler[ ( int)eBody.SUMO ].SetActive( false );

		//---------------------------------------------------------------------
		// 準備完了後に、初期化に移行
		//---------------------------------------------------------------------
		ChangePhase( ePhase.INIT );
	}

	//=========================================================================
	//
	// フェーズ初期化
	//
	//=========================================================================
	private void phaseInit()
	{
		//---------------------------------------------------------------------
		// プロセス初期化
		//---------------------------------------------------------------------
		if ( !m_InitProcess )
		{
			// 初期化フラグTRUE
			m_InitProcess		= true;
		}
		//---------------------------------------------------------------------
		// プロセス実行
		//---------------------------------------------------------------------
		else
		{
			// メニュー通信完了
			MonoSingleton<IconMan>.instance.Reset( IconMan.eKind.COMMUNICATION );

			// 項目選択描画
			SetDrawWaitEffect( eProcess.SELECT_ITEM , true );

			// 初期表示の描画をクリア
			ClearDrawInputWrestlerName();
			// This branch runs on the second INIT frame; the first only sets m_InitProcess. It
			// removes the communication icon, queues the item screen through SetDrawWaitEffect,
			// which flags nothing while m_Process is NULL, and hides every overlay, since all
			// sprites were created active.
			ClearDrawInputWrestlerType();
			ClearDrawInputMyWrestler();
			ClearDrawSelectModelChange();
			ClearDrawInputModelChange();
			ClearDrawInputUserID();
			ClearDrawInputChangeID();
			ClearDrawGuideModelChange();

			// ボタン
			m_Button[( int)eButton.MESSAGE_CLOSE].SetVisible(false);
			m_Button[( int)eButton.MESSAGE_NO].SetVisible(false);
			m_Button[( int)eButton.MESSAGE_YES].SetVisible(false);

			// チュートリアルが進行可能ならば
			if( m_TutorialMan == null || !m_TutorialMan.IsReady() )
			{
				// Without a ready tutorial the screen fades in to plain selection. Otherwise it
				// fades in to TUTORIAL, and the queued WAIT_EFFECT stays pending until the
				// tutorial hands control to SELECT, because phaseSelect does not run in between.
				ChangePhase( ePhase.FADE_IN , ePhase.SELECT );
			}
			else
			{
				ChangePhase( ePhase.FADE_IN , ePhase.TUTORIAL );
			}
		}
	}

	//=========================================================================
	//
	// フェーズ選択
	//
	//=========================================================================
	private void phaseSelect()
	{
		// 入力許可
		m_InputEnable = true;

		//---------------------------------------------------------------------
		// プロセス処理分岐
		//---------------------------------------------------------------------
		switch ( m_Process )
		{
			//-----------------------------------------------------------------
			// 演出待ち
			//-----------------------------------------------------------------
			case eProcess.WAIT_EFFECT:

				// Input is re-enabled at the top of every SELECT frame before the process runs;
				// handlers clear it to block later checks within the same frame.
				UpdateWaitEffect();
				break;

			//-----------------------------------------------------------------
			// 項目選択
			//-----------------------------------------------------------------
			case eProcess.SELECT_ITEM:

				// Reached only after the 0.2 second wait ends, so the item buttons cannot react
				// while a transition is playing.
				UpdateSelectItem();
				break;

			//-----------------------------------------------------------------
			// 選手名入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_WRESTLER_NAME:

				// The keyboard was opened by the handler that left the item screen; this process
				// only waits for it to finish.
				UpdateInputWrestlerName();
				break;

			//-----------------------------------------------------------------
			// ファイトスタイル入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_WRESTLER_TYPE:

				UpdateInputWrestlerType();
				break;

			//-----------------------------------------------------------------
			// 選手画像入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_MY_WRESTLER:

				UpdateInputMyWrestler();
				break;

			//-----------------------------------------------------------------
			// モデルチェンジ選択
			//-----------------------------------------------------------------
			case eProcess.SELECT_MODEL_CHANGE:

				UpdateSelectModelChange();
				break;

			//-----------------------------------------------------------------
			// モデルチェンジ入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_MODEL_CHANGE:

				UpdateInputModelChange();
				break;

			//-----------------------------------------------------------------
			// ユーザーID入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_USER_ID:

				UpdateInputUserID();
				break;

			//-----------------------------------------------------------------
			// 引き継ぎコード入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_CHANGE_ID:

				UpdateInputChangeID();
				break;

			//-----------------------------------------------------------------
			// 説明
			//-----------------------------------------------------------------
			case eProcess.GUIDE_MODEL_CHANGE:

				UpdateGuideModelChange();
				break;
		}
	}

	//=========================================================================
	//
	// フェーズメッセージ処理
	//
	//=========================================================================
	private void phaseMessage()
	{
		// Entry frame: chooses the text and button layout for m_Message, places the text and opens
		// the window. Later frames wait for a button while the window is open, then for it to
		// finish closing before routing.
		if ( !m_InitPhase )
		{
			// 説明文
			string[]	 versionText	= new string[]
			{
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WM_MESSAGE_NAME_SIZE_AREA_2_TO_11 ) ,			// 説明文(2～11文字で命名してください)
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WM_MESSAGE_NAME_CONFIRM_DECIDE ) ,				// 説明文(選手名の作成を決定します)
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WM_MESSAGE_NAME_CONFIRM_MODEL_CHANGE ) ,		// 説明文(モデルチェンジ情報を上書き保存します)
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WM_MESSAGE_NAME_FAILED_MODEL_CHANGE ) ,			// 説明文(モデルチェンジ情報の取得に失敗しました)
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WO_MESSAGE_DELETE_DISABLE_CHAR ) ,				// 説明文(使用出来ない文字を削除しました)
			};

			// ボタンのタイプ
			eButtonType[]	versionButtonType	= new eButtonType[]
			{
				eButtonType.CLOSE,			// 閉じる
				eButtonType.YES_NO,			// はい/いいえ
				eButtonType.YES_NO,			// はい/いいえ
				eButtonType.CLOSE,			// 閉じる
				eButtonType.NON,			// ボタンなし
			};

			// ボタンのタイプ
			m_MessageButtonType		= versionButtonType[( int)m_Message];

			// テキストセット
			m_Text[( int)eText.MESSAGE].SetText( versionText[( int)m_Message] );
			// Anchor and visibility are set again on each open, because the text is hidden when a
			// message closes.
			m_Text[( int)eText.MESSAGE].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[( int)eText.MESSAGE].SetVisible( true );

			if ( m_MessageButtonType == eButtonType.NON )
			{
				// Text with no buttons sits at y 320, the window's centre; with buttons it moves
				// up to 300.
				m_Text[( int)eText.MESSAGE].SetPosition( new Vector2( 480 , 320 ) );
			}
			else
			{
				m_Text[( int)eText.MESSAGE].SetPosition( new Vector2( 480 , 300 ) );
			}

			// ボタン無し
			if ( m_MessageButtonType == eButtonType.NON )
			{
				// ボタン
				m_Button[( int)eButton.MESSAGE_CLOSE].SetVisible( false );
				m_Button[( int)eButton.MESSAGE_NO].SetVisible( false );
				m_Button[( int)eButton.MESSAGE_YES].SetVisible( false );
			}
			// ボタン閉じる
			else if ( m_MessageButtonType == eButtonType.CLOSE )
			{
				// ボタン
				m_Button[( int)eButton.MESSAGE_CLOSE].SetVisible( true );
				m_Button[( int)eButton.MESSAGE_NO].SetVisible( false );
				m_Button[( int)eButton.MESSAGE_YES].SetVisible( false );
			}
			// ボタンYES・NO
			else if ( m_MessageButtonType == eButtonType.YES_NO )
			{
				// ボタン
				m_Button[( int)eButton.MESSAGE_CLOSE].SetVisible( false );
				m_Button[( int)eButton.MESSAGE_NO].SetVisible( true );
				m_Button[( int)eButton.MESSAGE_YES].SetVisible( true );
			}

			// OPEN開始
			m_WindowMessage.Open(string.Empty , true);

			// Marks the entry work done so the next frame starts polling the window state.
			m_InitPhase		= true;
		}
		//-----------------------------------------------------------------
		// 処理中
		//-----------------------------------------------------------------
		else
		{
			//-----------------------------------------------------------------
			// OPEN中(アニメーション等)
			//-----------------------------------------------------------------
			if ( m_WindowMessage.IsOpen() == true )
			{
				// ボタン無し
				if ( m_MessageButtonType == eButtonType.NON )
				{
					// ボタンを押した・・・つもり
					if ( Input.GetMouseButtonDown( 0 ) )
					{
						// For a button-less message, any press of mouse button 0 closes the
						// window.
						m_WindowMessage.Close(true);

						
						// SEの再生
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					}
				}
				// ボタンあり
				else
				{
					// 閉じるボタンを押した
					if ( m_Button[( int)eButton.MESSAGE_CLOSE].IsButton() == true )
					{
						m_WindowMessage.Close(true);
						

						// SEの再生
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					}
					// いいえボタンを押した
					else if ( m_Button[( int)eButton.MESSAGE_NO].IsButton() == true )
					{
						// NO clears m_MessageYes and CLOSE leaves it unchanged; only CONFIRM_MAKE
						// and CONFIRM_CHANGE read it, and both show YES_NO.
						m_MessageYes = false;
						m_WindowMessage.Close(true);

						// SEの再生
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					}
					// はいボタンを押した
					else if ( m_Button[( int)eButton.MESSAGE_YES].IsButton() == true )
					{
						// YESを押した
						m_MessageYes = true;
						m_WindowMessage.Close(true);

						// SEの再生
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					}
				}
			}
			//-----------------------------------------------------------------
			// CLOSE中
			//-----------------------------------------------------------------
			else if ( m_WindowMessage.IsClose() == true )
			{
				// ボタンを消す
				m_Text[( int)eText.MESSAGE].SetVisible( false );
				// Once closed, the text and buttons are hidden and the next phase is chosen from
				// m_Message: INPUT_NAME and FAILED_CHANGE go back to SELECT, the confirms follow
				// the answer, and DISABLE_CHAR goes to the follow-up phase stored when the message
				// was opened.
				m_Button[( int)eButton.MESSAGE_CLOSE].SetVisible( false );
				m_Button[( int)eButton.MESSAGE_NO].SetVisible( false );
				m_Button[( int)eButton.MESSAGE_YES].SetVisible( false );

				// 文字名入力
				if ( m_Message == eMessage.INPUT_NAME )
				{
					// The current process is unchanged, so selection resumes where it was, the
					// item screen in this case.
					ChangePhase( ePhase.SELECT , ePhase.NULL );
				}
				// 作成確認
				else if ( m_Message == eMessage.CONFIRM_MAKE )
				{
					// YESを押した
					if ( m_MessageYes )
					{
						// 成功
						ChangePhase( ePhase.COMMUNICATION_INITIALIZE_USER_DATA , ePhase.NULL );
					}
					// NOを押した
					else
					{
						// 戻る
						ChangePhase( ePhase.SELECT , ePhase.NULL );
					}
				}
				// 確認
				else if ( m_Message == eMessage.CONFIRM_CHANGE )
				{
					// YESを押した
					if ( m_MessageYes )
					{
						// YES starts the transfer request; NO returns to SELECT with the ID window
						// still the current process.
						ChangePhase( ePhase.COMMUNICATION_MODEL_CHANGE , ePhase.NULL );
					}
					// NOを押した
					else
					{
						// 戻る
						ChangePhase( ePhase.SELECT , ePhase.NULL );
					}
				}
				// 失敗
				else if ( m_Message == eMessage.FAILED_CHANGE )
				{
					// Back to SELECT; the ID window is still the current process, so the player
					// can correct the codes.
					ChangePhase( ePhase.SELECT , ePhase.NULL );
				}
				// 使用出来ない文字があった場合
				else if ( m_Message == eMessage.DISABLE_CHAR )
				{
					// 次の処理へ
					ChangePhase( m_NextPhase , ePhase.NULL );
				}
			}
		}
	}
	
	//=========================================================================
	//
	// フェーズ通信(初期化)
	//
	//=========================================================================
	private void phaseCommunicationInitializeUserData()
	{
		//---------------------------------------------------------------------
		// フェーズ初期化
		//---------------------------------------------------------------------
		if ( !m_InitPhase )
		{
			// フェーズ開始時の初期処理を記述----------
			
			// NetBodyを送る
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0202 , new string[]{ MonoSingleton<UserData>.instance.GetNetBodyJson() } );

			// 初期化
			m_InitPhase	= true;

			// ----------
		}
		//---------------------------------------------------------------------
		// フェーズ処理
		//---------------------------------------------------------------------
		else
		{
			// フェーズ処理を記述----------

			// 通信が終了したか
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() )
			{
				// 成功したか
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() )
				{
					//---------------
					// 通信の成功時
					//---------------

					// レスラー情報を保存する
					Debug.Log( "初期レスラーデータ作成 : my wrestler[" + m_MyWrestler + "] type[" + m_WrestlerType + "] name[" + m_WrestlerName + "] user data: shape[" + MonoSingleton<UserData>.instance.ShapeName + "] muscle[" + MonoSingleton<UserData>.instance.MuscleCategory + "] user name[" + MonoSingleton<UserData>.instance.NickName + "]" );

					// 初期化
					InitEdit( m_MyWrestler );
					// InitEdit writes the chosen body's parts and InitSkill the style's skills and
					// decks into UserData. The request that just succeeded was sent before these
					// writes, so they reach the server only in the later ID0202 request of
					// COMMUNICATION_SAVE_USER_DATA.
					InitSkill( m_WrestlerType );

					// スキルセットと、必殺技振る数の文字列生成
					MonoSingleton<UserData>.instance.CreateSkillSetText();
					// The three text forms are built from the skill data InitSkill has just
					// written.
					MonoSingleton<UserData>.instance.CreateRetryBossText();
					MonoSingleton<UserData>.instance.CreateExtraFightText();

					// Continues the chain; the skill phases decide for themselves whether there is
					// a skill to add.
					ChangePhase( ePhase.COMMUNICATION_ADD_USER_SKILL_DATA , ePhase.NULL );
				}
				// 失敗したか
				else
				{
					//---------------
					// 通信の失敗時
					//---------------
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.WRESTLER_MAKING_CREATE , null ) )
					{
						// When ErrorWait with the creation menu ID returns true, the player goes
						// back to selection; the typed name, style and body are kept in their
						// fields.
						ChangePhase( ePhase.SELECT , ePhase.NULL );
					}
				}
			}

			// ----------
		}
	}

	//=========================================================================
	//
	// フェーズ通信(初期化)
	//
	//=========================================================================
	private void phaseCommunicationAddUserSkillData()
	{
		//---------------------------------------------------------------------
		// フェーズ初期化
		//---------------------------------------------------------------------
		if ( !m_InitPhase )
		{
			// フェーズ開始時の初期処理を記述----------

			// 追加するスキルがある場合
			Debug.Log( "Add user skill : add skill[" + m_AddHaveSkillID + "]" );
			// InitSkill sets m_AddHaveSkillID only for styles 0 to 3; any other style leaves it at
			// 0, and this phase then jumps straight to saving.
			if ( m_AddHaveSkillID <= 0 )
			{
				// 所有技リストを更新する
				ChangePhase( ePhase.COMMUNICATION_SAVE_USER_DATA , ePhase.NULL );
				// The early return leaves m_InitPhase false; that is the state ChangePhase has
				// already set for the saving phase.
				return;
			}
			
			// 新規作成リクエスト
			string[] data	= { m_AddHaveSkillID.ToString() };
			// The skill ID is sent as its decimal string, for example "27" for style 0.
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1205 , data);

			// 初期化
			m_InitPhase	= true;

			// ----------
		}
		//---------------------------------------------------------------------
		// フェーズ処理
		//---------------------------------------------------------------------
		else
		{
			// フェーズ処理を記述----------

			// 通信が終了したか
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() )
			{
				// 成功したか
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() )
				{
					//---------------
					// 通信の成功時
					//---------------

					// 新しい所有技の設置
					ChangePhase( ePhase.COMMUNICATION_SELECT_NEW_SKILL , ePhase.NULL );
				}
				// 失敗したか
				else
				{
					//---------------
					// 通信の失敗時
					//---------------
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait() )
					{
						// もう一度送信
						string[] data = { m_AddHaveSkillID.ToString() };
						// Each time ErrorWait returns true, the same request with the same skill
						// ID is sent again; this phase leaves only on success.
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1205 , data );
					}
				}
			}

			// ----------
		}
	}

	//=========================================================================
	//
	// フェーズ通信(選択した技を選択済みにする)
	//
	//=========================================================================
	private void phaseCommunicationSelectNewSkill()
	{
		//---------------------------------------------------------------------
		// フェーズ初期化
		//---------------------------------------------------------------------
		if (!m_InitPhase) {
			// フェーズ開始時の初期処理を記述----------

			// 追加するスキルがある場合
			Debug.Log("Unset new user skill : select skill[" + m_AddHaveSkillID + "]");

			// スキルの追加がない場合
			if (m_AddHaveSkillID <= 0) {
				// データ更新
				ChangePhase(ePhase.COMMUNICATION_SAVE_USER_DATA, ePhase.NULL);
				// No skill to mark, so the chain goes on to saving user data.
				return;
			}

			// 新規作成リクエスト
			string[] data = { "Technic", m_AddHaveSkillID.ToString() };
			// Sends the category string and the skill ID, for example "Technic" and "27" for style
			// 0.
			MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0405, data);
			// 初期化
			m_InitPhase = true;

			// ----------
		} else {
			// フェーズ処理を記述----------

			// 通信が終了したか
			if (MonoSingleton<NetworkUtility>.instance.IsEnd()) {
				// 成功したか
				if (MonoSingleton<NetworkUtility>.instance.IsSuccess()) {
					//---------------
					// 通信の成功時
					//---------------

					// データ更新
					ChangePhase(ePhase.COMMUNICATION_SAVE_USER_DATA, ePhase.NULL);
				}
				// 失敗したか
				else {
					//---------------
					// 通信の失敗時
					//---------------
					if (MonoSingleton<NetworkUtility>.instance.ErrorWait()) {
						// もう一度送信
						string[] data = { "Technic", m_AddHaveSkillID.ToString() };
						// Resent with the same two values each time ErrorWait returns true.
						MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0405, data);
					}
				}
			}

			// ----------
		}
	}

	//=========================================================================
	//
	// フェーズ通信(初期化)
	//
	//=========================================================================
	private void phaseCommunicationSaveUserData()
	{
		//---------------------------------------------------------------------
		// フェーズ初期化
		//---------------------------------------------------------------------
		if ( !m_InitPhase )
		{
			// フェーズ開始時の初期処理を記述----------

			// ４）ユーザー更新リクエスト
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0202 , new string[]{ MonoSingleton<UserData>.instance.GetNetBodyJson() } );

			// 初期化
			m_InitPhase	= true;

			// ----------
		}
		//---------------------------------------------------------------------
		// フェーズ処理
		//---------------------------------------------------------------------
		else
		{
			// フェーズ処理を記述----------

			// 通信が終了したか
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() )
			{
				// 成功したか
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() )
				{
					//---------------
					// 通信の成功時
					//---------------
					ChangePhase( ePhase.COMMUNICATION_UPDATE_WRESTLER_DATA , ePhase.NULL );
				}
				// 失敗したか
				else
				{
					//---------------
					// 通信の失敗時
					//---------------
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.WRESTLER_MAKING_CREATE , null ) )
					{
						// Back to selection after the creation error has been handled; the parts
						// upload is not attempted.
						ChangePhase( ePhase.SELECT , ePhase.NULL );
					}
				}
			}

			// ----------
		}
	}

	//=========================================================================
	//
	// フェーズ通信(储存レスラー)
	//
	//=========================================================================
	private void phaseCommunicationUpdateWrestlerData()
	{
		//---------------------------------------------------------------------
		// フェーズ初期化
		//---------------------------------------------------------------------
		if ( !m_InitPhase )
		{
			// フェーズ開始時の初期処理を記述----------

			// レスラー情報を保存する
			Debug.Log( "Com Update : my wrestler[" + m_MyWrestler + "] type[" + m_WrestlerType + "] name[" + m_WrestlerName + "] user data: shape[" + MonoSingleton<UserData>.instance.ShapeName + "] muscle[" + MonoSingleton<UserData>.instance.MuscleCategory + "] user name[" + MonoSingleton<UserData>.instance.NickName + "]" );

			// リクエスト
			string editPartsData = m_PlayerController[m_MyWrestler].GetEditPartsSaveData();
			// Parts save data comes from the controller at m_MyWrestler, the one model shown; on
			// success the scene fades out to NEXT_LEVEL.
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0302 , new string[]{ editPartsData } );

			// 初期化
			m_InitPhase = true;

			// ----------
		}
		//---------------------------------------------------------------------
		// フェーズ処理
		//---------------------------------------------------------------------
		else
		{
			// フェーズ処理を記述----------

			// 通信が終了したか
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() )
			{
				// 成功したか
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() )
				{

					//---------------
					// 通信の成功時
					//---------------
					ChangePhase( ePhase.FADE_OUT , ePhase.NEXT_LEVEL );
				}
				// 失敗したか
				else
				{
					//---------------
					// 通信の失敗時
					//---------------
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait() )
					{
						// もう一度送信
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0302 , new string[]{ m_PlayerController[m_MyWrestler].GetEditPartsSaveData() } );
					}
				}
			}

			// ----------
		}
	}

	//=========================================================================
	//
	// フェーズ通信（モデルチェンジ）
	//
	//=========================================================================
	private void phaseCommunicationModelChange()
	{
		//---------------------------------------------------------------------
		// フェーズ初期化
		//---------------------------------------------------------------------
		if ( !m_InitPhase )
		{
			// Logs only the typed user ID before sending the transfer request.
			Debug.Log( "Model change : user[" + m_UserID + "]" );

			//-----------------------------------------------------------------
			// 通信
			//-----------------------------------------------------------------
			string os						= SystemInfo.operatingSystem;
			// The OS description and version go out after the transfer code and user ID, in that
			// order.
			string osVer					= System.Environment.OSVersion.Version.ToString();

			// Request arguments are transfer code, user ID, OS description and OS version.
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0103 , new string []{ m_ChangeID , m_UserID , os , osVer} );

			// 初期化
			m_InitPhase	= true;

			// ----------
		}
		//---------------------------------------------------------------------
		// フェーズ処理
		//---------------------------------------------------------------------
		else
		{
			// フェーズ処理を記述----------

			// 通信が終了したか
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() )
			{
				// 成功したか
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() )
				{
					//---------------
					// 通信の成功時
					//---------------
					JsonData gJson			= JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );

					// メッセージあり
					if ( MenuCommon.IsJsonDataContainsKey( gJson , "msg" ) )
					{
						// 引き継ぎ失敗
						m_Message			= eMessage.FAILED_CHANGE;
						// A response holding a msg key counts as a refused transfer even though
						// the request itself succeeded; the player sees FAILED_CHANGE and returns
						// to selection.
						ChangePhase( ePhase.MESSAGE , ePhase.NULL );
					}
					else
					{
						// The username and password fields under User are read by casting each
						// JsonData to string.
						string newUserId	= ( string )gJson["User"]["username"];
						string newPassword	= ( string )gJson["User"]["password"];

						// The returned account replaces the stored user ID and password in
						// UserData.
						MonoSingleton<UserData>.instance.UserId			= newUserId;
						MonoSingleton<UserData>.instance.Password		= newPassword;

						// マニュアル移動・レベル1挑戦・基礎体力【疲労】・基礎体力【負傷・欠場】
						// レベルアップを促す・NJPW挑戦・負けた仲間レスラー・苦戦・おまけ・NJPW道場へ行けない・エキストラバトルした
						// チュートリアル・タッグマッチルール・タッグマッチ
						MonoSingleton<UserData>.instance.Tutorial                 = true;
						// Every listed tutorial flag is set true, TutorialStep to 4 and InitStep
						// to 2, the same value phaseNextLevel writes, and UserData is saved
						// locally before the account's data is reloaded.
						MonoSingleton<UserData>.instance.TutorialStep             = 4;
						MonoSingleton<UserData>.instance.TutorialBattle           = true;
						MonoSingleton<UserData>.instance.TutorialNoSpirit         = true;
						MonoSingleton<UserData>.instance.TutorialNormalCondition  = true;
						MonoSingleton<UserData>.instance.TutorialInjury           = true;
						MonoSingleton<UserData>.instance.TutorialInjury2          = true;
						MonoSingleton<UserData>.instance.TutorialLevelUp2         = true;
						MonoSingleton<UserData>.instance.TutorialLoseDrariren         = true;
						MonoSingleton<UserData>.instance.TutorialFirstEdit        = true;
						
						MonoSingleton<UserData>.instance.TutorialStartDrarirenLv1     = true;
						MonoSingleton<UserData>.instance.TutorialStartDrarirenAttack400 = true;
						MonoSingleton<UserData>.instance.TutorialLose3Stage1      = true;
						MonoSingleton<UserData>.instance.TutorialLose5Stage1Drariren  = true;
						
						MonoSingleton<UserData>.instance.TutorialStage9FirstSelect          = true;
						MonoSingleton<UserData>.instance.TutorialFirstTagMain               = true;
						MonoSingleton<UserData>.instance.TutorialFirstTagBattle             = true;

						// レスラー初期化
						MonoSingleton<UserData>.instance.InitStep = 2;

						// Saved before the reload requests, so these values are stored locally
						// even if a later request keeps failing.
						MonoSingleton<UserData>.instance.Save();

						// チュートリアルEND
						ChangePhase( ePhase.COMMUNICATION_LOAD_USER_DATA , ePhase.NULL );
					}
				}
				// 失敗したか
				else
				{
					//---------------
					// 通信の失敗時
					//---------------

					// エラーリトライ処理を入れるかどうか
					m_NetworkError	= true;

					// 通信終了だった場合
					if ( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.WRESTLER_MAKING_CHANGE ) )
					{
						// リクエストを行う
						ChangePhase( ePhase.SELECT , ePhase.NULL );
						// The error flag is cleared only once ErrorWait gives up and selection
						// resumes.
						m_NetworkError	= false;
					}
				}
			}

			// ----------
		}
	}

	//=========================================================================
	//
	// データ取得
	//
	//=========================================================================
	private void phaseCommunicationLoadUserData()
	{
		//-----------------------------------------------------------------
		// フェーズ初期化
		//-----------------------------------------------------------------
		if ( !m_InitPhase )
		{
			// ---- フェーズ開始時の初期処理を記述 ---- //	

			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0201 );

			// 初期化
			m_InitPhase	= true;

			// -------- //

		}
		//-----------------------------------------------------------------
		// フェーズ処理
		//-----------------------------------------------------------------
		else
		{
			// ---- フェーズ処理を記述 ---- //

			// ロード処理が終了したか
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() )
			{
				// 成功したか
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() )
				{
					//---------------
					// 通信の成功時
					//---------------
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// ユーザー情報を設定する
					MonoSingleton<UserData>.instance.SetNetBody( MonoSingleton<NetworkUtility>.instance.GetData() );

					// チュートリアルフラグ解析
					TutorialMan.AnalyzeTutorialFlag();

					// スキルセットと、レトライ文字列を解析
					MonoSingleton<UserData>.instance.AnalyzeSkillSetText();
					// The user body is applied first, then tutorial flags and the stored texts are
					// parsed from it, in this order, before the wrestler request.
					MonoSingleton<UserData>.instance.AnalyzeRetryBossText();
					MonoSingleton<UserData>.instance.AnalyzeExtraFightText();

					// Continues to the wrestler data request; a failure here resends ID0201 each
					// time ErrorWait returns true.
					ChangePhase( ePhase.COMMUNICATION_LOAD_WRESTLER , ePhase.NULL );
				}
				// 失敗したか
				else
				{
					//---------------
					// 通信の失敗時
					//---------------
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait() )
					{
						// リクエストを行う
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0201 );
					}
				}
			}

			// -------- //
		}
	}

	//=========================================================================
	//
	// フェーズレスラーデータ返却
	//
	//=========================================================================
	private void phaseCommunicationLoadWrestler()
	{
		//-----------------------------------------------------------------
		// フェーズ初期化
		//-----------------------------------------------------------------
		if ( !m_InitPhase )
		{
			// ---- フェーズ開始時の初期処理を記述 ---- //	

			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0301 );

			// 初期化
			m_InitPhase	= true;

			// -------- //

		}
		//-----------------------------------------------------------------
		// フェーズ処理
		//-----------------------------------------------------------------
		else
		{
			// ---- フェーズ処理を記述 ---- //

			// ロード処理が終了したか
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() )
			{
				// 成功したか
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() )
				{
					// データのセット
					string wrestlerData = MonoSingleton<NetworkUtility>.instance.GetData();

					//---------------
					// 通信の成功時
					//---------------
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// The response sets the part IDs, then the icon IDs are derived by
					// SetEditPartsIconId.
					MonoSingleton<UserData>.instance.SetEditPartsId( wrestlerData );
					MonoSingleton<UserData>.instance.SetEditPartsIconId();

					// Builds three debug lines: 17 part IDs, their 17 colours and 16 icon IDs,
					// counts that match the table widths used in InitEdit.
					string editParts	= "parts[";
					string editColor	= "color[";
					string editIcon		= "icon[";
					// Indices 0 to 16 are cast to eEditPartsType, and 0 to 15 to
					// eEditPartsCategory in the next loop.
					for( int i = 0 ; i < 17 ; i++ )
					{
						int temp		= MonoSingleton<UserData>.instance.GetEditPartsId( ( BattleConst.eEditPartsType )i );
						editParts		+= temp + ", ";

						temp			= MonoSingleton<UserData>.instance.GetEditPartsIdColor( ( BattleConst.eEditPartsType )i );
						editColor		+= temp + ", ";
					}
					editParts			+= "]";
					editColor			+= "]";

					for( int i = 0 ; i < 16 ; i++ )
					{
						int temp		= MonoSingleton<UserData>.instance.GetEditPartsIconId( ( BattleConst.eEditPartsCategory )i );
						editIcon		+= temp + ", ";
					}
					editIcon			+= "]";

					Debug.Log( editParts );
					Debug.Log( editColor );
					Debug.Log( editIcon );

					// Tag data is next; the tag phase itself decides whether a request is needed.
					ChangePhase( ePhase.COMMUNICATION_LOAD_USER_TAG_DATA , ePhase.NULL);
				}
				// 失敗したか
				else
				{
					//---------------
					// 通信の失敗時
					//---------------
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait() )
					{
						// リクエストを行う
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0301 );
					}
				}
			}

			// -------- //
		}
	}

	//=========================================================================
	//
	// データ取得(タグ情報)
	//
	//=========================================================================
	private void phaseCommunicationLoadUserTagData()
	{
		//-----------------------------------------------------------------
		// フェーズ初期化
		//-----------------------------------------------------------------
		if ( !m_InitPhase )
		{
			// ---- フェーズ開始時の初期処理を記述 ---- //
			if ( !MonoSingleton<UserData>.instance.IsRegistTag )
			{
				// Accounts without a registered tag skip the tag request and leave straight away.
				ChangePhase(ePhase.FADE_OUT, ePhase.NEXT_LEVEL);
				return;
			}

			// Only for accounts with a registered tag; the response is applied with SetNetTagBody
			// and then parsed for tag skills.
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1502 );

			// 初期化
			m_InitPhase	= true;

			// -------- //

		}
		//-----------------------------------------------------------------
		// フェーズ処理
		//-----------------------------------------------------------------
		else
		{
			// ---- フェーズ処理を記述 ---- //

			// ロード処理が終了したか
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() )
			{
				// 成功したか
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() )
				{
					//---------------
					// 通信の成功時
					//---------------
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// ユーザータグ情報を設定する
					MonoSingleton<UserData>.instance.SetNetTagBody( MonoSingleton<NetworkUtility>.instance.GetData() );

					// タグスキルセット文字列を解析
					MonoSingleton<UserData>.instance.AnalyzeTagSkillSetText();

					// Both the skip path and this success path end in the same fade out to
					// NEXT_LEVEL.
					ChangePhase(ePhase.FADE_OUT , ePhase.NEXT_LEVEL);
				}
				// 失敗したか
				else
				{
					//---------------
					// 通信の失敗時
					//---------------
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait() )
					{
						// リクエストを行う
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1502 );
					}
				}
			}

			// -------- //
		}
	}

	//=========================================================================
	//
	// チュートリアル
	//
	//=========================================================================
	private void phaseTutorial()
	{
		//-----------------------------------------------------------------
		// フェーズ初期化
		//-----------------------------------------------------------------
		if ( !m_InitPhase )
		{
			// ---- フェーズ開始時の初期処理を記述 ---- //

			// プレイ
			m_TutorialMan.Play();
			// While the tutorial runs its arrow sprites sit on the BACK layer; they go back to
			// SCREEN_FADE when it finishes.
			MonoSingleton<TutorialDialog>.instance.SetSpriteArrowLayer( GameSpriteMan.eLayer.BACK );

			// 初期化
			m_InitPhase	= true;

			// -------- //

		}
		//-----------------------------------------------------------------
		// フェーズ処理
		//-----------------------------------------------------------------
		else
		{
			// ---- フェーズ処理を記述 ---- //

			m_InputEnable			= true;
			
			// 進行していたら
			if ( m_TutorialMan.IsAdvance() )
			{
				// Each advance of the tutorial resets the step counter, so the next pausing step
				// starts waiting for its own tap.
				m_TutorialCount		= 0;
			}

			// 終了したら
			if ( m_TutorialMan.IsFinish() )
			{
				// Once finished, selection resumes, and UpdateWaitEffect's check no longer sends
				// control back here.
				ChangePhase( ePhase.SELECT , ePhase.NULL );
				MonoSingleton<TutorialDialog>.instance.SetSpriteArrowLayer(GameSpriteMan.eLayer.SCREEN_FADE);
				// Set again after ChangePhase cleared it; phaseSelect does not read this flag.
				m_InitPhase			= true;
			}
			// 一時停止している場合
			else if ( m_TutorialMan.IsPause() )
			{
				// 最後に出力されたもの
				int index	= m_TutorialMan.GetLastAppearMessage();

				// 選手名入力か
				if ( index == 3 )
				{
					// onButtonとかでえらんだら
					if ( m_TutorialCount == 0 )
					{
						// When the last message was 3, a count of 0 waits for a tap on
						// ENTRY_FIELD_01. The MODEL_CHANGE button stays live and opens the ID
						// window without changing the count, and a held button blocks the field
						// tap for this frame.
						for( int i = ( int)eButton.MODEL_CHANGE ; i <= ( int)eButton.MODEL_CHANGE ; i++ )
						{
							if ( m_InputEnable )
							{
								// ボタン処理
								if( m_Button[i].IsButton() )
								{
									m_InputEnable				= false;
						
									// 演出設定
									m_ProcessPlayAnimeStart		= true;
									m_ProcessPlayAnimeEnd		= false;
									m_ProcessClearDraw			= false;
						
									// 演出描画設定
									SetDrawWaitEffect( eProcess.INPUT_MODEL_CHANGE, true );

									// 次の処理へ
									ChangePhase( ePhase.SELECT, ePhase.NULL );
									MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
									return;
								}
								// ボタン押した処理
								else if( m_Button[i].IsDown() )
								{
									m_InputEnable				= false;
									break;
								}
							}
						}

						// 画像無し画像の選択
						if ( m_InputEnable && Input.GetMouseButtonDown( 0 ) )
						{
							// Unity's mouse y starts at the bottom; it is flipped so 0 is the top
							// edge before being passed to IsInside.
							Vector3 mousePos	= new Vector3( Input.mousePosition.x , Screen.height - Input.mousePosition.y , 0.0f );

							if (m_Sprite[( int )eSprite.ENTRY_FIELD_01].IsInside(mousePos.x, mousePos.y))
							{
								m_InputEnable				= false;
								// The keyboard is opened here because the item handler is bypassed
								// while the tutorial phase runs.
								m_Keyboard					= null;

								// 演出設定
								m_ProcessPlayAnimeStart		= true;
								m_ProcessPlayAnimeEnd		= false;
								m_ProcessClearDraw			= false;
						
								// 演出描画設定
								SetDrawWaitEffect( eProcess.INPUT_WRESTLER_NAME, true );

								// 次の処理へ
								ChangePhase( ePhase.SELECT, ePhase.NULL );

								// キーボード表示
								m_Keyboard = TouchScreenKeyboard.Open( m_WrestlerName , TouchScreenKeyboardType.Default, false , false , false);

								// タップ音
								MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
								// Count 1 and a return to SELECT; once the player is back on the
								// item screen, UpdateWaitEffect returns control here to check the
								// result.
								m_TutorialCount				= 1;
								return;
							}
						}
					}
					else if ( m_TutorialCount == 1 )
					{
						// 入力はあったら
						if ( m_WrestlerName.Length < 1 )
						{
							// Back from the name field with an empty name, the step waits for the
							// tap again; with a name of any length it asks the tutorial to move
							// on.
							m_TutorialCount		= 0;
						}
						else
						{
							// 次進める
							m_TutorialMan.RequestOutputAdvance();
							// Count 2 stops further requests until the tutorial reports the
							// advance and the counter is reset.
							m_TutorialCount		= 2;
						}
					}
				}
				// レスラータイプ入力
				if ( index == 12 )
				{
					// onButtonとかでえらばれたら
					if ( m_TutorialCount == 0 )
					{
						// Same pattern for last message 12 on ENTRY_FIELD_02, with no keyboard.
						for( int i = ( int)eButton.MODEL_CHANGE ; i <= ( int)eButton.MODEL_CHANGE ; i++ )
						{
							if ( m_InputEnable )
							{
								// ボタン処理
								if( m_Button[i].IsButton() )
								{
									m_InputEnable				= false;
						
									// 演出設定
									m_ProcessPlayAnimeStart		= true;
									m_ProcessPlayAnimeEnd		= false;
									m_ProcessClearDraw			= false;
						
									// 演出描画設定
									SetDrawWaitEffect( eProcess.INPUT_MODEL_CHANGE, true );

									// 次の処理へ
									ChangePhase( ePhase.SELECT, ePhase.NULL );
									MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
									return;
								}
								// ボタン押した処理
								else if( m_Button[i].IsDown() )
								{
									m_InputEnable				= false;
									break;
								}
							}
						}

						// 画像無し画像の選択
						if ( m_InputEnable && Input.GetMouseButtonDown( 0 ) )
						{
							Vector3 mousePos	= new Vector3( Input.mousePosition.x , Screen.height - Input.mousePosition.y , 0.0f );

							// A tap on the style field opens the style window and hands control to
							// SELECT with count 1.
							if (m_Sprite[( int )eSprite.ENTRY_FIELD_02].IsInside(mousePos.x, mousePos.y))
							{
								m_InputEnable				= false;
								m_Keyboard					= null;

								// 演出設定
								m_ProcessPlayAnimeStart		= true;
								m_ProcessPlayAnimeEnd		= false;
								m_ProcessClearDraw			= false;
						
								// 演出描画設定
								SetDrawWaitEffect( eProcess.INPUT_WRESTLER_TYPE, true );

								// 次の処理へ
								ChangePhase( ePhase.SELECT, ePhase.NULL );

								// タップ音
								MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
								// Back here with count 1, the step advances whatever style was
								// chosen, even if the window was cancelled.
								m_TutorialCount				= 1;
								return;
							}
						}
					}
					else if ( m_TutorialCount == 1 )
					{
						// 次進める
						m_TutorialMan.RequestOutputAdvance();
						// Advance is requested on the first frame back after the style window
						// closes.
						m_TutorialCount		= 2;
					}
				}
				// 画像入力
				if ( index == 14 )
				{
					// onButtonとかでえらばれたら
					if ( m_TutorialCount == 0 )
					{
						// Same pattern for last message 14 on ENTRY_FIELD_03, the body field.
						for( int i = ( int)eButton.MODEL_CHANGE ; i <= ( int)eButton.MODEL_CHANGE ; i++ )
						{
							if ( m_InputEnable )
							{
								// ボタン処理
								if( m_Button[i].IsButton() )
								{
									m_InputEnable				= false;
						
									// 演出設定
									m_ProcessPlayAnimeStart		= true;
									m_ProcessPlayAnimeEnd		= false;
									m_ProcessClearDraw			= false;
						
									// 演出描画設定
									SetDrawWaitEffect( eProcess.INPUT_MODEL_CHANGE, true );

									// 次の処理へ
									ChangePhase( ePhase.SELECT, ePhase.NULL );
									MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
									return;
								}
								// ボタン押した処理
								else if( m_Button[i].IsDown() )
								{
									m_InputEnable				= false;
									break;
								}
							}
						}

						// 画像無し画像の選択
						if ( m_InputEnable && Input.GetMouseButtonDown( 0 ) )
						{
							Vector3 mousePos	= new Vector3( Input.mousePosition.x , Screen.height - Input.mousePosition.y , 0.0f );

							// A tap on the body field opens the body window and hands control to
							// SELECT with count 1.
							if (m_Sprite[( int )eSprite.ENTRY_FIELD_03].IsInside(mousePos.x, mousePos.y))
							{
								m_InputEnable				= false;
								m_Keyboard					= null;

								// 演出設定
								m_ProcessPlayAnimeStart		= true;
								m_ProcessPlayAnimeEnd		= false;
								m_ProcessClearDraw			= false;
						
								// 演出描画設定
								SetDrawWaitEffect( eProcess.INPUT_MY_WRESTLER, true );

								// 次の処理へ
								ChangePhase( ePhase.SELECT, ePhase.NULL );

								// タップ音
								MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
								m_TutorialCount				= 1;
								return;
							}
						}
					}
					else if ( m_TutorialCount == 1 )
					{
						// 次進める
						m_TutorialMan.RequestOutputAdvance();
						// Advance is requested on the first frame back, whether or not a body was
						// chosen.
						m_TutorialCount		= 2;
					}
				}
			}
		}
	}

	//=========================================================================
	//
	// フェーズフェードイン
	//
	//=========================================================================
	private void phaseFadeIn()
	{
		// フェードインしたら
		if( MonoSingleton<FadeScreen>.instance.FadeIn() )
		{
			// FadeIn returns true once the fade is complete; m_NextPhase was set by the
			// ChangePhase that entered this phase.
			ChangePhase( m_NextPhase , ePhase.NULL );
		}
	}

	//=========================================================================
	//
	// フェーズインアウト
	//
	//=========================================================================
	private void phaseFadeOut()
	{
		// フェードアウトしたら
		if( MonoSingleton<FadeScreen>.instance.FadeOut() )
		{
			// Same as the fade in, using FadeOut; both chains that end the scene arrive here with
			// NEXT_LEVEL as follow-up.
			ChangePhase( m_NextPhase , ePhase.NULL );
		}
	}

	//=========================================================================
	//
	// フェーズ次レベル
	//
	//=========================================================================
	private void phaseNextLevel()
	{
		//---------------------------------------------------------------------
		// フェーズ初期化
		//---------------------------------------------------------------------
		if ( !m_InitPhase )
		{
			// フェーズ開始時の初期処理を記述----------

			// チュートリアル破棄
			if ( m_TutorialMan != null )
			{
				// A tutorial is closed only when one was created.
				m_TutorialMan.Close();
			}

			// 選手作成終了
			MonoSingleton<UserData>.instance.InitStep		= 2;
			// InitStep 2 and a save happen before the scene is left, on both the creation path and
			// the transfer path.
			MonoSingleton<UserData>.instance.Save();

			// プレビュー用カメラのウィンドウサイズを戻す
			Rect windowRect = new Rect(
				0, 0,
				960, 640
			);
			// Restores the WINDOW_1 camera to the full 960 by 640 area that phaseLoadData narrowed
			// to the guide window.
			MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( windowRect , GameCameraMan.eCamera.WINDOW_1 , false );

			// 初期化
			m_InitPhase	= true;

			// ----------
		}
		//---------------------------------------------------------------------
		// フェーズ処理
		//---------------------------------------------------------------------
		else
		{

			// ----------
			// シーン終了
			MenuCommon.FinalizeScene();
			// Runs on the frame after the entry work, so the save and camera reset are done before
			// the scene is finalized, the data cache is cleared and PreTitleCommunicationData
			// loads.
			MonoSingleton<GameDataMan>.instance.CacheClear();

			// データ取得
			Application.LoadLevel( "PreTitleCommunicationData" );
		}
	}

	//*************************************************************************
	//
	// プロセス関数
	//
	//*************************************************************************

	//=========================================================================
	//
	// プロセス 演出待ち
	//
	//=========================================================================
	private void UpdateWaitEffect()
	{
		// Stays false for a target without a case, in which case the wait does not end.
		bool isEnd = false;

		//---------------------------------------------------------------------
		// プロセス初期化
		//---------------------------------------------------------------------
		if ( !m_InitProcess )
		{
			// 初期化フラグON
			m_InitProcess		= true;
		}

		// プロセスタイマー更新
		m_ProcessTimer			+= Time.deltaTime;

		//---------------------------------------------------------------------
		// プロセス処理
		//---------------------------------------------------------------------
		switch ( m_NextProcess )
		{
			//-----------------------------------------------------------------
			// 項目選択
			//-----------------------------------------------------------------
			case eProcess.SELECT_ITEM:

				// Every target waits the same 0.2 seconds; at 60 frames per second that is about
				// 12 frames.
				isEnd				= ( m_ProcessTimer >= 0.2f ) ? true : false;
				break;

			//-----------------------------------------------------------------
			// 選手名入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_WRESTLER_NAME:

				isEnd				= ( m_ProcessTimer >= 0.2f ) ? true : false;
				break;

			//-----------------------------------------------------------------
			// ファイトスタイル入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_WRESTLER_TYPE:

				isEnd				= ( m_ProcessTimer >= 0.2f ) ? true : false;
				break;

			//-----------------------------------------------------------------
			// 選手画像入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_MY_WRESTLER:

				isEnd				= ( m_ProcessTimer >= 0.2f ) ? true : false;
				break;

			//-----------------------------------------------------------------
			// モデルチェンジ選択
			//-----------------------------------------------------------------
			case eProcess.SELECT_MODEL_CHANGE:

				isEnd				= ( m_ProcessTimer >= 0.2f ) ? true : false;
				break;

			//-----------------------------------------------------------------
			// モデルチェンジ入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_MODEL_CHANGE:

				isEnd				= ( m_ProcessTimer >= 0.2f ) ? true : false;
				break;

			//-----------------------------------------------------------------
			// ユーザーID入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_USER_ID:

				isEnd				= ( m_ProcessTimer >= 0.2f ) ? true : false;
				break;

			//-----------------------------------------------------------------
			// 引き継ぎコード入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_CHANGE_ID:

				isEnd				= ( m_ProcessTimer >= 0.2f ) ? true : false;
				break;

			//-----------------------------------------------------------------
			// 説明
			//-----------------------------------------------------------------
			case eProcess.GUIDE_MODEL_CHANGE:

				isEnd				= ( m_ProcessTimer >= 0.2f ) ? true : false;
				break;
		}

		// プロセス終了したか
		if ( isEnd )
		{
			// 描画クリア
			if ( m_ProcessClearDraw )
			{
				// Only when ClearDraw is true are the flagged processes hidden. Overlays opened
				// over the item screen leave it false, so the item screen stays drawn until a
				// later transition back to it clears the overlay instead.
				for ( int i = 0; i < ( int)eProcess.MAX; i++ )
				{
					if ( m_CancelProcessFlag[i] )
					{
						switch ( ( eProcess )i )
						{
							//---------------------------------------------------------------------
							// 項目選択
							//---------------------------------------------------------------------
							case eProcess.SELECT_ITEM:

								ClearDrawSelectItem();
								break;

							//---------------------------------------------------------------------
							// 選手名入力
							//---------------------------------------------------------------------
							case eProcess.INPUT_WRESTLER_NAME:

								ClearDrawInputWrestlerName();
								break;

							//---------------------------------------------------------------------
							// ファイトスタイル入力
							//---------------------------------------------------------------------
							case eProcess.INPUT_WRESTLER_TYPE:

								ClearDrawInputWrestlerType();
								break;

							//---------------------------------------------------------------------
							// 選手画像入力
							//---------------------------------------------------------------------
							case eProcess.INPUT_MY_WRESTLER:

								ClearDrawInputMyWrestler();
								break;

							//---------------------------------------------------------------------
							// モデルチェンジ選択
							//---------------------------------------------------------------------
							case eProcess.SELECT_MODEL_CHANGE:

								ClearDrawSelectModelChange();
								break;

							//---------------------------------------------------------------------
							// モデルチェンジ入力
							//---------------------------------------------------------------------
							case eProcess.INPUT_MODEL_CHANGE:

								ClearDrawInputModelChange();
								break;

							//---------------------------------------------------------------------
							// ユーザーID入力
							//---------------------------------------------------------------------
							case eProcess.INPUT_USER_ID:

								ClearDrawInputUserID();
								break;

							//---------------------------------------------------------------------
							// 引き継ぎコード入力
							//---------------------------------------------------------------------
							case eProcess.INPUT_CHANGE_ID:

								ClearDrawInputChangeID();
								break;
							
							//---------------------------------------------------------------------
							// 説明
							//---------------------------------------------------------------------
							case eProcess.GUIDE_MODEL_CHANGE:

								ClearDrawGuideModelChange();
								break;
						}
					}
				}
			}


			//-----------------------------------------------------------------
			// 演出終了
			//-----------------------------------------------------------------
			m_Process				= m_NextProcess;
			// The target only now becomes the running process, so its handler first runs on the
			// next SELECT frame.
			m_NextProcess			= eProcess.NULL;

			// プロセスキャンセル
			for ( int i = 0; i < ( int)eProcess.MAX; i++ )
			{
				// All flags reset, including any left over from a transition that did not clear
				// drawing.
				m_CancelProcessFlag[i]	= false;
			}

			// 次プロセス用初期化
			m_InitProcess			= false;
			// Restores the defaults for the next transition: timer 0 and all three flags true.
			m_ProcessTimer			= 0;
			m_ProcessPlayAnimeStart	= true;
			m_ProcessPlayAnimeEnd	= true;
			// Arriving at the item screen with a tutorial that is ready and unfinished hands
			// control back to TUTORIAL; this is how a step resumes after the player has used the
			// field it asked for.
			m_ProcessClearDraw		= true;

			// チュートリアルチェック
			if( m_Process == eProcess.SELECT_ITEM &&
				m_TutorialMan		 != null &&
				m_TutorialMan.IsReady() &&
				!m_TutorialMan.IsFinish() )
			{
				// チュートリアル
				ChangePhase( ePhase.TUTORIAL , ePhase.NULL  );
			}
		}
	}

	//=========================================================================
	//
	// プロセス 項目選択
	//
	//=========================================================================
	private void UpdateSelectItem()
	{
		//---------------------------------------------------------------------
		// ボタン処理OK
		//---------------------------------------------------------------------
		for( int i = ( int)eButton.OK ; i <= ( int)eButton.OK ; i++ )
		{
			// A one-element loop over OK. When IsButton reports true the OK action runs; when only
			// IsDown does, input is disabled for the rest of the frame so the same touch is not
			// also read by the checks further down.
			if ( m_InputEnable )
			{
				// ボタン処理
				if( m_Button[i].IsButton() )
				{
					m_InputEnable				= false;
						
					// A name of at least 2 characters asks for confirmation; shorter ones, empty
					// included, get the naming hint. For example "A" leads to INPUT_NAME and "AB"
					// to CONFIRM_MAKE.
					if ( m_WrestlerName.Length >= MIN_WRESTLER_NAME_NUM )
					{
						// レスラー名作成確認メッセージウィンドウ
						m_Message				= eMessage.CONFIRM_MAKE;
						ChangePhase( ePhase.MESSAGE , ePhase.NULL );

						// SEの再生
						MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
					}
					else
					{
						// レスラー名作成説明メッセージウィンドウ
						m_Message				= eMessage.INPUT_NAME;
						ChangePhase( ePhase.MESSAGE , ePhase.NULL );

						// SEの再生
						MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					}
					// Return skips the model change button and the field taps for this frame.
					return;
				}
				// ボタン押した処理
				else if( m_Button[i].IsDown() )
				{
					m_InputEnable				= false;
					break;
				}
			}
		}
		
		//---------------------------------------------------------------------
		// ボタン処理モデルチェンジ
		//---------------------------------------------------------------------
		for( int i = ( int)eButton.MODEL_CHANGE ; i <= ( int)eButton.MODEL_CHANGE ; i++ )
		{
			// The model change button opens the ID window directly over the item screen.
			if ( m_InputEnable )
			{
				// ボタン処理
				if( m_Button[i].IsButton() )
				{
					m_InputEnable				= false;
						
					// 演出設定
					m_ProcessPlayAnimeStart		= true;
					// Start true, End false and ClearDraw false: the ID window plays animation 0
					// and the item screen stays drawn behind it.
					m_ProcessPlayAnimeEnd		= false;
					m_ProcessClearDraw			= false;
						
					// 演出描画設定
					SetDrawWaitEffect( eProcess.INPUT_MODEL_CHANGE, true );

					// SEの再生
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
					return;
				}
				// ボタン押した処理
				else if( m_Button[i].IsDown() )
				{
					m_InputEnable				= false;
					break;
				}
			}
		}

		//---------------------------------------------------------------------
		// 画像無し画像の選択
		//---------------------------------------------------------------------
		if ( m_InputEnable &&
			 m_InputEnable && 
			 Input.GetMouseButtonDown( 0 ) )
		{
			// The mouse y is flipped so 0 is the top edge, then the three fields are tested in
			// order and the first hit wins.
			Vector3 mousePos	= new Vector3( Input.mousePosition.x , Screen.height - Input.mousePosition.y , 0.0f );

			//-----------------------------------------------------------------
			// 選手名入力
			//-----------------------------------------------------------------
			if (m_Sprite[( int)eSprite.ENTRY_FIELD_01].IsInside(mousePos.x, mousePos.y))
			{
				m_InputEnable				= false;
				// Any previous keyboard reference is dropped before a new one is opened with the
				// current name as starting text.
				m_Keyboard					= null;

				// 演出設定
				m_ProcessPlayAnimeStart		= true;
				m_ProcessPlayAnimeEnd		= false;
				m_ProcessClearDraw			= false;
						
				// 演出描画設定
				SetDrawWaitEffect( eProcess.INPUT_WRESTLER_NAME, true );

				// キーボード表示
				m_Keyboard = TouchScreenKeyboard.Open( m_WrestlerName , TouchScreenKeyboardType.Default, false , false , false);

				// SEの再生
				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

				Debug.Log( "Select item : Push field[" + ( eSprite.ENTRY_FIELD_01 ) + "] " + eProcess.INPUT_WRESTLER_NAME + ", :" + m_WrestlerName );
			}
			//-----------------------------------------------------------------
			// ファイトスタイル入力
			//-----------------------------------------------------------------
			else if (m_Sprite[( int)eSprite.ENTRY_FIELD_02].IsInside(mousePos.x, mousePos.y))
			{
				// The style field opens its window over the item screen with the same flag
				// pattern; no keyboard is used.
				m_InputEnable				= false;
				m_Keyboard					= null;

				// 演出設定
				m_ProcessPlayAnimeStart		= true;
				m_ProcessPlayAnimeEnd		= false;
				m_ProcessClearDraw			= false;
						
				// 演出描画設定
				SetDrawWaitEffect( eProcess.INPUT_WRESTLER_TYPE, true );

				// SEの再生
				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

				Debug.Log( "Select item : Push field[" + ( eSprite.ENTRY_FIELD_02 ) + "] " + eProcess.INPUT_WRESTLER_TYPE + ", type:" + m_WrestlerType );
			}
			//-----------------------------------------------------------------
			// 画像入力
			//-----------------------------------------------------------------
			else if (m_Sprite[( int)eSprite.ENTRY_FIELD_03].IsInside(mousePos.x, mousePos.y))
			{
				// The body field works the same way and opens the body window.
				m_InputEnable				= false;
				m_Keyboard					= null;

				// 演出設定
				m_ProcessPlayAnimeStart		= true;
				m_ProcessPlayAnimeEnd		= false;
				m_ProcessClearDraw			= false;
						
				// 演出描画設定
				SetDrawWaitEffect( eProcess.INPUT_MY_WRESTLER, true );

				// SEの再生
				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

				Debug.Log( "Select item : Push field[" + ( eSprite.ENTRY_FIELD_03 ) + "] " + eProcess.INPUT_MY_WRESTLER + ", wrestler:" + m_MyWrestler );
			}
		}
	}

	//=========================================================================
	//
	// プロセス 選手名入力
	//
	//=========================================================================
	private void UpdateInputWrestlerName()
	{
		//---------------------------------------------------------------------
		//	キーボード入力がある場合
		//---------------------------------------------------------------------
		if ( m_Keyboard != null &&
			 m_Keyboard.done )
		{
			// Runs only once the keyboard reports done; until then the process keeps waiting each
			// frame.
			string input				= m_Keyboard.text;
			// CheckStringDisableChar returns the text with disallowed characters removed, so any
			// difference between the two strings means something was dropped.
			string check				= MenuCommon.CheckStringDisableChar( input );
			bool	textChangeError		= ( input != check );

			input						= check;
			// The cap is applied after filtering: a 13-character result keeps its first 11.
			if ( input.Length > MAX_WRESTLER_NAME_NUM )
			{
				input = input.Substring( 0 , MAX_WRESTLER_NAME_NUM );
			}
			m_WrestlerName				= input; 
			m_Text[( int)eText.WRESTLER_NAME].SetText( m_WrestlerName );
			// The stored name goes both into the name field text and into UserData.NickName.
			MonoSingleton<UserData>.instance.NickName			= m_WrestlerName;
			m_Keyboard					= null;

			// 演出設定
			m_ProcessPlayAnimeStart		= false;
			// Start false, End true, ClearDraw true: the move back to the item screen plays no
			// opening animation, and SetDrawSelectItem reactivates its sprites.
			m_ProcessPlayAnimeEnd		= true;
			m_ProcessClearDraw			= true;

			// 演出描画設定
			SetDrawWaitEffect( eProcess.SELECT_ITEM , true );

			// The move to the item screen is already queued. The notice runs as a MESSAGE phase
			// with SELECT as follow-up, so when it closes the queued wait resumes.
			if ( textChangeError )
			{
				// 文字が変更された場合
				m_Message				= eMessage.DISABLE_CHAR;
				ChangePhase( ePhase.MESSAGE , ePhase.SELECT );
			}

			// SEの再生
			MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
		}
	}

	//=========================================================================
	//
	// プロセス ファイトスタイル入力
	//
	//=========================================================================
	private void UpdateInputWrestlerType()
	{
		//---------------------------------------------------------------------
		// ボタン処理
		//---------------------------------------------------------------------
		for( int i = ( int)eButton.WRESTLER_TYPE_01 ; i <= ( int)eButton.WRESTLER_TYPE_04 ; i++ )
		{
			// A held button blocks the others in this loop and the background tap for this frame.
			if ( m_InputEnable )
			{
				// ボタン処理
				if( m_Button[i].IsButton() )
				{
					m_InputEnable				= false;
						
					// Style is the button's offset from WRESTLER_TYPE_01: WRESTLER_TYPE_03 gives
					// 2.
					m_WrestlerType				= i - ( int)eButton.WRESTLER_TYPE_01;
					// The style is stored in UserData.Style as well as in the local field used for
					// texts and InitSkill.
					MonoSingleton<UserData>.instance.Style	= m_WrestlerType;
					Debug.Log( "Select wrestler style[" + m_WrestlerType + "], user data: style[" + MonoSingleton<UserData>.instance.Style + "]" );

					// 演出設定
					m_ProcessPlayAnimeStart		= false;
					m_ProcessPlayAnimeEnd		= true;
					m_ProcessClearDraw			= true;
					SetDrawWaitEffect( eProcess.SELECT_ITEM , true );

					// SEの再生
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				}
				// ボタン押した処理
				else if( m_Button[i].IsDown() )
				{
					m_InputEnable				= false;
					break;
				}
			}
		}
		
		//---------------------------------------------------------------------
		// 背景を押した
		//---------------------------------------------------------------------
		if ( m_InputEnable && Input.GetMouseButtonDown( 0 ) )
		{
			Vector3 mousePos	= new Vector3( Input.mousePosition.x , Screen.height - Input.mousePosition.y , 0.0f );

			// outside ends true when the tap lands on any of the three window sprites; only a tap
			// on none of them cancels back to the item screen and keeps the current style.
			bool	outside		= false;
			for ( int i = ( int )eSprite.WINDOW_WRESTLER_TYPE_01 ; i <= ( int )eSprite.WINDOW_WRESTLER_TYPE_03 ; i++ )
			{
				// ウィンドウ外でなければ
				if ( m_Sprite[i].IsInside( mousePos.x , mousePos.y ) )
				{
					outside	= true;
					break;
				}
			}
				
			// アイテムまで入っている判定
			if ( !outside )
			{
				// Cancelling uses the same closing flags as a choice, so the window plays
				// animation 3 and is hidden after the wait.
				m_InputEnable				= false;

				Debug.Log( "Cancel wrestler style[" + m_WrestlerType + "], user data: style[" + MonoSingleton<UserData>.instance.Style + "]" );

				// 演出設定
				m_ProcessPlayAnimeStart		= false;
				m_ProcessPlayAnimeEnd		= true;
				m_ProcessClearDraw			= true;

				// 演出描画設定
				SetDrawWaitEffect( eProcess.SELECT_ITEM, true );

				// SEの再生
				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
			}
		}
	}

	//=========================================================================
	//
	// プロセス 画像選択
	//
	//=========================================================================
	private void UpdateInputMyWrestler()
	{
		//---------------------------------------------------------------------
		// ボタン処理
		//---------------------------------------------------------------------
		for( int i = ( int)eButton.MY_WRESTLER_01 ; i <= ( int)eButton.MY_WRESTLER_05 ; i++ )
		{
			if ( m_InputEnable )
			{
				// ボタン処理
				if( m_Button[i].IsButton() )
				{
					m_InputEnable				= false;
						
					// Body is the offset from MY_WRESTLER_01 in eBody order, from 0 to 4.
					m_MyWrestler	= i - ( int)eButton.MY_WRESTLER_01;
					// Shape name per body in eBody order, stored in UserData.ShapeName.
					string[] leHeroicSpirit =
					{
						"jr" ,    //ジュニアヘビー
						"heavy" , //ヘビー
						"super_heavy" , //スーパーヘビー級
						"macho" , //マッチョ
						"sumou",  //力士
					};
					// MY_WRESTLER_03 gives index 2, shape super_heavy and skin NORMAL.
					MonoSingleton<UserData>.instance.ShapeName	= leHeroicSpirit[m_MyWrestler];
					
					// Skin type per body in the same order, stored as an int in
					// UserData.MuscleCategory.
					BattleConst.eSkinTextureType[] skinNums =
					{
						BattleConst.eSkinTextureType.HUNKY,
						BattleConst.eSkinTextureType.HUNKY,
						BattleConst.eSkinTextureType.NORMAL,
						BattleConst.eSkinTextureType.HUNKY,
						BattleConst.eSkinTextureType.FATTY
					};
					// Cast to int because MuscleCategory holds the enum's integer value.
					MonoSingleton<UserData>.instance.MuscleCategory	= ( int )skinNums[m_MyWrestler];
					Debug.Log( "Select my wrestler[" + m_MyWrestler + "], user data: shape[" + MonoSingleton<UserData>.instance.ShapeName + "] muscle[" + MonoSingleton<UserData>.instance.MuscleCategory + "]" );

					// Only the chosen model is active, and it restarts its stand loop; the others
					// are hidden.
					for ( int index = 0 ; index < ( int)eBody.MAX ; index++)
					{
						if ( index == m_MyWrestler )
						{
							m_PlayerWrestler[index].SetActive( true );
							m_PlayerController[index].CommonPlay( BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK );
						}
						else
						{
							// プレイヤー表示
							m_PlayerWrestler[index].SetActive( false );
						}
					}

					// 演出設定
					m_ProcessPlayAnimeStart		= false;
					m_ProcessPlayAnimeEnd		= true;
					m_ProcessClearDraw			= true;
					SetDrawWaitEffect( eProcess.SELECT_ITEM , true );

					// SEの再生
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				}
				// ボタン押した処理
				else if( m_Button[i].IsDown() )
				{
					m_InputEnable				= false;
					break;
				}
			}
		}

		//---------------------------------------------------------------------
		// 背景を押した
		//---------------------------------------------------------------------
		if ( m_InputEnable && Input.GetMouseButtonDown( 0 ) )
		{
			Vector3 mousePos	= new Vector3( Input.mousePosition.x , Screen.height - Input.mousePosition.y , 0.0f );
				
			// As in the style window, a tap outside all three window sprites cancels and keeps the
			// current body and model.
			bool	outside		= false;
			for ( int i = ( int )eSprite.WINDOW_MY_WRESTLER_01 ; i <= ( int )eSprite.WINDOW_MY_WRESTLER_03 ; i++ )
			{
				// ウィンドウ外でなければ
				if ( m_Sprite[i].IsInside( mousePos.x , mousePos.y ) )
				{
					outside	= true;
					break;
				}
			}
				
			// アイテムまで入っている判定
			if ( !outside )
			{
				// Cancelling uses the same closing flags as a choice.
				m_InputEnable				= false;

				Debug.Log( "Cancel my wrestler[" + m_MyWrestler + "], user data: shape[" + MonoSingleton<UserData>.instance.ShapeName + "] muscle["+ MonoSingleton<UserData>.instance.MuscleCategory + "]" );

				// 演出設定
				m_ProcessPlayAnimeStart		= false;
				m_ProcessPlayAnimeEnd		= true;
				m_ProcessClearDraw			= true;

				// 演出描画設定
				SetDrawWaitEffect( eProcess.SELECT_ITEM, true );

				// SEの再生
				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
			}
		}
	}

	//=========================================================================
	//
	// プロセス モデルチェンジ選択
	//
	//=========================================================================
	private void UpdateSelectModelChange()
	{
		//---------------------------------------------------------------------
		// ボタン処理説明
		//---------------------------------------------------------------------
		for( int i = ( int)eButton.GUIDE_MODEL_CHANGE ; i <= ( int)eButton.GUIDE_MODEL_CHANGE ; i++ )
		{
			// The guide button opens the guide over the model change menu, keeping the menu drawn
			// beneath.
			if ( m_InputEnable )
			{
				// ボタン処理
				if( m_Button[i].IsButton() )
				{
					m_InputEnable				= false;
						
					// 演出設定
					m_ProcessPlayAnimeStart		= true;
					// Start true, End false, ClearDraw false: the guide plays animation 0 and the
					// menu stays drawn behind it.
					m_ProcessPlayAnimeEnd		= false;
					m_ProcessClearDraw			= false;
						
					// 演出描画設定
					SetDrawWaitEffect( eProcess.GUIDE_MODEL_CHANGE, true );

					// SEの再生
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				}
				// ボタン押した処理
				else if( m_Button[i].IsDown() )
				{
					m_InputEnable				= false;
					break;
				}
			}
		}

		//---------------------------------------------------------------------
		// ボタン処理モデルチェンジ（コード入力）
		//---------------------------------------------------------------------
		for( int i = ( int)eButton.INPUT_CHANGE_ID ; i <= ( int)eButton.INPUT_CHANGE_ID ; i++ )
		{
			// This button opens the ID window over the menu with the same overlay flags.
			if ( m_InputEnable )
			{
				// ボタン処理
				if( m_Button[i].IsButton() )
				{
					m_InputEnable				= false;
						
					// 演出設定
					m_ProcessPlayAnimeStart		= true;
					m_ProcessPlayAnimeEnd		= false;
					m_ProcessClearDraw			= false;
						
					// 演出描画設定
					SetDrawWaitEffect( eProcess.INPUT_MODEL_CHANGE, true );

					// SEの再生
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				}
				// ボタン押した処理
				else if( m_Button[i].IsDown() )
				{
					m_InputEnable				= false;
					break;
				}
			}
		}
		
		//---------------------------------------------------------------------
		// メッセージウィンドウ閉じる
		//---------------------------------------------------------------------
		for( int i = ( int)eButton.CLOSE ; i <= ( int)eButton.CLOSE ; i++ )
		{
			// CLOSE sets no flags, so the defaults restored by UpdateWaitEffect apply: all true,
			// meaning the menu window plays animation 3 and is hidden once the wait ends.
			if ( m_InputEnable )
			{
				// ボタン処理
				if( m_Button[i].IsButton() )
				{
					// Input is cleared before the transition so nothing else reacts to this touch.
					m_InputEnable				= false;
						
					// 演出描画設定
					SetDrawWaitEffect( eProcess.SELECT_ITEM, true );

					// SEの再生
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				}
				// ボタン押した処理
				else if( m_Button[i].IsDown() )
				{
					m_InputEnable				= false;
					break;
				}
			}
		}
	}

	//=========================================================================
	//
	// プロセス モデルチェンジ入力
	//
	//=========================================================================
	private void UpdateInputModelChange()
	{
		//---------------------------------------------------------------------
		// ボタン処理キャンセル
		//---------------------------------------------------------------------
		for( int i = ( int)eButton.CHANGE_NO ; i <= ( int)eButton.CHANGE_NO ; i++ )
		{
			// NO returns to the item screen; the ID window plays animation 3 and is hidden after
			// the wait, and the typed codes are kept.
			if ( m_InputEnable )
			{
				// ボタン処理
				if( m_Button[i].IsButton() )
				{
					m_InputEnable				= false;
						
					// 演出設定
					m_ProcessPlayAnimeStart		= false;
					m_ProcessPlayAnimeEnd		= true;
					m_ProcessClearDraw			= true;
						
					// 演出描画設定
					SetDrawWaitEffect( eProcess.SELECT_ITEM, true );

					// SEの再生
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				}
				// ボタン押した処理
				else if( m_Button[i].IsDown() )
				{
					m_InputEnable				= false;
					break;
				}
			}
		}
		
		//---------------------------------------------------------------------
		// ボタン処理モデルチェンジ（コード入力）
		//---------------------------------------------------------------------
		for( int i = ( int)eButton.CHANGE_YES ; i <= ( int)eButton.CHANGE_YES ; i++ )
		{
			// YES opens CONFIRM_CHANGE while the ID window stays the current process, so a NO in
			// the message returns to this same window.
			if ( m_InputEnable )
			{
				// ボタン処理
				if( m_Button[i].IsButton() )
				{
					m_InputEnable				= false;

					// モデルチェンジ確認メッセージウィンドウ
					m_Message				= eMessage.CONFIRM_CHANGE;
					ChangePhase( ePhase.MESSAGE , ePhase.NULL );

					// SEの再生
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				}
				// ボタン押した処理
				else if( m_Button[i].IsDown() )
				{
					m_InputEnable				= false;
					break;
				}
			}
		}

		//---------------------------------------------------------------------
		// 入力欄の選択
		//---------------------------------------------------------------------
		if ( m_InputEnable &&
			 m_InputEnable && 
			 Input.GetMouseButtonDown( 0 ) )
		{
			// The mouse y is flipped before testing the two entry fields.
			Vector3 mousePos	= new Vector3( Input.mousePosition.x , Screen.height - Input.mousePosition.y , 0.0f );

			//-----------------------------------------------------------------
			// ユーザーID入力
			//-----------------------------------------------------------------
			if (m_Sprite[( int)eSprite.CHANGE_ENTRY_FIELD_01].IsInside(mousePos.x, mousePos.y))
			{
				// The user ID field keeps the ID window drawn and opens the keyboard with the
				// current ID as starting text.
				m_InputEnable				= false;
				m_Keyboard					= null;

				// 演出設定
				m_ProcessPlayAnimeStart		= true;
				m_ProcessPlayAnimeEnd		= false;
				m_ProcessClearDraw			= false;
						
				// 演出描画設定
				SetDrawWaitEffect( eProcess.INPUT_USER_ID, true );

				// キーボード表示
				m_Keyboard = TouchScreenKeyboard.Open( m_UserID , TouchScreenKeyboardType.Default, false , false , false);

				// SEの再生
				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

				Debug.Log( "Select item : Push field[" + eSprite.CHANGE_ENTRY_FIELD_01 + "] " + eProcess.INPUT_USER_ID + ", :" + m_UserID );
			}
			//-----------------------------------------------------------------
			// 引き継ぎコード入力
			//-----------------------------------------------------------------
			else if (m_Sprite[( int)eSprite.CHANGE_ENTRY_FIELD_02].IsInside(mousePos.x, mousePos.y))
			{
				// The code field works the same way with the current transfer code.
				m_InputEnable				= false;
				m_Keyboard					= null;

				// 演出設定
				m_ProcessPlayAnimeStart		= true;
				m_ProcessPlayAnimeEnd		= false;
				m_ProcessClearDraw			= false;
						
				// 演出描画設定
				SetDrawWaitEffect( eProcess.INPUT_CHANGE_ID, true );

				// キーボード表示
				m_Keyboard = TouchScreenKeyboard.Open( m_ChangeID , TouchScreenKeyboardType.Default, false , false , false);

				// SEの再生
				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

				Debug.Log( "Select item : Push field[" + eSprite.CHANGE_ENTRY_FIELD_02 + "] " + eProcess.INPUT_CHANGE_ID );
			}
		}
	}

	//=========================================================================
	//
	// プロセス ユーザーID入力
	//
	//=========================================================================
	private void UpdateInputUserID()
	{
		//---------------------------------------------------------------------
		//	キーボード入力がある場合
		//---------------------------------------------------------------------
		if ( m_Keyboard != null &&
			 m_Keyboard.done )
		{
			// Runs once the keyboard is done; the text is filtered the same way as the name.
			string input				= m_Keyboard.text;
			string check				= MenuCommon.CheckStringDisableChar( input );
			bool textChangeError		= ( input != check );

			input						= check;
			// Cut to 12 after filtering: a 15-character result keeps its first 12.
			if ( input.Length > MAX_USER_ID_NUM )
			{
				input					= input.Substring( 0 , MAX_USER_ID_NUM );
			}
			m_UserID					= input; 
			m_Text[( int)eText.USER_ID].SetText( m_UserID );
			m_Keyboard					= null;

			// 演出設定
			m_ProcessPlayAnimeStart		= false;
			m_ProcessPlayAnimeEnd		= true;
			// Returns to the ID window rather than to the item screen. Only INPUT_USER_ID is
			// flagged, and its clear does nothing, so the window stays up, and with Start false it
			// reappears without animation 0.
			m_ProcessClearDraw			= true;

			// 演出描画設定
			SetDrawWaitEffect( eProcess.INPUT_MODEL_CHANGE , true );

			// As with the name, a dropped character opens the DISABLE_CHAR notice with SELECT as
			// follow-up, and the queued return to the ID window resumes afterwards.
			if ( textChangeError )
			{
				// 文字が変更された場合
				m_Message				= eMessage.DISABLE_CHAR;
				ChangePhase( ePhase.MESSAGE , ePhase.SELECT );
			}

			// SEの再生
			MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
		}
	}

	//=========================================================================
	//
	// プロセス 引き継ぎコード入力
	//
	//=========================================================================
	private void UpdateInputChangeID()
	{
		//---------------------------------------------------------------------
		//	キーボード入力がある場合
		//---------------------------------------------------------------------
		if ( m_Keyboard != null &&
			 m_Keyboard.done )
		{
			// Same flow as the user ID, writing the transfer code instead.
			string input				= m_Keyboard.text;
			string check				= MenuCommon.CheckStringDisableChar( input );
			bool	textChangeError		= ( input != check );

			input						= check;
			// Cut to 12 after filtering.
			if ( input.Length > MAX_CHANGE_ID_NUM )
			{
				input					= input.Substring( 0 , MAX_CHANGE_ID_NUM );
			}
			m_ChangeID					= input; 
			m_Text[( int)eText.CHANGE_ID].SetText( m_ChangeID );
			m_Keyboard					= null;

			// 演出設定
			m_ProcessPlayAnimeStart		= false;
			m_ProcessPlayAnimeEnd		= true;
			// Returns to the ID window with no opening animation, as for the user ID.
			m_ProcessClearDraw			= true;

			// 演出描画設定
			SetDrawWaitEffect( eProcess.INPUT_MODEL_CHANGE , true );

			// A dropped character shows the notice and then resumes the queued return.
			if ( textChangeError )
			{
				// 文字が変更された場合
				m_Message				= eMessage.DISABLE_CHAR;
				ChangePhase( ePhase.MESSAGE , ePhase.SELECT );
			}

			// SEの再生
			MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
		}
	}

	/// <summary>
	/// プロセス 説明
	/// </summary>
	private void UpdateGuideModelChange()
	{
		//---------------------------------------------------------------------
		// ボタン処理キャンセル
		//---------------------------------------------------------------------
		for( int i = ( int)eButton.GUIDE_CLOSE ; i <= ( int)eButton.GUIDE_CLOSE ; i++ )
		{
			// GUIDE_CLOSE returns to the model change menu: WINDOW_GUIDE_02 plays animation 3 and
			// is hidden after the wait, and with Start false the menu reappears without animation
			// 0.
			if ( m_InputEnable )
			{
				// ボタン処理
				if( m_Button[i].IsButton() )
				{
					m_InputEnable				= false;
						
					// 演出設定
					m_ProcessPlayAnimeStart		= false;
					// Overrides the overlay flags set when the guide opened.
					m_ProcessPlayAnimeEnd		= true;
					m_ProcessClearDraw			= true;
						
					// 演出描画設定
					SetDrawWaitEffect( eProcess.SELECT_MODEL_CHANGE, true );

					// SEの再生
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				}
				// ボタン押した処理
				else if( m_Button[i].IsDown() )
				{
					m_InputEnable				= false;
					break;
				}
			}
		}

		// 説明部分のスクロール
		int textIndex = (int)eText.GUIDE_CHANGE;
		// Text, swipe and scroll button entries for the guide share this one index set.
		int swipeIndex = (int)eSwipe.SCROLL_GUIDE_CHANGE;
		int buttonIndex = (int)eScrollButton.SCROLL_GUIDE_CHANGE;

		bool isSwipeInput = false;

		// The tracker gets the current input permission, so a frame in which the close button was
		// held does not start a swipe.
		m_InputSwipe[swipeIndex].Update(m_InputEnable);
		// The latest vertical scroll is copied out and drives both the text position and the
		// scroll bar.
		m_Scroll[swipeIndex] = m_InputSwipe[swipeIndex].GetScrollV();

		// スクロールの結果をテキストに反映
		Vector3 adjustLength = MonoSingleton<GameScreenMan>.instance.GetDistance2D(0f, m_Scroll[swipeIndex], 0f);
		// GetDistance2D turns the scroll value into an offset along y that is added to the
		// unscrolled position.
		Vector3 setPos = m_GuideDefaultPos + adjustLength;
		m_Text[textIndex].transform.localPosition = setPos;

		// スクロール入力の有効化無効化がボタンのドラッグによるもの
		m_InputEnable &= m_InputSwipe[swipeIndex].IsInput() ? false : true;
		// A swipe in progress withdraws input so the slider ignores the same touch; a slider drag
		// withdraws it in turn.
		isSwipeInput = m_InputSwipe[swipeIndex].IsInput();

		bool isSliderInput = false;

		// Returns whether the slider is being dragged; when it is, input is withdrawn for anything
		// after it this frame.
		isSliderInput = m_ScrollButton[buttonIndex].UpdateInput(m_InputEnable);
		m_InputEnable &= isSliderInput ? false : true;

		// ドラッグスクロールのほうが優先
		if (isSwipeInput) {
			// スワイプ量を右端を０としたときの減算値
			float localMinScrollV = m_InputSwipe[swipeIndex].GetMinScrollV();
			// Bar rate is scroll divided by the lowest scroll value. With a minimum of -290, a
			// scroll of -145 gives 0.5, and scroll 0 gives 0, the top.
			float localDiff = MenuCommon.Division(m_Scroll[swipeIndex], localMinScrollV, 0f);
			m_ScrollButton[buttonIndex].ChangeDispRate(localDiff);
		}
		// スライダーの入力がある場合
		else if (isSliderInput) {
			// ※有効化直後に１フレームだけ処理したいのであえてupdate後に値をとっている
			float diffRate = m_ScrollButton[buttonIndex].GetMoveRate();

			// 一時停止
			m_InputSwipe[swipeIndex].StopScroll();
			// リバースで取らないといけないので各値取得
			float inputMin = m_InputSwipe[swipeIndex].GetMinScrollV();
			// Values are taken from the tracker because the rate has to be turned back into a
			// scroll value.
			float inputMax = m_InputSwipe[swipeIndex].GetMaxScrollV();

			// 変化量算出
			float adjust = inputMax + (inputMin - inputMax) * diffRate;

			// adjust = max + (min - max) * rate, the inverse of the rate above: with min -290, max
			// 0 and rate 0.5 it gives -145.
			m_InputSwipe[swipeIndex].SetScrollV(adjust);

			// The offset is computed from m_Scroll, the value copied from the tracker earlier in
			// this frame.
			Vector3 moveAdjustLength = MonoSingleton<GameScreenMan>.instance.GetDistance2D(0f, m_Scroll[swipeIndex], 0f);

			// ドラッグでは動いているつもりだったので再取得
			Vector3 moveSetPos = m_GuideDefaultPos + moveAdjustLength;
			m_Text[textIndex].transform.localPosition = moveSetPos;
		}
		// 両方入力がない場合
		else {
			// With neither input, the bar is still matched to the current scroll value on every
			// frame.
			float scrollIndexInputMin = m_InputSwipe[swipeIndex].GetMinScrollV();

			// Same rate formula as for a swipe: scroll divided by the lowest scroll value.
			float selfLocalDiff = MenuCommon.Division(m_Scroll[swipeIndex], scrollIndexInputMin, 0f);
			m_ScrollButton[buttonIndex].ChangeDispRate(selfLocalDiff);
		}
	}

	/// <summary>
	/// ２）演出フェーズ(次処理があれば次処理を使用する)
	/// </summary>
	private void SetDrawWaitEffect( eProcess nextProcess , bool changeProcess = false )
	{
		// 現在プロセスのキャンセル
		if ( m_Process != eProcess.NULL )
		{
			// The process being left is flagged; while WAIT_EFFECT is current, that is slot 0,
			// which has no case in any switch.
			m_CancelProcessFlag[( int)m_Process]	= true;
		}

		// キャンセルフラグ処理
		for ( int i = 0 ; i < ( int)eProcess.MAX ; i++ )
		{
			// キャンセルフラグがあるプロセスを終了する
			if ( m_CancelProcessFlag[i] )
			{
				// Flagged window processes play animation 3 on their _02 sprite at once when End
				// is true; the item screen and the name and ID processes have no such animation.
				// Hiding waits for UpdateWaitEffect.
				switch ( ( eProcess)i )
				{
					//-----------------------------------------------------------------
					// 項目選択
					//-----------------------------------------------------------------
					case eProcess.SELECT_ITEM :
						break;

					//-----------------------------------------------------------------
					// 選手名入力
					//-----------------------------------------------------------------
					case eProcess.INPUT_WRESTLER_NAME :
						break;

					//-----------------------------------------------------------------
					// ファイトスタイル入力
					//-----------------------------------------------------------------
					case eProcess.INPUT_WRESTLER_TYPE:
						
						// 演出終了
						if ( m_ProcessPlayAnimeEnd )
						{
							// スプライトアニメーション再生
							for ( int index = ( int)eSprite.WINDOW_WRESTLER_TYPE_02 ; index <= ( int)eSprite.WINDOW_WRESTLER_TYPE_02 ; index++)
							{
								// AnimSample is called straight after AnimPlay, here and for every
								// window.
								m_Sprite[index].AnimPlay( 3 ); 
								m_Sprite[index].AnimSample();
							}
						}
						break;

					//-----------------------------------------------------------------
					// 選手画像入力
					//-----------------------------------------------------------------
					case eProcess.INPUT_MY_WRESTLER:
						
						// 演出終了
						if ( m_ProcessPlayAnimeEnd )
						{
							// スプライトアニメーション再生
							for ( int index = ( int)eSprite.WINDOW_MY_WRESTLER_02 ; index <= ( int)eSprite.WINDOW_MY_WRESTLER_02 ; index++)
							{
								m_Sprite[index].AnimPlay( 3 ); 
								m_Sprite[index].AnimSample();
							}
						}
						break;

					//-----------------------------------------------------------------
					// モデルチェンジ選択
					//-----------------------------------------------------------------
					case eProcess.SELECT_MODEL_CHANGE:
						
						// 演出終了
						if ( m_ProcessPlayAnimeEnd )
						{
							// スプライトアニメーション再生
							for ( int index = ( int)eSprite.WINDOW_MODEL_CHANGE_02 ; index <= ( int)eSprite.WINDOW_MODEL_CHANGE_02 ; index++)
							{
								m_Sprite[index].AnimPlay( 3 ); 
								m_Sprite[index].AnimSample();
							}
						}
						break;

					//-----------------------------------------------------------------
					// モデルチェンジ入力
					//-----------------------------------------------------------------
					case eProcess.INPUT_MODEL_CHANGE:
						
						// 演出終了
						if ( m_ProcessPlayAnimeEnd )
						{
							// スプライトアニメーション再生
							for ( int index = ( int)eSprite.WINDOW_INPUT_ID_02 ; index <= ( int)eSprite.WINDOW_INPUT_ID_02 ; index++)
							{
								m_Sprite[index].AnimPlay( 3 ); 
								m_Sprite[index].AnimSample();
							}
						}
						break;

					//-----------------------------------------------------------------
					// ユーザーID入力
					//-----------------------------------------------------------------
					case eProcess.INPUT_USER_ID:
						break;

					//-----------------------------------------------------------------
					// 引き継ぎコード入力
					//-----------------------------------------------------------------
					case eProcess.INPUT_CHANGE_ID:
						break;

					//-----------------------------------------------------------------
					// 説明
					//-----------------------------------------------------------------
					case eProcess.GUIDE_MODEL_CHANGE:
						
						// 演出終了
						if ( m_ProcessPlayAnimeEnd )
						{
							// スプライトアニメーション再生
							for ( int index = ( int)eSprite.WINDOW_GUIDE_02 ; index <= ( int)eSprite.WINDOW_GUIDE_02 ; index++)
							{
								m_Sprite[index].AnimPlay( 3 ); 
								m_Sprite[index].AnimSample();
							}
						}
						break;
				}
			}
		}

		// 演出描画設定
		switch ( nextProcess )
		{
			//-----------------------------------------------------------------
			// 項目選択
			//-----------------------------------------------------------------
			case eProcess.SELECT_ITEM:

				// Each SetDraw call activates the target's sprites, buttons and texts;
				// changeProcess together with m_ProcessPlayAnimeStart decides whether the window
				// plays animation 0.
				SetDrawSelectItem( changeProcess );
				break;

			//-----------------------------------------------------------------
			// 選手名入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_WRESTLER_NAME:

				SetDrawInputWrestlerName( changeProcess );
				break;

			//-----------------------------------------------------------------
			// ファイトスタイル入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_WRESTLER_TYPE:

				SetDrawInputWrestlerType( changeProcess );
				break;

			//-----------------------------------------------------------------
			// 選手画像入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_MY_WRESTLER:

				SetDrawInputMyWrestler( changeProcess );
				break;

			//-----------------------------------------------------------------
			// モデルチェンジ選択
			//-----------------------------------------------------------------
			case eProcess.SELECT_MODEL_CHANGE:

				SetDrawSelectModelChange( changeProcess );
				break;

			//-----------------------------------------------------------------
			// モデルチェンジ入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_MODEL_CHANGE:

				SetDrawInputModelChange( changeProcess );
				break;

			//-----------------------------------------------------------------
			// ユーザーID入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_USER_ID:

				SetDrawInputUserID( changeProcess );
				break;

			//-----------------------------------------------------------------
			// 引き継ぎコード入力
			//-----------------------------------------------------------------
			case eProcess.INPUT_CHANGE_ID:

				SetDrawInputChangeID( changeProcess );
				break;

			//-----------------------------------------------------------------
			// 説明
			//-----------------------------------------------------------------
			case eProcess.GUIDE_MODEL_CHANGE:

				SetDrawGuideModelChange( changeProcess );
				break;
		}

		// 演出待ち
		m_Process			= eProcess.WAIT_EFFECT;

		// WAIT_EFFECT replaces the process value the SetDraw call just stored, and the target only
		// takes over when UpdateWaitEffect ends the wait, so its handler does not run during the
		// 0.2 seconds.
		m_NextProcess		= nextProcess;
		m_ProcessTimer		= 0;
	}

	//=========================================================================
	//
	// プロセス アイテム描画セット
	//
	//=========================================================================
	private void SetDrawSelectItem( bool changeProcess = false )
	{
		// スプライト
		for( int i = ( int)eSprite.BG_01 ; i <= ( int)eSprite.PLATE_WRESTLER_TYPE ; i++ )
		{
			// Range BG_01 to PLATE_WRESTLER_TYPE: backgrounds, top bar, the three fields and the
			// name and style plates.
			m_Sprite[i].gameObject.SetActive( true );
		}

		// ボタン
		for( int i = ( int)eButton.OK ; i <= ( int)eButton.MODEL_CHANGE ; i++ )
		{
			// OK and MODEL_CHANGE are the item screen's buttons.
			m_Button[i].SetVisible( true );
		}
		
		// テキスト
		for( int i = ( int)eText.WRESTLER_NAME ; i <= ( int)eText.MY_WRESTLER ; i++ )
		{
			m_Text[i].SetVisible( true );
		}

		// 体型
		string[] wrestlerShape	= new string[]
		{
			MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_SHAPE_JR_HEAVY )	,// ジュニアヘビー級
			MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_SHAPE_HEAVY )	,// ヘビー級
			MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_SHAPE_SUPER_HEAVY ),// スーパーヘビー級
			MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_SHAPE_MACHO )	,// マッチョ
			MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_SHAPE_SUMO )	,// 力士
		};

		// ファイトスタイル
		string[] wrestlerStyle				= new string[]
		{
			MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_STYLE_STRONG ) ,			// ストロング
			MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_STYLE_SUBMISSION ) ,		// サブミッション
			MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_STYLE_STRIKE ) ,		// ストライク
			MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_STYLE_POWER ) ,			// パワー
		};

		// テキスト設定
		m_Text[( int)eText.WRESTLER_NAME].SetText( m_WrestlerName );
		// Shape and style texts are looked up by m_MyWrestler, 0 to 4, and m_WrestlerType, 0 to 3.
		// Both start at 0, so a fresh screen shows the first shape and style; m_WrestlerType 2
		// shows the third style text.
		m_Text[( int)eText.MY_WRESTLER].SetText( wrestlerShape[m_MyWrestler] );
		m_Text[( int)eText.WRESTLER_TYPE].SetText( wrestlerStyle[m_WrestlerType] );

		// Nothing depends on changeProcess here; the item screen draws the same either way.
		if ( changeProcess )
		{
		}

		// プロセス更新
		m_Process				= eProcess.SELECT_ITEM;
	}

	//=========================================================================
	//
	// プロセス 選手名入力描画セット
	//
	//=========================================================================
	private void SetDrawInputWrestlerName( bool changeProcess = false )
	{
		// The name process draws nothing of its own; the keyboard opened by the caller is the
		// whole input.
		if ( changeProcess )
		{

		}

		// プロセス更新
		m_Process				= eProcess.INPUT_WRESTLER_NAME;
	}

	//=========================================================================
	//
	// プロセス ファイトスタイル入力描画セット
	//
	//=========================================================================
	private void SetDrawInputWrestlerType( bool changeProcess = false )
	{
		// スプライト
		for ( int i = ( int)eSprite.WINDOW_WRESTLER_TYPE_01 ; i <= ( int)eSprite.TITLE_WRESTLER_TYPE ; i++ )
		{
			// Frame pieces, the window and its title are activated each time; only the animation
			// depends on the flags.
			m_Sprite[i].gameObject.SetActive( true );
		}

		// 演出再生開始
		if( changeProcess && m_ProcessPlayAnimeStart )
		{
			// スプライトアニメーション再生
			for ( int i = ( int)eSprite.WINDOW_WRESTLER_TYPE_02 ; i <= ( int)eSprite.WINDOW_WRESTLER_TYPE_02 ; i++)
			{
				// Animation 0 plays on WINDOW_WRESTLER_TYPE_02 only when the move asked for an
				// opening animation.
				m_Sprite[i].AnimPlay( 0 ); 
				m_Sprite[i].AnimSample();
			}
		}

		// ボタン
		for( int i = ( int)eButton.WRESTLER_TYPE_01 ; i <= ( int)eButton.WRESTLER_TYPE_04 ; i++ )
		{
			// All four style buttons become visible.
			m_Button[i].SetVisible( true );
		}

		// プロセス更新
		m_Process				= eProcess.INPUT_WRESTLER_TYPE;
	}

	//=========================================================================
	//
	// プロセス 選手画像入力描画セット
	//
	//=========================================================================
	private void SetDrawInputMyWrestler( bool changeProcess = false )
	{
		// スプライト
		for ( int i = ( int)eSprite.WINDOW_MY_WRESTLER_01 ; i <= ( int)eSprite.TITLE_MY_WRESTLER ; i++ )
		{
			// Same layout as the style window, with five body buttons.
			m_Sprite[i].gameObject.SetActive( true );
		}

		// 演出再生開始
		if( changeProcess && m_ProcessPlayAnimeStart )
		{
			// スプライトアニメーション再生
			for ( int i = ( int)eSprite.WINDOW_MY_WRESTLER_02 ; i <= ( int)eSprite.WINDOW_MY_WRESTLER_02 ; i++)
			{
				m_Sprite[i].AnimPlay( 0 ); 
				m_Sprite[i].AnimSample();
			}
		}

		// ボタン
		for( int i = ( int)eButton.MY_WRESTLER_01 ; i <= ( int)eButton.MY_WRESTLER_05 ; i++ )
		{
			m_Button[i].SetVisible( true );
		}

		// プロセス更新
		m_Process				= eProcess.INPUT_MY_WRESTLER;
	}

	/// <summary>
	/// Model change menu: activates BLACK through WINDOW_MODEL_CHANGE_03, plays animation 0 on
	/// WINDOW_MODEL_CHANGE_02 when allowed, and shows the GUIDE_MODEL_CHANGE, INPUT_CHANGE_ID and
	/// CLOSE buttons.
	/// </summary>
	private void SetDrawSelectModelChange( bool changeProcess = false )
	{
		// スプライト
		for ( int i = ( int)eSprite.BLACK ; i <= ( int)eSprite.WINDOW_MODEL_CHANGE_03 ; i++ )
		{
			m_Sprite[i].gameObject.SetActive( true );
		}

		// 演出再生開始
		if( changeProcess && m_ProcessPlayAnimeStart )
		{
			// スプライトアニメーション再生
			for ( int i = ( int)eSprite.WINDOW_MODEL_CHANGE_02 ; i <= ( int)eSprite.WINDOW_MODEL_CHANGE_02 ; i++)
			{
				m_Sprite[i].AnimPlay( 0 ); 
				m_Sprite[i].AnimSample();
			}
		}

		// ボタン
		for( int i = ( int)eButton.GUIDE_MODEL_CHANGE ; i <= ( int)eButton.CLOSE ; i++ )
		{
			m_Button[i].SetVisible( true );
		}

		// プロセス更新
		m_Process				= eProcess.SELECT_MODEL_CHANGE;
	}

	/// <summary>
	/// ID entry window. BLACK is activated on its own because it lies outside the
	/// WINDOW_INPUT_ID_01 to CHANGE_ENTRY_FIELD_02 range in eSprite.
	/// </summary>
	private void SetDrawInputModelChange( bool changeProcess = false )
	{
		// スプライト
		for ( int i = ( int)eSprite.BLACK ; i <= ( int)eSprite.BLACK ; i++ )
		{
			m_Sprite[i].gameObject.SetActive( true );
		}
		// Range covering the three frame pieces, both label sprites, both plates and both entry
		// fields.
		for ( int i = ( int)eSprite.WINDOW_INPUT_ID_01 ; i <= ( int)eSprite.CHANGE_ENTRY_FIELD_02 ; i++ )
		{
			m_Sprite[i].gameObject.SetActive( true );
		}

		// 演出再生開始
		if( changeProcess && m_ProcessPlayAnimeStart )
		{
			// スプライトアニメーション再生
			for ( int i = ( int)eSprite.WINDOW_INPUT_ID_02 ; i <= ( int)eSprite.WINDOW_INPUT_ID_02 ; i++)
			{
				m_Sprite[i].AnimPlay( 0 ); 
				m_Sprite[i].AnimSample();
			}
		}

		// ボタン
		for( int i = ( int)eButton.CHANGE_NO ; i <= ( int)eButton.CHANGE_YES ; i++ )
		{
			// CHANGE_NO and CHANGE_YES are adjacent in eButton, so this range shows exactly those
			// two.
			m_Button[i].SetVisible( true );
		}

		// テキスト
		for( int i = ( int)eText.USER_ID ; i <= ( int)eText.CHANGE_ID ; i++ )
		{
			m_Text[i].SetVisible( true );
		}

		// テキスト設定
		m_Text[( int)eText.USER_ID].SetText( m_UserID );
		// Stored values are written back, so reopening shows what was typed before.
		m_Text[( int)eText.CHANGE_ID].SetText( m_ChangeID );

		// プロセス更新
		m_Process				= eProcess.INPUT_MODEL_CHANGE;
	}

	/// <summary>
	/// No drawing; the keyboard is the input, and the ID window stays up behind it.
	/// </summary>
	private void SetDrawInputUserID( bool changeProcess = false )
	{
		if ( changeProcess )
		{
		}

		// プロセス更新
		m_Process				= eProcess.INPUT_USER_ID;
	}

	/// <summary>
	/// Same as the user ID entry: no drawing of its own.
	/// </summary>
	private void SetDrawInputChangeID( bool changeProcess = false )
	{
		if ( changeProcess )
		{
		}

		// プロセス更新
		m_Process				= eProcess.INPUT_CHANGE_ID;
	}

	/// <summary>
	/// Guide window: activates its pieces, loads and sizes the text, and sets up the scroll range
	/// and bar from the text's line count.
	/// </summary>
	private void SetDrawGuideModelChange( bool changeProcess = false )
	{
		// スプライト
		for ( int i = ( int)eSprite.WINDOW_GUIDE_01 ; i <= ( int)eSprite.GUIDE_SCROLL_BUTTON_BASE ; i++ )
		{
			m_Sprite[i].gameObject.SetActive( true );
		}

		// 演出再生開始
		if( changeProcess && m_ProcessPlayAnimeStart )
		{
			// スプライトアニメーション再生
			for ( int i = ( int)eSprite.WINDOW_GUIDE_02 ; i <= ( int)eSprite.WINDOW_GUIDE_02 ; i++)
			{
				m_Sprite[i].AnimPlay( 0 ); 
				m_Sprite[i].AnimSample();
			}
		}

		// ボタン
		for( int i = ( int)eButton.GUIDE_CLOSE ; i <= ( int)eButton.GUIDE_CLOSE ; i++ )
		{
			m_Button[i].SetVisible( true );
		}

		// 説明文のテキスト数
		int textNum = 0;

		// 説明文
		int textIndex = (int)eText.GUIDE_CHANGE;
		// Activates the text object itself, not only its visible flag, before setting its content.
		m_Text[textIndex].gameObject.SetActive(true);
		// テキスト設定
		string description = string.Empty;
		// The whole guide comes from the m_GuideChangeText asset each time the guide opens.
		description = m_GuideChangeText.text;

		// テキスト設定
		m_Text[textIndex].SetText(description);
		// Line spacing 0.7 and size 0.5 are set on every open, overriding the 0.6 size given in
		// phaseLoadData.
		m_Text[textIndex].SetLineSpacing(0.7f);
		m_Text[textIndex].SetSize(0.5f);
		m_Text[textIndex].gameObject.layer = 25;

		// テキスト数をカウント
		string[] temp = description.Split('\n');
		// Line count is the number of pieces after splitting on '\n', so a trailing newline adds
		// one line.
		textNum = temp.Length;

		// スクロール数(初期表示)
		float windowInHeight = GUIDE_WINDOW_HEIGHT;
		// 22 per line: 30 lines give 660, minus the 370 visible leaves 290 to scroll.
		float allHeight = textNum * 22f;
		// With 16 lines the text height is 352 and this value is -18; from 17 lines on it is
		// positive.
		float scrollHeight = allHeight - windowInHeight;

		int swipeIndex = (int)eSwipe.SCROLL_GUIDE_CHANGE;
		int buttonIndex = (int)eScrollButton.SCROLL_GUIDE_CHANGE;

		// 演出再生開始
		if (changeProcess) {
			// スクロール設定
			float setScrollBottom = scrollHeight * -1f;
			// The bottom limit is the negated scroll height, -290 in the 30-line example, and the
			// top limit is 0.
			float setScrollLimit = 0f;

			m_Scroll[swipeIndex] = 0f;
			// Every call in this class passes true for changeProcess, so the guide always opens
			// scrolled to the top.
			m_InputSwipe[swipeIndex].ResetScroll();
			// Looping is turned off in both directions before the limits are set.
			m_InputSwipe[swipeIndex].SetScrollLoop(false, false);
			m_InputSwipe[swipeIndex].Initialize(setScrollBottom, setScrollLimit, m_Scroll[swipeIndex]);
		}

		// スクロールボタン描画
		m_ScrollButton[buttonIndex].SetVisible( true );

		// 演出再生開始
		if( changeProcess ) {
			// The bar compares the full text height with the 370 visible and starts at the reset
			// scroll of 0.
			float allWindowSize = windowInHeight;							// マスク部の長さ
			float allScrollSize = allHeight;								// スクロールバー全部の長さ
			// Replaces the fixed length and range the button was built with in phaseLoadData.
			m_ScrollButton[buttonIndex].ChangeDispParam(allScrollSize, allWindowSize, m_Scroll[swipeIndex] );
		}

		// プロセス更新
		m_Process				= eProcess.GUIDE_MODEL_CHANGE;
	}


	/// <summary>
	/// 項目描画クリア
	/// </summary>
	private void ClearDrawSelectItem()
	{
		// スプライト
		for( int i = ( int)eSprite.BG_01 ; i <= ( int)eSprite.PLATE_WRESTLER_TYPE ; i++ )
		{
			// Hides the same sprite, button and text ranges that SetDrawSelectItem activates.
			m_Sprite[i].gameObject.SetActive( false );
		}

		// ボタン
		for( int i = ( int)eButton.OK ; i <= ( int)eButton.MODEL_CHANGE ; i++ )
		{
			m_Button[i].SetVisible( false );
		}
		
		// テキスト
		for( int i = ( int)eText.WRESTLER_NAME ; i <= ( int)eText.MY_WRESTLER ; i++ )
		{
			m_Text[i].SetVisible( false );
		}
	}

	//=========================================================================
	//
	// アイテム描画をクリア 選手名入力描画セット
	//
	//=========================================================================
	private void ClearDrawInputWrestlerName()
	{
	}

	/// <summary>
	/// Hides the style window pieces and its four buttons; the scene keeps the last chosen style.
	/// </summary>
	private void ClearDrawInputWrestlerType()
	{
		// スプライト
		for ( int i = ( int)eSprite.WINDOW_WRESTLER_TYPE_01 ; i <= ( int)eSprite.TITLE_WRESTLER_TYPE ; i++ )
		{
			m_Sprite[i].gameObject.SetActive( false );
		}

		// ボタン
		for( int i = ( int)eButton.WRESTLER_TYPE_01 ; i <= ( int)eButton.WRESTLER_TYPE_04 ; i++ )
		{
			m_Button[i].SetVisible( false );
		}
	}

	/// <summary>
	/// Hides the body window and its five buttons; the chosen model stays shown.
	/// </summary>
	private void ClearDrawInputMyWrestler()
	{
		// スプライト
		for ( int i = ( int)eSprite.WINDOW_MY_WRESTLER_01 ; i <= ( int)eSprite.TITLE_MY_WRESTLER ; i++ )
		{
			m_Sprite[i].gameObject.SetActive( false );
		}

		// ボタン
		for( int i = ( int)eButton.MY_WRESTLER_01 ; i <= ( int)eButton.MY_WRESTLER_05 ; i++ )
		{
			m_Button[i].SetVisible( false );
		}
	}

	/// <summary>
	/// Hides BLACK, the menu window pieces and its three buttons.
	/// </summary>
	private void ClearDrawSelectModelChange()
	{
		// スプライト
		for ( int i = ( int)eSprite.BLACK ; i <= ( int)eSprite.WINDOW_MODEL_CHANGE_03 ; i++ )
		{
			m_Sprite[i].gameObject.SetActive( false );
		}

		// ボタン
		for( int i = ( int)eButton.GUIDE_MODEL_CHANGE ; i <= ( int)eButton.CLOSE ; i++ )
		{
			m_Button[i].SetVisible( false );
		}
	}

	/// <summary>
	/// Hides BLACK, the whole ID window range, both buttons and both ID texts.
	/// </summary>
	private void ClearDrawInputModelChange()
	{
		// スプライト
		for ( int i = ( int)eSprite.BLACK ; i <= ( int)eSprite.BLACK ; i++ )
		{
			m_Sprite[i].gameObject.SetActive( false );
		}
		for ( int i = ( int)eSprite.WINDOW_INPUT_ID_01 ; i <= ( int)eSprite.CHANGE_ENTRY_FIELD_02 ; i++ )
		{
			m_Sprite[i].gameObject.SetActive( false );
		}

		// ボタン
		for( int i = ( int)eButton.CHANGE_NO ; i <= ( int)eButton.CHANGE_YES ; i++ )
		{
			m_Button[i].SetVisible( false );
		}

		// テキスト
		for( int i = ( int)eText.USER_ID ; i <= ( int)eText.CHANGE_ID ; i++ )
		{
			m_Text[i].SetVisible( false );
		}
	}

	/// <summary>
	/// Nothing to hide; the ID window belongs to INPUT_MODEL_CHANGE.
	/// </summary>
	private void ClearDrawInputUserID()
	{
	}

	private void ClearDrawInputChangeID()
	{
	}

	/// <summary>
	/// Hides the guide pieces and close button; its text and scroll button are children of
	/// WINDOW_GUIDE_02 and disappear with it.
	/// </summary>
	private void ClearDrawGuideModelChange()
	{
		// スプライト
		for ( int i = ( int)eSprite.WINDOW_GUIDE_01 ; i <= ( int)eSprite.GUIDE_SCROLL_BUTTON_BASE ; i++ )
		{
			m_Sprite[i].gameObject.SetActive( false );
		}

		// ボタン
		for( int i = ( int)eButton.GUIDE_CLOSE ; i <= ( int)eButton.GUIDE_CLOSE ; i++ )
		{
			m_Button[i].SetVisible( false );
		}
	}
	
	//=========================================================================
	// フェーズ切り替え
	//=========================================================================
	private void ChangePhase( ePhase phase , ePhase next = ePhase.NULL )
	{
		// Sets the phase and the follow-up together; the default NULL follow-up discards any
		// earlier one. Clearing m_InitPhase makes the new phase run its entry work on the next
		// Update.
		m_Phase		= phase;
		m_NextPhase	= next;

		// フェーズ初期化フラグ処理
		m_InitPhase	= false;
	}

	//=========================================================================
	// 初期化
	//=========================================================================
	private void InitEdit( int myWrestler )
	{
		// These locals are used as cells of the icon table.
		int ShapesStart		= 131;
		int ShapesEnd		= 233;

		// FacesStart holds 313, so column 8 is the same in all five icon rows.
		int ColorsStart		= 243;
		
		int FacesStart		= 313;
		int FacesEnd		= 318;

		int WristAngle1		= 506;
		int WristAngle2		= 395;
		
		// 体型に応じて変更する[JR,HV,SHV,MACHO,SUMO]

		int [,] editPartsID	= new int[,]
		{
			{ 8,		104,		233,		143,	131,	243,	0,		258,		313,	318,	506,	329,		373,		395,		0,		411,	0, },
			{ 5,		105,		233,		145,	131,	243,	0,		258,		313,	318,	506,	329,		372,		395,		0,		411,	0, },
			{ 8,		106,		233,		149,	131,	243,	0,		258,		313,	318,	506,	330,		374,		395,		0,		411,	0, },
			{ 3,		107,		233,		148,	131,	243,	0,		258,		313,	318,	506,	331,		373,		395,		0,		411,	0, },
			{ 5,		108,		233,		148,	131,	243,	0,		258,		313,	318,	506,	331,		373,		395,		0,		411,	0, },
		};
		
		// One row per eBody with 17 part IDs, written in eEditPartsType order 0 to 16; myWrestler
		// has to be from 0 to 4 or the row index is out of range. The chosen row is copied whole
		// into UserData.
		for ( int i = 0 ; i < 17 ; i++ )
		{
			MonoSingleton<UserData>.instance.SetEditPartsId( ( BattleConst.eEditPartsType )i , editPartsID[myWrestler , i] );
		}
		
		// 16 icon IDs per row in eEditPartsCategory order, again picked by body.
		int[,] editPartsIconID		= new int[,]
		{
			{ 0,		8,			104,		ShapesStart,		143,	ShapesEnd,	ColorsStart,	258,		313,	329,		373,		WristAngle2,			411,	0,		FacesEnd,WristAngle1 },
			{ 0,		5,			105,		ShapesStart,		145,	ShapesEnd,	ColorsStart,	258,		313,	329,		372,		WristAngle2,			411,	0,		FacesEnd,WristAngle1 },
			{ 0,		8,			106,		ShapesStart,		149,	ShapesEnd,	ColorsStart,	258,		313,	330,		374,		WristAngle2,			411,	0,		FacesEnd,WristAngle1 },
			{ 0,		3,			107,		ShapesStart,		148,	ShapesEnd,	ColorsStart,	258,		313,	331,		373,		WristAngle2,			411,	0,		FacesEnd,WristAngle1 },
			{ 0,		5,			108,		ShapesStart,		148,	ShapesEnd,	ColorsStart,	258,		FacesStart,	331,		373,		WristAngle2,			411,	0,		FacesEnd,WristAngle1 },
		};

		// The same body row as for the parts, copied one category at a time.
		for ( int i = 0 ; i < 16 ; i++ )
		{
			MonoSingleton<UserData>.instance.SetEditPartsIconId( ( BattleConst.eEditPartsCategory )i , editPartsIconID[myWrestler , i] );
		}
	}
	
	//=========================================================================
	// 初期化
	//=========================================================================
	private void InitSkill( int wrestlerType )
	{
		// ファイトスタイルに応じた必殺技を設定する
		switch( wrestlerType )
		{
			// ストロング
			case 0 :
			{
				// Style 0 sets skills 3, 11 and 27 and queues 27 as the skill to add; each case
				// likewise queues its Skill3.
				MonoSingleton<UserData>.instance.Skill1			=   3;
				MonoSingleton<UserData>.instance.Skill2			=  11;
				MonoSingleton<UserData>.instance.Skill3			=  27;
				m_AddHaveSkillID = MonoSingleton<UserData>.instance.Skill3;
				break;
			}
			// サブミッション
			case 1 :
			{
				// A style outside 0 to 3 matches no case, so the skills keep their earlier values
				// and the queued skill stays as it was.
				MonoSingleton<UserData>.instance.Skill1			=  10;
				MonoSingleton<UserData>.instance.Skill2			=   7;
				MonoSingleton<UserData>.instance.Skill3			=  29;
				m_AddHaveSkillID = MonoSingleton<UserData>.instance.Skill3;
				break;
			}
			// ストライク
			case 2 :
			{
				MonoSingleton<UserData>.instance.Skill1			=  12;
				MonoSingleton<UserData>.instance.Skill2			=   7;
				MonoSingleton<UserData>.instance.Skill3			=  13;
				m_AddHaveSkillID = MonoSingleton<UserData>.instance.Skill3;
				break;
			}
			// パワー
			case 3 :
			{
				MonoSingleton<UserData>.instance.Skill1			=   5;
				MonoSingleton<UserData>.instance.Skill2			=   6;
				MonoSingleton<UserData>.instance.Skill3			=  22;
				m_AddHaveSkillID = MonoSingleton<UserData>.instance.Skill3;
				break;
			}
		}

		// Deck count 5 and deck 0 selected, written before the decks are filled.
		MonoSingleton<UserData>.instance.DeckNum			= 5;
		MonoSingleton<UserData>.instance.SelectDeck			= 0;

		// Decks 0 through 9 each get Skill1, Skill2 and Skill3 in slots 0, 1 and 2; for style 2
		// every deck becomes 12, 7, 13.
		for ( int i = 0 ; i < 10 ; i++ )
		{
			MonoSingleton<UserData>.instance.SetDeckSkillId( i , 0 , MonoSingleton<UserData>.instance.Skill1 );
			MonoSingleton<UserData>.instance.SetDeckSkillId( i , 1 , MonoSingleton<UserData>.instance.Skill2 );
			MonoSingleton<UserData>.instance.SetDeckSkillId( i , 2 , MonoSingleton<UserData>.instance.Skill3 );
		}
	}
}
