/*
 * Builds and drives the gacha screen's selection buttons, decides whether a chosen gacha may be
 * played, and starts the gacha character and camera animations. CreateGachaButton assembles each
 * button from layout templates, and SetVisibleGacharButton later restyles it from its stored
 * group, category and price. The select and highlight helpers move shared sprites onto a button's
 * base position. SetPlayGacha calls CheckPlayGacha and then picks the next phase: ticket
 * confirmation, currency confirmation, purchase question or a warning message. The selected group
 * and category indexes, ticket ID and warning text are shared state these steps read and write.
 */
using UnityEngine;
using SpriteInit = GameSpriteMan.SpriteInit;

public partial class Gacha : MonoBehaviour
{
	/// <summary>
	/// Static, so the value is shared by every Gacha instance and outlives any one of them; it
	/// starts at MAIN_MENU until other code sets it.
	/// </summary>
	public static eNextScene s_SourceScene = eNextScene.MAIN_MENU;

	public enum eNextScene
	{
		MAIN_MENU = 0,
		PURCHASE,
		MAP,
		ELLALIO_STAGE,
		MAIN_MENU_TAG,
		MAP_TAG,
		MAP_TAG_PARTNER,
		MAP_ONLINE_TAG,
		MAP_ONLINE_TAG_PARTNER,
		MAP_REGULATION_TAG,
		MAP_REGULATION_TAG_PARTNER,
		MAP_RAID_TAG,
		MAP_RAID_TAG_PARTNER,
		MAP_STAR_TAG,
		MAP_STAR_TAG_PARTNER,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Each value is an index into the m_SpriteInit and m_Sprite arrays, so the numbering must
	/// match those arrays' order; START is an alias of the first entry, not a separate slot.
	/// </summary>
	private enum eLayout
	{
		START = 0,

		//! 背景関係
		OVER_BLACK = 0,				//! 画面を黒で埋める背景レイアウト(800x480 黒)
		OVER_BLACK_WINDOW_2 = 1,	//! 2枚のウィンドウ背景用に画面を黒で埋める背景レイアウト(800x480 黒)

		//! カテゴリ選択背景
		SELECT_GACHA_GROUP = 2,		//! カテゴリ選択用ガチャ台(800x480 灰)
		ON_GACHA_GROUP = 3,			//! 選択カテゴリ表示用

		//! カテゴリ選択ウィンドウ
		WINDOW_CATEGORY_01 = 4,		//! カテゴリ選択ウィンドウ上(16x48 黒)
		WINDOW_CATEGORY_02 = 5,		//! カテゴリ選択ウィンドウ中(16x48 黒)
		WINDOW_CATEGORY_03 = 6,		//! カテゴリ選択ウィンドウ下(16x48 黒)
		PLATE_TITLE_CATEGORY = 7,	//! カテゴリ選択タイトルプレート(256x56 白)

		//! カテゴリ選択画面
		SELECT_GACHA_CATEGORY = 8,	//! カテゴリ選択用ガチャ台(768x480 灰)
		ON_GACHA_CATEGORY = 9,		//! 選択ガチャ表示用

		//! チケット選択ウィンドウ
		WINDOW_TICKET_01 = 10,	//! チケット選択ウィンドウ上(16x48 黒)
		WINDOW_TICKET_02 = 11,	//! チケット選択ウィンドウ中(16x48 黒)
		WINDOW_TICKET_03 = 12,	//! チケット選択ウィンドウ下(16x48 黒)
		PLATE_TITLE_TICKET = 13,	//! チケット選択タイトルプレート(256x56 白)

		BASE_SCROLL_BAR_TICKET_WINDOW = 14,	//! アイテム選択画面のスクロールバーベース(24x256 灰)

		//! 確認質問ウィンドウ
		WINDOW_QUESTION_PURCHASE_01 = 15,	//! 確認質問ウィンドウ(32x128 黒)
		WINDOW_QUESTION_PURCHASE_02 = 16,	//! 確認質問ウィンドウ(32x128 黒)
		WINDOW_QUESTION_PURCHASE_03 = 17,	//! 確認質問ウィンドウ(32x128 黒)
		PLATE_TITLE_PURCHASE_QUESTION = 18,	//! ガチャ購入確認質問プレート(128x56 白)
		ICON_QUESTION_TICKET_ITEM = 19,		//! ガチャチケットアイテム(64x64 アイテムスプライト)

		//! ガチャ獲得表示エフェクト
		BG_GET_EFFECT_01 = 20,		//! ガチャ獲得表示アイテム背景(142x64 白)
		BG_GET_EFFECT_02 = 21,		//! ガチャ獲得表示アイテム背景(142x64 白)
		BG_GET_EFFECT_03 = 22,		//! ガチャ獲得表示アイテム背景(10x64 白)

		FADE_WHITE = 23,			//! ホワイトアウト用白背景
		FADE_BLACK = 24,			//! ブラックアウト用黒背景

		FLASH_01 = 25,				//! フラッシュ背景01(960x1024 赤~黄グラデ)
		FLASH_02 = 26,				//! フラッシュ背景02(960x1024 橙)

		WINDOW_GET_ITEM = 27,	//! 獲得ウィンドウ(350x200 黒)
		ICON_GET_ITEM = 28,		//! 獲得アイテムアイコン(150x150 ガチャアイテムスプライト)

