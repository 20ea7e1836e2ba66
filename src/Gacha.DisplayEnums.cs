/*
 * Defines the integer index sets the Gacha scene uses for its sprites, background layers, texts,
 * windows, swipe areas and icons. The base enums number from 0 in declaration order, end in MAX,
 * which holds the count, and usually have NULL = -1. The alias names after MAX reuse earlier
 * values, so they never change any count. The remaining enums take their values from casts of
 * other enums, so reordering a source enum also moves every alias built from it.
 */
using UnityEngine;

public partial class Gacha : MonoBehaviour
{
	 /// <summary>
	 /// Window IDs for the scene; MAX equals the count of real entries (1 here), and NULL is -1 so
	 /// it never collides with a valid ID.
	 /// </summary>
	 enum eWindow
	{
		/// <summary>
		/// The only window; eWindowIndex.LIST points here, and MAX, and so eWindowIndex.NUM, is 1.
		/// </summary>
		SELECT_GACHA_TICKET = 0,

		MAX,
		NULL = -1
	};

	/// <summary>
	/// Numbering starts at OVER_BLACK = 0. Worked values: LOGO_COSTUME_GET_FLASH is 48, GATE_02 is
	/// 56, and MAX is 57.
	/// </summary>
	enum eSprite
	{
		/// <summary>
		/// Values come from declaration order starting at 0, so inserting or moving an entry
		/// renumbers every entry after it.
		/// </summary>
		OVER_BLACK,				//オーバーレイ（黒）
		OVER_BLACK_WINDOW_2,	//オーバーレイ（黒）ウインドウ外
		SELECT_GACHA_GROUP,		//ガチャグループ選択
		ON_GACHA_GROUP,			//ガチャグループ選択時透過画像
		WINDOW_CATEGORY_01,		//ガチャカテゴリ背景0
		WINDOW_CATEGORY_02,		//ガチャカテゴリ背景1
		WINDOW_CATEGORY_03,		//ガチャカテゴリ背景2
		PLATE_TITLE_CATEGORY,	//ガチャカテゴリタイトルプレート
		SELECT_GACHA_CATEGORY,	//ガチャCAT選択
		ON_GACHA_CATEGORY,		//ガチャ中CAT選択
		WINDOW_TICKET_01,		//ガチャチケ背景0
		WINDOW_TICKET_02,		//ガチャチケ背景1
		WINDOW_TICKET_03,		//ガチャチケ背景2
		PLATE_TITLE_TICKET,		//ガチャチケタイトルプレート
		BASE_SCROLL_BAR_TICKET_WINDOW,//ガチャスクロールバー台
		WINDOW_QUESTION_PURCHASE_01,	//ガチャ購入確認背景0
		WINDOW_QUESTION_PURCHASE_02,	//ガチャ購入確認背景1
		WINDOW_QUESTION_PURCHASE_03,	//ガチャ購入確認背景2
		PLATE_TITLE_PURCHASE_QUESTION,	//ガチャ購入確認タイトルプレート
		ICON_QUESTION_TICKET_ITEM,	//ガチャアイテムアイコン
		BG_GET_EFFECT_01,		//ガチャ背景エフェクト01
		BG_GET_EFFECT_02,		//ガチャ背景エフェクト02
		BG_GET_EFFECT_03,		//ガチャ背景エフェクト03
		FADE_WHITE,				//フェード（白）
		FADE_BLACK,				//フェード（黒）
		FLASH_01,				//カード出現時の光
		FLASH_02,				//カード拡大時の光
		WINDOW_GET_ITEM,		//アイテム取得背景（枠）
		ICON_GET_ITEM,			//アイテム取得アイコン
		LOGO_SKILL,				//ガチャ報酬スキル背景
		LOGO_SKILL_FLASH,		//ガチャ報酬スキル背景フラッシュ
		LOGO_SKILL_GET,			//ロゴ「スキル取得」報酬結果時
		LOGO_SKILL_GET_FLASH,	//ロゴ「スキル取得」報酬結果時フラッシュ
		LOGO_PERFORMANCE,		//ガチャ報酬演出合成背景
		LOGO_PERFORMANCE_FLASH,	//ガチャ報酬演出合成背景フラッシュ
		LOGO_PERFORMANCE_GET,	//ロゴ「演出取得」報酬結果時
		LOGO_PERFORMANCE_GET_FLASH,//ロゴ「演出取得」報酬結果時フラッシュ
		LOGO_VOICE,				//ガチャ報酬ボイス背景
		LOGO_VOICE_FLASH,		//ガチャ報酬ボイス背景フラッシュ
		LOGO_VOICE_GET,			//ロゴ「ボイス取得」報酬結果時
		LOGO_VOICE_GET_FLASH,	//ロゴ「ボイス取得」報酬結果時フラッシュ
		LOGO_ITEM,				//ガチャ報酬アイテム背景
		LOGO_ITEM_FLASH,		//ガチャ報酬アイテム背景フラッシュ
		LOGO_ITEM_GET,			//ロゴ「アイテム取得」報酬結果時
		LOGO_ITEM_GET_FLASH,	//ロゴ「アイテム取得」報酬結果時フラッシュ
		LOGO_COSTUME,			//ガチャ報酬コスチューム背景
		LOGO_COSTUME_FLASH,		//ガチャ報酬コスチューム背景フラッシュ
		LOGO_COSTUME_GET,		//ロゴ「コスチューム取得」報酬結果時
		LOGO_COSTUME_GET_FLASH,	//ロゴ「コスチューム取得」報酬結果時フラッシュ
		
