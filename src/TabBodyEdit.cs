/*
 * Runs the body-edit tab of a profile menu as a state machine that a parent drives: it calls Init
 * once, then InitDisp to start the first state, then UpdateInput every frame, and reads each
 * frame's result from GetConnectData. The user picks a body area, then a unit group, then a part
 * from a scrolling list, with confirm dialogs for buying a part, copying parameter-side equipment
 * to the look side, and showing a complete set. Every state change goes through SetDrawWaitEffect,
 * which builds the next screen and parks the machine in WAIT_EFFECT; UpdateWaitEffect then clears
 * the cancelled screens and switches on the next update. Two 15-slot equipment lists, one for
 * looks and one for parameters, are chosen between by the dress-up flag and EditPartsSelectMode.
 * These lists feed the preview requests sent to the parent and the stamina, guts, durability,
 * attack, defense and combo values shown in the parameter panel.
 */
using UnityEngine;
using UnityEngine.UI;

//----------------------------------------------------------------------
//! @brief	プロフィールボディエディット機能
//----------------------------------------------------------------------
public class TabBodyEdit : MonoBehaviour
{
	//! @brief 定数宣言
	private const float ROT_CALC_DISP_SIZE_H = 190.0f;
	/// <summary>
	/// Half-sizes of the main window camera clip. Init builds that rect at twice these sizes around
	/// the first area button, so 190 by 80 gives a 380 by 160 window. The same pair is the display
	/// size given to both rotation calculators.
	/// </summary>
	private const float ROT_CALC_DISP_SIZE_V = 80.0f;
	/// <summary>
	/// Used three ways: the scroll step added each frame while a parts-list arrow is held, the
	/// pixel step per frame for the unit icon arrows, and the swipe speed given to every
	/// InputSwipe.
	/// </summary>
	private const float PARTS_SCROLL_SPEED = 10.0f;
	/// <summary>
	/// Number of complete-set buttons, COMP_EXPLAIN_00 to COMP_EXPLAIN_03, and the length of
	/// m_SelectCompIDList. SetDispSpecialParts cuts longer set lists down to this many.
	/// </summary>
	private const int MAX_COMP_BUTTON_NUM = 4;
	/// <summary>
	/// Number of detailed edit slots, equal to eTotalDecideParts.MAX. It sizes both equipment lists
	/// and the per-slot loops in the parameter and special-part code, and must match the length of
	/// both TOTAL_POINT_TO tables.
	/// </summary>
	private const int PARTS_ITEM_MAX = 15;

	//! @brief SerializeField.
	[SerializeField] private TextAsset	m_SpriteLayout;					//!< スプライトレイアウト
	/// <summary>
	/// Init turns each layout asset into a SpriteInit array through GameSpriteMan. The button
	/// layout must hold layoutLengthTable[i]+1 entries per button, in eButton order, because
	/// buttons cut their sprites from it one run after another.
	/// </summary>
	[SerializeField] private TextAsset	m_BtnSpriteLayout;				//!< ボタンスプライトレイアウト
	[SerializeField] private TextAsset	m_NumberSpriteLayout;			//!< 数値スプライトレイアウト
	[SerializeField] private TextAsset	m_ItemWindowSpriteLayout;		//!< アイテムウィンドウスプライトレイアウト
	[SerializeField] private TextAsset	m_IconNewSpriteLayout;			//!< Newアイコンスプライトレイアウト
	[SerializeField] private TextAsset	m_IconSaleSpriteLayout;			//!< 割引アイコンスプライトレイアウト
	[SerializeField] private TextAsset	m_IconNewReleaseSpriteLayout;	//!< 新発売アイコンスプライトレイアウト
	[SerializeField] private TextAsset	m_IconNewAppearSpriteLayout;	//!< 新登場アイコンスプライトレイアウト
	[SerializeField] private TextAsset	m_IconSpecialPartsSpriteLayout;	//!< 特殊パーツアイコンスプライトレイアウト
	/// <summary>
	/// Each prefab is instantiated once in Init. The created components are kept in
	/// m_WindowConfirmBody, m_WindowConfirmCompSet, m_WindowMessage, m_WindowConfirmMessage and
	/// m_InterfaceEditParam.
	/// </summary>
	[SerializeField] private GameObject	m_WindowConfirmBodyPrefab;		//!< ウィンドウカスタマイズ確認プレハブ
	[SerializeField] private GameObject	m_WindowConfirmCompSetPrefab;	//!< ウィンドウセット確認プレハブ
	[SerializeField] private GameObject	m_WindowCommonPrefab;			//!< ウィンドウ共通プレハブ
	[SerializeField] private GameObject	m_InterfaceEditParamPrefab;		//!< インターフェース編集パラメータプレハブ

	//! @brief	パーツの個数.
	private int m_PartsNum = 0;
	//! @brief	初期値のパラメータ.
	private int[] m_InitParam = null;
	//! @brief	標準のパラメータ.
	private int[] m_DefParam = null;
	//! @brief	現在の編集パラメータ.
	private int[] m_PartsParam = null;
	//! @brief	編集パラメータの差分.
	private int[] m_PartsAddParam = null;
	//! @brief	パーツ攻撃値.
	private int m_PartsParamAttack = 0;
	//! @brief	パーツ防御値.
	private int m_PartsParamDefense = 0;
	//! @brier 特殊パーツのコンボパターンID.
	private int m_ComboID = 0;

	//! @brief  箇所ポイント選択ボタン.
	private int m_SelectPoint = 0;
	//! @brief	タイトルの選択部位.
	private int m_SelectUnit = 0;
	//! @brief  箇所詳細ポイント選択ボタン.
	private int m_SelectPointDecide = 0;
	//! @brief  箇所詳細ポイント選択ボタン全体インデックス.
	private int m_SelectPointDecideTotalIndex = 0;
	//! @brief 現在の選択部位.
	private int m_OldUnit = 0;
	//! @brief  パーツリスト.
	private int[] m_SelectPartsList = null;
	//! @brief  詳細パーツリストの編集パラメータ.
	private int[] m_SelectPartsParamList = null;
	//! @brief  ターゲットにしてるパーツID.
	private int m_TouchPartsID = 0;
	//! @brief  仮決定アイテム.
	private int m_TempSelectItem = 0;
	//! @brief  仮決定アイテム警告フラグ
	private bool m_TempItemDisable = false;
	//! @brief  最大パーツ数.
	private int m_PartsMax = 0;
	//! @brief  所持チェック.
	private bool m_SortHavePartsFlag = false;
	//! @brief	所持チェック切換ボタンタイミングフラグ.
	private bool m_SortHavePartsOnTimingFlag = false;
	//! @brief	所持チェックボタンスプライトレイアウト.
	private int m_SortHavePartsButtonLayout = 0;
	//! @brief	入力有効.
	private bool m_InputEnable = false;
	//! @brief	クリップ矩形.
	private Rect[] m_ClipRect = null;
	//! @brief　ボタンサイズ.
	private Vector2[] m_ButtonSize = null;
	//! @brief　ボタンの位置.
	private Vector2 m_ButtonPos;
	//! @brief  アイテムウィンドウ矩形.
	private Rect m_ItemWindowRect;
	//! @brief  ロールオーバーRect.
	private Rect m_RotationScrollRect;
	//! @brief  前回の編集部位の詳細ポイント選択ボタン.
	private int m_OldSelectPointDecide;
	//! @brief  カラーパレットウィンドウ表示.
	private bool m_OnWindowColor = false;
	//! @brief  カラーパレット選択インデックス.
	private int m_OnColorIndex;
	//! @brief  スクロールボタン表示判定.
	private bool m_EnableLeft = false;
	//! @brief  スクロールボタン表示判定.
	private bool m_EnableRight = false;
	//! @brief  前のパーツを次の準備.
	private bool m_RequestChangeBeforeParts = false;
	//! @brief  前のパーツを次の情報.
	private int m_BeforeParts = 0;
	//! @brief  前のパーツを次のカラー情報.
	private int m_BeforeColor = 0;
	//! @brief  過去に選んだパーツのカテゴリ情報（色ボタンが有効化されていると上手く要望がいかない為、事前に情報を保持しておく。）.
	private int m_BeforePartsCategory = 0;
	//! @brief  エディットタブアニメーションタイマー.
	private float m_EditTabTimer = 0f;
	//! @brief  エディットタブアニメーション用.
	private int m_EditTabAnime;
	//! @brief  見た目切換フラグ.
	private bool m_ChangeLookPartsFlag;
	//! @brief  パラメータ切換フラグ.
	private bool m_ChangeParamPartsFlag;
	//! @brief  購入確認から判定へのプロセス切換さえようバッファ.
	private eProcess m_ConfirmParamToLookProcess;
	//! @brief	メッセージ処理.
	private eMessageTask m_MessageTask = eMessageTask.WAIT;
	//! @brief	メッセージテキスト.
	private string m_MessageText;
	//! @brief	メッセージ終了処理.
	private bool m_RequestCloseMessage = false;
	//! @brief  別装備で反映アンドゥを編集にするの切換する時のメッセージを1回の起動で1回の表示にするためのフラグ.
	private bool m_OnceBootChangeParamModeFlag = false;
	//! @brief  エリア外ボタン無効.
	private bool m_DisableInputAreaOverButton = false;
	//! @brief　選択コンプセット.
	private int m_SelectCompID = 0;
	//! @brief　選択コンプリスト.
	private int[] m_SelectCompIDList = null;
	//! @brief　選択コンプ配列インデックス.
	private int m_SelectCompIndex = 0;
	//! @brief　ユニットソート.
	private UnitSort m_UnitSort = null;

	/// <summary>
	/// Indexes m_SpriteInit. The entries from WINDOW_BASE to SELECT_COLOR_CURSOR must keep the same
	/// order as eSprite, because Init builds sprite i from layout i and the palette code indexes
	/// m_Sprite with eLayout values. The later entries are only layout data for the number, the
	/// item window plates and the palette button faces.
	/// </summary>
	private enum eLayout
	{
		NULL = -1,
		START = 0,
		WINDOW_BASE = START,
		WINDOW_BG_LOOK_MODE,		//!< 別装備で反映アンドゥを編集にする時の背景
		TITLE_BAR,					//!< タイトルバー
		ICON_SPECIAL_PARTS,			//!< 特殊パーツアイコン
		TEXT_PARTS_NUM,				//!< パーツの個数のテキスト
		SELECT_COLOR_WINDOW,		//!< 色選択ウィンドウ
		SELECT_COLOR_ICON_01,		//!< 色選択アイコン01
		SELECT_COLOR_ICON_02,		//!< 色選択アイコン02
		SELECT_COLOR_ICON_03,		//!< 色選択アイコン03
		SELECT_COLOR_ICON_04,		//!< 色選択アイコン04
		SELECT_COLOR_ICON_05,		//!< 色選択アイコン05
		SELECT_COLOR_ICON_06,		//!< 色選択アイコン06
		SELECT_COLOR_CURSOR,		//!< 色選択カーソル
		NUMBER_PARTS_NUM,			//!< パーツの個数の数値
		ITEM_WINDOW_SELECT_PARTS,	//!< 選択パーツ・アイテムウィンドウ
		PLATE_ON_SELECT_PARTS,		//!< オン状態パーツ
		PLATE_TOUCH_SELECT_PARTS,	//!< タッチパーツ
		PLATE_DISABLE_PARTS,		//!< 警告（装飾具選択不可非表示）
		BUTTON_SET_COLOR_PALETTE_WINDOW_OFF,	//!< 色選択ウィンドウ表示ボタンオフ
		BUTTON_SET_COLOR_PALETTE_WINDOW_ON,	//!< 色選択ウィンドウ表示ボタンオン
		MAX,
	}

	/// <summary>
	/// Indexes m_Text. Init takes each entry's position, size and line spacing from three arrays in
	/// this order, so a new entry needs a value in each of them.
	/// </summary>
	private enum eText
	{
		NULL = -1,
		NAME = 0,
		MESSAGE,
		CONFIRM_CHANGE_EQUIP_TO_LOOK,
		MAX,
	}

	/// <summary>
	/// Only these 13 layouts become standalone sprites, and MAX sizes m_Sprite.
	/// </summary>
	private enum eSprite
	{
		NULL = -1,
		WINDOW_BASE = 0,
		WINDOW_BG_LOOK_MODE = 1,
		TITLE_BAR,
		ICON_SPECIAL_PARTS,
		TEXT_PARTS_NUM,
		SELECT_COLOR_WINDOW,
		SELECT_COLOR_ICON_01,
		SELECT_COLOR_ICON_02,
		SELECT_COLOR_ICON_03,
		SELECT_COLOR_ICON_04,
		SELECT_COLOR_ICON_05,
		SELECT_COLOR_ICON_06,
		SELECT_COLOR_CURSOR,
		MAX,
	}

	private enum eNumber
	{
		NULL = -1,
		PARTS_NUM = 0,
		MAX,
	}

	/// <summary>
	/// The order matters. Init walks this enum to cut the button sprite layout, and many loops
	/// treat SELECT_A_01 to SELECT_A_06, SELECT_B_01_01 to SELECT_B_03_BACK and SELECT_PARTS_L to
	/// SORT_HAVE as contiguous ranges. The five SELECT_A buttons map to eParts by their offset from
	/// SELECT_A_01, so SELECT_A_06 is area 4.
	/// </summary>
	private enum eButton
	{
		NULL = -1,
		CHANGE_EQUIP_TO_LOOK = 0,
		COMP_EXPLAIN_00,
		COMP_EXPLAIN_01,
		COMP_EXPLAIN_02,
		COMP_EXPLAIN_03,
		SELECT_POINT_L,
		SELECT_POINT_R,
		SELECT_A_01,
		SELECT_A_02,
		SELECT_A_03,
		SELECT_A_04,
		SELECT_A_06,
		SELECT_PARTS_L,
		SELECT_PARTS_R,
		SELECT_PARTS_TOP,
		SELECT_PARTS_END,
		SORT_HAVE,
		SELECT_B_01_01,
		SELECT_B_01_02,
		SELECT_B_01_03,
		SELECT_B_01_04,
		SELECT_B_01_05,
		SELECT_B_01_06,
		SELECT_B_01_BACK,
		SELECT_B_02_01,
		SELECT_B_02_02,
		SELECT_B_02_03,
		SELECT_B_02_04,
		SELECT_B_02_BACK,
		SELECT_B_03_01,
		SELECT_B_03_02,
		SELECT_B_03_03,
		SELECT_B_03_BACK,
		SET_COLOR_PALETTE,
		CHANGE_EQUIP_TO_LOOK_NO,
		CHANGE_EQUIP_TO_LOOK_YES,
		MAX,
	}

	/// <summary>
	/// Indexes both m_InputSwipe and m_Scroll. ROTATION_DECIDE_PARTS gets its range and enable area
	/// only when SetDispSelectUnit or SetDispSelectParts runs.
	/// </summary>
	private enum eSwipe
	{
		NULL = -1,
		ROTATION_PARTS = 0,
		ROTATION_DECIDE_PARTS,
		SCROLL_ITEM_WINDOW,
		MAX,
	}

	/// <summary>
	/// BUTTON_PARTS computes the horizontal offsets of the area buttons. BUTTON_DECIDE_PARTS does
	/// the same for the detailed-slot buttons of the current area.
	/// </summary>
	private enum eRotCalc
	{
		NULL = -1,
		BUTTON_PARTS = 0,
		BUTTON_DECIDE_PARTS,
		MAX,
	}

	private enum eWindow
	{
		NULL = -1,
		SELECT_PARTS = 0,
		MAX,
	}

	/// <summary>
	/// Filled in Init from the sprite rects of SELECT_A_01 and SELECT_B_01_01. OFF and ON get
	/// identical sizes.
	/// </summary>
	private enum eButtonSize
	{
		NULL = -1,
		PARTS_OFF = 0,
		PARTS_ON,
		DECIDE_PARTS_OFF,
		DECIDE_PARTS_ON,
		MAX,
	}

	/// <summary>
	/// Saved rects for the two window cameras, which SetWindowCameraRect applies again.
	/// </summary>
	private enum eClip
	{
		NULL = -1,
		WINDOW_CAMERA_1 = 0,
		WINDOW_CAMERA_2,
		MAX,
	}

	/// <summary>
	/// Slot order of every six-value parameter array. Several loops hard-code 6 as the count, so
	/// this enum must keep exactly six members before MAX.
	/// </summary>
	private enum ePartsParam
	{
		NULL = -1,
		STAMINA = 0,
		GUTS,
		LASTING_NECK,
		LASTING_ARM,
		LASTING_WAIST,
		LASTING_LEG,
		MAX,
	}

	/// <summary>
	/// Chooses how ApplyPartsParam merges one part's bonuses into an array: overwrite, add or
	/// subtract.
	/// </summary>
	private enum eParamApply
	{
		NULL = -1,
		SET = 0,
		ADD,
		SUB,
		MAX,
	}

	//! @brief	メッセージ処理.
	private enum eMessageTask
	{
		/// <summary>
		/// States of the message window, which UpdateMessage steps through in the cycle WAIT, OPEN,
		/// MAIN, CLOSE. Only WAIT accepts a new message.
		/// </summary>
		NULL = -1,
		WAIT = 0,
		OPEN,
		MAIN,
		CLOSE,
		MAX,
	}

	//! @brief	箇所詳細ポイントのテーブル.
	private int[ , ] PARTS_DECIDE_TABLE = new int[ , ]
	{	// { 開始ボタンID, 数 }
		{ (int)eButton.SELECT_B_01_01, 7 },	//!< 頭 { 髪, 顔, ペイント, ヒゲ, マスク, 装飾, 戻る }
		{ (int)eButton.SELECT_B_02_01, 5 },	//!< 上 { 服, 上腕, 肘, 装飾, 戻る }
		{ (int)eButton.SELECT_B_03_01, 4 },	//!< 下 { 服, 足, 装飾, 戻る }
		{ (int)eButton.SELECT_B_01_01, 0 },	//!< 肌
		{ (int)eButton.SELECT_B_01_01, 0 },	//!< コンプセット
	};

	//! @brief	カテゴリとTYPEの変換テーブル.
	private BattleConst.eEditPartsCategory[] TOTAL_POINT_TO_CATEGORY_TABLE = new BattleConst.eEditPartsCategory[]
	{	// TotalPoint TO Category
		BattleConst.eEditPartsCategory.HAIR,		//!< 髪
		BattleConst.eEditPartsCategory.HEAD,		//!< 顔
		BattleConst.eEditPartsCategory.PAINT,		//!< ペイント
		BattleConst.eEditPartsCategory.HIGE,		//!< ひげ
		BattleConst.eEditPartsCategory.MASK,		//!< マスク
		BattleConst.eEditPartsCategory.ACCE_HEAD,	//!< 頭装飾
		// --
		BattleConst.eEditPartsCategory.BUST,		//!< 上半身
		BattleConst.eEditPartsCategory.ARM,			//!< 上腕
		BattleConst.eEditPartsCategory.ELBOW,		//!< 肘
		BattleConst.eEditPartsCategory.ACCE_ARM,	//!< 腕装飾
		// --
		BattleConst.eEditPartsCategory.LEG,			//!< 下半身
		BattleConst.eEditPartsCategory.FOOT,		//!< 足
		BattleConst.eEditPartsCategory.ACCE_LEG,	//!< 足装飾
		// --
		BattleConst.eEditPartsCategory.SKIN,		//!< 肌
		BattleConst.eEditPartsCategory.DRARIREN,		//!< パッケージ
	};

	//! @brief	タイプとの変換テーブル.
	private BattleConst.eEditPartsType[] TOTAL_POINT_TO_TYPE_TABLE = new BattleConst.eEditPartsType[]
	{	// TotalPoint TO Type
		BattleConst.eEditPartsType.HAIR,		//!< 髪
		BattleConst.eEditPartsType.HEAD,		//!< 顔
		BattleConst.eEditPartsType.PAINT,		//!< ペイント
		BattleConst.eEditPartsType.HIGE,		//!< ひげ
		BattleConst.eEditPartsType.MASK,		//!< マスク
		BattleConst.eEditPartsType.ACCE_HEAD,	//!< 頭装飾
		// --
		BattleConst.eEditPartsType.BUST,		//!< 上半身
		BattleConst.eEditPartsType.ARM,			//!< 上腕
		BattleConst.eEditPartsType.ELBOW,		//!< 肘
		BattleConst.eEditPartsType.ACCE_ARM,	//!< 腕装飾
		// --
		BattleConst.eEditPartsType.LEG,			//!< 下半身
		BattleConst.eEditPartsType.FOOT,		//!< 足
		BattleConst.eEditPartsType.KNEE,		//!< ひざ装飾
		// --
		BattleConst.eEditPartsType.SKIN,		//!< 肌
		BattleConst.eEditPartsType.DRARIREN,		//!< パッケージ
	};

	//! @brief	ユニットボタンの初期位置.
	private Vector3[] m_ButtonPosition;

	//! @brief	クリック初期化.
	private Vector3 m_ClickPos;

	//! @brief	ずらす幅.
	private float m_DeltaX = 0f;

	//! @brief	ドラッグフラグ.
	private bool m_Drag = false;

	//! @brief	メニューフラグ.
	private bool m_DisableInput = false;
	//! @brief  ラジアルボタン箇所ポイント無効.
	private bool m_DisableInputScrollPoint = false;
	//! @brief  ラジアルボタン箇所詳細ポイント無効.
	private bool m_DisableInputScrollPointDecide = false;
	//! @brief  カラーパレット無効化.
	private bool m_DisableInputButtonColorPalette = false;

	//! @brief  ボタン押した時の経過時間.
	private bool m_TimingSelectPoint = false;
	/// <summary>
	/// One-frame pulses read through the IsTiming getters. UpdateInput clears them at its start,
	/// and the handler that completes the step sets them.
	/// </summary>
	private bool m_TimingSelectPointDecide = false;
	private bool m_TimingSelectParts = false;
	private bool m_TimingSelectPointBack = false;

	//! @brief	条件.
	public enum eCondition
	{
		/// <summary>
		/// The condition the parent reads from ConnectData after each UpdateInput. NULL means
		/// nothing was requested this frame.
		/// </summary>
		NULL = -1,
		BACK_SCENE = 0,
		CHANGE_PROCESS,
		SELECT_POINT,
		SELECT_UNIT,
		SELECT_PARTS,
		SELECT_PARTS_ONLY,
		CHANGE_PARTS_PARAM_TO_LOOK,
		CHANGE_MODEL,
		BUY_PARTS,
		PLAY_PURCHASE,
		MAX,
	}

	//! @brief 部位.
	public enum eUnit
	{
		/// <summary>
		/// Eleven unit groups. The count sizes m_UnitButton and m_ButtonPosition and matches the
		/// literal 11 in the icon-scrolling loops. COSTUME is shown only while the UPPER area is
		/// edited.
		/// </summary>
		DRARIREN = 0,
		CHAOS,
		LIJ,
		SUZUKI_GUN,
		BULLET_CLUB,
		GBH,
		TAGUCHI_JAPAN,
		CMLL,
		YOUNG_LION,
		OTHER,
		COSTUME,
		MAX,
	}

	//! @brief	箇所詳細ポイント全体ボタン.
	public enum eTotalDecideParts
	{
		NULL = -1,
		/// <summary>
		/// Values start at 0 after NULL, so each member is also an index into both equipment lists
		/// and both TOTAL_POINT_TO tables. GetSelectDecidePartsTotalIndex produces these values.
		/// </summary>
		HEAD_HAIR,
		HEAD_FACE,
		HEAD_PAINT,
		HEAD_BEARD,
		HEAD_MASK,
		HEAD_ACCESSORY,
		UPPER_COSTUME,
		UPPER_ARM,
		UPPER_ELBOW,
		UPPER_ACCESSORY,
		LOWER_COSTUME,
		LOWER_SHOES,
		LOWER_ACCESSORY,
		SKIN_COLOR,
		PACKAGE_SET,
		MAX,
	}

	//! @brief 箇所.
	public enum eParts
	{
		NULL = -1,
		/// <summary>
		/// Area index stored in m_SelectPoint. It is also the row of PARTS_DECIDE_TABLE and the
		/// offset from SELECT_A_01.
		/// </summary>
		HEAD = 0,
		UPPER,
		LOWER,
		SKIN,
		PACKAGE,
		MAX,
	}

	//! @brief	ボタンメインメニュー.
	public enum eProcess
	{
		/// <summary>
		/// The values index m_CancelProcessFlag, so they must stay dense from 0 up to MAX.
		/// </summary>
		NULL = -1,
		WAIT_EFFECT = 0,
		SELECT_POINT = 1,
		SELECT_UNIT = 2,
		SELECT_PARTS = 3,
		CONFIRM_BUY_PARTS = 4,
		CONFIRM_CHANGE_EQUIP_TO_LOOK = 5,
		CONFIRM_COMP_SET = 6,
		MAX = 7,
	}

	//! @brief	プロセス.
	private eProcess m_Process;
	/// <summary>
	/// Target of the pending transition while m_Process is WAIT_EFFECT, and NULL otherwise.
	/// </summary>
	private eProcess m_NextProcess;
	/// <summary>
	/// Marks each state that was current when SetDrawWaitEffect was called since the last switch.
	/// UpdateWaitEffect clears the drawing of the marked states and then resets every flag.
	/// </summary>
	private bool[] m_CancelProcessFlag;

	/// <summary>
	/// Lets a state's update run its one-time start code. It is set back to false on every switch.
	/// </summary>
	private bool m_InitProcess = false;
	/// <summary>
	/// Time spent in WAIT_EFFECT. Every end test is &gt;= 0, so the switch always happens on the
	/// first WAIT_EFFECT update.
	/// </summary>
	private float m_ProcessTimer = 0.0f;
	private bool m_ProcessPlayAnimeStart;
	private bool m_ProcessPlayAnimeEnd;
	/// <summary>
	/// When false, the next switch keeps the cancelled screens drawn. The confirm dialogs set it
	/// false so the parts list stays visible under them, and each switch sets it back to true.
	/// </summary>
	private bool m_ProcessClearDraw;

	/// <summary>
	/// The state to return to when the complete-set dialog closes. It is saved at the moment that
	/// dialog is requested.
	/// </summary>
	private eProcess m_PrevProcess;

	//! @brief メニュー指定種別前方宣言.
	private GameObject m_Gui = null;
	/// <summary>
	/// m_Gui and m_Btn are empty parents created under this object. Sprites, texts and numbers go
	/// under m_Gui, and buttons go under m_Btn.
	/// </summary>
	private GameObject m_Btn = null;

	/// <summary>
	/// Layout data from m_SpriteLayout, indexed by eLayout. m_Sprite holds live sprites for the
	/// first eSprite.MAX entries.
	/// </summary>
	private GameSpriteMan.SpriteInit[] m_SpriteInit = null;
	private GameSprite2D[] m_Sprite = null;
	/// <summary>
	/// Button layout data. Each button uses a run of layoutLengthTable[i]+1 consecutive entries.
	/// </summary>
	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit = null;
	private GameButton[] m_Button = null;
	private GameFont[] m_Text = null;
	private NumberBase[] m_Number = null;
	private ItemWindowBase[] m_ItemWindow = null;
	private UnityEngine.Canvas m_Canvas = null;
	private UnityEngine.UI.CanvasScaler m_CanvasScaler = null;
	/// <summary>
	/// Child RectTransforms of Canvas/Unit, which UpdateSelectUnit moves sideways as one strip.
	/// m_ArrowButton holds the left arrow at 0 and the right arrow at 1.
	/// </summary>
	private RectTransform[] m_UnitButton = null;
	private RectTransform[] m_ArrowButton = null;
	private RotationCalculator[] m_RotCalc = null;
	private WindowConfirmBody m_WindowConfirmBody = null;
	private WindowCommon m_WindowMessage = null;
	private WindowCommon m_WindowConfirmMessage = null;
	private WindowConfirmCompSet m_WindowConfirmCompSet = null;
	private InterfaceEditParam m_InterfaceEditParam = null;

