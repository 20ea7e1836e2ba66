/*
 * Holds the configuration and runtime state of a skill-editing tab as a Unity component. Layout
 * text assets and window prefabs are serialized so they can be assigned in the Inspector. The GUI
 * objects, the sprite, button, font and window handles, the power and combo tallies, the selection
 * indices and the process-step fields are private and not serialized, so each starts at its type's
 * default value on a new instance. Awake and Update, the Unity entry points declared here, have
 * empty bodies, so neither one reads or writes these fields.
 */
using UnityEngine;

// 技編集タブ
public partial class TabSkillEdit : MonoBehaviour {
	/// <summary>
	/// Being const, these values are fixed at compile time and copied into any code that uses them.
	/// They cannot be tuned from the Inspector the way the serialized fields below can.
	/// </summary>
	private const int TEXT_LINE_CHANGE_NUM = 20;
	private const int MAX_COMP_BUTTON_NUM = 4;

	/// <summary>
	/// [SerializeField] makes Unity save these private fields and show them in the Inspector while
	/// other classes still cannot reach them. A slot left unassigned in the Inspector holds null at
	/// runtime.
	/// </summary>
	[SerializeField] private TextAsset m_SpriteLayout;                      // スプライトレイアウトファイル
	[SerializeField] private TextAsset m_BtnSpriteLayout;                   // ボタンスプライトレイアウトファイル
	/// <summary>
	/// The initializer only supplies a default length of 15 when the component is first added or
	/// reset. Once a scene or prefab has serialized this array, the stored length and contents
	/// replace it on load, so code should not assume exactly 15 entries.
	/// </summary>
	[SerializeField] private TextAsset[] m_NumberSpriteLayout = new TextAsset[15];      // 数字スプライトレイアウトファイル
	/// <summary>
	/// The same rule applies here: 2 is only a default length, and the serialized data overrides
	/// it.
	/// </summary>
	[SerializeField] private TextAsset[] m_MeterSpriteLayout = new TextAsset[2];        // メータースプライトレイアウトファイル
	[SerializeField] private TextAsset m_IconSpriteLayout;                      // アイコンスプライトレイアウトファイル
	[SerializeField] private TextAsset m_IconSpriteLayoutTypeS;                 // アイコンスプライトレイアウトファイル
	[SerializeField] private TextAsset m_IconSpriteLayoutPowerUpL;                 // アイコンスプライトレイアウトファイル
	[SerializeField] private TextAsset m_IconSpriteLayoutPowerUpS;                 // アイコンスプライトレイアウトファイル
	[SerializeField] private TextAsset m_ItemWindowSpriteLayout;            // アイテムウインドウスプライトレイアウトファイル
	[SerializeField] private TextAsset m_IconItemSpriteLayout;              // アイコンスプライトレイアウトファイル
	[SerializeField] private TextAsset m_ItemWindowShopIconLayout;              // アイコンスプライトレイアウトファイル
	[SerializeField] private TextAsset m_ScrollButtonSpriteLayout;          // スクロールボタンスプライトレイアウトファイル
	[SerializeField] private TextAsset m_IconNewSpriteLayout;                   // アイコンスプライトレイアウトファイル
	[SerializeField] private TextAsset m_IconSaleSpriteLayout;              // アイコンスプライトレイアウトファイル
	[SerializeField] private TextAsset m_IconNewReleaseSpriteLayout;            // アイコンスプライトレイアウトファイル
	[SerializeField] private TextAsset m_IconNewAppearSpriteLayout;         // アイコンスプライトレイアウトファイル

	/// <summary>
	/// These fields reference prefab assets, not scene instances. The window handle fields further
	/// down are separate fields and stay null until something assigns them.
	/// </summary>
	[SerializeField] private GameObject m_WindowConfirmSkillPrefab;             // 技詳細確認ウインドウプレハブ
	[SerializeField] private GameObject m_WindowSellSkillPrefab;                        // 技売却判定ウインドウプレハブ
	[SerializeField] private GameObject m_WindowSortSkillPrefab;                        // 技入れ替えウインドウプレハブ
	[SerializeField] private GameObject m_WindowConfirmCompSetPrefab;           // 技セット確認確認ウインドウプレハブ

	[SerializeField] private GameObject m_WindowCommonPrefab;								// 汎用ウィンドウ

////////////////////////////////
	private GameObject			m_Gui;
	/// <summary>
	/// Plain private fields like this one are not serialized by Unity, so each starts as null on a
	/// fresh component and is not restored from saved scene data.
	/// </summary>
	private GameObject			m_Btn;

	private GameSpriteMan.SpriteInit[]	m_SpriteInit;
	private GameSprite2D[]		m_Sprite;

	private GameSpriteMan.SpriteInit[]	m_BtnSpriteInit;
	private GameButton[]			m_Button;

