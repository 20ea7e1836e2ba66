/// <summary>
/// メニューサーバーデータマネージャー
/// </summary>
using UnityEngine;

using System;
using LitJson;
// The request flags are indexed by request kind (m_EnableFlag[(int)eKind.X]).
using DefaultRequest = MenuServerDataMan.eKind;

/// <summary>
/// マネージャー
/// </summary>
public partial class MenuServerDataMan : MonoBehaviour
{
	/// <summary>
	/// Returns the login bonus entry at an array position, not by ID. It returns null, with a
	/// warning, when the RECEIVE_LOGIN_BONUS flag is clear or when index is outside 0 to
	/// m_LoginBonusMax-1.
	/// </summary>
	public LoginBonusParam GetLoginBonusDataForIndex(int index)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_LOGIN_BONUS] == false)
		{
			Debug.LogWarning("[RECEIVE_LOGIN_BONUS] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		if (index < 0 || m_LoginBonusMax <= index)
		{
			Debug.LogWarning("Disable index. (" + index + ") max(" + m_LoginBonusMax + ")");
			return null;
		}

		return m_LoginBonusData[index];
	}

	/// <summary>
	/// Finds the login bonus whose m_ID equals bonusID, then returns the position j in its item
	/// list whose stamp ID matches. It returns -1 when the flag is clear, the bonus is absent or no
	/// stamp matches.
	/// </summary>
	public int GetLoginBonusStampIndex(int bonusID, int stampIndex)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_LOGIN_BONUS] == false)
		{
			Debug.LogWarning("[RECEIVE_LOGIN_BONUS] のデータを先にサーバーから取得して下さい。");
			return -1;
		}

		// Stamp IDs are one higher than the caller's zero-based stamp index. For example,
		// stampIndex 2 searches for m_ItemStampID == 3, and the result is that item's position in
		// m_ItemStampID.
		int stampID = stampIndex + 1;

		// The search does not stop at the first bonus with a matching ID. It goes on to later
		// entries with the same ID until one of them holds the stamp.
		for (int i = 0; i < m_LoginBonusMax; i++)
		{
			if (m_LoginBonusData[i].m_ID == bonusID)
			{
				for (int j = 0; j < m_LoginBonusData[i].m_ItemNum; j++)
				{
					if (m_LoginBonusData[i].m_ItemStampID[j] == stampID)
					{
						return j;
					}
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Unlike most getters here, this one checks no request flag. It only bounds-checks against
	/// m_LoginBonusGetItemMax, which AnalyzeLoginBonusGetItem sets, so it returns null until that
	/// parse has filled the array.
	/// </summary>
	public LoginBonusGetItemParam GetLoginBonusGetItemData(int index)
	{
		if (index < 0 || m_LoginBonusGetItemMax <= index)
		{
			Debug.LogWarning("Disable index. (" + index + ") max(" + m_LoginBonusGetItemMax + ")");
			return null;
		}
		
		return m_LoginBonusGetItemData[index];
	}



	/// <summary>
	/// The category enum value is used directly as the index into m_RankingUpdateDate. When
	/// RECEIVE_RANKING is clear, the result is an empty string rather than null.
	/// </summary>
	public string GetRankingUpdateDate(eRanking category)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_RANKING] == false)
		{
			Debug.LogWarning("[RECEIVE_RANKING] のデータを先にサーバーから取得して下さい。");
			return string.Empty;
		}
		
		return m_RankingUpdateDate[(int)category];
	}

	/// <summary>
	/// Returns the stored field with no request-flag check, so it reflects whatever was last
	/// assigned.
	/// </summary>
	public string GetEventRankingUpdateDate()
	{
		return m_EventRankingUpdateDate;
	}

	public int GetEventMyRank()
	{
		return m_EventMyRank;
	}

	/// <summary>
	/// Returns the group number of the index-th distinct group among enabled gacha entries, in
	/// array order. Groups run from 1 to 21. The method returns 0 when the flag is clear, index is
	/// out of range or there are fewer distinct groups than index+1.
	/// </summary>
	public int GetGachaGroup(int index)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_GACHA] == false)
		{
			Debug.LogWarning("[RECEIVE_GACHA] のデータを先にサーバーから取得して下さい。");
			return 0;
		}
		if (index < 0 || 21 <= index)
		{
			Debug.LogWarning("Disable no. (" + index + ") max(" + 21 + ")");
			return 0;
		}
		
		// flagData[g-1] records that group g has already been counted, so repeated groups use up
		// only one index. For example, enabled groups [3, 3, 5, 1] give index 0 → 3, index 1 → 5,
		// index 2 → 1 and index 3 → 0.
		bool[]	flagData = new bool[21];
		for (int i = 0; i < 21; i++)
		{
			flagData[i] = false;
		}
		for (int i = 0; i < m_GachaMax; i++)
		{
			if (m_GachaData[i].m_Enable == false)
			{
				continue;
			}
			// Entries whose group is 0, negative or above 21 are ignored. They are never counted
			// and can never be returned.
			if (m_GachaData[i].m_Group <= 0 || 21 < m_GachaData[i].m_Group)
			{
				continue;
			}
			if (flagData[m_GachaData[i].m_Group - 1] == true)
			{
				continue;
			}
			if (index == 0)
			{
				return m_GachaData[i].m_Group;
			}
			flagData[m_GachaData[i].m_Group - 1] = true;
			index--;
		}
		return 0;
	}

	/// <summary>
	/// Raw positional access into m_GachaData. Unlike the ID and group lookups, it also returns
	/// entries whose m_Enable is false.
	/// </summary>
	public GachaParam GetGachaDataForIndex(int index)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_GACHA] == false)
		{
			Debug.LogWarning("[RECEIVE_GACHA] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		if (index < 0 || m_GachaMax <= index)
		{
			Debug.LogWarning("Disable index. (" + index + ") max(" + m_GachaMax + ")");
			return null;
		}

		return m_GachaData[index];
	}

	/// <summary>
	/// Linear search by ID that skips disabled entries. A disabled entry with a matching ID is
	/// treated as not found, and the method logs a warning and returns null.
	/// </summary>
	public GachaParam GetGachaData(int gachaID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_GACHA] == false)
		{
			Debug.LogWarning("[RECEIVE_GACHA] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		
		for (int i = 0; i < m_GachaMax; i++)
		{
			if (m_GachaData[i].m_Enable == false)
			{
				continue;
			}
			if (m_GachaData[i].m_ID == gachaID)
			{
				return m_GachaData[i];
			}
		}
		Debug.LogWarning("[RECEIVE_GACHA] Target data don't find. Target id[" + gachaID + "] max[" + m_GachaMax + "]");
		return null;
	}

	/// <summary>
	/// Returns the index-th enabled entry whose m_Group equals group, counting in array order. The
	/// test is index == 0, so a negative index never matches and the method returns null, with no
	/// warning when nothing is found.
	/// </summary>
	public GachaParam GetGachaDataForIndex(int group, int index)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_GACHA] == false)
		{
			Debug.LogWarning("[RECEIVE_GACHA] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		
		for (int i = 0; i < m_GachaMax; i++)
		{
			if (m_GachaData[i].m_Enable == false)
			{
				continue;
			}
			if (m_GachaData[i].m_Group == group)
			{
				if (index == 0)
				{
					return m_GachaData[i];
				}
				index--;
			}
		}
		return null;
	}

	/// <summary>
	/// Reads the enhance value from the two-dimensional table. level must be 0 to 5 inclusive, and
	/// discipline must be below that level's own count in m_SkillAddEnhanceMax. Failures return
	/// 0.0f.
	/// </summary>
	public float GetSkillAddEnhanceData(int level, int discipline)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_TECHNIC_ADD_ENHANCE_POINTS] == false)
		{
			Debug.LogWarning("[RECEIVE_TECHNIC_ADD_ENHANCE_POINTS] のデータを先にサーバーから取得して下さい。");
			return 0.0f;
		}

		if (level < 0 || 5 < level)
		{
			Debug.LogWarning("Disable skill level. (" + level + ") max(" + 5 + ")");
			return 0.0f;
		}

		// Each level row can hold a different number of valid disciplines. For example, if
		// m_SkillAddEnhanceMax[2] is 4, then disciplines 0 to 3 are readable at level 2.
		if (discipline < 0 || m_SkillAddEnhanceMax[level] <= discipline)
		{
			Debug.LogWarning("Disable skill discipline. (" + discipline + ") max(" + m_SkillAddEnhanceMax[level] + ")");
			return 0.0f;
		}

		return m_SkillAddEnhanceData[level, discipline];
	}

	/// <summary>
	/// Same lookup as GetSkillAddEnhanceData, but on the separate two-platoon table, whose levels
	/// run only from 0 to 2. It is gated by the same RECEIVE_TECHNIC_ADD_ENHANCE_POINTS flag.
	/// </summary>
	public float GetTwoPlatoonsSkillAddEnhanceData(int level, int discipline)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_TECHNIC_ADD_ENHANCE_POINTS] == false)
		{
			Debug.LogWarning("[RECEIVE_TECHNIC_ADD_ENHANCE_POINTS] のデータを先にサーバーから取得して下さい。");
			return 0.0f;
		}
		
		if (level < 0 || 2 < level)
		{
			Debug.LogWarning("Disable skill level. (" + level + ") max(" + 2 + ")");
			return 0.0f;
		}
		
		if (discipline < 0 || m_TwoPlatoonsSkillAddEnhanceMax[level] <= discipline)
		{
			Debug.LogWarning("Disable skill discipline. (" + discipline + ") max(" + m_TwoPlatoonsSkillAddEnhanceMax[level] + ")");
			return 0.0f;
		}
		
		return m_TwoPlatoonsSkillAddEnhanceData[level, discipline];
	}


	/// <summary>
	/// Linear search by trainer ID that returns the first match. A missing ID returns null
	/// silently, while the flag-clear case logs a warning.
	/// </summary>
	public TrainerParam GetTrainerData(int trainerID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_TRAINER] == false)
		{
			Debug.LogWarning("[RECEIVE_TRAINER] のデータを先にサーバーから取得して下さい。");
			return null;
		}

		for (int i = 0; i < m_TrainerMax; i++)
		{
			if (m_TrainerData[i].m_ID == trainerID)
			{
				return m_TrainerData[i];
			}
		}
		return null;
	}

	public TrainerParam GetTrainerDataForIndex(int index)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_TRAINER] == false)
		{
			Debug.LogWarning("[RECEIVE_TRAINER] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		if (index < 0 || m_TrainerMax <= index)
		{
			Debug.LogWarning("Disable index. (" + index + ") max(" + m_TrainerMax + ")");
			return null;
		}

		return m_TrainerData[index];
	}



	/// <summary>
	/// Returns the first gacha bonus whose m_ID equals bonusID. It returns null with a warning when
	/// the flag is clear or no entry matches.
	/// </summary>
	public GachaBonusParam GachaBonusData(int bonusID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_GACHA_BONUS] == false)
		{
			Debug.LogWarning("[RECEIVE_GACHA_BONUS] のデータを先にサーバーから取得して下さい。");
			return null;
		}

		for (int i = 0; i < m_GachaBonusMax; i++)
		{
			if (m_GachaBonusData[i].m_ID == bonusID)
			{
				return m_GachaBonusData[i];
			}
		}
		Debug.LogWarning("[RECEIVE_GACHA_BONUS] Target data don't find. Target id[" + bonusID + "] max[" + m_GachaBonusMax + "]");
		return null;
	}

	public GachaBonusParam GachaBonusDataForIndex(int index)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_GACHA_BONUS] == false)
		{
			Debug.LogWarning("[RECEIVE_GACHA_BONUS] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		// An out-of-range index returns null here without logging, unlike the other positional
		// getters.
		if (index < 0 || m_GachaBonusMax <= index)
		{
			return null;
		}
		
		return m_GachaBonusData[index];
	}


	/// <summary>
	/// Returns the first tag team with a matching m_ID; an unknown ID logs a warning and returns
	/// null.
	/// </summary>
	public TagTeamParam GetTagTeamData(int teamID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_TAG_TEAM] == false)
		{
			Debug.LogWarning("[RECEIVE_TAG_TEAM] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		
		for (int i = 0; i < m_TagTeamMax; i++)
		{
			if (m_TagTeamData[i].m_ID == teamID)
			{
				return m_TagTeamData[i];
			}
		}
		Debug.LogWarning("[RECEIVE_TAG_TEAM] Target data don't find. Target id[" + teamID + "] max[" + m_TagTeamMax + "]");
		return null;
	}

	public TagTeamParam GetTagTeamDataForIndex(int index)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_TAG_TEAM] == false)
		{
			Debug.LogWarning("[RECEIVE_TAG_TEAM] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		if (index < 0 || m_TagTeamMax <= index)
		{
			Debug.LogWarning("Disable index. (" + index + ") max(" + m_TagTeamMax + ")");
			return null;
		}
		
		return m_TagTeamData[index];
	}

	/// <summary>
	/// Returns the index-th team, in array order, whose m_BossFlag equals bossFlag. The test is
	/// index &lt;= 0, so a negative index returns the first matching team. targetIndex keeps the
	/// caller's value for the warning because index is counted down.
	/// </summary>
	public TagTeamParam GetTagTeamDataForBossFlagIndex(int bossFlag, int index)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_TAG_TEAM] == false)
		{
			Debug.LogWarning("[RECEIVE_TAG_TEAM] のデータを先にサーバーから取得して下さい。");
			return null;
		}

		int targetIndex = index;

		for (int i = 0; i < m_TagTeamMax; i++)
		{
			if (m_TagTeamData[i].m_BossFlag == bossFlag)
			{
				if (index <= 0) return m_TagTeamData[i];
				index--;
			}
		}
		Debug.LogWarning("[RECEIVE_TAG_TEAM] Target data don't find. Target index[" + targetIndex + "] boss flg[" + bossFlag + "] max[" + m_TagTeamMax + "]");
		return null;
	}

	/// <summary>
	/// Same counting as the single-flag overload, but a team matches when its m_BossFlag lies in
	/// the inclusive range bossFlagStart to bossFlagEnd. For example, 1 to 3 matches flags 1, 2 and
	/// 3.
	/// </summary>
	public TagTeamParam GetTagTeamDataForBossFlagIndex(int bossFlagStart, int bossFlagEnd, int index)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_TAG_TEAM] == false)
		{
			Debug.LogWarning("[RECEIVE_TAG_TEAM] のデータを先にサーバーから取得して下さい。");
			return null;
		}

		int targetIndex = index;

		for (int i = 0; i < m_TagTeamMax; i++)
		{
			if (bossFlagStart <= m_TagTeamData[i].m_BossFlag && m_TagTeamData[i].m_BossFlag <= bossFlagEnd)
			{
				if (index <= 0) return m_TagTeamData[i];
				index--;
			}
		}
		Debug.LogWarning("[RECEIVE_TAG_TEAM] Target data don't find. Target index[" + targetIndex + "] boss flg[" + bossFlagStart + " - " + bossFlagEnd + "] max[" + m_TagTeamMax + "]");
		return null;
	}

	/// <summary>
	/// Ownership is read from the PerformanceInfo singleton's record, not from data held in this
	/// class. This class only gates the call on the RECEIVE_HAVE_PERFORMANCE flag. A null record
	/// counts as not owned.
	/// </summary>
	public bool IsHavePerformance(int performanceID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_HAVE_PERFORMANCE] == false)
		{
			Debug.LogWarning("[RECEIVE_HAVE_PERFORMANCE] のデータを先にサーバーから取得して下さい。");
			return false;
		}
		
		PerformanceInfoData	info = MonoSingleton<PerformanceInfo>.instance.GetData(performanceID);
		if (info == null)
		{
			return false;
		}
		return info.m_HaveFlag;
	}

	/// <summary>
	/// Same pattern as IsHavePerformance, but it uses the VoiceInfo singleton and the
	/// RECEIVE_HAVE_VOICE flag. A null record returns false.
	/// </summary>
	public bool IsHaveVoice(int voieceCharaID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_HAVE_VOICE] == false)
		{
			Debug.LogWarning("[RECEIVE_HAVE_VOICE] のデータを先にサーバーから取得して下さい。");
			return false;
		}

		VoiceInfoData	info = MonoSingleton<VoiceInfo>.instance.GetData(voieceCharaID);
		if (info == null)
		{
			return false;
		}
		return info.m_HaveFlag;
	}


	/// <summary>
	/// achievementID is used directly as the key or index into m_HaveAchievementData, with no
	/// search by ID field.
	/// </summary>
	public HaveAchievementParam GetHaveAchievementData(int achievementID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_HAVE_ACHIEVEMENT] == false)
		{
			Debug.LogWarning("[RECEIVE_HAVE_ACHIEVEMENT] のデータを先にサーバーから取得して下さい。");
			return null;
		}

		return m_HaveAchievementData[achievementID];
	}

	/// <summary>
	/// Searches the trivia entries by master ID (m_ID). GetTriviaDataForUserID searches the same
	/// array by m_UserTriviaID instead.
	/// </summary>
	public TriviaParam GetTriviaData(int triviaID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_HAVE_TRIVIA] == false)
		{
			Debug.LogWarning("[RECEIVE_HAVE_TRIVIA] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		
		for (int i = 0; i < m_TriviaDataMax; i++)
		{
			if (m_TriviaData[i].m_ID == triviaID)
			{
				return m_TriviaData[i];
			}
		}
		Debug.LogWarning("[RECEIVE_HAVE_TRIVIA] Target data don't find. Target id[" + triviaID + "] max[" + m_TriviaDataMax + "]");
		return null;
	}


	/// <summary>
	/// Matches on the per-user trivia ID, and the first matching entry wins.
	/// </summary>
	public TriviaParam GetTriviaDataForUserID(int userTriviaID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_HAVE_TRIVIA] == false)
		{
			Debug.LogWarning("[RECEIVE_HAVE_TRIVIA] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		
		for (int i = 0; i < m_TriviaDataMax; i++)
		{
			if (m_TriviaData[i].m_UserTriviaID == userTriviaID)
			{
				return m_TriviaData[i];
			}
		}
		Debug.LogWarning("[RECEIVE_HAVE_TRIVIA] Target data don't find. Target user id[" + userTriviaID + "] max[" + m_TriviaDataMax + "]");
		return null;
	}

	/// <summary>
	/// Positional access that returns null with a warning outside 0 to m_TriviaDataMax-1.
	/// </summary>
	public TriviaParam GetTriviaDataForIndex(int index)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_HAVE_TRIVIA] == false)
		{
			Debug.LogWarning("[RECEIVE_HAVE_TRIVIA] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		if (index < 0 || m_TriviaDataMax <= index)
		{
			Debug.LogWarning("Disable index. (" + index + ") max(" + m_TriviaDataMax + ")");
			return null;
		}
		
		return m_TriviaData[index];
	}


	/// <summary>
	/// The shop item getters each search their own array and are each gated by their own request
	/// flag. They match on m_ItemID and return the first hit, or null with a warning.
	/// </summary>
	public ShopItemParam GetShopItemSkillData(int skillID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_SHOP_ITEM_SKILL] == false)
		{
			Debug.LogWarning("[RECEIVE_SHOP_ITEM_SKILL] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		
		for (int i = 0; i < m_SISkillMax; i++)
		{
			if (m_SISkillData[i].m_ItemID == skillID)
			{
				return m_SISkillData[i];
			}
		}
		Debug.LogWarning("[RECEIVE_SHOP_ITEM_SKILL] Target data don't find. Target id[" + skillID + "] max[" + m_SISkillMax + "]");
		return null;
	}

	/// <summary>
	/// Looks up performance shop items by m_ItemID in m_SIPerformanceData.
	/// </summary>
	public ShopItemParam GetShopItemPerformanceData(int performanceID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_SHOP_ITEM_PERFORMANCE] == false)
		{
			Debug.LogWarning("[RECEIVE_SHOP_ITEM_PERFORMANCE] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		
		for (int i = 0; i < m_SIPerformanceMax; i++)
		{
			if (m_SIPerformanceData[i].m_ItemID == performanceID)
			{
				return m_SIPerformanceData[i];
			}
		}
		Debug.LogWarning("[RECEIVE_SHOP_ITEM_PERFORMANCE] Target data don't find. Target id[" + performanceID + "] max[" + m_SIPerformanceMax + "]");
		return null;
	}

	/// <summary>
	/// Looks up voice shop items by m_ItemID in m_SIVoiceData.
	/// </summary>
	public ShopItemParam GetShopItemVoiceData(int voiceID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_SHOP_ITEM_VOICE] == false)
		{
			Debug.LogWarning("[RECEIVE_SHOP_ITEM_VOICE] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		
		for (int i = 0; i < m_SIVoiceMax; i++)
		{
			if (m_SIVoiceData[i].m_ItemID == voiceID)
			{
				return m_SIVoiceData[i];
			}
		}
		Debug.LogWarning("[RECEIVE_SHOP_ITEM_VOICE] Target data don't find. Target id[" + voiceID + "] max[" + m_SIVoiceMax + "]");
		return null;
	}

	/// <summary>
	/// Looks up consumable shop items by m_ItemID in m_SIConsumeItemData.
	/// </summary>
	public ShopItemParam GetShopItemConsumeItemData(int itemID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_SHOP_ITEM_CONSUME_ITEM] == false)
		{
			Debug.LogWarning("[RECEIVE_SHOP_ITEM_CONSUME_ITEM] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		
		for (int i = 0; i < m_SIConsumeItemMax; i++)
		{
			if (m_SIConsumeItemData[i].m_ItemID == itemID)
			{
				return m_SIConsumeItemData[i];
			}
		}
		Debug.LogWarning("[RECEIVE_SHOP_ITEM_CONSUME_ITEM] Target data don't find. Target id[" + itemID + "] max[" + m_SIConsumeItemMax + "]");
		return null;
	}

	/// <summary>
	/// Looks up parts shop items by m_ItemID in m_SIPartsData.
	/// </summary>
	public ShopItemParam GetShopItemPartsData(int partsID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_SHOP_ITEM_PARTS] == false)
		{
			Debug.LogWarning("[RECEIVE_SHOP_ITEM_PARTS] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		
		for (int i = 0; i < m_SIPartsMax; i++)
		{
			if (m_SIPartsData[i].m_ItemID == partsID)
			{
				return m_SIPartsData[i];
			}
		}
		Debug.LogWarning("[RECEIVE_SHOP_ITEM_PARTS] Target data don't find. Target id[" + partsID + "] max[" + m_SIPartsMax + "]");
		return null;
	}

	/// <summary>
	/// Money items are fetched by position rather than by ID, and an out-of-range index returns
	/// null.
	/// </summary>
	public ShopItemParam GetShopItemMoneyData(int index)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_SHOP_ITEM_MONEY] == false)
		{
			Debug.LogWarning("[RECEIVE_SHOP_ITEM_MONEY] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		if (index < 0 || m_SIMoneyMax <= index)
		{
			Debug.LogWarning("[RECEIVE_SHOP_ITEM_MONEY] Target data don't find. Target idx[" + index + "] max[" + m_SIMoneyMax + "]");
			return null;
		}

		return m_SIMoneyData[index];
	}


	/// <summary>
	/// Returns the first set item whose m_ID equals id, or null with a warning.
	/// </summary>
	public SetItemParam GetSetItemData(int id)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_SET_ITEM] == false)
		{
			Debug.LogWarning("[RECEIVE_SET_ITEM] のデータを先にサーバーから取得して下さい。");
			return null;
		}

		for (int i = 0; i < m_SetItemMax; i++)
		{
			if (m_SetItemData[i].m_ID == id)
			{
				return m_SetItemData[i];
			}
		}
		Debug.LogWarning("[RECEIVE_SET_ITEM] Target data don't find. id[" + id + "] max[" + m_SetItemMax + "]");
		return null;
	}

	/// <summary>
	/// Positional access into m_SetItemData that returns null with a warning outside 0 to
	/// m_SetItemMax-1.
	/// </summary>
	public SetItemParam GetSetItemDataForIndex(int index)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_SET_ITEM] == false)
		{
			Debug.LogWarning("[RECEIVE_SET_ITEM] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		if (index < 0 || m_SetItemMax <= index)
		{
			Debug.LogWarning("[RECEIVE_SET_ITEM] Target data don't find. Target idx[" + index + "] max[" + m_SetItemMax + "]");
			return null;
		}

		return m_SetItemData[index];
	}

	/// <summary>
	/// Returns the index-th set item, in array order, whose m_SaleType equals saleType. Because the
	/// test is count &lt;= 0, a negative index returns the first match. The warning logs both the
	/// requested index and the count left over.
	/// </summary>
	public SetItemParam GetSetItemDataForIndex(int saleType, int index)
	{
		if(m_EnableFlag[(int)DefaultRequest.RECEIVE_SET_ITEM] == false)
		{
			Debug.LogWarning("[RECEIVE_SET_ITEM] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		
		int count = index;
		for(int i = 0; i < m_SetItemMax; i++)
		{
			if(m_SetItemData[i].m_SaleType == saleType)
			{
				if(count <= 0)
				{
					return m_SetItemData[i];
				}
				count--;
			}
		}
		Debug.LogWarning("[RECEIVE_SET_ITEM] Target data don't find. sale["
			+ saleType + "] index[" + index + "] count[" + count + "] max[" + m_SetItemMax + "]");


		return null;
	}

	/// <summary>
	/// Returns null without a warning when RECEIVE_TECHNIC_LIST is clear.
	/// </summary>
	public SkillDisciplineParam GetSkillDisciplineData()
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_TECHNIC_LIST] == false)
		{
			return null;
		}
		return m_SkillDisciplineData;
	}

	/// <summary>
	/// Gated on the TRANSMIT_PLAY_GACHA flag rather than a RECEIVE flag, and returns the single
	/// stored result object.
	/// </summary>
	public GetGachaParam GetGachaData()
	{
		if (m_EnableFlag[(int)DefaultRequest.TRANSMIT_PLAY_GACHA] == false)
		{
			Debug.LogWarning("[TRANSMIT_PLAY_GACHA] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		return m_GetGachaData;
	}

	/// <summary>
	/// Returns the stored extra reward result only while TRANSMIT_GET_EXTRA_REWARD is set. It
	/// shares the GetGachaParam type with the gacha result.
	/// </summary>
	public GetGachaParam GetExtraRewardData()
	{
		if (m_EnableFlag[(int)DefaultRequest.TRANSMIT_GET_EXTRA_REWARD] == false)
		{
			Debug.LogWarning("[TRANSMIT_GET_EXTRA_REWARD] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		return m_GetExtraRewardData;
	}

	/// <summary>
	/// Returns the stored card reward result only while TRANSMIT_GET_CARD_REWARD is set.
	/// </summary>
	public GetGachaParam GetCardRewardData()
	{
		if (m_EnableFlag[(int)DefaultRequest.TRANSMIT_GET_CARD_REWARD] == false)
		{
			Debug.LogWarning("[TRANSMIT_GET_CARD_REWARD] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		return m_GetCardRewardData;
	}

	/// <summary>
	/// Returns the stored GPS check result only while TRANSMIT_CHECK_GPS is set.
	/// </summary>
	public GetGpsParam GetGpsData()
	{
		if (m_EnableFlag[(int)DefaultRequest.TRANSMIT_CHECK_GPS] == false)
		{
			Debug.LogWarning("[TRANSMIT_CHECK_GPS] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		return m_GetGpsData;
	}

	/// <summary>
	/// Either serial-code request flag is enough, because both requests share the single
	/// m_GetSerialData result.
	/// </summary>
	public GetSerialParam GetSerialData()
	{
		if (m_EnableFlag[(int)DefaultRequest.TRANSMIT_CHECK_SERIAL_CODE] == false &&
		    m_EnableFlag[(int)DefaultRequest.TRANSMIT_CHECK_SHARE_SERIAL_CODE] == false)
		{
			Debug.LogWarning("[TRANSMIT_CHECK_SERIAL_CODE]か[TRANSMIT_CHECK_SHARE_SERIAL_CODE] のデータを先にサーバーから取得して下さい。");
			return null;
		}
		return m_GetSerialData;
	}

	/// <summary>
	/// Empties the version, text and texture before dropping the reference. Any other holder of the
	/// same object therefore sees the cleared values rather than stale ones. If m_PolicyData is
	/// already null, nothing happens.
	/// </summary>
	public void ClearPolicyData()
	{
		if (m_PolicyData != null)
		{
			m_PolicyData.m_Version = 0;
			m_PolicyData.m_Text    = string.Empty;
			m_PolicyData.m_Texture = null;
			m_PolicyData           = null;
		}
	}

	/// <summary>
	/// Drops the alert texture from the game setting object first, then releases the whole
	/// m_GameSettingData reference.
	/// </summary>
	public void ClearAlertData()
	{
		if (m_GameSettingData != null)
		{
			m_GameSettingData.m_AlertTexture = null;
			m_GameSettingData = null;
		}
	}


	/// <summary>
	/// Resets the mail counters and page index and drops the array. It clears both the init and
	/// enable flags for RECEIVE_MAIL, so ReadMail, ReceiveMail and DeleteMail log a warning and
	/// return false until that flag is set again.
	/// </summary>
	public void ClearMailData()
	{
		m_TotalMainMax= 0;
		m_PageIndex   = 0;
		m_MailMax     = 0;
		m_MailData    = null;
		m_InitFlag[(int)DefaultRequest.RECEIVE_MAIL] = false;
		m_EnableFlag[(int)DefaultRequest.RECEIVE_MAIL] = false;
	}
	
	/// <summary>
	/// Marks the first mail with a matching ID as no longer new, locally only, and returns true.
	/// The search covers the first m_TotalMainMax slots.
	/// </summary>
	public bool ReadMail(int mailID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_MAIL] == false)
		{
			Debug.LogWarning("[RECEIVE_MAIL] のデータを先にサーバーから取得して下さい。");
			return false;
		}

		for (int i = 0; i < m_TotalMainMax; i++)
		{
			if (m_MailData[i].m_ID == mailID)
			{
				m_MailData[i].m_New = false;
				return true;
			}
		}
		Debug.LogWarning("[RECEIVE_MAIL] Target data don't find. Target mail id[" + mailID + "] max[" + m_TotalMainMax + "]");

		return false;
	}
	
	/// <summary>
	/// Sets m_Received on the first mail with a matching ID and returns true; an unknown ID returns
	/// false with a warning.
	/// </summary>
	public bool ReceiveMail(int mailID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_MAIL] == false)
		{
			Debug.LogWarning("[RECEIVE_MAIL] のデータを先にサーバーから取得して下さい。");
			return false;
		}

		for (int i = 0; i < m_TotalMainMax; i++)
		{
			if (m_MailData[i].m_ID == mailID)
			{
				m_MailData[i].m_Received = true;
				return true;
			}
		}
		Debug.LogWarning("[RECEIVE_MAIL] Target data don't find. Target mail id[" + mailID + "] max[" + m_TotalMainMax + "]");

		return false;
	}
	
	/// <summary>
	/// Removes a mail by shifting every later slot down by one, clearing the last used slot and
	/// decrementing m_TotalMainMax. The array length stays the same. For example, with 4 mails and
	/// a deletion at slot 1, slots 2 and 3 move to 1 and 2, slot 3 becomes null and the count
	/// becomes 3.
	/// </summary>
	public bool DeleteMail(int mailID)
	{
		if (m_EnableFlag[(int)DefaultRequest.RECEIVE_MAIL] == false)
		{
			Debug.LogWarning("[RECEIVE_MAIL] のデータを先にサーバーから取得して下さい。");
			return false;
		}

		for (int i = 0; i < m_TotalMainMax; i++)
		{
			if (m_MailData[i].m_ID == mailID)
			{
				m_MailData[i] = null;
				for (int k = i+1; k < m_TotalMainMax; k++)
				{
					m_MailData[k-1] = m_MailData[k];
				}
				m_MailData[m_TotalMainMax-1] = null;
				m_TotalMainMax--;

				return true;
			}
		}
		Debug.LogWarning("[RECEIVE_MAIL] Target data don't find. Target mail id[" + mailID + "] max[" + m_TotalMainMax + "]");

		return false;
	}
	
	

	/// <summary>
	/// Rebuilds the received login bonus items from the current network response and returns the
	/// item count, which is 0 when the response has no LoginBonus key. All four fields are reset
	/// first, so an earlier parse never survives a response that lacks the key.
	/// </summary>
	public int AnalyzeLoginBonusGetItem()
	{
		m_LoginBonusGetItemMax       = 0;
		m_LoginBonusGetItemData      = null;
		m_LoginBonusGetItemKindNum   = 0;
		m_LoginBonusGetItemBonusID   = null;
		
		// 取得アイテムデータがあれば保存する
		string	getItemCntName = "LoginBonus";
		
		MonoSingleton<NetworkUtility>.instance.DebugLogData();
		JsonData	getItemData    = JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
		if (MenuCommon.IsJsonDataContainsKey(getItemData, getItemCntName) == true)
		{
			// LoginBonus is read as an array of groups, each an array of items. Each group counts
			// toward m_LoginBonusGetItemKindNum.
			m_LoginBonusGetItemKindNum = getItemData[getItemCntName].Count;
			
			// The first pass only sums the group sizes, so the flat array can be allocated once.
			// For example, groups [[a, b], [c]] give a kind count of 2 and a total of 3.
			m_LoginBonusGetItemMax = 0;
			for (int k = 0; k < m_LoginBonusGetItemKindNum; k++)
			{
				m_LoginBonusGetItemMax += getItemData[getItemCntName][k].Count;
			}
			
			int indexCnt = 0;
			m_LoginBonusGetItemData    = new LoginBonusGetItemParam[m_LoginBonusGetItemMax];
			m_LoginBonusGetItemBonusID = new int[m_LoginBonusGetItemKindNum];
			
			// The second pass fills the flat array in group order using the running indexCnt. With
			// [[a, b], [c]], a, b and c land in slots 0, 1 and 2.
			for (int k = 0; k < m_LoginBonusGetItemKindNum; k++)
			{
				for (int j = 0, max = getItemData[getItemCntName][k].Count; j < max; j++)
				{
					m_LoginBonusGetItemData[indexCnt] = new LoginBonusGetItemParam();
					
					string			getItemType          = (string)getItemData[getItemCntName][k][j]["item_type"];
					int				getItemID            = (int)getItemData[getItemCntName][k][j]["item_id"];
					// The item kind is derived from both the type string and the item ID, so the
					// ID must be read before the kind is computed.
					eItemKind		getItemKind          = GetItemKind(getItemType, getItemID);
					
					m_LoginBonusGetItemData[indexCnt].m_BonusID     = (int)getItemData[getItemCntName][k][j]["login_bonus_id"];
					m_LoginBonusGetItemData[indexCnt].m_SeatID      = (int)getItemData[getItemCntName][k][j]["sheet_id"];
					m_LoginBonusGetItemData[indexCnt].m_StampID     = (int)getItemData[getItemCntName][k][j]["stamp_id"];
					m_LoginBonusGetItemData[indexCnt].m_TotalDay    = (int)getItemData[getItemCntName][k][j]["total_login_count"];
					m_LoginBonusGetItemData[indexCnt].m_ItemKind    = getItemKind;
					m_LoginBonusGetItemData[indexCnt].m_ItemID      = getItemID;
					m_LoginBonusGetItemData[indexCnt].m_ItemValue   = (int)getItemData[getItemCntName][k][j]["value"];
					
					// This runs for every item, so each group's slot ends up holding the bonus ID
					// of that group's last item. An empty group leaves its slot at 0.
					m_LoginBonusGetItemBonusID[k] = m_LoginBonusGetItemData[indexCnt].m_BonusID;
					
					indexCnt++;
				}
			}
		}
		
		return m_LoginBonusGetItemMax;
	}

	/// <summary>
	/// Re-evaluates every mission card against nowDate. A card is enabled only when it is not
	/// finished and nowDate lies between m_StartTime and m_EndTime inclusive. The method returns
	/// the ID of the last such card in array order, or 0 if none qualifies.
	/// </summary>
	public int CheckEnableMissionCard (DateTime nowDate)
	{
		m_PlayMissionCardID = 0;
		for (int i = 0; i < m_MissionCardMax; i++) {
			MissionCardParam prm = m_MissionCardData[i];
			prm.m_IsEnable = false;
			if (prm.m_IsFinish)continue;
			// Cards that have not started or have already ended keep the false set just above.
			if (nowDate < prm.m_StartTime)continue;
			if (prm.m_EndTime < nowDate)continue;
			prm.m_IsEnable = true;
			m_PlayMissionCardID = prm.m_ID;
		}

		return m_PlayMissionCardID;
	}



	/// <summary>
	/// Records one purchase of setID by raising the group purchase count of every set item in the
	/// sale group, and the item's own count where the ID matches. It then recomputes each entry's
	/// purchasable flag. It returns false once any entry in the group has reached its group limit,
	/// and true otherwise, including when no entry belongs to the group.
	/// </summary>
	public bool AddSetItemGroupBuyCount(int group, int setID)
	{
		if(m_EnableFlag[(int)DefaultRequest.RECEIVE_SET_ITEM] == false)
		{
			Debug.LogWarning("[RECEIVE_SET_ITEM] のデータを先にサーバーから取得して下さい。");
			return false;
		}

		bool purchaseFlag = true;

		for(int i = 0; i < m_SetItemMax; i++)
		{
			if(m_SetItemData[i].m_SaleGroupID == group)
			{
				// Every set in the group counts the purchase, so each one carries its own copy of
				// the shared group total that is compared against its own limit.
				m_SetItemData[i].m_GroupPurchaseCount++;
				if(m_SetItemData[i].m_ID == setID)
				{
					m_SetItemData[i].m_PurchaseCount++;
				}

				bool ivalidFlag = true;
				// For example, with a group limit of 3, a third purchase in the group turns every
				// entry off. Entries never bought get m_DisableFlag true, while the bought entry
				// with m_PurchaseCount 1 stays listed with m_DisableFlag false.
				if(m_SetItemData[i].m_GroupPurchaseCount >= m_SetItemData[i].m_GroupPurchaseLimitCount)
				{
					// カウントの消化によって購入できなくなる
					ivalidFlag = false;

					// 同じセットグループのセットが他にも購入できるかチェック
					purchaseFlag = false;

					// カウントが０回なら販売リストから削除
					if(m_SetItemData[i].m_PurchaseCount <= 0)
					{
						m_SetItemData[i].m_DisableFlag = true;
					}
					else
					{// 残りカウントがある場合
						m_SetItemData[i].m_DisableFlag = false;
					}
				}

				// An entry also becomes unpurchasable when its own count reaches its individual
				// limit, even while the group still has room. That case does not change the return
				// value.
				if(m_SetItemData[i].m_PurchaseCount >= m_SetItemData[i].m_PurchaseLimitCount)
				{
					ivalidFlag = false;
				}
				m_SetItemData[i].m_PurchaseFlag = ivalidFlag;
			}
		}

		// 同じグループのセットがまだ購入可能なら
		if(purchaseFlag)
		{
			return true;
		}
		else
		{// 購入不能
			return false;
		}
	}



}