		WINDOW_QUESTION_RETRY_01,//リトライ確認背景0
		WINDOW_QUESTION_RETRY_02,//リトライ確認背景1
		WINDOW_QUESTION_RETRY_03,//リトライ確認背景2

		WINDOW_MESSAGE_01,		//メッセージ背景0
		WINDOW_MESSAGE_02,		//メッセージ背景1
		WINDOW_MESSAGE_03,		//メッセージ背景2

		GATE_01,				//扉01
		GATE_02,				//扉02

		/// <summary>
		/// MAX takes the next value after the last entry, so it always equals the number of
		/// sprites; add new sprites above it, never below.
		/// </summary>
		MAX,
		/// <summary>
		/// NULL is fixed at -1 so adding or reordering entries never changes it, while every other
		/// value shifts with its position.
		/// </summary>
		NULL = -1,

		//! 他のピースが使う別名(値は上の並び：m_SpriteはGATE_02まで生成される)
		WINDOW_OTHER = OVER_BLACK,					//! 詳細ページ(WebView)表示中の背景
		/// <summary>
		/// Each alias is an extra name for an existing value, so it adds nothing to MAX and points
		/// at the same sprite as its source.
		/// </summary>
		WINDOW_BOUNS = OVER_BLACK_WINDOW_2,			//! ボーナス詳細ページ表示中の背景
		TOP_LINE = SELECT_GACHA_GROUP,				//! グループ選択の表示範囲
		BOTTOM_LINE = ON_GACHA_GROUP,
		WINDOW = WINDOW_QUESTION_PURCHASE_02,		//! 購入確認ウィンドウ(開閉アニメ)
		WINDOW_SPRITE = PLATE_TITLE_PURCHASE_QUESTION,	//! 購入確認のガチャ名プレート
		TICKET_TEXTURE = ICON_QUESTION_TICKET_ITEM,	//! チケットアイコン
		/// <summary>
		/// TICKET_BUTTON and TICKET_TEXTURE have the same value, so a switch on eSprite cannot have
		/// both as case labels.
		/// </summary>
		TICKET_BUTTON = ICON_QUESTION_TICKET_ITEM,
		/// <summary>
		/// GET_BACK through GET_ITEM_IMAGE covers nine consecutive values, from BG_GET_EFFECT_01 to
		/// ICON_GET_ITEM.
		/// </summary>
		GET_BACK = BG_GET_EFFECT_01,				//! 獲得表示の先頭
		SKIP_ITEM = WINDOW_GET_ITEM,				//! 一覧表示では最終フレームで止める
		WRITE_APPLAUSE_TICKET = ICON_GET_ITEM,		//! これのアニメ終了でタップ受付
		/// <summary>
		/// Has the same value as WRITE_APPLAUSE_TICKET, so both names refer to the same sprite.
		/// </summary>
		GET_ITEM_IMAGE = ICON_GET_ITEM,				//! 獲得表示の末尾(獲得アイテム画像)
		SKILL_BACK_ITEM = LOGO_SKILL,
		SKILL_NEW_ITEM = LOGO_SKILL_GET_FLASH,
		PERFORMANCE_BACK_ITEM = LOGO_PERFORMANCE,
		PERFORMANCE_ITEM_DARK = LOGO_PERFORMANCE_GET_FLASH,
		VOICE_BACK_ITEM = LOGO_VOICE,
		VOICE_ITEM_DARK = LOGO_VOICE_GET_FLASH,
		GET_BACK_ITEM = LOGO_ITEM,
		GET_NEW_ITEM = LOGO_ITEM_GET_FLASH,
		EDIT_BACK_ITEM = LOGO_COSTUME,
		/// <summary>
		/// Each reward type pairs its background logo with the flash of its result logo, three
		/// entries further on; for costumes that is 45 and 48.
		/// </summary>
		EDIT_NEW_ITEM = LOGO_COSTUME_GET_FLASH,
		WINDOW_RETRY = WINDOW_QUESTION_RETRY_02,	//! リトライ確認ウィンドウ(開閉アニメ)
		WINDOW_REPLAY = WINDOW_MESSAGE_02,			//! メッセージダイアログ(開閉アニメ)
		GATE_LEFT = GATE_01,
		/// <summary>
		/// Shares GATE_02's value, 56, the last real sprite.
		/// </summary>
		EFFECT_STAR_50 = GATE_02,					//! 表示初期化はこれのアニメ終了を待つ
	};

