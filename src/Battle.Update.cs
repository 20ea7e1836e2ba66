/*
 * Drives the battle as a state machine, one step per frame: Unity calls Update each frame, and
 * Update runs the handler for the current m_Phase and nothing else. A handler moves the battle on
 * by writing a new value to m_Phase, so the next handler runs on the following frame, not at once.
 * After the handler, Update always does three more things, whatever the phase: it calls
 * UpdateDisconnectOnline, it may replay a training animation on the second wrestler, and it adds
 * frame time to m_OnlineSkillSelectTime. phaseInitialize is the entry state and hands control
 * straight to SET_PLAYER_WRESTLER.
 */
using UnityEngine;


public partial class Battle : MonoBehaviour {

    /// <summary>
    /// Runs once per frame; the order is fixed: the phase handler first, then the disconnect check,
    /// the second wrestler's animation and the skill timer.
    /// </summary>
    private void Update() {

        // At most one handler runs per frame. If m_Phase matches no case, no handler runs, but the
        // steps after the switch still do.
        switch( m_Phase ) {
        case ePhase.INITIALIZE:                 phaseInitialize();                  break;
        case ePhase.SET_PLAYER_WRESTLER:        phaseSetPlayerWrestler();           break;
        case ePhase.SET_OFFENCE_ANIM_PLAYER:    phaseSetOffenceAnimPlayer();        break;
        case ePhase.SET_ENEMY_WRESTLER:         phaseSetEnemyWrestler();            break;
        case ePhase.VS_MENU_START:              phaseVsMenuStart();                 break;
        case ePhase.VS_MENU_WAIT:               phaseVsMenuWait();                  break;
        case ePhase.SET_OFFENCE_ANIM_ENEMY:     phaseSetOffenceAnimEnemy();         break;
        case ePhase.SET_DEFENCE_ANIM:           phaseSetDefenceAnim();              break;
        case ePhase.NETWORK_START_WAIT:         phaseNetworkStartWait();            break;
        case ePhase.ONLINE_LOAD_SYNC:           phaseOnlineLoadSync();              break;
        case ePhase.START:                      phaseStart();                       break;
        case ePhase.PLAYER_PERF_WAIT:           phasePlayerPerfWait();              break;
        case ePhase.ENEMY_PERF_WAIT:            phaseEnemyPerfWait();               break;
        case ePhase.STAND_WAIT:                 phaseStandWait();                   break;
        case ePhase.GRAP_WAIT:                  phaseGrapWait();                    break;
        case ePhase.SKILL_SELECT:               phaseSkillSelect();                 break;
        case ePhase.ENEMY_SKILL_SELECT:         phaseEnemySkillSelect();            break;
        case ePhase.DEATH_MATCH_MODE:           phaseDeathMatchMode();              break;
        case ePhase.PLAYER_THUNDER:             phasePlayerThunder();               break;
        case ePhase.ENEMY_THUNDER:              phaseEnemyThunder();                break;
        case ePhase.PLAYER_FIRE:                phasePlayerFire();                  break;
        case ePhase.PLAYER_FIRE_WAIT:           phasePlayerFireWait();              break;
        case ePhase.ENEMY_FIRE:                 phaseEnemyFire();                   break;
        case ePhase.ENEMY_FIRE_WAIT:            phaseEnemyFireWait();               break;
        case ePhase.PLAYER_TAG_TOUCH:           phasePlayerTagTouch();              break;
        case ePhase.PLAYER_TAG_TOUCH_WAIT:      phasePlayerTagTouchWait();          break;
        case ePhase.PLAYER_TAG_TOUCH_CUT:       phasePlayerTagTouchCut();           break;
        case ePhase.PLAYER_TAG_TOUCH_CUT_WAIT:  phasePlayerTagTouchCutWait();       break;
        case ePhase.ENEMY_TAG_TOUCH:            phaseEnemyTagTouch();               break;
        case ePhase.ENEMY_TAG_TOUCH_WAIT:       phaseEnemyTagTouchWait();           break;
        case ePhase.ENEMY_TAG_TOUCH_CUT:        phaseEnemyTagTouchCut();            break;
        case ePhase.ENEMY_TAG_TOUCH_CUT_WAIT:   phaseEnemyTagTouchCutWait();        break;
        case ePhase.TAG_TOUCH_TELOP_ONLINE_SYNC: phaseTagTouchTelopOnlineSync();     break;
        case ePhase.TAG_TOUCH_GRAP_WAIT:        phaseTagTouchGrapWait();            break;
        case ePhase.ICON_BATTLE:                phaseIconBattle();                  break;
        case ePhase.ICON_BATTLE_ONLINE_SYNC:          phaseIconBattleOnlineSync();        break;
        case ePhase.REVERSE_START:              phaseReverseStart();                break;
        case ePhase.REVERSE_WAIT:               phaseReverseWait();                 break;
        case ePhase.SUPER_ATTACK_START:         phaseSuperAttackStart();            break;
        case ePhase.SUPER_ATTACK_WAIT:          phaseSuperAttackWait();             break;
        case ePhase.ATTACK_EVENT:               phaseAttackEvent();                 break;
        case ePhase.ATTACK_EVENT_WAIT:          phaseAttackEventWait();             break;
        case ePhase.SKILL_ANIM_START:           phaseSkillAnimStart();              break;
        case ePhase.SKILL_ANIM_WAIT:            phaseSkillAnimWait();               break;
        case ePhase.SKILL_LOOP_ANIM_START:      phaseSkillLoopAnimStart();          break;
        case ePhase.SKILL_LOOP_ANIM_WAIT:       phaseSkillLoopAnimWait();           break;
        case ePhase.FALL_BIFURCATION:           phaseFallBifurcation();             break;
        case ePhase.THREE_COUNT:                phaseThreeCount();                  break;
        case ePhase.GIVEUP:                     phaseGiveUp();                      break;
        case ePhase.TAG_CUT:                    phaseTagCut();                      break;
        case ePhase.CHANGE_DEATH_MODE:          phaseChangeDeathMode();             break;
        case ePhase.VIC_OR_DEF:                 phaseVictoryOrDefeatWait();         break;
        case ePhase.SELECT_CONTINUE:            phaseSelectContinue();              break;
        case ePhase.RESULT_SET_PARAM:           phaseResultSetParam();              break;
        case ePhase.RESULT_START:               phaseResultStart();                 break;
        case ePhase.RESULT_WAIT:                phaseResultWait();                  break;
        case ePhase.DAILY_CHAMPION_MATCH_START:         phaseDailyChampionMatchStart();         break;
        case ePhase.DAILY_CHAMPION_MATCH_WHITE_IN:      phaseDailyChampionMatchWhiteIn();       break;
        case ePhase.DAILY_CHAMPION_MATCH_CONGRATULATIONS:   phaseDailyChampionMatchCongratulations();   break;
        case ePhase.DAILY_CHAMPION_MATCH_MESSAGE_START: phaseDailyChampionMatchMessageStart();  break;
        case ePhase.DAILY_CHAMPION_MATCH_MESSAGE_WAIT:  phaseDailyChampionMatchMessageWait();   break;
        case ePhase.ELLALIO_STAGE_START:        phaseEllaLioStageStart();        break;
        case ePhase.ELLALIO_STAGECONGRATULATIONS:     phaseEllaLioStageCongratulations();    break;
        case ePhase.FADE_IN:                    phaseFadeIn();                      break;
        case ePhase.FADE_OUT:                   phaseFadeOut();                     break;
        case ePhase.NEXT_LEVEL:                 phaseNextLevel();                   break;
        case ePhase.TUTORIAL_FADEOUT:           phase_Tutorial_FadeOut();           break;
        case ePhase.NETWORK_DISCONNECT:         phase_Network_Disconnect();         break;
        }

        // Runs every frame after the handler, in every phase, including the network-disconnect
        // phase. Any phase change the handler made this frame is already in place when it runs.
        UpdateDisconnectOnline();

        // A negative m_SecondAnime turns this off; any value of zero or more is cast to a training
        // animation ID.
        if (m_IsSecond && m_SecondAnime >= 0)
        {
            // The animation is started again only once IsTraining reports false, so it is not
            // restarted while it is still playing. It is replayed each time it ends, for as long
            // as m_IsSecond stays true and m_SecondAnime stays at zero or above.
            if (!m_Wrestler[1].IsTraining())
            {
                m_Wrestler[1].TrainingPlay((BattleConst.eTrainingAnim)m_SecondAnime);
            }
        }

        // Adds the frame's duration in seconds, in every phase and not only during skill
        // selection, so code that times the online skill selection must reset this value before it
        // starts timing. At 60 frames per second each frame adds about 0.0167, so the value grows
        // by about 1.0 after 60 frames.
        m_OnlineSkillSelectTime += Time.deltaTime;

    }

    /// <summary>
    /// The entry state. It finishes in a single frame and does not wait on anything.
    /// </summary>
    private void phaseInitialize() {

        m_Waiting.SetExec( true, false );
        
        // The handler that matches this value first runs on the next frame's Update, not in this
        // one.
        m_Phase = ePhase.SET_PLAYER_WRESTLER;
        // m_NextPhase is set to the same value as m_Phase, so code that reads m_NextPhase gets the
        // same target as the phase that will run next.
        m_NextPhase = ePhase.SET_PLAYER_WRESTLER;
    }
}
