/*
 * Runs a Unity scene that downloads ranking lists from the server, builds two vertically scrolling
 * ranking windows with tab buttons, and then returns to the scene that opened it. Awake prepares
 * the shared main-menu interface and starts a phase machine. Update dispatches on m_Phase every
 * frame, and each handler moves on by calling ChangePhase, which also clears m_InitPhase so the
 * next handler runs its first-frame setup. The normal path is communication, waiting for the
 * interface's own update, building sprites, a short wait, initial display, fade in and the main
 * input loop. Leaving goes through a server-state check, a fade out and a scene load chosen from
 * s_SourceScene.
 */
#define RELEASE
using UnityEngine;

//-----------------------------------------------------------------------------
// Menu class.
//-----------------------------------------------------------------------------
public class Ranking : MonoBehaviour
{
    /// <summary>
    /// Used as the scroll size (third constructor argument) when the ranking scroll bar is created
    /// in phaseLoadData.
    /// </summary>
    private const float PAGE_SIZE = 400.0f;    // ページの大きさ
    /// <summary>
    /// Negated in phaseLoadData to give the swipe minimum, so the scroll value runs from -340 up to
    /// 0.
    /// </summary>
    private const float SCROLL_SIZE = 340.0f;  // スクロールできる量

#pragma warning disable 649
    //---------------------------------------------------------
    // SerializeField.
    //---------------------------------------------------------
    [SerializeField]
    private GameObject m_Gui = null;
    /// <summary>
    /// Parent transform for the ten tab buttons; sprites, texts, item windows and the scroll bar
    /// are parented to m_Gui instead.
    /// </summary>
    [SerializeField]
    private GameObject m_Btn = null;

    // スプライトレイアウト情報
    [SerializeField]
    private TextAsset m_SpriteLayout = null;

    /// <summary>
    /// Read into m_BtnSpriteInit; each tab button takes two consecutive entries from it, so ten
    /// buttons use twenty.
    /// </summary>
    [SerializeField]
    private TextAsset m_BtnSpriteLayout = null;

    /// <summary>
    /// One sprite-init array built from this layout is shared by both ranking windows to assemble
    /// their items.
    /// </summary>
    [SerializeField]
    private TextAsset m_ItemWindowRankingLayout = null;

    /// <summary>
    /// Read with a count of 6 into the init array handed to the scroll bar.
    /// </summary>
    [SerializeField]
    private TextAsset m_ScrollButtonRankingLayout = null;

    // 共通インターフェース
    [SerializeField]
    private GameObject m_MainMenuInterfacePrefab = null;

    // スクリプト内ローカル.
    //---------------------------------------------------------

    //---------------------------------------------------------
    // スプライト.
    //---------------------------------------------------------
    // スプライト初期化情報
    GameSpriteMan.SpriteInit[] m_SpriteInit;
    // スプライト
    GameSprite2D[] m_Sprite;
    // ボタンスプライト初期化情報
    GameSpriteMan.SpriteInit[] m_BtnSpriteInit;


    //---------------------------------------------------------
    // ボタン.
    //---------------------------------------------------------
    // スプライトアニメ
    GameButton[] m_Button;

    //---------------------------------------------------------
    // テキスト.
    //---------------------------------------------------------
    // フォント
    GameFont[] m_Text = null;

    //---------------------------------------------------------
    // ウィンドウ.
    //---------------------------------------------------------
    ItemWindowBase[] m_ItemWindow;

    //---------------------------------------------------------
    // スクロールボタン.
    //---------------------------------------------------------
    ScrollButtonBase[] m_ScrollButton;

    //---------------------------------------------------------
    // GUI.
    //---------------------------------------------------------
    private MainMenuInterface m_MainMenuGUI = null;


    //----------------------------------------------------------------------
    // フェーズ / ローカル変数.
    //----------------------------------------------------------------------
    private ePhase m_Phase = ePhase.NULL;
    /// <summary>
    /// Phase that FADE_IN, FADE_OUT and WAIT switch to when they finish; ChangePhase resets it to
    /// NULL unless a second argument is given.
    /// </summary>
    private ePhase m_NextPhase = ePhase.NULL;
    /// <summary>
    /// False on the first frame of a phase; handlers use it to split a one-time request step from
    /// the later polling frames.
    /// </summary>
    private bool m_InitPhase = false;
    /// <summary>
    /// Set by TransNextScene and read by phaseNextLevel, where only MAIN_MENU and PURCHASE lead to
    /// a scene load.
    /// </summary>
    private eNextScene m_NextScene = eNextScene.NULL;
    /// <summary>
    /// Seconds left for phaseWait; it must be set after ChangePhase(WAIT, ...) because ChangePhase
    /// does not touch it.
    /// </summary>
    private float m_WaitTimer = 0.0f;
    /// <summary>
    /// Recomputed at the start of each phaseMain frame; whichever consumer takes the input clears
    /// it so later checks in the same frame ignore the touch.
    /// </summary>
    private bool m_InputEnable = false;

    // ダウンロードデータ残数.
    private int m_LoadDataNum = 0;

    // ランキング数
    private int m_RankingMaxA = 0;
    /// <summary>
    /// Number of entries in the list shown in window B, as reported by the server data for the
    /// selected kind and group.
    /// </summary>
    private int m_RankingMaxB = 0;

    // 選択しているランキング情報
    private int m_SelectRankingA = 0;
    /// <summary>
    /// -1 means no pressed-tab preview is pending; otherwise it holds the real group-A selection
    /// while a held tab is shown as on.
    /// </summary>
    private int m_OldSelectRankingA = -1;
    /// <summary>
    /// Index 5 is SELECT_RANKING_06, the first group-B tab, which maps to TOTAL in
    /// m_ButtonToKindArray.
    /// </summary>
    private int m_SelectRankingB = 5;
    /// <summary>
    /// Same role as m_OldSelectRankingA, for the group-B tabs 06 to 10.
    /// </summary>
    private int m_OldSelectRankingB = -1;

    /// <summary>
    /// Extra Y offset for the group-B update-date text: -30 for EVENT and DAILY_YESTERDAY,
    /// otherwise 0, added on top of the scroll value.
    /// </summary>
    private float m_RankingBTextOffsetY = 0;

    // イベントランキング開催数
    private int m_EventRankingGroupNum = 0;

    // イベントランキング掲載番号
    private int m_EventRankingEntryGroup = 0;

    /// <summary>
    /// Action whose consumption reported failure in phaseMain; phaseSelectRecharge reads it to
    /// decide whether to call SetCommunicationRehabilitation.
    /// </summary>
    MainMenuInterface.eAction m_RechargeAction = MainMenuInterface.eAction.NULL;

    /// <summary>
    /// Indexed by eButton; gives the ranking kind each tab shows. Its value cast to int also
    /// indexes m_EnableRanking in the SetVisible methods. Indices 8 and 9 are both EVENT and are
    /// told apart only by m_ButtonToKindGroupArray.
    /// </summary>
    MenuServerDataMan.eRanking[] m_ButtonToKindArray = new MenuServerDataMan.eRanking[]
    {
        MenuServerDataMan.eRanking.YOUNG_LION,
        MenuServerDataMan.eRanking.IWGP_JR_HEAVY,
        MenuServerDataMan.eRanking.NEVER_OPEN_WEIGHT,
        MenuServerDataMan.eRanking.IWGP_INTERCONTINENTAL,
        MenuServerDataMan.eRanking.IWGP_HEAVY,
        MenuServerDataMan.eRanking.TOTAL,
        MenuServerDataMan.eRanking.DAILY_TODAY,
        MenuServerDataMan.eRanking.DAILY_YESTERDAY,
        MenuServerDataMan.eRanking.EVENT,
        MenuServerDataMan.eRanking.EVENT,
    };

    /// <summary>
    /// Group number per tab, read in parallel with m_ButtonToKindArray: 0 for the fixed rankings, 1
    /// and 2 for the two event tabs. For example, tab 9 asks for EVENT group 2, but window B falls
    /// back to group 0 when fewer than two event groups exist.
    /// </summary>
    int[] m_ButtonToKindGroupArray = new int[]
    {
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        1,
        2,
    };


    //----------------------------------------------------------------------
    // スクロール.
    //----------------------------------------------------------------------
    InputSwipe[] m_InputSwipe;

    // スワイプ情報
    float[] m_Scroll;

    //-----------------------------------------------------------------------------
    // スワイプ処理.
    //-----------------------------------------------------------------------------
    enum eSwipe
    {
        /// <summary>
        /// A single swipe drives both ranking windows and every tab, title and text offset.
        /// </summary>
        RANKING_SCROLL = 0,

        /// <summary>
        /// Sizes m_InputSwipe and m_Scroll.
        /// </summary>
        MAX,
        NULL = -1,
    }

    //-----------------------------------------------------------------------------
    // ボタン処理.
    //-----------------------------------------------------------------------------
    enum eScrollButton
    {
        /// <summary>
        /// Index of the one scroll bar; phaseMain keeps it in step with the swipe in both
        /// directions.
        /// </summary>
        RANKING_SCROLL = 0,

        MAX,
        NULL = -1,
    }


    //----------------------------------------------------------------------
    // ウィンドウ処理.
    //----------------------------------------------------------------------
    /// ウィンドウ処理.
    enum eWindow
    {
        /// <summary>
        /// Both windows are created at the same centre (900, 300), with item sizes taken from their
        /// own layout entries.
        /// </summary>
        RANKING_A = 0,  ///< ランキングAアイテム描画ウィンドウ.
        RANKING_B,      ///< ランキングBアイテム描画ウィンドウ.

        MAX,
        NULL = -1,  // 無効値.
    }

