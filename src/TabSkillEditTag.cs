/*
 * Declares the state of a Unity MonoBehaviour for a skill-editing tab. Inspector-assigned assets
 * come first: TextAsset sprite layouts and four dialog prefabs. Private runtime state follows for
 * sprites, buttons, number and gauge widgets, font text, dialogs, power and discipline values,
 * sort settings, message handling and a process state machine. The partial modifier lets other
 * declarations of this class use these private fields directly. Awake and Update have empty
 * bodies, so Unity's lifecycle calls run no work from these two methods.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class TabSkillEditTag : MonoBehaviour
{
	#region 定数定義
	const int TEXT_LINE_CHANGE_NUM = 20;
	#endregion

	#region SerializeField
	/// <summary>
	/// Each SerializeField attribute exposes a private field to the Inspector so the asset can be
	/// set in the editor while other classes still cannot reach it. A reference left unassigned is
	/// null at runtime. The number and meter layout arrays start with 16 and 4 empty slots, but an
	/// array serialized by the Inspector replaces that initializer when the object loads.
	/// </summary>
	[SerializeField]
	private TextAsset m_SpriteLayout;
	[SerializeField]
	private TextAsset m_BtnSpriteLayout;
	[SerializeField]
	private TextAsset m_IconSpriteLayout;
	[SerializeField]
	private TextAsset m_IconSpriteLayoutTypeS;
	[SerializeField]
	private TextAsset m_IconSpriteLayoutPowerUpL;
	[SerializeField]
	private TextAsset m_IconSpriteLayoutPowerUpS;
	[SerializeField]
	private TextAsset m_ItemWindowSpriteLayout;
	[SerializeField]
	private TextAsset m_IconItemSpriteLayout;
	[SerializeField]
	private TextAsset m_ItemWindowShopIconLayout;
	[SerializeField]
	private TextAsset m_ScrollButtonSpriteLayout;
	[SerializeField]
	private TextAsset m_IconNewSpriteLayout;
	[SerializeField]
	private TextAsset m_IconSaleSpriteLayout;
	[SerializeField]
	private TextAsset m_IconNewReleaseSpriteLayout;
	[SerializeField]
	private TextAsset m_IconNewAppearSpriteLayout;
	// 数字スプライトレイアウト
	[SerializeField]
	private TextAsset[] m_NumberSpriteLayout = new TextAsset[16];
	// メータースプライトレイアウト
	[SerializeField]
	private TextAsset[] m_MeterSpriteLayout = new TextAsset[4];
	/// <summary>
	/// These prefab fields hold GameObject templates. The matching dialog fields further down are
	/// typed as components (WindowConfirmSkill, WindowSellSkill, WindowSortSkill, WindowCommon)
	/// instead of GameObjects.
	/// </summary>
	[SerializeField]
	private GameObject m_WindowConfirmSkillPrefab;
	[SerializeField]
	private GameObject m_WindowSellSkillPrefab;
	[SerializeField]
	private GameObject m_WindowSortSkillPrefab;
	[SerializeField]
	private GameObject m_WindowCommonPrefab;
	#endregion
	#region メンバ変数
	private GameObject							m_Gui;							// GUIのGameObject
	private GameObject							m_Btn;							// ボタンのGameObject
	/// <summary>
	/// The SpriteInit arrays are declared separately from the GameSprite2D and GameButton arrays
	/// beside them. Every array field here is null until assigned, and indexing it earlier throws a
	/// NullReferenceException.
	/// </summary>
	private GameSpriteMan.SpriteInit[]			m_SpriteInit;
	private GameSprite2D[]						m_Sprite;
	private GameSpriteMan.SpriteInit[]			m_BtnSpriteInit;
	private GameButton[]						m_Button;

	private NumberBase[]						m_Number;						// 数字
	private GaugeMeterBase[]					m_GaugeMeter;					// メーター
	private IconBase[]							m_Icon;
	private ItemWindowBase[]					m_ItemWindow;
	private ScrollButtonBase[]					m_ScrollButton;
	private GameFont[]							m_Text;
	private GameFont[]							m_SelectSlotName;				//選択している項目の表示
	private GameFont[]							m_SelectSlotExplain;			//選択している項目の表示
	private GameFont[]							m_SelectSlotExplainDiscipline;	// 規律
	private GameFont[]							m_SelectSlotExplainCount;		// 進行度
	private GameFont[]							m_SkillExplain;					//技の説明文
	private GameFont[]							m_PerformanceExplain;			//演出の説明文
	private GameFont[]							m_VoiceExplain;					//声の説明文
	private GameFont[]							m_TwoPlatoonsExplain;			// タッグ説明
	
	private WindowConfirmSkill					m_WindowConfirmSkill;			// スキルの確認ダイアログ
	private WindowSellSkill						m_WindowSellSkill;				// スキルの売却確認ダイアログ
	private WindowSortSkill						m_WindowSortSkill;				// スキルのソートダイアログ
	/// <summary>
	/// Two fields share the WindowCommon type, one for general messages and one for the second
	/// confirmation before selling.
	/// </summary>
	private WindowCommon						m_WindowMessage;				// 汎用ダイアログ
	private WindowCommon						m_WindowConfirmSellSkill;		// スキルの売却確認の確認ダイアログ

	/// <summary>
	/// Each power value is a plain int with no range enforced by its declaration. Each starts at 0
	/// until code assigns it.
	/// </summary>
	private int									m_MaxPower;						// フォーク時の最大規模
	private int									m_TwoPlatoonsMaxPower;			// タッグ中の場合の最大規模
	private int									m_EquipPower;					// 装備可能な規模値(フォーク時の規模値から、キャラの規模値を引いた値)
	private int									m_SelectPower;					// 一時的な選択した規模
	private int									m_TotalPower;					// 現在使用している規模値
	private int									m_RegulationMaxPower;			// 規定外状態時の規模値
	private int									m_AddPower;						// 規模値の+表示用
															
	private int									m_SelectDiscipline;				// 規律
	/// <summary>
	/// The discipline correction is a float, while the selected discipline beside it is an int.
	/// </summary>
	private float								m_SelectDisciplinePoint;		// 規律　均等付与修正
															
	private int									m_PowerUpTotal;					// POWER UPステータス首に合計で上昇する値
	private int									m_PowerUpParts;					// POWER UPステータスで技パーツを合わせたときに上昇する値
	private int									m_PowerUpLevel;					// POWER UPステータスで投入レベルだったときに上昇する値
	private int									m_PowerUpCondition;				// POWER UPステータスで専用条件だったときに上昇する値
	private int									m_PowerUpSkillType;				// POWER UPステータスで同タイプ技のときに上昇する値
	private int									m_SelectSkillType;				// 選択した技のタイプ
	private int									m_PowerUpDisciplineUp;			// POWER UPステータスで規律アップ状態だったときに上昇する値
	private int									m_PowerUpDiscipline;			// POWER UPステータスで投入規律状態だったときに上昇する値
	private int									m_PowerUpCombo;					// POWER UPステータスでコンボが含まれたときに上昇する値
	/// <summary>
	/// The ID of the last skill used in a total calculation starts at 0, the same as any int field.
	/// </summary>
	private int									m_LastTotalCalcSkillID;			// 直前に規模値計算を行った技のID

	private bool								m_CompleteCombo;				// 揃ったスキルがあるかどうか
	private int									m_ComboID;						// 揃ったスキルのコンボID
	
	private bool								m_EnableRegulation;				// 今が規定外かどうかのフラグ

	/// <summary>
	/// An enum field defaults to the member whose underlying value is 0, so m_Type, m_MessageTask,
	/// m_Process and m_NextProcess all start there.
	/// </summary>
	private eType						m_Type;								// プレイヤー自信のスキルレベル
	private int							m_TypeLevel;						// プレイヤー自信のスキルレベル
	private int							m_TypeDisciplineMax;				// プレイヤーのスキルレベルに対する、技が持つ規律値の上限
	private int							m_TypeMaxSkillCount;				// プレイヤー自信のスキルレベルに対する、投入できる最大数
	private int[]						m_TypeMaxSkillAttributeCount;		// プレイヤーのスキルレベルに対する、投入できる技パーツの最大数
	private int[]						m_TypeMaxSkillLevelCount;			// プレイヤーのスキルレベルに対する、投入できる技パーツの最大数

	/// <summary>
	/// m_SelectSlot and m_TempSelectItem are single ints, while m_SelectItem is an array and stays
	/// null until allocated.
	/// </summary>
	private int									m_SelectSlot;
	private int[]								m_SelectItem;
	private int									m_TempSelectItem;
	private int									m_TouchSkillID;					// 現在タッチしている技のID
	private int									m_TouchPerformanceID;			// 現在選んでいる演出のID
	private int									m_TouchVoiceID;					// 現在選んでいる声のID
	
	private bool								m_InputEnable;					// 入力できるかどうかのフラグ

	/// <summary>
	/// Rect is a struct, so a newly allocated Rect array holds all-zero rectangles until each entry
	/// is set.
	/// </summary>
	private Rect[]								m_ClipRect;

	private Rect[]								m_ClipRectKind;

	// それぞれの技の総数
	private int									m_SkillMax;
	private int									m_PerformanceMax;
	private int									m_VoiceMax;
	private int									m_TwoPlatoonsMax;

	// それぞれのタグをソート中セーブされているものかどうか
	private bool								m_SortHavePerformanceFlag;
	private bool								m_SortHaveVoiceFlag;
	private bool								m_SortHaveTwoPlatoonsFlag;
	private bool								m_SortHavePerformanceOnTimingFlag;
	private bool								m_SortHaveVoiceOnTimingFlag;
	private bool								m_SortHaveTwoPlatoonsOnTimingFlag;
	// それぞれのタグをボタンレイアウトどちらで表示するか
	private int									m_SortHavePerformanceButtonLayout;
	private int									m_SortHaveVoiceButtonLayout;
	private int									m_SortHaveTwoPlatoonsButtonLayout;
	
	// ステータス情報
	private bool								m_EnableBuy;					// 技購入処理を可能かどうか、ゲーム中はパーツ掛け合わせを可能かどうか
	private bool								m_DisableInput;					// 入力をできなくする
	private bool								m_EnableSelectDeckL;			// 左のデッキを選択しているかどうか
	private bool								m_EnableSelectDeckR;			// 右のデッキを選択しているかどうか

	// ソート情報
	private int									m_SortSkillType;				// ソートする技タイプ
	private int									m_SortSkillLevel;				// ソートする技レベル
	private int									m_SortSkillWrestler;			// ソートするキャラ
	/// <summary>
	/// One bool per sortable tag is kept in this array, which is null until allocated.
	/// </summary>
	private bool[]								m_SortLimitedFlag;				// 並び替え可能なタグのフラグ
	private bool								m_BuyTwoPlatoonsSkillFlag;		// 補助追加

	// メッセージ情報
	private eMessageTask				m_MessageTask;						// ダイアログ処理
	private string						m_MessageText;						// 表示するダイアログ
	private bool						m_RequestCloseMessage;				// ダイアログのクローズ許可フラグ
	private bool						m_OnceBootChangeRegulationFlag;		// 起動時に規定外になっていたかどうかのフラグ

	// フォーク用
	private float						m_SkillTabTimer;
	private int							m_SkillTabAnime;
	private bool						m_SkillAttackFade;                  // フェードエフェクト用
	private float						m_SkillAttackFadeAlpha;             // フェードエフェクト用
	private float						m_SkillAttackFadeAdd;               // フェードエフェクト用

	private bool						m_SkillAttackRequestDisable;

	// シリーズイベントの状態
	private int							m_SeriesEventCategory;				// 今何のシリーズ技からの移行中か
	private bool						m_SeriesEventTagFlag;				// シリーズイベントで演出タグに直接飛んだかどうかのフラグ

	#region Process定義
	/// <summary>
	/// m_NextProcess is stored next to m_Process. m_CancelProcessFlag is a bool array, null until
	/// allocated.
	/// </summary>
	private eProcess					m_Process;							// 処理遷移
	private eProcess					m_NextProcess;						// 処理遷移
	private bool[]						m_CancelProcessFlag;
#endregion
	private bool						m_InitProcess;						
	/// <summary>
	/// The process timer is a float starting at 0, with three bools beside it that record whether
	/// the current process started or ended its animation or cleared its display.
	/// </summary>
	private float						m_ProcessTimer;						// 処理タイマー
	private bool						m_ProcessPlayAnimeStart;			// プロセスでアニメーションを再生したかどうか
	private bool						m_ProcessPlayAnimeEnd;				// プロセスでアニメーションを再生したかどうか
	private bool						m_ProcessClearDraw;					// プロセスで表示削除したかどうか
	#endregion
	/// <summary>
	/// The swipe-input and scroll-offset arrays are both null until allocated.
	/// </summary>
	private InputSwipe[]				m_InputSwipe;
	private float[]						m_Scroll;

	private ConnectData					m_Connect;
	private SortWindow					m_SortWindow;

	/// <summary>
	/// Unity calls Awake once when the instance loads, before Start. The empty body means no setup
	/// runs at that point.
	/// </summary>
	private void Awake()
	{
	}

	/// <summary>
	/// Unity calls Update once per frame while the component is enabled. With an empty body, this
	/// method advances no per-frame state.
	/// </summary>
	private void Update()
	{
	}
}
