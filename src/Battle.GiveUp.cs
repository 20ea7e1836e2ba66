/*
 * Runs the give-up (submission) step of a battle as a per-frame state machine keyed on
 * m_GiveupPhase, with m_AttackChara deciding which side must escape. When the player attacks,
 * GIVEUP_START lets the enemy AI choose whether to escape or tag cut and after how many seconds. A
 * check placed before the switch applies that choice once the wait timer passes it. When the enemy
 * attacks, the player's swipe or tag-cut icon decides the result. Online battles send each result
 * with EscapeRequest and wait in ONLINE_GIVEUP_WAIT for the server's reply, treating 20 seconds of
 * silence as a disconnect. The TAG_CUT, VIC_OR_DEF and grapple hand-offs all reset m_GiveupPhase
 * to GIVEUP_START so the next hold starts fresh, and m_BattleWaitTime is the timer shared by the
 * wait phases.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Battle : MonoBehaviour {

#region ShortCutFunctions
	// ギブアップなフェーズ
	private void phaseGiveUp() {
		// Swipe result for GIVEUP_ESCAPE_TAP: -1 means no result yet, 1 a failed escape and 0 a
		// successful one; no other case reads it.
		int propAry = -1;

		// プレイヤー攻撃時、相手のあきらめ／タッグカットの判定結果を反映する
		if ( m_AttackChara == BattleConst.eCharaType.PLAYER && m_EnemyEscapePhase != 0 )
		{
			// オフラインまたはCOMバトルなら
			if ( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE || m_flg_Network_ComBattle )
			{
				// 決定したら
				if ( m_EnemyEscapePhase == (int)m_GiveupPhase && m_BattleWaitTime >= m_EnemyEscapeTime )
				{
					// This runs only when the give-up phase's integer value equals
					// m_EnemyEscapePhase (set to 1 in GIVEUP_START) and the wait timer has reached
					// the AI's random delay, so the AI must act before GIVEUP_WAIT's 2.5 second
					// give-up. For example, a delay of 1.2 makes the enemy escape 1.2 seconds into
					// the wait. The tag-cut flag chooses between the two outcomes.
					if ( m_EnemyTagCutFlag )
					{
						//タッグカットテロップが出てた場合はすべて強制停止
						m_BattleTelop.Stop( BattleTelop.eType.COUNT_1 );
						m_BattleTelop.Stop( BattleTelop.eType.COUNT_2 );
						m_BattleTelop.Stop( BattleTelop.eType.COUNT_3 );

						// Clearing the escape phase keeps this pre-switch check from firing again
						// on later frames.
						m_EnemyTagCutFlag = false;
						m_EnemyEscapePhase = 0;
						m_EnemyEscapeTime = 0;
						//タッグカット時のフェーズに移動
						m_GiveupPhase = ePhaseGiveup.GIVEUP_START;
						// 次はタッグカットの準備
						m_Phase = ePhase.TAG_CUT;
						// Resets the tag-cut sub-state so the TAG_CUT phase starts from its first
						// step.
						m_TagCutPhase = 0;
						m_TagCutSkillID = 0;
					}
					else
					{
						// あきらめ発動
						m_BattleCamera.EscapePlay( m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER );
						// The camera and the fighters each play the escape animation;
						// NEXT_GRAP_LOOP waits for it to finish.
						escapePlay( m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER );

						// With the pinch-change slot, both tag partners join the animation: the
						// player's next wrestler supports and the enemy's next wrestler is the
						// victim.
						if ( m_PlayerSkillSlot == (int)BattleConst.eBattleAttackSkillSlotType.PINCH_CHANGE )
						{
							int subWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
							int targetWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );

							m_Wrestler[subWrestlerPositionIndex].EscapePlay( m_PlayerAttackSkill, BattleConst.eAction.SUPORT );
							m_Wrestler[targetWrestlerPositionIndex].EscapePlay( m_PlayerAttackSkill, BattleConst.eAction.VICTIM );
						}

						m_EnemyEscapePhase = 0;
						m_EnemyEscapeTime = 0;

						// Skips the give-up telop and goes straight to the next grapple once the
						// animation ends.
						m_GiveupPhase = ePhaseGiveup.NEXT_GRAP_LOOP;
					}
				}
			}
		}

		//切断処理
		if ( m_flg_Network_Disconnect )
		{																									// 接続が切れたら
			// Checked before the switch, so a disconnect overrides whatever sub-phase is active;
			// m_GiveupPhase is left unchanged here.
			m_Phase = ePhase.NETWORK_DISCONNECT;															// 切断フェーズへ
			return;
		}

		switch ( m_GiveupPhase )
		{
		// ギブアップ開始
		case ePhaseGiveup.GIVEUP_START:
			// The enemy is attacking, so the player has to escape: show the flick prompt and the
			// referee's call.
			if ( m_AttackChara == BattleConst.eCharaType.ENEMY )
			{
				m_Battle_FingerGesture.StartAnimation_Flick();					// 指アニメ表示
				MonoSingleton<GameVoiceMan>.instance.BattlePlay_Referee( m_Referee_Voice_Type, GameVoiceMan.eBattle_Referee_VoiceNum.GIVEUP );	// 基本音声

				if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG )
				{
					m_SkillIcon.SetVisibleTagCut( true );
				}

				// Input counters are cleared so that taps from earlier turns do not count toward
				// this escape.
				m_TapCount = 0;
				m_ReverseTapTime = 0.0f;

				swipe_length = 0;					// スワイプの距離変数を初期化
				flg_swipe_start = false;
			}
			else
			{
				// ギブアップしない状態を基本にしておき、下記処理で条件をクリアすれば
				// ギブアップする様に処理を変更
				m_EnemyTagCutFlag = false;

				// The enemy starts as "no escape", and each branch below may change that. If the
				// AI's escape flag is already set, no escape is scheduled.
				if ( m_BattleAi[m_EnemyWrestlerIndex].GetEscapeFlag() == true )
				{
					//ギブアップ決定済みだった場合
					m_EnemyEscapePhase = 0;
					m_EnemyEscapeTime = 0.0f;
				}
				else if ( m_Wrestler[m_EnemyWrestlerIndex].GetStaminaRatio() >= 70.0f )
				{
					// 体力７０％以上
					m_EnemyEscapePhase = 1;
					// Stamina is compared as a percentage, and higher stamina escapes sooner: 70%
					// or more acts after 0.5–1.0 s and 20–70% after 1.0–1.5 s. Both branches
					// always escape and never tag cut.
					m_EnemyEscapeTime = UnityEngine.Random.Range( 0.5f, 1.0f );
				}
				else if ( m_Wrestler[m_EnemyWrestlerIndex].GetStaminaRatio() >= 20.0f )
				{
					// 体力２０％以上
					m_EnemyEscapePhase = 1;
					m_EnemyEscapeTime = UnityEngine.Random.Range( 1.0f, 1.5f );
				}
				// 体力２０％以下
				else if ( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.BOSS )
				{
					// ボス戦
					if ( m_BattleAi[m_EnemyWrestlerIndex].GetBossEscape() )
					{
						m_EnemyEscapePhase = 1;
						// At or below 20% stamina in a boss fight, the boss AI chooses the escape,
						// which is slower (1.5–2.3 s), and may turn it into a tag cut in tag mode.
						m_EnemyEscapeTime = UnityEngine.Random.Range( 1.5f, 2.3f );
						//タッグカットをするかどうかの判定
						if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG &&
							m_BattleAi[ m_EnemyWrestlerIndex ].GetTagCut() )
						{
							m_EnemyTagCutFlag = true;
						}
					}
					else if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG &&
						m_BattleAi[m_EnemyWrestlerIndex].GetEnableTagCut() )
					{
						m_EnemyEscapePhase = 1;
						// A boss that does not escape can still tag cut in tag mode if the AI
						// allows it.
						m_EnemyEscapeTime = UnityEngine.Random.Range( 1.5f, 2.3f );
						//タッグカットをするかの判定に切り替え
						m_EnemyTagCutFlag = true;
					}
					else
					{
						m_EnemyEscapePhase = 0;
						m_EnemyEscapeTime = 0.0f;
					}
				}
				else if ( m_BattleAi[m_EnemyWrestlerIndex].CheckEscape() )
				{
					// A non-boss enemy at low stamina escapes only if CheckEscape agrees, with the
					// same 1.5–2.3 s window and the same tag-cut option.
					m_EnemyEscapePhase = 1;
					m_EnemyEscapeTime = UnityEngine.Random.Range( 1.5f, 2.3f );

					//タッグカットをするかどうかの判定
					if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG &&
						m_BattleAi[ m_EnemyWrestlerIndex ].GetTagCut() )
					{
						m_EnemyTagCutFlag = true;
					}
				}
				else if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG &&
					m_BattleAi[m_EnemyWrestlerIndex].GetEnableTagCut() )
				{
					m_EnemyEscapePhase = 1;
					// As a last resort in tag mode, the enemy tag cuts late (2.0–2.5 s). That is
					// still no later than GIVEUP_WAIT's 2.5 s threshold.
					m_EnemyEscapeTime = UnityEngine.Random.Range( 2.0f, 2.5f );
					//タッグカットをするかの判定に切り替え
					m_EnemyTagCutFlag = true;
				}
				else
				{
					// No escape: GIVEUP_WAIT runs to 2.5 s and the player's hold wins.
					m_EnemyEscapePhase = 0;
					m_EnemyEscapeTime = 0.0f;
				}

				if ( m_flg_Tutorial )
				{
					// チュートリアル
					m_EnemyEscapePhase = 1;
					// The tutorial overrides the choices above so that the enemy always escapes at
					// exactly one second.
					m_EnemyEscapeTime = 1;
				}
			}

			// The timer is reset here because GIVEUP_WAIT, the pre-switch check and the telop
			// phases all measure from this point.
			m_BattleWaitTime = 0.0f;
			if ( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && !m_flg_Network_ComBattle )
			{
				// オンラインなら
				if ( m_AttackChara == BattleConst.eCharaType.PLAYER )
				{	// プレイヤがギブアップ開始したら
					// Online, the attacker sends 0 at once, and the real outcome comes back from
					// the server in ONLINE_GIVEUP_WAIT.
					MonoSingleton<NetworkUtility>.instance.EscapeRequest( 0, m_Turn );		// ギブアップリクエストをサーバに送る
					// WebSocket受信を受けるまでのタイムアウト時間初期化
					m_TimeOut = 0.0f;
					m_GiveupPhase = ePhaseGiveup.ONLINE_GIVEUP_WAIT;
				}
				else
				{
					// -1 marks that the defender has no swipe result yet; ONLINE_GIVEUP_ESCAPE_TAP
					// keeps polling until this changes.
					m_Escape = -1;
					m_GiveupPhase = ePhaseGiveup.ONLINE_GIVEUP_ESCAPE_TAP;

					if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG )
					{
						m_SkillIcon.SetVisibleTagCut( true );
					}
				}
			}else{
				// Offline or against a COM opponent, the player waits out the AI's timer, or the
				// player must swipe to escape.
				if ( m_AttackChara == BattleConst.eCharaType.PLAYER )
				{
					// プレイヤー操作なら
					m_GiveupPhase = ePhaseGiveup.GIVEUP_WAIT;
				}
				else
				{
					m_GiveupPhase = ePhaseGiveup.GIVEUP_ESCAPE_TAP;
				}
			}
			break;


		// プレイヤーギブアップ
		case ePhaseGiveup.GIVEUP_WAIT	:
			m_BattleWaitTime += Time.deltaTime;

			// If the pre-switch check has not diverted the phase by 2.5 seconds, the enemy gives
			// up.
			if ( m_BattleWaitTime >= 2.5f )
			{
				m_BattleCamera.GiveupPlay( m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER );
				giveupPlay( m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER );

				if ( m_PlayerSkillSlot == (int)BattleConst.eBattleAttackSkillSlotType.PINCH_CHANGE )
				{
					int subWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
					int targetWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );

					m_Wrestler[subWrestlerPositionIndex].GiveupPlay( m_PlayerAttackSkill, BattleConst.eAction.SUPORT );
					m_Wrestler[targetWrestlerPositionIndex].GiveupPlay( m_PlayerAttackSkill, BattleConst.eAction.VICTIM );
				}

				m_BattleWaitTime = 0.0f;
				m_GiveupPhase = ePhaseGiveup.GIVEUP_TELOP_WAIT;
			}
			break;

		// ギブアップ連打中
		case ePhaseGiveup.GIVEUP_ESCAPE_TAP	:
			// スワイプ検出
			propAry = reverseSwipe();
			// A tag-cut icon press is checked before the swipe result, so it takes priority even
			// if a swipe finished in the same frame.
			if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG && m_AttackChara == BattleConst.eCharaType.ENEMY && m_SkillIcon.IsTagCut() )
			{
				// タッグカットするとなったら、ギブアップ処理に割り込んでタッグカットの処理に流す
				m_SkillIcon.ClearTagCut();										// タグ戻し
				m_SkillIcon.SetVisibleTagCut( false );
				m_Battle_FingerGesture.FinishAnimation( true );					// 指アニメOFF
				m_GiveupPhase = ePhaseGiveup.GIVEUP_START;
				m_Phase = ePhase.TAG_CUT;
				m_TagCutPhase = 0;
				m_TagCutSkillID = 0;
			}else{

				// 1 means the player failed to escape and gives up to the enemy's hold.
				if ( propAry == 1 )
				{	// ギブアップ連打失敗したら
					m_BattleCamera.GiveupPlay( m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY );
					giveupPlay( m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY );

					if ( m_EnemySkillSlot == (int)BattleConst.eBattleAttackSkillSlotType.PINCH_CHANGE )
					{
						int subWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
						int targetWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );

						// The roles are the reverse of the player-attack case: the enemy's partner
						// supports and the player's partner is the victim.
						m_Wrestler[targetWrestlerPositionIndex].GiveupPlay( m_EnemyAttackSkill, BattleConst.eAction.SUPORT );
						m_Wrestler[subWrestlerPositionIndex].GiveupPlay( m_EnemyAttackSkill, BattleConst.eAction.VICTIM );
					}

					m_Battle_FingerGesture.FinishAnimation( false );	// 指アニメOFF

					if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG )
					{
						m_SkillIcon.SetVisibleTagCut( false );
					}


					m_BattleWaitTime = 0.0f;
					m_GiveupPhase = ePhaseGiveup.GIVEUP_TELOP_WAIT;
				}
				else if ( propAry == 0 )
				{	// ギブアップ返し成功したら
					m_BattleCamera.EscapePlay( m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY );
					escapePlay( m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY );

					if ( m_EnemySkillSlot == (int)BattleConst.eBattleAttackSkillSlotType.PINCH_CHANGE )
					{
						int subWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
						int targetWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );

						m_Wrestler[targetWrestlerPositionIndex].EscapePlay( m_EnemyAttackSkill, BattleConst.eAction.SUPORT );
						m_Wrestler[subWrestlerPositionIndex].EscapePlay( m_EnemyAttackSkill, BattleConst.eAction.VICTIM );
					}

					m_Battle_FingerGesture.FinishAnimation( true );	// 指アニメOFF

					if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG )
					{
						m_SkillIcon.SetVisibleTagCut( false );
					}


					// Escaped: the telop is skipped and play goes back to grappling once the
					// animation ends.
					m_GiveupPhase = ePhaseGiveup.NEXT_GRAP_LOOP;
				}
			}

			break;


		// オンライン：プレイヤーのギブアップ（タップのみ）
		case ePhaseGiveup.ONLINE_GIVEUP_ESCAPE_TAP :
			// Until the swipe produces a result, -1 is returned and this sub-phase repeats next
			// frame.
			m_Escape = reverseSwipe();

			if ( m_Escape != -1 )
			{	// 連打結果が出たら
				// The defender's own result (0 or 1) is sent, and that same m_Escape value later
				// decides the outcome in ONLINE_GIVEUP_WAIT.
				MonoSingleton<NetworkUtility>.instance.EscapeRequest( m_Escape, m_Turn );	// ギブアップリクエストをサーバに送る

				m_GiveupPhase = ePhaseGiveup.ONLINE_GIVEUP_WAIT;
				// WebSocket受信を受けるまでのタイムアウト時間初期化
				m_TimeOut = 0.0f;

				if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG )
				{
					m_SkillIcon.SetVisibleTagCut( false );
				}

			}else if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG && m_AttackChara == BattleConst.eCharaType.ENEMY && m_SkillIcon.IsTagCut() ){
				// 2 is the tag-cut code, which the attacker's side reads as result 2 in
				// ONLINE_GIVEUP_WAIT.
				m_Escape = 2;										// タグ結果は２

				MonoSingleton<NetworkUtility>.instance.EscapeRequest( m_Escape, m_Turn );	// タグカットリクエストをサーバに送る
				m_GiveupPhase = ePhaseGiveup.ONLINE_GIVEUP_WAIT;
				// WebSocket受信を受けるまでのタイムアウト時間初期化
				m_TimeOut = 0.0f;

				m_SkillIcon.ClearTagCut();										// タグ戻し
				m_SkillIcon.SetVisibleTagCut( false );
				m_Battle_FingerGesture.FinishAnimation( true );					// 指アニメOFF

				// テロップが残っている場合は強制停止
				m_BattleTelop.Stop( BattleTelop.eType.COUNT_1 );
				m_BattleTelop.Stop( BattleTelop.eType.COUNT_2 );
				m_BattleTelop.Stop( BattleTelop.eType.COUNT_3 );

				// The defender does not wait for the server: this frame ends in TAG_CUT with the
				// give-up phase reset to GIVEUP_START.
				m_GiveupPhase = ePhaseGiveup.GIVEUP_START;							// 強制的にタッグカット遷移状態にする
				m_Phase = ePhase.TAG_CUT;	// タッグカット状態に移行
				m_TagCutPhase = 0;
				m_TagCutSkillID = 0;
			}
			break;

		// 戦闘リザルト取得	
		case ePhaseGiveup.ONLINE_GIVEUP_WAIT :
			// WebSocket受信を受けるまでのタイムアウト時間更新
			m_TimeOut += Time.deltaTime;

			// After 20 seconds without a reply, or when the network layer reports a timeout, the
			// battle is treated as a disconnect: the fight mode goes back to regular and the
			// socket is closed.
			if ( m_TimeOut > 20.0f || MonoSingleton<NetworkUtility>.instance.GetTimeout() )
			{
				// 切断扱い
				// ファイトモードを元に戻しておく
				MonoSingleton<UserData>.instance.FightMode = BattleConst.eFightMode.REGULAR;
				// WebSocket終了
				MonoSingleton<NetworkUtility>.instance.WebSocketClose();
				// 切断フラグを立てる
				m_flg_Network_Disconnect = true;

				m_Phase = ePhase.NETWORK_DISCONNECT;														// 切断フェーズへ

				break;
			}

			if ( MonoSingleton<NetworkUtility>.instance.GetEscape() != -1 || MonoSingleton<NetworkUtility>.instance.GetTimeout() )
			{	// 通信が返ってきたら
				// The attacker depends on the server's value (0 escape, 2 tag cut, anything else a
				// give-up), because the defender's input happened on the other side.
				if ( m_AttackChara == BattleConst.eCharaType.PLAYER )
				{		// プレイヤーの攻撃時
					int result;

					// ギブアップ最終結果をサーバから取得
					if ( MonoSingleton<NetworkUtility>.instance.GetTimeout() )
					{
						// A timeout counts as result 1, so the attacker's hold succeeds.
						result = 1;
					}
					else
					{
						// The escape result returned by the server decides the outcome.
						result = MonoSingleton<NetworkUtility>.instance.GetEscape();
					}

					// 相手のあきらめ
					if ( result == 0 )
					{
						m_BattleCamera.EscapePlay( m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER );
						escapePlay( m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER );

						if ( m_PlayerSkillSlot == (int)BattleConst.eBattleAttackSkillSlotType.PINCH_CHANGE )
						{
							int subWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
							int targetWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );

							m_Wrestler[subWrestlerPositionIndex].EscapePlay( m_PlayerAttackSkill, BattleConst.eAction.SUPORT );
							m_Wrestler[targetWrestlerPositionIndex].EscapePlay( m_PlayerAttackSkill, BattleConst.eAction.VICTIM );
						}

						m_GiveupPhase = ePhaseGiveup.NEXT_GRAP_LOOP;
					}
					// タッグカットしやがった
					else if ( result == 2 )
					{
						// The countdown telops are stopped so none of them stays on screen during
						// the tag cut.
						m_BattleTelop.Stop( BattleTelop.eType.COUNT_1 );
						m_BattleTelop.Stop( BattleTelop.eType.COUNT_2 );
						m_BattleTelop.Stop( BattleTelop.eType.COUNT_3 );

						m_EnemyTagCutFlag = false;
						m_EnemyEscapePhase = 0;
						m_EnemyEscapeTime = 0.0f;
						//タッグカット時のフェーズに移動
						m_GiveupPhase = ePhaseGiveup.GIVEUP_START;
						// 次はタッグカットの準備
						m_Phase = ePhase.TAG_CUT;
						m_TagCutPhase = 0;
						m_TagCutSkillID = 0;
					}
					// 失敗した
					else
					{
						m_BattleCamera.GiveupPlay( m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER );
						giveupPlay( m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER );

						if ( m_PlayerSkillSlot == (int)BattleConst.eBattleAttackSkillSlotType.PINCH_CHANGE )
						{
							int subWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
							int targetWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );

							m_Wrestler[subWrestlerPositionIndex].GiveupPlay( m_PlayerAttackSkill, BattleConst.eAction.SUPORT );
							m_Wrestler[targetWrestlerPositionIndex].GiveupPlay( m_PlayerAttackSkill, BattleConst.eAction.VICTIM );
						}

						m_BattleWaitTime = 0.0f;
						m_GiveupPhase = ePhaseGiveup.GIVEUP_TELOP_WAIT;
					}
				}
				else
				{	// 相手の攻撃時
					// The defender uses its own m_Escape rather than the server value; the reply
					// only needs to arrive. A tag-cut value of 2 has already left this sub-phase.
					if ( m_Escape == 1 )
					{	// 失敗した
						m_BattleCamera.GiveupPlay( m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY );
						giveupPlay( m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY );

						if ( m_EnemySkillSlot == (int)BattleConst.eBattleAttackSkillSlotType.PINCH_CHANGE )
						{
							int subWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
							int targetWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );

							m_Wrestler[targetWrestlerPositionIndex].GiveupPlay( m_EnemyAttackSkill, BattleConst.eAction.SUPORT );
							m_Wrestler[subWrestlerPositionIndex].GiveupPlay( m_EnemyAttackSkill, BattleConst.eAction.VICTIM );
						}

						m_Battle_FingerGesture.FinishAnimation( false );	// 指アニメOFF

						m_BattleWaitTime = 0.0f;
						m_GiveupPhase = ePhaseGiveup.GIVEUP_TELOP_WAIT;
					}
					else if ( m_Escape == 0 )
					{	// ギブアップ返し成功時
						m_BattleCamera.EscapePlay( m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY );
						escapePlay( m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY );

						if ( m_EnemySkillSlot == (int)BattleConst.eBattleAttackSkillSlotType.PINCH_CHANGE )
						{
							int subWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
							int targetWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );

							m_Wrestler[targetWrestlerPositionIndex].EscapePlay( m_EnemyAttackSkill, BattleConst.eAction.SUPORT );
							m_Wrestler[subWrestlerPositionIndex].EscapePlay( m_EnemyAttackSkill, BattleConst.eAction.VICTIM );
						}

						m_Battle_FingerGesture.FinishAnimation( true );	// 指アニメOFF
						m_GiveupPhase = ePhaseGiveup.NEXT_GRAP_LOOP;
					}
				}
			}
			break;



		// テロップがでるのを待つ
		case ePhaseGiveup.GIVEUP_TELOP_WAIT :
			// Keeping the previous time lets each threshold fire only on the frame it is crossed.
			// For example, the sound and telop start at 1.5 s and the telop stops at 3.0 s.
			float oldTime = m_BattleWaitTime;
			m_BattleWaitTime += Time.deltaTime;

			float waitTime = 1.5f;

			if ( m_BattleWaitTime >= waitTime && oldTime < waitTime )
			{
				MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_001 );	// ギブアップの破裂音
				m_BattleTelop.Play( BattleTelop.eType.GIVEUP, -1 );
			}
			if ( m_BattleWaitTime >= waitTime + 1.5f && oldTime < waitTime + 1.5f )
			{
				m_BattleTelop.Stop( BattleTelop.eType.GIVEUP );
				m_GiveupPhase = ePhaseGiveup.NEXT_VIC_OR_DEF;
			}

			break;

		// 勝敗へ
		// 失敗したかギブアップしたかは関係無く扱う
		case ePhaseGiveup.NEXT_VIC_OR_DEF :
			m_BattleWaitTime += Time.deltaTime;

			// Results are shown for 3.5 seconds, or until a screen tap skips ahead.
			if ( m_BattleWaitTime >= 3.5f || m_TouchScreen.IsButton() )
			{
				m_BattleWaitTime = 0.0f;
				m_GiveupPhase = ePhaseGiveup.GIVEUP_START;

				// Skill icons and power are reset before control passes to the win/loss phase.
				m_SkillIcon.IconResetPos( false );
				m_SkillPower.PowerReset();

				m_Phase = ePhase.VIC_OR_DEF;
			}

			break;


		// 次のグラップループ
		case ePhaseGiveup.NEXT_GRAP_LOOP :
			// Waits until the escape animation has finished before the next grapple starts.
			if ( !isEscapeAnim() )
			{
				// 次の番にいく
				m_GiveupPhase = ePhaseGiveup.GIVEUP_START;

				if ( m_AttackChara == BattleConst.eCharaType.ENEMY )
				{
					// 敵の場合は自分にスタミナ判定
					if ( m_Wrestler[m_PlayerWrestlerIndex].GetStaminaRatio() <= 20.0f )
					{
						// An escape counts toward the escaper's stats only at 20% stamina or less.
						// Here the player escaped, so the player's bonus points also go up.
						m_Wrestler[m_PlayerWrestlerIndex].AddEscapeCount();

						//パワーアップ計算用
						m_Wrestler[m_PlayerWrestlerIndex].AddEscapePowerUpCount();

						// ボーナスポイントにプレイヤーのカウントを足す
						m_BonusPointData.AddPinFallReverse();

						if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG )
						{
							int subWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
							m_Wrestler[subWrestlerPositionIndex].AddEscapePowerUpCount();
						}
					}
				}
				else
				{
					// プレイヤの場合は相手にスタミナ判定
					if ( m_Wrestler[m_EnemyWrestlerIndex].GetStaminaRatio() <= 20.0f )
					{
						// The enemy escaped at low stamina, so only its counters change; no bonus
						// points are added.
						m_Wrestler[m_EnemyWrestlerIndex].AddEscapeCount();

						//パワーアップ計算用
						m_Wrestler[m_EnemyWrestlerIndex].AddEscapePowerUpCount();

						if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG )
						{
							int subWrestlerPositionIndex = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );
							m_Wrestler[subWrestlerPositionIndex].AddEscapePowerUpCount();
						}
					}
				}

				m_SkillIcon.IconResetPos( false );
				m_SkillPower.PowerReset();

				// Each of the three skill slots has its gauge restored from the damage stored for
				// that wrestler and slot.
				for ( int i = 0; i < 3; i++ )
				{
					//スキルゲージをもとに戻す
					m_SkillPower.SetPower( BattleConst.eCharaType.PLAYER, i, (int)m_Wrestler[m_PlayerWrestlerIndex].GetDamage( i ), MonoSingleton<SkillInfo>.instance.GetData( m_Wrestler[m_PlayerWrestlerIndex].GetSkillId( i ) ).AttackAttribute, false );
					m_SkillPower.SetPower( BattleConst.eCharaType.ENEMY, i, (int)m_Wrestler[m_EnemyWrestlerIndex].GetDamage( i ), MonoSingleton<SkillInfo>.instance.GetData( m_Wrestler[m_EnemyWrestlerIndex].GetSkillId( i ) ).AttackAttribute, false );
				}

				if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)GameDefine.eNetworkMatch_Mode.TAG )
				{
					// In tag mode the tag-cut gauges are read from the fixed sub positions'
					// pinch-change slot damage, and the subs are then repositioned.
					SwapTagTeamEscapePowerUpCount();

					int playerDamageTagCut = (int)m_Wrestler[(int)BattleConst.ePosition.SUB_HERO].GetDamage( (int)BattleConst.eBattleAttackSkillSlotType.PINCH_CHANGE );
					m_SkillPower.SetPowerTwoPlatoons( BattleConst.eCharaType.PLAYER, playerDamageTagCut );

					int enemyDamageTagCut = (int)m_Wrestler[(int)BattleConst.ePosition.SUB_ENEMY].GetDamage( (int)BattleConst.eBattleAttackSkillSlotType.PINCH_CHANGE );
					m_SkillPower.SetPowerTwoPlatoons( BattleConst.eCharaType.ENEMY, enemyDamageTagCut );

					//サブの位置をコントロール
					setSubWrestlerPosition();
				}

				// The grapple loop animation counter restarts before the next grapple.
				m_GrapLoopAnim = 0;

				// A pending death-mode change takes precedence over starting the next grapple.
				if ( m_ChangeEnemyDeathTurnFlag )
				{
					m_Phase = ePhase.CHANGE_DEATH_MODE;
				}
				else
				{
					m_BattleCamera.CommonPlay( BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
					// The camera and fighters play the grapple animation together, then control
					// waits in GRAP_WAIT.
					commonPlay( BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
					m_Phase = ePhase.GRAP_WAIT;
				}

			}
			break;
		}
	}
#endregion ShortCutFunctions
}
