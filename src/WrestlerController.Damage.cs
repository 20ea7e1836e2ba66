/*
 * Works out how hard a wrestler's skill hits, for one wrestler or for a tag pair. The base value
 * from the skill table is scaled by type affinity and escape count, then raised by level. Offline
 * CPU opponents return straight after their level gains. Everyone else continues through synergy,
 * discipline points, injury and condition rates, and the star and raid multipliers.
 * AddPartsDamage, hurtCheck and Check_DestroyInjury build the per-part damage and injury state
 * (m_PartsDamage, m_CheckHurt, m_HurtCategory) that GetHurtCategory and
 * GetConditionToConditionLevel read back into the damage formula. The rest keeps escape and bond
 * counters, partner values and cry voices, and registers and plays common animation clips on up to
 * five per-part Animation components.
 */
using UnityEngine;

// プレイヤー、敵キャラクターコントロールクラス
public partial class WrestlerController
{
	// スキルのパワーを取得【Get Skill Power】
	public float GetSkillDamage( int skillId, int skillLevel=0 )
	{
		// 死亡状態ならば、とどめ用に大きな値を返す
		if ( m_EnemyDeathFlag == true )
		{
			// Returned before any table lookup, so the finishing value skips every multiplier, the
			// minimum-1 floor and the star and raid rates.
			return 99999;				// とどめ用の強めの数字
		}

		float damage = MonoSingleton<SkillInfo>.instance.GetData( skillId ).Damage;			// 取得ダメージ取得
		int attr = (int)MonoSingleton<SkillInfo>.instance.GetData( skillId ).AttackAttribute;
		// Each power-up escape adds 10% with no upper cap: three escapes give 1.3.
		float escUp = 1.0f +0.1f*m_EscapePowerUpCount;				// 脱出回数に応じてスキルの威力が強化される
		// Row is the wrestler type and column the skill's attack attribute. For example, base 100
		// with affinity 1.2 and escUp 1.3 gives 156.
		damage = damage * m_WrestlerTypeUp[(int)m_WrestlerType,attr] * escUp;			// 選手別スキルの相性補正

		// These defaults are overwritten before they are read on every path that reaches them; the
		// CPU branch below returns without reading them.
		int maxHurt = 1;			// パーツ条件でのレベルと怪我レベルの最大値
		float partensUpRate = m_HurtPenartyBase;
		float plusPoint = 0.0f;
		float skillUpPartnerRate = 0.0f;

		// Offline CPU opponents that don't use enemy parameters leave here at the return below.
		// Their damage never sees synergy, discipline, injury, condition, star or raid scaling.
		if(( !m_script_Battle.m_flg_OnlineBattle && !m_flg_isPlayer) && !m_flg_enemyUseParam)	// オフラインのCPUならば、レベルに応じて強くなる
		{
			// One level below the current level, floored at 0, so a level-1 CPU gains nothing in
			// the boss and default branches.
			int level = m_Level >= 1? m_Level-1 : 0;
			if ( MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 4 )
			{
				// The raid boss branch scales by the full m_Level rather than the reduced level.
				damage += BattleConst.m_RaidBoss_LevelUpPower * m_Level;					// レイドボスのレベルUPで、自分攻撃力UP

				float decValue = BattleConst.m_RaidBoss_BattleCountPowerDown * HIT_STOP_TIME_SCALE;						// 攻撃力ダウンパーセント
				float num = MonoSingleton<UserData>.instance.RaidBossBattleCount * decValue;			// 攻撃力ダウンパフォーマンス
				// Caps the reduction at 0.5: a product of 0.3 gives a multiplier of 0.7, and
				// anything above 0.5 gives 0.5, so repeated raid battles can at most halve the
				// damage.
				num = 1.0f -( num>0.5f ? 0.5f : num );
				damage *= num;			// 最大半分になる
			}
			else if ( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.BOSS )	// ボス戦ならば、レベルUPで、自分攻撃力UP
			{
				// NowStageNumber is treated as 1-based; stage 1 reads entry 0 of the gain table,
				// and a stage of 0 would index -1 and throw.
				int num = MonoSingleton<UserData>.instance.NowStageNumber -1;
				int point = BattleConst.m_BossBattle_PowerGain[num];
				// タッグボスバトルだろうか？
				if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 )
				{
					// When NetworkMatch_Mode is 1, the tag-boss table replaces the single-boss
					// gain for the same stage.
					point = BattleConst.m_TagBossBattle_PowerGain[num];
				}
				damage += point * level;
			} 
			else if ( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD
					 || MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS ) // 新日本ステージならば
			{
				int difficulty = MonoSingleton<UserData>.instance.LastEllaLioStageDifficulty;
				int addPower = BattleConst.m_EllaLioStage_LevelUpPower[difficulty];
				// The power added per clear comes from the difficulty table. With an entry of 5
				// and 3 clears on the same day, 15 is added before the per-level gain below.
				damage += addPower * MonoSingleton<UserData>.instance.LastEllaLioStageClearCount;			// 同日にクリアした回数分、敵キャラ攻撃力UP
				damage += 3.0f * m_Level;// 選手個別レベルUP
			}
			else
			{
				// Any other offline mode adds the battle's enemy gain once per level above 1.
				damage += m_script_Battle.Get_EnemyLevelGain()*(float)level;
			}
			return damage;
		}
		else
		{
			// Players, online wrestlers and parameter-driven enemies get 3 per level, added before
			// the multipliers that follow so those rates scale it. Level 10 adds 30.
			damage += 3.0f * m_Level;					// レベルUPで、自分攻撃力UP
		}