	/// <summary>
	/// Each handle array starts null, so its length stays unknown until an array is allocated and
	/// assigned.
	/// </summary>
	private NumberBase[]		m_Number;
	private GaugeMeterBase[]	m_GaugeMeter;
	private IconBase[]			m_Icon;
	private ItemWindowBase[]	m_ItemWindow;
	private ScrollButtonBase[]	m_ScrollButton;
	private GameFont[]			m_Text;
	/// <summary>
	/// All GameFont arrays start null, so any access before an array is assigned throws a null
	/// reference exception.
	/// </summary>
	private GameFont[]			m_SelectSlotName;					// 装備タイプ名
	private GameFont[]			m_SelectSlotExplain;				// 選択スロットの説明
	private GameFont[]			m_SelectSlotExplainDiscipline;      // 選択スロットの説明(技の系統)
	private GameFont[]			m_SelectSlotExplainCount;           // 選択スロットの説明(要求数)
	private GameFont[]			m_SkillExplain;						// 技説明
	private GameFont[]			m_PerformanceExplain;				// 演出説明
	private GameFont[]			m_VoiceExplain;						// 声説明

	// 技詳細確認ウインドウ
	private WindowConfirmSkill m_WindowConfirmSkill;

	// 技売却判定ウインドウ
	private WindowSellSkill m_WindowSellSkill;

	//技入れ替えウインドウ
	private WindowSortSkill m_WindowSortSkill;

	//汎用ウィンドウハンドル
	private WindowCommon m_WindowMessage;
	private WindowCommon m_WindowConfirmSellSkill;

	// 技セット確認ウインドウ
	private WindowConfirmCompSet m_WindowConfirmCompSet;
////////////////////////////////

	// パワー
	private int			m_MaxPower;									// 部位最大パワー
	/// <summary>
	/// These int tallies all start at 0 and are independent values, so changing one does not update
	/// the others.
	/// </summary>
	private int			m_EquipPower;								// 部位装備中パワー
	private int			m_SelectPower;								// 部位選択中パワー
	private int			m_TotalPower;								// 部位装備中パワーとの合計パワー
	private int			m_RegulationMaxPower;						// 部位最大パワーの規定値
	private int			m_AddPower;									// 拡張パワー
	
	// 系統
	private int			m_SelectDiscipline;							// 技編集開始時のレギュレーションレーダーチャートの系統数
	/// <summary>
	/// Unlike the power tallies, this point total is a float, so equality checks against it are
	/// subject to floating-point rounding.
	/// </summary>
	private float		m_SelectDisciplinePoint;					// 技編集開始時のレギュレーションレーダーチャートの系統ポイント合計値

	// 改造候補値
	private int			m_PowerUpTotal;								// 技改造パワー合計値
	private int			m_PowerUpParts;								// 技改造時の技装備部位(eSetSkillParts)
	private int			m_PowerUpLevel;								// 技改造時の技レベル
	private int			m_PowerUpCondition;							// 技改造時の技コンディション
	private int			m_PowerUpSkillType;							// 技改造時の技属性
	private int			m_SelectSkillType;							// 技選択時の技属性
	private int			m_PowerUpDisciplineUp;						// 技改造時のレギュレーションケース系統数増減値
	private int			m_PowerUpDiscipline;						// 技改造時の技系統
	private int			m_PowerUpCombo;								// 技改造時のコンボ値

	// 計算済み技ID(省略計算用)
	private int			m_LastTotalCalcSkillID;						// セット技の最後に計算を行った技のID

	// コンボ
	private bool		m_CompleteCombo;							// 現在のコンボ状態
	/// <summary>
	/// Starts at 0 like the other int fields, so a zero ID cannot be told apart from an unset one
	/// by value alone.
	/// </summary>
	private int			m_ComboID;									// コンボ素点ID

	// 選択
	private bool		m_EnableRegulation;							// レギュレーション条件進行中フラグ(ON: OFF)

	/// <summary>
	/// An enum field starts at whichever eType member has the value 0.
	/// </summary>
	private eType		m_Type;										// 所属レギュレーション編集タブ
	private int			m_TypeLevel;								// 所属レギュレーション編集タブの技レベル
	private int			m_TypeDisciplineMax;						// 所属レギュレーション編集タブの系統数上限数

	private int			m_TypeMaxSkillCount;						// 所属レギュレーション編集タブの技設定数
	/// <summary>
	/// The per-attribute and per-level counts are arrays that start null, unlike the single count
	/// on the line above, which starts at 0.
	/// </summary>
	private int[]		m_TypeMaxSkillAttributeCount;				// 所属レギュレーション編集タブの属性別技設定数
	private int[]		m_TypeMaxSkillLevelCount;					// 所属レギュレーション編集タブのレベル別技設定数
	
	private int			m_SelectCompID;								// 選択中のセットID
	private int[]		m_SelectCompIDList;							// 選択中のセットID一覧保管用
	private int			m_SelectCompIndex;							// 選択中のセットID一覧保持している配列のインデックス
	private int			m_SelectSlot;								// 選択中スロット
	private int[]		m_SelectItem;								// 選択中セット
	private int			m_TempSelectItem;							// 選択中セット一時保存用

	private int			m_TouchSkillID;								// 技状態確認用(押した時に技IDを記憶　離した時にタッチの確認用)
	private int			m_TouchPerformanceID;						// 演出状態確認用(押した時に演出IDを記憶　離した時にタッチの確認用)
	private int			m_TouchVoiceID;								// 声状態確認用(押した時に声IDを記憶　離した時にタッチの確認用)

