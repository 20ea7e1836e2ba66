using UnityEngine;

public partial class Gacha : MonoBehaviour
{
	 /// <summary>
	 /// Window IDs for the scene; MAX equals the count of real entries (1 here), and NULL is -1 so
	 /// it never collides with a valid ID.
	 /// </summary>
	 enum eWindow
	{
		SELECT_GACHA_TICKET = 0,

		MAX,
		NULL = -1
	};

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
		NULL = -1
	};

	enum eSpriteBG
	{
		/// <summary>
		/// Background and lighting layers; numbering is implicit from 0 as in eSprite, so keep new
		/// layers above MAX.
		/// </summary>
		BG,				//背景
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
	};

	enum eTutorialChangeCond
	{
		PLAY_GACHA_SKILL,
/// <summary>
/// Only one tutorial condition exists, so MAX is 1 and NULL (-1) means no condition.
/// </summary>
MAX, NULL = -1
	};
}
