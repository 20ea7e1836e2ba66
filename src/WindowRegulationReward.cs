/*
 * Drives a reward-list popup with a small state machine: Init builds the sprites, close button,
 * scrolling item list, scroll bar, point text and a child camera, then leaves the window in WAIT
 * or INIT. Open and Close start animated transitions, and Update advances through OPEN,
 * WAIT_EFFECT, SELECT_LIST and CLOSE frame by frame. Input is handled separately by UpdateInput,
 * which only works in WAIT_EFFECT and SELECT_LIST and records the outcome in a ConnectData that
 * the owner reads through GetConnectData. Init must run before any other public method, because
 * every array and the camera are created there.
 */
using UnityEngine;

public class WindowRegulationReward : MonoBehaviour
{
    /// <summary>
    /// Used both as the item window's visible size and as the size of the camera viewport and swipe
    /// area computed in Init.
    /// </summary>
    private const float REWARD_LIST_WIDTH  = 584f;    // 報酬リスト横のサイズ
    private const float REWARD_LIST_HEIGHT = 428f;    // 報酬リスト縦のサイズ

    /// <summary>
    /// Result record the owner reads after UpdateInput; it is cleared at the start of every
    /// UpdateInput call, so it only reflects the most recent call.
    /// </summary>
    public class ConnectData
    {
        /// <summary>
        /// Copy of the window's input flag after UpdateInput; false means this window consumed or
        /// blocked the input.
        /// </summary>
        public bool m_InputEnable;                // インプットフラグ
        public eProcess m_Process;                // 終了か次のプロセスか
        public eCondition m_Condition;            // 条件
        /// <summary>
        /// Set true in every state where this window wants the parent screen to ignore input
        /// (WAIT_EFFECT, SELECT_LIST, OPEN, CLOSE).
        /// </summary>
        public bool m_DisableParentInput;         // 親のインプット無効になったか

        // コンストラクタ
        public ConnectData()
        {
            // クリア
            Clear();
        }

        // クリア
        public void Clear()
        {
            m_InputEnable = false;
            m_Process = eProcess.NULL;
            m_Condition = eCondition.NULL;
            m_DisableParentInput = false;
        }

        // セット
        public void Set(bool input, eProcess proc)
        {
            // Only overwrites the input flag and process; m_Condition and m_DisableParentInput
            // keep whatever the same UpdateInput call set before this.
            m_InputEnable = input;
            m_Process = proc;
        }
    }

    // 終了条件
    public enum eCondition
    {
        /// <summary>
        /// BACK_SCENE is set when the close button is released in the list; CHANGE_PROCESS is set
        /// when UpdateWaitEffect finishes a transition.
        /// </summary>
        BACK_SCENE,         // シーンへ戻る
        CHANGE_PROCESS,     // プロセスチェンジ

        MAX,
        NULL = -1
    }

    // タイプ
    public enum eType
    {
        REGULATION, // ノーマルレギュレーション
        RAID,       // レイド
        G1,         // G1予選

        MAX,
        NULL = -1
    }

    /// <summary>
    /// The first five entries share their indices with eSprite, so the sprite loop in Init reads
    /// layout entries 0 to 4 directly; the last two are only templates for the item window and
    /// scroll bar, and the order must stay matched to the layout asset.
    /// </summary>
    private enum eLayout
    {
        START = 0,
        WINDOW_REWARD_LIST_01 = START, // 報酬リストのウィンドウ１
        WINDOW_REWARD_LIST_02,         // 報酬リストのウィンドウ２
        WINDOW_REWARD_LIST_03,         // 報酬リストのウィンドウ３
        REWARD_LIST_GAUGE_FRAME,       // 報酬リストの進捗ゲージのフレーム
        TEXT_REWARD_LIST_EXPLAIN,      // 報酬リストの説明
        ITEM_WINDOW_REWARD_LIST,       // 報酬リストのアイテムウィンドウ
        SCROLL_BUTTON_REWARD_LIST,     // 報酬リストのスクロールバー

        MAX,
        NULL = -1
    }

    // UIの名前一覧
    private enum eSprite
    {
        /// <summary>
        /// Each value is both an index into m_Sprite and, through Init, the layout entry the sprite
        /// was built from.
        /// </summary>
        WINDOW_REWARD_LIST_01 = 0, // 報酬リストのウィンドウ１
        WINDOW_REWARD_LIST_02,     // 報酬リストのウィンドウ２
        WINDOW_REWARD_LIST_03,     // 報酬リストのウィンドウ３
        REWARD_LIST_GAUGE_FRAME,   // 報酬リストの進捗ゲージのフレーム
        TEXT_REWARD_LIST_EXPLAIN,  // 報酬リストの説明

        MAX,
        NULL = -1
    }

    private enum eButton
    {
        CLOSE = 0, // 閉じる

        MAX,
        NULL = -1,
    }

    private enum eText
    {
        USER_POINT = 0, // ユーザポイント