		LOGO_SKILL = 29,			//! スキルロゴ(107x29 白)
		LOGO_SKILL_FLASH = 30,		//! スキルロゴフラッシュ(107x29 赤)
		LOGO_SKILL_GET = 31,		//! スキル取得通知ロゴ(107x29 白)
		LOGO_SKILL_GET_FLASH = 32,	//! スキル取得通知ロゴフラッシュ(107x29 赤)
		LOGO_PERFORMANCE = 33,			//! 演舞ロゴ(156x29 白)
		LOGO_PERFORMANCE_FLASH = 34,	//! 演舞ロゴフラッシュ(156x29 赤)
		LOGO_PERFORMANCE_GET = 35,		//! 演舞取得通知ロゴ(149x29 白)
		LOGO_PERFORMANCE_GET_FLASH = 36,	//! 演舞取得通知ロゴフラッシュ(149x29 赤)
		LOGO_VOICE = 37,		//! 発声ロゴ(106x29 白)
		LOGO_VOICE_FLASH = 38,	//! 発声ロゴフラッシュ(106x29 赤)
		LOGO_VOICE_GET = 39,		//! 発声取得通知ロゴ(113x29 白)
		LOGO_VOICE_GET_FLASH = 40,	//! 発声取得通知ロゴフラッシュ(113x29 赤)
		LOGO_ITEM = 41,			//! アイテムロゴ(126x29 白)
		LOGO_ITEM_FLASH = 42,	//! アイテムロゴフラッシュ(126x29 赤)
		LOGO_ITEM_GET = 43,		//! アイテム取得通知ロゴ(139x29 白)
		LOGO_ITEM_GET_FLASH = 44,	//! アイテム取得通知ロゴフラッシュ(139x29 赤)
		LOGO_COSTUME = 45,			//! 特殊ロゴ(140x29 白)
		LOGO_COSTUME_FLASH = 46,	//! 特殊ロゴフラッシュ(140x29 赤)
		LOGO_COSTUME_GET = 47,		//! 特殊取得通知ロゴ(153x29 白)
		LOGO_COSTUME_GET_FLASH = 48,	//! 特殊取得通知ロゴフラッシュ(153x29 赤)

		//! 再戦確認ウィンドウ
		WINDOW_QUESTION_RETRY_01 = 49,	//! 再戦確認ウィンドウ(32x128 黒)
		WINDOW_QUESTION_RETRY_02 = 50,	//! 再戦確認ウィンドウ(32x128 黒)
		WINDOW_QUESTION_RETRY_03 = 51,	//! 再戦確認ウィンドウ(32x128 黒)

		//! メッセージダイアログウィンドウ
		WINDOW_MESSAGE_01 = 52,		//! ガチャ獲得表示アイテム背景(412x60 黒)
		WINDOW_MESSAGE_02 = 53,		//! ガチャ獲得表示アイテム背景(412x36 黒)
		WINDOW_MESSAGE_03 = 54,		//! ガチャ獲得表示アイテム背景(412x204 白)

		//! 紫のゲート
		GATE_01 = 55,				//! ゲート背景00(512x256 紫グラデ)
		GATE_02 = 56,				//! ゲート背景01(512x256 黒)

		//! ガチャボタン用
		GACHA_GROUP_NAME = 57,		//! ボタン用グループ名表示
		GACHA_CATEGORY_FREE = 58,	//! ボタン用フリー表示
		GACHA_COIN_MONEY = 59,		//! 通貨ボタン用コイン表示[円]
		GACHA_COIN_GOLD = 60,		//! 通貨ボタン用コイン表示[コイン]
		NUMBER_MONEY = 61,			//! ボタン用通貨価格
		NUMBER_GOLD = 62,			//! ボタン用ゴールド価格

		//! 獲得アイテム
		ICON_GET_ITEM_NEW = 63,		//! ニューマーク(125x125 ガチャアイテムスプライト)

		//! スクロールアイテム：チケット選択
		ITEM_WINDOW_SELECT_GACHA_TICKET = 64,	//! チケット選択アイテム(256x80 黒)
		ON_ITEM_WINDOW_SELECT_GACHA_TICKET = 65,	//! チケット選択アイテム(256x80 金)
		SCROLL_BAR_SELECT_GACHA_TICKET = 66,	//! スクロールバー(32x64 灰)

		MAX,
		NULL = -1,
	}
	/// <summary>
	/// Indexes into m_BtnSpriteInit, always as an OFF entry directly followed by its ON entry: the
	/// code reads index for the released sprite and index + 1 for the pressed one, so each pair
	/// must stay adjacent and in OFF, ON order.
	/// </summary>
	private enum eLayoutButton
	{
		START = 0,

		BACK_OFF = 0,
		BACK_ON,
		TICKET_OFF,
		TICKET_ON,
		
		//! カテゴリ選択
		CLOSE_CATEGORY_OFF,
		CLOSE_CATEGORY_ON,

		//! チケット選択
		CLOSE_TICKET_OFF,
		CLOSE_TICKET_ON,

		//! 確認質問用
		CONFIRM_PLAY_NO_OFF,
		CONFIRM_PLAY_NO_ON,
		CONFIRM_PLAY_YES_OFF,
		CONFIRM_PLAY_YES_ON,
		CONFIRM_GACHA_BONUS_OFF,
		CONFIRM_GACHA_BONUS_ON,
		PURCHASE_NO_OFF,
		PURCHASE_NO_ON,
		PURCHASE_YES_OFF,
		PURCHASE_YES_ON,
		CONFIRM_TICKET_NO_OFF,
		CONFIRM_TICKET_NO_ON,
		CONFIRM_TICKET_YES_OFF,
		CONFIRM_TICKET_YES_ON,

		//! ガチャ結果獲得表示
		SKIP_GET_ITEM_RESULT_OFF,
		SKIP_GET_ITEM_RESULT_ON,
		BACK_GET_ITEM_RESULT_OFF,
		BACK_GET_ITEM_RESULT_ON,

		//! リトライ確認質問
		RETRY_NO_OFF,
		RETRY_NO_ON,
		RETRY_YES_OFF,
		RETRY_YES_ON,

		//! メッセージダイアログ
		MESSAGE_CLOSE_OFF,
		MESSAGE_CLOSE_ON,

		//! グループボタン
		GACHA_GROUP_OFF,
		GACHA_GROUP_ON,

		//! カテゴリボタン
		GACHA_CATEGORY_OFF,
		GACHA_CATEGORY_ON,

		GROUP_DAILY_GACHA_OFF,
		GROUP_DAILY_GACHA_ON,
		GROUP_DAILY_SPECIAL_GACHA_OFF,
		GROUP_DAILY_SPECIAL_GACHA_ON,

		GROUP_EVENT_GACHA_OFF,
		GROUP_EVENT_GACHA_ON,

		GROUP_CONTINUE_01_GACHA_OFF,
		GROUP_CONTINUE_01_GACHA_ON,
		GROUP_CONTINUE_01_SPECIAL_GACHA_OFF,
		GROUP_CONTINUE_01_SPECIAL_GACHA_ON,

		GROUP_CONTINUE_10_GACHA_OFF,
		GROUP_CONTINUE_10_GACHA_ON,
		GROUP_CONTINUE_10_SPECIAL_GACHA_OFF,
		GROUP_CONTINUE_10_SPECIAL_GACHA_ON,

