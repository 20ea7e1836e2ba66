/*
 * Screen-layout, button-state and animation helpers for the training scene. Nested enums give the
 * numeric indices used for m_Sprite, m_Button, m_Number and the phase and process state machines.
 * The methods build the purchase dialog, reset the play screen for a retry, redraw sort and
 * trainer selection, fill text placeholders, and drive the wrestler, camera and rope animations.
 * The animation methods share m_PlayAnimID, m_PlaySkillAnimID, m_TrainingKind and
 * m_CameraAnimeName: each play method stops or replaces whatever those fields say is loaded, and
 * records what it started so later calls can decide whether to release or reload.
 */
using UnityEngine;

public partial class Training : MonoBehaviour
{
    /// <summary>
    /// Top-level phases of the scene's state machine, numbered from 0 in declaration order; MAX is
    /// the phase count and NULL marks no phase.
    /// </summary>
    private enum ePhase
    {
        [Tooltip("通信中")] COMMUNICATION = 0,
        [Tooltip("メインメニュー情報更新処理")] MAIN_MENU_UPDATE,
        [Tooltip("読み込み中")] LOAD_DATA,
        [Tooltip("画面生成中")] INIT_DISP,
        [Tooltip("メイン")] MAIN,
        [Tooltip("NJG購入選択中")] SELECT_RECHARGE,
        [Tooltip("青核購入選択中")] SELECT_PURCHASE,
        [Tooltip("メッセージ表示中")] MESSAGE,

        /// <summary>
        /// The COMMUNICATION_* entries after MESSAGE are separate phases from COMMUNICATION at 0,
        /// so a check for "communicating" must name each one.
        /// </summary>
        [Tooltip("通信中トレーニング")] COMMUNICATION_TRAINING_SKILL,
        [Tooltip("通信中ユーザーデータ更新(トレーニング終了)")] COMMUNICATION_UPDATE_USER_DATA_LAST,
        [Tooltip("通信中ユーザーデータ更新(チュートリアル)")] COMMUNICATION_UPDATE_USER_DATA_TUTORIAL,
        [Tooltip("通信中ガチャ実行(チュートリアル)")]COMMUNICATION_PLAY_GACHA_TUTORIAL,
        [Tooltip("通信中ユーザーデータ更新")] COMMUNICATION_UPDATE_USER_DATA,

        [Tooltip("チュートリアル中")] TUTORIAL,
        [Tooltip("フェードイン中")] FADE_IN,
        [Tooltip("フェードアウト中")] FADE_OUT,
        [Tooltip("ウェイト中")] WAIT,
        [Tooltip("終了時の次のシーンへの遷移")] NEXT_LEVEL,
        MAX,
        /// <summary>
        /// NULL is set to -1 after MAX, so it does not shift MAX, which still equals the number of
        /// real phases, 18.
        /// </summary>
        NULL = -1
    }

    /// <summary>
    /// Sub-steps of the training flow. The public enum numbers them 0 to 14 in declaration order.
    /// </summary>
    public enum eProcess
    {
        WAIT_EFFECT = 0,
        SELECT_SKILL,
        SELECT_TRAINER,
        SORT_SKILL,
        SELECT_TRAINING,
        CONFIRM_TRAINING,
        CONFIRM_LERN_NEW_SKILL,
        TRAINING_START_FADE,
        PLAY_TRAINING,
        TIMING_TRAINING,
        SPECIAL_TRAINING,
        FINISH_TRAINING,
        LEVEL_UP_SKILL_START,
        LEVEL_UP_SKILL,
        TRAINING_FINISH_FADE,
        MAX,
        /// <summary>
        /// NUM is an alias of MAX, so both give the count of 15 processes and can serve as an array
        /// size.
        /// </summary>
        NUM = MAX,
        NULL = -1
    }

    /// <summary>
    /// Sub-states of PLAY_TRAINING in declaration order: the fade-in, the 3-2-1 countdown, the
    /// start effect, the mini-game wait, the finish effect, the two count-up effects and the wait
    /// for the training-skill request.
    /// </summary>
    public enum eProcessStatePlayTraining
    {
        [Tooltip("フェード中")] WAIT_FADE_IN = 0,
        [Tooltip("演出中")] EFFECT_COUNT_3,
        [Tooltip("演出中")] EFFECT_COUNT_2,
        [Tooltip("演出中")] EFFECT_COUNT_1,
        [Tooltip("演出中")] EFFECT_START,
        [Tooltip("演出中")] WAIT_MINI_GAME,
        [Tooltip("演出中")] EFFECT_FINISH,
        [Tooltip("演出中")] EFFECT_COUNT_UP_PUSH,
        [Tooltip("演出中")] EFFECT_COUNT_UP_BONUS,
        [Tooltip("演出中")] WAIT_COMMUNICATION_TRAINING_SKILL,

        MAX,
        NULL = -1
    }
    /// <summary>
    /// Static, so the value is shared by every Training instance and survives scene reloads within
    /// the same run; it starts as SKILL until something assigns it.
    /// </summary>
    public static eNextScene s_SourceScene = eNextScene.SKILL;
    /// <summary>
    /// Destination choices for leaving the scene, numbered 0 to 4 in declaration order.
    /// </summary>
    public enum eNextScene
    {
        [Tooltip("青核購入")] PURCHASE,
        [Tooltip("メニュー：TOP")] MAIN_MENU,
        [Tooltip("加入技選択")] SKILL,
        [Tooltip("メニュー：シングル")] MAIN_MENU_TAG,
        [Tooltip("加入技選択")] SKILL_TAG,
        MAX,
        NULL = -1
    }

    /// <summary>
    /// Indices into m_Number. The 13 entries are in the same order as the NUMBER_* block of
    /// eLayout, so a new number display goes into both lists at matching places.
    /// </summary>
    enum eNumber
    {
        SELECT_TRAINING_NJG = 0,
        PLAY_TRAINING_COUNT_NOW,
        PLAY_TRAINING_COUNT_TOTAL_NOW,
        PLAY_TRAINING_COUNT_TOTAL_MAX,
        PLAY_TRAINING_TIME_SEC,
        PLAY_TRAINING_TIME_MIN,
        PLAY_TRAINING_BONUS,
        TIMING_TRAINING_POINT_NOW,
        TIMING_TRAINING_POINT_TOTAL_NOW,
        TIMING_TRAINING_POINT_TOTAL_MAX,
        TIMING_TRAINING_BONUS,
        FINISH_TRAINING_COUNT_TOTAL_NOW,
        FINISH_TRAINING_COUNT_TOTAL_MAX,
        MAX,
        NULL = -1,
    }

