/*
 * Drives the tag skill-edit screen: it fixes the limits for the current battle mode, routes each
 * frame's input to the handler for the active step, and redraws the slot summary and the detail
 * panels for skills, performances, voices and two-platoon skills. InitDisp must run first, because
 * it fills the limit fields (m_TypeDisciplineMax, m_TypeMaxSkillCount and the two per-category
 * caps) that the slot and power-up displays read later. After each UpdateInput call, the shared
 * m_Connect snapshot holds that frame's step, slot and selections, and GetConnectData returns it.
 * The selected items are held in m_SelectItem in this layout: indices 0–2 are attack skills, 3 is
 * the performance, 4 the voice and 5 the two-platoon skill. Each detail view redraws its panel and
 * then reloads one item window: 0 skills, 1 performances, 2 voices, 3 two-platoon skills.
 */
using UnityEngine;

public partial class TabSkillEditTag : MonoBehaviour
{
    public void InitDisp()
    {
        // Regulation limits are turned on only when three things hold at once: at least one
        // regulation entry exists, the series-event tag flag is set, and the series-event category
        // is 2. Every other combination clears m_EnableRegulation.
        if( RegulationBattleInfo.instance.GetRegulationBattleDataNum() > 0 )
        {
            if( m_SeriesEventTagFlag )
            {
                if( m_SeriesEventCategory == 2 )
                {
                    m_EnableRegulation = true;
                }
                else
                {
                    m_EnableRegulation = false;
                }
            }
            else
            {
                m_EnableRegulation = false;
            }
        }
        else
        {
            m_EnableRegulation = false;
        }

        if( m_EnableRegulation == true )
        {
            // Only the first regulation entry is used. The branches below read its revise limits
            // and its attack total.
            RegulationBattleData regulationBattleData = RegulationBattleInfo.instance.GetRegulationBattleData( 0 );
            if( Skill.s_SourceScene == Skill.eNextScene.REGULATION )
            {
                m_Type = eType.REGULATION;
                // Caps the shown level at the regulation's revise level. For example, a tag level
                // of 30 with a revise level of 20 gives 20, and a tag level of 15 gives 15.
                m_TypeLevel = ( UserData.instance.TagLevel <= regulationBattleData.ReviseLevel ) ? UserData.instance.TagLevel : regulationBattleData.ReviseLevel;
                m_TypeDisciplineMax = regulationBattleData.ReviseSkillDiscipline;
                m_TypeMaxSkillCount = regulationBattleData.ReviseSkillCount;
                for( int i = 0; i < 3; i++ )
                {
                    int n = regulationBattleData.GetReviseSkillCountAt( i );
                    // A per-attribute cap of zero or less becomes 99. With 99, the minimum taken
                    // in ChangeDispSelectSlot effectively never picks this cap.
                    n = ( n <= 0 ) ? 99 : n;
                    m_TypeMaxSkillAttributeCount[i] = n;
                }
                for( int i = 0; i < 6; i++ )
                {
                    // There are six level caps, one per SkillRange value. ChangeDispSelectSlot
                    // indexes this array by skillData.SkillRange.
                    int n = regulationBattleData.GetReviseSkillCountLv( i );
                    n = ( n <= 0 ) ? 99 : n;
                    m_TypeMaxSkillLevelCount[i] = n;
                }
            }
            else
            {
                m_Type = eType.NORMAL;
                m_TypeLevel = UserData.instance.TagLevel;
                // A value of -1 means no discipline cap. Every reader checks for a value of 0 or
                // more before clamping.
                m_TypeDisciplineMax = -1;
                // 99 acts as "no limit" for the total use count and for each category cap below.
                m_TypeMaxSkillCount = 99;
                for( int i = 0; i < 3; i++ )
                {
                    m_TypeMaxSkillAttributeCount[i] = 99;
                }
                for( int i = 0; i < 6; i++ )
                {
                    m_TypeMaxSkillLevelCount[i] = 99;
                }
            }
            m_RegulationMaxPower = regulationBattleData.AttackTotal;
        }
        else
        {
            m_Type = eType.NORMAL;
            m_TypeLevel = UserData.instance.TagLevel;
            m_TypeDisciplineMax = -1;
            m_TypeMaxSkillCount = 99;
            for( int i = 0; i < 3; i++ )
            {
                m_TypeMaxSkillAttributeCount[i] = 99;
            }
            for( int i = 0; i < 6; i++ )
            {
                m_TypeMaxSkillLevelCount[i] = 99;
            }
            // With no regulation, the maximum power shown in m_Number[2] is 0.
            m_RegulationMaxPower = 0;
        }

        GetUserData();

        // Redraws the combo display from the tag's current performance and voice.
        SetDispCombo( UserData.instance.TagPerformance, UserData.instance.TagVoiceNumber, -1, 0 );

        // Clears the drawing state of every detail, sort and buy-confirm sub-screen, so that they
        // start blank.
        SetDrawWaitEffect( eProcess.SELECT_SLOT, true );
        ClearDrawSelectSkill();
        ClearDrawExplainSkill();
        ClearDrawConfirmSellSkill();
        ClearDrawSortSkill();
        ClearDrawSelectPerformance();
        ClearDrawExplainPerformance();
        ClearDrawSelectVoice();
        ClearDrawExplainVoice();
        ClearDrawSelectTwoPlatoons();
        ClearDrawExplainTwoPlatoons();
        ClearDrawConfirmBuySkill();
        ClearDrawConfirmBuyPerformance();
        ClearDrawConfirmBuyVoice();
        ClearDrawConfirmBuyTwoPlatoonsSkill();
    }

