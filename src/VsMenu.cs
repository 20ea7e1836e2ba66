/*
 * Runs the pre-fight screen. It shows the player's and the opponent's names, points, rankings,
 * three skill icons with damage digits and type badges, then either waits for the start button or,
 * in online fight mode, drives matchmaking through NetworkUtility until a matched player or a COM
 * wrestler loaded from server text files is fixed. Awake builds every sprite, button and font
 * once; StartVsMenu fills them and fades in, and Update then calls one phase method per frame
 * chosen by m_Phase. A phase usually leaves by setting m_NextPhase and switching to FADE_OUT,
 * which jumps to m_NextPhase when the fade completes. The owner polls GetVsMenuPhase to learn the
 * screen finished normally, while cancels and back-button exits load another scene from here.
 */
using UnityEngine;

public class VsMenu : MonoBehaviour
{
    /// <summary>
    /// Written into UserData.EnemyWrestlerId when online matchmaking falls back to a COM wrestler
    /// in phaseOnlineDecidedWait.
    /// </summary>
    private const int DISABLE_ENEMY_ID = 0;

    [SerializeField]
    private GameObject m_Gui;

    [SerializeField]
    private GameObject m_Btn;

    [SerializeField]
    private GameObject m_Font;

    [SerializeField]
    private TextAsset m_GuiSpriteLayout;

    [SerializeField]
    private TextAsset m_BtnSpriteLayout;

    [SerializeField]
    private TextAsset m_SkillInit;

    [SerializeField]
    private GameObject m_DirLight;

    [SerializeField]
    private GameObject m_EnemyWrestler;

    [SerializeField]
    private AnimationClip[] m_StartButtonAnim;

    [SerializeField]
    private GameObject m_WindowCommonPrefab;

    /// <summary>
    /// One SpriteInit per row of m_SkillInit, indexed by eSpriteInit; these rows are never drawn
    /// themselves but supply UVs for skill icons and damage numerals.
    /// </summary>
    private GameSpriteMan.SpriteInit[] m_SkillSpriteInit;

    /// <summary>
    /// Sized by the GUI CSV's row count, but only the first eSprite.MAX rows are filled and read.
    /// </summary>
    private GameSpriteMan.SpriteInit[] m_SpriteInit;

    /// <summary>
    /// Indexed by eSprite; every sprite of the screen is created up front in Awake and afterwards
    /// only shown, hidden, moved or re-textured.
    /// </summary>
    private GameSprite2D[] m_Sprite;

    /// <summary>
    /// Rows come in OFF/ON pairs as laid out by eBtnSprite, so button n uses rows 2n and 2n+1.
    /// </summary>
    private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;

    private GameButton[] m_Button;

    /// <summary>
    /// Built from the START layout row for both states; StartVsMenu makes it visible only outside
    /// online fight mode.
    /// </summary>
    private GameButton m_StartButton;

    /// <summary>
    /// Instantiated from m_WindowCommonPrefab in Awake; the OK button and m_MessageText are
    /// reparented under its root transform so they are carried with the window.
    /// </summary>
    private WindowCommon m_WindowMessage;

    /// <summary>
    /// Becomes true once a fade-out finishes without an online cancel, including back-button exits;
    /// read through GetVsMenuPhase.
    /// </summary>
    private bool m_VsMenuEnd;

    private Battle m_Battle;

    /// <summary>
    /// Selects which phase method Update runs this frame.
    /// </summary>
    private ePhase m_Phase;

    /// <summary>
    /// Phase that FADE_IN and FADE_OUT switch to once their fade completes, so a phase sets this
    /// before switching to a fade.
    /// </summary>
    private ePhase m_NextPhase;

    /// <summary>
    /// Accumulated every frame by starStart, whatever the phase, and turned into a 30-per-second
    /// frame count there.
    /// </summary>
    private float m_StarStartTime;

    private GameFont m_PlayerName;

    private GameFont m_PlayerPoint;

    private GameFont m_PlayerRanking;

    private GameFont m_PlayerJob;

    private GameFont m_PlayerTeam;

    private GameFont m_EnemyName;

    private GameFont m_EnemyPoint;

    private GameFont m_EnemyRanking;

    private GameFont m_EnemyJob;

    private GameFont m_EnemyTeam;

    private GameFont m_MessageText;

    /// <summary>
    /// Shared seconds counter: phaseOnlineMatchWait counts toward its 150 s limit with it, and
    /// phaseOnlineSelectWait zeroes it before phaseOnlineDecidedWait reuses it for its 1 s and 18 s
    /// limits.
    /// </summary>
    private float m_TimeOut;

    /// <summary>
    /// The previous frame's m_TimeOut during the search, kept so the COM-battle check can notice
    /// when a WaitMinSec boundary has just been crossed.
    /// </summary>
    private float m_OldTime;

    /// <summary>
    /// Set on every cancelled or failed online path; it keeps m_VsMenuEnd false, so GetVsMenuPhase
    /// does not report a finish after a cancel.
    /// </summary>
    private bool m_OnlineCancel;

    /// <summary>
    /// Passed to Battle.OnlineRemovePlayerAnimation on cancel; set only when a network request
    /// ended in an error and ErrorWait returned true.
    /// </summary>
    private bool m_DefAnimFlag;

    private UiAnimData m_UiAnimData;

    private GameButton m_BackButton;

    /// <summary>
    /// Set by the back button; makes phaseFadeOut park the wrestler, reset the cameras and load a
    /// map scene instead of just ending.
    /// </summary>
    private bool m_flg_ReturnMenu;

    /// <summary>
    /// Starts from UserData.SpecialSkill_Slot and is written back each time a skill button is
    /// pressed in a tutorial battle.
    /// </summary>
    private int m_Select_SpecialSkill_Slot;

    /// <summary>
    /// Filled from the series-event response and copied to
    /// UserData.NetworkSeriesEvent_TotalGetStar.
    /// </summary>
    private int m_TotalGetStar;

    /// <summary>
    /// Countdown while the opponent-found window is open: 5.9 s in SOLO match mode and 8.9 s
    /// otherwise.
    /// </summary>
    private float m_BattleMoveTimer;

    /// <summary>
    /// Whole seconds left on m_BattleMoveTimer; during the countdown it is only lowered, never
    /// raised.
    /// </summary>
    private int m_LastDispTimer;

    /// <summary>
    /// Current frame (0 to 7) of the animated daily-champion logo.
    /// </summary>
    private int m_DailyChampionLogoIndex;

    /// <summary>
    /// Seconds spent in the current logo frame; the overshoot carries into the next frame.
    /// </summary>
    private float m_DailyChampionLogoTimer;

    /// <summary>
    /// Last swap made by a tap; phaseStart resets it to NULL at the top of each of its frames,
    /// other phases leave it as last set.
    /// </summary>
    private Battle.eWrestler m_ChangeWrestler;

    /// <summary>
    /// Team member (0 or 1) shown on the player side; it cycles on taps only in PAIR_MIX and stays
    /// 0 otherwise.
    /// </summary>
    private int m_SelectPlayerIndex;

    /// <summary>
    /// Team member shown on the enemy side; besides taps, phaseOnlineDecidedWait overwrites it with
    /// the opponent's chosen order.
    /// </summary>
    private int m_SelectEnemyIndex;

    /// <summary>
    /// Seconds waited in the current step of phaseOnlineDisconnectWait.
    /// </summary>
    private float m_delay_network_error;

    /// <summary>
    /// Step of phaseOnlineDisconnectWait: 0 waits and then posts the save request, 1 waits for its
    /// answer.
    /// </summary>
    private int m_phase_network_error;

    /// <summary>
    /// True once matchmaking decides to fight a COM wrestler loaded from server files instead of a
    /// matched player; several online phases branch on it.
    /// </summary>
    private bool m_flg_ComBattle;

    /// <summary>
    /// Count of failed COM rolls; each one adds a percentage point to the next roll's chance.
    /// </summary>
    private int m_count_CheckComBattle;

    /// <summary>
    /// Three buttons built over the PLAYER_TEC_1..3 layout rows, used to pick the special-skill
    /// slot in tutorial battles.
    /// </summary>
    private GameButton[] m_Btn_Select_SpecialSkill;

    /// <summary>
    /// Current cursor scale; each call to Select_SpecialSkill_Slot shrinks it by 3 % and it jumps
    /// to 1.1 once below 0.75.
    /// </summary>
    private float Select_SpecialSkill_Slot_scale = 1f;

    /// <summary>
    /// Seconds into the hint-message blink cycle, 2 s long outside PAIR_MIX and 4 s long in
    /// PAIR_MIX.
    /// </summary>
    private float Select_SpecialSkill_Slot_Message_frame;

    /// <summary>
    /// Alternates between 0 and 1 so PAIR_MIX shows SELECT_MESSAGE_TAG_00 and SELECT_MESSAGE_TAG_01
    /// in turn.
    /// </summary>
    private int Select_SpecialSkill_MessageType;

    /// <summary>
    /// Character-data file name for the COM wrestler, built by Load_WrestlerEditData.
    /// </summary>
    private string select_wrestler_chardata = string.Empty;

    /// <summary>
    /// Costume-data file name for the COM wrestler, built with the same suffix as the character
    /// file.
    /// </summary>
    private string select_wrestler_costume = string.Empty;

    /// <summary>
    /// Text of the last finished mode-0 read; parsed as JSON whose "User" object becomes the
    /// opponent's user data.
    /// </summary>
    private string char_data = string.Empty;

    /// <summary>
    /// Text of the last finished mode-1 read; handed to Battle.SetOnlineWrestler.
    /// </summary>
    private string edit_data = string.Empty;

    /// <summary>
    /// Step of the COM loading sequence in phaseOnlineWrestlerEditWait; set to 0 before the
    /// sequence starts and again when it completes.
    /// </summary>
    private int editdata_load_seq;

    /// <summary>
    /// Mode of the file read in flight, which tells Load_Server_WrestlerEditDataWait which string
    /// receives the text.
    /// </summary>
    private int server_load_data_type;

    public struct UiAnimData {
        public int StartFrame;
        public eUiAnimDataType Type;
        public eSprite SpriteNumber;
        public float FractionTime;
        public int DistanceFrame;
        public Vector3 StartData;
        public Vector3 EndData;
    }

    /// <summary>
    /// Row order of the button layout CSV: each button's inactive sprite followed by its active
    /// one.
    /// </summary>
    private enum eBtnSprite
    {
        OK_OFF = 0,
        OK_ON = 1,
        MAX = 2
    }

    /// <summary>
    /// Only OK exists, so Awake creates a single button from button-layout rows 0 and 1.
    /// </summary>
    private enum eButton
    {
        OK = 0,
        MAX = 1
    }

    /// <summary>
    /// Index order for the five damage digits of a skill, highest place first, matching the _10000
    /// to _1 order of the digit sprites in eSprite.
    /// </summary>
    private enum eDigit
    {
        PLACE_10000 = 0,
        PLACE_1000 = 1,
        PLACE_100 = 2,
        PLACE_10 = 3,
        PLACE_1 = 4,
        MAX = 5
    }

    /// <summary>
    /// Phases 2 to 14 are only entered in online fight mode; offline fights go from FADE_IN to
    /// START and then out through FADE_OUT.
    /// </summary>
    public enum ePhase
    {
        STANDBY = 0,
        START = 1,
        ONLINE_MATCH_START = 2,
        ONLINE_MATCH_WAIT = 3,
        ONLINE_MATCH_TIMEOUT_WAIT = 4,
        ONLINE_USER_DATA_WAIT = 5,
        ONLINE_SERIES_EVENT_STAR_WAIT = 6,
        ONLINE_WRESTLER_BATTLE_START_WAIT = 7,
        ONLINE_WRESTLER_EDIT_PARAM_WAIT = 8,
        ONLINE_TAG_PARAM_WAIT = 9,
        ONLINE_WRESTLER_EDIT_WAIT = 10,
        ONLINE_SELECT_WAIT = 11,
        ONLINE_DECIDED_WAIT = 12,
        ONLINE_DISCONNECT_WAIT = 13,
        ONLINE_CANCEL_NEXT_LEVEL = 14,
        FADE_IN = 15,
        FADE_OUT = 16,
        RETURN_MENU = 17,
        MAX = 18
    }

