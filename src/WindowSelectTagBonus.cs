/*
 * Presents a paged window in which the player spreads a pool of points over eight bonus
 * parameters, four rows per page, and then confirms the result through a yes/no dialog. Init
 * builds the sprites, buttons, texts, number displays, confirm window and camera, and Open resets
 * the counts. Update then drives a WAIT, OPEN, SELECT, MESSAGE, CLOSE state machine that mostly
 * waits on animations. Button handling runs only when the caller invokes UpdateInput each frame,
 * and the outcome is published through ConnectData, IsDecide and GetSelectAssignNum.
 * AddSelectAssignPoint and AddSelectPage hold the counting and paging rules and switch arrow
 * visibility.
 */
using UnityEngine;

public class WindowSelectTagBonus : MonoBehaviour
{
    /// <summary>
    /// States driven by Update. WAIT idles after Init or after closing, OPEN and CLOSE wait for
    /// animations 0 and 3 of the center sprite, SELECT takes point input and MESSAGE shows the
    /// confirmation dialog. NULL is the state before Init, in which Update does nothing.
    /// </summary>
    public enum eProcess
    {
        WAIT,
        OPEN,
        SELECT,
        MESSAGE,
        CLOSE,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Indices into m_SpriteInit, built from m_SpriteLayout. START aliases SELECT_WINDOW_TOP at 0.
    /// The three window entries feed m_Sprite directly, and the five NUMBER_ entries, starting at
    /// 3, anchor the eNumber displays in the same order, which Init reaches as i + 3.
    /// </summary>
    private enum eLayout
    {
        START = 0,
        SELECT_WINDOW_TOP = 0,
        SELECT_WINDOW_CENTER,
        SELECT_WINDOW_BOTTOM,

        NUMBER_REMAIN_ASSIGN_NUM,
        NUMBER_SELECT_ASSIGN_NUM_00,
        NUMBER_SELECT_ASSIGN_NUM_01,
        NUMBER_SELECT_ASSIGN_NUM_02,
        NUMBER_SELECT_ASSIGN_NUM_03,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Window frame pieces; each index equals its eLayout entry. CENTER becomes the parent of
    /// nearly every other selection element, so transforms applied to it carry the whole selection
    /// screen.
    /// </summary>
    private enum eSprite
    {
        SELECT_WINDOW_TOP = 0,
        SELECT_WINDOW_CENTER,
        SELECT_WINDOW_BOTTOM,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Order matters here. Each row's minus and plus arrows sit at 2*row and 2*row + 1, which
    /// UpdateSelect relies on, and SetDispSelect and ClearDraw show or hide buttons by index
    /// ranges. In this order, each button also takes two consecutive entries of m_BtnSpriteInit.
    /// </summary>
    private enum eButton
    {
        SELECT_ASSIGN_NUM_00_L = 0,
        SELECT_ASSIGN_NUM_00_R,

        SELECT_ASSIGN_NUM_01_L,
        SELECT_ASSIGN_NUM_01_R,

        SELECT_ASSIGN_NUM_02_L,
        SELECT_ASSIGN_NUM_02_R,

        SELECT_ASSIGN_NUM_03_L,
        SELECT_ASSIGN_NUM_03_R,

        CHANGE_PAGE_L,
        CHANGE_PAGE_R,

        SELECT_OK,
        SELECT_CANCEL,

        CONFIRM_NO,
        CONFIRM_YES,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Order matters here. Indices up to SELECT_ASSIGN_EXPLAIN_UP_STANDARD_SKILL are parented to
    /// the window center in Init, the two CONFIRM_ entries go under the message window, and
    /// SetDispSelect shows the range TITLE through WARNING in one loop. The four-slot groups map to
    /// page rows 0 to 3.
    /// </summary>
    private enum eText
    {
        SELECT_ASSIGN_TITLE = 0,

        SELECT_ASSIGN_REMAIN_POINT,

        SELECT_ASSIGN_BONUS_NAME_00,

        SELECT_ASSIGN_BONUS_NAME_01,

        SELECT_ASSIGN_BONUS_NAME_02,

        SELECT_ASSIGN_BONUS_NAME_03,

        SELECT_ASSIGN_BONUS_NOW_PARAM_00,

        SELECT_ASSIGN_BONUS_NOW_PARAM_01,

        SELECT_ASSIGN_BONUS_NOW_PARAM_02,

        SELECT_ASSIGN_BONUS_NOW_PARAM_03,

        SELECT_ASSIGN_BONUS_MAX_00,

        SELECT_ASSIGN_BONUS_MAX_01,

        SELECT_ASSIGN_BONUS_MAX_02,

        SELECT_ASSIGN_BONUS_MAX_03,

        SELECT_ASSIGN_WARNING,

        SELECT_ASSIGN_EXPLAIN_UP_STANDARD_SKILL,


        CONFIRM_QUESTION,

        CONFIRM_MESSAGE,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Number displays; entry i uses m_NumberSpriteLayout[i] and layout entry i + 3.
    /// SELECT_ASSIGN_NUM_00 to _03 show the counts of the four rows of the current page, not of
    /// fixed parameters.
    /// </summary>
    private enum eNumber
    {
        REMAIN_ASSIGN_NUM = 0,

        SELECT_ASSIGN_NUM_00,

        SELECT_ASSIGN_NUM_01,

        SELECT_ASSIGN_NUM_02,

        SELECT_ASSIGN_NUM_03,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// The eight assignable parameters: indices 0 to 3 form page 0 and 4 to 7 form page 1. The name
    /// and value tables in SetDispSelect and ChangeDispSelect list entries in this order, and only
    /// STAMINA and GUTS have an upper-limit check.
    /// </summary>
    public enum eParam
    {
        STAMINA,
        GUTS,
        TECHNIC,
        TWO_PLATOONS,
        LASTING_NECK,
        LASTING_ARM,
        LASTING_WAIST,
        LASTING_LEG,

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Values for ConnectData.m_Condition. INPUT_BUTTON is set only during the UpdateInput call in
    /// which cancel is pressed or a YES confirmation completes.
    /// </summary>
    public enum eCondition
    {
        CHANGE_PROCESS = 0,             // 処理に合わせて変化するコンディション.

        INPUT_BUTTON,            // ボタン入力.

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Identifies which button produced the INPUT_BUTTON condition: SELECT_OK is reported after the
    /// dialog's YES has closed it, SELECT_CANCEL when the cancel button is pressed.
    /// </summary>
    public enum eInput
    {
        SELECT_OK = 0,          // 決定.

        SELECT_CANCEL,          // キャンセル.

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Layout data for the window sprites and for the anchors of the number displays, read through
    /// eLayout indices.
    /// </summary>
    [SerializeField]
    TextAsset m_SpriteLayout = null;
    /// <summary>
    /// Layout data for all buttons; Init consumes two consecutive entries per button.
    /// </summary>
    [SerializeField]
    TextAsset m_BtnSpriteLayout = null;
    /// <summary>
    /// One layout per eNumber entry, in eNumber order. The length must match eNumber.MAX because
    /// Init reads an entry for every display.
    /// </summary>
    [SerializeField]
    TextAsset[] m_NumberSpriteLayout = new TextAsset[(int)eNumber.MAX] { null, null, null, null, null };

    /// <summary>
    /// Prefab that must carry a WindowCommon component; its instance becomes the confirmation
    /// dialog.
    /// </summary>
    [SerializeField]
    GameObject m_WindowCommonPrefab = null;
    /// <summary>
    /// Prefab that must carry a Camera. Its GameObject is switched on by SetDispSelect and off by
    /// ClearDraw.
    /// </summary>
    [SerializeField]
    GameObject m_WindowCamera4Prefab = null;

    /// <summary>
    /// Rows per page. Open computes the page count with integer division, 8 / 4 = 2, and the
    /// per-row buttons, texts and numbers each have exactly four slots, so changing this value
    /// needs matching enum entries.
    /// </summary>
    private const int PAGE_PARAM_NUM = 4;