    public bool UpdateInput( bool enable  = true )
    {
        // With no active step, the method does no work: m_Connect is not cleared or refilled, and
        // it returns false.
        if( m_Process == eProcess.NULL )
        {
            return false;
        }

        // m_Connect is rebuilt from scratch each frame, so GetConnectData only reflects the latest
        // call.
        m_Connect.Clear();

        // SetDisableInput overrides the caller: while it is set, input counts as off no matter
        // what is passed in.
        enable &= ( m_DisableInput == true ) ? false : true;

        // The step handlers below can read and clear m_InputEnable. Its value after they run
        // decides the return value.
        m_InputEnable = enable;

        // Exactly one handler runs, chosen by the current step. Any step not listed here gets only
        // the fade and message updates.
        switch( m_Process )
        {
        case eProcess.WAIT_EFFECT:
            UpdateWaitEffect();
            break;
        case eProcess.SELECT_SLOT:
            UpdateSelectSlot();
            break;
        case eProcess.SELECT_SKILL:
            UpdateSelectSkill();
            break;
        case eProcess.EXPLAIN_SKILL:
            UpdateExplainSkill();
            break;
        case eProcess.CONFIRM_SELL_SKILL:
            UpdateConfirmSellSkill();
            break;
        case eProcess.SORT_SKILL:
            UpdateSortSkill();
            break;
        case eProcess.SELECT_PERFORMANCE:
            UpdateSelectPerformance();
            break;
        case eProcess.EXPLAIN_PERFORMANCE:
            UpdateExplainPerformance();
            break;
        case eProcess.SELECT_VOICE:
            UpdateSelectVoice();
            break;
        case eProcess.EXPLAIN_VOICE:
            UpdateExplainVoice();
            break;
        case eProcess.SELECT_TWO_PLATOONS:
            UpdateSelectTwoPlatoons();
            break;
        case eProcess.EXPLAIN_TWO_PLATOONS:
            UpdateExplainTwoPlatoons();
            break;
        case eProcess.CONFIRM_BUY_SKILL:
            UpdateConfirmBuySkill();
            break;
        case eProcess.CONFIRM_BUY_PERFORMANCE:
            UpdateConfirmBuyPerformance();
            break;
        case eProcess.CONFIRM_BUY_VOICE:
            UpdateConfirmBuyVoice();
            break;
        case eProcess.CONFIRM_BUY_TWO_PLATOONS_SKILL:
            UpdateConfirmBuyTwoPlatoonsSkill();
            break;
        }

        UpdateSkillAttackFade();
        UpdateMessage();

        // The snapshot is taken after the handlers run, so it holds any step or selection they
        // changed during this call.
        m_Connect.Set( m_InputEnable, m_Process, m_SelectSlot, m_SelectItem, m_TempSelectItem );

        // Returns true only when input was allowed on entry and m_InputEnable ended false after
        // the updates. It is false if input was refused from the start.
        return enable && !m_InputEnable;
    }

    /// <summary>
    /// Returns the snapshot filled by the last UpdateInput call that had an active step.
    /// </summary>
    public ConnectData GetConnectData()
    {
        return m_Connect;
    }

    public void Finish()
    {
        // Resets both window cameras to one full 960×640 rectangle.
        Rect rect = new Rect( 0.0f, 0.0f, 960.0f, 640.0f );
        GameCameraMan.instance.SetWindowSizeEx( rect, GameCameraMan.eCamera.WINDOW_1, false );
        GameCameraMan.instance.SetWindowSizeEx( rect, GameCameraMan.eCamera.WINDOW_2, false );
    }

    //*****************************************************
    // アクティブ
    //*****************************************************
    public void SetActiveObject( bool active )
    {
        // Only activation reapplies a camera rect, and only for the second window. Deactivating
        // leaves the camera rects as they are.
        gameObject.SetActive( active );
        if( active == true )
        {
            SetWindowCameraRect( false, true );
        }
    }

    //*****************************************************
    // カメラのサイズ設定
    //*****************************************************
    public void SetWindowCameraRect( bool window1, bool window2 )
    {
        // The first window's clip rect follows the selected slot. Slots 0–2 share kind 0, slot 3
        // uses kind 1, slot 4 kind 2 and slot 5 kind 3. Any other slot value keeps the previous
        // m_ClipRect[0].
        if( window1 == true )
        {
            if( m_SelectSlot == 0 || m_SelectSlot == 1 || m_SelectSlot == 2 )
            {
                m_ClipRect[0] = m_ClipRectKind[0];
            }
            else if( m_SelectSlot == 3 )
            {
                m_ClipRect[0] = m_ClipRectKind[1];
            }
            else if( m_SelectSlot == 4 )
            {
                m_ClipRect[0] = m_ClipRectKind[2];
            }
            else if( m_SelectSlot == 5 )
            {
                m_ClipRect[0] = m_ClipRectKind[3];
            }
            GameCameraMan.instance.SetWindowSizeEx( m_ClipRect[0], GameCameraMan.eCamera.WINDOW_1, false );
        }
        if( window2 == true )
        {
            // The second window always uses m_ClipRect[1], whatever slot is selected.
            GameCameraMan.instance.SetWindowSizeEx( m_ClipRect[1], GameCameraMan.eCamera.WINDOW_2, true );
        }
    }