    /// <summary>
    /// Order must match the GUI layout CSV rows. BG_MAX shares the value 5 with INFO_BASE_L, so it
    /// marks the end of the back-layer range rather than naming a sprite. Each skill owns five
    /// digit sprites, so skill n's digits start at its _10000 entry, five entries after the
    /// previous skill's.
    /// </summary>
    public enum eSprite
    {
        SCROLL_BG = 0,
        STAR_R_1 = 1,
        STAR_R_2 = 2,
        STAR_B_1 = 3,
        STAR_B_2 = 4,
        BG_MAX = 5,
        INFO_BASE_L = 5,
        INFO_BASE_R = 6,
        INFO_BASE_C = 7,
        INFO_BASE_CC = 8,
        PLAYER_TYPE_FONT = 9,
        PLAYER_POINT_FONT = 10,
        PLAYER_PT_FONT = 11,
        PLAYER_RANKING_FONT = 12,
        PLAYER_TECHNIQUE_FONT = 13,
        ENEMY_TYPE_FONT = 14,
        ENEMY_POINT_FONT = 15,
        ENEMY_PT_FONT = 16,
        ENEMY_RANKING_FONT = 17,
        ENEMY_TECHNIQUE_FONT = 18,
        VS_MARK = 19,
        START = 20,
        START_MOJI = 21,
        START_MOJI_FLASH = 22,
        PLAYER_STRONG = 23,
        PLAYER_SHOOT = 24,
        PLAYER_LUCHA = 25,
        PLAYER_POWER = 26,
        ENEMY_STRONG = 27,
        ENEMY_SHOOT = 28,
        ENEMY_LUCHA = 29,
        ENEMY_POWER = 30,
        PLAYER_TEC_1 = 31,
        PLAYER_TEC_2 = 32,
        PLAYER_TEC_3 = 33,
        ENEMY_TEC_1 = 34,
        ENEMY_TEC_2 = 35,
        ENEMY_TEC_3 = 36,
        PLAYER_TEC_NUM_1_10000 = 37,
        PLAYER_TEC_NUM_1_1000 = 38,
        PLAYER_TEC_NUM_1_100 = 39,
        PLAYER_TEC_NUM_1_10 = 40,
        PLAYER_TEC_NUM_1_1 = 41,
        PLAYER_TEC_NUM_2_10000 = 42,
        PLAYER_TEC_NUM_2_1000 = 43,
        PLAYER_TEC_NUM_2_100 = 44,
        PLAYER_TEC_NUM_2_10 = 45,
        PLAYER_TEC_NUM_2_1 = 46,
        PLAYER_TEC_NUM_3_10000 = 47,
        PLAYER_TEC_NUM_3_1000 = 48,
        PLAYER_TEC_NUM_3_100 = 49,
        PLAYER_TEC_NUM_3_10 = 50,
        PLAYER_TEC_NUM_3_1 = 51,
        ENEMY_TEC_NUM_1_10000 = 52,
        ENEMY_TEC_NUM_1_1000 = 53,
        ENEMY_TEC_NUM_1_100 = 54,
        ENEMY_TEC_NUM_1_10 = 55,
        ENEMY_TEC_NUM_1_1 = 56,
        ENEMY_TEC_NUM_2_10000 = 57,
        ENEMY_TEC_NUM_2_1000 = 58,
        ENEMY_TEC_NUM_2_100 = 59,
        ENEMY_TEC_NUM_2_10 = 60,
        ENEMY_TEC_NUM_2_1 = 61,
        ENEMY_TEC_NUM_3_10000 = 62,
        ENEMY_TEC_NUM_3_1000 = 63,
        ENEMY_TEC_NUM_3_100 = 64,
        ENEMY_TEC_NUM_3_10 = 65,
        ENEMY_TEC_NUM_3_1 = 66,
        LOGO_CHALLENGE_BONUS = 67,
        LOGO_CHALLENGE_BONUS_RATE = 68,
        LOGO_CHALLENGE_BONUS_FLASH = 69,
        WINDOW_STAR = 70,
        NUMBER_STAR_10 = 71,
        NUMBER_STAR_1 = 72,
        PLATE_PLAYER_BURST_EFFECT = 73,
        PLATE_ENEMY_BURST_EFFECT = 74,
        LOGO_DAILY_CHAMPION_SHIP = 75,
        BACK_BUTTON_OFF = 76,
        BACK_BUTTON_ON = 77,
        SELECT_SKILL_CURSOR = 78,
        SELECT_MESSAGE = 79,
        SELECT_MESSAGE_TAG_00 = 80,
        SELECT_MESSAGE_TAG_01 = 81,
        MAX = 82
    }

    /// <summary>
    /// Row order of the skill CSV: numerals 0 to 9 for attack attribute 0, then for attribute 1,
    /// then for attribute 2, then the three icons, so attribute a with digit d is row a*10+d and
    /// its icon is row 30+a.
    /// </summary>
    private enum eSpriteInit
    {
        STRIKE_NUM_0_S = 0,
        STRIKE_NUM_1_S = 1,
        STRIKE_NUM_2_S = 2,
        STRIKE_NUM_3_S = 3,
        STRIKE_NUM_4_S = 4,
        STRIKE_NUM_5_S = 5,
        STRIKE_NUM_6_S = 6,
        STRIKE_NUM_7_S = 7,
        STRIKE_NUM_8_S = 8,
        STRIKE_NUM_9_S = 9,
        CHOKE_NUM_0_S = 10,
        CHOKE_NUM_1_S = 11,
        CHOKE_NUM_2_S = 12,
        CHOKE_NUM_3_S = 13,
        CHOKE_NUM_4_S = 14,
        CHOKE_NUM_5_S = 15,
        CHOKE_NUM_6_S = 16,
        CHOKE_NUM_7_S = 17,
        CHOKE_NUM_8_S = 18,
        CHOKE_NUM_9_S = 19,
        FLIP_NUM_0_S = 20,
        FLIP_NUM_1_S = 21,
        FLIP_NUM_2_S = 22,
        FLIP_NUM_3_S = 23,
        FLIP_NUM_4_S = 24,
        FLIP_NUM_5_S = 25,
        FLIP_NUM_6_S = 26,
        FLIP_NUM_7_S = 27,
        FLIP_NUM_8_S = 28,
        FLIP_NUM_9_S = 29,
        STRIKE_ICON = 30,
        CHOKE_ICON = 31,
        FLIP_ICON = 32,
        MAX = 33
    }

    public enum eUiAnimDataType
    {
        POSITION = 0,
        SCALE = 1,
        ALPHA = 2,
        VISIBLE = 3,
        PLAYER_NAME_POSITION = 4,
        ENEMY_NAME_POSITION = 5,
        PLAYER_MODEL_POSITION = 6,
        ENEMY_MODEL_POSITION = 7,
        MAX = 8
    }