		// The partner path differs from the main path below. It skips the full-point rate, adds
		// the technic bonus, and leaves out the raid multiplier.
		if ( m_MemberType == BattleConst.eMemberType.PARTNER ) // パートナーならば
		{
			// 技がシナジー技かどうか調べる
			for(int i=0; i<m_CombinationUpSkillNum; i++){
				// Only the first m_CombinationUpSkillNum entries are searched, and the first match
				// wins.
				if(m_CombinationUpSkillId[i] == skillId)
				{
					plusPoint = m_CombinationUpSkillAttack;
					break;
				}
			}
			// plusPoint is a percentage bonus: 20 gives 1.2, and no match leaves 1.0.
			skillUpPartnerRate = (float)(100+plusPoint)/100.0f; // 割合
			damage *= skillUpPartnerRate ;			// シナジースキルならば、威力が上がる

			// スキル駆使力レベルUP
			float skillUpLevel = BattleConst.m_SkillDisciplineUp_Num * (float)skillLevel;				// 駆使力のポイントに応じた加算計算
			// Added after the synergy multiply, so the discipline bonus is not scaled by synergy
			// but is scaled by the injury and condition rates below.
			damage += skillUpLevel;

			// Half a point for each technic bonus point.
			damage += m_TagBonusTechnicPoint * 0.5f;		// テクニック技数に応じて加算 

			// Since GetHurtCategory already returns the higher of the current and earlier injury,
			// maxHurt ends up equal to that result.
			maxHurt = m_OldHurtCategory;
			if(maxHurt < GetHurtCategory()){
				maxHurt = GetHurtCategory();
			}		

			// 負傷レベル計算
			partensUpRate = BattleConst.GetHurtPowerRate(maxHurt);		// 負傷のときの攻撃力低下率取得
			// Only a rate below 0.98 counts as an injury penalty. m_Powerup_Value then records the
			// matching display value (-20, -50 or -90 for categories 2 to 4).
			if(partensUpRate < 0.98f){													// 怪我のみ判定（もらい被害と値重複するため切り離す）
				m_Powerup_Value = GetHurtToUpPower(maxHurt);
				damage = damage * partensUpRate;
			}

			// コンディションレベル計算
			if(maxHurt <=1 ){															// 負傷が中以上（怪我以上）の場合は上げられない
				// Condition scaling runs only when injury is 1 or lower. When both blocks run,
				// this value replaces the one set by the injury block.
				int condLevel = GetConditionToConditionLevel(m_PartsDamage);			// パーツコンディションレベルが求める
				m_Powerup_Value = GetConditionLevelToUpPower(condLevel);
				float div = BattleConst.GetConditionPowerRate(condLevel);
			
				// The condition rate comes from level 0 to 9, worked out from the worst of the
				// four parts.
				damage *= div;

				// 最低1ダメージ
				if(damage < 1.0f){
					// The floor of 1 is applied only inside the condition block, so an injured
					// wrestler (category 2 or more) can fall below 1.
					damage = 1.0f;
				}
			}

			// Callers that set m_DisableSpecialAdd get the value before the star-player
			// multipliers.
			if(m_DisableSpecialAdd)	// 特殊補正なしならばここで終了
			{
				return damage;
			}

			// スター選手(自分の強化分)
			damage *= m_StarMyPowerUpRate;
			// スター選手(敵の弱体分)
			damage *= m_StarEnemyPowerUpRate;

			// Both star rates apply to the partner, but the raid rate does not.
			return damage;
		}
		
		// もとの計算式
		damage *= m_AttackUpRateFullPoint;				// 体力ゲージ計算

		// 技がシナジー技かどうか調べる
		for(int i=0; i<m_CombinationUpSkillNum; i++){
			// Same first-match synergy search as the partner path above.
			if(m_CombinationUpSkillId[i] == skillId)
			{
				plusPoint = m_CombinationUpSkillAttack;
				break;
			}
		}
		// For example, plusPoint 50 gives a rate of 1.5.
		skillUpPartnerRate = (float)(100+plusPoint)/100.0f; // 割合
		damage *= skillUpPartnerRate ;			// シナジースキルならば、威力が上がる
		
		// スキル駆使力レベルUP
		float disciplineUp = BattleConst.m_SkillDisciplineUp_Num * (float)skillLevel;				// 駆使力のポイントに応じた加算計算
		// Flat discipline bonus, added after synergy and before the injury and condition rates.
		damage += disciplineUp;

		// Equal to GetHurtCategory, which already takes the higher of the current and earlier
		// injury.
		maxHurt = m_OldHurtCategory;
		if(maxHurt < GetHurtCategory()){
			maxHurt = GetHurtCategory();
		}		

		// 負傷レベル計算
		partensUpRate = BattleConst.GetHurtPowerRate(maxHurt);		// 負傷のときの攻撃力低下率取得
		// Same 0.98 cut as the partner path: minor or no injury leaves damage untouched here.
		if(partensUpRate < 0.98f){													// 怪我のみ判定（もらい被害と値重複するため切り離す）
			m_Powerup_Value = GetHurtToUpPower(maxHurt);
			damage = damage * partensUpRate;
		}

		// コンディションレベル計算
		if(maxHurt <=1 ){															// 負傷が中以上（怪我以上）の場合は上げられない
			// Condition level is taken from the part with the most damage.
			int condLevel = GetConditionToConditionLevel(m_PartsDamage);			// パーツコンディションレベルが求める
			m_Powerup_Value = GetConditionLevelToUpPower(condLevel);
			float div = BattleConst.GetConditionPowerRate(condLevel);
		
			damage *= div;

			// 最低1ダメージ
			if(damage < 1.0f){
				// The minimum of 1 only holds when the condition block ran.
				damage = 1.0f;
			}
		}
		
		// When special scaling is disabled, the raid and star multipliers are skipped.
		if(m_DisableSpecialAdd)	// 特殊補正なしならばここで終了
		{
			return damage;
		}

		// レイド補正
		damage *= m_RaidPowerUpRate;
		// スター選手(自分の強化分)
		damage *= m_StarMyPowerUpRate;
		// スター選手(敵の弱体分)
		damage *= m_StarEnemyPowerUpRate;