    /// <summary>
    /// Parents created in Awake: m_Gui holds the sprites and numbers, and m_Btn holds the buttons
    /// until Init reparents them.
    /// </summary>
    GameObject m_Gui = null;
    GameObject m_Btn = null;
    GameSpriteMan.SpriteInit[] m_SpriteInit = null;
    GameSprite2D[] m_Sprite = null;
    GameSpriteMan.SpriteInit[] m_BtnSpriteInit = null;
    GameButton[] m_Button = null;
    GameFont[] m_Text = null;
    NumberBase[] m_Number = null;
    WindowCommon m_WindowMessage = null;
    Camera m_WindowCamera = null;

    GameSpriteMan.eLayer m_InitLayer = GameSpriteMan.eLayer.FRONT;
    /// <summary>
    /// When true, the cancel button is shown and the warning text is hidden.
    /// </summary>
    bool m_EnableCancelFlag = false;

    eParam m_SelectParam = eParam.NULL;
    /// <summary>
    /// m_TotalAssignMax is the pool given to Open. AddSelectAssignPoint keeps the sum of
    /// m_SelectAssignNum at or below it and sets m_RemainAssignNum to the pool minus that sum,
    /// never below 0.
    /// </summary>
    int m_TotalAssignMax = 0;
    int m_RemainAssignNum = 0;
    /// <summary>
    /// Assigned counts per parameter, indexed by eParam across both pages.
    /// </summary>
    int[] m_SelectAssignNum = new int[(int)eParam.MAX];
    /// <summary>
    /// Set from UpdateInput's argument on each call and cleared as soon as a button press or hold
    /// consumes that call's input, which stops a second action in the same call.
    /// </summary>
    bool m_InputEnable = false;
    bool m_DisableInput = false;
    /// <summary>
    /// True only after the dialog's YES was pressed; NO and cancel reset it.
    /// </summary>
    bool m_YesFlag = false;

    /// <summary>
    /// m_SelectPage is the zero-based page, and m_PageParamIndex is its first eParam index, page *
    /// 4.
    /// </summary>
    int m_SelectPage = 0;
    int m_MaxPageNum = 1;
    int m_PageParamIndex = 0;
    /// <summary>
    /// Whether the page arrows are shown; UpdateSelect restarts their animation only while these
    /// are true.
    /// </summary>
    bool m_EnablePageLeft = false;
    bool m_EnablePageRight = false;
    /// <summary>
    /// Arrow availability per parameter, set by AddSelectAssignPoint. The arrays are indexed by
    /// absolute eParam, so the values for the hidden page survive page changes.
    /// </summary>
    bool[] m_EnableLeft = new bool[(int)eParam.MAX];
    bool[] m_EnableRight = new bool[(int)eParam.MAX];

    eProcess m_Process = eProcess.NULL;
    /// <summary>
    /// Result channel that the caller reads after UpdateInput.
    /// </summary>
    ConnectData m_Connect = null;

    // 基本処理.

    private void Awake()
    {
        // Resets all state and creates the GUI and BTN children that Init uses as parents, so Init
        // must run after Awake. m_Connect is created here and reused for the component's lifetime.
        m_InitLayer = GameSpriteMan.eLayer.FRONT;
        m_EnableCancelFlag = false;

        m_SelectParam = eParam.NULL;
        m_TotalAssignMax = 0;
        m_RemainAssignNum = 0;
        m_SelectAssignNum = new int[(int)eParam.MAX];
        for (int i = 0; i < (int)eParam.MAX; i++)
        {
            m_SelectAssignNum[i] = 0;
        }
        m_InputEnable = false;
        m_DisableInput = false;
        m_YesFlag = false;

        m_SelectPage = 0;
        m_MaxPageNum = 1;
        m_PageParamIndex = 0;
        m_EnablePageLeft = false;
        m_EnablePageRight = false;
        m_EnableLeft = new bool[(int)eParam.MAX];
        m_EnableRight = new bool[(int)eParam.MAX];
        for (int i = 0; i < (int)eParam.MAX; i++)
        {
            m_EnableLeft[i] = false;
            m_EnableRight[i] = false;
        }

        m_Process = eProcess.NULL;
        m_Connect = new ConnectData();

        m_Gui = new GameObject("GUI");
        m_Gui.transform.parent = this.transform;

        m_Btn = new GameObject("BTN");
        m_Btn.transform.parent = this.transform;
    }

    private void Update()
    {
        // Only animation-driven steps run here; button input is handled separately by UpdateInput.
        switch (m_Process)
        {
            case eProcess.WAIT:
                {
                    UpdateWait();
                }
                break;
            case eProcess.OPEN:
                {
                    UpdateOpen();
                }
                break;
            case eProcess.SELECT:
                {
                    UpdateSelect();
                }
                break;
            case eProcess.MESSAGE:
                {
                    UpdateMessage();
                }
                break;
            case eProcess.CLOSE:
                {
                    UpdateClose();
                }
                break;
        }
    }

    // 生成.

    public void Init(GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.FRONT, int point = 1, bool cancel = false, bool open = true)
    {
        // Builds every display object, hides them all with ClearDraw and enters WAIT. With open
        // true it immediately calls Open(point); otherwise the caller must call Open later. The
        // serialized layouts and prefabs must be assigned in the inspector beforehand.
        m_InitLayer = layer;
        m_EnableCancelFlag = cancel;

        // スプライトを生成.
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            // Sprite i takes layout entry i, which matches eSprite to the first three eLayout
            // entries.
            int lay = i + 0;
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[lay], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_Sprite[i].SetLayer(m_InitLayer);
        }

        // ボタンを生成.
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
        // Animation frame counts per button. Each button consumes count + 1 layout entries, so
        // with every count at 1, button i starts at entry 2 * i; for example, SELECT_OK (10)
        // starts at entry 20.
        int[] buttonAnimeNum = new int[(int)eButton.MAX]
        {
            1,  //SELECT_ASSIGN_NUM_00_L

            1,  //SELECT_ASSIGN_NUM_00_R


            1,  //SELECT_ASSIGN_NUM_01_L

            1,  //SELECT_ASSIGN_NUM_01_R


            1,  //SELECT_ASSIGN_NUM_02_L

            1,  //SELECT_ASSIGN_NUM_02_R


            1,  //SELECT_ASSIGN_NUM_03_L

            1,  //SELECT_ASSIGN_NUM_03_R

            1,  //CHANGE_PAGE_L

            1,  //CHANGE_PAGE_R

            1,  //SELECT_OK

            1,  //SELECT_CANCEL


            1,  //CONFIRM_NO

            1   //CONFIRM_YES
        };
        // Running offset into m_BtnSpriteInit. It must advance by exactly what each Create
        // consumed, or later buttons read the wrong sprites.
        int spriteIndex = 0;
        m_Button = new GameButton[(int)eButton.MAX];
        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, buttonAnimeNum[i] + 1, spriteIndex, m_Btn.transform, null);
            m_Button[i].SetLayer(m_InitLayer);
            spriteIndex += buttonAnimeNum[i] + 1;
        }

