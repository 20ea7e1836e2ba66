/*
 * Collects one match's scoring records and turns them into a points breakdown and a total. Callers
 * reset it with Clear, log events during the match (chosen slots, reversed pins, losing every
 * skill), then at the end call SetWinPoint before the close-match setters, because those read the
 * stored winner. Each getter works out its line from the stored counts and the point table each
 * time it is called, and GetTotalPoint adds those lines and applies the wrestler bonus rate. The
 * audience total is a separate sum and is not part of GetTotalPoint.
 */
using UnityEngine;

/// <summary>
/// 試合の得点(ボーナスポイント)の集計.
/// Battle が試合中・決着時に記録し、BattleResult / NoticeItemGet が内訳と合計を表示する.
/// 内訳: 勝利点 + 接戦(ダイヤモンドカットダイヤモンド) + フォール返し + 技使用 + 逆転勝ち (+ タッグのコンビネーション).
/// </summary>
public class BonusPointData
{
	//-------------------------------------------------
	// 得点表
	//-------------------------------------------------
	public const int WIN_POINT						= 100;		// 勝利
	/// <summary>
	/// Any winner other than PLAYER gets this value, including NULL, so a match recorded without a
	/// player win still scores participation.
	/// </summary>
	public const int LOSE_POINT						= 10;		// 敗北(試合参加分)
	/// <summary>
	/// Reached only when both stamina ratios are equal after clamping; every point of difference
	/// takes off half a point, truncated.
	/// </summary>
	public const int DIAMOND_CUT_DIAMOND_MAX		= 50;		// 接戦ボーナスの最大
	public const int PIN_FALL_REVERSE_POINT			= 20;		// フォール・ギブアップを返した１回分
	/// <summary>
	/// Caps how many reversals count toward both GetPinFallReversePoint and the reversal part of
	/// GetPopularTotalPoint; the raw count itself keeps growing.
	/// </summary>
	public const int PIN_FALL_REVERSE_MAX			= 5;		// フォール返しの数える上限
	public const int USE_SKILL_POINT				= 10;		// 使った技スロット１種類分
	public const int USE_TAG_SKILL_POINT			= 15;		// ２人掛けを使った
	public const int PIN_FALL_WIN_POINT				= 50;		// フォールを返してからの逆転勝ち
	public const int TECHNIC_WIN_POINT				= 30;		// 自分の技で決めた勝ち(人気)
	public const int POPULAR_REVERSE_POINT			= 5;		// 返し技１回の人気
	public const int COMBINATION_TOUCH_POINT		= 10;		// タッチ１回
	public const int COMBINATION_CUT_POINT			= 10;		// カット１回
	public const int COMBINATION_TWO_PLATOONS_POINT	= 20;		// ２人掛け１回
	public const int ENEMY_LEVEL_GAIN				= 3;		// CPUのレベル１毎の攻撃力上昇

	//-------------------------------------------------
	// 記録
	//-------------------------------------------------
	private BattleConst.eCharaType m_Winner;
	/// <summary>
	/// Holds WIN_POINT or LOSE_POINT once SetWinPoint has run, and 0 before that.
	/// </summary>
	private int m_WinPoint;
	private int m_DiamondCutDiamondPoint;
	private int m_TagDiamondCutDiamondPoint;
	private int m_PinFallReverseCount;
	private bool m_SkillLost;
	/// <summary>
	/// -1 means no finishing slot recorded; GetPopularPlayerSkillWin then treats the finish as not
	/// a skill.
	/// </summary>
	private int m_LastSkillSlot;
	private bool[] m_PlayerUseSkillSlot;			// 0〜2:通常技 3:技無し 4:返し 10:タッチ 11:２人掛け 12:カット
	private bool[] m_PlayerTagUseSkillSlot;
	private int m_CombinationPoint;
	/// <summary>
	/// Multiplies the summed total in GetTotalPoint; 1.0 leaves it unchanged.
	/// </summary>
	private float m_WrestlerWinBonus;

