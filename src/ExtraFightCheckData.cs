/*
 * A plain record of one extra fight's results. It is reset with Clear, loaded with the watched
 * skills through SetSkillID, and its public fields are then filled in during play; the per-skill
 * arrays line up with the three skill IDs.
 */
using UnityEngine;

/// <summary>
/// エキストラ対戦(EX バトル)のクリア条件を判定するための試合中の記録.
/// Battle が試合中に数を数え、リザルトで ExtraFightInfo.IsComplete に渡す.
/// </summary>
public class ExtraFightCheckData
{
	// 報酬の種類(1:レア 2:スーパーレア 3:ゴールデンレア)
	public enum eReward
	{
		NONE = 0,
		RARE,
		SUPER_RARE,
		GOLDEN_RARE,

		MAX,
	}

	public int		m_ExtraFightID;						// 挑戦中のエキストラ対戦ID
	public eReward	m_Reward;							// 確定報酬(NONE なら確率で抽選)

	public bool		m_Win;								// 勝敗
	public int		m_GetWrestlerPoint;					// 獲得得点
	public int		m_EndCondition;						// 終了時のコンディション(0〜9)
	public int		m_EndInjury;						// 終了時の負傷部位
	public int		m_PlayerStamina;					// 終了時の自分のスタミナ
	public int		m_EnemyStamina;						// 終了時の相手のスタミナ

	public int[]	m_PlayerSkillID;					// 条件に使う自分の技ID(３つ)
	public int[]	m_EnemySkillID;						// 条件に使う相手の技ID(３つ)
	public int[]	m_PlayerAttackCount;				// 自分が技を当てた回数(技ごと)
	public int[]	m_EnemyAttackCount;					// 相手が技を当てた回数(技ごと)
	public int		m_PlayerMaxDamage;					// 自分の最大ダメージ
	public int		m_EnemyMaxDamage;					// 相手の最大ダメージ

	public int		m_PlayerReverseCount;				// 自分の返し技の回数
	public int		m_PlayerReverseCriticalCount;		// 自分のクリティカル返しの回数
	public int		m_EnemyReverseCount;				// 相手の返し技の回数
	public int		m_PlayerMistakeCount;				// 自分の誤爆回数
	public int		m_EnemyMistakeCount;				// 相手の誤爆回数

	public ExtraFightCheckData()
	{
		Clear();
	}

	/// <summary>
	/// 全ての記録を初期値に戻す
	/// </summary>
	public void Clear()
	{
		m_ExtraFightID					= 0;
		m_Reward						= eReward.NONE;
		m_Win							= false;
		m_GetWrestlerPoint				= 0;
		m_EndCondition					= 0;
		m_EndInjury						= 0;
		m_PlayerStamina					= 0;
		m_EnemyStamina					= 0;
		// Clear allocates new arrays, so any array reference taken before the reset keeps its old
		// values.
		m_PlayerSkillID					= new int[3];
		m_EnemySkillID					= new int[3];
		m_PlayerAttackCount				= new int[3];
		m_EnemyAttackCount				= new int[3];
		m_PlayerMaxDamage				= 0;
		m_EnemyMaxDamage				= 0;
		m_PlayerReverseCount			= 0;
		m_PlayerReverseCriticalCount	= 0;
		m_EnemyReverseCount				= 0;
		m_PlayerMistakeCount			= 0;
		m_EnemyMistakeCount				= 0;
	}

	/// <summary>
	/// 条件に使う技IDを設定(技ごとの当てた回数は 0 に戻す)
	/// </summary>
	public void SetSkillID( int[] playerSkill, int[] enemySkill )
	{
		// Missing entries become 0 and entries after the third are ignored. Example: player {5, 7}
		// → {5, 7, 0}. A null array gives all zeros.
		for( int i = 0; i < 3; i++ )
		{
			m_PlayerSkillID[i]		= ( playerSkill != null && i < playerSkill.Length ) ? playerSkill[i] : 0;
			m_EnemySkillID[i]		= ( enemySkill != null && i < enemySkill.Length ) ? enemySkill[i] : 0;
			// The hit counts are reset too, because they refer to the skills at the same index.
			m_PlayerAttackCount[i]	= 0;
			m_EnemyAttackCount[i]	= 0;
		}
	}
}
