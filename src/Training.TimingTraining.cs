/*
 * Drives the two skill-training modes of the Training component one frame at a time, with
 * Time.deltaTime advancing the shared m_ProcessTimer. On its first call each mode resets its
 * counters, starts the training motion and aligns the cameras, then sets m_InitProcess so that
 * later calls only step through m_ProcessState. The timing mode runs a fade, a three-step
 * countdown, a ring-tap mini-game whose hits earn points, and two count-ups that fold those points
 * and a bonus into a running total. The special mode waits for one tap or a time limit. Both modes
 * then send one server request through ChangePhase, poll GetSkillDisciplineData until it is
 * enabled, deduct the costs and choose either the level-up effect or the plain finish.
 */
using System;
using UnityEngine;

/*
    トレーニングパートです
    訓練は２種類
    １　技訓練（タイミング）
    ２　だっこ訓練（技なしの訓練です）
*/

//  訓練
public partial class Training : MonoBehaviour
{
    /// <summary>
    /// Reset at every training start.
    /// </summary>
    bool                m_FinishTraining            = false;
    /// <summary>
    /// Set only in the non-level-up path of the special training.
    /// </summary>
    bool                m_LevelUpSkillDisp          = false;
    /// <summary>
    /// Consumed and cleared when a training starts, which makes that start skip the opening fade.
    /// </summary>
    bool                m_RetryTraining             = false;

