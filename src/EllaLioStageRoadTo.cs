/*
 * Drives a wrestler-select screen for one stage series: a grid of wrestler icons on stage-themed
 * backgrounds, a detail panel with stamina, three skill powers and skill-type icons, and a fight
 * button. Awake creates the child containers and resets state, and Init builds every widget and a
 * pool of character icons, then enters WAIT_INITIALIZE. Update steps a small process machine:
 * WAIT_INITIALIZE settles into WAIT, and Open moves through WAIT_EFFECT into SELECT_WRESTLER,
 * where UpdateInput handles taps and the button. Results go back to the caller through m_Connect.
 * While m_BossFlag is set, the panel shows one boss wrestler over layered boss backgrounds and
 * hides the cursor and game counter.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// m_Connect, m_Gui, m_Btn and m_BG are not declared here, so they come from the base type; Awake
/// must create them before Init parents anything under them.
/// </summary>
public class EllaLioStageRoadTo : EllaLioStageBase
{
    /// <summary>
    /// Indexes m_Sprite. Init maps entry i to layout entry i + eLayout.START, so these six names
    /// must keep the same order as the first six eLayout entries.
    /// </summary>
    private enum eSprite
    {
        BG = 0,

        CURSOR_SELECT_CHARACTER,
        WINDOW_CHARACTER_DATA,
        WINDOW_CHARACTER_PARAM,

        TEXT_GAME_COUNT_EXPLAIN,
        TEXT_GAME_COUNT_SLASH,

        // --------

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Indexes m_SpriteBG and the entries of m_SpriteBGLayout one to one. Init gives BG_LIGHT_01
    /// through the last entry an additive material, and InitializeSeries gives BG and the six
    /// screen entries the boss textures.
    /// </summary>
    private enum eSpriteBG
    {
        BG = 0,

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
        BG_ILLUMINATION_LIGHT_02_05_2,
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

        // --------

        MAX,
    }

    /// <summary>
    /// There is a single button, so each loop over eButton runs once; Init expects the button
    /// layout to hold two sprite entries for it.
    /// </summary>
    private enum eButton
    {
        SELECT_WRESTLER_FIGHT = 0,

        // --------

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Indexes m_Text. Name and serif are filled per wrestler, and BIG_MATCH is shown only in boss
    /// mode.
    /// </summary>
    private enum eText
    {
        SELECT_WRESTLER_NAME = 0,
        SELECT_WRESTLER_SERIF,
        SELECT_WRESTLER_BIG_MATCH,

        // --------

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Indexes m_SpriteInit, built from m_SpriteLayout with MAX = 18 entries. Each value is the one
    /// before plus one, so an insertion shifts every later entry, for example NUMBER_STAMINA = 8
    /// and ICON_SKILL_TYPE_1 = 14, which Init uses as base offsets.
    /// </summary>
    private enum eLayout
    {
        START = 0,

        // --------

        BG = START + 0,

        CURSOR_SELECT_CHARACTER = BG + 1,
        WINDOW_CHARACTER_DATA = CURSOR_SELECT_CHARACTER + 1,
        WINDOW_CHARACTER_PARAM = WINDOW_CHARACTER_DATA + 1,

        TEXT_GAME_COUNT_EXPLAIN = WINDOW_CHARACTER_PARAM + 1,
        TEXT_GAME_COUNT_SLASH = TEXT_GAME_COUNT_EXPLAIN + 1,

        LAYOUT_CHARACTER_ICON_BASE = TEXT_GAME_COUNT_SLASH + 1,
        LAYOUT_CHARACTER_ICON_OVER_BLACK = LAYOUT_CHARACTER_ICON_BASE + 1,

        NUMBER_STAMINA = LAYOUT_CHARACTER_ICON_OVER_BLACK + 1,
        NUMBER_POWER_SKILL_1 = NUMBER_STAMINA + 1,
        NUMBER_POWER_SKILL_2 = NUMBER_POWER_SKILL_1 + 1,
        NUMBER_POWER_SKILL_3 = NUMBER_POWER_SKILL_2 + 1,

        NUMBER_BATTLE_COUNT = NUMBER_POWER_SKILL_3 + 1,
        NUMBER_BATTLE_TOTAL = NUMBER_BATTLE_COUNT + 1,

        ICON_SKILL_TYPE_1 = NUMBER_BATTLE_TOTAL + 1,
        ICON_SKILL_TYPE_2 = ICON_SKILL_TYPE_1 + 1,
        ICON_SKILL_TYPE_3 = ICON_SKILL_TYPE_2 + 1,

        ICON_DIFFICULTY = ICON_SKILL_TYPE_3 + 1,

        // --------

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Order must match initNumberParam and m_NumberSpriteLayout in Init, and the NUMBER_* layout
    /// entries, since number i uses layout entry i + NUMBER_STAMINA.
    /// </summary>
    private enum eNumber
    {
        STAMINA = 0,
        POWER_SKILL_1,
        POWER_SKILL_2,
        POWER_SKILL_3,
        BATTLE_COUNT,
        BATTLE_TOTAL,

        // --------

        MAX,
        NULL = -1,
    }

    /// <summary>
    /// The first three entries are indexed directly as skill slots 0..2 by SetDispIconDataForIndex.
    /// Icon i uses layout entry i + ICON_SKILL_TYPE_1, so DIFFICULTY maps to 17.
    /// </summary>
    private enum eIcon
    {
        SKILL_TYPE_1 = 0,
        SKILL_TYPE_2,
        SKILL_TYPE_3,
        DIFFICULTY,

        // --------

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Update and UpdateInput switch on this value, and its integer value is copied into
    /// m_Connect.m_Process. NULL means Init has not run yet, and no Update case handles it.
    /// </summary>
    public enum eProcess
    {
        WAIT_INITIALIZE = 0,
        WAIT,
        WAIT_EFFECT,
        SELECT_WRESTLER,

        // --------

        MAX,
        NULL = -1
    }

    /// <summary>
    /// Layout for every eLayout entry, including the number, icon and character-icon slots, not
    /// only the eSprite widgets.
    /// </summary>
    [SerializeField] private TextAsset m_SpriteLayout = null;
    [SerializeField] private TextAsset m_SpriteBGLayout = null;

    /// <summary>
    /// One texture layout per number and per icon, read by index in Init; each array needs
    /// eNumber.MAX and eIcon.MAX entries.
    /// </summary>
    [SerializeField] private TextAsset[] m_NumberSpriteLayout = new TextAsset[(int)eNumber.MAX];
    [SerializeField] private TextAsset[] m_IconSpriteLayout = new TextAsset[(int)eIcon.MAX];

    [SerializeField] private TextAsset m_BtnSpriteLayout = null;

    /// <summary>
    /// Built once in Init and reused later by InitializeSeries to create more character icons, so
    /// it must stay alive after Init.
    /// </summary>
    private GameSpriteMan.SpriteInit[] m_SpriteInit = null;
    private GameSprite2D[] m_Sprite = null;

    private GameSprite2D[] m_SpriteBG = null;

    private GameSpriteMan.SpriteInit[] m_BtnSpriteInit = null;
    private GameButton[] m_Button = null;

    private GameFont[] m_Text = null;

    private NumberBase[] m_Number = null;
    private IconBase[] m_Icon = null;

    /// <summary>
    /// Pool of grid icons that only grows. Entries past the current series' wrestler count stay
    /// with m_EnableFlag false and hidden.
    /// </summary>
    private List<CharacterIcon> m_CharacterIconList = null;

    private int m_SeriesID = 0;

    /// <summary>
    /// Used as an index into m_StageProgress and into the BattleConst level-up tables, and as the
    /// frame of the difficulty icon.
    /// </summary>
    private MenuServerDataMan.eNJSDifficulty m_Difficulty = MenuServerDataMan.eNJSDifficulty.VERY_EASY;

    /// <summary>
    /// Multiplier for the per-difficulty stamina and power bonuses in SetDispIconDataForIndex.
    /// </summary>
    private int m_ClearCount = 0;

    /// <summary>
    /// Number of wrestler squares in the series. It is both how many pooled icons get enabled and
    /// the total shown by BATTLE_TOTAL.
    /// </summary>
    private int m_SquareWrestlerNum = 0;

    /// <summary>
    /// When set, the detail panel shows the boss wrestler regardless of the selected icon, and boss
    /// backgrounds replace the plain one.
    /// </summary>
    private bool m_BossFlag = false;

    /// <summary>
    /// Countdown in seconds, active only while positive. When UpdateSelectWrestler sees it cross
    /// zero, it raises m_RequestChangeWrestlerFlag.
    /// </summary>
    private float m_ChangeWrestlerTime;

    private bool m_RequestChangeWrestlerFlag = false;

    /// <summary>
    /// Set at the start of each UpdateInput call and cleared by whatever input that call consumes,
    /// so at most one action is reported per call.
    /// </summary>
    private bool m_InputEnable = false;

    private bool m_DisableInput = false;

    /// <summary>
    /// Index into m_CharacterIconList of the icon under the cursor. Outside boss mode it changes
    /// only through SetDispIconDataForIndex, and a tap on it is ignored.
    /// </summary>
    private int m_SelectCharacterIndex = 0;

    /// <summary>
    /// One grid slot: a wrestler icon plus an overlay sprite parented to it. Visibility is decided
    /// only through SetVisible, using the enable and clear flags.
    /// </summary>
    public class CharacterIcon
    {
        public GameSprite2D m_Icon = null;
        public GameSprite2D m_GrayIcon = null;

        public bool m_EnableFlag = false;
        public int m_ID = 0;
        public Vector2 m_Position = Vector2.zero;

        public bool m_ClearFlag = false;

        public CharacterIcon()
        {
            m_Icon = null;
            m_GrayIcon = null;

            m_EnableFlag = false;
            m_ID = 0;
            m_Position = Vector2.zero;

            m_ClearFlag = false;
        }

        /// <summary>
        /// The base icon shows only when both visible and m_EnableFlag are true. The overlay also
        /// needs m_ClearFlag, so cleared wrestlers are drawn with the overlay on top. Both sprites
        /// must already exist, or the calls throw a NullReferenceException.
        /// </summary>
        public void SetVisible(bool visible)
        {
            if (visible && m_EnableFlag)
            {
                m_Icon.SetRender(true);
                m_GrayIcon.SetRender((m_ClearFlag) ? true : false);
            }
            else
            {
                m_Icon.SetRender(false);
                m_GrayIcon.SetRender(false);
            }
        }
    }

    /// <summary>
    /// The same as the number of real squares in GetSquarePosision (indices 1 to 32), so a full
    /// grid fits the pool Init creates.
    /// </summary>
    private const int INIT_CHARACTER_ICON_NUM = 32;

    private const float CHANGE_WRESTLER_TIME = 1.0f;

    /// <summary>
    /// Tap hit radius in layout pixels, compared in squared form (44 * 44 = 1936) in
    /// UpdateInputSelectWrestler.
    /// </summary>
    private const float CHARACTER_ICON_RADIUS = 44.0f;

    private eProcess m_Process;

    /// <summary>
    /// Target of the running WAIT_EFFECT. It is reset to NULL once UpdateWaitEffect switches to it.
    /// </summary>
    private eProcess m_NextProcess;

    /// <summary>
    /// One flag per eProcess, marking processes whose drawing should be removed when the current
    /// effect finishes.
    /// </summary>
    private bool[] m_CancelProcessFlag = null;

    /// <summary>
    /// Lets UpdateWaitInitialize spend its first frame only setting this flag. UpdateWaitEffect
    /// resets it when a transition completes.
    /// </summary>
    private bool m_InitProcess = false;

    private float m_ProcessTimer = 0.0f;

    private bool m_ProcessPlayAnimeStart;
    private bool m_ProcessPlayAnimeEnd;

    private bool m_ProcessClearDraw;

    /// <summary>
    /// Holds an Open call made during WAIT_INITIALIZE, so UpdateWaitInitialize can replay it once
    /// WAIT is reached.
    /// </summary>
    private bool m_RequestInitOpenFlag = false;

    /// <summary>
    /// Runs before Init and resets every state field. It also creates the GUI, BTN and BG child
    /// objects that Init uses as parents, so Init must not run before Awake.
    /// </summary>
    void Awake()
    {
        m_CharacterIconList = new List<CharacterIcon>();

        m_SeriesID = 0;
        m_Difficulty = MenuServerDataMan.eNJSDifficulty.VERY_EASY;
        m_ClearCount = 0;

        m_SquareWrestlerNum = 0;

        m_BossFlag = false;

        m_ChangeWrestlerTime = -1.0f;

        m_RequestChangeWrestlerFlag = false;

        m_InputEnable = false;
        m_DisableInput = false;

        m_SelectCharacterIndex = 0;

        m_Process = eProcess.NULL;
        m_NextProcess = eProcess.NULL;

        // Sized to eProcess.MAX (4), so any process value used as an index must be from 0 up to 3.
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

        m_RequestInitOpenFlag = false;

        m_Connect = new ConnectData();

        m_Gui = new GameObject("GUI");
        m_Gui.transform.parent = transform;

        m_Btn = new GameObject("BTN");
        m_Btn.transform.parent = transform;

        m_BG = new GameObject("BG");
        m_BG.transform.parent = transform;

        if (m_ProcessPlayAnimeStart)
        {
        }
        if (m_ProcessPlayAnimeEnd)
        {
        }
    }


    /// <summary>
    /// Does nothing until Init sets WAIT_INITIALIZE, because NULL has no case. WAIT only waits for
    /// Open or InitializeSeries.
    /// </summary>
    void Update()
    {
        switch (m_Process)
        {
            case eProcess.WAIT_INITIALIZE:
                {
                    UpdateWaitInitialize();
                }
                break;
            case eProcess.WAIT:
                {

                }
                break;
            case eProcess.WAIT_EFFECT:
                {
                    UpdateWaitEffect();
                }
                break;
            case eProcess.SELECT_WRESTLER:
                {
                    UpdateSelectWrestler();
                }
                break;
        }
    }

    //! 初期化
    public void Init()
    {
        // Default layer for every widget. The loops after each group move some widgets to FRONT or
        // to layer 21.
        GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.BACK;

        // Sprite
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
        // m_SpriteInit holds 18 layout entries, and only the first eSprite.MAX (6) become plain
        // sprites. The remaining entries are used as anchors for numbers, icons and character
        // icons.
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            int layout = i + (int)eLayout.START;

            {
                m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(
                    m_SpriteInit[layout],
                    GameSpriteMan.eOriginMode.CENTER,
                    m_Gui.transform
                    );

                m_Sprite[i].SetLayer(layer);
            }
        }

        // ウィンドウ・ゲームカウント
        for (int i = (int)eSprite.WINDOW_CHARACTER_DATA; i <= (int)eSprite.TEXT_GAME_COUNT_SLASH; i++)
        {
            // Indices 2 to 5 (the two windows and the game-count text sprites) are lifted to the
            // FRONT layer. The background and cursor stay on BACK.
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
        }

        // BG
        m_SpriteBG = new GameSprite2D[(int)eSpriteBG.MAX];
        // The BG layout is read with exactly eSpriteBG.MAX entries, in enum order. These sprites
        // start hidden, and only boss mode turns them on.
        GameSpriteMan.SpriteInit[] initSpriteBG = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteBGLayout, (int)eSpriteBG.MAX);
        for (int i = 0; i < (int)eSpriteBG.MAX; i++)
        {
            m_SpriteBG[i] = MonoSingleton<GameSpriteMan>.instance.Create(
                initSpriteBG[i],
                GameSpriteMan.eOriginMode.CENTER,
                m_BG.transform
                );
            m_SpriteBG[i].SetLayer(layer);
            m_SpriteBG[i].SetRender(false);
        }
        for (int i = (int)eSpriteBG.BG_LIGHT_01; i <= (int)eSpriteBG.BG_ILLUMINATION_LIGHT_03_06; i++)
        {
            // Every entry from BG_LIGHT_01 to the end uses additive blending. Only BG and the six
            // screen entries keep their default material.
            m_SpriteBG[i].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        }
        for (int i = 0; i < (int)eSpriteBG.MAX; i++)
        {
            // Each BG sprite's animation is started once here. Later visibility changes go through
            // SetRender, which leaves the animation running.
            m_SpriteBG[i].AnimPlay(0);
        }

        // ボタン
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);

        // Sprite counts per button. Each button takes its count plus one layout entries, so the
        // single button here uses two entries starting at index 0.
        int[] btnSpriteNum = {
            1,
        };

        int btnInitIndex = 0;
        m_Button = new GameButton[(int)eButton.MAX];
        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(
                ref m_BtnSpriteInit,
                btnSpriteNum[i] + 1,
                btnInitIndex,
                m_Btn.transform,
                null
                );

            m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);

            // Moves the start index past the entries this button used: 0 + (1 + 1) = 2 for a
            // following button.
            btnInitIndex += btnSpriteNum[i] + 1;
        }

        // Text
        m_Text = new GameFont[(int)eText.MAX];

        // One entry per eText, in enum order. Position z is applied separately below, because
        // GameFontMan.Create only takes x and y.
        MenuCommon.InitTextParam[] initTextParam = {
            new MenuCommon.InitTextParam(
                true,
                new Vector3(150.0f,620.0f,13.0f),
                0.70f, 0.70f,
                TextAnchor.MiddleCenter,
                layer,
                string.Empty,
                GameFontMan.eFontType.JAPANESE
                ),

            new MenuCommon.InitTextParam(
                true,
                new Vector3(520.0f, 596.0f, 13.0f),
                0.60f, 0.55f,
                TextAnchor.MiddleCenter,
                layer,
                string.Empty,
                GameFontMan.eFontType.JAPANESE
                ),

            new MenuCommon.InitTextParam(
                true,
                new Vector3(180.0f, 580.0f, 13.0f),
                0.80f, 0.70f,
                TextAnchor.MiddleCenter,
                layer,
                string.Empty,
                GameFontMan.eFontType.JAPANESE
                ),
        };

        for (int i = 0; i < (int)eText.MAX; i++)
        {
            Vector2 pos = initTextParam[i].m_Position;

            m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(
                GameFontMan.eFontType.JAPANESE,
                pos.x,
                pos.y,
                string.Empty,
                null
                );
            m_Text[i].SetSize(initTextParam[i].m_Size);
            m_Text[i].SetVisible(initTextParam[i].m_Visible);
            m_Text[i].SetLineSpacing(initTextParam[i].m_LineSpace);
            m_Text[i].SetAnchor(initTextParam[i].m_Anchor);

            // Names each text object after its enum value, for example
            // GAME_FONT_SELECT_WRESTLER_NAME.
            m_Text[i].transform.name = "GAME_FONT_" + ((eText)i).ToString();

            m_Text[i].gameObject.layer = (int)initTextParam[i].m_Layer;

            m_Text[i].transform.parent = m_Gui.transform;
            m_Text[i].transform.localScale = Vector3.one;

            // Applies the z of 13 from the parameter table after reparenting, so the reparent does
            // not change it.
            MenuCommon.SetGameObjectPosZ(m_Text[i].transform, initTextParam[i].m_Position.z);
        }
        for (int i = (int)eText.SELECT_WRESTLER_NAME; i <= (int)eText.SELECT_WRESTLER_BIG_MATCH; i++)
        {
            // Sets layer 21 on all three texts, overriding the layer assigned from the parameter
            // table above.
            m_Text[i].gameObject.layer = 21;
        }

        // Number
        m_Number = new NumberBase[(int)eNumber.MAX];

        // One parameter set per eNumber, in the same order, giving each its own maximum value,
        // digit count and spacing. The two battle counters use two digits and dispDistance true,
        // and the four stats use four digits.
        NumberBase.InitParam[] initNumberParam = {
            new NumberBase.InitParam(
                maxNumber:		1000,
                dispColum:		4,
                pivot:			NumberBase.ePivot.RIGHT,
                dispEasy:		false,
                dispDistance:	false,
                dispLine:		false,
                width:			10.0f,
                diameter:		10.0f,
                minus:			false,
                emStep:			0.0f
                ),
            new NumberBase.InitParam(
                maxNumber:		300,
                dispColum:		4,
                pivot:			NumberBase.ePivot.RIGHT,
                dispEasy:		false,
                dispDistance:	false,
                dispLine:		false,
                width:			10.0f,
                diameter:		10.0f,
                minus:			false,
                emStep:			0.0f
                ),

            new NumberBase.InitParam(
                maxNumber:		500,
                dispColum:		4,
                pivot:			NumberBase.ePivot.RIGHT,
                dispEasy: false,
                dispDistance:	false,
                dispLine:		false,
                width:			10.0f,
                diameter:		10.0f,
                minus:			false,
                emStep:			0.0f
                ),
            new NumberBase.InitParam(
                maxNumber:		1500,
                dispColum:		4,
                pivot:			NumberBase.ePivot.RIGHT,
                dispEasy: false,
                dispDistance:	false,
                dispLine:		false,
                width:			10.0f,
                diameter:		10.0f,
                minus:			false,
                emStep:			0.0f
                ),
            new NumberBase.InitParam(
                maxNumber:		1,
                dispColum:		2,
                pivot:			NumberBase.ePivot.RIGHT,
                dispEasy:		false,
                dispDistance:	true,
                dispLine:		false,
                width:			16.0f,
                diameter:		10.0f,
                minus:			false,
                emStep:			0.0f
                ),

            new NumberBase.InitParam(
                maxNumber:		30,
                dispColum:		2,
                pivot:			NumberBase.ePivot.RIGHT,
                dispEasy:		false,
                dispDistance:	true,
                dispLine:		false,
                width:			10.0f,
                diameter:		10.0f,
                minus:			false,
                emStep:			0.0f
                ),
        };

        for (int i = 0; i < (int)eNumber.MAX; i++)
        {
            // Each number loads its own digit textures from m_NumberSpriteLayout[i], so a missing
            // array entry only affects that number.
            GameSpriteMan.SpriteInit[] initNumberTex = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i], -1);

            // Takes its position from the matching layout entry. For example, BATTLE_COUNT (4)
            // uses layout entry 4 + 8 = 12.
            int layoutPos = i + (int)eLayout.NUMBER_STAMINA;
            m_Number[i] = NumberBase.Initialize(
                m_SpriteInit[layoutPos],
                m_Gui.transform,
                initNumberTex,
                initNumberParam[i]
                );
            m_Number[i].SetLayer((int)layer);
        }
        for (int i = (int)eNumber.STAMINA; i <= (int)eNumber.BATTLE_TOTAL; i++)
        {
            // Sets layer 21 on every number, replacing the layer assigned in the loop above.
            m_Number[i].SetLayer(21);
        }

        // Icon
        m_Icon = new IconBase[(int)eIcon.MAX];

        for (int i = 0; i < (int)eIcon.MAX; i++)
        {
            // Icons start on frame 0 and are switched later with ChangeDisp: by attack attribute
            // for skills, and by difficulty for DIFFICULTY.
            GameSpriteMan.SpriteInit[] initIconTex = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout[i], -1);

            // Icon i takes layout entry i + 14, so DIFFICULTY (3) uses entry 17, the last one
            // before eLayout.MAX.
            int layoutPos = i + (int)eLayout.ICON_SKILL_TYPE_1;
            m_Icon[i] = IconBase.Initialize(
                m_SpriteInit[layoutPos],
                m_Gui.transform,
                initIconTex,
                0
                );
            m_Icon[i].SetLayer((int)layer);
        }
        for (int i = (int)eIcon.SKILL_TYPE_1; i <= (int)eIcon.DIFFICULTY; i++)
        {
            // All four icons end up on layer 21, like the numbers and texts of the detail panel.
            m_Icon[i].SetLayer(21);
        }

        // character icon
        {
            // Only grows the pool up to 32. If Init runs again, existing icons are kept and none
            // are recreated.
            int old_icon_num = m_CharacterIconList.Count;
            int new_icon_num = INIT_CHARACTER_ICON_NUM;

            if (old_icon_num < new_icon_num)
            {
                for (int i = old_icon_num; i < new_icon_num; i++)
                {
                    // キャラクター情報のベース生成
                    CharacterIcon character_icon = new CharacterIcon();

                    character_icon.m_Icon = MonoSingleton<GameSpriteMan>.instance.Create(
                        m_SpriteInit[(int)eLayout.LAYOUT_CHARACTER_ICON_BASE],
                        GameSpriteMan.eOriginMode.CENTER,
                        m_Gui.transform
                        );
                    character_icon.m_Icon.SetLayer(GameSpriteMan.eLayer.BACK);

                    character_icon.m_GrayIcon = MonoSingleton<GameSpriteMan>.instance.Create(
                        m_SpriteInit[(int)eLayout.LAYOUT_CHARACTER_ICON_OVER_BLACK],
                        GameSpriteMan.eOriginMode.CENTER,
                        m_Gui.transform
                        );
                    character_icon.m_GrayIcon.SetLayer(GameSpriteMan.eLayer.BACK);

                    // Adds the two-digit pool index to the sprite's name, for example index 5
                    // appends "05", so pooled objects can be told apart.
                    character_icon.m_Icon.transform.name = character_icon.m_Icon.transform.name + i.ToString("00");
                    // The overlay becomes a child of the base icon. Both still get explicit
                    // positions in InitializeSeries.
                    character_icon.m_GrayIcon.transform.parent = character_icon.m_Icon.transform;

                    character_icon.m_EnableFlag = false;
                    character_icon.SetVisible(false);

                    m_CharacterIconList.Add(character_icon);
                }
            }
        }

        // Starts the two-frame settle in UpdateWaitInitialize. Open calls made before WAIT is
        // reached are remembered, not refused.
        m_Process = eProcess.WAIT_INITIALIZE;
    }

    /// <summary>
    /// Loads one series into the already built widgets. It is accepted only in WAIT, so calling it
    /// during WAIT_INITIALIZE or while the screen is open only logs a warning and changes nothing.
    /// Nothing becomes visible here; Open shows the result.
    /// </summary>
    public override void InitializeSeries(int seriesID, MenuServerDataMan.eNJSDifficulty difficulty, int clearCount, int firstSelect)
    {
        if (m_Process != eProcess.WAIT)
        {
            Debug.LogWarning("Not initialize series : id[" + seriesID + "] dif[" + difficulty + "] clear cnt[" + clearCount + "] first[" + firstSelect + "] proc[" + m_Process + "]");

            return;
        }

        m_SeriesID = seriesID;
        m_Difficulty = difficulty;
        m_ClearCount = clearCount;
        // The square count and boss flag come from the server data manager's current state rather
        // than from the arguments, so that data must already describe this series.
        m_SquareWrestlerNum = MenuServerDataMan.GetComponent().GetEllaLioStageWrestlerSquareDataMax();
        m_BossFlag = MenuServerDataMan.GetComponent().IsEllaLioStageAllClearFlag();

        MenuServerDataMan.EllaLioStageParam seriesData = MenuServerDataMan.GetComponent().GetEllaLioStageData(m_SeriesID);
        string titleKey = seriesData.m_Title;
        string name = MenuCommon.GetStageNameToPictureIdentifier(titleKey);

        int year = seriesData.m_Year;

        // 難易度アイコン
        int diffIconIndex = (int)eIcon.DIFFICULTY;
        // Shows the difficulty through its enum value used as the icon frame.
        m_Icon[diffIconIndex].ChangeDisp((int)difficulty);

        // キャラクター情報のベース生成
        int old_icon_num = m_CharacterIconList.Count;
        int new_icon_num = m_SquareWrestlerNum;

        // Grows the pool when the series has more squares than the 32 from Init. Icons added here
        // are hidden by the reset loop that follows.
        if (old_icon_num < new_icon_num)
        {
            for (int i = old_icon_num; i < new_icon_num; i++)
            {
                // キャラクター情報のベース生成
                CharacterIcon character_icon = new CharacterIcon();

                character_icon.m_Icon = MonoSingleton<GameSpriteMan>.instance.Create(
                    m_SpriteInit[(int)eLayout.LAYOUT_CHARACTER_ICON_BASE],
                    GameSpriteMan.eOriginMode.CENTER,
                    m_Gui.transform
                    );
                character_icon.m_Icon.SetLayer(GameSpriteMan.eLayer.BACK);

                character_icon.m_GrayIcon = MonoSingleton<GameSpriteMan>.instance.Create(
                    m_SpriteInit[(int)eLayout.LAYOUT_CHARACTER_ICON_OVER_BLACK],
                    GameSpriteMan.eOriginMode.CENTER,
                    m_Gui.transform
                    );
                character_icon.m_GrayIcon.SetLayer(GameSpriteMan.eLayer.BACK);

                character_icon.m_Icon.transform.name = character_icon.m_Icon.transform.name + i.ToString("00");
                character_icon.m_GrayIcon.transform.parent = character_icon.m_Icon.transform;

                m_CharacterIconList.Add(character_icon);
            }
        }

        // キャラクター情報を初期化時点に差し戻す
        for (int i = 0; i < m_CharacterIconList.Count; i++)
        {
            // Disables and hides every pooled icon first, so icons left over from a larger earlier
            // series stay off.
            m_CharacterIconList[i].m_EnableFlag = false;
            m_CharacterIconList[i].SetVisible(false);
        }

        // Enables exactly the first m_SquareWrestlerNum icons, in square-data order. This needs
        // the pool to be at least that long, which the growth step above ensures.
        for (int i = 0; i < new_icon_num; i++)
        {
            MenuServerDataMan.EllaLioStageWrestlerParam wrestler_data = MenuServerDataMan.GetComponent().GetEllaLioStageWrestlerDataForSquareIndex(i);

            m_CharacterIconList[i].m_EnableFlag = true;
            m_CharacterIconList[i].m_ID = wrestler_data.m_ID;
            // Square numbers index the fixed table in GetSquarePosision, so they must be from 1 to
            // 32.
            m_CharacterIconList[i].m_Position = GetSquarePosision(wrestler_data.m_SquareNo);
            m_CharacterIconList[i].m_ClearFlag = wrestler_data.m_IsClearSquareFlag;

            string icon_dir_path = "Ui/Textures/EllaLioStage/njr_fighter_icon_01";
            // Builds the texture name from the picture number padded to two digits, for example
            // m_PicNo 7 gives "njr2017_01_fighter_07.png".
            string icon_identifier = "njr2017_01_fighter_" + wrestler_data.m_PicNo.ToString("00") + ".png";
            m_CharacterIconList[i].m_Icon.ChangeSpriteTexture(icon_dir_path, icon_identifier, true);

            m_CharacterIconList[i].m_Icon.SetPosition(m_CharacterIconList[i].m_Position);
            m_CharacterIconList[i].m_GrayIcon.SetPosition(m_CharacterIconList[i].m_Position);

            m_CharacterIconList[i].SetVisible(false);
        }

        // Applies the caller's first selection. An out-of-range index only logs a warning and
        // leaves the panel's previous contents.
        SetDispIconDataForIndex(firstSelect);

        {
            int layout = (int)eSprite.BG;
            // The plain background texture path is keyed by the stage name and the series year.
            string path = "Ui/Textures/EllaLioStage/bg/njr_bg_" + name + "_" + year;

            m_Sprite[layout].ChangeSpriteTexture(path);
        }

        {
            // Both boss textures use the same stage name: the "_1" texture on the BG entry, and
            // "_2" on all six screen entries from BG_SCREEN_01_01 to BG_SCREEN_02_03.
            string path = "Ui/Textures/EllaLioStage/boss_bg/njr_boss_bg_" + name + "_1";
            for (int i = (int)eSpriteBG.BG; i <= (int)eSpriteBG.BG; i++)
            {
                m_SpriteBG[i].ChangeSpriteTexture(path);
            }

            path = "Ui/Textures/EllaLioStage/boss_bg/njr_boss_bg_" + name + "_2";
            for (int i = (int)eSpriteBG.BG_SCREEN_01_01; i <= (int)eSpriteBG.BG_SCREEN_02_03; i++)
            {
                m_SpriteBG[i].ChangeSpriteTexture(path);
            }
        }

        // 進行ゲーム回数
        int progress = seriesData.m_StageProgress[(int)m_Difficulty];
        // The counter shows the next game, so a stored progress of 2 for this difficulty displays
        // 3 out of m_SquareWrestlerNum.
        int game_count = progress + 1;
        m_Number[(int)eNumber.BATTLE_COUNT].ChangeDisp(game_count);
        m_Number[(int)eNumber.BATTLE_TOTAL].ChangeDisp(m_SquareWrestlerNum);
    }

    /// <summary>
    /// Called by the owner to poll input. m_Connect is cleared at the start, so its condition only
    /// describes this call. Returns true when input was enabled and something here consumed it.
    /// </summary>
    public override bool UpdateInput(bool enable = true)
    {
        m_Connect.Clear();

        if (m_Process != eProcess.SELECT_WRESTLER)
        {
            // Outside SELECT_WRESTLER this returns right after Clear, so m_Connect.m_InputEnable
            // and m_Connect.m_Process are not filled in.
            return false;
        }

        // Input is taken only when the caller allows it, SetDisableInput has not blocked it, and
        // the object is active.
        enable &= (m_DisableInput) ? false : true;
        enable &= (gameObject.activeSelf) ? true : false;

        m_InputEnable = enable;

        switch (m_Process)
        {
            case eProcess.WAIT_INITIALIZE:
                {

                }
                break;
            case eProcess.WAIT:
                {

                }
                break;
            case eProcess.WAIT_EFFECT:
                {

                }
                break;
            case eProcess.SELECT_WRESTLER:
                {
                    UpdateInputSelectWrestler();
                }
                break;
        }
        
        m_Connect.m_InputEnable = m_InputEnable;
        m_Connect.m_Process = (int)m_Process;

        // Example: enable is true and a tap selects a new icon, which sets m_InputEnable false, so
        // the result is true. With no input, or with enable already false, the result is false.
        return (enable && !m_InputEnable) ? true : false;
    }

    public override void Finish()
    {
        
    }

    /// <summary>
    /// Starts showing the select screen only from WAIT. During WAIT_INITIALIZE it records the
    /// request and returns false, and in any other state it returns false with no effect.
    /// </summary>
    public override bool Open()
    {
        if (m_Process != eProcess.WAIT)
        {
            if (m_Process == eProcess.WAIT_INITIALIZE)
            {
                m_RequestInitOpenFlag = true;
            }

            return false;
        }

        // Draws the select screen at once and passes through WAIT_EFFECT, so SELECT_WRESTLER and
        // input handling start after the 0.2 second wait.
        SetDrawWaitEffect(eProcess.SELECT_WRESTLER, true);

        return true;
    }

    /// <summary>
    /// Only an active SELECT_WRESTLER can be closed, so Close during the WAIT_EFFECT after Open
    /// returns false. It hides every widget and returns to WAIT, where InitializeSeries is accepted
    /// again.
    /// </summary>
    public override bool Close()
    {
        if (m_Process != eProcess.SELECT_WRESTLER)
        {
            return false;
        }

        ClearDraw();

        m_Process = eProcess.WAIT;

        return true;
    }

    /// <summary>
    /// Persists across UpdateInput calls until cleared again, and makes every later call run with
    /// input off.
    /// </summary>
    public void SetDisableInput(bool disable)
    {
        m_DisableInput = disable;
    }

    // 初期化待機処理
    private void UpdateWaitInitialize()
    {
        if (m_InitProcess == false)
        {
            m_InitProcess = true;

            return;
        }

        // Hides every widget Init created, because they are all created before any series data is
        // loaded.
        ClearDraw();

        m_Process = eProcess.WAIT;

        if (m_RequestInitOpenFlag)
        {
            // m_Process is already WAIT here, so the replayed Open passes its state check. The
            // flag is cleared after the call.
            Open();
            m_RequestInitOpenFlag = false;
        }
    }

    /// <summary>
    /// Accumulates frame time and switches to m_NextProcess once that target's wait is reached: 0
    /// seconds for WAIT_INITIALIZE and WAIT, so they switch on the first frame, and 0.2 seconds for
    /// SELECT_WRESTLER, about 12 frames at 60 fps. Any other target leaves finishEffect false, so
    /// the state stays in WAIT_EFFECT.
    /// </summary>
    private void UpdateWaitEffect()
    {
        bool finishEffect = false;

        if (m_InitProcess == false)
        {
            m_InitProcess = true;
        }

        m_ProcessTimer += Time.deltaTime;

        // 次のプロセスに行く条件
        switch (m_NextProcess)
        {
            case eProcess.WAIT_INITIALIZE:
                {
                    finishEffect = (m_ProcessTimer >= 0.0f) ? true : false;
                }
                break;
            case eProcess.WAIT:
                {
                    finishEffect = (m_ProcessTimer >= 0.0f) ? true : false;
                }
                break;
            case eProcess.SELECT_WRESTLER:
                {
                    finishEffect = (m_ProcessTimer >= 0.2f) ? true : false;
                }
                break;
        }

        if (finishEffect)
        {
            // Only a cancelled SELECT_WRESTLER has drawing to remove. The other flagged processes
            // need no cleanup.
            if (m_ProcessClearDraw)
            {
                for (int i = 0; i < (int)eProcess.MAX; i++)
                {
                    if (m_CancelProcessFlag[i])
                    {
                        switch ((eProcess)i)
                        {
                            case eProcess.WAIT_INITIALIZE:
                                {

                                }
                                break;
                            case eProcess.WAIT:
                                {

                                }
                                break;
                            case eProcess.SELECT_WRESTLER:
                                {
                                    ClearDrawSelectWrestler();
                                }
                                break;
                        }
                    }
                }
            }

            // After this switch every per-process flag is reset, so the next SetDrawWaitEffect
            // starts from a clean set.
            m_Process = m_NextProcess;

            m_NextProcess = eProcess.NULL;

            for (int i = 0; i < (int)eProcess.MAX; i++)
            {
                m_CancelProcessFlag[i] = false;
            }

            m_InitProcess = false;
            m_ProcessTimer = 0.0f;

            m_ProcessPlayAnimeStart = true;
            m_ProcessPlayAnimeEnd = true;

            m_ProcessClearDraw = true;

            // Reports the completed transition to the owner through the shared connect data.
            m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
        }
    }

    /// <summary>
    /// Runs each frame in SELECT_WRESTLER. The change request it raises is consumed later by the
    /// next UpdateInput call, not here.
    /// </summary>
    private void UpdateSelectWrestler()
    {
        if (m_ChangeWrestlerTime > 0.0f)
        {
            m_ChangeWrestlerTime -= Time.deltaTime;
            if (m_ChangeWrestlerTime <= 0.0f)
            {
                m_RequestChangeWrestlerFlag = true;
            }
        }
    }

    /// <summary>
    /// Marks the current process as cancelled, draws the target process right away, and then enters
    /// WAIT_EFFECT with the timer reset. The actual switch to the target is left to
    /// UpdateWaitEffect.
    /// </summary>
    private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
    {
        // 現在表示してるもののクリア
        if (m_Process != eProcess.NULL)
        {
            // Skipped for NULL, since -1 is not a valid index into m_CancelProcessFlag.
            m_CancelProcessFlag[(int)m_Process] = true;
        }

        // クリア
        for (int i = 0; i < (int)eProcess.MAX; i++)
        {
            if (m_CancelProcessFlag[i])
            {
                switch ((eProcess)i)
                {
                    case eProcess.WAIT_INITIALIZE:
                        {

                        }
                        break;
                    case eProcess.WAIT:
                        {

                        }
                        break;
                    case eProcess.SELECT_WRESTLER:
                        {

                        }
                        break;
                }
            }
        }

        switch (nextProcess)
        {
            case eProcess.WAIT_INITIALIZE:
                {

                }
                break;
            case eProcess.WAIT:
                {

                }
                break;
            case eProcess.SELECT_WRESTLER:
                {
                    // SetDispSelectWrestler sets m_Process to SELECT_WRESTLER, and the assignment
                    // below replaces it with WAIT_EFFECT, so the widgets are drawn during the
                    // wait.
                    SetDispSelectWrestler(changeProcess);
                }
                break;
        }

        m_Process = eProcess.WAIT_EFFECT;
        m_NextProcess = nextProcess;
        m_ProcessTimer = 0.0f;
    }

    /// <summary>
    /// Makes the select screen visible using whatever InitializeSeries and SetDispIconDataForIndex
    /// have already loaded.
    /// </summary>
    private void SetDispSelectWrestler(bool changeProcess = false)
    {
        for (int i = (int)eSprite.BG; i <= (int)eSprite.TEXT_GAME_COUNT_SLASH; i++)
        {
            m_Sprite[i].SetVisible(true);
        }

        // The boss state picks exactly one background: either all boss BG layers or the plain BG
        // sprite, never both.
        if (m_BossFlag)
        {
            for (int i = 0; i < (int)eSpriteBG.MAX; i++)
            {
                m_SpriteBG[i].SetRender(true);
            }
            m_Sprite[(int)eSprite.BG].SetVisible(false);
        }
        else
        {
            for (int i = 0; i < (int)eSpriteBG.MAX; i++)
            {
                m_SpriteBG[i].SetRender(false);
            }
            m_Sprite[(int)eSprite.BG].SetVisible(true);
        }

        for (int i = 0; i <= (int)eButton.SELECT_WRESTLER_FIGHT; i++)
        {
            m_Button[i].SetVisible(true);
        }

        for (int i = (int)eText.SELECT_WRESTLER_NAME; i <= (int)eText.SELECT_WRESTLER_SERIF; i++)
        {
            m_Text[i].SetVisible(true);
        }
        for (int i = (int)eNumber.STAMINA; i <= (int)eNumber.BATTLE_TOTAL; i++)
        {
            m_Number[i].SetVisible(true);
        }
        for (int i = (int)eIcon.SKILL_TYPE_1; i <= (int)eIcon.DIFFICULTY; i++)
        {
            m_Icon[i].SetVisible(true);
        }
        // Passing true here still hides icons with m_EnableFlag false, and shows the overlay only
        // on cleared wrestlers.
        for (int i = 0; i < m_CharacterIconList.Count; i++)
        {
            m_CharacterIconList[i].SetVisible(true);
        }
        // Boss mode hides the cursor and both game-count sprites and numbers, and shows the
        // big-match caption from the program text table.
        if (m_BossFlag)
        {
            m_Sprite[(int)eSprite.CURSOR_SELECT_CHARACTER].SetVisible(false);
            m_Sprite[(int)eSprite.TEXT_GAME_COUNT_EXPLAIN].SetVisible(false);
            m_Sprite[(int)eSprite.TEXT_GAME_COUNT_SLASH].SetVisible(false);
            m_Number[(int)eNumber.BATTLE_COUNT].SetVisible(false);
            m_Number[(int)eNumber.BATTLE_TOTAL].SetVisible(false);

            string bigmatch = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NJS_NAME_BIG_MATCH);
            m_Text[(int)eText.SELECT_WRESTLER_BIG_MATCH].SetVisible(true);
            m_Text[(int)eText.SELECT_WRESTLER_BIG_MATCH].SetText(bigmatch);
        }
        else
        {
            m_Text[(int)eText.SELECT_WRESTLER_BIG_MATCH].SetVisible(false);
        }

        m_Process = eProcess.SELECT_WRESTLER;
    }

    /// <summary>
    /// Reverses SetDispSelectWrestler for every widget group, including the BIG_MATCH text and all
    /// boss BG layers, whatever the boss flag.
    /// </summary>
    private void ClearDrawSelectWrestler()
    {
        for (int i = (int)eSprite.BG; i <= (int)eSprite.TEXT_GAME_COUNT_SLASH; i++)
        {
            m_Sprite[i].SetVisible(false);
        }

        for (int i = (int)eSpriteBG.BG; i <= (int)eSpriteBG.BG_ILLUMINATION_LIGHT_03_06; i++)
        {
            m_SpriteBG[i].SetRender(false);
        }

        for (int i = (int)eButton.SELECT_WRESTLER_FIGHT; i <= (int)eButton.SELECT_WRESTLER_FIGHT; i++)
        {
            m_Button[i].SetVisible(false);
        }

        for (int i = (int)eText.SELECT_WRESTLER_NAME; i <= (int)eText.SELECT_WRESTLER_BIG_MATCH; i++)
        {
            m_Text[i].SetVisible(false);
        }
        for (int i = (int)eNumber.STAMINA; i <= (int)eNumber.BATTLE_TOTAL; i++)
        {
            m_Number[i].SetVisible(false);
        }
        for (int i = (int)eIcon.SKILL_TYPE_1; i <= (int)eIcon.DIFFICULTY; i++)
        {
            m_Icon[i].SetVisible(false);
        }
        for (int i = 0; i < m_CharacterIconList.Count; i++)
        {
            m_CharacterIconList[i].SetVisible(false);
        }
    }

    /// <summary>
    /// Handles at most one action per call, in this order: a pending timed wrestler change, then
    /// the fight button, then a tap on the grid. Each path clears m_InputEnable and sets
    /// m_Connect's condition.
    /// </summary>
    private void UpdateInputSelectWrestler()
    {
        if (m_RequestChangeWrestlerFlag)
        {
            // The flag is cleared as it is reported, so each countdown produces a single
            // CHANGE_WRESTLER.
            m_RequestChangeWrestlerFlag = false;

            m_InputEnable = false;

            m_Connect.m_Condition = eCondition.CHANGE_WRESTLER;
            m_Connect.m_SelectWrestlerID = m_SelectCharacterIndex + 1;
        }

        for (int i = 0; i <= (int)eButton.SELECT_WRESTLER_FIGHT; i++)
        {
            if (m_InputEnable)
            {
                // A completed press starts the fight, plays the menu sound and returns at once, so
                // the tap check does not run in the same call.
                if (m_Button[i].IsButton())
                {
                    m_InputEnable = false;
                    m_Connect.m_Condition = eCondition.INPUT_BUTTON;
                    m_Connect.m_Input = eInput.FIGHT;
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                    return;
                }
                else if (m_Button[i].IsDown())
                {
                    // A button that is still held down blocks the grid tap for this call, so one
                    // touch cannot hit both the button and an icon.
                    m_InputEnable = false;
                    break;
                }
            }
        }

        if (m_InputEnable)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 tap_point;
                tap_point.x = (float)Input.mousePosition.x;
                // Unity's mouse origin is the bottom-left corner, so y is flipped to a top-down
                // origin before converting to layout coordinates.
                tap_point.y = (float)(Screen.height - Input.mousePosition.y);
                tap_point.z = 0.0f;

                // Converts the tap from screen pixels into the coordinate space of the positions
                // in GetSquarePosision, so distances can be compared directly.
                Vector2 tap_original_point = MonoSingleton<GameDeviceScreenMan>.instance.ReverseConvertAspectXY(
                    tap_point.x,
                    tap_point.y
                    );

                for (int i = 0; i < m_CharacterIconList.Count; i++)
                {
                    if (!m_CharacterIconList[i].m_EnableFlag)
                    {   // 管理されていないキャラクタ
                        continue;
                    }

                    if (m_CharacterIconList[i].m_ClearFlag)
                    {   // 挑戦済み
                        continue;
                    }

                    // Skips disabled slots, cleared wrestlers and the current selection, so only a
                    // different, unfinished wrestler can be picked.
                    if (m_SelectCharacterIndex == i)
                    {   // 選択されているキャラクタ
                        continue;
                    }

                    float character_pixel_distance = CHARACTER_ICON_RADIUS * CHARACTER_ICON_RADIUS;

                    float character_x = m_CharacterIconList[i].m_Position.x - tap_original_point.x;
                    float character_y = m_CharacterIconList[i].m_Position.y - tap_original_point.y;

                    // Hit test uses squared distance. Example: icon at (134, 196) and tap at (160,
                    // 220) give 26² + 24² = 1252, which is within 1936, so it counts as a hit. The
                    // first matching icon in list order wins.
                    if (character_x * character_x + character_y * character_y <= character_pixel_distance)
                    {
                        m_InputEnable = false;

                        SetDispIconDataForIndex(i);

                        m_Connect.m_Condition = eCondition.CHANGE_WRESTLER;
                        // The ID is read after SetDispIconDataForIndex has updated
                        // m_SelectCharacterIndex, so it belongs to the icon just tapped.
                        m_Connect.m_SelectWrestlerID = m_CharacterIconList[m_SelectCharacterIndex].m_ID;

                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides every widget in every group, whatever the current process. Init, UpdateWaitInitialize
    /// and Close use it to reach a blank screen.
    /// </summary>
    private void ClearDraw()
    {
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            m_Sprite[i].SetVisible(false);
        }

        for (int i = 0; i < (int)eSpriteBG.MAX; i++)
        {
            m_SpriteBG[i].SetRender(false);
        }

        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_Button[i].SetVisible(false);
        }

        for (int i = 0; i < (int)eText.MAX; i++)
        {
            m_Text[i].SetVisible(false);
        }
        for (int i = 0; i < (int)eNumber.MAX; i++)
        {
            m_Number[i].SetVisible(false);
        }
        for (int i = 0; i < (int)eIcon.MAX; i++)
        {
            m_Icon[i].SetVisible(false);
        }
        for (int i = 0; i < m_CharacterIconList.Count; i++)
        {
            m_CharacterIconList[i].SetVisible(false);
        }
    }

    /// <summary>
    /// Linear search on m_ID alone, including slots whose m_EnableFlag is false. Returns the first
    /// match, or null when no slot has that ID.
    /// </summary>
    private CharacterIcon GetCharacterIcon(int id)
    {
        for (int i = 0; i < m_CharacterIconList.Count; i++)
        {
            if (m_CharacterIconList[i].m_ID == id)
            {
                return m_CharacterIconList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Bounds-checked access that returns null for negative or too-large indices instead of
    /// throwing.
    /// </summary>
    private CharacterIcon GetCharacterIconForIndex(int index)
    {
        if (index < 0 || m_CharacterIconList.Count <= index)
        {
            return null;
        }

        return m_CharacterIconList[index];
    }

    /// <summary>
    /// Maps a square number to its layout position. Entry 0 is a placeholder, so squares run from 1
    /// to 32: 1 to 16 on the left block and 17 to 32 on the right. For example, square 5 gives
    /// (178, 272), and numbers outside 0 to 32 throw IndexOutOfRangeException.
    /// </summary>
    private Vector2 GetSquarePosision(int id)
    {
        Vector2[] icon_positions = new Vector2[]
        {
            new Vector2(0.0f, 0.0f), // NULL-index
            new Vector2( 46, 196), new Vector2(134, 196), new Vector2(222, 196),
            new Vector2( 90, 272), new Vector2(178, 272), new Vector2(266, 272),
            new Vector2( 46, 348), new Vector2(134, 348), new Vector2(222, 348),
            new Vector2( 90, 424), new Vector2(178, 424), new Vector2(266, 424),
            new Vector2( 46, 500), new Vector2(134, 500), new Vector2(222, 500), new Vector2(310, 500),

            new Vector2(741, 196), new Vector2(829, 196),new Vector2( 917, 196),
            new Vector2(696, 272), new Vector2(785, 272), new Vector2(873, 272),
            new Vector2(741, 348), new Vector2(829, 348), new Vector2(917, 348),
            new Vector2(696, 424), new Vector2(785, 424), new Vector2(873, 424),
            new Vector2(653, 500), new Vector2(741, 500), new Vector2(829, 500),new Vector2( 917, 500),
        };

        return icon_positions[id];
    }

    /// <summary>
    /// Fills the detail panel for one grid slot. An out-of-range index logs a warning and changes
    /// nothing.
    /// </summary>
    private void SetDispIconDataForIndex(int index)
    {
        if (index < 0 || m_CharacterIconList.Count <= index)
        {
            Debug.LogWarning("アイコン指定が異常のため表示変更 : index[" + index + "] max[" + m_CharacterIconList.Count + "]");

            return;
        }

        // In boss mode the panel always shows the wrestler returned for boss flag 1, whatever the
        // index. The cursor is hidden, and m_SelectCharacterIndex is left unchanged.
        if (m_BossFlag)
        {
            m_Sprite[(int)eSprite.CURSOR_SELECT_CHARACTER].SetVisible(false);

            MenuServerDataMan.EllaLioStageWrestlerParam wrestler_data = MenuServerDataMan.GetComponent().GetEllaLioStageWrestlerDataForBossFlag(1);

            m_Text[(int)eText.SELECT_WRESTLER_NAME].SetText(wrestler_data.m_Name);
            m_Text[(int)eText.SELECT_WRESTLER_SERIF].SetText(wrestler_data.m_Serif);

            int stamina = wrestler_data.m_Stamina;
            // Shown stamina is the base value plus the difficulty's per-clear bonus times
            // m_ClearCount. For example, 500 + 20 × 3 = 560.
            int stamina_add = BattleConst.m_EllaLioStage_LevelUpStamina[(int)m_Difficulty] * m_ClearCount;
            stamina += stamina_add;
            m_Number[(int)eNumber.STAMINA].ChangeDisp(stamina);

            // Reads exactly three skill IDs, so m_SkillID must hold at least three entries. Slot i
            // fills POWER_SKILL_1 + i and skill icon i.
            for (int i = 0; i < 3; i++)
            {
                SkillInfoData one_skill = MonoSingleton<SkillInfo>.instance.GetData(wrestler_data.m_SkillID[i]);

                float power = (float)one_skill.Damage;
                int attr = (int)one_skill.AttackAttribute;

                // プレイヤーとスタイルの区別
                float style_rate = BattleConst.GetStyleSkillRate((int)wrestler_data.m_Style, attr);

                power *= style_rate;

                int power_add = BattleConst.m_EllaLioStage_LevelUpPower[(int)m_Difficulty] * m_ClearCount;

                power += power_add;

                // レベルによる補正
                int lv = (wrestler_data.m_Level <= 1) ? 0 : wrestler_data.m_Level;
                // Shown power is damage × style rate + per-clear power bonus + 3 × level, where
                // level 1 or less counts as 0. Example: 40 × 1.5 = 60, plus 5 × 2 = 10 gives 70,
                // and level 3 adds 9, for 79. The cast below truncates, so 79.6 would show as 79.
                power += 3 * lv;

                m_Number[(int)eNumber.POWER_SKILL_1 + i].ChangeDisp((int)power);

                // The skill-type icon frame is the skill's attack attribute value.
                m_Icon[i].ChangeDisp((int)one_skill.AttackAttribute);
            }

            return;
        }

        // Stored before the lookups, so UpdateInputSelectWrestler can read the new selection's ID
        // right after this returns.
        m_SelectCharacterIndex = index;

        // The cursor is centred on the icon's stored square position, the same point the tap hit
        // test uses.
        m_Sprite[(int)eSprite.CURSOR_SELECT_CHARACTER].SetPosition(m_CharacterIconList[index].m_Position);
        m_Sprite[(int)eSprite.CURSOR_SELECT_CHARACTER].SetVisible(true);

        // Outside boss mode the data is looked up by the slot's wrestler ID, not by its square
        // index.
        MenuServerDataMan.EllaLioStageWrestlerParam wrestler_data2 = MenuServerDataMan.GetComponent().GetEllaLioStageWrestlerData(m_CharacterIconList[index].m_ID);

        m_Text[(int)eText.SELECT_WRESTLER_NAME].SetText(wrestler_data2.m_Name);
        m_Text[(int)eText.SELECT_WRESTLER_SERIF].SetText(wrestler_data2.m_Serif);

        int stamina2 = wrestler_data2.m_Stamina;
        int stamina_add2 = BattleConst.m_EllaLioStage_LevelUpStamina[(int)m_Difficulty] * m_ClearCount;
        stamina2 += stamina_add2;
        m_Number[(int)eNumber.STAMINA].ChangeDisp(stamina2);

        // Uses the same stamina and power formula as the boss branch above, applied to the
        // selected wrestler's data.
        for (int i = 0; i < 3; i++)
        {
            SkillInfoData one_skill = MonoSingleton<SkillInfo>.instance.GetData(wrestler_data2.m_SkillID[i]);

            float power = (float)one_skill.Damage;
            int attr = (int)one_skill.AttackAttribute;

            // プレイヤーとスタイルの区別
            float style_rate = BattleConst.GetStyleSkillRate((int)wrestler_data2.m_Style, attr);

            power *= style_rate;

            int power_add = BattleConst.m_EllaLioStage_LevelUpPower[(int)m_Difficulty] * m_ClearCount;
            power += power_add;

            // レベルによる補正
            int lv = (wrestler_data2.m_Level <= 1) ? 0 : wrestler_data2.m_Level;
            power += 3 * lv;

            m_Number[(int)eNumber.POWER_SKILL_1 + i].ChangeDisp((int)power);

            m_Icon[i].ChangeDisp((int)one_skill.AttackAttribute);
        }
    }
}