	/// <summary>
	/// Both usage arrays have this length, and the slot setters reject any index outside 0 to
	/// SLOT_NUM - 1.
	/// </summary>
	private const int SLOT_NUM = (int)BattleConst.eSelectSkillIndex.MAX;

	/// <summary>
	/// The arrays must exist before Clear runs, because Clear writes into every element rather than
	/// reallocating.
	/// </summary>
	public BonusPointData()
	{
		m_PlayerUseSkillSlot = new bool[SLOT_NUM];
		m_PlayerTagUseSkillSlot = new bool[SLOT_NUM];
		Clear();
	}

	/// <summary>
	/// 試合の記録を消す
	/// </summary>
	public void Clear()
	{
		// Reset to NULL so that, until SetWinPoint is called again, all player-win bonuses
		// evaluate to 0.
		m_Winner = BattleConst.eCharaType.NULL;
		m_WinPoint = 0;
		m_DiamondCutDiamondPoint = 0;
		m_TagDiamondCutDiamondPoint = 0;
		m_PinFallReverseCount = 0;
		m_SkillLost = false;
		m_LastSkillSlot = -1;
		for( int i = 0; i < SLOT_NUM; i++ ) {
			m_PlayerUseSkillSlot[i] = false;
			m_PlayerTagUseSkillSlot[i] = false;
		}
		m_CombinationPoint = 0;
		// Back to the neutral rate so a previous match's bonus does not carry over.
		m_WrestlerWinBonus = 1.0f;
	}

	//=================================================
	// 試合中の記録
	//=================================================

	// 技の威力、CPU の決め技(得点には数えない)
	public void SetPlayerSkillDamage( int slot, int damage ) {}
	public void SetEnemySkillDamage( int slot, int damage ) {}
	public void SetEnemyUseSkillSlot( int slot ) {}

	// 決め技にしたスロット
	public void SetPlayerUseSkillSlot( int slot ) { if( slot >= 0 && slot < SLOT_NUM ) { m_PlayerUseSkillSlot[slot] = true; } }
	/// <summary>
	/// Out-of-range slots are dropped silently instead of throwing, so a negative or oversized slot
	/// simply adds no usage point.
	/// </summary>
	public void SetPlayerTagUseSkillSlot( int slot ) { if( slot >= 0 && slot < SLOT_NUM ) { m_PlayerTagUseSkillSlot[slot] = true; } }

	// プレイヤーがフォール・ギブアップを返した
	public void AddPinFallReverse() { m_PinFallReverseCount++; }
	/// <summary>
	/// Returns the raw count, uncapped, unlike the point getters, which stop at
	/// PIN_FALL_REVERSE_MAX.
	/// </summary>
	public int GetPinFallReverseCount() { return m_PinFallReverseCount; }

	// スキル全喪失(技カード０枚でスタミナ０)
	public void SetSkillLost() { m_SkillLost = true; }

	//=================================================
	// 決着時の記録
	//=================================================

	/// <summary>
	/// 勝利点. 最後に攻撃した側が勝者.
	/// </summary>
	public void SetWinPoint( BattleConst.eCharaType winner )
	{
		m_Winner = winner;
		// Overwrites any earlier result, so calling it twice keeps only the last winner.
		m_WinPoint = ( winner == BattleConst.eCharaType.PLAYER ) ? WIN_POINT : LOSE_POINT;
	}

	/// <summary>
	/// 接戦ボーナス: 勝ったときに、両者の残りスタミナ率(0〜100)が近いほど高い.
	/// 差 0 で最大、差 100 で 0.
	/// </summary>
	public void SetDiamondCutDiamondPoint( float playerStaminaRatio, float enemyStaminaRatio )
	{
		// Must follow SetWinPoint; called earlier, it stores 0 because the winner is still NULL.
		m_DiamondCutDiamondPoint = calcDiamondCutDiamond( playerStaminaRatio, enemyStaminaRatio );
	}

