/*
 * Runs one frame of the tap-to-train minigame as a state machine keyed on m_ProcessState, with
 * m_ProcessTimer used both as a per-state clock and, when it is zero or less, as a "first frame of
 * this state" flag. The first call only sets everything up: target counts from the skill's
 * discipline points, the counters, the time display, the motion, frozen animation speeds and the
 * cameras. Later calls go through a fade-in, a three-step count-in, a start cue, then the timed
 * tapping phase. After that come the result banner, two count-up transfers into the running total
 * and a wait for server data that picks the level-up or finish effect. Any m_ProcessState value
 * not matched by an explicit branch, such as the 5 set after the start cue, falls through to the
 * tapping block at the end.
 */
using UnityEngine;
using Network;
using SpriteControl;
using System;

/// <summary>
/// ミニゲーム
/// </summary>
public partial class Training : MonoBehaviour
{
	//---------------------------------------------------------------------.
	/// <summary>
	/// ミニゲーム進行処理
	/// </summary>
	private void UpdatePlayTraining()
	{
		// 処理レベル1
		m_DisableInputPhase = true;

		// 初期処理
		if (!m_InitProcess)
		{
			SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(m_SelectSkillID);
			// A rate of zero or less is replaced by 1.0 so the division into nextLevel below never
			// divides by zero or gives a negative target.
			float addEnhanceData = MenuServerDataMan.GetComponent().GetSkillAddEnhanceData(skillInfoData.SkillRange, skillInfoData.Discipline);
			if (addEnhanceData <= 0.0f)
			{
				addEnhanceData = 1.0f;
			}
			// nextLevel is the number of taps for a full level and totalCount is the share already
			// earned. For instance, if denom came to 1000 and the rate were 2.0, nextLevel is 500;
			// with DisciplinePoint 40, needRate is 0.4 and totalCount is 200. Both are truncated
			// to int when stored.
			float denom = BattleConst.m_SkillDisciplineTraining_Denom * 100.0f;
			float needRate = skillInfoData.DisciplinePoint / 100.0f;
			float nextLevel = denom / addEnhanceData;
			float totalCount = nextLevel * needRate;

			m_RefereeVoiceType = 0;
            m_TrainingNowPushCount = 0;
            // The running total starts at the progress already owned, not at zero, so later
            // count-ups add on top of the existing discipline points.
            m_TrainingTotalPushCount = (int)totalCount;
            m_TrainingLevelUpCount = (int)nextLevel;
            m_TrainingNowMotionCount = 1;
            m_GameTime = 0.0f;
            // -1 never matches the first truncated game time of 0, so the tapping block redraws
            // the time display on its first frame.
            m_OldGameTime = -1;
            m_CheckPushTimer = 0.0f;
            m_CheckPushCount = 0;
            // Speed 0 keeps the player, enemy, rope and camera animations frozen until taps raise
            // it in the tapping block.
            m_PlayAnimeSpeed = 0.0f;
            m_RequestStop = false;
			m_AddDisciplinePoint = 0.0f;
			m_AddBattleNumTrainingNJG = 0.0f;
			m_CountUpNum = 0;
			m_FinishTraining = false;
			m_LevelUpSkillDisp = false;
			// The process that started this minigame is kept in m_TrainingProcess.
			m_TrainingProcess = m_Process;

            // 数字表示初期化
            m_Number[(int)TrainingSpriteTable.eNumber.COUNT_NOW].ChangeDisp(m_TrainingNowPushCount);	// 現在の回数
            m_Number[(int)TrainingSpriteTable.eNumber.COUNT_TOTAL].ChangeDisp(m_TrainingTotalPushCount);	// レベルアップまでの合計回数
            m_Number[(int)TrainingSpriteTable.eNumber.COUNT_LEVEL_UP].ChangeDisp(m_TrainingLevelUpCount);	// レベルアップまでの必要回数

            // 経過時間
            int restTime = (MINI_GAME_TIME - (int)(m_GameTime)) % 60;
            // MINI_GAME_TIME minus elapsed whole seconds is split into a seconds part (remainder
            // of 60) and a minutes part.
            m_Number[(int)TrainingSpriteTable.eNumber.GAME_REST_SECOND_2].ChangeDisp(restTime);
            m_Number[(int)TrainingSpriteTable.eNumber.GAME_REST_SECOND_2].ChangePattern((int)TrainingSpriteTable.ePatternType.SECOND);
            int restMinutes = (MINI_GAME_TIME - (int)(m_GameTime)) / 60;
            m_Number[(int)TrainingSpriteTable.eNumber.GAME_REST_SECOND_1].ChangeDisp(restMinutes);
            m_Number[(int)TrainingSpriteTable.eNumber.GAME_REST_SECOND_1].ChangePattern((int)TrainingSpriteTable.ePatternType.SECOND);

            // 新しい時間表示
            m_Sprite[(int)TrainingSpriteTable.eSprite.GAME_REST_TIME].ChangeSpriteTexture("Ui/Textures/Training/training_1", "training_time_00.png");

            // Row 0 holds the normal digit textures and row 1 the alternate set, each indexed by a
            // digit 0 to 9.
            string[,] countSprite = {
                {
                    "training_time_0.png", "training_time_1.png", "training_time_2.png", "training_time_3.png", "training_time_4.png", "training_time_5.png", "training_time_6.png", "training_time_7.png", "training_time_8.png", "training_time_9.png"
                    },
                {
                    "training_time2_0.png", "training_time2_1.png", "training_time2_2.png", "training_time2_3.png", "training_time2_4.png", "training_time2_5.png", "training_time2_6.png", "training_time2_7.png", "training_time2_8.png", "training_time2_9.png"
		            }
            };

            int one = restTime % 10;
            int two = restTime / 10 % 10;
            // one and two are the ones and tens digits of the seconds; the alternate row is used
            // once three or fewer seconds remain.
            int count = restTime <= 3 ? 1 : 0;

            m_Sprite[(int)TrainingSpriteTable.eSprite.NUMBER_1].ChangeSpriteTexture("Ui/Textures/Training/training_1", countSprite[count,one]);
            m_Sprite[(int)TrainingSpriteTable.eSprite.NUMBER_2].ChangeSpriteTexture("Ui/Textures/Training/training_1", countSprite[count,two]);

			// スキルの種類ごとのモーションを再生させる
			MenuServerDataMan.eTrainingKind kind = GetSkillTraining(m_SelectSkillID);
            // The motion starts here, but at the zero speed set just below, so it stays still
            // until tapping begins.
            PlayTrainingAnimation(kind);    // モーション再生

            // Player, enemy, rope and camera animations all share m_PlayAnimeSpeed, so they stay
            // in step whenever it changes.
            m_PlayerController[(int)Battler.eBattler.PLAYER].SetAnimationPlaySpeed(m_PlayAnimeSpeed);
            m_PlayerController[(int)Battler.eBattler.ENEMY].SetAnimationPlaySpeed(m_PlayAnimeSpeed);

            SetRopeAnimationSpeed(m_PlayAnimeSpeed);            // ロープのアニメーションの再生速度設定
            SetCameraAnimationSpeed(m_PlayAnimeSpeed);          // カメラのアニメーションの再生速度設定

            // Rot
            Vector3 rot = new Vector3(0.0f, 0.0f - 90.0f, 0.0f);

			// カメラの向きを確定
			var camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
            // Both the 3D camera and the effect camera are reset to their local origin and turned
            // -90 degrees about Y, so effects line up with the scene.
            camera.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            camera.gameObject.transform.localRotation = Quaternion.Euler(rot);

			// カメラの向きを確定
			var EffCamera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_EFFECT);
            EffCamera.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            EffCamera.gameObject.transform.localRotation = Quaternion.Euler(rot);

            // The zeroed timer makes the next state treat its next frame as its first.
            m_ProcessTimer = 0.0f;
            m_ProcessState = 0;

			// A retry skips the fade-in state and goes straight to the count-in.
			if ( m_RetryTraining )
			{
				m_ProcessState = 1;
				m_RetryTraining = false;
			}

            // Setting the flag here keeps the setup from running again, and returning means states
            // start on the next frame.
            m_InitProcess = true;
            return;

        }

