/*
 * Drives timed side effects for the wrestler's current animation: an injury hit stop, sound
 * effects and spawned visual effects. Each of the three update methods picks one playing animation
 * by the same fixed priority (common, performance, skill, skill loop, escape, give-up, gacha,
 * training). It fetches that animation's EffAnimInfo record by the name
 * BattleConst.GetWrestlerAnimName builds, and folds the elapsed time into one cycle with a modulo.
 * The record's KeyNum points at the next key to fire. A key fires once playTime reaches its Time;
 * KeyNum then advances, wraps to 0 for the looping skill, or becomes -1 to stop, and the record is
 * stored back under the same name.
 */
using UnityEngine;

public partial class WrestlerController : MonoBehaviour
{
    // インジュリー
    private void injuryEffAnimUpdate()
    {
        // Handles the injury hit stop for the current animation. The first matching branch below
        // decides which record is used and which clock it is timed against.
        EffAnimInfo injuryEffAnimInfo = null;
        float playTime = 0.0f;
        float playLength = 0.0f;
        int loopCnt = 0;
        bool loop = false;
        // Only the first active animation in this chain counts. If a common animation and a skill
        // are both set, the common one wins. The same chain is repeated at the end to store the
        // record back, so any change to its order must be made in both places.
        if( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL )
        {
            injuryEffAnimInfo = m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction, BattleConst.eAnimationType.COMMON)];
            // The modulo keeps playTime within one cycle: 2.5 seconds into a 1.0 second clip gives
            // 0.5. If a length is 0, float modulo yields NaN and every later comparison with it is
            // false, so nothing fires.
            playTime = GetCommonPlayTime() % GetCommonPlayLength();
            playLength = GetCommonPlayLength();
        }
        else if( m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL )
        {
            // Performance animations are always looked up under the ATTACK action, whatever action
            // is current.
            injuryEffAnimInfo = m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_PerfAnimNum, BattleConst.eAction.ATTACK, BattleConst.eAnimationType.PERFORMANCE)];
            playTime = GetPerformancePlayTime() % GetPerformancePlayLength();
            playLength = GetPerformancePlayLength();
        }
        else if( m_SkillPlayAnimNum != -1 )
        {
            injuryEffAnimInfo = m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName(m_SkillPlayAnimNum, m_SkillPlayAction, BattleConst.eAnimationType.SKILL)];
            playTime = GetSkillPlayTime() % GetSkillPlayLength();
            playLength = GetSkillPlayLength();
        }
        else if( m_SkillLoopPlayAnimNum != -1 )
        {
			// The extra true argument selects the looping skill's name; the write-back below
			// passes it too, so both refer to the same record.
			injuryEffAnimInfo = m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName(m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction, BattleConst.eAnimationType.SKILL, true)];
			// For the looping skill the whole cycles are counted as well: 3.5 seconds into a 1.0
			// second loop gives loopCnt 3 and playTime 0.5.
			loopCnt = (int)(GetSkillLoopPlayTime() / GetSkillLoopPlayLength());
			playTime = GetSkillLoopPlayTime() % GetSkillLoopPlayLength();
            loop = true;
            playLength = GetSkillLoopPlayLength();
        }
        else if( m_EscapePlayAnimNum != -1 )
        {
            injuryEffAnimInfo = m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName(m_EscapePlayAnimNum, m_EscapePlayAction, BattleConst.eAnimationType.ESCAPE)];
            playTime = GetEscapePlayTime() % GetEscapePlayLength();
            playLength = GetEscapePlayLength();
        }
        else if( m_GiveupPlayAnimNum != -1 )
        {
            injuryEffAnimInfo = m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName(m_GiveupPlayAnimNum, m_GiveupPlayAction, BattleConst.eAnimationType.GIVEUP)];
            playTime = GetGiveupPlayTime() % GetGiveupPlayLength();
            playLength = GetGiveupPlayLength();
        }
        else if( m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL )
        {
            injuryEffAnimInfo = m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum, m_GachaAction, BattleConst.eAnimationType.GACHA)];
            playTime = GetGachaPlayTime() % GetGachaPlayLength();
            playLength = GetGachaPlayLength();
        }
        else if( m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL )
        {
            injuryEffAnimInfo = m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING)];
            playTime = GetTrainingPlayTime() % GetTrainingPlayLength();
            playLength = GetTrainingPlayLength();
        }

        // A KeyNum of -1 means this record's injury key has already fired. Nothing in this method
        // resets it, so the hit stop happens once per record until KeyNum is set again elsewhere.
        if( injuryEffAnimInfo != null && injuryEffAnimInfo.Length > 0 && injuryEffAnimInfo.KeyNum != -1 )
        {
            //リクエストの時間がアニメの時間を超えている場合は補正する。
            float checktime = injuryEffAnimInfo.Data[injuryEffAnimInfo.KeyNum].Time;
            // Because playTime is reduced modulo playLength it never reaches playLength, so a key
            // timed at or near the end could never fire. It is pulled back to playLength minus
            // HIT_STOP_TIME_SCALE. For example, playLength 2.0 with a key time of 2.0 gives a
            // trigger point of 2.0 minus HIT_STOP_TIME_SCALE.
            if (checktime >= playLength - HIT_STOP_TIME_SCALE)
            {
                checktime = playLength - HIT_STOP_TIME_SCALE;
            }
            if (playTime >= checktime)
            {
                set_HitStop_Injury();
                // Disarms the record so later frames skip this check.
                injuryEffAnimInfo.KeyNum = -1;
            }
        }

        // インジュリー
        if( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL )
        {
            // Write-back uses the same priority chain as the lookup, so the record lands under the
            // name it came from. When no animation is active, neither chain matches and nothing is
            // stored.
            m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction, BattleConst.eAnimationType.COMMON)] = injuryEffAnimInfo;
        }
        else if( m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL )
        {
            m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_PerfAnimNum, BattleConst.eAction.ATTACK, BattleConst.eAnimationType.PERFORMANCE)] = injuryEffAnimInfo;
        }
        else if( m_SkillPlayAnimNum != -1 )
        {
            m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName(m_SkillPlayAnimNum, m_SkillPlayAction, BattleConst.eAnimationType.SKILL)] = injuryEffAnimInfo;
        }
        else if( m_SkillLoopPlayAnimNum != -1 )
        {
            m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName(m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction, BattleConst.eAnimationType.SKILL, true)] = injuryEffAnimInfo;
        }
        else if( m_EscapePlayAnimNum != -1 )
        {
            m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName(m_EscapePlayAnimNum, m_EscapePlayAction, BattleConst.eAnimationType.ESCAPE)] = injuryEffAnimInfo;
        }
        else if( m_GiveupPlayAnimNum != -1 )
        {
            m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName(m_GiveupPlayAnimNum, m_GiveupPlayAction, BattleConst.eAnimationType.GIVEUP)] = injuryEffAnimInfo;
        }
        else if( m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL )
        {
            m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum, m_GachaAction, BattleConst.eAnimationType.GACHA)] = injuryEffAnimInfo;
        }
        else if( m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL )
        {
            m_InjuryEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING)] = injuryEffAnimInfo;
        }
    }

    //SE
    private void seEffAnimUpdate()
    {
        // Plays at most one sound key per call, because the while loop below always ends in a
        // break. If a frame skips past several key times, they are handled one per later call.
        EffAnimInfo seEffAnimInfo = null;
        float playTime = 0.0f;
        int loopCnt = 0;
        bool loop = false;
        if( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL )
        {
            seEffAnimInfo = m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction, BattleConst.eAnimationType.COMMON)];
            playTime = GetCommonPlayTime() % GetCommonPlayLength();
        }
        else if( m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL )
        {
            seEffAnimInfo = m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_PerfAnimNum, BattleConst.eAction.ATTACK, BattleConst.eAnimationType.PERFORMANCE)];
            playTime = GetPerformancePlayTime() % GetPerformancePlayLength();
        }
        else if( m_SkillPlayAnimNum != -1 )
        {
            seEffAnimInfo = m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName(m_SkillPlayAnimNum, m_SkillPlayAction, BattleConst.eAnimationType.SKILL)];
            playTime = GetSkillPlayTime() % GetSkillPlayLength();
        }
        else if( m_SkillLoopPlayAnimNum != -1 )
        {
			seEffAnimInfo = m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName(m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction, BattleConst.eAnimationType.SKILL, true)];
			loopCnt = (int)(GetSkillLoopPlayTime() / GetSkillLoopPlayLength());
			playTime = GetSkillLoopPlayTime() % GetSkillLoopPlayLength();
            loop = true;
        }
        else if( m_EscapePlayAnimNum != -1 )
        {
            seEffAnimInfo = m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName(m_EscapePlayAnimNum, m_EscapePlayAction, BattleConst.eAnimationType.ESCAPE)];
            playTime = GetEscapePlayTime() % GetEscapePlayLength();
        }
        else if( m_GiveupPlayAnimNum != -1 )
        {
            seEffAnimInfo = m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName(m_GiveupPlayAnimNum, m_GiveupPlayAction, BattleConst.eAnimationType.GIVEUP)];
            playTime = GetGiveupPlayTime() % GetGiveupPlayLength();
        }
        else if( m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL )
        {
            seEffAnimInfo = m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum, m_GachaAction, BattleConst.eAnimationType.GACHA)];
            playTime = GetGachaPlayTime() % GetGachaPlayLength();
        }
        else if( m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL )
        {
            seEffAnimInfo = m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING)];
            playTime = GetTrainingPlayTime() % GetTrainingPlayLength();
        }

        if( seEffAnimInfo != null && seEffAnimInfo.Length > 0 && seEffAnimInfo.KeyNum != -1 )
        {
            // Only the key at KeyNum is tested, so keys fire strictly in their stored order.
            while( playTime >= seEffAnimInfo.Data[seEffAnimInfo.KeyNum].Time )
            {
                // ダメージ演出中
                if( m_DisableEffectSound == true )
                {
                    // キーのみ移動する
                    seEffAnimInfo.KeyNum++;
                    // While effect sounds are disabled the key still advances, so the sequence
                    // keeps pace with the animation. Reaching the end here sets -1 even for the
                    // looping skill, which stops its sound keys until KeyNum is set again
                    // elsewhere.
                    if( seEffAnimInfo.KeyNum >= seEffAnimInfo.Length )
                    {
                        seEffAnimInfo.KeyNum = -1;
                    }
                    break;
                }


                // ループの場合は各ループで一度だけSEを再生
                if( loop == true )
                {
                    // The record's LoopCnt holds the last cycle that played a sound, so in a loop
                    // a key plays only once the cycle count has grown past it. For example, a
                    // record with LoopCnt 2 in cycle 3 plays and stores 3; a second key reached in
                    // the same cycle 3 is advanced silently.
                    if( loopCnt > seEffAnimInfo.LoopCnt )
                    {
                        // The key's Index is cast directly to GameSeMan.eBattleSkillNum to pick
                        // the sound.
                        MonoSingleton<GameSeMan>.instance.BattleSkillPlay( (GameSeMan.eBattleSkillNum)seEffAnimInfo.Data[seEffAnimInfo.KeyNum].Index );
                        seEffAnimInfo.LoopCnt = loopCnt;
                    }
                }
                else
                {
                    // One-shot animations play the sound every time the key is reached.
                    MonoSingleton<GameSeMan>.instance.BattleSkillPlay( (GameSeMan.eBattleSkillNum)seEffAnimInfo.Data[seEffAnimInfo.KeyNum].Index );
                }

                // After the key is handled, KeyNum moves on. Past the last key it wraps to 0 for
                // the looping skill, ready for the next cycle, and becomes -1 for one-shot
                // animations.
                seEffAnimInfo.KeyNum++;
                if( seEffAnimInfo.KeyNum >= seEffAnimInfo.Length )
                {
                    if( loop == true )
                    {
                        seEffAnimInfo.KeyNum = 0;
                    }
                    else
                    {
                        seEffAnimInfo.KeyNum = -1;
                    }
                }
                break;
            }
        }

        // se
        if( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL )
        {
            // Stores the record back under the name chosen by the same chain as the lookup above.
            m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction, BattleConst.eAnimationType.COMMON)] = seEffAnimInfo;
        }
        else if( m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL )
        {
            m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_PerfAnimNum, BattleConst.eAction.ATTACK, BattleConst.eAnimationType.PERFORMANCE)] = seEffAnimInfo;
        }
        else if( m_SkillPlayAnimNum != -1 )
        {
            m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName(m_SkillPlayAnimNum, m_SkillPlayAction, BattleConst.eAnimationType.SKILL)] = seEffAnimInfo;
        }
        else if( m_SkillLoopPlayAnimNum != -1 )
        {
            m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName(m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction, BattleConst.eAnimationType.SKILL, true)] = seEffAnimInfo;
        }
        else if( m_EscapePlayAnimNum != -1 )
        {
            m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName(m_EscapePlayAnimNum, m_EscapePlayAction, BattleConst.eAnimationType.ESCAPE)] = seEffAnimInfo;
        }
        else if( m_GiveupPlayAnimNum != -1 )
        {
            m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName(m_GiveupPlayAnimNum, m_GiveupPlayAction, BattleConst.eAnimationType.GIVEUP)] = seEffAnimInfo;
        }
        else if( m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL )
        {
            m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum, m_GachaAction, BattleConst.eAnimationType.GACHA)] = seEffAnimInfo;
        }
        else if( m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL )
        {
            m_SeEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING)] = seEffAnimInfo;
        }
    }

    //Effect
    private void effectEffAnimUpdate()
    {
        // Handles at most one visual effect key per call. It dispatches on the key's Index to
        // super skill effects, lettering, or prefab effects.
        EffAnimInfo effectEffAnimInfo = null;
        float playTime = 0.0f;
        int loopCnt = 0;
        bool loop = false;
        // isBreakgame is set only in the skill and looping skill branches and is passed to
        // Check_Last_SkillTurn further down.
        bool isBreakgame = false;
        if( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL )
        {
            effectEffAnimInfo = m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction, BattleConst.eAnimationType.COMMON)];
            playTime = GetCommonPlayTime() % GetCommonPlayLength();
        }
        else if( m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL )
        {
            effectEffAnimInfo = m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_PerfAnimNum, BattleConst.eAction.ATTACK, BattleConst.eAnimationType.PERFORMANCE)];
            playTime = GetPerformancePlayTime() % GetPerformancePlayLength();
        }
        else if( m_SkillPlayAnimNum != -1 )
        {
            effectEffAnimInfo = m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName(m_SkillPlayAnimNum, m_SkillPlayAction, BattleConst.eAnimationType.SKILL)];
            playTime = GetSkillPlayTime() % GetSkillPlayLength();
            isBreakgame = true;
        }
        else if( m_SkillLoopPlayAnimNum != -1 )
        {
			effectEffAnimInfo = m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName(m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction, BattleConst.eAnimationType.SKILL, true)];
			loopCnt = (int)(GetSkillLoopPlayTime() / GetSkillLoopPlayLength());
			playTime = GetSkillLoopPlayTime() % GetSkillLoopPlayLength();
            loop = true;
            isBreakgame = true;
        }
        else if( m_EscapePlayAnimNum != -1 )
        {
            effectEffAnimInfo = m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName(m_EscapePlayAnimNum, m_EscapePlayAction, BattleConst.eAnimationType.ESCAPE)];
            playTime = GetEscapePlayTime() % GetEscapePlayLength();
        }
        else if( m_GiveupPlayAnimNum != -1 )
        {
            effectEffAnimInfo = m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName(m_GiveupPlayAnimNum, m_GiveupPlayAction, BattleConst.eAnimationType.GIVEUP)];
            playTime = GetGiveupPlayTime() % GetGiveupPlayLength();
        }
        else if( m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL )
        {
            effectEffAnimInfo = m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum, m_GachaAction, BattleConst.eAnimationType.GACHA)];
            playTime = GetGachaPlayTime() % GetGachaPlayLength();
        }
        else if( m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL )
        {
            effectEffAnimInfo = m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING)];
            playTime = GetTrainingPlayTime() % GetTrainingPlayLength();
        }

        // Unlike the other two methods, the time test is part of this condition, so KeyNum only
        // advances on a call where the key actually fires.
        if( effectEffAnimInfo != null && effectEffAnimInfo.Length > 0 && effectEffAnimInfo.KeyNum != -1 && playTime >= effectEffAnimInfo.Data[effectEffAnimInfo.KeyNum].Time )
        {
            // 毎回消しては作りを繰り返してるのでバカっぽい
            GameObject effectInstance = null;
            Transform node = null;

            
            
            // 追加するEFFECT一致の場合
            if( effectEffAnimInfo.Data[effectEffAnimInfo.KeyNum].Index >= SUPER_SKILL_EFFECT_ID )
            {
                // Indices at or above SUPER_SKILL_EFFECT_ID are tested first, so they never reach
                // the lettering or prefab branches. The attach node comes from the key's NodeName.
                node = GetNode( effectEffAnimInfo.Data[effectEffAnimInfo.KeyNum].NodeName );
                if( effectEffAnimInfo.Data[effectEffAnimInfo.KeyNum].Type == BattleConst.eEffectAnimType.EFFECT_ON )
                {
                    // The offset from SUPER_SKILL_EFFECT_ID is what
                    // BattleConst.GetSuperEffectDataName turns into a resource name.
                    int effectIndex = effectEffAnimInfo.Data[effectEffAnimInfo.KeyNum].Index - SUPER_SKILL_EFFECT_ID;

                    // エフェクト作成
                    string fileName = BattleConst.GetSuperEffectDataName( effectIndex );
                    // The prefab is loaded from a Resources path each time the key fires and
                    // spawned at the origin.
                    GameObject effectPrefab = (GameObject)Resources.Load( fileName, typeof( GameObject ) );
                    effectInstance = Instantiate (effectPrefab, Vector3.zero, Quaternion.identity ) as GameObject;

                    // Only offsets 0 and 1 are parented to the node with zeroed local position and
                    // rotation. Any other offset stays unparented at the world origin.
                    switch( effectIndex )
                    {

                        case 0:
                        case 1:
                            effectInstance.transform.parent = node;
                            effectInstance.transform.localPosition = new Vector3( 0, 0, 0 );
                            effectInstance.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, 0 ) );
                            break;
                    }
                }
                else if( effectEffAnimInfo.Data[effectEffAnimInfo.KeyNum].Type == BattleConst.eEffectAnimType.EFFECT_OFF )
                {
                    // EFFECT停止(たまにDestroyでノードを消してるのでnode[0]が取れない事があるので何回も消しにいけるようにしています)
                    foreach( Transform children in node )
                    {
                        // Matching on the name substring removes every child of the node with
                        // "Effect" in its name, not only the object spawned by a matching ON key.
                        if( children.name.Contains( "Effect" ) )
                        {
                            Destroy( children.gameObject );
                        }
                    }

                }
            }
            else if( TEXT_SKILL_EFFECT_ID <= effectEffAnimInfo.Data[effectEffAnimInfo.KeyNum].Index && effectEffAnimInfo.Data[effectEffAnimInfo.KeyNum].Index <= (TEXT_SKILL_EFFECT_ID + 2) )
            {
                // 文字エフェクト
                if(UnityEngine.Application.loadedLevelName == "Battle") {
                    // Only indices TEXT_SKILL_EFFECT_ID to TEXT_SKILL_EFFECT_ID+2 reach this
                    // switch, and only in the "Battle" scene; they map to MOJI1, MOJI3 and MOJI4
                    // in that order. In any other scene the key is still consumed below without
                    // effect.
                    switch(effectEffAnimInfo.Data[effectEffAnimInfo.KeyNum].Index)
                    {
                    case TEXT_SKILL_EFFECT_ID : m_script_DrawnLettering.StartAnimation_Type(Battle_DrawnLettering.TYPE.MOJI1); break;
                        case TEXT_SKILL_EFFECT_ID +1 : m_script_DrawnLettering.StartAnimation_Type(Battle_DrawnLettering.TYPE.MOJI3); break;
                        case TEXT_SKILL_EFFECT_ID +2 : m_script_DrawnLettering.StartAnimation_Type(Battle_DrawnLettering.TYPE.MOJI4); break;                   
                    }
                    
                }
            }
            else
            {
                // エフェクト作成
                if( UnityEngine.Application.loadedLevelName == "Battle" || UnityEngine.Application.loadedLevelName == "Game" ) {
                    // ループの場合は各ループで一度だけ作る
                    if( loop == true )
                    {
                        // In loop mode one prefab is spawned per cycle, gated by the record's
                        // LoopCnt as in seEffAnimUpdate. The below-90 test is not applied on this
                        // path.
                        if (loopCnt > effectEffAnimInfo.LoopCnt)
                        {
                            effectInstance = Instantiate(m_EffectPrefab[effectEffAnimInfo.Data[effectEffAnimInfo.KeyNum].Index], Vector3.zero, Quaternion.identity) as GameObject;
                            effectEffAnimInfo.LoopCnt = loopCnt;
                        }
                    }
                   else if( effectEffAnimInfo.Data[effectEffAnimInfo.KeyNum].Index  < 90 )
                    {
                        // Non-looping indices below 90 spawn m_EffectPrefab[Index] at the origin,
                        // so Index is used directly as the prefab array position.
                        effectInstance = Instantiate(m_EffectPrefab[effectEffAnimInfo.Data[effectEffAnimInfo.KeyNum].Index], Vector3.zero, Quaternion.identity) as GameObject;
                    }
                    // 全画面エフェクトはここで死ぬので特殊フラグたてる。
                    else
                    {
                        // Indices 90 and above spawn nothing; they start a 0.5 hit stop and the
                        // full-screen effect instead. Because effectInstance stays null, the
                        // placement and skill-turn steps below are skipped.
                        effectInstance = null;
                        set_HitStop_Damage(0.5f);
                        //全画面をここで起動。
                        m_script_Battle.Set_ScreenEffect(true) ;
                    }
                }

                if( effectInstance != null )
                {
                    // Placement depends on Index. Indices outside 0 to 16 keep the spawn position
                    // at the origin.
                    switch( effectEffAnimInfo.Data[ effectEffAnimInfo.KeyNum ].Index )
                    {

                        // 武器関連
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            node = GetNode( effectEffAnimInfo.Data[ effectEffAnimInfo.KeyNum ].NodeName );
                            // The instance has no parent, so its localPosition is its world
                            // position. This copies the node's current world position once,
                            // without following the node afterwards, and tilts the effect -90
                            // degrees on X.
                            effectInstance.transform.localPosition = node.position;
                            effectInstance.transform.localRotation = Quaternion.Euler( new Vector3( -90, 0, 0 ) );
                            break;

                        // ボール関連
                        case 6:
                        case 7:
                        case 8:
                            // Parenting to the node makes these effects follow it, sitting at the
                            // node's origin with a -90 degree X tilt relative to it.
                            effectInstance.transform.parent = GetNode( effectEffAnimInfo.Data[ effectEffAnimInfo.KeyNum ].NodeName );
                            effectInstance.transform.localPosition = Vector3.zero;
                            effectInstance.transform.localRotation = Quaternion.Euler( new Vector3( -90, 0, 0 ) );
                            break;

                        // テーブル割れ関連
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                            node = GetNode( effectEffAnimInfo.Data[ effectEffAnimInfo.KeyNum ].NodeName );
                            // Placed at the node's X and Z with a fixed height of 0.03, ignoring
                            // the node's own height.
                            effectInstance.transform.localPosition = new Vector3( node.position.x, (0.03f), node.position.z );
                            effectInstance.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, 0 ) );
                            break;

                        // リング割れ
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                            node = GetNode( effectEffAnimInfo.Data[ effectEffAnimInfo.KeyNum ].NodeName );
                            // Same as the group above but with a fixed height of -0.89.
                            effectInstance.transform.localPosition = new Vector3( node.position.x, (-0.89f), node.position.z );
                            effectInstance.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, 0 ) );
                            break;
                    }

                    if( UnityEngine.Application.loadedLevelName == "Battle" ) {
                        // m_Skill_LoopCount counts every prefab effect spawned in the Battle
                        // scene. Check_Last_SkillTurn receives this count and isBreakgame; when it
                        // returns true, set_HitStop_Damage gets the current playTime and the
                        // full-screen effect starts.
                        m_Skill_LoopCount++ ;
                        if( m_script_Battle.Check_Last_SkillTurn( m_Skill_LoopCount, isBreakgame ) )
                        {
                            set_HitStop_Damage( playTime );
                            m_script_Battle.Set_ScreenEffect(true) ;
                        }
                    }
                }
            }


            // The key advances whether or not anything was spawned, for example in a scene other
            // than Battle or Game. It wraps to 0 for the looping skill and ends at -1 otherwise.
            effectEffAnimInfo.KeyNum++;
            if( effectEffAnimInfo.KeyNum >= effectEffAnimInfo.Length )
            {
                if( loop == true )
                {
                    effectEffAnimInfo.KeyNum = 0;
                }
                else
                {
                    effectEffAnimInfo.KeyNum = -1;
                }
            }
        }

        // Effect
        if( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL )
        {
            // Stores the record back using the same priority chain as the lookup at the top of
            // this method.
            m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction, BattleConst.eAnimationType.COMMON)] = effectEffAnimInfo;
        }
        else if( m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL )
        {
            m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_PerfAnimNum, BattleConst.eAction.ATTACK, BattleConst.eAnimationType.PERFORMANCE)] = effectEffAnimInfo;
        }
        else if( m_SkillPlayAnimNum != -1 )
        {
            m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName(m_SkillPlayAnimNum, m_SkillPlayAction, BattleConst.eAnimationType.SKILL)] = effectEffAnimInfo;
        }
        else if( m_SkillLoopPlayAnimNum != -1 )
        {
            m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName(m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction, BattleConst.eAnimationType.SKILL, true)] = effectEffAnimInfo;
        }
        else if( m_EscapePlayAnimNum != -1 )
        {
            m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName(m_EscapePlayAnimNum, m_EscapePlayAction, BattleConst.eAnimationType.ESCAPE)] = effectEffAnimInfo;
        }
        else if( m_GiveupPlayAnimNum != -1 )
        {
            m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName(m_GiveupPlayAnimNum, m_GiveupPlayAction, BattleConst.eAnimationType.GIVEUP)] = effectEffAnimInfo;
        }
        else if( m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL )
        {
            m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum, m_GachaAction, BattleConst.eAnimationType.GACHA)] = effectEffAnimInfo;
        }
        else if( m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL )
        {
            m_EffectEffAnimInfo[BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING)] = effectEffAnimInfo;
        }
    }
}
