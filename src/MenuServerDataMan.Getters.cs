/*
 * Read-only accessors over menu data that the partial MenuServerDataMan component holds after
 * server requests. Most getters first test an entry of m_EnableFlag. When it is unset they log a
 * warning asking for that data set to be fetched from the server first, and return 0, false or
 * null, so callers must run the matching request before reading. Collections are arrays whose used
 * length is a separate ...Max count. They are read by a bounds-checked index, by a linear scan
 * that returns the first entry with a matching ID or field, or by taking the n-th entry that
 * passes a filter. The texture, text, policy and game-setting getters skip the flag check and
 * return the stored reference as it is.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class MenuServerDataMan : MonoBehaviour
{
    /// <summary>
    /// Returns the stored gacha bonus maximum, or 0 with a warning when its enable flag is unset.
    /// Callers cannot tell that 0 from a received zero, so the data set named in the warning must
    /// be received first.
    /// </summary>
    public int GetGachaBonusMax()
    {
        if (m_EnableFlag[42] == false)
        {
            Debug.LogWarning("[RECEIVE_GACHA_BONUS] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_GachaBonusMax;
    }
    /// <summary>
    /// Shares its enable flag with GetHaveTriviaNum, so both trivia counts become readable at the
    /// same time.
    /// </summary>
    public int GetTriviaMax()
    {
        if (m_EnableFlag[62] == false)
        {
            Debug.LogWarning("[RECEIVE_HAVE_TRIVIA] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_TriviaDataMax;
    }
    /// <summary>
    /// Like the other count getters, this returns whatever value the last receipt stored; nothing
    /// here fetches it again.
    /// </summary>
    public int GetHavePerformanceNum()
    {
        if (m_EnableFlag[59] == false)
        {
            Debug.LogWarning("[RECEIVE_HAVE_PERFORMANCE] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_HavePerformanceNum;
    }
    public int GetHaveVoiceNum()
    {
        if (m_EnableFlag[60] == false)
        {
            Debug.LogWarning("[RECEIVE_HAVE_VOICE] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_HaveVoiceNum;
    }
    /// <summary>
    /// GetHaveAchievementNum, GetHaveSingleAchievementNum and GetHaveTagAchievementNum all test the
    /// same enable flag, so the three counts are valid or invalid together.
    /// </summary>
    public int GetHaveAchievementNum()
    {
        if (m_EnableFlag[61] == false)
        {
            Debug.LogWarning("[RECEIVE_HAVE_ACHIEVEMENT] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_HaveAchievementNum;
    }
    public int GetHaveSingleAchievementNum()
    {
        if (m_EnableFlag[61] == false)
        {
            Debug.LogWarning("[RECEIVE_HAVE_ACHIEVEMENT] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_HaveSingleAchievementNum;
    }
    public int GetHaveTagAchievementNum()
    {
        if (m_EnableFlag[61] == false)
        {
            Debug.LogWarning("[RECEIVE_HAVE_ACHIEVEMENT] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_HaveTagAchievementNum;
    }
    public int GetHaveTriviaNum()
    {
        if (m_EnableFlag[62] == false)
        {
            Debug.LogWarning("[RECEIVE_HAVE_TRIVIA] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_HaveTriviaNum;
    }
    /// <summary>
    /// Returns the stored set-item count, which is also the loop bound used by the overload below.
    /// </summary>
    public int GetSetItemNum()
    {
        if (m_EnableFlag[69] == false)
        {
            Debug.LogWarning("[RECEIVE_SET_ITEM] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_SetItemMax;
    }
    /// <summary>
    /// Counts, in one linear pass, the set items whose m_SaleType equals saleType. For example,
    /// sale types [1, 2, 1] with saleType 1 give 2. A sale type that matches nothing gives 0, the
    /// same value returned when the data is not loaded.
    /// </summary>
    public int GetSetItemNum(int saleType)
    {
        if (m_EnableFlag[69] == false)
        {
            Debug.LogWarning("[RECEIVE_SET_ITEM] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        int num = 0;
        // The loop is bounded by m_SetItemMax rather than the array length, so any slots past that
        // count are ignored.
        for (int i = 0; i < m_SetItemMax; ++i)
        {
            if (m_SetItemData[i].m_SaleType == saleType)
            {
                ++num;
            }
        }
        return num;
    }
    public int GetTrainerMax()
    {
        if (m_EnableFlag[45] == false)
        {
            Debug.LogWarning("[RECEIVE_TRAINER] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_TrainerMax;
    }
    public int GetTagTeamMax()
    {
        if (m_EnableFlag[47] == false)
        {
            Debug.LogWarning("[RECEIVE_TAG_TEAM] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_TagTeamMax;
    }
    /// <summary>
    /// Counts tag teams whose m_BossFlag equals bossFlag exactly; the overload below counts a range
    /// of flags instead.
    /// </summary>
    public int GetBossFlagTagTeamMax(int bossFlag)
    {
        if (m_EnableFlag[47] == false)
        {
            Debug.LogWarning("[RECEIVE_TAG_TEAM] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        int num = 0;
        for (int i = 0; i < m_TagTeamMax; ++i)
        {
            if (m_TagTeamData[i].m_BossFlag == bossFlag)
            {
                ++num;
            }
        }
        return num;
    }
    /// <summary>
    /// The range is inclusive at both ends: with flags [0, 1, 2, 3], a range of 1 to 2 gives 2. If
    /// bossFlagStart is greater than bossFlagEnd, no entry can pass and the result is 0.
    /// </summary>
    public int GetBossFlagTagTeamMax(int bossFlagStart, int bossFlagEnd)
    {
        if (m_EnableFlag[47] == false)
        {
            Debug.LogWarning("[RECEIVE_TAG_TEAM] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        int num = 0;
        for (int i = 0; i < m_TagTeamMax; ++i)
        {
            if (bossFlagStart <= m_TagTeamData[i].m_BossFlag && m_TagTeamData[i].m_BossFlag <= bossFlagEnd)
            {
                ++num;
            }
        }
        return num;
    }
    /// <summary>
    /// Policy and game-setting data are returned without an enable-flag check. Before they are
    /// received, the result is whatever the fields hold, which may be null.
    /// </summary>
    public PolicyParam GetPolicyData()
    {
        return m_PolicyData;
    }
    public GameSettingParam GetGameSettingData()
    {
        return m_GameSettingData;
    }
    /// <summary>
    /// IsGpsEnable and IsGpsBanner share one enable flag. Both report false when it is unset, and
    /// that false cannot be told apart from a received false.
    /// </summary>
    public bool IsGpsEnable()
    {
        if (m_EnableFlag[9] == false)
        {
            Debug.LogWarning("[RECEIVE_TITLE_GPS_JUMP_ENABLE] のデータを先にサーバーから取得して下さい。");
            return false;
        }
        return m_GpsEnable;
    }
    public bool IsGpsBanner()
    {
        if (m_EnableFlag[9] == false)
        {
            Debug.LogWarning("[RECEIVE_TITLE_GPS_JUMP_ENABLE] のデータを先にサーバーから取得して下さい。");
            return false;
        }
        return m_GpsBanner;
    }
    /// <summary>
    /// The texture getters here do no flag check. A texture field that was never assigned holds
    /// null by C# default, so callers must handle a null texture.
    /// </summary>
    public Texture GetTitleGpsButtonOffTexture()
    {
        return m_TextureTitleGpsButtonOff;
    }
    public Texture GetTitleGpsButtonOnTexture()
    {
        return m_TextureTitleGpsButtonOn;
    }
    public Texture GetEventGachaTexture()
    {
        return m_TextureGachaEvent;
    }
    /// <summary>
    /// Walks the pickup texture pairs in order and returns the value of the first pair whose key
    /// equals id. An id with no texture yields null without any warning.
    /// </summary>
    public Texture GetGachaPickupTexture(int id)
    {
        foreach (KeyValuePair<int, Texture> keyValuePair in m_TextureGachaPickupData)
        {
            if (keyValuePair.Key == id)
            {
                return keyValuePair.Value;
            }
        }
        return null;
    }
    public Texture GetTriviaPhotoTexture()
    {
        return m_TextureTriviaPhoto;
    }
    /// <summary>
    /// The regulation text is unchecked, like the textures, and is null if the field was never
    /// assigned.
    /// </summary>
    public string GetRegulationText()
    {
        return m_RegulationText;
    }
    public Texture GetRegulationButtonOffTexture()
    {
        return m_TextureRegulationButtonOff;
    }
    public Texture GetRegulationButtonOnTexture()
    {
        return m_TextureRegulationButtonOn;
    }
    public Texture GetRegulationSubButtonOffTexture()
    {
        return m_TextureRegulationSubButtonOff;
    }
    public Texture GetRegulationSubButtonOnTexture()
    {
        return m_TextureRegulationSubButtonOn;
    }
    public Texture GetRegulationTitleTexture()
    {
        return m_TextureRegulationTitle;
    }
    public Texture GetRaidTitleTexture()
    {
        return m_TextureRaidTitle;
    }
    /// <summary>
    /// Index 0 maps to the last stored mail, so callers read mail in reverse storage order. For
    /// example, with m_TotalMainMax 5, index 0 reads slot 4 and index 1 reads slot 3.
    /// </summary>
    public MailParam GetMailDataForIndex(int index)
    {
        if (m_EnableFlag[28] == false)
        {
            Debug.LogWarning("[RECEIVE_MAIL] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        // The range check runs on the caller's index before it is flipped, so valid indexes are 0
        // to m_TotalMainMax - 1, and the flipped slot also stays inside that range.
        if (index < 0 || m_TotalMainMax <= index)
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_TotalMainMax + ")");
            return null;
        }
        index = m_TotalMainMax - index - 1;
        return m_MailData[index];
    }
    /// <summary>
    /// Linear search by m_ID in storage order. With duplicate IDs the first stored entry wins, and
    /// a miss logs the ID and the count before returning null.
    /// </summary>
    public MailParam GetMailData(int mailID)
    {
        if (m_EnableFlag[28] == false)
        {
            Debug.LogWarning("[RECEIVE_MAIL] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_TotalMainMax; ++i)
        {
            if (m_MailData[i].m_ID == mailID)
            {
                return m_MailData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_MAIL] Target data don't find. Target id[" + mailID + "] max[" + m_TotalMainMax + "]");
        return null;
    }
    /// <summary>
    /// Unlike mail, a champion index maps straight to its storage slot with no reversal.
    /// </summary>
    public ChampionParam GetChampionDataForIndex(int index)
    {
        if (m_EnableFlag[29] == false)
        {
            Debug.LogWarning("[RECEIVE_CHAMPION] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (index < 0 || m_ChampionMax <= index)
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_ChampionMax + ")");
            return null;
        }
        return m_ChampionData[index];
    }
    /// <summary>
    /// First champion whose m_ID matches wins. A miss logs a warning and returns null, the same
    /// null returned when the flag is unset.
    /// </summary>
    public ChampionParam GetChampionData(int championID)
    {
        if (m_EnableFlag[29] == false)
        {
            Debug.LogWarning("[RECEIVE_CHAMPION] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_ChampionMax; ++i)
        {
            if (m_ChampionData[i].m_ID == championID)
            {
                return m_ChampionData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_CHAMPION] Target data don't find. Target id[" + championID + "] max[" + m_ChampionMax + "]");
        return null;
    }
    /// <summary>
    /// Valid indexes are 0 to m_MissionMax - 1; anything else logs the index and the count, then
    /// returns null.
    /// </summary>
    public MissionParam GetMissionDataForIndex(int index)
    {
        if (m_EnableFlag[30] == false)
        {
            Debug.LogWarning("[RECEIVE_MISSION] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (index < 0 || m_MissionMax <= index)
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_MissionMax + ")");
            return null;
        }
        return m_MissionData[index];
    }
    /// <summary>
    /// Called with no argument, this returns the first raid entry. An empty raid set (m_RaidMax 0)
    /// makes every index fail the range check and return null.
    /// </summary>
    public RaidParam GetRaidData(int index = 0)
    {
        if (m_EnableFlag[31] == false)
        {
            Debug.LogWarning("[RECEIVE_RAID] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (index < 0 || m_RaidMax <= index)
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_RaidMax + ")");
            return null;
        }
        return m_RaidData[index];
    }
    public SeriesEventPointParam GetSeriesEventPointDataForIndex(int index)
    {
        if (m_EnableFlag[48] == false)
        {
            Debug.LogWarning("[RECEIVE_SERIES_EVENT_POINT] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (index < 0 || m_SeriesEventPointDataMax <= index)
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_SeriesEventPointDataMax + ")");
            return null;
        }
        return m_SeriesEventPointData[index];
    }
    /// <summary>
    /// Point entries are matched on m_ID, first match wins; this shares its enable flag with the
    /// index getter above and the user point getter below.
    /// </summary>
    public SeriesEventPointParam GetSeriesEventPointData(int pointID)
    {
        if (m_EnableFlag[48] == false)
        {
            Debug.LogWarning("[RECEIVE_SERIES_EVENT_POINT] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_SeriesEventPointDataMax; ++i)
        {
            if (m_SeriesEventPointData[i].m_ID == pointID)
            {
                return m_SeriesEventPointData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_SERIES_EVENT_POINT] Target data don't find. Target id[" + pointID + "] max[" + m_SeriesEventPointDataMax + "]");
        return null;
    }
    /// <summary>
    /// Returns 0 both before the point data is received and when the stored user point really is 0.
    /// </summary>
    public int GetSeriesEventUserPoint()
    {
        if (m_EnableFlag[48] == false)
        {
            Debug.LogWarning("[RECEIVE_SERIES_EVENT_POINT] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_SeriesEventUserPoint;
    }
    /// <summary>
    /// Linear search over the first m_SeriesEventMax series events by m_ID; the first match wins.
    /// </summary>
    public SeriesEventParam GetSeriesEventData(int id)
    {
        if (m_EnableFlag[49] == false)
        {
            Debug.LogWarning("[RECEIVE_SERIES_EVENT] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_SeriesEventMax; ++i)
        {
            if (m_SeriesEventData[i].m_ID == id)
            {
                return m_SeriesEventData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_SERIES_EVENT] Target data don't find. Target id[" + id + "] max[" + m_SeriesEventMax + "]");
        return null;
    }
    /// <summary>
    /// The raid boss getters test the enable flag at index MAX_INFORMATION_NUM and then reject an
    /// empty boss set with a separate warning asking for raid boss data to be set. A null result
    /// can therefore mean not received, empty, or not found.
    /// </summary>
    public SeriesEventRaidBossParam GetSeriesEventRaidBossData(int id)
    {
        if (m_EnableFlag[MAX_INFORMATION_NUM] == false)
        {
            Debug.LogWarning("[RECEIVE_SERIES_EVENT_RAID_BOSS] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (m_SeriesEventRaidBossMax <= 0)
        {
            Debug.LogWarning("レイドボスデータを設定して下さい。");
            return null;
        }
        for (int i = 0; i < m_SeriesEventRaidBossMax; ++i)
        {
            if (m_SeriesEventRaidBossData[i].m_ID == id)
            {
                return m_SeriesEventRaidBossData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_SERIES_EVENT_RAID_BOSS] Target data don't find. Target id[" + id + "] max[" + m_SeriesEventRaidBossMax + "]");
        return null;
    }
    /// <summary>
    /// Returns the first boss whose m_AppearLevel equals level. When several bosses share a level,
    /// only the earliest stored one can be returned here.
    /// </summary>
    public SeriesEventRaidBossParam GetSeriesEventRaidBossDataForLevel(int level)
    {
        if (m_EnableFlag[MAX_INFORMATION_NUM] == false)
        {
            Debug.LogWarning("[RECEIVE_SERIES_EVENT_RAID_BOSS] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (m_SeriesEventRaidBossMax <= 0)
        {
            Debug.LogWarning("レイドボスデータを設定して下さい。");
            return null;
        }
        for (int i = 0; i < m_SeriesEventRaidBossMax; ++i)
        {
            if (m_SeriesEventRaidBossData[i].m_AppearLevel == level)
            {
                return m_SeriesEventRaidBossData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_SERIES_EVENT_RAID_BOSS] Target data don't find. Target level[" + level + "] max[" + m_SeriesEventRaidBossMax + "]");
        return null;
    }
    /// <summary>
    /// Chooses among bosses with a nonzero m_BossFlag, cycling by the retry count. It needs a
    /// non-empty boss set and a positive m_SeriesEventRaidBossRetryNum; the second check also keeps
    /// the modulo below from dividing by zero.
    /// </summary>
    public SeriesEventRaidBossParam GetSeriesEventRaidBossDataRetry(int index)
    {
        if (m_EnableFlag[MAX_INFORMATION_NUM] == false)
        {
            Debug.LogWarning("[RECEIVE_SERIES_EVENT_RAID_BOSS] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (m_SeriesEventRaidBossMax <= 0)
        {
            Debug.LogWarning("レイドボスデータを設定して下さい。");
            return null;
        }
        if (m_SeriesEventRaidBossRetryNum <= 0)
        {
            Debug.LogWarning("リトライ用のレイドボスデータを設定して下さい。");
            return null;
        }
        // The remainder is a zero-based position among boss-flagged entries. With a retry count of
        // 3, index 7 gives rest 1, which selects the second boss-flagged entry. A negative index
        // gives a negative remainder in C# (-1 % 3 is -1), so the first boss-flagged entry
        // matches.
        int rest = index % m_SeriesEventRaidBossRetryNum;
        for (int i = 0; i < m_SeriesEventRaidBossMax; ++i)
        {
            // Entries with m_BossFlag 0 are skipped without using up rest, so positions count only
            // boss-flagged entries. If fewer than rest + 1 exist, the loop ends and null is
            // returned after the warning.
            if (m_SeriesEventRaidBossData[i].m_BossFlag != 0)
            {
                if (rest <= 0)
                {
                    return m_SeriesEventRaidBossData[i];
                }
                --rest;
            }
        }
        Debug.LogWarning("[RECEIVE_SERIES_EVENT_RAID_BOSS] Target data don't find. Target index[" + index + "] total index[" + index + "] max[" + m_SeriesEventRaidBossMax + "] retry max[" + m_SeriesEventRaidBossRetryNum + "]");
        return null;
    }
    /// <summary>
    /// Unlike the retry lookup, this indexes all stored bosses directly, whatever their boss flag,
    /// within 0 to m_SeriesEventRaidBossMax - 1.
    /// </summary>
    public SeriesEventRaidBossParam GetSeriesEventRaidBossDataForIndex(int index)
    {
        if (m_EnableFlag[MAX_INFORMATION_NUM] == false)
        {
            Debug.LogWarning("[RECEIVE_SERIES_EVENT_RAID_BOSS] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (m_SeriesEventRaidBossMax <= 0)
        {
            Debug.LogWarning("レイドボスデータを設定して下さい。");
            return null;
        }
        if (index < 0 || m_SeriesEventRaidBossMax <= index)
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_SeriesEventRaidBossMax + ")");
            return null;
        }
        return m_SeriesEventRaidBossData[index];
    }
    /// <summary>
    /// Returns the single stored star object; there is no per-index or per-ID lookup for it.
    /// </summary>
    public SeriesEventStarParam GetSeriesEventStarData()
    {
        if (m_EnableFlag[51] == false)
        {
            Debug.LogWarning("[RECEIVE_SERIES_EVENT_SUPER_STAR] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        return m_SeriesEventStarData;
    }
    /// <summary>
    /// The tournament data and the stage list share one enable flag, so both become readable after
    /// the same receipt.
    /// </summary>
    public EllaLioStageTournamentParam GetEllaLioStageTournamentData()
    {
        if (m_EnableFlag[52] == false)
        {
            Debug.LogWarning("[RECEIVE_ELLALIO_STAGE] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        return m_EllaLioStageTournamentData;
    }
    public EllaLioStageParam GetEllaLioStageData(int id)
    {
        if (m_EnableFlag[52] == false)
        {
            Debug.LogWarning("[RECEIVE_ELLALIO_STAGE] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_EllaLioStageMax; ++i)
        {
            if (m_EllaLioStageData[i].m_ID == id)
            {
                return m_EllaLioStageData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_ELLALIO_STAGE] Target data don't find. Target id[" + id + "] max[" + m_EllaLioStageMax + "]");
        return null;
    }
    /// <summary>
    /// Matches on m_Title and m_Year together and does not test the enable flag, so it searches the
    /// first m_EllaLioStageMax entries in whatever state they are. C# string == compares content
    /// ordinally, and two null strings are equal.
    /// </summary>
    public EllaLioStageParam GetEllaLioStageData(string name, int age)
    {
        for (int i = 0; i < m_EllaLioStageMax; ++i)
        {
            if (m_EllaLioStageData[i].m_Title == name && m_EllaLioStageData[i].m_Year == age)
            {
                return m_EllaLioStageData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_ELLALIO_STAGE] Target data don't find. Target title[" + name + "] age[" + age + "] max[" + m_EllaLioStageMax + "]");
        return null;
    }
    public EllaLioStageWrestlerParam GetEllaLioStageWrestlerData(int id)
    {
        if (m_EnableFlag[53] == false)
        {
            Debug.LogWarning("[RECEIVE_ELLALIO_STAGE_WRESTLER] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_EllaLioStageWrestlerMax; ++i)
        {
            if (m_EllaLioStageWrestlerData[i].m_ID == id)
            {
                return m_EllaLioStageWrestlerData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_ELLALIO_STAGE_WRESTLER] Target data don't find. Target id[" + id + "] max[" + m_EllaLioStageWrestlerMax + "]");
        return null;
    }
    public EllaLioStageWrestlerParam GetEllaLioStageWrestlerDataForIndex(int index)
    {
        if (m_EnableFlag[53] == false)
        {
            Debug.LogWarning("[RECEIVE_ELLALIO_STAGE_WRESTLER] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (index < 0 || m_EllaLioStageWrestlerMax <= index)
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_EllaLioStageWrestlerMax + ")");
            return null;
        }
        return m_EllaLioStageWrestlerData[index];
    }
    /// <summary>
    /// Returns the zero-based index-th wrestler whose m_BossFlag is 0, skipping boss entries. For
    /// example, flags [0, 1, 0] with index 1 return the third stored entry. Any index of 0 or less
    /// returns the first non-boss wrestler.
    /// </summary>
    public EllaLioStageWrestlerParam GetEllaLioStageWrestlerDataForSquareIndex(int index)
    {
        if (m_EnableFlag[53] == false)
        {
            Debug.LogWarning("[RECEIVE_ELLALIO_STAGE_WRESTLER] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_EllaLioStageWrestlerMax; ++i)
        {
            if (m_EllaLioStageWrestlerData[i].m_BossFlag == 0)
            {
                if (index <= 0)
                {
                    return m_EllaLioStageWrestlerData[i];
                }
                --index;
            }
        }
        // The warning prints m_EllaLioStageWrestlerSquareMax, but the search above is bounded only
        // by m_EllaLioStageWrestlerMax.
        Debug.LogWarning("[RECEIVE_ELLALIO_STAGE_WRESTLER] Target data don't find. Target square index : max[" + m_EllaLioStageWrestlerMax + "] sq[" + m_EllaLioStageWrestlerSquareMax + "]");
        return null;
    }
    /// <summary>
    /// Returns the first wrestler whose m_BossFlag equals boss. Passing 0 gives the same entry as
    /// square index 0.
    /// </summary>
    public EllaLioStageWrestlerParam GetEllaLioStageWrestlerDataForBossFlag(int boss)
    {
        if (m_EnableFlag[53] == false)
        {
            Debug.LogWarning("[RECEIVE_ELLALIO_STAGE_WRESTLER] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_EllaLioStageWrestlerMax; ++i)
        {
            if (m_EllaLioStageWrestlerData[i].m_BossFlag == boss)
            {
                return m_EllaLioStageWrestlerData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_ELLALIO_STAGE_WRESTLER] Target data don't find. Target boss flag : max[" + m_EllaLioStageWrestlerMax + "] boss[" + boss + "]");
        return null;
    }
    /// <summary>
    /// ID search over the first m_EllaLioStageAchievementMax entries; the first match wins and a
    /// miss is logged with the ID.
    /// </summary>
    public EllaLioStageAchievementParam GetEllaLioStageAchievementData(int id)
    {
        if (m_EnableFlag[54] == false)
        {
            Debug.LogWarning("[RECEIVE_ELLALIO_STAGE_ACHIEVEMENT] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_EllaLioStageAchievementMax; ++i)
        {
            if (m_EllaLioStageAchievementData[i].m_ID == id)
            {
                return m_EllaLioStageAchievementData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_ELLALIO_STAGE_ACHIEVEMENT] Target data don't find. Target id[" + id + "] max[" + m_EllaLioStageAchievementMax + "]");
        return null;
    }
    public EllaLioStageAchievementParam GetEllaLioStageAchievementDataForIndex(int index)
    {
        if (m_EnableFlag[54] == false)
        {
            Debug.LogWarning("[RECEIVE_ELLALIO_STAGE_ACHIEVEMENT] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (index < 0 || m_EllaLioStageAchievementMax <= index)
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_EllaLioStageAchievementMax + ")");
            return null;
        }
        return m_EllaLioStageAchievementData[index];
    }
    /// <summary>
    /// A card ID that is not found returns null with no warning, unlike most ID searches here; a
    /// warning is logged only when the flag is unset.
    /// </summary>
    public MissionCardParam GetMissionCardData(int cardID)
    {
        if (m_EnableFlag[56] == false)
        {
            Debug.LogWarning("[RECEIVE_HAVE_CARD] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_MissionCardMax; ++i)
        {
            if (m_MissionCardData[i].m_ID == cardID)
            {
                return m_MissionCardData[i];
            }
        }
        return null;
    }
    public MissionCardParam GetMissionCardDataForIndex(int index)
    {
        if (m_EnableFlag[56] == false)
        {
            Debug.LogWarning("[RECEIVE_HAVE_CARD] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if ((index < 0) || (m_MissionCardMax <= index))
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_MissionCardMax + ")");
            return null;
        }
        return m_MissionCardData[index];
    }
    /// <summary>
    /// Returns the stored played card ID; 0 is also what comes back when the card data has not been
    /// received.
    /// </summary>
    public int GetPlayMissionCardID()
    {
        if (m_EnableFlag[56] == false)
        {
            Debug.LogWarning("[RECEIVE_HAVE_CARD] のデータを先にサーバーから取得して下さい。");
            return 0;
        }
        return m_PlayMissionCardID;
    }
    public SelectMissionCardParam GetSelectMissionCardData()
    {
        if (m_EnableFlag[57] == false)
        {
            Debug.LogWarning("[RECEIVE_PROGRESS_CARD] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        return m_SelectMissionCardData;
    }
    /// <summary>
    /// Searches the selected card's mission info list, bounded by its m_MissionInfoDataNum, for the
    /// first entry whose m_Id equals missionID. An unset flag and a miss both return null without
    /// logging.
    /// </summary>
    public MissionInfoData GetSelectCardMissionData(int missionID)
    {
        if (m_EnableFlag[57] == false)
        {
            return null;
        }
        for (int i = 0; i < m_SelectMissionCardData.m_MissionInfoDataNum; ++i)
        {
            if (m_SelectMissionCardData.m_MissionInfoData[i].m_Id == missionID)
            {
                return m_SelectMissionCardData.m_MissionInfoData[i];
            }
        }
        return null;
    }
    public PerformanceParam GetPerformanceDataForIndex(int index)
    {
        if (m_EnableFlag[35] == false)
        {
            Debug.LogWarning("[RECEIVE_PERFORMANCE] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (index < 0 || m_PerformanceMax <= index)
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_PerformanceMax + ")");
            return null;
        }
        return m_PerformanceData[index];
    }
    /// <summary>
    /// First performance whose m_ID matches wins; on a miss the ID and the count are logged.
    /// </summary>
    public PerformanceParam GetPerformanceData(int performanceID)
    {
        if (m_EnableFlag[35] == false)
        {
            Debug.LogWarning("[RECEIVE_PERFORMANCE] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_PerformanceMax; ++i)
        {
            if (m_PerformanceData[i].m_ID == performanceID)
            {
                return m_PerformanceData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_PERFORMANCE] Target data don't find. Target id[" + performanceID + "] max[" + m_PerformanceMax + "]");
        return null;
    }
    public VoiceParam GetVoiceDataForIndex(int index)
    {
        if (m_EnableFlag[36] == false)
        {
            Debug.LogWarning("[RECEIVE_VOICE] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if ((index < 0) || (m_VoiceMax <= index))
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_VoiceMax + ")");
            return null;
        }
        return m_VoiceData[index];
    }
    /// <summary>
    /// GetVoiceData matches on m_ID, while GetStartVoiceData below matches on m_VoiceID, so the two
    /// take different identifiers for the same records.
    /// </summary>
    public VoiceParam GetVoiceData(int voiceID)
    {
        if (m_EnableFlag[36] == false)
        {
            Debug.LogWarning("[RECEIVE_VOICE] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_VoiceMax; ++i)
        {
            if (m_VoiceData[i].m_ID == voiceID)
            {
                return m_VoiceData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_VOICE] Target data don't find. Target id[" + voiceID + "] max[" + m_VoiceMax + "]");
        return null;
    }
    public VoiceParam GetStartVoiceData(int startVoiceID)
    {
        if (m_EnableFlag[36] == false)
        {
            Debug.LogWarning("[RECEIVE_VOICE] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_VoiceMax; ++i)
        {
            if (m_VoiceData[i].m_VoiceID == startVoiceID)
            {
                return m_VoiceData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_VOICE] Target data don't find. Target id[" + startVoiceID + "] max[" + m_VoiceMax + "]");
        return null;
    }
    public RankingParam GetRankingDataForIndex(int index)
    {
        if (m_EnableFlag[37] == false)
        {
            Debug.LogWarning("[RECEIVE_RANKING] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (index < 0 || m_RankingMax <= index)
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_RankingMax + ")");
            return null;
        }
        return m_RankingData[index];
    }
    public RankingParam GetRankingData(int rankingID)
    {
        if (m_EnableFlag[37] == false)
        {
            Debug.LogWarning("[RECEIVE_RANKING] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_RankingMax; ++i)
        {
            if (m_RankingData[i].m_ID == rankingID)
            {
                return m_RankingData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_RANKING] Target data don't find. Target id[" + rankingID + "] max[" + m_RankingMax + "]");
        return null;
    }
    /// <summary>
    /// Returns the zero-based index-th ranking entry of the given category, optionally limited to
    /// one group; any negative group turns the group filter off. For example, with categories [A,
    /// B, A, A], category A and index 1, the third stored entry is returned.
    /// </summary>
    public RankingParam GetRankingDataForIndex(eRanking category, int index, int group = -1)
    {
        if (m_EnableFlag[37] == false)
        {
            Debug.LogWarning("[RECEIVE_RANKING] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_RankingMax; ++i)
        {
            if (m_RankingData[i].m_Category == (int)category && (group < 0 || group == m_RankingData[i].m_GroupID))
            {
                // The test is index == 0, so a negative index never matches and the method falls
                // through to the warning.
                if (index == 0)
                {
                    return m_RankingData[i];
                }
                --index;
            }
        }
        // By this point index has been reduced once per matching entry, so the logged value is the
        // shortfall that remains, not the caller's index.
        Debug.LogWarning("[RECEIVE_RANKING] Target data don't find. index[" + index + "] category[" + category + "] group[" + group + "]");
        return null;
    }
    /// <summary>
    /// The open and aggregate flags are arrays indexed by the enum's integer value. The category
    /// must fall within their length, or the access throws IndexOutOfRangeException.
    /// </summary>
    public bool IsRankingOpen(eRanking category)
    {
        if (m_EnableFlag[37] == false)
        {
            Debug.LogWarning("[RECEIVE_RANKING] のデータを先にサーバーから取得して下さい。");
            return false;
        }
        return m_OpenRanking[(int)category];
    }
    public bool IsRankingAggregate(eRanking category)
    {
        if (m_EnableFlag[37] == false)
        {
            Debug.LogWarning("[RECEIVE_RANKING] のデータを先にサーバーから取得して下さい。");
            return false;
        }
        return m_AggregateRanking[(int)category];
    }
    /// <summary>
    /// Event rankings are a separate array from the one read by GetRankingDataForIndex, with their
    /// own count and enable flag.
    /// </summary>
    public RankingParam GetEventRankingDataForIndex(int index)
    {
        if (m_EnableFlag[38] == false)
        {
            Debug.LogWarning("[RECEIVE_RANKING_EVENT] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        if (index < 0 || m_EventRankingMax <= index)
        {
            Debug.LogWarning("Disable index. (" + index + ") max(" + m_EventRankingMax + ")");
            return null;
        }
        return m_EventRankingData[index];
    }
    /// <summary>
    /// Linear search over the first m_LoginBonusMax bonuses by m_ID. The first match wins, and a
    /// miss logs the ID and the count before returning null.
    /// </summary>
    public LoginBonusParam GetLoginBonusData(int bonusID)
    {
        if (m_EnableFlag[39] == false)
        {
            Debug.LogWarning("[RECEIVE_LOGIN_BONUS] のデータを先にサーバーから取得して下さい。");
            return null;
        }
        for (int i = 0; i < m_LoginBonusMax; ++i)
        {
            if (m_LoginBonusData[i].m_ID == bonusID)
            {
                return m_LoginBonusData[i];
            }
        }
        Debug.LogWarning("[RECEIVE_LOGIN_BONUS] Target data don't find. Target id[" + bonusID + "] max[" + m_LoginBonusMax + "]");
        return null;
    }
}