    //*****************************************************
    // 入力できない
    //*****************************************************
    public void SetDisableInput( bool disable  )
    {
        // The flag is stored for UpdateInput and also pushed to all four item windows, so their
        // selection is blocked too.
        m_DisableInput = disable;
        for( int i = 0; i < 4; i++ )
        {
            m_ItemWindow[i].SetDisableSelect2( disable );
        }
    }

    //*****************************************************
    // シリーズイベントカテゴリー
    //*****************************************************
    public void SetSeriesEventCategory( int category )
    {
        // The category is read only by InitDisp, so a change takes effect at the next InitDisp
        // call.
        m_SeriesEventCategory = category;
    }

    //*****************************************************
    // シリーズイベントタグフラグ
    //*****************************************************
    public void SetSeriesEventTagFlag( bool flag )
    {
        // Like the category, this flag matters only when InitDisp next runs.
        m_SeriesEventTagFlag = flag;
    }

    //*****************************************************
    // スキル切り替え
    //*****************************************************
    public void ChangeDispSkill()
    {
        // Only the slot view and the skill and two-platoon views redraw here. In the performance,
        // voice and confirm steps this call does nothing.
        switch( m_Process )
        {
        case eProcess.SELECT_SLOT:
            ChangeDispSelectSlot();
            break;
        case eProcess.SELECT_SKILL:
            ChangeDispSelectSkill();
            break;
        case eProcess.EXPLAIN_SKILL:
            ChangeDispExplainSkill();
            break;
        case eProcess.SELECT_TWO_PLATOONS:
            ChangeDispSelectTwoPlatoons();
            break;
        case eProcess.EXPLAIN_TWO_PLATOONS:
            ChangeDispExplainTwoPlatoons();
            break;
        }
    }

