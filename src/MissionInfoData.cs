/*
 * Holds one mission's definition and progress as plain public fields, and tests battle values
 * against its conditions. Each condition pairs a threshold with an eCondSign comparison, and each
 * IsCondition method reports whether one given value meets one condition. The ID-list checks
 * accept any ID when their count field is zero or less. GetConditionParameterCount and
 * GetConditionParameterCount2 turn a parameter total into how many times its threshold is met. The
 * attribute and level checks look the skill up through the SkillInfo singleton's GetData; the
 * other checks use only the fields and their argument.
 */
using UnityEngine;

public class MissionInfoData
{
	public enum eCondParameter
	{
		NON,
		GET_WRESTLER_POINT,
		LAST_STAMINA,
		USE_SPECIAL,
		USE_REVERSAL,
		USE_ALL,
		RESTORE_SKILL_PLAYER,
		RESTORE_SKILL_ENEMY,
		RESTORE_SKILL_BOTH,
		ATTACK_DAMAGE,
		ESCAPE_PLAYER,
		ESCAPE_ENEMY,
		EQUIP_PERFORMANCE_PLAYER,
		EQUIP_PERFORMANCE_ENEMY,
		EQUIP_VOICE_PLAYER,
		EQUIP_VOICE_ENEMY,
		USE_SPECIAL_PERFECT,
		USE_SPECIAL_GOOD,
		USE_SPECIAL_MISS,
		TOTAL_USE_SPECIAL,
		TOTAL_RESTORE_SKILL_PLAYER,
		TOTAL_ESCAPE_PLAYER,
		SUPER_ATTACK_PLAYER,
		SUPER_ATTACK_ENEMY,
		MAX
	}

	/// <summary>
	/// Each sign compares the tested value against the threshold, so LESS_THAN means the value is
	/// below it. NON and MAX match no case in the switches below, so checks using them return
	/// false, except IsConditionCountTechnic, which treats NON as "used at least once".
	/// </summary>
	public enum eCondSign
	{
		NON,
		EQUAL,
		LESS_THAN,
		MORE_THAN,
		OR_LESS,
		OR_MORE,
		NOT_EQUAL,
		MAX,
		NOT_SPECIFIED = NON,	// no count rule
	}

	public enum eCondTechnic
	{
		NON,
		ATTACK,
		FINISH,
		DAMAGE,
		EQUIP,
		FINISH_SPECIAL,
		FINISH_REVERSE,
		FINISH_FAVORITE,
		TOTAL_ATTACK,
		TOTAL_DAMAGE,
		MAX
	}

	public int m_Id;

	public string m_Title;

	public string m_Description;

	public int m_Stage;

	public BattleConst.eFightMode m_PlayMode;

	public UserData.eMatch m_Match;

	public bool m_IsWin;

	public bool m_IsLose;

	public bool m_IsExhaust;

	public bool m_IsEndure;

	public int m_WrestlerFileId;

	public int m_WrestlerSubId;

	public eCondParameter m_ParameterCriteria;

	/// <summary>
	/// Threshold and sign read by IsConditionParameter and GetConditionParameterCount; the second
	/// set below serves the methods ending in 2 the same way.
	/// </summary>
	public int m_ParameterValue;

	public eCondSign m_ParameterSign;

	public eCondParameter m_ParameterCriteria2;

	public int m_ParameterValue2;

	public eCondSign m_ParameterSign2;

	public eCondTechnic m_TechnicCriteria;

	/// <summary>
	/// A negative value turns the attribute check off so every skill passes; only EQUAL and
	/// NOT_EQUAL in m_TechnicAttributeSign are evaluated.
	/// </summary>
	public BattleConst.eAttackAttribute m_TechnicAttribute;

	public eCondSign m_TechnicAttributeSign;

	/// <summary>
	/// -1 or less means any skill passes; otherwise this is compared with the skill's SkillRange.
	/// </summary>
	public int m_TechnicLevel;

	public eCondSign m_TechnicLevelSign;

	/// <summary>
	/// -1 or less means any power passes.
	/// </summary>
	public int m_TechnicPower;

	public eCondSign m_TechnicPowerSign;

