/*
 * Runs the gacha menu's selection-side phase handlers: the opening display, the main selection
 * screen, the play, ticket and purchase prompts, the bonus screen, the message box and the detail
 * web page. Most handlers use m_InitPhase to set up their window on the first call and return,
 * then poll that window's open or closed state on later calls until it closes and ChangePhase
 * picks the next phase. m_YesFlag carries the prompt's answer from the button frame to the frame
 * where the window has closed. m_PlayGachaID, m_PlayGachaPrice and m_PlayGachaPriceCategory are
 * filled just before EFFECT_GACHA. The group and category choice is saved in UserData before
 * leaving for the purchase scene and replayed by phaseInitDisp on return.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Gacha : MonoBehaviour
{
    private void phaseInitDisp()
    {
        // Nothing is set up while the star effect is still animating; the method returns and does
        // its work on a later call.
        if (m_Sprite[(int)eSprite.EFFECT_STAR_50].IsAnim())
        {
            return;
        }

        m_Sprite[(int)eSprite.WINDOW_OTHER].gameObject.SetActive(false);
        m_Sprite[(int)eSprite.WINDOW_BOUNS].gameObject.SetActive(false);

        {
            // Reads the bonus entry for the CORE category only; with no entry, m_GachaBonusUseNJG
            // falls back to 0.
            int category = (int)eCategory.CORE;
            MenuServerDataMan.GachaBonusParam bonusData = MenuServerDataMan.GetComponent().GachaBonusDataForIndex(category);
            m_GachaBonusUseNJG = bonusData != null ? bonusData.m_UseNJG : 0;
        }

        PlayCommonAnimation();
        ChangeDispInfo();
        SetDrawSelectGachaGroup(false);
        ClearDrawSelectGachaCategory();
        ClearDrawSelectGachaTicket();
        ClearDrawConfirmPlay();
        ClearDrawQuestionPurchase();
        ClearDrawGetItem();
        ClearDrawGetItemResult();
        SetDispGate(false);
        OnGroupButton(false, -1);
        OnCategoryButton(false, -1);

        m_PlayerController[0].ChampionBeltVisible(false);
        m_Waiting.SetExec(false);

        // Outside the tutorial, every button from GROUP_COST_TICKET up to (not including) NUM is
        // disabled and grayed, except WEBVIEW, which is skipped.
        if ( ! MonoSingleton<UserData>.instance.Tutorial )
        {
            for (int i=(int)eButton.GROUP_COST_TICKET; i<(int)eButton.NUM; i++)
            {
                if (i == (int)eButton.WEBVIEW)
                {
                    continue;
                }

                m_Button[i].SetDisable(true);
                m_Button[i].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
            }
        }

        // A ready tutorial takes over after the fade-in, and the saved selection below is not
        // replayed.
        if (m_TutorialMan != null && m_TutorialMan.IsReady())
        {
            ChangePhase( ePhase.FADE_IN, ePhase.TUTORIAL );
        }
        else
        {
            Debug.Log("ガチャ 初期オープン : group[" + MonoSingleton<UserData>.instance.SelectedGachaGroup + "] category[" + MonoSingleton<UserData>.instance.SelectedGachaCategory + "]");

            // Sound effects are muted only around the calls that replay the saved selection, so
            // that replay is silent; they are unmuted at the end of this branch.
            MonoSingleton<GameSeMan>.instance.SetMute(true);

            // A saved group of -1 means none. A group whose m_Category is -1 opens the category
            // window at index 0 and sets m_OnWindowCategory; any other group goes straight to
            // SetPlayGacha(1) with category index 0.
            if (MonoSingleton<UserData>.instance.SelectedGachaGroup >= 0)
            {
                int activeGroup = MonoSingleton<UserData>.instance.SelectedGachaGroup;
                SelectGroupButton(activeGroup);

                if (m_GachaButtonGroup[activeGroup].m_Category == -1)
                {
                    m_SelectCategoryIndex = 0;
                    SetDrawWindowCategory(true);
                    m_OnWindowCategory = true;
                }
                else
                {
                    m_SelectCategoryIndex = 0;
                    SetPlayGacha( 1 );
                }
                Debug.Log("ガチャ 初期オープン for Group : group[" + activeGroup + "] category[" + m_GachaButtonGroup[activeGroup].m_Category + "] phase[" + m_Phase + "]");
                // Reset to -1 so the saved group is replayed only once.
                MonoSingleton<UserData>.instance.SelectedGachaGroup = -1;
            }
            // Runs after the group block, so with a saved group and category (for example group 2,
            // category 1) the category selection and a second SetPlayGacha(1) follow the group's.
            if (MonoSingleton<UserData>.instance.SelectedGachaCategory >= 0)
            {
                int activeCategory = MonoSingleton<UserData>.instance.SelectedGachaCategory;
                SelectCategoryButton(activeCategory);
                SetPlayGacha(1);
                Debug.Log("ガチャ 初期オープン for Category : category[" + activeCategory + "] phase[" + m_Phase + "]");
                // Reset to -1 so the saved category is replayed only once.
                MonoSingleton<UserData>.instance.SelectedGachaCategory = -1;
            }

            MonoSingleton<GameSeMan>.instance.SetMute(false);

            // If the replay moved the phase on, the target prompt handles the fade-in itself
            // through m_InitWindowFadeInFlag before taking input; if not, the screen fades in to
            // SELECT_GACHA.
            if (m_Phase != ePhase.INIT_DISP)
            {
                m_InitWindowFadeInFlag = true;
            }
            else
            {
                ChangePhase( ePhase.FADE_IN, ePhase.SELECT_GACHA );
            }
        }
    }

    /// <summary>
    /// Each input step returns false to end the chain for this call, so earlier steps take priority
    /// over later ones.
    /// </summary>
    private void phaseSelectGacha()
    {
        m_InputEnable = true;

        if ( ! UpdateInputSelectButton() )
        {
            return;
        }

        if ( ! UpdateInputCloseWindow() )
        {
            return;
        }

        if ( ! UpdateInputSelectGachaButton() )
        {
            return;
        }

        if ( ! UpdateInputSelectGachaTicket() )
        {
            return;
        }
    }

    /// <summary>
    /// The first call draws the play confirmation and returns. Later calls take button input while
    /// the window is open and act on m_YesFlag once it has closed.
    /// </summary>
    private void phaseConfirmPlay()
    {
        if (!m_InitPhase)
        {
            SetDrawConfirmPlay(true);
            m_InitPhase = true;
            return;
        }

        m_InputEnable = true;

        if ( m_WindowCommon.IsOpen() )
        {
            // After the init replay in phaseInitDisp, buttons are ignored until FadeIn reports
            // done.
            if (m_InitWindowFadeInFlag)
            {
                if ( ! MonoSingleton<FadeScreen>.instance.FadeIn() )
                {
                    return;
                }

                m_InitWindowFadeInFlag = false;
            }

            // Each loop covers exactly one button. IsDown on any button clears m_InputEnable,
            // which stops the later loops from checking their buttons this call.
            for (int button = (int)eButton.WINDOW_BUTTON_01; button <= (int)eButton.WINDOW_BUTTON_01; button ++ )
            {
                if (m_InputEnable == false)
                {
                    break;
                }

                if (m_Button[button].IsButton() == true)
                {
                    m_InputEnable = false;
                    // Button 01 answers no. Close(true) only starts closing; the answer is acted
                    // on in the IsClose branch on a later call.
                    m_YesFlag = false;
                    m_WindowCommon.Close(true);

                    MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
                    return;
                }
                else if (m_Button[button].IsDown() == true)
                {
                    m_InputEnable = false;
                    break;
                }
            }

            for (int button = (int)eButton.WINDOW_BUTTON_02; button <= (int)eButton.WINDOW_BUTTON_02; button ++ )
            {
                if (m_InputEnable == false)
                {
                    break;
                }

                if (m_Button[button].IsButton() == true)
                {
                    m_InputEnable = false;
                    // Button 02 answers yes.
                    m_YesFlag = true;
                    m_WindowCommon.Close(true);

                    MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
                    return;
                }
                else if (m_Button[button].IsDown() == true)
                {
                    m_InputEnable = false;
                    break;
                }
            }

            for (int button = (int)eButton.WINDOW_BUTTON_GUIDE; button <= (int)eButton.WINDOW_BUTTON_GUIDE; button ++ )
            {
                if (m_InputEnable == false)
                {
                    break;
                }

                if (m_Button[button].IsButton() == true)
                {
                    m_InputEnable = false;
                    // The guide button leaves for the bonus screen while this window stays in its
                    // open state; phaseConfirmBonus comes back here with m_InitPhase cleared.
                    ChangePhase( ePhase.CONFIRM_BONUS, ePhase.NULL );

                    MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
                    return;
                }
                else if (m_Button[button].IsDown() == true)
                {
                    m_InputEnable = false;
                    break;
                }
            }
        }
        else if ( m_WindowCommon.IsClose() )
        {
            ClearDrawConfirmPlay();

            if (m_YesFlag)
            {
                // The gacha is looked up by the selected button group's m_Group and
                // m_SelectCategoryIndex. Its ID, price and price category are stored for the
                // EFFECT_GACHA phase.
                int group = m_GachaButtonGroup[m_SelectGroupIndex].m_Group;
                MenuServerDataMan.GachaParam gacha = MenuServerDataMan.GetComponent().GetGachaDataForIndex( group, m_SelectCategoryIndex );

                Debug.Log("Confirm yes gacha" + " : group[" + group + "] group idx[" + m_SelectGroupIndex + "] category idx[" + m_SelectCategoryIndex + "] gacha[" + gacha.m_ID + "] gold[" + m_Gold + "] money[" + m_Money + "] price[" + gacha.m_Price + "] price cate[" + gacha.m_PriceCategory + "]");

                m_PlayGachaID = gacha.m_ID;
                m_PlayGachaPrice = gacha.m_Price;
                m_PlayGachaPriceCategory = gacha.m_PriceCategory;

                ChangePhase( ePhase.EFFECT_GACHA, ePhase.NULL );
            }
            else
            {
                ChangePhase( ePhase.SELECT_GACHA, ePhase.NULL );
            }
        }
    }

    /// <summary>
    /// The first call draws the purchase prompt and starts the START step of m_WindowPlayAnime.
    /// While that field is not NULL, only the window animation is tracked and no buttons are read.
    /// </summary>
    private void phaseQuestionPurchase()
    {
        if (!m_InitPhase)
        {
            SetDrawQuestionPurchase(true);

            m_WindowPlayAnime = eAnime.START;

            m_InitPhase = true;
            return;
        }

        if (m_WindowPlayAnime != eAnime.NULL)
        {
            switch(m_WindowPlayAnime)
            {
            case eAnime.START:
                {
                    // START waits for animation 0 of the WINDOW sprite to finish, then for FadeIn
                    // if the init replay requested it, before input is allowed.
                    if (m_Sprite[(int)eSprite.WINDOW].IsAnim(0))
                    {
                        return;
                    }

                    if (m_InitWindowFadeInFlag)
                    {
                        if ( ! MonoSingleton<FadeScreen>.instance.FadeIn() )
                        {
                            return;
                        }

                        m_InitWindowFadeInFlag = false;
                    }

                    m_WindowPlayAnime = eAnime.NULL;    
                }
                break;
            case eAnime.END:
                {
                    // END waits for animation 3, the one started by button 01 below, then clears
                    // the prompt and returns to SELECT_GACHA.
                    if (m_Sprite[(int)eSprite.WINDOW].IsAnim(3))
                    {
                        return;
                    }

                    {
                        m_WindowPlayAnime = eAnime.NULL;
                        ClearDrawQuestionPurchase();
                        ChangePhase( ePhase.SELECT_GACHA, ePhase.NULL );                
                    }
                }
                break;
            }
            return;
        }

        m_InputEnable = true;

        for (int button = (int)eButton.PURCHASE_BUTTON_01; button <= (int)eButton.PURCHASE_BUTTON_01; button ++ )
        {
            if (m_InputEnable == false)
            {
                break;
            }

            if (m_Button[button].IsButton() == true)
            {
                m_InputEnable = false;

                // The loop covers only the WINDOW sprite.
                for (int sprite = (int)eSprite.WINDOW; sprite <= (int)eSprite.WINDOW; sprite ++ )
                {
                    m_Sprite[sprite].AnimPlay(3);
                    m_Sprite[sprite].AnimSample();
                }
                m_WindowPlayAnime = eAnime.END;

                MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
                return;
            }
            else if (m_Button[button].IsDown() == true)
            {
                m_InputEnable = false;
                break;
            }
        }

        for (int button = (int)eButton.PURCHASE_BUTTON_02; button <= (int)eButton.PURCHASE_BUTTON_02; button ++ )
        {
            if (m_InputEnable == false)
            {
                break;
            }

            if (m_Button[button].IsButton() == true)
            {
                m_InputEnable = false;
                // Button 02 leaves for the purchase scene. The current group is saved, and the
                // category only if the category window was open (else -1), so phaseInitDisp can
                // rebuild the same screen on return.
                m_NextScene = eNextScene.PURCHASE;

                MonoSingleton<UserData>.instance.SelectedGachaGroup = m_SelectGroupIndex;
                MonoSingleton<UserData>.instance.SelectedGachaCategory = (m_OnWindowCategory ? m_SelectCategoryIndex : -1);

                ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );

                MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
                return;
            }
            else if (m_Button[button].IsDown() == true)
            {
                m_InputEnable = false;
                break;
            }
        }
    }

    /// <summary>
    /// Same open, answer and closed pattern as phaseConfirmPlay, but for the ticket window with
    /// buttons TICKET_BUTTON_01 (no) and TICKET_BUTTON_02 (yes).
    /// </summary>
    private void phaseQuestionTicket()
    {
        if (!m_InitPhase)
        {
            SetDrawConfirmTicket(true);
            m_InitPhase = true;
            return;
        }

        m_InputEnable = true;

        if (m_WindowTicket.IsOpen())
        {
            if (m_InitWindowFadeInFlag)
            {
                if (!MonoSingleton<FadeScreen>.instance.FadeIn())
                {
                    return;
                }

                m_InitWindowFadeInFlag = false;
            }

            for (int button = (int)eButton.TICKET_BUTTON_01; button <= (int)eButton.TICKET_BUTTON_01; button++)
            {
                if (m_InputEnable == false)
                {
                    break;
                }

                if (m_Button[button].IsButton() == true)
                {
                    m_InputEnable = false;
                    m_YesFlag = false;
                    m_WindowTicket.Close(true);

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                    return;
                }
                else if (m_Button[button].IsDown() == true)
                {
                    m_InputEnable = false;
                    break;
                }
            }

            for (int button = (int)eButton.TICKET_BUTTON_02; button <= (int)eButton.TICKET_BUTTON_02; button++)
            {
                if (m_InputEnable == false)
                {
                    break;
                }

                if (m_Button[button].IsButton() == true)
                {
                    m_InputEnable = false;
                    m_YesFlag = true;
                    m_WindowTicket.Close(true);

                    MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                    return;
                }
                else if (m_Button[button].IsDown() == true)
                {
                    m_InputEnable = false;
                    break;
                }
            }
        }
        else if (m_WindowTicket.IsClose())
        {
            ClearDrawConfirmTicket();

            // Under the BOX tutorial condition, the fixed gacha values below are used whatever
            // button was pressed, and the server gacha data is not read.
            if ( m_TutorialPhaseChangeCond == eTutorialChangeCond.BOX )
            {
                m_PlayGachaID = 12;
                m_PlayGachaPrice = 0;
                m_PlayGachaPriceCategory = 1;

                Debug.Log("Confirm yes gacha tutorial" + " : gacha[" + m_PlayGachaID + "] ticket[" + m_TicketID + "] price[" + m_PlayGachaPrice + "] price type[" + m_PlayGachaPriceCategory + "]");

                ChangePhase(ePhase.EFFECT_GACHA, ePhase.NULL);
            }
            else
            if (m_YesFlag)
            {
                int group = m_GachaButtonGroup[m_SelectGroupIndex].m_Group;
                MenuServerDataMan.GachaParam gacha = MenuServerDataMan.GetComponent().GetGachaDataForIndex(group, m_SelectCategoryIndex);

                Debug.Log("Confirm yes gacha" + " : group[" + group + "] group idx[" + m_SelectGroupIndex + "] category idx[" + m_SelectCategoryIndex + "] gacha[" + gacha.m_ID + "] ticket[" + m_TicketID + "]");

                m_PlayGachaID = gacha.m_ID;
                m_PlayGachaPrice = gacha.m_Price;
                m_PlayGachaPriceCategory = gacha.m_PriceCategory;

                ChangePhase(ePhase.EFFECT_GACHA, ePhase.NULL);
            }
            else
            {
                // A no answer with MONEY_AND_TICKET runs SetPlayGacha(1) again instead of
                // returning to the selection screen.
                if ( m_PlayGachaCheck == Gacha.eCheckPlayGacha.MONEY_AND_TICKET )
                {
                    SetPlayGacha( 1 );
                }
                else
                {
                    ChangePhase(ePhase.SELECT_GACHA, ePhase.NULL);
                }
            }
        }
    }

    /// <summary>
    /// The first call opens the bonus window with content 1. Later calls route input either to the
    /// bonus window or, while its detail page is shown, to the web view.
    /// </summary>
    private void phaseConfirmBonus()
    {
        if (!m_InitPhase)
        {
            int contents = 1;
            m_WindowGachaBonus.Open( contents );

            m_InitPhase = true;
            return;
        }

        m_InputEnable = true;

        if (m_OpenBonusHtml == false)
        {
            // A false from the bonus window's UpdateInput disables input for the rest of this
            // call; otherwise m_InputEnable keeps its value.
            m_InputEnable = ((m_WindowGachaBonus.UpdateInput( m_InputEnable ) == false) ? false : m_InputEnable);

            WindowGachaBonus.ConnectData connectData = m_WindowGachaBonus.GetConnectData();
            switch (connectData.m_Condition)
            {
            case WindowGachaBonus.eCondition.INPUT_BUTTON:
                {
                    if (connectData.m_Input == WindowGachaBonus.eInput.DETAIL)
                    {
                        string url = NetworkUtility.SP_PROW_RESOURCE_URL + NetworkUtility.URL_HTML_GACHA_BONUS_DETAIL;
                        string title = "詳細";

                        // Appends the local time to the minute as a 12-digit query value, so the
                        // URL changes every minute.
                        url = url + "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");

                        // If the web view does not open, the method returns before the backdrop
                        // sprite and m_OpenBonusHtml are set.
                        if ( ! m_WindowWebView.Open( url, title ) ) { return; }

                        m_Sprite[(int)eSprite.WINDOW_BOUNS].gameObject.SetActive(true);

                        m_OpenBonusHtml = true;
                    }
                }
                break;
            }
        }
        else
        {
            // Here m_InputEnable ends up true only when the web view's UpdateInput returns false.
            m_InputEnable = ((m_WindowWebView.UpdateInput( m_InputEnable ) == false) ? true : false);

            WindowWebView.ConnectData connectData = m_WindowWebView.GetConnectData();
            switch (connectData.m_Condition)
            {
            case WindowWebView.eCondition.CLOSE:
                {
                    // Closing the detail page hides its backdrop and hands input back to the bonus
                    // window on the next call.
                    m_Sprite[(int)eSprite.WINDOW_BOUNS].gameObject.SetActive(false);
                    m_OpenBonusHtml = false;
                }
                break;
            }
        }

        // m_InitPhase is cleared explicitly so phaseConfirmPlay runs its first-call branch and
        // draws the confirmation window again.
        if ( m_WindowGachaBonus.IsClose() )
        {
            ChangePhase( ePhase.CONFIRM_PLAY, ePhase.NULL );
            m_InitPhase = false;
        }
    }

    /// <summary>
    /// Shows m_WarningMessage in a message window. Any press of mouse button 0 while the window is
    /// open closes it, and the screen returns to SELECT_GACHA.
    /// </summary>
    private void phaseMessage()
    {
        if ( ! m_InitPhase )
        {
            // The window is centered at (480, 320), sized 460 by 260, and the text is anchored at
            // the same center.
            m_WindowMessage.SetPosition( 480.0f, 320.0f );
            m_WindowMessage.SetSize( 480.0f - 20.0f, 320.0f - 60.0f );

            int text = (int)eText.WINDOW_TEXT;

            m_Text[text].SetVisible( true );
            m_Text[text].SetText( m_WarningMessage );
            m_Text[text].SetPosition( new Vector2( 480.0f, 320.0f ) );
            m_Text[text].SetAnchor( TextAnchor.MiddleCenter );
            m_Text[text].gameObject.layer = 26;

            m_WindowMessage.Open( string.Empty, true );
            m_InitPhase = true;
            return;
        }

        if ( m_WindowMessage.IsOpen() )
        {
            if (m_InitWindowFadeInFlag)
            {
                if ( ! MonoSingleton<FadeScreen>.instance.FadeIn() )
                {
                    return;
                }

                m_InitWindowFadeInFlag = false;
            }

            // Uses raw mouse input rather than the button objects, so a press anywhere on screen
            // closes the message.
            if (Input.GetMouseButtonDown(0))
            {
                m_InputEnable = false;
                m_WindowMessage.Close( true );

                MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
                return;
            }
        }
        else if ( m_WindowMessage.IsClose() )
        {
            int text = (int)eText.WINDOW_TEXT;
            // The text was set visible when the window opened, so it is hidden again here before
            // leaving.
            m_Text[text].SetVisible( false );

            ChangePhase( ePhase.SELECT_GACHA, ePhase.NULL );
        }
    }

    /// <summary>
    /// Opens the detail page for m_SelectDetailGachaGroup and returns to SELECT_GACHA when the web
    /// view reports CLOSE.
    /// </summary>
    private void phaseWebView()
    {
        if ( ! m_InitPhase )
        {
            // Setup waits while the server data's continue flag is set; the check repeats on every
            // call until it clears.
            if ( MenuServerDataMan.GetComponent().IsContinueFlag() ) { return; }

            // The group number is padded to two digits, so group 3 gives "03.html", with the same
            // minute query appended after it.
            string url = NetworkUtility.SP_PROW_RESOURCE_URL + NetworkUtility.URL_HTML_GACHA_DETAIL + m_SelectDetailGachaGroup.ToString("00") + ".html";
            string title = "詳細";

            url = url + "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");

            if ( ! m_WindowWebView.Open( url, title ) ) { return; }

            m_Sprite[(int)eSprite.WINDOW_OTHER].gameObject.SetActive(true);

            m_InitPhase = true;
            return;
        }

        m_InputEnable = true;

        // m_InputEnable ends up true only when the web view's UpdateInput returns false.
        m_InputEnable = ((m_WindowWebView.UpdateInput( m_InputEnable ) == false) ? true : false);
        WindowWebView.ConnectData connectData = m_WindowWebView.GetConnectData();
        switch (connectData.m_Condition)
        {
        case WindowWebView.eCondition.CLOSE:
            {
                // Hides the WINDOW_OTHER backdrop, which was shown when the page opened.
                m_Sprite[(int)eSprite.WINDOW_OTHER].gameObject.SetActive(false);
                ChangePhase( ePhase.SELECT_GACHA, ePhase.NULL );
            }
            break;
        }
    }
}