    //----------------------------------------------------------------------
    // レイアウト.
    //----------------------------------------------------------------------
    // レイアウト
    enum eLayout
    {
        /// <summary>
        /// START and RankingTitleA are both 0; values are positions in m_SpriteInit, and the first
        /// five match eSprite, so sprite i is built from layout entry i.
        /// </summary>
        START = 0,
        RankingTitleA = 0,
        RankingTitleB,
        ComingSoonA,
        ComingSoonB,
        ScrollButton_Base,
        /// <summary>
        /// These two entries are not drawn by themselves; their textures are swapped onto the
        /// ComingSoon sprites for the not-available and aggregating states.
        /// </summary>
        LayoutCommingSoon,
        LayoutAggregate,
        /// <summary>
        /// The rect of each of these entries sets the item size of the matching ranking window.
        /// </summary>
        ItemWindow_RankingA,
        ItemWindow_RankingB,
        /// <summary>
        /// The scroll bar with index i is built from entry ScrollButton_SelectRanking + i.
        /// </summary>
        ScrollButton_SelectRanking,

        MAX,
    }

    // スプライト
    enum eSprite
    {
        /// <summary>
        /// Indexes m_Sprite; the same numbers index m_SpriteInit because the first layout entries
        /// are in the same order.
        /// </summary>
        RankingTitleA = 0,
        RankingTitleB,
        ComingSoonA,
        ComingSoonB,
        ScrollButton_Base,

        MAX,
    }

    // テキスト
    enum eText
    {
        /// <summary>
        /// SetVisibleRankingB writes m_Text[1] directly, which is UPDATE_DATE_RANKING_B.
        /// </summary>
        UPDATE_DATE_RANKING_A = 0,
        UPDATE_DATE_RANKING_B,

        MAX,
        NULL = -1,
    }



    // ボタン
    enum eButton
    {
        /// <summary>
        /// Tabs 01 to 05 drive m_SelectRankingA and window A; tabs 06 to 10 drive m_SelectRankingB
        /// and window B.
        /// </summary>
        SELECT_RANKING_01 = 0,
        SELECT_RANKING_02,
        SELECT_RANKING_03,
        SELECT_RANKING_04,
        SELECT_RANKING_05,
        SELECT_RANKING_06,
        SELECT_RANKING_07,
        SELECT_RANKING_08,
        SELECT_RANKING_09,
        SELECT_RANKING_10,

        /// <summary>
        /// MAX is 10; the alias after it does not change that count.
        /// </summary>
        MAX,

        /// <summary>
        /// Equals 8, the first event tab; phaseCommunicationLoadEnableRanking adds the entry group
        /// minus one to it to choose tab 8 or 9.
        /// </summary>
        SELECT_RANKING_EVENT = SELECT_RANKING_09,
    }

    //----------------------------------------------------------------------
    // ロードデータ.
    //----------------------------------------------------------------------
    enum eLoadKind
    {
        /// <summary>
        /// phaseCommunication steps m_LoadDataNum through these kinds, issuing one request per
        /// kind.
        /// </summary>
        RANKING = 0,
        MAX,
        NULL = -1,
    };

    //----------------------------------------------------------------------
    // 遷移.
    //----------------------------------------------------------------------
    public enum eNextScene
    {
        /// <summary>
        /// Used both to name where this scene was opened from (s_SourceScene) and as the
        /// destination; MAIN_MENU as a destination means return to the source scene.
        /// </summary>
        MAIN_MENU = 0,
        MAP,
        ONLINE,
        REGULATION,
        RAID,
        G1,
        STAR,
        PURCHASE,
        MAIN_MENU_TAG,
        MAP_TAG,
        ONLINE_TAG,
        REGULATION_TAG,
        RAID_TAG,
        STAR_TAG,
        MAX,
        NULL = -1,
    };

    /// <summary>
    /// Static, so it survives scene loads; phaseNextLevel reads it to pick the return scene and may
    /// reset it to a main-menu value.
    /// </summary>
    public static eNextScene s_SourceScene = eNextScene.MAIN_MENU;

    //----------------------------------------------------------------------
    // フェーズ.
    //----------------------------------------------------------------------
    private enum ePhase
    {
        COMMUNICATION = 0,
        /// <summary>
        /// Handler requests RECEIVE_ENABLE_RANKING and chooses the default group-B tab from the
        /// event settings.
        /// </summary>
        COMMUNICATION_LOAD_ENABLE_RANKING,
        MAIN_MENU_UPDATE,
        /// <summary>
        /// Builds every sprite, button, text, window, scroll bar and swipe; all later phases index
        /// those arrays.
        /// </summary>
        LOAD_DATA,              ///< データ初期化処理.
        INIT_DISP,
        MAIN,
        SELECT_RECHARGE,
        CHECK_ACT_COMMUNICATION,
        FADE_IN,
        FADE_OUT,
        WAIT,
        NEXT_LEVEL,

        MAX,
        NULL = -1,
    };

#pragma warning restore 649

    //---------------------------------------------------------
    // 標準 unity関数.
    //---------------------------------------------------------
    // 初期化.
    //---------------------------------------------------------
    void Awake()
    {
        // Added before any other setup in Awake, ahead of the singletons used below.
        gameObject.AddComponent<GlobalScriptManLoader>();
        // サーバーリクエストコンポーネントを追加する.
        MenuServerDataMan.AddComponent();
        // Paired with MenuCommon.FinalizeScene, called in phaseNextLevel before the next scene
        // loads.
        MenuCommon.InitializeScene();

        //----------------------------------------------------------------------
        // 変数初期化.
        //----------------------------------------------------------------------
        m_Phase = ePhase.NULL;
        // Restores the same start values as the field initializers, so the phase machine starts
        // from a known state.
        m_NextPhase = ePhase.NULL;
        m_InitPhase = false;
        m_NextScene = eNextScene.NULL;
        m_WaitTimer = 0.0f;
        m_InputEnable = false;
        m_LoadDataNum = 0;
        m_RankingMaxA = 0;
        m_RankingMaxB = 0;
        m_SelectRankingA = 0;
        m_OldSelectRankingA = -1;
        // Default group-B tab is index 5; the communication phases may change it once server
        // settings arrive.
        m_SelectRankingB = 5;
        m_OldSelectRankingB = -1;

        m_RankingBTextOffsetY = 0;

        m_EventRankingGroupNum = 0;
        m_EventRankingEntryGroup = 0;

        m_RechargeAction = MainMenuInterface.eAction.NULL;


        //----------------------------------------------------------------------
        // スクロール初期化処理.
        //----------------------------------------------------------------------
        m_Scroll = new float[(int)eSwipe.MAX];
        // One entry per swipe, starting at 0, which is the top of the scroll range.
        for (int i = 0; i < (int)eSwipe.MAX; i++)
        {
            m_Scroll[i] = 0.0f;
        }

        //----------------------------------------------------------------------
        // メニュー用インターフェースUI作成.
        //----------------------------------------------------------------------
        GameObject parentUI = GameObject.Find("PARENT_MAIN_MENU_UI");
        // Looks for a persistent parent; when absent it is created and marked DontDestroyOnLoad,
        // so the interface kept under it outlives this scene.
        if (parentUI == null)
        {
            // メインメニュー全体の親座控え.
            parentUI = new GameObject("PARENT_MAIN_MENU_UI");
            // Children of a DontDestroyOnLoad root are carried across scene loads with it, which
            // is how the interface below is shared between scenes.
            DontDestroyOnLoad(parentUI);
        }

        // 配下にメインメニューがあるか確認.
        Transform childTransform = parentUI.transform.Find("MAIN_MENU_UI");
        // First visit builds the interface from the prefab and calls Init; later visits reuse the
        // existing child and call Reinit with the same arguments.
        if (childTransform == null)
        {
            // メインメニューUIを作成.
            GameObject instanceGUI = GameObject.Instantiate(m_MainMenuInterfacePrefab);
            m_MainMenuGUI = instanceGUI.GetComponent<MainMenuInterface>();
            m_MainMenuGUI.Init(MainMenuInterface.eBGType.STADIUM, GameSpriteMan.eLayer.WINDOW_2, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK);
            instanceGUI.transform.name = "MAIN_MENU_UI";
            // Parenting under the persistent object lets a later scene find it again by the name
            // set above.
            m_MainMenuGUI.transform.parent = parentUI.transform;
        }
        else
        {
            GameObject obj = childTransform.gameObject;
            m_MainMenuGUI = obj.GetComponent<MainMenuInterface>();
            // Reinit takes the same background, layers and back-button type as Init, so both paths
            // end in the same configuration.
            m_MainMenuGUI.Reinit(MainMenuInterface.eBGType.STADIUM, GameSpriteMan.eLayer.WINDOW_2, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK);
        }



        // ＢＧＭ再生.
        GameBgmMan bgmMan = MonoSingleton<GameBgmMan>.instance;
        // Starts the menu BGM and sets it to loop.
        bgmMan.Play(GameBgmMan.eBgmNum.MENU_BGM);
        bgmMan.SetLoop(true);

        // 掲示板のデータをダウンロードする.
        ChangePhase(ePhase.COMMUNICATION);
    }