	enum eSpriteBG
	{
		/// <summary>
		/// Background and lighting layers; numbering is implicit from 0 as in eSprite, so keep new
		/// layers above MAX.
		/// </summary>
		BG,				//背景
		/// <summary>
		/// BG is 0, so the UI layers take 1 to 4; counting on, the lights run from 11 to 38, the
		/// spotlights from 39 to 44, and MAX is 45.
		/// </summary>
		UI_BOTTOM,		//背景0
		UI_RIGHT,		//背景1
		UI_TOP_01,		//背景2
		UI_TOP_02,		//背景3
		
		SCREEN_A_01,	//スクリーンA01
		SCREEN_A_02,	//スクリーンA02
		SCREEN_A_03,	//スクリーンA03

		SCREEN_B_01,	//スクリーンB01
		SCREEN_B_02,	//スクリーンB02
		SCREEN_B_03,	//スクリーンB03

		LIGHT_A10,		//ライトA10
		LIGHT_A11,		//ライトA11
		LIGHT_A12,		//ライトA12
		LIGHT_A13,		//ライトA13

		LIGHT_B01,		//ライトB01
		LIGHT_B02,		//ライトB02
		LIGHT_B03,		//ライトB03
		LIGHT_B04,		//ライトB04
		LIGHT_B05,		//ライトB05
		LIGHT_B06,		//ライトB06
		LIGHT_B07,		//ライトB07
		LIGHT_B08,		//ライトB08
		LIGHT_B09,		//ライトB09
		LIGHT_B10,		//ライトB10
		LIGHT_B11,		//ライトB11
		LIGHT_B12,		//ライトB12
		LIGHT_B13,		//ライトB13