		GROUP_SKILL_01_GACHA_OFF,
		GROUP_SKILL_01_GACHA_ON,
		GROUP_SKILL_01_SPECIAL_GACHA_OFF,
		GROUP_SKILL_01_SPECIAL_GACHA_ON,

		GROUP_SKILL_10_GACHA_OFF,
		GROUP_SKILL_10_GACHA_ON,
		GROUP_SKILL_10_SPECIAL_GACHA_OFF,
		GROUP_SKILL_10_SPECIAL_GACHA_ON,

		GROUP_LIMITED_TIME_GACHA_OFF,
		GROUP_LIMITED_TIME_GACHA_ON,
		GROUP_LIMITED_TIME_2_GACHA_OFF,
		GROUP_LIMITED_TIME_2_GACHA_ON,

		GROUP_SKILL_GACHA_OFF,
		GROUP_SKILL_GACHA_ON,
		GROUP_COSTUME_GACHA_OFF,
		GROUP_COSTUME_GACHA_ON,
		GROUP_PERFORMANCE_GACHA_OFF,
		GROUP_PERFORMANCE_GACHA_ON,
		GROUP_VOICE_GACHA_OFF,
		GROUP_VOICE_GACHA_ON,

		CATEGORY_SKILL_GACHA_OFF,
		CATEGORY_SKILL_GACHA_ON,
		CATEGORY_COSTUME_GACHA_OFF,
		CATEGORY_COSTUME_GACHA_ON,

		GROUP_DETAIL_OFF,
		GROUP_DETAIL_ON,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// START and END are the two animation slots; MAX gives the count of 2.
	/// </summary>
	private enum eAnime
	{
		START = 0,

		END = 1,
		
		MAX,
		NULL = -1,
	}

	/// <summary>
	/// The values before MAX are the real slots; everything after MAX only reuses one of those
	/// values, so adding a new slot means inserting it before MAX.
	/// </summary>
	private enum eButton
	{
		BACK = 0,
		TICKET,

		CLOSE_CATEGORY,
		CLOSE_TICKET,

		CONFIRM_PLAY_NO,
		CONFIRM_PLAY_YES,

		CONFIRM_GACHA_BONUS,

		PURCHASE_NO,
		PURCHASE_YES,

		CONFIRM_TICKET_NO,
		CONFIRM_TICKET_YES,

		SKIP_GET_ITEM_RESULT,
		BACK_GET_ITEM_RESULT,

		RETRY_NO,
		RETRY_YES,

		MESSAGE_CLOSE,

		MAX,
		NULL = -1,

		//! 他のピースが使う別名(値は上の並びに合わせる：m_Buttonは上の順で生成される)
		NUM = MAX,

		//! 確認質問ウィンドウ(m_WindowCommon)
		WINDOW_BUTTON_01 = CONFIRM_PLAY_NO,
		WINDOW_BUTTON_02 = CONFIRM_PLAY_YES,
		WINDOW_BUTTON_GUIDE = CONFIRM_GACHA_BONUS,
		NO_PLAY = CONFIRM_PLAY_NO,
		YES_PLAY = CONFIRM_PLAY_YES,
		ICON = CONFIRM_GACHA_BONUS,
		NO_1 = CONFIRM_PLAY_NO,
		NO_10 = CONFIRM_PLAY_YES,
		NO_30 = CONFIRM_GACHA_BONUS,

		//! 購入確認質問
		PURCHASE_BUTTON_01 = PURCHASE_NO,
		PURCHASE_BUTTON_02 = PURCHASE_YES,
		YES_BUY = PURCHASE_NO,			// Gacha.5 は購入確認の2つのボタンを YES_BUY から NO_BUY までの範囲で表示する
		NO_BUY = PURCHASE_YES,
		NO = PURCHASE_NO,
		OK = PURCHASE_YES,

		//! チケット利用確認(m_WindowTicket)
		TICKET_BUTTON_01 = CONFIRM_TICKET_NO,
		TICKET_BUTTON_02 = CONFIRM_TICKET_YES,
		NO_PLAY_TICKET = CONFIRM_TICKET_NO,
		YES_PLAY_TICKET = CONFIRM_TICKET_YES,
		CLOSE1 = CONFIRM_TICKET_NO,
		USE = CONFIRM_TICKET_YES,

		//! カテゴリ/チケット選択ウィンドウを閉じる
		SKIP = CLOSE_CATEGORY,
		CLOSE2 = CLOSE_TICKET,

		//! 獲得アイテム表示(スキップ：一覧へ、一覧から戻る)
		BUTTON_S = SKIP_GET_ITEM_RESULT,
		BUTTON_E = SKIP_GET_ITEM_RESULT,
		GET_ITEM_SKIP = SKIP_GET_ITEM_RESULT,
		BUTTON_START = BACK_GET_ITEM_RESULT,
		GET_ITEM_BACK = BACK_GET_ITEM_RESULT,
		CLOSE = BACK_GET_ITEM_RESULT,

		//! リトライ確認質問
		BUTTON_NO_RETRY = RETRY_NO,
		BUTTON_YES_RETRY = RETRY_YES,
		RESULT_OK = RETRY_NO,
		RESULT_RETRY = RETRY_YES,

		//! メッセージダイアログ
		BUTTON_W2_S = MESSAGE_CLOSE,
		NOTICE_OK = MESSAGE_CLOSE,

		//! チュートリアル中(UserData.Tutorial未完了)はGROUP_COST_TICKETからNUM未満をグレーアウトし、
		//! WEBVIEWだけを残す：チュートリアルの固定ガチャはチケット利用確認の「はい」で進む
		GROUP_COST_TICKET = BACK,
		WEBVIEW = CONFIRM_TICKET_YES,
	}

	/// <summary>
	/// MAX gives the number of load kinds, 7.
	/// </summary>
	private enum eLoadKind
	{
		PERFORMANCE = 0,
		VOICE,
		HAVE_PERFORMANCE,
		HAVE_VOICE,
		GACHA,
		GACHA_ITEM,
		GACHA_BONUS,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Used as an index into m_PlayerController and m_PlayerWrestler; loops run j from 0 to MAX,
	/// covering both characters.
	/// </summary>
	private enum eChara
	{
		PLAYER = 0,
		ENEMY,

		MAX,
		NULL = -1,
	}