    //---------------------------------------------------------
    // 更新.
    //---------------------------------------------------------
    void Update()
    {
        // NULL and MAX match no case, so nothing runs until ChangePhase sets a handled phase.
        switch (m_Phase)
        {
        case ePhase.COMMUNICATION:
            this.phaseCommunication();
            break;
        case ePhase.COMMUNICATION_LOAD_ENABLE_RANKING:
            this.phaseCommunicationLoadEnableRanking();
            break;
        case ePhase.MAIN_MENU_UPDATE:
            this.phaseMainMenuUpdate();
            break;
        case ePhase.LOAD_DATA:
            phaseLoadData();
            break;
        case ePhase.INIT_DISP:
            phaseInitDisp();
            break;
        case ePhase.MAIN:
            phaseMain();
            break;
        case ePhase.SELECT_RECHARGE:
            phaseSelectRecharge();
            break;
        case ePhase.CHECK_ACT_COMMUNICATION:
            phaseCheckActCommunication();
            break;
        case ePhase.FADE_IN:
            phaseFadeIn();
            break;
        case ePhase.FADE_OUT:
            phaseFadeOut();
            break;
        case ePhase.WAIT:
            phaseWait();
            break;
        case ePhase.NEXT_LEVEL:
            phaseNextLevel();
            break;
        }
    }




    //----------------------------------------------------------------------
    // フェーズ処理.
    //----------------------------------------------------------------------
    //-----------------------------------------------------------------------------
    // 通信を開始させる.
    //-----------------------------------------------------------------------------
    private void phaseCommunication()
    {
        // First frame issues the request for the current load kind; later frames poll until it
        // completes.
        if (m_InitPhase == false)
        {
            // Array sized by eLoadKind.MAX and indexed with m_LoadDataNum; every kind added there
            // needs an entry here.
            MenuServerDataMan.eKind[] kindArray = new MenuServerDataMan.eKind[(int)eLoadKind.MAX];
            kindArray[(int)eLoadKind.RANKING] = MenuServerDataMan.eKind.RECEIVE_RANKING;

            // 掲示板のデータをダウンロードを開始する.
            MenuServerDataMan.GetComponent().Request(
                kindArray[m_LoadDataNum]
                , 0
                , 0
                , 0.0f
                , string.Empty
                , null
                , false
            );

            // 通信中アイコンを表示する.
            MonoSingleton<IconMan>.instance.Set(IconMan.eKind.COMMUNICATION);

            // Set after the request so the next frame polls instead of requesting again.
            m_InitPhase = true;
        }
        else
        {
            // Polled every frame until the server data manager reports the request finished.
            if (MenuServerDataMan.GetComponent().IsComplete() == true)
            {
                // When m_LoadDataNum reaches eLoadKind.MAX (1 here), every kind has been loaded
                // and setup continues below.
                m_LoadDataNum++;
                if (m_LoadDataNum < (int)eLoadKind.MAX)
                {
                    // Clearing the flag makes the next frame issue the request for the next load
                    // kind.
                    m_InitPhase = false;
                }
                else
                {
                    // 続けてリクエストが必要か確認する.
                    MenuServerDataMan.GetComponent().ClearContinueFlag();

                    // イベントランキングのグループ数を保存する.
                    m_EventRankingGroupNum = MenuServerDataMan.GetComponent().GetEventRankingGroupNum();
                    // Group count and entry group decide later whether tabs 9 and 10 get
                    // event-group textures and which event group window B shows.
                    m_EventRankingEntryGroup = MenuServerDataMan.GetComponent().GetEventRankingEntryGroup();

                    MenuServerDataMan.GameSettingParam gameSettingParam = MenuServerDataMan.GetComponent().GetGameSettingData();
                    // Either branch leaves tab index 5 as the group-B default.
                    if (gameSettingParam.m_EnableEventRanking == true)
                    {
                        // リミテッドランキングは配信している.
                        m_SelectRankingB = 5;
                    }
                    else
                    {
                        // リミテッドランキングは配信していない.
                        m_SelectRankingB = 5;
                    }

                    // 共通インターフェースの通信中表示.
                    m_MainMenuGUI.SetEnableCommunicationMainMenu(true, true);
                    // Turns on the interface's communication mode; MAIN_MENU_UPDATE then waits for
                    // that mode to start and finish.
                    ChangePhase(ePhase.MAIN_MENU_UPDATE);
                }
            }
        }
    }

    //-----------------------------------------------------------------------------
    // 通信を開始させる.
    //-----------------------------------------------------------------------------
    private void phaseCommunicationLoadEnableRanking()
    {
        // Same request-then-poll split as phaseCommunication, for RECEIVE_ENABLE_RANKING only.
        if (m_InitPhase == false)
        {
            MenuServerDataMan.GetComponent().Request(
                MenuServerDataMan.eKind.RECEIVE_ENABLE_RANKING
                , 0
                , 0
                , 0.0f
                , string.Empty
                , null
                , false
            );

            m_InitPhase = true;
        }
        else
        {
            if (MenuServerDataMan.GetComponent().IsComplete() == true)
            {
                MenuServerDataMan.GameSettingParam gameSettingParam = MenuServerDataMan.GetComponent().GetGameSettingData();
                if (gameSettingParam.m_EnableEventRanking == true)
                {
                    // リミテッドランキングは配信している.
                    int index = (m_EventRankingGroupNum <= 1) ? 0 : m_EventRankingEntryGroup - 1;
                    // The event tab starts at 8; with more than one event group it moves by entry
                    // group minus one. Example: 3 groups and entry group 2 give index 1 and tab 9;
                    // one group gives tab 8.
                    m_SelectRankingB = ((int)eButton.SELECT_RANKING_EVENT + index);
                }
                else
                {
                    // リミテッドランキングは配信していない.
                    m_SelectRankingB = 5;
                }

                // 続けてリクエストが必要か確認する.
                MenuServerDataMan.GetComponent().ClearContinueFlag();

                // 共通インターフェースの通信中表示.
                m_MainMenuGUI.SetEnableCommunicationMainMenu(true, true);
                // Same hand-off to the interface's communication mode as in phaseCommunication.
                ChangePhase(ePhase.MAIN_MENU_UPDATE);
            }
        }
    }