        // テキストを生成.
        m_Text = new GameFont[(int)eText.MAX];
        // Text settings in eText order. Each position is passed through
        // GameScreenMan.GetDistance2D, and the result becomes the text's local position.
        MenuCommon.InitTextParam[] initTextParam = new MenuCommon.InitTextParam[(int)eText.MAX]
         {
            new MenuCommon.InitTextParam(true,new Vector3(0.0f,-242.0f,-0.1f),0.85f,0.7f,TextAnchor.MiddleCenter,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0), //SELECT_ASSIGN_TITLE

            new MenuCommon.InitTextParam(true,new Vector3(190.0f,-190.0f,-0.1f),0.7f,0.7f,TextAnchor.MiddleCenter,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0), //SELECT_ASSIGN_REMAIN_POINT

            new MenuCommon.InitTextParam(true,new Vector3(-384.0f,-128.0f,-0.1f),0.8f,0.7f,TextAnchor.MiddleLeft,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),  //SELECT_ASSIGN_BONUS_NAME_00

            new MenuCommon.InitTextParam(true,new Vector3(-384.0f,-48.0f,-0.1f),0.8f,0.7f,TextAnchor.MiddleLeft,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),   //SELECT_ASSIGN_BONUS_NAME_01

            new MenuCommon.InitTextParam(true,new Vector3(-384.0f,32.0f,-0.1f),0.8f,0.7f,TextAnchor.MiddleLeft,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),    //SELECT_ASSIGN_BONUS_NAME_02

            new MenuCommon.InitTextParam(true,new Vector3(-384.0f,112.0f,-0.1f),0.8f,0.7f,TextAnchor.MiddleLeft,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),  //SELECT_ASSIGN_BONUS_NAME_03


            new MenuCommon.InitTextParam(true,new Vector3(253.0f,-128.0f,-0.1f),0.75f,0.7f,TextAnchor.MiddleRight,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),  //SELECT_ASSIGN_BONUS_NOW_PARAM_00

            new MenuCommon.InitTextParam(true,new Vector3(253.0f,-48.0f,-0.1f),0.75f,0.7f,TextAnchor.MiddleRight,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),    //SELECT_ASSIGN_BONUS_NOW_PARAM_01

            new MenuCommon.InitTextParam(true,new Vector3(253.0f,32.0f,-0.1f),0.75f,0.7f,TextAnchor.MiddleRight,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),     //SELECT_ASSIGN_BONUS_NOW_PARAM_02

            new MenuCommon.InitTextParam(true,new Vector3(253.0f,112.0f,-0.1f),0.75f,0.7f,TextAnchor.MiddleRight,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),   //SELECT_ASSIGN_BONUS_NOW_PARAM_03


            new MenuCommon.InitTextParam(true,new Vector3(178.0f,-75.0f,-0.1f),0.7f,0.7f,TextAnchor.MiddleCenter,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),       //SELECT_ASSIGN_BONUS_MAX_00

            new MenuCommon.InitTextParam(true,new Vector3(178.0f,5.0f,-0.1f),0.7f,0.7f,TextAnchor.MiddleCenter,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),         //SELECT_ASSIGN_BONUS_MAX_01

            new MenuCommon.InitTextParam(true,new Vector3(178.0f,85.0f,-0.1f),0.7f,0.7f,TextAnchor.MiddleCenter,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),        //SELECT_ASSIGN_BONUS_MAX_02

            new MenuCommon.InitTextParam(true,new Vector3(178.0f,165.0f,-0.1f),0.7f,0.7f,TextAnchor.MiddleCenter,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),     //SELECT_ASSIGN_BONUS_MAX_03


            new MenuCommon.InitTextParam(true,new Vector3(0.0f,164.0f,-0.1f),0.6f,0.6f,TextAnchor.MiddleCenter,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),         //SELECT_ASSIGN_WARNING

            new MenuCommon.InitTextParam(true,new Vector3(-350f,69.0f,-0.1f),0.55f,0.6f,TextAnchor.MiddleLeft,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),    //SELECT_ASSIGN_EXPLAIN_UP_STANDARD_SKILL

            new MenuCommon.InitTextParam(true,new Vector3(0.0f,0.0f,-0.1f),0.6f,0.55f,TextAnchor.MiddleCenter,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0),        //CONFIRM_QUESTION

            new MenuCommon.InitTextParam(true,new Vector3(0.0f,0.0f,-0.1f),0.6f,0.7f,TextAnchor.MiddleCenter,m_InitLayer,string.Empty,GameFontMan.eFontType.JAPANESE,0)        //CONFIRM_MESSAGE
        };
        for (int i = 0; i < (int)eText.MAX; i++)
        {
            Vector3 intScreenPos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(initTextParam[i].m_Position.x, initTextParam[i].m_Position.y, initTextParam[i].m_Position.z);
            Transform parent = null;
            // Texts up to the explanation line are parented to the window center. The two confirm
            // texts start unparented and are moved under the message window later in Init.
            if (i <= (int)eText.SELECT_ASSIGN_EXPLAIN_UP_STANDARD_SKILL)
            {
                parent = m_Sprite[(int)eSprite.SELECT_WINDOW_CENTER].transform;
            }
            m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0.0f, 0.0f, initTextParam[i].m_Text, null);
            m_Text[i].SetSize(initTextParam[i].m_Size);
            m_Text[i].SetVisible(initTextParam[i].m_Visible);
            m_Text[i].SetLineSpacing(initTextParam[i].m_LineSpace);
            m_Text[i].SetAnchor(initTextParam[i].m_Anchor);
            m_Text[i].gameObject.layer = (int)initTextParam[i].m_Layer;
            m_Text[i].transform.parent = parent;
            m_Text[i].transform.localPosition = intScreenPos;
            m_Text[i].transform.localScale = Vector3.one;
            // Names each text object after its eText entry.
            m_Text[i].transform.name = "GAME_FONT_" + ((eText)i).ToString();
        }

        // 数値を生成.
        NumberBase.InitParam[] numberBaseInitParam = new NumberBase.InitParam[(int)eNumber.MAX]
        {
            new NumberBase.InitParam(m_RemainAssignNum, 2, NumberBase.ePivot.CENTER_DISP, false, false, false, 30.0f, 30.0f, false, 0.0f),
            new NumberBase.InitParam(m_SelectAssignNum[0], 2, NumberBase.ePivot.LEFT_DISP, false, false, false, 30.0f, 30.0f, false, 0.0f),
            new NumberBase.InitParam(m_SelectAssignNum[1], 2, NumberBase.ePivot.LEFT_DISP, false, false, false, 30.0f, 30.0f, false, 0.0f),
            new NumberBase.InitParam(m_SelectAssignNum[2], 2, NumberBase.ePivot.LEFT_DISP, false, false, false, 30.0f, 30.0f, false, 0.0f),
            new NumberBase.InitParam(m_SelectAssignNum[3], 2, NumberBase.ePivot.LEFT_DISP, false, false, false, 30.0f, 30.0f, false, 0.0f)
        };
        // Initial values come from the counts, which are all zero here because Awake cleared them
        // and Open has not yet run; Open refreshes the displays through SetDispSelect.
        m_Number = new NumberBase[(int)eNumber.MAX];
        for (int i = 0; i < (int)eNumber.MAX; i++)
        {
            // Number i is anchored to layout entry i + 3: REMAIN_ASSIGN_NUM at
            // NUMBER_REMAIN_ASSIGN_NUM (3) and SELECT_ASSIGN_NUM_03 at 7.
            int lay = i + 3;
            GameSpriteMan.SpriteInit[] spriteLayout = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i], -1);
            m_Number[i] = NumberBase.Initialize(m_SpriteInit[lay], m_Gui.transform, spriteLayout, numberBaseInitParam[i]);
            m_Number[i].SetLayer((int)m_InitLayer);
        }

        // 確認ウィンドウを生成.
        AnimationClip windowInAnime    = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
        // Clips for the dialog's in and out transitions, handed to the WindowCommon instance
        // below.
        AnimationClip windowOutAnime   = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
        // The dialog is a separate instance that is not parented to this component. Its root later
        // receives the confirm texts and buttons.
        GameObject copyWindowComm      = Instantiate(m_WindowCommonPrefab) as GameObject;
        m_WindowMessage                = copyWindowComm.GetComponent<WindowCommon>();
        m_WindowMessage.Init(m_InitLayer , false , windowInAnime , windowOutAnime , 9.0f);

        // 親子関係を設定.
        Transform parent1 = m_Sprite[(int)eSprite.SELECT_WINDOW_CENTER].transform;
        // All selection-screen parts except the confirm ones are placed under the center sprite,
        // so transforms applied to it carry them along.
        m_Sprite[(int)eSprite.SELECT_WINDOW_TOP].transform.parent = parent1;
        m_Sprite[(int)eSprite.SELECT_WINDOW_BOTTOM].transform.parent = parent1;

