public partial class TabSkillEditTag : UnityEngine.MonoBehaviour
{
    void UpdateSortSkill()
    {
        m_Connect.m_DisableParentInput = true;
        #region ボタン操作
        // SetDisableTime(100.0f) is re-applied on every call, so item window 0 stays disabled for
        // as long as the sort window is being updated. The OK and Cancel branches replace it with
        // 0.5f when the sort window finishes.
        m_ItemWindow[0].SetDisableTime(100.0f);
        // m_InputEnable can only be cleared here, never set back to true. For example, if it is
        // true and m_WindowSortSkill.UpdateInput reports that it consumed input, it becomes false
        // and every later check in this frame is skipped.
        m_InputEnable &= m_WindowSortSkill.UpdateInput(m_InputEnable) ? false : true;
        // The connect data is read after UpdateInput, so m_Condition and m_Input reflect this
        // frame's handling in the sort window.
        WindowSortSkill.ConnectData connect = m_WindowSortSkill.GetConnectData();
        switch (connect.m_Condition)
        {
            case WindowSortSkill.eCondition.INPUT_BUTTON:
                {
                    switch (connect.m_Input)
                    {
                        case WindowSortSkill.eInput.OK:
                            {
                                m_InputEnable = false;
                                // On OK, the type, level, wrestler and limited-flag sort settings
                                // chosen in the sort window are copied into this tab's own sort
                                // state.
                                m_SortSkillType = connect.m_SortSkillType;
                                m_SortSkillLevel = connect.m_SortSkillLevel;
                                m_SortSkillWrestler = connect.m_SortSkillWrestler;
                                // Exactly two limited flags are copied, so both m_SortLimitedFlag
                                // and connect.m_SortLimitedFlag must hold at least two entries.
                                for (int index = 0; index < 2; ++index)
                                {
                                    m_SortLimitedFlag[index] = connect.m_SortLimitedFlag[index];
                                }
                                m_ProcessPlayAnimeStart = false;
                                m_ProcessPlayAnimeEnd = true;
                                m_ProcessClearDraw = true;
                                // OK passes true to SetDrawWaitEffect, while the Cancel branch
                                // passes false for the same SELECT_SKILL process.
                                SetDrawWaitEffect(eProcess.SELECT_SKILL, true);
                                m_ItemWindow[0].SetDisableTime(0.5f);
                                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                                break;
                            }
                        case WindowSortSkill.eInput.CANCEL:
                            {
                                m_InputEnable = false;
                                m_ProcessPlayAnimeStart = false;
                                m_ProcessPlayAnimeEnd = true;
                                m_ProcessClearDraw = true;
                                // Cancel drops the sort window's settings and keeps the current
                                // m_SortSkill* values, but it sets the same closing flags as OK.
                                SetDrawWaitEffect(eProcess.SELECT_SKILL, false);
                                m_ItemWindow[0].SetDisableTime(0.5f);
                                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    break;
                }
            default:
                {
                    break;
                }
        }
        // This check runs after the switch. On a frame where OK or Cancel was handled and the
        // canvas is already hidden, these assignments overwrite the start, end and clear flags set
        // above.
        if (m_SortWindow.GetCanvasVisible() == false)
        {
            m_ProcessPlayAnimeStart = true;
            m_ProcessPlayAnimeEnd = false;
            m_ProcessClearDraw = false;
            SetDrawWaitEffect(eProcess.SELECT_SKILL, true);
        }
        #endregion
    }

    /// <summary>
    /// Handles one frame of the performance list. The back control, the sort button, a chosen list
    /// element, the touch preview, swipe and scroll-bar syncing, and the combo-icon tap are each
    /// checked in that order. Each check clears m_InputEnable when it takes input, so a later check
    /// in the same frame sees the flag already false and does nothing. A chosen element records
    /// m_TempSelectItem, which UpdateExplainPerformance later writes into the slot.
    /// </summary>
    void UpdateSelectPerformance()
    {

        // This loop visits only button 15. A completed press returns to slot selection and closes
        // any open message. IsDown only clears m_InputEnable, so the sort button and the list
        // ignore input for the rest of this frame.
        for (int index = 15; index <= 15; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    SetDrawWaitEffect(eProcess.SELECT_SLOT, true);
                    CloseMessage();
                    SetSkillAttackFade(false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                if (m_Button[index].IsDown() == true) { m_InputEnable = false; break; }
            }
        }
        // The sort button has three outcomes. IsButton opens the sort window. IsDown toggles the
        // "have" filter. IsCancel toggles the filter back.
        for (int index = (int)eButton.BUTTON_PERFORMANCE_SORT; index <= (int)eButton.BUTTON_PERFORMANCE_SORT; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    // Clearing the latch here does not undo a toggle already made by IsDown. The
                    // filter stays in whatever state the last IsDown or IsCancel left it.
                    m_SortHavePerformanceOnTimingFlag = false;
                    m_ProcessPlayAnimeStart = false;
                    SetDrawSelectPerformance(true);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    break;
                }
                if (m_Button[index].IsDown() == true)
                {
                    m_InputEnable = false;
                    // m_SortHavePerformanceOnTimingFlag acts as a one-shot latch, so IsDown
                    // toggles the filter only once per press. For example, with the filter false,
                    // the first IsDown frame sets the latch and turns the filter true; later
                    // IsDown frames change nothing until IsButton or IsCancel clears the latch.
                    if (m_SortHavePerformanceOnTimingFlag == false)
                    {
                        m_SortHavePerformanceOnTimingFlag = true;
                        m_SortHavePerformanceFlag = m_SortHavePerformanceFlag ? false : true;
                        SetDispButtonSortHavePerformance();
                    }
                    break;
                }
                if (m_Button[index].IsCancel() == true)
                {
                    m_InputEnable = false;
                    // IsCancel flips the filter again, which reverses the earlier IsDown toggle,
                    // and refreshes the button display before clearing the latch.
                    m_SortHavePerformanceFlag = m_SortHavePerformanceFlag ? false : true;
                    SetDispButtonSortHavePerformance();
                    m_SortHavePerformanceOnTimingFlag = false;
                    break;
                }
            }
        }
        // These are fixed indices into m_ItemWindow, m_InputSwipe/m_Scroll and m_ScrollButton for
        // this list. The voice and two-platoons updates use the same scrollID 0 with other
        // item-window and scroll-button indices.
        int itemID = 1;
        int scrollID = 0;
        int buttonID = 1;
        // Both element queries use -1 when no element applies. The checks below treat -1 as "no
        // choice" and "touch released".
        int index1 = m_ItemWindow[itemID].GetCursorElement();
        int touchIndex = m_ItemWindow[itemID].GetTouchCursorElement();
        // Choosing an element opens its explanation and returns at once, so the preview, scroll
        // and combo-icon handling are skipped on that frame.
        if (index1 != -1 && m_ItemWindow[itemID].IsChosenItem() == true)
        {
            PerformanceInfoData data = MonoSingleton<PerformanceInfo>.instance.GetData(index1);
            m_TempSelectItem = index1;
            m_ProcessPlayAnimeStart = true;
            m_ProcessPlayAnimeEnd = false;
            m_ProcessClearDraw = false;
            SetDrawWaitEffect(eProcess.EXPLAIN_PERFORMANCE, true);
            // A new-flagged entry is reported to the owner only when PerformanceInfo returns data.
            // A null result still opens the explanation, but m_Connect is left unchanged.
            if (data != null) { if (data.m_NewFlag == true) { m_Connect.m_Condition = eCondition.SELECT_NEW_PERFORMANCE; m_Connect.m_SelectItemID = index1; } }
            m_ItemWindow[itemID].SetDisableTime(0.5f);
            CloseMessage();
            SetSkillAttackFade(false);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            return;
        }
        // The preview is redrawn only when the touched element changes. For example, touching
        // element 4 calls SetDispCombo(4, current voice) and stores 4. Releasing gives -1, which
        // differs from 4, so the combo is restored from UserData and m_TouchPerformanceID becomes
        // -1. Later frames then compare -1 with -1 and skip this block.
        if (m_TouchPerformanceID != touchIndex)
        {
            bool restore_flag = false;
            // In the restore path, the substituted slot selection is stored only briefly:
            // SetDispCombo reads UserData.TagPerformance instead, and m_TouchPerformanceID is
            // reset to -1 below.
            if (touchIndex == -1) { restore_flag = true; touchIndex = m_SelectItem[m_SelectSlot]; }
            m_TouchPerformanceID = touchIndex;
            if (restore_flag == true) { SetDispCombo(MonoSingleton<UserData>.instance.TagPerformance, MonoSingleton<UserData>.instance.TagVoiceNumber, -1, 0); }
            else { SetDispCombo(m_TouchPerformanceID, MonoSingleton<UserData>.instance.TagVoiceNumber, -1, 0); }
            if (restore_flag == true) { m_TouchPerformanceID = -1; }
            else
            {
                CloseMessage();
                SetSkillAttackFade(false);
            }
        }
        // If the list window itself is taking input, the swipe, scroll bar and combo icons ignore
        // input this frame.
        m_InputEnable &= m_ItemWindow[itemID].IsInput() ? false : true;
        bool input_flag = false;
        // The swipe is updated unconditionally. Its scroll value is then mirrored into m_Scroll
        // and the item window so the list follows the drag.
        m_InputSwipe[scrollID].Update(true);
        m_Scroll[scrollID] = m_InputSwipe[scrollID].GetScrollV();
        m_ItemWindow[itemID].SetScrollV(m_Scroll[scrollID]);
        m_InputEnable &= m_InputSwipe[scrollID].IsInput() ? false : true;
        // input_flag is read after the &= above, so it reports the swipe's own state rather than
        // the combined enable flag.
        input_flag = m_InputSwipe[scrollID].IsInput();
        if (input_flag == true)
        {
            CloseMessage();
            SetSkillAttackFade(false);
        }
        bool button_input = false;
        // The scroll bar receives m_InputEnable after the list and swipe have had their turn. If
        // it reports input, that input also blocks the combo-icon check below.
        button_input = m_ScrollButton[buttonID].UpdateInput(m_InputEnable);
        m_InputEnable &= button_input ? false : true;
        // Exactly one direction of sync runs. A swipe or an idle frame moves the scroll bar's
        // thumb to match the list, while a scroll-bar drag moves the list to match the bar.
        if (input_flag == true)
        {
            float minscrollV = m_InputSwipe[scrollID].GetMinScrollV();
            // The display rate is the current scroll divided by the minimum scroll value, with
            // 0.0f passed to MenuCommon.Division. For example, scroll -150 with minimum -300 gives
            // 0.5.
            float percent = MenuCommon.Division(m_Scroll[scrollID], minscrollV, 0.0f);
            m_ScrollButton[buttonID].ChangeDispRate(percent);
        }
        else if (button_input == true)
        {
            float inputV = m_ScrollButton[buttonID].GetMoveRate();
            {
                // StopScroll halts any movement already running in the swipe before the bar's
                // position is applied, so the swipe does not continue from its old value.
                m_InputSwipe[scrollID].StopScroll();
                float minscrollV = m_InputSwipe[scrollID].GetMinScrollV();
                float maxscrollV = m_InputSwipe[scrollID].GetMaxScrollV();
                // The bar rate is mapped linearly from the maximum scroll to the minimum. For
                // example, with max 0, min -300 and rate 0.25, the result is 0 + (-300 - 0) × 0.25
                // = -75. Rate 0 gives max and rate 1 gives min.
                float newscrollV = maxscrollV + (minscrollV - maxscrollV) * inputV;
                m_InputSwipe[scrollID].SetScrollV(newscrollV);
                m_ItemWindow[itemID].SetScrollV(newscrollV);
            }
        }
        else
        {
            float minscrollV = m_InputSwipe[scrollID].GetMinScrollV();
            float percent = MenuCommon.Division(m_Scroll[scrollID], minscrollV, 0.0f);
            m_ScrollButton[buttonID].ChangeDispRate(percent);
        }
        // The combo-icon tap is tested only when nothing earlier consumed input. Its return value
        // becomes the new m_InputEnable.
        if (m_InputEnable == true)
        {
            if (m_InputEnable == true)
            {
                //コンボアイコンのタップ判定
                m_InputEnable = UpdateInpuComboIcon(m_InputEnable, true);
            }
        }
    }

