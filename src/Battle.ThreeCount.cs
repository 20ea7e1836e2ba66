/*
 * Runs the pin-fall three count as two state machines that are advanced together on each call.
 * m_ThreeCountPhase decides what the fall means: whether the defender escapes, whether the
 * attacker wins, and where the battle goes next. m_ThreeCountAnimPhase plays the referee's three
 * count telops and voices on a timer. The logic machine runs first and starts the count by setting
 * COUNT_1_ANIM_START, then treats END from the count machine as a finished count. Offline and COM
 * battles decide escapes locally from stamina, AI checks and taps, while online battles exchange
 * the outcome through NetworkUtility with a 20 second limit. Every outcome leaves through m_Phase:
 * grappling, victory handling, tag cut, death mode or disconnect.
 */
using System;
using UnityEngine;

public partial class Battle : MonoBehaviour
{
    #region Phase
    /// <summary>
    /// Advances both machines by Time.deltaTime on each call, so it relies on being called once per
    /// frame while the battle is in its three count phase.
    /// </summary>
    private void phaseThreeCount()
    {
        var isDisconnectFlag = false;

        // 対戦相手の脱出(PvE/PvP)
        BattleConst.eFallType fallType;
        // The fall type comes from the attacker's skill data and is re-read on every call, so
        // every later branch (common move versus special or finisher animations) follows whoever
        // m_AttackChara names on this frame.
        if (m_AttackChara == BattleConst.eCharaType.PLAYER)
        {
            fallType = MonoSingleton<SkillInfo>.instance.GetData(m_PlayerAttackSkill).FallType;
        }
        else
        {
            fallType = MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).FallType;
        }
        // -1 means no tap result; only reverseTap in the offline escape-tap case overwrites it.
        int tapResult = -1;