        m_Button[(int)eButton.SELECT_ASSIGN_NUM_00_L].transform.parent = parent1;
        m_Button[(int)eButton.SELECT_ASSIGN_NUM_00_R].transform.parent = parent1;

        m_Button[(int)eButton.SELECT_ASSIGN_NUM_01_L].transform.parent = parent1;
        m_Button[(int)eButton.SELECT_ASSIGN_NUM_01_R].transform.parent = parent1;

        m_Button[(int)eButton.SELECT_ASSIGN_NUM_02_L].transform.parent = parent1;
        m_Button[(int)eButton.SELECT_ASSIGN_NUM_02_R].transform.parent = parent1;

        m_Button[(int)eButton.SELECT_ASSIGN_NUM_03_L].transform.parent = parent1;
        m_Button[(int)eButton.SELECT_ASSIGN_NUM_03_R].transform.parent = parent1;

        m_Button[(int)eButton.CHANGE_PAGE_L].transform.parent = parent1;
        m_Button[(int)eButton.CHANGE_PAGE_R].transform.parent = parent1;

        m_Button[(int)eButton.SELECT_OK].transform.parent = parent1;
        m_Button[(int)eButton.SELECT_CANCEL].transform.parent = parent1;


        m_Number[(int)eNumber.REMAIN_ASSIGN_NUM].transform.parent = parent1;

        m_Number[(int)eNumber.SELECT_ASSIGN_NUM_00].transform.parent = parent1;

        m_Number[(int)eNumber.SELECT_ASSIGN_NUM_01].transform.parent = parent1;

        m_Number[(int)eNumber.SELECT_ASSIGN_NUM_02].transform.parent = parent1;

        m_Number[(int)eNumber.SELECT_ASSIGN_NUM_03].transform.parent = parent1;


        // The confirm buttons and texts follow the dialog's root instead, so they move with the
        // dialog.
        Transform parent2 = m_WindowMessage.GetRootTransform();
        m_Button[(int)eButton.CONFIRM_NO].transform.parent = parent2;
        m_Button[(int)eButton.CONFIRM_YES].transform.parent = parent2;

        m_Text[(int)eText.CONFIRM_QUESTION].transform.parent = parent2;
        m_Text[(int)eText.CONFIRM_MESSAGE].transform.parent = parent2;

        // カメラを生成.
        GameObject copyWindowCam = Instantiate(m_WindowCamera4Prefab) as GameObject;
        // The camera is active only while the selection display is up.
        m_WindowCamera = copyWindowCam.GetComponent<Camera>();
        copyWindowCam.transform.parent = this.transform;

        // 描画状態を更新.
        ClearDraw();

        // Everything starts hidden and in WAIT, the only state that Open accepts.
        m_Process = eProcess.WAIT;
        if (open)
        {
            Open(point);
        }
    }

    public bool Open(int point = 1, bool anime = true)
    {
        // Open works only from WAIT. A second call while the window is up returns false and leaves
        // the counts untouched.
        if (m_Process != eProcess.WAIT)
        {
            return false;
        }

        // A non-positive pool is only logged and the window still opens. Each row's cap is then 0,
        // so every plus arrow hides and the remaining count shows 0.
        if (point <= 0)
        {
            Debug.LogWarning("Disable assign point : " + point);
        }
        m_SelectPage = 0;
        // Integer division: 8 parameters / 4 rows gives 2 pages.
        m_MaxPageNum = (((int)eParam.MAX) / PAGE_PARAM_NUM);
        m_PageParamIndex = m_SelectPage * PAGE_PARAM_NUM;
        m_SelectParam = eParam.NULL;
        m_TotalAssignMax = point;
        m_RemainAssignNum = point;
        for (int i = 0; i < (int)eParam.MAX; i++)
        {
            m_SelectAssignNum[i] = 0;
        }
        // SetDispSelect runs first so the rows show page 0. The two steps below then hide arrows
        // that cannot be used.
        SetDispSelect();

        // ページ送りを確認する.
        {
            // Adding 0 only clamps the page and sets the page-arrow visibility: on page 0 of 2,
            // the left arrow hides and the right arrow shows.
            int addPage = 0;
            AddSelectPage(addPage);
        }

        // 割り振り値を確認する.
        for (int i = 0; i < PAGE_PARAM_NUM; i++)
        {
            // Adding 0 recomputes each visible row's cap and arrows and, because button is true,
            // the OK button state.
            int type = m_PageParamIndex + i;
            AddSelectAssignPoint(type, 0, true);
        }

        if (anime)
        {
            // Animation 0 of the center sprite is the opening, and UpdateOpen waits until it
            // stops. With anime false nothing is started, and UpdateOpen moves on as soon as
            // IsAnim(0) reports false.
            int id = (int)eSprite.SELECT_WINDOW_CENTER;
            m_Sprite[id].AnimPlay(0);
            m_Sprite[id].AnimSample();
        }

        m_Process = eProcess.OPEN;
        return true;
    }

    public bool Close()
    {
        // Close is accepted only from SELECT or MESSAGE. It starts animation 3 of the center
        // sprite, and UpdateClose hides everything and returns to WAIT once that animation ends.
        if (m_Process != eProcess.SELECT && m_Process != eProcess.MESSAGE)
        {
            return false;
        }

        int id = (int)eSprite.SELECT_WINDOW_CENTER;
        m_Sprite[id].AnimPlay(3);
        m_Sprite[id].AnimSample();

        m_Process = eProcess.CLOSE;
        return true;
    }

    public bool UpdateInput(bool enable = true)
    {
        // Clear runs first, so m_Condition is NULL again on every call unless this call sets it.
        // m_Input and m_AssignNum are not cleared and keep their last values.
        m_Connect.Clear();

        if (m_Process != eProcess.SELECT && m_Process != eProcess.MESSAGE)
        {
            return false;
        }

        m_InputEnable = enable;
        switch (m_Process)
        {
            case eProcess.SELECT:
                {
                    UpdateInputSelect();
                }
                break;
            case eProcess.MESSAGE:
                {
                    UpdateInputMessage();
                }
                break;
        }
        // The recorded process is the one after handling, so a call that cancels or completes a
        // confirmation reports CLOSE.
        m_Connect.Set(m_InputEnable, m_Process);
        // True when input was allowed and a button consumed it during this call, including a press
        // merely held on OK, cancel or a confirm button. False when input was disabled or nothing
        // reacted.
        return (enable && !m_InputEnable);
    }

    public ConnectData GetConnectData()
    {
        // Returns the shared instance, which every UpdateInput call refills.
        return m_Connect;
    }

    public void Finish()
    {
    }

    public void SetActiveObject(bool active)
    {
        // Deactivating the GameObject also stops Unity from calling Update, so the OPEN and CLOSE
        // phases stop advancing.
        this.gameObject.SetActive(active);
    }

    public bool IsOpen()
    {
        // Every state other than WAIT counts as open, including the OPEN and CLOSE animation
        // phases.
        return (m_Process == eProcess.WAIT) ? false : true;
    }

    public bool IsDecide()
    {
        return m_YesFlag;
    }

    public int[] GetSelectAssignNum()
    {
        // Returns the live array, not a copy, so changes made by the caller alter the window's
        // counts. ConnectData.m_AssignNum instead receives an element-by-element copy on
        // confirmation.
        return m_SelectAssignNum;
    }

    // プロセス.

    private void UpdateWait()
    {
    }

    private void UpdateOpen()
    {
        // Moves to SELECT once the center sprite no longer plays animation 0; button input is
        // accepted only from then on.
        bool anime = false;

        // ウィンドウを開く.
        int id = (int)eSprite.SELECT_WINDOW_CENTER;
        anime = !m_Sprite[id].IsAnim(0) ? true : false;

        if (anime)
        {
            m_Process = eProcess.SELECT;
        }
    }