    /// <summary>
    /// Indices into m_Sprite and the related layout tables. Several methods loop over inclusive
    /// ranges between two members, so each screen's entries must stay next to each other in this
    /// order.
    /// </summary>
    enum eLayout
    {
        /// <summary>
        /// START refers forward to BLACK and so also has the value 0; a loop from START begins at
        /// the first layout entry.
        /// </summary>
        START = BLACK,
        //共通：トレーニングタイトルロゴ.
        BLACK = 0,
        COMMON_TRAINING_TITLE,
        //共通：トレーニング前後ロゴ.
        COMMON_TRAINING_LOGO_COUNT_3,
        COMMON_TRAINING_LOGO_COUNT_2,
        COMMON_TRAINING_LOGO_COUNT_1,
        COMMON_TRAINING_LOGO_START_00,
       COMMON_TRAINING_LOGO_START_01,
        COMMON_TRAINING_LOGO_START_FLASH,
        COMMON_TRAINING_LOGO_FINISH_00,
        COMMON_TRAINING_LOGO_FINISH_01,
        COMMON_TRAINING_LOGO_FINISH_02,
        COMMON_TRAINING_LOGO_FINISH_03,
        COMMON_TRAINING_LOGO_FINISH_04,
        COMMON_TRAINING_LOGO_FINISH_05,
        COMMON_TRAINING_LOGO_FINISH_FLASH_00,
        COMMON_TRAINING_LOGO_FINISH_FLASH_01,
        //加入技選択画面
        SELECT_SKILL_TITLE,
        SELECT_SKILL_WINDOW_CHARACTER,
        SELECT_SKILL_NAME_PLATE,
        SELECT_SKILL_PHOTO_CHARACTER,
        SELECT_SKILL_TEXT_EXPLAIN,
        SELECT_SKILL_WINDOW_LIST_01,
        SELECT_SKILL_WINDOW_LIST_02,
        SELECT_SKILL_WINDOW_LIST_03,
        SELECT_SKILL_BAR_BASE,
        //トレーナー選択画面.
        SELECT_TRAINER_WINDOW_01,
        SELECT_TRAINER_WINDOW_02,
        SELECT_TRAINER_WINDOW_03,
        SELECT_TRAINER_PLATE_TITLE,
        SELECT_TRAINER_PLATE_TEXT,
        SELECT_TRAINER_CHARACTER_00,
        SELECT_TRAINER_CHARACTER_01,
        SELECT_TRAINER_CHARACTER_02,
        SELECT_TRAINER_NAME_PLATE_00,
        SELECT_TRAINER_NAME_PLATE_01,
        SELECT_TRAINER_NAME_PLATE_02,
        SELECT_TRAINER_NO_SELECT_00,
        SELECT_TRAINER_NO_SELECT_01,
        SELECT_TRAINER_NO_SELECT_02,
        SELECT_TRAINER_SELECT_CHARACTER_00,
        SELECT_TRAINER_SELECT_CHARACTER_01,
        SELECT_TRAINER_SELECT_CHARACTER_02,
        SELECT_TRAINER_SELECT_NAME_PLATE_00,
        SELECT_TRAINER_SELECT_NAME_PLATE_01,
        SELECT_TRAINER_SELECT_NAME_PLATE_02,
        //技並び替え画面.
        SORT_SKILL_WINDOW,
        //トレーニング選択画面.
        SELECT_TRAINING_WINDOW_01,
        SELECT_TRAINING_WINDOW_02,
        SELECT_TRAINING_WINDOW_03,
        SELECT_TRAINING_TITLE,
        SELECT_TRAINING_MESSAGE_01,
        SELECT_TRAINING_MESSAGE_02,
        //トレーニング確認画面.
        CONFIRM_TRAINING_WINDOW_01,
        CONFIRM_TRAINING_WINDOW_02,
        CONFIRM_TRAINING_WINDOW_03,
        CONFIRM_TRAINING_TITLE,
        CONFIRM_TRAINING_BALLOON,
        CONFIRM_TRAINING_CHARACTER,
        //新規技取得確認画面.
        CONFIRM_LERN_NEW_SKILL_WINDOW_01,
        CONFIRM_LERN_NEW_SKILL_WINDOW_02,
        CONFIRM_LERN_NEW_SKILL_WINDOW_03,
        CONFIRM_LERN_NEW_SKILL_BALLOON,
        CONFIRM_LERN_NEW_SKILL_CHARACTER,
        CONFIRM_LERN_NEW_SKILL_LOGO,
        //トレーニング演出中画面：回数.
        PLAY_TRAINING_FRAME_SKILL,
        PLAY_TRAINING_FRAME_COUNT_NOW,
        PLAY_TRAINING_FRAME_COUNT_TOTAL,
        PLAY_TRAINING_FRAME_TIME,
        PLAY_TRAINING_TEXT_COUNT_NOW_INPUT,
        PLAY_TRAINING_COUNT_TOTAL_VINCULUM,
        PLAY_TRAINING_TIME_COLON,
        PLAY_TRAINING_TIME_SEC_01,
        PLAY_TRAINING_TIME_SEC_10,
        PLAY_TRAINING_LOGO_BONUS,
        //トレーニング演出中画面：ポイント.
        TIMING_TRAINING_FRAME_SKILL,
        TIMING_TRAINING_FRAME_POINT_NOW,
        TIMING_TRAINING_FRAME_POINT_TOTAL,
        TIMING_TRAINING_POINT_TOTAL_VINCULUM,
        TIMING_TRAINING_TAP_BUTTON_BACK,
        TIMING_TRAINING_TAP_BUTTON,
        TIMING_TRAINING_TAP_NUMBER,
        TIMING_TRAINING_TAP_BUTTON_RING,
        TIMING_TRAINING_TAP_ORDER_ICON,
        TIMING_TRAINING_TAP_ORDER_ICON_FLASH,
        TIMING_TRAINING_RESULT_MISS,
        TIMING_TRAINING_RESULT_GOOD,
        TIMING_TRAINING_RESULT_PERFECT,
        TIMING_TRAINING_LOGO_BONUS,
        //トレーニング演出中画面：プレイヤー.
        SPECIAL_TRAINING_FRAME_SKILL,
        SPECIAL_TRAINING_LOGO_00,
        SPECIAL_TRAINING_LOGO_01,
        SPECIAL_TRAINING_LOGO_02,
        SPECIAL_TRAINING_LOGO_03,
        SPECIAL_TRAINING_LOGO_FLASH,
        //トレーニング完了画面.
        FINISH_TRAINING_WINDOW_01,
        FINISH_TRAINING_WINDOW_02,
        FINISH_TRAINING_WINDOW_03,
        FINISH_TRAINING_FRAME,
        FINISH_TRAINING_BALLOON,
        FINISH_TRAINING_CHARACTER,
        FINISH_TRAINING_COUNT_TOTAL_VINCULUM,
        FINISH_TRAINING_LOGO,
        //技レベルアップ確認画面.
        LEVEL_UP_SKILL_START_LOGO,
        LEVEL_UP_SKILL_START_LOGO_FLASH,
        LEVEL_UP_SKILL_WINDOW_01,
        LEVEL_UP_SKILL_WINDOW_02,
        LEVEL_UP_SKILL_WINDOW_03,
        LEVEL_UP_SKILL_BALLOON,
        LEVEL_UP_SKILL_CHARACTER,
        LEVEL_UP_SKILL_LOGO_NO_UP,
        LEVEL_UP_SKILL_LOGO,

