/*
 * Drives timed side effects of whichever wrestler animation is playing: item models are shown,
 * hidden or re-attached to body nodes, cry voices are played, and face/hand key tables are loaded
 * from CSV and released. Both per-frame update methods choose one active animation by a fixed
 * priority (common, performance, skill, skill loop, escape, give-up, gacha, training), build its
 * name key, and fetch that animation's key list. They then fire every due key against the play
 * time wrapped into one cycle, and store the list back under the same key. Each list's KeyNum is
 * the cursor to the next key to fire, and -1 means the list is spent. The add/remove pairs
 * register and drop face and hand tables together under one shared name key.
 */
using UnityEngine;
using System.Collections.Generic;

//==========================================================================
// アニメーションコントローラ
//--------------------------------------------------------------------------
public partial class WrestlerController : MonoBehaviour {
    //--------------------------------------------------
    //@Event
    //--------------------------------------------------
    void itemEffAnimUpdate() {
        // Fires item keys for the active animation, at most one key per call, so two keys with the
        // same time fire on two consecutive calls.
        EffAnimInfo info = null;
        float playTime = 0;
        // Set only for the skill-loop branch, so only that animation rewinds its item keys instead
        // of stopping at the end.
        bool roop = false;

        // The first active animation in this chain wins and later ones are ignored this frame; if
        // none is active, info stays null and nothing fires or is written back.
        if( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL ) {
            info = m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum,m_CommonPlayAction,BattleConst.eAnimationType.COMMON)] ;
            // Wraps the play time into one cycle, e.g. time 3.5 over length 2.0 gives 1.5, so a
            // key at 1.2 is due. A zero length yields NaN, which fails every time comparison
            // below, so no key fires.
            playTime = GetCommonPlayTime()%GetCommonPlayLength();
        } else
        if( m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL ) {
            info = m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_PerfAnimNum,BattleConst.eAction.ATTACK,BattleConst.eAnimationType.PERFORMANCE)] ;
            playTime = GetPerformancePlayTime()%GetPerformancePlayLength();
        } else
        if( m_SkillPlayAnimNum != -1 ) {
            info = m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_SkillPlayAnimNum,m_SkillPlayAction,BattleConst.eAnimationType.SKILL)] ;
            playTime = GetSkillPlayTime()%GetSkillPlayLength();
        } else
        if( m_SkillLoopPlayAnimNum != -1 ) {
            info = m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_SkillLoopPlayAnimNum,m_SkillLoopPlayAction,BattleConst.eAnimationType.SKILL,true)] ;
            playTime = GetSkillLoopPlayTime()%GetSkillLoopPlayLength();
            roop = true ;
        } else
        if( m_EscapePlayAnimNum != -1 ) {
            info = m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_EscapePlayAnimNum,m_EscapePlayAction,BattleConst.eAnimationType.ESCAPE)] ;
            playTime = GetEscapePlayTime()%GetEscapePlayLength();
        } else
        if( m_GiveupPlayAnimNum != -1 ) {
            info = m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_GiveupPlayAnimNum,m_GiveupPlayAction,BattleConst.eAnimationType.GIVEUP)] ;
            playTime = GetGiveupPlayTime()%GetGiveupPlayLength();
        } else
        if( m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL ) {
            info = m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum,m_GachaAction,BattleConst.eAnimationType.GACHA)] ;
            playTime = GetGachaPlayTime()%GetGachaPlayLength();
        } else
        if( m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL ) {
            info = m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum,m_TrainingPlayAction,BattleConst.eAnimationType.TRAINING)] ;
            playTime = GetTrainingPlayTime()%GetTrainingPlayLength();
        }

        // Skips empty lists and lists whose cursor is already -1, which also keeps the Data index
        // in range.
        if( info != null && info.Length > 0 && info.KeyNum != -1 ) {
            // Keys are taken in stored order, so the list must be sorted by Time for this single
            // comparison to work.
            if( playTime >= info.Data[info.KeyNum].Time ) {
                // An OFF key hides the model chosen by its Index; a model that is null is skipped
                // silently.
                if( info.Data[info.KeyNum].Type == BattleConst.eEffectAnimType.ITEM_OFF ) {
                    switch( info.Data[info.KeyNum].Index ) {
                    case 0:
                        if( m_ItemRedPipeIsuModel != null ) {
                            m_ItemRedPipeIsuModel.SetActive( false ) ;
                        }
                        break ;

                    case 1:
                        if( m_ItemHandModel != null ) {
                            m_ItemHandModel.SetActive( false ) ;
                        }
                        break ;

                    case 2:
                        if( m_PerfomanceItemModel != null ) {
                            m_PerfomanceItemModel.SetActive( false ) ;
                        }
                        break ;

                    // Index 3 is the only case without a null check and calls into
                    // m_WrestlerEditParts on both OFF and ON keys.
                    case 3:
                        m_WrestlerEditParts.TakeOffSupporter() ;
                        break ;

                    case 4:
                        if( m_ItemGuitarModel != null ) {
                            m_ItemGuitarModel.SetActive( false ) ;
                        }
                        break ;

                    case 5:
                        if( m_ItemGuitar2Model != null ) {
                            m_ItemGuitar2Model.SetActive( false ) ;
                        }
                        break ;

                    case 6:
                        if( m_ItemHummerModel != null ) {
                            m_ItemHummerModel.SetActive( false ) ;
                        }
                        break ;

                    case 7:
                        if( m_ItemSilverPipeIsuModel != null ) {
                            m_ItemSilverPipeIsuModel.SetActive( false ) ;
                        }
                        break ;

                    // Index 8 has no OFF action; its ON key spawns a new object that is not stored
                    // anywhere in this code.
                    case 8:
                        break ;

                    case 9:
                        if( m_ItemOpenPipeIsuModel != null ) {
                            m_ItemOpenPipeIsuModel.SetActive( false ) ;
                        }
                        break ;
                    }
                } else
                if( info.Data[info.KeyNum].Type == BattleConst.eEffectAnimType.ITEM_ON ) {
                    switch( info.Data[info.KeyNum].Index ) {
                    case 0:
                        if( m_ItemRedPipeIsuModel != null ) {
                            m_ItemRedPipeIsuModel.transform.parent = GetNode(info.Data[info.KeyNum].NodeName);
                            m_ItemRedPipeIsuModel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            m_ItemRedPipeIsuModel.transform.localRotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
                            m_ItemRedPipeIsuModel.SetActive( true ) ;
                        }
                        break ;

                    case 1:
                        if( m_ItemHandModel != null ) {
                            m_ItemHandModel.transform.parent = GetNode(info.Data[info.KeyNum].NodeName);
                            m_ItemHandModel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            m_ItemHandModel.transform.localRotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
                            m_ItemHandModel.SetActive( true ) ;
                        }
                        break ;

                    // Index 2 is only shown; it keeps its current parent and transform.
                    case 2:
                        if( m_PerfomanceItemModel != null ) {
                            m_PerfomanceItemModel.SetActive( true ) ;
                        }
                        break ;

                    case 3:
                        m_WrestlerEditParts.TakeOffSupporter() ;
                        break ;

                    case 4:
                        if( m_ItemGuitarModel != null ) {
                            m_ItemGuitarModel.transform.parent = GetNode(info.Data[info.KeyNum].NodeName);
                            m_ItemGuitarModel.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
                            m_ItemGuitarModel.transform.localRotation = Quaternion.Euler(new Vector3(90.0f,0.0f,0.0f));
                            m_ItemGuitarModel.SetActive( true ) ;
                        }
                        break ;

                    case 5:
                        if( m_ItemGuitar2Model != null ) {
                            m_ItemGuitar2Model.transform.parent = GetNode(info.Data[info.KeyNum].NodeName);
                            m_ItemGuitar2Model.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
                            m_ItemGuitar2Model.transform.localRotation = Quaternion.Euler(new Vector3(90.0f,0.0f,0.0f));
                            m_ItemGuitar2Model.SetActive( true ) ;
                        }
                        break ;

                    case 6:
                        if( m_ItemHummerModel != null ) {
                            m_ItemHummerModel.transform.parent = GetNode(info.Data[info.KeyNum].NodeName);
                            m_ItemHummerModel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            m_ItemHummerModel.transform.localRotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
                            m_ItemHummerModel.SetActive( true ) ;
                        }
                        break ;

                    case 7:
                        if( m_ItemSilverPipeIsuModel != null ) {
                            m_ItemSilverPipeIsuModel.transform.parent = GetNode(info.Data[info.KeyNum].NodeName);
                            m_ItemSilverPipeIsuModel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            m_ItemSilverPipeIsuModel.transform.localRotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
                            m_ItemSilverPipeIsuModel.SetActive( true ) ;
                        }     
                        break ;

                    case 8:
                        {
                        // Creates a fresh instance of the effect prefab on every ON key, so
                        // repeated keys or looping animations add another object each time.
                        GameObject obj = Instantiate(m_Effect_Prefab_PoisonGus) as GameObject ;
                        obj.transform.parent = GetNode(info.Data[info.KeyNum].NodeName);
                        obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                        obj.transform.localRotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
                        obj.SetActive( true ) ;
                        }
                        break ;
                    case 9:
                        if( m_ItemOpenPipeIsuModel != null ) {
                            m_ItemOpenPipeIsuModel.transform.parent = GetNode(info.Data[info.KeyNum].NodeName);
                            m_ItemOpenPipeIsuModel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            // Index 9 is the one attached item placed with no local rotation.
                            m_ItemOpenPipeIsuModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                            m_ItemOpenPipeIsuModel.SetActive( true ) ;
                        }
                        break ;
                    }
                }


                // Moves the cursor after a key is due, whether or not its Type or Index matched
                // any case.
                info.KeyNum++ ;
                if( info.KeyNum >= info.Length ) {
                    // Looping lists restart at the first key; any other list parks at -1 until
                    // something resets KeyNum.
                    if( roop ) {
                        info.KeyNum = 0 ;
                    } else {
                        info.KeyNum = -1 ;
                    }
                }
            }
        }

        // Repeats the same priority chain so the info is written back under the exact key it was
        // read from, keeping the advanced cursor for the next call.
        if( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL ) {
            m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum,m_CommonPlayAction,BattleConst.eAnimationType.COMMON)] = info ;
        } else
        if( m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL ) {
            m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_PerfAnimNum,BattleConst.eAction.ATTACK,BattleConst.eAnimationType.PERFORMANCE)] = info ;
        } else
        if( m_SkillPlayAnimNum != -1 ) {
            m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_SkillPlayAnimNum,m_SkillPlayAction,BattleConst.eAnimationType.SKILL)] = info ;
        } else
        if( m_SkillLoopPlayAnimNum != -1 ) {
            m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_SkillLoopPlayAnimNum,m_SkillLoopPlayAction,BattleConst.eAnimationType.SKILL,true)] = info ;
        } else if( m_EscapePlayAnimNum != -1 ) {
            m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_EscapePlayAnimNum,m_EscapePlayAction,BattleConst.eAnimationType.ESCAPE)] = info ;
        } else if( m_GiveupPlayAnimNum != -1 ) {
            m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_GiveupPlayAnimNum,m_GiveupPlayAction,BattleConst.eAnimationType.GIVEUP)] = info ;
        } else if( m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL ) {
            m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum,m_GachaAction,BattleConst.eAnimationType.GACHA)] = info ;
        } else if( m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL ) {
            m_ItemEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum,m_TrainingPlayAction,BattleConst.eAnimationType.TRAINING)] = info ;
        }
    }   

    /// <summary>
    /// Plays cry voices for the active animation, using the same priority and wrapped time as the
    /// item update, but fires every overdue key in one call.
    /// </summary>
    void voiceEffAnimUpdate() {
        EffAnimInfo info = null;
        float playTime = 0;

        if( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL ) {
            info = m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum,m_CommonPlayAction,BattleConst.eAnimationType.COMMON)] ;
            playTime = GetCommonPlayTime()%GetCommonPlayLength();
        } else
        if( m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL ) {
            info = m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_PerfAnimNum,BattleConst.eAction.ATTACK,BattleConst.eAnimationType.PERFORMANCE)] ;
            playTime = GetPerformancePlayTime()%GetPerformancePlayLength();
        } else
        if( m_SkillPlayAnimNum != -1 ) {
            info = m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_SkillPlayAnimNum,m_SkillPlayAction,BattleConst.eAnimationType.SKILL)] ;
            playTime = GetSkillPlayTime()%GetSkillPlayLength();
        } else
        if( m_SkillLoopPlayAnimNum != -1 ) {
            info = m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_SkillLoopPlayAnimNum,m_SkillLoopPlayAction,BattleConst.eAnimationType.SKILL,true)] ;
            // Unlike the item update, the skill-loop branch sets no loop flag, so voice keys of a
            // looping skill play once and stop at -1.
            playTime = GetSkillLoopPlayTime()%GetSkillLoopPlayLength();
        } else
        if( m_EscapePlayAnimNum != -1 ) {
            info = m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_EscapePlayAnimNum,m_EscapePlayAction,BattleConst.eAnimationType.ESCAPE)] ;
            playTime = GetEscapePlayTime()%GetEscapePlayLength();
        } else
        if( m_GiveupPlayAnimNum != -1 ) {
            info = m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_GiveupPlayAnimNum,m_GiveupPlayAction,BattleConst.eAnimationType.GIVEUP)] ;
            playTime = GetGiveupPlayTime()%GetGiveupPlayLength();
        } else
        if( m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL ) {
            info = m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum,m_GachaAction,BattleConst.eAnimationType.GACHA)] ;
            playTime = GetGachaPlayTime()%GetGachaPlayLength();
        } else
        if( m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL ) {
            info = m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum,m_TrainingPlayAction,BattleConst.eAnimationType.TRAINING)] ;
            playTime = GetTrainingPlayTime()%GetTrainingPlayLength();
        }

        if( info != null && info.Length > 0 && info.KeyNum != -1 ) {
            // Loops so several keys that fell due within one frame all fire now instead of one per
            // frame.
            while( playTime >= info.Data[info.KeyNum].Time ) {
                // With effect sound disabled the keys are still consumed, so no backlog of voices
                // plays when sound comes back on.
                if( !m_DisableEffectSound ) {
                    // Indexes of 1000 and above are looked up in a small table: only 1090, 1093
                    // and 1002 map to m_GachaVoiceClip slots 0, 1 and 2; any other such index
                    // plays nothing.
                    if( info.Data[info.KeyNum].Index >= 1000 ) {
                        switch( info.Data[info.KeyNum].Index ) {
                        case 1090:
                            MonoSingleton<GameVoiceMan>.instance.CryPlay( m_GachaVoiceClip[0] ) ;
                            break ;
                        case 1093:
                            MonoSingleton<GameVoiceMan>.instance.CryPlay( m_GachaVoiceClip[1] ) ;
                            break ;
                        case 1002:
                            MonoSingleton<GameVoiceMan>.instance.CryPlay( m_GachaVoiceClip[2] ) ;
                            break ;
                        }
                    }
                    else {
                        // Below 1000 the key Index is used directly as the slot in m_CryVoiceClip,
                        // so it must be within that array's range.
                        MonoSingleton<GameVoiceMan>.instance.CryPlay( m_CryVoiceClip[info.Data[info.KeyNum].Index] ) ;
                    }
                }

                // There is no wrap for voices: the end of the list always sets -1.
                info.KeyNum++ ;
                if( info.KeyNum >= info.Length ) {
                    info.KeyNum = -1 ;
                    // The break is required because the while test would otherwise read Data at
                    // index Length.
                    break;
                }
            }
        }

        // Writes the info back under the same key, mirroring the item update.
        if( m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL ) {
            m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum,m_CommonPlayAction,BattleConst.eAnimationType.COMMON)] = info ;
        } else
        if( m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL ) {
            m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_PerfAnimNum,BattleConst.eAction.ATTACK,BattleConst.eAnimationType.PERFORMANCE)] = info ;
        } else
        if( m_SkillPlayAnimNum != -1 ) {
            m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_SkillPlayAnimNum,m_SkillPlayAction,BattleConst.eAnimationType.SKILL)] = info ;
        } else
        if( m_SkillLoopPlayAnimNum != -1 ) {
            m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_SkillLoopPlayAnimNum,m_SkillLoopPlayAction,BattleConst.eAnimationType.SKILL,true)] = info ;
        } else if( m_EscapePlayAnimNum != -1 ) {
            m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_EscapePlayAnimNum,m_EscapePlayAction,BattleConst.eAnimationType.ESCAPE)] = info ;
        } else if( m_GiveupPlayAnimNum != -1 ) {
            m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_GiveupPlayAnimNum,m_GiveupPlayAction,BattleConst.eAnimationType.GIVEUP)] = info ;
        } else if( m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL ) {
            m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum,m_GachaAction,BattleConst.eAnimationType.GACHA)] = info ;
        } else if( m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL ) {
            m_VoiceEffAnimInfo[ BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum,m_TrainingPlayAction,BattleConst.eAnimationType.TRAINING)] = info ;
        }
    }

    /// <summary>
    /// The table file name and the dictionary key come from two different name builders; the remove
    /// method must rebuild the same key to find the entry.
    /// </summary>
    void addFaceHandCommonAnimData( BattleConst.eCommonAnim anim, BattleConst.eAction act ) {
        TextAsset data = MonoSingleton<GameDataMan>.instance.LoadTextAsset( BattleConst.GetFaceHandAnimDataName((int)anim,act,BattleConst.eAnimationType.COMMON,false,true,false) ) ;
        addFaceHandAnimDataList( data, BattleConst.GetWrestlerAnimName((int)anim,act,BattleConst.eAnimationType.COMMON) ) ;
    }
    void removeFaceHandCommonAnimData( BattleConst.eCommonAnim anim, BattleConst.eAction act ) {
        removeFacehandAnimDataList( BattleConst.GetWrestlerAnimName((int)anim,act,BattleConst.eAnimationType.COMMON) ) ;
    }

    void addFaceHandPerformanceAnimData( BattleConst.ePerformanceAnim anim ) {
        TextAsset data = MonoSingleton<GameDataMan>.instance.LoadTextAsset( BattleConst.GetFaceHandAnimDataName((int)anim,BattleConst.eAction.NULL,BattleConst.eAnimationType.PERFORMANCE,false,true,false) ) ;
        addFaceHandAnimDataList( data, BattleConst.GetWrestlerAnimName((int)anim,BattleConst.eAction.NULL,BattleConst.eAnimationType.PERFORMANCE) ) ;
    }
    void removeFaceHandPerformanceAnimData( BattleConst.ePerformanceAnim anim ) {
        removeFacehandAnimDataList( BattleConst.GetWrestlerAnimName((int)anim,BattleConst.eAction.NULL,BattleConst.eAnimationType.PERFORMANCE) ) ;
    }

    /// <summary>
    /// Loads up to four tables for one skill, each with its own rope flag from the skill data: the
    /// base skill always, the long hold and escape tables unless the fall type is DOWN, and the
    /// give-up table only for GIVEUP.
    /// </summary>
    void addFaceHandSkillAnimData( int skillId, BattleConst.eAction act ) {
        TextAsset data ;

        // Reads the skill data here and again in the remove method; both must see the same fall
        // type and rope flags or the removed keys will not match the added ones.
        SkillInfoData skilldata = MonoSingleton<SkillInfo>.instance.GetData(skillId) ;
        bool ropeAnim = skilldata.IsPlayRopeAnim() ;
        bool ropeAnimLoop = skilldata.IsPlayRopeAnimLoop() ;
        bool ropeAnimEscape = skilldata.IsPlayRopeAnimEscape() ;
        bool ropeAnimGiveup = skilldata.IsPlayRopeAnimGiveup() ;

        // スキルアニメ
        data = MonoSingleton<GameDataMan>.instance.LoadTextAsset( BattleConst.GetFaceHandAnimDataName(skillId,act,BattleConst.eAnimationType.SKILL,false,true,ropeAnim) ) ;
        addFaceHandAnimDataList( data, BattleConst.GetWrestlerAnimName(skillId,act,BattleConst.eAnimationType.SKILL,false,false,ropeAnim )) ;

        // Every fall type except DOWN gets the long-hold and escape tables, so GIVEUP skills end
        // up with all four.
        if( skilldata.FallType != BattleConst.eFallType.DOWN ) {
            // スキルアニメ（ロングホールド）
            data = MonoSingleton<GameDataMan>.instance.LoadTextAsset( BattleConst.GetFaceHandAnimDataName(skillId,act,BattleConst.eAnimationType.SKILL,true,true,ropeAnimLoop) ) ;
            addFaceHandAnimDataList( data, BattleConst.GetWrestlerAnimName(skillId,act,BattleConst.eAnimationType.SKILL,true,false,ropeAnimLoop) ) ;

            // 脱出アニメ
            data = MonoSingleton<GameDataMan>.instance.LoadTextAsset( BattleConst.GetFaceHandAnimDataName(skillId,act,BattleConst.eAnimationType.ESCAPE,false,true,ropeAnimEscape) ) ;
            addFaceHandAnimDataList( data, BattleConst.GetWrestlerAnimName(skillId,act,BattleConst.eAnimationType.ESCAPE,false,false,ropeAnimEscape ) ) ;
        }

        if( skilldata.FallType == BattleConst.eFallType.GIVEUP ) {
            // ギブアップアニメ
            data = MonoSingleton<GameDataMan>.instance.LoadTextAsset( BattleConst.GetFaceHandAnimDataName(skillId,act,BattleConst.eAnimationType.GIVEUP,false,true,ropeAnimGiveup) ) ;
            addFaceHandAnimDataList( data, BattleConst.GetWrestlerAnimName(skillId,act,BattleConst.eAnimationType.GIVEUP,false,false,ropeAnimGiveup ) ) ;
        }
    }
    /// <summary>
    /// Mirrors the add method's conditions and key arguments exactly; any change to one must be
    /// copied to the other.
    /// </summary>
    void removeFaceHandSkillAnimData( int skillId, BattleConst.eAction act ) {
        SkillInfoData skilldata = MonoSingleton<SkillInfo>.instance.GetData(skillId) ;
        bool ropeAnim = skilldata.IsPlayRopeAnim() ;
        bool ropeAnimLoop = skilldata.IsPlayRopeAnimLoop() ;
        bool ropeAnimEscape = skilldata.IsPlayRopeAnimEscape() ;
        bool ropeAnimGiveup = skilldata.IsPlayRopeAnimGiveup() ;

        removeFacehandAnimDataList( BattleConst.GetWrestlerAnimName(skillId,act,BattleConst.eAnimationType.SKILL,false,false,ropeAnim ) ) ;

        if( skilldata.FallType != BattleConst.eFallType.DOWN ) {
            removeFacehandAnimDataList( BattleConst.GetWrestlerAnimName(skillId,act,BattleConst.eAnimationType.SKILL,true,false,ropeAnimLoop ) ) ;
            removeFacehandAnimDataList( BattleConst.GetWrestlerAnimName(skillId,act,BattleConst.eAnimationType.ESCAPE,false,false,ropeAnimEscape ) ) ;
        }

        if( skilldata.FallType == BattleConst.eFallType.GIVEUP ) {
            removeFacehandAnimDataList( BattleConst.GetWrestlerAnimName(skillId,act,BattleConst.eAnimationType.GIVEUP,false,false,ropeAnimGiveup ) ) ;
        }
    }

    /// <summary>
    /// Uses the m_GachaAction field instead of a parameter, so the field must hold the same value
    /// at removal as it did when the table was added; the training pair depends on
    /// m_TrainingPlayAction in the same way.
    /// </summary>
    void addFaceHandGachaAnimData( BattleConst.eGachaAnim anim ) {
        TextAsset data = MonoSingleton<GameDataMan>.instance.LoadTextAsset( BattleConst.GetFaceHandAnimDataName((int)anim,m_GachaAction,BattleConst.eAnimationType.GACHA,false,true,false) ) ;
        addFaceHandAnimDataList( data, BattleConst.GetWrestlerAnimName((int)anim,m_GachaAction,BattleConst.eAnimationType.GACHA) ) ;
    }
    void removeFaceHandGachaAnimData( BattleConst.eGachaAnim anim ) {
        removeFacehandAnimDataList( BattleConst.GetWrestlerAnimName((int)anim,m_GachaAction,BattleConst.eAnimationType.GACHA) ) ;
    }

    void addFaceHandTrainingAnimData( BattleConst.eTrainingAnim anim ) {
        TextAsset data = MonoSingleton<GameDataMan>.instance.LoadTextAsset( BattleConst.GetFaceHandAnimDataName((int)anim,m_TrainingPlayAction,BattleConst.eAnimationType.TRAINING,false,true,false) ) ;
        addFaceHandAnimDataList( data, BattleConst.GetWrestlerAnimName((int)anim,m_TrainingPlayAction,BattleConst.eAnimationType.TRAINING) ) ;
    }
    void removeFaceHandTrainingAnimData( BattleConst.eTrainingAnim anim ) {
        removeFacehandAnimDataList( BattleConst.GetWrestlerAnimName((int)anim,m_TrainingPlayAction,BattleConst.eAnimationType.TRAINING) ) ;
    }

    /// <summary>
    /// Parses one CSV table into separate face and hand key lists and registers both under the same
    /// name.
    /// </summary>
    void addFaceHandAnimDataList( TextAsset text, string name ) {
        // A name already in the face map is ignored, so adding the same animation twice keeps the
        // first tables and their cursors.
        if(  m_FaceAnimInfo.ContainsKey( name ) ) {
            return ;
        }

        List<FaceHandAnimData> facedataList = new List<FaceHandAnimData>() ;
        List<FaceHandAnimData> handdataList = new List<FaceHandAnimData>() ;

        // Each row is time in column 0, kind in column 1 and index in column 2; any kind other
        // than "FACE" is treated as a hand key.
        CsvToArray csv = new CsvToArray( text ) ;
        for( int i = 0 ; i < csv.GetLineCount() ; i++ ) {
            string [] csv_txt = csv.GetArray( i ) ;
            if( csv_txt[1] == "FACE" ) {
                facedataList.Add( new FaceHandAnimData(float.Parse(csv_txt[0]), BattleConst.eFaceHandAnimType.FACE,int.Parse(csv_txt[2]))) ;
            } else {
                handdataList.Add( new FaceHandAnimData(float.Parse(csv_txt[0]), BattleConst.eFaceHandAnimType.HAND, int.Parse(csv_txt[2]))) ;
            }
        }

        // Sorts by time in milliseconds truncated to int, so times less than 1 ms apart compare
        // equal, e.g. 0.5 and 0.5004 give -0.4, which truncates to 0. List.Sort is not stable, so
        // such keys may swap order.
        facedataList.Sort( (FaceHandAnimData data1,FaceHandAnimData data2)=>{ return ((int)(((data1.Time*1000f)-(data2.Time*1000f)))) ; } ) ;
        handdataList.Sort( (FaceHandAnimData data1,FaceHandAnimData data2)=>{ return ((int)(((data1.Time*1000f)-(data2.Time*1000f)))) ; } ) ;

        FaceHandAnimInfo faceInfo = new FaceHandAnimInfo() ;
        // Length matches the list count and the cursor starts at the first key; an empty table
        // still gets an entry with Length 0.
        faceInfo.Length = facedataList.Count ;
        faceInfo.KeyNum = 0 ;
        faceInfo.Data = facedataList ;

        // The face and hand maps are always filled together here, which the remove and reset
        // methods rely on.
        m_FaceAnimInfo.Add( name, faceInfo ) ;
        
        FaceHandAnimInfo handInfo = new FaceHandAnimInfo() ;
        handInfo.Length = handdataList.Count ;
        handInfo.KeyNum = 0 ;
        handInfo.Data = handdataList ;

        m_HandAnimInfo.Add( name, handInfo ) ;
    }

    /// <summary>
    /// Drops both tables for a name; a name missing from the face map is a no-op.
    /// </summary>
    void removeFacehandAnimDataList( string animName ) {
        if( !m_FaceAnimInfo.ContainsKey( animName ) ) {
            return ;
        }

        FaceHandAnimInfo faceInfo = m_FaceAnimInfo[animName] ;
        // Empty tables are removed without clearing, since they hold no data.
        if( faceInfo != null && faceInfo.Length > 0 ) {
            faceInfo.Data.Clear() ;
            faceInfo.Data = null ;
        }
        m_FaceAnimInfo.Remove( animName ) ;
        
        // Reads the hand map without a ContainsKey check, trusting that the face entry proved the
        // hand entry exists.
        FaceHandAnimInfo handInfo = m_HandAnimInfo[animName] ;
        if( handInfo != null && handInfo.Length > 0 ) {
            handInfo.Data.Clear() ;
            handInfo.Data = null ;
        }

        m_HandAnimInfo.Remove( animName ) ;
    }

    /// <summary>
    /// Rewinds both face and hand cursors of an animation to the first key so its keys fire again
    /// from the start.
    /// </summary>
    void faceHandAnimationReset(string animName) {
        FaceHandAnimInfo faceInfo = null ;
        FaceHandAnimInfo handInfo = null ;

        // Indexes both maps directly, so the name must already have been added.
        faceInfo = m_FaceAnimInfo[animName] ;
        handInfo = m_HandAnimInfo[animName] ;

        if (faceInfo != null) faceInfo.KeyNum = 0 ;
        if (handInfo != null) handInfo.KeyNum = 0 ;

        m_FaceAnimInfo[animName] = faceInfo;
        m_HandAnimInfo[animName] = handInfo;
    }
}
