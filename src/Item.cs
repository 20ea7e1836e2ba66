/*==========================================================================================*/
/*                                                                                          */
/*  アイテム画面                                                                            */
/*==========================================================================================*/

// 画面
#define RELEASE

/*==========================================================================================*/
/*                                                                                          */
/*  Include                                                                                 */
/*                                                                                          */
/*==========================================================================================*/
using UnityEngine;

/*==========================================================================================*/
/*                                                                                          */
/*  Class                                                                                   */
/*                                                                                          */
/*==========================================================================================*/
/// <summary>
/// アイテム画面クラス.
/// </summary>
public class Item : MonoBehaviour
{
    /*==========================================================================================*/
    /*                                                                                          */
    /*  Define                                                                                  */
    /*                                                                                          */
    /*==========================================================================================*/
    // データ
    private enum eLoadKind
    {
        /// <summary>
        /// The member order matches the request array in phaseCommunication one for one. MAX, which
        /// is 7, is the number of requests sent one after another at startup. A new kind needs its
        /// request added at the same position, or the counter and the requests fall out of step.
        /// </summary>
        PERFORMANCE = 0,        // 入場曲
        VOICE,                  // 声援
        HAVE_PERFORMANCE,       // 所持入場曲
        HAVE_VOICE,             // 所持声援
        SHOP_ITEM,              // ショップ商品
        GACHA,                  // ガチャ

        GACHA_ITEM,             // ガチャアイテム

        MAX,                    // 最大数

        NULL = -1               // NULL
    };

    // フェーズ
    private enum ePhase
    {
        /// <summary>
        /// Update calls one method per member of this enum. At startup the path is COMMUNICATION,
        /// LOAD_DATA, WAIT, INIT_DISP, FADE_IN, then MAIN or TUTORIAL. Later flows come back to
        /// MAIN. A scene change instead runs COMMUNICATION_UPDATE_USER_DATA, FADE_OUT and
        /// NEXT_LEVEL.
        /// </summary>
        COMMUNICATION = 0,              // 通信

        LOAD_DATA,                      // データロード

        INIT_DISP,                      // 描画系初期化

        MAIN,                           // メイン

        /// <summary>
        /// Entered from MAIN when an item cannot be used here. It opens a notice in the common
        /// window, waits for a touch to close it, and returns to MAIN once the window reports
        /// closed.
        /// </summary>
        DISP_MESSAGE_NOT_USE_ITEM,      // メッセージ表示-アイテム使用不可

        /// <summary>
        /// Each of these two phases hands off to its matching COMMUNICATION_USE_CONSUME_ITEM_
        /// phase. That phase comes back to the same phase with m_InitPhase cleared, so the window
        /// is opened again and shows the result.
        /// </summary>
        SKILL_COUNT_UP_ITEM,            // 強化カウントアイテム
        SKILL_DISCIPLINE_ITEM,          // 最大強化アイテム

        SELECT_RECHARGE,                // 体力回復選択

        /// <summary>
        /// A gacha ticket passes through ALL_MAX, then ALL_GET, then EFFECT_GACHA. Each confirm
        /// phase moves straight to the next one when its warning does not apply.
        /// </summary>
        CONFIRM_PLAY_GACHA_ALL_MAX,     // ガチャ確認-全入手済み最大
        CONFIRM_PLAY_GACHA_ALL_GET,     // ガチャ確認-全入手済み
        EFFECT_GACHA,                   // ガチャ

        /// <summary>
        /// These phases share one shape. They wait until IsContinueFlag is false, send a Request on
        /// the first frame and repeat it until it is accepted, poll IsComplete, clear the continue
        /// flag, then move on.
        /// </summary>
        COMMUNICATION_BUY_SHOP_ITEM,                // 通信-ショップ商品購入
        COMMUNICATION_USE_CONSUME_ITEM,             // 通信-消費アイテム使用
        COMMUNICATION_USE_CONSUME_ITEM_COUNT_UP,    // 通信-消費アイテム使用-技強化カウント
        COMMUNICATION_USE_CONSUME_ITEM_DISCIPLINE,  // 通信-消費アイテム使用-技修行
        COMMUNICATION_SELL_CONSUME_ITEM,            // 通信-消費アイテム売却
        COMMUNICATION_UPDATE_USER_DATA,             // 通信-ユーザデータ更新

        TUTORIAL,                       // チュートリアル

        /// <summary>
        /// FADE_IN, FADE_OUT and WAIT are transit phases that move to m_NextPhase. They must
        /// therefore be entered through the two-argument ChangePhase; otherwise they lead to NULL.
        /// </summary>
        FADE_IN,                        // フェードイン
        FADE_OUT,                       // フェードアウト

        WAIT,                           // 待機

        /// <summary>
        /// Tears the screen down, saves user data and loads the next Unity scene, chosen from
        /// m_NextScene and s_SourceScene.
        /// </summary>
        NEXT_LEVEL,                     // レベルの遷移

        MAX,                            // 最大数

        /// <summary>
        /// Awake keeps m_Phase at NULL until its last line. NULL has no case in Update, so nothing
        /// runs before ChangePhase sets COMMUNICATION.
        /// </summary>
        NULL = -1                       // NULL
    }

    // 遷移先シーン
    public enum eNextScene
    {
        /// <summary>
        /// Used for the destination stored in m_NextScene and also for s_SourceScene. When the
        /// destination is MAIN_MENU, s_SourceScene tells phaseNextLevel which screen to go back to.
        /// </summary>
        MAIN_MENU = 0,                  // メインメニュー
        MAIN_MENU_TAG,                  // メインメニュー-タッグ

        MAP,                            // マップ
        MAP_TAG,                        // マップ-タッグ

        ONLINE,                         // オンライン
        ONLINE_TAG,                     // オンライン-タッグ

        /// <summary>
        /// The regulation, raid, G1 and star entries return to their map scene only while
        /// RegulationBattleInfo holds battle data. With none, phaseNextLevel falls back to a main
        /// menu scene.
        /// </summary>
        REGULATION,                     // 選手権試合
        REGULATION_TAG,                 // 選手権試合-タッグ

        RAID,                           // レイドバトル
        RAID_TAG,                       // レイドバトル-タッグ

        G1,                             // G1

        STAR,                           // スター
        STAR_TAG,                       // スター-タッグ

        /// <summary>
        /// Leads to the Purchase scene, with Purchase.s_SourceScene set to ITEM before the load.
        /// </summary>
        PURCHASE,                       // 課金

        /// <summary>
        /// phaseNextLevel loads "MainMenu" for this value, the same as its default case.
        /// </summary>
        GACHA,                          // ガチャ

        ELLALIO_STAGE,                // ステージ

        MAX,                            // 最大数

        NULL = -1                       // NULL
    }

    // ネットワークタスク
    private enum eNetworkTask
    {
        /// <summary>
        /// Only phaseEffectGacha uses this enum. REQUEST sends the gacha request, COMMUNICATION
        /// waits for the answer and stores the first result, and FINISH lets the effect leave the
        /// gate. WAIT does nothing, and GATE_END sets the task back to NULL.
        /// </summary>
        WAIT = 0,       // 待機
        REQUEST,        // リクエスト
        COMMUNICATION,  // 通信
        FINISH,         // 完了

        MAX,            // 最大数

        NULL = -1       // NULL
    }

    // エフェクトタスク
    private enum eEffectTask
    {
        /// <summary>
        /// phaseEffectGacha runs these steps in order: GATE_START, GET_ITEM, the optional skill
        /// messages, GET_ITEM_RESULT for draws of two or more items, and GATE_END. ChangeEffectTask
        /// switches steps and restarts the effect timer.
        /// </summary>
        GATE_START = 0,             // ゲート出現
        GET_ITEM,                   // アイテム取得
        /// <summary>
        /// Both message steps open from a tap in GET_ITEM on a skill result. When they close they
        /// choose the next item, the result list or GATE_END.
        /// </summary>
        MESSAGE_SKILL_ADD_COUNT,    // メッセージ-技強化カウント
        MESSAGE_SKILL_DISCIPLINE,   // メッセージ-技修行
        GET_ITEM_RESULT,            // アイテム取得結果
        GATE_END,                   // ゲート収納

        MAX,                        // 最大数

        NULL = -1                   // NULL
    }

    // スプライト
    private enum eSprite
    {
        /// <summary>
        /// Values match eLayout one for one through GATE_02, because phaseLoadData builds sprite i
        /// from layout entry i. Many loops walk inclusive ranges of this enum, so members must stay
        /// contiguous and in this order.
        /// </summary>
        PLATE_ITEM = 0,                              // プレート-アイテム
        PLATE_TITLE_ITEM,                            // プレートタイトル-アイテム

        WINDOW_QUESTION_PLAY_GACHA_01,          // ウインドウ-ガチャ実施確認01
        WINDOW_QUESTION_PLAY_GACHA_02,          // ウインドウ-ガチャ実施確認02
        WINDOW_QUESTION_PLAY_GACHA_03,          // ウインドウ-ガチャ実施確認03

        /// <summary>
        /// SetDrawGetItemBG shows and restarts the range BG_GET_EFFECT_01 through FLASH_02 when the
        /// gate opens.
        /// </summary>
        BG_GET_EFFECT_01,                       // 背景-取得演出01
        BG_GET_EFFECT_02,                       // 背景-取得演出02
        BG_GET_EFFECT_03,                       // 背景-取得演出03

        FLASH_01,                               // フラッシュ01
        FLASH_02,                               // フラッシュ02

        /// <summary>
        /// SetDrawGetItem enables these two with the rest of its range and then turns them off only
        /// when showing the first drawn item. For later items they stay enabled.
        /// </summary>
        FADE_WHITE,                             // フェード用-白
        FADE_BLACK,                             // フェード用-黒

        /// <summary>
        /// WINDOW_GET_ITEM is the parent of the GET_ITEM text. The end of its animation 0 decides
        /// when that text appears and when taps are read.
        /// </summary>
        WINDOW_GET_ITEM,                        // ウインドウ-獲得アイテム
        ICON_GET_ITEM,                          // アイコン-獲得アイテム

        /// <summary>
        /// Each item kind has a group of four logo sprites. SetDrawGetItem shows one group by its
        /// first and last member, and ClearDrawGetItemReplay hides LOGO_SKILL through
        /// LOGO_COSTUME_GET_FLASH in one loop.
        /// </summary>
        LOGO_SKILL,             // ロゴ-技
        LOGO_SKILL_FLASH,       // ロゴフラッシュ-技
        LOGO_SKILL_GET,         // ロゴ獲得-技
        LOGO_SKILL_GET_FLASH,   // ロゴ獲得フラッシュ-技

        LOGO_PERFORMANCE,       // ロゴ-入場曲
        LOGO_PERFORMANCE_FLASH, // ロゴフラッシュ-入場曲
        LOGO_PERFORMANCE_GET,   // ロゴ獲得-入場曲
        LOGO_PERFORMANCE_GET_FLASH, // ロゴ獲得フラッシュ-入場曲

        LOGO_VOICE,             // ロゴ-声援
        LOGO_VOICE_FLASH,       // ロゴフラッシュ-声援
        LOGO_VOICE_GET,         // ロゴ獲得-声援
        LOGO_VOICE_GET_FLASH,   // ロゴ獲得フラッシュ-声援

        LOGO_ITEM,              // ロゴ-アイテム
        LOGO_ITEM_FLASH,        // ロゴフラッシュ-アイテム
        LOGO_ITEM_GET,          // ロゴ獲得-アイテム
        LOGO_ITEM_GET_FLASH,    // ロゴ獲得フラッシュ-アイテム

        LOGO_COSTUME,           // ロゴ-コスチューム
        LOGO_COSTUME_FLASH,     // ロゴフラッシュ-コスチューム
        LOGO_COSTUME_GET,       // ロゴ獲得-コスチューム
        LOGO_COSTUME_GET_FLASH, // ロゴ獲得フラッシュ-コスチューム

        /// <summary>
        /// WINDOW_MESSAGE_COUNT_UP_02 becomes the parent of the other two parts, the close button
        /// and the message text. Only its animations are played and polled.
        /// </summary>
        WINDOW_MESSAGE_COUNT_UP_01,             // ウインドウ-メッセージ-技カウント
        WINDOW_MESSAGE_COUNT_UP_02,             // ウインドウ-メッセージ-技カウント
        WINDOW_MESSAGE_COUNT_UP_03,             // ウインドウ-メッセージ-技カウント

        /// <summary>
        /// SetDispGate shows and animates both gates. The phases poll only GATE_01 animation 0 to
        /// know when the gate has finished.
        /// </summary>
        GATE_01,                                // ゲート01
        GATE_02,                                // ゲート02

        /// <summary>
        /// Sizes m_Sprite. eLayout.MAX is one larger, because eLayout has an extra entry for the
        /// NEW icon.
        /// </summary>
        MAX                                     // 最大数
    };

    // テキスト
    private enum eText
    {
        /// <summary>
        /// Indexes m_Text and the POS and LAYER tables in phaseLoadData. Those tables must keep one
        /// entry per member, in this order.
        /// </summary>
        MESSAGE = 0,            // メッセージ
        CONFIRM_PLAY_GACHA,     // 確認-ガチャ実施
        GET_ITEM,               // メッセージ獲得アイテム
        MESSAGE_COUNT_UP,       // メッセージ-技カウントUP

        MAX,                    // 最大数
    }

    // ボタン
    private enum eButton
    {
        /// <summary>
        /// Indexes m_Button and the TYPE table. Each button takes TYPE+1 consecutive entries from
        /// the button sprite layout in this order, so reordering changes which sprites each button
        /// gets.
        /// </summary>
        CONFIRM_PLAY_GACHA_CLOSE = 0,   // 確認ガチャ-終了
        CONFIRM_PLAY_GACHA_NO,          // 確認ガチャ-いいえ
        CONFIRM_PLAY_GACHA_YES,         // 確認ガチャ-はい
        
        /// <summary>
        /// ClearDrawGetItemResult hides SKIP_GET_ITEM_RESULT through BACK_GET_ITEM_RESULT as one
        /// range, so these two must stay adjacent.
        /// </summary>
        SKIP_GET_ITEM_RESULT,           // 獲得アイテム結果スキップ
        BACK_GET_ITEM_RESULT,           // 獲得アイテム結果戻る

        MESSAGE_COUNT_UP_CLOSE,         // メッセージ-技カウント終了

        MAX,                            // 最大数
        NULL = -1                       // NULL
    };

    // スワイプ
    private enum eSwipe
    {
        /// <summary>
        /// The single swipe drives both the player's rotation (horizontal scroll) and the player's
        /// height (vertical scroll) in UpdatePlayerModel.
        /// </summary>
        ROTATE_PLAYER,      // プレイヤー回転

        MAX,                // 最大数
        NULL = -1           // NULL
    };

    // アニメーション
    private enum eAnime
    {
        /// <summary>
        /// START waits for animation 0 of a window sprite to finish, and END waits for animation 3.
        /// NULL means no animation is pending and buttons are read.
        /// </summary>
        START,      // 開始
        END,        // 終了

        MAX,        // 最大数
        NULL = -1   // NULL
    }

    // アイコン
    private enum eIcon
    {
        /// <summary>
        /// Indexes m_Icon and m_IconSpriteLayout. The icon's position comes from
        /// eLayout.ICON_GET_ITEM_NEW plus this value.
        /// </summary>
        GET_ITEM_NEW = 0,       // 獲得アイテム-NEW

        MAX,                    // 最大数
        NULL = -1               // NULL
    }

    // アニメーションレイアウト
    private enum eLayout
    {
        /// <summary>
        /// START and PLATE_ITEM are both 0. The values equal eSprite through GATE_02, and MAX sizes
        /// the init array built from m_SpriteLayout.
        /// </summary>
        START = 0,                                      // 開始列挙

        PLATE_ITEM = 0,                                 // プレート-アイテム
        PLATE_TITLE_ITEM,                               // プレートタイトル-アイテム

        WINDOW_QUESTION_PLAY_GACHA_01,          // ウインドウ-ガチャ実施確認01
        WINDOW_QUESTION_PLAY_GACHA_02,          // ウインドウ-ガチャ実施確認02
        WINDOW_QUESTION_PLAY_GACHA_03,          // ウインドウ-ガチャ実施確認03

        BG_GET_EFFECT_01,                               // 背景-取得演出01
        BG_GET_EFFECT_02,                               // 背景-取得演出02
        BG_GET_EFFECT_03,                               // 背景-取得演出03

        FLASH_01,                                       // フラッシュ01
        FLASH_02,                                       // フラッシュ02

        FADE_WHITE,                                     // フェード用-白
        FADE_BLACK,                                     // フェード用-黒

        WINDOW_GET_ITEM,                                // ウインドウ-獲得アイテム
        ICON_GET_ITEM,                                  // アイコン-獲得アイテム

        LOGO_SKILL,                                     // ロゴ-技
        LOGO_SKILL_FLASH,                               // ロゴフラッシュ-技
        LOGO_SKILL_GET,                                 // ロゴ獲得-技
        LOGO_SKILL_GET_FLASH,                           // ロゴ獲得フラッシュ-技

        LOGO_PERFORMANCE,                               // ロゴ-入場曲
        LOGO_PERFORMANCE_FLASH,                         // ロゴフラッシュ-入場曲
        LOGO_PERFORMANCE_GET,                           // ロゴ獲得-入場曲
        LOGO_PERFORMANCE_GET_FLASH,                     // ロゴ獲得フラッシュ-入場曲

        LOGO_VOICE,                                     // ロゴ-声援
        LOGO_VOICE_FLASH,                               // ロゴフラッシュ-声援
        LOGO_VOICE_GET,                                 // ロゴ獲得-声援
        LOGO_VOICE_GET_FLASH,                           // ロゴ獲得フラッシュ-声援

        LOGO_ITEM,                                      // ロゴ-アイテム
        LOGO_ITEM_FLASH,                                // ロゴフラッシュ-アイテム
        LOGO_ITEM_GET,                                  // ロゴ獲得-アイテム
        LOGO_ITEM_GET_FLASH,                            // ロゴ獲得フラッシュ-アイテム

        LOGO_COSTUME,                                   // ロゴ-コスチューム
        LOGO_COSTUME_FLASH,                             // ロゴフラッシュ-コスチューム
        LOGO_COSTUME_GET,                               // ロゴ獲得-コスチューム
        LOGO_COSTUME_GET_FLASH,                         // ロゴ獲得フラッシュ-コスチューム

        WINDOW_MESSAGE_COUNT_UP_01,                             // ウインドウ-メッセージ-技カウント
        WINDOW_MESSAGE_COUNT_UP_02,                             // ウインドウ-メッセージ-技カウント
        WINDOW_MESSAGE_COUNT_UP_03,                             // ウインドウ-メッセージ-技カウント

        GATE_01,                                        // ゲート01
        GATE_02,                                        // ゲート02

        /// <summary>
        /// The one layout entry with no eSprite counterpart. It positions the NEW icon shown with
        /// the drawn item.
        /// </summary>
        ICON_GET_ITEM_NEW,                              // アイコン-獲得アイテム-NEW

        MAX                                             // 最大数
    };

    /*==========================================================================================*/
    /*                                                                                          */
    /*  Const variable                                                                          */
    /*                                                                                          */
    /*==========================================================================================*/
    private const	string	TITLE_PLATE_FILE_NAME			= "Ui/Textures/Gacha/gacha_03";		// タイトルプレート-ファイル名.
    /// <summary>
    /// Atlas path passed with a coin sprite name to ChangeSpriteTexture when a money result is
    /// drawn. It is used both in the single-item view and in the result list.
    /// </summary>
    private const	string	ICON_MONEY_FILE_NAME			= "Ui/Textures/Gacha/gacha_03";		// ショップ修正-ファイル名.
    /// <summary>
    /// Used like ICON_MONEY_FILE_NAME for gold results, paired with a different sprite name.
    /// </summary>
    private const	string	ICON_GOLD_FILE_NAME				= "Ui/Textures/Gacha/gacha_03";		// ショップ修正-ファイル名.