	private enum eEffectTask
	{
		GATE_START = 0,			//! ゲート入場演出
		GACHA_ANIMATION,		//! ガチャ実行演出
		START_WAIT,				//! ガチャ獲得アイテム見せ始め
		GET_ITEM,				//! gacha_itemプレハブで表示するアイテム
		MESSAGE_SKILL_ADD_COUNT,	//! スキル使用回数増加メッセージ
		MESSAGE_SKILL_DISCIPLINE,	//! スキルパクリメッセージ

		GET_ITEM_RESULT,		//! 獲得アイテム一覧
		NOTICE_GET_BONUS,		//! ボーナスアラート

		QUESTION_RETRY_TICKET,	//! リトライ確認質問[チケット利用]
		QUESTION_RETRY,			//! リトライ確認質問

		GATE_END,				//! ゲート退出演出

		MAX,
		NULL = -1,
	}

	private enum eNetworkTask
	{
		WAIT = 0,	//! 実行待機
		REQUEST,	//! 要求段階
		COMMUNICATION,	//! 通信中
		FINISH,		//! 全行程終了

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// MONEY also selects the single entry of the number parameter array built in
	/// CreateGachaButton.
	/// </summary>
	private enum eNumber
	{
		MONEY = 0,
		GOLD,

		MAX,
		NULL = -1,

		NUM = MAX,
	}

	/// <summary>
	/// Values passed to ChangePhase; SetPlayGacha moves to CONFIRM_TICKET, CONFIRM_PLAY,
	/// QUESTION_PURCHASE or MESSAGE.
	/// </summary>
	private enum ePhase
	{
		COMMUNICATION = 0,	//! サーバー通信中
		COMMUNICATION_EVENT,	//! イベント実行中

		LOAD_DATA,			//! データ読み込み中
		INIT_DISP,			//! 表示の初期化中

		SELECT_GACHA,		//! ガチャ選択中
		CONFIRM_PLAY,		//! ガチャ購入確認
		QUESTION_PURCHASE,	//! 購入確認質問
		CONFIRM_TICKET,		//! ガチャチケット利用確認
		CONFIRM_BONUS,		//! ボーナス通知確認
		MESSAGE,			//! メッセージダイアログ
		WEB_VIEW,			//! WebViewによるシリアルコード入力
		EFFECT_GACHA,		//! ガチャ補助演出実行中
		PLAY_GACHA_UPDATE,	//! ガチャ更新中

		TUTORIAL,			//! チュートリアルを進行中(gacha01専用)

		FADE_IN,		//! フェードイン中
		FADE_OUT,		//! フェードアウト中

		WAIT,			//! デバッグページ等微妙な動作により完全停止する動作に利用する

		NEXT_LEVEL,		//! ガチャ購入後チュートリアルを実行している時等の場合の遷移演出

		MAX,
		NULL = -1,
	}

	private enum eScrollButton
	{
		SELECT_GACHA_TICKET = 0,

		MAX,
		NULL = -1,

		LIST = SELECT_GACHA_TICKET,
		NUM = MAX,
	}

	/// <summary>
	/// Used as bit flags: MONEY_AND_TICKET is 1 | 2, and SetPlayGacha tests each bit with a mask,
	/// so a value of 3 tries the ticket first and then currency.
	/// </summary>
	private enum eCheckPlayGacha
	{
		MONEY = 1,			//! 対価と現在所持通貨が見合うか
		TICKET = 2,			//! チケットを所持しているか
		MONEY_AND_TICKET = 3,	//! 対価と現在所持通貨が見合うか、またはチケットを所持しているか

		NULL = -1,
	}

	private enum eIcon
	{
		/** 獲得したガチャアイテム */
		GET_ITEM_NEW = 0,

		MAX = 1,
		NULL = -1,

		NEW = GET_ITEM_NEW,
	}

	#region private values

	/// <summary>
	/// One selectable gacha entry: a button whose title sprite is parented to the button, with the
	/// mark and price number parented to the title, so moving or deactivating the button carries
	/// all of them.
	/// </summary>
	public class GachaButton
	{
		public GameButton m_Button;

		/// <summary>
		/// Only created for group buttons; it stays null for category buttons.
		/// </summary>
		public GameButton m_DetailButton;

		/** グループ名、カテゴリ名等 */
		public GameSprite2D m_Title;
		/** 無料等の表示 */
		public GameSprite2D m_Mark;
		public NumberBase m_Number;

		public Vector3 m_BasePos;

		/// <summary>
		/// Starts at -1.
		/// </summary>
		public int m_Index;

		public int m_ID;
		public int m_Group;
		public int m_Category;
		public int m_Price;
		/// <summary>
		/// A value of 1 means the price is paid in gold; any other value is treated as money by
		/// SetVisibleGacharButton and SetPlayGacha.
		/// </summary>
		public int m_PriceCategory;
		public string m_Description;
		/// <summary>
		/// Chooses between the two layouts in CreateGachaButton and SetVisibleGacharButton.
		/// </summary>
		public bool m_IsGroup;

		public GachaButton()
		{
			m_Button = null;
			m_DetailButton = null;
			m_Title = null;
			m_Mark = null;
			m_Number = null;
			m_BasePos = Vector3.zero;
			m_Index = -1;
			m_ID = 0;
			m_Group = 0;
			m_Category = 0;
			m_Price = 0;
			m_PriceCategory = 0;
			m_Description = string.Empty;
			m_IsGroup = false;
		}

		/// <summary>
		/// Leaves m_PriceCategory and m_IsGroup unchanged.
		/// </summary>
		public void SetParam(int id, int group, int category, int price, string description)
		{
			m_ID = id;
			m_Group = group;
			m_Category = category;
			m_Price = price;
			m_Description = description;
		}

		/// <summary>
		/// Toggles only the button's GameObject, but in Unity that also deactivates the parented
		/// title, mark and number.
		/// </summary>
		public void SetActive(bool active)
		{
			m_Button.gameObject.SetActive(active);
		}

		/// <summary>
		/// Every referenced part must already exist; this is meant for buttons built by
		/// CreateGachaButton.
		/// </summary>
		public void SetVisible(bool visible)
		{
			m_Button.SetVisible(visible);
			m_Title.SetRender(visible);
			m_Mark.SetRender(visible);
			m_Number.SetVisible(visible);
		}

		/// <summary>
		/// Converting m_BasePos to Vector2 drops the depth value kept in z.
		/// </summary>
		public Vector2 GetCenterPos()
		{
			//! ローカル座標を返却
			Vector2 center = m_BasePos;

			return center;
		}

	}