        // This enemy escape check runs before the disconnect test and the phase switch, so an AI
        // escape planned in FALL_START can fire on any later frame of the count. A nonzero
        // m_EnemyEscapePhase means an escape is planned.
        if (m_AttackChara == BattleConst.eCharaType.PLAYER && m_EnemyEscapePhase != 0)
        {
            // Only offline fights or COM battles resolve the enemy escape here; in online play the
            // opponent's result arrives through ONLINE_THREE_COUNT_WAIT instead.
            if (MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE || m_flg_Network_ComBattle)
            {
                // The escape fires when the count animation sits in the step whose integer value
                // equals m_EnemyEscapePhase and the step timer has passed the random delay.
                // Example: phase 4 with a delay of 0.25 fires on the first frame in the animation
                // step of value 4 where m_BattleWaitTime, zeroed at each COUNT_n_ANIM_START, has
                // reached 0.25 s.
                if (m_EnemyEscapePhase == (int)m_ThreeCountAnimPhase &&
                    m_BattleWaitTime >= m_EnemyEscapeTime)
                {
                    // タッグカット開始
                    if (m_EnemyTagCutFlag)
                    {
                        // All three telops are stopped because the count can be cut off at any
                        // step.
                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_1);
                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_2);
                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_3);

                        // Clearing the escape state stops the check above from firing again on
                        // later frames.
                        m_EnemyTagCutFlag = false;
                        m_EnemyEscapePhase = 0;
                        m_EnemyEscapeTime = 0.0f;

                        // STAND_BY has no case in the phase switch below, so the three count stays
                        // idle until something outside this method sets a new phase.
                        m_ThreeCountPhase = ePhaseThreeCount.STAND_BY;
                        m_ThreeCountAnimPhase = ePhaseThreeCountAnim.STANDBY;

                        // Control passes to the tag cut phase with its sub-phase and skill id
                        // zeroed, so that phase starts from its beginning.
                        m_Phase = ePhase.TAG_CUT;
                        m_TagCutPhase = 0;
                        m_TagCutSkillID = 0;
                    }
                    else
                    {
                        // The escape animation depends on the fall type: common moves play the
                        // FALL_REV reversal, while special moves play the attack skill's escape
                        // clip on both the camera and the characters.
                        if (fallType == BattleConst.eFallType.COMMON)
                        {
                            // 共通技脱出
                            commonPlay(BattleConst.eCommonAnim.FALL_REV, BattleConst.eCharaType.PLAYER);
                        }
                        else
                        {
                            // 必殺、一本
                            m_BattleCamera.EscapePlay(m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER);
                            escapePlay(m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER);

                            // For skill slot 11 the wrestlers returned by getNextWrestlerIndex
                            // also play the escape clip, the player's as SUPORT and the enemy's as
                            // VICTIM, the same roles used for a player attack in FALL_START.
                            if (m_PlayerSkillSlot == 11)
                            {
                                // 布の引張
                                var supporter = getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                                var victim = getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                                m_Wrestler[supporter].EscapePlay(m_PlayerAttackSkill, BattleConst.eAction.SUPORT);
                                m_Wrestler[victim].EscapePlay(m_PlayerAttackSkill, BattleConst.eAction.VICTIM);
                            }
                        }

                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_1);
                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_2);
                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_3);

                        // Zeroing the escape phase keeps the top check from repeating.
                        // REV_ANIM_WAIT then waits for the escape animation to finish.
                        m_EnemyEscapePhase = 0;
                        m_EnemyEscapeTime = 0.0f;

                        m_ThreeCountPhase = ePhaseThreeCount.REV_ANIM_WAIT;
                        m_ThreeCountAnimPhase = ePhaseThreeCountAnim.STANDBY;
                    }
                }
            }
        }



        // A disconnect returns before the count animation switch, so the telops and the step timer
        // stop advancing until m_Phase is handled elsewhere.
        if (m_flg_Network_Disconnect)
        {
            m_Phase = ePhase.NETWORK_DISCONNECT;
            return;
        }
        else
        {
            switch (m_ThreeCountPhase)
            {
                // Holds until the fall animation has finished, checked with isCommonAnim or
                // isSkillAnim by fall type, so the count never starts while the move is still
                // playing.
                case ePhaseThreeCount.FALL_ANIM_WAIT:
                    {
                        if (fallType == BattleConst.eFallType.COMMON)
                        {
                            // 共通技スリーカウントアニメ中
                            if (!isCommonAnim())
                            {
                                m_ThreeCountPhase = ePhaseThreeCount.FALL_START;
                            }
                        }
                        else
                        {
                            // 必殺技スリーカウントアニメ中
                            if (!isSkillAnim())
                            {
                                m_ThreeCountPhase = ePhaseThreeCount.FALL_START;
                            }
                        }
                    }
                    break;

                // FALL_START runs once per pin. It starts the looping hold animation, decides how
                // the defender may escape, and starts the count animation.
                case ePhaseThreeCount.FALL_START:
                    {
                        if (fallType == BattleConst.eFallType.COMMON)
                        {
                            // 共通技
                            m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.FALL_LOOP, BattleConst.eCharaType.PLAYER);
                            commonPlay(BattleConst.eCommonAnim.FALL_LOOP, m_AttackChara);
                        }
                        else
                        {
                            // 必殺、一本
                            if (m_AttackChara == BattleConst.eCharaType.PLAYER)
                            {
                                m_BattleCamera.SkillLoopPlay(m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER);
                                skillLoopPlay(m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER);
                                if (m_PlayerSkillSlot == 11)
                                {
                                    // 布の引張
                                    var supporter = getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                                    var victim = getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                                    m_Wrestler[supporter].SkillLoopPlay(m_PlayerAttackSkill, BattleConst.eAction.SUPORT);
                                    m_Wrestler[victim].SkillLoopPlay(m_PlayerAttackSkill, BattleConst.eAction.VICTIM);
                                }
                            }
                            else
                            {
                                m_BattleCamera.SkillLoopPlay(m_EnemyAttackSkill, m_AttackChara);
                                skillLoopPlay(m_EnemyAttackSkill, m_AttackChara);
                                // When the enemy attacks with slot 11, the roles are reversed from
                                // the player's case. The enemy's next wrestler (held in victim)
                                // plays SUPORT and the player's next wrestler (held in supporter)
                                // plays VICTIM, because the enemy side is now the attacker.
                                if (m_EnemySkillSlot == 11)
                                {
                                    // 布の引張
                                    var supporter = getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                                    var victim = getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                                    m_Wrestler[victim].SkillLoopPlay(m_EnemyAttackSkill, BattleConst.eAction.SUPORT);
                                    m_Wrestler[supporter].SkillLoopPlay(m_EnemyAttackSkill, BattleConst.eAction.VICTIM);
                                }
                            }
                        }

                        // When the player attacks, the AI defender's escape is planned once, here,
                        // by rules checked in order; the first rule that matches wins.
                        if (m_AttackChara == BattleConst.eCharaType.PLAYER)
                        {
                            // 対戦相手の脱出フェイズ

                            // タッグカットは脱出フェイズリセット時に終了する
                            m_EnemyTagCutFlag = false;

                            // A reversal critical overrides everything and gives no escape.
                            // Otherwise the stamina ratio, on the same scale as the 70 and 20
                            // thresholds, picks the escape step: a ratio of 80 gives phase 2 and
                            // 45 gives phase 4. Below 20, boss and AI checks decide. Each planned
                            // escape gets a random delay of 0 to 0.4 s within its step.
                            if (m_ReverseCritical)
                            {
                                // クリティカルの時は逃げない
                                m_EnemyEscapePhase = 0;
                                m_EnemyEscapeTime = 0.0f;
                            }
                            else if (m_Wrestler[m_EnemyWrestlerIndex].GetStaminaRatio() >= 70.0f)
                            {
                                // スタミナ７０％以上で脱出フェイズ開始
                                m_EnemyEscapePhase = 2;
                                m_EnemyEscapeTime = UnityEngine.Random.Range(0.0f, 0.4f);
                            }
                            else if (m_Wrestler[m_EnemyWrestlerIndex].GetStaminaRatio() >= 20.0f)
                            {
                                // スタミナ２０％以上で脱出フェイズ開始
                                m_EnemyEscapePhase = 4;
                                m_EnemyEscapeTime = UnityEngine.Random.Range(0.0f, 0.4f);
                            }
                            else if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.BOSS)
                            {
                                // ボスバトルで逃げるフェイズ開始
                                bool bossEscapePhase = m_BattleAi[m_EnemyWrestlerIndex].GetBossEscape();
                                // In boss fights below 20 stamina, GetBossEscape plans an escape
                                // at phase 6. With NetworkMatch_Mode 1 the AI can still request a
                                // tag cut even when it does not escape.
                                if (bossEscapePhase)
                                {
                                    m_EnemyEscapePhase = 6;
                                    m_EnemyEscapeTime = UnityEngine.Random.Range(0.0f, 0.4f);

                                    // With NetworkMatch_Mode 1 the planned escape becomes a tag
                                    // cut when the AI reports GetTagCut; the top check then jumps
                                    // to TAG_CUT instead of playing an escape.
                                    if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 && m_BattleAi[m_EnemyWrestlerIndex].GetTagCut())
                                    {
                                        m_EnemyTagCutFlag = true;
                                    }
                                }
                                else if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 && m_BattleAi[m_EnemyWrestlerIndex].GetEnableTagCut())
                                {
                                    m_EnemyEscapePhase = 6;
                                    m_EnemyEscapeTime = UnityEngine.Random.Range(0.0f, 0.4f);

                                    m_EnemyTagCutFlag = true;
                                }
                                else
                                {
                                    // With no escape planned, the top check stays inactive and the
                                    // count runs to END.
                                    m_EnemyEscapePhase = 0;
                                    m_EnemyEscapeTime = 0.0f;
                                }
                            }
                            else if (m_BattleAi[m_EnemyWrestlerIndex].CheckEscape())
                            {
                                // Outside boss fights below 20 stamina, CheckEscape decides,
                                // followed by the tag cut option in tag mode, in the same shape as
                                // the boss branch.
                                m_EnemyEscapePhase = 6;
                                m_EnemyEscapeTime = UnityEngine.Random.Range(0.0f, 0.4f);

                                if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 && m_BattleAi[m_EnemyWrestlerIndex].GetTagCut())
                                {
                                    m_EnemyTagCutFlag = true;
                                }
                            }
                            else if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 && m_BattleAi[m_EnemyWrestlerIndex].GetEnableTagCut())
                            {
                                m_EnemyEscapePhase = 6;
                                m_EnemyEscapeTime = UnityEngine.Random.Range(0.0f, 0.4f);

                                m_EnemyTagCutFlag = true;
                            }
                            else
                            {
                                m_EnemyEscapePhase = 0;
                                m_EnemyEscapeTime = 0.0f;
                            }

                            // Offline, the player only waits for the count to finish, and any
                            // escape comes from the top check. Online, the attacker sends 0
                            // through EscapeRequest and waits for the opponent's reply, with
                            // m_TimeOut restarted for the 20 s limit.
                            if (MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE || m_flg_Network_ComBattle)
                            {
                                // プレイヤー攻撃
                                m_ThreeCountPhase = ePhaseThreeCount.THREE_COUNT_WAIT;
                            }
                            else
                            {
                                // プレイヤー攻撃(オンライン)
                                MonoSingleton<NetworkUtility>.instance.EscapeRequest(0, m_Turn);
                                m_ThreeCountPhase = ePhaseThreeCount.ONLINE_THREE_COUNT_WAIT;
                                m_TimeOut = 0.0f;
                            }
                        }
                        else
                        {
                            // When the enemy attacks, the player defends by tapping, so the tap
                            // counters are cleared before reverseTap reads them.
                            m_TapCount = 0;
                            m_ReverseTapTime = 0.0f;

                            // The tap gesture hint is hidden only in a tag-mode tutorial; the tag
                            // cut icon is shown whenever NetworkMatch_Mode is 1.
                            if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 && m_flg_Tutorial)
                            {
                            }
                            else
                            {
                                m_Battle_FingerGesture.StartAnimation_Tap();
                            }

                            if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
                            {
                                m_SkillIcon.SetVisibleTagCut(true);
                            }

                            // Offline, taps are judged locally in THREE_COUNT_ESCAPE_TAP. Online,
                            // m_Escape starts at 0 until ONLINE_THREE_COUNT_ESCAPE_TAP overwrites
                            // it with the result of reverseTap.
                            if (MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE || m_flg_Network_ComBattle)
                            {
                                // 脱出フェイズ
                                m_ThreeCountPhase = ePhaseThreeCount.THREE_COUNT_ESCAPE_TAP;
                            }
                            else
                            {
                                // 脱出フェイズ(オンライン)
                                m_Escape = 0;
                                m_ThreeCountPhase = ePhaseThreeCount.ONLINE_THREE_COUNT_ESCAPE_TAP;
                            }

                            if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
                            {
                                m_SkillIcon.SetVisibleTagCut(true);
                            }

                            // In a tutorial, the break skips starting the count animation, so the
                            // count does not start while the tutorial steps run in
                            // THREE_COUNT_ESCAPE_TAP.
                            if (m_flg_Tutorial)
                                break;

                        }

                        // Setting COUNT_1_ANIM_START lets the animation switch at the end of this
                        // same call show the first count telop at once.
                        m_ThreeCountAnimPhase = ePhaseThreeCountAnim.COUNT_1_ANIM_START;
                    }
                    break;

                case ePhaseThreeCount.THREE_COUNT_WAIT:
                    {
                        // Used for player attacks offline and as the online fallback. It only
                        // waits for the count machine to reach END; escapes were already handled
                        // by the top check.
                        if (m_ThreeCountAnimPhase == ePhaseThreeCountAnim.END)
                        {
                            m_ThreeCountPhase = ePhaseThreeCount.NEXT_VICTORY;
                        }
                    }
                    break;

                case ePhaseThreeCount.THREE_COUNT_ESCAPE_TAP:
                    {
                        // Tutorial 1 replaces tapping. The first frame starts the current tutorial
                        // step and locks the skill buttons, later frames keep them locked while
                        // the step plays, and after that only a tag cut press moves on.
                        if (m_flg_Tutorial && m_script_BattleTutorialManager != null && m_Tutorial_No == 1)
                        {
                            if (!m_Tutorial_Flag)
                            {
                                m_Tutorial_Active = true;
                                m_script_BattleTutorialManager.Play(m_Tutorial_Step);
                                m_SkillIcon.Tutorial_DisableButton(true);

                                m_Tutorial_Flag = true;
                            }
                            else if (m_Tutorial_Active)
                            {
                                // When the tutorial step ends, button 12 is enabled, the lock is
                                // lifted and the step counter advances. While the step plays,
                                // buttons 14 and 13 and the reverse button stay disabled.
                                if (m_script_BattleTutorialManager.IsPlay() == false)
                                {
                                    m_SkillIcon.Tutorial_Touch_Button(12);
                                    m_SkillIcon.Tutorial_DisableButton(false);
                                    m_Tutorial_Active = false;
                                    ++m_Tutorial_Step;
                                }
                                else
                                {
                                    m_SkillIcon.Tutorial_DisableButton(true);
                                    m_SkillIcon.Tutorial_Touch_Button(14);
                                    m_SkillIcon.Tutorial_Touch_Button(13);
                                    m_SkillIcon.Tutorial_DisableReverseButton(true);
                                }
                            }
                            else if (m_SkillIcon.IsTagCut())
                            {
                                // A tag cut press clears the tutorial flag, hides the icon and the
                                // gesture, stops the telops and hands control to TAG_CUT.
                                m_Tutorial_Flag = false;

                                m_SkillIcon.ClearTagCut();
                                
                                m_SkillIcon.SetVisibleTagCut(false);
                                m_Battle_FingerGesture.FinishAnimation(true);
                                m_BattleTelop.Stop(BattleTelop.eType.COUNT_1);
                                m_BattleTelop.Stop(BattleTelop.eType.COUNT_2);
                                m_BattleTelop.Stop(BattleTelop.eType.COUNT_3);

                                m_ThreeCountAnimPhase = ePhaseThreeCountAnim.STANDBY;

                                m_Phase = ePhase.TAG_CUT;
                                m_TagCutPhase = 0;
                                m_TagCutSkillID = 0;
                            }
                            else
                            {
                                // While waiting for the tag cut press, returning here also skips
                                // the count animation switch, so the count does not advance during
                                // the tutorial.
                                return;
                            }


                            break;
                        }

                        // reverseTap returns the tap outcome; 0 is treated as an escape below, and
                        // other values leave the count running.
                        tapResult = reverseTap();

                        // A tag cut press in tag mode takes priority over a tap result from the
                        // same frame: the count is abandoned and TAG_CUT begins.
                        if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 && m_AttackChara == BattleConst.eCharaType.ENEMY && m_SkillIcon.IsTagCut())
                        {
                            m_SkillIcon.ClearTagCut();

                            m_SkillIcon.SetVisibleTagCut(false);
                            m_Battle_FingerGesture.FinishAnimation(true);
                            m_BattleTelop.Stop(BattleTelop.eType.COUNT_1);
                            m_BattleTelop.Stop(BattleTelop.eType.COUNT_2);
                            m_BattleTelop.Stop(BattleTelop.eType.COUNT_3);

                            m_ThreeCountAnimPhase = ePhaseThreeCountAnim.STANDBY;

                            m_Phase = ePhase.TAG_CUT;
                            m_TagCutPhase = 0;
                            m_TagCutSkillID = 0;

                            break;
                        }

                        // The escape succeeds as soon as reverseTap reports 0, at any point before
                        // the count reaches END.
                        if (tapResult == 0)
                        {
                            // 脱出成功
                            if (fallType == BattleConst.eFallType.COMMON)
                            {
                                // 共通技脱出
                                m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.FALL_REV, BattleConst.eCharaType.ENEMY);
                                commonPlay(BattleConst.eCommonAnim.FALL_REV, BattleConst.eCharaType.ENEMY);
                            }
                            else
                            {
                                // 必殺、一本
                                m_BattleCamera.EscapePlay(m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY);
                                escapePlay(m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY);

                                // Slot 11 uses the same role reversal as the enemy branch of
                                // FALL_START.
                                if (m_EnemySkillSlot == 11)
                                {
                                    // 布の引張
                                    var supporter = getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                                    var victim = getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                                    m_Wrestler[victim].EscapePlay(m_EnemyAttackSkill, BattleConst.eAction.SUPORT);
                                    m_Wrestler[supporter].EscapePlay(m_EnemyAttackSkill, BattleConst.eAction.VICTIM);
                                }
                            }

                            // A successful escape stops every count telop and the tap gesture;
                            // REV_ANIM_WAIT then waits for the reversal animation.
                            m_BattleTelop.Stop(BattleTelop.eType.COUNT_1);
                            m_BattleTelop.Stop(BattleTelop.eType.COUNT_2);
                            m_BattleTelop.Stop(BattleTelop.eType.COUNT_3);
                            m_Battle_FingerGesture.FinishAnimation(false);

                            if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
                            {
                                m_SkillIcon.SetVisibleTagCut(false);
                            }

                            m_ThreeCountPhase = ePhaseThreeCount.REV_ANIM_WAIT;
                            m_ThreeCountAnimPhase = ePhaseThreeCountAnim.STANDBY;

                        }
                        else if (m_ThreeCountAnimPhase == ePhaseThreeCountAnim.END)
                        {
                            // 脱出失敗
                            m_ThreeCountPhase = ePhaseThreeCount.NEXT_VICTORY;


                            // Reaching END without an escape hides the tag cut icon in tag mode,
                            // and NEXT_VICTORY finishes the fall.
                            if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
                            {
                                m_SkillIcon.SetVisibleTagCut(false);
                            }
                        }
                    }
                    break;

                case ePhaseThreeCount.ONLINE_THREE_COUNT_ESCAPE_TAP:
                    {
                        // In online defence, any tap result other than -1 is sent at once with the
                        // current turn, and the phase then waits for the network reply.
                        m_Escape = reverseTap();
                        if (m_Escape != -1)
                        {
                            // プレイヤー脱出
                            MonoSingleton<NetworkUtility>.instance.EscapeRequest(m_Escape, m_Turn);

                            m_ThreeCountPhase = ePhaseThreeCount.ONLINE_THREE_COUNT_WAIT;
                            m_TimeOut = 0.0f;

                            // オンラインでトレーニングに誘うと死ぬため
                            if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.REGULAR)
                            {
                                // FightMode is set to REGULAR by the timeout path after the socket
                                // is closed. In that mode the network wait is bypassed and the
                                // offline THREE_COUNT_WAIT is used.
                                m_ThreeCountPhase = ePhaseThreeCount.THREE_COUNT_WAIT;
                            }


                            if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
                            {
                                m_SkillIcon.SetVisibleTagCut(false);
                            }

                        }
                        else if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 && m_AttackChara == BattleConst.eCharaType.ENEMY && m_SkillIcon.IsTagCut())
                        {
                            // プレイヤーギブアップ
                            m_Escape = 2;

                            // A tag cut press in tag mode is sent as escape value 2 and also
                            // stored in m_Escape. TAG_CUT then starts with the give-up phase set
                            // to GIVEUP_START.
                            MonoSingleton<NetworkUtility>.instance.EscapeRequest(m_Escape, m_Turn);

                            m_ThreeCountPhase = ePhaseThreeCount.ONLINE_THREE_COUNT_WAIT;
                            m_TimeOut = 0.0f;

                            // オンラインでトレーニングに誘うと死ぬため
                            if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.REGULAR)
                            {
                                m_ThreeCountPhase = ePhaseThreeCount.THREE_COUNT_WAIT;
                            }


                            m_SkillIcon.ClearTagCut();

                            m_SkillIcon.SetVisibleTagCut(false);
                            m_Battle_FingerGesture.FinishAnimation(true);
                            m_BattleTelop.Stop(BattleTelop.eType.COUNT_1);
                            m_BattleTelop.Stop(BattleTelop.eType.COUNT_2);
                            m_BattleTelop.Stop(BattleTelop.eType.COUNT_3);


                            m_GiveupPhase = ePhaseGiveup.GIVEUP_START;
                            m_Phase = ePhase.TAG_CUT;
                            m_TagCutPhase = 0;
                            m_TagCutSkillID = 0;
                        }
                        else if (m_ThreeCountAnimPhase == ePhaseThreeCountAnim.END)
                        {
                            // プレイヤー脱出失敗
                            MonoSingleton<NetworkUtility>.instance.EscapeRequest(1, m_Turn);

                            // At END with no tap result, 1 is both sent and stored in m_Escape,
                            // and the closing sound plays. ONLINE_THREE_COUNT_WAIT later compares
                            // m_Escape with eNetworkEscape.
                            m_Escape = 1;

                            m_ThreeCountPhase = ePhaseThreeCount.ONLINE_THREE_COUNT_WAIT;
                            m_TimeOut = 0.0f;

                            MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_001);

                            // オンラインでトレーニングに誘うと死ぬため
                            if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.REGULAR)
                            {
                                m_ThreeCountPhase = ePhaseThreeCount.THREE_COUNT_WAIT;
                            }
                        }
                    }
                    break;

                case ePhaseThreeCount.ONLINE_THREE_COUNT_WAIT:
                    {
                        // m_TimeOut accumulates frame time. Past 20 s, or when NetworkUtility
                        // reports a timeout, the battle drops to REGULAR mode, closes the
                        // WebSocket and marks the disconnect, so the next call returns early at
                        // the disconnect check.
                        m_TimeOut += Time.deltaTime;

                        if (m_TimeOut > 20.0f || MonoSingleton<NetworkUtility>.instance.GetTimeout())
                        {
                            // 20秒タイムアウト(もしはタイムアウトフラグON)
                            isDisconnectFlag = true;

                            m_TimeOut = 0.0f;

                            MonoSingleton<UserData>.instance.FightMode = BattleConst.eFightMode.REGULAR;
                            MonoSingleton<NetworkUtility>.instance.WebSocketClose();
                            m_flg_Network_Disconnect = true;
                            m_Phase = ePhase.NETWORK_DISCONNECT;
                        }
                        else if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.REGULAR)
                        {
                            // オンラインでトレーニングに誘うと死ぬため
                            m_ThreeCountPhase = ePhaseThreeCount.THREE_COUNT_WAIT;
                        }
                        else
                        {
                            // For either attacker, the outcome is processed only once
                            // NetworkUtility holds an escape value other than -1 or reports a
                            // timeout.
                            if (MonoSingleton<NetworkUtility>.instance.GetEscape() != -1 ||
                                MonoSingleton<NetworkUtility>.instance.GetTimeout() ||
                                isDisconnectFlag)
                            {
                                if (m_AttackChara == BattleConst.eCharaType.PLAYER)
                                {
                                    // 相手結果受信
                                    var result = 0;

                                    // When the player attacks, a network timeout counts as LOSE
                                    // for the opponent; otherwise the opponent's reported value is
                                    // used.
                                    if (MonoSingleton<NetworkUtility>.instance.GetTimeout())
                                    {
                                        result = (int)BattleConst.eNetworkEscape.LOSE;
                                    }
                                    else
                                    {
                                        result = MonoSingleton<NetworkUtility>.instance.GetEscape();
                                    }

                                    // WIN plays the opponent's escape from the player's move, the
                                    // same animations as the offline top check.
                                    if (result == (int)BattleConst.eNetworkEscape.WIN)
                                    {
                                        // 相手脱出
                                        if (fallType == BattleConst.eFallType.COMMON)
                                        {
                                            // 共通技脱出
                                            commonPlay(BattleConst.eCommonAnim.FALL_REV, BattleConst.eCharaType.PLAYER);
                                        }
                                        else
                                        {
                                            // 必殺、一本
                                            m_BattleCamera.EscapePlay(m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER);
                                            escapePlay(m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER);
                                            
                                            if (m_PlayerSkillSlot == 11)
                                            {
                                                // 布の引張
                                                var supporter = getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                                                var victim = getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                                                m_Wrestler[supporter].EscapePlay(m_PlayerAttackSkill, BattleConst.eAction.SUPORT);
                                                m_Wrestler[victim].EscapePlay(m_PlayerAttackSkill, BattleConst.eAction.VICTIM);
                                            }
                                        }

                                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_1);
                                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_2);
                                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_3);

                                        m_EnemyEscapePhase = 0;
                                        m_EnemyEscapeTime = 0.0f;

                                        m_ThreeCountPhase = ePhaseThreeCount.REV_ANIM_WAIT;
                                        m_ThreeCountAnimPhase = ePhaseThreeCountAnim.STANDBY;
                                    }
                                    else if (result == (int)BattleConst.eNetworkEscape.GIVEUP)
                                    {
                                        // 相手ギブアップ
                                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_1);
                                        // GIVEUP stops the count, clears the AI escape state and
                                        // enters TAG_CUT with GIVEUP_START.
                                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_2);
                                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_3);
                                        m_EnemyTagCutFlag = false;
                                        m_EnemyEscapePhase = 0;
                                        m_EnemyEscapeTime = 0.0f;
                                        m_GiveupPhase = ePhaseGiveup.GIVEUP_START;
                                        m_Phase = ePhase.TAG_CUT;
                                        m_TagCutPhase = 0;
                                        m_TagCutSkillID = 0;
                                    }
                                    else if (m_ThreeCountAnimPhase == ePhaseThreeCountAnim.END)
                                    {
                                        // スリーカウント成功
                                        MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_001);

                                        // Any other result, LOSE included, counts only when the
                                        // count animation is at END; until then this case repeats
                                        // on every frame.
                                        m_ThreeCountPhase = ePhaseThreeCount.NEXT_VICTORY;
                                        m_ThreeCountAnimPhase = ePhaseThreeCountAnim.STANDBY;
                                    }
                                }
                                else
                                {
                                    // 相手の攻撃 
                                    if (m_Escape == (int)BattleConst.eNetworkEscape.WIN)
                                    {
                                        // プレイヤー脱出
                                        if (fallType == BattleConst.eFallType.COMMON)
                                        {
                                            // 共通技脱出
                                            m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.FALL_REV, BattleConst.eCharaType.ENEMY);
                                            commonPlay(BattleConst.eCommonAnim.FALL_REV, BattleConst.eCharaType.ENEMY);
                                        }
                                        else
                                        {
                                            // 必殺、一本
                                            m_BattleCamera.EscapePlay(m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY);
                                            escapePlay(m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY);

                                            if (m_EnemySkillSlot == 11)
                                            {
                                                // 布の引張
                                                var supporter = getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                                                var victim = getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                                                m_Wrestler[victim].EscapePlay(m_EnemyAttackSkill, BattleConst.eAction.SUPORT);
                                                m_Wrestler[supporter].EscapePlay(m_EnemyAttackSkill, BattleConst.eAction.VICTIM);
                                            }
                                        }

                                        // When the enemy attacks, the outcome comes from the local
                                        // m_Escape sent earlier rather than from the reply's
                                        // value. WIN plays the player's escape and stops the tap
                                        // gesture.
                                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_1);
                                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_2);
                                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_3);
                                        m_Battle_FingerGesture.FinishAnimation(false);

                                        m_ThreeCountPhase = ePhaseThreeCount.REV_ANIM_WAIT;
                                        m_ThreeCountAnimPhase = ePhaseThreeCountAnim.STANDBY;
                                    }
                                    else if (m_Escape == (int)BattleConst.eNetworkEscape.LOSE)
                                    {
                                        // スリーカウント成功
                                        MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_001);

                                        // LOSE goes straight to victory. Other m_Escape values
                                        // leave this phase waiting.
                                        m_ThreeCountPhase = ePhaseThreeCount.NEXT_VICTORY;
                                        m_ThreeCountAnimPhase = ePhaseThreeCountAnim.STANDBY;
                                    }
                                }
                            }
                        }
                    }
                    break;

                case ePhaseThreeCount.REV_ANIM_WAIT:
                    {
                        // Waits for the reversal animation, checked with isCommonAnim or
                        // isEscapeAnim by fall type, before setting up the next grapple.
                        if (fallType == BattleConst.eFallType.COMMON)
                        {
                            // 共通技脱出リバーサルアニメ中
                            if (!isCommonAnim())
                            {
                                m_ThreeCountPhase = ePhaseThreeCount.NEXT_GRAP_LOOP;
                            }
                        }
                        else
                        {
                            // 必殺、一本脱出リバーサルアニメ中
                            if (!isEscapeAnim())
                            {
                                m_ThreeCountPhase = ePhaseThreeCount.NEXT_GRAP_LOOP;
                            }
                        }
                    }
                    break;

                case ePhaseThreeCount.NEXT_GRAP_LOOP:
                    {
                        // The defender who just escaped gets escape counters only at 20 stamina or
                        // lower. The player also earns the pin-fall reverse bonus, and in tag mode
                        // the benched wrestler's power-up count rises as well.
                        if (m_AttackChara == BattleConst.eCharaType.ENEMY)
                        {
                            // プレイヤー脱出
                            if (m_Wrestler[m_PlayerWrestlerIndex].GetStaminaRatio() <= 20.0f) 
                            {
                                // スタミナ20％で低下
                                m_Wrestler[m_PlayerWrestlerIndex].AddEscapeCount();
                                m_Wrestler[m_PlayerWrestlerIndex].AddEscapePowerUpCount();
                                m_BonusPointData.AddPinFallReverse();
                                if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
                                {
                                    // 控えレスラーの成長
                                    var subWrestlerIndex = getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                                    m_Wrestler[subWrestlerIndex].AddEscapePowerUpCount();
                                }
                            }
                        }
                        else
                        {
                            // COM(エネミー)脱出
                            if (m_Wrestler[m_EnemyWrestlerIndex].GetStaminaRatio() <= 20.0f)
                            {
                                // スタミナ20％で低下
                                m_Wrestler[m_EnemyWrestlerIndex].AddEscapeCount();
                                m_Wrestler[m_EnemyWrestlerIndex].AddEscapePowerUpCount();
                                if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
                                {
                                    // 控えレスラーの成長
                                    var subWrestlerIndex = getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);
                                    m_Wrestler[subWrestlerIndex].AddEscapePowerUpCount();
                                }
                            }
                        }

                        // Resetting to FALL_ANIM_WAIT readies this machine for the next pin.
                        // Telops, the gesture, the skill icons and skill power are cleared for the
                        // grapple.
                        m_ThreeCountPhase = ePhaseThreeCount.FALL_ANIM_WAIT;
                        m_Battle_FingerGesture.FinishAnimation(true);
                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_1);
                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_2);
                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_3);
                        m_SkillIcon.IconResetPos(false);
                        m_SkillPower.PowerReset();
                        // Skill power is rebuilt for slots 0 to 2 of both active wrestlers, from
                        // GetDamage and each skill's attack attribute.
                        for (int i = 0; i < 3; i++)
                        {
                            m_SkillPower.SetPower(BattleConst.eCharaType.PLAYER,
                                                 i, (int)m_Wrestler[m_PlayerWrestlerIndex].GetDamage(i),
                                                 MonoSingleton<SkillInfo>.instance.GetData(m_Wrestler[m_PlayerWrestlerIndex].GetSkillId(i)).AttackAttribute,
                                                 false
                                                );
                            m_SkillPower.SetPower(BattleConst.eCharaType.ENEMY,
                                                 i, (int)m_Wrestler[m_EnemyWrestlerIndex].GetDamage(i),
                                                 MonoSingleton<SkillInfo>.instance.GetData(m_Wrestler[m_EnemyWrestlerIndex].GetSkillId(i)).AttackAttribute,
                                                 false
                                                );
                        }

                        if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
                        {
                            // In tag mode, the escape power-up counts are swapped within each
                            // team, and the two-platoon power reads GetDamage(11) of wrestlers 0
                            // and 2. setSubWrestlerPosition runs only on this grapple path.
                            SwapTagTeamEscapePowerUpCount();

                            var playerPower = (int)m_Wrestler[0].GetDamage(11);
                            m_SkillPower.SetPowerTwoPlatoons(BattleConst.eCharaType.PLAYER, playerPower);

                            var enemyPower = (int)m_Wrestler[2].GetDamage(11);
                            m_SkillPower.SetPowerTwoPlatoons(BattleConst.eCharaType.ENEMY, enemyPower);

                            setSubWrestlerPosition();
                        }

                        // m_GrapLoopAnim is zeroed so the grapple loop starts from its first
                        // animation.
                        m_GrapLoopAnim = 0;

                        // A pending enemy death-turn switch takes precedence over returning to the
                        // grapple.
                        if (m_ChangeEnemyDeathTurnFlag)
                        {
                            // デスモードへ切替
                            m_Phase = ePhase.CHANGE_DEATH_MODE;
                        }
                        else
                        {
                            m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER);
                            commonPlay(BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER);
                            m_Phase = ePhase.GRAP_WAIT;
                        }
                    }
                    break;

                case ePhaseThreeCount.NEXT_VICTORY:
                    {
                        // スリーカウント成功
                        m_ThreeCountPhase = ePhaseThreeCount.FALL_ANIM_WAIT;
                        // The victory path repeats the reset of NEXT_GRAP_LOOP without the escape
                        // counters or sub-wrestler positioning; VIC_OR_DEF then decides the
                        // outcome.
                        m_Battle_FingerGesture.FinishAnimation(false);
                        m_SkillIcon.IconResetPos(false);
                        m_SkillPower.PowerReset();
                        for (int i = 0; i < 3; i++)
                        {
                            m_SkillPower.SetPower(BattleConst.eCharaType.PLAYER,
                                                 i, (int)m_Wrestler[m_PlayerWrestlerIndex].GetDamage(i),
                                                 MonoSingleton<SkillInfo>.instance.GetData(m_Wrestler[m_PlayerWrestlerIndex].GetSkillId(i)).AttackAttribute,
                                                 false
                                                );
                            m_SkillPower.SetPower(BattleConst.eCharaType.ENEMY,
                                                 i, (int)m_Wrestler[m_EnemyWrestlerIndex].GetDamage(i),
                                                 MonoSingleton<SkillInfo>.instance.GetData(m_Wrestler[m_EnemyWrestlerIndex].GetSkillId(i)).AttackAttribute,
                                                 false
                                                );
                        }

                        if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
                        {
                            SwapTagTeamEscapePowerUpCount();

                            var playerPower = (int)m_Wrestler[0].GetDamage(11);
                            m_SkillPower.SetPowerTwoPlatoons(BattleConst.eCharaType.PLAYER, playerPower);

                            var enemyPower = (int)m_Wrestler[2].GetDamage(11);
                            m_SkillPower.SetPowerTwoPlatoons(BattleConst.eCharaType.ENEMY, enemyPower);
                        }
                        m_Phase = ePhase.VIC_OR_DEF;
                    }
                    break;
            }
        }


        // The count animation runs after the phase logic on every call that does not return early,
        // so changes made above take effect on the same frame.
        switch (m_ThreeCountAnimPhase)
        {
            case ePhaseThreeCountAnim.STANDBY:
                {
                }
                break;

            // Each count step plays its telop, zeroes m_BattleWaitTime (also read by the enemy
            // escape check) and clears the voice flag.
            case ePhaseThreeCountAnim.COUNT_1_ANIM_START:
                {
                    m_BattleTelop.Play(BattleTelop.eType.COUNT_1);
                    m_BattleWaitTime = 0.0f;
                    m_VoiceFlag = false;
                    m_ThreeCountAnimPhase = ePhaseThreeCountAnim.COUNT_1_ANIM_WAIT;
                }
                break;

            case ePhaseThreeCountAnim.COUNT_1_ANIM_WAIT:
                {
                    m_BattleWaitTime += Time.deltaTime;

                    // Each step lasts 1.1 s, and the referee voice plays once after 0.5 s. Because
                    // every START state takes one extra call, a full count takes about 3.3 s plus
                    // three frames.
                    if (m_BattleWaitTime >= 1.1f)
                    {
                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_1);
                        m_ThreeCountAnimPhase = ePhaseThreeCountAnim.COUNT_2_ANIM_START;
                    }

                    if (m_BattleWaitTime > 0.5f && !m_VoiceFlag)
                    {
                        MonoSingleton<GameVoiceMan>.instance.BattlePlay_Referee(m_Referee_Voice_Type, GameVoiceMan.eBattle_Referee_VoiceNum.COUNT_1);
                        m_VoiceFlag = true;
                    }
                }
                break;

            case ePhaseThreeCountAnim.COUNT_2_ANIM_START:
                {
                    m_BattleTelop.Play(BattleTelop.eType.COUNT_2);
                    m_BattleWaitTime = 0.0f;
                    m_VoiceFlag = false;
                    m_ThreeCountAnimPhase = ePhaseThreeCountAnim.COUNT_2_ANIM_WAIT;
                }
                break;

            case ePhaseThreeCountAnim.COUNT_2_ANIM_WAIT:
                {
                    m_BattleWaitTime += Time.deltaTime;

                    if (m_BattleWaitTime >= 1.1f)
                    {
                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_2);
                        m_ThreeCountAnimPhase = ePhaseThreeCountAnim.COUNT_3_ANIM_START;
                    }

                    if (m_BattleWaitTime > 0.5f && !m_VoiceFlag)
                    {
                        MonoSingleton<GameVoiceMan>.instance.BattlePlay_Referee(m_Referee_Voice_Type, GameVoiceMan.eBattle_Referee_VoiceNum.COUNT_2);
                        m_VoiceFlag = true;
                    }
                }
                break;

            case ePhaseThreeCountAnim.COUNT_3_ANIM_START:
                {
                    m_BattleTelop.Play(BattleTelop.eType.COUNT_3);
                    m_BattleWaitTime = 0.0f;
                    m_VoiceFlag = false;
                    m_ThreeCountAnimPhase = ePhaseThreeCountAnim.COUNT_3_ANIM_WAIT;
                }
                break;

            case ePhaseThreeCountAnim.COUNT_3_ANIM_WAIT:
                {
                    m_BattleWaitTime += Time.deltaTime;

                    if (m_BattleWaitTime >= 1.1f)
                    {
                        // The last step plays the closing sound and sets END, which the phase
                        // logic reads as the finished count.
                        m_BattleTelop.Stop(BattleTelop.eType.COUNT_3);

                        MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_001);

                        m_ThreeCountAnimPhase = ePhaseThreeCountAnim.END;
                    }

                    if (m_BattleWaitTime > 0.5f && !m_VoiceFlag)
                    {
                        MonoSingleton<GameVoiceMan>.instance.BattlePlay_Referee(m_Referee_Voice_Type, GameVoiceMan.eBattle_Referee_VoiceNum.COUNT_3);
                        m_VoiceFlag = true;
                    }
                }
                break;

            case ePhaseThreeCountAnim.END:
                {
                    // END keeps zeroing the timer and stopping the telops on every call until
                    // another animation state is set.
                    m_BattleWaitTime = 0.0f;
                    m_VoiceFlag = false;
                    m_BattleTelop.Stop(BattleTelop.eType.COUNT_1);
                    m_BattleTelop.Stop(BattleTelop.eType.COUNT_2);
                    m_BattleTelop.Stop(BattleTelop.eType.COUNT_3);
                }
                break;
        }
    }
    #endregion
}