    /// <summary>
    /// Builds all fixed UI once, leaving most opponent-side items hidden until their data is known.
    /// GlobalScriptManLoader is added before any other work in this method.
    /// </summary>
    private void Awake()
    {
        base.gameObject.AddComponent<GlobalScriptManLoader>();
        // Every skill CSV row becomes a SpriteInit; the rows supply UVs for icons and numerals
        // later rather than being drawn.
        CsvToArray skillCsv = new CsvToArray(m_SkillInit);
        int skillLineCount = skillCsv.GetLineCount();
        m_SkillSpriteInit = new GameSpriteMan.SpriteInit[skillLineCount];
        for (int i = 0; i < skillLineCount; i++)
        {
            m_SkillSpriteInit[i] = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInit(skillCsv.GetArray(i));
        }
        CsvToArray guiCsv = new CsvToArray(m_GuiSpriteLayout);
        int guiLineCount = guiCsv.GetLineCount();
        m_SpriteInit = new GameSpriteMan.SpriteInit[guiLineCount];
        // The GUI layout CSV must provide at least eSprite.MAX (82) rows, in eSprite order.
        // The first 5 (up to BG_MAX) go on the back layer and the rest on the front.
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            m_SpriteInit[i] = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInit(guiCsv.GetArray(i));
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            if (i < (int)eSprite.BG_MAX)
            {
                m_Sprite[i].SetLayer(GameSpriteMan.eLayer.BACK);
            }
            else
            {
                m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
            }
        }
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
        m_Button = new GameButton[(int)eButton.MAX];
        // One pass for eButton.OK, using button-layout rows 0 and 1; the button stays hidden until
        // an online opponent has been found.
        for (int index = 0; index < (int)eButton.MAX; index++)
        {
            int spriteIndex = index * 2;
            m_Button[index] = MonoSingleton<GameButtonMan>.instance.Create(m_BtnSpriteInit[spriteIndex], m_BtnSpriteInit[spriteIndex + 1], m_Btn.transform, null);
            m_Button[index].SetLayer(GameSpriteMan.eLayer.WINDOW_1);
            m_Button[index].SetVisible(false);
        }
        // The same init row is used for both states, so pressing a skill button does not change
        // its look; playerInfoInit and SetWrestlerData later swap its UVs to the skill's attribute
        // icon.
        m_Btn_Select_SpecialSkill = new GameButton[3];
        for (int slot = 0; slot < 3; slot++)
        {
            m_Btn_Select_SpecialSkill[slot] = MonoSingleton<GameButtonMan>.instance.Create(m_SpriteInit[(int)eSprite.PLAYER_TEC_1 + slot], m_SpriteInit[(int)eSprite.PLAYER_TEC_1 + slot], m_Btn.transform, null);
            m_Btn_Select_SpecialSkill[slot].SetLayer(GameSpriteMan.eLayer.FRONT);
            m_Btn_Select_SpecialSkill[slot].SetVisible(false);
        }
        // The scrolling background gets the UV-scroll material; the other four back-layer sprites
        // are the stars that starStart animates.
        m_Sprite[(int)eSprite.SCROLL_BG].SetMaterial(GameSpriteMan.eMaterial.UV_SCROLL);
        m_Sprite[(int)eSprite.SCROLL_BG].SetShaderUvScroll(1f, 0f, -1f);
        // Stars start invisible at alpha 0 with additive blending and a blink prepared; starStart
        // makes each one visible and enables its blink on its turn.
        for (int i = (int)eSprite.STAR_R_1; i <= (int)eSprite.STAR_B_2; i++)
        {
            m_Sprite[i].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
            m_Sprite[i].SetBlink(1f, 0f, 2f, true);
            m_Sprite[i].SetAlpha(0f);
            m_Sprite[i].SetVisible(false);
        }
        // Enemy details start hidden because online fights only learn them after matching;
        // enemyInfoInit or onlinePlayerInit later turns back on what applies to the fight.
        m_Sprite[(int)eSprite.ENEMY_TYPE_FONT].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_POINT_FONT].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_PT_FONT].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_RANKING_FONT].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_TECHNIQUE_FONT].SetVisible(false);
        m_Sprite[(int)eSprite.PLAYER_STRONG].SetVisible(false);
        m_Sprite[(int)eSprite.PLAYER_SHOOT].SetVisible(false);
        m_Sprite[(int)eSprite.PLAYER_LUCHA].SetVisible(false);
        m_Sprite[(int)eSprite.PLAYER_POWER].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_STRONG].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_SHOOT].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_LUCHA].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_POWER].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_TEC_1].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_TEC_2].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_TEC_3].SetVisible(false);
        for (int i = (int)eSprite.ENEMY_TEC_NUM_1_10000; i <= (int)eSprite.ENEMY_TEC_NUM_3_1; i++)
        {
            m_Sprite[i].SetVisible(false);
        }
        // The three challenge-bonus sprites are switched off through SetRender, the same switch
        // SetVisibleChallengeBonus uses, so they stay off until that call.
        for (int i = (int)eSprite.LOGO_CHALLENGE_BONUS; i <= (int)eSprite.LOGO_CHALLENGE_BONUS_FLASH; i++)
        {
            m_Sprite[i].SetRender(false);
        }
        m_Sprite[(int)eSprite.LOGO_CHALLENGE_BONUS_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_Sprite[(int)eSprite.LOGO_CHALLENGE_BONUS_FLASH].AnimPlay(0);
        // The five sprites from WINDOW_STAR to PLATE_ENEMY_BURST_EFFECT start hidden;
        // SetVisibleGetStar and SetVisiblePlayerBurstStar reveal the burst plates.
        for (int i = (int)eSprite.WINDOW_STAR; i <= (int)eSprite.PLATE_ENEMY_BURST_EFFECT; i++)
        {
            m_Sprite[i].SetVisible(false);
        }
        m_Sprite[(int)eSprite.LOGO_DAILY_CHAMPION_SHIP].SetVisible(false);
        // Animation slot 0 of both START_MOJI sprites is bound to the inspector clips; StartVsMenu
        // plays them for non-online fights.
        m_Sprite[(int)eSprite.START_MOJI].AddAnimation(0, m_StartButtonAnim[0], "START_MOJI_ANIM");
        m_Sprite[(int)eSprite.START_MOJI_FLASH].AddAnimation(0, m_StartButtonAnim[1], "START_FLASH_ANIM");
        m_Sprite[(int)eSprite.START_MOJI_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_Sprite[(int)eSprite.START_MOJI_FLASH].SetAlpha(0f);
        // In PAIR_MIX both burst plates get the same offset of (0, -24).
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            m_Sprite[(int)eSprite.PLATE_PLAYER_BURST_EFFECT].SetPosOffset(0f, -24f);
            m_Sprite[(int)eSprite.PLATE_ENEMY_BURST_EFFECT].SetPosOffset(0f, -24f);
        }
        // Fonts sit at fixed screen coordinates: player items around x 188 to 330 and the enemy
        // items mirrored around x 770 to 912.
        m_PlayerName = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 188f, 448f, string.Empty, m_Font.transform);
        m_PlayerName.SetAnchor(TextAnchor.LowerCenter);
        m_PlayerName.SetSize(1.02f);
        m_PlayerName.SetVisible(true);
        m_PlayerName.transform.name = "FONT_PLAYER_NAME";
        m_PlayerPoint = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 330f, 533.5f, UserData.instance.WrestlerPointTotal.ToString(), m_Font.transform);
        m_PlayerPoint.SetAnchor(TextAnchor.LowerRight);
        m_PlayerPoint.SetSize(0.75f);
        m_PlayerPoint.SetVisible(true);
        m_PlayerPoint.transform.name = "FONT_PLAYER_POINT";
        m_PlayerRanking = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 330f, 570.5f, "0000", m_Font.transform);
        m_PlayerRanking.SetAnchor(TextAnchor.MiddleRight);
        m_PlayerRanking.SetSize(0.8f);
        m_PlayerRanking.SetVisible(true);
        m_PlayerRanking.transform.name = "FONT_PLAYER_RANKING";
        m_PlayerJob = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 188f, 528.5f, "0000", m_Font.transform);
        m_PlayerJob.SetAnchor(TextAnchor.LowerCenter);
        m_PlayerJob.SetSize(0.9f);
        m_PlayerJob.SetVisible(false);
        m_PlayerJob.transform.name = "FONT_PLAYER_JOB";
        m_PlayerTeam = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 12f, 415f, "TEAM", m_Font.transform);
        m_PlayerTeam.SetAnchor(TextAnchor.MiddleLeft);
        m_PlayerTeam.SetSize(0.4f);
        m_PlayerTeam.SetVisible(false);
        m_PlayerTeam.transform.name = "FONT_PLAYER_TEAM";
        m_EnemyName = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 770f, 448f, string.Empty, m_Font.transform);
        m_EnemyName.SetAnchor(TextAnchor.LowerCenter);
        m_EnemyName.SetSize(1.02f);
        m_EnemyName.SetVisible(true);
        m_EnemyName.transform.name = "FONT_ENEMY_NAME";
        // The enemy point text starts as the player's own total; onlinePlayerInit replaces it with
        // the opponent's total before showing it.
        m_EnemyPoint = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 912f, 533.5f, UserData.instance.WrestlerPointTotal.ToString(), m_Font.transform);
        m_EnemyPoint.SetAnchor(TextAnchor.MiddleRight);
        m_EnemyPoint.SetSize(0.8f);
        m_EnemyPoint.SetVisible(false);
        m_EnemyPoint.transform.name = "FONT_ENEMY_POINT";
        m_EnemyRanking = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 912f, 570.5f, "0000", m_Font.transform);
        m_EnemyRanking.SetAnchor(TextAnchor.MiddleRight);
        m_EnemyRanking.SetSize(0.8f);
        m_EnemyRanking.SetVisible(false);
        m_EnemyRanking.transform.name = "FONT_ENEMY_RANKING";
        m_EnemyJob = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 770f, 528.5f, "0000", m_Font.transform);
        m_EnemyJob.SetAnchor(TextAnchor.LowerCenter);
        m_EnemyJob.SetSize(0.9f);
        m_EnemyJob.SetVisible(false);
        m_EnemyJob.transform.name = "FONT_ENEMY_JOB";
        m_EnemyTeam = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 584f, 415f, "TEAM", m_Font.transform);
        m_EnemyTeam.SetAnchor(TextAnchor.MiddleLeft);
        m_EnemyTeam.SetSize(0.4f);
        m_EnemyTeam.SetVisible(false);
        m_EnemyTeam.transform.name = "FONT_PLAYER_TEAM";
        // The message font goes on the WINDOW_1 layer so it draws with the message window it is
        // reparented under further down.
        m_MessageText = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 320f, string.Empty, m_Font.transform);
        m_MessageText.SetAnchor(TextAnchor.LowerCenter);
        m_MessageText.SetSize(1f);
        m_MessageText.SetVisible(false);
        m_MessageText.gameObject.layer = (int)GameSpriteMan.eLayer.WINDOW_1;
        m_MessageText.SetAnchor(TextAnchor.LowerCenter);
        m_MessageText.SetSize(0.6f);
        m_MessageText.SetLineSpacing(0.63f);
        m_MessageText.transform.name = "FONT_MESSAGE";
        m_StartButton = GameButtonMan.instance.Create(m_SpriteInit[(int)eSprite.START], m_SpriteInit[(int)eSprite.START], m_Btn.transform, null);
        m_StartButton.SetVisible(false);
        m_VsMenuEnd = false;
        // The eSprite entries for the back button are hidden; the button created from the same
        // init rows is what the player sees.
        m_BackButton = GameButtonMan.instance.Create(m_SpriteInit[(int)eSprite.BACK_BUTTON_OFF], m_SpriteInit[(int)eSprite.BACK_BUTTON_ON], m_Btn.transform, null);
        m_Sprite[(int)eSprite.BACK_BUTTON_OFF].SetVisible(false);
        m_Sprite[(int)eSprite.BACK_BUTTON_ON].SetVisible(false);
        m_BackButton.SetLayer(GameSpriteMan.eLayer.FRONT);
        m_BackButton.SetVisible(true);
        m_flg_ReturnMenu = false;
        if (UserData.instance.FightMode == BattleConst.eFightMode.ONLINE)
        {
            m_BackButton.SetVisible(false);
        }
        // Whatever the online check above set, the back button's visibility ends up equal to
        // BattleConst.m_Display_BackButton.
        bool visible = false;
        if (BattleConst.m_Display_BackButton)
        {
            visible = true;
        }
        m_BackButton.SetVisible(visible);
        // Both clips are handed to the message window for its opening and closing animations.
        AnimationClip inClip = GameDataMan.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
        AnimationClip outClip = GameDataMan.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
        m_WindowMessage = UnityEngine.Object.Instantiate<GameObject>(m_WindowCommonPrefab).GetComponent<WindowCommon>();
        m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_1, false, inClip, outClip, 8f);
        Transform rootTransform = m_WindowMessage.GetRootTransform();
        m_Button[(int)eButton.OK].transform.parent = rootTransform;
        m_MessageText.transform.parent = rootTransform;
        // The Battle component on the same GameObject supplies the wrestler controllers, so it
        // must be present before StartVsMenu runs.
        m_Battle = base.gameObject.GetComponent<Battle>();
        // STANDBY does nothing until StartVsMenu moves the screen to FADE_IN.
        m_Phase = ePhase.STANDBY;
        m_NextPhase = ePhase.START;
        m_StarStartTime = 0f;
        m_OnlineCancel = false;
        m_DefAnimFlag = false;
        m_UiAnimData.SpriteNumber = eSprite.STAR_R_1;
        m_TimeOut = 0f;
        m_OldTime = 0f;
        m_BattleMoveTimer = 0f;
        m_LastDispTimer = 0;
        m_DailyChampionLogoIndex = 0;
        m_DailyChampionLogoTimer = 0f;
        m_ChangeWrestler = Battle.eWrestler.NULL;
        m_SelectPlayerIndex = 0;
        m_SelectEnemyIndex = 0;
        m_flg_ComBattle = false;
        m_count_CheckComBattle = 0;
        m_Select_SpecialSkill_Slot = UserData.instance.SpecialSkill_Slot;
    }

    /// <summary>
    /// Fills the left panel from UserData and the player's first wrestler controller. A total
    /// ranking of -1 replaces the number with the aggregate text, re-anchored, moved to (230, 564)
    /// and resized to 0.9. The skill buttons take the icon row 30+AttackAttribute, so attribute 2
    /// uses row 32, FLIP_ICON. Hint sprites are hidden here, and only tutorial battles go on to
    /// show the player's burst plate.
    /// </summary>
    private void playerInfoInit()
    {
        WrestlerController wrestlerController = m_Battle.GetWrestlerController(BattleConst.eCharaType.PLAYER, 0);
        m_PlayerName.SetText(UserData.instance.NickName);
        // In PAIR_MIX the tag nickname replaces the nickname just set and the TEAM label is shown.
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            m_PlayerName.SetText(UserData.instance.TagNickName);
            m_PlayerTeam.SetVisible(true);
        }
        m_PlayerPoint.SetText(UserData.instance.WrestlerPointTotal.ToString());
        if (UserData.instance.GetRanking((int)MenuServerDataMan.eRanking.CATEGORY_TOTAL) == -1)
        {
            m_PlayerRanking.SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_TEXT_AGGREGATE));
            m_PlayerRanking.SetAnchor(TextAnchor.LowerCenter);
            m_PlayerRanking.SetPosition(new Vector2(230f, 564f));
            m_PlayerRanking.SetSize(0.9f);
        }
        else
        {
            m_PlayerRanking.SetText(UserData.instance.GetRanking((int)MenuServerDataMan.eRanking.CATEGORY_TOTAL).ToString());
            m_PlayerRanking.SetAnchor(TextAnchor.MiddleRight);
        }
        SetWrestlerData(BattleConst.eCharaType.PLAYER, m_SelectPlayerIndex, true);
        int i = 0;
        while (i < 3)
        {
            SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(wrestlerController.GetSkillId(i));
            int iconRow = (int)eSpriteInit.STRIKE_ICON + (int)data.AttackAttribute;
            m_Btn_Select_SpecialSkill[i].GetInActiveSprite().SetUv(m_SkillSpriteInit[iconRow].m_TexUv, m_SkillSpriteInit[iconRow].m_Rot);
            m_Btn_Select_SpecialSkill[i].GetActiveSprite().SetUv(m_SkillSpriteInit[iconRow].m_TexUv, m_SkillSpriteInit[iconRow].m_Rot);
            m_Btn_Select_SpecialSkill[i].SetVisible(true);
            i++;
        }
        m_Sprite[(int)eSprite.SELECT_SKILL_CURSOR].SetVisible(false);
        m_Sprite[(int)eSprite.SELECT_MESSAGE].SetVisible(false);
        m_Sprite[(int)eSprite.SELECT_MESSAGE_TAG_00].SetVisible(false);
        m_Sprite[(int)eSprite.SELECT_MESSAGE_TAG_01].SetVisible(false);
        if (!UserData.instance.TutorialBattle)
        {
            return;
        }
        SetVisiblePlayerBurstStar(true);
    }

    /// <summary>
    /// Offline only. The opponent's data source is picked in priority order: raid regulation data,
    /// then daily-champion data, then EllaLio stage data for both stage fight modes, and otherwise
    /// the WrestlerInfo entry for UserData.EnemyWrestlerId. Points and ranking stay hidden for
    /// these opponents; only the name, type label and technique label come on with the skill rows.
    /// </summary>
    private void enemyInfoInit()
    {
        WrestlerInfoData wrestlerInfoData;
        if (UserData.instance.NetworkRegulation_Mode == (int)BattleConst.eNetworkRegulationMode.RAID)
        {
            wrestlerInfoData = UserData.instance.RaidWrestlerData;
        }
        else if (UserData.instance.FightMode == BattleConst.eFightMode.DAILY_CHAMPION_MATCH)
        {
            wrestlerInfoData = UserData.instance.DailyChampionWrestlerInfoData;
        }
        else if (UserData.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD || UserData.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS)
        {
            wrestlerInfoData = UserData.instance.EllaLioStageWrestlerData;
        }
        else
        {
            wrestlerInfoData = MonoSingleton<WrestlerInfo>.instance.GetData(UserData.instance.EnemyWrestlerId);
        }
        m_EnemyName.SetText(wrestlerInfoData.Name);
        // In PAIR_MIX the opposing tag team's name replaces the wrestler name and the TEAM label
        // is shown.
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            m_EnemyName.SetText(UserData.instance.EnemyTagTeamData.m_TeamName);
            m_EnemyTeam.SetVisible(true);
        }
        SetWrestlerData(BattleConst.eCharaType.ENEMY, m_SelectEnemyIndex, true);
        m_Sprite[(int)eSprite.ENEMY_TYPE_FONT].SetVisible(true);
        m_Sprite[(int)eSprite.ENEMY_TECHNIQUE_FONT].SetVisible(true);
    }

    /// <summary>
    /// Fills the right panel from the matched opponent's data held in UserData and shows every
    /// opponent item Awake left hidden. A total ranking of -1 gets the same treatment as on the
    /// player side, placed at (812, 564).
    /// </summary>
    private void onlinePlayerInit()
    {
        WrestlerController wrestlerController = m_Battle.GetWrestlerController(BattleConst.eCharaType.ENEMY, 0);
        m_EnemyName.SetText(UserData.instance.OppositionNickname);
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            m_EnemyName.SetText(UserData.instance.OppositionTagNickName);
            m_EnemyTeam.SetVisible(true);
        }
        m_EnemyPoint.SetText(UserData.instance.OppositionWrestlerPointTotal.ToString());
        m_EnemyPoint.SetVisible(true);
        if (UserData.instance.OppositionGetRanking((int)MenuServerDataMan.eRanking.CATEGORY_TOTAL) == -1)
        {
            m_EnemyRanking.SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_TEXT_AGGREGATE));
            m_EnemyRanking.SetAnchor(TextAnchor.LowerCenter);
            m_EnemyRanking.SetPosition(new Vector2(812f, 564f));
            m_EnemyRanking.SetSize(0.9f);
        }
        else
        {
            m_EnemyRanking.SetText(UserData.instance.OppositionGetRanking((int)MenuServerDataMan.eRanking.CATEGORY_TOTAL).ToString());
            m_EnemyRanking.SetAnchor(TextAnchor.MiddleRight);
        }
        m_EnemyRanking.SetVisible(true);
        m_Sprite[(int)eSprite.ENEMY_TEC_1].SetVisible(true);
        m_Sprite[(int)eSprite.ENEMY_TEC_2].SetVisible(true);
        m_Sprite[(int)eSprite.ENEMY_TEC_3].SetVisible(true);
        m_Sprite[(int)eSprite.ENEMY_TYPE_FONT].SetVisible(true);
        m_Sprite[(int)eSprite.ENEMY_POINT_FONT].SetVisible(true);
        m_Sprite[(int)eSprite.ENEMY_PT_FONT].SetVisible(true);
        m_Sprite[(int)eSprite.ENEMY_RANKING_FONT].SetVisible(true);
        m_Sprite[(int)eSprite.ENEMY_TECHNIQUE_FONT].SetVisible(true);
        // Special-add is disabled on the enemy's first controller only while SetWrestlerData runs,
        // and set to false again right after.
        wrestlerController.SetDisableSpecialAdd(true);
        SetWrestlerData(BattleConst.eCharaType.ENEMY, m_SelectEnemyIndex, true);
        wrestlerController.SetDisableSpecialAdd(false);
    }

    /// <summary>
    /// Only for DAILY_CHAMPION_MATCH: hides both sides' points and rankings, shows the championship
    /// logo, and shifts the info plates, VS mark, type labels, type badges, hint message, names and
    /// job labels by (0, 30) through SetPosOffset. The player's job line shows the challenger text.
    /// </summary>
    private void dailyChampionInfoInit()
    {
        if (UserData.instance.FightMode != BattleConst.eFightMode.DAILY_CHAMPION_MATCH)
        {
            return;
        }
        m_Sprite[(int)eSprite.PLAYER_POINT_FONT].SetVisible(false);
        m_Sprite[(int)eSprite.PLAYER_PT_FONT].SetVisible(false);
        m_Sprite[(int)eSprite.PLAYER_RANKING_FONT].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_POINT_FONT].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_PT_FONT].SetVisible(false);
        m_Sprite[(int)eSprite.ENEMY_RANKING_FONT].SetVisible(false);
        m_PlayerPoint.SetVisible(false);
        m_PlayerRanking.SetVisible(false);
        m_EnemyPoint.SetVisible(false);
        m_EnemyRanking.SetVisible(false);
        m_Sprite[(int)eSprite.LOGO_DAILY_CHAMPION_SHIP].SetVisible(true);
        float offset = 30f;
        m_Sprite[(int)eSprite.INFO_BASE_L].SetPosOffset(0f, offset);
        m_Sprite[(int)eSprite.INFO_BASE_R].SetPosOffset(0f, offset);
        m_Sprite[(int)eSprite.INFO_BASE_C].SetPosOffset(0f, offset);
        m_Sprite[(int)eSprite.INFO_BASE_CC].SetPosOffset(0f, offset);
        m_Sprite[(int)eSprite.VS_MARK].SetPosOffset(0f, offset);
        m_Sprite[(int)eSprite.PLAYER_TYPE_FONT].SetPosOffset(0f, offset);
        m_Sprite[(int)eSprite.ENEMY_TYPE_FONT].SetPosOffset(0f, offset);
        for (int i = (int)eSprite.PLAYER_STRONG; i <= (int)eSprite.ENEMY_POWER; i++)
        {
            m_Sprite[i].SetPosOffset(0f, offset);
        }
        m_Sprite[(int)eSprite.SELECT_MESSAGE].SetPosOffset(0f, offset);
        m_PlayerName.SetPosOffset(0f, offset);
        m_PlayerJob.SetPosOffset(0f, offset);
        m_EnemyName.SetPosOffset(0f, offset);
        m_EnemyJob.SetPosOffset(0f, offset);
        string challengerText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_TEXT_CHALLENGER);
        m_PlayerJob.SetVisible(true);
        m_PlayerJob.SetText(challengerText);
        // Champion label: number 1 uses the founder text, 0 or below the interim text, and any
        // other number the numbered text built from it, so 5 passes 5 to GetText.
        int dailyChampionNumber = UserData.instance.DailyChampionNumber;
        string championText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_TEXT_CHAMPION_NUMBER, dailyChampionNumber);
        if (dailyChampionNumber == 1)
        {
            championText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_TEXT_CHAMPION_FOUNDER);
        }
        else if (dailyChampionNumber <= 0)
        {
            championText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_TEXT_CHAMPION_INTERIM);
        }
        m_EnemyJob.SetVisible(true);
        m_EnemyJob.SetText(championText);
    }

    /// <summary>
    /// Called only from StartVsMenu. Online fights leave the enemy side blank and open a network
    /// connection, the panel being filled later by onlinePlayerInit; other fights fill it now. The
    /// start sprites are hidden here and shown again by StartVsMenu outside online mode; the music
    /// loops and both online timers restart from 0.
    /// </summary>
    private void init()
    {
        playerInfoInit();
        if (UserData.instance.FightMode == BattleConst.eFightMode.ONLINE)
        {
            // Any pending request is cleared before the connection request is made.
            MonoSingleton<NetworkUtility>.instance.ClearRequest();
            MonoSingleton<NetworkUtility>.instance.ConnectRequest();
        }
        else
        {
            enemyInfoInit();
            dailyChampionInfoInit();
        }
        m_Sprite[(int)eSprite.START].SetVisible(false);
        m_Sprite[(int)eSprite.START_MOJI].SetVisible(false);
        m_Sprite[(int)eSprite.START_MOJI_FLASH].SetVisible(false);
        MonoSingleton<GameBgmMan>.instance.Play(GameBgmMan.eBgmNum.VS_BGM);
        MonoSingleton<GameBgmMan>.instance.SetLoop(true);
        m_TimeOut = 0f;
        m_OldTime = 0f;
    }

    /// <summary>
    /// Each frame pins the 3D camera to (0, 0, -4.05) with no rotation and a 12° field of view,
    /// runs the current phase, and then runs starStart, so the stars animate in every phase,
    /// STANDBY included.
    /// </summary>
    private void Update()
    {
        Camera defaultCamera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
        defaultCamera.gameObject.transform.position = new Vector3(0f, 0f, -4.05f);
        defaultCamera.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
        defaultCamera.fieldOfView = 12f;
        switch (m_Phase)
        {
            case ePhase.STANDBY:
                break;
            case ePhase.START:
                phaseStart();
                break;
            case ePhase.ONLINE_MATCH_START:
                phaseOnlineMatchStart();
                break;
            case ePhase.ONLINE_MATCH_WAIT:
                phaseOnlineMatchWait();
                break;
            case ePhase.ONLINE_MATCH_TIMEOUT_WAIT:
                phaseOnlineMatchTimeOutWait();
                break;
            case ePhase.ONLINE_USER_DATA_WAIT:
                phaseOnlineUserDataWait();
                break;
            case ePhase.ONLINE_SERIES_EVENT_STAR_WAIT:
                phaseOnlineSeriesEventStarWait();
                break;
            case ePhase.ONLINE_WRESTLER_BATTLE_START_WAIT:
                phaseOnlineWrestlerBattleStartWait();
                break;
            case ePhase.ONLINE_WRESTLER_EDIT_PARAM_WAIT:
                phaseOnlineWrestlerEditParamWait();
                break;
            case ePhase.ONLINE_TAG_PARAM_WAIT:
                phaseOnlineTagParamWait();
                break;
            case ePhase.ONLINE_WRESTLER_EDIT_WAIT:
                phaseOnlineWrestlerEditWait();
                break;
            case ePhase.ONLINE_SELECT_WAIT:
                phaseOnlineSelectWait();
                break;
            case ePhase.ONLINE_DECIDED_WAIT:
                phaseOnlineDecidedWait();
                break;
            case ePhase.ONLINE_DISCONNECT_WAIT:
                phaseOnlineDisconnectWait();
                break;
            case ePhase.ONLINE_CANCEL_NEXT_LEVEL:
                phaseOnlineCancelNextLevel();
                break;
            case ePhase.FADE_IN:
                phaseFadeIn();
                break;
            case ePhase.FADE_OUT:
                phaseFadeOut();
                break;
            case ePhase.RETURN_MENU:
                phaseReturnMenu();
                break;
        }
        starStart();
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Entry point called when the screen should appear: sets the directional light, fills the
    /// panels through init, shows and animates the start button only outside online fight mode, and
    /// fades in toward START, from which online fights go on to matchmaking.
    /// </summary>
    public void StartVsMenu()
    {
        m_DirLight.transform.localRotation = Quaternion.Euler(50f, 50f, 0f);
        m_DirLight.GetComponent<Light>().color = new Color(0.784f, 0.784f, 0.784f, 1f);
        init();
        if (UserData.instance.FightMode != BattleConst.eFightMode.ONLINE)
        {
            m_Sprite[(int)eSprite.START].SetVisible(true);
            m_Sprite[(int)eSprite.START_MOJI].SetVisible(true);
            m_Sprite[(int)eSprite.START_MOJI_FLASH].SetVisible(true);
            m_Sprite[(int)eSprite.START_MOJI].AnimPlay(0);
            m_Sprite[(int)eSprite.START_MOJI_FLASH].AnimPlay(0);
            m_StartButton.SetVisible(true);
        }
        m_Phase = ePhase.FADE_IN;
        m_NextPhase = ePhase.START;
    }

    /// <summary>
    /// Reports whether the screen finished normally; it stays false after any online cancel.
    /// </summary>
    public bool GetVsMenuPhase()
    {
        return m_VsMenuEnd;
    }

    /// <summary>
    /// The three logo sprites follow visible through SetRender. The rate texture is swapped only
    /// when visible is true and bonus is above 1, and textureID 3 loads "ChallengeBose_3.png" from
    /// the vs_menu folder. With a bonus of 1 or less the rate sprite keeps the texture it had.
    /// </summary>
    public void SetVisibleChallengeBonus(bool visible, float bonus, int textureID)
    {
        for (int i = (int)eSprite.LOGO_CHALLENGE_BONUS; i <= (int)eSprite.LOGO_CHALLENGE_BONUS_FLASH; i++)
        {
            m_Sprite[i].SetRender(visible);
        }
        if (visible && bonus > 1f)
        {
            string p_pathName = "Ui/Textures/Battle/vs_menu";
            string p_sprite = "ChallengeBose_" + textureID + ".png";
            m_Sprite[(int)eSprite.LOGO_CHALLENGE_BONUS_RATE].ChangeSpriteTexture(p_pathName, p_sprite, false);
        }
    }

    /// <summary>
    /// With visible true only the enemy burst plate is touched: it is textured from the opponent's
    /// burst type, or hidden when that type is 0. With visible false all five sprites from
    /// WINDOW_STAR to PLATE_ENEMY_BURST_EFFECT are hidden, the player's plate included.
    /// </summary>
    private void SetVisibleGetStar(bool visible, int star)
    {
        if (visible)
        {
            int spriteIndex = (int)eSprite.PLATE_ENEMY_BURST_EFFECT;
            if (UserData.instance.OppositionEventBurstType != 0)
            {
                int oppositionEventBurstType = UserData.instance.OppositionEventBurstType;
                int band = 0;
                int indexInBand = 0;
                // Burst types fall in bands of 20: 41 and up is band 2, 21 to 40 band 1, below 21
                // band 0, and the index counts from 1 inside the band. Type 23 gives band 1 and
                // index 3, loading "slot_s2_03.png".
                if (oppositionEventBurstType >= 41)
                {
                    band = 2;
                    indexInBand = oppositionEventBurstType - 41 + 1;
                }
                else if (oppositionEventBurstType >= 21)
                {
                    band = 1;
                    indexInBand = oppositionEventBurstType - 21 + 1;
                }
                else
                {
                    band = 0;
                    indexInBand = oppositionEventBurstType;
                }
                int slotNumber = band + 1;
                string p_pathName = "Ui/Textures/MapStar/map_star_slot_effect_s_01";
                string p_sprite = string.Concat(new object[]
                {
                    "slot_s",
                    slotNumber,
                    "_",
                    indexInBand.ToString("00"),
                    ".png"
                });
                m_Sprite[spriteIndex].SetRender(true);
                m_Sprite[spriteIndex].ChangeSpriteTexture(p_pathName, p_sprite, true);
                m_Sprite[spriteIndex].SetVisible(visible);
            }
            else
            {
                m_Sprite[spriteIndex].SetVisible(false);
            }
        }
        else
        {
            for (int i = (int)eSprite.WINDOW_STAR; i <= (int)eSprite.PLATE_ENEMY_BURST_EFFECT; i++)
            {
                m_Sprite[i].SetVisible(visible);
            }
        }
    }

    /// <summary>
    /// Shows the player's burst plate only when visible is true, NetworkBattle_Mode is 2, the
    /// regulation mode is STAR and EventBurstType is non-zero; any other case hides it.
    /// playerInfoInit calls it in tutorial battles.
    /// </summary>
    private void SetVisiblePlayerBurstStar(bool visible)
    {
        if (!visible || UserData.instance.NetworkBattle_Mode != 2 || UserData.instance.NetworkRegulation_Mode != (int)BattleConst.eNetworkRegulationMode.STAR || UserData.instance.EventBurstType == 0)
        {
            m_Sprite[(int)eSprite.PLATE_PLAYER_BURST_EFFECT].SetVisible(false);
            return;
        }
        int spriteIndex = (int)eSprite.PLATE_PLAYER_BURST_EFFECT;
        int burstType = UserData.instance.EventBurstType;
        int band;
        int indexInBand;
        // Same banding as SetVisibleGetStar: type 45 is band 2 with index 45-41+1 = 5, giving
        // "slot_s3_05.png".
        if (burstType >= 41)
        {
            band = 2;
            indexInBand = burstType - 41 + 1;
        }
        else if (burstType >= 21)
        {
            band = 1;
            indexInBand = burstType - 21 + 1;
        }
        else
        {
            band = 0;
            indexInBand = burstType;
        }
        int slotNumber = band + 1;
        string pathName = "Ui/Textures/MapStar/map_star_slot_effect_s_01";
        string p_sprite = string.Concat(new object[]
        {
            "slot_s",
            slotNumber,
            "_",
            indexInBand.ToString("00"),
            ".png"
        });
        m_Sprite[spriteIndex].SetRender(true);
        m_Sprite[spriteIndex].ChangeSpriteTexture(pathName, p_sprite, true);
        m_Sprite[spriteIndex].SetVisible(visible);
    }

    /// <summary>
    /// Read by the owner to learn which wrestler a tap just swapped; NULL when no swap has happened
    /// since phaseStart last cleared it.
    /// </summary>
    public Battle.eWrestler GetChangeWrestlerIndex()
    {
        return m_ChangeWrestler;
    }

    public int GetSelectPlayerIndex()
    {
        return m_SelectPlayerIndex;
    }

    public int GetSelectEnemyIndex()
    {
        return m_SelectEnemyIndex;
    }

    /// <summary>
    /// Outside tutorial battles it only hides the cursor and hint sprites. In a tutorial it polls
    /// the three skill buttons, moves a pulsing cursor onto the selected slot and blinks a hint
    /// message on a timer fed by Time.deltaTime.
    /// </summary>
    private void Select_SpecialSkill_Slot()
    {
        if (!UserData.instance.TutorialBattle)
        {
            m_Sprite[(int)eSprite.SELECT_SKILL_CURSOR].SetVisible(false);
            m_Sprite[(int)eSprite.SELECT_MESSAGE].SetVisible(false);
            m_Sprite[(int)eSprite.SELECT_MESSAGE_TAG_00].SetVisible(false);
            m_Sprite[(int)eSprite.SELECT_MESSAGE_TAG_01].SetVisible(false);
            return;
        }
        float scale = Select_SpecialSkill_Slot_scale;
        // Buttons are checked in slot order; the first one pressed becomes the selection and is
        // saved at once through Set_SpecialSkill_Slot. Buttons before it get their sprite scales
        // reset to 1, and the loop stops there, so later buttons are not reset that frame.
        for (int slot = 0; slot < 3; slot++)
        {
            if (m_Btn_Select_SpecialSkill[slot].IsButton())
            {
                m_Select_SpecialSkill_Slot = slot;
                Debug.Log("PRESS BUTTON " + slot);
                Set_SpecialSkill_Slot();
                break;
            }
            m_Btn_Select_SpecialSkill[slot].GetInActiveSprite().SetScale(1f, 1f);
            m_Btn_Select_SpecialSkill[slot].GetActiveSprite().SetScale(1f, 1f);
        }
        // The cursor goes to the selected button's position with z 18, using the scale from before
        // this call's shrink.
        Vector3 position = m_Btn_Select_SpecialSkill[m_Select_SpecialSkill_Slot].GetInActiveSprite().GetPosition();
        m_Sprite[(int)eSprite.SELECT_SKILL_CURSOR].SetPosition(position.x, position.y, 18f);
        m_Sprite[(int)eSprite.SELECT_SKILL_CURSOR].SetScale(scale, scale);
        m_Sprite[(int)eSprite.SELECT_SKILL_CURSOR].SetVisible(true);
        // The shrink happens per call, not per second. From 1.0 it takes 10 calls to fall below
        // 0.75 (0.97^10 ≈ 0.737); each later cycle restarts at 1.1 and takes 13 calls (1.1 ×
        // 0.97^13 ≈ 0.740).
        Select_SpecialSkill_Slot_scale *= 0.97f;
        if (Select_SpecialSkill_Slot_scale < 0.75f)
        {
            Select_SpecialSkill_Slot_scale = 1.1f;
        }
        // Both branches hide the hint for the first 0.3 s of each cycle and show it on the one
        // call that crosses 0.3 s, so visibility changes only on those edges.
        float showTime = 0.3f;
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            float oldFrame = Select_SpecialSkill_Slot_Message_frame;
            Select_SpecialSkill_Slot_Message_frame += Time.deltaTime;
            // When the timer passes the cycle length it drops to exactly 0, discarding the extra
            // fraction.
            if (Select_SpecialSkill_Slot_Message_frame > 4f)
            {
                Select_SpecialSkill_Slot_Message_frame = 0f;
            }
            if (Select_SpecialSkill_Slot_Message_frame < showTime)
            {
                m_Sprite[(int)eSprite.SELECT_MESSAGE_TAG_00].SetVisible(false);
                m_Sprite[(int)eSprite.SELECT_MESSAGE_TAG_01].SetVisible(false);
            }
            else if (oldFrame < showTime && showTime <= Select_SpecialSkill_Slot_Message_frame)
            {
                // The type toggles before the sprite is shown, so the first cycle shows TAG_01,
                // the next TAG_00, and so on; both are hidden again during each cycle's first 0.3
                // s.
                Select_SpecialSkill_MessageType = (Select_SpecialSkill_MessageType + 1) % 2;
                m_Sprite[(int)eSprite.SELECT_MESSAGE_TAG_00 + Select_SpecialSkill_MessageType].SetVisible(true);
            }
        }
        else
        {
            float oldFrame = Select_SpecialSkill_Slot_Message_frame;
            Select_SpecialSkill_Slot_Message_frame += Time.deltaTime;
            if (Select_SpecialSkill_Slot_Message_frame > 2f)
            {
                Select_SpecialSkill_Slot_Message_frame = 0f;
            }
            if (Select_SpecialSkill_Slot_Message_frame < showTime)
            {
                m_Sprite[(int)eSprite.SELECT_MESSAGE].SetVisible(false);
            }
            else if (oldFrame < showTime && showTime <= Select_SpecialSkill_Slot_Message_frame)
            {
                m_Sprite[(int)eSprite.SELECT_MESSAGE].SetVisible(true);
            }
        }
    }

    /// <summary>
    /// Writes the chosen slot straight into UserData, which Awake reads back as the starting slot
    /// next time the screen is built.
    /// </summary>
    private void Set_SpecialSkill_Slot()
    {
        UserData.instance.SpecialSkill_Slot = m_Select_SpecialSkill_Slot;
    }

    /// <summary>
    /// Animates the daily-champion logo: frame 0 lasts 0.7 s and frames 1 to 7 last 0.1 s each, a
    /// 1.4 s loop. Overshoot time carries into the next frame, but at most one frame advances per
    /// call. The texture name is the new index plus one in two digits, so moving from index 0 to 1
    /// loads "02.png" and wrapping from 7 to 0 loads "01.png".
    /// </summary>
    private void updateDailyChampionInfo()
    {
        if (UserData.instance.FightMode != BattleConst.eFightMode.DAILY_CHAMPION_MATCH)
        {
            return;
        }
        m_DailyChampionLogoTimer += Time.deltaTime;
        float[] frameDurations = new float[]
		{
			0.7f,
			0.1f,
			0.1f,
			0.1f,
			0.1f,
			0.1f,
			0.1f,
			0.1f
		};
        int frameCount = frameDurations.Length;
        if (m_DailyChampionLogoTimer >= frameDurations[m_DailyChampionLogoIndex])
        {
            m_DailyChampionLogoTimer -= frameDurations[m_DailyChampionLogoIndex];
            m_DailyChampionLogoIndex++;
            m_DailyChampionLogoIndex %= frameCount;
            int p_index = m_DailyChampionLogoIndex + 1;
            string p_path = "Ui/Textures/Battle/title_match_logo";
            string p_sprite = p_index.ToString("00") + ".png";
            m_Sprite[(int)eSprite.LOGO_DAILY_CHAMPION_SHIP].ChangeSpriteTexture(p_path, p_sprite, false);
        }
    }

    /// <summary>
    /// Lets a tap cycle which team member each side shows; SOLO match mode never changes anything.
    /// The mouse y is flipped so 0 is the screen top, and only presses less than 400 pixels from
    /// the top count. The left half steps the player index, the right half the enemy index when
    /// enableEnemy is true. Team size is 2 only in PAIR_MIX, so other modes keep index 0; in
    /// PAIR_MIX, 0 to 1 sets PLAYER_TAG and 1 to 0 sets PLAYER, and the panel is redrawn through
    /// SetWrestlerData.
    /// </summary>
    private void updateChangeWrestlerOrder(bool enableEnemy = true)
    {
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.SOLO)
        {
            return;
        }
        if (!Input.GetMouseButtonDown(0))
        {
            return;
        }
        Vector3 touchPosition = new Vector3(Input.mousePosition.x, (float)Screen.height - Input.mousePosition.y, 0f);
        if (touchPosition.y >= 400f)
        {
            return;
        }
        int teamSize = 1;
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            teamSize = 2;
        }
        if (touchPosition.x < (float)Screen.width * 0.5f)
        {
            m_SelectPlayerIndex++;
            m_SelectPlayerIndex %= teamSize;
            if (m_SelectPlayerIndex == 0)
            {
                m_ChangeWrestler = Battle.eWrestler.PLAYER;
            }
            else if (m_SelectPlayerIndex == 1)
            {
                m_ChangeWrestler = Battle.eWrestler.PLAYER_TAG;
            }
            SetWrestlerData(BattleConst.eCharaType.PLAYER, m_SelectPlayerIndex, true);
        }
        else if (enableEnemy)
        {
            m_SelectEnemyIndex++;
            m_SelectEnemyIndex %= teamSize;
            if (m_SelectEnemyIndex == 0)
            {
                m_ChangeWrestler = Battle.eWrestler.ENEMY;
            }
            else if (m_SelectEnemyIndex == 1)
            {
                m_ChangeWrestler = Battle.eWrestler.ENEMY_TAG;
            }
            SetWrestlerData(BattleConst.eCharaType.ENEMY, m_SelectEnemyIndex, true);
        }
    }

    /// <summary>
    /// Handles START each frame. When the back button reports a press the screen fades out with
    /// m_flg_ReturnMenu set, and phaseFadeOut then loads a map scene; a start press fades out to
    /// STANDBY, which ends the screen normally. While either button is held down nothing else runs.
    /// Otherwise skill selection, the logo animation and wrestler swapping run, and in online fight
    /// mode the phase moves on to matchmaking after this one frame.
    /// </summary>
    private void phaseStart()
    {
        m_ChangeWrestler = Battle.eWrestler.NULL;
        if (m_BackButton.IsButton())
        {
            m_Phase = ePhase.FADE_OUT;
            m_flg_ReturnMenu = true;
            return;
        }
        if (m_BackButton.IsDown())
        {
            return;
        }
        if (m_StartButton.IsButton())
        {
            m_Phase = ePhase.FADE_OUT;
            m_NextPhase = ePhase.STANDBY;
            return;
        }
        if (m_StartButton.IsDown())
        {
            return;
        }
        Select_SpecialSkill_Slot();
        updateDailyChampionInfo();
        updateChangeWrestlerOrder(true);
        if (UserData.instance.FightMode == BattleConst.eFightMode.ONLINE)
        {
            m_Phase = ePhase.ONLINE_MATCH_START;
        }
    }

    /// <summary>
    /// Runs for one frame: opens the stoppable search dialog with an offset of (0, -80), starts
    /// matchmaking and moves to ONLINE_MATCH_WAIT. With NetworkBattle_Mode 2 the request carries 0
    /// for both stage and mode, otherwise the current stage number and battle mode; the tag flag
    /// follows PAIR_MIX. Enemy swapping is off because no opponent is known yet.
    /// </summary>
    private void phaseOnlineMatchStart()
    {
        MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_MESSAGE_SEARCH_OPPONENT), false, GameDialog.eType.STOP, null);
        MonoSingleton<GameDialog>.instance.SetOffsetPos(0f, -80f);
        bool isTag = false;
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            isTag = true;
        }
        if (UserData.instance.FightMode == BattleConst.eFightMode.ONLINE && UserData.instance.NetworkBattle_Mode == 2)
        {
            MonoSingleton<NetworkUtility>.instance.MatchRequest(0, 0, isTag);
        }
        else
        {
            MonoSingleton<NetworkUtility>.instance.MatchRequest(UserData.instance.NowStageNumber, UserData.instance.NetworkBattle_Mode, isTag);
        }
        Select_SpecialSkill_Slot();
        updateChangeWrestlerOrder(false);
        m_Phase = ePhase.ONLINE_MATCH_WAIT;
    }

    /// <summary>
    /// Polled every frame while searching. Checks run in a fixed order: the 150 s timeout, the
    /// COM-battle roll, loss of connection, a match result, then the dialog's STOP button, so a
    /// frame that qualifies for several takes only the first.
    /// </summary>
    private void phaseOnlineMatchWait()
    {
        m_OldTime = m_TimeOut;
        m_TimeOut += Time.deltaTime;
        if (m_TimeOut >= 150f)
        {
            string notFoundText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_MESSAGE_NOT_FIND_OPPONENT);
            MonoSingleton<GameDialog>.instance.CloseDialog();
            MonoSingleton<GameDialog>.instance.SetOffsetPos(0f, 0f);
            MonoSingleton<NetworkUtility>.instance.BreakRequest();
            MonoSingleton<GameDialog>.instance.OpenDialog(notFoundText, false, GameDialog.eType.OK, null);
            m_Phase = ePhase.ONLINE_MATCH_TIMEOUT_WAIT;
            return;
        }
        // The COM fallback applies at most once, only with NetworkBattle_Mode 0 and only when the
        // current stage is flagged in m_OnlineBattle_UseComStage.
        if (!m_flg_ComBattle && UserData.instance.NetworkBattle_Mode == 0 && BattleConst.m_OnlineBattle_UseComStage[UserData.instance.NowStageNumber])
        {
            // A roll happens when m_TimeOut crosses a multiple of the stage's WaitMinSec, since
            // the remainder then drops below the previous frame's. With WaitMinSec 10, going from
            // 9.98 to 10.01 gives remainders 9.98 and 0.01, so one roll is made.
            float time = m_TimeOut % BattleConst.m_OnlineBattle_WaitMinSec[UserData.instance.NowStageNumber];
            float oldTime = m_OldTime % BattleConst.m_OnlineBattle_WaitMinSec[UserData.instance.NowStageNumber];
            if (oldTime > time)
            {
                // Random.Range(0, 100) yields 0 to 99, so the chance is threshold percent. With
                // AppearProb 30 the first roll succeeds 30 % of the time, the second 31 %, and so
                // on as m_count_CheckComBattle grows.
                int roll = UnityEngine.Random.Range(0, 100);
                int appearProb = BattleConst.m_OnlineBattle_AppearProb[UserData.instance.NowStageNumber];
                int threshold = appearProb + m_count_CheckComBattle;
                if (roll < threshold)
                {
                    // A COM battle closes the search dialog and goes to ONLINE_USER_DATA_WAIT
                    // without a network request; that phase sees m_flg_ComBattle and goes straight
                    // to loading the COM wrestler.
                    MonoSingleton<GameDialog>.instance.CloseDialog();
                    MonoSingleton<GameDialog>.instance.SetOffsetPos(0f, 0f);
                    m_flg_ComBattle = true;
                    Debug.Log("phaseOnlineMatchWait : com battle[" + m_flg_ComBattle + "]");
                    m_Phase = ePhase.ONLINE_USER_DATA_WAIT;
                    return;
                }
                m_count_CheckComBattle++;
            }
        }
        Select_SpecialSkill_Slot();
        updateChangeWrestlerOrder(false);
        if (!MonoSingleton<NetworkUtility>.instance.GetConnectStatus())
        {
            MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_MESSAGE_CUT_COMMUNICATION), false, GameDialog.eType.OK, null);
            m_Phase = ePhase.ONLINE_MATCH_TIMEOUT_WAIT;
            return;
        }
        // A found opponent triggers request ID5001, whose response phaseOnlineUserDataWait stores
        // as the opponent's user data.
        if (MonoSingleton<NetworkUtility>.instance.GetMatchResult())
        {
            MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID5001, new string[0]);
            MonoSingleton<GameDialog>.instance.CloseDialog();
            MonoSingleton<GameDialog>.instance.SetOffsetPos(0f, 0f);
            m_Phase = ePhase.ONLINE_USER_DATA_WAIT;
            return;
        }
        // Pressing STOP breaks the match request and fades out toward ONLINE_CANCEL_NEXT_LEVEL,
        // which loads a map scene.
        if (MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.STOP))
        {
            m_OnlineCancel = true;
            MonoSingleton<GameDialog>.instance.CloseDialog();
            MonoSingleton<GameDialog>.instance.SetOffsetPos(0f, 0f);
            MonoSingleton<NetworkUtility>.instance.BreakRequest();
            m_Phase = ePhase.FADE_OUT;
            m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
        }
    }

    /// <summary>
    /// Waits for OK on the not-found or lost-connection dialog, then leaves through the same cancel
    /// route.
    /// </summary>
    private void phaseOnlineMatchTimeOutWait()
    {
        if (MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
        {
            m_OnlineCancel = true;
            MonoSingleton<GameDialog>.instance.CloseDialog();
            m_Phase = ePhase.FADE_OUT;
            m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
        }
    }

    /// <summary>
    /// Waits for the ID5001 response. A GetDecidedCancelResult of 2 aborts here and in most of the
    /// later network phases. On success the opponent's data is stored; with an active series event
    /// its star total is fetched through ID5004 first, otherwise DecidedRequest is sent and the
    /// screen waits for battle start. After a failure the phase stays until ErrorWait returns true,
    /// then cancels with m_DefAnimFlag set.
    /// </summary>
    private void phaseOnlineUserDataWait()
    {
        if (m_flg_ComBattle)
        {
            Debug.Log("phaseOnlineUserDataWait ");
            m_Phase = ePhase.ONLINE_WRESTLER_EDIT_WAIT;
            editdata_load_seq = 0;
            return;
        }
        if (MonoSingleton<NetworkUtility>.instance.GetDecidedCancelResult() == 2)
        {
            m_OnlineCancel = true;
            MonoSingleton<GameDialog>.instance.CloseDialog();
            m_Phase = ePhase.FADE_OUT;
            m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            return;
        }
        if (MonoSingleton<NetworkUtility>.instance.IsEnd())
        {
            if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
            {
                UserData.instance.SetOppositionNetBody(MonoSingleton<NetworkUtility>.instance.GetData());
                if (UserData.instance.NetworkSeriesEvent_ID > 0)
                {
                    MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID5004, new string[]
                    {
                        UserData.instance.NetworkSeriesEvent_ID.ToString()
                    });
                    m_Phase = ePhase.ONLINE_SERIES_EVENT_STAR_WAIT;
                    return;
                }
                MonoSingleton<NetworkUtility>.instance.DecidedRequest();
                m_Phase = ePhase.ONLINE_WRESTLER_BATTLE_START_WAIT;
            }
            else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null))
            {
                m_OnlineCancel = true;
                m_DefAnimFlag = true;
                m_Phase = ePhase.FADE_OUT;
                m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            }
        }
    }

    /// <summary>
    /// Reads "total_battle_super_star_point" from the ID5004 JSON as an int and keeps it both here
    /// and in UserData, where phaseOnlineWrestlerEditWait later passes it to SetVisibleGetStar,
    /// then sends DecidedRequest. Cancel results and errors are handled as in
    /// phaseOnlineUserDataWait.
    /// </summary>
    private void phaseOnlineSeriesEventStarWait()
    {
        if (MonoSingleton<NetworkUtility>.instance.GetDecidedCancelResult() == 2)
        {
            m_OnlineCancel = true;
            MonoSingleton<GameDialog>.instance.CloseDialog();
            m_Phase = ePhase.FADE_OUT;
            m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            return;
        }
        if (MonoSingleton<NetworkUtility>.instance.IsEnd())
        {
            if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
            {
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
                m_TotalGetStar = (int)jsonData["total_battle_super_star_point"];
                UserData.instance.NetworkSeriesEvent_TotalGetStar = m_TotalGetStar;
                MonoSingleton<NetworkUtility>.instance.DecidedRequest();
                m_Phase = ePhase.ONLINE_WRESTLER_BATTLE_START_WAIT;
            }
            else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null))
            {
                m_OnlineCancel = true;
                m_DefAnimFlag = true;
                m_Phase = ePhase.FADE_OUT;
                m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            }
        }
    }

    /// <summary>
    /// Waits for GetBattleStartResult to become 1, then requests the opponent's edit parameters
    /// through ID5003. The COM branch restarts the loading sequence at step 0 in
    /// ONLINE_WRESTLER_EDIT_WAIT.
    /// </summary>
    private void phaseOnlineWrestlerBattleStartWait()
    {
        if (m_flg_ComBattle)
        {
            Debug.Log("phaseOnlineUserDataWait ");
            m_Phase = ePhase.ONLINE_WRESTLER_EDIT_WAIT;
            editdata_load_seq = 0;
        }
        else if (MonoSingleton<NetworkUtility>.instance.GetBattleStartResult() == 1)
        {
            Debug.Log("対戦相手決定");
            MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID5003, new string[0]);
            m_Phase = ePhase.ONLINE_WRESTLER_EDIT_PARAM_WAIT;
        }
        else if (MonoSingleton<NetworkUtility>.instance.GetDecidedCancelResult() == 2)
        {
            m_OnlineCancel = true;
            MonoSingleton<GameDialog>.instance.CloseDialog();
            m_Phase = ePhase.FADE_OUT;
            m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
        }
    }

    /// <summary>
    /// Stores the ID5003 response as the opponent's parameter text. PAIR_MIX fetches the tag
    /// partner's data through ID5005 before the wrestler data (ID5002); other modes request ID5002
    /// at once. A matched player's chain is thus ID5001, optional ID5004, DecidedRequest, battle
    /// start, ID5003, optional ID5005, ID5002.
    /// </summary>
    private void phaseOnlineWrestlerEditParamWait()
    {
        if (MonoSingleton<NetworkUtility>.instance.IsEnd())
        {
            if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
            {
                UserData.instance.OppositionParamEditText = MonoSingleton<NetworkUtility>.instance.GetData();
                if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
                {
                    MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID5005, new string[0]);
                    m_Phase = ePhase.ONLINE_TAG_PARAM_WAIT;
                }
                else
                {
                    MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID5002, new string[0]);
                    m_Phase = ePhase.ONLINE_WRESTLER_EDIT_WAIT;
                }
            }
            else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null))
            {
                m_OnlineCancel = true;
                m_DefAnimFlag = true;
                m_Phase = ePhase.FADE_OUT;
                m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            }
        }
    }

    /// <summary>
    /// PAIR_MIX only: stores the tag partner's data, then requests ID5002.
    /// </summary>
    private void phaseOnlineTagParamWait()
    {
        if (MonoSingleton<NetworkUtility>.instance.IsEnd())
        {
            if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
            {
                UserData.instance.SetOppositionNetTagBody(MonoSingleton<NetworkUtility>.instance.GetData());
                MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID5002, new string[0]);
                m_Phase = ePhase.ONLINE_WRESTLER_EDIT_WAIT;
            }
            else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null))
            {
                m_OnlineCancel = true;
                m_DefAnimFlag = true;
                m_Phase = ePhase.FADE_OUT;
                m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            }
        }
    }

    /// <summary>
    /// Two paths that both end by filling the opponent panel, opening the opponent-found window
    /// with its OK button and countdown, and entering ONLINE_SELECT_WAIT. The COM path steps
    /// through editdata_load_seq, at most one step per frame; the matched-player path waits for the
    /// ID5002 response.
    /// </summary>
    private void phaseOnlineWrestlerEditWait()
    {
        if (m_flg_ComBattle)
        {
            switch (editdata_load_seq)
            {
                // Step 0 picks the COM file names and starts reading the character data as mode 0.
                case 0:
                    Load_WrestlerEditData();
                    Load_Server_WrestlerEditData(select_wrestler_chardata, 0);
                    editdata_load_seq++;
                    break;
                case 1:
                    // Step 1 waits for that read and stores the "User" object of the character
                    // JSON as the opponent's user data. A failed read leaves the step unchanged,
                    // so the wait is polled again next frame.
                    if (Load_Server_WrestlerEditDataWait())
                    {
                        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(char_data);
                        UserData.instance.SetOppositionNetBody(jsonData["User"].ToJson());
                        editdata_load_seq++;
                    }
                    break;
                case 2:
                    // Step 2 starts the costume read as mode 1; the two reads run one after the
                    // other because they share server_load_data_type.
                    Load_Server_WrestlerEditData(select_wrestler_costume, 1);
                    editdata_load_seq++;
                    break;
                case 3:
                    if (Load_Server_WrestlerEditDataWait())
                    {
                        // Step 3 hands the costume text to Battle.SetOnlineWrestler.
                        base.gameObject.GetComponent<Battle>().SetOnlineWrestler(edit_data);
                        editdata_load_seq++;
                    }
                    break;
                case 4:
                    onlinePlayerInit();
                    MonoSingleton<GameDialog>.instance.CloseDialog();
                    // Countdown is 5 whole seconds in SOLO and 8 otherwise, plus 0.9 s. The COM
                    // layout sits 30 units higher than the matched-player one: window at 220
                    // against 190, message at 190 against 160, OK button 30 above its layout
                    // position.
                    m_LastDispTimer = (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.SOLO) ? 5 : 8;
                    m_BattleMoveTimer = (float)m_LastDispTimer + 0.9f;
                    m_WindowMessage.SetPosition(480f, 220f, -1f);
                    m_WindowMessage.SetSize(360f, 180f);
                    m_Button[(int)eButton.OK].SetVisible(true);
                    m_Button[(int)eButton.OK].SetPosition(m_BtnSpriteInit[(int)eBtnSprite.OK_OFF].m_Rect.x, m_BtnSpriteInit[(int)eBtnSprite.OK_OFF].m_Rect.y + 30f);
                    string message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_MESSAGE_FIND_OPPONENT);
                    m_MessageText.SetVisible(true);
                    m_MessageText.SetText(message);
                    m_MessageText.SetPosition(new Vector2(480f, 190f));
                    m_WindowMessage.Open(string.Empty, true);
                    m_Phase = ePhase.ONLINE_SELECT_WAIT;
                    editdata_load_seq = 0;
                    break;
            }
            return;
        }
        if (MonoSingleton<NetworkUtility>.instance.IsEnd())
        {
            if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
            {
                // A matched player's wrestler is set with null, unlike the COM path, which passes
                // the loaded costume text.
                base.gameObject.GetComponent<Battle>().SetOnlineWrestler(null);
                onlinePlayerInit();
                m_LastDispTimer = (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.SOLO) ? 5 : 8;
                m_BattleMoveTimer = (float)m_LastDispTimer + 0.9f;
                m_WindowMessage.SetPosition(480f, 190f, -1f);
                m_WindowMessage.SetSize(360f, 180f);
                m_Button[(int)eButton.OK].SetVisible(true);
                m_Button[(int)eButton.OK].SetPosition(m_BtnSpriteInit[(int)eBtnSprite.OK_OFF].m_Rect.x, m_BtnSpriteInit[(int)eBtnSprite.OK_OFF].m_Rect.y);
                string message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_MESSAGE_FIND_OPPONENT);
                m_MessageText.SetVisible(true);
                m_MessageText.SetText(message);
                m_MessageText.SetPosition(new Vector2(480f, 160f));
                m_WindowMessage.Open(string.Empty, true);
                // In series events the opponent's burst plate is shown, and SetVisibleGetStar gets
                // the total fetched in phaseOnlineSeriesEventStarWait.
                if (UserData.instance.NetworkSeriesEvent_ID > 0)
                {
                    SetVisibleGetStar(true, UserData.instance.NetworkSeriesEvent_TotalGetStar);
                }
                m_Phase = ePhase.ONLINE_SELECT_WAIT;
            }
            else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null))
            {
                m_OnlineCancel = true;
                m_DefAnimFlag = true;
                m_Phase = ePhase.FADE_OUT;
                m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            }
        }
    }

    /// <summary>
    /// Counts down while the opponent-found window is open; m_LastDispTimer follows the whole
    /// seconds left, so at 4.9 s it becomes 4.
    /// </summary>
    private void phaseOnlineSelectWait()
    {
        m_BattleMoveTimer -= Time.deltaTime;
        if (m_LastDispTimer > (int)m_BattleMoveTimer)
        {
            m_LastDispTimer = (int)m_BattleMoveTimer;
        }
        if (m_flg_ComBattle)
        {
            // For a COM opponent, time-out or OK closes the window and picks a random tag order, 2
            // in PAIR_MIX and 1 otherwise, then moves on with m_TimeOut cleared.
            if (m_BattleMoveTimer <= 0f || m_Button[(int)eButton.OK].IsButton())
            {
                m_Button[(int)eButton.OK].SetVisible(false);
                m_MessageText.SetVisible(false);
                m_WindowMessage.Close(true);
                if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
                {
                    MonoSingleton<NetworkUtility>.instance.SetRandomSelectTagOrder(2);
                }
                else
                {
                    MonoSingleton<NetworkUtility>.instance.SetRandomSelectTagOrder(1);
                }
                m_TimeOut = 0f;
                m_Phase = ePhase.ONLINE_DECIDED_WAIT;
            }
            return;
        }
        // For a matched player, time-out and OK both send m_SelectPlayerIndex as this side's
        // order; only OK plays the menu sound.
        if (m_BattleMoveTimer <= 0f)
        {
            MonoSingleton<GameDialog>.instance.CloseDialog();
            m_Button[(int)eButton.OK].SetVisible(false);
            m_MessageText.SetVisible(false);
            m_WindowMessage.Close(true);
            m_TimeOut = 0f;
            MonoSingleton<NetworkUtility>.instance.SelectTagOrderRequest(m_SelectPlayerIndex);
            m_Phase = ePhase.ONLINE_DECIDED_WAIT;
            return;
        }
        if (m_Button[(int)eButton.OK].IsButton())
        {
            MonoSingleton<GameDialog>.instance.CloseDialog();
            m_Button[(int)eButton.OK].SetVisible(false);
            m_MessageText.SetVisible(false);
            m_WindowMessage.Close(true);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
            m_TimeOut = 0f;
            MonoSingleton<NetworkUtility>.instance.SelectTagOrderRequest(m_SelectPlayerIndex);
            m_Phase = ePhase.ONLINE_DECIDED_WAIT;
            return;
        }
        // While OK is held down, skill selection and swapping pause.
        if (m_Button[(int)eButton.OK].IsDown())
        {
            return;
        }
        Select_SpecialSkill_Slot();
        // With the opponent known, both sides' team members can now be swapped while the window is
        // open.
        updateChangeWrestlerOrder(true);
        if (MonoSingleton<NetworkUtility>.instance.GetDecidedCancelResult() == 2)
        {
            m_OnlineCancel = true;
            MonoSingleton<GameDialog>.instance.CloseDialog();
            m_Phase = ePhase.FADE_OUT;
            m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
        }
    }

    /// <summary>
    /// Waits for both sides' order to be settled, with m_TimeOut zeroed on entry; nothing happens
    /// during the first second.
    /// </summary>
    private void phaseOnlineDecidedWait()
    {
        m_TimeOut += Time.deltaTime;
        float decideDelay = 1f;
        // COM: after 1 s the enemy id becomes DISABLE_ENEMY_ID, the network session is broken, the
        // battle is marked as a COM battle, and the screen fades out to STANDBY, ending normally.
        if (m_flg_ComBattle && m_TimeOut >= decideDelay)
        {
            UserData.instance.EnemyWrestlerId = DISABLE_ENEMY_ID;
            MonoSingleton<NetworkUtility>.instance.BreakRequest();
            m_Phase = ePhase.FADE_OUT;
            m_NextPhase = ePhase.STANDBY;
            m_Battle.Set_Network_ComBattle();
            Debug.Log("ONLINEでなくCPU戦になるようフラグをセット");
            return;
        }
        // A matched player gets 18 s; after that the session is broken and
        // phaseOnlineDisconnectWait posts the user's net body before leaving.
        if (m_TimeOut >= 18f)
        {
            m_OnlineCancel = true;
            MonoSingleton<NetworkUtility>.instance.BreakRequest();
            m_Phase = ePhase.ONLINE_DISCONNECT_WAIT;
            m_delay_network_error = 0f;
            return;
        }
        if (m_TimeOut < decideDelay)
        {
            return;
        }
        int selectTagOrder = MonoSingleton<NetworkUtility>.instance.GetSelectTagOrder();
        // -1 means the opponent's order has not arrived yet, so the phase keeps polling.
        if (selectTagOrder == -1)
        {
            return;
        }
        // Result 1 accepts: the enemy panel index becomes the opponent's chosen order and the
        // screen fades out to STANDBY, ending normally; result 2 cancels.
        if (MonoSingleton<NetworkUtility>.instance.GetDecidedCancelResult() == 1)
        {
            m_SelectEnemyIndex = selectTagOrder;
            m_Phase = ePhase.FADE_OUT;
            m_NextPhase = ePhase.STANDBY;
        }
        else if (MonoSingleton<NetworkUtility>.instance.GetDecidedCancelResult() == 2)
        {
            m_OnlineCancel = true;
            MonoSingleton<NetworkUtility>.instance.BreakRequest();
            m_Phase = ePhase.FADE_OUT;
            m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
        }
    }

    /// <summary>
    /// Step 0 waits 3 s, clears CureStartAt when action points are at their maximum, and posts
    /// ID0202 with UserData.GetNetBodyJson(). Step 1 fades out toward ONLINE_CANCEL_NEXT_LEVEL once
    /// the post succeeds or 15 s pass. While the post has not ended and ErrorWait returns true, it
    /// goes back to step 0, which waits another 3 s and posts again.
    /// </summary>
    private void phaseOnlineDisconnectWait()
    {
        switch (m_phase_network_error)
        {
            case 0:
                m_delay_network_error += Time.deltaTime;
                if (m_delay_network_error < 3f)
                {
                    break;
                }
                Debug.Log(string.Concat(new object[]
                {
                    "VS : 切断されたのでキャンセル : my ap[",
                    UserData.instance.ActionPoint,
                    "] mode[",
                    UserData.instance.FightMode,
                    "] match[",
                    (UserData.eOnlineMatch)UserData.instance.NetworkBattle_Mode,
                    "] cpu online[",
                    m_flg_ComBattle,
                    "]"
                }));
                if (UserData.instance.ActionPoint >= UserData.instance.MaxActionPoint)
                {
                    UserData.instance.CureStartAt = null;
                }
                MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0202, new string[]
                {
                    UserData.instance.GetNetBodyJson()
                });
                m_phase_network_error = 1;
                m_delay_network_error = 0f;
                break;
            case 1:
                m_delay_network_error += Time.deltaTime;
                if (m_delay_network_error > 15f)
                {
                    m_Phase = ePhase.FADE_OUT;
                    m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
                }
                else if (MonoSingleton<NetworkUtility>.instance.IsEnd())
                {
                    if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
                    {
                        m_Phase = ePhase.FADE_OUT;
                        m_NextPhase = ePhase.ONLINE_CANCEL_NEXT_LEVEL;
                    }
                }
                else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null))
                {
                    m_phase_network_error = 0;
                }
                break;
        }
    }

    /// <summary>
    /// Reached after an online cancel has faded out. Tears down the session (dialog, music, player
    /// animation with m_DefAnimFlag, web socket, data cache), re-enables escape, parks the player
    /// wrestler at WRESTLER_HIDE_POSITION and zeroes both cameras. The scene is the first match of:
    /// G1 regulation, raid, star, any other regulation above NORMAL, the OnlineBattle flag, online
    /// fight with battle mode 2, daily champion, EllaLio stages, then PAIR_MIX or solo menu. Every
    /// Map scene except MapMenu and MapMenuTag gets its static s_SourceScene set to BATTLE first,
    /// and PAIR_MIX picks each map's Tag variant.
    /// </summary>
    private void phaseOnlineCancelNextLevel()
    {
        MonoSingleton<GameDialog>.instance.CloseDialog();
        MonoSingleton<GameBgmMan>.instance.Stop();
        m_Battle.OnlineRemovePlayerAnimation(m_DefAnimFlag);
        MonoSingleton<NetworkUtility>.instance.WebSocketClose();
        MonoSingleton<GameDataMan>.instance.CacheClear();
        MonoSingleton<GlobalScriptMan>.instance.SetDisableEscape(false);
        GameObject playerWrestler = GameObject.Find("/GlobalGameMan/PlayerWrestler");
        playerWrestler.transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
        playerWrestler.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        MonoSingleton<GameCameraMan>.instance.CameraAnimationPosReset();
        Camera camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
        camera.gameObject.transform.localPosition = Vector3.zero;
        camera.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_EFFECT);
        camera.gameObject.transform.localPosition = Vector3.zero;
        camera.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        Debug.Log(" ======================= RegulationBattleInfo " + MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum());
        if (UserData.instance.NetworkRegulation_Mode == (int)BattleConst.eNetworkRegulationMode.G1)
        {
            MapG1.s_SourceScene = MapG1.eNextScene.BATTLE;
            Application.LoadLevel("MapG1");
        }
        else if (UserData.instance.NetworkRegulation_Mode == (int)BattleConst.eNetworkRegulationMode.RAID)
        {
            if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
            {
                MapRaidTag.s_SourceScene = MapRaidTag.eNextScene.BATTLE;
                Application.LoadLevel("MapRaidTag");
            }
            else
            {
                MapRaid.s_SourceScene = MapRaid.eNextScene.BATTLE;
                Application.LoadLevel("MapRaid");
            }
        }
        else if (UserData.instance.NetworkRegulation_Mode == (int)BattleConst.eNetworkRegulationMode.STAR)
        {
            if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
            {
                MapStarTag.s_SourceScene = MapStarTag.eNextScene.BATTLE;
                Application.LoadLevel("MapStarTag");
            }
            else
            {
                MapStar.s_SourceScene = MapStar.eNextScene.BATTLE;
                Application.LoadLevel("MapStar");
            }
        }
        else if (UserData.instance.NetworkRegulation_Mode > (int)BattleConst.eNetworkRegulationMode.NORMAL)
        {
            if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
            {
                MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.BATTLE;
                Application.LoadLevel("MapRegulationTag");
            }
            else
            {
                MapRegulation.s_SourceScene = MapRegulation.eNextScene.BATTLE;
                Application.LoadLevel("MapRegulation");
            }
        }
        else if (UserData.instance.OnlineBattle)
        {
            if (UserData.instance.FightMode == BattleConst.eFightMode.ONLINE && UserData.instance.NetworkBattle_Mode == 2)
            {
                if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
                {
                    MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.BATTLE;
                    Application.LoadLevel("MapRegulationTag");
                }
                else
                {
                    MapRegulation.s_SourceScene = MapRegulation.eNextScene.BATTLE;
                    Application.LoadLevel("MapRegulation");
                }
            }
            else if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
            {
                MapOnlineTag.s_SourceScene = MapOnlineTag.eNextScene.BATTLE;
                Application.LoadLevel("MapOnlineTag");
            }
            else
            {
                MapOnline.s_SourceScene = MapOnline.eNextScene.BATTLE;
                Application.LoadLevel("MapOnline");
            }
        }
        else if (UserData.instance.FightMode == BattleConst.eFightMode.ONLINE && UserData.instance.NetworkBattle_Mode == 2)
        {
            if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
            {
                MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.BATTLE;
                Application.LoadLevel("MapRegulationTag");
            }
            else
            {
                MapRegulation.s_SourceScene = MapRegulation.eNextScene.BATTLE;
                Application.LoadLevel("MapRegulation");
            }
        }
        else if (UserData.instance.FightMode == BattleConst.eFightMode.DAILY_CHAMPION_MATCH)
        {
            Application.LoadLevel("MainMenu");
        }
        else if (UserData.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD || UserData.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS)
        {
            Application.LoadLevel("EllaLioStage");
        }
        else if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            Application.LoadLevel("MapMenuTag");
        }
        else
        {
            Application.LoadLevel("MapMenu");
        }
    }

    /// <summary>
    /// Holds FADE_IN until FadeIn reports done, then switches to m_NextPhase.
    /// </summary>
    private void phaseFadeIn()
    {
        if (MonoSingleton<FadeScreen>.instance.FadeIn())
        {
            m_Phase = m_NextPhase;
        }
    }

    /// <summary>
    /// Once FadeOut reports done, hides every eSprite sprite, the ten panel fonts, the back button
    /// and the skill buttons, and stops the music. Without an online cancel it marks the screen
    /// finished, then jumps to m_NextPhase. For a back-button exit it also parks the wrestler,
    /// zeroes the cameras, re-enables escape and loads the same scene choice as
    /// phaseOnlineCancelNextLevel, without closing the socket or clearing the cache.
    /// </summary>
    private void phaseFadeOut()
    {
        if (!MonoSingleton<FadeScreen>.instance.FadeOut())
        {
            return;
        }
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            m_Sprite[i].SetVisible(false);
        }
        m_PlayerName.SetVisible(false);
        m_PlayerPoint.SetVisible(false);
        m_PlayerRanking.SetVisible(false);
        m_PlayerJob.SetVisible(false);
        m_PlayerTeam.SetVisible(false);
        m_EnemyName.SetVisible(false);
        m_EnemyPoint.SetVisible(false);
        m_EnemyRanking.SetVisible(false);
        m_EnemyJob.SetVisible(false);
        m_EnemyTeam.SetVisible(false);
        m_BackButton.SetVisible(false);
        for (int j = 0; j < 3; j++)
        {
            m_Btn_Select_SpecialSkill[j].SetVisible(false);
        }
        MonoSingleton<GameBgmMan>.instance.Stop();
        if (!m_OnlineCancel)
        {
            m_VsMenuEnd = true;
        }
        m_Phase = m_NextPhase;
        if (!m_flg_ReturnMenu)
        {
            return;
        }
        GameObject playerWrestler = GameObject.Find("/GlobalGameMan/PlayerWrestler");
        playerWrestler.transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
        playerWrestler.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        MonoSingleton<GameCameraMan>.instance.CameraAnimationPosReset();
        Camera camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
        camera.gameObject.transform.localPosition = Vector3.zero;
        camera.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_EFFECT);
        camera.gameObject.transform.localPosition = Vector3.zero;
        camera.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        MonoSingleton<GlobalScriptMan>.instance.SetDisableEscape(false);
        Debug.Log(" ======================= RegulationBattleInfo " + MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum());
        if (UserData.instance.NetworkRegulation_Mode == (int)BattleConst.eNetworkRegulationMode.G1)
        {
            MapG1.s_SourceScene = MapG1.eNextScene.BATTLE;
            Application.LoadLevel("MapG1");
        }
        else if (UserData.instance.NetworkRegulation_Mode == (int)BattleConst.eNetworkRegulationMode.RAID)
        {
            if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
            {
                MapRaidTag.s_SourceScene = MapRaidTag.eNextScene.BATTLE;
                Application.LoadLevel("MapRaidTag");
            }
            else
            {
                MapRaid.s_SourceScene = MapRaid.eNextScene.BATTLE;
                Application.LoadLevel("MapRaid");
            }
        }
        else if (UserData.instance.NetworkRegulation_Mode == (int)BattleConst.eNetworkRegulationMode.STAR)
        {
            if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
            {
                MapStarTag.s_SourceScene = MapStarTag.eNextScene.BATTLE;
                Application.LoadLevel("MapStarTag");
            }
            else
            {
                MapStar.s_SourceScene = MapStar.eNextScene.BATTLE;
                Application.LoadLevel("MapStar");
            }
        }
        else if (UserData.instance.NetworkRegulation_Mode > (int)BattleConst.eNetworkRegulationMode.NORMAL)
        {
            if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
            {
                MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.BATTLE;
                Application.LoadLevel("MapRegulationTag");
            }
            else
            {
                MapRegulation.s_SourceScene = MapRegulation.eNextScene.BATTLE;
                Application.LoadLevel("MapRegulation");
            }
        }
        else if (UserData.instance.OnlineBattle)
        {
            if (UserData.instance.FightMode == BattleConst.eFightMode.ONLINE && UserData.instance.NetworkBattle_Mode == 2)
            {
                if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
                {
                    MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.BATTLE;
                    Application.LoadLevel("MapRegulationTag");
                }
                else
                {
                    MapRegulation.s_SourceScene = MapRegulation.eNextScene.BATTLE;
                    Application.LoadLevel("MapRegulation");
                }
            }
            else if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
            {
                MapOnlineTag.s_SourceScene = MapOnlineTag.eNextScene.BATTLE;
                Application.LoadLevel("MapOnlineTag");
            }
            else
            {
                MapOnline.s_SourceScene = MapOnline.eNextScene.BATTLE;
                Application.LoadLevel("MapOnline");
            }
        }
        else if (UserData.instance.FightMode == BattleConst.eFightMode.ONLINE && UserData.instance.NetworkBattle_Mode == 2)
        {
            if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
            {
                MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.BATTLE;
                Application.LoadLevel("MapRegulationTag");
            }
            else
            {
                MapRegulation.s_SourceScene = MapRegulation.eNextScene.BATTLE;
                Application.LoadLevel("MapRegulation");
            }
        }
        else if (UserData.instance.FightMode == BattleConst.eFightMode.DAILY_CHAMPION_MATCH)
        {
            Application.LoadLevel("MainMenu");
        }
        else if (UserData.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD || UserData.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS)
        {
            Application.LoadLevel("EllaLioStage");
        }
        else if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            Application.LoadLevel("MapMenuTag");
        }
        else
        {
            Application.LoadLevel("MapMenu");
        }
    }

    /// <summary>
    /// The RETURN_MENU phase runs this and takes no action.
    /// </summary>
    private void phaseReturnMenu()
    {
    }

    /// <summary>
    /// Only switches stars on; it never hides them, leaving their fading to the blink prepared in
    /// Awake.
    /// </summary>
    private void starStart()
    {
        m_StarStartTime += Time.deltaTime;
        // Elapsed time is turned into a frame count at 30 frames per second (0.0333 s is 1/30).
        // Taking frame % 60 gives a 2-second cycle, and one star starts blinking at frames 0, 15, 30
        // and 45, so a new star starts every 0.5 s. The index stays on the same value for several
        // Update calls when the frame rate is above 30, so the same star may be re-enabled more
        // than once inside its frame.
        int frame = (int)(m_StarStartTime / 0.033333335f);
        if (frame % 60 == 0)
        {
            m_Sprite[(int)eSprite.STAR_R_1].SetVisible(true);
            m_Sprite[(int)eSprite.STAR_R_1].BlinkEnable(true, true);
        }
        else if (frame % 60 == 15)
        {
            m_Sprite[(int)eSprite.STAR_B_2].SetVisible(true);
            m_Sprite[(int)eSprite.STAR_B_2].BlinkEnable(true, true);
        }
        else if (frame % 60 == 30)
        {
            m_Sprite[(int)eSprite.STAR_B_1].SetVisible(true);
            m_Sprite[(int)eSprite.STAR_B_1].BlinkEnable(true, true);
        }
        else if (frame % 60 == 45)
        {
            m_Sprite[(int)eSprite.STAR_R_2].SetVisible(true);
            m_Sprite[(int)eSprite.STAR_R_2].BlinkEnable(true, true);
        }
    }

    /// <summary>
    /// Loads from Resources at Data/ComWrestler/ plus fname; when no TextAsset exists there, the
    /// as-cast yields null and reading text throws a NullReferenceException.
    /// </summary>
    private string Load_Local_TextFile(string fname)
    {
        string path = "Data/ComWrestler/" + fname;
        TextAsset textAsset = Resources.Load(path) as TextAsset;
        return textAsset.text;
    }

    /// <summary>
    /// Builds the two COM file names. Outside NetworkBattle_Mode 0 the suffix stays "1_1". In mode
    /// 0 the wrestler number is random from 1 to the stage's WrestlerNum, looked up with the
    /// uncapped stage, and the stage in the name is capped at 5. Stage 7 with 3 kinds and a roll of
    /// 2 gives "wrestler_data5_3.txt" and "wrestler_cos_data5_3.txt".
    /// </summary>
    private void Load_WrestlerEditData()
    {
        string fileSuffix = "1_1";
        select_wrestler_chardata = "wrestler_data";
        select_wrestler_costume = "wrestler_cos_data";
        if (UserData.instance.NetworkBattle_Mode == 0)
        {
            int stage = UserData.instance.NowStageNumber;
            int wrestlerKinds = BattleConst.m_OnlineBattle_WrestlerNum[UserData.instance.NowStageNumber];
            int wrestler = UnityEngine.Random.Range(0, wrestlerKinds);
            if (stage >= 5)
            {
                stage = 5;
            }
            wrestler++;
            Debug.Log(string.Concat(new object[]
            {
                "オンラインでのＣＯＭ戦:ステージ[",
                stage,
                "] レスラー[",
                wrestler,
                "] 種類数[",
                wrestlerKinds,
                "]"
            }));
            fileSuffix = stage + "_" + wrestler + ".txt";
        }
        select_wrestler_chardata += fileSuffix;
        select_wrestler_costume += fileSuffix;
    }

    /// <summary>
    /// Starts a read that Load_Server_WrestlerEditDataWait polls. The query part is the current
    /// time to the minute, so the URL changes from one minute to the next; mode records which
    /// string will receive the text.
    /// </summary>
    private void Load_Server_WrestlerEditData(string file_name, int mode)
    {
        string p_filePath = NetworkUtility.SP_PROW_RESOURCE_URL + "Text/ComWrestler/" + file_name;
        p_filePath = p_filePath + "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");
        MonoSingleton<NetworkUtility>.instance.FileRead(p_filePath);
        server_load_data_type = mode;
    }

    /// <summary>
    /// Returns true only when a read has finished successfully, after storing its text by mode: 0
    /// into char_data, anything else into edit_data. A failed read calls ErrorWait and returns
    /// false, as does a read still in progress.
    /// </summary>
    private bool Load_Server_WrestlerEditDataWait()
    {
        bool result = false;
        if (MonoSingleton<NetworkUtility>.instance.IsReadFile())
        {
            if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
            {
                if (server_load_data_type == 0)
                {
                    char_data = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
                }
                else
                {
                    edit_data = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
                }
                result = true;
            }
            else
            {
                MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null);
            }
        }
        return result;
    }

    /// <summary>
    /// Fills one side's skill rows from the chosen team member's controller: an icon by attack
    /// attribute, five damage digits and the type badge. On the player side the skill buttons get
    /// the same icon. visible drives the icons and digits, and leading zeros are hidden afterwards
    /// regardless.
    /// </summary>
    public void SetWrestlerData(BattleConst.eCharaType type, int index, bool visible)
    {
        WrestlerController wrestlerController;
        int firstIconSprite;
        int firstDigitSprite;
        if (type == BattleConst.eCharaType.PLAYER)
        {
            wrestlerController = m_Battle.GetWrestlerController(BattleConst.eCharaType.PLAYER, index);
            firstIconSprite = (int)eSprite.PLAYER_TEC_1;
            firstDigitSprite = (int)eSprite.PLAYER_TEC_NUM_1_10000;
        }
        else
        {
            wrestlerController = m_Battle.GetWrestlerController(BattleConst.eCharaType.ENEMY, index);
            firstIconSprite = (int)eSprite.ENEMY_TEC_1;
            firstDigitSprite = (int)eSprite.ENEMY_TEC_NUM_1_10000;
        }
        for (int i = 0; i < 3; i++)
        {
            SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(wrestlerController.GetSkillId(i));
            int damage = (int)wrestlerController.GetDamage(i);
            // Digits are stored highest place first, matching the order of the digit sprites.
            int[] digits = new int[(int)eDigit.MAX];
            digits[(int)eDigit.PLACE_1] = MenuCommon.DigitNumber(damage, 1);
            digits[(int)eDigit.PLACE_10] = MenuCommon.DigitNumber(damage, 10);
            digits[(int)eDigit.PLACE_100] = MenuCommon.DigitNumber(damage, 100);
            digits[(int)eDigit.PLACE_1000] = MenuCommon.DigitNumber(damage, 1000);
            digits[(int)eDigit.PLACE_10000] = MenuCommon.DigitNumber(damage, 10000);
            m_Sprite[firstIconSprite + i].SetVisible(visible);
            int iconRow = (int)eSpriteInit.STRIKE_ICON + (int)data.AttackAttribute;
            m_Sprite[firstIconSprite + i].SetUv(m_SkillSpriteInit[iconRow].m_TexUv, m_SkillSpriteInit[iconRow].m_Rot);
            if (type == BattleConst.eCharaType.PLAYER)
            {
                m_Btn_Select_SpecialSkill[i].GetInActiveSprite().SetUv(m_SkillSpriteInit[iconRow].m_TexUv, m_SkillSpriteInit[iconRow].m_Rot);
                m_Btn_Select_SpecialSkill[i].GetActiveSprite().SetUv(m_SkillSpriteInit[iconRow].m_TexUv, m_SkillSpriteInit[iconRow].m_Rot);
                m_Btn_Select_SpecialSkill[i].SetVisible(visible);
            }
            // Skill i's digits start five sprites after the previous skill's; enemy skill i = 1
            // starts at 52 + 5 = 57, ENEMY_TEC_NUM_2_10000.
            int digitSprite = firstDigitSprite + i * (int)eDigit.MAX;
            for (int j = 0; j < (int)eDigit.MAX; j++)
            {
                m_Sprite[digitSprite + j].SetVisible(visible);
            }
            // Zeros in the ten-thousands through tens places are hidden up to the first non-zero
            // digit; the ones digit keeps the visibility set above. Digits 0,0,3,5,0 hide the
            // first two and show 350.
            for (int k = 0; k <= (int)eDigit.PLACE_10; k++)
            {
                if (digits[k] > 0)
                {
                    break;
                }
                m_Sprite[digitSprite + k].SetVisible(false);
            }
            for (int m = 0; m < (int)eDigit.MAX; m++)
            {
                // Numeral row is attribute × 10 + digit, so attribute 1 with digit 7 uses row 17,
                // CHOKE_NUM_7_S.
                int numeralRow = (int)data.AttackAttribute * 10 + digits[m];
                m_Sprite[digitSprite + m].SetUv(m_SkillSpriteInit[numeralRow].m_TexUv, m_SkillSpriteInit[numeralRow].m_Rot);
            }
        }
        // The player's type badge appears only in tutorial battles; the enemy's is always set.
        if (type == BattleConst.eCharaType.PLAYER)
        {
            if (!UserData.instance.TutorialBattle)
            {
                return;
            }
            m_Sprite[(int)eSprite.PLAYER_STRONG].SetVisible(false);
            m_Sprite[(int)eSprite.PLAYER_SHOOT].SetVisible(false);
            m_Sprite[(int)eSprite.PLAYER_LUCHA].SetVisible(false);
            m_Sprite[(int)eSprite.PLAYER_POWER].SetVisible(false);
            // SUBMISSION maps to the SHOOT sprite and STRIKE to the LUCHA sprite; a type not
            // listed leaves all four badges hidden.
            switch (wrestlerController.GetWrestlerType())
            {
                case BattleConst.eWrestlerType.STRONG:
                    m_Sprite[(int)eSprite.PLAYER_STRONG].SetVisible(true);
                    break;
                case BattleConst.eWrestlerType.SUBMISSION:
                    m_Sprite[(int)eSprite.PLAYER_SHOOT].SetVisible(true);
                    break;
                case BattleConst.eWrestlerType.STRIKE:
                    m_Sprite[(int)eSprite.PLAYER_LUCHA].SetVisible(true);
                    break;
                case BattleConst.eWrestlerType.POWER:
                    m_Sprite[(int)eSprite.PLAYER_POWER].SetVisible(true);
                    break;
            }
        }
        else
        {
            m_Sprite[(int)eSprite.ENEMY_STRONG].SetVisible(false);
            m_Sprite[(int)eSprite.ENEMY_SHOOT].SetVisible(false);
            m_Sprite[(int)eSprite.ENEMY_LUCHA].SetVisible(false);
            m_Sprite[(int)eSprite.ENEMY_POWER].SetVisible(false);
            switch (wrestlerController.GetWrestlerType())
            {
                case BattleConst.eWrestlerType.STRONG:
                    m_Sprite[(int)eSprite.ENEMY_STRONG].SetVisible(true);
                    break;
                case BattleConst.eWrestlerType.SUBMISSION:
                    m_Sprite[(int)eSprite.ENEMY_SHOOT].SetVisible(true);
                    break;
                case BattleConst.eWrestlerType.STRIKE:
                    m_Sprite[(int)eSprite.ENEMY_LUCHA].SetVisible(true);
                    break;
                case BattleConst.eWrestlerType.POWER:
                    m_Sprite[(int)eSprite.ENEMY_POWER].SetVisible(true);
                    break;
            }
        }
    }
}