    /// <summary>
    /// Keeps the usable arrows animating by restarting animation 0 whenever it has stopped on an
    /// arrow whose direction is allowed. Row i of the page uses buttons 2*i and 2*i + 1 and the
    /// availability flags of parameter m_PageParamIndex + i.
    /// </summary>
    private void UpdateSelect()
    {
        // ページ送りをした際の再びスピン処理.
        if (m_EnablePageLeft && !m_Button[(int)eButton.CHANGE_PAGE_L].IsAnim(0))
        {
            m_Button[(int)eButton.CHANGE_PAGE_L].AnimPlay(0);
        }
        if (m_EnablePageRight && !m_Button[(int)eButton.CHANGE_PAGE_R].IsAnim(0))
        {
            m_Button[(int)eButton.CHANGE_PAGE_R].AnimPlay(0);
        }

        for (int i = 0; i < PAGE_PARAM_NUM; i++)
        {
            int type = m_PageParamIndex + i;
            int leftId = (i * 2) + 0;
            int rightId = (i * 2) +1;

            if (m_EnableLeft[type] && !m_Button[leftId].IsAnim(0))
            {
                m_Button[leftId].AnimPlay(0);
            }

            if (m_EnableRight[type] && !m_Button[(rightId)].IsAnim(0))
            {
                m_Button[(rightId)].AnimPlay(0);
            }
        }
    }

    private void UpdateMessage()
    {
    }

    private void UpdateClose()
    {
        bool anime = false;

        // ウィンドウを閉じる.
        int id = (int)eSprite.SELECT_WINDOW_CENTER;
        anime = !m_Sprite[id].IsAnim(3) ? true : false;

        // When animation 3 has finished, ClearDraw hides every part, and WAIT lets Open be called
        // again.
        if (anime)
        {
            ClearDraw();
            m_Process = eProcess.WAIT;
        }
    }

    // 表示.

    private void SetDispSelect()
    {
        // Shows the selection screen and fills its texts and numbers for the current page. Open
        // calls it; page changes use ChangeDispSelect instead, which leaves visibility alone apart
        // from the explanation line.
        for (int i = (int)eSprite.SELECT_WINDOW_TOP; i <= (int)eSprite.SELECT_WINDOW_BOTTOM; i++)
        {
            m_Sprite[i].gameObject.SetActive(true);
        }

        // Buttons 0 to 10 are the eight row arrows, the two page arrows and OK. All are shown
        // here, and AddSelectPage and AddSelectAssignPoint later hide those that are not usable.
        for (int i = (int)eButton.SELECT_ASSIGN_NUM_00_L; i <= (int)eButton.SELECT_OK; i++)
        {
            m_Button[i].SetVisible(true);
        }
        if (m_EnableCancelFlag)
        {
            m_Button[(int)eButton.SELECT_CANCEL].SetVisible(true);
        }


        // Covers TITLE through WARNING, indices 0 to 14. The explanation line is handled below,
        // and the confirm texts are left to SetDispMessage.
        for (int i = (int)eText.SELECT_ASSIGN_TITLE; i <= (int)eText.SELECT_ASSIGN_WARNING; i++)
        {
            m_Text[i].SetVisible(true);
        }


        string textSelectAssignTitle = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_PLEASE_SELECT_UP_PARAM);

        string textSelectAssignRemainPoint = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_ASSIGN_REMAIN_POINT);

        m_Text[(int)eText.SELECT_ASSIGN_TITLE].SetText(textSelectAssignTitle);
        m_Text[(int)eText.SELECT_ASSIGN_REMAIN_POINT].SetText(textSelectAssignRemainPoint);

        string[] textSelectAssignBonusName = new string[(int)eParam.MAX]
        {
            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_STAMINA_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_GUTS_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_SKILL_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_TWO_PLATOONS_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_LASTING_NECK_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_LASTING_ARM_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_LASTING_WAIST_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_LASTING_LEG_ADD)
        };
        // Row col shows parameter m_PageParamIndex + col; for example, row 1 on page 1 shows
        // parameter 5.
        for (int i = (int)eText.SELECT_ASSIGN_BONUS_NAME_00; i <= (int)eText.SELECT_ASSIGN_BONUS_NAME_03; i++)
        {
            int col = i - (int)eText.SELECT_ASSIGN_BONUS_NAME_00;
            int type = m_PageParamIndex + col;
            m_Text[i].SetText(textSelectAssignBonusName[type]);
        }

        int textExpID = (int)eText.SELECT_ASSIGN_EXPLAIN_UP_STANDARD_SKILL;
        // The explanation line appears, in red, only on page 0.
        if (m_PageParamIndex == 0)
        {
            m_Text[textExpID].SetVisible(true);
            m_Text[textExpID].SetColor(1.0f, 0.0f, 0.0f, 1.0f);
        }
        else
        {
            m_Text[textExpID].SetVisible(false);
        }

        // Current bonus values from UserData, in eParam order. Each row shows its value followed
        // by a plus sign, and the SELECT_ASSIGN_NUM displays show the pending amount separately.
        int[] param = new int[(int)eParam.MAX]
        {
            MonoSingleton<UserData>.instance.TagBonusStaminaPoint,

            MonoSingleton<UserData>.instance.TagBonusGutsPoint,

            MonoSingleton<UserData>.instance.TagBonusTechnicPoint,

            MonoSingleton<UserData>.instance.TagBonusTwoPlatoons,

            MonoSingleton<UserData>.instance.TagBonusNeckLastingPoint,

            MonoSingleton<UserData>.instance.TagBonusArmLastingPoint,

            MonoSingleton<UserData>.instance.TagBonusWaistLastingPoint,

            MonoSingleton<UserData>.instance.TagBonusLegLastingPoint
        };

        for (int i = (int)eText.SELECT_ASSIGN_BONUS_NOW_PARAM_00; i <= (int)eText.SELECT_ASSIGN_BONUS_NOW_PARAM_03; i++)
        {
            int type = m_PageParamIndex + (i - (int)eText.SELECT_ASSIGN_BONUS_NOW_PARAM_00);

            string setText = param[type] + " ＋";
            m_Text[i].SetText(setText);
        }

        // 説明文を設定.
        string textExplain = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_EXPLAIN_SKILL_ADD);
        m_Text[textExpID].SetText(textExplain);

