// UnityEngine
using UnityEngine;
using UnityEngine.UI;

//----------------------------------------------.
//  スキルウィンドウ編集 (PVP用)
//----------------------------------------------.
public partial class TabSkillEditTag : MonoBehaviour
{
    //----------------------------------------------.
    //  判定条件ステータス表示.
    //----------------------------------------------.
    public void SetDispSelectSkillRegulationLimit(bool visible, int[] skill)
    {
        // In SELL mode the panel is always forced into the hidden branch, whatever the caller
        // passed, so the regulation sprite and the numbers 12 and 13 are switched off rather than
        // left as they were.
        if (m_Type == eType.SELL)
        {
            visible = false;
        }

        // 有効/無効.
        if (visible != false)
        {
            // 表示開始.
            for (int i = 9; i <= 9; ++i)
            {
                // The loop covers only index 9, so the regulation sprite at index 9 is the only
                // sprite switched on here; the hide branch below turns off the same index.
                m_Sprite[i].gameObject.SetActive(true);
            }

            // 戦力を算出.
            int power = 0;
            // Only the first three entries of skill are read, so the array must hold at least
            // three IDs. The callers in this document build it from the three skill slots.
            for (int i = 0; i < 3; ++i)
            {
                float damage = GetDamage(skill[i]);
                // Each damage is truncated to int before it is added. For example, damages 120.7,
                // 80.2 and 0.9 give 120 + 80 + 0 = 200, not 201.
                power += (int)damage;
            }

            // 現在の戦力.
            {
                int idx = 12;
                m_Number[idx].SetVisible(visible);
                m_Number[idx].ChangeDisp(power);
                // The current power is flagged as over when it strictly exceeds the limit. A power
                // of 200 with a limit of 200 is not over, and a limit of 0 marks any positive
                // power as over.
                bool bOver = power > (int)m_RegulationMaxPower ? true : false;
                m_Number[idx].SetAnime(bOver, 1f, 0);
            }

            // 条件戦力.
            {
                int  idx     = 13;
                // Number 13 is hidden when no positive limit is set, while number 12 above stays
                // visible. This narrowed flag is used only for index 13.
                visible &= m_RegulationMaxPower > 0 ? true : false;
                m_Number[idx].SetVisible(visible);
                m_Number[idx].ChangeDisp(m_RegulationMaxPower);
            }
        }
        else
        {
            // 表示終了.
            for (int i = 9; i <= 9; ++i)
            {
                m_Sprite[i].gameObject.SetActive(false);
            }
            // Hides both power numbers, 12 and 13, which the show branch drives.
            for (int i = 12; i <= 13; ++i)
            {
                m_Number[i].SetVisible(false);
            }
        }
    }

