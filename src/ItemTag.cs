/*
 * Runs a Unity item screen as a per-frame phase state machine that Update dispatches on m_Phase.
 * At start it requests seven kinds of server data one by one, builds the sprites, buttons, texts
 * and result icons, and fades in. In MAIN it polls the main menu interface, the item tab and the
 * item-use window through their ConnectData conditions, stores the chosen IDs and counts in
 * fields, and switches to a communication phase that sends one MenuServerDataMan request and
 * returns once IsComplete is true. A gacha ticket goes through two confirm checks and then a gate
 * animation, driven by an effect-task machine that runs alongside a network sub-task. Leaving the
 * screen always passes through the user-data update, a fade-out and NEXT_LEVEL, which picks the
 * scene to load from s_SourceScene.
 */
using UnityEngine;

// アイテム
public class ItemTag : MonoBehaviour
{
	//============================================================
	//
	// 定数
	//
	//============================================================

	// レイアウトファイル名
	private const string TITLE_PLATE_FILE_NAME				= "Ui/Textures/Gacha/gacha_03";
	/// <summary>
	/// The money and gold icons share this texture file and differ only in the sprite name that
	/// SetDrawGetItem and SetDrawGetItemResult pass to ChangeSpriteTexture.
	/// </summary>
	private const string ICON_MONEY_FILE_NAME				= "Ui/Textures/Gacha/gacha_03";
	private const string ICON_GOLD_FILE_NAME				= "Ui/Textures/Gacha/gacha_03";

	// プレイヤーの位置と回転制御
	private const float MAX_PLAYER_POS_X					= -0.50f;
	private const float MAX_PLAYER_POS_Y					= -1.15f;		// 外から指定するため、参照はしない
	private const float MAX_PLAYER_POS_Z					=  3.80f;
	private const float MIN_PLAYER_POS_RATE					=  0.30f;
	/// <summary>
	/// The model position is MIN plus DIF times pinchRate, where pinchRate is 1 - pinch /
	/// PINCH_MAX. A pinch of 0 gives x = -0.15 + -0.35 = -0.50 and z = 1.14 + 2.66 = 3.80, the same
	/// values as the MAX constants. A pinch of 100 gives the MIN values. The initial pinch of 40
	/// gives a rate of 0.6, so x = -0.36 and z = 2.736.
	/// </summary>
	private const float MIN_PLAYER_POS_X					= -0.15f;
	private const float MIN_PLAYER_POS_Y					= -1.15f;		// 外から指定するため、参照はしない
	private const float MIN_PLAYER_POS_Z					=  1.14f;
	private const float DIF_PLAYER_POS_X					= -0.35f;
	private const float DIF_PLAYER_POS_Y					=  0.00f;
	private const float DIF_PLAYER_POS_Z					=  2.66f;
	/// <summary>
	/// phaseInitDisp writes this rotation, but UpdatePlayerModel runs in the same call and sets the
	/// rotation again from the swipe scroll value.
	/// </summary>
	private const float INIT_PLAYER_ROT_Y					= 172.00f;
	private const float PLAYER_ROTATE_RATE					=  2.00f;
	// カメラの位置制御
	private const float CAMERA_Y_INIT_RATE					=  0.60f;
	private const float CAMERA_Y_MAX						=  0.30f;
	/// <summary>
	/// UpdatePlayerModel turns the vertical scroll v (the scroll divided by 200) into moveV = -1 *
	/// 2 - (-1 - v), which is v - 1. The model's y is then -1.45 - moveV.
	/// </summary>
	private const float CAMERA_MOVE_Y_MAX					= -1.00f;
	// カメラの位置制御に使う割合を指定するタッチスクリーン座標値
	private const float CAMERA_MOVE_Y_SCREEN				=200.00f;
	
	// ピンチ領域
	private const float PINCH_MIN							=  0.00f;		// 手前向き
	private const float PINCH_MAX							=100.00f;		// 奥向き
	/// <summary>
	/// The starting pinch. UpdatePlayerModel reads it through GetPinch, so 40 out of 100 sets the
	/// first model position at 60 percent of the DIF range beyond the MIN point.
	/// </summary>
	private const float PINCH_INIT							= 40.00f;
	/// <summary>
	/// PINCH_RATE is handed to InputPinch.Initialize together with the range and the start value,
	/// and nothing else reads it.
	/// </summary>
	private const float PINCH_RATE							=  0.30f;

	// 所持アイテムリスト
	private const int GACHA_ITEM_LIST_LINE_NUM				= 5;
	/// <summary>
	/// Row spacing of the result grid, which has five icons per row. When the result fits in one
	/// row, SetDrawGetItemResult shifts every result icon by half of this height, 80.
	/// </summary>
	private const float GACHA_ITEM_LIST_HEIGHT				= 160.00f;		// 表示高さ

	// アニメーション時間
	private const float GATE_ANIME_OPEN_TIME				= 0.66f;		// ゲートが開き始める時間
	/// <summary>
	/// These are seconds on m_EffectTime within one effect task. Each is tested as oldTime &lt; T
	/// &lt;= m_EffectTime, so its action fires in exactly one frame, the frame in which the timer
	/// crosses T.
	/// </summary>
	private const float GET_ITEM_APPEAR_TIME				= 2.85f;

	//============================================================
	//
	// 列挙
	//
	//============================================================

	// 次シーン
	public enum eNextScene
	{
		/// <summary>
		/// phaseNextLevel reads m_NextScene only for MAIN_MENU, PURCHASE and GACHA. For MAIN_MENU
		/// it then reads the static s_SourceScene to choose which of the other scenes to load.
		/// </summary>
		MAIN_MENU = 0,
		MAP,
		ONLINE,
		REGULATION,
		RAID,
		G1,
		STAR,
		PURCHASE,
		GACHA,
		
		MAX,
		NULL		= -1
	}

	// 前回シーン
	public	static	eNextScene	s_SourceScene	= eNextScene.MAIN_MENU;

	// ロードデータ種類
	private enum eLoadKind
	{
		/// <summary>
		/// The order must match the request list built in phaseCommunication, because m_LoadDataNum
		/// indexes that list from 0 up to MAX - 1.
		/// </summary>
		PERFORMANCE = 0,	// 実況
		VOICE,				// 音声
		HAVE_PERFORMANCE,	// 保有中の実況
		HAVE_VOICE,			// 保有中の音声
		SHOP_ITEM,			// 所持消費アイテム
		GACHA,				// ガチャ
		GACHA_ITEM,			// ガチャアイテム

		MAX,
		NULL		= -1
	}

	// アニメーション
	enum eAnime
	{
		/// <summary>
		/// START waits for animation 0 of the window's middle sprite to finish, and END waits for
		/// animation 3. NULL means no window animation is pending, and input is then accepted.
		/// </summary>
		START = 0,			// 開始
		END,				// 終了

		MAX,
		NULL		= -1
	}

	// スワイプ
	enum eSwipe
	{
		/// <summary>
		/// There is only one swipe, so m_InputSwipe has one entry. The same swipe turns the model
		/// horizontally and moves it vertically.
		/// </summary>
		ROTATE_PLAYER = 0,	// プレイヤー回転

		MAX,
		NULL		= -1
	}

	// ボタン
	enum eButton
	{
		/// <summary>
		/// Indexes m_Button. Range loops rely on this order: CLOSE, NO and YES are contiguous, and
		/// so are SKIP and BACK. phaseLoadData creates exactly six buttons, each taking two
		/// consecutive entries of the button layout.
		/// </summary>
		CONFIRM_PLAY_GACHA_CLOSE = 0,
		CONFIRM_PLAY_GACHA_NO,
		CONFIRM_PLAY_GACHA_YES,

		SKIP_GET_ITEM_RESULT,
		BACK_GET_ITEM_RESULT,

		MESSAGE_COUNT_UP_CLOSE,

		MAX,
		NULL		= -1
	}

	// テキスト
	enum eText
	{
		/// <summary>
		/// Indexes m_Text and the per-text pos and layerArray tables in phaseLoadData.
		/// ClearDrawGetItem hides GET_ITEM through MESSAGE_COUNT_UP as one range.
		/// </summary>
		MESSAGE = 0,
		CONFIRM_PLAY_GACHA,
		GET_ITEM,
		MESSAGE_COUNT_UP,

		MAX
	}

	// レイアウト
	enum eLayout
	{
		/// <summary>
		/// The order must match the entries in m_SpriteLayout, and MAX is the entry count handed to
		/// CreateSpriteInitArray. The first entries mirror eSprite one to one, so ICON_GET_ITEM_NEW
		/// equals eSprite.MAX, the index phaseLoadData uses for the NEW icon.
		/// </summary>
		START = 0,

		PLATE_ITEM = START,					// [PlateItem]										プレート
		PLATE_TITLE_ITEM,					// [PlateTitleItem]									プレートのタイトル
		WINDOW_QUESTION_PLAY_GACHA_01,		// [WindowQuestionPlayGacha]
		WINDOW_QUESTION_PLAY_GACHA_02,		// [WindowQuestionPlayGacha]
		WINDOW_QUESTION_PLAY_GACHA_03,		// [WindowQuestionPlayGacha]
		BG_GET_EFFECT_01,					// [BgGetEffect]
		BG_GET_EFFECT_02,					// [BgGetEffect]
		BG_GET_EFFECT_03,					// [BgGetEffect]
		FLASH_01,							// [Flash]
		FLASH_02,							// [Flash]
		FADE_WHITE,							// [FadeWhite]
		FADE_BLACK,							// [FadeBlack]
		WINDOW_GET_ITEM,					// [WindowGetItem]
		ICON_GET_ITEM,						// [IconGetItem]									獲得したアイテムアイコン
		LOGO_SKILL,							// [LogoSkill]										技

		LOGO_SKILL_FLASH,					// [LogoSkillFlash]									光
		LOGO_SKILL_GET,						// [LogoSkillGet]									技獲得
		LOGO_SKILL_GET_FLASH,				// [LogoSkillGetFlash]								光
		LOGO_PERFORMANCE,					// [LogoPerformance]								実況
		LOGO_PERFORMANCE_FLASH,				// [LogoPerformanceFlash]							光
		LOGO_PERFORMANCE_GET,				// [LogoPerformanceGet]								実況獲得
		LOGO_PERFORMANCE_GET_FLASH,			// [LogoPerformanceGetFlash]						光
		LOGO_VOICE,							// [LogoVoice]										音声
		LOGO_VOICE_FLASH,					// [LogoVoiceFlash]									光
		LOGO_VOICE_GET,						// [LogoVoiceGet]									音声獲得
		
		LOGO_VOICE_GET_FLASH,				// [LogoVoiceGetFlash]								光
		LOGO_ITEM,							// [LogoItem]										アイテム
		LOGO_ITEM_FLASH,					// [LogoItemFlash]									光
		LOGO_ITEM_GET,						// [LogoItemGet]									アイテム獲得
		LOGO_ITEM_GET_FLASH,				// [LogoItemGetFlash]								光
		LOGO_COSTUME,						// [LogoCostume]									コスチューム
		LOGO_COSTUME_FLASH,					// [LogoCostumeFlash]								光
		LOGO_COSTUME_GET,					// [LogoCostumeGet]									コスチューム獲得
		LOGO_COSTUME_GET_FLASH,				// [LogoCostumeGetFlash]							光
		WINDOW_MESSAGE_COUNT_UP_01,			// [WindowMessageCountUp]							回数増加
		
		WINDOW_MESSAGE_COUNT_UP_02,			// [WindowMessageCountUp]							回数増加
		WINDOW_MESSAGE_COUNT_UP_03,			// [WindowMessageCountUp]							回数増加
		GATE_01,							// [GetItemGate]
		GATE_02,							// [GetItemGate]
		ICON_GET_ITEM_NEW,					// [IconGetItem]									NEW

		MAX
	}

	// アイコン
	enum eIcon
	{
		/// <summary>
		/// Indexes m_Icon and m_IconSpriteLayout. The sprite init for an icon is found at
		/// eSprite.MAX plus the icon index.
		/// </summary>
		GET_ITEM_NEW,

		MAX,
		NULL		= -1
	}

	// ネットワークタスク
	enum eNetworkTask
	{
		/// <summary>
		/// Sub-state of phaseEffectGacha. REQUEST retries the Request call every frame until it
		/// returns true. COMMUNICATION polls IsComplete. WAIT and FINISH do nothing. GATE_END sets
		/// the task back to NULL.
		/// </summary>
		WAIT = 0,		// タスクなし
		REQUEST,		// ガチャ要求中
		COMMUNICATION,	// 通信中
		FINISH,			// 完了

		MAX,
		NULL		= -1
	}

	// エフェクトタスク
	enum eEffectTask
	{
		/// <summary>
		/// The usual order is GATE_START, then GET_ITEM once per won item, with one of the two
		/// skill messages in between when it applies. Next comes GET_ITEM_RESULT when two or more
		/// items were won, and finally GATE_END.
		/// </summary>
		GATE_START = 0,			// ゲートが開く
		GET_ITEM,				// アイテムが当たる
		MESSAGE_SKILL_ADD_COUNT,// 回数が増加したスキルの説明を表示する
		MESSAGE_SKILL_DISCIPLINE,// 入門で獲得したスキルの説明を表示する
		GET_ITEM_RESULT,		// 当たったアイテムの一覧を表示する
		GATE_END,				// ゲートが閉じる

		MAX,
		NULL		= -1
	}

	// フェーズ
	private enum ePhase
	{
		/// <summary>
		/// Each value has one handler in Update. NULL and MAX have none, so the screen does nothing
		/// until ChangePhase sets a real phase.
		/// </summary>
		COMMUNICATION = 0,							// 通信中(サーバーから実況/音声/所持アイテムのデータを取得する)
		LOAD_DATA,									// 初期データ取得
		INIT_DISP,									// 初期状態表示

		MAIN,										// メイン

		DISP_MESSAGE_NOT_USE_ITEM,					// 使用できないアイテムである事を表示する
		SKILL_COUNT_UP_ITEM,						// 消耗アイテムで技の回数を増やす
		SKILL_DISCIPLINE_ITEM,						// 消耗アイテムで技に入門する
		TAG_BONUS_SELECT_ITEM,						// タッグのボーナスを選択する
		SELECT_RECHARGE,							// 回復選択
		CONFIRM_PLAY_GACHA_ALL_MAX,					// ガチャを引く前に全部が最大だと伝える
		CONFIRM_PLAY_GACHA_ALL_GET,					// ガチャを引く前に全部が取得済みだと伝える
		EFFECT_GACHA,								// ガチャのエフェクト
		COMMUNICATION_BUY_SHOP_ITEM,				// ショップのアイテムを購入する
		COMMUNICATION_USE_CONSUME_ITEM,				// 消耗アイテムを使用する
		COMMUNICATION_USE_CONSUME_ITEM_COUNT_UP,	// 消耗アイテムで技の回数を増やす
		COMMUNICATION_USE_CONSUME_ITEM_DISCIPLINE,	// 消耗アイテムで技に入門する
		COMMUNICATION_USE_CONSUME_ITEM_TAG_BONUS,	// 消耗アイテムでタッグの連帯ボーナスを調整する
		COMMUNICATION_SELL_CONSUME_ITEM,			// 消耗アイテムを売却する
		COMMUNICATION_UPDATE_USER_DATA,				// ユーザーデータを更新する

		TUTORIAL,									// チュートリアルを表示する
		FADE_IN,									// フェードイン
		FADE_OUT,									// フェードアウト
		WAIT,										// 待ち
		NEXT_LEVEL,									// 次シーンへ
		
		MAX,
		NULL		= -1
	}

	// スプライト
	enum eSprite
	{
		/// <summary>
		/// Indexes m_Sprite. Many loops walk inclusive ranges of this enum, such as
		/// WINDOW_QUESTION_PLAY_GACHA_01 to GATE_02, BG_GET_EFFECT_01 to FLASH_02 and LOGO_SKILL to
		/// LOGO_COSTUME_GET_FLASH, so inserting or moving a value changes which sprites those loops
		/// touch.
		/// </summary>
		PLATE_ITEM = 0,						// [PlateItem]										プレート
		PLATE_TITLE_ITEM,					// [PlateTitleItem]									プレートのタイトル
		WINDOW_QUESTION_PLAY_GACHA_01,		// [WindowQuestionPlayGacha]
		WINDOW_QUESTION_PLAY_GACHA_02,		// [WindowQuestionPlayGacha]
		WINDOW_QUESTION_PLAY_GACHA_03,		// [WindowQuestionPlayGacha]
		BG_GET_EFFECT_01,					// [BgGetEffect]
		BG_GET_EFFECT_02,					// [BgGetEffect]
		BG_GET_EFFECT_03,					// [BgGetEffect]
		FLASH_01,							// [Flash]
		FLASH_02,							// [Flash]
		FADE_WHITE,							// [FadeWhite]
		FADE_BLACK,							// [FadeBlack]
		WINDOW_GET_ITEM,					// [WindowGetItem]
		ICON_GET_ITEM,						// [IconGetItem]									獲得したアイテムアイコン
		LOGO_SKILL,							// [LogoSkill]										技

		LOGO_SKILL_FLASH,					// [LogoSkillFlash]									光
		LOGO_SKILL_GET,						// [LogoSkillGet]									技獲得
		LOGO_SKILL_GET_FLASH,				// [LogoSkillGetFlash]								光
		LOGO_PERFORMANCE,					// [LogoPerformance]								実況
		LOGO_PERFORMANCE_FLASH,				// [LogoPerformanceFlash]							光
		LOGO_PERFORMANCE_GET,				// [LogoPerformanceGet]								実況獲得
		LOGO_PERFORMANCE_GET_FLASH,			// [LogoPerformanceGetFlash]						光
		LOGO_VOICE,							// [LogoVoice]										音声
		LOGO_VOICE_FLASH,					// [LogoVoiceFlash]									光
		LOGO_VOICE_GET,						// [LogoVoiceGet]									音声獲得
		
		LOGO_VOICE_GET_FLASH,				// [LogoVoiceGetFlash]								光
		LOGO_ITEM,							// [LogoItem]										アイテム
		LOGO_ITEM_FLASH,					// [LogoItemFlash]									光
		LOGO_ITEM_GET,						// [LogoItemGet]									アイテム獲得
		LOGO_ITEM_GET_FLASH,				// [LogoItemGetFlash]								光
		LOGO_COSTUME,						// [LogoCostume]									コスチューム
		LOGO_COSTUME_FLASH,					// [LogoCostumeFlash]								光
		LOGO_COSTUME_GET,					// [LogoCostumeGet]									コスチューム獲得
		LOGO_COSTUME_GET_FLASH,				// [LogoCostumeGetFlash]							光
		WINDOW_MESSAGE_COUNT_UP_01,			// [WindowMessageCountUp]							回数増加
		
		WINDOW_MESSAGE_COUNT_UP_02,			// [WindowMessageCountUp]							回数増加
		WINDOW_MESSAGE_COUNT_UP_03,			// [WindowMessageCountUp]							回数増加
		GATE_01,							// [GetItemGate]
		GATE_02,							// [GetItemGate]

		MAX
	}

	//============================================================
	//
	// フィールド(インスペクタ)
	//
	//============================================================

	// GUI
	[SerializeField] private GameObject m_Gui;
	[SerializeField] private GameObject m_Btn;
	[SerializeField] private TextAsset	m_SpriteLayout;
	[SerializeField] private TextAsset	m_BtnSpriteLayout;
	/// <summary>
	/// Indexed by eIcon and turned into icon frames by CreateSpriteInitArray in phaseLoadData.
	/// </summary>
	[SerializeField] private TextAsset[]m_IconSpriteLayout = new TextAsset[1];
	/// <summary>
	/// Layouts for the small NEW and level badges drawn over each result slot. Their first entry
	/// supplies the badge width and height.
	/// </summary>
	[SerializeField] private TextAsset	m_IconNewSSpriteLayout;
	[SerializeField] private TextAsset	m_IconLevelSpriteLayout;

