/*
 * Drives a bonus-received popup window through a per-frame state machine and reports its state and
 * button input to the caller. Awake creates empty GUI and BTN child objects, so Init must run
 * after it; Init then builds the sprites and the close button and parents them all under the
 * WINDOW_GET_BONUS_02 sprite. Open plays that sprite's START animation, and UpdateOpen waits for
 * it to finish before entering DISP, which starts the money effects. In DISP, UpdateInput polls
 * the button; a press calls Close, and UpdateClose waits for the END animation, then hides
 * everything and returns to WAIT. The caller reads the results through the shared ConnectData
 * object.
 */
using UnityEngine;

public class WindowGachaBonusGet : MonoBehaviour
{
    //------------------------------------------------------------
    // 定数定義
    //------------------------------------------------------------
    // レイアウト
    private enum eLayout
    {
        START = 0,
        WINDOW_GET_BONUS_01 = START,
        WINDOW_GET_BONUS_02,
        WINDOW_GET_BONUS_03,
        CHARACTER,
        TEXT_GET_BONUS,
        TEXT_RECEIVED_MAIL,
        EFFECT_MONEY_00,
        EFFECT_MONEY_01,
        EFFECT_MONEY_02,
        MAX,
        NULL = -1,
    }
    // ボタン
    private enum eButton
    {
        CLOSE_WINDOW = 0,
        MAX,
        NULL = -1,
    }
    // リソース
    private enum eSprite
    {
        /// <summary>
        /// The order of these values is relied on: each value indexes m_Sprite, and the loops over
        /// CHARACTER..EFFECT_MONEY_02 and EFFECT_MONEY_00..EFFECT_MONEY_02 depend on these members
        /// staying contiguous.
        /// </summary>
        WINDOW_GET_BONUS_01 = 0,
        WINDOW_GET_BONUS_02,
        WINDOW_GET_BONUS_03,
        CHARACTER,
        TEXT_GET_BONUS,
        TEXT_RECEIVED_MAIL,
        EFFECT_MONEY_00,
        EFFECT_MONEY_01,
        EFFECT_MONEY_02,
        MAX,
        NULL = -1,
    }
    // 状態
    public enum eProcess
    {
        /// <summary>
        /// The numeric order is relied on. Close and IsOpen use range comparisons on these values,
        /// and MAX sizes m_CancelProcessFlag. Inserting or reordering states changes which states
        /// those checks accept.
        /// </summary>
        INIT = 0,
        WAIT,
        OPEN,
        WAIT_EFFECT,
        DISP,
        CLOSE,
        MAX,
        NULL = -1,
    }
    // 終了理由
    public enum eCondition
    {
        BACK_SCENE = 0,
        CHANGE_PROCESS,
        INPUT_BUTTON,
        MAX,
        NULL = -1,
    }
    // 入力
    public enum eInput
    {
        CLOSE = 0,
        MAX,
        NULL = -1,
    }
    //------------------------------------------------------------
    // クラス定義
    //------------------------------------------------------------
    // 入出力パラメータ
    public class ConnectData
    {
        /// <summary>
        /// Values here are rebuilt by each UpdateInput call. Fields that Update writes, such as
        /// m_DisableParentInput in UpdateOpen or m_Condition in UpdateWaitEffect, persist only
        /// until the next UpdateInput clears them.
        /// </summary>
        public bool m_InputEnable;
        public eProcess m_Process;
        public eCondition m_Condition;
        public bool m_DisableParentInput;
        public eInput m_Input;

        public ConnectData()
        {
            Clear();
        }

        public void Clear()
        {
            m_InputEnable = false;
            m_Process = eProcess.NULL;
            m_Condition = eCondition.NULL;
            m_DisableParentInput = false;
            m_Input = eInput.NULL;
        }