    //----------------------------------------------.
    //  ユーザ情報表示.
    //----------------------------------------------.
    public void SetDispUserPowerUpRate(bool visible, bool outCall = false, int skillID = 0)
    {
        // 外部から呼び出されたなら進行度を強要
        if( outCall && visible == true )
        {
            // When called from outside with visible true, the current process decides the outcome.
            // SELECT_SLOT hands off to ChangeDispSelectSlot and returns at once. The listed skill
            // and two-platoon processes keep the panel visible, and every other process hides it.
            if (m_Process == eProcess.SELECT_SLOT) { ChangeDispSelectSlot(); return; }
            else if (m_Process == eProcess.SELECT_SKILL ||
                    m_Process == eProcess.EXPLAIN_SKILL ||
                    m_Process == eProcess.SORT_SKILL ||
                    m_Process == eProcess.CONFIRM_SELL_SKILL ||
                    m_Process == eProcess.SELECT_TWO_PLATOONS ||
                    m_Process == eProcess.EXPLAIN_TWO_PLATOONS ||
                    m_Process == eProcess.CONFIRM_BUY_TWO_PLATOONS_SKILL) { ; }
            else { visible = false; }

            // For outside calls, the skillID argument is replaced by the last skill used for the
            // total calculation. This happens even when visible was just cleared, although the
            // value is then unused.
            skillID = m_LastTotalCalcSkillID;
        }

        // 有効/無効.
        if (visible != false)
        {
            // 表示開始.
            bool isTwoPlatoons = false;
            // A skillID of 0 or less skips the lookup, so the panel is treated as a normal
            // single-platoon skill. An unknown ID, where GetData returns null, is treated the same
            // way.
            if( skillID > 0 )
            {
                SkillInfoData skill_data = MonoSingleton<SkillInfo>.instance.GetData(skillID);
                if (skill_data != null && skill_data.TwoPlatoonsFlag == true)
                {
                    isTwoPlatoons = true;
                }
            }
            // This runs before the m_PowerUp values below are written to the numbers. Anything it
            // sets for the chosen platoon mode is therefore what gets displayed on this call.
            GetUserDataCondition(isTwoPlatoons);

            // Numbers 4 to 10 are made visible except index 9. Index 9 still receives a value at
            // the ChangeDisp below but keeps its current visibility.
            for (int i = 4; i <= 10; ++i)
            {
				//Damage削除
				if (i == 9)
				{
					// Index 9 is skipped, so its visibility is not switched on here.
					continue;
				}
                m_Number[i].SetVisible(true);

            }

            // Numbers 5 to 10 take the power-up values in a fixed order: parts, level, condition,
            // skill type, discipline and discipline up.
            m_Number[ 5].ChangeDisp(m_PowerUpParts);
            m_Number[ 6].ChangeDisp(m_PowerUpLevel);
            m_Number[ 7].ChangeDisp(m_PowerUpCondition);
            m_Number[ 8].ChangeDisp(m_PowerUpSkillType);
            m_Number[ 9].ChangeDisp(m_PowerUpDiscipline);
            m_Number[10].ChangeDisp(m_PowerUpDisciplineUp);

            // 得意.
            {
                int idx = (int)eIcon.LV5_ADD_SKILL;
                // A negative selected skill type hides the icon and passes frame 0 instead. For
                // example, -1 becomes hidden with type 0, and 3 is shown with type 3.
                bool visible2 = m_SelectSkillType >= 0 ? true : false;
                int type = m_SelectSkillType >= 0 ? m_SelectSkillType : 0;
                // The skill-type icon is always hidden for two-platoon skills, even when a skill
                // type is selected.
                if(isTwoPlatoons == true) { visible2 = false; }
                m_Icon[idx].ChangeDisp(type);
                m_Icon[idx].SetVisible(visible2);
            }

            // パーツ.
            {
                int idx = (int)eIcon.UP_DOWN1;
                bool visible2 = m_PowerUpParts != 0 ? true : false;
                // The icon frame is 0 for a non-negative value and 1 for a negative one. For
                // example, -3 selects frame 1 and 0 selects frame 0.
                int type = m_PowerUpParts >= 0 ? 0 : 1;
				visible2 = false;
                m_Icon[idx].ChangeDisp(type);
                m_Icon[idx].SetVisible(visible2);
            }

            // レベル.
            {
                int idx = (int)eIcon.UP_DOWN2;
                bool visible2 = m_PowerUpLevel != 0 ? true : false;
                int type = m_PowerUpLevel >= 0 ? 0 : 1;
				visible2 = false;
                m_Icon[idx].ChangeDisp(type);
                m_Icon[idx].SetVisible(visible2);
            }
            
            // コンディション.
            {
                int idx = (int)eIcon.UP_DOWN3;
                bool visible2 = m_PowerUpCondition != 0 ? true : false;
                int type = m_PowerUpCondition >= 0 ? 0 : 1;
				visible2 = false;
                m_Icon[idx].ChangeDisp(type);
                m_Icon[idx].SetVisible(visible2);
            }

            // Only outside calls refresh the total rate and the attack number 3. Internal callers
            // such as UpdateSelectSkill set number 3 themselves.
            if( outCall == true )
            {
                ChangeDispUserTotalPowerUpRate(m_LastTotalCalcSkillID);
                // When the last calculated skill ID is below 1, the attack shows 1 instead of
                // calling GetDamage.
                int damage = m_LastTotalCalcSkillID >= 1 ? (int)GetDamage(m_LastTotalCalcSkillID) : 1;
                m_Number[ 3].ChangeDisp(damage);
            }
        }
        else
        {
            // 表示終了.
            for (int i = 4; i <= 11; ++i)
            {
                // The hide branch also turns off number 11, which the show branch never touches.
                m_Number[i].SetVisible(false);
            }
            for (int i = 7; i <= 10; ++i)
            {
                // Icons 7 to 10 are hidden as a block. This range is assumed to hold the
                // skill-type icon and the three up/down icons driven in the show branch.
                m_Icon[i].SetVisible(false);
            }
        }
    }






    //----------------------------------------------.
    //  購入確認ウィンドウ起動処理.
    //----------------------------------------------.
    public void StartDispConfirmBuy(WindowConfirmSkill.eMode mode, int slot, int id)
    {
        // The slot and item are stored before the window opens. Later confirm handling reads them
        // from these fields rather than from the arguments.
        m_SelectSlot    = slot;
        m_TempSelectItem = id;

        // Clears the slot-selection drawing first, so the confirm window does not open over the
        // slot screen.
        ClearDrawSelectSlot();

        // Any mode other than SKILL, PERFORMANCE or VOICE still stores the slot and item and
        // clears the slot screen, but opens no window and leaves m_Process unchanged.
        if (mode == WindowConfirmSkill.eMode.SKILL)
        {
            SetDrawSelectSkill(true);
            SetDrawExplainSkill(false);
            // m_Process is set directly, not through SetDrawWaitEffect. The 0.2-second wait and
            // the cleanup in UpdateWaitEffect are therefore bypassed.
            m_WindowConfirmSkill.Open(WindowConfirmSkill.eMode.SKILL, m_TempSelectItem, false);
            m_Process = eProcess.CONFIRM_BUY_SKILL;
        }
        else if (mode == WindowConfirmSkill.eMode.PERFORMANCE)
        {
            SetDrawSelectPerformance(true);
            SetDrawExplainPerformance(false);
            m_WindowConfirmSkill.Open(WindowConfirmSkill.eMode.PERFORMANCE, m_TempSelectItem, false);
            m_Process = eProcess.CONFIRM_BUY_PERFORMANCE;
       }
        else if (mode == WindowConfirmSkill.eMode.VOICE)
        {
            SetDrawSelectVoice(true);
            SetDrawExplainVoice(false);
            m_WindowConfirmSkill.Open(WindowConfirmSkill.eMode.VOICE, m_TempSelectItem, false);
            m_Process = eProcess.CONFIRM_BUY_VOICE;
        }
    }







