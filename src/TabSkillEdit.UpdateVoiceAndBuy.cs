/*
 * Runs the per-frame input handling for several screens of a skill-editing tab: the performance
 * detail, the voice list, the voice detail, three purchase confirmations and a composition-set
 * confirmation. It also holds SetDrawWaitEffect, the routine every handler calls to leave its
 * screen. Each handler checks its controls in a fixed order, and each check is guarded by
 * m_InputEnable, so at most one control acts per frame. Requests that the rest of the tab must
 * carry out are written into m_Connect as a condition plus item IDs. Before each screen change the
 * handlers set m_ProcessPlayAnimeStart, m_ProcessPlayAnimeEnd and m_ProcessClearDraw;
 * SetDrawWaitEffect reads the end flag to decide whether outgoing panels play their closing
 * animation, then parks m_Process in WAIT_EFFECT with the target saved in m_NextProcess.
 */
using UnityEngine;

public partial class TabSkillEdit : MonoBehaviour
{
    //-----------------------------------------------------------------
    void UpdateExplainPerformance()
    {
        //---------------------------
        // 入力チェック.
        m_ItemWindow[1].SetDisableTime(100.0f);
        //---------------------------
        if (m_InputEnable)
        {
            // Button 16 goes back from the performance detail to the performance list. Setting the
            // end flag makes SetDrawWaitEffect play the detail panel's closing animation, and the
            // clear-draw flag is set together with it.
            if (m_Button[16].IsButton())
            {
                m_InputEnable = false;
                m_ProcessPlayAnimeStart = false;
                m_ProcessPlayAnimeEnd = true;
                m_ProcessClearDraw = true;
                SetDrawWaitEffect(eProcess.SELECT_PERFORMANCE);
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            else if (m_Button[16].IsDown())
            {
                // The button is pressed but not yet reported by IsButton, so input is only
                // consumed. No control checked below can react while this button is held.
                m_InputEnable = false;
            }
        }
        if (m_InputEnable)
        {
            if (m_Button[17].IsButton())
            {
                m_InputEnable = false;
                // Button 17 asks the owner of m_Connect to play the performance animation. The
                // detail screen stays current, so no transition is started.
                m_Connect.m_Condition = eCondition.PLAY_ANIMATION_PERFORMANCE;
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            else if (m_Button[17].IsDown())
            {
                m_InputEnable = false;
            }
        }
        if (m_InputEnable)
        {
            if (m_Button[18].IsButton())
            {
                m_InputEnable = false;
                // Button 18 opens the purchase confirmation. With the end flag false, the
                // EXPLAIN_PERFORMANCE case in SetDrawWaitEffect skips the closing animation, so
                // the detail panel stays visible behind the confirmation window.
                m_ProcessPlayAnimeStart = true;
                m_ProcessPlayAnimeEnd = false;
                m_ProcessClearDraw = false;
                SetDrawWaitEffect(eProcess.CONFIRM_BUY_PERFORMANCE);
                // This replaces the 100-second disable set at the top of the method with a short
                // one. While the confirmation is open, UpdateConfirmBuyPerformance freezes the
                // window again each frame and sets the same 0.5 when it returns here.
                m_ItemWindow[1].SetDisableTime(0.5f);
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            else if (m_Button[18].IsDown())
            {
                m_InputEnable = false;
            }
        }
        if (m_InputEnable)
        {
            if (m_Button[19].IsButton())
            {
                m_InputEnable = false;
                // Button 19 equips the item being viewed into the current slot. It reports the
                // choice through m_Connect, writes it with SetUserData and then recalculates
                // parameters through ApplyFullParam(-1).
                m_SelectItem[m_SelectSlot] = m_TempSelectItem;
                m_Connect.m_Condition = eCondition.SELECT_PERFORMANCE;
                m_Connect.m_SelectItemID = m_TempSelectItem;
                SetUserData();
                MonoSingleton<UserData>.instance.ApplyFullParam(-1);
                // The screen jumps straight to the slot screen, so the list behind this detail
                // must close too. This flag, together with the current EXPLAIN_PERFORMANCE that
                // SetDrawWaitEffect flags itself, makes both panels run their exit handling. The
                // animation flags are not set here, so the end flag keeps whatever value it
                // already had.
                m_CancelProcessFlag[(int)eProcess.SELECT_PERFORMANCE] = true;
                SetDrawWaitEffect(eProcess.SELECT_SLOT, true);
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            else if (m_Button[19].IsDown())
            {
                m_InputEnable = false;
            }
        }
        if (m_InputEnable)
        {
            // Buttons 20 to 23 map to composition indices 0 to 3. For example, button 22 gives
            // index 2 and reads m_SelectCompIDList[2].
            for (int i = 20; i <= 23; ++i)
            {
                if (m_Button[i].IsButton())
                {
                    m_InputEnable = false;
                    // The current process is saved so that UpdateConfirmCompSet can return to this
                    // detail screen once the confirmation window reports a button.
                    m_PrevProcess = m_Process;
                    m_SelectCompIndex = i - 20;
                    m_SelectCompID = m_SelectCompIDList[m_SelectCompIndex];
                    m_ProcessPlayAnimeStart = true;
                    m_ProcessPlayAnimeEnd = false;
                    m_ProcessClearDraw = false;
                    SetDrawWaitEffect(eProcess.CONFIRM_COMP_SET, true);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else if (m_Button[i].IsDown())
                {
                    m_InputEnable = false;
                    // A held composition button stops the scan, so the remaining buttons are not
                    // tested this frame.
                    break;
                }
            }
        }
        if (m_InputEnable)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The y value is flipped because Unity's mouse origin is at the bottom-left while
                // IsInside takes top-based coordinates. For example, with a screen height of 720,
                // a mouse y of 700 becomes 20.
                Vector3 pos = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);
                // A click that lands inside sprite 0 but outside the detail panel acts like the
                // back button.
                if (m_Sprite[0].IsInside(pos.x, pos.y) == true &&
                    m_Sprite[(int)eSpriteName.EXPLAIN_PERFORMANCE_BASE].IsInside(pos.x, pos.y) == false)
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    SetDrawWaitEffect(eProcess.SELECT_PERFORMANCE);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                }
                else
                {
                    // A click on the panel is offered to the combo icons first. Only if they leave
                    // input unconsumed does the click close an open message. The sound effect and
                    // the attack fade run only when CloseMessage reports that a message was open.
                    m_InputEnable = UpdateInpuComboIcon(m_InputEnable, false);
                    if (m_InputEnable)
                    {
                        if (CloseMessage() == true)
                        {
                            SetSkillAttackFade(false);
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        }
                    }
                }
            }
        }
    }

    //-----------------------------------------------------------------
    void UpdateSelectVoice()
    {
        // ヴォイスを流す.
        m_Connect.m_EnableControl3D = true;
        //---------------------------
        // 入力チェック.
        if (m_InputEnable)
        {
            // Button 24 returns from the voice list to the slot screen. It also closes any open
            // message and turns off the skill attack fade. The animation flags are left unchanged.
            if (m_Button[24].IsButton())
            {
                m_InputEnable = false;
                SetDrawWaitEffect(eProcess.SELECT_SLOT, true);

                CloseMessage();
                SetSkillAttackFade(false);
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            else if (m_Button[24].IsDown())
            {
                m_InputEnable = false;
            }
        }
        if (m_InputEnable)
        {
            // Button 25 toggles showing only owned voices. On the first held frame the filter flag
            // flips and only the button's look is updated, and m_SortHaveVoiceOnTimingFlag blocks
            // further flips while the button stays held. On release the list is rebuilt with
            // SetDrawSelectVoice(true). For example, with the flag false, a press makes it true
            // and a release redraws the list filtered.
            if (m_Button[25].IsButton())
            {
                m_InputEnable = false;
                m_SortHaveVoiceOnTimingFlag = false;
                m_ProcessPlayAnimeStart = false;
                SetDrawSelectVoice(true);
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            }
            else if (m_Button[25].IsDown())
            {
                m_InputEnable = false;
                if (m_SortHaveVoiceOnTimingFlag == false)
                {
                    m_SortHaveVoiceOnTimingFlag = true;
                    m_SortHaveVoiceFlag = (m_SortHaveVoiceFlag == false) ? true : false;
                    SetDispButtonSortHaveVoice();
                }
            }
            else if (m_Button[25].IsCancel())
            {
                // A cancelled press flips the flag a second time, which undoes the flip made on
                // the first held frame, and clears the guard for the next press.
                m_InputEnable = false;
                m_SortHaveVoiceFlag = (m_SortHaveVoiceFlag == false) ? true : false;
                SetDispButtonSortHaveVoice();
                m_SortHaveVoiceOnTimingFlag = false;
            }
        }
        //---------------------------
        // ウィンドウ更新.

        int wndIdx = 2;
        // wndIdx selects the voice item window. scrIdx and btnIdx select the swipe input and
        // scroll bar that belong to it.
        int scrIdx = 0;
        int btnIdx = 2;
        int element = m_ItemWindow[wndIdx].GetCursorElement();
        // element is the cursor item, and touchVoiceID is the element under the current touch,
        // with -1 meaning none.
        int touchVoiceID = m_ItemWindow[wndIdx].GetTouchCursorElement();

        // Choosing an item opens the voice detail. The element is kept in m_TempSelectItem, which
        // the detail and purchase handlers use as the item ID.
        if (element != -1 && m_ItemWindow[wndIdx].IsChosenItem())
        {
            VoiceInfoData dat = MonoSingleton<VoiceInfo>.instance.GetData(element);

            m_TempSelectItem = element;
            m_ProcessPlayAnimeStart = true;
            m_ProcessPlayAnimeEnd = false;
            m_ProcessClearDraw = false;
            SetDrawWaitEffect(eProcess.EXPLAIN_VOICE, true);

            // Only voices flagged as new report a condition outward, and they send the character
            // voice ID rather than the element.
            if (dat != null && dat.m_NewFlag)
            {
                m_Connect.m_Condition = eCondition.SELECT_NEW_VOICE;
                m_Connect.m_SelectItemID = MenuCommon.GetCharacterVoiceID(element);
            }
            m_ItemWindow[wndIdx].SetDisableTime(0.5f);

            CloseMessage();
            SetSkillAttackFade(false);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            return;
        }
        else
        {
            // When the touched element changes, the combo display previews that voice. When the
            // touch ends, it restores the stored voice number from UserData.
            if (m_TouchVoiceID != touchVoiceID)
            {
                bool isNull = false;

                if (touchVoiceID == -1)
                {
                    isNull = true;
                    touchVoiceID = m_SelectItem[m_SelectSlot];
                }

                m_TouchVoiceID = touchVoiceID;
                int voice = MenuCommon.GetCharacterVoiceID(touchVoiceID);

                if (isNull)
                {
                    SetDispCombo(MonoSingleton<UserData>.instance.Performance,
                                    MonoSingleton<UserData>.instance.VoiceNumber);
                }
                else
                {
                    SetDispCombo(MonoSingleton<UserData>.instance.Performance, voice);
                }

                // Resetting to -1 makes the stored value match the -1 that GetTouchCursorElement
                // keeps returning, so the restore runs once rather than on every frame.
                if (isNull)
                {
                    m_TouchVoiceID = -1;
                }
                else
                {
                    CloseMessage();
                    SetSkillAttackFade(false);
                }
            }
        }
        // Any input taken by the item window, swipe or scroll bar clears m_InputEnable, so the
        // combo icons at the end only see a free frame.
        m_InputEnable &= (m_ItemWindow[wndIdx].IsInput()) ? false : true;

        // スクロール入力.
        bool scrl_input = false;
        // The swipe's vertical scroll is copied into the item window each frame so the list
        // follows the finger.
        m_InputSwipe[scrIdx].Update(true);
        m_Scroll[scrIdx] = m_InputSwipe[scrIdx].GetScrollV();
        m_ItemWindow[wndIdx].SetScrollV(m_Scroll[scrIdx]);
        m_InputEnable &= (m_InputSwipe[scrIdx].IsInput()) ? false : true;
        scrl_input = m_InputSwipe[scrIdx].IsInput();
        // Swiping closes any open message and turns off the attack fade, just like touching a new
        // item does.
        if (scrl_input) {
            CloseMessage();
            SetSkillAttackFade(false);
        }

        // スクロールボタン入力.
        bool btn_input = false;
        btn_input = m_ScrollButton[btnIdx].UpdateInput(m_InputEnable);
        m_InputEnable &= (btn_input) ? false : true;
        if (scrl_input) {
            float minScrollV = m_InputSwipe[scrIdx].GetMinScrollV();
            // While swiping, the scroll bar follows the list: rate = scroll / minScrollV. For
            // example, with minScrollV -400 and a scroll of -100, the rate is 0.25.
            float moveRate = MenuCommon.Division(m_Scroll[scrIdx], minScrollV, 0f);
            m_ScrollButton[btnIdx].ChangeDispRate(moveRate);
        } else if (btn_input) {
            float button_scroll_rate = m_ScrollButton[btnIdx].GetMoveRate();

            // StopScroll halts the swipe's own motion so that it does not override the position
            // the scroll bar sets.
            m_InputSwipe[scrIdx].StopScroll();
            float minScrollV = m_InputSwipe[scrIdx].GetMinScrollV();
            float maxScrollV = m_InputSwipe[scrIdx].GetMaxScrollV();
            float temp = 0;
            // 0-1の拡大用の移動量を、スクロール量に変更して表示に反映.
            temp = maxScrollV + (minScrollV - maxScrollV) * button_scroll_rate;
            m_InputSwipe[scrIdx].SetScrollV(temp);
            m_ItemWindow[wndIdx].SetScrollV(temp);
        } else {
            float minScrollV = m_InputSwipe[scrIdx].GetMinScrollV();
            // With no input, the scroll bar is still resynced so it matches any scrolling the
            // swipe is doing on its own.
            float moveRate = MenuCommon.Division(m_Scroll[scrIdx], minScrollV, 0f);
            m_ScrollButton[btnIdx].ChangeDispRate(moveRate);
        }

        if (m_InputEnable) {
            // The combo icons are checked last, and only if nothing above consumed input.
            m_InputEnable = UpdateInpuComboIcon(m_InputEnable, true);
        }
    }

    //-----------------------------------------------------------------
    void UpdateExplainVoice()
    {
        // The voice detail mirrors UpdateExplainPerformance but uses buttons 26 to 33, item window
        // 2 and the voice processes. It also keeps 3D control enabled each frame.
        m_Connect.m_EnableControl3D = true;
        //---------------------------
        // 入力チェック.
        m_ItemWindow[2].SetDisableTime(100.0f);
        //---------------------------
        if (m_InputEnable)
        {
            // Button 26 returns to the voice list with the detail panel's closing animation.
            if (m_Button[26].IsButton())
            {
                m_InputEnable = false;
                m_ProcessPlayAnimeStart = false;
                m_ProcessPlayAnimeEnd = true;
                m_ProcessClearDraw = true;
                SetDrawWaitEffect(eProcess.SELECT_VOICE);
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            else if (m_Button[26].IsDown())
            {
                m_InputEnable = false;
            }
        }
        if (m_InputEnable)
        {
            // Button 27 asks the owner of m_Connect to play the voice. Unlike every other button
            // here, it plays no menu sound effect.
            if (m_Button[27].IsButton())
            {
                m_InputEnable = false;
                m_Connect.m_Condition = eCondition.PLAY_VOICE;
                return;
            }
            else if (m_Button[27].IsDown())
            {
                m_InputEnable = false;
            }
        }
        if (m_InputEnable)
        {
            // Button 28 opens the voice purchase confirmation and leaves the detail panel visible,
            // because the end flag is false.
            if (m_Button[28].IsButton())
            {
                m_InputEnable = false;
                m_ProcessPlayAnimeStart = true;
                m_ProcessPlayAnimeEnd = false;
                m_ProcessClearDraw = false;
                SetDrawWaitEffect(eProcess.CONFIRM_BUY_VOICE);
                m_ItemWindow[2].SetDisableTime(0.5f);
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            else if (m_Button[28].IsDown())
            {
                m_InputEnable = false;
            }
        }
        if (m_InputEnable)
        {
            if (m_Button[29].IsButton())
            {
                m_InputEnable = false;
                // Button 29 equips the voice into the current slot and saves the user data. It
                // then closes both the voice list and this detail, going straight to the slot
                // screen.
                m_SelectItem[m_SelectSlot] = m_TempSelectItem;
                m_Connect.m_Condition = eCondition.SELECT_VOICE;
                m_Connect.m_SelectItemID = m_TempSelectItem;
                SetUserData();
                MonoSingleton<UserData>.instance.ApplyFullParam(-1);
                m_CancelProcessFlag[(int)eProcess.SELECT_VOICE] = true;
                SetDrawWaitEffect(eProcess.SELECT_SLOT, true);
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            else if (m_Button[29].IsDown())
            {
                m_InputEnable = false;
            }
        }
        if (m_InputEnable)
        {
            // Buttons 30 to 33 map to composition indices 0 to 3. For example, button 31 selects
            // m_SelectCompIDList[1].
            for (int i = 30; i <= 33; ++i)
            {
                if (m_Button[i].IsButton())
                {
                    m_InputEnable = false;
                    m_PrevProcess = m_Process;
                    m_SelectCompIndex = i - 30;
                    m_SelectCompID = m_SelectCompIDList[m_SelectCompIndex];
                    m_ProcessPlayAnimeStart = true;
                    m_ProcessPlayAnimeEnd = false;
                    m_ProcessClearDraw = false;
                    SetDrawWaitEffect(eProcess.CONFIRM_COMP_SET, true);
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
        if (m_InputEnable)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The y value is flipped to top-based coordinates, as in the performance detail.
                Vector3 pos = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);
                // A click outside the voice panel but inside sprite 0 goes back to the voice list.
                if (m_Sprite[0].IsInside(pos.x, pos.y) == true &&
                    m_Sprite[(int)eSpriteName.EXPLAIN_VOICE_BASE].IsInside(pos.x, pos.y) == false)
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    SetDrawWaitEffect(eProcess.SELECT_VOICE);
                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                }
                else
                {
                    // A click on the panel is offered to the combo icons first, then used to close
                    // an open message.
                    m_InputEnable = UpdateInpuComboIcon(m_InputEnable, false);
                    if (m_InputEnable)
                    {
                        if (CloseMessage() == true)
                        {
                            SetSkillAttackFade(false);
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        }
                    }
                }
            }
        }
    }

    //-----------------------------------------------------------------
    void UpdateConfirmBuySkill()
    {
        // Parent input is disabled and skill window 0 is frozen every frame while the confirmation
        // is open. Only m_WindowConfirmSkill handles input.
        m_Connect.m_DisableParentInput = true;
        //---------------------------
        // 入力チェック.
        //---------------------------
        m_ItemWindow[0].SetDisableTime(100.0f);
        // A frame in which the confirmation window takes input clears m_InputEnable.
        m_InputEnable &= (m_WindowConfirmSkill.UpdateInput(m_InputEnable) == true) ? false : true;
        //---------------------------
        // ウィンドウ側から通知.
        WindowConfirmSkill.ConnectData connect = m_WindowConfirmSkill.GetConnectData();
        // The window's result is acted on only once it reports a button. In any other condition
        // this handler does nothing more this frame.
        if (connect.m_Condition == WindowConfirmSkill.eCondition.INPUT_BUTTON)
        {
            if (connect.m_Input == WindowConfirmSkill.eInput.BUY_MONEY)
            {
                // Money and gold purchases set the same BUY_SKILL condition; only the shop item ID
                // from the window tells them apart.
                m_Connect.m_Condition = eCondition.BUY_SKILL;
                m_Connect.m_BuyItemID = connect.m_ShopItemID;
                Debug.Log("Buy skill money : skill id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
            }
            else if (connect.m_Input == WindowConfirmSkill.eInput.BUY_GOLD)
            {
                m_Connect.m_Condition = eCondition.BUY_SKILL;
                m_Connect.m_BuyItemID = connect.m_ShopItemID;
                Debug.Log("Buy skill gold : skill id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
            }
            else if (connect.m_Input == WindowConfirmSkill.eInput.BUY_CANCEL)
            {
                // 特に何もなし.
            }
            else if (connect.m_Input == WindowConfirmSkill.eInput.PURCHASE_YES)
            {
                // PURCHASE_YES and PURCHASE_NO return early without a transition, so the
                // confirmation stays as the current process.
                m_Connect.m_Condition = eCondition.PLAY_PURCHASE;
                m_Connect.m_SelectItemID = m_TempSelectItem;
                Debug.Log("Trans purchase : skill id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                return;
            }
            else if (connect.m_Input == WindowConfirmSkill.eInput.PURCHASE_NO)
            {
                Debug.Log("Don't trans purchase : skill id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                return;
            }
            // This is the shared exit for money, gold and cancel. It restores the short disable on
            // the skill window and requests closing animations. The CONFIRM_BUY_SKILL case in
            // SetDrawWaitEffect then closes m_WindowConfirmSkill before the skill detail is
            // redrawn.
            m_ItemWindow[0].SetDisableTime(0.5f);
            m_ProcessPlayAnimeStart = false;
            m_ProcessPlayAnimeEnd = true;
            m_ProcessClearDraw = true;
            SetDrawWaitEffect(eProcess.EXPLAIN_SKILL, true);
        }
    }

    //-----------------------------------------------------------------
    void UpdateConfirmBuyPerformance()
    {
        // This works like UpdateConfirmBuySkill but freezes window 1, reports BUY_PERFORMANCE, and
        // returns to the performance detail.
        m_Connect.m_DisableParentInput = true;
        //---------------------------
        // 入力チェック.
        //---------------------------
        m_ItemWindow[1].SetDisableTime(100.0f);
        m_InputEnable &= (m_WindowConfirmSkill.UpdateInput(m_InputEnable) == true) ? false : true;
        //---------------------------
        // ウィンドウ側から通知.
        WindowConfirmSkill.ConnectData connect = m_WindowConfirmSkill.GetConnectData();
        if (connect.m_Condition == WindowConfirmSkill.eCondition.INPUT_BUTTON)
        {
            if (connect.m_Input == WindowConfirmSkill.eInput.BUY_MONEY)
            {
                // Money and gold both set BUY_PERFORMANCE, and the shop item ID is what separates
                // them.
                m_Connect.m_Condition = eCondition.BUY_PERFORMANCE;
                m_Connect.m_BuyItemID = connect.m_ShopItemID;
                Debug.Log("Buy performance money : performance id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
            }
            else if (connect.m_Input == WindowConfirmSkill.eInput.BUY_GOLD)
            {
                m_Connect.m_Condition = eCondition.BUY_PERFORMANCE;
                m_Connect.m_BuyItemID = connect.m_ShopItemID;
                Debug.Log("Buy performance gold : performance id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
            }
            else if (connect.m_Input == WindowConfirmSkill.eInput.BUY_CANCEL)
            {
                // 特に何もなし.
            }
            else if (connect.m_Input == WindowConfirmSkill.eInput.PURCHASE_YES)
            {
                // This hands the item being viewed on to the purchase flow and keeps the
                // confirmation as the current process.
                m_Connect.m_Condition = eCondition.PLAY_PURCHASE;
                m_Connect.m_SelectItemID = m_TempSelectItem;
                Debug.Log("Trans purchase : performance id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                return;
            }
            else if (connect.m_Input == WindowConfirmSkill.eInput.PURCHASE_NO)
            {
                Debug.Log("Don't trans purchase : performance id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                return;
            }
            // Money, gold and cancel all end here. Going back to EXPLAIN_PERFORMANCE closes the
            // shared confirmation window through the CONFIRM_BUY_PERFORMANCE case.
            m_ItemWindow[1].SetDisableTime(0.5f);
            m_ProcessPlayAnimeStart = false;
            m_ProcessPlayAnimeEnd = true;
            m_ProcessClearDraw = true;
            SetDrawWaitEffect(eProcess.EXPLAIN_PERFORMANCE, true);
        }
    }

    //-----------------------------------------------------------------
    void UpdateConfirmBuyVoice()
    {
        // This works like UpdateConfirmBuySkill but freezes window 2, reports BUY_VOICE, and
        // returns to the voice detail.
        m_Connect.m_DisableParentInput = true;
        //---------------------------
        // 入力チェック.
        //---------------------------
        m_ItemWindow[2].SetDisableTime(100.0f);
        m_InputEnable &= (m_WindowConfirmSkill.UpdateInput(m_InputEnable) == true) ? false : true;
        //---------------------------
        // ウィンドウ側から通知.
        WindowConfirmSkill.ConnectData connect = m_WindowConfirmSkill.GetConnectData();
        if (connect.m_Condition == WindowConfirmSkill.eCondition.INPUT_BUTTON)
        {
            if (connect.m_Input == WindowConfirmSkill.eInput.BUY_MONEY)
            {
                // Money and gold both set BUY_VOICE, and the shop item ID is what separates them.
                m_Connect.m_Condition = eCondition.BUY_VOICE;
                m_Connect.m_BuyItemID = connect.m_ShopItemID;
                Debug.Log("Buy voice money : voice id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
            }
            else if (connect.m_Input == WindowConfirmSkill.eInput.BUY_GOLD)
            {
                m_Connect.m_Condition = eCondition.BUY_VOICE;
                m_Connect.m_BuyItemID = connect.m_ShopItemID;
                Debug.Log("Buy voice gold : voice id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
            }
            else if (connect.m_Input == WindowConfirmSkill.eInput.BUY_CANCEL)
            {
                // 特に何もなし.
            }
            else if (connect.m_Input == WindowConfirmSkill.eInput.PURCHASE_YES)
            {
                // This hands the voice being viewed on to the purchase flow and keeps the
                // confirmation as the current process.
                m_Connect.m_Condition = eCondition.PLAY_PURCHASE;
                m_Connect.m_SelectItemID = m_TempSelectItem;
                Debug.Log("Trans purchase : voice id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                return;
            }
            else if (connect.m_Input == WindowConfirmSkill.eInput.PURCHASE_NO)
            {
                Debug.Log("Don't trans purchase : voice id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                return;
            }
            // Money, gold and cancel all end here. The short disable on window 2 is restored, and
            // CONFIRM_BUY_VOICE closes the confirmation window during the transition.
            m_ItemWindow[2].SetDisableTime(0.5f);
            m_ProcessPlayAnimeStart = false;
            m_ProcessPlayAnimeEnd = true;
            m_ProcessClearDraw = true;
            SetDrawWaitEffect(eProcess.EXPLAIN_VOICE, true);
        }
    }

    //-----------------------------------------------------------------
    void UpdateConfirmCompSet()
    {
        //---------------------------
        // 入力チェック.
        //---------------------------
        m_Connect.m_DisableParentInput = true;
        // 選択.
        if (m_InitProcess == false)
        {
            //---------------------------
            // 入力初期化.
            m_InitProcess = true;
        }

        // m_InitProcess becomes true on the first frame, and nothing else happens in that branch.
        // After that, the composition window takes input every frame.
        m_InputEnable &= (m_WindowConfirmCompSet.UpdateInput(m_InputEnable) == true) ? false : true;
        //---------------------------
        // ウィンドウ側から通知.
        WindowConfirmCompSet.ConnectData connect = m_WindowConfirmCompSet.GetConnectData();
        // Any button reported by the window returns to m_PrevProcess, the detail screen saved when
        // a composition button was pressed, with closing animations requested.
        switch (connect.m_Condition)
        {
            case WindowConfirmCompSet.eCondition.INPUT_BUTTON:
                {
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    SetDrawWaitEffect(m_PrevProcess, true);
                    break;
                }
        }        
    }

    //-----------------------------------------------------------------
    void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
    {
        // The screen being left is always flagged, so its own exit handling runs in the loop below
        // even if the caller flagged nothing.
        if (m_Process != eProcess.NULL)
        {
            m_CancelProcessFlag[(int)m_Process] = true;
        }

        // Every flagged process is handled, not only the current one. This lets a single call
        // close several stacked screens, such as a list and its detail.
        for (int i = 0; i < m_CancelProcessFlag.Length; ++i)
        {
            if (m_CancelProcessFlag[i] == true)
            {
                switch ((eProcess)i)
                {
                    case eProcess.SELECT_SLOT: //00.選択画面(スロット).
                        {
                            break;
                        }
                    case eProcess.SELECT_SKILL: //01.選択画面(スキル).
                        {
                            // Panels play their closing animation only when m_ProcessPlayAnimeEnd
                            // is set. Each loop runs exactly once, for the single base sprite.
                            // AnimSample applies the first frame at once so the panel does not
                            // show one more frame in its old pose.
                            if (m_ProcessPlayAnimeEnd)
                            {
                                for (int j = (int)eSpriteName.SELECT_SKILL_BASE; j <= (int)eSpriteName.SELECT_SKILL_BASE; ++j)
                                {
                                    m_Sprite[j].AnimPlay((int)eWindowAnimation.SELECT_SLOT_END);
                                    m_Sprite[j].AnimSample();
                                }
                            }
                            break;
                        }
                    case eProcess.EXPLAIN_SKILL: //02.詳細画面(スキル).
                        {
                            if (m_ProcessPlayAnimeEnd)
                            {
                                for (int j = (int)eSpriteName.EXPLAIN_SKILL_BASE; j <= (int)eSpriteName.EXPLAIN_SKILL_BASE; ++j)
                                {
                                    m_Sprite[j].AnimPlay((int)eWindowAnimation.SELECT_SLOT_END);
                                    m_Sprite[j].AnimSample();
                                }
                            }
                            break;
                        }
                    case eProcess.CONFIRM_SELL_SKILL: //03.売却確認画面(スキル).
                        {
                            if (m_ProcessPlayAnimeEnd)
                            {
                                // The sell window closes only when closing animations were
                                // requested.
                                m_WindowSellSkill.Close();
                            }
                            break;
                        }
                    case eProcess.SORT_SKILL: //04.ソート画面.
                        {
                            if (m_ProcessPlayAnimeEnd)
                            {
                                m_WindowSortSkill.Close();
                            }
                            break;
                        }
                    case eProcess.SELECT_PERFORMANCE: //06.選択画面(パフォーマンス).
                        {
                            if (m_ProcessPlayAnimeEnd)
                            {
                                for (int j = (int)eSpriteName.SELECT_PERFORMANCE_BASE; j <= (int)eSpriteName.SELECT_PERFORMANCE_BASE; ++j)
                                {
                                    m_Sprite[j].AnimPlay((int)eWindowAnimation.SELECT_SLOT_END);
                                    m_Sprite[j].AnimSample();
                                }
                            }
                            break;
                        }
                    case eProcess.EXPLAIN_PERFORMANCE: //07.詳細画面(パフォーマンス).
                        {
                            if (m_ProcessPlayAnimeEnd)
                            {
                                for (int j = (int)eSpriteName.EXPLAIN_PERFORMANCE_BASE; j <= (int)eSpriteName.EXPLAIN_PERFORMANCE_BASE; ++j)
                                {
                                    m_Sprite[j].AnimPlay((int)eWindowAnimation.SELECT_SLOT_END);
                                    m_Sprite[j].AnimSample();
                                }
                            }
                            break;
                        }
                    case eProcess.SELECT_VOICE: //08.選択画面(ヴォイス).
                        {
                            if (m_ProcessPlayAnimeEnd)
                            {
                                for (int j = (int)eSpriteName.SELECT_VOICE_BASE; j <= (int)eSpriteName.SELECT_VOICE_BASE; ++j)
                                {
                                    m_Sprite[j].AnimPlay((int)eWindowAnimation.SELECT_SLOT_END);
                                    m_Sprite[j].AnimSample();
                                }
                            }
                            break;
                        }
                    case eProcess.EXPLAIN_VOICE: //09.詳細画面(ヴォイス).
                        {
                            if (m_ProcessPlayAnimeEnd)
                            {
                                for (int j = (int)eSpriteName.EXPLAIN_VOICE_BASE; j <= (int)eSpriteName.EXPLAIN_VOICE_BASE; ++j)
                                {
                                    m_Sprite[j].AnimPlay((int)eWindowAnimation.SELECT_SLOT_END);
                                    m_Sprite[j].AnimSample();
                                }
                            }
                            break;
                        }
                    case eProcess.CONFIRM_BUY_SKILL: //10.購入確認画面(スキル).
                        {
                            // The three purchase confirmations share m_WindowConfirmSkill, which
                            // is closed whenever one of them is flagged, whatever the end flag
                            // says.
                            m_WindowConfirmSkill.Close();
                            break;
                        }                    
                    case eProcess.CONFIRM_BUY_PERFORMANCE: //11.購入確認画面(パフォーマンス).
                        {
                            m_WindowConfirmSkill.Close();
                            break;
                        }
                    case eProcess.CONFIRM_BUY_VOICE: //12.購入確認画面(ヴォイス).
                        {
                            m_WindowConfirmSkill.Close();
                            break;
                        }
                    // The slot screen and the composition confirmation have no exit handling here.
                    case eProcess.CONFIRM_COMP_SET: //13.編成固定確認画面.
                        {
                            break;
                        }
                }
            }
        }

        // The next screen prepares its drawing, and changeProcess is passed on unchanged to its
        // SetDraw routine.
        switch (nextProcess)
        {
            case eProcess.SELECT_SLOT: //00.選択画面(スロット).
                {
                    SetDrawSelectSlot(changeProcess);
                    break;
                }
            case eProcess.SELECT_SKILL: //01.選択画面(スキル).
                {
                    SetDrawSelectSkill(changeProcess);
                    break;
                }
            case eProcess.EXPLAIN_SKILL: //02.詳細画面(スキル).
                {
                    SetDrawExplainSkill(changeProcess);
                    break;
                }
            case eProcess.CONFIRM_SELL_SKILL: //03.売却確認画面(スキル).
                {
                    SetDrawConfirmSellSkill(changeProcess);
                    break;
                }
            case eProcess.SORT_SKILL: //04.ソート画面.
                {
                    SetDrawSortSkill(changeProcess);
                    break;
                }
            case eProcess.SELECT_PERFORMANCE: //06.選択画面(パフォーマンス).
                {
                    SetDrawSelectPerformance(changeProcess);
                    break;
                }
            case eProcess.EXPLAIN_PERFORMANCE: //07.詳細画面(パフォーマンス).
                {
                    SetDrawExplainPerformance(changeProcess);
                    break;
                }
            case eProcess.SELECT_VOICE: //08.選択画面(ヴォイス).
                {
                    SetDrawSelectVoice(changeProcess);
                    break;
                }
            case eProcess.EXPLAIN_VOICE: //09.詳細画面(ヴォイス).
                {
                    SetDrawExplainVoice(changeProcess);
                    break;
                }
            case eProcess.CONFIRM_BUY_SKILL: //10.購入確認画面(スキル).
                {
                    SetDrawConfirmBuySkill(changeProcess);
                    break;
                }
            case eProcess.CONFIRM_BUY_PERFORMANCE: //11.購入確認画面(パフォーマンス).
                {
                    SetDrawConfirmBuyPerformance(changeProcess);
                    break;
                }
            case eProcess.CONFIRM_BUY_VOICE: //12.購入確認画面(ヴォイス).
                {
                    SetDrawConfirmBuyVoice(changeProcess);
                    break;
                }
            case eProcess.CONFIRM_COMP_SET: //13.編成固定確認画面.
                {
                    SetDrawConfirmCompSet(changeProcess);
                    break;
                }
        }
        // Control passes to the wait state, with the target kept in m_NextProcess and the timer
        // reset so the wait is timed from zero.
        m_Process = eProcess.WAIT_EFFECT;
        m_NextProcess = nextProcess;
        m_ProcessTimer = 0.0f;
    }
}