	/// <summary>
	/// Starts false on a new instance and stays false until code assigns it.
	/// </summary>
	private bool		m_InputEnable;								// 入力許可
	/// <summary>
	/// Both Rect arrays start null. Rect is a struct, so each element of an allocated array starts
	/// as a zero-sized rectangle at the origin.
	/// </summary>
	private Rect[]		m_ClipRect;									// クリッピング矩形
	private Rect[]		m_ClipRectKind;								// クリッピング矩形
	private int			m_SkillMax;									// 技最大数
	private int			m_PerformanceMax;							// 演出最大数
	private int			m_VoiceMax;									// 声最大数

	// 技選択 入れ替え画面
	private bool		m_SortHavePerformanceFlag;					// 演出保持フラグ
	private bool		m_SortHaveVoiceFlag;						// 声保持フラグ
	private bool		m_SortHavePerformanceOnTimingFlag;			// 演出試聴時間切り替わり瞬間フラグ
	private bool		m_SortHaveVoiceOnTimingFlag;				// 声試聴時間切り替わり瞬間フラグ
	private int			m_SortHavePerformanceButtonLayout;			// 演出ボタンレイアウト割り出し用
	private int			m_SortHaveVoiceButtonLayout;				// 声ボタンレイアウト割り出し用
	/*-----------------------------------*/
	private bool		m_EnableBuy;								// 購入フラグ判定
	private bool		m_DisableInput;								// 操作不可判定
	private bool		m_EnableSelectDeckL;						// 左デッキ選択可能フラグ
	private bool		m_EnableSelectDeckR;						// 右デッキ選択可能フラグ
	private int			m_SortSkillType;							// ソートする技属性
	private int			m_SortSkillLevel;							// ソートする技レベル
	private int			m_SortSkillWrestler;						// ソートするレスラー

	/// <summary>
	/// Starts null; once allocated, every element begins false.
	/// </summary>
	private bool[]		m_SortLimitedFlag;							// レギュレーションの残り選択数が満たない時の設定不可フラグ

	// メッセージ関連
	private eMessageTask	m_MessageTask;							// アイテムメッセージ表示タスク
	/// <summary>
	/// A string field starts as null, not as an empty string, so code must handle null before using
	/// the text.
	/// </summary>
	private string			m_MessageText;							// メッセージ表示テキスト
	private bool			m_RequestCloseMessage;					// メッセージを閉じるリクエスト

	private bool		m_OnceBootChangeRegulationFlag;				// 技編集画面開いた最初に呼び出される技編集画面の切り替えフラグがONになっている時にONになるフラグ

	// 技設定画面
	private float		m_SkillTabTimer;							// 時間計測用
	private int			m_SkillTabAnime;							// 技編集画面にあるタブボタンアニメ用

	private bool		m_SkillAttackFade;							// 技強調用アルファ変更する時にONに
	private float		m_SkillAttackFadeAlpha;						// 技強調用アルファ値
	private float		m_SkillAttackFadeAdd;						// 技強調のアルファ値増減値
	private bool		m_SkillAttackRequestDisable;				// 技強調ステップ切り替えリクエスト

	private int			m_SeriesEventCategory;						// シリーズ技コース判定用
	private bool		m_SeriesEventTagFlag;						// 選択したシリーズ技コースの商品フラグ

	/// <summary>
	/// Both step fields start at the eProcess member valued 0, so they compare equal on a fresh
	/// instance.
	/// </summary>
	private eProcess		m_Process;								// 処理ステップ
	private eProcess		m_NextProcess;							// 次の処理ステップ

	private	bool[]			m_CancelProcessFlag;					// 戻るボタン関係
	private bool			m_InitProcess;							// 初期化フラグ
	/// <summary>
	/// Float timer fields start at 0 and count nothing until code advances them.
	/// </summary>
	private float			m_ProcessTimer;							// プロセスタイマー
	private bool			m_ProcessPlayAnimeStart;				// プロセス再生開始
	private bool			m_ProcessPlayAnimeEnd;					// プロセス再生終了
	private bool			m_ProcessClearDraw;						// 画面切り替え時一旦全ての表示を消す
	private eProcess		m_PrevProcess;							// 前回のタブステップ保持(選択中タブからの急な変更に備えて個別で持つ)

	/// <summary>
	/// The swipe and scroll arrays are both null at start.
	/// </summary>
	private InputSwipe[]	m_InputSwipe;							// スワイプ入力用
	private float[]			m_Scroll;								// スクロール変位
	private ConnectData	m_Connect;									// 通信用データ

	/// <summary>
	/// A single reference that starts null, unlike the array-based handles above.
	/// </summary>
	private SortWindow m_SortWindow;								// 並び替えウィンドウ


	//--------------------------------------------------------------------------------------------------------------
	// onAwake.
	//--------------------------------------------------------------------------------------------------------------
	void Awake()
	{
	}

	//--------------------------------------------------------------------------------------------------------------
	// onUpdate.
	//--------------------------------------------------------------------------------------------------------------
	void Update()
	{
	}

}
