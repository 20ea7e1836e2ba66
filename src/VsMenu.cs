using UnityEngine;

public class VsMenu : UnityEngine.MonoBehaviour
{
    private const int DISABLE_ENEMY_ID = 0;

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_Gui;

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_Btn;

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_Font;

    [UnityEngine.SerializeField]
    private UnityEngine.TextAsset m_GuiSpriteLayout;

    [UnityEngine.SerializeField]
    private UnityEngine.TextAsset m_BtnSpriteLayout;

    [UnityEngine.SerializeField]
    private UnityEngine.TextAsset m_SkillInit;

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_DirLight;

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_EnemyWrestler;

    [UnityEngine.SerializeField]
    private UnityEngine.AnimationClip[] m_StartButtonAnim;

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_WindowCommonPrefab;

    private GameSpriteMan.SpriteInit[] m_SkillSpriteInit;

    private GameSpriteMan.SpriteInit[] m_SpriteInit;

    private GameSprite2D[] m_Sprite;

    private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;

    private GameButton[] m_Button;

    private GameButton m_StartButton;

    private WindowCommon m_WindowMessage;

    private bool m_VsMenuEnd;

    private Battle m_Battle;

    private VsMenu.ePhase m_Phase;

    private VsMenu.ePhase m_NextPhase;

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

    private float m_TimeOut;

    private float m_OldTime;

    private bool m_OnlineCancel;

    private bool m_DefAnimFlag;

    private VsMenu.UiAnimData m_UiAnimData;

    private GameButton m_BackButton;

    private bool m_flg_ReturnMenu;

    private int m_Select_SpecialSkill_Slot;

    private int m_TotalGetStar;

    private float m_BattleMoveTimer;

    private int m_LastDispTimer;

    private int m_DailyChampionLogoIndex;

    private float m_DailyChampionLogoTimer;

    private Battle.eWrestler m_ChangeWrestler;

    private int m_SelectPlayerIndex;

    private int m_SelectEnemyIndex;

    private float m_delay_network_error;

    private int m_phase_network_error;

    private bool m_flg_ComBattle;

    private int m_count_CheckComBattle;

    private GameButton[] m_Btn_Select_SpecialSkill;

    private float Select_SpecialSkill_Slot_scale = 1f;

    private float Select_SpecialSkill_Slot_Message_frame;

    private int Select_SpecialSkill_MessageType;

    private string select_wrestler_chardata = string.Empty;

    private string select_wrestler_costume = string.Empty;

    private string char_data = string.Empty;

    private string edit_data = string.Empty;

    private int editdata_load_seq;

    private int server_load_data_type;

    public struct UiAnimData {
        public int StartFrame;
        public VsMenu.eUiAnimDataType Type;
        public VsMenu.eSprite SpriteNumber;
        public float FractionTime;
        public int DistanceFrame;
        public UnityEngine.Vector3 StartData;
        public UnityEngine.Vector3 EndData;
    }

    private enum eBtnSprite
    {
        OK_OFF = 0,
        OK_ON = 1,
        MAX = 2
    }

    private enum eButton
    {
        OK = 0,
        MAX = 1
    }

    private enum eDigit
    {
        PLACE_10000 = 0,
        PLACE_1000 = 1,
        PLACE_100 = 2,
        PLACE_10 = 3,
        PLACE_1 = 4,
        MAX = 5
    }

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