	// タッグのパートナー同士の接戦ボーナス
	public void SetTagDiamondCutDiamondPoint( float playerStaminaRatio, float enemyStaminaRatio )
	{
		m_TagDiamondCutDiamondPoint = calcDiamondCutDiamond( playerStaminaRatio, enemyStaminaRatio );
	}

	private int calcDiamondCutDiamond( float playerStaminaRatio, float enemyStaminaRatio )
	{
		// Only a player win earns the close-match bonus, for both the singles and the tag partner
		// calculation.
		if( m_Winner != BattleConst.eCharaType.PLAYER ) {
			return 0;
		}
		// Ratios are clamped to 0–100 first, so out-of-range input cannot push the result above
		// the maximum or below 0. Example: player 80, enemy 60 gives a difference of 20.
		float diff = Mathf.Abs( Mathf.Clamp( playerStaminaRatio, 0.0f, 100.0f ) - Mathf.Clamp( enemyStaminaRatio, 0.0f, 100.0f ) );
		// Continuing the example: 50 × (100 − 20) / 100 = 40. A difference of 100 gives 0, and the
		// int cast truncates fractions, so 50 × 97 / 100 = 48.5 becomes 48.
		return (int)( DIAMOND_CUT_DIAMOND_MAX * ( 100.0f - diff ) / 100.0f );
	}

	// 決め技のスロット
	public void SetLastSkill( int slot ) { m_LastSkillSlot = slot; }

	/// <summary>
	/// タッグのコンビネーション: タッチ・カット・２人掛けの回数と、２人がリングにいたターン数の釣り合い.
	/// </summary>
	public void SetCombinationPoint( int touchCount, int cutCount, int twoPlatoonsCount, int stayTurnPlayer, int stayTurnPartner )
	{
		// Example: 2 touches, 1 cut and 1 two-platoon attack give 2×10 + 1×10 + 1×20 = 50 before
		// any balance points.
		int point = touchCount * COMBINATION_TOUCH_POINT
				  + cutCount * COMBINATION_CUT_POINT
				  + twoPlatoonsCount * COMBINATION_TWO_PLATOONS_POINT;
		// 二人とも出場していたらバランス点(少ない方のターン数分)
		if( stayTurnPlayer > 0 && stayTurnPartner > 0 ) {
			// The balance part follows the partner with fewer turns, so 8 and 3 turns add 3 ×
			// TAG_ECECUTE_BALANCE_POINT; if either partner has 0 turns, nothing is added.
			point += Mathf.Min( stayTurnPlayer, stayTurnPartner ) * BattleConst.TAG_ECECUTE_BALANCE_POINT;
		}
		// Replaces rather than adds, so only the last call counts.
		m_CombinationPoint = point;
	}

	// レスラー勝利ボーナスの倍率
	public void SetWrestlerWinBonus( float rate ) { m_WrestlerWinBonus = rate; }

	//=================================================
	// 内訳と合計
	//=================================================
	public int GetWinPoint() { return m_WinPoint; }
	/// <summary>
	/// The singles and tag close-match bonuses are reported as one figure.
	/// </summary>
	public int GetDiamondCutDiamondPoint() { return m_DiamondCutDiamondPoint + m_TagDiamondCutDiamondPoint; }
	/// <summary>
	/// Example: 7 reversals count as 5, giving 5 × 20 = 100.
	/// </summary>
	public int GetPinFallReversePoint() { return Mathf.Min( m_PinFallReverseCount, PIN_FALL_REVERSE_MAX ) * PIN_FALL_REVERSE_POINT; }
	/// <summary>
	/// Stays 0 unless SetCombinationPoint was called, as in singles.
	/// </summary>
	public int GetCombinationPoint() { return m_CombinationPoint; }

