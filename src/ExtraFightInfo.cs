/*
 * @file	ExtraFightInfo.cs
 * @brief	エキストラ対戦(挑戦ブロック)の情報
 */

// using
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The extra-fight challenges of each stage (挑戦ブロック): per challenge its title, its clear
/// condition, a fixed reward or none, and the reward wrestler. It answers the battle's result
/// step: whether the condition was met, the next challenge, and the reward lottery whose
/// probability is kept in hundredths of a percent (10000 = 100%).
/// </summary>
public class ExtraFightInfo : MonoSingleton<ExtraFightInfo>
{
	// 情報ファイル (パックの Text/ 以下, JSON: {"ExtraFight":[...]})
	public const string INFO_FILE = "Text/extra_fight_info";

	// 確率の上限・初期値・加算
	public const int PROB_MAX = 10000;
	public const int PROB_INIT_DEFAULT = 1000;
	public const int PROB_ADD_DEFAULT = 1000;
	public const int PROB_ADD_MIN = 100;
	public const int PROB_ADD_DEC = 100;

	// クリア条件
	public enum eCond : int
	{
		WIN = 0,					// 勝つ
		WIN_PLAYER_SKILL_COUNT,		// 指定の技を value 回以上当てて勝つ
		WIN_PLAYER_MAX_DAMAGE,		// 最大ダメージ value 以上で勝つ
		WIN_PLAYER_REVERSE_COUNT,	// 返し技 value 回以上で勝つ
		WIN_PLAYER_STAMINA,			// スタミナ value 以上残して勝つ
		WIN_NO_MISTAKE,				// 誤爆なしで勝つ
		MAX,
	}

	// 挑戦ブロック1件
	public class ExtraFightData
	{
		public int		m_Id;
		public int		m_Stage;				// ステージ番号
		public string	m_Title;				// タイトル
		public eCond	m_Cond;					// クリア条件
		public int		m_CondValue;			// 条件の値
		public ExtraFightCheckData.eReward	m_Reward;	// 確定報酬 (NONE なら抽選)
		public int		m_WrestlerID;			// 対戦相手
		public bool		m_RewardWrestler;		// 報酬レスラーの挑戦か
		public int[]	m_PlayerSkillID = new int[3];
		public int[]	m_EnemySkillID = new int[3];
	}

	#region member
	private List<ExtraFightData>	m_DataList = new List<ExtraFightData>();
	private Dictionary<int, int>	m_InitProb = new Dictionary<int, int>();	// ステージ → 初期確率
	private int						m_LastStage;
	private bool					m_InitFlag;
	#endregion

	#region public method

	// @brief	初期化
	public override void Init()
	{
		m_DataList = new List<ExtraFightData>();
		m_InitProb = new Dictionary<int, int>();
		m_LastStage = 0;
		m_InitFlag = false;
	}

	// @brief	情報設定 (パックの情報ファイルから; 無いときは挑戦ブロックなし)
	public void SetInfoData()
	{
		TextAsset asset = MonoSingleton<GameDataMan>.instance.LoadTextAsset( INFO_FILE );
		SetInfoData( ( asset != null ) ? asset.text : null );
	}

	// @brief	情報設定
	// @param	text	JSON テキスト
	public void SetInfoData( string text )
	{
		Init();
		m_InitFlag = true;
		if( string.IsNullOrEmpty( text ) ){
			return;
		}
		JsonData json = JsonMapper.ToObject( text );
		if( MenuCommon.IsJsonDataContainsKey( json, "InitProb" ) ){
			for( int i = 0; i < json["InitProb"].Count; i++ ){
				m_InitProb[i + 1] = (int)json["InitProb"][i];
			}
		}
		if( !MenuCommon.IsJsonDataContainsKey( json, "ExtraFight" ) ){
			return;
		}
		JsonData list = json["ExtraFight"];
		for( int i = 0; i < list.Count; i++ ){
			JsonData e = list[i];
			ExtraFightData data = new ExtraFightData();
			data.m_Id				= MenuCommon.ReadJsonInt( e, "id", 0 );
			data.m_Stage			= MenuCommon.ReadJsonInt( e, "stage", 0 );
			data.m_Title			= MenuCommon.IsJsonDataContainsKey( e, "title" ) ? e["title"].ToString() : string.Empty;
			data.m_Cond				= (eCond)MenuCommon.ReadJsonInt( e, "cond", 0 );
			data.m_CondValue		= MenuCommon.ReadJsonInt( e, "cond_value", 0 );
			data.m_Reward			= (ExtraFightCheckData.eReward)MenuCommon.ReadJsonInt( e, "reward", 0 );
			data.m_WrestlerID		= MenuCommon.ReadJsonInt( e, "wrestler_id", 0 );
			data.m_RewardWrestler	= MenuCommon.ReadJsonInt( e, "is_reward_wrestler", 0 ) != 0;
			for( int n = 0; n < 3; n++ ){
				data.m_PlayerSkillID[n] = ReadIntAt( e, "player_skill", n );
				data.m_EnemySkillID[n] = ReadIntAt( e, "enemy_skill", n );
			}
			m_DataList.Add( data );
		}
	}