    private void Awake()
    {
        base.gameObject.AddComponent<GlobalScriptManLoader>();
        CsvToArray skillCsv = new CsvToArray(this.m_SkillInit);
        int skillLineCount = skillCsv.GetLineCount();
        this.m_SkillSpriteInit = new GameSpriteMan.SpriteInit[skillLineCount];
        for (int i = 0; i < skillLineCount; i++)
        {
            this.m_SkillSpriteInit[i] = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInit(skillCsv.GetArray(i));
        }
        CsvToArray guiCsv = new CsvToArray(this.m_GuiSpriteLayout);
        int guiLineCount = guiCsv.GetLineCount();
        this.m_SpriteInit = new GameSpriteMan.SpriteInit[guiLineCount];
        // The GUI layout CSV must provide at least eSprite.MAX (82) rows, in eSprite order.
        // The first 5 (up to BG_MAX) go on the back layer and the rest on the front.
        this.m_Sprite = new GameSprite2D[(int)VsMenu.eSprite.MAX];
        for (int i = 0; i < (int)VsMenu.eSprite.MAX; i++)
        {
            this.m_SpriteInit[i] = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInit(guiCsv.GetArray(i));
            this.m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(this.m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, this.m_Gui.transform);
            if (i < (int)VsMenu.eSprite.BG_MAX)
            {
                this.m_Sprite[i].SetLayer(GameSpriteMan.eLayer.BACK);
            }
            else
            {
                this.m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
            }
        }
        this.m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_BtnSpriteLayout, -1);
        this.m_Button = new GameButton[(int)VsMenu.eButton.MAX];
        for (int index = 0; index < (int)VsMenu.eButton.MAX; index++)
        {
            // Each button takes two consecutive layout rows, the off sprite and then the on
            // sprite.
            int spriteIndex = index * 2;
            this.m_Button[index] = MonoSingleton<GameButtonMan>.instance.Create(this.m_BtnSpriteInit[spriteIndex], this.m_BtnSpriteInit[spriteIndex + 1], this.m_Btn.transform, null);
            this.m_Button[index].SetLayer(GameSpriteMan.eLayer.WINDOW_1);
            this.m_Button[index].SetVisible(false);
        }
        this.m_Btn_Select_SpecialSkill = new GameButton[3];
        for (int slot = 0; slot < 3; slot++)
        {
            // Skill slot buttons reuse the PLAYER_TEC layout row for both states, so they share
            // position and size with the skill icons drawn beneath them.
            this.m_Btn_Select_SpecialSkill[slot] = MonoSingleton<GameButtonMan>.instance.Create(this.m_SpriteInit[(int)VsMenu.eSprite.PLAYER_TEC_1 + slot], this.m_SpriteInit[(int)VsMenu.eSprite.PLAYER_TEC_1 + slot], this.m_Btn.transform, null);
            this.m_Btn_Select_SpecialSkill[slot].SetLayer(GameSpriteMan.eLayer.FRONT);
            this.m_Btn_Select_SpecialSkill[slot].SetVisible(false);
        }
        this.m_Sprite[(int)VsMenu.eSprite.SCROLL_BG].SetMaterial(GameSpriteMan.eMaterial.UV_SCROLL);
        this.m_Sprite[(int)VsMenu.eSprite.SCROLL_BG].SetShaderUvScroll(1f, 0f, -1f);
        // Sprites 1-4 are the four background stars. They start hidden and transparent, and
        // starStart turns them on in sequence.
        for (int i = (int)VsMenu.eSprite.STAR_R_1; i <= (int)VsMenu.eSprite.STAR_B_2; i++)
        {
            this.m_Sprite[i].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
            this.m_Sprite[i].SetBlink(1f, 0f, 2f, true);
            this.m_Sprite[i].SetAlpha(0f);
            this.m_Sprite[i].SetVisible(false);
        }
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TYPE_FONT].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_POINT_FONT].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_PT_FONT].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_RANKING_FONT].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TECHNIQUE_FONT].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.PLAYER_STRONG].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.PLAYER_SHOOT].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.PLAYER_LUCHA].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.PLAYER_POWER].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_STRONG].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_SHOOT].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_LUCHA].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_POWER].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TEC_1].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TEC_2].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TEC_3].SetVisible(false);
        for (int i = (int)VsMenu.eSprite.ENEMY_TEC_NUM_1_10000; i <= (int)VsMenu.eSprite.ENEMY_TEC_NUM_3_1; i++)
        {
            this.m_Sprite[i].SetVisible(false);
        }
        for (int i = (int)VsMenu.eSprite.LOGO_CHALLENGE_BONUS; i <= (int)VsMenu.eSprite.LOGO_CHALLENGE_BONUS_FLASH; i++)
        {
            this.m_Sprite[i].SetRender(false);
        }
        this.m_Sprite[(int)VsMenu.eSprite.LOGO_CHALLENGE_BONUS_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        this.m_Sprite[(int)VsMenu.eSprite.LOGO_CHALLENGE_BONUS_FLASH].AnimPlay(0);
        for (int i = (int)VsMenu.eSprite.WINDOW_STAR; i <= (int)VsMenu.eSprite.PLATE_ENEMY_BURST_EFFECT; i++)
        {
            this.m_Sprite[i].SetVisible(false);
        }
        this.m_Sprite[(int)VsMenu.eSprite.LOGO_DAILY_CHAMPION_SHIP].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.START_MOJI].AddAnimation(0, this.m_StartButtonAnim[0], "START_MOJI_ANIM");
        this.m_Sprite[(int)VsMenu.eSprite.START_MOJI_FLASH].AddAnimation(0, this.m_StartButtonAnim[1], "START_FLASH_ANIM");
        this.m_Sprite[(int)VsMenu.eSprite.START_MOJI_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        this.m_Sprite[(int)VsMenu.eSprite.START_MOJI_FLASH].SetAlpha(0f);
        // Tag mode moves both burst plates 24 px to sit under the taller name block.
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            this.m_Sprite[(int)VsMenu.eSprite.PLATE_PLAYER_BURST_EFFECT].SetPosOffset(0f, -24f);
            this.m_Sprite[(int)VsMenu.eSprite.PLATE_ENEMY_BURST_EFFECT].SetPosOffset(0f, -24f);
        }
        this.m_PlayerName = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 188f, 448f, string.Empty, this.m_Font.transform);
        this.m_PlayerName.SetAnchor(TextAnchor.LowerCenter);
        this.m_PlayerName.SetSize(1.02f);
        this.m_PlayerName.SetVisible(true);
        this.m_PlayerName.transform.name = "FONT_PLAYER_NAME";
        this.m_PlayerPoint = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 330f, 533.5f, UserData.instance.WrestlerPointTotal.ToString(), this.m_Font.transform);
        this.m_PlayerPoint.SetAnchor(TextAnchor.LowerRight);
        this.m_PlayerPoint.SetSize(0.75f);
        this.m_PlayerPoint.SetVisible(true);
        this.m_PlayerPoint.transform.name = "FONT_PLAYER_POINT";
        this.m_PlayerRanking = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 330f, 570.5f, "0000", this.m_Font.transform);
        this.m_PlayerRanking.SetAnchor(TextAnchor.MiddleRight);
        this.m_PlayerRanking.SetSize(0.8f);
        this.m_PlayerRanking.SetVisible(true);
        this.m_PlayerRanking.transform.name = "FONT_PLAYER_RANKING";
        this.m_PlayerJob = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 188f, 528.5f, "0000", this.m_Font.transform);
        this.m_PlayerJob.SetAnchor(TextAnchor.LowerCenter);
        this.m_PlayerJob.SetSize(0.9f);
        this.m_PlayerJob.SetVisible(false);
        this.m_PlayerJob.transform.name = "FONT_PLAYER_JOB";
        this.m_PlayerTeam = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 12f, 415f, "TEAM", this.m_Font.transform);
        this.m_PlayerTeam.SetAnchor(TextAnchor.MiddleLeft);
        this.m_PlayerTeam.SetSize(0.4f);
        this.m_PlayerTeam.SetVisible(false);
        this.m_PlayerTeam.transform.name = "FONT_PLAYER_TEAM";
        this.m_EnemyName = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 770f, 448f, string.Empty, this.m_Font.transform);
        this.m_EnemyName.SetAnchor(TextAnchor.LowerCenter);
        this.m_EnemyName.SetSize(1.02f);
        this.m_EnemyName.SetVisible(true);
        this.m_EnemyName.transform.name = "FONT_ENEMY_NAME";
        this.m_EnemyPoint = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 912f, 533.5f, UserData.instance.WrestlerPointTotal.ToString(), this.m_Font.transform);
        this.m_EnemyPoint.SetAnchor(TextAnchor.MiddleRight);
        this.m_EnemyPoint.SetSize(0.8f);
        this.m_EnemyPoint.SetVisible(false);
        this.m_EnemyPoint.transform.name = "FONT_ENEMY_POINT";
        this.m_EnemyRanking = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 912f, 570.5f, "0000", this.m_Font.transform);
        this.m_EnemyRanking.SetAnchor(TextAnchor.MiddleRight);
        this.m_EnemyRanking.SetSize(0.8f);
        this.m_EnemyRanking.SetVisible(false);
        this.m_EnemyRanking.transform.name = "FONT_ENEMY_RANKING";
        this.m_EnemyJob = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 770f, 528.5f, "0000", this.m_Font.transform);
        this.m_EnemyJob.SetAnchor(TextAnchor.LowerCenter);
        this.m_EnemyJob.SetSize(0.9f);
        this.m_EnemyJob.SetVisible(false);
        this.m_EnemyJob.transform.name = "FONT_ENEMY_JOB";
        this.m_EnemyTeam = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 584f, 415f, "TEAM", this.m_Font.transform);
        this.m_EnemyTeam.SetAnchor(TextAnchor.MiddleLeft);
        this.m_EnemyTeam.SetSize(0.4f);
        this.m_EnemyTeam.SetVisible(false);
        this.m_EnemyTeam.transform.name = "FONT_PLAYER_TEAM";
        this.m_MessageText = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 320f, string.Empty, this.m_Font.transform);
        this.m_MessageText.SetAnchor(TextAnchor.LowerCenter);
        this.m_MessageText.SetSize(1f);
        this.m_MessageText.SetVisible(false);
        // The message text is put on layer 25 and reparented under the message window further
        // down, so it moves and hides with that window.
        this.m_MessageText.gameObject.layer = (int)GameSpriteMan.eLayer.WINDOW_1;
        this.m_MessageText.SetAnchor(TextAnchor.LowerCenter);
        this.m_MessageText.SetSize(0.6f);
        this.m_MessageText.SetLineSpacing(0.63f);
        this.m_MessageText.transform.name = "FONT_MESSAGE";
        this.m_StartButton = GameButtonMan.instance.Create(this.m_SpriteInit[(int)VsMenu.eSprite.START], this.m_SpriteInit[(int)VsMenu.eSprite.START], this.m_Btn.transform, null);
        this.m_StartButton.SetVisible(false);
        this.m_VsMenuEnd = false;
        this.m_BackButton = GameButtonMan.instance.Create(this.m_SpriteInit[(int)VsMenu.eSprite.BACK_BUTTON_OFF], this.m_SpriteInit[(int)VsMenu.eSprite.BACK_BUTTON_ON], this.m_Btn.transform, null);
        this.m_Sprite[(int)VsMenu.eSprite.BACK_BUTTON_OFF].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.BACK_BUTTON_ON].SetVisible(false);
        this.m_BackButton.SetLayer(GameSpriteMan.eLayer.FRONT);
        this.m_BackButton.SetVisible(true);
        this.m_flg_ReturnMenu = false;
        if (UserData.instance.FightMode == BattleConst.eFightMode.ONLINE)
        {
            this.m_BackButton.SetVisible(false);
        }
        // BattleConst.m_Display_BackButton alone decides the final back button visibility. It
        // overrides the online hide just above it.
        bool visible = false;
        if (BattleConst.m_Display_BackButton)
        {
            visible = true;
        }
        this.m_BackButton.SetVisible(visible);
        AnimationClip inClip = GameDataMan.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
        AnimationClip outClip = GameDataMan.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
        this.m_WindowMessage = UnityEngine.Object.Instantiate<GameObject>(this.m_WindowCommonPrefab).GetComponent<WindowCommon>();
        this.m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_1, false, inClip, outClip, 8f);
        Transform rootTransform = this.m_WindowMessage.GetRootTransform();
        // The OK button and message text are parented to the window root, so opening and closing
        // the window moves them with it.
        this.m_Button[(int)VsMenu.eButton.OK].transform.parent = rootTransform;
        this.m_MessageText.transform.parent = rootTransform;
        this.m_Battle = base.gameObject.GetComponent<Battle>();
        this.m_Phase = VsMenu.ePhase.STANDBY;
        this.m_NextPhase = VsMenu.ePhase.START;
        this.m_StarStartTime = 0f;
        this.m_OnlineCancel = false;
        this.m_DefAnimFlag = false;
        this.m_UiAnimData.SpriteNumber = VsMenu.eSprite.STAR_R_1;
        this.m_TimeOut = 0f;
        this.m_OldTime = 0f;
        this.m_BattleMoveTimer = 0f;
        this.m_LastDispTimer = 0;
        this.m_DailyChampionLogoIndex = 0;
        this.m_DailyChampionLogoTimer = 0f;
        this.m_ChangeWrestler = Battle.eWrestler.NULL;
        this.m_SelectPlayerIndex = 0;
        this.m_SelectEnemyIndex = 0;
        this.m_flg_ComBattle = false;
        this.m_count_CheckComBattle = 0;
        // The last chosen special slot is restored from UserData, so the cursor starts on it.
        this.m_Select_SpecialSkill_Slot = UserData.instance.SpecialSkill_Slot;
    }

    private void playerInfoInit()
    {
        WrestlerController wrestlerController = this.m_Battle.GetWrestlerController(BattleConst.eCharaType.PLAYER, 0);
        this.m_PlayerName.SetText(UserData.instance.NickName);
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            this.m_PlayerName.SetText(UserData.instance.TagNickName);
            this.m_PlayerTeam.SetVisible(true);
        }
        this.m_PlayerPoint.SetText(UserData.instance.WrestlerPointTotal.ToString());
        // A ranking of -1 means it is still being counted. A text label is shown in place of the
        // number, moved and re-anchored.
        if (UserData.instance.GetRanking((int)MenuServerDataMan.eRanking.CATEGORY_TOTAL) == -1)
        {
            this.m_PlayerRanking.SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_TEXT_AGGREGATE));
            this.m_PlayerRanking.SetAnchor(TextAnchor.LowerCenter);
            this.m_PlayerRanking.SetPosition(new Vector2(230f, 564f));
            this.m_PlayerRanking.SetSize(0.9f);
        }
        else
        {
            this.m_PlayerRanking.SetText(UserData.instance.GetRanking((int)MenuServerDataMan.eRanking.CATEGORY_TOTAL).ToString());
            this.m_PlayerRanking.SetAnchor(TextAnchor.MiddleRight);
        }
        // The player side is filled before the online branch in init, so the player's own skills
        // show while matchmaking runs.
        this.SetWrestlerData(BattleConst.eCharaType.PLAYER, this.m_SelectPlayerIndex, true);
        int i = 0;
        while (i < 3)
        {
            SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(wrestlerController.GetSkillId(i));
            // Skill buttons take the attack attribute's icon row (30 + attribute) for both states.
            int iconRow = (int)VsMenu.eSpriteInit.STRIKE_ICON + (int)data.AttackAttribute;
            this.m_Btn_Select_SpecialSkill[i].GetInActiveSprite().SetUv(this.m_SkillSpriteInit[iconRow].m_TexUv, this.m_SkillSpriteInit[iconRow].m_Rot);
            this.m_Btn_Select_SpecialSkill[i].GetActiveSprite().SetUv(this.m_SkillSpriteInit[iconRow].m_TexUv, this.m_SkillSpriteInit[iconRow].m_Rot);
            this.m_Btn_Select_SpecialSkill[i].SetVisible(true);
            i++;
        }
        this.m_Sprite[(int)VsMenu.eSprite.SELECT_SKILL_CURSOR].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.SELECT_MESSAGE].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.SELECT_MESSAGE_TAG_00].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.SELECT_MESSAGE_TAG_01].SetVisible(false);
        // The burst star is only set up in tutorial battles.
        if (!UserData.instance.TutorialBattle)
        {
            return;
        }
        this.SetVisiblePlayerBurstStar(true);
    }

    private void enemyInfoInit()
    {
        WrestlerInfoData wrestlerInfoData;
        // The enemy data source is chosen by mode. Regulation mode 4 has priority over the
        // fight-mode checks.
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
        this.m_EnemyName.SetText(wrestlerInfoData.Name);
        // In tag mode the team name replaces the single wrestler name.
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            this.m_EnemyName.SetText(UserData.instance.EnemyTagTeamData.m_TeamName);
            this.m_EnemyTeam.SetVisible(true);
        }
        this.SetWrestlerData(BattleConst.eCharaType.ENEMY, this.m_SelectEnemyIndex, true);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TYPE_FONT].SetVisible(true);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TECHNIQUE_FONT].SetVisible(true);
    }

    private void onlinePlayerInit()
    {
        WrestlerController wrestlerController = this.m_Battle.GetWrestlerController(BattleConst.eCharaType.ENEMY, 0);
        this.m_EnemyName.SetText(UserData.instance.OppositionNickname);
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            this.m_EnemyName.SetText(UserData.instance.OppositionTagNickName);
            this.m_EnemyTeam.SetVisible(true);
        }
        this.m_EnemyPoint.SetText(UserData.instance.OppositionWrestlerPointTotal.ToString());
        this.m_EnemyPoint.SetVisible(true);
        if (UserData.instance.OppositionGetRanking((int)MenuServerDataMan.eRanking.CATEGORY_TOTAL) == -1)
        {
            this.m_EnemyRanking.SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_TEXT_AGGREGATE));
            this.m_EnemyRanking.SetAnchor(TextAnchor.LowerCenter);
            this.m_EnemyRanking.SetPosition(new Vector2(812f, 564f));
            this.m_EnemyRanking.SetSize(0.9f);
        }
        else
        {
            this.m_EnemyRanking.SetText(UserData.instance.OppositionGetRanking((int)MenuServerDataMan.eRanking.CATEGORY_TOTAL).ToString());
            this.m_EnemyRanking.SetAnchor(TextAnchor.MiddleRight);
        }
        this.m_EnemyRanking.SetVisible(true);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TEC_1].SetVisible(true);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TEC_2].SetVisible(true);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TEC_3].SetVisible(true);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TYPE_FONT].SetVisible(true);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_POINT_FONT].SetVisible(true);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_PT_FONT].SetVisible(true);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_RANKING_FONT].SetVisible(true);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TECHNIQUE_FONT].SetVisible(true);
        // Special additions are switched off only while the enemy panel is filled from online
        // data, then switched back on.
        wrestlerController.SetDisableSpecialAdd(true);
        this.SetWrestlerData(BattleConst.eCharaType.ENEMY, this.m_SelectEnemyIndex, true);
        wrestlerController.SetDisableSpecialAdd(false);
    }

    private void dailyChampionInfoInit()
    {
        if (UserData.instance.FightMode != BattleConst.eFightMode.DAILY_CHAMPION_MATCH)
        {
            return;
        }
        this.m_Sprite[(int)VsMenu.eSprite.PLAYER_POINT_FONT].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.PLAYER_PT_FONT].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.PLAYER_RANKING_FONT].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_POINT_FONT].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_PT_FONT].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_RANKING_FONT].SetVisible(false);
        this.m_PlayerPoint.SetVisible(false);
        this.m_PlayerRanking.SetVisible(false);
        this.m_EnemyPoint.SetVisible(false);
        this.m_EnemyRanking.SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.LOGO_DAILY_CHAMPION_SHIP].SetVisible(true);
        // Daily champion matches hide points and rankings and shift the whole info block 30 px to
        // make room for the title logo.
        float offset = 30f;
        this.m_Sprite[(int)VsMenu.eSprite.INFO_BASE_L].SetPosOffset(0f, offset);
        this.m_Sprite[(int)VsMenu.eSprite.INFO_BASE_R].SetPosOffset(0f, offset);
        this.m_Sprite[(int)VsMenu.eSprite.INFO_BASE_C].SetPosOffset(0f, offset);
        this.m_Sprite[(int)VsMenu.eSprite.INFO_BASE_CC].SetPosOffset(0f, offset);
        this.m_Sprite[(int)VsMenu.eSprite.VS_MARK].SetPosOffset(0f, offset);
        this.m_Sprite[(int)VsMenu.eSprite.PLAYER_TYPE_FONT].SetPosOffset(0f, offset);
        this.m_Sprite[(int)VsMenu.eSprite.ENEMY_TYPE_FONT].SetPosOffset(0f, offset);
        for (int i = (int)VsMenu.eSprite.PLAYER_STRONG; i <= (int)VsMenu.eSprite.ENEMY_POWER; i++)
        {
            this.m_Sprite[i].SetPosOffset(0f, offset);
        }
        this.m_Sprite[(int)VsMenu.eSprite.SELECT_MESSAGE].SetPosOffset(0f, offset);
        this.m_PlayerName.SetPosOffset(0f, offset);
        this.m_PlayerJob.SetPosOffset(0f, offset);
        this.m_EnemyName.SetPosOffset(0f, offset);
        this.m_EnemyJob.SetPosOffset(0f, offset);
        string challengerText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_TEXT_CHALLENGER);
        this.m_PlayerJob.SetVisible(true);
        this.m_PlayerJob.SetText(challengerText);
        int dailyChampionNumber = UserData.instance.DailyChampionNumber;
        string championText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_TEXT_CHAMPION_NUMBER, dailyChampionNumber);
        // Champion number 1 shows a founder label and any number of 0 or less shows an interim
        // label. The numbered text is used only for 2 and above.
        if (dailyChampionNumber == 1)
        {
            championText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_TEXT_CHAMPION_FOUNDER);
        }
        else if (dailyChampionNumber <= 0)
        {
            championText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_TEXT_CHAMPION_INTERIM);
        }
        this.m_EnemyJob.SetVisible(true);
        this.m_EnemyJob.SetText(championText);
    }

    private void init()
    {
        this.playerInfoInit();
        // Online mode starts the connection here and fills the enemy side only after matchmaking.
        // Every other mode fills it straight away.
        if (UserData.instance.FightMode == BattleConst.eFightMode.ONLINE)
        {
            MonoSingleton<NetworkUtility>.instance.ClearRequest();
            MonoSingleton<NetworkUtility>.instance.ConnectRequest();
        }
        else
        {
            this.enemyInfoInit();
            this.dailyChampionInfoInit();
        }
        this.m_Sprite[(int)VsMenu.eSprite.START].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.START_MOJI].SetVisible(false);
        this.m_Sprite[(int)VsMenu.eSprite.START_MOJI_FLASH].SetVisible(false);
        MonoSingleton<GameBgmMan>.instance.Play(GameBgmMan.eBgmNum.VS_BGM);
        MonoSingleton<GameBgmMan>.instance.SetLoop(true);
        this.m_TimeOut = 0f;
        this.m_OldTime = 0f;
    }

    private void Update()
    {
        // The 3D camera is reset every frame, so any other movement of it is undone while this
        // screen is active.
        Camera defaultCamera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
        defaultCamera.gameObject.transform.position = new Vector3(0f, 0f, -4.05f);
        defaultCamera.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
        defaultCamera.fieldOfView = 12f;
        switch (this.m_Phase)
        {
            case VsMenu.ePhase.STANDBY:
                break;
            case VsMenu.ePhase.START:
                this.phaseStart();
                break;
            case VsMenu.ePhase.ONLINE_MATCH_START:
                this.phaseOnlineMatchStart();
                break;
            case VsMenu.ePhase.ONLINE_MATCH_WAIT:
                this.phaseOnlineMatchWait();
                break;
            case VsMenu.ePhase.ONLINE_MATCH_TIMEOUT_WAIT:
                this.phaseOnlineMatchTimeOutWait();
                break;
            case VsMenu.ePhase.ONLINE_USER_DATA_WAIT:
                this.phaseOnlineUserDataWait();
                break;
            case VsMenu.ePhase.ONLINE_SERIES_EVENT_STAR_WAIT:
                this.phaseOnlineSeriesEventStarWait();
                break;
            case VsMenu.ePhase.ONLINE_WRESTLER_BATTLE_START_WAIT:
                this.phaseOnlineWrestlerBattleStartWait();
                break;
            case VsMenu.ePhase.ONLINE_WRESTLER_EDIT_PARAM_WAIT:
                this.phaseOnlineWrestlerEditParamWait();
                break;
            case VsMenu.ePhase.ONLINE_TAG_PARAM_WAIT:
                this.phaseOnlineTagParamWait();
                break;
            case VsMenu.ePhase.ONLINE_WRESTLER_EDIT_WAIT:
                this.phaseOnlineWrestlerEditWait();
                break;
            case VsMenu.ePhase.ONLINE_SELECT_WAIT:
                this.phaseOnlineSelectWait();
                break;
            case VsMenu.ePhase.ONLINE_DECIDED_WAIT:
                this.phaseOnlineDecidedWait();
                break;
            case VsMenu.ePhase.ONLINE_DISCONNECT_WAIT:
                this.phaseOnlineDisconnectWait();
                break;
            case VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL:
                this.phaseOnlineCancelNextLevel();
                break;
            case VsMenu.ePhase.FADE_IN:
                this.phaseFadeIn();
                break;
            case VsMenu.ePhase.FADE_OUT:
                this.phaseFadeOut();
                break;
            case VsMenu.ePhase.RETURN_MENU:
                this.phaseReturnMenu();
                break;
        }
        // The stars keep running in every phase, including STANDBY.
        this.starStart();
    }

    private void OnDestroy()
    {
    }

    public void StartVsMenu()
    {
        this.m_DirLight.transform.localRotation = Quaternion.Euler(50f, 50f, 0f);
        this.m_DirLight.GetComponent<Light>().color = new Color(0.784f, 0.784f, 0.784f, 1f);
        this.init();
        // Offline modes show the start button at once. Online modes never show it and move to
        // matchmaking from START.
        if (UserData.instance.FightMode != BattleConst.eFightMode.ONLINE)
        {
            this.m_Sprite[(int)VsMenu.eSprite.START].SetVisible(true);
            this.m_Sprite[(int)VsMenu.eSprite.START_MOJI].SetVisible(true);
            this.m_Sprite[(int)VsMenu.eSprite.START_MOJI_FLASH].SetVisible(true);
            this.m_Sprite[(int)VsMenu.eSprite.START_MOJI].AnimPlay(0);
            this.m_Sprite[(int)VsMenu.eSprite.START_MOJI_FLASH].AnimPlay(0);
            this.m_StartButton.SetVisible(true);
        }
        // The screen always fades in first, and START follows once the fade completes.
        this.m_Phase = VsMenu.ePhase.FADE_IN;
        this.m_NextPhase = VsMenu.ePhase.START;
    }

    public bool GetVsMenuPhase()
    {
        return this.m_VsMenuEnd;
    }

    public void SetVisibleChallengeBonus(bool visible, float bonus, int textureID)
    {
        for (int i = (int)VsMenu.eSprite.LOGO_CHALLENGE_BONUS; i <= (int)VsMenu.eSprite.LOGO_CHALLENGE_BONUS_FLASH; i++)
        {
            this.m_Sprite[i].SetRender(visible);
        }
        // The bonus rate texture is swapped only for bonuses above 1, so it shows
        // "ChallengeBose_<id>.png". Otherwise the previous texture is kept.
        if (visible && bonus > 1f)
        {
            string p_pathName = "Ui/Textures/Battle/vs_menu";
            string p_sprite = "ChallengeBose_" + textureID + ".png";
            this.m_Sprite[(int)VsMenu.eSprite.LOGO_CHALLENGE_BONUS_RATE].ChangeSpriteTexture(p_pathName, p_sprite, false);
        }
    }

    private void SetVisibleGetStar(bool visible, int star)
    {
        // Only the opposition burst plate (sprite 74) is shown here, and only for a non-zero burst
        // type. The star parameter is not read. Hiding clears the whole range 70-74, which
        // includes the star window and the star number sprites.
        if (visible)
        {
            int spriteIndex = (int)VsMenu.eSprite.PLATE_ENEMY_BURST_EFFECT;
            if (UserData.instance.OppositionEventBurstType != 0)
            {
                int oppositionEventBurstType = UserData.instance.OppositionEventBurstType;
                int band = 0;
                int indexInBand = 0;
                // The burst type is split into bands of 20. Values 1-20 select slot_s1, 21-40
                // select slot_s2 and 41 and up select slot_s3, and the index within the band is
                // printed with two digits. For example, 23 gives "slot_s2_03.png".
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
                this.m_Sprite[spriteIndex].SetRender(true);
                this.m_Sprite[spriteIndex].ChangeSpriteTexture(p_pathName, p_sprite, true);
                this.m_Sprite[spriteIndex].SetVisible(visible);
            }
            else
            {
                this.m_Sprite[spriteIndex].SetVisible(false);
            }
        }
        else
        {
            for (int i = (int)VsMenu.eSprite.WINDOW_STAR; i <= (int)VsMenu.eSprite.PLATE_ENEMY_BURST_EFFECT; i++)
            {
                this.m_Sprite[i].SetVisible(visible);
            }
        }
    }

    private void SetVisiblePlayerBurstStar(bool visible)
    {
        // The player burst star is shown only when NetworkBattle_Mode is 2, NetworkRegulation_Mode
        // is 6 and EventBurstType is non-zero. In every other case sprite 73 is hidden.
        if (!visible || UserData.instance.NetworkBattle_Mode != 2 || UserData.instance.NetworkRegulation_Mode != (int)BattleConst.eNetworkRegulationMode.STAR || UserData.instance.EventBurstType == 0)
        {
            this.m_Sprite[(int)VsMenu.eSprite.PLATE_PLAYER_BURST_EFFECT].SetVisible(false);
            return;
        }
        int spriteIndex = (int)VsMenu.eSprite.PLATE_PLAYER_BURST_EFFECT;
        int burstType = UserData.instance.EventBurstType;
        int band;
        int indexInBand;
        // This uses the same banding as the opposition star. An EventBurstType of 45 gives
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
        this.m_Sprite[spriteIndex].SetRender(true);
        this.m_Sprite[spriteIndex].ChangeSpriteTexture(pathName, p_sprite, true);
        this.m_Sprite[spriteIndex].SetVisible(visible);
    }

    public Battle.eWrestler GetChangeWrestlerIndex()
    {
        return this.m_ChangeWrestler;
    }

    public int GetSelectPlayerIndex()
    {
        return this.m_SelectPlayerIndex;
    }

    public int GetSelectEnemyIndex()
    {
        return this.m_SelectEnemyIndex;
    }

    private void Select_SpecialSkill_Slot()
    {
        // Slot selection and its hints are active only while TutorialBattle is set. Otherwise
        // every cursor and message sprite is forced hidden on each call.
        if (!UserData.instance.TutorialBattle)
        {
            this.m_Sprite[(int)VsMenu.eSprite.SELECT_SKILL_CURSOR].SetVisible(false);
            this.m_Sprite[(int)VsMenu.eSprite.SELECT_MESSAGE].SetVisible(false);
            this.m_Sprite[(int)VsMenu.eSprite.SELECT_MESSAGE_TAG_00].SetVisible(false);
            this.m_Sprite[(int)VsMenu.eSprite.SELECT_MESSAGE_TAG_01].SetVisible(false);
            return;
        }
        float scale = this.Select_SpecialSkill_Slot_scale;
        // A press on any skill slot stores that slot immediately through Set_SpecialSkill_Slot and
        // stops the loop. Slots after the pressed one keep whatever scale they had.
        for (int slot = 0; slot < 3; slot++)
        {
            if (this.m_Btn_Select_SpecialSkill[slot].IsButton())
            {
                this.m_Select_SpecialSkill_Slot = slot;
                Debug.Log("PRESS BUTTON " + slot);
                this.Set_SpecialSkill_Slot();
                break;
            }
            this.m_Btn_Select_SpecialSkill[slot].GetInActiveSprite().SetScale(1f, 1f);
            this.m_Btn_Select_SpecialSkill[slot].GetActiveSprite().SetScale(1f, 1f);
        }
        Vector3 position = this.m_Btn_Select_SpecialSkill[this.m_Select_SpecialSkill_Slot].GetInActiveSprite().GetPosition();
        this.m_Sprite[(int)VsMenu.eSprite.SELECT_SKILL_CURSOR].SetPosition(position.x, position.y, 18f);
        this.m_Sprite[(int)VsMenu.eSprite.SELECT_SKILL_CURSOR].SetScale(scale, scale);
        this.m_Sprite[(int)VsMenu.eSprite.SELECT_SKILL_CURSOR].SetVisible(true);
        // The cursor shrinks by 3% every frame and jumps back to 1.1 once it drops below 0.75,
        // which makes a pulse. The scale step is per frame, not per second, so the speed of the
        // pulse depends on the frame rate.
        this.Select_SpecialSkill_Slot_scale *= 0.97f;
        if (this.Select_SpecialSkill_Slot_scale < 0.75f)
        {
            this.Select_SpecialSkill_Slot_scale = 1.1f;
        }
        float showTime = 0.3f;
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            // The tag hint cycles every 4 s. For the first 0.3 s of each cycle both tag messages
            // are hidden. On the frame that crosses 0.3 s, the message type is toggled and one of
            // TAG_00 or TAG_01 is shown, so the two messages alternate from one cycle to the next.
            float oldFrame = this.Select_SpecialSkill_Slot_Message_frame;
            this.Select_SpecialSkill_Slot_Message_frame += Time.deltaTime;
            if (this.Select_SpecialSkill_Slot_Message_frame > 4f)
            {
                this.Select_SpecialSkill_Slot_Message_frame = 0f;
            }
            if (this.Select_SpecialSkill_Slot_Message_frame < showTime)
            {
                this.m_Sprite[(int)VsMenu.eSprite.SELECT_MESSAGE_TAG_00].SetVisible(false);
                this.m_Sprite[(int)VsMenu.eSprite.SELECT_MESSAGE_TAG_01].SetVisible(false);
            }
            else if (oldFrame < showTime && showTime <= this.Select_SpecialSkill_Slot_Message_frame)
            {
                this.Select_SpecialSkill_MessageType = (this.Select_SpecialSkill_MessageType + 1) % 2;
                this.m_Sprite[(int)VsMenu.eSprite.SELECT_MESSAGE_TAG_00 + this.Select_SpecialSkill_MessageType].SetVisible(true);
            }
        }
        else
        {
            // The single-player hint uses a 2 s cycle. It is hidden for the first 0.3 s and then
            // shown once on the crossing frame.
            float oldFrame = this.Select_SpecialSkill_Slot_Message_frame;
            this.Select_SpecialSkill_Slot_Message_frame += Time.deltaTime;
            if (this.Select_SpecialSkill_Slot_Message_frame > 2f)
            {
                this.Select_SpecialSkill_Slot_Message_frame = 0f;
            }
            if (this.Select_SpecialSkill_Slot_Message_frame < showTime)
            {
                this.m_Sprite[(int)VsMenu.eSprite.SELECT_MESSAGE].SetVisible(false);
            }
            else if (oldFrame < showTime && showTime <= this.Select_SpecialSkill_Slot_Message_frame)
            {
                this.m_Sprite[(int)VsMenu.eSprite.SELECT_MESSAGE].SetVisible(true);
            }
        }
    }

    private void Set_SpecialSkill_Slot()
    {
        UserData.instance.SpecialSkill_Slot = this.m_Select_SpecialSkill_Slot;
    }

    private void updateDailyChampionInfo()
    {
        if (UserData.instance.FightMode != BattleConst.eFightMode.DAILY_CHAMPION_MATCH)
        {
            return;
        }
        this.m_DailyChampionLogoTimer += Time.deltaTime;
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
        // The daily champion logo holds its first frame for 0.7 s and then steps through seven
        // frames of 0.1 s each, in a loop of eight. Subtracting the duration instead of resetting
        // it carries over any remainder, so long frames do not drift the timing. The texture names
        // run from "01.png" to "08.png" because the index is shifted by one.
        if (this.m_DailyChampionLogoTimer >= frameDurations[this.m_DailyChampionLogoIndex])
        {
            this.m_DailyChampionLogoTimer -= frameDurations[this.m_DailyChampionLogoIndex];
            this.m_DailyChampionLogoIndex++;
            this.m_DailyChampionLogoIndex %= frameCount;
            int p_index = this.m_DailyChampionLogoIndex + 1;
            string p_path = "Ui/Textures/Battle/title_match_logo";
            string p_sprite = p_index.ToString("00") + ".png";
            this.m_Sprite[(int)VsMenu.eSprite.LOGO_DAILY_CHAMPION_SHIP].ChangeSpriteTexture(p_path, p_sprite, false);
        }
    }

    private void updateChangeWrestlerOrder(bool enableEnemy = true)
    {
        // Mode 0 never lets the player change the shown wrestler.
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.SOLO)
        {
            return;
        }
        if (!Input.GetMouseButtonDown(0))
        {
            return;
        }
        // The mouse position is flipped so that y is measured from the top of the screen. Only
        // clicks within the top 400 pixels are handled. The left half of the screen cycles the
        // player side and the right half cycles the enemy side.
        Vector3 touchPosition = new Vector3(Input.mousePosition.x, (float)Screen.height - Input.mousePosition.y, 0f);
        if (touchPosition.y >= 400f)
        {
            return;
        }
        // The wrestler index wraps modulo the team size. Tag mode (1) alternates between 0 and 1,
        // and any other non-zero mode keeps the index at 0, so a click only re-selects the first
        // wrestler.
        int teamSize = 1;
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            teamSize = 2;
        }
        if (touchPosition.x < (float)Screen.width * 0.5f)
        {
            this.m_SelectPlayerIndex++;
            this.m_SelectPlayerIndex %= teamSize;
            if (this.m_SelectPlayerIndex == 0)
            {
                this.m_ChangeWrestler = Battle.eWrestler.PLAYER;
            }
            else if (this.m_SelectPlayerIndex == 1)
            {
                this.m_ChangeWrestler = Battle.eWrestler.PLAYER_TAG;
            }
            this.SetWrestlerData(BattleConst.eCharaType.PLAYER, this.m_SelectPlayerIndex, true);
        }
        else if (enableEnemy)
        {
            this.m_SelectEnemyIndex++;
            this.m_SelectEnemyIndex %= teamSize;
            if (this.m_SelectEnemyIndex == 0)
            {
                this.m_ChangeWrestler = Battle.eWrestler.ENEMY;
            }
            else if (this.m_SelectEnemyIndex == 1)
            {
                this.m_ChangeWrestler = Battle.eWrestler.ENEMY_TAG;
            }
            this.SetWrestlerData(BattleConst.eCharaType.ENEMY, this.m_SelectEnemyIndex, true);
        }
    }

    private void phaseStart()
    {
        this.m_ChangeWrestler = Battle.eWrestler.NULL;
        // The back button is checked before start. While either button is held, all other input is
        // ignored that frame.
        if (this.m_BackButton.IsButton())
        {
            this.m_Phase = VsMenu.ePhase.FADE_OUT;
            this.m_flg_ReturnMenu = true;
            return;
        }
        if (this.m_BackButton.IsDown())
        {
            return;
        }
        if (this.m_StartButton.IsButton())
        {
            this.m_Phase = VsMenu.ePhase.FADE_OUT;
            this.m_NextPhase = VsMenu.ePhase.STANDBY;
            return;
        }
        if (this.m_StartButton.IsDown())
        {
            return;
        }
        this.Select_SpecialSkill_Slot();
        this.updateDailyChampionInfo();
        this.updateChangeWrestlerOrder(true);
        // Online mode stays in START for a single frame before searching for an opponent.
        if (UserData.instance.FightMode == BattleConst.eFightMode.ONLINE)
        {
            this.m_Phase = VsMenu.ePhase.ONLINE_MATCH_START;
        }
    }

    private void phaseOnlineMatchStart()
    {
        MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_MESSAGE_SEARCH_OPPONENT), false, GameDialog.eType.STOP, null);
        MonoSingleton<GameDialog>.instance.SetOffsetPos(0f, -80f);
        bool isTag = false;
        if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
        {
            isTag = true;
        }
        // Mode 2 matches without a stage or battle mode. All other modes send the current stage
        // number and NetworkBattle_Mode.
        if (UserData.instance.FightMode == BattleConst.eFightMode.ONLINE && UserData.instance.NetworkBattle_Mode == 2)
        {
            MonoSingleton<NetworkUtility>.instance.MatchRequest(0, 0, isTag);
        }
        else
        {
            MonoSingleton<NetworkUtility>.instance.MatchRequest(UserData.instance.NowStageNumber, UserData.instance.NetworkBattle_Mode, isTag);
        }
        this.Select_SpecialSkill_Slot();
        this.updateChangeWrestlerOrder(false);
        this.m_Phase = VsMenu.ePhase.ONLINE_MATCH_WAIT;
    }

    private void phaseOnlineMatchWait()
    {
        this.m_OldTime = this.m_TimeOut;
        this.m_TimeOut += Time.deltaTime;
        // Matchmaking is capped at 150 s. The match request is dropped and an OK dialog is shown
        // before moving to the wait that handles the dismissal.
        if (this.m_TimeOut >= 150f)
        {
            string notFoundText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_MESSAGE_NOT_FIND_OPPONENT);
            MonoSingleton<GameDialog>.instance.CloseDialog();
            MonoSingleton<GameDialog>.instance.SetOffsetPos(0f, 0f);
            MonoSingleton<NetworkUtility>.instance.BreakRequest();
            MonoSingleton<GameDialog>.instance.OpenDialog(notFoundText, false, GameDialog.eType.OK, null);
            this.m_Phase = VsMenu.ePhase.ONLINE_MATCH_TIMEOUT_WAIT;
            return;
        }
        // The computer-opponent fallback is only considered once per screen, only when
        // NetworkBattle_Mode is 0, and only on stages flagged in m_OnlineBattle_UseComStage.
        // NowStageNumber indexes three BattleConst arrays here, so it must be within their bounds.
        if (!this.m_flg_ComBattle && UserData.instance.NetworkBattle_Mode == 0 && BattleConst.m_OnlineBattle_UseComStage[UserData.instance.NowStageNumber])
        {
            // Both timers are reduced modulo the stage's minimum wait. When the old remainder is
            // larger than the new one, the timer has just crossed a multiple of the wait, so the
            // computer-opponent roll happens once per interval. For example, with a 10 s wait, an
            // old time of 9.98 and a new time of 10.01 give 9.98 > 0.01, so the roll happens.
            float time = this.m_TimeOut % BattleConst.m_OnlineBattle_WaitMinSec[UserData.instance.NowStageNumber];
            float oldTime = this.m_OldTime % BattleConst.m_OnlineBattle_WaitMinSec[UserData.instance.NowStageNumber];
            if (oldTime > time)
            {
                int roll = UnityEngine.Random.Range(0, 100);
                int appearProb = BattleConst.m_OnlineBattle_AppearProb[UserData.instance.NowStageNumber];
                // Each failed roll raises the chance by one percentage point. With a base
                // probability of 20, the checks succeed on a roll below 20, then 21, then 22, and
                // so on, until matchmaking succeeds or the 150 s limit is reached.
                int threshold = appearProb + this.m_count_CheckComBattle;
                if (roll < threshold)
                {
                    MonoSingleton<GameDialog>.instance.CloseDialog();
                    MonoSingleton<GameDialog>.instance.SetOffsetPos(0f, 0f);
                    this.m_flg_ComBattle = true;
                    Debug.Log("phaseOnlineMatchWait : com battle[" + this.m_flg_ComBattle + "]");
                    this.m_Phase = VsMenu.ePhase.ONLINE_USER_DATA_WAIT;
                    return;
                }
                this.m_count_CheckComBattle++;
            }
        }
        this.Select_SpecialSkill_Slot();
        this.updateChangeWrestlerOrder(false);
        // A lost connection is reported through the same OK-then-cancel wait that the timeout
        // uses.
        if (!MonoSingleton<NetworkUtility>.instance.GetConnectStatus())
        {
            MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_MESSAGE_CUT_COMMUNICATION), false, GameDialog.eType.OK, null);
            this.m_Phase = VsMenu.ePhase.ONLINE_MATCH_TIMEOUT_WAIT;
            return;
        }
        if (MonoSingleton<NetworkUtility>.instance.GetMatchResult())
        {
            // On a successful match, ID5001 is requested. Its reply is read in
            // ONLINE_USER_DATA_WAIT as the opponent's body.
            MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID5001, new string[0]);
            MonoSingleton<GameDialog>.instance.CloseDialog();
            MonoSingleton<GameDialog>.instance.SetOffsetPos(0f, 0f);
            this.m_Phase = VsMenu.ePhase.ONLINE_USER_DATA_WAIT;
            return;
        }
        // Stopping the search sets m_OnlineCancel, which keeps m_VsMenuEnd false in phaseFadeOut,
        // so the battle is not started.
        if (MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.STOP))
        {
            this.m_OnlineCancel = true;
            MonoSingleton<GameDialog>.instance.CloseDialog();
            MonoSingleton<GameDialog>.instance.SetOffsetPos(0f, 0f);
            MonoSingleton<NetworkUtility>.instance.BreakRequest();
            this.m_Phase = VsMenu.ePhase.FADE_OUT;
            this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
        }
    }

    private void phaseOnlineMatchTimeOutWait()
    {
        if (MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
        {
            this.m_OnlineCancel = true;
            MonoSingleton<GameDialog>.instance.CloseDialog();
            this.m_Phase = VsMenu.ePhase.FADE_OUT;
            this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
        }
    }

    private void phaseOnlineUserDataWait()
    {
        if (this.m_flg_ComBattle)
        {
            Debug.Log("phaseOnlineUserDataWait ");
            this.m_Phase = VsMenu.ePhase.ONLINE_WRESTLER_EDIT_WAIT;
            this.editdata_load_seq = 0;
            return;
        }
        // A decided-cancel result of 2 means the match was called off. This check runs before the
        // reply is read, so a cancel wins over a late reply.
        if (MonoSingleton<NetworkUtility>.instance.GetDecidedCancelResult() == 2)
        {
            this.m_OnlineCancel = true;
            MonoSingleton<GameDialog>.instance.CloseDialog();
            this.m_Phase = VsMenu.ePhase.FADE_OUT;
            this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            return;
        }
        if (MonoSingleton<NetworkUtility>.instance.IsEnd())
        {
            if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
            {
                UserData.instance.SetOppositionNetBody(MonoSingleton<NetworkUtility>.instance.GetData());
                // Series events fetch the opponent's star total (ID5004) before DecidedRequest.
                // Without an event, the decision is requested straight away.
                if (UserData.instance.NetworkSeriesEvent_ID > 0)
                {
                    MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID5004, new string[]
                    {
                        UserData.instance.NetworkSeriesEvent_ID.ToString()
                    });
                    this.m_Phase = VsMenu.ePhase.ONLINE_SERIES_EVENT_STAR_WAIT;
                    return;
                }
                MonoSingleton<NetworkUtility>.instance.DecidedRequest();
                this.m_Phase = VsMenu.ePhase.ONLINE_WRESTLER_BATTLE_START_WAIT;
            }
            else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null))
            {
                this.m_OnlineCancel = true;
                this.m_DefAnimFlag = true;
                this.m_Phase = VsMenu.ePhase.FADE_OUT;
                this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            }
        }
    }

    private void phaseOnlineSeriesEventStarWait()
    {
        if (MonoSingleton<NetworkUtility>.instance.GetDecidedCancelResult() == 2)
        {
            this.m_OnlineCancel = true;
            MonoSingleton<GameDialog>.instance.CloseDialog();
            this.m_Phase = VsMenu.ePhase.FADE_OUT;
            this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            return;
        }
        if (MonoSingleton<NetworkUtility>.instance.IsEnd())
        {
            if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
            {
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
                // The reply must contain an integer "total_battle_super_star_point". The explicit
                // LitJson cast throws if the key is missing or the value is not an int.
                this.m_TotalGetStar = (int)jsonData["total_battle_super_star_point"];
                UserData.instance.NetworkSeriesEvent_TotalGetStar = this.m_TotalGetStar;
                MonoSingleton<NetworkUtility>.instance.DecidedRequest();
                this.m_Phase = VsMenu.ePhase.ONLINE_WRESTLER_BATTLE_START_WAIT;
            }
            else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null))
            {
                this.m_OnlineCancel = true;
                this.m_DefAnimFlag = true;
                this.m_Phase = VsMenu.ePhase.FADE_OUT;
                this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            }
        }
    }

    private void phaseOnlineWrestlerBattleStartWait()
    {
        if (this.m_flg_ComBattle)
        {
            Debug.Log("phaseOnlineUserDataWait ");
            this.m_Phase = VsMenu.ePhase.ONLINE_WRESTLER_EDIT_WAIT;
            this.editdata_load_seq = 0;
        }
        else if (MonoSingleton<NetworkUtility>.instance.GetBattleStartResult() == 1)
        {
            Debug.Log("対戦相手決定");
            MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID5003, new string[0]);
            this.m_Phase = VsMenu.ePhase.ONLINE_WRESTLER_EDIT_PARAM_WAIT;
        }
        else if (MonoSingleton<NetworkUtility>.instance.GetDecidedCancelResult() == 2)
        {
            this.m_OnlineCancel = true;
            MonoSingleton<GameDialog>.instance.CloseDialog();
            this.m_Phase = VsMenu.ePhase.FADE_OUT;
            this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
        }
    }

    private void phaseOnlineWrestlerEditParamWait()
    {
        if (MonoSingleton<NetworkUtility>.instance.IsEnd())
        {
            if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
            {
                UserData.instance.OppositionParamEditText = MonoSingleton<NetworkUtility>.instance.GetData();
                // Tag matches take an extra step (ID5005) for the opponent's tag data before the
                // edit data request, ID5002.
                if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
                {
                    MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID5005, new string[0]);
                    this.m_Phase = VsMenu.ePhase.ONLINE_TAG_PARAM_WAIT;
                }
                else
                {
                    MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID5002, new string[0]);
                    this.m_Phase = VsMenu.ePhase.ONLINE_WRESTLER_EDIT_WAIT;
                }
            }
            else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null))
            {
                this.m_OnlineCancel = true;
                this.m_DefAnimFlag = true;
                this.m_Phase = VsMenu.ePhase.FADE_OUT;
                this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            }
        }
    }

    private void phaseOnlineTagParamWait()
    {
        if (MonoSingleton<NetworkUtility>.instance.IsEnd())
        {
            if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
            {
                UserData.instance.SetOppositionNetTagBody(MonoSingleton<NetworkUtility>.instance.GetData());
                MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID5002, new string[0]);
                this.m_Phase = VsMenu.ePhase.ONLINE_WRESTLER_EDIT_WAIT;
            }
            else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null))
            {
                this.m_OnlineCancel = true;
                this.m_DefAnimFlag = true;
                this.m_Phase = VsMenu.ePhase.FADE_OUT;
                this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            }
        }
    }

    private void phaseOnlineWrestlerEditWait()
    {
        if (this.m_flg_ComBattle)
        {
            // The computer opponent is built one step per frame. Step 0 picks the files and starts
            // reading the character data. Step 1 waits and installs its "User" object as the
            // opponent body. Step 2 starts reading the costume data. Step 3 waits and hands the
            // costume data to Battle. Step 4 shows the found-opponent window. A failed read keeps
            // returning false, so the sequence stays on its current step.
            switch (this.editdata_load_seq)
            {
                case 0:
                    this.Load_WrestlerEditData();
                    this.Load_Server_WrestlerEditData(this.select_wrestler_chardata, 0);
                    this.editdata_load_seq++;
                    break;
                case 1:
                    if (this.Load_Server_WrestlerEditDataWait())
                    {
                        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(this.char_data);
                        // The character file must be a JSON object with a "User" member. Only that
                        // member is kept as the opposition body.
                        UserData.instance.SetOppositionNetBody(jsonData["User"].ToJson());
                        this.editdata_load_seq++;
                    }
                    break;
                case 2:
                    this.Load_Server_WrestlerEditData(this.select_wrestler_costume, 1);
                    this.editdata_load_seq++;
                    break;
                case 3:
                    if (this.Load_Server_WrestlerEditDataWait())
                    {
                        base.gameObject.GetComponent<Battle>().SetOnlineWrestler(this.edit_data);
                        this.editdata_load_seq++;
                    }
                    break;
                case 4:
                    this.onlinePlayerInit();
                    MonoSingleton<GameDialog>.instance.CloseDialog();
                    // The countdown starts at 5 s, or 8 s in tag mode. The extra 0.9 s keeps the
                    // truncated value at the full number for almost a second before the first
                    // drop; for example, 5.9 shows as 5.
                    this.m_LastDispTimer = (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.SOLO) ? 5 : 8;
                    this.m_BattleMoveTimer = (float)this.m_LastDispTimer + 0.9f;
                    // The window and text sit 30 px lower than in the network path, and the OK
                    // button is moved down by the same amount.
                    this.m_WindowMessage.SetPosition(480f, 220f, -1f);
                    this.m_WindowMessage.SetSize(360f, 180f);
                    this.m_Button[(int)VsMenu.eButton.OK].SetVisible(true);
                    this.m_Button[(int)VsMenu.eButton.OK].SetPosition(this.m_BtnSpriteInit[(int)VsMenu.eBtnSprite.OK_OFF].m_Rect.x, this.m_BtnSpriteInit[(int)VsMenu.eBtnSprite.OK_OFF].m_Rect.y + 30f);
                    string message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_MESSAGE_FIND_OPPONENT);
                    this.m_MessageText.SetVisible(true);
                    this.m_MessageText.SetText(message);
                    this.m_MessageText.SetPosition(new Vector2(480f, 190f));
                    this.m_WindowMessage.Open(string.Empty, true);
                    this.m_Phase = VsMenu.ePhase.ONLINE_SELECT_WAIT;
                    this.editdata_load_seq = 0;
                    break;
            }
            return;
        }
        if (MonoSingleton<NetworkUtility>.instance.IsEnd())
        {
            if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
            {
                // A null edit payload is passed on the network path; the costume data comes from
                // the server request instead.
                base.gameObject.GetComponent<Battle>().SetOnlineWrestler(null);
                this.onlinePlayerInit();
                this.m_LastDispTimer = (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.SOLO) ? 5 : 8;
                this.m_BattleMoveTimer = (float)this.m_LastDispTimer + 0.9f;
                this.m_WindowMessage.SetPosition(480f, 190f, -1f);
                this.m_WindowMessage.SetSize(360f, 180f);
                this.m_Button[(int)VsMenu.eButton.OK].SetVisible(true);
                this.m_Button[(int)VsMenu.eButton.OK].SetPosition(this.m_BtnSpriteInit[(int)VsMenu.eBtnSprite.OK_OFF].m_Rect.x, this.m_BtnSpriteInit[(int)VsMenu.eBtnSprite.OK_OFF].m_Rect.y);
                string message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.VM_MESSAGE_FIND_OPPONENT);
                this.m_MessageText.SetVisible(true);
                this.m_MessageText.SetText(message);
                this.m_MessageText.SetPosition(new Vector2(480f, 160f));
                this.m_WindowMessage.Open(string.Empty, true);
                // The star window is only shown when a series event is active, using the total
                // stored in ONLINE_SERIES_EVENT_STAR_WAIT.
                if (UserData.instance.NetworkSeriesEvent_ID > 0)
                {
                    this.SetVisibleGetStar(true, UserData.instance.NetworkSeriesEvent_TotalGetStar);
                }
                this.m_Phase = VsMenu.ePhase.ONLINE_SELECT_WAIT;
            }
            else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null))
            {
                this.m_OnlineCancel = true;
                this.m_DefAnimFlag = true;
                this.m_Phase = VsMenu.ePhase.FADE_OUT;
                this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
            }
        }
    }

    private void phaseOnlineSelectWait()
    {
        this.m_BattleMoveTimer -= Time.deltaTime;
        // m_LastDispTimer only ever moves down. It follows the integer part of the remaining time.
        if (this.m_LastDispTimer > (int)this.m_BattleMoveTimer)
        {
            this.m_LastDispTimer = (int)this.m_BattleMoveTimer;
        }
        // Against the computer there is no server exchange. The timer or the OK button alone ends
        // selection, and the tag order is picked at random, with 2 candidates in tag mode and 1
        // otherwise.
        if (this.m_flg_ComBattle)
        {
            if (this.m_BattleMoveTimer <= 0f || this.m_Button[(int)VsMenu.eButton.OK].IsButton())
            {
                this.m_Button[(int)VsMenu.eButton.OK].SetVisible(false);
                this.m_MessageText.SetVisible(false);
                this.m_WindowMessage.Close(true);
                if (UserData.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
                {
                    MonoSingleton<NetworkUtility>.instance.SetRandomSelectTagOrder(2);
                }
                else
                {
                    MonoSingleton<NetworkUtility>.instance.SetRandomSelectTagOrder(1);
                }
                this.m_TimeOut = 0f;
                this.m_Phase = VsMenu.ePhase.ONLINE_DECIDED_WAIT;
            }
            return;
        }
        // When the countdown runs out, the current player index is sent exactly as if OK had been
        // pressed. The exchange cannot stall here waiting for input.
        if (this.m_BattleMoveTimer <= 0f)
        {
            MonoSingleton<GameDialog>.instance.CloseDialog();
            this.m_Button[(int)VsMenu.eButton.OK].SetVisible(false);
            this.m_MessageText.SetVisible(false);
            this.m_WindowMessage.Close(true);
            this.m_TimeOut = 0f;
            MonoSingleton<NetworkUtility>.instance.SelectTagOrderRequest(this.m_SelectPlayerIndex);
            this.m_Phase = VsMenu.ePhase.ONLINE_DECIDED_WAIT;
            return;
        }
        if (this.m_Button[(int)VsMenu.eButton.OK].IsButton())
        {
            MonoSingleton<GameDialog>.instance.CloseDialog();
            this.m_Button[(int)VsMenu.eButton.OK].SetVisible(false);
            this.m_MessageText.SetVisible(false);
            this.m_WindowMessage.Close(true);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
            this.m_TimeOut = 0f;
            MonoSingleton<NetworkUtility>.instance.SelectTagOrderRequest(this.m_SelectPlayerIndex);
            this.m_Phase = VsMenu.ePhase.ONLINE_DECIDED_WAIT;
            return;
        }
        // While OK is held, slot and order changes are ignored, so a release does not also count
        // as a screen tap.
        if (this.m_Button[(int)VsMenu.eButton.OK].IsDown())
        {
            return;
        }
        this.Select_SpecialSkill_Slot();
        this.updateChangeWrestlerOrder(true);
        if (MonoSingleton<NetworkUtility>.instance.GetDecidedCancelResult() == 2)
        {
            this.m_OnlineCancel = true;
            MonoSingleton<GameDialog>.instance.CloseDialog();
            this.m_Phase = VsMenu.ePhase.FADE_OUT;
            this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
        }
    }

    private void phaseOnlineDecidedWait()
    {
        this.m_TimeOut += Time.deltaTime;
        float decideDelay = 1f;
        // After a 1 s pause, a computer match clears the enemy id to DISABLE_ENEMY_ID, drops the
        // network request and marks the battle as a computer battle. It then fades out to STANDBY.
        if (this.m_flg_ComBattle && this.m_TimeOut >= decideDelay)
        {
            UserData.instance.EnemyWrestlerId = VsMenu.DISABLE_ENEMY_ID;
            MonoSingleton<NetworkUtility>.instance.BreakRequest();
            this.m_Phase = VsMenu.ePhase.FADE_OUT;
            this.m_NextPhase = VsMenu.ePhase.STANDBY;
            this.m_Battle.Set_Network_ComBattle();
            Debug.Log("ONLINEでなくCPU戦になるようフラグをセット");
            return;
        }
        // If the server does not decide within 18 s, the screen switches to the disconnect flow
        // and does not fade out directly.
        if (this.m_TimeOut >= 18f)
        {
            this.m_OnlineCancel = true;
            MonoSingleton<NetworkUtility>.instance.BreakRequest();
            this.m_Phase = VsMenu.ePhase.ONLINE_DISCONNECT_WAIT;
            this.m_delay_network_error = 0f;
            return;
        }
        // The opponent's order is only read after the same 1 s pause used for computer battles.
        if (this.m_TimeOut < decideDelay)
        {
            return;
        }
        int selectTagOrder = MonoSingleton<NetworkUtility>.instance.GetSelectTagOrder();
        // -1 means the opponent's order has not arrived yet, so the check is repeated next frame.
        if (selectTagOrder == -1)
        {
            return;
        }
        if (MonoSingleton<NetworkUtility>.instance.GetDecidedCancelResult() == 1)
        {
            // The opponent's chosen tag order becomes the enemy index used by the battle.
            this.m_SelectEnemyIndex = selectTagOrder;
            this.m_Phase = VsMenu.ePhase.FADE_OUT;
            this.m_NextPhase = VsMenu.ePhase.STANDBY;
        }
        else if (MonoSingleton<NetworkUtility>.instance.GetDecidedCancelResult() == 2)
        {
            this.m_OnlineCancel = true;
            MonoSingleton<NetworkUtility>.instance.BreakRequest();
            this.m_Phase = VsMenu.ePhase.FADE_OUT;
            this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
        }
    }

    private void phaseOnlineDisconnectWait()
    {
        // Step 0 waits 3 s and then sends ID0202 with the current user body. The cure start time
        // is cleared when action points are already full. Step 1 waits up to 15 s for the reply.
        // Both success and timeout leave through the cancel path. An acknowledged error goes back
        // to step 0, which waits another 3 s before resending.
        switch (this.m_phase_network_error)
        {
            case 0:
                this.m_delay_network_error += Time.deltaTime;
                if (this.m_delay_network_error < 3f)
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
                    this.m_flg_ComBattle,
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
                this.m_phase_network_error = 1;
                this.m_delay_network_error = 0f;
                break;
            case 1:
                this.m_delay_network_error += Time.deltaTime;
                if (this.m_delay_network_error > 15f)
                {
                    this.m_Phase = VsMenu.ePhase.FADE_OUT;
                    this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
                }
                else if (MonoSingleton<NetworkUtility>.instance.IsEnd())
                {
                    if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
                    {
                        this.m_Phase = VsMenu.ePhase.FADE_OUT;
                        this.m_NextPhase = VsMenu.ePhase.ONLINE_CANCEL_NEXT_LEVEL;
                    }
                }
                else if (MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null))
                {
                    this.m_phase_network_error = 0;
                }
                break;
        }
    }

    private void phaseOnlineCancelNextLevel()
    {
        MonoSingleton<GameDialog>.instance.CloseDialog();
        MonoSingleton<GameBgmMan>.instance.Stop();
        // m_DefAnimFlag is set on server error paths and is passed on to choose how the player
        // animation is removed.
        this.m_Battle.OnlineRemovePlayerAnimation(this.m_DefAnimFlag);
        MonoSingleton<NetworkUtility>.instance.WebSocketClose();
        MonoSingleton<GameDataMan>.instance.CacheClear();
        MonoSingleton<GlobalScriptMan>.instance.SetDisableEscape(false);
        // The player wrestler must exist under /GlobalGameMan. Find returns null otherwise, and
        // the next line throws.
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
        // This uses the same scene selection order as the back-button exit in phaseFadeOut.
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

    private void phaseFadeIn()
    {
        if (MonoSingleton<FadeScreen>.instance.FadeIn())
        {
            this.m_Phase = this.m_NextPhase;
        }
    }

    private void phaseFadeOut()
    {
        if (!MonoSingleton<FadeScreen>.instance.FadeOut())
        {
            return;
        }
        for (int i = 0; i < (int)VsMenu.eSprite.MAX; i++)
        {
            this.m_Sprite[i].SetVisible(false);
        }
        this.m_PlayerName.SetVisible(false);
        this.m_PlayerPoint.SetVisible(false);
        this.m_PlayerRanking.SetVisible(false);
        this.m_PlayerJob.SetVisible(false);
        this.m_PlayerTeam.SetVisible(false);
        this.m_EnemyName.SetVisible(false);
        this.m_EnemyPoint.SetVisible(false);
        this.m_EnemyRanking.SetVisible(false);
        this.m_EnemyJob.SetVisible(false);
        this.m_EnemyTeam.SetVisible(false);
        this.m_BackButton.SetVisible(false);
        for (int j = 0; j < 3; j++)
        {
            this.m_Btn_Select_SpecialSkill[j].SetVisible(false);
        }
        MonoSingleton<GameBgmMan>.instance.Stop();
        // m_VsMenuEnd, read through GetVsMenuPhase, is set only when the fade ends without a
        // cancel. Cancelled paths leave it false and move to ONLINE_CANCEL_NEXT_LEVEL.
        if (!this.m_OnlineCancel)
        {
            this.m_VsMenuEnd = true;
        }
        this.m_Phase = this.m_NextPhase;
        // The scene is loaded here only when the back button ended the screen. Otherwise the next
        // phase decides what happens.
        if (!this.m_flg_ReturnMenu)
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
        // The order of these checks matters. Regulation modes 5, 4 and 6 must be tested before the
        // general "> 0" case, and online battles before the fight-mode fallbacks.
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

    private void phaseReturnMenu()
    {
    }

    private void starStart()
    {
        this.m_StarStartTime += Time.deltaTime;
        // Elapsed time is turned into a frame count at 30 frames per second (0.0333 s is 1/30).
        // Taking frame % 60 gives a 2-second cycle, and one star starts blinking at frames 0, 15, 30
        // and 45, so a new star starts every 0.5 s. The index stays on the same value for several
        // Update calls when the frame rate is above 30, so the same star may be re-enabled more
        // than once inside its frame.
        int frame = (int)(this.m_StarStartTime / 0.033333335f);
        if (frame % 60 == 0)
        {
            this.m_Sprite[(int)VsMenu.eSprite.STAR_R_1].SetVisible(true);
            this.m_Sprite[(int)VsMenu.eSprite.STAR_R_1].BlinkEnable(true, true);
        }
        else if (frame % 60 == 15)
        {
            this.m_Sprite[(int)VsMenu.eSprite.STAR_B_2].SetVisible(true);
            this.m_Sprite[(int)VsMenu.eSprite.STAR_B_2].BlinkEnable(true, true);
        }
        else if (frame % 60 == 30)
        {
            this.m_Sprite[(int)VsMenu.eSprite.STAR_B_1].SetVisible(true);
            this.m_Sprite[(int)VsMenu.eSprite.STAR_B_1].BlinkEnable(true, true);
        }
        else if (frame % 60 == 45)
        {
            this.m_Sprite[(int)VsMenu.eSprite.STAR_R_2].SetVisible(true);
            this.m_Sprite[(int)VsMenu.eSprite.STAR_R_2].BlinkEnable(true, true);
        }
    }

    private string Load_Local_TextFile(string fname)
    {
        string path = "Data/ComWrestler/" + fname;
        // The file is loaded from Resources under Data/ComWrestler. A missing asset gives null, so
        // reading its text throws.
        TextAsset textAsset = Resources.Load(path) as TextAsset;
        return textAsset.text;
    }

    private void Load_WrestlerEditData()
    {
        string fileSuffix = "1_1";
        this.select_wrestler_chardata = "wrestler_data";
        this.select_wrestler_costume = "wrestler_cos_data";
        // Only NetworkBattle_Mode 0 picks a random file. Every other mode keeps the "1_1" suffix.
        if (UserData.instance.NetworkBattle_Mode == 0)
        {
            int stage = UserData.instance.NowStageNumber;
            int wrestlerKinds = BattleConst.m_OnlineBattle_WrestlerNum[UserData.instance.NowStageNumber];
            int wrestler = UnityEngine.Random.Range(0, wrestlerKinds);
            // The stage number is capped at 5 for the file name, and the wrestler number is drawn
            // from 1 to the stage's wrestler count. For example, stage 7 with 3 kinds might give
            // "5_2.txt", which makes "wrestler_data5_2.txt".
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
        this.select_wrestler_chardata += fileSuffix;
        this.select_wrestler_costume += fileSuffix;
    }

    private void Load_Server_WrestlerEditData(string file_name, int mode)
    {
        string p_filePath = NetworkUtility.SP_PROW_RESOURCE_URL + "Text/ComWrestler/" + file_name;
        // A timestamp accurate to the minute is appended as a query string, so reads in different
        // minutes use distinct URLs. Reads within the same minute share one URL.
        p_filePath = p_filePath + "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");
        MonoSingleton<NetworkUtility>.instance.FileRead(p_filePath);
        // Only one file read is tracked at a time. The mode set here decides which field the next
        // completed read fills.
        this.server_load_data_type = mode;
    }

    private bool Load_Server_WrestlerEditDataWait()
    {
        bool result = false;
        if (MonoSingleton<NetworkUtility>.instance.IsReadFile())
        {
            if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
            {
                // Mode 0 fills char_data and any other mode fills edit_data.
                if (this.server_load_data_type == 0)
                {
                    this.char_data = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
                }
                else
                {
                    this.edit_data = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
                }
                result = true;
            }
            else
            {
                // A failed read leaves both fields unchanged and returns false, so the caller
                // stays on its step.
                MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null);
            }
        }
        return result;
    }

    public void SetWrestlerData(BattleConst.eCharaType type, int index, bool visible)
    {
        WrestlerController wrestlerController;
        int firstIconSprite;
        int firstDigitSprite;
        if (type == BattleConst.eCharaType.PLAYER)
        {
            wrestlerController = this.m_Battle.GetWrestlerController(BattleConst.eCharaType.PLAYER, index);
            firstIconSprite = (int)VsMenu.eSprite.PLAYER_TEC_1;
            firstDigitSprite = (int)VsMenu.eSprite.PLAYER_TEC_NUM_1_10000;
        }
        else
        {
            wrestlerController = this.m_Battle.GetWrestlerController(BattleConst.eCharaType.ENEMY, index);
            firstIconSprite = (int)VsMenu.eSprite.ENEMY_TEC_1;
            firstDigitSprite = (int)VsMenu.eSprite.ENEMY_TEC_NUM_1_10000;
        }
        for (int i = 0; i < 3; i++)
        {
            SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(wrestlerController.GetSkillId(i));
            int damage = (int)wrestlerController.GetDamage(i);
            int[] digits = new int[(int)VsMenu.eDigit.MAX];
            // The digits are stored highest place first, matching the sprite order _10000 to _1. A
            // damage of 100000 or more would lose its highest digit, since only five places exist.
            digits[(int)VsMenu.eDigit.PLACE_1] = MenuCommon.DigitNumber(damage, 1);
            digits[(int)VsMenu.eDigit.PLACE_10] = MenuCommon.DigitNumber(damage, 10);
            digits[(int)VsMenu.eDigit.PLACE_100] = MenuCommon.DigitNumber(damage, 100);
            digits[(int)VsMenu.eDigit.PLACE_1000] = MenuCommon.DigitNumber(damage, 1000);
            digits[(int)VsMenu.eDigit.PLACE_10000] = MenuCommon.DigitNumber(damage, 10000);
            this.m_Sprite[firstIconSprite + i].SetVisible(visible);
            // The icon rows follow the 30 numeral rows, so 30 + attribute picks STRIKE_ICON,
            // CHOKE_ICON or FLIP_ICON.
            int iconRow = (int)VsMenu.eSpriteInit.STRIKE_ICON + (int)data.AttackAttribute;
            this.m_Sprite[firstIconSprite + i].SetUv(this.m_SkillSpriteInit[iconRow].m_TexUv, this.m_SkillSpriteInit[iconRow].m_Rot);
            if (type == BattleConst.eCharaType.PLAYER)
            {
                this.m_Btn_Select_SpecialSkill[i].GetInActiveSprite().SetUv(this.m_SkillSpriteInit[iconRow].m_TexUv, this.m_SkillSpriteInit[iconRow].m_Rot);
                this.m_Btn_Select_SpecialSkill[i].GetActiveSprite().SetUv(this.m_SkillSpriteInit[iconRow].m_TexUv, this.m_SkillSpriteInit[iconRow].m_Rot);
                this.m_Btn_Select_SpecialSkill[i].SetVisible(visible);
            }
            // Each skill owns five consecutive digit sprites, starting at the side's base. For the
            // player's third skill this is 37 + 2 * 5 = 47, which covers PLAYER_TEC_NUM_3_10000
            // through PLAYER_TEC_NUM_3_1.
            int digitSprite = firstDigitSprite + i * (int)VsMenu.eDigit.MAX;
            for (int j = 0; j < (int)VsMenu.eDigit.MAX; j++)
            {
                this.m_Sprite[digitSprite + j].SetVisible(visible);
            }
            // Leading zero digits are hidden, checking only the four highest places, so the ones
            // digit is always shown and a damage of 0 displays as "0". For example, 345 splits
            // into [0,0,3,4,5], and only the 10000 and 1000 sprites are hidden.
            for (int k = 0; k <= (int)VsMenu.eDigit.PLACE_10; k++)
            {
                if (digits[k] > 0)
                {
                    break;
                }
                this.m_Sprite[digitSprite + k].SetVisible(false);
            }
            for (int m = 0; m < (int)VsMenu.eDigit.MAX; m++)
            {
                // Skill sprite rows are laid out as attribute * 10 + digit for the numerals.
                // Attribute 0 uses rows 0-9, attribute 1 uses rows 10-19 and attribute 2 uses rows
                // 20-29, in the STRIKE, CHOKE, FLIP order of eSpriteInit. An attribute value above
                // 2 would read the icon rows or go past the table.
                int numeralRow = (int)data.AttackAttribute * 10 + digits[m];
                this.m_Sprite[digitSprite + m].SetUv(this.m_SkillSpriteInit[numeralRow].m_TexUv, this.m_SkillSpriteInit[numeralRow].m_Rot);
            }
        }
        // The player's style icon is only updated in tutorial battles. The enemy's is updated
        // every time.
        if (type == BattleConst.eCharaType.PLAYER)
        {
            if (!UserData.instance.TutorialBattle)
            {
                return;
            }
            this.m_Sprite[(int)VsMenu.eSprite.PLAYER_STRONG].SetVisible(false);
            this.m_Sprite[(int)VsMenu.eSprite.PLAYER_SHOOT].SetVisible(false);
            this.m_Sprite[(int)VsMenu.eSprite.PLAYER_LUCHA].SetVisible(false);
            this.m_Sprite[(int)VsMenu.eSprite.PLAYER_POWER].SetVisible(false);
            // Exactly one style icon stays visible. A type that is not one of the four leaves all
            // of them hidden.
            switch (wrestlerController.GetWrestlerType())
            {
                case BattleConst.eWrestlerType.STRONG:
                    this.m_Sprite[(int)VsMenu.eSprite.PLAYER_STRONG].SetVisible(true);
                    break;
                case BattleConst.eWrestlerType.SUBMISSION:
                    this.m_Sprite[(int)VsMenu.eSprite.PLAYER_SHOOT].SetVisible(true);
                    break;
                case BattleConst.eWrestlerType.STRIKE:
                    this.m_Sprite[(int)VsMenu.eSprite.PLAYER_LUCHA].SetVisible(true);
                    break;
                case BattleConst.eWrestlerType.POWER:
                    this.m_Sprite[(int)VsMenu.eSprite.PLAYER_POWER].SetVisible(true);
                    break;
            }
        }
        else
        {
            this.m_Sprite[(int)VsMenu.eSprite.ENEMY_STRONG].SetVisible(false);
            this.m_Sprite[(int)VsMenu.eSprite.ENEMY_SHOOT].SetVisible(false);
            this.m_Sprite[(int)VsMenu.eSprite.ENEMY_LUCHA].SetVisible(false);
            this.m_Sprite[(int)VsMenu.eSprite.ENEMY_POWER].SetVisible(false);
            switch (wrestlerController.GetWrestlerType())
            {
                case BattleConst.eWrestlerType.STRONG:
                    this.m_Sprite[(int)VsMenu.eSprite.ENEMY_STRONG].SetVisible(true);
                    break;
                case BattleConst.eWrestlerType.SUBMISSION:
                    this.m_Sprite[(int)VsMenu.eSprite.ENEMY_SHOOT].SetVisible(true);
                    break;
                case BattleConst.eWrestlerType.STRIKE:
                    this.m_Sprite[(int)VsMenu.eSprite.ENEMY_LUCHA].SetVisible(true);
                    break;
                case BattleConst.eWrestlerType.POWER:
                    this.m_Sprite[(int)VsMenu.eSprite.ENEMY_POWER].SetVisible(true);
                    break;
            }
        }
    }
}