		LIGHT_C01,		//ライトC01
		LIGHT_C02,		//ライトC02

		LIGHT_D01,		//ライトD01
		LIGHT_D02,		//ライトD02
		LIGHT_D03,		//ライトD03
		LIGHT_D04,		//ライトD04
		LIGHT_D05,		//ライトD05

		LIGHT_E01,		//ライトE01
		LIGHT_E02,		//ライトE02
		LIGHT_E03,		//ライトE03
		LIGHT_E04,		//ライトE04

		SPOT_LIGHT_01,	//スポットライト01
		SPOT_LIGHT_02,	//スポットライト02
		SPOT_LIGHT_03,	//スポットライト03
		SPOT_LIGHT_04,	//スポットライト04
		SPOT_LIGHT_05,	//スポットライト05
		SPOT_LIGHT_06,	//スポットライト06

		MAX,
		NULL = -1
	};

	enum eSwipe
	{
		SCROLL_GACHA_WINDOW,//ガチャ説明スクロール

		MAX,
		NULL = -1
	};

	enum eText
	{
		WARNING_MESSAGE,

		CONFIRM_PLAY_TITLE,
		CONFIRM_PLAY_QUESTION,
		CONFIRM_PLAY_GOLD,
		CONFIRM_PLAY_WARNING,

		CONFIRM_BONUS_EXPLAIN_00,
		CONFIRM_BONUS_EXPLAIN_01,
		CONFIRM_BONUS_EXPLAIN_02,
		CONFIRM_BONUS_EXPLAIN_03,

		QUESTION_PURCHASE,

		CONFIRM_TICKET_TITLE,
		CONFIRM_TICKET_QUESTION,
		CONFIRM_TICKET_HAVE_NUM,
		CONFIRM_TICKET_WARNING,

		GET_ITEM,

		QUESTION_RETRY,
		QUESTION_RETRY_GOLD,

		MESSAGE,

		/// <summary>
		/// Unlike the other enums, eText has no NULL entry, so there is no -1 "no text" value to
		/// use here.
		/// </summary>
		MAX,

		//! 他のピースが使う別名(m_Textは上の並びで生成される)
		NUM = MAX,
		WINDOW_TEXT = WARNING_MESSAGE,		//! 警告メッセージ(m_WindowMessage)
		/// <summary>
		/// MESSAGE_TEXT and WINDOW_TEXT share value 0, which is also WARNING_MESSAGE.
		/// </summary>
		MESSAGE_TEXT = WARNING_MESSAGE,
		NAME = CONFIRM_PLAY_TITLE,			//! ガチャ確認(m_WindowCommon)
		START = CONFIRM_PLAY_QUESTION,
		PRICE = CONFIRM_PLAY_GOLD,
		WARNING = CONFIRM_PLAY_WARNING,
		/// <summary>
		/// Shares value 1 with NAME, so text written under either name lands in the same slot.
		/// </summary>
		DETAIL_ATTENTION1 = CONFIRM_PLAY_TITLE,
		DETAIL_ATTENTION2 = CONFIRM_PLAY_QUESTION,
		QUANTITY = CONFIRM_PLAY_GOLD,
		ITEM_GACHA_DESCRIPTION = CONFIRM_PLAY_WARNING,
		BONUS_CAMPAING = CONFIRM_BONUS_EXPLAIN_00,	//! キャンペーン表示(4行)
		BONUS_START = CONFIRM_BONUS_EXPLAIN_01,
		BONUS_END = CONFIRM_BONUS_EXPLAIN_02,
		BONUS_TEXT = CONFIRM_BONUS_EXPLAIN_03,
		/// <summary>
		/// The four bonus lines, values 5 to 8, are reused as item-gacha lines, so the two views
		/// cannot show both sets at once.
		/// </summary>
		ITEM_GACHA_QUANTITY = CONFIRM_BONUS_EXPLAIN_00,
		ITEM_GACHA_ARTIST = CONFIRM_BONUS_EXPLAIN_01,
		ATTENTION1 = CONFIRM_BONUS_EXPLAIN_02,
		ATTENTION2 = CONFIRM_BONUS_EXPLAIN_03,
		BUY = QUESTION_PURCHASE,			//! 購入確認質問
		CHECK_DETAIL = QUESTION_PURCHASE,
		TOTAL_TICKET = CONFIRM_TICKET_TITLE,	//! チケット利用確認(m_WindowTicket)
		START_TICKET = CONFIRM_TICKET_QUESTION,
		PRICE_TICKET = CONFIRM_TICKET_HAVE_NUM,
		WARNING_TICKET = CONFIRM_TICKET_WARNING,
		TICKET_DETAIL_NAME = CONFIRM_TICKET_TITLE,
		TICKET_DETAIL_EXPLAIN_PART1 = CONFIRM_TICKET_QUESTION,
		TICKET_DETAIL_EXPLAIN_PART2 = CONFIRM_TICKET_HAVE_NUM,
		TICKET_DETAIL_EXPLAIN_PART3 = CONFIRM_TICKET_WARNING,
		TOUCH = GET_ITEM,					//! 獲得アイテム説明(アニメ後に表示)
		GET_ITEM_NAME = QUESTION_RETRY,		//! リトライ確認
		ITEM_GET_NUM = QUESTION_RETRY_GOLD,
		/// <summary>
		/// Counting from WARNING_MESSAGE = 0, MESSAGE is 17 and MAX, and with it NUM, is 18.
		/// </summary>
		NOTICE_DETAIL = MESSAGE,			//! メッセージダイアログ
	};

