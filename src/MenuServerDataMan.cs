public partial class MenuServerDataMan : UnityEngine.MonoBehaviour
{
    public const int MAX_GET_ITEM_NUM = 8;
    public const int RECOVER_ACTION_POINT_FULL = 10;
    public const int MAX_INFORMATION_PAGE = 5;
    public const int MAX_INFORMATION_PAGE_NUM = 10;
    public const int MAX_POLICY_TEXTURE_NUM = 7;
    public const int MAX_GACHA_ITEM_NUM = 10;
    public const int MAX_GACHA_BONUS_ITEM_NUM = 8;
    /// <summary>
    /// Private constants are visible only inside MenuServerDataMan, which includes its other
    /// partial declarations, so any use of these limits sits in that class.
    /// </summary>
    private const int MAX_RANKING_NUM = 12;
    private const int MAX_RANKER_NUM = 10;
    private const int UNSET_SHOP_ID = 10000;
    /// <summary>
    /// This value equals the length, 4, that Awake gives m_CommunicationParam, but Awake uses its
    /// own literal. Changing either one leaves the other as it was.
    /// </summary>
    private const int MAX_SAVE_PARAM = 4;
    private const int MAX_INFORMATION_NUM = 50;

    /// <summary>
    /// Awake creates these three flag arrays with one shared length, 117, and fills them with
    /// false. An index that is valid in one is therefore valid in the other two. Before Awake runs
    /// they are null.
    /// </summary>
    private bool[] m_InitFlag;
    private bool[] m_EnableFlag;
    private bool[] m_ProtectFlag;

    /// <summary>
    /// This group of communication fields has a known start state after Awake: the flags are false,
    /// the kind is eKind.NULL and every slot of the parameter array is 0.
    /// </summary>
    private bool m_CommunicationFlag;
    private MenuServerDataMan.eKind m_CommunicationKind;
    /// <summary>
    /// Awake gives this array 4 slots, so only indices 0 to 3 are valid. Index 4 throws
    /// IndexOutOfRangeException.
    /// </summary>
    private int[] m_CommunicationParam;
    private bool m_CommunicationFile;
    private bool m_CommunicationContinueFlag;

    /// <summary>
    /// Awake sets both settings objects to null, so code that reads them must allow for null until
    /// they are assigned.
    /// </summary>
    private MenuServerDataMan.PolicyParam m_PolicyData;
    private MenuServerDataMan.GameSettingParam m_GameSettingData;

    private bool m_GpsEnable;
    /// <summary>
    /// Awake sets this to -1 rather than 0, so an ID of 0 can be told apart from the start value.
    /// </summary>
    private int m_GpsTextureID;
    /// <summary>
    /// After Awake both times hold default(DateTime), which is DateTime.MinValue. Any comparison
    /// with the current time sees them as far in the past.
    /// </summary>
    private System.DateTime m_GpsStartTime;
    private System.DateTime m_GpsEndTime;
    private bool m_GpsBanner;

    private UnityEngine.Texture m_TextureTitleGpsButtonOff;
    private UnityEngine.Texture m_TextureTitleGpsButtonOn;
    private UnityEngine.Texture m_TextureGachaEvent;
    /// <summary>
    /// This map from int to texture is null after Awake, not empty. A lookup or Add before it is
    /// created throws NullReferenceException.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, UnityEngine.Texture> m_TextureGachaPickupData;
    private UnityEngine.Texture m_TextureTriviaPhoto;
    /// <summary>
    /// This starts as string.Empty rather than null, so string calls on it work right after Awake.
    /// </summary>
    private string m_RegulationText;
    private UnityEngine.Texture m_TextureRegulationButtonOff;
    private UnityEngine.Texture m_TextureRegulationButtonOn;
    /// <summary>
    /// Like m_GpsTextureID, this starts at -1 in Awake, so 0 is not the unset state.
    /// </summary>
    private int m_RegulationSubTextureID;
    private UnityEngine.Texture m_TextureRegulationSubButtonOff;
    private UnityEngine.Texture m_TextureRegulationSubButtonOn;
    private UnityEngine.Texture m_TextureRegulationTitle;
    private UnityEngine.Texture m_TextureRaidTitle;

    private int m_TotalMainMax;
    private int m_PageIndex;

    /// <summary>
    /// Each count-and-array pair below starts in Awake as a count of 0 with a null array. A count
    /// of 0 is the only state here that guarantees the array may be missing.
    /// </summary>
    private int m_MailMax;
    private MenuServerDataMan.MailParam[] m_MailData;

    private int m_ChampionMax;
    private MenuServerDataMan.ChampionParam[] m_ChampionData;

    private int m_MissionMax;
    private MenuServerDataMan.MissionParam[] m_MissionData;

    private int m_RaidMax;
    private MenuServerDataMan.RaidParam[] m_RaidData;

    private int m_PerformanceMax;
    private MenuServerDataMan.PerformanceParam[] m_PerformanceData;

    private int m_VoiceMax;
    private MenuServerDataMan.VoiceParam[] m_VoiceData;

    private int m_RankingMax;
    private int m_EventRankingGroupNum;
    private int m_EventRankingEntryGroup;
    private MenuServerDataMan.RankingParam[] m_RankingData;
    /// <summary>
    /// Unlike most data arrays, Awake allocates these three with 9 entries, so indices 0 to 8 can
    /// be read right after Awake. Each bool starts false.
    /// </summary>
    private bool[] m_OpenRanking;
    private bool[] m_AggregateRanking;
    /// <summary>
    /// Each of the 9 entries starts as string.Empty, not null.
    /// </summary>
    private string[] m_RankingUpdateDate;

    private int m_EventRankingMax;
    private MenuServerDataMan.RankingParam[] m_EventRankingData;
    private string m_EventRankingUpdateDate;
    private int m_EventMyRank;

    private int m_LoginBonusMax;
    private MenuServerDataMan.LoginBonusParam[] m_LoginBonusData;

    private int m_LoginBonusGetItemMax;
    private MenuServerDataMan.LoginBonusGetItemParam[] m_LoginBonusGetItemData;
    private int m_LoginBonusGetItemKindNum;
    /// <summary>
    /// This int array is null after Awake. m_LoginBonusGetItemKindNum starts at 0 beside it.
    /// </summary>
    private int[] m_LoginBonusGetItemBonusID;

    private int m_GachaMax;
    private MenuServerDataMan.GachaParam[] m_GachaData;

    private int m_GachaItemMax;
    private MenuServerDataMan.GachaItemParam[] m_GachaItemData;

    private int m_GachaBonusMax;
    private MenuServerDataMan.GachaBonusParam[] m_GachaBonusData;

    private int m_TagTeamMax;
    private MenuServerDataMan.TagTeamParam[] m_TagTeamData;

    private int m_SeriesEventPointMax;
    private int m_SeriesEventPointDataMax;
    private MenuServerDataMan.SeriesEventPointParam[] m_SeriesEventPointData;

    private int m_SeriesEventUserPoint;

    private int m_SeriesEventMax;
    private MenuServerDataMan.SeriesEventParam[] m_SeriesEventData;

    private int m_SeriesEventRaidBossMax;
    private MenuServerDataMan.SeriesEventRaidBossParam[] m_SeriesEventRaidBossData;
    private int m_SeriesEventRaidBossRetryNum;

    private MenuServerDataMan.SeriesEventStarParam m_SeriesEventStarData;

    private MenuServerDataMan.EllaLioStageTournamentParam m_EllaLioStageTournamentData;

    private int m_EllaLioStageMax;
    private MenuServerDataMan.EllaLioStageParam[] m_EllaLioStageData;

    private int m_EllaLioStageWrestlerMax;
    private int m_EllaLioStageWrestlerSquareMax;
    private MenuServerDataMan.EllaLioStageWrestlerParam[] m_EllaLioStageWrestlerData;
    private bool m_EllaLioStageAllClearFlag;

    private int m_EllaLioStageAchievementMax;
    private MenuServerDataMan.EllaLioStageAchievementParam[] m_EllaLioStageAchievementData;

    private int m_MissionCardMax;
    private MenuServerDataMan.MissionCardParam[] m_MissionCardData;
    private int m_PlayMissionCardID;
    private MenuServerDataMan.SelectMissionCardParam m_SelectMissionCardData;

    private int m_HavePerformanceNum;
    private int m_HaveVoiceNum;

    private int m_AchievementDataMax;
    private int m_HaveAchievementNum;
    private int m_HaveSingleAchievementNum;
    private int m_HaveTagAchievementNum;
    /// <summary>
    /// This dictionary is keyed by int and is null after Awake. ContainsKey or the indexer fails
    /// until it is created.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, MenuServerDataMan.HaveAchievementParam> m_HaveAchievementData;

    private int m_TriviaDataMax;
    private int m_HaveTriviaNum;
    private MenuServerDataMan.TriviaParam[] m_TriviaData;

    private int m_SISkillMax;
    private MenuServerDataMan.ShopItemParam[] m_SISkillData;

    private int m_SIPerformanceMax;
    private MenuServerDataMan.ShopItemParam[] m_SIPerformanceData;

    private int m_SIVoiceMax;
    private MenuServerDataMan.ShopItemParam[] m_SIVoiceData;

    private int m_SIConsumeItemMax;
    private MenuServerDataMan.ShopItemParam[] m_SIConsumeItemData;

    private int m_SIPartsMax;
    private MenuServerDataMan.ShopItemParam[] m_SIPartsData;

    private int m_SIMoneyMax;
    private MenuServerDataMan.ShopItemParam[] m_SIMoneyData;

    private int m_SetItemMax;
    private MenuServerDataMan.SetItemParam[] m_SetItemData;

    private MenuServerDataMan.SkillDisciplineParam m_SkillDisciplineData;
    private int[] m_SkillAddEnhanceMax;
    /// <summary>
    /// This is a two-dimensional array, indexed [a, b]. It is null after Awake, and so is the
    /// matching m_SkillAddEnhanceMax.
    /// </summary>
    private float[,] m_SkillAddEnhanceData;

    private int[] m_TwoPlatoonsSkillAddEnhanceMax;
    private float[,] m_TwoPlatoonsSkillAddEnhanceData;

    private int m_TrainerMax;
    private MenuServerDataMan.TrainerParam[] m_TrainerData;

    private MenuServerDataMan.GetGachaParam m_GetGachaData;
    private int m_GachaID;
    private MenuServerDataMan.GetGachaParam m_GetExtraRewardData;
    private MenuServerDataMan.GetGachaParam m_GetCardRewardData;
    private MenuServerDataMan.GetGpsParam m_GetGpsData;
    private MenuServerDataMan.GetSerialParam m_GetSerialData;
    /// <summary>
    /// After Awake, m_Kind is eKind.NULL, the int parameters are 0, m_Param2 is 0f, and the string
    /// and array parameters are null.
    /// </summary>
    private MenuServerDataMan.eKind m_Kind;
    private int m_Param0;
    private int m_Param1;
    private float m_Param2;
    private string m_StringParam0;
    private string m_StringParam1;
    private int[] m_ArrayParam0;

    /// <summary>
    /// Both request flags start false in Awake.
    /// </summary>
    private bool m_RequestInt;
    private bool m_RequestString;

    /// <summary>
    /// This looks up the GameObject named "LevelScript" and adds a new MenuServerDataMan to it. If
    /// no object has that name, Find returns null and the call throws. Each call adds another
    /// component, so calling it twice leaves two instances on the object.
    /// </summary>
    public static MenuServerDataMan AddComponent()
    {
        return UnityEngine.GameObject.Find("LevelScript").AddComponent<MenuServerDataMan>();
    }

    /// <summary>
    /// This finds "LevelScript" and returns the MenuServerDataMan already attached to it. It
    /// returns null if none was added, and throws if the object is missing. If AddComponent ran
    /// more than once, only the first match comes back.
    /// </summary>
    public static MenuServerDataMan GetComponent()
    {
        return UnityEngine.GameObject.Find("LevelScript").GetComponent<MenuServerDataMan>();
    }

    /// <summary>
    /// Unity calls Awake once, when the component is created. With AddComponent on an active
    /// object, that happens before AddComponent returns, so every field below is already reset when
    /// the caller first sees the instance. It allocates only the flag arrays, the communication
    /// parameter array and the 9-entry ranking arrays. Every other array, dictionary and data
    /// object stays null, and every count starts at 0.
    /// </summary>
    private void Awake()
    {
        this.m_InitFlag = new bool[117];
        this.m_EnableFlag = new bool[117];
        this.m_ProtectFlag = new bool[117];
        // The loop bound, 117, must match the lengths allocated just above. A larger bound would
        // throw, and a smaller one would leave trailing entries at their default, which is also
        // false.
        for (int i = 0; i < 117; i++)
        {
            this.m_InitFlag[i] = false;
            this.m_EnableFlag[i] = false;
            this.m_ProtectFlag[i] = false;
        }
        this.m_CommunicationFlag = false;
        this.m_CommunicationKind = MenuServerDataMan.eKind.NULL;
        // The loop that follows runs 4 times, the same as this allocation, and sets each slot to
        // 0.
        this.m_CommunicationParam = new int[4];
        for (int j = 0; j < 4; j++)
        {
            this.m_CommunicationParam[j] = 0;
        }
        this.m_CommunicationFile = false;
        this.m_CommunicationContinueFlag = false;
        this.m_PolicyData = null;
        this.m_GameSettingData = null;
        this.m_GpsEnable = false;
        this.m_GpsTextureID = -1;
        this.m_GpsStartTime = default(System.DateTime);
        this.m_GpsEndTime = default(System.DateTime);
        this.m_GpsBanner = false;
        this.m_TextureTitleGpsButtonOff = null;
        this.m_TextureTitleGpsButtonOn = null;
        this.m_TextureGachaEvent = null;
        this.m_TextureGachaPickupData = null;
        this.m_TextureTriviaPhoto = null;
        this.m_RegulationText = string.Empty;
        this.m_TextureRegulationButtonOff = null;
        this.m_TextureRegulationButtonOn = null;
        this.m_RegulationSubTextureID = -1;
        this.m_TextureRegulationSubButtonOff = null;
        this.m_TextureRegulationSubButtonOn = null;
        this.m_TextureRegulationTitle = null;
        this.m_TextureRaidTitle = null;
        this.m_TotalMainMax = 0;
        this.m_PageIndex = 0;
        this.m_MailMax = 0;
        this.m_MailData = null;
        this.m_ChampionMax = 0;
        this.m_ChampionData = null;
        this.m_MissionMax = 0;
        this.m_MissionData = null;
        this.m_RaidMax = 0;
        this.m_RaidData = null;
        this.m_PerformanceMax = 0;
        this.m_PerformanceData = null;
        this.m_VoiceMax = 0;
        this.m_VoiceData = null;
        this.m_RankingMax = 0;
        this.m_EventRankingGroupNum = 0;
        this.m_EventRankingEntryGroup = 0;
        this.m_RankingData = null;
        // The three ranking arrays are allocated together with length 9, and the loop below walks
        // exactly that range.
        this.m_OpenRanking = new bool[9];
        this.m_AggregateRanking = new bool[9];
        this.m_RankingUpdateDate = new string[9];
        for (int i = 0; i < 9; i++)
        {
            this.m_OpenRanking[i] = false;
            this.m_AggregateRanking[i] = false;
            this.m_RankingUpdateDate[i] = string.Empty;
        }
        this.m_EventRankingMax = 0;
        this.m_EventRankingData = null;
        this.m_EventRankingUpdateDate = string.Empty;
        this.m_EventMyRank = 0;
        this.m_LoginBonusMax = 0;
        this.m_LoginBonusData = null;
        this.m_LoginBonusGetItemMax = 0;
        this.m_LoginBonusGetItemData = null;
        this.m_LoginBonusGetItemKindNum = 0;
        this.m_LoginBonusGetItemBonusID = null;
        this.m_GachaMax = 0;
        this.m_GachaData = null;
        this.m_GachaItemMax = 0;
        this.m_GachaItemData = null;
        this.m_GachaBonusMax = 0;
        this.m_GachaBonusData = null;
        this.m_TagTeamMax = 0;
        this.m_TagTeamData = null;
        this.m_SeriesEventPointMax = 0;
        this.m_SeriesEventPointDataMax = 0;
        this.m_SeriesEventPointData = null;
        this.m_SeriesEventUserPoint = 0;
        this.m_SeriesEventMax = 0;
        this.m_SeriesEventData = null;
        this.m_SeriesEventRaidBossMax = 0;
        this.m_SeriesEventRaidBossData = null;
        this.m_SeriesEventRaidBossRetryNum = 0;
        this.m_SeriesEventStarData = null;
        this.m_EllaLioStageTournamentData = null;
        this.m_EllaLioStageMax = 0;
        this.m_EllaLioStageData = null;
        this.m_EllaLioStageWrestlerMax = 0;
        this.m_EllaLioStageWrestlerSquareMax = 0;
        this.m_EllaLioStageWrestlerData = null;
        this.m_EllaLioStageAllClearFlag = false;
        this.m_EllaLioStageAchievementMax = 0;
        this.m_EllaLioStageAchievementData = null;
        this.m_MissionCardMax = 0;
        this.m_MissionCardData = null;
        this.m_PlayMissionCardID = 0;
        this.m_SelectMissionCardData = null;
        this.m_HavePerformanceNum = 0;
        this.m_HaveVoiceNum = 0;
        this.m_AchievementDataMax = 0;
        this.m_HaveAchievementNum = 0;
        this.m_HaveSingleAchievementNum = 0;
        this.m_HaveTagAchievementNum = 0;
        this.m_HaveAchievementData = null;
        this.m_TriviaDataMax = 0;
        this.m_HaveTriviaNum = 0;
        this.m_TriviaData = null;
        this.m_SISkillMax = 0;
        this.m_SISkillData = null;
        this.m_SIPerformanceMax = 0;
        this.m_SIPerformanceData = null;
        this.m_SIVoiceMax = 0;
        this.m_SIVoiceData = null;
        this.m_SIConsumeItemMax = 0;
        this.m_SIConsumeItemData = null;
        this.m_SIPartsMax = 0;
        this.m_SIPartsData = null;
        this.m_SIMoneyMax = 0;
        this.m_SIMoneyData = null;
        this.m_SetItemMax = 0;
        this.m_SetItemData = null;
        this.m_GetGachaData = null;
        this.m_GachaID = 0;
        this.m_GetExtraRewardData = null;
        this.m_GetCardRewardData = null;
        this.m_SkillDisciplineData = null;
        this.m_SkillAddEnhanceMax = null;
        this.m_SkillAddEnhanceData = null;
        this.m_TwoPlatoonsSkillAddEnhanceMax = null;
        this.m_TwoPlatoonsSkillAddEnhanceData = null;
        this.m_TrainerMax = 0;
        this.m_TrainerData = null;
        this.m_GetGpsData = null;
        this.m_GetSerialData = null;
        this.m_Kind = MenuServerDataMan.eKind.NULL;
        this.m_Param0 = 0;
        this.m_Param1 = 0;
        this.m_Param2 = 0f;
        // The string parameters start null, while m_RegulationText and the ranking dates start as
        // string.Empty. Code that reads these must check for null rather than for an empty string.
        this.m_StringParam0 = null;
        this.m_StringParam1 = null;
        this.m_ArrayParam0 = null;
        this.m_RequestInt = false;
        this.m_RequestString = false;
    }

    /// <summary>
    /// Unity calls Update every frame. The body is empty, so this class does no per-frame work
    /// here.
    /// </summary>
    private void Update()
    {
    }
}