	// プレファブ
	[SerializeField] GameObject			m_MainMenuInterfacePrefab;
	[SerializeField] GameObject			m_TabItemSelectPrefab;
	[SerializeField] GameObject			m_WindowItemUsePrefab;
	[SerializeField] GameObject			m_WindowSkillCountUpItemPrefab;
	[SerializeField] GameObject			m_WindowSkillDisciplineItemPrefab;
	[SerializeField] GameObject			m_WindowSelectTagBonusPrefab;
	[SerializeField] GameObject			m_WindowCommonPrefab;
	[SerializeField] GameObject			m_WindowCamera4Prefab;
	[SerializeField] GameObject			m_TutorialManPrefab;

	//============================================================
	//
	// フィールド
	//
	//============================================================

	// GUI
	private GameSpriteMan.SpriteInit[]	m_SpriteInit;		// GUIスプライト作成パラメータ
	/// <summary>
	/// Built in phaseLoadData with one sprite per eSprite value, each from the m_SpriteInit entry
	/// at the same index.
	/// </summary>
	private GameSprite2D[]				m_Sprite;			// GUIスプライト
	private GameSpriteMan.SpriteInit[]	m_BtnSpriteInit;	// ボタンスプライト作成パラメータ
	private GameButton[]				m_Button;			// ボタン
	private GameFont[]					m_Text;				// テキスト表示
	private IconBase[]					m_Icon;				// アイコン

	/// <summary>
	/// These three arrays each hold 10 slots, laid out as two rows of five. The result code indexes
	/// them with i &lt; m_ItemMax of the gacha data.
	/// </summary>
	private GameSprite2D[]				m_SpriteResult;		// 結果スプライト
	private IconBase[]					m_IconResultNewS;	// 結果アイコン
	private IconBase[]					m_IconResultLevel;	// 結果アイコン

	private MainMenuInterface			m_MainMenuGUI;			// ゲームメインビュー
	private TabItemSelect				m_TabItemSelect;		// アイテム選択タブ
	private WindowItemUse				m_WindowItemUse;		// アイテム使用ウィンドウ
	private WindowSkillCountUpItem		m_WindowSkillCountUpItem;	// スキルカウントアップ用のアイテム使用ウィンドウ
	private WindowSkillDisciplineItem	m_WindowSkillDisciplineItem;// スキル入門用のアイテム使用ウィンドウ
	private WindowSelectTagBonus		m_WindowSelectTagBonus;	// タッグボーナス選択
	private WindowCommon				m_WindowMessage;		// メッセージウィンドウ

	// モデル
	private GameObject					m_PlayerWrestler;	// プレイヤー格闘家モデル
	private WrestlerController			m_PlayerController;	// プレイヤー格闘家コントローラー

	private GameObject					m_TagWrestler;		// タッグ格闘家モデル
	private WrestlerController			m_TagController;	// タッグ格闘家コントローラー

	// シーン動作
	private eNextScene					m_NextScene;
	/// <summary>
	/// Phase-machine state. m_NextPhase is where WAIT, FADE_IN and FADE_OUT go once they finish.
	/// m_InitPhase is false on entering a phase, and each phase sets it after doing its one-time
	/// setup.
	/// </summary>
	private ePhase						m_Phase;
	private ePhase						m_NextPhase;
	private bool						m_InitPhase;
	private float						m_WaitTimer;
	private bool						m_InputEnable;
	/// <summary>
	/// Set from the child windows' m_DisableParentInput at the end of MAIN and in the skill phases.
	/// When it is true, UpdateInputCommon on the next frame skips the main menu interface.
	/// </summary>
	private bool						m_DisableInput;
	private int							m_LoadDataNum;		// ロードデータ番号

	// インタラクティブ情報
	private int							m_ShopItemID;		// ID < ショップで使用したアイテムの番号
	/// <summary>
	/// phaseMain fills these from the ConnectData of the tab or the item-use window, and the
	/// communication phases send them to the server.
	/// </summary>
	private int							m_BuyItemNum;		// 個数 < ショップで選択した購入数量
	private int							m_ConsumeItemID;	// ID < 所持中の消耗アイテムで使用する番号
	private int							m_UseItemNum;		// 個数
	private int							m_CountUpSkillID;	// スキルID < スキル使用回数増加アイテムの対象スキルの番号
	private int							m_DisciplineSkillID;// スキルID < スキル入門アイテムの対象スキルの番号
	/// <summary>
	/// Eight per-slot amounts copied from the tag bonus window and sent as the array argument of
	/// the tag bonus request.
	/// </summary>
	private int[]						m_SelectAssignNum;	// 個数 < タッグボーナスの調整で使用
	private int							m_SellItemID;		// ID < 売却対象アイテムの番号
	private int							m_SellItemNum;		// 個数 < 売却対象アイテムの個数

	/// <summary>
	/// The gacha looked up from the ticket ID in the all-max check. It is sent with
	/// TRANSMIT_PLAY_GACHA.
	/// </summary>
	private int							m_PlayGachaID;
	/// <summary>
	/// These four mirror the entry of the gacha data currently shown. They are refreshed after
	/// every getGachaParam.Copy call.
	/// </summary>
	private MenuServerDataMan.eItemKind	m_ItemKind;			// 当たったアイテムの種類(ガチャ1回毎に更新)
	private int							m_ItemID;			// 当たったアイテムのID(ガチャ1回毎に更新)
	private int							m_ItemValue;		// 当たったアイテムの数量(ガチャ1回毎に更新)
	private int							m_ItemBaseAddCount;	// 基礎加算使用回数(ガチャ1回毎に更新)

	private eNetworkTask				m_NetworkTask;
	/// <summary>
	/// Counts the items the player has tapped past. It is also the index handed to Copy to load the
	/// next item.
	/// </summary>
	private int							m_ItemGetNum;		// 当たった数
	/// <summary>
	/// The result slot whose description is shown. -1 means none, and the text is then left empty.
	/// </summary>
	private int							m_SelectGetItemResultIndex;	// 一覧選択中のアイテム番号

	/// <summary>
	/// Both are computed together in the all-max phase and read by the all-get phase that follows,
	/// so the all-get phase depends on running second.
	/// </summary>
	private bool						m_AllGet;
	private bool						m_AllMax;

	/// <summary>
	/// Shared by the confirm windows and the skill message windows. Only one of them is open at a
	/// time.
	/// </summary>
	private eAnime						m_WindowPlayAnime;		// ウィンドウのアニメーションタスク
	private bool						m_YesFlag;

	private eEffectTask					m_EffectTask;			// エフェクトタスク

	/// <summary>
	/// Same pattern as m_InitPhase, one level down. ChangeEffectTask clears this flag and the
	/// timer, and each effect task does its setup once, when the flag is false.
	/// </summary>
	private bool						m_InitEffectTask;		// エフェクトタスク初期化済み
	private float						m_EffectTime;			// エフェクトタスク時間

	/// <summary>
	/// Records whether a failed massage or rehabilitation led into SELECT_RECHARGE, so
	/// phaseSelectRecharge can call SetCommunicationRehabilitation afterwards.
	/// </summary>
	private MainMenuInterface.eAction	m_RechargeAction;		// 回復アクション

	// 入力
	private InputSwipe[]				m_InputSwipe;
	private InputPinch					m_InputPinch;

	// チュートリアル
	private TutorialMan					m_TutorialMan;

	/// <summary>
	/// 初期化：変数
	/// </summary>
	private void Awake()
	{
		// グローバルスクリプトマネージャローダーコンポーネント追加
		gameObject.AddComponent<GlobalScriptManLoader>();

		// サーバデータコンポーネント追加
		MenuServerDataMan.AddComponent();

		// 共通初期化
		MenuCommon.InitializeScene();

		// ゲームマッチモード初期化
		MonoSingleton<UserData>.instance.GameMatchMode = UserData.eMatch.TAG;

		// シーン動作
		m_NextScene					= eNextScene.NULL;
		// Every phase, task and interaction field starts cleared, and the first real phase is set
		// at the end of Awake.
		m_Phase						= ePhase.NULL;
		m_NextPhase					= ePhase.NULL;
		m_InitPhase					= false;
		m_WaitTimer					= 0.0f;
		m_InputEnable				= false;
		m_DisableInput				= false;
		m_LoadDataNum				= 0;

		// インタラクティブ情報
		m_ShopItemID				= 0;
		m_BuyItemNum				= 0;
		m_ConsumeItemID				= 0;
		m_UseItemNum				= 0;
		m_CountUpSkillID			= 0;
		m_DisciplineSkillID			= 0;
		m_SelectAssignNum			= new int[8];
		m_SellItemID				= 0;
		m_SellItemNum				= 0;
		for( int i = 0; i < 8; i ++ )
		{
			m_SelectAssignNum[i]	= 0;
		}

		m_PlayGachaID				= 0;
		m_ItemGetNum				= 0;
		// -1 means no result icon is selected.
		m_SelectGetItemResultIndex	= -1;
		m_ItemKind					= MenuServerDataMan.eItemKind.NULL;
		m_ItemID					= 0;
		m_ItemValue					= 0;
		m_ItemBaseAddCount			= 0;

		m_NetworkTask				= eNetworkTask.NULL;

		m_AllGet					= false;
		m_AllMax					= false;

		m_WindowPlayAnime			= eAnime.NULL;
		m_YesFlag					= false;

		m_EffectTask				= eEffectTask.NULL;

		m_InitEffectTask			= false;
		m_EffectTime				= 0.0f;

		m_RechargeAction			= MainMenuInterface.eAction.NULL;

		// チュートリアル
		m_TutorialMan = null;
		// The tutorial object exists only when TutorialMan reports the EQUIP tutorial as enabled.
		// Otherwise m_TutorialMan stays null, and phaseInitDisp then goes straight to MAIN.
		TutorialMan.eScene tutorialScene = TutorialMan.eScene.EQUIP;
		if( TutorialMan.IsEnableTutorial( tutorialScene ) )
		{
			GameObject instance	= Instantiate( m_TutorialManPrefab ) as GameObject;
			m_TutorialMan		= instance.GetComponent<TutorialMan>();
			m_TutorialMan.transform.parent = transform;
			m_TutorialMan.Init( tutorialScene );
		}

		// BGM再生
		MonoSingleton<GameBgmMan>.instance.Play( GameBgmMan.eBgmNum.MENU_BGM );
		// After the BGM starts, Awake enters COMMUNICATION with m_LoadDataNum at 0, so the first
		// Update requests the first data kind.
		MonoSingleton<GameBgmMan>.instance.SetLoop( true );

		// 共通データロード
		ChangePhase( ePhase.COMMUNICATION );
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		// ChangePhase only writes fields, so a phase chosen inside a handler runs from the next
		// frame on.
		switch( m_Phase )
		{
		case ePhase.COMMUNICATION			:	phaseCommunication();					break;
		case ePhase.LOAD_DATA				:	phaseLoadData();						break;
		case ePhase.INIT_DISP				:	phaseInitDisp();						break;

		case ePhase.MAIN					:	phaseMain();							break;

		case ePhase.DISP_MESSAGE_NOT_USE_ITEM:	phaseDispMessageNotUseItem();			break;
		case ePhase.SKILL_COUNT_UP_ITEM		:	phaseSkillCountUpItem();				break;
		case ePhase.SKILL_DISCIPLINE_ITEM	:	phaseSkillDisciplineItem();				break;
		case ePhase.TAG_BONUS_SELECT_ITEM	:	phaseTagBonusSelectItem();				break;
		case ePhase.SELECT_RECHARGE			:	phaseSelectRecharge();					break;
		case ePhase.CONFIRM_PLAY_GACHA_ALL_MAX:	phaseConfirmPlayGachaAllMax();			break;
		case ePhase.CONFIRM_PLAY_GACHA_ALL_GET:	phaseConfirmPlayGachaAllGet();			break;
		case ePhase.EFFECT_GACHA			:	phaseEffectGacha();						break;

		case ePhase.COMMUNICATION_BUY_SHOP_ITEM				: phaseCommunicationBuyShopItem();			break;
		case ePhase.COMMUNICATION_USE_CONSUME_ITEM			: phaseCommunicationUseConsumeItem();		break;
		case ePhase.COMMUNICATION_USE_CONSUME_ITEM_COUNT_UP	: phaseCommunicationUseConsumeItemCountUp();break;
		case ePhase.COMMUNICATION_USE_CONSUME_ITEM_DISCIPLINE	: phaseCommunicationUseConsumeItemDiscipline();	break;
		case ePhase.COMMUNICATION_USE_CONSUME_ITEM_TAG_BONUS	: phaseCommunicationUseConsumeItemTagBonus(); break;
		case ePhase.COMMUNICATION_SELL_CONSUME_ITEM			: phaseCommunicationSellConsumeItem();		break;
		case ePhase.COMMUNICATION_UPDATE_USER_DATA			: phaseCommunicationUpdateUserData();		break;

		case ePhase.TUTORIAL				:	phaseTutorial();						break;
		case ePhase.FADE_IN					:	phaseFadeIn();							break;
		case ePhase.FADE_OUT				:	phaseFadeOut();							break;
		case ePhase.WAIT					:	phaseWait();							break;
		case ePhase.NEXT_LEVEL				:	phaseNextLevel();						break;
		}
	}

	//============================================================
	//
	// フェーズ
	//
	//============================================================

