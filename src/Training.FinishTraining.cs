/*
 * Runs the training menu's post-training steps: the result screens with their finish and retry
 * choices, the level-up intro, and the fade that rebuilds the skill list before returning to skill
 * selection. The update methods run per frame while their process is active. They skip their first
 * frame through m_InitProcess, clear m_InputEnable once a button takes a touch, and use
 * m_ConfirmRetryTraining to switch between the finish/retry buttons and the cancel/accept pair.
 * Every move to another process goes through SetDrawWaitEffect. It plays exit animations for
 * processes flagged in m_CancelProcessFlag, calls the matching SetDraw method, and then parks
 * m_Process in WAIT_EFFECT with m_NextProcess set and the timer zeroed.
 */
using UnityEngine;

public partial class Training : MonoBehaviour
{
    /*
	 * 	Update
	*/
    void UpdateFinishTraining()
    {
        // Set on every frame of this process, before the first-frame check, so it holds even on
        // the frame that only initialises.
        m_DisableInputPhase = true;
        // The first call only clears the retry-confirm flag and returns, so the screen starts on
        // the finish/retry button set and no timing or input runs on that frame.
        if (!m_InitProcess)
        {
            m_ConfirmRetryTraining = false;
            m_InitProcess = true;
            return;
        }
        // The telop starts 0.2 s into the process; SetDrawWaitEffect zeroes m_ProcessTimer
        // whenever a process is entered through it.
        float pushTrainerWaitTime = 0.2f;
        // Keeping the previous timer value makes the telop start on exactly one frame. With old
        // 0.18 and a 0.03 s frame the timer reaches 0.21, so old < 0.2 <= new fires once; on the
        // next frame old is 0.21 and the whole block is skipped.
        m_ProcessTimerOld = m_ProcessTimer;
        m_ProcessTimer += Time.deltaTime;
        if (m_ProcessTimerOld < pushTrainerWaitTime)
        {
            if (m_ProcessTimer >= pushTrainerWaitTime)
            {
                // The loop covers the single sprite TELOP_FINISH: it is made visible, started on
                // animation 0 and sampled at once.
                for (int i = (int)eSprite.TELOP_FINISH; i <= (int)eSprite.TELOP_FINISH; i++)
                {
                    m_Sprite[i].SetVisible(true);
                    m_Sprite[i].AnimPlay(0);
                    m_Sprite[i].AnimSample();
                }
            }
            // Input is ignored for the whole first 0.2 s, including the frame on which the telop
            // starts.
            return;
        }

        // With no confirmation pending, the finish button and the retry button are checked;
        // otherwise the cancel and accept buttons are.
        if (!m_ConfirmRetryTraining)
        {
            // Each of these loops covers one button. A press handles the choice and ends the
            // frame. A button only held down clears m_InputEnable and breaks, so the buttons
            // checked after it this frame see input disabled and cannot react to the same touch.
            for (int i = (int)eButton.RESLUT_RETRY; i <= (int)eButton.RESLUT_RETRY; i++)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;
                        // Finishing is not a retry. m_ProcessPlayAnimeEnd is set false before
                        // SetDrawWaitEffect, so that call skips the exit animation of every
                        // flagged process.
                        m_RetryTraining = false;
                        m_ProcessPlayAnimeStart = true;
                        m_ProcessPlayAnimeEnd = false;
                        m_ProcessClearDraw = false;
                        this.SetDrawWaitEffect(eProcess.TRAINING_FINISH_FADE, true);

                        // The discipline result is switched off once the result screen is left, so
                        // any later check of m_Enable treats it as no level-up instead of reusing
                        // it.
                        var serverData = MenuServerDataMan.GetComponent();
                        var param = serverData.GetSkillDisciplineData();
                        if (param != null)
                        {
                            param.m_Enable = false;
                        }

                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        return;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }

            // The retry button does not retry yet; it swaps in the cancel/accept pair and rewrites
            // the result message to show the cost.
            for (int i = (int)eButton.RESULT_RETRY; i <= (int)eButton.RESULT_RETRY; i++)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;
						// Hides every button whose enum value lies from RESLUT_RETRY through
						// RESULT_RETRY, then shows every one from RESULT_CANCEL_RETRY through
						// RESULT_RETRY_ACCEPT.
						for (int j = (int)eButton.RESLUT_RETRY; j <= (int)eButton.RESULT_RETRY; j++) {
							m_Button[j].SetVisible(false);
						}
						for (int j = (int)eButton.RESULT_CANCEL_RETRY; j <= (int)eButton.RESULT_RETRY_ACCEPT; j++) {
                            m_Button[j].SetVisible(true);
                        }
                        MenuServerDataMan.TrainerParam trainerParam = MenuServerDataMan.GetComponent().GetTrainerData(MonoSingleton<UserData>.instance.SelectTrainerID);

                        // The trainer's retry line is converted for the selected skill and then
                        // embedded in the retry message with the current action points and the
                        // points left after paying m_TrainingNeedAP. With 30 AP and a cost of 10
                        // the values passed are 30 and 20.
                        string resultText = this.GetTrainerConvertText(trainerParam.m_NormalTrainingRetrySerifText, m_SelectSkillID);
                        resultText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TG_TEXT_RETRY_CHANGE_FIGHTING_SPIRIT
                            , MonoSingleton<UserData>.instance.ActionPoint
                            , MonoSingleton<UserData>.instance.ActionPoint - m_TrainingNeedAP
                            , resultText);
                        m_Text[(int)eText.RESULT_1].SetText(resultText);

