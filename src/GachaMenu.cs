/*
 * Runs the gacha screen as a state machine driven once per frame. Awake resets state and enters
 * COMMUNICATION, and Update calls the phase method that matches m_Phase. The screen first fetches
 * server data one request at a time, then LOAD_DATA builds the sprites, buttons, texts, number
 * displays, windows and characters. The selection page sends a chosen gacha through a ticket,
 * money or purchase confirmation into EFFECT_RESULT, which plays the gate and character animations
 * while UpdateNetworkPlayGacha sends the draw request. ChangePhase and ChangeEffectTask switch
 * phases and effect steps, and each clears an init flag so the next method runs its setup branch
 * first. The chosen gacha travels between phases in the m_PlayGacha fields, and every scene exit
 * passes through FADE_OUT and NEXT_LEVEL.
 */
using UnityEngine;

public class GachaMenu : MonoBehaviour
{
    // Inner Define -------------------------------------------

    // 遷移先.
    public enum eNextScene
    {
        /// <summary>
        /// Scene targets. phaseNextLevel reads MAIN_MENU and PURCHASE from m_NextScene. The other
        /// members are compared only against s_SourceScene, which decides where a MAIN_MENU exit
        /// actually returns.
        /// </summary>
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
    /// Public and static, so its value survives scene loads and other classes can write it.
    /// phaseNextLevel reads it when m_NextScene is MAIN_MENU to choose the scene to go back to. A
    /// value with no branch there falls back to MainMenu.
    /// </summary>
    public static eNextScene s_SourceScene = eNextScene.MAIN_MENU;

    // アイコンの種類.
    private enum eGachaKind
    {
        /// <summary>
        /// Gacha kinds in page order. Kinds 2p and 2p+1 are the single and multi buttons of page p.
        /// These values index m_GachaKindEnableID, the rows of GACHA_TYPE_USEABLE_GROUP_TABLE, the
        /// WrestlerTable rows and gachaAnimTable in PlayGachaAnimation, so all of them must keep
        /// this same order.
        /// </summary>
        CAMPAIGN_1 = 0,
        CAMPAIGN_5,
        SKILL_1,
        SKILL_10,
        DRARIREN_SPECIAL_DAILY,
        DRARIREN_SPECIAL_1,
        PICKUP_1,
        PICKUP_5,

        MAX,
        NULL = -1,
    }

    // 各フェーズ.
    private enum ePhase
    {
        /// <summary>
        /// One value per phase method that Update dispatches. FADE_IN, FADE_OUT and WAIT end by
        /// moving to m_NextPhase, so callers that use them pass the follow-up phase as the second
        /// ChangePhase argument.
        /// </summary>
        COMMUNICATION = 0,
        COMMUNICATION_PICKUP_TEXTURE,
        LOAD_DATA,
        INIT_DISP,
        SELECT_GACHA,
        CONFIRM_TICKET,
        CONFIRM_MONEY,
        CONFIRM_BONUS,
        QUESTION_PURCHASE,
        PLAY_GACHA_MESSAGE,
        CONSUME_TICKET,
        WEB_VIEW,
        EFFECT_RESULT,
        TUTORIAL,

        // 基本.
        FADE_IN,
        FADE_OUT,
        WAIT,
        NEXT_LEVEL,

        MAX,
        NULL = -1
    }

    // ページ.
    private enum eGachaPage
    {
        /// <summary>
        /// Page p owns kinds 2*p and 2*p+1. For example, SPECIAL (2) owns DRARIREN_SPECIAL_DAILY
        /// (4) and DRARIREN_SPECIAL_1 (5).
        /// </summary>
        CAMPAIGN = 0,
        SKILL,
        SPECIAL,
        PICKUP,

        MAX,
        NULL = -1,
    }

    // レイアウト.
    private enum eLayout
    {
        /// <summary>
        /// Indexes into m_SpriteInit, the parsed sprite layout. START and SELECT_GACHA_TOP_UI_L are
        /// both 0, so the first sixteen entries (up to GATE_02 = 15) line up one to one with
        /// eSprite. The six NUMBER_* entries (16 to 21) hold the base layout of the eNumber
        /// displays and are found as NUMBER_HAVE_NJG + eNumber value.
        /// </summary>
        START = 0,

        SELECT_GACHA_TOP_UI_L = 0,
        SELECT_GACHA_TOP_UI_R,
        SELECT_GACHA_BG,
        SELECT_GACHA_PLATE_SELECT_TYPE,   // セレクトパネル.
        SELECT_GACHA_ICON_PLAY_SINGLE,    // １回ボタン.
        SELECT_GACHA_ICON_PLAY_MULTI,     // 複数回ボタン.
        SELECT_GACHA_PLATE_GACHA_BONUS,   // ガチャボーナスの見開きアイコン.
        SELECT_GACHA_MARK_END_GACHA_BONUS,// 全所得しました印.

        CONFIRM_TICKET_ICON_TICKET_ITEM,

        CONFIRM_BONUS_OVER_BLACK,

        WEB_VIEW_OVER_BLACK,

        EFFECT_RESULT_WINDOW_QUESTION_RETRY_01,
        EFFECT_RESULT_WINDOW_QUESTION_RETRY_02,
        EFFECT_RESULT_WINDOW_QUESTION_RETRY_03,

        GATE_01,
        GATE_02,

        NUMBER_HAVE_NJG,
        NUMBER_HAVE_NJS,
        NUMBER_BONUS_NJG_NOW,
        NUMBER_BONUS_NJG_MAX,
        NUMBER_GACHA_PRICE_SINGLE,
        NUMBER_GACHA_PRICE_MULTI,

        MAX,
        NULL = -1
    }

    // レイアウトロード種類.
    private enum eLoadKind
    {
        /// <summary>
        /// Order of the server requests made in phaseCommunication. Its orderTable lists one
        /// MenuServerDataMan kind per member in this same order, and MAX (8) is both the table size
        /// and the point where the request loop stops.
        /// </summary>
        PERFORMANCE = 0,
        VOICE,
        HAVE_PERFORMANCE,
        HAVE_VOICE,
        GACHA,
        GACHA_ITEM,
        GACHA_BONUS,
        GAME_SETTING_GACHA,

        MAX,
        NULL = -1
    }

    // 基本レイアウト.
    private enum eSprite
    {
        /// <summary>
        /// Indexes into m_Sprite. Each value equals the matching eLayout value, and phaseLoadData
        /// relies on that when it builds sprite i from layout START + i. Several loops use GATE_01,
        /// GATE_02 and the RETRY_01 to RETRY_03 run as range bounds, so inserting a sprite between
        /// groups shifts those ranges.
        /// </summary>
        SELECT_GACHA_TOP_UI_L = 0,
        SELECT_GACHA_TOP_UI_R,
        SELECT_GACHA_BG,
        SELECT_GACHA_PLATE_SELECT_TYPE,

        SELECT_GACHA_ICON_PLAY_SINGLE,
        SELECT_GACHA_ICON_PLAY_MULTI,
        SELECT_GACHA_PLATE_GACHA_BONUS,
        SELECT_GACHA_MARK_END_GACHA_BONUS,

        CONFIRM_TICKET_ICON_TICKET_ITEM,

        CONFIRM_BONUS_OVER_BLACK,

        WEB_VIEW_OVER_BLACK,

        EFFECT_RESULT_WINDOW_QUESTION_RETRY_01,
        EFFECT_RESULT_WINDOW_QUESTION_RETRY_02,
        EFFECT_RESULT_WINDOW_QUESTION_RETRY_03,

        GATE_01,
        GATE_02,

        MAX,
        NULL = -1
    }

    // ボタン.
    private enum eButton
    {
        /// <summary>
        /// Indexes into m_Button, in the order the button layout file lists its entries, two
        /// entries per button. Loops treat runs of members as ranges: the four page toggles,
        /// CONFIRM_TICKET_NO to QUESTION_PURCHASE_YES, and the retry pair. Members must keep that
        /// grouping.
        /// </summary>
        SELECT_GACHA_BACK = 0,
        SELECT_GACHA_DETAIL,
        SELECT_GACHA_DETAIL_BONUS,
        SELECT_GACHA_PLAY_SINGLE,
        SELECT_GACHA_PLAY_MULTI,
        SELECT_GACHA_SELECT_TYPE_00,
        SELECT_GACHA_SELECT_TYPE_01,
        SELECT_GACHA_SELECT_TYPE_02,
        SELECT_GACHA_SELECT_TYPE_03,

        CONFIRM_TICKET_NO,
        CONFIRM_TICKET_YES,

        CONFIRM_MONEY_NO,
        CONFIRM_MONEY_YES,

        QUESTION_PURCHASE_NO,
        QUESTION_PURCHASE_YES,

        EFFECT_RESULT_RETRY_NO,
        EFFECT_RESULT_RETRY_YES,

        MAX
    }

    // テキスト.
    private enum eText
    {
        /// <summary>
        /// Indexes into m_Text and into the initParamTable built in phaseLoadData, which has one
        /// entry per member in this order. The SetDraw and ClearDraw methods walk contiguous runs
        /// such as CONFIRM_TICKET_TITLE to CONFIRM_TICKET_WARNING and pair each text with a
        /// position-table entry by its offset.
        /// </summary>
        CONFIRM_TICKET_TITLE = 0,
        CONFIRM_TICKET_QUESTION,
        CONFIRM_TICKET_HAVE_NUM,
        CONFIRM_TICKET_WARNING,

        CONFIRM_MONEY_TITLE,
        CONFIRM_MONEY_QUESTION,
        CONFIRM_MONEY_GOLD,
        CONFIRM_MONEY_WARNING,

        QUESTION_PURCHASE_TITLE,
        QUESTION_PURCHASE_QUESTION,

        PLAY_GACHA_MESSAGE_WARNING,

        EFFECT_RESULT_QUESTION_RETRY,
        EFFECT_RESULT_QUESTION_RETRY_GOLD,

        MAX,
        NULL = -1
    }

    // 数字テキスト.
    private enum eNumber
    {
        /// <summary>
        /// Indexes into m_Number. The first four are plain NumberBase displays. GACHA_PRICE_SINGLE
        /// and GACHA_PRICE_MULTI are built as NumberAnime, and ChangeDispGachaPage casts them back
        /// to switch their pattern.
        /// </summary>
        HAVE_NJG = 0,
        HAVE_NJS,
        BONUS_NJG_NOW,
        BONUS_NJG_MAX,
        GACHA_PRICE_SINGLE,
        GACHA_PRICE_MULTI,

        MAX,
        NULL = -1
    }

    // アニメーション用.
    private enum eAnime
    {
        /// <summary>
        /// Serves two purposes: as sprite animation indices (START is clip 0) and as the state of
        /// the retry prompt in m_ShowGetItemWindowPlayAnime. NULL (-1) and FINISH (-2) sort below
        /// START, so the test &gt;= START in UpdateRetryMessagePlayGacha is true only for START and
        /// END.
        /// </summary>
        START = 0,
        END,

        MAX,
        NULL = -1,

        FINISH = -2,
    }

    // 正解判定時.
    private enum eCheckPlayGacha
    {
        /// <summary>
        /// Bit flags passed to SetPlayGacha. TICKET allows paying with a ticket, MONEY allows
        /// paying with NJG or NJS, and MONEY_AND_TICKET (3) allows both, with the ticket tried
        /// first. NULL (-1) marks that no check is in progress.
        /// </summary>
        MONEY = 1 << 0,
        TICKET = 1 << 1,
        MONEY_AND_TICKET = MONEY | TICKET,

        NULL = -1,
    }

    private enum eChara
    {
        /// <summary>
        /// Index into m_PlayerWrestler and m_PlayerController. PLAYER is the scene's PlayerWrestler
        /// object, and ENEMY is the PartnerWrestler object that phaseLoadData finds or creates.
        /// </summary>
        PLAYER = 0,
        ENEMY = 1,

        MAX = 2,
        NULL = -1
    }

    // 演出処理.
    private enum eEffectTask
    {
        /// <summary>
        /// Steps of the draw presentation run inside phaseEffectResult. The two QUESTION_RETRY
        /// steps can start another draw by restarting the EFFECT_RESULT phase. Every path that does
        /// not retry ends in GATE_END.
        /// </summary>
        GATE_START = 0,
        GACHA_ANIMATION,
        START_WAIT,
        DISP_RESULT_GET_ITEM,
        QUESTION_RETRY_TICKET,
        QUESTION_RETRY,
        GATE_END,

        MAX,
        NULL = -1
    }

    // 通信.
    private enum eNetworkTask
    {
        /// <summary>
        /// State of the play-gacha request driven by UpdateNetworkPlayGacha. REQUEST sends the
        /// request, COMMUNICATION polls for completion, and FINISH holds the result until the
        /// START_WAIT effect step sees it. WAIT and FINISH do nothing on their own.
        /// </summary>
        WAIT = 0,
        REQUEST,
        COMMUNICATION,
        FINISH,

        MAX,
        NULL = -1,
    }

    // チュートリアル時演出切り替え条件.
    private enum eTutorialChangeCond
    {
        /// <summary>
        /// phaseTutorial sets PLAY_GACHA_SKILL at the first tutorial pause. It switches
        /// SetPlayGacha, phaseConfirmTicket and SetDrawConfirmTicket into their tutorial branches,
        /// and nothing in this class sets it back to NULL.
        /// </summary>
        PLAY_GACHA_SKILL = 0,

        MAX,
        NULL = -1
    }


    /// <summary>
    /// Runs before the first Update. It adds helper components, resets the phase, flag, counter and
    /// selection fields, allocates the kind-ID table and page flags, starts the menu BGM on loop
    /// and enters COMMUNICATION. The first Update then sends the first server request.
    /// </summary>
    void Awake()
    {
        // スクリーンショット管理付加
        gameObject.AddComponent<GlobalScriptManLoader>();

        // Runs before ChangePhase(COMMUNICATION), because the very first Update already requests
        // data through MenuServerDataMan.GetComponent().
        MenuServerDataMan.AddComponent();

        // シーン初期化.
        MenuCommon.InitializeScene();

        // フェーズ初期化.
        m_Phase = GachaMenu.ePhase.COMMUNICATION;
        m_NextPhase = GachaMenu.ePhase.NULL;
        // With m_InitPhase false, the first call of a phase method runs its setup branch.
        // ChangePhase clears it again on every switch.
        m_InitPhase = false;
        m_WaitTimer = 0.0f;
        m_NextScene = GachaMenu.eNextScene.NULL;

        // コントロールフラグ.
        m_InputEnable = false;

        // 通信用データロード数.
        m_LoadDataNum = 0;
        m_LoadDataMax = 0;

        // ガチャ種類対応IDテーブル.
        m_GachaKindEnableID = new int[(int)GachaMenu.eGachaKind.MAX];
        // Sized by eGachaKind.MAX (8) and eGachaPage.MAX (4). phaseLoadData fills the ID table and
        // derives one flag per page from kinds 2p and 2p+1. An ID of 0 means no gacha was found
        // for that kind.
        m_EnableGachaPageFlag = new bool[(int)GachaMenu.eGachaPage.MAX];

        // ウインドウフェードイン用.
        m_InitWindowFadeInFlag = false;

        // データ.
        for (int i = 0; i < (int)GachaMenu.eGachaKind.MAX; i++) {
            // 0 is the "no gacha yet" marker that phaseLoadData tests before registering an ID, so
            // the table has to start at 0 for every kind.
            m_GachaKindEnableID[i] = 0;
        }

        for (int i = 0; i < (int)GachaMenu.eGachaPage.MAX; i++) {
            m_EnableGachaPageFlag[i] = false;
        }

        // ガチャキー数.
        m_HaveNJG = 0;
        m_HaveNJS = 0;
        m_GachaBonusNJGNow = 0;
        m_GachaBonusNJGMax = 0;
        m_EnableGachaBonusFlag = false;

        // ガチャ確認用制御.
        m_PlayGachaCheck = GachaMenu.eCheckPlayGacha.NULL;

        // ガチャボーナス用.
        m_OpenBonusHtmlFlag = false;

        // 確認用BOOL.
        m_YesFlag = false;

        // WEBビュー用.
        m_WarningMessage = string.Empty;
        m_WebViewTitle = string.Empty;
        m_WebViewUrl = string.Empty;
        m_WebViewBackSprite = 0;

        // ガチャ演出用.
        m_EffectTask = GachaMenu.eEffectTask.NULL;
        m_InitEffectTask = false;
        m_EffectTime = 0.0f;

        m_PlayGachaCameraAnimeName = string.Empty;
        m_PlayGachaKind = GachaMenu.eGachaKind.NULL;
        m_PlayGachaID = 0;
        m_PlayGachaPrice = 0;
        m_PlayGachaPriceCategory = 0;
        m_PlayGachaGroup = 0;
        m_PlayGachaTicketID = 0;
        m_PlayGachaPayTicketFlag = false;

        m_EnableDailyGachaFlag = false;

        m_AllGetFlag = false;
        m_AllMaxFlag = false;

        // 通信用タスク.
        m_NetworkTask = GachaMenu.eNetworkTask.NULL;

        // 表示ガチャアイテム関連.
        m_ShowGetItemNum = 0;   
        m_ShowGetItemKind = MenuServerDataMan.eItemKind.NULL;
        m_ShowGetItemID = 0;    
        m_ShowGetItemValue = 0; 
        m_ShowGetItemBaseAddCount = 0;
        m_ShowGetItemWindowPlayAnime = GachaMenu.eAnime.NULL;
        m_SelectShowGetItemResultIndex = -1;
        m_SelectShowGetItemYesFlag = false;

        // ガチャページUI構造体管理用.
        m_SelectGachaPage = (int)GachaMenu.eGachaPage.CAMPAIGN;
        // Page 0 (CAMPAIGN) shows first unless phaseInitDisp restores a page saved before the
        // purchase scene. m_OldSelectGachaPage of -1 means no held-toggle preview is active; while
        // a page toggle is only held down, UpdateInputSelectGachaButton keeps the committed page
        // there.
        m_OldSelectGachaPage = -1;

        // チュートリアル用.
        m_TutorialMan = null;
        m_TutorialPhaseChangeCond = GachaMenu.eTutorialChangeCond.NULL;

        // ワーニングを回避する為の記述なので、処理は意味を持たない.
        if (m_ShowGetItemNum == 0) { }
        if (m_ShowGetItemKind == MenuServerDataMan.eItemKind.NULL) { }
        if (m_ShowGetItemID == 0) { }
        if (m_ShowGetItemValue == 0) { }
        if (m_ShowGetItemBaseAddCount == 0) { }
        if (m_SelectShowGetItemResultIndex == 0) { }

        //　Waitingコンポーネント取得.
        m_Waiting = gameObject.GetComponent<Waiting>();

        // BGM再生.
        MonoSingleton<GameBgmMan>.instance.Play(GameBgmMan.eBgmNum.MENU_BGM);

        // BGMループ有効.
        MonoSingleton<GameBgmMan>.instance.SetLoop(true);
        
        // 通信処理を開始する.
        ChangePhase(GachaMenu.ePhase.COMMUNICATION);
    }

    /// <summary>
    /// Dispatches at most one phase method per frame, chosen by m_Phase. A ChangePhase call made
    /// inside a phase takes effect on the next frame, where the new phase's first call sees
    /// m_InitPhase false. A value with no case, such as NULL, leaves the frame idle.
    /// </summary>
    void Update()
    {
        switch (m_Phase) {
            case GachaMenu.ePhase.COMMUNICATION: { phaseCommunication(); break; }                       // 接続処理.
            case GachaMenu.ePhase.COMMUNICATION_PICKUP_TEXTURE: { phaseCommunicationPickupTexture(); break; }// 接続処理(ビルボードテクスチャ通信).

            case GachaMenu.ePhase.LOAD_DATA: { phaseLoadData(); break; }                    // ロードデータ(通信データ解析処理).
            case GachaMenu.ePhase.INIT_DISP: { phaseInitDisp(); break; }                    // 初期表示.

            case GachaMenu.ePhase.SELECT_GACHA: { phaseSelectGacha(); break; }              // ガチャ選択.

            case GachaMenu.ePhase.CONFIRM_TICKET: { phaseConfirmTicket(); break; }          // チケット確認.
            case GachaMenu.ePhase.CONFIRM_MONEY: { phaseConfirmMoney(); break; }            // 課金確認.
            case GachaMenu.ePhase.CONFIRM_BONUS: { phaseConfirmBonus(); break; }            // ボーナス確認.
            case GachaMenu.ePhase.QUESTION_PURCHASE: { phaseQuestionPurchase(); break; }    // プロモーション先へ遷移するかの確認.
            case GachaMenu.ePhase.PLAY_GACHA_MESSAGE: { phasePlayGachaMessage(); break; }   // ガチャ警告メッセージ.
            case GachaMenu.ePhase.CONSUME_TICKET: { phaseConsumeTicket(); break; }          // チケット消失処理.

            case GachaMenu.ePhase.WEB_VIEW: { phaseWebView(); break; }                      // WEBビュー.

            case GachaMenu.ePhase.EFFECT_RESULT: { phaseEffectResult(); break; }            // ガチャ結果演出.

            case GachaMenu.ePhase.TUTORIAL: { phaseTutorial(); break; }                     // チュートリアル挨拶.

            // 基本.
            case GachaMenu.ePhase.FADE_IN: { phaseFadeIn(); break; }
            case GachaMenu.ePhase.FADE_OUT: { phaseFadeOut(); break; }
            case GachaMenu.ePhase.WAIT: { phaseWait(); break; }
            case GachaMenu.ePhase.NEXT_LEVEL: { phaseNextLevel(); break; }
        }
    }

    // 接続処理.
    private void phaseCommunication()
    {
        // 初期化完了.
        if (m_InitPhase == false) {

            // 必要なデータの通信を行う.
            MenuServerDataMan.eKind[] orderTable = new MenuServerDataMan.eKind[(int)GachaMenu.eLoadKind.MAX] {
                MenuServerDataMan.eKind.RECEIVE_PERFORMANCE,
                MenuServerDataMan.eKind.RECEIVE_VOICE,
                MenuServerDataMan.eKind.RECEIVE_HAVE_PERFORMANCE,
                MenuServerDataMan.eKind.RECEIVE_HAVE_VOICE,
                MenuServerDataMan.eKind.RECEIVE_GACHA,
                MenuServerDataMan.eKind.RECEIVE_GACHA_ITEM,
                MenuServerDataMan.eKind.RECEIVE_GACHA_BONUS,
                MenuServerDataMan.eKind.RECEIVE_GACHA_LAYOUT_PARAM,
            };

            // Sends one request per pass, taking the kind from the eLoadKind-ordered table at
            // m_LoadDataNum, so the eight server requests run strictly one after another. Each
            // completion raises the counter and clears m_InitPhase, so the next frame sends the
            // next kind. After the eighth, with m_LoadDataNum at 8, the icon is reset and
            // LOAD_DATA begins.
            MenuServerDataMan.GetComponent().Request(orderTable[m_LoadDataNum]);

            // アイコンの設定.
            MonoSingleton<IconMan>.instance.Set(IconMan.eKind.COMMUNICATION, 0.0f, 0.0f);
            // The communication icon is set again on each request and stays up across the whole
            // sequence. Only the final completion resets it.
            MonoSingleton<IconMan>.instance.SetOffsetPos(IconMan.eKind.COMMUNICATION, new Vector2(320.0f, 240.0f));
            // The Waiting component stays on until phaseInitDisp switches it off, after the
            // opening gate animation has finished.
            m_Waiting.SetExec(true, false);
            m_InitPhase = true;
        }
        // 初期化完了済み.
        else {
            // 通信完了判定.
            if (MenuServerDataMan.GetComponent().IsComplete()) {
                // ロード数カウント上昇し、最大数に達していなかったら.
                if (++m_LoadDataNum < (int)GachaMenu.eLoadKind.MAX) {
                    // The counter is raised before the comparison, so the test runs against the
                    // number of finished requests. For example, after the first completion
                    // m_LoadDataNum is 1, and 1 < 8 sends RECEIVE_VOICE on the next frame.
                    m_InitPhase = false;
                }
                else {
                    // アイコン終了.
                    MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);
                    // The continue flag is cleared only after the last request of the sequence,
                    // right before the phase is left.
                    MenuServerDataMan.GetComponent().ClearContinueFlag();
                    ChangePhase(GachaMenu.ePhase.LOAD_DATA);
                }
            }
        }
    }