        /// <summary>
        /// The thirteen NUMBER_* layouts follow the same order as eNumber.
        /// </summary>
        NUMBER_SELECT_TRAINING_NJG,
        NUMBER_PLAY_TRAINING_COUNT_NOW,
        NUMBER_PLAY_TRAINING_COUNT_TOTAL_NOW,
        NUMBER_PLAY_TRAINING_COUNT_TOTAL_MAX,
        NUMBER_PLAY_TRAINING_TIME_SEC,
        NUMBER_PLAY_TRAINING_TIME_MIN,
        NUMBER_PLAY_TRAINING_BONUS,
        NUMBER_TIMING_TRAINING_POINT_NOW,
        NUMBER_TIMING_TRAINING_POINT_TOTAL_NOW,
        NUMBER_TIMING_TRAINING_POINT_TOTAL_MAX,
        NUMBER_TIMING_TRAINING_BONUS,
        NUMBER_FINISH_TRAINING_COUNT_TOTAL_NOW,
        NUMBER_FINISH_TRAINING_COUNT_TOTAL_MAX,

        /// <summary>
        /// The ICON_* entries match eIcon in order, and the INTERFACE_* entries below match
        /// eInterface in order.
        /// </summary>
        ICON_CONFIRM_LERN_NEW_SKILL_ARROW,
        ICON_LEVEL_UP_SKILL_ARROW,
        ITEM_WINDOW_SELECT_SKILL,
        PLATE_ON_SELECT_SKILL,
        SCROLL_BUTTON_SELECT_SKILL,
        INTERFACE_SELECT_TRAINING_SKILL,
        INTERFACE_CONFIRM_TRAINING_SKILL,
        INTERFACE_CONFIRM_LERN_NEW_SKILL_BEFORE_SKILL,
        INTERFACE_CONFIRM_LERN_NEW_SKILL_AFTER_SKILL,
        INTERFACE_PLAY_TRAINING_SKILL,
        INTERFACE_TIMING_TRAINING_SKILL,
        INTERFACE_SPECIAL_TRAINING_SKILL,
        INTERFACE_FINISH_TRAINING_SKILL,
        INTERFACE_LEVEL_UP_BEFORE_SKILL,
        INTERFACE_LEVEL_UP_AFTER_SKILL,
        MAX
    }

    /// <summary>
    /// Indices into m_Button, 0 to 36, with MAX = 37. The sort-type, sort-level and limited blocks
    /// must stay contiguous because the toggle methods walk them as ranges and turn positions into
    /// 0-based offsets.
    /// </summary>
    enum eButton
    {
        PURCHASE_NO = 0,
        PURCHASE_YES,

        SELECT_SKILL_SELECT_TRAINER,
        SELECT_SKILL_SORT,
        
        SELECT_TRAINER_OK,
        
        /// <summary>
        /// SetDispButtonToggleSortType compares m_SortSkillType with the offset from
        /// SORT_SKILL_TYPE_POWER, so these five buttons map to sort types 0 to 4.
        /// </summary>
        SORT_SKILL_TYPE_POWER,
        SORT_SKILL_TYPE_50ON,
        SORT_SKILL_TYPE_STRIKE,
        SORT_SKILL_TYPE_CHOKE,
        SORT_SKILL_TYPE_FLIP,
        
        /// <summary>
        /// Offsets 0 to 6 from SORT_SKILL_LEVEL_00 line up with eSortLevel, so LEVEL_ALL = 6
        /// selects the SORT_SKILL_LEVEL_ALL button.
        /// </summary>
        SORT_SKILL_LEVEL_00,
        SORT_SKILL_LEVEL_01,
        SORT_SKILL_LEVEL_02,
        SORT_SKILL_LEVEL_03,
        SORT_SKILL_LEVEL_04,
        SORT_SKILL_LEVEL_05,
        SORT_SKILL_LEVEL_ALL,
        
        SORT_SKILL_LIMITED_EVENT,
        SORT_SKILL_TWO_PLATOONS,
        SORT_SKILL_ACT,
        
        SELECT_TRAINING_01,
        SELECT_TRAINING_02,
        SELECT_TRAINING_03,
        SELECT_TRAINING_04,
        
        SELECT_TRAINING_BACK,
        
        CONFIRM_TRAINING_START,
        CONFIRM_TRAINING_BACK,
        CONFIRM_LERN_NEW_SKILL_START,
        CONFIRM_LERN_NEW_SKILL_BACK,
        
        FINISH_TRAINING_CLOSE,
        FINISH_TRAINING_RETRY,
        FINISH_TRAINING_RETRY_NO,
        FINISH_TRAINING_RETRY_YES,
        
        LEVEL_UP_SKILL_CLOSE,
        LEVEL_UP_SKILL_RETRY,
        LEVEL_UP_SKILL_RETRY_NO,
        LEVEL_UP_SKILL_RETRY_YES,
        
        MAX,