	/// <summary>
	/// Pairs a gacha index, used to pick animation and camera rows, with the texture name shown on
	/// its category button.
	/// </summary>
	public class GachaParam
	{
		public int m_Index;
		
		public string m_TextureFile;

		public GachaParam ( int index, string name )
		{
			m_Index = index;

			m_TextureFile = name;
		}
	}
	#endregion

	/// <summary>
	/// ガチャボタンを生成する
	/// </summary>
	private GachaButton CreateGachaButton(Vector3 pos, GameSpriteMan.eLayer layer, int id, int group, int category, int price,  int priceCategory, string description, bool isGroup)
	{
		// The released and pressed sprites come from the adjacent OFF/ON pair that
		// GetGroupButtonLayoutIndex chooses for this group and category.
		GachaButton newButton = new GachaButton();

		int index = GetGroupButtonLayoutIndex(group, category);
		
		SpriteInit sp_init_btn_off = new SpriteInit(m_BtnSpriteInit[index]);
		SpriteInit sp_init_btn_on = new SpriteInit(m_BtnSpriteInit[index + 1]);

		newButton.m_ID = id;
		newButton.m_Group = group;
		newButton.m_Category = category;
		newButton.m_Price = price;
		newButton.m_PriceCategory = priceCategory;
		newButton.m_Description = description;
		newButton.m_IsGroup = isGroup;

		newButton.m_BasePos = pos;

		// pos.x and pos.y place the sprite, and pos.z becomes its drawing depth.
		sp_init_btn_off.m_Rect.x = pos.x;
		sp_init_btn_off.m_Rect.y = pos.y;
		sp_init_btn_off.m_Depth = pos.z;

		sp_init_btn_on.m_Rect.x = pos.x;
		sp_init_btn_on.m_Rect.y = pos.y;
		sp_init_btn_on.m_Depth = pos.z;

		newButton.m_Button = MonoSingleton<GameButtonMan>.instance.Create(sp_init_btn_off, sp_init_btn_on, m_Btn.transform);
		newButton.m_Button.SetLayer(layer);

		// For group buttons, the GROUP_DETAIL sprite templates' rectangle positions are used as
		// offsets from pos, not as absolute positions. For example, pos.x 100 with a template x of
		// 20 places the detail button at 120.
		if (isGroup == true)
		{
			int groupDetailIndex = (int)eLayoutButton.GROUP_DETAIL_OFF;
			
			SpriteInit sp_init_btn_off_detail = new SpriteInit(m_BtnSpriteInit[groupDetailIndex]);
			SpriteInit sp_init_btn_on_detail = new SpriteInit(m_BtnSpriteInit[groupDetailIndex + 1]);

			sp_init_btn_off_detail.m_Rect.x = pos.x + m_BtnSpriteInit[(int)eLayoutButton.GROUP_DETAIL_OFF].m_Rect.x;
			sp_init_btn_off_detail.m_Rect.y = pos.y + m_BtnSpriteInit[(int)eLayoutButton.GROUP_DETAIL_OFF].m_Rect.y;

			sp_init_btn_on_detail.m_Rect.x = pos.x + m_BtnSpriteInit[(int)eLayoutButton.GROUP_DETAIL_ON].m_Rect.x;
			sp_init_btn_on_detail.m_Rect.y = pos.y + m_BtnSpriteInit[(int)eLayoutButton.GROUP_DETAIL_ON].m_Rect.y;

			newButton.m_DetailButton = MonoSingleton<GameButtonMan>.instance.Create(sp_init_btn_off_detail, sp_init_btn_on_detail, m_Btn.transform);
			// Parenting the detail button to the main button makes it follow the main button when
			// it is moved or hidden.
			newButton.m_DetailButton.transform.parent = newButton.m_Button.transform;
			newButton.m_DetailButton.SetLayer(layer);
		}

		float titleOffsetX = 0.0f;
		SpriteInit sp_init_title = new SpriteInit(m_SpriteInit[(int)eLayout.GACHA_GROUP_NAME]);

		// Group titles sit at pos.x; category titles are shifted by PLATE_CATEGORY_TITLE_X and use
		// a different vertical offset.
		titleOffsetX = (isGroup == true) ? 0.0f : PLATE_CATEGORY_TITLE_X;
		sp_init_title.m_Rect.x = pos.x + titleOffsetX;
		sp_init_title.m_Rect.y = pos.y + ((isGroup == true) ? PLATE_GROUP_TITLE_Y : PLATE_CATEGORY_TITLE_Y);
		sp_init_title.m_Depth = sp_init_btn_on.m_Depth - 0.2f;	//! ボタン背景表示より手前

		newButton.m_Title = MonoSingleton<GameSpriteMan>.instance.Create(sp_init_title, GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
		newButton.m_Title.transform.parent = newButton.m_Button.transform;
		newButton.m_Title.SetLayer(layer);
		//! テクスチャ変更
		{
			string atlasName = "Ui/Textures/Gacha/gacha_03";
			string textureName = GetGroupTextureName(group);
			
			newButton.m_Title.ChangeSpriteTexture(atlasName, textureName, false);
		}

		// Group buttons keep the title sprite but do not draw it; SetVisibleGacharButton keeps it
		// hidden for groups.
		if (isGroup == true)
		{
			newButton.m_Title.SetRender(false);
		}

		SpriteInit sp_init_mark = new SpriteInit(m_SpriteInit[(int)eLayout.GACHA_CATEGORY_FREE]);

		sp_init_mark.m_Rect.x = pos.x + PLATE_CATEGORY_FREE_X;
		sp_init_mark.m_Rect.y = pos.y;
		sp_init_mark.m_Depth = sp_init_btn_on.m_Depth - 0.2f;	//! ボタン背景表示より手前

		newButton.m_Mark = MonoSingleton<GameSpriteMan>.instance.Create(sp_init_mark, GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
		// The mark is parented to the title, so it follows the title's offset as well as the
		// button.
		newButton.m_Mark.transform.parent = newButton.m_Title.transform;
		newButton.m_Mark.SetLayer(layer);

		if (isGroup == true)
		{
			newButton.m_Mark.SetRender(false);
		}

		// The mark starts hidden for every button, group or category; SetVisibleGacharButton
		// decides later whether to show it.
		newButton.m_Mark.SetRender(false);

		// priceCategory indexes m_NumberPriceSpriteLayout directly, so it must be a valid index
		// into that array.
		SpriteInit[] numberPriceSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberPriceSpriteLayout[priceCategory]);
		NumberBase.InitParam[] numberParam = new NumberBase.InitParam[]{
			new NumberBase.InitParam(
				0, 
				4,
				NumberBase.ePivot.RIGHT, 
				false, 
				false, 
				false, 
				22.0f,
				24.0f
			),
		};

		int numberPriceIndex = (int)eNumber.MONEY;
		newButton.m_Number = NumberBase.Initialize(m_SpriteInit[numberPriceIndex], m_Gui.transform, numberPriceSpriteInit, numberParam[(int)eNumber.MONEY]);
		newButton.m_Number.transform.parent = newButton.m_Title.transform;

		// The -titleOffsetX term cancels the title's horizontal shift, because the number is a
		// child of the title. The resulting X is measured from the button's own position: 160 for
		// categories, PLATE_GROUP_PRICE_X for groups.
		float numberPriceParamX = (isGroup == true) ? PLATE_GROUP_PRICE_X : 160;
		float numberPriceParamY = (isGroup == true) ? PLATE_GROUP_PRICE_Y : 1;

		Vector3 numberPos = MonoSingleton<GameScreenMan>.instance.GetDistance2D((titleOffsetX * -1.0f) + numberPriceParamX, numberPriceParamY, 0.0f);
		newButton.m_Number.transform.localPosition = numberPos;
		newButton.m_Number.SetLayer((int)layer);
		newButton.m_Number.transform.name = "NUMBER_PRICE";

		return newButton;
	}

	/// <summary>
	/// Restyles a button from its stored fields. The group branch needs m_DetailButton, which only
	/// exists for buttons created with isGroup true.
	/// </summary>
	private void SetVisibleGacharButton(GachaButton gachaButton)
	{
		if (gachaButton.m_IsGroup == true)
		{
			gachaButton.m_Button.SetVisible(true);
			gachaButton.m_DetailButton.SetVisible(true);
			gachaButton.m_Title.SetRender(false);
			gachaButton.m_Mark.SetRender(false);

			// Group buttons show the price only when it is at least 1. A price of 0 hides the
			// number but still updates its value.
			bool visibleNumber = (gachaButton.m_Price >= 1) ? true : false;
			gachaButton.m_Number.SetVisible(visibleNumber);
			gachaButton.m_Number.ChangeDisp(gachaButton.m_Price);
		}
		else
		{
			int gachaGroup = gachaButton.m_Group;
			// Categories are stored starting at 1 here, but GACHA_PARAM_TABLE starts at 0, so
			// category 1 reads column 0. The layout lookup below is still given the unadjusted
			// m_Category.
			int gachaCategory = (gachaButton.m_Category - 1);

			//! テクスチャ変更
			
			string atlasName = "Ui/Textures/Gacha/gacha_03";
			string textureName = GACHA_PARAM_TABLE[gachaGroup, gachaCategory].m_TextureFile;

			gachaButton.m_Title.ChangeSpriteTexture(atlasName, textureName, false);

			gachaButton.m_Button.SetVisible(true);
			gachaButton.m_Title.SetRender(true);

			int buttonGroupLayoutIndex = GetGroupButtonLayoutIndex(gachaGroup, gachaButton.m_Category);
			
			gachaButton.m_Button.GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[buttonGroupLayoutIndex]);
			gachaButton.m_Button.GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[buttonGroupLayoutIndex + 1]);

			if (gachaButton.m_Price > 0)
			{
				// A m_PriceCategory of 1 shows the gold coin mark; any other value shows the money
				// mark. The mark is placed at 154, left of the price number.
				int typeLayoutIndex = (gachaButton.m_PriceCategory == 1) ? (int)eLayout.GACHA_COIN_GOLD : (int)eLayout.GACHA_COIN_MONEY;

				gachaButton.m_Mark.SetRender(true);
				gachaButton.m_Number.SetVisible(true);
				gachaButton.m_Number.ChangeDisp(gachaButton.m_Price);
				gachaButton.m_Mark.ChangeSpriteTexture(m_SpriteInit[typeLayoutIndex]);
				
				Vector3 typePos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(154.0f, 0.0f, 0.0f);
				gachaButton.m_Mark.transform.localPosition = typePos;
			}
			else
			{
				// Free gachas show the free mark further right, at 192, and hide the price number.
				int freeLayoutIndex = (int)eLayout.GACHA_CATEGORY_FREE;

				gachaButton.m_Mark.SetRender(true);
				gachaButton.m_Number.SetVisible(false);
				gachaButton.m_Mark.ChangeSpriteTexture(m_SpriteInit[freeLayoutIndex]);
				Vector3 freeMarkPos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(192.0f, 0.0f, 0.0f);
				gachaButton.m_Mark.transform.localPosition = freeMarkPos;
			}
		}
	}

