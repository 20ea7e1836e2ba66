/*
 * Builds all of the end-of-battle result data and then moves m_Phase to RESULT_START. Bonus inputs
 * go into m_BonusPointData, and the total is scaled by campaign, time, challenge and item rates.
 * The results are copied into m_SendData, m_ExtraFightCheckData, the MissionInfo singleton and
 * m_BattleResult, depending on the fight, match and regulation modes read from the UserData
 * singleton. The m_Save* fields are first seeded from UserData for the current stage; the
 * extra-fight and boss-retry branches later overwrite them, so those branches must stay after the
 * seeding block. The player counts as the winner when m_AttackChara equals PLAYER.
 */
#define RELEASE

using UnityEngine;
using UnityEngine.UI;
using RaidData;

public partial class Battle : MonoBehaviour
{
	//==========================================================
	// プライベートメソッド
	//==========================================================
	// リザルトシーケンス初期化(勝利)
	private void phaseResultSetParam()
	{
		// 場面フェードセット
		MonoSingleton<FadeScreen>.instance.SetColor(0.0f, 0.0f, 0.0f);
		
		// ロープ再生
		// ・「攻撃した人のロープを再生」に変更
		ropePlay(0, BattleConst.eAction.ATTACK);

		// バトル情報送信してたらバトル情報保存
		if((MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE) && !m_flg_Network_ComBattle)
		{
			// 検索者、対戦相手情報
			m_SendData.SetVersus( BattleSendData.eVersusType.HUMAN );
			// Only an online match against a human, with m_flg_Network_ComBattle false, records
			// the opponent's public code. Offline play and computer-backed network battles are
			// sent as a CPU opponent with no code.
			m_SendData.SetPublicCode( MonoSingleton<NetworkUtility>.instance.GetOnlineUserPublicCode() );
		}
		else
		{
			// CPUは対戦相手のみ
			m_SendData.SetVersus( BattleSendData.eVersusType.CPU );
		}

		// スキル枚数確認
		int iAllSkillCount = 0;
		// Sums the player's remaining skills over slots 0, 1 and 2. For example, counts 0, 2 and 1
		// give 3, and any nonzero sum blocks the skill-lost mark below, even at zero stamina.
		for(int j = 0; j < 3; ++j)
		{
			iAllSkillCount += m_SkillIcon.GetSkillCount( BattleConst.eCharaType.PLAYER, j );
		}

		// スキル枚数の合計0 && プレイヤーのスタミナが0以下(0〜)
		if(iAllSkillCount == 0 
			&& m_Wrestler[m_PlayerWrestlerIndex].GetStamina() <= 0)
		{
			// スキル全喪失
			m_BonusPointData.SetSkillLost();
		}

		// 得点計算
		int iStageIdx = MonoSingleton<UserData>.instance.NowStageNumber - 1;
		// The win points depend on m_AttackChara. The calls that follow feed more inputs into
		// m_BonusPointData before GetTotalPoint is read further down.
		m_BonusPointData.SetWinPoint(m_AttackChara);
		// Uses the fixed array slots 0 and 2 rather than m_PlayerWrestlerIndex and
		// m_EnemyWrestlerIndex, so these two slots are always the ones compared.
		m_BonusPointData.SetDiamondCutDiamondPoint( m_Wrestler[0].GetStaminaRatio(), m_Wrestler[2].GetStaminaRatio() );
		int iLastSkillSlot = 0;
		// The last skill slot comes from whichever side m_AttackChara names, so a match finished
		// by the enemy records the enemy's slot.
		if(m_AttackChara == BattleConst.eCharaType.PLAYER)
		{
			iLastSkillSlot = m_PlayerSkillSlot;
		}
		else
		{
			iLastSkillSlot = m_EnemySkillSlot;
		}
		m_BonusPointData.SetLastSkill(iLastSkillSlot);
		// Tag-only scoring. Slots 1 and 3 give a second stamina comparison. The touch, cut and
		// two-platoons counts are whatever m_SendData accumulated during the battle, and they are
		// combined with the stay turns of slots 0 and 1.
		if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
		{
			// タッグモードの場合のみ
			m_BonusPointData.SetTagDiamondCutDiamondPoint( m_Wrestler[1].GetStaminaRatio(), m_Wrestler[3].GetStaminaRatio() );

			int iTouchSkillCount = m_SendData.GetTouchSkillCount();
			int iCutSkillCount = m_SendData.GetCutSkillCount();
			int iTwoPlatoonsSkillCount = m_SendData.GetTwoPlatoonsSkillCount();

			int iStayTurnCountP = m_Wrestler[0].GetStayTurnCount();
			int iStayTurnCountN = m_Wrestler[1].GetStayTurnCount();
			
			m_BonusPointData.SetCombinationPoint( iTouchSkillCount, iCutSkillCount, iTwoPlatoonsSkillCount
												,iStayTurnCountP, iStayTurnCountN );
		}
		

		// レスラー勝利ボーナス(無限級以外 || 対CPU戦の場合)
		if(!(MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE) 
			|| m_flg_Network_ComBattle)
		{
			// The wrestler win bonus needs an identified opponent, so a network timeout or an
			// EnemyWrestlerId of 0 skips it. The data source is chosen in order: the raid Boss
			// regulation takes priority over any fight mode, then the daily champion match, then
			// the two stage modes. Only the final branch looks the id up in WrestlerInfo.
			if(!MonoSingleton<NetworkUtility>.instance.GetTimeout() 
				&& (MonoSingleton<UserData>.instance.EnemyWrestlerId != 0))
			{
				// 勝利レスラー
				int iWrestlerId = 0;
				WrestlerInfoData wrestleData = null;
				if(MonoSingleton<UserData>.instance.NetworkRegulation_Mode == (int)RaidController.RAID_REG_MODE.Boss)
				{
					wrestleData = MonoSingleton<UserData>.instance.RaidWrestlerData;
				}
				else if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.DAILY_CHAMPION_MATCH)
				{
					wrestleData = MonoSingleton<UserData>.instance.DailyChampionWrestlerInfoData;
				}
				else if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD
				 	|| MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS)
				{
					wrestleData = MonoSingleton<UserData>.instance.EllaLioStageWrestlerData;
				}
				else
				{
					// Enemy slot 2 is looked up with EnemyWrestlerId; any other enemy slot uses
					// TagWrestlerId.
					iWrestlerId = (m_EnemyWrestlerIndex == 2) ? MonoSingleton<UserData>.instance.EnemyWrestlerId : MonoSingleton<UserData>.instance.TagWrestlerId;
					wrestleData = MonoSingleton<WrestlerInfo>.instance.GetData(iWrestlerId);
				}
				// iWrestlerId is reused here: the id used for the lookup is replaced by the file
				// id, and that file id is what IsWrestlerWinBonusFileID checks.
				iWrestlerId = wrestleData.FileId;
				// All three must hold for the bonus: a positive file id, a player win and an id
				// listed for the bonus. A loss never reaches the stage checks.
				if( (iWrestlerId > 0) 
					&& (m_AttackChara == BattleConst.eCharaType.PLAYER)
					&& m_BonusPointData.IsWrestlerWinBonusFileID(iWrestlerId) )
				{
					// キャンペーン中の「レスラー勝利ボーナスIDか」
					if(MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.REGULAR && MonoSingleton<UserData>.instance.DailyChampionStage_Flag)
					{
						// デイリーチャンピオンステージ
						if(m_BonusPointData.IsWrestlerWinBonusStage(0, true))
						{
							// キャンペーン中の「レスラー勝利ボーナスステージか」
							float fWrestlerWinBonusExp = m_BonusPointData.GetWrestlerWinBonusExp(iStageIdx);
							// A regular-mode fight with DailyChampionStage_Flag set checks stage 0
							// with the flag true instead of the real stage number. The exp rate is
							// still read with the zero-based iStageIdx, so stage 3 reads index 2.
							m_BonusPointData.SetWrestlerWinBonus(fWrestlerWinBonusExp);
						}
					}
					else
					{
						// Every other case checks the current one-based stage number with the flag
						// false, while the rate again uses iStageIdx.
						if(m_BonusPointData.IsWrestlerWinBonusStage(MonoSingleton<UserData>.instance.NowStageNumber, false))
						{
							// キャンペーン中の「レスラー勝利ボーナスステージか」
							float fWrestlerWinBonusExp = m_BonusPointData.GetWrestlerWinBonusExp(iStageIdx);
							m_BonusPointData.SetWrestlerWinBonus(fWrestlerWinBonusExp);
						}
					}
				}
			}
		}
		
		// 更新条件情報を保存
		if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.SOLO)
		{
			// シングル
			m_SaveRetryCount = MonoSingleton<UserData>.instance.GetBossRetryCount( MonoSingleton<UserData>.instance.NowStageNumber );
			// Solo and tag keep separate retry counts and progress for each stage. In any other
			// match mode, m_SaveRetryCount and m_SaveRetryProg keep whatever values they already
			// held.
			m_SaveRetryProg = MonoSingleton<UserData>.instance.GetBossRetryProg( MonoSingleton<UserData>.instance.NowStageNumber );
		}
		else if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
		{
			// タッグ
			m_SaveRetryCount = MonoSingleton<UserData>.instance.GetTagBossRetryCount( MonoSingleton<UserData>.instance.NowStageNumber );
			m_SaveRetryProg = MonoSingleton<UserData>.instance.GetTagBossRetryProg( MonoSingleton<UserData>.instance.NowStageNumber );
		}
		// Snapshot of the stage's extra-fight reward state. These are the values saved back unless
		// the EXTRA branch below overwrites the probability, challenge id, hour, and possibly the
		// count and type.
		m_SaveRewardProb = MonoSingleton<UserData>.instance.GetExtraRewardProb( MonoSingleton<UserData>.instance.NowStageNumber );
		m_SaveRewardCount = MonoSingleton<UserData>.instance.GetExtraRewardCount( MonoSingleton<UserData>.instance.NowStageNumber );
		m_SaveRewardType = MonoSingleton<UserData>.instance.GetExtraRewardType( MonoSingleton<UserData>.instance.NowStageNumber );
		m_SaveChallengeID = MonoSingleton<UserData>.instance.GetExtraChallengeID( MonoSingleton<UserData>.instance.NowStageNumber );
		m_SaveUpdateHour = MonoSingleton<UserData>.instance.GetExtraUpdateHour( MonoSingleton<UserData>.instance.NowStageNumber );

		// アイテムによるボーナス
		bool isBonus = false;
		// The item EXP bonus applies only when all four conditions hold: not online, NORMAL
		// regulation, not a tag match, and an EXP item bonus type. Otherwise its multiplier stays
		// 1.0.
		if( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE
			&& MonoSingleton<UserData>.instance.NetworkRegulation_Mode == (int)BattleConst.eNetworkRegulationMode.NORMAL
			&& MonoSingleton<UserData>.instance.NetworkMatch_Mode != (int)BattleConst.eNetworkMatchMode.PAIR_MIX
			&& MonoSingleton<UserData>.instance.ItemBonusType == (int)BattleConst.eItemBonusType.EXP	)
		{
			// ItemBonusRate becomes one of four factors on the point total. Time and challenge
			// rates exist only online and are 1.0 elsewhere. For example, an offline total of 1000
			// with campaign 1.5 and item 2.0 gives 1000 × 1.5 × 1 × 1 × 2 = 3000, truncated to int
			// where assigned.
			isBonus = true;
		}

		// キャンペーンボーナスの獲得経験値率を取得
		float fCampaignBonusExp = m_BonusPointData.GetCampaignBonusExp( iStageIdx
																	,MonoSingleton<UserData>.instance.FightMode
																	,MonoSingleton<UserData>.instance.NetworkMatch_Mode );

		// タイムボーナスによる獲得得点の倍率を取得
		float fTimeBonusWrestlerPoint = (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE)
										 ? MonoSingleton<UserData>.instance.TimeBonusRate
										 : 1.0f;

		// チャレンジボーナスによる獲得得点の倍率を取得
		float fChallengeBonusWrestlerPoint = (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE)
											  ? MonoSingleton<UserData>.instance.ChallengeBonusRate
											  : 1.0f;

		// キャンペーンボーナスによるNJポイントの倍率を取得
		float fCampaignBonusNJS = m_BonusPointData.GetCampaignBonusNJS( iStageIdx
																	,MonoSingleton<UserData>.instance.FightMode
																	,MonoSingleton<UserData>.instance.NetworkMatch_Mode );

		// アイテムボーナスによる獲得得点の倍率を取得
		float fItemBonusWrestlerPoint = (isBonus)
										 ? MonoSingleton<UserData>.instance.ItemBonusRate
										 : 1.0f;

		// エキストラ対戦か
		if(MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.EXTRA)
		{
			// 勝敗の判定
			m_ExtraFightCheckData.m_Win = ( m_AttackChara == BattleConst.eCharaType.PLAYER ) ? true : false;

			// 対戦で獲得した得点(NJポイント)
			m_ExtraFightCheckData.m_GetWrestlerPoint = m_BonusPointData.GetTotalPoint();

			// ボーナスを掛けた後の値
			m_ExtraFightCheckData.m_GetWrestlerPoint = (int)( m_ExtraFightCheckData.m_GetWrestlerPoint
															  * fCampaignBonusExp
															  * fTimeBonusWrestlerPoint
															  * fChallengeBonusWrestlerPoint
															  * fItemBonusWrestlerPoint	);

			// 終了時のコンディション
			int result = MenuCommon.GetPlayerDamageCondition( m_Wrestler[m_PlayerWrestlerIndex].GetPartsDamage( BattleConst.ePartsDamage.NECK ),
															  m_Wrestler[m_PlayerWrestlerIndex].GetPartsDamage( BattleConst.ePartsDamage.ARM ),
															  m_Wrestler[m_PlayerWrestlerIndex].GetPartsDamage( BattleConst.ePartsDamage.LEG ),
															  m_Wrestler[m_PlayerWrestlerIndex].GetPartsDamage( BattleConst.ePartsDamage.WAIST ) );
			// The condition from the four part damages is clamped to at most 9: a result of 12 is
			// stored as 9, while 4 stays 4.
			m_ExtraFightCheckData.m_EndCondition = (result < 9)? result : 9;
			// 終了時の負傷部位
			m_ExtraFightCheckData.m_EndInjury = MonoSingleton<UserData>.instance.HurtCategory;

			// 終了時のスタミナ
			m_ExtraFightCheckData.m_PlayerStamina = (int)( m_Wrestler[m_PlayerWrestlerIndex].GetStamina() );
			// Stamina is cast to int, so 35.8 is stored as 35.
			m_ExtraFightCheckData.m_EnemyStamina = (int)( m_Wrestler[m_EnemyWrestlerIndex].GetStamina() );
		}

		// 通信対戦以外
		if(MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE)
		{
			// フォール，またはギブアップにより終了したとき
			int iSkillRes = 0;
			// The finishing skill id is taken from whichever side finished. When that side's slot
			// is 3, no attack skill id is used and 0 is passed on.
			if(m_AttackChara == BattleConst.eCharaType.PLAYER)
			{
				if(m_PlayerSkillSlot != 3)
				{
					iSkillRes = m_PlayerAttackSkill;
				}
			}
			else
			{
				if(m_EnemySkillSlot != 3)
				{
					iSkillRes = m_EnemyAttackSkill;
				}
			}

			// フォール状態. skillは使用されたSkillのIDをもつ
			// subMissionのtarget情報を設定
			MonoSingleton<MissionInfo>.instance.WinFlag = ( m_AttackChara == BattleConst.eCharaType.PLAYER ) ? true : false;
			MonoSingleton<MissionInfo>.instance.FinishSkillID = iSkillRes;	// ユーザが獲得したスキルのIDを渡す
			
			// ポイント
			MonoSingleton<MissionInfo>.instance.GetWrestlerPoint = m_BonusPointData.GetTotalPoint();
			// Applies the same four-factor scaling as the extra-fight points, so both record
			// identical totals for the same battle.
			MonoSingleton<MissionInfo>.instance.GetWrestlerPoint = (int)( MonoSingleton<MissionInfo>.instance.GetWrestlerPoint
																		  * fCampaignBonusExp
																		  * fTimeBonusWrestlerPoint
																		  * fChallengeBonusWrestlerPoint
																		  * fItemBonusWrestlerPoint	);
			
			// スキルタイミング対応
			MonoSingleton<MissionInfo>.instance.FinishSkillTimingResult = MonoSingleton<MissionInfo>.instance.NowSkillTimingResult;

			int iResult = MenuCommon.GetPlayerDamageCondition( m_Wrestler[m_PlayerWrestlerIndex].GetPartsDamage( BattleConst.ePartsDamage.NECK ),
															   m_Wrestler[m_PlayerWrestlerIndex].GetPartsDamage( BattleConst.ePartsDamage.ARM ),
															   m_Wrestler[m_PlayerWrestlerIndex].GetPartsDamage( BattleConst.ePartsDamage.LEG ),
															   m_Wrestler[m_PlayerWrestlerIndex].GetPartsDamage( BattleConst.ePartsDamage.WAIST ) );
			// Same clamp to 9 as the extra-fight condition above.
			MonoSingleton<MissionInfo>.instance.EndCondition = (iResult < 9)? iResult : 9;
			
			// 終了時の負傷部位
			MonoSingleton<MissionInfo>.instance.EndInjury = MonoSingleton<UserData>.instance.HurtCategory;

			// 終了時のスタミナ
			MonoSingleton<MissionInfo>.instance.PlayerStamina = (int)( m_Wrestler[m_PlayerWrestlerIndex].GetStamina() );
			MonoSingleton<MissionInfo>.instance.EnemyStamina = (int)( m_Wrestler[m_EnemyWrestlerIndex].GetStamina() );
			// 自分と相手の場外の回数
			MonoSingleton<MissionInfo>.instance.PlayerEscapeCount = m_Wrestler[m_PlayerWrestlerIndex].GetEscapeCount();
			// AnalyzeCompleteMission runs only after every MissionInfo field above is set, so any
			// new mission input must be assigned before it.
			MonoSingleton<MissionInfo>.instance.EnemyEscapeCount = m_Wrestler[m_EnemyWrestlerIndex].GetEscapeCount();

			// 達成ミッションを解析
			MonoSingleton<MissionInfo>.instance.AnalyzeCompleteMission();
		}
		
		// エキストラ対戦報酬で確率更新
		if(MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.EXTRA)
		{
			// クリア条件の判定
			bool extra_complete = MonoSingleton<ExtraFightInfo>.instance.IsComplete( m_ExtraFightCheckData );

			// 確率アップまたは報酬の獲得をしないとき
			int cnt = MonoSingleton<UserData>.instance.GetExtraRewardCount( MonoSingleton<UserData>.instance.NowStageNumber );
			// The count and probability are read fresh from UserData instead of from the m_Save*
			// snapshot. new_cid starts as a random challenge id and survives only in the
			// fixed-reward branch.
			int prob = MonoSingleton<UserData>.instance.GetExtraRewardProb( MonoSingleton<UserData>.instance.NowStageNumber );
			int new_prob = prob;
			int new_cid = MonoSingleton<ExtraFightInfo>.instance.GetRandomID( MonoSingleton<UserData>.instance.NowStageNumber, m_ExtraFightCheckData.m_ExtraFightID, true );

			// 報酬指定がなされている場合は確率は初期値にリセット
			if((int)m_ExtraFightCheckData.m_Reward != 0)
			{
				// プロパティが確定報酬のものだったとき
				new_prob = MonoSingleton<ExtraFightInfo>.instance.GetInitProb( MonoSingleton<UserData>.instance.NowStageNumber );
				// When the fight names a fixed reward, the probability resets to the stage's
				// initial value whether or not the conditions were met. The reward is granted only
				// on completion, and the saved reward type is cleared to 0 either way.
				if(extra_complete)
				{
					// 「１(レア)，２(スーパーレア)，３(ゴールデンレア)」を「３(レア)，２(スーパーレア)，１(ゴールデンレア)」へと変換する
					int[] cvt_type = { 0, 3, 2, 1 };
					// The table reverses the order: m_Reward 1 is passed as 3, 2 stays 2, and 3
					// becomes 1. Index 0 is never used here because this branch requires a nonzero
					// reward.
					m_BattleResult.setExtraFightRewardData( MonoSingleton<UserData>.instance.NowStageNumber
															,cvt_type[(int)m_ExtraFightCheckData.m_Reward] );
				}
				m_SaveRewardType = 0;
			}
			else if(extra_complete)
			{
				// クリア条件に達している場合は報酬を抽選する
				ExtraFightCheckData.eReward rwd = MonoSingleton<ExtraFightInfo>.instance.ProbReward( prob );
				// When completed without a fixed reward, a reward is drawn from the current
				// probability. The count and type change only when something is actually drawn,
				// but AddProb raises the probability either way.
				if(rwd != ExtraFightCheckData.eReward.NONE)
				{
					m_SaveRewardCount = cnt + 1;
					m_SaveRewardType = (int)( rwd );
					// On a successful draw, the next challenge id becomes the reward wrestler's id
					// instead of the random one.
					new_cid = MonoSingleton<ExtraFightInfo>.instance.GetRewardWrestlerID();
				}
				new_prob = MonoSingleton<ExtraFightInfo>.instance.AddProb( cnt, prob );
			}
			else
			{
				// 報酬を得られなかったときのみ
				new_cid = m_ExtraFightCheckData.m_ExtraFightID;
			}

			// 保存
			m_SaveRewardProb = new_prob;
			// When the conditions were not met, new_cid was set back to the current
			// m_ExtraFightID, so the saved challenge id does not change.
			m_SaveChallengeID = new_cid;

			// 更新条件を保存
			int hour = System.DateTime.Now.Day * 24 + System.DateTime.Now.Hour;
			// Combines day of month and hour: day 5 at 13:00 gives 5 × 24 + 13 = 133.
			m_SaveUpdateHour = hour;

			// バトルリザルトに表示するため返す
			int cnt_prob = (int)( prob / 100.0f );
			// Both values are divided by 100 and truncated. For example, prob 2550 and new_prob
			// 3050 give cnt_prob 25 and add_prob 5.
			int add_prob = (int)( ( new_prob - prob ) / 100.0f );

			Debug.Log( "old[" + prob + "] new[" + new_prob + "] src[" + cnt_prob + "] add[" + add_prob + "]" );

			m_BattleResult.setExtraFightData( m_ExtraFightCheckData.m_ExtraFightID
											  , extra_complete
											  , cnt_prob
											  , add_prob );
		}

		// シングルエキストラ対戦のタッグで、日間の対戦相手の勝敗を代入
		if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX && MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.NORMAL) {
			// Only a tag match in NORMAL fight mode passes the win flag and the stage's daily tag
			// battle count to the result screen.
			bool isWin = ( m_AttackChara == BattleConst.eCharaType.PLAYER ) ? true : false;
			int battleCount = MonoSingleton<UserData>.instance.GetTagDailyBattleCount( MonoSingleton<UserData>.instance.NowStageNumber );
			m_BattleResult.setDailyTagFightData(isWin, battleCount);
		}

		// 報酬
		float wpFull = m_BonusPointData.GetTotalPoint();
		// wpMakeup uses all four rates, while njsMakeup scales the same base only by the campaign
		// NJS rate. A base of 1000 with an NJS rate of 1.2 gives 1200, regardless of item or
		// online rates.
		float wpMakeup = wpFull * fCampaignBonusExp
								* fTimeBonusWrestlerPoint
								* fChallengeBonusWrestlerPoint
								* fItemBonusWrestlerPoint;
		float njsMakeup = wpFull * fCampaignBonusNJS;

		// タッグ用判定初期化
		int srcTypeCond = 0;
		// srcTypeCond and needPoint stay 0, and isTagStageCleared stays false, outside tag
		// matches. Outside tag, the last two are read only by the logs and by the tag-only
		// branches further down.
		int needPoint = 0;
		bool isTagStageCleared = false;

		// ボディパーツの損傷状態を保存
		int dmgNeck = m_Wrestler[0].GetPartsDamage( BattleConst.ePartsDamage.NECK );
		// Damage and hurt are always read from slot 0, not from m_PlayerWrestlerIndex.
		int dmgArm = m_Wrestler[0].GetPartsDamage( BattleConst.ePartsDamage.ARM );
		int dmgWaist = m_Wrestler[0].GetPartsDamage( BattleConst.ePartsDamage.WAIST );
		int dmgLeg = m_Wrestler[0].GetPartsDamage( BattleConst.ePartsDamage.LEG );
		int hurt = m_Wrestler[0].GetHurtCategory();
		
		int turnP = m_Wrestler[0].GetStayTurnCount();
		int turnA = 0;			// タッグ以外はパートナーなし
		int turnAll = turnP;

		// Outside tag, the player receives the whole truncated point total and the partner's share
		// and damage stay 0.
		int winPointP = (int)wpMakeup;
		int winPointA = 0;

		// ボディパーツの損傷状態を保存
		int dmgNeckO = 0;
		int dmgArmO = 0;
		int dmgWaistO = 0;
		int dmgLegO = 0;
		int hurtO = 0;

		if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
		{
			// パートナー
			turnA = m_Wrestler[1].GetStayTurnCount();

			// 出場ターン数を合計して出場割合を算出
			turnAll = turnP + turnA;
			// Points are split by turns in the ring. With wpMakeup 900, turnP 4 and turnA 2,
			// turnAll is 6 and the player's share is 900 × 4 / 6 = 600.
			float fWP_DiamondCutDiamond = wpMakeup * ( (float)turnP / (float)turnAll );

			winPointP = (int)( fWP_DiamondCutDiamond );

			// The partner gets the remainder by subtraction, so the two shares always add up to
			// the truncated total. For example, 1000 split over turns 1 and 2 gives 333 and 667.
			winPointA = (int)wpMakeup - winPointP;

			// パートナーの損傷状態を保存
			dmgNeckO = m_Wrestler[1].GetPartsDamage( BattleConst.ePartsDamage.NECK );
			dmgArmO = m_Wrestler[1].GetPartsDamage( BattleConst.ePartsDamage.ARM );
			dmgWaistO = m_Wrestler[1].GetPartsDamage( BattleConst.ePartsDamage.WAIST );
			dmgLegO = m_Wrestler[1].GetPartsDamage( BattleConst.ePartsDamage.LEG );
			hurtO = m_Wrestler[1].GetHurtCategory();
			
			// タッグボス戦のクリア条件判定
			if(MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.BOSS)
			{
				// クリア条件の種類を取得
				srcTypeCond = BattleConst.m_TagBossBattle_Condition_Type[iStageIdx, MonoSingleton<UserData>.instance.NowStageBossIndex];
				// Condition type 0 always clears. Type 1 requires the partner's share to reach a
				// point threshold. Any other type also counts as cleared.
				if( srcTypeCond == 0 )
				{
					// 無条件でイエス
					isTagStageCleared = true;
				}
				else if( srcTypeCond == 1 )
				{
					// ボス失格状態での挑戦

					// ボスリトライ回数に応じた必要NJポイント取得
					int retryCount = MonoSingleton<UserData>.instance.GetTagBossRetryCount( MonoSingleton<UserData>.instance.NowStageNumber );
					// The threshold depends on the stage's tag boss retry count. A partner share
					// of 300 against a need of 400 fails, which later blocks both tag retry
					// progress and the stage clear flag.
					needPoint = BattleConst.Get_TagBossBattle_Condition( iStageIdx, MonoSingleton<UserData>.instance.NowStageBossIndex, retryCount );

					// パートナーNJポイント取得
					isTagStageCleared = ( winPointA >= needPoint ) ? true : false;
				}
				else
				{
					// 例外はクリアしていることにする
					isTagStageCleared = true;
				}

				// バトルリザルトに「どんな条件で達成したか」を残す
				m_BattleResult.setTagBossStageCond( srcTypeCond );

				Debug.Log( "タッグボス戦のクリア条件チェック : stage[" + MonoSingleton<UserData>.instance.NowStageNumber
						 + "] mode[" + MonoSingleton<UserData>.instance.FightMode
						 + "] stage idx[" + iStageIdx + "] boss idx[" + MonoSingleton<UserData>.instance.NowStageBossIndex
						 + "] stage retry[" + MonoSingleton<UserData>.instance.GetTagBossRetryCount( MonoSingleton<UserData>.instance.NowStageNumber )
						 + "] stage prog[" + MonoSingleton<UserData>.instance.GetTagBossRetryProg( MonoSingleton<UserData>.instance.NowStageNumber )
						 + "]\nクリア条件[" + srcTypeCond + "] パートナーの必要P[" + needPoint + "] パートナーP[" + winPointA + "] クリアしたか[" + isTagStageCleared + "]" );
			}
			else
			{
				// ボス戦以外のタッグ対戦では条件は無しにしている
				isTagStageCleared = true;
			}
		}

		Debug.Log( "バトルリザルト得点計算用情報 : stage[" + MonoSingleton<UserData>.instance.NowStageNumber
				 + "] mode[" + MonoSingleton<UserData>.instance.FightMode
				 + "] stage idx[" + iStageIdx
				 + "] match[" + MonoSingleton<UserData>.instance.NetworkMatch_Mode
				 + "] boss idx[" + MonoSingleton<UserData>.instance.NowStageBossIndex
				 + "] reg mode[" + MonoSingleton<UserData>.instance.NetworkRegulation_Mode
				 + "] raid lv[" + MonoSingleton<UserData>.instance.RaidBossLevel + "]\n"
				 + "retry cnt[" + m_SaveRetryCount
				 + "] retry prog[" + m_SaveRetryProg
				 + "] reward prob[" + m_SaveRewardProb
				 + "] reward cnt[" + m_SaveRewardCount
				 + "] reward type[" + m_SaveRewardType
				 + "] challenge id[" + m_SaveChallengeID
				 + "] update hour[" + m_SaveUpdateHour
				 + "] enemy[" + MonoSingleton<UserData>.instance.EnemyWrestlerId
				 + "] enemy tag[" + MonoSingleton<UserData>.instance.TagWrestlerId + "]" );

		Debug.Log( "バトルリザルト獲得得点 : base[" + wpFull
				 + "] campaign wp[" + fCampaignBonusExp 
				 + "] time wp[" + fTimeBonusWrestlerPoint 
				 + "] item wp[" + fItemBonusWrestlerPoint 
				 + "] challenge wp[" + fChallengeBonusWrestlerPoint 
				 + "] campaign njs[" + fCampaignBonusNJS
				 + "] get wp[" + wpMakeup + "] get njs[" + njsMakeup + "]\n"
				 + "damage neck[" + dmgNeck
				 + "] arm[" + dmgArm
				 + "] waist[" + dmgWaist
				 + "] leg[" + dmgLeg
				 + "] hurt[" + hurt
				 + "] pl stay tunr[" + turnP
				 + "] pt stay turn[" + turnA
				 + "] total turn[" + turnAll
				 + "] pl get wp[" + winPointP
				 + "] pt get wp[" + winPointA + "]\n"
				 + "tag stg clear kind[" + srcTypeCond 
				 + "] need pt[" + needPoint
				 + "] tag clear[" + isTagStageCleared + "]" );

		// 勝敗以外で通信対戦用構造体にデータをセットする
		// 初期値アクセス
		m_SendData.SetWrestlerPoint( winPointP, winPointA );
		// Popularity points are always sent as 0 here, and game money is njsMakeup truncated to
		// int.
		m_SendData.SetPopularPoint( 0 );
		m_SendData.SetGameMoney( (int)(njsMakeup) );
		m_SendData.SetNeckDamage( dmgNeck );
		m_SendData.SetArmDamage( dmgArm );
		m_SendData.SetWeistDamage( dmgWaist );
		m_SendData.SetLegDamage( dmgLeg );
		m_SendData.SetHurt( hurt );
		// Outside tag, the partner's damage and hurt values are the zeros set above.
		m_SendData.SetTagDamage( dmgNeckO, dmgArmO, dmgWaistO, dmgLegO );
		m_SendData.SetTagHurt( hurtO );

		// タッグマッチの場合、コンビネーションボーナス用得点を送信データにセットする
		if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
		{
			// Bonds points come from the m_PlayerWrestlerIndex slot and are sent only in tag
			// matches.
			int bondsP = m_Wrestler[m_PlayerWrestlerIndex].GetBondsPoint();
			
			m_SendData.SetBondsPoint( bondsP );
		}

		// ボス戦終了後リトライの情報をセット
		if(MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.BOSS)
		{
			// リトライ判定.シングルの場合.
			if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.SOLO)
			{
				// シングル
				if((int)m_AttackChara == 0)
				{
					// ユーザー勝利時
					int round_num = MonoSingleton<UserData>.instance.GetBossRetryCount( MonoSingleton<UserData>.instance.NowStageNumber );
					// round_num of 2 or more selects the repeat-round handling. Below 2, stages 6
					// and up use a free progression and the rest follow StageBossCount.
					int next_prog = 0;

					// In repeat rounds, defeating a boss either finishes the round, which returns
					// progress to 0, or moves progress to the next boss index.
					if(round_num >= 2)
					{
						// 周回時用、次のリトライ回数 
						next_prog = MonoSingleton<UserData>.instance.GetBossRetryProg( MonoSingleton<UserData>.instance.NowStageNumber );

						// 周回の場合は、ボスを倒すと 必ず 次ボスへ。
						// ※非周回の場合は、AllCleared で戻れるのは、
						// ベースボス0からやり直す用意をするときで、
						// 途中ボスを倒しても判定したのと同じ。
						bool clear = m_SendData.IsStageBossBreakAll( MonoSingleton<UserData>.instance.NowStageNumber, next_prog );
						
						Debug.Log( "Win VsDRARIREN : ステージ " + MonoSingleton<UserData>.instance.NowStageNumber + " の " + round_num + " 周目 " + next_prog + " 番目のボスを倒した。ステージクリア[" + clear + "] マッチ[" + MonoSingleton<UserData>.instance.NetworkMatch_Mode + "]" );

						if(clear)
						{
							// ボス失格フラグを戻す
							if(round_num < 51)
							{
								// The round count stops at 51. Clearing round 50 stores 51, while
								// clearing round 51 keeps 51, skips the retry result data and
								// leaves m_AddNJG untouched.
								m_BattleResult.setRetryBossData( true, MonoSingleton<UserData>.instance.NowStageNumber, round_num );
								m_AddNJG = 1;

								// 周回を増やす
								round_num++;
							}

							// ３戦目クリアしたので周回ベースのインデックスへ戻す
							next_prog = 0;

						}
						else
						{
							// クリアしていないので、次のボスへ
							next_prog++;
						}

						// 戻す
						m_SaveRetryCount = round_num;
						// These values overwrite the snapshot taken from GetBossRetryCount and
						// GetBossRetryProg earlier.
						m_SaveRetryProg = next_prog;
					}
					else
					{
						// Free stages, numbered 6 and up, below round 2 advance progress one boss
						// at a time, starting from the stored retry progress.
						if(MonoSingleton<UserData>.instance.NowStageNumber >= 6)
						{
							// フリーランニングなどのファンサービスステージ

							// ボスステージはボスを倒したら次はないが非周回用の形にするフリー用
							next_prog = MonoSingleton<UserData>.instance.GetBossRetryProg( MonoSingleton<UserData>.instance.NowStageNumber );

							// 周回の場合は、ボスを倒すと 必ず 次ボスへ。
							// ※非周回の場合は、AllCleared で戻れるのは、
							// ベースボス0からやり直す用意をするときで、
							// 途中ボスを倒しても判定したのと同じ。
							bool clear = m_SendData.IsStageBossBreakAll( MonoSingleton<UserData>.instance.NowStageNumber, next_prog );
							
							Debug.Log( "Win Free : ステージ " + MonoSingleton<UserData>.instance.NowStageNumber + " の " + round_num + " 周目 " + next_prog + " 番目のボスを倒した。ステージクリア[" + clear + "] マッチ[" + MonoSingleton<UserData>.instance.NetworkMatch_Mode + "]" );

							if(clear)
							{
								// Clearing sets the round to 2, so the next win on this stage
								// takes the repeat-round branch above.
								next_prog = 0;

								// 範囲外なのでステージベースの値を設定しておく
								round_num = 2;
							}
							else
							{
								// クリアしていないので、次のボスへ
								next_prog++;
							}
						}
						else
						{
							// 非周回時用
							
							// 非周回の場合は、最終戦かどうかで処理分け
							bool clear = m_SendData.IsStageBossBreakAll( MonoSingleton<UserData>.instance.NowStageNumber, MonoSingleton<UserData>.instance.StageBossCount );
							
							Debug.Log( "Win VsDRARIREN : ステージ " + MonoSingleton<UserData>.instance.NowStageNumber + " の " + round_num + " 周目 " + MonoSingleton<UserData>.instance.StageBossCount + " 番目のボスを倒した。ステージクリア[" + clear + "] マッチ[" + MonoSingleton<UserData>.instance.NetworkMatch_Mode + "]" );

							if(clear)
							{
								// Clearing the last boss starts repeat rounds at round 2.
								// Otherwise progress becomes StageBossCount + 1, so defeating boss
								// 1 stores 2.
								next_prog = 0;

								// 周回突入用
								round_num = 2;
							}
							else
							{
								// 最終戦でない場合はリトライ情報が進む
								next_prog = MonoSingleton<UserData>.instance.StageBossCount + 1;
							}
						}

						// 戻す
						m_SaveRetryCount = round_num;
						m_SaveRetryProg = next_prog;
					}
				}
			}
			else if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
			{
				// リトライ判定.タッグの場合.
				int round_num = MonoSingleton<UserData>.instance.GetTagBossRetryCount( MonoSingleton<UserData>.instance.NowStageNumber );

				// バトルリザルトに挑戦中の周回を表示
				m_BattleResult.setRetryBossNowData( MonoSingleton<UserData>.instance.NowStageNumber, round_num );

				// Tag retry progress needs all three conditions: a win, the tag clear condition
				// met, and a stage above 1. Otherwise the saved values stay as seeded from the tag
				// getters. setRetryBossNowData above runs in every case.
				if((int)m_AttackChara == 0 && isTagStageCleared && MonoSingleton<UserData>.instance.NowStageNumber > 1)
				{
					// ユーザー勝利時
					int next_prog = 0;

					// Same round and progress rules as the solo branch, using the tag getters and
					// IsTagStageBossBreakAll.
					if(round_num >= 2)
					{
						// 周回時用、次のリトライ回数 
						next_prog = MonoSingleton<UserData>.instance.GetTagBossRetryProg( MonoSingleton<UserData>.instance.NowStageNumber );

						// 周回の場合は、ボスを倒すと 必ず 次ボスへ。
						// ※非周回の場合は、AllCleared で戻れるのは、
						// ベースボス0からやり直す用意をするときで、
						// 途中ボスを倒しても判定したのと同じ。
						bool clear = m_SendData.IsTagStageBossBreakAll( MonoSingleton<UserData>.instance.NowStageNumber, next_prog );
						
						Debug.Log( "Win VsNJPWタッグ : ステージ " + MonoSingleton<UserData>.instance.NowStageNumber + " の " + round_num + " 周目 " + next_prog + " 番目のボスを倒した。ステージクリア[" + clear + "] マッチ[" + MonoSingleton<UserData>.instance.NetworkMatch_Mode + "]" );

						if(clear)
						{
							// ボス失格フラグを戻す
							if(round_num < 51)
							{
								// Same cap at round 51 as in the solo branch.
								m_BattleResult.setRetryBossData( true, MonoSingleton<UserData>.instance.NowStageNumber, round_num );
								m_AddNJG = 1;

								// 周回を増やす
								round_num++;
							}

							// ３戦目クリアしたので周回ベースのインデックスへ戻す
							next_prog = 0;

						}
						else
						{
							// クリアしていないので、次のボスへ
							next_prog++;
						}

						// 戻す
						m_SaveRetryCount = round_num;
						m_SaveRetryProg = next_prog;
					}
					else
					{
						// Free tag stages, numbered 6 and up, advance from the stored tag retry
						// progress.
						if(MonoSingleton<UserData>.instance.NowStageNumber >= 6)
						{
							// フリーランニングなどのファンサービスステージ

							// ボスステージはボスを倒したら次はないが非周回用の形にするフリー用
							next_prog = MonoSingleton<UserData>.instance.GetTagBossRetryProg( MonoSingleton<UserData>.instance.NowStageNumber );
							
							// 周回の場合は、ボスを倒すと 必ず 次ボスへ。
							// ※非周回の場合は、AllCleared で戻れるのは、
							// ベースボス0からやり直す用意をするときで、
							// 途中ボスを倒しても判定したのと同じ。
							bool clear = m_SendData.IsTagStageBossBreakAll( MonoSingleton<UserData>.instance.NowStageNumber, next_prog );
							
							Debug.Log( "Win Freeタッグ : ステージ " + MonoSingleton<UserData>.instance.NowStageNumber + " の " + round_num + " 周目 " + next_prog + " 番目のボスを倒した。ステージクリア[" + clear + "] マッチ[" + MonoSingleton<UserData>.instance.NetworkMatch_Mode + "]" );

							if(clear)
							{
								next_prog = 0;

								// 範囲外なのでステージベースの値を設定しておく
								round_num = 2;
							}
							else
							{
								// クリアしていないので、次のボスへ
								next_prog++;
							}
						}
						else
						{
							// 非周回時用
							
							// 非周回の場合は、最終戦かどうかで処理分け
							bool clear = m_SendData.IsTagStageBossBreakAll( MonoSingleton<UserData>.instance.NowStageNumber, MonoSingleton<UserData>.instance.TagStageBossCount );
							
							Debug.Log( "Win VsNJPWタッグ : ステージ " + MonoSingleton<UserData>.instance.NowStageNumber + " の " + round_num + " 周目 " + MonoSingleton<UserData>.instance.TagStageBossCount + " 番目のボスを倒した。ステージクリア[" + clear + "] マッチ[" + MonoSingleton<UserData>.instance.NetworkMatch_Mode + "]" );

							if(clear)
							{
								// Clearing the last tag boss starts repeat rounds at round 2.
								// Otherwise progress becomes TagStageBossCount + 1.
								next_prog = 0;

								// 周回突入用
								round_num = 2;
							}
							else
							{
								// 最終戦でない場合はリトライ情報が進む
								next_prog = MonoSingleton<UserData>.instance.TagStageBossCount + 1;
							}
						}

						// 戻す
						m_SaveRetryCount = round_num;
						m_SaveRetryProg = next_prog;
					}
				}
			}
		}

		// ステージクリア情報を送信データにセットする
		if((int)m_AttackChara == 0)
		{
			// ユーザー勝利時

			// 通常ボスステージクリア判定
			bool isCleared = false;

			// 周回数
			int roundCnt = 1;

			// ボス戦制御
			if(MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.BOSS)
			{
				// ボス戦と判定された場合

				if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.SOLO)
				{
					// シングルボス戦の場合

					if(MonoSingleton<UserData>.instance.RetryBoss)
					{
						// 周回プレイ中の場合

						Debug.Log( "周回プレイ時のクリアチェック : ステージ[" + MonoSingleton<UserData>.instance.NowStageNumber
								 + "] ボスno[" + MonoSingleton<UserData>.instance.StageBossCount
								 + "] retry[" + MonoSingleton<UserData>.instance.RetryBoss 
								 + "] match[" + MonoSingleton<UserData>.instance.NetworkMatch_Mode 
								 + "] round[" + roundCnt + "]" );
					}
					else
					{
						// 周回を初めて進行中の場合
						int index = 0;
						// In the solo repeat-round branch above, nothing is checked, so isCleared
						// stays false and roundCnt stays 1. For a first pass, stages below 6 use
						// StageBossCount, while free stages use their retry progress as the boss
						// index.
						if(MonoSingleton<UserData>.instance.NowStageNumber < 6)
						{
							// キャンペーンステージの場合
							index = MonoSingleton<UserData>.instance.StageBossCount;
						}
						else
						{
							// 水着などのファンサービスステージは、ボスを倒していくごとに挑戦が許されていくフリー形式
							index = MonoSingleton<UserData>.instance.GetBossRetryProg( MonoSingleton<UserData>.instance.NowStageNumber );
						}

						isCleared = m_SendData.IsStageBossBreakAll( MonoSingleton<UserData>.instance.NowStageNumber, index );
						// Records the next boss number, index + 1, with false. A normal fight
						// below instead passes StageBossCount unchanged with true.
						m_SendData.SetStageBossCount( (index + 1), false );

						Debug.Log( "ステージクリア前の初クリアチェック : ステージ[" + MonoSingleton<UserData>.instance.NowStageNumber
								 + "] ボスno[" + MonoSingleton<UserData>.instance.StageBossCount
								 + "] retry[" + MonoSingleton<UserData>.instance.RetryBoss 
								 + "] ボス番号[" + index + "] クリアしたか[" + isCleared
								 + "] match[" + MonoSingleton<UserData>.instance.NetworkMatch_Mode + "] round[" + roundCnt + "]" );
					}
				}
				else if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
				{
					// タッグボス戦の場合

					if( MonoSingleton<UserData>.instance.NowStageNumber > 1
						&& isTagStageCleared )
					{
						// リトライ判定.タッグの場合.
						if(MonoSingleton<UserData>.instance.RetryBoss)
						{
							// 周回プレイ中の場合
							int prog = MonoSingleton<UserData>.instance.GetTagBossRetryProg( MonoSingleton<UserData>.instance.NowStageNumber );
							// The tag repeat-round path is the only one that sets roundCnt to
							// something other than 1, taking it from the stored tag retry count.
							isCleared = m_SendData.IsTagStageBossBreakAll( MonoSingleton<UserData>.instance.NowStageNumber, prog );
							roundCnt = MonoSingleton<UserData>.instance.GetTagBossRetryCount( MonoSingleton<UserData>.instance.NowStageNumber );
							
							Debug.Log( "タッグステージ周回プレイ時のクリアチェック : ステージ[" + MonoSingleton<UserData>.instance.TagStageNumber
									 + "] ボス[" + MonoSingleton<UserData>.instance.TagStageBossCount
									 + "] selステージ[" + MonoSingleton<UserData>.instance.NowStageNumber
									 + "] selボスidx[" + MonoSingleton<UserData>.instance.NowStageBossIndex + "]\n"
									 + "freeステージ[" + 6
									 + "] ボス番号[" + prog
									 + "] 周回clear[" + isCleared + "]"
									 + " retry[" + MonoSingleton<UserData>.instance.RetryBoss
									 + "] match[" + MonoSingleton<UserData>.instance.NetworkMatch_Mode 
									 + "] round[" + roundCnt + "]" );
						}
						else
						{
							// 周回を初めて進行中の場合
							int index = 0;
							if(MonoSingleton<UserData>.instance.NowStageNumber < 6)
							{
								// キャンペーンステージの場合
								index = MonoSingleton<UserData>.instance.TagStageBossCount;
							}
							else
							{
								// 水着などのファンサービスステージは、ボスを倒していくごとに挑戦が許されていくフリー形式
								index = MonoSingleton<UserData>.instance.GetTagBossRetryProg( MonoSingleton<UserData>.instance.NowStageNumber );
							}
							
							isCleared = m_SendData.IsTagStageBossBreakAll( MonoSingleton<UserData>.instance.NowStageNumber, index );
							// Same as the solo first pass: records index + 1 with false after the
							// all-bosses-broken check.
							m_SendData.SetTagStageBossCount( index + 1, false );
							
							Debug.Log( "タッグステージクリア前の初クリアチェック : ステージ[" + MonoSingleton<UserData>.instance.TagStageNumber
									 + "] ボス[" + MonoSingleton<UserData>.instance.TagStageBossCount
									 + "] selステージ[" + MonoSingleton<UserData>.instance.NowStageNumber
									 + "] selボスidx[" + MonoSingleton<UserData>.instance.NowStageBossIndex + "]\n"
									 + "freeステージ[" + 6
									 + "] ボス番号[" + index
									 + "] １周目clear[" + isCleared + "]"
									 + " retry[" + MonoSingleton<UserData>.instance.RetryBoss
									 + "] match[" + MonoSingleton<UserData>.instance.NetworkMatch_Mode 
									 + "] round[" + roundCnt + "]" );
						}
					}
				}
			}
			else if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.SOLO)
			{
				// 通常戦の場合

				m_SendData.SetStageBossCount( MonoSingleton<UserData>.instance.StageBossCount, true );
			}
			else if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX)
			{
				// タッグ通常戦の場合
				
				m_SendData.SetTagStageBossCount( MonoSingleton<UserData>.instance.TagStageBossCount, true );
			}

			// ステージクリアフラグをセット
			m_SendData.SetStageClear( isCleared );
			
			// Both the clear flag and the round count are set only on the branch where
			// m_AttackChara is 0.
			m_SendData.SetStageCount( roundCnt );
		}

		Debug.Log("================================ phaseResultSetParam ");

		// 通信対戦以外
		if(MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE
			|| m_flg_Network_ComBattle)
		{
			// The opponent's file id is sent only for non-online or computer-backed battles. It
			// becomes 0 on timeout or when no EnemyWrestlerId is set, and an online human match
			// leaves it unset here.
			if(MonoSingleton<NetworkUtility>.instance.GetTimeout() 
				|| (MonoSingleton<UserData>.instance.EnemyWrestlerId == 0))
			{
				// 情報がない場合
				m_SendData.SetWrestlerNo( 0 );
			}
			else
			{
				// 対戦相手のFileIDをセット
				WrestlerInfoData wrestleData = null;
				// Uses the same source order as the win bonus lookup above, so both see the same
				// opponent data.
				if(MonoSingleton<UserData>.instance.NetworkRegulation_Mode == (int)RaidController.RAID_REG_MODE.Boss)
				{
					wrestleData = MonoSingleton<UserData>.instance.RaidWrestlerData;
				}
				else if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.DAILY_CHAMPION_MATCH)
				{
					wrestleData = MonoSingleton<UserData>.instance.DailyChampionWrestlerInfoData;
				}
				else if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD
				 	|| MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS)
				{
					wrestleData = MonoSingleton<UserData>.instance.EllaLioStageWrestlerData;
				}
				else
				{
					int iWrestlerId = (m_EnemyWrestlerIndex == 2) ? MonoSingleton<UserData>.instance.EnemyWrestlerId : MonoSingleton<UserData>.instance.TagWrestlerId;
					wrestleData = MonoSingleton<WrestlerInfo>.instance.GetData( iWrestlerId );
				}
				m_SendData.SetWrestlerNo( wrestleData.FileId );
			}
		}
		
		// Changing the phase last ensures the result sequence starts only after every field above
		// is filled.
		m_Phase = ePhase.RESULT_START;
	}
}
