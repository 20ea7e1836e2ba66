/// <summary>
/// Builds and runs a status tab with two vertically scrolling lists: a read-only results list
/// (champion IDs, win/loss and point totals, missions) and a selectable achievement list, plus
/// got/total counters and a popup describing one achievement. Init must run first to create every
/// sprite, number, window, scroll bar, swipe and camera clip; InitDisp then fills the counters and
/// enters VIEW_DATA. The owner calls UpdateInput once per frame and reads GetConnectData
/// afterwards. Choosing an achievement goes VIEW_DATA to WAIT_EFFECT to MESSAGE; closing the popup
/// goes back the same way. Match mode (single or tag) picks which statistics and which achievement
/// list are used.
/// </summary>
public class TabStatusView : UnityEngine.MonoBehaviour {
    [UnityEngine.SerializeField]
    private UnityEngine.TextAsset m_SpriteLayout;
    [UnityEngine.SerializeField]
    private UnityEngine.TextAsset m_BtnSpriteLayout;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_WindowCommonPrefab;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_WindowCamera4Prefab;
    private UnityEngine.GameObject m_Gui;
    private UnityEngine.GameObject m_Btn;
    /// <summary>
    /// Layout entries parsed from m_SpriteLayout, indexed by eLayout; the first eSprite.MAX entries
    /// also become plain sprites.
    /// </summary>
    private GameSpriteMan.SpriteInit[] m_SpriteInit;
    private GameSprite2D[] m_Sprite;
    private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;
    private GameButton[] m_Button;
    private GameFont[] m_Text;
    private NumberBase[] m_Number;
    private ItemWindowBase[] m_ItemWindow;
    private ScrollButtonBase[] m_ScrollButton;
    private WindowCommon m_WindowMessage;
    /// <summary>
    /// Champion count read from server data in Init; sizes the champion ID array handed to the
    /// results window.
    /// </summary>
    private int m_RecordMax;
    /// <summary>
    /// Number of achievements the player holds for the current match mode; set in InitDisp and
    /// shown by the GET_PRIZE number.
    /// </summary>
    private int m_GetPrize;
    private int m_TotalPrize;
    /// <summary>
    /// Length of the achievement list built in Init for the current mode; InitDisp copies it into
    /// m_TotalPrize, so Init must come first.
    /// </summary>
    private int m_PrizeMax;
    /// <summary>
    /// Value chosen in the prize window; SetDrawMessage uses it as the key for both the achievement
    /// data and the held-achievement data.
    /// </summary>
    private int m_PrizeID;
    /// <summary>
    /// Per-frame input permission; starts as UpdateInput's argument and is cleared by any part that
    /// consumes input, so later parts in the same frame see false.
    /// </summary>
    private bool m_InputEnable;
    /// <summary>
    /// Camera clip rectangles for the two item windows, kept so SetWindowCameraRect can reapply
    /// them after the cameras were changed elsewhere.
    /// </summary>
    private UnityEngine.Rect[] m_ClipRect;
    /// <summary>
    /// Set by SetDisableInput; while true UpdateInput always runs with input off, so the method's
    /// return value is false.
    /// </summary>
    private bool m_DisableInput;
    /// <summary>
    /// Current state; NULL until InitDisp, in which case UpdateInput does nothing and returns
    /// false.
    /// </summary>
    private eProcess m_Process;
    /// <summary>
    /// Target state while m_Process is WAIT_EFFECT; reset to NULL once the switch happens.
    /// </summary>
    private eProcess m_NextProcess;
    /// <summary>
    /// One flag per eProcess marking states that are being left; on the switch the matching
    /// ClearDraw method runs if m_ProcessClearDraw is set, then every flag is cleared.
    /// </summary>
    private bool[] m_CancelProcessFlag;
    private bool m_InitProcess;
    /// <summary>
    /// Seconds spent in WAIT_EFFECT, summed from Time.deltaTime and reset on each transition.
    /// </summary>
    private float m_ProcessTimer;
    private bool m_ProcessPlayAnimeStart;
    private bool m_ProcessPlayAnimeEnd;
    private bool m_ProcessClearDraw;
    private InputSwipe[] m_InputSwipe;
    /// <summary>
    /// Current scroll offset per swipe, copied from InputSwipe every VIEW_DATA frame; zero is the
    /// top and the range runs down to minus the window's maximum scroll.
    /// </summary>
    private float[] m_Scroll;
    /// <summary>
    /// Reused report object: UpdateInput clears it, the active state adds flags, then the final
    /// input and state are written.
    /// </summary>
    private ConnectData m_Connect;
    [UnityEngine.SerializeField]
    private UnityEngine.TextAsset[] m_NumberSpriteLayout = new UnityEngine.TextAsset[2];
    [UnityEngine.SerializeField]
    private UnityEngine.TextAsset[] m_ScrollButtonSpriteLayout = new UnityEngine.TextAsset[2];
    public TabStatusView() {
    }
    private void Awake() {
    }
    private void Update() {
    }
    /// <summary>
    /// Must run before InitDisp or UpdateInput. Creates child GUI and BTN objects, then builds
    /// every display part in dependency order: item windows before scroll bars (bars need window
    /// heights), and windows before clip rects and swipes (both need window centres and scroll
    /// limits).
    /// </summary>
    public void Init() {
        m_RecordMax = 0;
        m_GetPrize = 0;
        m_TotalPrize = 0;
        m_PrizeMax = 0;
        m_PrizeID = 0;
        m_InputEnable = false;
        // Each clip starts as a fixed 960 by 640 rectangle and is replaced later in this method
        // with the real window area.
        m_ClipRect = new UnityEngine.Rect[(int)eClip.MAX];
        for (int i = 0; i < (int)eClip.MAX; i++) {
            m_ClipRect[i] = new UnityEngine.Rect(0f, 0f, 960f, 640f);
        }
        m_DisableInput = false;
        m_Process = eProcess.NULL;
        m_NextProcess = eProcess.NULL;
        m_CancelProcessFlag = new bool[(int)eProcess.MAX];
        for (int i = 0; i < (int)eProcess.MAX; i++) {
            m_CancelProcessFlag[i] = false;
        }
        m_InitProcess = false;
        m_ProcessTimer = 0f;
        m_ProcessPlayAnimeStart = true;
        m_ProcessPlayAnimeEnd = true;
        m_ProcessClearDraw = true;
        m_Scroll = new float[(int)eSwipe.MAX];
        for (int i = 0; i < (int)eSwipe.MAX; i++) {
            m_Scroll[i] = 0f;
        }
        m_Connect = new ConnectData();
        m_Gui = new UnityEngine.GameObject("GUI");
        m_Gui.transform.parent = base.transform;
        m_Btn = new UnityEngine.GameObject("BTN");
        m_Btn.transform.parent = base.transform;
        // Asks for eLayout.MAX entries; all later m_SpriteInit lookups index into this array.
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        for (int i = 0; i < (int)eSprite.MAX; i++) {
            // eSprite.MAX is 2, so only the WindowBase and TextSlash layouts at indices 0 and 1
            // become standalone sprites.
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
        }
        m_Text = new GameFont[(int)eText.MAX];
        // Indexed by eText, so TITLE is left-anchored, SUB_TITLE right-anchored and MESSAGE
        // centred; the array length must match eText.MAX.
        UnityEngine.TextAnchor[] textAnchors = new UnityEngine.TextAnchor[] {
            UnityEngine.TextAnchor.MiddleLeft,
            UnityEngine.TextAnchor.MiddleRight,
            UnityEngine.TextAnchor.MiddleCenter
        };
        for (int i = 0; i < (int)eText.MAX; i++) {
            m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE);
            m_Text[i].SetSize(0.7f);
            m_Text[i].SetLineSpacing(0.6f);
            m_Text[i].SetVisible(true);
            m_Text[i].gameObject.layer = 28;
            m_Text[i].SetAnchor(textAnchors[i]);
            m_Text[i].transform.parent = m_Gui.transform;
            m_Text[i].transform.localScale = UnityEngine.Vector3.one;
        }
        NumberBase.InitParam[] numberParams = new NumberBase.InitParam[(int)eNumber.MAX];
        // Both numbers start from 0 because m_GetPrize and m_TotalPrize were just reset; the real
        // values come in InitDisp through ChangeDisp.
        numberParams[(int)eNumber.GET_PRIZE] = new NumberBase.InitParam(m_GetPrize, 3, NumberBase.ePivot.RIGHT, false, false, true, 18f, 18f, false, 0f);
        numberParams[(int)eNumber.TOTAL_PRIZE] = new NumberBase.InitParam(m_TotalPrize, 3, NumberBase.ePivot.LEFT_DISP, false, false, true, 16f, 16f, false, 0f);
        m_Number = new NumberBase[(int)eNumber.MAX];
        for (int i = 0; i < (int)eNumber.MAX; i++) {
            GameSpriteMan.SpriteInit[] numberSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i]);
            // Layout index is Number_GetRecord + i: GET_PRIZE (0) uses layout 2 and TOTAL_PRIZE
            // (1) uses layout 3, Number_MaxRecord, so the eNumber and eLayout orders must stay in
            // step.
            m_Number[i] = NumberBase.Initialize(m_SpriteInit[(int)eLayout.Number_GetRecord + i], m_Gui.transform, numberSprites, numberParams[i]);
            m_Number[i].SetLayer(GameSpriteMan.eLayer.BUTTON);
        }
        UnityEngine.Rect[] clipRects = new UnityEngine.Rect[(int)eWindow.MAX];
        UnityEngine.Vector2[] windowSizes = new UnityEngine.Vector2[(int)eWindow.MAX];
        UnityEngine.Vector2[] itemSizes = new UnityEngine.Vector2[(int)eWindow.MAX];
        m_ItemWindow = new ItemWindowBase[(int)eWindow.MAX];
        CsvToArray csvToArray = null;
        int resultWindow = (int)eWindow.SELECT_RESULT;
        int resultLayout = (int)eLayout.ItemWindow_SelectResult;
        // Temporary full-screen clip; overwritten below once the window centre is known.
        clipRects[resultWindow] = new UnityEngine.Rect(0f, 0f, (float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height);
        windowSizes[resultWindow] = new UnityEngine.Vector2(350f, 175f);
        itemSizes[resultWindow] = new UnityEngine.Vector2(m_SpriteInit[resultLayout].m_Rect.width, m_SpriteInit[resultLayout].m_Rect.height);
        ItemWindowBase.InitParam resultInitParam = new ItemWindowBase.InitParam(false, ItemWindowBase.eScroll.VERTICAL, windowSizes[resultWindow].x, windowSizes[resultWindow].y, itemSizes[resultWindow].x, itemSizes[resultWindow].y, 1, GameSpriteMan.eLayer.WINDOW_1);
        // Collects champion IDs by index; a count of zero gives an empty array.
        m_RecordMax = MenuServerDataMan.GetComponent().GetChampionMax();
        int[] championIds = new int[m_RecordMax];
        for (int i = 0; i < m_RecordMax; i++) {
            championIds[i] = MenuServerDataMan.GetComponent().GetChampionDataForIndex(i).m_ID;
        }
        int missionMax = MenuServerDataMan.GetComponent().GetMissionMax();
        ItemWindowResult.MissionParam[] missionParam = null;
        // With no missions missionParam stays null and is passed to the results window as null.
        if (missionMax >= 1) {
            missionParam = new ItemWindowResult.MissionParam[missionMax];
            for (int j = 0; j < missionMax; j++) {
                MenuServerDataMan.MissionParam missionDataForIndex = MenuServerDataMan.GetComponent().GetMissionDataForIndex(j);
                missionParam[j] = new ItemWindowResult.MissionParam(missionDataForIndex.m_Title, missionDataForIndex.m_NowCount, missionDataForIndex.m_TargetNum);
            }
        }
        int winCount = MonoSingleton<UserData>.instance.WinCount;
        int loseCount = MonoSingleton<UserData>.instance.LoseCount;
        int wrestlerPointTotal = MonoSingleton<UserData>.instance.WrestlerPointTotal;
        int popularCount = MonoSingleton<UserData>.instance.PopularCount;
        // Tag mode replaces all four single-mode statistics with the tag ones; every other mode
        // keeps the single values.
        if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG) {
            winCount = MonoSingleton<UserData>.instance.TagWin;
            loseCount = MonoSingleton<UserData>.instance.TagLose;
            wrestlerPointTotal = MonoSingleton<UserData>.instance.TagWrestlerPoint;
            popularCount = MonoSingleton<UserData>.instance.TagPopularPoint;
        }
        ItemWindowResult.CreateParam resultParam = new ItemWindowResult.CreateParam(m_SpriteInit[resultLayout], m_SpriteInit[(int)eLayout.PlateMission], m_SpriteInit[(int)eLayout.PlateTitle], m_SpriteInit[(int)eLayout.Line], m_Gui.transform, csvToArray, resultInitParam, championIds, championIds.Length, winCount, loseCount, wrestlerPointTotal, popularCount, missionParam);
        m_ItemWindow[resultWindow] = ItemWindowResult.Initialize(resultParam);
        int prizeWindow = (int)eWindow.SELECT_PRIZE;
        int prizeLayout = (int)eLayout.ItemWindow_SelectPrize;
        clipRects[prizeWindow] = new UnityEngine.Rect(0f, 0f, (float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height);
        windowSizes[prizeWindow] = new UnityEngine.Vector2(360f, 255f);
        itemSizes[prizeWindow] = new UnityEngine.Vector2(m_SpriteInit[prizeLayout].m_Rect.width, m_SpriteInit[prizeLayout].m_Rect.height);
        ItemWindowBase.InitParam prizeInitParam = new ItemWindowBase.InitParam(false, ItemWindowBase.eScroll.VERTICAL, windowSizes[prizeWindow].x, windowSizes[prizeWindow].y, itemSizes[prizeWindow].x, itemSizes[prizeWindow].y, 1, GameSpriteMan.eLayer.WINDOW_2);
        int[] prizeIds = null;
        // Only SINGLE and TAG fill prizeIds; m_PrizeMax holds the list length later shown as the
        // total.
        if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.SINGLE) {
            m_PrizeMax = MonoSingleton<AchievementInfo>.instance.GetListDataMax();
            prizeIds = new int[m_PrizeMax];
            for (int k = 0; k < m_PrizeMax; k++) {
                AchievementInfoData listData = MonoSingleton<AchievementInfo>.instance.GetListData(k);
                prizeIds[k] = listData.Id;
            }
        } else if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG) {
            m_PrizeMax = MonoSingleton<AchievementInfo>.instance.GetTagListDataMax();
            prizeIds = new int[m_PrizeMax];
            for (int l = 0; l < m_PrizeMax; l++) {
                AchievementInfoData tagListData = MonoSingleton<AchievementInfo>.instance.GetTagListData(l);
                prizeIds[l] = tagListData.Id;
            }
        }
        ItemWindowPrize.CreateParam prizeParam = new ItemWindowPrize.CreateParam(m_SpriteInit[prizeLayout], m_SpriteInit[(int)eLayout.PlateOnAchievePrize], m_Gui.transform, csvToArray, prizeInitParam, prizeIds, prizeIds.Length);
        m_ItemWindow[prizeWindow] = ItemWindowPrize.Initialize(prizeParam);
        // Only the prize window gets a touch cursor, since only it is selectable.
        m_ItemWindow[prizeWindow].InitTouchCursor(m_SpriteInit[(int)eLayout.ItemWindow_SelectPrizeCursor]);
        m_ScrollButton = new ScrollButtonBase[(int)eScrollButton.MAX];
        float resultWindowHeight = m_ItemWindow[resultWindow].GetWindowHeight();
        float resultMaxSizeY = m_ItemWindow[resultWindow].GetMaxSizeY();
        // The bar is sized from the window's full content height and its visible height, so it can
        // convert between bar position and scroll.
        ScrollButtonBase.InitParam resultBarParam = new ScrollButtonBase.InitParam(ScrollButtonBase.eDir.VERTICAL, resultMaxSizeY, resultWindowHeight, 0f, true);
        int resultBar = (int)eScrollButton.SELECT_RESULT_SCROLL;
        // Each scroll bar layout is read as 6 sprite entries.
        GameSpriteMan.SpriteInit[] resultBarSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonSpriteLayout[resultBar], 6);
        m_ScrollButton[resultBar] = ScrollButtonBase.Initialize(m_SpriteInit[(int)eLayout.ScrollButton_SelectResult], m_Gui.transform, resultBarSprites, resultBarParam);
        m_ScrollButton[resultBar].SetLayer(GameSpriteMan.eLayer.BUTTON);
        float prizeWindowHeight = m_ItemWindow[prizeWindow].GetWindowHeight();
        float prizeMaxSizeY = m_ItemWindow[prizeWindow].GetMaxSizeY();
        ScrollButtonBase.InitParam prizeBarParam = new ScrollButtonBase.InitParam(ScrollButtonBase.eDir.VERTICAL, prizeMaxSizeY, prizeWindowHeight, 0f, true);
        int prizeBar = (int)eScrollButton.SELECT_PRIZE_SCROLL;
        GameSpriteMan.SpriteInit[] prizeBarSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonSpriteLayout[prizeBar], 6);
        m_ScrollButton[prizeBar] = ScrollButtonBase.Initialize(m_SpriteInit[(int)eLayout.ScrollButton_SelectPrize], m_Gui.transform, prizeBarSprites, prizeBarParam);
        m_ScrollButton[prizeBar].SetLayer(GameSpriteMan.eLayer.BUTTON);
        UnityEngine.Vector2 resultCenter = m_ItemWindow[resultWindow].GetCenterPos();
        // Converts the window centre to its bottom-left corner. With a hypothetical centre of
        // (480, 320) and size 350 by 175, the corner is (305, 232.5).
        UnityEngine.Vector2 resultCorner = new UnityEngine.Vector2(resultCenter.x - (windowSizes[resultWindow].x * 0.5f), resultCenter.y - (windowSizes[resultWindow].y * 0.5f));
        clipRects[resultWindow] = new UnityEngine.Rect(resultCorner.x, resultCorner.y, windowSizes[resultWindow].x, windowSizes[resultWindow].y);
        // Widens the results clip 15 units to the left only: x moves left and width grows by the
        // same amount, so the right edge stays put. Continuing the example, x becomes 290 and
        // width 365.
        clipRects[resultWindow].x -= 15f;
        clipRects[resultWindow].width += 15f;
        m_ClipRect[(int)eClip.WINDOW_CAMERA_1] = clipRects[resultWindow];
        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(clipRects[resultWindow], GameCameraMan.eCamera.WINDOW_1);
        UnityEngine.Vector2 prizeCenter = m_ItemWindow[prizeWindow].GetCenterPos();
        UnityEngine.Vector2 prizeCorner = new UnityEngine.Vector2(prizeCenter.x - (windowSizes[prizeWindow].x * 0.5f), prizeCenter.y - (windowSizes[prizeWindow].y * 0.5f));
        clipRects[prizeWindow] = new UnityEngine.Rect(prizeCorner.x, prizeCorner.y, windowSizes[prizeWindow].x, windowSizes[prizeWindow].y);
        m_ClipRect[(int)eClip.WINDOW_CAMERA_2] = clipRects[prizeWindow];
        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(clipRects[prizeWindow], GameCameraMan.eCamera.WINDOW_2);
        // Instantiates the window camera prefab as a child so it is destroyed with this view.
        UnityEngine.GameObject windowCamera = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(m_WindowCamera4Prefab);
        windowCamera.transform.parent = base.transform;
        m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];
        int resultSwipe = (int)eSwipe.SCROLL_ITEM_WINDOW_RESULT;
        // Swipe range runs from minus the window's maximum scroll up to 0, so 0 is the top and
        // more negative values move further down the list.
        float resultMinScrollV = m_ItemWindow[resultWindow].GetMaxScrollY() * -1f;
        float resultMaxScrollV = 0f;
        m_InputSwipe[resultSwipe] = new InputSwipe();
        // Both swipes share the same tuning values and are limited to their window's clip rect, so
        // a drag only scrolls the list it starts over.
        m_InputSwipe[resultSwipe].SetSwipeParam(10f, 0.78f, 0.88f, 0.03f);
        m_InputSwipe[resultSwipe].SetEnableArea(clipRects[resultWindow]);
        m_InputSwipe[resultSwipe].Initialize(resultMinScrollV, resultMaxScrollV, m_Scroll[resultSwipe]);
        int prizeSwipe = (int)eSwipe.SCROLL_ITEM_WINDOW_PRIZE;
        float prizeMinScrollV = m_ItemWindow[prizeWindow].GetMaxScrollY() * -1f;
        float prizeMaxScrollV = 0f;
        m_InputSwipe[prizeSwipe] = new InputSwipe();
        m_InputSwipe[prizeSwipe].SetSwipeParam(10f, 0.78f, 0.88f, 0.03f);
        m_InputSwipe[prizeSwipe].SetEnableArea(clipRects[prizeWindow]);
        m_InputSwipe[prizeSwipe].Initialize(prizeMinScrollV, prizeMaxScrollV, m_Scroll[prizeSwipe]);
        UnityEngine.AnimationClip clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
        UnityEngine.AnimationClip clipOut = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
        UnityEngine.GameObject windowMessageObject = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(m_WindowCommonPrefab);
        m_WindowMessage = windowMessageObject.GetComponent<WindowCommon>();
        m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_4, false, clip, clipOut);
        UnityEngine.Transform messageRoot = m_WindowMessage.GetRootTransform();
        // The three popup texts are re-parented under the message window root so they follow its
        // transform while it animates.
        m_Text[(int)eText.TITLE].transform.parent = messageRoot;
        m_Text[(int)eText.SUB_TITLE].transform.parent = messageRoot;
        m_Text[(int)eText.MESSAGE].transform.parent = messageRoot;
    }
    /// <summary>
    /// Requires Init first, because the total comes from m_PrizeMax. Picks the held count for the
    /// current mode (single by default, replaced in tag mode), pushes both counters and starts
    /// VIEW_DATA.
    /// </summary>
    public void InitDisp() {
        m_GetPrize = MenuServerDataMan.GetComponent().GetHaveSingleAchievementNum();
        m_TotalPrize = m_PrizeMax;
        if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG) {
            m_GetPrize = MenuServerDataMan.GetComponent().GetHaveTagAchievementNum();
        }
        m_Number[(int)eNumber.GET_PRIZE].ChangeDisp(m_GetPrize);
        m_Number[(int)eNumber.TOTAL_PRIZE].ChangeDisp(m_TotalPrize);
        m_Process = eProcess.VIEW_DATA;
        // Runs one pass with input off so swipes and scroll bars sync their positions before the
        // player can act.
        UpdateInput(false);
    }
    /// <summary>
    /// Call once per frame. Returns true only when input was allowed coming in but the active state
    /// used it, e.g. a swipe or bar drag in VIEW_DATA clears m_InputEnable, so the result is true;
    /// an idle frame returns false.
    /// </summary>
    public bool UpdateInput(bool enable = true) {
        // Before InitDisp nothing runs, and m_Connect keeps whatever it held from the previous
        // call.
        if (m_Process == eProcess.NULL) {
            return false;
        }
        // Clearing first means flags such as CHANGE_PROCESS or m_DisableParentInput appear in
        // GetConnectData only for the frame that set them.
        m_Connect.Clear();
        // SetDisableInput overrides the caller's request.
        enable &= !m_DisableInput;
        m_InputEnable = enable;
        switch (m_Process) {
            case eProcess.WAIT_EFFECT:
                UpdateWaitEffect();
                break;
            case eProcess.VIEW_DATA:
                UpdateViewData();
                break;
            case eProcess.MESSAGE:
                UpdateMessage();
                break;
        }
        m_Connect.Set(m_InputEnable, m_Process);
        return enable && !m_InputEnable;
    }
    public ConnectData GetConnectData() {
        return m_Connect;
    }
    /// <summary>
    /// Resets both window cameras to a fixed 960 by 640 rectangle; SetActiveObject(true) or
    /// SetWindowCameraRect puts the stored clips back.
    /// </summary>
    public void Finish() {
        UnityEngine.Rect argWindow = new UnityEngine.Rect(0f, 0f, 960f, 640f);
        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(argWindow, GameCameraMan.eCamera.WINDOW_1);
        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(argWindow, GameCameraMan.eCamera.WINDOW_2);
    }
    /// <summary>
    /// Activating reapplies both saved clip rects because the cameras are shared and may have been
    /// changed while this view was hidden.
    /// </summary>
    public void SetActiveObject(bool active) {
        base.gameObject.SetActive(active);
        if (active) {
            SetWindowCameraRect(true, true);
        }
    }
    /// <summary>
    /// Each flag reapplies one of the two clip rects computed in Init.
    /// </summary>
    public void SetWindowCameraRect(bool window1, bool window2) {
        if (window1) {
            MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(m_ClipRect[(int)eClip.WINDOW_CAMERA_1], GameCameraMan.eCamera.WINDOW_1);
        }
        if (window2) {
            MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(m_ClipRect[(int)eClip.WINDOW_CAMERA_2], GameCameraMan.eCamera.WINDOW_2);
        }
    }
    /// <summary>
    /// Besides blocking UpdateInput, forwards the flag to both windows through SetDisableSelect2,
    /// which is separate from the SetDisableSelect toggled when the popup opens and closes.
    /// </summary>
    public void SetDisableInput(bool disable) {
        m_DisableInput = disable;
        m_ItemWindow[(int)eWindow.SELECT_RESULT].SetDisableSelect2(disable);
        m_ItemWindow[(int)eWindow.SELECT_PRIZE].SetDisableSelect2(disable);
    }
    /// <summary>
    /// Reloads only the achievement list, e.g. after held achievements change.
    /// </summary>
    public void ChangeDispViewData() {
        m_ItemWindow[(int)eWindow.SELECT_PRIZE].Reload();
    }
    /// <summary>
    /// Runs while m_Process is WAIT_EFFECT. Both known targets wait for a timer of at least 0,
    /// which deltaTime always reaches, so the switch happens on the first update after
    /// SetDrawWaitEffect.
    /// </summary>
    private void UpdateWaitEffect() {
        bool waitEnded = false;
        if (!m_InitProcess) {
            m_InitProcess = true;
        }
        m_ProcessTimer += UnityEngine.Time.deltaTime;
        // Any other target, including NULL, leaves waitEnded false, so the wait does not end here.
        switch (m_NextProcess) {
            case eProcess.VIEW_DATA:
                waitEnded = (m_ProcessTimer >= 0f);
                break;
            case eProcess.MESSAGE:
                waitEnded = (m_ProcessTimer >= 0f);
                break;
        }
        if (waitEnded) {
            // When set, each state marked as cancelled gets its clear method; the VIEW_DATA to
            // MESSAGE transition turns this off so the list stays drawn behind the popup.
            if (m_ProcessClearDraw) {
                for (int i = 0; i < (int)eProcess.MAX; i++) {
                    if (m_CancelProcessFlag[i]) {
                        switch ((eProcess)i) {
                            case eProcess.VIEW_DATA:
                                ClearDrawViewData();
                                break;
                            case eProcess.MESSAGE:
                                ClearDrawMessage();
                                break;
                        }
                    }
                }
            }
            // Moves to the target and resets every per-transition field to defaults, so the next
            // SetDrawWaitEffect starts from a known state.
            m_Process = m_NextProcess;
            m_NextProcess = eProcess.NULL;
            for (int j = 0; j < (int)eProcess.MAX; j++) {
                m_CancelProcessFlag[j] = false;
            }
            m_InitProcess = false;
            m_ProcessTimer = 0f;
            m_ProcessPlayAnimeStart = true;
            m_ProcessPlayAnimeEnd = true;
            m_ProcessClearDraw = true;
            // Reported to the owner through m_Connect for this frame only.
            m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
        }
    }
    /// <summary>
    /// Checks the prize window for a choice first; without one, updates both windows' swipes and
    /// bars. The loop uses one index for eWindow, eSwipe and eScrollButton, so all three enums must
    /// keep result at 0 and prize at 1.
    /// </summary>
    private void UpdateViewData() {
        int prizeWindow = (int)eWindow.SELECT_PRIZE;
        int chosenElement = m_ItemWindow[prizeWindow].GetChosenElement();
        // A choice needs both a valid element (not -1) and the window confirming the item was
        // chosen.
        if (chosenElement != -1 && m_ItemWindow[prizeWindow].IsChosenItem()) {
            m_PrizeID = chosenElement;
            m_ProcessPlayAnimeStart = true;
            m_ProcessPlayAnimeEnd = false;
            m_ProcessClearDraw = false;
            // Builds and opens the popup at once, then waits one update before MESSAGE starts;
            // prize selection is blocked until the popup closes.
            SetDrawWaitEffect(eProcess.MESSAGE, true);
            m_ItemWindow[(int)eWindow.SELECT_PRIZE].SetDisableSelect(true);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
            return;
        }
        // Input taken by the prize window (e.g. a touch on its items) blocks the swipes and bars
        // below.
        m_InputEnable &= !m_ItemWindow[prizeWindow].IsInput();
        // Every swipe is updated even with input off so inertia keeps running; its value is pushed
        // to the window before any bar check.
        for (int i = 0; i < (int)eWindow.MAX; i++) {
            m_InputSwipe[i].Update(true);
            m_Scroll[i] = m_InputSwipe[i].GetScrollV();
            m_ItemWindow[i].SetScrollV(m_Scroll[i]);
            m_InputEnable &= !m_InputSwipe[i].IsInput();
            bool swiping = m_InputSwipe[i].IsInput();
            // The bar gets the input flag after this window's swipe check, so a swipe on the
            // results list also blocks the prize list's bar in the same frame.
            bool barInput = m_ScrollButton[i].UpdateInput(m_InputEnable);
            m_InputEnable &= !barInput;
            // While swiping, the bar follows the list: rate = scroll / min scroll, so at scroll 0
            // the rate is 0 and at the bottom (scroll equal to min) it is 1.
            if (swiping) {
                float minScrollV = m_InputSwipe[i].GetMinScrollV();
                float rate = MenuCommon.Division(m_Scroll[i], minScrollV, 0f);
                m_ScrollButton[i].ChangeDispRate(rate);
            } else if (barInput) {
                float moveRate = m_ScrollButton[i].GetMoveRate();
                m_InputSwipe[i].StopScroll();
                float minScrollV = m_InputSwipe[i].GetMinScrollV();
                float maxScrollV = m_InputSwipe[i].GetMaxScrollV();
                // Maps bar rate to scroll: with max 0, min -400 and moveRate 0.25, scrollV = 0 +
                // (-400 - 0) * 0.25 = -100.
                float scrollV = maxScrollV + (minScrollV - maxScrollV) * moveRate;
                m_InputSwipe[i].SetScrollV(scrollV);
                m_ItemWindow[i].SetScrollV(scrollV);
            } else {
                float minScrollV = m_InputSwipe[i].GetMinScrollV();
                float rate = MenuCommon.Division(m_Scroll[i], minScrollV, 0f);
                m_ScrollButton[i].ChangeDispRate(rate);
            }
        }
        // Lets the owner enable its 3D controls for this frame while the list view is active.
        m_Connect.m_EnableControl3D = true;
    }
    /// <summary>
    /// Blocks the owner's input every frame while the popup is up, including during its open and
    /// close animations, when neither branch below runs.
    /// </summary>
    private void UpdateMessage() {
        m_Connect.m_DisableParentInput = true;
        if (m_WindowMessage.IsOpen()) {
            // Reads the mouse button directly, so any press anywhere closes the popup regardless
            // of m_InputEnable or m_DisableInput.
            if (UnityEngine.Input.GetMouseButtonDown(0)) {
                m_WindowMessage.Close(true);
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            }
        } else if (m_WindowMessage.IsClose()) {
            for (int i = 0; i < (int)eText.MAX; i++) {
                m_Text[i].SetVisible(false);
            }
            m_ItemWindow[(int)eWindow.SELECT_PRIZE].SetDisableSelect(false);
            m_ProcessPlayAnimeStart = false;
            m_ProcessPlayAnimeEnd = true;
            m_ProcessClearDraw = true;
            SetDrawWaitEffect(eProcess.VIEW_DATA, true);
        }
    }
    /// <summary>
    /// Marks the current state as cancelled, lets the target build its display now, then parks in
    /// WAIT_EFFECT with a fresh timer. The m_Process value set by SetDrawViewData or SetDrawMessage
    /// is overwritten here, so the target only becomes active after UpdateWaitEffect.
    /// </summary>
    private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false) {
        // There is no NULL slot in the cancel flags, so NULL is skipped.
        if (m_Process != eProcess.NULL) {
            m_CancelProcessFlag[(int)m_Process] = true;
        }
        switch (nextProcess) {
            case eProcess.NULL:
            case eProcess.WAIT_EFFECT:
                break;
            case eProcess.VIEW_DATA:
                SetDrawViewData(changeProcess);
                break;
            case eProcess.MESSAGE:
                SetDrawMessage(changeProcess);
                break;
        }
        m_Process = eProcess.WAIT_EFFECT;
        m_NextProcess = nextProcess;
        m_ProcessTimer = 0f;
    }
    /// <summary>
    /// Sets VIEW_DATA only for the moment; SetDrawWaitEffect replaces it with WAIT_EFFECT straight
    /// after.
    /// </summary>
    private void SetDrawViewData(bool changeProcess = false) {
        m_Process = eProcess.VIEW_DATA;
    }
    /// <summary>
    /// Fills the popup for m_PrizeID and opens it. The window is placed at (480, 320), the centre
    /// of the 960 by 640 rectangle used elsewhere, and the three texts sit at fixed positions
    /// inside it.
    /// </summary>
    private void SetDrawMessage(bool changeProcess = false) {
        m_WindowMessage.SetPosition(480f, 320f);
        m_WindowMessage.SetSize(460f, 300f);
        AchievementInfoData data = MonoSingleton<AchievementInfo>.instance.GetData(m_PrizeID);
        MenuServerDataMan.HaveAchievementParam haveAchievementData = MenuServerDataMan.GetComponent().GetHaveAchievementData(m_PrizeID);
        string title = string.Empty;
        string status = string.Empty;
        string rewards = string.Empty;
        // Title choice: single-mode ONCE_WIN uses a stage-clear template with Value, tag-mode
        // ONCE_WIN uses the raw title, and other categories pick a template by comparing Title
        // with two fixed strings, falling back to a default template with Value and Title.
        switch ((AchievementInfoData.eCategory)data.Category) {
            case AchievementInfoData.eCategory.ONCE_WIN:
                if (data.TagFlag) {
                    title += data.Title;
                } else {
                    title += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWP_ACHIEVEMENT_STAGE_CLEAR, data.Value);
                }
                break;
            default:
                // Exact string equality; any other title uses the default template.
                if (data.Title == "人気ポイント") {
                    title += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWP_ACHIEVEMENT_POPULAR_POINT, data.Value);
                } else if (data.Title == "対戦回数") {
                    title += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWP_ACHIEVEMENT_ONLINE_BATTLE, data.Value);
                } else {
                    title += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWP_ACHIEVEMENT_DEFAULT, data.Value, data.Title);
                }
                break;
        }
        // Both streak categories replace whatever title was built above with the default template,
        // using Value2 instead of Value.
        if (data.Category == (int)AchievementInfoData.eCategory.CONTINUE_WIN || data.Category == (int)AchievementInfoData.eCategory.CONTINUE_WIN_ALL_TIME) {
            title = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWP_ACHIEVEMENT_DEFAULT, data.Value2, data.Title);
        }
        status = ((!haveAchievementData.m_Achieve) ? MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_NOT_COMPLETE) : MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_COMPLETED));
        // One line per bonus, each ending in a newline, so the text also ends with one; an item
        // kind not listed gives an empty line.
        for (int i = 0; i < data.BonusNum; i++) {
            string reward = string.Empty;
            switch (data.Bonus[i].ItemKind) {
                case AchievementInfoData.eItemKind.MONEY:
                    reward = data.Bonus[i].Value + "NJS";
                    break;
                case AchievementInfoData.eItemKind.GOLD:
                    reward = data.Bonus[i].Value + "NJG";
                    break;
                case AchievementInfoData.eItemKind.CONSUME_ITEM: {
                        ConsumeItemData consumeItem = MonoSingleton<ConsumeItemInfo>.instance.GetData(data.Bonus[i].ItemId);
                        reward = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_CONSUME_ITEM_SYMPLE, data.Bonus[i].Value, consumeItem.Name);
                        break;
                    }
                case AchievementInfoData.eItemKind.EDIT_PARTS: {
                        EditPartsData parts = MonoSingleton<EditPartsInfo>.instance.GetData(data.Bonus[i].ItemId);
                        reward = parts.Name;
                        break;
                    }
                case AchievementInfoData.eItemKind.TECHNIC: {
                        SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData(data.Bonus[i].ItemId);
                        reward = skill.SkillName;
                        break;
                    }
                case AchievementInfoData.eItemKind.PERFORMANCE: {
                        PerformanceInfoData performance = MonoSingleton<PerformanceInfo>.instance.GetData(data.Bonus[i].ItemId);
                        reward = performance.m_Name;
                        break;
                    }
                case AchievementInfoData.eItemKind.VOICE: {
                        VoiceInfoData voice = MonoSingleton<VoiceInfo>.instance.GetData(data.Bonus[i].ItemId);
                        reward = voice.m_Name;
                        break;
                    }
                case AchievementInfoData.eItemKind.TRIVIA:
                    reward = "格闘トリヴィア " + data.Bonus[i].ItemId;
                    break;
            }
            // With two bonuses, MONEY 500 and one consume item, rewards becomes "500" plus its
            // fixed suffix, a newline, the consume-item text and another newline.
            rewards = rewards + reward + "\n";
        }
        // Indexed by eText: TITLE, SUB_TITLE (completion status) and MESSAGE (rewards).
        UnityEngine.Vector3[] textPositions = new UnityEngine.Vector3[] {
            new UnityEngine.Vector3(290f, 220f, 0f),
            new UnityEngine.Vector3(650f, 290f, 0f),
            new UnityEngine.Vector3(480f, 360f, 0f)
        };
        for (int j = 0; j < (int)eText.MAX; j++) {
            m_Text[j].SetVisible(true);
            m_Text[j].SetPosition(new UnityEngine.Vector2(textPositions[j].x, textPositions[j].y));
        }
        m_Text[(int)eText.TITLE].SetText(title);
        m_Text[(int)eText.SUB_TITLE].SetText(status);
        m_Text[(int)eText.MESSAGE].SetText(rewards);
        // m_Process is set to MESSAGE right after, but the caller SetDrawWaitEffect overwrites it
        // with WAIT_EFFECT.
        m_WindowMessage.Open(string.Empty);
        m_Process = eProcess.MESSAGE;
    }
    private void ClearDrawViewData() {
    }
    private void ClearDrawMessage() {
    }
    /// <summary>
    /// Indices into m_SpriteInit; entries from 0 to 12 make MAX 13, and several code paths depend
    /// on this order (eSprite uses the first two, numbers use Number_GetRecord + i).
    /// </summary>
    private enum eLayout {
        START,
        WindowBase = 0,
        TextSlash,
        Number_GetRecord,
        Number_MaxRecord,
        ItemWindow_SelectResult,
        PlateMission,
        PlateTitle,
        Line,
        ItemWindow_SelectPrize,
        PlateOnAchievePrize,
        ItemWindow_SelectPrizeCursor,
        ScrollButton_SelectResult,
        ScrollButton_SelectPrize,
        MAX = 13,
        NULL = -1
    }
    private enum eNumber {
        GET_PRIZE,
        TOTAL_PRIZE,
        MAX,
        NULL = -1
    }
    private enum eSwipe {
        SCROLL_ITEM_WINDOW_RESULT,
        SCROLL_ITEM_WINDOW_PRIZE,
        MAX,
        NULL = -1
    }
    private enum eWindow {
        SELECT_RESULT,
        SELECT_PRIZE,
        MAX,
        NULL = -1
    }
    private enum eClip {
        WINDOW_CAMERA_1,
        WINDOW_CAMERA_2,
        MAX,
        NULL = -1
    }
    /// <summary>
    /// Public because the owner sees it in ConnectData; MAX sizes m_CancelProcessFlag and NULL
    /// means no state.
    /// </summary>
    public enum eProcess {
        WAIT_EFFECT,
        VIEW_DATA,
        MESSAGE,
        MAX,
        NULL = -1
    }
    private enum eScrollButton {
        SELECT_RESULT_SCROLL,
        SELECT_PRIZE_SCROLL,
        MAX,
        NULL = -1
    }
    private enum eSprite {
        WindowBase,
        TextSlash,
        MAX,
        NULL = -1
    }
    private enum eText {
        TITLE,
        SUB_TITLE,
        MESSAGE,
        MAX
    }
    /// <summary>
    /// Per-frame report to the owner: whether input is still free, the current state, a one-frame
    /// condition and whether 3D controls or parent input should change.
    /// </summary>
    public class ConnectData {
        public bool m_InputEnable;
        public eProcess m_Process;
        public eCondition m_Condition;
        public bool m_EnableControl3D;
        public bool m_DisableParentInput;
        public int m_GetAchievementID;
        /// <summary>
        /// Starts in the same cleared state that UpdateInput resets it to each frame.
        /// </summary>
        public ConnectData() {
            Clear();
        }
        public void Clear() {
            m_InputEnable = false;
            m_Process = eProcess.NULL;
            m_Condition = eCondition.NULL;
            m_EnableControl3D = false;
            m_DisableParentInput = false;
        }
        /// <summary>
        /// Called last in UpdateInput, so it holds the input flag and state as they were after the
        /// state's update.
        /// </summary>
        public void Set(bool input, eProcess proc) {
            m_InputEnable = input;
            m_Process = proc;
        }
    }
    public enum eCondition {
        BACK_SCENE,
        CHANGE_PROCESS,
        GET_ACHIEVEMENT,
        MAX,
        NULL = -1
    }
}