	/// <summary>
	/// グループ選択ガチャボタンを選択する.
	/// </summary>
	/// <param name="index"></param>
	private void SelectGroupButton(int index)
	{
		//! ボタン情報を保持しておく
		m_SelectGroupIndex = index;
		
		//! ガチャボタンの動作最終位置を取得
		Vector2 scrollButtonPos = m_GachaButtonGroup[index].GetCenterPos();

		//! 親ボタンのスプライトを位置を調整
		m_Sprite[(int)eLayout.SELECT_GACHA_GROUP].SetPosition(scrollButtonPos);
	}

	/// <summary>
	/// Always applies the highlight's visibility, but moves it only when index lies in 0 to
	/// m_GroupNum - 1. For example, index -1 hides or shows the highlight where it already is.
	/// </summary>
	private void OnGroupButton(bool visible, int index)
	{
		m_Sprite[(int)eLayout.ON_GACHA_GROUP].SetRender(visible);
		
		if (index < 0 || m_GroupNum <= index)
		{
			//! 処理しない
		}
		else
		{
			Vector2 scrollButtonPos = m_GachaButtonGroup[index].GetCenterPos();
			m_Sprite[(int)eLayout.ON_GACHA_GROUP].SetPosition(scrollButtonPos);
		}
	}

	/// <summary>
	/// カテゴリ選択ガチャボタンを選択する.
	/// </summary>
	/// <param name="index"></param>
	private void SelectCategoryButton(int index)
	{
		//! ボタン情報を保持しておく
		m_SelectCategoryIndex = index;

		//! ガチャボタンの動作最終位置を取得
		Vector2 scrollButtonPos = m_GachaButtonCategory[index].GetCenterPos();

		//! 親ボタンのスプライトを位置を調整
		m_Sprite[(int)eLayout.SELECT_GACHA_CATEGORY].SetPosition(scrollButtonPos);
	}