    //----------------------------------------------.
    //  進行処理切り替え更新.
    //----------------------------------------------.
    private void UpdateWaitEffect()
    {
        // next stays false for any m_NextProcess not listed below, such as NULL. In that case the
        // timer keeps running but no switch happens.
        bool next = false;

        // m_InitProcess marks that the waiting process has started. It is set true on the first
        // frame and cleared again when the switch completes.
        if (m_InitProcess == false)
        {
            m_InitProcess = true;
        }

        // The delay is measured with Time.deltaTime, so it is frame-rate independent. At 60 fps,
        // 0.2 seconds is reached after about 12 frames.
        m_ProcessTimer += Time.deltaTime;
        // Every listed target process currently waits the same 0.2 seconds. A per-process delay
        // would be set in its own case.
        switch (m_NextProcess)
        {
            case eProcess.SELECT_SLOT:              next = m_ProcessTimer >= 0.2f ? true : false; break;
            case eProcess.SELECT_SKILL:             next = m_ProcessTimer >= 0.2f ? true : false; break;
            case eProcess.EXPLAIN_SKILL:            next = m_ProcessTimer >= 0.2f ? true : false; break;
            case eProcess.CONFIRM_SELL_SKILL:       next = m_ProcessTimer >= 0.2f ? true : false; break;
            case eProcess.SORT_SKILL:               next = m_ProcessTimer >= 0.2f ? true : false; break;

            case eProcess.SELECT_PERFORMANCE:       next = m_ProcessTimer >= 0.2f ? true : false; break;
            case eProcess.EXPLAIN_PERFORMANCE:      next = m_ProcessTimer >= 0.2f ? true : false; break;
            case eProcess.SELECT_VOICE:             next = m_ProcessTimer >= 0.2f ? true : false; break;
            case eProcess.EXPLAIN_VOICE:            next = m_ProcessTimer >= 0.2f ? true : false; break;

            case eProcess.SELECT_TWO_PLATOONS:      next = m_ProcessTimer >= 0.2f ? true : false; break;
            case eProcess.EXPLAIN_TWO_PLATOONS:     next = m_ProcessTimer >= 0.2f ? true : false; break;

			case eProcess.CONFIRM_BUY_SKILL:        next = m_ProcessTimer >= 0.2f ? true : false; break;
            case eProcess.CONFIRM_BUY_PERFORMANCE:  next = m_ProcessTimer >= 0.2f ? true : false; break;
            case eProcess.CONFIRM_BUY_VOICE:        next = m_ProcessTimer >= 0.2f ? true : false; break;
			case eProcess.CONFIRM_BUY_TWO_PLATOONS_SKILL: next = m_ProcessTimer >= 0.2f ? true : false; break;
        }
        // The switch runs only once, on the frame the delay is reached. Until then the current
        // process keeps its state.
        if (next != false)
        {
            // 画面クリア.
            if (m_ProcessClearDraw != false)
            {
                // Only processes whose cancel flag is set get their drawing cleared, and only when
                // m_ProcessClearDraw is true. Callers that set it false, such as sort, keep the
                // previous screen drawn underneath.
                for (int i = 0; i < (int)eProcess.MAX; ++i)
                {
                    if (m_CancelProcessFlag[i] != false)
                    {
                        switch ((eProcess)i)
                        {
                            case eProcess.SELECT_SLOT:              ClearDrawSelectSlot(); break;
                            case eProcess.SELECT_SKILL:             ClearDrawSelectSkill(); break;
                            case eProcess.EXPLAIN_SKILL:            ClearDrawExplainSkill(); break;
                            case eProcess.CONFIRM_SELL_SKILL:       ClearDrawConfirmSellSkill(); break;
                            case eProcess.SORT_SKILL:               ClearDrawSortSkill(); break;
                            
                            case eProcess.SELECT_PERFORMANCE:       ClearDrawSelectPerformance(); break;
                            case eProcess.EXPLAIN_PERFORMANCE:      ClearDrawExplainPerformance(); break;
                            case eProcess.SELECT_VOICE:             ClearDrawSelectVoice(); break;
                            case eProcess.EXPLAIN_VOICE:            ClearDrawExplainVoice(); break;

                            case eProcess.SELECT_TWO_PLATOONS:      ClearDrawSelectTwoPlatoons(); break;
                            case eProcess.EXPLAIN_TWO_PLATOONS:     ClearDrawExplainTwoPlatoons(); break;

     						case eProcess.CONFIRM_BUY_SKILL:        ClearDrawConfirmBuySkill(); break;
                            case eProcess.CONFIRM_BUY_PERFORMANCE:  ClearDrawConfirmBuyPerformance(); break;
                            case eProcess.CONFIRM_BUY_VOICE:        ClearDrawConfirmBuyVoice(); break;
							case eProcess.CONFIRM_BUY_TWO_PLATOONS_SKILL:        ClearDrawConfirmBuyTwoPlatoonsSkill(); break;
                        }
                    }
                }
            }
            // 更新.
            m_Process = m_NextProcess;
            // NULL marks that no switch is pending, so later calls leave next false until a new
            // target is set.
            m_NextProcess = eProcess.NULL;
            // Cancel flags are cleared after use, so a flag set for one switch never carries over
            // to the next.
            for (int i = 0; i < (int)eProcess.MAX; ++i)
            {
                m_CancelProcessFlag[i] = false;
            }
            // Resets the per-switch state. The animation and clear flags return to true, so any
            // caller that wants other values must set them again before each SetDrawWaitEffect.
            m_InitProcess = false;
            m_ProcessTimer = 0f;
            m_ProcessPlayAnimeStart = true;
            m_ProcessPlayAnimeEnd = true;
            m_ProcessClearDraw = true;
            // Raises CHANGE_PROCESS on the shared connect data, which is how the switch is
            // reported outside this class.
            m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
        }
    }