	/// <summary>
	/// 技使用点: 使った技スロットの種類数. スキル全喪失なら 0.
	/// </summary>
	public int GetUseSkillPoint()
	{
		// Losing every skill wipes the whole usage score, even for slots used before the loss.
		if( m_SkillLost ) {
			return 0;
		}
		int point = 0;
		// Only slots 0–2 count here. A slot counts once whether the player, the tag partner or
		// both used it. Example: slots 0 and 2 used → 20.
		for( int i = 0; i < 3; i++ ) {
			if( m_PlayerUseSkillSlot[i] || m_PlayerTagUseSkillSlot[i] ) {
				point += USE_SKILL_POINT;
			}
		}
		int tagSlot = (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS;
		// The two-platoon slot adds its own larger amount. Example: slots 0 and 2 plus a
		// two-platoon attack → 10 + 10 + 15 = 35.
		if( m_PlayerUseSkillSlot[tagSlot] || m_PlayerTagUseSkillSlot[tagSlot] ) {
			point += USE_TAG_SKILL_POINT;
		}
		return point;
	}

	/// <summary>
	/// 逆転勝ち: フォール・ギブアップを１回以上返したうえで勝った.
	/// </summary>
	public int GetPinFallWinPoint()
	{
		// Needs both a player win and at least one reversal; the number of reversals does not
		// change the amount.
		return ( m_Winner == BattleConst.eCharaType.PLAYER && m_PinFallReverseCount > 0 ) ? PIN_FALL_WIN_POINT : 0;
	}

	/// <summary>
	/// 技で決めた勝ち(通常技・２人掛け・返し技での決着)
	/// </summary>
	public int GetPopularPlayerSkillWin()
	{
		if( m_Winner != BattleConst.eCharaType.PLAYER ) {
			return 0;
		}
		// Counts as a skill finish when the last slot is one of the three regular slots, the
		// reverse slot or the two-platoon slot; -1 and any other slot give nothing.
		bool skillFinish = ( m_LastSkillSlot >= 0 && m_LastSkillSlot <= 2 )
						|| m_LastSkillSlot == (int)BattleConst.eSelectSkillIndex.REVERSE
						|| m_LastSkillSlot == (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS;
		return skillFinish ? TECHNIC_WIN_POINT : 0;
	}

	/// <summary>
	/// 観客の人気点(技で決めた勝ち + 逆転勝ち + 返し)
	/// </summary>
	public int GetPopularTotalPoint()
	{
		// Example: a player win finished by slot 1 after 2 reversals gives 30 + 50 + 2 × 5 = 90.
		return GetPopularPlayerSkillWin()
			 + GetPinFallWinPoint()
			 + Mathf.Min( m_PinFallReverseCount, PIN_FALL_REVERSE_MAX ) * POPULAR_REVERSE_POINT;
	}

	/// <summary>
	/// 合計得点(レスラー勝利ボーナスの倍率込み、小数切り捨て)
	/// </summary>
	public int GetTotalPoint()
	{
		// Example: 100 win + 40 close match + 20 reversal + 20 skills + 50 comeback + 0
		// combination = 230.
		int total = GetWinPoint()
				  + GetDiamondCutDiamondPoint()
				  + GetPinFallReversePoint()
				  + GetUseSkillPoint()
				  + GetPinFallWinPoint()
				  + GetCombinationPoint();
		// Continuing the example with a rate of 1.5: 230 × 1.5 = 345. The cast truncates, so 231 ×
		// 1.5 = 346.5 becomes 346.
		return (int)( total * m_WrestlerWinBonus );
	}

	//=================================================
	// キャンペーン (設定する呼び出しは無く、倍率 1・対象なし)
	//=================================================
	public float GetCampaignBonusExp( int stageIdx, BattleConst.eFightMode mode, int matchMode ) { return 1.0f; }
	public float GetCampaignBonusNJS( int stageIdx, BattleConst.eFightMode mode, int matchMode ) { return 1.0f; }
	public bool IsWrestlerWinBonusFileID( int fileId ) { return false; }
	public bool IsWrestlerWinBonusStage( int stage, bool dailyChampion ) { return false; }
	public float GetWrestlerWinBonusExp( int stageIdx ) { return 1.0f; }

	//=================================================
	// CPU の強さ
	//=================================================
	public int GetEnemyLevelGain() { return ENEMY_LEVEL_GAIN; }
}