        // The other pieces name the same 37 buttons by their screen roles.
        CANCEL = PURCHASE_NO,
        /// <summary>
        /// Each alias shares an integer with an original name. A switch cannot have case labels for
        /// both an alias and its original, and Enum.ToString on such a value may return either
        /// name.
        /// </summary>
        YES = PURCHASE_YES,
        SELECT_TRAINER = SELECT_SKILL_SELECT_TRAINER,
        TRANING_SKILL = SELECT_SKILL_SELECT_TRAINER,
        SORT_SKILL = SELECT_SKILL_SORT,
        TRANING_SORT = SELECT_SKILL_SORT,
        FLAME_DAY = SELECT_TRAINER_OK,
        TRAINING_TRAINER_SELECT = SELECT_TRAINER_OK,
        SORT_SKILL_TYPE0 = SORT_SKILL_TYPE_POWER,
        SORT_SKILL_TYPE4 = SORT_SKILL_TYPE_FLIP,
        SORT_SKILL_LEVEL0 = SORT_SKILL_LEVEL_00,
        SORT_SKILL_LEVEL6 = SORT_SKILL_LEVEL_ALL,
        SORT_SKILL_LIMITED_DAILY = SORT_SKILL_LIMITED_EVENT,
        SORT_SKILL_LIMITED_TAG = SORT_SKILL_TWO_PLATOONS,
        SORT_SKILL_DECIDE = SORT_SKILL_ACT,
        CONFIRM_TRAINING_PLAYER = SELECT_TRAINING_01,
        CONFIRM_TRAINING_NJG = SELECT_TRAINING_02,
        CONFIRM_RUN_NEW_SKILL = SELECT_TRAINING_03,
        CONFIRM_RUN_NEW_NJG = SELECT_TRAINING_04,
        CANCEL_SELECT_TRAINING = SELECT_TRAINING_BACK,
        CONFIRM_TRAINING = CONFIRM_TRAINING_START,
        CANCEL_TRAINING = CONFIRM_TRAINING_BACK,
        LERN_NEW_SKILL_OK = CONFIRM_LERN_NEW_SKILL_START,
        LERN_NEW_SKILL_CANCEL = CONFIRM_LERN_NEW_SKILL_BACK,
        RESLUT_RETRY = FINISH_TRAINING_CLOSE,
        RESULT_RETRY = FINISH_TRAINING_RETRY,
        RESULT_CANCEL_RETRY = FINISH_TRAINING_RETRY_NO,
        RESULT_RETRY_ACCEPT = FINISH_TRAINING_RETRY_YES,
        RESULT_SKILL_RETRY = LEVEL_UP_SKILL_CLOSE,
        RESULT_SKILL_RETRY_SELECT = LEVEL_UP_SKILL_RETRY,
        RESULT_SKILL_RETRY_CANCEL = LEVEL_UP_SKILL_RETRY_NO,
        RESULT_SKILL_RETRY_ACCEPT = LEVEL_UP_SKILL_RETRY_YES,
    }

    /// <summary>
    /// Index for the one scroll button, the skill list on the skill-selection screen.
    /// </summary>
    enum eScrollButton
    {
        SELECT_SKILL = 0,
        MAX,
        NULL = -1,
    }

    enum eIcon
    {
        CONFIRM_LERN_NEW_SKILL_ARROW = 0,
        LEVEL_UP_SKILL_ARROW,
        MAX,
        NULL = -1,
    }

    /// <summary>
    /// Ten interface slots, in the same order as the INTERFACE_* block of eLayout.
    /// </summary>
    enum eInterface
    {
        SELECT_TRAINING_SKILL = 0,
        CONFIRM_TRAINING_SKILL,
        CONFIRM_LERN_NEW_SKILL_BEFORE_SKILL,
        CONFIRM_LERN_NEW_SKILL_AFTER_SKILL,
        INTERFACE_PLAY_TRAINING_SKILL,
        INTERFACE_TIMING_TRAINING_SKILL,
        INTERFACE_SPECIAL_TRAINING_SKILL,
        FINISH_TRAINING_SKILL,
        LEVEL_UP_BEFORE_SKILL,
        LEVEL_UP_AFTER_SKILL,
        MAX,
        NULL = -1,
    }

    /// <summary>
    /// Indices into m_PlayerController and m_PlayerWrestler. The animation methods in this file use
    /// only PLAYER (0) and ENEMY (1).
    /// </summary>
    enum eChara
    {
        PLAYER = 0,
        ENEMY,
        PARTNER,
        MAX,
        NULL = -1,
    }
    // The motion pieces name the two shown wrestlers as battlers (same numbers as eChara).
    class Battler
    {
        /// <summary>
        /// The values come from casts of eChara, so reordering eChara changes these as well.
        /// </summary>
        public enum eBattler { PLAYER = (int)eChara.PLAYER, ENEMY = (int)eChara.ENEMY, }
    }
    /// <summary>
    /// Skill-level filter values 0 to 6. m_SortSkillLevel holds one of them, and
    /// SetDispButtonToggleSortLevel matches it against button offsets.
    /// </summary>
    enum eSortLevel
    {
        LEVEL_00 = 0,
        LEVEL_01,
        LEVEL_02,
        LEVEL_03,
        LEVEL_04,
        LEVEL_05,
        LEVEL_ALL,
        MAX,
        NULL = -1,
    }

    enum eLoadKind
    {
        HAVE_SKILL = 0,     //所有スキル.
        SKILL_ENHANCE_ADD,  //スキル強化値.
        TRAINER,            //利用トレーナー.
        TRAINER_TRAINING,   //利用トレーナー.
        MAX,
        NULL = -1,
    }

    /// <summary>
    /// Last training kind passed to PlayTrainingAnimation, or NULL after PlayCommonAnimation.
    /// PlayTrainingAnimation compares against it to decide whether the current animations must be
    /// released first.
    /// </summary>
    private MenuServerDataMan.eTrainingKind m_TrainingKind;

    //リソースが得られない場合のフラグ
    private bool[] m_UseRopeAnimation =
    {
        true,

        false,
        true,
        true,
        false,

        true,
        true,
        false,
    };

    //-----------------------------------------------------------------
    //NJG購入のメッセージを設定する
    //-----------------------------------------------------------------
    void SetDispMessagePurchase()
    {
        // The window is placed and sized before Open, so it opens with the purchase dialog
        // geometry.
        m_WindowMessage.SetPosition(480.0f, 320.0f, -1.0f);
        m_WindowMessage.SetSize(420.0f, 260.0f);

        //ウィンドウは常に開ける.
        m_WindowMessage.Open(string.Empty);

        //-----.
        string text;
        // The question text comes from the program text table, not a literal, so the dialog
        // follows whatever text that table returns.
        text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_MESSAGE_QUESTION_BUY_NJG);
        m_Text[(int)eText.MESSAGE_BUY_NJG].SetText(text);
        m_Text[(int)eText.MESSAGE_BUY_NJG].SetAnchor(TextAnchor.MiddleCenter);
        m_Text[(int)eText.MESSAGE_BUY_NJG].transform.localPosition = new Vector3(0.0f, 0.2f, -1.0f);
        // Sets a raw Unity layer number on the text object directly, while the buttons below go
        // through GameSpriteMan's layer enum.
        m_Text[(int)eText.MESSAGE_BUY_NJG].gameObject.layer = 26;
        m_Text[(int)eText.MESSAGE_BUY_NJG].SetColor(1.0f, 1.0f, 1.0f, 1.0f);
        m_Text[(int)eText.MESSAGE_BUY_NJG].SetSize(0.6f);
        m_Text[(int)eText.MESSAGE_BUY_NJG].SetVisible(true);

        //-----.
        m_Button[(int)eButton.PURCHASE_NO].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
        // Both buttons go onto the WINDOW_2 sprite layer so they draw with the message window,
        // then are shown and placed at local X/Y 0,0.
        m_Button[(int)eButton.PURCHASE_YES].SetLayer(GameSpriteMan.eLayer.WINDOW_2);

