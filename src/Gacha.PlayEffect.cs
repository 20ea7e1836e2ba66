/*
 * Runs the gacha draw as a per-frame state machine, plus a request-only variant with no effect. On
 * its first pass, phaseEffectGacha charges the price or a ticket from the local balances. After
 * that, each frame advances two machines in turn. m_NetworkTask sends the play request and copies
 * the first result once the server answers. m_EffectTask plays the gate, the draw animation, each
 * item reveal, skill messages, the results grid, the bonus notice and the retry questions. The two
 * meet in START_WAIT, where reveals wait until the network task reaches FINISH. Retrying re-enters
 * the same phase, and GATE_END hands control back to gacha selection or the tutorial.
 */
using UnityEngine;

public partial class Gacha : MonoBehaviour
{
    /// <summary>
    /// Meant to run once per frame, since m_EffectTime advances by Time.deltaTime on each call. The
    /// call with m_InitPhase false only sets up and charges. Every later call runs the network step
    /// and then the effect step. Several tasks use return to end the frame early, which also skips
    /// any code after the switch that returns.
    /// </summary>
    void phaseEffectGacha()
    {
        if (!m_InitPhase)
        {
            // Both the 3D and effect cameras go back to the local origin, turned -90 degrees about
            // Y. So each draw, a retry included, starts from the same view before the gacha camera
            // animation is played at the gate opening.
            GameCameraMan gameCameraMan = MonoSingleton<GameCameraMan>.instance;
            gameCameraMan.CameraAnimationPosReset();
            Camera camera = gameCameraMan.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
            camera.gameObject.transform.localPosition = Vector3.zero;
            camera.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -90.0f, 0.0f));
            camera = gameCameraMan.GetCamera(GameCameraMan.eCamera.CAMERA_EFFECT);
            camera.gameObject.transform.localPosition = Vector3.zero;
            camera.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -90.0f, 0.0f));

            // The cost comes off the local balances before the server answers. With m_TicketID 0
            // the price category picks the balance; otherwise one ticket is spent. Example:
            // category 1, price 300, m_Gold 1000 gives m_Gold 700 and adds 300 to
            // m_GachaBonusUseNJG. Categories other than 1 and 2 charge nothing here.
            if (m_TicketID == 0)
            {
                if (m_PlayGachaPriceCategory == 1)
                {
                    m_Gold -= m_PlayGachaPrice;
                    m_GachaBonusUseNJG += m_PlayGachaPrice;
                }
                else if (m_PlayGachaPriceCategory == 2)
                {
                    m_Money -= m_PlayGachaPrice;
                }
            }
            else
            {
                ConsumeItemInfo consumeItemInfo = MonoSingleton<ConsumeItemInfo>.instance;
                ConsumeItemData consumeItemData = consumeItemInfo.GetData(m_TicketID);
                // The ticket count is written back one lower, e.g. HaveNum 3 becomes 2. The ticket
                // retry question later reads this count to decide whether another ticket draw is
                // possible.
                int haveNum = consumeItemData.HaveNum - 1;
                consumeItemInfo.SetConsumeItemHaveNum(m_TicketID, haveNum);
            }
            ChangeEffectTask(eEffectTask.GATE_START);
            // With REQUEST set, the next call sends the request from the network switch below.
            m_NetworkTask = eNetworkTask.REQUEST;
            // Snapshot of the collection state before this draw. Modes 0 and 1 of
            // IsAllGetGachaItem are kept so the retry questions can run the same checks after the
            // draw. If this draw is the one that changed the state, the session ends.
            m_AllGet = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, 0);
            m_AllMax = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, 1);
            m_InitPhase = true;
        }
        else
        {
            switch (m_NetworkTask)
            {
            case eNetworkTask.WAIT:
                break;

            case eNetworkTask.REQUEST:
                // In the tutorial the draw parameters are overwritten just before sending.
                // Whatever was chosen on screen, the server is asked for gacha 12 with price 0,
                // category 1 and no ticket.
                if (m_TutorialMan != null && m_TutorialMan.IsReady() && !m_TutorialMan.IsFinish())
                {//チュートリアルガチャは挑戦券なし、無料
                    m_PlayGachaID = 12;
                    m_PlayGachaPrice = 0;
                    m_PlayGachaPriceCategory = 1;
                    m_TicketID = 0;
                }
                // While the continue flag is set, the whole method returns, so neither the request
                // nor the effect advances this frame. The flag is cleared below once an exchange
                // completes.
                if (MenuServerDataMan.GetComponent().IsContinueFlag()) { return; }
                // The third argument is 1 when a ticket is used (m_TicketID positive) and 0
                // otherwise. If Request refuses, the task stays in REQUEST and tries again on the
                // next frame.
                if (!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_PLAY_GACHA, m_PlayGachaID, ((m_TicketID > 0) ? 1 : 0), 0.0f)) { break; }
                m_NetworkTask = eNetworkTask.COMMUNICATION;
                break;

            case eNetworkTask.COMMUNICATION:
                // Polls each frame until the server exchange is complete. The effect task below
                // keeps playing in the meantime.
                if (!MenuServerDataMan.GetComponent().IsComplete()) { break; }
                // Tutorial progress is saved as step 3 only after the tutorial draw has been
                // answered.
                if (m_TutorialMan != null && m_TutorialMan.IsReady() && !m_TutorialMan.IsFinish())
                {
                    MonoSingleton<UserData>.instance.TutorialStep = 3;
                    MonoSingleton<UserData>.instance.Save();
                }
                // Only the first drawn item is copied into the m_Item fields here. Later items are
                // loaded one at a time with Copy as the player taps through them, and m_ItemGetNum
                // counts the reveals.
                MenuServerDataMan.GetGachaParam param = MenuServerDataMan.GetComponent().GetGachaData();
                m_ItemGetNum = 0;
                m_ItemID = param.m_ItemID;
                m_ItemKind = param.m_ItemKind;
                m_ItemValue = param.m_Value;
                m_ItemBaseAddCount = param.m_BaseAddCount;
                {
                    // Only bonus entry 0 is checked. It becomes receivable when the server's play
                    // time lies between its start and end times, both ends included. With no such
                    // entry nothing changes.
                    int bonus_index = 0;
                    MenuServerDataMan.GachaBonusParam gachaBonusParam = MenuServerDataMan.GetComponent().GachaBonusDataForIndex(bonus_index);
                    if (gachaBonusParam != null)
                    {
                        gachaBonusParam.m_EnableReceive = (gachaBonusParam.m_StartTime <= param.m_PlayTime && param.m_PlayTime <= gachaBonusParam.m_EndTime) ? true : false;
                    }
                }
                // Resets the communication icon that START_WAIT shows while waiting, and clears
                // the continue flag. FINISH is what lets START_WAIT go on to the reveals.
                MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);
                MenuServerDataMan.GetComponent().ClearContinueFlag();
                m_NetworkTask = eNetworkTask.FINISH;

                break;

            // FINISH holds until GATE_END sets the task to NULL. START_WAIT reads it to know the
            // result is ready.
            case eNetworkTask.FINISH:
                break;
            }
            // The time before this frame's increment is kept so a threshold test fires on exactly
            // one frame. With a threshold of 0.5, a step from 0.48 to 0.52 passes it once. No
            // later frame does, since both values are then past it.
            float fBeforeEffectTime = m_EffectTime;
            m_EffectTime += Time.deltaTime;
            // Input is re-enabled every frame. The button loops below clear it after a press or a
            // held button, so a press taken by one button is not also taken by later checks that
            // test m_InputEnable.
            m_InputEnable = true;
            switch (m_EffectTask)
            {
            case eEffectTask.GATE_START:
                // Each task follows the same pattern. The pass with m_InitEffectTask false sets
                // the task up; later passes wait on animations or input and then pick the next
                // task.
                if (!m_InitEffectTask)
                {
                    SetDispGate(true);
                    m_InitEffectTask = true;
                    // The clock restarts after this frame's increment, so gate timing counts from
                    // the frame the gate is shown.
                    m_EffectTime = 0.0f;
                }
                else
                {

                    // This runs once, as the clock passes GATE_ANIME_OPEN_TIME. The displayed gold
                    // and money are refreshed with the already charged balances. The screen then
                    // switches to the draw: menus hidden, old results cleared, the draw and camera
                    // animations started and a sound played.
                    if (fBeforeEffectTime < GATE_ANIME_OPEN_TIME && GATE_ANIME_OPEN_TIME <= m_EffectTime)
                    {
                        m_Number[(int)eNumber.GOLD].ChangeDisp(m_Gold);
                        m_Number[(int)eNumber.MONEY].ChangeDisp(m_Money);
                        SetDispOff();
                        ClearDrawGetItemResult();
                        PlayGachaAnimation();
                        m_CameraAnimation.Play(m_CameraAnimeNameGacha);
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
                    }
                    // The task ends only after the left gate sprite has finished its MOVE
                    // animation.
                    if (m_Sprite[(int)eSprite.GATE_LEFT].IsAnim((int)eAnimNumber.MOVE) == true) { break; }
                    ChangeEffectTask(eEffectTask.GACHA_ANIMATION);
                }
                break;




            case eEffectTask.GACHA_ANIMATION:
                if (!m_InitEffectTask)
                {
                    // The gate display is turned off once the draw animation task begins.
                    SetDispGate(false);
                    m_InitEffectTask = true;
                }
                else
                {
                    // A tap skips the draw animation. Without a tap, the frame returns while
                    // player controller 0 still reports IsGacha, and the task moves on once that
                    // stops.
                    if (Input.GetMouseButtonDown(0)) {
                        ChangeEffectTask(eEffectTask.START_WAIT);
                        }
                        else if (m_PlayerController[0].IsGacha())
                        {
                            return;
                        }
                        else
                        {
                            ChangeEffectTask(eEffectTask.START_WAIT);
                }
                }
                break;


            case eEffectTask.START_WAIT:
                // Reveals cannot start before the server result has been copied. So the
                // communication icon is shown and the frame ends here for as long as the network
                // task is not FINISH.
                if (m_NetworkTask != eNetworkTask.FINISH)
                {
                    MonoSingleton<IconMan>.instance.Set(IconMan.eKind.COMMUNICATION);
                    return;
                }
                // After a skipping tap the animation may still be running, so both player
                // controllers are stopped before the first item appears.
                if (m_PlayerController[0].IsGacha() == true)
                {
                    m_PlayerController[0].AnimationStop();
                    m_PlayerController[1].AnimationStop();
                }
                ChangeEffectTask(eEffectTask.GET_ITEM);
                break;

            case eEffectTask.GET_ITEM:
                if (!m_InitEffectTask)
                {
                    SetDrawGetItem(false);
                    MenuServerDataMan.GetGachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData();
                    // Buttons BUTTON_S to BUTTON_E are shown only for draws of two or more items,
                    // where they lead straight to the results grid. For a single item or missing
                    // result data they are hidden.
                    if (gachaParam != null && gachaParam.m_ItemMax >= 2)
                    {
                        for (int i = (int)eButton.BUTTON_S; i <= (int)eButton.BUTTON_E; i++)
                        {
                            m_Button[i].SetVisible(true);
                        }
                    }
                    else
                    {
                        for (int i = (int)eButton.BUTTON_S; i <= (int)eButton.BUTTON_E; i++)
                        {
                            m_Button[i].SetVisible(false);
                        }
                    }
                    MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_002);
                    m_InitEffectTask = true;
                }
                else
                {
                    // The NEW icon is shown once, as the clock passes GET_ITEM_APPEAR_TIME. It
                    // appears both when the item is flagged new and when no result data exists.
                    if (fBeforeEffectTime < GET_ITEM_APPEAR_TIME && GET_ITEM_APPEAR_TIME <= m_EffectTime)
                    {
                        MenuServerDataMan.GetGachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData();
                        if (gachaParam == null)
                        {
                            int obj_num = (int)eIcon.NEW;
                            m_Icon[obj_num].SetVisible(true);
                        }
                        else if (gachaParam.m_New == true)
                        {
                            int obj_num = (int)eIcon.NEW;
                            m_Icon[obj_num].SetVisible(true);
                        }
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                    }
                    // Pressing one of these buttons skips the remaining reveals and goes to the
                    // results grid. A button that reports IsDown without IsButton only blocks
                    // input for the rest of the frame and triggers nothing.
                    for (int i = (int)eButton.BUTTON_S; i <= (int)eButton.BUTTON_E; i++)
                    {
                        if (m_InputEnable == false) { continue; }
                        if (m_Button[i].IsButton()) { m_InputEnable = false; }
                        else if (m_Button[i].IsDown()) { m_InputEnable = false; break; }
                        else { continue; }
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        ClearDrawGetItemReplay();
                        ChangeEffectTask(eEffectTask.GET_ITEM_RESULT);
                        return;
                    }
                    // Taps are accepted only after the WRITE_APPLAUSE_TICKET sprite finishes its
                    // MOVE animation, which is also when the touch prompt appears.
                    if (m_Sprite[(int)eSprite.WRITE_APPLAUSE_TICKET].IsAnim((int)eAnimNumber.MOVE) == true) { break; }
                    m_Text[(int)eText.TOUCH].SetVisible(true);
                    if (m_InputEnable && Input.GetMouseButtonDown(0))
                    {
                        // m_ItemGetNum counts the items revealed so far and doubles as the index
                        // of the next one to load. Example with m_ItemMax 10: the first tap gives
                        // 1, so Copy(1) loads the second item. The tenth tap gives 10, which is
                        // not below 10, so the results grid follows.
                        m_ItemGetNum++;
                        if (m_TutorialMan != null && m_TutorialMan.IsReady() && !m_TutorialMan.IsFinish())
                        {//チュートリアル動作中
                            // The tutorial draw ends right after the first reveal, with no
                            // messages, results grid or retry.
                            ChangeEffectTask(eEffectTask.GATE_END);
                        }
                        else
                        {
                            MenuServerDataMan.GetGachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData();
                            // A technic item first shows a message window: for a base add count if
                            // it has one, otherwise for discipline. The message task then advances
                            // to the next item itself, using the already incremented m_ItemGetNum.
                            if (m_ItemKind == MenuServerDataMan.eItemKind.TECHNIC && gachaParam.m_BaseAddCount >= 1)
                            {
                                ChangeEffectTask(eEffectTask.MESSAGE_SKILL_ADD_COUNT);
                            }
                            else if (m_ItemKind == MenuServerDataMan.eItemKind.TECHNIC && gachaParam.m_Discipline >= 1)
                            {
                                ChangeEffectTask(eEffectTask.MESSAGE_SKILL_DISCIPLINE);
                            }
                            else if (m_ItemGetNum < gachaParam.m_ItemMax)
                            {
                                // After Copy with the new index, the fields of gachaParam are read
                                // as the next item. They go into the m_Item fields before GET_ITEM
                                // is entered again to reveal it.
                                gachaParam.Copy(m_ItemGetNum);
                                m_ItemID = gachaParam.m_ItemID;
                                m_ItemKind = gachaParam.m_ItemKind;
                                m_ItemValue = gachaParam.m_Value;
                                m_ItemBaseAddCount = gachaParam.m_BaseAddCount;
                                ClearDrawGetItemReplay();
                                ChangeEffectTask(eEffectTask.GET_ITEM);
                            }
                            else
                            {
                                // Once every item is revealed, draws of two or more items show the
                                // results grid. Single draws skip it and go to the bonus notice if
                                // a bonus was received, otherwise to the ticket retry question.
                                if (gachaParam.m_ItemMax >= 2)
                                {
                                    ClearDrawGetItemReplay();
                                    ChangeEffectTask(eEffectTask.GET_ITEM_RESULT);
                                }
                                else
                                {
                                    if (gachaParam.m_ReceiveBonus)
                                    {
                                        ChangeEffectTask(eEffectTask.NOTICE_GET_BONUS);
                                        // The flag is cleared after switching tasks, so the notice
                                        // appears once for this result.
                                        gachaParam.m_ReceiveBonus = false;
                                    }
                                    else
                                    {
                                        ChangeEffectTask(eEffectTask.QUESTION_RETRY_TICKET);
                                    }
                                }
                            }
                        }
                    }
                }
                break;

            case eEffectTask.MESSAGE_SKILL_ADD_COUNT:
                if (!m_InitEffectTask)
                {
                    SkillInfo skillInfo = MonoSingleton<SkillInfo>.instance;
                    SkillInfoData skillInfoData = skillInfo.GetData(m_ItemID);
                    string msg = skillInfoData.SkillName;
                    // Names of 21 or more characters get a line break at index 18. A 24-character
                    // name becomes 18 characters, a newline, then the other 6.
                    if (msg.Length >= 21)
                    {
                        msg = msg.Insert(18, "\n");
                    }
                    // The count shown is the skill's default count plus the item's base add count,
                    // e.g. 5 + 2 gives 7. The number is wrapped in a rich-text color tag.
                    int count = skillInfoData.DefaultCount + m_ItemBaseAddCount;
                    m_MessageText = msg + "の\n使用回数が＋１され　<color=#ff7777ff>" + count + "</color>　回となった";
                    SetDrawMessage(true);
                    // m_WindowPlayAnime tracks the window. START waits for the open animation,
                    // NULL accepts input, and END waits for the close animation and then advances.
                    m_WindowPlayAnime = eAnime.START;
                    m_InitEffectTask = true;
                }
                else if (m_WindowPlayAnime != eAnime.NULL)
                {
                    switch (m_WindowPlayAnime)
                    {
                    case eAnime.START:
                        if (m_Sprite[(int)eSprite.WINDOW_REPLAY].IsAnim((int)eAnimNumber.MOVE) == true) { break; }
                        m_WindowPlayAnime = eAnime.NULL;
                        break;

                    case eAnime.END:
                        if (m_Sprite[(int)eSprite.WINDOW_REPLAY].IsAnim((int)eAnimNumber.RELEASE) == true) { break; }
                        // Once the close animation ends, the same advance as in GET_ITEM runs.
                        // That is the next item if m_ItemGetNum is still below m_ItemMax,
                        // otherwise the results grid, the bonus notice or the ticket retry
                        // question.
                        MenuServerDataMan.GetGachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData();
                        m_WindowPlayAnime = eAnime.NULL;
                        ClearDrawMessage();
                        if (m_ItemGetNum < gachaParam.m_ItemMax)
                        {
                            gachaParam.Copy(m_ItemGetNum);
                            m_ItemID = gachaParam.m_ItemID;
                            m_ItemKind = gachaParam.m_ItemKind;
                            m_ItemValue = gachaParam.m_Value;
                            m_ItemBaseAddCount = gachaParam.m_BaseAddCount;
                            ClearDrawGetItemReplay();
                            ChangeEffectTask(eEffectTask.GET_ITEM);
                        }
                        else
                        {
                            if (gachaParam.m_ItemMax >= 2)
                            {
                                ClearDrawGetItemReplay();
                                ChangeEffectTask(eEffectTask.GET_ITEM_RESULT);
                            }
                            else
                            {
                                if (gachaParam.m_ReceiveBonus)
                                {
                                    ChangeEffectTask(eEffectTask.NOTICE_GET_BONUS);
                                    gachaParam.m_ReceiveBonus = false;
                                }
                                else
                                {
                                    ChangeEffectTask(eEffectTask.QUESTION_RETRY_TICKET);
                                }
                            }
                        }
                        break;
                    }
                }
                else
                {
                    // BUTTON_W2_S closes the window: it starts the RELEASE animation of
                    // WINDOW_REPLAY and sets END. The advance waits until that animation is over.
                    for (int i = (int)eButton.BUTTON_W2_S; i <= (int)eButton.BUTTON_W2_S; i++)
                    {
                        if (m_InputEnable == false) { continue; }
                        if (m_Button[i].IsButton()) { m_InputEnable = false; }
                        else if (m_Button[i].IsDown()) { m_InputEnable = false; break; }
                        else { continue; }
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        for (int no = (int)eSprite.WINDOW_REPLAY; no <= (int)eSprite.WINDOW_REPLAY; no++)
                        {
                            m_Sprite[no].AnimPlay((int)eAnimNumber.RELEASE);
                            m_Sprite[no].AnimSample();
                        }
                        m_WindowPlayAnime = eAnime.END;
                        return;
                    }
                    // The skip buttons close the message and skip the remaining reveals at once,
                    // going to the results grid without waiting for the close animation.
                    for (int i = (int)eButton.BUTTON_S; i <= (int)eButton.BUTTON_E; i++)
                    {
                        if (m_InputEnable == false) { continue; }
                        if (m_Button[i].IsButton()) { m_InputEnable = false; }
                        else if (m_Button[i].IsDown()) { m_InputEnable = false; break; }
                        else { continue; }
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        ClearDrawMessage();
                        ClearDrawGetItemReplay();
                        ChangeEffectTask(eEffectTask.GET_ITEM_RESULT);
                        return;
                    }
                }
                break;

            case eEffectTask.MESSAGE_SKILL_DISCIPLINE:
                if (!m_InitEffectTask)
                {
                    MenuServerDataMan.GetGachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData();
                    SkillInfo skillInfo = MonoSingleton<SkillInfo>.instance;
                    SkillInfoData skillInfoData = skillInfo.GetData(m_ItemID);
                    string msg = skillInfoData.SkillName;
                    // Unlike the add-count message, the number shown comes straight from the
                    // result's m_Discipline value rather than from skill data.
                    int count = gachaParam.m_Discipline;
                    m_MessageText = msg + "が\n＋１強化され、技強化　<color=#ff7777ff>" + count + "</color>　となった";
                    SetDrawMessage(true);
                    m_WindowPlayAnime = eAnime.START;
                    m_InitEffectTask = true;
                }
                else if (m_WindowPlayAnime != eAnime.NULL)
                {
                    switch (m_WindowPlayAnime)
                    {
                    case eAnime.START:
                        if (m_Sprite[(int)eSprite.WINDOW_REPLAY].IsAnim((int)eAnimNumber.MOVE) == true) { break; }
                        m_WindowPlayAnime = eAnime.NULL;
                        break;

                    case eAnime.END:
                        // Same close-then-advance handling as the add-count message: the next
                        // item, the results grid, the bonus notice or the ticket retry question.
                        if (m_Sprite[(int)eSprite.WINDOW_REPLAY].IsAnim((int)eAnimNumber.RELEASE) == true) { break; }
                        MenuServerDataMan.GetGachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData();
                        m_WindowPlayAnime = eAnime.NULL;
                        ClearDrawMessage();
                        if (m_ItemGetNum < gachaParam.m_ItemMax)
                        {
                            gachaParam.Copy(m_ItemGetNum);
                            m_ItemID = gachaParam.m_ItemID;
                            m_ItemKind = gachaParam.m_ItemKind;
                            m_ItemValue = gachaParam.m_Value;
                            m_ItemBaseAddCount = gachaParam.m_BaseAddCount;
                            ClearDrawGetItemReplay();
                            ChangeEffectTask(eEffectTask.GET_ITEM);
                        }
                        else
                        {
                            if (gachaParam.m_ItemMax >= 2)
                            {
                                ClearDrawGetItemReplay();
                                ChangeEffectTask(eEffectTask.GET_ITEM_RESULT);
                            }
                            else
                            {
                                if (gachaParam.m_ReceiveBonus)
                                {
                                    ChangeEffectTask(eEffectTask.NOTICE_GET_BONUS);
                                    gachaParam.m_ReceiveBonus = false;
                                }
                                else
                                {
                                    ChangeEffectTask(eEffectTask.QUESTION_RETRY_TICKET);
                                }
                            }
                        }
                        break;
                    }
                }
                else
                {
                    // As in the add-count message, BUTTON_W2_S only starts the close animation and
                    // leaves the advance to the END state above.
                    for (int i = (int)eButton.BUTTON_W2_S; i <= (int)eButton.BUTTON_W2_S; i++)
                    {
                        if (m_InputEnable == false) { continue; }
                        if (m_Button[i].IsButton()) { m_InputEnable = false; }
                        else if (m_Button[i].IsDown()) { m_InputEnable = false; break; }
                        else { continue; }
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        for (int no = (int)eSprite.WINDOW_REPLAY; no <= (int)eSprite.WINDOW_REPLAY; no++)
                        {
                            m_Sprite[no].AnimPlay((int)eAnimNumber.RELEASE);
                            m_Sprite[no].AnimSample();
                        }
                        m_WindowPlayAnime = eAnime.END;
                        return;
                    }
                    for (int i = (int)eButton.BUTTON_S; i <= (int)eButton.BUTTON_E; i++)
                    {
                        if (m_InputEnable == false) { continue; }
                        if (m_Button[i].IsButton()) { m_InputEnable = false; }
                        else if (m_Button[i].IsDown()) { m_InputEnable = false; break; }
                        else { continue; }
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        ClearDrawMessage();
                        ClearDrawGetItemReplay();
                        ChangeEffectTask(eEffectTask.GET_ITEM_RESULT);
                        return;
                    }
                }
                break;

            case eEffectTask.GET_ITEM_RESULT:
                if (!m_InitEffectTask)
                {
                    SetDrawGetItemResult(false);
                    MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_002);
                    m_InitEffectTask = true;
                }
                else
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        // The y coordinate is flipped because Input.mousePosition counts y up from
                        // the bottom of the screen. On a 1080-pixel-high screen, a tap at y 1000
                        // is tested at y 80.
                        Vector3 screen_pos = new Vector3(Input.mousePosition.x, (Screen.height - Input.mousePosition.y), 0.0f);
                        MenuServerDataMan.GetGachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData();
                        // Only the first m_ItemMax result sprites are hit-tested. The first one
                        // containing the tap shows that item's details and ends the search.
                        for (int i = 0; i < gachaParam.m_ItemMax; i++)
                        {
                            if (m_SpriteResult[i].IsInside(screen_pos.x, screen_pos.y) == false) { continue; }
                            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                            SetDrawGetItemResultIcon(i);
                            break;
                        }
                    }
                    // BUTTON_START leaves the results grid. It goes to the bonus notice when a
                    // bonus was received, otherwise to the ticket retry question.
                    for (int i = (int)eButton.BUTTON_START; i <= (int)eButton.BUTTON_START; i++)
                    {
                        if (m_InputEnable == false) { continue; }
                        if (m_Button[i].IsButton()) { m_InputEnable = false; }
                        else if (m_Button[i].IsDown()) { m_InputEnable = false; break; }
                        else { continue; }
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        MenuServerDataMan.GetGachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData();
                        if (gachaParam.m_ReceiveBonus)
                        {
                            ChangeEffectTask(eEffectTask.NOTICE_GET_BONUS);
                            gachaParam.m_ReceiveBonus = false;
                        }
                        else
                        {
                            ChangeEffectTask(eEffectTask.QUESTION_RETRY_TICKET);
                        }
                        return;
                    }
                }
                break;

            case eEffectTask.NOTICE_GET_BONUS:
                if (!m_InitEffectTask)
                {
                    // Opening the bonus window and playing its sound happen once, on the task's
                    // first pass.
                    m_WindowGachaBonusGet.Open();
                    MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_004);
                    m_InitEffectTask = true;
                }
                else
                {
                    // The bonus window reads input itself through UpdateInput and returns the
                    // updated input flag. Once the window reports closed, the flow goes on to the
                    // ticket retry question.
                    m_InputEnable = m_WindowGachaBonusGet.UpdateInput(m_InputEnable);
                    if (m_WindowGachaBonusGet.IsClose())
                    {
                        MenuServerDataMan.GetGachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData();
                        if (gachaParam.m_ItemMax >= 2)
                        {
                            ChangeEffectTask(eEffectTask.QUESTION_RETRY_TICKET);
                        }
                        else
                        {
                            ChangeEffectTask(eEffectTask.QUESTION_RETRY_TICKET);
                        }
                    }
                }
                break;

            case eEffectTask.QUESTION_RETRY_TICKET:
                if (!m_InitEffectTask)
                {
                    // When the draw was paid in currency, the ticket for the selected group and
                    // category is looked up. If that gacha has no ticket, the currency retry
                    // question is asked instead. Storing the ticket ID here means a yes answer
                    // spends a ticket.
                    if (m_TicketID == 0)
                    {
                        int group = m_GachaButtonGroup[m_SelectGroupIndex].m_Group;
                        MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaDataForIndex(group, m_SelectCategoryIndex);
                        if (gachaParam.m_TicketID > 0)
                        {
                            m_TicketID = gachaParam.m_TicketID;
                        }
                        else
                        {
                            ChangeEffectTask(eEffectTask.QUESTION_RETRY);
                            break;
                        }
                    }
                    ConsumeItemInfo consumeItemInfo = MonoSingleton<ConsumeItemInfo>.instance;
                    ConsumeItemData consumeItemData = consumeItemInfo.GetData(m_TicketID);
                    // With no tickets left, the currency retry question follows.
                    if (consumeItemData.HaveNum <= 0)
                    {
                        ChangeEffectTask(eEffectTask.QUESTION_RETRY);
                    }
                    else
                    {
                        // No retry is offered when this draw changed the collection state compared
                        // with the snapshot taken before it. For gachas containing technic items,
                        // the gate closes if the set was incomplete before and complete now, or if
                        // mode 1 became true with this draw. Gachas without technic items close as
                        // soon as mode 0 reports everything obtained. Example: a technic gacha
                        // with m_AllGet true and m_AllMax false before, and mode 1 still false
                        // after, keeps offering the retry.
                        bool allGet = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, 0);
                        if (allGet == true)
                        {
                            bool containTechnic = MenuServerDataMan.GetComponent().IsContainGachaItem(m_PlayGachaID, MenuServerDataMan.eItemKind.TECHNIC);
                            if (containTechnic == true)
                            {
                                if (m_AllGet == false)
                                {
                                    ChangeEffectTask(eEffectTask.GATE_END);
                                    break;
                                }
                                bool allMax = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, 1);
                                if (allMax == true && m_AllMax == false)
                                {
                                    ChangeEffectTask(eEffectTask.GATE_END);
                                    break;
                                }
                            }
                            else
                            {
                                ChangeEffectTask(eEffectTask.GATE_END);
                                break;
                            }
                        }

                        // Gacha 1 never offers a retry. UserData.IsDailyGacha and the gacha's
                        // m_Lot are cleared, and the gate closes.
                        if (m_PlayGachaID == 1)
                        {
                            MonoSingleton<UserData>.instance.IsDailyGacha = false;

                            MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_PlayGachaID);
                            gachaParam.m_Lot = false;
                            ChangeEffectTask(eEffectTask.GATE_END);
                        }
                        else
                        {
                            SetDrawQuestionRetryTicket(true);
                            // The ticket question window uses the same START, NULL and END states
                            // as the message windows, here on WINDOW_RETRY.
                            m_WindowPlayAnime = eAnime.START;
                            m_InitEffectTask = true;
                        }
                    }
                }
                else if (m_WindowPlayAnime != eAnime.NULL)
                {
                    switch (m_WindowPlayAnime)
                    {
                    case eAnime.START:
                        if (m_Sprite[(int)eSprite.WINDOW_RETRY].IsAnim((int)eAnimNumber.MOVE) == true) { break; }
                        m_WindowPlayAnime = eAnime.NULL;
                        break;

                    case eAnime.END:
                        if (m_Sprite[(int)eSprite.WINDOW_RETRY].IsAnim((int)eAnimNumber.RELEASE) == true) { break; }
                        m_WindowPlayAnime = eAnime.NULL;
                        ClearDrawQuestionRetry();
                        // Yes restarts the EFFECT_GACHA phase with m_TicketID still holding the
                        // ticket, which the setup branch at the top spends. No moves on to the
                        // currency retry question.
                        if (m_YesFlag == true)
                        {
                            ChangePhase(ePhase.EFFECT_GACHA);
                        }
                        else
                        {
                            ChangeEffectTask(eEffectTask.QUESTION_RETRY);
                        }
                        break;
                    }
                }
                else
                {
                    // Each of these loops covers a single button. Either button only stores the
                    // choice in m_YesFlag and starts the close animation; the END state acts on
                    // it.
                    for (int i = (int)eButton.BUTTON_NO_RETRY; i <= (int)eButton.BUTTON_NO_RETRY; i++)
                    {
                        if (m_InputEnable == false) { continue; }
                        if (m_Button[i].IsButton()) { m_InputEnable = false; }
                        else if (m_Button[i].IsDown()) { m_InputEnable = false; break; }
                        else { continue; }
                        m_YesFlag = false;
                        for (int no = (int)eSprite.WINDOW_RETRY; no <= (int)eSprite.WINDOW_RETRY; no++)
                        {
                            m_Sprite[no].AnimPlay((int)eAnimNumber.RELEASE);
                            m_Sprite[no].AnimSample();
                        }
                        m_WindowPlayAnime = eAnime.END;
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        return;
                    }
                    for (int i = (int)eButton.BUTTON_YES_RETRY; i <= (int)eButton.BUTTON_YES_RETRY; i++)
                    {
                        if (m_InputEnable == false) { continue; }
                        if (m_Button[i].IsButton()) { m_InputEnable = false; }
                        else if (m_Button[i].IsDown()) { m_InputEnable = false; break; }
                        else { continue; }
                        m_YesFlag = true;
                        for (int no = (int)eSprite.WINDOW_RETRY; no <= (int)eSprite.WINDOW_RETRY; no++)
                        {
                            m_Sprite[no].AnimPlay((int)eAnimNumber.RELEASE);
                            m_Sprite[no].AnimSample();
                        }
                        m_WindowPlayAnime = eAnime.END;
                        Debug.Log("Retry gacha gold[" + m_Gold + "] money[" + m_Money + "] gacha[" + m_PlayGachaID + "] price[" + m_PlayGachaPrice + "]");
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        return;
                    }
                }
                break;

            case eEffectTask.QUESTION_RETRY:
                if (!m_InitEffectTask)
                {
                    // The ticket ID is cleared so that a retry from here is charged in currency. A
                    // balance below the price closes the gate: e.g. 200 gold against a price of
                    // 300.
                    m_TicketID = 0;
                    if (m_PlayGachaPriceCategory == 1)
                    {
                        if (m_Gold < m_PlayGachaPrice) { ChangeEffectTask(eEffectTask.GATE_END); break; }
                    }
                    else if (m_PlayGachaPriceCategory == 2)
                    {
                        if (m_Money < m_PlayGachaPrice) { ChangeEffectTask(eEffectTask.GATE_END); break; }
                    }

                    // Same completion check against the before-draw snapshot as in the ticket
                    // question.
                    bool allGet = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, 0);
                    if (allGet == true)
                    {
                        bool containTechnic = MenuServerDataMan.GetComponent().IsContainGachaItem(m_PlayGachaID, MenuServerDataMan.eItemKind.TECHNIC);
                        if (containTechnic == true)
                        {
                            if (m_AllGet == false)
                            {
                                ChangeEffectTask(eEffectTask.GATE_END);
                                break;
                            }
                            bool allMax = MenuServerDataMan.GetComponent().IsAllGetGachaItem(m_PlayGachaID, 1);
                            if (allMax == true && m_AllMax == false)
                            {
                                ChangeEffectTask(eEffectTask.GATE_END);
                                break;
                            }
                        }
                        else
                        {
                            ChangeEffectTask(eEffectTask.GATE_END);
                            break;
                        }
                    }

                    // As with the ticket question, gacha 1 skips the question, clears its flags
                    // and closes the gate.
                    if (m_PlayGachaID == 1)
                    {
                        MonoSingleton<UserData>.instance.IsDailyGacha = false;

                        MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData(m_PlayGachaID);
                        gachaParam.m_Lot = false;
                        ChangeEffectTask(eEffectTask.GATE_END);
                    }
                    else
                    {
                        SetDrawQuestionRetry(true);
                        m_WindowPlayAnime = eAnime.START;
                        m_InitEffectTask = true;
                    }
                }
                else if (m_WindowPlayAnime != eAnime.NULL)
                {
                    switch (m_WindowPlayAnime)
                    {
                    case eAnime.START:
                        if (m_Sprite[(int)eSprite.WINDOW_RETRY].IsAnim((int)eAnimNumber.MOVE) == true) { break; }
                        m_WindowPlayAnime = eAnime.NULL;
                        break;

                    case eAnime.END:
                        if (m_Sprite[(int)eSprite.WINDOW_RETRY].IsAnim((int)eAnimNumber.RELEASE) == true) { break; }
                        m_WindowPlayAnime = eAnime.NULL;
                        ClearDrawQuestionRetry();
                        // Yes restarts the phase, paying by price category because m_TicketID is
                        // now 0. No closes the gate.
                        if (m_YesFlag == true)
                        {
                            ChangePhase(ePhase.EFFECT_GACHA);
                        }
                        else
                        {
                            ChangeEffectTask(eEffectTask.GATE_END);
                        }
                        break;
                    }
                }
                else
                {
                    for (int i = (int)eButton.BUTTON_NO_RETRY; i <= (int)eButton.BUTTON_NO_RETRY; i++)
                    {
                        if (m_InputEnable == false) { continue; }
                        if (m_Button[i].IsButton()) { m_InputEnable = false; }
                        else if (m_Button[i].IsDown()) { m_InputEnable = false; break; }
                        else { continue; }
                        m_YesFlag = false;
                        for (int no = (int)eSprite.WINDOW_RETRY; no <= (int)eSprite.WINDOW_RETRY; no++)
                        {
                            m_Sprite[no].AnimPlay((int)eAnimNumber.RELEASE);
                            m_Sprite[no].AnimSample();
                        }
                        m_WindowPlayAnime = eAnime.END;
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                        return;
                    }
                    // Button handling matches the ticket question; only the outcome chosen in END
                    // differs.
                    for (int i = (int)eButton.BUTTON_YES_RETRY; i <= (int)eButton.BUTTON_YES_RETRY; i++)
                    {
                        if (m_InputEnable == false) { continue; }
                        if (m_Button[i].IsButton()) { m_InputEnable = false; }
                        else if (m_Button[i].IsDown()) { m_InputEnable = false; break; }
                        else { continue; }
                        m_YesFlag = true;
                        for (int no = (int)eSprite.WINDOW_RETRY; no <= (int)eSprite.WINDOW_RETRY; no++)
                        {
                            m_Sprite[no].AnimPlay((int)eAnimNumber.RELEASE);
                            m_Sprite[no].AnimSample();
                        }
                        m_WindowPlayAnime = eAnime.END;
                        Debug.Log("Retry gacha gold[" + m_Gold + "] money[" + m_Money + "] gacha[" + m_PlayGachaID + "] price[" + m_PlayGachaPrice + "]");
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        return;
                    }
                }
                break;

            case eEffectTask.GATE_END:
                if (!m_InitEffectTask)
                {
                    // The closing gate reuses the GATE_START timing, with the clock reset here.
                    SetDispGate(true);
                    m_InitEffectTask = true;
                    m_EffectTime = 0.0f;
                }
                else
                {

                    // At GATE_ANIME_OPEN_TIME the selection screen is restored behind the gate,
                    // and the reveal and result displays are cleared.
                    if (fBeforeEffectTime < GATE_ANIME_OPEN_TIME && GATE_ANIME_OPEN_TIME <= m_EffectTime)
                    {
                        SetDrawReturnSelectGacha();
                        ClearDrawGetItem();
                        ClearDrawGetItemResult();
                        PlayAnimationBG();
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
                    }

                    // After the gate animation, the network task is reset to NULL. Control goes to
                    // the tutorial phase while the tutorial is running, otherwise back to gacha
                    // selection.
                    if (m_Sprite[(int)eSprite.GATE_LEFT].IsAnim((int)eAnimNumber.MOVE) == true) { break; }
                    m_NetworkTask = eNetworkTask.NULL;
                    if (m_TutorialMan != null && m_TutorialMan.IsReady() && !m_TutorialMan.IsFinish())
                    {
                        ChangePhase(ePhase.TUTORIAL);
                    }
                    else
                    {
                        ChangePhase(ePhase.SELECT_GACHA);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Sends the same TRANSMIT_PLAY_GACHA request with the ticket flag 0, with no effect and no
    /// local charging. It returns to gacha selection once the exchange completes. The first pass
    /// waits while the continue flag is set and retries each frame until the request is accepted;
    /// later passes only poll for completion.
    /// </summary>
    void phasePlayGachaUpdate()
    {
        if (m_InitPhase == false)
        {
            if (MenuServerDataMan.GetComponent().IsContinueFlag()) { return; }
            if (!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_PLAY_GACHA, m_PlayGachaID, 0, 0.0f)) { return; }
            m_InitPhase = true;
        }
        else
        {
            if (MenuServerDataMan.GetComponent().IsComplete())
            {
                MenuServerDataMan.GetComponent().ClearContinueFlag();
                ChangePhase(ePhase.SELECT_GACHA);
            }
        }
    }
}
