/*
 * Handles per-frame input for the two-platoon explain screen and for the four purchase
 * confirmation dialogs, and performs the transitions between the tab's screens. Each handler reads
 * its buttons, latches m_InputEnable off once any control reacts, and either writes a request into
 * m_Connect (m_Condition, m_BuyItemID, m_SelectItemID) for the owner or calls SetDrawWaitEffect to
 * move to another process. SetDrawWaitEffect flags the current process for cancellation, runs the
 * cleanup of every flagged process, prepares the drawing of the next one, then parks in
 * WAIT_EFFECT with m_NextProcess holding the target and the timer reset to zero. The cleanup reads
 * m_ProcessPlayAnimeEnd, so callers set m_ProcessPlayAnimeStart, m_ProcessPlayAnimeEnd and
 * m_ProcessClearDraw before calling it. SetDrawSelectSlot rebuilds the slot screen from UserData
 * and sets m_Process to SELECT_SLOT itself, which SetDrawWaitEffect then overrides with
 * WAIT_EFFECT.
 */
using UnityEngine;

/// <summary>
/// Tag skill edit tab
/// </summary>
public partial class TabSkillEditTag : MonoBehaviour
{
    #region Update select two platoons
    /// <summary>
    /// Update select two platoons
    /// </summary>
    void UpdateExplainTwoPlatoons()
    {
        // Control mode change
        m_Connect.m_EnableControl3D = true;

        // Item window animation disable
        m_ItemWindow[3].SetDisableTime(100f);

        // Touch / click cancellation
        for (int i = 29; i <= 29; i++)
        {
            // Each single-pass loop (i runs from 29 to 29) uses break to skip to the next button
            // block; once an earlier block has cleared m_InputEnable, every later block and the
            // background click check are skipped for the rest of this frame.
            if (m_InputEnable == false)
                break;
            // When IsButton reports true, the action runs and the method returns at once.
            // Otherwise, if IsDown reports true, input is only latched off so that no other
            // control reacts during the same frame.
            if (m_Button[i].IsButton() == true)
            {
                // Cancel: no opening animation, close animation on and drawing cleared.
                // SetDrawWaitEffect checks m_ProcessPlayAnimeEnd while cancelling the current
                // process, so these flags must be set before the call below.
                m_InputEnable = false;
                m_ProcessPlayAnimeStart = false;
                m_ProcessPlayAnimeEnd = true;
                m_ProcessClearDraw = true;
                SetDrawWaitEffect(eProcess.SELECT_TWO_PLATOONS);

                // Item window animation disable
                m_ItemWindow[3].SetDisableTime(0.5f);

                // Every branch that acts plays SE_M_001 and then returns, so only one action is
                // handled per frame.
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            if (m_Button[i].IsDown() == true)
            {
                m_InputEnable = false;
                break;
            }
        }

        // Touch / click comboselect
        for (int i = 30; i <= 30; i++)
        {
            if (m_InputEnable == false)
                break;
            if (m_Button[i].IsButton() == true)
            {
                m_InputEnable = false;
                // Combo select changes no local process; it only posts PLAY_ANIMATION_TWO_PLATOONS
                // to m_Connect, and the owner acts on it.
                m_Connect.m_Condition = eCondition.PLAY_ANIMATION_TWO_PLATOONS;
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            if (m_Button[i].IsDown() == true)
            {
                m_InputEnable = false;
                break;
            }
        }

        // Touch / click purchase
        for (int i = 31; i <= 31; i++)
        {
            if (m_InputEnable == false)
                break;
            if (m_Button[i].IsButton() == true)
            {
                m_InputEnable = false;
                // Purchase keeps the current panel on screen (no clear, no close animation) and
                // plays the opening animation of the confirmation dialog on top of it.
                m_ProcessPlayAnimeStart = true;
                m_ProcessPlayAnimeEnd = false;
                m_ProcessClearDraw = false;
                // Makes the confirmation handlers post BUY_TWO_PLATOONS instead of BUY_SKILL when
                // a money or gold purchase is chosen.
                m_BuyTwoPlatoonsSkillFlag = true;
                SetDrawWaitEffect(eProcess.CONFIRM_BUY_TWO_PLATOONS_SKILL);

                // Item window animation disable
                m_ItemWindow[3].SetDisableTime(0.5f);

                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            if (m_Button[i].IsDown() == true)
            {
                m_InputEnable = false;
                break;
            }
        }

        // Touch / click exchange
        for (int i = 32; i <= 32; i++)
        {
            if (m_InputEnable == false)
                break;
            if (m_Button[i].IsButton() == true)
            {
                m_InputEnable = false;
                // Exchange commits the candidate item into the currently chosen slot before
                // anything reads the slot array.
                m_SelectItem[m_SelectSlot] = m_TempSelectItem;
                SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(m_TempSelectItem);
                // Only a skill with NewFlag set posts the detail-dialog request. A null lookup
                // skips that request, but the exchange still goes ahead.
                if (skillData != null && skillData.NewFlag == true)
                {
                    // Transition to see details dialog
                    m_Connect.m_Condition = eCondition.SELECT_NEW_TWO_PLATOONS_SKILL;
                    m_Connect.m_SelectItemID = m_TempSelectItem;
                }
                // SetUserData is called after m_SelectItem has been updated, so it sees the
                // exchanged skill.
                SetUserData();

                // Return to skill slot selection
                m_CancelProcessFlag[10] = true;
                // changeProcess is true here, unlike the cancel and purchase paths, so the slot
                // screen is drawn as a real switch rather than an overlay.
                SetDrawWaitEffect(eProcess.SELECT_SLOT, true);

                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            if (m_Button[i].IsDown() == true)
            {
                m_InputEnable = false;
                break;
            }
        }

        // Touch / click exhale
        for (int i = 33; i <= 33; i++)
        {
            if (m_InputEnable == false)
                break;
            if (m_Button[i].IsButton() == true)
            {
                m_InputEnable = false;
                m_ProcessPlayAnimeStart = true;
                m_ProcessPlayAnimeEnd = false;
                m_ProcessClearDraw = false;
                // Sell confirmation uses the same animation flags as purchase: the explain panel
                // stays visible under the dialog.
                SetDrawWaitEffect(eProcess.CONFIRM_SELL_SKILL);

                // Item window animation disable
                m_ItemWindow[0].SetDisableTime(0.5f);

                // Releases item window 0 rather than window 3 after half a second, so only window
                // 0 resumes its animation here.
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                return;
            }
            if (m_Button[i].IsDown() == true)
            {
                m_InputEnable = false;
                break;
            }
        }

        // Touch / click cancellation
        if (m_InputEnable == true)
        {
            // Background click handling runs only when no button block consumed input this frame.
            bool input = Input.GetMouseButtonDown(0);
            if (input == true)
            {
                // Unity's mousePosition has its origin at the bottom-left, while IsInside expects
                // a top-left origin, so y is flipped. For example, with a screen height of 720 and
                // a mouse y of 700, pos.y becomes 20.
                Vector3 pos = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0.0f);
                // A click inside the IDX_00 area but outside sprite 33 acts like the cancel button
                // and takes the same flags and transition as button 29.
                if (m_Sprite[(int)eName.IDX_00].IsInside(pos.x, pos.y) == true &&
                    m_Sprite[33].IsInside(pos.x, pos.y) == false) // Not equal to cancel window
                {
                    m_InputEnable = false;
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    SetDrawWaitEffect(eProcess.SELECT_TWO_PLATOONS);

                    // Item window animation disable
                    m_ItemWindow[3].SetDisableTime(0.5f);

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }

                // Combo selection cancel touch
                m_InputEnable = UpdateInpuComboIcon(m_InputEnable);
                if (m_InputEnable == true)
                {
                    if (CloseMessage() == true)
                    {
                        // Skill attack calling text fade
                        SetSkillAttackFade();
                        // Play menu cancel sound effect
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    }
                }
            }
        }
    }
    #endregion

    #region Update confirm buy skill
    /// <summary>
    /// Update confirm buy skill
    /// </summary>
    private void UpdateConfirmBuySkill()
    {
        // Child window opening input exclusion
        m_Connect.m_DisableParentInput = true;

        // Item window animation disable
        m_ItemWindow[0].SetDisableTime(100f);

        // Input enable / disable update
        m_InputEnable &= !m_WindowConfirmSkill.UpdateInput(m_InputEnable);

        // Get connection data
        WindowConfirmSkill.ConnectData connectData = m_WindowConfirmSkill.GetConnectData();
        // Every frame the parent input stays excluded and item window 0 stays held with a
        // 100-second disable. The &= line clears m_InputEnable when the dialog reports that it
        // consumed input, and leaves it unchanged otherwise: true & !true gives false, true &
        // !false gives true.
        switch (connectData.m_Condition)
        {
            case WindowConfirmSkill.eCondition.CHANGE_PROCESS: // Not used
                break;

            case WindowConfirmSkill.eCondition.INPUT_BUTTON:
                {
                    // BUY_MONEY and BUY_GOLD do the same work and differ only in the log text.
                    // Both post a buy request with the shop ID taken from the dialog.
                    if (connectData.m_Input == WindowConfirmSkill.eInput.BUY_MONEY)
                    {
                        // m_BuyTwoPlatoonsSkillFlag decides the request type, so a two-platoon
                        // purchase started from the explain screen is posted as BUY_TWO_PLATOONS
                        // even from this handler.
                        if (m_BuyTwoPlatoonsSkillFlag == true)  // Switch depending on the type of skill
                        {
                            m_Connect.m_Condition = eCondition.BUY_TWO_PLATOONS;
                        }
                        else
                        {
                            m_Connect.m_Condition = eCondition.BUY_SKILL;
                        }
                        // The owner reads m_BuyItemID together with m_Condition, so both are
                        // written in the same frame.
                        m_Connect.m_BuyItemID = connectData.m_ShopItemID;
                        Debug.Log("Buy skill money : skill id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.BUY_GOLD)
                    {
                        if (m_BuyTwoPlatoonsSkillFlag == true)  // Switch depending on the type of skill
                        {
                            m_Connect.m_Condition = eCondition.BUY_TWO_PLATOONS;
                        }
                        else
                        {
                            m_Connect.m_Condition = eCondition.BUY_SKILL;
                        }
                        m_Connect.m_BuyItemID = connectData.m_ShopItemID;
                        Debug.Log("Buy skill gold : skill id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.BUY_CANCEL)
                    {
                        // Nothing
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.PURCHASE_YES)
                    {
                        // PURCHASE_YES and PURCHASE_NO break out of the switch before the closing
                        // steps below. The dialog therefore stays open and only the money, gold
                        // and cancel inputs return to the explain screen.
                        m_Connect.m_Condition = eCondition.PLAY_PURCHASE;
                        m_Connect.m_SelectItemID = m_TempSelectItem;
                        Debug.Log("Trans purchase : skill id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                        break;
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.PURCHASE_NO)
                    {
                        Debug.Log("Don't trans purchase : skill id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                        break;
                    }

                    // Item window animation disable
                    m_ItemWindow[0].SetDisableTime(0.5f);

                    // Closing flags: the close animation plays and the drawing is cleared.
                    // SetDrawWaitEffect then closes m_WindowConfirmSkill through the CONFIRM_BUY
                    // cleanup, whatever these flags say.
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    // changeProcess is true, so the explain screen is set up as a real switch
                    // after the wait effect.
                    SetDrawWaitEffect(eProcess.EXPLAIN_SKILL, true);
                }
                break;
        }
    }
    #endregion

    #region Update confirm buy performance
    /// <summary>
    /// Update confirm buy performance
    /// </summary>
    private void UpdateConfirmBuyPerformance()
    {
        // Child window opening input exclusion
        m_Connect.m_DisableParentInput = true;

        // Item window animation disable
        m_ItemWindow[1].SetDisableTime(100f);

        // Input enable / disable update
        m_InputEnable &= !m_WindowConfirmSkill.UpdateInput(m_InputEnable);

        // Get connection data
        WindowConfirmSkill.ConnectData connectData = m_WindowConfirmSkill.GetConnectData();
        // Same flow as the skill confirmation, but item window 1 is held and the buy request is
        // always BUY_PERFORMANCE; no flag is checked.
        switch (connectData.m_Condition)
        {
            case WindowConfirmSkill.eCondition.CHANGE_PROCESS: // Not used
                break;

            case WindowConfirmSkill.eCondition.INPUT_BUTTON:
                {
                    if (connectData.m_Input == WindowConfirmSkill.eInput.BUY_MONEY)
                    {
                        // The shop ID comes from the dialog's connect data, not from
                        // m_TempSelectItem, which is only logged.
                        m_Connect.m_Condition = eCondition.BUY_PERFORMANCE;
                        m_Connect.m_BuyItemID = connectData.m_ShopItemID;
                        Debug.Log("Buy performance money : performance id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.BUY_GOLD)
                    {
                        m_Connect.m_Condition = eCondition.BUY_PERFORMANCE;
                        m_Connect.m_BuyItemID = connectData.m_ShopItemID;
                        Debug.Log("Buy performance gold : performance id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.BUY_CANCEL)
                    {
                        // Nothing
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.PURCHASE_YES)
                    {
                        // Confirming the transfer posts PLAY_PURCHASE with the candidate item and
                        // leaves the dialog open, because the break skips the closing steps.
                        m_Connect.m_Condition = eCondition.PLAY_PURCHASE;
                        m_Connect.m_SelectItemID = m_TempSelectItem;
                        Debug.Log("Trans purchase : performance id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                        break;
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.PURCHASE_NO)
                    {
                        Debug.Log("Don't trans purchase : performance id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                        break;
                    }

                    // Item window animation disable
                    m_ItemWindow[1].SetDisableTime(0.5f);

                    // Money, gold and cancel all fall through to here and return to
                    // EXPLAIN_PERFORMANCE, releasing item window 1 after half a second.
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    SetDrawWaitEffect(eProcess.EXPLAIN_PERFORMANCE, true);
                }
                break;
        }
    }
    #endregion

    #region Update confirm buy voice
    /// <summary>
    /// Update confirm buy voice
    /// </summary>
    private void UpdateConfirmBuyVoice()
    {
        // Child window opening input exclusion
        m_Connect.m_DisableParentInput = true;

        // Item window animation disable
        m_ItemWindow[2].SetDisableTime(100f);

        // Input enable / disable update
        m_InputEnable &= !m_WindowConfirmSkill.UpdateInput(m_InputEnable);

        // Get connection data
        WindowConfirmSkill.ConnectData connectData = m_WindowConfirmSkill.GetConnectData();
        // Voice variant of the same flow: item window 2 is held and BUY_VOICE is posted for money
        // or gold purchases.
        switch (connectData.m_Condition)
        {
            case WindowConfirmSkill.eCondition.CHANGE_PROCESS: // Not used
                break;

            case WindowConfirmSkill.eCondition.INPUT_BUTTON:
                {
                    if (connectData.m_Input == WindowConfirmSkill.eInput.BUY_MONEY)
                    {
                        m_Connect.m_Condition = eCondition.BUY_VOICE;
                        m_Connect.m_BuyItemID = connectData.m_ShopItemID;
                        Debug.Log("Buy voice money : voice id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.BUY_GOLD)
                    {
                        // As with money, the gold path writes both the condition and the shop ID;
                        // the two paths differ only in the log text.
                        m_Connect.m_Condition = eCondition.BUY_VOICE;
                        m_Connect.m_BuyItemID = connectData.m_ShopItemID;
                        Debug.Log("Buy voice gold : voice id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.BUY_CANCEL)
                    {
                        // Nothing
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.PURCHASE_YES)
                    {
                        // PURCHASE_YES hands the candidate voice ID to the owner through
                        // m_SelectItemID and keeps the dialog on screen.
                        m_Connect.m_Condition = eCondition.PLAY_PURCHASE;
                        m_Connect.m_SelectItemID = m_TempSelectItem;
                        Debug.Log("Trans purchase : voice id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                        break;
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.PURCHASE_NO)
                    {
                        Debug.Log("Don't trans purchase : voice id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                        break;
                    }

                    // Item window animation disable
                    m_ItemWindow[2].SetDisableTime(0.5f);

                    // Returns to EXPLAIN_VOICE with the close animation and clear flags set, so
                    // the confirmation window is closed during the transition.
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    SetDrawWaitEffect(eProcess.EXPLAIN_VOICE, true);
                }
                break;
        }
    }
    #endregion

    #region Update confirm buy two platoons skill
    /// <summary>
    /// Update confirm buy two platoons skill
    /// </summary>
    private void UpdateConfirmBuyTwoPlatoonsSkill()
    {
        // Child window opening input exclusion
        m_Connect.m_DisableParentInput = true;

        // Item window animation disable
        m_ItemWindow[3].SetDisableTime(100f);

        // Input enable / disable update
        m_InputEnable &= !m_WindowConfirmSkill.UpdateInput(m_InputEnable);

        // Get connection data
        WindowConfirmSkill.ConnectData connectData = m_WindowConfirmSkill.GetConnectData();
        // Two-platoon variant: item window 3 is held, matching the window that the explain screen
        // releases when it opens this dialog.
        switch (connectData.m_Condition)
        {
            case WindowConfirmSkill.eCondition.CHANGE_PROCESS: // Not used
                break;

            case WindowConfirmSkill.eCondition.INPUT_BUTTON:
                {
                    if (connectData.m_Input == WindowConfirmSkill.eInput.BUY_MONEY)
                    {
                        // Normally true here, because the purchase button sets it before opening
                        // this dialog. The BUY_SKILL branch is taken only if the flag is false.
                        if (m_BuyTwoPlatoonsSkillFlag == true)  // Switch depending on the type of skill
                        {
                            m_Connect.m_Condition = eCondition.BUY_TWO_PLATOONS;
                        }
                        else
                        {
                            m_Connect.m_Condition = eCondition.BUY_SKILL;
                        }
                        m_Connect.m_BuyItemID = connectData.m_ShopItemID;
                        Debug.Log("Buy skill money : skill id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.BUY_GOLD)
                    {
                        if (m_BuyTwoPlatoonsSkillFlag == true)  // Switch depending on the type of skill
                        {
                            m_Connect.m_Condition = eCondition.BUY_TWO_PLATOONS;
                        }
                        else
                        {
                            m_Connect.m_Condition = eCondition.BUY_SKILL;
                        }
                        m_Connect.m_BuyItemID = connectData.m_ShopItemID;
                        Debug.Log("Buy skill gold : skill id[" + m_TempSelectItem + "] shop id[" + m_Connect.m_BuyItemID + "]");
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.BUY_CANCEL)
                    {
                        // Nothing
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.PURCHASE_YES)
                    {
                        // As in the other handlers, the purchase-transfer answers leave the dialog
                        // open and skip the return to the explain screen.
                        m_Connect.m_Condition = eCondition.PLAY_PURCHASE;
                        m_Connect.m_SelectItemID = m_TempSelectItem;
                        Debug.Log("Trans purchase : skill id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                        break;
                    }
                    else if (connectData.m_Input == WindowConfirmSkill.eInput.PURCHASE_NO)
                    {
                        Debug.Log("Don't trans purchase : skill id[" + m_TempSelectItem + "] slot[" + m_SelectSlot + "]");
                        break;
                    }

                    // Item window animation disable
                    m_ItemWindow[3].SetDisableTime(0.5f);

                    // Money, gold and cancel return to EXPLAIN_TWO_PLATOONS. The cleanup closes
                    // the confirmation window, and its close animation is played through
                    // m_ProcessPlayAnimeEnd.
                    m_ProcessPlayAnimeStart = false;
                    m_ProcessPlayAnimeEnd = true;
                    m_ProcessClearDraw = true;
                    SetDrawWaitEffect(eProcess.EXPLAIN_TWO_PLATOONS, true);
                }
                break;
        }
    }
    #endregion

    #region Update effect
    /// <summary>
    /// Set drawing of standby effect
    /// </summary>
    /// <param name="nextProcess">Next processing</param>
    /// <param name="changeProcess">Whether the process is really switched</param>
    private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
    {
        // Switching the current processing
        if (m_Process != eProcess.NULL)
        {
            // Cancel standby display before switching
            m_CancelProcessFlag[(int)m_Process] = true;
        }

        // Cancellation processing different in each process
        for (int i = 0; i < 16; i++)
        {
            // All 16 cancellation entries are scanned, so several processes can be cleaned up in
            // one call; for example, exchange flags entry 10 as well as the current process.
            if (m_CancelProcessFlag[i] == true)
            {
                switch (i)
                {
                    // The slot screen needs no teardown here.
                    case (int)eProcess.SELECT_SLOT:
                        break;

                    case (int)eProcess.SELECT_SKILL:
                        // Panel screens close only when m_ProcessPlayAnimeEnd is true. Overlay
                        // transitions such as opening a confirmation dialog set it to false, so
                        // the panel underneath stays on screen.
                        if (m_ProcessPlayAnimeEnd == true)
                        {
                            for (int j = (int)eName.IDX_07; j <= (int)eName.IDX_07; j++)
                            {
                                // Each panel plays animation 3 and then calls AnimSample, always
                                // in that order, for its single sprite index.
                                m_Sprite[j].AnimPlay(3);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case (int)eProcess.EXPLAIN_SKILL:
                        if (m_ProcessPlayAnimeEnd == true)
                        {
                            for (int j = (int)eName.IDX_12; j <= (int)eName.IDX_12; j++)
                            {
                                m_Sprite[j].AnimPlay(3);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case (int)eProcess.CONFIRM_SELL_SKILL:
                        if (m_ProcessPlayAnimeEnd == true)
                        {
                            // The sell and sort windows also close only when the close-animation
                            // flag is set.
                            m_WindowSellSkill.Close();
                        }
                        break;

                    case (int)eProcess.SORT_SKILL:
                        if (m_ProcessPlayAnimeEnd == true)
                        {
                            m_WindowSortSkill.Close();
                        }
                        break;

                    case (int)eProcess.SELECT_PERFORMANCE:
                        if (m_ProcessPlayAnimeEnd == true)
                        {
                            for (int j = (int)eName.IDX_17; j <= (int)eName.IDX_17; j++)
                            {
                                m_Sprite[j].AnimPlay(3);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case (int)eProcess.EXPLAIN_PERFORMANCE:
                        if (m_ProcessPlayAnimeEnd == true)
                        {
                            for (int j = (int)eName.IDX_19; j <= (int)eName.IDX_19; j++)
                            {
                                m_Sprite[j].AnimPlay(3);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case (int)eProcess.SELECT_VOICE:
                        if (m_ProcessPlayAnimeEnd == true)
                        {
                            for (int j = (int)eName.IDX_23; j <= (int)eName.IDX_23; j++)
                            {
                                m_Sprite[j].AnimPlay(3);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case (int)eProcess.EXPLAIN_VOICE:
                        if (m_ProcessPlayAnimeEnd == true)
                        {
                            for (int j = (int)eName.IDX_25; j <= (int)eName.IDX_25; j++)
                            {
                                m_Sprite[j].AnimPlay(3);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case (int)eProcess.SELECT_TWO_PLATOONS:
                        if (m_ProcessPlayAnimeEnd == true)
                        {
                            for (int j = 29; j <= 29; j++)
                            {
                                m_Sprite[j].AnimPlay(3);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case (int)eProcess.EXPLAIN_TWO_PLATOONS:
                        if (m_ProcessPlayAnimeEnd == true)
                        {
                            for (int j = 33; j <= 33; j++)
                            {
                                m_Sprite[j].AnimPlay(3);
                                m_Sprite[j].AnimSample();
                            }
                        }
                        break;

                    case (int)eProcess.CONFIRM_BUY_SKILL:
                        // The confirmation windows share one m_WindowConfirmSkill instance and
                        // close without checking m_ProcessPlayAnimeEnd.
                        m_WindowConfirmSkill.Close();
                        break;

                    case (int)eProcess.CONFIRM_BUY_PERFORMANCE:
                        m_WindowConfirmSkill.Close();
                        break;

                    case (int)eProcess.CONFIRM_BUY_VOICE:
                        m_WindowConfirmSkill.Close();
                        break;

                    case (int)eProcess.CONFIRM_BUY_TWO_PLATOONS_SKILL:
                        m_WindowConfirmSkill.Close();
                        break;
                }
            }
        }

        // Update drawing
        switch (nextProcess)
        {
            // After the cleanup, the drawing for the next process is prepared, with changeProcess
            // passed through unchanged. A process with no case here gets no drawing setup.
            case eProcess.SELECT_SLOT:
                SetDrawSelectSlot(changeProcess);
                break;

            case eProcess.SELECT_SKILL:
                SetDrawSelectSkill(changeProcess);
                break;

            case eProcess.EXPLAIN_SKILL:
                SetDrawExplainSkill(changeProcess);
                break;

            case eProcess.CONFIRM_SELL_SKILL:
                SetDrawConfirmSellSkill(changeProcess);
                break;

            case eProcess.SORT_SKILL:
                SetDrawSortSkill(changeProcess);
                break;

            case eProcess.SELECT_PERFORMANCE:
                SetDrawSelectPerformance(changeProcess);
                break;

            case eProcess.EXPLAIN_PERFORMANCE:
                SetDrawExplainPerformance(changeProcess);
                break;

            case eProcess.SELECT_VOICE:
                SetDrawSelectVoice(changeProcess);
                break;

            case eProcess.EXPLAIN_VOICE:
                SetDrawExplainVoice(changeProcess);
                break;

            case eProcess.SELECT_TWO_PLATOONS:
                SetDrawSelectTwoPlatoons(changeProcess);
                break;

            case eProcess.EXPLAIN_TWO_PLATOONS:
                SetDrawExplainTwoPlatoons(changeProcess);
                break;

            case eProcess.CONFIRM_BUY_SKILL:
                SetDrawConfirmBuySkill(changeProcess);
                break;

            case eProcess.CONFIRM_BUY_PERFORMANCE:
                SetDrawConfirmBuyPerformance(changeProcess);
                break;

            case eProcess.CONFIRM_BUY_VOICE:
                SetDrawConfirmBuyVoice(changeProcess);
                break;

            case eProcess.CONFIRM_BUY_TWO_PLATOONS_SKILL:
                SetDrawConfirmBuyTwoPlatoonsSkill(changeProcess);
                break;
        }
        
        // Set after the draw setup, so it overrides the SELECT_SLOT that SetDrawSelectSlot
        // assigns. The screen then waits in WAIT_EFFECT, and m_NextProcess records where it goes
        // next.
        m_Process = eProcess.WAIT_EFFECT;
        m_NextProcess = nextProcess;

        // Initialize the processing timer
        m_ProcessTimer = 0.0f;
    }

    /// <summary>
    /// Slot selection settings
    /// </summary>
    /// <param name="changeProcess">Whether the process is really switched</param>
    private void SetDrawSelectSlot(bool changeProcess = false)
    {
        // Pass on potentially incorrect values, just in case
        m_EnableSelectDeckL = (0 < MonoSingleton<UserData>.instance.TagSkillSetId) ? true : false;
        // The deck arrows depend on the current set ID. For example, with DeckNum 3 and
        // TagSkillSetId 2, the left arrow is enabled (0 < 2) and the right one is disabled (2 < 2
        // is false).
        m_EnableSelectDeckR = (MonoSingleton<UserData>.instance.TagSkillSetId < MonoSingleton<UserData>.instance.DeckNum - 1) ? true : false;

        // Set slot information
        for (int i = 0; i <= 2; i++)
        {
            // Only slots 0 to 2 are reloaded from UserData; indices 3, 4 and 5, read further down,
            // keep whatever m_SelectItem already holds.
            m_SelectItem[i] = MonoSingleton<UserData>.instance.GetTagDeckSkillId(MonoSingleton<UserData>.instance.TagSkillSetId, i);
        }
        // Runs before the number and gauge section at the end, which displays m_TotalPower,
        // m_AddPower and m_EquipPower.
        SetSkillPower();
        GetUserTotalSkillAttack();

        // UI settings
        for (int i = (int)eName.IDX_04; i <= (int)eName.IDX_06; i++)
        {
            m_Sprite[i].gameObject.SetActive(true);
        }
        // All three sprites are enabled first, and then IDX_05 and IDX_06 are re-set from the
        // mode. In EASY mode only IDX_04 remains active.
        bool activeCombo = (m_Type == eType.EASY) ? false : true;
        for (int i = (int)eName.IDX_05; i <= (int)eName.IDX_06; i++)
        {
            m_Sprite[i].gameObject.SetActive(activeCombo);
        }
        m_Sprite[(int)eName.IDX_03].SetVisible(false);
        m_Sprite[(int)eName.IDX_02].SetVisible(true);

        SetDispCombo(MonoSingleton<UserData>.instance.TagPerformance, MonoSingleton<UserData>.instance.TagVoiceNumber);

        for (int i = (int)eName.IDX_00; i <= (int)eName.IDX_05; i++)
        {
            m_Button[i].gameObject.SetActive(true);
        }
        // The arrow buttons follow the deck-bounds flags computed above.
        m_Button[(int)eName.IDX_06].SetVisible(m_EnableSelectDeckL);
        m_Button[(int)eName.IDX_07].SetVisible(m_EnableSelectDeckR);

        for (int i = (int)eName.IDX_00; i <= (int)eName.IDX_02; i++)
        {
            int slotSkillNo = i - (int)eName.IDX_00;
            int index = slotSkillNo;
            // An ID of 0 or less is looked up as ID 1, so an empty slot still shows an attribute
            // icon. The lookup result is used without a null check.
            SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData((m_SelectItem[index] <= 0) ? 1 : m_SelectItem[index]);
            m_Icon[i].ChangeDisp((int)skillData.AttackAttribute);
            m_Icon[i].SetVisible(true);
        }
        for (int i = (int)eName.IDX_03; i <= (int)eName.IDX_03; i++)
        {
            // The support icon (IDX_03) reads slot index 5, not index 3.
            int index = 5;
            SkillInfoData supportData = MonoSingleton<SkillInfo>.instance.GetData((m_SelectItem[index] <= 0) ? 1 : m_SelectItem[index]);
            m_Icon[i].ChangeDisp((int)supportData.AttackAttribute);
            m_Icon[i].SetVisible(true);
        }

        m_Text[0].SetVisible(false);
        // The label arrays can hold nulls, so each of the 6 entries is checked before it is shown.
        // The SetText calls below index them without checks.
        for (int i = 0; i < 6; i++)
        {
            if (m_SelectSlotName[i] != null)
            {
                m_SelectSlotName[i].SetVisible(true);
            }

            if (m_SelectSlotExplain[i] != null)
            {
                m_SelectSlotExplain[i].SetVisible(true);
            }

            if (m_SelectSlotExplainDiscipline[i] != null)
            {
                m_SelectSlotExplainDiscipline[i].SetVisible(true);
            }

            if (m_SelectSlotExplainCount[i] != null)
            {
                m_SelectSlotExplainCount[i].SetVisible(true);
            }
        }
        // Damage for the three main slots uses the partner damage condition; slot 5 further down
        // uses the tag good-damage condition instead.
        int pwrLimit = MenuCommon.GetPartnerDamageCondition();
        for (int i = (int)eName06.IDX_00; i <= (int)eName06.IDX_02; i++)
        {
            int targetSkillNo = i;
            int skillNo = (m_SelectItem[targetSkillNo] <= 0) ? 1 : m_SelectItem[targetSkillNo];
            SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(skillNo);
            // The usage count is the base (DefaultCount plus BaseAddCount) and, when AddCount is
            // at least 1, a suffix such as "＋2". The discipline is padded to 3 characters, or
            // empty when it is negative.
            int baseCount = skillInfoData.DefaultCount + skillInfoData.BaseAddCount;
            string addCount = (1 <= skillInfoData.AddCount) ? "＋" + skillInfoData.AddCount.ToString("0") : string.Empty;
            string discipline = (0 <= skillInfoData.Discipline) ? skillInfoData.Discipline.ToString().PadRight(3, ' ') : string.Empty;
            int damage = (int)GetDamage(skillNo, pwrLimit);
            // A non-negative m_TypeDisciplineMax caps the shown discipline. For example, with a
            // maximum of 20 and a skill discipline of 35, "20 " is shown.
            if (0 <= m_TypeDisciplineMax)
            {
                if (m_TypeDisciplineMax < skillInfoData.Discipline)
                {
                    discipline = (0 <= m_TypeDisciplineMax) ? m_TypeDisciplineMax.ToString().PadRight(3, ' ') : string.Empty;
                }
            }

            // Possible maximum number of skills
            int currectTypeMaxSkillCount = m_TypeMaxSkillCount;
            // The effective cap is the smallest of the type cap, the cap for the skill's attack
            // attribute and the cap for its SkillRange. With caps of 10, 6 and 8, the result is 6.
            if (currectTypeMaxSkillCount >= m_TypeMaxSkillAttributeCount[(int)skillInfoData.AttackAttribute])
				currectTypeMaxSkillCount = m_TypeMaxSkillAttributeCount[(int)skillInfoData.AttackAttribute];
			if (currectTypeMaxSkillCount >= m_TypeMaxSkillLevelCount[skillInfoData.SkillRange])
				currectTypeMaxSkillCount = m_TypeMaxSkillLevelCount[skillInfoData.SkillRange];
			// Clamps the displayed usage count to the cap. With a cap of 5, base 3 and AddCount 4,
			// the total 7 exceeds 5 and the base is below the cap, so "3＋2" is shown. With base 6,
			// "5" is shown and the suffix is dropped.
			if (baseCount + skillInfoData.AddCount > currectTypeMaxSkillCount)
            {
				if (baseCount >= currectTypeMaxSkillCount)
                {
                    baseCount = currectTypeMaxSkillCount;
                    addCount = string.Empty;
                }
                else
                {
                    int adjust = currectTypeMaxSkillCount - baseCount;
                    addCount = "＋" + adjust;
                }
            }

            // Skill level, damage value
            string skillLevelAndDamageNum = damage.ToString().PadRight(3, ' ');
            // The damage is padded to 3 characters, so 45 becomes "45 ", and the text template
            // receives the SkillRange together with that string.
            string skillLevelAndDamage = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TSE_PARAM_SKILL_LEVEL_AND_DAMAGE, skillInfoData.SkillRange, skillLevelAndDamageNum);

            // Required discipline
            string skillDiscipline = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, discipline);

            // Number of usage
            string useCount = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, baseCount + addCount);
            
            // Set slot information
            m_SelectSlotName[i].SetText(skillInfoData.SkillShortName);
            // Slots 0 to 2 fill all four labels: name, level and damage, discipline, and usage
            // count.
            m_SelectSlotExplain[i].SetText(skillLevelAndDamage);
            m_SelectSlotExplainDiscipline[i].SetText(skillDiscipline);
            m_SelectSlotExplainCount[i].SetText(useCount);
        }
        for (int i = (int)eName06.IDX_03; i <= (int)eName06.IDX_03; i++)
        {
            // Slot 3 holds a performance ID and shows only its name; IDs of 0 or less are looked
            // up as 1.
            int skillNo = (m_SelectItem[i] <= 0) ? 1 : m_SelectItem[i];
            PerformanceInfoData info = MonoSingleton<PerformanceInfo>.instance.GetData(skillNo);
            
            // Set performance ID information
            m_SelectSlotName[i].SetText(info.m_Name);
        }
        for (int i = (int)eName06.IDX_04; i <= (int)eName06.IDX_04; i++)
        {
            // Unlike the skill slots, the voice slot keeps ID 0 and maps only negative IDs to 0.
            int voiceNo = (m_SelectItem[i] < 0) ? 0 : m_SelectItem[i];
            VoiceInfoData info = MonoSingleton<VoiceInfo>.instance.GetData(voiceNo);

            // Set voice ID information
            m_SelectSlotName[i].SetText(info.m_Name);
            m_SelectSlotExplain[i].SetText(info.m_Serif);
            m_SelectSlotExplain[i].SetText(string.Empty);
        }
        // From here on, pwrLimit holds the good-damage condition used for the support slot.
        pwrLimit = MenuCommon.GetTagGoodDamageCondition();
        for (int i = (int)eName06.IDX_05; i <= (int)eName06.IDX_05; i++)
        {
            int targetSkillNo = i;
            int skillNo = (m_SelectItem[targetSkillNo] <= 0) ? 1 : m_SelectItem[targetSkillNo];
            SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(skillNo);
            string discipline = (0 <= skillInfoData.Discipline) ? skillInfoData.Discipline.ToString().PadRight(3, ' ') : string.Empty;
            int damage = (int)GetDamage(skillNo, pwrLimit);
            // Slot 5 shows the mistake percent in the count label instead of a usage count, and no
            // usage cap is applied to it.
            int mistakePercent = MonoSingleton<SkillInfo>.instance.GetMistakePercent(skillNo);

            // Skill level, damage value
            string skillLevelAndDamageNum = damage.ToString().PadRight(3, ' ');
            string skillLevelAndDamage = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TSE_PARAM_SKILL_LEVEL_AND_DAMAGE, skillInfoData.SkillRange, skillLevelAndDamageNum);

            // Required discipline
            string skillDiscipline = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, discipline);

            // Mistake percent
            string skillMistakePercent = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_MISTAKE, mistakePercent);

            // Set slot information
            m_SelectSlotName[i].SetText(skillInfoData.SkillShortName);
            // Same label layout as slots 0 to 2, with the mistake text in the fourth label.
            m_SelectSlotExplain[i].SetText(skillLevelAndDamage);
            m_SelectSlotExplainDiscipline[i].SetText(skillDiscipline);
            m_SelectSlotExplainCount[i].SetText(skillMistakePercent);
        }

        // Value number
        m_Number[3].ChangeDisp(m_AddPower);
        // The added-power number is updated but kept hidden on this screen.
        m_Number[3].SetVisible(false);
        // The deck number is shown 1-based: set ID 0 is displayed as 1.
        int number = MonoSingleton<UserData>.instance.TagSkillSetId + 1;
        m_Number[0].ChangeDisp(number);
        m_Number[0].SetVisible(true);
        m_Number[1].ChangeDisp(m_TotalPower);
        bool pwrNumVisible = true;
        // The total power is hidden in EASY mode, and it animates when it exceeds the regulation
        // maximum. For example, a total of 120 against a maximum of 100 animates.
        pwrNumVisible &= (m_Type == eType.EASY) ? false : true;
        m_Number[1].SetVisible(pwrNumVisible);
        bool pwrNumAnime = (m_TotalPower > m_RegulationMaxPower) ? true : false;
        m_Number[1].SetAnime(pwrNumAnime, 1f);
        m_Number[2].ChangeDisp(m_RegulationMaxPower);
        // The regulation maximum is shown only when it is positive and the mode is not EASY.
        bool regPwrVisible = (0 < m_RegulationMaxPower) ? true : false;
        regPwrVisible &= (m_Type == eType.EASY) ? false : true;
        m_Number[2].SetVisible(regPwrVisible);

        // Gauge
        m_GaugeMeter[(int)eName.IDX_00].ChangeDisp(m_EquipPower); // Equipment total
        // Gauges IDX_00 and IDX_02 both display the same equipment total.
        m_GaugeMeter[(int)eName.IDX_02].ChangeDisp(m_EquipPower); // Equipment total

        // After the power-up display is set, the method switches m_Process to SELECT_SLOT
        // directly. When called through SetDrawWaitEffect, that value is then replaced by
        // WAIT_EFFECT.
        SetDispUserPowerUpRate(false, false); // Display power-up value

        // Process switching
        m_Process = eProcess.SELECT_SLOT;
    }
    #endregion
}
