/*
 * Runs a purchase-confirmation window for a single shop item in one of three modes: skill,
 * performance or voice. Awake builds the container objects. Init must then run once to create the
 * sprites, buttons, texts, icon, message window and camera, and Open fills them from item and shop
 * data. Update only advances the open and close animation states. Button handling runs when the
 * owner calls UpdateInput each frame, and the owner reads the outcome through GetConnectData. The
 * process state, mode, item ID and the affordability flags are shared by all of these methods.
 */
using UnityEngine;



public class WindowConfirmSkill : MonoBehaviour
{
    /// <summary>
    /// Read by CreateSpriteInitArray with eLayout.MAX (6) entries. The first five become the
    /// eSprite sprites in order, and the sixth (BUY_SKILL_TYPE_ICON) gives the placement of the
    /// skill-type icon.
    /// </summary>
    [SerializeField] TextAsset  m_SpriteLayout;
    /// <summary>
    /// Init consumes this layout in consecutive blocks, one block per button, with block sizes
    /// taken from the tbl array in Init.
    /// </summary>
    [SerializeField] TextAsset  m_BtnSpriteLayout;
    /// <summary>
    /// Handed to IconBase.Initialize as the set of images that ChangeDisp later picks from.
    /// </summary>
    [SerializeField] TextAsset  m_IconSkillTypeSpriteLayout;
    [SerializeField] GameObject m_WindowCommonPrefab;
    /// <summary>
    /// Instantiated in Init as a child of this object. The SetDisp methods turn it on and ClearDraw
    /// turns it off.
    /// </summary>
    [SerializeField] GameObject m_WindowCamera4Prefab;



    /// <summary>
    /// Marks what the ConnectData report holds for the current call. It is NULL after Clear and
    /// INPUT_BUTTON when a button press produced an eInput value.
    /// </summary>
    public enum eCondition
    {
        CHANGE_PROCESS = 0,
        INPUT_BUTTON,   // モード選択のためのボタンが押された

        MAX,
        NULL = -1,
    };

    /// <summary>
    /// Selects the data source, the SetDisp method and the select state that Open and the message
    /// flow return to. Open only logs a warning for values outside SKILL..VOICE and does not reject
    /// them.
    /// </summary>
    public enum eMode
    {
        SKILL = 0,
        PERFORMANCE,
        VOICE,

        MAX,
        NULL = -1,
    }

    /// <summary>
    /// Outcome written to ConnectData.m_Input. BUY_* values come from the selection screen, and
    /// PURCHASE_* values come from the message window once it has finished closing.
    /// </summary>
    public enum eInput
    {
        BUY_MONEY = 0,   // ゲーム内マネーで購入
        BUY_GOLD,    // ジェムで購入
        BUY_CANCEL,  // 購入キャンセル
        PURCHASE_NO,    // 購入しない
        PURCHASE_YES,   // 購入する
        MAX,
        NULL = -1,
    }

    /// <summary>
    /// State flow: NULL until Init, then WAIT. Open moves WAIT to OPEN, and OPEN becomes SELECT_*
    /// when the open clip ends. From SELECT_*, the state goes either to MESSAGE and back, or to
    /// CLOSE through Close. CLOSE returns to WAIT when the close clip ends.
    /// </summary>
    public enum eProcess
    {
        WAIT = 0,
        OPEN,   // 開く 演出が必要な場合があるから
        SELECT_SKILL,  // 選択中（スキルモード）
        SELECT_PERFORMANCE,  // 選択中（装備モード）
        SELECT_VOICE,  // 選択中（ボイスモード）
        MESSAGE,    // 購入しますか？画面
        CLOSE,   // 閉じる
        MAX,
        NULL = -1,
    }



    /// <summary>
    /// Per-call report that GetConnectData hands out by reference. UpdateInput clears and refills
    /// the same instance on every call.
    /// </summary>
    public class ConnectData
    {
        public bool         m_InputEnable;
        /// <summary>
        /// Process as it stood after input handling. It stays NULL when UpdateInput returned early
        /// because the state does not take input.
        /// </summary>
        public eProcess     m_Process;
        public eCondition   m_Condition;
        public eMode        m_Mode;
        public eInput       m_Input;
        public int          m_ItemID;      // スキル、装備、ボイスのID
        public int          m_ShopItemID;  // 選択した購入方法のショップID
        /// <summary>
        /// Clear only covers the input flag, process and condition, so the remaining fields are
        /// given their starting values here, once.
        /// </summary>
        public ConnectData()
        {
            Clear();
            m_Mode   = eMode.NULL;
            m_Input  = eInput.NULL;
            m_ItemID = 0;
            m_ShopItemID = 0;
        }
        /// <summary>
        /// Mode, input, item ID and shop ID are not reset, so they keep their last values across
        /// calls. Only m_Condition being INPUT_BUTTON shows that this call produced a result.
        /// </summary>
        public void Clear()
        {
            m_InputEnable   = false;
            m_Process       = eProcess.NULL;
            m_Condition     = eCondition.NULL;
        }
        /// <summary>
        /// Called at the end of UpdateInput with the state after the buttons were handled. After a
        /// successful buy or a cancel, it therefore records CLOSE rather than the select state.
        /// </summary>
        public void Set(bool input, eProcess proc)
        {
            m_InputEnable   = input;
            m_Process = proc;
        }
    }



    /// <summary>
    /// START and BUY_WINDOW_TOP are both 0, so MAX is 6. Indices 0 to 4 line up with eSprite, and
    /// index 5 is the icon slot.
    /// </summary>
    enum eLayout
    {
        START = 0,

        BUY_WINDOW_TOP = 0,
        BUY_WINDOW_CENTER,  // 購入するスキル詳細を表示
        BUY_WINDOW_BOTTOM,  // ボタンを表示
        BUY_PRICE_KIND_MONEY,
        BUY_PRICE_KIND_GOLD,
        BUY_SKILL_TYPE_ICON,    // スキル種別アイコン