        // 注意文を設定.
        int textWarningID = (int)eText.SELECT_ASSIGN_WARNING;
        string textWarning = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_MESSAGE_FAILED_COMMUNICATION);
        m_Text[textWarningID].SetText(textWarning);
        // With cancel enabled, the warning text stays hidden.
        if (m_EnableCancelFlag)
        {
            m_Text[textWarningID].SetVisible(false);
        }

        for (int i = (int)eNumber.REMAIN_ASSIGN_NUM; i <= (int)eNumber.SELECT_ASSIGN_NUM_03; i++)
        {
            m_Number[i].SetVisible(true);
        }

        // The BONUS_MAX texts are not set here; AddSelectAssignPoint fills the STAMINA and GUTS
        // labels when Open rechecks the rows.
        m_Number[(int)eNumber.REMAIN_ASSIGN_NUM].ChangeDisp(m_RemainAssignNum);
        for (int i = 0; i < PAGE_PARAM_NUM; i++)
        {
            int type = m_PageParamIndex + i;
            m_Number[(int)eNumber.SELECT_ASSIGN_NUM_00 + i].ChangeDisp(m_SelectAssignNum[type]);
        }

        m_WindowCamera.gameObject.SetActive(true);
    }

    /// <summary>
    /// Prepares and opens the confirmation dialog. UpdateInputMessage handles its buttons and acts
    /// on the choice once the dialog has closed again.
    /// </summary>
    private void SetDispMessage()
    {

        // メッセージウィンドウを設定する.
        {
            m_WindowMessage.SetPosition(480.0f, 320.0f, -1.0f);
            m_WindowMessage.SetSize(600.0f, 260.0f);
        }

        // 確認.
        {
            int id2 = (int)eText.CONFIRM_QUESTION;
            string confirmMessage = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_QUESTION_FINISH_SELECT);
            m_Text[id2].SetText(confirmMessage);
            m_Text[id2].SetVisible(true);
            m_Text[id2].SetPosition(new Vector2(480.0f, 270.0f));


            int id3 = (int)eText.CONFIRM_MESSAGE;
            string message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_EXPLAIN_FINISH_AFTER_NOT_RETURN);
            m_Text[id3].SetText(message);

            m_Text[id3].SetPosition(new Vector2(480.0f, 350.0f));
            m_Text[id3].SetVisible(true);

            int id4 = (int)eButton.CONFIRM_NO;
            int id5 = (int)eButton.CONFIRM_YES;
            m_Button[id4].SetVisible(true);
            m_Button[id5].SetVisible(true);
            // Both confirm buttons are placed at local XY 0,0 relative to the dialog root.
            MenuCommon.SetGameObjectPosXY(m_Button[id4].transform, 0.0f, 0.0f);
            MenuCommon.SetGameObjectPosXY(m_Button[id5].transform, 0.0f, 0.0f);
        }

        // ウィンドウを開く.
        m_WindowMessage.Open(string.Empty, true);
    }

    private void ClearDraw()
    {
        // Hides every sprite, button, text and number by looping up to the last entry of each
        // enum, then turns the camera off. Enum entries added after those last entries would not
        // be covered by these loops.
        for (int i = 0; i <= (int)eSprite.SELECT_WINDOW_BOTTOM; i++)
        {
            m_Sprite[i].gameObject.SetActive(false);
        }

        for (int i = 0; i <= (int)eButton.CONFIRM_YES; i++)
        {
            m_Button[i].SetVisible(false);
        }

        for (int i = 0; i <= (int)eText.CONFIRM_MESSAGE; i++)
        {
            m_Text[i].SetVisible(false);
        }

        for (int i = 0; i <= (int)eNumber.SELECT_ASSIGN_NUM_03; i++)
        {
            m_Number[i].SetVisible(false);
        }

        m_WindowCamera.gameObject.SetActive(false);
    }

    private void ChangeDispSelect()
    {
        // Refreshes texts and numbers after a page change: the names, explanation, current values,
        // MAX labels and counts for the rows of the new page.
        string[] textSelectAssignBonusName = new string[(int)eParam.MAX]
        {
            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_STAMINA_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_GUTS_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_SKILL_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_TWO_PLATOONS_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_LASTING_NECK_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_LASTING_ARM_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_LASTING_WAIST_ADD),

            MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_SELECT_ITEM_LASTING_LEG_ADD)
        };
        for (int i = (int)eText.SELECT_ASSIGN_BONUS_NAME_00; i <= (int)eText.SELECT_ASSIGN_BONUS_NAME_03; i++)
        {
            int col = i - (int)eText.SELECT_ASSIGN_BONUS_NAME_00;
            int type = m_PageParamIndex + col;
            m_Text[i].SetText(textSelectAssignBonusName[type]);
        }

        int textExpID = (int)eText.SELECT_ASSIGN_EXPLAIN_UP_STANDARD_SKILL;
        if (m_PageParamIndex == 0)
        {
            m_Text[textExpID].SetVisible(true);
            m_Text[textExpID].SetColor(1.0f, 0.0f, 0.0f, 1.0f);
        }
        else
        {
            m_Text[textExpID].SetVisible(false);
        }

        int[] param = new int[(int)eParam.MAX]
        {
            MonoSingleton<UserData>.instance.TagBonusStaminaPoint,

            MonoSingleton<UserData>.instance.TagBonusGutsPoint,

            MonoSingleton<UserData>.instance.TagBonusTechnicPoint,

            MonoSingleton<UserData>.instance.TagBonusTwoPlatoons,

            MonoSingleton<UserData>.instance.TagBonusNeckLastingPoint,

            MonoSingleton<UserData>.instance.TagBonusArmLastingPoint,

            MonoSingleton<UserData>.instance.TagBonusWaistLastingPoint,

            MonoSingleton<UserData>.instance.TagBonusLegLastingPoint
        };

        for (int i = (int)eText.SELECT_ASSIGN_BONUS_NOW_PARAM_00; i <= (int)eText.SELECT_ASSIGN_BONUS_NOW_PARAM_03; i++)
        {
            int type = m_PageParamIndex + (i - (int)eText.SELECT_ASSIGN_BONUS_NOW_PARAM_00);

            string setText = param[type] + " ＋";
            m_Text[i].SetText(setText);
        }

        // ステータス上限値を表示してステータス値上げ制限.

        for (int i = (int)eText.SELECT_ASSIGN_BONUS_MAX_00; i <= (int)eText.SELECT_ASSIGN_BONUS_MAX_03; i++)
        {
            // MAX labels: only STAMINA and GUTS can show one, when UserData's full value for bonus
            // plus pending points reaches 4000 or 200 respectively. Every other row's label is set
            // to an empty string.
            int col = i - (int)eText.SELECT_ASSIGN_BONUS_MAX_00;
            int type = m_PageParamIndex + col;
            int typeGame = type;
            bool nullMax = false;

            if (typeGame == (int)eParam.STAMINA)
            {
                int stamina = MonoSingleton<UserData>.instance.TagBonusStaminaPoint + m_SelectAssignNum[typeGame];
                int maxStamina = MonoSingleton<UserData>.instance.GetTagFullStamina(MonoSingleton<UserData>.instance.TagStaminaPoint, MonoSingleton<UserData>.instance.TagLevel, stamina);
                if (maxStamina >= 4000.0f)
                {
                    nullMax = true;
                }
            }
            if (typeGame == (int)eParam.GUTS)
            {
                int gattsPoint = MonoSingleton<UserData>.instance.TagBonusGutsPoint + m_SelectAssignNum[typeGame];
                int fullGuts = MonoSingleton<UserData>.instance.GetTagFullGuts(MonoSingleton<UserData>.instance.TagMentalPoint, MonoSingleton<UserData>.instance.TagLevel, gattsPoint);
                if (fullGuts >= 200)
                {
                    nullMax = true;
                }
            }

            string setText = string.Empty;
            if (nullMax)
            {
                setText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_MAX);
            }
            m_Text[i].SetText(setText);
        }

        m_Number[(int)eNumber.REMAIN_ASSIGN_NUM].ChangeDisp(m_RemainAssignNum);
        for (int i = 0; i < PAGE_PARAM_NUM; i++)
        {
            int type = m_PageParamIndex + i;
            m_Number[(int)eNumber.SELECT_ASSIGN_NUM_00 + i].ChangeDisp(m_SelectAssignNum[type]);
        }
    }

    // 入力受付.

    private void UpdateInputSelect()
    {
        // 決定.
        for (int i = (int)eButton.SELECT_OK; i <= (int)eButton.SELECT_OK; i++)
        {
            // Checks run in a fixed order: OK, cancel, the page arrows, then each row's minus and
            // plus. The first check that acts clears m_InputEnable, so one call performs at most
            // one action.
            if (m_InputEnable)
            {
                // A completed press on OK opens the confirmation dialog. The points are not
                // published until YES is chosen.
                if (m_Button[i].IsButton())
                {
                    m_InputEnable = false;
                    SetDispMessage();
                    m_Process = eProcess.MESSAGE;

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                    return;
                }
                // A press still held on OK blocks every other button during this call.
                if (m_Button[i].IsDown())
                {
                    m_InputEnable = false;
                    break;
                }
            }
        }

        // キャンセル.
        for (int i = (int)eButton.SELECT_CANCEL; i <= (int)eButton.SELECT_CANCEL; i++)
        {
            if (m_InputEnable)
            {
                // Cancel publishes SELECT_CANCEL with every assigned count reported as 0 and
                // starts closing; m_SelectAssignNum itself keeps the chosen values.
                if (m_Button[i].IsButton())
                {
                    m_InputEnable = false;
                    m_YesFlag = false;
                    m_Connect.m_Condition = eCondition.INPUT_BUTTON;
                    m_Connect.m_Input = eInput.SELECT_CANCEL;
                    for (int k = 0; k < (int)eParam.MAX; k++)
                    {
                        m_Connect.m_AssignNum[k] = 0;
                    }
                    Close();

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                    return;
                }
                if (m_Button[i].IsDown())
                {
                    m_InputEnable = false;
                    break;
                }
            }
        }

        // ページ切り替え.

        // ページ切り替え（左）.
        if (m_InputEnable)
        {
            int id = (int)eButton.CHANGE_PAGE_L;
            // Acts only when a page to the left exists; otherwise the input is not consumed and
            // the later checks still run.
            if (m_Button[id].IsRepeat() && (m_SelectPage > 0))
            {
                m_InputEnable = false;
                int addPage = -1;
                if (AddSelectPage(addPage))
                {
                    // After a real page change, the texts are refreshed, and each new row's arrows
                    // and the OK state are recomputed from the stored counts of those parameters.
                    ChangeDispSelect();

                    for (int i = 0; i < PAGE_PARAM_NUM; i++)
                    {
                        int type = m_PageParamIndex + i;
                        AddSelectAssignPoint(type, 0, true);
                        m_Number[(int)eNumber.SELECT_ASSIGN_NUM_00 + i].ChangeDisp(m_SelectAssignNum[type]);
                    }
                }
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
        }

        // ページ切り替え（右）.
        if (m_InputEnable)
        {
            int id = (int)eButton.CHANGE_PAGE_R;
            // Acts only when m_SelectPage < m_MaxPageNum - 1, which with 2 pages means only from
            // page 0.
            if (m_Button[id].IsRepeat() && (m_SelectPage < (m_MaxPageNum - 1)))
            {
                m_InputEnable = false;
                int addPage = +1;
                if (AddSelectPage(addPage))
                {
                    ChangeDispSelect();

                    
                    for (int i = 0; i < PAGE_PARAM_NUM; i++)
                    {
                        int type = m_PageParamIndex + i;
                        AddSelectAssignPoint(type, 0, true);
                        m_Number[(int)eNumber.SELECT_ASSIGN_NUM_00 + i].ChangeDisp(m_SelectAssignNum[type]);
                    }
                }
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
        }


        // 割り振りポイント量を変動.

        for (int row = 0; row < PAGE_PARAM_NUM; row++)
        {
            // 選択(-1).
            if (m_InputEnable)
            {
                int[] id = { (int)eButton.SELECT_ASSIGN_NUM_00_L, (int)eButton.SELECT_ASSIGN_NUM_01_L, (int)eButton.SELECT_ASSIGN_NUM_02_L, (int)eButton.SELECT_ASSIGN_NUM_03_L };
                if (m_Button[id[row]].IsRepeat())
                {
                    // 選択許可が可能なら→.
                    int type = m_PageParamIndex + row;
                    // Minus acts only on a row holding at least 1 point. At 0 the press is ignored
                    // and does not consume input.
                    if (m_SelectAssignNum[type] >= 1)
                    {
                        m_InputEnable = false;
                        m_SelectParam = (eParam)type;
                        AddSelectAssignPoint(type, -1, true);
                        m_Number[(int)eNumber.REMAIN_ASSIGN_NUM].ChangeDisp(m_RemainAssignNum);
                        m_Number[(int)eNumber.SELECT_ASSIGN_NUM_00 + row].ChangeDisp(m_SelectAssignNum[type]);

                        // 他の項目の選択制限を更新する.
                        for (int i = 0; i < PAGE_PARAM_NUM; i++)
                        {
                            // The other rows of the current page are rechecked with add 0 because
                            // each row's cap is the pool minus the other rows' counts. Freeing a
                            // point raises those caps, so hidden plus arrows can reappear. Rows on
                            // the other page are rechecked when their page is shown.
                            int type2 = m_PageParamIndex + i;
                            if (row == type2)
                            {
                                continue;
                            }
                            AddSelectAssignPoint(type2, 0, false);
                            m_Number[(int)eNumber.SELECT_ASSIGN_NUM_00 + i].ChangeDisp(m_SelectAssignNum[type2]);
                        }

                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        return;
                    }
                }
            }

            // 選択(+1).
            if (m_InputEnable)
            {
                int[] id = { (int)eButton.SELECT_ASSIGN_NUM_00_R, (int)eButton.SELECT_ASSIGN_NUM_01_R, (int)eButton.SELECT_ASSIGN_NUM_02_R, (int)eButton.SELECT_ASSIGN_NUM_03_R };
                if (m_Button[id[row]].IsRepeat())
                {
                    // 選択許可が可能なら→.
                    if (m_RemainAssignNum >= 1)
                    {
                        // Plus needs at least one unassigned point. AddSelectAssignPoint still
                        // clamps the count to the row's cap.
                        int type = m_PageParamIndex + row;
                        m_InputEnable = false;
                        m_SelectParam = (eParam)type;
                        AddSelectAssignPoint(type, +1, true);
                        m_Number[(int)eNumber.REMAIN_ASSIGN_NUM].ChangeDisp(m_RemainAssignNum);
                        m_Number[(int)eNumber.SELECT_ASSIGN_NUM_00 + row].ChangeDisp(m_SelectAssignNum[type]);

                        // 他の項目の選択制限を更新する.
                        for (int i = 0; i < PAGE_PARAM_NUM; i++)
                        {
                            // Example for the other-row recheck: with a pool of 3 and stamina at
                            // 2, raising guts from 0 to 1 leaves stamina's cap at 3 - 1 = 2, so
                            // stamina's plus arrow hides.
                            int type2 = m_PageParamIndex + i;
                            if (row == type2)
                            {
                                continue;
                            }
                            AddSelectAssignPoint(type2, 0, false);
                            m_Number[(int)eNumber.SELECT_ASSIGN_NUM_00 + i].ChangeDisp(m_SelectAssignNum[type2]);
                        }

                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works in two phases. While the dialog is open, its NO and YES buttons close it and record
    /// the choice in m_YesFlag. On a later call, once IsClose reports true, the confirm parts are
    /// hidden and the choice is acted on; calls in between, when neither check reports true, do
    /// nothing.
    /// </summary>
    private void UpdateInputMessage()
    {
        if (m_WindowMessage.IsOpen())
        {
            // 登録しない.
            for (int i = (int)eButton.CONFIRM_NO; i <= (int)eButton.CONFIRM_NO; i++)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;
                        m_WindowMessage.Close(true);
                        m_YesFlag = false;
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        return;
                    }
                    if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }

            // 登録する.
            for (int i = (int)eButton.CONFIRM_YES; i <= (int)eButton.CONFIRM_YES; i++)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;
                        m_WindowMessage.Close(true);
                        m_YesFlag = true;
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        return;
                    }
                    if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }
        else if (m_WindowMessage.IsClose())
        {
            m_Text[(int)eText.CONFIRM_QUESTION].SetVisible(false);
            m_Text[(int)eText.CONFIRM_MESSAGE].SetVisible(false);
            m_Button[(int)eButton.CONFIRM_NO].SetVisible(false);
            m_Button[(int)eButton.CONFIRM_YES].SetVisible(false);

            // NO returns to SELECT with all counts kept. YES copies the counts into
            // m_Connect.m_AssignNum, reports SELECT_OK and starts closing the main window.
            if (!m_YesFlag)
            {
                m_Process = eProcess.SELECT;
            }
            else
            {
                m_Connect.m_Condition = eCondition.INPUT_BUTTON;
                m_Connect.m_Input = eInput.SELECT_OK;
                for (int i = 0; i < (int)eParam.MAX; i++)
                {
                    m_Connect.m_AssignNum[i] = m_SelectAssignNum[i];
                }
                Close();
            }
        }
    }

    /// <summary>
    /// Applies add to one parameter and clamps the count to [0, cap], where cap is the pool minus
    /// every other count, never below 0. It then updates the availability flags, the stamina or
    /// guts MAX label, the remaining pool and that row's arrows. Example: pool 5, others 3, this
    /// row 1, add +1 gives 2; the cap is 2, so the count stays 2 and the plus arrow hides.
    /// </summary>
    private void AddSelectAssignPoint(int type, int add = 0 , bool button = false)
    {
        // Types outside 0 to 7, including NULL (-1), are logged and ignored.
        if ((type <= (int)eParam.NULL) || ((int)eParam.MAX <= type))
        {
            Debug.LogWarning("Disable assign type : type[" + type + "] add[" + add + "]");
            return;
        }

        // 選択可能かどうかを設定.
        m_EnableLeft[type] = true;
        // Both directions start out allowed, and the clamps below withdraw them.
        m_EnableRight[type] = true;

        int totalAssignPoint = 0;
        for (int i = 0; i < (int)eParam.MAX; i++)
        {
            if (type == i)
            {
                continue;
            }
            totalAssignPoint += m_SelectAssignNum[i];
        }
        int maxAssignPoint = m_TotalAssignMax - totalAssignPoint;
        if (maxAssignPoint < 0)
        {
            maxAssignPoint = 0;
        }

        m_SelectAssignNum[type] += add;
        // The count is clamped to 0 first and to the cap second, so with a cap of 0 the count ends
        // at 0 with both arrows hidden.
        if (m_SelectAssignNum[type] <= 0)
        {
            m_SelectAssignNum[type] = 0;
            m_EnableLeft[type] = false;
        }
        if (m_SelectAssignNum[type] >= maxAssignPoint)
        {
            m_SelectAssignNum[type] = maxAssignPoint;
            m_EnableRight[type] = false;
        }

        // スタミナ値が上限に達しているかどうか.
        if (type == (int)eParam.STAMINA)
        {
            // Reaching the limit only hides the plus arrow; the count itself is not lowered. The
            // label goes to row 0's MAX text, where STAMINA (index 0) sits on page 0.
            int stamina = MonoSingleton<UserData>.instance.TagBonusStaminaPoint + m_SelectAssignNum[type];
            int maxStamina = MonoSingleton<UserData>.instance.GetTagFullStamina(MonoSingleton<UserData>.instance.TagStaminaPoint, MonoSingleton<UserData>.instance.TagLevel, stamina);
            int textMaxId = (int)eText.SELECT_ASSIGN_BONUS_MAX_00;
            string setText = string.Empty;
            if (maxStamina >= 4000.0f)
            {
                m_EnableRight[type] = false;
                setText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_MAX);
            }
            m_Text[textMaxId].SetText(setText);
        }

        // ガッツ値が上限に達しているかどうか.
        if (type == (int)eParam.GUTS)
        {
            // GUTS is index 1, so its label goes to row 1's MAX text on page 0.
            int gattsPoint = MonoSingleton<UserData>.instance.TagBonusGutsPoint + m_SelectAssignNum[type];
            int fullGuts = MonoSingleton<UserData>.instance.GetTagFullGuts(MonoSingleton<UserData>.instance.TagMentalPoint, MonoSingleton<UserData>.instance.TagLevel, gattsPoint);
            int textMaxId = (int)eText.SELECT_ASSIGN_BONUS_MAX_01;
            string setText = string.Empty;
            if (fullGuts >= 200)
            {
                m_EnableRight[type] = false;
                setText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSTB_TEXT_MAX);
            }
            m_Text[textMaxId].SetText(setText);
        }

        {
            // 残りの割り振りポイントを変動.
            int totalSelectPoint = 0;
            // The remaining pool is recomputed from all eight counts, so it includes points
            // assigned on the page that is not shown.
            for (int i = 0; i < (int)eParam.MAX; i++)
            {
                totalSelectPoint += m_SelectAssignNum[i];
            }
            m_RemainAssignNum = m_TotalAssignMax - totalSelectPoint;
            if (m_RemainAssignNum < 0)
            {
                m_RemainAssignNum = 0;
            }

            // 表示設定.
            int[] id = { (int)eButton.SELECT_ASSIGN_NUM_00_L, (int)eButton.SELECT_ASSIGN_NUM_01_L, (int)eButton.SELECT_ASSIGN_NUM_02_L, (int)eButton.SELECT_ASSIGN_NUM_03_L };
            // type % 4 maps the parameter to its row on its own page; for example, parameter 6
            // maps to row 2. Every caller passes a parameter of the current page, so these buttons
            // belong to that row.
            int col1 = type % PAGE_PARAM_NUM;
            m_Button[id[col1]].SetVisible(m_EnableLeft[type]);

            int[] id2 = { (int)eButton.SELECT_ASSIGN_NUM_00_R, (int)eButton.SELECT_ASSIGN_NUM_01_R, (int)eButton.SELECT_ASSIGN_NUM_02_R, (int)eButton.SELECT_ASSIGN_NUM_03_R };
            int col2 = type % PAGE_PARAM_NUM;
            m_Button[id2[col2]].SetVisible(m_EnableRight[type]);
        }

        // 決定ボタンの状態を変える.
        if (button)
        {
            // The OK button is updated only when button is true. SetDisable receives false when no
            // points remain and true otherwise, and the inactive sprite switches between the ALPHA
            // and GRAY_SCALE materials to match.
            int id = (int)eButton.SELECT_OK;
            if (m_RemainAssignNum <= 0)
            {
                m_Button[id].SetDisable(false, false);
                m_Button[id].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.ALPHA);
            }
            else
            {
                m_Button[id].SetDisable(true, false);
                m_Button[id].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
            }
        }
    }

    /// <summary>
    /// Moves the page by add, clamps it to [0, m_MaxPageNum - 1], updates m_PageParamIndex and the
    /// page arrows, and returns whether the page changed. With 2 pages: from page 0, add +1 gives
    /// page 1, which hits the upper bound and hides the right arrow; another +1 stays at 1 and
    /// returns false.
    /// </summary>
    private bool AddSelectPage(int add = 0)
    {
        int prevPage = m_SelectPage;

        // 選択可能かどうかを設定.
        m_EnablePageLeft = true;
        m_EnablePageRight = true;

        m_SelectPage += add;
        // With a single page, both clamps apply and both arrows hide.
        if (m_SelectPage <= 0)
        {
            m_SelectPage = 0;
            m_EnablePageLeft = false;
        }
        if (m_SelectPage >= (m_MaxPageNum - 1))
        {
            m_SelectPage = m_MaxPageNum - 1;
            m_EnablePageRight = false;
        }
        m_PageParamIndex = m_SelectPage * PAGE_PARAM_NUM;

        // 表示許可.
        {
            int id = (int)eButton.CHANGE_PAGE_L;
            m_Button[id].SetVisible(m_EnablePageLeft);

            int id2 = (int)eButton.CHANGE_PAGE_R;
            m_Button[id2].SetVisible(m_EnablePageRight);
        }

        return (prevPage != m_SelectPage) ? true : false;
    }

    // 外部とやりとりするクラス.
    public class ConnectData
    {
        /// <summary>
        /// Snapshot of one UpdateInput call: whether input stayed available, the process afterwards
        /// and, on a cancel or a completed confirmation, the condition, input and counts. Read
        /// m_Input and m_AssignNum only when m_Condition is INPUT_BUTTON, since Clear leaves
        /// earlier results in them.
        /// </summary>
        public bool         m_InputEnable;
        public eProcess     m_Process;
        public eCondition   m_Condition;
        public eInput       m_Input;
        public int[]        m_AssignNum;
        public ConnectData()
        {
            // m_Input and m_AssignNum are initialized only here; Clear never resets them.
            Clear();
            m_Input = eInput.NULL;
            m_AssignNum = new int[(int)eParam.MAX];
            for (int i = 0; i < (int)eParam.MAX; i++)
            {
                m_AssignNum[i] = 0;
            }
        }
        public void Clear()
        {
            m_InputEnable = false;
            m_Process = eProcess.NULL;
            m_Condition = eCondition.NULL;
        }
        public void Set(bool input, eProcess proc)
        {
            // UpdateInput calls this at its end with the remaining input flag and the current
            // process.
            m_InputEnable = input;
            m_Process = proc;
        }
    }
}