    //*****************************************************
    // 編成表示
    //*****************************************************
    public void ChangeDispSelectSlot()
    {
        // Refreshes the user's total skill attack first. The power numbers drawn at the end of
        // this method come from that refresh.
        GetUserTotalSkillAttack();

        for( int i = 0; i <= 2; i++ )
        {
            int slot = i;
            // An empty or unset slot (ID 0 or less) is drawn as skill 1, so GetData always gets a
            // positive ID.
            SkillInfoData skillData = SkillInfo.instance.GetData( ( m_SelectItem[slot] <= 0 ) ? 1 : m_SelectItem[slot] );
            m_Icon[i].ChangeDisp( (int)skillData.AttackAttribute );
        }
        // Icon 3 belongs to slot 5, the two-platoon skill. The performance and voice slots have no
        // attribute icon.
        for( int i = 3; i <= 3; i++ )
        {
            int slot = 5;
            SkillInfoData skillData = SkillInfo.instance.GetData( ( m_SelectItem[slot] <= 0 ) ? 1 : m_SelectItem[slot] );
            m_Icon[i].ChangeDisp( (int)skillData.AttackAttribute );
        }

        for( int i = 0 ; i < 6 ; i++ )
        {
            m_SelectSlotName[i].SetVisible( true );
        }

        for( int i = 0; i <= 2; i++ )
        {
            int skillID = ( m_SelectItem[i] <= 0 ) ? 1 : m_SelectItem[i];
            SkillInfoData skillData = SkillInfo.instance.GetData( skillID );

            // The base use count is the default count plus the base extra count. AddCount is shown
            // apart from it as a "＋n" suffix.
            int useCount = skillData.DefaultCount + skillData.BaseAddCount;
            string addCount = ( skillData.AddCount >= 1 ) ? "＋" + skillData.AddCount : string.Empty;
            string discipline = ( skillData.Discipline >= 0 ) ? skillData.Discipline.ToString().PadRight( 3, ' ' ) : string.Empty;

            int damage = (int)GetDamage( skillID, -1 );

            // When a discipline cap is active, a skill above the cap shows the cap instead of its
            // own discipline.
            if( m_TypeDisciplineMax >= 0 )
            {
                if( skillData.Discipline > m_TypeDisciplineMax )
                {
                    discipline = ( m_TypeDisciplineMax >= 0 ) ? m_TypeDisciplineMax.ToString().PadRight( 3, ' ' ) : string.Empty;
                }
            }

            // The effective cap is the smallest of the total cap, the cap for the skill's attack
            // attribute and the cap for its SkillRange. In normal mode all three are 99.
            int maxSkillCount = m_TypeMaxSkillCount;
            maxSkillCount = ( maxSkillCount < m_TypeMaxSkillAttributeCount[(int)skillData.AttackAttribute] ) ? maxSkillCount : m_TypeMaxSkillAttributeCount[(int)skillData.AttackAttribute];
            maxSkillCount = ( maxSkillCount < m_TypeMaxSkillLevelCount[(int)skillData.SkillRange] ) ? maxSkillCount : m_TypeMaxSkillLevelCount[(int)skillData.SkillRange];
            // The shown count is cut to fit the cap. Example: a base count of 5 with AddCount 3
            // and a cap of 6 shows "5＋1". A base count of 7 with a cap of 6 shows just "6".
            if( ( useCount + skillData.AddCount ) > maxSkillCount )
            {
                if( useCount >= maxSkillCount )
                {
                    useCount = maxSkillCount;
                    addCount = string.Empty;
                }
                else
                {
                    int add = maxSkillCount - useCount;
                    addCount = "＋" + add;
                }
            }

            // The damage and discipline strings are padded on the right to 3 characters so that
            // the columns line up.
            string damage2 = damage.ToString().PadRight( 3, ' ' );
            string explain = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.TSE_PARAM_SKILL_LEVEL_AND_DAMAGE, skillData.SkillRange, damage2 );
            string disciplineStr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, discipline );
            string useCountStr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, useCount + addCount );
            m_SelectSlotName[i].SetText( skillData.SkillShortName );
            m_SelectSlotExplain[i].SetText( explain );
            m_SelectSlotExplainDiscipline[i].SetText( disciplineStr );
            m_SelectSlotExplainCount[i].SetText( useCountStr );
        }

        for( int i = 3; i <= 3; i++ )
        {
            // The performance slot uses the same rule, with 0 or less mapped to ID 1, but looks
            // the ID up in the performance table.
            int skillID = ( m_SelectItem[i] <= 0 ) ? 1 : m_SelectItem[i];
            PerformanceInfoData performanceData = PerformanceInfo.instance.GetData( skillID );
            m_SelectSlotName[i].SetText( performanceData.m_Name );
        }

        for( int i = 4; i <= 4; i++ )
        {
            // For voices only negative IDs are replaced, by 0, so voice ID 0 is a valid entry.
            int id = ( m_SelectItem[i] < 0 ) ? 0 : m_SelectItem[i];
            VoiceInfoData voiceData = VoiceInfo.instance.GetData( id );
            m_SelectSlotName[i].SetText( voiceData.m_Name );
            m_SelectSlotExplain[i].SetText( voiceData.m_Serif );
            m_SelectSlotExplain[i].SetText( string.Empty );
        }

        for( int i = 5; i <= 5; i++ )
        {
            // The two-platoon slot shows a mistake percentage where the attack slots show a use
            // count. No count caps apply to it.
            int skillID = ( m_SelectItem[i] <= 0 ) ? 1 : m_SelectItem[i];
            SkillInfoData skillData = SkillInfo.instance.GetData( skillID );

            string discipline = ( skillData.Discipline >= 0 ) ? skillData.Discipline.ToString().PadRight( 3, ' ' ) : string.Empty;

            int damage = (int)GetDamage( skillID, -1 );
            int mistake = SkillInfo.instance.GetMistakePercent( skillID, -1, -1 );

            string damage2 = damage.ToString().PadRight( 3, ' ' );
            string explain = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.TSE_PARAM_SKILL_LEVEL_AND_DAMAGE, skillData.SkillRange, damage2 );
            string disciplineStr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, discipline );
            string mistakeStr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_MISTAKE, mistake );
            m_SelectSlotName[i].SetText( skillData.SkillShortName );
            m_SelectSlotExplain[i].SetText( explain );
            m_SelectSlotExplainDiscipline[i].SetText( disciplineStr );
            m_SelectSlotExplainCount[i].SetText( mistakeStr );
        }

        // Draws the power summary: m_Number[3] is the added power, m_Number[1] the total,
        // m_Number[2] the regulation maximum. Both gauges show the equipped power.
        m_Number[3].ChangeDisp( m_AddPower );
        m_Number[1].ChangeDisp( m_TotalPower );
        m_Number[2].ChangeDisp( m_RegulationMaxPower );
        m_GaugeMeter[0].ChangeDisp( m_EquipPower, -1.0f );
        m_GaugeMeter[2].ChangeDisp( m_EquipPower, -1.0f );
    }

    // スキル選択の切り替え
    public void ChangeDispSelectSkill()
    {
        int index = 0;
        m_ItemWindow[index].Reload();
    }

    // 演目選択の切り替え
    public void ChangeDispSelectPerformance()
    {
        int index = 1;
        m_ItemWindow[index].Reload();
    }

    // 合いの手選択の切り替え
    public void ChangeDispSelectVoice()
    {
        int index = 2;
        m_ItemWindow[index].Reload();
    }

    // 二部隊選択の切り替え
    public void ChangeDispSelectTwoPlatoons()
    {
        int index = 3;
        m_ItemWindow[index].Reload();
    }

    // スキル詳細の切り替え
    public void ChangeDispExplainSkill()
    {
        // The detail view shows m_TempSelectItem, the item under the cursor, not the one already
        // set in the slot.
        int skillID = m_TempSelectItem;
        SkillInfoData skillData = SkillInfo.instance.GetData( skillID );
        MenuServerDataMan.ShopItemParam shopData = MenuServerDataMan.GetComponent().GetShopItemSkillData( skillID );

        // Here "sale" means the skill is owned (HaveFlag). A missing skill record counts as not
        // owned, so the price sprites show.
        bool sale   = ( skillData != null ) ? skillData.HaveFlag : false;
        bool buy    = sale ? false : true;

        m_Sprite[15].SetVisible( buy );
        m_Sprite[16].SetVisible( buy );

        if( sale == true )
        {
            // When the skill is owned, buttons 11 and 13 are enabled and 12 is disabled. Button 14
            // is enabled only if the skill has a base extra count above 0 and IsSale is set. When
            // it is not owned, only button 12 stays enabled.
            m_Button[11].SetDisable( false, false );
            m_Button[12].SetDisable( true , false );
            m_Button[13].SetDisable( false, false );
            m_Button[14].SetDisable( false, false );
            if( skillData == null || skillData.BaseAddCount <= 0 || skillData.IsSale == false )
            {
                m_Button[14].SetDisable( true , false );
            }
        }
        else
        {
            m_Button[11].SetDisable( true , false );
            m_Button[12].SetDisable( false, false );
            m_Button[13].SetDisable( true , false );
            m_Button[14].SetDisable( true , false );
        }

        int maxEnhanceLevel = ( skillData != null ) ? skillData.MaxEnhanceLevel : 0;
        m_Number[14].ChangeDisp( maxEnhanceLevel );
        m_Number[14].SetVisible( true );
        for( int i = 0 ; i < 9 ; i++ )
        {
            if( i == 5 || i == 6 )
            {
                continue;
            }
            m_SkillExplain[i].SetVisible( true );
        }
        m_SkillExplain[5].SetVisible( buy );
        m_SkillExplain[6].SetVisible( buy );

        // When the skill record is missing, the fallback values let the panel still draw: the name
        // "DisableData", damage 1 and a use count of 1.
        string name         = ( skillData != null ) ? skillData.SkillName : "DisableData";
        int damage          = ( skillData != null ) ? skillData.Damage : 1;
        int discipline      = ( skillData != null ) ? skillData.Discipline : 0;
        int enhanceLevel    = ( skillData != null ) ? skillData.MaxEnhanceLevel : 0;
        int useCount        = ( skillData != null ) ? skillData.DefaultCount : 1;
        int addCount        = ( skillData != null ) ? skillData.BaseAddCount : 0;
        useCount            = useCount + addCount;
        string containFlg	= ( skillData != null && skillData.AddCount >= 1 ) ? "＋" + skillData.AddCount : string.Empty;
        int money           = ( shopData != null ) ? shopData.m_Money : -1;
        int gold            = ( shopData != null ) ? shopData.m_Gold : -1;

		// Discipline shows a red "MAX" once it reaches the maximum enhance level. With a missing
		// record both are 0, so "MAX" is shown.
		string discipline2   = ( discipline >= enhanceLevel ) ? "<color=#ff2222ff>MAX</color>" : discipline.ToString();
        string level        = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, ( skillData != null ) ? skillData.SkillRange : 0 );
        string damageStr    = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage );
        string disciplineStr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, discipline2 );
        string useCountStr  = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, useCount + containFlg );
        // A price of zero or less, or a missing shop entry (-1), shows as "----".
        string moneyStr     = ( money > 0 ) ? money.ToString() : "----";
        string goldStr      = ( gold > 0 ) ? gold.ToString() : "----";
        m_SkillExplain[0].SetText( name );
        m_SkillExplain[1].SetText( level );
        m_SkillExplain[2].SetText( damageStr );
        m_SkillExplain[3].SetText( disciplineStr );
        m_SkillExplain[4].SetText( useCountStr );
        m_SkillExplain[5].SetText( moneyStr );
        m_SkillExplain[6].SetText( goldStr );
        int lineNum = 16;
        if( name.Length <= lineNum )
        {
            m_SkillExplain[0].transform.localScale = Vector3.one;
        }
        else
        {
            // Names longer than 16 characters are squeezed on the X axis by 0.035 per extra
            // character. For example, 20 characters give 1 − 4 × 0.035 = 0.86. Long enough names
            // would reach a scale of zero or below.
            float modekCount = 1.0f - ( name.Length - lineNum ) * 0.035f;
            m_SkillExplain[0].transform.localScale = new Vector3( modekCount, 1.0f, 1.0f );
        }

        string comment = ( skillData != null ) ? skillData.SkillComment : "DisableData";
        // 20文字毎に改行
        int		length	= comment.Length;
        int		num		= TEXT_LINE_CHANGE_NUM;
        // Breaks are inserted from the highest multiple of the step downward, so earlier insert
        // positions are not moved by later ones. With a step of 20 and 45 characters, breaks go in
        // at 40 and then 20. A length that is an exact multiple also gets a break at the very end.
        for( int i = length / num; i > 0; i-- )
        {
            comment = comment.Insert( num * i, "\n" );
        }
        m_SkillExplain[7].SetText( comment );
        // The wrapped comment text is stored but left hidden.
        m_SkillExplain[7].SetVisible( false );

        // The acquisition-method note appears only for items that are not owned and have no
        // positive money or gold price. It shows the item's sales type in parentheses.
        if( sale == true || money > 0 || gold > 0 )
        {
            m_SkillExplain[8].SetVisible( false );
            m_SkillExplain[8].SetText( string.Empty );
        }
        else
        {
            int salesType = ( skillData != null ) ? skillData.SalesType : 0;

            string setomonoValue = MenuCommon.GetItemMeansText( (MenuServerDataMan.eItemMeans)salesType );
            setomonoValue = "(" + setomonoValue + ")";
            m_SkillExplain[8].SetVisible( true );
            m_SkillExplain[8].SetText( setomonoValue );
        }

        int index = 0;
        // Reloads the skill item window so its list matches the new detail state.
        m_ItemWindow[index].Reload();
    }

    // 演目詳細の切り替え
    public void ChangeDispExplainPerformance()
    {
        int performanceID = m_TempSelectItem;
        // Unlike skills, ownership of a performance comes from the server data, not from the info
        // record.
        bool haveFlag = MenuServerDataMan.GetComponent().IsHavePerformance( performanceID );
        PerformanceInfoData performanceData = PerformanceInfo.instance.GetData( performanceID );
        MenuServerDataMan.ShopItemParam shopData = MenuServerDataMan.GetComponent().GetShopItemPerformanceData( performanceID );

        bool buyFlag = haveFlag ? false : true;

        m_Sprite[20].SetVisible( buyFlag );
        m_Sprite[21].SetVisible( buyFlag );

        // When the performance is owned, buttons 18 and 20 are enabled and 19 is disabled. When it
        // is not owned, only 19 is enabled.
        if( haveFlag == true )
        {
            m_Button[18].SetDisable( false, false );
            m_Button[19].SetDisable( true , false );
            m_Button[20].SetDisable( false, false );
        }
        else
        {
            m_Button[18].SetDisable( true , false );
            m_Button[19].SetDisable( false, false );
            m_Button[20].SetDisable( true , false );
        }

        for( int i = 0 ; i < 4 ; i++ )
        {
            if( i == 1 || i == 2 )
            {
                continue;
            }
            m_PerformanceExplain[i].SetVisible( true );
        }
        m_PerformanceExplain[1].SetVisible( buyFlag );
        m_PerformanceExplain[2].SetVisible( buyFlag );

        string name      = ( performanceData != null ) ? performanceData.m_Name : "DisableData";
        int money        = ( shopData != null ) ? shopData.m_Money : -1;
        int gold         = ( shopData != null ) ? shopData.m_Gold : -1;

        string moneyStr = ( money > 0 ) ? money.ToString() : "----";
        string goldStr  = ( gold > 0 ) ? gold.ToString() : "----";
        m_PerformanceExplain[0].SetText( name );
        m_PerformanceExplain[1].SetText( moneyStr );
        m_PerformanceExplain[2].SetText( goldStr );

        // The same rule as for skills decides the acquisition note: it shows only when the
        // performance is not owned and has no positive price.
        if( haveFlag == true || money > 0 || gold > 0 )
        {
            m_PerformanceExplain[3].SetVisible( false );
            m_PerformanceExplain[3].SetText( string.Empty );
        }
        else
        {
            int salesType = ( performanceData != null ) ? performanceData.m_SalesType : 0;

            string setomonoValue = MenuCommon.GetItemMeansText( (MenuServerDataMan.eItemMeans)salesType );
            setomonoValue = "(" + setomonoValue + ")";
            m_PerformanceExplain[3].SetVisible( true );
            m_PerformanceExplain[3].SetText( setomonoValue );
        }

        int index = 1;
        m_ItemWindow[index].Reload();
    }

    // 台詞/合いの手詳細の切り替え
    public void ChangeDispExplainVoice()
    {
        int voiceID = m_TempSelectItem;
        // Voice ownership also comes from the server data.
        bool haveFlag = MenuServerDataMan.GetComponent().IsHaveVoice( voiceID );
        VoiceInfoData voiceData = VoiceInfo.instance.GetData( voiceID );
        MenuServerDataMan.ShopItemParam shopData = MenuServerDataMan.GetComponent().GetShopItemVoiceData( voiceID );

        bool buyFlag = haveFlag ? false : true;

        m_Sprite[26].SetVisible( buyFlag );
        m_Sprite[27].SetVisible( buyFlag );

        // When the voice is owned, buttons 24 and 26 are enabled and 25 is disabled. When it is
        // not owned, only 25 is enabled.
        if( haveFlag == true )
        {
            m_Button[24].SetDisable( false, false );
            m_Button[25].SetDisable( true , false );
            m_Button[26].SetDisable( false, false );
        }
        else
        {
            m_Button[24].SetDisable( true , false );
            m_Button[25].SetDisable( false, false );
            m_Button[26].SetDisable( true , false );
        }

        for( int i = 0 ; i < 5 ; i++ )
        {
            if( i == 1 || i == 2 )
            {
                continue;
            }
            m_VoiceExplain[i].SetVisible( true );
        }
        m_VoiceExplain[1].SetVisible( buyFlag );
        m_VoiceExplain[2].SetVisible( buyFlag );

        string name      = ( voiceData != null ) ? voiceData.m_Name : "DisableData";
        string explain   = ( voiceData != null ) ? voiceData.m_Serif : "DisableData";
        int money        = ( shopData != null ) ? shopData.m_Money : -1;
        int gold         = ( shopData != null ) ? shopData.m_Gold : -1;

        string moneyStr = ( money > 0 ) ? money.ToString() : "----";
        string goldStr  = ( gold > 0 ) ? gold.ToString() : "----";
        m_VoiceExplain[0].SetText( name );
        m_VoiceExplain[1].SetText( moneyStr );
        m_VoiceExplain[2].SetText( goldStr );

        // The voice line is stored in panel 3 but kept hidden, like the skill comment.
        m_VoiceExplain[3].SetText( explain );
        m_VoiceExplain[3].SetVisible( false );

        if( haveFlag == true || money > 0 || gold > 0 )
        {
            m_VoiceExplain[4].SetVisible( false );
            m_VoiceExplain[4].SetText( string.Empty );
        }
        else
        {
            int salesType = ( voiceData != null ) ? voiceData.m_SalesType : 0;

            string setomonoValue = MenuCommon.GetItemMeansText( (MenuServerDataMan.eItemMeans)salesType );
            setomonoValue = "(" + setomonoValue + ")";
            m_VoiceExplain[4].SetVisible( true );
            m_VoiceExplain[4].SetText( setomonoValue );
        }

        int index = 2;
        m_ItemWindow[index].Reload();
    }

    // 二部隊スキル詳細の切り替え
    public void ChangeDispExplainTwoPlatoons()
    {
        int skillID = m_TempSelectItem;
        SkillInfoData skillData = SkillInfo.instance.GetData( skillID );
        MenuServerDataMan.ShopItemParam shopData = MenuServerDataMan.GetComponent().GetShopItemSkillData( skillID );

        // This repeats the skill detail logic with the two-platoon widgets: sprites 36–37, buttons
        // 30–33 and number 15. Button 33 follows the same extra-count and IsSale rule as button
        // 14.
        bool sale   = ( skillData != null ) ? skillData.HaveFlag : false;
        bool buy    = sale ? false : true;

        m_Sprite[36].SetVisible( buy );
        m_Sprite[37].SetVisible( buy );

        if( sale == true )
        {
            m_Button[30].SetDisable( false, false );
            m_Button[31].SetDisable( true , false );
            m_Button[32].SetDisable( false, false );
            m_Button[33].SetDisable( false, false );
            if( skillData == null || skillData.BaseAddCount <= 0 || skillData.IsSale == false )
            {
                m_Button[33].SetDisable( true , false );
            }
        }
        else
        {
            m_Button[30].SetDisable( true , false );
            m_Button[31].SetDisable( false, false );
            m_Button[32].SetDisable( true , false );
            m_Button[33].SetDisable( true , false );
        }

        int maxEnhanceLevel = ( skillData != null ) ? skillData.MaxEnhanceLevel : 0;
        m_Number[15].ChangeDisp( maxEnhanceLevel );
        m_Number[15].SetVisible( true );
        for( int i = 0 ; i < 9 ; i++ )
        {
            if( i == 5 || i == 6 )
            {
                continue;
            }
            m_TwoPlatoonsExplain[i].SetVisible( true );
        }
        m_TwoPlatoonsExplain[5].SetVisible( buy );
        m_TwoPlatoonsExplain[6].SetVisible( buy );

        string name         = ( skillData != null ) ? skillData.SkillName : "DisableData";
        int damage          = ( skillData != null ) ? skillData.Damage : 1;
        int discipline      = ( skillData != null ) ? skillData.Discipline : 0;
        int enhanceLevel    = ( skillData != null ) ? skillData.MaxEnhanceLevel : 0;
        int money           = ( shopData != null ) ? shopData.m_Money : -1;
        int gold            = ( shopData != null ) ? shopData.m_Gold : -1;
        // The fifth line shows the mistake percentage, where the skill panel shows the use count.
        // The -1 arguments match the other GetMistakePercent calls in this class.
        int mistake         = SkillInfo.instance.GetMistakePercent( skillID, -1, -1 );

		string discipline2   = ( discipline >= enhanceLevel ) ? "<color=#ff2222ff>MAX</color>" : discipline.ToString();
        string level        = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, ( skillData != null ) ? skillData.SkillRange : 0 );
        string damageStr    = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage );
        string disciplineStr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, discipline2 );
        string mistakeStr   = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_MISTAKE, mistake );
        string moneyStr     = ( money > 0 ) ? money.ToString() : "----";
        string goldStr      = ( gold > 0 ) ? gold.ToString() : "----";
        m_TwoPlatoonsExplain[0].SetText( name );
        m_TwoPlatoonsExplain[1].SetText( level );
        m_TwoPlatoonsExplain[2].SetText( damageStr );
        m_TwoPlatoonsExplain[3].SetText( disciplineStr );
        m_TwoPlatoonsExplain[4].SetText( mistakeStr );
        m_TwoPlatoonsExplain[5].SetText( moneyStr );
        m_TwoPlatoonsExplain[6].SetText( goldStr );
        int lineNum = 16;
        if( name.Length <= lineNum )
        {
            m_TwoPlatoonsExplain[0].transform.localScale = Vector3.one;
        }
        else
        {
            float modekCount = 1.0f - ( name.Length - lineNum ) * 0.035f;
            m_TwoPlatoonsExplain[0].transform.localScale = new Vector3( modekCount, 1.0f, 1.0f );
        }

        string comment = ( skillData != null ) ? skillData.SkillComment : "DisableData";
        // 20文字毎に改行
        int		length	= comment.Length;
        int		num		= TEXT_LINE_CHANGE_NUM;
        // Wraps the comment with the same high-to-low insertion as the skill panel.
        for( int i = length / num; i > 0; i-- )
        {
            comment = comment.Insert( num * i, "\n" );
        }
        m_TwoPlatoonsExplain[7].SetText( comment );
        m_TwoPlatoonsExplain[7].SetVisible( false );

        if( sale == true || money > 0 || gold > 0 )
        {
            m_TwoPlatoonsExplain[8].SetVisible( false );
            m_TwoPlatoonsExplain[8].SetText( string.Empty );
        }
        else
        {
            int salesType = ( skillData != null ) ? skillData.SalesType : 0;

            string setomonoValue = MenuCommon.GetItemMeansText( (MenuServerDataMan.eItemMeans)salesType );
            setomonoValue = "(" + setomonoValue + ")";
            m_TwoPlatoonsExplain[8].SetVisible( true );
            m_TwoPlatoonsExplain[8].SetText( setomonoValue );
        }

        int index = 3;
        // Reloads item window 3, the two-platoon list.
        m_ItemWindow[index].Reload();
    }

    //***********************************************
    // 表示系
    //***********************************************
    // ユーザーの総合力増加率表示
    private void ChangeDispUserTotalPowerUpRate( int skillID )
    {
        bool enableCombo = false;
        // A skill ID of 0 or less clears the combo state and the total gain. m_PowerUpCombo,
        // m_SelectSkillType and the discipline fields keep their previous values.
        if( skillID <= 0 )
        {
            m_CompleteCombo = false;
            m_ComboID = 0;
            m_PowerUpTotal = 0;
        }
        else
        {
            SkillInfoData skillData = SkillInfo.instance.GetData( skillID );
            float damage = GetDamage( skillID, -1 );
            // The total gain is the adjusted damage from GetDamage minus the skill's base damage.
            // For example, 130 adjusted against a base of 100 gives 30.
            m_PowerUpTotal = (int)damage - skillData.Damage;

            // The combo check uses the candidate skill in place of whatever the selected attack
            // slot holds. The other two attack slots, the performance and the voice keep their
            // current values.
            int attack0 = ( m_SelectSlot == 0 ) ? skillID : m_SelectItem[0];
            int attack1 = ( m_SelectSlot == 1 ) ? skillID : m_SelectItem[1];
            int attack2 = ( m_SelectSlot == 2 ) ? skillID : m_SelectItem[2];
            int performance = UserData.instance.TagPerformance;
            int voice       = UserData.instance.TagVoiceNumber;
            SpecialPartsData comboData = RegulationBattleInfo.instance.GetSpecialPartsDataMulti( UserData.instance.GetTagEditPartsParamId(), 17, attack0, attack1, attack2, performance, voice );
            if( comboData != null )
            {
                m_CompleteCombo = true;
                m_ComboID = comboData.m_ComboID;
                m_PowerUpCombo = comboData.m_UpData.m_SkillAttack;
                // The combo's gain window and number show only if this skill is part of the
                // matched combo, not merely whenever a combo exists.
                enableCombo = comboData.m_UpData.IsContainSkill( skillID );
            }
            else
            {
                m_CompleteCombo = false;
                m_ComboID = 0;
                m_PowerUpCombo = 0;
            }
            m_SelectSkillType = (int)skillData.AttackAttribute;
            float tag_powup = BattleConst.GetStyleSkillRate( UserData.instance.TagStyle, m_SelectSkillType );
            // Turns the style rate into a whole percent gain, rounding half up at the first
            // decimal. For example, 1.125 becomes 1125, then 1135 after rounding, then 113, then a
            // gain of 13.
            int tag_powupT = (int)( tag_powup * 1000 );
            tag_powupT += ( ( tag_powupT % 10 >= 5 ) ? 10 : 0 );
            tag_powupT /= 10;
			int tag_powup2 = tag_powupT - 100;
            m_PowerUpSkillType = tag_powup2;
			
            int discipline = skillData.Discipline;
            if( m_TypeDisciplineMax >= 0 )
            {
                // When a discipline cap is active, the discipline used for the bonus is clamped to
                // it. For example, 8 with a cap of 5 becomes 5.
                discipline = ( discipline > m_TypeDisciplineMax ) ? m_TypeDisciplineMax : discipline;
            }
            m_PowerUpDiscipline = discipline;

            // The discipline bonus is the clamped discipline times the per-level constant in
            // BattleConst.
            m_PowerUpDisciplineUp = m_PowerUpDiscipline * BattleConst.m_SkillDisciplineUp_Num;
        }

        int index = 0;
        bool powerupWindowflag = enableCombo ? true : false;
        m_Sprite[10].SetVisible( powerupWindowflag );
        m_Sprite[11].SetVisible( powerupWindowflag );

        int comboIndex = 11;
        bool comboVisible = enableCombo ? true : false;
        m_Number[comboIndex].SetVisible( comboVisible );

        m_Number[4].ChangeDisp( m_PowerUpTotal );
        m_Number[11].ChangeDisp( m_PowerUpCombo );
        m_Number[9].ChangeDisp( m_PowerUpDiscipline );
        m_Number[10].ChangeDisp( m_PowerUpDisciplineUp );
        m_Number[8].ChangeDisp( m_PowerUpSkillType );

        SkillInfoData skillData_ = ( skillID > 0 ) ? SkillInfo.instance.GetData( skillID ) : null;

        index = 7;
        bool damageupflag = ( m_PowerUpTotal != 0 ) ? true : false;
        int iconNum = ( m_PowerUpTotal >= 0 ) ? 0 : 1;
        damageupflag = false;
        m_Icon[index].ChangeDisp( iconNum );
        m_Icon[index].SetVisible( damageupflag );

        index = 6;
        // The attribute icon shows the selected skill's attack attribute. It is hidden when no
        // attribute is set (a negative value) or when the skill is a two-platoon skill.
        bool attbupflag = ( m_SelectSkillType >= 0 ) ? true : false;
        int attbNum = ( m_SelectSkillType >= 0 ) ? m_SelectSkillType : 0;
        if( skillData_ != null && skillData_.TwoPlatoonsFlag == true )
        {
            attbupflag = false;
        }
        m_Icon[index].ChangeDisp( attbNum );
        m_Icon[index].SetVisible( attbupflag );

        // Records which skill these figures were computed for. 0 or less means the cleared state.
        m_LastTotalCalcSkillID = skillID;
    }
}
