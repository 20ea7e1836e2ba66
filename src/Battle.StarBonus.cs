/*
 * Applies the star bonuses that each side has picked to the start of an online match, with one
 * method for singles and one for tag, plus two helpers for shared "common" animations. Both bonus
 * methods work in two passes. First, two switches turn the player's EventBurstType and the
 * opponent's OppositionEventBurstType into local flags and rates. Then those values are pushed
 * onto the wrestlers in m_Wrestler (player side at 0 and 1, opponent at 2 and 3), the skill-power
 * display, the bonus-point data, the HP bars and the skill icons. NetworkSeriesEvent_StarUpRate is
 * multiplied in place on the UserData singleton, so each call compounds it again.
 */
using UnityEngine;

public partial class Battle : MonoBehaviour
{
    	// -------------------------------
		// 星ボーナスボーナスセット
		private void SetOnlineStarBonusSingle()
		{
			// Runs only when the regulation mode is 6 and the match mode is 0. Any other
			// combination returns before anything is read or changed.
			if( MonoSingleton<UserData>.instance.NetworkRegulation_Mode != 6 ){
				return;													// ドンぴしゃモードではない
			}
			// Match mode 1 is handled by SetOnlineStarBonusTag, which runs the same two checks
			// with 1 in place of 0.
			if( MonoSingleton<UserData>.instance.NetworkMatch_Mode != 0 ){
				return;													// シングルじゃない
			}

			//-----------------------------------------

			// 自分側の効果
			bool playerAttackChange			= false;
			// Every flag starts false and every rate starts at 1f, so an effect that neither side
			// picked skips its apply step below. The flag says the step must run, and the rate is
			// what the current value is multiplied by.
			bool playerStaminaDown			= false;
			bool playerComboDown			= false;
			// The player's own pick only ever writes playerAttackMyUpRate, and the opponent's pick
			// only ever writes playerAttackEnemyDownRate. Because they are separate variables,
			// both switches can affect the same wrestler without overwriting each other.
			float playerAttackMyUpRate		= 1f;
			float playerAttackEnemyDownRate	= 1f;
			float playerStaminaDownRate		= 1f;
			float playerGutsDownRate		= 1f;
			// 相手側の効果
			bool enemyAttackChange			= false;
			// Mirror of the player-side set: the opponent's own pick fills the MyUp rate, and the
			// player's pick fills the EnemyDown, stamina and guts rates.
			bool enemyStaminaDown			= false;
			bool enemyComboDown				= false;
			float enemyAttackMyUpRate		= 1f;
			float enemyAttackEnemyDownRate	= 1f;
			float enemyStaminaDownRate		= 1f;
			float enemyGutsDownRate			= 1f;

			// 自分の環境ボーナス
			switch( (BattleConst.eStarBonus)MonoSingleton<UserData>.instance.EventBurstType ){
				// 開始時、攻撃力が 1.3倍 上がる
			case BattleConst.eStarBonus.START_NORMAL:		playerAttackChange = true;	playerAttackMyUpRate = 1.3f;	break;
				// 相手の全ての技の攻撃力を3割︎ 下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK:	enemyAttackChange = true;	enemyAttackEnemyDownRate = 0.7f;	break;
				// 相手のスタミナを３割 減らしてスタートする
			case BattleConst.eStarBonus.DOWN_ENEMY_STAMINA:	enemyStaminaDown = true;	enemyStaminaDownRate = 0.7f;	break;
				// 相手の気合を３割 減らしてスタートする
			case BattleConst.eStarBonus.DOWN_ENEMY_GUTS:	enemyComboDown = true;		enemyGutsDownRate = 0.7f;		break;
				// ここでは何もしない
			case BattleConst.eStarBonus.DISABLE_ENEMY_REVERSE:	break;
			// Picking a disable bonus does nothing in the picker's own switch. The matching case
			// in the second switch is where the opponent's same pick removes this player's
			// reversal or special skill.
			case BattleConst.eStarBonus.DISABLE_ENEMY_SPECIAL:	break;
				// 星を獲得時、次に星を獲得した時に「倍」の数を獲得する
			case BattleConst.eStarBonus.UP_NEXT_GET_STAR:		MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate *= 2;	break;
				// ここでは何もしない
			case BattleConst.eStarBonus.GET_STAR:					break;
			// These cases have no effect here. The switch has no default, so values with no case
			// at all, such as the tag-only bond and two-person bonuses, also fall through with no
			// effect in singles.
			case BattleConst.eStarBonus.RECOVER_FIGHTING_SPIRIT:	break;
				// ここから上位の効果
				// 開始時、攻撃力が 1.5倍 上がる
			case BattleConst.eStarBonus.START_STEP_UP_1:		playerAttackChange = true;	playerAttackMyUpRate = 1.5f;	break;
				// 相手の全ての技の攻撃力を4割下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_1:	enemyAttackChange = true;	enemyAttackEnemyDownRate = 0.6f;	break;
				// 相手のスタミナを５割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_STAMINA_1:	enemyStaminaDown = true;	enemyStaminaDownRate = 0.5f;	break;
				// 相手の気合を５割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_GUTS_1:	enemyComboDown = true;		enemyGutsDownRate = 0.5f;		break;
				// ここでは何もしない
			case BattleConst.eStarBonus.DISABLE_ENEMY_REVERSE_1:	break;
			// The _1 tier repeats the base tier with stronger numbers: a 1.5 attack rate, a 0.6
			// attack cut, stamina and guts halved, and a star multiplier of 3.
			case BattleConst.eStarBonus.DISABLE_ENEMY_SPECIAL_1:	break;
				// 星を獲得時、次に星を獲得した時に「3倍」の数を獲得する
			case BattleConst.eStarBonus.UP_NEXT_GET_STAR_1:	MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate *= 3;	break;
				// ここでは何もしない
			case BattleConst.eStarBonus.GET_STAR_1:					break;
			case BattleConst.eStarBonus.RECOVER_FIGHTING_SPIRIT_1:	break;
				// ここから上位の効果
				// 開始時、攻撃力が 2.0倍 上がる
			case BattleConst.eStarBonus.START_STEP_UP_2:	playerAttackChange = true;	playerAttackMyUpRate = 2.0f;	break;
				// 相手の全ての技の攻撃力を 5割下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_2:enemyAttackChange = true;	enemyAttackEnemyDownRate = 0.5f;	break;
				// 相手のスタミナを10割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_STAMINA_2:	enemyStaminaDown = true;	enemyStaminaDownRate = 0f;	break;
				// 相手の気合を 10割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_GUTS_2:	enemyComboDown = true;			enemyGutsDownRate = 0f;		break;
				// ここでは何もしない
			case BattleConst.eStarBonus.DISABLE_ENEMY_REVERSE_2:	break;
			// In the _2 tier the stamina and guts rates are 0f. These are multiplied into the
			// current values later, so they drive stamina and guts to zero rather than subtracting
			// a fixed amount.
			case BattleConst.eStarBonus.DISABLE_ENEMY_SPECIAL_2:	break;
				// 星を獲得時、次に星を獲得した時に「4倍」の数を獲得する
			case BattleConst.eStarBonus.UP_NEXT_GET_STAR_2:	MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate *= 4;	break;
				// ここでは何もしない
			case BattleConst.eStarBonus.GET_STAR_2:					break;
			// The star multiplier is changed directly on UserData with *= rather than through a
			// local, so picks from both sides compound. If both sides pick UP_NEXT_GET_STAR_1, a
			// rate of 1 becomes 1 × 3 × 3 = 9.
			case BattleConst.eStarBonus.RECOVER_FIGHTING_SPIRIT_2:	break;
			}

			// 相手の環境ボーナス
			switch( (BattleConst.eStarBonus)MonoSingleton<UserData>.instance.OppositionEventBurstType ){
				// 開始時、相手の攻撃力が 1.3倍 上がる
			case BattleConst.eStarBonus.START_NORMAL:		enemyAttackChange = true;	enemyAttackMyUpRate = 1.3f;	break;
				// 自分の全ての技の攻撃力を 3割下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK:	playerAttackChange = true;	playerAttackEnemyDownRate = 0.7f;	break;
				// 自分のスタミナを３割減らしてスタートさせる
			case BattleConst.eStarBonus.DOWN_ENEMY_STAMINA:	playerStaminaDown = true;	playerStaminaDownRate = 0.7f;	break;
				// 自分の気合を３割減らしてスタートさせる
			case BattleConst.eStarBonus.DOWN_ENEMY_GUTS:	playerComboDown = true;		playerGutsDownRate = 0.7f;		break;
				// 自分のリバーサルを消滅させる
			case BattleConst.eStarBonus.DISABLE_ENEMY_REVERSE:	m_SkillIcon.AddReverse();	break;
				// 自分のスペシャルスキルを使えなくする
			case BattleConst.eStarBonus.DISABLE_ENEMY_SPECIAL:	m_SkillIcon.Set_Disable_SpecialSkill( true );	break;
				// 星を獲得時、次に星を獲得した時に「倍」の数を獲得する
			case BattleConst.eStarBonus.UP_NEXT_GET_STAR:	MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate *= 2;	break;
				// ここでは何もしない
			case BattleConst.eStarBonus.GET_STAR:					break;
			// The opponent's pick is read with the same enum but applied to the opposite side. For
			// example, DOWN_ENEMY_STAMINA from the opponent sets playerStaminaDown. The disable
			// cases here act on m_SkillIcon at once instead of setting a flag.
			case BattleConst.eStarBonus.RECOVER_FIGHTING_SPIRIT:	break;
				// ここから上位の効果
				// 開始時、相手の攻撃力が 1.5倍 上がる
			case BattleConst.eStarBonus.START_STEP_UP_1:	enemyAttackChange = true;	enemyAttackMyUpRate = 1.5f;	break;
				// 自分の全ての技の攻撃力を４割下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_1:	playerAttackChange = true;	playerAttackEnemyDownRate = 0.6f;	break;
				// 自分のスタミナを５割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_STAMINA_1:	playerStaminaDown = true;	playerStaminaDownRate = 0.5f;	break;
				// 自分の気合を５割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_GUTS_1:	playerComboDown = true;		playerGutsDownRate = 0.5f;		break;
				// 自分のリバーサルを消滅させ、スペシャルスキルも使えなくする
			case BattleConst.eStarBonus.DISABLE_ENEMY_REVERSE_1:	m_SkillIcon.AddReverse();	m_SkillIcon.Set_Disable_SpecialSkill( true );	break;
				// 自分のスペシャルスキルを使えなくする
			case BattleConst.eStarBonus.DISABLE_ENEMY_SPECIAL_1:	m_SkillIcon.Set_Disable_SpecialSkill( true );	break;
				// 星を獲得時、次に星を獲得した時に「3倍」の数を獲得する
			case BattleConst.eStarBonus.UP_NEXT_GET_STAR_1:	MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate *= 3;	break;
				// ここでは何もしない
			case BattleConst.eStarBonus.GET_STAR_1:					break;
			// From the opponent, DISABLE_ENEMY_REVERSE_1 both calls AddReverse and disables the
			// special skill, while DISABLE_ENEMY_SPECIAL_1 only disables the special skill.
			case BattleConst.eStarBonus.RECOVER_FIGHTING_SPIRIT_1:	break;
				// ここから上位の効果
				// 開始時、相手の攻撃力が 2.0倍 上がる
			case BattleConst.eStarBonus.START_STEP_UP_2:	enemyAttackChange = true;	enemyAttackMyUpRate = 2.0f;	break;
				// 自分の全ての技の攻撃力を５割下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_2:playerAttackChange = true;	playerAttackEnemyDownRate = 0.5f;	break;
				// 自分のスタミナを10割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_STAMINA_2:	playerStaminaDown = true;	playerStaminaDownRate = 0f;	break;
				// 自分の気合を10割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_GUTS_2:	playerComboDown = true;		playerGutsDownRate = 0f;		break;
				// 自分のリバーサルを消滅させ、スペシャルスキルも使えなくする
			case BattleConst.eStarBonus.DISABLE_ENEMY_REVERSE_2:	m_SkillIcon.AddReverse();	m_SkillIcon.Set_Disable_SpecialSkill( true );	break;
				// 自分のリバーサルを消滅させ、スペシャルスキルも使えなくする
			case BattleConst.eStarBonus.DISABLE_ENEMY_SPECIAL_2:	m_SkillIcon.AddReverse();	m_SkillIcon.Set_Disable_SpecialSkill( true );	break;
				// 星を獲得時、次に星を獲得した時に「4倍」の数を獲得する
			case BattleConst.eStarBonus.UP_NEXT_GET_STAR_2:	MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate *= 4;	break;
				// ここでは何もしない
			case BattleConst.eStarBonus.GET_STAR_2:					break;
			// In the _2 tier, both disable picks from the opponent do the same thing: they remove
			// the reversal and disable the special skill.
			case BattleConst.eStarBonus.RECOVER_FIGHTING_SPIRIT_2:	break;
			}

			//-----------------------------------------
			// 攻撃力設定
			if( playerAttackChange ){
				// A setter is called only for a rate that moved away from 1f. If the player only
				// suffers the opponent's attack cut, only Set_StarEnemyPowerUpRate is called, with
				// values such as 0.7, 0.6 or 0.5.
				if( playerAttackMyUpRate != 1f ){
					m_Wrestler[ 0 ].Set_StarMyPowerUpRate( playerAttackMyUpRate );
				}
				// The value passed to Set_StarEnemyPowerUpRate is a reduction factor below 1, for
				// example 0.7 for the base DOWN_ENEMY_ATTACK.
				if( playerAttackEnemyDownRate != 1f ){
					m_Wrestler[ 0 ].Set_StarEnemyPowerUpRate( playerAttackEnemyDownRate );
				}
				// プレイヤーの技の効果を設定
				m_PlayerTotalDamage = 0;															// プレイヤーの合計ダメージをクリア
				// This loop rebuilds the three skill entries after the rates are set, so the
				// damage is re-read once the change is in place. For each slot it takes the skill
				// id from row 0 of m_WrestlerSkillIDTable and gets the attack attribute from
				// SkillInfo. It then re-reads the wrestler's damage and hands it to both
				// m_SkillPower and m_BonusPointData. m_PlayerTotalDamage was zeroed just before,
				// so it ends as the sum of the three new values.
				for( int i=0; i<3; i++ ){
					int skillid=m_WrestlerSkillIDTable[0, i];										// スキルID取得
					SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( skillid );		// スキル情報
					// The cast to int drops any fraction before the value is summed and stored. A
					// damage of 123.9 becomes 123.
					int damage = (int)m_Wrestler[ 0 ].GetDamage( i );								// ダメージ取得
					// プレイヤーの技の効果を設定
					m_SkillPower.SetPower( BattleConst.eCharaType.PLAYER, i, damage, data.AttackAttribute, false );
					m_PlayerTotalDamage += damage;													// プレイヤーの合計ダメージを加算
					m_BonusPointData.SetPlayerSkillDamage( i, damage );
				}
			}
			// Mirror of the player block: it uses wrestler 2 and row 2 of the skill table, and
			// rebuilds m_EnemyTotalDamage from zero.
			if( enemyAttackChange ){
				if( enemyAttackMyUpRate != 1f ){
					m_Wrestler[ 2 ].Set_StarMyPowerUpRate( enemyAttackMyUpRate );
				}
				if( enemyAttackEnemyDownRate != 1f ){
					m_Wrestler[ 2 ].Set_StarEnemyPowerUpRate( enemyAttackEnemyDownRate );
				}
				// 相手の技の効果を設定
				m_EnemyTotalDamage = 0;	// 相手の合計ダメージをクリア
				for( int i=0; i<3; i++ ){
					int skillid=m_WrestlerSkillIDTable[2, i];										// スキルID取得
					SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( skillid );		// スキル情報
					int damage = (int)m_Wrestler[ 2 ].GetDamage( i );								// ダメージ取得
					// 相手の技の効果を設定
					m_SkillPower.SetPower( BattleConst.eCharaType.ENEMY, i, damage, data.AttackAttribute, false );
					m_EnemyTotalDamage += damage;	// 相手の合計ダメージを加算
					m_BonusPointData.SetEnemySkillDamage( i, damage );
				}
			}
			// スタミナ設定
			if( playerStaminaDown ){	// 開始時、スタミナを下げる
				// The HP bar receives the rate itself as its fill, for example 0.5 for half. The
				// stamina value is scaled separately just below.
				m_BattleHpBar.SetHpBar( BattleConst.eCharaType.PLAYER, playerStaminaDownRate );
				// The player side scales m_PlayerFirstStamina, while the enemy side scales its
				// current GetStamina(). With a first stamina of 1000 and a rate of 0.5 the result
				// is 500; a rate of 0f gives 0.
				float lifenum = m_PlayerFirstStamina * playerStaminaDownRate;
				// ワレスラーのHP設定
				m_Wrestler[ 0 ].SetStamina( lifenum );
				// SetStamina and SetRealStamina receive the same number, so the two stamina values
				// start this match equal.
				m_Wrestler[ 0 ].SetRealStamina( lifenum );
			}
			if( enemyStaminaDown ){
				m_BattleHpBar.SetHpBar( BattleConst.eCharaType.ENEMY, enemyStaminaDownRate );
				// The enemy's stamina is scaled from its current value. With a stamina of 900 and
				// a rate of 0.7 the result is 630.
				float lifenum = m_Wrestler[ 2 ].GetStamina() * enemyStaminaDownRate;
				// ワレスラーのHP設定
				m_Wrestler[ 2 ].SetStamina( lifenum );
				m_Wrestler[ 2 ].SetRealStamina( lifenum );
			}
			// 気合ゲージ設定
			if( playerComboDown ){	// 気合ゲージを下げる
				// Guts are scaled from the current value. With guts of 80 and a rate of 0.7 the
				// result is 56; the _2 tier's 0f empties the gauge.
				float guts = m_Wrestler[ 0 ].GetGatsu() * playerGutsDownRate;
				m_Wrestler[ 0 ].SetGatsu( guts );
			}
			if( enemyComboDown ){
				float guts = m_Wrestler[ 2 ].GetGatsu() * enemyGutsDownRate;
				m_Wrestler[ 2 ].SetGatsu( guts );
			}
		}