	/// <summary>
	/// Same pattern as OnGroupButton, but the range check uses m_GroupButtonMax rather than a
	/// category count.
	/// </summary>
	private void OnCategoryButton(bool visible, int index)
	{
		m_Sprite[(int)eLayout.ON_GACHA_CATEGORY].SetRender(visible);

		if (index < 0 || m_GroupButtonMax <= index)
		{
			//! 処理しない
		}
		else
		{
			Vector2 scrollButtonPos = m_GachaButtonCategory[index].GetCenterPos();
			m_Sprite[(int)eLayout.ON_GACHA_CATEGORY].SetPosition(scrollButtonPos);
		}
	}

	/// <summary>
	/// The default check is MONEY only, so unless a caller passes TICKET or MONEY_AND_TICKET, a
	/// held ticket is never offered.
	/// </summary>
	private void SetPlayGacha( int check = (int)eCheckPlayGacha.MONEY )
	{
		// While the tutorial change condition is YES, availability and price checks are skipped
		// and the fixed ticket ID goes straight to ticket confirmation.
		if(m_TutorialPhaseChangeCond == eTutorialChangeCond.YES)
		{
			m_TicketID = 89;
			ChangePhase(ePhase.CONFIRM_TICKET);
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
			return;
		}

		// CheckPlayGacha also fills m_WarningMessage, which stays set for the MESSAGE phase when
		// play is refused.
		bool possPlay = CheckPlayGacha();

		if (possPlay == true)
		{
			int groupIndex = m_GachaButtonGroup[m_SelectGroupIndex].m_Group;
			MenuServerDataMan.GachaParam param = MenuServerDataMan.GetComponent().GetGachaDataForIndex( groupIndex, m_SelectCategoryIndex );

			m_PlayGachaCheck = (eCheckPlayGacha)check;

			// The ticket path runs before the currency path. It applies only when the TICKET bit
			// is set, the gacha has a positive ticket ID, and at least one ticket is held.
			if ((check & (int)eCheckPlayGacha.TICKET) != 0 && 0 < param.m_TicketID)
			{
				ConsumeItemData ticketData = MonoSingleton<ConsumeItemInfo>.instance.GetData(param.m_TicketID);

				if (ticketData.HaveNum >= 1)
				{
					m_TicketID = param.m_TicketID;
					ChangePhase(ePhase.CONFIRM_TICKET);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					return;
				}
			}

			if ((check & (int)eCheckPlayGacha.MONEY) != 0)
			{
				// The holding checked against the price depends on m_PriceCategory: 1 means
				// m_Gold, anything else means m_Money. For example, a price of 300 with 500 gold
				// and category 1 leads to CONFIRM_PLAY.
				int haveMoney = (param.m_PriceCategory == 1) ? m_Gold : m_Money;

				if (param.m_Price <= haveMoney)
				{
					// Resetting m_TicketID to 0 marks this play as paid with currency rather than
					// a ticket.
					m_TicketID = 0;

					m_PlayGachaID = param.m_ID;
					m_PlayGachaPrice = param.m_Price;

					ChangePhase(ePhase.CONFIRM_PLAY);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					return;
				}
			}

			// This point is reached when the gacha is playable but no allowed payment covers it:
			// no usable ticket and not enough currency. The purchase question is shown with the
			// refusal sound.
			Debug.Log("Failed gacha effect : group[" + groupIndex + "] group idx[" + m_SelectGroupIndex + "] category idx[" + m_SelectCategoryIndex + "] gacha[" + param.m_ID + "] gold[" + m_Gold + "] money[" + m_Money + "] price[" + param.m_Price + "] price cate[" + param.m_PriceCategory + "]");

			ChangePhase(ePhase.QUESTION_PURCHASE);
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
		}
		else
		{
			// Refused plays clear the payment mode and go to the message dialog.
			m_PlayGachaCheck = eCheckPlayGacha.NULL;

			ChangePhase(ePhase.MESSAGE);
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
		}
	}

	/// <summary>
	/// Checks the currently selected group and category.
	/// </summary>
	private bool CheckPlayGacha()
	{
		return CheckPlayGacha(m_SelectGroupIndex, m_SelectCategoryIndex);
	}

	/// <summary>
	/// Resets m_WarningMessage first. The text can be non-empty even when the result is true, for
	/// the case where only technique use counts can still increase.
	/// </summary>
	private bool CheckPlayGacha(int groupIndex, int categoryIndex)
	{
		bool possPlay = true;
		
		int groupId = m_GachaButtonGroup[groupIndex].m_Group;
		MenuServerDataMan.GachaParam param = MenuServerDataMan.GetComponent().GetGachaDataForIndex( groupId, categoryIndex );

		m_WarningMessage = string.Empty;

		// A gacha whose ID is 1 is refused when its m_Lot flag is false.
		if (param.m_ID == 1 && !param.m_Lot)
		{
			m_WarningMessage = "本日の分は終了しました";
			possPlay = false;
		}
		else
		{
			// If every item is already owned, play is allowed only when the gacha contains TECHNIC
			// items and they are not all maxed by the second IsAllGetGachaItem check. Otherwise
			// play is refused.
			bool allGet = MenuServerDataMan.GetComponent().IsAllGetGachaItem(param.m_ID, 0);

			if (allGet == true)
			{
				bool visibleTechnic = MenuServerDataMan.GetComponent().IsContainGachaItem(param.m_ID, MenuServerDataMan.eItemKind.TECHNIC);

				if (visibleTechnic == true)
				{
					bool allGetTechnic = MenuServerDataMan.GetComponent().IsAllGetGachaItem(param.m_ID, 1);

					if (allGetTechnic == true)
					{
						m_WarningMessage = "獲得できる全ての技の\n使用回数が最大です";
						possPlay = false;
					}
					else
					{
						m_WarningMessage = "全てのアイテムを獲得済みです。\n技の使用回数アップが行われます";
					}
				}
				else
				{
					m_WarningMessage = "全てのアイテムを獲得済みです";
					possPlay = false;
				}
			}
		}
		return possPlay;
	}