        /// <summary>
        /// Only the input flag and state are overwritten, so m_Condition, m_Input and
        /// m_DisableParentInput set earlier in the same UpdateInput call survive.
        /// </summary>
        public void Set(bool input, eProcess proc)
        {
            m_InputEnable = input;
            m_Process = proc;
        }
    }
    //------------------------------------------------------------
    // メンバ変数
    //------------------------------------------------------------
    // 外部設定
    [SerializeField] private TextAsset m_SpriteLayout;
    [SerializeField] private TextAsset m_BtnSpriteLayout;
    // UI
    private GameObject m_Gui;
    private GameObject m_Btn;
    // リソース
    private GameSpriteMan.SpriteInit[] m_SpriteInit;
    private GameSprite2D[] m_Sprite;
    // ボタン
    private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;
    private GameButton[] m_Button;
    private bool m_InputEnable;
    // 処理用変数
    // 状態
    private eProcess m_Process;
    // 処理スキップ
    private eProcess m_NextProcess;
    /// <summary>
    /// This has one flag per eProcess value. SetDrawWaitEffect marks the state being left, and
    /// UpdateWaitEffect clears the marked states' drawing before resetting all flags.
    /// </summary>
    private bool[] m_CancelProcessFlag;
    // 処理制御
    private bool m_InitProcess;
    /// <summary>
    /// This accumulates Time.deltaTime only while in WAIT_EFFECT, and the DISP transition fires
    /// once it reaches 0.2 seconds.
    /// </summary>
    private float m_ProcessTimer;
    // 演出
    private bool m_ProcessPlayAnimeStart;
    private bool m_ProcessPlayAnimeEnd;
    private bool m_ProcessClearDraw;
    // 入出力パラメータ
    private ConnectData m_Connect;
    //------------------------------------------------------------
    // 動作
    //------------------------------------------------------------
    // 初期化
    private void Awake()
    {
        m_InputEnable = false;
        m_Process = eProcess.NULL;
        // 処理スキップ
        m_NextProcess = eProcess.NULL;
        // The array is sized by eProcess.MAX, so every non-NULL state value is a valid index. NULL
        // (-1) is never used as an index, because SetDrawWaitEffect checks for it first.
        m_CancelProcessFlag = new bool[(int)eProcess.MAX];
        for (int i = 0; i < (int)eProcess.MAX; i++)
        {
            m_CancelProcessFlag[i] = false;
        }
        // 処理制御
        m_InitProcess = false;
        m_ProcessTimer = 0.0f;
        // 演出
        m_ProcessPlayAnimeStart = true;
        m_ProcessPlayAnimeEnd = true;
        m_ProcessClearDraw = true;
        // 入出力パラメータ
        m_Connect = new ConnectData();
        // UI
        m_Gui = new GameObject("GUI");
        m_Gui.transform.parent = transform;
        m_Btn = new GameObject("BTN");
        m_Btn.transform.parent = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // m_Process starts as NULL from Awake and matches no case, so nothing runs per frame until
        // Init sets INIT or WAIT.
        switch (m_Process)
        {
            case eProcess.INIT: UpdateInit(); break;
            // 待機
            case eProcess.WAIT: UpdateWait(); break;
            // 開く
            case eProcess.OPEN: UpdateOpen(); break;
            // 演出待ち
            case eProcess.WAIT_EFFECT: UpdateWaitEffect(); break;
            // 表示
            case eProcess.DISP: UpdateDisp(); break;
            // 閉じる
            case eProcess.CLOSE: UpdateClose(); break;
        }
    }