    //-----------------------------------------------------------------------------
    // 共通インターフェースの更新を待つ.
    //-----------------------------------------------------------------------------
    private void phaseMainMenuUpdate()
    {
        // Waits in two stages: first until the interface reports it is communicating, then until
        // it stops, so a check made before the mode starts cannot pass early.
        if (m_InitPhase == false)
        {
            // 更新中じゃない場合.
            if (m_MainMenuGUI.IsCommunicationMainMenu() == false)
            {
                // The mode has not started yet; retry next frame.
                return;
            }

            // 更新中になった.
            m_InitPhase = true;
        }
        else
        {
            // 更新中じゃなくなった.
            if (m_MainMenuGUI.IsCommunicationMainMenu() == false)
            {
                // インジケータを削除する.
                MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);

                // Removes the communication icon set in phaseCommunication, then builds the
                // screen.
                ChangePhase(ePhase.LOAD_DATA);
            }
        }
    }
    //-----------------------------------------------------------------------------
    // データ読み込み処理.
    //-----------------------------------------------------------------------------
    private void phaseLoadData()
    {
        //Button小
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);

        // スプライト作成.
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];

        // Creates one sprite per eSprite entry from the matching layout entry, centred and
        // parented to m_Gui.
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            int index = i;
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(
                m_SpriteInit[index]
                , GameSpriteMan.eOriginMode.CENTER
                , m_Gui.transform
            );
            // The sprite layer is set right after creation.
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT); // 最前面に設定する.
        }

        // ボタンスプライト初期化情報を取得する.
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout);
        // Each tab uses BtnToSpriteOffset + 1 = 2 sprite entries; any change here must keep the
        // entry count of the button layout in step.
        int[] BtnToSpriteOffset = new int[(int)eButton.MAX]
        {
            1,
            1,
            1,
            1,
            1,
            1,
            1,
            1,
            1,
            1,
        };

        // Running start entry for each button. Example: button 0 starts at 0, button 1 at 2,
        // button 9 at 18.
        int SpriteOffset = 0;

        // ボタン作成.
        m_Button = new GameButton[(int)eButton.MAX];
        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            // Number of sprite entries this button reads, starting at SpriteOffset.
            int GetIndex = BtnToSpriteOffset[i] + 1;

            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(
                  ref m_BtnSpriteInit
                , GetIndex
                , SpriteOffset
                , m_Btn.transform
                , null
                );
            // The later loop moves every tab to WINDOW_1, which is the layer they end on.
            m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);

            // Advances past the entries this button used, so the next button reads the following
            // pair.
            SpriteOffset += (BtnToSpriteOffset[i] + 1);
        }
        for (int i = (int)eButton.SELECT_RANKING_01; i <= (int)eButton.SELECT_RANKING_10; i++)
        {
            // Turns off the toggle reaction on all ten tabs; their on/off state is set by
            // SetToggleButtonRankingA and SetToggleButtonRankingB.
            m_Button[i].SetToggleReactionOff(true);
        }

        //----------------------------------------------------------------------
        // 階層変更処理.
        //----------------------------------------------------------------------
        for (int i = (int)eButton.SELECT_RANKING_01; i <= (int)eButton.SELECT_RANKING_10; i++)
        {
            // All ten tabs end on WINDOW_1, the same layer as the ranking windows.
            m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_1);
        }

        // With two or more event groups, tabs 9 and 10 both show event groups and get
        // group-specific textures; otherwise tab 10 is hidden and only tab 9 represents the event.
        if (m_EventRankingGroupNum >= 2)
        {
            m_Button[(int)eButton.SELECT_RANKING_09].GetInActiveSprite().ChangeSpriteTexture("Ui/Textures/Ranking/ranking", "RankingTab_10_offpng.png");
            m_Button[(int)eButton.SELECT_RANKING_09].GetActiveSprite().ChangeSpriteTexture("Ui/Textures/Ranking/ranking", "RankingTab_10_on.png");
            m_Button[(int)eButton.SELECT_RANKING_10].GetInActiveSprite().ChangeSpriteTexture("Ui/Textures/Ranking/ranking", "RankingTab_11_offpng.png");
            m_Button[(int)eButton.SELECT_RANKING_10].GetActiveSprite().ChangeSpriteTexture("Ui/Textures/Ranking/ranking", "RankingTab_11_on.png");
        }
        else
        {
            // Hidden only; the button still exists and is still iterated in phaseMain.
            m_Button[(int)eButton.SELECT_RANKING_10].SetVisible(false);
        }

        // テキスト作成.
        m_Text = new GameFont[(int)eText.MAX];

        // 更新日
        Vector3[] PosArray = new Vector3[(int)eText.MAX]
        {
            new Vector3(900.0f, 620.0f, 16.0f),
            new Vector3(900.0f, 166.0f, 16.0f),
        };

        // One text per eText entry: x and y from PosArray, the z value used as draw depth, empty
        // text until SetVisibleRankingB fills the group-B date.
        for (int i = (int)eText.UPDATE_DATE_RANKING_A; i < (int)eText.MAX; i++)
        {
            m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(
                   GameFontMan.eFontType.JAPANESE
                , PosArray[i].x
                , PosArray[i].y
                , string.Empty
                , null
            );
            m_Text[i].SetSize(0.5f);
            m_Text[i].SetVisible(true);
            m_Text[i].SetLineSpacing(0.5f);
            m_Text[i].SetColor(1.0f, 1.0f, 1.0f, 1.0f); // 色情報の設定.
            m_Text[i].SetAnchor(TextAnchor.MiddleRight); // アンカーの設定.
            m_Text[i].gameObject.layer = 21; // GUI専用レイヤー.
            m_Text[i].SetDepth( PosArray[i].z );
            // Parented after creation; the local scale is reset to 1 right after parenting.
            m_Text[i].transform.parent = m_Gui.transform;
            m_Text[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        // ランキングのウィンドウ中心座標
        Vector2 WindowCenter = new Vector2(900.0f, 300.0f);
        // ウィンドウ作成
        m_ItemWindow = new ItemWindowBase[(int)eWindow.MAX];
        // One item layout array shared by both windows.
        GameSpriteMan.SpriteInit[] standInfoWindowInitArray = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ItemWindowRankingLayout);

        // ランキングレイアウト読み込み.
        int OpponentSpriteNo = (int)eLayout.ItemWindow_RankingA;  // 描画サイズ指定用アイテムスプライトの添字
        // Window A's item size comes from the ItemWindow_RankingA layout rect.
        int OpponentIndex = (int)eWindow.RANKING_A;             // 描画ウィンドウの添字
        Vector2 OpponentSize = new Vector2(m_SpriteInit[OpponentSpriteNo].m_Rect.width, m_SpriteInit[OpponentSpriteNo].m_Rect.height);   // 描画サイズ
        ItemWindowBase.InitParam initParamOpponent = new ItemWindowBase.InitParam(
              false                             // 左右アイテムであるか
            , ItemWindowBase.eScroll.VERTICAL   // スクロールの方向
            , WindowCenter.x                    // ウィンドウセンター座標X
            , WindowCenter.y                    // ウィンドウセンター座標Y
            , OpponentSize.x                    // 描画サイズおよび１個分アイテムの幅
            , OpponentSize.y                    // 描画サイズおよび１個分アイテムの幅
            , 1                                 // 描画する個数(1マスぶん)
            , GameSpriteMan.eLayer.WINDOW_1
        );

        // ウィンドウ項目作成

        MenuServerDataMan.eRanking EnableRanking_A = m_ButtonToKindArray[m_SelectRankingA];
        // Window A starts with the kind and group of m_SelectRankingA, which is 0 at this point.
        int EnableRankingGroup_A = m_ButtonToKindGroupArray[m_SelectRankingA];
        // The list is built from the server entry IDs in index order; a count of 0 gives an empty
        // array and an empty window.
        m_RankingMaxA = MenuServerDataMan.GetComponent().GetRankingNum(EnableRanking_A, EnableRankingGroup_A);
        int[] elementArrayA = new int[m_RankingMaxA];
        for (int i = 0; i < m_RankingMaxA; ++i)
        {
            MenuServerDataMan.RankingParam getParam = MenuServerDataMan.GetComponent().GetRankingDataForIndex(EnableRanking_A, i, EnableRankingGroup_A);
            elementArrayA[i] = getParam.m_ID;
        }

        ItemWindowRanking.CreateParam createParamA = new ItemWindowRanking.CreateParam(
              m_SpriteInit[OpponentSpriteNo]    // アイテム画像を組み立てるための基礎となる格納用外部変数
            , standInfoWindowInitArray          // アイテム画像を組み立てるためのItemInitParamデータの配列
            , m_Gui.transform                   // 親座.
            , null                              // シート交換部分の呼び出すためのインスタンス
            , initParamOpponent                 // ウィンドウ設定データ
            , elementArrayA                     // 格納するキャラデータ配列の先頭アドレス
            , elementArrayA.Length              // アイテムの総数
            , ItemWindowRanking.eRankingType.NORMAL
        );
        // Stored at eWindow.RANKING_A; phaseMain scrolls both stored windows every frame.
        m_ItemWindow[OpponentIndex] = ItemWindowRanking.Initialize(createParamA);

        //---------------------------------------------------------
        // ウィンドウ.
        //---------------------------------------------------------
        // ウィンドウ項目作成
        // ランキングレイアウト読み込み.
        OpponentSpriteNo = (int)eLayout.ItemWindow_RankingB;  // 描画サイズ指定用アイテムスプライトの添字
        OpponentIndex = (int)eWindow.RANKING_B;             // 描画ウィンドウの添字
        OpponentSize = new Vector2(m_SpriteInit[OpponentSpriteNo].m_Rect.width, m_SpriteInit[OpponentSpriteNo].m_Rect.height);   // 描画サイズ

        // Window B's type defaults to NORMAL and becomes EVENT_ROB_STAR when
        // GetSeriesEventCategory returns 4.
        ItemWindowRanking.eRankingType RankingType = ItemWindowRanking.eRankingType.NORMAL;
        int seriesEventCategory = m_MainMenuGUI.GetSeriesEventCategory();
        if (seriesEventCategory == 4)
        {
            RankingType = ItemWindowRanking.eRankingType.EVENT_ROB_STAR;
        }

        ItemWindowBase.InitParam initParamTag = new ItemWindowBase.InitParam(
              false                             // 左右アイテムであるか
            , ItemWindowBase.eScroll.VERTICAL   // スクロールの方向
            , WindowCenter.x                    // ウィンドウセンター座標X
            , WindowCenter.y                    // ウィンドウセンター座標Y
            , OpponentSize.x                    // 描画サイズおよび１個分アイテムの幅
            , OpponentSize.y                    // 描画サイズおよび１個分アイテムの幅
            , 1                                 // 描画する個数(1マスぶん)
            , GameSpriteMan.eLayer.WINDOW_1
        );

        // ウィンドウ項目作成
        MenuServerDataMan.eRanking EnableRanking_B = m_ButtonToKindArray[m_SelectRankingB];
        int EnableRankingGroup_B = m_ButtonToKindGroupArray[m_SelectRankingB];
        // With at most one event group, group 0 is read whatever the tab says; SetDispRankingB
        // applies the same rule.
        if (m_EventRankingGroupNum <= 1)
        {
            EnableRankingGroup_B = 0;
        }
        // Count and IDs come from the kind and group chosen above, so the tab preselected by the
        // communication phases shows first.
        m_RankingMaxB = MenuServerDataMan.GetComponent().GetRankingNum(EnableRanking_B, EnableRankingGroup_B);
        int[] elementArrayB = new int[m_RankingMaxB];
        for (int i = 0; i < m_RankingMaxB; ++i)
        {
            MenuServerDataMan.RankingParam getParam = MenuServerDataMan.GetComponent().GetRankingDataForIndex(EnableRanking_B, i, EnableRankingGroup_B);
            elementArrayB[i] = getParam.m_ID;
        }

        ItemWindowRanking.CreateParam createParamB = new ItemWindowRanking.CreateParam(
              m_SpriteInit[OpponentSpriteNo]    // アイテム画像を組み立てるための基礎となる格納用外部変数
            , standInfoWindowInitArray          // アイテム画像を組み立てるためのItemInitParamデータの配列
            , m_Gui.transform                   // 親座.
            , null                              // シート交換部分の呼び出すためのインスタンス
            , initParamTag                      // ウィンドウ設定データ
            , elementArrayB                     // 格納するキャラデータ配列の先頭アドレス
            , elementArrayB.Length              // アイテムの総数
            , RankingType
        );
        // Stored at eWindow.RANKING_B; phaseMain later casts it back to ItemWindowRanking to
        // change its ranking type.
        m_ItemWindow[OpponentIndex] = ItemWindowRanking.Initialize(createParamB);



        // One scroll bar, sized by eScrollButton.MAX.
        m_ScrollButton = new ScrollButtonBase[(int)eScrollButton.MAX];
        //-------------------------------------------------------------
        // ランキング表示用のスクロールボタン作成.
        //-------------------------------------------------------------
        {
            //-------------------------------------------------------------
            // スクロールボタン作成
            //-------------------------------------------------------------
            GameSpriteMan.SpriteInit[] ScrollButtonInitArray = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonRankingLayout, 6);
            // Each scroll bar is vertical, with a page size of 740 and a scroll size of PAGE_SIZE
            // (400).
            for (int i = 0; i < (int)eScrollButton.MAX; ++i)
            {
                float ScrollSize = PAGE_SIZE;
                float PageSize = 740.0f;

                ScrollButtonBase.InitParam param = new ScrollButtonBase.InitParam(
                      ScrollButtonBase.eDir.VERTICAL
                    , PageSize
                    , ScrollSize
                    , 0.0f    // 行列ではなく、0になっている
                    , true                  // スライダーを使っているか
                );
                // Base sprite is layout entry ScrollButton_SelectRanking + i, parented to m_Gui.
                m_ScrollButton[i] = ScrollButtonBase.Initialize(m_SpriteInit[(int)eLayout.ScrollButton_SelectRanking + i], m_Gui.transform, ScrollButtonInitArray, param);
                // Layer 21 is the same number the texts use for their game-object layer.
                m_ScrollButton[i].SetLayer(21);
            }
        }

        //----------------------------------------------------------------------
        // スワイプ処理作成.
        //----------------------------------------------------------------------
        m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];
        // Scroll range -340 to 0; phaseMain maps positions in this range to and from the scroll
        // bar's rate.
        float ScrollMin = -(SCROLL_SIZE);
        float ScrollMax = 0.0f;
        // Swipes are taken only inside this 910 by 640 rect.
        Rect inRect = new Rect(0.0f, 0.0f, 910.0f, 640.0f);

        // Counts down from MAX - 1; with one swipe this runs once for index 0.
        for (int i = (int)eSwipe.MAX - 1; i >= (int)eSwipe.RANKING_SCROLL; --i)
        {
            m_InputSwipe[i] = new InputSwipe();
            m_InputSwipe[i].SetEnableArea(inRect);
            // スワイプ処理用更新座標 X軸なら0.0f、Y軸なら1.0fを入れる
            m_InputSwipe[i].Initialize(ScrollMin, ScrollMax, 0.0f, 0);
        }



        // カメラを書き換え
        Rect spriteRect = new Rect(0.0f, 0.0f, 960.0f, 640.0f);
        // Both window cameras get the same 960 by 640 view rect.
        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(spriteRect, GameCameraMan.eCamera.WINDOW_1);
        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(spriteRect, GameCameraMan.eCamera.WINDOW_2);

        // フェーズ変更.
        ChangePhase(ePhase.WAIT, ePhase.INIT_DISP);
        // Set after ChangePhase, so phaseWait counts down 0.1 s and then runs INIT_DISP.
        m_WaitTimer = 0.1f;
    }

    //----------------------------------------------------------------------
    // 初期表示.
    //----------------------------------------------------------------------
    public void phaseInitDisp()
    {
        // 共通インターフェースを初期状態で表示
        m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);

        // トグル選択
        SetToggleButtonRankingA();
        // Toggles show the current selections before the windows are first displayed.
        SetToggleButtonRankingB();

        // ComingSoon画像の表示 非表示
        bool isVisible = false;
        // Both ComingSoon sprites start hidden; SetVisibleRankingA and SetVisibleRankingB then
        // decide from server settings.
        m_Sprite[(int)eSprite.ComingSoonA].SetVisible(isVisible);
        isVisible = false;
        m_Sprite[(int)eSprite.ComingSoonB].SetVisible(isVisible);

        // ランキングの表示切り替え
        SetVisibleRankingA();
        // Also fills the group-B update date and title texture.
        SetVisibleRankingB();

        // 最初は選択しているもの以外は表示しない
        SetNotVisibleRankingA();

        // SetNotVisibleRankingA has just hidden window A, tabs 1 to 5, tab 9 and the scroll bar;
        // the screen fades in and then enters MAIN.
        ChangePhase(ePhase.FADE_IN, ePhase.MAIN);
    }


    //-----------------------------------------------------------------------------
    // メイン処理.
    //-----------------------------------------------------------------------------
    private void phaseMain()
    {
        // Input starts enabled each frame; UpdateInput returning true means the interface used the
        // touch, which turns this scene's input off.
        m_InputEnable = true;

        // インターフェース処理
        m_InputEnable &= (m_MainMenuGUI.UpdateInput(m_InputEnable) == true) ? false : true;

        // 他のシーンへの移動判定
        var connectData = m_MainMenuGUI.GetConnectData();
        // BACK_SCENE returns at once; PURCHASE breaks, so the rest of this frame still runs with
        // the phase already set to CHECK_ACT_COMMUNICATION.
        switch (connectData.m_Condition)
        {
        // 戻る.
        case MainMenuInterface.eCondition.BACK_SCENE:
            TransNextScene(eNextScene.MAIN_MENU);
            // Skips tab, swipe and scroll handling for this frame.
            return;
        // 購入.
        case MainMenuInterface.eCondition.PARCHASE_SCENE:
            TransNextScene(eNextScene.PURCHASE);
            break;

            // 闘魂マッサージ消費.
        case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS:
            {
                // On a failed consume the recharge selection opens and the failed action is
                // remembered for phaseSelectRecharge.
                if (connectData.m_Failed == true)
                {
                    // 補充ウィンドウを閉じさせる.
                    ChangePhase(ePhase.SELECT_RECHARGE);
                    // 失敗したアクションを保存する.
                    m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
                }
            }
            break;

            // 闘魂リハビリ消費.
        case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS:
            {
                if (connectData.m_Failed == true)
                {
                    // 補充ウィンドウを閉じさせる.
                    ChangePhase(ePhase.SELECT_RECHARGE);
                    // 失敗したアクションを保存する.
                    m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
                }
            }
            break;
        }

        // ボタン入力判定
        bool BtnMoveAction = false;
        // Set when a tab in that group is held this frame; if neither flag is set, a pending
        // preview is undone below.
        bool BtnMoveActionB = false;
        // A completed tap (IsToggle) selects the tab, refreshes window A and returns; a tab only
        // held down (IsDown) is previewed as on without changing the real selection.
        for (int i = (int)eButton.SELECT_RANKING_01; i <= (int)eButton.SELECT_RANKING_05; ++i)
        {
            if (m_InputEnable)
            {
                // On a tap, m_OldSelectRankingA goes back to -1 so no preview restore runs
                // afterwards.
                if (m_Button[i].IsToggle(-1.0f) == true)
                {
                    m_InputEnable = false;
                    m_SelectRankingA = i;
                    m_OldSelectRankingA = -1;

                    SetToggleButtonRankingA();
                    SetDispRankingA();
                    SetVisibleRankingA();

                    // メニュー用SE再生.
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    // Returning here skips the swipe and scroll update for this frame.
                    return;
                }
                else if (m_Button[i].IsDown() == true)
                {
                    // Stops later tabs and the swipe from taking the same touch this frame.
                    m_InputEnable = false;
                    BtnMoveAction = true;

                    // The preview runs once per press. Example: selection 0, tab 2 held gives old
                    // 0 and selection 2, the toggles show tab 2 on, and the selection goes back to
                    // 0.
                    if (m_OldSelectRankingA == -1)
                    {
                        m_OldSelectRankingA = m_SelectRankingA;
                        m_SelectRankingA = i;
                        SetToggleButtonRankingA();
                        m_SelectRankingA = m_OldSelectRankingA;
                    }
                    // Only the first held tab in the group is handled.
                    break;
                }
            }
        }
        // No tab held this frame: restore the toggles to the real selection and clear the pending
        // preview.
        if (BtnMoveAction == false)
        {
            if (m_OldSelectRankingA != -1)
            {
                m_SelectRankingA = m_OldSelectRankingA;
                SetToggleButtonRankingA();
                m_OldSelectRankingA = -1;
            }

        }
        // Same tap and hold handling for tabs 06 to 10 and window B, with the ranking type chosen
        // first.
        for (int i = (int)eButton.SELECT_RANKING_06; i <= (int)eButton.SELECT_RANKING_10; ++i)
        {
            if (m_InputEnable)
            {
                if (m_Button[i].IsToggle(-1.0f) == true)
                {
                    m_InputEnable = false;
                    m_SelectRankingB = i;
                    m_OldSelectRankingB = -1;

                    // EVENT gives EVENT_ROB_STAR when the series event category is 4, DAILY_TODAY
                    // and DAILY_YESTERDAY give DAILY_CHAMPION, and any other kind gives NORMAL;
                    // the type is set before the list is refreshed.
                    MenuServerDataMan.eRanking eGetRanking = m_ButtonToKindArray[m_SelectRankingB];
                    ItemWindowRanking.eRankingType RankingType = ItemWindowRanking.eRankingType.NORMAL;
                    if (eGetRanking == MenuServerDataMan.eRanking.EVENT)
                    {
                        int seriesEventCategory = m_MainMenuGUI.GetSeriesEventCategory();
                        if (seriesEventCategory == 4)
                        {
                            RankingType = ItemWindowRanking.eRankingType.EVENT_ROB_STAR;
                        }
                    }
                    else if (eGetRanking == MenuServerDataMan.eRanking.DAILY_TODAY || eGetRanking == MenuServerDataMan.eRanking.DAILY_YESTERDAY)
                    {
                        // Both daily kinds share the DAILY_CHAMPION type.
                        RankingType = ItemWindowRanking.eRankingType.DAILY_CHAMPION;
                    }
                    ((ItemWindowRanking)m_ItemWindow[(int)eWindow.RANKING_B]).SetRankingType(RankingType);

                    // Toggles, list contents, visibility, update date and title all follow the new
                    // m_SelectRankingB.
                    SetToggleButtonRankingB();
                    SetDispRankingB();
                    SetVisibleRankingB();

                    // メニュー用SE再生.
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    // Returning here skips the swipe and scroll update for this frame.
                    return;
                }
                else if (m_Button[i].IsDown() == true)
                {
                    m_InputEnable = false;
                    BtnMoveActionB = true;

                    // Same preview swap as group A: the real selection is restored right after the
                    // toggles are redrawn.
                    if (m_OldSelectRankingB == -1)
                    {
                        m_OldSelectRankingB = m_SelectRankingB;
                        m_SelectRankingB = i;
                        SetToggleButtonRankingB();
                        m_SelectRankingB = m_OldSelectRankingB;
                    }
                    break;
                }
            }
        }
        // No group-B tab held: undo any pending preview.
        if (BtnMoveActionB == false)
        {
            if (m_OldSelectRankingB != -1)
            {
                m_SelectRankingB = m_OldSelectRankingB;
                SetToggleButtonRankingB();
                m_OldSelectRankingB = -1;
            }
        }

        // スクロールindex
        int ScrollIndex = (int)eSwipe.RANKING_SCROLL;
        // The swipe and the scroll bar have separate index enums, both 0 here.
        int ScrollButtonIndex = (int)eScrollButton.RANKING_SCROLL;
        bool isFlick = false;

        // 入力中かを取る場合はForceUpdateをFalseに、入力中かに関わらず動かしたい場合はTrue.
        m_InputSwipe[ScrollIndex].Update(false);
        // Swipe value in the range -340 to 0; the same value offsets windows, tabs, titles and
        // texts below.
        m_Scroll[ScrollIndex] = m_InputSwipe[ScrollIndex].GetScrollV();
        // While a swipe is in progress the scroll bar below cannot take input this frame.
        m_InputEnable &= (m_InputSwipe[ScrollIndex].IsInput() == true) ? false : true;
        // Read after Update, so it reflects this frame's swipe.
        isFlick = m_InputSwipe[ScrollIndex].IsInput();

        // アイテムウィンドウのスクロール
        for (int i = 0; i < (int)eWindow.MAX; ++i)
        {
            // Both windows use the same scroll, so they move together.
            m_ItemWindow[i].SetScrollV(m_Scroll[ScrollIndex]);
        }

        // ボタンスクロール
        for (int i = (int)eButton.SELECT_RANKING_01; i <= (int)eButton.SELECT_RANKING_10; ++i)
        {
            // The tabs move with the lists, so they stay aligned with their windows.
            m_Button[i].SetPosOffset(0, m_Scroll[ScrollIndex]);
        }

        // 画像スクロール
        for (int i = (int)eSprite.RankingTitleA; i <= (int)eSprite.RankingTitleB; ++i)
        {
            m_Sprite[i].SetPosOffset(0, m_Scroll[ScrollIndex]);
        }
        for (int i = (int)eSprite.ComingSoonA; i <= (int)eSprite.ComingSoonB; ++i)
        {
            m_Sprite[i].SetPosOffset(0, m_Scroll[ScrollIndex]);
        }

        // テキストスクロール
        for (int i = (int)eText.UPDATE_DATE_RANKING_A; i <= (int)eText.UPDATE_DATE_RANKING_A; ++i)
        {
            m_Text[i].SetPosOffset(0, m_Scroll[ScrollIndex]);
        }
        for (int i = (int)eText.UPDATE_DATE_RANKING_B; i <= (int)eText.UPDATE_DATE_RANKING_B; ++i)
        {
            // The group-B date text adds m_RankingBTextOffsetY on top of the scroll.
            m_Text[i].SetPosOffset(0, m_Scroll[ScrollIndex] + m_RankingBTextOffsetY);
        }

        // スクロールボタン処理
        bool isPush = false;
        // True when the scroll bar was dragged this frame; the swipe is then driven from the bar's
        // rate.
        isPush = m_ScrollButton[ScrollButtonIndex].UpdateInput();
        // Clears input for the rest of the frame when the bar was used.
        m_InputEnable &= (isPush == true) ? false : true;
        // スクロール値によるスクロール更新
        if (isFlick == true)
        {
            // 今はYしか更新しないので非常に見づらい書き方になっている...
            float MinScrollY = m_InputSwipe[ScrollIndex].GetMinScrollV();
            // Rate comes from MenuCommon.Division of the current scroll by the swipe minimum; the
            // scroll bar is redrawn with it.
            float ScrollRate = MenuCommon.Division(m_Scroll[ScrollIndex], MinScrollY, 0.0f);
            m_ScrollButton[ScrollButtonIndex].ChangeDispRate(ScrollRate);
        }
        else if (isPush == true)
        {
            // Stops swipe motion before overwriting its value, so swipe motion and the bar do not
            // both move the list.
            float Rate = m_ScrollButton[ScrollButtonIndex].GetMoveRate();
            m_InputSwipe[ScrollIndex].StopScroll();
            float MinScroll = m_InputSwipe[ScrollIndex].GetMinScrollV();
            float MaxScroll = m_InputSwipe[ScrollIndex].GetMaxScrollV();
            // Maps the rate back to a scroll value: 0 gives the maximum (0) and 1 the minimum
            // (-340); rate 0.25 gives 0 + (-340 * 0.25) = -85.
            float ScrollValue = (MaxScroll + ((MinScroll - MaxScroll) * Rate));
            // Written into the swipe so next frame's GetScrollV starts from the bar position.
            m_InputSwipe[ScrollIndex].SetScrollV(ScrollValue);

            // アイテムウィンドウのスクロール
            for (int i = 0; i < (int)eWindow.MAX; ++i)
            {
                // Offsets are applied in the same frame as the drag.
                m_ItemWindow[i].SetScrollV(ScrollValue);
            }

            // ボタンスクロール
            for (int i = (int)eButton.SELECT_RANKING_01; i <= (int)eButton.SELECT_RANKING_10; ++i)
            {
                m_Button[i].SetPosOffset(0, ScrollValue);
            }

            // 画像スクロール
            for (int i = (int)eSprite.RankingTitleA; i <= (int)eSprite.RankingTitleB; ++i)
            {
                m_Sprite[i].SetPosOffset(0, ScrollValue);
            }

            // テキストスクロール
            for (int i = (int)eText.UPDATE_DATE_RANKING_A; i <= (int)eText.UPDATE_DATE_RANKING_A; ++i)
            {
                m_Text[i].SetPosOffset(0, ScrollValue);
            }
            for (int i = (int)eText.UPDATE_DATE_RANKING_B; i <= (int)eText.UPDATE_DATE_RANKING_B; ++i)
            {
                m_Text[i].SetPosOffset(0, ScrollValue + m_RankingBTextOffsetY);
            }
        }
        else
        {
            // 今はYしか更新しないので非常に見づらい書き方になっている...
            float MinScrollY = m_InputSwipe[ScrollIndex].GetMinScrollV();
            // Runs on idle frames too, so the bar keeps following the swipe value.
            float ScrollRate = MenuCommon.Division(m_Scroll[ScrollIndex], MinScrollY, 0.0f);
            m_ScrollButton[ScrollButtonIndex].ChangeDispRate(ScrollRate);
        }
    }

    //-----------------------------------------------------------------------------
    // 補充項目を選んでいる状態.
    //-----------------------------------------------------------------------------
    private void phaseSelectRecharge()
    {
        // First frame logs the action points and opens the interface's recharge selection; later
        // frames wait for it to resolve.
        if (m_InitPhase == false)
        {
            Debug.Log("Trans before recharge : act["
                      + MonoSingleton<UserData>.instance.ActionPoint
                      + " / "
                      + MonoSingleton<UserData>.instance.MaxActionPoint
                      + "]");
            // Opens the recharge selection in the shared interface; the later frames poll it
            // through IsSelectRecharge and IsRecharge.
            m_MainMenuGUI.SetSelectRecharge();

            m_InitPhase = true;
        }
        else
        {
            // Input still goes to the interface here, because the recharge UI belongs to it.
            m_InputEnable = true;

            // インターフェース処理
            m_InputEnable &= (m_MainMenuGUI.UpdateInput(m_InputEnable) == true) ? false : true;

            // Stays here while the player is still choosing, while a recharge is running, and
            // until IsCommunicationWaitUseConsumeItem reports true.
            if (m_MainMenuGUI.IsSelectRecharge() == true)
            {
                return;
            }

            if (m_MainMenuGUI.IsRecharge() == true)
            {
                return;
            }

            if (m_MainMenuGUI.IsCommunicationWaitUseConsumeItem() == false)
            {
                return;
            }

            // メインメニューの状態を受け取る.
            MainMenuInterface.eAction action = m_MainMenuGUI.GetAction();
            // Every branch returns to MAIN except PURCHASE, which leaves the scene.
            ePhase phase = ePhase.MAIN;

            // 回復に遷移した.
            if (action == MainMenuInterface.eAction.NJG_RECHARGE)
            {
                // Back to the default display, then MAIN; when the earlier failure was massage or
                // rehabilitation, SetCommunicationRehabilitation is called for both.
                m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
                ChangePhase(phase);
                //!「次へ」を押して戻ってきた場合.
                if (m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE
                    || m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION)
                {
                    m_MainMenuGUI.SetCommunicationRehabilitation();
                }
            }
            // 行動力回復ドリンクを使用した.
            else if (action == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK)
            {
                // Same as the recharge case, plus clearing the continue flag before returning to
                // MAIN.
                m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
                //! 演出のために通信を入れておく.
                MenuServerDataMan.GetComponent().ClearContinueFlag();
                ChangePhase(phase);
                //!「次へ」を押して戻ってきた場合.
                if (m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE
                    || m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION)
                {
                    m_MainMenuGUI.SetCommunicationRehabilitation();
                }
            }
            // パーチェスへの遷移.
            else if (action == MainMenuInterface.eAction.PURCHASE)
            {
                // Goes to the server check and then to the purchase scene.
                TransNextScene(eNextScene.PURCHASE);
            }
            else
            {
                // Any other action clears the continue flag and returns to MAIN.
                MenuServerDataMan.GetComponent().ClearContinueFlag();
                ChangePhase(phase);
            }
        }
    }

    //-----------------------------------------------------------------------------
    // サーバー更新が必要かを確認する.
    //-----------------------------------------------------------------------------
    private void phaseCheckActCommunication()
    {
        // サーバーに状態を確認する.
        if (m_InitPhase == false)
        {
            // 通信中かを取る
            if (MenuServerDataMan.GetComponent().IsContinueFlag() == true)
            {
                //! サーバーの更新が終わるのを待つ.
                return;
            }

            // 要求を受け付けない項目かを判定する.
            if (MenuServerDataMan.GetComponent().IsEnableRequest(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA) == false)
            {
                // Waits while the continue flag is set or while TRANSMIT_UPDATE_USER_DATA is not
                // accepted; both are checked each frame.
                return;
            }

            // 共通インターフェースの通信中モードを開始.
            m_MainMenuGUI.SetEnableCommunicationMainMenu(false, false);
            // Starts the interface's communication mode with both flags false; the next frame goes
            // on without polling that mode.
            m_InitPhase = true;
        }
        else
        {
            // Fade out, then phaseNextLevel loads the scene in m_NextScene.
            ChangePhase(ePhase.FADE_OUT, ePhase.NEXT_LEVEL);
        }
    }


    //-----------------------------------------------------------------------------
    // フェードイン.
    //-----------------------------------------------------------------------------
    private void phaseFadeIn()
    {
        FadeScreen fadeScreen = MonoSingleton<FadeScreen>.instance;
        // FadeIn is called every frame and returns true once the fade is done; then the stored
        // next phase starts.
        if (fadeScreen.FadeIn() == true)
        {
            ChangePhase(m_NextPhase);
        }
    }

    //-----------------------------------------------------------------------------
    // フェードアウト.
    //-----------------------------------------------------------------------------
    private void phaseFadeOut()
    {
        FadeScreen fadeScreen = MonoSingleton<FadeScreen>.instance;
        // Same as phaseFadeIn, with FadeOut.
        if (fadeScreen.FadeOut() == true)
        {
            ChangePhase(m_NextPhase);
        }
    }

    //-----------------------------------------------------------------------------
    // 待機状態.
    //-----------------------------------------------------------------------------
    private void phaseWait()
    {
        // Counts down by frame time; at or below zero the stored next phase starts.
        m_WaitTimer -= Time.deltaTime;
        if (m_WaitTimer <= 0.0f)
        {
            ChangePhase(m_NextPhase);
        }
    }

    //-----------------------------------------------------------------------------
    // 次のレベルを読み込む.
    //-----------------------------------------------------------------------------
    private void phaseNextLevel()
    {
        // シーン終了.
        MenuCommon.FinalizeScene();

        // ダウンロードデータ・クリア.
        GameDataMan dataMan = MonoSingleton<GameDataMan>.instance;
        // Cache is cleared after FinalizeScene and before the next scene loads.
        dataMan.CacheClear();

        // Only MAIN_MENU and PURCHASE are handled; any other value loads nothing and the phase
        // stays NEXT_LEVEL.
        if (m_NextScene == eNextScene.MAIN_MENU)
        {
            // MAIN_MENU means return to the scene that opened this one, as recorded in
            // s_SourceScene.
            if (s_SourceScene == eNextScene.MAIN_MENU)
            {
                Application.LoadLevel("MainMenu");
            }
            else if (s_SourceScene == eNextScene.MAP)
            {
                Application.LoadLevel("MapMenu");
            }
            else if (s_SourceScene == eNextScene.ONLINE)
            {
                Application.LoadLevel("MapOnline");
            }
            else if (s_SourceScene == eNextScene.REGULATION)
            {
                // Regulation, raid, G1 and star sources return to their map only when
                // RegulationBattleInfo has data; with 0 entries both statics are reset to
                // MAIN_MENU and the main menu loads. Otherwise the target scene is told it came
                // from RANKING.
                if (MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
                {
                    s_SourceScene = eNextScene.MAIN_MENU;
                    MapRegulation.s_SourceScene = MapRegulation.eNextScene.MAIN_MENU;
                    Application.LoadLevel("MainMenu");
                }
                else
                {
                    MapRegulation.s_SourceScene = MapRegulation.eNextScene.RANKING;
                    Application.LoadLevel("MapRegulation");
                }
            }
            else if (s_SourceScene == eNextScene.RAID)
            {
                if (MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
                {
                    s_SourceScene = eNextScene.MAIN_MENU;
                    MapRaid.s_SourceScene = MapRaid.eNextScene.MAIN_MENU;
                    Application.LoadLevel("MainMenu");
                }
                else
                {
                    MapRaid.s_SourceScene = MapRaid.eNextScene.RANKING;
                    Application.LoadLevel("MapRaid");
                }
            }
            else if (s_SourceScene == eNextScene.G1)
            {
                if (MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
                {
                    s_SourceScene = eNextScene.MAIN_MENU;
                    MapG1.s_SourceScene = MapG1.eNextScene.MAIN_MENU;
                    Application.LoadLevel("MainMenu");
                }
                else
                {
                    MapG1.s_SourceScene = MapG1.eNextScene.RANKING;
                    Application.LoadLevel("MapG1");
                }
            }
            else if (s_SourceScene == eNextScene.STAR)
            {
                if (MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
                {
                    s_SourceScene = eNextScene.MAIN_MENU;
                    MapStar.s_SourceScene = MapStar.eNextScene.MAIN_MENU;
                    Application.LoadLevel("MainMenu");
                }
                else
                {
                    MapStar.s_SourceScene = MapStar.eNextScene.RANKING;
                    Application.LoadLevel("MapStar");
                }
            }
            else if (s_SourceScene == eNextScene.MAIN_MENU_TAG)
            {
                Application.LoadLevel("MainMenuTag");
            }
            else if (s_SourceScene == eNextScene.MAP_TAG)
            {
                Application.LoadLevel("MapMenuTag");
            }
            else if (s_SourceScene == eNextScene.ONLINE_TAG)
            {
                Application.LoadLevel("MapOnlineTag");
            }
            else if (s_SourceScene == eNextScene.REGULATION_TAG)
            {
                // Tag sources fall back to MainMenuTag when there is no regulation data and do not
                // set the target scene's static.
                if (MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
                {
                    s_SourceScene = eNextScene.MAIN_MENU_TAG;
                    Application.LoadLevel("MainMenuTag");
                }
                else
                {
                    Application.LoadLevel("MapRegulationTag");
                }
            }
            else if (s_SourceScene == eNextScene.RAID_TAG)
            {
                if (MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
                {
                    s_SourceScene = eNextScene.MAIN_MENU_TAG;
                    Application.LoadLevel("MainMenuTag");
                }
                else
                {
                    Application.LoadLevel("MapRaidTag");
                }
            }
            else if (s_SourceScene == eNextScene.STAR_TAG)
            {
                if (MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0)
                {
                    s_SourceScene = eNextScene.MAIN_MENU_TAG;
                    Application.LoadLevel("MainMenuTag");
                }
                else
                {
                    Application.LoadLevel("MapStarTag");
                }
            }
            else
            {
                // Any other source loads MainMenu.
                Application.LoadLevel("MainMenu");
            }
        }
        else if (m_NextScene == eNextScene.PURCHASE)
        {
            // Tells the purchase scene to return to this one.
            Purchase.s_SourceScene = Purchase.eNextScene.RANKING;
            Application.LoadLevel("Purchase");
        }
    }

    //---------------------------------------------------------
    // フェーズ変更.
    //---------------------------------------------------------
    private void ChangePhase(ePhase phase, ePhase next = ePhase.NULL)
    {
        // Every phase change goes through here, so the next phase and the first-frame flag are
        // always reset together.
        m_Phase = phase;
        m_NextPhase = next;
        // Makes the new phase run its first-frame branch on the next Update.
        m_InitPhase = false;
    }

    //---------------------------------------------------------
    // シーン変更.
    //---------------------------------------------------------
    private void TransNextScene(eNextScene scene)
    {
        // チェック処理に飛ぶ.
        ChangePhase(ePhase.CHECK_ACT_COMMUNICATION);

        // Read only by phaseNextLevel, after the check and the fade out.
        m_NextScene = scene;
    }

    //-----------------------------------------------------------------------------
    // ボタンのトグルを設定.
    //-----------------------------------------------------------------------------
    private void SetToggleButtonRankingA()
    {
        //----------------------------------------------------------------------
        // トグル処理.
        //----------------------------------------------------------------------
        for (int j = (int)eButton.SELECT_RANKING_01; j <= (int)eButton.SELECT_RANKING_05; ++j)
        {
            // Exactly one of tabs 1 to 5 is on when m_SelectRankingA is in 0..4; any other value
            // turns all five off.
            if (m_SelectRankingA != j)
            {
                m_Button[j].SetToggleOff();
            }
            else
            {
                m_Button[j].SetToggleOn();
            }
        }
    }
    //-----------------------------------------------------------------------------
    // ボタンのトグルを設定.
    //-----------------------------------------------------------------------------
    private void SetToggleButtonRankingB()
    {
        //----------------------------------------------------------------------
        // トグル処理.
        //----------------------------------------------------------------------
        for (int j = (int)eButton.SELECT_RANKING_06; j <= (int)eButton.SELECT_RANKING_10; ++j)
        {
            // Same for tabs 6 to 10, against m_SelectRankingB.
            if (m_SelectRankingB != j)
            {
                m_Button[j].SetToggleOff();
            }
            else
            {
                m_Button[j].SetToggleOn();
            }
        }
    }

    //-----------------------------------------------------------------------------
    // 表示を変更するためのデータを更新する.
    //-----------------------------------------------------------------------------
    private void SetDispRankingA()
    {
        // Rebuilds window A's list from the server data for the selected kind and group, in index
        // order.
        int WindowIdx = (int)eWindow.RANKING_A;

        MenuServerDataMan.eRanking eGetRanking = m_ButtonToKindArray[m_SelectRankingA];
        int EnableRankingGroup = m_ButtonToKindGroupArray[m_SelectRankingA];
        // Updates m_RankingMaxA to the count for the new selection; 0 gives an empty list.
        m_RankingMaxA = MenuServerDataMan.GetComponent().GetRankingNum(eGetRanking, EnableRankingGroup);
        int[] elementArray = new int[m_RankingMaxA];
        for (int i = 0; i < m_RankingMaxA; ++i)
        {
            MenuServerDataMan.RankingParam getParam = MenuServerDataMan.GetComponent().GetRankingDataForIndex(eGetRanking, i, EnableRankingGroup);
            elementArray[i] = getParam.m_ID;
        }

        // Swaps the contents of the existing window instead of creating a new one.
        m_ItemWindow[WindowIdx].Change(null, elementArray, elementArray.Length);
    }
    //-----------------------------------------------------------------------------
    // 表示を変更するためのデータを更新する.
    //-----------------------------------------------------------------------------
    private void SetDispRankingB()
    {
        int WindowIdx = (int)eWindow.RANKING_B;

        MenuServerDataMan.eRanking eGetRanking = m_ButtonToKindArray[m_SelectRankingB];
        int EnableRankingGroup = m_ButtonToKindGroupArray[m_SelectRankingB];
        // Same fallback to group 0 as in phaseLoadData when there is at most one event group.
        if (m_EventRankingGroupNum <= 1)
        {
            EnableRankingGroup = 0;
        }
        m_RankingMaxB = MenuServerDataMan.GetComponent().GetRankingNum(eGetRanking, EnableRankingGroup);
        int[] elementArray = new int[m_RankingMaxB];
        for (int i = 0; i < m_RankingMaxB; ++i)
        {
            MenuServerDataMan.RankingParam getParam = MenuServerDataMan.GetComponent().GetRankingDataForIndex(eGetRanking, i, EnableRankingGroup);
            elementArray[i] = getParam.m_ID;
        }

        // Swaps the contents of window B.
        m_ItemWindow[WindowIdx].Change(null, elementArray, elementArray.Length);
    }

    //-----------------------------------------------------------------------------
    // ランキング画面の表示切り替え
    //-----------------------------------------------------------------------------
    private void SetVisibleRankingA()
    {
        // Hides window A and shows the ComingSoon sprite when the selected kind is not enabled in
        // the game settings or is being aggregated.
        int WindowIdx = (int)eWindow.RANKING_A;
        bool isVisibleSpriteLion = false;

        //---------------------------------------------------------
        // 配信チェック.
        //---------------------------------------------------------
        MenuServerDataMan.GameSettingParam gameSettingParam = MenuServerDataMan.GetComponent().GetGameSettingData();
        // The enum value is used directly as an index into m_EnableRanking, so that array is
        // indexed by eRanking value.
        int rankingIndex = (int)m_ButtonToKindArray[m_SelectRankingA];
        bool isEnableClip = MenuServerDataMan.GetComponent().IsRankingAggregate((MenuServerDataMan.eRanking)rankingIndex);
        if (gameSettingParam.m_EnableRanking[rankingIndex] == false || isEnableClip == true)
        {
            //! 配信していないランキングなら表示を切る.
            isVisibleSpriteLion = true;
        }

        // 準備中画像の変更
        m_Sprite[(int)eSprite.ComingSoonA].SetVisible(isVisibleSpriteLion);
        // Aggregating shows the aggregate image; otherwise the coming-soon image is used, even
        // while the sprite is hidden.
        if (isEnableClip == true)
        {
            // 集計していたら集計中表示.
            m_Sprite[(int)eSprite.ComingSoonA].ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LayoutAggregate]);
        }
        else
        {
            // それ以外は準備中表示.
            m_Sprite[(int)eSprite.ComingSoonA].ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LayoutCommingSoon]);
        }

        // The window is shown exactly when the ComingSoon sprite is hidden.
        bool isVisibleRankingA = isVisibleSpriteLion == true ? false : true;
        m_ItemWindow[WindowIdx].SetVisible(isVisibleRankingA);
    }

    //-----------------------------------------------------------------------------
    // ランキング画面の表示切り替え
    //-----------------------------------------------------------------------------
    private void SetVisibleRankingB()
    {
        int WindowIdx = (int)eWindow.RANKING_B;
        bool isVisibleSpriteLion = false;

        //---------------------------------------------------------
        // 配信チェック.
        //---------------------------------------------------------
        MenuServerDataMan.GameSettingParam gameSettingParam = MenuServerDataMan.GetComponent().GetGameSettingData();
        // Same enable and aggregate check as SetVisibleRankingA, for window B.
        int rankingIndex = (int)m_ButtonToKindArray[m_SelectRankingB];
        bool isEnableClip = MenuServerDataMan.GetComponent().IsRankingAggregate((MenuServerDataMan.eRanking)rankingIndex);
        if (gameSettingParam.m_EnableRanking[rankingIndex] == false || isEnableClip == true)
        {
            //! 配信していないランキングなら表示を切る.
            isVisibleSpriteLion = true;
        }

        // 準備中画像の変更
        m_Sprite[(int)eSprite.ComingSoonB].SetVisible(isVisibleSpriteLion);
        // The texture is chosen even when the sprite is hidden, so it is correct once it is shown.
        if (isEnableClip == true)
        {
            // 集計していたら集計中表示.
            m_Sprite[(int)eSprite.ComingSoonB].ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LayoutAggregate]);
        }
        else
        {
            // それ以外は準備中表示.
            m_Sprite[(int)eSprite.ComingSoonB].ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LayoutCommingSoon]);
        }

        // The window is shown exactly when the ComingSoon sprite is hidden.
        bool isVisibleRankingB = isVisibleSpriteLion == true ? false : true;
        m_ItemWindow[WindowIdx].SetVisible(isVisibleRankingB);

        // The kind also picks the update-date source, the title texture and the text offset below.
        MenuServerDataMan.eRanking eRanking = m_ButtonToKindArray[m_SelectRankingB];
        // 更新文字の変更処理
        string RankingUpdateDateText = "RankingTable_01.png";
        // EVENT reads the date from the event table; other kinds ask for their own update date.
        string updateDate = string.Empty;
        if (eRanking == MenuServerDataMan.eRanking.EVENT)
        {
            // イベント系はイベント専用テーブルから情報を取得する.
            string getText = MenuServerDataMan.GetComponent().GetEventRankingUpdateDate();
            updateDate = getText;

            int seriesEventCategory = m_MainMenuGUI.GetSeriesEventCategory();
            // With series event category 4, the title uses a different texture file; every other
            // case uses the default file.
            if (seriesEventCategory == 4)
            {
                RankingUpdateDateText = "RankingTable_05.png";
            }
        }
        else
        {
            // Non-event kinds ask the server data manager for the date of that kind.
            string getText = MenuServerDataMan.GetComponent().GetRankingUpdateDate(eRanking);
            updateDate = getText;
        }

        // 更新時間の表示を変更する。
        m_RankingBTextOffsetY = 0;
        // EVENT and DAILY_YESTERDAY move the date text 30 units lower; phaseMain applies the same
        // offset on every scroll.
        if(eRanking == MenuServerDataMan.eRanking.EVENT || eRanking == MenuServerDataMan.eRanking.DAILY_YESTERDAY)
        {
            m_RankingBTextOffsetY = -30;
        }
        // m_Text[1] is the group-B date; its position is set again with the current scroll so the
        // new offset shows at once.
        m_Text[1].SetText( updateDate );
        m_Text[1].SetPosOffset( 0, m_Scroll[0] + m_RankingBTextOffsetY );

        int DateAtlas = (int)eSprite.RankingTitleB;
        string LayoutRankingTableA = "Ui/Textures/Ranking/ranking";
        // The title texture is set on every call, so leaving an event tab puts the default title
        // back.
        m_Sprite[DateAtlas].ChangeSpriteTexture(LayoutRankingTableA, RankingUpdateDateText);
    }


    //-----------------------------------------------------------------------------
    // 選択していないランキング情報を表示しない
    //-----------------------------------------------------------------------------
    private void SetNotVisibleRankingA()
    {
        // Hides window A and turns off tabs 1 to 5, tab 9, title A, ComingSoonA, the scroll bar
        // base sprite and the scroll bar itself.
        m_ItemWindow[0].SetVisible(false);
        for (int i = (int)eButton.SELECT_RANKING_01; i <= (int)eButton.SELECT_RANKING_05; ++i)
        {
            m_Button[i].SetDisable();
            m_Button[i].SetVisible(false);
        }
        // Tab 9 is the first group-B event tab (SELECT_RANKING_EVENT); it is disabled and hidden
        // here together with the group-A tabs.
        m_Button[(int)eButton.SELECT_RANKING_09].SetDisable();
        m_Button[(int)eButton.SELECT_RANKING_09].SetVisible(false);
        m_Sprite[(int)eSprite.RankingTitleA].SetVisible(false);
        m_Sprite[(int)eSprite.ComingSoonA].SetVisible(false);
        m_Sprite[(int)eSprite.ScrollButton_Base].SetVisible(false);
        int idx = (int)eScrollButton.RANKING_SCROLL;
        // Deactivates the scroll bar whose input phaseMain reads.
        m_ScrollButton[idx].SetActive(false);
    }
}