        m_Button[(int)eButton.PURCHASE_NO].SetVisible(true);
        m_Button[(int)eButton.PURCHASE_YES].SetVisible(true);

        MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.PURCHASE_NO].transform, 0.0f, 0.0f);
        MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.PURCHASE_YES].transform, 0.0f, 0.0f);
    }
    //-----------------------------------------------------------------
    //演出画面を広告再生に伴って戻した画面を表示する
    //-----------------------------------------------------------------
    void ClearDrawPlayTrainingRetry()
    {
        // Deactivates the 14 shared countdown, start and finish logo sprites, COUNT_3 through
        // FINISH_FLASH_01, so none of them stays on screen when the mini-game starts again.
        for (int i = (int)eLayout.COMMON_TRAINING_LOGO_COUNT_3;
            i <= (int)eLayout.COMMON_TRAINING_LOGO_FINISH_FLASH_01; i++)
        {
            m_Sprite[i].gameObject.SetActive(false);
        }
        // Each of these two loops covers a single entry, the bonus logo of the count-based or the
        // timing-based screen.
        for (int i = (int)eLayout.PLAY_TRAINING_LOGO_BONUS;
            i <= (int)eLayout.PLAY_TRAINING_LOGO_BONUS; i++)
        {
            m_Sprite[i].gameObject.SetActive(false);
        }
        for (int i = (int)eLayout.TIMING_TRAINING_LOGO_BONUS;
            i <= (int)eLayout.TIMING_TRAINING_LOGO_BONUS; i++)
        {
            m_Sprite[i].gameObject.SetActive(false);
        }
        // The six tap-feedback sprites, from the ring through the PERFECT result, are hidden with
        // SetVisible. Their GameObjects stay active, unlike the logos above.
        for (int i = (int)eLayout.TIMING_TRAINING_TAP_BUTTON_RING;
            i <= (int)eLayout.TIMING_TRAINING_RESULT_PERFECT; i++)
        {
            m_Sprite[i].SetVisible(false);
        }
        // The colon sprite is switched back to its base texture, training_time_00.png, in case
        // another texture was set while the game ran.
        m_Sprite[(int)eLayout.PLAY_TRAINING_TIME_COLON].
            ChangeSpriteTexture("Ui/Textures/Training/training_1", "training_time_00.png", false);
        //演出中トレーニング終了画面の演出を消す.
        m_Sprite[(int)eLayout.FINISH_TRAINING_LOGO].gameObject.SetActive(false);
        //演出中技レベルアップ終了画面の演出を消す.
        m_Sprite[(int)eLayout.LEVEL_UP_SKILL_LOGO_NO_UP].gameObject.SetActive(false);
        // Together with the two lines above, this removes the finish and level-up result logos
        // left from the earlier run.
        m_Sprite[(int)eLayout.LEVEL_UP_SKILL_LOGO].gameObject.SetActive(false);

        //number.
        for (int i = (int)eNumber.PLAY_TRAINING_BONUS;
            i <= (int)eNumber.PLAY_TRAINING_BONUS; i++)
        {
            // Bonus number displays are hidden for both training types; as above, each loop covers
            // exactly one eNumber entry.
            m_Number[i].SetVisible(false);
        }
        for (int i = (int)eNumber.TIMING_TRAINING_BONUS;
            i <= (int)eNumber.TIMING_TRAINING_BONUS; i++)
        {
            m_Number[i].SetVisible(false);
        }
        // The counters go back to 0 and the timer to its starting value. For example, the screen
        // shows MINI_GAME_TIME seconds and 0 minutes, with display pattern 0 on both digits.
        m_Number[(int)eNumber.PLAY_TRAINING_COUNT_NOW].ChangeDisp(0);
        m_Number[(int)eNumber.TIMING_TRAINING_POINT_NOW].ChangeDisp(0);
        int sec = MINI_GAME_TIME;
        m_Number[(int)eNumber.PLAY_TRAINING_TIME_SEC].ChangeDisp(sec);
        m_Number[(int)eNumber.PLAY_TRAINING_TIME_SEC].ChangePattern(0);
        int min = 0;
        m_Number[(int)eNumber.PLAY_TRAINING_TIME_MIN].ChangeDisp(min);
        m_Number[(int)eNumber.PLAY_TRAINING_TIME_MIN].ChangePattern(0);
    }

    //-----------------------------------------------------------------
    //技並び替え画面の並び順ボタンを切り替える
    //-----------------------------------------------------------------
    void SetDispButtonToggleSortType(bool flag)
    {
        // Walks the five sort-type buttons. The button whose offset equals m_SortSkillType is
        // drawn on and the rest off. For example, m_SortSkillType 2 turns on
        // SORT_SKILL_TYPE_STRIKE only, and a value outside 0 to 4 leaves all five off.
        for (int i = (int)eButton.SORT_SKILL_TYPE_POWER;
            i <= (int)eButton.SORT_SKILL_TYPE_FLIP; i++)
        {
            if (m_SortSkillType == i - (int)eButton.SORT_SKILL_TYPE_POWER)
            {
                //ON(トグルボタンのためチェック等無し).
                if (flag)
                {
                    // flag chooses the call: true uses SetToggleOn/SetToggleOff, false uses
                    // SetDispOn/SetDispOff. The continue in every branch means the OFF block only
                    // runs when the offset does not match.
                    m_Button[i].SetToggleOn();
                    continue;
                }
                else
                {
                    m_Button[i].SetDispOn();
                    continue;
                }
            }
            //OFF.
            {
                //OFF(トグルボタンのためチェック等無し).
                if (flag)
                {
                    m_Button[i].SetToggleOff();
                    continue;
                }
                else
                {
                    m_Button[i].SetDispOff();
                    continue;
                }
            }
        }
    }

    //-----------------------------------------------------------------
    //技並び替え画面の技レベルボタンを切り替える
    //-----------------------------------------------------------------
    void SetDispButtonToggleSortLevel(bool flag)
    {
        // Same pattern for the seven level buttons. m_SortSkillLevel 6 turns on only
        // SORT_SKILL_LEVEL_ALL, and a value outside 0 to 6 turns every level button off.
        for (int i = (int)eButton.SORT_SKILL_LEVEL_00;
            i <= (int)eButton.SORT_SKILL_LEVEL_ALL; i++)
        {
            if (m_SortSkillLevel == i - (int)eButton.SORT_SKILL_LEVEL_00)
            {
                //ON(トグルボタンのためチェック等無し).
                if (flag)
                {
                    m_Button[i].SetToggleOn();
                    continue;
                }
                else
                {
                    m_Button[i].SetDispOn();
                    continue;
                }
            }
            //OFF.
            {
                //OFF(トグルボタンのためチェック等無し).
                if (flag)
                {
                    m_Button[i].SetToggleOff();
                    continue;
                }
                else
                {
                    m_Button[i].SetDispOff();
                    continue;
                }
            }
        }
    }

    //-----------------------------------------------------------------
    //技並び替え画面のボタンの表示状態を切り替える
    //-----------------------------------------------------------------
    void SetDispButtonSortLimited()
    {
        //メインイベント表示.
        {
            // Slot 0 of m_SortLimitedFlag and m_SortLimitedButtonLayout belongs to the event
            // button, which is always redrawn; slot 1 below is redrawn only when m_TagFlag is set.
            int i = 0;
            //限定ボタン起動.
            var button = (int)eButton.SORT_SKILL_LIMITED_EVENT;
            // m_SortLimitedButtonLayout gives a pair of adjacent entries in m_BtnSpriteInit: the
            // entry itself when the flag is false, and the next one when it is true. For example,
            // layout 10 with the flag set uses entry 11.
            int layout = m_SortLimitedButtonLayout[i];
            if (m_SortLimitedFlag[i] == false)
            {
                // The active and inactive sprites get the same texture, so the button looks the
                // same pressed or not, and only the flag changes its look.
                m_Button[button].GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[layout]);
                m_Button[button].GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[layout]);
            }
            //限定ボタン起動以外.
            else
            {
                m_Button[button].GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[layout + 1]);
                m_Button[button].GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[layout + 1]);
            }
        }
        //サポート表示.
        if(m_TagFlag)
        {
            // Slot 1 is the two-platoon button. When m_TagFlag is false its sprites are left as
            // they were.
            int i = 1;
            //2部隊ボタン起動.
            var button = (int)eButton.SORT_SKILL_TWO_PLATOONS;
            int layout = m_SortLimitedButtonLayout[i];
            if (m_SortLimitedFlag[i] == false)
            {
                m_Button[button].GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[layout]);
                m_Button[button].GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[layout]);
            }
            //2部隊ボタン起動以外.
            else
            {
                m_Button[button].GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[layout + 1]);
                m_Button[button].GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[layout + 1]);
            }
        }
    }

    //-----------------------------------------------------------------
    //文字列に置き換え処理を行う.
    //-----------------------------------------------------------------
    string GetTrainerConvertText(string srcText, int skillID = 0)
    {
        // Defaults used when skillID is below 1 or the skill is not found: "<count>" becomes "0",
        // and "<training>" becomes the SQUAT entry of waza.
        int accuracy = 0; //精度.
        MenuServerDataMan.eTrainingKind trainingKind = MenuServerDataMan.eTrainingKind.SQUAT; //トレーニング名.

        if(skillID >= 1)
        {
            var data = MonoSingleton<SkillInfo>.instance.GetData(skillID);
            if (data != null)
            {
                // The enhancement value is looked up by the skill's range and discipline. Zero or
                // negative values are replaced with 1 so the division below never divides by zero
                // and never gives a negative count.
                float enhanceAdd = MenuServerDataMan.GetComponent().GetSkillAddEnhanceData(data.SkillRange, data.Discipline);
                enhanceAdd = enhanceAdd <= 0.0f ? 1.0f : enhanceAdd;

                float num = BattleConst.m_SkillDisciplineTraining_Denom * 100.0f;
                // The float result is truncated toward zero. For example, if the denominator times
                // 100 is 150 and enhanceAdd is 4, 37.5 becomes 37.
                accuracy = (int)(num / enhanceAdd);
                trainingKind = GetSkillTraining(skillID);
            }
        }

        // waza is indexed by the integer value of trainingKind, so position 0 holds an empty
        // placeholder and positions 1 to 5 must match the enum's values in this order. A kind that
        // converts outside 0 to 5 would throw IndexOutOfRangeException.
        string[] waza = new string[]
        {
            "", 
            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TG_NAME_TRAINING_SQUAT), 
            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TG_NAME_TRAINING_PUSH_UP), 
            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TG_NAME_TRAINING_BREAK_FALL), 
            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TG_NAME_TRAINING_ROPE_WALK),
            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TG_NAME_TRAINING_BODY_SLUM)
        };
        string text = srcText;
        // Every occurrence of each tag is replaced. Text without the tags comes back unchanged.
        text = text.Replace("<training>", waza[(int)trainingKind]);
        text = text.Replace("<count>", accuracy.ToString());
        return text;
    }

    //-----------------------------------------------------------------
    //トレーナーを選択する.
    //-----------------------------------------------------------------
    bool SelectTrainer(int trainerID, bool force = false)
    {
        //同じトレーナーID選択した場合は何もしない.
        if (!force)
        {
            // Without force, picking the trainer that is already selected returns false and
            // changes nothing. force skips this check, so the sprites and plate text are redrawn
            // even for the same ID.
            if (MonoSingleton<UserData>.instance.SelectTrainerID == trainerID)
            {
                return false;
            }
        }

        int index = -1;
        // Linear search of the first m_TrainerNum entries of m_TrainerList; the first match gives
        // the on-screen slot.
        for (int i = 0; i < m_TrainerNum; i++)
        {
            if (trainerID == m_TrainerList[i])
            {
                index = i;
                break;
            }
        }
        //不正呼ばれた処理.
        if (index < 0 || m_TrainerNum <= index)
        {
            // An ID not in the list logs a warning and returns false before UserData is changed.
            UnityEngine.Debug.LogWarning("Disable trainer index : " +
                "max[" + m_TrainerNum + "] " +
                "index[" + index + "] " +
                "id[" + trainerID + "]");
            return false;
        }

        //選択したトレーナーIDを格納する.
        MonoSingleton<UserData>.instance.SelectTrainerID = trainerID;
        // The selection is stored in UserData first, and the trainer parameters are then read back
        // through that stored ID.
        MenuServerDataMan.TrainerParam trainerParam = MenuServerDataMan.GetComponent().GetTrainerData(MonoSingleton<UserData>.instance.SelectTrainerID);

        //アクティブ化を終了させる.
        for (int i = (int)eLayout.SELECT_TRAINER_NO_SELECT_00;
            i <= (int)eLayout.SELECT_TRAINER_NO_SELECT_02; i++)
        {
            // All slots are reset first (dimming overlay shown, highlight sprites hidden), then
            // only the chosen slot is flipped. The order matters: reversing it would hide the new
            // highlight again.
            m_Sprite[i].SetVisible(true);
        }

        //非アクティブ化を終了させる.
        for (int i = (int)eLayout.SELECT_TRAINER_SELECT_CHARACTER_00;
            i <= (int)eLayout.SELECT_TRAINER_SELECT_CHARACTER_02; i++)
        {
            m_Sprite[i].SetVisible(false);
        }

        //非アクティブ化を終了させる.
        for (int i = (int)eLayout.SELECT_TRAINER_SELECT_NAME_PLATE_00;
            i <= (int)eLayout.SELECT_TRAINER_SELECT_NAME_PLATE_02; i++)
        {
            m_Sprite[i].SetVisible(false);
        }

        // The slot index is added to the _00 member of each trio, so index must be 0 to 2 to stay
        // inside the three slots.
        m_Sprite[(int)eLayout.SELECT_TRAINER_NO_SELECT_00 + index].SetVisible(false);
        m_Sprite[(int)eLayout.SELECT_TRAINER_SELECT_CHARACTER_00 + index].SetVisible(true);
        m_Sprite[(int)eLayout.SELECT_TRAINER_SELECT_NAME_PLATE_00 + index].SetVisible(true);
        m_Text[(int)eText.SELECT_TRAINER_PLATE_TEXT].SetText(trainerParam.m_TrainerSelectText);

        return true;
    }

    //-----------------------------------------------------------------
    //トレーナー写真を切り替える.
    //-----------------------------------------------------------------
    void ChangeTrainerPhoto(int iSprite, int trainerPicID, int type)
    {
        //作画班に連絡調整済みで、型は無くすので強制的に変更.
        type = type <= 1 ? 1 : 2;

        //キャラウインドウスプライトの画像を切り替える.
        string textureName = "Ui/Textures/Training/Character/training_photo_" + trainerPicID.ToString("00") + "_" + type.ToString("00");
        // Keeps the original sprite's width and height but anchors the rect at 0,0, so every photo
        // texture is cut to the same frame size. For example, trainerPicID 7 with type 3 loads
        // training_photo_07_02.
        Rect rect = new Rect(0.0f, 0.0f, m_SpriteInit[iSprite].m_Rect.width, m_SpriteInit[iSprite].m_Rect.height);
        m_Sprite[iSprite].ChangeSpriteTexture(textureName, rect);
    }

    //-----------------------------------------------------------------
    //共通アニメーション再生処理.
    //(アクション再生の初期化の際に呼び出す.)
    //-----------------------------------------------------------------
    void PlayCommonAnimation()
    {
        //アニメーションの解放.
        ReleaseAnimation();

        //アクション再生.
        m_PlayerController[(int)eChara.PLAYER].CommonPlay(BattleConst.eCommonAnim.STAND_LOOP, BattleConst.eAction.ATTACK);

        //アクション再生.
        m_PlayerController[(int)eChara.ENEMY].CommonPlay(BattleConst.eCommonAnim.STAND_LOOP, BattleConst.eAction.DEFENSE);

        //アニメーション再生IDの解放.
        m_PlayAnimID = -1;

        // -1 differs from the -2 that ReleaseAnimation writes, so the standing loops above count
        // as playing and are stopped by the next release. Setting m_TrainingKind to NULL makes the
        // next PlayTrainingAnimation with a real kind see a change and release them.
        m_TrainingKind = MenuServerDataMan.eTrainingKind.NULL;     //特殊な値を入力することで特殊処理を行わせる.
    }

    //-----------------------------------------------------------------
    //トレーニングスキルアニメーション再生処理.
    //(アクション再生の初期化の際に呼び出す.)
    //-----------------------------------------------------------------
    void PlayTrainingAnimation(MenuServerDataMan.eTrainingKind trainingKind)
    {
        // Asking for the same kind as last time does not release, so the loaded animations are
        // reused and replayed.
        if (m_TrainingKind != trainingKind)
        {
            //トレーニングの再生が2つ続けて再生されたか設定された時にアニメーションの解放を飛ばす.
            ReleaseAnimation();
        }

        //※enumの初期値を間違えては行けない.
        m_PlayAnimID = (int)trainingKind - 1;

        //アクション再生.
        {
            // The ID is one less than the kind's integer value. For example, kind 3 gives ID 2,
            // which is used for the wrestlers' TrainingPlay, the camera clip name and
            // m_UseRopeAnimation[2]. Since that array has 8 entries, the ID must be 0 to 7.
            int iChara = (int)eChara.PLAYER;
            m_PlayerController[iChara].TrainingPlay((BattleConst.eTrainingAnim)m_PlayAnimID);

            //現在の座標を更新する.
            m_PlayerWrestler[iChara].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            // Both wrestlers are moved back to the local origin with no rotation, so the training
            // motion always starts from the same pose.
            m_PlayerWrestler[iChara].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }

        //アクション再生.
        {
            int iChara = (int)eChara.ENEMY;
            m_PlayerController[iChara].TrainingPlay((BattleConst.eTrainingAnim)m_PlayAnimID);

            //現在の座標を更新する.
            m_PlayerWrestler[iChara].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            m_PlayerWrestler[iChara].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }

        // The last argument chooses the name form: false gives the clip key used in
        // m_CameraAnimation, and true gives the file name passed to LoadAnimationClip.
        string cameraAnimeName = BattleConst.GetCameraAnimName(m_PlayAnimID, BattleConst.eAction.NULL, BattleConst.eAnimationType.TRAINING, false, false);
        if (m_CameraAnimeName != cameraAnimeName)
        {
            // An empty m_CameraAnimeName means no camera clip has been added yet, so there is
            // nothing to stop or remove.
            if(m_CameraAnimeName != string.Empty)
            {
                m_CameraAnimation.Stop();
                m_CameraAnimation.RemoveClip(m_CameraAnimeName);
            }

            //コマンド毎のカメラアニメーション再生.
            m_CameraAnimeName = cameraAnimeName;
            string cameraFileName = BattleConst.GetCameraAnimName(m_PlayAnimID, BattleConst.eAction.NULL, BattleConst.eAnimationType.TRAINING, false, true);
            AnimationClip clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(cameraFileName);
            // A clip is loaded and added only when the name changes, so replaying the same
            // training does not reload it.
            m_CameraAnimation.AddClip(clip, m_CameraAnimeName);
        }

        // Play runs on every call, including when the clip was already loaded, which restarts the
        // camera motion.
        m_CameraAnimation.Play(m_CameraAnimeName);

        {
            // Ring and rope objects are turned on or off together from the per-animation flag.
            // PlayRopeAnimation checks the same flag again.
            if(m_UseRopeAnimation[m_PlayAnimID])
            {
                m_Ring.SetActive(true);
                m_Rope.SetActive(true);

                PlayRopeAnimation((BattleConst.eTrainingAnim)m_PlayAnimID);
            }
            else
            {
                m_Ring.SetActive(false);
                m_Rope.SetActive(false);
            }
        }

        // Written last, so the next call compares against the kind that actually finished setting
        // up.
        m_TrainingKind = trainingKind;      //トレーニングの再生フラグを伝達する.
    }

    //-----------------------------------------------------------------
    //アニメーション解放処理
    //-----------------------------------------------------------------
    bool ReleaseAnimation()
    {
        // flag reports whether anything was stopped, so callers can tell a real release from a
        // call with nothing loaded.
        bool flag = false;

        //-----通常アニメーション.
        if (m_PlayAnimID != -2)
        {
            m_PlayerController[(int)eChara.PLAYER].AnimationStop();
            m_PlayerController[(int)eChara.ENEMY].AnimationStop();

            // -2 is the released marker for normal animation. Any other value, including the -1
            // from PlayCommonAnimation, counts as loaded.
            m_PlayAnimID = -2;
            flag = true;
        }

        //-----スキルアニメーション.
        if (m_PlaySkillAnimID >= 0)
        {
            // Skill IDs count as loaded only when 0 or above. Both wrestlers are stopped, and
            // their skill clips are removed with the same attack and defense roles that
            // PlayCommonAnimation uses.
            m_PlayerController[(int)eChara.PLAYER].AnimationStop();
            m_PlayerController[(int)eChara.ENEMY].AnimationStop();

            //スキルアニメーションの解放.
            m_PlayerController[(int)eChara.PLAYER].RemoveSkillAnimation(m_PlaySkillAnimID, BattleConst.eAction.ATTACK);
            m_PlayerController[(int)eChara.ENEMY].RemoveSkillAnimation(m_PlaySkillAnimID, BattleConst.eAction.DEFENSE);

            // Setting -2 makes a second ReleaseAnimation call a no-op for skills.
            m_PlaySkillAnimID = -2;
            flag = true;
        }

        return flag;
    }

    /// <summary>
    /// トレーニング：カメラアニメーション再生
    /// </summary>
    /// <param name="playAnimID">再生したいトレーニングアニメーション</param>
    private void PlayTrainingCameraAnimation(BattleConst.eTrainingAnim playAnimID)
    {
        // Same clip swap as in PlayTrainingAnimation, sharing m_CameraAnimeName, but without
        // touching the wrestlers, rope, m_PlayAnimID or m_TrainingKind. Mixing the two methods
        // with the same ID therefore does not reload the clip.
        string cameraAnimeName = BattleConst.GetCameraAnimName((int)(playAnimID), BattleConst.eAction.NULL, BattleConst.eAnimationType.TRAINING, false, false);
        if (m_CameraAnimeName != cameraAnimeName)
        {
            if (m_CameraAnimeName != string.Empty)
            {
                // The previous camera clip is stopped and removed before the new one is added, so
                // only one training camera clip is kept loaded at a time.
                m_CameraAnimation.Stop();
                m_CameraAnimation.RemoveClip(m_CameraAnimeName);
            }

            m_CameraAnimeName = cameraAnimeName;
            string cameraFileName = BattleConst.GetCameraAnimName((int)(playAnimID), BattleConst.eAction.NULL, BattleConst.eAnimationType.TRAINING, false, true);
            AnimationClip clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(cameraFileName);
            m_CameraAnimation.AddClip(clip, m_CameraAnimeName);
        }

        // Always restarts the current camera clip, even when no new clip was loaded.
        m_CameraAnimation.Play(m_CameraAnimeName);
    }

    /// <summary>
    /// カメラアニメーションの再生のスピードを変更する。
    /// </summary>
    /// <param name="speed">再生スピードを変更する値</param>
    void SetCameraAnimationSpeed(float speed = 1.0f)
    {
        // Changes every AnimationState on the camera component, not only the one playing. Calling
        // with no argument resets them to 1, and 0 holds them in place.
        if (m_CameraAnimation != null)
        {
            foreach (AnimationState state in m_CameraAnimation)
            {
                state.speed = speed;
            }
        }
    }

    /// <summary>
    /// スキルロープアニメーションの追加
    /// </summary>
    void AddSkillRopeAnimation(int anim)
    {
        // Skill rope clips use the ATTACK action and SKILL type, and there is no
        // m_UseRopeAnimation check. The clip is loaded by file name (true) and stored under its
        // clip name (false).
        AnimationClip addRopeClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(BattleConst.GetRopeAnimName((int)(anim), BattleConst.eAction.ATTACK, BattleConst.eAnimationType.SKILL, false, true));
        m_RopeAnimation.AddClip(addRopeClip, BattleConst.GetRopeAnimName((int)(anim), BattleConst.eAction.ATTACK, BattleConst.eAnimationType.SKILL, false, false));

    }

    /// <summary>
    /// スキルロープアニメーションの再生
    /// </summary>
    void PlaySkillRopeAnimation(int anim)
    {
        // Plays by the clip name stored in AddSkillRopeAnimation, so that method must run first
        // for the same anim.
        m_RopeAnimation.Play(BattleConst.GetRopeAnimName(anim, BattleConst.eAction.ATTACK, BattleConst.eAnimationType.SKILL, false, false));
    }

    /// <summary>
    /// ロープアニメーションの追加
    /// </summary>
    void AddRopeAnimation(BattleConst.eTrainingAnim anim)
    {
        // Training anims whose flag is false get no rope clip. anim must be 0 to 7 to index the
        // flag array.
        if (!m_UseRopeAnimation[(int)anim])
        {
            return;
        }

        AnimationClip addRopeClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(BattleConst.GetRopeAnimName((int)(anim), BattleConst.eAction.NULL, BattleConst.eAnimationType.TRAINING, false, true));
        // Stored under the short name that PlayRopeAnimation builds with the same arguments, so
        // the add and play calls must pass the same anim.
        m_RopeAnimation.AddClip(addRopeClip, BattleConst.GetRopeAnimName((int)(anim), BattleConst.eAction.NULL, BattleConst.eAnimationType.TRAINING, false, false));

    }

    /// <summary>
    /// ロープアニメーションの再生
    /// </summary>
    void PlayRopeAnimation(BattleConst.eTrainingAnim anim)
    {
        // Same flag check as AddRopeAnimation, so a training anim without a rope clip never tries
        // to play one.
        if (!m_UseRopeAnimation[(int)anim])
        {
            return;
        }
        m_RopeAnimation.Play(BattleConst.GetRopeAnimName((int)(anim), BattleConst.eAction.NULL, BattleConst.eAnimationType.TRAINING, false, false));
    }

    /// <summary>
    /// ロープアニメーションの再生のスピードを変更する。
    /// </summary>
    /// <param name="speed">再生スピードを変更する値</param>
    void SetRopeAnimationSpeed(float speed = 1.0f)
    {
        // Like SetCameraAnimationSpeed, this changes every state on the rope component, skill and
        // training clips alike; it does nothing when the component is missing.
        if (m_RopeAnimation != null)
        {
            foreach (AnimationState state in m_RopeAnimation)
            {
                state.speed = speed;
            }
        }
    }

}