    //------------------------------------------------------------
    // 引数    : layer   :レイヤー
    //         : open    :開くかどうか
    // 戻り値  : 無し
    // 説明    : 初期化
    //------------------------------------------------------------
    public void Init(GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.WINDOW_3, bool open = true)
    {
        // Sprite
        // 資材作成
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eSprite.MAX);
        // 作成
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        // Each sprite is built from the entry at the same index in m_SpriteInit, so the layout
        // asset must yield at least eSprite.MAX entries.
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            int n = (int)i;
            // 中央基準で作成
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[n], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            // レイヤー指定
            m_Sprite[i].SetLayer(layer);
        }
        // Button
        // 数分生成
        m_Button = new GameButton[(int)eButton.MAX];
        // ボタン毎にスプライト分けるならここで回す
        // 資材生成
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, (int)eSprite.NULL);
        // There must be one entry per button. Each button receives sort_order[i] + 1 and the
        // running sort_num offset, and sort_num then advances by the same amount. With the single
        // entry 1, the close button gets 2 and offset 0, and sort_num becomes 2.
        int[] sort_order =
        {
            1,
        };
        int sort_num = 0;
        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, sort_order[i] + 1, sort_num, m_Btn.transform);
            m_Button[i].SetLayer(layer);
            sort_num += sort_order[i] + 1;
        }
        // Window 02 is the only sprite whose START and END animations are played and checked.
        // Making it the parent lets its transform carry the other sprites and the button with it.
        Transform parent = m_Sprite[(int)eSprite.WINDOW_GET_BONUS_02].transform;
        // 親を指定
        m_Sprite[(int)eSprite.WINDOW_GET_BONUS_01].transform.parent = parent;
        m_Sprite[(int)eSprite.WINDOW_GET_BONUS_03].transform.parent = parent;
        for (int i = (int)eSprite.CHARACTER; i <= (int)eSprite.EFFECT_MONEY_02; i++)
        {
            m_Sprite[i].transform.parent = parent;
        }
        for (int i = 0; i <= (int)eButton.CLOSE_WINDOW; i++)
        {
            m_Button[i].transform.parent = parent;
        }
        // 初期状態
        if (open)
        {
            // m_Process is set to WAIT first because Open refuses any other state. With open
            // false, UpdateInit takes two frames, hiding everything on the second, before reaching
            // WAIT.
            m_Process = eProcess.WAIT;
            Open();
        }
        else
        {
            m_Process = eProcess.INIT;
        }
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : true:開いた、false:開いていない
    // 説明    : 開く
    //------------------------------------------------------------
    public bool Open()
    {
        // Open succeeds only from WAIT, so it returns false while opening, displayed or closing,
        // and before Init has run.
        if (m_Process != eProcess.WAIT)
        {
            return false;
        }
        // 演出中処理をキャンセル
        SetDrawWaitEffect(eProcess.DISP, true);
        // SE再生
        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
        // 状態設定
        m_Process = eProcess.OPEN;
        // The state chain here ends in OPEN. SetDispDisp had set DISP, and SetDrawWaitEffect then
        // set WAIT_EFFECT with m_NextProcess set to DISP. Open overrides both, so UpdateOpen, not
        // UpdateWaitEffect, handles the next frames.
        return true;
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : true:閉じた、false:閉じていない
    // 説明    : 閉じる
    //------------------------------------------------------------
    public bool Close()
    {
        // Given the eProcess order, this accepts only DISP. INIT through WAIT_EFFECT, NULL (-1),
        // CLOSE and MAX are all rejected.
        if (m_Process <= eProcess.WAIT_EFFECT
         || eProcess.CLOSE <= m_Process)
        {
            return false;
        }
        // アニメーション設定
        int sprite = (int)eSprite.WINDOW_GET_BONUS_02;
        // The END animation is the one UpdateClose waits on, so starting it here is what makes the
        // window eventually return to WAIT.
        m_Sprite[sprite].AnimPlay((int)GameSprite2D.eAnim.END);
        // アニメーションを最終フレームまで進める
        m_Sprite[sprite].AnimSample();
        // 状態設定
        m_Process = eProcess.CLOSE;
        return true;
    }

    //------------------------------------------------------------
    // 引数    : enable  :入力フラグ
    // 戻り値  : 無し
    // 説明    : 入力状態を更新する
    //------------------------------------------------------------
    public bool UpdateInput(bool enable = true)
    {
        // リセット
        m_Connect.Clear();
        // 処理中じゃない場合は抜ける
        if (m_Process == eProcess.NULL)
        {
            // ConnectData has already been cleared, so a caller polling before Init sees all-NULL
            // values and a false result.
            return false;
        }
        // 外部入力フラグ更新
        m_InputEnable = enable;
        // 親ウィンドウ入力OFF
        switch (m_Process)
        {
            // 演出待ち
            case eProcess.WAIT_EFFECT:
                // The parent's input stays blocked for the whole effect wait, even though this
                // window handles no input then.
                m_Connect.m_DisableParentInput = true;
                break;
            // 表示
            case eProcess.DISP:
                // Button polling happens only in DISP, so presses during OPEN or CLOSE are
                // ignored.
                UpdateInputDisp();
                break;
        }
        // パラメータ更新
        m_Connect.Set(m_InputEnable, m_Process);
        // This is true only when the caller allowed input and this call consumed it through a
        // press or a held button. For example, enable true plus a press leaves m_InputEnable false
        // and returns true, while enable false always returns false.
        return enable && !m_InputEnable;
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 入出力パラメータを取得
    //------------------------------------------------------------
    public ConnectData GetConnectData()
    {
        // The same instance is returned on every call and is reused across frames, so its values
        // change with each UpdateInput.
        return m_Connect;
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 終了処理
    //------------------------------------------------------------
    public void Finish()
    {
    }

    //------------------------------------------------------------
    // 引数    : active 表示/非表示
    // 戻り値  : 無し
    // 説明    : オブジェクトの表示状態を変更する
    //------------------------------------------------------------
    public void SetActiveObject(bool active)
    {
        // Deactivating the GameObject also stops Update, so the state machine pauses mid-animation
        // until it is reactivated.
        gameObject.SetActive(active);
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 開いている最中orもう開いているかチェック
    //------------------------------------------------------------
    public bool IsOpen()
    {
        // With the state order this covers WAIT_EFFECT and DISP only, so during the OPEN animation
        // this returns false.
        return (eProcess.WAIT_EFFECT <= m_Process && m_Process < eProcess.CLOSE) ? true : false;
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 閉じている最中orもう閉じているかチェック
    //------------------------------------------------------------
    public bool IsClose()
    {
        // This is true only in WAIT. INIT, OPEN, CLOSE and NULL all return false, so it turns true
        // only after UpdateClose finishes.
        return (m_Process == eProcess.WAIT) ? true : false;
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 初期化
    //------------------------------------------------------------
    void UpdateInit()
    {
        // 初期化処理
        if (!m_InitProcess)
        {
            // The first frame only sets the flag, and the hide and switch to WAIT happen on the
            // following frame.
            m_InitProcess = true;
        }
        else
        {
            // リソース表示設定
            ClearDraw();
            // 状態設定
            m_Process = eProcess.WAIT;
        }
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 待機
    //------------------------------------------------------------
    void UpdateWait()
    {
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 開く
    //------------------------------------------------------------
    void UpdateOpen()
    {
        bool is_anim = true;
        // 親ウィンドウ入力OFF
        m_Connect.m_DisableParentInput = true;
        // アニメーション待ち
        int sprite = (int)eSprite.WINDOW_GET_BONUS_02;
        // The transition waits until window 02 no longer reports its START animation as playing,
        // and m_InitProcess is reset so UpdateDisp's one-time setup runs next frame.
        is_anim = m_Sprite[sprite].IsAnim((int)GameSprite2D.eAnim.START) ? false : true;
        if (is_anim)
        {
            // 状態設定
            m_Process = eProcess.DISP;
            // 初期化処理状態初期化
            m_InitProcess = false;
        }
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 演出待ち
    //------------------------------------------------------------
    void UpdateWaitEffect()
    {
        bool ending = false;
        // 初期化処理
        if (!m_InitProcess)
        {
            m_InitProcess = true;
        }
        // The timer advances every frame in this state, including the frame it ends, so for
        // example at 60 fps the switch occurs on about the twelfth frame.
        m_ProcessTimer += Time.deltaTime;
        // 処理が終了する場合
        switch (m_NextProcess)
        {
            // Only DISP has an end condition, so any other m_NextProcess value leaves the window
            // in WAIT_EFFECT indefinitely.
            case eProcess.DISP: ending = m_ProcessTimer >= 0.2f; break;
        }
        if (ending)
        {
            // 表示
            if (m_ProcessClearDraw)
            {
                // Only states flagged when the wait began have their drawing removed. Of those,
                // only DISP has a clear routine.
                for (int i = 0; i < (int)eProcess.MAX; i++)
                {
                    // 演出キャンセルフラグが立っている場合、表示削除実行
                    if (m_CancelProcessFlag[i])
                    {
                        switch ((eProcess)i)
                        {
                            case eProcess.DISP: ClearDrawDisp(); break;
                        }
                    }
                }
            }
            // 状態設定
            m_Process = m_NextProcess;
            // The next state is applied before m_NextProcess is reset. All per-transition flags
            // and the timer are then restored, so the next SetDrawWaitEffect starts clean.
            m_NextProcess = eProcess.NULL;
            // 演出キャンセルフラグ
            for (int i = 0; i < (int)eProcess.MAX; i++)
            {
                m_CancelProcessFlag[i] = false;
            }
            // 初期化処理状態初期化
            m_InitProcess = false;
            m_ProcessTimer = 0.0f;
            m_ProcessPlayAnimeStart = true;
            m_ProcessPlayAnimeEnd = true;
            m_ProcessClearDraw = true;
            // This is written during Update, so the caller sees it only if it reads ConnectData
            // before the next UpdateInput clears it.
            m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
        }
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 表示
    //------------------------------------------------------------
    void UpdateDisp()
    {
        // 初期化処理
        if (!m_InitProcess)
        {
            // 金エフェクト 開始
            for (int i = (int)eSprite.EFFECT_MONEY_00; i <= (int)eSprite.EFFECT_MONEY_02; i++)
            {
                // The money effects start once per entry into DISP, because m_InitProcess stays
                // true until UpdateOpen or UpdateClose resets it.
                m_Sprite[i].AnimPlay((int)GameSprite2D.eAnim.START);
                m_Sprite[i].AnimSample();
            }
            m_InitProcess = true;
        }
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 閉じる
    //------------------------------------------------------------
    void UpdateClose()
    {
        bool is_anim = false;
        // アニメーション待ち
        int sprite = (int)eSprite.WINDOW_GET_BONUS_02;
        // When the END animation stops reporting as playing, all sprites and the button are hidden
        // and the state returns to WAIT, so Open can succeed again.
        is_anim = m_Sprite[sprite].IsAnim((int)GameSprite2D.eAnim.END) ? false : true;
        if (is_anim)
        {
            ClearDraw();
            // 状態設定
            m_Process = eProcess.WAIT;
            // 初期化処理状態初期化
            m_InitProcess = false;
        }
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 表示の入力
    //------------------------------------------------------------
    void UpdateInputDisp()
    {
        // ボタン
        for (int i = (int)eButton.CLOSE_WINDOW; i <= (int)eButton.CLOSE_WINDOW; i++)
        {
            // Once a press or hold clears m_InputEnable, no further button is examined in this
            // call.
            if (m_InputEnable)
            {
                if (m_Button[i].IsButton())
                {
                    // 外部入力OFF
                    m_InputEnable = false;
                    // 外部出力設定
                    m_Connect.m_Condition = eCondition.INPUT_BUTTON;
                    switch ((eButton)i)
                    {
                        // ウィンドウを閉じる
                        case eButton.CLOSE_WINDOW:
                            // The CLOSE input is recorded before Close runs. Close's state check
                            // passes because this method is only reached in DISP.
                            m_Connect.m_Input = eInput.CLOSE;
                            Close();
                            break;
                    }
                    // SE再生
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    break;
                }
                else if (m_Button[i].IsDown())
                {
                    // 外部入力OFF
                    m_InputEnable = false;
                    // A held but unreleased button only consumes input. No condition is set, so
                    // the window stays in DISP.
                    break;
                }
            }
        }
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 演出待ち
    //------------------------------------------------------------
    void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
    {
        // The state being left is flagged so its drawing can be finished or cleared. The NULL
        // check avoids indexing the array with -1 before Init.
        if (m_Process != eProcess.NULL)
        {
            m_CancelProcessFlag[(int)m_Process] = true;
        }
        for (int i = 0; i < (int)eProcess.MAX; i++)
        {
            if (m_CancelProcessFlag[i])
            {
                switch ((eProcess)i)
                {
                    // 表示
                    case eProcess.DISP:
                        // Leaving DISP sends window 02 through its END animation before the next
                        // state's setup runs.
                        if (m_ProcessPlayAnimeEnd)
                        {
                            // アニメーション設定
                            int sprite = (int)eSprite.WINDOW_GET_BONUS_02;
                            m_Sprite[sprite].AnimPlay((int)GameSprite2D.eAnim.END);
                            // アニメーションを最終フレームまで進める
                            m_Sprite[sprite].AnimSample();
                        }
                        break;
                }
            }
        }
        // 次の処理
        switch (nextProcess)
        {
            // 表示
            case eProcess.DISP: SetDispDisp(changeProcess); break;
        }
        // 状態設定
        m_Process = eProcess.WAIT_EFFECT;
        // The WAIT_EFFECT state and its target are set last, overriding the DISP that SetDispDisp
        // just assigned.
        m_NextProcess = nextProcess;
        m_ProcessTimer = 0.0f;
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 表示
    //------------------------------------------------------------
    void SetDispDisp(bool changeProcess = false)
    {
        // Every sprite is activated, covering any sprites that UpdateInit or UpdateClose hid
        // through ClearDraw.
        for (int i = (int)eSprite.WINDOW_GET_BONUS_01; i <= (int)eSprite.EFFECT_MONEY_02; i++)
        {
            m_Sprite[i].gameObject.SetActive(true);
        }
        // START is played on window 02 only when this is a real state change. The money effects
        // are stopped so they restart from UpdateDisp after the window animation.
        if (changeProcess && m_ProcessPlayAnimeStart)
        {
            int sprite = (int)eSprite.WINDOW_GET_BONUS_02;
            m_Sprite[sprite].AnimPlay((int)GameSprite2D.eAnim.START);
            // アニメーションを最終フレームまで進める
            m_Sprite[sprite].AnimSample();
            for (int i = (int)eSprite.EFFECT_MONEY_00; i <= (int)eSprite.EFFECT_MONEY_02; i++)
            {
                m_Sprite[i].AnimStop((int)GameSprite2D.eAnim.START);
            }
        }
        // ボタン
        for (int i = (int)eButton.CLOSE_WINDOW; i <= (int)eButton.CLOSE_WINDOW; i++)
        {
            // The close button is made visible together with the sprites so it can be polled once
            // DISP is reached.
            m_Button[i].SetVisible(true);
        }
        // 状態設定
        m_Process = eProcess.DISP;
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 表示削除
    //------------------------------------------------------------
    void ClearDrawDisp()
    {
        // Sprite
        for (int i = (int)eSprite.WINDOW_GET_BONUS_01; i <= (int)eSprite.EFFECT_MONEY_02; i++)
        {
            // This covers the same sprite range that SetDispDisp activates, so the two stay
            // symmetric when either range changes.
            m_Sprite[i].gameObject.SetActive(false);
        }
        // ボタン
        for (int i = (int)eButton.CLOSE_WINDOW; i <= (int)eButton.CLOSE_WINDOW; i++)
        {
            m_Button[i].SetVisible(false);
        }
    }

    //------------------------------------------------------------
    // 引数    : 無し
    // 戻り値  : 無し
    // 説明    : 表示削除
    //------------------------------------------------------------
    void ClearDraw()
    {
        // Everything is hidden regardless of state. It is used when entering WAIT, both from INIT
        // and after closing.
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            m_Sprite[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_Button[i].SetVisible(false);
        }
    }
}