	/// <summary>
	/// フェーズ：通信
	/// </summary>
	private void phaseCommunication()
	{
		// The first call sends the request for list[m_LoadDataNum] and shows the communication
		// icon. Later calls poll IsComplete. With seven kinds, the seventh completion raises the
		// counter to 7, which equals MAX, so the phase moves on to LOAD_DATA.
		if( m_InitPhase == false )
		{
			// サーバーに送るデータの準備
			MenuServerDataMan.eKind[] list = new MenuServerDataMan.eKind[(int)eLoadKind.MAX] {
				MenuServerDataMan.eKind.RECEIVE_PERFORMANCE,
				MenuServerDataMan.eKind.RECEIVE_VOICE,
				MenuServerDataMan.eKind.RECEIVE_HAVE_PERFORMANCE,
				MenuServerDataMan.eKind.RECEIVE_HAVE_VOICE,
				MenuServerDataMan.eKind.RECEIVE_SHOP_ITEM_ITEM,
				MenuServerDataMan.eKind.RECEIVE_GACHA,
				MenuServerDataMan.eKind.RECEIVE_GACHA_ITEM
			};

			// サーバーにデータをリクエスト
			MenuServerDataMan.GetComponent().Request( list[m_LoadDataNum], 0, 0, 0.0f, string.Empty, null, false );

			// アイコン表示
			MonoSingleton<IconMan>.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );

			// Set so that the request is sent once, and the following frames only poll for
			// completion.
			m_InitPhase	= true;
		}
		else
		{
			// サーバーとの通信が完了しているかの判別
			if( MenuServerDataMan.GetComponent().IsComplete() == true )
			{
				// 次のデータロードへ
				if( ++m_LoadDataNum < (int)eLoadKind.MAX )
				{
					// Clearing the flag while staying in this phase makes the next frame send the
					// request for the next kind.
					m_InitPhase = false;
				}
				else
				{
					// アイコン非表示
					MonoSingleton<IconMan>.instance.Reset( IconMan.eKind.COMMUNICATION );

					// 選択肢削除
					MenuServerDataMan.GetComponent().ClearContinueFlag();
					// The other communication phases wait until IsContinueFlag is false before
					// they send anything, so the flag is cleared before the screen leaves loading.
					ChangePhase( ePhase.LOAD_DATA );
				}			
			}
		}
	}

	/// <summary>
	/// フェーズ：ロードデータ
	/// </summary>
	private void phaseLoadData()
	{
		//------------------------------------------------------------
		// ゲーム画面UI作成

		// スプライト初期化用データ作成
		m_SpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout, (int)eLayout.MAX );

		// スプライト作成
		m_Sprite		= new GameSprite2D[(int)eSprite.MAX];
		// Sprite i is built from layout entry i. The layout init array has eLayout.MAX entries,
		// one more than this loop uses, and that extra entry is the NEW icon.
		for( int i = 0; i < (int)eSprite.MAX; i ++ )
		{
			int layoutIndex	= i;
			m_Sprite[i]		= MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[layoutIndex], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			// Every sprite starts on FRONT. The range loop below moves all of them except the two
			// plate sprites to WINDOW_4.
			m_Sprite[i].SetLayer( GameSpriteMan.eLayer.FRONT );
		}

		// マテリアルチェンジ
		m_Sprite[(int)eSprite.FLASH_01].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		// The flash sprites use the ALPHA_ADD material, and the other sprites keep the default
		// one.
		m_Sprite[(int)eSprite.FLASH_02].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );

		m_Sprite[(int)eSprite.LOGO_SKILL_FLASH].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		m_Sprite[(int)eSprite.LOGO_SKILL_GET_FLASH].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		m_Sprite[(int)eSprite.LOGO_PERFORMANCE_FLASH].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		m_Sprite[(int)eSprite.LOGO_PERFORMANCE_GET_FLASH].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		m_Sprite[(int)eSprite.LOGO_VOICE_FLASH].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		m_Sprite[(int)eSprite.LOGO_VOICE_GET_FLASH].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		m_Sprite[(int)eSprite.LOGO_ITEM_FLASH].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		m_Sprite[(int)eSprite.LOGO_ITEM_GET_FLASH].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		m_Sprite[(int)eSprite.LOGO_COSTUME_FLASH].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		m_Sprite[(int)eSprite.LOGO_COSTUME_GET_FLASH].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );

		// レイヤー設定
		for( int i = (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_01; i <= (int)eSprite.GATE_02; i ++ )
		{
			// The range covers everything from the first confirm-window sprite through GATE_02.
			// After that, the gate sprites are shown and their opening animation starts, and
			// phaseInitDisp waits for it to finish.
			m_Sprite[i].SetLayer( GameSpriteMan.eLayer.WINDOW_4 );
		}

		// ゲート表示
		SetDispGate( true );

		// 非表示
		m_Sprite[(int)eSprite.PLATE_ITEM].SetVisible( false );
		
		//------------------------------------------------------------
		// ボタンアイコン作成

		// ボタンスプライト初期化用データ作成
		m_BtnSpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_BtnSpriteLayout, -1 );

		// ボタンスプライト作成
		int[] typeTable = new int[6]{1,1,1,1,1,1};
		// Each button takes typeTable[i] + 1 = 2 layout entries starting at buttonIndex, so the
		// six buttons begin at entries 0, 2, 4, 6, 8 and 10.
		int buttonIndex	= 0;
		// The literal 6 equals eButton.MAX, and the loop runs to eButton.MAX. Adding a button
		// means enlarging this array and typeTable together.
		m_Button		= new GameButton[6];
		for( int i = 0; i < (int)eButton.MAX; i ++ )
		{
			m_Button[i]		= MonoSingleton<GameButtonMan>.instance.Create( ref m_BtnSpriteInit, typeTable[i] + 1, buttonIndex, m_Btn.transform, null );
			m_Button[i].SetLayer( GameSpriteMan.eLayer.WINDOW_4 );
			buttonIndex		+= typeTable[i] + 1;
		}

		//------------------------------------------------------------
		// テキスト作成

		m_Text		= new GameFont[(int)eText.MAX];
		// Screen positions in eText order. Only x and y are passed to GameFontMan.Create.
		Vector3[] pos = new Vector3[(int)eText.MAX]{
			new Vector3( 480.0f,320.0f,0.0f ),	// MESSAGE
			new Vector3( 480.0f,280.0f,8.0f ),	// CONFIRM_PLAY_GACHA
			new Vector3( 480.0f,512.0f,2.0f ),	// GET_ITEM
			new Vector3( 480.0f,300.0f,6.0f ),	// MESSAGE_COUNT_UP
		};
		int[] layerArray = new int[(int)eText.MAX]{ 26,28,28,28 };
		for( int i = 0; i < (int)eText.MAX; i ++ )
		{
			m_Text[i]	= MonoSingleton<GameFontMan>.instance.Create( GameFontMan.eFontType.JAPANESE, pos[i].x, pos[i].y, string.Empty, null );
			// All four texts get size 0.6, the value of CAMERA_Y_INIT_RATE, before being placed
			// under m_Gui with unit scale.
			m_Text[i].SetSize( CAMERA_Y_INIT_RATE );
			m_Text[i].SetVisible( true );
			m_Text[i].gameObject.layer	= layerArray[i];
			m_Text[i].transform.parent	= m_Gui.transform;
			m_Text[i].transform.localScale	= Vector3.one;
		}
		m_Text[(int)eText.CONFIRM_PLAY_GACHA].SetLineSpacing( 0.7f );
		m_Text[(int)eText.GET_ITEM].SetLineSpacing( 0.7f );
		m_Text[(int)eText.CONFIRM_PLAY_GACHA].SetAnchor( TextAnchor.MiddleCenter );
		m_Text[(int)eText.GET_ITEM].SetAnchor( TextAnchor.MiddleCenter );
		m_Text[(int)eText.MESSAGE_COUNT_UP].SetAnchor( TextAnchor.MiddleCenter );
		// Parenting the GET_ITEM text to the item window sprite makes it follow that sprite's
		// animation. The text is re-parented here after the loop put it under m_Gui.
		m_Text[(int)eText.GET_ITEM].transform.parent	= m_Sprite[(int)eSprite.WINDOW_GET_ITEM].transform;

		// アイコン
		m_Icon			= new IconBase[(int)eIcon.MAX];
		{
			int		iconIndex	= (int)eIcon.GET_ITEM_NEW;
			// spriteIndex equals eLayout.ICON_GET_ITEM_NEW, the extra layout entry past the
			// eSprite range.
			int		spriteIndex	= (int)eSprite.MAX + iconIndex;
			GameSpriteMan.SpriteInit[] icon = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_IconSpriteLayout[iconIndex], -1 );
			m_Icon[iconIndex]	= IconBase.Initialize( m_SpriteInit[spriteIndex], m_Gui.transform, icon, 0 );
			m_Icon[iconIndex].SetLayer( (int)GameSpriteMan.eLayer.WINDOW_4 );
			m_Icon[iconIndex].StartAnime( 0.1f );
		}


		//------------------------------------------------------------
		// 結果表示用アイコン作成

		int spriteIndexIconGetItem = (int)eSprite.ICON_GET_ITEM;	// 獲得アイテムアイコンの設定を流用

		// The base rectangle is copied from the ICON_GET_ITEM init. This copy is then changed and
		// reused for each of the 10 slots.
		GameSpriteMan.SpriteInit resultIcon = new GameSpriteMan.SpriteInit( m_SpriteInit[spriteIndexIconGetItem] );

		// 通常アイコン
		m_SpriteResult			= new GameSprite2D[10];
		// Slot i goes to column i % 5 and row i / 5. For example, i = 7 gives column 2 and row 1,
		// so x = 200 + 2 * 140 = 480 and y = 180 + 160 = 340.
		for( int i = 0; i < 10; i ++ )
		{
			int viewX		= i % 5;
			int viewY		= i / 5;

			// The x origin is CAMERA_MOVE_Y_SCREEN, which is 200.
			resultIcon.m_Rect.x		= CAMERA_MOVE_Y_SCREEN + viewX * 140.0f;
			resultIcon.m_Rect.y		= 180.0f + viewY * GACHA_ITEM_LIST_HEIGHT;
			resultIcon.m_Rect.width	= 128.0f;
			resultIcon.m_Rect.height= 128.0f;
			m_SpriteResult[i]		= MonoSingleton<GameSpriteMan>.instance.Create( resultIcon, GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_SpriteResult[i].SetLayer( GameSpriteMan.eLayer.WINDOW_4 );
			m_SpriteResult[i].transform.name = "GACHA_RESULT_ICON_" + viewX + "_" + viewY;
		}

		// new アイコン
		GameSpriteMan.SpriteInit[] iconNewS = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_IconNewSSpriteLayout, -1 );
		m_IconResultNewS		= new IconBase[10];
		for( int i = 0; i < 10; i ++ )
		{
			int viewX		= i % 5;
			int viewY		= i / 5;
			
			// Each NEW badge starts from a fresh copy of the ICON_GET_ITEM init and sits at the
			// same grid point as its result slot.
			GameSpriteMan.SpriteInit resultIconNewS = new GameSpriteMan.SpriteInit( m_SpriteInit[spriteIndexIconGetItem] );

			resultIconNewS.m_Rect.x			= CAMERA_MOVE_Y_SCREEN + viewX * 140.0f;
			resultIconNewS.m_Rect.y			= 180.0f + viewY * GACHA_ITEM_LIST_HEIGHT;
			resultIconNewS.m_Rect.width		= iconNewS[0].m_Rect.width;
			resultIconNewS.m_Rect.height	= iconNewS[0].m_Rect.height;
			// The badge takes its size from the NEW layout's first frame and is offset +62 in y
			// from the slot. Its depth is one less than the base icon's.
			resultIconNewS.m_Rect.y			+= 62.0f;
			resultIconNewS.m_Depth--;
			m_IconResultNewS[i]				= IconBase.Initialize( resultIconNewS, m_Gui.transform, iconNewS, 0 );
			m_IconResultNewS[i].SetLayer( (int)GameSpriteMan.eLayer.WINDOW_4 );
			m_IconResultNewS[i].StartAnime( 0.1f );
			m_IconResultNewS[i].transform.name = "GACHA_RESULT_ICON_NEW_" + viewX + "_" + viewY;
		}

		
		// Level アイコン
		GameSpriteMan.SpriteInit[] IconLevel = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_IconLevelSpriteLayout, -1 );
		m_IconResultLevel		= new IconBase[10];
		for( int i = 0; i < 10; i ++ )
		{
			int viewX		= i % 5;
			int viewY		= i / 5;
			
			GameSpriteMan.SpriteInit resultIconLevel = new GameSpriteMan.SpriteInit( m_SpriteInit[spriteIndexIconGetItem] );

			resultIconLevel.m_Rect.x				= CAMERA_MOVE_Y_SCREEN + viewX * 140.0f;
			resultIconLevel.m_Rect.y				= 180.0f + viewY * GACHA_ITEM_LIST_HEIGHT;
			resultIconLevel.m_Rect.width			= IconLevel[0].m_Rect.width;
			resultIconLevel.m_Rect.height			= IconLevel[0].m_Rect.height;
			// The level badge is offset -60 in y, with depth one less than the base icon's. It is
			// shown only for TECHNIC results.
			resultIconLevel.m_Rect.y				-= 60.0f;
			resultIconLevel.m_Depth--;
			m_IconResultLevel[i]					= IconBase.Initialize( resultIconLevel, m_Gui.transform, IconLevel, 0 );
			m_IconResultLevel[i].SetLayer( (int)GameSpriteMan.eLayer.WINDOW_4 );
			m_IconResultLevel[i].transform.name = "GACHA_RESULT_ICON_LEVEL_" + viewX + "_" + viewY;
		}

		//--------------------------------------------------
		// スワイプ
		{
			// The rectangle limits where a swipe is accepted.
			m_InputSwipe			= new InputSwipe[(int)eSwipe.MAX];
			// 入力有効範囲
			Rect rect				= new Rect( 0, 0, 576, 640 );
			for( int i = 0; i <= (int)eSwipe.ROTATE_PLAYER; i ++ )
			{
				// 初期化
				m_InputSwipe[i]				= new InputSwipe();
				// The horizontal start value 376 becomes 360 - 376 / 2 = 172 degrees in
				// UpdatePlayerModel, which equals INIT_PLAYER_ROT_Y. The vertical start value is
				// 200 * 0.6 = 120, which makes the model's first y -1.05.
				m_InputSwipe[i].SetSwipeParamSlideOnly();
				// ループ状態
				m_InputSwipe[i].SetScrollLoop( true, false );
				// 入力有効範囲
				m_InputSwipe[i].SetEnableArea( rect );
				// パラメータ
				m_InputSwipe[i].Initialize( 0, 720, 376, 0 );
				// 垂直パラメータ
				m_InputSwipe[i].InitializeVertical( 0, CAMERA_MOVE_Y_SCREEN, CAMERA_MOVE_Y_SCREEN * CAMERA_Y_INIT_RATE, 0 );
			}
		}

		//--------------------------------------------------
		// ピンチ
		m_InputPinch			= new InputPinch();
		// Range 0 to 100 with a start of 40.
		m_InputPinch.Initialize( PINCH_MIN, PINCH_MAX, PINCH_INIT, PINCH_RATE, 0 );
		// Updating once with input off lets GetPinch return the start value before phaseInitDisp
		// reads it.
		m_InputPinch.Update( false );

		//--------------------------------------------------
		// プレイヤーの格闘家を生成
		m_PlayerWrestler		= GameObject.Find( "PlayerWrestler" );
		m_PlayerController		= m_PlayerWrestler.GetComponent<WrestlerController>();

		m_TagWrestler			= GameObject.Find( "TagWrestler" );
		m_TagController			= m_TagWrestler.GetComponent<WrestlerController>();

		//--------------------------------------------------
		// メインメニューインターフェース生成
		GameObject mainMenuInterfaceParent	= GameObject.Find( "PARENT_MAIN_MENU_UI" );
		// The parent object survives scene loads through DontDestroyOnLoad. On a later visit, the
		// existing MAIN_MENU_UI child is found and Reinit'd instead of instantiated again.
		if( mainMenuInterfaceParent == null )
		{
			mainMenuInterfaceParent			= new GameObject( "PARENT_MAIN_MENU_UI" );
			DontDestroyOnLoad( mainMenuInterfaceParent );
		}
		// Looks for a direct child named MAIN_MENU_UI under the persistent parent.
		Transform mainMenuInterfaceTransform = mainMenuInterfaceParent.transform.Find("MAIN_MENU_UI");

		if( mainMenuInterfaceTransform == null )
		{
			GameObject instance	= Instantiate( m_MainMenuInterfacePrefab ) as GameObject;
			m_MainMenuGUI	= instance.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Init( MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.WINDOW_4,
								GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK );
			instance.transform.name	= "MAIN_MENU_UI";
			m_MainMenuGUI.transform.parent		= mainMenuInterfaceParent.transform;
		}
		else
		{
			GameObject instance	= mainMenuInterfaceTransform.gameObject;
			m_MainMenuGUI	= instance.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Reinit( MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.WINDOW_4,
								GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK );
		}
		//--------------------------------------------------
		// アイテム選択タブ生成
		{
			// The tab, the item-use window and the three skill or bonus windows are instantiated
			// fresh on every load and initialised right away. phaseInitDisp then opens the tab and
			// the item-use window.
			GameObject instance	= Instantiate( m_TabItemSelectPrefab ) as GameObject;
			m_TabItemSelect		= instance.GetComponent<TabItemSelect>();
			m_TabItemSelect.Init();
		}

		//--------------------------------------------------
		// アイテム使用
		{
			GameObject instance	= Instantiate( m_WindowItemUsePrefab ) as GameObject;
			m_WindowItemUse		= instance.GetComponent<WindowItemUse>();
			m_WindowItemUse.Init();
		}

		//--------------------------------------------------
		// スキルカウントアップアイテム使用
		{
			GameObject instance		= Instantiate( m_WindowSkillCountUpItemPrefab ) as GameObject;
			m_WindowSkillCountUpItem= instance.GetComponent<WindowSkillCountUpItem>();
			m_WindowSkillCountUpItem.Init( 0, true, false );
		}

		//--------------------------------------------------
		// スキル入門アイテム使用
		{
			GameObject instance		= Instantiate( m_WindowSkillDisciplineItemPrefab ) as GameObject;
			m_WindowSkillDisciplineItem	= instance.GetComponent<WindowSkillDisciplineItem>();
			m_WindowSkillDisciplineItem.Init( 0, true, false );
		}

		//--------------------------------------------------
		// タッグボーナス選択
		{
			GameObject instance		= Instantiate( m_WindowSelectTagBonusPrefab ) as GameObject;
			m_WindowSelectTagBonus	= instance.GetComponent<WindowSelectTagBonus>();
			m_WindowSelectTagBonus.Init( GameSpriteMan.eLayer.WINDOW_4, 1, true, false );
		}

		//--------------------------------------------------
		// メッセージウィンドウ生成
		AnimationClip animIn	= MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		// The in and out clips are loaded by path and handed to WindowCommon.Init, which uses them
		// to open and close the message window.
		AnimationClip animOut	= MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
		{
			GameObject instance		= Instantiate( m_WindowCommonPrefab ) as GameObject;
			m_WindowMessage			= instance.GetComponent<WindowCommon>();
			m_WindowMessage.Init( GameSpriteMan.eLayer.WINDOW_4, false, animIn, animOut, 3.0f );
		}

		//--------------------------------------------------
		// 3d カメラリセット
		{
			// Reset to the world origin with no rotation. phaseNextLevel resets the local position
			// and rotation again on leaving.
			Camera camera		= MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );
			camera.gameObject.transform.position = Vector3.zero;
			camera.gameObject.transform.rotation = Quaternion.Euler( Vector3.zero );
		}

		//--------------------------------------------------
		// 4+ カメラ生成(2dカメラよりも前面に表示するもの用)
		{
			// A camera is created from a prefab and never stored, and nothing here parents it.
			GameObject instance		= Instantiate( m_WindowCamera4Prefab ) as GameObject;
			instance.transform.parent	= null;
		}

		// The MESSAGE text is placed under the common window's root so it opens and closes with
		// that window.
		Transform parentWindow = m_WindowMessage.GetRootTransform();

		//------------------------------------------------------------
		// 各表示物を親子関係への所属

		// メッセージウィンドウ
		m_Text[(int)eText.MESSAGE].transform.parent	= parentWindow;

		// ウィンドウ
		Transform parent	= m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02].transform;
		// The confirm window's middle sprite is the parent, so playing its animations 0 and 3
		// carries the side pieces, buttons and text with it. That is why the confirm phases check
		// IsAnim only on _02.
		m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_01].transform.parent	= parent;
		m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_03].transform.parent	= parent;
		m_Button[(int)eButton.CONFIRM_PLAY_GACHA_CLOSE].transform.parent		= parent;
		m_Button[(int)eButton.CONFIRM_PLAY_GACHA_NO].transform.parent			= parent;
		m_Button[(int)eButton.CONFIRM_PLAY_GACHA_YES].transform.parent			= parent;
		m_Text[(int)eText.CONFIRM_PLAY_GACHA].transform.parent					= parent;

		// ウィンドウメッセージ
		parent = m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_02].transform;
		// The count-up message window is built the same way: sprite _02 carries the other parts,
		// and its animation state is what the effect tasks poll.
		m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_01].transform.parent		= parent;
		m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_03].transform.parent		= parent;
		m_Button[(int)eButton.MESSAGE_COUNT_UP_CLOSE].transform.parent			= parent;
		m_Text[(int)eText.MESSAGE_COUNT_UP].transform.parent					= parent;

		// ウエイト
		ChangePhase( ePhase.WAIT, ePhase.INIT_DISP );
		// phaseWait subtracts deltaTime from this timer and switches to INIT_DISP once it reaches
		// zero. At 60 fps, 0.1 s is about six frames.
		m_WaitTimer = 0.1f;
	}

	/// <summary>
	/// フェーズ：初期表示
	/// </summary>
	void phaseInitDisp()
	{
		// Returns every frame until the gate opening animation started during loading has finished
		// playing.
		if( m_Sprite[(int)eSprite.GATE_01].IsAnim( 0 ) == true )
		{
			return;
		}

		// ピンチ開始位置
		m_PlayerWrestler.transform.localPosition	= new Vector3( MIN_PLAYER_POS_X, MIN_PLAYER_POS_Y, MIN_PLAYER_POS_Z );

		// 回転初期化
		m_PlayerWrestler.transform.localRotation	= Quaternion.Euler( 0, INIT_PLAYER_ROT_Y, 0 );

		// Places the model with the same pinch formula as UpdatePlayerModel. With the start pinch
		// of 40, the rate is 0.6.
		float pinch		= m_InputPinch.GetPinch();
		float pinchRate	= 1.0f - pinch / PINCH_MAX;

		Vector3 rengeXZ	= new Vector3( DIF_PLAYER_POS_X, DIF_PLAYER_POS_Y, DIF_PLAYER_POS_Z );

		Vector3 playerPos	= m_PlayerWrestler.transform.localPosition;
		playerPos.x		= MIN_PLAYER_POS_X + rengeXZ.x * pinchRate;
		playerPos.z		= MIN_PLAYER_POS_Z + rengeXZ.z * pinchRate;
		m_PlayerWrestler.transform.localPosition	= playerPos;

		// プレイヤーモデルのアニメーション(スタンド)
		m_PlayerController.CommonPlay( BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK );

		// メニューのインターフェース初期表示
		m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );
		m_MainMenuGUI.SetEnableCommunicationMainMenu( true, true );

		// アイテム選択タブ初期表示
		m_TabItemSelect.InitDisp();

		// 前回遷移元がポップアップだった場合は、取得ポップアップを再表示する
		if( MonoSingleton<UserData>.instance.SelectedConsumeItem > 0 )
		{
			// A positive SelectedConsumeItem means the last visit left for the purchase scene from
			// the item tab, so the purchase confirmation is opened again with the saved count.
			m_TabItemSelect.StartDispConfirmBuy( MonoSingleton<UserData>.instance.SelectedConsumeItem, MonoSingleton<UserData>.instance.SelectedConsumeItemNum );
		}
		// 前回遷移元がポップアップだった場合の遷移後確認用フラグのクリア
		MonoSingleton<UserData>.instance.SelectedConsumeItem	= 0;
		MonoSingleton<UserData>.instance.SelectedConsumeItemNum	= 0;

		// アイテム使用ウィンドウ初期表示
		m_WindowItemUse.InitDisp();

		// プレイヤーの格闘家更新
		UpdatePlayerModel( false );

		// 描画なし
		ClearDrawMessageConfirmPlayGacha();
		// All gacha confirm, reward and result sprites start hidden. The gate sprites stay
		// visible.
		ClearDrawGetItem();
		ClearDrawGetItemResult();

		// The tutorial runs only when its manager exists and reports ready. Both routes fade in
		// first.
		if( m_TutorialMan == null || m_TutorialMan.IsReady() != true )
		{
			ChangePhase( ePhase.FADE_IN, ePhase.MAIN );
		}
		else
		{
			ChangePhase( ePhase.FADE_IN, ePhase.TUTORIAL );
		}
	}

	/// <summary>
	/// フェーズ：メイン
	/// </summary>
	private void phaseMain()
	{ 
		// Input starts enabled each frame. Each consumer below that reports it used the input
		// clears the flag for the ones after it, in order: main menu interface, item tab, item-use
		// window, model swipe and pinch.
		m_InputEnable		= true;

		// 共通入力処理
		m_InputEnable		= UpdateInputCommon( m_InputEnable );

		if( !m_InputEnable )
		{
			return;
		}

		// The flags from both child windows are ORed together and stored in m_DisableInput at the
		// end of this method, so they take effect on the next frame's UpdateInputCommon.
		bool disableInputFlag = false;
		// アイテム選択タブ
		m_InputEnable		&= m_TabItemSelect.UpdateInput( m_InputEnable ) == true ? false : true;
		// GetConnectData is read after UpdateInput, so the condition handled below is the one this
		// frame's input produced.
		TabItemSelect.ConnectData tabItemParentConnectData	= m_TabItemSelect.GetConnectData();
		disableInputFlag	|= tabItemParentConnectData.m_DisableParentInput;

		// Each condition copies the item ID and count into fields, then picks the phase that sends
		// or confirms the action.
		switch( tabItemParentConnectData.m_Condition )
		{
		case TabItemSelect.eCondition.BACK_SCENE	:	TransNextScene( eNextScene.MAIN_MENU );	break;
		case TabItemSelect.eCondition.CHANGE_PROCESS	:
			// While the tab shows a buy or use confirmation, the item-use window is locked, and
			// returning to item selection unlocks it.
			if( tabItemParentConnectData.m_Process == TabItemSelect.eProcess.CONFIRM_BUY
				|| tabItemParentConnectData.m_Process == TabItemSelect.eProcess.CONFIRM_USE	)
			{
				m_WindowItemUse.SetDisableInput( true );
			}
			else if( tabItemParentConnectData.m_Process == TabItemSelect.eProcess.SELECT_ITEM )
			{
				m_WindowItemUse.SetDisableInput( false );
			}
			break;
		case TabItemSelect.eCondition.BUY_ITEM		:
			m_ShopItemID	= tabItemParentConnectData.m_BuyShopItemID;
			m_BuyItemNum	= tabItemParentConnectData.m_BuyItemNum;
			ChangePhase( ePhase.COMMUNICATION_BUY_SHOP_ITEM );
			break;
		case TabItemSelect.eCondition.USE_ITEM		:
			m_ConsumeItemID	= tabItemParentConnectData.m_UseItemID;
			m_UseItemNum	= tabItemParentConnectData.m_UseItemNum;
			ChangePhase( ePhase.COMMUNICATION_USE_CONSUME_ITEM );
			break;
		case TabItemSelect.eCondition.NO_USE_ITEM		:
			m_ConsumeItemID	= tabItemParentConnectData.m_UseItemID;
			// Single-item actions fix the count at 1. Only plain use, tag bonus, buy and sell take
			// the count from ConnectData.
			m_UseItemNum	= 1;
			ChangePhase( ePhase.DISP_MESSAGE_NOT_USE_ITEM );
			break;
		case TabItemSelect.eCondition.USE_ITEM_SKILL_COUNT_UP	:
			m_ConsumeItemID		= tabItemParentConnectData.m_UseItemID;
			m_UseItemNum		= 1;
			ChangePhase( ePhase.SKILL_COUNT_UP_ITEM );
			break;
		case TabItemSelect.eCondition.USE_ITEM_SKILL_DISCIPLINE:
			m_ConsumeItemID		= tabItemParentConnectData.m_UseItemID;
			m_UseItemNum		= 1;
			ChangePhase( ePhase.SKILL_DISCIPLINE_ITEM );
			break;
		case TabItemSelect.eCondition.USE_ITEM_TAG_BONUS_SELECT:
			m_ConsumeItemID		= tabItemParentConnectData.m_UseItemID;
			m_UseItemNum		= tabItemParentConnectData.m_UseItemNum;
			ChangePhase( ePhase.TAG_BONUS_SELECT_ITEM );
			break;
		case TabItemSelect.eCondition.USE_ITEM_PLAY_GACHA:
			m_ConsumeItemID		= tabItemParentConnectData.m_UseItemID;
			m_UseItemNum		= 1;
			// A ticket first goes through the all-max check, which leads to the all-get check and
			// then to EFFECT_GACHA.
			ChangePhase( ePhase.CONFIRM_PLAY_GACHA_ALL_MAX );
			break;

		// A wallpaper change is sent as an ordinary consume-item use.
		case TabItemSelect.eCondition.USE_ITEM_CHANGE_WALLPAPER:	// 背景の変更
			m_ConsumeItemID	= tabItemParentConnectData.m_UseItemID;
			m_UseItemNum	= 1;
			ChangePhase( ePhase.COMMUNICATION_USE_CONSUME_ITEM );
			break;

		case TabItemSelect.eCondition.SELL_ITEM		:
			m_SellItemID	= tabItemParentConnectData.m_SellItemID;
			m_SellItemNum	= tabItemParentConnectData.m_SellItemNum;
			ChangePhase( ePhase.COMMUNICATION_SELL_CONSUME_ITEM );
			break;
		case TabItemSelect.eCondition.PLAY_PURCHASE	:
			// The selection is stored in UserData so that phaseInitDisp can reopen the purchase
			// confirmation when the player comes back.
			MonoSingleton<UserData>.instance.SelectedConsumeItem	= tabItemParentConnectData.m_SelectItem;
			MonoSingleton<UserData>.instance.SelectedConsumeItemNum	= tabItemParentConnectData.m_BuyItemNum;
			TransNextScene( eNextScene.PURCHASE );
			break;
		}

		// アイテム使用ウィンドウ
		m_InputEnable		&= m_WindowItemUse.UpdateInput( m_InputEnable ) == true ? false : true;
		WindowItemUse.ConnectData windowItemUseConnectData	= m_WindowItemUse.GetConnectData();
		disableInputFlag	|= windowItemUseConnectData.m_DisableParentInput;
		switch( windowItemUseConnectData.m_Condition )
		{
		case WindowItemUse.eCondition.CHANGE_PROCESS	:
			if( windowItemUseConnectData.m_Process == WindowItemUse.eProcess.CONFIRM_USE )
			{
				m_TabItemSelect.SetDisableInput( true );
			}
			else if( windowItemUseConnectData.m_Process == WindowItemUse.eProcess.SELECT_ITEM )
			{
				m_TabItemSelect.SetDisableInput( false );
			}
			break;
		case WindowItemUse.eCondition.USE_ITEM			:
			m_ConsumeItemID	= windowItemUseConnectData.m_UseItemID;
			m_UseItemNum	= windowItemUseConnectData.m_UseItemNum;
			ChangePhase( ePhase.COMMUNICATION_USE_CONSUME_ITEM );
			break;
		case WindowItemUse.eCondition.NO_USE_ITEM		:
			m_ConsumeItemID	= windowItemUseConnectData.m_UseItemID;
			m_UseItemNum	= 1;
			ChangePhase( ePhase.DISP_MESSAGE_NOT_USE_ITEM );
			break;
		case WindowItemUse.eCondition.USE_ITEM_SKILL_COUNT_UP	:
			m_ConsumeItemID		= windowItemUseConnectData.m_UseItemID;
			m_UseItemNum		= 1;
			ChangePhase( ePhase.SKILL_COUNT_UP_ITEM );
			break;
		case WindowItemUse.eCondition.USE_ITEM_SKILL_DISCIPLINE:
			m_ConsumeItemID		= windowItemUseConnectData.m_UseItemID;
			m_UseItemNum		= 1;
			ChangePhase( ePhase.SKILL_DISCIPLINE_ITEM );
			break;
		case WindowItemUse.eCondition.USE_ITEM_TAG_BONUS_SELECT:
			m_ConsumeItemID		= windowItemUseConnectData.m_UseItemID;
			m_UseItemNum		= windowItemUseConnectData.m_UseItemNum;
			ChangePhase( ePhase.TAG_BONUS_SELECT_ITEM );
			break;
		case WindowItemUse.eCondition.USE_ITEM_PLAY_GACHA:
			m_ConsumeItemID		= windowItemUseConnectData.m_UseItemID;
			m_UseItemNum		= 1;
			ChangePhase( ePhase.CONFIRM_PLAY_GACHA_ALL_MAX );
			break;

		case WindowItemUse.eCondition.USE_ITEM_CHANGE_WALLPAPER:	// 背景の変更
			m_ConsumeItemID	= windowItemUseConnectData.m_UseItemID;
			m_UseItemNum	= 1;
			ChangePhase( ePhase.COMMUNICATION_USE_CONSUME_ITEM );
			break;

		case WindowItemUse.eCondition.SELL_ITEM			:
			m_SellItemID	= windowItemUseConnectData.m_SellItemID;
			m_SellItemNum	= windowItemUseConnectData.m_SellItemNum;
			ChangePhase( ePhase.COMMUNICATION_SELL_CONSUME_ITEM );
			break;
		}

		// プレイヤーの格闘家更新
		m_InputEnable		= UpdatePlayerModel( m_InputEnable );
		// m_InputEnable now also reflects the model's pinch and swipe, and m_DisableInput the two
		// child windows.
		m_DisableInput		= disableInputFlag;
	}

	/// <summary>
	/// フェーズ：使用できないアイテムの表示
	/// </summary>
	void phaseDispMessageNotUseItem()
	{
		// The first frame opens the common window with the text, and the following frames wait for
		// a click to close it. After the window reports closed, the child windows are unlocked and
		// the screen returns to MAIN.
		if( m_InitPhase == false )
		{
			// 初期化
			string text		= string.Empty;
			float lineSpacing	= 1.0f;

			// テキスト表示
			text	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_ITEM );

			// ウィンドウ表示
			m_WindowMessage.SetPosition( 480,320, -1.0f );
			// The window is 360 by 200, the height taken from CAMERA_MOVE_Y_SCREEN.
			m_WindowMessage.SetSize( 360,CAMERA_MOVE_Y_SCREEN );
			m_WindowMessage.Open( string.Empty, true );

			m_Text[(int)eText.MESSAGE].SetText( text );
			m_Text[(int)eText.MESSAGE].SetAnchor( TextAnchor.MiddleCenter );
			m_Text[(int)eText.MESSAGE].SetLineSpacing( lineSpacing );
			m_Text[(int)eText.MESSAGE].gameObject.layer	= (int)GameSpriteMan.eLayer.WINDOW_4;
			m_Text[(int)eText.MESSAGE].transform.localPosition = new Vector3( 0.0f, 0.0f, -1.0f );
			m_Text[(int)eText.MESSAGE].SetVisible( true );

			// Both child windows stay locked until this message closes.
			m_WindowItemUse.SetDisableInput( true );
			m_TabItemSelect.SetDisableInput( true );

			m_InitPhase	= true;
		}
		else
		{
			// ウィンドウ表示中
			if( m_WindowMessage.IsOpen() )
			{
				// クローズ開始
				if( Input.GetMouseButtonDown( 0 ) )
				{
					// Any click while the window is open starts the close animation, and IsClose
					// becomes true in a later frame.
					m_WindowMessage.Close( true );
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
				}
			}
			else if( m_WindowMessage.IsClose() )
			{
				// 非表示
				m_Text[(int)eText.MESSAGE].SetVisible( false );

				m_WindowItemUse.SetDisableInput( false );
				m_TabItemSelect.SetDisableInput( false );

				ChangePhase( ePhase.MAIN );
			}
		}
	}

	/// <summary>
	/// フェーズ：スキル使用回数増加アイテムの使用
	/// </summary>
	void phaseSkillCountUpItem()
	{
		// Waits until no server response is pending, then opens the count-up window for the chosen
		// item. The communication phase for this window returns here, so the window is opened
		// again with the updated m_ConsumeItemID after each use.
		m_InputEnable	= true;
		if( m_InitPhase == false )
		{
			// サーバーから応答が無いと駄目である
			if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
			{
				return;
			}

			// Main menu communication is turned off while the window is open, and BACK_SCENE turns
			// it back on.
			m_MainMenuGUI.SetEnableCommunicationMainMenu( false, false );
			m_WindowSkillCountUpItem.Open( m_ConsumeItemID );
			m_InitPhase				= true;
		}
		else
		{
			m_InputEnable	&= m_WindowSkillCountUpItem.UpdateInput( m_InputEnable ) == true ? false : true;

			WindowSkillCountUpItem.ConnectData connectData	= m_WindowSkillCountUpItem.GetConnectData();
			// Assigned, not ORed, so this window alone decides whether the main menu interface is
			// skipped on the next frame.
			m_DisableInput		 = connectData.m_DisableParentInput;
			switch( connectData.m_Condition )
			{
			case WindowSkillCountUpItem.eCondition.BACK_SCENE	:
				m_MainMenuGUI.SetEnableCommunicationMainMenu( true, false );
				m_WindowItemUse.SetDisableInput( false );
				m_TabItemSelect.SetDisableInput( false );
				ChangePhase( ePhase.MAIN );
				break;
			case WindowSkillCountUpItem.eCondition.CHANGE_PROCESS	:break;
			case WindowSkillCountUpItem.eCondition.INPUT_BUTTON		:
				// The window reports the item, count and target skill, and these are sent with
				// TRANSMIT_USE_CONSUME_ITEM_COUNT_UP.
				m_ConsumeItemID		= connectData.m_ItemID;
				m_UseItemNum		= connectData.m_UseItemNum;
				m_CountUpSkillID	= connectData.m_CountUpSkillID;
				ChangePhase( ePhase.COMMUNICATION_USE_CONSUME_ITEM_COUNT_UP );
				break;
			}
		}
	}

	/// <summary>
	/// フェーズ：スキル入門アイテムの使用
	/// </summary>
	void phaseSkillDisciplineItem()
	{
		// Same flow as the count-up phase, for the skill-discipline window, with
		// COMMUNICATION_USE_CONSUME_ITEM_DISCIPLINE returning here afterwards.
		m_InputEnable	= true;
		if( m_InitPhase == false )
		{
			// サーバーから応答が無いと駄目である
			if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
			{
				return;
			}

			m_MainMenuGUI.SetEnableCommunicationMainMenu( false, false );
			m_WindowSkillDisciplineItem.Open( m_ConsumeItemID );
			m_InitPhase				= true;
		}
		else
		{
			m_InputEnable	&= m_WindowSkillDisciplineItem.UpdateInput( m_InputEnable ) == true ? false : true;

			WindowSkillDisciplineItem.ConnectData connectData	= m_WindowSkillDisciplineItem.GetConnectData();
			m_DisableInput		= connectData.m_DisableParentInput;
			switch( connectData.m_Condition )
			{
			case WindowSkillDisciplineItem.eCondition.BACK_SCENE	:
				m_MainMenuGUI.SetEnableCommunicationMainMenu( true, false );
				m_WindowItemUse.SetDisableInput( false );
				m_TabItemSelect.SetDisableInput( false );
				ChangePhase( ePhase.MAIN );
				break;
			case WindowSkillDisciplineItem.eCondition.CHANGE_PROCESS	:break;
			case WindowSkillDisciplineItem.eCondition.INPUT_BUTTON		:
				m_ConsumeItemID		= connectData.m_ItemID;
				m_UseItemNum		= connectData.m_UseItemNum;
				m_DisciplineSkillID	= connectData.m_DisciplineSkillID;
				ChangePhase( ePhase.COMMUNICATION_USE_CONSUME_ITEM_DISCIPLINE );
				break;
			}
		}
	}

	/// <summary>
	/// フェーズ：タッグのボーナスの調整を行う消耗アイテムを使用した時の処理
	/// </summary>
	void phaseTagBonusSelectItem()
	{
		// Opens the tag bonus window with the item count once no server response is pending, then
		// waits for it to close, either decided or cancelled.
		m_InputEnable	= true;
		if( m_InitPhase == false )
		{
			// サーバーから応答が無いと駄目である
			if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
			{
				return;
			}

			m_MainMenuGUI.SetEnableCommunicationMainMenu( false, false );
			// The amount given to the window is the item count from ConnectData.
			int amount		= m_UseItemNum;
			m_WindowSelectTagBonus.Open( amount, true );
			m_InitPhase		= true;
		}
		else
		{
			// UpdateInput is called with true every frame, regardless of m_InputEnable.
			m_WindowSelectTagBonus.UpdateInput(true);

			// 分配が行われるタイミングは終了直後にしていますが、
			// 調整内容を変更した場合に通信を行うタイミングは変更する必要があるかもしれません。
			if( m_WindowSelectTagBonus.IsOpen() == false )
			{
				// A decision copies all eight amounts before the communication phase sends them. A
				// cancel restores the main menu and the child windows.
				if( m_WindowSelectTagBonus.IsDecide() == true )
				{
					int[] assignNum	= m_WindowSelectTagBonus.GetSelectAssignNum();
					for( int i = 0; i < 8; i ++ )
					{
						m_SelectAssignNum[i]	= assignNum[i];
					}

					ChangePhase( ePhase.COMMUNICATION_USE_CONSUME_ITEM_TAG_BONUS );
				}
				else
				{
					// Cancel path: the same unlocking as BACK_SCENE in the skill phases.
					m_MainMenuGUI.SetEnableCommunicationMainMenu( true, false );
					m_WindowItemUse.SetDisableInput( false );
					m_TabItemSelect.SetDisableInput( false );
					ChangePhase( ePhase.MAIN );
				}
			}
		}
	}

	/// <summary>
	/// フェーズ：回復選択する画面状態へ移行する
	/// </summary>
	private void phaseSelectRecharge()
	{
		// Entered from UpdateInputCommon when a massage or rehabilitation reports failure. The
		// first frame opens recharge selection and locks the child windows through their second
		// disable flag.
		if( m_InitPhase == false )
		{
			// Logs the current and maximum action points.
			Debug.Log("Trans before recharge : act[" + MonoSingleton<UserData>.instance.ActionPoint + " / " + MonoSingleton<UserData>.instance.MaxActionPoint + "]");
			m_MainMenuGUI.SetSelectRecharge();
			// SetDisableInput2 is separate from SetDisableInput, so this lock does not undo or get
			// undone by the locks the other phases set.
			m_TabItemSelect.SetDisableInput2( true );
			m_WindowItemUse.SetDisableInput2( true );

			m_InitPhase	= true;
		}
		else
		{
			m_InputEnable	= true;
			// Each of the three checks below keeps the phase waiting until the recharge selection,
			// its transition and its communication are all done.
			m_InputEnable	&= m_MainMenuGUI.UpdateInput( m_InputEnable ) == true ? false : true;
			// 回復画面の選択中
			if( m_MainMenuGUI.IsSelectRecharge() == true )
			{
				return;
			}
			// 回復画面への遷移中
			if( m_MainMenuGUI.IsRecharge() == true )
			{
				return;
			}
			
			// 回復行為のサーバーへの通信完了を待つ
			if( m_MainMenuGUI.IsCommunicationWaitUseConsumeItem() == false )
			{
				return;
			}

			// 選択された回復行為
			MainMenuInterface.eAction action	= m_MainMenuGUI.GetAction();

			// Every path except PURCHASE returns to MAIN.
			ePhase nextPhase					= ePhase.MAIN;

			// ウィンドウの貼り付けによる操作禁止を解除する
			m_TabItemSelect.SetDisableInput2( false );
			m_WindowItemUse.SetDisableInput2( false );

			// After a recharge through NJG_RECHARGE, a massage or rehabilitation that failed
			// earlier is sent again through SetCommunicationRehabilitation.
			if( action == MainMenuInterface.eAction.NJG_RECHARGE )
			{
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );
				ChangePhase( nextPhase );

				// もし[闘魂マッサージ]又は[闘魂リハビリ]で、その後にこの操作を行った場合は、
				if( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE
				||	m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION	)
				{
					m_MainMenuGUI.SetCommunicationRehabilitation();
				}
			}
			else if( action == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK )
			{
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );
				// The stamina drink path also clears the continue flag before returning. The
				// NJG_RECHARGE path above leaves it as it is.
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				ChangePhase( nextPhase );

				// もし[闘魂マッサージ]又は[闘魂リハビリ]で、その後にこの操作を行った場合は、
				if( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE
				||	m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION	)
				{
					m_MainMenuGUI.SetCommunicationRehabilitation();
				}
			}
			else if( action == MainMenuInterface.eAction.PURCHASE )
			{
				// The stored selection is cleared so that returning from purchase does not reopen
				// a buy confirmation.
				MonoSingleton<UserData>.instance.SelectedConsumeItem	= 0;
				MonoSingleton<UserData>.instance.SelectedConsumeItemNum	= 0;

				TransNextScene( eNextScene.PURCHASE );
			}
			else
			{
				// Any other action clears the continue flag and returns to MAIN.
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				ChangePhase( nextPhase );
			}
		}
	}

	/// <summary>
	/// フェーズ：ガチャを引く前に全部が最大かを確認する
	/// </summary>
	void phaseConfirmPlayGachaAllMax()
	{
		// Looks up the gacha for the ticket and computes both flags in one frame. If not
		// everything is at maximum, it moves straight on. Otherwise it shows a close-only notice,
		// after which the ticket is not used.
		if( m_InitPhase == false )
		{
			// The ticket ID is mapped to its gacha ID here, and later phases use only
			// m_PlayGachaID.
			m_PlayGachaID	= MenuServerDataMan.GetComponent().GetGachaTicketPlayGachaID( m_ConsumeItemID );
			m_AllGet		= MenuServerDataMan.GetComponent().IsAllGetGachaItem( m_PlayGachaID, 0 );
			// The same query with argument 0 fills m_AllGet and with 1 fills m_AllMax.
			m_AllMax		= MenuServerDataMan.GetComponent().IsAllGetGachaItem( m_PlayGachaID, 1 );

			// These locks stay on through the all-get check and the whole effect, and only the
			// close or no paths and GATE_END remove them.
			m_WindowItemUse.SetDisableInput( true );
			m_TabItemSelect.SetDisableInput( true );

			Debug.Log("Init gacha play check : gacha[" + m_PlayGachaID + "] item[" + m_ConsumeItemID + "] all get[" + m_AllGet + "] max["+ m_AllMax + "]");

			// 全アイテムが最大
			if( m_AllMax == false )
			{
				// No window is opened on this path, and the all-get check runs on the next frame.
				// Otherwise the notice opens with type 1, which shows only the close button.
				ChangePhase( ePhase.CONFIRM_PLAY_GACHA_ALL_GET );
			}
			else
			{
				// テキスト表示
				string text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.GM_MESSAGE_WARNING_GETABLE_ALL_SKILL_USE_COUNT_MAX );

				// ガチャを引く前の確認用ウィンドウ表示
				SetDrawMessageConfirmPlayGacha( text, 1 );

				// アニメーションスタート
				m_WindowPlayAnime	= eAnime.START;

				m_InitPhase	= true;
			}
		}
		else
		{
			// ウィンドウ表示中
			m_InputEnable	= true;

			// 開始アニメーションタスク
			if( m_WindowPlayAnime != eAnime.NULL )
			{
				// While the opening animation (animation 0) plays, the method returns before
				// reading buttons. When it ends, m_WindowPlayAnime becomes NULL and input is read
				// from the next frame on.
				if( m_WindowPlayAnime == eAnime.START )
				{
					if( m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02].IsAnim( 0 ) == true )
					{
						return;
					}

					// 開始アニメーションが終了した
					m_WindowPlayAnime = eAnime.NULL;
				}
				else if( m_WindowPlayAnime == eAnime.END )
				{
					// Once the closing animation (animation 3) ends, the window is cleared, the
					// locks are removed and the screen returns to MAIN without playing the gacha.
					if( m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02].IsAnim( 3 ) == true )
					{
						return;
					}

					// 終了アニメーションが終了した
					m_WindowPlayAnime = eAnime.NULL;

					// 描画制御(すべて非表示)
					ClearDrawMessageConfirmPlayGacha();

					m_WindowItemUse.SetDisableInput( false );
					m_TabItemSelect.SetDisableInput( false );
					ChangePhase( ePhase.MAIN );
				}
				// No button is read during the frame that finishes an animation either.
				return;
			}

			// 入力判定
			for( int i = (int)eButton.CONFIRM_PLAY_GACHA_CLOSE; i <= (int)eButton.CONFIRM_PLAY_GACHA_CLOSE; i ++ )
			{
				if( m_InputEnable )
				{
					// IsButton is a completed press. IsDown is a press still held, which clears
					// m_InputEnable for any button checked after it.
					if( m_Button[i].IsButton() == true )
					{
						// 操作不能にする
						m_InputEnable	= false;

						MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

						// 終了アニメーション開始
						for( int j = (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02; j <= (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02; j ++ )
						{
							// Animation 3 is the closing animation. AnimSample applies its first
							// pose in the same frame.
							m_Sprite[j].AnimPlay( 3 );
							m_Sprite[j].AnimSample();
						}

						m_WindowPlayAnime	= eAnime.END;
						return;
					}
					else if( m_Button[i].IsDown() == true )
					{
						// タッチが行われているため操作不能にする
						m_InputEnable	= false;
					}
				}
			}
		}
	}

	/// <summary>
	/// フェーズ：ガチャを引く前に全部が取得済みかを確認する
	/// </summary>
	void phaseConfirmPlayGachaAllGet()
	{
		if( m_InitPhase == false )
		{
			// When the all-get flag is false, the gacha starts at once. Otherwise a yes/no window
			// (type 0) asks whether to play anyway.
			if( m_AllGet == false )
			{
				ChangePhase( ePhase.EFFECT_GACHA );
			}
			else
			{
				// テキスト表示
				string text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.GM_MESSAGE_WARNING_GETABLE_ALL_SKILL_HAVE );

				// ガチャを引く前の確認用ウィンドウ表示
				SetDrawMessageConfirmPlayGacha( text, 0 );

				// アニメーションスタート
				m_WindowPlayAnime	= eAnime.START;

				m_InitPhase	= true;
			}
		}
		else
		{
			// ウィンドウ表示中
			m_InputEnable	= true;

			// 開始アニメーションタスク
			if( m_WindowPlayAnime != eAnime.NULL )
			{
				if( m_WindowPlayAnime == eAnime.START )
				{
					if( m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02].IsAnim( 0 ) == true )
					{
						return;
					}

					// 開始アニメーションが終了した
					m_WindowPlayAnime = eAnime.NULL;
				}
				else if( m_WindowPlayAnime == eAnime.END )
				{
					if( m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02].IsAnim( 3 ) == true )
					{
						return;
					}

					// 終了アニメーションが終了した
					m_WindowPlayAnime = eAnime.NULL;

					// 描画制御(すべて非表示)
					ClearDrawMessageConfirmPlayGacha();

					m_WindowItemUse.SetDisableInput( false );
					m_TabItemSelect.SetDisableInput( false );

					// はい/いいえどっちが選択された
					if( m_YesFlag == true )
					{
						// Yes starts the effect. No returns to MAIN, and the ticket count is
						// unchanged because it is taken only in phaseEffectGacha.
						ChangePhase( ePhase.EFFECT_GACHA );
					}
					else
					{
						ChangePhase( ePhase.MAIN );
					}
				}
				return;
			}

			// 入力判定
			for( int i = (int)eButton.CONFIRM_PLAY_GACHA_NO; i <= (int)eButton.CONFIRM_PLAY_GACHA_YES; i ++ )
			{
				if( m_InputEnable )
				{
					if( m_Button[i].IsButton() == true )
					{
						// 操作不能にする
						m_InputEnable	= false;

						// 終了アニメーション開始
						for( int j = (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02; j <= (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02; j ++ )
						{
							m_Sprite[j].AnimPlay( 3 );
							m_Sprite[j].AnimSample();
						}

						m_WindowPlayAnime	= eAnime.END;
						// m_YesFlag records the choice when the button is pressed and is read only
						// after the closing animation ends. Yes and no play different sounds.
						if( i == (int)eButton.CONFIRM_PLAY_GACHA_YES )
						{
							m_YesFlag = true;
							MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
						}
						else
						{
							m_YesFlag = false;
							MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
						}
						return;
					}
					else if( m_Button[i].IsDown() == true )
					{
						// タッチが行われているため操作不能にする
						m_InputEnable	= false;
					}
				}
			}
		}
	}

	/// <summary>
	/// フェーズ：ガチャチケットを消費してガチャの演出を行う
	/// </summary>
	void phaseEffectGacha()
	{
		// The first frame takes one ticket from the local count, starts the gate task and queues
		// the server request. Later frames advance the network sub-task and then the effect task
		// in the same frame, and the gate waits for both.
		if( m_InitPhase == false )
		{
			// ガチャ引くのに使用したものの消費を行う
			ConsumeItemData consumeItemData	= MonoSingleton<ConsumeItemInfo>.instance.GetData( m_ConsumeItemID );
			// The local count drops before the server answers. For example, holding 3 tickets
			// leaves 2 here.
			int haveNum		= consumeItemData.HaveNum - 1;
			MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( m_ConsumeItemID, haveNum );

			// アニメーションタスク
			ChangeEffectTask( eEffectTask.GATE_START );

			// 通信タスク
			m_NetworkTask	= eNetworkTask.REQUEST;

			m_InitPhase	= true;
		}
		else
		{
			// 通信タスク
			switch( m_NetworkTask )
			{
			case eNetworkTask.WAIT					:
				break;
			case eNetworkTask.REQUEST				:
				// The request waits while a previous response is pending, then is retried every
				// frame until Request accepts it.
				if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
				{
					return;
				}

				// On acceptance the gate animation is started again by SetDispGate, so GATE_START
				// times from this point.
				if( MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_PLAY_GACHA,
													m_PlayGachaID, 1 ) == true )
				{
					SetDispGate( true );
					m_NetworkTask	= eNetworkTask.COMMUNICATION;
				}
				break;
			case eNetworkTask.COMMUNICATION			:
				// The first won item is loaded into the m_Item fields, and m_ItemGetNum starts at
				// 0 for the walk through the items.
				if( MenuServerDataMan.GetComponent().IsComplete() == true )
				{
					// 当たった
					MenuServerDataMan.GetGachaParam getGachaParam = MenuServerDataMan.GetComponent().GetGachaData();
					m_ItemGetNum	= 0;
					m_ItemID		= getGachaParam.m_ItemID;
					m_ItemKind		= getGachaParam.m_ItemKind;
					m_ItemValue		= getGachaParam.m_Value;
					m_ItemBaseAddCount	= getGachaParam.m_BaseAddCount;

					// アイコン非表示
					MonoSingleton<IconMan>.instance.Reset( IconMan.eKind.COMMUNICATION );

					// フラグクリア
					MenuServerDataMan.GetComponent().ClearContinueFlag();
					m_NetworkTask	= eNetworkTask.FINISH;
				}
				break;
			case eNetworkTask.FINISH				:
				break;
			}

			// 演出
			float oldTime		= m_EffectTime;
			m_EffectTime		+= Time.deltaTime;

			// 入力可能
			m_InputEnable		= true;

			switch( m_EffectTask )
			{
			case eEffectTask.GATE_START				:
				if( m_InitEffectTask == false )
				{
					m_InitEffectTask	= true;

					// 外枠を開くの演出カウンタ
					m_EffectTime		= 0.0f;
				}
				else
				{
					// Fires once, when the timer passes 0.66 s: old result icons are cleared, the
					// reward background starts and a sound plays.
					if( oldTime < GATE_ANIME_OPEN_TIME && GATE_ANIME_OPEN_TIME <= m_EffectTime )
					{
						// ゲートが開き始めたら背景を表示する
						ClearDrawGetItemResult();
						SetDrawGetItemBG( false );
						MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_003 );
					}

					// 通信完了していないので抜ける
					if( m_NetworkTask != eNetworkTask.FINISH )
					{
						// The gate task needs both a finished request and a finished gate
						// animation. Whichever comes last decides when GET_ITEM starts.
						break;
					}

					// 描画中
					if( m_Sprite[(int)eSprite.GATE_01].IsAnim( 0 ) == true )
					{
						break;
					}

					// 次のタスクへ
					SetDispGate( false );
					ChangeEffectTask( eEffectTask.GET_ITEM );
				}
				break;
			// アイテムが当たる
			case eEffectTask.GET_ITEM				:
				if( m_InitEffectTask == false )
				{
					// 描画制御
					SetDrawGetItem( false );

					// 当たった結果を知る
					MenuServerDataMan.GetGachaParam getGachaParam = MenuServerDataMan.GetComponent().GetGachaData();
					// The skip-to-list button appears only for a draw of two or more items. A null
					// result hides it.
					if( getGachaParam != null && getGachaParam.m_ItemMax >= 2 )
					{
						// 複数当たった場合はアイテム一覧へ遷移出来る様にボタンを表示しておく
						for( int i = (int)eButton.SKIP_GET_ITEM_RESULT; i <= (int)eButton.SKIP_GET_ITEM_RESULT; i ++ )
						{
							m_Button[i].SetVisible( true );
						}
					}
					else
					{
						for( int i = (int)eButton.SKIP_GET_ITEM_RESULT; i <= (int)eButton.SKIP_GET_ITEM_RESULT; i ++ )
						{
							m_Button[i].SetVisible( false );
						}
					}

					// 効果音再生
					MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_002 );

					m_InitEffectTask	= true;
				}
				else
				{
					// 見出し付きアイテム出現(アニメの始まり)
					if( oldTime < GET_ITEM_APPEAR_TIME && GET_ITEM_APPEAR_TIME <= m_EffectTime )
					{
						// NEW演出
						MenuServerDataMan.GetGachaParam getGachaParam = MenuServerDataMan.GetComponent().GetGachaData();
						// At 2.85 s into the item, the NEW badge appears if the current entry is
						// new, and a sound plays.
						if( getGachaParam.m_New == true )
						{
							int index	= (int)eIcon.GET_ITEM_NEW;
							m_Icon[index].SetVisible( true );
						}

						// 効果音再生
						MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
					}

					// ボタン操作
					for( int i = (int)eButton.SKIP_GET_ITEM_RESULT; i <= (int)eButton.SKIP_GET_ITEM_RESULT; i ++ )
					{
						// 入力判定
						if( m_InputEnable )
						{
							// Skipping hides the current item's logos and text, then opens the
							// full result list.
							if( m_Button[i].IsButton() == true )
							{
								m_InputEnable	= false;

								// 効果音再生
								MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

								// アイテム一覧を表示する処理へ移行
								ClearDrawGetItemReplay();
								ChangeEffectTask( eEffectTask.GET_ITEM_RESULT );
								return;
							}
							else if( m_Button[i].IsDown() == true )
							{
								// タッチが行われているため操作不能にする
								m_InputEnable	= false;
							}
						}
					}

					// 説明文表示(アニメーション終了)
					if( m_Sprite[(int)eSprite.WINDOW_GET_ITEM].IsAnim( 0 ) == true )
					{
						break;
					}
					// Reached only after the item window's opening animation has finished. From
					// then on the description is shown and a tap advances.
					m_Text[(int)eText.GET_ITEM].SetVisible( true );

					// タッチで次へ
					if( m_InputEnable )
					{
						// A tap first counts the item as acknowledged, then picks the next step
						// from the current entry.
						if( Input.GetMouseButtonDown( 0 ) )
						{
							// アイテムを取得したはず
							m_ItemGetNum++;

							// For example, with m_ItemMax 3, taps raise the count to 1, 2 and 3.
							// The first two load the next entry, and the third opens the list
							// because 3 is not below 3 and the draw had at least 2 items. With one
							// item, the count becomes 1 and the gate closes.
							MenuServerDataMan.GetGachaParam getGachaParam = MenuServerDataMan.GetComponent().GetGachaData();

							// ここで技の場合の追加処理の分岐を作る
							if( m_ItemKind == MenuServerDataMan.eItemKind.TECHNIC
								&& getGachaParam.m_BaseAddCount >= 1	)
							{
								// スキルの加算回数が1以上
								ChangeEffectTask( eEffectTask.MESSAGE_SKILL_ADD_COUNT );
							}
							else if( m_ItemKind == MenuServerDataMan.eItemKind.TECHNIC
								&& getGachaParam.m_Discipline >= 1	)
							{
								// スキルの入門が1以上
								ChangeEffectTask( eEffectTask.MESSAGE_SKILL_DISCIPLINE );
							}
							else if( m_ItemGetNum < getGachaParam.m_ItemMax )
							{
								// 次のがあるので遷移
								getGachaParam.Copy( m_ItemGetNum );
								// Copy loads the entry at m_ItemGetNum into the param's
								// single-item fields, and these lines mirror them into the
								// screen's own fields.
								m_ItemID		= getGachaParam.m_ItemID;
								m_ItemKind		= getGachaParam.m_ItemKind;
								m_ItemValue		= getGachaParam.m_Value;
								m_ItemBaseAddCount	= getGachaParam.m_BaseAddCount;
								ClearDrawGetItemReplay();
								ChangeEffectTask( eEffectTask.GET_ITEM );
							}
							else if( getGachaParam.m_ItemMax >= 2 )
							{
								// 全部取得したので、当たったアイテム一覧表示へ
								ClearDrawGetItemReplay();
								// Two or more items, all shown: open the list.
								ChangeEffectTask( eEffectTask.GET_ITEM_RESULT );
							}
							else
							{
								// ガチャゲートを閉じる
								ChangeEffectTask( eEffectTask.GATE_END );
							}
						}
					}
				}
				break;
			// 回数増加
			case eEffectTask.MESSAGE_SKILL_ADD_COUNT :
				if( m_InitEffectTask == false )
				{
					// Skill names of 21 or more characters get a line break inserted at position
					// 18. A 24-character name becomes 18 characters, a break and the last 6.
					SkillInfoData skillData	= MonoSingleton<SkillInfo>.instance.GetData( m_ItemID );
					string skillName	= skillData.SkillName;
					// 文字列数が規定以上か
					if( skillName.Length >= 21 )
					{
						// 改行を追加する
						skillName		=skillName.Insert( 18, "\n" );
					}

					// The count shown is the skill's default count plus the drawn base add count.
					// For example, 3 + 2 = 5.
					int useCount		= skillData.DefaultCount + m_ItemBaseAddCount;
					string text			= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.RGGI_MESSAGE_UP_SKILL_USE_COUNT, useCount, skillName );

					// ガチャ結果確認用ウィンドウ表示
					SetDrawMessageCountUp( text );

					// アニメーションスタート
					m_WindowPlayAnime	= eAnime.START;

					m_InitEffectTask	= true;
				}
				else
				{
					// ウィンドウ表示中

					// 開始アニメーションタスク
					if( m_WindowPlayAnime != eAnime.NULL )
					{
						// Same window handshake as the confirm windows: wait out animation 0, read
						// buttons, start animation 3, and act only after it ends.
						if( m_WindowPlayAnime == eAnime.START )
						{
							if( m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_02].IsAnim( 0 ) == true )
							{
								return;
							}

							// 開始アニメーションが終了した
							m_WindowPlayAnime = eAnime.NULL;
						}
						else if( m_WindowPlayAnime == eAnime.END )
						{
							if( m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_02].IsAnim( 3 ) == true )
							{
								return;
							}

							// After the message closes, the flow goes through the same next-item
							// choice as a tap in GET_ITEM. m_ItemGetNum was already raised by that
							// tap.
							MenuServerDataMan.GetGachaParam getGachaParam = MenuServerDataMan.GetComponent().GetGachaData();

							// 終了アニメーションが終了した
							m_WindowPlayAnime = eAnime.NULL;

							// 描画制御(すべて非表示)
							ClearDrawMessageCountUp();

							// 次のがあるので遷移
							if( m_ItemGetNum < getGachaParam.m_ItemMax )
							{
								getGachaParam.Copy( m_ItemGetNum );
								m_ItemID		= getGachaParam.m_ItemID;
								m_ItemKind		= getGachaParam.m_ItemKind;
								m_ItemValue		= getGachaParam.m_Value;
								m_ItemBaseAddCount	= getGachaParam.m_BaseAddCount;
								ClearDrawGetItemReplay();
								ChangeEffectTask( eEffectTask.GET_ITEM );
							}
							else if( getGachaParam.m_ItemMax >= 2 )
							{
								// 全部取得したので、当たったアイテム一覧表示へ
								ClearDrawGetItemReplay();
								ChangeEffectTask( eEffectTask.GET_ITEM_RESULT );
							}
							else
							{
								// ガチャゲートを閉じる
								ChangeEffectTask( eEffectTask.GATE_END );
							}
						}
						// No button is read while a window animation is running.
						return;
					}

					// 確認画面ボタン操作
					for( int i = (int)eButton.MESSAGE_COUNT_UP_CLOSE; i <= (int)eButton.MESSAGE_COUNT_UP_CLOSE; i ++ )
					{
						// 入力判定
						if( m_InputEnable )
						{
							// The close button starts the closing animation, and the next item is
							// chosen only after that animation ends.
							if( m_Button[i].IsButton() == true )
							{
								// 操作不能にする
								m_InputEnable	= false;

								MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

								// 終了アニメーション開始
								for( int j = (int)eSprite.WINDOW_MESSAGE_COUNT_UP_02; j <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_02; j ++ )
								{
									m_Sprite[j].AnimPlay( 3 );
									m_Sprite[j].AnimSample();
								}

								m_WindowPlayAnime	= eAnime.END;
								return;
							}
							else if( m_Button[i].IsDown() == true )
							{
								// タッチが行われているため操作不能にする
								m_InputEnable	= false;
							}
						}
					}

					// 結果ウィンドウボタン操作
					for( int i = (int)eButton.SKIP_GET_ITEM_RESULT; i <= (int)eButton.SKIP_GET_ITEM_RESULT; i ++ )
					{
						// 入力判定
						if( m_InputEnable )
						{
							// The skip button from GET_ITEM is still live here. It closes the
							// message at once, without the closing animation, and opens the list.
							if( m_Button[i].IsButton() == true )
							{
								// 操作不能にする
								m_InputEnable	= false;

								MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

								ClearDrawMessageCountUp();

								// アイテム一覧を表示する処理へ移行
								ClearDrawGetItemReplay();
								ChangeEffectTask( eEffectTask.GET_ITEM_RESULT );
								return;
							}
							else if( m_Button[i].IsDown() == true )
							{
								// タッチが行われているため操作不能にする
								m_InputEnable	= false;
								// The loop has one pass, so this break only ends it early.
								break;
							}
						}
					}
				}
				break;
			// 入門
			case eEffectTask.MESSAGE_SKILL_DISCIPLINE :
				if( m_InitEffectTask == false )
				{
					// どんなアイテムを引いたか
					MenuServerDataMan.GetGachaParam getGachaParam = MenuServerDataMan.GetComponent().GetGachaData();

					SkillInfoData skillData	= MonoSingleton<SkillInfo>.instance.GetData( m_ItemID );
					// The discipline amount comes from the param's current entry. The skill name
					// is passed without the line-break rule used for the count-up message.
					int discipline		= getGachaParam.m_Discipline;
					string text			= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.RGGI_MESSAGE_UP_SKILL_DISCIPLINE, discipline, skillData.SkillName );

					// ガチャ結果確認用ウィンドウ表示
					SetDrawMessageCountUp( text );

					// アニメーションスタート
					m_WindowPlayAnime	= eAnime.START;

					m_InitEffectTask	= true;
				}
				else
				{
					// ウィンドウ表示中

					// 開始アニメーションタスク
					if( m_WindowPlayAnime != eAnime.NULL )
					{
						if( m_WindowPlayAnime == eAnime.START )
						{
							if( m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_02].IsAnim( 0 ) == true )
							{
								return;
							}

							// 開始アニメーションが終了した
							m_WindowPlayAnime = eAnime.NULL;
						}
						else if( m_WindowPlayAnime == eAnime.END )
						{
							if( m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_02].IsAnim( 3 ) == true )
							{
								return;
							}

							MenuServerDataMan.GetGachaParam getGachaParam = MenuServerDataMan.GetComponent().GetGachaData();

							// 終了アニメーションが終了した
							m_WindowPlayAnime = eAnime.NULL;

							// 描画制御(すべて非表示)
							ClearDrawMessageCountUp();

							// 次のがあるので遷移
							if( m_ItemGetNum < getGachaParam.m_ItemMax )
							{
								getGachaParam.Copy( m_ItemGetNum );
								m_ItemID		= getGachaParam.m_ItemID;
								m_ItemKind		= getGachaParam.m_ItemKind;
								m_ItemValue		= getGachaParam.m_Value;
								m_ItemBaseAddCount	= getGachaParam.m_BaseAddCount;
								ClearDrawGetItemReplay();
								ChangeEffectTask( eEffectTask.GET_ITEM );
							}
							else if( getGachaParam.m_ItemMax >= 2 )
							{
								// 全部取得したので、当たったアイテム一覧表示へ
								ClearDrawGetItemReplay();
								ChangeEffectTask( eEffectTask.GET_ITEM_RESULT );
							}
							else
							{
								// ガチャゲートを閉じる
								ChangeEffectTask( eEffectTask.GATE_END );
							}
						}
						return;
					}

					// 確認画面ボタン操作
					for( int i = (int)eButton.MESSAGE_COUNT_UP_CLOSE; i <= (int)eButton.MESSAGE_COUNT_UP_CLOSE; i ++ )
					{
						// 入力判定
						if( m_InputEnable )
						{
							if( m_Button[i].IsButton() == true )
							{
								// 操作不能にする
								m_InputEnable	= false;

								MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

								// 終了アニメーション開始
								for( int j = (int)eSprite.WINDOW_MESSAGE_COUNT_UP_02; j <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_02; j ++ )
								{
									m_Sprite[j].AnimPlay( 3 );
									m_Sprite[j].AnimSample();
								}

								m_WindowPlayAnime	= eAnime.END;
								return;
							}
							else if( m_Button[i].IsDown() == true )
							{
								// タッチが行われているため操作不能にする
								m_InputEnable	= false;
							}
						}
					}

					// 結果ウィンドウボタン操作
					for( int i = (int)eButton.SKIP_GET_ITEM_RESULT; i <= (int)eButton.SKIP_GET_ITEM_RESULT; i ++ )
					{
						// 入力判定
						if( m_InputEnable )
						{
							if( m_Button[i].IsButton() == true )
							{
								// 操作不能にする
								m_InputEnable	= false;

								MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

								ClearDrawMessageCountUp();

								// アイテム一覧を表示する処理へ移行
								ClearDrawGetItemReplay();
								ChangeEffectTask( eEffectTask.GET_ITEM_RESULT );
								return;
							}
							else if( m_Button[i].IsDown() == true )
							{
								// タッチが行われているため操作不能にする
								m_InputEnable	= false;
								// The discipline message ends through the same close and skip
								// handling as the count-up message above.
								break;
							}
						}
					}
				}
				break;
			case eEffectTask.GET_ITEM_RESULT		:
				// The first frame fills the grid and plays a sound. Later frames let a tap pick an
				// icon to describe, or the back button close the gate.
				if( m_InitEffectTask == false )
				{
					// 当たったアイテム一覧を表示する
					SetDrawGetItemResult();

					// 効果音再生
					MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_002 );

					m_InitEffectTask	= true;
				}
				else
				{
					// 各アイコン上に指を置いた場合に、説明文を変更する
					if( Input.GetMouseButtonDown( 0 ) )
					{
						// Unity's mouse position has its origin at the bottom left, so y is
						// flipped against Screen.height before the hit test.
						Vector3 inputCursor	= new Vector3( Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0.0f );
						MenuServerDataMan.GetGachaParam getGachaParam = MenuServerDataMan.GetComponent().GetGachaData();
						// The first slot that contains the tap is selected, and taps outside every
						// slot change nothing.
						for( int i = 0; i < getGachaParam.m_ItemMax; i ++ )
						{
							// 範囲内か
							if( m_SpriteResult[i].IsInside( inputCursor.x, inputCursor.y ) == true )
							{
								// 効果音再生
								MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

								// 選択させる
								SetDrawGetItemResultIcon( i );
								break;
							}
						}
					}

					for( int i = (int)eButton.BACK_GET_ITEM_RESULT; i <= (int)eButton.BACK_GET_ITEM_RESULT; i ++ )
					{
						// 入力判定
						if( m_InputEnable )
						{
							// Back is the only way out of the list, and it always leads to
							// GATE_END.
							if( m_Button[i].IsButton() == true )
							{
								// 操作不能にする
								m_InputEnable	= false;

								// 効果音再生
								MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

								// ガチャゲートを閉じる演出へ移行
								ChangeEffectTask( eEffectTask.GATE_END );
								return;
							}
							else if( m_Button[i].IsDown() == true )
							{
								// タッチが行われているため操作不能にする
								m_InputEnable	= false;
							}
						}
					}
				}
				break;
			case eEffectTask.GATE_END				:
				// The gate plays again from the start. At 0.66 s the reward sprites and the list
				// are cleared and the owned-item list is redrawn, and once the gate animation ends
				// the screen returns to MAIN.
				if( m_InitEffectTask == false )
				{
					SetDispGate( true );

					m_InitEffectTask			= true;

					// 外枠を開くの演出カウンタ
					m_EffectTime				= 0.0f;
				}
				else
				{
					if( oldTime < GATE_ANIME_OPEN_TIME && GATE_ANIME_OPEN_TIME <= m_EffectTime )
					{
						// 描画制御(すべて非表示)
						ClearDrawGetItem();
						ClearDrawGetItemResult();

						// 効果音再生
						MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_003 );
					
						// 所持アイテムの描画を変更(引いたアイテム分引く)
						m_WindowItemUse.ChangeDispHaveItemList();
					}

					// 描画中
					if( m_Sprite[(int)eSprite.GATE_01].IsAnim( 0 ) == true )
					{
						// Waits until the gate animation has finished.
						break;
					}

					// 上のタスクが終了したので次のフェーズへ
					m_NetworkTask	= eNetworkTask.NULL;	// タスク情報も削除しておく
					// These remove the locks set at the start of the all-max check.
					m_WindowItemUse.SetDisableInput( false );
					m_TabItemSelect.SetDisableInput( false );

					// メインへ戻る
					ChangePhase( ePhase.MAIN );
				}
				break;
			}
		}
	}

	/// <summary>
	/// フェーズ：ショップのアイテム購入の通信フェーズ
	/// </summary>
	private void phaseCommunicationBuyShopItem()
	{
		// Same shape as the other communication phases. While a response is pending, nothing is
		// sent. A rejected Request is retried on the next frame. Once IsComplete is true, the
		// interface is restored, the continue flag cleared, the owned items redrawn and the screen
		// returns to MAIN.
		if( m_InitPhase == false )
		{
			// サーバーから応答が無いと駄目である
			if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
			{
				return;
			}

			// サーバーに送る
			if( MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_BUY_SHOP_ITEM,
											m_ShopItemID, m_BuyItemNum ) == false )
			{
				// m_InitPhase stays false until the request is accepted, so it is retried every
				// frame.
				return;
			}
			m_InitPhase	= true;
		}
		else
		{
			// サーバーとの通信が完了しているかの判別
			if( MenuServerDataMan.GetComponent().IsComplete() == true )
			{
				// インターフェースを元に戻す
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );

				// 応答結果が来たので選択肢を消す
				MenuServerDataMan.GetComponent().ClearContinueFlag();

				//アイテムの所持数が変わったので再描画
				m_WindowItemUse.ChangeDispHaveItemList();

				ChangePhase( ePhase.MAIN );
			}
		}
	}

	/// <summary>
	/// フェーズ：消耗アイテムの使用の通信フェーズ
	/// </summary>
	private void phaseCommunicationUseConsumeItem()
	{
		// Items whose UsePartner is 1 or 3 go through the tag-specific request. All others use the
		// plain consume-item request with the same ID and count.
		if( m_InitPhase == false )
		{
			// サーバーから応答が無いと駄目である
			if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
			{
				return;
			}

			// サーバーに送る
			ConsumeItemData consumeItemData	= MonoSingleton<ConsumeItemInfo>.instance.GetData( m_ConsumeItemID );
			// タッグを変更するタイプの消耗アイテム
			if( consumeItemData.UsePartner == 1
			||	consumeItemData.UsePartner == 3 )
			{
				// Either request, if rejected, is retried on the next frame.
				if( MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_USE_TAG_CONSUME_ITEM,
													m_ConsumeItemID, m_UseItemNum ) == false )
				{
					return;
				}
			}
			// 通常の消耗アイテム
			else
			{
				if( MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_USE_CONSUME_ITEM,
													m_ConsumeItemID, m_UseItemNum ) == false )
				{
					return;
				}
			}
			m_InitPhase	= true;
		}
		else
		{
			// サーバーとの通信が完了しているかの判別
			if( MenuServerDataMan.GetComponent().IsComplete() == true )
			{
				// マージンが変更されているかもなので再取得させる
				MonoSingleton<UserData>.instance.ApplyTagFullParam( -1, 0 );
				// インターフェースを元に戻す
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );

				//アイテムの所持数が変わったので再描画
				m_WindowItemUse.ChangeDispHaveItemList();
				// 応答結果が来たので選択肢を消す
				MenuServerDataMan.GetComponent().ClearContinueFlag();

				// Before this, the tag parameters are reapplied, because using the item may have
				// changed them. Main menu communication is then turned back on.
				m_MainMenuGUI.SetEnableCommunicationMainMenu( true, true );
				ChangePhase( ePhase.MAIN );
			}
		}
	}

	/// <summary>
	/// フェーズ：消耗アイテムによる技の回数増加の通信フェーズ
	/// </summary>
	private void phaseCommunicationUseConsumeItemCountUp()
	{
		// The target skill ID is sent as a string in the fifth argument. On completion the
		// window's result is refreshed and the screen goes back to SKILL_COUNT_UP_ITEM, not MAIN.
		if( m_InitPhase == false )
		{
			// サーバーから応答が無いと駄目である
			if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
			{
				return;
			}

			// サーバーに送る
			if( MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_USE_CONSUME_ITEM_COUNT_UP,
											m_ConsumeItemID, m_UseItemNum, 0.0f, m_CountUpSkillID.ToString() ) == false )
			{
				return;
			}

			m_InitPhase	= true;
		}
		else
		{
			// サーバーとの通信が完了しているかの判別
			if( MenuServerDataMan.GetComponent().IsComplete() == true )
			{
				// インターフェースを元に戻す
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );

				//アイテムの所持数が変わったので再描画
				m_WindowItemUse.ChangeDispHaveItemList();
				// Returning to the window phase sets m_InitPhase to false, so the window is opened
				// again for the item the player just used.
				m_WindowSkillCountUpItem.ChangeDispResult();

				// 応答結果が来たので選択肢を消す
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				ChangePhase( ePhase.SKILL_COUNT_UP_ITEM );
			}
		}
	}

	/// <summary>
	/// フェーズ：消耗アイテムによる技の入門の通信フェーズ
	/// </summary>
	private void phaseCommunicationUseConsumeItemDiscipline()
	{
		// Same as the count-up request, with the discipline skill ID as the string argument and a
		// return to SKILL_DISCIPLINE_ITEM.
		if( m_InitPhase == false )
		{
			// サーバーから応答が無いと駄目である
			if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
			{
				return;
			}

			// サーバーに送る
			if( MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_USE_CONSUME_ITEM_DISCIPLINE,
											m_ConsumeItemID, m_UseItemNum, 0.0f, m_DisciplineSkillID.ToString() ) == false )
			{
				return;
			}

			m_InitPhase	= true;
		}
		else
		{
			// サーバーとの通信が完了しているかの判別
			if( MenuServerDataMan.GetComponent().IsComplete() == true )
			{
				// インターフェースを元に戻す
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );

				//アイテムの所持数が変わったので再描画
				m_WindowItemUse.ChangeDispHaveItemList();
				m_WindowSkillDisciplineItem.ChangeDispResult();

				// 応答結果が来たので選択肢を消す
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				ChangePhase( ePhase.SKILL_DISCIPLINE_ITEM );
			}
		}
	}

	/// <summary>
	/// フェーズ：消耗アイテムによるタッグのボーナスの調整の通信フェーズ
	/// </summary>
	private void phaseCommunicationUseConsumeItemTagBonus()
	{
		// Sends the eight amounts collected from the bonus window. On completion the tag
		// parameters are reapplied and the screen returns to MAIN.
		if( m_InitPhase == false )
		{
			// サーバーから応答が無いと駄目である
			if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
			{
				return;
			}

			// サーバーに送る
			if( MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_USE_TAG_CONSUME_ITEM_BONUS_SELECT,
											m_ConsumeItemID, m_UseItemNum, 0.0f, null, m_SelectAssignNum ) == false )
			{
				return;
			}

			m_InitPhase	= true;
		}
		else
		{
			// サーバーとの通信が完了しているかの判別
			if( MenuServerDataMan.GetComponent().IsComplete() == true )
			{
				// マージンが変更されているかもなので再取得させる
				MonoSingleton<UserData>.instance.ApplyTagFullParam( -1, 0 );
				// インターフェースを元に戻す
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );
				//アイテムの所持数が変わったので再描画
				m_WindowItemUse.ChangeDispHaveItemList();

				// 応答結果が来たので選択肢を消す
				MenuServerDataMan.GetComponent().ClearContinueFlag();

				m_MainMenuGUI.SetEnableCommunicationMainMenu( true, true );
				ChangePhase( ePhase.MAIN );
			}
		}
	}

	/// <summary>
	/// フェーズ：消耗アイテムを売る
	/// </summary>
	private void phaseCommunicationSellConsumeItem()
	{
		// Sells m_SellItemNum of m_SellItemID. The local owned count is lowered only after the
		// server completes.
		if( m_InitPhase == false )
		{
			// サーバーから応答が無いと駄目である
			if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
			{
				return;
			}

			// サーバーに送る
			if( MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_SELL_SHOP_ITEM,
												2, m_SellItemID, m_SellItemNum ) == false )
			{
				return;
			}
			m_InitPhase	= true;
		}
		else
		{
			// サーバーとの通信が完了しているかの判別
			if( MenuServerDataMan.GetComponent().IsComplete() == true )
			{
				// 消費アイテムの所持数を減らす
				ConsumeItemData consumeItemData	= MonoSingleton<ConsumeItemInfo>.instance.GetData( m_SellItemID );
				// For example, owning 5 and selling 2 leaves 3.
				MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( m_SellItemID, consumeItemData.HaveNum - m_SellItemNum );

				// インターフェースを元に戻す
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.DEFAULT );

				//アイテムの所持数が変わったので再描画
				m_WindowItemUse.ChangeDispHaveItemList();

				// 応答結果が来たので選択肢を消す
				MenuServerDataMan.GetComponent().ClearContinueFlag();

				m_MainMenuGUI.SetEnableCommunicationMainMenu( true, true );
				ChangePhase( ePhase.MAIN );
			}
		}
	}

	/// <summary>
	/// フェーズ：ユーザーデータを更新する通信フェーズ
	/// </summary>
	private void phaseCommunicationUpdateUserData()
	{
		// Reached only through TransNextScene. The user data is sent, then the screen fades out
		// and moves to NEXT_LEVEL.
		if( m_InitPhase == false )
		{
			// サーバーから応答が無いと駄目である
			if( MenuServerDataMan.GetComponent().IsContinueFlag() == true )
			{
				return;
			}

			// サーバーに送る
			if( MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA ) == false )
			{
				return;
			}

			// Main menu communication is turned off only once the request has been accepted.
			m_MainMenuGUI.SetEnableCommunicationMainMenu( false, false );
			m_InitPhase	= true;
		}
		else
		{
			// サーバーとの通信が完了しているかの判別
			if( MenuServerDataMan.GetComponent().IsComplete() == true )
			{
				// 応答結果が来たので選択肢を消す
				MenuServerDataMan.GetComponent().ClearContinueFlag();

				ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
			}
		}
	}

	/// <summary>
	/// フェーズ：チュートリアル
	/// </summary>
	private void phaseTutorial()
	{
		// The tutorial starts once, then is polled every frame. GetAppearMessage is called each
		// frame until IsFinish returns true.
		if( m_InitPhase == false )
		{
			// チュートリアル実行開始
			m_TutorialMan.Play();

			m_InitPhase	= true;
		}
		else
		{
			// チュートリアル終了判定
			if( m_TutorialMan.IsFinish() == true )
			{
				// チュートリアル終了
				ChangePhase( ePhase.MAIN );
				return;
			}

			// チュートリアルの指示を参照する
			m_TutorialMan.GetAppearMessage();
		}
	}


	/// <summary>
	/// フェーズ：フェードイン
	/// </summary>
	void phaseFadeIn()
	{
		// FadeIn returns true once the fade has finished. The target is MAIN or TUTORIAL, as set
		// in phaseInitDisp.
		if( MonoSingleton<FadeScreen>.instance.FadeIn() == true )
		{
			ChangePhase( m_NextPhase );
		}
	}

	/// <summary>
	/// フェーズ：フェードアウト
	/// </summary>
	void phaseFadeOut()
	{
		// After the fade-out the target is NEXT_LEVEL, as set by phaseCommunicationUpdateUserData.
		if( MonoSingleton<FadeScreen>.instance.FadeOut() == true )
		{
			// ページ更新
			ChangePhase( m_NextPhase );
		}
	}

	/// <summary>
	/// フェーズ：待ち
	/// </summary>
	void phaseWait()
	{
		// Counts m_WaitTimer down by real frame time and then moves to the stored next phase.
		m_WaitTimer		-= Time.deltaTime;
		if( m_WaitTimer <= 0.0f )
		{
			ChangePhase( m_NextPhase );
		}
	}

	/// <summary>
	/// フェーズ：次レベル
	/// </summary>
	void phaseNextLevel()
	{
		// 共通解放
		MenuCommon.FinalizeScene();

		// タブの解放を行う
		m_TabItemSelect.Finish();

		// ユーザデータ更新
		MonoSingleton<UserData>.instance.Save();

		// プレイヤー格闘家の位置を元に戻す
		m_PlayerWrestler.transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;

		// 回転初期化
		m_PlayerWrestler.transform.localRotation	= Quaternion.Euler( 0, 0, 0 );

		// ポジションと回転初期値を戻す
		Camera camera3d		= MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );
		// Before this, the scene is finalised, the tab released, the user data saved and the model
		// moved to its hide position. The camera is then reset, and the data cache is cleared
		// before the load.
		camera3d.gameObject.transform.localPosition	= Vector3.zero;
		camera3d.gameObject.transform.localRotation	= Quaternion.Euler( Vector3.zero );

		// キャッシュを削除する
		MonoSingleton<GameDataMan>.instance.CacheClear();

		// 前回シーンへ戻る
		if( m_NextScene == eNextScene.MAIN_MENU )
		{
			// Goes back to the scene recorded in s_SourceScene, and tells that scene it came from
			// here by setting its own s_SourceScene.
			if( s_SourceScene == eNextScene.MAIN_MENU )
			{
				Application.LoadLevel( "MainMenuTag" );
			}
			else if( s_SourceScene == eNextScene.MAP )
			{
				MapMenuTag.s_SourceScene	= MapMenuTag.eNextScene.ITEM_TAG;
				Application.LoadLevel( "MapMenuTag" );
			}
			else if( s_SourceScene == eNextScene.ONLINE )
			{
				MapOnlineTag.s_SourceScene	= MapOnlineTag.eNextScene.ITEM_TAG;
				Application.LoadLevel( "MapOnlineTag" );
			}
			else if( s_SourceScene == eNextScene.REGULATION )
			{
				// The four match-map sources first check for regulation battle data. With none,
				// this screen's source resets to MAIN_MENU and a main menu scene is loaded.
				if( MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0 )
				{
					// 開催試合がない場合はメインメニューに飛ばす。
					s_SourceScene			= eNextScene.MAIN_MENU;
					MapRegulationTag.s_SourceScene	= MapRegulationTag.eNextScene.MAIN_MENU;
					Application.LoadLevel( "MainMenuTag" );
				}
				else
				{
					// シーン情報(正式な試合が行われる画面)
					MapRegulationTag.s_SourceScene	= MapRegulationTag.eNextScene.ITEM_TAG;
					Application.LoadLevel( "MapRegulationTag" );
				}
			}
			else if( s_SourceScene == eNextScene.RAID )
			{
				if( MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0 )
				{
					// 開催試合がない場合はメインメニューに飛ばす。
					s_SourceScene			= eNextScene.MAIN_MENU;
					MapRaidTag.s_SourceScene	= MapRaidTag.eNextScene.MAIN_MENU;
					Application.LoadLevel( "MainMenuTag" );
				}
				else
				{
					// シーン情報(正式な試合が行われる画面)
					MapRaidTag.s_SourceScene	= MapRaidTag.eNextScene.ITEM_TAG;
					Application.LoadLevel( "MapRaidTag" );
				}
			}
			else if( s_SourceScene == eNextScene.G1 )
			{
				if( MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0 )
				{
					// 開催試合がない場合はメインメニューに飛ばす。
					s_SourceScene		= eNextScene.MAIN_MENU;
					// The G1 branch loads the scenes named MainMenu and MapG1 and uses MapG1's own
					// enum values.
					MapG1.s_SourceScene	= MapG1.eNextScene.MAIN_MENU;
					Application.LoadLevel( "MainMenu" );
				}
				else
				{
					// シーン情報(正式な試合が行われる画面)
					MapG1.s_SourceScene	= MapG1.eNextScene.ITEM;
					Application.LoadLevel( "MapG1" );
				}
			}
			else if( s_SourceScene == eNextScene.STAR )
			{
				if( MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0 )
				{
					// 開催試合がない場合はメインメニューに飛ばす。
					s_SourceScene			= eNextScene.MAIN_MENU;
					MapStarTag.s_SourceScene	= MapStarTag.eNextScene.MAIN_MENU;
					Application.LoadLevel( "MainMenuTag" );
				}
				else
				{
					// シーン情報(正式な試合が行われる画面)
					MapStarTag.s_SourceScene	= MapStarTag.eNextScene.ITEM_TAG;
					Application.LoadLevel( "MapStarTag" );
				}
			}
			else
			{
				Application.LoadLevel( "MainMenuTag" );
			}
		}
		else if( m_NextScene == eNextScene.PURCHASE )
		{
			// The purchase scene is told it came from this screen.
			Purchase.s_SourceScene = Purchase.eNextScene.ITEM_TAG;
			Application.LoadLevel("Purchase");
		}
		else if( m_NextScene == eNextScene.GACHA )
		{
			// GACHA loads MainMenuTag.
			Application.LoadLevel("MainMenuTag");
		}
	}

	//============================================================
	//
	// 関数
	//
	//============================================================

	/// <summary>
	/// プレイヤーとタッグの格闘家を更新
	/// </summary>
	bool UpdatePlayerModel( bool inputEnable )
	{
		// 1,ピンチ
		m_InputPinch.Update( inputEnable );
		// Pinch sets distance, swipe sets rotation and height. The returned flag is false when a
		// pinch or swipe used the input this frame.
		float pinch				= m_InputPinch.GetPinch();
		// For example, a pinch of 40 gives a rate of 1 - 40 / 100 = 0.6.
		float pinchRate			= 1.0f - pinch / PINCH_MAX;
		// 位置算出
		Vector3 rengeXZ			= new Vector3( DIF_PLAYER_POS_X, DIF_PLAYER_POS_Y, DIF_PLAYER_POS_Z );
		// Only x and z are changed here. y is set further down from the vertical swipe.
		Vector3 playerPos		= m_PlayerWrestler.transform.localPosition;
		playerPos.x				= MIN_PLAYER_POS_X + rengeXZ.x * pinchRate;
		playerPos.z				= MIN_PLAYER_POS_Z + rengeXZ.z * pinchRate;
		// 代入
		m_PlayerWrestler.transform.localPosition	= playerPos;

		// ピンチ状態なら、プレイヤーを回転もカメラの位置も調整しないようにする
		inputEnable				&= m_InputPinch.IsPinch() == true ? false : true;

		// 2,スワイプ
		m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].Update( inputEnable );

		//水平回転
		float moveH		= m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].GetScrollH();
		// The horizontal scroll h becomes 360 - h / 2 degrees. The start value 376 gives 172.
		moveH			= 360.0f - moveH / 2;
		m_PlayerWrestler.transform.localRotation = Quaternion.Euler( 0, moveH, 0 );

		//垂直位置
		float moveV				= m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].GetScrollV();
		moveV					/= CAMERA_MOVE_Y_SCREEN;
		// This simplifies to scroll / 200 - 1. The start scroll of 120 gives -0.4.
		moveV					= CAMERA_MOVE_Y_MAX  * 2.0f - ( CAMERA_MOVE_Y_MAX - moveV );

		// スワイプ状態なら、カメラのY座標を調整しないようにする
		inputEnable				&= m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].IsInput() == true ? false : true;

		// スワイプした分に応じて、プレイヤーのY位置を動かす
		float pinchPosY			= -1.45f;
		// Any swipe input clears the flag before the height is applied.
		Vector3 playerPos2		= m_PlayerWrestler.transform.localPosition;
		// y is -1.45 - moveV. A scroll of 120 gives -1.05, 0 gives -0.45 and 200 gives -1.45.
		playerPos2.y			= pinchPosY - moveV;
		m_PlayerWrestler.transform.localPosition	= playerPos2;

		// Returns false whenever a pinch or swipe took the input this frame.
		return inputEnable;
	}

	/// <summary>
	/// 入力更新：共通
	/// </summary>
	bool UpdateInputCommon( bool inputEnable )
	{
		// 入力無効なら終了
		if( m_DisableInput )
		{
			// When a child window asked for the parent's input to be disabled, the main menu
			// interface is not updated, and the flag passes through unchanged.
			return inputEnable;
		}

		// A true result from the interface means it used the input, so the flag is cleared for the
		// callers below.
		inputEnable				&= m_MainMenuGUI.UpdateInput( inputEnable ) == true ? false : true;
		MainMenuInterface.ConnectData connectData	= m_MainMenuGUI.GetConnectData();
		switch( connectData.m_Condition )
		{
		// Leaving, purchase and the finished massage or rehabilitation return false, which stops
		// phaseMain for this frame.
		case MainMenuInterface.eCondition.BACK_SCENE	:	TransNextScene( eNextScene.MAIN_MENU );		return false;
		case MainMenuInterface.eCondition.PARCHASE_SCENE:
			MonoSingleton<UserData>.instance.SelectedConsumeItem	= 0;
			MonoSingleton<UserData>.instance.SelectedConsumeItemNum	= 0;
			TransNextScene( eNextScene.PURCHASE );
			return false;
		case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS	:
			// Only a failed massage or rehabilitation leads to recharge selection. Success just
			// ends the frame's input.
			if( connectData.m_Failed == true )
			{
				ChangePhase( ePhase.SELECT_RECHARGE );
				m_RechargeAction	= MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
			}
			return false;
		case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS	:
			if( connectData.m_Failed == true )
			{
				ChangePhase( ePhase.SELECT_RECHARGE );
				m_RechargeAction	= MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
			}
			return false;
		// When any recharge, massage, rehabilitation or rename window is open on the interface,
		// the tab and the item-use window are locked through their second disable flag.
		default:
			// 入力を受け付けるウィンドウが開いている場合は、タブの操作を停止する
			bool disable		= false;
			disable				|= connectData.m_OpenWindowRecharge == true ? true : false;
			disable				|= connectData.m_SelectMassage == true ? true : false;
			disable				|= connectData.m_SelectRehabilitation == true ? true : false;
			disable				|= connectData.m_SelectRecharge == true ? true : false;
			disable				|= connectData.m_Rename == true ? true : false;
			m_TabItemSelect.SetDisableInput2( disable );
			m_WindowItemUse.SetDisableInput2( disable );
			return inputEnable;
		}
	}

	//============================================================
	// 変更
	//============================================================

	/// <summary>
	/// フェーズ変更
	/// </summary>
	void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		// The next phase defaults to NULL and is read only by WAIT and the two fades. Clearing
		// m_InitPhase makes the new phase run its setup on its first frame.
		m_Phase			= phase;
		m_NextPhase		= next;
		m_InitPhase		= false;
	}

	/// <summary>
	/// 次シーン
	/// </summary>
	void TransNextScene( eNextScene scene )
	{
		// The scene does not change yet: user data is sent first, then the screen fades out, and
		// phaseNextLevel reads m_NextScene.
		ChangePhase( ePhase.COMMUNICATION_UPDATE_USER_DATA );
		m_NextScene		= scene;
	}

	/// <summary>
	/// エフェクトタスク変更
	/// </summary>
	void ChangeEffectTask( eEffectTask task )
	{
		// Clearing the timer and the init flag makes the new task run its setup on the next frame,
		// with timing starting from 0.
		m_EffectTask		= task;
		m_InitEffectTask	= false;
		m_EffectTime		= 0.0f;
	}

	//============================================================
	// 描画制御
	//============================================================

	/// <summary>
	/// ゲートを表示
	/// </summary>
	private void SetDispGate( bool visible )
	{
		// Showing also restarts animation 0 on both gate sprites, and the phases poll GATE_01 to
		// learn when it ends. Hiding does not stop the animation.
		if( visible == true )
		{
			// 表示
			for( int i = (int)eSprite.GATE_01; i <= (int)eSprite.GATE_02; i ++ )
			{
				m_Sprite[i].SetVisible( true );
			}

			// アニメ開始
			for( int i = (int)eSprite.GATE_01; i <= (int)eSprite.GATE_02; i ++ )
			{
				// The animation starts after both sprites are visible.
				m_Sprite[i].AnimPlay( 0 );
			}
		}
		else
		{
			// 非表示
			for( int i = (int)eSprite.GATE_01; i <= (int)eSprite.GATE_02; i ++ )
			{
				// Both gate sprites are hidden.
				m_Sprite[i].SetVisible( false );
			}
		}
	}

	/// <summary>
	/// ガチャの確認用メッセージ
	/// </summary>
	private void SetDrawMessageConfirmPlayGacha( string text, int type )
	{
		// The renderers are switched on directly. The window slides in with animation 0 on _02,
		// and its children follow.
		for( int j = (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_01; j <= (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_03; j ++ )
		{
			m_Sprite[j].transform.GetComponent<Renderer>().enabled = true;
		}

		for( int j = (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02; j <= (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02; j ++ )
		{
			m_Sprite[j].AnimPlay( 0 );
			m_Sprite[j].AnimSample();
		}

		// Type 0 shows no and yes, type 1 shows close. Any other value shows no button.
		// ClearDrawMessageConfirmPlayGacha hides all three later.
		if( type == 0 )
		{
			// ここで使用するボタンを表示(はい、いいえ)
			for( int i = (int)eButton.CONFIRM_PLAY_GACHA_NO; i <= (int)eButton.CONFIRM_PLAY_GACHA_YES; i ++ )
			{
				m_Button[i].SetVisible( true );
			}
		}
		else if( type == 1 )
		{
			// ここで使用するボタンを表示(閉じる)
			for( int i = (int)eButton.CONFIRM_PLAY_GACHA_CLOSE; i <= (int)eButton.CONFIRM_PLAY_GACHA_CLOSE; i ++ )
			{
				m_Button[i].SetVisible( true );
			}
		}

		for( int i = (int)eText.CONFIRM_PLAY_GACHA; i <= (int)eText.CONFIRM_PLAY_GACHA; i ++ )
		{
			m_Text[i].SetVisible( true );
		}
		// The text is set after it is made visible, and it follows _02 as its child.
		m_Text[(int)eText.CONFIRM_PLAY_GACHA].SetText( text );
	}

	/// <summary>
	/// ガチャ戦利品の背景
	/// </summary>
	private void SetDrawGetItemBG( bool changeProcess = false )
	{
		// The range covers the three background sprites and the two flash sprites, which are shown
		// and restarted from animation 0.
		for( int j = (int)eSprite.BG_GET_EFFECT_01; j <= (int)eSprite.FLASH_02; j ++ )
		{
			m_Sprite[j].transform.GetComponent<Renderer>().enabled = true;
		}

		// アニメーション開始
		for( int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.FLASH_02; i ++ )
		{
			m_Sprite[i].AnimPlay( 0 );
			m_Sprite[i].AnimSample();
		}
	}

	/// <summary>
	/// ガチャ戦利品の表示
	/// </summary>
	private void SetDrawGetItem( bool changeProcess = false )
	{
		// The range covers backgrounds, flashes, both fades, the item window and the item icon,
		// all restarted for every item.
		for( int j = (int)eSprite.BG_GET_EFFECT_01; j <= (int)eSprite.ICON_GET_ITEM; j ++ )
		{
			m_Sprite[j].transform.GetComponent<Renderer>().enabled = true;
		}

		// アニメーション開始
		for( int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.ICON_GET_ITEM; i ++ )
		{
			m_Sprite[i].AnimPlay( 0 );
			m_Sprite[i].AnimSample();
		}

		// 一回目だけ、フェードを非表示にしておく
		if( m_ItemGetNum == 0 )
		{
			// The white and black fade sprites are hidden only for the first item. Later items
			// keep them drawn.
			for( int i = (int)eSprite.FADE_WHITE; i <= (int)eSprite.FADE_BLACK; i ++ )
			{
				m_Sprite[i].transform.GetComponent<Renderer>().enabled = false;
			}
		}

		// [見出し]
		switch( m_ItemKind )
		{
		// Each kind sets the icon and the headline text. MONEY and GOLD show no logo sprites. A
		// kind not listed leaves the icon and text from the previous item.
		case MenuServerDataMan.eItemKind.MONEY			:
			{
				string iconTextureFile	= ICON_MONEY_FILE_NAME;
				string iconTextureName	= "gacha_button_coin2.png";
				// The last argument of ChangeSpriteTexture is true in every call here.
				m_Sprite[(int)eSprite.ICON_GET_ITEM].ChangeSpriteTexture( iconTextureFile, iconTextureName, true );

				string text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.RGGI_MESSAGE_GET_NJS, m_ItemValue );
				m_Text[(int)eText.GET_ITEM].SetText( text );
			}
			break;
		case MenuServerDataMan.eItemKind.GOLD			:
			{
				string iconTextureFile	= ICON_GOLD_FILE_NAME;
				string iconTextureName	= "gacha_button_coin.png";
				m_Sprite[(int)eSprite.ICON_GET_ITEM].ChangeSpriteTexture( iconTextureFile, iconTextureName, true );

				string text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.RGGI_MESSAGE_GET_NJG, m_ItemValue );
				m_Text[(int)eText.GET_ITEM].SetText( text );
			}
			break;
		case MenuServerDataMan.eItemKind.CONSUME_ITEM		:
			{
				ConsumeItemData consumeItemData	= MonoSingleton<ConsumeItemInfo>.instance.GetData( m_ItemID );
				for( int i = (int)eSprite.LOGO_ITEM; i <= (int)eSprite.LOGO_ITEM_GET_FLASH; i ++ )
				{
					m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
				}

				// アニメーション開始
				for( int i = (int)eSprite.LOGO_ITEM; i <= (int)eSprite.LOGO_ITEM_GET_FLASH; i ++ )
				{
					m_Sprite[i].AnimPlay( 0 );
					m_Sprite[i].AnimSample();
				}

				Texture iconTexture	= MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture( m_ItemID, true );
				m_Sprite[(int)eSprite.ICON_GET_ITEM].SetTexture( iconTexture );
				// Consume items and edit parts use their own icon texture with a UV rectangle
				// covering the whole texture.
				Rect iconUvRect		= new Rect( 0, 0, iconTexture.width, iconTexture.height );
				m_Sprite[(int)eSprite.ICON_GET_ITEM].SetUv( iconUvRect, false );

				string text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.RGGI_MESSAGE_GET_CONSUME_ITEM, m_ItemValue, consumeItemData.Name );
				m_Text[(int)eText.GET_ITEM].SetText( text );
			}
			break;
		case MenuServerDataMan.eItemKind.EDIT_PARTS		:
			{
				EditPartsData editPartsData	= MonoSingleton<EditPartsInfo>.instance.GetData( m_ItemID );

				// コスチューム
				for( int i = (int)eSprite.LOGO_COSTUME; i <= (int)eSprite.LOGO_COSTUME_GET_FLASH; i ++ )
				{
					m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
				}

				// アニメーション開始
				for( int i = (int)eSprite.LOGO_COSTUME; i <= (int)eSprite.LOGO_COSTUME_GET_FLASH; i ++ )
				{
					m_Sprite[i].AnimPlay( 0 );
					m_Sprite[i].AnimSample();
				}

				// テクスチャ処理はほぼ共通なので、まとめました
				Texture iconTexture		= MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture( m_ItemID, true );
				m_Sprite[(int)eSprite.ICON_GET_ITEM].SetTexture( iconTexture );
				Rect iconUvRect		= new Rect( 0, 0, iconTexture.width, iconTexture.height );
				m_Sprite[(int)eSprite.ICON_GET_ITEM].SetUv( iconUvRect, false );
				
				string text			= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.RGGI_MESSAGE_GET_EDIT_PARTS, editPartsData.Name );
				m_Text[(int)eText.GET_ITEM].SetText( text );
			}
			break;
		case MenuServerDataMan.eItemKind.TECHNIC		:
			{
				SkillInfoData skillData	= MonoSingleton<SkillInfo>.instance.GetData( m_ItemID );

				// 技
				for( int i = (int)eSprite.LOGO_SKILL; i <= (int)eSprite.LOGO_SKILL_GET_FLASH; i ++ )
				{
					m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
				}

				// アニメーション開始
				for( int i = (int)eSprite.LOGO_SKILL; i <= (int)eSprite.LOGO_SKILL_GET_FLASH; i ++ )
				{
					m_Sprite[i].AnimPlay( 0 );
					m_Sprite[i].AnimSample();
				}

				// 技のテクスチャ処理
				string[] skillIconSpriteName	= { "techiconL_02.png", "techiconL_01.png", "techiconL_03.png", "tag_icon03_off.png" };
				int attr		= (int)skillData.AttackAttribute;

				string iconTextureFile	= "Ui/Textures/Battle/skill_icon_2";
				string iconTextureName	= skillIconSpriteName[attr];
				m_Sprite[(int)eSprite.ICON_GET_ITEM].ChangeSpriteTexture( iconTextureFile, iconTextureName, true );

				string skillName		= skillData.SkillName;
				// 文字列数が規定以上か
				if( skillName.Length >= 21 )
				{
					// 改行を追加する
					skillName		=skillName.Insert( 18, "\n" );
				}

				// The headline uses the skill range and the wrapped name, and two-platoon skills
				// replace it with their own message.
				string text			= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.RGGI_MESSAGE_GET_SKILL, skillData.SkillRange, skillName );

				// スキルデータの設定で、2陣営選択がONになっているスキルなら特殊なメッセージへ
				if( skillData.TwoPlatoonsFlag == true )
				{
					text			= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.RGGI_MESSAGE_GET_SKILL_TWO_PLATOONS, skillName );
				}

				m_Text[(int)eText.GET_ITEM].SetText( text );
			}
			break;
		case MenuServerDataMan.eItemKind.PERFORMANCE	:
			{
				PerformanceInfoData data	= MonoSingleton<PerformanceInfo>.instance.GetData( m_ItemID );

				// パフォーマンス
				for( int i = (int)eSprite.LOGO_PERFORMANCE; i <= (int)eSprite.LOGO_PERFORMANCE_GET_FLASH; i ++ )
				{
					m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
				}

				// アニメーション開始
				for( int i = (int)eSprite.LOGO_PERFORMANCE; i <= (int)eSprite.LOGO_PERFORMANCE_GET_FLASH; i ++ )
				{
					m_Sprite[i].AnimPlay( 0 );
					m_Sprite[i].AnimSample();
				}

				// テクスチャ処理はほぼ共通なので、まとめました
				string iconTextureFile	= "Ui/Textures/Gacha/gacha_get_01";
				string iconTextureName	= "GachaGet_Performance_icon.png";
				m_Sprite[(int)eSprite.ICON_GET_ITEM].ChangeSpriteTexture( iconTextureFile, iconTextureName, true );

				// [ MSG:実況:309 ] 実況 [%s] を獲得しました！
				string text			= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.RGGI_MESSAGE_GET_PERFORMANCE, data.m_Name );
				m_Text[(int)eText.GET_ITEM].SetText( text );
			}
			break;
		case MenuServerDataMan.eItemKind.VOICE			:
			{
				VoiceInfoData data				= MonoSingleton<VoiceInfo>.instance.GetData( m_ItemID );

				// ボイス
				for( int i = (int)eSprite.LOGO_VOICE; i <= (int)eSprite.LOGO_VOICE_GET_FLASH; i ++ )
				{
					m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
				}

				// アニメーション開始
				for( int i = (int)eSprite.LOGO_VOICE; i <= (int)eSprite.LOGO_VOICE_GET_FLASH; i ++ )
				{
					m_Sprite[i].AnimPlay( 0 );
					m_Sprite[i].AnimSample();
				}

				// テクスチャ処理はほぼ共通なので、まとめました
				string iconTextureFile	= "Ui/Textures/Gacha/gacha_get_01";
				string iconTextureName	= "GachaGet_Voice_icon.png";
				m_Sprite[(int)eSprite.ICON_GET_ITEM].ChangeSpriteTexture( iconTextureFile, iconTextureName, true );

				// [ MSG:音声:310 ] 音声 [%s] を獲得しました！
				string text			= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.RGGI_MESSAGE_GET_VOICE, data.m_Name );
				m_Text[(int)eText.GET_ITEM].SetText( text );
			}
			break;
		}
	}

	/// <summary>
	/// ガチャ戦利品の一覧表示
	/// </summary>
	private void SetDrawGetItemResult()
	{
		// 使用素材用描画
		for( int j = (int)eSprite.BG_GET_EFFECT_01; j <= (int)eSprite.WINDOW_GET_ITEM; j ++ )
		{
			// The range runs from the backgrounds to the item window, which are shown under the
			// list.
			m_Sprite[j].transform.GetComponent<Renderer>().enabled = true;
		}
		// 表示しかしない要素のみ、
		// アニメーションを開始する
		for( int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.FADE_BLACK; i ++ )
		{
			// Background through fade sprites are animated again, and the window is stopped at
			// unit scale so that it shows at once.
			m_Sprite[i].AnimPlay( 0 );
			m_Sprite[i].AnimSample();
		}
		// ウィンドウの表示(停止状態で表示する)
		for( int i = (int)eSprite.WINDOW_GET_ITEM; i <= (int)eSprite.WINDOW_GET_ITEM; i ++ )
		{
			m_Sprite[i].AnimStop( 0 );
			m_Sprite[i].transform.localScale = Vector3.one;
		}
		for( int i = (int)eSprite.ICON_GET_ITEM; i <= (int)eSprite.ICON_GET_ITEM; i ++ )
		{
			// The single large item icon is hidden, because the grid shows every item.
			m_Sprite[i].transform.GetComponent<Renderer>().enabled = false;
		}

		for( int i = (int)eButton.BACK_GET_ITEM_RESULT; i <= (int)eButton.BACK_GET_ITEM_RESULT; i ++ )
		{
			// Back is shown and skip hidden.
			m_Button[i].SetVisible( true );
		}

		for( int i = (int)eButton.SKIP_GET_ITEM_RESULT; i <= (int)eButton.SKIP_GET_ITEM_RESULT; i ++ )
		{
			m_Button[i].SetVisible( false );
		}

		// 結果用描画
		MenuServerDataMan.GetGachaParam getGachaParam = MenuServerDataMan.GetComponent().GetGachaData();
		// Each won item fills slot i by its kind. The level badge is set only for skills, so for
		// other kinds it keeps the hidden state from ClearDrawGetItemResult.
		for( int i = 0; i < getGachaParam.m_ItemMax; i ++ )
		{
			// インスタンスを有効
			m_SpriteResult[i].SetVisible( true );

			// ドロップしたアイテムのテクスチャを指定位置へ設定する
			switch( getGachaParam.m_ItemKindArray[i] )
			{
			case MenuServerDataMan.eItemKind.MONEY			:
				{
					string iconTextureFile	= ICON_MONEY_FILE_NAME;
					string iconTextureName	= "gacha_button_coin2.png";
					m_SpriteResult[i].ChangeSpriteTexture( iconTextureFile, iconTextureName, true );
				}
				break;
			case MenuServerDataMan.eItemKind.GOLD			:
				{
					string iconTextureFile	= ICON_GOLD_FILE_NAME;
					string iconTextureName	= "gacha_button_coin.png";
					m_SpriteResult[i].ChangeSpriteTexture( iconTextureFile, iconTextureName, true );
				}
				break;
			case MenuServerDataMan.eItemKind.CONSUME_ITEM		:
				{
					Texture iconTexture	= MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture( getGachaParam.m_ItemIDArray[i], true );
					m_SpriteResult[i].SetTexture( iconTexture );
					Rect iconUvRect		= new Rect( 0, 0, iconTexture.width, iconTexture.height );
					m_SpriteResult[i].SetUv( iconUvRect, false );
				}
				break;
			case MenuServerDataMan.eItemKind.EDIT_PARTS		:
				{
					Texture iconTexture	= MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture( getGachaParam.m_ItemIDArray[i], true );
					m_SpriteResult[i].SetTexture( iconTexture );
					Rect iconUvRect		= new Rect( 0, 0, iconTexture.width, iconTexture.height );
					m_SpriteResult[i].SetUv( iconUvRect, false );
				}
				break;
			case MenuServerDataMan.eItemKind.TECHNIC		:
				{
					SkillInfoData skillData	= MonoSingleton<SkillInfo>.instance.GetData( getGachaParam.m_ItemIDArray[i] );
					// 技のテクスチャ処理
					string[] skillIconSpriteName	= { "techiconL_02.png", "techiconL_01.png", "techiconL_03.png", "tag_icon03_off.png" };
					int attr		= (int)skillData.AttackAttribute;

					string iconTextureFile	= "Ui/Textures/Battle/skill_icon_2";
					string iconTextureName	= skillIconSpriteName[attr];
					m_SpriteResult[i].ChangeSpriteTexture( iconTextureFile, iconTextureName, true );

					// スキルデータの設定で、2陣営選択がONになっているスキルならレベルを表示しない
					if( skillData.TwoPlatoonsFlag == true )
					{
						// Two-platoon skills hide the level badge. Other skills show their range
						// on it.
						m_IconResultLevel[i].SetVisible( false );
					}
					else
					{
						m_IconResultLevel[i].SetVisible( true );
						// 技レベルの表示
						m_IconResultLevel[i].ChangeDisp( skillData.SkillRange );
					}
				}
				break;
			case MenuServerDataMan.eItemKind.PERFORMANCE	:
				{
					string iconTextureFile	= "Ui/Textures/Gacha/gacha_get_01";
					string iconTextureName	= "GachaGet_Performance_icon.png";
					m_SpriteResult[i].ChangeSpriteTexture( iconTextureFile, iconTextureName, true );
				}
				break;
			case MenuServerDataMan.eItemKind.VOICE			:
				{
					string iconTextureFile	= "Ui/Textures/Gacha/gacha_get_01";
					string iconTextureName	= "GachaGet_Voice_icon.png";
					m_SpriteResult[i].ChangeSpriteTexture( iconTextureFile, iconTextureName, true );
				}
				break;
			}

			// NEW表示の場合は、new演出があるアイコンを表示する
			if( getGachaParam.m_NewArray[i] == true )
			{
				// The NEW badge is only ever switched on here, so the earlier clear is what hides
				// it for items that are not new.
				m_IconResultNewS[i].SetVisible( true );
			}
		}

		// Five or fewer items shift every icon by 80, because only one row is used. Six to ten
		// give 0.
		float posY		= getGachaParam.m_ItemMax <= GACHA_ITEM_LIST_LINE_NUM ? ( GACHA_ITEM_LIST_HEIGHT / 2.0f ) : 0.0f;
		for( int i = 0; i < getGachaParam.m_ItemMax; i ++ )
		{
			// 1行だけの場合はズラす
			m_SpriteResult[i].SetPosOffset( 0.0f, posY );
			m_IconResultNewS[i].SetPosOffset( 0.0f, posY );
			m_IconResultLevel[i].SetPosOffset( 0.0f, posY );
		}

		m_Text[(int)eText.GET_ITEM].SetVisible( true );
		// Selecting -1 leaves the text empty, and the touch hint then replaces it.
		SetDrawGetItemResultIcon( -1 );

		// [ MSG:説明:481 ] アイコンをタッチすると説明が見れるよ。
		string text			= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.RGGI_EXPLAIN_TOUCH_ICON );
		m_Text[(int)eText.GET_ITEM].SetText( text );
	}

	/// <summary>
	/// ガチャ戦利品の一覧表示(選択アイコンの説明)
	/// </summary>
	private void SetDrawGetItemResultIcon( int select )
	{
		// Stores the selection and builds the description by scanning for the matching slot. A
		// select outside 0 to m_ItemMax - 1, such as -1, leaves the text empty.
		string text			= string.Empty;

		// The stored index is what the tap handler replaces on the next touch.
		m_SelectGetItemResultIndex = select;
		MenuServerDataMan.GetGachaParam getGachaParam = MenuServerDataMan.GetComponent().GetGachaData();
		for( int i = 0; i < getGachaParam.m_ItemMax; i ++ )
		{
			// Only the matching slot builds text, and the break below ends the scan right after
			// it.
			if( i == m_SelectGetItemResultIndex )
			{
				// 選択されたアイテムの説明文を作成する
				switch( getGachaParam.m_ItemKindArray[i] )
				{
				case MenuServerDataMan.eItemKind.MONEY			:
					{
						text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_CONTENT_GET_NJS, getGachaParam.m_ValueArray[i] );
					}
					break;
				case MenuServerDataMan.eItemKind.GOLD			:
					{
						text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_CONTENT_GET_NJG, getGachaParam.m_ValueArray[i] );
					}
					break;
				case MenuServerDataMan.eItemKind.CONSUME_ITEM		:
					{
						ConsumeItemData consumeItemData	= MonoSingleton<ConsumeItemInfo>.instance.GetData( getGachaParam.m_ItemIDArray[i] );
						text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_CONTENT_GET_CONSUME_ITEM, getGachaParam.m_ValueArray[i], consumeItemData.Name );
					}
					break;
				case MenuServerDataMan.eItemKind.EDIT_PARTS		:
					{
						EditPartsData editPartsData	= MonoSingleton<EditPartsInfo>.instance.GetData( getGachaParam.m_ItemIDArray[i] );
						text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_CONTENT_GET_EDIT_PARTS, editPartsData.Name );
					}
					break;
				case MenuServerDataMan.eItemKind.TECHNIC		:
					{
						SkillInfoData skillData	= MonoSingleton<SkillInfo>.instance.GetData( getGachaParam.m_ItemIDArray[i] );

						// スキルデータの設定で、2陣営選択がONになっているスキルなら特殊なメッセージへ
						if( skillData.TwoPlatoonsFlag == true )
						{
							text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_CONTENT_GET_SKILL_TWO_PLATOONS, skillData.SkillName );

							// 入門したなら「入門で習得」を追加する
							if( getGachaParam.m_DisciplineArray[i] >= 1 )
							{
								// A two-platoon skill gained through discipline gets the
								// discipline line appended.
								int disciplineValue	= getGachaParam.m_DisciplineArray[i];
								text		+= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_CONTENT_GET_SKILL_TWO_PLATOONS_UP_DISCIPLINE, disciplineValue );
							}
						}
						else
						{
							text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_CONTENT_GET_SKILL, skillData.SkillRange, skillData.SkillName );

							// 回数アップがあるスキルなら「使用回数が増えた」を追加する
							if( getGachaParam.m_BaseAddCountArray[i] >= 1 )
							{
								// Other skills with a base add count get the new use count
								// appended, for example default 3 + 2 = 5.
								int useCount		= skillData.DefaultCount + getGachaParam.m_BaseAddCountArray[i];
								text		+= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_CONTENT_GET_SKILL_UP_USE_COUNT, useCount );
							}
						}
					}
					break;
				case MenuServerDataMan.eItemKind.PERFORMANCE	:
					{
						PerformanceInfoData data	= MonoSingleton<PerformanceInfo>.instance.GetData( getGachaParam.m_ItemIDArray[i] );

						text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_CONTENT_GET_PERFORMANCE, data.m_Name );
					}
					break;
				case MenuServerDataMan.eItemKind.VOICE			:
					{
						VoiceInfoData data	= MonoSingleton<VoiceInfo>.instance.GetData( getGachaParam.m_ItemIDArray[i] );

						text		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_CONTENT_GET_VOICE, data.m_Name );
					}
					break;
				}
				// Leaves the scan once the selected slot has been handled.
				break;
			}
		}
		// The text is set even when empty, which clears the previous description.
		m_Text[(int)eText.GET_ITEM].SetText( text );
	}

	/// <summary>
	/// 回数増加アイテムの描画
	/// </summary>
	private void SetDrawMessageCountUp( string text )
	{
		// Opens the count-up window the same way as the confirm window: renderers on, animation 0
		// on the middle sprite, the close button and the text.
		for( int j = (int)eSprite.WINDOW_MESSAGE_COUNT_UP_01; j <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_03; j ++ )
		{
			m_Sprite[j].transform.GetComponent<Renderer>().enabled = true;
		}

		for( int j = (int)eSprite.WINDOW_MESSAGE_COUNT_UP_02; j <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_02; j ++ )
		{
			m_Sprite[j].AnimPlay( 0 );
			m_Sprite[j].AnimSample();
		}

		// メッセージ閉じる
		for( int i = (int)eButton.MESSAGE_COUNT_UP_CLOSE; i <= (int)eButton.MESSAGE_COUNT_UP_CLOSE; i ++ )
		{
			m_Button[i].SetVisible( true );
		}

		for( int i = (int)eText.MESSAGE_COUNT_UP; i <= (int)eText.MESSAGE_COUNT_UP; i ++ )
		{
			m_Text[i].SetVisible( true );
		}
		m_Text[(int)eText.MESSAGE_COUNT_UP].SetText( text );
		// Line spacing is set after the text. phaseLoadData set only the anchor for this text.
		m_Text[(int)eText.MESSAGE_COUNT_UP].SetLineSpacing( 0.7f );
	}

	/// <summary>
	/// ガチャ開始時の確認用メッセージ消す
	/// </summary>
	private void ClearDrawMessageConfirmPlayGacha()
	{
		// OFF
		for( int j = (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_01; j <= (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_03; j ++ )
		{
			// Only the renderers are switched off here. The window's animation is not stopped.
			m_Sprite[j].transform.GetComponent<Renderer>().enabled = false;
		}

		// Hides close, no and yes, whichever of them the window type showed.
		for( int i = (int)eButton.CONFIRM_PLAY_GACHA_CLOSE; i <= (int)eButton.CONFIRM_PLAY_GACHA_YES; i ++ )
		{
			m_Button[i].SetVisible( false );
		}

		for( int i = (int)eText.CONFIRM_PLAY_GACHA; i <= (int)eText.CONFIRM_PLAY_GACHA; i ++ )
		{
			m_Text[i].SetVisible( false );
		}
	}

	/// <summary>
	/// ガチャ戦利品の消去
	/// </summary>
	private void ClearDrawGetItem()
	{
		// ガチャ結果(演出用)
		// 非表示だけだと再度動いて表示されてしまうので、アニメを止める
		for( int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_03; i ++ )
		{
			// The range runs from the first background sprite through the count-up window,
			// covering all logos and the item window.
			m_Sprite[i].AnimStop( 0 );
		}
		// ガチャ結果(演出用)
		for( int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_03; i ++ )
		{
			// After stopping, the renderers are switched off in a second pass over the same range.
			m_Sprite[i].transform.GetComponent<Renderer>().enabled = false;
		}

		for( int i = (int)eButton.MESSAGE_COUNT_UP_CLOSE; i <= (int)eButton.MESSAGE_COUNT_UP_CLOSE; i ++ )
		{
			m_Button[i].SetVisible( false );
		}

		// Hides both the item headline and the count-up text.
		for( int i = (int)eText.GET_ITEM; i <= (int)eText.MESSAGE_COUNT_UP; i ++ )
		{
			m_Text[i].SetVisible( false );
		}
	}

	/// <summary>
	/// 次のアイテム表示に向けて見出しを削除(ボタンは残す)
	/// </summary>
	private void ClearDrawGetItemReplay()
	{
		// ガチャ結果(演出用)
		for( int i = (int)eSprite.LOGO_SKILL; i <= (int)eSprite.LOGO_COSTUME_GET_FLASH; i ++ )
		{
			// Only the logos, the headline and the NEW badge are hidden. The background, item
			// window, icon and buttons stay, and the next SetDrawGetItem draws over them.
			m_Sprite[i].transform.GetComponent<Renderer>().enabled = false;
		}

		for( int i = (int)eText.GET_ITEM; i <= (int)eText.GET_ITEM; i ++ )
		{
			m_Text[i].SetVisible( false );
		}

		// The NEW badge is hidden so that the next item shows it only if that item is new.
		for( int i = (int)eIcon.GET_ITEM_NEW; i <= (int)eIcon.GET_ITEM_NEW; i ++ )
		{
			m_Icon[i].SetVisible( false );
		}
	}

	/// <summary>
	/// ガチャ戦利品の一覧表示の消去
	/// </summary>
	private void ClearDrawGetItemResult()
	{
		// All 10 slots are hidden, whatever the last draw's size was.
		for( int i = 0; i < 10; i ++ )
		{
			m_SpriteResult[i].SetVisible( false );
			m_IconResultNewS[i].SetVisible( false );
			m_IconResultLevel[i].SetVisible( false );
		}

		// Hides skip and back together as one range.
		for( int i = (int)eButton.SKIP_GET_ITEM_RESULT; i <= (int)eButton.BACK_GET_ITEM_RESULT; i ++ )
		{
			m_Button[i].SetVisible( false );
		}

		for( int i = (int)eIcon.GET_ITEM_NEW; i <= (int)eIcon.GET_ITEM_NEW; i ++ )
		{
			m_Icon[i].SetVisible( false );
		}
	}

	/// <summary>
	/// 回数増加アイテムの消去
	/// </summary>
	private void ClearDrawMessageCountUp()
	{
		// OFF
		for( int j = (int)eSprite.WINDOW_MESSAGE_COUNT_UP_01; j <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_03; j ++ )
		{
			// Switches off the count-up window's renderers, its close button and its text, and
			// leaves the reward display underneath untouched.
			m_Sprite[j].transform.GetComponent<Renderer>().enabled = false;
		}

		for( int i = (int)eButton.MESSAGE_COUNT_UP_CLOSE; i <= (int)eButton.MESSAGE_COUNT_UP_CLOSE; i ++ )
		{
			m_Button[i].SetVisible( false );
		}

		for( int i = (int)eText.MESSAGE_COUNT_UP; i <= (int)eText.MESSAGE_COUNT_UP; i ++ )
		{
			m_Text[i].SetVisible( false );
		}
	}
}