		// -------------------------------
		// タッグボーナスセット
		private void SetOnlineStarBonusTag()
		{
			// Same regulation-mode check as the singles method, but only match mode 1 continues.
			if( MonoSingleton<UserData>.instance.NetworkRegulation_Mode != 6 ){
				return;													// ドンぴしゃモードではない
			}
			if( MonoSingleton<UserData>.instance.NetworkMatch_Mode != 1 ){
				return;													// タッグじゃない
			}

			//-----------------------------------------

			// 自分側の効果
			bool playerAttackChange				= false;
			// The tag version adds flags for bond points, two-person attack power and rest-tag
			// stamina recovery. It also adds player-only reversal and special-skill flags, which
			// are applied at the end instead of inside the switch.
			bool playerStaminaDown				= false;
			bool playerComboDown				= false;
			bool playerTwoPlatoons				= false;
			bool playerStaminaRecovery			= false;
			// There are no enemy versions of these two flags. Only the opponent's disable picks
			// set them, and only the player side is affected.
			bool playerReverseDisable			= false;
			bool playerSpecialDisable			= false;
			float playerAttackMyUpRate			= 1f;
			float playerAttackEnemyDownRate		= 1f;
			float playerStaminaDownRate			= 1f;
			float playerGutsDownRate			= 1f;
			// Bond changes are integer deltas starting at 0. Both switches add to them rather than
			// assign them, so picks from both sides combine.
			int playerBondsPointUp				= 0;
			float playerTwoPlatoonsMyUpRate		= 1f;
			float playerTwoPlatoonsEnemyDownRate= 1f;
			// The recovery multiplier is an integer starting at 1 and is only passed on when its
			// flag is set. It is later set to 2, 3 or 4.
			int playerStaminaRecoveryUpRate		= 1;
			// 相手側の効果
			bool enemyAttackChange				= false;
			bool enemyStaminaDown				= false;
			bool enemyComboDown					= false;
			bool enemyTwoPlatoons				= false;
			bool enemyStaminaRecovery			= false;
			float enemyAttackMyUpRate			= 1f;
			float enemyAttackEnemyDownRate		= 1f;
			float enemyStaminaDownRate			= 1f;
			float enemyGutsDownRate				= 1f;
			int enemyBondsPointUp				= 0;
			float enemyTwoPlatoonsMyUpRate		= 1f;
			float enemyTwoPlatoonsEnemyDownRate	= 1f;
			int enemyStaminaRecoveryUpRate		= 1;

			// 自分の環境ボーナス
			switch( (BattleConst.eStarBonus)MonoSingleton<UserData>.instance.EventBurstType ){
				// 開始時、攻撃力が 1.3倍 上がる
			case BattleConst.eStarBonus.START_NORMAL:		playerAttackChange = true;	playerAttackMyUpRate = 1.3f;	break;
				// 相手の全ての技の攻撃力を3割︎ 下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK:	enemyAttackChange = true;	enemyAttackEnemyDownRate = 0.7f;	break;
				// 相手のスタミナを３割 減らしてスタートする
			case BattleConst.eStarBonus.DOWN_ENEMY_STAMINA:	enemyStaminaDown = true;	enemyStaminaDownRate = 0.7f;	break;
				// 相手の気合を３割 減らしてスタートする
			case BattleConst.eStarBonus.DOWN_ENEMY_GUTS:	enemyComboDown = true;		enemyGutsDownRate = 0.7f;		break;
				// ここでは何もしない
			case BattleConst.eStarBonus.DISABLE_ENEMY_REVERSE:	break;
			// As in singles, the picker's own disable bonus has no effect here. The opponent's
			// switch turns it into playerReverseDisable or playerSpecialDisable.
			case BattleConst.eStarBonus.DISABLE_ENEMY_SPECIAL:	break;
				// 星を獲得時、次に星を獲得した時に「倍」の数を獲得する
			case BattleConst.eStarBonus.UP_NEXT_GET_STAR:		MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate *= 2;	break;
				// ここでは何もしない
			case BattleConst.eStarBonus.GET_STAR:					break;
			// The attack-tag bonuses below reuse playerAttackMyUpRate and
			// enemyAttackEnemyDownRate, so they flow through the same attack step as START_NORMAL.
			// Each side picks a single value, so only one of them writes the variable.
			case BattleConst.eStarBonus.RECOVER_FIGHTING_SPIRIT:	break;
				// 絆ポイントを、通常より1︎ポイント多く獲得できる
			case BattleConst.eStarBonus.UP_PLAYER_BONDS:		playerBondsPointUp ++;										break;
				// 相手の絆ポイントを、通常より 1ポイント 減ったところから、スタートさせる
			case BattleConst.eStarBonus.DOWN_ENEMY_BONDS:	enemyBondsPointUp --;										break;
				// ２人掛け可能になる際の２人掛けのパワーを 2割ほど 上昇させられる
			case BattleConst.eStarBonus.UP_PLAYER_TWO_PLATOONS:		playerTwoPlatoons = true;	playerTwoPlatoonsMyUpRate = 1.2f;	break;
				// 相手の２人掛けのパワーを２割ほど 下げることが出来る
			case BattleConst.eStarBonus.DOWN_ENEMY_TWO_PLATOONS:	enemyTwoPlatoons = true;	enemyTwoPlatoonsEnemyDownRate = 0.8f;	break;
				// 攻撃タッチ時の攻撃力を 20%︎ 上げる
			case BattleConst.eStarBonus.UP_PLAYER_ATTACK_TAG:	playerAttackChange = true;	playerAttackMyUpRate = 1.2f;		break;
				// 相手の攻撃タッグ時を 20%下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_TAG:	enemyAttackChange = true;	enemyAttackEnemyDownRate = 0.8f;	break;
				// 休みタッチ時のスタミナの回復力を 2倍にする
			case BattleConst.eStarBonus.UP_RECOVER_STAMINA:	playerStaminaRecovery = true;		playerStaminaRecoveryUpRate = 2;	break;
				// 何も起こらない
			case BattleConst.eStarBonus.DUMMY: break;
				// ここから上位の効果
				// 開始時、攻撃力が 1.5倍 上がる
			case BattleConst.eStarBonus.START_STEP_UP_1:	playerAttackChange = true;	playerAttackMyUpRate = 1.5f;		break;
				// 相手の全ての技の攻撃力を4割下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_1:enemyAttackChange = true;	enemyAttackEnemyDownRate = 0.6f;	break;
				// 相手のスタミナを５割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_STAMINA_1:	enemyStaminaDown = true;	enemyStaminaDownRate = 0.5f;	break;
				// 相手の気合を５割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_GUTS_1:	enemyComboDown = true;		enemyGutsDownRate = 0.5f;		break;
				// ここでは何もしない
			case BattleConst.eStarBonus.DISABLE_ENEMY_REVERSE_1:	break;
			// The _1 tier raises the numbers: 2 bond points, two-person power 1.3 up or 0.7 down,
			// attack-tag 1.3 or 0.7, and a rest-recovery multiplier of 3.
			case BattleConst.eStarBonus.DISABLE_ENEMY_SPECIAL_1:	break;
				// 星を獲得時、次に星を獲得した時に「3倍」の数を獲得する
			case BattleConst.eStarBonus.UP_NEXT_GET_STAR_1:	MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate *= 3;	break;
				// ここでは何もしない
			case BattleConst.eStarBonus.GET_STAR_1:					break;
			// These entries have no effect in tag either.
			case BattleConst.eStarBonus.RECOVER_FIGHTING_SPIRIT_1:	break;
				// 絆ポイントを、通常より２ポイント多く獲得できる
			case BattleConst.eStarBonus.UP_PLAYER_BONDS_1:		playerBondsPointUp += 2;									break;
				// 相手の絆ポイントを、通常より２︎ポイント減ったところから、スタートさせる
			case BattleConst.eStarBonus.DOWN_ENEMY_BONDS_1:	enemyBondsPointUp -= 2;									break;
				// ２人掛け可能になる際の２人掛けのパワーを 3割ほど 上昇させられる
			case BattleConst.eStarBonus.UP_PLAYER_TWO_PLATOONS_1:	playerTwoPlatoons = true;	playerTwoPlatoonsMyUpRate = 1.3f;	break;
				// 相手の２人掛けのパワーを３割ほど 下げることが出来る
			case BattleConst.eStarBonus.DOWN_ENEMY_TWO_PLATOONS_1:	enemyTwoPlatoons = true;	enemyTwoPlatoonsEnemyDownRate = 0.7f;	break;
				// 攻撃タッチ時の攻撃力を 30%上げる
			case BattleConst.eStarBonus.UP_PLAYER_ATTACK_TAG_1:	playerAttackChange = true;	playerAttackMyUpRate = 1.3f;	break;
				// 相手の攻撃タッグ時を 30%下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_TAG_1:enemyAttackChange = true;	enemyAttackEnemyDownRate = 0.7f;	break;
				// 休みタッチ時のスタミナの回復力を 3倍にする
			case BattleConst.eStarBonus.UP_RECOVER_STAMINA_1:	playerStaminaRecovery = true;playerStaminaRecoveryUpRate = 3;	break;
				// 何も起こらない
			case BattleConst.eStarBonus.DUMMY_1: break;
				// ここから上位の効果
				// 開始時、攻撃力が 2.0倍 上がる
			case BattleConst.eStarBonus.START_STEP_UP_2:	playerAttackChange = true;	playerAttackMyUpRate = 2.0f;		break;
				// 相手の全ての技の攻撃力を５割下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_2:enemyAttackChange = true;	enemyAttackEnemyDownRate = 0.5f;	break;
				// 相手のスタミナを10割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_STAMINA_2:	enemyStaminaDown = true;	enemyStaminaDownRate = 0f;	break;
				// 相手の気合を 10割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_GUTS_2:	enemyComboDown = true;			enemyGutsDownRate = 0f;		break;
				// ここでは何もしない
			case BattleConst.eStarBonus.DISABLE_ENEMY_REVERSE_2:	break;
			// In the _2 tier the stamina and guts rates of 0f reduce those values to zero when
			// they are applied.
			case BattleConst.eStarBonus.DISABLE_ENEMY_SPECIAL_2:	break;
				// 星を獲得時、次に星を獲得した時に「4倍」の数を獲得する
			case BattleConst.eStarBonus.UP_NEXT_GET_STAR_2:	MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate *= 4;	break;
				// ここでは何もしない
			case BattleConst.eStarBonus.GET_STAR_2:					break;
			// The _2 bond picks change both sides at once. UP_PLAYER_BONDS_2 adds 2 to the
			// player's delta and takes 1 from the enemy's delta.
			case BattleConst.eStarBonus.RECOVER_FIGHTING_SPIRIT_2:	break;
				// 絆ポイントを2ポイント多く獲得し、相手の絆ポイントを1ポイント減らす
			case BattleConst.eStarBonus.UP_PLAYER_BONDS_2:		playerBondsPointUp += 2;	enemyBondsPointUp --;			break;
				// 相手の絆ポイントを2ポイント減らし、絆ポイントを1ポイント多く獲得する
			case BattleConst.eStarBonus.DOWN_ENEMY_BONDS_2:	enemyBondsPointUp -= 2;	playerBondsPointUp ++;				break;
				// ２人掛け可能になる際の２人掛けのパワーを 5割ほど 上昇させられる
			case BattleConst.eStarBonus.UP_PLAYER_TWO_PLATOONS_2:playerTwoPlatoons = true;	playerTwoPlatoonsMyUpRate = 1.5f;break;
				// 相手の２人掛けのパワーを５割ほど 下げることが出来る
			case BattleConst.eStarBonus.DOWN_ENEMY_TWO_PLATOONS_2:enemyTwoPlatoons = true;	enemyTwoPlatoonsEnemyDownRate = 0.5f;	break;
				// 攻撃タッチ時の攻撃力を 50%上げる
			case BattleConst.eStarBonus.UP_PLAYER_ATTACK_TAG_2:	playerAttackChange = true;	playerAttackMyUpRate = 1.5f;	break;
				// 相手の攻撃タッグ時を 50%下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_TAG_2:enemyAttackChange = true;	enemyAttackEnemyDownRate = 0.5f;	break;
				// 休みタッチ時のスタミナの回復力を 4倍にする
			case BattleConst.eStarBonus.UP_RECOVER_STAMINA_2:	playerStaminaRecovery = true;	playerStaminaRecoveryUpRate = 4;	break;
				// 何も起こらない
			case BattleConst.eStarBonus.DUMMY_2: break;
			}

			// 相手の環境ボーナス
			switch( (BattleConst.eStarBonus)MonoSingleton<UserData>.instance.OppositionEventBurstType ){
				// 開始時、相手の攻撃力が 1.3倍 上がる
			case BattleConst.eStarBonus.START_NORMAL:		enemyAttackChange = true;	enemyAttackMyUpRate = 1.3f;	break;
				// 自分の全ての技の攻撃力を 3割下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK:	playerAttackChange = true;	playerAttackEnemyDownRate = 0.7f;	break;
				// 自分のスタミナを３割減らしてスタートさせる
			case BattleConst.eStarBonus.DOWN_ENEMY_STAMINA:	playerStaminaDown = true;	playerStaminaDownRate = 0.7f;	break;
				// 自分の気合を３割減らしてスタートさせる
			case BattleConst.eStarBonus.DOWN_ENEMY_GUTS:	playerComboDown = true;		playerGutsDownRate = 0.7f;		break;
				// 自分のリバーサルを消滅させる
			case BattleConst.eStarBonus.DISABLE_ENEMY_REVERSE:	playerReverseDisable = true;		break;
				// 自分のスペシャルスキルを使えなくする
			case BattleConst.eStarBonus.DISABLE_ENEMY_SPECIAL:	playerSpecialDisable = true;		break;
				// 星を獲得時、次に星を獲得した時に「倍」の数を獲得する
			case BattleConst.eStarBonus.UP_NEXT_GET_STAR:	MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate *= 2;	break;
				// ここでは何もしない
			case BattleConst.eStarBonus.GET_STAR:					break;
			// The opponent's disable picks are only recorded as flags here. They take effect after
			// every other bonus has been applied.
			case BattleConst.eStarBonus.RECOVER_FIGHTING_SPIRIT:	break;
				// 相手が絆ポイントを、通常より1︎ポイント多く獲得できる
			case BattleConst.eStarBonus.UP_PLAYER_BONDS:			enemyBondsPointUp ++;		break;
				// 自分の絆ポイントを、通常より 1ポイント 減ったところから、スタートさせる
			case BattleConst.eStarBonus.DOWN_ENEMY_BONDS:		playerBondsPointUp --;		break;
				// 相手の２人掛けのパワーを 2割ほど 上昇させる
			case BattleConst.eStarBonus.UP_PLAYER_TWO_PLATOONS:	enemyTwoPlatoons = true;	enemyTwoPlatoonsMyUpRate = 1.2f;	break;
				// 自分の２人掛けのパワーを２割ほど 下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_TWO_PLATOONS:	playerTwoPlatoons = true;	playerTwoPlatoonsEnemyDownRate = 0.8f;	break;
				// 相手の攻撃タッチ時の攻撃力を 20%︎ 上げる
			case BattleConst.eStarBonus.UP_PLAYER_ATTACK_TAG:	enemyAttackChange = true;		enemyAttackMyUpRate = 1.2f;			break;
				// 自分の攻撃タッグ時を 20%下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_TAG:	playerAttackChange = true;		playerAttackEnemyDownRate = 0.8f;	break;
				// 相手の休みタッチ時のスタミナの回復力を 2倍にする
			case BattleConst.eStarBonus.UP_RECOVER_STAMINA:		enemyStaminaRecovery = true;	enemyStaminaRecoveryUpRate = 2;		break;
				// 何も起こらない
			case BattleConst.eStarBonus.DUMMY: break;
				// ここから上位の効果
				// 開始時、相手の攻撃力が 1.5倍 上がる
			case BattleConst.eStarBonus.START_STEP_UP_1:	enemyAttackChange = true;	enemyAttackMyUpRate = 1.5f;	break;
				// 自分の全ての技の攻撃力を４割下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_1:	playerAttackChange = true;	playerAttackEnemyDownRate = 0.6f;	break;
				// 自分のスタミナを５割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_STAMINA_1:	playerStaminaDown = true;	playerStaminaDownRate = 0.5f;	break;
				// 自分の気合を５割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_GUTS_1:	playerComboDown = true;		playerGutsDownRate = 0.5f;		break;
				// 自分のリバーサルを消滅させ、スペシャルスキルも使えなくする
			case BattleConst.eStarBonus.DISABLE_ENEMY_REVERSE_1:	playerReverseDisable = true;	playerSpecialDisable = true;	break;
				// 自分のスペシャルスキルを使えなくする
			case BattleConst.eStarBonus.DISABLE_ENEMY_SPECIAL_1:	playerSpecialDisable = true;	break;
				// 星を獲得時、次に星を獲得した時に「3倍」の数を獲得する
			case BattleConst.eStarBonus.UP_NEXT_GET_STAR_1:	MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate *= 3;	break;
				// ここでは何もしない
			case BattleConst.eStarBonus.GET_STAR_1:					break;
			// The opponent's UP_PLAYER_BONDS_1 raises enemyBondsPointUp, while its
			// DOWN_ENEMY_BONDS_1 lowers playerBondsPointUp.
			case BattleConst.eStarBonus.RECOVER_FIGHTING_SPIRIT_1:	break;
				// 相手が絆ポイントを、通常より２ポイント多く獲得できる
			case BattleConst.eStarBonus.UP_PLAYER_BONDS_1:		enemyBondsPointUp += 2;		break;
				// 自分の絆ポイントを、通常より２︎ポイント減ったところから、スタートさせる
			case BattleConst.eStarBonus.DOWN_ENEMY_BONDS_1:		playerBondsPointUp -= 2;	break;
				// 相手の２人掛けのパワーを 3割ほど 上昇させる
			case BattleConst.eStarBonus.UP_PLAYER_TWO_PLATOONS_1:enemyTwoPlatoons = true;	enemyTwoPlatoonsMyUpRate = 1.3f;	break;
				// 自分の２人掛けのパワーを３割ほど 下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_TWO_PLATOONS_1:	playerTwoPlatoons = true;	playerTwoPlatoonsEnemyDownRate = 0.7f;	break;
				// 相手の攻撃タッチ時の攻撃力を 30%︎ 上げる
			case BattleConst.eStarBonus.UP_PLAYER_ATTACK_TAG_1:	enemyAttackChange = true;	enemyAttackMyUpRate = 1.3f;		break;
				// 自分の攻撃タッグ時を 30%下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_TAG_1:playerAttackChange = true;	playerAttackEnemyDownRate = 0.7f;	break;
				// 相手の休みタッチ時のスタミナの回復力を 3倍にする
			case BattleConst.eStarBonus.UP_RECOVER_STAMINA_1:	enemyStaminaRecovery = true;	enemyStaminaRecoveryUpRate = 3;	break;
				// 何も起こらない
			case BattleConst.eStarBonus.DUMMY_1: break;
				// ここから上位の効果
				// 開始時、相手の攻撃力が 2.0倍 上がる
			case BattleConst.eStarBonus.START_STEP_UP_2:	enemyAttackChange = true;	enemyAttackMyUpRate = 2.0f;	break;
				// 自分の全ての技の攻撃力を５割下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_2:playerAttackChange = true;	playerAttackEnemyDownRate = 0.5f;	break;
				// 自分のスタミナを10割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_STAMINA_2:	playerStaminaDown = true;	playerStaminaDownRate = 0f;	break;
				// 自分の気合を10割下げてスタート
			case BattleConst.eStarBonus.DOWN_ENEMY_GUTS_2:	playerComboDown = true;		playerGutsDownRate = 0f;		break;
				// 自分のリバーサルを消滅させ、スペシャルスキルも使えなくする
			case BattleConst.eStarBonus.DISABLE_ENEMY_REVERSE_2:	playerReverseDisable = true;	playerSpecialDisable = true;	break;
				// 自分のリバーサルを消滅させ、スペシャルスキルも使えなくする
			case BattleConst.eStarBonus.DISABLE_ENEMY_SPECIAL_2:	playerReverseDisable = true;	playerSpecialDisable = true;	break;
				// 星を獲得時、次に星を獲得した時に「4倍」の数を獲得する
			case BattleConst.eStarBonus.UP_NEXT_GET_STAR_2:	MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate *= 4;	break;
				// ここでは何もしない
			case BattleConst.eStarBonus.GET_STAR_2:					break;
			// The deltas from both switches add up. If the player picks UP_PLAYER_BONDS_1 (+2) and
			// the opponent picks DOWN_ENEMY_BONDS_2 (player −2, enemy +1), the player's net delta
			// is 0 and the enemy's is +1.
			case BattleConst.eStarBonus.RECOVER_FIGHTING_SPIRIT_2:	break;
				// 相手が絆ポイントを2ポイント多く獲得し、自分の絆ポイントを1ポイント減らす
			case BattleConst.eStarBonus.UP_PLAYER_BONDS_2:		enemyBondsPointUp += 2;		playerBondsPointUp --;			break;
				// 自分の絆ポイントを2ポイント減らし、相手が絆ポイントを1ポイント多く獲得する
			case BattleConst.eStarBonus.DOWN_ENEMY_BONDS_2:		playerBondsPointUp -= 2;		enemyBondsPointUp ++;	break;
				// 相手の２人掛けのパワーを 5割ほど 上昇させる
			case BattleConst.eStarBonus.UP_PLAYER_TWO_PLATOONS_2:enemyTwoPlatoons = true;	enemyTwoPlatoonsMyUpRate = 1.5f;	break;
				// 自分の２人掛けのパワーを５割ほど 下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_TWO_PLATOONS_2:	playerTwoPlatoons = true;	playerTwoPlatoonsEnemyDownRate = 0.5f;	break;
				// 相手の攻撃タッチ時の攻撃力を 50%上げる
			case BattleConst.eStarBonus.UP_PLAYER_ATTACK_TAG_2:	enemyAttackChange = true;		enemyAttackMyUpRate = 1.5f;		break;
				// 自分の攻撃タッグ時を 50%下げる
			case BattleConst.eStarBonus.DOWN_ENEMY_ATTACK_TAG_2:playerAttackChange = true;	playerAttackEnemyDownRate = 0.5f;	break;
				// 相手の休みタッチ時のスタミナの回復力を 4倍にする
			case BattleConst.eStarBonus.UP_RECOVER_STAMINA_2:	enemyStaminaRecovery = true;	enemyStaminaRecoveryUpRate = 4;	break;
				// 何も起こらない
			case BattleConst.eStarBonus.DUMMY_2: break;
			}

			//-----------------------------------------

			// 攻撃力設定
			if( playerAttackChange ){
				// Both partners on a side receive the same rate, and each rate is still passed
				// only when it differs from 1f.
				if( playerAttackMyUpRate != 1f ){
					m_Wrestler[ 0 ].Set_StarMyPowerUpRate( playerAttackMyUpRate );
					m_Wrestler[ 1 ].Set_StarMyPowerUpRate( playerAttackMyUpRate );
				}
				if( playerAttackEnemyDownRate != 1f ){
					m_Wrestler[ 0 ].Set_StarEnemyPowerUpRate( playerAttackEnemyDownRate );
					m_Wrestler[ 1 ].Set_StarEnemyPowerUpRate( playerAttackEnemyDownRate );
				}
				// プレイヤーの技の効果を設定
				m_PlayerTotalDamage = 0;															// プレイヤーの合計ダメージをクリア
				// The damage table is rebuilt from wrestler 0 and row 0 of the skill table only,
				// even though both partners received the new rates.
				for( int i=0; i<3; i++ ){
					int skillid=m_WrestlerSkillIDTable[0, i];										// スキルID取得
					SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( skillid );		// スキル情報
					int damage = (int)m_Wrestler[ 0 ].GetDamage( i );								// ダメージ取得
					// プレイヤーの技の効果を設定
					m_SkillPower.SetPower( BattleConst.eCharaType.PLAYER, i, damage, data.AttackAttribute, false );
					m_PlayerTotalDamage += damage;													// プレイヤーの合計ダメージを加算
					m_BonusPointData.SetPlayerSkillDamage( i, damage );
				}
			}
			// Mirror for the opponent pair at indices 2 and 3; the damage is read from wrestler 2
			// and row 2.
			if( enemyAttackChange ){
				if( enemyAttackMyUpRate != 1f ){
					m_Wrestler[ 2 ].Set_StarMyPowerUpRate( enemyAttackMyUpRate );
					m_Wrestler[ 3 ].Set_StarMyPowerUpRate( enemyAttackMyUpRate );
				}
				if( enemyAttackEnemyDownRate != 1f ){
					m_Wrestler[ 2 ].Set_StarEnemyPowerUpRate( enemyAttackEnemyDownRate );
					m_Wrestler[ 3 ].Set_StarEnemyPowerUpRate( enemyAttackEnemyDownRate );
				}
				// 相手の技の効果を設定
				m_EnemyTotalDamage = 0;	// 相手の合計ダメージをクリア
				for( int i=0; i<3; i++ ){
					int skillid=m_WrestlerSkillIDTable[2, i];										// スキルID取得
					SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( skillid );		// スキル情報
					int damage = (int)m_Wrestler[ 2 ].GetDamage( i );								// ダメージ取得
					// 相手の技の効果を設定
					m_SkillPower.SetPower( BattleConst.eCharaType.ENEMY, i, damage, data.AttackAttribute, false );
					m_EnemyTotalDamage += damage;	// 相手の合計ダメージを加算
					m_BonusPointData.SetEnemySkillDamage( i, damage );
				}
			}
			// スタミナ設定
			if( playerStaminaDown ){	// 開始時、スタミナを下げる
				// HPバー
				m_BattleHpBar.SetHpBar( BattleConst.eCharaType.PLAYER, playerStaminaDownRate );
				// In tag, both the main HP bar and the tag HP bar receive the same rate.
				m_BattleHpBar.SetTagHpBar( BattleConst.eCharaType.PLAYER, playerStaminaDownRate );
				// Each partner is scaled from its own current stamina. With 800 and 600 at a rate
				// of 0.5, the results are 400 and 300.
				float lifenum1 = m_Wrestler[ 0 ].GetStamina() * playerStaminaDownRate;
				float lifenum2 = m_Wrestler[ 1 ].GetStamina() * playerStaminaDownRate;
				// ワレスラーのHP設定
				m_Wrestler[ 0 ].SetStamina( lifenum1 );
				m_Wrestler[ 1 ].SetStamina( lifenum2 );
				m_Wrestler[ 0 ].SetRealStamina( lifenum1 );
				m_Wrestler[ 1 ].SetRealStamina( lifenum2 );
			}
			if( enemyStaminaDown ){
				// HPバー
				m_BattleHpBar.SetHpBar( BattleConst.eCharaType.ENEMY, enemyStaminaDownRate );
				m_BattleHpBar.SetTagHpBar( BattleConst.eCharaType.ENEMY, enemyStaminaDownRate );
				// The opponent's pair is scaled the same way, each from its own current stamina.
				float lifenum1 = m_Wrestler[ 2 ].GetStamina() * enemyStaminaDownRate;
				float lifenum2 = m_Wrestler[ 3 ].GetStamina() * enemyStaminaDownRate;
				// ワレスラーのHP設定
				m_Wrestler[ 2 ].SetStamina( lifenum1 );
				m_Wrestler[ 3 ].SetStamina( lifenum2 );
				m_Wrestler[ 2 ].SetRealStamina( lifenum1 );
				m_Wrestler[ 3 ].SetRealStamina( lifenum2 );
			}
			// 気合ゲージ設定
			if( playerComboDown ){	// 気合ゲージを下げる
				// Guts are scaled per partner from each one's current value. With 60 and 40 at a
				// rate of 0.5, the results are 30 and 20.
				float guts1 = m_Wrestler[ 0 ].GetGatsu() * playerGutsDownRate;
				float guts2 = m_Wrestler[ 1 ].GetGatsu() * playerGutsDownRate;
				m_Wrestler[ 0 ].SetGatsu( guts1 );
				m_Wrestler[ 1 ].SetGatsu( guts2 );
			}
			if( enemyComboDown ){
				// Mirror for wrestlers 2 and 3.
				float guts1 = m_Wrestler[ 2 ].GetGatsu() * enemyGutsDownRate;
				float guts2 = m_Wrestler[ 3 ].GetGatsu() * enemyGutsDownRate;
				m_Wrestler[ 2 ].SetGatsu( guts1 );
				m_Wrestler[ 3 ].SetGatsu( guts2 );
			}
			// 絆ポイント
			if( playerBondsPointUp != 0 ){
				// The new total is wrestler 0's points plus the delta, and it is written to both
				// partners, so partner 1's previous value is replaced. For example, 3 + 1 = 4.
				// Nothing here clamps the result: 0 plus a delta of −2 passes −2 on.
				int point = m_Wrestler[ 0 ].GetBondsPoint() + playerBondsPointUp;
				m_Wrestler[ 0 ].SetBondsPoint( point );
				m_Wrestler[ 1 ].SetBondsPoint( point );
			}
			if( enemyBondsPointUp != 0 ){
				// The opponent's value is likewise taken from wrestler 2 and copied to wrestler 3.
				int point = m_Wrestler[ 2 ].GetBondsPoint() + enemyBondsPointUp;
				m_Wrestler[ 2 ].SetBondsPoint( point );
				m_Wrestler[ 3 ].SetBondsPoint( point );
			}
			// ２人掛けのパワー
			if( playerTwoPlatoons ){
				// Same pattern as the attack rates: the player's own pick fills the MyUp rate and
				// the opponent's pick fills the EnemyDown rate. Each is passed only if it is not
				// 1f, and the EnemyDown value goes to Set_StarTwoPlatoonsPowerEnemyUpRate.
				if( playerTwoPlatoonsMyUpRate != 1f ){
					m_Wrestler[ 0 ].Set_StarTwoPlatoonsPowerMyUpRate( playerTwoPlatoonsMyUpRate );
					m_Wrestler[ 1 ].Set_StarTwoPlatoonsPowerMyUpRate( playerTwoPlatoonsMyUpRate );
				}
				if( playerTwoPlatoonsEnemyDownRate != 1f ){
					m_Wrestler[ 0 ].Set_StarTwoPlatoonsPowerEnemyUpRate( playerTwoPlatoonsEnemyDownRate );
					m_Wrestler[ 1 ].Set_StarTwoPlatoonsPowerEnemyUpRate( playerTwoPlatoonsEnemyDownRate );
				}
				// After the rates are set, damage index 11 is read from wrestler 0, truncated to
				// int and passed to SetPowerTwoPlatoons for the player side.
				int damage = (int)m_Wrestler[ 0 ].GetDamage( 11 );		// ダメージ取得
				m_SkillPower.SetPowerTwoPlatoons( BattleConst.eCharaType.PLAYER, damage );
			}
			if( enemyTwoPlatoons ){
				if( enemyTwoPlatoonsMyUpRate != 1f ){
					m_Wrestler[ 2 ].Set_StarTwoPlatoonsPowerMyUpRate( enemyTwoPlatoonsMyUpRate );
					m_Wrestler[ 3 ].Set_StarTwoPlatoonsPowerMyUpRate( enemyTwoPlatoonsMyUpRate );
				}
				if( enemyTwoPlatoonsEnemyDownRate != 1f ){
					m_Wrestler[ 2 ].Set_StarTwoPlatoonsPowerEnemyUpRate( enemyTwoPlatoonsEnemyDownRate );
					m_Wrestler[ 3 ].Set_StarTwoPlatoonsPowerEnemyUpRate( enemyTwoPlatoonsEnemyDownRate );
				}
				// The opponent's two-person power is read from wrestler 2 at index 11.
				int damage = (int)m_Wrestler[ 2 ].GetDamage( 11 );		// ダメージ取得
				m_SkillPower.SetPowerTwoPlatoons( BattleConst.eCharaType.ENEMY, damage );
			}
			// 休みスタミナ回復率
			if( playerStaminaRecovery ){
				// The integer multiplier of 2, 3 or 4 is passed to both partners. With no pick the
				// flag stays false and no setter is called.
				m_Wrestler[ 0 ].Set_StarRecoverStaminaUpRate( playerStaminaRecoveryUpRate );
				m_Wrestler[ 1 ].Set_StarRecoverStaminaUpRate( playerStaminaRecoveryUpRate );
			}
			if( enemyStaminaRecovery ){
				m_Wrestler[ 2 ].Set_StarRecoverStaminaUpRate( enemyStaminaRecoveryUpRate );
				m_Wrestler[ 3 ].Set_StarRecoverStaminaUpRate( enemyStaminaRecoveryUpRate );
			}

			// 自分のリバーサルを消滅させる
			if( playerReverseDisable ){
				// The reversal loss updates the icon once and calls AddReverseCount on each of the
				// two player-side wrestlers.
				m_SkillIcon.AddReverse();
				m_Wrestler[ 0 ].AddReverseCount();
				m_Wrestler[ 1 ].AddReverseCount();
			}
			// 自分のスペシャルスキルを使えなくする
			if( playerSpecialDisable ){
				// The special-skill disable touches only m_SkillIcon, not the wrestlers.
				m_SkillIcon.Set_Disable_SpecialSkill( true );
			}
		}