	//! @brief	入力スワイプ.
	private InputSwipe[] m_InputSwipe = null;
	/// <summary>
	/// Latest scroll value for each eSwipe entry. It carries the scroll across frames and is the
	/// start value passed to InputSwipe.Initialize.
	/// </summary>
	private float[] m_Scroll = null;

	//! @brief	詳細コネクト情報.
	public class ConnectData
	{
		//
		public bool m_InputEnable;							//!< 入力有効
		/// <summary>
		/// The fields from m_InputEnable to m_SelectPointDecide are per frame: Clear resets them at
		/// the start of each UpdateInput. The fields below keep their last value until something
		/// overwrites them.
		/// </summary>
		public eProcess m_Process;							//!< Editプロセス
		public eCondition m_Condition;						//!< 条件
		public bool m_EnableControl3D;						//!< 3Dコントロール有効
		public bool m_DisableParentInput;					//!< 親のUpdateInput制御
		public int m_SelectPoint;							//!< 選択ポイント
		public int m_SelectPointDecide;						//!< 選択ポイント決定
		/// <summary>
		/// The point and decide IDs are written when a selection is made and are not cleared per
		/// frame. They therefore still describe the last choice when a purchase is reported.
		/// </summary>
		public int m_PointID;								//!< 選択ポイントID
		public int m_PointDecideID;							//!< 選択ポイントIDの設定箇所
		/// <summary>
		/// The part and color to preview. The color is an index from 0 into the six palette icons.
		/// </summary>
		public int m_PartsColor;							//!< パーツカラー
		public int m_PartsId;								//!< パーツID
		public int m_BuyItemID;								//!< 購入ID
		/// <summary>
		/// True only when a part was equipped from the list in look mode. Every other preview
		/// request sets it false.
		/// </summary>
		public bool m_UpdateParam;							//!< パラメータ変更
		//
		public int m_SelectItemID;							//!< 選択パーツID
		public int m_OldPartsID;							//!< 古いパーツID
		public int m_OldColorID;							//!< 古いカラーID
		public int m_OldPartsCategory;						//!< 古いパーツカテゴリ
		//
		public ConnectData()
		{
			// Clear resets only the per-frame fields, so the constructor zeroes the remaining ones
			// itself.
			Clear();

			m_PointID			= 0;
			m_PointDecideID		= 0;
			m_PartsColor		= 0;
			m_PartsId			= 0;
			m_BuyItemID			= 0;
			m_UpdateParam		= false;
			//
			m_SelectItemID		= 0;
			m_OldPartsID		= 0;
			m_OldColorID		= 0;
			m_OldPartsCategory	= 0;
		}

		/// <summary>
		/// Runs at the start of every UpdateInput, before any state handler writes this frame's
		/// condition.
		/// </summary>
		public void Clear()
		{
			m_InputEnable				= false;
			m_Process					= eProcess.NULL;
			m_Condition					= eCondition.NULL;
			m_EnableControl3D			= false;
			m_DisableParentInput		= false;
			m_SelectPoint				= 0;
			m_SelectPointDecide			= 0;
		}

		/// <summary>
		/// Runs at the end of UpdateInput, after the state handler, with the final input flag and
		/// state.
		/// </summary>
		public void Set(bool input, eProcess proc, int point, int decide)
		{
			m_InputEnable					= input;
			m_Process						= proc;
			m_SelectPoint					= point;
			m_SelectPointDecide				= decide;
		}
	}
	/// <summary>
	/// One instance, reused every frame. GetConnectData returns this same object, so its values
	/// change on the next UpdateInput.
	/// </summary>
	private ConnectData m_Connect;

	//! @brief	初期化.
	public void Init()
	{
		//! @brief	メンバ初期化.
		m_PartsNum = 0;
		// Every array must exist before InitParam runs further down, because InitParam writes
		// m_InitParam, m_PartsParam and both equipment lists.
		m_InitParam = new int[(int)ePartsParam.MAX];
		m_DefParam = new int[(int)ePartsParam.MAX];
		m_PartsParam = new int[(int)ePartsParam.MAX];
		m_PartsAddParam = new int[(int)ePartsParam.MAX];
		m_UnitButton = new RectTransform[(int)eUnit.MAX];
		m_ArrowButton = new RectTransform[2];
		m_PartsParamAttack = 0;
		m_PartsParamDefense = 0;
		// -1 means no combo. SetDispSpecialParts sets it from the combo lookup.
		m_ComboID = -1;
		m_SelectPoint = 0;
		m_SelectUnit = 0;
		m_SelectPointDecide = 0;
		m_SelectPointDecideTotalIndex = 0;
		m_OldUnit = 0;
		// Each list holds one part ID per eTotalDecideParts slot. InitParam fills them from user
		// data further down.
		m_SelectPartsList = new int[PARTS_ITEM_MAX];
		m_SelectPartsParamList = new int[PARTS_ITEM_MAX];
		// -1 means no part is under the touch cursor. UpdateSelectParts compares this value with
		// the item window's touch element each frame.
		m_TouchPartsID = -1;
		m_TempSelectItem = 0;
		m_TempItemDisable = false;
		m_PartsMax = 0;
		m_SortHavePartsFlag = false;
		m_SortHavePartsOnTimingFlag = false;
		// Stays -1 until the button loop below records where the SORT_HAVE layout starts.
		m_SortHavePartsButtonLayout = -1;
		m_InputEnable = false;
		m_ClipRect = new Rect[(int)eClip.MAX];
		for(int i = 0; i < (int)eClip.MAX; i++)
		{
			// 960 by 640 is the full reference screen. It serves as each window camera's clip
			// until the real rects are computed below.
			m_ClipRect[i] = new Rect(0, 0, 960, 640);
		}
		m_ButtonSize = new Vector2[(int)eButtonSize.MAX];
		m_ButtonPos = Vector2.zero;
		m_ItemWindowRect = new Rect(0, 0, 960, 640);
		m_RotationScrollRect = new Rect(0, 0, 960, 640);
		// -1 means no decide button is being held. The press preview in UpdateSelectUnit and
		// UpdateSelectParts uses this field to restore the real selection.
		m_OldSelectPointDecide = -1;
		m_OnWindowColor = false;
		// -1 means no palette icon is pressed. Otherwise it holds the eLayout index of the icon
		// under the press.
		m_OnColorIndex = -1;
		m_EnableLeft = false;
		m_EnableRight = false;
		m_RequestChangeBeforeParts = false;
		m_BeforeParts = 0;
		m_BeforeColor = 0;
		m_BeforePartsCategory = 0;
		m_EditTabTimer = 0f;
		// -1 means the edit tab animation is idle. Values 0 to 4 are frames.
		m_EditTabAnime = -1;
		m_ChangeLookPartsFlag = false;
		m_ChangeParamPartsFlag = false;
		m_ConfirmParamToLookProcess = eProcess.NULL;
		m_MessageTask = eMessageTask.WAIT;
		m_MessageText = string.Empty;
		m_RequestCloseMessage = false;
		m_OnceBootChangeParamModeFlag = false;
		m_DisableInputAreaOverButton = false;
		m_SelectCompID = 0;
		m_SelectCompIDList = new int[MAX_COMP_BUTTON_NUM];
		m_SelectCompIndex = 0;
		// Starting unit icon layout: columns are 240 apart and each column has rows 60 apart. Unit
		// 8 starts at x 480, the right limit used when scrolling, and unit 10 sits at (480, -35).
		m_ButtonPosition = new Vector3[(int)eUnit.MAX] {
			new Vector3(0 + 0*240, 85, 0),
			new Vector3(0 + 0*240, 25, 0),
			new Vector3(0 + 0*240,-35, 0),
			new Vector3(0 + 0*240,-95, 0),
			new Vector3(0 + 1*240, 85, 0),
			new Vector3(0 + 1*240, 25, 0),
			new Vector3(0 + 1*240,-35, 0),
			new Vector3(0 + 1*240,-95, 0),
			new Vector3(0 + 2*240, 85, 0),
			new Vector3(0 + 2*240, 25, 0),
			new Vector3(0 + 2*240,-35, 0),
		};
		m_ClickPos = Vector3.zero;
		m_DeltaX = 0f;
		m_Drag = false;
		m_DisableInput = false;
		m_DisableInputScrollPoint = false;
		m_DisableInputScrollPointDecide = false;
		m_DisableInputButtonColorPalette = false;
		m_TimingSelectPoint = false;
		m_TimingSelectPointDecide = false;
		m_TimingSelectParts = false;
		m_TimingSelectPointBack = false;
		// NULL keeps UpdateInput inert until InitDisp starts the first transition.
		m_Process = eProcess.NULL;
		m_NextProcess = eProcess.NULL;
		// One flag per eProcess value.
		m_CancelProcessFlag = new bool[(int)eProcess.MAX];
		m_InitProcess = false;
		m_ProcessTimer = 0.0f;
		m_ProcessPlayAnimeStart = true;
		m_ProcessPlayAnimeEnd = true;
		m_ProcessClearDraw = true;
		m_PrevProcess = eProcess.NULL;
		m_Scroll = new float[(int)eSwipe.MAX];
		m_Connect = new ConnectData();

		//! @brief メニュー指定種別初期化.
		m_Gui = new GameObject("GUI");
		// Parenting both groups under this component means deactivating this object in
		// SetActiveObject also hides them.
		m_Gui.transform.parent = this.transform;
		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = this.transform;

		//! @brief	パラメータ初期化.
		InitParam();

		//! @brief	スプライト.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
		// Sprite i is built from layout i, which is why eSprite and the start of eLayout share one
		// order.
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];

		for(int i = 0; i < (int)eSprite.MAX; i++)
		{
			int id = i;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[id], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
		}
		// The title bar also serves as the look/parameter tab, and it is drawn on the FONT layer
		// instead of FRONT.
		m_Sprite[(int)eSprite.TITLE_BAR].SetLayer(GameSpriteMan.eLayer.FONT);

		// 着せ替えが有効ではないならタイトルバーの表示を非表示に
		if(!(MonoSingleton<UserData>.instance.IsDressup))
		{
			// UpdateSelectPoint and UpdateSelectParts hit-test the tab only when IsDressup is
			// true, so without dress-up the hidden tab also never reacts.
			m_Sprite[(int)eSprite.TITLE_BAR].SetVisible(false);
		}