	enum eTutorialChangeCond
	{
		PLAY_GACHA_SKILL,
/// <summary>
/// Only one tutorial condition exists, so MAX is 1 and NULL (-1) means no condition.
/// </summary>
MAX, NULL = -1,
		//! チュートリアルの強制ガチャ中(SetPlayGachaはチケット確認へ、チケット確認後は固定ガチャ)
		YES = PLAY_GACHA_SKILL,
		/// <summary>
		/// YES and BOX both equal PLAY_GACHA_SKILL, which is 0.
		/// </summary>
		BOX = PLAY_GACHA_SKILL,
	};

	//! レイアウト(m_SpriteLayout)の番号：eLayoutの並びを別名で引く
	enum eTex
	{
		/// <summary>
		/// Every eTex value is an int cast of eLayout, so it follows eLayout's numbering rather
		/// than eSprite's, even where the names match.
		/// </summary>
		BLACK = (int)eLayout.OVER_BLACK,
		MESSAGE_CLOSE = (int)eLayout.OVER_BLACK_WINDOW_2,
		WINDOW_1_UI = (int)eLayout.WINDOW_CATEGORY_01,		//! カテゴリ選択ウィンドウ(親)
		GACHA_1_FRAME = (int)eLayout.WINDOW_CATEGORY_02,
		GACHA_1_FRAME_HEAD = (int)eLayout.WINDOW_CATEGORY_03,
		GACHA_ONCE_BG = (int)eLayout.PLATE_TITLE_CATEGORY,
		SCROLL_BUTTON_SIZE_WINDOW2 = (int)eLayout.SELECT_GACHA_CATEGORY,
		SCROLL_BUTTON_GROOVE_OUTSIDE = (int)eLayout.ON_GACHA_CATEGORY,
		WINDOW_2_UI = (int)eLayout.WINDOW_TICKET_01,			//! チケット選択ウィンドウ(親)
		SCAN_LINE = (int)eLayout.WINDOW_TICKET_02,
		WINDOW_2_KEIGEN2 = (int)eLayout.WINDOW_TICKET_03,
		WINDOW_2_KEIGEN = (int)eLayout.PLATE_TITLE_TICKET,
		WINDOW_2_UI02 = (int)eLayout.BASE_SCROLL_BAR_TICKET_WINDOW,
		CHECK_QUESTION = (int)eLayout.WINDOW_QUESTION_PURCHASE_01,	//! 購入確認質問(親)
		CHECK_FRAME = (int)eLayout.WINDOW_QUESTION_PURCHASE_02,
		CHECK_BALLOON = (int)eLayout.WINDOW_QUESTION_PURCHASE_03,
		CHECK_BUTTON_SEPARATE = (int)eLayout.PLATE_TITLE_PURCHASE_QUESTION,
		TICKET_DETAIL = (int)eLayout.ICON_QUESTION_TICKET_ITEM,
		RAY = (int)eLayout.FLASH_01,							//! 加算合成するもの
		BALL_OVERLAY1 = (int)eLayout.FLASH_02,
		ITEM_QUEST_1 = (int)eLayout.ICON_GET_ITEM,			//! 一覧表示アイコンの元
		STAR_3_OVERLAY1 = (int)eLayout.LOGO_SKILL_FLASH,
		STAR_3_OVERLAY2 = (int)eLayout.LOGO_SKILL_GET_FLASH,
		STAR_3_OVERLAY3 = (int)eLayout.LOGO_PERFORMANCE_FLASH,
		STAR_3_OVERLAY4 = (int)eLayout.LOGO_PERFORMANCE_GET_FLASH,
		STAR_3_OVERLAY5 = (int)eLayout.LOGO_VOICE_FLASH,
		STAR_3_OVERLAY6 = (int)eLayout.LOGO_VOICE_GET_FLASH,
		STAR_3_OVERLAY7 = (int)eLayout.LOGO_ITEM_FLASH,
		STAR_3_OVERLAY8 = (int)eLayout.LOGO_ITEM_GET_FLASH,
		REGISTANCE_TICKET_DETAIL_SUB_SMASHING_DAMAGE_SPECIAL = (int)eLayout.LOGO_COSTUME_FLASH,
		REGISTANCE_TICKET_DETAIL_SUB_REFLECTING_SHIELD = (int)eLayout.LOGO_COSTUME_GET_FLASH,
		RESULT = (int)eLayout.WINDOW_QUESTION_RETRY_01,		//! リトライ確認(親)
		RESULT_CALL_TEXT = (int)eLayout.WINDOW_QUESTION_RETRY_02,
		RESULT_PRICING_BOARD = (int)eLayout.WINDOW_QUESTION_RETRY_03,
		NOTICE = (int)eLayout.WINDOW_MESSAGE_01,				//! メッセージダイアログ(親)
		NOTICE_FRAME = (int)eLayout.WINDOW_MESSAGE_02,
		NOTICE_BALLOON = (int)eLayout.WINDOW_MESSAGE_03,
		MESSAGE_BLACK = (int)eLayout.GATE_01,				//! ゲートは全画面、最前面
		MESSAGE_CLOSE2 = (int)eLayout.GATE_02,				//! 表示スプライトはここまで(eSprite.MAXと同数)
		NUMBER_BASE = (int)eLayout.NUMBER_MONEY,				//! 所持金表示の元(+eNumber)
		ANIMATION = (int)eLayout.ICON_GET_ITEM_NEW,			//! アイコンの元(+eIconIndex)
		TEST_04 = (int)eLayout.ITEM_WINDOW_SELECT_GACHA_TICKET,	//! チケット選択アイテム
		TOUCH_CURSOR = (int)eLayout.ON_ITEM_WINDOW_SELECT_GACHA_TICKET,
		SCROLLBUTTON_V = (int)eLayout.SCROLL_BAR_SELECT_GACHA_TICKET,