		                // Setting the flag sends the following frames to the cancel/accept branch
		                // below.
		                m_ConfirmRetryTraining = true;
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        return;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }
        else
        {
            // Cancel restores the first button set. It shows RESLUT_RETRY unconditionally, then
            // decides RESULT_RETRY's state from the skill and the user's resources.
            for(int i = (int)eButton.RESULT_CANCEL_RETRY; i <= (int)eButton.RESULT_CANCEL_RETRY; i++)
            {
                if(m_InputEnable)
                {
                    if(m_Button[i].IsButton())
                    {
                        m_InputEnable = false;
                        for(int j = (int)eButton.RESULT_CANCEL_RETRY; j <= (int)eButton.RESULT_RETRY_ACCEPT; j++)
                        {
                            m_Button[j].SetVisible(false);
                        }
                        for (int j = (int)eButton.RESLUT_RETRY; j <= (int)eButton.RESLUT_RETRY; j++)
                        {
                            m_Button[j].SetVisible(true);
                        }

                        var skillInfo = MonoSingleton<SkillInfo>.instance.GetData(m_SelectSkillID);

                        // The checks run in order, so a skill at or above MaxEnhanceLevel hides
                        // the retry button even when points are short. Otherwise too few action
                        // points show it but disabled, and only enough points enable it. E.g.
                        // Discipline 5 with MaxEnhanceLevel 5 hides it; Discipline 4 with 8 AP and
                        // a cost of 10 shows it disabled.
                        if (m_TrainingMode == MenuServerDataMan.eTrainingMode.NORMAL)
                        {
                            if (skillInfo.Discipline >= skillInfo.MaxEnhanceLevel)
                            {
                                m_Button[(int)eButton.RESULT_RETRY].SetVisible(false);
                            }
                            else if (MonoSingleton<UserData>.instance.ActionPoint < m_TrainingNeedAP)
                            {
                                m_Button[(int)eButton.RESULT_RETRY].SetVisible(true);
                                m_Button[(int)eButton.RESULT_RETRY].SetDisable(true, true);
                            }
                            else
                            {
                                m_Button[(int)eButton.RESULT_RETRY].SetVisible(true);
                                m_Button[(int)eButton.RESULT_RETRY].SetDisable(false, true);
                            }
                        }
                        else if(m_TrainingMode == MenuServerDataMan.eTrainingMode.NJG)
                        {
                            if (skillInfo.Discipline >= skillInfo.MaxEnhanceLevel)
                            {
                                m_Button[(int)eButton.RESULT_RETRY].SetVisible(false);
                            }
                            else if (MonoSingleton<UserData>.instance.ActionPoint < m_TrainingNeedAP)
                            {
                                m_Button[(int)eButton.RESULT_RETRY].SetVisible(true);
                                m_Button[(int)eButton.RESULT_RETRY].SetDisable(true, true);
                            }
                            else if (MonoSingleton<UserData>.instance.SpecialMoney < m_TrainingNeedNJG)
                            {
                                m_Button[(int)eButton.RESULT_RETRY].SetVisible(true);
                                m_Button[(int)eButton.RESULT_RETRY].SetDisable(true, true);
                            }
                            else
                            {
                                m_Button[(int)eButton.RESULT_RETRY].SetVisible(true);
                                m_Button[(int)eButton.RESULT_RETRY].SetDisable(false, true);
                            }
                        }

                        MenuServerDataMan.TrainerParam trainerParam = MenuServerDataMan.GetComponent().GetTrainerData(MonoSingleton<UserData>.instance.SelectTrainerID);
                        // The message goes back to the trainer's miss line wrapped in the
                        // retry-confirm text.
                        string resultText = this.GetTrainerConvertText(trainerParam.m_NormalTrainingMissSerifText, m_SelectSkillID);
                        resultText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TG_MESSAGE_CONFIRM_RETRY
                            , resultText);
                        m_Text[(int)eText.RESULT_1].SetText(resultText);
        
                        // Clearing the flag returns the following frames to the finish/retry
                        // branch.
                        m_ConfirmRetryTraining = false;
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        return;
                    }
                    else if(m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }

            for(int i = (int)eButton.RESULT_RETRY_ACCEPT; i <= (int)eButton.RESULT_RETRY_ACCEPT; i++)
            {
                if(m_InputEnable)
                {
                    if(m_Button[i].IsButton())
                    {
                        m_InputEnable = false;
                        // m_RetryTraining is set before ClearDrawPlayTrainingRetry runs and before
                        // the training process is chosen.
                        m_RetryTraining = true;
                        this.ClearDrawPlayTrainingRetry();
                        // ROPE_WALK and BODY_SLUM skills continue in TIMING_TRAINING and every
                        // other kind in PLAY_TRAINING; NJG mode always uses SPECIAL_TRAINING.
                        if (m_TrainingMode == MenuServerDataMan.eTrainingMode.NORMAL)
                        {
                            MenuServerDataMan.eTrainingKind trainingKind = this.GetSkillTraining(m_SelectSkillID);
                            if (trainingKind == MenuServerDataMan.eTrainingKind.ROPE_WALK
                                || trainingKind == MenuServerDataMan.eTrainingKind.BODY_SLUM)
                                {
                                    this.SetDrawWaitEffect(eProcess.TIMING_TRAINING, true);
                                }
                            else
                            {
                                this.SetDrawWaitEffect(eProcess.PLAY_TRAINING, true);
                            }
                        }
                        else if(m_TrainingMode == MenuServerDataMan.eTrainingMode.NJG)
                        {
                            this.SetDrawWaitEffect(eProcess.SPECIAL_TRAINING, true);
                        }
                        // The black overlay is hidden for the training screen;
                        // UpdateLevelUpSkillStart and the skill-selection path turn it on.
                        this.SetVisibleBlack(false);

                        // As on finishing, the used discipline result is disabled so the retried
                        // training starts without it.
                        var serverData = MenuServerDataMan.GetComponent();
                        var param = serverData.GetSkillDisciplineData();
                        if (param != null)
                        {
                            param.m_Enable = false;
                        }

                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        return;
                    }
                    else if(m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds the level-up intro until the RESULT_UP_POSITION animation stops. It then moves on to
    /// LEVEL_UP_SKILL after 3 s or on a primary mouse button press, whichever comes first.
    /// </summary>
    void UpdateLevelUpSkillStart()
    {
        m_DisableInputPhase = true;
        if(!m_InitProcess)
        {
            m_InitProcess = true;
            return;
        }
        // The timer only advances once the animation has stopped, so the 3 s threshold counts just
        // the frames after it.
        if(m_Sprite[(int)eSprite.RESULT_UP_POSITION].IsAnim(0))
        {
            return;
        }
        m_ProcessTimer += Time.deltaTime;
        if(m_ProcessTimer >= 3f)
        {
            this.SetDrawWaitEffect(eProcess.LEVEL_UP_SKILL, true);
            // m_LevelUpSkillDisp tells UpdateTrainingFinishFade to cancel LEVEL_UP_SKILL instead
            // of FINISH_TRAINING when the fade completes.
            m_LevelUpSkillDisp = true;
            this.SetVisibleBlack(true);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            return;
        }

        // A press skips the rest of the wait; this branch does exactly what the timeout branch
        // does.
        if(Input.GetMouseButtonDown(0))
        {
            this.SetDrawWaitEffect(eProcess.LEVEL_UP_SKILL, true);
            m_LevelUpSkillDisp = true;
            this.SetVisibleBlack(true);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            return;
        }
    }

    /// <summary>
    /// Runs the level-up result screen with the same structure as UpdateFinishTraining but on the
    /// RESULT_SKILL_ button set and RESULT_SKILL_1 text. It adds NJG cost text and a success or
    /// miss message chosen from the discipline data.
    /// </summary>
    void UpdateLevelUpSkill()
    {
        m_DisableInputPhase = true;
        if (!m_InitProcess)
        {
            // As in UpdateFinishTraining, the first frame only resets the confirm flag so the
            // screen opens on the finish/retry set.
            m_ConfirmRetryTraining = false;
            m_InitProcess = true;
            return;
        }
        float pushTrainerWaitTime = 0.2f;
        m_ProcessTimerOld = m_ProcessTimer;
        m_ProcessTimer += Time.deltaTime;
        if (m_ProcessTimerOld < pushTrainerWaitTime)
        {
            if (m_ProcessTimer >= pushTrainerWaitTime)
            {
                var serverData = MenuServerDataMan.GetComponent();
                var skillDisciplineParam = serverData.GetSkillDisciplineData();

                // Level-up means the discipline rose: before 3 and after 4 gives true. Null data,
                // disabled data or an unchanged value all give false.
                bool levelUp = false;
                if (skillDisciplineParam != null && skillDisciplineParam.m_Enable)
                {
                    levelUp = (skillDisciplineParam.m_SkillBeforeDiscipline < skillDisciplineParam.m_SkillAfterDiscipline) ? true : false;
                }
                // Only the not-level-up telop is started here; a real level-up gets no telop from
                // this method.
                if (!levelUp)
                {
                    for (int i = (int)eSprite.TELOP_NOT_LEVEL_UP; i <= (int)eSprite.TELOP_NOT_LEVEL_UP; i++)
                    {
                        m_Sprite[i].SetVisible(true);
                        m_Sprite[i].AnimPlay(0);
                        m_Sprite[i].AnimSample();
                    }
                }
            }
            return;
        }

        if (!m_ConfirmRetryTraining)
        {
            // Each single-button loop ends the frame on a press; holding a button down clears
            // m_InputEnable so the buttons checked after it ignore that touch.
            for (int i = (int)eButton.RESULT_SKILL_RETRY; i <= (int)eButton.RESULT_SKILL_RETRY; i++)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;
                        // Same finish path as UpdateFinishTraining: no retry, exit animations
                        // skipped, fade process entered, discipline result disabled.
                        m_RetryTraining = false;
                        m_ProcessPlayAnimeStart = true;
                        m_ProcessPlayAnimeEnd = false;
                        m_ProcessClearDraw = false;
                        this.SetDrawWaitEffect(eProcess.TRAINING_FINISH_FADE, true);

                        var serverData = MenuServerDataMan.GetComponent();
                        var param = serverData.GetSkillDisciplineData();
                        if (param != null)
                        {
                            param.m_Enable = false;
                        }

                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        return;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }

            for (int i = (int)eButton.RESULT_SKILL_RETRY_SELECT; i <= (int)eButton.RESULT_SKILL_RETRY_SELECT; i++)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;
                        // Hides every button from RESULT_SKILL_RETRY through
                        // RESULT_SKILL_RETRY_SELECT and shows every one from
                        // RESULT_SKILL_RETRY_CANCEL through RESULT_SKILL_RETRY_ACCEPT.
                        for (int j = (int)eButton.RESULT_SKILL_RETRY; j <= (int)eButton.RESULT_SKILL_RETRY_SELECT; j++)
                        {
                            m_Button[j].SetVisible(false);
                        }
                        for (int j = (int)eButton.RESULT_SKILL_RETRY_CANCEL; j <= (int)eButton.RESULT_SKILL_RETRY_ACCEPT; j++)
                        {
                            m_Button[j].SetVisible(true);
                        }
                        MenuServerDataMan.TrainerParam trainerParam = MenuServerDataMan.GetComponent().GetTrainerData(MonoSingleton<UserData>.instance.SelectTrainerID);

                        // NORMAL mode shows only the action-point change. E.g. 30 AP with a cost
                        // of 10 passes 30 and 20.
                        if(m_TrainingMode == MenuServerDataMan.eTrainingMode.NORMAL)
                        {
                            string resultText = this.GetTrainerConvertText(trainerParam.m_NormalTrainingRetrySerifText, m_SelectSkillID);
                            resultText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TG_TEXT_RETRY_CHANGE_FIGHTING_SPIRIT
                                , MonoSingleton<UserData>.instance.ActionPoint
                                , MonoSingleton<UserData>.instance.ActionPoint - m_TrainingNeedAP
                                , resultText);
                            m_Text[(int)eText.RESULT_SKILL_1].SetText(resultText);
                        }
                        else if(m_TrainingMode == MenuServerDataMan.eTrainingMode.NJG)
                        {
                            // NJG mode uses the trainer's special retry line and appends a second
                            // message for the money change. E.g. SpecialMoney 50 with
                            // m_TrainingNeedNJG 20 passes 50 and 30.
                            string resultText = this.GetTrainerConvertText(trainerParam.m_SpecialTrainingRetrySerifText, m_SelectSkillID);
                            string resultText2 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TG_TEXT_RETRY_CHANGE_FIGHTING_SPIRIT
                                , MonoSingleton<UserData>.instance.ActionPoint
                                , MonoSingleton<UserData>.instance.ActionPoint - m_TrainingNeedAP
                                , resultText);
                            string resultText3 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TG_TEXT_RETRY_CHANGE_NJG
                                , MonoSingleton<UserData>.instance.SpecialMoney
                                , MonoSingleton<UserData>.instance.SpecialMoney - m_TrainingNeedNJG);
                            resultText = resultText2 + resultText3;
                            m_Text[(int)eText.RESULT_SKILL_1].SetText(resultText);
                        }

                        // Setting the flag sends the following frames to the cancel/accept branch.
                        m_ConfirmRetryTraining = true;
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        return;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = (int)eButton.RESULT_SKILL_RETRY_CANCEL; i <= (int)eButton.RESULT_SKILL_RETRY_CANCEL; i++)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;
                        // Cancel swaps back to the first button set, then re-decides
                        // RESULT_SKILL_RETRY_SELECT with the same ordered checks as in
                        // UpdateFinishTraining.
                        for (int j = (int)eButton.RESULT_SKILL_RETRY_CANCEL; j <= (int)eButton.RESULT_SKILL_RETRY_ACCEPT; j++)
                        {
                            m_Button[j].SetVisible(false);
                        }
                        for (int j = (int)eButton.RESULT_SKILL_RETRY; j <= (int)eButton.RESULT_SKILL_RETRY_SELECT; j++)
                        {
                            m_Button[j].SetVisible(true);
                        }

                        var skillInfo = MonoSingleton<SkillInfo>.instance.GetData(m_SelectSkillID);

                        if (m_TrainingMode == MenuServerDataMan.eTrainingMode.NORMAL)
                        {
                            // A skill at its maximum hides the retry button; short action points
                            // (and in NJG mode short SpecialMoney) show it disabled; otherwise it
                            // is enabled.
                            if (skillInfo.Discipline >= skillInfo.MaxEnhanceLevel)
                            {
                                m_Button[(int)eButton.RESULT_SKILL_RETRY_SELECT].SetVisible(false);
                            }
                            else if (MonoSingleton<UserData>.instance.ActionPoint < m_TrainingNeedAP)
                            {
                                m_Button[(int)eButton.RESULT_SKILL_RETRY_SELECT].SetVisible(true);
                                m_Button[(int)eButton.RESULT_SKILL_RETRY_SELECT].SetDisable(true, true);
                            }
                            else
                            {
                                m_Button[(int)eButton.RESULT_SKILL_RETRY_SELECT].SetVisible(true);
                                m_Button[(int)eButton.RESULT_SKILL_RETRY_SELECT].SetDisable(false, true);
                            }
                        }
                        else if(m_TrainingMode == MenuServerDataMan.eTrainingMode.NJG)
                        {
                            if (skillInfo.Discipline >= skillInfo.MaxEnhanceLevel)
                            {
                                m_Button[(int)eButton.RESULT_SKILL_RETRY_SELECT].SetVisible(false);
                            }
                            else if (MonoSingleton<UserData>.instance.ActionPoint < m_TrainingNeedAP)
                            {
                                m_Button[(int)eButton.RESULT_SKILL_RETRY_SELECT].SetVisible(true);
                                m_Button[(int)eButton.RESULT_SKILL_RETRY_SELECT].SetDisable(true, true);
                            }
                            else if (MonoSingleton<UserData>.instance.SpecialMoney < m_TrainingNeedNJG)
                            {
                                m_Button[(int)eButton.RESULT_SKILL_RETRY_SELECT].SetVisible(true);
                                m_Button[(int)eButton.RESULT_SKILL_RETRY_SELECT].SetDisable(true, true);
                            }
                            else
                            {
                                m_Button[(int)eButton.RESULT_SKILL_RETRY_SELECT].SetVisible(true);
                                m_Button[(int)eButton.RESULT_SKILL_RETRY_SELECT].SetDisable(false, true);
                            }
                        }

                        // Level-up is recomputed here because the message restored on cancel
                        // depends on it. Discipline data still enabled here comes from the
                        // training just shown.
                        var serverData = MenuServerDataMan.GetComponent();
                        var skillDisciplineParam = serverData.GetSkillDisciplineData();

                        bool levelUp = false;
                        if (skillDisciplineParam != null && skillDisciplineParam.m_Enable)
                        {
                            levelUp = (skillDisciplineParam.m_SkillBeforeDiscipline < skillDisciplineParam.m_SkillAfterDiscipline) ? true : false;
                        }

                        MenuServerDataMan.TrainerParam trainerParam = MenuServerDataMan.GetComponent().GetTrainerData(MonoSingleton<UserData>.instance.SelectTrainerID);

                        // A level-up restores the trainer's success line and anything else the
                        // special miss line, in either training mode, each wrapped in the
                        // retry-confirm text.
                        if(levelUp)
                        {
                            string resultText = this.GetTrainerConvertText(trainerParam.m_TrainingSuccessSerifText, m_SelectSkillID);
                            resultText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TG_MESSAGE_CONFIRM_RETRY
                                , resultText);
                            m_Text[(int)eText.RESULT_SKILL_1].SetText(resultText);
                        }
                        else
                        {
                            string resultText = this.GetTrainerConvertText(trainerParam.m_SpecialTrainingMissSerifText, m_SelectSkillID);
                            resultText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TG_MESSAGE_CONFIRM_RETRY
                                , resultText);
                            m_Text[(int)eText.RESULT_SKILL_1].SetText(resultText);
                        }

                        // Clearing the flag returns the following frames to the finish/retry
                        // branch.
                        m_ConfirmRetryTraining = false;
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        return;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }

            for (int i = (int)eButton.RESULT_SKILL_RETRY_ACCEPT; i <= (int)eButton.RESULT_SKILL_RETRY_ACCEPT; i++)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;
                        // As in UpdateFinishTraining, the retry is flagged before
                        // ClearDrawPlayTrainingRetry and the process switch.
                        m_RetryTraining = true;
                        this.ClearDrawPlayTrainingRetry();
                        if (m_TrainingMode == MenuServerDataMan.eTrainingMode.NORMAL)
                        {
                            var trainingKind = this.GetSkillTraining(m_SelectSkillID);
                            if (trainingKind == MenuServerDataMan.eTrainingKind.ROPE_WALK
                            || trainingKind == MenuServerDataMan.eTrainingKind.BODY_SLUM)
                            {
                                // The skill's kind decides the next training process. Drawing left
                                // by the other kind is cleared first, based on m_TrainingProcess:
                                // a previous PLAY_TRAINING is cleared before TIMING_TRAINING, and
                                // a previous TIMING_TRAINING before PLAY_TRAINING.
                                if (m_TrainingProcess == eProcess.PLAY_TRAINING)
                                {
                                    this.ClearDrawPlayTraining();
                                }
                                this.SetDrawWaitEffect(eProcess.TIMING_TRAINING, true);
                            }
                            else
                            {
                                if (m_TrainingProcess == eProcess.TIMING_TRAINING)
                                {
                                    this.ClearDrawTimingTraining();
                                }
                                this.SetDrawWaitEffect(eProcess.PLAY_TRAINING, true);
                            }
                        }
                        else if(m_TrainingMode == MenuServerDataMan.eTrainingMode.NJG)
                        {
                            // NJG mode always continues in SPECIAL_TRAINING, without clearing
                            // either of the other trainings' drawing.
                            this.SetDrawWaitEffect(eProcess.SPECIAL_TRAINING, true);
                        }
                        this.SetVisibleBlack(false);

                        var serverData = MenuServerDataMan.GetComponent();
                        var param = serverData.GetSkillDisciplineData();
                        if (param != null)
                        {
                            param.m_Enable = false;
                        }

                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        return;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits for the fade-out, then ends the training. It stops both player animations, flags the
    /// training and result processes for cancelling, and re-sorts and rebuilds the skill list
    /// scrolled to the selected skill. It then either handles a skill chosen in that list or
    /// returns to SELECT_SKILL.
    /// </summary>
    void UpdateTrainingFinishFade()
    {
        m_DisableInputPhase = true;
        if (!m_InitProcess)
        {
            m_InitProcess = true;
            return;
        }
        // Nothing below runs until FadeOut() returns true; every earlier frame only sets
        // m_DisableInputPhase.
        if (MonoSingleton<FadeScreen>.instance.FadeOut())
        {
            m_FinishTraining = true;

            // Both player controllers are stopped before PlayCommonAnimation, so the two entries
            // at index 0 and 1 must exist.
            m_PlayerController[0].AnimationStop();
            m_PlayerController[1].AnimationStop();
            this.PlayCommonAnimation();

            this.SetVisibleBlack(false);
            // Marking the training processes as cancelled lets the next SetDrawWaitEffect run
            // their exit handling.
            if (m_TrainingMode == MenuServerDataMan.eTrainingMode.NORMAL)
            {
                m_CancelProcessFlag[(int)eProcess.PLAY_TRAINING] = true;
                m_CancelProcessFlag[(int)eProcess.TIMING_TRAINING] = true;
            }
            else if (m_TrainingMode == MenuServerDataMan.eTrainingMode.NJG)
            {
                m_CancelProcessFlag[(int)eProcess.SPECIAL_TRAINING] = true;
            }
            
            // Only the result screen that was actually shown is flagged: LEVEL_UP_SKILL when
            // UpdateLevelUpSkillStart set m_LevelUpSkillDisp, FINISH_TRAINING otherwise.
            if (m_LevelUpSkillDisp)
            {
                m_CancelProcessFlag[(int)eProcess.LEVEL_UP_SKILL] = true;
            }
            else
            {
                m_CancelProcessFlag[(int)eProcess.FINISH_TRAINING] = true;
            }
            // Real power is updated before sorting so the REAL_POWER sort orders use the values
            // from this training.
            this.SetSkillRealPower();
            // m_SortSkillType indexes this five-entry table, so it must lie in 0–4 or the lookup
            // throws IndexOutOfRangeException.
            SkillInfo.eSortType[] sortType =
            {
                SkillInfo.eSortType.REAL_POWER,
                SkillInfo.eSortType.AIUEO,
                SkillInfo.eSortType.REAL_POWER_STRIKE,
                SkillInfo.eSortType.REAL_POWER_CHOKE,
                SkillInfo.eSortType.REAL_POWER_FLIP,
            };
            // m_SortSkillLevel indexes this seven-entry table, so it must lie in 0–6; index 6 maps
            // to -1 and the others to their own index.
            int[] sortFlag =
            {
                0,
                1,
                2,
                3,
                4,
                5,
                -1,
            };
            // The list is sorted with ascendFlag 0 and limitedFlag true. The inventory and
            // equipped filters are taken from m_SortLimitedFlag[0] and [1], so that array needs at
            // least two entries.
            int ascendFlag = 0;
            bool limitedFlag = true;
            bool inventoryFlag = m_SortLimitedFlag[0] ? true : false;
            bool equipedFlag = m_SortLimitedFlag[1] ? true : false;
            MonoSingleton<SkillInfo>.instance.ListSort(sortType[m_SortSkillType], sortFlag[m_SortSkillLevel], ascendFlag, limitedFlag, inventoryFlag, equipedFlag);
            int itemWindowID = 0;
            int currentScrollID = 0;
            // The window layout is re-read from m_ItemWindowSpriteLayout and the list rebuilt from
            // CreateSkillIDList, so the window shows the newly sorted order.
            var winsprite = new CsvToArray(m_ItemWindowSpriteLayout);

            var skillIDs = this.CreateSkillIDList();
            m_ItemWindow[itemWindowID].Change(winsprite, skillIDs, skillIDs.Length);

            // Scroll values run from 0 at the top down to negative values, so the selected skill's
            // base position is negated. E.g. posY 240 gives a scroll of -240.
            var posY = m_ItemWindow[itemWindowID].GetBasePosScrollY(m_SelectSkillID, false);
            var scrollV = posY * -1;
            // The swipe input, the cached m_Scroll and the item window are set to the same value
            // so that all three agree before the window reloads.
            m_InputSwipe[currentScrollID].SetScrollV(scrollV);
            m_Scroll[currentScrollID] = scrollV;
            m_ItemWindow[itemWindowID].Reload();
            m_ItemWindow[itemWindowID].ReloadScrollV(m_Scroll[currentScrollID]);

            int scrollButtonID = 0;
            var min = m_InputSwipe[currentScrollID].GetMinScrollV();
            // The scroll bar's display rate is the scroll position measured against the swipe's
            // minimum scroll.
            var scrollRate = MenuCommon.Division(m_Scroll[currentScrollID], min, 0);
            m_ScrollButton[scrollButtonID].ChangeDispRate(scrollRate);

            // A skill chosen in the rebuilt window is handled at once, with the same outcomes as
            // choosing it on the skill screen.
            int skillID = m_ItemWindow[itemWindowID].GetChosenElement();
            if (skillID != -1
            && m_ItemWindow[itemWindowID].IsChosenItem())
            {
                // With too few action points the recharge phase opens with no follow-up action,
                // and the skill window's selection is disabled.
                if (MonoSingleton<UserData>.instance.ActionPoint < m_TrainingNeedAP)
                {
                    m_RechargeAction = MainMenuInterface.eAction.NULL;
                    this.ChangePhase(ePhase.SELECT_RECHARGE, ePhase.NULL);
                    m_ItemWindow[(int)eItemWindow.SINGLE].SetDisableSelect(true);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                }
                else
                {
                    var skillInfo = MonoSingleton<SkillInfo>.instance.GetData(skillID);
                    m_SelectSkillID = skillID;

                    var time = m_MainMenuGUI.GetServerTime();
                    // The grow-up flag is set only when the limit factor from BattleConst for the
                    // current server time is above 1.0: 1.5 sets it, exactly 1.0 does not.
                    double limitedBounds = BattleConst.Get_Training_LimitedUp(true, m_SelectSkillID, time);
                    m_SelectSkillGrowUpFlag = limitedBounds > 1.0 ? true : false;
                    // A skill already at MaxEnhanceLevel opens the message phase instead of
                    // training selection.
                    if (skillInfo.Discipline >= skillInfo.MaxEnhanceLevel)
                    {
                        this.ChangePhase(ePhase.MESSAGE, ePhase.NULL);
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    }
                    else
                    {
                        // Entering SELECT_TRAINING sets m_ProcessPlayAnimeStart, clears
                        // m_ProcessPlayAnimeEnd and m_ProcessClearDraw, shows the black overlay
                        // and locks the skill window's selection.
                        m_ProcessPlayAnimeStart = true;
                        m_ProcessPlayAnimeEnd = false;
                        m_ProcessClearDraw = false;
                        this.SetDrawWaitEffect(eProcess.SELECT_TRAINING, true);
                        this.SetVisibleBlack(true);
                        m_ItemWindow[(int)eItemWindow.SINGLE].SetDisableSelect(true);
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    }
                }
                // Returning here skips the scroll handling and the switch to SELECT_SKILL below.
                return;
            }

            // Each consumer of input clears m_InputEnable for the rest of the frame: first the
            // item window, then the swipe. The scroll bar receives what is left, so it cannot move
            // on a touch the list already took.
            m_InputEnable &= (m_ItemWindow[itemWindowID].IsInput()) ? false : true;
            bool moveScroll = false;
            m_InputSwipe[currentScrollID].Update(true);
            m_Scroll[currentScrollID] = m_InputSwipe[currentScrollID].GetScrollV();
            m_ItemWindow[itemWindowID].SetScrollV(m_Scroll[currentScrollID]);
            m_InputEnable &= m_InputSwipe[currentScrollID].IsInput() ? false : true;
            moveScroll = m_InputSwipe[currentScrollID].IsInput();

            bool moveScrollBar = false;
            moveScrollBar = m_ScrollButton[scrollButtonID].UpdateInput(m_InputEnable);
            m_InputEnable &= moveScrollBar ? false : true;

            // Dragging the list moves the scroll bar, so the bar's rate is recomputed from the new
            // scroll.
            if (moveScroll)
            {
                //リストを移動させたとき、スクロールゲージも移動させる
                var min2 = m_InputSwipe[currentScrollID].GetMinScrollV();
                var rate = MenuCommon.Division(m_Scroll[currentScrollID], min2, 0);
                m_ScrollButton[scrollButtonID].ChangeDispRate(rate);
            }
            else if (moveScrollBar)
            {
                //スクロールゲージを移動させたとき、リストも移動させる
                var scrollBarRate = m_ScrollButton[scrollButtonID].GetMoveRate();
                m_InputSwipe[currentScrollID].StopScroll();
                var min2 = m_InputSwipe[currentScrollID].GetMinScrollV();
                var max = m_InputSwipe[currentScrollID].GetMaxScrollV();
                // The bar's rate maps linearly from max (rate 0) to min (rate 1). With max 0, min
                // -960 and rate 0.25 the list scrolls to -240. Any swipe inertia is stopped first
                // so it does not fight the bar.
                float _scrollV = max + ((min2 - max) * scrollBarRate);
                m_InputSwipe[currentScrollID].SetScrollV(_scrollV);
                m_ItemWindow[itemWindowID].SetScrollV(_scrollV);
            }
            else
            {
                //入力なし
                var min2 = m_InputSwipe[currentScrollID].GetMinScrollV();
                var rate = MenuCommon.Division(m_Scroll[currentScrollID], min2, 0);
                m_ScrollButton[scrollButtonID].ChangeDispRate(rate);
            }

            m_MainMenuGUI.gameObject.SetActive(true);
            m_MainMenuGUI.SetEnableCommunicationMainMenu(true, true);
            // No changeProcess flag is passed, so SetDrawSelectSkill keeps the list and scroll
            // built above instead of rebuilding it at the top.
            this.SetDrawWaitEffect(eProcess.SELECT_SKILL);
        }
    }

    /*
	 * 	Drawing
	*/
    void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
    {
        // The current process is flagged for cancelling before the loop, so its own exit animation
        // runs along with any flagged earlier.
        if (m_Process != eProcess.NULL)
        {
            m_CancelProcessFlag[(int)m_Process] = true;
        }
        // Every flagged process from SELECT_SKILL up to but not including NUM is visited. Flags
        // are not cleared here, so a process stays flagged after this call.
        for (int i = (int)eProcess.SELECT_SKILL; i < (int)eProcess.NUM; i++)
        {
            if (m_CancelProcessFlag[i])
            {
                // Only processes with an exit animation act, and only when m_ProcessPlayAnimeEnd
                // is true. Each plays its WITH_1 animation on its single sprite and samples it at
                // once.
                switch ((eProcess)i)
                {
                    case eProcess.SELECT_SKILL:
                        break;

                    case eProcess.SELECT_TRAINER:
                        if (m_ProcessPlayAnimeEnd)
                        {
                            for (int j = (int)eSprite.SELECT_TRAINER; j <= (int)eSprite.SELECT_TRAINER; j++)
                            {
                                m_Sprite[j].AnimPlay((int)eSpriteAnime.SELECT_TRAINER_WITH_1);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case eProcess.SORT_SKILL:
                        if (m_ProcessPlayAnimeEnd)
                        {
                            for (int j = (int)eSprite.SORT_SKILL; j <= (int)eSprite.SORT_SKILL; j++)
                            {
                                m_Sprite[j].AnimPlay((int)eSpriteAnime.SORT_SKILL_WITH_1);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case eProcess.SELECT_TRAINING:
                        if (m_ProcessPlayAnimeEnd)
                        {
                            for (int j = (int)eSprite.TRAINING_SELECT; j <= (int)eSprite.TRAINING_SELECT; j++)
                            {
                                m_Sprite[j].AnimPlay((int)eSpriteAnime.TRAINING_SELECT_WITH_1);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case eProcess.CONFIRM_TRAINING:
                        if (m_ProcessPlayAnimeEnd)
                        {
                            for (int j = (int)eSprite.TRAINING_CONFIRM; j <= (int)eSprite.TRAINING_CONFIRM; j++)
                            {
                                m_Sprite[j].AnimPlay((int)eSpriteAnime.TRAINING_CONFIRM_WITH_1);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case eProcess.CONFIRM_LERN_NEW_SKILL:
                        if (m_ProcessPlayAnimeEnd)
                        {
                            for (int j = (int)eSprite.TRAINING_NEW_SKILL_CONFIRM; j <= (int)eSprite.TRAINING_NEW_SKILL_CONFIRM; j++)
                            {
                                m_Sprite[j].AnimPlay((int)eSpriteAnime.TRAINING_NEW_SKILL_CONFIRM_WITH_1);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    // These processes have no exit animation here.
                    case eProcess.TRAINING_START_FADE:
                        break;
                    case eProcess.PLAY_TRAINING:
                        break;
                    case eProcess.TIMING_TRAINING:
                        break;
                    case eProcess.SPECIAL_TRAINING:
                        break;
                    case eProcess.FINISH_TRAINING:
                        if (m_ProcessPlayAnimeEnd)
                        {
                            for (int j = (int)eSprite.RESULT_TEXT_ROPE; j <= (int)eSprite.RESULT_TEXT_ROPE; j++)
                            {
                                m_Sprite[j].AnimPlay((int)eSpriteAnime.RESULT_TEXT_WITH_1);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case eProcess.LEVEL_UP_SKILL_START:
                        break;
                    case eProcess.LEVEL_UP_SKILL:
                        if (m_ProcessPlayAnimeEnd)
                        {
                            for (int j = (int)eSprite.RESULT_SKILL_LEVEL_UP_TEXT; j <= (int)eSprite.RESULT_SKILL_LEVEL_UP_TEXT; j++)
                            {
                                m_Sprite[j].AnimPlay((int)eSpriteAnime.RESULT_SKILL_LEVEL_UP_TEXT_WITH_1);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;
                    case eProcess.TRAINING_FINISH_FADE:
                        break;
                }
            }
        }
        // The matching SetDraw method sets up the next screen, passing changeProcess so it can
        // decide whether to rebuild its content.
        switch (nextProcess)
        {
            case eProcess.SELECT_SKILL:
                this.SetDrawSelectSkill(changeProcess);
                break;
            case eProcess.SELECT_TRAINER:
                this.SetDrawSelectTrainer(changeProcess);
                break;
            case eProcess.SORT_SKILL:
                this.SetDrawSortSkill(changeProcess);
                break;
            case eProcess.SELECT_TRAINING:
                this.SetDrawSelectTraining(changeProcess);
                break;
            case eProcess.CONFIRM_TRAINING:
                this.SetDrawConfirmTraining(changeProcess);
                break;
            case eProcess.CONFIRM_LERN_NEW_SKILL:
                this.SetDrawConfirmLernNewSkill(changeProcess);
                break;
            case eProcess.TRAINING_START_FADE:
                this.SetDrawTrainingStartFade(changeProcess);
                break;
            case eProcess.PLAY_TRAINING:
                this.SetDrawPlayTraining(changeProcess);
                break;
            case eProcess.TIMING_TRAINING:
                this.SetDrawTimingTraining(changeProcess);
                break;
            case eProcess.SPECIAL_TRAINING:
                this.SetDrawSpecialTraining(changeProcess);
                break;
            case eProcess.FINISH_TRAINING:
                this.SetDrawFinishTraining(changeProcess);
                break;
            case eProcess.LEVEL_UP_SKILL_START:
                this.SetDrawLevelUpSkillStart(changeProcess);
                break;
            case eProcess.LEVEL_UP_SKILL:
                this.SetDrawLevelUpSkill(changeProcess);
                break;
            case eProcess.TRAINING_FINISH_FADE:
                this.SetDrawTrainingFinishFade(changeProcess);
                break;
        }
        // WAIT_EFFECT is set after the dispatch because the SetDraw methods assign m_Process
        // themselves; setting it earlier would be overwritten. The zeroed timer is the one the
        // update methods count from.
        m_Process = eProcess.WAIT_EFFECT;
        m_NextProcess = nextProcess;
        m_ProcessTimer = 0f;
    }


    /// <summary>
    /// Shows the skill-selection screen: trainer icon and name texture, the skill and sort buttons,
    /// the trainer message, the skill list and its scroll bar. The list and scroll are rebuilt only
    /// when changeProcess is true.
    /// </summary>
    void SetDrawSelectSkill(bool changeProcess = false)
    {
        var serverData = MenuServerDataMan.GetComponent();
        var trainerParam = serverData.GetTrainerData(MonoSingleton<UserData>.instance.SelectTrainerID);

        // The range ends before SELECT_TRAINER_SELECT, so that sprite and the ones after it stay
        // as they are.
        for (int l=(int) eSprite.TRAINER_ICON_W1; l<(int)eSprite.SELECT_TRAINER_SELECT; l++)
        {
            m_Sprite[l].SetVisible(true);
        }

        this.ChangeTrainerPhoto((int)eSprite.SELECT_SKILL_ICON, trainerParam.m_PicID, 1);
        int spriteTrainerNameTexture = (int)eSprite.SELECT_TRAINER_NAME_TEXTURE;
        string texName1 = "Ui/Textures/Training/training_5";
        // The name texture is chosen by the trainer's picture ID padded to two digits: m_PicID 7
        // gives "trainer_name07.png", 12 gives "trainer_name12.png".
        string texName2 = "trainer_name" + trainerParam.m_PicID.ToString("00") + ".png";
        m_Sprite[spriteTrainerNameTexture].ChangeSpriteTexture(texName1, texName2);

        for (int j = (int)eButton.TRANING_SKILL; j <= (int)eButton.TRANING_SORT; j++)
        {
            m_Button[j].SetVisible(true);
        }
        for (int j = (int)eText.TRAINER_MESSEAGE; j <= (int)eText.TRAINER_MESSEAGE; j++)
        {
            m_Text[j].SetVisible(true);
        }
        int trainerMeesage = (int)eText.TRAINER_MESSEAGE;
        // The select message is converted with skill ID 0, so no selected skill feeds into it.
        var resultText = this.GetTrainerConvertText(trainerParam.m_TrainingSelectText, 0);
        m_Text[trainerMeesage].SetText(resultText);
        m_Text[trainerMeesage].SetAnchor(TextAnchor.UpperLeft);
        m_Text[trainerMeesage].SetColor(1f, 1f, 1f, 1f);
        m_Text[trainerMeesage].SetSize(0.6f);

        int itemWindowID = (int)eItemWindow.SINGLE;
        int currentScrollID = 0;
        int scrollButtonID = 0;
        // A rebuild fills the window from CreateSkillIDList and resets the scroll to 0, the top of
        // the list.
        if (changeProcess)
        {
            var winsprite = new CsvToArray(m_ItemWindowSpriteLayout);
            var skillIDs = this.CreateSkillIDList();
            m_ItemWindow[itemWindowID].Change(winsprite, skillIDs, skillIDs.Length);
            m_Scroll[currentScrollID] = 0f;
            m_ItemWindow[itemWindowID].SetScrollV(m_Scroll[currentScrollID]);
        }
        m_ItemWindow[itemWindowID].SetVisible(true);
        m_ItemWindow[itemWindowID].SetDisableTime(0.3f);
        m_ItemWindow[itemWindowID].SetDisableSelect(false);
        if (changeProcess)
        {
            // The swipe range runs from the negated content height up to 0. A GetMaxScrollY of 960
            // gives [-960, 0], matching the negative scroll values used elsewhere.
            float min = m_ItemWindow[itemWindowID].GetMaxScrollY() * -1f;
            float max = 0f;
            m_InputSwipe[currentScrollID].ResetScroll();
            m_InputSwipe[currentScrollID].SetScrollLoop(false, false);
            m_InputSwipe[currentScrollID].Initialize(min, max, m_Scroll[currentScrollID], 0);
        }

        m_ScrollButton[scrollButtonID].SetVisible(true);
        if (changeProcess)
        {
            // The scroll bar is sized from the full list height against the visible window height.
            float windowSizeY = m_ItemWindow[itemWindowID].GetWindowHeight();
            float maxSizeY = m_ItemWindow[itemWindowID].GetMaxSizeY();
            m_ScrollButton[scrollButtonID].ChangeDispParam(maxSizeY, windowSizeY, 0);
        }

        m_Process = eProcess.SELECT_SKILL;
    }

    /// <summary>
    /// Shows the trainer-selection screen: it fills three trainer slots from m_TrainerList and
    /// highlights the user's selected trainer.
    /// </summary>
    void SetDrawSelectTrainer(bool changeProcess = false)
    {
        // The sprite range runs through TRAINER_SELECT_ICON_3 + 3 and the text range through
        // TRAINER_NAME_3 + 1, both inclusive.
        for (int i = (int)eSprite.SELECT_TRAINER_SELECT; i <= (int)eSprite.TRAINER_SELECT_ICON_3 + 3; i++)
        {
            m_Sprite[i].SetVisible(true);
        }
        if (changeProcess)
        {
            // The start animation plays only when this screen is newly entered and
            // m_ProcessPlayAnimeStart is set.
            if (m_ProcessPlayAnimeStart)
            {
                for (int i = (int)eSprite.SELECT_TRAINER; i <= (int)eSprite.SELECT_TRAINER; i++)
                {
                    m_Sprite[i].AnimPlay((int)eSpriteAnime.SELECT_TRAINER_ANIME_START);
                    m_Sprite[i].AnimSample();
                }
            }
        }
        for (int i = (int)eButton.TRAINING_TRAINER_SELECT; i <= (int)eButton.TRAINING_TRAINER_SELECT; i++)
        {
            m_Button[i].SetVisible(true);
        }
        for (int i = (int)eText.TRAINER_NAME_1; i <= (int)eText.TRAINER_NAME_3 + 1; i++)
        {
            m_Text[i].SetVisible(true);
        }
        // There are always three slots. Slots below m_TrainerNum show the trainer's photo and
        // name; the rest get photo 0 and an empty name. With m_TrainerNum 2, slots 0 and 1 are
        // filled and slot 2 is blank, and beyond three only the first three trainers appear.
        for (int num = 0; num < 3; num++)
        {
            int picSpriteID = (int)eSprite.TRAINER_SELECT_ICON_1 + num;
            int nameSpriteID = (int)eText.TRAINER_NAME_1 + num;
            if (num < m_TrainerNum)
            {
                var trainerParam = MenuServerDataMan.GetComponent().GetTrainerData(m_TrainerList[num]);
                this.ChangeTrainerPhoto(picSpriteID, trainerParam.m_PicID, 1);
                m_Text[nameSpriteID].SetText(trainerParam.m_Name);
                m_Text[nameSpriteID].SetSize(0.6f);
                m_Text[nameSpriteID].SetAnchor(TextAnchor.MiddleCenter);
            }
            else
            {
                this.ChangeTrainerPhoto(picSpriteID, 0, 1);
                m_Text[nameSpriteID].SetText(string.Empty);
            }
        }
        // The current choice is re-applied after the slots are filled so the selection matches the
        // newly drawn photos and names.
        this.SelectTrainer(MonoSingleton<UserData>.instance.SelectTrainerID, true);
        m_Process = eProcess.SELECT_TRAINER;
    }
}