        MAX,
        NULL = -1,
    }
    /// <summary>
    /// Index into m_Sprite. BUY_WINDOW_CENTER is the sprite the open and close clips are played on,
    /// and Init parents most window parts to it.
    /// </summary>
    enum eSprite
    {
        BUY_WINDOW_TOP = 0,
        BUY_WINDOW_CENTER,  // 購入するスキル詳細を表示
        BUY_WINDOW_BOTTOM,  // ボタンを表示
        BUY_PRICE_KIND_MONEY,
        BUY_PRICE_KIND_GOLD,

        MAX,
        NULL = -1,
    }
    /// <summary>
    /// The order fixes which block of m_BtnSpriteInit each button takes. The first three are
    /// parented under the center sprite, and the last two under the message window root.
    /// </summary>
    enum eButton
    {
        BUY_MONEY = 0,        // ゲーム内通貨で購入
        BUY_GOLD,         // ゴールドで購入
        BUY_CANCEL,       // キャンセル

        PURCHASE_NO,    // 購入しません
        PURCHASE_YES,   // 購入します

        MAX,
        NULL = -1,
    }
    enum eIcon
    {
        SKILL_TYPE = 0,

        MAX,
        NULL = -1,
    }
    /// <summary>
    /// Indices 0 to 7 sit under the center sprite, and their order must match posTbl in Init.
    /// MESSAGE comes last and is moved under the message window.
    /// </summary>
    enum eText
    {
        BUY_QUESTION = 0,
        BUY_ITEM_NAME,
        BUY_PRICE_MONEY,    // ゲーム内マネーの値段
        BUY_PRICE_GOLD, // ゴールドの値段
        BUY_SKILL_LEVEL,    // スキルのレベル
        BUY_SKILL_DAMAGE,   // スキルのダメージ
        BUY_SKILL_USE,  // スキルの使用回数
        BUY_VOICE_SERIF,    // ボイスの台詞

        MESSAGE,

        MAX,
        NULL = -1,
    }



    /// <summary>
    /// m_Gui and m_Btn are created in Awake. Sprites and the icon are created under m_Gui and
    /// buttons under m_Btn, and Init later reparents most of them.
    /// </summary>
    GameObject  m_Gui; // Window Confirm Skill 装飾
    GameObject  m_Btn; // Window Confirm Skill ボタン
    GameSpriteMan.SpriteInit[]  m_SpriteInit;
    GameSprite2D[]              m_Sprite;
    GameSpriteMan.SpriteInit[]  m_BtnSpriteInit;
    GameButton[]                m_Button;
    GameFont[]                  m_Text;
    IconBase[]                  m_Icon;
    /// <summary>
    /// Built from m_WindowCommonPrefab. Its root transform holds the MESSAGE text and the two
    /// purchase buttons.
    /// </summary>
    WindowCommon                m_WindowMessage;
    Camera  m_WindowCamera; // ウィンドウカメラ

    eMode       m_Mode;
    int         m_ItemID; // 購入対象のスキルOR装備ORボイス
    bool        m_InputEnable; // 入力可能か否か
    bool        m_EnableBuyMoney, m_EnableBuyGold;          // スキルを購入できる金額を持っているか
    /// <summary>
    /// True when the shop entry is missing or its price is negative. This flag alone decides
    /// SetDisable. For example, with m_Money 500 and GameMoney 300, the enable flag is false and
    /// the disable flag is false, so the button stays pressable and pressing it opens the message
    /// window.
    /// </summary>
    bool        m_DisableBuyMoney, m_DisableBuyGold;        // スキルを購入できるか
    /// <summary>
    /// Set by the NO or YES button while the message is open, and read once the window reports that
    /// it has closed.
    /// </summary>
    bool        m_YesFlag;  // 購入メッセージにて「YES」を押された

    eProcess    m_Process;
    /// <summary>
    /// Single instance reused by every UpdateInput call.
    /// </summary>
    ConnectData m_Connect;



    /// <summary>
    /// Must run before Init, which creates sprites under m_Gui and buttons under m_Btn. With the
    /// process left at NULL, Update matches no case and does nothing until Init sets WAIT.
    /// </summary>
    void Awake()
    {
        m_Mode          = eMode.NULL;
        m_ItemID        = 0;
        m_InputEnable   = false;
        m_EnableBuyMoney = false;
        m_EnableBuyGold = false;
        m_DisableBuyMoney = false;
        m_DisableBuyGold = false;
        m_YesFlag       = false;
        m_Process       = eProcess.NULL;
        m_Connect       = new ConnectData();

        m_Gui           = new GameObject("GUI");
        m_Gui.transform.parent = transform;

        m_Btn           = new GameObject("BTN");
        m_Btn.transform.parent = transform;
    }

    /// <summary>
    /// Only the OPEN and CLOSE handlers do any work, polling the center sprite's clips. Button
    /// input for the select and message states arrives through UpdateInput instead.
    /// </summary>
    void Update()
    {
        switch (m_Process)
        {
        case eProcess.WAIT: UpdateWait(); break;
        case eProcess.OPEN: UpdateOpen(); break;
        case eProcess.SELECT_SKILL: UpdateSelectSkill(); break;
        case eProcess.SELECT_PERFORMANCE: UpdateSelectPerformance(); break;
        case eProcess.SELECT_VOICE: UpdateSelectVoice(); break;
        case eProcess.MESSAGE: UpdateMessage(); break;
        case eProcess.CLOSE: UpdateClose(); break;
        }
    }