		NUM = (int)eLayout.MAX,
	};

	//! 背景レイアウト(m_SpriteBGLayout)の番号：eSpriteBGの並びを別名で引く
	enum eTexBG
	{
		/// <summary>
		/// Each eTexBG value is an int cast of the matching eSpriteBG entry, so moving a background
		/// layer moves its alias too.
		/// </summary>
		BG = (int)eSpriteBG.BG,
		RAY_L_OUT = (int)eSpriteBG.SCREEN_A_01,		//! スクリーンは全画面
		RAY_L_IN1 = (int)eSpriteBG.SCREEN_A_02,
		RAY_L_IN2 = (int)eSpriteBG.SCREEN_A_03,
		/// <summary>
		/// The B screens are mapped in reverse: RAY_R_IN3 is 8 and RAY_R_IN1 is 10.
		/// </summary>
		RAY_R_IN3 = (int)eSpriteBG.SCREEN_B_01,
		RAY_R_IN2 = (int)eSpriteBG.SCREEN_B_02,
		RAY_R_IN1 = (int)eSpriteBG.SCREEN_B_03,
		STAR_1U = (int)eSpriteBG.LIGHT_A10,			//! ライトは加算合成(STAR_1U～STAR_5L)
		/// <summary>
		/// LIGHT_1 to LIGHT_5 are 30 to 34, five values in a row.
		/// </summary>
		LIGHT_1 = (int)eSpriteBG.LIGHT_D01,			//! 初期角度を持つ5本(LIGHT_1～LIGHT_5)
		LIGHT_5 = (int)eSpriteBG.LIGHT_D05,
		/// <summary>
		/// STAR_1U at 11 through STAR_5L at 44 covers 34 consecutive layers.
		/// </summary>
		STAR_5L = (int)eSpriteBG.SPOT_LIGHT_06,