    // ガチャ用ピックアップテクスチャ通信処理.
    private void phaseCommunicationPickupTexture()
    {
        // 初期化完了.
        if (m_InitPhase == false) {
                        
            // ゲームセッティング情報を取得.
            MenuServerDataMan.GameSettingParam gameSetting = MenuServerDataMan.GetComponent().GetGameSettingData();
            // Fetches one pickup texture per banner ID listed in the game settings, using the same
            // counter pattern as phaseCommunication. The ID list is rebuilt on every request
            // frame, m_LoadDataMax is the banner count, and m_LoadDataNum picks which ID to
            // request.
            int[] tableID = null;
            int tableNum = gameSetting.m_GachaBannerCount;
            tableID = new int[tableNum];
            for (int i = 0; i < tableNum; ++i) {
                tableID[i] = gameSetting.m_GachaBannerID[i];
            }
            // The banner count becomes the limit tested after each completion.
            // tableID[m_LoadDataNum] needs m_LoadDataNum to be below that count whenever this
            // branch runs.
            m_LoadDataMax = tableNum;

            // テクスチャ情報取得.
            MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.RECEIVE_GACHA_PICKUP_TEXTURE, tableID[m_LoadDataNum]);

            m_InitPhase = true;
        }
        // 初期化完了済み.
        else {
            // 通信完了判定.
            if (MenuServerDataMan.GetComponent().IsComplete()) {
                // ロード数カウント上昇し、最大数に達していなかったら.
                if (++m_LoadDataNum < m_LoadDataMax) {
                    m_InitPhase = false;
                }
                else {
                    // アイコン終了.
                    MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);
                    MenuServerDataMan.GetComponent().ClearContinueFlag();
                    ChangePhase(GachaMenu.ePhase.LOAD_DATA);
                }
            }
        }
    }


    // ロードデータ.
    private void phaseLoadData()
    {
        // NJキーロード.
        m_HaveNJG = MonoSingleton<UserData>.instance.SpecialMoney;
        // Turns the fetched server data into the screen, in this order: read NJG and NJS from
        // UserData, read the first gacha-bonus record, map server gachas onto the eight kinds and
        // four pages, then create every sprite, button, text, number display, window and character
        // object and parent the window contents. It ends by unconditionally switching to a 0.1 s
        // WAIT before INIT_DISP, so it runs once.
        m_HaveNJS = MonoSingleton<UserData>.instance.GameMoney;

        int index = 0;

        // Only the bonus record at index 0 is read. When that record is missing or not receivable,
        // both bonus counters are 0. Otherwise the progress is reduced modulo the target, so 130
        // used against a target of 100 shows 30.
        MenuServerDataMan.GachaBonusParam param = MenuServerDataMan.GetComponent().GachaBonusDataForIndex(index);
        m_EnableGachaBonusFlag = ((param != null) ? param.m_EnableReceive : false);
        m_GachaBonusNJGNow = (m_EnableGachaBonusFlag ? param.m_UseNJG : 0);
        m_GachaBonusNJGMax = (m_EnableGachaBonusFlag ? param.m_GetNJG : 0);
        if (m_GachaBonusNJGMax > 0) {
            m_GachaBonusNJGNow %= m_GachaBonusNJGMax;
        }

        // ガチャテーブルロード.
        int gachaMax = MenuServerDataMan.GetComponent().GetGachaMax();

        // Number of group columns per kind, which is 2. A server gacha fills a kind's slot when
        // its group matches either column of that kind's row.
        int useableGroupMax = GACHA_TYPE_USEABLE_GROUP_TABLE.GetLength(1);

        // The first match wins: once a kind holds an ID, later gachas with a matching group are
        // skipped, so server order decides which gacha a kind uses. Each group value appears in at
        // most one row, so one gacha fills at most one kind.
        for (int i = 0; i < gachaMax; ++i) {
            MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaDataForIndex(i);

            // グループが不正.
            if (gachaParam.m_Group == 0) {
                // Group 0 is skipped here. That also keeps the 0 filler in the table's {3, 0} row
                // from ever matching.
                continue;
            }

            // ガチャ種類対応IDテーブル取得.
            for (int j = 0; j < (int)GachaMenu.eGachaKind.MAX; ++j) {
                // 既にIDが登録済みならスルー.
                if (m_GachaKindEnableID[j] != 0) {
                    continue;
                }

                for (int k = 0; k < useableGroupMax; ++k) {
                    if (GACHA_TYPE_USEABLE_GROUP_TABLE[j, k] == gachaParam.m_Group) {
                        m_GachaKindEnableID[j] = gachaParam.m_ID;
                        break;
                    }
                }
            }
        }

        // ガチャページ使用可能判定.
        for (int i = 0; i < (int)GachaMenu.eGachaPage.MAX; ++i) {
            // A page is enabled only when both of its kinds found a gacha. For example, page 3
            // (PICKUP) needs IDs in kinds 6 and 7. A disabled page's toggle is hidden, and
            // SetDispButtonToggleSelectPage skips it.
            int gachaKind0 = (i * 2) + 0;
            int gachaKind1 = (i * 2) + 1;
            if (m_GachaKindEnableID[gachaKind0] != 0 &&
                m_GachaKindEnableID[gachaKind1] != 0) {
                m_EnableGachaPageFlag[i] = true;
            }
            else {
                m_EnableGachaPageFlag[i] = false;
            }
        }

        // スプライト作成.
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);

        // The sprite layout has been parsed into eLayout.MAX (22) entries. The two black overlays
        // and the two gates are resized for the device full screen before any sprite is built from
        // them.
        m_SpriteInit[(int)GachaMenu.eLayout.CONFIRM_BONUS_OVER_BLACK] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[(int)GachaMenu.eLayout.CONFIRM_BONUS_OVER_BLACK]);
        m_SpriteInit[(int)GachaMenu.eLayout.WEB_VIEW_OVER_BLACK] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[(int)GachaMenu.eLayout.WEB_VIEW_OVER_BLACK]);
        m_SpriteInit[(int)GachaMenu.eLayout.GATE_01] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[(int)GachaMenu.eLayout.GATE_01]);
        m_SpriteInit[(int)GachaMenu.eLayout.GATE_02] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[(int)GachaMenu.eLayout.GATE_02]);

        // Builds one sprite per eSprite value from the layout entry with the same index (START is
        // 0), so sprite i and layout i must describe the same element. Every sprite starts on the
        // FRONT layer.
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        for (int i = 0; i < (int)eSprite.MAX; ++i) {
            int layout = (int)eLayout.START + i;
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[layout], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
        }

        // The two gate sprites move to the WINDOW_4 layer, away from the FRONT layer the rest of
        // the sprites use.
        for (int i = (int)GachaMenu.eSprite.GATE_01; i <= (int)eSprite.GATE_02; ++i) {
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
        }

        // ゲート表示設定.
        SetDispGate(true);

        // ボタン作成.
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
        // One entry per eButton, 17 in all. Each button is created from plusTableW[i] + 1 = 2
        // consecutive button-layout entries, and count advances by the same amount, so button i
        // reads entries 2i and 2i+1. For example, CONFIRM_TICKET_NO (9) uses entries 18 and 19.
        int[] plusTableW = new int[] {
            1, 1, 1, 1, 1, 1, 1, 1, 1,
            1, 1, 1, 1, 1, 1, 1, 1,
        };

        int count = 0;
        m_Button = new GameButton[(int)eButton.MAX];
        for (int i = 0; i < (int)eButton.MAX; i++) {
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, plusTableW[i] + 1, count, m_Btn.transform);
            m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);

            count += (plusTableW[i] + 1);
        }

        // The buttons from CONFIRM_TICKET_NO through QUESTION_PURCHASE_YES go on WINDOW_2, the
        // same layer the three confirm windows are initialised with below. The retry buttons stay
        // on FRONT.
        for (int i = (int)GachaMenu.eButton.CONFIRM_TICKET_NO; i <= (int)GachaMenu.eButton.QUESTION_PURCHASE_YES; ++i) {
            m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
        }

        // The four page toggles get SetToggleReactionOff(true) before their visibility is decided
        // in the next loop.
        for (int i = (int)eButton.SELECT_GACHA_SELECT_TYPE_00; i <= (int)eButton.SELECT_GACHA_SELECT_TYPE_03; ++i) {
            m_Button[i].SetToggleReactionOff(true);
        }

        // toggleIndex is the page number: SELECT_GACHA_SELECT_TYPE_00 + p belongs to page p. A
        // page without both gachas has its toggle hidden at once.
        for (int i = (int)eButton.SELECT_GACHA_SELECT_TYPE_00; i <= (int)eButton.SELECT_GACHA_SELECT_TYPE_03; ++i) {
            int toggleIndex = (i - (int)eButton.SELECT_GACHA_SELECT_TYPE_00);

            if (m_EnableGachaPageFlag[toggleIndex] == false) {
                m_Button[i].SetVisible(false);
            }
        }

        // テキスト作成.
        m_Text = new GameFont[(int)eText.MAX];

        // One entry per eText, in declaration order. The positions are only starting values,
        // because the SetDraw methods move the confirm texts before showing them. The two retry
        // texts use FRONT at depth 2, while the window texts use WINDOW_2 at depth 6 or 7.
        MenuCommon.InitTextParam[] initParamTable = new MenuCommon.InitTextParam[(int)eText.MAX] {
            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 240.0f, 7.0f), 0.6f, 0.7f, TextAnchor.MiddleCenter, GameSpriteMan.eLayer.WINDOW_2, string.Empty,GameFontMan.eFontType.JAPANESE),
            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 260.0f, 7.0f), 0.6f, 0.7f, TextAnchor.MiddleCenter, GameSpriteMan.eLayer.WINDOW_2, string.Empty,GameFontMan.eFontType.JAPANESE),
            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 280.0f, 7.0f), 0.6f, 0.7f, TextAnchor.MiddleLeft, GameSpriteMan.eLayer.WINDOW_2, string.Empty,GameFontMan.eFontType.JAPANESE),
            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 300.0f, 7.0f), 0.6f, 0.7f, TextAnchor.UpperCenter, GameSpriteMan.eLayer.WINDOW_2, string.Empty,GameFontMan.eFontType.JAPANESE),

            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 220.0f, 7.0f), 0.6f, 0.7f, TextAnchor.MiddleCenter, GameSpriteMan.eLayer.WINDOW_2, string.Empty,GameFontMan.eFontType.JAPANESE),
            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 240.0f, 7.0f), 0.6f, 0.7f, TextAnchor.MiddleCenter, GameSpriteMan.eLayer.WINDOW_2, string.Empty,GameFontMan.eFontType.JAPANESE),
            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 260.0f, 7.0f), 0.6f, 0.7f, TextAnchor.MiddleCenter, GameSpriteMan.eLayer.WINDOW_2, string.Empty,GameFontMan.eFontType.JAPANESE),
            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 280.0f, 7.0f), 0.6f, 0.7f, TextAnchor.UpperCenter, GameSpriteMan.eLayer.WINDOW_2, string.Empty,GameFontMan.eFontType.JAPANESE),

            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 230.0f, 7.0f), 0.6f, 0.7f, TextAnchor.MiddleCenter, GameSpriteMan.eLayer.WINDOW_2, string.Empty,GameFontMan.eFontType.JAPANESE),
            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 310.0f, 7.0f), 0.6f, 0.7f, TextAnchor.MiddleCenter, GameSpriteMan.eLayer.WINDOW_2, string.Empty,GameFontMan.eFontType.JAPANESE),

            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 300.0f, 6.0f), 0.6f, 0.7f, TextAnchor.MiddleCenter, GameSpriteMan.eLayer.WINDOW_2, string.Empty,GameFontMan.eFontType.JAPANESE),

            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 280.0f, 2.0f), 0.6f, 0.7f, TextAnchor.MiddleCenter, GameSpriteMan.eLayer.FRONT, string.Empty,GameFontMan.eFontType.JAPANESE),
            new MenuCommon.InitTextParam(true, new Vector3(480.0f, 310.0f, 2.0f), 0.6f, 0.7f, TextAnchor.MiddleCenter, GameSpriteMan.eLayer.FRONT, string.Empty,GameFontMan.eFontType.JAPANESE),
        };

        // Each font is created from the x and y of its entry. Its depth comes from the z value
        // applied afterwards by SetGameObjectPosZ, and the object is renamed after its eText
        // member, for example GAME_FONT_CONFIRM_TICKET_TITLE.
        for (int i = 0; i < (int)eText.MAX; ++i) {
            Vector2 position = initParamTable[i].m_Position;
            m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE,
                                                        position.x, position.y, string.Empty);

            m_Text[i].SetSize(initParamTable[i].m_Size);
            m_Text[i].SetVisible(initParamTable[i].m_Visible);
            m_Text[i].SetLineSpacing(initParamTable[i].m_LineSpace);
            m_Text[i].SetAnchor(initParamTable[i].m_Anchor);
            m_Text[i].gameObject.layer = (int)initParamTable[i].m_Layer;
            m_Text[i].transform.parent = m_Gui.transform;
            m_Text[i].transform.localScale = Vector3.one;
            MenuCommon.SetGameObjectPosZ(m_Text[i].transform, initParamTable[i].m_Position.z);
            m_Text[i].transform.name = "GAME_FONT_" + ((eText)i).ToString();
        }

        // 数字テキスト作成.
        NumberBase.InitParam[] numberParamTable = new NumberBase.InitParam[] {
            new NumberBase.InitParam(m_HaveNJG, 9, NumberBase.ePivot.RIGHT, true, false, false, 17.0f, 25.0f),
            new NumberBase.InitParam(m_HaveNJS, 9, NumberBase.ePivot.RIGHT, true, false, false, 17.0f, 25.0f),
            new NumberBase.InitParam(m_GachaBonusNJGNow, 4, NumberBase.ePivot.RIGHT, false, false, false, 13.0f, 15.0f),
            new NumberBase.InitParam(m_GachaBonusNJGMax, 4, NumberBase.ePivot.RIGHT, false, false, false, 11.0f, 13.0f),

            new NumberBase.InitParam(5, 4, NumberBase.ePivot.RIGHT, false, false, false, 18.0f, 20.0f),
            new NumberBase.InitParam(25, 4, NumberBase.ePivot.RIGHT, false, false, false, 18.0f, 20.0f),
        };

        // Entries follow eNumber. The two price entries hold 5 and 25 only until
        // ChangeDispGachaPage writes the selected page's real prices. The first four displays are
        // built with NumberBase.Initialize and the two prices with NumberAnime.Initialize. Each
        // uses layout NUMBER_HAVE_NJG + i (16 + i) and the number layout file with the same index.
        m_Number = new NumberBase[(int)eNumber.MAX];

        for (int i = 0; i <= (int)GachaMenu.eNumber.BONUS_NJG_MAX; ++i) {
            int layout = (int)GachaMenu.eLayout.NUMBER_HAVE_NJG + i;
            GameSpriteMan.SpriteInit[] numberSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i], -1);
            m_Number[i] = NumberBase.Initialize(m_SpriteInit[layout], m_Gui.transform, numberSpriteInit, numberParamTable[i]);
            m_Number[i].SetLayer((int)GameSpriteMan.eLayer.FRONT);
        }

        for (int i = (int)eNumber.GACHA_PRICE_SINGLE; i <= (int)eNumber.GACHA_PRICE_MULTI; ++i) {
            int layout = (int)eLayout.NUMBER_HAVE_NJG + i;
            GameSpriteMan.SpriteInit[] numberSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i], -1);
            m_Number[i] = NumberAnime.Initialize(m_SpriteInit[layout], m_Gui.transform, numberSpriteInit, numberParamTable[i]);
            m_Number[i].SetLayer((int)GameSpriteMan.eLayer.FRONT);
        }

        // WEBビュー初期化用.
        AnimationClip inAnime  = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
        // The same in and out clips are passed to all four WindowCommon windows created below.
        AnimationClip outAnime = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
        // m_MDL is looked up by name. ClearDrawAll and phaseEffectResult toggle it, so the scene
        // must contain an object named MDL.
        m_MDL = GameObject.Find("MDL");

        //-------------------------------------------------------------
        // 確認用チケットウインドウ.
        GameObject confirmTicketObject = (GameObject)Object.Instantiate(m_WindowCommonPrefab);
        // Each of the four confirm and message windows is its own instance of the shared
        // WindowCommon prefab, renamed, parented to this object and initialised on WINDOW_2.
        m_WindowConfirmTicket = confirmTicketObject.GetComponent<WindowCommon>();
        m_WindowConfirmTicket.transform.parent = transform;
        m_WindowConfirmTicket.transform.name = "WindowConfirmTicket";
        m_WindowConfirmTicket.Init(GameSpriteMan.eLayer.WINDOW_2, false, inAnime, outAnime);
        //-------------------------------------------------------------

        //-------------------------------------------------------------
        // 確認用お金ウインドウ.
        GameObject confirmMoneyObject = (GameObject)Object.Instantiate(m_WindowCommonPrefab);
        m_WindowConfirmMoney = confirmMoneyObject.GetComponent<WindowCommon>();
        m_WindowConfirmMoney.transform.parent = transform;
        m_WindowConfirmMoney.transform.name = "WindowConfirmMoney";
        m_WindowConfirmMoney.Init(GameSpriteMan.eLayer.WINDOW_2, false, inAnime, outAnime);
        //-------------------------------------------------------------

        //-------------------------------------------------------------
        // プロモーション先へ遷移するかの確認用ウインドウ.
        GameObject questionPurchaseObject = (GameObject)Object.Instantiate(m_WindowCommonPrefab);
        m_WindowQuestionPurchase = questionPurchaseObject.GetComponent<WindowCommon>();
        m_WindowQuestionPurchase.transform.parent = transform;
        m_WindowQuestionPurchase.transform.name = "WindowQuestionPurchase";
        m_WindowQuestionPurchase.Init(GameSpriteMan.eLayer.WINDOW_2, false, inAnime, outAnime);
        //-------------------------------------------------------------

        //-------------------------------------------------------------
        // ガチャ警告ウインドウ.
        GameObject playGachaMessageObject = (GameObject)Object.Instantiate(m_WindowCommonPrefab);
        m_WindowPlayGachaMessage = playGachaMessageObject.GetComponent<WindowCommon>();
        m_WindowPlayGachaMessage.transform.parent = transform;
        m_WindowPlayGachaMessage.transform.name = "WindowPlayGachaMessage";
        m_WindowPlayGachaMessage.Init(GameSpriteMan.eLayer.WINDOW_2, false, inAnime, outAnime);
        //-------------------------------------------------------------

        //-------------------------------------------------------------
        // WEBビューウインドウ.
        GameObject webViewObject = (GameObject)Object.Instantiate(m_WindowWebViewPrefab);
        // Unlike the WindowCommon instances, the web view, bonus window, banner and result window
        // are not parented to this object here.
        m_WindowWebView = webViewObject.GetComponent<WindowWebView>();
        m_WindowWebView.transform.name = "WindowWebView";
        m_WindowWebView.Init(string.Empty, string.Empty, GameSpriteMan.eLayer.WINDOW_4, false);
        //-------------------------------------------------------------

        //-------------------------------------------------------------
        // ガチャボーナスウインドウ.
        GameObject gachaBonusObject = (GameObject)Object.Instantiate(m_WindowGachaBonusPrefab);
        m_WindowGachaBonus = gachaBonusObject.GetComponent<WindowGachaBonus>();
        m_WindowGachaBonus.transform.name = "WindowGachaBonus";
        m_WindowGachaBonus.Init(0, false);
        //-------------------------------------------------------------

        //-------------------------------------------------------------
        // ビルボードウインドウ.
        GameObject bannerObject = (GameObject)Object.Instantiate(m_BannerButtonPickupPhotoPrefab);
        m_BannerButtonPickupPhoto = bannerObject.GetComponent<BannerButtonPickupPhoto>();

        MenuServerDataMan.GameSettingParam gameSetting = MenuServerDataMan.GetComponent().GetGameSettingData();

        // テクスチャが有効な表示可能データを探す.
        int enableableIndex = 0;
        // Looks for the first banner entry whose m_EnableFlag is set. If none is set,
        // enableableIndex stays 0 and entry 0 is used anyway.
        for(int i = 0; i < gameSetting.m_GachaBannerDataNum; ++i) {
            if (gameSetting.m_GachaBannerData[i].m_EnableFlag == true) {
                enableableIndex = i;
                break;
            }
        }

        // テクスチャが有効なデータが見つかったインデックスを起点にして設定する.
        // 初期含むそれ以外ページ.
        {
            // The banner is initialised as page 0 (CAMPAIGN + 0) but with the data of that first
            // enabled entry. CAMPAIGN is 0, so CAMPAIGN + enableableIndex is just the entry index.
            // ChangeDispGachaPage re-initialises the banner for each page later.
            m_BannerButtonPickupPhoto.Init(
                                (int)(GachaMenu.eGachaPage.CAMPAIGN + 0),
                                gameSetting.m_GachaBannerData[(int)(GachaMenu.eGachaPage.CAMPAIGN + enableableIndex)].m_PictureID,
                                gameSetting.m_GachaBannerData[(int)(GachaMenu.eGachaPage.CAMPAIGN + enableableIndex)].m_ItemID,
                                gameSetting.m_GachaBannerData[(int)(GachaMenu.eGachaPage.CAMPAIGN + enableableIndex)].m_ItemKind,
                                gameSetting.m_GachaBannerData[(int)(GachaMenu.eGachaPage.CAMPAIGN + enableableIndex)].m_PreExplain,
                                gameSetting.m_GachaBannerData[(int)(GachaMenu.eGachaPage.CAMPAIGN + enableableIndex)].m_PostExplain,
                                gameSetting.m_GachaBannerData[(int)(GachaMenu.eGachaPage.CAMPAIGN + enableableIndex)].m_Position,
                                GameSpriteMan.eLayer.FRONT);
        }
        //-------------------------------------------------------------

        //-------------------------------------------------------------
        // ガチャ排出アイテム結果ウインドウ.
        GameObject resultGachaGetItemObject = (GameObject)Object.Instantiate(m_ResultGachaGetItemPrefab);
        m_ResultGachaGetItem = resultGachaGetItemObject.GetComponent<ResultGachaGetItem>();
        m_ResultGachaGetItem.Init(GameSpriteMan.eLayer.FRONT);

        //-------------------------------------------------------------
        if (TutorialMan.IsEnableTutorial(TutorialMan.eScene.GACHA)) {
            // A TutorialMan is created only when TutorialMan.IsEnableTutorial reports the gacha
            // tutorial; otherwise m_TutorialMan stays null. Every path into the TUTORIAL phase
            // checks for null first.
            GameObject tutorialManObject = (GameObject)Object.Instantiate(m_TutorialManPrefab);
            m_TutorialMan = tutorialManObject.GetComponent<TutorialMan>();
            m_TutorialMan.transform.parent = transform;
            m_TutorialMan.Init(TutorialMan.eScene.GACHA);
        }

        //-------------------------------------------------------------

        // 戦いの舞台のオブジェクトの用意.
        m_PlayerWrestler = new GameObject[(int)GachaMenu.eChara.MAX];
        m_PlayerController = new WrestlerController[(int)GachaMenu.eChara.MAX];

        //-------------------------------------------------------------
        // プレイヤーキャラ用.
        {
            // PlayerWrestler must already exist in the scene. It is parked at
            // WRESTLER_HIDE_POSITION with no rotation, given its gacha animation in the ATTACK
            // role, and given the cry voice from UserData.
            int chara = (int)GachaMenu.eChara.PLAYER;

            m_PlayerWrestler[chara] = GameObject.Find("PlayerWrestler");
            m_PlayerController[chara] = m_PlayerWrestler[chara].GetComponent<WrestlerController>();
            m_PlayerWrestler[chara].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
            m_PlayerWrestler[chara].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

            m_PlayerController[chara].SetGachaAnim(BattleConst.eAction.ATTACK);
            m_PlayerController[chara].SetCryVoice(MonoSingleton<UserData>.instance.VoiceNumber);
        }

        // パートナーキャラ用.
        {
            int chara = (int)GachaMenu.eChara.ENEMY;

            // 先にパートナーキャラを探しておく.
            m_PlayerWrestler[chara] = GameObject.Find("PartnerWrestler");

            // When no PartnerWrestler object exists, one is created with a WrestlerController, has
            // SetEditParts("default_A", false) applied and is parented under GlobalGameMan. When
            // it already exists, its controller gets the same SetEditParts call. Either way it is
            // parked and given its gacha animation in the DEFENSE role.
            if (m_PlayerWrestler[chara] == null) {
                // NULLを検出したら追加してしまう.
                m_PlayerWrestler[chara] = new GameObject("PartnerWrestler");
                m_PlayerController[chara] = m_PlayerWrestler[chara].AddComponent<WrestlerController>();

                // ガチャ専用のアニメを入れる.
                m_PlayerController[chara].SetEditParts("default_A",false);
                m_PlayerWrestler[chara].transform.parent = GameObject.Find("GlobalGameMan").transform;
            }
            else {
                m_PlayerController[chara] = m_PlayerWrestler[chara].GetComponent<WrestlerController>();
                
                // ガチャ専用のアニメを入れる.
                m_PlayerController[chara].SetEditParts("default_A",false);
            }

            m_PlayerWrestler[chara].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
            m_PlayerWrestler[chara].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

            // ガチャ専用のアニメを入れる.
            m_PlayerController[chara].SetGachaAnim(BattleConst.eAction.DEFENSE);
        }

        // カメラのアニメ用.
        m_CameraAnimation = MonoSingleton<GameCameraMan>.instance.GetCameraAnimation();
        //-------------------------------------------------------------

        //-------------------------------------------------------------
        // 演出用のウインドウプレハブ生成.
        GameObject cameraWindow4Object = (GameObject)Object.Instantiate(m_CameraWindow4Prefab);
        // The camera window prefab is instantiated at the scene root, and no reference to it is
        // kept.
        cameraWindow4Object.transform.parent = null;

        // Each confirm window's parts are re-parented under that window's root transform so they
        // follow the window. The retry prompt has no window object, so its parts hang under the
        // RETRY_02 sprite, whose animations UpdateRetryMessagePlayGacha watches.
        Transform parentCW2 = m_WindowConfirmTicket.GetRootTransform();
        m_Sprite[(int)GachaMenu.eSprite.CONFIRM_TICKET_ICON_TICKET_ITEM].transform.parent = parentCW2;
        m_Button[(int)GachaMenu.eButton.CONFIRM_TICKET_NO].transform.parent = parentCW2;
        m_Button[(int)GachaMenu.eButton.CONFIRM_TICKET_YES].transform.parent = parentCW2;
        m_Text[(int)GachaMenu.eText.CONFIRM_TICKET_TITLE].transform.parent = parentCW2;
        m_Text[(int)GachaMenu.eText.CONFIRM_TICKET_QUESTION].transform.parent = parentCW2;
        m_Text[(int)GachaMenu.eText.CONFIRM_TICKET_HAVE_NUM].transform.parent = parentCW2;
        m_Text[(int)GachaMenu.eText.CONFIRM_TICKET_WARNING].transform.parent = parentCW2;

        Transform parentCW3 = m_WindowConfirmMoney.GetRootTransform();
        m_Button[(int)GachaMenu.eButton.CONFIRM_MONEY_NO].transform.parent = parentCW3;
        m_Button[(int)GachaMenu.eButton.CONFIRM_MONEY_YES].transform.parent = parentCW3;
        m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_TITLE].transform.parent = parentCW3;
        m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_QUESTION].transform.parent = parentCW3;
        m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_GOLD].transform.parent = parentCW3;
        m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_WARNING].transform.parent = parentCW3;

        Transform parentCW4 = m_WindowQuestionPurchase.GetRootTransform();
        m_Button[(int)GachaMenu.eButton.QUESTION_PURCHASE_NO].transform.parent = parentCW4;
        m_Button[(int)GachaMenu.eButton.QUESTION_PURCHASE_YES].transform.parent = parentCW4;
        m_Text[(int)GachaMenu.eText.QUESTION_PURCHASE_TITLE].transform.parent = parentCW4;
        m_Text[(int)GachaMenu.eText.QUESTION_PURCHASE_QUESTION].transform.parent = parentCW4;

        Transform parentCW5 = m_WindowPlayGachaMessage.GetRootTransform();
        m_Text[(int)GachaMenu.eText.PLAY_GACHA_MESSAGE_WARNING].transform.parent = parentCW5;

        Transform parentCW6 = m_Sprite[(int)GachaMenu.eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_02].transform;
        m_Sprite[(int)GachaMenu.eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_01].transform.parent = parentCW6;
        m_Sprite[(int)GachaMenu.eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_03].transform.parent = parentCW6;
        m_Button[(int)GachaMenu.eButton.EFFECT_RESULT_RETRY_NO].transform.parent = parentCW6;
        m_Button[(int)GachaMenu.eButton.EFFECT_RESULT_RETRY_YES].transform.parent = parentCW6;
        m_Text[(int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY].transform.parent = parentCW6;
        m_Text[(int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY_GOLD].transform.parent = parentCW6;
        //-------------------------------------------------------------

        ChangePhase(GachaMenu.ePhase.WAIT, GachaMenu.ePhase.INIT_DISP);
        // INIT_DISP starts after a 0.1 s wait run by phaseWait. ChangePhase does not touch
        // m_WaitTimer, and phaseWait first reads it on the next frame, so setting it after the
        // call works.
        m_WaitTimer = 0.1f;
    }

    /// <summary>
    /// Waits for the opening gate animation that phaseLoadData started. It then draws the selection
    /// page and chooses the next step: the tutorial, a confirmation restored after a purchase round
    /// trip, or a fade-in into SELECT_GACHA.
    /// </summary>
    private void phaseInitDisp()
    {
        if (m_Sprite[(int)GachaMenu.eSprite.GATE_01].IsAnim((int)GachaMenu.eAnime.START)) {
            return;
        }

        // ClearDrawAll hides everything except the gates, and SetDrawReturnSelectGacha then shows
        // the selection page again, including the current page's prices and banner.
        ClearDrawAll();
        SetDrawReturnSelectGacha();
        m_Waiting.SetExec(false, false);

        // When UserData.Tutorial is false, every button except the single-play button, the first
        // three page toggles and the ticket-confirm yes button is disabled and drawn in grey
        // scale, and the banner's change timer is stopped.
        if (!MonoSingleton<UserData>.instance.Tutorial) {
            // 一部のボタン以外はグレーアウト.
            for (int i = 0; i < (int)GachaMenu.eButton.MAX; ++i) {
                if (i == (int)GachaMenu.eButton.SELECT_GACHA_PLAY_SINGLE ||
                    i == (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_00 ||
                    i == (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_01 ||
                    i == (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_02 ||
                    i == (int)GachaMenu.eButton.CONFIRM_TICKET_YES) {
                    continue;
                }

                m_Button[i].SetDisable(true);
                m_Button[i].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
            }
            m_BannerButtonPickupPhoto.SetDisableChangeTimer(true);
        }

        // チュートリアル設定.
        if (m_TutorialMan == null || !m_TutorialMan.IsReady()) {
            // SelectedGachaKind is -1 unless phaseQuestionPurchase stored a selection before
            // moving to the purchase scene. The page is kind / 2, so kind 5 (DRARIREN_SPECIAL_1)
            // reopens page 2 (SPECIAL). The stored ID is looked up again to refill the m_PlayGacha
            // fields.
            if (MonoSingleton<UserData>.instance.SelectedGachaKind != -1) {
                m_SelectGachaPage = (MonoSingleton<UserData>.instance.SelectedGachaKind / 2);
                SetDispButtonToggleSelectPage(true);
                ChangeDispGachaPage((GachaMenu.eGachaPage)m_SelectGachaPage);

                int gachaID = MonoSingleton<UserData>.instance.SelectedGachaID;
                MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(gachaID);

                m_PlayGachaKind = (GachaMenu.eGachaKind)MonoSingleton<UserData>.instance.SelectedGachaKind;
                m_PlayGachaID = gachaParam.m_ID;
                m_PlayGachaPrice = gachaParam.m_Price;
                m_PlayGachaPriceCategory = gachaParam.m_PriceCategory;
                m_PlayGachaGroup = gachaParam.m_Group;
                m_PlayGachaTicketID = gachaParam.m_TicketID;

                // この処理中のみ、SE切る.
                MonoSingleton<GameSeMan>.instance.SetMute(true);
                {
                    // SetPlayGacha runs again with both payment options, so the player lands on
                    // the ticket, money or purchase question again. Its button sound is muted by
                    // the SetMute calls around it.
                    SetPlayGacha((int)GachaMenu.eCheckPlayGacha.MONEY_AND_TICKET);
                }
                MonoSingleton<GameSeMan>.instance.SetMute(false);

                // This path has no FADE_IN phase. The flag makes whichever confirm window opens
                // run the fade-in itself before it reads any input, and the stored selection is
                // cleared so it is used only once.
                m_InitWindowFadeInFlag = true;
                MonoSingleton<UserData>.instance.SelectedGachaKind = -1;
                MonoSingleton<UserData>.instance.SelectedGachaID = 0;
            }
            else {
                ChangePhase(GachaMenu.ePhase.FADE_IN, GachaMenu.ePhase.SELECT_GACHA);
            }
        }
        else {
            // TUTORIAL gets no follow-up phase, because phaseTutorial decides its next step
            // itself.
            ChangePhase(GachaMenu.ePhase.TUTORIAL, GachaMenu.ePhase.NULL);
        }
    }

    ////////////////////////////////////////////////////
    // 第二層.
    ////////////////////////////////////////////////////
    private void phaseSelectGacha()
    {
        // The menu is drawn again each time the phase is entered (after the opening and after a draw).
        if (m_InitPhase == false) {
            SetDrawReturnSelectGacha();
            m_InitPhase = true;
        }
        // Input is enabled again every frame and then consumed by the first control that reports a
        // release or a touch-down. In UpdateInputSelectGachaButton, at most one control acts per
        // frame.
        m_InputEnable = true;
        UpdateInputSelectGachaButton();
        // The banner is updated after the buttons and receives m_InputEnable as the buttons left
        // it, so a button touched this frame leaves the banner with input off.
        UpdateInputBannerButton();
    }
            
    ////////////////////////////////////////////////////
    // 第三層.
    ////////////////////////////////////////////////////
    private void phaseConfirmTicket()
    {
        // ビジュアル表示.
        if(m_InitPhase == false)
        {
            // Shows the ticket confirmation, reads its buttons while it is open, and acts on the
            // choice once it reports closed. The choice is kept in m_YesFlag between the frame of
            // the press and the frame the window reports closed.
            SetDrawConfirmTicket();

            // ゲーム側で予め画面外に移動されてしまっているので、固定値としてSetで位置を設定する.
            m_BannerButtonPickupPhoto.SetDisableChangeTimer(true);

            // 初期化完了.
            m_InitPhase = true;
        }
        // 初期化完了済み.
        else
        {
            // 親ウインドウが開いているかどうか.
            m_InputEnable = true;

            // Buttons are read only while the window reports open. A touch-down without a release
            // turns input off for the rest of the frame, so the yes button is not read in a frame
            // where no is held.
            if (m_WindowConfirmTicket.IsOpen() == true)
            {
                // フェードイン.
                if (this.m_InitWindowFadeInFlag == true) {
                    // While m_InitWindowFadeInFlag is set (after returning from the purchase
                    // scene), the buttons are ignored until FadeIn reports done.
                    if (MonoSingleton<FadeScreen>.instance.FadeIn() == false) {
                        return;
                    }
                    this.m_InitWindowFadeInFlag = false;
                }

                // いいえボタンを押す.
                int index = (int)GachaMenu.eButton.CONFIRM_TICKET_NO;
                if (m_InputEnable == true) {
                    bool pressed = m_Button[index].IsButton();
                    // The empty branch means the button is neither released nor held. Only in that
                    // case does input stay on for the next button.
                    if (pressed == false &&
                        m_Button[index].IsDown() == false) {
                    }
                    else {
                        if (pressed == true) {
                            m_InputEnable = false;
                            m_YesFlag = false;
                            m_WindowConfirmTicket.Close(true);
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        }
                        else if (m_Button[index].IsDown() == true) {
                            m_InputEnable = false;
                        }
                    }
                }

                // はいボタンを押す.
                index = (int)GachaMenu.eButton.CONFIRM_TICKET_YES;
                if (m_InputEnable == true) {
                    bool pressed = m_Button[index].IsButton();
                    if (pressed == false &&
                        m_Button[index].IsDown() == false) {
                    }
                    else {
                        if (pressed == true) {
                            m_InputEnable = false;
                            m_YesFlag = true;
                            m_WindowConfirmTicket.Close(true);
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        }
                        else if (m_Button[index].IsDown() == true) {
                            m_InputEnable = false;
                        }
                    }
                }
            }
            else if (m_WindowConfirmTicket.IsClose() == true)
            {
                // After the window closes, the ticket parts are hidden and the banner timer is
                // restarted with 1.0 before the choice is acted on.
                ClearDrawConfirmTicket();
                m_BannerButtonPickupPhoto.SetDisableChangeTimer(false, 1.0f);

                // チュートリアル時.
                if (m_TutorialPhaseChangeCond == GachaMenu.eTutorialChangeCond.PLAY_GACHA_SKILL) {
                    // In the tutorial branch the choice is ignored. A fixed gacha ID, price 0 and
                    // the NIVOT_GATE category are set, with no ticket payment, and the draw
                    // starts.
                    m_PlayGachaID = 12;
                    m_PlayGachaPrice = 0;
                    m_PlayGachaPriceCategory = (int)MenuServerDataMan.eCategory.NIVOT_GATE;
                    m_PlayGachaPayTicketFlag = false;

                    Debug.Log("Confirm yes gacha tutorial : gacha[" + m_PlayGachaID + "] ticket[" + m_PlayGachaTicketID + "] price[" + m_PlayGachaPrice + "] price type[" + m_PlayGachaPriceCategory + "] pay ticket[" + m_PlayGachaPayTicketFlag + "]");
                    ChangePhase(GachaMenu.ePhase.EFFECT_RESULT);
                }
                else {
                    // はいボタンを押す.
                    if (m_YesFlag == true) {
                        // Yes pays with the ticket. phaseEffectResult reads this flag to take one
                        // ticket instead of money, and sends it with the request.
                        m_PlayGachaPayTicketFlag = true;
                        Debug.Log("Confirm yes gacha ticket : id[" + m_PlayGachaID + "] ticket[" + m_PlayGachaTicketID + "] pay ticket[" + m_PlayGachaPayTicketFlag + "]");
                        ChangePhase(GachaMenu.ePhase.EFFECT_RESULT);
                    }
                    // いいえボタンを押す.
                    else {
                        // 自由か課金方法の選択が出来ていたら、課金方法の選択処理を通る.
                        if (m_PlayGachaCheck == GachaMenu.eCheckPlayGacha.MONEY_AND_TICKET) {
                            // With MONEY_AND_TICKET, declining the ticket runs SetPlayGacha again
                            // with MONEY only: check 3 becomes 1, which skips the ticket test and
                            // offers the money confirmation or the purchase question. With any
                            // other check, the selection is dropped and the page returns.
                            SetPlayGacha((int)GachaMenu.eCheckPlayGacha.MONEY);
                        }
                        else {
                            ClearPlayGachaParam();
                            ChangePhase(GachaMenu.ePhase.SELECT_GACHA);
                        }
                    }
                }
            }
        }
    }

    private void phaseConfirmMoney()
    {
        // ビジュアル表示.
        if(m_InitPhase == false)
        {
            // Same open, press and close flow as phaseConfirmTicket, for paying with NJG or NJS.
            // Yes starts EFFECT_RESULT without ticket payment, and no clears the selection and
            // returns to the page.
            SetDrawConfirmMoney();

            // ゲーム側で予め画面外に移動されてしまっているので、固定値としてSetで位置を設定する.
            m_BannerButtonPickupPhoto.SetDisableChangeTimer(true);

            // 初期化完了.
            m_InitPhase = true;
        }
        // 初期化完了済み.
        else
        {
            // 親ウインドウが開いているかどうか.
            m_InputEnable = true;

            if (m_WindowConfirmMoney.IsOpen() == true)
            {
                // フェードイン.
                if (this.m_InitWindowFadeInFlag == true) {
                    if (MonoSingleton<FadeScreen>.instance.FadeIn() == false) {
                        return;
                    }
                    this.m_InitWindowFadeInFlag = false;
                }

                 // いいえボタンを押す.
                int index = (int)GachaMenu.eButton.CONFIRM_MONEY_NO;
                if (m_InputEnable == true) {
                    bool pressed = m_Button[index].IsButton();
                    if (pressed == false &&
                        m_Button[index].IsDown() == false) {
                    }
                    else {
                        if (pressed == true) {
                            m_InputEnable = false;
                            m_YesFlag = false;
                            m_WindowConfirmMoney.Close(true);
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        }
                        else if (m_Button[index].IsDown() == true) {
                            m_InputEnable = false;
                        }
                    }
                }

                // はいボタンを押す.
                index = (int)GachaMenu.eButton.CONFIRM_MONEY_YES;
                if (m_InputEnable == true) {
                    bool pressed = m_Button[index].IsButton();
                    if (pressed == false &&
                        m_Button[index].IsDown() == false) {
                    }
                    else {
                        if (pressed == true) {
                            m_InputEnable = false;
                            m_YesFlag = true;
                            m_WindowConfirmMoney.Close(true);
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        }
                        else if (m_Button[index].IsDown() == true) {
                            m_InputEnable = false;
                        }
                    }
                }
            }
            else if (m_WindowConfirmMoney.IsClose() == true)
            {
                ClearDrawConfirmMoney();
                m_BannerButtonPickupPhoto.SetDisableChangeTimer(false, 1.0f);

                // はいボタンを押して確定.
                if (m_YesFlag == true) {
                    // The gacha record is fetched only for the log line. The price to deduct is
                    // already in m_PlayGachaPrice.
                    MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_PlayGachaID);

                    m_PlayGachaPayTicketFlag = false;
                    Debug.Log("Confirm yes gacha money : id[" + m_PlayGachaID + "] njg[" + m_HaveNJG + "] njs[" + m_HaveNJS + "] price[" + gachaParam.m_Price + "] price cate[" + gachaParam.m_PriceCategory + "] pay ticket[" + m_PlayGachaPayTicketFlag + "]");
                    ChangePhase(GachaMenu.ePhase.EFFECT_RESULT);
                }
                // いいえボタンを押す.
                else {
                    ClearPlayGachaParam();
                    ChangePhase(GachaMenu.ePhase.SELECT_GACHA);
                }
            }
        }
    }

    private void phaseConfirmBonus()
    {
        // ボーナスウインドウ初期化.
        if (m_InitPhase == false) {
            // Opens the bonus window with index 1, stops the banner timer and shows the dark
            // overlay, then returns so input starts on the next frame.
            int index = 1;
            m_WindowGachaBonus.Open(index);

            m_BannerButtonPickupPhoto.SetDisableChangeTimer(true);

            // 黒背景オン.
            m_Sprite[(int)GachaMenu.eSprite.CONFIRM_BONUS_OVER_BLACK].gameObject.SetActive(true);

            // 初期化完了.
            m_InitPhase = true;
            return;
        }

        m_InputEnable = true;

        // Htmlモードに入っていない時.
        if (m_OpenBonusHtmlFlag == false) {
            // ガチャボーナスウインドウ処理呼ぶ.
            m_InputEnable = m_WindowGachaBonus.UpdateInput(m_InputEnable);

            // ガチャボーナス情報受け取り.
            WindowGachaBonus.ConnectData connectData = m_WindowGachaBonus.GetConnectData();
            switch (connectData.m_Condition) {
                // 入力判定.
                case WindowGachaBonus.eCondition.INPUT_BUTTON: {
                        // 詳細ボタン.
                        if (connectData.m_Input == WindowGachaBonus.eInput.DETAIL) {
                            string title = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_DETAIL);
                            string url = NetworkUtility.SP_PROW_RESOURCE_URL + NetworkUtility.URL_HTML_GACHA_BONUS_DETAIL;
                            url = url + "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");

                            // WEBビューウインドウ開く
                            if (m_WindowWebView.Open(url, title) == false) {
                                return;
                            }

                            // htmlモードに入る.
                            m_OpenBonusHtmlFlag = true;
                        }
                        break;
                    }
            }
        }
        // 詳細Htmlモードに入っている時.
        else {
            // WEBビューウインドウ処理呼ぶ.
            m_InputEnable &= (m_WindowWebView.UpdateInput(m_InputEnable) == true) ? false : true;

            // WEBビューウインドウ情報受け取り.
            WindowWebView.ConnectData connectData = m_WindowWebView.GetConnectData();
            // A true return from the web view's UpdateInput turns m_InputEnable off; a false
            // return leaves it as it was. Its YES condition ends HTML mode by leaving the phase.
            switch (connectData.m_Condition) {
                // はいボタン.
                case WindowWebView.eCondition.YES: {
                        // Leaving through the web view hides the overlay, restarts the banner
                        // timer and clears the selection, the same as closing the bonus window.
                        m_Sprite[(int)GachaMenu.eSprite.CONFIRM_BONUS_OVER_BLACK].gameObject.SetActive(false);

                        m_BannerButtonPickupPhoto.SetDisableChangeTimer(false, 1.0f);

                        ClearPlayGachaParam();

                        ChangePhase(GachaMenu.ePhase.SELECT_GACHA);
                        break;
                    }
            }
        }

        // やめますボタン.
        if (m_WindowGachaBonus.IsClose() == true) {
            // A closed bonus window also returns to the page. This check runs every frame, whether
            // or not HTML mode is active.
            m_Sprite[(int)GachaMenu.eSprite.CONFIRM_BONUS_OVER_BLACK].gameObject.SetActive(false);

            m_BannerButtonPickupPhoto.SetDisableChangeTimer(false, 1.0f);

            ClearPlayGachaParam();

            ChangePhase(GachaMenu.ePhase.SELECT_GACHA);
        }
    }

    private void phaseQuestionPurchase()
    {
        // ビジュアル表示.
        if(m_InitPhase == false)
        {
            // This question appears when neither a usable ticket nor enough NJG or NJS covers the
            // chosen gacha. Yes leaves for the purchase scene, and closing it any other way
            // returns to the page.
            SetDrawQuestionPurchase();

            // ゲーム側で予め画面外に移動されてしまっているので、固定値としてSetで位置を設定する.
            m_BannerButtonPickupPhoto.SetDisableChangeTimer(true);

            // 初期化完了.
            m_InitPhase = true;
        }
        // 初期化完了済み.
        else
        {
            // 親ウインドウが開いているかどうか.
            m_InputEnable = true;

            if (m_WindowQuestionPurchase.IsOpen() == true)
            {
                // フェードイン.
                if (this.m_InitWindowFadeInFlag == true) {
                    if (MonoSingleton<FadeScreen>.instance.FadeIn() == false) {
                        return;
                    }
                    this.m_InitWindowFadeInFlag = false;
                }

                // いいえボタンを押す.
                int index = (int)GachaMenu.eButton.QUESTION_PURCHASE_NO;
                if (m_InputEnable == true) {
                    bool pressed = m_Button[index].IsButton();
                    if (pressed == false &&
                        m_Button[index].IsDown() == false) {
                    }
                    else {
                        if (pressed == true) {
                            m_InputEnable = false;
                            m_YesFlag = false;
                            m_WindowQuestionPurchase.Close(true);
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        }
                        else if (m_Button[index].IsDown() == true) {
                            m_InputEnable = false;
                        }
                    }
                }

                // はいボタンを押す.
                index = (int)GachaMenu.eButton.QUESTION_PURCHASE_YES;
                if (m_InputEnable == true) {
                    bool pressed = m_Button[index].IsButton();
                    if (pressed == false &&
                        m_Button[index].IsDown() == false) {
                    }
                    else {
                        if (pressed == true) {
                            m_InputEnable = false;
                            m_YesFlag = true;

                            // 必要情報を保持して、課金シーンへ切り替える.
                            MonoSingleton<UserData>.instance.SelectedGachaKind = (int)m_PlayGachaKind;
                            // The kind and ID survive the scene change in UserData. phaseInitDisp
                            // reads them on return to reopen the same page and confirmation.
                            MonoSingleton<UserData>.instance.SelectedGachaID = m_PlayGachaID;

                            // m_NextScene set to PURCHASE also tells phaseNextLevel to keep the
                            // wrestlers' gacha animations.
                            m_NextScene = eNextScene.PURCHASE;
                            ChangePhase(GachaMenu.ePhase.FADE_OUT, GachaMenu.ePhase.NEXT_LEVEL);

                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        }
                        else if (m_Button[index].IsDown() == true) {
                            m_InputEnable = false;
                        }
                    }
                }
            }
            else if (m_WindowQuestionPurchase.IsClose() == true)
            {
                // A declined purchase hides the window parts, restarts the banner timer and drops
                // the selection before returning to the page.
                ClearDrawQuestionPurchase();
                m_BannerButtonPickupPhoto.SetDisableChangeTimer(false, 1.0f);
                ClearPlayGachaParam();
                ChangePhase(GachaMenu.ePhase.SELECT_GACHA);
            }
        }
    }

    private void phasePlayGachaMessage()
    {
        // ビジュアル表示.
        if(m_InitPhase == false)
        {
            // Shows m_WarningMessage, which CheckPlayGacha sets when a gacha cannot be played, in
            // a window with no buttons. Any press of mouse button 0 while it is open closes it.
            // Once it is closed, the text is hidden and the page returns with the selection fields
            // left as they were.
            m_WindowPlayGachaMessage.SetPosition(480.0f, 320.0f,-1.0f);
            m_WindowPlayGachaMessage.SetSize(460.0f, 260.0f);

            int index = (int)GachaMenu.eText.PLAY_GACHA_MESSAGE_WARNING;
            m_Text[index].SetVisible(true);
            m_Text[index].SetText(m_WarningMessage);
            m_Text[index].SetPosition(new Vector2(480.0f, 320.0f));
            m_Text[index].SetAnchor(TextAnchor.MiddleCenter);
            m_Text[index].gameObject.layer = (int)GameSpriteMan.eLayer.WINDOW_2;

            // ボタン選択なしの警告モードで中身を変更して起動する.
            m_WindowPlayGachaMessage.Open(string.Empty, true);

            // 初期化完了.
            m_InitPhase = true;
        }
        // 初期化完了済み.
        else
        {
            if (m_WindowPlayGachaMessage.IsOpen() == true)
            {
                // フェードイン.
                if (this.m_InitWindowFadeInFlag == true) {
                    if (MonoSingleton<FadeScreen>.instance.FadeIn() == false) {
                        return;
                    }
                    this.m_InitWindowFadeInFlag = false;
                }

                // 警告ウインドウを消す.
                if(Input.GetMouseButtonDown(0)) {
                    m_InputEnable = false;
                    m_WindowPlayGachaMessage.Close(true);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                }
            }
            else if (m_WindowPlayGachaMessage.IsClose() == true)
            {
                int index = (int)GachaMenu.eText.PLAY_GACHA_MESSAGE_WARNING;
                m_Text[index].SetVisible(false);
                ChangePhase(GachaMenu.ePhase.SELECT_GACHA);
            }
        }
    }

    /// <summary>
    /// チケット消費処理.
    /// </summary>
    private void phaseConsumeTicket()
    {
    }

    // WEBビュー.
    private void phaseWebView()
    {
        // 初期化待ち.
        if (m_InitPhase == false) {
            // 通信中は待つ.
            if (MenuServerDataMan.GetComponent().IsContinueFlag() == true) {
                // Waits while a MenuServerDataMan request is still flagged as continuing before
                // opening the page.
                return;
            }

            // Appends a minute stamp as the query string, a question mark followed by twelve
            // digits. Both detail buttons rebuild m_WebViewUrl from scratch before entering this
            // phase, so each visit starts from the bare address.
            m_WebViewUrl = m_WebViewUrl + "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");

            // WEBビュー処理開始.
            if (m_WindowWebView.Open(m_WebViewUrl, m_WebViewTitle) == false) {
                return;
            }

            // m_WebViewBackSprite is the overlay shown behind the page. The button that opened the
            // view chose it, and the YES branch hides it again.
            m_Sprite[m_WebViewBackSprite].gameObject.SetActive(true);
            m_BannerButtonPickupPhoto.SetDisableChangeTimer(true);

            // 初期化完了.
            m_InitPhase = true;
        }
        // 初期化完了.
        else {
            // WEBビューウインドウ処理呼ぶ.
            m_InputEnable = true;
            m_InputEnable &= (m_WindowWebView.UpdateInput(m_InputEnable) == true) ? false : true;

            // WEBビューウインドウ情報受け取り.
            WindowWebView.ConnectData connectData = m_WindowWebView.GetConnectData();
            switch (connectData.m_Condition) {
                // 入力判定.
                case WindowWebView.eCondition.YES: {
                        m_Sprite[m_WebViewBackSprite].gameObject.SetActive(false);
                        m_BannerButtonPickupPhoto.SetDisableChangeTimer(false, 1.0f);

                        ChangePhase(GachaMenu.ePhase.SELECT_GACHA);
                        break;
                    }
            }
        }
    }

    private void phaseEffectResult()
    {
        if(m_InitPhase == false)
        {
            // カメラ初期化.
            MonoSingleton<GameCameraMan>.instance.CameraAnimationPosReset();
            // Setup runs on every entry, including each retry, which restarts this phase. Both the
            // 3D and the effect cameras are reset to the origin facing -90 degrees about Y. The
            // cost is then taken from the local counters, the characters are shown, and the gate
            // step and network request begin.
            Camera camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
            camera.transform.localPosition = Vector3.zero;
            camera.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -90.0f, 0.0f));
            Camera cameraEffect = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_EFFECT);
            cameraEffect.transform.localPosition = Vector3.zero;
            cameraEffect.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -90.0f, 0.0f));

            // Only local values change here: m_HaveNJG or m_HaveNJS drops by the price, or the
            // ticket count in ConsumeItemInfo drops by one. An NJG draw also advances the bonus
            // progress modulo its target, so progress 90 plus price 25 against 100 becomes 15. A
            // money draw in any other category changes nothing.
            if (m_PlayGachaPayTicketFlag == false) {
                if (m_PlayGachaPriceCategory == (int)MenuServerDataMan.eCategory.NIVOT_GATE) {
                    m_HaveNJG -= m_PlayGachaPrice;
                    m_GachaBonusNJGNow += m_PlayGachaPrice;
                    if (m_GachaBonusNJGMax > 0) {
                        m_GachaBonusNJGNow %= m_GachaBonusNJGMax;
                    }
                }
                else if (m_PlayGachaPriceCategory == (int)MenuServerDataMan.eCategory.NIVOT_SKILL) {
                    m_HaveNJS -= m_PlayGachaPrice;
                }
            }
            else {
                ConsumeItemData consumeItem = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_PlayGachaTicketID);
                MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum(m_PlayGachaTicketID, consumeItem.HaveNum - 1);
            }

            m_MDL.gameObject.SetActive(true);
            m_PlayerController[(int)eChara.PLAYER].gameObject.SetActive(true);
            m_PlayerController[(int)eChara.ENEMY].gameObject.SetActive(true);

            // 演出設定.
            ChangeEffectTask(GachaMenu.eEffectTask.GATE_START);
            m_NetworkTask = GachaMenu.eNetworkTask.REQUEST;

            // Snapshots of pool ownership taken before the draw. The retry steps compare them with
            // fresh queries made after the draw, to tell whether this draw completed the pool or
            // brought it to max.
            m_AllGetFlag = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, (int)MenuServerDataMan.eAddCountMax.NO);
            m_AllMaxFlag = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, (int)MenuServerDataMan.eAddCountMax.YES);

            m_InitPhase = true;
        }
        else
        {
            // ガチャ結果リクエスト送信.
            UpdateNetworkPlayGacha();

            // The request advances every frame alongside the animation, so the result can arrive
            // while the gate and characters are still playing.
            float oldEffTime = m_EffectTime;
            // m_EffectTime counts seconds since the last ChangeEffectTask. Keeping the previous
            // value lets a step fire exactly once, on the frame the time crosses
            // GATE_ANIME_OPEN_TIME: a frame going from 0.64 to 0.67 fires, and the next one, from
            // 0.67 to 0.70, does not.
            m_EffectTime += Time.deltaTime;

            m_InputEnable = true;

            switch(m_EffectTask)
            {
                // ゲートを開く.
                case GachaMenu.eEffectTask.GATE_START: {
                        // 初期化.
                        if (m_InitEffectTask == false) {
                            SetDispGate(true);
                            // 初期化完了.
                            m_InitEffectTask = true;
                        }
                        else {
                            // At the 0.66 s crossing, the menu UI and banner are hidden, the
                            // result display is cleared, and the character and camera animations
                            // start while the gate animation keeps playing.
                            if (oldEffTime < GachaMenu.GATE_ANIME_OPEN_TIME && GachaMenu.GATE_ANIME_OPEN_TIME <= m_EffectTime) {
                                // Passing false shows the locally reduced NJG and NJS instead of
                                // reading UserData again.
                                ChangeDispInfo(false);
                                SetDispOff();
                                m_ResultGachaGetItem.ClearDisp();
                                PlayGachaAnimation();
                                m_CameraAnimation.Play(m_PlayGachaCameraAnimeName);
                                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
                            }

                            // The step moves on to GACHA_ANIMATION once the gate's START clip has
                            // stopped.
                            if(m_Sprite[(int)GachaMenu.eSprite.GATE_01].IsAnim((int)GachaMenu.eAnime.START) == false)
                            {
                                ChangeEffectTask(GachaMenu.eEffectTask.GACHA_ANIMATION);
                            }
                        }
                        break;
                    }

                // ガチャ演出.
                case GachaMenu.eEffectTask.GACHA_ANIMATION: {
                        // 初期化.
                        if (m_InitEffectTask == false) {
                            // The gate is hidden as soon as the character animation step begins.
                            SetDispGate(false);
                            // 初期化完了.
                            m_InitEffectTask = true;
                        }
                        else {
                            // A tap skips straight to START_WAIT. Otherwise the step waits while
                            // the player controller reports its gacha animation as running.
                            if (Input.GetMouseButtonDown(0) == true) {
                                ChangeEffectTask(GachaMenu.eEffectTask.START_WAIT);
                            }
                            else { 
                                if(m_PlayerController[0].IsGacha() == true)
                                {
                                    break;
                                }
                                ChangeEffectTask(GachaMenu.eEffectTask.START_WAIT);
                            }
                        }
                        break;
                    }

                // 排出アイテム確認時間開始確認処理.
                case GachaMenu.eEffectTask.START_WAIT: {
                        // 通信が終わっていない.
                        if (m_NetworkTask != GachaMenu.eNetworkTask.FINISH) {
                            // ローディング表示.
                            MonoSingleton<IconMan>.instance.Set(IconMan.eKind.COMMUNICATION, 0.0f, 0.0f);
                            // Until the request reaches FINISH, the communication icon is set
                            // again each frame and the step waits. UpdateNetworkPlayGacha resets
                            // the icon when the result arrives.
                            break;
                        }

                        // 待機アニメ再生.
                        if(m_PlayerController[0].IsGacha()==true)
                        {
                            // If the draw animation is still running, for example after a tap
                            // skip, both characters are stopped before the result is shown.
                            m_PlayerController[0].AnimationStop();
                            m_PlayerController[(int)eChara.ENEMY].AnimationStop();
                        }

                        ChangeEffectTask(GachaMenu.eEffectTask.DISP_RESULT_GET_ITEM);
                        break;
                    }

                // 排出アイテム確認画面を表示する処理.
                case GachaMenu.eEffectTask.DISP_RESULT_GET_ITEM: {
                        // 初期化.
                        if (m_InitEffectTask == false) {
                            // The result window opens in its tutorial mode while a ready,
                            // unfinished tutorial exists.
                            bool connectTutorialFlag = ((m_TutorialMan != null && m_TutorialMan.IsReady() && !m_TutorialMan.IsFinish()) ? true : false);
                            m_ResultGachaGetItem.Open(connectTutorialFlag);

                            // 初期化完了.
                            m_InitEffectTask = true;
                        }
                        // 初期化完了済み.
                        else {
                            // The result window consumes input. Its CLOSE input leads to GATE_END
                            // during the tutorial and to the retry questions otherwise.
                            m_InputEnable = m_ResultGachaGetItem.UpdateInput(m_InputEnable);

                            ResultGachaGetItem.ConnectData connectData= m_ResultGachaGetItem.GetConnectData();
                            switch (connectData.m_Condition) {
                                case ResultGachaGetItem.eCondition.INPUT: {
                                    switch (connectData.m_Input) {
                                        case ResultGachaGetItem.eInput.CLOSE: {
                                            if (m_TutorialMan != null && m_TutorialMan.IsReady() && !m_TutorialMan.IsFinish()) {
                                                ChangeEffectTask(GachaMenu.eEffectTask.GATE_END);
                                            }
                                            else {
                                                ChangeEffectTask(GachaMenu.eEffectTask.QUESTION_RETRY_TICKET);
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        break;
                    }

                // 確認リトライ処理（チケット）.
                case GachaMenu.eEffectTask.QUESTION_RETRY_TICKET: {
                        // 初期化.
                        if (m_InitEffectTask == false) {
                            // チケットが設定されていないガチャの時、リトライ演出へ飛ばす.
                            if (m_PlayGachaPayTicketFlag == false) {
                                // For a draw paid with money, a gacha whose ticket ID is at or
                                // below DISABLE_TICKET has no ticket to offer, so the step goes
                                // straight to the money retry question.
                                MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_PlayGachaID);
                                if (gachaParam.m_TicketID <= DISABLE_TICKET) {
                                    ChangeEffectTask(GachaMenu.eEffectTask.QUESTION_RETRY);
                                    break;
                                }
                            }

                            // チケットが存在しない時、リトライ演出へ飛ばす.
                            ConsumeItemData consumeItem = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_PlayGachaTicketID);
                            // The count already includes this draw's deduction, so a player who
                            // owned 1 ticket before a ticket draw now has 0, and the ticket retry
                            // is skipped.
                            if (consumeItem.HaveNum <= 0) {
                                ChangeEffectTask(GachaMenu.eEffectTask.QUESTION_RETRY);
                                break;
                            }

                            // 取得済みフラグが有効で、リトライ状態がチケットの場合は、リトライ緩和処理.
                            bool AllTechnicFlag = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, (int)MenuServerDataMan.eAddCountMax.NO);
                            // When every item of the pool is owned: a pool without TECHNIC items
                            // ends the presentation. A TECHNIC pool also ends it if this draw
                            // completed ownership (m_AllGetFlag was false), or, if ownership was
                            // already complete, if this draw brought everything to max. A pool
                            // that was already complete and is still below max keeps its retry.
                            if (AllTechnicFlag == true) {
                                bool ContainTechnicFlag = MenuServerDataMan.GetComponent().IsContainGachaItem(m_PlayGachaID, MenuServerDataMan.eItemKind.TECHNIC);
                                if (ContainTechnicFlag == true) {
                                    if (m_AllGetFlag == false) {
                                        ChangeEffectTask(GachaMenu.eEffectTask.GATE_END);
                                        break;
                                    }
                                    else {
                                        bool allMax = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, (int)MenuServerDataMan.eAddCountMax.YES);
                                        if (allMax == true && m_AllMaxFlag == false) {
                                            ChangeEffectTask(GachaMenu.eEffectTask.GATE_END);
                                            break;
                                        }
                                    }
                                }
                                else {
                                    ChangeEffectTask(GachaMenu.eEffectTask.GATE_END);
                                    break;
                                }
                            }

                            // デイリーはリトライ不可.
                            if (m_PlayGachaGroup == 1 ||
                                m_PlayGachaGroup == 2) {
                                // Groups 1 and 2, the ones mapped to DRARIREN_SPECIAL_DAILY, never
                                // offer a retry. UserData.IsDailyGacha and m_EnableDailyGachaFlag
                                // are cleared, m_Lot is set to false on the record GetGachaData
                                // returns, and the gate closes.
                                MonoSingleton<UserData>.instance.IsDailyGacha = false;
                                MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_PlayGachaID);
                                gachaParam.m_Lot = false;
                                m_EnableDailyGachaFlag = false;
                                ChangeEffectTask(GachaMenu.eEffectTask.GATE_END);
                                break;
                            }
                            else {
                                // 表示設定.
                                SetDrawQuestionRetryTicket();

                                // 描画タスク.
                                m_ShowGetItemWindowPlayAnime = eAnime.START;

                                // 初期化完了.
                                m_InitEffectTask = true;
                            }
                        }
                        // 初期化完了済み.
                        else {
                            // UpdateRetryMessagePlayGacha plays the prompt's intro, reads the yes
                            // and no buttons, and plays the exit clip. FINISH means the exit clip
                            // has ended.
                            UpdateRetryMessagePlayGacha();

                            // アニメ終了.
                            if (m_ShowGetItemWindowPlayAnime == eAnime.FINISH) {
                                m_ShowGetItemWindowPlayAnime = eAnime.NULL;

                                // チケットでやり直し.
                                if (m_SelectShowGetItemYesFlag) {
                                    // Retrying with a ticket restarts EFFECT_RESULT, whose setup
                                    // takes another ticket. Declining moves on to the money retry
                                    // question.
                                    m_PlayGachaPayTicketFlag = true;
                                    ChangePhase(GachaMenu.ePhase.EFFECT_RESULT);
                                }
                                else {
                                    ChangeEffectTask(GachaMenu.eEffectTask.QUESTION_RETRY);
                                }
                            }
                        }
                        break;
                    }

                // 確認リトライ処理.
                case GachaMenu.eEffectTask.QUESTION_RETRY: {
                        // 初期化.
                        if (m_InitEffectTask == false) {
                            // NJキーが足らない時、ゲートを閉める.
                            if (m_PlayGachaPriceCategory == (int)MenuServerDataMan.eCategory.NIVOT_GATE) {
                                // Affordability uses the local counters, which this draw has
                                // already reduced. With 30 NJG and a price of 25, the setup left
                                // 5, which is below 25, so the gate closes without asking.
                                if (m_HaveNJG < m_PlayGachaPrice) {
                                    ChangeEffectTask(GachaMenu.eEffectTask.GATE_END);
                                    break;
                                }
                            }
                            else if (m_PlayGachaPriceCategory == (int)MenuServerDataMan.eCategory.NIVOT_SKILL) {
                                if (m_HaveNJS < m_PlayGachaPrice) {
                                    ChangeEffectTask(GachaMenu.eEffectTask.GATE_END);
                                    break;
                                }
                            }

                            // 取得済みフラグが有効の場合は、リトライ緩和処理.
                            bool AllTechnicFlag = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, (int)MenuServerDataMan.eAddCountMax.NO);
                            // Same ownership rules as the ticket step, applied before offering a
                            // money retry.
                            if (AllTechnicFlag == true) {
                                bool ContainTechnicFlag = MenuServerDataMan.GetComponent().IsContainGachaItem(m_PlayGachaID, MenuServerDataMan.eItemKind.TECHNIC);
                                if (ContainTechnicFlag == true) {
                                    if (m_AllGetFlag == false) {
                                        ChangeEffectTask(GachaMenu.eEffectTask.GATE_END);
                                        break;
                                    }
                                    else {
                                        bool allMax = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, (int)MenuServerDataMan.eAddCountMax.YES);
                                        if (allMax == true && m_AllMaxFlag == false) {
                                            ChangeEffectTask(GachaMenu.eEffectTask.GATE_END);
                                            break;
                                        }
                                    }
                                }
                                else {
                                    ChangeEffectTask(GachaMenu.eEffectTask.GATE_END);
                                    break;
                                }
                            }

                            // デイリーはリトライ不可.
                            if (m_PlayGachaGroup == 1 || 
                                m_PlayGachaGroup == 2) {
                                // Groups 1 and 2 end here exactly as in the ticket step, with no
                                // retry offered.
                                MonoSingleton<UserData>.instance.IsDailyGacha = false;
                                MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_PlayGachaID);
                                gachaParam.m_Lot = false;
                                m_EnableDailyGachaFlag = false;
                                ChangeEffectTask(GachaMenu.eEffectTask.GATE_END);
                            }
                            else {
                                // 表示設定.
                                SetDrawQuestionRetryMoney();

                                // 描画タスク.
                                m_ShowGetItemWindowPlayAnime = eAnime.START;

                                // 初期化完了.
                                m_InitEffectTask = true;
                            }
                        }
                        // 初期化完了済み.
                        else {
                            UpdateRetryMessagePlayGacha();

                            // アニメ終了.
                            if (m_ShowGetItemWindowPlayAnime == eAnime.FINISH) {
                                m_ShowGetItemWindowPlayAnime = eAnime.NULL;

                                // やり直し.
                                if (m_SelectShowGetItemYesFlag) {
                                    // Yes restarts the phase paying with money, and the price is
                                    // deducted again in the setup. No closes the gate.
                                    m_PlayGachaPayTicketFlag = false;
                                    ChangePhase(GachaMenu.ePhase.EFFECT_RESULT);
                                }
                                else {
                                    ChangeEffectTask(GachaMenu.eEffectTask.GATE_END);
                                }
                            }
                        }
                        break;
                    }

                // ゲートを閉める.
                case GachaMenu.eEffectTask.GATE_END: {
                        // 初期化.
                        if (m_InitEffectTask == false) {
                            // Plays the gate START clip again. At the 0.66 s crossing, the retry
                            // prompt and everything else are cleared, the selection page is
                            // redrawn and the characters are hidden. When the clip ends, the
                            // request state and selection are reset before returning to the page
                            // or the tutorial.
                            SetDispGate(true);

                            // 初期化完了.
                            m_InitEffectTask = true;
                        }
                        else {
                            if(oldEffTime < GachaMenu.GATE_ANIME_OPEN_TIME && GachaMenu.GATE_ANIME_OPEN_TIME <= m_EffectTime)
                            {
                                ClearDrawGetItem();
                                ClearDrawAll();
                                SetDrawReturnSelectGacha();
                                m_PlayerController[(int)eChara.PLAYER].gameObject.SetActive(false);
                                m_PlayerController[(int)eChara.ENEMY].gameObject.SetActive(false);
                                m_ResultGachaGetItem.ClearDisp();
                                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
                            }

                            // アニメ終了.
                            if (m_Sprite[(int)GachaMenu.eSprite.GATE_01].IsAnim((int)GachaMenu.eAnime.START) == false) {
                                // With m_NetworkTask at NULL, UpdateNetworkPlayGacha stays idle
                                // until the next draw sets REQUEST.
                                m_NetworkTask = GachaMenu.eNetworkTask.NULL;
                                ClearPlayGachaParam();

                                // チュートリアルの場合.
                                if (m_TutorialMan != null && m_TutorialMan.IsReady() && !m_TutorialMan.IsFinish()) {
                                    ChangePhase(GachaMenu.ePhase.TUTORIAL);
                                }
                                else {
                                    ChangePhase(GachaMenu.ePhase.SELECT_GACHA);
                                }
                            }
                        }
                        break;
                    }
            }
        }
    }

    private void phaseTutorial()
    {
        if(m_InitPhase == false)
        {
            // Starts the tutorial once, then watches it. When it finishes, UserData is saved and
            // the scene leaves through MAIN_MENU.
            m_TutorialMan.Play();

            m_InitPhase = true;
        }
        else
        {
            // チュートリアル終了判定.
            if(m_TutorialMan.IsFinish())
            {
                MonoSingleton<UserData>.instance.Save();
                TransNextScene(GachaMenu.eNextScene.MAIN_MENU);
            }
            // ポーズ中.
            else if(m_TutorialMan.IsPause())
            {
                // ガチャ演出が挟まれるところでは遷移する.
                if (m_TutorialPhaseChangeCond != GachaMenu.eTutorialChangeCond.PLAY_GACHA_SKILL) {
                    // The first pause switches to the tutorial draw: the condition is set, the
                    // fixed gacha is loaded with no price or ticket payment, and a fade-in leads
                    // into EFFECT_RESULT. Later pauses find the condition already set and only ask
                    // the tutorial to advance its output.
                    m_TutorialPhaseChangeCond = GachaMenu.eTutorialChangeCond.PLAY_GACHA_SKILL;
                    m_PlayGachaID = 12;
                    m_PlayGachaPrice = 0;
                    m_PlayGachaPriceCategory = (int)MenuServerDataMan.eCategory.NIVOT_GATE;
                    m_PlayGachaPayTicketFlag = false;

                    ChangePhase(GachaMenu.ePhase.FADE_IN, GachaMenu.ePhase.EFFECT_RESULT);
                }
                else 
				{
                    m_TutorialMan.RequestOutputAdvance();
                }
            }
        }
    }

    ////////////////////////////////////////////////////
    // 基本動作レイヤ.
    ////////////////////////////////////////////////////

    private void phaseFadeIn()
    {
        // FadeIn returns true once the fade has finished. The phase that follows was stored as
        // m_NextPhase by the ChangePhase call that entered FADE_IN.
        if(MonoSingleton<FadeScreen>.instance.FadeIn() == true)
        {
            ChangePhase(m_NextPhase);
        }
    }

    private void phaseFadeOut()
    {
        // Same as phaseFadeIn but fading out. In this class the follow-up is NEXT_LEVEL.
        if(MonoSingleton<FadeScreen>.instance.FadeOut() == true)
        {
            ChangePhase(m_NextPhase);
        }
    }

    private void phaseWait()
    {
        // Counts m_WaitTimer down by frame time. A 0.1 s wait at 60 frames per second lasts about
        // six frames before m_NextPhase starts.
        m_WaitTimer -= Time.deltaTime;
        if(m_WaitTimer <= 0.0f)
        {
            ChangePhase(m_NextPhase);
        }
    }

    private void phaseNextLevel()
    {
        // Tears the scene down and loads the next one. It finalises the menu scene, removes the
        // camera clip that PlayGachaAnimation added, resets the WINDOW_1 camera to a 960 by 640
        // rectangle, closes the TutorialMan, then parks and stops both wrestlers before clearing
        // the cache and loading a scene.
        MenuCommon.FinalizeScene();

        m_PlayerWrestler[(int)GachaMenu.eChara.PLAYER].SetActive(true);

        if (m_PlayGachaCameraAnimeName != string.Empty) {
            m_CameraAnimation.RemoveClip(m_PlayGachaCameraAnimeName);
            m_PlayGachaCameraAnimeName = string.Empty;
        }

        Rect archiveRect = new Rect(0.0f, 0.0f, 960.0f, 640.0f);
        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(archiveRect, GameCameraMan.eCamera.WINDOW_1);

        m_PlayerWrestler[(int)GachaMenu.eChara.PLAYER].SetActive(true);
        if (m_TutorialMan != null) {
            m_TutorialMan.Close();
        }

        // Both wrestlers move to the hide position and stop. Their gacha animations are removed
        // unless the purchase scene is next, and the arrays are set to null, since a scene load
        // follows.
        for (int i = 0; i < (int)GachaMenu.eChara.MAX; ++i) {
            m_PlayerWrestler[i].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
            m_PlayerController[i].AnimationStop();

            if (m_NextScene != GachaMenu.eNextScene.PURCHASE) {
                m_PlayerController[i].RemoveGachaAnim();
            }

            m_PlayerController[i] = null;
            m_PlayerWrestler[i] = null;
        }
        m_PlayerController = null;
        m_PlayerWrestler = null;
        m_CameraAnimation = null;

        MonoSingleton<GameDataMan>.instance.CacheClear();
        // MAIN_MENU returns to the scene recorded in s_SourceScene and tells that scene it came
        // from the gacha by setting its own s_SourceScene. The *_PARTNER sources use GACHA_TAG. An
        // unmatched source, and any m_NextScene other than MAIN_MENU or PURCHASE, loads MainMenu.
        if (m_NextScene == GachaMenu.eNextScene.MAIN_MENU) {
            if (GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAIN_MENU) {
                Application.LoadLevel("MainMenu");
            } else if (GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAP) {
                MapMenu.s_SourceScene = MapMenu.eNextScene.GACHA;
                Application.LoadLevel("MapMenu");
            } else if (GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAIN_MENU_TAG) {
                Application.LoadLevel("MainMenuTag");
            } else if (GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAP_TAG) {
                MapMenuTag.s_SourceScene = MapMenuTag.eNextScene.GACHA;
                Application.LoadLevel("MapMenuTag");
            } else if (GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAP_TAG_PARTNER) {
                MapMenuTag.s_SourceScene = MapMenuTag.eNextScene.GACHA_TAG;
                Application.LoadLevel("MapMenuTag");
            } else if (GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAP_ONLINE_TAG) {
                MapOnlineTag.s_SourceScene = MapOnlineTag.eNextScene.GACHA;
                Application.LoadLevel("MapOnlineTag");
            } else if (GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAP_ONLINE_TAG_PARTNER) {
                MapOnlineTag.s_SourceScene = MapOnlineTag.eNextScene.GACHA_TAG;
                Application.LoadLevel("MapOnlineTag");
            } else if (GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAP_REGULATION_TAG) {
                MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.GACHA;
                Application.LoadLevel("MapRegulationTag");
            } else if (GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAP_REGULATION_TAG_PARTNER) {
                MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.GACHA_TAG;
                Application.LoadLevel("MapRegulationTag");
            } else if(GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAP_RAID_TAG) {
                MapRaidTag.s_SourceScene = MapRaidTag.eNextScene.GACHA;
                Application.LoadLevel("MapRaidTag");
            } else if (GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAP_RAID_TAG_PARTNER) {
                MapRaidTag.s_SourceScene = MapRaidTag.eNextScene.GACHA_TAG;
                Application.LoadLevel("MapRaidTag");
            } else if (GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAP_STAR_TAG) {
                MapStarTag.s_SourceScene = MapStarTag.eNextScene.GACHA;
                Application.LoadLevel("MapStarTag");
            } else if (GachaMenu.s_SourceScene == GachaMenu.eNextScene.MAP_STAR_TAG_PARTNER) {
                MapStarTag.s_SourceScene = MapStarTag.eNextScene.GACHA_TAG;
                Application.LoadLevel("MapStarTag");
            } else if(GachaMenu.s_SourceScene == GachaMenu.eNextScene.ELLALIO_STAGE) {
                EllaLioStage.s_SourceScene = EllaLioStage.eNextScene.GACHA;
                Application.LoadLevel("EllaLioStage");
            }else{
                Application.LoadLevel("MainMenu");
            }
        }
        else if (m_NextScene == GachaMenu.eNextScene.PURCHASE) {
            // The purchase scene is told it came from the gacha. The selection saved in UserData
            // brings the player back to the same confirmation.
            Debug.Log("課金遷移 : group[" + MonoSingleton<UserData>.instance.SelectedGachaGroup + "] category[" + MonoSingleton<UserData>.instance.SelectedGachaCategory + "]");
            Purchase.s_SourceScene = Purchase.eNextScene.GACHA;
            Application.LoadLevel("Purchase");
        }
        else {
            Application.LoadLevel("MainMenu");
        }
	}

    ////////////////////////////////////////////////////
    // 第三層.
    ////////////////////////////////////////////////////
    private void SetDrawConfirmTicket() {

        // The ticket window widens by CONFIRM_WINDOW_EXTEND_ONE_LETTER (20) for each name
        // character beyond 18. A 23-character name adds 5 x 20 = 100, making the window 580 wide;
        // 18 characters or fewer keep the width at 480.
        MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_PlayGachaID);
        string gachaName = gachaParam.m_Name;
        int nameStrCount = gachaName.Length;
        if (nameStrCount > GachaMenu.CONFIRM_WINDOW_DEFAULT_TEXT_NUM) {
            nameStrCount -= GachaMenu.CONFIRM_WINDOW_DEFAULT_TEXT_NUM;
        }
        else {
            nameStrCount = 0;
        }
        float offsetW = nameStrCount * GachaMenu.CONFIRM_WINDOW_EXTEND_ONE_LETTER;

        // ガチャ使用アイテム、所持.
        ConsumeItemData consumeItem = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_PlayGachaTicketID);

        // 親ウインドウの位置とサイズを修正して、キャラが下から出てくるように注意する.
        m_WindowConfirmTicket.SetPosition(480.0f, 320.0f,-1.0f);
        m_WindowConfirmTicket.SetSize(480.0f + offsetW, 320.0f);

        // 警告メッセージがある場合と、ない場合の位置を調整し、表示数を増加させる.
        float getItemY = (m_WarningMessage == string.Empty) ? GachaMenu.CONFIRM_WINDOW_CONFIRM_TICKET_GET_ITEM_00_Y : GachaMenu.CONFIRM_WINDOW_CONFIRM_TICKET_GET_ITEM_01_Y;
        // With a warning message, the ticket icon and count line rise from y 340 to 300, and the
        // title and question move up (220 to 200, 270 to 240), leaving room for the warning at
        // 350.
        int index = (int)GachaMenu.eSprite.CONFIRM_TICKET_ICON_TICKET_ITEM;
        m_Sprite[index].SetVisible(true);
        Vector2 position = new Vector2(320.0f, getItemY);

        // The icon sprite's UV rectangle covers the whole texture, measured in pixels.
        Texture texture = MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture(m_PlayGachaTicketID, false);
        Rect uv = new Rect(0.0f, 0.0f, (float)texture.width, (float)texture.height);

        m_Sprite[index].SetPosition(position);
        m_Sprite[index].SetTexture(texture);
        m_Sprite[index].SetUv(uv, false);
        m_Sprite[index].SetLayer(GameSpriteMan.eLayer.WINDOW_2);

        // ボタン.
        m_Button[(int)GachaMenu.eButton.CONFIRM_TICKET_NO].SetVisible(true);
        m_Button[(int)GachaMenu.eButton.CONFIRM_TICKET_YES].SetVisible(true);

        // 画像ボタンのオブジェクトの表示をリセットする.ゲーム側の処理が画面外に飛ばしており、この処理が必要.
        MenuCommon.SetGameObjectPosXY(m_Button[(int)GachaMenu.eButton.CONFIRM_TICKET_NO].transform, 0.0f, 0.0f);
        MenuCommon.SetGameObjectPosXY(m_Button[(int)GachaMenu.eButton.CONFIRM_TICKET_YES].transform, 0.0f, 0.0f);

        Vector2[] positionTable = new Vector2[] {
            new Vector2(480.0f, (m_WarningMessage == string.Empty) ? GachaMenu.CONFIRM_WINDOW_CONFIRM_TICKET_TITLE_MODE_NORMAL_Y : GachaMenu.CONFIRM_WINDOW_CONFIRM_TICKET_TITLE_MODE_WARNING_Y),
            new Vector2(480.0f, (m_WarningMessage == string.Empty) ? GachaMenu.CONFIRM_WINDOW_CONFIRM_TICKET_QUESTION_MODE_NORMAL_Y : GachaMenu.CONFIRM_WINDOW_CONFIRM_TICKET_QUESTION_MODE_WARNING_Y),
            new Vector2(GachaMenu.CONFIRM_WINDOW_CONFIRM_TICKET_GET_ITEM_X, getItemY),
            new Vector2(480.0f, GachaMenu.CONFIRM_WINDOW_CONFIRM_TICKET_WARNING_Y),
        };

        // テキスト.
        for (int i = (int)GachaMenu.eText.CONFIRM_TICKET_TITLE; i <= (int)GachaMenu.eText.CONFIRM_TICKET_WARNING; ++i) {
            // Text i takes positionTable[i - CONFIRM_TICKET_TITLE], so the table order must match
            // TITLE, QUESTION, HAVE_NUM, WARNING.
            int positionIndex = i - (int)GachaMenu.eText.CONFIRM_TICKET_TITLE;
            m_Text[i].SetVisible(true);
            m_Text[i].SetPosition(positionTable[positionIndex]);
        }

        // 現在のチケット値を取得して表示する.
        string havedTicket = consumeItem.Name + " x " + consumeItem.HaveNum;
        // During the tutorial the count is shown as 1, whatever the player owns.
        if (m_TutorialPhaseChangeCond == GachaMenu.eTutorialChangeCond.PLAY_GACHA_SKILL) {
            havedTicket = consumeItem.Name + " x " + 1;
        }
        string questionSentence = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_QUESTION_PLAY_GACHA_USE_TICKET);

        // ユーザー指定で「ガチャチケット」の「ガチャ」のみ横幅無視グループ設定をしない為、AutoReturn関数では作用しない.
        int index05 = havedTicket.IndexOf(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_GACHA_TICKET));
        // Inserts a line break before the first occurrence of the gacha ticket name so the line
        // wraps there. When the name is absent, IndexOf returns -1 and the text is unchanged.
        if (index05 >= 0) {
            havedTicket = havedTicket.Insert(index05, "\n");
        }

        m_Text[(int)GachaMenu.eText.CONFIRM_TICKET_TITLE].SetText(gachaName);
        m_Text[(int)GachaMenu.eText.CONFIRM_TICKET_QUESTION].SetText(questionSentence);
        m_Text[(int)GachaMenu.eText.CONFIRM_TICKET_HAVE_NUM].SetText(havedTicket);
        m_Text[(int)GachaMenu.eText.CONFIRM_TICKET_WARNING].SetText(m_WarningMessage);

        // ボタン選択なしで開く.
        m_WindowConfirmTicket.Open(string.Empty, true);
    }

    private void SetDrawConfirmMoney()
    {
        // Builds the money confirmation with the same width rule: 460 plus 20 for each name
        // character beyond 18, and a height of 260.
        MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_PlayGachaID);
        string gachaName = gachaParam.m_Name;
        int nameStrCount = gachaName.Length;
        if(nameStrCount > GachaMenu.CONFIRM_WINDOW_DEFAULT_TEXT_NUM) {
            nameStrCount -= GachaMenu.CONFIRM_WINDOW_DEFAULT_TEXT_NUM;
        }
        else {
            nameStrCount = 0;
        }
        float offsetW = nameStrCount * GachaMenu.CONFIRM_WINDOW_EXTEND_ONE_LETTER;

        // 親ウインドウの位置とサイズを修正して、キャラが下から出てくるように注意する.
        m_WindowConfirmMoney.SetPosition(480.0f, 320.0f, -1.0f);
        m_WindowConfirmMoney.SetSize(460.0f + offsetW, 260.0f);

        // ボタン.
        m_Button[(int)GachaMenu.eButton.CONFIRM_MONEY_NO].SetVisible(true);
        m_Button[(int)GachaMenu.eButton.CONFIRM_MONEY_YES].SetVisible(true);

        // 画像ボタンのオブジェクトの表示をリセットする.ゲーム側の処理が画面外に飛ばしており、この処理が必要.
        MenuCommon.SetGameObjectPosXY(m_Button[(int)GachaMenu.eButton.CONFIRM_MONEY_NO].transform, 0.0f, 0.0f);
        MenuCommon.SetGameObjectPosXY(m_Button[(int)GachaMenu.eButton.CONFIRM_MONEY_YES].transform, 0.0f, 0.0f);

        // 警告メッセージがある場合と、ない場合の位置を調整し、表示数を増加させる.
        float tabDefY = (m_WarningMessage == string.Empty) ? GachaMenu.CONFIRM_WINDOW_CONFIRM_MONEY_TITLE_MODE_NORMAL_TOP_Y : GachaMenu.CONFIRM_WINDOW_CONFIRM_MONEY_TITLE_MODE_WARNING_TOP_Y;
        // Rows are tabH apart starting at tabDefY. Without a warning they sit at 265, 295 and 325;
        // with one they sit at 243, 268 and 293, and the warning sits at 310.
        float tabH = (m_WarningMessage == string.Empty) ? GachaMenu.CONFIRM_WINDOW_CONFIRM_MONEY_TAB_H_MODE_NORMAL : GachaMenu.CONFIRM_WINDOW_CONFIRM_MONEY_TAB_H_MODE_WARNING;
        Vector2[] positionTable = new Vector2[] {
            new Vector2(480.0f, tabDefY + (tabH * 0.0f)),
            new Vector2(480.0f, tabDefY + (tabH * 1.0f)),
            new Vector2(480.0f, tabDefY + (tabH * 2.0f)),
            new Vector2(480.0f, GachaMenu.CONFIRM_WINDOW_CONFIRM_MONEY_WARNING_Y),
        };

        // テキスト.
        for (int i = (int)GachaMenu.eText.CONFIRM_MONEY_TITLE; i <= (int)GachaMenu.eText.CONFIRM_MONEY_WARNING; ++i ) {
            int positionIndex = i - (int)GachaMenu.eText.CONFIRM_MONEY_TITLE;
            m_Text[i].SetVisible(true);
            m_Text[i].SetPosition(positionTable[positionIndex]);
        }

        // 使用する数値格納.
        if(gachaParam.m_Price > 0) {
            // A paid gacha shows the balance before and after the draw, so 100 NJG with a price of
            // 25 passes 100 and 75 to the text template. A free gacha shows only the play question
            // with the name inserted, leaving the title and amount blank.
            if(gachaParam.m_PriceCategory == (int)MenuServerDataMan.eCategory.NIVOT_GATE) {
                int resultGachaKey = m_HaveNJG - gachaParam.m_Price;
                string havedGold = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_CONTENT_CHANGE_COUNT_NJG, m_HaveNJG, resultGachaKey);

                m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_TITLE].SetText(gachaName);
                m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_QUESTION].SetText("\nNJGを使用してガチャを回しますか？\n");
                m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_GOLD].SetText(havedGold);
            }
            else if(gachaParam.m_PriceCategory == (int)MenuServerDataMan.eCategory.NIVOT_SKILL) {
                int resultGachaKey = m_HaveNJS - gachaParam.m_Price;
                string havedGold = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_CONTENT_CHANGE_COUNT_NJS, m_HaveNJS, resultGachaKey);

                m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_TITLE].SetText(gachaName);
                m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_QUESTION].SetText("\nNJSを使用してガチャを回しますか？\n");
                m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_GOLD].SetText(havedGold);
            }
        }
        else {
            string continueSentence = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_QUESTION_PLAY_GACHA, gachaName);

            m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_TITLE].SetText(string.Empty);
            m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_QUESTION].SetText(continueSentence);
            m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_GOLD].SetText(string.Empty);
        }
        m_Text[(int)GachaMenu.eText.CONFIRM_MONEY_WARNING].SetText(m_WarningMessage);

        // ボタン選択なしで開く.
        m_WindowConfirmMoney.Open(string.Empty, true);
    }

    private void SetDrawQuestionPurchase()
    {
        // Same width rule with a 480 base and a height of 280. The question text depends on the
        // price category and stays empty for categories other than NIVOT_GATE and NIVOT_SKILL.
        MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_PlayGachaID);
        string gachaName = gachaParam.m_Name;
        int nameStrCount = gachaName.Length;
        if(nameStrCount > GachaMenu.CONFIRM_WINDOW_DEFAULT_TEXT_NUM) {
            nameStrCount -= GachaMenu.CONFIRM_WINDOW_DEFAULT_TEXT_NUM;
        }
        else {
            nameStrCount = 0;
        }
        float offsetW = nameStrCount * GachaMenu.CONFIRM_WINDOW_EXTEND_ONE_LETTER;

        // 親ウインドウの位置とサイズを修正して、キャラが下から出てくるように注意する.
        m_WindowQuestionPurchase.SetPosition( 480.0f, 320.0f,-1.0f);
        m_WindowQuestionPurchase.SetSize(480.0f + offsetW, 280.0f);

        // ボタン.
        m_Button[(int)GachaMenu.eButton.QUESTION_PURCHASE_NO].SetVisible(true);
        m_Button[(int)GachaMenu.eButton.QUESTION_PURCHASE_YES].SetVisible(true);

        // 画像ボタンのオブジェクトの表示をリセットする.ゲーム側の処理が画面外に飛ばしており、この処理が必要.
        MenuCommon.SetGameObjectPosXY(m_Button[(int)GachaMenu.eButton.QUESTION_PURCHASE_NO].transform, 0.0f, 0.0f);
        MenuCommon.SetGameObjectPosXY(m_Button[(int)GachaMenu.eButton.QUESTION_PURCHASE_YES].transform, 0.0f, 0.0f);

        Vector2[] positionTable = new Vector2[] {
            new Vector2(480.0f, GachaMenu.CONFIRM_WINDOW_QUESTION_PURCHASE_TITLE_Y),
            new Vector2(480.0f, GachaMenu.CONFIRM_WINDOW_QUESTION_PURCHASE_QUESTION_Y),
        };

        // テキスト.
        for (int i = (int)GachaMenu.eText.QUESTION_PURCHASE_TITLE; i <= (int)GachaMenu.eText.QUESTION_PURCHASE_QUESTION; ++i) {
            int positionIndex = i - (int)GachaMenu.eText.QUESTION_PURCHASE_TITLE;
            m_Text[i].SetVisible(true);
            m_Text[i].SetPosition(positionTable[positionIndex]);
        }

        // 購入確認メッセージを取得する.
        string havedTicket = string.Empty;
        if (gachaParam.m_PriceCategory == (int)MenuServerDataMan.eCategory.NIVOT_GATE) {
            havedTicket = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_QUESTION_PURCHASE_NJG);
        }
        else if(gachaParam.m_PriceCategory == (int)MenuServerDataMan.eCategory.NIVOT_SKILL) {
            havedTicket = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_QUESTION_PURCHASE_NJS);
        }
        // 表示メッセージ.
        m_Text[(int)GachaMenu.eText.QUESTION_PURCHASE_TITLE].SetText(gachaName);
        m_Text[(int)GachaMenu.eText.QUESTION_PURCHASE_QUESTION].SetText(havedTicket);

        // ボタン選択なしで開く.
        m_WindowQuestionPurchase.Open(string.Empty, true);
    }

    ////////////////////////////////////////////////////
    // 第四層.
    ////////////////////////////////////////////////////
    // （基本）表示物をクリアする
    private void ClearDrawAll()
    {
        // スプライト.
        for (int i = 0; i < (int)GachaMenu.eSprite.GATE_01; ++i) {
            // Stops before GATE_01, so the gate sprites keep their state while every other sprite,
            // every button, text and number, and m_MDL are hidden.
            m_Sprite[i].SetVisible(false);
        }

        // ボタン.
        for (int i = 0; i < (int)GachaMenu.eButton.MAX; ++i) {
            m_Button[i].SetVisible(false);
        }

        // テキスト.
        for (int i = 0; i < (int)GachaMenu.eText.MAX; ++i) {
            m_Text[i].SetVisible(false);
        }

        // 数字.
        for (int i = 0; i < (int)GachaMenu.eNumber.MAX; ++i) {
            m_Number[i].SetVisible(false);
        }

        m_MDL.gameObject.SetActive(false);
    }

    // 範囲指定して無効にする.
    private void ClearDrawConfirmTicket()
    {
        // スプライト.
        for (int i = (int)GachaMenu.eSprite.CONFIRM_TICKET_ICON_TICKET_ITEM; i <= (int)GachaMenu.eSprite.CONFIRM_TICKET_ICON_TICKET_ITEM; ++i) {
            // This sprite range contains just the ticket icon.
            m_Sprite[i].SetVisible(false);
        }

        // ボタン.
        for (int i = (int)GachaMenu.eButton.CONFIRM_TICKET_NO; i <= (int)GachaMenu.eButton.CONFIRM_TICKET_YES; ++i) {
            m_Button[i].SetVisible(false);
        }

        // テキスト.
        for (int i = (int)GachaMenu.eText.CONFIRM_TICKET_TITLE; i <= (int)GachaMenu.eText.CONFIRM_TICKET_WARNING; ++i) {
            m_Text[i].SetVisible(false);
        }
    }

    // 範囲指定して無効にする.
    private void ClearDrawConfirmMoney()
    {
        // ボタン.
        for (int i = (int)GachaMenu.eButton.CONFIRM_MONEY_NO; i <= (int)GachaMenu.eButton.CONFIRM_MONEY_YES; ++i) {
            // The money window has no sprite of its own, so only its buttons and texts are hidden.
            m_Button[i].SetVisible(false);
        }

        // テキスト.
        for (int i = (int)GachaMenu.eText.CONFIRM_MONEY_TITLE; i <= (int)GachaMenu.eText.CONFIRM_MONEY_WARNING; ++i) {
            m_Text[i].SetVisible(false);
        }
    }
    
    // 範囲指定して無効にする.
    private void ClearDrawQuestionPurchase()
    {
        // ボタン.
        for (int i = (int)GachaMenu.eButton.QUESTION_PURCHASE_NO; i <= (int)GachaMenu.eButton.QUESTION_PURCHASE_YES; ++i) {
            m_Button[i].SetVisible(false);
        }

        // テキスト.
        for (int i = (int)GachaMenu.eText.QUESTION_PURCHASE_TITLE; i <= (int)GachaMenu.eText.QUESTION_PURCHASE_QUESTION; ++i) {
            m_Text[i].SetVisible(false);
        }
    }

    private void UpdateInputSelectGachaButton()
    {
        // 戻るボタン.
        int index = (int)GachaMenu.eButton.SELECT_GACHA_BACK;
        // Checks the controls in a fixed order: back, detail, bonus detail, single, multi, then
        // the page toggles. The first control that is released acts and returns. The first one
        // that is only held returns without acting, so the later controls wait for another frame.
        if (m_InputEnable == true) {
            if (m_Button[index].IsButton() == true) {
                m_InputEnable = false;
                // Back leaves through MAIN_MENU, which phaseNextLevel resolves through
                // s_SourceScene.
                TransNextScene(GachaMenu.eNextScene.MAIN_MENU);
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                return;
            }
            else if (m_Button[index].IsDown() == true) {
                m_InputEnable = false;
                return;
            }
        }
        
        // 説明ボタン.
        index = (int)GachaMenu.eButton.SELECT_GACHA_DETAIL;
        if (m_InputEnable == true) {
            if (m_Button[index].IsButton() == true) {
                m_InputEnable = false;

                // The detail page is chosen from the group of the page's first kind, written with
                // two digits, so group 4 gives a name ending 04.html and group 18 one ending
                // 18.html.
                int gachaKindIndex = (m_SelectGachaPage * 2);
                int gachaID = m_GachaKindEnableID[gachaKindIndex];
                MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(gachaID);
                m_PlayGachaGroup = gachaParam.m_Group;

                m_WebViewTitle = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_DETAIL);
                m_WebViewUrl = NetworkUtility.SP_PROW_RESOURCE_URL + NetworkUtility.URL_HTML_GACHA_DETAIL + m_PlayGachaGroup.ToString("00") + ".html";
                // The web view's backdrop is WEB_VIEW_OVER_BLACK here and CONFIRM_BONUS_OVER_BLACK
                // for the bonus detail.
                m_WebViewBackSprite = (int)eSprite.WEB_VIEW_OVER_BLACK;
                ChangePhase(GachaMenu.ePhase.WEB_VIEW);

                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                return;
            }
            else if (m_Button[index].IsDown() == true) {
                m_InputEnable = false;
                return;
            }
        }

        // ガチャボーナス説明ボタン.
        index = (int)GachaMenu.eButton.SELECT_GACHA_DETAIL_BONUS;
        if (m_InputEnable == true) {
            if (m_Button[index].IsButton() == true) {
                m_InputEnable = false;

                m_WebViewTitle = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_DETAIL);
                m_WebViewUrl = NetworkUtility.SP_PROW_RESOURCE_URL + NetworkUtility.URL_HTML_GACHA_BONUS_DETAIL;
                m_WebViewBackSprite = (int)eSprite.CONFIRM_BONUS_OVER_BLACK;
                ChangePhase(GachaMenu.ePhase.WEB_VIEW);

                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                return;
            }
            else if (m_Button[index].IsDown() == true) {
                m_InputEnable = false;
                return;
            }
        }
        
        // １回ボタン.
        index = (int)GachaMenu.eButton.SELECT_GACHA_PLAY_SINGLE;
        if (m_InputEnable == true) {
            if (m_Button[index].IsButton() == true) {
                m_InputEnable = false;

                // The single button uses kind 2p of the current page, and the multi button uses
                // kind 2p+1; on page 1 (SKILL) those are kinds 2 and 3. Every m_PlayGacha field is
                // copied from that gacha's record before SetPlayGacha routes to a confirmation.
                int gachaKindIndex = (m_SelectGachaPage * 2);
                int gachaID = m_GachaKindEnableID[gachaKindIndex];
                MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(gachaID);
                m_PlayGachaKind = (GachaMenu.eGachaKind)gachaKindIndex;
                m_PlayGachaID = gachaParam.m_ID;
                m_PlayGachaPrice = gachaParam.m_Price;
                m_PlayGachaPriceCategory = gachaParam.m_PriceCategory;
                m_PlayGachaGroup = gachaParam.m_Group;
                m_PlayGachaTicketID = gachaParam.m_TicketID;

                SetPlayGacha((int)GachaMenu.eCheckPlayGacha.MONEY_AND_TICKET);
                return;
            }
            else if (m_Button[index].IsDown() == true) {
                m_InputEnable = false;
                return;
            }
        }
        
        // 複数回ボタン.
        index = (int)GachaMenu.eButton.SELECT_GACHA_PLAY_MULTI;
        if (m_InputEnable == true) {
            if (m_Button[index].IsButton() == true) {
                m_InputEnable = false;
                
                int gachaKindIndex = (m_SelectGachaPage * 2) + 1;
                int gachaID = m_GachaKindEnableID[gachaKindIndex];
                MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(gachaID);
                m_PlayGachaKind = (GachaMenu.eGachaKind)gachaKindIndex;
                m_PlayGachaID = gachaParam.m_ID;
                m_PlayGachaPrice = gachaParam.m_Price;
                m_PlayGachaPriceCategory = gachaParam.m_PriceCategory;
                m_PlayGachaGroup = gachaParam.m_Group;
                m_PlayGachaTicketID = gachaParam.m_TicketID;

                SetPlayGacha((int)GachaMenu.eCheckPlayGacha.MONEY_AND_TICKET);
                return;
            }
            else if (m_Button[index].IsDown() == true) {
                m_InputEnable = false;
                return;
            }
        }
        
        // ページ別トグルボタン.
        bool cancelToggleButton = false;
        // A released toggle commits its page: the page becomes m_SelectGachaPage, the toggles are
        // set, and the page is redrawn. The bonus detail button then shows only when the bonus is
        // receivable and the page is not SPECIAL.
        for (int i = (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_00; i <= (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_03; ++i) {
            if (m_InputEnable == true) {
                if (m_Button[i].IsToggle() == true) {
                    m_InputEnable = false;

                    m_SelectGachaPage = (i - (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_00);
                    m_OldSelectGachaPage = -1;
                    SetDispButtonToggleSelectPage(true);
                    ChangeDispGachaPage((GachaMenu.eGachaPage)m_SelectGachaPage);

                    // ガチャボーナスのデータ有効フラグがオフの場合はボタン非表示設定.
                    if (m_EnableGachaBonusFlag == false) {
                        m_Button[(int)GachaMenu.eButton.SELECT_GACHA_DETAIL_BONUS].SetVisible(false);
                    }
                    else {
                        // ボタン表示切り替え.
                        if (m_SelectGachaPage == (int)GachaMenu.eGachaPage.SPECIAL) {
                            m_Button[(int)GachaMenu.eButton.SELECT_GACHA_DETAIL_BONUS].SetVisible(false);
                        }
                        else {
                            m_Button[(int)GachaMenu.eButton.SELECT_GACHA_DETAIL_BONUS].SetVisible(true);
                        }
                    }

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    break;
                }
                else if (m_Button[i].IsDown() == true) {
                    // While a toggle is only held, the first such frame stores the committed page
                    // in m_OldSelectGachaPage, lights the held toggle through display-only calls,
                    // and then restores m_SelectGachaPage. The stored page marks the preview as
                    // active.
                    m_InputEnable = false;

                    // 切り替えボタンを押してタッチ、押した時のみ、初期化する.
                    if (m_OldSelectGachaPage == -1) {
                        m_OldSelectGachaPage = m_SelectGachaPage;
                        m_SelectGachaPage = (i - (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_00);
                        SetDispButtonToggleSelectPage(false);
                        m_SelectGachaPage = m_OldSelectGachaPage;
                    }
                    cancelToggleButton = true;
                    break;
                }
            }
        }

        // 切り替えボタン押し終わり.
        if (cancelToggleButton == false) {
            // When a later frame sees neither a held nor a released toggle while a preview is
            // active, the committed page's toggle look comes back and the preview ends. For
            // example, on page 0, holding toggle 2 previews page 2, and a frame without any toggle
            // restores page 0's look.
            if (m_OldSelectGachaPage != -1) {
                m_SelectGachaPage = m_OldSelectGachaPage;
                SetDispButtonToggleSelectPage(false);
                m_OldSelectGachaPage = -1;
            }
        }
    }

    private void UpdateInputBannerButton()
    {
        // キャンペーンウインドウ処理呼ぶ.
        m_InputEnable &= (m_BannerButtonPickupPhoto.UpdateInput(m_InputEnable) == true) ? false : true;

        // キャンペーンウインドウ情報受け取り.
        BannerButtonPickupPhoto.ConnectData connectData = m_BannerButtonPickupPhoto.GetConnectData();
        // The banner receives the current input flag, and a true return from its UpdateInput turns
        // the flag off. Its INPUT_BUTTON condition is matched, but nothing in this class acts on
        // it.
        switch (connectData.m_Condition) {
            // 入力判定.
            case BannerButtonPickupPhoto.eCondition.INPUT_BUTTON: {
                    break;
                }
        }
    }

    ////////////////////////////////////////////////////
    //  ネットワーク送受信.
    ////////////////////////////////////////////////////
    private void UpdateNetworkPlayGacha()
    {
        // タスクを進める.
        switch (m_NetworkTask) {
            // 待機.
            case GachaMenu.eNetworkTask.WAIT: {
                    break;
                }

            // 要求してタスク変更.
            case GachaMenu.eNetworkTask.REQUEST: {
                    // チュートリアルの場合はプレイガチャの種類をチュートリアルに変更する.
                    if (m_TutorialMan != null && m_TutorialMan.IsReady() && !m_TutorialMan.IsFinish()) {
                        // During a ready, unfinished tutorial, every REQUEST frame overwrites the
                        // selection with the tutorial draw: kind SKILL_1, a fixed ID, price 0,
                        // group 0 and no ticket.
                        m_PlayGachaKind = GachaMenu.eGachaKind.SKILL_1;
                        m_PlayGachaID = 12;
                        m_PlayGachaPrice = 0;
                        m_PlayGachaPriceCategory = (int)MenuServerDataMan.eCategory.NIVOT_GATE;
                        m_PlayGachaGroup = 0;
                        m_PlayGachaTicketID = DISABLE_TICKET;
                        m_PlayGachaPayTicketFlag = false;
                    }

                    // 通信中は待つ.
                    if (MenuServerDataMan.GetComponent().IsContinueFlag() == true) {
                        // Waits while an earlier request is still flagged as continuing. A Request
                        // that returns false is tried again on the next frame, and only an
                        // accepted one moves to COMMUNICATION. The ticket flag is sent as 1 or 0.
                        return;
                    }
                    // 通信.
                    if (MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_PLAY_GACHA, m_PlayGachaID, (m_PlayGachaPayTicketFlag == true) ? 1 : 0) == false) {
                        return;
                    }
                    // 通信中に変更.
                    m_NetworkTask = GachaMenu.eNetworkTask.COMMUNICATION;
                    break;
                }

            // 通信中.
            case GachaMenu.eNetworkTask.COMMUNICATION: {
                    // 通信完了.
                    if (MenuServerDataMan.GetComponent().IsComplete() == true) {
                        // When the request completes during the tutorial, UserData.TutorialStep is
                        // set to 3 and saved.
                        if (m_TutorialMan != null && m_TutorialMan.IsReady() && !m_TutorialMan.IsFinish()) {
                            MonoSingleton<UserData>.instance.TutorialStep = 3;
                            MonoSingleton<UserData>.instance.Save();
                        }

                        // ガチャ結果受け取り.
                        m_ShowGetItemNum = 0;

                        // The result fields are copied from the server reply, and m_ShowGetItemNum
                        // is reset to 0 here.
                        MenuServerDataMan.GetGachaParam getGachaItem = MenuServerDataMan.GetComponent().GetGachaData();
                        m_ShowGetItemKind = getGachaItem.m_ItemKind;
                        m_ShowGetItemID = getGachaItem.m_ItemID;
                        m_ShowGetItemValue = getGachaItem.m_Value;
                        m_ShowGetItemBaseAddCount = getGachaItem.m_BaseAddCount;

                        // ガチャボーナス判定.
                        int index = 0;
                        MenuServerDataMan.GachaBonusParam param = MenuServerDataMan.GetComponent().GachaBonusDataForIndex(index);
                        // The bonus record's receivable flag is recomputed from the draw's play
                        // time, inclusive at both the start and end times.
                        // SetDrawReturnSelectGacha reads it again when the page is redrawn.
                        if (param != null) {
                            param.m_EnableReceive = (param.m_StartTime <= getGachaItem.m_PlayTime && getGachaItem.m_PlayTime <= param.m_EndTime ? true : false);
                        }

                        // アイコン終了.
                        MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);
                        MenuServerDataMan.GetComponent().ClearContinueFlag();
                        // FINISH is the state the START_WAIT effect step waits for.
                        m_NetworkTask = GachaMenu.eNetworkTask.FINISH;
                    }
                    break;
                }

            // リザルトを受け取って終了.
            case GachaMenu.eNetworkTask.FINISH: {
                    break;
                }
        }
    }

    private void UpdateRetryMessagePlayGacha()
    {
        // 毎フレームアニメの終了をみるのでm_initEffectが通っている時しか更新しない.
        // アニメ表示中.
        if (m_ShowGetItemWindowPlayAnime >= eAnime.START) {
            // START waits for clip 0 of the RETRY_02 sprite to end, then sets NULL so the buttons
            // are read. END waits for clip 3, hides the prompt and sets FINISH for the caller,
            // which resets it to NULL in the same frame.
            switch (m_ShowGetItemWindowPlayAnime) {
                // 確認表示演出.
                case eAnime.START: {
                        if (m_Sprite[(int)GachaMenu.eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_02].IsAnim((int)GachaMenu.eAnime.START) == false) {
                            m_ShowGetItemWindowPlayAnime = eAnime.NULL;
                        }
                        break;
                    }

                // 選択後消える演出.
                case eAnime.END: {
                        if (m_Sprite[(int)GachaMenu.eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_02].IsAnim(3) == false) {
                            ClearDrawQuestionRetry();
                            m_ShowGetItemWindowPlayAnime = eAnime.FINISH;
                        }
                        break;
                    }
            }
        }
        // ボタン受付中.
        else {
            // 再ガチャしないボタン.
            int index = (int)eButton.EFFECT_RESULT_RETRY_NO;
            // Either button records the choice in m_SelectShowGetItemYesFlag, starts clip 3 on the
            // RETRY_02 sprite, samples it at once and moves to END. A button that is only held
            // blocks the other one for this frame.
            if (m_InputEnable == true) {
                if (m_Button[index].IsButton() == true) {
                    m_InputEnable = false;
                    m_SelectShowGetItemYesFlag = false;
                    int spriteIndex = (int)GachaMenu.eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_02;
                    m_Sprite[spriteIndex].AnimPlay(3);
                    m_Sprite[spriteIndex].AnimSample();
                    m_ShowGetItemWindowPlayAnime = eAnime.END;
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                }
                else if (m_Button[index].IsDown() == true) {
                    m_InputEnable = false;
                }
            }

            // 再抽選するボタン.
            index = (int)GachaMenu.eButton.EFFECT_RESULT_RETRY_YES;
            if (m_InputEnable == true) {
                if (m_Button[index].IsButton() == true) {
                    m_InputEnable = false;
                    m_SelectShowGetItemYesFlag = true;
                    int spriteIndex = (int)GachaMenu.eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_02;
                    m_Sprite[spriteIndex].AnimPlay(3);
                    m_Sprite[spriteIndex].AnimSample();
                    m_ShowGetItemWindowPlayAnime = eAnime.END;
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                }
                else if (m_Button[index].IsDown() == true) {
                    m_InputEnable = false;
                }
            }
        }
    }

    ////////////////////////////////////////////////////
    ////
    private void ChangePhase(GachaMenu.ePhase phase, GachaMenu.ePhase next = GachaMenu.ePhase.NULL)
    {
        // Sets the phase and its follow-up and clears m_InitPhase, so the new phase method runs
        // its setup branch on its first call. next defaults to NULL for phases that choose their
        // own successor.
        m_Phase = phase;
        m_NextPhase = next;
        m_InitPhase = false;
    }

    private void ChangeEffectTask(GachaMenu.eEffectTask task)
    {
        // Also sets m_EffectTime back to 0, so each effect step measures GATE_ANIME_OPEN_TIME from
        // its own start.
        m_EffectTask = task;
        m_InitEffectTask = false;
        m_EffectTime = 0.0f;
    }

    private void TransNextScene(GachaMenu.eNextScene scene)
    {
        // Scene exits other than the purchase question go through here, into FADE_OUT and then
        // NEXT_LEVEL.
        m_NextScene = scene;
        ChangePhase(GachaMenu.ePhase.FADE_OUT, GachaMenu.ePhase.NEXT_LEVEL); 
    }

    // ガチャ選択データを無効にする.
    private void ClearPlayGachaParam()
    {
        // Returns the selection to its empty state: kind NULL, ID 0, category FREE and ticket
        // DISABLE_TICKET. m_PlayGachaCheck and m_WarningMessage are left as they are.
        m_PlayGachaKind = GachaMenu.eGachaKind.NULL;
        m_PlayGachaID = 0;
        m_PlayGachaPrice = 0;
        m_PlayGachaPriceCategory = (int)MenuServerDataMan.eCategory.FREE;
        m_PlayGachaGroup = 0;
        m_PlayGachaTicketID = DISABLE_TICKET;
        m_PlayGachaPayTicketFlag = false;
    }

    // 選択したガチャを再生出来るかフラグをチェック.
    private bool IsEnablePlayDailyGacha()
    {
        // Uses the gacha found for DRARIREN_SPECIAL_DAILY. An ID of 0 (none found) or a missing
        // record gives false; otherwise the record's m_Lot flag is the answer.
        int GachaID = m_GachaKindEnableID[(int)GachaMenu.eGachaKind.DRARIREN_SPECIAL_DAILY];
        MenuServerDataMan.GachaParam param = ((GachaID <= 0) ? null : MenuServerDataMan.GetComponent().GetGachaData(GachaID));
        if(param != null) {
            if (param.m_Lot == true) {
                return true;
            }
        }
        return false;
    }

    private void SetPlayGacha(int check = (int)eCheckPlayGacha.MONEY)
    {
        // チュートリアルの場合.
        if (m_TutorialPhaseChangeCond == GachaMenu.eTutorialChangeCond.PLAY_GACHA_SKILL) {

            // In the tutorial, the ticket ID is replaced with
            // TUTORIAL_SKILL_GACHA_CHANGE_TICKET_ID and the ticket confirmation opens with no
            // other checks.
            m_PlayGachaTicketID = GachaMenu.TUTORIAL_SKILL_GACHA_CHANGE_TICKET_ID;
            ChangePhase(GachaMenu.ePhase.CONFIRM_TICKET);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
        }
        else {
            // ガチャ可能かを調べる.
            bool enablePlayGacha = CheckPlayGacha(m_PlayGachaID);
            // CheckPlayGacha may refuse the gacha, which leads to the warning window. It may also
            // set a warning while still allowing the draw; the confirm windows then lay out and
            // show that warning.
            if (enablePlayGacha == true) {
                MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_PlayGachaID);

                // 再生出来るか調べて次のフェーズに送る.
                m_PlayGachaCheck = (eCheckPlayGacha)check;
                // チケットから優先して消費する.
                if ((check & (int)eCheckPlayGacha.TICKET) != 0 && gachaParam.m_TicketID > DISABLE_TICKET) {
                    // The ticket is offered first when the check includes TICKET, the gacha's
                    // ticket ID is above DISABLE_TICKET, and at least one ticket is owned.
                    ConsumeItemData consumeItem = MonoSingleton<ConsumeItemInfo>.instance.GetData(gachaParam.m_TicketID);
                    if (consumeItem.HaveNum >= 1) {
                        ChangePhase(GachaMenu.ePhase.CONFIRM_TICKET);
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        return;
                    }
                }
                if ((check & (int)eCheckPlayGacha.MONEY) != 0) {
                    // The money check uses NJG for NIVOT_GATE and NJS for every other category. If
                    // no ticket was offered, NJS of 40 against a price of 50 fails and falls
                    // through to the purchase question.
                    int checkGold = (gachaParam.m_PriceCategory == (int)MenuServerDataMan.eCategory.NIVOT_GATE) ? m_HaveNJG : m_HaveNJS;
                    if (checkGold >= gachaParam.m_Price) {
                        ChangePhase(GachaMenu.ePhase.CONFIRM_MONEY);
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        return;
                    }
                }
                // Reached when no allowed payment covers the gacha.
                ChangePhase(GachaMenu.ePhase.QUESTION_PURCHASE);
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            }
            else {
                m_PlayGachaCheck = GachaMenu.eCheckPlayGacha.NULL;
                ChangePhase(GachaMenu.ePhase.PLAY_GACHA_MESSAGE);
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            }
        }
    }

    private bool CheckPlayGacha(int gachaID)
    {
        // Clears m_WarningMessage first. It then refuses groups 1 and 2 when their record's m_Lot
        // is false, and checks ownership: a fully owned pool without TECHNIC items is refused, and
        // a fully owned TECHNIC pool is refused only when everything is at max. Otherwise only a
        // warning is set and the draw stays allowed.
        bool enableFlag = true;
        MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(gachaID);

        // 警告メッセージを初期化しておく.
        m_WarningMessage = string.Empty;
        
        // 日替わりフラグが偽だった時、「本日の分を引き終わった」と警告する.
        if (gachaParam.m_Group == 1 || 
            gachaParam.m_Group == 2 ) {
            if (gachaParam.m_Lot == false) {
                m_WarningMessage = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_MESSAGE_WARNING_END_TODAY);
                enableFlag = false;
                return enableFlag;
            }
        }

        // 取得済みフラグが有効で、スキルをスキルのカウントMAX以下で取得して所いない場合、警告メッセージを表示して、取得を拒否する.
        bool AllGetFLag = MenuServerDataMan.GetComponent().IsAllGetGachaItem(gachaParam.m_ID, (int)MenuServerDataMan.eAddCountMax.NO);
        if (AllGetFLag == true) {
            bool containsiTechnic = MenuServerDataMan.GetComponent().IsContainGachaItem(gachaParam.m_ID, MenuServerDataMan.eItemKind.TECHNIC);
            if (containsiTechnic == true) {
                bool allMax = MenuServerDataMan.GetComponent().IsAllGetGachaItem(gachaParam.m_ID, (int)MenuServerDataMan.eAddCountMax.YES);
                if (allMax == true) {
                    m_WarningMessage = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_MESSAGE_WARNING_GETABLE_ALL_SKILL_USE_COUNT_MAX);
                    enableFlag = false;
                }
                else {
                    m_WarningMessage = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_MESSAGE_WARNING_GETABLE_ALL_SKILL_HAVE);
                }
            }
            else {
                m_WarningMessage = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_MESSAGE_WARNING_GETABLE_ALL_ITEM_HAVE);
                enableFlag = false;
            }
        }

        return enableFlag;
    }

    ////////////////////////////////////////////////////
    // 各Gameオブジェクトの状態変更などを逐一するのは無駄なので、関数化を行い、独立させる.
    ////////////////////////////////////////////////////
    
    // 表示情報を変える
    public void ChangeDispInfo(bool getUserData = true)
    {
        // Public. With getUserData false it shows the local counters as they are, which
        // phaseEffectResult uses to display the amounts after its deduction. BONUS_NJG_MAX is not
        // redrawn here.
        if (getUserData == true)
        {
            m_HaveNJG = MonoSingleton<UserData>.instance.SpecialMoney;
            m_HaveNJS = MonoSingleton<UserData>.instance.GameMoney;
        }

        m_Number[(int)GachaMenu.eNumber.HAVE_NJG].ChangeDisp(m_HaveNJG);
        
        m_Number[(int)GachaMenu.eNumber.HAVE_NJS].ChangeDisp(m_HaveNJS);

        m_Number[(int)GachaMenu.eNumber.BONUS_NJG_NOW].ChangeDisp(m_GachaBonusNJGNow);
    }
    
    // トグルボタンの表示を変える.この時点では、まだ押したとはならない.
    private void SetDispButtonToggleSelectPage(bool flag)
    {
        // Visits only enabled pages. true applies real toggle state with SetToggleOn and
        // SetToggleOff. false changes only the look with SetDispOn and SetDispOff, which the
        // held-toggle preview relies on.
        for (int i = (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_00; i <= (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_03; ++i) {
            int gachaIndex = i - (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_00;

            if (m_EnableGachaPageFlag[gachaIndex] == false) {
                continue;
            }

            if (m_SelectGachaPage == (i - (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_00)) {
                if (flag != false) {
                    m_Button[i].SetToggleOn();
                }
                else {
                    m_Button[i].SetDispOn();
                }
            }
            else {
                if (flag != false) {
                    m_Button[i].SetToggleOff();
                }
                else {
                    m_Button[i].SetDispOff();
                }
            }
        }
    }

    private void ChangeDispGachaPage(GachaMenu.eGachaPage gachaPage)
    {
        // Redraws one page. It recomputes daily availability and swaps the background texture,
        // named with page + 1 in two digits (SPECIAL gives gacha_bg_03). It also swaps the button
        // textures, writes both prices, re-initialises or hides the banner, and sets which play
        // buttons show.
        m_EnableDailyGachaFlag = IsEnablePlayDailyGacha();

        // 背景画像の切り替え.
        {
            int layoutIndex = (int)eSprite.SELECT_GACHA_BG;
            string bgTextureFilePath = "Ui/Textures/GachaMenu/BG/gacha_bg_" + ((int)gachaPage + 1).ToString("00");

            m_Sprite[layoutIndex].ChangeSpriteTexture(bgTextureFilePath);
        }

        // ボタン画像の切り替え.
        {
            int layoutIndex = (int)eSprite.SELECT_GACHA_ICON_PLAY_SINGLE;
            string buttonTextureFilePath00 = "Ui/Textures/GachaMenu/gacha_menu_button_00";
            string buttonTextureFilePath01 = "g_button_" + ((int)gachaPage + 1).ToString("00") + "_01.png";

            m_Sprite[layoutIndex].ChangeSpriteTexture(buttonTextureFilePath00, buttonTextureFilePath01, false);
        }

        {
            int layoutIndex = (int)eSprite.SELECT_GACHA_ICON_PLAY_MULTI;
            string buttonTextureFilePath00 = "Ui/Textures/GachaMenu/gacha_menu_button_00";
            string buttonTextureFilePath02 = "g_button_" + ((int)gachaPage + 1).ToString("00") + "_02.png";

            m_Sprite[layoutIndex].ChangeSpriteTexture(buttonTextureFilePath00, buttonTextureFilePath02, false);
        }
        
        // ガチャ値段表示反映
        {
            // changeIndex picks both the price pattern and an entry from a two-entry position
            // table. NIVOT_GATE gives 0, at the layout x; 1 sits 90 to the right (94 for the multi
            // price). The category must therefore be NIVOT_GATE or the value one above it. A price
            // of 0 or less hides the number.
            int layoutIndex = (int)eNumber.GACHA_PRICE_SINGLE;
            int gachaKindIndex = ((int)gachaPage * 2);
            MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_GachaKindEnableID[gachaKindIndex]);
            int changeIndex = (gachaParam.m_PriceCategory - (int)MenuServerDataMan.eCategory.NIVOT_GATE);
            m_Number[layoutIndex].ChangeDisp(gachaParam.m_Price);
            ((NumberAnime)m_Number[layoutIndex]).ChangePattern(changeIndex);
            bool Value = (gachaParam.m_Price <= 0) ? false : true;
            m_Number[layoutIndex].SetVisible(Value);
            Vector3[] pivotPointTable = new Vector3[2] {
                new Vector3(m_SpriteInit[(int)GachaMenu.eLayout.NUMBER_GACHA_PRICE_SINGLE].m_Rect.x,
                        m_SpriteInit[(int)GachaMenu.eLayout.NUMBER_GACHA_PRICE_SINGLE].m_Rect.y,
                        m_SpriteInit[(int)GachaMenu.eLayout.NUMBER_GACHA_PRICE_SINGLE].m_Depth),
                new Vector3(m_SpriteInit[(int)GachaMenu.eLayout.NUMBER_GACHA_PRICE_SINGLE].m_Rect.x + 90.0f,
                        m_SpriteInit[(int)GachaMenu.eLayout.NUMBER_GACHA_PRICE_SINGLE].m_Rect.y,
                        m_SpriteInit[(int)GachaMenu.eLayout.NUMBER_GACHA_PRICE_SINGLE].m_Depth),
            };
            m_Number[layoutIndex].SetPosition(pivotPointTable[changeIndex].x, pivotPointTable[changeIndex].y, pivotPointTable[changeIndex].z);
        }

        {
            int layoutIndex = (int)eNumber.GACHA_PRICE_MULTI;
            int gachaKindIndex = ((int)gachaPage * 2) + 1;
            MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_GachaKindEnableID[gachaKindIndex]);
            int changeIndex = (gachaParam.m_PriceCategory - (int)MenuServerDataMan.eCategory.NIVOT_GATE);
            m_Number[layoutIndex].ChangeDisp(gachaParam.m_Price);
            ((NumberAnime)m_Number[layoutIndex]).ChangePattern(changeIndex);
            bool Value = (gachaParam.m_Price <= 0) ? false : true;
            m_Number[layoutIndex].SetVisible(Value);
            Vector3[] pivotPointTable = new Vector3[2] {
                new Vector3(m_SpriteInit[(int)GachaMenu.eLayout.NUMBER_GACHA_PRICE_MULTI].m_Rect.x,
                        m_SpriteInit[(int)GachaMenu.eLayout.NUMBER_GACHA_PRICE_MULTI].m_Rect.y,
                        m_SpriteInit[(int)GachaMenu.eLayout.NUMBER_GACHA_PRICE_MULTI].m_Depth),
                new Vector3(m_SpriteInit[(int)GachaMenu.eLayout.NUMBER_GACHA_PRICE_MULTI].m_Rect.x + 94.0f,
                        m_SpriteInit[(int)GachaMenu.eLayout.NUMBER_GACHA_PRICE_MULTI].m_Rect.y,
                        m_SpriteInit[(int)GachaMenu.eLayout.NUMBER_GACHA_PRICE_MULTI].m_Depth),
            };
            m_Number[layoutIndex].SetPosition(pivotPointTable[changeIndex].x, pivotPointTable[changeIndex].y, pivotPointTable[changeIndex].z);
        }

        // バナーボタン画像の切り替え.
        {
            bool enableFlag = true;
            MenuServerDataMan.GameSettingParam gameSetting = MenuServerDataMan.GetComponent().GetGameSettingData();

            // データ未登録の場合は、非表示にする.
            if ( (int)gachaPage >= gameSetting.m_GachaBannerDataNum ) {
                // Banner entries are indexed by page. A page at or past m_GachaBannerDataNum hides
                // the banner; otherwise the entry's m_EnableFlag decides, and an enabled entry is
                // re-initialised with that page's data.
                enableFlag = false;
            }
            // 有効フラグを引き継ぐ.
            else {
                enableFlag = gameSetting.m_GachaBannerData[(int)gachaPage].m_EnableFlag;
            }
            m_BannerButtonPickupPhoto.SetActiveObject(enableFlag);

            // 有効フラグがONの時、再描画.
            if (enableFlag == true) {
                m_BannerButtonPickupPhoto.Reinit(
                    (int)gachaPage,
                    gameSetting.m_GachaBannerData[(int)gachaPage].m_PictureID,
                    gameSetting.m_GachaBannerData[(int)gachaPage].m_ItemID,
                    gameSetting.m_GachaBannerData[(int)gachaPage].m_ItemKind,
                    gameSetting.m_GachaBannerData[(int)gachaPage].m_PreExplain,
                    gameSetting.m_GachaBannerData[(int)gachaPage].m_PostExplain,
                    gameSetting.m_GachaBannerData[(int)gachaPage].m_Position);
            }
        }

        // ガチャ設置.
        // スペシャルガチャ.
        if (gachaPage == GachaMenu.eGachaPage.SPECIAL)
        {
            // デイリーガチャ可能なら１回ボタンをずらして表示, 未ならば、複数回ボタンのみ表示.
            if (m_EnableDailyGachaFlag)
            {
                // On SPECIAL with the daily gacha available, only the single button shows, moved
                // right by 260, and the multi price is hidden. Without it, only the multi button
                // shows. Other pages show both buttons with no offset, which also undoes the
                // SPECIAL shift.
                m_Sprite[(int)GachaMenu.eSprite.SELECT_GACHA_ICON_PLAY_SINGLE].SetRender(true);
                m_Sprite[(int)GachaMenu.eSprite.SELECT_GACHA_ICON_PLAY_SINGLE].SetPosOffset(GachaMenu.SPECIAL_MODE_MUKE_ONE_BUTTON_OFFSET_X, 0.0f);
                m_Sprite[(int)GachaMenu.eSprite.SELECT_GACHA_ICON_PLAY_MULTI].SetRender(false);
                m_Button[(int)GachaMenu.eButton.SELECT_GACHA_PLAY_SINGLE].SetVisible(true);
                m_Button[(int)GachaMenu.eButton.SELECT_GACHA_PLAY_SINGLE].SetPosOffset(GachaMenu.SPECIAL_MODE_MUKE_ONE_BUTTON_OFFSET_X, 0.0f);
                m_Button[(int)GachaMenu.eButton.SELECT_GACHA_PLAY_MULTI].SetVisible(false);
                m_Number[(int)GachaMenu.eNumber.GACHA_PRICE_MULTI].SetVisible(false);
            }
            else
            {
                m_Sprite[(int)GachaMenu.eSprite.SELECT_GACHA_ICON_PLAY_SINGLE].SetRender(false);
                m_Sprite[(int)GachaMenu.eSprite.SELECT_GACHA_ICON_PLAY_SINGLE].SetPosOffset(0.0f, 0.0f);
                m_Sprite[(int)GachaMenu.eSprite.SELECT_GACHA_ICON_PLAY_MULTI].SetRender(true);
                m_Button[(int)GachaMenu.eButton.SELECT_GACHA_PLAY_SINGLE].SetVisible(false);
                m_Button[(int)GachaMenu.eButton.SELECT_GACHA_PLAY_SINGLE].SetPosOffset(0.0f, 0.0f);
                m_Button[(int)GachaMenu.eButton.SELECT_GACHA_PLAY_MULTI].SetVisible(true);
            }
        }   
        // ほかのガチャ、２ボタン表示.
        else
        {
            m_Sprite[(int)GachaMenu.eSprite.SELECT_GACHA_ICON_PLAY_SINGLE].SetRender(true);
            m_Sprite[(int)GachaMenu.eSprite.SELECT_GACHA_ICON_PLAY_SINGLE].SetPosOffset(0.0f, 0.0f);
            m_Sprite[(int)GachaMenu.eSprite.SELECT_GACHA_ICON_PLAY_MULTI].SetRender(true);
            m_Button[(int)GachaMenu.eButton.SELECT_GACHA_PLAY_SINGLE].SetVisible(true);
            m_Button[(int)GachaMenu.eButton.SELECT_GACHA_PLAY_SINGLE].SetPosOffset(0.0f, 0.0f);
            m_Button[(int)GachaMenu.eButton.SELECT_GACHA_PLAY_MULTI].SetVisible(true);
        }
        
    }

    // ゲート表示応答処理.
    private void SetDispGate(bool visible)
    {
        // Showing restarts the START clip on both gate sprites; hiding only turns their visibility
        // off.
        if (visible) {
            // 表示＆アニメ再生.
            for (int i = (int)GachaMenu.eSprite.GATE_01; i <= (int)GachaMenu.eSprite.GATE_02; ++i) {
                m_Sprite[i].SetVisible(true);
            }

            for (int i = (int)GachaMenu.eSprite.GATE_01; i <= (int)GachaMenu.eSprite.GATE_02; ++i) {
                m_Sprite[i].AnimPlay((int)GachaMenu.eAnime.START);
            }
        }
        else {
            // 消す.
            for (int i = (int)GachaMenu.eSprite.GATE_01; i <= (int)GachaMenu.eSprite.GATE_02; ++i) {
                m_Sprite[i].SetVisible(false);
            }
        }
    }

    // ガチャ選択シーン.
    private void SetDrawReturnSelectGacha()
    {
        // スプライト.
        for (int i = 0; i <= (int)GachaMenu.eSprite.SELECT_GACHA_PLATE_GACHA_BONUS; ++i) {
            // Shows the selection sprites up to PLATE_GACHA_BONUS and the buttons up to
            // PLAY_MULTI. The bonus check below decides whether the end mark shows.
            m_Sprite[i].SetVisible(true);
        }

        // ボタン.
        for (int i = 0; i <= (int)GachaMenu.eButton.SELECT_GACHA_PLAY_MULTI; ++i) {
            m_Button[i].SetVisible(true);
        }
        for (int i = (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_00; i <= (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_03; ++i) {
            int toggleIndex = i - (int)eButton.SELECT_GACHA_SELECT_TYPE_00;
            if (m_EnableGachaPageFlag[toggleIndex] == false) {
                m_Button[i].SetVisible(false);
            }
            else {
                m_Button[i].SetVisible(true);
            }
        }
        // The selected enabled toggle is switched off and then back on, and every other enabled
        // toggle is switched off.
        for (int i = (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_00; i <= (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_03; ++i) {
            int toggleIndex = i - (int)eButton.SELECT_GACHA_SELECT_TYPE_00;

            if (m_EnableGachaPageFlag[toggleIndex] == false) {
                continue;
            }

            if (m_SelectGachaPage == (i - (int)GachaMenu.eButton.SELECT_GACHA_SELECT_TYPE_00)) {
                m_Button[i].SetToggleOff();
                m_Button[i].SetToggleOn();
            }
            else {
                m_Button[i].SetToggleOff();
            }
        }

        // 数字.
        for (int i = 0; i <= (int)GachaMenu.eNumber.GACHA_PRICE_MULTI; ++i) {
            // All six numbers are shown here. ChangeDispGachaPage then hides any price of 0 or
            // less, and on SPECIAL it may also hide the multi price.
            m_Number[i].SetVisible(true);
        }

        // 確認して表示するか決める.
        int index = 0;
        // The bonus flag is read again from record 0 on every redraw, so a flag that
        // UpdateNetworkPlayGacha changed takes effect when the page returns. When the bonus is not
        // receivable, the detail button hides and the end mark shows.
        MenuServerDataMan.GachaBonusParam param = MenuServerDataMan.GetComponent().GachaBonusDataForIndex(index);
        m_EnableGachaBonusFlag = ((param != null) ? param.m_EnableReceive : false);
        if (m_EnableGachaBonusFlag == false) {
            m_Button[(int)GachaMenu.eButton.SELECT_GACHA_DETAIL_BONUS].SetVisible(false);
            m_Sprite[(int)GachaMenu.eSprite.SELECT_GACHA_MARK_END_GACHA_BONUS].SetVisible(true);
        }
        else {
            // スペシャルページの時のみ、表示しない.
            if (m_SelectGachaPage == (int)GachaMenu.eGachaPage.SPECIAL) {
                m_Button[(int)GachaMenu.eButton.SELECT_GACHA_DETAIL_BONUS].SetVisible(false);
            }
            else {
                m_Button[(int)GachaMenu.eButton.SELECT_GACHA_DETAIL_BONUS].SetVisible(true);
            }
            m_Sprite[(int)GachaMenu.eSprite.SELECT_GACHA_MARK_END_GACHA_BONUS].SetVisible(false);
        }

        // ガチャ情報取得.
        ChangeDispGachaPage((GachaMenu.eGachaPage)m_SelectGachaPage);
    }

    // 画面表示応答処理.
    private void SetDrawQuestionRetryTicket()
    {
        // The retry sprites are shown by enabling their Renderer components, the same way
        // SetDispOff and ClearDrawQuestionRetry disable them. Clip 0 of RETRY_02 is started and
        // sampled at once.
        for (int i = (int)eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_01; i <= (int)eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_03; ++i) {
            m_Sprite[i].GetComponent<Renderer>().enabled = true;
        }

        int spriteIndex = (int)GachaMenu.eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_02;
        m_Sprite[spriteIndex].AnimPlay((int)eAnime.START);
        m_Sprite[spriteIndex].AnimSample();

        for (int i = (int)GachaMenu.eButton.EFFECT_RESULT_RETRY_NO; i <= (int)GachaMenu.eButton.EFFECT_RESULT_RETRY_YES; ++i) {
            m_Button[i].SetVisible(true);
        }

        for (int i = (int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY; i <= (int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY_GOLD; ++i) {
            m_Text[i].SetVisible(true);
        }

        // The count already includes this draw's deduction, so after a ticket-paid draw a player
        // who owned 3 sees 2 changing to 1.
        ConsumeItemData consumeItem = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_PlayGachaTicketID);
        int changeValue = consumeItem.HaveNum - 1;
        string consumeTicket = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_CONTENT_CHANGE_COUNT_TICKET, consumeItem.HaveNum, changeValue);
        string retrySentence = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_QUESTION_PLAY_GACHA_RETRY);
        m_Text[(int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY].SetText(retrySentence);
        m_Text[(int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY_GOLD].SetText(consumeTicket);
    }

    private void SetDrawQuestionRetryMoney()
    {
        // Same prompt for money. It shows the local counter after this draw and the amount after a
        // retry, so 75 NJG with a price of 25 shows 75 and 50. Categories other than NIVOT_GATE
        // and NIVOT_SKILL leave the texts unchanged.
        MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_PlayGachaID);

        for (int i = (int)eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_01; i <= (int)eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_03; ++i) {
            m_Sprite[i].GetComponent<Renderer>().enabled = true;
        }

        int spriteIndex = (int)GachaMenu.eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_02;
        m_Sprite[spriteIndex].AnimPlay((int)eAnime.START);
        m_Sprite[spriteIndex].AnimSample();

        for (int i = (int)GachaMenu.eButton.EFFECT_RESULT_RETRY_NO; i <= (int)GachaMenu.eButton.EFFECT_RESULT_RETRY_YES; ++i) {
            m_Button[i].SetVisible(true);
        }

        for (int i = (int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY; i <= (int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY_GOLD; ++i) {
            m_Text[i].SetVisible(true);
        }

        if (gachaParam.m_PriceCategory == (int)MenuServerDataMan.eCategory.NIVOT_GATE) {
            int resultGachaKey = m_HaveNJG - gachaParam.m_Price;
            string consumeGold = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_CONTENT_CHANGE_COUNT_NJG, m_HaveNJG, resultGachaKey);
            string retrySentence = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_QUESTION_PLAY_GACHA_RETRY);
            m_Text[(int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY].SetText(retrySentence);
            m_Text[(int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY_GOLD].SetText(consumeGold);
        }
        else if (gachaParam.m_PriceCategory == (int)MenuServerDataMan.eCategory.NIVOT_SKILL) {
            int resultGachaKey = m_HaveNJS - gachaParam.m_Price;
            string consumeGold = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_CONTENT_CHANGE_COUNT_NJS, m_HaveNJS, resultGachaKey);
            string retrySentence = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.GM_QUESTION_PLAY_GACHA_RETRY);
            m_Text[(int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY].SetText(retrySentence);
            m_Text[(int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY_GOLD].SetText(consumeGold);
        }
    }

    // 全部無効にして、最小に留める.
    private void SetDispOff()
    {
        // Hides the selection sprites, the retry renderers, every button, text and number, and the
        // banner. The gates and the confirm and overlay sprites are left untouched.
        for (int i = 0; i <= (int)GachaMenu.eSprite.SELECT_GACHA_MARK_END_GACHA_BONUS; ++i) {
            m_Sprite[i].SetVisible(false);
        }
        for (int i = (int)eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_01; i <= (int)eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_03; ++i) {
            m_Sprite[i].GetComponent<Renderer>().enabled = false;
        }

        for (int i = 0; i < (int)GachaMenu.eButton.MAX; ++i) {
            m_Button[i].SetVisible(false);
        }

        for (int i = 0; i < (int)GachaMenu.eText.MAX; ++i) {
            m_Text[i].SetVisible(false);
        }

        for (int i = 0; i < (int)GachaMenu.eNumber.MAX; ++i) {
            m_Number[i].SetVisible(false);
        }

        m_BannerButtonPickupPhoto.SetActiveObject(false);
    }

    private void ClearDrawGetItem()
    {
        // Differs from ClearDrawQuestionRetry by first stopping clip 0 on the three retry sprites.
        for (int i = (int)eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_01; i <= (int)eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_03; ++i) {
            m_Sprite[i].AnimStop((int)GachaMenu.eAnime.START);
        }

        for (int i = (int)eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_01; i <= (int)eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_03; ++i) {
            m_Sprite[i].GetComponent<Renderer>().enabled = false;
        }

        for (int i = (int)GachaMenu.eButton.EFFECT_RESULT_RETRY_NO; i <= (int)GachaMenu.eButton.EFFECT_RESULT_RETRY_YES; ++i) {
            m_Button[i].SetVisible(false);
        }

        for (int i = (int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY; i <= (int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY_GOLD; ++i) {
            m_Text[i].SetVisible(false);
        }
    }

    private void ClearDrawQuestionRetry()
    {
        for (int i = (int)eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_01; i <= (int)eSprite.EFFECT_RESULT_WINDOW_QUESTION_RETRY_03; ++i) {
            m_Sprite[i].GetComponent<Renderer>().enabled = false;
        }

        for (int i = (int)GachaMenu.eButton.EFFECT_RESULT_RETRY_NO; i <= (int)GachaMenu.eButton.EFFECT_RESULT_RETRY_YES; ++i) {
            m_Button[i].SetVisible(false);
        }

        for (int i = (int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY; i <= (int)GachaMenu.eText.EFFECT_RESULT_QUESTION_RETRY_GOLD; ++i) {
            m_Text[i].SetVisible(false);
        }
    }

    private void PlayCommonAnimation()
    {
        // Stops both characters, starts the STAND_LOOP common animation in the ATTACK and DEFENSE
        // roles, and places both at the local origin with no rotation.
        m_PlayerController[(int)eChara.PLAYER].AnimationStop();
        m_PlayerController[(int)eChara.ENEMY].AnimationStop();

        m_PlayerController[(int)eChara.PLAYER].CommonPlay(BattleConst.eCommonAnim.STAND_LOOP, BattleConst.eAction.ATTACK);
        m_PlayerController[(int)eChara.ENEMY].CommonPlay(BattleConst.eCommonAnim.STAND_LOOP, BattleConst.eAction.DEFENSE);
        m_PlayerWrestler[(int)eChara.PLAYER].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        m_PlayerWrestler[(int)eChara.PLAYER].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        m_PlayerWrestler[(int)eChara.ENEMY].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        m_PlayerWrestler[(int)eChara.ENEMY].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    }

    private void PlayGachaAnimation()
    {
        // Stops and re-centres both characters and picks the animation row: the kind index, or 2
        // (SKILL_1) during the tutorial. It shows the characters marked true in WrestlerTable,
        // plays the matching gachaAnimTable entry on them, then swaps in the camera clip.
        m_PlayerController[(int)eChara.PLAYER].AnimationStop();
        m_PlayerController[(int)eChara.ENEMY].AnimationStop();

        for (int i = 0; i < (int)eChara.MAX; ++i) {
            m_PlayerWrestler[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            m_PlayerWrestler[i].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }

        // チュートリアルフラグを立てていれば固定.
        int gachaAnimeIndex = 0;
        if (m_TutorialMan != null && m_TutorialMan.IsReady() && !m_TutorialMan.IsFinish()) {
            gachaAnimeIndex = 2;
        }
        else {
            gachaAnimeIndex = (int)m_PlayGachaKind;
        }
        // Rows follow eGachaKind and columns follow eChara. Every entry is true, so both
        // characters take part in every draw.
        bool[,] WrestlerTable = new bool[(int)GachaMenu.eGachaKind.MAX, (int)GachaMenu.eChara.MAX] {
            { true, true, },    //CAMPAIGN_1
            { true, true, },    //CAMPAIGN_5
            { true, true, },    //SKILL_1
            { true, true, },    //SKILL_10
            { true, true, },    //DRARIREN_SPECIAL_DAILY
            { true, true, },    //DRARIREN_SPECIAL_1
            { true, true, },    //PICKUP_1
            { true, true, },    //PICKUP_5
        };

        for (int i = 0; i < (int)GachaMenu.eChara.MAX; ++i) {
            m_PlayerWrestler[i].SetActive(WrestlerTable[gachaAnimeIndex, i]);
        }

        // ガチャアニメ再生.
        BattleConst.eGachaAnim[] gachaAnimTable =  {
            BattleConst.eGachaAnim.GACHA_CONTINUE_1, BattleConst.eGachaAnim.GACHA_CONTINUE_10, BattleConst.eGachaAnim.GACHA_SKILL_1, BattleConst.eGachaAnim.GACHA_SKILL_10,
            BattleConst.eGachaAnim.GACHA_DAILY, BattleConst.eGachaAnim.GACHA_EVENT, BattleConst.eGachaAnim.GACHA_PICKUP_1, BattleConst.eGachaAnim.GACHA_PICKUP_5
        };

        // gachaAnimTable runs parallel to eGachaKind, so SKILL_10 (3) plays GACHA_SKILL_10.
        for (int i = 0; i < (int)GachaMenu.eChara.MAX; ++i) {
            if (WrestlerTable[gachaAnimeIndex, i] != false) {
                m_PlayerController[i].GachaPlay(gachaAnimTable[gachaAnimeIndex]);
            }
        }

        // カメラアニメーションを再設定しておく
        if (m_PlayGachaCameraAnimeName != string.Empty) {
            // The previous draw's clip is removed before the new one is added, so the Animation
            // holds one gacha clip at a time. phaseNextLevel removes the last one.
            m_CameraAnimation.RemoveClip(m_PlayGachaCameraAnimeName);
            m_PlayGachaCameraAnimeName = string.Empty;
        }

        int gachaAnimeTableIndex = (int)gachaAnimTable[gachaAnimeIndex];
        // The two GetCameraAnimName calls differ only in their last argument. One gives the
        // resource path to load, and the other gives the name the clip is registered and played
        // under.
        string cameraAnimPath = BattleConst.GetCameraAnimName(gachaAnimeTableIndex, BattleConst.eAction.NULL, BattleConst.eAnimationType.GACHA, false, true);
        AnimationClip pGachaCameraAnimation = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(cameraAnimPath);

        string cameraAnimName = BattleConst.GetCameraAnimName(gachaAnimeTableIndex, BattleConst.eAction.NULL, BattleConst.eAnimationType.GACHA, false, false);
        m_CameraAnimation.AddClip(pGachaCameraAnimation, cameraAnimName);
        m_PlayGachaCameraAnimeName = cameraAnimName;
    }

    // ==========================================================================
    // 定数.

    // アイコンファイル名.
    private const string ICON_MONEY_FILE_NAME = "Ui/Textures/Gacha/gacha_03";
    private const string ICON_GOLD_FILE_NAME = "Ui/Textures/Gacha/gacha_03";

    // 確認ウインドウの文字数と横幅増減定数( P3 )
    private const int CONFIRM_WINDOW_DEFAULT_TEXT_NUM = 18;
    /// <summary>
    /// A confirm window keeps its base width for names up to 18 characters and grows by 20 for each
    /// character beyond that.
    /// </summary>
    private const float CONFIRM_WINDOW_EXTEND_ONE_LETTER = 20.0f;

    // ガチャ選択シーン( P3 )
    private const float SPECIAL_MODE_MUKE_ONE_BUTTON_OFFSET_X = 260.0f;
    /// <summary>
    /// Seconds into GATE_START and GATE_END at which the screen contents are swapped.
    /// </summary>
    private const float GATE_ANIME_OPEN_TIME = 0.66f;

    // ガチャ確認ウインドウ課金方法を選ぶ確認用（チケット）( P3 )
    private const float CONFIRM_WINDOW_CONFIRM_TICKET_GET_ITEM_00_Y = 340.0f;
    private const float CONFIRM_WINDOW_CONFIRM_TICKET_GET_ITEM_01_Y = 300.0f;
    private const float CONFIRM_WINDOW_CONFIRM_TICKET_GET_ITEM_X = 380.0f;

    // ガチャ確認ウインドウ課金方法を選ぶ確認用（お金）( P3 )
    private const float CONFIRM_WINDOW_CONFIRM_MONEY_TAB_H_MODE_WARNING = 25.0f;
    private const float CONFIRM_WINDOW_CONFIRM_MONEY_TAB_H_MODE_NORMAL = 30.0f;
    private const float CONFIRM_WINDOW_CONFIRM_MONEY_TITLE_MODE_WARNING_TOP_Y = 243.0f;
    private const float CONFIRM_WINDOW_CONFIRM_MONEY_TITLE_MODE_NORMAL_TOP_Y = 265.0f;
    private const float CONFIRM_WINDOW_CONFIRM_MONEY_WARNING_Y = 310.0f;

    // プロモーション先へ遷移するかの確認用ウインドウ.( P3 )
    private const float CONFIRM_WINDOW_QUESTION_PURCHASE_TITLE_Y = 230.0f;
    private const float CONFIRM_WINDOW_QUESTION_PURCHASE_QUESTION_Y = 310.0f;

    // ガチャ確認ウインドウ汎用（チケット）( P3 )
    private const float CONFIRM_WINDOW_CONFIRM_TICKET_TITLE_MODE_WARNING_Y = 200.0f;
    private const float CONFIRM_WINDOW_CONFIRM_TICKET_TITLE_MODE_NORMAL_Y = 220.0f;
    private const float CONFIRM_WINDOW_CONFIRM_TICKET_QUESTION_MODE_WARNING_Y = 240.0f;
    private const float CONFIRM_WINDOW_CONFIRM_TICKET_QUESTION_MODE_NORMAL_Y = 270.0f;
    private const float CONFIRM_WINDOW_CONFIRM_TICKET_WARNING_Y = 350.0f;
	
    // チュートリアル用スキルガチャのチケットID.
    private const int TUTORIAL_SKILL_GACHA_CHANGE_TICKET_ID = 89;

    /// <summary>
    /// A ticket ID at or below this means the gacha has no ticket. It is also the empty value that
    /// ClearPlayGachaParam sets.
    /// </summary>
    private const int DISABLE_TICKET = 0;
    private const int PLAY_ANIME_DISABLE = -2;

    // ガチャアイテム一覧( P3 )
    private const int GACHA_ITEM_LIST_LINE_NUM = 5;
    private const float GACHA_ITEM_LIST_WIDTH               = 140.0f;
    private const float GACHA_ITEM_LIST_HEIGHT              = 160.0f;
    private const float GET_ITEM_APPEAR_TIME = 2.85f;

    // ==========================================================================
    // UI部品.
    [SerializeField]private GameObject              m_Gui = null;
    [SerializeField]private GameObject              m_Btn = null;
    [SerializeField]private TextAsset               m_SpriteLayout = null;
    [SerializeField]private TextAsset               m_BtnSpriteLayout = null;
    /// <summary>
    /// One number layout per eNumber, read with the same index in phaseLoadData.
    /// </summary>
    [SerializeField]private TextAsset[]             m_NumberSpriteLayout = new TextAsset[(int)GachaMenu.eNumber.MAX];
    [SerializeField] private GameObject m_WindowCommonPrefab = null;
    [SerializeField] private GameObject m_WindowWebViewPrefab = null;
    [SerializeField] private GameObject m_WindowGachaBonusPrefab = null;
    [SerializeField] private GameObject m_BannerButtonPickupPhotoPrefab = null;
    [SerializeField] private GameObject m_ResultGachaGetItemPrefab = null;
    [SerializeField]private GameObject              m_CameraWindow4Prefab;
    [SerializeField]private GameObject              m_NoticeItemGetPrefab;
	[SerializeField] private GameObject 				m_TutorialManPrefab = null;

    private GameSpriteMan.SpriteInit[]      m_SpriteInit = null;
    private GameSprite2D[]                  m_Sprite = null;
    private GameSpriteMan.SpriteInit[]      m_BtnSpriteInit = null;
    private GameButton[]                    m_Button = null;
    private GameFont[]                      m_Text = null;
    private NumberBase[]                    m_Number = null;
    private WindowCommon                    m_WindowConfirmTicket = null;
    private WindowCommon                    m_WindowConfirmMoney = null;
    private WindowCommon                    m_WindowQuestionPurchase = null;
    private WindowCommon                    m_WindowPlayGachaMessage = null;
    private WindowWebView                   m_WindowWebView = null;
    private WindowGachaBonus                m_WindowGachaBonus = null;
    private BannerButtonPickupPhoto         m_BannerButtonPickupPhoto = null;
    private ResultGachaGetItem              m_ResultGachaGetItem = null;
    /// <summary>
    /// Camera animation that receives each draw's clip from PlayGachaAnimation; phaseNextLevel sets
    /// it to null.
    /// </summary>
    private Animation                       m_CameraAnimation = null;
    private Waiting m_Waiting = null;

    // 戦いの舞台.
    private GameObject[]                    m_PlayerWrestler;             // プレイヤーのレスラーオブジェクト.
    /// <summary>
    /// Runs parallel to m_PlayerWrestler by eChara; phaseNextLevel sets both arrays to null.
    /// </summary>
    private WrestlerController[]            m_PlayerController;

    // サブ.
    private GameObject                      m_MDL;

    // ==========================================================================
    // このページで使う変数.

    // 各種フェーズ.
    private GachaMenu.ePhase                        m_Phase;
    /// <summary>
    /// Follow-up phase used by FADE_IN, FADE_OUT and WAIT.
    /// </summary>
    private GachaMenu.ePhase                        m_NextPhase;
    /// <summary>
    /// False until the current phase has run its setup branch.
    /// </summary>
    private bool                                    m_InitPhase;
    private float                                   m_WaitTimer;
    /// <summary>
    /// Set to MAIN_MENU or PURCHASE when leaving; phaseNextLevel reads it.
    /// </summary>
    private GachaMenu.eNextScene                    m_NextScene;

    // 操作を有効にするかどうか.
    private bool                                    m_InputEnable;

    // 取得する通信データ数.
    private int                                     m_LoadDataNum;
    /// <summary>
    /// Request counter and limit for the communication phases. m_LoadDataMax is used only by the
    /// pickup texture phase.
    /// </summary>
    private int                                     m_LoadDataMax;

    // ガチャ種類に対応してガチャページ数で使用するテーブル.
    private int[]                                   m_GachaKindEnableID;

    // 使用可能なガチャ種類.
    private bool[]                                  m_EnableGachaPageFlag;

    // ウインドウフェードイン用.
    private bool m_InitWindowFadeInFlag;

    /// <summary>
    /// Server group numbers accepted for each eGachaKind row, two columns each. The 0 in the
    /// DRARIREN_SPECIAL_1 row never matches, because phaseLoadData skips group 0.
    /// </summary>
    private static readonly int[,] GACHA_TYPE_USEABLE_GROUP_TABLE =
    {
        { 4,  5 },
        { 6,  7 },
        { 8,  9 },
        { 10, 11 },
        
        { 1,  2 },
        { 3,  0 },

        { 18, 19 },
        { 20, 21 },
    };

    // ガチャアイテム確認用.
    private int                                     m_HaveNJG;
    /// <summary>
    /// Local copies of the player's NJG and NJS. phaseEffectResult reduces them without reading
    /// UserData again.
    /// </summary>
    private int                                     m_HaveNJS;
    /// <summary>
    /// Bonus progress, kept below m_GachaBonusNJGMax whenever the target is positive.
    /// </summary>
    private int                                     m_GachaBonusNJGNow;
    private int                                     m_GachaBonusNJGMax;
    private bool                                    m_EnableGachaBonusFlag;

    // ガチャ確認用制御.
    private eCheckPlayGacha                         m_PlayGachaCheck;

    // ガチャボーナス用.
    private bool                                    m_OpenBonusHtmlFlag;

    // 確認用BOOL.
    private bool                                    m_YesFlag;

    // WEBビュー用.
    private string                                  m_WarningMessage;
    private string                                  m_WebViewTitle;
    private string                                  m_WebViewUrl;
    /// <summary>
    /// eSprite index of the overlay shown behind the web view.
    /// </summary>
    private int                                     m_WebViewBackSprite;

    //演出処理用.
    private eEffectTask                             m_EffectTask;
    private bool                                    m_InitEffectTask;
    private float                                   m_EffectTime;

    // ガチャ再生成情報.
    private string m_PlayGachaCameraAnimeName;
    /// <summary>
    /// The selection being confirmed or drawn. It is set from the gacha record when a button is
    /// pressed or a selection is restored, overwritten during the tutorial, and reset by
    /// ClearPlayGachaParam.
    /// </summary>
    private GachaMenu.eGachaKind                    m_PlayGachaKind;
    private int                                     m_PlayGachaID;
    private int                                     m_PlayGachaPrice;
    private int                                     m_PlayGachaPriceCategory;
    private int                                     m_PlayGachaGroup;
    private int                                     m_PlayGachaTicketID;
    /// <summary>
    /// True when the current draw is paid with a ticket. It is sent with the request and decides
    /// whether the setup takes a ticket or money.
    /// </summary>
    private bool                                    m_PlayGachaPayTicketFlag;

    // 毎日プレイングガチャをリトライ出来無くするフラグ.
    private bool                                    m_EnableDailyGachaFlag;

    // 取得済みフラグ.
    private bool                                    m_AllGetFlag;
    /// <summary>
    /// Pool ownership before the draw, captured in phaseEffectResult's setup.
    /// </summary>
    private bool                                    m_AllMaxFlag;

    // 通信用タスク.
    private eNetworkTask                            m_NetworkTask;

    private int                                     m_ShowGetItemNum;
    private MenuServerDataMan.eItemKind             m_ShowGetItemKind;
    private int                                     m_ShowGetItemID;
    private int                                     m_ShowGetItemValue;
    private int                                     m_ShowGetItemBaseAddCount;

    /// <summary>
    /// Retry prompt animation state: START, then NULL while the buttons are read, then END, then
    /// FINISH.
    /// </summary>
    private eAnime                                  m_ShowGetItemWindowPlayAnime;
    private int                                     m_SelectShowGetItemResultIndex;
    /// <summary>
    /// The choice from the retry prompt; true means retry.
    /// </summary>
    private bool                                    m_SelectShowGetItemYesFlag;

    // ガチャページUI構造体管理用.
    private int                                     m_SelectGachaPage;
    /// <summary>
    /// Committed page saved during a held-toggle preview, or -1 when no preview is active.
    /// </summary>
    private int                                     m_OldSelectGachaPage;

    // チュートリアル用.
    private TutorialMan                             m_TutorialMan;
    /// <summary>
    /// Set once, at the first tutorial pause.
    /// </summary>
    private GachaMenu.eTutorialChangeCond           m_TutorialPhaseChangeCond;
}
