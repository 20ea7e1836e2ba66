/*
 * Runs an options menu overlay as a state machine over eProcess. Init builds every sprite, button,
 * text, scroll list, camera and web view up front from layout assets. After that, each sub-window
 * is shown or hidden by switching objects on and off, never by creating them. Unity's Update
 * advances the timed states (INIT, OPEN, WAIT_EFFECT, CLOSE), while the caller must call
 * UpdateInput each frame to run the interactive state and then read GetConnectData. Every screen
 * change goes through SetDrawWaitEffect, which starts the old window's closing clip, shows the new
 * window, and parks in WAIT_EFFECT for 0.2 seconds before UpdateWaitEffect hides flagged windows
 * and switches state. Init must run after Awake and before Open, and Open only succeeds from WAIT.
 */
#define RELEASE

using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Relies on several MonoSingleton managers (sprites, buttons, fonts, cameras, sound, user data,
/// program text) being present. Every array below is indexed by one of the private enums, so enum
/// order, the order of the layout assets and the order of the parallel tables in Init must all stay
/// in step.
/// </summary>
public class WindowOption : MonoBehaviour
{
#region 変数
	//! レイアウト
	private enum eLayout
	{
		/// <summary>
		/// Order must match the entries of the m_SpriteLayout asset: Init reads eLayout.MAX entries
		/// from it and addresses them by these values. Entries from ItemWindow_SelectCredit onward
		/// get no m_Sprite object, because eSprite.MAX stops there. ItemWindow_SelectCredit and the
		/// three ScrollButton_ entries are read only as layout data for the credit list and the
		/// scroll bars.
		/// </summary>
		START = 0,
		/// <summary>
		/// Full-screen background. Init stretches its layout to the device screen, and Open
		/// activates it first. Init(back: false) disables only its renderer, so Open still
		/// activates the object but it draws nothing.
		/// </summary>
		Black = START,
		/// <summary>
		/// Backing drawn behind the terms web page. Init moves it to layer WINDOW_4, and only
		/// UpdateInputCommunicationPolicyGet switches it on and off.
		/// </summary>
		OverBlack,
		/// <summary>
		/// Show and clear code walks each window with a for loop from its first entry to its last.
		/// A new sprite must therefore go inside its window's block, or it will never be shown or
		/// hidden with that window.
		/// </summary>
		SettingWindow_01_A,
		/// <summary>
		/// Each window's _02 entry becomes the transform parent of that window's other sprites,
		/// buttons and texts in Init. The opening clip (index 0) and the closing clip (index 3) are
		/// played on this sprite, so any transform change it gets carries to the whole group.
		/// </summary>
		SettingWindow_02,
		SettingWindow_03,
		SettingPlateBGM,
		SettingPlateSE,
		SettingPlateVoice,
		SettingPlateCostume,
		SerialWindow_01_B,
		SerialWindow_02,
		SerialWindow_03,
		SerialEntryField,
		SerialText,
		SerialResultWindow_01_E,
		SerialResultWindow_02,
		SerialResultWindow_03,
		SerialResultIconGetItem,
		/// <summary>
		/// SerialResultSuccess03_07 through 03_12 are handled as one range. RESULT_SERIAL rewinds
		/// them to clip 0 on its first call, and SetDrawWaitEffect stops them when that window
		/// closes, so they must stay contiguous and in this order.
		/// </summary>
		SerialResultSuccess03_07,
		SerialResultSuccess03_08,
		SerialResultSuccess03_09,
		SerialResultSuccess03_11a,
		SerialResultSuccess03_11b,
		SerialResultSuccess03_11c,
		SerialResultSuccess03_12,
		SerialFailedWindow_01_E,
		SerialFailedWindow_02,
		SerialFailedWindow_03,
		SerialFailed03_04,
		SerialFailed03_05,
		/// <summary>
		/// SerialFailed03_06 and 03_06_2 are given additive blending by range in Init. The same is
		/// done for GpsResultSuccess03_02–03_03 and GpsFailed03_06–03_06_2.
		/// </summary>
		SerialFailed03_06,
		SerialFailed03_06_2,
		/// <summary>
		/// Included in the failure block's hide and stop ranges, but SetDispFailedSerial skips it
		/// when showing the window.
		/// </summary>
		SerialFailed03_10,
		GpsWindow_01_D,
		GpsWindow_02,
		GpsWindow_03,
		GpsText1,
		GpsText2,
		GpsResultWindow_01_E,
		GpsResultWindow_02,
		GpsResultWindow_03,
		GpsResultIconGetItem,
		/// <summary>
		/// GpsResultSuccess03_01 and 03_03 get their layout replaced per promoter in
		/// SetDispResultGps.
		/// </summary>
		GpsResultSuccess03_01,
		GpsResultSuccess03_02,
		GpsResultSuccess03_03,
		GpsResultSuccess03_07,
		GpsResultSuccess03_08,
		GpsResultSuccess03_09,
		GpsFailedWindow_01_E,
		GpsFailedWindow_02,
		GpsFailedWindow_03,
		GpsFailed03_04,
		GpsFailed03_05,
		GpsFailed03_06,
		GpsFailed03_06_2,
		/// <summary>
		/// Shown only when the GPS failure is not the already-collected case.
		/// </summary>
		GpsFailed03_10,
		PolicyWindow_01_C,
		PolicyWindow_02,
		PolicyWindow_03,
		PolicyContentWindow_01_E,
		PolicyContentWindow_02,
		PolicyContentWindow_03,
		PolicyContentGaugeBase,
		CreditWindow_01_E,
		CreditWindow_02,
		CreditWindow_03,
		CreditGaugeBase,
		HelpWindow_01_F,
		HelpWindow_02,
		HelpWindow_03,
		HelpInquiryWindow_01_E,
		HelpInquiryWindow_02,
		HelpInquiryWindow_03,
		ChangeWindow_01_F,
		ChangeWindow_02,
		ChangeWindow_03,
		ChangeAttendWindow_01_E,
		ChangeAttendWindow_02,
		ChangeAttendWindow_03,
		ChangePublishWindow_01_F,
		ChangePublishWindow_02,
		ChangePublishWindow_03,
		LicenceWindow_01_E,
		LicenceWindow_02,
		LicenceWindow_03,
		LicenceGaugeBase,
		CacheSelectWindow_01_F,
		CacheSelectWindow_02,
		CacheSelectWindow_03,
		CacheQuitWindow_01_F,
		CacheQuitWindow_02,
		CacheQuitWindow_03,
		/// <summary>
		/// This value is also eSprite.MAX. Its layout rect gives the size of each credit list row.
		/// The scroll bar layouts are found by adding 1, 2 and 3 to it.
		/// </summary>
		ItemWindow_SelectCredit,
		ScrollButton_Policy,
		ScrollButton_Credit,
		ScrollButton_Licence,
		BaseSprite_Policy,
		GpsResultSuccess03_13,
		GpsResultSuccess03_14,
		/// <summary>
		/// Number of layout entries requested from CreateSpriteInitArray and the length of
		/// m_SpriteInit.
		/// </summary>
		MAX
	};

	//! スプライト
	private enum eSprite
	{
		/// <summary>
		/// Each value equals its eLayout twin, so one index addresses both m_SpriteInit and
		/// m_Sprite.
		/// </summary>
		Black = eLayout.Black,
		OverBlack = eLayout.OverBlack,
		SettingWindow_01_A = eLayout.SettingWindow_01_A,
		SettingWindow_02 = eLayout.SettingWindow_02,
		SettingWindow_03 = eLayout.SettingWindow_03,
		SettingPlateBGM = eLayout.SettingPlateBGM,
		SettingPlateSE = eLayout.SettingPlateSE,
		SettingPlateVoice = eLayout.SettingPlateVoice,
		SettingPlateCostume = eLayout.SettingPlateCostume,
		SerialWindow_01_B = eLayout.SerialWindow_01_B,
		SerialWindow_02 = eLayout.SerialWindow_02,
		SerialWindow_03 = eLayout.SerialWindow_03,
		SerialEntryField = eLayout.SerialEntryField,
		SerialText = eLayout.SerialText,
		SerialResultWindow_01_E = eLayout.SerialResultWindow_01_E,
		SerialResultWindow_02 = eLayout.SerialResultWindow_02,
		SerialResultWindow_03 = eLayout.SerialResultWindow_03,
		SerialResultIconGetItem = eLayout.SerialResultIconGetItem,
		SerialResultSuccess03_07 = eLayout.SerialResultSuccess03_07,
		SerialResultSuccess03_08 = eLayout.SerialResultSuccess03_08,
		SerialResultSuccess03_09 = eLayout.SerialResultSuccess03_09,
		SerialResultSuccess03_11a = eLayout.SerialResultSuccess03_11a,
		SerialResultSuccess03_11b = eLayout.SerialResultSuccess03_11b,
		SerialResultSuccess03_11c = eLayout.SerialResultSuccess03_11c,
		SerialResultSuccess03_12 = eLayout.SerialResultSuccess03_12,
		SerialFailedWindow_01_E = eLayout.SerialFailedWindow_01_E,
		SerialFailedWindow_02 = eLayout.SerialFailedWindow_02,
		SerialFailedWindow_03 = eLayout.SerialFailedWindow_03,
		SerialFailed03_04 = eLayout.SerialFailed03_04,
		SerialFailed03_05 = eLayout.SerialFailed03_05,
		SerialFailed03_06 = eLayout.SerialFailed03_06,
		SerialFailed03_06_2 = eLayout.SerialFailed03_06_2,
		SerialFailed03_10 = eLayout.SerialFailed03_10,
		GpsWindow_01_D = eLayout.GpsWindow_01_D,
		GpsWindow_02 = eLayout.GpsWindow_02,
		GpsWindow_03 = eLayout.GpsWindow_03,
		GpsText1 = eLayout.GpsText1,
		GpsText2 = eLayout.GpsText2,
		GpsResultWindow_01_E = eLayout.GpsResultWindow_01_E,
		GpsResultWindow_02 = eLayout.GpsResultWindow_02,
		GpsResultWindow_03 = eLayout.GpsResultWindow_03,
		GpsResultIconGetItem = eLayout.GpsResultIconGetItem,
		GpsResultSuccess03_01 = eLayout.GpsResultSuccess03_01,
		GpsResultSuccess03_02 = eLayout.GpsResultSuccess03_02,
		GpsResultSuccess03_03 = eLayout.GpsResultSuccess03_03,
		GpsResultSuccess03_07 = eLayout.GpsResultSuccess03_07,
		GpsResultSuccess03_08 = eLayout.GpsResultSuccess03_08,
		GpsResultSuccess03_09 = eLayout.GpsResultSuccess03_09,
		GpsFailedWindow_01_E = eLayout.GpsFailedWindow_01_E,
		GpsFailedWindow_02 = eLayout.GpsFailedWindow_02,
		GpsFailedWindow_03 = eLayout.GpsFailedWindow_03,
		GpsFailed03_04 = eLayout.GpsFailed03_04,
		GpsFailed03_05 = eLayout.GpsFailed03_05,
		GpsFailed03_06 = eLayout.GpsFailed03_06,
		GpsFailed03_06_2 = eLayout.GpsFailed03_06_2,
		GpsFailed03_10 = eLayout.GpsFailed03_10,
		PolicyWindow_01_C = eLayout.PolicyWindow_01_C,
		PolicyWindow_02 = eLayout.PolicyWindow_02,
		PolicyWindow_03 = eLayout.PolicyWindow_03,
		PolicyContentWindow_01_E = eLayout.PolicyContentWindow_01_E,
		PolicyContentWindow_02 = eLayout.PolicyContentWindow_02,
		PolicyContentWindow_03 = eLayout.PolicyContentWindow_03,
		PolicyContentGaugeBase = eLayout.PolicyContentGaugeBase,
		CreditWindow_01_E = eLayout.CreditWindow_01_E,
		CreditWindow_02 = eLayout.CreditWindow_02,
		CreditWindow_03 = eLayout.CreditWindow_03,
		CreditGaugeBase = eLayout.CreditGaugeBase,
		HelpWindow_01_F = eLayout.HelpWindow_01_F,
		HelpWindow_02 = eLayout.HelpWindow_02,
		HelpWindow_03 = eLayout.HelpWindow_03,
		HelpInquiryWindow_01_E = eLayout.HelpInquiryWindow_01_E,
		HelpInquiryWindow_02 = eLayout.HelpInquiryWindow_02,
		HelpInquiryWindow_03 = eLayout.HelpInquiryWindow_03,
		ChangeWindow_01_F = eLayout.ChangeWindow_01_F,
		ChangeWindow_02 = eLayout.ChangeWindow_02,
		ChangeWindow_03 = eLayout.ChangeWindow_03,
		ChangeAttendWindow_01_E = eLayout.ChangeAttendWindow_01_E,
		ChangeAttendWindow_02 = eLayout.ChangeAttendWindow_02,
		ChangeAttendWindow_03 = eLayout.ChangeAttendWindow_03,
		ChangePublishWindow_01_F = eLayout.ChangePublishWindow_01_F,
		ChangePublishWindow_02 = eLayout.ChangePublishWindow_02,
		ChangePublishWindow_03 = eLayout.ChangePublishWindow_03,
		LicenceWindow_01_E = eLayout.LicenceWindow_01_E,
		LicenceWindow_02 = eLayout.LicenceWindow_02,
		LicenceWindow_03 = eLayout.LicenceWindow_03,
		LicenceGaugeBase = eLayout.LicenceGaugeBase,
		CacheSelectWindow_01_F = eLayout.CacheSelectWindow_01_F,
		CacheSelectWindow_02 = eLayout.CacheSelectWindow_02,
		CacheSelectWindow_03 = eLayout.CacheSelectWindow_03,
		CacheQuitWindow_01_F = eLayout.CacheQuitWindow_01_F,
		CacheQuitWindow_02 = eLayout.CacheQuitWindow_02,
		CacheQuitWindow_03 = eLayout.CacheQuitWindow_03,
		/// <summary>
		/// Number of GameSprite2D objects Init creates. Layout entries at or beyond this index have
		/// no sprite.
		/// </summary>
		MAX = eLayout.ItemWindow_SelectCredit
	};

	//! テキスト
	private enum eText
	{
		/// <summary>
		/// Order must match aTextPosTable and aFontType in Init, which are read by the same index.
		/// All three must keep eText.MAX (20) entries.
		/// </summary>
		SERIAL_CODE = 0,
		SERIAL_ITEM,
		SERIAL_MESSAGE,

		GPS_ITEM,

		GPS_FAILED,

		POLICY_CONTENT,

		HELP_TITLE,
		HELP_VERSION,
		HELP_USER_ID,
		/// <summary>
		/// Filled in by SetDispHelpInquiry, then switched off again right after its help texts are
		/// activated.
		/// </summary>
		HELP_FURIGANA_USER_ID,
		HELP_INQUIRY,

		ATTEND_CHANGE,
		/// <summary>
		/// ClearDrawPublishChange hides USER_ID through FURIGANA_CHANGE_ID as one range.
		/// SetDispPublishChange activates only USER_ID and CHANGE_ID.
		/// </summary>
		USER_ID,
		CHANGE_ID,
		FURIGANA_USER_ID,
		FURIGANA_CHANGE_ID,

		LICENCE,

		SELECT_CACHE,

		QUIT_CACHE,

		/// <summary>
		/// Text for the shared WindowCommon popup. Init reparents it under that window's root so it
		/// is drawn with the popup.
		/// </summary>
		MESSAGE,

		MAX
	};

	//! ボタン
	private enum eButton
	{
		/// <summary>
		/// Order fixes which SpriteInit entries each button consumes (see aSkipTable in Init) and
		/// must match the button layout asset. MainOptionButton01–09 map, in order, to the nine
		/// sub-menus in UpdateInputSelectMain.
		/// </summary>
		MainOptionButton01 = 0,
		MainOptionButton02,
		MainOptionButton03,
		MainOptionButton04,
		MainOptionButton05,
		MainOptionButton06,
		MainOptionButton07,
		MainOptionButton08,
		MainOptionButton09,
		SettingOkButton,
		/// <summary>
		/// Each setting owns an adjacent Off/On pair, found as SettingOption1OffButton + 2·item and
		/// one more. The pairs must stay in item order BGM, SE, VOICE, DIVIDE_PARTS.
		/// </summary>
		SettingOption1OffButton,
		SettingOption1OnButton,
		SettingOption2OffButton,
		SettingOption2OnButton,
		SettingOption3OffButton,
		SettingOption3OnButton,
		SettingOption4OffButton,
		SettingOption4OnButton,
		SerialCloseButton,
		SerialOkButton,
		SerialResultCloseButton,
		SerialFailedCloseButton,
		GpsCloseButton,
		/// <summary>
		/// Only button built from three SpriteInit entries instead of two (its aSkipTable value is
		/// 2).
		/// </summary>
		GpsSendButton,
		GpsResultCloseButton,
		GpsFailedCloseButton,
		PolicyCloseButton,
		/// <summary>
		/// PolicyButton1–5 map to ePolicyKind 0–4 by their offset from PolicyButton1.
		/// </summary>
		PolicyButton1,
		PolicyButton2,
		PolicyButton3,
		PolicyButton4,
		PolicyButton5,
		PolicyContentCloseButton,
		CreditCloseButton,
		HelpCloseButton,
		HelpButton1,
		HelpButton2,
		HelpInquiryCloseButton,
		ChangeCloseButton,
		ChangeButton1,
		ChangeButton2,
		ChangeAttendCloseButton,
		ChangePublishCloseButton,
		LicenceCloseButton,
		CacheNoButton,
		CacheYesButton,
		/// <summary>
		/// 46 buttons. aSkipTable in Init must supply one entry for each.
		/// </summary>
		MAX
	};

	//! ウインドウ
	private enum eWindow
	{
		/// <summary>
		/// Index into m_ItemWindow. The credit list is the only scrolling item window.
		/// </summary>
		SELECT_CREDIT = 0,
		MAX
	};

	//! スワイプ
	private enum eSwipe
	{
		/// <summary>
		/// Indexes m_InputSwipe and m_Scroll. Each entry is paired in code with the eScrollButton
		/// entry of the same value.
		/// </summary>
		SCROLL_POLICY_CONTENT = 0,
		SCROLL_ITEM_WINDOW_CREDIT,
		SCROLL_LICENCE,
		MAX,
		NULL = -1
	};

	//! スクロールボタン
	private enum eScrollButton
	{
		/// <summary>
		/// Entry n also picks the bar's layouts: m_ScrollButtonSpriteLayout[n], and the eLayout
		/// entry ItemWindow_SelectCredit + n + 1.
		/// </summary>
		SCROLL_POLICY_CONTENT = 0,
		SELECT_CREDIT_SCROLL,
		SCROLL_LICENCE,
		MAX
	};

	// シリアルコード最大文字数
	private const int MAX_SERIAL_CODE_NUM = 16;

	//! 条件
	public enum eCondition
	{
		/// <summary>
		/// Reported to the parent through m_Connect.m_Condition. ConnectData.Clear resets it to
		/// NULL at the start of every UpdateInput call, so a raised condition lasts only until that
		/// next call.
		/// </summary>
		BACK_SCENE = 0,				// ひとつ前シーンに戻る
		/// <summary>
		/// Raised by UpdateWaitEffect each time a transition completes.
		/// </summary>
		CHANGE_PROCESS,				// 演出関係の何らかの処理（何が行われたかは特に関係なし）

		/// <summary>
		/// Raised on the first RESULT_SERIAL input call, before the result window accepts input.
		/// </summary>
		GET_ITEM_SERIAL_CODE,		// シリアルコードでアイテム獲得演出

		GET_ITEM_GPS,				// GPSでアイテム獲得演出

		MAX,
		NULL = -1
	};

	//! 処理
	public enum eProcess
	{
		/// <summary>
		/// Order matters. IsOpen and Close treat every value from WAIT_EFFECT up to, but not
		/// including, CLOSE as open, so a new interactive state must sit between them. Values also
		/// index m_CancelProcessFlag (size MAX); NULL is guarded and never used as an index.
		/// </summary>
		INIT  = 0,

		// 演出停止中
		WAIT,
		// ウインドウ開始演出
		OPEN,
		// ウインドウ待機状態・次プロセスの待機軸
		WAIT_EFFECT,

		// メインメニュー選択中
		SELECT_MAIN,

		// 設定メニュー選択中
		SELECT_SETTING,

		// シリアルブロードコード入力中
		SELECT_SERIAL,
		// シリアルコード確認中
		COMMUNICATION_SERIAL_CHECK,
		// シリアルコード結果確認
		RESULT_SERIAL,
		// シリアルコード失敗確認
		FAILED_SERIAL,

		// GPS送信中
		SELECT_GPS,
		// GPS通信中
		COMMUNICATION_GPS_GET,
		// GPS通信確認中
		COMMUNICATION_GPS_CHECK,
		// GPS結果確認
		RESULT_GPS,
		// GPS失敗確認
		FAILED_GPS,

		// 利用規約選択中
		SELECT_POLICY,
		// 利用規約通信中
		COMMUNICATION_POLICY_GET,
		// 利用規約内容表示
		CONTENT_POLICY,

		// クレジット画面表示中
		SELECT_CREDIT,

		// ヘルプ画面表示中
		SELECT_HELP,
		// お問い合わせ情報選択中
		HELP_INQUIRY,

		// 機種変更説明中
		SELECT_CHANGE,
		// 機種変更 引継確認選択中
		ATTEND_CHANGE,
		// 機種変更 公開コード選択中
		PUBLISH_CHANGE,

		// ライセンス画面表示中
		SELECT_LICENCE,

		// キャッシュ削除確認選択中
		SELECT_CACHE,
		// キャッシュ削除中
		QUIT_CACHE,

		/// <summary>
		/// Entered only through Close. The next Update saves user data, hides everything and
		/// returns to WAIT.
		/// </summary>
		CLOSE,

		MAX,
		/// <summary>
		/// State between Awake and Init. Update does nothing and UpdateInput returns false while
		/// here.
		/// </summary>
		NULL = -1
	};

	//! 条件
	private enum eInternet
	{
		/// <summary>
		/// Value of m_Internet while a help web page owns input; NULL means no such page is open.
		/// </summary>
		GAME_RULE = 0,	// ゲーム遊び方
		INQUIRY,		// お問い合わせ

		MAX,
		NULL = -1
	};

	//! 利用規約の種類
	private enum ePolicyKind
	{
		/// <summary>
		/// Values are the PolicyButton offsets and the indexes into m_PolicyText. Kind 0 is shown
		/// through the web view, the other four from local text assets, so the content page never
		/// reads m_PolicyText[0].
		/// </summary>
		ACCEPTABLE_USE_POLICY = 0,			// 利用規程

		SETTLEMENT = 1,						// 決済
		RIGHT = 2,							// 権利関係
		PERSONAL_INFORMATION,				// 個人情報
		SPECIFIC_BUSINESS,					// 特定商用取引

		MAX,
		NULL = -1
	};

	//! 設定アイテム
	private enum eItemSetting
	{
		/// <summary>
		/// Indexes m_SelectButtonIndex and m_OldButtonIndex. Item n uses the Off/On buttons at
		/// SettingOption1OffButton + 2n and + 2n + 1.
		/// </summary>
		BGM = 0,
		SE,
		VOICE,
		DIVIDE_PARTS,

		MAX
	};

	/// <summary>
	/// Number of leading characters of the hashed public code that are shown as the change ID.
	/// </summary>
	const int MAX_CHANGE_ID_NUM = 12;
	/// <summary>
	/// Passed as the second argument of MenuCommon.sha256 when the change ID is built.
	/// </summary>
	const string SHA256_KEY = "SHA256_KEY_PLACEHOLDER";


	/// <summary>
	/// Also used for scroll range: the policy range is line count × 22 minus this value. Init keeps
	/// it as the height of the policy text area and of its camera.
	/// </summary>
	private const float POLICY_WINDOW_HEIGHT = 404.0f;	// 利用規約ウィンドウのサイズ
	/// <summary>
	/// Height of the credit camera rect, and the visible height used for the licence scroll range.
	/// </summary>
	private const float CREDIT_WINDOW_HEIGHT = 404.0f;	// クレジットウィンドウのサイズ
	/// <summary>
	/// One vertical scroll value per eSwipe entry, read back from its InputSwipe on each input
	/// call.
	/// </summary>
	float[] m_Scroll;	// ウィンドウ間で共有する

	//! 定数や設定
	[SerializeField] TextAsset m_SpriteLayout;
	/// <summary>
	/// Buttons take consecutive entries of this layout: two each, three for GpsSendButton.
	/// </summary>
	[SerializeField] TextAsset m_BtnSpriteLayout;
	[SerializeField] GameObject m_WindowCamera3Prefab;

	//! 他情報
	[SerializeField] TextAsset m_InheritDataText;
	/// <summary>
	/// Whole licence text. Its line count sets the licence scroll range.
	/// </summary>
	[SerializeField] TextAsset m_LicenceText;
	/// <summary>
	/// One asset per ePolicyKind, read by m_SelectPolicyKind.
	/// </summary>
	[SerializeField] TextAsset[] m_PolicyText = new TextAsset[(int)ePolicyKind.MAX];
	/// <summary>
	/// One layout per eScrollButton entry.
	/// </summary>
	[SerializeField] TextAsset[] m_ScrollButtonSpriteLayout = new TextAsset[(int)eScrollButton.MAX];
	/// <summary>
	/// Instantiated once in Init. Its input is polled in the serial, terms and help states.
	/// </summary>
	[SerializeField] GameObject m_WindowWebViewPrefab;	// シリアルコード、利用規約で使用するブラウザ
	/// <summary>
	/// The popup is reused for the costume explanation in settings.
	/// </summary>
	[SerializeField] GameObject m_WindowCommonPrefab;	// 設定共通ウィンドウ

	//! オブジェクト類
	GameObject m_Gui;
	/// <summary>
	/// m_Gui and m_Btn are empty parents made in Awake. Sprites and texts start under m_Gui and
	/// buttons under m_Btn, before Init reparents window members under their window sprites.
	/// </summary>
	GameObject m_Btn;
	/// <summary>
	/// Layout data indexed by eLayout; m_Sprite shares its indexes up to eSprite.MAX.
	/// </summary>
	GameSpriteMan.SpriteInit[] m_SpriteInit;
	/// <summary>
	/// Indexed by eSprite.
	/// </summary>
	GameSprite2D[] m_Sprite;
	/// <summary>
	/// Button layout entries, consumed in runs by the buttons in Init.
	/// </summary>
	GameSpriteMan.SpriteInit[] m_BtnSpriteInit;
	/// <summary>
	/// Indexed by eButton.
	/// </summary>
	GameButton[] m_Button;
	/// <summary>
	/// Indexed by eText.
	/// </summary>
	GameFont[] m_Text;

	//! その他固有情報
	ItemWindowBase[] m_ItemWindow;
	/// <summary>
	/// Indexed by eScrollButton.
	/// </summary>
	ScrollButtonBase[] m_ScrollButton;
	/// <summary>
	/// Camera whose view rect is set to the policy text area. Open activates it and ClearDraw
	/// deactivates it.
	/// </summary>
	Camera m_WindowCamera3;
	WindowWebView m_WindowWebView;				// シリアルコード、利用規約で使用するブラウザ
	WindowCommon m_WindowMessage;				// 設定共通ウィンドウ

	TouchScreenKeyboard m_Keyboard;
	bool m_InputKeyboard;
	/// <summary>
	/// Code returned by the serial web page, cut to MAX_SERIAL_CODE_NUM characters and sent to the
	/// server. It is emptied when the result or failure window is closed.
	/// </summary>
	string m_SerialCode;
	/// <summary>
	/// ePolicyKind chosen on the policy list; -1 until a policy button is pressed.
	/// </summary>
	int m_SelectPolicyKind;
	/// <summary>
	/// Copied from UserData.UserName when the inquiry or publish screen is requested, then
	/// formatted by the matching SetDisp method.
	/// </summary>
	string m_UserID;
	/// <summary>
	/// Hashed change ID shown on the publish screen, set when ChangeButton2 is pressed.
	/// </summary>
	string m_ChangeID;

	/// <summary>
	/// Local position of the policy text, captured in UpdateInit. Scrolling adds the screen
	/// distance of the scroll value to it, for the policy text and for the licence text.
	/// </summary>
	Vector3 m_PolicyDefaultPos;

	/// <summary>
	/// Input budget for the current call. UpdateInput sets it from the caller's flag, and whichever
	/// control claims the touch clears it, so controls checked later in the same call ignore it.
	/// </summary>
	bool m_InputEnable;
	/// <summary>
	/// For each eItemSetting, the eButton index of the selected Off or On tab.
	/// </summary>
	int[] m_SelectButtonIndex;
	/// <summary>
	/// For each item, the selection to redraw when a press on a tab ends without toggling; -1 when
	/// no press is pending.
	/// </summary>
	int[] m_OldButtonIndex;
	bool m_LocalIsDressup;	// UserData.lua の衣装変更とは別に設定ウィンドウ上での衣装変更は保存行うため

	/// <summary>
	/// Which help web page, if any, currently receives input.
	/// </summary>
	eInternet m_Internet;

	/// <summary>
	/// Index into the GPS result arrays that the result and failure windows display.
	/// </summary>
	int m_GetGpsItemCount;
	int m_GetGpsItemMax;

	// GPSリトライ演出
	bool m_RequestRetryAnime;

	// ボス戦分離状態 開始状態
	bool m_StartDivideParts;
	/// <summary>
	/// m_StartDivideParts is the costume flag when the window was created. m_MessageDivideParts
	/// limits the costume popup to one showing per instance, since only Awake sets it false.
	/// </summary>
	bool m_MessageDivideParts;

	/// <summary>
	/// Current state. It holds WAIT_EFFECT while a transition is pending.
	/// </summary>
	eProcess m_Process;
	/// <summary>
	/// State UpdateWaitEffect switches to once its delay has passed.
	/// </summary>
	eProcess m_NextProcess;

	//! 前回表示物を削除する必要があるか
	bool[] m_CancelProcessFlag;
	/// <summary>
	/// False on entry to each state. Handlers use it to run one-time setup on their first call,
	/// then set it true.
	/// </summary>
	bool m_InitProcess;
	/// <summary>
	/// Seconds spent in WAIT_EFFECT, zeroed by SetDrawWaitEffect.
	/// </summary>
	float m_ProcessTimer;
	/// <summary>
	/// Transition options read by SetDrawWaitEffect and the SetDisp methods. They are: play the new
	/// window's opening clip; play the old window's closing clip; hide flagged windows when the
	/// delay ends. UpdateWaitEffect resets all three to true after each transition, so a handler
	/// must set them right before it calls SetDrawWaitEffect.
	/// </summary>
	bool m_ProcessPlayAnimeStart;
	bool m_ProcessPlayAnimeEnd;
	bool m_ProcessClearDraw;

	/// <summary>
	/// State UpdateOpen jumps to: SELECT_MAIN, or SELECT_GPS when Open was called with gps.
	/// </summary>
	eProcess m_AfterOpenProcess;

	/// <summary>
	/// Indexed by eSwipe.
	/// </summary>
	InputSwipe[] m_InputSwipe;

	/// <summary>
	/// Returned by GetConnectData. The same object is cleared and refilled on every UpdateInput
	/// call.
	/// </summary>
	ConnectData m_Connect;
#endregion
#region 関数
	//=================================================================
	// Awake 初期化
	//=================================================================
	private void Awake()
	{
		// Resets all state before Init. m_Process stays NULL, so neither Update nor UpdateInput
		// acts until Init runs.
		m_Keyboard = null;
		m_InputKeyboard = false;
		m_SerialCode = string.Empty;
		m_SelectPolicyKind = (int)ePolicyKind.NULL;
		m_UserID = string.Empty;
		m_ChangeID = string.Empty;
		m_PolicyDefaultPos = Vector3.zero;
		m_InputEnable = false;
		// Selections start at 0 here. SetDispSelectSetting fills in real button indexes from
		// UserData each time settings open.
		m_SelectButtonIndex = new int[(int)eItemSetting.MAX];
		m_OldButtonIndex = new int[(int)eItemSetting.MAX];
		for( int n = 0; n < (int)eItemSetting.MAX; n ++ ) {
			m_SelectButtonIndex[n] = 0;
			// -1 marks no pending tab press.
			m_OldButtonIndex[n] = -1;
		}
		// Both costume flags start from the saved UserData value. m_LocalIsDressup may change in
		// settings, while m_StartDivideParts stays fixed for comparison.
		m_LocalIsDressup = MonoSingleton<UserData>.instance.IsDressup;
		m_Internet = eInternet.NULL;
		m_GetGpsItemCount = 0;
		m_GetGpsItemMax = 0;
		m_RequestRetryAnime = false;
		m_StartDivideParts = MonoSingleton<UserData>.instance.IsDressup;
		m_MessageDivideParts = false;
		m_Process = eProcess.NULL;
		m_NextProcess = eProcess.NULL;
		m_CancelProcessFlag = new bool[(int)eProcess.MAX];
		for( int n = 0; n < (int)eProcess.MAX; n ++ ) {
			m_CancelProcessFlag[n] = false;
		}
		m_InitProcess = false;
		m_ProcessTimer = 0.0f;
		// Transition options start at their defaults. UpdateWaitEffect restores the same defaults
		// after every transition.
		m_ProcessPlayAnimeStart = true;
		m_ProcessPlayAnimeEnd = true;
		m_ProcessClearDraw = true;
		// Overwritten by Open according to its gps argument.
		m_AfterOpenProcess = eProcess.SELECT_MAIN;
		m_Scroll = new float[(int)eSwipe.MAX];
		for( int n = 0; n < (int)eSwipe.MAX; n ++ ) {
			m_Scroll[n] = 0.0f;
		}
		m_Connect = new ConnectData();

		// オブジェクトのみ生成
		m_Gui = new GameObject("GUI");
		// Only the parent objects exist after Awake; Init fills them.
		m_Gui.transform.parent = this.transform;
		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = this.transform;
	}

	//=================================================================
	// Update 更新
	//=================================================================
	private void Update()
	{
		// Only the timed states run here. Interactive states advance only when the caller invokes
		// UpdateInput, so a window that is not polled stays where it is.
		switch(m_Process) {
		// 初期化
		case eProcess.INIT:
			UpdateInit();
			break;
		// 待機
		case eProcess.WAIT:
			UpdateWait();
			break;
		// ウインドウ開始演出
		case eProcess.OPEN:
			UpdateOpen();
			break;
		// 演出待機軸
		case eProcess.WAIT_EFFECT:
			UpdateWaitEffect();
			break;
		// ウインドウ終了演出
		case eProcess.CLOSE:
			UpdateClose();
			break;
		}
	}
	//=================================================================
	// Init 初期化処理
	//=================================================================
	public void Init(bool open = true, bool back = true)
	{
		// 画像生成
		m_SpriteInit = (GameSpriteMan.SpriteInit[])MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
		// Only the background's layout is adjusted to fill the device screen.
		m_SpriteInit[(int)eLayout.START] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[(int)eLayout.START]);
		// Sprites are made for the first eSprite.MAX entries only, on layer FRONT under m_Gui.
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for( int n = 0; n < (int)eSprite.MAX; n++ ) {
			int x = n;
			m_Sprite[n] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[x], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[n].SetLayer(GameSpriteMan.eLayer.FRONT);
		}

		// 背景画像を消す
		if(back == false) {
			// Disables the renderer, not the object, so later SetActive calls on Black do not
			// bring it back.
			m_Sprite[(int)eSprite.Black].transform.GetComponent<Renderer>().enabled = false;
		}

		// 加算合成を設定する
		for( int n = (int)eSprite.SerialFailed03_06; n <= (int)eSprite.SerialFailed03_06_2; n ++ ) {
			m_Sprite[n].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		}
		for( int n = (int)eSprite.GpsResultSuccess03_02; n <= (int)eSprite.GpsResultSuccess03_03; n ++ ) {
			m_Sprite[n].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		}
		for( int n = (int)eSprite.GpsFailed03_06; n <= (int)eSprite.GpsFailed03_06_2; n ++ ) {
			m_Sprite[n].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		}

		// ウェブページ後ろの背景は前面のレイヤーにする
		m_Sprite[(int)eSprite.OverBlack].SetLayer(GameSpriteMan.eLayer.WINDOW_4);


		// ボタン生成
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);	// 終了位置を -1 にすればスキップさせる
		// Extra entries per button: each button consumes aSkipTable[n] + 1 consecutive SpriteInit
		// entries, starting at aSkipCount. All values are 1 except index 23 (GpsSendButton). So
		// buttons 0–22 take entries 0–45, GpsSendButton takes 46–48, and button 24 starts at 49;
		// 93 entries are consumed in all. The table has one value per eButton, 46 in total.
		int[] aSkipTable = {
			1,1,1,1, 1,1,1,1, 1,
			1,1,1,1, 1,1,1,1, 1,
			1,1,1,1, 1,2,1,1, 1,
			1,1,1,1, 1,1,1,1, 1,
			1,1,1,1, 1,1,1,1, 1,

			1,
		};
		int aSkipCount = 0;
		m_Button = new GameButton[(int)eButton.MAX];
		for( int n = 0; n < (int)eButton.MAX; n ++ ) {
			// The running offset aSkipCount advances by the same count the button was given, so
			// each button reads a separate run of entries.
			m_Button[n] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, aSkipTable[n] + 1, aSkipCount, m_Btn.transform);
			m_Button[n].SetLayer(GameSpriteMan.eLayer.FRONT);
			aSkipCount += (aSkipTable[n] + 1);
		}
		// タブボタンしか反応しないようにする
		for(int t = (int)eButton.SettingOption1OffButton; t <= (int)eButton.SettingOption4OnButton; t ++) {
			m_Button[t].SetToggleReactionOff(true);
		}
		m_Button[(int)eButton.MainOptionButton03].SetVisible(false);	// とりあえずGPSボタンを消しておく
		
		// ボタン座標調整
		m_Button[(int)eButton.MainOptionButton05].SetPosOffset(0.0f, -100.0f);
		m_Button[(int)eButton.MainOptionButton07].SetPosOffset(0.0f, -100.0f);
		m_Button[(int)eButton.MainOptionButton09].SetPosOffset(0.0f, -100.0f);
		m_Button[(int)eButton.MainOptionButton02].SetVisible(false);	// とりあえずシリアルボタンを消しておく

		// テキスト
		m_Text = new GameFont[(int)eText.MAX];
		// One starting position per eText entry, in the same order. Several texts are placed again
		// when their window opens.
		Vector3[] aTextPosTable = {
			// シリアル
			new Vector3(287, 230, 0),
			new Vector3(380, 450, 0),
			new Vector3(380, 420, 0),

			// GPS
			new Vector3(380, 450, 0),
			new Vector3(380, 420, 0),

			// 利用規約
			new Vector3(130.0f, 173, 0),

			// ヘルプ
			new Vector3(480, 190, 0),
			new Vector3(600, 215, 0),
			new Vector3(480, 300, 0),
			new Vector3(480, 350, 0),
			new Vector3(480, 465, 0),

			// 機種変更
			new Vector3(130, 168, 0),
			new Vector3(480, 240, 0),
			new Vector3(480, 380, 0),
			new Vector3(480, 290, 0),
			new Vector3(480, 430, 0),

			// ライセンス
			new Vector3(130, 173, 0),

			// キャッシュ削除選択
			new Vector3(480, 310, 0),

			// キャッシュ削除
			new Vector3(480, 340, 0),

			// 共通ウィンドウ
			new Vector3(480, 310, 0)
		};

		// One font per eText entry. Only USER_ID and CHANGE_ID use the English font.
		GameFontMan.eFontType[] aFontType = {
			GameFontMan.eFontType.JAPANESE,		// シリアルコード
			GameFontMan.eFontType.JAPANESE,		// シリアルコード　アイテム
			GameFontMan.eFontType.JAPANESE,		// シリアルコード　メッセージ

			GameFontMan.eFontType.JAPANESE,		// GPS　アイテム

			GameFontMan.eFontType.JAPANESE,		// GPS　失敗確認

			GameFontMan.eFontType.JAPANESE,		// 利用規約内容

			GameFontMan.eFontType.JAPANESE,		// ヘルプ　タイトル
			GameFontMan.eFontType.JAPANESE,		// ヘルプ　バージョン
			GameFontMan.eFontType.JAPANESE,		// ヘルプ　ユーザーID
			GameFontMan.eFontType.JAPANESE,		// ヘルプ　ユーザーIDフリガナ
			GameFontMan.eFontType.JAPANESE,		// ヘルプ　お問い合わせ内容

			GameFontMan.eFontType.JAPANESE,		// 機種変 引継説明
			GameFontMan.eFontType.ENGLISH,		// 機種変 公開　ユーザーID
			GameFontMan.eFontType.ENGLISH,		// 機種変 公開　公開コード
			GameFontMan.eFontType.JAPANESE,		// 機種変 公開　ユーザーIDフリガナ
			GameFontMan.eFontType.JAPANESE,		// 機種変 公開　公開コードフリガナ

			GameFontMan.eFontType.JAPANESE,		// ライセンス表記

			GameFontMan.eFontType.JAPANESE,		// キャッシュ削除選択　メッセージ

			GameFontMan.eFontType.JAPANESE,		// キャッシュ削除　メッセージ

			GameFontMan.eFontType.JAPANESE,		// 共通ウィンドウ
		};
		// Texts are created visible. UpdateInit's ClearDraw later deactivates them until their
		// window shows them. Layer 21 is also the layer given to the scroll bars.
		for( int n = 0; n < (int)eText.MAX; n ++ ) {
			m_Text[n] = MonoSingleton<GameFontMan>.instance.Create(aFontType[n], aTextPosTable[n].x, aTextPosTable[n].y, string.Empty);
			m_Text[n].SetVisible(true);
			m_Text[n].gameObject.layer = 21;
			m_Text[n].SetSize(1.0f);
			m_Text[n].transform.parent = m_Gui.transform;
			m_Text[n].transform.localScale = Vector3.one;
		}

		// ウィンドウカメラサイズ
		Rect aCamsWindow2 = new Rect(0, 0, Screen.width, Screen.height);

		// スクロールウインドウ生成------------------------------------------------
		// スクロールバー
		Vector2 aWindowSizeCredit = new Vector2(492, 402);
		// One scrolling item window per eWindow entry; only the credit list exists.
		m_ItemWindow = new ItemWindowBase[(int)eWindow.MAX];
		// 対象ウィンドウ
		int aFieldSizeIndexCredit = (int)eLayout.ItemWindow_SelectCredit;
		// Each credit list row takes the size of the ItemWindow_SelectCredit layout rect.
		Vector2 aButtonSizeCredit = new Vector2(m_SpriteInit[aFieldSizeIndexCredit].m_Rect.width, m_SpriteInit[aFieldSizeIndexCredit].m_Rect.height);	// 別途ボタンサイズを計算
		ItemWindowBase.InitParam scrollCreditInitParam = new ItemWindowBase.InitParam(
			false, ItemWindowBase.eScroll.VERTICAL,
			aWindowSizeCredit.x, aWindowSizeCredit.y , aButtonSizeCredit.x, aButtonSizeCredit.y,
			1, GameSpriteMan.eLayer.WINDOW_2
		);
		int[] aCreditIDList = CreateCreditIDList();
		ItemWindowCredit.CreateParam scrollCreditCreateParam = new ItemWindowCredit.CreateParam(
			m_SpriteInit[aFieldSizeIndexCredit], m_Gui.transform, null,
			scrollCreditInitParam, aCreditIDList, aCreditIDList.Length
		);
		m_ItemWindow[(int)eWindow.SELECT_CREDIT] = ItemWindowCredit.Initialize(scrollCreditCreateParam);

		// スクロールバー------------------------------------------------
		m_ScrollButton = new ScrollButtonBase[(int)eScrollButton.MAX];
		// Builds one scroll bar per eScrollButton entry.
		for( int n = 0; n < (int)eScrollButton.MAX; n ++ ) {
			// 対象ウィンドウ
			int corpIndex = 0;
			// corpIndex is always 0, so all three bars start with the credit list's height and
			// maximum size. The policy and licence bars get their own sizes from ChangeDispParam
			// when their windows open.
			float aWindowHeight = m_ItemWindow[corpIndex].GetWindowHeight();
			float aWindowMaxSizeY = m_ItemWindow[corpIndex].GetMaxSizeY();

			// スクロールバー
			GameSpriteMan.SpriteInit[] aScrollButtonSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonSpriteLayout[n], 6);
			ScrollButtonBase.InitParam scrollButtonParam = new ScrollButtonBase.InitParam(
				ScrollButtonBase.eDir.VERTICAL,
				aWindowMaxSizeY, aWindowHeight, 0, true);
			// Layout entry ItemWindow_SelectCredit + n + 1, so n = 0, 1, 2 read
			// ScrollButton_Policy, ScrollButton_Credit and ScrollButton_Licence.
			int scrollIndex = (int)eLayout.ItemWindow_SelectCredit + (n + 1);
			m_ScrollButton[n] = ScrollButtonBase.Initialize(m_SpriteInit[scrollIndex], m_Gui.transform, aScrollButtonSpriteInit, scrollButtonParam);
			m_ScrollButton[n].SetLayer(21);
		}

		// それ以外の固有処理------------------------------------------------
		// 文章表示エリア
		Rect cEnableArea = new Rect(130.0f, 168.0f, 662.0f, POLICY_WINDOW_HEIGHT);

		// クレジット---------------------------------------------------
		int aCreditCorpIndex = (int)eSprite.CreditWindow_01_E;
		float aWidth = m_SpriteInit[aCreditCorpIndex].m_Rect.width;
		float aHeight = CREDIT_WINDOW_HEIGHT;
		// Credit camera rect: left edge = layout centre x − half width − 32, top = layout y − 16,
		// height fixed at CREDIT_WINDOW_HEIGHT. With x 480 and width 500, the left edge is 480 −
		// 250 − 32 = 198.
		float aPosX =
			(m_SpriteInit[aCreditCorpIndex].m_Rect.x - m_SpriteInit[aCreditCorpIndex].m_Rect.width * 0.5f) - 32.0f;
		float aPosY =
			(m_SpriteInit[aCreditCorpIndex].m_Rect.y - 16);
		aCamsWindow2 = new Rect(aPosX, aPosY, aWidth, aHeight);

		// Narrows the shared WINDOW_2 camera to the credit list area. Finish puts it back to 0, 0,
		// 960, 640.
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(aCamsWindow2, GameCameraMan.eCamera.WINDOW_2, false);

		// 利用規約---------------------------------------------------
		int aCorpTextIndex = (int)eSprite.PolicyContentWindow_01_E;
		// Only cEnableArea's height (POLICY_WINDOW_HEIGHT) survives from its first value. The left
		// edge becomes the content layout's centre minus half its width, the top its y − 16, and
		// the width its width − 32. For example, centre 480 and width 700 give x 130 and width
		// 668.
		cEnableArea.x = (m_SpriteInit[aCorpTextIndex].m_Rect.x - (m_SpriteInit[aCorpTextIndex].m_Rect.width * 0.5f));
		cEnableArea.y = (m_SpriteInit[aCorpTextIndex].m_Rect.y - 16);
		cEnableArea.width = m_SpriteInit[aCorpTextIndex].m_Rect.width - 32;

		// ウィンドウ用カメラ
		Rect aCams3 = new Rect(cEnableArea.x, cEnableArea.y, cEnableArea.width, cEnableArea.height);

		// A separate camera is instantiated for the policy text area and kept as a child of this
		// object.
		GameObject aObj = Instantiate(m_WindowCamera3Prefab);
		m_WindowCamera3 = aObj.GetComponent<Camera>();
		aObj.transform.parent = transform;
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(aCams3, m_WindowCamera3, false);

		// スワイプ処理
		m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];
		// Each of these loops runs once and builds one InputSwipe with identical parameters.
		// Policy and licence share the text area; the credit list uses the credit camera rect.
		for(int n = (int)eSwipe.SCROLL_POLICY_CONTENT; n <= (int)eSwipe.SCROLL_POLICY_CONTENT; n ++) {
			m_InputSwipe[n] = new InputSwipe();
			m_InputSwipe[n].SetSwipeParam(10.0f, 0.78f, 0.88f, 0.03f);
			m_InputSwipe[n].SetEnableArea(cEnableArea);
		}
		for(int n = (int)eSwipe.SCROLL_ITEM_WINDOW_CREDIT; n <= (int)eSwipe.SCROLL_ITEM_WINDOW_CREDIT; n ++) {
			m_InputSwipe[n] = new InputSwipe();
			m_InputSwipe[n].SetSwipeParam(10.0f, 0.78f, 0.88f, 0.03f);
			m_InputSwipe[n].SetEnableArea(aCamsWindow2);
		}
		for(int n = (int)eSwipe.SCROLL_LICENCE; n <= (int)eSwipe.SCROLL_LICENCE; n ++) {
			m_InputSwipe[n] = new InputSwipe();
			m_InputSwipe[n].SetSwipeParam(10.0f, 0.78f, 0.88f, 0.03f);
			m_InputSwipe[n].SetEnableArea(cEnableArea);
		}

		// ブラウザ  シリアルコード、利用規約で使用
		GameObject aObj2 = Instantiate(m_WindowWebViewPrefab);
		m_WindowWebView = aObj2.GetComponent<WindowWebView>();
		// Initialised empty on layer WINDOW_4. Each user later calls Open with its own URL and
		// title.
		m_WindowWebView.Init(string.Empty, string.Empty, GameSpriteMan.eLayer.WINDOW_4, false, -1.0f);

		// 共通ウィンドウ
		// ウィンドウ表示演出
		AnimationClip aOpenAnimatonClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		// Opening and closing clips for the shared popup, passed to its Init together with layer
		// FRONT.
		AnimationClip aCloseAnimatonClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");

		// ウィンドウ生成
		GameObject aWindowObj = Instantiate(m_WindowCommonPrefab);
		m_WindowMessage = aWindowObj.GetComponent<WindowCommon>();
		// The popup starts at 480, 320 with size 420 × 200. The costume message enlarges it to 520
		// × 280.
		m_WindowMessage.Init(GameSpriteMan.eLayer.FRONT, false, aOpenAnimatonClip, aCloseAnimatonClip, 4.0f);

		// 初期座標とサイズの設定
		m_WindowMessage.SetPosition(480, 320, -1.0f);
		m_WindowMessage.SetSize(420, 200);

		// 描画レイヤー親子関係
		Transform aMessageParentLayerTransform = m_WindowMessage.GetRootTransform();
		// MESSAGE text follows the popup's root so it shows and animates with it.
		m_Text[(int)eText.MESSAGE].transform.parent = aMessageParentLayerTransform;

		// 描画レイヤー親子関係
		// 設定
		Transform settingTransform = m_Sprite[(int)eSprite.SettingWindow_02].transform;
		// From here on, each window's _02 sprite becomes the parent of the window's other sprites,
		// buttons and texts. Deactivating or animating the parent therefore affects the whole
		// group.
		m_Sprite[(int)eSprite.SettingWindow_01_A].transform.parent = settingTransform;
		m_Sprite[(int)eSprite.SettingWindow_03].transform.parent = settingTransform;
		m_Sprite[(int)eSprite.SettingPlateBGM].transform.parent = settingTransform;
		m_Sprite[(int)eSprite.SettingPlateSE].transform.parent = settingTransform;
		m_Sprite[(int)eSprite.SettingPlateVoice].transform.parent = settingTransform;
		m_Sprite[(int)eSprite.SettingPlateCostume].transform.parent = settingTransform;

		m_Button[(int)eButton.SettingOkButton].transform.parent = settingTransform;
		m_Button[(int)eButton.SettingOption1OffButton].transform.parent = settingTransform;
		m_Button[(int)eButton.SettingOption1OnButton].transform.parent = settingTransform;
		m_Button[(int)eButton.SettingOption2OffButton].transform.parent = settingTransform;
		m_Button[(int)eButton.SettingOption2OnButton].transform.parent = settingTransform;
		m_Button[(int)eButton.SettingOption3OffButton].transform.parent = settingTransform;
		m_Button[(int)eButton.SettingOption3OnButton].transform.parent = settingTransform;
		m_Button[(int)eButton.SettingOption4OffButton].transform.parent = settingTransform;
		m_Button[(int)eButton.SettingOption4OnButton].transform.parent = settingTransform;

		// シリアル
		Transform serialTransform = m_Sprite[(int)eSprite.SerialWindow_02].transform;
		m_Sprite[(int)eSprite.SerialWindow_01_B].transform.parent = serialTransform;
		m_Sprite[(int)eSprite.SerialWindow_03].transform.parent = serialTransform;
		m_Sprite[(int)eSprite.SerialEntryField].transform.parent = serialTransform;
		m_Sprite[(int)eSprite.SerialText].transform.parent = serialTransform;

		m_Button[(int)eButton.SerialCloseButton].transform.parent = serialTransform;
		m_Button[(int)eButton.SerialOkButton].transform.parent = serialTransform;
		m_Text[(int)eText.SERIAL_CODE].transform.parent = serialTransform;

		// シリアル結果
		Transform serialResultTransform = m_Sprite[(int)eSprite.SerialResultWindow_02].transform;
		m_Sprite[(int)eSprite.SerialResultWindow_01_E].transform.parent = serialResultTransform;
		m_Sprite[(int)eSprite.SerialResultWindow_03].transform.parent = serialResultTransform;
		m_Sprite[(int)eSprite.SerialResultIconGetItem].transform.parent = serialResultTransform;
		m_Sprite[(int)eSprite.SerialResultSuccess03_07].transform.parent = serialResultTransform;
		m_Sprite[(int)eSprite.SerialResultSuccess03_08].transform.parent = serialResultTransform;
		m_Sprite[(int)eSprite.SerialResultSuccess03_09].transform.parent = serialResultTransform;
		m_Sprite[(int)eSprite.SerialResultSuccess03_11a].transform.parent = serialResultTransform;
		m_Sprite[(int)eSprite.SerialResultSuccess03_11b].transform.parent = serialResultTransform;
		m_Sprite[(int)eSprite.SerialResultSuccess03_11c].transform.parent = serialResultTransform;
		m_Sprite[(int)eSprite.SerialResultSuccess03_12].transform.parent = serialResultTransform;

		m_Button[(int)eButton.SerialResultCloseButton].transform.parent = serialResultTransform;
		m_Text[(int)eText.SERIAL_ITEM].transform.parent = serialResultTransform;

		// シリアル失敗
		Transform serialFailedTransform = m_Sprite[(int)eSprite.SerialFailedWindow_02].transform;
		m_Sprite[(int)eSprite.SerialFailedWindow_01_E].transform.parent = serialFailedTransform;
		m_Sprite[(int)eSprite.SerialFailedWindow_03].transform.parent = serialFailedTransform;
		m_Sprite[(int)eSprite.SerialFailed03_04].transform.parent = serialFailedTransform;
		m_Sprite[(int)eSprite.SerialFailed03_05].transform.parent = serialFailedTransform;
		m_Sprite[(int)eSprite.SerialFailed03_06].transform.parent = serialFailedTransform;
		m_Sprite[(int)eSprite.SerialFailed03_06_2].transform.parent = serialFailedTransform;
		m_Sprite[(int)eSprite.SerialFailed03_10].transform.parent = serialFailedTransform;

		m_Button[(int)eButton.SerialFailedCloseButton].transform.parent = serialFailedTransform;
		m_Text[(int)eText.SERIAL_MESSAGE].transform.parent = serialFailedTransform;

		// GPS
		Transform gpsTransform = m_Sprite[(int)eSprite.GpsWindow_02].transform;
		m_Sprite[(int)eSprite.GpsWindow_01_D].transform.parent = gpsTransform;
		m_Sprite[(int)eSprite.GpsWindow_03].transform.parent = gpsTransform;
		m_Sprite[(int)eSprite.GpsText1].transform.parent = gpsTransform;
		m_Sprite[(int)eSprite.GpsText2].transform.parent = gpsTransform;

		m_Button[(int)eButton.GpsCloseButton].transform.parent = gpsTransform;
		m_Button[(int)eButton.GpsSendButton].transform.parent = gpsTransform;

		// GPS結果
		Transform gpsResultTransform = m_Sprite[(int)eSprite.GpsResultWindow_02].transform;
		m_Sprite[(int)eSprite.GpsResultWindow_01_E].transform.parent = gpsResultTransform;
		m_Sprite[(int)eSprite.GpsResultWindow_03].transform.parent = gpsResultTransform;
		m_Sprite[(int)eSprite.GpsResultIconGetItem].transform.parent = gpsResultTransform;
		m_Sprite[(int)eSprite.GpsResultSuccess03_01].transform.parent = gpsResultTransform;
		m_Sprite[(int)eSprite.GpsResultSuccess03_02].transform.parent = gpsResultTransform;
		m_Sprite[(int)eSprite.GpsResultSuccess03_03].transform.parent = gpsResultTransform;
		m_Sprite[(int)eSprite.GpsResultSuccess03_07].transform.parent = gpsResultTransform;
		m_Sprite[(int)eSprite.GpsResultSuccess03_08].transform.parent = gpsResultTransform;
		m_Sprite[(int)eSprite.GpsResultSuccess03_09].transform.parent = gpsResultTransform;

		m_Button[(int)eButton.GpsResultCloseButton].transform.parent = gpsResultTransform;
		m_Text[(int)eText.GPS_ITEM].transform.parent = gpsResultTransform;

		// GPS失敗
		Transform gpsFailedTransform = m_Sprite[(int)eSprite.GpsFailedWindow_02].transform;
		m_Sprite[(int)eSprite.GpsFailedWindow_01_E].transform.parent = gpsFailedTransform;
		m_Sprite[(int)eSprite.GpsFailedWindow_03].transform.parent = gpsFailedTransform;
		m_Sprite[(int)eSprite.GpsFailed03_04].transform.parent = gpsFailedTransform;
		m_Sprite[(int)eSprite.GpsFailed03_05].transform.parent = gpsFailedTransform;
		m_Sprite[(int)eSprite.GpsFailed03_06].transform.parent = gpsFailedTransform;
		m_Sprite[(int)eSprite.GpsFailed03_06_2].transform.parent = gpsFailedTransform;
		m_Sprite[(int)eSprite.GpsFailed03_10].transform.parent = gpsFailedTransform;

		m_Button[(int)eButton.GpsFailedCloseButton].transform.parent = gpsFailedTransform;
		m_Text[(int)eText.GPS_FAILED].transform.parent = gpsFailedTransform;

		// 利用規約
		Transform policyTransform = m_Sprite[(int)eSprite.PolicyWindow_02].transform;
		m_Sprite[(int)eSprite.PolicyWindow_01_C].transform.parent = policyTransform;
		m_Sprite[(int)eSprite.PolicyWindow_03].transform.parent = policyTransform;

		m_Button[(int)eButton.PolicyCloseButton].transform.parent = policyTransform;
		m_Button[(int)eButton.PolicyButton1].transform.parent = policyTransform;
		m_Button[(int)eButton.PolicyButton2].transform.parent = policyTransform;
		m_Button[(int)eButton.PolicyButton3].transform.parent = policyTransform;
		m_Button[(int)eButton.PolicyButton4].transform.parent = policyTransform;
		m_Button[(int)eButton.PolicyButton5].transform.parent = policyTransform;

		// 利用規約内容
		Transform policyContentTransform = m_Sprite[(int)eSprite.PolicyContentWindow_02].transform;
		m_Sprite[(int)eSprite.PolicyContentWindow_01_E].transform.parent = policyContentTransform;
		m_Sprite[(int)eSprite.PolicyContentWindow_03].transform.parent = policyContentTransform;
		m_Sprite[(int)eSprite.PolicyContentGaugeBase].transform.parent = policyContentTransform;

		m_Button[(int)eButton.PolicyContentCloseButton].transform.parent = policyContentTransform;
		m_Text[(int)eText.POLICY_CONTENT].transform.parent = policyContentTransform;
		m_ScrollButton[(int)eScrollButton.SCROLL_POLICY_CONTENT].transform.parent = policyContentTransform;

		// クレジット
		Transform creditTransform = m_Sprite[(int)eSprite.CreditWindow_02].transform;
		m_Sprite[(int)eSprite.CreditWindow_01_E].transform.parent = creditTransform;
		m_Sprite[(int)eSprite.CreditWindow_03].transform.parent = creditTransform;
		m_Sprite[(int)eSprite.CreditGaugeBase].transform.parent = creditTransform;

		m_Button[(int)eButton.CreditCloseButton].transform.parent = creditTransform;
		// The credit list and its scroll bar are parented under the credit window as well.
		m_ItemWindow[(int)eWindow.SELECT_CREDIT].transform.parent = creditTransform;
		m_ScrollButton[(int)eScrollButton.SELECT_CREDIT_SCROLL].transform.parent = creditTransform;

		// ヘルプ
		Transform helpTransform = m_Sprite[(int)eSprite.HelpWindow_02].transform;
		m_Sprite[(int)eSprite.HelpWindow_01_F].transform.parent = helpTransform;
		m_Sprite[(int)eSprite.HelpWindow_03].transform.parent = helpTransform;

		m_Button[(int)eButton.HelpCloseButton].transform.parent = helpTransform;
		m_Button[(int)eButton.HelpButton1].transform.parent = helpTransform;
		m_Button[(int)eButton.HelpButton2].transform.parent = helpTransform;

		// お問い合わせ
		Transform inquiryTransform = m_Sprite[(int)eSprite.HelpInquiryWindow_02].transform;
		m_Sprite[(int)eSprite.HelpInquiryWindow_01_E].transform.parent = inquiryTransform;
		m_Sprite[(int)eSprite.HelpInquiryWindow_03].transform.parent = inquiryTransform;

		m_Button[(int)eButton.HelpInquiryCloseButton].transform.parent = inquiryTransform;
		m_Text[(int)eText.HELP_TITLE].transform.parent = inquiryTransform;
		m_Text[(int)eText.HELP_VERSION].transform.parent = inquiryTransform;
		m_Text[(int)eText.HELP_USER_ID].transform.parent = inquiryTransform;
		m_Text[(int)eText.HELP_FURIGANA_USER_ID].transform.parent = inquiryTransform;
		m_Text[(int)eText.HELP_INQUIRY].transform.parent = inquiryTransform;

		// 機種変更 説明
		Transform changeTransform = m_Sprite[(int)eSprite.ChangeWindow_02].transform;
		m_Sprite[(int)eSprite.ChangeWindow_01_F].transform.parent = changeTransform;
		m_Sprite[(int)eSprite.ChangeWindow_03].transform.parent = changeTransform;

		m_Button[(int)eButton.ChangeCloseButton].transform.parent = changeTransform;
		m_Button[(int)eButton.ChangeButton1].transform.parent = changeTransform;
		m_Button[(int)eButton.ChangeButton2].transform.parent = changeTransform;

		// 機種変更 引継
		Transform attendTransform = m_Sprite[(int)eSprite.ChangeAttendWindow_02].transform;
		m_Sprite[(int)eSprite.ChangeAttendWindow_01_E].transform.parent = attendTransform;
		m_Sprite[(int)eSprite.ChangeAttendWindow_03].transform.parent = attendTransform;

		m_Button[(int)eButton.ChangeAttendCloseButton].transform.parent = attendTransform;
		m_Text[(int)eText.ATTEND_CHANGE].transform.parent = attendTransform;

		// 機種変更 公開
		Transform publishTransform = m_Sprite[(int)eSprite.ChangePublishWindow_02].transform;
		m_Sprite[(int)eSprite.ChangePublishWindow_01_F].transform.parent = publishTransform;
		m_Sprite[(int)eSprite.ChangePublishWindow_03].transform.parent = publishTransform;

		m_Button[(int)eButton.ChangePublishCloseButton].transform.parent = publishTransform;
		m_Text[(int)eText.USER_ID].transform.parent = publishTransform;
		m_Text[(int)eText.CHANGE_ID].transform.parent = publishTransform;
		m_Text[(int)eText.FURIGANA_USER_ID].transform.parent = publishTransform;
		m_Text[(int)eText.FURIGANA_CHANGE_ID].transform.parent = publishTransform;

		// ライセンス
		Transform licenceTransform = m_Sprite[(int)eSprite.LicenceWindow_02].transform;
		m_Sprite[(int)eSprite.LicenceWindow_01_E].transform.parent = licenceTransform;
		m_Sprite[(int)eSprite.LicenceWindow_03].transform.parent = licenceTransform;
		m_Sprite[(int)eSprite.LicenceGaugeBase].transform.parent = licenceTransform;

		m_Button[(int)eButton.LicenceCloseButton].transform.parent = licenceTransform;
		m_Text[(int)eText.LICENCE].transform.parent = licenceTransform;
		m_ScrollButton[(int)eScrollButton.SCROLL_LICENCE].transform.parent = licenceTransform;

		// キャッシュ削除　選択
		Transform cacheSelectTransform = m_Sprite[(int)eSprite.CacheSelectWindow_02].transform;
		m_Sprite[(int)eSprite.CacheSelectWindow_01_F].transform.parent = cacheSelectTransform;
		m_Sprite[(int)eSprite.CacheSelectWindow_03].transform.parent = cacheSelectTransform;

		m_Button[(int)eButton.CacheNoButton].transform.parent = cacheSelectTransform;
		m_Button[(int)eButton.CacheYesButton].transform.parent = cacheSelectTransform;
		m_Text[(int)eText.SELECT_CACHE].transform.parent = cacheSelectTransform;

		// キャッシュ削除
		Transform cacheQuitTransform = m_Sprite[(int)eSprite.CacheQuitWindow_02].transform;
		m_Sprite[(int)eSprite.CacheQuitWindow_01_F].transform.parent = cacheQuitTransform;
		m_Sprite[(int)eSprite.CacheQuitWindow_03].transform.parent = cacheQuitTransform;

		m_Text[(int)eText.QUIT_CACHE].transform.parent = cacheQuitTransform;

		// 最初に開かれていたらプロセスを設定する
		if(open){
			// Opening straight from Init skips UpdateInit, so ClearDraw does not run first and
			// m_PolicyDefaultPos keeps the zero set in Awake. A warning is logged whenever this
			// path is taken.
			Debug.LogWarning(transform.name + " can't open when initialize");
			m_Process = eProcess.WAIT;
			m_AfterOpenProcess = eProcess.SELECT_MAIN;
			Open();
		}
		else {
			// Otherwise Update runs UpdateInit over two frames before the window reaches WAIT and
			// can be opened.
			m_Process = eProcess.INIT;
		}
	}

	//=================================================================
	// Open   起動イベント
	//		gps: GPSを起動するか
	//=================================================================
	public bool Open(bool gps = false)
	{
		// Refuses unless idle in WAIT, so an Open while open, opening or closing returns false and
		// changes nothing.
		if(m_Process != eProcess.WAIT) return false;

		// 最初の描画は背景のみ
		for(int n = (int)eSprite.Black; n <= (int)eSprite.Black; n ++) {
			m_Sprite[n].gameObject.SetActive(true);
		}
		// ウィンドウカメラも起動する
		m_WindowCamera3.gameObject.SetActive(true);

		// メインメニュー描画準備起動
		SetDrawWaitEffect(eProcess.SELECT_MAIN, true);

		// メインメニュー以外の描画クリア
		ClearDrawSelectSetting();
		// Hides every sub-window except the main menu. The communication clear calls are empty.
		ClearDrawSelectSerial();
		ClearDrawCommunicationSerialCheck();
		ClearDrawResultSerial();
		ClearDrawFailedSerial();
		ClearDrawSelectGps();
		ClearDrawCommunicationGpsGet();
		ClearDrawCommunicationGpsCheck();
		ClearDrawResultGps();
		ClearDrawFailedGps();
		ClearDrawSelectPolicy();
		ClearDrawContentPolicy();
		ClearDrawSelectCredit();
		ClearDrawSelectHelp();
		ClearDrawHelpInquiry();
		ClearDrawSelectChange();
		ClearDrawAttendChange();
		ClearDrawPublishChange();
		ClearDrawSelectLicence();
		ClearDrawSelectCache();
		ClearDrawQuitCache();

		// GPSの場合演出後次プロセスの起動を変更させる
		if(gps == true) {
			// With gps, the GPS window is shown without its opening clip (changeProcess is false)
			// and becomes the first state after OPEN.
			SetDispSelectGps();
			m_AfterOpenProcess = eProcess.SELECT_GPS;
		}
		else {
			m_AfterOpenProcess = eProcess.SELECT_MAIN;
		}

		m_Process = eProcess.OPEN;

		return true;
	}

	//=================================================================
	// Close  終了イベント
	//=================================================================
	public bool Close()
	{
		// Accepted only from WAIT_EFFECT up to the last interactive state. It returns false while
		// idle, initialising, opening or already closing. Saving and hiding happen on the next
		// Update, in UpdateClose.
		if(m_Process < eProcess.WAIT_EFFECT || eProcess.CLOSE <= m_Process) {
			return false;
		}
		m_Process = eProcess.CLOSE;
		return true;
	}

	//=================================================================
	// UpdateInput  キー反応処理
	//=================================================================
	public bool UpdateInput(bool enable = true)
	{
		// Does nothing before Init.
		if(m_Process == eProcess.NULL) return false;

		// Wipes last call's conditions and parent lock before the handler runs. Anything Update
		// wrote into m_Connect since the previous call is reset here as well.
		m_Connect.Clear();

		m_InputEnable = enable;

		switch(m_Process) 
		{

		case eProcess.WAIT_EFFECT:
			// During a transition the parent stays locked and no controls are read.
			m_Connect.m_DisableParentInput = true;
			break;

		case eProcess.SELECT_MAIN:
			UpdateInputSelectMain();
			break;

		case eProcess.SELECT_SETTING:
			UpdateInputSelectSetting();
			break;

		case eProcess.SELECT_SERIAL:
			UpdateInputSelectSerial();
			break;

		case eProcess.COMMUNICATION_SERIAL_CHECK:
			UpdateInputCommunicationSerialCheck();
			break;

		case eProcess.RESULT_SERIAL:
			UpdateInputResultSerial();
			break;

		case eProcess.FAILED_SERIAL:
			UpdateInputFailedSerial();
			break;

		case eProcess.SELECT_GPS:
			UpdateInputSelectGps();
			break;

		case eProcess.COMMUNICATION_GPS_GET:
			UpdateInputCommunicationGpsGet();
			break;

		case eProcess.COMMUNICATION_GPS_CHECK:
			UpdateInputCommunicationGpsCheck();
			break;

		case eProcess.RESULT_GPS:
			UpdateInputResultGps();
			break;

		case eProcess.FAILED_GPS:
			UpdateInputFailedGps();
			break;

		case eProcess.SELECT_POLICY:
			UpdateInputSelectPolicy();
			break;

		case eProcess.COMMUNICATION_POLICY_GET:
			UpdateInputCommunicationPolicyGet();
			break;

		case eProcess.CONTENT_POLICY:
			UpdateInputContentPolicy();
			break;

		case eProcess.SELECT_CREDIT:
			UpdateInputSelectCredit();
			break;

		case eProcess.SELECT_HELP:
			UpdateInputSelectHelp();
			break;

		case eProcess.HELP_INQUIRY:
			UpdateInputHelpInquiry();
			break;

		case eProcess.SELECT_CHANGE:
			UpdateInputSelectChange();
			break;

		case eProcess.ATTEND_CHANGE:
			UpdateInputAttendChange();
			break;

		case eProcess.PUBLISH_CHANGE:
			UpdateInputPublishChange();
			break;

		case eProcess.SELECT_LICENCE:
			UpdateInputSelectLicence();
			break;

		case eProcess.SELECT_CACHE:
			UpdateInputSelectCache();
			break;

		case eProcess.QUIT_CACHE:
			UpdateInputQuitCache();
			break;
		}
		// Records whether input is still unclaimed, and the state after the handler ran.
		m_Connect.Set(m_InputEnable, m_Process);

		// True only when the caller offered input and this window claimed it. With enable false
		// the result is always false.
		return enable && !m_InputEnable;
	}


	//=================================================================
	// GetConnectData   
	// 親ウィンドウに返すべき情報を返す
	//=================================================================
	public ConnectData GetConnectData()
	{
		// Returns the live object, whose contents change on the next UpdateInput call.
		return m_Connect;
	}

	//=================================================================
	// Finish   後始末
	//=================================================================
	public void Finish()
	{
		// ウィンドウカメラサイズ
		Rect aCamsWindow2 = new Rect(0, 0, 960, 640);
		// Restores the WINDOW_2 camera rect that Init narrowed to the credit list.
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(aCamsWindow2, GameCameraMan.eCamera.WINDOW_2, false);
	}

	//=================================================================
	// SetActiveObject
	//=================================================================
	public void SetActiveObject(bool active)
	{
		gameObject.SetActive(active);
	}

	//=================================================================
	// GetLocalIsDressup
	//=================================================================
	public bool GetLocalIsDressup()
	{
		// Costume choice from the settings screen. This class stores it here and does not write it
		// to UserData.
		return m_LocalIsDressup;
	}

	//=================================================================
	// IsOpen
	//=================================================================
	public bool IsOpen()
	{
		// Same range that Close accepts.
		return (eProcess.WAIT_EFFECT <= m_Process && m_Process < eProcess.CLOSE) ? true : false;
	}

	//=================================================================
	// IsClose
	//=================================================================
	public bool IsClose()
	{
		// True only when idle, after initialisation or after a finished close.
		return m_Process == eProcess.WAIT;
	}
	#region 
	//! 処理 INIT
	private void UpdateInit()
	{
		// The first call only sets the flag, so the work below happens one frame later.
		if(!m_InitProcess) {
			m_InitProcess = true;
		}
		else {
			// 初期化
			m_PolicyDefaultPos = m_Text[(int)eText.POLICY_CONTENT].transform.localPosition;

			// 全描画クリア
			ClearDraw();
			m_Process = eProcess.WAIT;
		}

	}

	//! 処理 WAIT
	private void UpdateWait()
	{
	}

	//! 処理 OPEN
	private void UpdateOpen()
	{
		// No opening animation is awaited. The next state is entered on the first Update after
		// Open.
		bool enable = true;
		m_Connect.m_DisableParentInput = true;

		// 演出確認
		if(enable) {
			m_Process = m_AfterOpenProcess;
		}

	}

	//! 処理 WAIT_EFFRCT
	private void UpdateWaitEffect()
	{
		bool eff = false;
		if(!m_InitProcess) {
			m_InitProcess = true;
		}

		// Every target state uses the same 0.2-second delay. At 60 frames per second (about 0.0167
		// s per frame), that takes roughly 12 calls. Any m_NextProcess value not listed leaves eff
		// false.
		m_ProcessTimer += Time.deltaTime;

		// 差分チェック
		switch(m_NextProcess) 
		{
		case eProcess.SELECT_MAIN:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.SELECT_SETTING:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.SELECT_SERIAL:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.COMMUNICATION_SERIAL_CHECK:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.RESULT_SERIAL:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.FAILED_SERIAL:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.SELECT_GPS:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.COMMUNICATION_GPS_GET:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.COMMUNICATION_GPS_CHECK:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.RESULT_GPS:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.FAILED_GPS:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.SELECT_POLICY:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.COMMUNICATION_POLICY_GET:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.CONTENT_POLICY:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.SELECT_CREDIT:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.SELECT_HELP:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.HELP_INQUIRY:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.SELECT_CHANGE:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.ATTEND_CHANGE:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.PUBLISH_CHANGE:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.SELECT_LICENCE:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.SELECT_CACHE:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;

		case eProcess.QUIT_CACHE:
			eff = (m_ProcessTimer >= 0.2f) ? true : false;
			break;
		}

		// 演出処理
		if(eff) {
			// 不要描画を破棄する
			if(m_ProcessClearDraw == true) {
				// 前の描画を削除する
				for( int n = 0; n < (int)eProcess.MAX; n ++ ) {
					// Hides every window marked by SetDrawWaitEffect, unless m_ProcessClearDraw
					// was false. In that case the previous window stays visible underneath, such
					// as the main menu behind a sub-menu or the policy list behind its content.
					if(m_CancelProcessFlag[n]) {
						switch((eProcess)n){
						case eProcess.SELECT_MAIN:
							ClearDrawSelectMain();
							break;

						case eProcess.SELECT_SETTING:
							ClearDrawSelectSetting();
							break;

						case eProcess.SELECT_SERIAL:
							ClearDrawSelectSerial();
							break;

						case eProcess.COMMUNICATION_SERIAL_CHECK:
							ClearDrawCommunicationSerialCheck();
							break;

						case eProcess.RESULT_SERIAL:
							ClearDrawResultSerial();
							break;

						case eProcess.FAILED_SERIAL:
							ClearDrawFailedSerial();
							break;

						case eProcess.SELECT_GPS:
							ClearDrawSelectGps();
							break;

						case eProcess.COMMUNICATION_GPS_GET:
							ClearDrawCommunicationGpsGet();
							break;

						case eProcess.COMMUNICATION_GPS_CHECK:
							ClearDrawCommunicationGpsCheck();
							break;

						case eProcess.RESULT_GPS:
							ClearDrawResultGps();
							break;

						case eProcess.FAILED_GPS:
							ClearDrawFailedGps();
							break;

						case eProcess.SELECT_POLICY:
							ClearDrawSelectPolicy();
							break;

						case eProcess.COMMUNICATION_POLICY_GET:
							ClearDrawCommunicationPolicyGet();
							break;

						case eProcess.CONTENT_POLICY:
							ClearDrawContentPolicy();
							break;

						case eProcess.SELECT_CREDIT:
							ClearDrawSelectCredit();
							break;

						case eProcess.SELECT_HELP:
							ClearDrawSelectHelp();
							break;

						case eProcess.HELP_INQUIRY:
							ClearDrawHelpInquiry();
							break;

						case eProcess.SELECT_CHANGE:
							ClearDrawSelectChange();
							break;

						case eProcess.ATTEND_CHANGE:
							ClearDrawAttendChange();
							break;

						case eProcess.PUBLISH_CHANGE:
							ClearDrawPublishChange();
							break;

						case eProcess.SELECT_LICENCE:
							ClearDrawSelectLicence();
							break;

						case eProcess.SELECT_CACHE:
							ClearDrawSelectCache();
							break;

						case eProcess.QUIT_CACHE:
							ClearDrawQuitCache();
							break;
						}
					}
				}
			}
			// プロセス変更
			m_Process = m_NextProcess;
			// m_Process has just become m_NextProcess. m_NextProcess is cleared so it cannot carry
			// into a later transition.
			m_NextProcess = eProcess.NULL;

			// 初期化
			for( int n = 0; n < (int)eProcess.MAX; n ++ ) {
				// All cancel flags are dropped, including those of windows that were kept visible.
				m_CancelProcessFlag[n] = false;
			}
			// Resetting m_InitProcess lets the new state's handler run its first-call setup, and
			// the options return to their defaults.
			m_InitProcess = false;
			m_ProcessTimer = 0.0f;
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;

			// 一つ前のプロセスに条件変更を促す
			m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
		}

	}

	//! 処理 CLOSE
	private void UpdateClose()
	{
		bool enable = false;
		enable = true;

		// 演出確認
		if(enable) {
			// Saves UserData, then hides every window and returns to WAIT in the same frame.
			MonoSingleton<UserData>.instance.Save();
			
			// 全てのウィンドウ描画をクリアして閉じた演出のみ描画させる
			ClearDraw();

			// プロセスを変更させる
			m_Process = eProcess.WAIT;
		}

		m_Connect.m_DisableParentInput = true;

	}

	//! 処理 SELECT_MAIN
	private void UpdateInputSelectMain()
	{
		// Buttons 0–8 are the nine main buttons. The first one pressed maps by position into
		// aTable; for example, MainOptionButton05 (n = 4) opens SELECT_CREDIT. Buttons 02 and 03
		// are hidden in Init but still checked here.
		for( int n = 0; n <= 8; n ++ ) {
			if(m_InputEnable) {
				if(m_Button[n].IsButton()) {
					m_InputEnable = false;
					int aPlayIndex = n;

					// The new window plays its opening clip, while the main menu is neither
					// animated out nor hidden.
					m_ProcessPlayAnimeStart = true;
					m_ProcessPlayAnimeEnd = false;
					m_ProcessClearDraw = false;	// メインメニューの描画は残しておく

					eProcess[] aTable = {
						eProcess.SELECT_SETTING,
						eProcess.SELECT_SERIAL,
						eProcess.SELECT_GPS,
						eProcess.SELECT_POLICY,
						eProcess.SELECT_CREDIT,
						eProcess.SELECT_HELP,
						eProcess.SELECT_CHANGE,
						eProcess.SELECT_LICENCE,
						eProcess.SELECT_CACHE
					};
					SetDrawWaitEffect(aTable[aPlayIndex], true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if(m_Button[n].IsDown()) {
					// A held button swallows input for the rest of this call, so no second button
					// reacts.
					m_InputEnable = false;
				}
			}
		}
	}

	//! 処理 SELECT_SETTING
	private void UpdateInputSelectSetting()
	{
		// Parent input is locked on every settings call.
		m_Connect.m_DisableParentInput = true;

		// 確認メッセージ
		if(!m_WindowMessage.IsClose()) {
			// 描画が終了していたら
			if(m_WindowMessage.IsOpen()) {
				// ダイアログを押したら消す
				if(Input.GetMouseButtonDown(0)) {
					// While the costume popup is up, settings controls are skipped. A tap once the
					// popup is fully open starts its close.
					m_WindowMessage.Close(true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				}
			}
			else if(m_WindowMessage.IsClose()) {
				m_Text[(int)eText.MESSAGE].SetVisible(false);
			}
			// Settings controls stay blocked until the popup reports closed.
			return;
		}

		// 戻るボタン
		if(CheckInputReturnMainButton((int)eButton.SettingOkButton)) {
			// Values reach UserData only when OK is pressed. Each flag is true when its item's
			// selected tab is the On button; for example, BGM is on when m_SelectButtonIndex[BGM]
			// is SettingOption1OnButton (11). CheckInputReturnMainButton has already started the
			// return to the main menu by now.
			MonoSingleton<UserData>.instance.BGM = (m_SelectButtonIndex[(int)eItemSetting.BGM] == (int)eButton.SettingOption1OnButton) ? true : false;
			MonoSingleton<UserData>.instance.SE = (m_SelectButtonIndex[(int)eItemSetting.SE] == (int)eButton.SettingOption2OnButton) ? true : false;
			MonoSingleton<UserData>.instance.Voice = (m_SelectButtonIndex[(int)eItemSetting.VOICE] == (int)eButton.SettingOption3OnButton) ? true : false;
			// The costume flag is kept only in m_LocalIsDressup.
			m_LocalIsDressup = (m_SelectButtonIndex[(int)eItemSetting.DIVIDE_PARTS] == (int)eButton.SettingOption4OnButton) ? true : false;
			// BGM停止
			if(!MonoSingleton<UserData>.instance.BGM) {
				// Music follows the new BGM flag at once: stopped if off, or menu BGM started
				// looping if on and nothing is playing.
				if(MonoSingleton<GameBgmMan>.instance.IsPlaying()) MonoSingleton<GameBgmMan>.instance.Stop();
			}
			else {
				// BGMを再生させる
				if(!MonoSingleton<GameBgmMan>.instance.IsPlaying()) {
					MonoSingleton<GameBgmMan>.instance.Play(GameBgmMan.eBgmNum.MENU_BGM);
					MonoSingleton<GameBgmMan>.instance.SetLoop(true);
				}
			}

			// 設定は直ちに保存させる
			MonoSingleton<UserData>.instance.Save();

			return;
		}


		// 選択
		for(int n = 0; n < (int)eItemSetting.MAX; n ++ ) {
			bool tab = false;

			int tabIndex = n;
			// Item n owns buttons 10 + 2n (Off) and 11 + 2n (On); for DIVIDE_PARTS (n = 3) these
			// are 16 and 17.
			int startButton = (int)eButton.SettingOption1OffButton + n * 2;
			int endButton = (int)eButton.SettingOption1OnButton + n * 2;
			for(int t = startButton; t <= endButton; t ++) {
				if(m_InputEnable) {
					// A completed toggle commits the tab choice, drops any pending restore,
					// redraws the pair and ends the call.
					if(m_Button[t].IsToggle(-1.0f))
					{
						m_InputEnable = false;
						tab = true;
						m_OldButtonIndex[tabIndex] = -1;
						m_SelectButtonIndex[tabIndex] = t;
						SetTabButton(startButton, endButton, t, true);

						// メッセージ演出
						if(tabIndex == (int)eItemSetting.DIVIDE_PARTS) {
							// aCheck is true for the On tab. The explanation popup opens only once
							// per instance, and only when the chosen value differs from the value
							// at creation.
							bool aCheck = (t == startButton) ? false : true;
							if(!m_MessageDivideParts && m_StartDivideParts != aCheck) {
								// 場所
								m_WindowMessage.SetPosition(480, 320, -1.0f);
								m_WindowMessage.SetSize(520, 280);
								// 文章
								int index = (int)eText.MESSAGE;
								string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_EXPLAIN_SETTING_ON_BATTLE_COSTUME);
								m_Text[index].SetText(text);
								m_Text[index].SetVisible(true);
								m_Text[index].SetPosition(new Vector2(480, 320));
								m_Text[index].SetSize(0.6f);
								m_Text[index].SetLineSpacing(0.6f);
								m_Text[index].SetAnchor(TextAnchor.MiddleCenter);
								m_WindowMessage.Open(string.Empty, true);
								m_MessageDivideParts = true;
							}
						}

						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
						return;
					}
					else if(m_Button[t].IsDown()) {
						// On the first call of a press, the pressed tab is drawn on and the
						// committed choice is kept for restoring.
						if(m_OldButtonIndex[tabIndex] == -1) {
							SetTabButton(startButton, endButton, t, true);
							m_OldButtonIndex[tabIndex] = m_SelectButtonIndex[tabIndex];
						}
						m_InputEnable = false;
						tab = true;
					}
				}
			}
			// タブが反応しなかったら前回表示を消さない
			if(!tab && m_OldButtonIndex[tabIndex] != -1) {
				// No tab of this pair was toggled or held this call, so a pending press was
				// abandoned and the committed tab is drawn again. Example: BGM On (11) is
				// selected, a press lands on Off (10) and slides away: the tab shows 10 while
				// held, then 11 again. Once an earlier item has claimed the input, later pairs
				// always reach this branch.
				SetTabButton(startButton, endButton, m_OldButtonIndex[tabIndex], true);
				m_OldButtonIndex[tabIndex] = -1;
			}

		}
	}

	//! 処理 SELECT_SERIAL
	private void UpdateInputSelectSerial()
	{
		m_Connect.m_DisableParentInput = true;
		
		// 最初にテキストエリア処理などを済ませる
		if(!m_InitProcess) {
			// The first call opens the serial entry page. If WindowWebView.Open returns false, the
			// call returns and the next call tries again.
			string aURI = NetworkUtility.SP_PROW_RESOURCE_URL + "html/SerialCode/sc_code.html";
			string aTitle = "シリアルコード";

			// A timestamp to the minute is appended as a query, so requests in different minutes
			// use different URLs.
			aURI += "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");
			if(!m_WindowWebView.Open(aURI, aTitle)) return;
			m_InitProcess = true;
			return;
		}
		
		// 通信画面の動作
		// 常に入力を行うことが出来る
		m_InputEnable &= m_WindowWebView.UpdateInput(m_InputEnable) ? false : true;
		WindowWebView.ConnectData aConnect = m_WindowWebView.GetConnectData();
		switch(aConnect.m_Condition)
		{
		// Closing the page returns to the main menu, and the serial window is hidden after the
		// delay.
		case WindowWebView.eCondition.CLOSE_WINDOW:		// 通信ウィンドウが閉じたら処理
			m_InputEnable = false;
			m_ProcessPlayAnimeStart = false;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;
			SetDrawWaitEffect(eProcess.SELECT_MAIN, true);	// こちらの物を優先させる
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;	// ウィンドウの描画は終了しているのでプロセスを快適させるのみにする
		}

		// 通信画面の動作で必要になったら
		if(aConnect.m_Callback){
			// The page's callback message is taken as the code; a 20-character message keeps its
			// first 16 characters.
			string aProcessCode = aConnect.m_CallbackMessage;

			// シリアルコード最大文字数に切る
			if(aProcessCode.Length > MAX_SERIAL_CODE_NUM) {
				aProcessCode = aProcessCode.Substring(0, MAX_SERIAL_CODE_NUM);
			}
			
			// シリアルコード格納
			m_SerialCode = aProcessCode;

			// 結果プロセスに変動
			m_WindowWebView.Close();
			// This transition uses the default options restored after the previous one.
			SetDrawWaitEffect(eProcess.COMMUNICATION_SERIAL_CHECK, true);
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;
		}
	}

	//! 処理 COMMUNICATION_SERIAL_CHECK
	private void UpdateInputCommunicationSerialCheck()
	{
		m_Connect.m_DisableParentInput = true;
		
		// 最初の描画演出など
		if(!m_InitProcess) {
			// Waits while the server manager reports its continue flag, then keeps calling Request
			// until it is accepted. Only then is setup marked done.
			if(MenuServerDataMan.GetComponent().IsContinueFlag()) return;
			if(!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_CHECK_SERIAL_CODE, m_SerialCode, string.Empty, false)) return;
			m_InitProcess = true;
			return;
		}
		
		// 通信完了の場合
		if(MenuServerDataMan.GetComponent().IsComplete()) {
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			// Once complete, the continue flag is cleared and the serial window is flagged, so the
			// coming transition hides it.
			MenuServerDataMan.GetComponent().ClearContinueFlag();

			// シリアル入力ウィンドウは必要なくなるので終了フラグを立てる
			m_CancelProcessFlag[(int)eProcess.SELECT_SERIAL] = true;

			// シリアルコードの受け渡し
			MenuServerDataMan.GetSerialParam aGetParam = MenuServerDataMan.GetComponent().GetSerialData();

			Debug.Log("Serial check : enable[" + aGetParam.m_Enable
									+ "] get[" + aGetParam.m_Get
									+ "] kind[" + aGetParam.m_ItemKind 
									+ "] id[" + aGetParam.m_ItemID
									+ "] num[" + aGetParam.m_ItemNum
									+ "]");
			
			// 入力できない場合
			if(aGetParam.m_Enable && !aGetParam.m_Get) {
				// Success only when the code is valid and not already used (m_Enable true, m_Get
				// false). A valid but used code and an invalid code both go to the failure window,
				// which tells them apart.
				SetDrawWaitEffect(eProcess.RESULT_SERIAL, true);
			}
			else {
				SetDrawWaitEffect(eProcess.FAILED_SERIAL, true);
			}
		}
	}

	//! 処理 RESULT_SERIAL
	private void UpdateInputResultSerial()
	{
		m_Connect.m_DisableParentInput = true;

		// The first call raises GET_ITEM_SERIAL_CODE for the parent and rewinds the effect sprites
		// to clip 0. The close button is read from the next call on.
		if(!m_InitProcess) {
			MenuServerDataMan.GetSerialParam aGetParam = MenuServerDataMan.GetComponent().GetSerialData();

			Debug.Log("Update serial result : enable[" + aGetParam.m_Enable
									+ "] get[" + aGetParam.m_Get
									+ "] kind[" + aGetParam.m_ItemKind 
									+ "] id[" + aGetParam.m_ItemID
									+ "] num[" + aGetParam.m_ItemNum
									+ "]");

			// カメラのフラグを変えておく
			m_Connect.m_Condition = eCondition.GET_ITEM_SERIAL_CODE;

			// 表示を初期化しておく
			for(int n = (int)eSprite.SerialResultSuccess03_07; n <= (int)eSprite.SerialResultSuccess03_12; n ++) {
				m_Sprite[n].AnimPlay(0);
				m_Sprite[n].AnimSample();
			}

			m_InitProcess = true;
			return;
		}

		// 戻るボタン
		if(CheckInputReturnMainButton((int)eButton.SerialResultCloseButton)) {
			// シリアルコードを初期化
			m_SerialCode = string.Empty;

			// Closing returns to the main menu through CheckInputReturnMainButton, after which the
			// code is emptied.
			return;
		}
	}

	//! 処理 FAILED_SERIAL
	private void UpdateInputFailedSerial()
	{
		m_Connect.m_DisableParentInput = true;

		// The first call rewinds the failure effect sprites (03_04 through 03_10) to clip 0. The
		// close button is read from the next call.
		if(!m_InitProcess) {
			MenuServerDataMan.GetSerialParam aGetParam = MenuServerDataMan.GetComponent().GetSerialData();

			Debug.Log("Update serial failed : enable[" + aGetParam.m_Enable
									+ "] get[" + aGetParam.m_Get
									+ "] kind[" + aGetParam.m_ItemKind 
									+ "] id[" + aGetParam.m_ItemID
									+ "] num[" + aGetParam.m_ItemNum
									+ "]");

			// 表示を初期化しておく
			for(int n = (int)eSprite.SerialFailed03_04; n <= (int)eSprite.SerialFailed03_10; n ++) {
				m_Sprite[n].AnimPlay(0);
				m_Sprite[n].AnimSample();
			}

			m_InitProcess = true;
			return;
		}

		// 戻るボタン
		if(CheckInputReturnMainButton((int)eButton.SerialFailedCloseButton)) {
			// シリアルコードを初期化
			m_SerialCode = string.Empty;

			return;
		}
	}

	//! 処理 SELECT_GPS
	private void UpdateInputSelectGps()
	{
	}

	//! 処理 COMMUNICATION_GPS_GET
	private void UpdateInputCommunicationGpsGet()
	{
	}

	//! 処理 COMMUNICATION_GPS_CHECK
	private void UpdateInputCommunicationGpsCheck()
	{
	}

	//! 処理 RESULT_GPS
	private void UpdateInputResultGps()
	{
	}

	//! 処理 FAILED_GPS
	private void UpdateInputFailedGps()
	{
	}

	//! 処理 SELECT_POLICY
	private void UpdateInputSelectPolicy()
	{
		m_Connect.m_DisableParentInput = true;

		// 戻るボタン
		if(CheckInputReturnMainButton((int)eButton.PolicyCloseButton)) {
			return;
		}

		for( int n = (int)eButton.PolicyButton1; n <= (int)eButton.PolicyButton5; n ++ ) {
			if(m_InputEnable) {
				if(m_Button[n].IsButton()) {
					m_InputEnable = false;
					// The kind is the offset from PolicyButton1; PolicyButton3 gives 2 (RIGHT).
					m_SelectPolicyKind = n - (int)eButton.PolicyButton1;

					m_ProcessPlayAnimeStart = true;
					m_ProcessPlayAnimeEnd = false;
					// The list stays drawn behind the next page and is not animated out.
					m_ProcessClearDraw = false;

					// Kind 0 is fetched as a web page; the other kinds show a bundled text asset.
					if(m_SelectPolicyKind == (int)ePolicyKind.ACCEPTABLE_USE_POLICY) {
						SetDrawWaitEffect(eProcess.COMMUNICATION_POLICY_GET, true);
					}
					else {
						SetDrawWaitEffect(eProcess.CONTENT_POLICY, true);
					}

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if(m_Button[n].IsDown()) {
					m_InputEnable = false;
				}
			}
		}
	}

	//! 処理 COMMUNICATION_POLICY_GET
	private void UpdateInputCommunicationPolicyGet()
	{
		m_Connect.m_DisableParentInput = true;
		// 最初にテキストエリア処理などを済ませる
		if(!m_InitProcess) {
			// The first call opens the terms page with a minute timestamp and shows OverBlack
			// behind it. A refused Open is retried on the next call.
			string aURI = NetworkUtility.SP_PROW_RESOURCE_URL + "html/kiyaku.html";

			string aTitle = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_NAME_POLICY);

			aURI += "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");
			if(!m_WindowWebView.Open(aURI, aTitle)) return;

			// ウェブページ後ろの背景を表示させる
			m_Sprite[(int)eSprite.OverBlack].gameObject.SetActive(true);

			m_InitProcess = true;
			return;
		}
		
		// 通信画面の動作
		// 常に入力を行うことが出来る
		m_InputEnable &= m_WindowWebView.UpdateInput(m_InputEnable) ? false : true;
		WindowWebView.ConnectData aConnect = m_WindowWebView.GetConnectData();
		switch(aConnect.m_Condition)
		{
		case WindowWebView.eCondition.CLOSE_WINDOW:		// 通信ウィンドウが閉じたら処理
			// Returns to the list without replaying its opening clip. OverBlack is hidden at once
			// instead of after the delay.
			m_ProcessPlayAnimeStart = false;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;
			SetDrawWaitEffect(eProcess.SELECT_POLICY, true);

			// 背景はすぐに消す
			m_Sprite[(int)eSprite.OverBlack].gameObject.SetActive(false);

			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;	// ウィンドウの描画は終了しているのでプロセスを快適させるのみにする
		}

	}

	//! 処理 CONTENT_POLICY
	private void UpdateInputContentPolicy()
	{
		m_Connect.m_DisableParentInput = true;

		// The first call only marks setup done, so the close button and scrolling start on the
		// next call.
		if(!m_InitProcess) {
			m_InitProcess = true;
			return;
		}

		// 戻るボタン
		for( int n = (int)eButton.PolicyContentCloseButton; n <= (int)eButton.PolicyContentCloseButton; n ++ ) {
			if(m_InputEnable) {
				// Back returns to the list without replaying its opening clip, and the content
				// window is hidden after the delay.
				if(m_Button[n].IsButton()) {
					m_InputEnable = false;

					m_ProcessPlayAnimeStart = false;
					m_ProcessPlayAnimeEnd = true;
					m_ProcessClearDraw = true;
					SetDrawWaitEffect(eProcess.SELECT_POLICY, true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if(m_Button[n].IsDown()) {
					m_InputEnable = false;
				}
			}
		}

		// スクロールスワイプ操作
		// 利用規約
		int scrollTextIndex = (int)eText.POLICY_CONTENT;

		int swipeCorp = (int)eSwipe.SCROLL_POLICY_CONTENT;
		int scrollCorp = (int)eScrollButton.SCROLL_POLICY_CONTENT;
		bool swipeScrollEnable = false;

		// The swipe is fed the remaining input budget. Its scroll value moves the text from
		// m_PolicyDefaultPos by the distance GetDistance2D returns for it.
		m_InputSwipe[swipeCorp].Update(m_InputEnable);
		m_Scroll[swipeCorp] = m_InputSwipe[swipeCorp].GetScrollV();
		Vector3 aDistancePos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(0.0f, m_Scroll[swipeCorp],   -1.0f);
		Vector3 toPos = m_PolicyDefaultPos + aDistancePos;
		toPos.z = aDistancePos.z;
		m_Text[scrollTextIndex].transform.localPosition = toPos;

		// A swipe in progress takes the input, so the scroll bar does not react in the same call.
		m_InputEnable &= m_InputSwipe[swipeCorp].IsInput() ? false : true;
		swipeScrollEnable = m_InputSwipe[swipeCorp].IsInput();

		// スクロールボタン
		bool scrollButtonEnable = false;
		// The bar claims any input left over, and then nothing else reads it this call.
		scrollButtonEnable = m_ScrollButton[scrollCorp].UpdateInput(m_InputEnable);
		m_InputEnable &= scrollButtonEnable ? false : true;

		// Keeps swipe and bar in step. While swiping, or when neither is active, the bar's display
		// rate is MenuCommon.Division of the scroll by its minimum. While the bar is dragged, its
		// rate is turned back into a scroll value and the swipe is stopped.
		if(swipeScrollEnable) {
			float aScrollMin = m_InputSwipe[swipeCorp].GetMinScrollV();
			float aScrollRate = MenuCommon.Division(m_Scroll[swipeCorp], aScrollMin, 0.0f);
			m_ScrollButton[scrollCorp].ChangeDispRate(aScrollRate);
		}
		else if(scrollButtonEnable) {
			float aNormalizeScrollBarRate = m_ScrollButton[scrollCorp].GetMoveRate();
			// スワイプを停止させる
			m_InputSwipe[swipeCorp].StopScroll();

			float aMinScrollV = m_InputSwipe[swipeCorp].GetMinScrollV();
			float aMaxScrollV = m_InputSwipe[swipeCorp].GetMaxScrollV();
			// Bar rate 0 maps to the maximum and rate 1 to the minimum. With minimum −696 and
			// maximum 0, rate 0.25 gives 0 + (−696 − 0) × 0.25 = −174.
			float aOutputScrollY = aMaxScrollV + ((aMinScrollV - aMaxScrollV) * aNormalizeScrollBarRate);
			m_InputSwipe[swipeCorp].SetScrollV(aOutputScrollY);

			// 移動幅を動かして、文章ウィンドウも移動させる
			Vector3 aDistancePosButton = MonoSingleton<GameScreenMan>.instance.GetDistance2D(0.0f, m_Scroll[swipeCorp],   -1.0f);
			Vector3 toPosButton = m_PolicyDefaultPos + aDistancePosButton;
			toPosButton.z = aDistancePosButton.z;
			m_Text[scrollTextIndex].transform.localPosition = toPosButton;
		}
		else {
			float aScrollMin = m_InputSwipe[swipeCorp].GetMinScrollV();
			float aScrollRate = MenuCommon.Division(m_Scroll[swipeCorp], aScrollMin, 0.0f);
			m_ScrollButton[scrollCorp].ChangeDispRate(aScrollRate);
		}
	}

	//! 処理 SELECT_CREDIT
	private void UpdateInputSelectCredit()
	{
		m_Connect.m_DisableParentInput = true;

		// 戻るボタン
		if(CheckInputReturnMainButton((int)eButton.CreditCloseButton)) {
			return;
		}

		// スクロールスワイプ操作
		int scrollTextIndex = 0;

		// Same swipe and bar logic as the policy page, except the scroll value drives the credit
		// list's SetScrollV instead of a text position.
		int swipeCorp = (int)eSwipe.SCROLL_ITEM_WINDOW_CREDIT;
		int scrollCorp = (int)eScrollButton.SELECT_CREDIT_SCROLL;
		bool swipeScrollEnable = false;

		m_InputSwipe[swipeCorp].Update(m_InputEnable);
		m_Scroll[swipeCorp] = m_InputSwipe[swipeCorp].GetScrollV();

		m_ItemWindow[scrollTextIndex].SetScrollV(m_Scroll[swipeCorp]);

		m_InputEnable &= m_InputSwipe[swipeCorp].IsInput() ? false : true;
		swipeScrollEnable = m_InputSwipe[swipeCorp].IsInput();

		// スクロールボタン
		bool scrollButtonEnable = false;
		scrollButtonEnable = m_ScrollButton[scrollCorp].UpdateInput(m_InputEnable);
		m_InputEnable &= scrollButtonEnable ? false : true;

		if(swipeScrollEnable) {
			float aScrollMin = m_InputSwipe[swipeCorp].GetMinScrollV();
			float aScrollRate = MenuCommon.Division(m_Scroll[swipeCorp], aScrollMin, 0.0f);
			m_ScrollButton[scrollCorp].ChangeDispRate(aScrollRate);
		}
		else if(scrollButtonEnable) {
			float aNormalizeScrollBarRate = m_ScrollButton[scrollCorp].GetMoveRate();
			// スワイプを停止させる
			m_InputSwipe[swipeCorp].StopScroll();

			float aMinScrollV = m_InputSwipe[swipeCorp].GetMinScrollV();
			float aMaxScrollV = m_InputSwipe[swipeCorp].GetMaxScrollV();
			float aOutputScrollY = aMaxScrollV + ((aMinScrollV - aMaxScrollV) * aNormalizeScrollBarRate);
			m_InputSwipe[swipeCorp].SetScrollV(aOutputScrollY);

			// 移動幅を動かして、文章ウィンドウも移動させる
			m_ItemWindow[scrollTextIndex].SetScrollV(aOutputScrollY);
		}
		else {
			float aScrollMin = m_InputSwipe[swipeCorp].GetMinScrollV();
			float aScrollRate = MenuCommon.Division(m_Scroll[swipeCorp], aScrollMin, 0.0f);
			m_ScrollButton[scrollCorp].ChangeDispRate(aScrollRate);
		}

	}

	//! 処理 SELECT_HELP
	private void UpdateInputSelectHelp()
	{
		m_Connect.m_DisableParentInput = true;
		
		// While a help web page is open (m_Internet not NULL), input goes to it and the help
		// buttons are blocked. Closing the page resets m_Internet and ends the call.
		switch(m_Internet)
		{
		case eInternet.GAME_RULE:
			// ウェブビュー
			// 常に入力を行うことが出来る
			m_InputEnable &= m_WindowWebView.UpdateInput(m_InputEnable) ? false : true;
			WindowWebView.ConnectData aState = m_WindowWebView.GetConnectData();
			switch(aState.m_Condition)
			{
			case WindowWebView.eCondition.CLOSE_WINDOW:		// 通信ウィンドウが閉じたら処理
				m_Internet = eInternet.NULL;
				return;	// ウィンドウの描画は終了しているのでプロセスを快適させるのみにする
			}
			// ウェブビュー操作の間、選択禁止
			m_InputEnable = false;
			break;

		case eInternet.INQUIRY:
			// ウェブビュー
			// 常に入力を行うことが出来る
			m_InputEnable &= m_WindowWebView.UpdateInput(m_InputEnable) ? false : true;
			WindowWebView.ConnectData aConnect = m_WindowWebView.GetConnectData();
			switch(aConnect.m_Condition)
			{
			case WindowWebView.eCondition.CLOSE_WINDOW:		// 通信ウィンドウが閉じたら処理
				m_Internet = eInternet.NULL;
				return;	// ウィンドウの描画は終了しているのでプロセスを快適させるのみにする
			}
			// ウェブビュー操作の間、選択禁止
			m_InputEnable = false;
			break;
		}

		// 戻るボタン
		if(CheckInputReturnMainButton((int)eButton.HelpCloseButton)) {
			return;
		}

		// ウェブボタン
		for( int n = (int)eButton.HelpButton1; n <= (int)eButton.HelpButton1; n ++ ) {
			if(m_InputEnable) {
				if(m_Button[n].IsButton()) {
					m_InputEnable = false;
					// Opens the official site in the system browser and stays on the help screen.
					string aWebAdrress = MonoSingleton<NetworkUtility>.instance.URL_OFFICIAL_SITE;
					Application.OpenURL(aWebAdrress);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if(m_Button[n].IsDown()) {
					m_InputEnable = false;
				}
			}
		}

		// お問い合わせボタン
		for( int n = (int)eButton.HelpButton2; n <= (int)eButton.HelpButton2; n ++ ) {
			if(m_InputEnable) {
				if(m_Button[n].IsButton()) {
					m_InputEnable = false;
					// The user name is copied now so the inquiry screen can show it.
					m_UserID = MonoSingleton<UserData>.instance.UserName;
					SetDrawWaitEffect(eProcess.HELP_INQUIRY, true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if(m_Button[n].IsDown()) {
					m_InputEnable = false;
				}
			}
		}

	}

	//! 処理 HELP_INQUIRY
	private void UpdateInputHelpInquiry()
	{
		m_Connect.m_DisableParentInput = true;

		// 戻るボタン
		for( int n = (int)eButton.HelpInquiryCloseButton; n <= (int)eButton.HelpInquiryCloseButton; n ++ ) {
			if(m_InputEnable) {
				if(m_Button[n].IsButton()) {
					m_InputEnable = false;
					// Back returns to the help menu, which replays its opening clip because the
					// options are at their defaults.
					SetDrawWaitEffect(eProcess.SELECT_HELP, true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if(m_Button[n].IsDown()) {
					m_InputEnable = false;
				}
			}
		}
	}

	//! 処理 SELECT_CHANGE
	private void UpdateInputSelectChange()
	{
		m_Connect.m_DisableParentInput = true;

		// 戻るボタン
		if(CheckInputReturnMainButton((int)eButton.ChangeCloseButton)) {
			return;
		}

		// 引継ボタン
		for( int n = (int)eButton.ChangeButton1; n <= (int)eButton.ChangeButton1; n ++ ) {
			if(m_InputEnable) {
				if(m_Button[n].IsButton()) {
					m_InputEnable = false;
					// Goes to the transfer explanation with default options, so the change menu is
					// hidden after the delay.
					SetDrawWaitEffect(eProcess.ATTEND_CHANGE, true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if(m_Button[n].IsDown()) {
					m_InputEnable = false;
				}
			}
		}

		// 公開コードボタン
		for( int n = (int)eButton.ChangeButton2; n <= (int)eButton.ChangeButton2; n ++ ) {
			if(m_InputEnable) {
				if(m_Button[n].IsButton()) {
					m_InputEnable = false;

					m_UserID = MonoSingleton<UserData>.instance.UserName;
					// The change ID is the first 12 characters of MenuCommon.sha256(PublicCode,
					// SHA256_KEY). Substring throws if that result has fewer than 12 characters.
					string aPublicHashCode = MenuCommon.sha256(MonoSingleton<UserData>.instance.PublicCode, SHA256_KEY);
					m_ChangeID = aPublicHashCode.Substring(0, MAX_CHANGE_ID_NUM);
					Debug.Log("Output change id user[" + m_UserID + "]");
					

					SetDrawWaitEffect(eProcess.PUBLISH_CHANGE, true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if(m_Button[n].IsDown()) {
					m_InputEnable = false;
				}
			}
		}
	}

	//! 処理 ATTEND_CHANGE
	private void UpdateInputAttendChange()
	{
		m_Connect.m_DisableParentInput = true;

		// 戻るボタン
		for( int n = (int)eButton.ChangeAttendCloseButton; n <= (int)eButton.ChangeAttendCloseButton; n ++ ) {
			if(m_InputEnable) {
				if(m_Button[n].IsButton()) {
					m_InputEnable = false;

					SetDrawWaitEffect(eProcess.SELECT_CHANGE, true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if(m_Button[n].IsDown()) {
					m_InputEnable = false;
				}
			}
		}
	}

	//! 処理 PUBLISH_CHANGE
	private void UpdateInputPublishChange()
	{
		m_Connect.m_DisableParentInput = true;

		// 戻るボタン
		for( int n = (int)eButton.ChangePublishCloseButton; n <= (int)eButton.ChangePublishCloseButton; n ++ ) {
			if(m_InputEnable) {
				if(m_Button[n].IsButton()) {
					m_InputEnable = false;

					SetDrawWaitEffect(eProcess.SELECT_CHANGE, true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if(m_Button[n].IsDown()) {
					m_InputEnable = false;
				}
			}
		}
	}

	//! 処理 SELECT_LICENCE
	private void UpdateInputSelectLicence()
	{
		m_Connect.m_DisableParentInput = true;

		// The first call only marks setup done.
		if(!m_InitProcess) {
			m_InitProcess = true;
			return;
		}

		// 戻るボタン
		if(CheckInputReturnMainButton((int)eButton.LicenceCloseButton)) {
			return;
		}

		// スクロールスワイプ操作
		// ライセンス表記文章
		int scrollTextIndex = (int)eText.LICENCE;

		// Same scroll logic as the policy content. The licence text is positioned from
		// m_PolicyDefaultPos as well.
		int swipeCorp = (int)eSwipe.SCROLL_LICENCE;
		int scrollCorp = (int)eScrollButton.SCROLL_LICENCE;
		bool swipeScrollEnable = false;

		m_InputSwipe[swipeCorp].Update(m_InputEnable);
		m_Scroll[swipeCorp] = m_InputSwipe[swipeCorp].GetScrollV();
		Vector3 aDistancePos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(0.0f, m_Scroll[swipeCorp],   -1.0f);
		Vector3 toPos = m_PolicyDefaultPos + aDistancePos;
		toPos.z = aDistancePos.z;
		m_Text[scrollTextIndex].transform.localPosition = toPos;


		m_InputEnable &= m_InputSwipe[swipeCorp].IsInput() ? false : true;
		swipeScrollEnable = m_InputSwipe[swipeCorp].IsInput();

		// スクロールボタン
		bool scrollButtonEnable = false;
		scrollButtonEnable = m_ScrollButton[scrollCorp].UpdateInput(m_InputEnable);
		m_InputEnable &= scrollButtonEnable ? false : true;

		if(swipeScrollEnable) {
			float aScrollMin = m_InputSwipe[swipeCorp].GetMinScrollV();
			float aScrollRate = MenuCommon.Division(m_Scroll[swipeCorp], aScrollMin, 0.0f);
			m_ScrollButton[scrollCorp].ChangeDispRate(aScrollRate);
		}
		else if(scrollButtonEnable) {
			float aNormalizeScrollBarRate = m_ScrollButton[scrollCorp].GetMoveRate();
			// スワイプを停止させる
			m_InputSwipe[swipeCorp].StopScroll();

			float aMinScrollV = m_InputSwipe[swipeCorp].GetMinScrollV();
			float aMaxScrollV = m_InputSwipe[swipeCorp].GetMaxScrollV();
			float aOutputScrollY = aMaxScrollV + ((aMinScrollV - aMaxScrollV) * aNormalizeScrollBarRate);
			m_InputSwipe[swipeCorp].SetScrollV(aOutputScrollY);

			// 移動幅を動かして、文章ウィンドウも移動させる
			Vector3 aDistancePosButton = MonoSingleton<GameScreenMan>.instance.GetDistance2D(0.0f, m_Scroll[swipeCorp],   -1.0f);
			Vector3 toPosButton = m_PolicyDefaultPos + aDistancePosButton;
			toPosButton.z = aDistancePosButton.z;
			m_Text[scrollTextIndex].transform.localPosition = toPosButton;
		}
		else {
			float aScrollMin = m_InputSwipe[swipeCorp].GetMinScrollV();
			float aScrollRate = MenuCommon.Division(m_Scroll[swipeCorp], aScrollMin, 0.0f);
			m_ScrollButton[scrollCorp].ChangeDispRate(aScrollRate);
		}

	}

	//! 処理 SELECT_CACHE
	private void UpdateInputSelectCache()
	{
		m_Connect.m_DisableParentInput = true;

		// 戻るボタン
		if(CheckInputReturnMainButton((int)eButton.CacheNoButton)) {
			return;
		}
		
		// 削除ボタン
		for( int n = (int)eButton.CacheYesButton; n <= (int)eButton.CacheYesButton; n ++ ) {
			if(m_InputEnable) {
				if(m_Button[n].IsButton()) {
					m_InputEnable = false;

					// Deletes file_version.txt under GameDataMan.GetDataPath() if it exists;
					// nothing else is removed here.
					string delFileName = MonoSingleton<GameDataMan>.instance.GetDataPath() + "file_version.txt";
					Debug.Log("Asset bundle version file[" + delFileName + "] exits[" + System.IO.File.Exists(delFileName) + "]");
					if(System.IO.File.Exists(delFileName)) {
						System.IO.File.Delete(delFileName);
					}

					// Then shows the notice that the application will end.
					SetDrawWaitEffect(eProcess.QUIT_CACHE, true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if(m_Button[n].IsDown()) {
					m_InputEnable = false;
				}
			}
		}
	}

	//! 処理 QUIT_CACHE
	private void UpdateInputQuitCache()
	{
		m_Connect.m_DisableParentInput = true;

		// 戻るボタンはないので、終了させる
		if(Input.GetMouseButtonDown(0)) {
			// A press of the primary mouse button quits the application. Unity reports a first
			// touch here too, by default. Application.Quit has no effect in the Unity editor.
			Application.Quit();
		}
	}

	//! メインメニュー描画支度開始
	private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
	{
		// 共通で前の終了処理を確認する
		if(m_Process != eProcess.NULL) {
			// Marks the state being left. Flags collect until UpdateWaitEffect completes a
			// transition and clears them all.
			m_CancelProcessFlag[(int)m_Process] = true;
		}
		// For every flagged window with closing animation enabled, clip 3 is played on its _02
		// sprite, and result and failure windows also stop their effect sprites. Main menu and
		// communication states have nothing to animate.
		for( int n = 0; n < (int)eProcess.MAX; n ++ ) {
			if(m_CancelProcessFlag[n]) {
				switch((eProcess)n){
				case eProcess.SELECT_MAIN:
					break;

				case eProcess.SELECT_SETTING:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.SettingWindow_02; i <= (int)eSprite.SettingWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.SELECT_SERIAL:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.SerialWindow_02; i <= (int)eSprite.SerialWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.COMMUNICATION_SERIAL_CHECK:
					break;

				case eProcess.RESULT_SERIAL:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.SerialResultWindow_02; i <= (int)eSprite.SerialResultWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
						
						for( int i = (int)eSprite.SerialResultSuccess03_07; i <= (int)eSprite.SerialResultSuccess03_12; i ++ ) {
							m_Sprite[i].AnimStop(0);
						}
					}
					break;

				case eProcess.FAILED_SERIAL:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.SerialFailedWindow_02; i <= (int)eSprite.SerialFailedWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}

						for( int i = (int)eSprite.SerialFailed03_04; i <= (int)eSprite.SerialFailed03_10; i ++ ) {
							m_Sprite[i].AnimStop(0);
						}
					}
					break;

				case eProcess.SELECT_GPS:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.GpsWindow_02; i <= (int)eSprite.GpsWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.COMMUNICATION_GPS_GET:
					break;

				case eProcess.COMMUNICATION_GPS_CHECK:
					break;

				case eProcess.RESULT_GPS:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.GpsResultWindow_02; i <= (int)eSprite.GpsResultWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}

						// For GPS results the stopped range starts at the item icon, not at the
						// first effect sprite.
						for( int i = (int)eSprite.GpsResultIconGetItem; i <= (int)eSprite.GpsResultSuccess03_09; i ++ ) {
							m_Sprite[i].AnimStop(0);
						}
					}
					break;

				case eProcess.FAILED_GPS:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.GpsFailedWindow_02; i <= (int)eSprite.GpsFailedWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}

						for( int i = (int)eSprite.GpsFailed03_04; i <= (int)eSprite.GpsFailed03_10; i ++ ) {
							m_Sprite[i].AnimStop(0);
						}
					}
					break;

				case eProcess.SELECT_POLICY:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.PolicyWindow_02; i <= (int)eSprite.PolicyWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.CONTENT_POLICY:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.PolicyContentWindow_02; i <= (int)eSprite.PolicyContentWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.COMMUNICATION_POLICY_GET:
					break;

				case eProcess.SELECT_CREDIT:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.CreditWindow_02; i <= (int)eSprite.CreditWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.SELECT_HELP:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.HelpWindow_02; i <= (int)eSprite.HelpWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.HELP_INQUIRY:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.HelpInquiryWindow_02; i <= (int)eSprite.HelpInquiryWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.SELECT_CHANGE:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.ChangeWindow_02; i <= (int)eSprite.ChangeWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.ATTEND_CHANGE:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.ChangeAttendWindow_02; i <= (int)eSprite.ChangeAttendWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.PUBLISH_CHANGE:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.ChangePublishWindow_02; i <= (int)eSprite.ChangePublishWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.SELECT_LICENCE:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.LicenceWindow_02; i <= (int)eSprite.LicenceWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.SELECT_CACHE:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.CacheSelectWindow_02; i <= (int)eSprite.CacheSelectWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				case eProcess.QUIT_CACHE:
					if(m_ProcessPlayAnimeEnd == true) {
						for( int i = (int)eSprite.CacheQuitWindow_02; i <= (int)eSprite.CacheQuitWindow_02; i ++ ) {
							m_Sprite[i].AnimPlay(3);
							m_Sprite[i].AnimSample();
						}
					}
					break;

				}
			}
		}

		// 次のプロセスでの準備描画を起動
		switch(nextProcess) {
		// The next window becomes visible now, with its opening clip when changeProcess and
		// m_ProcessPlayAnimeStart are both set. Each SetDisp also sets m_Process, which is
		// overridden just below.
		case eProcess.SELECT_MAIN:
			SetDispSelectMain(changeProcess);
			break;

		case eProcess.SELECT_SETTING:
			SetDispSelectSetting(changeProcess);
			break;

		case eProcess.SELECT_SERIAL:
			SetDispSelectSerial(changeProcess);
			break;

		case eProcess.COMMUNICATION_SERIAL_CHECK:
			SetDispCommunicationSerialCheck(changeProcess);
			break;

		case eProcess.RESULT_SERIAL:
			SetDispResultSerial(changeProcess);
			break;

		case eProcess.FAILED_SERIAL:
			SetDispFailedSerial(changeProcess);
			break;

		case eProcess.SELECT_GPS:
			SetDispSelectGps(changeProcess);
			break;

		case eProcess.COMMUNICATION_GPS_GET:
			SetDispCommunicationGpsGet(changeProcess);
			break;

		case eProcess.COMMUNICATION_GPS_CHECK:
			SetDispCommunicationGpsCheck(changeProcess);
			break;

		case eProcess.RESULT_GPS:
			SetDispResultGps(changeProcess);
			break;

		case eProcess.FAILED_GPS:
			SetDispFailedGps(changeProcess);
			break;

		case eProcess.SELECT_POLICY:
			SetDispSelectPolicy(changeProcess);
			break;

		case eProcess.COMMUNICATION_POLICY_GET:
			SetDispCommunicationPolicyGet(changeProcess);
			break;

		case eProcess.CONTENT_POLICY:
			SetDispContentPolicy(changeProcess);
			break;

		case eProcess.SELECT_CREDIT:
			SetDispSelectCredit(changeProcess);
			break;

		case eProcess.SELECT_HELP:
			SetDispSelectHelp(changeProcess);
			break;

		case eProcess.HELP_INQUIRY:
			SetDispHelpInquiry(changeProcess);
			break;

		case eProcess.SELECT_CHANGE:
			SetDispSelectChange(changeProcess);
			break;

		case eProcess.ATTEND_CHANGE:
			SetDispAttendChange(changeProcess);
			break;

		case eProcess.PUBLISH_CHANGE:
			SetDispPublishChange(changeProcess);
			break;

		case eProcess.SELECT_LICENCE:
			SetDispSelectLicence(changeProcess);
			break;

		case eProcess.SELECT_CACHE:
			SetDispSelectCache(changeProcess);
			break;

		case eProcess.QUIT_CACHE:
			SetDispQuitCache(changeProcess);
			break;
		}

		// 一番最後にプロセスを遷移させることで演出を優先させる
		// この時、プロセスを変えると演出が起動することもある
		// 基本的にここで新しいプロセスの描画は行わず演出を起動する
		m_Process = eProcess.WAIT_EFFECT;
		// Input handlers stay idle during the delay, since UpdateInput dispatches only interactive
		// states.
		m_NextProcess = nextProcess;
		m_ProcessTimer = 0.0f;
	}

	//! メインメニュー描画開始
	private void SetDispSelectMain(bool changeProcess = false)
	{
		// ボタン初期化
		for( int n = (int)eButton.MainOptionButton01; n <= (int)eButton.MainOptionButton09; n ++ ) {
			// changeProcess is ignored; the main menu has no opening clip.
			m_Button[n].gameObject.SetActive(true);
		}

		// プロセスを変化させて、通常
		m_Process = eProcess.SELECT_MAIN;
	}

	//! 設定描画開始
	private void SetDispSelectSetting(bool changeProcess = false)
	{
		// Clears pending tab restores and rebuilds selections from saved values: index = Off
		// button + 1 when on. For example, BGM on gives 10 + 1 = 11 (SettingOption1OnButton).
		for(int n = 0; n < (int)eItemSetting.MAX; n ++) {
			m_OldButtonIndex[n] = -1;
		}

		m_SelectButtonIndex[(int)eItemSetting.BGM] = (int)eButton.SettingOption1OffButton + (MonoSingleton<UserData>.instance.BGM ? 1 : 0);
		m_SelectButtonIndex[(int)eItemSetting.SE] = (int)eButton.SettingOption2OffButton + (MonoSingleton<UserData>.instance.SE ? 1 : 0);
		m_SelectButtonIndex[(int)eItemSetting.VOICE] = (int)eButton.SettingOption3OffButton + (MonoSingleton<UserData>.instance.Voice ? 1 : 0);
		// The costume tab reflects this window's local flag, not UserData.
		m_SelectButtonIndex[(int)eItemSetting.DIVIDE_PARTS] = (int)eButton.SettingOption4OffButton + (m_LocalIsDressup ? 1 : 0);

		// 初期化
		for( int n = (int)eSprite.SettingWindow_01_A; n <= (int)eSprite.SettingPlateCostume; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.SettingWindow_02; n <= (int)eSprite.SettingWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}


		// ボタン初期化
		for( int n = (int)eButton.SettingOkButton; n <= (int)eButton.SettingOption4OnButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}
		// 初期入力を反映
		SetTabButton((int)eButton.SettingOption1OffButton, (int)eButton.SettingOption1OnButton, m_SelectButtonIndex[(int)eItemSetting.BGM], true);
		SetTabButton((int)eButton.SettingOption2OffButton, (int)eButton.SettingOption2OnButton, m_SelectButtonIndex[(int)eItemSetting.SE], true);
		SetTabButton((int)eButton.SettingOption3OffButton, (int)eButton.SettingOption3OnButton, m_SelectButtonIndex[(int)eItemSetting.VOICE], true);
		SetTabButton((int)eButton.SettingOption4OffButton, (int)eButton.SettingOption4OnButton, m_SelectButtonIndex[(int)eItemSetting.DIVIDE_PARTS], true);


		// プロセスを変化させて、通常
		m_Process = eProcess.SELECT_SETTING;
	}

	//! シリアルコード描画開始
	private void SetDispSelectSerial(bool changeProcess = false)
	{
		// プロセスを変化させて、通常
		m_Process = eProcess.SELECT_SERIAL;
	}

	//! シリアルコード通信確認中描画開始
	private void SetDispCommunicationSerialCheck(bool changeProcess = false)
	{
		// プロセスを変化させて、通常
		m_Process = eProcess.COMMUNICATION_SERIAL_CHECK;
	}

	//! シリアルコード完了描画開始
	private void SetDispResultSerial(bool changeProcess = false)
	{
		// 結果を受け取って、それに合わせた描画を行う
		MenuServerDataMan.GetSerialParam aGetParam = MenuServerDataMan.GetComponent().GetSerialData();

		Debug.Log("Serial result : proc[" + changeProcess
									+ "] anim[" + m_ProcessPlayAnimeStart
									+ "] enable[" + aGetParam.m_Enable
									+ "] get[" + aGetParam.m_Get
									+ "] kind[" + aGetParam.m_ItemKind 
									+ "] id[" + aGetParam.m_ItemID
									+ "] num[" + aGetParam.m_ItemNum
									+ "]");
		
		int textCorp;
		textCorp = (int)eText.SERIAL_ITEM;
		string aItemString = string.Empty;
		// The item name goes through ConvertCheckCodeText with limit 33 before the count text is
		// appended.
		aItemString = MenuCommon.GetItemName(aGetParam.m_ItemKind, aGetParam.m_ItemID);
		int	aItemStringLimitSize = 33;
		aItemString = MenuCommon.ConvertCheckCodeText(aItemString, aItemStringLimitSize);
		// Count suffix: 2 or more uses the plural message formatted with the count (3 gives the
		// plural text with 3), while 0 or 1 uses the single-item message.
		m_Text[textCorp].gameObject.SetActive(true);

		// 複数取得の場合
		if(aGetParam.m_ItemNum >= 2) {
			// 複数取得を表示する
			aItemString += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_MESSAGE_GET_ITEM_2_OVER, aGetParam.m_ItemNum);
		}
		else {
			// 単数取得を表示する
			aItemString += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_MESSAGE_GET_ITEM_1);
		}
		m_Text[textCorp].SetText(aItemString);
		// アイテム描画
		{
			m_Text[textCorp].SetSize(0.6f);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleLeft);
			m_Text[textCorp].SetLineSpacing(0.7f);
			m_Text[textCorp].SetPosition(new Vector2(380.0f, 448));
		}

		// Activates the whole result block, item icon included.
		for( int n = (int)eSprite.SerialResultWindow_01_E; n <= (int)eSprite.SerialResultSuccess03_12; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 取得したアイテムアイコンを表示
		for( int n = (int)eSprite.SerialResultIconGetItem; n <= (int)eSprite.SerialResultIconGetItem; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);

			int spriteIndex = n;
			string aFileName = string.Empty;
			string aResourceName = string.Empty;
			bool change;
			// If GetItemIconTexturePath returns true, the file is loaded as a standalone texture
			// and the UV spans 0, 0 to its pixel size; a 128 × 128 texture gives 0, 0, 128, 128.
			// Otherwise ChangeSpriteTexture receives both the file and resource names.
			change = MenuCommon.GetItemIconTexturePath(ref aFileName, ref aResourceName, aGetParam.m_ItemKind, aGetParam.m_ItemID, true);
			if(change) {
				Texture aChange = MonoSingleton<GameDataMan>.instance.LoadTexture(aFileName);
				m_Sprite[spriteIndex].SetTexture(aChange);
				Rect aUv = new Rect(0.0f, 0.0f, aChange.width, aChange.height);
				m_Sprite[spriteIndex].SetUv(aUv, false);
			}
			else {
				m_Sprite[spriteIndex].ChangeSpriteTexture(aFileName, aResourceName, true);
			}
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.SerialResultWindow_02; n <= (int)eSprite.SerialResultWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}


		// 戻るボタン
		for( int n = (int)eButton.SerialResultCloseButton; n <= (int)eButton.SerialResultCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}

		// プロセスを変化させて、通常
		m_Process = eProcess.RESULT_SERIAL;
	}

	//! シリアルコード失敗描画開始
	private void SetDispFailedSerial(bool changeProcess = false)
	{
		// 取得に失敗した理由
		MenuServerDataMan.GetSerialParam aGetParam = MenuServerDataMan.GetComponent().GetSerialData();
		
		Debug.Log("Serial result : proc[" + changeProcess
									+ "] anim[" + m_ProcessPlayAnimeStart
									+ "] enable[" + aGetParam.m_Enable
									+ "] get[" + aGetParam.m_Get
									+ "] kind[" + aGetParam.m_ItemKind 
									+ "] id[" + aGetParam.m_ItemID
									+ "] num[" + aGetParam.m_ItemNum
									+ "]");

		// m_Enable and m_Get both true means a valid code already redeemed, which gets a one-line
		// already-registered message. Any other outcome gets the two-line invalid-code message.
		if(aGetParam.m_Enable && aGetParam.m_Get) {
			// すでに取得している場合
			int textCorp;
			textCorp = (int)eText.SERIAL_MESSAGE;
			m_Text[textCorp].gameObject.SetActive(true);
			m_Text[textCorp].SetText("このシリアルコードはすでに登録されています");
			m_Text[textCorp].SetSize(0.65f);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetPosition(new Vector2(480, 420));
		}
		else {
			// 有効ではない場合
			int textCorp;
			textCorp = (int)eText.SERIAL_MESSAGE;
			m_Text[textCorp].gameObject.SetActive(true);
			m_Text[textCorp].SetText("入力されたシリアルコードは有効ではありません。\n再度正しいシリアルコードを入力して下さい。");
			m_Text[textCorp].SetSize(0.65f);
			m_Text[textCorp].SetLineSpacing(0.7f);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetPosition(new Vector2(480, 410));
		}

		// Shows the failure block except SerialFailed03_10.
		for( int n = (int)eSprite.SerialFailedWindow_01_E; n <= (int)eSprite.SerialFailed03_10; n ++ ) {
			if(n == (int)eSprite.SerialFailed03_10){
				continue;
			}
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.SerialFailedWindow_02; n <= (int)eSprite.SerialFailedWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}


		// 戻るボタン
		for( int n = (int)eButton.SerialFailedCloseButton; n <= (int)eButton.SerialFailedCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}

		// プロセスを変化させて、通常
		m_Process = eProcess.FAILED_SERIAL;
	}

	//! GPS描画開始
	private void SetDispSelectGps(bool changeProcess = false)
	{
		// 今日の情報が取れたのか描画させる
		for( int n = (int)eSprite.GpsWindow_01_D; n <= (int)eSprite.GpsText2; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.GpsWindow_02; n <= (int)eSprite.GpsWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}


		// ボタン初期化
		for( int n = (int)eButton.GpsCloseButton; n <= (int)eButton.GpsSendButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}


		// プロセスを変化させて、通常
		m_Process = eProcess.SELECT_GPS;
	}

	//! GPS通信中描画開始
	private void SetDispCommunicationGpsGet(bool changeProcess = false)
	{
		// プロセスを変化させて、通常
		m_Process = eProcess.COMMUNICATION_GPS_GET;
	}

	//! GPS通信確認中描画開始
	private void SetDispCommunicationGpsCheck(bool changeProcess = false)
	{
		// プロセスを変化させて、通常
		m_Process = eProcess.COMMUNICATION_GPS_CHECK;
	}

	//! GPS完了描画開始
	private void SetDispResultGps(bool changeProcess = false)
	{
		// 結果を受け取って、それに合わせた描画を行う
		MenuServerDataMan.GetGpsParam aGetParam = MenuServerDataMan.GetComponent().GetGpsData();
		// Every array read here uses m_GetGpsItemCount, which must be a valid index into the GPS
		// result arrays.
		Debug.Log("Gps result : proc[" + changeProcess
									+ "] anim[" + m_ProcessPlayAnimeStart
									+ "] enable[" + aGetParam.m_Enable
									+ "] num[" + m_GetGpsItemCount
									+ "] max[" + m_GetGpsItemMax
									+ "] get[" + aGetParam.m_Get[m_GetGpsItemCount]
									+ "] kind[" + aGetParam.m_ItemKind[m_GetGpsItemCount]
									+ "] id[" + aGetParam.m_ItemID[m_GetGpsItemCount]
									+ "] num[" + aGetParam.m_ItemNum[m_GetGpsItemCount]
									+ "]");

		// ご報告文章--------------------------------
		int textCorp;
		textCorp = (int)eText.GPS_ITEM;
		// アイテムの名前
		string aItemString = string.Empty;
		aItemString = MenuCommon.GetItemName(aGetParam.m_ItemKind[m_GetGpsItemCount], aGetParam.m_ItemID[m_GetGpsItemCount]);
		m_Text[textCorp].gameObject.SetActive(true);
		int	aItemStringLimitSize = 33;
		aItemString = MenuCommon.ConvertCheckCodeText(aItemString, aItemStringLimitSize);
		
		// 複数取得の場合
		if(aGetParam.m_ItemNum[m_GetGpsItemCount] >= 2) {
			// 複数取得を表示する
			aItemString += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_MESSAGE_GET_ITEM_2_OVER, aGetParam.m_ItemNum[m_GetGpsItemCount]);
		}
		else {
			// 単数取得を表示する
			aItemString += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_MESSAGE_GET_ITEM_1);
		}
		m_Text[textCorp].SetText(aItemString);
		// アイテム描画
		{
			m_Text[textCorp].SetSize(0.6f);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleLeft);
			m_Text[textCorp].SetLineSpacing(0.7f);
			m_Text[textCorp].SetPosition(new Vector2(370.0f, 448));
		}

		// カード注意--------------------------------
		for( int n = (int)eSprite.GpsResultWindow_01_E; n <= (int)eSprite.GpsResultSuccess03_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}
		for( int n = (int)eSprite.GpsResultSuccess03_07; n <= (int)eSprite.GpsResultSuccess03_09; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 獲得アイテム--------------------------------
		for( int n = (int)eSprite.GpsResultIconGetItem; n <= (int)eSprite.GpsResultIconGetItem; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
			int spriteIndex = n;
			string aFileName = string.Empty;
			string aResourceName = string.Empty;
			bool change;
			change = MenuCommon.GetItemIconTexturePath(ref aFileName, ref aResourceName, aGetParam.m_ItemKind[m_GetGpsItemCount], aGetParam.m_ItemID[m_GetGpsItemCount], true);
			if(change) {
				Texture aChange = MonoSingleton<GameDataMan>.instance.LoadTexture(aFileName);
				m_Sprite[spriteIndex].SetTexture(aChange);
				Rect aUv = new Rect(0.0f, 0.0f, aChange.width, aChange.height);
				m_Sprite[spriteIndex].SetUv(aUv, false);
			}
			else {
				m_Sprite[spriteIndex].ChangeSpriteTexture(aFileName, aResourceName, true);
			}
		}

		// 主催者ごとの描画切替
		{
			// m_Promoter picks a column, so it must be 0 or 1 or the lookup throws. Row 0 gives
			// the layout for GpsResultSuccess03_01 and row 1 the layout for 03_03. Entries index
			// m_SpriteInit directly, and a leading zero in C# is still decimal, so 042 is 42.
			int[,] aArrange = {{042,097},{044,097}};
			int select = aGetParam.m_Promoter;
			m_Sprite[(int)eSprite.GpsResultSuccess03_01].ChangeSpriteTexture(m_SpriteInit[aArrange[0, select]]);
			m_Sprite[(int)eSprite.GpsResultSuccess03_03].ChangeSpriteTexture(m_SpriteInit[aArrange[1, select]]);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.GpsResultWindow_02; n <= (int)eSprite.GpsResultWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}


		// 戻るボタン
		for( int n = (int)eButton.GpsResultCloseButton; n <= (int)eButton.GpsResultCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}

		// プロセスを変化させて、通常
		m_Process = eProcess.RESULT_GPS;
	}

	//! GPS失敗描画開始
	private void SetDispFailedGps(bool changeProcess = false)
	{
		// 取得に失敗した理由
		MenuServerDataMan.GetGpsParam aGetParam = MenuServerDataMan.GetComponent().GetGpsData();
		
		Debug.Log("Gps result : proc[" + changeProcess
									+ "] anim[" + m_ProcessPlayAnimeStart
									+ "] enable[" + aGetParam.m_Enable
									+ "] num[" + m_GetGpsItemCount
									+ "] get[" + aGetParam.m_Get[m_GetGpsItemCount]
									+ "] kind[" + aGetParam.m_ItemKind[m_GetGpsItemCount]
									+ "] id[" + aGetParam.m_ItemID[m_GetGpsItemCount]
									+ "] num[" + aGetParam.m_ItemNum[m_GetGpsItemCount]
									+ "]");

		// ご報告文章--------------------------------
		int textCorp;
		textCorp = (int)eText.GPS_FAILED;
		m_Text[textCorp].gameObject.SetActive(true);
		// The already-collected result gets a ProgramTextMan message and 03_10 stays hidden. Any
		// other outcome gets empty text and shows 03_10.
		if(aGetParam.m_Enable && aGetParam.m_Get[m_GetGpsItemCount]) {
			// すでに取得している場合
			string aItemString = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_MESSAGE_GPS_TODAY_ALREADY);
			m_Text[textCorp].SetText(aItemString);
			m_Text[textCorp].SetSize(0.8f);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetPosition(new Vector2(480, 410));
			m_Text[textCorp].SetLineSpacing(0.6f);
		}
		else {
			// 取得できない場合
			string aItemString = string.Empty;
			m_Text[textCorp].SetText(aItemString);
			m_Text[textCorp].SetSize(0.6f);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetPosition(new Vector2(480, 380));
			m_Text[textCorp].SetLineSpacing(0.6f);
		}

		// カード注意--------------------------------
		for( int n = (int)eSprite.GpsFailedWindow_01_E; n <= (int)eSprite.GpsFailed03_06_2; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}
		if(!(aGetParam.m_Enable && aGetParam.m_Get[m_GetGpsItemCount])) {
			m_Sprite[(int)eSprite.GpsFailed03_10].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.GpsFailedWindow_02; n <= (int)eSprite.GpsFailedWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}


		// 戻るボタン
		for( int n = (int)eButton.GpsFailedCloseButton; n <= (int)eButton.GpsFailedCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}

		// プロセスを変化させて、通常
		m_Process = eProcess.FAILED_GPS;
	}

	//! 利用規約描画開始
	private void SetDispSelectPolicy(bool changeProcess = false)
	{
		// リスト
		for( int n = (int)eSprite.PolicyWindow_01_C; n <= (int)eSprite.PolicyWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			// With changeProcess, the opening clip plays if enabled, and the cached policy data on
			// MenuServerDataMan is dropped. This also happens when returning from a policy page.
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.PolicyWindow_02; n <= (int)eSprite.PolicyWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}

			// 保持している利用規約を破棄する
			MenuServerDataMan.GetComponent().ClearPolicyData();
		}


		// ボタン初期化
		for( int n = (int)eButton.PolicyCloseButton; n <= (int)eButton.PolicyButton5; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}

		// プロセスを変化させて、通常
		m_Process = eProcess.SELECT_POLICY;
	}

	//! 利用規約通信中描画開始
	private void SetDispCommunicationPolicyGet(bool changeProcess = false)
	{
		// プロセスを変化させて、通常
		m_Process = eProcess.COMMUNICATION_POLICY_GET;
	}

	//! 利用規約内容描画開始
	private void SetDispContentPolicy(bool changeProcess = false)
	{
		// 内容部分を描画
		for( int n = (int)eSprite.PolicyContentWindow_01_E; n <= (int)eSprite.PolicyContentGaugeBase; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.PolicyContentWindow_02; n <= (int)eSprite.PolicyContentWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}


		// ボタン初期化
		for( int n = (int)eButton.PolicyContentCloseButton; n <= (int)eButton.PolicyContentCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}


		// The real line count replaces this starting value below.
		int displayLine = 30;
		// 文章準備--------------------------------
		for( int n = (int)eText.POLICY_CONTENT; n <= (int)eText.POLICY_CONTENT; n ++ ) {
			m_Text[n].gameObject.SetActive(true);
		}

		int scrollTextIndex = (int)eText.POLICY_CONTENT;

		{
			// m_SelectPolicyKind must be 1–4 here, since kind 0 goes to the web page instead.
			string aText = m_PolicyText[m_SelectPolicyKind].text;
			m_Text[scrollTextIndex].SetText(aText);
			m_Text[scrollTextIndex].SetAnchor(TextAnchor.UpperLeft);
			m_Text[scrollTextIndex].SetLineSpacing(0.7f);
			m_Text[scrollTextIndex].SetSize(0.5f);
			m_Text[scrollTextIndex].gameObject.layer = 27;

			Vector3 aPos = m_Text[scrollTextIndex].transform.localPosition;
			aPos.z = -1;
			m_Text[scrollTextIndex].transform.localPosition = aPos;

			// 文章の行数からスクロール幅を求める
			displayLine = aText.Split('\n').Length;
			float windowHeight = POLICY_WINDOW_HEIGHT;
			// Each '\n'-separated line counts 22 units against the visible POLICY_WINDOW_HEIGHT
			// (404). 50 lines give 1100 − 404 = 696, so scrolling runs from −696 to 0. 18 lines
			// give −8, which makes the minimum +8, above the maximum.
			float textHeight = displayLine * 22.0f;
			float maxHeight = textHeight - windowHeight;

			// スクロールバー
			int swipeCorp = (int)eSwipe.SCROLL_POLICY_CONTENT;
			int scrollCorp = (int)eScrollButton.SCROLL_POLICY_CONTENT;

			// Scroll state is reset to the top only when entering with changeProcess.
			if(changeProcess) {
				float scrollMin = maxHeight * -1.0f;
				float scrollMax = 0.0f;
				m_Scroll[swipeCorp] = 0.0f;
				m_InputSwipe[swipeCorp].ResetScroll();
				m_InputSwipe[swipeCorp].SetScrollLoop(false, false);
				m_InputSwipe[swipeCorp].Initialize(scrollMin, scrollMax, m_Scroll[swipeCorp], 0);
			}
			m_ScrollButton[scrollCorp].SetVisible(true);
			if(changeProcess) {
				float aWindowHeightScale = (float)windowHeight;
				float aWindowMaxHeightScale = (float)textHeight;
				// The bar is told the full text height, the visible height and the current scroll.
				m_ScrollButton[scrollCorp].ChangeDispParam(aWindowMaxHeightScale, aWindowHeightScale, m_Scroll[swipeCorp]);
			}

			// 文章描画
			if(changeProcess) {

				Vector3 aDistancePos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(0.0f, m_Scroll[swipeCorp],   -1.0f);
				Vector3 toPos = m_PolicyDefaultPos + aDistancePos;
				toPos.z = aDistancePos.z;
				m_Text[scrollTextIndex].transform.localPosition = toPos;
			}

		}

		m_Process = eProcess.CONTENT_POLICY;
	}

	//! クレジット描画開始
	private void SetDispSelectCredit(bool changeProcess = false)
	{
		// 対象画像を表示
		for( int n = (int)eSprite.CreditWindow_01_E; n <= (int)eSprite.CreditGaugeBase; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.CreditWindow_02; n <= (int)eSprite.CreditWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}


		// ボタン初期化
		for( int n = (int)eButton.CreditCloseButton; n <= (int)eButton.CreditCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}

		// クレジット　スクロールウィンドウ------------------------------------------------
		int scrollTextIndex = 0;
		int swipeCorp = (int)eSwipe.SCROLL_ITEM_WINDOW_CREDIT;
		int scrollCorp = (int)eScrollButton.SELECT_CREDIT_SCROLL;

		m_ItemWindow[scrollTextIndex].SetVisible(true);
		if(changeProcess) {
			// The scroll range is −GetMaxScrollY() to 0. Unlike the policy page, the last m_Scroll
			// value is passed as the starting value instead of zero.
			float scrollMin = m_ItemWindow[scrollTextIndex].GetMaxScrollY() * -1.0f;
			float scrollMax = 0.0f;
			m_InputSwipe[swipeCorp].ResetScroll();
			m_InputSwipe[swipeCorp].SetScrollLoop(false, false);
			m_InputSwipe[swipeCorp].Initialize(scrollMin, scrollMax, m_Scroll[swipeCorp], 0);
		}
		m_ScrollButton[scrollCorp].SetVisible(true);

		// プロセスを変化させて、通常
		m_Process = eProcess.SELECT_CREDIT;
	}

	//! ヘルプ描画開始
	private void SetDispSelectHelp(bool changeProcess = false)
	{
		// 表示
		for( int n = (int)eSprite.HelpWindow_01_F; n <= (int)eSprite.HelpWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.HelpWindow_02; n <= (int)eSprite.HelpWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}


		// ボタン初期化
		for( int n = (int)eButton.HelpCloseButton; n <= (int)eButton.HelpButton2; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}
		
		m_Process = eProcess.SELECT_HELP;
	}

	//! ヘルプ お問い合わせ描画開始
	private void SetDispHelpInquiry(bool changeProcess = false)
	{
		// 表示
		for( int n = (int)eSprite.HelpInquiryWindow_01_E; n <= (int)eSprite.HelpInquiryWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.HelpInquiryWindow_02; n <= (int)eSprite.HelpInquiryWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}

		// ボタン初期化
		for( int n = (int)eButton.HelpInquiryCloseButton; n <= (int)eButton.HelpInquiryCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}

		// タイトル表示
		for( int n = (int)eText.HELP_TITLE; n <= (int)eText.HELP_INQUIRY; n ++ ) {
			// Activates all five help texts, then hides the furigana line again.
			m_Text[n].gameObject.SetActive(true);
		}

		// ユーザーIDフリガナは隠しておく
		m_Text[(int)eText.HELP_FURIGANA_USER_ID].gameObject.SetActive(false);


		// タイトル
		{
			int textCorp = (int)eText.HELP_TITLE;
			string aString = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_APPLICATION);
			m_Text[textCorp].SetText(aString);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetSize(0.7f);
			m_Text[textCorp].SetLineSpacing(0.6f);
		}
		// バージョン
		{
			int textCorp = (int)eText.HELP_VERSION;
			int aUpdate = 0;
			int aPath = 70;
			// Shows "Version 0.70", built from aUpdate 0 and aPath 70.
			string aString = "Version " + aUpdate + "." + aPath;
			m_Text[textCorp].SetText(aString);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleLeft);
			m_Text[textCorp].SetSize(0.5f);
			m_Text[textCorp].SetLineSpacing(0.6f);
		}
		// ユーザーID
		{
			int textCorp = (int)eText.HELP_USER_ID;
			string aString = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_TEXT_USER_ID, m_UserID);
			m_Text[textCorp].SetText(aString);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetSize(0.8f);
			m_Text[textCorp].SetLineSpacing(0.6f);
		}
		// ユーザーIDフリガナ
		{
			int textCorp = (int)eText.HELP_FURIGANA_USER_ID;
			string aString = MenuCommon.CreateChineseCharacter(m_UserID, 6);
			m_Text[textCorp].SetText(aString);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetSize(0.5f);
			m_Text[textCorp].SetLineSpacing(0.6f);
		}
		// お問い合わせでチェック
		{
			int textCorp = (int)eText.HELP_INQUIRY;
			string aString = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_MESSAGE_CONTACT_IS_SEND_USER_ID);
			m_Text[textCorp].SetText(aString);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetSize(0.7f);
		}

		m_Process = eProcess.HELP_INQUIRY;
	}

	//! 機種変更描画開始
	private void SetDispSelectChange(bool changeProcess = false)
	{
		// 表示
		for( int n = (int)eSprite.ChangeWindow_01_F; n <= (int)eSprite.ChangeWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.ChangeWindow_02; n <= (int)eSprite.ChangeWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}

		// ボタン初期化
		for( int n = (int)eButton.ChangeCloseButton; n <= (int)eButton.ChangeButton2; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}
		
		m_Process = eProcess.SELECT_CHANGE;
	}

	//! 機種変更引継描画開始
	private void SetDispAttendChange(bool changeProcess = false)
	{
		// 表示
		for( int n = (int)eSprite.ChangeAttendWindow_01_E; n <= (int)eSprite.ChangeAttendWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.ChangeAttendWindow_02; n <= (int)eSprite.ChangeAttendWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}

		// ボタン初期化
		for( int n = (int)eButton.ChangeAttendCloseButton; n <= (int)eButton.ChangeAttendCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}

		// テキスト描画
		for( int n = (int)eText.ATTEND_CHANGE; n <= (int)eText.ATTEND_CHANGE; n ++ ) {
			m_Text[n].gameObject.SetActive(true);
		}

		// 文章表示内容
		int textCorp;
		textCorp = (int)eText.ATTEND_CHANGE;
		// The body comes from the m_InheritDataText asset, drawn on layer 27 at z −1.
		string aItemString = m_InheritDataText.text;
		{
			m_Text[textCorp].SetText(aItemString);
			m_Text[textCorp].SetAnchor(TextAnchor.UpperLeft);
			m_Text[textCorp].SetLineSpacing(0.68f);
			m_Text[textCorp].SetSize(0.5f);
			m_Text[textCorp].gameObject.layer = 27;

			MenuCommon.SetGameObjectPosZ(m_Text[textCorp].transform, -1.0f);
		}
		m_Process = eProcess.ATTEND_CHANGE;
	}

	//! 機種変更公開コード描画開始
	private void SetDispPublishChange(bool changeProcess = false)
	{
		// 表示
		for( int n = (int)eSprite.ChangePublishWindow_01_F; n <= (int)eSprite.ChangePublishWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.ChangePublishWindow_02; n <= (int)eSprite.ChangePublishWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}

		// ボタン初期化
		for( int n = (int)eButton.ChangePublishCloseButton; n <= (int)eButton.ChangePublishCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}

		
		// テキスト描画
		for( int n = (int)eText.USER_ID; n <= (int)eText.CHANGE_ID; n ++ ) {
			// Only the ID lines are activated. The two furigana texts are filled in below, but
			// this method does not activate them.
			m_Text[n].gameObject.SetActive(true);
		}
	
		// ユーザーID
		int textCorp;
		textCorp = (int)eText.USER_ID;
		{
			string aItemString = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_TEXT_USER_ID, m_UserID);
			m_Text[textCorp].SetText(aItemString);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetAlignmentCenter();
			m_Text[textCorp].SetSize(0.8f);
			m_Text[textCorp].SetLineSpacing(0.8f);
		}
		// 機種変更ID
		textCorp = (int)eText.CHANGE_ID;
		{
			string aItemString = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_TEXT_CHANGE_ID, m_ChangeID);
			m_Text[textCorp].SetText(aItemString);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetAlignmentCenter();
			m_Text[textCorp].SetSize(0.8f);
			m_Text[textCorp].SetLineSpacing(0.8f);
		}
		// ユーザーIDフリガナ
		textCorp = (int)eText.FURIGANA_USER_ID;
		{
			string aItemString = MenuCommon.CreateChineseCharacter(m_UserID, 6);
			m_Text[textCorp].SetText(aItemString);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetSize(0.5f);
			m_Text[textCorp].SetLineSpacing(0.6f);
			Debug.Log("Public change : user id[" + m_UserID + "] furi[" + aItemString + "]");
		}
		// 機種変更IDフリガナ
		textCorp = (int)eText.FURIGANA_CHANGE_ID;
		{
			string aItemString = MenuCommon.CreateChineseCharacter(m_ChangeID, 6);
			m_Text[textCorp].SetText(aItemString);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetSize(0.5f);
			m_Text[textCorp].SetLineSpacing(0.6f);
			Debug.Log("Public change : change id furi set");
		}
		m_Process = eProcess.PUBLISH_CHANGE;
	}

	//! ライセンス描画開始
	private void SetDispSelectLicence(bool changeProcess = false)
	{
		// 内容部分を描画
		for( int n = (int)eSprite.LicenceWindow_01_E; n <= (int)eSprite.LicenceGaugeBase; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.LicenceWindow_02; n <= (int)eSprite.LicenceWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}


		// ボタン初期化
		for( int n = (int)eButton.LicenceCloseButton; n <= (int)eButton.LicenceCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}

		int displayLine = 30;
		// 文章準備--------------------------------
		for( int n = (int)eText.LICENCE; n <= (int)eText.LICENCE; n ++ ) {
			m_Text[n].gameObject.SetActive(true);
		}

		int scrollTextIndex = (int)eText.LICENCE;

		{
			// Same setup as the policy content, except that CREDIT_WINDOW_HEIGHT (also 404) is the
			// visible height and the text position is not set here.
			string aText = m_LicenceText.text;
			m_Text[scrollTextIndex].SetText(aText);
			m_Text[scrollTextIndex].SetAnchor(TextAnchor.UpperLeft);
			m_Text[scrollTextIndex].SetLineSpacing(0.7f);
			m_Text[scrollTextIndex].SetSize(0.5f);
			m_Text[scrollTextIndex].gameObject.layer = 27;
			MenuCommon.SetGameObjectPosZ(m_Text[scrollTextIndex].transform, -1.0f);

			// 文章の行数からスクロール幅を求める
			displayLine = aText.Split('\n').Length;
			float windowHeight = CREDIT_WINDOW_HEIGHT;
			// 30 lines give 660 − 404 = 256, so the licence scrolls from −256 to 0.
			float textHeight = displayLine * 22.0f;
			float maxHeight = textHeight - windowHeight;

			// スクロールバー
			int swipeCorp = (int)eSwipe.SCROLL_LICENCE;
			int scrollCorp = (int)eScrollButton.SCROLL_LICENCE;

			if(changeProcess) {
				float scrollMin = maxHeight * -1.0f;
				float scrollMax = 0.0f;
				m_Scroll[swipeCorp] = 0.0f;
				m_InputSwipe[swipeCorp].ResetScroll();
				m_InputSwipe[swipeCorp].SetScrollLoop(false, false);
				m_InputSwipe[swipeCorp].Initialize(scrollMin, scrollMax, m_Scroll[swipeCorp], 0);
			}
			m_ScrollButton[scrollCorp].SetVisible(true);
			if(changeProcess) {
				float aWindowHeightScale = (float)windowHeight;
				float aWindowMaxHeightScale = (float)textHeight;
				m_ScrollButton[scrollCorp].ChangeDispParam(aWindowMaxHeightScale, aWindowHeightScale, m_Scroll[swipeCorp]);
			}


		}
		m_Process = eProcess.SELECT_LICENCE;
	}

	//! キャッシュ削除選択描画開始
	private void SetDispSelectCache(bool changeProcess = false)
	{
		// 表示
		for( int n = (int)eSprite.CacheSelectWindow_01_F; n <= (int)eSprite.CacheSelectWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.CacheSelectWindow_02; n <= (int)eSprite.CacheSelectWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}

		// ボタン初期化
		for( int n = (int)eButton.CacheNoButton; n <= (int)eButton.CacheYesButton; n ++ ) {
			m_Button[n].gameObject.SetActive(true);
		}

		
		// テキスト描画
		for( int n = (int)eText.SELECT_CACHE; n <= (int)eText.SELECT_CACHE; n ++ ) {
			m_Text[n].gameObject.SetActive(true);
		}
	
		// 選択メッセージ
		int textCorp;
		textCorp = (int)eText.SELECT_CACHE;
		string aItemString = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_MESSAGE_DELETE_CASH_FILE);
		{
			m_Text[textCorp].SetText(aItemString);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetSize(0.7f);
			m_Text[textCorp].SetLineSpacing(0.7f);
		}
		m_Process = eProcess.SELECT_CACHE;
	}

	//! キャッシュ削除描画開始
	private void SetDispQuitCache(bool changeProcess = false)
	{
		// 表示
		for( int n = (int)eSprite.CacheQuitWindow_01_F; n <= (int)eSprite.CacheQuitWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(true);
		}

		// 演出
		if(changeProcess) {
			if(m_ProcessPlayAnimeStart == true) {
				for( int n = (int)eSprite.CacheQuitWindow_02; n <= (int)eSprite.CacheQuitWindow_02; n ++ ) {
					m_Sprite[n].AnimPlay(0);
					m_Sprite[n].AnimSample();
				}
			}
		}

		
		// テキスト描画
		for( int n = (int)eText.QUIT_CACHE; n <= (int)eText.QUIT_CACHE; n ++ ) {
			m_Text[n].gameObject.SetActive(true);
		}
	
		// 終了メッセージ
		int textCorp;
		textCorp = (int)eText.QUIT_CACHE;
		string aItemString = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WO_MESSAGE_FINISH_APPLICATION);
		{
			m_Text[textCorp].SetText(aItemString);
			m_Text[textCorp].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[textCorp].SetSize(0.7f);
			m_Text[textCorp].SetLineSpacing(0.7f);
		}
		m_Process = eProcess.QUIT_CACHE;
	}

	//! 全ての描画非表示
	private void ClearDrawSelectMain()
	{
		// メインボタン
		for( int n = (int)eButton.MainOptionButton01; n <= (int)eButton.MainOptionButton09; n ++ ) {
			// Deactivates the nine main buttons when a transition leaves the main menu with
			// clearing on.
			m_Button[n].gameObject.SetActive(false);
		}
	}
	
	//! 全ての描画非表示
	private void ClearDrawSelectSetting()
	{
		// 設定リスト
		for( int n = (int)eSprite.SettingWindow_01_A; n <= (int)eSprite.SettingPlateCostume; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// 設定ボタン
		for( int n = (int)eButton.SettingOkButton; n <= (int)eButton.SettingOption4OnButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}
	}
	
	//! 全ての描画非表示
	private void ClearDrawSelectSerial()
	{
		// ウィンドウ
		for( int n = (int)eSprite.SerialWindow_01_B; n <= (int)eSprite.SerialText; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}
		// シリアルボタン
		for( int n = (int)eButton.SerialCloseButton; n <= (int)eButton.SerialOkButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

		// サーバー返答テキスト
		for( int n = (int)eText.SERIAL_CODE; n <= (int)eText.SERIAL_CODE; n ++ ) {
			m_Text[n].gameObject.SetActive(false);
		}
	}
	
	//! 全ての描画非表示
	private void ClearDrawCommunicationSerialCheck()
	{
		// 通信中なので描画は継続させる
	}
	
	//! 全ての描画非表示
	private void ClearDrawResultSerial()
	{
		// テクスチャ関連の描画
		for( int n = (int)eSprite.SerialResultWindow_01_E; n <= (int)eSprite.SerialResultSuccess03_12; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
			// アニメーション関連で大きさをいじっているので消した後は戻しておく
			m_Sprite[n].transform.localScale = Vector3.one;
		}
		

		// シリアルボタン
		for( int n = (int)eButton.SerialResultCloseButton; n <= (int)eButton.SerialResultCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

		// テクストボックス関連
		for( int n = (int)eText.SERIAL_ITEM; n <= (int)eText.SERIAL_ITEM; n ++ ) {
			m_Text[n].gameObject.SetActive(false);
		}

	}
	
	//! 全ての描画非表示
	private void ClearDrawFailedSerial()
	{
		for( int n = (int)eSprite.SerialFailedWindow_01_E; n <= (int)eSprite.SerialFailed03_10; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
			// アニメーション関連で大きさをいじっているので消した後は戻しておく
			m_Sprite[n].transform.localScale = Vector3.one;
		}

		// シリアルボタン
		for( int n = (int)eButton.SerialFailedCloseButton; n <= (int)eButton.SerialFailedCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

		       
		// サーバー返答テキスト
		for( int n = (int)eText.SERIAL_MESSAGE; n <= (int)eText.SERIAL_MESSAGE; n ++ ) {
			m_Text[n].gameObject.SetActive(false);
		}
	}
	
	//! 全ての描画非表示
	private void ClearDrawSelectGps()
	{
		for( int n = (int)eSprite.GpsWindow_01_D; n <= (int)eSprite.GpsText2; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// GPSボタン
		for( int n = (int)eButton.GpsCloseButton; n <= (int)eButton.GpsSendButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}
	}
	
	//! 全ての描画非表示
	private void ClearDrawCommunicationGpsGet()
	{
		// 通信中なので描画は継続させる
	}
	
	//! 全ての描画非表示
	private void ClearDrawCommunicationGpsCheck()
	{
		// 通信中なので描画は継続させる
	}
	
	//! 全ての描画非表示
	private void ClearDrawResultGps()
	{
		for( int n = (int)eSprite.GpsResultWindow_01_E; n <= (int)eSprite.GpsResultSuccess03_09; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
			// アニメーション関連で大きさをいじっているので消した後は戻しておく
			m_Sprite[n].transform.localScale = Vector3.one;
		}

		// GPSボタン
		for( int n = (int)eButton.GpsResultCloseButton; n <= (int)eButton.GpsResultCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

		       
		// サーバー返答テキスト
		for( int n = (int)eText.GPS_ITEM; n <= (int)eText.GPS_ITEM; n ++ ) {
			m_Text[n].gameObject.SetActive(false);
		}
	}
	
	//! 全ての描画非表示
	private void ClearDrawFailedGps()
	{
		for( int n = (int)eSprite.GpsFailedWindow_01_E; n <= (int)eSprite.GpsFailed03_10; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
			// アニメーション関連で大きさをいじっているので消した後は戻しておく
			m_Sprite[n].transform.localScale = Vector3.one;
		}

		// GPSボタン
		for( int n = (int)eButton.GpsFailedCloseButton; n <= (int)eButton.GpsFailedCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

		       
		// サーバー返答テキスト
		for( int n = (int)eText.GPS_FAILED; n <= (int)eText.GPS_FAILED; n ++ ) {
			m_Text[n].gameObject.SetActive(false);
		}
	}
	
	//! 全ての描画非表示
	private void ClearDrawSelectPolicy()
	{
		// 描画
		for( int n = (int)eSprite.PolicyWindow_01_C; n <= (int)eSprite.PolicyWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// 利用規約ボタン
		for( int n = (int)eButton.PolicyCloseButton; n <= (int)eButton.PolicyButton5; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

	}
	
	//! 全ての描画非表示
	private void ClearDrawCommunicationPolicyGet()
	{
		// 通信中なので描画は継続させる
	}
	
	//! 全ての描画非表示
	private void ClearDrawContentPolicy()
	{
		// 描画
		for( int n = (int)eSprite.PolicyContentWindow_01_E; n <= (int)eSprite.PolicyContentGaugeBase; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// 戻るボタン
		for( int n = (int)eButton.PolicyContentCloseButton; n <= (int)eButton.PolicyContentCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

		// 文章
		for( int n = (int)eText.POLICY_CONTENT; n <= (int)eText.POLICY_CONTENT; n ++ ) {
			m_Text[n].gameObject.SetActive(false);
		}

		// スクロールバー
		int corpIndex = (int)eScrollButton.SCROLL_POLICY_CONTENT;
		// The scroll bar is hidden through SetVisible rather than deactivation.
		m_ScrollButton[corpIndex].SetVisible(false);
	}
	
	//! 全ての描画非表示
	private void ClearDrawSelectCredit()
	{
		// 描画
		for( int n = (int)eSprite.CreditWindow_01_E; n <= (int)eSprite.CreditGaugeBase; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// 戻るボタン
		for( int n = (int)eButton.CreditCloseButton; n <= (int)eButton.CreditCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

		// 画像スクロールウィンドウ
		int corpIndex = (int)eWindow.SELECT_CREDIT;
		// The credit list and its bar are hidden through SetVisible, like the policy bar.
		m_ItemWindow[corpIndex].SetVisible(false);
		// スクロールバー
		int corpIndex2 = (int)eScrollButton.SELECT_CREDIT_SCROLL;
		m_ScrollButton[corpIndex2].SetVisible(false);
	}
	
	//! 全ての描画非表示
	private void ClearDrawSelectHelp()
	{
		// 描画
		for( int n = (int)eSprite.HelpWindow_01_F; n <= (int)eSprite.HelpWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// ヘルプボタン
		for( int n = (int)eButton.HelpCloseButton; n <= (int)eButton.HelpButton2; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

	}
	
	//! 全ての描画非表示
	private void ClearDrawHelpInquiry()
	{
		// 描画
		for( int n = (int)eSprite.HelpInquiryWindow_01_E; n <= (int)eSprite.HelpInquiryWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// 戻るボタン
		for( int n = (int)eButton.HelpInquiryCloseButton; n <= (int)eButton.HelpInquiryCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

		// テキスト
		for( int n = (int)eText.HELP_TITLE; n <= (int)eText.HELP_INQUIRY; n ++ ) {
			// Hides all five help texts.
			m_Text[n].gameObject.SetActive(false);
		}

	}

	//! 全ての描画非表示
	private void ClearDrawSelectChange()
	{
		// 描画
		for( int n = (int)eSprite.ChangeWindow_01_F; n <= (int)eSprite.ChangeWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// 機種変更ボタン
		for( int n = (int)eButton.ChangeCloseButton; n <= (int)eButton.ChangeButton2; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

	}
	
	//! 全ての描画非表示
	private void ClearDrawAttendChange()
	{
		// 描画
		for( int n = (int)eSprite.ChangeAttendWindow_01_E; n <= (int)eSprite.ChangeAttendWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// 戻るボタン
		for( int n = (int)eButton.ChangeAttendCloseButton; n <= (int)eButton.ChangeAttendCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

		
		// テキスト描画
		for( int n = (int)eText.ATTEND_CHANGE; n <= (int)eText.ATTEND_CHANGE; n ++ ) {
			m_Text[n].gameObject.SetActive(false);
		}

	}
	
	//! 全ての描画非表示
	private void ClearDrawPublishChange()
	{
		// 描画
		for( int n = (int)eSprite.ChangePublishWindow_01_F; n <= (int)eSprite.ChangePublishWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// 戻るボタン
		for( int n = (int)eButton.ChangePublishCloseButton; n <= (int)eButton.ChangePublishCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}
		
		// 文章描画
		for( int n = (int)eText.USER_ID; n <= (int)eText.FURIGANA_CHANGE_ID; n ++ ) {
			// Hides the ID texts and both furigana texts.
			m_Text[n].gameObject.SetActive(false);
		}
	}
	
	//! 全ての描画非表示
	private void ClearDrawSelectLicence()
	{
		// 描画
		for( int n = (int)eSprite.LicenceWindow_01_E; n <= (int)eSprite.LicenceGaugeBase; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// 戻るボタン
		for( int n = (int)eButton.LicenceCloseButton; n <= (int)eButton.LicenceCloseButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

		// 文章
		for( int n = (int)eText.LICENCE; n <= (int)eText.LICENCE; n ++ ) {
			m_Text[n].gameObject.SetActive(false);
		}

		// スクロールバー
		int swipeCorp = (int)eScrollButton.SCROLL_LICENCE;
		m_ScrollButton[swipeCorp].SetVisible(false);
	}
	
	//! 全ての描画非表示
	private void ClearDrawSelectCache()
	{
		// 描画
		for( int n = (int)eSprite.CacheSelectWindow_01_F; n <= (int)eSprite.CacheSelectWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// 選択ボタン
		for( int n = (int)eButton.CacheNoButton; n <= (int)eButton.CacheYesButton; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}

		// 文章
		for( int n = (int)eText.SELECT_CACHE; n <= (int)eText.SELECT_CACHE; n ++ ) {
			m_Text[n].gameObject.SetActive(false);
		}
	}
	
	//! 全ての描画非表示
	private void ClearDrawQuitCache()
	{
		// 描画
		for( int n = (int)eSprite.CacheQuitWindow_01_F; n <= (int)eSprite.CacheQuitWindow_03; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}

		// 文章
		for( int n = (int)eText.QUIT_CACHE; n <= (int)eText.QUIT_CACHE; n ++ ) {
			m_Text[n].gameObject.SetActive(false);
		}
	}
	
	//! 全ての描画非表示
	private void ClearDraw()
	{
		// Deactivates every sprite, button and text, and the policy camera. It runs on the second
		// INIT frame and on close. The item window and scroll bars are not touched directly, but
		// they sit under window sprites deactivated here.
		for( int n = 0; n < (int)eSprite.MAX; n ++ ) {
			m_Sprite[n].gameObject.SetActive(false);
		}
		for( int n = 0; n < (int)eButton.MAX; n ++ ) {
			m_Button[n].gameObject.SetActive(false);
		}
		for( int n = 0; n < (int)eText.MAX; n ++ ) {
			m_Text[n].gameObject.SetActive(false);
		}

		// ウィンドウカメラも消す
		m_WindowCamera3.gameObject.SetActive(false);
	}

	//! 戻るメインボタン押下処理
	private bool CheckInputReturnMainButton(int buttonIndex)
	{
		// The loop runs once, for buttonIndex only. A completed press returns to the main menu
		// with the closing clip and clearing on and no opening clip, and returns true so the
		// caller stops. A held press only consumes input.
		for( int n = buttonIndex; n <= buttonIndex; n ++ ) {
			if(m_InputEnable) {
				if(m_Button[buttonIndex].IsButton()) {
					m_InputEnable = false;

					m_ProcessPlayAnimeStart = false;
					m_ProcessPlayAnimeEnd = true;
					m_ProcessClearDraw = true;
					SetDrawWaitEffect(eProcess.SELECT_MAIN, true);	// こちらの物を優先させる
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return true;
				}
				else if(m_Button[buttonIndex].IsDown()) {
					m_InputEnable = false;
					break;
				}
			}
		}
		return false;
	}

	//! タブボタン押下処理
	private void SetTabButton(int startIndex, int endIndex, int onIndex, bool tabOn = true)
	{
		for(int t = startIndex; t <= endIndex; t ++) {
			if(t == onIndex) {
				// With tabOn false, the chosen tab is left as it is while the others are turned
				// off. SetTabButton(10, 11, 11) turns 10 off and 11 on.
				if(tabOn) m_Button[t].SetToggleOn();
			}
			else{
				m_Button[t].SetToggleOff();
			}
		}
	}

	//! クレジット
	private int[] CreateCreditIDList()
	{
		// IDs run from 0 to the row count of ItemWindowCredit.CREDIT_TABLE minus one; three rows
		// give {0, 1, 2}, and an empty table gives an empty list.
		int creditCount = ItemWindowCredit.CREDIT_TABLE.GetLength(0);
		int[] output = new int[creditCount];
		for( int n = 0; n < creditCount; n ++ ) {
			output[n] = n;
		}
		return output;
	}
	
	//=================================================================
	// StartGps	GPS起動
	// Param	: なし
	// Return	: なし
	//=================================================================
	private void StartGps()
	{
		Debug.Log("GPS：処理開始");
	}
#endregion
#endregion
#region 補助クラスとenum
    //=================================================================
    // ConnectData シーンとの繋がりパイプ
    //=================================================================
    public class ConnectData {
        public bool m_InputEnable;                  // 入力を可能とするのか
        public eProcess m_Process;                  // 処理名
        public eCondition m_Condition;              // 以外な条件が起こった場合その状態

        public bool m_DisableParentInput;           // このウィンドウ処理が行われたら親ウィンドウが動かなくする条件

        /// <summary>
        /// New instances start cleared.
        /// </summary>
        public ConnectData()
        {
            Clear();
        }

        /// <summary>
        /// Process NULL and condition NULL are the nothing-to-report values.
        /// </summary>
        public void Clear()
        {
            m_InputEnable = false;
            m_Process = eProcess.NULL;
            m_Condition = eCondition.NULL;

            m_DisableParentInput = false;
        }

        /// <summary>
        /// Leaves the condition and the parent lock set by the handler untouched.
        /// </summary>
        public void Set(bool input, eProcess proc)
        {
            m_InputEnable = input;
            m_Process = proc;
        }
    }
	#endregion
}