	/// <summary>
	/// -1 or less, or a NON sign, reduces the count check to "used at least once".
	/// </summary>
	public int m_TechnicCount;

	public eCondSign m_TechnicCountSign;

	/// <summary>
	/// Allowed IDs for the ID checks. Only the first entries, up to the matching Num field, are
	/// read, so each Num must not exceed its array's length.
	/// </summary>
	public int[] m_TechnicCardMissionConditionSetId;

	public int[] m_EditCardMissionConditionSetId;

	public int[] m_WrestlerCardMissionConditionSetId;

	public int[] m_Parameter1CardMissionConditionSetId;

	public int[] m_Parameter2CardMissionConditionSetId;

	/// <summary>
	/// Zero or less means the matching list is ignored and every ID passes.
	/// </summary>
	public int m_TechnicCardMissionConditionSetIdNum;

	public int m_EditCardMissionConditionSetIdNum;

	public int m_WrestlerCardMissionConditionSetIdNum;

	public int m_Parameter1CardMissionConditionSetIdNum;

	public int m_Parameter2CardMissionConditionSetIdNum;

	public bool m_IsNowBattleCondComplete;

	public int m_ClearCondCount;

	public int m_ClearSkillCondCount;

	public int m_ClearParam1CondCount;

	public int m_ClearParam2CondCount;

	public int m_CardMissionID;

	public int m_CardPartID;

	public int m_TargetTimes;

	public int m_AchieveTimes;

	public bool m_IsComplete;

	public bool m_IsNewComplete;

