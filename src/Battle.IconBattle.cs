/*
 * Per-call phase handlers for the battle's skill-icon clash, tag touches, reverses, mistakes and
 * super-attack checks; each reads and writes shared Battle fields and ends by setting m_Phase to
 * pick the next handler. The icon clash decides the attacker through checkAttackDecision, then
 * either sets up a grapple or resolves reverses and mistakes. Offline or com battles resolve this
 * locally. Online battles send a request and then wait in phaseIconBattleOnlineSync for the
 * result. Both routes go to REVERSE_START, then REVERSE_WAIT, then ATTACK_EVENT, or to
 * SUPER_ATTACK_START, which leads to ATTACK_EVENT or SUPER_ATTACK_WAIT. The sync phases share
 * m_TimeOut and the wait phases share m_BattleWaitTime and m_fade_alpha.
 */
using UnityEngine;


//! バトル進行
public partial class Battle : MonoBehaviour
{
	//　phaseEnemyTagTouchCutWait

	//! タイミングカット
	//----------------
	void phaseEnemyTagTouchCutWait() {
		// Waits until the camera and all four wrestlers have left their common animations. Each
		// early return leaves m_Phase unchanged, so the same check runs again the next time this
		// handler is called.
		if( m_BattleCamera.IsCommon() ) { return; }
		if( m_Wrestler[ 0 ].IsCommon() ) { return; }
		if( m_Wrestler[ 1 ].IsCommon() ) { return; }
		if( m_Wrestler[ 2 ].IsCommon() ) { return; }
		if( m_Wrestler[ 3 ].IsCommon() ) { return; }
		// With slot 10 this does the full grapple setup and goes to GRAP_WAIT. Any other slot only
		// repositions the wrestlers, starts the grapple animation and goes to TAG_TOUCH_GRAP_WAIT.
		if( m_PlayerSkillSlot == 10 ) {
			// Tタッチカット
			setRingWrestlerCenterPosition();
			setSubWrestlerPosition();
			m_BattleCamera.CommonPlay( BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
			commonPlay( BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
			m_SkillIcon.IconResetPos( false );
			m_SkillPower.PowerReset();
			m_SkillIcon.SetVisible( false );
			m_SkillPower.SetVisible( BattleConst.eCharaType.PLAYER, false );
			m_SkillPower.SetVisible( BattleConst.eCharaType.ENEMY, false );
			// Fills power slots 0 to 2 for both sides from the current ring wrestlers. Each damage
			// value is truncated to int, and the attack attribute is looked up from the skill id
			// in the same slot.
			for( int i = 0; i < 3; i++ ) {
				m_SkillPower.SetPower( BattleConst.eCharaType.PLAYER, i, (int)m_Wrestler[ m_PlayerWrestlerIndex ].GetDamage( i ), MonoSingleton<SkillInfo>.instance.GetData( m_Wrestler[ m_PlayerWrestlerIndex ].GetSkillId( i ) ).AttackAttribute, false );
				m_SkillPower.SetPower( BattleConst.eCharaType.ENEMY, i, (int)m_Wrestler[ m_EnemyWrestlerIndex ].GetDamage( i ), MonoSingleton<SkillInfo>.instance.GetData( m_Wrestler[ m_EnemyWrestlerIndex ].GetSkillId( i ) ).AttackAttribute, false );
			}
			// Runs before damage index 11 is read. The two-platoon powers are read from fixed
			// wrestler indices 0 and 2, not from the current ring indices.
			SwapTagTeamEscapePowerUpCount();
			int playerDamage2 = (int)m_Wrestler[ 0 ].GetDamage( 11 );
			m_SkillPower.SetPowerTwoPlatoons( BattleConst.eCharaType.PLAYER, playerDamage2 );
			int enemyDamage2 = (int)m_Wrestler[ 2 ].GetDamage( 11 );
			m_SkillPower.SetPowerTwoPlatoons( BattleConst.eCharaType.ENEMY, enemyDamage2 );
			m_SkillIcon.AddSpecialSkillTurn();
			// The grapple loop counter starts from zero, so GRAP_WAIT begins its loop fresh.
			m_GrapLoopAnim = 0;
			m_Phase = ePhase.GRAP_WAIT;
		}
		else {
			// ３人目タッチ
			setRingWrestlerCenterPosition();
			setSubWrestlerPosition();
			m_BattleCamera.CommonPlay( BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
			commonPlay( BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
			m_Phase = ePhase.TAG_TOUCH_GRAP_WAIT;
		}
	}

	//---------------------------------------------------------------------------------------------
	void phaseTagTouchTelopOnlineSync() {
		// The timeout adds up Time.deltaTime, so 20 means 20 seconds in this phase. When it runs
		// out, or when the network reports a timeout, the fight drops to REGULAR mode, the socket
		// is closed and the phase becomes NETWORK_DISCONNECT.
		m_TimeOut += Time.deltaTime;
		if( m_TimeOut >= 20f || MonoSingleton<NetworkUtility>.instance.GetTimeout() ) {
			MonoSingleton<UserData>.instance.FightMode = BattleConst.eFightMode.REGULAR;
			MonoSingleton<NetworkUtility>.instance.WebSocketClose();
			m_flg_Network_Disconnect = true;
			m_Phase = ePhase.NETWORK_DISCONNECT;
		}
		else if( MonoSingleton<NetworkUtility>.instance.GetTagTouchTelopEnd() ) {
			// With slot 10 the player's side is the one swapping wrestlers. Otherwise the enemy's
			// side swaps.
			if( m_PlayerSkillSlot == 10 ) {
				// A touch-cut value of 1 from the network cancels the player's swap. The enemy AI
				// records the cut, 3 is passed to subWrestlerBondsPoint for the enemy, and the
				// wait timer is zeroed for PLAYER_TAG_TOUCH_CUT.
				if( MonoSingleton<NetworkUtility>.instance.GetTouchCut() == 1 ) {
					m_BattleAi[ m_EnemyWrestlerIndex ].AddTagTouchCut();
					subWrestlerBondsPoint( BattleConst.eCharaType.ENEMY, 3 );
					m_BattleTelop.Play( BattleTelop.eType.CUT_ENEMY );
					m_Phase = ePhase.PLAYER_TAG_TOUCH_CUT;
					m_BattleWaitTime = 0.0f;
				}
				else {
					int nextWrestlerIndex = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
					// The outgoing index is saved before it is overwritten, because the outgoing
					// wrestler plays the ATTACK side of the touch animation and the incoming one
					// plays the DEFENSE side.
					m_OldPlayerWrestlerIndex = m_PlayerWrestlerIndex;
					m_PlayerWrestlerIndex = nextWrestlerIndex;

					BattleConst.eCommonAnim attackCommonAnim = BattleConst.eCommonAnim.TOUCH;
					BattleCamera.eCommonAnim cameraCommonAnim = BattleCamera.eCommonAnim.TOUCH;
					// The outgoing wrestler's stamina ratio picks the animation for both camera
					// and wrestlers. For example, 15 gives TOUCH_DAMAGE, while 21 keeps TOUCH.
					if( m_Wrestler[ m_OldPlayerWrestlerIndex ].GetStaminaRatio() <= 20.0f ) {
						attackCommonAnim = BattleConst.eCommonAnim.TOUCH_DAMAGE;
						cameraCommonAnim = BattleCamera.eCommonAnim.TOUCH_DAMAGE;
					}
					m_BattleCamera.CommonPlay( cameraCommonAnim, BattleConst.eCharaType.PLAYER );
					setPlayerWrestlerCenterPosition( BattleConst.eCharaType.PLAYER );
					// The enemy's ring wrestler is moved to the hide position, so only the
					// touching pair stays visible.
					m_Wrestler[ m_EnemyWrestlerIndex ].transform.localPosition = m_HideWrestlerPos;
					m_Wrestler[ m_OldPlayerWrestlerIndex ].CommonPlay( attackCommonAnim, BattleConst.eAction.ATTACK );
					m_Wrestler[ m_PlayerWrestlerIndex ].CommonPlay( attackCommonAnim, BattleConst.eAction.DEFENSE );

					// The reverse UI follows the stored reverse count of the incoming wrestler. A
					// count of zero or less resets it, and a positive count calls AddReverse.
					int reverseCount = m_Wrestler[ m_PlayerWrestlerIndex ].GetReverseCount();
					if( reverseCount <= 0 ) {
						m_SkillIcon.ResetReverse();
					}
					else {
						m_SkillIcon.AddReverse();
					}
					// Player index 0 is shown as the main member. Any other player index is shown
					// as a sub member.
					BattleConst.eMemberType memberType = ( m_PlayerWrestlerIndex == 0 ? BattleConst.eMemberType.MAIN : BattleConst.eMemberType.SUB );
					m_SkillIcon.ChangeDispMember( BattleConst.eCharaType.PLAYER, memberType );
					m_Phase = ePhase.PLAYER_TAG_TOUCH_WAIT;
				}
			}
			else {
				// On the enemy side the touch telop is stopped and all skill and power UI is
				// hidden before the cut or swap is applied.
				m_BattleTelop.Stop( BattleTelop.eType.TOUCH_ENEMY );
				m_SkillIcon.SetVisible( false );
				m_SkillPower.SetVisible( BattleConst.eCharaType.PLAYER, false );
				m_SkillPower.SetVisible( BattleConst.eCharaType.ENEMY, false );
				m_SkillIcon.SetCharacterVisible( BattleConst.eCharaType.ENEMY );
				m_SkillPower.SetVisibleTwoPlatoons( BattleConst.eCharaType.PLAYER, false );
				m_SkillPower.SetVisibleTwoPlatoons( BattleConst.eCharaType.ENEMY, false );
				if( m_PlayerSkillSlot == 10 ) {
					m_Wrestler[ m_OldPlayerWrestlerIndex ].transform.localPosition = m_HideWrestlerPos;
				}
				// When m_TagTouchCut is set, the player's cut goes ahead. The icon cut is counted
				// and then cleared, 3 is passed to subWrestlerBondsPoint for the player, and the
				// wait timer is zeroed for ENEMY_TAG_TOUCH_CUT.
				if( m_TagTouchCut ) {
					m_SkillIcon.AddTagTouchCut();
					m_SkillIcon.ClearTagTouchCut();
					m_BattleTelop.Play( BattleTelop.eType.CUT_PLAYER );
					subWrestlerBondsPoint( BattleConst.eCharaType.PLAYER, 3 );
					m_Phase = ePhase.ENEMY_TAG_TOUCH_CUT;
					m_BattleWaitTime = 0.0f;
				}
				else {
					// Same swap pattern as the player side. The old enemy index is kept so the
					// outgoing wrestler can play the ATTACK part, and the player's ring wrestler
					// is hidden.
					int nextWrestlerIndex = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );
					m_OldEnemyWrestlerIndex = m_EnemyWrestlerIndex;
					m_EnemyWrestlerIndex = nextWrestlerIndex;
					BattleConst.eCommonAnim attackCommonAnim = BattleConst.eCommonAnim.TOUCH;
					BattleCamera.eCommonAnim cameraCommonAnim = BattleCamera.eCommonAnim.TOUCH;
					if( m_Wrestler[ m_OldEnemyWrestlerIndex ].GetStaminaRatio() <= 20.0f ) {
						attackCommonAnim = BattleConst.eCommonAnim.TOUCH_DAMAGE;
						cameraCommonAnim = BattleCamera.eCommonAnim.TOUCH_DAMAGE;
					}
					m_BattleCamera.CommonPlay( cameraCommonAnim, BattleConst.eCharaType.PLAYER );
					setEnemyWrestlerCenterPosition( BattleConst.eCharaType.ENEMY );
					m_Wrestler[ m_PlayerWrestlerIndex ].transform.localPosition = m_HideWrestlerPos;
					m_Wrestler[ m_OldEnemyWrestlerIndex ].CommonPlay( attackCommonAnim, BattleConst.eAction.ATTACK );
					m_Wrestler[ m_EnemyWrestlerIndex ].CommonPlay( attackCommonAnim, BattleConst.eAction.DEFENSE );


					// Only the enemy swap turns the 3D camera root 180 degrees about Y. The player
					// swap leaves it unrotated.
					GameObject ringCamera = MonoSingleton<GameCameraMan>.instance.Get3DCameraRootObject();
					ringCamera.gameObject.transform.localRotation = Quaternion.Euler( new Vector3( 0, 180f, 0 ) );

					// Enemy index 2 counts as the main member, matching the fixed index 2 used for
					// the enemy's two-platoon damage.
					BattleConst.eMemberType memberType = ( m_EnemyWrestlerIndex == 2 ? BattleConst.eMemberType.MAIN : BattleConst.eMemberType.SUB );

					m_SkillIcon.ChangeDispMember( BattleConst.eCharaType.ENEMY, memberType );
					m_Phase = ePhase.ENEMY_TAG_TOUCH_WAIT;
				}
			}
		}
	}

	//---------------------------------------------------------------------------------------------

	void phaseTagTouchGrapWait() {
		// The wrestlers restart GRAP_LOOP whenever no common animation is running. This happens
		// before the camera check, so they keep looping while the camera is still busy.
		if( !isCommonAnim() ) {
			commonPlay( BattleConst.eCommonAnim.GRAP_LOOP, BattleConst.eCharaType.PLAYER );
		}
		if( m_BattleCamera.IsCommon() ) {
			return;
		}
		m_BattleCamera.CommonPlay( BattleCamera.eCommonAnim.GRAP_LOOP_0, BattleConst.eCharaType.PLAYER );
		// Slot 10 makes the enemy the attacker after the grapple. Any other slot makes the player
		// the attacker.
		if( m_PlayerSkillSlot == 10 ) {
			m_AttackChara = BattleConst.eCharaType.ENEMY;
		}
		else {
			m_AttackChara = BattleConst.eCharaType.PLAYER;
		}
		m_SkillIcon.AddSpecialSkillTurn();
		m_Phase = ePhase.SUPER_ATTACK_START;
	}

	//---------------------------------------------------------------------------------------------
	void phaseIconBattle() {
		// The branch is left empty on purpose, so nothing is resolved while the icon battle
		// animation is still playing.
		if( m_SkillIcon.IsBattleAnim() ) {	// バトルアニメ終了待ち
		}
		else {
			// A result of MAX means neither side wins the clash, which leads into the grapple
			// setup below.
			m_AttackChara = checkAttackDecision();
			m_SkillIcon.ReverseVisible( false );	// リバースＵＩを消す

			// The auto-reverse debug flag is cleared on every resolution, so it only shows the
			// outcome of the latest clash.
			m_DebugLastAutoRevSuccess = false;

			if( m_AttackChara == BattleConst.eCharaType.MAX ) {	// グラップ
				m_BattleCamera.CommonPlay( BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
				commonPlay( BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
				m_SkillIcon.IconResetPos( false );
				m_SkillPower.PowerReset();
				m_SkillIcon.SetVisible( false );
				m_SkillPower.SetVisible( BattleConst.eCharaType.PLAYER, false );
				m_SkillPower.SetVisible( BattleConst.eCharaType.ENEMY, false );
				for( int i = 0; i < 3; i++ ) {
					m_SkillPower.SetPower( BattleConst.eCharaType.PLAYER, i, (int)m_Wrestler[ m_PlayerWrestlerIndex ].GetDamage( i ), MonoSingleton<SkillInfo>.instance.GetData( m_Wrestler[ m_PlayerWrestlerIndex ].GetSkillId( i ) ).AttackAttribute, false );
					m_SkillPower.SetPower( BattleConst.eCharaType.ENEMY, i, (int)m_Wrestler[ m_EnemyWrestlerIndex ].GetDamage( i ), MonoSingleton<SkillInfo>.instance.GetData( m_Wrestler[ m_EnemyWrestlerIndex ].GetSkillId( i ) ).AttackAttribute, false );
				}
				// The two-platoon powers are only recomputed in this network match mode. The
				// tag-touch-cut path recomputes them every time.
				if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == UserData.eNetworkMatchMode.JALVIVIA_MATCH ) {
					// 入れ替え・逃げるパワーUP回数算出
					SwapTagTeamEscapePowerUpCount();
					int playerDamage2 = (int)m_Wrestler[ 0 ].GetDamage( 11 );
					m_SkillPower.SetPowerTwoPlatoons( BattleConst.eCharaType.PLAYER, playerDamage2 );
					int enemyDamage2 = (int)m_Wrestler[ 2 ].GetDamage( 11 );
					m_SkillPower.SetPowerTwoPlatoons( BattleConst.eCharaType.ENEMY, enemyDamage2 );
				}
				m_GrapLoopAnim = 0;
				m_Phase = ePhase.GRAP_WAIT;
			}
			else {
				// Offline fights and com battles resolve reverses and mistakes on this device.
				// Online fights only report the player's reverse choice and wait for the result.
				if( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE || m_flg_Network_ComBattle ) {
					// When the enemy attacks, a reverse the player chose through the icon is
					// checked first. Only if there is none, and the player has at least one skill
					// icon, are the automatic mistake and auto-reverse checks tried.
					if( m_AttackChara == BattleConst.eCharaType.ENEMY ) {
						// プレイヤーアイコンからのリバースの場合
						if( m_SkillIcon.IsReverse() ) {
							m_AttackChara = BattleConst.eCharaType.PLAYER;
							m_PlayerSkillSlot = 4;
							m_PlayerAttackSkill = MonoSingleton<SkillInfo>.instance.GetData( m_EnemyAttackSkill ).RevSkillId;
							m_SkillIcon.AddReverse();
							m_Wrestler[ m_PlayerWrestlerIndex ].AddReverseCount();
							m_Reverse = true;
							m_EnemySkillSuccess = true;
							m_ReverseCritical = false;
							// Random.Range with ints returns 0 to 99, and the check is inclusive.
							// A ratio of N therefore succeeds in N+1 of 100 rolls; for example, a
							// ratio of 10 gives 11%. A critical reverse also stops the enemy AI
							// from escaping.
							if( BattleConst.Check_ReverseCriticalRatio_SkillTable( m_PlayerAttackSkill ) && UnityEngine.Random.Range( 0, 100 ) <= BattleConst.m_ReverseCriticalRatio_Normal ) {
								m_ReverseCritical = true;
								m_BattleAi[ m_EnemyWrestlerIndex ].Set_NotEscape();
							}
							if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.EXTRA ) {
								m_ExtraFightCheckData.m_PlayerReverseCount++;
								Debug.Log( "ＥＸ：自分返し技使用[選択]:回数" + m_ExtraFightCheckData.m_PlayerReverseCount );
							}
							// Mission counters are skipped in ONLINE mode. The EXTRA counters
							// above are only kept in EXTRA mode.
							if( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE ) {
								MonoSingleton<MissionInfo>.instance.PlayerReverseCount++;
							}
						}
						else if( m_SkillIcon.GetSkillCountTotal( BattleConst.eCharaType.PLAYER ) != 0 ) {
							bool mistake_flg = false;
							// When the enemy used slot 11 and its skill did not succeed, the
							// player counters with the skill's MisSkillId, and the enemy's mistake
							// count goes up.
							if( m_EnemySkillSlot == 11 && !m_EnemySkillSuccess ) {	// 敵誤爆しているなら
								mistake_flg = true;
								m_MistakeFlag = true;
								m_DebugLastAutoRevSuccess = true;
								m_AttackChara = BattleConst.eCharaType.PLAYER;
								m_PlayerSkillSlot = 4;
								m_PlayerAttackSkill = MonoSingleton<SkillInfo>.instance.GetData( m_EnemyAttackSkill ).MisSkillId;
								m_Wrestler[ m_EnemyWrestlerIndex ].AddMistakeCount();
								m_Reverse = true;
								if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.EXTRA ) {
									m_ExtraFightCheckData.m_EnemyMistakeCount++;
									Debug.Log( "ＥＸ：相手誤爆発動[自動]:回数" + m_ExtraFightCheckData.m_EnemyMistakeCount );
								}
								if( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE ) {
									MonoSingleton<MissionInfo>.instance.EnemyMistakeCount++;
								}
							}
							
							// An auto-reverse needs at least one stored reverse, no mistake this
							// turn, and player stamina at or below the configured ratio. The roll
							// uses the same inclusive 0 to 99 check as the critical roll.
							if( m_SkillIcon.GetReverseCount() >= 1 && !mistake_flg && m_Wrestler[ m_PlayerWrestlerIndex ].GetStaminaRatio() <= BattleConst.m_AutoReverseAppearStamina_Ratio ) {
								m_DebugLastAutoRevProb = UnityEngine.Random.Range( 0, 100 );
								if( m_DebugLastAutoRevProb <= BattleConst.m_AutoReverseAppear_Ratio ) {
									m_DebugLastAutoRevSuccess = true;
									// 自動返し確率内の乱数が成功した場合
									m_AttackChara = BattleConst.eCharaType.PLAYER;
									m_PlayerSkillSlot = 4;
									m_PlayerAttackSkill = MonoSingleton<SkillInfo>.instance.GetData( m_EnemyAttackSkill ).RevSkillId;
									m_SkillIcon.AddReverse();
									m_Wrestler[ m_PlayerWrestlerIndex ].AddReverseCount();
									m_Reverse = true;
									m_ReverseCritical = false;
									if( BattleConst.Check_ReverseCriticalRatio_SkillTable( m_PlayerAttackSkill ) && UnityEngine.Random.Range( 0, 100 ) <= BattleConst.m_ReverseCriticalRatio_Auto ) {
										m_ReverseCritical = true;
										m_BattleAi[ m_EnemyWrestlerIndex ].Set_NotEscape();
									}
									if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.EXTRA ) {
										m_ExtraFightCheckData.m_PlayerReverseCount++;
										if( m_ReverseCritical ) {
											m_ExtraFightCheckData.m_PlayerReverseCriticalCount++;
										}
										Debug.Log( "ＥＸ：自分返し技使用[自動]:回数" + m_ExtraFightCheckData.m_PlayerReverseCount );
									}
									if( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE ) {
										MonoSingleton<MissionInfo>.instance.PlayerReverseCount++;
										if( m_ReverseCritical ) {
											MonoSingleton<MissionInfo>.instance.PlayerReverseCriticalCount++;
										}
									}
								}
							}
						}
					}
					else if( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE || m_flg_Network_ComBattle ) {
						// When the player attacks, the enemy can answer with a mistake counter or
						// an AI reverse. Neither is tried in the tutorial or when the enemy has no
						// skill icons.
						if( !m_flg_Tutorial && m_SkillIcon.GetSkillCountTotal( BattleConst.eCharaType.ENEMY ) >= 1 ) {
							bool mistake_flg = false;
							if( m_PlayerSkillSlot == 11 && !m_PlayerSkillSuccess ) {	// 自分が誤爆しているなら
								mistake_flg = true;
								m_MistakeFlag = true;
								m_AttackChara = BattleConst.eCharaType.ENEMY;
								m_EnemySkillSlot = 4;
								m_EnemyAttackSkill = MonoSingleton<SkillInfo>.instance.GetData( m_PlayerAttackSkill ).MisSkillId;
								m_Wrestler[ m_PlayerWrestlerIndex ].AddMistakeCount();
								m_Reverse = true;
								if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.EXTRA ) {
									m_ExtraFightCheckData.m_PlayerMistakeCount++;
									Debug.Log( "ＥＸ：自分誤爆発動[自動]:回数" + m_ExtraFightCheckData.m_PlayerMistakeCount );
								}
								if( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE ) {
									MonoSingleton<MissionInfo>.instance.PlayerMistakeCount++;
								}
							}
							// The AI reverse is only taken when no mistake counter was already
							// chosen, so a mistake always wins over a reverse.
							if( m_BattleAi[ m_EnemyWrestlerIndex ].GetReverse() && !mistake_flg ) {
								m_AttackChara = BattleConst.eCharaType.ENEMY;
								m_EnemySkillSlot = 4;
								m_EnemyAttackSkill = MonoSingleton<SkillInfo>.instance.GetData( m_PlayerAttackSkill ).RevSkillId;
								m_BattleAi[ m_EnemyWrestlerIndex ].AddReverse();
								m_Wrestler[ m_EnemyWrestlerIndex ].AddReverseCount();
								m_Reverse = true;
								m_PlayerSkillSuccess = true;
								if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.EXTRA ) {
									m_ExtraFightCheckData.m_EnemyReverseCount++;
									Debug.Log( "ＥＸ：敵返し技使用:回数" + m_ExtraFightCheckData.m_EnemyReverseCount );
								}
								if( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE ) {
									MonoSingleton<MissionInfo>.instance.EnemyReverseCount++;
								}
							}
						}
					}
					// A reverse or mistake leads to REVERSE_START. Otherwise the rule animation
					// plays for the current attacker's skill attribute, with 0 treated as the
					// player.
					if( m_Reverse ) {	// 返し技
						m_Phase = ePhase.REVERSE_START;
					}
					else {
						if( m_AttackChara == 0 ) {
							m_BattleRule.Play( MonoSingleton<SkillInfo>.instance.GetData( m_PlayerAttackSkill ).AttackAttribute );
						}
						else {
							m_BattleRule.Play( MonoSingleton<SkillInfo>.instance.GetData( m_EnemyAttackSkill ).AttackAttribute );
						}
						m_Phase = ePhase.SUPER_ATTACK_START;
					}
					// This runs after the phase was chosen and replaces it. It shows a red
					// full-screen flash and goes straight to REVERSE_WAIT, where the flash fades
					// out.
					if( m_EnemyDeathFlag ) {
						m_BattleTelop.Play( BattleTelop.eType.CRITICAL, 3.0f );
						MonoSingleton<FadeScreen>.instance.SetColor( 1f, 0f, 0f );
						MonoSingleton<FadeScreen>.instance.SetForceAlpha( 1.0f );
						m_fade_alpha = 1.0f;
						MonoSingleton<GameSeMan>.instance.BattleSkillPlay( GameSeMan.eBattleSkillNum.SE_BS_019 );
						m_BattleAi[ m_EnemyWrestlerIndex ].Set_NotEscape();
						m_BattleWaitTime = 0.0f;
						m_Phase = ePhase.REVERSE_WAIT;
					}
					// The reverse UI is cleared after every local resolution, whichever branch was
					// taken.
					m_SkillIcon.ClearReverse();
				}
				else {
					// Only an enemy attack with a player icon reverse is sent as DO_REVERSE. Every
					// other case is sent as NO_REVERSE. m_Reverse keeps the choice for the sync
					// phase, and m_TimeOut is reset before entering it.
					if( m_AttackChara == BattleConst.eCharaType.ENEMY ) {
						if( m_SkillIcon.IsReverse() ) {	//返し技
							MonoSingleton<NetworkUtility>.instance.IconBattleEndRequest( NetworkUtility.eIconReverse.DO_REVERSE, m_Turn );
							m_Reverse = true;
						}
						else {
							MonoSingleton<NetworkUtility>.instance.IconBattleEndRequest( NetworkUtility.eIconReverse.NO_REVERSE, m_Turn );
							m_Reverse = false;
						}
					}
					else {
						MonoSingleton<NetworkUtility>.instance.IconBattleEndRequest( NetworkUtility.eIconReverse.NO_REVERSE, m_Turn );
						m_Reverse = false;
					}

					m_SkillIcon.ClearReverse();
					m_Phase = ePhase.ICON_BATTLE_ONLINE_SYNC;
					m_TimeOut = 0.0f;
				}
			}
		}
	}

	//---------------------------------------------------------------------------------------------
	void phaseIconBattleOnlineSync() {
		// Uses the same 20-second timeout as the tag-touch sync, falling back to REGULAR mode and
		// NETWORK_DISCONNECT.
		m_TimeOut += Time.deltaTime;
		if( m_TimeOut >= 20f || MonoSingleton<NetworkUtility>.instance.GetTimeout() ) {
			m_Phase = ePhase.SUPER_ATTACK_START;
			MonoSingleton<UserData>.instance.FightMode = BattleConst.eFightMode.REGULAR;
			MonoSingleton<NetworkUtility>.instance.WebSocketClose();
			m_flg_Network_Disconnect = true;
			m_Phase = ePhase.NETWORK_DISCONNECT;
		}
		else {
			// Resolution waits for the icon-battle end from the network.
			if( MonoSingleton<NetworkUtility>.instance.GetIconBattleEnd() ||
				MonoSingleton<NetworkUtility>.instance.GetTimeout() ) {
				// When the player attacks, a network reverse value of 1 means the enemy counters
				// with the RevSkillId of the player's skill.
				if( m_AttackChara == 0 ) {
					if( MonoSingleton<NetworkUtility>.instance.GetReverse() == 1 ) {
						m_AttackChara = BattleConst.eCharaType.ENEMY;
						m_EnemySkillSlot = 4;
						m_EnemyAttackSkill = MonoSingleton<SkillInfo>.instance.GetData( m_PlayerAttackSkill ).RevSkillId;
						m_BattleAi[ m_EnemyWrestlerIndex ].AddReverse();
						m_Wrestler[ m_EnemyWrestlerIndex ].AddReverseCount();
						m_PlayerSkillSuccess = true;
						m_Phase = ePhase.REVERSE_START;
					}
					else {	// 返さないので プレイヤーが誤爆してるかで判定
						bool mistake_flg = false;
						// With no enemy reverse, a failed slot 11 by the player still gives the
						// enemy a mistake counter. Otherwise the attack goes ahead.
						if( m_PlayerSkillSlot == 11 && !m_PlayerSkillSuccess ) {	// 自分が誤爆しているなら
							mistake_flg = true;
							m_MistakeFlag	= true;
							m_AttackChara = BattleConst.eCharaType.ENEMY;
							m_EnemySkillSlot = 4;
							m_EnemyAttackSkill = MonoSingleton<SkillInfo>.instance.GetData( m_PlayerAttackSkill ).MisSkillId;
							m_Wrestler[ m_PlayerWrestlerIndex ].AddMistakeCount();
							m_Reverse = true;
							m_Phase = ePhase.REVERSE_START;
						}

						if( !mistake_flg ) {	// 自分が誤爆してないなら攻撃開始
							m_Phase = ePhase.SUPER_ATTACK_START;
						}
					}
				}
				else {
					// When the enemy attacks, m_Reverse still holds the choice the player sent
					// from phaseIconBattle, so the player's reverse is applied here.
					if( m_Reverse ) {	// 敵自分の技で返し技
						m_AttackChara = BattleConst.eCharaType.PLAYER;
						m_PlayerSkillSlot = 4;
						m_PlayerAttackSkill = MonoSingleton<SkillInfo>.instance.GetData( m_EnemyAttackSkill ).RevSkillId;
						m_SkillIcon.AddReverse();
						m_Wrestler[ m_PlayerWrestlerIndex ].AddReverseCount();
						m_SkillIcon.ClearReverse();
						m_EnemySkillSuccess = true;
						m_Phase = ePhase.REVERSE_START;
					}
					else {	// 返さないので 敵が誤爆してるかで判定
						bool mistake_flg = false;
						// With no player reverse, a failed slot 11 by the enemy gives the player a
						// mistake counter through MisSkillId.
						if( m_EnemySkillSlot == 11 && !m_EnemySkillSuccess ) {	// 敵誤爆しているなら
							mistake_flg = true;
							m_MistakeFlag = true;
							m_AttackChara = BattleConst.eCharaType.PLAYER;
							m_PlayerSkillSlot = 4;
							m_PlayerAttackSkill = MonoSingleton<SkillInfo>.instance.GetData( m_EnemyAttackSkill ).MisSkillId;
							m_Wrestler[ m_EnemyWrestlerIndex ].AddMistakeCount();
							m_Reverse = true;
							m_Phase = ePhase.REVERSE_START;
						}

						if( !mistake_flg ) {	// 敵が誤爆してないなら攻撃開始
							m_Phase = ePhase.SUPER_ATTACK_START;
						}
					}
				}
			}
		}
	}

	//---------------------------------------------------------------------------------------------
	void phaseReverseStart() {
		m_ReverseFlag = true;
		// The telop is picked in order: critical first, then mistake, then a plain reverse by
		// side. In the mistake case, attacker 0 shows MISTAKE_ENEMY, because the enemy made the
		// mistake and the player is countering.
		if( m_ReverseCritical ) {
			m_BattleTelop.Play( BattleTelop.eType.CRITICAL, 3.0f );
			MonoSingleton<FadeScreen>.instance.SetColor( 1f, 0f, 0f );
			MonoSingleton<FadeScreen>.instance.SetForceAlpha( 1.0f );
			m_fade_alpha = 1.0f;
			MonoSingleton<GameSeMan>.instance.BattleSkillPlay( GameSeMan.eBattleSkillNum.SE_BS_019 );
			m_BattleAi[ m_EnemyWrestlerIndex ].Set_NotEscape();
		}
		else if( m_MistakeFlag ) {
			if( m_AttackChara == 0 ) {
				m_BattleTelop.Play( BattleTelop.eType.MISTAKE_ENEMY );
			}
			else {
				m_BattleTelop.Play( BattleTelop.eType.MISTAKE_PLAYER );
			}
		}
		else if( m_AttackChara == 0 ) {
			m_BattleTelop.Play( BattleTelop.eType.REVERSE_PLAYER );
		}
		else {
			m_BattleTelop.Play( BattleTelop.eType.REVERSE_ENEMY );
		}
		// All skill and power UI, two-platoon displays included, is hidden, and the wait timer is
		// zeroed for REVERSE_WAIT.
		m_SkillIcon.SetVisible( false );
		m_SkillPower.SetVisible( BattleConst.eCharaType.PLAYER, false );
		m_SkillPower.SetVisible( BattleConst.eCharaType.ENEMY, false );
		m_SkillPower.SetVisibleTwoPlatoons( BattleConst.eCharaType.PLAYER, false );
		m_SkillPower.SetVisibleTwoPlatoons( BattleConst.eCharaType.ENEMY, false );
		m_BattleWaitTime = 0.0f;
		m_Phase = ePhase.REVERSE_WAIT;
	}

	//---------------------------------------------------------------------------------------------
	void phaseReverseWait() {
		// The fade shrinks by a factor of 0.92 on each call, so it depends on frame rate. Starting
		// from 1.0, it is about 0.43 after 10 calls.
		m_fade_alpha *= 0.92f;
		MonoSingleton<FadeScreen>.instance.SetForceAlpha( m_fade_alpha );

		m_BattleWaitTime += Time.deltaTime;
		// After 1.5 seconds the telop chosen in phaseReverseStart is stopped, using the same
		// mistake-then-side order. The fade is then forced to 0 and the phase moves to
		// ATTACK_EVENT.
		if( m_BattleWaitTime >= 1.5f ) {
			if( m_MistakeFlag ) {
				if( m_AttackChara == 0 ) {
					m_BattleTelop.Stop( BattleTelop.eType.MISTAKE_ENEMY );
				}
				else {
					m_BattleTelop.Stop( BattleTelop.eType.MISTAKE_PLAYER );
				}
			}
			else if( m_AttackChara == 0 ) {
				m_BattleTelop.Stop( BattleTelop.eType.REVERSE_PLAYER );
			}
			else {
				m_BattleTelop.Stop( BattleTelop.eType.REVERSE_ENEMY );
			}

			m_fade_alpha = 0.0f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha( m_fade_alpha );
			m_Phase = ePhase.ATTACK_EVENT;
		}
	}

	//---------------------------------------------------------------------------------------------
	void phaseSuperAttackStart() {
		// The super-attack flag is cleared on every entry. The tutorial skips the check and goes
		// straight to ATTACK_EVENT.
		m_SuperAttack = false;
		if( m_flg_Tutorial ) {
			m_Phase = ePhase.ATTACK_EVENT;
			return;
		}

		// When m_SuperAttackAll is false, only player attacks in raid-boss regulation are checked.
		// m_NoSuperAttackFlag is only read when m_SuperAttackAll is true.
		if( BattleConst.m_SuperAttackAll == false ) {
			if( MonoSingleton<UserData>.instance.NetworkRegulation_Mode == UserData.eNetworkRegulationMode.RAIDBOSS && m_AttackChara == BattleConst.eCharaType.PLAYER ) {
				float[] res = getDamage();
				float dmg = res[ 0 ];
								
				float before_now_stamina = m_Wrestler[ m_EnemyWrestlerIndex ].GetStamina();

				float base_stamina = m_Wrestler[ m_EnemyWrestlerIndex ].GetBaseStamina();
				float real_stamina = m_Wrestler[ m_EnemyWrestlerIndex ].GetRealStamina();
				int over_escape_count = m_Wrestler[ m_EnemyWrestlerIndex ].GetOverDamageEscapeCount();
				// The threshold is minus the base stamina times (over-damage escape count + 1).
				// For example, with base 1000 and count 0 the threshold is -1000, so real stamina
				// 300 minus damage 1400 gives -1100 and triggers a super attack. With count 1 the
				// threshold is -2000 and it would not.
				float spa_check = base_stamina * ( over_escape_count + 1 ) * -1.0f;
				float real_now_stamina = real_stamina - dmg;
				if( real_now_stamina <= spa_check ) {
					m_SuperAttack = true;
				}
				
				Debug.Log( "レイドボス戦でPl攻撃時のみスーパーアタックチェック : pow[" + dmg + "] now stamina[" + before_now_stamina + "] base[" + base_stamina + "] real[" + real_stamina + "] over count[" + over_escape_count + "] next[" + real_now_stamina + "] check[" + spa_check + "] over atk[" + m_SuperAttack + "]" );
			
			}
			else {
				Debug.Log( "スーパーアタックチェック無効 : レイドボス戦のPl攻撃時のみ有効 : attack pl[" + m_AttackChara + "]" );
			}
		}
		else if( m_NoSuperAttackFlag ) {
			Debug.Log( "スーパーアタックチェック無効 : 外部からスーパーアタックを無効にしていた : attack pl[" + m_AttackChara + "]" );
		}
		else {
			// getDamage is called for its effect on m_WrestlerDamage. Index 0 holds the player's
			// outgoing damage and index 1 the enemy's, each checked against the defender's
			// stamina.
			getDamage();
			if( (int)m_AttackChara == 0 ) {	// プレイヤーからの攻撃のとき
				float dmg = m_WrestlerDamage[ 0 ];
				float base_stamina = m_Wrestler[ m_EnemyWrestlerIndex ].GetBaseStamina();
				float real_stamina = m_Wrestler[ m_EnemyWrestlerIndex ].GetRealStamina();
				int over_escape_count = m_Wrestler[ m_EnemyWrestlerIndex ].GetOverDamageEscapeCount();
				float spa_check = base_stamina * ( over_escape_count + 1 ) * -1.0f;
				float real_now_stamina = real_stamina - dmg;
				if( real_now_stamina <= spa_check ) {
					m_SuperAttack = true;
				}
			}
			else {	// 敵からの攻撃のとき
				float dmg = m_WrestlerDamage[ 1 ];
				float base_stamina = m_Wrestler[ m_PlayerWrestlerIndex ].GetBaseStamina();
				float real_stamina = m_Wrestler[ m_PlayerWrestlerIndex ].GetRealStamina();
				int over_escape_count = m_Wrestler[ m_PlayerWrestlerIndex ].GetOverDamageEscapeCount();
				float spa_check = base_stamina * ( over_escape_count + 1 ) * -1.0f;
				float real_now_stamina = real_stamina - dmg;
				if( real_now_stamina <= spa_check ) {
					m_SuperAttack = true;
				}
			}
		}
		// Without a super attack, play goes straight to ATTACK_EVENT.
		if( !m_SuperAttack ) {
			m_Phase = ePhase.ATTACK_EVENT;
			return;
		}
		// A super attack shows a 3-second telop and a yellow full-screen flash, plays the same
		// sound as the critical reverse, and resets the wait timer for SUPER_ATTACK_WAIT.
		m_BattleTelop.Play( BattleTelop.eType.SUPER_ATTACK, 3.0f );
		MonoSingleton<FadeScreen>.instance.SetColor( 1f, 1f, 0f );
		MonoSingleton<FadeScreen>.instance.SetForceAlpha( 1.0f );
		m_fade_alpha = 1.0f;	
		MonoSingleton<GameSeMan>.instance.BattleSkillPlay( GameSeMan.eBattleSkillNum.SE_BS_019 );
		m_BattleWaitTime = 0.0f;
		m_Phase = ePhase.SUPER_ATTACK_WAIT;
	}
}