		//! @brief	ボタン.
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout);

		// Extra sprite count per button; each button takes that count plus one entries.
		// CHANGE_EQUIP_TO_LOOK and SET_COLOR_PALETTE have 2 and all others have 1, so button 0
		// uses entries 0 to 2 and button i from 1 to 33 starts at 3 + 2*(i-1). SORT_HAVE (16)
		// therefore starts at 33. The array must hold exactly eButton.MAX values.
		int[] layoutLengthTable = new int[(int)eButton.MAX]
		{
			2,1,1,1,1,1,1,1,1,1,1, 1,1,1,1,1,1,1,1,1,1, 1,1,1,1,1, 1,1,1,1, 1,1,1,2,1,1
		};

		int layout = 0;
		m_Button = new GameButton[(int)eButton.MAX];

		for(int i = 0; i < (int)eButton.MAX; i++)
		{
			// Create receives the whole layout array plus the run length and start index, so
			// layout must advance in step with the loop.
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, layoutLengthTable[i]+1, layout, m_Btn.transform);

			if(	i == (int)eButton.SELECT_POINT_L ||
				i == (int)eButton.SELECT_POINT_R ||
				i == (int)eButton.SELECT_PARTS_L ||
				i == (int)eButton.SELECT_PARTS_R ||
				i == (int)eButton.SELECT_PARTS_TOP ||
				i == (int)eButton.SELECT_PARTS_END
			)
			{
				// These six arrow-type buttons get an input size adjustment of 6 by 18.
				m_Button[i].SetInputAdjustSize(6, 18);
			}

			m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			
			// ボタンサイズ.
			if(i == (int)eButton.SELECT_A_01)	//!< パーツ選択上下ボタン・ * MAX2 * [OFF, ON]
			{
				// Each button group shares one rect, so the first button of the group supplies the
				// size for all. m_ButtonPos, the first area button's layout position, later
				// centres the main window clip.
				m_ButtonSize[(int)eButtonSize.PARTS_OFF] = new Vector2(m_BtnSpriteInit[layout].m_Rect.width, m_BtnSpriteInit[layout].m_Rect.height);
				m_ButtonSize[(int)eButtonSize.PARTS_ON]  = new Vector2(m_BtnSpriteInit[layout].m_Rect.width, m_BtnSpriteInit[layout].m_Rect.height);
				m_ButtonPos = new Vector2(m_BtnSpriteInit[layout].m_Rect.x, m_BtnSpriteInit[layout].m_Rect.y);
			}
			if(i == (int)eButton.SELECT_B_01_01)	//!< 箇所詳細パーツ選択上下ボタン * MAX3 * [OFF, ON]
			{
				m_ButtonSize[(int)eButtonSize.DECIDE_PARTS_OFF] = new Vector2(m_BtnSpriteInit[layout].m_Rect.width, m_BtnSpriteInit[layout].m_Rect.height);
				m_ButtonSize[(int)eButtonSize.DECIDE_PARTS_ON]  = new Vector2(m_BtnSpriteInit[layout].m_Rect.width, m_BtnSpriteInit[layout].m_Rect.height);
			}

			// ソート所持ボタンレイアウト.
			if(i == (int)eButton.SORT_HAVE)
			{
				// Recorded so SetDispButtonSortHaveParts can switch between this entry and the
				// next one for the off and on faces.
				m_SortHavePartsButtonLayout = layout;
			}

			// Moves past this button's run of layoutLengthTable[i]+1 entries.
			layout += layoutLengthTable[i]+1;
		}

		//! @brief	ボタントグル切換.
		// 箇所ボタン.
		for(int i = (int)eButton.SELECT_A_01; i <= (int)eButton.SELECT_A_06; i++)
		{
			// Area and decide buttons move to the WINDOW_1 layer, the arrow and jump buttons to
			// WINDOW_3, and the yes/no buttons to WINDOW_4.
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_1);
		}
		// 選択部位.
		for(int i = (int)eButton.SELECT_B_01_01; i <= (int)eButton.SELECT_B_03_BACK; i++)
		{
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_1);
		}
		//! @brief	パーツ選択ボタン.
		for(int i = (int)eButton.SELECT_PARTS_L; i <= (int)eButton.SELECT_PARTS_END; i++)
		{
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_3);
		}
		// 別装備で反映確認ボタン.
		for(int i = (int)eButton.CHANGE_EQUIP_TO_LOOK_NO; i <= (int)eButton.CHANGE_EQUIP_TO_LOOK_YES; i++)
		{
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
		}
		// ラジアルボタン.
		for(int i = (int)eButton.SELECT_A_01; i <= (int)eButton.SELECT_A_06; i++)
		{
			// Area, decide and sort buttons have toggle reaction switched off.
			// SetDispButtonPartsDecide, SetDispButtonPointToggle and SetDispButtonSortHaveParts
			// set their on/off look from code.
			m_Button[i].SetToggleReactionOff(true);	// 反応しなくする.
		}
		for(int i = (int)eButton.SELECT_B_01_01; i <= (int)eButton.SELECT_B_03_BACK; i++)
		{
			m_Button[i].SetToggleReactionOff(true);	// 反応しなくする.
		}
		for(int i = (int)eButton.SORT_HAVE; i <= (int)eButton.SORT_HAVE; i++)
		{
			m_Button[i].SetToggleReactionOff(true);	// 反応しなくする.
		}

		// 非表示にする.
		m_Button[(int)eButton.SELECT_POINT_L].SetVisible(false);
		// The area arrows start hidden. SetDispSelectPoint activates their game objects again.
		m_Button[(int)eButton.SELECT_POINT_R].SetVisible(false);

		//! @brief	テキスト.
		m_Text = new GameFont[(int)eText.MAX];

		// Screen position and depth for each eText entry. The MESSAGE and CONFIRM texts are
		// reparented into their windows at the end of Init and repositioned when shown.
		Vector3[] textPosition = new Vector3[(int)eText.MAX]
		{
			new Vector3(574, 536, 17),
			new Vector3(480, 300, 7),	//!< 専用メッセージ.
			new Vector3(480, 300, 4),	//!<・別装備で反映確認用.
		};

		float[] textSize = new float[(int)eText.MAX]
		{
			0.55f,
			0.55f,
			0.55f,
		};

		float[] textLineSpacing = new float[(int)eText.MAX]
		{
			0.6f,
			0.7f,
			0.7f,
		};

		for(int i = 0; i < (int)eText.MAX; i++)
		{
			Vector2 pos = new Vector2(textPosition[i].x, textPosition[i].y);
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, pos.x, pos.y
																	, string.Empty, null);
			m_Text[i].SetSize(textSize[i]);
			m_Text[i].SetVisible(true);
			m_Text[i].gameObject.layer = 21;
			m_Text[i].SetLineSpacing(textLineSpacing[i]);
			m_Text[i].transform.parent = m_Gui.transform;
			m_Text[i].transform.localScale = Vector3.one;
			MenuCommon.SetGameObjectPosZ(m_Text[i].transform, textPosition[i].z);
		}

		//! @brief	ナンバー.
		m_Number = new NumberBase[(int)eNumber.MAX];
		GameSpriteMan.SpriteInit[] numSpriteSetInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout);

		// 初期化パラメータ.
		NumberBase.InitParam[] numberParam = new NumberBase.InitParam[(int)eNumber.MAX]
		{
			new NumberBase.InitParam(m_PartsNum, 3, NumberBase.ePivot.RIGHT, false, false, false, 18, 18, false),// パーツの個数
		};

		for(int i = 0; i < (int)eNumber.MAX; i++)
		{
			// The number sprites take their base layout from NUMBER_PARTS_NUM onward in eLayout.
			int id = (int)eLayout.NUMBER_PARTS_NUM + i;

			m_Number[i] = NumberBase.Initialize(m_SpriteInit[id], m_Gui.transform, numSpriteSetInit, numberParam[i]);
			m_Number[i].SetLayer(21);
		}

		//! @brief	アイテムウィンドウ.
		Rect windowRect = new Rect(0.0f, 0.0f,
									(float)Screen.width,
									(float)Screen.height
									);

		// Item window placement. The same 325 by 220 pair is also the size of the final WINDOW_2
		// clip rect computed further down.
		Vector2 offset = new Vector2(325.0f, 220.0f);

		m_ItemWindow = new ItemWindowBase[(int)eWindow.MAX];

		GameSpriteMan.SpriteInit[] 	itemWinSpriteSetInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ItemWindowSpriteLayout);
		GameSpriteMan.SpriteInit[] 	iconNewSpriteSetInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewSpriteLayout);
		GameSpriteMan.SpriteInit[] 	iconSaleSpriteSetInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSaleSpriteLayout);
		GameSpriteMan.SpriteInit[] 	iconNewReleaseSpriteSetInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewReleaseSpriteLayout);
		GameSpriteMan.SpriteInit[]	iconNewAppearSpriteSetInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewAppearSpriteLayout);
		GameSpriteMan.SpriteInit[]	iconSpecialPartsSpriteSetInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpecialPartsSpriteLayout);

		// 初期化パラメータ.
		int itemWinNo = 0;
		int iconId = (int)eLayout.ITEM_WINDOW_SELECT_PARTS;
		// Element size is the part icon sprite plus 12 pixels of height.
		Vector2 itemWinSize = new Vector2(m_SpriteInit[iconId].m_Rect.width, m_SpriteInit[iconId].m_Rect.height + 12.0f);
		ItemWindowBase.InitParam itemWinParam = new ItemWindowBase.InitParam(
																			false,
																			ItemWindowBase.eScroll.HORIZON,
																			offset.x,
																			offset.y,
																			itemWinSize.x,
																			itemWinSize.y,
																			2,
																			GameSpriteMan.eLayer.WINDOW_2
																	);
		// Built for slot 0 and unit 0, because m_SelectPointDecideTotalIndex and m_SelectUnit are
		// still 0 here. SetDispSelectParts rebuilds the list when either value changes.
		int[] partsIDList = CreatePartsIDList();
		ItemWindowParts.CreateParam itemWinCreateParam = new ItemWindowParts.CreateParam(
																			m_SpriteInit[iconId],	// アイテムウィンドウのアイコンスプライト
																			m_SpriteInit[(int)eLayout.PLATE_DISABLE_PARTS],	// アイテムウィンドウの使用中プレート
																			itemWinSpriteSetInit,
																			iconNewSpriteSetInit,
																			iconSaleSpriteSetInit,
																			iconNewReleaseSpriteSetInit,
																			iconNewAppearSpriteSetInit,
																			iconSpecialPartsSpriteSetInit,
																			m_Gui.transform,
																			null,
																			itemWinParam,
																			partsIDList,
																			partsIDList.Length,
																			false
																			);
		m_ItemWindow[itemWinNo] = ItemWindowParts.Initialize(itemWinCreateParam);
		// カーソルの初期化.
		m_ItemWindow[itemWinNo].InitCursor(m_SpriteInit[(int)eLayout.PLATE_ON_SELECT_PARTS], m_SelectPartsList[m_SelectPointDecideTotalIndex], true);
		m_ItemWindow[itemWinNo].InitTouchCursor(m_SpriteInit[(int)eLayout.PLATE_TOUCH_SELECT_PARTS]);
		// タッチ無効.
		m_ItemWindow[itemWinNo].SetDisableInput(true);
		//! @brief	非表示にする.
		m_ItemWindow[itemWinNo].SetVisible(false);

		//! @brief	ロールオーバー.

		Vector2 rotElementSize = new Vector2(ROT_CALC_DISP_SIZE_H, ROT_CALC_DISP_SIZE_V);

		// パーツボタンサイズ.
		Vector2 rotIconSize = m_ButtonSize[(int)eButtonSize.PARTS_OFF];

		//! @brief	回転ウィンドウのサイズ.
		Vector2 rotDispSize = rotElementSize;
		Vector2 rotDispOffset = new Vector2(0.0f, 0.0f);

		// A 2-pixel gap between elements in both rotation calculators.
		Vector2 rotIconDistance = new Vector2(2.0f, 0.0f);

		// パーツ【上下ボタン】
		m_RotCalc = new RotationCalculator[(int)eRotCalc.MAX];
		for(int i = 0; i < (int)eRotCalc.MAX; i++)
		{
			m_RotCalc[i] = new RotationCalculator();
			m_RotCalc[i].InitParam(RotationCalculator.eDir.HORIZON, rotDispSize, rotDispOffset, rotIconDistance);
		}

		// Only BUTTON_PARTS is filled here, with five equal entries, one per area button. The
		// decide calculator is refilled for the current area each time the unit or parts screen is
		// built.
		int partsNum = 0;
		for(int i = (int)eButton.SELECT_A_01; i <= (int)eButton.SELECT_A_06; i++)
		{
			m_RotCalc[partsNum].AddList(rotIconSize, null);
		}

		//! @brief	決定ウィンドウ.
		GameObject winObj = GameObject.Instantiate(m_WindowConfirmBodyPrefab);
		// Only the buy dialog is reparented under this object. The message and set dialogs stay
		// where Instantiate puts them.
		m_WindowConfirmBody = winObj.GetComponent<WindowConfirmBody>();
		m_WindowConfirmBody.transform.parent = this.transform;
		m_WindowConfirmBody.Init(0, false);

		//! @brief	メッセージウィンドウ作成.
		// オープンアニメファイル名・クローズアニメファイル名（名前を指定すると主にDownloadLoadから読み込まれる.）
		AnimationClip animOpenClip01 = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip animCloseClip01 = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");

		GameObject winMsgObj = GameObject.Instantiate(m_WindowCommonPrefab);
		m_WindowMessage = winMsgObj.GetComponent<WindowCommon>();
		m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_3, false, animOpenClip01, animCloseClip01, 8);

		//! @brief	確認メッセージウィンドウ作成.
		// オープンアニメファイル名・クローズアニメファイル名（名前を指定すると主にDownloadLoadから読み込まれる.）
		AnimationClip animOpenClip02 = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip animCloseClip02 = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
	
		GameObject winConfirmObj = GameObject.Instantiate(m_WindowCommonPrefab);
		m_WindowConfirmMessage = winConfirmObj.GetComponent<WindowCommon>();
		m_WindowConfirmMessage.Init(GameSpriteMan.eLayer.WINDOW_3, false, animOpenClip02, animCloseClip02, 5);

		//! @brief	コンプセット確認ウィンドウ.
		GameObject winCompObj = GameObject.Instantiate(m_WindowConfirmCompSetPrefab);
		m_WindowConfirmCompSet = winCompObj.GetComponent<WindowConfirmCompSet>();
		m_WindowConfirmCompSet.Init(GameSpriteMan.eLayer.WINDOW_4, 0, false);

		//! @brief	パラメータ編集窓機能.
		GameObject winEditParamObj = GameObject.Instantiate(m_InterfaceEditParamPrefab);
		m_InterfaceEditParam = winEditParamObj.GetComponent<InterfaceEditParam>();
		m_InterfaceEditParam.transform.parent = this.transform;
		m_InterfaceEditParam.Init(GameSpriteMan.eLayer.FRONT, InterfaceEditParam.eStyle.ALL);

		//! @brief ユニットソートの取得.
		GameObject sortObj = GameObject.Find("UnitSortObject");
		// Find returns null for a missing object, so each of these scene objects must exist or
		// Init throws at the GetComponent call.
		m_UnitSort = sortObj.GetComponent<UnitSort>();

		// Canvasの取得
		GameObject canvasObj = GameObject.Find("Canvas");
		m_Canvas = canvasObj.GetComponent<Canvas>();
		m_CanvasScaler = canvasObj.GetComponent<UnityEngine.UI.CanvasScaler>();

		// ユニットアイコンの取得
		GameObject unitsObj = GameObject.Find("Canvas/Unit");
		int cnt = 0;
		// Fills m_UnitButton in child order. Canvas/Unit must have at most eUnit.MAX children, and
		// the loops over 11 icons later need all 11.
		foreach ( RectTransform child in unitsObj.transform )
		{
			m_UnitButton[cnt] = child;
			++cnt;
		}

		// ユニット送りボタンアイコンの取得
		canvasObj = GameObject.Find("Canvas/LeftArrow");
		// Index 0 is the left arrow and index 1 the right one.
		m_ArrowButton[0] = canvasObj.GetComponent<RectTransform>();
		canvasObj = GameObject.Find("Canvas/RightArrow");
		m_ArrowButton[1] = canvasObj.GetComponent<RectTransform>();

		//! ウィンドウカメラに依存する固定方式メニュー.

		// ダイアログの位置情報とサイズを取得して、ウィンドウカメラのRectを修正する.
		Vector2 dialogCenter = m_ItemWindow[(int)eWindow.SELECT_PARTS].GetCenterPos();
		// First pass: WINDOW_2 is set to a 375 by 288 area around the item window centre, so the
		// uGUI camera can copy that camera's state.
		Vector2 scrollAreaSize = new Vector2(375.0f, 288.0f);
		windowRect = new Rect(dialogCenter.x - scrollAreaSize.x * 0.5f, dialogCenter.y - scrollAreaSize.y * 0.5f,
							scrollAreaSize.x,
							scrollAreaSize.y
							);
		//---

		//! @brief ウィンドウカメラの調整.
		// メインカメラに描画するCanvasなので、サイズを調整する.
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(windowRect, GameCameraMan.eCamera.WINDOW_2);
		GameObject windowCameraObj = GameObject.Find("GlobalScriptMan/GameCamera/CameraWindow_2");
		Camera windowCameraScript = windowCameraObj.GetComponent<Camera>();

		// UIカメラをウィンドウカメラと調整する.
		windowCameraObj = GameObject.Find("uGUICamera");
		Camera menuUICameraScript = windowCameraObj.GetComponent<Camera>();
		// The uGUI camera takes whatever orthographic size and rect CameraWindow_2 holds after the
		// first SetWindowSizeEx call. The second call below changes only WINDOW_2.
		menuUICameraScript.orthographicSize = windowCameraScript.orthographicSize;
		menuUICameraScript.rect = windowCameraScript.rect;

		//※画面比率を比較してソフトウェアサーフェイスが横長にならないか比較する.
		float softSurfaceSize = 640.0f / 960.0f;
		float nowSize = (float)Screen.height / (float)Screen.width;
		if(softSurfaceSize < nowSize)
		{
			m_CanvasScaler.matchWidthOrHeight = 0.6f;
		}

		//---

		// アイテムウィンドウのサイズを取得.
		Vector2 unitCenter = m_ItemWindow[(int)eWindow.SELECT_PARTS].GetCenterPos();
		// Second pass: the WINDOW_2 clip becomes the 325 by 220 area around the item window
		// centre. That rect is also stored as the item window rect and the item-window swipe area.
		windowRect = new Rect(unitCenter.x - offset.x * 0.5f, unitCenter.y - offset.y * 0.5f,
							offset.x,
							offset.y
							);
		//---
		m_ClipRect[(int)eClip.WINDOW_CAMERA_2] = windowRect;
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(windowRect, GameCameraMan.eCamera.WINDOW_2);
		m_ItemWindowRect = windowRect;

		//! @brief メインウィンドウのサイズ（コールバックでのサイズを調整するが予め通知しておく.）.
		Rect mainWindowRect = new Rect(m_ButtonPos.x - rotElementSize.x, m_ButtonPos.y - rotElementSize.y,
								rotElementSize.x * 2,
								rotElementSize.y * 2
								);
		// The main clip spans twice the half-sizes around the first area button. For a button at
		// (480, 100) the rect covers x 290 to 670 and y 20 to 180.
		m_ClipRect[(int)eClip.WINDOW_CAMERA_1] = mainWindowRect;
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(mainWindowRect, GameCameraMan.eCamera.WINDOW_1);

		//!	@brief	入力スワイプ初期化.
		m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];	//!< 入力スワイプ.

		for(int i = 0; i < (int)eSwipe.MAX; i++)
		{
			m_InputSwipe[i] = new InputSwipe();
			// All three swipe areas get the same speed and damping values. Only their ranges and
			// enable areas differ.
			m_InputSwipe[i].SetSwipeParam(PARTS_SCROLL_SPEED, 0.78f, 0.88f, 0.03f);
		}

		// スワイプタイプ毎.
		float maxH2 = m_RotCalc[0].GetTotalSizeH() * -1;	//! 40 * 10
		float minH2 = 0;									//! 0

		// 選択パーツのスクロールエリア.
		float scrollLeftPosX = m_SpriteInit[(int)eLayout.WINDOW_BASE].m_Rect.x - m_SpriteInit[(int)eLayout.WINDOW_BASE].m_Rect.width * 0.5f;
		float scrollBottomPosY = 0;
		float scrollWidth = m_SpriteInit[(int)eLayout.WINDOW_BASE].m_Rect.width;
		float scrollHeight = m_ItemWindowRect.y - scrollBottomPosY;
		m_RotationScrollRect = new Rect(scrollLeftPosX, scrollBottomPosY,
										scrollWidth,
										scrollHeight
										);

		Rect enableArea = m_RotationScrollRect;
		// Area-button swipes accept input over the full 640 height, even though the stored
		// rotation rect stops at the item window.
		enableArea.height = 640.0f;
		m_InputSwipe[(int)eSwipe.ROTATION_PARTS].ResetScroll();
		// The area buttons wrap at both ends. The item window swipe is set to non-looping in
		// SetDispSelectParts.
		m_InputSwipe[(int)eSwipe.ROTATION_PARTS].SetScrollLoop(true, true);
		m_InputSwipe[(int)eSwipe.ROTATION_PARTS].SetEnableArea(enableArea);
		m_InputSwipe[(int)eSwipe.ROTATION_PARTS].Initialize(maxH2, minH2, m_Scroll[(int)eSwipe.ROTATION_PARTS], 0);

		int itemWinScene = (int)eSwipe.SCROLL_ITEM_WINDOW;
		// Only the enable area is set here. The range is set each time SetDispSelectParts runs.
		m_InputSwipe[itemWinScene].SetEnableArea(windowRect);

		//---
		// Transform 設定
		Transform messageWindowRoot = m_WindowMessage.GetRootTransform();

		// Reparenting under the window roots makes these texts and buttons move and hide with
		// their windows. The palette icons and cursor follow SELECT_COLOR_WINDOW, whose localScale
		// is reset to one before the palette opens.
		m_Text[(int)eText.MESSAGE].transform.parent = messageWindowRoot;
		Transform colorWindowTransform = m_Sprite[(int)eSprite.SELECT_COLOR_WINDOW].transform;
		//
		m_Sprite[(int)eSprite.SELECT_COLOR_ICON_01].transform.parent = colorWindowTransform;
		m_Sprite[(int)eSprite.SELECT_COLOR_ICON_02].transform.parent = colorWindowTransform;
		m_Sprite[(int)eSprite.SELECT_COLOR_ICON_03].transform.parent = colorWindowTransform;
		m_Sprite[(int)eSprite.SELECT_COLOR_ICON_04].transform.parent = colorWindowTransform;
		m_Sprite[(int)eSprite.SELECT_COLOR_ICON_05].transform.parent = colorWindowTransform;
		m_Sprite[(int)eSprite.SELECT_COLOR_ICON_06].transform.parent = colorWindowTransform;
		m_Sprite[(int)eSprite.SELECT_COLOR_CURSOR].transform.parent = colorWindowTransform;

		Transform confirmWindowRoot = m_WindowConfirmMessage.GetRootTransform();

		m_Button[(int)eButton.CHANGE_EQUIP_TO_LOOK_NO].transform.parent = confirmWindowRoot;
		m_Button[(int)eButton.CHANGE_EQUIP_TO_LOOK_YES].transform.parent = confirmWindowRoot;
		m_Text[(int)eText.CONFIRM_CHANGE_EQUIP_TO_LOOK].transform.parent = confirmWindowRoot; 
	}
	/// <summary>
	/// Awake and Update are empty. All setup and per-frame work come from the parent through Init,
	/// InitDisp and UpdateInput.
	/// </summary>
	private void Awake()
	{
	}
	private void Update()
	{
	}
	//! @brief	ディスプレイ初期化.
	public void InitDisp()
	{
		// Must run after Init and before the first UpdateInput, which does nothing while m_Process
		// is NULL. This call builds the area screen and parks the machine in WAIT_EFFECT.
		SetDrawWaitEffect(eProcess.SELECT_POINT, true);

		// 特殊パーツ非表示.
		SetDispSpecialParts(0, false);

		// 別装備で反映ボタン処理のためプロセス毎の初期化に追加.
		ClearDrawSelectParts();
		ClearDrawConfirmBuyParts();
		ClearDrawConfirmChangeEquipToLook();
		// Enables the copy-to-look button only when the look-side and parameter-side equipment
		// differ.
		SetDisableChangeEquipToLookButton();

		// 初期表示.
		m_InterfaceEditParam.ChangeDisp(m_PartsParam[(int)ePartsParam.STAMINA],
						m_PartsParam[(int)ePartsParam.GUTS],
						m_PartsParam[(int)ePartsParam.LASTING_NECK],
						m_PartsParam[(int)ePartsParam.LASTING_ARM],
						m_PartsParam[(int)ePartsParam.LASTING_WAIST],
						m_PartsParam[(int)ePartsParam.LASTING_LEG],
						m_PartsAddParam[(int)ePartsParam.STAMINA],
						m_PartsAddParam[(int)ePartsParam.GUTS],
						m_PartsAddParam[(int)ePartsParam.LASTING_NECK],
						m_PartsAddParam[(int)ePartsParam.LASTING_ARM],
						m_PartsAddParam[(int)ePartsParam.LASTING_WAIST],
						m_PartsAddParam[(int)ePartsParam.LASTING_LEG],
						m_PartsParamAttack,
						m_PartsParamDefense,
						m_ComboID
						);

		//! @brief 判定用に着せ替えタブが選択されているか.
		if(MonoSingleton<UserData>.instance.IsDressup)
		{
			// タブの装備モードに合わせる.

			// タブのテクスチャ番号.
			int[] editTabParamID = new int[]
			{
				0,
				4,
			};
			// タブ用テクスチャ置換.
			ChangeEditTabTexture(editTabParamID[MonoSingleton<UserData>.instance.EditPartsSelectMode]);

			// 見た目モードならば.
			if(MonoSingleton<UserData>.instance.EditPartsSelectMode == 0)
			{
				// 見た目モード.
				m_ChangeLookPartsFlag = true;
				// Ids 0 and 4 are the end frames of UpdateEditTabAnimation for look and parameter
				// mode. The tab therefore starts where an animation into the current mode would
				// stop.
				m_ChangeParamPartsFlag = false;

				m_InterfaceEditParam.SetVisible(false);
				m_Sprite[(int)eSprite.WINDOW_BG_LOOK_MODE].SetVisible(true);
			}
			else
			{
				// パラメータ編集モード.
				m_ChangeLookPartsFlag = false;
				m_ChangeParamPartsFlag = true;

				m_Sprite[(int)eSprite.WINDOW_BG_LOOK_MODE].SetVisible(false);
			}
		}
		else	// テストプレイならタブ機能を無効化する.
		{
			// Any id outside 0 to 4 selects the fallback texture. Without dress-up both mode flags
			// are true, so a pick updates looks and parameters together.
			ChangeEditTabTexture(-1);
			m_ChangeLookPartsFlag = true;
			m_ChangeParamPartsFlag = true;

			m_Sprite[(int)eSprite.WINDOW_BG_LOOK_MODE].SetVisible(false);

			// タブを配置しない場合は、ボタンは非表示にする.
			m_Button[(int)eButton.CHANGE_EQUIP_TO_LOOK].SetDisable(true);
			m_Button[(int)eButton.CHANGE_EQUIP_TO_LOOK].gameObject.SetActive(false);
		}
	}

	//! @brief	入力の更新.
	public bool UpdateInput(bool enable = true)
	{
		// Returns false without consuming input until InitDisp has started a transition.
		if(m_Process == eProcess.NULL)
		{
			return false;
		}

		// Per-frame fields are reset first, so any condition the parent reads was produced in this
		// frame.
		m_Connect.Clear();

		m_TimingSelectPoint = false;
		m_TimingSelectPointDecide = false;
		m_TimingSelectParts = false;
		m_TimingSelectPointBack = false;

		// The return value compares this enable flag with m_InputEnable after the handlers. True
		// means input was offered and a control here used it, such as a pressed button. False
		// means input was not offered or was left unused.
		enable &=  (m_DisableInput ? false : true);
		m_InputEnable = enable;

		//! @brief	別装備で反映処理.
		if(m_RequestChangeBeforeParts)
		{
			// 別装備で反映処理は.
			m_Connect.m_Condition = eCondition.SELECT_PARTS;
			// Set when the buy dialog closes without a purchase handover. On this later frame the
			// saved part and color go out as a preview request, and input is used up for the
			// frame.
			m_Connect.m_PartsId = m_BeforeParts;
			m_Connect.m_PartsColor = m_BeforeColor;
			m_Connect.m_UpdateParam = false;
			if(!(m_ChangeLookPartsFlag))
			{
				// Parameter-only mode asks for a parameter-side change without a model change.
				m_Connect.m_Condition = eCondition.SELECT_PARTS_ONLY;
			}

			// パッケージのパーツIDが０になってしまっていたら、肌の情報で再設定してあげる.
			if(	m_SelectPointDecideTotalIndex == (int)eTotalDecideParts.PACKAGE_SET &&
				m_Connect.m_PartsId == 0
			)
			{
				// 編集モードの判定.
				m_Connect.m_PartsId = (MonoSingleton<UserData>.instance.EditPartsSelectMode == 1 ? m_SelectPartsParamList[(int)eTotalDecideParts.SKIN_COLOR] : m_SelectPartsList[(int)eTotalDecideParts.SKIN_COLOR]);
				// In the package slot, a stored ID of 0 is replaced with the skin slot of the
				// active list. In parameter mode the color becomes 0; otherwise it is the user's
				// current skin color.
				m_Connect.m_PartsColor = (MonoSingleton<UserData>.instance.EditPartsSelectMode == 1 ? 0 : MonoSingleton<UserData>.instance.GetEditPartsIdColor(BattleConst.eEditPartsType.SKIN));
			}

			m_InputEnable = false;
			m_RequestChangeBeforeParts = false;
		}

		switch (m_Process)
		{
		// Exactly one handler runs per frame. Any handler may call SetDrawWaitEffect, which moves
		// m_Process to WAIT_EFFECT for the next frame.
		case eProcess.WAIT_EFFECT:		UpdateWaitEffect();					break;
		case eProcess.SELECT_POINT:		UpdateSelectPoint();				break;
		case eProcess.SELECT_UNIT:		UpdateSelectUnit();					break;
		case eProcess.SELECT_PARTS:		UpdateSelectParts();				break;
		case eProcess.CONFIRM_BUY_PARTS:	UpdateConfirmBuyParts();			break;
		case eProcess.CONFIRM_CHANGE_EQUIP_TO_LOOK:	UpdateConfirmChangeEquipToLook();	break;
		case eProcess.CONFIRM_COMP_SET:	UpdateConfirmCompSet();				break;
		}

		// The tab animation and the message window advance every frame, whatever the state.
		UpdateEditTabAnimation();

		// メッセージ更新処理.
		UpdateMessage();

		// Publishes the final state after the handlers, so the parent sees this frame's process
		// and selection.
		m_Connect.Set(m_InputEnable, m_Process, m_SelectPoint, m_SelectPointDecide);

		return (enable && !m_InputEnable);
	}

	//! @brief	コネクト情報を取得.
	public ConnectData GetConnectData()
	{
		return m_Connect;
	}

	//! @brief	終了.
	public void Finish()
	{
		// Restores both window cameras to the full 960 by 640 area. SetActiveObject(true) applies
		// the saved clips again.
		Rect windowRect = new Rect(0.0f, 0.0f, 960, 640);
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(windowRect, GameCameraMan.eCamera.WINDOW_1);
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(windowRect, GameCameraMan.eCamera.WINDOW_2);
	}

	//! @brief	カスタマイズメニューの表示処理.
	public void SetActiveObject(bool active)
	{
		// On activation both saved clip rects are applied again, because Finish resets the cameras
		// to full screen.
		this.gameObject.SetActive(active);
		//
		if(active)
		{
			// 3Dメニューになるので、双方のカメラを前面に配置する.
			SetWindowCameraRect(true, true);
		}
	}

	//! @brief	ウィンドウカメラのRECTを設定.
	public void SetWindowCameraRect(bool window1, bool window2)
	{
		if(window1)
		{
			MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(m_ClipRect[(int)eClip.WINDOW_CAMERA_1], GameCameraMan.eCamera.WINDOW_1);
		}
		if(window2)
		{
			MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(m_ClipRect[(int)eClip.WINDOW_CAMERA_2], GameCameraMan.eCamera.WINDOW_2);
		}
	}

	//! @brief 決定ウィンドウの無効化.
	public void SetDisableInputConfirmWindow(bool disable)
	{
		m_WindowConfirmBody.SetDisableInputBuyButton(disable);
	}
	
	//! @brief 決定ウィンドウが開いているか.
	public bool IsOpenConfirmWindow()
	{
		return m_WindowConfirmBody.IsOpen();
	}

	//! @brief	入力の無効化.
	public void SetDisableInput(bool disable)
	{
		// Also blocks selection in the item window. UpdateInput folds m_DisableInput into its
		// enable flag on every call.
		m_DisableInput = disable;

		int itemWinNo = 0;
		m_ItemWindow[itemWinNo].SetDisableSelect2(disable);
	}

	//! @brief 回転カーソルの無効化.
	public void SetDisableInputScrollPoint(bool disable)
	{
		// While true, UpdatePartsButton skips swipe input but still places the area buttons from
		// the last scroll value.
		m_DisableInputScrollPoint = disable;
	}

	//! @brief 回転カーソルの無効化.
	public void SetDisableInputScrollPointDecide(bool disable)
	{
		// While true, UpdateDecidePartsButton skips swipe input but still places the detailed-slot
		// buttons from the last scroll value.
		m_DisableInputScrollPointDecide = disable;
	}

	//! @brief	アイテムウィンドウの無効化.
	public void SetDisableInputItemWindow(bool disable)
	{
		int itemWinNo = 0;
		// Blocks the item window the same way SetDisableInput does, but leaves m_DisableInput
		// unchanged.
		m_ItemWindow[itemWinNo].SetDisableSelect2(disable);
	}

	//! @brief	エリア外ボタンの無効化.
	public void SetDisableInputAreaOverButton(bool disable)
	{
		// Only the copy-to-look and palette button handlers check this flag.
		m_DisableInputAreaOverButton = disable;
	}

	//! @brief 再描画.
	public void ChangeDisp()
	{
		int itemWinNo = 0;
		// Reload is called on the single item window. The ID list is not rebuilt here, unlike in
		// SetDispSelectParts.
		m_ItemWindow[itemWinNo].Reload();
	}

	//! @brief	編集パーツIDの設定（決定ボタンの際に呼んで保存する必要がある.）.
	public void SetSelectPartsID(eTotalDecideParts decidePoint, int partsID)
	{
		// 配列範囲外であればセーブから除外.
		if(	decidePoint <= eTotalDecideParts.NULL ||
			eTotalDecideParts.MAX <= decidePoint
		)
		{
			// A slot outside 0 to 14 is logged and ignored, so nothing is written to user data or
			// the lists.
			Debug.LogWarning("Warning disable select : point[" + decidePoint + "] parts[" + partsID + "]"); 
			return;
		}

		// User data stores icons per category, so the slot is mapped first. For example, slot 11
		// (LOWER_SHOES) gives FOOT.
		BattleConst.eEditPartsCategory category = TOTAL_POINT_TO_CATEGORY_TABLE[(int)decidePoint];

		// 着せ替えが有効かどうか判定.
		if(MonoSingleton<UserData>.instance.IsDressup)
		{
			// 編集モードの判定.
			if(MonoSingleton<UserData>.instance.EditPartsSelectMode == 0)
			{
				// 見た目モードならば.
				MonoSingleton<UserData>.instance.SetEditPartsIconId(category, partsID);	// ここで初めてアイコンも変える.

				//! @brief セット.
				m_SelectPartsList[(int)decidePoint] = partsID;
			}
			else
			{
				// パラメータ編集モードならば.
				MonoSingleton<UserData>.instance.SetEditPartsParamIconId(category, partsID);	// ここで初めてアイコンも変える.

				//! @brief セット.
				m_SelectPartsParamList[(int)decidePoint] = partsID;
			}
		}
		else
		{
			// 着せ替えが無効ならば.
			MonoSingleton<UserData>.instance.SetEditPartsIconId(category, partsID);	// ここで初めてアイコンも変える.
			// Without dress-up both sides always hold the same part, so both user-data entries and
			// both lists are written.
			MonoSingleton<UserData>.instance.SetEditPartsParamIconId(category, partsID);	// ここで初めてアイコンも変える.

			//! @brief セット.
			m_SelectPartsList[(int)decidePoint] = partsID;
			m_SelectPartsParamList[(int)decidePoint] = partsID;
		}
	}

	//! @brief	現在の箇所ポイント選択ボタンを取得.
	public int GetSelectPoint() { return m_SelectPoint; }
	//! @brief	現在の箇所詳細ポイント選択ボタンを取得.
	public int GetSelectPointDecide() { return m_SelectPointDecide; }
	//! @brief	現在の箇所詳細ポイント選択ボタンを取得.
	public int GetSelectPointDecideTotal() { return m_SelectPointDecideTotalIndex; }

	//! @brief	箇所ポイント選択ボタン操作完了.
	public bool IsTimingSelectPoint() { return m_TimingSelectPoint; }
	//! @brief	箇所詳細ポイント選択ボタン操作完了.
	public bool IsTimingSelectPointDecide() { return m_TimingSelectPointDecide; }
	//! @brief	編集パーツID選択ボタン操作完了.
	public bool IsTimingSelectParts() { return m_TimingSelectParts; }
	//! @brief	戻るボタン操作完了.
	public bool IsTimingSelectPointBack() { return m_TimingSelectPointBack; }

	//! @brief	箇所選択ボタンの無効化.
	public void SetDisableInputButtonPoint(bool disable, int point)
	{
		// The area index becomes a button by offset. For example, point 3 gives SELECT_A_01 + 3 =
		// SELECT_A_04.
		int start = (int)eButton.SELECT_A_01;
		int center = start + point;

		m_Button[center].SetDisable(disable);
		
		GameSpriteMan.eMaterial nextMaterial = disable ? GameSpriteMan.eMaterial.GRAY : GameSpriteMan.eMaterial.NORMAL;
		// Gray material on the inactive sprite marks the disabled state; NORMAL restores it.
		m_Button[center].GetInActiveSprite().SetMaterial(nextMaterial);
	}

	//! @brief	箇所詳細ポイント選択ボタンの無効化.
	public void SetDisableInputButtonPointDecide(bool disable, int point, int decide)
	{
		// The button is the first button of the area's row plus decide. For example, point 1 and
		// decide 2 give SELECT_B_02_01 + 2 = SELECT_B_02_03. point must lie in 0 to 4 to stay
		// inside the table.
		int buttonBase = PARTS_DECIDE_TABLE[point, 0];
		int buttonNo = buttonBase + decide;

		m_Button[buttonNo].SetDisable(disable);
		
		GameSpriteMan.eMaterial nextMaterial = disable ? GameSpriteMan.eMaterial.GRAY : GameSpriteMan.eMaterial.NORMAL;
		m_Button[buttonNo].GetInActiveSprite().SetMaterial(nextMaterial);
	}
	
	//! @brief	編集ボタンの無効化.
	public void SetDisableInputButtonColorPalette(bool disable)
	{
		// カラーパレットは無効化する前に、ボタンＯＦＦ処理を全ＯＦＦにしておく.
		m_DisableInputButtonColorPalette = disable;
		// Enabling does not force the button on. It stays disabled unless the previewed part
		// m_TempSelectItem exists and has ColorFlag, and IDs below 1 count as no part.
		if(disable)
		{
			m_Button[(int)eButton.SET_COLOR_PALETTE].SetDisable(true);
		}
		else
		{
			EditPartsData selectData = (m_TempSelectItem >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(m_TempSelectItem) : null;

			disable = (selectData != null) ? (selectData.ColorFlag ? false : true) : true;
			m_Button[(int)eButton.SET_COLOR_PALETTE].SetDisable(disable);
		}
	}

	//! @brief	編集ボタンの無効化（所持チェックボタン）.
	public void SetDisableInputButtonSortHave(bool disable)
	{
		// 所持チェックは、無効化する.
		m_Button[(int)eButton.SORT_HAVE].SetDisable(disable);
		
		GameSpriteMan.eMaterial nextMaterial = disable ? GameSpriteMan.eMaterial.GRAY : GameSpriteMan.eMaterial.NORMAL;
		m_Button[(int)eButton.SORT_HAVE].GetInActiveSprite().SetMaterial(nextMaterial);
	}
	
	//! @brief	ディスプレイ購入関連の開始.
	public void StartDispConfirmBuy(int point, int pointDecide, int partsID)
	{
		// Outside entry point to the buy dialog. It sets area, decide, preview and dialog state
		// directly and ends in CONFIRM_BUY_PARTS without WAIT_EFFECT, so no screens are marked for
		// clearing.
		m_SelectPoint = point;
		m_SelectPointDecide = pointDecide;

		m_Connect.m_PointID = point;
		m_Connect.m_PointDecideID = pointDecide;

		m_TempSelectItem = partsID;
		// The disable state comes from the item window's own record for that part.
		m_TempItemDisable = m_ItemWindow[(int)eWindow.SELECT_PARTS].IsElementDisable(partsID);
		SetDispButtonPointToggle(true);
		SetDispButtonPartsDecide(eProcess.SELECT_PARTS);

		SetDispSelectParts(true);

		// 試着.
		SetTryWear(partsID);

		//! @brief パラメータ編集モードならば.
		if(m_ChangeParamPartsFlag)
		{
			// The diff is the candidate's values with special handling minus the slot's equipped
			// parameter-side part. For example, stamina 5 against 3 shows +2.
			int arraySelectPartsTotalIndex = GetSelectDecidePartsTotalIndex();

			// 変更前のパーツ・ステータスをセットする.
			int[] beforePartsParam = GetPartsParam(m_SelectPartsParamList[arraySelectPartsTotalIndex], false);
			// 変更後のパーツ・ステータスを取得する.
			int[] afterPartsParam = GetPartsParam(partsID, true);
			// 前回の値からの差分計算.
			for(int i = 0; i < 6; i++)
			{
				m_PartsAddParam[i] = afterPartsParam[i] - beforePartsParam[i];
			}

			// 特殊パーツ表示をする.
			SetDispSpecialParts(partsID);

			// ステータス表示まで反映.
			m_InterfaceEditParam.ChangeDisp(m_PartsParam[(int)ePartsParam.STAMINA],
								m_PartsParam[(int)ePartsParam.GUTS],
								m_PartsParam[(int)ePartsParam.LASTING_NECK],
								m_PartsParam[(int)ePartsParam.LASTING_ARM],
								m_PartsParam[(int)ePartsParam.LASTING_WAIST],
								m_PartsParam[(int)ePartsParam.LASTING_LEG],
								m_PartsAddParam[(int)ePartsParam.STAMINA],
								m_PartsAddParam[(int)ePartsParam.GUTS],
								m_PartsAddParam[(int)ePartsParam.LASTING_NECK],
								m_PartsAddParam[(int)ePartsParam.LASTING_ARM],
								m_PartsAddParam[(int)ePartsParam.LASTING_WAIST],
								m_PartsAddParam[(int)ePartsParam.LASTING_LEG],
								m_PartsParamAttack,
								m_PartsParamDefense,
								m_ComboID
								);
		}

		// 編集モードと連動させる.
		bool hasEditTab = m_ChangeParamPartsFlag ? true : false;
		// The fourth argument is false here, while the WAIT_EFFECT path through
		// SetDispConfirmBuyParts passes true. hasEditTab follows parameter mode.
		m_WindowConfirmBody.Open(m_TempSelectItem, m_TempItemDisable, hasEditTab, false);

		m_Process = eProcess.CONFIRM_BUY_PARTS;
	}

	//! @brief	別装備で反映ボタンの無効化.
	public void SetDisableChangeEquipToLookButton(bool force = false)
	{
		// The button is enabled when any of the 17 part types differs between look-side and
		// parameter-side equipment. force disables it unconditionally, for example while the buy
		// dialog is open.
		bool flag = false;

		if(force)
		{
			// 強制無効化.
			m_Button[(int)eButton.CHANGE_EQUIP_TO_LOOK].SetDisable(true);
			return;
		}

		// 装着中のパーツの判定.
		for(int i = 0; i < 17; i++)
		{
			int partsID = MonoSingleton<UserData>.instance.GetEditPartsId((BattleConst.eEditPartsType)i);

			// パラメータの装着中パーツ.
			int paramPartsID = MonoSingleton<UserData>.instance.GetEditPartsParamId((BattleConst.eEditPartsType)i);

			//! @brief 未装着ならばデフォルトパーツとして扱う.
			if(i == 5)
			{
				// For types 5 and 10 an unset ID of 0 counts as 243 and 506 on both sides. An
				// empty slot on one side therefore matches that ID on the other.
				partsID = (partsID == 0) ? 243 : partsID;
				paramPartsID = (paramPartsID == 0) ? 243 : paramPartsID;
			}
			else if(i == 10)
			{
				partsID = (partsID == 0) ? 506 : partsID;
				paramPartsID = (paramPartsID == 0) ? 506 : paramPartsID;
			}
			
			// 見た目モードの装着中パーツIDと編集モードの装着中パーツIDの判定.
			if(partsID != paramPartsID)
			{
				flag = true;
			}
		}

		if(flag)
		{
			// 見た目モードの装着中パーツIDと編集モードの装着中パーツIDが異なっていれば、有効.
			m_Button[(int)eButton.CHANGE_EQUIP_TO_LOOK].SetDisable(false);
		}
		else
		{
			// 見た目モードの装着中パーツIDと編集モードの装着中パーツが同じならば、無効.
			m_Button[(int)eButton.CHANGE_EQUIP_TO_LOOK].SetDisable(true);
		}
	}

	//! @brief	別装備でパラメータ編集が反映する.
	public void SetChangeEquipToLook(string paramPartsText)
	{
		// 編集用ＩＤの装着し直し.
		MonoSingleton<UserData>.instance.SetEditPartsId(paramPartsText);

		// アイコンもパラメータが編集しているところに合わせる.
		for(int i = 0; i < 16; i++)
		{
			// Copies each of the first 16 categories' parameter-side icon to the look side, then
			// mirrors the slot lists, so both sides match afterwards.
			int paramIconID = MonoSingleton<UserData>.instance.GetEditPartsParamIconId((BattleConst.eEditPartsCategory)i);

			// 装着.
			MonoSingleton<UserData>.instance.SetEditPartsIconId((BattleConst.eEditPartsCategory)i, (int)paramIconID);
			//---
		}
		//---

		//! @brief アイコンを開始時にパラメータサイド編集しているものに合わせる.
		for(int i = 0; i < PARTS_ITEM_MAX; i++)
		{
			m_SelectPartsList[i] = m_SelectPartsParamList[i];
		}

		//! @brief	カーソルを合わせる.
		if(m_Process == eProcess.SELECT_PARTS || m_NextProcess == eProcess.SELECT_PARTS)
		{
			// If the parts list is showing or about to show, the cursor moves to the now-shared
			// part of the current slot.
			int partsID = 0;
			if(MonoSingleton<UserData>.instance.IsDressup)
			{
				// 編集モードの判定.
				if(MonoSingleton<UserData>.instance.EditPartsSelectMode == 0)
				{
					// 見た目モードならば.
					partsID = m_SelectPartsList[m_SelectPointDecideTotalIndex];
				}
				else
				{
					// パラメータ編集モードならば.
					partsID = m_SelectPartsParamList[m_SelectPointDecideTotalIndex];
				}
			}
			else
			{
				// 着せ替えが無効ならば.
				partsID = m_SelectPartsList[m_SelectPointDecideTotalIndex];
			}
			
			m_ItemWindow[(int)eWindow.SELECT_PARTS].SetCursor(partsID);
		}
	}


//! @brief	プロセス.

	//! @brief	プロセス更新・ウェイトエフェクト.
	private void UpdateWaitEffect()
	{
		// Completes a transition requested through SetDrawWaitEffect. Every threshold is 0, so the
		// first call after the request always ends it and a state change takes one frame.
		bool isEnd = false;

		// 開始.
		if(!m_InitProcess)
		{
			m_InitProcess = true;
		}

		// 時間計測.
		m_ProcessTimer += Time.deltaTime;

		// 終了判定.
		switch(m_NextProcess)
		{
		case eProcess.SELECT_POINT:
			isEnd = (m_ProcessTimer >= 0.0f) ? true : false;
			break;
		case eProcess.SELECT_UNIT:
			isEnd = (m_ProcessTimer >= 0.0f) ? true : false;
			break;
		case eProcess.SELECT_PARTS:
			isEnd = (m_ProcessTimer >= 0.0f) ? true : false;
			break;
		case eProcess.CONFIRM_BUY_PARTS:
			isEnd = (m_ProcessTimer >= 0.0f) ? true : false;
			break;
		case eProcess.CONFIRM_CHANGE_EQUIP_TO_LOOK:
			isEnd = (m_ProcessTimer >= 0.0f) ? true : false;
			break;
		case eProcess.CONFIRM_COMP_SET:
			isEnd = (m_ProcessTimer >= 0.0f) ? true : false;
			break;
		}

		// クローズ
		if(isEnd)
		{
			// 描画処理をクリア.
			if(m_ProcessClearDraw)
			{
				// With m_ProcessClearDraw true, each state marked in m_CancelProcessFlag has its
				// screen cleared. The WAIT_EFFECT flag has no case and is ignored.
				for(int i = 0; i < (int)eProcess.MAX; i++)
				{
					if(m_CancelProcessFlag[i])
					{
						switch((eProcess)i)
						{
						case eProcess.SELECT_POINT:			ClearDrawSelectPoint();				break;
						case eProcess.SELECT_UNIT:			ClearDrawSelectUnit();				break;
						case eProcess.SELECT_PARTS:			ClearDrawSelectParts();				break;
						case eProcess.CONFIRM_BUY_PARTS:		ClearDrawConfirmBuyParts();			break;
						case eProcess.CONFIRM_CHANGE_EQUIP_TO_LOOK: ClearDrawConfirmChangeEquipToLook();	break;
						case eProcess.CONFIRM_COMP_SET:		ClearDrawConfirmCompSet();				break;
						}
					}
				}
			}

			// 次のプロセスに切り替える.
			m_Process = m_NextProcess;
			// After the switch, all cancel flags and per-transition options return to their
			// defaults. A confirm dialog's choice to keep the screen drawn therefore lasts for one
			// transition only.
			m_NextProcess = eProcess.NULL;
			for(int i = 0; i < (int)eProcess.MAX; i++)
			{
				m_CancelProcessFlag[i] = false;
			}

			m_InitProcess = false;
			m_ProcessTimer = 0.0f;
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;
		}
	}

	//! @brief	プロセス更新・箇所ポイント選択.
	private void UpdateSelectPoint()
	{
		//! @brief 着せ替えター・エディットタブのアニメーションが再生中ならば入力を停止.
		if(m_EditTabAnime > -1)
		{
			// While the tab animation runs (frame 0 and up), nothing on this screen reacts.
			m_InputEnable = false;
		}

		//　別装備で反映するボタンのイベント .
		int n = (int)eButton.CHANGE_EQUIP_TO_LOOK;
		// Copy-to-look opens its confirm without clearing this screen and records SELECT_POINT as
		// the state to return to. The item window ignores touches for half a second.
		if(m_InputEnable)
		{
			if(!m_DisableInputAreaOverButton)
			{
				if(MonoSingleton<UserData>.instance.IsDressup)
				{
					if(m_MessageTask == eMessageTask.WAIT)
					{
						if(m_Button[n].IsButton())
						{
							m_InputEnable = false;

							// 購入確認状態から状態切り替える前に保持しておく.
							m_ConfirmParamToLookProcess = m_Process;

							m_ProcessPlayAnimeStart = true;
							m_ProcessPlayAnimeEnd = false;
							m_ProcessClearDraw = false;
							SetDrawWaitEffect(eProcess.CONFIRM_CHANGE_EQUIP_TO_LOOK);

							// 無効化.
							m_ItemWindow[(int)eWindow.SELECT_PARTS].SetDisableTime(0.5f);

							MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
						}
						else if(m_Button[n].IsDown())
						{
							// A held button takes the frame's input, so no other control reacts
							// while it is down.
							m_InputEnable = false;
						}
					}
				}
			}
		}

		for(int i = (int)eButton.SELECT_A_01; i <= (int)eButton.SELECT_A_06; i++)
		{
			if(m_InputEnable)
			{
				// SELECT_A_04 (skin, no detailed slots) goes straight to the parts list with unit
				// 0. The other areas, package included, go to the unit picker.
				if(i != (int)eButton.SELECT_A_04)
				{
					// 部位選択へ.
					if(m_Button[i].IsToggle(20))
					{
						m_InputEnable = false;

						// The offset from SELECT_A_01 is the area. For example, SELECT_A_06 gives
						// 4, PACKAGE.
						m_SelectPoint = i - (int)eButton.SELECT_A_01;
						m_SelectPointDecide = 0;

						SetDrawWaitEffect(eProcess.SELECT_UNIT, true);

						//! @brief	コネクト.
						m_Connect.m_Condition = eCondition.SELECT_POINT;
						m_Connect.m_PointID = m_SelectPoint;
						m_Connect.m_PointDecideID = 0;

						m_TimingSelectPoint = true;

						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
						// Returning here skips the tab check and the button scroll update for this
						// frame.
						return;
					}
					else if(m_Button[i].IsDown())
					{
						m_InputEnable = false;
					}
				}
				else	//! @brief Ｂボタン単体.
				{
					// パーツ選択へ.
					if(m_Button[i].IsToggle(20))	// 決定.
					{
						m_InputEnable = false;

						m_SelectPoint = i - (int)eButton.SELECT_A_01;
						m_SelectPointDecide = 0;
						m_SelectUnit = 0;

						SetDrawWaitEffect(eProcess.SELECT_PARTS, true);

						//! @brief	コネクト.
						m_Connect.m_Condition = eCondition.SELECT_POINT;
						m_Connect.m_PointID = m_SelectPoint;
						m_Connect.m_PointDecideID = 0;

						m_TimingSelectPoint = true;

						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
						return;
					}
					else if(m_Button[i].IsDown())
					{
						m_InputEnable = false;
					}
				}
			}
		}

		// 見た目とパラメータの切換コール制御.
		if(m_InputEnable && MonoSingleton<UserData>.instance.IsDressup)
		{
			if(m_EditTabAnime == -1)
			{
				if(Input.GetMouseButtonDown(0))
				{
					// The mouse y is flipped so it matches the top-left origin used by the sprite
					// hit test.
					Vector3 mousePos = new Vector3(Input.mousePosition.x, 
											Screen.height - Input.mousePosition.y, 0);

					// Clicking the title bar swaps EditPartsSelectMode between 0 (look) and 1
					// (parameters) and flips both mode flags to match.
					if(m_Sprite[(int)eSprite.TITLE_BAR].IsInside(mousePos.x, mousePos.y))
					{
						m_InputEnable = false;

						// 編集モードの判定.
						if(MonoSingleton<UserData>.instance.EditPartsSelectMode == 0)
						{
							// 見た目モード → パラメータ編集モード.
							MonoSingleton<UserData>.instance.EditPartsSelectMode = 1;

							m_ChangeLookPartsFlag = false;
							m_ChangeParamPartsFlag = true;
							// カラーパレット機能.
							if(m_OnWindowColor)
							{
								// The palette is available only in look mode, so entering
								// parameter mode closes it and resets the button face.
								SetDispColorPalette(false, true);
								m_Button[(int)eButton.SET_COLOR_PALETTE].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.BUTTON_SET_COLOR_PALETTE_WINDOW_OFF]);
								m_OnWindowColor = false;
							}

							m_InterfaceEditParam.SetVisible(true);
							m_Sprite[(int)eSprite.WINDOW_BG_LOOK_MODE].SetVisible(false);

							// The explanation opens only on the first switch to parameter mode in
							// this instance.
							OpenMessageChangeParamMode();
						}
						else
						{
							// パラメータ編集モード → 見た目モード.
							MonoSingleton<UserData>.instance.EditPartsSelectMode = 0;

							m_ChangeLookPartsFlag = true;
							m_ChangeParamPartsFlag = false;

							m_InterfaceEditParam.SetVisible(false);
							m_Sprite[(int)eSprite.WINDOW_BG_LOOK_MODE].SetVisible(true);

							// メッセージが表示を閉じる処理.
							CloseMessage();
						}

						//! @brief コネクト.
						m_Connect.m_Condition = eCondition.CHANGE_MODEL;

						// 編集モードアニメーション開始.
						StartEditTabAnimation();

						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					}
				}
			}
		}

		//! @brief セーブ保持したデータをセットする.
		m_InputEnable = UpdatePartsButton(true);

		// パーツ変更を反応させる場合、TryWearはfalseにする.
		m_Connect.m_EnableControl3D = true;
	}

	//! @brief	プロセス更新・箇所詳細ポイント選択.
	private void UpdateSelectUnit()
	{
		// isReset records whether a decide button is held this frame. It drives the press-preview
		// restore below.
		bool isReset = false;

		// Row of the current area. For HEAD this is the 7 buttons starting at SELECT_B_01_01, and
		// the last one is back.
		int buttonBase = PARTS_DECIDE_TABLE[m_SelectPoint, 0];
		int buttonNum = PARTS_DECIDE_TABLE[m_SelectPoint, 1];

		if(PARTS_DECIDE_TABLE[m_SelectPoint, 1] != 0)
		{
			for(int i = buttonBase; i < buttonBase + buttonNum; i++)
			{
				int j = i - buttonBase;

				if(m_InputEnable)
				{
					// The last button in the row returns to the area screen. It also closes the
					// palette and hides the special-part display.
					if(j == buttonNum - 1)
					{
						// 戻る.
						if(m_Button[i].IsButton())
						{
							m_InputEnable = false;

							// カラーパレット機能.
							if(m_OnWindowColor)
							{
								SetDispColorPalette(false, true);
								m_Button[(int)eButton.SET_COLOR_PALETTE].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.BUTTON_SET_COLOR_PALETTE_WINDOW_OFF]);
								m_OnWindowColor = false;
							}

							SetDrawWaitEffect(eProcess.SELECT_POINT);

							m_TimingSelectPointBack = true;

							// 特殊パーツ非表示.
							SetDispSpecialParts(0, false);

							MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
							break;
						}
						else if(m_Button[i].IsDown())
						{
							m_InputEnable = false;
						}
					}
					else
					{
						// 箇所詳細選択.
						if(m_Button[i].IsToggle(20.0f))	// 決定.
						{
							// A toggled decide button only records the slot. The move to the parts
							// list happens when a unit icon is chosen, further down.
							m_InputEnable = false;

							if(buttonBase <= i && i < buttonBase + buttonNum)
							{
								m_SelectPointDecide = i - buttonBase;
								m_OldSelectPointDecide = m_SelectPointDecide;

								m_Connect.m_PointDecideID = m_SelectPointDecide;

								MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
								return;
							}
							break;
						}
						else if(m_Button[i].IsDown())
						{
							m_InputEnable = false;

							// Press preview: while a button is held, its on-look is drawn by
							// setting m_SelectPointDecide briefly and restoring it, with the real
							// value kept in m_OldSelectPointDecide. In a later frame with no
							// button held, the block below redraws the real selection and sets the
							// old value back to -1.
							if(m_OldSelectPointDecide == -1)
							{
								m_OldSelectPointDecide = m_SelectPointDecide;
								m_SelectPointDecide = i - buttonBase;
								SetDispButtonPartsDecide(eProcess.SELECT_UNIT);
								m_SelectPointDecide = m_OldSelectPointDecide;
							}

							isReset = true;
						}
					}
				}
			}

			if(!isReset && m_OldSelectPointDecide != -1)
			{
				m_SelectPointDecide = m_OldSelectPointDecide;
				SetDispButtonPartsDecide(eProcess.SELECT_UNIT);
				m_OldSelectPointDecide = -1;
			}

			//! @brief エディット部位表示数がリストを考慮して更新.
			m_InputEnable = UpdateDecidePartsButton(true);
		}
		else	//! @brief　Ａ（箇所）ボタンで戻る.
		{
			// Areas without detailed slots (skin, package) show only the standalone back button.
			if(m_Button[(int)eButton.SELECT_B_01_BACK].IsButton())
			{
				SetDrawWaitEffect(eProcess.SELECT_POINT);

				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			}
		}

		//! @brief ユニットアイコンの選択.
		UnitSort.ConnectData sortData = m_UnitSort.GetConnectData();
		// UnitSort raises m_Decision once when a unit icon is picked. It is cleared here so the
		// pick is handled once, then the parts list is built for that unit.
		if(sortData.m_Decision == true)
		{
			sortData.m_Decision = false;

			m_SelectUnit		= sortData.m_SortUnit;
			m_DeltaX = 0.0f;

			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

			// プロセス移行.
			SetDispSelectParts(true);
			SetDrawWaitEffect(eProcess.SELECT_PARTS, true);
		}

		//! @brief アイコン制御.
		Vector3 temp = m_UnitButton[8].localPosition;
		// Unit icon 8 is the strip's reference point, and its x is kept within 0 to 480. At 0 or
		// below the right arrow is hidden and its request dropped; at 480 or above the same
		// happens to the left arrow.
		if (temp.x <= 0.0f)
		{
			m_ArrowButton[1].gameObject.SetActive(false);
			sortData.m_ArrowRight = false;
		}
		else
		{
			m_ArrowButton[1].gameObject.SetActive(true);
		}

		if ( 480.0f <= temp.x)
		{
			m_ArrowButton[0].gameObject.SetActive(false);
			sortData.m_ArrowLeft = false;
		}
		else
		{
			m_ArrowButton[0].gameObject.SetActive(true);
		}

		// Each frame an arrow is requested, the strip moves 10 pixels and any overshoot is pushed
		// back. For example, icon 8 at 475 with left held goes to 485 and is pulled back 5 to 480.
		if ( sortData.m_ArrowLeft )
		{
			m_DeltaX = 0.0f;
			for (int i = 0; i < 11; ++i )
			{
				Vector3 lp = m_UnitButton[i].localPosition;
				m_UnitButton[i].localPosition = new Vector3(lp.x + PARTS_SCROLL_SPEED, lp.y, lp.z);
			}

			temp = m_UnitButton[8].localPosition;
			if ( 480 < temp.x )
			{
				float delta = temp.x - 480f;
				for (int i = 0; i < 11; ++i )
				{
					Vector3 lp = m_UnitButton[i].localPosition;
					m_UnitButton[i].localPosition = new Vector3(lp.x - delta, lp.y, lp.z);
				}
			}
		}

		if ( sortData.m_ArrowRight )
		{
			m_DeltaX = 0.0f;
			for (int i = 0; i < 11; ++i )
			{
				Vector3 lp = m_UnitButton[i].localPosition;
				m_UnitButton[i].localPosition = new Vector3(lp.x - PARTS_SCROLL_SPEED, lp.y, lp.z);
			}

			temp = m_UnitButton[8].localPosition;
			if ( temp.x < 0 )
			{
				float delta = 0f - temp.x;
				for (int i = 0; i < 11; ++i )
				{
					Vector3 lp = m_UnitButton[i].localPosition;
					m_UnitButton[i].localPosition = new Vector3(lp.x + delta, lp.y, lp.z);
				}
			}
		}

		//! @brief ユニットボタンの送り制御.
		Vector3 mousep = new Vector3(Input.mousePosition.x, 
											Screen.height - Input.mousePosition.y, 0);

		// The drag area is a 320 by 220 rect around the item window centre, converted by
		// GameScreenMan for the current resolution.
		Vector2 unitCenter = m_ItemWindow[(int)eWindow.SELECT_PARTS].GetCenterPos();
		Vector2 scrollAreaSize = new Vector2(320.0f, 220.0f);
		Rect rectIw = new Rect(unitCenter.x - scrollAreaSize.x * 0.5f, unitCenter.y - scrollAreaSize.y * 0.5f,
							scrollAreaSize.x,
							scrollAreaSize.y
							);

		//! @brief 解像度に対するサイズ調整
		rectIw = MonoSingleton<GameScreenMan>.instance.ConvertAspect(rectIw);
		//---

		if ( Input.GetMouseButtonDown(0) && rectIw.Contains(mousep) == true )
		{
			m_ClickPos = mousep;
			m_Drag = true;
		}
		
		if ( Input.GetMouseButton(0) && rectIw.Contains(mousep) == true && m_Drag == true )
		{
			// During a drag, each frame moves the strip by the mouse travel since the last frame
			// (previous x minus current x) and clamps icon 8 to 0..480. The last delta is kept for
			// inertia.
			m_DeltaX = m_ClickPos.x - mousep.x;

			temp = m_UnitButton[8].localPosition;

			if ( m_DeltaX != 0.0f && 0f <= temp.x && temp.x <= 480.0f)
			{
				for (int i = 0; i < 11; ++i )
				{
					Vector3 lp = m_UnitButton[i].localPosition;
					m_UnitButton[i].localPosition = new Vector3(lp.x - m_DeltaX, lp.y, lp.z);
				}

				temp = m_UnitButton[8].localPosition;
				if ( temp.x < 0 )
				{
					float delta = 0f - temp.x;
					for (int i = 0; i < 11; ++i )
					{
						Vector3 lp = m_UnitButton[i].localPosition;
						m_UnitButton[i].localPosition = new Vector3(lp.x + delta, lp.y, lp.z);
					}
				}
				if ( 480 < temp.x )
				{
					float delta = temp.x - 480f;
					for (int i = 0; i < 11; ++i )
					{
						Vector3 lp = m_UnitButton[i].localPosition;
						m_UnitButton[i].localPosition = new Vector3(lp.x - delta, lp.y, lp.z);
					}
				}
			}

			m_ClickPos = mousep;
		}

		// The drag ends on release or when the pointer leaves the area.
		if (Input.GetMouseButtonUp(0) || rectIw.Contains(mousep) == false)
		{
			m_Drag = false;
		}

		// Inertia after release: the last delta shrinks by 0.01 per frame toward 0 and moves the
		// strip each frame, and reaching a limit stops it at once. A release delta of 2 moves
		// 1.99, 1.98 and so on, for about 200 frames.
		if (m_DeltaX != 0.0f && m_Drag == false)
		{
			temp = m_UnitButton[8].localPosition;

			if (0f < m_DeltaX)
			{
				m_DeltaX -= 0.01f;
				if ( m_DeltaX <= 0.0f)
				{
					m_DeltaX = 0.0f;
				}

				for (int i = 0; i < 11; ++i )
				{
					Vector3 lp = m_UnitButton[i].localPosition;
					m_UnitButton[i].localPosition = new Vector3(lp.x - m_DeltaX, lp.y, lp.z);
				}

				temp = m_UnitButton[8].localPosition;
				if ( temp.x < 0.0f )
				{
					float delta = 0.0f - temp.x;
					for (int i = 0; i < 11; ++i )
					{
						Vector3 lp = m_UnitButton[i].localPosition;
						m_UnitButton[i].localPosition = new Vector3(lp.x + delta, lp.y, lp.z);
					}
					m_DeltaX = 0.0f;
				}
			}

			if ( m_DeltaX < 0.0f )
			{
				m_DeltaX += 0.01f;
				if ( 0.0f <= m_DeltaX)
				{
					m_DeltaX = 0.0f;
				}
				for (int i = 0; i < 11; ++i )
				{
					Vector3 lp = m_UnitButton[i].localPosition;
					m_UnitButton[i].localPosition = new Vector3(lp.x - m_DeltaX, lp.y, lp.z);
				}

				temp = m_UnitButton[8].localPosition;
				if ( temp.x > 480.0f )
				{
					float delta = temp.x - 480.0f;
					for (int i = 0; i < 11; ++i )
					{
						Vector3 lp = m_UnitButton[i].localPosition;
						m_UnitButton[i].localPosition = new Vector3(lp.x - delta, lp.y, lp.z);
					}
					m_DeltaX = 0.0f;
				}
			}
		}

		//! @brief セーブ保持したデータをセットする.
		m_InputEnable = UpdateDecidePartsButton(true);

		// パーツ変更を反応させる場合、TryWearはfalseにする.
		m_Connect.m_EnableControl3D = true;
	}

	//! @brief	プロセス更新・部位毎.
	private void UpdateSelectParts()
	{
		// Handles the parts-list screen in this order: tab switch, arrows and jumps, sort,
		// copy-to-look, back and decide buttons, palette, set buttons, palette icons, then list
		// picks and hover. Each control clears m_InputEnable when it reacts so later ones stay
		// idle. The list pick block runs whether or not that flag is still set.
		int itemWinNo = 0;

		//! @brief エディットタブのアニメーションが再生中ならば入力を停止.
		if(m_EditTabAnime > -1)
		{
			m_InputEnable = false;
		}

		// 見た目とパラメータの切換コール制御.
		if(m_InputEnable && MonoSingleton<UserData>.instance.IsDressup)
		{
			if(m_EditTabAnime == -1)
			{
				if(Input.GetMouseButtonDown(0))
				{
					Vector3 mousePos = new Vector3(Input.mousePosition.x, 
											Screen.height - Input.mousePosition.y, 0);

					if(m_Sprite[(int)eSprite.TITLE_BAR].IsInside(mousePos.x, mousePos.y))
					{
						m_InputEnable = false;

						// 編集モードの判定.
						if(MonoSingleton<UserData>.instance.EditPartsSelectMode == 0)
						{
							// 見た目モード → パラメータ編集モード.
							MonoSingleton<UserData>.instance.EditPartsSelectMode = 1;

							m_ChangeLookPartsFlag = false;
							m_ChangeParamPartsFlag = true;

							// カーソルをパラメータ編集が装着しているところに合わせる.
							int partsID = m_SelectPartsParamList[m_SelectPointDecideTotalIndex];
							m_ItemWindow[itemWinNo].SetCursor(partsID);

							// カラーパレット機能.
							if(m_OnWindowColor)
							{
								SetDispColorPalette(false, true);
								m_Button[(int)eButton.SET_COLOR_PALETTE].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.BUTTON_SET_COLOR_PALETTE_WINDOW_OFF]);
								m_OnWindowColor = false;
							}
							bool activeState = true;
							// The palette is never available in parameter mode, so its button is
							// disabled outright.
							m_Button[(int)eButton.SET_COLOR_PALETTE].SetDisable(activeState);
							//
							EditPartsData selectData = (partsID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(partsID) : null;
							if(selectData != null)
							{
								SetPartsNameText(selectData.Name);
							}

							m_InterfaceEditParam.SetVisible(true);
							m_Sprite[(int)eSprite.WINDOW_BG_LOOK_MODE].SetVisible(false);

							OpenMessageChangeParamMode();
						}
						else
						{
							// パラメータ編集モード → 見た目モード.
							MonoSingleton<UserData>.instance.EditPartsSelectMode = 0;

							m_ChangeLookPartsFlag = true;
							m_ChangeParamPartsFlag = false;

							// カーソルを見た目が装着しているところに合わせる.
							int partsID = m_SelectPartsList[m_SelectPointDecideTotalIndex];
							m_ItemWindow[itemWinNo].SetCursor(partsID);

							int lookPartsID = m_SelectPartsList[m_SelectPointDecideTotalIndex];
							EditPartsData lookPartsData = (lookPartsID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(lookPartsID) : null;

							// カラーパレットのディスエイブルの連動判定.
							bool activeState = (lookPartsData != null) ? (lookPartsData.ColorFlag ? false : true) : true;
							// In look mode the palette is enabled only if the slot's look-side
							// part exists and has ColorFlag.
							activeState |= m_ChangeLookPartsFlag ? false : true;
							m_Button[(int)eButton.SET_COLOR_PALETTE].SetDisable(activeState);

							EditPartsData newLookPartsData = (partsID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(partsID) : null;
							if(newLookPartsData != null)
							{
								SetPartsNameText(newLookPartsData.Name);
							}

							// インターフェースは非表示.
							m_InterfaceEditParam.SetVisible(false);
							m_Sprite[(int)eSprite.WINDOW_BG_LOOK_MODE].SetVisible(true);

							// メッセージが表示を閉じる処理.
							CloseMessage();
						}

						//! @brief コネクト.
						m_Connect.m_Condition = eCondition.CHANGE_MODEL;

						// Refreshes attack, defense, combo and set buttons for the new mode. In
						// look mode it passes part 0.
						SetDispSpecialPartsSelectParts();

						// 編集モードアニメーション開始.
						StartEditTabAnimation();

						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					}
				}
			}
		}

		// パーツ送り.
		for(int i = (int)eButton.SELECT_PARTS_L; i <= (int)eButton.SELECT_PARTS_L; i++)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsButton())
				{
					m_InputEnable = false;
					break;
				}
				else if(m_Button[i].IsDown())
				{
					// Holding the left arrow stops any fling and adds +10 to the scroll every
					// frame. The right arrow adds -10. A plain release only uses up the input.
					m_InputEnable = false;

					m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].StopScroll();
					m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].AddScrollH(PARTS_SCROLL_SPEED);

					break;
				}
			}
		}
		for(int i = (int)eButton.SELECT_PARTS_R; i <= (int)eButton.SELECT_PARTS_R; i++)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsButton())
				{
					m_InputEnable = false;
					break;
				}
				else if(m_Button[i].IsDown())
				{
					m_InputEnable = false;

					m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].StopScroll();
					m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].AddScrollH(-PARTS_SCROLL_SPEED);

					break;
				}
			}
		}
		for(int i = (int)eButton.SELECT_PARTS_TOP; i <= (int)eButton.SELECT_PARTS_TOP; i++)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsButton())
				{
					m_InputEnable = false;

					//! @brief リサーチ.
					int itemWinScene = (int)eSwipe.SCROLL_ITEM_WINDOW;
					// Jump: looks for the nearest key position (from CreatePartsIDListOnKey) above
					// the current scroll. Walking back from the last entry, find becomes 1 at the
					// first entry whose position exceeds the scroll and 2 after that, so only that
					// entry is kept. Until one is found, the equipped part's position is taken
					// instead when it lies between two neighbouring entries and above the scroll.
					m_InputSwipe[itemWinScene].StopScroll();
					float move = m_InputSwipe[itemWinScene].GetScrollH();

					int selectPartsID = (MonoSingleton<UserData>.instance.EditPartsSelectMode == 1 ? m_SelectPartsParamList[m_SelectPointDecideTotalIndex] : m_SelectPartsList[m_SelectPointDecideTotalIndex]);
					// GetBasePosScrollX is negated to match the swipe's scale, whose range runs
					// from minus the maximum scroll up to 0.
					float selectPosX = m_ItemWindow[(int)eWindow.SELECT_PARTS].GetBasePosScrollX(selectPartsID, true);
					float basePosX = selectPosX * -1;
					int[] partsIDList = CreatePartsIDListOnKey();
					int maxPartsIDList = partsIDList.Length;
					int find = 0;
					float findPosX = 0.0f;
					//
					for(int j = (maxPartsIDList - 1); j >= 0; j--)
					{
						float setPosX = m_ItemWindow[(int)eWindow.SELECT_PARTS].GetBasePosScrollX(partsIDList[j], false) * -1;

						//! @brief リサーチ.
						if(setPosX > move)
						{
							find = (find == 0) ? (1) : (2);
						}
						else
						{
							find = (find == 0) ? (find) : (2);
						}

						if(find == 1)
						{
							findPosX = setPosX;
						}
						else if(find == 0 && (j - 1) >= 0 && selectPosX >= 0)
						{
							float beforePosX = m_ItemWindow[(int)eWindow.SELECT_PARTS].GetBasePosScrollX(partsIDList[j-1], false) * -1;
							if(setPosX < basePosX && basePosX < beforePosX && basePosX > move)
							{
								find = 1;
								findPosX = basePosX;
							}
						}
					}

					//! @brief セット.
					if(find != 0)
					{
						// If no candidate was found, the scroll stays where it is.
						m_InputSwipe[itemWinScene].SetScrollH(findPosX);
					}
					break;
				}
				else if(m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		for(int i = (int)eButton.SELECT_PARTS_END; i <= (int)eButton.SELECT_PARTS_END; i++)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsButton())
				{
					m_InputEnable = false;

					//! @brief リサーチ.
					int itemWinScene = (int)eSwipe.SCROLL_ITEM_WINDOW;
					// Mirror of the jump above: walking forward, it keeps the first key position
					// below the current scroll, with the same equipped-part check between
					// neighbours.
					m_InputSwipe[itemWinScene].StopScroll();
					float move = m_InputSwipe[itemWinScene].GetScrollH();

					int selectPartsID = (MonoSingleton<UserData>.instance.EditPartsSelectMode == 1 ? m_SelectPartsParamList[m_SelectPointDecideTotalIndex] : m_SelectPartsList[m_SelectPointDecideTotalIndex]);
					float selectPosX = m_ItemWindow[(int)eWindow.SELECT_PARTS].GetBasePosScrollX(selectPartsID, true);
					float basePosX = selectPosX * -1;
					int[] partsIDList = CreatePartsIDListOnKey();
					int maxPartsIDList = partsIDList.Length;
					int find = 0;
					float findPosX = 0.0f;
					//
					for(int j = 0; j < maxPartsIDList; j++)
					{
						float setPosX = m_ItemWindow[(int)eWindow.SELECT_PARTS].GetBasePosScrollX(partsIDList[j], false) * -1;

						//! @brief リサーチ.
						if(setPosX < move)
						{
							find = (find == 0) ? (1) : (2);
						}
						else
						{
							find = (find == 0) ? (find) : (2);
						}

						if(find == 1)
						{
							findPosX = setPosX;
						}
						else if(find == 0 && (j + 1) < maxPartsIDList && selectPosX >= 0)
						{
							float afterPosX = m_ItemWindow[(int)eWindow.SELECT_PARTS].GetBasePosScrollX(partsIDList[j+1], false) * -1;
							if(afterPosX < basePosX && basePosX < setPosX && basePosX < move)
							{
								find = 1;
								findPosX = basePosX;
							}
						}
					}

					//! @brief セット.
					if(find != 0)
					{
						m_InputSwipe[itemWinScene].SetScrollH(findPosX);
					}
					break;
				}
				else if(m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		for(int i = (int)eButton.SORT_HAVE; i <= (int)eButton.SORT_HAVE; i++)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsButton())
				{
					m_InputEnable = false;

					// The release rebuilds the list under the flag the press already toggled. It
					// keeps the cursor on the equipped part of the active side and scrolls back to
					// the start.
					m_SortHavePartsOnTimingFlag = false;

					// カーソルを合わせる.
					int selectPartsIDCursor = 0;
					if(MonoSingleton<UserData>.instance.IsDressup)
					{
						// 編集モードの判定.
						if(MonoSingleton<UserData>.instance.EditPartsSelectMode == 0)
						{
							// 見た目モードならば.
							selectPartsIDCursor = m_SelectPartsList[m_SelectPointDecideTotalIndex];
						}
						else
						{
							// パラメータ編集モードならば.
							selectPartsIDCursor = m_SelectPartsParamList[m_SelectPointDecideTotalIndex];
						}
					}
					else
					{
						// 着せ替えが無効ならば.
						selectPartsIDCursor = m_SelectPartsList[m_SelectPointDecideTotalIndex];
					}

					//! @brief アイテムウィンドウを、チェックの入る表示に変更する.
					int[] partsIDList = CreatePartsIDList();
					m_ItemWindow[itemWinNo].Change(null, partsIDList, partsIDList.Length);
					m_ItemWindow[itemWinNo].SetCursor(selectPartsIDCursor);
					m_ItemWindow[itemWinNo].SetScrollH(0.0f);

					//! @brief	プロセス.
					m_ProcessPlayAnimeStart = false;

					//! @brief	所持ボタンコール.
					SetDispSelectParts(true);

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if(m_Button[i].IsDown())
				{
					// The press toggles the owned-only flag once; m_SortHavePartsOnTimingFlag
					// stops it toggling again on every frame the button is held. A cancelled press
					// toggles it back, so only a completed press changes the list.
					m_InputEnable = false;

					//! @brief 処理開始タイミングが、ボタンの押下の場合のみ処理する.
					if(!m_SortHavePartsOnTimingFlag)
					{
						//! @brief 処理開始タイミングが、ボタンの押下.
						m_SortHavePartsOnTimingFlag = true;

						// 所持ボタンの切り替え.
						m_SortHavePartsFlag = (m_SortHavePartsFlag == false) ? true : false;

						//! @brief　ボタンのスプライトを切り替える.
						SetDispButtonSortHaveParts();
					}
					break;
				}
				else if(m_Button[i].IsCancel())
				{
					m_InputEnable = false;

					// 所持ボタンの切り替え.
					m_SortHavePartsFlag = (m_SortHavePartsFlag == false) ? true : false;
					
					//! @brief　ボタンのスプライトを切り替える.
					SetDispButtonSortHaveParts();
				
					m_SortHavePartsOnTimingFlag = false;
					break;
				}
			}
		}

		// 別装備で反映ボタン.
		for(int i = (int)eButton.CHANGE_EQUIP_TO_LOOK; i <= (int)eButton.CHANGE_EQUIP_TO_LOOK; i++)
		{
			if(m_InputEnable)
			{
				if(!m_DisableInputAreaOverButton)
				{
					if(m_Button[i].IsButton())
					{
						// Same copy-to-look handling as on the area screen, but the saved return
						// state is SELECT_PARTS.
						m_InputEnable = false;

						// 購入確認状態から状態切り替える前に保持しておく.
						m_ConfirmParamToLookProcess = m_Process;

						m_ProcessPlayAnimeStart = true;
						m_ProcessPlayAnimeEnd = false;
						m_ProcessClearDraw = false;
						SetDrawWaitEffect(eProcess.CONFIRM_CHANGE_EQUIP_TO_LOOK);

						// 無効化.
						m_ItemWindow[(int)eWindow.SELECT_PARTS].SetDisableTime(0.5f);

						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
						break;
					}
					else if(m_Button[i].IsDown())
					{
						m_InputEnable = false;
						break;
					}
				}
			}
		}

		// 戻るボタンが表示しているのは単体ボタン.
		if(PARTS_DECIDE_TABLE[m_SelectPoint, 1] == 0)
		{
			if(m_Button[(int)eButton.SELECT_B_01_BACK].IsButton())
			{
				// Skin returns to the area screen and package to the unit picker, matching how
				// each was entered.
				if(m_SelectPoint == (int)eParts.SKIN)
				{
					SetDrawWaitEffect(eProcess.SELECT_POINT);
				}
				if(m_SelectPoint == (int)eParts.PACKAGE)
				{
					SetDrawWaitEffect(eProcess.SELECT_UNIT);
				}

				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			}
		}
		// 戻るボタンが表示しているのは箇所数.
		else
		{
			bool isReset = false;

			int buttonBase = PARTS_DECIDE_TABLE[m_SelectPoint, 0];
			int buttonNum = PARTS_DECIDE_TABLE[m_SelectPoint, 1];

			for(int i = buttonBase; i < buttonBase + buttonNum; i++)
			{
				int j = i - buttonBase;

				if(m_InputEnable)
				{
					if(j == buttonNum - 1)	// 戻る.
					{
						if(m_Button[i].IsButton())	// 決定.
						{
							// Back returns to the unit picker for areas that have detailed slots.
							m_InputEnable = false;

							// カラーパレット機能.
							if(m_OnWindowColor)
							{
								SetDispColorPalette(false, true);
								m_Button[(int)eButton.SET_COLOR_PALETTE].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.BUTTON_SET_COLOR_PALETTE_WINDOW_OFF]);
								m_OnWindowColor = false;
							}

							SetDrawWaitEffect(eProcess.SELECT_UNIT);

							m_TimingSelectPointBack = true;

							// 特殊パーツ非表示.
							SetDispSpecialParts(0, false);

							MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
							break;
						}
						else if(m_Button[i].IsDown())
						{
							m_InputEnable = false;
						}
					}
					else
					{
						// 箇所詳細選択.
						if(m_Button[i].IsToggle(20.0f))	// 決定.
						{
							// Choosing another slot rebuilds the list for it at once through
							// SetDispSelectParts(false), without a state transition.
							m_InputEnable = false;

							if(buttonBase <= i && i < buttonBase + buttonNum)
							{
								// 箇所詳細ポイントを設定.
								m_SelectPointDecide = i - buttonBase;
								m_OldSelectPointDecide = -1;

								m_Connect.m_PointDecideID = m_SelectPointDecide;

								// パーツリストを箇所毎表示.
								SetDispSelectParts(false);
								//
								m_TimingSelectPointDecide = true;

								//! @brief 部分的に切り替わる特殊機能.
								SetDispSpecialPartsSelectParts();

								// カラーパレット機能.
								if(m_OnWindowColor)
								{
									// An open palette stays open only if the new slot's look-side
									// part has colors and look mode is on. The cursor then moves
									// to the user's stored color for that part type.
									int selectPartsIDCursor = m_SelectPartsList[m_SelectPointDecideTotalIndex];
									// カラー機能を含んでるものかどうか.
									EditPartsData selectData = (selectPartsIDCursor >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(selectPartsIDCursor) : null;
									// パラメータ編集モードではない.
									bool editParamMode = m_ChangeLookPartsFlag ? false : true;
									if(selectData != null && selectData.ColorFlag && !editParamMode)
									{
										// 装着中のカラーにカーソルを合わせる.
										BattleConst.eEditPartsType partsType = TOTAL_POINT_TO_TYPE_TABLE[m_SelectPointDecideTotalIndex];
										int colorId = MonoSingleton<UserData>.instance.GetEditPartsIdColor(partsType);
										int catchColorIndex = 0;
										// A color index becomes a layout index. For example, color
										// 2 gives SELECT_COLOR_ICON_01 + 2 = SELECT_COLOR_ICON_03.
										catchColorIndex = (int)eLayout.SELECT_COLOR_ICON_01 + (int)colorId;
										m_Sprite[(int)eSprite.SELECT_COLOR_CURSOR].SetPosition(m_SpriteInit[catchColorIndex].m_Rect.x, m_SpriteInit[catchColorIndex].m_Rect.y, m_SpriteInit[catchColorIndex].m_Depth - 1.5f);
									}
									else
									{
										SetDispColorPalette(false, true);
										m_Button[(int)eButton.SET_COLOR_PALETTE].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.BUTTON_SET_COLOR_PALETTE_WINDOW_OFF]);
										m_OnWindowColor = false;
									}
								}

								MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
								return;
							}
							break;
						}
						else if(m_Button[i].IsDown())
						{
							m_InputEnable = false;

							if(m_OldSelectPointDecide == -1)
							{
								m_OldSelectPointDecide = m_SelectPointDecide;
								m_SelectPointDecide = i - buttonBase;
								SetDispButtonPartsDecide(eProcess.SELECT_PARTS);
								m_SelectPointDecide = m_OldSelectPointDecide;
							}

							isReset = true;
						}
					}
				}
			}

			if(!isReset && m_OldSelectPointDecide != -1)
			{
				m_SelectPointDecide = m_OldSelectPointDecide;
				SetDispButtonPartsDecide(eProcess.SELECT_PARTS);
				m_OldSelectPointDecide = -1;
			}

			//! @brief エディット部位表示数がリストを考慮して更新.
			m_InputEnable = UpdateDecidePartsButton(true);
		}

		//! @brief 編集個所ボタン操作.
		for(int i = (int)eButton.SET_COLOR_PALETTE; i <= (int)eButton.SET_COLOR_PALETTE; i++)
		{
			if(m_InputEnable)
			{
				if(!m_DisableInputAreaOverButton)
				{
					if(m_Button[i].IsButton())	// セット.
					{
						m_InputEnable = false;

						// カラーパレット機能.
						m_Sprite[(int)eSprite.SELECT_COLOR_WINDOW].transform.localScale = Vector3.one;
						//
						BattleConst.eEditPartsType partsType = TOTAL_POINT_TO_TYPE_TABLE[m_SelectPointDecideTotalIndex];
						// Opening puts the cursor on the stored color of the slot's type. The
						// palette scale was just reset to one before the toggle animation plays.
						int colorId = MonoSingleton<UserData>.instance.GetEditPartsIdColor(partsType);
						int catchColorIndex = 0;
						catchColorIndex = (int)eLayout.SELECT_COLOR_ICON_01 + (int)colorId;
						m_Sprite[(int)eSprite.SELECT_COLOR_CURSOR].SetPosition(m_SpriteInit[catchColorIndex].m_Rect.x, m_SpriteInit[catchColorIndex].m_Rect.y, m_SpriteInit[catchColorIndex].m_Depth - 1.5f);

						if(!m_OnWindowColor)
						{
							SetDispColorPalette(true, true);
							m_Button[(int)eButton.SET_COLOR_PALETTE].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.BUTTON_SET_COLOR_PALETTE_WINDOW_ON]);
							m_OnWindowColor = true;
						}
						else
						{
							SetDispColorPalette(false, true);
							m_Button[(int)eButton.SET_COLOR_PALETTE].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.BUTTON_SET_COLOR_PALETTE_WINDOW_OFF]);
							m_OnWindowColor = false;
						}

						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
						break;
					}
					else if(m_Button[i].IsDown())
					{
						m_InputEnable = false;
						break;
					}
				}
			}
		}

		//! @brief 完全セットボタン操作.
		for(int i = (int)eButton.COMP_EXPLAIN_00; i <= (int)eButton.COMP_EXPLAIN_03; i++)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsButton())
				{
					m_InputEnable = false;

					//! @brief プロセスを状態確認する前に保持しておく.
					m_PrevProcess = m_Process;

					//! @brief インデックスから対象のIDを割り出す.
					int idIndex = i - (int)eButton.COMP_EXPLAIN_00;
					// Button COMP_EXPLAIN_0k maps to m_SelectCompIDList[k], which
					// SetDispSpecialParts fills right-aligned.
					m_SelectCompIndex = idIndex;
					m_SelectCompID = m_SelectCompIDList[idIndex];

					m_ProcessPlayAnimeStart = true;
					m_ProcessPlayAnimeEnd = false;
					m_ProcessClearDraw = false;
					SetDrawWaitEffect(eProcess.CONFIRM_COMP_SET);

					// 無効化.
					m_ItemWindow[(int)eWindow.SELECT_PARTS].SetDisableTime(0.5f);

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					break;
				}
				else if(m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		
		//! @brief　カラーパレット処理.
		if(m_InputEnable)
		{
			if(m_OnWindowColor)
			{
				// A palette pick needs a press and a release on the same icon. The press stores
				// the icon's eLayout index; the release compares it and always clears it. Each
				// phase returns early, which skips the list handling for that frame.
				if(m_OnColorIndex == -1)
				{
					if(Input.GetMouseButtonDown(0))
					{
						Vector3 mousePos = new Vector3(Input.mousePosition.x, 
												Screen.height - Input.mousePosition.y, 
												0);

						for(int i = (int)eLayout.SELECT_COLOR_ICON_01; i <= (int)eLayout.SELECT_COLOR_ICON_06; i++)
						{
							if(m_Sprite[i].IsInside(mousePos.x, mousePos.y))
							{
								m_InputEnable = false;
								m_OnColorIndex = i;
								return;
							}
						}
					}
				}
				else
				{
					if(Input.GetMouseButtonUp(0))
					{
						m_InputEnable = false;

						Vector3 mousePos = new Vector3(Input.mousePosition.x, 
												Screen.height - Input.mousePosition.y, 
												0);

						for(int i = (int)eLayout.SELECT_COLOR_ICON_01; i <= (int)eLayout.SELECT_COLOR_ICON_06; i++)
						{
							if(m_Sprite[i].IsInside(mousePos.x, mousePos.y))
							{
								if(m_OnColorIndex == i)
								{
									// 設定.
									m_Connect.m_PartsId = m_SelectPartsList[m_SelectPointDecideTotalIndex];
									// The color is the icon's offset, 0 for the first icon up to 5
									// for the sixth. The part sent is the slot's look-side part.
									m_Connect.m_PartsColor = i-(int)eLayout.SELECT_COLOR_ICON_01;
									m_Connect.m_Condition = eCondition.SELECT_PARTS;

									// カーソル位置も調整しておく.
									m_Sprite[(int)eSprite.SELECT_COLOR_CURSOR].SetPosition(m_SpriteInit[i].m_Rect.x, m_SpriteInit[i].m_Rect.y, m_SpriteInit[i].m_Depth - 1.5f);

									MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
								}
								break;
							}
						}
						
						m_OnColorIndex = -1;
						return;
					}
				}
			}
		}

		//! @brief アイテムウィンドウ制御.
		{
			// アイテムウィンドウ.
			int index0 = 0;
			// 選択中の部位.
			int selectPartsId = m_ItemWindow[index0].GetCursorElement();
			// 選択中の移動部位.
			int touchPartsId = m_ItemWindow[index0].GetTouchCursorElement();
			// 選択された部位.
			int choosePartsId = m_ItemWindow[index0].GetChosenElement();

			// A completed pick. Owned parts are equipped at once; unowned parts open the buy
			// dialog with a preview.
			if(choosePartsId != -1 && m_ItemWindow[index0].IsChosenItem() == true)
			{
				m_TempSelectItem = selectPartsId;
				m_TempItemDisable = m_ItemWindow[index0].IsElementDisable(selectPartsId);

				m_TimingSelectParts = true;

				int buyPartsID = selectPartsId;
				EditPartsData tempdata = (buyPartsID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(buyPartsID) : null;
				// Ownership check. For IDs below 1 the data is null and the part counts as not
				// owned.
				bool hasItemPartsModel = (buyPartsID >= 1) ? tempdata.HaveFlag : false;

				if(hasItemPartsModel)
				{
					//---
					// 編集モードの判定.
					if(MonoSingleton<UserData>.instance.IsDressup)
					{
						// 着せ替えが有効ならば.
						if(MonoSingleton<UserData>.instance.EditPartsSelectMode == 0)
						{
							// 見た目モードならば.
							m_SelectPartsList[m_SelectPointDecideTotalIndex] = selectPartsId;
						}
						else
						{
							// パラメータ編集モードならば.
							m_SelectPartsParamList[m_SelectPointDecideTotalIndex] = selectPartsId;
						}
					}
					else
					{
						// 着せ替えが無効ならば.
						m_SelectPartsList[m_SelectPointDecideTotalIndex] = selectPartsId;
						m_SelectPartsParamList[m_SelectPointDecideTotalIndex] = selectPartsId;
					}

					m_TouchPartsID = selectPartsId;

					//!	＠brief	編集モードがパラメータであれば.
					if(m_ChangeParamPartsFlag)
					{
						//! @brief PartsAddParamの値が計算に使われているので一時的に初期化.
						SetDispSpecialParts(m_TouchPartsID);

						// Parameter mode recomputes the totals with the slot's masking rules and
						// clears the preview diff, because the picked part is now equipped.
						m_PartsParam = null;
						m_PartsParam = GetUserEditParam(m_SelectPointDecideTotalIndex);

						for(int i = 0; i < 6; i++)
						{
							m_PartsAddParam[i] = 0;
						}

						m_InterfaceEditParam.ChangeDisp(m_PartsParam[(int)ePartsParam.STAMINA],
								m_PartsParam[(int)ePartsParam.GUTS],
								m_PartsParam[(int)ePartsParam.LASTING_NECK],
								m_PartsParam[(int)ePartsParam.LASTING_ARM],
								m_PartsParam[(int)ePartsParam.LASTING_WAIST],
								m_PartsParam[(int)ePartsParam.LASTING_LEG],
								m_PartsAddParam[(int)ePartsParam.STAMINA],
								m_PartsAddParam[(int)ePartsParam.GUTS],
								m_PartsAddParam[(int)ePartsParam.LASTING_NECK],
								m_PartsAddParam[(int)ePartsParam.LASTING_ARM],
								m_PartsAddParam[(int)ePartsParam.LASTING_WAIST],
								m_PartsAddParam[(int)ePartsParam.LASTING_LEG],
								m_PartsParamAttack,
								m_PartsParamDefense,
								m_ComboID
								);

						// 変更後に装備変更した場合は更新する必要がある.
						SetDisableChangeEquipToLookButton();

						//! @brief 見た目切換が無効ならばパラメータ変更のみ.
						if(!(m_ChangeLookPartsFlag))
						{
							m_Connect.m_Condition = eCondition.SELECT_PARTS_ONLY;

							m_Connect.m_PartsId = selectPartsId;
							m_Connect.m_PartsColor = 0;
						}
					}

					if(m_ChangeLookPartsFlag)
					{
						// 見た目モードの場合は.
						m_Connect.m_Condition = eCondition.SELECT_PARTS;

						m_Connect.m_PartsId = selectPartsId;
						m_Connect.m_PartsColor = 0;
						m_Connect.m_UpdateParam = true;
					}

					SetPartsNameText(tempdata.Name);
					//---

					//! @brief 見た目かパラメータどっちか選んでいるかで決める必要がある.
					BattleConst.eEditPartsCategory category = TOTAL_POINT_TO_CATEGORY_TABLE[m_SelectPointDecideTotalIndex];

					//! @brief パーツをセットしたら、編集用のセーブデータにセットする.
					if(m_ChangeLookPartsFlag)
					{
						// Look mode writes the category's icon. Parameter mode writes both the
						// part ID, by type through PartsCategoryToPartsType, and the icon.
						MonoSingleton<UserData>.instance.SetEditPartsIconId(category, m_SelectPartsList[m_SelectPointDecideTotalIndex]);
					}
					if(m_ChangeParamPartsFlag)
					{
						// パーツIDを設定して、フルパラメータを加味しないと駄目.
						BattleConst.eEditPartsType category2 = BattleConst.PartsCategoryToPartsType[(int)category];
						MonoSingleton<UserData>.instance.SetEditPartsParamId(category2, m_SelectPartsParamList[m_SelectPointDecideTotalIndex]);
						MonoSingleton<UserData>.instance.SetEditPartsParamIconId(category, m_SelectPartsParamList[m_SelectPointDecideTotalIndex]);
					}

					// カラーパレット機能.
					bool activeState = (tempdata.ColorFlag) ? false : true;
					// The palette stays disabled unless the part has colors, the palette is not
					// blocked from outside, and look mode is on.
					activeState |= m_DisableInputButtonColorPalette;
					activeState |= m_ChangeLookPartsFlag ? false : true;
					m_Button[(int)eButton.SET_COLOR_PALETTE].SetDisable(activeState);
					//
					if(m_OnWindowColor)
					{
						// カラー選択が有効ではないパーツならば、カラー選択を閉じる.
						if(!(tempdata.ColorFlag) || !(m_ChangeLookPartsFlag))
						{
							SetDispColorPalette(false, true);
							m_Button[(int)eButton.SET_COLOR_PALETTE].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.BUTTON_SET_COLOR_PALETTE_WINDOW_OFF]);
							m_OnWindowColor = false;
						}
						// カラー対応パーツ.
						else
						{
							// A colored part opens on the first color, matching the color 0 sent
							// in the preview request.
							int catchColorIndex = (int)eLayout.SELECT_COLOR_ICON_01;
							m_Sprite[(int)eSprite.SELECT_COLOR_CURSOR].SetPosition(m_SpriteInit[catchColorIndex].m_Rect.x, m_SpriteInit[catchColorIndex].m_Rect.y, m_SpriteInit[catchColorIndex].m_Depth - 1.5f);
						}
					}

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

					m_InputEnable = false;
					return;
				}
				else
				{
					// ここも着せ替えが有効かどうか判定.
					if(MonoSingleton<UserData>.instance.IsDressup)
					{
						// 編集モードの判定.
						if(MonoSingleton<UserData>.instance.EditPartsSelectMode == 0)
						{
							// 見た目モードならば.
							m_ItemWindow[index0].SetCursor(m_SelectPartsList[m_SelectPointDecideTotalIndex]);
						}
						else
						{
							// パラメータ編集モードならば.
							m_ItemWindow[index0].SetCursor(m_SelectPartsParamList[m_SelectPointDecideTotalIndex]);
						}
					}
					else
					{
						// ここも着せ替えが無効ならば.
						m_ItemWindow[index0].SetCursor(m_SelectPartsList[m_SelectPointDecideTotalIndex]);
					}

					// Unowned part: the cursor returns to the equipped part, the buy dialog opens
					// over the list without clearing it, and SetTryWear previews the candidate.
					m_ProcessPlayAnimeStart = true;
					m_ProcessPlayAnimeEnd = false;
					m_ProcessClearDraw = false;
					SetDrawWaitEffect(eProcess.CONFIRM_BUY_PARTS);

					// 無効化.
					m_ItemWindow[(int)eWindow.SELECT_PARTS].SetDisableTime(0.5f);

					SetTryWear(selectPartsId);

					//! @brief 見た目切換が有効の場合のみ特殊パーツ表示をする.
					if(m_ChangeLookPartsFlag)
					{
						// 特殊パーツ表示をする.
						SetDispSpecialParts(selectPartsId);
					}

					// 購入確認中は別装備で反映ボタンを無効化する.
					SetDisableChangeEquipToLookButton(true);

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

					m_InputEnable = false;
					return;
				}
			}
			else if(m_TouchPartsID != touchPartsId)
			{
				// 見た目モード.
				if(m_ChangeLookPartsFlag && !m_ChangeParamPartsFlag)
				{
					// Hover in look mode only updates the name, where -1 (nothing under the
					// cursor) falls back to the equipped part. Leaving hover (previous value set,
					// now -1) also refreshes the copy-to-look button.
					int tempTouchID = (touchPartsId == -1) ? m_SelectPartsList[m_SelectPointDecideTotalIndex] : touchPartsId;
					int cacheTouchID = (m_TouchPartsID == -1) ? m_SelectPartsList[m_SelectPointDecideTotalIndex] : m_TouchPartsID;
					bool catchSelectPartsID = (touchPartsId == -1 && cacheTouchID != -1) ? true : false;

					m_TouchPartsID = touchPartsId;
					EditPartsData editParams;
					editParams = (tempTouchID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(tempTouchID) : null;

					string partsName = (editParams != null) ? editParams.Name : string.Empty;
					SetPartsNameText(partsName);
					if(catchSelectPartsID)
					{
						SetDisableChangeEquipToLookButton();
					}
				}
				// パラメータ編集モードで.
				else if(m_ChangeParamPartsFlag)
				{
					// Hover in parameter mode previews the stat change: GetPartsParam(hovered,
					// true) minus GetPartsParam(previous, false), where -1 on either side means
					// the equipped part. When the hover leaves the list (touchPartsId -1), the
					// diff goes back to 0.
					int tempTouchID = (touchPartsId == -1) ? m_SelectPartsParamList[m_SelectPointDecideTotalIndex] : touchPartsId;
					int cacheTouchID = (m_TouchPartsID == -1) ? m_SelectPartsParamList[m_SelectPointDecideTotalIndex] : m_TouchPartsID;

					//---
					//! @brief 変更前のパーツ・ステータス.
					int[] resultPartsParam = GetPartsParam(cacheTouchID, false);
					//! @brief 変更後のパーツ・ステータス.
					int[] assimilatePartsParam = GetPartsParam(tempTouchID, true);
					//! @brief TouchOutした時.
					bool catchSelectPartsID = (touchPartsId == -1 && cacheTouchID != -1) ? true : false;

					//! @brief 値を代入：減算か加算なので.
					for(int i = 0; i < 6; i++)
					{
						//! @brief 装着時に初期化.
						if(tempTouchID == m_SelectPartsParamList[m_SelectPointDecideTotalIndex] && touchPartsId != m_SelectPartsParamList[m_SelectPointDecideTotalIndex])
						{
							m_PartsAddParam[i] = 0;
						}
						else
						{
							m_PartsAddParam[i] = assimilatePartsParam[i] - resultPartsParam[i];
						}
					}
					//---

					m_TouchPartsID = touchPartsId;

					EditPartsData editParams;
					editParams = (tempTouchID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(tempTouchID) : null;

					string partsName = (editParams != null) ? editParams.Name : string.Empty;
					SetPartsNameText(partsName);

					// 特殊パーツ表示.
					SetDispSpecialParts(tempTouchID, catchSelectPartsID);
					//
					//! @brief パラメータ表示も更新.
					m_InterfaceEditParam.ChangeDisp(m_PartsParam[(int)ePartsParam.STAMINA],
									m_PartsParam[(int)ePartsParam.GUTS],
									m_PartsParam[(int)ePartsParam.LASTING_NECK],
									m_PartsParam[(int)ePartsParam.LASTING_ARM],
									m_PartsParam[(int)ePartsParam.LASTING_WAIST],
									m_PartsParam[(int)ePartsParam.LASTING_LEG],
									m_PartsAddParam[(int)ePartsParam.STAMINA],
									m_PartsAddParam[(int)ePartsParam.GUTS],
									m_PartsAddParam[(int)ePartsParam.LASTING_NECK],
									m_PartsAddParam[(int)ePartsParam.LASTING_ARM],
									m_PartsAddParam[(int)ePartsParam.LASTING_WAIST],
									m_PartsAddParam[(int)ePartsParam.LASTING_LEG],
									m_PartsParamAttack,
									m_PartsParamDefense,
									m_ComboID
									);

					// 変更後に装備変更した場合は更新する必要がある.
					if(catchSelectPartsID)
					{
						SetDisableChangeEquipToLookButton();
					}
					//---
				}
			}

			//! @brief スワイプ入力.
			m_InputEnable &= (m_ItemWindow[index0].IsInput() ? false : true);
			//
			m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].Update(true);
			m_Scroll[(int)eSwipe.SCROLL_ITEM_WINDOW] = m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].GetScrollH();
			m_ItemWindow[index0].SetScrollH(m_Scroll[(int)eSwipe.SCROLL_ITEM_WINDOW]);
			m_InputEnable &= (m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].IsInput() ? false : true);
			//---
			m_EnableLeft = m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].IsScrollMaxH() ? false : true;
			m_Button[(int)eButton.SELECT_PARTS_L].gameObject.SetActive(m_EnableLeft);
			m_Button[(int)eButton.SELECT_PARTS_TOP].gameObject.SetActive(m_EnableLeft);
			//
			m_EnableRight = m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].IsScrollMinH() ? false : true;
			m_Button[(int)eButton.SELECT_PARTS_R].gameObject.SetActive(m_EnableRight);
			m_Button[(int)eButton.SELECT_PARTS_END].gameObject.SetActive(m_EnableRight);
			//
			if(m_EnableLeft && !(m_Button[(int)eButton.SELECT_PARTS_L].IsAnim(0)))
			{
				m_Button[(int)eButton.SELECT_PARTS_L].AnimPlay(0);
			}
			if(m_EnableRight && !(m_Button[(int)eButton.SELECT_PARTS_R].IsAnim(0)))
			{
				m_Button[(int)eButton.SELECT_PARTS_R].AnimPlay(0);
			}
			if(m_EnableLeft && !(m_Button[(int)eButton.SELECT_PARTS_TOP].IsAnim(0)))
			{
				m_Button[(int)eButton.SELECT_PARTS_TOP].AnimPlay(0);
			}
			if(m_EnableRight && !(m_Button[(int)eButton.SELECT_PARTS_END].IsAnim(0)))
			{
				m_Button[(int)eButton.SELECT_PARTS_END].AnimPlay(0);
			}
		}

		// プレビューが変わってしまうので有効化させておく.
		m_Connect.m_EnableControl3D = true;
	}

	//! @brief	プロセス更新・購入で出たパーツ.
	private void UpdateConfirmBuyParts()
	{
		//! @brief 購入ウィンドウ上では親の入力を無効化しておく.
		m_Connect.m_DisableParentInput = true;
		// Each frame a 100-second disable time is set again, which keeps the item window locked
		// while the dialog stays open. Every closing path sets 0.5 instead.
		int itemWinNo = 0;

		// 開始.
		if(!m_InitProcess)
		{
			//! @brief 別装備で反映ボタンの無効化.
			SetDisableChangeEquipToLookButton(true);
			m_InitProcess = true;
		}

		// 無効化更新.
		m_ItemWindow[itemWinNo].SetDisableTime(100.0f);

		//! @param retConfirm cancel yes no.
		m_InputEnable &= m_WindowConfirmBody.UpdateInput(m_InputEnable) ? false : true;
		// The dialog reports through its own ConnectData. INPUT_BUTTON means one of its buttons
		// was used.
		WindowConfirmBody.ConnectData connect = m_WindowConfirmBody.GetConnectData();

		switch(connect.m_Condition)
		{
		case WindowConfirmBody.eCondition.INPUT_BUTTON:
			//! @brief スプライトを購入する前のに戻しておく.
			int buyItemID = m_BeforeParts;
			// Before restoring, an open palette closes if the part shown before the preview has no
			// colors; otherwise its cursor returns to that part's color.
			EditPartsData selectData = (buyItemID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(buyItemID) : null;

			if(m_OnWindowColor)
			{
				if(selectData == null || !(selectData.ColorFlag))
				{
					SetDispColorPalette(false, true);
					m_Button[(int)eButton.SET_COLOR_PALETTE].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.BUTTON_SET_COLOR_PALETTE_WINDOW_OFF]);
					m_OnWindowColor = false;
				}
				else
				{
					// カラー対応パーツならば.
					int catchColorIndex = (int)eLayout.SELECT_COLOR_ICON_01 + m_BeforeColor;
					m_Sprite[(int)eSprite.SELECT_COLOR_CURSOR].SetPosition(m_SpriteInit[catchColorIndex].m_Rect.x, m_SpriteInit[catchColorIndex].m_Rect.y, m_SpriteInit[catchColorIndex].m_Depth - 1.5f);
				}
			}

			// Buying with money or gold reports BUY_PARTS with the shop item ID, then falls
			// through to the same restore a cancel gets.
			if(connect.m_Input == WindowConfirmBody.eInput.BUY_MONEY)
			{
				m_Connect.m_Condition = eCondition.BUY_PARTS;

				//! @brief 購入IDからどのアイテムIDか判定する.
				m_Connect.m_BuyItemID = connect.m_ShopItemID;

				Debug.Log("Buy parts money : parts id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
			}
			else if(connect.m_Input == WindowConfirmBody.eInput.BUY_GOLD)
			{
				m_Connect.m_Condition = eCondition.BUY_PARTS;

				//! @brief 購入IDからどのアイテムIDか判定する.
				m_Connect.m_BuyItemID = connect.m_ShopItemID;
				
				Debug.Log("Buy parts gold : parts id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
			}
			else if(connect.m_Input == WindowConfirmBody.eInput.PURCHASE_YES)
			{
				//! @brief ウィンドウ越えに値を渡す.
				m_Connect.m_Condition = eCondition.PLAY_PURCHASE;

				//! @birief 変数は、着せ替え再生バグを除去する.
				m_Connect.m_SelectItemID = m_TempSelectItem;
				// PURCHASE_YES hands over the candidate plus the part, color and category shown
				// before the preview, then leaves the switch with no restore and no state change.
				// PURCHASE_NO only logs and also stays in this state.
				m_Connect.m_OldPartsID = m_BeforeParts;
				m_Connect.m_OldColorID = m_BeforeColor;
				m_Connect.m_OldPartsCategory = m_BeforePartsCategory;

				// デバッグ.
				Debug.Log("Trans purchase : div[" + MonoSingleton<UserData>.instance.IsDressup + "] mode[" + MonoSingleton<UserData>.instance.EditPartsSelectMode + "] look flg[" + m_ChangeLookPartsFlag + "] param flg[" + m_ChangeParamPartsFlag + "] body id[" + m_TempSelectItem + "] old[" + m_Connect.m_OldPartsID + "] old color[" + m_Connect.m_OldColorID + "] old category[" + m_Connect.m_OldPartsCategory + "] point[" + m_Connect.m_PointID + "] decide point[" + m_Connect.m_PointDecideID + "]"); 
				break;
			}
			else if(connect.m_Input == WindowConfirmBody.eInput.PURCHASE_NO)
			{
				Debug.Log("Don't trans purchase : body id[" + m_TempSelectItem + "]");
				break;
			}

			//! @brief プロファイル情報はすぐに切り替える.
			SetDispSpecialParts(buyItemID);
			
			//! @brief アイテムウィンドウはプロセス処理で相殺する.
			m_ItemWindow[itemWinNo].SetDisableTime(0.5f);

			// The preview is undone on the next UpdateInput through m_RequestChangeBeforeParts.
			// This frame requests the switch back to the parts list.
			m_RequestChangeBeforeParts = true;

			m_ProcessPlayAnimeStart = false;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;
			SetDrawWaitEffect(eProcess.SELECT_PARTS, true);

			// ステータス表示もここで再描画する.
			m_InterfaceEditParam.ChangeDisp(m_PartsParam[(int)ePartsParam.STAMINA],
								m_PartsParam[(int)ePartsParam.GUTS],
								m_PartsParam[(int)ePartsParam.LASTING_NECK],
								m_PartsParam[(int)ePartsParam.LASTING_ARM],
								m_PartsParam[(int)ePartsParam.LASTING_WAIST],
								m_PartsParam[(int)ePartsParam.LASTING_LEG],
								m_PartsAddParam[(int)ePartsParam.STAMINA],
								m_PartsAddParam[(int)ePartsParam.GUTS],
								m_PartsAddParam[(int)ePartsParam.LASTING_NECK],
								m_PartsAddParam[(int)ePartsParam.LASTING_ARM],
								m_PartsAddParam[(int)ePartsParam.LASTING_WAIST],
								m_PartsAddParam[(int)ePartsParam.LASTING_LEG],
								m_PartsParamAttack,
								m_PartsParamDefense,
								m_ComboID
								);
			break;
		// コンプリートセットの処理.
		case WindowConfirmBody.eCondition.SELECT_DECIDE:
			// Opening the set dialog from the buy dialog records CONFIRM_BUY_PARTS as the state to
			// return to.
			m_InputEnable = false;

			//! @brief プロセスを状態確認する前に保持しておく.
			m_PrevProcess = m_Process;

			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = false;
			m_ProcessClearDraw = false;
			SetDrawWaitEffect(eProcess.CONFIRM_COMP_SET, true);

			// 無効化.
			m_ItemWindow[itemWinNo].SetDisableTime(0.5f);
			break;
		}

		// カラーパレット機能.
		for(int i = (int)eButton.SET_COLOR_PALETTE; i <= (int)eButton.SET_COLOR_PALETTE; i++)
		{
			if(m_InputEnable)
			{
				if(!m_DisableInputAreaOverButton)
				{
					if(m_Button[i].IsButton())	// セット.
					{
						// The palette toggle and icon picks work as on the parts list, except that
						// a picked color applies to the previewed part m_TempSelectItem.
						m_InputEnable = false;

						m_Sprite[(int)eSprite.SELECT_COLOR_WINDOW].transform.localScale = Vector3.one;
						//
						BattleConst.eEditPartsType partsType = TOTAL_POINT_TO_TYPE_TABLE[m_SelectPointDecideTotalIndex];
						int colorId = MonoSingleton<UserData>.instance.GetEditPartsIdColor(partsType);
						int catchColorIndex = (int)eLayout.SELECT_COLOR_ICON_01 + colorId;
						m_Sprite[(int)eSprite.SELECT_COLOR_CURSOR].SetPosition(m_SpriteInit[catchColorIndex].m_Rect.x, m_SpriteInit[catchColorIndex].m_Rect.y, m_SpriteInit[catchColorIndex].m_Depth - 1.5f);

						if(!m_OnWindowColor)
						{
							SetDispColorPalette(true, true);
							m_Button[(int)eButton.SET_COLOR_PALETTE].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.BUTTON_SET_COLOR_PALETTE_WINDOW_ON]);
							m_OnWindowColor = true;
						}
						else
						{
							SetDispColorPalette(false, true);
							m_Button[(int)eButton.SET_COLOR_PALETTE].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.BUTTON_SET_COLOR_PALETTE_WINDOW_OFF]);
							m_OnWindowColor = false;
						}

						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
						break;
					}
					else if(m_Button[i].IsDown())
					{
						m_InputEnable = false;
						break;
					}
				}
			}
		}
		//!---
		if(m_InputEnable)
		{
			if(m_OnWindowColor)
			{
				if(m_OnColorIndex == -1)
				{
					if(Input.GetMouseButtonDown(0))
					{
						Vector3 mousePos = new Vector3(Input.mousePosition.x, 
												Screen.height - Input.mousePosition.y, 
												0);

						for(int i = (int)eLayout.SELECT_COLOR_ICON_01; i <= (int)eLayout.SELECT_COLOR_ICON_06; i++)
						{
							if(m_Sprite[i].IsInside(mousePos.x, mousePos.y))
							{
								m_InputEnable = false;
								m_OnColorIndex = i;
								return;
							}
						}
					}
				}
				else
				{
					if(Input.GetMouseButtonUp(0))
					{
						m_InputEnable = false;

						Vector3 mousePos = new Vector3(Input.mousePosition.x, 
												Screen.height - Input.mousePosition.y, 
												0);

						for(int i = (int)eLayout.SELECT_COLOR_ICON_01; i <= (int)eLayout.SELECT_COLOR_ICON_06; i++)
						{
							if(m_Sprite[i].IsInside(mousePos.x, mousePos.y))
							{
								if(m_OnColorIndex == i)
								{
									// 設定.
									m_Connect.m_PartsId = m_TempSelectItem;
									m_Connect.m_PartsColor = i-(int)eLayout.SELECT_COLOR_ICON_01;
									m_Connect.m_Condition = eCondition.SELECT_PARTS;

									// カーソル位置も調整しておく.
									m_Sprite[(int)eSprite.SELECT_COLOR_CURSOR].SetPosition(m_SpriteInit[i].m_Rect.x, m_SpriteInit[i].m_Rect.y, m_SpriteInit[i].m_Depth - 1.5f);

									MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
								}
								break;
							}
						}
						
						m_OnColorIndex = -1;
						return;
					}
				}
			}
		}

		// プレビューが変わってしまうので有効化させておく.
		m_Connect.m_EnableControl3D = true;
	}

	//! @brief	プロセス更新・前回の確認.
	private void UpdateConfirmChangeEquipToLook()
	{
		//! @brief 確認ウィンドウ上では親の入力を無効化しておく.
		m_Connect.m_DisableParentInput = true;
		int itemWinNo = 0;

		// 開始.
		if(!m_InitProcess)
		{
			m_InitProcess = true;
		}

		// 無効化更新.
		m_ItemWindow[itemWinNo].SetDisableTime(100.0f);

		// いいえ.
		for(int i = (int)eButton.CHANGE_EQUIP_TO_LOOK_NO; i <= (int)eButton.CHANGE_EQUIP_TO_LOOK_NO; i++)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsButton())
				{
					// No returns to the saved state and re-checks whether the copy button should
					// be enabled.
					m_InputEnable = false;

					m_ProcessPlayAnimeStart = false;
					m_ProcessPlayAnimeEnd = true;
					m_ProcessClearDraw = true;
					// m_ConfirmParamToLookProcess is the state in which the copy button was
					// pressed.
					SetDrawWaitEffect(m_ConfirmParamToLookProcess, true);
					
					// アイテムウィンドウはプロセス処理で相殺する.
					m_ItemWindow[itemWinNo].SetDisableTime(0.5f);

					// クローズ.
					m_WindowConfirmMessage.Close(true);

					SetDisableChangeEquipToLookButton();

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if(m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		// はい.
		for(int i = (int)eButton.CHANGE_EQUIP_TO_LOOK_YES; i <= (int)eButton.CHANGE_EQUIP_TO_LOOK_YES; i++)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsButton())
				{
					m_InputEnable = false;

					m_ProcessPlayAnimeStart = false;
					m_ProcessPlayAnimeEnd = true;
					m_ProcessClearDraw = true;
					SetDrawWaitEffect(m_ConfirmParamToLookProcess, true);
					
					// アイテムウィンドウはプロセス処理で相殺する.
					m_ItemWindow[itemWinNo].SetDisableTime(0.5f);

					// クローズ.
					m_WindowConfirmMessage.Close(true);

					//! @brief 装備中の格好ボタンをセットする.
					m_Connect.m_Condition = eCondition.CHANGE_PARTS_PARAM_TO_LOOK;

					// Yes only reports CHANGE_PARTS_PARAM_TO_LOOK, and the copy happens outside
					// this method. SetChangeEquipToLook is the public method that performs it. The
					// button stays disabled meanwhile.
					SetDisableChangeEquipToLookButton(true);

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if(m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}

		// プレビューが変わってしまうので有効化させておく.
		m_Connect.m_EnableControl3D = true;
	}

	//! @brief	プロセス更新・完全セットの確認.
	private void UpdateConfirmCompSet()
	{
		//! @brief 確認ウィンドウ上では親の入力を無効化しておく.
		m_Connect.m_DisableParentInput = true;

		int itemWinNo = 0;

		// 開始.
		if(!m_InitProcess)
		{
			m_InitProcess = true;
		}

		// 無効化更新.
		m_ItemWindow[itemWinNo].SetDisableTime(100.0f);

		//! @param retConfirm cancel yes no.
		m_InputEnable &= m_WindowConfirmCompSet.UpdateInput(m_InputEnable) ? false : true;
		// Any button in the set dialog closes it and returns to m_PrevProcess, either the parts
		// list or the buy dialog.
		WindowConfirmCompSet.ConnectData connect = m_WindowConfirmCompSet.GetConnectData();

		switch(connect.m_Condition)
		{
		case WindowConfirmCompSet.eCondition.INPUT_BUTTON:
			m_ProcessPlayAnimeStart = false;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;
			SetDrawWaitEffect(m_PrevProcess, true);
			
			// アイテムウィンドウはプロセス処理で相殺する.
			m_ItemWindow[itemWinNo].SetDisableTime(0.5f);
			break;
		}
	}

	//! @brief	描画処理.
	private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
	{
		// 現在のプロセスをキャンセル対象にする.
		if(m_Process != eProcess.NULL)
		{
			// The state current at the call is marked for clearing. A call made during WAIT_EFFECT
			// marks WAIT_EFFECT, which clearing ignores.
			m_CancelProcessFlag[(int)m_Process] = true;
		}

		// 何をコールしたのか.
		switch(nextProcess)
		{
		// The next screen is built now, in the same frame, and its method may set m_Process; that
		// value is overwritten just below.
		case eProcess.SELECT_POINT:
			SetDispSelectPoint(changeProcess);
			break;
		case eProcess.SELECT_UNIT:
			SetDispSelectUnit(changeProcess);
			break;
		case eProcess.SELECT_PARTS:
			SetDispSelectParts(changeProcess);
			break;
		case eProcess.CONFIRM_BUY_PARTS:
			SetDispConfirmBuyParts(changeProcess);
			break;
		case eProcess.CONFIRM_CHANGE_EQUIP_TO_LOOK:
			SetDispConfirmChangeEquipToLook(changeProcess);
			break;
		case eProcess.CONFIRM_COMP_SET:
			SetDispConfirmCompSet(changeProcess);
			break;
		}

		// エフェクト.
		m_Process = eProcess.WAIT_EFFECT;
		// UpdateWaitEffect switches to this state on the next update.
		m_NextProcess = nextProcess;
		m_ProcessTimer = 0.0f;
	}

		//! @brief	箇所ポイント選択.
		private void SetDispSelectPoint(bool changeProcess = false)
		{
			// 箇所ポイント選択.
			for(int i = (int)eButton.SELECT_POINT_L; i <= (int)eButton.SELECT_POINT_R; i++)
			{
				// Shows the area arrows and area buttons with no toggle on, and places the buttons
				// from the saved scroll. SetDispButtonPartsDecide(SELECT_POINT) then hides every
				// detailed-slot button.
				m_Button[i].gameObject.SetActive(true);
			}
			for(int i = (int)eButton.SELECT_A_01; i <= (int)eButton.SELECT_A_06; i++)
			{
				m_Button[i].gameObject.SetActive(true);
			}
			for(int i = (int)eButton.SELECT_A_01; i <= (int)eButton.SELECT_A_06; i++)
			{
				m_Button[i].ClearToggle();
			}
			UpdatePartsButton(false);

			// 箇所詳細ポイント選択.
			SetDispButtonPartsDecide(eProcess.SELECT_POINT);

			Rect enableArea = m_RotationScrollRect;
			enableArea.height = 640.0f;
			m_InputSwipe[(int)eSwipe.ROTATION_PARTS].SetEnableArea(enableArea);

			// 部位の値.
			SetPartsNameText(string.Empty);
			// The part count and name are cleared. The parameter panel shows the full equipped
			// totals with no diff.
			m_PartsNum = 0;
			m_Number[(int)eNumber.PARTS_NUM].ChangeDisp(m_PartsNum);

			//! @brief インターフェースの表示.
			for(int i = 0; i < 6; i++)
			{
				m_PartsAddParam[i] = 0;
			}

			//! @brief　ベースパラメータのみ更新しておく.
			m_PartsParam = null;
			// 編集部位なしを指定.
			m_PartsParam = GetUserEditParam(-1);
			//
			m_InterfaceEditParam.ChangeDisp(m_PartsParam[(int)ePartsParam.STAMINA],
							m_PartsParam[(int)ePartsParam.GUTS],
							m_PartsParam[(int)ePartsParam.LASTING_NECK],
							m_PartsParam[(int)ePartsParam.LASTING_ARM],
							m_PartsParam[(int)ePartsParam.LASTING_WAIST],
							m_PartsParam[(int)ePartsParam.LASTING_LEG],
							m_PartsAddParam[(int)ePartsParam.STAMINA],
							m_PartsAddParam[(int)ePartsParam.GUTS],
							m_PartsAddParam[(int)ePartsParam.LASTING_NECK],
							m_PartsAddParam[(int)ePartsParam.LASTING_ARM],
							m_PartsAddParam[(int)ePartsParam.LASTING_WAIST],
							m_PartsAddParam[(int)ePartsParam.LASTING_LEG],
							m_PartsParamAttack,
							m_PartsParamDefense,
							m_ComboID
							);

			// ラジアルボタン.
			m_Scroll[(int)eSwipe.ROTATION_DECIDE_PARTS] = 0;
			
			// プロセス.
			m_Process = eProcess.SELECT_UNIT;
		}

		//! @brief	箇所詳細ポイント選択.
		private void SetDispSelectUnit(bool changeProcess= false)
		{
			// タイトルウィンドウ.
			m_Canvas.enabled = true;

			m_Process = eProcess.SELECT_UNIT;

			// The decide calculator gets one entry per button in the area row, back included. For
			// skin or package the count is 0.
			Vector2 rotIconSize = m_ButtonSize[(int)eButtonSize.DECIDE_PARTS_OFF];
			int rotNo = (int)eRotCalc.BUTTON_DECIDE_PARTS;
			m_RotCalc[rotNo].ClearList();
			for(int i = PARTS_DECIDE_TABLE[m_SelectPoint, 0]; i < PARTS_DECIDE_TABLE[m_SelectPoint, 0] + PARTS_DECIDE_TABLE[m_SelectPoint, 1]; i++)
			{
				m_RotCalc[rotNo].AddList(rotIconSize, null);
			}

			//# スクロールバー系.
			int itemWinScene = (int)eSwipe.ROTATION_PARTS;
			Rect enableArea = m_RotationScrollRect;
			m_InputSwipe[itemWinScene].SetEnableArea(enableArea);
			itemWinScene = (int)eSwipe.ROTATION_DECIDE_PARTS;
			// The decide-button swipe range runs from minus the calculator's total width up to 0,
			// starting from the saved m_Scroll value.
			float maxH2 = m_RotCalc[(int)eRotCalc.BUTTON_DECIDE_PARTS].GetTotalSizeH() * -1;	//! 40 * 10
			float minH2 = 0;	//! 0
			m_InputSwipe[itemWinScene].ResetScroll();
			m_InputSwipe[itemWinScene].SetScrollLoop(true, true);
			m_InputSwipe[itemWinScene].SetEnableArea(m_RotationScrollRect);
			m_InputSwipe[itemWinScene].Initialize(maxH2, minH2, m_Scroll[(int)eSwipe.ROTATION_DECIDE_PARTS], 0);
			//---
			// ユニットボタンの配置.
			if(m_SelectPoint != (int)eParts.UPPER)
			{
				// The icons return to their starting layout each time. COSTUME is hidden except in
				// the UPPER area.
				for(int i = 0; i < (int)eUnit.MAX; i++)
				{
					if(i != (int)eUnit.COSTUME)
					{
						m_UnitButton[i].localPosition = new Vector3(m_ButtonPosition[i].x, m_ButtonPosition[i].y, m_ButtonPosition[i].z);
					}
					else
					{
						m_UnitButton[i].gameObject.SetActive(false);
					}
				}
			}
			else
			{
				for(int i = 0; i < (int)eUnit.MAX; i++)
				{
					m_UnitButton[i].localPosition = new Vector3(m_ButtonPosition[i].x, m_ButtonPosition[i].y, m_ButtonPosition[i].z);
					m_UnitButton[i].gameObject.SetActive(true);
				}
			}

			// 箇所ボタン.
			for(int i = (int)eButton.SELECT_A_01; i <= (int)eButton.SELECT_A_06; i++)
			{
				m_Button[i].gameObject.SetActive(false);
			}
			// パーツ決定.
			if(PARTS_DECIDE_TABLE[m_SelectPoint, 1] != 0)
			{
				SetDispButtonPartsDecide(eProcess.SELECT_PARTS);
			}
			else
			{
				// Areas without detailed slots show only the standalone back button, shifted 140
				// to the left.
				m_Button[(int)eButton.SELECT_B_01_BACK].gameObject.SetActive(true);
				m_Button[(int)eButton.SELECT_B_01_BACK].SetPosOffset(-140.0f, 0.0f);
			}

			if(changeProcess)
			{
				//! @brief エディット部位表示数がリストを考慮して更新.
				UpdatePartsButton(false);
				UpdateDecidePartsButton(false);
			}
		}

	//! @brief	箇所詳細ポイント選択毎のパーツを選択する.
	private void SetDispSelectParts(bool changeProcess = false)
	{
		// Always true, so in parameter mode with dress-up the palette is always disabled below.
		bool catchEditSwitchMode = true;

		// ボタン・スクロールサイズ
		// 複数の処理からコールできるようにする.
		Vector2 rotIconSize = m_ButtonSize[(int)eButtonSize.DECIDE_PARTS_OFF];
		int rotNo = (int)eRotCalc.BUTTON_DECIDE_PARTS;
		m_RotCalc[rotNo].ClearList();
		for(int i = PARTS_DECIDE_TABLE[m_SelectPoint, 0]; i < PARTS_DECIDE_TABLE[m_SelectPoint, 0] + PARTS_DECIDE_TABLE[m_SelectPoint, 1]; i++)
		{
			m_RotCalc[rotNo].AddList(rotIconSize, null);
		}

		//! @brief ラジアル.
		int itemWinScene = (int)eSwipe.ROTATION_PARTS;
		Rect enableArea = m_RotationScrollRect;
		m_InputSwipe[itemWinScene].SetEnableArea(enableArea);

		itemWinScene = (int)eSwipe.ROTATION_DECIDE_PARTS;
		float maxH2 = m_RotCalc[(int)eRotCalc.BUTTON_DECIDE_PARTS].GetTotalSizeH() * -1;	//! 40 * 10
		float minH2 = 0;	//! 0
		m_InputSwipe[itemWinScene].ResetScroll();
		m_InputSwipe[itemWinScene].SetScrollLoop(true, true);
		m_InputSwipe[itemWinScene].SetEnableArea(m_RotationScrollRect);
		m_InputSwipe[itemWinScene].Initialize(maxH2, minH2, m_Scroll[(int)eSwipe.ROTATION_DECIDE_PARTS], 0);

		// The slot index comes from area and decide. Comparing it with the stored index tells
		// whether the slot changed.
		int arraySelectPartsTotalIndex = GetSelectDecidePartsTotalIndex();
		bool task = (m_SelectPointDecideTotalIndex != arraySelectPartsTotalIndex) ? true : false;

		int selectPartsID = 0;
		if(MonoSingleton<UserData>.instance.IsDressup)
		{
			// 編集モードの判定.
			if(MonoSingleton<UserData>.instance.EditPartsSelectMode == 0)
			{
				// 見た目モードならば.
				selectPartsID = m_SelectPartsList[arraySelectPartsTotalIndex];
			}
			else
			{
				// パラメータ編集モードならば.
				selectPartsID = m_SelectPartsParamList[arraySelectPartsTotalIndex];
			}
		}
		else
		{
			selectPartsID = m_SelectPartsList[arraySelectPartsTotalIndex];
		}

		int itemWinNo = 0;
		// 箇所が変わったらスクロールを戻す.
		int scrollAreaSelect = (int)eSwipe.SCROLL_ITEM_WINDOW;
		// A new slot restarts the list scroll at 0; otherwise the saved scroll is kept.
		if(task)
		{
			m_Scroll[scrollAreaSelect] = 0;
		}
		m_ItemWindow[itemWinNo].SetScrollH(m_Scroll[scrollAreaSelect]);

		// リスト情報.
		bool reinitialize = false;
		//
		if(m_SelectPointDecideTotalIndex != arraySelectPartsTotalIndex)
		{
			m_SelectPointDecideTotalIndex = arraySelectPartsTotalIndex;

			// リストの再生成化しているか.
			reinitialize = true;
		}
		if(m_OldUnit != m_SelectUnit)
		{
			m_OldUnit = m_SelectUnit;

			// リストの再生成化しているか.
			reinitialize = true;
		}

		// 再生成処理.
		if(reinitialize)
		{
			int[] partsIDList = CreatePartsIDList();
			m_ItemWindow[itemWinNo].Change(null, partsIDList, partsIDList.Length);
			m_ItemWindow[itemWinNo].SetCursor(selectPartsID);
			m_ItemWindow[itemWinNo].SetScrollH(0.0f);
		}
		//---

		// アイテムウィンドウ.
		m_ItemWindow[itemWinNo].SetVisible(true);

		itemWinScene = (int)eSwipe.SCROLL_ITEM_WINDOW;
		// Item window swipe: range from minus the window's maximum scroll up to 0, no looping,
		// inside the item window rect.
		float maxW2 = m_ItemWindow[(int)eWindow.SELECT_PARTS].GetMaxScrollX() * -1;
		float minW2 = 0;
		m_InputSwipe[itemWinScene].ResetScroll();
		m_InputSwipe[itemWinScene].SetScrollLoop(false, false);
		m_InputSwipe[itemWinScene].SetEnableArea(m_ItemWindowRect);
		m_InputSwipe[itemWinScene].Initialize(maxW2, minW2, m_Scroll[(int)eSwipe.SCROLL_ITEM_WINDOW], 0);

		//! @brief 送りボタン連動.
		int removeButton = (int)eSwipe.SCROLL_ITEM_WINDOW;
		int tempPartsID = selectPartsID;
		EditPartsData tempdata = (tempPartsID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(tempPartsID) : null;
		//---
		// 領域が変化しているので更新する必要がある.
		m_EnableLeft = m_InputSwipe[removeButton].IsScrollMaxH() ? false : true;
		m_EnableRight = m_InputSwipe[removeButton].IsScrollMinH() ? false : true;
		//
		m_Button[(int)eButton.SELECT_PARTS_L].gameObject.SetActive(m_EnableLeft);
		m_Button[(int)eButton.SELECT_PARTS_R].gameObject.SetActive(m_EnableRight);
		//
		m_Button[(int)eButton.SELECT_PARTS_TOP].gameObject.SetActive(m_EnableLeft);
		m_Button[(int)eButton.SELECT_PARTS_END].gameObject.SetActive(m_EnableRight);

		// SORT_HAVE is shown again here because ClearDrawSelectParts deactivates it.
		m_Button[(int)eButton.SORT_HAVE].gameObject.SetActive(true);

		// ソートのソフトウェアスプライトを表示に切り替える.
		SetDispButtonSortHaveParts();

		//! @brief ボタン表示.
		// 箇所詳細ポイント選択ボタン.
		if(PARTS_DECIDE_TABLE[m_SelectPoint, 1] == 0)
		{
			// 箇所詳細ポイントの数がなければ.
			for(int i = (int)eButton.SELECT_A_01; i <= (int)eButton.SELECT_A_06; i++)
			{
				m_Button[i].gameObject.SetActive(false);
			}
			m_Button[(int)eButton.SELECT_B_01_BACK].gameObject.SetActive(true);
			m_Button[(int)eButton.SELECT_B_01_BACK].SetPosOffset(-140.0f, 0.0f);
		}
		else
		{
			// 箇所詳細ポイントの数があれば.
			for(int i = (int)eButton.SELECT_A_01; i <= (int)eButton.SELECT_A_06; i++)
			{
				m_Button[i].gameObject.SetActive(false);
			}
			for(int i = (int)eButton.SELECT_A_01; i <= (int)eButton.SELECT_A_06; i++)
			{
				m_Button[i].ClearToggle();
			}
		}

		//! @brief カラーパレット機能.
		bool activeState = (tempdata != null && tempdata.ColorFlag) ? false : true;
		activeState |= m_DisableInputButtonColorPalette;
		if(MonoSingleton<UserData>.instance.IsDressup)
		{
			if(MonoSingleton<UserData>.instance.EditPartsSelectMode != 0)
			{
				activeState |= catchEditSwitchMode;
			}
		}
		m_Button[(int)eButton.SET_COLOR_PALETTE].gameObject.SetActive(true);
		m_Button[(int)eButton.SET_COLOR_PALETTE].SetDisable(activeState);
		//---

		// 箇所詳細ポイント選択ボタン.
		SetDispButtonPartsDecide(eProcess.SELECT_PARTS);

		if(changeProcess)
		{
			//! @brief エディット部位表示数がリストを考慮して更新.
			UpdatePartsButton(false);
			UpdateDecidePartsButton(false);
		}

		int selectPartsIDName = selectPartsID;
		EditPartsData selectData = (selectPartsIDName >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(selectPartsIDName) : null;

		//! @brief	パーツ名・パーツステータス.
		if(selectData != null)
		{
			SetPartsNameText(selectData.Name);
		}

		//! @brief インターフェースの表示.
		m_PartsNum = m_PartsMax;
		for(int i = 0; i < 6; i++)
		{
			m_PartsAddParam[i] = 0;
		}

		m_PartsParam = null;
		m_PartsParam = GetUserEditParam(-1);

		//! @brief　ベースパラメータのみ更新しておく.
		m_Number[(int)eNumber.PARTS_NUM].ChangeDisp(m_PartsNum);
		//
		m_InterfaceEditParam.ChangeDisp(m_PartsParam[(int)ePartsParam.STAMINA],
						m_PartsParam[(int)ePartsParam.GUTS],
						m_PartsParam[(int)ePartsParam.LASTING_NECK],
						m_PartsParam[(int)ePartsParam.LASTING_ARM],
						m_PartsParam[(int)ePartsParam.LASTING_WAIST],
						m_PartsParam[(int)ePartsParam.LASTING_LEG],
						m_PartsAddParam[(int)ePartsParam.STAMINA],
						m_PartsAddParam[(int)ePartsParam.GUTS],
						m_PartsAddParam[(int)ePartsParam.LASTING_NECK],
						m_PartsAddParam[(int)ePartsParam.LASTING_ARM],
						m_PartsAddParam[(int)ePartsParam.LASTING_WAIST],
						m_PartsAddParam[(int)ePartsParam.LASTING_LEG],
						m_PartsParamAttack,
						m_PartsParamDefense,
						m_ComboID
						);

		// 特殊パーツ表示をする.
		if(MonoSingleton<UserData>.instance.IsDressup)
		{
			// Special parts are evaluated only in parameter mode or without dress-up. In look mode
			// the earlier values remain.
			if(MonoSingleton<UserData>.instance.EditPartsSelectMode != 0)
			{
				SetDispSpecialParts(selectPartsID);
			}
		}
		else
		{
			SetDispSpecialParts(selectPartsID);
		}

		//! @brief TouchOut前の値を保持しているので初期化.
		m_TouchPartsID = -1;

		//! @brief	プロセス.
		if(m_Process != eProcess.SELECT_UNIT)
		{
			// When called from SELECT_UNIT the state is left unchanged. Callers going through
			// SetDrawWaitEffect overwrite it anyway.
			m_Process = eProcess.SELECT_PARTS;
		}
	}

	//! @brief	ディスプレイ購入関連.
	private void SetDispConfirmBuyParts(bool changeProcess = false)
	{
		// Opens the buy dialog again for the candidate in m_TempSelectItem.
		bool hasEditTab = m_ChangeParamPartsFlag ? true : false;
		m_WindowConfirmBody.Open(m_TempSelectItem, m_TempItemDisable, hasEditTab, true);

		//! @brief	プロセス.
		m_Process = eProcess.CONFIRM_BUY_PARTS;
	}
		
	private void SetDispConfirmChangeEquipToLook(bool changeProcess = false)
	{
		// The confirm dialog is a 500 by 220 window centred at (480, 320) in the 960 by 640
		// layout.
		m_WindowConfirmMessage.SetPosition(480.0f, 320.0f, -1.0f);
		m_WindowConfirmMessage.SetSize(500.0f, 220.0f);

		// 確認ボタン.
		for(int i = (int)eButton.CHANGE_EQUIP_TO_LOOK_NO; i <= (int)eButton.CHANGE_EQUIP_TO_LOOK_YES; i++)
		{
			m_Button[i].SetVisible(true);
			MenuCommon.SetGameObjectPosXY(m_Button[i].transform, 0f , 0f);
		}

		// 確認メッセージ.
		string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TBE_QUESTION_ADJUST_PARAM_SET_TO_LOOK_EDIT);
		for(int i = (int)eText.CONFIRM_CHANGE_EQUIP_TO_LOOK; i <= (int)eText.CONFIRM_CHANGE_EQUIP_TO_LOOK; i++)
		{
			m_Text[i].SetVisible(true);
			m_Text[i].SetText(text);
			m_Text[i].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[i].gameObject.layer = 27;
			m_Text[i].SetPosition(new Vector2(480.0f, 290.0f));
		}

		//! @brief	メッセージウィンドウ.
		m_WindowConfirmMessage.Open(string.Empty, true);

		//! @brief	プロセス.
		m_Process = eProcess.CONFIRM_CHANGE_EQUIP_TO_LOOK;
	}
		
	private void SetDispConfirmCompSet(bool changeProcess = false)
	{
		// Opens with the four-slot ID list and the index chosen from a COMP button or left by
		// SetDispSpecialParts.
		m_WindowConfirmCompSet.Open(m_SelectCompIDList, m_SelectCompIndex, true);

		//! @brief	プロセス.
		m_Process = eProcess.CONFIRM_COMP_SET;
	}

	//! @brief	クリア描画処理.
	private void ClearDrawSelectPoint()
	{
		// Hides only the area arrows. SetDispSelectUnit and SetDispSelectParts hide the area
		// buttons.
		for(int i = (int)eButton.SELECT_POINT_L; i <= (int)eButton.SELECT_POINT_R; i++)
		{
			m_Button[i].gameObject.SetActive(false);
		}
	}

	//! @brief	クリア描画処理.
	private void ClearDrawSelectUnit()
	{
		// タイトルウィンドウ.
		m_Canvas.enabled = false;
	}

	//! @brief	クリア描画処理.
	private void ClearDrawSelectParts()
	{
		// 特殊パーツアイコンを非表示.
		for(int i = (int)eSprite.ICON_SPECIAL_PARTS; i <= (int)eSprite.ICON_SPECIAL_PARTS; i++)
		{
			// Hides everything SetDispSelectParts shows: special icon, set buttons, arrows and
			// sort button, palette button and item window. The palette sprites are deactivated
			// without animation.
			m_Sprite[i].gameObject.SetActive(false);
		}

		// コンプセットボタン.
		for(int i = (int)eButton.COMP_EXPLAIN_00; i <= (int)eButton.COMP_EXPLAIN_03; i++)
		{
			m_Button[i].SetVisible(false);
		}
		// パーツ選択・詳細切切り替えボタン.
		for(int i = (int)eButton.SELECT_PARTS_L; i <= (int)eButton.SORT_HAVE; i++)
		{
			m_Button[i].gameObject.SetActive(false);
		}
		// 編集窓.
		for(int i = (int)eButton.SET_COLOR_PALETTE; i <= (int)eButton.SET_COLOR_PALETTE; i++)
		{
			m_Button[i].gameObject.SetActive(false);
		}

		//! @brief アイテムウィンドウ.
		for(int i = (int)eWindow.SELECT_PARTS; i <= (int)eWindow.SELECT_PARTS; i++)
		{
			m_ItemWindow[i].SetVisible(false);
		}

		// カラーパレット機能.
		SetDispColorPalette(false, false);
	}

	//! @brief	クリア描画処理.
	private void ClearDrawConfirmBuyParts()
	{
	}
	
	private void ClearDrawConfirmChangeEquipToLook()
	{
		// 別装備で反映ウィンドウ・ボタン.
		for(int i = (int)eButton.CHANGE_EQUIP_TO_LOOK_NO; i <= (int)eButton.CHANGE_EQUIP_TO_LOOK_YES; i++)
		{
			m_Button[i].SetVisible(false);
		}
		for(int i = (int)eText.CONFIRM_CHANGE_EQUIP_TO_LOOK; i <= (int)eText.CONFIRM_CHANGE_EQUIP_TO_LOOK; i++)
		{
			m_Text[i].SetVisible(false);
		}
	}
	
	private void ClearDrawConfirmCompSet()
	{
	}
	
	//! @brief	パラメータ.
	
	//! @brief パラメータ初期化処理.
	private void InitParam()
	{
		// 扱いやすいように見た目に関わるキャッシュを保存する.
		{
			// Loads both equipment lists per slot from user data, read by the slot's category
			// because user data stores icons per category.
			for(int i = 0; i < PARTS_ITEM_MAX; i++)
			{
				//! @brief 見た目と編集ケースは小部位単位ではなく、部位カテゴリ単位にしないと駄目.
				BattleConst.eEditPartsCategory category = TOTAL_POINT_TO_CATEGORY_TABLE[i];

				// ユーザーの見た目の情報を保持し直しておく.
				m_SelectPartsList[i] = MonoSingleton<UserData>.instance.GetEditPartsIconId(category);

				// ユーザーのパラメータ情報を保持し直しておく.
				m_SelectPartsParamList[i] = MonoSingleton<UserData>.instance.GetEditPartsParamIconId(category);

				Debug.Log("パラメータ初期化[" + i + "/" + PARTS_ITEM_MAX + "] category[" + category + "] look icon[" + m_SelectPartsList[i] + "] param icon[" + m_SelectPartsParamList[i] + "]");
			}
		}

		// パラメータ.
		m_InitParam[(int)ePartsParam.STAMINA] = MonoSingleton<UserData>.instance.StaminaPoint;
		// Base values without parts. GetUserEditParam adds the equipped bonuses on top of them.
		m_InitParam[(int)ePartsParam.GUTS] = MonoSingleton<UserData>.instance.MentalPoint;
		m_InitParam[(int)ePartsParam.LASTING_NECK] = MonoSingleton<UserData>.instance.NeckLastingPoint;
		m_InitParam[(int)ePartsParam.LASTING_ARM] = MonoSingleton<UserData>.instance.ArmLastingPoint;
		m_InitParam[(int)ePartsParam.LASTING_WAIST] = MonoSingleton<UserData>.instance.WaistLastingPoint;
		m_InitParam[(int)ePartsParam.LASTING_LEG] = MonoSingleton<UserData>.instance.LegLastingPoint;
		// デフォルトパラメータ.
		m_DefParam = null;
		// The defaults are the totals with the equipped parameter-side parts, package rule
		// applied, copied into m_PartsParam.
		m_DefParam = GetUserEditParam(-1);

		for(int i = 0; i < (int)ePartsParam.MAX; i++)
		{
			m_PartsParam[i] = m_DefParam[i];
		}
	}

	//! @brief ユーザー詳細パラメータ取得：特殊パーツ含んだパーツパラメータ.
	private int[] GetUserEditParam(int totalIndex = -1)
	{
		// Returns the base values plus the bonuses of the parameter-side equipment, after leaving
		// out the slots that the edited slot replaces.
		int[] partsParam = new int[6];

		// 初期化.
		for(int i = 0; i < 6; i++)
		{
			partsParam[i] = m_InitParam[i];
		}

		//! @brief 装着中パーツのキャッシュ.
		int[] cacheSelectPartsList = new int[PARTS_ITEM_MAX];

		// デフォルト.
		for(int i = 0; i < PARTS_ITEM_MAX; i++)
		{
			// 装着してなかったらidは0
			cacheSelectPartsList[i] = m_SelectPartsParamList[i];
		}

		//! @brief 現在の編集部位に応じて無効化しておく.
		if(totalIndex != -1)
		{
			//! @brief パッケージ以外の編集ならパッケージを無効化する.
			if(totalIndex != (int)eTotalDecideParts.PACKAGE_SET)
			{
				// Editing any slot except the package leaves the package out. Editing hair or face
				// also leaves the mask out.
				cacheSelectPartsList[(int)eTotalDecideParts.PACKAGE_SET] = 0;
			}

			//! @brief 髪型・顔の編集ならマスクを無効化する.
			if(totalIndex == (int)eTotalDecideParts.HEAD_HAIR ||
				totalIndex == (int)eTotalDecideParts.HEAD_FACE
			)
			{
				cacheSelectPartsList[(int)eTotalDecideParts.HEAD_MASK] = 0;
			}

			//! @brief パッケージの編集ならパッケージ以外を無効化する.
			if(totalIndex == (int)eTotalDecideParts.PACKAGE_SET)
			{
				// Editing the package counts only the package.
				for(int i = 0; i < PARTS_ITEM_MAX; i++)
				{
					if(i != (int)eTotalDecideParts.PACKAGE_SET)
					{
						cacheSelectPartsList[i] = 0;
					}
				}
			}
		}
		else
		{
			// With no slot given, an equipped package overrides every other slot. For example, a
			// package with stamina +30 and hair with +5 gives base + 30.
			if(cacheSelectPartsList[(int)eTotalDecideParts.PACKAGE_SET] > 0)
			{
				for(int i = 0; i < PARTS_ITEM_MAX; i++)
				{
					if(i != (int)eTotalDecideParts.PACKAGE_SET)
					{
						cacheSelectPartsList[i] = 0;
					}
				}
			}
		}


		// パラメータ加算.
		for(int i = 0; i < PARTS_ITEM_MAX; i++)
		{
			int partsID = cacheSelectPartsList[i];
			// IDs below 1 mean an empty slot and add nothing.
			EditPartsData data = (partsID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(partsID) : null;
			if(data != null)
			{
				partsParam[(int)ePartsParam.STAMINA] += data.AddStamina;
				partsParam[(int)ePartsParam.GUTS] += data.AddMental;
				partsParam[(int)ePartsParam.LASTING_NECK] += data.AddNeckHp;
				partsParam[(int)ePartsParam.LASTING_ARM] += data.AddArmHp;
				partsParam[(int)ePartsParam.LASTING_WAIST] += data.AddWaistHp;
				partsParam[(int)ePartsParam.LASTING_LEG] += data.AddLegHp;
			}
		}

		return partsParam;
	}

	//! @brief	パーツの一覧を作成.
	private int[] CreatePartsIDList()
	{
		// ListSort prepares EditPartsInfo's list for the slot's category and the chosen unit. The
		// loop then keeps only owned parts, or without that filter, parts that are owned or whose
		// DisplayFlag is false.
		BattleConst.eEditPartsCategory category = TOTAL_POINT_TO_CATEGORY_TABLE[m_SelectPointDecideTotalIndex];
		MonoSingleton<EditPartsInfo>.instance.ListSort((int)category, m_SelectUnit);
		int maxListData = MonoSingleton<EditPartsInfo>.instance.GetListDataMax();

		int[] tempPartsListID = new int[maxListData];
		int edit = 0;
		for(int i = 0; i < maxListData; i++)
		{
			EditPartsData tempEditData = MonoSingleton<EditPartsInfo>.instance.GetListData(i);
			if(m_SortHavePartsFlag)
			{
				if(tempEditData.HaveFlag)
				{
					tempPartsListID[edit] = tempEditData.Id;
					edit++;
				}
			}
			else
			{
				//! @note 非表示指定でないか、所持しているものを並べる.
				if(tempEditData.DisplayFlag == false || tempEditData.HaveFlag == true)
				{
					tempPartsListID[edit] = tempEditData.Id;
					edit++;
				}
			}
		}
		// For example, 10 entries of which 3 are unowned with DisplayFlag true give 7 IDs.
		// m_PartsMax becomes 7, and SetDispSelectParts shows it as the count.
		m_PartsMax = edit;

		int[] partsIDList = new int[m_PartsMax];
		for(int i = 0; i < m_PartsMax; i++)
		{
			partsIDList[i] = tempPartsListID[i];
		}

		return partsIDList;
	}

	//! @brief	パーツの一覧を作成.
	private int[] CreatePartsIDListOnKey()
	{
		// Same filtering, but keeps only jump targets: the first kept part, parts with IsScroll
		// set, and the last kept part if it is not already in. For example, kept parts A, B, C, D
		// with only C marked give A, C, D.
		BattleConst.eEditPartsCategory category = TOTAL_POINT_TO_CATEGORY_TABLE[m_SelectPointDecideTotalIndex];
		MonoSingleton<EditPartsInfo>.instance.ListSort((int)category, m_SelectUnit);
		int maxListData = MonoSingleton<EditPartsInfo>.instance.GetListDataMax();

		int[] tempPartsListID = new int[maxListData];
		int edit = 0;
		int cache = -1;
		for(int i = 0; i < maxListData; i++)
		{
			EditPartsData tempEditData = MonoSingleton<EditPartsInfo>.instance.GetListData(i);
			if(m_SortHavePartsFlag)
			{
				if(tempEditData.HaveFlag)
				{
					if(tempEditData.IsScroll || edit == 0)
					{
						tempPartsListID[edit] = tempEditData.Id;
						edit++;
					}
					cache = tempEditData.Id;
				}
			}
			else
			{
				//! @note 非表示指定でないか、所持しているものを並べる.
				if(tempEditData.DisplayFlag == false || tempEditData.HaveFlag == true)
				{
					if(tempEditData.IsScroll || edit == 0)
					{
						tempPartsListID[edit] = tempEditData.Id;
						edit++;
					}
					cache = tempEditData.Id;
				}
			}
		}

		//! @brief 最後のパーツを必ず含める.
		if(cache >= 0 && edit >= 1 && tempPartsListID[edit-1] != cache)
		{
			tempPartsListID[edit] = cache;
			edit++;
		}

		int[] partsIDList = new int[edit];
		for(int i = 0; i < edit; i++)
		{
			partsIDList[i] = tempPartsListID[i];
		}

		return partsIDList;
	}

	//! @brief	部位と箇所詳細ポイント数を加味した箇所詳細ポイントの総数を計算取得する.
	private int GetSelectDecidePartsTotalIndex()
	{
		// Each earlier area adds its slot count minus the back button, or 1 if it has no slots:
		// HEAD 6, UPPER 4, LOWER 3, SKIN 1. LOWER (2) with decide 1 gives 6 + 4 + 1 = 11,
		// LOWER_SHOES. SKIN gives 13 and PACKAGE 14.
		int id = 0;

		for(int i = 0; i < m_SelectPoint; i++)
		{
			id += (PARTS_DECIDE_TABLE[i, 1] == 0)
				? 1
				: PARTS_DECIDE_TABLE[i, 1] - 1;	//! 戻るを減らす.
		}

		id+= m_SelectPointDecide;

		return id;
	}

	//! @brief　ボタンキーフレームシフト.
	private bool UpdatePartsButton(bool inputEnable)
	{
		// キー制御.
		int rotNoButtonParts = (int)eRotCalc.BUTTON_PARTS;
		// Reads the swipe unless blocked, stores its scroll, and places each area button at the
		// rotation calculator's x offset. It returns the input flag with the swipe's use removed.
		// Passing false, as the SetDisp methods do, updates without accepting new input.
		int scrollHNo = (int)eSwipe.ROTATION_PARTS;

		if(!m_DisableInputScrollPoint)
		{
			m_InputSwipe[scrollHNo].Update(inputEnable);
			m_Scroll[scrollHNo] = m_InputSwipe[scrollHNo].GetScrollH();
			inputEnable &= (m_InputSwipe[scrollHNo].IsInput() ? false : true);
		}

		m_RotCalc[rotNoButtonParts].SetRotationH(m_Scroll[scrollHNo]);
		m_RotCalc[rotNoButtonParts].Update();
		for(int i = 0, b = m_RotCalc[rotNoButtonParts].GetListCount(); i < b; i++)
		{
			RotationCalculator.ControlData data = m_RotCalc[rotNoButtonParts].GetData(i);
			Vector2 buttonBaseOffset = data.m_Offset;
			m_Button[(int)eButton.SELECT_A_01 + i].SetPosOffset(buttonBaseOffset.x, 0.0f);
		}

		return inputEnable;
	}

	//! @brief　ボタンキーフレームシフト.
	private bool UpdateDecidePartsButton(bool inputEnable)
	{
		// キー制御.
		int rotNoButtonPartsDecide = (int)eRotCalc.BUTTON_DECIDE_PARTS;
		// Same for the detailed-slot buttons. Only as many buttons as the current area row holds
		// are moved.
		int scrollHNo = (int)eSwipe.ROTATION_DECIDE_PARTS;

		if(!m_DisableInputScrollPointDecide)
		{
			m_InputSwipe[scrollHNo].Update(inputEnable);
			m_Scroll[scrollHNo] = m_InputSwipe[scrollHNo].GetScrollH();
			inputEnable &= (m_InputSwipe[scrollHNo].IsInput() ? false : true);
		}

		// 連動するスクロールバーの値分シフトする.
		m_RotCalc[rotNoButtonPartsDecide].SetRotationH(m_Scroll[scrollHNo]);
		m_RotCalc[rotNoButtonPartsDecide].Update();
		for(int i = 0, b = PARTS_DECIDE_TABLE[m_SelectPoint, 1]; i < b; i++)
		{
			RotationCalculator.ControlData data = m_RotCalc[rotNoButtonPartsDecide].GetData(i);
			Vector2 buttonBaseOffset = data.m_Offset;
			m_Button[PARTS_DECIDE_TABLE[m_SelectPoint, 0] + i].SetPosOffset(buttonBaseOffset.x, 0.0f);
		}

		return inputEnable;
	}

	//! @brief	箇所ボタンのトグル表示.
	private void SetDispButtonPointToggle(bool flag)
	{
		// A true flag uses the toggle on/off calls and false only the display calls. The selected
		// area's button is on and the rest are off.
		for(int i = (int)eButton.SELECT_A_01; i <= (int)eButton.SELECT_A_06; i++)
		{
			if(m_SelectPoint != i - (int)eButton.SELECT_A_01)
			{
				if(flag)
				{
					m_Button[i].SetToggleOff();
				}
				else
				{
					m_Button[i].SetDispOff();
				}
			}
			else
			{
				if(flag)
				{
					m_Button[i].SetToggleOn();
				}
				else
				{
					m_Button[i].SetDispOn();
				}
			}
		}
	}

	//! @brief	箇所詳細ポイント選択ボタンの表示.
	private void SetDispButtonPartsDecide(eProcess proc)
	{
		// Hides every detailed-slot button, then for the parts and unit screens shows the current
		// area's row with the selected slot on. Areas without slots show only the back button, and
		// any other process leaves all of them hidden.
		for(int i = (int)eButton.SELECT_B_01_01; i <= (int)eButton.SELECT_B_03_BACK; i++)
		{
			m_Button[i].gameObject.SetActive(false);
		}

		if(proc == eProcess.SELECT_PARTS || proc == eProcess.SELECT_UNIT)
		{
			if(PARTS_DECIDE_TABLE[m_SelectPoint, 1] != 0)
			{
				int buttonBase = PARTS_DECIDE_TABLE[m_SelectPoint, 0];
				for(int i = buttonBase; i < buttonBase + PARTS_DECIDE_TABLE[m_SelectPoint, 1]; i++)
				{
					m_Button[i].gameObject.SetActive(true);
					if(m_SelectPointDecide != i - buttonBase)
					{
						m_Button[i].ClearToggle();
					}
					else
					{
						m_Button[i].SetToggleOn();
					}
				}
			}
			else
			{
				m_Button[(int)eButton.SELECT_B_01_BACK].gameObject.SetActive(true);
			}
		}
	}

	//! @brief	パーツのパラメータ取得.
	private int[] GetPartsParam(int partsID, bool specialProc = false)
	{
		// Builds the six values used on either side of a preview diff.
		EditPartsData data = (partsID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(partsID) : null;
		int[] param = new int[(int)ePartsParam.MAX];
		// Whether a parameter-side package is equipped decides which branch below applies.
		int packageID = m_SelectPartsParamList[(int)eTotalDecideParts.PACKAGE_SET];

		for(int i = 0; i < (int)ePartsParam.MAX; i++)
		{
			param[i] = 0;
		}

		// パーツがなければ装着中パーツの合計.
		if(data == null)
		{
			// With no data (ID below 1 or unknown), the result is the sum of all equipped
			// parameter-side parts.
			for(int i = 0; i < PARTS_ITEM_MAX; i++)
			{
				ApplyPartsParam(eParamApply.ADD, m_SelectPartsParamList[i], ref param);
			}
			return param;
		}

		// Without special handling, the result is the package's values when one is equipped,
		// otherwise the part's own values.
		if(!specialProc)
		{
			if(packageID <= 0)
			{
				ApplyPartsParam(eParamApply.SET, partsID, ref param);
			}
			else
			{
				ApplyPartsParam(eParamApply.SET, packageID, ref param);
			}
		}
		else if(packageID <= 0)
		{
			// No package: the part's own values. For category 1 or 2, the equipped mask's values
			// are subtracted unless that mask is the entry EditPartsInfo.GetListData(5, 0)
			// returns.
			ApplyPartsParam(eParamApply.SET, partsID, ref param);
			if(data.Category != 13)
			{
				ApplyPartsParam(eParamApply.SUB, packageID, ref param);
			}
			// 髪型・顔ならば装着中のマスクを外す.
			if(data.Category == 1 || data.Category == 2)
			{
				EditPartsData defaultMaskData = MonoSingleton<EditPartsInfo>.instance.GetListData(5, 0);
				int maskID = MonoSingleton<UserData>.instance.GetEditPartsParamId(BattleConst.eEditPartsType.MASK);
				if(maskID != defaultMaskData.Id)
				{
					ApplyPartsParam(eParamApply.SUB, maskID, ref param);
				}
			}
		}
		else if(data.Category == 13)
		{
			// With a package equipped, a category 13 part is taken on its own.
			ApplyPartsParam(eParamApply.SET, partsID, ref param);
		}
		else
		{
			// パッケージ装着中ならば、パッケージ以外の装着中パーツに置き換えて合計する.
			for(int i = 0; i < PARTS_ITEM_MAX; i++)
			{
				// Otherwise the candidate replaces the equipped part of its category and all
				// non-package slots are summed. For example, equipped stamina 3, 4 and 2 with a
				// candidate of 6 for the first gives 6 + 4 + 2 = 12.
				if(i == (int)eTotalDecideParts.PACKAGE_SET)
				{
					continue;
				}

				int id = m_SelectPartsParamList[i];
				BattleConst.eEditPartsCategory category = TOTAL_POINT_TO_CATEGORY_TABLE[i];
				if((int)category == data.Category)
				{
					id = partsID;
				}
				ApplyPartsParam(eParamApply.ADD, id, ref param);
			}
		}

		return param;
	}

	//! @brief	パーツのパラメータ反映.
	private void ApplyPartsParam(eParamApply apply, int id, ref int[] param)
	{
		// IDs of 0 or below and unknown IDs leave the array untouched, in all three modes.
		EditPartsData data = (id > 0) ? MonoSingleton<EditPartsInfo>.instance.GetData(id) : null;
		if(data == null)
		{
			return;
		}

		switch(apply)
		{
		case eParamApply.SET:
			param[(int)ePartsParam.STAMINA] = data.AddStamina;
			param[(int)ePartsParam.GUTS] = data.AddMental;
			param[(int)ePartsParam.LASTING_NECK] = data.AddNeckHp;
			param[(int)ePartsParam.LASTING_ARM] = data.AddArmHp;
			param[(int)ePartsParam.LASTING_WAIST] = data.AddWaistHp;
			param[(int)ePartsParam.LASTING_LEG] = data.AddLegHp;
			break;
		case eParamApply.ADD:
			param[(int)ePartsParam.STAMINA] += data.AddStamina;
			param[(int)ePartsParam.GUTS] += data.AddMental;
			param[(int)ePartsParam.LASTING_NECK] += data.AddNeckHp;
			param[(int)ePartsParam.LASTING_ARM] += data.AddArmHp;
			param[(int)ePartsParam.LASTING_WAIST] += data.AddWaistHp;
			param[(int)ePartsParam.LASTING_LEG] += data.AddLegHp;
			break;
		case eParamApply.SUB:
			param[(int)ePartsParam.STAMINA] -= data.AddStamina;
			param[(int)ePartsParam.GUTS] -= data.AddMental;
			param[(int)ePartsParam.LASTING_NECK] -= data.AddNeckHp;
			param[(int)ePartsParam.LASTING_ARM] -= data.AddArmHp;
			param[(int)ePartsParam.LASTING_WAIST] -= data.AddWaistHp;
			param[(int)ePartsParam.LASTING_LEG] -= data.AddLegHp;
			break;
		}
	}

	//! @brief	パーツ名の設定.
	private void SetPartsNameText(string name)
	{
		int maxLength = 40;
		// The name passes through MenuCommon.ConvertCheckCodeText with a limit of 40 before it is
		// shown.
		name = MenuCommon.ConvertCheckCodeText(name, maxLength);
		m_Text[(int)eText.NAME].SetText(name);
	}

	//! @brief	カラーパレットの表示.
	private void SetDispColorPalette(bool visible, bool change)
	{
		// A true visible activates the palette sprites. visible false with change false
		// deactivates them at once. visible false with change true leaves them active and only
		// plays animation 3 on the window, while opening plays animation 0.
		if(visible || !change)
		{
			for(int i = (int)eSprite.SELECT_COLOR_WINDOW; i <= (int)eSprite.SELECT_COLOR_CURSOR; i++)
			{
				m_Sprite[i].gameObject.SetActive(visible);
			}
		}

		// 開閉アニメーション.
		if(change)
		{
			int animNo = visible ? 0 : 3;
			for(int i = (int)eSprite.SELECT_COLOR_WINDOW; i <= (int)eSprite.SELECT_COLOR_WINDOW; i++)
			{
				m_Sprite[i].AnimPlay(animNo);
				m_Sprite[i].AnimSample();
			}
		}
	}

	//! @brief	選択中の部位の特殊パーツ表示.
	private void SetDispSpecialPartsSelectParts()
	{
		// Look mode with dress-up passes 0, so only the equipped parameter-side parts count.
		// Otherwise the slot's equipped part on the active side is used.
		int partsID = 0;
		if(MonoSingleton<UserData>.instance.IsDressup)
		{
			if(MonoSingleton<UserData>.instance.EditPartsSelectMode == 0)
			{
				partsID = 0;
			}
			else
			{
				partsID = m_SelectPartsParamList[m_SelectPointDecideTotalIndex];
			}
		}
		else
		{
			partsID = m_SelectPartsList[m_SelectPointDecideTotalIndex];
		}

		SetDispSpecialParts(partsID, false);
	}

	//! @brief	特殊パーツの表示.
	private void SetDispSpecialParts(int partsID, bool isCancel = false)
	{
		// isSpecial controls the special icon, and only in parameter mode.
		SpecialPartsData specialData = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsData(MenuServerDataMan.eItemKind.EDIT_PARTS, partsID);
		bool isSpecial = (specialData != null) ? true : false;

		// 装着中のパーツ一覧.
		int[] equipPartsList = new int[PARTS_ITEM_MAX];
		// Works on a copy of the parameter-side equipment. The candidate goes into the current
		// slot unless cancelled or below 1, and a candidate outside category 13 removes the
		// package from the copy.
		for(int i = 0; i < PARTS_ITEM_MAX; i++)
		{
			equipPartsList[i] = m_SelectPartsParamList[i];
		}
		if(partsID >= 1 && !isCancel)
		{
			equipPartsList[m_SelectPointDecideTotalIndex] = partsID;
			EditPartsData editData = MonoSingleton<EditPartsInfo>.instance.GetData(partsID);
			if(editData.Category != 13)
			{
				equipPartsList[(int)eTotalDecideParts.PACKAGE_SET] = 0;
			}
		}

		// 攻撃値・防御値.
		m_PartsParamAttack = 0;
		m_PartsParamDefense = 0;
		// Attack and defense come from an equipped package alone, or else from the sum over the
		// other 14 slots.
		if(equipPartsList[(int)eTotalDecideParts.PACKAGE_SET] > 0)
		{
			SpecialPartsData packageData = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsData(MenuServerDataMan.eItemKind.EDIT_PARTS, equipPartsList[(int)eTotalDecideParts.PACKAGE_SET]);
			if(packageData != null)
			{
				m_PartsParamAttack += packageData.m_Attack;
				m_PartsParamDefense += packageData.m_Defense;
			}
		}
		else
		{
			for(int i = 0; i < PARTS_ITEM_MAX; i++)
			{
				if(i == (int)eTotalDecideParts.PACKAGE_SET)
				{
					continue;
				}

				SpecialPartsData partsData = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsData(MenuServerDataMan.eItemKind.EDIT_PARTS, equipPartsList[i]);
				if(partsData != null)
				{
					m_PartsParamAttack += partsData.m_Attack;
					m_PartsParamDefense += partsData.m_Defense;
				}
			}
		}

		// コンボ.
		m_ComboID = -1;
		// The combo lookup covers the whole copy plus the selected deck's three skills,
		// performance and voice number. A match sets the icon ID and adds its skill attack.
		SpecialPartsData comboData = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataMulti(equipPartsList, PARTS_ITEM_MAX,
										MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 0),
										MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 1),
										MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 2),
										MonoSingleton<UserData>.instance.Performance,
										MonoSingleton<UserData>.instance.VoiceNumber);
		if(comboData != null)
		{
			m_ComboID = comboData.m_IconID;
			m_PartsParamAttack += comboData.m_UpData.m_SkillAttack;
		}

		// パラメータ編集モードならば特殊パーツアイコンとコンプセットボタンを表示.
		if(m_ChangeParamPartsFlag)
		{
			// Parameter mode only: the special icon and set buttons. In look mode they keep their
			// previous state.
			m_Sprite[(int)eSprite.ICON_SPECIAL_PARTS].gameObject.SetActive(isSpecial);

			int[] compIDList = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataIDListForItemID(MenuServerDataMan.eItemKind.EDIT_PARTS, partsID);
			int compNum = (compIDList != null) ? compIDList.Length : 0;
			if(compNum > MAX_COMP_BUTTON_NUM)
			{
				compNum = MAX_COMP_BUTTON_NUM;
			}

			for(int i = 0; i < MAX_COMP_BUTTON_NUM; i++)
			{
				m_SelectCompIDList[i] = 0;
			}
			m_SelectCompID = 0;
			m_SelectCompIndex = 0;

			for(int i = 0; i < compNum; i++)
			{
				// Right-aligned fill: set IDs {a, b} make the list {0, 0, a, b}. More than four
				// are cut down to the first four.
				m_SelectCompIDList[MAX_COMP_BUTTON_NUM - 1 - i] = compIDList[compNum - 1 - i];
			}

			for(int i = 0; i < MAX_COMP_BUTTON_NUM; i++)
			{
				// Buttons fill leftwards from COMP_EXPLAIN_03. A button shows only when its set
				// has a mark number above 0, and its faces load from textures named after that
				// number. The last button shown, the leftmost, becomes the default selection.
				int buttonNo = (int)eButton.COMP_EXPLAIN_03 - i;
				int markNo = 0;
				if(i < compNum)
				{
					SpecialPartsData compData = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataMulti(compIDList[compNum - 1 - i]);
					markNo = compData.m_MarkNo;
				}

				if(markNo > 0)
				{
					m_Button[buttonNo].SetVisible(true);
					string texturePath = "Ui/Textures/Icon/new_mark";
					string offTextureName = "complete_button_" + markNo + ".png";
					string onTextureName = "complete_button_" + markNo + "_on.png";
					m_Button[buttonNo].GetInActiveSprite().ChangeSpriteTexture(texturePath, offTextureName, false);
					m_Button[buttonNo].GetActiveSprite().ChangeSpriteTexture(texturePath, onTextureName, false);
					m_SelectCompID = compIDList[compNum - 1 - i];
					m_SelectCompIndex = MAX_COMP_BUTTON_NUM - 1 - i;
				}
				else
				{
					m_Button[buttonNo].SetVisible(false);
				}
			}
		}
	}

	//! @brief	試着.
	private void SetTryWear(int partsID)
	{
		// Previews a candidate. It sets the palette button, records what the slot showed before so
		// it can be restored, and requests the preview.
		EditPartsData data = (partsID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(partsID) : null;
		bool hasColor = (data != null && data.ColorFlag) ? true : false;

		// カラーパレット機能.
		bool disable = hasColor ? false : true;
		disable |= m_DisableInputButtonColorPalette;
		// The palette is disabled for uncolored parts, outside blocks or parameter mode. An open
		// palette closes in those cases; otherwise its cursor moves to the first color.
		disable |= !m_ChangeLookPartsFlag ? true : false;
		m_Button[(int)eButton.SET_COLOR_PALETTE].SetDisable(disable);
		if(m_OnWindowColor)
		{
			if(!hasColor || !m_ChangeLookPartsFlag)
			{
				SetDispColorPalette(false, true);
				m_OnWindowColor = false;
			}
			else
			{
				int catchColorIndex = (int)eLayout.SELECT_COLOR_ICON_01;
				m_Sprite[(int)eSprite.SELECT_COLOR_CURSOR].SetPosition(m_SpriteInit[catchColorIndex].m_Rect.x, m_SpriteInit[catchColorIndex].m_Rect.y, m_SpriteInit[catchColorIndex].m_Depth - 1.5f);
			}
		}

		// パラメータ編集モードならば.
		if(!m_ChangeLookPartsFlag)
		{
			// Parameter mode saves the equipped parameter-side part with color 0 and asks for a
			// parameter-only preview.
			m_BeforeParts = m_SelectPartsParamList[m_SelectPointDecideTotalIndex];
			m_BeforeColor = 0;
			m_BeforePartsCategory = (data != null) ? data.Category : 0;

			m_Connect.m_Condition = eCondition.SELECT_PARTS_ONLY;
			m_Connect.m_PartsId = partsID;
			m_Connect.m_PartsColor = 0;
			m_Connect.m_UpdateParam = false;
			return;
		}

		// 見た目モードならば.
		m_BeforeParts = m_SelectPartsList[m_SelectPointDecideTotalIndex];
		// Look mode saves the look-side part and the user's stored color for that type. The saved
		// category is the candidate's, or 0 when it has no data.
		m_BeforeColor = MonoSingleton<UserData>.instance.GetEditPartsIdColor(TOTAL_POINT_TO_TYPE_TABLE[m_SelectPointDecideTotalIndex]);
		m_BeforePartsCategory = (data != null) ? data.Category : 0;

		m_Connect.m_Condition = eCondition.SELECT_PARTS;
		m_Connect.m_PartsId = partsID;
		m_Connect.m_PartsColor = 0;
		m_Connect.m_UpdateParam = false;
	}

	//! @brief	エディットタブアニメーションの更新.
	private void UpdateEditTabAnimation()
	{
		if(m_EditTabAnime > -1)
		{
			// Advances at most one frame per call once 0.02 s have built up, and keeps the
			// remainder. Frames run 1 to 4: entering parameter mode shows textures 1, 2, 3, 4 and
			// entering look mode shows 3, 2, 1, 0. At frame 4 it returns to -1 and input is
			// accepted again.
			float interval = 0.02f;
			m_EditTabTimer += Time.deltaTime;
			if(m_EditTabTimer >= interval)
			{
				m_EditTabTimer -= interval;

				int animeMax = 5;
				int textureID = 0;
				m_EditTabAnime++;
				if(MonoSingleton<UserData>.instance.EditPartsSelectMode == 0)
				{
					textureID = animeMax - 1 - m_EditTabAnime;
				}
				else
				{
					textureID = m_EditTabAnime;
				}
				ChangeEditTabTexture(textureID);

				if(m_EditTabAnime >= animeMax - 1)
				{
					m_EditTabAnime = -1;
				}
			}
		}
	}

	//! @brief	エディットタブアニメーションの開始.
	private void StartEditTabAnimation()
	{
		// Ignored while an animation is running or without dress-up.
		if(MonoSingleton<UserData>.instance.IsDressup && m_EditTabAnime == -1)
		{
			m_EditTabTimer = 0f;
			m_EditTabAnime = 0;
		}
	}

	//! @brief	エディットタブのテクスチャ変更.
	private void ChangeEditTabTexture(int id)
	{
		int spriteNo = (int)eSprite.TITLE_BAR;
		string texturePath = "Ui/Textures/Profile/body_edit_2";
		string[] textureNameTable = new string[]
		{
			"edit_tab05.png",
			"edit_tab04.png",
			"edit_tab03.png",
			"edit_tab02.png",
			"edit_tab01.png",
		};
		int tableNum = textureNameTable.Length;
		string textureName = string.Empty;
		// There are five textures for ids 0 to 4. Any other id, such as -1 in test play, selects
		// the fallback texture.
		if(id < 0 || tableNum <= id)
		{
			textureName = "edit_tab00.png";
		}
		else
		{
			textureName = textureNameTable[id];
		}
		m_Sprite[spriteNo].ChangeSpriteTexture(texturePath, textureName, false);
	}

	//! @brief	所持チェックボタンのスプライト切替.
	private void SetDispButtonSortHaveParts()
	{
		// Off uses SORT_HAVE's first layout entry and on uses the second, for both faces. With the
		// layout start of 33 computed in Init, on shows entry 34.
		int buttonNo = (int)eButton.SORT_HAVE;
		int layout = m_SortHavePartsButtonLayout;
		if(m_SortHavePartsFlag)
		{
			m_Button[buttonNo].GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[layout + 1]);
			m_Button[buttonNo].GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[layout + 1]);
		}
		else
		{
			m_Button[buttonNo].GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[layout]);
			m_Button[buttonNo].GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[layout]);
		}
	}

	//! @brief	メッセージ更新処理.
	private void UpdateMessage()
	{
		// OPEN builds and opens the window in one frame, then moves to MAIN. In MAIN, once the
		// window is open, a click asks CloseMessage to close it; a later frame without a click
		// acts on that request. CLOSE waits for the window to finish closing, then hides the text
		// and returns to WAIT.
		switch(m_MessageTask)
		{
		case eMessageTask.WAIT:
			break;
		case eMessageTask.OPEN:
			m_WindowMessage.SetPosition(480.0f, 320.0f, -1.0f);
			m_WindowMessage.SetSize(520.0f, 340.0f);
			int textNo = (int)eText.MESSAGE;
			m_Text[textNo].transform.parent = m_WindowMessage.GetRootTransform();
			m_Text[textNo].SetText(m_MessageText);
			m_Text[textNo].SetVisible(true);
			m_Text[textNo].gameObject.layer = 27;
			m_Text[textNo].SetPosition(new Vector2(480.0f, 320.0f));
			m_Text[textNo].SetSize(0.6f);
			m_Text[textNo].SetLineSpacing(0.6f);
			m_Text[textNo].SetAnchor(TextAnchor.MiddleCenter);
			m_WindowMessage.Open(string.Empty, true);
			m_MessageTask = eMessageTask.MAIN;
			// Clears any close request made before the window opened, so such a request is
			// dropped.
			m_RequestCloseMessage = false;
			break;
		case eMessageTask.MAIN:
			if(!m_WindowMessage.IsOpen())
			{
				break;
			}
			if(Input.GetMouseButtonDown(0))
			{
				CloseMessage();
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			}
			else if(m_RequestCloseMessage)
			{
				m_WindowMessage.Close(true);
				m_MessageTask = eMessageTask.CLOSE;
				m_RequestCloseMessage = false;
			}
			break;
		case eMessageTask.CLOSE:
			if(m_WindowMessage.IsClose())
			{
				m_Text[(int)eText.MESSAGE].SetVisible(false);
				m_MessageTask = eMessageTask.WAIT;
			}
			break;
		}
	}

	//! @brief	メッセージを開く.
	private bool OpenMessage(string text)
	{
		// Accepted only in WAIT. While a message is up, a new one is refused and false is
		// returned.
		if(m_MessageTask == eMessageTask.WAIT)
		{
			m_MessageTask = eMessageTask.OPEN;
			m_MessageText = text;
			return true;
		}
		return false;
	}

	//! @brief	メッセージを閉じる.
	private bool CloseMessage()
	{
		// Only records the request; UpdateMessage closes the window.
		if(m_MessageTask == eMessageTask.OPEN || m_MessageTask == eMessageTask.MAIN)
		{
			m_RequestCloseMessage = true;
			return true;
		}
		return false;
	}

	//! @brief	パラメータ編集モードの説明メッセージを開く（1回の起動で1回のみ）.
	private bool OpenMessageChangeParamMode()
	{
		bool result = false;
		// The flag is set on the first call even if OpenMessage refuses, so the text is offered
		// once per instance. Init resets the flag.
		if(!m_OnceBootChangeParamModeFlag)
		{
			string text = "In \"Parameter Set\", arrange edit parts\nthat affect your parameter,\nsuch as STAMINA & GUTS.\n*Visual shown on this screen will not effect the\nwrestler's looks during a match.\nThe wrestler looks that could be seen at\n\"Match Costume\" will be applied.\nIf you wish to select the match costume,\nplease touch the tab once again and switch to\n\"Match Costume\" screen. ";
			result = OpenMessage(text);
			m_OnceBootChangeParamModeFlag = true;
		}
		return result;
	}
}
