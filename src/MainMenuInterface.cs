/*
 * Runs the main-menu header UI. Init builds its sprites, buttons, texts, numbers, gauges, icons,
 * background and three windows from serialized layout assets; Reinit reuses them; ChangeDisp
 * redraws them from UserData. Each frame, Update advances five server tasks, each a WAIT, REQUEST,
 * COMMUNICATION state machine driven through MenuServerDataMan. One of these is a periodic refresh
 * whose JSON reply updates prices, timers and event data. The owner calls UpdateInput every frame,
 * which runs a fixed chain of dialog state machines that share one WindowCommon dialog and its
 * Yes, No and Close buttons. Results reach the owner through ConnectData, GetAction and finish
 * flags that last one frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuInterface : MonoBehaviour
{
    /// <summary>
    /// Indices into m_Sprite. Init creates sprite i from m_SpriteInit[i], so this order must stay
    /// identical to the first seven eLayout entries.
    /// </summary>
    private enum eSprite
    {
        MENU_PANEL,
        BG_MARK,
        PLATE_DAILY_CHAMPION_NAME,
        WINDOW_RENAME_01,
        WINDOW_RENAME_02,
        WINDOW_RENAME_03,
        ENTRY_FIELD_RENAME,

        MAX
    }

    /// <summary>
    /// Indices into m_Text. Init reads its position, size and anchor tables in this order, so a new
    /// entry needs a value in all three arrays.
    /// </summary>
    private enum eText
    {
        PLAYER_NAME,
        PLAYER_NAME_TITLE,
        REHABILITATION_QUESTION,
        CHANGE_NAME,
        RENAME_EXPLAIN,
        NAME_DAILY_CHAMPION,

        MAX
    }

    /// <summary>
    /// Sprite indices for the NORMAL background. MAX sizes the sprite-init array and must equal the
    /// 23 texture names in ChangeDispMainBG, which are matched to sprites by index.
    /// </summary>
    private enum eSpriteBG
    {
        BG,
        BG_02,
        BG_MARK_01,
        BG_MARK_02,
        BG_STAR_01,
        BG_STAR_02,
        BG_STAR_03,
        BG_STAR_04,
        BG_STAR_05,
        BG_STAR_06,
        BG_STAR_07,
        BG_STAR_08,
        BG_STAR_09,
        BG_STAR_10,
        BG_STAR_11,
        BG_STAR_12,
        BG_S_LINE_01,
        BG_S_LINE_02,
        BG_S_LINE_03,
        BG_S_LINE_04,
        BG_I_LINE_01,
        BG_I_LINE_02,
        BG_I_LINE_03,

        MAX
    }

    /// <summary>
    /// Sprite indices for the STADIUM background. Only BG is stretched to full screen, and
    /// BG_LIGHT_01 through BG_SPOTLIGHT_06_2 are switched to additive blending in InitBG.
    /// </summary>
    private enum eSpriteBG2
    {
        BG,
        BG_LIGHT_01,
        BG_LIGHT_02,
        BG_LIGHT_03,
        BG_SPOTLIGHT_01,
        BG_SPOTLIGHT_01_2,
        BG_SPOTLIGHT_02,
        BG_SPOTLIGHT_02_2,
        BG_SPOTLIGHT_03,
        BG_SPOTLIGHT_03_2,
        BG_SPOTLIGHT_04,
        BG_SPOTLIGHT_04_2,
        BG_SPOTLIGHT_05,
        BG_SPOTLIGHT_05_2,
        BG_SPOTLIGHT_06,
        BG_SPOTLIGHT_06_2,

        MAX
    }

    /// <summary>
    /// The TRAINING_RANGE background is a single stretched sprite; InitBG gives it no material
    /// change and no animation.
    /// </summary>
    private enum eSpriteBG3
    {
        BG,

        MAX
    }

    /// <summary>
    /// Sprite indices for the DAILY_CHAMPION background. In InitBG, BG and the six BG_SCREEN
    /// sprites keep their layout material, and every entry from BG_LIGHT_01 to the last
    /// illumination light becomes additive.
    /// </summary>
    private enum eSpriteBG4
    {
        BG,
        BG_SCREEN_01_01,
        BG_SCREEN_01_02,
        BG_SCREEN_01_03,
        BG_SCREEN_02_01,
        BG_SCREEN_02_02,
        BG_SCREEN_02_03,

        BG_LIGHT_01,
        BG_LIGHT_02,

        BG_SPOTLIGHT_01,
        BG_SPOTLIGHT_02,
        BG_SPOTLIGHT_03,
        BG_SPOTLIGHT_04,
        BG_SPOTLIGHT_05,
        BG_SPOTLIGHT_06,

        BG_CHAMPION_LIGHT_01,
        BG_CHAMPION_LIGHT_02,

        BG_ILLUMINATION_LIGHT_01_01,
        BG_ILLUMINATION_LIGHT_01_02,
        BG_ILLUMINATION_LIGHT_01_03,

        BG_ILLUMINATION_LIGHT_02_01,
        BG_ILLUMINATION_LIGHT_02_02,
        BG_ILLUMINATION_LIGHT_02_03,
        BG_ILLUMINATION_LIGHT_02_04,
        BG_ILLUMINATION_LIGHT_02_05,
        BG_ILLUMINATION_LIGHT_02_06,
        BG_ILLUMINATION_LIGHT_02_07,
        BG_ILLUMINATION_LIGHT_02_08,
        BG_ILLUMINATION_LIGHT_02_09,

        BG_ILLUMINATION_LIGHT_03_01,
        BG_ILLUMINATION_LIGHT_03_02,
        BG_ILLUMINATION_LIGHT_03_03,
        BG_ILLUMINATION_LIGHT_03_04,
        BG_ILLUMINATION_LIGHT_03_05,
        BG_ILLUMINATION_LIGHT_03_06,

        MAX
    }

    /// <summary>
    /// Button order. Init walks buttonSpriteNum in this same order to slice consecutive entries out
    /// of the shared button layout, so this enum and that table must stay aligned.
    /// </summary>
    private enum eButton
    {
        BACK,
        COIN_PLUS,
        WINDOW_NO,
        WINDOW_YES,
        WINDOW_CLOSE,
        RENAME_CLOSE,
        RENAME_OK,

        MAX
    }

    /// <summary>
    /// Indices into m_SpriteInit, the rows of m_GuiSpriteLayout. MENU_PANEL through
    /// ENTRY_FIELD_RENAME share values with eSprite. The NUMBER_, MARK_, GAUGE_ and ICON_ rows are
    /// addressed as block start plus the widget's own enum index, so each block must keep the order
    /// of eNumber, eGaugeMark, eGaugeMeter and eIcon.
    /// </summary>
    private enum eLayout
    {
        START = 0,
        MENU_PANEL = START,
        BG_MARK,

        PLATE_DAILY_CHAMPION_NAME,

        WINDOW_RENAME_01,
        WINDOW_RENAME_02,
        WINDOW_RENAME_03,
        ENTRY_FIELD_RENAME,

        /// <summary>
        /// Replacement textures for the BACK button: Init and Reinit pick the OFF/ON pair that
        /// matches the eBackType argument.
        /// </summary>
        LAYOUT_BACK_BUTTON_OFF,
        LAYOUT_BACK_BUTTON_ON,
        LAYOUT_TAG_BUTTON_OFF,
        LAYOUT_TAG_BUTTON_ON,
        LAYOUT_SINGLE_BUTTON_OFF,
        LAYOUT_SINGLE_BUTTON_ON,

        /// <summary>
        /// Placement rows for the number widgets; Init reads row NUMBER_MONEY + i for eNumber entry
        /// i.
        /// </summary>
        NUMBER_MONEY,
        NUMBER_GOLD,
        NUMBER_LEVEL,
        NUMBER_TIME_SECOND,
        NUMBER_TIME_MINUTE,
        NUMBER_STAMINA,

        NUMBER_DAILY_CHAMPION_TIME_MINUTE,
        NUMBER_DAILY_CHAMPION_TIME_HOUR,

        MARK_FIGHTING_SPIRIT,

        /// <summary>
        /// Placement rows for the two meters, read as GAUGE_STAMINA + i.
        /// </summary>
        GAUGE_STAMINA,
        GAUGE_WRESTLER_POINT,

        ICON_CONDITION,
        ICON_TYPE,

        MAX
    }

    /// <summary>
    /// Each entry has its own digit layout in m_NumberSpriteLayout and its own InitParam in Init,
    /// both in this order. NULL lies outside the array and is a sentinel only.
    /// </summary>
    private enum eNumber
    {
        MONEY,
        GOLD,
        LEVEL,
        SECOND,
        MINUTE,
        STAMINA,
        DAILY_CHAMPION_TIME_MINUTE,
        DAILY_CHAMPION_TIME_HOUR,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// A single spirit mark gauge; MAX sizes m_GaugeMark and m_MarkSpriteLayout supplies its
    /// sprites.
    /// </summary>
    private enum eGaugeMark
    {
        SPIRIT,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// STAMINA is drawn against a 4000 maximum, and WRESTLER_POINT against 100 because it shows the
    /// percentage in m_LevelUpProg.
    /// </summary>
    private enum eGaugeMeter
    {
        STAMINA,
        WRESTLER_POINT,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// CONDITION and TYPE icons; each reads its sprite set from the m_IconSpriteLayout slot of the
    /// same index.
    /// </summary>
    private enum eIcon
    {
        CONDITION,
        TYPE,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Shared by every server task. In WAIT the task is idle, in REQUEST it is queued until
    /// MenuServerDataMan accepts the request, and in COMMUNICATION it waits for IsComplete before
    /// applying the result.
    /// </summary>
    private enum eCommunicationTask
    {
        WAIT,
        REQUEST,
        COMMUNICATION,

        MAX
    }

    /// <summary>
    /// Stages of the plain notice dialog. INIT opens it, OPEN waits for the open animation, SELECT
    /// waits for any press, and CLOSE waits until the window reports closed.
    /// </summary>
    private enum eMessageProcess
    {
        WAIT,
        INIT,
        OPEN,
        SELECT,
        CLOSE,

        MAX
    }

    /// <summary>
    /// The massage dialog uses INIT and SELECT only. SELECT also applies the choice once the window
    /// has closed, whereas the recharge flows have a separate CLOSE_SELECT stage.
    /// </summary>
    private enum eMassageProcess
    {
        WAIT,
        INIT,
        SELECT,

        MAX
    }

    /// <summary>
    /// Same two-stage scheme as massage, used by UpdateInputRehabilitation.
    /// </summary>
    private enum eRehabilitationProcess
    {
        WAIT,
        INIT,
        SELECT,

        MAX
    }

    /// <summary>
    /// Shared by the recharge and event-recharge flows. CLOSE_SELECT waits for the dialog to finish
    /// closing before the recorded choice is applied.
    /// </summary>
    private enum eRechargeProcess
    {
        WAIT,
        INIT,
        SELECT,
        CLOSE_SELECT,

        MAX
    }

    /// <summary>
    /// Massage options in the order they are offered. Declining an item option increments the
    /// value, so this order is the offer order; it must also match the consecutive text targets
    /// that start at MMI_MESSAGE_ITEM_MASSAGE_1.
    /// </summary>
    private enum eMassage
    {
        ITEM_MASSAGE_1,
        ITEM_MASSAGE_2,
        ITEM_MASSAGE_3,
        ITEM_MASSAGE_4,
        FIGHTING_SPIRIT,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Rehabilitation options in offer order, which also selects consecutive text targets from
    /// MMI_MESSAGE_ITEM_REHABILITATION_1.
    /// </summary>
    private enum eRehabilitation
    {
        ITEM_REHABILITATION_1,
        ITEM_REHABILITATION_2,
        ITEM_REHABILITATION_3,
        FIGHTING_SPIRIT,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Recharge options in offer order. The value also indexes the itemName array and the
    /// consecutive text targets from MMI_MESSAGE_ITEM_STAMINA_DRINK_1.
    /// </summary>
    private enum eRecharge
    {
        ITEM_STAMINA_DRINK_1,
        ITEM_STAMINA_DRINK_2,
        NJG,
        PURCHASE,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Event-recharge options in offer order. The value indexes itemName, itemNum and the
    /// consecutive text targets from MMI_MESSAGE_ITEM_EVENT_ACTION_POINT_DRINK_1.
    /// </summary>
    private enum eRechargeEvent
    {
        ITEM_EVENT_DRINK_1,
        ITEM_EVENT_DRINK_2,
        NJG,
        PURCHASE,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Stages of the rename flow. INIT asks the question and SELECT waits for the answer. INPUT
    /// edits the name, INPUT_CLOSE waits for the panel's closing animation, INPUT_WARNING shows a
    /// notice until pressed, and CONFIRM asks for final approval.
    /// </summary>
    private enum eRenameProcess
    {
        WAIT,
        INIT,
        SELECT,
        INPUT,
        INPUT_CLOSE,
        INPUT_WARNING,
        CONFIRM,

        MAX
    }

    /// <summary>
    /// Result of the last completed selection, read through GetAction. The flows set NULL when the
    /// player declines everything or a fighting-spirit option lacks ActionPoint.
    /// </summary>
    public enum eAction
    {
        USE_ITEM_MASSAGE,
        FIGHTING_SPIRIT_MASSAGE,
        USE_ITEM_REHABILITATION,
        FIGHTING_SPIRIT_REHABILITATION,
        USE_ITEM_STAMINA_DRINK,
        NJG_RECHARGE,
        USE_ITEM_EVENT_DRINK,
        NJG_RECHARGE_EVENT,
        PURCHASE,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Report read by the owner through GetConnectData. UpdateInput calls Clear at the start of
    /// every pass, so m_InputEnable and m_Condition describe only the latest pass. The selection
    /// flags stay set for a dialog's whole life.
    /// </summary>
    public class ConnectData
    {
        /// <summary>
        /// True only when UpdateInput reached its end with input still unconsumed; any early exit
        /// leaves it false from Clear.
        /// </summary>
        public bool m_InputEnable;
        /// <summary>
        /// Event raised during this pass, such as BACK_SCENE or a FINISH_*_PROCESS value; NULL when
        /// nothing happened.
        /// </summary>
        public eCondition m_Condition;
        /// <summary>
        /// Set when a fighting-spirit massage or rehabilitation was accepted without enough
        /// ActionPoint; reset at the next such choice.
        /// </summary>
        public bool m_Failed;
        /// <summary>
        /// Raised when UpdateInputWindowRecharge opens the recharge window, and lowered on the pass
        /// after the window returns to idle.
        /// </summary>
        public bool m_OpenWindowRecharge;
        /// <summary>
        /// True while the massage dialog is active; the last flag covers the whole rename flow.
        /// </summary>
        public bool m_SelectMassage;
        public bool m_SelectRehabilitation;
        public bool m_SelectRecharge;
        public bool m_SelectRechargeEvent;
        public bool m_Rename;

        /// <summary>
        /// Clear resets only the fields that describe a single pass, so the constructor also resets
        /// the flags that persist between passes.
        /// </summary>
        public ConnectData()
        {
            Clear();
            m_Failed = false;
            m_OpenWindowRecharge = false;
            m_SelectMassage = false;
            m_SelectRehabilitation = false;
            m_SelectRecharge = false;
            m_SelectRechargeEvent = false;
            m_Rename = false;
        }

        /// <summary>
        /// Called by UpdateInput every pass; it deliberately leaves the m_Select*, m_Rename,
        /// m_Failed and m_OpenWindowRecharge flags untouched.
        /// </summary>
        public void Clear()
        {
            m_InputEnable = false;
            m_Condition = eCondition.NULL;
        }

        /// <summary>
        /// UpdateInput calls this only when every handler passed control on.
        /// </summary>
        public void Set(bool input)
        {
            m_InputEnable = input;
        }
    }

    //----------------------------------------------------------------------
    // 初期化周り
    //----------------------------------------------------------------------
    public const string PARENT_NAME = "PARENT_MAIN_MENU_UI";	// 親オブジェクト名
    public const string OBJECT_NAME = "MAIN_MENU_UI";	        // このオブジェクト名

    /// <summary>
    /// Layout rows for m_SpriteInit; Init requests eLayout.MAX entries from it.
    /// </summary>
    [SerializeField] private TextAsset m_GuiSpriteLayout;
    /// <summary>
    /// Button layout, sliced into consecutive runs per button in Init.
    /// </summary>
    [SerializeField] private TextAsset m_BtnSpriteLayout;
    /// <summary>
    /// One background layout per eBGType, indexed by the background type in InitBG.
    /// </summary>
    [SerializeField] private TextAsset[] m_GuiSpriteBGLayout = new TextAsset[(int)eBGType.MAX];
    /// <summary>
    /// One digit-sprite layout per eNumber entry, in enum order.
    /// </summary>
    [SerializeField] private TextAsset[] m_NumberSpriteLayout = new TextAsset[(int)eNumber.MAX];
    /// <summary>
    /// Sprite set shared by the mark gauges; Init requests two entries from it.
    /// </summary>
    [SerializeField] private TextAsset m_MarkSpriteLayout;
    /// <summary>
    /// One layout per meter, in eGaugeMeter order.
    /// </summary>
    [SerializeField] private TextAsset[] m_MeterSpriteLayout = new TextAsset[(int)eGaugeMeter.MAX];
    /// <summary>
    /// One layout per icon, in eIcon order.
    /// </summary>
    [SerializeField] private TextAsset[] m_IconSpriteLayout = new TextAsset[(int)eIcon.MAX];
    /// <summary>
    /// The three window prefabs are instantiated once in Init; Reinit only closes and relayers the
    /// instances.
    /// </summary>
    [SerializeField] private GameObject m_WindowRechargePrefab;
    [SerializeField] private GameObject m_WindowPlayerConditionPrefab;
    [SerializeField] private GameObject m_WindowCommonPrefab;

    /// <summary>
    /// 本体の生成
    /// </summary>
    private void Awake()
    {
        // Clearing the flag here keeps UpdateInput inert until Init has finished building
        // everything.
        m_InitFlag = false;
    }

    //----------------------------------------------------------------------
    // Update
    //----------------------------------------------------------------------
    private void Update()
    {
        // main menu
        UpdateCommunicationMainMenu();

        // 笑顔にする
        UpdateCommunicationRehabilitation();

        // メッセージを見る
        // お疲れ回復
        UpdateCommunicationUseConsumeItem();

        // Event Recharge
        UpdateCommunicationRechargeEvent();

        // 名前変更
        UpdateCommunicationRename();
    }

    /// <summary>
    /// Unity calls this with false when the app resumes.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        // On resume an immediate main-menu refresh is queued, but only when periodic refresh is
        // enabled and no refresh is already queued or in flight.
        if (!pauseStatus) {
            // 回復の通信要求
            if (m_EnableRecoverFlag) {
                if (m_RecoverTask == eCommunicationTask.WAIT) {
                    m_RecoverTask = eCommunicationTask.REQUEST;
                }
            }
        }
    }

    /// <summary>
    /// Full construction. It resets every state field, reads user data, creates all widgets and the
    /// three windows, and sets m_InitFlag last. Each call builds a new set of objects; Reinit is
    /// the path that reuses them.
    /// </summary>
    public void Init(eBGType bgType = eBGType.NORMAL,
                     GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.BACK, GameSpriteMan.eLayer layerBG = GameSpriteMan.eLayer.BACK,
                     eBackType backType = eBackType.BACK)
    {
        // 初期化
        m_Keyboard = null;
        // Rename input state starts empty, with no system keyboard open.
        m_InputKeyboard = false;
        m_ChangeName = string.Empty;
        m_InitFlag = false;
        m_InitLayer = layer;
        m_InitLayerBG = layerBG;

        m_InputEnable = false;

        m_DisableInput = false;

        // The recharge dialogs compare this scene name with "Purchase" to show a close-only
        // shortage notice instead of Yes and No.
        m_SceneName = Application.loadedLevelName;

        m_Mode = eMode.DEFAULT;
        // Defaults only. m_BGType and m_BackType receive the arguments further down, after all
        // other fields are reset.
        m_BGType = eBGType.NORMAL;
        m_BackType = eBackType.NON;

        // 行動力
        m_RequestRechargeFlag = false;

        // 背景
        m_SpriteBGMax = 0;

        // サーバー
        m_BuyRechargeAP = 1;
        // Fallback prices and costs, replaced when a main-menu response carries BuyAp or the
        // training and buy keys.
        m_BuyMaxAP = 5;
        m_BuyEventAP = 3;

        m_PlayTrainingAP = 1;
        m_PlayTrainingNJG = 3;
        m_BuyStarNJG = 3;
        m_BuyStarNum = 3;
        m_BuySlotLevelChance = 1;
        m_BuySlotLevelSuperChance = 2;

        // NULL means the header follows UserData.GameMatchMode. Init resets it here; Reinit keeps
        // whatever ChangeDispMatch or SetDispMatch set.
        m_DispMatch = UserData.eMatch.NULL;

        // Server time and series-event values stay at their defaults until the first main-menu
        // response.
        m_ServerTimeUnix = 0;
        m_ServerTime = new System.DateTime();

        m_SeriesEventID = 0;
        m_SeriesEventCategory = 0;
        m_SeriesEventTag = false;
        m_SeriesEventGroupID = 0;
        m_SeriesEventLoseCount = 0;
        m_SeriesEventLoseMax = 0;

        m_IsNewCard = false;
        m_IsCompleteCard = false;

        // Display switches start off; the owner turns them on through their setters.
        m_EnableRaidEventActionPoint = false;

        m_EnableDailyChampionNamePlate = false;

        m_DisableInputBack = false;
        m_DisableInputBuyCoin = false;
        m_DisableInputIconCondition = false;
        m_DisableInputPlateName = false;

        // Created once here; each main-menu response later calls Clear and refills it.
        m_DailyChampionShipData = new DailyChampionShipData();

        // Filled from SetItemCampaign in each main-menu response.
        m_WrestlerSetShopList = new List<WrestlerSetShopData>();
        m_WrestlerSetShopListNum = 0;

        // Periodic refresh starts disabled with the timer at 0. The first WAIT pass therefore
        // finds the timer expired and reschedules it through SetCommunicationMainMenuTime instead
        // of requesting.
        m_EnableRecoverFlag = false;
        m_RecoverTimer = 0.0f;
        m_RecoverTask = eCommunicationTask.WAIT;
        m_MainMenuUpdateType = eMainMenuUpdateType.OTHER;
        m_FinishMainMenuUpdate = false;

        m_RequestChangeDispFlag = false;
        m_RecoverRestTime = 0.0f;
        m_EventRecoverRestTime = 0.0f;
        m_EventBurstRestTime = 0.0f;
        m_RecoverChangeTimer = 0.0f;

        // Every dialog and server task starts idle.
        m_MessageProcess = eMessageProcess.WAIT;
        m_MessageText = string.Empty;

        m_RehabilitationTask = eCommunicationTask.WAIT;

        m_UseConsumeItemTask = eCommunicationTask.WAIT;
        m_UseConsumeItem = 0;
        m_UseConsumeItemSpirit = false;
        m_UseConsumeItemEvent = false;

        m_MassageProcess = eMassageProcess.WAIT;
        m_RehabilitationProcess = eRehabilitationProcess.WAIT;
        m_RechargeProcess = eRechargeProcess.WAIT;

        // NULL selections are overwritten with the first option when a Request* method starts a
        // flow.
        m_Massage = eMassage.NULL;
        m_Rehabilitation = eRehabilitation.NULL;
        m_Recharge = eRecharge.NULL;
        m_RechargeEvent = eRechargeEvent.NULL;

        // m_SelectYesFlag and m_Action carry the latest answer back to the owner.
        m_SelectYesFlag = false;
        m_Action = eAction.NULL;

        m_RehabilitationFinish = false;
        m_UseConsumeItemFinish = false;

        m_RechargeEventTask = eCommunicationTask.WAIT;
        m_RechargeEventProcess = eRechargeProcess.WAIT;
        m_RechargeEventFinish = false;

        m_RenameTask = eCommunicationTask.WAIT;
        m_RenameProcess = eRenameProcess.WAIT;

        m_RenameYesFlag = false;

        // 表示データ類
        m_Name = string.Empty;
        m_NamePlateTitle = string.Empty;
        m_Money = 0;
        m_Gold = 0;
        m_Level = 0;
        m_Spirit = 0;
        m_MaxSpirit = 0;
        m_Stamina = 0;
        m_Condition = 0;
        m_Type = 0;
        m_Second = 0;
        m_Minute = 0;

        m_LevelUpProg = 0.0f;

        m_DailyChampionMinute = 0;
        m_DailyChampionHour = 0;

        m_BGMarkType = eBGMarkType.NOTHING;

        m_EventSpirit = 0;
        m_EventMaxSpirit = 0;
        m_EventSecond = 0;
        m_EventMinute = 0;
        m_EventBurstPoint = 0;
        m_EventMaxBurstPoint = 0;
        m_EventBurstSecond = 0;
        m_EventBurstMinute = 0;

        // 外部接続用
        m_Connect = new ConnectData();

        // 背景の種類
        m_BGType = bgType;

        // バック種別
        m_BackType = backType;

        // データ取得
        GetUserData();

        // GUIの作成
        m_Gui = new GameObject("GUI");
        // m_Gui parents sprites, texts, numbers, gauges and icons, and m_Btn parents the buttons,
        // so both move and deactivate with this object.
        m_Gui.transform.parent = transform;

        // Button
        m_Btn = new GameObject("BTN");
        // The button container stays separate from m_Gui.
        m_Btn.transform.parent = transform;

        // スプライトのデータの作成
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteLayout, (int)eLayout.MAX);

        // スプライトの作成
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        // Creates one sprite per eSprite entry from the layout row of the same index; this relies
        // on eSprite and the start of eLayout sharing values.
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            int L = i;
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[L], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_Sprite[i].SetLayer(m_InitLayer);
        }

        // Loops over a single index (BG_MARK..BG_MARK) appear throughout the class. Here they put
        // the mark on the background layer instead of the UI layer.
        for (int i = (int)eSprite.BG_MARK; i <= (int)eSprite.BG_MARK; i++)
        {
            m_Sprite[i].SetLayer(m_InitLayerBG);
        }

        // The champion name plate stays hidden until SetDailyChampionNamePlate(true).
        for (int i = (int)eSprite.PLATE_DAILY_CHAMPION_NAME; i <= (int)eSprite.PLATE_DAILY_CHAMPION_NAME; i++)
        {
            m_Sprite[i].SetVisible(false);
        }

        // The rename panel pieces stay hidden until the player confirms they want to rename.
        for (int i = (int)eSprite.WINDOW_RENAME_01; i <= (int)eSprite.ENTRY_FIELD_RENAME; i++)
        {
            m_Sprite[i].SetVisible(false);
        }

        // 背景の初期化
        InitBG(m_BGType, false);

        // ボタンのデータの作成
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);

        // ボタンのハンドルの作成
        int[] buttonSpriteNum = { 1, 2, 1, 1, 1, 1, 1 };
        // Button i takes buttonSpriteNum[i] + 1 consecutive layout entries starting at num. With
        // the table {1,2,1,1,1,1,1}, the start offsets are 0, 2, 5, 7, 9, 11 and 13, and 15
        // entries are consumed in total.
        int num = 0;
        m_Button = new GameButton[(int)eButton.MAX];
        // Adding a button means adding an eButton entry, extending buttonSpriteNum and extending
        // the button layout asset at the matching position.
        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, (buttonSpriteNum[i] + 1), num, m_Btn.transform);
            m_Button[i].SetLayer(m_InitLayer);
            num += buttonSpriteNum[i] + 1;
        }

        // 個別の設定
        for (int i = (int)eButton.WINDOW_NO; i <= (int)eButton.WINDOW_CLOSE; i++)
        {
            m_Button[i].SetVisible(false);
        }

        // The rename panel's own Close and OK buttons appear only with the panel.
        for (int i = (int)eButton.RENAME_CLOSE; i <= (int)eButton.RENAME_OK; i++)
        {
            m_Button[i].SetVisible(false);
        }

        // For NON the back button is hidden. Otherwise both of its textures are swapped for the
        // type's pair, and TAG also starts disabled and grayed.
        if (backType == eBackType.NON)
        {
            m_Button[(int)eButton.BACK].SetVisible(false);
        }
        else
        {
            m_Button[(int)eButton.BACK].SetVisible(true);
            switch (backType)
            {
                case eBackType.TAG:
                    m_Button[(int)eButton.BACK].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_TAG_BUTTON_OFF]);
                    m_Button[(int)eButton.BACK].GetActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_TAG_BUTTON_ON]);
                    m_Button[(int)eButton.BACK].SetDisable(true, false);
                    m_Button[(int)eButton.BACK].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
                    break;

                case eBackType.SINGLE:
                    m_Button[(int)eButton.BACK].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_SINGLE_BUTTON_OFF]);
                    m_Button[(int)eButton.BACK].GetActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_SINGLE_BUTTON_ON]);
                    break;

                default:
                    m_Button[(int)eButton.BACK].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_BACK_BUTTON_OFF]);
                    m_Button[(int)eButton.BACK].GetActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_BACK_BUTTON_ON]);
                    break;
            }
            // While UserData.TutorialBattle is false, the back button is disabled and grayed
            // whatever its type.
            if (!MonoSingleton<UserData>.instance.TutorialBattle)
            {
                m_Button[(int)eButton.BACK].SetDisable(true, false);
                m_Button[(int)eButton.BACK].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
            }
        }
        // COIN_PLUS starts disabled and grayed.
        m_Button[(int)eButton.COIN_PLUS].SetDisable(true, false);
        m_Button[(int)eButton.COIN_PLUS].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);

        // 文字のInit
        m_Text = new GameFont[(int)eText.MAX];
        // x and y become the font's position. z is applied separately below through
        // SetGameObjectPosZ, because GameFontMan.Create takes only x and y.
        Vector3[] text_pos = new Vector3[(int)eText.MAX] { new Vector3(130.0f, 35.0f, 18.0f), new Vector3(30f, 15f, 18f), new Vector3(480f, 280f, 10f), new Vector3(280f, 260f, 5.5f), new Vector3(480f, 280f, 5f), new Vector3(360f, 522f, 20.5f) };
        float[] text_size = new float[(int)eText.MAX] { 0.73f, 0.30f, 0.6f, 0.9f, 0.6f, 0.88f};
        TextAnchor[] text_anchor = new TextAnchor[(int)eText.MAX] { TextAnchor.LowerCenter, TextAnchor.MiddleLeft, TextAnchor.MiddleCenter, TextAnchor.MiddleLeft, TextAnchor.MiddleCenter, TextAnchor.MiddleCenter };

        // Every text starts visible and empty on the UI layer under m_Gui, with unit scale so the
        // parent's scale does not change its size.
        for (int i = 0; i < (int)eText.MAX; i++)
        {
            Vector2 pos = text_pos[i];
            m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, pos.x, pos.y, string.Empty);
            m_Text[i].SetSize(text_size[i]);
            m_Text[i].SetVisible(true);
            m_Text[i].gameObject.layer = (int)m_InitLayer;
            m_Text[i].SetAnchor(text_anchor[i]);
            m_Text[i].transform.parent = m_Gui.transform;
            m_Text[i].transform.localScale = Vector3.one;

            MenuCommon.SetGameObjectPosZ(m_Text[i].transform, text_pos[i].z);
        }


        // 数字のオブジェクトの作成
        NumberBase.InitParam[] numberParam = new NumberBase.InitParam[(int)eNumber.MAX]
        {
            new NumberBase.InitParam(m_Money, 9, NumberBase.ePivot.RIGHT, true, false, false, 17.0f, 25.0f),
            new NumberBase.InitParam(m_Gold, 9, NumberBase.ePivot.RIGHT, true, false, false, 17.0f, 25.0f),
            new NumberBase.InitParam(m_Level, 3, NumberBase.ePivot.RIGHT, true, false, false, 10.0f, 22.0f),
            new NumberBase.InitParam(m_Second, 2, NumberBase.ePivot.RIGHT, false, true, false, 10.0f, 14.0f),
            new NumberBase.InitParam(m_Minute, 2, NumberBase.ePivot.RIGHT, false, false, false, 10.0f, 14.0f),
            new NumberBase.InitParam(m_Stamina, 5, NumberBase.ePivot.LEFT, false, false, false, 10.0f, 14.0f),

            new NumberBase.InitParam(m_DailyChampionMinute, 2, NumberBase.ePivot.RIGHT, false, false, false, 14.0f, 14.0f),
            new NumberBase.InitParam(m_DailyChampionHour, 2, NumberBase.ePivot.RIGHT, false, false, false, 14.0f, 14.0f)
        };

        // Each number is placed at eLayout row NUMBER_MONEY + i and drawn with digits from its own
        // layout asset. For example, eNumber.LEVEL (2) reads eLayout.NUMBER_LEVEL.
        m_Number = new NumberBase[(int)eNumber.MAX];
        for (int i = 0; i < (int)eNumber.MAX; i++)
        {
            GameSpriteMan.SpriteInit[] num_sprite_init_array = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i], -1);
            // START is 0, so the sum equals the plain eLayout value.
            int L = (int)eLayout.START + (int)eLayout.NUMBER_MONEY + i;
            m_Number[i] = NumberBase.Initialize(m_SpriteInit[L], m_Gui.transform, num_sprite_init_array, numberParam[i]);
            m_Number[i].SetLayer((int)m_InitLayer);
        }


        // マークのオブジェクトの作成
        GameSpriteMan.SpriteInit[] gauge_mark_sprite_init_array = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(
                                                                       m_MarkSpriteLayout, 2);
        // The spirit gauge starts from the m_Spirit and m_MaxSpirit values read by GetUserData
        // earlier in Init; ChangeDispProc updates both later.
        GaugeMarkBase.InitParam[] gauge_mark_param = new GaugeMarkBase.InitParam[(int)eGaugeMark.MAX]
        {
            new GaugeMarkBase.InitParam(m_Spirit, 10, GaugeMarkBase.ePivot.LEFT, 11.5f, 12.0f, false, m_MaxSpirit)
        };

        m_GaugeMark = new GaugeMarkBase[(int)eGaugeMark.MAX];
        for (int i = 0; i < (int)eGaugeMark.MAX; i++)
        {
            // Placement row for mark i is MARK_FIGHTING_SPIRIT + i.
            int L = (int)eLayout.START + (int)eLayout.MARK_FIGHTING_SPIRIT + i;
            m_GaugeMark[i] = GaugeMarkBase.Initialize(m_SpriteInit[L], m_Gui.transform, gauge_mark_sprite_init_array, gauge_mark_param[i]);
            m_GaugeMark[i].SetLayer((int)m_InitLayer);
        }


        // メーターのオブジェクトの作成
        GaugeMeterBase.InitParam[] gauge_meter_init = new GaugeMeterBase.InitParam[(int)eGaugeMeter.MAX]
        {
            new GaugeMeterBase.InitParam(m_Stamina, 4000f, GaugeMeterBase.ePivot.LEFT, false, 4000f),
            new GaugeMeterBase.InitParam(0f, 100f, GaugeMeterBase.ePivot.LEFT, false, 100f)
        };

        // The stamina meter runs to 4000. The wrestler-point meter runs to 100 because it shows
        // the 0 to 100 percentage in m_LevelUpProg.
        m_GaugeMeter = new GaugeMeterBase[(int)eGaugeMeter.MAX];
        for (int i = 0; i < (int)eGaugeMeter.MAX; i++)
        {
            int L = (int)eLayout.START + (int)eLayout.GAUGE_STAMINA + i;
            // Each meter has its own layout asset, and four entries are requested from it.
            GameSpriteMan.SpriteInit[] gauge_meter_sprite_init_array =
                MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_MeterSpriteLayout[i], 4);
            m_GaugeMeter[i] = GaugeMeterBase.Initialize(m_SpriteInit[L], m_Gui.transform, gauge_meter_sprite_init_array, gauge_meter_init[i]);
            m_GaugeMeter[i].SetLayer((int)m_InitLayer);
        }


        // アイコンのオブジェクトの作成
        m_Icon = new IconBase[(int)eIcon.MAX];
        // The two icons are built separately, each from its own layout asset and its own eLayout
        // placement row.
        int icon_kind = (int)eIcon.CONDITION;
        GameSpriteMan.SpriteInit[] icon_sprite_init_array_0 = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout[icon_kind], -1);

        int icon_layout_kind = (int)eLayout.START + (int)eLayout.ICON_CONDITION;
        m_Icon[icon_kind] = IconBase.Initialize(m_SpriteInit[icon_layout_kind], m_Gui.transform, icon_sprite_init_array_0, m_Type);
        m_Icon[icon_kind].SetLayer((int)m_InitLayer);

        icon_kind = (int)eIcon.TYPE;
        GameSpriteMan.SpriteInit[] icon_sprite_init_array_1 = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout[icon_kind], -1);

        icon_layout_kind = (int)eLayout.START + (int)eLayout.ICON_TYPE;
        m_Icon[icon_kind] = IconBase.Initialize(m_SpriteInit[icon_layout_kind], m_Gui.transform, icon_sprite_init_array_1, m_Type);
        m_Icon[icon_kind].SetLayer((int)m_InitLayer);

        // RechargeWindowのWindow作成
        GameObject m_WindowRechargeObject = Instantiate(m_WindowRechargePrefab);
        // Each window prefab is instantiated once and parented under this object so it shares the
        // header's lifetime and activation.
        m_WindowRecharge = m_WindowRechargeObject.GetComponent <WindowRecharge>();
        m_WindowRecharge.Init(false);
        m_WindowRecharge.transform.parent = transform;

        // PlayerConditionWindowのWindow作成
        GameObject m_WindowPlayerConditionObject = Instantiate(m_WindowPlayerConditionPrefab);
        // The condition window is initialized on the UI layer.
        m_WindowPlayerCondition = m_WindowPlayerConditionObject.GetComponent<WindowPlayerCondition>();
        m_WindowPlayerCondition.Init(m_InitLayer, false);
        m_WindowPlayerCondition.transform.parent = transform;

        // Commonウィンドウ
        AnimationClip open_clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
        // Open and close animation clips for the shared dialog window.
        AnimationClip close_clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");

        GameObject m_WindowCommonObject = Instantiate (m_WindowCommonPrefab);
        m_WindowCommon = m_WindowCommonObject.GetComponent<WindowCommon>();
        m_WindowCommon.transform.parent = transform;

        // The shared dialog is used by the notice, massage, rehabilitation, recharge,
        // event-recharge and rename flows, one at a time.
        m_WindowCommon.Init(m_InitLayer, false, open_clip, close_clip, 5.0f);

        // ボタン・テキスト(View)を子に設定
        Transform commonParentTransform = m_WindowCommon.GetRootTransform();
        // The dialog buttons and the question text become children of the dialog's root, so they
        // show and move with it; the flows later zero their XY inside it.
        m_Button[(int)eButton.WINDOW_NO].transform.parent = commonParentTransform;
        m_Button[(int)eButton.WINDOW_YES].transform.parent = commonParentTransform;
        m_Button[(int)eButton.WINDOW_CLOSE].transform.parent = commonParentTransform;
        m_Text[(int)eText.REHABILITATION_QUESTION].transform.parent = commonParentTransform;

        // The rename pieces are parented to WINDOW_RENAME_02. Its animation 0 opens the panel and
        // animation 3 closes it, and the other pieces follow its transform.
        Transform m_RenameTransform = m_Sprite[(int)eSprite.WINDOW_RENAME_02].transform;
        m_Sprite[(int)eSprite.WINDOW_RENAME_01].transform.parent = m_RenameTransform;
        m_Sprite[(int)eSprite.WINDOW_RENAME_03].transform.parent = m_RenameTransform;
        m_Sprite[(int)eSprite.ENTRY_FIELD_RENAME].transform.parent = m_RenameTransform;
        m_Button[(int)eButton.RENAME_CLOSE].transform.parent = m_RenameTransform;
        m_Button[(int)eButton.RENAME_OK].transform.parent = m_RenameTransform;
        m_Text[(int)eText.CHANGE_NAME].transform.parent = m_RenameTransform;
        m_Text[(int)eText.RENAME_EXPLAIN].transform.parent = m_RenameTransform;

        // Set last, so UpdateInput does nothing until every widget exists.
        m_InitFlag = true;
    }

    /// <summary>
    /// Reuses the widgets Init created, so Init must have run first. It resets the same state
    /// fields as Init, except prices, the shop list, display values, the mark type and m_DispMatch.
    /// It then re-reads user data, moves everything to the new layers, rebuilds the background only
    /// if its type changed, and closes any open windows.
    /// </summary>
    public void Reinit(eBGType bgType = eBGType.NORMAL,
                       GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.BACK, GameSpriteMan.eLayer layerBG = GameSpriteMan.eLayer.BACK,
                       eBackType backType = eBackType.BACK)
    {
        // 初期化
        m_Keyboard = null;
        m_InputKeyboard = false;
        m_ChangeName = string.Empty;
        m_InitLayer = layer;
        m_InitLayerBG = layerBG;

        m_InputEnable = false;

        m_DisableInput = false;

        m_SceneName = Application.loadedLevelName;

        m_Mode = eMode.DEFAULT;
        // Unlike Init, the back type is taken from the argument directly.
        m_BackType = backType;

        // 行動力
        m_RequestRechargeFlag = false;

        // サーバー
        m_ServerTimeUnix = 0;
        m_ServerTime = new System.DateTime();

        m_SeriesEventID = 0;
        m_SeriesEventCategory = 0;
        m_SeriesEventTag = false;
        m_SeriesEventGroupID = 0;
        m_SeriesEventLoseCount = 0;
        m_SeriesEventLoseMax = 0;

        m_IsNewCard = false;
        m_IsCompleteCard = false;

        m_EnableRaidEventActionPoint = false;

        m_EnableDailyChampionNamePlate = false;

        m_DisableInputBack = false;
        m_DisableInputBuyCoin = false;
        m_DisableInputIconCondition = false;
        m_DisableInputPlateName = false;

        m_EnableRecoverFlag = false;
        m_RecoverTimer = 0.0f;
        m_RecoverTask = eCommunicationTask.WAIT;
        m_MainMenuUpdateType = eMainMenuUpdateType.OTHER;
        m_FinishMainMenuUpdate = false;

        m_RequestChangeDispFlag = false;
        m_RecoverRestTime = 0.0f;
        m_EventRecoverRestTime = 0.0f;
        m_EventBurstRestTime = 0.0f;
        m_RecoverChangeTimer = 0.0f;

        m_MessageProcess = eMessageProcess.WAIT;
        m_MessageText = string.Empty;

        m_RehabilitationTask = eCommunicationTask.WAIT;

        m_UseConsumeItemTask = eCommunicationTask.WAIT;
        m_UseConsumeItem = 0;
        m_UseConsumeItemSpirit = false;
        m_UseConsumeItemEvent = false;

        m_MassageProcess = eMassageProcess.WAIT;
        m_RehabilitationProcess = eRehabilitationProcess.WAIT;
        m_RechargeProcess = eRechargeProcess.WAIT;

        m_Massage = eMassage.NULL;
        m_Rehabilitation = eRehabilitation.NULL;
        m_Recharge = eRecharge.NULL;
        m_RechargeEvent = eRechargeEvent.NULL;

        m_SelectYesFlag = false;
        m_Action = eAction.NULL;

        m_RehabilitationFinish = false;
        m_UseConsumeItemFinish = false;

        m_RechargeEventTask = eCommunicationTask.WAIT;
        m_RechargeEventProcess = eRechargeProcess.WAIT;
        m_RechargeEventFinish = false;

        m_RenameTask = eCommunicationTask.WAIT;
        m_RenameProcess = eRenameProcess.WAIT;
        m_RenameYesFlag = false;

        // 外部接続用
        m_Connect.Clear();
        // Only the per-pass fields are reset here; the flags that persist between passes keep
        // their values.
        m_Connect.Set(false);

        // データ取得
        GetUserData();

        // スプライトの作成
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            // Layer changes let the same widgets render under another camera layer on the next
            // screen.
            m_Sprite[i].SetLayer(m_InitLayer);
        }

        // The champion plate and the rename panel are hidden again, as in Init.
        for (int i = (int)eSprite.PLATE_DAILY_CHAMPION_NAME; i <= (int)eSprite.PLATE_DAILY_CHAMPION_NAME; i++)
        {
            m_Sprite[i].SetVisible(false);
        }

        for (int i = (int)eSprite.WINDOW_RENAME_01; i <= (int)eSprite.ENTRY_FIELD_RENAME; i++)
        {
            m_Sprite[i].SetVisible(false);
        }

        // 背景の初期化
        InitBG(bgType, true);

        // ボタンのレイヤー
        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_Button[i].SetLayer(m_InitLayer);
        }

        // 個別の設定
        for (int i = (int)eButton.WINDOW_NO; i <= (int)eButton.WINDOW_CLOSE; i++)
        {
            m_Button[i].SetVisible(false);
        }

        for (int i = (int)eButton.RENAME_CLOSE; i <= (int)eButton.RENAME_OK; i++)
        {
            m_Button[i].SetVisible(false);
        }

        // The back button is rebuilt from the new backType, as in Init.
        if (backType == eBackType.NON)
        {
            m_Button[(int)eButton.BACK].SetVisible(false);
        }
        else
        {
            m_Button[(int)eButton.BACK].SetVisible(true);
            switch (backType)
            {
                case eBackType.TAG:
                    m_Button[(int)eButton.BACK].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_TAG_BUTTON_OFF]);
                    m_Button[(int)eButton.BACK].GetActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_TAG_BUTTON_ON]);
                    break;

                case eBackType.SINGLE:
                    m_Button[(int)eButton.BACK].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_SINGLE_BUTTON_OFF]);
                    m_Button[(int)eButton.BACK].GetActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_SINGLE_BUTTON_ON]);
                    break;

                default:
                    m_Button[(int)eButton.BACK].GetInActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_BACK_BUTTON_OFF]);
                    m_Button[(int)eButton.BACK].GetActiveSprite().ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_BACK_BUTTON_ON]);
                    break;
            }
            if (!MonoSingleton<UserData>.instance.Tutorial || !MonoSingleton<UserData>.instance.TutorialBattle)
            {
                m_Button[(int)eButton.BACK].SetDisable(true, false);
                m_Button[(int)eButton.BACK].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
            }
        }
        // COIN_PLUS is disabled and grayed again before SetDisableButton reapplies the button
        // states.
        m_Button[(int)eButton.COIN_PLUS].SetDisable(true, false);
        m_Button[(int)eButton.COIN_PLUS].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);

        // ボタンの初期化
        SetDisableButton(false);

        // テキストの初期化
        for (int i = 0; i < (int)eText.MAX; i++)
        {
            m_Text[i].gameObject.layer = (int)m_InitLayer;
        }

        // 数字の初期化
        for (int i = 0; i < (int)eNumber.MAX; i++)
        {
            m_Number[i].SetLayer((int)m_InitLayer);
        }


        // マークの初期化
        for (int i = 0; i < (int)eGaugeMark.MAX; i++)
        {
            m_GaugeMark[i].SetLayer((int)m_InitLayer);
        }


        // ゲージの初期化
        for (int i = 0; i < (int)eGaugeMeter.MAX; i++)
        {
            m_GaugeMeter[i].SetLayer((int)m_InitLayer);
        }


        // アイコンの初期化
        for (int i = 0; i < (int)eIcon.MAX; i++)
        {
            m_Icon[i].SetLayer((int)m_InitLayer);
        }

        // Windows left open by the previous screen are closed. The recharge window is closed
        // whenever it is not idle; the other two only when fully open.
        if (!m_WindowRecharge.IsWait())
        {
            m_WindowRecharge.Close();
        }

        if (m_WindowPlayerCondition.IsOpen())
        {
            m_WindowPlayerCondition.Close();
        }
        // The condition window moves to the new layer whether or not it was open.
        m_WindowPlayerCondition.SetLayer(m_InitLayer);

        if (m_WindowCommon.IsOpen())
        {
            m_WindowCommon.Close(true);
        }
        m_WindowCommon.SetLayer(m_InitLayer);

        // Set again for symmetry with Init; the widgets were never torn down.
        m_InitFlag = true;
    }

    /// <summary>
    /// Builds the background sprites for bgType under m_Gui. With difRelease false it builds
    /// unconditionally, which is Init's case. With difRelease true it keeps the current sprites
    /// when the type is unchanged and otherwise destroys them first. The destroy loop trusts
    /// m_SpriteBGMax to still describe the array being released.
    /// </summary>
    public void InitBG(eBGType bgType, bool difRelease = false)
    {
        if (difRelease)
        {
            if (m_BGType != bgType)
            {
                // スプライトの破棄
                for (int i = 0; i < m_SpriteBGMax; i++)
                {
                    // Unity destroys objects at the end of the frame, so unparenting first removes
                    // them from m_Gui's hierarchy at once.
                    m_SpriteBG[i].transform.parent = null;
                    Destroy(m_SpriteBG[i].gameObject);
                    m_SpriteBG[i] = null;
                }
                m_SpriteBG = null;
            }
            else
            {
                // Same type: only the mark's background layer is reapplied, and the existing
                // sprites and animations continue.
                if (m_BGType == eBGType.NORMAL)
                {
                    for (int i = (int)eSprite.BG_MARK; i <= (int)eSprite.BG_MARK; i++)
                    {
                        m_Sprite[i].SetLayer(m_InitLayerBG);
                    }
                }
                return;
            }
        }

        // Stored before building so the later branches, and later calls, see the new type.
        m_BGType = bgType;

        if (m_BGType == eBGType.NORMAL)
        {
            // The NORMAL background has 23 sprites. BG and BG_02 are stretched to the device's
            // full screen before the sprites are created.
            m_SpriteBGMax = (int)eSpriteBG.MAX;
            GameSpriteMan.SpriteInit[] sprite_init_array = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteBGLayout[(int)m_BGType], m_SpriteBGMax);

            // 引き伸ばしが必要なもの
            sprite_init_array[(int)eSpriteBG.BG] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(sprite_init_array[(int)eSpriteBG.BG]);
            sprite_init_array[(int)eSpriteBG.BG_02] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(sprite_init_array[(int)eSpriteBG.BG_02]);

            // スプライトの作成
            m_SpriteBG = new GameSprite2D[m_SpriteBGMax];
            for (int i = 0; i < m_SpriteBGMax; i++)
            {
                int L = i;
                m_SpriteBG[i] = MonoSingleton<GameSpriteMan>.instance.Create(sprite_init_array[L], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
                m_SpriteBG[i].SetLayer(m_InitLayerBG);
            }

            for (int i = (int)eSprite.BG_MARK; i <= (int)eSprite.BG_MARK; i++)
            {
                m_Sprite[i].SetLayer(m_InitLayerBG);
            }

            // BG and the range BG_MARK_02 to BG_I_LINE_03 use additive blending; BG_02 and
            // BG_MARK_01 keep the layout's material.
            for (int i = (int)eSpriteBG.BG; i <= (int)eSpriteBG.BG; i++)
            {
                m_SpriteBG[i].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
            }

            for (int i = (int)eSpriteBG.BG_MARK_02; i <= (int)eSpriteBG.BG_I_LINE_03; i++)
            {
                m_SpriteBG[i].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
            }

            // Each sprite starts its animation 0.
            for (int i = 0; i < (int)eSpriteBG.MAX; i++)
            {
                m_SpriteBG[i].AnimPlay(0);
            }
        }
        else if (m_BGType == eBGType.STADIUM)
        {
            // The stadium background stretches only BG; every light and spotlight becomes additive
            // and all sprites animate.
            m_SpriteBGMax = (int)eSpriteBG2.MAX;
            GameSpriteMan.SpriteInit[] sprite_init_array = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteBGLayout[(int)m_BGType], m_SpriteBGMax);

            // 引き伸ばしが必要なもの
            sprite_init_array[(int)eSpriteBG2.BG] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(sprite_init_array[(int)eSpriteBG2.BG]);

            // スプライトの作成
            m_SpriteBG = new GameSprite2D[m_SpriteBGMax];
            for (int i = 0; i < m_SpriteBGMax; i++)
            {
                int L = i;
                m_SpriteBG[i] = MonoSingleton<GameSpriteMan>.instance.Create(sprite_init_array[L], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
                m_SpriteBG[i].SetLayer(m_InitLayerBG);
            }

            for (int i = (int)eSpriteBG2.BG_LIGHT_01; i <= (int)eSpriteBG2.BG_SPOTLIGHT_06_2; i++)
            {
                m_SpriteBG[i].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
            }

            for (int i = 0; i < m_SpriteBGMax; i++)
            {
                m_SpriteBG[i].AnimPlay(0);
            }
        }
        else if (m_BGType == eBGType.TRAINING_RANGE)
        {
            // The training background is a single full-screen sprite with no material or animation
            // change.
            m_SpriteBGMax = (int)eSpriteBG3.MAX;
            GameSpriteMan.SpriteInit[] sprite_init_array = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteBGLayout[(int)m_BGType], m_SpriteBGMax);

            // 引き伸ばしが必要なもの
            sprite_init_array[(int)eSpriteBG3.BG] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(sprite_init_array[(int)eSpriteBG3.BG]);

            // スプライトの作成
            m_SpriteBG = new GameSprite2D[m_SpriteBGMax];
            for (int i = 0; i < m_SpriteBGMax; i++)
            {
                int L = i;
                m_SpriteBG[i] = MonoSingleton<GameSpriteMan>.instance.Create(sprite_init_array[L], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
                m_SpriteBG[i].SetLayer(m_InitLayerBG);
            }
        }
        else if (m_BGType == eBGType.DAILY_CHAMPION)
        {
            // The daily-champion background stretches BG; lights from BG_LIGHT_01 onward are
            // additive and all sprites animate.
            m_SpriteBGMax = (int)eSpriteBG4.MAX;
            GameSpriteMan.SpriteInit[] sprite_init_array = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteBGLayout[(int)m_BGType], m_SpriteBGMax);

            // 引き伸ばしが必要なもの
            sprite_init_array[(int)eSpriteBG4.BG] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(sprite_init_array[(int)eSpriteBG4.BG]);

            // スプライトの作成
            m_SpriteBG = new GameSprite2D[m_SpriteBGMax];
            for (int i = 0; i < m_SpriteBGMax; i++)
            {
                int L = i;
                m_SpriteBG[i] = MonoSingleton<GameSpriteMan>.instance.Create(sprite_init_array[L], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
                m_SpriteBG[i].SetLayer(m_InitLayerBG);
            }

            for (int i = (int)eSpriteBG4.BG_LIGHT_01; i <= (int)eSpriteBG4.BG_ILLUMINATION_LIGHT_03_06; i++)
            {
                m_SpriteBG[i].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
            }

            for (int i = 0; i < m_SpriteBGMax; i++)
            {
                m_SpriteBG[i].AnimPlay(0);
            }
        }
    }

    //----------------------------------------------------------------------------------------------------

    public void ChangeDisp(eMode mode = eMode.DEFAULT)
    {
        // データ取得
        GetUserData();

        // 変更
        ChangeDispProc(mode);
    }

    /// <summary>
    /// Shows a specific match's data instead of the current mode's. It loads the data with
    /// GetUserDataMatch, redraws, and stores match in m_DispMatch so later GetUserData calls and
    /// the rehabilitation and item requests use that match too.
    /// </summary>
    public void ChangeDispMatch(UserData.eMatch match, eMode mode = eMode.DEFAULT)
    {
        GetUserDataMatch(match);

        // 変更
        ChangeDispProc(mode);

        // The condition window is switched to the same match so its contents agree with the
        // header.
        m_WindowPlayerCondition.SetNewDispMatch(match);
        SetDispMatch(match);
    }

    /// <summary>
    /// Pushes the cached display fields into the widgets; callers refresh the cache first. Both
    /// meters are hidden here and shown again at the end of the next UpdateCommunicationMainMenu
    /// call.
    /// </summary>
    private void ChangeDispProc(eMode mode = eMode.DEFAULT)
    {
        // モードの取得
        m_Mode = mode;

        // 数字の変更
        m_Text[(int)eText.PLAYER_NAME].SetText(m_Name);
        // The title text is "TEAM NAME" for tag data and empty otherwise, as set by the
        // GetUserData methods.
        m_Text[(int)eText.PLAYER_NAME_TITLE].SetText(m_NamePlateTitle);
        m_Number[(int)eNumber.MONEY].ChangeDisp(m_Gold);
        m_Number[(int)eNumber.GOLD].ChangeDisp(m_Money);
        m_Number[(int)eNumber.LEVEL].ChangeDisp(m_Level);
        m_Number[(int)eNumber.STAMINA].ChangeDisp(m_Stamina);

        // マークの変更
        m_GaugeMark[(int)eGaugeMark.SPIRIT].ChangeDisp(m_Spirit, m_MaxSpirit);

        // ゲージの変更
        m_GaugeMeter[(int)eGaugeMeter.STAMINA].SetVisible(false);
        // The meters receive their new values while hidden.
        m_GaugeMeter[(int)eGaugeMeter.WRESTLER_POINT].SetVisible(false);
        m_GaugeMeter[(int)eGaugeMeter.STAMINA].ChangeDisp(m_Stamina, -1);
        m_GaugeMeter[(int)eGaugeMeter.WRESTLER_POINT].ChangeDisp(m_LevelUpProg, -1);

        // アイコンの変更
        m_Icon[(int)eIcon.CONDITION].ChangeDisp(m_Condition);
        m_Icon[(int)eIcon.TYPE].ChangeDisp(m_Type);

        // Mark texture for each eBGMarkType value, indexed by m_BGMarkType; SetBGMarkType keeps
        // that value inside the enum's range.
        string[] tex_names = {
            "ChampionMark_00.png",
            "ChampionMark_01.png",
            "ChampionMark_02.png",
            "ChampionMark_03.png",
            "ChampionMark_04.png",
            "ChampionMark_05.png",
            "ChampionMark_yarouze.png",
            "ChampionMark_DAILY.png",
            "ChampionMark_tag.png",
            "ChampionMark_00.png",
            "ChampionMark_00.png",
            "ChampionMark_00.png"
        };
        // The mark texture is replaced on every redraw, so a type set through SetBGMarkType
        // appears here.
        m_Sprite[(int)eSprite.BG_MARK].ChangeSpriteTexture("Ui/Textures/MainMenu/main_menu_bg_3", tex_names[(int)m_BGMarkType], false);
        
        // リカバリータイム
        ChangeDispRecoverTime();
        // Recovery time and champion plate are redrawn from the values already cached.
        ChangeDispRaidActionPoint();

        // デイリーチャンピオンネームプレート
        ChangeDispDailyChampionNamePlate();

        // The mode decides whether the background is drawn. INTERFACE hides all of it so only the
        // header widgets remain.
        switch (mode)
        {
            case eMode.DEFAULT:
                // DEFAULT enables every background renderer.
                for (int i = 0; i < m_SpriteBGMax; i++)
                {
                    bool disp = true;
                    m_SpriteBG[i].transform.GetComponent<Renderer>().enabled = disp;
                }

                for (int i = (int)eSprite.BG_MARK; i <= (int)eSprite.BG_MARK; i++)
                {
                    // The mark is shown only on the NORMAL background.
                    bool disp = m_BGType == eBGType.NORMAL ? true : false;
                    m_Sprite[i].transform.GetComponent<Renderer>().enabled = disp;
                }

                // wallpaperの変更
                ChangeDispMainBG(MonoSingleton<UserData>.instance.WallpaperNumber);
                break;

            case eMode.INTERFACE:
                // INTERFACE hides every background sprite and the mark, but leaves the header
                // widgets as they are.
                for (int i = 0; i < m_SpriteBGMax; i++)
                {
                    bool disp = false;
                    m_SpriteBG[i].transform.GetComponent<Renderer>().enabled = disp;
                }

                for (int i = (int)eSprite.BG_MARK; i <= (int)eSprite.BG_MARK; i++)
                {
                    bool disp = false;
                    m_Sprite[i].transform.GetComponent<Renderer>().enabled = disp;
                }
                break;
        }
    }

    /// <summary>
    /// Swaps every NORMAL background sprite to the wallpaper atlas for id. Other background types
    /// are ignored because their sprite counts differ from the 23 names below.
    /// </summary>
    public void ChangeDispMainBG(int id)
    {
        // 種類が通常のみしか入らない
        if (m_BGType != eBGType.NORMAL)
        {
            return;
        }

        // The folder is the id formatted with two digits; for example, id 3 gives
        // Ui/Textures/MainMenu/BG/main_menu_bg_03.
        string tex_disp_name = "Ui/Textures/MainMenu/BG/main_menu_bg_" + id.ToString("00");

        // One texture name per eSpriteBG entry, in the same order.
        string[] tex_names = {
            "MM_BG.png",
            "MM_BG.png",
            "MM_03.png",
            "MM_03.png",
            "MM_04.png",
            "MM_04.png",
            "MM_04.png",
            "MM_04.png",
            "MM_04.png",
            "MM_04.png",
            "MM_04.png",
            "MM_04.png",
            "MM_04.png",
            "MM_04.png",
            "MM_04.png",
            "MM_04.png",
            "MM_01.png",
            "MM_01.png",
            "MM_01.png",
            "MM_01.png",
            "MM_02.png",
            "MM_02.png",
            "MM_02.png"
        };

        // Sprite i takes tex_names[i], so m_SpriteBGMax here equals the 23 names.
        for (int i = 0; i < m_SpriteBGMax; i++)
        {
            m_SpriteBG[i].ChangeSpriteTexture(tex_disp_name, tex_names[i], true);
        }
    }

    //----------------------------------------------------------------------
    // 入力周り
    //----------------------------------------------------------------------
    public bool UpdateInput(bool enable = true)
    {
        // 初期化が終わってなかったらリターン
        if (!m_InitFlag)
        {
            // Before Init completes nothing is processed, and false reports that no input was
            // consumed.
            return false;
        }

        // 外部接続用
        m_Connect.Clear();

        // 入力OK?
        enable &= m_DisableInput ? false : true;

        // 入力を受け付けるかどうかの記録
        m_InputEnable = enable;

        // 通信
        // 行動力回復
        if (m_RecoverTask != eCommunicationTask.WAIT)
        {
            // While any server task is queued or in flight, the dialogs are frozen. True is
            // returned, and m_Connect.m_InputEnable stays false from Clear.
            return true;
        }
        // 笑顔にする
        if (m_RehabilitationTask != eCommunicationTask.WAIT)
        {
            return true;
        }
        // メッセージを見る
        // お疲れ回復
        if (m_UseConsumeItemTask != eCommunicationTask.WAIT)
        {
            return true;
        }
        // The event-recharge purchase counts as busy as well.
        if (m_RechargeEventTask != eCommunicationTask.WAIT)
        {
            return true;
        }
        // 名前変更
        if (m_RenameTask != eCommunicationTask.WAIT)
        {
            return true;
        }


        // 入力
        if (!UpdateInputWindowRecharge())
        {
            // Handlers run in a fixed priority order. Each returns true to pass control on, or
            // false when it owns this pass, in which case UpdateInput stops and returns true.
            return true;
        }

        // The notice runs before the selection flows, so a message requested by the event-recharge
        // flow shows on the next pass.
        if (!UpdateInputMessage())
        {
            return true;
        }
        if (!UpdateInputMassage())
        {
            return true;
        }
        if (!UpdateInputRehabilitation())
        {
            return true;
        }
        if (!UpdateInputRecharge())
        {
            return true;
        }
        if (!UpdateInputRechargeEvent())
        {
            return true;
        }

        // The condition window comes after the selection dialogs, so a dialog it starts is
        // serviced from the next pass.
        if (!UpdateInputWindowPlayerCondition())
        {
            return true;
        }
        if (!UpdateInputRename())
        {
            return true;
        }

        // Header taps such as back, condition icon and name panel are handled last, only when
        // nothing above owns the pass.
        if (!UpdateInputInside())
        {
            return true;
        }

        // 外部接続用
        m_Connect.Set(m_InputEnable);

        // Reached only when every handler passed. The result is true when enable offered input but
        // a handler consumed it; for example, enable true and a back-button press give
        // m_InputEnable false and a return of true.
        return (enable && !m_InputEnable);
    }

    //----------------------------------------------------------------------
    // 終了処理 
    //----------------------------------------------------------------------
    public void Finish()
    {
    }

    //----------------------------------------------------------------------
    // 他クラス利用用
    //----------------------------------------------------------------------
    // ボタンを押せるか押せないかの有効無効データの取得
    public ConnectData GetConnectData()
    {
        // Returns the live instance, which the next UpdateInput overwrites.
        return m_Connect;
    }

    // 親かボタンを押せるか押せないかの有効無効
    public void SetActiveObject(bool active)
    {
        // Deactivating the object also stops Update, so server tasks pause with it.
        gameObject.SetActive(active);
    }

    // マップ画面更新タイマーの有効化・無効化
    public void SetEnableCommunicationMainMenu(bool enable, bool force = false)
    {
        // enable turns periodic refresh on or off. force also queues an immediate refresh, but
        // only from WAIT, so a request already queued or in flight is left alone.
        m_EnableRecoverFlag = enable;
        if (force)
        {
            if (m_RecoverTask == eCommunicationTask.WAIT)
            {
                m_RecoverTask = eCommunicationTask.REQUEST;
            }
        }
    }

    public bool IsCommunicationMainMenu()
    {
        // True only while the periodic refresh request is in flight, not while it is merely
        // queued.
        return m_RecoverTask == eCommunicationTask.COMMUNICATION ? true : false;
    }

    public bool IsCommunicationWaitUseConsumeItem()
    {
        return m_UseConsumeItemTask == eCommunicationTask.WAIT ? true : false;
    }

    public bool IsCommunicationWaitRechargeEvent()
    {
        return m_RechargeEventTask == eCommunicationTask.WAIT ? true : false;
    }

    public bool IsCommunicationWaitRehabilitation()
    {
        return m_RehabilitationTask == eCommunicationTask.WAIT ? true : false;
    }

    public bool IsCommunication()
    {
        // Also true when m_RecoverTimer has run out, meaning a periodic refresh is due even though
        // it is not yet queued.
        if (m_RecoverTask != eCommunicationTask.WAIT)
        {
            return true;
        }
        // The timer runs out between one Update and the next WAIT pass, which queues or
        // reschedules it.
        if (m_RecoverTimer <= 0.0f)
        {
            return true;
        }

        if (m_RehabilitationTask != eCommunicationTask.WAIT)
        {
            return true;
        }

        if (m_UseConsumeItemTask != eCommunicationTask.WAIT)
        {
            return true;
        }

        if (m_RechargeEventTask != eCommunicationTask.WAIT)
        {
            return true;
        }

        if (m_RenameTask != eCommunicationTask.WAIT)
        {
            return true;
        }

        return false;
    }

    public void SetMainMenuUpdateType(eMainMenuUpdateType type)
    {
        // Sent as the parameter of the next periodic refresh request.
        m_MainMenuUpdateType = type;
    }

    public void SetDisableInput(bool disable)
    {
        // Takes effect at the next UpdateInput, where it forces enable to false.
        m_DisableInput = disable;
    }

    /// <summary>
    /// With the TAG back type, BACK stays disabled and gray whatever disableBack says. Other types
    /// follow disableBack, using gray or normal blend. COIN_PLUS finishes disabled and grayed on
    /// every call.
    /// </summary>
    public void SetDisableButton(bool disable, bool disableBack = false)
    {
        m_Button[(int)eButton.COIN_PLUS].SetDisable(disable, false);
        if (m_BackType == eBackType.TAG)
        {
            m_Button[(int)eButton.BACK].SetDisable(true, false);
            m_Button[(int)eButton.BACK].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
        }
        else
        {
            m_Button[(int)eButton.BACK].SetDisable(disableBack, false);
            GameSpriteMan.eMaterial mtrl = disableBack ? GameSpriteMan.eMaterial.GRAY_SCALE : GameSpriteMan.eMaterial.BLEND;
            m_Button[(int)eButton.BACK].GetInActiveSprite().SetMaterial(mtrl);
        }
        m_Button[(int)eButton.COIN_PLUS].SetDisable(true, false);
        m_Button[(int)eButton.COIN_PLUS].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
    }

    /// <summary>
    /// Each stored flag masks one tap target in UpdateInputInside: back for the BACK button,
    /// iconCondition for the condition icon, plateName for the name panel.
    /// </summary>
    public void SetDisableInputPoint(bool back = false, bool buyCoin = false, bool staminaPlus = false, bool iconCondition = false, bool plateName = false)
    {
        m_DisableInputBack = back;
        m_DisableInputBuyCoin = buyCoin;
        m_DisableInputIconCondition = iconCondition;
        m_DisableInputPlateName = plateName;
    }

    public bool IsClosePlayerCondition()
    {
        // True only when the condition window is fully closed, not while it is animating.
        return m_WindowPlayerCondition.IsClose() ? true : false;
    }

    public void SetSelectRecharge()
    {
        // Starts the recharge selection only if that flow is idle.
        RequestSelectRecharge();
    }

    public void SetSelectRechargeEvent()
    {
        RequestSelectRechargeEvent();
    }

    public bool IsSelectRecharge()
    {
        // True from the request until the flow returns to WAIT, including while the dialog closes.
        return m_RechargeProcess == eRechargeProcess.WAIT ? false : true;
    }

    public bool IsSelectRechargeEvent()
    {
        return m_RechargeEventProcess == eRechargeProcess.WAIT ? false : true;
    }

    public bool IsDispMessage()
    {
        // True from RequestDispMessage until the notice has fully closed.
        return m_MessageProcess == eMessageProcess.WAIT ? false : true;
    }

    public void SetRequestRecharge()
    {
        // Only latches the request while the recharge window is idle. UpdateInputWindowRecharge
        // opens the window on a later UpdateInput.
        if (m_WindowRecharge.IsWait())
        {
            m_RequestRechargeFlag = true;
        }
    }

    public bool IsRecharge()
    {
        // True while the recharge window is active or an open request is still pending.
        return (m_WindowRecharge.IsWait() && !m_RequestRechargeFlag) ? false : true;
    }

    public bool IsSelectYes()
    {
        // Answer of the last massage, rehabilitation or recharge dialog; the rename flow keeps its
        // own flag.
        return m_SelectYesFlag;
    }

    public eAction GetAction()
    {
        // Valid after a FINISH_*_PROCESS condition; a later flow overwrites it.
        return m_Action;
    }

    public bool IsRehabilitationFinish()
    {
        // True only for the frame in which the rehabilitation response completed, because
        // UpdateCommunicationRehabilitation clears it at the start of every Update.
        return m_RehabilitationFinish;
    }

    public bool IsUseConsumeItemFinish()
    {
        return m_UseConsumeItemFinish;
    }

    public bool IsRechargeEventFinish()
    {
        return m_RechargeEventFinish;
    }

    /// <summary>
    /// Queues a heal request when the player can afford it. An injury (hurt category 2 or more)
    /// needs HEAL_HURT_POINT ActionPoint; otherwise a condition of 1 or more needs
    /// HEAL_CONDITION_POINT. Returns whether the heal is affordable, not whether a new request was
    /// queued.
    /// </summary>
    public bool SetCommunicationRehabilitation()
    {
        // The forced display match wins; otherwise the current game mode decides which injury
        // value is checked.
        UserData.eMatch match = UserData.eMatch.NULL;
        if (m_DispMatch == UserData.eMatch.NULL)
        {
            match = MonoSingleton<UserData>.instance.GameMatchMode;
        }
        else
        {
            match = m_DispMatch;
        }
        // For example, TAG with TagHurtCategory 2 and ActionPoint 2 returns false without looking
        // at the condition. With TagHurtCategory 1, m_Condition 3 and ActionPoint 1 it queues the
        // request and returns true.
        if (match == UserData.eMatch.TAG)
        {
            if (MonoSingleton<UserData>.instance.TagHurtCategory >= 2)
            {
                if (MonoSingleton<UserData>.instance.ActionPoint >= HEAL_HURT_POINT)
                {
                    if (m_RehabilitationTask == eCommunicationTask.WAIT)
                    {
                        m_RehabilitationTask = eCommunicationTask.REQUEST;
                    }
                    // Returns true even when a request was already pending and nothing new was
                    // queued.
                    return true;
                }
            }
            else if ((m_Condition >= 1) && (MonoSingleton<UserData>.instance.ActionPoint >= HEAL_CONDITION_POINT))
            {
                if (m_RehabilitationTask == eCommunicationTask.WAIT)
                {
                    m_RehabilitationTask = eCommunicationTask.REQUEST;
                }
                return true;
            }
        }
        else
        {
            if (MonoSingleton<UserData>.instance.HurtCategory >= 2)
            {
                if (MonoSingleton<UserData>.instance.ActionPoint >= HEAL_HURT_POINT)
                {
                    if (m_RehabilitationTask == eCommunicationTask.WAIT)
                    {
                        m_RehabilitationTask = eCommunicationTask.REQUEST;
                    }
                    return true;
                }
            }
            else if ((m_Condition >= 1) && (MonoSingleton<UserData>.instance.ActionPoint >= HEAL_CONDITION_POINT))
            {
                if (m_RehabilitationTask == eCommunicationTask.WAIT)
                {
                    m_RehabilitationTask = eCommunicationTask.REQUEST;
                }
                return true;
            }
        }

        // Neither injured nor in bad condition, or not enough ActionPoint.
        return false;
    }

    public DateTime GetServerTime()
    {
        // Local time of the last main-menu response; a default DateTime until one arrives.
        return m_ServerTime;
    }

    public int GetSeriesEventID()
    {
        // The series-event values are reset and re-read on every main-menu response, so they
        // reflect the latest response only.
        return m_SeriesEventID;
    }

    public int GetSeriesEventCategory()
    {
        return m_SeriesEventCategory;
    }

    public bool IsSeriesEventTag()
    {
        return m_SeriesEventTag;
    }

    public int GetSeriesEventGroupID()
    {
        return m_SeriesEventGroupID;
    }

    public int GetSeriesEventLoseCount()
    {
        return m_SeriesEventLoseCount;
    }

    public int GetSeriesEventLoseMax()
    {
        return m_SeriesEventLoseMax;
    }

    public bool IsNewCard()
    {
        // Set from is_new_card on each response; the owner can clear it after showing it, until
        // the next response sets it again.
        return m_IsNewCard;
    }

    public bool IsCompleteCard()
    {
        return m_IsCompleteCard;
    }

    public void ClearIsNewCard()
    {
        // Lets the owner acknowledge the flags between responses.
        m_IsNewCard = false;
    }

    public void ClearIsCompleteCard()
    {
        m_IsCompleteCard = false;
    }

    // デイリーチャンピオン
    public class DailyChampionData
    {
        /// <summary>
        /// Filled from daily_ranking.champion in the main-menu response.
        /// </summary>
        public int m_ID;
        public int m_UserID;
        public int m_Category;
        public int m_Number;
        public string m_NickName;
        public DateTime m_StartAt;
        public DateTime m_EndAt;
        public string m_Wrestler;

        /// <summary>
        /// All fields start empty; a champion object exists only when a response carried one.
        /// </summary>
        public DailyChampionData()
        {
            m_ID = 0;
            m_UserID = 0;
            m_Category = 0;
            m_Number = 0;
            m_NickName = string.Empty;
            m_StartAt = new DateTime();
            m_EndAt = new DateTime();
            m_Wrestler = string.Empty;
        }
    }


    // デイリーチャンピオンシップ
    public class DailyChampionShipData
    {
        /// <summary>
        /// Filled from daily_ranking; Clear runs before each response is read, so missing data
        /// resets everything.
        /// </summary>
        public int m_OpenStage;
        public bool m_IsChampion;
        public bool m_IsPreChampion;
        public bool m_IsChallenge;
        /// <summary>
        /// Raw end_time in seconds. m_EndTime holds only its time of day, on a year-1 date.
        /// </summary>
        public int m_EndTimeSecond;
        public DateTime m_EndTime;
        /// <summary>
        /// Null whenever the response had no champion, so readers must check it before use.
        /// </summary>
        public DailyChampionData m_Champion;

        /// <summary>
        /// The constructor delegates to Clear so both share one set of defaults.
        /// </summary>
        public DailyChampionShipData()
        {
            Clear();
        }

        public void Clear()
        {
            m_OpenStage = 0;
            m_IsChampion = false;
            m_IsPreChampion = false;
            m_IsChallenge = false;
            m_EndTimeSecond = 0;
            m_EndTime = new DateTime();
            m_Champion = null;
        }
    }

    public DailyChampionShipData GetDailyChampionShipData()
    {
        // Returns the live object, which the next response clears and refills.
        return m_DailyChampionShipData;
    }


    // レスラーセット
    public class WrestlerSetShopData
    {
        /// <summary>
        /// One entry per SetItemCampaign element: is_purchase, id and rest_time.
        /// </summary>
        public bool m_EnableBuyFlag;
        public int m_SaleType;
        public int m_RemainTime;

        public WrestlerSetShopData()
        {
            Clear();
        }

        public void Clear()
        {
            m_EnableBuyFlag = false;
            m_SaleType = 0;
            m_RemainTime = 0;
        }
    }

    public WrestlerSetShopData GetWrestlerSetShopData(int index)
    {
        // Returns null for an index outside 0 to count minus 1, rather than throwing.
        if (index < 0 || m_WrestlerSetShopListNum <= index)
        {
            return null;
        }

        return m_WrestlerSetShopList[index];
    }

    public int GetWrestlerSetShopListNum()
    {
        return m_WrestlerSetShopListNum;
    }

    public void SetEnableRaidEventActionPoint(bool visible)
    {
        // Only the flag is stored.
        m_EnableRaidEventActionPoint = visible;
        ChangeDispRaidActionPoint();
    }

    public void SetDailyChampionNamePlate(bool visible)
    {
        // Applies immediately, using the champion data and end time from the last response.
        m_EnableDailyChampionNamePlate = visible;
        ChangeDispDailyChampionNamePlate();
    }

    public void SetDispMatch(UserData.eMatch match)
    {
        // Later GetUserData calls and server requests use this match instead of GameMatchMode;
        // SINGLE or TAG here overrides the mode until changed.
        m_DispMatch = match;
        m_WindowPlayerCondition.SetNewDispMatch(match);
    }

    //----------------------------------------------------------------------
    // 内部メソッド（更新）
    //----------------------------------------------------------------------
    private bool UpdateInputWindowRecharge()
    {
        // Forwards input to the recharge window while it is active, and handles the latched
        // request to open it.
        if (m_InputEnable)
        {
            // The window counts as active whenever it is not idle, including while it animates.
            if (!m_WindowRecharge.IsWait())
            {
                // The window's own result clears the token if it consumed input. The next line
                // then clears it in every case, so nothing behind an active recharge window
                // receives input.
                m_InputEnable &= m_WindowRecharge.UpdateInput(m_InputEnable) ? false : true;

                // NOTE:m_WindowRecharge内でタッチをしている間は入力を受け付けないようにする
                m_InputEnable = false;

                // The window reports what happened during its own update.
                WindowRecharge.ConnectData connect = m_WindowRecharge.GetConnectData();
                switch (connect.m_Condition)
                {
                    // The window asked to leave, so it is closed here.
                    case WindowRecharge.eCondition.BACK_SCENE:
                        {
                            m_WindowRecharge.Close();
                        }
                        break;
                    // After a change inside the window, the recovery countdown is zeroed.
                    // SetCommunicationMainMenuTime then schedules a refresh at once while
                    // ActionPoint is below max, or after the 120-second base otherwise, and the
                    // header redraws from UserData.
                    case WindowRecharge.eCondition.CHANGE_USER_DATA:
                        {
                            // タイマーの初期化
                            m_RecoverRestTime = 0.0f;

                            // 回復タイマーの更新
                            SetCommunicationMainMenuTime(false);

                            // データの更新
                            ChangeDisp(m_Mode);
                        }
                        break;
                }
            }
            else
            {
                // Runs once the window has gone back to idle after being opened here. Periodic
                // refresh resumes and FINISH_RECOVER_PROCESS is reported for this pass.
                if (m_Connect.m_OpenWindowRecharge)
                {
                    SetEnableCommunicationMainMenu(true, false);
                    m_Connect.m_OpenWindowRecharge = false;
                    m_Connect.m_Condition = eCondition.FINISH_RECOVER_PROCESS;
                    return false;
                }
            }
        }

        // The open request is handled even when input is disabled, and it consumes input for this
        // pass.
        if (m_RequestRechargeFlag)
        {
            m_InputEnable = false;

            // Waits while the server manager's continue flag is set; the request stays latched.
            if (MenuServerDataMan.GetComponent().IsContinueFlag())
            {
                return false;
            }
            // Periodic refresh is paused while the window is open and resumed when it closes.
            SetEnableCommunicationMainMenu(false, false);

            // If Open fails, a warning is logged and the flag stays set, so the open is retried on
            // the next pass.
            bool rechargeWindow = m_WindowRecharge.Open();
            if (!rechargeWindow)
            {
                Debug.LogWarning("Opend window recharge");
                return false;
            }
            // These values are reported until the window closes again.
            m_Connect.m_OpenWindowRecharge = true;

            m_Connect.m_Condition = eCondition.RECOVER_SCENE;

            // Cleared only after a successful open.
            m_RequestRechargeFlag = false;
        }

        return true;
    }

    /// <summary>
    /// Plain notice flow. While active it returns false on every pass, so later handlers are
    /// skipped; in SELECT any mouse or touch press dismisses it.
    /// </summary>
    private bool UpdateInputMessage()
    {
        if (m_MessageProcess == eMessageProcess.WAIT)
        {
            return true;
        }

        // The dialog is centred and sized, then the question text is reused to carry the message.
        if (m_MessageProcess == eMessageProcess.INIT)
        {
            m_WindowCommon.SetPosition(480.0f, 320.0f, -1.0f);

            m_WindowCommon.SetSize(460.0f, 240.0f);
            m_WindowCommon.Open(string.Empty, true);

            m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(true);
            m_Text[(int)eText.REHABILITATION_QUESTION].transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetAnchor(TextAnchor.MiddleCenter);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetLineSpacing(0.8f);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetText(m_MessageText);

            // The press is ignored until the open animation reports finished.
            m_MessageProcess = eMessageProcess.OPEN;
        }
        else if (m_MessageProcess == eMessageProcess.OPEN)
        {
            // Waits for the window's open animation.
            if (m_WindowCommon.IsOpen())
            {
                m_MessageProcess = eMessageProcess.SELECT;
            }
        }
        else if (m_MessageProcess == eMessageProcess.SELECT)
        {
            // Any press anywhere closes the notice.
            if (Input.GetMouseButtonDown(0))
            {
                m_InputEnable = false;

                m_WindowCommon.Close(true);

                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                m_MessageProcess = eMessageProcess.CLOSE;
            }
        }
        else if (m_MessageProcess == eMessageProcess.CLOSE)
        {
            // The text is hidden only once the window has fully closed, so it never outlives the
            // frame.
            if (m_WindowCommon.IsClose())
            {
                m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(false);

                m_MessageProcess = eMessageProcess.WAIT;
            }
        }

        // Every non-WAIT stage owns the pass.
        return false;
    }

    private bool UpdateInputMassage()
    {
        if (m_MassageProcess == eMassageProcess.WAIT)
        {
            return true;
        }

        // Opens the dialog for the current option, skipping options the player cannot use.
        if (m_MassageProcess == eMassageProcess.INIT)
        {
            int kind = 0;
            int num = 0;
            // An item option with zero held is skipped by advancing m_Massage and returning, so
            // the next pass re-enters INIT with the following option. With items 6 and 7 both at
            // zero, the dialog for item 8 opens on the third pass. FIGHTING_SPIRIT needs no item
            // and leaves kind and num at 0.
            switch (m_Massage)
            {
                case eMassage.ITEM_MASSAGE_1:
                    {
                        kind = 6;
                        ConsumeItemData item_0 = MonoSingleton<ConsumeItemInfo>.instance.GetData(kind);
                        // HaveNum at 0 or below skips this option.
                        if (item_0.HaveNum <= 0)
                        {
                            m_Massage = eMassage.ITEM_MASSAGE_2;
                            return false;
                        }
                        num = item_0.HaveNum;
                    }
                    break;

                case eMassage.ITEM_MASSAGE_2:
                    {
                        kind = 7;
                        ConsumeItemData item_1 = MonoSingleton<ConsumeItemInfo>.instance.GetData(kind);
                        if (item_1.HaveNum <= 0)
                        {
                            m_Massage = eMassage.ITEM_MASSAGE_3;
                            return false;
                        }
                        num = item_1.HaveNum;
                    }
                    break;

                case eMassage.ITEM_MASSAGE_3:
                    {
                        kind = 8;
                        ConsumeItemData item_2 = MonoSingleton<ConsumeItemInfo>.instance.GetData(kind);
                        if (item_2.HaveNum <= 0)
                        {
                            m_Massage = eMassage.ITEM_MASSAGE_4;
                            return false;
                        }
                        num = item_2.HaveNum;
                    }
                    break;

                case eMassage.ITEM_MASSAGE_4:
                    {
                        kind = 9;
                        ConsumeItemData item_3 = MonoSingleton<ConsumeItemInfo>.instance.GetData(kind);
                        if (item_3.HaveNum <= 0)
                        {
                            m_Massage = eMassage.FIGHTING_SPIRIT;
                            return false;
                        }
                        num = item_3.HaveNum;
                    }
                    break;

                case eMassage.FIGHTING_SPIRIT:
                    break;

                default:
                    break;
            }
            // Item kind for the consume-item request, read later by
            // UpdateCommunicationUseConsumeItem; 0 for FIGHTING_SPIRIT.
            m_UseConsumeItem = kind;

            // Same dialog geometry as the other selection flows, with a width chosen for this
            // message.
            m_WindowCommon.SetPosition(480.0f, 320.0f, -1.0f);

            m_WindowCommon.SetSize(530.0f, 240.0f);
            m_WindowCommon.Open(string.Empty, true);

            m_Button[(int)eButton.WINDOW_NO].SetVisible(true);
            m_Button[(int)eButton.WINDOW_YES].SetVisible(true);
            MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_NO].transform, 0.0f, 0.0f);
            MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_YES].transform, 0.0f, 0.0f);

            m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(true);
            m_Text[(int)eText.REHABILITATION_QUESTION].transform.localPosition = new Vector3(0.0f, 0.3f, -1.0f);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetAnchor(TextAnchor.MiddleCenter);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetLineSpacing(0.8f);
            // Text ids are consecutive in eMassage order; the held count num is passed to the
            // text.
            int ptID = (int)ProgramTextMan.eTarget.MMI_MESSAGE_ITEM_MASSAGE_1 + (int)m_Massage;
            string text = MonoSingleton<ProgramTextMan>.instance.GetText((ProgramTextMan.eTarget)ptID, num);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetText(text);

            m_MassageProcess = eMassageProcess.SELECT;

            // 外部接続用
            m_Connect.m_SelectMassage = true;

        }
        else if (m_MassageProcess == eMassageProcess.SELECT)
        {
            // While the dialog is open, NO and then YES are checked. A press that is only reported
            // as down swallows input without deciding, which also keeps the YES loop from reacting
            // in the same pass.
            if (m_WindowCommon.IsOpen())
            {
                // NO records the refusal and starts closing; the choice is applied once the window
                // has closed.
                for (int i = (int)eButton.WINDOW_NO; i <= (int)eButton.WINDOW_NO; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_SelectYesFlag = false;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }

                // YES records acceptance and starts closing.
                for (int i = (int)eButton.WINDOW_YES; i <= (int)eButton.WINDOW_YES; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_SelectYesFlag = true;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }
            }
            else if (m_WindowCommon.IsClose())
            {
                // The window has finished closing, so the recorded choice is applied.
                m_Button[(int)eButton.WINDOW_NO].SetVisible(false);
                m_Button[(int)eButton.WINDOW_YES].SetVisible(false);

                m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(false);

                // Reset before every choice is applied, so it reflects only this choice.
                m_Connect.m_Failed = false;

                // Acceptance ends the flow whatever option was shown.
                if (m_SelectYesFlag)
                {
                    if ((m_Massage == eMassage.ITEM_MASSAGE_1) ||
                        (m_Massage == eMassage.ITEM_MASSAGE_2) ||
                        (m_Massage == eMassage.ITEM_MASSAGE_3) ||
                        (m_Massage == eMassage.ITEM_MASSAGE_4))
                    {
                        // The consume-item request is queued only if none is pending; m_Action is
                        // reported either way.
                        if (m_UseConsumeItemTask == eCommunicationTask.WAIT)
                        {
                            m_UseConsumeItemTask = eCommunicationTask.REQUEST;
                            m_UseConsumeItemSpirit = false;
                        }

                        // UpdateCommunicationUseConsumeItem sends m_UseConsumeItem as set by INIT
                        // for this option.
                        m_Action = eAction.USE_ITEM_MASSAGE;
                    }
                    else if (m_Massage == eMassage.FIGHTING_SPIRIT)
                    {
                        // Accepting fighting spirit needs at least 1 ActionPoint here.
                        // SetCommunicationRehabilitation then applies its own thresholds to decide
                        // whether a server request is queued.
                        if (MonoSingleton<UserData>.instance.ActionPoint >= 1)
                        {
                            SetCommunicationRehabilitation();

                            m_Action = eAction.FIGHTING_SPIRIT_MASSAGE;
                        }
                        else
                        {
                            m_Connect.m_Failed = true;
                            m_Action = eAction.NULL;
                        }
                    }

                    // Back to idle; the owner reads FINISH_MASSAGE_PROCESS from m_Connect this
                    // pass.
                    m_MassageProcess = eMassageProcess.WAIT;

                    m_Connect.m_Condition = eCondition.FINISH_MASSAGE_PROCESS;
                    m_Connect.m_SelectMassage = false;
                }
                else
                {
                    // Refusal does not end the flow while options remain.
                    if ((m_Massage == eMassage.ITEM_MASSAGE_1) ||
                        (m_Massage == eMassage.ITEM_MASSAGE_2) ||
                        (m_Massage == eMassage.ITEM_MASSAGE_3) ||
                        (m_Massage == eMassage.ITEM_MASSAGE_4))
                    {
                        // Declining an item moves to the next option and reopens the dialog.
                        // Declining FIGHTING_SPIRIT, the last option, ends the flow with no
                        // action.
                        m_Massage++;
                        m_MassageProcess = eMassageProcess.INIT;
                    }
                    else if (m_Massage == eMassage.FIGHTING_SPIRIT)
                    {
                        m_MassageProcess = eMassageProcess.WAIT;
                        m_Action = eAction.NULL;

                        m_Connect.m_Condition = eCondition.FINISH_MASSAGE_PROCESS;
                        m_Connect.m_SelectMassage = false;
                    }
                }
            }
        }

        return false;
    }

    private bool UpdateInputRehabilitation()
    {
        if (m_RehabilitationProcess == eRehabilitationProcess.WAIT)
        {
            return true;
        }

        // Same scheme as the massage flow, with rehabilitation items and a fighting-spirit option
        // that costs 3 ActionPoint.
        if (m_RehabilitationProcess == eRehabilitationProcess.INIT)
        {
            int kind = 0;
            int num = 0;
            // Item kinds 10, 11 and 12 are offered in turn. An option with zero held advances and
            // returns, and the next pass retries INIT.
            switch (m_Rehabilitation)
            {
                case eRehabilitation.ITEM_REHABILITATION_1:
                    {
                        kind = 10;
                        ConsumeItemData item_0 = MonoSingleton<ConsumeItemInfo>.instance.GetData(kind);
                        if (item_0.HaveNum <= 0)
                        {
                            m_Rehabilitation = eRehabilitation.ITEM_REHABILITATION_2;
                            return false;
                        }
                        num = item_0.HaveNum;
                    }
                    break;

                case eRehabilitation.ITEM_REHABILITATION_2:
                    {
                        kind = 11;
                        ConsumeItemData item_1 = MonoSingleton<ConsumeItemInfo>.instance.GetData(kind);
                        if (item_1.HaveNum <= 0)
                        {
                            m_Rehabilitation = eRehabilitation.ITEM_REHABILITATION_3;
                            return false;
                        }
                        num = item_1.HaveNum;
                    }
                    break;

                case eRehabilitation.ITEM_REHABILITATION_3:
                    {
                        kind = 12;
                        ConsumeItemData item_2 = MonoSingleton<ConsumeItemInfo>.instance.GetData(kind);
                        if (item_2.HaveNum <= 0)
                        {
                            m_Rehabilitation = eRehabilitation.FIGHTING_SPIRIT;
                            return false;
                        }
                        num = item_2.HaveNum;
                    }
                    break;

                case eRehabilitation.FIGHTING_SPIRIT:
                    break;

                default:
                    break;
            }
            // Item kind for the consume request; 0 for FIGHTING_SPIRIT.
            m_UseConsumeItem = kind;

            m_WindowCommon.SetPosition(480.0f, 320.0f, -1.0f);

            m_WindowCommon.SetSize(530.0f, 240.0f);
            m_WindowCommon.Open(string.Empty, true);

            m_Button[(int)eButton.WINDOW_NO].SetVisible(true);
            m_Button[(int)eButton.WINDOW_YES].SetVisible(true);
            MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_NO].transform, 0.0f, 0.0f);
            MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_YES].transform, 0.0f, 0.0f);

            m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(true);
            m_Text[(int)eText.REHABILITATION_QUESTION].transform.localPosition = new Vector3(0.0f, 0.3f, -1.0f);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetAnchor(TextAnchor.MiddleCenter);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetLineSpacing(0.8f);
            // Text ids are consecutive in eRehabilitation order.
            int ptID = (int)ProgramTextMan.eTarget.MMI_MESSAGE_ITEM_REHABILITATION_1 + (int)m_Rehabilitation;
            string text = MonoSingleton<ProgramTextMan>.instance.GetText((ProgramTextMan.eTarget)ptID, num);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetText(text);

            m_RehabilitationProcess = eRehabilitationProcess.SELECT;

            // 外部接続用
            m_Connect.m_SelectRehabilitation = true;
        }
        else if (m_RehabilitationProcess == eRehabilitationProcess.SELECT)
        {
            // Same NO/YES handling as the massage dialog.
            if (m_WindowCommon.IsOpen())
            {
                for (int i = (int)eButton.WINDOW_NO; i <= (int)eButton.WINDOW_NO; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_SelectYesFlag = false;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }

                for (int i = (int)eButton.WINDOW_YES; i <= (int)eButton.WINDOW_YES; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_SelectYesFlag = true;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }
            }
            else if (m_WindowCommon.IsClose())
            {
                // Applied once the dialog has fully closed.
                m_Button[(int)eButton.WINDOW_NO].SetVisible(false);
                m_Button[(int)eButton.WINDOW_YES].SetVisible(false);

                m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(false);

                m_Connect.m_Failed = false;

                if (m_SelectYesFlag)
                {
                    // An accepted item queues a consume-item request if none is pending.
                    if ((m_Rehabilitation == eRehabilitation.ITEM_REHABILITATION_1) ||
                        (m_Rehabilitation == eRehabilitation.ITEM_REHABILITATION_2) ||
                        (m_Rehabilitation == eRehabilitation.ITEM_REHABILITATION_3))
                    {
                        if (m_UseConsumeItemTask == eCommunicationTask.WAIT)
                        {
                            m_UseConsumeItemTask = eCommunicationTask.REQUEST;
                            m_UseConsumeItemSpirit = false;
                        }

                        m_Action = eAction.USE_ITEM_REHABILITATION;
                    }
                    else if (m_Rehabilitation == eRehabilitation.FIGHTING_SPIRIT)
                    {
                        // The fighting-spirit rehabilitation needs at least 3 ActionPoint at this
                        // point.
                        if (MonoSingleton<UserData>.instance.ActionPoint >= 3)
                        {
                            SetCommunicationRehabilitation();

                            m_Action = eAction.FIGHTING_SPIRIT_REHABILITATION;
                        }
                        else
                        {
                            m_Connect.m_Failed = true;
                            m_Action = eAction.NULL;
                        }
                    }

                    // The flow ends and FINISH_REHABILOTATION_PROCESS is reported.
                    m_RehabilitationProcess = eRehabilitationProcess.WAIT;

                    m_Connect.m_Condition = eCondition.FINISH_REHABILOTATION_PROCESS;
                    m_Connect.m_SelectRehabilitation = false;
                }
                else
                {
                    if ((m_Rehabilitation == eRehabilitation.ITEM_REHABILITATION_1) ||
                        (m_Rehabilitation == eRehabilitation.ITEM_REHABILITATION_2) ||
                        (m_Rehabilitation == eRehabilitation.ITEM_REHABILITATION_3))
                    {
                        // Declining moves to the next option; declining FIGHTING_SPIRIT ends the
                        // flow.
                        m_Rehabilitation++;
                        m_RehabilitationProcess = eRehabilitationProcess.INIT;
                    }
                    else if (m_Rehabilitation == eRehabilitation.FIGHTING_SPIRIT)
                    {
                        m_RehabilitationProcess = eRehabilitationProcess.WAIT;
                        m_Action = eAction.NULL;

                        m_Connect.m_Condition = eCondition.FINISH_REHABILOTATION_PROCESS;
                        m_Connect.m_SelectRehabilitation = false;
                    }
                }
            }
        }

        return false;
    }

    private bool UpdateInputRecharge()
    {
        if (m_RechargeProcess == eRechargeProcess.WAIT)
        {
            return true;
        }

        // Offers stamina drinks, then the paid recharge, then the purchase hint, skipping options
        // that do not apply.
        if (m_RechargeProcess == eRechargeProcess.INIT)
        {
            int kind = 0;
            int num = 0;
            // NJG is offered only when SpecialMoney covers m_BuyRechargeAP; otherwise PURCHASE
            // follows. For example, with price 1, SpecialMoney 0 and no drinks, the two drinks and
            // NJG are skipped over three passes and the PURCHASE dialog opens.
            switch (m_Recharge)
            {
                case eRecharge.ITEM_STAMINA_DRINK_1:
                    {
                        kind = 1;
                        ConsumeItemData item_0 = MonoSingleton<ConsumeItemInfo>.instance.GetData(kind);
                        if (item_0.HaveNum <= 0)
                        {
                            m_Recharge = eRecharge.ITEM_STAMINA_DRINK_2;
                            return false;
                        }
                        num = item_0.HaveNum;
                    }
                    break;

                case eRecharge.ITEM_STAMINA_DRINK_2:
                    {
                        kind = 2;
                        ConsumeItemData item_1 = MonoSingleton<ConsumeItemInfo>.instance.GetData(kind);
                        if (item_1.HaveNum <= 0)
                        {
                            m_Recharge = eRecharge.NJG;
                            return false;
                        }
                        num = item_1.HaveNum;
                    }
                    break;

                // The check compares SpecialMoney with the recharge price received from the
                // server.
                case eRecharge.NJG:
                    {
                        if (MonoSingleton<UserData>.instance.SpecialMoney < m_BuyRechargeAP)
                        {
                            m_Recharge = eRecharge.PURCHASE;
                            return false;
                        }
                    }
                    break;

                // PURCHASE is shown only when SpecialMoney is below the price. Reaching it while
                // able to pay, for example by declining NJG, ends the flow silently with no
                // action.
                case eRecharge.PURCHASE:
                    {
                        if (MonoSingleton<UserData>.instance.SpecialMoney >= m_BuyRechargeAP)
                        {
                            m_RechargeProcess = eRechargeProcess.WAIT;
                            m_Action = eAction.NULL;

                            m_Connect.m_Condition = eCondition.FINISH_RECHARGE_PROCESS;
                            m_Connect.m_SelectRecharge = false;
                            return false;
                        }
                    }
                    break;

                default:
                    break;
            }
            // Stays 0 for NJG and PURCHASE, which use no item.
            m_UseConsumeItem = kind;

            m_WindowCommon.SetPosition(480.0f, 320.0f, -1.0f);

            // The recharge dialog is the widest of the selection dialogs.
            m_WindowCommon.SetSize(550.0f, 240.0f);
            m_WindowCommon.Open(string.Empty, true);

            m_Button[(int)eButton.WINDOW_NO].SetVisible(true);
            m_Button[(int)eButton.WINDOW_YES].SetVisible(true);
            MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_NO].transform, 0.0f, 0.0f);
            MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_YES].transform, 0.0f, 0.0f);

            m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(true);
            m_Text[(int)eText.REHABILITATION_QUESTION].transform.localPosition = new Vector3(0.0f, 0.3f, -1.0f);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetAnchor(TextAnchor.MiddleCenter);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetLineSpacing(0.8f);
            // Both drink names are fetched even when another option is shown. itemName is indexed
            // by m_Recharge, so NJG and PURCHASE pass an empty name.
            ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(1);
            ConsumeItemData data2 = MonoSingleton<ConsumeItemInfo>.instance.GetData(2);
            string[] itemName = { data.Name, data2.Name,
                                  string.Empty, string.Empty };
            // Text ids are consecutive in eRecharge order.
            int ptID = (int)ProgramTextMan.eTarget.MMI_MESSAGE_ITEM_STAMINA_DRINK_1 + (int)m_Recharge;
            string text = MonoSingleton<ProgramTextMan>.instance.GetText((ProgramTextMan.eTarget)ptID, num, itemName[(int)m_Recharge]);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetText(text);

            // In the Purchase scene the PURCHASE option shows a shortage notice with only a Close
            // button instead of Yes and No.
            if ((m_Recharge == eRecharge.PURCHASE) &&
                (m_SceneName == "Purchase"))
            {
                string shopText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_MESSAGE_SHORT_FIGHTING_SPIRIT);
                m_Text[(int)eText.REHABILITATION_QUESTION].SetText(shopText);
                m_Button[(int)eButton.WINDOW_CLOSE].SetVisible(true);
                MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_CLOSE].transform, 0.0f, 0.0f);
                m_Button[(int)eButton.WINDOW_NO].SetVisible(false);
                m_Button[(int)eButton.WINDOW_YES].SetVisible(false);
            }

            // From here on input goes to SELECT.
            m_RechargeProcess = eRechargeProcess.SELECT;

            // 外部接続用
            m_Connect.m_SelectRecharge = true;
        }
        else if (m_RechargeProcess == eRechargeProcess.SELECT)
        {
            // Unlike the massage and rehabilitation flows, a choice moves straight to
            // CLOSE_SELECT, and the Close button counts as declining.
            if (m_WindowCommon.IsOpen())
            {
                for (int i = (int)eButton.WINDOW_NO; i <= (int)eButton.WINDOW_NO; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_SelectYesFlag = false;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            m_RechargeProcess = eRechargeProcess.CLOSE_SELECT;
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }

                for (int i = (int)eButton.WINDOW_YES; i <= (int)eButton.WINDOW_YES; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_SelectYesFlag = true;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                            m_RechargeProcess = eRechargeProcess.CLOSE_SELECT;
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }

                // Close is visible only in the Purchase-scene variant; pressing it behaves as NO.
                for (int i = (int)eButton.WINDOW_CLOSE; i <= (int)eButton.WINDOW_CLOSE; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_SelectYesFlag = false;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            m_RechargeProcess = eRechargeProcess.CLOSE_SELECT;
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }
            }
        }
        else if (m_RechargeProcess == eRechargeProcess.CLOSE_SELECT)
        {
            // Waits for the dialog to finish closing before the choice takes effect.
            if (m_WindowCommon.IsClose())
            {
                m_Button[(int)eButton.WINDOW_NO].SetVisible(false);
                m_Button[(int)eButton.WINDOW_YES].SetVisible(false);

                m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(false);

                // Acceptance ends the flow and reports FINISH_RECHARGE_PROCESS.
                if (m_SelectYesFlag)
                {
                    if ((m_Recharge == eRecharge.ITEM_STAMINA_DRINK_1) ||
                        (m_Recharge == eRecharge.ITEM_STAMINA_DRINK_2))
                    {
                        if (m_UseConsumeItemTask == eCommunicationTask.WAIT)
                        {
                            m_UseConsumeItemTask = eCommunicationTask.REQUEST;
                            m_UseConsumeItemSpirit = false;
                        }

                        m_Action = eAction.USE_ITEM_STAMINA_DRINK;
                    }
                    else if (m_Recharge == eRecharge.NJG)
                    {
                        // Accepting NJG latches a recharge-window open, which
                        // UpdateInputWindowRecharge performs on a later pass if the window is
                        // idle.
                        SetRequestRecharge();

                        m_Action = eAction.NJG_RECHARGE;
                    }
                    else if (m_Recharge == eRecharge.PURCHASE)
                    {
                        // PURCHASE only reports the action; the owner decides what to open.
                        m_Action = eAction.PURCHASE;
                    }

                    m_RechargeProcess = eRechargeProcess.WAIT;

                    m_Connect.m_Condition = eCondition.FINISH_RECHARGE_PROCESS;
                    m_Connect.m_SelectRecharge = false;
                }
                else
                {
                    // Declining a drink or NJG moves to the next option; declining PURCHASE ends
                    // the flow.
                    if ((m_Recharge == eRecharge.ITEM_STAMINA_DRINK_1) ||
                       (m_Recharge == eRecharge.ITEM_STAMINA_DRINK_2) ||
                       (m_Recharge == eRecharge.NJG))
                    {
                        m_Recharge++;
                        m_RechargeProcess = eRechargeProcess.INIT;
                    }
                    else if (m_Recharge == eRecharge.PURCHASE)
                    {
                        m_RechargeProcess = eRechargeProcess.WAIT;
                        m_Action = eAction.NULL;

                        m_Connect.m_Condition = eCondition.FINISH_RECHARGE_PROCESS;
                        m_Connect.m_SelectRecharge = false;
                    }
                }
            }
        }

        return false;
    }

    private bool UpdateInputRechargeEvent()
    {
        if (m_RechargeEventProcess == eRechargeProcess.WAIT)
        {
            return true;
        }

        if (m_RechargeEventProcess == eRechargeProcess.INIT)
        {
            int kind = 0;
            int num = 0;

            // With event ActionPoint already full, the flow ends at once and a notice is requested
            // instead; UpdateInputMessage shows it from the next pass.
            if (MonoSingleton<UserData>.instance.EventActionPoint >= MonoSingleton<UserData>.instance.MaxEventActionPoint)
            {
                m_RechargeEventProcess = eRechargeProcess.WAIT;
                m_Action = eAction.NULL;

                m_Connect.m_Condition = eCondition.FINISH_RECHARGE_EVENT_PROCESS;
                m_Connect.m_SelectRechargeEvent = false;

                string fullText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_MESSAGE_FULL_EVENT_ACTION_POINT);
                RequestDispMessage(fullText);

                return false;
            }

            // Event drinks 130 and 131 are offered in turn, then the paid recharge priced at
            // m_BuyEventAP, then the purchase hint. The skip rules match the ordinary recharge
            // flow.
            switch (m_RechargeEvent)
            {
                case eRechargeEvent.ITEM_EVENT_DRINK_1:
                    {
                        kind = 130;
                        ConsumeItemData item_0 = MonoSingleton<ConsumeItemInfo>.instance.GetData(kind);
                        if (item_0.HaveNum <= 0)
                        {
                            m_RechargeEvent = eRechargeEvent.ITEM_EVENT_DRINK_2;
                            return false;
                        }
                        num = item_0.HaveNum;
                    }
                    break;

                case eRechargeEvent.ITEM_EVENT_DRINK_2:
                    {
                        kind = 131;
                        ConsumeItemData item_1 = MonoSingleton<ConsumeItemInfo>.instance.GetData(kind);
                        if (item_1.HaveNum <= 0)
                        {
                            m_RechargeEvent = eRechargeEvent.NJG;
                            return false;
                        }
                        num = item_1.HaveNum;
                    }
                    break;

                // NJG is skipped when SpecialMoney is below the event price.
                case eRechargeEvent.NJG:
                    {
                        if (MonoSingleton<UserData>.instance.SpecialMoney < m_BuyEventAP)
                        {
                            m_RechargeEvent = eRechargeEvent.PURCHASE;
                            return false;
                        }
                    }
                    break;

                case eRechargeEvent.PURCHASE:
                    {
                        if (MonoSingleton<UserData>.instance.SpecialMoney >= m_BuyEventAP)
                        {
                            m_RechargeEventProcess = eRechargeProcess.WAIT;
                            m_Action = eAction.NULL;

                            m_Connect.m_Condition = eCondition.FINISH_RECHARGE_EVENT_PROCESS;
                            m_Connect.m_SelectRechargeEvent = false;
                            return false;
                        }
                    }
                    break;

                default:
                    break;
            }
            // Item kind for the consume request; 0 for NJG and PURCHASE.
            m_UseConsumeItem = kind;

            m_WindowCommon.SetPosition(480.0f, 320.0f, -1.0f);

            m_WindowCommon.SetSize(490.0f, 240.0f);
            m_WindowCommon.Open(string.Empty, true);

            m_Button[(int)eButton.WINDOW_NO].SetVisible(true);
            m_Button[(int)eButton.WINDOW_YES].SetVisible(true);
            MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_NO].transform, 0.0f, 0.0f);
            MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_YES].transform, 0.0f, 0.0f);

            m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(true);
            m_Text[(int)eText.REHABILITATION_QUESTION].transform.localPosition = new Vector3(0.0f, 0.3f, -1.0f);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetAnchor(TextAnchor.MiddleCenter);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetLineSpacing(0.8f);
            // Both event drink names are fetched for the itemName table.
            ConsumeItemData data1 = MonoSingleton<ConsumeItemInfo>.instance.GetData(130);
            ConsumeItemData data2 = MonoSingleton<ConsumeItemInfo>.instance.GetData(131);
            string[] itemName = { data1.Name, data2.Name,
                                  string.Empty, string.Empty };
            // Drinks show the held count, while NJG and PURCHASE show the price. For example, NJG
            // (2) with price 3 passes 3 and an empty name.
            int[] itemNum = { num, num, m_BuyEventAP, m_BuyEventAP };
            // Text ids are consecutive in eRechargeEvent order.
            int ptID = (int)ProgramTextMan.eTarget.MMI_MESSAGE_ITEM_EVENT_ACTION_POINT_DRINK_1 + (int)m_RechargeEvent;
            string text = MonoSingleton<ProgramTextMan>.instance.GetText((ProgramTextMan.eTarget)ptID, itemNum[(int)m_RechargeEvent], itemName[(int)m_RechargeEvent]);
            m_Text[(int)eText.REHABILITATION_QUESTION].SetText(text);

            // The Purchase scene again swaps in a close-only shortage notice.
            if ((m_RechargeEvent == eRechargeEvent.PURCHASE) &&
                (m_SceneName == "Purchase"))
            {
                string shopText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_MESSAGE_SHORT_EVENT_ACTION_POINT);
                m_Text[(int)eText.REHABILITATION_QUESTION].SetText(shopText);
                m_Button[(int)eButton.WINDOW_CLOSE].SetVisible(true);
                MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_CLOSE].transform, 0.0f, 0.0f);
                m_Button[(int)eButton.WINDOW_NO].SetVisible(false);
                m_Button[(int)eButton.WINDOW_YES].SetVisible(false);
            }

            m_RechargeEventProcess = eRechargeProcess.SELECT;

            // 外部接続用
            m_Connect.m_SelectRechargeEvent = true;
        }
        else if (m_RechargeEventProcess == eRechargeProcess.SELECT)
        {
            // Same NO, YES and Close handling as the ordinary recharge flow.
            if (m_WindowCommon.IsOpen())
            {
                for (int i = (int)eButton.WINDOW_NO; i <= (int)eButton.WINDOW_NO; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_SelectYesFlag = false;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            m_RechargeEventProcess = eRechargeProcess.CLOSE_SELECT;
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }

                for (int i = (int)eButton.WINDOW_YES; i <= (int)eButton.WINDOW_YES; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_SelectYesFlag = true;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                            m_RechargeEventProcess = eRechargeProcess.CLOSE_SELECT;
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }

                for (int i = (int)eButton.WINDOW_CLOSE; i <= (int)eButton.WINDOW_CLOSE; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_SelectYesFlag = false;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            m_RechargeEventProcess = eRechargeProcess.CLOSE_SELECT;
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }
            }
        }
        else if (m_RechargeEventProcess == eRechargeProcess.CLOSE_SELECT)
        {
            // The choice is applied after the dialog has closed.
            if (m_WindowCommon.IsClose())
            {
                m_Button[(int)eButton.WINDOW_NO].SetVisible(false);
                m_Button[(int)eButton.WINDOW_YES].SetVisible(false);

                m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(false);

                // An accepted drink queues a consume-item request; an accepted NJG queues the
                // event-point purchase task.
                if (m_SelectYesFlag)
                {
                    if ((m_RechargeEvent == eRechargeEvent.ITEM_EVENT_DRINK_1) ||
                        (m_RechargeEvent == eRechargeEvent.ITEM_EVENT_DRINK_2))
                    {
                        if (m_UseConsumeItemTask == eCommunicationTask.WAIT)
                        {
                            m_UseConsumeItemTask = eCommunicationTask.REQUEST;
                            m_UseConsumeItemEvent = false;
                        }

                        m_Action = eAction.USE_ITEM_EVENT_DRINK;
                    }
                    else if (m_RechargeEvent == eRechargeEvent.NJG)
                    {
                        // Queued only from WAIT; UpdateCommunicationRechargeEvent sends it on a
                        // later Update.
                        if (m_RechargeEventTask == eCommunicationTask.WAIT)
                        {
                            m_RechargeEventTask = eCommunicationTask.REQUEST;
                        }

                        m_Action = eAction.NJG_RECHARGE_EVENT;
                    }
                    else if (m_RechargeEvent == eRechargeEvent.PURCHASE)
                    {
                        m_Action = eAction.PURCHASE;
                    }

                    m_RechargeEventProcess = eRechargeProcess.WAIT;

                    m_Connect.m_Condition = eCondition.FINISH_RECHARGE_EVENT_PROCESS;
                    m_Connect.m_SelectRechargeEvent = false;
                }
                else
                {
                    // Declining moves to the next option; declining PURCHASE ends the flow.
                    if ((m_RechargeEvent == eRechargeEvent.ITEM_EVENT_DRINK_1) ||
                       (m_RechargeEvent == eRechargeEvent.ITEM_EVENT_DRINK_2) ||
                       (m_RechargeEvent == eRechargeEvent.NJG))
                    {
                        m_RechargeEvent++;
                        m_RechargeEventProcess = eRechargeProcess.INIT;
                    }
                    else if (m_RechargeEvent == eRechargeEvent.PURCHASE)
                    {
                        m_RechargeEventProcess = eRechargeProcess.WAIT;
                        m_Action = eAction.NULL;

                        m_Connect.m_Condition = eCondition.FINISH_RECHARGE_EVENT_PROCESS;
                        m_Connect.m_SelectRechargeEvent = false;
                    }
                }
            }
        }

        return false;
    }

    private bool UpdateInputWindowPlayerCondition()
    {
        // Acts only while input is free and the condition window is open. The window's own input
        // result clears the token when it consumed the press.
        if (m_InputEnable)
        {
            if (m_WindowPlayerCondition.IsOpen())
            {
                // The window processes input first; its reported condition then decides what the
                // header does.
                m_InputEnable &= m_WindowPlayerCondition.UpdateInput(m_InputEnable) ? false : true;

                WindowPlayerCondition.ConnectData connect = m_WindowPlayerCondition.GetConnectData();
                // CHANGE_PROCESS and any unlisted value pass control on.
                switch (connect.m_Condition)
                {
                    default:
                    case WindowPlayerCondition.eCondition.CHANGE_PROCESS:
                        break;

                    // The close request is honoured only if the window is still fully open.
                    case WindowPlayerCondition.eCondition.INPUT_CLOSE:
                        {
                            if (m_WindowPlayerCondition.IsOpen())
                            {
                                m_WindowPlayerCondition.Close();
                            }
                            return false;
                        }

                    // The massage and rehabilitation buttons in the window start the matching
                    // selection flow; each Request method ignores the call while its flow is
                    // already running.
                    case WindowPlayerCondition.eCondition.INPUT_MASSAGE:
                        {
                            RequestSelectMassage();
                            return false;
                        }

                    case WindowPlayerCondition.eCondition.INPUT_REHABILITATION:
                        {
                            RequestSelectRehabilitation();
                            return false;
                        }
                }
            }
        }

        return true;
    }

    private bool UpdateInputRename()
    {
        // Rename flow; its stages are listed in eRenameProcess.
        if (m_RenameProcess == eRenameProcess.WAIT)
        {
            return true;
        }

        // Asks whether to rename, using the wrestler or tag-team wording for the current game
        // mode.
        if (m_RenameProcess == eRenameProcess.INIT)
        {
            m_WindowCommon.SetPosition(480.0f, 320.0f, -1.0f);

            m_WindowCommon.SetSize(490.0f, 240.0f);
            m_WindowCommon.Open(string.Empty, true);

            m_Button[(int)eButton.WINDOW_NO].SetVisible(true);
            m_Button[(int)eButton.WINDOW_YES].SetVisible(true);
            MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_NO].transform, 0.0f, 0.0f);
            MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_YES].transform, 0.0f, 0.0f);

            m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(true);
            m_Text[(int)eText.REHABILITATION_QUESTION].transform.localPosition = new Vector3(0.0f, 0.3f, -1.0f);

            // Any other match mode leaves the question text unchanged.
            if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.SINGLE)
            {
                string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_QUESTION_CHANGE_WRESTLER_NAME);
                m_Text[(int)eText.REHABILITATION_QUESTION].SetText(text);
            }
            else if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
            {
                string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_QUESTION_CHANGE_TAG_TEAM_NAME);
                m_Text[(int)eText.REHABILITATION_QUESTION].SetText(text);
            }

            // m_Rename stays true until the flow returns to WAIT.
            m_RenameProcess = eRenameProcess.SELECT;

            // 外部接続用
            m_Connect.m_Rename = true;
        }
        else if (m_RenameProcess == eRenameProcess.SELECT)
        {
            // The Yes/No handling uses m_RenameYesFlag, kept separate from m_SelectYesFlag.
            if (m_WindowCommon.IsOpen())
            {
                for (int i = (int)eButton.WINDOW_NO; i <= (int)eButton.WINDOW_NO; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_RenameYesFlag = false;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }

                for (int i = (int)eButton.WINDOW_YES; i <= (int)eButton.WINDOW_YES; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_RenameYesFlag = true;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }
            }
            else if (m_WindowCommon.IsClose())
            {
                // After the question closes, Yes opens the rename panel with an empty name and No
                // ends the flow.
                m_Button[(int)eButton.WINDOW_NO].SetVisible(false);
                m_Button[(int)eButton.WINDOW_YES].SetVisible(false);

                m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(false);

                // The whole panel is shown and animation 0 plays on its root.
                if (m_RenameYesFlag)
                {
                    for (int i = (int)eSprite.WINDOW_RENAME_01; i <= (int)eSprite.ENTRY_FIELD_RENAME; i++)
                    {
                        m_Sprite[i].SetVisible(true);
                    }
                    m_Sprite[(int)eSprite.WINDOW_RENAME_02].AnimPlay(0);

                    m_Button[(int)eButton.RENAME_CLOSE].SetVisible(true);
                    m_Button[(int)eButton.RENAME_OK].SetVisible(true);
                    MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.RENAME_CLOSE].transform, 0.0f, 0.0f);
                    MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.RENAME_OK].transform, 0.0f, 0.0f);

                    // The edited name starts empty; the current nickname is not prefilled.
                    m_ChangeName = string.Empty;

                    m_Text[(int)eText.CHANGE_NAME].SetVisible(true);
                    m_Text[(int)eText.CHANGE_NAME].SetText(m_ChangeName);

                    m_Text[(int)eText.RENAME_EXPLAIN].SetVisible(true);
                    m_Text[(int)eText.RENAME_EXPLAIN].transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);

                    // The explanation text and the panel's window texture differ between single
                    // and tag modes.
                    if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.SINGLE)
                    {
                        string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_ORDER_INPUT_WRESTLER_NAME);
                        m_Text[(int)eText.RENAME_EXPLAIN].SetText(text);
                        string tex_disp_name = "Ui/Textures/MainMenu/recharge";
                        string[] tex_names = { "MMWindow_01.png"};
                        m_Sprite[(int)eSprite.WINDOW_RENAME_01].ChangeSpriteTexture(tex_disp_name, tex_names[0], false);
                    }
                    else if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
                    {
                        string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_ORDER_INPUT_TAG_TEAM_NAME);
                        m_Text[(int)eText.RENAME_EXPLAIN].SetText(text);
                        string tex_disp_name = "Ui/Textures/MainMenu/recharge";
                        string[] tex_names = { "MMWindow_01_2.png" };
                        m_Sprite[(int)eSprite.WINDOW_RENAME_01].ChangeSpriteTexture(tex_disp_name, tex_names[0], false);
                    }
                    // From here the panel handles keyboard, Close, OK and entry-field presses.
                    m_RenameProcess = eRenameProcess.INPUT;
                }
                else
                {
                    // No ends the flow without changing anything.
                    m_RenameProcess = eRenameProcess.WAIT;
                    m_Connect.m_Rename = false;
                }
            }
        }
        else if (m_RenameProcess == eRenameProcess.INPUT)
        {
            // キーボード入力終了時は結果を反映
            if (m_InputKeyboard)
            {
                // Once the system keyboard reports done, its text is filtered, trimmed and
                // adopted.
                if (m_Keyboard.done)
                {
                    // Raw keyboard text, before filtering.
                    string name = m_Keyboard.text;

                    // 使用できない文字が入っていたら削除
                    string newName = MenuCommon.CheckStringDisableChar(name);
                    // Comparing the text before and after filtering shows whether anything was
                    // removed, which triggers the warning below.
                    bool haveDisableChar = (name != newName) ? true : false;
                    name = newName;

                    // ネームの長さの補正
                    if (name.Length > 11)
                    {
                        // Names longer than 11 characters keep only the first 11; a 14-character
                        // entry keeps characters 0 to 10.
                        name = name.Substring(0, 11);
                    }

                    // ネームの更新
                    m_ChangeName = name;
                    m_Text[(int)eText.CHANGE_NAME].SetText(m_ChangeName);

                    // Dropping the keyboard reference ends keyboard mode, so the next pass handles
                    // buttons again.
                    m_Keyboard = null;
                    m_InputKeyboard = false;

                    // 包括対象の文字が削除されたら通知する
                    if (haveDisableChar)
                    {
                        // Reopens the shared dialog on top of the panel to show the removal
                        // notice.
                        m_WindowCommon.Open(string.Empty, true);

                        string text = MonoSingleton<ProgramTextMan>.instance.GetText (ProgramTextMan.eTarget.MMI_MESSAGE_DELETE_DISABLE_CHAR);
                        m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(true);
                        m_Text[(int)eText.REHABILITATION_QUESTION].SetLineSpacing(0.7f);
                        m_Text[(int)eText.REHABILITATION_QUESTION].transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
                        m_Text[(int)eText.REHABILITATION_QUESTION].SetText(text);

                        // The notice waits in INPUT_WARNING for a press before editing resumes.
                        m_RenameProcess = eRenameProcess.INPUT_WARNING;
                    }

                    // Returning false consumes this pass.
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return false;
                }
                else if (m_Keyboard != null)
                {
                    // 入力中は結果を反映
                    m_ChangeName = m_Keyboard.text;
                    // While typing, the preview shows the raw text; filtering and truncation
                    // happen only when the keyboard reports done.
                    m_Text[(int)eText.CHANGE_NAME].SetText(m_ChangeName);
                    return false;
                }
            }

            // ボタンが押された場合
            for (int i = (int)eButton.RENAME_CLOSE; i <= (int)eButton.RENAME_CLOSE; i++)
            {
                // Close cancels the edit and starts the panel's closing animation.
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;

                        m_RenameYesFlag = false;
                        // Animation 3 closes the panel; INPUT_CLOSE waits for it to stop before
                        // hiding the pieces.
                        m_Sprite[(int)eSprite.WINDOW_RENAME_02].AnimPlay(3);

                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        m_RenameProcess = eRenameProcess.INPUT_CLOSE;
                        return false;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }

            // OK validates the name before closing the panel.
            for (int i = (int)eButton.RENAME_OK; i <= (int)eButton.RENAME_OK; i++)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;

                        // OK needs at least 2 characters. A shorter name opens a length notice in
                        // INPUT_WARNING and keeps the panel open.
                        if (m_ChangeName.Length >= 2)
                        {
                            m_RenameYesFlag = true;
                            m_Sprite[(int)eSprite.WINDOW_RENAME_02].AnimPlay(3);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            m_RenameProcess = eRenameProcess.INPUT_CLOSE;
                        }
                        else
                        {
                            // The notice reuses the shared dialog without Yes or No buttons.
                            m_WindowCommon.Open(string.Empty, true);

                            m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(true);
                            m_Text[(int)eText.REHABILITATION_QUESTION].SetLineSpacing(0.7f);
                            m_Text[(int)eText.REHABILITATION_QUESTION].transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);

                            if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.SINGLE)
                            {
                                string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_REQUEST_WRESTLER_NAME_LENGTH);
                                m_Text[(int)eText.REHABILITATION_QUESTION].SetText(text);
                            }
                            else if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
                            {
                                string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_REQUEST_TAG_TEAM_NAME_LENGTH);
                                m_Text[(int)eText.REHABILITATION_QUESTION].SetText(text);
                            }
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            m_RenameProcess = eRenameProcess.INPUT_WARNING;
                        }
                        return false;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }

            // Presses on the entry field open the system keyboard.
            if (Input.GetMouseButtonDown(0))
            {
                // The mouse y is flipped to count from the top of the screen before hit-testing.
                Vector3 pos = new Vector3(Input.mousePosition.x, (Screen.height - Input.mousePosition.y), 0.0f);
                if (m_Sprite[(int)eSprite.ENTRY_FIELD_RENAME].IsInside(pos.x, pos.y))
                {
                    m_Keyboard = null;
                    m_InputKeyboard = true;
                    // The keyboard is prefilled with the current name; its result is read on later
                    // passes.
                    m_Keyboard = TouchScreenKeyboard.Open(m_ChangeName, TouchScreenKeyboardType.Default, false, false, false);

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return false;
                }
            }
        }
        else if (m_RenameProcess == eRenameProcess.INPUT_CLOSE)
        {
            // Waits until the closing animation 3 has stopped before hiding the panel.
            if (!m_Sprite[(int)eSprite.WINDOW_RENAME_02].IsAnim(3))
            {
                for (int i = (int)eSprite.WINDOW_RENAME_01; i <= (int)eSprite.ENTRY_FIELD_RENAME; i++)
                {
                    m_Sprite[i].SetVisible(false);
                }

                m_Button[(int)eButton.RENAME_CLOSE].SetVisible(false);
                m_Button[(int)eButton.RENAME_OK].SetVisible(false);

                m_Text[(int)eText.RENAME_EXPLAIN].SetVisible(false);
                m_Text[(int)eText.CHANGE_NAME].SetVisible(false);

                // After OK, the confirmation dialog shows the chosen name; after Close, the flow
                // ends and the name is discarded.
                if (m_RenameYesFlag)
                {
                    m_WindowCommon.Open(string.Empty, true);
                    m_Button[(int)eButton.WINDOW_NO].SetVisible(true);
                    m_Button[(int)eButton.WINDOW_YES].SetVisible(true);
                    MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_NO].transform, 0.0f, 0.0f);
                    MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WINDOW_YES].transform, 0.0f, 0.0f);

                    m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(true);
                    m_Text[(int)eText.REHABILITATION_QUESTION].SetLineSpacing(0.7f);
                    m_Text[(int)eText.REHABILITATION_QUESTION].transform.localPosition = new Vector3(0.0f, 0.3f, -1.0f);

                    if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.SINGLE)
                    {
                        // The confirmation text embeds m_ChangeName.
                        string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_CONFIRM_CHANGE_WRESTLER_NAME, m_ChangeName);
                        m_Text[(int)eText.REHABILITATION_QUESTION].SetText(text);
                    }
                    else if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
                    {
                        string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_CONFIRM_CHANGE_TAG_TEAM_NAME, m_ChangeName);
                        m_Text[(int)eText.REHABILITATION_QUESTION].SetText(text);
                    }

                    // CONFIRM decides whether the name is saved.
                    m_RenameProcess = eRenameProcess.CONFIRM;
                }
                else
                {
                    // Cancelling discards the typed name.
                    m_ChangeName = string.Empty;

                    m_RenameProcess = eRenameProcess.WAIT;
                    m_Connect.m_Rename = false;
                }
            }
        }
        else if (m_RenameProcess == eRenameProcess.INPUT_WARNING)
        {
            // Any press closes the notice and returns to INPUT.
            if (Input.GetMouseButtonDown(0))
            {
                m_InputEnable = false;

                m_WindowCommon.Close(true);

                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                m_RenameProcess = eRenameProcess.INPUT;

                return false;
            }
            // Until a press arrives, true is returned, so unlike the other dialog states the later
            // handlers, including the back button, still run.
            return true;
        }
        else if (m_RenameProcess == eRenameProcess.CONFIRM)
        {
            // Same Yes/No handling as the first question.
            if (m_WindowCommon.IsOpen())
            {
                for (int i = (int)eButton.WINDOW_NO; i <= (int)eButton.WINDOW_NO; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_RenameYesFlag = false;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }

                for (int i = (int)eButton.WINDOW_YES; i <= (int)eButton.WINDOW_YES; i++)
                {
                    if (m_InputEnable)
                    {
                        if (m_Button[i].IsButton())
                        {
                            m_InputEnable = false;

                            m_RenameYesFlag = true;
                            m_WindowCommon.Close(true);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            return false;
                        }
                        else if (m_Button[i].IsDown())
                        {
                            m_InputEnable = false;
                            break;
                        }
                    }
                }
            }
            else if (m_WindowCommon.IsClose())
            {
                m_Button[(int)eButton.WINDOW_NO].SetVisible(false);
                m_Button[(int)eButton.WINDOW_YES].SetVisible(false);

                m_Text[(int)eText.REHABILITATION_QUESTION].SetVisible(false);

                // Writes the new name into UserData locally first, then queues the server update.
                // UpdateCommunicationRename issues the request for the current match mode.
                if (m_RenameYesFlag)
                {
                    if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.SINGLE)
                    {
                        // Single mode stores the wrestler nickname, and tag mode the team
                        // nickname; other modes change nothing.
                        MonoSingleton<UserData>.instance.NickName = m_ChangeName;
                    }
                    else if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
                    {
                        MonoSingleton<UserData>.instance.TagNickName = m_ChangeName;
                    }

                    // Queued only if no rename request is pending.
                    if (m_RenameTask == eCommunicationTask.WAIT)
                    {
                        m_RenameTask = eCommunicationTask.REQUEST;
                    }

                    m_ChangeName = string.Empty;

                    m_RenameProcess = eRenameProcess.WAIT;
                    m_Connect.m_Rename = false;
                }
                else
                {
                    // No on the confirmation reopens the input panel with the typed name kept, so
                    // the player can edit instead of starting over.
                    for (int i = (int)eSprite.WINDOW_RENAME_01; i <= (int)eSprite.ENTRY_FIELD_RENAME; i++)
                    {
                        m_Sprite[i].SetVisible(true);
                    }
                    m_Sprite[(int)eSprite.WINDOW_RENAME_02].AnimPlay(0);

                    m_Button[(int)eButton.RENAME_CLOSE].SetVisible(true);
                    m_Button[(int)eButton.RENAME_OK].SetVisible(true);
                    MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.RENAME_CLOSE].transform, 0.0f, 0.0f);
                    MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.RENAME_OK].transform, 0.0f, 0.0f);

                    m_Text[(int)eText.CHANGE_NAME].SetVisible(true);
                    m_Text[(int)eText.CHANGE_NAME].SetText(m_ChangeName);

                    m_Text[(int)eText.RENAME_EXPLAIN].SetVisible(true);
                    m_Text[(int)eText.RENAME_EXPLAIN].transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);

                    if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.SINGLE)
                    {
                        string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_ORDER_INPUT_WRESTLER_NAME);
                        m_Text[(int)eText.RENAME_EXPLAIN].SetText(text);
                        string tex_disp_name = "Ui/Textures/MainMenu/recharge";
                        string[] tex_names = { "MMWindow_01.png" };
                        m_Sprite[(int)eSprite.WINDOW_RENAME_01].ChangeSpriteTexture(tex_disp_name, tex_names[0], false);
                    }
                    else if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
                    {
                        string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.MMI_ORDER_INPUT_TAG_TEAM_NAME);
                        m_Text[(int)eText.RENAME_EXPLAIN].SetText(text);
                        string tex_disp_name = "Ui/Textures/MainMenu/recharge";
                        string[] tex_names = { "MMWindow_01_2.png" };
                        m_Sprite[(int)eSprite.WINDOW_RENAME_01].ChangeSpriteTexture(tex_disp_name, tex_names[0], false);
                    }
                    m_RenameProcess = eRenameProcess.INPUT;
                }

                // Reported on both paths, including the return to editing.
                m_Connect.m_Condition = eCondition.FINISH_RENAME_PROCESS;
            }
        }

        // Every non-WAIT stage except INPUT_WARNING owns the pass.
        return false;
    }

    private bool UpdateInputInside()
    {
        // ボタンに接触した場合
        for (int i = (int)eButton.BACK; i <= (int)eButton.BACK; i++)
        {
            // BACK reports BACK_SCENE for the owner to act on. It does not return early, so the
            // taps below see m_InputEnable already false.
            if (m_InputEnable && !m_DisableInputBack)
            {
                if (m_Button[i].IsButton())
                {
                    m_InputEnable = false;

                    // 接続切断通知
                    m_Connect.m_Condition = eCondition.BACK_SCENE;

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                }
                else if (m_Button[i].IsDown())
                {
                    // A held button swallows input until released.
                    m_InputEnable = false;
                }
            }
        }

        // Taps reach the icon and the panel only if nothing has consumed input yet.
        if (m_InputEnable)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The y axis is flipped so hit-tests use a top-down screen position.
                Vector3 pos = new Vector3(Input.mousePosition.x, (Screen.height - Input.mousePosition.y), 0.0f);
                // The condition icon toggles the condition window. While the window is neither
                // open nor closed, the press only plays the sound.
                if (m_Icon[(int)eIcon.CONDITION].IsInside(pos.x, pos.y) &&
                    !m_DisableInputIconCondition)
                {
                    m_InputEnable = false;
                    if (m_WindowPlayerCondition.IsClose())
                    {
                        m_WindowPlayerCondition.Open();
                    }
                    else if (m_WindowPlayerCondition.IsOpen())
                    {
                        m_WindowPlayerCondition.Close();
                    }

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                }
                else if (m_Sprite[(int)eSprite.MENU_PANEL].IsInside(pos.x, pos.y, -0.5f, -0.5f, -0.2f, 0.15f) &&
                          !m_DisableInputPlateName)
                {
                    // Presses on the menu panel start the rename flow when it is idle; IsInside
                    // uses the four extra bound arguments to shape the hit area.
                    m_InputEnable = false;

                    RequestSelectRename();

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                }
            }
        }

        // Always passes control on, so UpdateInput ends by publishing whether input survived.
        return true;
    }

    //----------------------------------------------------------------------
    // 内部メソッド（ユーザー情報系）
    //----------------------------------------------------------------------
    private void GetUserData()
    {
        // With no forced match, the cache is filled from the single-player fields and overridden
        // with the tag fields when the current mode is TAG. With a forced match, GetUserDataMatch
        // does the same for that match.
        if (m_DispMatch == UserData.eMatch.NULL)
        {
            m_Name = MonoSingleton<UserData>.instance.NickName;
            m_NamePlateTitle = string.Empty;
            m_Money = MonoSingleton<UserData>.instance.GameMoney;
            m_Gold = MonoSingleton<UserData>.instance.SpecialMoney;
            m_Level = MonoSingleton<UserData>.instance.level;
            m_Spirit = MonoSingleton<UserData>.instance.ActionPoint;
            m_MaxSpirit = MonoSingleton<UserData>.instance.MaxActionPoint;
            m_Stamina = MonoSingleton<UserData>.instance.StaminaFullPoint;
            m_Type = MonoSingleton<UserData>.instance.Style;

            m_EventSpirit = MonoSingleton<UserData>.instance.EventActionPoint;
            m_EventMaxSpirit = MonoSingleton<UserData>.instance.MaxEventActionPoint;
            m_EventBurstPoint = MonoSingleton<UserData>.instance.EventBurstPoint;
            m_EventMaxBurstPoint = MonoSingleton<UserData>.instance.MaxEventBurstPoint;

            // In tag mode the name, title, level, stamina and style come from the tag fields;
            // money, ActionPoint and event values are shared.
            if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
            {
                m_Name = MonoSingleton<UserData>.instance.TagNickName;
                m_NamePlateTitle = "TEAM NAME";
                m_Level = MonoSingleton<UserData>.instance.TagLevel;
                m_Stamina = MonoSingleton<UserData>.instance.TagStaminaFullPoint;
                m_Type = MonoSingleton<UserData>.instance.TagStyle;
            }

            // Condition and level progress follow the same match choice.
            GetUserConditionData();
        }
        else
        {
            // The forced match also decides the condition data.
            GetUserDataMatch(m_DispMatch);
        }
    }

    /// <summary>
    /// Fills the display cache for match: common fields first, then name, title, level, stamina and
    /// style from the tag fields when match is TAG.
    /// </summary>
    private void GetUserDataMatch(UserData.eMatch match)
    {
        // Both branches fill the same common fields; match decides the tag overrides.
        if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
        {
            m_Name = MonoSingleton<UserData>.instance.TagNickName;
            m_NamePlateTitle = "TEAM NAME";
            m_Money = MonoSingleton<UserData>.instance.GameMoney;
            m_Gold = MonoSingleton<UserData>.instance.SpecialMoney;
            m_Level = MonoSingleton<UserData>.instance.level;
            m_Spirit = MonoSingleton<UserData>.instance.ActionPoint;
            m_MaxSpirit = MonoSingleton<UserData>.instance.MaxActionPoint;
            m_Stamina = MonoSingleton<UserData>.instance.StaminaFullPoint;
            m_Type = MonoSingleton<UserData>.instance.Style;

            m_EventSpirit = MonoSingleton<UserData>.instance.EventActionPoint;
            m_EventMaxSpirit = MonoSingleton<UserData>.instance.MaxEventActionPoint;
            m_EventBurstPoint = MonoSingleton<UserData>.instance.EventBurstPoint;
            m_EventMaxBurstPoint = MonoSingleton<UserData>.instance.MaxEventBurstPoint;

            // The tag override depends on match, not on GameMatchMode.
            if (match == UserData.eMatch.TAG)
            {

                m_Name = MonoSingleton<UserData>.instance.TagNickName;
                m_NamePlateTitle = "TEAM NAME";
                m_Level = MonoSingleton<UserData>.instance.TagLevel;
                m_Stamina = MonoSingleton<UserData>.instance.TagStaminaFullPoint;
                m_Type = MonoSingleton<UserData>.instance.TagStyle;
            }
        }
        else
        {
            m_Name = MonoSingleton<UserData>.instance.NickName;
            m_NamePlateTitle = string.Empty;
            m_Money = MonoSingleton<UserData>.instance.GameMoney;
            m_Gold = MonoSingleton<UserData>.instance.SpecialMoney;
            m_Level = MonoSingleton<UserData>.instance.level;
            m_Spirit = MonoSingleton<UserData>.instance.ActionPoint;
            m_MaxSpirit = MonoSingleton<UserData>.instance.MaxActionPoint;
            m_Stamina = MonoSingleton<UserData>.instance.StaminaFullPoint;
            m_Type = MonoSingleton<UserData>.instance.Style;

            m_EventSpirit = MonoSingleton<UserData>.instance.EventActionPoint;
            m_EventMaxSpirit = MonoSingleton<UserData>.instance.MaxEventActionPoint;
            m_EventBurstPoint = MonoSingleton<UserData>.instance.EventBurstPoint;
            m_EventMaxBurstPoint = MonoSingleton<UserData>.instance.MaxEventBurstPoint;

            if (match == UserData.eMatch.TAG)
            {

                m_Name = MonoSingleton<UserData>.instance.TagNickName;
                m_NamePlateTitle = "TEAM NAME";
                m_Level = MonoSingleton<UserData>.instance.TagLevel;
                m_Stamina = MonoSingleton<UserData>.instance.TagStaminaFullPoint;
                m_Type = MonoSingleton<UserData>.instance.TagStyle;
            }
        }

        // m_Condition and m_LevelUpProg are derived for the same match.
        GetUserConditionDataMatch(match);
    }

    private void GetUserConditionData()
    {
        // Chooses the match the same way as GetUserData, then derives condition and progress.
        if (m_DispMatch == UserData.eMatch.NULL)
        {
            GetUserConditionDataMatch(MonoSingleton<UserData>.instance.GameMatchMode);
        }
        else
        {
            GetUserConditionDataMatch(m_DispMatch);
        }
    }


    /// <summary>
    /// Sets m_Condition and m_LevelUpProg for SINGLE or TAG; any other match leaves both at their
    /// previous values.
    /// </summary>
    private void GetUserConditionDataMatch(UserData.eMatch match)
    {
        // 怪我
        if (match == UserData.eMatch.SINGLE)
        {
            // Hurt category 2 or more is shown as an injury condition.
            if (MonoSingleton<UserData>.instance.HurtCategory >= 2)
            {
                // Hurt categories 2, 3 and 4 map to COND_10, COND_11 and COND_12; anything higher
                // is clamped to COND_12.
                int hurtValue = MonoSingleton<UserData>.instance.HurtCategory - 2;
                // Clamps the offset to 0 to 2; for example, category 7 gives 5, which becomes 2.
                hurtValue = hurtValue >= 3 ? 2 : hurtValue < 0 ? 0 : hurtValue;
                m_Condition = (int)eCond.COND_10 + hurtValue;
            }
            else
            {
                // Without injury the damage condition is used, capped at COND_09, so values from
                // COND_10 upward come only from the injury branch.
                int conditionKind = MenuCommon.GetPlayerDamageCondition();
                m_Condition = (conditionKind < (int)eCond.COND_10) ? conditionKind : (int)eCond.COND_09;
            }
        }
        else if (match == UserData.eMatch.TAG)
        {
            // The tag partner uses the same mapping with TagHurtCategory and the partner's damage
            // condition.
            if (MonoSingleton<UserData>.instance.TagHurtCategory >= 2)
            {
                int hurtValue = MonoSingleton<UserData>.instance.TagHurtCategory - 2;
                hurtValue = hurtValue >= 3 ? 2 : hurtValue < 0 ? 0: hurtValue;
                m_Condition = (int)eCond.COND_10 + hurtValue;
            }
            else
            {
                int conditionKind = MenuCommon.GetPartnerDamageCondition();
                m_Condition = (conditionKind < (int)eCond.COND_10) ? conditionKind : (int)eCond.COND_09;
            }
        }


        // レスラーポイント
        if (match == UserData.eMatch.SINGLE)
        {
            // Finds the nearest threshold at or below the player's wrestler points (0 when none)
            // and the nearest above (the lower value when none), then reports progress between
            // them as a percentage. For example, thresholds 0, 100 and 300 with 150 points give
            // (150 − 100) / 200 × 100 = 25.
            int max_lv_num = MonoSingleton<AchievementInfo>.instance.GetListLvDataMax();
            int low_lv_point_value = 0;
            int high_lv_point_value = 0;

            // Points are compared with each level entry's Value.
            int ui_level_point = MonoSingleton<UserData>.instance.WrestlerPointTotal;

            // -1 marks that no threshold has been found yet; this assumes the values are not
            // negative.
            int low_lv_point_temp = -1;
            for (int i = 0; i < max_lv_num; i++)
            {
                AchievementInfoData data = MonoSingleton<AchievementInfo>.instance.GetListLvData(i);
                if (data.Value <= ui_level_point)
                {
                    if (low_lv_point_temp < 0)
                    {
                        low_lv_point_temp = data.Value;
                    }
                    else if ((ui_level_point - low_lv_point_temp) > (ui_level_point - data.Value))
                    {
                        low_lv_point_temp = data.Value;
                    }
                }
            }
            // With no threshold at or below the points, the lower bound stays 0.
            low_lv_point_value = (low_lv_point_temp >= 0) ? low_lv_point_temp : low_lv_point_value;

            // The second scan looks for the smallest threshold above the points.
            int high_lv_point_temp = -1;
            for (int i = 0; i < max_lv_num; i++)
            {
                AchievementInfoData data = MonoSingleton<AchievementInfo>.instance.GetListLvData(i);
                if (data.Value > ui_level_point)
                {
                    if (high_lv_point_temp < 0)
                    {
                        high_lv_point_temp = data.Value;
                    }
                    else if ((high_lv_point_temp - ui_level_point) > (data.Value - ui_level_point))
                    {
                        high_lv_point_temp = data.Value;
                    }
                }
            }
            // With no higher threshold, high equals low, which sends the result to 100 below.
            high_lv_point_value = (high_lv_point_temp >= 0) ? high_lv_point_temp : low_lv_point_value;

            // For example, at 400 points with a highest threshold of 300, high and low are both
            // 300 and progress is 100.
            m_LevelUpProg = (high_lv_point_value > low_lv_point_value) ? (float)(ui_level_point - low_lv_point_value) / (float)(high_lv_point_value - low_lv_point_value) * 100.0f : 100.0f;
        }
        else if (match == UserData.eMatch.TAG)
        {
            // Tag mode repeats the calculation with the tag level list and TagWrestlerPoint.
            int max_lv_num = MonoSingleton<AchievementInfo>.instance.GetTagListLvDataMax();
            int low_lv_point_value = 0;
            int high_lv_point_value = 0;

            int ui_level_point = MonoSingleton<UserData>.instance.TagWrestlerPoint;

            int low_lv_point_temp = -1;
            for (int i = 0; i < max_lv_num; i++)
            {
                AchievementInfoData data = MonoSingleton<AchievementInfo>.instance.GetTagListLvData(i);
                if (data.Value <= ui_level_point)
                {
                    if (low_lv_point_temp < 0)
                    {
                        low_lv_point_temp = data.Value;
                    }
                    else if ((ui_level_point - low_lv_point_temp) > (ui_level_point - data.Value))
                    {
                        low_lv_point_temp = data.Value;
                    }
                }
            }
            low_lv_point_value = (low_lv_point_temp >= 0) ? low_lv_point_temp : low_lv_point_value;

            int high_lv_point_temp = -1;
            for (int i = 0; i < max_lv_num; i++)
            {
                AchievementInfoData data = MonoSingleton<AchievementInfo>.instance.GetTagListLvData(i);
                if (data.Value > ui_level_point)
                {
                    if (high_lv_point_temp < 0)
                    {
                        high_lv_point_temp = data.Value;
                    }
                    else if ((high_lv_point_temp - ui_level_point) > (data.Value - ui_level_point))
                    {
                        high_lv_point_temp = data.Value;
                    }
                }
            }
            high_lv_point_value = (high_lv_point_temp >= 0) ? high_lv_point_temp : low_lv_point_value;

            m_LevelUpProg = (high_lv_point_value > low_lv_point_value) ? (float)(ui_level_point - low_lv_point_value) / (float)(high_lv_point_value - low_lv_point_value) * 100.0f : 100.0f;
        }
    }

    //----------------------------------------------------------------------
    // 内部メソッド（表示系）
    //----------------------------------------------------------------------
    private void ChangeDispRecoverTime()
    {
        // Splits the remaining recovery seconds for the two-digit widgets; hours are dropped. For
        // example, 3725 s gives 5 seconds and (62 % 60) = 2 minutes.
        int time = (int)m_RecoverRestTime;
        m_Second = time % 60;
        m_Minute = (time / 60) % 60;

        m_Number[(int)eNumber.SECOND].ChangeDisp(m_Second);
        m_Number[(int)eNumber.MINUTE].ChangeDisp(m_Minute);
    }

    private void ChangeDispRaidActionPoint()
    {
    }

    /// <summary>
    /// Shows or hides the plate sprite, the champion name text and the end-time numbers together.
    /// It uses an eLayout value minus START as an eSprite index, which works because both enums
    /// share values for their first seven entries.
    /// </summary>
    private void ChangeDispDailyChampionNamePlate()
    {
        if (!m_EnableDailyChampionNamePlate)
        {
            // Single-index range loops, as in Init.
            for (int i = (int)eLayout.PLATE_DAILY_CHAMPION_NAME; i <= (int)eLayout.PLATE_DAILY_CHAMPION_NAME; i++)
            {
                m_Sprite[i - (int)eLayout.START].SetVisible(false);
            }

            for (int i = (int)eText.NAME_DAILY_CHAMPION; i <= (int)eText.NAME_DAILY_CHAMPION; i++)
            {
                m_Text[i].SetVisible(false);
            }

            for (int i = (int)eNumber.DAILY_CHAMPION_TIME_MINUTE; i <= (int)eNumber.DAILY_CHAMPION_TIME_HOUR; i++)
            {
                m_Number[i].SetVisible(false);
            }
        }
        else
        {
            for (int i = (int)eLayout.PLATE_DAILY_CHAMPION_NAME; i <= (int)eLayout.PLATE_DAILY_CHAMPION_NAME; i++)
            {
                m_Sprite[i - (int)eLayout.START].SetVisible(true);
            }

            for (int i = (int)eText.NAME_DAILY_CHAMPION; i <= (int)eText.NAME_DAILY_CHAMPION; i++)
            {
                m_Text[i].SetVisible(true);
            }

            for (int i = (int)eNumber.DAILY_CHAMPION_TIME_MINUTE; i <= (int)eNumber.DAILY_CHAMPION_TIME_HOUR; i++)
            {
                m_Number[i].SetVisible(true);
            }

            // Only the hour and minute of the stored end time are shown. The name comes from
            // UserData, which SetDailyChampionNetBody updates when a response carries a champion.
            m_DailyChampionMinute = m_DailyChampionShipData.m_EndTime.Minute;
            m_DailyChampionHour = m_DailyChampionShipData.m_EndTime.Hour;

            // ネーム
            m_Text[(int)eText.NAME_DAILY_CHAMPION].SetText(MonoSingleton<UserData>.instance.DailyChampionNickName);

            // 制限時間
            m_Number[(int)eNumber.DAILY_CHAMPION_TIME_MINUTE].ChangeDisp(m_DailyChampionMinute);
            m_Number[(int)eNumber.DAILY_CHAMPION_TIME_HOUR].ChangeDisp(m_DailyChampionHour);
        }
    }

    //----------------------------------------------------------------------
    // 内部メソッド（通信）
    //----------------------------------------------------------------------
    private void UpdateCommunicationMainMenu()
    {
        // True only for the frame in which a response was applied.
        m_FinishMainMenuUpdate = false;

        // ヘッダーボタンの要求
        m_RecoverChangeTimer += Time.deltaTime;

        // タイマーを1秒ごとにカウントする。0になったら回復可能に見せておく
        if (m_RecoverChangeTimer >= 1.0f)
        {
            // Subtracting 1 instead of zeroing keeps the leftover fraction, so the countdowns stay
            // in step with real time at uneven frame rates.
            m_RecoverChangeTimer -= 1.0f;
            // Countdowns below 1 are left alone, and one that ticks to under 0.5 snaps to 0; for
            // example, 1.3 ticks to 0.3 and becomes 0.
            if (m_RecoverRestTime >= 1.0f)
            {
                m_RecoverRestTime -= 1.0f;
                if (m_RecoverRestTime < 0.5f)
                {
                    m_RecoverRestTime = 0.0f;
                }
                // The minute and second numbers are redrawn only while no periodic refresh is
                // queued or in flight.
                if (m_RecoverTask == eCommunicationTask.WAIT)
                {
                    ChangeDispRecoverTime();
                }
            }

            // The event timers only update cached minute and second values, which the owner reads
            // through the getters.
            if (m_EventRecoverRestTime >= 1.0f)
            {
                m_EventRecoverRestTime -= 1.0f;
                if (m_EventRecoverRestTime < 0.5f)
                {
                    m_EventRecoverRestTime = 0.0f;
                }

                int time = (int)m_EventRecoverRestTime;
                m_EventSecond = time % 60;
                m_EventMinute = (time / 60) % 60;
            }

            if (m_EventBurstRestTime >= 1.0f)
            {
                m_EventBurstRestTime -= 1.0f;
                if (m_EventBurstRestTime < 0.5f)
                {
                    m_EventBurstRestTime = 0.0f;
                }

                int time = (int)m_EventBurstRestTime;
                m_EventBurstSecond = time % 60;
                m_EventBurstMinute = (time / 60) % 60;
            }
        }

        //-----------------------
        // Main Menu
        //-----------------------
        switch (m_RecoverTask)
        {
            // WAIT counts down m_RecoverTimer. On expiry it queues a refresh when enabled, or
            // reschedules when disabled, so the timer does not stay expired.
            case eCommunicationTask.WAIT:
                // 定期更新チェック
                m_RecoverTimer -= Time.deltaTime;
                if (m_RecoverTimer <= 0.0f)
                {
                    if (m_EnableRecoverFlag)
                    {
                        m_RecoverTask = eCommunicationTask.REQUEST;
                    }
                    else
                    {
                        // タイミングを更新
                        SetCommunicationMainMenuTime();
                    }
                }
                break;

            // REQUEST waits while refresh is disabled or the server manager's continue flag is
            // set. The request kind follows the match mode, and m_MainMenuUpdateType travels as
            // its parameter.
            case eCommunicationTask.REQUEST:
                if (!m_EnableRecoverFlag)
                {
                    break;
                }

                if (MenuServerDataMan.GetComponent().IsContinueFlag())
                {
                    break;
                }

                // The task advances only when Request accepts; otherwise it retries on the next
                // Update.
                if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.SINGLE)
                {
                    if (MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_MAIN, (int)m_MainMenuUpdateType))
                    {
                        m_RecoverTask = eCommunicationTask.COMMUNICATION;
                    }
                }
                else if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
                {
                    if (MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_TAG_MAIN, (int)m_MainMenuUpdateType))
                    {
                        m_RecoverTask = eCommunicationTask.COMMUNICATION;
                    }
                }
                else
                {
                    // A mode other than SINGLE or TAG drops the request.
                    m_RecoverTask = eCommunicationTask.WAIT;
                }
                break;

            case eCommunicationTask.COMMUNICATION:
                // Applies the response once the manager reports completion. The User object and
                // recovery_time are read without a presence check. Every other key is optional and
                // keeps its earlier value when absent, except the series-event fields, card flags
                // and daily ranking, which are reset first.
                if (MenuServerDataMan.GetComponent().IsComplete())
                {
                    // The raw response is parsed with LitJson, and each section is handed to
                    // UserData.
                    var json = LitJson.JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
                    var body = json["User"].ToJson();
                    MonoSingleton<UserData>.instance.SetNetBody(body);
                    // UserTag is applied only when present.
                    if (MenuCommon.IsJsonDataContainsKey(json, "UserTag"))
                    {
                        var bodyTag = json["UserTag"].ToJson();
                        MonoSingleton<UserData>.instance.SetNetTagBody(bodyTag);
                    }

                    // Login-bonus items in the response are processed by the server manager.
                    MenuServerDataMan.GetComponent().AnalyzeLoginBonusGetItem();

                    // The recovery time arrives as whole seconds and feeds the 1-second countdown.
                    m_RecoverRestTime = (int)json["recovery_time"];

                    // Negative event times are clamped to 0 before being split into minutes and
                    // seconds.
                    if (MenuCommon.IsJsonDataContainsKey(json, "event_recovery_time"))
                    {
                        m_EventRecoverRestTime = (int)json["event_recovery_time"];
                        if (m_EventRecoverRestTime < 0.0f)
                        {
                            m_EventRecoverRestTime = 0.0f;
                        }
                        int time = (int)m_EventRecoverRestTime;
                        m_EventSecond = time % 60;
                        m_EventMinute = (time / 60) % 60;
                    }

                    if (MenuCommon.IsJsonDataContainsKey(json, "event_burst_time"))
                    {
                        m_EventBurstRestTime = (int)json["event_burst_time"];
                        if (m_EventBurstRestTime < 0.0f)
                        {
                            m_EventBurstRestTime = 0.0f;
                        }
                        int time = (int)m_EventBurstRestTime;
                        m_EventBurstSecond = time % 60;
                        m_EventBurstMinute = (time / 60) % 60;
                    }

                    // BuyAp needs at least two entries to change the recharge prices, which are
                    // also passed to the recharge window; a third entry sets the event price. For
                    // example, [1, 5, 3] sets all three, and a one-entry array changes nothing.
                    if (MenuCommon.IsJsonDataContainsKey(json, "BuyAp"))
                    {
                        int num = json["BuyAp"].Count;
                        if (num >= 2)
                        {
                            m_BuyRechargeAP = (int)json["BuyAp"][0];
                            m_BuyMaxAP = (int)json["BuyAp"][1];
                            m_WindowRecharge.SetBuyAPPrice(m_BuyRechargeAP, m_BuyMaxAP);
                            if (num >= 3)
                            {
                                m_BuyEventAP = (int)json["BuyAp"][2];
                            }
                        }
                    }
                    // Training and shop costs are replaced only by the keys present.
                    if (MenuCommon.IsJsonDataContainsKey(json, "training_ap"))
                    {
                        m_PlayTrainingAP = (int)json["training_ap"];
                    }
                    if (MenuCommon.IsJsonDataContainsKey(json, "training_money"))
                    {
                        m_PlayTrainingNJG = (int)json["training_money"];
                    }
                    if (MenuCommon.IsJsonDataContainsKey(json, "buy_super_star"))
                    {
                        m_BuyStarNJG = (int)json["buy_super_star"];
                    }
                    if (MenuCommon.IsJsonDataContainsKey(json, "buy_super_star_num"))
                    {
                        m_BuyStarNum = (int)json["buy_super_star_num"];
                    }
                    if (MenuCommon.IsJsonDataContainsKey(json, "buy_slot_one_rank_up"))
                    {
                        m_BuySlotLevelChance = (int)json["buy_slot_one_rank_up"];
                    }
                    if (MenuCommon.IsJsonDataContainsKey(json, "buy_slot_two_rank_up"))
                    {
                        m_BuySlotLevelSuperChance = (int)json["buy_slot_two_rank_up"];
                    }

                    if (MenuCommon.IsJsonDataContainsKey(json, "server_time"))
                    {
                        m_ServerTimeUnix = (int)json["server_time"];
                        // server_time is Unix seconds. Adding them to the Unix epoch in UTC and
                        // converting to device local time gives m_ServerTime, whose hour sets
                        // LastServerHour and the time bonus rate.
                        m_ServerTime = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(m_ServerTimeUnix).ToLocalTime();
                        MonoSingleton<RegulationBattleInfo>.instance.CheckEnableTodaySpecialParts(m_ServerTime);
						MonoSingleton<UserData>.instance.LastServerHour = m_ServerTime.Hour;
						MonoSingleton<UserData>.instance.TimeBonusRate = BattleConst.GetTimeBonusExp(m_ServerTime.Hour);
                    }

                    // The shop list is rebuilt from scratch whenever the key is present and left
                    // as is otherwise.
                    if (MenuCommon.IsJsonDataContainsKey(json, "SetItemCampaign"))
                    {
                        // The count is stored separately and bounds GetWrestlerSetShopData.
                        m_WrestlerSetShopListNum = json["SetItemCampaign"].Count;

                        m_WrestlerSetShopList.Clear();
                        for (int i = 0; i < m_WrestlerSetShopListNum; i++)
                        {
                            WrestlerSetShopData shopData = new WrestlerSetShopData();
                            shopData.m_EnableBuyFlag = (bool)json["SetItemCampaign"][i]["is_purchase"];
                            shopData.m_SaleType = (int)json["SetItemCampaign"][i]["id"];
                            shopData.m_RemainTime = (int)json["SetItemCampaign"][i]["rest_time"];

                            m_WrestlerSetShopList.Add(shopData);
                        }
                    }

                    // Each series-event value is reset before its optional read, so an absent key
                    // clears the previous event.
                    m_SeriesEventID = 0;
                    if (MenuCommon.IsJsonDataContainsKey(json, "series_event_id"))
                    {
                        m_SeriesEventID = (int)json["series_event_id"];
                    }

                    m_SeriesEventCategory = 0;
                    if (MenuCommon.IsJsonDataContainsKey(json, "series_event_category"))
                    {
                        m_SeriesEventCategory = (int)json["series_event_category"];
                    }

                    // Tag-series and card flags follow the same reset-then-read pattern.
                    m_SeriesEventTag = false;
                    if (MenuCommon.IsJsonDataContainsKey(json, "series_event_is_tag"))
                    {
                        m_SeriesEventTag = (bool)json["series_event_is_tag"];
                    }

                    m_SeriesEventGroupID = 0;
                    if (MenuCommon.IsJsonDataContainsKey(json, "series_event_group_id"))
                    {
                        m_SeriesEventGroupID = (int)json["series_event_group_id"];
                    }

                    m_SeriesEventLoseCount = 0;
                    if (MenuCommon.IsJsonDataContainsKey(json, "series_event_lose_count"))
                    {
                        m_SeriesEventLoseCount = (int)json["series_event_lose_count"];
                    }

                    m_SeriesEventLoseMax = 0;
                    if (MenuCommon.IsJsonDataContainsKey(json, "series_event_limit_lose_count"))
                    {
                        m_SeriesEventLoseMax = (int)json["series_event_limit_lose_count"];
                    }

                    m_IsNewCard = false;
                    if (MenuCommon.IsJsonDataContainsKey(json, "is_new_card"))
                    {
                        m_IsNewCard = (bool)json["is_new_card"];
                    }

                    m_IsCompleteCard = false;
                    if (MenuCommon.IsJsonDataContainsKey(json, "is_complete_card"))
                    {
                        m_IsCompleteCard = (bool)json["is_complete_card"];
                    }

                    // The daily ranking is cleared on every response and filled only when present.
                    m_DailyChampionShipData.Clear();
                    if (MenuCommon.IsJsonDataContainsKey(json, "daily_ranking"))
                    {
                        m_DailyChampionShipData.m_OpenStage = (int)json["daily_ranking"]["open_stage"];
                        m_DailyChampionShipData.m_IsChampion = (bool)json["daily_ranking"]["is_champion"];
                        m_DailyChampionShipData.m_IsPreChampion = (bool)json["daily_ranking"]["is_pre_champion"];
                        m_DailyChampionShipData.m_IsChallenge = (bool)json["daily_ranking"]["is_challenge"];
                        // end_time is a count of seconds, split below into a time of day.
                        m_DailyChampionShipData.m_EndTimeSecond = (int)json["daily_ranking"]["end_time"];


                        // end_time seconds become a time of day: 90061 s gives hour (25 % 24) = 1,
                        // minute (1501 % 60) = 1 and second 1.
                        int hour = (m_DailyChampionShipData.m_EndTimeSecond / (60 * 60)) % 24;
                        int minute = (m_DailyChampionShipData.m_EndTimeSecond / 60) % 60;
                        int second = m_DailyChampionShipData.m_EndTimeSecond % 60;
                        // The date part is fixed at year 1, so only the clock is meaningful.
                        m_DailyChampionShipData.m_EndTime = new DateTime(1, 1, 1, hour, minute, second);

                        // チャンピオン情報
                        if (MenuCommon.IsJsonDataContainsKey(json["daily_ranking"], "champion") && json["daily_ranking"]["champion"] != null)
                        {
                            // A champion block is read only when present and not JSON null.
                            m_DailyChampionShipData.m_Champion = new DailyChampionData();
                            m_DailyChampionShipData.m_Champion.m_ID = (int)json["daily_ranking"]["champion"]["id"];
                            m_DailyChampionShipData.m_Champion.m_UserID = (int)json["daily_ranking"]["champion"]["user_id"];
                            m_DailyChampionShipData.m_Champion.m_Category = (int)json["daily_ranking"]["champion"] ["category"];
                            m_DailyChampionShipData.m_Champion.m_Number = (int)json["daily_ranking"] ["champion"] ["number"];
                            m_DailyChampionShipData.m_Champion.m_NickName = (string)json["daily_ranking"] ["champion"] ["nickname"];
                            string startAt = (string)json["daily_ranking"]["champion"]["start_at"];
                            // The start and end timestamps are parsed with DateTime.Parse under
                            // the device culture.
                            m_DailyChampionShipData.m_Champion.m_StartAt = DateTime.Parse(startAt);
                            string endAt = (string)json["daily_ranking"]["champion"]["end_at"];
                            m_DailyChampionShipData.m_Champion.m_EndAt = DateTime.Parse(endAt);
                            string wrestler = (string)json["daily_ranking"]["champion"]["wrestler"];
                            m_DailyChampionShipData.m_Champion.m_Wrestler = wrestler;

                            // The champion's nickname, number and wrestler also go into UserData
                            // for the name plate.
                            MonoSingleton<UserData>.instance.SetDailyChampionNetBody(wrestler, m_DailyChampionShipData.m_Champion.m_Number, m_DailyChampionShipData.m_Champion.m_NickName);
                        }
                    }

                    // Regulation data learns which series event is open after every response.
                    MonoSingleton<RegulationBattleInfo>.instance.SetOpenSeriesEventID(m_SeriesEventID, m_SeriesEventCategory, m_SeriesEventGroupID);

                    // タイミングを更新
                    SetCommunicationMainMenuTime(true);

                    // 通信が終わったら画面を更新する
                    m_RequestChangeDispFlag = true;

                    // Clearing the continue flag lets the other tasks, which wait in REQUEST while
                    // it is set, proceed.
                    MenuServerDataMan.GetComponent().ClearContinueFlag();

                    // WAIT resumes counting down the newly scheduled m_RecoverTimer.
                    m_RecoverTask = eCommunicationTask.WAIT;

                    // The owner can poll GetFinishMainMenuUpdate for this frame only.
                    m_FinishMainMenuUpdate = true;
                }
                break;
        }

        // The redraw runs after the task switch, so a response is shown in the frame it arrives;
        // the condition window is also asked to recheck its buttons.
        if (m_RequestChangeDispFlag)
        {
            m_RequestChangeDispFlag = false;

            ChangeDisp(m_Mode);
            m_WindowPlayerCondition.RequestCheckDispButton();
        }

        // ゲージ表示のオフを対策（ゲージのオフはしない）
        if (!m_GaugeMeter[(int)eGaugeMeter.STAMINA].GetVisible() || !m_GaugeMeter[(int)eGaugeMeter.WRESTLER_POINT].GetVisible())
        {
            // ChangeDispProc hides both meters, and this re-enables them in the same Update that
            // redraws.
            m_GaugeMeter[(int)eGaugeMeter.STAMINA].SetVisible(true);
            m_GaugeMeter[(int)eGaugeMeter.WRESTLER_POINT].SetVisible(true);
        }
    }

    /// <summary>
    /// Sends the heal request for the displayed or current match and redraws when it completes.
    /// Periodic refresh is paused while it is in flight.
    /// </summary>
    private void UpdateCommunicationRehabilitation()
    {
        // The finish flag lasts only for the frame in which the response completed.
        m_RehabilitationFinish = false;

        switch (m_RehabilitationTask)
        {
            case eCommunicationTask.WAIT:
                break;

            case eCommunicationTask.REQUEST:
                {
                    // Waits while the server manager's continue flag is set.
                    if (MenuServerDataMan.GetComponent().IsContinueFlag())
                    {
                        return;
                    }

                    // The forced display match wins over the game mode, as in
                    // SetCommunicationRehabilitation.
                    UserData.eMatch match = UserData.eMatch.NULL;
                    if (m_DispMatch == UserData.eMatch.NULL)
                    {
                        match = MonoSingleton<UserData>.instance.GameMatchMode;
                    }
                    else
                    {
                        match = m_DispMatch;
                    }
                    if (match == UserData.eMatch.TAG)
                    {
                        if (MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_PARTNER_SELECT_REHABILITATION, 0, 0))
                        {
                            // Periodic refresh is paused while this request is in flight and
                            // resumed with a forced refresh afterwards.
                            SetEnableCommunicationMainMenu(false);
                            m_RehabilitationTask = eCommunicationTask.COMMUNICATION;
                        }
                    }
                    else
                    {
                        if (MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_REHABILITATION, 0, 0))
                        {
                            SetEnableCommunicationMainMenu(false);
                            m_RehabilitationTask = eCommunicationTask.COMMUNICATION;
                        }
                    }
                }
                break;

            case eCommunicationTask.COMMUNICATION:
                // On completion the header and condition window redraw from the updated UserData.
                if (MenuServerDataMan.GetComponent().IsComplete())
                {
                    ChangeDisp(m_Mode);
                    m_WindowPlayerCondition.SetNewDisp();

                    MenuServerDataMan.GetComponent().ClearContinueFlag();

                    // Forcing a refresh pulls fresh timers and prices right after the heal.
                    SetEnableCommunicationMainMenu(true, true);

                    m_RehabilitationTask = eCommunicationTask.WAIT;

                    // Readable through IsRehabilitationFinish for this frame only.
                    m_RehabilitationFinish = true;
                }
                break;
        }
    }

    /// <summary>
    /// Sends the consume-item request for m_UseConsumeItem, chosen by a selection flow, using the
    /// single or tag variant for the displayed match.
    /// </summary>
    private void UpdateCommunicationUseConsumeItem()
    {
        m_UseConsumeItemFinish = false;

        switch (m_UseConsumeItemTask)
        {
            case eCommunicationTask.WAIT:
                break;

            case eCommunicationTask.REQUEST:
                {
                    if (MenuServerDataMan.GetComponent().IsContinueFlag())
                    {
                        return;
                    }

                    // The request is dropped when the flag for the matching point is set and that
                    // point is already full.
                    if (m_UseConsumeItemSpirit && MonoSingleton<UserData>.instance.ActionPoint >= MonoSingleton<UserData>.instance.MaxActionPoint)
                    {
                        m_UseConsumeItemTask = eCommunicationTask.WAIT;
                    }
                    else if (m_UseConsumeItemEvent && MonoSingleton<UserData>.instance.EventActionPoint >= MonoSingleton<UserData>.instance.MaxEventActionPoint)
                    {
                        m_UseConsumeItemTask = eCommunicationTask.WAIT;
                    }
                    else
                    {
                        // The target match is chosen as in the rehabilitation task.
                        UserData.eMatch match = UserData.eMatch.NULL;
                        if (m_DispMatch == UserData.eMatch.NULL)
                        {
                            match = MonoSingleton<UserData>.instance.GameMatchMode;
                        }
                        else
                        {
                            match = m_DispMatch;
                        }
                        if (match == UserData.eMatch.SINGLE)
                        {
                            if (MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_USE_CONSUME_ITEM, m_UseConsumeItem, 0))
                            {
                                SetEnableCommunicationMainMenu(false);
                                m_UseConsumeItemTask = eCommunicationTask.COMMUNICATION;
                            }
                        }
                        else
                        {
                            if (MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_USE_TAG_CONSUME_ITEM, m_UseConsumeItem, 0))
                            {
                                SetEnableCommunicationMainMenu(false);
                                m_UseConsumeItemTask = eCommunicationTask.COMMUNICATION;
                            }
                        }
                    }
                }
                break;

            case eCommunicationTask.COMMUNICATION:
                if (MenuServerDataMan.GetComponent().IsComplete())
                {
                    ChangeDisp(m_Mode);
                    m_WindowPlayerCondition.SetNewDisp();

                    MenuServerDataMan.GetComponent().ClearContinueFlag();

                    // Refresh resumes with an immediate forced update after the item is used.
                    SetEnableCommunicationMainMenu(true, true);

                    m_UseConsumeItemTask = eCommunicationTask.WAIT;

                    m_UseConsumeItemFinish = true;
                }
                break;
        }
    }

    /// <summary>
    /// Sends the event-point purchase, unless event ActionPoint is already full, in which case the
    /// request is dropped.
    /// </summary>
    private void UpdateCommunicationRechargeEvent()
    {
        m_RechargeEventFinish = false;

        switch (m_RechargeEventTask)
        {
            case eCommunicationTask.WAIT:
                break;

            case eCommunicationTask.REQUEST:
                {
                    if (MenuServerDataMan.GetComponent().IsContinueFlag())
                    {
                        return;
                    }

                    // The full check runs when the request is about to be sent, not when it was
                    // queued.
                    if (MonoSingleton<UserData>.instance.EventActionPoint >= MonoSingleton<UserData>.instance.MaxEventActionPoint)
                    {
                        m_RechargeEventTask = eCommunicationTask.WAIT;
                    }
                    else
                    {
                        // On acceptance, periodic refresh pauses until the response is applied.
                        if (MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_BUY_EVENT_ACTION_POINT, 0, 0))
                        {
                            SetEnableCommunicationMainMenu(false);
                            m_RechargeEventTask = eCommunicationTask.COMMUNICATION;
                        }
                    }
                }
                break;

            case eCommunicationTask.COMMUNICATION:
                if (MenuServerDataMan.GetComponent().IsComplete())
                {
                    ChangeDisp(m_Mode);
                    m_WindowPlayerCondition.SetNewDisp();

                    MenuServerDataMan.GetComponent().ClearContinueFlag();

                    SetEnableCommunicationMainMenu(true, true);

                    m_RechargeEventTask = eCommunicationTask.WAIT;

                    m_RechargeEventFinish = true;
                }
                break;
        }
    }

    /// <summary>
    /// Sends the rename for the current game mode. UserData already holds the new name; on
    /// completion the header redraws. This task has no finish flag.
    /// </summary>
    private void UpdateCommunicationRename()
    {
        switch (m_RenameTask)
        {
            case eCommunicationTask.WAIT:
                break;

            case eCommunicationTask.REQUEST:
                {
                    if (MenuServerDataMan.GetComponent().IsContinueFlag())
                    {
                        return;
                    }

                    // The request kind follows GameMatchMode, not m_DispMatch.
                    if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.SINGLE)
                    {
                        if (MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA, 0, 0))
                        {
                            SetEnableCommunicationMainMenu(false);
                            m_RenameTask = eCommunicationTask.COMMUNICATION;
                        }
                    }
                    else if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
                    {
                        if (MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_TAG_DATA, 0, 0))
                        {
                            SetEnableCommunicationMainMenu(false);
                            m_RenameTask = eCommunicationTask.COMMUNICATION;
                        }
                    }
                    else
                    {
                        // Any other mode drops the request.
                        m_RenameTask = eCommunicationTask.WAIT;
                    }
                }
                break;

            case eCommunicationTask.COMMUNICATION:
                if (MenuServerDataMan.GetComponent().IsComplete())
                {
                    // Only a successful response redraws the header.
                    if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
                    {
                        ChangeDisp(m_Mode);

                        MenuServerDataMan.GetComponent().ClearContinueFlag();

                        SetEnableCommunicationMainMenu(true, true);

                        m_RenameTask = eCommunicationTask.WAIT;
                    }
                    else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.MAIN_MENU_RENAME))
                    {
                        // On failure the task stays in COMMUNICATION until ErrorWait reports the
                        // error handling for this menu as done; the header is not redrawn.
                        MenuServerDataMan.GetComponent().ClearContinueFlag();

                        SetEnableCommunicationMainMenu(true, true);

                        m_RenameTask = eCommunicationTask.WAIT;
                    }
                }
                break;
        }
    }

    //----------------------------------------------------------------------
    // 内部メソッド（メッセージ表示系）
    //----------------------------------------------------------------------
    private void RequestDispMessage(string text)
    {
        // Ignored while a notice is already showing, so the first text wins.
        if (m_MessageProcess == eMessageProcess.WAIT)
        {
            m_MessageProcess = eMessageProcess.INIT;
            m_MessageText = text;
        }
    }

    private void RequestSelectMassage()
    {
        // Every flow starts from its first option; a call during a running flow is ignored.
        if (m_MassageProcess == eMassageProcess.WAIT)
        {
            m_MassageProcess = eMassageProcess.INIT;
            m_Massage = eMassage.ITEM_MASSAGE_1;
        }
    }

    private void RequestSelectRehabilitation()
    {
        // The rehabilitation flow starts at the first rehabilitation item.
        if (m_RehabilitationProcess == eRehabilitationProcess.WAIT)
        {
            m_RehabilitationProcess = eRehabilitationProcess.INIT;
            m_Rehabilitation = eRehabilitation.ITEM_REHABILITATION_1;
        }
    }

    private void RequestSelectRecharge()
    {
        // The recharge flow starts at the first stamina drink.
        if (m_RechargeProcess == eRechargeProcess.WAIT)
		{
            m_RechargeProcess = eRechargeProcess.INIT;
            m_Recharge = eRecharge.ITEM_STAMINA_DRINK_1;
        }
    }

    private void RequestSelectRechargeEvent()
    {
        // The event-recharge flow starts at the first event drink.
        if (m_RechargeEventProcess == eRechargeProcess.WAIT)
        {
            m_RechargeEventProcess = eRechargeProcess.INIT;
            m_RechargeEvent = eRechargeEvent.ITEM_EVENT_DRINK_1;
        }
    }

    private void RequestSelectRename()
    {
        // Called from the name-panel tap in UpdateInputInside.
        if (m_RenameProcess == eRenameProcess.WAIT)
        {
            m_RenameProcess = eRenameProcess.INIT;
        }
    }

    /// <summary>
    /// Chooses the delay until the next periodic refresh: the 120-second base, shortened to the
    /// recovery time while ActionPoint is below max. For series-event category 3 it is shortened
    /// further to any positive event recovery or burst time. For example, AP 3/5, recovery 45 s,
    /// event recovery 30 s and burst 0 give 30 s.
    /// </summary>
    private void SetCommunicationMainMenuTime(bool debug = false)
    {
        float restTime = SERVER_UPDATA_TIME;
        // With ActionPoint full, the recovery time is ignored and the base period is kept.
        if (((MonoSingleton<UserData>.instance.ActionPoint < MonoSingleton<UserData>.instance.MaxActionPoint) && m_RecoverRestTime < SERVER_UPDATA_TIME))
        {
            // (行動力が)最大値に達していなければリカバリー時間が最大値より小さかったら回復タイマーを使う
            restTime = m_RecoverRestTime;
        }

        if (m_SeriesEventCategory == 3)
        {
            // レイドバトルの場合はアクションポイントとバーストポイントの回復時間から時間を決定する
            if (m_EventRecoverRestTime > 0.0f && restTime > m_EventRecoverRestTime)
            {
                restTime = m_EventRecoverRestTime;
            }

            if (m_EventBurstRestTime > 0.0f && restTime > m_EventBurstRestTime)
            {
                restTime = m_EventBurstRestTime;
            }
        }

        // The flag only adds the log line; the scheduling is identical.
        if (debug)
        {
            Debug.Log("次の定期更新までの時間[" + restTime
               + "] 基本時間[" + SERVER_UPDATA_TIME
               + "] 行動力回復まで[" + m_RecoverRestTime
               + "] レイド回復まで[" + m_EventRecoverRestTime
               + "] バースト終了まで[" + m_EventBurstRestTime
               + "] 期間イベcategory[" + m_SeriesEventCategory
               + "] 行動力[" + MonoSingleton<UserData>.instance.ActionPoint + "/" + MonoSingleton<UserData>.instance.MaxActionPoint
               + "] レイド行動力[" + MonoSingleton<UserData>.instance.EventActionPoint + "/" + MonoSingleton<UserData>.instance.MaxEventActionPoint + "]");
        }
        // The WAIT branch of UpdateCommunicationMainMenu counts this down.
        m_RecoverTimer = restTime;
    }

    /// <summary>
    /// Rejects values outside 0 to MAX minus 1 with a warning and keeps the previous mark; the new
    /// mark appears on the next ChangeDisp.
    /// </summary>
    public void SetBGMarkType(eBGMarkType type)
    {
        // Comparing the enum with 0 catches negative values cast into the type.
        if (type < 0 || eBGMarkType.MAX <= type)
        {
            Debug.LogWarning("無効な背景チャンピオンロゴの指定 : type[" + type + "] max[" + (int)eBGMarkType.MAX + "]");
            return;
        }

        m_BGMarkType = type;
    }


    /// <summary>
    /// Server-supplied cost from training_ap, 1 until a response carries it.
    /// </summary>
    public int GetPlayTrainingAP()
    {
        return m_PlayTrainingAP;
    }

    /// <summary>
    /// From training_money, 3 until supplied.
    /// </summary>
    public int GetPlayTrainingNJG()
    {
        return m_PlayTrainingNJG;
    }

    /// <summary>
    /// From buy_super_star, 3 until supplied.
    /// </summary>
    public int GetBuyStarNJG()
    {
        return m_BuyStarNJG;
    }

    /// <summary>
    /// From buy_super_star_num, 3 until supplied.
    /// </summary>
    public int GetBuyStarNum()
    {
        return m_BuyStarNum;
    }

    /// <summary>
    /// From buy_slot_one_rank_up, 1 until supplied.
    /// </summary>
    public int GetBuySlotLevelChanceNJG()
    {
        return m_BuySlotLevelChance;
    }

    /// <summary>
    /// From buy_slot_two_rank_up, 2 until supplied.
    /// </summary>
    public int GetBuySlotLevelSuperChanceNJG()
    {
        return m_BuySlotLevelSuperChance;
    }

    /// <summary>
    /// True only during the frame in which a periodic refresh response was applied.
    /// </summary>
    public bool GetFinishMainMenuUpdate()
    {
        return m_FinishMainMenuUpdate;
    }

    /// <summary>
    /// Cached from UserData by the GetUserData methods.
    /// </summary>
    public int GetEventSpirit()
    {
        return m_EventSpirit;
    }

    public int GetEventMaxSpirit()
    {
        return m_EventMaxSpirit;
    }

    /// <summary>
    /// Ticked down once a second by UpdateCommunicationMainMenu and reset from each response.
    /// </summary>
    public int GetEventSecond()
    {
        return m_EventSecond;
    }

    public int GetEventMinute()
    {
        return m_EventMinute;
    }

    /// <summary>
    /// Cached from UserData with the other event values.
    /// </summary>
    public int GetEventBurstPoint()
    {
        return m_EventBurstPoint;
    }

    public int GetEventMaxBurstPoint()
    {
        return m_EventMaxBurstPoint;
    }

    /// <summary>
    /// Burst minutes and seconds come from the event_burst_time countdown.
    /// </summary>
    public int GetEventBurstSecond()
    {
        return m_EventBurstSecond;
    }

    public int GetEventBurstMinute()
    {
        return m_EventBurstMinute;
    }

    public bool IsOpenPlayerConditionWindow()
    {
        // True while the condition window is open or animating.
        return m_WindowPlayerCondition.IsClose() ? false : true;
    }
    

    //----------------------------------------------------------------------
    // 定数
    //----------------------------------------------------------------------
    private const float SERVER_UPDATA_TIME = 120.0f;
    /// <summary>
    /// ActionPoint needed to heal an injury, meaning a hurt category of 2 or more.
    /// </summary>
    private const int HEAL_HURT_POINT = 3;
    /// <summary>
    /// ActionPoint needed to improve a condition of 1 or more when there is no injury.
    /// </summary>
    private const int HEAL_CONDITION_POINT = 1;


    //----------------------------------------------------------------------
    // メンバ変数
    //----------------------------------------------------------------------
    GameObject m_Gui;
    /// <summary>
    /// Container for the buttons, created in Init.
    /// </summary>
    GameObject m_Btn;

    // スプライト
    GameSpriteMan.SpriteInit[] m_SpriteInit;
    /// <summary>
    /// Header sprites indexed by eSprite; the rename pieces are reparented to WINDOW_RENAME_02.
    /// </summary>
    GameSprite2D[] m_Sprite;
    /// <summary>
    /// Its length is m_SpriteBGMax for the current background type; InitBG sets it to null between
    /// release and rebuild.
    /// </summary>
    GameSprite2D[] m_SpriteBG;

    // ボタン
    GameSpriteMan.SpriteInit[] m_BtnSpriteInit;
    /// <summary>
    /// Indexed by eButton; the dialog buttons live under the common window's root.
    /// </summary>
    GameButton[] m_Button;

    // フォント
    GameFont[] m_Text;

    /// <summary>
    /// The widget arrays are indexed by their own enums and created only in Init.
    /// </summary>
    NumberBase[] m_Number;
    GaugeMarkBase[] m_GaugeMark;
    GaugeMeterBase[] m_GaugeMeter;
    IconBase[] m_Icon;

    /// <summary>
    /// One instance of each window, created in Init and reused by Reinit.
    /// </summary>
    WindowRecharge m_WindowRecharge;
    WindowPlayerCondition m_WindowPlayerCondition;
    WindowCommon m_WindowCommon;

    /// <summary>
    /// Non-null only while the system keyboard is open for the rename field.
    /// </summary>
    TouchScreenKeyboard m_Keyboard;
    /// <summary>
    /// Marks that a keyboard result must still be collected in INPUT.
    /// </summary>
    bool m_InputKeyboard;
    /// <summary>
    /// Name being edited; cleared when the flow ends or restarts.
    /// </summary>
    string m_ChangeName;
    /// <summary>
    /// Gates UpdateInput; set at the end of Init and Reinit.
    /// </summary>
    bool m_InitFlag;
    /// <summary>
    /// Layers handed to every widget; Reinit changes them for the next screen.
    /// </summary>
    GameSpriteMan.eLayer m_InitLayer;
    GameSpriteMan.eLayer m_InitLayerBG;
    /// <summary>
    /// Token for a single pass: set from enable at the start of UpdateInput and cleared by
    /// whichever handler consumes a press, so later handlers ignore it.
    /// </summary>
    bool m_InputEnable;
    /// <summary>
    /// Set through SetDisableInput, it forces the token off at the next UpdateInput.
    /// </summary>
    bool m_DisableInput;

    /// <summary>
    /// Compared with "Purchase" by the recharge flows.
    /// </summary>
    string m_SceneName;

    /// <summary>
    /// Display mode of the last ChangeDisp, reused for redraws after server responses.
    /// </summary>
    eMode m_Mode;
    /// <summary>
    /// Type of the background currently built; InitBG compares it with the requested type.
    /// </summary>
    eBGType m_BGType;
    eBackType m_BackType;

    // 行動力
    bool m_RequestRechargeFlag;

    // 背景
    int m_SpriteBGMax;

    // サーバー
    int m_BuyRechargeAP;
    /// <summary>
    /// Recharge prices from BuyAp; m_BuyMaxAP is only forwarded to the recharge window.
    /// </summary>
    int m_BuyMaxAP;
    int m_BuyEventAP;
    int m_PlayTrainingAP;
    int m_PlayTrainingNJG;
    int m_BuyStarNJG;
    int m_BuyStarNum;
    int m_BuySlotLevelChance;
    int m_BuySlotLevelSuperChance;
    /// <summary>
    /// Forced display match; NULL means follow GameMatchMode.
    /// </summary>
    UserData.eMatch m_DispMatch;
	/// <summary>
	/// Whole seconds from server_time.
	/// </summary>
	int m_ServerTimeUnix;
	/// <summary>
	/// Local-time form of m_ServerTimeUnix.
	/// </summary>
	DateTime m_ServerTime;
	/// <summary>
	/// Series-event data from the last response; category 3 changes the refresh schedule.
	/// </summary>
	int m_SeriesEventID;
	int m_SeriesEventCategory;
    bool m_SeriesEventTag;
    int m_SeriesEventGroupID;
    int m_SeriesEventLoseCount;
    int m_SeriesEventLoseMax;
    /// <summary>
    /// Card flags from the last response, clearable by the owner.
    /// </summary>
    bool m_IsNewCard;
    bool m_IsCompleteCard;

    /// <summary>
    /// Stored by SetEnableRaidEventActionPoint.
    /// </summary>
    bool m_EnableRaidEventActionPoint;

    /// <summary>
    /// Whether the daily champion plate is shown.
    /// </summary>
    bool m_EnableDailyChampionNamePlate;

    /// <summary>
    /// Per-target masks set by SetDisableInputPoint.
    /// </summary>
    bool m_DisableInputBack;
    bool m_DisableInputBuyCoin;
    bool m_DisableInputIconCondition;
    bool m_DisableInputPlateName;

    /// <summary>
    /// Daily ranking from the last response.
    /// </summary>
    DailyChampionShipData m_DailyChampionShipData;

    /// <summary>
    /// Rebuilt from each SetItemCampaign array.
    /// </summary>
    List<WrestlerSetShopData> m_WrestlerSetShopList;
    /// <summary>
    /// Count of the last SetItemCampaign array, used as the bound in GetWrestlerSetShopData.
    /// </summary>
    int m_WrestlerSetShopListNum;

    /// <summary>
    /// Whether periodic refresh may send requests.
    /// </summary>
    bool m_EnableRecoverFlag;
    /// <summary>
    /// Seconds until the next periodic refresh is due.
    /// </summary>
    float m_RecoverTimer;
    /// <summary>
    /// State of the periodic refresh task.
    /// </summary>
    eCommunicationTask m_RecoverTask;
    /// <summary>
    /// Parameter of the next periodic refresh request.
    /// </summary>
    eMainMenuUpdateType m_MainMenuUpdateType;
    /// <summary>
    /// True only during the frame in which a response was applied.
    /// </summary>
    bool m_FinishMainMenuUpdate;

    /// <summary>
    /// Set by a response so the redraw happens at the end of the same Update.
    /// </summary>
    bool m_RequestChangeDispFlag;
    /// <summary>
    /// Seconds until the next ActionPoint recovery, as reported by the server and ticked locally.
    /// </summary>
    float m_RecoverRestTime;
    /// <summary>
    /// Event recovery and burst countdowns in seconds.
    /// </summary>
    float m_EventRecoverRestTime;
    float m_EventBurstRestTime;
    /// <summary>
    /// Accumulates frame time so the countdowns tick once per second.
    /// </summary>
    float m_RecoverChangeTimer;

    /// <summary>
    /// Notice dialog stage and its text.
    /// </summary>
    eMessageProcess m_MessageProcess;
    string m_MessageText;

    /// <summary>
    /// State of the rehabilitation server task.
    /// </summary>
    eCommunicationTask m_RehabilitationTask;

    /// <summary>
    /// State of the consume-item server task.
    /// </summary>
    eCommunicationTask m_UseConsumeItemTask;
    /// <summary>
    /// Item kind to consume, chosen by the selection flows.
    /// </summary>
    int m_UseConsumeItem;
    /// <summary>
    /// When set, the consume request is dropped if ActionPoint, or event ActionPoint for the event
    /// flag, is already full.
    /// </summary>
    bool m_UseConsumeItemSpirit;
    bool m_UseConsumeItemEvent;

    /// <summary>
    /// Stages of the three selection dialogs.
    /// </summary>
    eMassageProcess m_MassageProcess;
    eRehabilitationProcess m_RehabilitationProcess;
    eRechargeProcess m_RechargeProcess;

    /// <summary>
    /// Current option of each selection flow.
    /// </summary>
    eMassage m_Massage;
    eRehabilitation m_Rehabilitation;
    eRecharge m_Recharge;
    eRechargeEvent m_RechargeEvent;

    /// <summary>
    /// Last Yes/No answer in the massage, rehabilitation and recharge flows.
    /// </summary>
    bool m_SelectYesFlag;
    /// <summary>
    /// Action reported to the owner through GetAction.
    /// </summary>
    eAction m_Action;

    /// <summary>
    /// Flags that last one frame, read through the Is*Finish getters.
    /// </summary>
    bool m_RehabilitationFinish;
    bool m_UseConsumeItemFinish;

    /// <summary>
    /// Event purchase task, its dialog stage and its finish flag.
    /// </summary>
    eCommunicationTask m_RechargeEventTask;
    eRechargeProcess m_RechargeEventProcess;
    bool m_RechargeEventFinish;

    /// <summary>
    /// Rename server task and dialog stage.
    /// </summary>
    eCommunicationTask m_RenameTask;
    eRenameProcess m_RenameProcess;

    /// <summary>
    /// Answer in the rename flow, separate from m_SelectYesFlag.
    /// </summary>
    bool m_RenameYesFlag;

    // 表示データ
    string m_Name;
    string m_NamePlateTitle;
    int m_Money;
    int m_Gold;
    int m_Level;
    int m_Spirit;
    int m_MaxSpirit;
    int m_Stamina;
    /// <summary>
    /// An eCond value; COND_10 and above come only from injuries.
    /// </summary>
    int m_Condition;
    int m_Type;
    /// <summary>
    /// Minutes and seconds of the recovery countdown shown in the header.
    /// </summary>
    int m_Second;
    int m_Minute;

    /// <summary>
    /// Wrestler-point progress from 0 to 100, matching the meter's 100 maximum.
    /// </summary>
    float m_LevelUpProg;

    /// <summary>
    /// Champion plate end time, taken from m_DailyChampionShipData.m_EndTime.
    /// </summary>
    int m_DailyChampionMinute;
    int m_DailyChampionHour;

    /// <summary>
    /// Index into the mark texture names; kept inside the enum's range by SetBGMarkType.
    /// </summary>
    eBGMarkType m_BGMarkType;


    /// <summary>
    /// Event values cached for the owner's getters; none of them is drawn by this class.
    /// </summary>
    int m_EventSpirit;
    int m_EventMaxSpirit;
    int m_EventSecond;
    int m_EventMinute;
    /// <summary>
    /// Event burst point and its maximum, also cached from UserData.
    /// </summary>
    int m_EventBurstPoint;
    int m_EventMaxBurstPoint;
    int m_EventBurstSecond;
    int m_EventBurstMinute;

    /// <summary>
    /// Report object returned by GetConnectData, created once in Init.
    /// </summary>
    ConnectData m_Connect;


    //----------------------------------------------------------------------
    // 列挙隊
    //----------------------------------------------------------------------
    // 表示モード
    public enum eMode
    {
        /// <summary>
        /// DEFAULT draws the background; INTERFACE hides it and shows only the header widgets.
        /// </summary>
        DEFAULT = 0,
        INTERFACE,

        // 最大値
        MAX
    }

    // 背景の種類
    public enum eBGType
    {
        /// <summary>
        /// Also indexes m_GuiSpriteBGLayout, so the asset array must follow this order.
        /// </summary>
        NORMAL = 0,
        STADIUM,
        TRAINING_RANGE,
        DAILY_CHAMPION,

        MAX
    }

    // 回復の状態
    public enum eCondition
    {
        /// <summary>
        /// Events reported through ConnectData.m_Condition. Each selection flow reports its FINISH
        /// value on the pass it ends, and NULL means nothing happened.
        /// </summary>
        BACK_SCENE = 0,
        CHANGE_PROCESS,
        PARCHASE_SCENE,
        RECOVER_SCENE,

        FINISH_RECOVER_PROCESS,
        FINISH_MASSAGE_PROCESS,
        FINISH_REHABILOTATION_PROCESS,
        FINISH_RECHARGE_PROCESS,
        FINISH_RECHARGE_EVENT_PROCESS,
        FINISH_RENAME_PROCESS,

        // 最大値
        MAX,

        // 無し
        NULL = -1
    }
    
    // 背景マーク用(Layout)の種類
    public enum eBGMarkType
    {
        /// <summary>
        /// Indexes the mark texture names in ChangeDispProc, so new values need a matching texture
        /// name there.
        /// </summary>
        NOTHING = 0,
        YOUNG_LION,
        IWGP_JR_HEAVY,
        NEVER_OPEN_WEIGHT,
        IWGP_INTERCONTINENTAL,
        IWGP_HEAVY,
        YAROUZE_FREE_CHAMPIONSHIP,
        DAILY_CHAMPION,
        TAG_YAROUZE_FREE_CHAMPIONSHIP,

        MAX
    }
    
    /// <summary>
    /// Condition codes shown by the condition icon.
    /// </summary>
    public enum eCond
    {
        /// <summary>
        /// COND_00 to COND_09 come from the damage condition and COND_10 to COND_12 from injury
        /// categories.
        /// </summary>
        COND_00 = 0,
        COND_01,
        COND_02,
        COND_03,
        COND_04,
        COND_05,
        COND_06,
        COND_07,
        COND_08,
        COND_09,
        COND_10,
        COND_11,
        COND_12,

        MAX
    }

    /// <summary>
    /// Variants of the header's back button.
    /// </summary>
    public enum eBackType
    {
        /// <summary>
        /// NON hides the button; TAG keeps it disabled and grayed in SetDisableButton.
        /// </summary>
        NON = 0,
        BACK,
        TAG,
        SINGLE,

        MAX
    }


    /// <summary>
    /// Sent as the parameter of the periodic refresh request.
    /// </summary>
    public enum eMainMenuUpdateType
    {
        /// <summary>
        /// SetMainMenuUpdateType selects the value; Init and Reinit reset it to OTHER.
        /// </summary>
        OTHER = 0,
        MAIN_MENU,

        MAX
    }
}