        MAX,
        NULL = -1,
    }

    private enum eWindow
    {
        SELECT_LIST = 0,// 報酬リスト

        MAX,
        NULL = -1
    }

    private enum eSwipe
    {
        SCROLL_ITEM_WINDOW = 0,

        MAX,
        NULL = -1
    }

    private enum eScrollButton
    {
        SELECT_LIST_SCROLL = 0,

        MAX,
        NULL = -1
    }

    // プロセス
    public enum eProcess
    {
        /// <summary>
        /// Numeric order matters: Close and IsOpen test the range WAIT_EFFECT..SELECT_LIST, so
        /// those two must stay adjacent, and MAX sizes m_CancelProcessFlag.
        /// </summary>
        INIT = 0,             // 初期化中
        WAIT,                 // 待機中
        OPEN,                 // 開く中
        WAIT_EFFECT,          // プロセス遷移演出待ち
        SELECT_LIST,          // リスト選択中

        CLOSE,                // 閉じる中

        MAX,
        NULL = -1
    }

    [SerializeField]
    private TextAsset m_SpriteLayout = null;
    [SerializeField]
    private TextAsset m_BtnSpriteLayout = null;
    [SerializeField]
    private TextAsset m_ItemWindowListLayout = null;
    [SerializeField]
    private TextAsset m_ScrollButtonListLayout = null;
    [SerializeField]
    private GameObject m_WindowCamera3Prefab = null;              // 右寄せウィンドウ用の子カメラ

    // ルート
    private GameObject m_Gui;         // GUI用
    private GameObject m_Btn;         // ボタン用
    private GameSpriteMan.SpriteInit[] m_SpriteInit;            // スプライト
    private GameSprite2D[] m_Sprite;                            // スプライト
    private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;         // スプライト
    private GameButton[] m_Button;

    private ItemWindowBase[] m_ItemWindow;
    private ScrollButtonBase[] m_ScrollButton;

    private GameFont[] m_Text;
    private Camera m_WindowCamera3 = null;                        // 右寄せ用の子カメラ

    private bool m_InputEnable;
    private int m_RewardMax;
    private int m_UserPoint;
    private eType m_Type;

    // プロセス関連.
    private eProcess m_Process;           // プロセス.
    private eProcess m_NextProcess;       // 次のプロセス.
    /// <summary>
    /// Indexed by eProcess; marks the process being left so UpdateWaitEffect knows which screen's
    /// drawing to clear when the transition ends.
    /// </summary>
    private bool[] m_CancelProcessFlag;   // プロセスキャンセルフラグ.
    private bool m_InitProcess;           // プロセスの初期処理フラグ.
    private float m_ProcessTimer;         // プロセス用のタイマー.
    private bool m_ProcessPlayAnimeStart; // プロセス開始時のアニメーション再生フラグ.
    private bool m_ProcessPlayAnimeEnd;   // プロセス終了時のアニメーション再生フラグ.
    private bool m_ProcessClearDraw;      // プロセス終了時の描画クリアフラグ.

    private InputSwipe[] m_InputSwipe;
    private float[] m_Scroll;

    /// <summary>
    /// Recreated on every Init, so a reference taken from GetConnectData before a re-Init no longer
    /// updates.
    /// </summary>
    private ConnectData m_Connect;

    //! 初期化.
    private void Awake()
    {
        // Keeps Update and UpdateInput inert until Init has built the arrays they index.
        m_Process = eProcess.NULL;
    }

    private void Update()
    {
        // Only the transitional states are driven here; list interaction happens in UpdateInput,
        // and NULL does nothing.
        switch (m_Process)
        {
        case eProcess.INIT: UpdateInit(); break;
        case eProcess.WAIT: UpdateWait(); break;
        case eProcess.OPEN: UpdateOpen(); break;
        case eProcess.WAIT_EFFECT: UpdateWaitEffect(); break;
        // Intentionally idle: SELECT_LIST work is done through UpdateInput, not per frame.
        case eProcess.SELECT_LIST: break;
        case eProcess.CLOSE: UpdateClose(); break;
        }
    }

    //! 初期化
    public void Init(eType type, bool open = true)
    {
        // type must be REGULATION, RAID or G1: it indexes the first dimension of spriteNames, so
        // MAX or NULL throws IndexOutOfRangeException.
        m_InputEnable = false;
        m_RewardMax = 0;
        m_UserPoint = 0;
        m_Type = type;

        // プロセス初期化.
        m_Process = eProcess.NULL;
        m_NextProcess = eProcess.NULL;
        // One flag per process state, all false, so no screen is marked as being left yet.
        m_CancelProcessFlag = new bool[(int)eProcess.MAX];
        for (int i = 0; i < (int)eProcess.MAX; i++)
        {
            m_CancelProcessFlag[i] = false;
        }
        m_InitProcess = false;
        m_ProcessTimer = 0.0f;
        m_ProcessPlayAnimeStart = true;
        m_ProcessPlayAnimeEnd = true;
        m_ProcessClearDraw = true;

        m_Scroll = new float[(int)eSwipe.MAX];
        for (int i = 0; i < (int)eSwipe.MAX; i++)
        {
            m_Scroll[i] = 0f;
        }

        m_Connect = new ConnectData();

        // Two child roots are created under this object; sprites and text go under GUI, buttons
        // under BTN, before most are reparented to the main window sprite further down.
        m_Gui = new GameObject("GUI");
        m_Gui.transform.parent = this.transform;
        m_Btn = new GameObject("BTN");
        m_Btn.transform.parent = this.transform;

        // スプライト作成
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);