		NUM = (int)eSpriteBG.MAX,
	};

	//! ボタンレイアウト(m_BtnSpriteLayout)の番号
	enum eBtnTex
	{
		L_BUTTON1_00 = (int)eLayoutButton.GACHA_GROUP_OFF,		//! グループボタンの先頭位置
		R_BUTTON02_00 = (int)eLayoutButton.GACHA_CATEGORY_OFF,	//! カテゴリボタンの先頭位置
	};

	enum eConstant
	{
		ONE_TIME_MAX_NUM = ITEM_MAX,		//! 一度に獲得できるアイテムの最大(一覧表示の数)
		DEVICE_LANDSCAPE_WIDTH = 960,		//! 基準画面幅(960x640)
	};

	enum eIconIndex
	{
		ANIMATION = (int)eIcon.GET_ITEM_NEW,
		NUM = (int)eIcon.MAX,
	};

	enum eIconNewSIndex
	{
		NEW = 0,
	};

	enum eWindowIndex
	{
		LIST = (int)eWindow.SELECT_GACHA_TICKET,
		NUM = (int)eWindow.MAX,
	};

	enum eSwipeIndex
	{
		LIST = (int)eSwipe.SCROLL_GACHA_WINDOW,
		NUM = (int)eSwipe.MAX,
	};

	enum eScroll
	{
		/// <summary>
		/// Has the same name as eTex.WINDOW_1_UI, but this one is a separate index, 0, in the
		/// scroll list whose NUM is 1.
		/// </summary>
		WINDOW_1_UI = 0,		//! チケット選択ウィンドウのスクロール(m_Scroll, m_ItemWindow)
		NUM,
	};

	//! スプライトのアニメ番号(0:開く, 3:閉じる)
	enum eAnimNumber
	{
		MOVE = 0,
		/// <summary>
		/// Only 0 and 3 are named here; 1 and 2 have no names.
		/// </summary>
		RELEASE = 3,
	};

	//! ガチャボーナスの番号(GachaBonusDataForIndex)
	enum eCategory
	{
		CORE = 0,
	};

	enum PlayerIndex
	{
		PLAYER = (int)eChara.PLAYER,
		/// <summary>
		/// PARTNER takes its value from eChara.ENEMY, so the partner and the enemy use the same
		/// index.
		/// </summary>
		PARTNER = (int)eChara.ENEMY,
		NUM = (int)eChara.MAX,
	};
}