    private const float MAX_PLAYER_POS_X        = -0.50f;       // プレイヤー最大座標X.
    private const float MAX_PLAYER_POS_Y        = -1.15f;       // プレイヤー最大座標Y.
    private const float MAX_PLAYER_POS_Z        = 3.8f;         // プレイヤー最大座標Z.
    private const float MIN_PLAYER_POS_RATE     = 0.3f;         // プレイヤー最小座標割合.
    /// <summary>
    /// The model's x and z are MIN + DIF × scale, where scale = 1 − pinch/PINCH_MAX. With the
    /// starting pinch of 40, scale is 0.6, giving x = −0.15 − 0.35×0.6 = −0.36 and z = 1.14 +
    /// 2.66×0.6 = 2.736.
    /// </summary>
    private const float MIN_PLAYER_POS_X        = -0.15f;       // プレイヤー最小座標X.
    private const float MIN_PLAYER_POS_Y        = -1.15f;       // プレイヤー最小座標Y.
    private const float MIN_PLAYER_POS_Z        = 1.14f;        // プレイヤー最小座標Z.
    /// <summary>
    /// On x and z, DIF equals MAX minus MIN. A pinch of 0 (scale 1) puts the model at the MAX
    /// position (−0.5, 3.8), and a pinch of 100 (scale 0) puts it at MIN.
    /// </summary>
    private const float DIF_PLAYER_POS_X        = -0.35f;       // プレイヤー差分座標X.
    private const float DIF_PLAYER_POS_Y        = 0.0f;         // プレイヤー差分座標Y.
    private const float DIF_PLAYER_POS_Z        = 2.66f;        // プレイヤー差分座標Z.
    /// <summary>
    /// The horizontal swipe starts at (360 − 172) × 2 = 376. UpdatePlayerModel maps that back as
    /// 360 − 376/2 = 172 degrees, so the model opens facing this angle.
    /// </summary>
    private const float INIT_PLAYER_ROT_Y       = 172.0f;       // プレイヤー初期回転Y.
    /// <summary>
    /// Swipe units per degree. A full turn is 360 × 2 = 720 units, which is the horizontal range
    /// set in phaseLoadData.
    /// </summary>
    private const float PLAYER_ROTATE_RATE      = 2.0f;         // プレイヤー回転量.

    /// <summary>
    /// Sets the starting vertical swipe to 200 × 0.6 = 120 of its 0–200 range. phaseLoadData also
    /// passes this value to SetSize for every text.
    /// </summary>
    private const float CAMERA_Y_INIT_RATE      = 0.6f;         // カメラ初期縦割合.
    private const float CAMERA_Y_MAX            = 0.3f;         // カメラ最大縦位置.
    /// <summary>
    /// UpdatePlayerModel computes disp_y = −1 + V/200 from the vertical swipe V and sets the
    /// model's y to −1.45 − disp_y. For V = 120, disp_y is −0.4 and y is −1.05. As V runs from 0 to
    /// 200, y runs from −0.45 to −1.45.
    /// </summary>
    private const float CAMERA_MOVE_Y_MAX       = -1.0f;        // カメラ縦移動最大.
    /// <summary>
    /// Also the x of the first column in the result grid: phaseLoadData places slots at x = 200 +
    /// column × 140.
    /// </summary>
    private const float CAMERA_MOVE_Y_SCREEN    = 200.0f;       // カメラ縦移動スクリーン量.

    /// <summary>
    /// Pinch stays within 0–100 and starts at 40. UpdatePlayerModel and phaseInitDisp divide by
    /// PINCH_MAX to get the distance scale.
    /// </summary>
    private const float PINCH_MIN = 0.0f;   // ピンチ最小値.
    private const float PINCH_MAX = 100.0f; // ピンチ最大値.
    private const float PINCH_INIT = 40.0f; // ピンチ初期値.
    private const float PINCH_RATE = 0.3f;  // ピンチ感度.

    /// <summary>
    /// Result slots are laid out five per row, so the ten slots make two rows. SetDrawGetItemResult
    /// shifts draws of five or fewer by half a row.
    /// </summary>
    private const int GACHA_ITEM_LIST_LINE_NUM          = 5;        // ガチャアイテムリスト列数.
    /// <summary>
    /// Row pitch of the result grid: rows sit at y = 180 + row × 160.
    /// </summary>
    private const float GACHA_ITEM_LIST_HEIGHT          = 160.0f;   // ガチャアイテムリスト行高.

    /// <summary>
    /// Effect time, counted from the start of GATE_START or GATE_END, at which the backdrop is
    /// shown or the results are hidden. The check fires on the one frame where the timer crosses
    /// this value.
    /// </summary>
    private const float GATE_ANIME_OPEN_TIME = 0.66f;               // ゲートアニメ開封タイミング.
    /// <summary>
    /// Time after entering GET_ITEM at which the NEW icon and the pickup sound appear. It is also
    /// detected on the frame the timer crosses it.
    /// </summary>
    private const float GET_ITEM_APPEAR_TIME = 2.85f;               // 獲得アイテム出現タイミング.

    /*==========================================================================================*/
    /*                                                                                          */
    /*  Public variable                                                                         */
    /*                                                                                          */
    /*==========================================================================================*/

    /*==========================================================================================*/
    /*                                                                                          */
    /*  Protected variable                                                                      */
    /*                                                                                          */
    /*==========================================================================================*/

    /*==========================================================================================*/
    /*                                                                                          */
    /*  Private variable                                                                        */
    /*                                                                                          */
    /*==========================================================================================*/
    [SerializeField] private GameObject m_Gui;
    /// <summary>
    /// Parent transform for every button built in phaseLoadData.
    /// </summary>
    [SerializeField] private GameObject m_Btn;
    /// <summary>
    /// Read into m_SpriteInit with eLayout.MAX entries. Every screen sprite, the NEW icon and the
    /// result slots take their rectangles from it.
    /// </summary>
    [SerializeField] private TextAsset m_SpriteLayout;                                          //スプライトレイアウト.
    /// <summary>
    /// Read into m_BtnSpriteInit; each button takes two consecutive entries.
    /// </summary>
    [SerializeField] private TextAsset m_BtnSpriteLayout;                                       //スプライトレイアウト.
    /// <summary>
    /// One layout per eIcon member; only the GET_ITEM_NEW entry is read.
    /// </summary>
    [SerializeField] private TextAsset[] m_IconSpriteLayout = new TextAsset[1];                 //スプライトレイアウト.
    /// <summary>
    /// Sprite frames for the NEW badge on each result slot. The size of the first entry sets the
    /// badge rectangle.
    /// </summary>
    [SerializeField] private TextAsset m_IconNewSSpriteLayout;                                  //スプライトレイアウト.
    /// <summary>
    /// Sprite frames for the level badge on each result slot. The size of the first entry sets the
    /// badge rectangle.
    /// </summary>
    [SerializeField] private TextAsset m_IconLevelSpriteLayout;                                 //スプライトレイアウト.

    /// <summary>
    /// Instantiated only when no MAIN_MENU_UI child exists under PARENT_MAIN_MENU_UI.
    /// </summary>
    [SerializeField] private GameObject m_MainMenuInterfacePrefab;                              // メインメニューインターフェースプレハブ.
    [SerializeField] private GameObject m_TabItemSelectPrefab;                                  // タブ-アイテムを使うプレハブ.
    [SerializeField] private GameObject m_WindowItemUsePrefab;                                  // ウィンドウ-アイテム使用プレハブ.
    [SerializeField] private GameObject m_WindowSkillCountUpItemPrefab;                         // ウィンドウ-技強化カウントアイテムプレハブ.
    [SerializeField] private GameObject m_WindowSkillDisciplineItemPrefab;                      // ウィンドウ-技修行アイテムプレハブ.
    [SerializeField] private GameObject m_WindowCommonPrefab;                                   // ウィンドウ-共通ウィンドウ.
    /// <summary>
    /// Instantiated once in phaseLoadData with no parent, and no reference to it is kept.
    /// </summary>
    [SerializeField] private GameObject m_WindowCamera4Prefab;                                  // ウィンドウ用カメラプレハブ.

    /// <summary>
    /// Instantiated in Awake only when TutorialMan.IsEnableTutorial reports true for the EQUIP
    /// scene.
    /// </summary>
    [SerializeField] private GameObject m_TutorialManPrefab;                                    // チュートリアルマネージャプレハブ.

    /// <summary>
    /// Layout data indexed by eLayout. It is built in phaseLoadData, so every drawing helper needs
    /// LOAD_DATA to have run.
    /// </summary>
    private GameSpriteMan.SpriteInit[]  m_SpriteInit = null;            //スプライト初期化データ.
    /// <summary>
    /// Indexed by eSprite. Visibility is set in two ways: SetVisible for the gates, and the
    /// Renderer's enabled flag for the window and effect sprites.
    /// </summary>
    private GameSprite2D[]              m_Sprite = null;                //スプライト.
    /// <summary>
    /// Button sprite data, passed by ref to GameButtonMan.Create together with a start index.
    /// </summary>
    private GameSpriteMan.SpriteInit[]  m_BtnSpriteInit = null;         //スプライト初期化データ.
    /// <summary>
    /// Indexed by eButton.
    /// </summary>
    private GameButton[]                m_Button = null;                //ボタン.
    /// <summary>
    /// Indexed by eText. MESSAGE, CONFIRM_PLAY_GACHA, GET_ITEM and MESSAGE_COUNT_UP are reparented
    /// under their windows in phaseLoadData.
    /// </summary>
    private GameFont[]                  m_Text;                         //テキスト.
    /// <summary>
    /// Indexed by eIcon.
    /// </summary>
    private IconBase[]                  m_Icon = null;                  // アイコン.
    /// <summary>
    /// Ten result slots laid out 5 × 2. A draw's m_ItemMax is used directly as the loop limit over
    /// this array.
    /// </summary>
    private GameSprite2D[]              m_SpriteResult;                 // スプライト-獲得アイテムリスト.
    /// <summary>
    /// Parallel to m_SpriteResult: slot i shows the NEW badge when the draw's m_NewArray[i] is
    /// true.
    /// </summary>
    private IconBase[]                  m_IconResultNewS;               // アイコン-獲得アイテムリスト-N.
    /// <summary>
    /// Parallel to m_SpriteResult, and shown only for skill results that are not two-platoon
    /// skills.
    /// </summary>
    private IconBase[]                  m_IconResultLevel;              // アイコン-獲得アイテムリスト-Lv.

    /// <summary>
    /// Either created here or taken from the MAIN_MENU_UI object kept under PARENT_MAIN_MENU_UI
    /// across scene loads.
    /// </summary>
    private MainMenuInterface           m_MainMenuGUI;                  // メインメニューインターフェース.
    private TabItemSelect               m_TabItemSelect;                // タブ-アイテムを使う.
    private WindowItemUse               m_WindowItemUse;                // ウィンドウ-アイテム使用.
    private WindowSkillCountUpItem      m_WindowSkillCountUpItem;       // ウィンドウ-技強化カウントアイテム.
    private WindowSkillDisciplineItem   m_WindowSkillDisciplineItem;    // ウィンドウ-技修行アイテム.
    private WindowCommon                m_WindowMessage;                // ウィンドウ-メッセージ.

    /// <summary>
    /// Found by the name "PlayerWrestler" in phaseLoadData; its GetComponent call there needs that
    /// object to exist.
    /// </summary>
    private GameObject          m_PlayerWrestler = null;                // 選手モデル.
    private WrestlerController  m_PlayerController;                     // プレイヤーコントローラー.

    /// <summary>
    /// Set by TransNextScene and read only by phaseNextLevel.
    /// </summary>
    private eNextScene           m_NextScene;                           // 遷移先シーン
    /// <summary>
    /// Only ChangePhase writes m_Phase, m_NextPhase and m_InitPhase.
    /// </summary>
    private ePhase               m_Phase;                               // フェーズ
    private ePhase               m_NextPhase;                           // 次のフェーズ
    /// <summary>
    /// False on the first frame of a phase. Most phase methods do their setup while it is false and
    /// then set it true.
    /// </summary>
    private bool                 m_InitPhase;                           // フェーズの最初.
    /// <summary>
    /// Counted down by phaseWait. phaseLoadData sets it right after ChangePhase.
    /// </summary>
    private float                m_WaitTimer;                           // タイマー
    /// <summary>
    /// Rebuilt on every frame of an input phase. Each consumer clears it when it takes the input,
    /// so later consumers in the same frame see false.
    /// </summary>
    private bool                 m_InputEnable;                         // 入力可能
    /// <summary>
    /// Set from the child windows' m_DisableParentInput, at the end of phaseMain and in the skill
    /// phases. While true, UpdateInputCommon does not update the main menu interface.
    /// </summary>
    private bool                 m_DisableInput;                        // 後ろの入力不可.

    /// <summary>
    /// Index into the startup request array. It rises by one per completed request until it reaches
    /// eLoadKind.MAX.
    /// </summary>
    private int         m_LoadDataNum;                                  // 読込データ数.
    /// <summary>
    /// Set from the tab's connect data and sent with TRANSMIT_BUY_SHOP_ITEM.
    /// </summary>
    private int         m_ShopItemID;                                   // ショップ商品ID.
    private int         m_BuyItemNum;                                   // 購入数.
    /// <summary>
    /// Item whose use is sent. For gacha tickets it also picks the gacha through
    /// GetGachaTicketPlayGachaID.
    /// </summary>
    private int         m_ConsumeItemID;                                // 消費アイテムID.
    private int         m_UseItemNum;                                   // 使用数.
    private int         m_CountUpSkillID;                               // 技強化カウント技ID.
    private int         m_DisciplineSkillID;                            // 技修行技ID.
    private int         m_SellItemID;                                   // 消費アイテムID.
    private int         m_SellItemNum;                                  // 売却数.
    /// <summary>
    /// Gacha found from the ticket in phaseConfirmPlayGachaAllMax and sent with
    /// TRANSMIT_PLAY_GACHA.
    /// </summary>
    private int         m_PlayGachaID;                                  // ガチャID.
    /// <summary>
    /// Zero-based index of the drawn item on screen. It rises on each tap in GET_ITEM and is
    /// compared against m_ItemMax.
    /// </summary>
    private int         m_ItemGetNum;                                   // アイテム獲得番号.
    /// <summary>
    /// Result slot whose description is shown; −1 means none is selected.
    /// </summary>
    private int         m_SelectGetItemResultIndex;                     // アイテム獲得結果-選択インデックス.

    /// <summary>
    /// The drawn item now on screen, copied from the gacha data. SetDrawGetItem and the skill
    /// messages read these fields, not the gacha data.
    /// </summary>
    private MenuServerDataMan.eItemKind     m_ItemKind;                 // アイテム種類.
    private int         m_ItemID;                                       // アイテムID.
    private int         m_ItemValue;                                    // アイテム値.
    private int         m_ItemBaseAddCount;                             // アイテム累積強化可能回数.

    /// <summary>
    /// Network progress of the gacha draw. The other communication phases track their progress with
    /// m_InitPhase instead.
    /// </summary>
    private eNetworkTask    m_NetworkTask;                              // ネットワークタスク
    /// <summary>
    /// Both flags are computed together in phaseConfirmPlayGachaAllMax. m_AllGet is read by the
    /// next phase, so ALL_MAX must run first.
    /// </summary>
    private bool            m_AllGet;                                   // 全獲得済み
    private bool            m_AllMax;                                   // 全獲得済み最大
    /// <summary>
    /// Shared by the gacha confirm window and the skill message window. While it is not NULL, those
    /// handlers wait on the animation and do not read buttons.
    /// </summary>
    private eAnime          m_WindowPlayAnime;                          // ウィンドウアニメ
    /// <summary>
    /// Set from the pressed button in phaseConfirmPlayGachaAllGet and read when that window's
    /// closing animation ends.
    /// </summary>
    private bool            m_YesFlag;                                  // YESフラグ

    /// <summary>
    /// Current step of the gacha effect, changed only through ChangeEffectTask.
    /// </summary>
    private eEffectTask     m_EffectTask;                               // エフェクトタスク
    /// <summary>
    /// Plays the role of m_InitPhase for the effect step.
    /// </summary>
    private bool            m_InitEffectTask;                           // エフェクトタスクの最初.
    /// <summary>
    /// Seconds since the effect step began, advanced by Time.deltaTime on each frame of
    /// phaseEffectGacha.
    /// </summary>
    private float           m_EffectTime;                               // エフェクト時間

    /// <summary>
    /// Recorded when a massage or rehabilitation process fails, so phaseSelectRecharge can resume
    /// it after a recharge.
    /// </summary>
    private MainMenuInterface.eAction   m_RechargeAction = MainMenuInterface.eAction.NULL;  // 体力回復のアクション

    // 入力.
    private InputSwipe[] m_InputSwipe       = null; //スワイプ入力.
    /// <summary>
    /// Pinch input for zoom. It is created in phaseLoadData and read on every frame by
    /// UpdatePlayerModel.
    /// </summary>
    private InputPinch m_InputPinch         = null; //ピンチ入力.

    // チュートリアル.
    private TutorialMan m_TutorialMan       = null; //チュートリアルマン.


    /*==========================================================================================*/
    /*                                                                                          */
    /*  Static variable                                                                         */
    /*                                                                                          */
    /*==========================================================================================*/
    public static eNextScene        s_SourceScene   = eNextScene.MAIN_MENU;                     // 現在のシーン.

    /*==========================================================================================*/
    /*                                                                                          */
    /*  MonoBehaviour method                                                                       */
    /*                                                                                          */
    /*==========================================================================================*/
    /// <summary>
    /// 初期化.
    /// </summary>
    void Awake()
    {
        // スクリプトローダーの追加.
        gameObject.AddComponent<GlobalScriptManLoader>();

        // サーバデータ管理用にコンポーネントの追加.
	    MenuServerDataMan.AddComponent();

        // メニューシーンの初期化.
        MenuCommon.InitializeScene();

        // マッチモード.
        UserData userData = MonoSingleton<UserData>.instance;
        // Set to SINGLE on every entry to this screen.
        userData.GameMatchMode      = UserData.eMatch.SINGLE;

        // データ初期化.
	    m_NextScene				        = eNextScene.NULL;
        // Stays NULL until the end of Awake, so Update does nothing until the ChangePhase call
        // below.
        m_Phase                         = ePhase.NULL;
        m_NextPhase                     = ePhase.NULL;
        m_InitPhase                     = false;
        m_WaitTimer                     = 0.0f;
        m_InputEnable                   = false;
        m_DisableInput                  = false;
        m_LoadDataNum                   = 0;

        m_ShopItemID                    = 0;
        m_BuyItemNum                    = 0;
        m_ConsumeItemID                 = 0;
        m_UseItemNum                    = 0;
        m_CountUpSkillID                = 0;
        m_DisciplineSkillID             = 0;
        m_SellItemID                    = 0;
        m_SellItemNum                   = 0;
        m_PlayGachaID                   = 0;
        m_ItemGetNum                    = 0;
        // −1 marks that no result slot is selected.
        m_SelectGetItemResultIndex      = -1;

        m_ItemKind                      = MenuServerDataMan.eItemKind.NULL;
        m_ItemID                        = 0;
        m_ItemValue                     = 0;
        m_ItemBaseAddCount              = 0;

        // NULL until phaseEffectGacha sets REQUEST.
        m_NetworkTask                   = eNetworkTask.NULL;
        m_AllGet                        = false;
        m_AllMax                        = false;
        m_WindowPlayAnime               = eAnime.NULL;
        m_YesFlag                       = false;

        m_EffectTask                    = eEffectTask.NULL;
        m_InitEffectTask                = false;
        m_EffectTime                    = 0.0f;

        m_RechargeAction                = MainMenuInterface.eAction.NULL;

        // チュートリアル.
        m_TutorialMan                   = null;
        {
            // Tutorial availability is checked for the EQUIP scene id. Otherwise m_TutorialMan
            // stays null, and phaseInitDisp uses that null to skip the tutorial.
            TutorialMan.eScene tScene = TutorialMan.eScene.EQUIP;

            if(TutorialMan.IsEnableTutorial(tScene) == true)
            {
                // オブジェクト生成.
                GameObject tObject = Instantiate(m_TutorialManPrefab) as GameObject;
                // データ取得.
                m_TutorialMan = tObject.GetComponent<TutorialMan>();

                // 親に設定.
                m_TutorialMan.transform.parent   = this.transform;

                // 初期化.
                m_TutorialMan.Init(tScene);
            }
        }

        // サウンドの再生
        GameBgmMan gameBgmMan = MonoSingleton<GameBgmMan>.instance;
        // Starts the menu BGM, set to loop, for this screen.
        gameBgmMan.Play(GameBgmMan.eBgmNum.MENU_BGM);
        gameBgmMan.SetLoop(true);

        // フェーズセット.
        ChangePhase(ePhase.COMMUNICATION);
    }