        string createTextureName = "Ui/Textures/MapOnline/map_online_3";
        // One row per eType, in enum order: window frame, explanation text and list-item banner
        // for that event type.
        string[,] spriteNames = new string[(int)eType.MAX, 3]
        {
            {
                "housyu_window01.png",// レギュレーションの文字
                "housyu_moji.png",
                "housyu_banner.png"
            },
            {
                "housyu_window01_2.png",// レギュレーションの文字
                "housyu_moji2.png",
                "housyu_banner2.png"
            },
            {
                "housyu_window01_3.png",// レギュレーションの文字
                "housyu_moji3.png",
                "housyu_banner3.png"
            }
        };
        MonoSingleton<GameSpriteAtlas>.instance.SetAtlasFile(createTextureName + "_atlas");
        // The atlas must be set before these lookups, because GetDrawInfo and GetRotated resolve
        // names against the current atlas file.
        m_SpriteInit[(int)eLayout.WINDOW_REWARD_LIST_01].m_TexUv      = MonoSingleton<GameSpriteAtlas>.instance.GetDrawInfo(spriteNames[(int)m_Type, 0]);
        m_SpriteInit[(int)eLayout.TEXT_REWARD_LIST_EXPLAIN].m_TexUv   = MonoSingleton<GameSpriteAtlas>.instance.GetDrawInfo(spriteNames[(int)m_Type, 1]);
        m_SpriteInit[(int)eLayout.ITEM_WINDOW_REWARD_LIST].m_TexUv    = MonoSingleton<GameSpriteAtlas>.instance.GetDrawInfo(spriteNames[(int)m_Type, 2]);

        m_SpriteInit[(int)eLayout.WINDOW_REWARD_LIST_01].m_Rot      = MonoSingleton<GameSpriteAtlas>.instance.GetRotated(spriteNames[(int)m_Type, 0]);
        m_SpriteInit[(int)eLayout.TEXT_REWARD_LIST_EXPLAIN].m_Rot   = MonoSingleton<GameSpriteAtlas>.instance.GetRotated(spriteNames[(int)m_Type, 1]);
        m_SpriteInit[(int)eLayout.ITEM_WINDOW_REWARD_LIST].m_Rot    = MonoSingleton<GameSpriteAtlas>.instance.GetRotated(spriteNames[(int)m_Type, 2]);