    /// <summary>
    /// Builds every part the other methods index into. ClearDraw at the end touches every array, so
    /// it has to follow all the creation steps. Passing open as false leaves the window hidden in
    /// WAIT for a later Open call.
    /// </summary>
    public void Init(eMode mode, int itemID, bool open = true)
    {
        // 管理スプライト
        m_SpriteInit    = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
        // Only the first eSprite.MAX (5) of the 6 layout entries become sprites. Entry 5 is kept
        // for the icon below.
        m_Sprite        = new GameSprite2D[(int)eSprite.MAX];
        for (int i = 0; i < (int)eSprite.MAX; ++i)
        {
            int sprIdx = i;
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[sprIdx], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
        }

        // 管理ボタン
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout);
        // Button i receives tbl[i]+1 as the count and the running sum num as the start. That gives
        // starts at 0, 3, 6, 8 and 10, for 12 layout entries consumed in total.
        int[]   tbl     = {  2,        2,          1,          1,          1       };
        int     num     = 0;
        m_Button        = new GameButton[(int)eButton.MAX];
        for (int i = 0; i < (int)eButton.MAX; ++i)
        {
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, tbl[i]+1, num, m_Btn.transform);
            m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
            num        += (tbl[i]+1);
        }

        // 管理文字
        m_Text = new GameFont[(int)eText.MAX];
        {
            // One position per eText entry, in enum order. The 9 entries match eText.MAX.
            Vector3[]   posTbl = 
            {
                new Vector3(-220.0f, 50.0f, -0.1f),
                new Vector3(-200.0f, -98.0f, -0.1f),
                new Vector3(130.0f, -52.0f, -0.1f),
                new Vector3(225.0f, -52.0f, -0.1f),
                new Vector3(-200.0f, -52.0f, -0.1f),
                new Vector3(-100.0f, -52.0f, -0.1f),
                new Vector3(0.0f, -52.0f, -0.1f),
                new Vector3(0.0f, -76.0f, -0.1f),
                new Vector3(0.0f, 0.0f, -0.1f),
            };
            // Every text starts empty, and the SetDisp methods fill in the ones they show.
            string[]    textTbl = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            for (int i = 0; i < (int)eText.MAX; ++i)
            {
                Vector3     pos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(posTbl[i].x, posTbl[i].y, posTbl[i].z);
                Transform   tr  = null;
                // Entries up to BUY_VOICE_SERIF follow the center sprite. MESSAGE starts with no
                // parent until the parent-link step moves it to the message window root.
                if (i <= (int)eText.BUY_VOICE_SERIF) { tr = m_Sprite[(int)eSprite.BUY_WINDOW_CENTER].transform; }
                else if (i <= (int)eText.MESSAGE) { tr = null; }
                m_Text[i]       = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0, 0, textTbl[i]);
                // Default size for all texts. The lines after the loop override the voice line's
                // anchor, the question's line spacing and the item name's size.
                m_Text[i].SetSize(0.6f);
                m_Text[i].SetVisible(true);
                m_Text[i].gameObject.layer  = 28;
                m_Text[i].transform.parent  = tr;
                m_Text[i].transform.localPosition = pos;
                m_Text[i].transform.localScale = Vector3.one;
            }
            m_Text[(int)eText.BUY_VOICE_SERIF].SetAnchor(TextAnchor.UpperCenter);
            m_Text[(int)eText.BUY_QUESTION].SetLineSpacing(0.5f);
            m_Text[(int)eText.BUY_ITEM_NAME].SetSize(0.7f); // アイテム名ちょっと小さくしよっと
        }

        // 管理アイコン
        {
            m_Icon = new IconBase[(int)eIcon.MAX];
            var sprInitArray = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSkillTypeSpriteLayout);   // アイコンスプライト生成
            // The loop covers the single SKILL_TYPE index.
            for (int i = (int)eIcon.SKILL_TYPE; i <= (int)eIcon.SKILL_TYPE; ++i)
            {
                {
                    int sprNum = (int)eLayout.BUY_SKILL_TYPE_ICON;
                    // Placed from layout entry 5, the one entry skipped by the sprite loop, with
                    // images drawn from sprInitArray.
                    m_Icon[i] = IconBase.Initialize(m_SpriteInit[sprNum], m_Gui.transform, sprInitArray, 0);
                    m_Icon[i].SetLayer(28);
                }
            }
        }

        // ウィンドウメッセージ
        {
            // The two clips are passed to WindowCommon.Init as the message window's opening and
            // closing animations.
            AnimationClip   inClip      = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
            AnimationClip   outClip     = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
            GameObject      gameObject  = Instantiate(m_WindowCommonPrefab);
            m_WindowMessage = gameObject.GetComponent<WindowCommon>();
            m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_4, false, inClip, outClip);
        }

        // 親リンク
        {
            // These parts move with the center sprite, which is the one Open and Close animate.
            Transform baseTransform      = m_Sprite[(int)eSprite.BUY_WINDOW_CENTER].transform;
            m_Sprite[(int)eSprite.BUY_WINDOW_TOP].transform.parent = baseTransform;
            m_Sprite[(int)eSprite.BUY_WINDOW_BOTTOM].transform.parent = baseTransform;
            m_Sprite[(int)eSprite.BUY_PRICE_KIND_MONEY].transform.parent = baseTransform;
            m_Sprite[(int)eSprite.BUY_PRICE_KIND_GOLD].transform.parent = baseTransform;
            m_Button[(int)eButton.BUY_MONEY].transform.parent = baseTransform;
            m_Button[(int)eButton.BUY_GOLD].transform.parent = baseTransform;
            m_Button[(int)eButton.BUY_CANCEL].transform.parent = baseTransform;
            m_Icon[(int)eIcon.SKILL_TYPE].transform.parent = baseTransform;
            // The purchase buttons and MESSAGE text follow the message window. SetDispMessage sets
            // their local positions relative to this root.
            Transform winTransform                      = m_WindowMessage.GetRootTransform();
            m_Button[(int)eButton.PURCHASE_NO].transform.parent = winTransform;
            m_Button[(int)eButton.PURCHASE_YES].transform.parent = winTransform;
            m_Text[(int)eText.MESSAGE].transform.parent = winTransform;
        }

        // ウィンドウカメラ
        {
            GameObject  obj         = Instantiate(m_WindowCamera4Prefab);
            m_WindowCamera          = obj.GetComponent<Camera>();
            obj.transform.parent    = transform;
        }

        // Hides everything so that the SetDisp methods only need to switch on the parts their mode
        // uses.
        ClearDraw();

        // プロセス
        m_Process = eProcess.WAIT;
        if (open)
        {
            Open(mode, itemID);
        }
    }



    /// <summary>
    /// Accepted only in WAIT. It returns false while the window is opening, open or closing. The ID
    /// checks only log: an item ID of 0 warns for skill and performance but passes silently for
    /// voice, and processing continues either way. With an out-of-range mode, no SetDisp runs and
    /// UpdateOpen matches no case, so the state stays OPEN.
    /// </summary>
    public bool Open(eMode mode, int itemID, bool anime = true)
    {
        if (m_Process != eProcess.WAIT) { return false; }

        // 入力されたモードとアイテムIDのチェック
        if (mode <= eMode.NULL || eMode.MAX <= mode) { Debug.LogWarning("Disable mode:" + mode + ", max:" + (int)eMode.MAX); }
        if (mode == eMode.SKILL || mode == eMode.PERFORMANCE)
        {
            if (itemID <= 0) { Debug.LogWarning("Disable item id:" + itemID); }
        }
        else if (mode == eMode.VOICE)
        {
            if (itemID < 0) { Debug.LogWarning("Disable item id:" + itemID); }
        }

        // Stored before the SetDisp call because those methods read m_ItemID.
        m_Mode      = mode;
        m_ItemID    = itemID;
        switch (mode)
        {
        case eMode.SKILL: SetDispSkill(); break;
        case eMode.PERFORMANCE: SetDispPerformance(); break;
        case eMode.VOICE: SetDispVoice(); break;
        }

        // 開くアニメーション
        if (anime)
        {
            // Clip 0 on the center sprite. UpdateOpen polls IsAnim with the same index. With anime
            // false, no clip is started here, and UpdateOpen moves on as soon as IsAnim(0) reports
            // false.
            int num =  (int)eSprite.BUY_WINDOW_CENTER;
            m_Sprite[num].AnimPlay(0);
            m_Sprite[num].AnimSample();
        }

        // 開くへ
        m_Process = eProcess.OPEN;
        return true;
    }

    /// <summary>
    /// Accepted only from the three select states, and rejected from WAIT, OPEN, MESSAGE and CLOSE.
    /// It plays clip 3, and UpdateClose polls IsAnim(3), so the two indices must stay the same.
    /// </summary>
    public bool Close()
    {
        if (m_Process != eProcess.SELECT_SKILL && m_Process != eProcess.SELECT_PERFORMANCE && m_Process != eProcess.SELECT_VOICE) { return false; }

        // 閉じるアニメーション
        {
            int num = (int)eSprite.BUY_WINDOW_CENTER;
            m_Sprite[num].AnimPlay(3);
            m_Sprite[num].AnimSample();
        }

        m_Process   = eProcess.CLOSE;
        return true;
    }

    /// <summary>
    /// The owner calls this each frame. The report is cleared first, so it only reflects this call.
    /// The return value is true when enable was true and a button press or press-down used up the
    /// input. For example, pressing cancel clears m_InputEnable, records BUY_CANCEL, moves to CLOSE
    /// and returns true.
    /// </summary>
    public bool UpdateInput(bool enable = true)
    {
        m_Connect.Clear();   // 接続データ消しておこっと

        // 入力受け付けできない場合はFALSE
        if (m_Process != eProcess.SELECT_SKILL && m_Process != eProcess.SELECT_PERFORMANCE && m_Process != eProcess.SELECT_VOICE && m_Process != eProcess.MESSAGE) { return false; }

        // With enable false, every button check below is skipped and nothing is recorded.
        m_InputEnable = enable; // まずは外部からの入力を認めるとか
        switch (m_Process)
        {
        case eProcess.SELECT_SKILL: UpdateInputSelect(); break;
        case eProcess.SELECT_PERFORMANCE: UpdateInputSelect(); break;
        case eProcess.SELECT_VOICE: UpdateInputSelect(); break;
        case eProcess.MESSAGE: UpdateInputMessage(); break;
        }

        // Records the flag and process as they stand after the handlers, including a change to
        // CLOSE or MESSAGE made this call.
        m_Connect.Set(m_InputEnable, m_Process);
        return (enable == true && m_InputEnable == false);
    }
    /// <summary>
    /// Returns the same object on each call, and the next UpdateInput overwrites its contents.
    /// </summary>
    public ConnectData GetConnectData()
    {
        return m_Connect;
    }



    public void Finish()
    {

    }

    /// <summary>
    /// While the object is inactive, Unity does not call Update, so animation polling pauses.
    /// </summary>
    public void SetActiveObject(bool active)
    {
        gameObject.SetActive(active);
    }



    /// <summary>
    /// Nothing happens per frame while waiting. The select and message states below likewise have
    /// no per-frame work, because their buttons are polled only through UpdateInput.
    /// </summary>
    void UpdateWait()
    {

    }

    // 開く演出中、演出終了したら選択中へ
    void UpdateOpen()
    {
        // Moves to the select state that matches the mode once clip 0 on the center sprite is no
        // longer playing.
        bool    end = false;
        int     num = (int)eSprite.BUY_WINDOW_CENTER;
        end = (!m_Sprite[num].IsAnim(0) ? true : false);
        if (end)
        {
            switch (m_Mode)
            {
            case eMode.SKILL: m_Process = eProcess.SELECT_SKILL; break;
            case eMode.PERFORMANCE: m_Process = eProcess.SELECT_PERFORMANCE; break;
            case eMode.VOICE: m_Process = eProcess.SELECT_VOICE; break;
            }
        }
    }

    // スキルを選択中
    void UpdateSelectSkill()
    {

    }

    // 装備を選択中
    void UpdateSelectPerformance()
    {

    }

    // ボイスを選択中
    void UpdateSelectVoice()
    {
        
    }

    // メッセージ間
    void UpdateMessage()
    {

    }

    // 閉じる演出中、演出終了したら待機へ
    void UpdateClose()
    {
        // Once clip 3 stops, hides every part and returns to WAIT, which is the only state where
        // Open is accepted again.
        bool    end = false;
        int     num = (int)eSprite.BUY_WINDOW_CENTER;
        end = (!m_Sprite[num].IsAnim(3) ? true : false);
        if (end)
        {
            // Must come before WAIT so that the next Open starts from a fully hidden window.
            ClearDraw();
            m_Process = eProcess.WAIT;
        }
    }



    /// <summary>
    /// Reads the skill and its shop entry by m_ItemID, then sets the affordability flags, buttons,
    /// texts and icon for skill mode.
    /// </summary>
    void SetDispSkill()
    {
        int didNum = m_ItemID;

        // プレイヤーのデータベースから該当するスキルのデータを拾ってくる
        SkillInfoData       skillData       = MonoSingleton<SkillInfo>.instance.GetData(didNum);
        // This may be null. Each check below then takes the missing-price branch, and the
        // placeholders are shown.
        MenuServerDataMan.ShopItemParam shopParam = MenuServerDataMan.GetComponent().GetShopItemSkillData(didNum);

        // スキルを購入できる金額を持っているかチェックです
        if (shopParam != null && 0 <= shopParam.m_Money)
        {
            // A price of 0 still counts as set (0 <= 0), so the button is enabled whenever
            // GameMoney is at least 0.
            m_EnableBuyMoney = ((MonoSingleton<UserData>.instance.GameMoney >= shopParam.m_Money) ? true : false);
            m_DisableBuyMoney = false;
        }
        else
        {
            // No price in this currency. The button is disabled and "----" is shown as the price.
            m_EnableBuyMoney = false;
            m_DisableBuyMoney = true;
        }
        if (shopParam != null && 0 <= shopParam.m_Gold)
        {
            // The gold price is checked against SpecialMoney, not GameMoney.
            m_EnableBuyGold = ((MonoSingleton<UserData>.instance.SpecialMoney >= shopParam.m_Gold) ? true : false);
            m_DisableBuyGold = false;
        }
        else
        {
            m_EnableBuyGold = false;
            m_DisableBuyGold = true;
        }

        // スプライトの表示
        for (int i=(int)eSprite.BUY_WINDOW_TOP; i<=(int)eSprite.BUY_PRICE_KIND_GOLD; ++i)
        {
            // Shows all five window sprites.
            m_Sprite[i].gameObject.SetActive(true);
        }

        // ボタン
        for (int i = (int)eButton.BUY_MONEY; i <= (int)eButton.BUY_CANCEL; ++i)
        {
            m_Button[i].gameObject.SetActive(true);
        }
        // Only missing prices disable a button. A set but unaffordable price leaves the button
        // pressable, which leads to the message window in UpdateInputSelect.
        m_Button[(int)eButton.BUY_MONEY].SetDisable((m_DisableBuyMoney ? true : false), false);    // ゲーム内通貨での価格が無ければ購入ボタンを押せなくする
        m_Button[(int)eButton.BUY_GOLD].SetDisable((m_DisableBuyGold ? true : false), false);  // ゴールドが無ければ同上

        // テキスト
        for (int i = (int)eText.BUY_QUESTION; i <= (int)eText.BUY_SKILL_USE; ++i)
        {
            // Shows the question, name, prices and the three skill stat lines, and hides the voice
            // line.
            m_Text[i].gameObject.SetActive(true);
        }
        for (int i = (int)eText.BUY_VOICE_SERIF; i <= (int)eText.BUY_VOICE_SERIF; ++i)
        {
            m_Text[i].gameObject.SetActive(false);
        }

        // スキルデータを取得できていなければ代わりの値を表示する
        string  msg06      = ((null != shopParam && 0 <= shopParam.m_Money) ? shopParam.m_Money.ToString() : "----");
        string  gold06      = ((null != shopParam && 0 <= shopParam.m_Gold) ? shopParam.m_Gold.ToString() : "----");
        // If no skill data is found, the name becomes "DisableData" and each stat falls back to 1.
        string  name   = ((skillData != null) ? skillData.SkillName : "DisableData");
        int     range   = ((skillData != null) ? skillData.SkillRange : 1);
        int     damage  = ((skillData != null) ? skillData.Damage : 1);
        int     time    = ((skillData != null) ? skillData.DefaultCount : 1);
        // Each stat is formatted through ProgramTextMan with its number. SkillRange feeds the
        // BUY_SKILL_LEVEL text.
        string  lv5     = MonoSingleton<ProgramTextMan>.instance.GetText(  ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, range  );
        string  dam7    = MonoSingleton<ProgramTextMan>.instance.GetText(  ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage  );
        string  use0    = MonoSingleton<ProgramTextMan>.instance.GetText(  ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT, time  );
        string  trash9  = MonoSingleton<ProgramTextMan>.instance.GetText(  ProgramTextMan.eTarget.WCM_QUESTION_BUY_SKILL);
        m_Text[(int)eText.BUY_QUESTION].SetText(         trash9);
        m_Text[(int)eText.BUY_ITEM_NAME].SetText(        name);
        m_Text[(int)eText.BUY_PRICE_MONEY].SetText(      msg06);
        m_Text[(int)eText.BUY_PRICE_GOLD].SetText(       gold06);
        m_Text[(int)eText.BUY_SKILL_LEVEL].SetText(      lv5);
        m_Text[(int)eText.BUY_SKILL_DAMAGE].SetText(     dam7);
        m_Text[(int)eText.BUY_SKILL_USE].SetText(        use0);

        // アイコン
        for (int i = (int)eIcon.SKILL_TYPE; i <= (int)eIcon.SKILL_TYPE; ++i)
        {
            // The image is picked by AttackAttribute cast to int. The icon is hidden when there is
            // no skill data.
            if (skillData != null) { m_Icon[i].ChangeDisp((int)skillData.AttackAttribute); }
            m_Icon[i].SetVisible(skillData != null);
        }

        // ウィンドウカメラ
        m_WindowCamera.gameObject.SetActive(true);
    }

    // 装備を目視で購入する枠を表示する
    void SetDispPerformance()
    {
        // Same affordability and button logic as SetDispSkill, but it shows only the question,
        // name and two prices. The icon is never turned on here, so it stays hidden from the
        // earlier ClearDraw.
        int didNum = m_ItemID;

        // プレイヤーのデータベースから該当するスキルのデータを拾ってくる
        PerformanceInfoData performanceData = MonoSingleton<PerformanceInfo>.instance.GetData(didNum);
        MenuServerDataMan.ShopItemParam shopParam = MenuServerDataMan.GetComponent().GetShopItemPerformanceData(didNum);

        // スキルを購入できる金額を持っているかチェックです
        if (shopParam != null && 0 <= shopParam.m_Money)
        {
            m_EnableBuyMoney = ((MonoSingleton<UserData>.instance.GameMoney >= shopParam.m_Money) ? true : false);
            m_DisableBuyMoney = false;
        }
        else
        {
            m_EnableBuyMoney = false;
            m_DisableBuyMoney = true;
        }
        if (shopParam != null && 0 <= shopParam.m_Gold)
        {
            m_EnableBuyGold = ((MonoSingleton<UserData>.instance.SpecialMoney >= shopParam.m_Gold) ? true : false);
            m_DisableBuyGold = false;
        }
        else
        {
            m_EnableBuyGold = false;
            m_DisableBuyGold = true;
        }

        // スプライトの表示
        for (int i = (int)eSprite.BUY_WINDOW_TOP; i <= (int)eSprite.BUY_PRICE_KIND_GOLD; ++i)
        {
            m_Sprite[i].gameObject.SetActive(true);
        }

        // ボタン
        for (int i = (int)eButton.BUY_MONEY; i <= (int)eButton.BUY_CANCEL; ++i)
        {
            m_Button[i].gameObject.SetActive(true);
        }
        m_Button[(int)eButton.BUY_MONEY].SetDisable((m_DisableBuyMoney ? true : false), false);    // ゲーム内通貨での価格が無ければ購入ボタンを押せなくする
        m_Button[(int)eButton.BUY_GOLD].SetDisable((m_DisableBuyGold ? true : false), false);  // ゴールドが無ければ同上

        // テキスト
        for (int i = (int)eText.BUY_QUESTION; i <= (int)eText.BUY_PRICE_GOLD; ++i)
        {
            m_Text[i].gameObject.SetActive(true);
        }
        // Hides the skill stat lines and the voice line, indices BUY_SKILL_LEVEL through
        // BUY_VOICE_SERIF.
        for (int i = (int)eText.BUY_SKILL_LEVEL; i <= (int)eText.BUY_VOICE_SERIF; ++i)
        {
            m_Text[i].gameObject.SetActive(false);
        }

        // 装備データを取得できていなければ代わりの値を表示する
        string  msg06      = ((null != shopParam && 0 <= shopParam.m_Money) ? shopParam.m_Money.ToString() : "----");
        string  gold06      = ((null != shopParam && 0 <= shopParam.m_Gold) ? shopParam.m_Gold.ToString() : "----");
        // "DisableData" stands in when no performance entry exists for the ID.
        string  name   = ((performanceData != null) ? performanceData.m_Name : "DisableData");
        string  trash9  = MonoSingleton<ProgramTextMan>.instance.GetText(  ProgramTextMan.eTarget.WCM_QUESTION_BUY_PERFORMANCE);
        m_Text[(int)eText.BUY_QUESTION].SetText(         trash9);
        m_Text[(int)eText.BUY_ITEM_NAME].SetText(        name);
        m_Text[(int)eText.BUY_PRICE_MONEY].SetText(      msg06);
        m_Text[(int)eText.BUY_PRICE_GOLD].SetText(       gold06);

        // ウィンドウカメラ
        m_WindowCamera.gameObject.SetActive(true);
    }

    // ボイスを目視で購入する枠を表示する
    void SetDispVoice()
    {
        // Same flow as the other SetDisp methods, using voice data and the voice shop entry. The
        // voice line is activated and filled, then made invisible.
        int didNum = m_ItemID;

        // プレイヤーのデータベースから該当するスキルのデータを拾ってくる
        VoiceInfoData voiceInfoData   = MonoSingleton<VoiceInfo>.instance.GetData(didNum);
        MenuServerDataMan.ShopItemParam shopParam = MenuServerDataMan.GetComponent().GetShopItemVoiceData(didNum);

        // スキルを購入できる金額を持っているかチェックです
        if (shopParam != null && 0 <= shopParam.m_Money)
        {
            m_EnableBuyMoney    = ((MonoSingleton<UserData>.instance.GameMoney >= shopParam.m_Money) ? true : false);
            m_DisableBuyMoney   = false;
        }
        else
        {
            m_EnableBuyMoney    = false;
            m_DisableBuyMoney   = true;
        }
        if (shopParam != null && 0 <= shopParam.m_Gold)
        {
            m_EnableBuyGold     = ((MonoSingleton<UserData>.instance.SpecialMoney >= shopParam.m_Gold) ? true : false);
            m_DisableBuyGold    = false;
        }
        else
        {
            m_EnableBuyGold     = false;
            m_DisableBuyGold    = true;
        }

        // スプライトの表示
        for (int i = (int)eSprite.BUY_WINDOW_TOP; i <= (int)eSprite.BUY_PRICE_KIND_GOLD; ++i)
        {
            m_Sprite[i].gameObject.SetActive(true);
        }

        // ボタン
        for (int i = (int)eButton.BUY_MONEY; i <= (int)eButton.BUY_CANCEL; ++i)
        {
            m_Button[i].gameObject.SetActive(true);
        }
        m_Button[(int)eButton.BUY_MONEY].SetDisable((m_DisableBuyMoney ? true : false), false);    // ゲーム内通貨での価格が無ければ購入ボタンを押せなくする
        m_Button[(int)eButton.BUY_GOLD].SetDisable((m_DisableBuyGold ? true : false), false);  // ゴールドが無ければ同上

        // テキスト
        for (int i = (int)eText.BUY_QUESTION; i <= (int)eText.BUY_PRICE_GOLD; ++i) // 購入枠タイトルから値段枠まで
        {
            m_Text[i].gameObject.SetActive(true);
        }
        // Activated separately because it sits after the skill stat lines, which the next loop
        // hides.
        m_Text[(int)eText.BUY_VOICE_SERIF].gameObject.SetActive(true);
        for (int i = (int)eText.BUY_SKILL_LEVEL; i <= (int)eText.BUY_SKILL_USE; ++i)    // スキルレベルからスキル回数
        {
            m_Text[i].gameObject.SetActive(false);
        }

        // ボイスデータを取得できていなければ代わりの値を表示する
        string  msg06      = ((null != shopParam && 0 <= shopParam.m_Money) ? shopParam.m_Money.ToString() : "----");
        string  gold06      = ((null != shopParam && 0 <= shopParam.m_Gold) ? shopParam.m_Gold.ToString() : "----");
        string  name   = ((voiceInfoData != null) ? voiceInfoData.m_Name : "DisableData");
        string  trash9  = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCM_QUESTION_BUY_VOICE);
        m_Text[(int)eText.BUY_QUESTION].SetText(         trash9);
        m_Text[(int)eText.BUY_ITEM_NAME].SetText(        name);
        m_Text[(int)eText.BUY_PRICE_MONEY].SetText(      msg06);
        m_Text[(int)eText.BUY_PRICE_GOLD].SetText(       gold06);
        // Holds the line, or an empty string without voice data, even though the next line keeps
        // it invisible.
        m_Text[(int)eText.BUY_VOICE_SERIF].SetText(      ((voiceInfoData != null) ? voiceInfoData.m_Serif : string.Empty));
        m_Text[(int)eText.BUY_VOICE_SERIF].SetVisible(false);  // 台詞は表示しない

        // ウィンドウカメラ
        m_WindowCamera.gameObject.SetActive(true);
    }

    // 「購入しますか」画面
    void SetDispMessage()
    {
        // Opens the shared message window at a fixed position and size with an empty title, then
        // places the question text and the two buttons inside its root.
        m_WindowMessage.SetPosition(480.0f, 320.0f, -1.0f);
        m_WindowMessage.SetSize(420.0f, 260.0f);
        m_WindowMessage.Open(string.Empty);

        {
            // The text is anchored at the center and placed at a fixed local position within the
            // window root.
            string  msg = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCB_QUESTION_PURCHASE);
            m_Text[(int)eText.MESSAGE].gameObject.SetActive(true);
            m_Text[(int)eText.MESSAGE].SetText(msg);
            m_Text[(int)eText.MESSAGE].SetAnchor(TextAnchor.MiddleCenter);
            m_Text[(int)eText.MESSAGE].transform.localPosition = new Vector3(0.0f, 0.2f, -1.0f);
            m_Text[(int)eText.MESSAGE].SetVisible(true);
        }

        // ボタン
        {
            // Turned off again in UpdateInputMessage once the window reports that it has closed.
            m_Button[(int)eButton.PURCHASE_NO].gameObject.SetActive(true);
            m_Button[(int)eButton.PURCHASE_YES].gameObject.SetActive(true);
            MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.PURCHASE_NO].transform, 0.0f, 0.0f);
            MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.PURCHASE_YES].transform, 0.0f, 0.0f);
        }
    }

    /// <summary>
    /// Hides every sprite, button, text, icon and the camera. Init and UpdateClose both rely on
    /// this so that each Open starts blank.
    /// </summary>
    void ClearDraw()
    {
        // スプライト
        for (int i = 0; i < (int)eSprite.MAX; ++i)
        {
            m_Sprite[i].gameObject.SetActive(false);
        }

        // ボタン
        for (int i = 0; i < (int)eButton.MAX; ++i)
        {
            m_Button[i].gameObject.SetActive(false);
        }

        // テキスト
        for (int i = 0; i < (int)eText.MAX; ++i)
        {
            m_Text[i].gameObject.SetActive(false);
        }

        // アイコン
        for (int i = 0; i < (int)eIcon.MAX; ++i)
        {
            // The icon is hidden with SetVisible, not SetActive, matching how SetDispSkill shows
            // it.
            m_Icon[i].SetVisible(false);
        }

        // ウィンドウカメラ
        m_WindowCamera.gameObject.SetActive(false);
    }

    // 入力の更新
    void UpdateInputSelect()
    {
        // 購入（ゲーム内通貨）
        for (int i = (int)eButton.BUY_MONEY; i <= (int)eButton.BUY_MONEY; ++i)
        {
            // Each button has its own single-pass loop guarded by m_InputEnable. The first button
            // that reports a press or press-down clears the flag, so the later blocks do nothing
            // for the rest of this call. A break only leaves its own loop.
            if (m_InputEnable)
            {
                if (m_Button[i].IsButton())
                {
                    m_InputEnable = false;
                    // Affordable: the result and shop ID are recorded and the window closes.
                    // Unaffordable: the yes/no message opens instead and the condition stays NULL
                    // for this call.
                    if (m_EnableBuyMoney)     // 購入できる状態だと
                    {
                        m_Connect.m_Condition   = eCondition.INPUT_BUTTON;
                        m_Connect.m_Input       = eInput.BUY_MONEY;

                        // ゲーム内通貨のショップIDを取ってくる
                        MenuServerDataMan.ShopItemParam shopParam = null;
                        // The shop entry is fetched again by mode to read the shop ID for this
                        // currency.
                        switch (m_Mode)
                        {
                        case eMode.SKILL: shopParam = MenuServerDataMan.GetComponent().GetShopItemSkillData(m_ItemID); break;
                        case eMode.PERFORMANCE: shopParam = MenuServerDataMan.GetComponent().GetShopItemPerformanceData(m_ItemID); break;
                        case eMode.VOICE: shopParam = MenuServerDataMan.GetComponent().GetShopItemVoiceData(m_ItemID); break;
                        }
                        // If the entry is missing, the condition and BUY_MONEY are already
                        // recorded. The shop ID keeps its earlier value and the window stays in
                        // the select state.
                        if (shopParam == null) { Debug.Log("Failed get shop data for money : mode[" + m_Mode + "] input[" + m_Connect.m_Input + "] item id[" + m_ItemID + "]"); break; }

                        m_Connect.m_ShopItemID  = shopParam.m_MoneyShopID;
                        m_Connect.m_ItemID      = m_ItemID;
                        m_Connect.m_Mode        = m_Mode;
                        Debug.Log("Buy skill for money : mode[" + m_Mode + "] input[" + m_Connect.m_Input + "] item id[" + m_ItemID + "] shop item id[" + shopParam.m_ID + "]");
                        // Succeeds because the process is still a select state. UpdateInput then
                        // reports CLOSE.
                        Close();
                    }
                    else
                    {
                        SetDispMessage();
                        // From here, UpdateInput routes to UpdateInputMessage until the window has
                        // closed.
                        m_Process = eProcess.MESSAGE;
                        Debug.Log("Can't Buy skill for money : mode[" + m_Mode + "] input[" + m_Connect.m_Input + "] item id[" + m_ItemID + "]");
                    }

                    // 決定音
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

                    break;
                }
                else if (m_Button[i].IsDown())
                {
                    // A press-down consumes this call's input without producing a result, so no
                    // other button is handled until a later call.
                    m_InputEnable = false;
                    break;
                }
            }
        }

        // 購入（ゴールド）
        for (int i = (int)eButton.BUY_GOLD; i <= (int)eButton.BUY_GOLD; ++i)
        {
            // Same flow as the money block, but for BUY_GOLD, using m_EnableBuyGold and the gold
            // shop ID.
            if (m_InputEnable)
            {
                if (m_Button[i].IsButton())
                {
                    m_InputEnable = false;
                    if (m_EnableBuyGold)     // 購入できる状態だと
                    {
                        m_Connect.m_Condition   = eCondition.INPUT_BUTTON;
                        m_Connect.m_Input       = eInput.BUY_GOLD;

                        // ゴールドのショップIDを取ってくる
                        MenuServerDataMan.ShopItemParam shopParam = null;
                        switch (m_Mode)
                        {
                        case eMode.SKILL: shopParam = MenuServerDataMan.GetComponent().GetShopItemSkillData(m_ItemID); break;
                        case eMode.PERFORMANCE: shopParam = MenuServerDataMan.GetComponent().GetShopItemPerformanceData(m_ItemID); break;
                        case eMode.VOICE: shopParam = MenuServerDataMan.GetComponent().GetShopItemVoiceData(m_ItemID); break;
                        }
                        if (shopParam == null) { Debug.Log("Failed get shop data for money : mode[" + m_Mode + "] input[" + m_Connect.m_Input + "] item id[" + m_ItemID + "]"); break; }

                        // m_GoldShopID is used here, where the money path used m_MoneyShopID.
                        m_Connect.m_ShopItemID  = shopParam.m_GoldShopID;
                        m_Connect.m_ItemID      = m_ItemID;
                        m_Connect.m_Mode        = m_Mode;
                        Debug.Log("Buy skill for gold : mode[" + m_Mode + "] input[" + m_Connect.m_Input + "] item id[" + m_ItemID + "] shop item id[" + shopParam.m_ID + "]");
                        Close();
                    }
                    else
                    {
                        SetDispMessage();
                        m_Process = eProcess.MESSAGE;
                        Debug.Log("Can't Buy skill for gold : mode[" + m_Mode + "] input[" + m_Connect.m_Input + "] item id[" + m_ItemID + "]");
                    }

                    // 決定音
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

                    break;
                }
                else if (m_Button[i].IsDown())
                {
                    m_InputEnable = false;
                    break;
                }
            }
        }

        // キャンセル
        for (int i = (int)eButton.BUY_CANCEL; i <= (int)eButton.BUY_CANCEL; ++i)
        {
            // Cancel does no affordability check. It records BUY_CANCEL and starts the close
            // animation.
            if (m_InputEnable)
            {
                if (m_Button[i].IsButton())
                {
                    m_InputEnable = false;
                    m_Connect.m_Condition   = eCondition.INPUT_BUTTON;
                    m_Connect.m_Input       = eInput.BUY_CANCEL;
                    Close();
                    Debug.Log("Cancel Buy consume item : mode[" + m_Mode + "] input[" + m_Connect.m_Input + "] item id[" + m_ItemID + "]]");

                    // 決定音
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

                    break;
                }
                else if (m_Button[i].IsDown())
                {
                    m_InputEnable = false;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Works in two phases. While the window is open, it polls NO and YES. On the call where the
    /// window reports closed, it clears the message parts, reports the stored answer and returns to
    /// the mode's select state.
    /// </summary>
    void UpdateInputMessage()
    {
        if (m_WindowMessage.IsOpen())
        {
            // いいえ
            for (int i = (int)eButton.PURCHASE_NO; i <= (int)eButton.PURCHASE_NO; ++i)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;
                        // Close(true) only begins closing, so the answer is kept in m_YesFlag and
                        // reported on a later call once IsClose is true.
                        m_WindowMessage.Close(true);
                        m_YesFlag   = false;

                        // 決定音
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

                        break;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }

            // はい
            for (int i = (int)eButton.PURCHASE_YES; i <= (int)eButton.PURCHASE_YES; ++i)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;
                        m_WindowMessage.Close(true);
                        // YES plays a different menu sound from NO.
                        m_YesFlag   = true;

                        // 決定音
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);

                        break;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }
        else if (m_WindowMessage.IsClose())
        {
            // 終了
            m_Text[(int)eText.MESSAGE].SetVisible(false);
            // Hides the message parts so that they do not stay visible over the select screen.
            m_Button[(int)eButton.PURCHASE_NO].gameObject.SetActive(false);
            m_Button[(int)eButton.PURCHASE_YES].gameObject.SetActive(false);
            // Reported once, on the call that first sees the window closed. The state then leaves
            // MESSAGE, so this branch is not reached again.
            if (!m_YesFlag)
            {
                m_Connect.m_Condition   = eCondition.INPUT_BUTTON;
                m_Connect.m_Input       = eInput.PURCHASE_NO;
            }
            else
            {
                m_Connect.m_Condition   = eCondition.INPUT_BUTTON;
                m_Connect.m_Input       = eInput.PURCHASE_YES;
            }
            // MESSAGE is only entered from a select state, so m_Mode leads back to the screen the
            // message came from.
            switch (m_Mode)
            {
            case eMode.SKILL: m_Process = eProcess.SELECT_SKILL; break;
            case eMode.PERFORMANCE: m_Process = eProcess.SELECT_PERFORMANCE; break;
            case eMode.VOICE: m_Process = eProcess.SELECT_VOICE; break;
            }
        }
    }
}