    /// <summary>
    /// 更新.
    /// </summary>
    void Update()
    {
        // Runs one phase method per frame. A ChangePhase made inside it takes effect on the next
        // frame, and NULL or MAX run nothing.
        switch(m_Phase){
        case ePhase.COMMUNICATION:          phaseCommunication();           break;
        case ePhase.LOAD_DATA:              phaseLoadData();				break;
        case ePhase.INIT_DISP:              phaseInitDisp();				break;
        case ePhase.MAIN:                   phaseMain();                    break;
        case ePhase.DISP_MESSAGE_NOT_USE_ITEM: phaseDispMessageNotUseItem(); break;
        case ePhase.SKILL_COUNT_UP_ITEM:    phaseSkillCountUpItem();        break;
        case ePhase.SKILL_DISCIPLINE_ITEM:  phaseSkillDisciplineItem();     break;
        case ePhase.SELECT_RECHARGE:        phaseSelectRecharge();          break;
        case ePhase.CONFIRM_PLAY_GACHA_ALL_MAX: phaseConfirmPlayGachaAllMax(); break;
        case ePhase.CONFIRM_PLAY_GACHA_ALL_GET: phaseConfirmPlayGachaAllGet(); break;
        case ePhase.EFFECT_GACHA:           phaseEffectGacha();             break;
        case ePhase.COMMUNICATION_BUY_SHOP_ITEM:        phaseCommunicationBuyShopItem();        break;
        case ePhase.COMMUNICATION_USE_CONSUME_ITEM:     phaseCommunicationUseConsumeItem();     break;
        case ePhase.COMMUNICATION_USE_CONSUME_ITEM_COUNT_UP:    phaseCommunicationUseConsumeItemCountUp();  break;
        case ePhase.COMMUNICATION_USE_CONSUME_ITEM_DISCIPLINE:  phaseCommunicationUseConsumeItemDiscipline();break;
        case ePhase.COMMUNICATION_SELL_CONSUME_ITEM:    phaseCommunicationSellConsumeItem();    break;
        case ePhase.COMMUNICATION_UPDATE_USER_DATA:     phaseCommunicationUpdateUserData();     break;
        case ePhase.TUTORIAL:               phaseTutorial();                break;
        case ePhase.FADE_IN:                phaseFadeIn();                  break;
        case ePhase.FADE_OUT:               phaseFadeOut();                 break;
        case ePhase.WAIT:                   phaseWait();                    break;
        case ePhase.NEXT_LEVEL:             phaseNextLevel();               break;
        }
    }

    /*==========================================================================================*/
    /*                                                                                          */
    /*  Private method                                                                          */
    /*                                                                                          */
    /*==========================================================================================*/
    /// <summary>
    /// 通信.
    /// </summary>
    void phaseCommunication()
	{
		// Each load step sends one request on its first frame. When IsComplete reports true, the
		// counter moves on and m_InitPhase is cleared, so the next frame sends the next kind. The
		// seven requests run one at a time.
		if(m_InitPhase == false){
			// The order must match eLoadKind: performances, voices, owned performances, owned
			// voices, shop items, gachas, then gacha items.
			MenuServerDataMan.eKind[] send_kind =
				{ MenuServerDataMan.eKind.RECEIVE_PERFORMANCE, MenuServerDataMan.eKind.RECEIVE_VOICE, MenuServerDataMan.eKind.RECEIVE_HAVE_PERFORMANCE,
				MenuServerDataMan.eKind.RECEIVE_HAVE_VOICE, MenuServerDataMan.eKind.RECEIVE_SHOP_ITEM_ITEM, MenuServerDataMan.eKind.RECEIVE_GACHA, MenuServerDataMan.eKind.RECEIVE_GACHA_ITEM};
			// Request's return value is not checked here; the phase only waits for IsComplete.
			MenuServerDataMan.GetComponent().Request(send_kind[m_LoadDataNum]);

			IconMan im = MonoSingleton<IconMan>.instance;
			// The communication icon stays up through all seven requests and is removed after the
			// last one.
			im.Set(IconMan.eKind.COMMUNICATION, 0.0f, 0.0f);
			m_InitPhase = true;
		}
		else if(MenuServerDataMan.GetComponent().IsComplete()){
			// 次のデータ.
			if(++m_LoadDataNum >= (int)eLoadKind.MAX){
                // Reached when the counter reaches 7. The continue flag is cleared here, after the
                // last startup request.
                IconMan im = MonoSingleton<IconMan>.instance;
				im.Reset(IconMan.eKind.COMMUNICATION);
                
                MenuServerDataMan.GetComponent().ClearContinueFlag();
                
				ChangePhase(ePhase.LOAD_DATA);
			}
			else{
				// Clearing the flag makes the next frame send the request at the new index.
				m_InitPhase = false;
			}
		}
	}

    /// <summary>
    /// データロード.
    /// </summary>
    void phaseLoadData()
    {
        // レイアウトした座標を引っ張る用のテーブル登録.
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout,
                                                                                    (int)eLayout.MAX);