        // Creates eSprite.MAX sprites (five) from layout entries 0 to 4; the item-window and
        // scroll-bar layout entries are not turned into sprites here.
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            int j = i;
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(
                m_SpriteInit[j],
                GameSpriteMan.eOriginMode.CENTER,
                m_Gui.transform);
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_1);
        }

        //ボタン作成
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
        // Each button uses texNum + 1 sprite init entries, so the single close button takes
        // entries 0 and 1, and index advances by 2 per button.
        int[] texNum = new int[(int)eButton.MAX] { 1 };
        int index = 0;
        m_Button = new GameButton[(int)eButton.MAX];
        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, texNum[i] + 1, index, m_Btn.transform);
            m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_1);
            index += (texNum[i] + 1);
        }

        // ビューポートの矩形を算出
        Rect viewPort = new Rect(0, 0, Screen.width, Screen.height);

        // ウィンドウのレイアウトサイズとウィンドウサイズは絶対一致しないので,ここでウィンドウの中心座標とサイズを算出.
        Vector2 windowSize = new Vector2(REWARD_LIST_WIDTH, REWARD_LIST_HEIGHT);
        // Builds the one reward list window; it is sized to REWARD_LIST_WIDTH x REWARD_LIST_HEIGHT
        // and lists items vertically, one per row.
        m_ItemWindow = new ItemWindowBase[(int)eWindow.MAX];
        {
            GameSpriteMan.SpriteInit[] itemWindowListSprite = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ItemWindowListLayout, -1);

            // アイテムウィンドウの作成
            int selectListTemp = (int)eLayout.ITEM_WINDOW_REWARD_LIST;
            int selectWindow = (int)eWindow.SELECT_LIST;
            // Row height is the banner layout height plus 10 units of spacing; for example a
            // 90-high banner gives 100-high rows.
            Vector2 itemSize = new Vector2(m_SpriteInit[selectListTemp].m_Rect.width, m_SpriteInit[selectListTemp].m_Rect.height + 10f);
            ItemWindowBase.InitParam selectListParam = new ItemWindowBase.InitParam(false, ItemWindowBase.eScroll.VERTICAL,
                windowSize.x, windowSize.y, itemSize.x, itemSize.y, 1, GameSpriteMan.eLayer.WINDOW_3);
            // The reward count and each reward ID come from server data; with a count of 0 the
            // list is created with an empty ID array.
            m_RewardMax = MenuServerDataMan.GetComponent().GetSeriesEventPointDataMax();
            int[] idList = new int[m_RewardMax];
            for (int i = 0; i < m_RewardMax; i++)
            {
                idList[i] = MenuServerDataMan.GetComponent().GetSeriesEventPointDataForIndex(i).m_ID;
            }
            ItemWindowRegulationReward.CreateParam selectListCreateParam = new ItemWindowRegulationReward.CreateParam
                (m_SpriteInit[selectListTemp], itemWindowListSprite, m_Gui.transform, null, selectListParam, idList, idList.Length);
            m_ItemWindow[selectWindow] = ItemWindowRegulationReward.Initialize(selectListCreateParam);
        }

        m_ScrollButton = new ScrollButtonBase[(int)eScrollButton.MAX];
        {
            GameSpriteMan.SpriteInit[] editBottomListSprite = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonListLayout, 6);

            // 報酬リストのスクロールバーを作成
            int itemWindowIndex = (int)eWindow.SELECT_LIST;
            int selectListScrollIndex = (int)eScrollButton.SELECT_LIST_SCROLL;
            // The scroll bar is sized from the item window, so it must be created after the window
            // exists.
            float bgSizeY = m_ItemWindow[itemWindowIndex].GetWindowHeight();
            float viewPortSizeY = m_ItemWindow[itemWindowIndex].GetMaxSizeY();
            ScrollButtonBase.InitParam selectListScrollParam = new ScrollButtonBase.InitParam(ScrollButtonBase.eDir.VERTICAL, viewPortSizeY, bgSizeY, 0, true);
            int val = (int)eLayout.SCROLL_BUTTON_REWARD_LIST;

            m_ScrollButton[selectListScrollIndex] = ScrollButtonBase.Initialize(
                m_SpriteInit[val],
                m_Gui.transform,
                editBottomListSprite,
                selectListScrollParam);

            m_ScrollButton[selectListScrollIndex].SetLayer(25);
        }

        // ユーザポイントを取得
        m_UserPoint = MenuServerDataMan.GetComponent().GetSeriesEventUserPoint();

        // テキストを作成
        m_Text = new GameFont[(int)eText.MAX];

        // ユーザポイントの数値を出力
        Vector3[] textPos = new Vector3[(int)eText.MAX]{
            new Vector3(780.0f, 40.0f, 0.0f)
        };
        // The point text is read once here and is not refreshed later; a new value needs another
        // Init.
        string[] textList = new string[(int)eText.MAX]{
            m_UserPoint.ToString()
        };

        for (int i = 0; i < (int)eText.MAX; i++)
        {
            m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, textPos[i].x, textPos[i].y, textList[i]);
            m_Text[i].SetSize(0.7f);
            m_Text[i].SetLineSpacing(0.6f);
            m_Text[i].SetVisible(true);
            m_Text[i].SetAnchor(TextAnchor.UpperRight);
            m_Text[i].gameObject.layer = 25;
            // Parenting to the WINDOW_REWARD_LIST_02 sprite makes the text follow that sprite;
            // scale and depth are reset after parenting so the text sits just in front of it.
            m_Text[i].transform.parent =
                m_Sprite[(int)eSprite.WINDOW_REWARD_LIST_02].transform;
            m_Text[i].transform.localScale = Vector3.one;
            Vector3 pos = m_Text[i].transform.localPosition;
            pos.z = -0.5f;
            m_Text[i].transform.localPosition = pos;
        }

        // WINDOW_REWARD_LIST_02 is the root of the window: Open and Close animate only this
        // sprite, and the other sprites, the button, list and scroll bar are hung under it.
        Transform root = m_Sprite[(int)eSprite.WINDOW_REWARD_LIST_02].transform;

        // スプライトを親子付け
        m_Sprite[(int)eSprite.WINDOW_REWARD_LIST_01].transform.parent = root;
        m_Sprite[(int)eSprite.WINDOW_REWARD_LIST_03].transform.parent = root;
        m_Sprite[(int)eSprite.TEXT_REWARD_LIST_EXPLAIN].transform.parent = root;
        m_Sprite[(int)eSprite.REWARD_LIST_GAUGE_FRAME].transform.parent = root;

        // ボタンを親子付け
        m_Button[(int)eButton.CLOSE].transform.parent = root;

        // アイテムウィンドウを親子付け
        m_ItemWindow[(int)eWindow.SELECT_LIST].transform.parent = root;

        // スクロールバーを親子付け
        m_ScrollButton[(int)eScrollButton.SELECT_LIST_SCROLL].transform.parent = root;

        // 右寄せパネルを表示するのに使用するカメラを作成.
        GameObject CameraBattleInfoObj = GameObject.Instantiate(m_WindowCamera3Prefab);
        // The prefab is expected to carry a Camera; it is later turned on in Open and off in
        // ClearDraw.
        m_WindowCamera3 = CameraBattleInfoObj.GetComponent<Camera>();
        CameraBattleInfoObj.transform.parent = this.transform;

        // ビューポートを登録
        Vector2 centerPos = m_ItemWindow[(int)eWindow.SELECT_LIST].GetCenterPos();
        // Turns the list's centre into a bottom-left corner for the rect; for example a centre of
        // (480, 320) gives (480 - 292, 320 - 214) = (188, 106), and a 584 x 428 rect. This
        // replaces the full-screen rect set earlier.
        Vector2 position = new Vector2(centerPos.x - windowSize.x * 0.5f, centerPos.y - windowSize.y * 0.5f);
        viewPort = new Rect(position.x, position.y, windowSize.x, windowSize.y);
        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(viewPort, m_WindowCamera3);

        // スワイプの座標を設定
        m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];
        {
            // スクロール座標を設定
            float maxScrollPos = m_ItemWindow[(int)eWindow.SELECT_LIST].GetMaxScrollY() * -1f;
            // Scroll range runs from the negated maximum list scroll up to 0, and the swipe starts
            // from the stored value in m_Scroll (0 after Init).
            float minScrollPos = 0f;

            // スクロール系を初期化する
            for (int i = (int)eSwipe.SCROLL_ITEM_WINDOW; i <= (int)eSwipe.SCROLL_ITEM_WINDOW; i++)
            {
                // Runs once, for the single swipe entry; swipes are only accepted inside the same
                // viewport the child camera uses.
                m_InputSwipe[i] = new InputSwipe();
                m_InputSwipe[i].SetSwipeParam(10.0f, 0.78f, 0.88f, 0.03f);
                m_InputSwipe[i].SetEnableArea(viewPort);
                m_InputSwipe[i].Initialize(maxScrollPos, minScrollPos, m_Scroll[i]);
            }
        }

        // With open, the window goes WAIT then straight into Open (ending in OPEN); otherwise it
        // starts in INIT and UpdateInit hides everything and settles in WAIT.
        if(open)
        {
            m_Process = eProcess.WAIT;
            Open();
        }
        else
        {
            m_Process = eProcess.INIT;
        }
    }

    //! 開く
    public bool Open()
    {
        // Only a closed window (WAIT) can be opened, so repeated calls while opening or open
        // return false.
        if (m_Process != eProcess.WAIT)
        {
            return false;
        }

        // Marks WAIT as left, shows the list screen and resets its scroll, then leaves m_Process
        // at WAIT_EFFECT with SELECT_LIST as next.
        SetDrawWaitEffect(eProcess.SELECT_LIST, true);
        for (int i = (int)eSprite.WINDOW_REWARD_LIST_02; i <= (int)eSprite.WINDOW_REWARD_LIST_02; i++)
        {
            m_Sprite[i].AnimPlay((int)MenuCommon.eAnimState.OPEN);
            m_Sprite[i].AnimSample();
        }
        m_WindowCamera3.gameObject.SetActive(true);
        // Overrides the WAIT_EFFECT set above, so the next Update runs UpdateOpen, which moves
        // straight to SELECT_LIST; m_NextProcess and the cancel flag for WAIT stay set.
        m_Process = eProcess.OPEN;
        return true;
    }

    //! 閉じる
    public bool Close()
    {
        // Accepts only WAIT_EFFECT or SELECT_LIST; INIT, WAIT, OPEN and CLOSE return false without
        // starting the animation.
        if ((int)m_Process < (int)eProcess.WAIT_EFFECT || (int)eProcess.SELECT_LIST < (int)m_Process)
        {
            return false;
        }

        for (int i = (int)eSprite.WINDOW_REWARD_LIST_02; i <= (int)eSprite.WINDOW_REWARD_LIST_02; i++)
        {
            m_Sprite[i].AnimPlay((int)MenuCommon.eAnimState.CLOSE);
            m_Sprite[i].AnimSample();
        }
        // UpdateClose then waits for the close animation to finish before hiding everything and
        // returning to WAIT.
        m_Process = eProcess.CLOSE;
        return true;
    }

    public bool UpdateInput(bool enable = true)
    {
        // 無効ならインプットしない.
        if (m_Process == eProcess.NULL)
        {
            // Before Init, nothing is read or written and the owner's input is reported as not
            // consumed.
            return false;
        }

        // Discards any condition or parent-input flag set by the Update-driven states since the
        // previous call.
        m_Connect.Clear();
        m_InputEnable = enable;

        switch (m_Process)
        {
        case eProcess.WAIT_EFFECT:
            // During the transition the list takes no input, but the parent is still told to
            // ignore input.
            m_Connect.m_DisableParentInput = true;
            break;
        case eProcess.SELECT_LIST:
            UpdateInputSelectList();
            break;
        }

        // Stores the possibly reduced input flag and the current process for the owner.
        m_Connect.Set(m_InputEnable, m_Process);
        // True when input was offered but this window used it up, e.g. enable true and the close
        // button was pressed, a swipe was active or the scroll bar was dragged.
        return (enable && !m_InputEnable);
    }


    //! ボタンを押すことによってウインドウの処理が何かしら変わってしまうため、その処理を渡す。
    public ConnectData GetConnectData()
    {
        return m_Connect;
    }

    //! 終了
    public void Finish()
    {
    }



    //! オブジェクトのセット
    public void SetActiveObject(bool active)
    {
        this.gameObject.SetActive(active);
    }

    public bool IsOpen()
    {
        // True only in WAIT_EFFECT or SELECT_LIST; INIT, WAIT, OPEN and CLOSE report false.
        return ((int)eProcess.WAIT_EFFECT <= (int)m_Process && (int)m_Process <= (int)eProcess.SELECT_LIST) ? true : false;
    }

    public bool IsClose()
    {
        // Only WAIT counts as closed, so during INIT, OPEN or CLOSE both IsOpen and IsClose are
        // false.
        return (m_Process == eProcess.WAIT) ? true : false;
    }

    /// <summary>
    /// メールの選択を無効にする.
    /// </summary>
    /// <param name="flag">無効にするならtrue</param>
    public void SetDisableSelectMail(bool flag)
    {
        // Forwards to the single reward list window; Init must have run first.
        m_ItemWindow[(int)eWindow.SELECT_LIST].SetDisableSelect(flag);
    }

    private void UpdateInit()
    {
        // 一コマ目はスキップする.
        if (!m_InitProcess)
        {
            // The first INIT frame only sets the flag; drawing is cleared on the second frame.
            m_InitProcess = true;
        }
        // 二コマ目で本処理に入る.
        else
        {
            // 終了
            ClearDraw();
            // Hides all sprites, the button, the text and the child camera, leaving the window
            // ready for Open.
            m_Process = eProcess.WAIT;
        }
    }

    private void UpdateWait()
    {
    }

    //! 開く中の更新.
    private void UpdateOpen()
    {
        // Input is always treated as ready, so OPEN lasts a single frame before SELECT_LIST.
        bool enableInput = true;
        m_Connect.m_DisableParentInput = true;

        if (enableInput)
        {
            m_Process = eProcess.SELECT_LIST;
        }
    }

    //! プロセスチェンジ演出待ち中の更新.
    private void UpdateWaitEffect()
    {
        bool change = false;

        // 初回はスキップする.
        if (!m_InitProcess)
        {
            m_InitProcess = true;
        }

        // Time accumulates from 0, reset by SetDrawWaitEffect; only a SELECT_LIST target has a
        // duration, so any other next process keeps the window waiting here.
        m_ProcessTimer += Time.deltaTime;
        switch (m_NextProcess)
        {
        // Switches after 0.2 seconds; at 60 fps that is the twelfth frame, when the timer first
        // reaches about 0.2.
        case eProcess.SELECT_LIST: change = (m_ProcessTimer >= 0.2f) ? true : false; break;
        }

        if (change)
        {
            // 今の描画をクリアする
            if (m_ProcessClearDraw)
            {
                // Clears the drawing of every process flagged as left; only a flagged SELECT_LIST
                // has drawing to clear.
                for (int i = 0; i < (int)eProcess.MAX; i++)
                {
                    if (!m_CancelProcessFlag[i])
                    {
                        continue;
                    }

                    switch ((eProcess)i)
                    {
                    case eProcess.SELECT_LIST: ClearDrawSelectList(); break;
                    }
                }
            }

            // 次に進む.
            m_Process = m_NextProcess;
            m_NextProcess = eProcess.NULL;
            // Resets all per-transition state so the next SetDrawWaitEffect starts from clean
            // flags and a zero timer.
            for (int i = 0; i < (int)eProcess.MAX; i++)
            {
                m_CancelProcessFlag[i] = false;
            }
            m_InitProcess = false;
            m_ProcessTimer = 0.0f;
            m_ProcessPlayAnimeStart = true;
            m_ProcessPlayAnimeEnd = true;
            m_ProcessClearDraw = true;
            // Tells the owner that a process change completed; this is wiped by the next
            // UpdateInput's Clear.
            m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
        }
    }

    //! 閉じる中の更新
    private void UpdateClose()
    {
        var change = false;

        for (int i = (int)eSprite.WINDOW_REWARD_LIST_02; i <= (int)eSprite.WINDOW_REWARD_LIST_02; i++)
        {
            // With one sprite in the loop, change is true once the close animation is no longer
            // playing on the root sprite.
            change = !m_Sprite[i].IsAnim((int)MenuCommon.eAnimState.CLOSE);
        }

        if (change == true)
        {
            ClearDraw();
            m_Process = eProcess.WAIT;
        }
        // Set every CLOSE frame so the parent keeps ignoring input until the window is back in
        // WAIT.
        m_Connect.m_DisableParentInput = true;
    }

    //! 報酬リスト選択中の更新
    private void UpdateInputSelectList()
    {
        // While the list is up, the parent never receives input.
        m_Connect.m_DisableParentInput = true;

        // ボタンの挙動
        for (int i = (int)eButton.CLOSE; i <= (int)eButton.CLOSE; i++)
        {
            if (m_InputEnable)
            {
                // Releasing the close button reports BACK_SCENE, plays the menu sound and returns
                // at once, so scrolling is skipped on that call.
                if (m_Button[i].IsButton())
                {
                    m_InputEnable = false;
                    m_Connect.m_Condition = eCondition.BACK_SCENE;
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else if (m_Button[i].IsDown())
                {
                    // A held button blocks the remaining input this call but still lets the list
                    // scroll.
                    m_InputEnable = false;
                }
            }
        }

        // Order matters below: the list window, then the swipe, then the scroll bar each clear
        // m_InputEnable when they are in use, so later parts see input already taken by earlier
        // ones.
        int itemWindowIndex = (int)eWindow.SELECT_LIST;
        int swipeIndex = (int)eSwipe.SCROLL_ITEM_WINDOW;
        int scrollBarIndex = (int)eScrollButton.SELECT_LIST_SCROLL;

        // スクロール情報取得
        m_InputEnable &= !m_ItemWindow[itemWindowIndex].IsInput();//スクロールバー動作させるとき　

        bool autoScrollPressed = false;             // オートスクロールでの押下フラグ
        // The swipe always updates, even when input is taken, and its scroll value is pushed to
        // the list every call.
        m_InputSwipe[swipeIndex].Update(true);
        m_Scroll[swipeIndex] = m_InputSwipe[swipeIndex].GetScrollV();
        m_ItemWindow[itemWindowIndex].SetScrollV(m_Scroll[swipeIndex]);
        // The swipe result is read twice: it blocks later input and also chooses the first branch
        // below.
        m_InputEnable &= !m_InputSwipe[swipeIndex].IsInput();
        autoScrollPressed = m_InputSwipe[swipeIndex].IsInput();


        // スクロールバーの挙動
        bool isScrollButton = false;

        // The scroll bar gets the input flag after the list and swipe have had their turn, and
        // reports whether it is being operated.
        isScrollButton = m_ScrollButton[scrollBarIndex].UpdateInput(m_InputEnable);
        m_InputEnable &= !isScrollButton;

        // Swipe and idle both make the bar follow the list's scroll; only when the bar itself is
        // operated does the list follow the bar.
        if (autoScrollPressed)
        {
            // ドラッグ時はスクロールに合わせてスクロールバーの座標を補正する
            float minScrollPos = m_InputSwipe[swipeIndex].GetMinScrollV();
            // MenuCommon.Division is given the current scroll, GetMinScrollV and 0f, and its
            // result is passed to the bar as a display rate.
            float moveRate = MenuCommon.Division(m_Scroll[swipeIndex], minScrollPos, 0f);
            m_ScrollButton[scrollBarIndex].ChangeDispRate(moveRate);
        }
        else if (isScrollButton)
        {
            // スクロールバーの位置に合わせてスクロールを補正する
            float moveRate = m_ScrollButton[scrollBarIndex].GetMoveRate();

            // Stopping the swipe first keeps its momentum from moving the list away from where the
            // bar puts it.
            m_InputSwipe[swipeIndex].StopScroll();
            float minScroll = m_InputSwipe[swipeIndex].GetMinScrollV();
            float maxScroll = m_InputSwipe[swipeIndex].GetMaxScrollV();

            // Linear interpolation from max to min: a rate of 0 gives maxScroll and 1 gives
            // minScroll; e.g. max -300, min 0, rate 0.25 gives -300 + 300 x 0.25 = -225.
            float scrollValue = maxScroll + (minScroll - maxScroll) * moveRate;
            m_InputSwipe[swipeIndex].SetScrollV(scrollValue);
            m_ItemWindow[itemWindowIndex].SetScrollV(scrollValue);
        }
        else
        {
            // 通常時はスクロールに合わせてスクロールバーの座標を補正する
            float minScrollPos = m_InputSwipe[swipeIndex].GetMinScrollV();
            float moveRate = MenuCommon.Division(m_Scroll[swipeIndex], minScrollPos, 0f);
            m_ScrollButton[scrollBarIndex].ChangeDispRate(moveRate);
        }
    }

    //! プロセスチェンジの演出を開始
    private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
    {
        // 現在のプロセスを終了させる
        if (m_Process != eProcess.NULL)
        {
            // The current process is marked as left so its drawing can be cleared when
            // UpdateWaitEffect finishes the transition.
            m_CancelProcessFlag[(int)m_Process] = true;
        }

        // 画面が切り替わる際は、一つ前の画面は退場演出になる
        for (int i = 0; i < (int)eProcess.MAX; i++)
        {
            if (!m_CancelProcessFlag[i])
            {
                continue;
            }

            switch ((eProcess)i)
            {
            case eProcess.SELECT_LIST:
                if (m_ProcessPlayAnimeEnd)
                {
                }
                break;
            }
        }

        // 表示物をセットする
        switch (nextProcess)
        {
        // SetDispSelectList sets m_Process to SELECT_LIST, but the assignment just below runs
        // afterwards and decides the state on return.
        case eProcess.SELECT_LIST: SetDispSelectList(changeProcess); break;
        }

        // The timer restarts here, so each transition waits its full duration in UpdateWaitEffect.
        m_Process = eProcess.WAIT_EFFECT;
        m_NextProcess = nextProcess;
        m_ProcessTimer = 0.0f;
    }

    //! 報酬リスト選択画面の表示をセット
    private void SetDispSelectList(bool changeProcess = false)
    {
        // Activates sprites 0 to 4, which is every entry in m_Sprite.
        for (int i = (int)eSprite.WINDOW_REWARD_LIST_01; i <= (int)eSprite.TEXT_REWARD_LIST_EXPLAIN; i++)
        {
            m_Sprite[i].gameObject.SetActive(true);
        }

        // チェンジプロセスから開始した場合は、開く演出を行う
        if (changeProcess && m_ProcessPlayAnimeStart)
        {
        }

        // ボタンを表示
        for (int i = (int)eButton.CLOSE; i <= (int)eButton.CLOSE; i++)
        {
            m_Button[i].SetVisible(true);
        }

        // スワイプを再セット
        int itemWindowIndex = (int)eWindow.SELECT_LIST;
        int swipeIndex = (int)eSwipe.SCROLL_ITEM_WINDOW;
        int scrollBarIndex = (int)eScrollButton.SELECT_LIST_SCROLL;
        float maxScrollPos = m_ItemWindow[itemWindowIndex].GetMaxScrollY() * -1f;
        float minScrollPos = 0f;
        // The swipe is reset and rebuilt from the current list size, starting at the stored
        // m_Scroll value, so a reopened list keeps its last scroll position.
        m_InputSwipe[swipeIndex].ResetScroll();
        m_InputSwipe[swipeIndex].Initialize(maxScrollPos, minScrollPos, m_Scroll[swipeIndex]);

        // ドラッグスクロールを再セット
        float bgSizeY = m_ItemWindow[itemWindowIndex].GetWindowHeight();
        float viewPortSizeY = m_ItemWindow[itemWindowIndex].GetMaxSizeY();
        float move = m_ScrollButton[scrollBarIndex].GetMove();
        // The bar is resized for the current list and keeps its current move value.
        m_ScrollButton[scrollBarIndex].ChangeDispParam(viewPortSizeY, bgSizeY, move);

        for (int i = 0; i <= 0; i++)
        {
            m_Text[i].SetVisible(true);
        }

        // 次のプロセスへ
        m_Process = eProcess.SELECT_LIST;
    }

    //! 報酬リスト選択画面の表示を消去
    private void ClearDrawSelectList()
    {
        // Hides the same sprites, button and text that SetDispSelectList shows, but leaves the
        // child camera on, unlike ClearDraw.
        for (int i = (int)eSprite.WINDOW_REWARD_LIST_01; i <= (int)eSprite.TEXT_REWARD_LIST_EXPLAIN; i++)
        {
            m_Sprite[i].gameObject.SetActive(false);
        }

        for (int i = (int)eButton.CLOSE; i <= (int)eButton.CLOSE; i++)
        {
            m_Button[i].SetVisible(false);
        }

        for (int i = 0; i <= 0; i++)
        {
            m_Text[i].SetVisible(false);
        }
    }

    //! 通常画面の表示をセット
    private void SetDisp()
    {
        // Shows every sprite, button and text but does not turn the child camera on.
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            m_Sprite[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_Button[i].SetVisible(true);
        }

        for (int i = 0; i < (int)eText.MAX; i++)
        {
            m_Text[i].SetVisible(true);
        }
    }

    //! 通常画面の表示を消去
    private void ClearDraw()
    {
        // Hides everything drawn by the window; used when INIT settles and when the close
        // animation ends.
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            m_Sprite[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_Button[i].SetVisible(false);
        }

        for (int i = 0; i < (int)eText.MAX; i++)
        {
            m_Text[i].SetVisible(false);
        }

        // Turning the camera off also hides the content it renders; Open turns it back on.
        m_WindowCamera3.gameObject.SetActive(false);
    }
}
