/*
 * @file	RegulationBattleData.cs
 * @brief	レギュレーションバトル1件分の情報 (regulation_battle_param.txt の "RegulationBattle")
 */

using System;
using LitJson;

/// <summary>
/// One regulation battle: the series event it belongs to, the limits it puts on the skill set
/// (level, discipline, skill count, per attribute and per skill level, total attack), and the
/// items it asks for (parts, skills, performances, voices).
/// </summary>
public class RegulationBattleData
{
	// 属性ごとの技数制限の数 (打撃・関節・投げ), 技レベルごとの技数制限の数.
	public const int REVISE_SKILL_ATTRIBUTE_NUM = 3;
	public const int REVISE_SKILL_LEVEL_NUM = 6;

	public int		EventID;					// シリーズイベントID
	public string	Name;						// 名前
	public int		ReviseLevel;				// レベル上限
	public int		ReviseSkillDiscipline;		// 技の鍛錬上限
	public int		ReviseSkillCount;			// 技数上限
	public int		AttackTotal;				// 攻撃力合計の上限
	public int[]	ReviseSkillCountAttribute;	// 属性ごとの技数上限 (0 以下は制限なし)
	public int[]	ReviseSkillCountLevel;		// 技レベルごとの技数上限 (0 以下は制限なし)
	public int[]	ConditionParts;				// 条件: パーツID
	public int[]	ConditionPartsCategory;		// 条件: パーツカテゴリ (BattleConst.eEditPartsCategory)
	public int[]	ConditionSkill;				// 条件: 技ID
	public int[]	ConditionPerformance;		// 条件: 演出ID
	public int[]	ConditionVoice;				// 条件: ボイスID
	public DateTime	m_StartTime;				// 開始時刻
	public DateTime	m_EndTime;					// 終了時刻

	public RegulationBattleData()
	{
		EventID = 0;
		Name = string.Empty;
		ReviseLevel = 0;
		ReviseSkillDiscipline = 0;
		ReviseSkillCount = 0;
		AttackTotal = 0;
		ReviseSkillCountAttribute = new int[REVISE_SKILL_ATTRIBUTE_NUM];
		ReviseSkillCountLevel = new int[REVISE_SKILL_LEVEL_NUM];
		ConditionParts = new int[0];
		ConditionPartsCategory = new int[0];
		ConditionSkill = new int[0];
		ConditionPerformance = new int[0];
		ConditionVoice = new int[0];
		m_StartTime = new DateTime();
		m_EndTime = new DateTime();
	}

	/// <summary>
	/// JSONから解析する. Absent keys keep their defaults (no limit, no condition).
	/// </summary>
	public void AnalyzeJson( JsonData json )
	{
		EventID					= MenuCommon.ReadJsonInt( json, "EVENT_ID", EventID );
		Name					= MenuCommon.IsJsonDataContainsKey( json, "NAME" ) ? json["NAME"].ToString() : Name;
		ReviseLevel				= MenuCommon.ReadJsonInt( json, "REVISE_LEVEL", ReviseLevel );
		ReviseSkillDiscipline	= MenuCommon.ReadJsonInt( json, "REVISE_SKILL_DISCIPLINE", ReviseSkillDiscipline );
		ReviseSkillCount		= MenuCommon.ReadJsonInt( json, "REVISE_SKILL_COUNT", ReviseSkillCount );
		AttackTotal				= MenuCommon.ReadJsonInt( json, "ATTACK_TOTAL", AttackTotal );
		int[] attr = ReadIntArray( json, "REVISE_SKILL_COUNT_ATTRIBUTE" );
		for( int i = 0; i < REVISE_SKILL_ATTRIBUTE_NUM; i++ ){
			ReviseSkillCountAttribute[i] = ( i < attr.Length ) ? attr[i] : 0;
		}
		int[] lv = ReadIntArray( json, "REVISE_SKILL_COUNT_LEVEL" );
		for( int i = 0; i < REVISE_SKILL_LEVEL_NUM; i++ ){
			ReviseSkillCountLevel[i] = ( i < lv.Length ) ? lv[i] : 0;
		}
		ConditionParts			= ReadIntArray( json, "CONDITION_PARTS" );
		ConditionPartsCategory	= ReadIntArray( json, "CONDITION_PARTS_CATEGORY" );
		ConditionSkill			= ReadIntArray( json, "CONDITION_SKILL" );
		ConditionPerformance	= ReadIntArray( json, "CONDITION_PERFORMANCE" );
		ConditionVoice			= ReadIntArray( json, "CONDITION_VOICE" );
		if( MenuCommon.IsJsonDataContainsKey( json, "START_DATE" ) ){
			DateTime.TryParse( json["START_DATE"].ToString(), out m_StartTime );
		}
		if( MenuCommon.IsJsonDataContainsKey( json, "END_DATE" ) ){
			DateTime.TryParse( json["END_DATE"].ToString(), out m_EndTime );
		}
	}

	// 属性ごとの技数上限 (範囲外は 0 = 制限なし)
	public int GetReviseSkillCountAt( int attribute )
	{
		return ( attribute >= 0 && attribute < ReviseSkillCountAttribute.Length ) ? ReviseSkillCountAttribute[attribute] : 0;
	}

	// 技レベルごとの技数上限 (範囲外は 0 = 制限なし)
	public int GetReviseSkillCountLv( int level )
	{
		return ( level >= 0 && level < ReviseSkillCountLevel.Length ) ? ReviseSkillCountLevel[level] : 0;
	}

	// 必要パーツにIDが含まれるか
	public bool IsContainConditionParts( int parts )		{ return Array.IndexOf( ConditionParts, parts ) >= 0; }
	// 必要スキルにIDが含まれるか
	public bool IsContainConditionSkill( int skill )		{ return Array.IndexOf( ConditionSkill, skill ) >= 0; }
	// 必要表情にIDが含まれるか
	public bool IsContainConditionPerformance( int perf )	{ return Array.IndexOf( ConditionPerformance, perf ) >= 0; }
	// 必要ボイスにIDが含まれるか
	public bool IsContainConditionVoice( int voice )		{ return Array.IndexOf( ConditionVoice, voice ) >= 0; }

	// 条件にそのカテゴリのパーツがあるか
	public bool IsExistConditionParts( BattleConst.eEditPartsCategory category )
	{
		if( Array.IndexOf( ConditionPartsCategory, (int)category ) >= 0 ){
			return true;
		}
		for( int i = 0; i < ConditionParts.Length; i++ ){
			EditPartsData data = MonoSingleton<EditPartsInfo>.instance.GetData( ConditionParts[i] );
			if( data != null && data.Category == (int)category ){
				return true;
			}
		}
		return false;
	}

	private static int[] ReadIntArray( JsonData json, string key )
	{
		if( !MenuCommon.IsJsonDataContainsKey( json, key ) || json[key] == null || !json[key].IsArray ) return new int[0];
		JsonData v = json[key];
		int[] r = new int[v.Count];
		for( int i = 0; i < v.Count; i++ ){
			int n;
			r[i] = v[i].IsInt ? (int)v[i] : ( int.TryParse( v[i].ToString(), out n ) ? n : 0 );
		}
		return r;
	}
}