	/// <summary>
	/// Returns false for a NON or MAX sign whatever the value. Example: OR_MORE with threshold 3
	/// accepts 3 and 10 but rejects 2.
	/// </summary>
	public bool IsConditionParameter(int value)
	{
		switch (m_ParameterSign)
		{
		case eCondSign.EQUAL:
			if (value == m_ParameterValue)
			{
				return true;
			}
			break;
		case eCondSign.LESS_THAN:
			if (value < m_ParameterValue)
			{
				return true;
			}
			break;
		case eCondSign.MORE_THAN:
			if (value > m_ParameterValue)
			{
				return true;
			}
			break;
		case eCondSign.OR_LESS:
			if (value <= m_ParameterValue)
			{
				return true;
			}
			break;
		case eCondSign.OR_MORE:
			if (value >= m_ParameterValue)
			{
				return true;
			}
			break;
		case eCondSign.NOT_EQUAL:
			if (value != m_ParameterValue)
			{
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Same comparison as IsConditionParameter, against the second threshold and sign.
	/// </summary>
	public bool IsConditionParameter2(int value)
	{
		switch (m_ParameterSign2)
		{
		case eCondSign.EQUAL:
			if (value == m_ParameterValue2)
			{
				return true;
			}
			break;
		case eCondSign.LESS_THAN:
			if (value < m_ParameterValue2)
			{
				return true;
			}
			break;
		case eCondSign.MORE_THAN:
			if (value > m_ParameterValue2)
			{
				return true;
			}
			break;
		case eCondSign.OR_LESS:
			if (value <= m_ParameterValue2)
			{
				return true;
			}
			break;
		case eCondSign.OR_MORE:
			if (value >= m_ParameterValue2)
			{
				return true;
			}
			break;
		case eCondSign.NOT_EQUAL:
			if (value != m_ParameterValue2)
			{
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Counts how many thresholds fit in the value by subtracting the threshold after each match
	/// until the check fails. Example: OR_MORE with threshold 3 and value 10 passes at 10, 7 and 4,
	/// fails at 1, giving 3. MORE_THAN subtracts threshold plus one: threshold 3, value 10 passes
	/// at 10 and 6, fails at 2, giving 2.
	/// </summary>
	public int GetConditionParameterCount(int value)
	{
		int count = 0;
		for (int rest = value; this.IsConditionParameter(rest); )
		{
			count++;
			if (m_ParameterSign == eCondSign.EQUAL && m_ParameterValue != 0)
			{
				// With EQUAL the value becomes zero after one step, so this yields 1; a zero
				// threshold counts once and stops.
				rest -= m_ParameterValue;
				continue;
			}
			if (m_ParameterSign == eCondSign.OR_MORE && m_ParameterValue > 0)
			{
				// A threshold of zero or less never lowers the value, so OR_MORE with such a
				// threshold counts once and stops.
				rest -= m_ParameterValue;
				continue;
			}
			if (m_ParameterSign == eCondSign.MORE_THAN)
			{
				rest -= m_ParameterValue + 1;
				continue;
			}
			// LESS_THAN, OR_LESS and NOT_EQUAL, and the zero-threshold cases above, count at most
			// one match.
			break;
		}
		return count;
	}

	/// <summary>
	/// Same counting as GetConditionParameterCount, driven by the second threshold and sign.
	/// </summary>
	public int GetConditionParameterCount2(int value)
	{
		int count = 0;
		for (int rest = value; this.IsConditionParameter2(rest); )
		{
			count++;
			if (m_ParameterSign2 == eCondSign.EQUAL && m_ParameterValue2 != 0)
			{
				rest -= m_ParameterValue2;
				continue;
			}
			if (m_ParameterSign2 == eCondSign.OR_MORE && m_ParameterValue2 > 0)
			{
				rest -= m_ParameterValue2;
				continue;
			}
			if (m_ParameterSign2 == eCondSign.MORE_THAN)
			{
				rest -= m_ParameterValue2 + 1;
				continue;
			}
			break;
		}
		return count;
	}

	public bool IsConditionAttributeTechnic(int skillID)
	{
		// A negative attribute means no attribute rule, so every skill passes without a skill
		// lookup.
		if ((int)m_TechnicAttribute <= -1)
		{
			return true;
		}
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillID);
		switch (m_TechnicAttributeSign)
		{
		case eCondSign.EQUAL:
			if (data.AttackAttribute == m_TechnicAttribute)
			{
				return true;
			}
			break;
		// Ordering signs are not evaluated for attributes: each one logs a warning and the check
		// fails.
		case eCondSign.LESS_THAN:
			Debug.LogWarning("Disable mission skill attribute cond : mission id[" + m_Id + "] skill id[" + skillID + "] sign[" + m_TechnicAttributeSign + "]");
			break;
		case eCondSign.MORE_THAN:
			Debug.LogWarning("Disable mission skill attribute cond : mission id[" + m_Id + "] skill id[" + skillID + "] sign[" + m_TechnicAttributeSign + "]");
			break;
		case eCondSign.OR_LESS:
			Debug.LogWarning("Disable mission skill attribute cond : mission id[" + m_Id + "] skill id[" + skillID + "] sign[" + m_TechnicAttributeSign + "]");
			break;
		case eCondSign.OR_MORE:
			Debug.LogWarning("Disable mission skill attribute cond : mission id[" + m_Id + "] skill id[" + skillID + "] sign[" + m_TechnicAttributeSign + "]");
			break;
		case eCondSign.NOT_EQUAL:
			if (data.AttackAttribute != m_TechnicAttribute)
			{
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Compares the skill's SkillRange, read through SkillInfo, with m_TechnicLevel. With a
	/// non-negative level, a NON sign fails every skill.
	/// </summary>
	public bool IsConditionLevelTechnic(int skillID)
	{
		if (m_TechnicLevel <= -1)
		{
			return true;
		}
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillID);
		switch (m_TechnicLevelSign)
		{
		case eCondSign.EQUAL:
			if (data.SkillRange == m_TechnicLevel)
			{
				return true;
			}
			break;
		case eCondSign.LESS_THAN:
			if (data.SkillRange < m_TechnicLevel)
			{
				return true;
			}
			break;
		case eCondSign.MORE_THAN:
			if (data.SkillRange > m_TechnicLevel)
			{
				return true;
			}
			break;
		case eCondSign.OR_LESS:
			if (data.SkillRange <= m_TechnicLevel)
			{
				return true;
			}
			break;
		case eCondSign.OR_MORE:
			if (data.SkillRange >= m_TechnicLevel)
			{
				return true;
			}
			break;
		case eCondSign.NOT_EQUAL:
			if (data.SkillRange != m_TechnicLevel)
			{
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Takes the power value as its argument, so unlike the attribute and level checks it does no
	/// skill lookup.
	/// </summary>
	public bool IsConditionPowerTechnic(int skillPower)
	{
		if (m_TechnicPower <= -1)
		{
			return true;
		}
		switch (m_TechnicPowerSign)
		{
		case eCondSign.EQUAL:
			if (skillPower == m_TechnicPower)
			{
				return true;
			}
			break;
		case eCondSign.LESS_THAN:
			if (skillPower < m_TechnicPower)
			{
				return true;
			}
			break;
		case eCondSign.MORE_THAN:
			if (skillPower > m_TechnicPower)
			{
				return true;
			}
			break;
		case eCondSign.OR_LESS:
			if (skillPower <= m_TechnicPower)
			{
				return true;
			}
			break;
		case eCondSign.OR_MORE:
			if (skillPower >= m_TechnicPower)
			{
				return true;
			}
			break;
		case eCondSign.NOT_EQUAL:
			if (skillPower != m_TechnicPower)
			{
				return true;
			}
			break;
		}
		return false;
	}

	public bool IsConditionCountTechnic(int count)
	{
		// With no count rule the technique only has to be used at all: a count of 0 fails, and 1
		// or more passes.
		if (m_TechnicCount <= -1 || m_TechnicCountSign == eCondSign.NON)
		{
			return (count > 0) ? true : false;
		}
		switch (m_TechnicCountSign)
		{
		case eCondSign.EQUAL:
			if (count == m_TechnicCount)
			{
				return true;
			}
			break;
		case eCondSign.LESS_THAN:
			if (count < m_TechnicCount)
			{
				return true;
			}
			break;
		case eCondSign.MORE_THAN:
			if (count > m_TechnicCount)
			{
				return true;
			}
			break;
		case eCondSign.OR_LESS:
			if (count <= m_TechnicCount)
			{
				return true;
			}
			break;
		case eCondSign.OR_MORE:
			if (count >= m_TechnicCount)
			{
				return true;
			}
			break;
		case eCondSign.NOT_EQUAL:
			if (count != m_TechnicCount)
			{
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Linear scan: with an empty list every skill ID passes; otherwise the ID must appear among
	/// the first m_TechnicCardMissionConditionSetIdNum entries.
	/// </summary>
	public bool IsConditionIDTechnic(int skillID)
	{
		if (m_TechnicCardMissionConditionSetIdNum <= 0)
		{
			return true;
		}
		for (int i = 0; i < m_TechnicCardMissionConditionSetIdNum; i++)
		{
			if (skillID == m_TechnicCardMissionConditionSetId[i])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same list rule as IsConditionIDTechnic, applied to parts IDs and the Edit list.
	/// </summary>
	public bool IsConditionIDParts(int partsID)
	{
		if (m_EditCardMissionConditionSetIdNum <= 0)
		{
			return true;
		}
		for (int i = 0; i < m_EditCardMissionConditionSetIdNum; i++)
		{
			if (partsID == m_EditCardMissionConditionSetId[i])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same list rule, applied to wrestler IDs.
	/// </summary>
	public bool IsConditionIDWrestler(int wrestlerID)
	{
		if (m_WrestlerCardMissionConditionSetIdNum <= 0)
		{
			return true;
		}
		for (int i = 0; i < m_WrestlerCardMissionConditionSetIdNum; i++)
		{
			if (wrestlerID == m_WrestlerCardMissionConditionSetId[i])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same list rule, applied to the first parameter's ID list.
	/// </summary>
	public bool IsConditionIDParameter1(int parameter)
	{
		if (m_Parameter1CardMissionConditionSetIdNum <= 0)
		{
			return true;
		}
		for (int i = 0; i < m_Parameter1CardMissionConditionSetIdNum; i++)
		{
			if (parameter == m_Parameter1CardMissionConditionSetId[i])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same list rule, applied to the second parameter's ID list.
	/// </summary>
	public bool IsConditionIDParameter2(int parameter)
	{
		if (m_Parameter2CardMissionConditionSetIdNum <= 0)
		{
			return true;
		}
		for (int i = 0; i < m_Parameter2CardMissionConditionSetIdNum; i++)
		{
			if (parameter == m_Parameter2CardMissionConditionSetId[i])
			{
				return true;
			}
		}
		return false;
	}
}