	/// <summary>
	/// Stops both characters, then plays the standing loop (player as ATTACK, enemy as DEFENSE) and
	/// resets both to the local origin with no rotation.
	/// </summary>
	private void PlayCommonAnimation()
	{
		m_PlayerController[(int)eChara.PLAYER].AnimationStop();
		m_PlayerController[(int)eChara.ENEMY].AnimationStop();

		m_PlayerController[(int)eChara.PLAYER].CommonPlay( BattleConst.eCommonAnim.STAND_LOOP, BattleConst.eAction.ATTACK );
		m_PlayerController[(int)eChara.ENEMY].CommonPlay( BattleConst.eCommonAnim.STAND_LOOP, BattleConst.eAction.DEFENSE );

		m_PlayerWrestler[(int)eChara.PLAYER].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_PlayerWrestler[(int)eChara.PLAYER].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

		m_PlayerWrestler[(int)eChara.ENEMY].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_PlayerWrestler[(int)eChara.ENEMY].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
	}

	/// <summary>
	/// ガチャアニメーションを再生する
	/// </summary>
	private void PlayGachaAnimation()
	{
		//! 全キャラ停止
		for (int j = 0; j < (int)eChara.MAX; ++j)
		{
			m_PlayerController[j].AnimationStop();
		}

		for (int j = 0; j < (int)eChara.MAX; ++j)
		{
			m_PlayerWrestler[j].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			m_PlayerWrestler[j].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		}

		int groupId = 0;
		int categoryIndex = 0;
		// While a ready tutorial is unfinished, group 8 and category 0 are used regardless of the
		// current selection.
		if(m_TutorialMan != null
		&& m_TutorialMan.IsReady()
		&& !m_TutorialMan.IsFinish())
		{
			//! チュートリアルの場合、固定のグループで実行する
			groupId = 8;
			categoryIndex = 0;
		}
		else
		{
			groupId = m_GachaButtonGroup[m_SelectGroupIndex].m_Group;
			categoryIndex = m_SelectCategoryIndex;
		}

		// gachaIndex picks the row in both tables below, which have 16 rows each, so it must be
		// between 0 and 15.
		int gachaIndex = GACHA_PARAM_TABLE[groupId, categoryIndex].m_Index;

		//! 利用アニメーションキャラ設定
		bool[,] active_chara = new bool[,]
		{
			{ true , true },//! GACHA_DAILY
			{ true , true },//! GACHA_SKILL_LV1
			{ true , true },//! GACHA_SKILL_LV2
			{ true , true },//! GACHA_SKILL_LV3
			{ true , true },//! GACHA_SKILL_LV4
			{ true , true },//! GACHA_SKILL_LV5
			{ true , true },//! GACHA_COSTUME_ORIGINAL
			{ true , true },//! GACHA_COSTUME_DORRATEC_GOODS
			{ true , true },//! GACHA_COSTUME_DORRATEC_PLAYER
			{ true , false },//! GACHA_VOICE
			{ true , false },//! GACHA_PERFORMANCE
			{ true , true },//! GACHA_EVENT
			{ true , true },//! GACHA_CONTINUE_1
			{ true , true },//! GACHA_CONTINUE_10
			{ true , true },//! GACHA_SKILL_1
			{ true , true },//! GACHA_SKILL_10
		};

		// The VOICE and PERFORMANCE rows disable the enemy character, so only the player animates
		// for those gachas.
		for (int j = 0; j < (int)eChara.MAX; ++j)
		{
			m_PlayerWrestler[j].SetActive(active_chara[(int)(gachaIndex), j]);
		}

		BattleConst.eGachaAnim[] animIndexList = new BattleConst.eGachaAnim[]
		{
			BattleConst.eGachaAnim.GACHA_DAILY,
			BattleConst.eGachaAnim.GACHA_SKILL_LV1,
			BattleConst.eGachaAnim.GACHA_SKILL_LV2,
			BattleConst.eGachaAnim.GACHA_SKILL_LV3,
			BattleConst.eGachaAnim.GACHA_SKILL_LV4,
			BattleConst.eGachaAnim.GACHA_SKILL_LV5,
			BattleConst.eGachaAnim.GACHA_COSTUME_ORIGINAL,
			BattleConst.eGachaAnim.GACHA_COSTUME_DORRATEC_GOODS,
			BattleConst.eGachaAnim.GACHA_COSTUME_DORRATEC_PLAYER,
			BattleConst.eGachaAnim.GACHA_VOICE,
			BattleConst.eGachaAnim.GACHA_PERFORMANCE,
			BattleConst.eGachaAnim.GACHA_EVENT,
			BattleConst.eGachaAnim.GACHA_CONTINUE_1,
			BattleConst.eGachaAnim.GACHA_CONTINUE_10,
			BattleConst.eGachaAnim.GACHA_SKILL_1,
			BattleConst.eGachaAnim.GACHA_SKILL_10,
		};

		for (int j = 0; j < (int)eChara.MAX; ++j)
		{
			if (active_chara[(int)(gachaIndex), j] == true)
			{
				m_PlayerController[j].GachaPlay( animIndexList[gachaIndex] );
			}
		}

		// Removes the previously added gacha camera clip, so repeated plays do not keep adding
		// clips to m_CameraAnimation.
		if(m_CameraAnimeNameGacha != string.Empty)
		{
			m_CameraAnimation.RemoveClip(m_CameraAnimeNameGacha);
			m_CameraAnimeNameGacha = string.Empty;
		}

		int categoryIdx = gachaIndex;

		// The clip is loaded under the name built with the last flag true, registered under the
		// name built with it false, and that registered name is stored for removal on the next
		// call.
		string originalCameraAnimName = BattleConst.GetCameraAnimName(categoryIdx, BattleConst.eAction.NULL, BattleConst.eAnimationType.GACHA, false, true);
		AnimationClip originalCameraAnimeClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(originalCameraAnimName);

		string originalCameraAnimClipName = BattleConst.GetCameraAnimName(categoryIdx, BattleConst.eAction.NULL, BattleConst.eAnimationType.GACHA, false, false);
		m_CameraAnimation.AddClip(originalCameraAnimeClip, originalCameraAnimClipName);
		m_CameraAnimeNameGacha = originalCameraAnimClipName;
	}
}