        // 処理レベル2
        if (m_ProcessState == 0)
        {
            // This state is left only once FadeIn returns true; until then each frame returns
            // early.
            if (false == MonoSingleton<FadeScreen>.instance.FadeIn()) { return; }

            m_ProcessTimer = 0.0f;
            m_ProcessState = 1;
            return;
        }

        // 処理レベル3
        if (1 <= m_ProcessState && m_ProcessState <= 3)
        {
            // States 1, 2 and 3 map to step 0, 1 and 2, which choose sprite 2, 3 or 4, the voice
            // COUNT_3, COUNT_2 or COUNT_1, and the wait of 1.0, 1.0 or 0.7 seconds.
            int state = m_ProcessState - 1;
            if (m_ProcessTimer <= 0.0f)
            {
                int idx = 2 + state;
                m_Sprite[idx].SetVisible(true);
                m_Sprite[idx].AnimPlay((int)TrainingSpriteTable.eAnimeID.PLAY);
                m_Sprite[idx].AnimSample();

                // 演出前のカウントSE再生
                GameVoiceMan.eBattle_Referee_VoiceNum[] se_num = { GameVoiceMan.eBattle_Referee_VoiceNum.COUNT_3,
                                                                    GameVoiceMan.eBattle_Referee_VoiceNum.COUNT_2,
                                                                    GameVoiceMan.eBattle_Referee_VoiceNum.COUNT_1,
                                                                    };
                MonoSingleton<GameVoiceMan>.instance.BattlePlay_Referee(m_RefereeVoiceType, se_num[state]);
            }
            // After each wait the timer resets to zero, so the next step's sprite and voice start
            // on the following frame.
            float[] waitTime = { 1.0f, 1.0f, 0.7f };
            m_ProcessTimer += Time.deltaTime;
            if (m_ProcessTimer >= waitTime[state])
            {
                m_ProcessTimer = 0.0f;

                m_ProcessState++;
            }
            return;
        }