	// @brief	情報がそろっているか
	public bool IsReady()
	{
		return m_InitFlag;
	}

	// @brief	挑戦ブロックを取得する (無いときは null)
	public ExtraFightData GetData( int id )
	{
		return m_DataList.Find( d => d.m_Id == id );
	}

	// @brief	タイトル
	public string GetTitle( int id )
	{
		ExtraFightData data = GetData( id );
		return ( data != null ) ? data.m_Title : string.Empty;
	}

	// @brief	クリア条件を満たしたか (挑戦ブロックが無いときは勝てば達成)
	public bool IsComplete( ExtraFightCheckData check )
	{
		if( check == null || check.m_Win == false ){
			return false;
		}
		ExtraFightData data = GetData( check.m_ExtraFightID );
		if( data == null ){
			return true;
		}
		switch( data.m_Cond ){
		case eCond.WIN_PLAYER_SKILL_COUNT:
			{
				int count = 0;
				for( int i = 0; i < check.m_PlayerAttackCount.Length; i++ ){
					count += check.m_PlayerAttackCount[i];
				}
				return count >= data.m_CondValue;
			}
		case eCond.WIN_PLAYER_MAX_DAMAGE:	return check.m_PlayerMaxDamage >= data.m_CondValue;
		case eCond.WIN_PLAYER_REVERSE_COUNT:	return check.m_PlayerReverseCount >= data.m_CondValue;
		case eCond.WIN_PLAYER_STAMINA:		return check.m_PlayerStamina >= data.m_CondValue;
		case eCond.WIN_NO_MISTAKE:			return check.m_PlayerMistakeCount == 0;
		}
		return true;
	}

	// @brief	ステージの挑戦ブロックを一つ選ぶ
	// @param	stage		ステージ番号
	// @param	nowID		今の挑戦ブロック
	// @param	exceptNow	今のものは選ばない
	// @return	挑戦ブロックID (候補が無いときは nowID)
	public int GetRandomID( int stage, int nowID, bool exceptNow )
	{
		m_LastStage = stage;
		List<ExtraFightData> list = m_DataList.FindAll( d => d.m_Stage == stage && !d.m_RewardWrestler && ( !exceptNow || d.m_Id != nowID ) );
		if( list.Count == 0 ){
			return nowID;
		}
		return list[Random.Range( 0, list.Count )].m_Id;
	}

	// @brief	ステージの初期確率
	public int GetInitProb( int stage )
	{
		int prob;
		return m_InitProb.TryGetValue( stage, out prob ) ? prob : PROB_INIT_DEFAULT;
	}

	// @brief	報酬の抽選
	// @param	prob	当たる確率 (1/100 %)
	// @return	報酬 (外れは NONE): レア 60%, スーパーレア 30%, ゴールデンレア 10%
	public ExtraFightCheckData.eReward ProbReward( int prob )
	{
		if( Random.Range( 0, PROB_MAX ) >= prob ){
			return ExtraFightCheckData.eReward.NONE;
		}
		int r = Random.Range( 0, 100 );
		if( r < 60 ) return ExtraFightCheckData.eReward.RARE;
		if( r < 90 ) return ExtraFightCheckData.eReward.SUPER_RARE;
		return ExtraFightCheckData.eReward.GOLDEN_RARE;
	}

	// @brief	報酬レスラーの挑戦ブロック (最後に GetRandomID したステージ; 無いときは 0)
	public int GetRewardWrestlerID()
	{
		ExtraFightData data = m_DataList.Find( d => d.m_Stage == m_LastStage && d.m_RewardWrestler );
		return ( data != null ) ? data.m_Id : 0;
	}

	// @brief	確率を上げる: 報酬を得た回数が多いほど上がり幅が小さい (下限 PROB_ADD_MIN, 上限 PROB_MAX)
	public int AddProb( int count, int prob )
	{
		int add = PROB_ADD_DEFAULT - PROB_ADD_DEC * count;
		if( add < PROB_ADD_MIN ) add = PROB_ADD_MIN;
		int next = prob + add;
		return ( next > PROB_MAX ) ? PROB_MAX : next;
	}

	#endregion

	#region private method
	private static int ReadIntAt( JsonData json, string key, int index )
	{
		if( !MenuCommon.IsJsonDataContainsKey( json, key ) || json[key] == null || !json[key].IsArray ) return 0;
		if( index >= json[key].Count ) return 0;
		JsonData v = json[key][index];
		return v.IsInt ? (int)v : 0;
	}
	#endregion
}