    /// <summary>
    /// Handles one frame of the detail view for the chosen performance. It checks back button 17,
    /// the info, buy and decide buttons, and then a raw mouse click, in that order. The first of
    /// these to act returns or clears m_InputEnable, so at most one of them acts per frame.
    /// </summary>
    void UpdateExplainPerformance()
    {
        // The performance list is kept disabled on every call while the detail view is open. The
        // buy branch shortens this to 0.5f when it leaves.
        m_ItemWindow[(int)eItemWindow.PERFORMANCE].SetDisableTime(100.0f);
        for (int index = 17; index <= 17; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    SetDrawWaitEffect(eProcess.SELECT_PERFORMANCE, false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                if (m_Button[index].IsDown() == true) { m_InputEnable = false; break; }
            }
        }
        // The info button does not change the drawn process here. It only reports
        // PLAY_ANIMATION_PERFORMANCE through m_Connect.m_Condition for the owner to act on.
        for (int index = (int)eButton.BUTTON_PERFORMANCE_INFO; index <= (int)eButton.BUTTON_PERFORMANCE_INFO; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    m_Connect.m_Condition = eCondition.PLAY_ANIMATION_PERFORMANCE;
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                if (m_Button[index].IsDown() == true) { m_InputEnable = false; break; }
            }
        }
        // Buy moves on to the purchase-confirmation process. It shortens the list's disable time
        // from 100.0f to 0.5f.
        for (int index = (int)eButton.BUTTON_PERFORMANCE_BUY; index <= (int)eButton.BUTTON_PERFORMANCE_BUY; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = true;
                    m_ProcessPlayAnimeEnd = false;
                    m_ProcessClearDraw = false;
                    SetDrawWaitEffect(eProcess.CONFIRM_BUY_PERFORMANCE, false);
                    m_ItemWindow[(int)eItemWindow.PERFORMANCE].SetDisableTime(0.5f);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                if (m_Button[index].IsDown() == true) { m_InputEnable = false; break; }
            }
        }
        // Decide commits m_TempSelectItem (set when the element was chosen in the list) into the
        // active slot and reports it as SELECT_PERFORMANCE. It then returns to slot selection.
        for (int index = (int)eButton.BUTTON_PERFORMANCE_DECIDE; index <= (int)eButton.BUTTON_PERFORMANCE_DECIDE; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    // The slot is updated first, before SetUserData and ApplyTagFullParam are
                    // called.
                    m_SelectItem[m_SelectSlot] = m_TempSelectItem;
                    m_Connect.m_Condition = eCondition.SELECT_PERFORMANCE;
                    m_Connect.m_SelectItemID = m_TempSelectItem;
                    SetUserData();
                    MonoSingleton<UserData>.instance.ApplyTagFullParam(-1, 0);
                    // Marks SELECT_PERFORMANCE in m_CancelProcessFlag at the same moment the slot
                    // selection is drawn again.
                    m_CancelProcessFlag[(int)eProcess.SELECT_PERFORMANCE] = true;
                    SetDrawWaitEffect(eProcess.SELECT_SLOT, true);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                if (m_Button[index].IsDown() == true) { m_InputEnable = false; break; }
            }
        }
        if (m_InputEnable == true)
        {
            bool click = false;
            // GetMouseButtonDown(0) is true only on the frame the primary button goes down, so a
            // held click is handled once.
            click = UnityEngine.Input.GetMouseButtonDown(0);
            if (click == true)
            {
                // Unity's mousePosition counts y upward from the bottom of the screen, so y is
                // flipped to count from the top for IsInside. For example, on a screen 1080 high,
                // mouse y 1000 becomes 80.
                UnityEngine.Vector3 pos1 = new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, (float)UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y, 0.0f);
                // A click inside m_Sprite[0] but outside m_Sprite[19] closes the detail view back
                // to the list, just like button 17.
                if (m_Sprite[0].IsInside(pos1.x, pos1.y) == true && m_Sprite[19].IsInside(pos1.x, pos1.y) == false)
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    SetDrawWaitEffect(eProcess.SELECT_PERFORMANCE, false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    //コンボアイコンのタップ判定
                    m_InputEnable = UpdateInpuComboIcon(m_InputEnable, false);
                    // The && short-circuits, so CloseMessage runs only if the combo-icon check
                    // left input enabled. The fade and sound effect follow only when CloseMessage
                    // reports true.
                    if (m_InputEnable == true && CloseMessage() == true)
                    {
                        SetSkillAttackFade(false);
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirrors UpdateSelectPerformance for the voice list, using back button 21, the voice sort
    /// button, item window VOICE and scroll button 2. A new-flagged voice is reported by its
    /// MenuCommon.GetCharacterVoiceID value instead of the list index. The touch preview swaps only
    /// the voice and keeps the user's performance.
    /// </summary>
    void UpdateSelectVoice()
    {
        // m_EnableControl3D is set to true on every call while this list is shown.
        m_Connect.m_EnableControl3D = true;
        for (int index = 21; index <= 21; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    SetDrawWaitEffect(eProcess.SELECT_SLOT, true);
                    CloseMessage();
                    SetSkillAttackFade(false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                if (m_Button[index].IsDown() == true) { m_InputEnable = false; break; }
            }
        }
        for (int index = (int)eButton.BUTTON_VOICE_SORT; index <= (int)eButton.BUTTON_VOICE_SORT; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    m_SortHaveVoiceOnTimingFlag = false;
                    m_ProcessPlayAnimeStart = false;
                    SetDrawSelectVoice(true);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    break;
                }
                if (m_Button[index].IsDown() == true)
                {
                    m_InputEnable = false;
                    // Uses the same one-shot latch as the performance sort: one toggle per press,
                    // reversed by IsCancel.
                    if (m_SortHaveVoiceOnTimingFlag == false)
                    {
                        m_SortHaveVoiceOnTimingFlag = true;
                        m_SortHaveVoiceFlag = m_SortHaveVoiceFlag ? false : true;
                        SetDispButtonSortHaveVoice();
                    }
                    break;
                }
                if (m_Button[index].IsCancel() == true)
                {
                    m_InputEnable = false;
                    m_SortHaveVoiceFlag = m_SortHaveVoiceFlag ? false : true;
                    SetDispButtonSortHaveVoice();
                    m_SortHaveVoiceOnTimingFlag = false;
                    break;
                }
            }
        }
        int itemID = (int)eItemWindow.VOICE;
        int scrollID = 0;
        int buttonID = 2;
        int index1 = m_ItemWindow[itemID].GetCursorElement();
        int touchIndex = m_ItemWindow[itemID].GetTouchCursorElement();
        if (index1 != -1 && m_ItemWindow[itemID].IsChosenItem() == true)
        {
            VoiceInfoData data = MonoSingleton<VoiceInfo>.instance.GetData(index1);
            m_TempSelectItem = index1;
            m_ProcessPlayAnimeStart = true;
            m_ProcessPlayAnimeEnd = false;
            m_ProcessClearDraw = false;
            SetDrawWaitEffect(eProcess.EXPLAIN_VOICE, true);
            // The list index is reported through MenuCommon.GetCharacterVoiceID, while
            // m_TempSelectItem keeps the raw index1.
            if (data != null) { if (data.m_NewFlag == true) { m_Connect.m_Condition = eCondition.SELECT_NEW_VOICE; m_Connect.m_SelectItemID = MenuCommon.GetCharacterVoiceID(index1); } }
            m_ItemWindow[itemID].SetDisableTime(0.5f);
            CloseMessage();
            SetSkillAttackFade(false);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            return;
        }
        // This is the same change-detection as the performance preview. On release, m_TouchVoiceID
        // ends at -1, so the restore runs once.
        if (m_TouchVoiceID != touchIndex)
        {
            bool restore_flag = false;
            if (touchIndex == -1) { restore_flag = true; touchIndex = m_SelectItem[m_SelectSlot]; }
            m_TouchVoiceID = touchIndex;
            // The character voice ID is computed on both paths, but it is used only when
            // previewing a touched element. Restore reads UserData.TagVoiceNumber instead.
            int characterVoiceID = MenuCommon.GetCharacterVoiceID(touchIndex);
            if (restore_flag == true) { SetDispCombo(MonoSingleton<UserData>.instance.TagPerformance, MonoSingleton<UserData>.instance.TagVoiceNumber, -1, 0); }
            else { SetDispCombo(MonoSingleton<UserData>.instance.TagPerformance, characterVoiceID, -1, 0); }
            if (restore_flag == true) { m_TouchVoiceID = -1; }
            else
            {
                CloseMessage();
                SetSkillAttackFade(false);
            }
        }
        m_InputEnable &= m_ItemWindow[itemID].IsInput() ? false : true;
        bool input_flag = false;
        m_InputSwipe[scrollID].Update(true);
        m_Scroll[scrollID] = m_InputSwipe[scrollID].GetScrollV();
        m_ItemWindow[itemID].SetScrollV(m_Scroll[scrollID]);
        m_InputEnable &= m_InputSwipe[scrollID].IsInput() ? false : true;
        input_flag = m_InputSwipe[scrollID].IsInput();
        if (input_flag == true)
        {
            CloseMessage();
            SetSkillAttackFade(false);
        }
        bool button_input = false;
        button_input = m_ScrollButton[buttonID].UpdateInput(m_InputEnable);
        m_InputEnable &= button_input ? false : true;
        if (input_flag == true)
        {
            float minscrollV = m_InputSwipe[scrollID].GetMinScrollV();
            float percent = MenuCommon.Division(m_Scroll[scrollID], minscrollV, 0.0f);
            m_ScrollButton[buttonID].ChangeDispRate(percent);
        }
        else if (button_input == true)
        {
            float inputV = m_ScrollButton[buttonID].GetMoveRate();
            {
                m_InputSwipe[scrollID].StopScroll();
                float minscrollV = m_InputSwipe[scrollID].GetMinScrollV();
                float maxscrollV = m_InputSwipe[scrollID].GetMaxScrollV();
                float newscrollV = maxscrollV + (minscrollV - maxscrollV) * inputV;
                m_InputSwipe[scrollID].SetScrollV(newscrollV);
                m_ItemWindow[itemID].SetScrollV(newscrollV);
            }
        }
        else
        {
            float minscrollV = m_InputSwipe[scrollID].GetMinScrollV();
            float percent = MenuCommon.Division(m_Scroll[scrollID], minscrollV, 0.0f);
            m_ScrollButton[buttonID].ChangeDispRate(percent);
        }
        if (m_InputEnable == true)
        {
            if (m_InputEnable == true)
            {
                //コンボアイコンのタップ判定
                m_InputEnable = UpdateInpuComboIcon(m_InputEnable, true);
            }
        }
    }
    /// <summary>
    /// Mirrors UpdateExplainPerformance for a chosen voice. It uses back button 23, a voice button
    /// that reports PLAY_VOICE, buy, decide, and an outside click tested against m_Sprite[25].
    /// </summary>
    void UpdateExplainVoice()
    {
        m_Connect.m_EnableControl3D = true;
        m_ItemWindow[(int)eItemWindow.VOICE].SetDisableTime(100.0f);
        for (int index = 23; index <= 23; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    SetDrawWaitEffect(eProcess.SELECT_VOICE, false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                if (m_Button[index].IsDown() == true) { m_InputEnable = false; break; }
            }
        }
        for (int index = (int)eButton.BUTTON_VOICE_VOICE; index <= (int)eButton.BUTTON_VOICE_VOICE; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    m_Connect.m_Condition = eCondition.PLAY_VOICE;
                    // Unlike the performance info button, this branch plays no menu sound effect
                    // before returning.
                    return;
                }
                if (m_Button[index].IsDown() == true) { m_InputEnable = false; break; }
            }
        }
        for (int index = (int)eButton.BUTTON_VOICE_BUY; index <= (int)eButton.BUTTON_VOICE_BUY; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = true;
                    m_ProcessPlayAnimeEnd = false;
                    m_ProcessClearDraw = false;
                    SetDrawWaitEffect(eProcess.CONFIRM_BUY_VOICE, false);
                    m_ItemWindow[(int)eItemWindow.VOICE].SetDisableTime(0.5f);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                if (m_Button[index].IsDown() == true) { m_InputEnable = false; break; }
            }
        }
        // Decide writes m_TempSelectItem into the active slot and reports it as SELECT_VOICE,
        // following the same order as the performance decide button.
        for (int index = (int)eButton.BUTTON_VOICE_DECIDE; index <= (int)eButton.BUTTON_VOICE_DECIDE; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    m_SelectItem[m_SelectSlot] = m_TempSelectItem;
                    m_Connect.m_Condition = eCondition.SELECT_VOICE;
                    m_Connect.m_SelectItemID = m_TempSelectItem;
                    SetUserData();
                    MonoSingleton<UserData>.instance.ApplyTagFullParam(-1, 0);
                    m_CancelProcessFlag[(int)eProcess.SELECT_VOICE] = true;
                    SetDrawWaitEffect(eProcess.SELECT_SLOT, true);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                if (m_Button[index].IsDown() == true) { m_InputEnable = false; break; }
            }
        }
        if (m_InputEnable == true)
        {
            bool click = false;
            click = UnityEngine.Input.GetMouseButtonDown(0);
            if (click == true)
            {
                // The mouse y is flipped from Unity's bottom-up screen coordinates to top-down
                // coordinates before the hit test.
                UnityEngine.Vector3 pos1 = new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, (float)UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y, 0.0f);
                if (m_Sprite[0].IsInside(pos1.x, pos1.y) == true && m_Sprite[25].IsInside(pos1.x, pos1.y) == false)
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    SetDrawWaitEffect(eProcess.SELECT_VOICE, false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else
                {
                    //コンボアイコンのタップ判定
                    m_InputEnable = UpdateInpuComboIcon(m_InputEnable, false);
                    // CloseMessage is reached only when the combo-icon check kept input enabled.
                    // The fade and sound effect follow only when it reports true.
                    if (m_InputEnable == true && CloseMessage() == true)
                    {
                        SetSkillAttackFade(false);
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles the two-platoons skill list with the same back, sort, choose, scroll and combo-icon
    /// flow as the voice list. Here the touch preview updates the damage number, power-up rates,
    /// regulation limit and incremental gauge instead of a combo display.
    /// </summary>
    void UpdateSelectTwoPlatoons()
    {
        m_Connect.m_EnableControl3D = true;
        for (int index = 27; index <= 27; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    SetDrawWaitEffect(eProcess.SELECT_SLOT, true);
                    CloseMessage();
                    SetSkillAttackFade(false);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                if (m_Button[index].IsDown() == true) { m_InputEnable = false; break; }
            }
        }
        for (int index = (int)eButton.BUTTON_TWO_PLATOONS_SORT; index <= (int)eButton.BUTTON_TWO_PLATOONS_SORT; ++index)
        {
            if (m_InputEnable == true)
            {
                if (m_Button[index].IsButton() == true)
                {
                    m_InputEnable = false;
                    m_SortHaveTwoPlatoonsOnTimingFlag = false;
                    m_ProcessPlayAnimeStart = false;
                    SetDrawSelectTwoPlatoons(true);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    break;
                }
                if (m_Button[index].IsDown() == true)
                {
                    m_InputEnable = false;
                    if (m_SortHaveTwoPlatoonsOnTimingFlag == false)
                    {
                        m_SortHaveTwoPlatoonsOnTimingFlag = true;
                        m_SortHaveTwoPlatoonsFlag = m_SortHaveTwoPlatoonsFlag ? false : true;
                        SetDispButtonSortHaveTwoPlatoons();
                    }
                    break;
                }
                if (m_Button[index].IsCancel() == true)
                {
                    m_InputEnable = false;
                    m_SortHaveTwoPlatoonsFlag = m_SortHaveTwoPlatoonsFlag ? false : true;
                    SetDispButtonSortHaveTwoPlatoons();
                    m_SortHaveTwoPlatoonsOnTimingFlag = false;
                    break;
                }
            }
        }
        int itemID = (int)eItemWindow.TWO_PLATOONS;
        int scrollID = 0;
        int buttonID = 3;
        int index1 = m_ItemWindow[itemID].GetCursorElement();
        int touchIndex = m_ItemWindow[itemID].GetTouchCursorElement();
        if (index1 != -1 && m_ItemWindow[itemID].IsChosenItem() == true)
        {
            // Info page
            SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(index1);
            m_TempSelectItem = index1;
            m_ProcessPlayAnimeStart = true;
            m_ProcessPlayAnimeEnd = false;
            m_ProcessClearDraw = false;
            SetDrawWaitEffect(eProcess.EXPLAIN_TWO_PLATOONS, true);
            // This uses SkillInfoData.NewFlag, and only a non-null entry with that flag reports
            // SELECT_NEW_TWO_PLATOONS_SKILL.
            if (data != null) { if (data.NewFlag == true) { m_Connect.m_Condition = eCondition.SELECT_NEW_TWO_PLATOONS_SKILL; m_Connect.m_SelectItemID = index1; } }
            m_ItemWindow[itemID].SetDisableTime(0.5f);
            CloseMessage();
            SetSkillAttackFade(false);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            return;
        }
        if (m_TouchSkillID != touchIndex)
        {
            bool restore_flag = false;
            // On release, touchIndex becomes the current slot's skill, so newSkillID equals
            // currentSkillID below and diff is 0.
            if (touchIndex == -1) { restore_flag = true; touchIndex = m_SelectItem[m_SelectSlot]; }
            int main_wrestler_id = MenuCommon.GetTagGoodDamageCondition();
            int currentSkillID = (int)GetDamage(m_SelectItem[m_SelectSlot], main_wrestler_id);
            int newSkillID = (int)GetDamage(touchIndex, main_wrestler_id);
            // diff is how much the touched skill changes the damage value. For example, current
            // 120 and touched 150 give diff 30, so the gauge shows m_EquipPower rising to
            // m_EquipPower + 30. In the restore case diff is 0.
            int diff = newSkillID - currentSkillID;
            m_TouchSkillID = touchIndex;
            if (restore_flag == true)
            {
                m_Number[(int)eNumber.DAMAGE].ChangeDisp(currentSkillID);
                // m_TouchSkillID holds the slot's current skill at this point; it is reset to -1
                // further down.
                ChangeDispUserTotalPowerUpRate(m_TouchSkillID);
                SetDispUserPowerUpRate(true, false, m_TouchSkillID);
                // All three slots are taken unchanged from m_SelectItem, so m_SelectItem must hold
                // at least three entries.
                int[] skillID = new int[3] { m_SelectItem[0], m_SelectItem[1], m_SelectItem[2] };
                SetDispSelectSkillRegulationLimit(true, skillID);
            }
            else
            {
                m_Number[(int)eNumber.DAMAGE].ChangeDisp(newSkillID);
                ChangeDispUserTotalPowerUpRate(touchIndex);
                SetDispUserPowerUpRate(true, false, touchIndex);
                // The touched skill replaces only the active slot. For example, with slot 1,
                // selections {5, 8, 9} and touched 12, the array is {5, 12, 9}.
                int[] skillID = new int[3] { m_SelectSlot == 0 ? m_TouchSkillID : m_SelectItem[0], m_SelectSlot == 1 ? m_TouchSkillID : m_SelectItem[1], m_SelectSlot == 2 ? m_TouchSkillID : m_SelectItem[2] };
                SetDispSelectSkillRegulationLimit(true, skillID);
            }
            // The gauge is updated on both paths. It shows a change from m_EquipPower to
            // m_EquipPower + diff, which is no change on restore.
            m_GaugeMeter[(int)eGauge.INCREMENTAL_SMALL].ChangeDisp(m_EquipPower, (m_EquipPower + diff));
            if (restore_flag == true) { m_TouchSkillID = -1; }
            else
            {
                CloseMessage();
                SetSkillAttackFade(false);
            }
        }
        m_InputEnable &= m_ItemWindow[itemID].IsInput() ? false : true;
        bool input_flag = false;
        m_InputSwipe[scrollID].Update(true);
        m_Scroll[scrollID] = m_InputSwipe[scrollID].GetScrollV();
        m_ItemWindow[itemID].SetScrollV(m_Scroll[scrollID]);
        m_InputEnable &= m_InputSwipe[scrollID].IsInput() ? false : true;
        // Unlike the performance and voice lists, a swipe here does not call CloseMessage or
        // SetSkillAttackFade.
        input_flag = m_InputSwipe[scrollID].IsInput();
        bool button_input = false;
        button_input = m_ScrollButton[buttonID].UpdateInput(m_InputEnable);
        m_InputEnable &= button_input ? false : true;
        if (input_flag == true)
        {
            float minscrollV = m_InputSwipe[scrollID].GetMinScrollV();
            float percent = MenuCommon.Division(m_Scroll[scrollID], minscrollV, 0.0f);
            m_ScrollButton[buttonID].ChangeDispRate(percent);
        }
        else if (button_input == true)
        {
            float inputV = m_ScrollButton[buttonID].GetMoveRate();
            {
                m_InputSwipe[scrollID].StopScroll();
                float minscrollV = m_InputSwipe[scrollID].GetMinScrollV();
                float maxscrollV = m_InputSwipe[scrollID].GetMaxScrollV();
                // This is the same linear mapping from the bar rate to scroll values as the other
                // lists, applied to both the swipe and the list window.
                float newscrollV = maxscrollV + (minscrollV - maxscrollV) * inputV;
                m_InputSwipe[scrollID].SetScrollV(newscrollV);
                m_ItemWindow[itemID].SetScrollV(newscrollV);
            }
        }
        else
        {
            float minscrollV = m_InputSwipe[scrollID].GetMinScrollV();
            float percent = MenuCommon.Division(m_Scroll[scrollID], minscrollV, 0.0f);
            m_ScrollButton[buttonID].ChangeDispRate(percent);
        }
        // The combo-icon tap runs last and only when no earlier control consumed this frame's
        // input.
        if (m_InputEnable == true)
        {
            if (m_InputEnable == true)
            {
                //コンボアイコンのタップ判定
                m_InputEnable = UpdateInpuComboIcon(m_InputEnable, true);
            }
        }
    }
}