        // 処理レベル4
        if (m_ProcessState == 4)
        {
            if (m_ProcessTimer <= 0.0f)
            {
                for (int idx = 5; idx <= 7; idx++)
                {
                    m_Sprite[idx].SetVisible(true);
                    m_Sprite[idx].AnimPlay((int)TrainingSpriteTable.eAnimeID.PLAY);
                    m_Sprite[idx].AnimSample();
                }
            }

			// Keeping the previous timer value lets the sound fire only on the one frame where the
			// timer crosses 0.5 seconds, even if a frame's delta jumps past it.
			m_ProcessTimerOld = m_ProcessTimer;
			m_ProcessTimer  += Time.deltaTime;

			// SE再生
			const float SE_PLAY_TIME = 0.5f;
			if ( m_ProcessTimer >= SE_PLAY_TIME && m_ProcessTimerOld < SE_PLAY_TIME )
			{
				MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_000 );
			}

			// After 1.15 seconds the state becomes 5, which matches no branch, so the next frames
			// run the tapping block.
			if (m_ProcessTimer >= 1.15f)
            {
                m_ProcessTimer = 0.0f;
                m_ProcessState = 5;

                // Startタップを表示
                m_InterfaceFingerGesture.StartAnimation_Tap();
            }
            return;
        }

        // ゲーム中
        if (m_ProcessState == 6)
        {
            // Shown sprites 8 to 15 are the result display; they are hidden again in state 9 on
            // the level-up path.
            if (m_ProcessTimer <= 0.0f)
            {
                for (int idx = 8; idx <= 15; idx++)
                {
                    m_Sprite[idx].SetVisible(true);
                    m_Sprite[idx].AnimPlay((int)TrainingSpriteTable.eAnimeID.PLAY);
                    m_Sprite[idx].AnimSample();
                }
            }

            m_ProcessTimer += Time.deltaTime;
            // The result display holds for 2.5 seconds before the count-up state.
            if (m_ProcessTimer >= 2.5f)
            {
                m_ProcessTimer = 0.0f;
                m_ProcessState = 7;
            }
            return;
        }

        // 処理レベル7
        if (m_ProcessState == 7)
        {
            if (m_ProcessTimer <= 0.0f)
            {
                // The taps from this round are moved into m_CountUpNum; setting the timer to 0.01
                // marks this first-frame work as done even if no time has passed.
                m_CountUpNum = m_TrainingNowPushCount;
                m_ProcessTimer = 0.01f;
            }

            if (m_CountUpNum > 0)
            {
                // A tap moves the whole remainder at once; without one, 3 move per frame. For
                // example, 10 taps move as 3, 3, 3, 1 over four frames.
                if (Input.GetMouseButtonDown(0))
                {
                    int addPushCount = m_CountUpNum;

                    m_CountUpNum -= addPushCount;
                    m_TrainingTotalPushCount += addPushCount;
                }
                else
                {
                    // Inputしていない場合は3ずつカウンタに足す
                    int addPushCount = (m_CountUpNum >= 3) ? 3 : m_CountUpNum;

                    m_CountUpNum -= addPushCount;
                    m_TrainingTotalPushCount += addPushCount;
                }
                m_Number[(int)TrainingSpriteTable.eNumber.COUNT_NOW].ChangeDisp(m_CountUpNum);
                m_Number[(int)TrainingSpriteTable.eNumber.COUNT_TOTAL].ChangeDisp(m_TrainingTotalPushCount);
            }

            // Once the remainder is used up, the timer, which started at 0.01, must pass 1.0
            // second before state 8.
            if (m_CountUpNum <= 0)
            {
                m_ProcessTimer += Time.deltaTime;
                if (m_ProcessTimer > 1.0f)
                {
                    m_ProcessTimer = 0.0f;
                    m_ProcessState = 8;
                }
            }

            return;
        }

        // 処理レベル8
        if (m_ProcessState == 8)
        {
            // ここで推定してしまう
            if (m_ProcessTimer <= 0.0f)
            {
                // On its first frame this state works out the bonus and the new discipline point
                // locally, before any server reply.
                SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(m_SelectSkillID);
                var nowServerTime = m_MainMenuGUI.GetServerTime();
                // limitedUp scales the minimum bonus below, so a skill with a time-limited rate
                // gets a larger bonus.
                float limitedUp = BattleConst.Get_Training_LimitedUp(true, m_SelectSkillID, nowServerTime);

                int randomCount = 0;

                // ここでランダムボーナスによるブレ分を加算
                int randomBonus = BattleConst.Get_Training_AddRandomBonus(MonoSingleton<UserData>.instance.SelectTrainerID, (int)skillInfoData.AttackAttribute);
                // The minimum bonus is the base constant plus a trainer and attribute bonus, then
                // scaled by limitedUp and truncated to int.
                int minBonus = BattleConst.m_SkillDisciplineTraining_Min + randomBonus;
				// 最小ボーナスに期間限定の上昇率を掛けて期間限定技は上がり幅を増やす
				minBonus        = (int)(minBonus * limitedUp );

                // The new rate is rounded up to three decimals and turned back into a count. For
                // example, with a level-up count of 3000 and a total of 1001, the rate is about
                // 0.33367; times 1000 it becomes 333.67, rounded up to 334; 0.334 times 3000 is
                // 1002, so settingCount is 1.
                int totalCount           = m_TrainingTotalPushCount + minBonus;         // トータルの連打数
                double totalCountDouble  = (double)totalCount / (double)m_TrainingLevelUpCount;
                double nowCountRoundUpX  = totalCountDouble * 100 * 10;                 // 確認用Debug.Log
                double nowCountRoundUp   = Math.Ceiling( nowCountRoundUpX );            // 小数点を切り上げ nowCountRoundUp
                double nowCountRoundUpX2 = nowCountRoundUp / 1000;                      // 確認用Debug.Log
                double rountUpCount      = m_TrainingLevelUpCount * nowCountRoundUpX2;  // 足された回数
				// settingCount is the extra count needed so that the shown total matches the
				// rounded-up rate.
				int    settingCount      = (int)(rountUpCount) - totalCount;            // 余分に表示される回数

				Debug.Log
				(
					"トータル連打数["    + totalCount          + " / " + m_TrainingLevelUpCount + "] " +
					"今回の結果後のレート["      + totalCountDouble    + "] "      +
					"切り上げ計算[ *1000="        + nowCountRoundUpX +
					" -> 切り上げ="    + nowCountRoundUp  +
					" -> /1000="       + nowCountRoundUpX2 + "] " +
					"実際に設定したいトータル数[" + rountUpCount        + "] "                                 +
					"実際の数との差分["           + settingCount        + "] "                                 +
					"最小ボーナス["               + minBonus            + "] "                                 +
					"期間限定の対象技の上昇率["   + limitedUp            + "] "                                 +
					"対象技["                     + m_SelectSkillID     + "]"
				);

				randomCount = settingCount;

				double rountrdUp = (nowCountRoundUp / 10);
				// nowCountRoundUp divided by 10 is the rate as a percentage with one decimal, 33.4
				// in the example above; the gain is that minus the current DisciplinePoint.
				m_AddDisciplinePoint = (float)rountrdUp - skillInfoData.DisciplinePoint;

                Debug.Log
                (
                    "自力トレーニング結果 : 経験値["       + skillInfoData.DisciplinePoint     + " -> " + (rountrdUp)                  + "] " +
                    "差分["           + m_AddDisciplinePoint          + "] "                                      +
                    "最小ボーナス["   + minBonus                      + "] "                                      +
                    "増加ボーナス["   + randomCount                   + "]"
                );

                // The amount to count up is the minimum bonus plus the rounding extra, and it is
                // also shown as the added amount.
                m_CountUpNum = minBonus + randomCount;
				m_ProcessTimer = 0.01f;

                m_Sprite[(int)TrainingSpriteTable.eSprite.ADDCOUNT_POINT].SetVisible(true);
                m_Number[(int)TrainingSpriteTable.eNumber.ADDCOUNT_NUM].SetVisible(true);

                // 追加分表示
                m_Number[(int)TrainingSpriteTable.eNumber.ADDCOUNT_NUM].ChangeDisp(m_CountUpNum);
			}

			// The same transfer as in state 7 runs here, but only the total display is updated,
			// since the added amount shown stays fixed.
			if (m_CountUpNum > 0)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    int addPushCount = m_CountUpNum;

                    m_CountUpNum -= addPushCount;
                    m_TrainingTotalPushCount += addPushCount;
                }
                else
                {
                    // Inputしていない場合は3ずつカウンタに足す
                    int addPushCount = (m_CountUpNum >= 3) ? 3 : m_CountUpNum;

                    m_CountUpNum -= addPushCount;
                    m_TrainingTotalPushCount += addPushCount;
                }
                m_Number[(int)TrainingSpriteTable.eNumber.COUNT_TOTAL].ChangeDisp(m_TrainingTotalPushCount);
            }

            // After a full second with nothing left to add, control moves to state 9.
            if (m_CountUpNum <= 0)
            {
                m_ProcessTimer += Time.deltaTime;
                if (m_ProcessTimer > 1.0f)
                {
                    m_ProcessTimer = 0.0f;
                    m_ProcessState = 9;
                }
            }
            return;
        }

        // 処理レベル9
        if (m_ProcessState == 9)
        {
            if (m_ProcessTimer <= 0.0f)
            {
                // On the first frame the phase change is requested once; the 0.01 timer stops it
                // from being requested again on later frames.
                ChangePhase(ePhase.COMMUNICATION_TRAINING_SKILL, ePhase.NULL);

                m_ProcessTimer = 0.01f;
            }

            MenuServerDataMan.SkillDisciplineParam skillDisciplineParam = MenuServerDataMan.GetComponent().GetSkillDisciplineData();
            // Each frame polls the server data; nothing below runs until it exists and m_Enable is
            // set.
            if (skillDisciplineParam != null && skillDisciplineParam.m_Enable)
            {
                m_ProcessTimer = 0.0f;
                m_ProcessState = -1;

                // AP消費
				MonoSingleton<UserData>.instance.ActionPoint -= m_TrainingNeedAP;

				// State -1 and these flags hand control to the result effects; the action points
				// are taken only once the server data is ready.
				m_ProcessPlayAnimeStart = true;
                m_ProcessPlayAnimeEnd = false;
                m_ProcessClearDraw = false;

                Debug.Log
                (
                    "結果遷移 : トータル自分[" + m_TrainingTotalPushCount   + "] " +
                                "トータル必要[" + m_TrainingLevelUpCount    + "] " +
                                "前回Lv["       + skillDisciplineParam.m_SkillBeforeDiscipline  + "] " +
                                "今回Lv["       + skillDisciplineParam.m_SkillAfterDiscipline   + "]"
                );

                // Either a full count of taps or a discipline level that rose on the server picks
                // the level-up path.
                if (m_TrainingTotalPushCount >= m_TrainingLevelUpCount || (skillDisciplineParam.m_SkillBeforeDiscipline < skillDisciplineParam.m_SkillAfterDiscipline))
                {
                    // 経験値がいっぱいになっているのでアニメ推移
                    for (int idx = 8; idx < 16; idx++)
                    {
                        // The result sprites 8 to 15 are switched off so they do not overlap the
                        // level-up effect.
                        m_Sprite[idx].gameObject.SetActive(false);
                    }

                    SetDrawWaitEffect(eProcess.LEVEL_UP_SKILL_START, true);

					// Lvアップの場合はそちら
					MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_002);
				}
                else
                {
                    // トレーニング終了
                    SetDrawWaitEffect(eProcess.FINISH_TRAINING, true);    // 終了待機

					// Lvアップ以外はそちら
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					// Only the finish path puts up the black background.
					SetVisibleBlack(true); // 背景黒
                }
            }
            return;
        }

        // 処理レベル10
		#region トレーニング
        {
            // Each tap adds to both the per-second count that drives animation speed and the
            // round's total shown as the current count.
            if (Input.GetMouseButtonDown(0))
            {
                // タップしたときにカウント加算
                m_CheckPushCount++;
                m_TrainingNowPushCount++;

                // 現在の回数
                m_Number[(int)TrainingSpriteTable.eNumber.COUNT_NOW].ChangeDisp(m_TrainingNowPushCount);

            }

            // Once a second the speed is set to taps divided by 3, allowed to rise by at most 0.5
            // and fall by at most 1.0. For example, 6 taps at speed 1.0 gives 2.0, capped to 1.5.
            if (m_CheckPushTimer >= 1.0f)
            {
                float beforeSpeed = (float)m_CheckPushCount / 3.0f;
                if (beforeSpeed > m_PlayAnimeSpeed + 0.5f)
                {
                    beforeSpeed = m_PlayAnimeSpeed + 0.5f;
                }
                else if (beforeSpeed < m_PlayAnimeSpeed - 1.0f)
                {
                    beforeSpeed = m_PlayAnimeSpeed - 1.0f;
                }

                // When a moving animation would drop to zero or below, it is slowed to 0.2 and a
                // stop is requested instead, so the motion halts at its end rather than mid-move.
                // For example, at 0.8 with no taps the speed becomes 0, which triggers this case.
                if (m_PlayAnimeSpeed > 0.0f && beforeSpeed <= 0.0f)
                {
                    m_RequestStop = true;
                    beforeSpeed = 0.2f;
                }
                else
                {
                    m_RequestStop = false;
                }
                m_PlayAnimeSpeed = beforeSpeed;

                m_PlayerController[(int)Battler.eBattler.PLAYER].SetAnimationPlaySpeed(m_PlayAnimeSpeed);
                m_PlayerController[(int)Battler.eBattler.ENEMY].SetAnimationPlaySpeed(m_PlayAnimeSpeed);

                SetRopeAnimationSpeed(m_PlayAnimeSpeed);        // ロープのアニメーションの再生速度変更
                SetCameraAnimationSpeed(m_PlayAnimeSpeed);      // カメラのアニメーションの再生速度変更

                m_CheckPushTimer = 0.0f;
                m_CheckPushCount = 0;
            }

            // The time display is redrawn only when the whole-second value changes, not on every
            // frame.
            if ((int)m_OldGameTime != (int)m_GameTime)
            {
                int restTime = (MINI_GAME_TIME - (int)(m_GameTime)) % 60;
                m_Number[(int)TrainingSpriteTable.eNumber.GAME_REST_SECOND_2].ChangeDisp(restTime);

                //-----
                string[,] countSprite = {
                    {
                        "training_time_0.png", "training_time_1.png", "training_time_2.png", "training_time_3.png", "training_time_4.png", "training_time_5.png", "training_time_6.png", "training_time_7.png", "training_time_8.png", "training_time_9.png"
                        },
                    {
                        "training_time2_0.png", "training_time2_1.png", "training_time2_2.png", "training_time2_3.png", "training_time2_4.png", "training_time2_5.png", "training_time2_6.png", "training_time2_7.png", "training_time2_8.png", "training_time2_9.png"
                        }
                };

                int one = restTime % 10;
                int two = restTime / 10 % 10;
                // The same digit split and texture row choice as in setup is used, so the switch
                // to the alternate digits happens on the same second as the red display.
                int count = restTime <= 3 ? 1 : 0;

                m_Sprite[(int)TrainingSpriteTable.eSprite.NUMBER_1].ChangeSpriteTexture("Ui/Textures/Training/training_1", countSprite[count,one]);
                m_Sprite[(int)TrainingSpriteTable.eSprite.NUMBER_2].ChangeSpriteTexture("Ui/Textures/Training/training_1", countSprite[count,two]);


                int restMinutes = (MINI_GAME_TIME - (int)(m_GameTime)) / 60;
                m_Number[(int)TrainingSpriteTable.eNumber.GAME_REST_SECOND_1].ChangeDisp(restMinutes);

                // With three or fewer seconds left, both numbers and the clock texture switch to
                // their red pattern.
                if (restTime <= 3)
                {
                    // 赤点滅
                    m_Number[(int)TrainingSpriteTable.eNumber.GAME_REST_SECOND_2].ChangePattern((int)TrainingSpriteTable.ePatternType.ERROR);
                    m_Number[(int)TrainingSpriteTable.eNumber.GAME_REST_SECOND_1].ChangePattern((int)TrainingSpriteTable.ePatternType.ERROR);

                    // 赤点滅
                    m_Sprite[(int)TrainingSpriteTable.eSprite.GAME_REST_TIME].ChangeSpriteTexture("Ui/Textures/Training/training_1", "training_time2_00.png");


                    // At 3 the loop only starts; at 2 and 1 it is stopped and started again, so it
                    // restarts each second; at 0 it is stopped and the scale reset to one.
                    if (restTime <= 2)
                    {
                        m_Sprite[(int)TrainingSpriteTable.eSprite.NUMBER_1].AnimStop((int)TrainingSpriteTable.eAnimeID.ERROR_LOOP);	// 拡大縮小停止
                    }
                    if (restTime >= 1)
                    {
                        m_Sprite[(int)TrainingSpriteTable.eSprite.NUMBER_1].AnimPlay((int)TrainingSpriteTable.eAnimeID.ERROR_LOOP);	// 拡大縮小開始
                    }
                    else
                    {
                        // リセット
                        m_Sprite[(int)TrainingSpriteTable.eSprite.NUMBER_1].gameObject.transform.localScale = Vector3.one;
                    }
                }
                //-----
                m_OldGameTime = m_GameTime;
            }

            // When the time runs out, the round count rises and the state goes to 6; returning
            // here means the game time stops advancing.
            if (m_GameTime >= MINI_GAME_TIME)
            {
                // 指の誘導フィニッシュ
                m_InterfaceFingerGesture.FinishAnimation(false);

				// SE再生
				MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_001 );

                // ゲームを10秒したのでトレーニング終了
                m_TrainingPlayCount++;
                
                m_ProcessState = 6;
                return;
            }
            else
            {
                // 表示プレイヤーのモーションが終了したら、次のモーションを再生させる
                if (false == m_PlayerController[(int)Battler.eBattler.PLAYER].IsCommon()
                && false == m_PlayerController[(int)Battler.eBattler.PLAYER].IsTraining()
                && false == m_PlayerController[(int)Battler.eBattler.PLAYER].IsSkill())
                {
                    // スキルの種類ごとのモーションを再生させる
                    m_TrainingNowMotionCount++;
                    // A new motion is played only after the player's current one has ended, and
                    // each one adds to the motion count.
                    PlayTrainingAnimation(m_TrainingKind);    // モーション再生

                    // A pending stop is applied here, at the motion boundary, by setting all four
                    // animation speeds to zero.
                    if (m_RequestStop)
                    {
                        // モーションが再生終わったタイミングで停止させる
                        m_PlayAnimeSpeed = 0.0f;

                        m_PlayerController[(int)Battler.eBattler.PLAYER].SetAnimationPlaySpeed(m_PlayAnimeSpeed);
                        m_PlayerController[(int)Battler.eBattler.ENEMY].SetAnimationPlaySpeed(m_PlayAnimeSpeed);

                        SetRopeAnimationSpeed(m_PlayAnimeSpeed);        // ロープのアニメーションの再生速度変更
                        SetCameraAnimationSpeed(m_PlayAnimeSpeed);      // カメラのアニメーションの再生速度変更

                        m_RequestStop = false;
                    }
                }
            }

            // Game time and the one-second tap window both advance only while the round is
            // running.
            m_GameTime += Time.deltaTime;
            m_CheckPushTimer += Time.deltaTime;
        }
		#endregion
	}
}