		// Main result after raid, own-star and enemy-star scaling, in that order.
		return damage;
	}
	// タッグ（二人分）のスキルのパワーを取得
	public float GetTwoPlatoonsSkillDamage( int skillId, int skillLevel=0 )
	{
		// 死亡状態ならば、とどめ用に大きな値を返す
		if ( m_EnemyDeathFlag == true )
		{
			// Same finishing value as the single version, returned before any scaling.
			return 99999;				// とどめ用の強めの数字
		}

		float damage = MonoSingleton<SkillInfo>.instance.GetData( skillId ).Damage;			// 取得ダメージ取得
		int attr = (int)MonoSingleton<SkillInfo>.instance.GetData( skillId ).AttackAttribute;
		// Both wrestlers' escapes count together: 2 plus 1 gives a rate of 1.3.
		int escUp = m_EscapePowerUpCount + m_PartnerEscapeCount;// 二人の脱出回数に応じてスキルの威力が強化される
		float escRate = 1.0f +0.1f*escUp;				// 脱出の強化分
		damage = damage * m_WrestlerTypeUp[(int)m_WrestlerType,attr] * escRate;			// 選手別スキルの相性補正
			
		// Both levels are summed; the CPU branch then subtracts 1, and the raid branch also uses
		// this reduced sum.
		int level = m_Level + m_PartnerLevel;
		if(( !m_script_Battle.m_flg_OnlineBattle && !m_flg_isPlayer) && !m_flg_enemyUseParam)	// オフラインのCPUならば、レベルに応じて強くなる
		{
			// For levels 4 and 5 the sum is 9, reduced here to 8.
			level = level >= 1? level-1 : 0;
			if ( MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 4 )
			{
				damage += BattleConst.m_RaidBoss_LevelUpPower * level;					// レイドボスのレベルUPで、自分攻撃力UP

				float decValue = BattleConst.m_RaidBoss_BattleCountPowerDown * HIT_STOP_TIME_SCALE;						// 攻撃力ダウンパーセント
				float num = MonoSingleton<UserData>.instance.RaidBossBattleCount * decValue;			// 攻撃力ダウンパフォーマンス
				num = 1.0f -( num>0.5f ? 0.5f : num );
				damage *= num;			// 最大半分になる
			}
			else if ( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.BOSS )	// ボス戦ならば、レベルUPで、自分攻撃力UP
			{
				int num = MonoSingleton<UserData>.instance.NowStageNumber -1;
				int point = BattleConst.m_BossBattle_PowerGain[num];
				// タッグボスバトルだろうか？
				if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 )
				{
					point = BattleConst.m_TagBossBattle_PowerGain[num];
				}
				damage += point * level;
			} 
			else if ( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD
					 || MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS ) // 新日本ステージならば
			{
				int difficulty = MonoSingleton<UserData>.instance.LastEllaLioStageDifficulty;
				int addPower = BattleConst.m_EllaLioStage_LevelUpPower[difficulty];
				damage += addPower * MonoSingleton<UserData>.instance.LastEllaLioStageClearCount;			// 同日にクリアした回数分、敵キャラ攻撃力UP
				damage += 3.0f * level;// 選手個別レベルUP
			}
			else
			{
				damage += m_script_Battle.Get_EnemyLevelGain()*(float)level;
			}
			
			// The tag bonus is added for CPU opponents too, after their level gains and just
			// before the early return.
			damage += m_TagBonusTwoPlatoons * 3;		// タッグボーナス分の加算
			return damage;
		}
		else
		{
			// Non-CPU pairs get 3 per combined level: levels 4 and 5 add 27.
			damage += 3.0f * level;					// レベルUPで、自分攻撃力UP
		}
		
		// もとの計算式
		float attackUP = m_AttackUpRateFullPoint >= m_PartnerAttackUpRateFullPoint ? m_AttackUpRateFullPoint : m_PartnerAttackUpRateFullPoint; 
		// The pair uses the higher of the two full-point rates.
		damage *= attackUP;				// 体力ゲージ計算
		
		float plusPoint = 0.0f;
		// 技がシナジー技かどうか調べる
		for(int i=0; i<m_CombinationUpSkillNum; i++){
			if(m_CombinationUpSkillId[i] == skillId)
			{
				plusPoint = m_CombinationUpSkillAttack;
				break;
			}
		}
		float skillUpPartnerRate = (float)(100+plusPoint)/100.0f; // 割合
		damage *= skillUpPartnerRate ;			// シナジースキルならば、威力が上がる
		
		float skillUpLevel = BattleConst.m_SkillDisciplineUp_Num * (float)skillLevel;				// 駆使力のポイントに応じた加算計算
		damage += skillUpLevel;
		// The tag bonus is added after the discipline bonus, so injury and condition rates scale
		// both.
		damage += m_TagBonusTwoPlatoons * 3;		// タッグボーナス分の加算
		
		// 二人のうち低い方の負傷レベルを使う
		int maxHurt = GetHurtCategory(); 
		int tmpHurt = m_PartnerHurtCategory;
		// The smaller of the two injury categories is used, so one injured wrestler does not drag
		// the pair's damage down while the other is fit.
		maxHurt = maxHurt < tmpHurt? maxHurt : tmpHurt;
		
		// The partner's category comes from SetPartnerConditon and must be set before this is
		// called.
		float partensUpRate = BattleConst.GetHurtPowerRate(maxHurt);		// 負傷のときの攻撃力低下率取得
		if(partensUpRate < 0.98f){													// 怪我のみ判定（もらい被害と値重複するため切り離す）
			m_Powerup_Value = GetHurtToUpPower(maxHurt);
			damage = damage * partensUpRate;
		}
		
		int condLevel = 0;													
		if(maxHurt <=1 ){															// 負傷が中以上（怪我以上）の場合は上げられない
			int plCondLevel = GetConditionToConditionLevel(m_PartsDamage);			// パーツコンディションレベルが求める
			int pnCondLevel = GetConditionToConditionLevel(m_PartnerPartsDamage);
			// 二人のうち低い方のコンディションレベルを使う
			condLevel = plCondLevel < pnCondLevel ? plCondLevel : pnCondLevel;
			m_Powerup_Value = GetConditionLevelToUpPower(condLevel);
			float div = BattleConst.GetConditionPowerRate(condLevel);
			
			damage *= div;
			
			// 最低1ダメージ
			if(damage < 1.0f){
				// The minimum of 1 again holds only when the condition block ran.
				damage = 1.0f;
			}
		}

		if(m_DisableSpecialAdd)	// 特殊補正なしならばここで終了
		{
			return damage;
		}

		// レイド補正
		damage *= m_RaidPowerUpRate;
		// スター選手(自分の強化分)
		damage *= m_StarTwoPlatoonsPowerMyUpRate;
		// スター選手(敵の弱体分)
		damage *= m_StarTwoPlatoonsPowerEnemyUpRate;

		return damage;
	}	

	// パーツダメージからコンディションレベルを取得
	private int GetConditionToConditionLevel( int[] partsDamage )
	{
		// Reads the first four entries, so the array must hold at least four parts (neck, arm,
		// leg, waist).
		int maxDamage = 0;			
		for ( int i=0; i<4; i++ )
		{
			if ( maxDamage < partsDamage[i] )
			{
				maxDamage = partsDamage[i];
			}
		}
		
		// After subtracting 1 and clamping to 0..249, dividing by 25 gives level 0 to 9. A worst
		// part of 0 or 1 gives 0, 26 gives 1, and 250 gives 9.
		maxDamage--;			// 1ポイント以下は0ポイントにする為に、-1してしまおう・・・
		// 上限値と下限値の操作
		if ( maxDamage >= 250 )
		{
			maxDamage = 249;
		}
		else if ( maxDamage < 0 )
		{
			maxDamage = 0;
		}
		
		int condLevel = maxDamage/25;
		// 上限値と下限値の操作
		if ( condLevel >= 10 )
		{
			condLevel = 9;
		}
		
		return condLevel;
	}
	
	// UP値を取得
	private int GetConditionLevelToUpPower( int condLevel )
	{
		// Levels 0 to 2 are positive, 3 is neutral and 4 to 9 are increasingly negative. Any value
		// outside 0 to 9 yields 0.
		int upPower = 0;
		
		switch( condLevel )
		{		
		// 強くなるレベル
		case 0:
			upPower = 6;	break;
		case 1:
			upPower = 4;	break;
		case 2:
			upPower = 2;	break;
		case 3:
			upPower = 0;	break;
		case 4:
			upPower = -5;	break;
		//  弱くなるレベル
		case 5:
			upPower = -20;	break;
		case 6:
			upPower = -50;	break;
		case 7:
			upPower = -70;	break;
		case 8:
			upPower = -80;	break;
		case 9:
			upPower = -90;	break;
		}
		
		return upPower;
	}
	
	// もらい被害UP値取得
	private int GetHurtToUpPower( int hurtCategory )
	{
		// Only categories 2 to 4 carry a penalty; every other category yields 0.
		int upPower = 0;
		
		switch( hurtCategory )
		{		
		// 怪我のレベル（小・中・大）
		case 2:
			upPower = -20; 		break;
		case 3:
			upPower = -50; 		break;
		case 4:
			upPower = -90; 		break;
		}
		return upPower;
	}
	
	// スキルの属性相性UP
	public float GetAttackDamage( int slotIndex, BattleConst.eAttackAttribute enemyAttr )
	{		
		// The finishing state skips the attribute table entirely and returns the raw slot damage.
		float damage = GetDamage( slotIndex );
		// 死亡状態ならば、相性計算をしない
		if ( m_EnemyDeathFlag == true )
		{
			return damage;
		}
		// Row is this slot's attack attribute and column the opponent's attribute; the product is
		// the affinity-adjusted damage.
		damage *= m_ChemistryUp[(int)GetAttackAttribute( slotIndex ), (int)enemyAttr];		// 技の相性計算
		
		return damage;
	}
	
	// 相性補正率取得
	public float GetAttributeUpRate( int slotIndex, BattleConst.eAttackAttribute enemyAttr )
	{
		// Same table entry that GetAttackDamage multiplies by, exposed on its own.
		return m_ChemistryUp[(int)GetAttackAttribute( slotIndex ), (int)enemyAttr];
	}
	// 脱出した回数
	public void AddEscapeCount(){
		// Increments the escape counter and, when stamina is at 20 or less, the low-stamina
		// counter. It does not raise m_EscapePowerUpCount, which feeds the damage bonus and only
		// changes through AddEscapePowerUpCount.
		m_EscapeCount++;						// 脱出回数をます
		// スタミナが少ないときの脱出であれば
		if ( GetStaminaRatio() <= 20 )           //スタミナ値減
		{
			m_DamageEscapeCount++;				// まさかの脱出
		}
	}
	// 威力強化用の脱出回数
	public void AddEscapePowerUpCount(){
		// Each call adds 10% to skill damage through escUp in GetSkillDamage.
		m_EscapePowerUpCount++;					// 脱出回数をます
	}
	
	public int GetEscapeCount(){
		return m_EscapeCount;
	}
	public int GetEscapePowerUpCount(){
		return m_EscapePowerUpCount;
	}
	public int GetDamageEscapeCount(){
		return m_DamageEscapeCount;
	}
	
	//--------------- タッグパートナー絆ポイント処理 -----------
	public void SetBondsPoint( int point )
	{
		// Bond points are kept within 0 to 5.
		m_BondsPoint = point;
		if(m_BondsPoint > 5)
		{
			m_BondsPoint = 5;
		}
		else if(m_BondsPoint < 0)
		{
			m_BondsPoint = 0;
		}
	}
	
	public int AddBondsPoint( int point=1 )
	{
		// A negative point subtracts. Starting from 4, adding 3 ends at 5 and adding -6 ends at 0,
		// and the clamped value is returned.
		m_BondsPoint += point;
		if(m_BondsPoint > 5){
			m_BondsPoint = 5;
		}
		else if(m_BondsPoint < 0){
			m_BondsPoint = 0;
		}
		
		return m_BondsPoint;
	}
	
	public int GetBondsPoint()
	{
		return m_BondsPoint;
	}
	
	// パートナーレベル設定用
	public void SetPartnerLevel( int level )
	{
		// Summed with m_Level in GetTwoPlatoonsSkillDamage.
		m_PartnerLevel = level;
	}
	public int GetPartnerLevel()
	{
		return m_PartnerLevel;
	}
	
	// パートナー脱出回数
	public void SetPartnerEscapeCount( int count )
	{
		// Added to m_EscapePowerUpCount for the tag escape bonus.
		m_PartnerEscapeCount = count;
	}
	public int GetPartnerEscapeCount()
	{
		return m_PartnerEscapeCount;
	}
	
	
	// 再生時間が最初のダメージタイミングを過ぎているか
	public bool GetSkillDamageTiming( int skillId )
	{
		// Answers whether the current skill's playback time has passed the first damage event in
		// the defender's effect data.
		bool inflig = false;
		
		float damageTiming = 0;
		EffAnimInfo animInf;
		
		// 首極め（ギブアップ勝利）の場合だけ 特別
		if(MonoSingleton<SkillInfo>.instance.GetData( skillId ).AttackAttribute == BattleConst.eAttackAttribute.CHOKE 
			&& MonoSingleton<SkillInfo>.instance.GetData(skillId).FallType == BattleConst.eFallType.GIVEUP)
		{
			// A choke that ends in a giveup is timed on the loop playback, and its effect data is
			// looked up under the loop-variant name (the fourth flag set).
			damageTiming = GetSkillLoopPlayTime();							// ダメージを受けるタイミング取得
			animInf = m_DamageEffAnimInfo[ BattleConst.GetEffectAnimDataName( skillId, BattleConst.eAction.DEFENSE, BattleConst.eAnimationType.SKILL, true, false, false ) ];
		}
		else
		{
			damageTiming = GetSkillPlayTime();							// ダメージを受けるタイミング取得
			animInf = m_DamageEffAnimInfo[ BattleConst.GetEffectAnimDataName( skillId, BattleConst.eAction.DEFENSE, BattleConst.eAnimationType.SKILL, false, false, false ) ];
		}	
		
		// 再生時間が0以下は判定終了
		if(damageTiming > 0)
		{
			// Missing or empty effect data gives false, as does a playback time of 0 or less.
			if(animInf != null && animInf.Length > 0)
			{
				// 再生時間が最初のダメージ判定時間を過ぎていれば
				if(damageTiming > animInf.Data[0].Time)
				{
					// True only when playback time is strictly greater than the first event's
					// time; equal times still give false.
					inflig = true;
				}
				else
				{
					inflig = false;
				}			
			}
		}
		else
		{
			inflig = false;
		}// if(damageTiming>0)
		
		return inflig;		
	}
	
	// 技による破壊で負傷するかを判定
	public void Check_DestroyInjury( int slotIndex )					
	{
		// The flag is cleared first, so callers see false after any of the early returns below.
		m_flg_DestructInjury = false;
		
		// オンライン対戦では何もしない
		if ( m_script_Battle.m_flg_OnlineBattle == true )
		{
			return;
		}
		// チュートリアル以外ならば何もしない
		if ( MonoSingleton<UserData>.instance.TutorialBattle == false )
		{
			return;
		}
		
		// Self-injury is only rolled in offline tutorial battles, and never for a tag partner.
		if ( m_MemberType == BattleConst.eMemberType.PARTNER )
		{
			// タッグバトルで自機がパートナーならば演出しない
			return;
		}
		
		// 破壊対象部位
		BattleConst.ePartsDamage destructParts = MonoSingleton<SkillInfo>.instance.GetData( m_SkillId[slotIndex] ).AttackerDamagedParts;
		// 破壊させる負傷量
		int destructInjury = MonoSingleton<SkillInfo>.instance.GetData( m_SkillId[slotIndex] ).AddInjury;
		
		// 破壊パーツのダメージを設定
		m_Destruct_PartsDamage[(int)destructParts] = destructInjury;
		
		
		//----------------------------------
		
		int destructLevel = (int)BattleConst.ePartsDamage.MAX;				// 負傷させる部位
		bool flg = false;
		int destructRatioRange = SUPER_SKILL_EFFECT_ID;
		// 抽選範囲取得
		int max = SUPER_SKILL_EFFECT_ID * destructRatioRange;
		// One roll is shared by the part-condition test below and the level-table fallback that
		// follows it.
		int rand = Random.Range( 0, max );
		
		int rate = 0;
		// 高レベル処理計算
		BattleConst.eHurtCategory hurt = BattleConst.eHurtCategory.HURT_SMALL;
		int highNumber = 1;
		// Falls back to a factor of 1 when the table's first entry is 0, so the rate is not
		// multiplied down to 0.
		if ( BattleConst.m_DestroyInjury_HighLevel_Ratio[0] != 0 )
		{
			highNumber = BattleConst.m_DestroyInjury_HighLevel_Ratio[0];
		}
		
		// Only the first part, in index order from NECK, with nonzero destruct damage is tested;
		// the loop breaks after it whether or not the roll succeeded.
		for ( int i=(int)BattleConst.ePartsDamage.NECK; i< (int)BattleConst.ePartsDamage.MAX; i++ )
		{
			// パーツ条件保有者
			if ( m_Destruct_PartsDamage[i] != 0 )
			{
				// パーツ条件から怪我するかの計算
				rate = ( ( (m_Destruct_PartsDamage[i] * destructRatioRange) / (SUPER_SKILL_EFFECT_ID) ) * highNumber )/2;
				rate /= 20;
				if ( rand < rate )
				{
					flg = true;
					destructLevel = i;
				}
				break;
			}
		}
		// Random.Range with ints excludes the upper bound, so values 0 to 7 of 0 to 9 give a small
		// injury (80%) and 8 or 9 give a middle one (20%).
		if ( flg == true )
		{
			// もらい被害の怪我か中
			if ( Random.Range(0,10) < 8 )
			{
				hurt = BattleConst.eHurtCategory.HURT_SMALL;
			}
			else
			{
				hurt = BattleConst.eHurtCategory.HURT_MIDDLE;
			}
			// 既に同じ以上の怪我ならば何もしない
			if ( m_OldHurtCategory >= (int)hurt )
			{
				return;
			}
			if ( m_CheckHurt[destructLevel] >= (int)hurt )
			{
				return;
			}
			
			m_CheckHurt[destructLevel] = (int)hurt;
			m_HurtFlag[destructLevel] = true;
			// The injury category becomes this part's level and the hurt part is recorded for
			// GetHurtParts.
			m_HurtCategory = m_CheckHurt[destructLevel];
			m_HurtParts = destructLevel;
			m_flg_DestructInjury = true;
			return;
		}
		
		// レベル別確率計算
		int rateMax = 0;
		int rateAvg = 0;
		int rateMin = 0;
		// If the part roll did not succeed, the same roll is checked against one of three
		// level-tier tables.
		if ( m_Level >= HAND_MESH_MAX )
		{
			// 高レベルであれば
			rateMax = BattleConst.m_DestroyInjury_Level_High[0];
			rateAvg = BattleConst.m_DestroyInjury_Level_High[1];
			rateMin = BattleConst.m_DestroyInjury_Level_High[2];
		}
		else if ( m_Level >= 6 )
		{
			// 6以上であれば
			rateMax = BattleConst.m_DestroyInjury_Level_Middle[0];
			rateAvg = BattleConst.m_DestroyInjury_Level_Middle[1];
			rateMin = BattleConst.m_DestroyInjury_Level_Middle[2];
		}
		else
		{
			// 低レベル
			rateMax = BattleConst.m_DestroyInjury_Level_Low[0];
			rateAvg = BattleConst.m_DestroyInjury_Level_Low[1];
			rateMin = BattleConst.m_DestroyInjury_Level_Low[2];
		}
		
		// レベル別計算
		hurt = BattleConst.eHurtCategory.HURT_SMALL;
		flg = false;
		// Thresholds are checked from smallest to largest, expecting rateMin < rateAvg < rateMax.
		// With 5, 15 and 30, a roll of 3 gives large, 10 gives middle, 20 gives small, and 40
		// gives none.
		if ( rand < rateMin )
		{
			hurt = BattleConst.eHurtCategory.HURT_LARGE;
			flg = true;
		}
		else if ( rand < rateAvg )
		{
			hurt = BattleConst.eHurtCategory.HURT_MIDDLE;
			flg = true;
		}
		else if ( rand < rateMax )
		{
			hurt = BattleConst.eHurtCategory.HURT_SMALL;
			flg = true;
		}
		
		if ( flg == true )
		{
			// 既に同じ以上の怪我ならば何もしない
			if ( m_OldHurtCategory >= (int)hurt )
			{
				return;
			}
			// Same rule as the part-condition path: no downgrade, and no repeat of an injury
			// already held.
			if ( m_CheckHurt[destructLevel] >= (int)hurt )
			{
				return;
			}
			
			m_CheckHurt[destructLevel] = (int)hurt;
			m_HurtFlag[destructLevel] = true;
			m_HurtCategory = m_CheckHurt[destructLevel];
			m_HurtParts = destructLevel;
			m_flg_DestructInjury = true;
		}
		
	}
	
	//　他クラスから参照、起動する関数
	public void SetPartsDamage( int neck, int arm, int leg, int waist ){
		// Index order is neck, arm, leg, waist, matching every other per-part array in this class.
		m_PartsDamage[0]=neck;
		m_PartsDamage[1]=arm;
		m_PartsDamage[2]=leg;
		m_PartsDamage[3]=waist;
	}
	
	// 部位別の持久力値の設定
	public void SetLastingPoint( int neck, int arm, int leg, int waist ){
		m_LastingPoint[0]=neck;
		m_LastingPoint[1]=arm;
		m_LastingPoint[2]=leg;
		m_LastingPoint[3]=waist;
	}
	
	// パーツ別のコンディションを取得
	public int GetPartsDamage( BattleConst.ePartsDamage parts ){
		return m_PartsDamage[(int)parts];
	}
	
	public void SetPartnerConditon( int neck, int arm, int leg, int waist, int hurt, float partsUp ){
		// Stores the partner state that GetTwoPlatoonsSkillDamage reads for its condition, injury
		// and full-point rates.
		m_PartnerPartsDamage[0]=neck;
		m_PartnerPartsDamage[1]=arm;
		m_PartnerPartsDamage[2]=leg;
		m_PartnerPartsDamage[3]=waist;
		m_PartnerHurtCategory = hurt;
		m_PartnerAttackUpRateFullPoint = partsUp;
	}
	
	// スキルが当たった時の傷害ポイント[頭][腕][脚][腰]（表記順）を加算
	public void AddPartsDamage( int neck, int arm, int leg, int waist, int skillID, bool checkHurt=true )
	{
		// オンライン対戦では何もしない
		if ( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE )
		{
			// Parts damage never accumulates in online fights, under either check.
			return;
		}
		if ( m_script_Battle.m_flg_OnlineBattle == true )
		{
			return;
		}
		float average = 275.0f;
		// Each part's intake rate is 1 - endurance/275. For example, endurance 110 gives 0.6, so
		// 20 incoming arm points add 12.
		float normalRate = 1 - m_LastingPoint[0]/average;
		float armRate = 1 - m_LastingPoint[1]/average;
		float legRate = 1 - m_LastingPoint[2]/average;
		float waistRate = 1 - m_LastingPoint[3]/average;
		
		// 倍率は0未満にしない
		if(normalRate < 0)
		{
			normalRate = 0;
		}
		if(armRate < 0)
		{
			armRate = 0;
		}
		if(legRate < 0)
		{
			legRate = 0;
		}
		if(waistRate < 0)
		{
			waistRate = 0;
		}
		
		//各部位のダメージポイントの最小倍率を取得
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( skillID );
		float minRate = data.MinPartsDamageRate/100.0f;
		// The skill's MinPartsDamageRate, as a percentage, raises any lower rate. High endurance
		// floored to 0 becomes 0.1 when the skill's minimum is 10.
		if(normalRate < minRate)
		{
			normalRate = minRate;
		}
		if(armRate < minRate)
		{
			armRate = minRate;
		}
		if(legRate < minRate)
		{
			legRate = minRate;
		}
		if(waistRate < minRate)
		{
			waistRate = minRate;
		}
		
		// The int cast truncates, so 7 points at a rate of 0.6 add 4.
		m_PartsDamage[0]+=((int)(neck*normalRate));
		m_PartsDamage[1]+=((int)(arm*armRate));
		m_PartsDamage[2]+=((int)(leg*legRate));
		m_PartsDamage[3]+=((int)(waist*waistRate));
		// Each part is capped at 250, the top of the range GetConditionToConditionLevel maps to
		// level 9.
		if(m_PartsDamage[0]>=250){
			m_PartsDamage[0]=250;
		}
		if(m_PartsDamage[1]>=250){
			m_PartsDamage[1]=250;
		}
		if(m_PartsDamage[2]>=250){
			m_PartsDamage[2]=250;
		}
		if(m_PartsDamage[3]>=250){
			m_PartsDamage[3]=250;
		}
		// レベル10以上なら少しずつ持久力が減る0.95倍
		if(m_Level >= 10){
			if(neck > HIT_STOP_TIME_SCALE){
				// Integer decay by 19/20: endurance 100 becomes 95 and 10 becomes 9.
				m_LastingPoint[0] = m_LastingPoint[0]*19/20;
			}
			if(arm > HIT_STOP_TIME_SCALE){
				m_LastingPoint[1] = m_LastingPoint[1]*19/20;
			}
			if(leg > HIT_STOP_TIME_SCALE){
				m_LastingPoint[2] = m_LastingPoint[2]*19/20;
			}
			if(waist > HIT_STOP_TIME_SCALE){
				m_LastingPoint[3] = m_LastingPoint[3]*19/20;
			}
		}
		
		// 怪我の判定
		if(checkHurt){
			// Passing false lets callers add damage without rolling for injury.
			hurtCheck();
		}
		
	}
	
	// 以前からの怪我レベルを設定
	public void SetOldHurtCategory( int hurt ){
		m_OldHurtCategory = hurt;
	}
	// 今回と以前の怪我レベルの高い方を返す
	public int GetHurtCategory(){
		// Current injury if it is at least the earlier one, otherwise the earlier one.
		if ( m_HurtCategory >= m_OldHurtCategory )
		{
			return m_HurtCategory;
		}
		
		return m_OldHurtCategory;
	}
	// 怪我をした部位を返す
	public int GetHurtParts(){
		return m_HurtParts;
	}
	
	// 怪我による強さの減少値を設定する
	public void SetHurtPenartyBase( float ratio )
	{
		m_HurtPenartyBase = ratio;
	}
	// 部位別の怪我レベル
	public int GetCheckHurt( BattleConst.ePartsDamage parts ){
		return m_CheckHurt[(int)parts];
	}
	
	// 怪我するかチェック
	private void hurtCheck(){
		
		// Reset before the early returns, so non-player, online and partner calls leave no hurt
		// part set.
		m_HurtParts = -1;		// 怪我部位を未指定状態にする
		
		if ( m_flg_isPlayer == false )		// プレイヤー以外では判定しない
		{
			return;
		}
		
		// オンライン対戦では何もしない
		if ( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE )
		{
			return;
		}
		if ( m_script_Battle.m_flg_OnlineBattle == true )
		{
			return;
		}
		
		if ( m_MemberType == BattleConst.eMemberType.PARTNER )
		{
			// パートナーは何もしない
			return;
		}
		
		// stock percent and level percent
		int[] checkPercent = {60,90,120,150,180,210,250};			// basic threshold
		float calcPercent = 1.0f;
		float[] percent = { 8.0f*calcPercent,11.0f*calcPercent,13.0f*calcPercent,17.0f*calcPercent,27.0f*calcPercent,67.0f*calcPercent,97.0f*calcPercent};
		int[] lebelHurt = { 2,2,3,3,3,4,4};
		
		for(int i=0;i<(int)BattleConst.ePartsDamage.MAX;i++){
			// 高い閾値から判定
			for(int k=checkPercent.Length-1;k>=0;k--){
				if( m_PartsDamageTotal[i]+m_PartsDamage[i] >= checkPercent[k] ){
					float lot = Random.Range(1.0f,100.0f);
					if( lot < percent[k]   &&  m_CheckHurt[i] < lebelHurt[k] ){
						// 既に同じ以上の怪我ならば何もしない
						if ( m_OldHurtCategory >= lebelHurt[k] )
						{
							// An earlier injury at this level stops all lower thresholds for this
							// part.
							break;
						}
						
						m_CheckHurt[i] = lebelHurt[k];
						m_HurtFlag[i] = true;
						// Only an injury that raises the overall category updates the hurt part,
						// so the recorded part is the first one to reach the highest new level.
						if ( m_HurtCategory < m_CheckHurt[i] )
						{
							m_HurtCategory = m_CheckHurt[i];
							m_HurtParts = i;		// 強いやつだけを拾え
						}
						break;
					}
				}
			}// for(int k=checkPercent.Length-1;k>=0;k--)
		}// for(int i=0;i<(int)BattleConst.ePartsDamage.MAX;i++)
	}
	
	
	// 死亡状態を設定
	public void SetDeathMode( bool flag )
	{
		m_EnemyDeathFlag = flag;
	}
	
	// 叫びボイス番号の設定
	public void SetCryVoice( int num )
	{
		// Loads three clips for the chosen voice; a number of 0 or less leaves all three null.
		m_CryNumber = num;
		
		// ボイスの読み込み
		for ( int i=0; i<3; i++ )
		{
			m_CryVoiceClip[i] = null;
			if ( m_CryNumber > 0 ) 
			{
				m_CryVoiceClip[i] = MonoSingleton<GameDataMan>.instance.LoadAudioClip( BattleConst.GetCryVoiceFullPathDataName( m_CryNumber, i ) );
			}
		}
	}
	
	// スキルの共通パーツ待機モーションのアタッチ
	private void setCommonAnim()
	{
		// 共通の攻撃、ぼうぎょ アニメーションをセットする
		for ( int i=0; i<HAND_MESH_MAX; i++ )
		{
			// Each clip is loaded by its full path name (fifth flag true) but added under the
			// short name, so one name plays the same clip on every part.
			AnimationClip atkClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip( 
				BattleConst.GetWrestlerAnimName( i, BattleConst.eAction.ATTACK, BattleConst.eAnimationType.COMMON, false, true, false ) );
			AnimationClip defClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip( 
				BattleConst.GetWrestlerAnimName( i, BattleConst.eAction.DEFENSE, BattleConst.eAnimationType.COMMON, false, true, false ) );
			// アニメーション名だけ正式にセットしておく（どこのアニメーションでも同じアニメーションを使いたいから）
			for ( int j=0; j<5; j++ )
			{
				if ( m_Animations[j] != null ) 
				{
					m_Animations[j].AddClip( atkClip, BattleConst.GetWrestlerAnimName( 
						i, BattleConst.eAction.ATTACK, BattleConst.eAnimationType.COMMON, false, false, false ) );
					m_Animations[j].AddClip( defClip, BattleConst.GetWrestlerAnimName( 
						i, BattleConst.eAction.DEFENSE, BattleConst.eAnimationType.COMMON, false, false, false ) );
				}
			}
			
			// 表情・手首データの共通データ登録
			addFaceHandCommonAnimData( (BattleConst.eCommonAnim)i, BattleConst.eAction.ATTACK );
			addFaceHandCommonAnimData( (BattleConst.eCommonAnim)i, BattleConst.eAction.DEFENSE );
			// エフェクトのデータの共通データ登録
			addEffAnimDataCommon( (BattleConst.eCommonAnim)i, BattleConst.eAction.ATTACK );
			addEffAnimDataCommon( (BattleConst.eCommonAnim)i, BattleConst.eAction.DEFENSE );
			
			// タッグアニメーションデータがあれば取得
			if ( BattleConst.IsWrestlerAnimTagData( i, BattleConst.eAnimationType.COMMON ) == true )
			{
				// Support and victim clips exist only for common animations that carry tag data.
				AnimationClip supPortClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip( 
					BattleConst.GetWrestlerAnimName( i, BattleConst.eAction.SUPORT, BattleConst.eAnimationType.COMMON, false, true, false ) );
				AnimationClip victimClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip( 
					BattleConst.GetWrestlerAnimName( i, BattleConst.eAction.VICTIM, BattleConst.eAnimationType.COMMON, false, true, false ) );
				// アニメーション名だけ正式にセットしておく（どこのアニメーションでも同じアニメーションを使いたいから）
				for ( int j=0; j<5; j++ )
				{
					if ( m_Animations[j] != null ) 
					{
						m_Animations[j].AddClip( supPortClip, BattleConst.GetWrestlerAnimName( 
							i, BattleConst.eAction.SUPORT, BattleConst.eAnimationType.COMMON, false, false, false ) );
						m_Animations[j].AddClip( victimClip, BattleConst.GetWrestlerAnimName( 
							i, BattleConst.eAction.VICTIM, BattleConst.eAnimationType.COMMON, false, false, false ) );
					}
				}
				// 表情・手首データの共通データ登録
				addFaceHandCommonAnimData( (BattleConst.eCommonAnim)i, BattleConst.eAction.SUPORT );
				addFaceHandCommonAnimData( (BattleConst.eCommonAnim)i, BattleConst.eAction.VICTIM );
				// エフェクトのデータの共通データ登録
				addEffAnimDataCommon( (BattleConst.eCommonAnim)i, BattleConst.eAction.SUPORT );
				addEffAnimDataCommon( (BattleConst.eCommonAnim)i, BattleConst.eAction.VICTIM );
			}

		}
	}
	
	// プレーヤーの共通パーツを再生する
	public void CommonPlay( BattleConst.eCommonAnim anim, BattleConst.eAction act )
	{
		// Records the playing animation and action so IsCommon and GetCommonPlayTime can find the
		// clip by name later.
		AnimationFlagClear();
		
		m_CommonPlayAnimNum = anim;
		m_CommonPlayAction = act;
		
		for ( int i=0; i<5; i++ )
		{
			if ( m_Animations[i] != null ) 
			{
				m_Animations[i].Play( BattleConst.GetWrestlerAnimName( (int)anim, act, BattleConst.eAnimationType.COMMON, false, false, false ) );
			}
		}
		
		// 表情・手首アニメーションもPlayしていく
		faceHandAnimationReset( BattleConst.GetWrestlerAnimName( (int)anim, act, BattleConst.eAnimationType.COMMON, false, false, false ) );
		// 共通のエフェクト・サウンド設定
		effectAnimDataReset( BattleConst.GetWrestlerAnimName( (int)anim, act, BattleConst.eAnimationType.COMMON, false, false, false ) );
	}
	
	public bool IsCommon()
	{
		bool flag = false;
		if ( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL )
		{
			for ( int i=0; i<5; i++ )
			{
				if ( m_Animations[i] != null ) 
				{
					// The flag ends as the result of the last non-null part checked.
					flag = m_Animations[i].IsPlaying( BattleConst.GetWrestlerAnimName( 
						(int)m_CommonPlayAnimNum, m_CommonPlayAction, BattleConst.eAnimationType.COMMON, false, false, false ) );
				}
			}
			if ( !flag )
			{
				// Clearing the record when nothing is playing makes GetCommonPlayTime return -1
				// and GetCommonPlayLength return 0 afterwards.
				m_CommonPlayAnimNum = BattleConst.eCommonAnim.NULL;
			}
		}
		return flag;
	}
			
	public float GetCommonPlayTime()
	{
		// 下半身の再生時間
		if ( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL )
		{
			// Time is read from part slot 2 only; with no common animation recorded, -1 is
			// returned.
			return m_Animations[2][ BattleConst.GetWrestlerAnimName( 
				(int)m_CommonPlayAnimNum, m_CommonPlayAction, BattleConst.eAnimationType.COMMON, false, false, false ) ].time;
		}
		return -1.0f;
	}

	public float GetCommonPlayLength()
	{
		// 下半身の再生時間
		if ( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL )
		{
			return m_Animations[2][ BattleConst.GetWrestlerAnimName( 
				(int)m_CommonPlayAnimNum, m_CommonPlayAction, BattleConst.eAnimationType.COMMON, false, false, false ) ].length;
		}
		return 0.0f;
	}
	
	// パーツ毎に共通アニメーションを外していく
	public void RemoveCommonAnimParts( BattleConst.ePartsNode node )
	{
		// Removes every common clip from the part and nulls the slot, so CommonPlay and IsCommon
		// skip that part.
		if ( m_Animations[(int)node] != null ) 
		{
			for ( int i=0; i<HAND_MESH_MAX; i++ )
			{
				m_Animations[(int)node].RemoveClip( BattleConst.GetWrestlerAnimName( 
						i, BattleConst.eAction.ATTACK, BattleConst.eAnimationType.COMMON, false, false, false ) );
				m_Animations[(int)node].RemoveClip( BattleConst.GetWrestlerAnimName( 
						i, BattleConst.eAction.DEFENSE, BattleConst.eAnimationType.COMMON, false, false, false ) );
				// タッグアクション共通アニメーションならば
				if ( BattleConst.IsWrestlerAnimTagData( i, BattleConst.eAnimationType.COMMON ) == true )
				{
					m_Animations[(int)node].RemoveClip( BattleConst.GetWrestlerAnimName( 
						i, BattleConst.eAction.SUPORT, BattleConst.eAnimationType.COMMON, false, false, false ) );
					m_Animations[(int)node].RemoveClip( BattleConst.GetWrestlerAnimName( 
						i, BattleConst.eAction.VICTIM, BattleConst.eAnimationType.COMMON, false, false, false ) );
				}
			}
			m_Animations[(int)node] = null;
		}
	}

	// 共通アニメーションの再付与
	public void AddCommonAnimParts( BattleConst.ePartsNode node )
	{
		if ( m_Animations[(int)node] != null ) 
		{
			// Existing common clips are removed first so clips are not added twice.
			RemoveCommonAnimParts( node );
		}
		// パーツごとのアニメーションコントロールを取得する
		m_Animations[(int)node] = m_WrestlerEditParts.GetPartsNodeAnimation( node );
		// AlwaysAnimate keeps the part animating even when it is not rendered.
		m_Animations[(int)node].cullingType = AnimationCullingType.AlwaysAnimate;
		
		// 共通の攻撃、ぼうぎょ アニメーションをセットする
		for ( int i=0; i<HAND_MESH_MAX; i++ )
		{
			AnimationClip atkClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip( 
				BattleConst.GetWrestlerAnimName( i, BattleConst.eAction.ATTACK, BattleConst.eAnimationType.COMMON, false, true, false ) );
			AnimationClip defClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip( 
				BattleConst.GetWrestlerAnimName( i, BattleConst.eAction.DEFENSE, BattleConst.eAnimationType.COMMON, false, true, false ) );
			if ( m_Animations[(int)node] != null ) 
			{
				// アニメーション名だけ正式にセットしておく（どこのアニメーションでも同じアニメーションを使いたいから）
				m_Animations[(int)node].AddClip( atkClip, BattleConst.GetWrestlerAnimName( 
						i, BattleConst.eAction.ATTACK, BattleConst.eAnimationType.COMMON, false, false, false) );
				m_Animations[(int)node].AddClip( defClip, BattleConst.GetWrestlerAnimName( 
						i, BattleConst.eAction.DEFENSE, BattleConst.eAnimationType.COMMON, false, false, false ) );
				// タッグアクション共通アニメーションがあれば
				if ( BattleConst.IsWrestlerAnimTagData( i, BattleConst.eAnimationType.COMMON ) == true )
				{
					AnimationClip supPortClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip( 
						BattleConst.GetWrestlerAnimName( i, BattleConst.eAction.SUPORT, BattleConst.eAnimationType.COMMON, false, true, false ) );
					AnimationClip victimClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip( 
						BattleConst.GetWrestlerAnimName( i, BattleConst.eAction.VICTIM, BattleConst.eAnimationType.COMMON, false, true, false ) );
					// アニメーション名だけ正式にセットしておく（どこのアニメーションでも同じアニメーションを使いたいから）
					m_Animations[(int)node].AddClip( supPortClip, BattleConst.GetWrestlerAnimName( 
							i, BattleConst.eAction.SUPORT, BattleConst.eAnimationType.COMMON, false, false, false ) );
					m_Animations[(int)node].AddClip( victimClip, BattleConst.GetWrestlerAnimName( 
							i, BattleConst.eAction.VICTIM, BattleConst.eAnimationType.COMMON, false, false, false ) );
				}
			}
		}
	}
}