    //----------------------------------------------.
    //  スキル編集：セレクトスキル更新.
    //----------------------------------------------.
    private void UpdateSelectSlot()
    {
        // Allows 3D control while the slot screen is active. The skill list and explain screens
        // set the same flag.
        m_Connect.m_EnableControl3D = true;
        {
            // Swipe index 1 is the slot screen's horizontal deck swipe. It only reacts when
            // m_InputEnable is still true this frame.
            int idx = 1;
            m_InputSwipe[idx].Update(m_InputEnable);
            if (m_InputSwipe[idx].IsEndSlide() != false)
            {
                // A negative horizontal rate moves to the next deck and a positive rate to the
                // previous one, each bounded to 0..DeckNum-1. For example, with DeckNum 3 and set
                // 2, a negative swipe does nothing.
                float rate = m_InputSwipe[idx].GetSwipeScrollH();
                if (rate < 0 && MonoSingleton<UserData>.instance.TagSkillSetId < (MonoSingleton<UserData>.instance.DeckNum-1))
                {
                    m_InputEnable = false;
                    MonoSingleton<UserData>.instance.TagSkillSetId++;
                    // After the set ID changes, ApplyTagFullParam runs before the slot screen is
                    // redrawn, so the redraw reflects the new deck.
                    MonoSingleton<UserData>.instance.ApplyTagFullParam();
                    SetDrawSelectSlot(false);
                    CloseMessage();
                    SetSkillAttackFade(false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                }
                else if (rate > 0 && 0 < MonoSingleton<UserData>.instance.TagSkillSetId)
                {
                    m_InputEnable = false;
                    MonoSingleton<UserData>.instance.TagSkillSetId--;
                    MonoSingleton<UserData>.instance.ApplyTagFullParam();
                    SetDrawSelectSlot(false);
                    CloseMessage();
                    SetSkillAttackFade(false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                }
            }
        }

        // セレクトボタン更新：スキル１ ～ コンボアイコン３.
        for (int i = (int)eButton.SELECT_SKILL_1; i <= (int)eButton.SELECT_ICON_3; ++i)
        {
            if (m_InputEnable != false)
            {
                if (m_Button[i].IsButton() != false)
                {
                    m_InputEnable = false;
                    m_SelectSlot = i;
                    SetWindowCameraRect(true, false);
                    // The skill list opens through the timed switch in UpdateWaitEffect rather
                    // than at once.
                    SetDrawWaitEffect(eProcess.SELECT_SKILL, true);
                    CloseMessage();
                    SetSkillAttackFade(false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    // A button that is held but not yet released disables input for the rest of
                    // this frame. This stops later buttons and the combo icons from reacting while
                    // a press is in progress.
                    if (m_Button[i].IsDown() != false)
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }

        // セレクトパフォーマンス更新.
        for (int i = (int)eButton.SELECT_PERFORMANCE; i <= (int)eButton.SELECT_PERFORMANCE; ++i)
        {
            if (m_InputEnable != false)
            {
                if (m_Button[i].IsButton() != false)
                {
                    m_InputEnable = false;
                    m_SelectSlot = (int)eSlot.PERFORMANCE;
                    SetWindowCameraRect(true, false);
                    SetDrawWaitEffect(eProcess.SELECT_PERFORMANCE, true);
                    CloseMessage();
                    SetSkillAttackFade(false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    if (m_Button[i].IsDown() != false)
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }

        // セレクトボイス更新.
        for (int i = (int)eButton.SELECT_VOICE; i <= (int)eButton.SELECT_VOICE; ++i)
        {
            if (m_InputEnable != false)
            {
                if (m_Button[i].IsButton() != false)
                {
                    m_InputEnable = false;
                    m_SelectSlot = (int)eSlot.VOICE;
                    SetWindowCameraRect(true, false);
                    SetDrawWaitEffect(eProcess.SELECT_VOICE, true);
                    CloseMessage();
                    SetSkillAttackFade(false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    if (m_Button[i].IsDown() != false)
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }
        
        // セレクト二個小隊更新.
        for (int i = (int)eButton.SELECT_TWO_PLATOONS; i <= (int)eButton.SELECT_TWO_PLATOONS; ++i)
        {
            if (m_InputEnable != false)
            {
                if (m_Button[i].IsButton() != false)
                {
                    m_InputEnable = false;
                    m_SelectSlot = (int)eSlot.TWO_PLATOONS;
                    SetWindowCameraRect(true, false);
                    SetDrawWaitEffect(eProcess.SELECT_TWO_PLATOONS, true);
                    CloseMessage();
                    SetSkillAttackFade(false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    if (m_Button[i].IsDown() != false)
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }

        // セレクトデッキ更新.
        for (int i = (int)eButton.SELECT_DECK_L; i <= (int)eButton.SELECT_DECK_R; ++i)
        {
            // The L and R deck buttons step the set ID and clamp it at the ends instead of
            // wrapping. For example, with DeckNum 1, pressing R leaves it at 0.
            if (m_InputEnable != false)
            {
                if (m_Button[i].IsButton() != false)
                {
                    m_InputEnable = false;
                    if( i == (int)eButton.SELECT_DECK_L ) {
                        MonoSingleton<UserData>.instance.TagSkillSetId = (0 < MonoSingleton<UserData>.instance.TagSkillSetId ? MonoSingleton<UserData>.instance.TagSkillSetId - 1 : 0);
                    } else {
                        MonoSingleton<UserData>.instance.TagSkillSetId = (MonoSingleton<UserData>.instance.TagSkillSetId < (MonoSingleton<UserData>.instance.DeckNum - 1) ? MonoSingleton<UserData>.instance.TagSkillSetId + 1 : (MonoSingleton<UserData>.instance.DeckNum - 1));
                    }
                    MonoSingleton<UserData>.instance.ApplyTagFullParam();
                    SetDrawSelectSlot(false);
                    CloseMessage();
                    SetSkillAttackFade(false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    if (m_Button[i].IsDown() != false)
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }

        // Combo icons are only checked when no button above took the input this frame.
        if (m_InputEnable != false)
        {
            m_InputEnable = UpdateInpuComboIcon(m_InputEnable, true);
        }

        //	左デッキ光りタイミング
        if (m_EnableSelectDeckL != false && m_Button[(int)eButton.SELECT_DECK_L].IsAnim(0) == false)
        {
            m_Button[(int)eButton.SELECT_DECK_L].AnimPlay(0);
        }

        //	右デッキ光りタイミング
        if (m_EnableSelectDeckR != false && m_Button[(int)eButton.SELECT_DECK_R].IsAnim(0) == false)
        {
            m_Button[(int)eButton.SELECT_DECK_R].AnimPlay(0);
        }
    }

    //----------------------------------------------.
    //  スキル編集：スキル一覧更新.
    //----------------------------------------------.
    private void UpdateSelectSkill()
    {
        m_Connect.m_EnableControl3D = true;
        // Cancel goes back to the slot screen through the timed switch and the default clear
        // flags.
        for (int i = (int)eButton.SELECT_CANCEL; i <= (int)eButton.SELECT_CANCEL; ++i)
        {
            if (m_InputEnable != false)
            {
                if (m_Button[i].IsButton() != false)
                {
                    m_InputEnable = false;
                    SetDrawWaitEffect(eProcess.SELECT_SLOT, true);
                    CloseMessage();
                    SetSkillAttackFade(false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    if (m_Button[i].IsDown() != false)
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }

        for (int i = (int)eButton.SELECT_SORT; i <= (int)eButton.SELECT_SORT; ++i)
        {
            if (m_InputEnable != false)
            {
                if (m_Button[i].IsButton() != false)
                {
                    // The sort window canvas is shown at once. The flags are then set so that
                    // UpdateWaitEffect skips clearing and the skill list stays drawn behind it.
                    m_SortWindow.SetCanvasVisible(true);
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = true;
                    m_ProcessPlayAnimeEnd = false;
                    m_ProcessClearDraw = false;
                    SetDrawWaitEffect(eProcess.SORT_SKILL, true);
                    CloseMessage();
                    SetSkillAttackFade(false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    if (m_Button[i].IsDown() != false)
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }

        // These three enum indices select the list window, swipe input and scroll bar that belong
        // to the skill list.
        int idx_skill_window = (int)eItemWindow.SELECT_SKILL;
        int idx_swipe = (int)eInputSwipe.SELECT_SKILL;
        int idx_scroll = (int)eScrollButton.SELECT_SKILL;

        // Both cursor values use -1 for no element. The cursor is the confirmed pick and touch is
        // the element currently being pressed.
        int cursor = m_ItemWindow[idx_skill_window].GetCursorElement();
        int touch = m_ItemWindow[idx_skill_window].GetTouchCursorElement();

        // スキルアイテムウィンドウ更新.
        if ((cursor != -1) && (m_ItemWindow[idx_skill_window].IsChosenItem() != false))
        {
            SkillInfoData skill_data = MonoSingleton<SkillInfo>.instance.GetData(cursor);

            m_TempSelectItem = cursor;
            m_ProcessPlayAnimeStart = true;
            m_ProcessPlayAnimeEnd = false;
            m_ProcessClearDraw = false;
            MonoSingleton<UserData>.instance.ApplyTagFullParam(m_SelectSlot, cursor);
            SetDrawWaitEffect(eProcess.EXPLAIN_SKILL, true);
            // New skills also raise SELECT_NEW_SKILL with the ID. Because this overwrites
            // m_Connect.m_Condition, it is the condition left set on this frame.
            if ( skill_data != null && skill_data.NewFlag == true)
            {
                m_Connect.m_Condition = eCondition.SELECT_NEW_SKILL;
                m_Connect.m_SelectItemID = cursor;
            }
            m_ItemWindow[idx_skill_window].SetDisableTime(0.5f);
            CloseMessage();
            SetSkillAttackFade(false);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            return;
        }
        else
        {
            // 選択中スキル更新.
            if (m_TouchSkillID != touch)
            {
                bool reset = false;
                // Releasing the touch, where touch is -1, falls back to the skill already equipped
                // in the slot, so the display returns to the saved state.
                if (touch == -1)
                {
                    reset = true;
                    touch = m_SelectItem[m_SelectSlot];
                }

                MonoSingleton<UserData>.instance.ApplyTagFullParam(m_SelectSlot, touch);

                // PowerUp計算条件のステータスを取得してから計算を行う.
                int cond = MenuCommon.GetPartnerDamageCondition();
                // Home is the damage of the equipped skill and away is the damage of the pressed
                // one, both under the partner condition. For example, home 300 and away 420 give a
                // diff of 120.
                int home = (int)GetDamage(m_SelectItem[m_SelectSlot], cond);
                int away = (int)GetDamage(touch, cond);
                int diff = away - home;

                m_TouchSkillID = touch;
                if (reset != false)
                {
                    // 設定アタック.
                    m_Number[3].ChangeDisp(home);
                    ChangeDispUserTotalPowerUpRate(m_TouchSkillID);
                    // This is called without outCall, so skillID is 0 and the panel is shown as a
                    // single-platoon skill.
                    SetDispUserPowerUpRate(true );

                    int[] select_skill = new int[]{
                                            m_SelectItem[0],
                                            m_SelectItem[1],
                                            m_SelectItem[2] };

                    SetDispSelectSkillRegulationLimit(true, select_skill);
                }
                else
                {
                    // 設定アタック.
                    m_Number[3].ChangeDisp(away);
                    ChangeDispUserTotalPowerUpRate(touch);
                    SetDispUserPowerUpRate(true );

                    // The pressed skill replaces only the selected slot, and only for slots 0 to
                    // 2. For other slots, the three equipped skills are used unchanged.
                    int[] select_skill = new int[]{
                                           m_SelectSlot == 0 ? m_TouchSkillID : m_SelectItem[0],
                                           m_SelectSlot == 1 ? m_TouchSkillID : m_SelectItem[1],
                                           m_SelectSlot == 2 ? m_TouchSkillID : m_SelectItem[2] };

                    SetDispSelectSkillRegulationLimit(true, select_skill);
                }

                // 設定ゲージ.
                m_GaugeMeter[0].ChangeDisp(m_EquipPower, m_EquipPower + diff);

                // 設定コンボ
                if (reset != false)
                {
                    // On reset, -1 and 0 are passed for the slot and skill, so the combo display
                    // shows the equipped set without a substitute.
                    SetDispCombo(MonoSingleton<UserData>.instance.TagPerformance, MonoSingleton<UserData>.instance.TagVoiceNumber, -1, 0);
                }
                else
                {
                    SetDispCombo(MonoSingleton<UserData>.instance.TagPerformance, MonoSingleton<UserData>.instance.TagVoiceNumber, m_SelectSlot, touch);
                }

                // リセット時.
                if (reset != false)
                {
                    // Setting -1 makes the next frame's -1 touch match m_TouchSkillID, so the
                    // reset display runs once instead of every frame.
                    m_TouchSkillID = -1;
                }
                // 経験値参照時.
                else
                {
                    CloseMessage();
                    SetSkillAttackFade(false);
                }
            }
        }

        // アイテムウィンドウ：入力中.
        m_InputEnable &= m_ItemWindow[idx_skill_window].IsInput() ? false : true;

        // スワイプ入力更新.
        m_InputSwipe[idx_swipe].Update( true);
        m_Scroll[idx_swipe] = m_InputSwipe[idx_swipe].GetScrollV();
        m_ItemWindow[idx_skill_window].SetScrollV(m_Scroll[idx_swipe]);

        // スワイプ入力更新：入力中.
        m_InputEnable &= m_InputSwipe[idx_swipe].IsInput() ? false : true;
        // inputEnable is true while the swipe itself is being dragged. It decides whether the
        // swipe or the scroll bar drives the position.
        bool inputEnable = m_InputSwipe[idx_swipe].IsInput();

        bool isInputButton = false;

        // The scroll bar only takes input when nothing earlier in the frame consumed it.
        isInputButton = m_ScrollButton[idx_scroll].UpdateInput(m_InputEnable);

        // スクロールボタン更新：入力中.
        m_InputEnable &= isInputButton ? false : true;
        if (inputEnable != false)
        {
            // While swiping, the bar position is derived from the current scroll and GetMinScrollV
            // through MenuCommon.Division.
            float home = m_InputSwipe[idx_swipe].GetMinScrollV();
            float away = MenuCommon.Division(m_Scroll[idx_swipe], home, 0f);
            m_ScrollButton[idx_scroll].ChangeDispRate(away);
        }
        else if (isInputButton != false)
        {
            float value = m_ScrollButton[idx_scroll].GetMoveRate();
            // Stops any scroll motion left by the swipe before setting a new position, so the
            // bar's position is not moved again by the swipe.
            m_InputSwipe[idx_swipe].StopScroll();
            float min = m_InputSwipe[idx_swipe].GetMinScrollV();
            float max = m_InputSwipe[idx_swipe].GetMaxScrollV();
            // A bar rate of 0 maps to the maximum scroll and 1 to the minimum. For example, with
            // min -1000, max 0 and value 0.3, the scroll is -300.
            float scroll = max + (min - max) * value;
            m_InputSwipe[idx_swipe].SetScrollV(scroll);
            m_ItemWindow[idx_skill_window].SetScrollV(scroll);
        }
        else
        {
            // When neither the swipe nor the bar is in use, the bar still follows the scroll, so
            // any remaining motion stays in sync.
            float home = m_InputSwipe[idx_swipe].GetMinScrollV();
            float away = MenuCommon.Division(m_Scroll[idx_swipe], home, 0f);
            m_ScrollButton[idx_scroll].ChangeDispRate(away);
        }

        if (m_InputEnable != false)
        {
            m_InputEnable = UpdateInpuComboIcon(m_InputEnable, true);
        }
    }

    //----------------------------------------------.
    //  スキル編集: スキル説明更新.
    //----------------------------------------------.
    private void UpdateExplainSkill()
    {
        m_Connect.m_EnableControl3D = true;
        // The list stays blocked on every frame of the explain screen. The exits below shorten the
        // block to 0.5 seconds.
        m_ItemWindow[(int)eItemWindow.SELECT_SKILL ].SetDisableTime(100f);

        // While a message is open, a click only closes it. The method returns, so no button is
        // handled on that frame.
        if (IsOpenMessage() != false)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // メッセージを閉じます.
                CloseMessage();
            }
            return;
        }

        for (int i = (int)eButton.EXPLAIN_CANCEL; i <= (int)eButton.EXPLAIN_CANCEL; ++i)
        {
            if (m_InputEnable != false)
            {
                if (m_Button[i].IsButton() != false)
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    // Cancel calls ApplyTagFullParam without arguments to drop the preview applied
                    // when the item was chosen. It then returns to the list, letting the explain
                    // drawing be cleared.
                    MonoSingleton<UserData>.instance.ApplyTagFullParam();
                    SetDrawWaitEffect(eProcess.SELECT_SKILL, false);
                    m_ItemWindow[(int)eItemWindow.SELECT_SKILL ].SetDisableTime(0.5f);

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    if (m_Button[i].IsDown() != false)
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }

        for (int i = (int)eButton.EXPLAIN_ANIMATION; i <= (int)eButton.EXPLAIN_ANIMATION; ++i)
        {
            if (m_InputEnable != false)
            {
                if (m_Button[i].IsButton() != false)
                {
                    m_InputEnable = false;

                    // Only raises the animation condition. The process does not change, so the
                    // explain screen stays open.
                    m_Connect.m_Condition = eCondition.PLAY_ANIMATION_SKILL;

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    if (m_Button[i].IsDown() != false)
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }

        for (int i = (int)eButton.EXPLAIN_BUY; i <= (int)eButton.EXPLAIN_BUY; ++i)
        {
            if (m_InputEnable != false)
            {
                if (m_Button[i].IsButton() != false)
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = true;
                    m_ProcessPlayAnimeEnd = false;
                    m_ProcessClearDraw = false;
                    // The flag is cleared so the buy confirmation treats this as a regular skill
                    // purchase, not a two-platoon one.
                    m_BuyTwoPlatoonsSkillFlag = false;
                    SetDrawWaitEffect(eProcess.CONFIRM_BUY_SKILL, false);
                    m_ItemWindow[(int)eItemWindow.SELECT_SKILL ].SetDisableTime(0.5f);

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    if (m_Button[i].IsDown() != false)
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }

        for (int i = (int)eButton.EXPLAIN_ADD; i <= (int)eButton.EXPLAIN_ADD; ++i)
        {
            if (m_InputEnable != false)
            {
                if (m_Button[i].IsButton() != false)
                {
                    m_InputEnable = false;

                    // When OpenDisableTagSkill returns true, only the sound plays and the loop
                    // exits. Input is already disabled, so nothing else reacts this frame.
                    if (OpenDisableTagSkill() != false)
                    {
                        // EMPTYスキルの場合は飛ばす.
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        break;
                    }

                    // If the chosen skill already sits in another skill slot, the two slots swap.
                    // For example, slots [5,7,9] with item 9 set into slot 0 give j=2 and become
                    // [9,7,5].
                    for (int j = 0; j <= (int)eSlot.SKILL_3; ++j)
                    {
                        if (m_SelectItem[j] == m_TempSelectItem)
                        {
                            int id = m_SelectItem[j];
                            m_SelectItem[j] = m_SelectItem[m_SelectSlot];
                            m_SelectItem[m_SelectSlot] = id;
                            break;
                        }
                    }

                    // Writes the chosen skill into the slot in every case. When no swap happened,
                    // the old skill in that slot is simply replaced.
                    m_SelectItem[m_SelectSlot] = m_TempSelectItem;

                    SkillInfoData skill_data = MonoSingleton<SkillInfo>.instance.GetData(m_TempSelectItem);
                    if (skill_data != null && skill_data.NewFlag == true)
                    {
                        m_Connect.m_Condition = eCondition.SELECT_NEW_SKILL;
                        m_Connect.m_SelectItemID = m_TempSelectItem;
                    }

                    // SetUserData runs before ApplyTagFullParam, so the applied parameters include
                    // the new slot contents.
                    SetUserData();
                    MonoSingleton<UserData>.instance.ApplyTagFullParam();
                    // Marks the skill list for clearing, so UpdateWaitEffect removes its drawing
                    // when the screen goes directly back to slot selection.
                    m_CancelProcessFlag[(int)eProcess.SELECT_SKILL] = true;
                    SetDrawWaitEffect(eProcess.SELECT_SLOT, true);

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    if (m_Button[i].IsDown() != false)
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }

        for (int i = (int)eButton.EXPLAIN_SELL; i <= (int)eButton.EXPLAIN_SELL; ++i)
        {
            if (m_InputEnable != false)
            {
                if (m_Button[i].IsButton() != false)
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = true;
                    m_ProcessPlayAnimeEnd = false;
                    m_ProcessClearDraw = false;
                    SetDrawWaitEffect(eProcess.CONFIRM_SELL_SKILL, false);
                    m_ItemWindow[(int)eItemWindow.SELECT_SKILL ].SetDisableTime(0.5f);

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    if (m_Button[i].IsDown() != false)
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }

        if (m_InputEnable != false)
        {
            bool touch = Input.GetMouseButtonDown(0);
            if (touch != false)
            {
                // Mouse y is flipped against Screen.height because Input.mousePosition has its
                // origin at the bottom left, while IsInside is given a top-left based y.
                Vector3 touchPos = new Vector3( Input.mousePosition.x, Screen.height-Input.mousePosition.y, 0.0f);
                // A tap inside the explain dialog body but outside its message area acts like
                // cancel and restores the equipped parameters.
                if (m_Sprite[((int)eSprite.DIALOG_EXPLAIN_BODY )].IsInside(touchPos.x, touchPos.y) != false &&
                    m_Sprite[((int)eSprite.DIALOG_EXPLAIN_MESSAGE_BODY )].IsInside(touchPos.x, touchPos.y) == false)
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    MonoSingleton<UserData>.instance.ApplyTagFullParam();
                    SetDrawWaitEffect(eProcess.SELECT_SKILL, false);
                    m_ItemWindow[(int)eItemWindow.SELECT_SKILL ].SetDisableTime(0.5f);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    // Other taps go to the combo icons first. A message is closed only if the
                    // icons left input enabled.
                    m_InputEnable = UpdateInpuComboIcon(m_InputEnable, false);
                    if (m_InputEnable != false)
                    {
                        // メッセージ表示中にウィンドウ以外の場所をタップでメッセージを閉じる.
                        if( CloseMessage() != false)
                        {
                            SetSkillAttackFade(false);
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        }
                    }
                }
            }
        }
    }

    //----------------------------------------------.
    //  スキル編集：売却更新.
    //----------------------------------------------.
    private void UpdateConfirmSellSkill()
    {
        // スキルアイテムウィンドウ：入力禁止.
        m_ItemWindow[(int)eItemWindow.SELECT_SKILL ].SetDisableTime(100f);

        // ウィンドウ入力処理.
        m_InputEnable &= m_WindowSellSkill.UpdateInput(m_InputEnable) ? false : true;

        // コネクト取得.
        WindowSellSkill.ConnectData connect = m_WindowSellSkill.GetConnectData();

        // Only INPUT_BUTTON is handled. Any other condition, or an input other than OK or cancel,
        // leaves the window open.
        switch (connect.m_Condition)
        {
            case WindowSellSkill.eCondition.INPUT_BUTTON:
                {
                    if (connect.m_Input == WindowSellSkill.eInput.SELL_OK)
                    {
                        // On OK, the skill ID and count are handed out through m_Connect with
                        // SELL_SKILL. Both OK and cancel then return to the explain screen with
                        // its drawing cleared.
                        m_Connect.m_SellSkillID = connect.m_SkillID;
                        m_Connect.m_SellSkillNum = connect.m_SkillNum;
                        m_Connect.m_Condition = eCondition.SELL_SKILL;
                        m_ProcessPlayAnimeStart = false;
                        m_ProcessPlayAnimeEnd = true;
                        m_ProcessClearDraw = true;
                        SetDrawWaitEffect(eProcess.EXPLAIN_SKILL, true);
                        m_ItemWindow[(int)eItemWindow.SELECT_SKILL ].SetDisableTime(0.5f);
                    }
                    else if (connect.m_Input == WindowSellSkill.eInput.SELL_CANCEL)
                    {
                        m_ProcessPlayAnimeStart = false;
                        m_ProcessPlayAnimeEnd = true;
                        m_ProcessClearDraw = true;
                        SetDrawWaitEffect(eProcess.EXPLAIN_SKILL, true);
                        m_ItemWindow[(int)eItemWindow.SELECT_SKILL ].SetDisableTime(0.5f);
                    }
                }
                break;
        }
    }
};