        // スプライトデータセット.
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        // The layout index equals the sprite index. That holds because eSprite and eLayout share
        // values through GATE_02.
        for(int i = (int)eSprite.PLATE_ITEM; i < (int)eSprite.MAX; i++){
            int layout = i;
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[layout],
                                                                        GameSpriteMan.eOriginMode.CENTER,
                                                                        m_Gui.transform);
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
        }
        // The two flash sprites and every ..._FLASH logo are drawn with additive alpha.
        m_Sprite[(int)eSprite.FLASH_01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_Sprite[(int)eSprite.FLASH_02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);

        m_Sprite[(int)eSprite.LOGO_SKILL_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_Sprite[(int)eSprite.LOGO_SKILL_GET_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_Sprite[(int)eSprite.LOGO_PERFORMANCE_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_Sprite[(int)eSprite.LOGO_PERFORMANCE_GET_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_Sprite[(int)eSprite.LOGO_VOICE_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_Sprite[(int)eSprite.LOGO_VOICE_GET_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_Sprite[(int)eSprite.LOGO_ITEM_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_Sprite[(int)eSprite.LOGO_ITEM_GET_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_Sprite[(int)eSprite.LOGO_COSTUME_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_Sprite[(int)eSprite.LOGO_COSTUME_GET_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);

        // Every sprite from the gacha confirm window through the gates moves to the WINDOW_4
        // layer, while the two plate sprites stay on FRONT.
        for(int i = (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_01; i <= (int)eSprite.GATE_02; i++){
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
        }
        // Starts the gate animation that phaseInitDisp waits on before setting up the display.
        SetDispGate(true);
        m_Sprite[(int)eSprite.PLATE_ITEM].SetVisible(false);

        // ボタンスプライト.
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);

        // ボタン生成.
        int[] TYPE = {  1, // CONFIRM_PLAY_GACHA_CLOSE
                        1, // CONFIRM_PLAY_GACHA_NO
                        1, // CONFIRM_PLAY_GACHA_YES
                        1, // SKIP_GET_ITEM_RESULT
                        1, // BACK_GET_ITEM_RESULT
                        1, // MESSAGE_COUNT_UP_CLOSE
                    };
        // Running start index into m_BtnSpriteInit. Every TYPE is 1, so each button takes 2
        // entries: button 0 starts at 0, button 1 at 2, and the last at 10, using 12 entries in
        // all.
        int num = 0;
        m_Button = new GameButton[(int)eButton.MAX];
        for(int i = 0; i < (int)eButton.MAX; i++){
            // Passes the sprite count (TYPE+1) and this button's start index.
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create( ref m_BtnSpriteInit,
                                                                        (TYPE[i] + 1),
                                                                        num,
                                                                        m_Btn.transform);
            m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
            num += TYPE[i] + 1;
        }

        // テキスト生成.
        m_Text = new GameFont[(int)eText.MAX];
        // Screen positions per eText member. Only x and y are passed to Create.
        Vector3[] POS = { new Vector3(480.0f, 320.0f, 0.0f), // MESSAGE
                          new Vector3(480.0f, 280.0f, 8.0f), // CONFIRM_PLAY_GACHA
                          new Vector3(480.0f, 512.0f, 2.0f), // GET_ITEM
                          new Vector3(480.0f, 300.0f, 6.0f), // MESSAGE_COUNT_UP
                        };
        // MESSAGE gets a raw layer number here and is moved to WINDOW_4 when
        // phaseDispMessageNotUseItem shows it. The other texts use WINDOW_4 from the start.
        int[] LAYER = { 26, // MESSAGE
                        (int)(GameSpriteMan.eLayer.WINDOW_4), // CONFIRM_PLAY_GACHA
                        (int)(GameSpriteMan.eLayer.WINDOW_4), // GET_ITEM
                        (int)(GameSpriteMan.eLayer.WINDOW_4), // MESSAGE_COUNT_UP
                      };

        // Each text starts empty and visible; the draw and clear helpers toggle it later.
        for(int i = (int)eText.MESSAGE; i < (int)eText.MAX; i++){
            m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, POS[i].x, POS[i].y, string.Empty, null);
            m_Text[i].SetSize(CAMERA_Y_INIT_RATE);
            m_Text[i].SetVisible(true);
            m_Text[i].gameObject.layer = LAYER[i];
            m_Text[i].transform.parent = m_Gui.transform;
            // Scale is reset after the text is reparented under m_Gui.
            m_Text[i].transform.localScale = Vector3.one;
        }
        m_Text[(int)eText.CONFIRM_PLAY_GACHA].SetLineSpacing(0.7f);
        m_Text[(int)eText.GET_ITEM].SetLineSpacing(0.7f);

        m_Text[(int)eText.CONFIRM_PLAY_GACHA].SetAnchor(TextAnchor.MiddleCenter);
        m_Text[(int)eText.GET_ITEM].SetAnchor(TextAnchor.MiddleCenter);
        m_Text[(int)eText.MESSAGE_COUNT_UP].SetAnchor(TextAnchor.MiddleCenter);

        // GET_ITEM is placed under the window sprite so it follows that window's transform and
        // animation.
        m_Text[(int)eText.GET_ITEM].transform.parent = m_Sprite[(int)eSprite.WINDOW_GET_ITEM].transform;

        // アイコン.
        m_Icon = new IconBase[(int)eIcon.MAX];
        int type = (int)eIcon.GET_ITEM_NEW;
        // The icon's layout entry is ICON_GET_ITEM_NEW + type, which for type 0 is the extra
        // eLayout member.
        int init = (int)eLayout.ICON_GET_ITEM_NEW + type;
        GameSpriteMan.SpriteInit[] icon_sprite_init = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout[type], -1);
        m_Icon[type] = IconBase.Initialize( m_SpriteInit[init], m_Gui.transform, icon_sprite_init, 0);
        m_Icon[type].SetLayer((int)GameSpriteMan.eLayer.WINDOW_4);
        // The NEW icon is animated from creation. ClearDrawGetItemReplay and
        // ClearDrawGetItemResult hide it, and GET_ITEM shows it again for new results.
        m_Icon[type].StartAnime(0.1f);

        // Result slots start from the layout of the single drawn item's icon and then get their
        // own rectangle.
        int sprit_head_result = ((int)eSprite.ICON_GET_ITEM);
        // This one init object is edited and passed to Create on every pass of the loop below.
        GameSpriteMan.SpriteInit icon_init_result = new GameSpriteMan.SpriteInit(m_SpriteInit[sprit_head_result]);

        // スプライトデータセット.
        m_SpriteResult = new GameSprite2D[10];
        for(int i = 0; i < 10; i++){
            // Slot i sits in column i % 5 and row i / 5. For i = 7 that is column 2, row 1, so x =
            // 200 + 2×140 = 480 and y = 180 + 160 = 340. Each icon is 128 square.
            int col = i % GACHA_ITEM_LIST_LINE_NUM;
            int lin = i / GACHA_ITEM_LIST_LINE_NUM;
            icon_init_result.m_Rect.x = CAMERA_MOVE_Y_SCREEN + (col * 140.0f);
            icon_init_result.m_Rect.y = 180.0f + (lin * GACHA_ITEM_LIST_HEIGHT);
            icon_init_result.m_Rect.width = 128.0f;
            icon_init_result.m_Rect.height = 128.0f;
            m_SpriteResult[i] = MonoSingleton<GameSpriteMan>.instance.Create(  icon_init_result,
                                                                               GameSpriteMan.eOriginMode.CENTER,
                                                                               m_Gui.transform);
            m_SpriteResult[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
            // The names carry the column and row of each slot object.
            m_SpriteResult[i].transform.name = "GACHA_RESULT_ICON_" + col + "_" + lin;
        }

        // The NEW badges use the same grid as the slots; each badge's size comes from the first
        // entry of its own layout.
        GameSpriteMan.SpriteInit[] icon_new_sprite_init = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewSSpriteLayout, -1);
        m_IconResultNewS = new IconBase[10];
        for(int i = 0; i < 10; i++)
        {
            int col = i % GACHA_ITEM_LIST_LINE_NUM;
            int lin = i / GACHA_ITEM_LIST_LINE_NUM;
            // A fresh copy is made for each slot here, so the depth change below does not build up
            // from slot to slot.
            GameSpriteMan.SpriteInit spinit = new GameSpriteMan.SpriteInit(m_SpriteInit[sprit_head_result]);
            spinit.m_Rect.x = CAMERA_MOVE_Y_SCREEN + (col * 140.0f);
            spinit.m_Rect.y = 180.0f + (lin * GACHA_ITEM_LIST_HEIGHT);
            spinit.m_Rect.width  = icon_new_sprite_init[0].m_Rect.width;
            spinit.m_Rect.height = icon_new_sprite_init[0].m_Rect.height;

            // The badge is moved 62 units in y from the slot centre, and its depth is one less
            // than the slot's.
            spinit.m_Rect.y += 62.0f;
            spinit.m_Depth--;
            m_IconResultNewS[i] = IconBase.Initialize(spinit, m_Gui.transform, icon_new_sprite_init, 0);
            m_IconResultNewS[i].SetLayer((int)GameSpriteMan.eLayer.WINDOW_4);
            m_IconResultNewS[i].StartAnime(0.1f);

            m_IconResultNewS[i].transform.name = "GACHA_RESULT_ICON_NEW_" + col + "_" + lin;
        }

        GameSpriteMan.SpriteInit[] icon_level_sprite_init = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconLevelSpriteLayout, -1);
        m_IconResultLevel = new IconBase[10];
        for(int i = 0; i < 10; i++)
        {
            int col = i % GACHA_ITEM_LIST_LINE_NUM;
            int lin = i / GACHA_ITEM_LIST_LINE_NUM;
            GameSpriteMan.SpriteInit spinit = new GameSpriteMan.SpriteInit(m_SpriteInit[sprit_head_result]);
            spinit.m_Rect.x = CAMERA_MOVE_Y_SCREEN + (col * 140.0f);
            spinit.m_Rect.y = 180.0f + (lin * GACHA_ITEM_LIST_HEIGHT);
            spinit.m_Rect.width  = icon_level_sprite_init[0].m_Rect.width;
            spinit.m_Rect.height = icon_level_sprite_init[0].m_Rect.height;

            // The level badge is moved 60 units the other way in y from the slot centre, also with
            // depth one less than the slot's.
            spinit.m_Rect.y -= 60.0f;
            spinit.m_Depth--;
            m_IconResultLevel[i] = IconBase.Initialize(spinit, m_Gui.transform, icon_level_sprite_init, 0);
            m_IconResultLevel[i].SetLayer((int)GameSpriteMan.eLayer.WINDOW_4);
            m_IconResultLevel[i].transform.name = "GACHA_RESULT_ICON_LEVEL_" + col + "_" + lin;
        }

        // 入力初期化.
        m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];
        // Swipes count only inside this 576 × 640 rectangle.
        Rect inputSwipeArea = new Rect(0.0f, 0.0f, 576.0f, 640.0f);
        // The loop covers the one swipe member.
        for(int i = (int)eSwipe.ROTATE_PLAYER; i <= (int)eSwipe.ROTATE_PLAYER; i++){
            m_InputSwipe[i] = new InputSwipe();
            m_InputSwipe[i].SetSwipeParamSlideOnly();
            // Horizontal scrolling wraps, so the model can be turned past a full circle in either
            // direction.
            m_InputSwipe[i].SetScrollLoop(true);
            m_InputSwipe[i].SetEnableArea(inputSwipeArea);
            // Horizontal range 0–720 with a start of 376, which UpdatePlayerModel turns into the
            // 172-degree starting rotation.
            m_InputSwipe[i].Initialize(0.0f, 360.0f * PLAYER_ROTATE_RATE, (360.0f - INIT_PLAYER_ROT_Y) * PLAYER_ROTATE_RATE);
            // Vertical range 0–200 with a start of 120, which UpdatePlayerModel turns into a model
            // y of −1.05.
            m_InputSwipe[i].InitializeVertical(0.0f, CAMERA_MOVE_Y_SCREEN, CAMERA_MOVE_Y_SCREEN * CAMERA_Y_INIT_RATE);
        }

        m_InputPinch = new InputPinch();
        m_InputPinch.Initialize(PINCH_MIN, PINCH_MAX, PINCH_INIT, PINCH_RATE);
        // Called once with input off, before phaseInitDisp reads GetPinch.
        m_InputPinch.Update(false);

        // プレイヤーモデルデータ取得.
        m_PlayerWrestler = GameObject.Find("PlayerWrestler");
        // Controller of the found model, used for its stand animation and for SetShape.
        m_PlayerController = m_PlayerWrestler.GetComponent<WrestlerController>();

        // メインメニューのアクティブチェック.
        GameObject parentUi = GameObject.Find("PARENT_MAIN_MENU_UI");
        // The parent is created once and kept across scene loads with DontDestroyOnLoad, so the
        // interface under it can be found again by the Find below on a later visit.
        if(parentUi == null){
          parentUi = new GameObject("PARENT_MAIN_MENU_UI");
          DontDestroyOnLoad(parentUi);
        }
        Transform foundTransform = parentUi.transform.Find("MAIN_MENU_UI");
        // With no existing interface a new one is made and Init'ed; otherwise the existing one is
        // Reinit'ed with the same arguments.
        if(foundTransform == null){
          // メインメニューのクラス生成.
          GameObject main_menu_interface = Instantiate(m_MainMenuInterfacePrefab) as GameObject;
          m_MainMenuGUI = main_menu_interface.GetComponent<MainMenuInterface>();
          m_MainMenuGUI.Init(MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.WINDOW_4, GameSpriteMan.eLayer.BACK,
                             MainMenuInterface.eBackType.BACK);

          // 親要素の設定
          main_menu_interface.transform.name = "MAIN_MENU_UI";
          m_MainMenuGUI.transform.parent = parentUi.transform;
        }
        else{
          GameObject main_menu_interface = foundTransform.gameObject;
          // メインメニューのクラス生成.
          m_MainMenuGUI = main_menu_interface.GetComponent<MainMenuInterface>();
          m_MainMenuGUI.Reinit(MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.WINDOW_4, GameSpriteMan.eLayer.BACK,
                               MainMenuInterface.eBackType.BACK);
        }
        // タブ-アイテムを使うの生成
        GameObject tab_item_select = Instantiate(m_TabItemSelectPrefab) as GameObject;
        m_TabItemSelect = tab_item_select.GetComponent<TabItemSelect>();
        m_TabItemSelect.Init();

        // ウィンドウ-アイテム使用の生成
        GameObject window_item_use = Instantiate(m_WindowItemUsePrefab) as GameObject;
        m_WindowItemUse = window_item_use.GetComponent<WindowItemUse>();
        m_WindowItemUse.Init();

        // ウィンドウ-技強化カウントアイテムの生成
        GameObject window_skill_count_up_item = Instantiate(m_WindowSkillCountUpItemPrefab) as GameObject;
        m_WindowSkillCountUpItem = window_skill_count_up_item.GetComponent<WindowSkillCountUpItem>();
        // The skill windows start with id 0; Open passes the real item later.
        m_WindowSkillCountUpItem.Init(0, false, false);

        // ウィンドウ-技修行アイテムの生成
        GameObject window_skill_discipline_item = Instantiate(m_WindowSkillDisciplineItemPrefab) as GameObject;
        m_WindowSkillDisciplineItem = window_skill_discipline_item.GetComponent<WindowSkillDisciplineItem>();
        m_WindowSkillDisciplineItem.Init(0, false, false);

        // ウィンドウメッセージ-共通ウィンドウの生成
        AnimationClip clip_in = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
        // The in and out clips drive m_WindowMessage's opening and closing.
        AnimationClip clip_out = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
        GameObject window_message = Instantiate(m_WindowCommonPrefab) as GameObject;
        m_WindowMessage = window_message.GetComponent<WindowCommon>();
        m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_4, false, clip_in, clip_out, 3.0f);

        // ウィンドウ用カメラ.
        Camera camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
        // The 3D camera is reset to the origin with no rotation before the window camera is added.
        camera.gameObject.transform.position = Vector3.zero;
        camera.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
        GameObject window_camera_object = Instantiate(m_WindowCamera4Prefab) as GameObject;
        window_camera_object.transform.parent = null;

        // 親設定.
        {
            // The message text moves under the common window's root, so it opens and closes with
            // that window.
            Transform parent_window_message = m_WindowMessage.GetRootTransform();
            m_Text[(int)eText.MESSAGE].transform.parent = parent_window_message;

            // WINDOW_QUESTION_PLAY_GACHA_02 becomes the parent of the rest of the confirm window.
            // Animations 0 and 3 on it therefore move the whole window with its buttons and text.
            Transform parent_window_play_gacha = m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02].transform;
            m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_01].transform.parent = parent_window_play_gacha;
            m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_03].transform.parent = parent_window_play_gacha;
            m_Button[(int)eButton.CONFIRM_PLAY_GACHA_CLOSE].transform.parent = parent_window_play_gacha;
            m_Button[(int)eButton.CONFIRM_PLAY_GACHA_NO].transform.parent = parent_window_play_gacha;
            m_Button[(int)eButton.CONFIRM_PLAY_GACHA_YES].transform.parent = parent_window_play_gacha;
            m_Text[(int)eText.CONFIRM_PLAY_GACHA].transform.parent = parent_window_play_gacha;

            // The skill message window is set up the same way under WINDOW_MESSAGE_COUNT_UP_02.
            Transform parent_window_message_count_up = m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_02].transform;
            m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_01].transform.parent = parent_window_message_count_up;
            m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_03].transform.parent = parent_window_message_count_up;
            m_Button[(int)eButton.MESSAGE_COUNT_UP_CLOSE].transform.parent = parent_window_message_count_up;
            m_Text[(int)eText.MESSAGE_COUNT_UP].transform.parent = parent_window_message_count_up;
        }

        // フェーズ移行.
        ChangePhase(ePhase.WAIT, ePhase.INIT_DISP);
        // ChangePhase does not touch the timer, so this value holds and INIT_DISP begins after 0.1
        // seconds.
        m_WaitTimer = 0.1f;
    }

    /// <summary>
    /// 描画系初期化.
    /// </summary>
    void phaseInitDisp()
    {
        // ゲートのアニメ中ならまだ処理をしない.
        if(m_Sprite[(int)eSprite.GATE_01].IsAnim(0) == true){ return; }

        // プレイヤーの位置を整える.
        float rate = m_InputPinch.GetPinch();
        // scale = 1 − pinch/100; with the starting pinch of 40, scale is 0.6.
        float scale = (1.0f - (rate/ PINCH_MAX));
        // Writes a base position and rotation. The x and z are replaced by the scaled values
        // below, and y by UpdatePlayerModel later in this method.
        m_PlayerWrestler.transform.localPosition = new Vector3(MIN_PLAYER_POS_X, MIN_PLAYER_POS_Y, MIN_PLAYER_POS_Z);
        m_PlayerWrestler.transform.localRotation = Quaternion.Euler(0, INIT_PLAYER_ROT_Y, 0.0f);

        Vector3 difPos = new Vector3(DIF_PLAYER_POS_X,DIF_PLAYER_POS_Y,DIF_PLAYER_POS_Z);

        Vector3 pos = m_PlayerWrestler.transform.localPosition;

        pos.x = MIN_PLAYER_POS_X + (difPos.x*scale);
        pos.z = MIN_PLAYER_POS_Z + (difPos.z * scale);

        m_PlayerWrestler.transform.localPosition = pos;

        // Starts the standing loop on the model.
        m_PlayerController.CommonPlay(BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK);

        // メインメニュー初期化.
        m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
        // Turns the main menu's communication display on with both flags true, as the use and sell
        // completions also do.
        m_MainMenuGUI.SetEnableCommunicationMainMenu(true, true);

        // アイテム選択初期化.
        m_TabItemSelect.InitDisp();

        // 他シーンから遷移でアイテム購入を実施する状態になっているか確認.
        UserData userData = MonoSingleton<UserData>.instance;
        // Another scene can leave an item id in UserData to open the buy confirmation here. A
        // value above 0 starts it with the stored count.
        if(0 < userData.SelectedConsumeItem){
            m_TabItemSelect.StartDispConfirmBuy(
                userData.SelectedConsumeItem,
                userData.SelectedConsumeItemNum);
        }
        // Cleared right after, so the confirmation opens on this entry only.
        userData.SelectedConsumeItem = 0;
        userData.SelectedConsumeItemNum = 0;

        // ウィンドウ-アイテム使用初期化.
        m_WindowItemUse.InitDisp();

        // プレイヤーモデル更新.
        UpdatePlayerModel(false);

        // 描画消去.
        ClearDrawMessageConfirmPlayGacha();
        // Hides every gacha drawing layer so the screen opens with none of them shown.
        ClearDrawGetItem();
        ClearDrawGetItemResult();

        // フェーズ移行.
        if((m_TutorialMan == null) ||
           (m_TutorialMan.IsReady() == false)){
            // The tutorial runs only when a TutorialMan exists and reports ready; otherwise the
            // screen goes to MAIN after the fade.
            ChangePhase(ePhase.FADE_IN, ePhase.MAIN);
        }else{
            ChangePhase(ePhase.FADE_IN, ePhase.TUTORIAL);
        }
    }

    /// <summary>
    /// メイン.
    /// </summary>
    void phaseMain()
    {
        // Input starts enabled on each frame and is handed down a chain: main menu, tab, item
        // window, then the player model, each taking it if used.
        m_InputEnable = true;

        // 各UIからの入力チェック.
        m_InputEnable = UpdateInputCommon(m_InputEnable);
        // UpdateInputCommon returns false when it changed phase or scene or finished a main menu
        // process, so nothing else reads input this frame.
        if(m_InputEnable == false){ return; }
        // Collects whether either child wants the main menu's input blocked on the next frame.
        bool disableParentInput = false;

        // タブ-アイテムを使う.
        m_InputEnable &= m_TabItemSelect.UpdateInput(m_InputEnable) ? false : true;
        // Connect data is read even when the tab took no input this frame.
        TabItemSelect.ConnectData tab_item_select_data = m_TabItemSelect.GetConnectData();
        disableParentInput |= tab_item_select_data.m_DisableParentInput;
        // BACK_SCENE leaves for MAIN_MENU. CHANGE_PROCESS locks the item window while the tab
        // confirms a buy or use, and unlocks it on item selection. The other conditions store ids
        // and counts and switch phase.
        switch(tab_item_select_data.m_Condition){
        case TabItemSelect.eCondition.BACK_SCENE:
            TransNextScene(eNextScene.MAIN_MENU);
            break;
        case TabItemSelect.eCondition.CHANGE_PROCESS:
            if(tab_item_select_data.m_Process == TabItemSelect.eProcess.CONFIRM_BUY ||
                tab_item_select_data.m_Process == TabItemSelect.eProcess.CONFIRM_USE){
                m_WindowItemUse.SetDisableInput(true);
            }
            else if(tab_item_select_data.m_Process == TabItemSelect.eProcess.SELECT_ITEM){
                m_WindowItemUse.SetDisableInput(false);
            }
            break;
        case TabItemSelect.eCondition.BUY_ITEM:
            m_ShopItemID = tab_item_select_data.m_BuyShopItemID;
            m_BuyItemNum = tab_item_select_data.m_BuyItemNum;
            ChangePhase(ePhase.COMMUNICATION_BUY_SHOP_ITEM);
            break;
        case TabItemSelect.eCondition.USE_ITEM:
            m_ConsumeItemID = tab_item_select_data.m_UseItemID;
            m_UseItemNum = tab_item_select_data.m_UseItemNum;
            ChangePhase(ePhase.COMMUNICATION_USE_CONSUME_ITEM);
            break;
        // Items that open their own window, or cannot be used, always carry a count of 1.
        case TabItemSelect.eCondition.NO_USE_ITEM:
            m_ConsumeItemID = tab_item_select_data.m_UseItemID;
            m_UseItemNum = 1;
            ChangePhase(ePhase.DISP_MESSAGE_NOT_USE_ITEM);
            break;
        case TabItemSelect.eCondition.USE_ITEM_SKILL_COUNT_UP:
            m_ConsumeItemID = tab_item_select_data.m_UseItemID;
            m_UseItemNum = 1;
            ChangePhase(ePhase.SKILL_COUNT_UP_ITEM);
            break;
        case TabItemSelect.eCondition.USE_ITEM_SKILL_DISCIPLINE:
            m_ConsumeItemID = tab_item_select_data.m_UseItemID;
            m_UseItemNum = 1;
            ChangePhase(ePhase.SKILL_DISCIPLINE_ITEM);
            break;
        // Gacha tickets go to the confirm chain, not straight to communication.
        case TabItemSelect.eCondition.USE_ITEM_PLAY_GACHA:
            m_ConsumeItemID = tab_item_select_data.m_UseItemID;
            m_UseItemNum = 1;
            ChangePhase(ePhase.CONFIRM_PLAY_GACHA_ALL_MAX);
            break;
        // Wallpaper items use the common use-item request with a count of 1.
        case TabItemSelect.eCondition.USE_ITEM_CHANGE_WALLPAPER:
            m_ConsumeItemID = tab_item_select_data.m_UseItemID;
            m_UseItemNum = 1;
            ChangePhase(ePhase.COMMUNICATION_USE_CONSUME_ITEM);
            break;
        case TabItemSelect.eCondition.SELL_ITEM:
            m_SellItemID = tab_item_select_data.m_SellItemID;
            m_SellItemNum = tab_item_select_data.m_SellItemNum;
            ChangePhase(ePhase.COMMUNICATION_SELL_CONSUME_ITEM);
            break;
        // The chosen item and count are left in UserData, so phaseInitDisp opens the buy
        // confirmation for them on the next entry to this screen.
        case TabItemSelect.eCondition.PLAY_PURCHASE:
            MonoSingleton<UserData>.instance.SelectedConsumeItem = tab_item_select_data.m_SelectItem;
            MonoSingleton<UserData>.instance.SelectedConsumeItemNum = tab_item_select_data.m_BuyItemNum;
            TransNextScene(eNextScene.PURCHASE);
            break;
        }

        // The window only gets input the tab did not take. If both report an action on one frame,
        // this second switch runs later, so its ChangePhase is the one that holds.
        m_InputEnable &= m_WindowItemUse.UpdateInput(m_InputEnable) ? false : true;
        WindowItemUse.ConnectData window_item_use_data = m_WindowItemUse.GetConnectData();
        disableParentInput |= window_item_use_data.m_DisableParentInput;
        switch(window_item_use_data.m_Condition){
        case WindowItemUse.eCondition.CHANGE_PROCESS:
            if(window_item_use_data.m_Process == WindowItemUse.eProcess.CONFIRM_USE){
                m_TabItemSelect.SetDisableInput(true);
            }
            else if(window_item_use_data.m_Process == WindowItemUse.eProcess.SELECT_ITEM){
                m_TabItemSelect.SetDisableInput(false);
            }
            break;
        case WindowItemUse.eCondition.USE_ITEM:
            m_ConsumeItemID = window_item_use_data.m_UseItemID;
            m_UseItemNum = window_item_use_data.m_UseItemNum;
            ChangePhase(ePhase.COMMUNICATION_USE_CONSUME_ITEM);
            break;
        case WindowItemUse.eCondition.NO_USE_ITEM:
            m_ConsumeItemID = window_item_use_data.m_UseItemID;
            m_UseItemNum = 1;
            ChangePhase(ePhase.DISP_MESSAGE_NOT_USE_ITEM);
            break;
        case WindowItemUse.eCondition.USE_ITEM_SKILL_COUNT_UP:
            m_ConsumeItemID = window_item_use_data.m_UseItemID;
            m_UseItemNum = 1;
            ChangePhase(ePhase.SKILL_COUNT_UP_ITEM);
            break;
        case WindowItemUse.eCondition.USE_ITEM_SKILL_DISCIPLINE:
            m_ConsumeItemID = window_item_use_data.m_UseItemID;
            m_UseItemNum = 1;
            ChangePhase(ePhase.SKILL_DISCIPLINE_ITEM);
            break;
        case WindowItemUse.eCondition.USE_ITEM_PLAY_GACHA:
            m_ConsumeItemID = window_item_use_data.m_UseItemID;
            m_UseItemNum = 1;
            ChangePhase(ePhase.CONFIRM_PLAY_GACHA_ALL_MAX);
            break;
        case WindowItemUse.eCondition.USE_ITEM_CHANGE_WALLPAPER:
            m_ConsumeItemID = window_item_use_data.m_UseItemID;
            m_UseItemNum = 1;
            ChangePhase(ePhase.COMMUNICATION_USE_CONSUME_ITEM);
            break;
        case WindowItemUse.eCondition.SELL_ITEM:
            m_SellItemID = window_item_use_data.m_SellItemID;
            m_SellItemNum = window_item_use_data.m_SellItemNum;
            ChangePhase(ePhase.COMMUNICATION_SELL_CONSUME_ITEM);
            break;
        }

        // The model gets whatever input remains, for pinch zoom, turning and height.
        m_InputEnable = UpdatePlayerModel(m_InputEnable);

        // Takes effect in the next frame's UpdateInputCommon.
        m_DisableInput = disableParentInput;
    }

    /// <summary>
    /// メッセージ表示-アイテム使用不可.
    /// </summary>
    void phaseDispMessageNotUseItem()
    {
        // The first frame opens the common window with the notice and locks both child UIs. Later
        // frames close it on a touch and leave once it reports closed.
        if(m_InitPhase == false){
            string str = string.Empty;
            float lineSpace = 1.0f;
            str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_ITEM);
            m_WindowMessage.SetPosition(480.0f, 320.0f, -1.0f);
            m_WindowMessage.SetSize(360.0f, 200.0f);
            m_WindowMessage.Open(string.Empty, true);
            m_Text[(int)eText.MESSAGE].SetText(str);
            m_Text[(int)eText.MESSAGE].SetAnchor(TextAnchor.MiddleCenter);
            m_Text[(int)eText.MESSAGE].SetLineSpacing(lineSpace);
            // Moved to WINDOW_4 so it draws with the window.
            m_Text[(int)eText.MESSAGE].gameObject.layer = (int)GameSpriteMan.eLayer.WINDOW_4;
            m_Text[(int)eText.MESSAGE].transform.localPosition = new Vector3(0, 0, -1.0f);
            m_Text[(int)eText.MESSAGE].SetVisible(true);
            m_WindowItemUse.SetDisableInput(true);
            m_TabItemSelect.SetDisableInput(true);

            m_InitPhase = true;
        }else{
            // 開いたらタッチで閉じる.
            if(m_WindowMessage.IsOpen() == true)
            {
                // Any press of mouse button 0 while the window is open starts the close, with a
                // sound.
                if(Input.GetMouseButtonDown(0) == true){
                    m_WindowMessage.Close(true);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                }
            }
            // 閉じたら抜ける.
            else if(m_WindowMessage.IsClose() == true)
            {
                // Hides the text and unlocks both child UIs before going back to MAIN.
                m_Text[(int)eText.MESSAGE].SetVisible(false);
                m_WindowItemUse.SetDisableInput(false);
                m_TabItemSelect.SetDisableInput(false);
                
                ChangePhase(ePhase.MAIN);
            }
        }
    }

    /// <summary>
    /// 強化カウントアイテム.
    /// </summary>
    void phaseSkillCountUpItem()
    {
        // Set on every frame so the skill window can read input; its connect data decides the next
        // step.
        m_InputEnable = true;

        if(m_InitPhase == false){
            // Waits while an earlier request still holds the continue flag.
            if(MenuServerDataMan.GetComponent().IsContinueFlag() == true){ return; }
            // The main menu communication display is off while the skill window is up. On
            // BACK_SCENE it is turned back on with (true, false).
            m_MainMenuGUI.SetEnableCommunicationMainMenu(false, false);
            m_WindowSkillCountUpItem.Open(m_ConsumeItemID);

            m_InitPhase = true;
        }else{
            m_InputEnable &= m_WindowSkillCountUpItem.UpdateInput(m_InputEnable) ? false : true;
        
            WindowSkillCountUpItem.ConnectData window_skill_countup_data = m_WindowSkillCountUpItem.GetConnectData();
            // Assigned rather than ORed, because this phase reads no other UI's input.
            m_DisableInput = window_skill_countup_data.m_DisableParentInput;
            switch(window_skill_countup_data.m_Condition){
            case WindowSkillCountUpItem.eCondition.BACK_SCENE:
                m_MainMenuGUI.SetEnableCommunicationMainMenu(true, false);
                m_WindowItemUse.SetDisableInput(false);
                m_TabItemSelect.SetDisableInput(false);
                ChangePhase(ePhase.MAIN);
                break;
            case WindowSkillCountUpItem.eCondition.CHANGE_PROCESS:
                break;
            // The button sends the item, the count and the skill to raise. The communication phase
            // returns here, and the window opens again with the result.
            case WindowSkillCountUpItem.eCondition.INPUT_BUTTON:
                m_ConsumeItemID = window_skill_countup_data.m_ItemID;
                m_UseItemNum = window_skill_countup_data.m_UseItemNum;
                m_CountUpSkillID = window_skill_countup_data.m_CountUpSkillID;
                ChangePhase(ePhase.COMMUNICATION_USE_CONSUME_ITEM_COUNT_UP);
                break;
            }
        }
    }

    /// <summary>
    /// 最大強化アイテム.
    /// </summary>
    void phaseSkillDisciplineItem()
    {
        m_InputEnable = true;

        if(m_InitPhase == false){
            // Same flow as phaseSkillCountUpItem, using the discipline window and
            // TRANSMIT_USE_CONSUME_ITEM_DISCIPLINE.
            if(MenuServerDataMan.GetComponent().IsContinueFlag() == true){ return; }
            m_MainMenuGUI.SetEnableCommunicationMainMenu(false, false);
            m_WindowSkillDisciplineItem.Open(m_ConsumeItemID);

            m_InitPhase = true;
        }else{
            m_InputEnable &= m_WindowSkillDisciplineItem.UpdateInput(m_InputEnable) ? false : true;
        
            WindowSkillDisciplineItem.ConnectData window_skill_discipline_data = m_WindowSkillDisciplineItem.GetConnectData();
            // Taken straight from the discipline window, as in the count-up phase.
            m_DisableInput = window_skill_discipline_data.m_DisableParentInput;
            switch(window_skill_discipline_data.m_Condition){
            case WindowSkillDisciplineItem.eCondition.BACK_SCENE:
                m_MainMenuGUI.SetEnableCommunicationMainMenu(true, false);
                m_WindowItemUse.SetDisableInput(false);
                m_TabItemSelect.SetDisableInput(false);
                ChangePhase(ePhase.MAIN);
                break;
            case WindowSkillDisciplineItem.eCondition.CHANGE_PROCESS:
                break;
            // Stores the skill to train. After communication the phase comes back here and opens
            // the window again.
            case WindowSkillDisciplineItem.eCondition.INPUT_BUTTON:
                m_ConsumeItemID = window_skill_discipline_data.m_ItemID;
                m_UseItemNum = window_skill_discipline_data.m_UseItemNum;
                m_DisciplineSkillID = window_skill_discipline_data.m_DisciplineSkillID;
                ChangePhase(ePhase.COMMUNICATION_USE_CONSUME_ITEM_DISCIPLINE);
                break;
            }
        }
    }

    /// <summary>
    /// 体力回復選択.
    /// </summary>
    void phaseSelectRecharge()
    {
        if(m_InitPhase == false){
            // Logs the action points before the recharge selection begins.
            Debug.Log("Trans before recharge : act[" + MonoSingleton<UserData>.instance.ActionPoint + " / " + MonoSingleton<UserData>.instance.MaxActionPoint + "]");

            m_MainMenuGUI.SetSelectRecharge();
            // Both children are locked through their second disable flag, the same flag
            // UpdateInputCommon drives from the main menu's window state.
            m_TabItemSelect.SetDisableInput2(true);
            m_WindowItemUse.SetDisableInput2(true);

            m_InitPhase = true;
        }else{
            m_InputEnable = true;
            // Only the main menu interface reads input in this phase.
            m_InputEnable &= m_MainMenuGUI.UpdateInput(m_InputEnable) ? false : true;
            // Waits while selection or recharge is in progress and until
            // IsCommunicationWaitUseConsumeItem reports true. Only then is the chosen action read.
            if(m_MainMenuGUI.IsSelectRecharge()==true){
                return;
            }
            if(m_MainMenuGUI.IsRecharge()==true){
                return;
            }
            if(m_MainMenuGUI.IsCommunicationWaitUseConsumeItem() == false){ return; }

            MainMenuInterface.eAction action = m_MainMenuGUI.GetAction();
            ePhase next = ePhase.MAIN;
            m_TabItemSelect.SetDisableInput2(false);
            m_WindowItemUse.SetDisableInput2(false);
            // After a recharge, the screen returns to MAIN. If a massage or rehabilitation had
            // failed, SetCommunicationRehabilitation is called to resume it.
            if(action == MainMenuInterface.eAction.NJG_RECHARGE){
                m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
                ChangePhase(next);
                if(m_RechargeAction==MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE||
                    m_RechargeAction ==MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION ){
                    m_MainMenuGUI.SetCommunicationRehabilitation();
                }
            }else if(action == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK){
                m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
                // The stamina drink path also clears the continue flag before returning to MAIN.
                MenuServerDataMan.GetComponent().ClearContinueFlag();              
                ChangePhase(next);
                if(m_RechargeAction==MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE||
                    m_RechargeAction ==MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION ){
                    m_MainMenuGUI.SetCommunicationRehabilitation();
                }
            }else if(action == MainMenuInterface.eAction.PURCHASE){
                // Clearing the selected item means phaseInitDisp opens no buy confirmation on the
                // next entry to this screen.
                MonoSingleton<UserData>.instance.SelectedConsumeItem = 0;
                MonoSingleton<UserData>.instance.SelectedConsumeItemNum = 0;
                TransNextScene(eNextScene.PURCHASE);
            }else{
                // Any other action clears the continue flag and returns to MAIN.
                MenuServerDataMan.GetComponent().ClearContinueFlag();              
                ChangePhase(next);
            }
        }
    }

    /// <summary>
    /// ガチャ実施確認-全部最大.
    /// </summary>
    void phaseConfirmPlayGachaAllMax()
    {
        if(m_InitPhase == false){
            // The ticket decides the gacha. Both checks ask whether every item of that gacha is
            // already held, first without and then with the max-count condition.
            m_PlayGachaID = MenuServerDataMan.GetComponent().GetGachaTicketPlayGachaID(m_ConsumeItemID);
            m_AllGet = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, (int)MenuServerDataMan.eAddCountMax.NO);
            m_AllMax = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, (int)MenuServerDataMan.eAddCountMax.YES);
            
            // Each confirm window unlocks both children when it closes. When no window is shown
            // they stay locked into the effect, and GATE_END unlocks them.
            m_WindowItemUse.SetDisableInput(true);
            m_TabItemSelect.SetDisableInput(true);

            Debug.Log("Init gacha play check : gacha["+m_PlayGachaID+"] item["+m_ConsumeItemID+"] all get["+m_AllGet+"] max["+m_AllMax+"]");

            // 全部最大でなければスキップ.
            if(m_AllMax == false){
                // When not everything is at max, the next phase checks the held items; its init
                // branch runs on the next frame.
                ChangePhase(ePhase.CONFIRM_PLAY_GACHA_ALL_GET);
            }else{
                // 文言取得.
                string str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_MESSAGE_WARNING_GETABLE_ALL_SKILL_USE_COUNT_MAX);

                // 描画設定.
                SetDrawMessageConfirmPlayGacha(str, (int)MenuServerDataMan.eAddCountMax.YES);

                // While START is set, the window's opening animation plays and buttons are not
                // read.
                m_WindowPlayAnime = eAnime.START;
                m_InitPhase = true;
            }
        }else{
            m_InputEnable = true;
            // When START finishes, the flag becomes NULL and the method returns, so buttons are
            // read from the next frame. When END finishes, the window is cleared and the screen
            // returns to MAIN without playing the gacha.
            if(m_WindowPlayAnime != eAnime.NULL){
                if(m_WindowPlayAnime == eAnime.START){
                    if(m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02].IsAnim(0) == true){ return; }
                    m_WindowPlayAnime = eAnime.NULL;
                }else if(m_WindowPlayAnime == eAnime.END){
                    if(m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02].IsAnim(3) == true){ return; }
                    
                    m_WindowPlayAnime = eAnime.NULL;
                    ClearDrawMessageConfirmPlayGacha();
                    
                    m_WindowItemUse.SetDisableInput(false);
                    m_TabItemSelect.SetDisableInput(false);
                    ChangePhase(ePhase.MAIN);
                }
                return;
            }
            // With everything at max, only the close button is shown and read.
            for(int i = (int)eButton.CONFIRM_PLAY_GACHA_CLOSE; i <= (int)eButton.CONFIRM_PLAY_GACHA_CLOSE; i++){
                if(m_InputEnable == true){
                    if(m_Button[i].IsButton() == true){
                        m_InputEnable = false;
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

                        // Animation 3 is the closing animation polled above, and AnimSample
                        // applies its first frame at once.
                        for(int j = (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02; j <= (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02; j++){
                            m_Sprite[j].AnimPlay(3);
                            m_Sprite[j].AnimSample();
                        }
                        
                        m_WindowPlayAnime = eAnime.END;
                        return;
                    }else if(m_Button[i].IsDown() == true){
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// ガチャ実施確認-全部入手済み.
    /// </summary>
    void phaseConfirmPlayGachaAllGet()
    {
        if(m_InitPhase == false){
            // 入手可能ならスキップ.
            if(m_AllGet == false){
                // When items are still to be had, no warning is shown and the effect starts on the
                // next frame.
                ChangePhase(ePhase.EFFECT_GACHA);
            }else{
                // 文言取得.
                string str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_MESSAGE_WARNING_GETABLE_ALL_SKILL_HAVE);

                // 描画設定.
                SetDrawMessageConfirmPlayGacha(str, (int)MenuServerDataMan.eAddCountMax.NO);

                m_WindowPlayAnime = eAnime.START;
                m_InitPhase = true;
            }
        }else{
            m_InputEnable = true;
            if(m_WindowPlayAnime != eAnime.NULL){
                if(m_WindowPlayAnime == eAnime.START){
                    if(m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02].IsAnim(0) == true){ return; }
                    m_WindowPlayAnime = eAnime.NULL;
                }else if(m_WindowPlayAnime == eAnime.END){
                    if(m_Sprite[(int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02].IsAnim(3) == true){ return; }
                    
                    m_WindowPlayAnime = eAnime.NULL;
                    ClearDrawMessageConfirmPlayGacha();
                    
                    m_WindowItemUse.SetDisableInput(false);
                    m_TabItemSelect.SetDisableInput(false);
                    // Yes continues to the gacha. No returns to MAIN, and the ticket count is left
                    // as it was.
                    if(m_YesFlag == true){
                        ChangePhase(ePhase.EFFECT_GACHA);
                    }else{
                        ChangePhase(ePhase.MAIN);
                    }
                }
                return;
            }
            // Reads the No and Yes buttons, which are adjacent members of eButton.
            for(int i = (int)eButton.CONFIRM_PLAY_GACHA_NO; i <= (int)eButton.CONFIRM_PLAY_GACHA_YES; i++){
                if(m_InputEnable == true){
                    if(m_Button[i].IsButton() == true){
                        m_InputEnable = false;

                        for(int j = (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02; j <= (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02; j++){
                            m_Sprite[j].AnimPlay(3);
                            m_Sprite[j].AnimSample();
                        }
                        
                        m_WindowPlayAnime = eAnime.END;
                        // Yes and No play different sounds. The choice is kept in m_YesFlag until
                        // the closing animation ends.
                        if(i == (int)eButton.CONFIRM_PLAY_GACHA_YES){
                            m_YesFlag = true;
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        }else{
                            m_YesFlag = false;
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        }
                        return;
                    }else if(m_Button[i].IsDown() == true){
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// エフェクト-ガチャ.
    /// </summary>
    void phaseEffectGacha()
    {
        // 初期化.
        if(m_InitPhase == false){
            // The ticket count is lowered by one locally at the start of the effect, before the
            // request is sent; for example, 3 held become 2.
            ConsumeItemData consumeItemData = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_ConsumeItemID);
            int haveNum = consumeItemData.HaveNum - 1;
            MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum(m_ConsumeItemID, haveNum);
            // This first frame only sets up; the network and effect switches run from the next
            // frame.
            ChangeEffectTask(eEffectTask.GATE_START);
            m_NetworkTask = eNetworkTask.REQUEST;
            m_InitPhase = true;
            return;
        }

        // ネットワークタスク.
        switch(m_NetworkTask)
        {
        // WAIT and FINISH do nothing in the network switch.
        case eNetworkTask.WAIT:
            break;
        case eNetworkTask.REQUEST:
            // 通信中ならスキップ.
            if(MenuServerDataMan.GetComponent().IsContinueFlag() == true){ return; }

            // Sent again on each frame until Request returns true. The gate animation restarts
            // when the request is accepted.
            if(MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_PLAY_GACHA, m_PlayGachaID, 1) == true){
                // ゲート出現.
                SetDispGate(true);

                m_NetworkTask = eNetworkTask.COMMUNICATION;
            }
            break;
        case eNetworkTask.COMMUNICATION:
            // 通信完了待ち.
            if(MenuServerDataMan.GetComponent().IsComplete() == false){ break; }

            // ガチャ結果作っとく.
            MenuServerDataMan.GetGachaParam gacha_data = MenuServerDataMan.GetComponent().GetGachaData();
            // The single-item fields start from the result the gacha data holds now, with the
            // display index at 0.
            m_ItemGetNum = 0;
            m_ItemID = gacha_data.m_ItemID;
            m_ItemKind = gacha_data.m_ItemKind;
            m_ItemValue = gacha_data.m_Value;
            m_ItemBaseAddCount = gacha_data.m_BaseAddCount;

            // アイコンリセット.
            IconMan gtIm = MonoSingleton<IconMan>.instance;
            // Removes the communication icon once the draw is answered.
            gtIm.Reset(IconMan.eKind.COMMUNICATION);

            // フラグ初期化.
            MenuServerDataMan.GetComponent().ClearContinueFlag();

            // FINISH lets GATE_START hide the gate and show the first item.
            m_NetworkTask = eNetworkTask.FINISH;
            break;
        case eNetworkTask.FINISH:
            break;
        }

        // エフェクトタスク.
        float preEffectTime = m_EffectTime;
        // preEffectTime holds the time before this frame's step, so a check of "pre < T ≤ now"
        // fires on exactly one frame as the timer crosses T.
        m_EffectTime += Time.deltaTime;
        // Input is enabled again each frame, and the button loops below clear it when they take a
        // press.
        m_InputEnable = true;
        switch(m_EffectTask)
        {
        // ゲート出現.
        case eEffectTask.GATE_START:
            if(m_InitEffectTask == false){
                m_InitEffectTask = true;
                // The timer is zeroed again on the step's first frame, so its timings count from
                // here.
                m_EffectTime = 0.0f;
            }else{
                // ゲート開封のタイミングで獲得演出背景を表示.
                if((preEffectTime < GATE_ANIME_OPEN_TIME) && (GATE_ANIME_OPEN_TIME <= m_EffectTime)){
                    // At the gate's open time the old result list is hidden and the backdrop and
                    // flashes are shown.
                    ClearDrawGetItemResult();
                    SetDrawGetItemBG();

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
                }

                // 通信完了まで待つ.
                if(m_NetworkTask != eNetworkTask.FINISH){ break; }
                // ゲート出現が終わるまで待つ.
                if(m_Sprite[(int)eSprite.GATE_01].IsAnim(0) == true){ break; }

                // ゲート消して次へ.
                SetDispGate(false);
                // Reached only after the result is in and GATE_01 animation 0 has ended.
                ChangeEffectTask(eEffectTask.GET_ITEM);
            }
            break;
        // アイテム取得.
        case eEffectTask.GET_ITEM:
            if(m_InitEffectTask == false){
                // Draws the current item's icon, logo and text.
                SetDrawGetItem();

                // ボタン切り替え.
                MenuServerDataMan.GetGachaParam gacha_max_data = MenuServerDataMan.GetComponent().GetGachaData();
                // The skip button is shown only for draws of two or more items.
                if((gacha_max_data != null) && (2 <= gacha_max_data.m_ItemMax)){
                    m_Button[(int)eButton.SKIP_GET_ITEM_RESULT].SetVisible(true);
                }else{
                    m_Button[(int)eButton.SKIP_GET_ITEM_RESULT].SetVisible(false);
                }

                MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_002);

                m_InitEffectTask = true;
            }else{
                 // アイテム出現.
                if((preEffectTime < GET_ITEM_APPEAR_TIME) && (GET_ITEM_APPEAR_TIME <= m_EffectTime)){
                    // The NEW icon appears only when the current result's m_New is set.
                    MenuServerDataMan.GetGachaParam gacha_data_sound = MenuServerDataMan.GetComponent().GetGachaData();
                    if(gacha_data_sound.m_New == true){
                        int icon = (int)eIcon.GET_ITEM_NEW;
                        m_Icon[icon].SetVisible(true);
                    }

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                }
                // The skip button is read before the window animation check, so the remaining
                // items can be skipped while it plays. Skipping goes straight to the result list.
                for(int i = (int)eButton.SKIP_GET_ITEM_RESULT; i <= (int)eButton.SKIP_GET_ITEM_RESULT; i++){
                    if(m_InputEnable == true){
                        if(m_Button[i].IsButton()==true){
                            m_InputEnable = false;
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            ClearDrawGetItemReplay();
                            ChangeEffectTask(eEffectTask.GET_ITEM_RESULT);
                            return;
                        }else if(m_Button[i].IsDown() == true){
                            m_InputEnable = false;
                            break;
                        }
                    }
                }

                // ウインドウのアニメが終わるまで待つ.
                if(m_Sprite[(int)eSprite.WINDOW_GET_ITEM].IsAnim(0) == true){ break; }
                // The item text appears only once the window's opening animation has ended.
                m_Text[(int)eText.GET_ITEM].SetVisible(true);

                // A tap on mouse button 0 moves to the next step. A button held this frame blocks
                // it, since m_InputEnable is then false.
                if((m_InputEnable == true) && (Input.GetMouseButtonDown(0) == true)){
                    // The index rises before the checks below. With 3 non-skill items, taps give
                    // indices 1 and 2; then 3 is not below 3, so the result list opens.
                    m_ItemGetNum++;
                    MenuServerDataMan.GetGachaParam gacha_data_get = MenuServerDataMan.GetComponent().GetGachaData();
                    // The count message is checked before the discipline message, so an item with
                    // both shows only the count message.
                    if((m_ItemKind == MenuServerDataMan.eItemKind.TECHNIC) &&
                        (1 <= gacha_data_get.m_BaseAddCount)){
                        ChangeEffectTask(eEffectTask.MESSAGE_SKILL_ADD_COUNT);
                    }else if((m_ItemKind == MenuServerDataMan.eItemKind.TECHNIC) &&
                        (1 <= gacha_data_get.m_Discipline)){
                        ChangeEffectTask(eEffectTask.MESSAGE_SKILL_DISCIPLINE);
                    }else if(m_ItemGetNum < gacha_data_get.m_ItemMax){
                        // Copy is called with the new index, and the single-item fields read after
                        // it are stored as the next item before GET_ITEM redraws.
                        gacha_data_get.Copy(m_ItemGetNum);
                        m_ItemID = gacha_data_get.m_ItemID;
                        m_ItemKind = gacha_data_get.m_ItemKind;
                        m_ItemValue = gacha_data_get.m_Value;
                        m_ItemBaseAddCount = gacha_data_get.m_BaseAddCount;
                        ClearDrawGetItemReplay();
                        ChangeEffectTask(eEffectTask.GET_ITEM);
                    }else if(2 <= gacha_data_get.m_ItemMax){
                        // Draws of two or more items end on the result list; a single-item draw
                        // goes straight to GATE_END.
                        ClearDrawGetItemReplay();
                        ChangeEffectTask(eEffectTask.GET_ITEM_RESULT);
                    }else{
                        ChangeEffectTask(eEffectTask.GATE_END);
                    }
                }
            }
            break;
        // エフェクト-メッセージ-技強化カウント.
        case eEffectTask.MESSAGE_SKILL_ADD_COUNT:
            if(m_InitEffectTask == false){
                // Skill data for the current skill result. The text is built once, on the step's
                // first frame.
                SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(m_ItemID);

                string skillName = skillData.SkillName;
                // Names of 21 or more characters get a line break after the 18th character: a
                // 24-character name becomes 18 characters, a newline and 6 characters.
                if(21 <= skillName.Length){
                    skillName = skillName.Insert(18, "\n");
                }
                // New use count = DefaultCount + the count added by the draw; for a default of 3
                // and an add of 2, the message shows 5.
                int afterCount = skillData.DefaultCount + m_ItemBaseAddCount;
                string str = MonoSingleton<ProgramTextMan>.instance.GetText(
                    ProgramTextMan.eTarget.RGGI_MESSAGE_UP_SKILL_USE_COUNT, afterCount, skillName);

                // 描画設定.
                SetDrawMessageCountUp(str);

                // The close button is not read until the opening animation has finished.
                m_WindowPlayAnime = eAnime.START;
                m_InitEffectTask = true;
            }else{
                if(m_WindowPlayAnime != eAnime.NULL){
                    if(m_WindowPlayAnime == eAnime.START){
                        if(m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_02].IsAnim(0) == true){ return; }
                        m_WindowPlayAnime = eAnime.NULL;
                    }else if(m_WindowPlayAnime == eAnime.END){
                        // After the closing animation, the next item, the result list or GATE_END
                        // is chosen as in GET_ITEM. m_ItemGetNum was already raised by the tap
                        // that opened this message.
                        if(m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_02].IsAnim(3) == true){ return; }

                        // N以上の時.
                        MenuServerDataMan.GetGachaParam gacha_data_add = MenuServerDataMan.GetComponent().GetGachaData();

                        m_WindowPlayAnime = eAnime.NULL;
                        ClearDrawMessageCountUp();
                        if(m_ItemGetNum < gacha_data_add.m_ItemMax){
                            gacha_data_add.Copy(m_ItemGetNum);
                            m_ItemID = gacha_data_add.m_ItemID;
                            m_ItemKind = gacha_data_add.m_ItemKind;
                            m_ItemValue = gacha_data_add.m_Value;
                            m_ItemBaseAddCount = gacha_data_add.m_BaseAddCount;
                            ClearDrawGetItemReplay();
                            ChangeEffectTask(eEffectTask.GET_ITEM);
                        }else if(2 <= gacha_data_add.m_ItemMax){
                            ClearDrawGetItemReplay();
                            ChangeEffectTask(eEffectTask.GET_ITEM_RESULT);
                        }else{
                            ChangeEffectTask(eEffectTask.GATE_END);
                        }
                    }
                    return;
                }
                // The close button plays animation 3 on the message window, and the choice above
                // is made once it ends.
                for(int i = (int)eButton.MESSAGE_COUNT_UP_CLOSE; i <= (int)eButton.MESSAGE_COUNT_UP_CLOSE; i++){
                    if(m_InputEnable == true){
                        if(m_Button[i].IsButton() == true){
                            m_InputEnable = false;
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

                            // 終了アニメ設定.
                            for(int j = (int)eSprite.WINDOW_MESSAGE_COUNT_UP_02; j <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_02; j++){
                                m_Sprite[j].AnimPlay(3);
                                m_Sprite[j].AnimSample();
                            }
                            m_WindowPlayAnime = eAnime.END;
                            return;
                        }else if(m_Button[i].IsDown() == true){
                            m_InputEnable = false;
                            break;
                        }
                    }
                }
                // アイテム獲得スキップしてもアイテム獲得結果を見せるように.
                for(int i = (int)eButton.SKIP_GET_ITEM_RESULT; i <= (int)eButton.SKIP_GET_ITEM_RESULT; i++){
                    // The skip button is still read while this message is up. Skipping clears the
                    // message and the current item's logos and goes to the result list.
                    if(m_InputEnable == true){
                        if(m_Button[i].IsButton() == true){
                            m_InputEnable = false;
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            
                            ClearDrawMessageCountUp();
                            ClearDrawGetItemReplay();

                            ChangeEffectTask(eEffectTask.GET_ITEM_RESULT);
                            return;
                        }else if(m_Button[i].IsDown() == true){
                            m_InputEnable = false;
                            break;
                        }
                    }
                }
            }
            break;
        // エフェクト-メッセージ-技修行.
        case eEffectTask.MESSAGE_SKILL_DISCIPLINE:
            if(m_InitEffectTask == false){
                // The discipline message shows the draw's m_Discipline as the new level, with the
                // skill name unbroken.
                MenuServerDataMan.GetGachaParam gacha_data = MenuServerDataMan.GetComponent().GetGachaData();
                SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(m_ItemID);

                int afterCount = gacha_data.m_Discipline;
                string str = MonoSingleton<ProgramTextMan>.instance.GetText(
                    ProgramTextMan.eTarget.RGGI_MESSAGE_UP_SKILL_DISCIPLINE, afterCount, skillData.SkillName);

                // 描画設定.
                SetDrawMessageCountUp(str);

                m_WindowPlayAnime = eAnime.START;
                m_InitEffectTask = true;
            }else{
                if(m_WindowPlayAnime != eAnime.NULL){
                    if(m_WindowPlayAnime == eAnime.START){
                        // Same wait, close and skip handling as the count message.
                        if(m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_02].IsAnim(0) == true){ return; }
                        m_WindowPlayAnime = eAnime.NULL;
                    }else if(m_WindowPlayAnime == eAnime.END){
                        if(m_Sprite[(int)eSprite.WINDOW_MESSAGE_COUNT_UP_02].IsAnim(3) == true){ return; }

                        // N以上の時.
                        MenuServerDataMan.GetGachaParam gacha_data = MenuServerDataMan.GetComponent().GetGachaData();

                        m_WindowPlayAnime = eAnime.NULL;
                        ClearDrawMessageCountUp();
                        if(m_ItemGetNum < gacha_data.m_ItemMax){
                            gacha_data.Copy(m_ItemGetNum);
                            m_ItemID = gacha_data.m_ItemID;
                            m_ItemKind = gacha_data.m_ItemKind;
                            m_ItemValue = gacha_data.m_Value;
                            m_ItemBaseAddCount = gacha_data.m_BaseAddCount;
                            ClearDrawGetItemReplay();
                            ChangeEffectTask(eEffectTask.GET_ITEM);
                        }else if(2 <= gacha_data.m_ItemMax){
                            ClearDrawGetItemReplay();
                            ChangeEffectTask(eEffectTask.GET_ITEM_RESULT);
                        }else{
                            ChangeEffectTask(eEffectTask.GATE_END);
                        }
                    }
                    return;
                }
                for(int i = (int)eButton.MESSAGE_COUNT_UP_CLOSE; i <= (int)eButton.MESSAGE_COUNT_UP_CLOSE; i++){
                    if(m_InputEnable == true){
                        if(m_Button[i].IsButton() == true){
                            m_InputEnable = false;
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

                            // 終了アニメ設定.
                            for(int j = (int)eSprite.WINDOW_MESSAGE_COUNT_UP_02; j <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_02; j++){
                                m_Sprite[j].AnimPlay(3);
                                m_Sprite[j].AnimSample();
                            }
                            m_WindowPlayAnime = eAnime.END;
                            return;
                        }else if(m_Button[i].IsDown() == true){
                            m_InputEnable = false;
                            break;
                        }
                    }
                }
                // アイテム獲得スキップしてもアイテム獲得結果を見せるように.
                for(int i = (int)eButton.SKIP_GET_ITEM_RESULT; i <= (int)eButton.SKIP_GET_ITEM_RESULT; i++){
                    if(m_InputEnable == true){
                        if(m_Button[i].IsButton() == true){
                            m_InputEnable = false;
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            
                            ClearDrawMessageCountUp();
                            ClearDrawGetItemReplay();

                            ChangeEffectTask(eEffectTask.GET_ITEM_RESULT);
                            return;
                        }else if(m_Button[i].IsDown() == true){
                            m_InputEnable = false;
                            break;
                        }
                    }
                }
            }
            break;
        // 取得結果.
        case eEffectTask.GET_ITEM_RESULT:
            // The first frame draws the grid and plays the same sound as a single-item pickup.
            if(m_InitEffectTask == false){
                SetDrawGetItemResult();

                MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_002);
                
                m_InitEffectTask = true;
            }else{
                // スプライトタッチ判定.
                if(Input.GetMouseButtonDown(0) == true){
                    // スクリーン座標のYを反転.
                    Vector3 tPos    = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0.0f);
                    // The touch point is tested against each slot up to m_ItemMax, and the first
                    // slot that contains it becomes the selection.
                    MenuServerDataMan.GetGachaParam gacha_data = MenuServerDataMan.GetComponent().GetGachaData();
                    // m_ItemMax must not exceed 10, the number of slots built in phaseLoadData.
                    for(int i = 0; i < gacha_data.m_ItemMax; i++){
                        if(m_SpriteResult[i].IsInside(tPos.x, tPos.y)){
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            // Shows the touched slot's description; touching another slot replaces
                            // it.
                            SetDrawGetItemResultIcon(i);
                            break;
                        }
                    }
                }

                for(int i = (int)eButton.BACK_GET_ITEM_RESULT; i <= (int)eButton.BACK_GET_ITEM_RESULT; i++){
                    if(m_InputEnable == true){
                        if(m_Button[i].IsButton()==true){
                            m_InputEnable = false;
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            // Back closes the result list through GATE_END.
                            ChangeEffectTask(eEffectTask.GATE_END);
                            return;
                        }else if(m_Button[i].IsDown() == true){
                            m_InputEnable = false;
                            break;
                        }
                    }
                }
            }
            break;
        // ゲート収納.
        case eEffectTask.GATE_END:
            if(m_InitEffectTask == false){
                // ゲート出現.
                SetDispGate(true);
                m_InitEffectTask = true;
                m_EffectTime = 0.0f;
            }else{
                // ゲート開封のタイミングでアイテム取得結果を非表示.
                if((preEffectTime < GATE_ANIME_OPEN_TIME) && (GATE_ANIME_OPEN_TIME <= m_EffectTime)){
                    // At the open time everything from the draw is hidden, a sound plays and the
                    // item window's list is refreshed, so the new counts show when the gate ends.
                    ClearDrawGetItem();
                    ClearDrawGetItemResult();

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);

                    // アイテムリスト更新.
                    m_WindowItemUse.ChangeDispHaveItemList();
                }
                // ゲート出現が終わるまで待つ.
                if(m_Sprite[(int)eSprite.GATE_01].IsAnim(0) == true){ break; }

                // ネットワークタスク終了.
                m_NetworkTask = eNetworkTask.NULL;

                // 抜ける.
                m_WindowItemUse.SetDisableInput(false);
                // Unlocks both children, the second of the two calls made once the gate has
                // finished.
                m_TabItemSelect.SetDisableInput(false);
                // MAIN resumes after GATE_01 finishes; m_NetworkTask was set back to NULL just
                // above.
                ChangePhase(ePhase.MAIN);
            }
            break;
        }
    }

    /// <summary>
    /// 通信-ショップ商品購入.
    /// </summary>
    void phaseCommunicationBuyShopItem()
    {
        if(m_InitPhase == false){
            // Waits for an earlier request to release the continue flag, then repeats Request on
            // each frame until it is accepted.
            if(MenuServerDataMan.GetComponent().IsContinueFlag() == true){ return; }

            if(MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_BUY_SHOP_ITEM, m_ShopItemID, m_BuyItemNum) == false){ return; }

            m_InitPhase = true;
        }else{
            // On completion the main menu returns to its default display, the flag is cleared and
            // the item list is refreshed before MAIN.
            if(MenuServerDataMan.GetComponent().IsComplete() == true){
                // メインメニュー-通常モード.
                m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);

                MenuServerDataMan.GetComponent().ClearContinueFlag();

                // アイテムリスト更新.
                m_WindowItemUse.ChangeDispHaveItemList();

                ChangePhase(ePhase.MAIN);
            }
        }
    }

    /// <summary>
    /// 通信-消費アイテム使用.
    /// </summary>
    void phaseCommunicationUseConsumeItem()
    {
        if(m_InitPhase == false){
            if(MenuServerDataMan.GetComponent().IsContinueFlag() == true){ return; }

            // Covers normal use and wallpaper items; for wallpaper m_UseItemNum is 1.
            if(MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_USE_CONSUME_ITEM, m_ConsumeItemID, m_UseItemNum) == false){ return; }

            m_InitPhase = true;
        }else{
            if(MenuServerDataMan.GetComponent().IsComplete() == true){
                // 壁紙が初期状態ならモデルの形状を作り直す.
                int editPartsId = MonoSingleton<UserData>.instance.GetEditPartsIconId(BattleConst.eEditPartsCategory.DRARIREN);
                // When the DRARIREN edit parts icon id is 0, the model's shape is rebuilt with
                // SetShape.
                if(editPartsId == 0){
                    m_PlayerController.SetShape();
                }

                // パラメータの反映.
                MonoSingleton<UserData>.instance.ApplyFullParam();

                // メインメニュー-通常モード.
                m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);

                // アイテムリスト更新.
                m_WindowItemUse.ChangeDispHaveItemList();

                // The continue flag is cleared after the list refresh and before the main menu
                // display is turned back on.
                MenuServerDataMan.GetComponent().ClearContinueFlag();
                
                // メインメニュー-戦力を表示.
                m_MainMenuGUI.SetEnableCommunicationMainMenu(true, true);

                ChangePhase(ePhase.MAIN);
            }
        }
    }

    /// <summary>
    /// 通信-消費アイテム使用-技強化カウント.
    /// </summary>
    void phaseCommunicationUseConsumeItemCountUp()
    {
        if(m_InitPhase == false){
            if(MenuServerDataMan.GetComponent().IsContinueFlag() == true){ return; }

            // The skill id is sent as a string in the last argument, with 0.0f before it.
            if(MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_USE_CONSUME_ITEM_COUNT_UP, m_ConsumeItemID, m_UseItemNum, 0.0f, m_CountUpSkillID.ToString()) == false){ return; }

            m_InitPhase = true;
        }else{
            if(MenuServerDataMan.GetComponent().IsComplete() == true){
                // メインメニュー-通常モード.
                m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);

                // アイテムリスト更新.
                m_WindowItemUse.ChangeDispHaveItemList();

                // 結果更新.
                m_WindowSkillCountUpItem.ChangeDispResult();

                MenuServerDataMan.GetComponent().ClearContinueFlag();

                // Returning to the same phase with m_InitPhase cleared runs its first-frame branch
                // again, which opens the window for m_ConsumeItemID once more.
                ChangePhase(ePhase.SKILL_COUNT_UP_ITEM);
            }
        }
    }

    /// <summary>
    /// 通信-消費アイテム使用-技修行.
    /// </summary>
    void phaseCommunicationUseConsumeItemDiscipline()
    {
        if(m_InitPhase == false){
            if(MenuServerDataMan.GetComponent().IsContinueFlag() == true){ return; }

            if(MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_USE_CONSUME_ITEM_DISCIPLINE, m_ConsumeItemID, m_UseItemNum, 0.0f, m_DisciplineSkillID.ToString()) == false){ return; }

            m_InitPhase = true;
        }else{
            if(MenuServerDataMan.GetComponent().IsComplete() == true){
                // メインメニュー-通常モード.
                m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);

                // アイテムリスト更新.
                m_WindowItemUse.ChangeDispHaveItemList();

                // 結果更新.
                m_WindowSkillDisciplineItem.ChangeDispResult();

                MenuServerDataMan.GetComponent().ClearContinueFlag();

                // Same return path as the count-up, back to SKILL_DISCIPLINE_ITEM.
                ChangePhase(ePhase.SKILL_DISCIPLINE_ITEM);
            }
        }
    }

    /// <summary>
    /// 通信-消費アイテム売却.
    /// </summary>
    void phaseCommunicationSellConsumeItem()
    {
        if(m_InitPhase == false){
            if(MenuServerDataMan.GetComponent().IsContinueFlag() == true){ return; }

            // Sends the sell kind ITEM together with the item and the count.
            if(MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_SELL_SHOP_ITEM, (int)MenuServerDataMan.eSellKind.ITEM, m_SellItemID, m_SellItemNum) == false){ return; }

            m_InitPhase = true;
        }else{
            if(MenuServerDataMan.GetComponent().IsComplete() == true){
                // ローカルで所持数を減らしておく.
                ConsumeItemData consumeItem = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_SellItemID);
                // After the server confirms, the held count is lowered locally by the number sold:
                // 5 held and 2 sold leave 3.
                MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum(m_SellItemID, consumeItem.HaveNum - m_SellItemNum);

                // メインメニュー-通常モード.
                m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);

                // アイテムリスト更新.
                m_WindowItemUse.ChangeDispHaveItemList();

                MenuServerDataMan.GetComponent().ClearContinueFlag();

                // メインメニュー-戦力を表示.
                m_MainMenuGUI.SetEnableCommunicationMainMenu(true, true);

                ChangePhase(ePhase.MAIN);
            }
        }
    }

    /// <summary>
    /// 通信-ユーザデータ更新.
    /// </summary>
    void phaseCommunicationUpdateUserData()
    {
        if(m_InitPhase == false){
            // 通信中ならスキップ.
            if(MenuServerDataMan.GetComponent().IsContinueFlag() == true){ return; }

            // 送信.
            if(MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA) == false){ return; }
            // The main menu communication display is turned off while the save request runs.
            m_MainMenuGUI.SetEnableCommunicationMainMenu(false, false);
            m_InitPhase = true;
        }else{
            // 完了チェック.
            if(MenuServerDataMan.GetComponent().IsComplete() == true){
                // フラグリセット.
                MenuServerDataMan.GetComponent().ClearContinueFlag();

                // Fades out, then NEXT_LEVEL loads the next scene.
                ChangePhase(ePhase.FADE_OUT, ePhase.NEXT_LEVEL);
            }
        }
    }

    /// <summary>
    /// チュートリアル.
    /// </summary>
    void phaseTutorial()
    {
        // The first frame starts the tutorial. Later frames poll IsFinish, go to MAIN when it
        // ends, and otherwise call GetAppearMessage.
        if(m_InitPhase == false){

            // チュートリアル開始.
            m_TutorialMan.Play();

            m_InitPhase = true;
        }else{
            // 終わったら次.
            if(m_TutorialMan.IsFinish() == true){
                ChangePhase(ePhase.MAIN);
            }else{
                // チュートリアルメッセージの出現状態取得.
                m_TutorialMan.GetAppearMessage();
            }
        }
    }

    /// <summary>
    /// フェードイン.
    /// </summary>
    void phaseFadeIn()
    {
        // FadeIn is called on each frame until it reports true; then the phase given as next is
        // entered.
        if(MonoSingleton<FadeScreen>.instance.FadeIn() == true){
            ChangePhase(m_NextPhase);
        }
    }

    /// <summary>
    /// フェードアウト.
    /// </summary>
    void phaseFadeOut()
    {
        // Works the same way with FadeOut; TransNextScene reaches NEXT_LEVEL through it.
        if(MonoSingleton<FadeScreen>.instance.FadeOut() == true){
            ChangePhase(m_NextPhase);
        }
    }

    /// <summary>
    /// 待ち.
    /// /描画の待ちに使う.
    /// </summary>
    void phaseWait()
    {
        // The timer runs down by frame time, and the stored next phase begins once it reaches 0 or
        // below.
        m_WaitTimer -= Time.deltaTime;
        if(m_WaitTimer <= 0.0f){
            ChangePhase(m_NextPhase);
        }
    }

    /// <summary>
    /// レベルの遷移.
    /// </summary>
    void phaseNextLevel()
    {
        // 終了.
        MenuCommon.FinalizeScene();
        // Scene teardown, the tab's Finish and the user data save all run before any scene is
        // loaded.
        m_TabItemSelect.Finish();
        MonoSingleton<UserData>.instance.Save();

        // プレイヤー座標を戻しとく.
        m_PlayerWrestler.transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
        // The model is put at MenuCommon.WRESTLER_HIDE_POSITION with zero rotation before the next
        // scene loads.
        m_PlayerWrestler.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

        // カメラ座標.
        Camera camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
        // The 3D camera's local position and rotation are reset.
        camera.gameObject.transform.localPosition = Vector3.zero;
        camera.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);

        // キャッシュ削除.
        MonoSingleton<GameDataMan>.instance.CacheClear();

        // シーン取得.
        switch(m_NextScene){
        // メインメニュー
        case eNextScene.MAIN_MENU:{
                // For MAIN_MENU the destination depends on where this screen was entered from.
                // Each map scene gets its own s_SourceScene set to ITEM before it loads.
                if(s_SourceScene == eNextScene.MAIN_MENU){
                    Application.LoadLevel("MainMenu");
                }else if(s_SourceScene == eNextScene.MAIN_MENU_TAG){
                    Application.LoadLevel("MainMenuTag");
                }else if(s_SourceScene == eNextScene.MAP){
                    MapMenu.s_SourceScene = MapMenu.eNextScene.ITEM;
                    Application.LoadLevel("MapMenu");
                }else if(s_SourceScene == eNextScene.MAP_TAG){
                    MapMenuTag.s_SourceScene = MapMenuTag.eNextScene.ITEM;
                    Application.LoadLevel("MapMenuTag");
                }else if(s_SourceScene == eNextScene.ONLINE){
                    MapOnline.s_SourceScene = MapOnline.eNextScene.ITEM;
                    Application.LoadLevel("MapOnline");
                }else if(s_SourceScene == eNextScene.ONLINE_TAG){
                    MapOnlineTag.s_SourceScene = MapOnlineTag.eNextScene.ITEM;
                    Application.LoadLevel("MapOnlineTag");
                }else if(s_SourceScene == eNextScene.REGULATION){
                    // Regulation-type sources return to their map only while battle data exists.
                    // With none, both this class's source and the map's source are reset to
                    // MAIN_MENU and a main menu scene is loaded.
                    if(MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0){
                        s_SourceScene = eNextScene.MAIN_MENU;
                        MapRegulation.s_SourceScene = MapRegulation.eNextScene.MAIN_MENU;
                        Application.LoadLevel("MainMenu");
                    }else{
                        MapRegulation.s_SourceScene = MapRegulation.eNextScene.ITEM;
                        Application.LoadLevel("MapRegulation");
                    }
                }else if(s_SourceScene == eNextScene.REGULATION_TAG){
                    if(MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0){
                        s_SourceScene = eNextScene.MAIN_MENU;
                        MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.MAIN_MENU;
                        // Tag sources fall back to MainMenuTag instead of MainMenu.
                        Application.LoadLevel("MainMenuTag");
                    }else{
                        MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.ITEM;
                        Application.LoadLevel("MapRegulationTag");
                    }
                }else if(s_SourceScene == eNextScene.RAID){
                    if(MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0){
                        s_SourceScene = eNextScene.MAIN_MENU;
                        MapRaid.s_SourceScene = MapRaid.eNextScene.MAIN_MENU;
                        Application.LoadLevel("MainMenu");
                    }else{
                        MapRaid.s_SourceScene = MapRaid.eNextScene.ITEM;
                        Application.LoadLevel("MapRaid");
                    }
                }else if(s_SourceScene == eNextScene.RAID_TAG){
                    if(MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0){
                        s_SourceScene = eNextScene.MAIN_MENU;
                        MapRaidTag.s_SourceScene = MapRaidTag.eNextScene.MAIN_MENU;
                        Application.LoadLevel("MainMenuTag");
                    }else{
                        MapRaidTag.s_SourceScene = MapRaidTag.eNextScene.ITEM;
                        Application.LoadLevel("MapRaidTag");
                    }
                }else if(s_SourceScene == eNextScene.G1){
                    if(MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0){
                        s_SourceScene = eNextScene.MAIN_MENU;
                        MapG1.s_SourceScene = MapG1.eNextScene.MAIN_MENU;
                        Application.LoadLevel("MainMenu");
                    }else{
                        MapG1.s_SourceScene = MapG1.eNextScene.ITEM;
                        Application.LoadLevel("MapG1");
                    }
                }else if(s_SourceScene == eNextScene.STAR){
                    if(MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0){
                        s_SourceScene = eNextScene.MAIN_MENU;
                        MapStar.s_SourceScene = MapStar.eNextScene.MAIN_MENU;
                        Application.LoadLevel("MainMenu");
                    }else{
                        MapStar.s_SourceScene = MapStar.eNextScene.ITEM;
                        Application.LoadLevel("MapStar");
                    }
                }else if(s_SourceScene == eNextScene.STAR_TAG){
                    if(MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0){
                        s_SourceScene = eNextScene.MAIN_MENU;
                        MapStarTag.s_SourceScene = MapStarTag.eNextScene.MAIN_MENU;
                        Application.LoadLevel("MainMenuTag");
                    }else{
                        MapStarTag.s_SourceScene = MapStarTag.eNextScene.ITEM;
                        Application.LoadLevel("MapStarTag");
                    }
                }else if(s_SourceScene == eNextScene.ELLALIO_STAGE){
                    // EllaLioStage is loaded with ITEM as its source and no data check.
                    EllaLioStage.s_SourceScene = EllaLioStage.eNextScene.ITEM;
                    Application.LoadLevel("EllaLioStage");
                }else{
                    // Any other source returns to MainMenu.
                    Application.LoadLevel("MainMenu");
                }
            }
            break;
        // 課金
        case eNextScene.PURCHASE:
            // The Purchase scene records ITEM as its source.
            Purchase.s_SourceScene = Purchase.eNextScene.ITEM;
            Application.LoadLevel("Purchase");
            break;
        // ガチャ
        case eNextScene.GACHA:
            // GACHA and the default case both load MainMenu.
            Application.LoadLevel("MainMenu");
            break;
        // メインメニュー
        default:
            Application.LoadLevel("MainMenu");
            break;
        }
    }

    /// <summary>
    /// プレイヤーモデル更新.
    /// </summary>
    bool UpdatePlayerModel(bool inputEnable)
    {
        // Returns the input flag less whatever the pinch or the swipe used this frame.
        float disp_y = 0.0f;

        // ズーム.
        m_InputPinch.Update(inputEnable);
        float rate = m_InputPinch.GetPinch();

        // Same distance formula as phaseInitDisp, recomputed every frame from the current pinch.
        float scale = (1.0f - (rate / PINCH_MAX));
        Vector3 difPos = new Vector3(DIF_PLAYER_POS_X, DIF_PLAYER_POS_Y, DIF_PLAYER_POS_Z);

        Vector3 pos = m_PlayerWrestler.transform.localPosition;
        pos.x = MIN_PLAYER_POS_X + (difPos.x * scale);
        pos.z = MIN_PLAYER_POS_Z + (difPos.z * scale);

        m_PlayerWrestler.transform.localPosition = pos;
        
        
        // A pinch in progress blocks the swipe for this frame.
        inputEnable &= m_InputPinch.IsPinch() ? false : true;

        // 回転.
        m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].Update(inputEnable);
        float angleY = m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].GetScrollH();
        // Rotation = 360 − H/2. H = 376 gives 172 degrees, H = 720 gives 0, and H = 0 gives 360,
        // the same pose as 0.
        angleY = 360.0f - (angleY / PLAYER_ROTATE_RATE);
        m_PlayerWrestler.transform.localRotation = Quaternion.Euler(0, angleY, 0.0f);

        // カメラ-縦.
        disp_y = m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].GetScrollV();
        disp_y /= CAMERA_MOVE_Y_SCREEN;
        // Subtracting V × −1 adds V, so disp_y = −1 + V/200; V = 200 gives 0 and V = 0 gives −1.
        disp_y = CAMERA_MOVE_Y_MAX - ((disp_y) * (-1));

        // A swipe in progress takes the input.
        inputEnable &= m_InputSwipe[(int)eSwipe.ROTATE_PLAYER].IsInput() ? false : true;

        // 基準の高さ.
        float startPositionY = -1.45f;
        // 座標を更新.
        Vector3 tPos = m_PlayerWrestler.transform.localPosition;
        // y = −1.45 − disp_y: V = 120 gives −1.05, V = 0 gives −0.45, and V = 200 gives −1.45.
        tPos.y = startPositionY - disp_y;
        m_PlayerWrestler.transform.localPosition = tPos;

        return inputEnable;
    }

    /// <summary>
    /// 共通入力処理.
    /// </summary>
    bool UpdateInputCommon(bool inputEnable)
    {
        // While a child asks to block parent input, the main menu is not updated and the
        // children's second disable flag is left unchanged.
        if(m_DisableInput == true){ return inputEnable; }

        // The main menu gets input first and may take it.
        inputEnable &= m_MainMenuGUI.UpdateInput(inputEnable) ? false : true;
        MainMenuInterface.ConnectData main_manu_data = m_MainMenuGUI.GetConnectData();
        // Each of the four conditions below returns false, ending the frame's input even when
        // nothing changes phase.
        switch(main_manu_data.m_Condition){
        case MainMenuInterface.eCondition.BACK_SCENE:
            TransNextScene(eNextScene.MAIN_MENU);
            return false;
        case MainMenuInterface.eCondition.PARCHASE_SCENE:
            // Clears the selected item, so no buy confirmation opens on the next entry to this
            // screen.
            MonoSingleton<UserData>.instance.SelectedConsumeItem = 0;
            MonoSingleton<UserData>.instance.SelectedConsumeItemNum = 0;
            TransNextScene(eNextScene.PURCHASE);
            return false;
        case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS:
            // A failed massage or rehabilitation starts the recharge selection and records which
            // process to resume.
            if(main_manu_data.m_Failed==true){
                ChangePhase(ePhase.SELECT_RECHARGE);
                m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
            }
            return false;
        case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS:
            if (main_manu_data.m_Failed == true){
                ChangePhase(ePhase.SELECT_RECHARGE);
                m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
            }
            return false;
        }

        // An open recharge window, a massage, rehabilitation or recharge selection, or a rename on
        // the main menu locks both children through their second disable flag; otherwise they are
        // unlocked.
        bool disable_button = false;
        disable_button |= main_manu_data.m_OpenWindowRecharge ? true : false;
        disable_button |= main_manu_data.m_SelectMassage ? true : false;
        disable_button |= main_manu_data.m_SelectRehabilitation ? true : false;
        disable_button |= main_manu_data.m_SelectRecharge ? true : false;
        disable_button |= main_manu_data.m_Rename ? true : false;

        m_TabItemSelect.SetDisableInput2(disable_button);
        m_WindowItemUse.SetDisableInput2(disable_button);

        return inputEnable;
    }

    /// <summary>
    /// フェーズ切り替え.
    /// </summary>
    void ChangePhase(ePhase phase, ePhase next = ePhase.NULL)
    {
        // Clearing m_InitPhase makes the new phase run its first-frame branch. next defaults to
        // NULL and matters only for FADE_IN, FADE_OUT and WAIT.
        m_Phase         = phase;
        m_NextPhase     = next;
        m_InitPhase     = false;
    }

    /// <summary>
    /// 次シーンへ遷移.
    /// </summary>
    void TransNextScene(eNextScene scene)
    {
        // Every scene change first saves user data; NEXT_LEVEL reads the destination later.
        ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA);
        m_NextScene = scene;
    }

    /// <summary>
    /// エフェクトタスクを変える.
    /// </summary>
    void ChangeEffectTask(eEffectTask task)
    {
        // Clears the init flag and the timer, so timed checks in the new step count from zero.
        m_EffectTask = task;
        m_InitEffectTask = false;
        m_EffectTime = 0.0f;
    }

    /// <summary>
    /// ゲート設定.
    /// </summary>
    void SetDispGate(bool visible)
    {
        // Showing makes both gates visible and restarts their animation 0; hiding only turns them
        // off.
        if(visible == true){
            for(int i = (int)eSprite.GATE_01; i <= (int)eSprite.GATE_02; i++){
                m_Sprite[i].SetVisible(true);
            }
            for(int i = (int)eSprite.GATE_01; i <= (int)eSprite.GATE_02; i++){
                m_Sprite[i].AnimPlay(0);
            }
        }else{
            for(int i = (int)eSprite.GATE_01; i <= (int)eSprite.GATE_02; i++){
                m_Sprite[i].SetVisible(false);
            }
        }
    }

    /// <summary>
    /// 描画-確認-ガチャ実施.
    /// </summary>
    void SetDrawMessageConfirmPlayGacha(string text, int type)
    {
        // スプライト.
        for(int i = (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_01; i <= (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_03; i++){
            // All three parts are enabled, but only the middle part, their parent, is animated.
            m_Sprite[i].GetComponent<Renderer>().enabled = true;
        }
        for(int i = (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02; i <= (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_02; i++){
            m_Sprite[i].AnimPlay(0);
            m_Sprite[i].AnimSample();
        }

        // ボタン.
        if(type == (int)MenuServerDataMan.eAddCountMax.NO){
            // NO, the warning that everything is held, shows No and Yes. YES, the warning that
            // everything is at max, shows only Close.
            for(int i = (int)eButton.CONFIRM_PLAY_GACHA_NO; i <= (int)eButton.CONFIRM_PLAY_GACHA_YES; i++){
                m_Button[i].SetVisible(true);
            }
        }else if(type == (int)MenuServerDataMan.eAddCountMax.YES){
            for(int i = (int)eButton.CONFIRM_PLAY_GACHA_CLOSE; i <= (int)eButton.CONFIRM_PLAY_GACHA_CLOSE; i++){
                m_Button[i].SetVisible(true);
            }
        }
        
        // テキスト.
        for(int i = (int)eText.CONFIRM_PLAY_GACHA; i <= (int)eText.CONFIRM_PLAY_GACHA; i++){
            m_Text[i].SetVisible(true);
        }
        // The text is set after it has been made visible.
        m_Text[(int)eText.CONFIRM_PLAY_GACHA].SetText(text);
    }

    /// <summary>
    /// 描画-アイテム獲得-獲得演出背景.
    /// </summary>
    void SetDrawGetItemBG(bool changeProcess = false)
    {
        // スプライト.
        for(int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.FLASH_02; i++){
            // The backdrop and flash sprites are enabled, then animation 0 is restarted and
            // sampled so they begin from their first frame.
            m_Sprite[i].GetComponent<Renderer>().enabled = true;
        }
        for(int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.FLASH_02; i++){
            m_Sprite[i].AnimPlay(0);
            m_Sprite[i].AnimSample();
        }
    }

    /// <summary>
    /// 描画-アイテム獲得.
    /// </summary>
    void SetDrawGetItem(bool changeProcess = false)
    {
        // スプライト.
        for(int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.ICON_GET_ITEM; i++){
            // Enables and restarts everything from the backdrop through the item icon, including
            // the fades and the window.
            m_Sprite[i].GetComponent<Renderer>().enabled = true;
        }
        for(int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.ICON_GET_ITEM; i++){
            m_Sprite[i].AnimPlay(0);
            m_Sprite[i].AnimSample();
        }

        // 最初のアイテムではフェードを消しておく.
        if(m_ItemGetNum == 0){
            // The fades are turned off for the first item only.
            for(int i = (int)eSprite.FADE_WHITE; i <= (int)eSprite.FADE_BLACK; i++){
                m_Sprite[i].GetComponent<Renderer>().enabled = false;
            }
        }

        // アイテムアイコン.
        switch(m_ItemKind){
        // Money and gold swap the icon's atlas sprite and show the amount; they enable no logo
        // group.
        case MenuServerDataMan.eItemKind.MONEY: // お金
            {
                string file_name = ICON_MONEY_FILE_NAME;
                string target_name = "gacha_button_coin2.png";
                m_Sprite[(int)eSprite.ICON_GET_ITEM].ChangeSpriteTexture(file_name, target_name, true);

                // テキスト設定.
                string str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_GET_NJS, m_ItemValue);
                m_Text[(int)eText.GET_ITEM].SetText(str);
            }
            break;
        case MenuServerDataMan.eItemKind.GOLD:  // ゴールド
            {
                string file_name = ICON_GOLD_FILE_NAME;
                string target_name = "gacha_button_coin.png";
                m_Sprite[(int)eSprite.ICON_GET_ITEM].ChangeSpriteTexture(file_name, target_name, true);

                // テキスト設定.
                string str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_GET_NJG, m_ItemValue);
                m_Text[(int)eText.GET_ITEM].SetText(str);
            }
            break;
        case MenuServerDataMan.eItemKind.CONSUME_ITEM:  // 消費アイテム
            {
                ConsumeItemData consumeItemData = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_ItemID);

                // ロゴ.
                for(int i = (int)eSprite.LOGO_ITEM; i <= (int)eSprite.LOGO_ITEM_GET_FLASH; i++){
                    m_Sprite[i].GetComponent<Renderer>().enabled = true;
                }
                for(int i = (int)eSprite.LOGO_ITEM; i <= (int)eSprite.LOGO_ITEM_GET_FLASH; i++){
                    m_Sprite[i].AnimPlay(0);
                    m_Sprite[i].AnimSample();
                }
                // Item and edit part icons use a whole texture, so the UV rectangle is set to the
                // texture's full pixel size.
                Texture consumeTex = MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture(m_ItemID, true);
                m_Sprite[(int)eSprite.ICON_GET_ITEM].SetTexture(consumeTex);
                Rect consumeUv = new Rect(0, 0, consumeTex.width, consumeTex.height);
                m_Sprite[(int)eSprite.ICON_GET_ITEM].SetUv(consumeUv);
                
                // テキスト設定.
                string str = MonoSingleton<ProgramTextMan>.instance.GetText(
                    ProgramTextMan.eTarget.RGGI_MESSAGE_GET_CONSUME_ITEM, m_ItemValue, consumeItemData.Name);
                m_Text[(int)eText.GET_ITEM].SetText(str);
            }
            break;
        case MenuServerDataMan.eItemKind.EDIT_PARTS:    // エディットパーツ
            {
                EditPartsData editPartsData = MonoSingleton<EditPartsInfo>.instance.GetData(m_ItemID);

                // ロゴ.
                for(int i = (int)eSprite.LOGO_COSTUME; i <= (int)eSprite.LOGO_COSTUME_GET_FLASH; i++){
                    m_Sprite[i].GetComponent<Renderer>().enabled = true;
                }
                for(int i = (int)eSprite.LOGO_COSTUME; i <= (int)eSprite.LOGO_COSTUME_GET_FLASH; i++){
                    m_Sprite[i].AnimPlay(0);
                    m_Sprite[i].AnimSample();
                }
                Texture editPartsTex = MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture(m_ItemID, true);
                m_Sprite[(int)eSprite.ICON_GET_ITEM].SetTexture(editPartsTex);
                Rect editPartsUv = new Rect(0, 0, editPartsTex.width, editPartsTex.height);
                m_Sprite[(int)eSprite.ICON_GET_ITEM].SetUv(editPartsUv);

                // テキスト設定.
                string str = MonoSingleton<ProgramTextMan>.instance.GetText(
                    ProgramTextMan.eTarget.RGGI_MESSAGE_GET_EDIT_PARTS, editPartsData.Name);
                m_Text[(int)eText.GET_ITEM].SetText(str);
            }
            break;
        case MenuServerDataMan.eItemKind.TECHNIC:   // 技
            {
                SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(m_ItemID);

                // ロゴ.
                for(int i = (int)eSprite.LOGO_SKILL; i <= (int)eSprite.LOGO_SKILL_GET_FLASH; i++){
                    m_Sprite[i].GetComponent<Renderer>().enabled = true;
                }
                for(int i = (int)eSprite.LOGO_SKILL; i <= (int)eSprite.LOGO_SKILL_GET_FLASH; i++){
                    m_Sprite[i].AnimPlay(0);
                    m_Sprite[i].AnimSample();
                }
                // Indexed by the skill's AttackAttribute, so that value must be 0–3.
                string[] techiconL = {  "techiconL_02.png", // 打
                                        "techiconL_01.png", // 極
                                        "techiconL_03.png", // 投
                                        "tag_icon03_off.png"};  // 特殊技
                int index = (int)skillData.AttackAttribute;
                string file_name = "Ui/Textures/Battle/skill_icon_2";
                string target_name = techiconL[index];
                m_Sprite[(int)eSprite.ICON_GET_ITEM].ChangeSpriteTexture(file_name, target_name, true);

                // テキスト設定.
                string skillName = skillData.SkillName;
                // Same line break as the count message: 21 or more characters get a newline after
                // the 18th.
                if (21 <= skillName.Length)
                {
                    skillName = skillName.Insert(18, "\n");
                }

                string str = MonoSingleton<ProgramTextMan>.instance.GetText(
                    ProgramTextMan.eTarget.RGGI_MESSAGE_GET_SKILL, skillData.SkillRange, skillName);

                // Two-platoon skills replace the text with a version that gives only the name,
                // without SkillRange.
                if (skillData.TwoPlatoonsFlag)
                {
                    str = MonoSingleton<ProgramTextMan>.instance.GetText(
                        ProgramTextMan.eTarget.RGGI_MESSAGE_GET_SKILL_TWO_PLATOONS, skillName);
                }

                m_Text[(int)eText.GET_ITEM].SetText(str);
            }
            break;
        case MenuServerDataMan.eItemKind.PERFORMANCE:   // 入場曲
            {
                PerformanceInfoData performanceData = MonoSingleton<PerformanceInfo>.instance.GetData(m_ItemID);

                // ロゴ.
                for(int i = (int)eSprite.LOGO_PERFORMANCE; i <= (int)eSprite.LOGO_PERFORMANCE_GET_FLASH; i++){
                    m_Sprite[i].GetComponent<Renderer>().enabled = true;
                }
                for(int i = (int)eSprite.LOGO_PERFORMANCE; i <= (int)eSprite.LOGO_PERFORMANCE_GET_FLASH; i++){
                    m_Sprite[i].AnimPlay(0);
                    m_Sprite[i].AnimSample();
                }
                string file_name = "Ui/Textures/Gacha/gacha_get_01";
                string target_name = "GachaGet_Performance_icon.png";
                m_Sprite[(int)eSprite.ICON_GET_ITEM].ChangeSpriteTexture(file_name, target_name, true);

                // テキスト設定.
                string str = MonoSingleton<ProgramTextMan>.instance.GetText(
                    ProgramTextMan.eTarget.RGGI_MESSAGE_GET_PERFORMANCE, performanceData.m_Name);
                m_Text[(int)eText.GET_ITEM].SetText(str);
            }
            break;
        case MenuServerDataMan.eItemKind.VOICE: // 声援
            {
                VoiceInfoData voiceData = MonoSingleton<VoiceInfo>.instance.GetData(m_ItemID);

                // ロゴ.
                for(int i = (int)eSprite.LOGO_VOICE; i <= (int)eSprite.LOGO_VOICE_GET_FLASH; i++){
                    m_Sprite[i].GetComponent<Renderer>().enabled = true;
                }
                for(int i = (int)eSprite.LOGO_VOICE; i <= (int)eSprite.LOGO_VOICE_GET_FLASH; i++){
                    m_Sprite[i].AnimPlay(0);
                    m_Sprite[i].AnimSample();
                }
                string file_name = "Ui/Textures/Gacha/gacha_get_01";
                string target_name = "GachaGet_Voice_icon.png";
                m_Sprite[(int)eSprite.ICON_GET_ITEM].ChangeSpriteTexture(file_name, target_name, true);

                // テキスト設定.
                string str = MonoSingleton<ProgramTextMan>.instance.GetText(
                    ProgramTextMan.eTarget.RGGI_MESSAGE_GET_VOICE, voiceData.m_Name);
                m_Text[(int)eText.GET_ITEM].SetText(str);
            }
            break;
        }
    }

    /// <summary>
    /// 描画-アイテム獲得結果.
    /// </summary>
    void SetDrawGetItemResult()
    {
        // スプライト.
        for(int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.WINDOW_GET_ITEM; i++){
            // Enables the backdrop, flashes, fades and window and restarts the animations up to
            // the fades. The window is then frozen at scale 1 with the big icon hidden, so the
            // grid sits inside it.
            m_Sprite[i].GetComponent<Renderer>().enabled = true;
        }
        for(int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.FADE_BLACK; i++){
            m_Sprite[i].AnimPlay(0);
            m_Sprite[i].AnimSample();
        }
        for(int i = (int)eSprite.WINDOW_GET_ITEM; i <= (int)eSprite.WINDOW_GET_ITEM; i++){
            m_Sprite[i].AnimStop(0);
            m_Sprite[i].transform.localScale = Vector3.one;
        }
        for(int i = (int)eSprite.ICON_GET_ITEM; i <= (int)eSprite.ICON_GET_ITEM; i++){
            m_Sprite[i].GetComponent<Renderer>().enabled = false;
        }
        for(int i = (int)eButton.BACK_GET_ITEM_RESULT; i <= (int)eButton.BACK_GET_ITEM_RESULT; i++){
            // Back replaces Skip while the list is shown.
            m_Button[i].SetVisible(true);
        }
        for(int i = (int)eButton.SKIP_GET_ITEM_RESULT; i <= (int)eButton.SKIP_GET_ITEM_RESULT; i++){
            m_Button[i].SetVisible(false);
        }

        MenuServerDataMan.GetGachaParam gacha_data = MenuServerDataMan.GetComponent().GetGachaData();
        // Each slot up to m_ItemMax gets a texture for its kind from the parallel arrays.
        for(int i = 0; i < gacha_data.m_ItemMax; i++){
            m_SpriteResult[i].SetVisible(true);
            switch(gacha_data.m_ItemKindArray[i])
            {
            case MenuServerDataMan.eItemKind.MONEY: // お金
                {
                    string file_name = ICON_MONEY_FILE_NAME;
                    string target_name = "gacha_button_coin2.png";
                    m_SpriteResult[i].ChangeSpriteTexture(file_name, target_name, true);
                }
                break;
            case MenuServerDataMan.eItemKind.GOLD:  // ゴールド
                {
                    string file_name = ICON_GOLD_FILE_NAME;
                    string target_name = "gacha_button_coin.png";
                    m_SpriteResult[i].ChangeSpriteTexture(file_name, target_name, true);
                }
                break;
            case MenuServerDataMan.eItemKind.CONSUME_ITEM:  // 消費アイテム
                {
                    Texture consumeTex = MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture(gacha_data.m_ItemIDArray[i], true);
                    m_SpriteResult[i].SetTexture(consumeTex);
                    Rect consumeUv = new Rect(0, 0, consumeTex.width, consumeTex.height);
                    m_SpriteResult[i].SetUv(consumeUv);
                }
                break;
            case MenuServerDataMan.eItemKind.EDIT_PARTS:    // エディットパーツ
                {
                    Texture editPartsTex = MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture(gacha_data.m_ItemIDArray[i], true);
                    m_SpriteResult[i].SetTexture(editPartsTex);
                    Rect editPartsUv = new Rect(0, 0, editPartsTex.width, editPartsTex.height);
                    m_SpriteResult[i].SetUv(editPartsUv);
                }
                break;
            case MenuServerDataMan.eItemKind.TECHNIC:   // 技
                {
                    SkillInfoData skillData
                        = MonoSingleton<SkillInfo>.instance.GetData(gacha_data.m_ItemIDArray[i]);
                    string[] techiconL = {  "techiconL_02.png", // 打
                                            "techiconL_01.png", // 極
                                            "techiconL_03.png", // 投
                                            "tag_icon03_off.png"};  // 特殊技
                    int index = (int)skillData.AttackAttribute;
                    string file_name = "Ui/Textures/Battle/skill_icon_2";
                    string target_name = techiconL[index];
                    m_SpriteResult[i].ChangeSpriteTexture(file_name, target_name, true);

                    // The level badge shows SkillRange only for skills that are not two-platoon
                    // skills.
                    if(skillData.TwoPlatoonsFlag){
                        m_IconResultLevel[i].SetVisible(false);
                    }else{
                        m_IconResultLevel[i].SetVisible(true);
                        m_IconResultLevel[i].ChangeDisp(skillData.SkillRange);
                    }
                }
                break;
            case MenuServerDataMan.eItemKind.PERFORMANCE:   // 入場曲
                {
                    string file_name = "Ui/Textures/Gacha/gacha_get_01";
                    string target_name = "GachaGet_Performance_icon.png";
                    m_SpriteResult[i].ChangeSpriteTexture(file_name, target_name, true);
                }
                break;
            case MenuServerDataMan.eItemKind.VOICE: // 声援
                {
                    string file_name = "Ui/Textures/Gacha/gacha_get_01";
                    string target_name = "GachaGet_Voice_icon.png";
                    m_SpriteResult[i].ChangeSpriteTexture(file_name, target_name, true);
                }
                break;
            }

            // NEW badges are only turned on here; ClearDrawGetItemResult turns them all off at the
            // next gate opening.
            if(gacha_data.m_NewArray[i] == true){
                m_IconResultNewS[i].SetVisible(true);
            }
        }

        // Draws of five or fewer get a y offset of half a row, 80, on all three layers; six or
        // more get 0. For example, 3 items give 80 and 8 items give 0.
        float pos_offset_y = (gacha_data.m_ItemMax <= GACHA_ITEM_LIST_LINE_NUM) ? GACHA_ITEM_LIST_HEIGHT/2.0f : 0.0f;
        for(int i = 0; i < gacha_data.m_ItemMax; i++){
            m_SpriteResult[i].SetPosOffset(0.0f, pos_offset_y);
            m_IconResultNewS[i].SetPosOffset(0.0f, pos_offset_y);
            m_IconResultLevel[i].SetPosOffset(0.0f, pos_offset_y);
        }

        // テキストの初期値.
        m_Text[(int)eText.GET_ITEM].SetVisible(true);
        // Clears the selection and the text, then the touch hint is written in its place.
        SetDrawGetItemResultIcon(-1);
        string str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_EXPLAIN_TOUCH_ICON);
        m_Text[(int)eText.GET_ITEM].SetText(str);
    }
    
    /// <summary>
    /// 描画-アイテム獲得-アイコンタッチ.
    /// </summary>
    void SetDrawGetItemResultIcon(int select)
    {
        // Stays empty when select is −1 or not below m_ItemMax, so the text is cleared.
        string str = string.Empty;
        m_SelectGetItemResultIndex = select;

        MenuServerDataMan.GetGachaParam gacha_data = MenuServerDataMan.GetComponent().GetGachaData();
        for(int i = 0; i < gacha_data.m_ItemMax; i++){
            // Only the matching index builds text, and the break below then ends the loop.
            if(i == m_SelectGetItemResultIndex){
                switch(gacha_data.m_ItemKindArray[i]){
                case MenuServerDataMan.eItemKind.MONEY: // お金
                    str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_NJS, gacha_data.m_ValueArray[i]);
                    break;
                case MenuServerDataMan.eItemKind.GOLD:  // ゴールド
                    str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_NJG, gacha_data.m_ValueArray[i]);
                    break;
                case MenuServerDataMan.eItemKind.CONSUME_ITEM:  // 消費アイテム
                    {
                        ConsumeItemData consumeItemData = MonoSingleton<ConsumeItemInfo>.instance.GetData(gacha_data.m_ItemIDArray[i]);
                        str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_CONSUME_ITEM, gacha_data.m_ValueArray[i], consumeItemData.Name);
                    }
                    break;
                case MenuServerDataMan.eItemKind.EDIT_PARTS:    // エディットパーツ
                    {
                        EditPartsData editPartsData = MonoSingleton<EditPartsInfo>.instance.GetData(gacha_data.m_ItemIDArray[i]);
                        str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_EDIT_PARTS, editPartsData.Name);
                    }
                    break;
                case MenuServerDataMan.eItemKind.TECHNIC:   // 技
                    {
                        SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(gacha_data.m_ItemIDArray[i]);
                        
                        if(skillData.TwoPlatoonsFlag == true){
                            str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_SKILL_TWO_PLATOONS, skillData.SkillName);
                            // For two-platoon skills, the discipline line is added only when the
                            // draw's discipline value is 1 or more.
                            if(1 <= gacha_data.m_DisciplineArray[i]){
                                int beforeCount = gacha_data.m_DisciplineArray[i];
                                str += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_SKILL_TWO_PLATOONS_UP_DISCIPLINE, beforeCount);
                            }
                        }else{
                            str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_SKILL, skillData.SkillRange, skillData.SkillName);
                            if(0 < gacha_data.m_BaseAddCountArray[i]){
                                // Other skills show DefaultCount plus the added count when that is
                                // above 0; a default of 3 with 1 added shows 4.
                                int beforeCount = skillData.DefaultCount + gacha_data.m_BaseAddCountArray[i];
                                str += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_SKILL_UP_USE_COUNT, beforeCount);
                            }
                        }
                    }
                    break;
                case MenuServerDataMan.eItemKind.PERFORMANCE:   // 入場曲
                    {
                        PerformanceInfoData performanceData = MonoSingleton<PerformanceInfo>.instance.GetData(gacha_data.m_ItemIDArray[i]);
                        str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_PERFORMANCE, performanceData.m_Name);
                    }
                    break;
                case MenuServerDataMan.eItemKind.VOICE: // 声援
                    {
                        VoiceInfoData voiceData = MonoSingleton<VoiceInfo>.instance.GetData(gacha_data.m_ItemIDArray[i]);
                        str = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_VOICE, voiceData.m_Name);
                    }
                    break;
                }
                break;
            }
        }
        // Written even when empty.
        m_Text[(int)eText.GET_ITEM].SetText(str);
    }

    /// <summary>
    /// 描画-技強化カウント.
    /// </summary>
    void SetDrawMessageCountUp(string text)
    {
        // Enables the three window parts and animates only the middle part, their parent. The
        // close button and the text are shown with it.
        for(int i = (int)eSprite.WINDOW_MESSAGE_COUNT_UP_01; i <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_03; i++){
            m_Sprite[i].GetComponent<Renderer>().enabled = true;
        }
        for(int i = (int)eSprite.WINDOW_MESSAGE_COUNT_UP_02; i <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_02; i++){
            m_Sprite[i].AnimPlay(0);
            m_Sprite[i].AnimSample();
        }
        for(int i = (int)eButton.MESSAGE_COUNT_UP_CLOSE; i <= (int)eButton.MESSAGE_COUNT_UP_CLOSE; i++){
            m_Button[i].SetVisible(true);
        }
        for(int i = (int)eText.MESSAGE_COUNT_UP; i <= (int)eText.MESSAGE_COUNT_UP; i++){
            m_Text[i].SetVisible(true);
        }
        m_Text[(int)eText.MESSAGE_COUNT_UP].SetText(text);
        // Line spacing is set again on each call.
        m_Text[(int)eText.MESSAGE_COUNT_UP].SetLineSpacing(0.7f);
    }

    /// <summary>
    /// 描画消去-確認-ガチャ実施.
    /// </summary>
    void ClearDrawMessageConfirmPlayGacha()
    {
        for(int i = (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_01; i <= (int)eSprite.WINDOW_QUESTION_PLAY_GACHA_03; i++){
            m_Sprite[i].GetComponent<Renderer>().enabled = false;
        }
        // Hides all three confirm buttons, whichever type was shown.
        for(int i = (int)eButton.CONFIRM_PLAY_GACHA_CLOSE; i <= (int)eButton.CONFIRM_PLAY_GACHA_YES; i++){
            m_Button[i].SetVisible(false);
        }
        for(int i = (int)eText.CONFIRM_PLAY_GACHA; i <= (int)eText.CONFIRM_PLAY_GACHA; i++){
            m_Text[i].SetVisible(false);
        }
    }

    /// <summary>
    /// 描画消去-アイテム獲得.
    /// </summary>
    void ClearDrawGetItem()
    {
        // Stops animation 0 and disables every sprite from the backdrop through the skill message
        // window, covering the fades, the icon, all logos and both windows.
        for(int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_03; i++){
            m_Sprite[i].AnimStop(0);
        }
        for(int i = (int)eSprite.BG_GET_EFFECT_01; i <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_03; i++){
            m_Sprite[i].GetComponent<Renderer>().enabled = false;
        }
        for(int i = (int)eButton.MESSAGE_COUNT_UP_CLOSE; i <= (int)eButton.MESSAGE_COUNT_UP_CLOSE; i++){
            m_Button[i].SetVisible(false);
        }
        // The GET_ITEM and MESSAGE_COUNT_UP texts are adjacent in eText and hidden together.
        for(int i = (int)eText.GET_ITEM; i <= (int)eText.MESSAGE_COUNT_UP; i++){
            m_Text[i].SetVisible(false);
        }
    }

    /// <summary>
    /// 描画消去-アイテム獲得アイテム獲得時のリプレイ時.
    /// </summary>
    void ClearDrawGetItemReplay()
    {
        // Hides only the logos, the item text and the NEW icon, leaving the backdrop, window and
        // icon for SetDrawGetItem to restart.
        for(int i = (int)eSprite.LOGO_SKILL; i <= (int)eSprite.LOGO_COSTUME_GET_FLASH; i++){
            m_Sprite[i].GetComponent<Renderer>().enabled = false;
        }
        for(int i = (int)eText.GET_ITEM; i <= (int)eText.GET_ITEM; i++){
            m_Text[i].SetVisible(false);
        }
        for(int i = (int)eIcon.GET_ITEM_NEW; i <= (int)eIcon.GET_ITEM_NEW; i++){
            m_Icon[i].SetVisible(false);
        }
    }

    /// <summary>
    /// 描画消去-アイテム獲得-アイテムリスト.
    /// </summary>
    void ClearDrawGetItemResult()
    {
        // All ten slots are cleared, not only the last draw's count.
        for(int i = 0; i < 10; i++){
            m_SpriteResult[i].SetVisible(false);
            m_IconResultNewS[i].SetVisible(false);
            m_IconResultLevel[i].SetVisible(false);
        }
        // Also hides the Skip and Back buttons.
        for(int i = (int)eButton.SKIP_GET_ITEM_RESULT; i <= (int)eButton.BACK_GET_ITEM_RESULT; i++){
            m_Button[i].SetVisible(false);
        }
        for(int i = (int)eIcon.GET_ITEM_NEW; i <= (int)eIcon.GET_ITEM_NEW; i++){
            m_Icon[i].SetVisible(false);
        }
    }

    /// <summary>
    /// 描画消去-技強化カウント.
    /// </summary>
    void ClearDrawMessageCountUp()
    {
        // Hides the message window, its close button and its text, and leaves the pickup sprites
        // beneath it as they are.
        for(int i = (int)eSprite.WINDOW_MESSAGE_COUNT_UP_01; i <= (int)eSprite.WINDOW_MESSAGE_COUNT_UP_03; i++){
            m_Sprite[i].GetComponent<Renderer>().enabled = false;
        }
        for(int i = (int)eButton.MESSAGE_COUNT_UP_CLOSE; i <= (int)eButton.MESSAGE_COUNT_UP_CLOSE; i++){
            m_Button[i].SetVisible(false);
        }
        for(int i = (int)eText.MESSAGE_COUNT_UP; i <= (int)eText.MESSAGE_COUNT_UP; i++){
            m_Text[i].SetVisible(false);
        }
    }
}