    //  訓練中のポイント計算
    void    UpdateTimingTraining()
    {
        //  連打訓練の処理中のタップ禁止
        m_DisableInputPhase = true;

    //  トレーニング開始演出
        if ( m_InitProcess == false )
        {
            //  訓練
            {
                // The selected skill's record supplies the range and discipline that pick the
                // enhancement, and its current DisciplinePoint that sets the starting total.
                SkillInfoData   skill = MonoSingleton<SkillInfo>.instance.GetData( m_SelectSkillID );
                // The enhancement comes from the server data manager, keyed by the skill's range
                // and discipline, and it is used as a divisor just below.
                float   Enhance  = MenuServerDataMan.GetComponent().GetSkillAddEnhanceData( skill.SkillRange, skill.Discipline );
                //  技に対する補正なし
                if ( Enhance <= 0 )
                {
                    // Zero or a negative value would make the division below divide by zero or
                    // flip the sign. Replacing it with 1 means the full denominator times 100
                    // becomes the level-up requirement.
                    Enhance = 1;
                }
                // Points for a full level are the denominator times 100, divided by the
                // enhancement. Example: a denominator of 10 with an enhancement of 2 gives 1000 /
                // 2 = 500.
                float   DiviedVal   = BattleConst.m_SkillDisciplineTraining_Denom * 100.0f;
                // DisciplinePoint is a percentage, so 40 becomes 0.4 here. With the example above,
                // TotalP is 500 * 0.4 = 200, the points already earned toward the 500.
                float   SetUpRate   = skill.DisciplinePoint * 0.01f;
                // This stays a float until the int casts below, so the percentage in TotalP is
                // applied to the untruncated requirement.
                float   ConditionP  = ( DiviedVal / Enhance );
                float   TotalP      = ConditionP * SetUpRate;

                // Referee voice type 0 is the type passed to BattlePlay_Referee for the COUNT_3,
                // COUNT_2 and COUNT_1 voices in the countdown states.
                m_RefereeVoiceType = 0;

                //  必要連打数（技訓練専用　タップ中は無効）
                //  各変数の初期化
                //  技訓練
                m_TrainingNowPushCount  = 0;
                // The running total starts from the points the skill already holds, so the
                // count-up and the level-up check compare against the same scale as
                // m_TrainingLevelUpCount.
                m_TrainingTotalPushCount= (int)( TotalP );
                // Both counts are truncated toward zero. m_TrainingLevelUpCount is later used as a
                // divisor in the bonus calculation.
                m_TrainingLevelUpCount  = (int)( ConditionP );
                // Starts at 1 and is incremented each time player 0's motion ends in the ring
                // game, so it counts the motions played, including the current one.
                m_TrainingNowMotionCount= 1;
                //  だっこ訓練
                m_TrainingRestTapCount      = 5;
                // The per-hit points and the mini-game total both start at zero. TAP_GAME_CNT_UP
                // later moves the whole tap total into m_TrainingTotalPushCount.
                m_TrainingNowTapPoint       = 0;
                m_TrainingTotalTapPoint     = 0;
                // m_OldGameTime starts at -1 so that it never equals the starting m_GameTime of 0.
                m_GameTime                  = 0;
                m_OldGameTime               = -1;
                m_CheckPushTimer            = 0;
                m_CheckPushCount            = 0;
                m_PlayAnimeSpeed            = 0;
                m_RequestStop               = false;
                // The ring starts at full scale 1.0 and shrinks toward 0. A tap is judged against
                // the scale at that moment: 0.5 and above is a MISS, 0.15 up to 0.5 is a GOOD, and
                // below 0.15 is a PERFECT.
                m_TimingRingScale           = 1.0f;    //  タイミングリング
                m_TimingRingScaleSpeed      = INIT_TIMING_RING_SPEED;    //  タイミングリング速度
                m_TimingPush                = false;    //  タイミング訓練プッシュ時
                // NULL marks "not judged yet". The judgement is only read after m_TimingPush is
                // set, and that always assigns MISS, GOOD or PERFECT first.
                m_TimingResult              = eTimingResult.NULL;   //  判定結果
                m_TimingFailedFinish        = false;    //  タイミングのミス
                // 0 means no digit animation is running on sprite 80. The ring game sets it to 1
                // after each scored hit, and the branch at the top of the else part steps it
                // through 2 and back to 0.
                m_TimingNumberAnimation     = 0;    //  残りタップ回数のアニメーションの敲き

                // The results that the finish request reports are cleared here, so a retry never
                // carries over the previous run's gain.
                m_AddDisciplinePoint        = 0;
                m_AddBattleNumTrainingNJG   = 0;

                // m_CountUpNum is the amount still waiting to be moved into the running total
                // during the count-up states. It must start at zero so those states start cleanly.
                m_CountUpNum                = 0;
                m_FinishTraining            = false;
                m_LevelUpSkillDisp          = false;

                //  カウント数を変えとく
                m_TrainingProcess = m_Process;
                // The display starts at 0 for the mini-game tap total. Slot 7 is updated again on
                // every scored hit.
                m_Number[7].ChangeDisp( m_TrainingTotalTapPoint );
                // The running total shows the points the skill already has, for example 200, so
                // the player sees the progress made before this session.
                m_Number[8].ChangeDisp( m_TrainingTotalPushCount );
                // The required total, for example 500, stays fixed for the whole session.
                m_Number[9].ChangeDisp( m_TrainingLevelUpCount );

                //  リズムに合わせて数字デザインを変更
                string[]    dataArray   = new string[]{ "training_icon_0.png",
                                                        "training_icon_1.png",
                                                        "training_icon_2.png",
                                                        "training_icon_3.png",
                                                        "training_icon_4.png",
                                                        "training_icon_5.png",
                                                        "training_icon_5.png",
                                                        "training_icon_5.png",
                                                        "training_icon_5.png",
                                                        "training_icon_5.png" };
                // resetCount indexes the ten-entry icon table, so the remainder must stay below
                // 10. Every index from 5 upward shows the same icon.
                int resetCount  = m_TrainingRestTapCount % MINI_GAME_TIME;
                // Sprite 80 is the remaining-tap icon, and it shows the starting count of five
                // taps before the first hit.
                m_Sprite[ 80 ].ChangeSpriteTexture( "Ui/Textures/Training/training_5", dataArray[ resetCount ] );

            //  連打            
                //  技訓練表示
                for ( int i = 78; i <= 80; i++ )
                {
                    // Sprites 78 to 80 form the timing-training panel, with sprite 80 the
                    // remaining-tap icon that the ring game animates.
                    m_Sprite[ i ].SetVisible( true );
                }
                
                //  技訓練なので再生は通常
                MenuServerDataMan.eTrainingKind  type   = GetSkillTraining( m_SelectSkillID );
                // The first motion is chosen from the skill id through GetSkillTraining, while the
                // replays later in the ring game use m_TrainingKind.
                PlayTrainingAnimation( type );

            //  アニメーション
                //  再生速度を変える
                m_PlayerController[ 0 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                // m_PlayAnimeSpeed was just reset to 0, so both players, the rope and the camera
                // animation are started frozen. They only start moving when START_FIRST ends and
                // sets INIT_TIMING_ANIM_SPEED.
                m_PlayerController[ 1 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                SetRopeAnimationSpeed( m_PlayAnimeSpeed );
                SetCameraAnimationSpeed( m_PlayAnimeSpeed );

            //  カメラを少し下げる
                Vector3 Rotate  = new Vector3( 0, -90.0f, 0 );
                // The 3D camera and the effect camera get the same local position and a -90 degree
                // rotation about Y, so the effects stay aligned with the scene.
                Camera  cam     = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );
                cam.gameObject.transform.localPosition   = new Vector3( 0, 0, 0 );
                cam.gameObject.transform.localRotation   = Quaternion.Euler(Rotate);
                Camera  cam2    = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_EFFECT );
                cam2.gameObject.transform.localPosition  = new Vector3( 0, 0, 0 );
                cam2.gameObject.transform.localRotation  = Quaternion.Euler(Rotate);
            }

            //  演出用のステート情報の初期化
            m_ProcessTimer  = 0;
            // This is a raw 0, not a STATE name. The state chain below relies on it matching the
            // first state that is checked.
            m_ProcessState  = 0;
            // A retry starts at state 1 rather than 0 and skips whatever state 0 does.
            if ( m_RetryTraining == true )
            {   //  リトライ
                // Because m_RetryTraining is cleared here, only the start right after a retry
                // request skips state 0. The start after that fades normally.
                m_ProcessState      = 1;
                m_RetryTraining     = false;
            }

            // This is set last, so everything above runs exactly once per training start or retry.
            m_InitProcess = true;
        }
        else
        {
        //  リズムのアニメ
            if ( m_TimingNumberAnimation > 0 )
            {
                //  初期化だった
                if ( m_TimingNumberAnimation == 1 )
                {
                    //  アニメが閉じた
                    if ( m_Sprite[ 80 ].IsAnim( 0 ) == false )
                    {
                        //  リズムに合わせて数字デザインを変更
                        string[]    dataArray   = new string[]{ "training_icon_0.png",
                                                                "training_icon_1.png",
                                                                "training_icon_2.png",
                                                                "training_icon_3.png",
                                                                "training_icon_4.png",
                                                                "training_icon_5.png",
                                                                "training_icon_5.png",
                                                                "training_icon_5.png",
                                                                "training_icon_5.png",
                                                                "training_icon_5.png" };
                        // This runs only once animation 0 on sprite 80 has stopped, so the icon
                        // changes to the new remaining count while the closing animation has
                        // finished. With five taps the counts go 4, 3, 2, 1, 0, each below 10.
                        int resetCount  = m_TrainingRestTapCount % MINI_GAME_TIME;
                        m_Sprite[ 80 ].ChangeSpriteTexture( "Ui/Textures/Training/training_5", dataArray[ resetCount ] );

                        //  同じIDで再生するとリセットされます
                        m_Sprite[ 80 ].AnimPlay( 3 );
                        // Animation 3 is then played to show the new digit. Sampling right away
                        // applies its first frame in the same update.
                        m_Sprite[ 80 ].AnimSample();
                        //  開く→閉じる
                        m_TimingNumberAnimation   = 2;
                    }
                }
                else if ( m_TimingNumberAnimation == 2 )
                {
                    //  アニメが閉じた
                    if ( m_Sprite[ 80 ].IsAnim( 3 ) == false )
                    {
                        // Once animation 3 has ended, the digit is idle again, and the next scored
                        // hit restarts the cycle at 1.
                        m_TimingNumberAnimation   = 0;
                    }
                }
            }

        //  演出ステート
        //  アニメを目で確認しやすいようにするためカットしてます
            //  始まりの暗転待ち
            if ( m_ProcessState == (int)STATE.FADE_START )
            {
                // FadeIn is polled every frame. While it returns false the whole update returns
                // early, so no countdown and no ring game run during the fade.
                if (MonoSingleton<FadeScreen>.instance.FadeIn() == false)
                {
                    return;
                }
                // The countdown starts on the next frame with the timer at 0, so START0 treats
                // that frame as its first frame.
                m_ProcessState = (int)STATE.START0;
                m_ProcessTimer = 0;
                return;
            }

            //  スタートの演出
            if ( (int)STATE.START0 <= m_ProcessState && m_ProcessState <= (int)STATE.START2 )
            {
                // index runs 0..2 across START0..START2. voiceArray and timerArray both need
                // exactly one entry per start state, or the index goes out of range.
                int index = m_ProcessState - (int)STATE.START0;
                // A timer of zero marks the first frame of each state. The sprite and voice are
                // fired once, then the timer moves off zero.
                if ( m_ProcessTimer <= 0 )
                {
                    // The start sprites must lie in eSpriteTable in the same order as START0 to
                    // START2, because the sprite id is the first entry plus the state offset.
                    int spriteID    = (int)eSpriteTable.TRAINING_START_0 + index;
                    m_Sprite[ spriteID ].SetVisible( true );
                    m_Sprite[ spriteID ].AnimPlay( 0 );
                    m_Sprite[ spriteID ].AnimSample();

                    //  音声再生
                    GameVoiceMan.eBattle_Referee_VoiceNum[]     voiceArray  = new GameVoiceMan.eBattle_Referee_VoiceNum[]{ GameVoiceMan.eBattle_Referee_VoiceNum.COUNT_3,
                                                                                                                                GameVoiceMan.eBattle_Referee_VoiceNum.COUNT_2,
                                                                                                                                GameVoiceMan.eBattle_Referee_VoiceNum.COUNT_1 };
                    MonoSingleton<GameVoiceMan>.instance.BattlePlay_Referee( m_RefereeVoiceType, voiceArray[ index ] );
                }
                //  魅せたいので多少アニメの再生速度を変更します
                float[]     timerArray  = new float[]{  1, 1.0f, 0.7f };
                // With timerArray the countdown lasts 1 + 1 + 0.7 = 2.7 seconds. The increment
                // relies on START0, START1, START2 and START_FIRST being consecutive STATE values.
                m_ProcessTimer          += Time.deltaTime;
                if ( m_ProcessTimer >= timerArray[ index ] )
                {
                    m_ProcessTimer = 0;
                    m_ProcessState++;
                }

                // Returning here keeps the ring game at the end of the method from running during
                // the countdown.
                return;
            }

            //  初回タップ
            if ( m_ProcessState == (int)STATE.START_FIRST )
            {
                // On the first frame of START_FIRST, the three first-time logo sprites from
                // TRAINING_START_FIRST_0 to TRAINING_START_FIRST_2 are shown and started together.
                if ( m_ProcessTimer <= 0 )
                {
                    //  初回のみ表示
                    for ( int i = (int)eSpriteTable.TRAINING_START_FIRST_0; i <= (int)eSpriteTable.TRAINING_START_FIRST_2; i++ )
                    {
                        m_Sprite[ i ].SetVisible( true );
                        m_Sprite[ i ].AnimPlay( 0 );
                        m_Sprite[ i ].AnimSample();
                    }
                }

                //  アニメは速めに
                m_ProcessTimerOld    = m_ProcessTimer;
                // The previous timer value is kept so that the next check can detect the single
                // frame on which the timer passes 0.5 seconds.
                m_ProcessTimer      += Time.deltaTime;

                //  開始ロゴが出た
                float   timeOut   = 0.5f;
                // The logo sound plays once. For example, the timer going from 0.48 to 0.51 meets
                // both conditions, and on the next frame the old value is already past 0.5.
                if (( m_ProcessTimer >= timeOut ) && ( m_ProcessTimerOld < timeOut ))
                {
                    MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_000 );
                }

                //  終了時
                if ( m_ProcessTimer >= 1.15f )
                {
                    m_ProcessTimer = 0;
                    // After 1.15 seconds the state moves on. From then on the ring-shrink and tap
                    // code at the end of the method is what runs each frame, because this branch
                    // and the countdown no longer match.
                    m_ProcessState++;

                    
                    //  以下、時間のかかるフェーズで表示されるスプライト

                    //  演出で右への再生を開始
                    for ( int i = (int)eSpriteTable.TRAINING_GAME_RING_IN; i <= (int)eSpriteTable.TRAINING_GAME_RING_IN; i++ )
                    {
                        // This loop covers only the inner ring sprite, which the ring game shrinks
                        // every frame and hides after a tap.
                        m_Sprite[ i ].SetVisible( true );
                    }
                    //  タイミング表示
                    for ( int i = 82; i <= 83; i++ )
                    {
                        // Sprites 82 and 83 are the timing guide. They are hidden when a tap is
                        // accepted and shown and replayed again when each new round begins.
                        m_Sprite[ i ].SetVisible( true );
                        //  再生
                        m_Sprite[ i ].AnimPlay( 0 );
                        m_Sprite[ i ].AnimSample();
                    }

                    //  タイミングは再生速度は調整する
                    m_PlayAnimeSpeed = INIT_TIMING_ANIM_SPEED;
                    // This is the first non-zero speed of the session, so the motions frozen at
                    // start now begin playing at the timing base speed.
                    m_PlayerController[ 0 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                    m_PlayerController[ 1 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                    SetRopeAnimationSpeed( m_PlayAnimeSpeed );
                    SetCameraAnimationSpeed( m_PlayAnimeSpeed );
                }
                // Returning here again keeps the ring game from starting on the same frame as the
                // logo.
                return;
            }

            //  トータルポイント表示
            if ( m_ProcessState == (int)STATE.TAP_GAME_TOTAL_POINT )
            {
                //  初回のみ表示
                if ( m_ProcessTimer <= 0 )
                {
                    // Every sprite from TRAINING_TAP_TOTAL_POINT_BG to
                    // TRAINING_TAP_TOTAL_POINT_POINT is shown and restarted once. The summary then
                    // stays on screen for 2.5 seconds before the count-up.
                    for ( int i = (int)eSpriteTable.TRAINING_TAP_TOTAL_POINT_BG; i <= (int)eSpriteTable.TRAINING_TAP_TOTAL_POINT_POINT; i++ )
                    {
                        m_Sprite[ i ].SetVisible( true );
                        m_Sprite[ i ].AnimPlay( 0 );
                        m_Sprite[ i ].AnimSample();
                    }
                }

                m_ProcessTimer  += Time.deltaTime;
                
                //  終了時
                if ( m_ProcessTimer >= 2.5f )
                {
                    m_ProcessTimer = 0;
                    // This branch has no return, so on the frame it advances the rest of the
                    // method still runs. The count-up state is first handled on the following
                    // frame.
                    m_ProcessState++;
                }
            }
            else if ( m_ProcessState == (int)STATE.TAP_GAME_CNT_UP )
            {
            //  この処理が終わったら、クリック演出へ入る
            //  ポイントをアップさせて魅せる
                //  初回
                if ( m_ProcessTimer <= 0 )
                {
                    // The tap points earned in the mini-game are moved into the running total a
                    // few at a time. 0.01 marks this setup as done.
                    m_CountUpNum    = m_TrainingTotalTapPoint;
                    m_ProcessTimer  = 0.01f;
                }

                //  カウントアップが終わってない
                if ( m_CountUpNum > 0 )
                {
                    //  タップ時は増加量アップ（実際の処理は情報を受け取ってから）
                    if ( Input.GetMouseButtonDown(0) )
                    {
                        // A tap moves everything that remains into the total at once. Otherwise 3
                        // points move per frame, so 20 tap points take 7 frames (six steps of 3,
                        // then 2). With a tap total of 0, nothing is moved and only the one-second
                        // wait below runs.
                        int     upVal               = m_CountUpNum;
                        m_CountUpNum                -= upVal;
                        m_TrainingTotalPushCount    += upVal;
                    }
                    else
                    {
                        int     upVal               = m_CountUpNum >= 3 ? 3 : m_CountUpNum;
                        m_CountUpNum                -= upVal;
                        m_TrainingTotalPushCount    += upVal;
                    }
                    
                    // The remaining and running numbers are redrawn together every frame, so their
                    // sum stays constant while the count-up runs.
                    m_Number[ (int)eNumberTable.DISCIPLINE_TRAINING_COUNT_DOWN ].ChangeDisp( m_CountUpNum );
                    m_Number[ (int)eNumberTable.DISCIPLINE_TRAINING_COUNT_UP ].ChangeDisp( m_TrainingTotalPushCount );
                }

                //  カウントアップが終わった
                if ( m_CountUpNum <= 0 )
                {
                    // After the last point has moved, the state holds for about one more second
                    // and returns early until then.
                    m_ProcessTimer  += Time.deltaTime;

                    //  終了時
                    if ( m_ProcessTimer <= 1.0f )
                    {
                        return;
                    }
                    m_ProcessTimer = 0;
                    // There is no return on this path, so the rest of the method continues on the
                    // frame the state becomes TAP_CLICK.
                    m_ProcessState++;
                }
            }
            //  クリックポイントを表示する
            else if ( m_ProcessState == (int)STATE.TAP_CLICK )
            {
                //  初回
                if ( m_ProcessTimer <= 0 )
                {
                    // This whole setup runs only on the first frame of TAP_CLICK, because the
                    // timer leaves zero at the end of it.
                    SkillInfoData   skill       = MonoSingleton<SkillInfo>.instance.GetData( m_SelectSkillID );
                    DateTime serverTime         = m_MainMenuGUI.GetServerTime();
                    // This is a rate from a limited-time table that depends on the skill and the
                    // server time. It scales the minimum bonus below.
                    float   upVal               = BattleConst.Get_Training_LimitedUp( true, m_SelectSkillID, serverTime );

                    int     bonus               = 0;
                    // The selected trainer and the skill's attack attribute go in as an int. The
                    // result is added to the base minimum before the limited-time rate is applied.
                    int     addRondomBonus      = BattleConst.Get_Training_AddRandomBonus( MonoSingleton<UserData>.instance.SelectTrainerID, (int)skill.AttackAttribute );
                    // The minimum bonus is a base value plus a random bonus that depends on the
                    // trainer and the attack attribute. It is then scaled by upVal and truncated.
                    int     minTotalPoint       = BattleConst.m_SkillDisciplineTraining_Min + addRondomBonus;

                    // Example: a base of 50 plus a bonus of 10 gives 60. At a rate of 1.5 that
                    // becomes 90. At a rate of 0 the minimum bonus is 0.
                    int     DownNum             = (int)( minTotalPoint * upVal );

                    // The running total already holds the skill's earlier points plus every
                    // mini-game point, so adding DownNum gives the total before rounding.
                    int     totalPoint          = m_TrainingTotalPushCount + DownNum;
                    // The result rate is rounded up to 0.1 percent: rate * 1000, ceiling, / 1000.
                    // Example: 201 of 700 is 0.28714, which becomes 287.14, then 288, then 0.288.
                    double  rate                = (double)totalPoint / (double)m_TrainingLevelUpCount;
                    double  roundVal            = rate * 100 * 10;
                    double  ceilVal             = System.Math.Ceiling( roundVal );
                    double  ceilVal2            = ceilVal / 1000.0;
                    // The level-up count is multiplied by the rounded rate to give the total that
                    // matches the displayed percentage. Example: 700 * 0.288 = 201.6, truncated to
                    // 201.
                    double  tmpLevelUpCount     = m_TrainingLevelUpCount * ceilVal2;
                    // The difference between that total and the actual one becomes the extra
                    // bonus. Because of rounding up and then truncating, it is usually 0 or a few
                    // points.
                    int     subVal              = (int)tmpLevelUpCount - totalPoint;
                    // The log records every step of the rounding, from the raw rate to the bonus,
                    // together with the rate and the skill id.
                    Debug.Log( "トータル連打数[" + totalPoint + " / " + m_TrainingLevelUpCount + "] 今回の結果後のレート[" + rate + "] 切り上げ計算[ *1000=" + roundVal + " -> 切り上げ=" + ceilVal + " -> /1000=" + ceilVal2 + "] 実際に設定したいトータル数[" + tmpLevelUpCount + "] 実際の数との差分[" + subVal + "] 最小ボーナス[" + DownNum + "] 期間限定の対象技の上昇率[" + upVal + "] 対象技[" + m_SelectSkillID + "]" );
                    // The rounding difference becomes the extra bonus, so the final total lands on
                    // the displayed tenth of a percent.
                    bonus                   = subVal;

                    // ceilVal / 10 is the new proficiency as a percentage with one decimal (288
                    // gives 28.8). The gain is that value minus the current DisciplinePoint.
                    double  val0        = ceilVal / 10.0;
                    // Example: a current proficiency of 28.5 with ceilVal 288 gives 28.8 - 28.5 =
                    // 0.3, which the finish request reports as the gain.
                    m_AddDisciplinePoint  = (float)val0 - skill.DisciplinePoint;
                    Debug.Log( "自力トレーニング結果（タイミング） : 経験値[" + skill.DisciplinePoint + " -> " + val0 + "] 差分[" + m_AddDisciplinePoint + "] 最小ボーナス[" + DownNum + "] 増加ボーナス[" + bonus + "]" );

                    // The amount to count up is the minimum bonus plus the rounding bonus. Both
                    // are added to m_TrainingTotalPushCount before the level-up check.
                    m_CountUpNum            = DownNum + bonus;
                    // As in the earlier count-up, 0.01 marks the setup as done while leaving the
                    // timer close to zero for the wait after the count.
                    m_ProcessTimer          = 0.01f;

                    m_Sprite[ (int)eSpriteTable.TRAINING_TAP_CLICK_POINT_BG ].SetVisible( true );
                    m_Number[ (int)eNumberTable.TRAINING_BONUS ].SetVisible( true );
                    // The bonus number is set only once, to the full bonus, while the running
                    // total below counts up through it.
                    m_Number[ (int)eNumberTable.TRAINING_BONUS ].ChangeDisp( m_CountUpNum );
                }

                //  カウントアップが終わってない
                if ( m_CountUpNum > 0 )
                {
                    //  タップ時は増加量アップ（実際の処理は情報を受け取ってから）
                    if ( Input.GetMouseButtonDown(0) )
                    {
                        // The transfer works as before: a tap moves the whole remainder, otherwise
                        // 3 points per frame. After it, m_TrainingTotalPushCount equals totalPoint
                        // + bonus.
                        int     upVal               = m_CountUpNum;
                        m_CountUpNum                -= upVal;
                        m_TrainingTotalPushCount    += upVal;
                    }
                    else
                    {
                        int     upVal               = m_CountUpNum >= 3 ? 3 : m_CountUpNum;
                        m_CountUpNum                -= upVal;
                        m_TrainingTotalPushCount    += upVal;
                    }
                    
                    m_Number[ (int)eNumberTable.DISCIPLINE_TRAINING_COUNT_UP ].ChangeDisp( m_TrainingTotalPushCount );
                }

                //  カウントアップが終わった
                if ( m_CountUpNum <= 0 )
                {
                    // The wait starts only once the count is done. Unlike the previous count-up it
                    // waits strictly more than one second, and it always returns.
                    m_ProcessTimer  += Time.deltaTime;

                    //  終了時
                    if ( m_ProcessTimer > 1.0f )
                    {
                        m_ProcessTimer = 0;
                        m_ProcessState++;
                    }
                }

                return;
            }
            else if ( m_ProcessState == (int)STATE.RESULT2FINISH )
            {
                //  結果から終了解析までのリクエスト
                if ( m_ProcessTimer <= 0 )
                {
                    // The request is sent only on the first frame, because the timer is then set
                    // to 0.01. Every later frame only polls for the result.
                    ChangePhase( ePhase.COMMUNICATION_TRAINING_SKILL );
                    m_ProcessTimer = 0.01f;
                }

                //  終わったかなー？
                MenuServerDataMan.SkillDisciplineParam      pData   = MenuServerDataMan.GetComponent().GetSkillDisciplineData();
                // Nothing below runs until the server result is flagged enabled, so the costs are
                // deducted only after a response.
                if ( pData != null && pData.m_Enable == true )
                {
                    m_ProcessTimer  = 0;
                    // FINISH is not handled by any branch in this method, so once it is set, later
                    // calls take no further part in the timing flow here.
                    m_ProcessState  = (int)STATE.FINISH;

                    Debug.Log( "結果遷移 : トータル自分[" + m_TrainingTotalPushCount + "] トータル必要[" + m_TrainingLevelUpCount + "] 前回Lv[" + pData.m_SkillBeforeDiscipline + "] 今回Lv[" + pData.m_SkillAfterDiscipline + "]" );
                    //  ユーザーの持ち物を減らす
                    MonoSingleton<UserData>.instance.ActionPoint    -= m_TrainingNeedAP;
                    m_ProcessPlayAnimeStart = true;
                    m_ProcessPlayAnimeEnd   = false;
                    // These flags are set before either effect is chosen, so both the level-up
                    // effect and the finish effect start from the same play state.
                    m_ProcessClearDraw      = false;

                    //  レベルupしたかチェック、ターンした回数とレベルupに必要な合計数で判定
                    if ( m_TrainingTotalPushCount >= m_TrainingLevelUpCount
                    || pData.m_SkillBeforeDiscipline < pData.m_SkillAfterDiscipline )
                    {
                        //  暗転開始演出があるので、文言表示を消す
                        for ( int i = (int)eSpriteTable.TRAINING_TAP_TOTAL_POINT_BG; i <= (int)eSpriteTable.TRAINING_TAP_TOTAL_POINT_POINT; i++ )
                        {
                            // The total-point sprites are deactivated rather than just hidden, so
                            // they stay off behind the dim-in of the level-up effect.
                            m_Sprite[ i ].gameObject.SetActive( false );
                        }

                        //  描画制御に入ったら、この時点で描画を止める（演出終了の命令待ちになる）
                        SetDrawWaitEffect( eProcess.LEVEL_UP_SKILL_START );
                        // The level-up is taken either when the client total has reached the
                        // requirement or when the server reports a higher discipline than before.
                        // Either condition is enough.
                        MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_002 );
                    }
                    else
                    {
                        //  終了にさせる、終了後すぐにメニュー遷移させるのでこの時点で演出を止めさせました
                        SetDrawWaitEffect( eProcess.FINISH_TRAINING );

                        //  DecIDを送ると終了演出を再生しないので直接送ることにしました
                        MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

                        // The non-level-up path dims the screen straight away and plays the menu
                        // sound directly instead of through the finish effect.
                        SetVisibleBlack( true );
                    }
                }

                return;
            }

            //  トータルポイント未到達時も、終了モーションの後で結果のカウントアップへ進みます
            //  タップ回数が尽きたので終了を待つ
            if (m_ProcessState >= (int)STATE.TIMING_FAILED_FINISH)
            {
                // After the last tap (or a miss) the closing motion plays out, then the result
                // count-ups start.
                if ( m_ProcessState == (int)STATE.TIMING_FAILED_FINISH )
                {
                    m_ProcessTimer += Time.deltaTime;
                    if ( m_ProcessTimer >= 1.5f )
                    {
                        m_ProcessTimer = 0;
                        // After 1.5 seconds the flow goes back to the total-point summary, which
                        // then leads to the two count-ups. This applies whether the game ended on
                        // a miss or on the last tap.
                        m_ProcessState = (int)STATE.TAP_GAME_TOTAL_POINT;
                    }
                }
                // m_TimingFailedFinish skips the slowdown after a miss, which already set speed 1
                // and played the closing motion.
                if ( m_TimingFailedFinish == false &&
                    m_PlayerController[ 0 ].IsCommon() == false &&
                    m_PlayerController[ 0 ].IsTraining() == false &&
                    m_PlayerController[ 0 ].IsSkill() == false )
                {
                    //  スピードを落としていきます
                    m_PlayAnimeSpeed *= 0.8f;
                    //  下限させとく
                    if ( m_PlayAnimeSpeed < INIT_TIMING_ANIM_SPEED )
                    {
                        // Each time the motion ends, the speed is scaled by 0.8 and held at the
                        // timing base speed. Example: 2.0 becomes 1.6, then 1.28, and so on until
                        // the floor is reached.
                        m_PlayAnimeSpeed = INIT_TIMING_ANIM_SPEED;
                    }

                    //  再生速度を変える
                    m_PlayerController[ 0 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                    m_PlayerController[ 1 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                    SetRopeAnimationSpeed( m_PlayAnimeSpeed );
                    SetCameraAnimationSpeed( m_PlayAnimeSpeed );

                    //  訓練演出が終了したら再生を終了させます
                    MenuServerDataMan.eTrainingKind    type   = m_TrainingKind;
                    //  再生
                    PlayTrainingAnimation( type );
                }
                // Returning here keeps the ring code below from running again after the mini-game
                // has ended.
                return;
            }

        //  タイミング判定（スタートと同じタイミングで開始）
        //  物体の移動
            if ( m_TimingPush == false )
            {
                //  リングの縮小
                m_TimingRingScale -= Time.deltaTime * m_TimingRingScaleSpeed;
                //  何回ならしたら、最小まで縮みました
                if ( m_TimingRingScale < 0 )
                {
                    // The ring shrinks by speed times seconds, so at speed 1.0 a full ring reaches
                    // 0 in one second. It then wraps back to 1.0 and plays a sound.
                    m_TimingRingScale = 1.0f;
                    MonoSingleton<GameSeMan>.instance.BattleSkillPlay( GameSeMan.eBattleSkillNum.SE_BS_019 );
                }
                // The scale is applied every frame until a tap is accepted. After that
                // m_TimingPush stops both the shrink and further taps until the motion ends.
                m_Sprite[ (int)eSpriteTable.TRAINING_GAME_RING_IN ].SetScale( m_TimingRingScale, m_TimingRingScale );

            //  処理の判定
                //  タップ判定
                if ( Input.GetMouseButtonDown(0) )
                {
                    //  スクリーン座標
                    Vector3 pos = new Vector3( Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0 );

                    //  判定にくるまで、タップはできない
                    if ( m_Sprite[ 79 ].IsInside( pos.x, pos.y ) == true )
                    {
                        //  判定にくるまで、タップはできない、他の処理をブロックさせる
                        m_TimingPush    = true;

                        // Input.mousePosition counts y from the bottom of the screen. The y value
                        // was flipped to count from the top before sprite 79 was hit-tested.
                        Debug.Log("タイミング押下 : 残りタップ回数[" + m_TrainingRestTapCount + "] リングスケール[" + m_TimingRingScale + "] リング速度[" + m_TimingRingScaleSpeed + "] アニメ速度[" + m_PlayAnimeSpeed + "] 今回リングスケール[" + m_TimingResult + "] トータル獲得ポイント[" + m_TrainingTotalTapPoint + "] モーション再生回数[" + m_TrainingNowMotionCount + "]" );
                        //  リングのスケールを見て判定を行う
                        if ( m_TimingRingScale >= 0.5f )
                        {
                            // Example: a tap at scale 0.3 gives a GOOD, at 0.1 a PERFECT, and at
                            // 0.6 a MISS.
                            m_TimingResult  = eTimingResult.MISS;
                        }
                        else if ( m_TimingRingScale >= 0.15f )
                        {
                            m_TimingResult  = eTimingResult.GOOD;
                        }
                        else
                        {
                            m_TimingResult  = eTimingResult.PERFECT;
                        }

                        //  選択した判定を表示させる
                        int     spriteID    = (int)eSpriteTable.TRAINING_GAME_RING_MISS + (int)m_TimingResult;
                        // The sprite id is the MISS sprite plus the result's int value. This
                        // assumes MISS converts to 0 and that GOOD and PERFECT follow in the same
                        // order as their sprites.
                        m_Sprite[ spriteID ].SetVisible( true );

                        //  タップしたので小さくなるリングは初期化
                        m_Sprite[ (int)eSpriteTable.TRAINING_GAME_RING_IN ].SetVisible( false );
                        for ( int i = 82; i <= 83; i++ )
                        {
                            // The ring and the guide are hidden together, so nothing moves until
                            // the next round shows them again.
                            m_Sprite[ i ].SetVisible( false );
                        }
                    }
                }
            }

        //  モーションが終了したタイミング（基本的にモーション中はタップ判定を行いません）
        //  ミニゲームの終了も兼ねています
            if ( m_PlayerController[ 0 ].IsCommon() == false &&
                m_PlayerController[ 0 ].IsTraining() == false &&
                m_PlayerController[ 0 ].IsSkill() == false )
            {
                //  得点や情報の送信はここでおこなわれます
                ++m_TrainingNowMotionCount;

                //  タイミング訓練の敲きなので、終了させる
                if ( m_TimingPush == false )
                {
                    // This branch runs when no accepted tap happened during a whole motion. It
                    // ends the mini-game right away without using a tap or adding points.
                    Debug.Log("ミニゲーム終了（タイミング非押下） : 残りタップ回数[" + m_TrainingRestTapCount + "] リング速度[" + m_TimingRingScaleSpeed + "] アニメ速度[" + m_PlayAnimeSpeed + "] 今回リングスケール[" + m_TimingResult + "] トータル獲得ポイント[" + m_TrainingTotalTapPoint + "] モーション再生回数[" + m_TrainingNowMotionCount + "]" );
                    //  クリックがなかったことにする
                    m_TimingResult  = eTimingResult.MISS;
                    int     spriteID    = (int)eSpriteTable.TRAINING_GAME_RING_MISS + (int)m_TimingResult;
                    m_Sprite[ spriteID ].SetVisible( true );

                    //  アニメーションを最大に
                    m_TimingRingScaleSpeed  = INIT_TIMING_RING_SPEED;
                    // The ring speed goes back to its starting value and the animation speed to 1.
                    // The rope is set to 0 on this path.
                    m_PlayAnimeSpeed        = 1;

                    //  再生速度を変える
                    m_PlayerController[ 0 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                    m_PlayerController[ 1 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                    SetRopeAnimationSpeed( 0 );
                    SetCameraAnimationSpeed( m_PlayAnimeSpeed );

                    //  訓練演出
                    m_PlayerController[ 0 ].TrainingPlay( BattleConst.eTrainingAnim.MAX );
                    // The eTrainingAnim.MAX motion is played on player 0 and on the camera for the
                    // ending.
                    PlayTrainingCameraAnimation( BattleConst.eTrainingAnim.MAX );

                    MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_001 );

                    m_TrainingPlayCount++;
                    m_TimingFailedFinish    = true;
                    m_ProcessState          = (int)STATE.TIMING_FAILED_FINISH;
                    // m_TimingFailedFinish makes the finishing state skip its slowdown, so this
                    // ending motion is not replaced.
                    return;
                }

                //  残りタップ回数を減らす
                --m_TrainingRestTapCount;
                // Animation 0 on sprite 80 closes the icon, and m_TimingNumberAnimation 1 tells
                // the code at the top to swap in the new count after that.
                m_Sprite[ 80 ].AnimPlay( 0 );
                m_TimingNumberAnimation = 1;

                //  判定各にポイントとアニメスピードを変える
                switch( (eTimingResult)m_TimingResult )
                {
                    case eTimingResult.MISS:
                        // A tapped MISS uses up one of the remaining taps before ending the
                        // mini-game the same way as no tap at all.
                        Debug.Log("ミニゲーム終了（タイミング失敗） : 残りタップ回数[" + m_TrainingRestTapCount + "] リング速度[" + m_TimingRingScaleSpeed + "] アニメ速度[" + m_PlayAnimeSpeed + "] 今回リングスケール[" + m_TimingResult + "] トータル獲得ポイント[" + m_TrainingTotalTapPoint + "] モーション再生回数[" + m_TrainingNowMotionCount + "]" );
                        m_TimingRingScaleSpeed  = INIT_TIMING_RING_SPEED;
                        m_PlayAnimeSpeed        = 1;

                        //  再生速度を変える
                        m_PlayerController[ 0 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                        m_PlayerController[ 1 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                        SetRopeAnimationSpeed( 0 );
                        SetCameraAnimationSpeed( m_PlayAnimeSpeed );

                        //  訓練演出
                        m_PlayerController[ 0 ].TrainingPlay( BattleConst.eTrainingAnim.MAX );
                        PlayTrainingCameraAnimation( BattleConst.eTrainingAnim.MAX );

                        MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_001 );

                        m_TrainingPlayCount++;

                        m_TimingFailedFinish        = true;
                        m_ProcessState              = (int)STATE.TIMING_FAILED_FINISH;
                        return;

                    case eTimingResult.GOOD:
                        // Ring speed compounds with each hit, so later hits are both harder and
                        // worth more.
                        m_TimingRingScaleSpeed  *= 1.1f;
                        // A GOOD keeps the animation speed unchanged, while a PERFECT speeds it up
                        // by 15 percent.
                        m_PlayAnimeSpeed        *= 1.0f;

                        // Points are 8 times the ring speed after the increase, truncated. From a
                        // speed of 1.0, a GOOD makes it 1.1 and scores 8; a PERFECT makes it 1.3
                        // and scores 10.
                        m_TrainingNowTapPoint   = (int)(8.0f * m_TimingRingScaleSpeed);
                        break;
                    case eTimingResult.PERFECT:
                        m_TimingRingScaleSpeed  *= 1.3f;
                        m_PlayAnimeSpeed        *= 1.15f;

                        // Example: two PERFECTs in a row raise the speed from 1.0 to 1.3 and then
                        // 1.69, scoring 10 and then 13 points.
                        m_TrainingNowTapPoint   = (int)(8.0f * m_TimingRingScaleSpeed);
                        break;
                }

                //  押した結果でトータルを増やす
                m_TrainingTotalTapPoint += m_TrainingNowTapPoint;
                // The mini-game total shows each hit right away, before the result count-ups move
                // it into the running total.
                m_Number[ 7 ].ChangeDisp( m_TrainingTotalTapPoint );

                //  判定表示の初期化
                for ( int i = (int)eSpriteTable.TRAINING_GAME_RING_MISS; i <= (int)eSpriteTable.TRAINING_GAME_RING_PERFECT; i++ )
                {
                    // Every judgement sprite from MISS to PERFECT is hidden, so only the next
                    // round's result is shown.
                    m_Sprite[ i ].SetVisible( false );
                }

                //  タイミング訓練再生
                MenuServerDataMan.eTrainingKind    type   = m_TrainingKind;
                // The next motion uses m_TrainingKind, not GetSkillTraining as on the first play.
                PlayTrainingAnimation( type );

            //  ミニゲーム終了  
                //  残りタップ回数が尽きたので終了
                if ( m_TrainingRestTapCount <= 0 )
                {
                    m_PlayAnimeSpeed *= 0.8f;
                    //  下限させとく
                    if ( m_PlayAnimeSpeed < INIT_TIMING_ANIM_SPEED )
                    {
                        // After the last tap the motion slows, from 1.15 to 0.92 for example, but
                        // never goes below the timing base speed.
                        m_PlayAnimeSpeed = INIT_TIMING_ANIM_SPEED;
                    }

                    //  再生速度を変える
                    m_PlayerController[ 0 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                    m_PlayerController[ 1 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                    SetRopeAnimationSpeed( m_PlayAnimeSpeed );
                    SetCameraAnimationSpeed( m_PlayAnimeSpeed );

                    //  訓練演出が終了したら再生を終了させます
                    
                    MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_001 );

                    m_TrainingPlayCount++;
                    Debug.Log("ミニゲーム終了（タイミング完了） : 残りタップ回数[" + m_TrainingRestTapCount + "] リング速度[" + m_TimingRingScaleSpeed + "] アニメ速度[" + m_PlayAnimeSpeed + "] 今回リングスケール[" + m_TimingResult + "] トータル獲得ポイント[" + m_TrainingTotalTapPoint + "] モーション再生回数[" + m_TrainingNowMotionCount + "]" );
                    // This does not set m_TimingFailedFinish, so the finishing state keeps slowing
                    // each later motion, while the MISS paths skip that step.
                    m_ProcessState = (int)STATE.TIMING_FAILED_FINISH;
                    return;
                }

                //  再生速度を変える
                m_PlayerController[ 0 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                m_PlayerController[ 1 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                SetRopeAnimationSpeed( m_PlayAnimeSpeed );
                // The new speed is applied before the next round, so a PERFECT shortens every
                // motion that follows.
                SetCameraAnimationSpeed( m_PlayAnimeSpeed );

                //  ランダムで判定サークルの大きさを変える
                m_TimingRingScale       = UnityEngine.Random.Range( 0.3f, 1.0f );
                m_TimingPush            = false;
                m_Sprite[ (int)eSpriteTable.TRAINING_GAME_RING_IN ].SetScale( m_TimingRingScale, m_TimingRingScale );
                m_Sprite[ (int)eSpriteTable.TRAINING_GAME_RING_IN ].SetVisible( true );
                // The guide sprites are shown and replayed here, the same way as when START_FIRST
                // ends.
                for ( int i = 82; i <= 83; i++ )
                {
                    m_Sprite[ i ].SetVisible( true );
                    //  再生
                    m_Sprite[ i ].AnimPlay( 0 );
                    m_Sprite[ i ].AnimSample();
                }
            }
        }
    }


    //  訓練中（特殊訓練）
    void    UpdateSpecialTraining()
    {
        //  連打訓練の処理中のタップ禁止
        m_DisableInputPhase = true;

    //  トレーニング開始演出
        if ( m_InitProcess == false )
        {
            //  訓練
            {
                // The special mode keeps no tap points or threshold here. The level-up is decided
                // only by the discipline values that the server returns.
                m_RefereeVoiceType = 0;

                //  各変数の初期化
                //  技訓練
                m_TrainingNowPushCount  = 0;
                m_TrainingTotalPushCount= 0;
                m_TrainingLevelUpCount  = 0;
                m_TrainingNowMotionCount= 1;
                m_GameTime              = 0;
                m_OldGameTime           = -1;
                m_CheckPushTimer        = 0;
                m_CheckPushCount        = 0;
                // Unlike the timing mode, the motion starts at normal speed 1.0 right away, with
                // no frozen first frames.
                m_PlayAnimeSpeed        = 1.0f;
                m_RequestStop           = false;

                m_AddDisciplinePoint        = 0;
                m_AddBattleNumTrainingNJG   = 0;

                m_CountUpNum            = 0;
                m_FinishTraining        = false;

                // m_LevelUpSkillDisp is cleared here, and later it is set only when the server
                // reports no discipline gain.
                m_LevelUpSkillDisp      = false;

                //  技訓練
            //  連打
                MenuServerDataMan.eTrainingKind  type   = GetSkillTraining( m_SelectSkillID );
                // The training motion is chosen from the selected skill through GetSkillTraining.
                PlayTrainingAnimation( type );

            //  アニメーション
                //  再生速度を変える
                m_PlayerController[ 0 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                m_PlayerController[ 1 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                SetRopeAnimationSpeed( m_PlayAnimeSpeed );
                SetCameraAnimationSpeed( m_PlayAnimeSpeed );

            //  カメラを少し下げる
                Vector3 Rotate  = new Vector3( 0, -90.0f, 0 );
                // The 3D camera and the effect camera are placed at the origin and rotated -90
                // degrees about Y, the same as in the timing mode.
                Camera  cam     = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );
                cam.gameObject.transform.localPosition   = new Vector3( 0, 0, 0 );
                cam.gameObject.transform.localRotation   = Quaternion.Euler(Rotate);
                Camera  cam2    = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_EFFECT );
                cam2.gameObject.transform.localPosition  = new Vector3( 0, 0, 0 );
                cam2.gameObject.transform.localRotation  = Quaternion.Euler(Rotate);
            }

            //  演出用のステート情報の初期化
            m_ProcessTimer  = 0;
            m_ProcessState  = (int)STATE.FADE_START;
            if ( m_RetryTraining == true )
            {   //  リトライ
                // A retry skips the fade and goes straight to tapping.
                m_ProcessState      = (int)STATE.SPECIAL_TAP;
                // The flag is cleared here, so only the start right after a retry request skips
                // the fade.
                m_RetryTraining     = false;
            }

            m_InitProcess = true;
        }
        else if ( m_ProcessState == (int)STATE.FADE_START )
        {
            //  始まりの暗転待ち
            if (MonoSingleton<FadeScreen>.instance.FadeIn() == false)
            {
                return;
            }
            m_ProcessTimer = 0;
            // There is no return after this, but the else-if chain ends here, so tapping starts on
            // the next frame with the timer at 0.
            m_ProcessState = (int)STATE.SPECIAL_TAP;
        }
        //  演出ステート
        //  アニメを目で確認しやすいようにするためカットしてます
        //  終了に入る
        else if ( m_ProcessState == (int)STATE.RESULT )
        {
            //  初回
            if ( m_ProcessTimer <= 0 )
            {
                //  点滅を止めとく
                for ( int i = (int)eSpriteTable.TRAINING_TAP_COUNT_0; i <= (int)eSpriteTable.TRAINING_TAP_COUNT_3; i++ )
                {
                    // Animation 0 is stopped on every tap-count sprite from TRAINING_TAP_COUNT_0
                    // to TRAINING_TAP_COUNT_3 as the result begins.
                    m_Sprite[ i ].AnimStop( 0 );
                }

                DateTime serverTime         = m_MainMenuGUI.GetServerTime();
                // The first argument is false here and true in the timing mode, so the two modes
                // read the limited-time rate differently.
                float   upVal               = BattleConst.Get_Training_LimitedUp( false, m_SelectSkillID, serverTime );
                // Matches counted as experience are the base count times the limited-time rate,
                // truncated. For example, a base of 3 at a rate of 1.5 gives 4.
                m_AddBattleNumTrainingNJG   = (int)( BattleConst.m_SkillDisciplineTraining_NJGGameNum * upVal );
                Debug.Log( "特殊トレーニング結果 : 経験値として足される試合数[" + m_AddBattleNumTrainingNJG + "] ベース[" + BattleConst.m_SkillDisciplineTraining_NJGGameNum + "] 技[" + m_SelectSkillID + "] 期間限定の対象技の上昇率[" + upVal + "]" );
            }

            //  終了時
            m_ProcessTimer      = 0;
            // RESULT lasts a single frame, because its setup always runs once and the state then
            // moves on to the server request.
            m_ProcessState      = (int)STATE.RESULT2FINISH;
        }
        //  演出ステート
        //  サーバからの情報で終了させる
        else if ( m_ProcessState == (int)STATE.RESULT2FINISH )
        {
            //  結果から終了解析までのリクエスト
            if ( m_ProcessTimer <= 0 )
            {
                // Sent once. Later frames poll until the server marks the data enabled.
                ChangePhase( ePhase.COMMUNICATION_TRAINING_SKILL );
                m_ProcessTimer = 0.01f;
            }

            //  終わったかなー？
            MenuServerDataMan.SkillDisciplineParam      pData   = MenuServerDataMan.GetComponent().GetSkillDisciplineData();
            if ( pData != null && pData.m_Enable == true )
            {
                m_ProcessTimer  = 0;
                // As in the timing mode, FINISH ends this method's part. No branch below handles
                // it, so it falls into the tap branch's else.
                m_ProcessState  = (int)STATE.FINISH;

                //  ユーザーの持ち物を減らす
                MonoSingleton<UserData>.instance.ActionPoint    -= m_TrainingNeedAP;
                // The special mode costs both action points and special money, and both are
                // deducted only after the server result has arrived.
                MonoSingleton<UserData>.instance.SpecialMoney   -= m_TrainingNeedNJG;
                
                for ( int i = 89; i <= 93; i++ )
                {
                    // Sprites 89 to 93 are deactivated, including sprite 93, whose animation 0
                    // acted as the time limit.
                    m_Sprite[ i ].gameObject.SetActive( false );
                }
                m_ProcessPlayAnimeStart = true;
                m_ProcessPlayAnimeEnd   = false;
                m_ProcessClearDraw      = false;

                //  レベルupしたかチェック
                if ( pData.m_SkillBeforeDiscipline < pData.m_SkillAfterDiscipline )
                {
                    // Only the server's before and after discipline decide a level-up here. There
                    // is no client-side total to compare.
                    SetDrawWaitEffect( eProcess.LEVEL_UP_SKILL_START );
                    MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_002 );
                }
                else
                {
                    //  終了にさせる、終了後すぐにメニュー遷移させるのでこの時点で演出を止めさせました

                    //  描画制御に入ったら、この時点で描画を止める（演出終了の命令待ちになる）
                    SetDrawWaitEffect( eProcess.LEVEL_UP_SKILL );
                    // Unlike the timing mode, the no-level-up path here waits on LEVEL_UP_SKILL
                    // and sets m_LevelUpSkillDisp, before dimming and playing the menu sound
                    // directly.
                    m_LevelUpSkillDisp  = true;

                    //  DecIDを送ると終了演出を再生しないので直接送ることにしました
                    MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

                    SetVisibleBlack( true );
                }
            }

            return;
        }
        //  訓練
        else
        {
            // This branch runs both for SPECIAL_TAP and for FINISH, because neither matches the
            // earlier conditions.
            m_ProcessTimer  += Time.deltaTime;

            //  最小タップ時間に達してないので、終了はチェックしない
            if ( m_ProcessTimer < 0.5f )
            {
                // For the first 0.5 seconds nothing is checked, neither taps nor the motion replay
                // below, so a tap in that window is ignored.
                return;
            }

            //  次の演出へ
            {
                //  タップ時か制限時間終了時
                if ( Input.GetMouseButtonDown(0) == true )
                {
                    // A tap ends the training on the spot and moves to RESULT. The play count
                    // rises the same way as when the time runs out.
                    ++m_TrainingPlayCount;
                    m_ProcessState  = (int)STATE.RESULT;
                    m_ProcessTimer  = 0;
                    return;
                }

                //  回数時間終了
                //  アニメの終了から判定をとる
                if ( m_Sprite[ 93 ].IsAnim( 0 ) == false )
                {
                    ++m_TrainingPlayCount;
                    m_ProcessState  = (int)STATE.RESULT;
                    m_ProcessTimer  = 0;
                    return;
                }
            }

            // The training motion is replayed each time it ends, until a tap or the time limit
            // moves to RESULT.
            if ( m_PlayerController[ 0 ].IsCommon() == false &&
                m_PlayerController[ 0 ].IsTraining() == false &&
                m_PlayerController[ 0 ].IsSkill() == false )
            {
                // m_TrainingNowMotionCount counts the motions in the special mode too, starting
                // from 1.
                ++m_TrainingNowMotionCount;

                //  特殊訓練再生
                {
                    MenuServerDataMan.eTrainingKind  type   = m_TrainingKind;
                    PlayTrainingAnimation( type );

                    //  終了
                    if ( m_RequestStop == true )
                    {
                        // A stop request freezes both players, the rope and the camera at speed 0.
                        // The flag is cleared so the request takes effect once.
                        m_PlayAnimeSpeed = 0;

                        //  再生速度を変える
                        m_PlayerController[ 0 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                        m_PlayerController[ 1 ].SetAnimationPlaySpeed( m_PlayAnimeSpeed );
                        SetRopeAnimationSpeed( m_PlayAnimeSpeed );
                        SetCameraAnimationSpeed( m_PlayAnimeSpeed );

                        m_RequestStop = false;
                    }
                }
            }
        }
    }
}