		// -------------------------------
		private void commonPlay( BattleConst.eCommonAnim anim, BattleConst.eCharaType type = BattleConst.eCharaType.PLAYER )
		{
			// プレイヤー
			if( type == BattleConst.eCharaType.PLAYER ){
				// For PLAYER, the wrestlers at m_PlayerWrestlerIndex and m_EnemyWrestlerIndex are
				// both reset to zero rotation, and the player plays the animation as attacker
				// while the enemy defends.
				m_Wrestler[ m_PlayerWrestlerIndex ].transform.localRotation = Quaternion.Euler( Vector3.zero );
				m_Wrestler[ m_EnemyWrestlerIndex ].transform.localRotation = Quaternion.Euler( Vector3.zero );
				// プレイヤー・コモンアニメ
				m_Wrestler[ m_PlayerWrestlerIndex ].CommonPlay( anim, BattleConst.eAction.ATTACK );
				// 相手・コモンアニメ
				m_Wrestler[ m_EnemyWrestlerIndex ].CommonPlay( anim, BattleConst.eAction.DEFENSE );
			}
			else{
				// For any other type, both wrestlers are turned 180 degrees about Y and the attack
				// and defense roles are swapped.
				m_Wrestler[ m_PlayerWrestlerIndex ].transform.localRotation = Quaternion.Euler( new Vector3( 0.0f, 180.0f, 0.0f ) );
				m_Wrestler[ m_EnemyWrestlerIndex ].transform.localRotation = Quaternion.Euler( new Vector3( 0.0f, 180.0f, 0.0f ) );
				// プレイヤー・コモンアニメ
				m_Wrestler[ m_PlayerWrestlerIndex ].CommonPlay( anim, BattleConst.eAction.DEFENSE );
				// 相手・コモンアニメ
				m_Wrestler[ m_EnemyWrestlerIndex ].CommonPlay( anim, BattleConst.eAction.ATTACK );
			}
		}

		// -------------------------------
		private bool isCommonAnim()
		{
			bool ret = false;
			ret = m_Wrestler[ m_PlayerWrestlerIndex ].IsCommon();
			ret = m_Wrestler[ m_EnemyWrestlerIndex ].IsCommon();
			return(ret);
		}
}
