/*
 * Drives what the skill-equip tab menu shows and how it reacts to input. InitDisp sets the skill
 * caps and regulation power limit from downloaded regulation data, the user's match mode and the
 * series-event values passed to SetSeriesEventCategory and SetSeriesEventTagFlag. The ChangeDisp
 * and SetDisp methods read those caps later. UpdateInput runs one handler chosen by m_Process and
 * stores the resulting state in m_Connect, which GetConnectData returns. The ChangeDisp methods
 * rebuild the slot list, item windows and skill, performance and voice detail views. They share
 * m_SelectSlot, m_SelectItem and m_TempSelectItem.
 */
using UnityEngine;

/// <summary>
/// タブ メニュー：スキル装備
/// </summary>
public partial class TabSkillEdit : MonoBehaviour
{
#region 公開メソッド

    /// <summary>
    /// Call this after SetSeriesEventCategory and SetSeriesEventTagFlag, because the regulation
    /// check reads both fields. It fills the m_Type* limits, which are the same fields the slot
    /// display and the power-up display read, then resets the process display and clears every
    /// sub-view.
    /// </summary>
    public void InitDisp()
    {
        // 現在のレギュレーション情報から本当に有効かどうかをチェックする
        if (MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() > 0)
        {
            // リーグ戦出身のレギュレーションがダウンロードされている場合、
            // シングル戦、もしくはタッグ戦でリーグ戦限定出身メニュー以外から遷移してきた場合
            // レギュレーションを適用させる
            if ((m_SeriesEventTagFlag == false
                 && MonoSingleton<UserData>.instance.MainMenuMatchMode == UserData.eMatch.SINGLE)
                || (m_SeriesEventTagFlag == true
                    && MonoSingleton<UserData>.instance.MainMenuMatchMode == UserData.eMatch.TAG))
            {
                // 特別イベントレギュレーション
                if ( m_SeriesEventCategory == SeriesEventData.Category.LEAGUE )
                {
                    // Regulation is enabled only when regulation data exists, the category is
                    // LEAGUE, and the tag flag matches the match mode. That means no tag flag with
                    // SINGLE, or the tag flag with TAG. Every other combination falls through to
                    // one of the false branches.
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

        if (m_EnableRegulation == true)
        {
            // Only the first regulation entry is read. Its AttackTotal becomes
            // m_RegulationMaxPower even when the caps below stay at their normal values.
            RegulationBattleData data = MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleData(0);
            if (Skill.s_SourceScene == Skill.eNextScene.REGULATION)
            {
                m_Type = eType.REGULATION;
                // The player's level is capped at the regulation's ReviseLevel. For example, level
                // 40 with ReviseLevel 30 gives 30, and level 20 gives 20.
                m_TypeLevel = MonoSingleton<UserData>.instance.level <= data.ReviseLevel ? MonoSingleton<UserData>.instance.level : data.ReviseLevel;
                m_TypeDisciplineMax = data.ReviseSkillDiscipline;
                m_TypeMaxSkillCount = data.ReviseSkillCount;
                // There are three per-attribute caps, indexed by the skill's AttackAttribute in
                // ChangeDispSelectSlot. A regulation value of 0 or below becomes 99, which never
                // wins the min comparison there, so that attribute is left uncapped.
                for (int i = 0; i < 3; ++i)
                {
                    int count = data.GetReviseSkillCountAt(i);
                    count = (count <= 0) ? 99 : count;
                    m_TypeMaxSkillAttributeCount[i] = count;
                }
                // There are six per-level caps, indexed by SkillRange in ChangeDispSelectSlot. As
                // with the attribute caps, a value of 0 or below turns into 99 so it does not
                // limit anything.
                for (int i = 0; i < 6; ++i)
                {
                    int lv = data.GetReviseSkillCountLv(i);
                    lv = (lv <= 0) ? 99 : lv;
                    m_TypeMaxSkillLevelCount[i] = lv;
                }
            }
            else
            {
                // Regulation is on, but the screen was not opened from the regulation scene. The
                // caps therefore take their unrestricted values, while the power limit below still
                // comes from the regulation data.
                m_Type = eType.NORMAL;
                m_TypeLevel = MonoSingleton<UserData>.instance.level;
                // A value of -1 switches off the discipline clamp, because every reader applies
                // m_TypeDisciplineMax only when it is 0 or more.
                m_TypeDisciplineMax = -1;
                m_TypeMaxSkillCount = 99;
                for (int i = 0; i < 3; ++i)
                {
                    m_TypeMaxSkillAttributeCount[i] = 99;
                }
                for (int i = 0; i < 6; ++i)
                {
                    m_TypeMaxSkillLevelCount[i] = 99;
                }
            }
            m_RegulationMaxPower = data.AttackTotal;
        }
        else
        {
            // Without regulation, all caps go back to their unrestricted values. A power limit of
            // 0 later hides the limit number in SetDispSelectSkillRegulationLimit.
            m_Type = eType.NORMAL;
            m_TypeLevel = MonoSingleton<UserData>.instance.level;
            m_TypeDisciplineMax = -1;
            m_TypeMaxSkillCount = 99;
            for (int i = 0; i < 3; ++i)
            {
                m_TypeMaxSkillAttributeCount[i] = 99;
            }
            for (int i = 0; i < 6; ++i)
            {
                m_TypeMaxSkillLevelCount[i] = 99;
            }
            m_RegulationMaxPower = 0;
        }

        // ユーザー情報取得
        GetUserData();

        // コンボ
        SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);

        // 初期
        SetDrawWaitEffect(eProcess.SELECT_SLOT, true);

        // Clear相関
        ClearDrawSelectSkill();
        ClearDrawExplainSkill();
        ClearDrawConfirmSellSkill();
        ClearDrawSortSkill();
        ClearDrawSelectPerformance();
        ClearDrawExplainPerformance();
        ClearDrawSelectVoice();
        ClearDrawExplainVoice();
        ClearDrawConfirmBuySkill();
        ClearDrawConfirmBuyPerformance();
        ClearDrawConfirmBuyVoice();
    }

    /// <summary>
    /// Returns false straight away while no process is active. Otherwise it runs exactly one
    /// process handler plus the fade and message updates, then snapshots the state into m_Connect
    /// for GetConnectData.
    /// </summary>
    public bool UpdateInput( bool enable = true )
    {
        if(m_Process == eProcess.NULL)
        {
            return false;
        }

        // 制御情報クリア
        m_Connect.Clear();

        // Input stays off when the caller passes false or when SetDisableInput(true) is in effect.
        // The result is exposed through m_InputEnable for the handlers to read and change.
        enable &= m_DisableInput ? false : true;
        m_InputEnable = enable;

        switch(m_Process) {
            case eProcess.WAIT_EFFECT:			UpdateWaitEffect();				break;
            case eProcess.SELECT_SLOT:			UpdateSelectSlot();				break;
            case eProcess.SELECT_SKILL:			UpdateSelectSkill();			break;
            case eProcess.EXPLAIN_SKILL:		UpdateExplainSkill();			break;
            case eProcess.CONFIRM_SELL_SKILL:   UpdateConfirmSellSkill();       break;
            case eProcess.SORT_SKILL:			UpdateSortSkill();				break;
            case eProcess.SELECT_PERFORMANCE:	UpdateSelectPerformance();		break;
            case eProcess.EXPLAIN_PERFORMANCE:	UpdateExplainPerformance();		break;
            case eProcess.SELECT_VOICE:			UpdateSelectVoice();			break;
            case eProcess.EXPLAIN_VOICE:		UpdateExplainVoice();			break;
            case eProcess.CONFIRM_BUY_SKILL:	UpdateConfirmBuySkill();		break;
            case eProcess.CONFIRM_BUY_PERFORMANCE:UpdateConfirmBuyPerformance();	break;
            case eProcess.CONFIRM_BUY_VOICE:	UpdateConfirmBuyVoice();		break;
            case eProcess.CONFIRM_COMP_SET:		UpdateConfirmCompSet();			break;
        }

        UpdateSkillAttackFade();
        UpdateMessage();

        // 接続情報セット
        m_Connect.Set(m_InputEnable, m_Process, m_SelectSlot, m_SelectItem, m_TempSelectItem);

        // True only when input was enabled on entry and m_InputEnable ended up false after the
        // handlers ran. The caller can read this as "input was consumed this call".
        return enable && !m_InputEnable;
    }

    public ConnectData GetConnectData()
    {
        return m_Connect;
    }

    public void Finish()
    {
        // Both window cameras are reset to the same 960 by 640 rect, undoing the per-slot clipping
        // set by SetWindowCameraRect.
        Rect final_rect = new Rect( 0, 0, 960, 640 );
        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( final_rect, GameCameraMan.eCamera.WINDOW_1, false );   // どっちもフルにしとく
        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( final_rect, GameCameraMan.eCamera.WINDOW_2, false );
    }

    //! 表示切り替え
    public void SetActiveObject( bool active )
    {
        gameObject.SetActive( active );
        if( active )
        {
            // On activation only the second window is resized, to m_ClipRect[1]. The first window
            // keeps whatever rect it had until SetWindowCameraRect is called with window1 true.
            SetWindowCameraRect( false, true );
        }
    }

    //! ウィンドウカメラサイズ変更
    public void SetWindowCameraRect( bool window1, bool window2 )
    {
        if( window1 )
        {
            // Slots 0 to 2 are the skill slots, slot 3 the performance and slot 4 the voice,
            // matching the layout in ChangeDispSelectSlot. Each group picks its own clip rect. Any
            // other slot value reapplies the previous m_ClipRect[0].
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
            MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( m_ClipRect[0], GameCameraMan.eCamera.WINDOW_1, false );
        }

        if( window2 )
        {
            MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( m_ClipRect[1], GameCameraMan.eCamera.WINDOW_2, true );
        }
    }

    public void SetDisableInput( bool disable )
    {
        m_DisableInput = disable;
        // The three item windows are the skill, performance and voice lists, at indices 0, 1 and 2
        // as used by the ChangeDispSelect methods.
        for(int ii = 0; ii < 3; ++ii)
        {
            m_ItemWindow[ii].SetDisableSelect2( disable );
        }
    }

    //! 特殊イベントカテゴリ
    public void SetSeriesEventCategory( int category )
    {
        m_SeriesEventCategory = category;
    }

    //! 特殊イベントタッグフラグ
    public void SetSeriesEventTagFlag( bool flag )
    {
        m_SeriesEventTagFlag = flag;
    }

    //! 説明の影響でスキルの情報が変わる場合の表示切り替え
    public void ChangeDispSkill()
    {
        // Only the slot list, the skill list and the skill detail view are refreshed here. In any
        // other process this call does nothing.
        switch( m_Process )
        {
            case eProcess.SELECT_SLOT:      ChangeDispSelectSlot();     break;
            case eProcess.SELECT_SKILL:     ChangeDispSelectSkill();    break;
            case eProcess.EXPLAIN_SKILL:    ChangeDispExplainSkill();   break;
        }
    }

    //! スロット選択表示に再セットアップする
    public void ChangeDispSelectSlot()
    {
        // GetUserTotalSkillAttack runs before anything is drawn, so the power numbers and gauge at
        // the end of this method reflect the current equipment.
        GetUserTotalSkillAttack();

        // Icon
        for( int index = 0 ; index <= 2 ; ++index )
        {
            // An empty slot (id 0 or below) is drawn as skill id 1, so there is always data to
            // read the attribute icon from.
            SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( (m_SelectItem[index] <= 0) ? 1 : m_SelectItem[index] );
            m_Icon[index].ChangeDisp( (int) data.AttackAttribute );
        }

        // Font
        for( int ii = 0; ii < 5; ++ii )
        {
            m_SelectSlotName[ii].SetVisible( true );
        }
        for (int index = 0 ; index <= 2 ; ++index )
        {
            Debug.Log(m_SelectItem[index]);
            int skillId = (m_SelectItem[index] <= 0) ? 1 : m_SelectItem[index];
            SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( skillId );
            int useCount = data.DefaultCount + data.BaseAddCount;
            string addCount = (data.AddCount >= 1) ? "＋" + data.AddCount : string.Empty;

            // Discipline is padded to three characters for column alignment. A negative discipline
            // prints nothing.
            string discipline = (data.Discipline >= 0) ? data.Discipline.ToString().PadRight( 3, ' ' ) : string.Empty;

            int damage = (int) GetDamage( skillId , -1 );

            // Under regulation, a discipline above the cap is shown as the cap value instead. This
            // is the same clamp ChangeDispUserTotalPowerUpRate applies when computing the bonus.
            if( m_TypeDisciplineMax >= 0 && data.Discipline > m_TypeDisciplineMax )
            {
                discipline = ( m_TypeDisciplineMax >= 0 ) ? m_TypeDisciplineMax.ToString().PadRight( 3, ' ' ) : string.Empty;
            }

            // The displayed use count is limited by the smallest of three caps: the overall count,
            // the skill's attribute cap and its level cap.
            int minCount = m_TypeMaxSkillCount;
            minCount = (minCount < m_TypeMaxSkillAttributeCount[(int)data.AttackAttribute]) ? minCount : m_TypeMaxSkillAttributeCount[(int)data.AttackAttribute];
            minCount = (minCount < m_TypeMaxSkillLevelCount[data.SkillRange]) ? minCount : m_TypeMaxSkillLevelCount[data.SkillRange];
            // Example: DefaultCount 3 plus BaseAddCount 1 gives 4, and AddCount is 2. With a cap
            // of 5, 4 plus 2 exceeds it, so the text becomes "4＋1". With a cap of 3, the count is
            // cut to "3" and the plus part is dropped.
            if( useCount + data.AddCount > minCount )
            {
                if( useCount >= minCount)
                {
                    useCount = minCount;
                    addCount = string.Empty;
                }
                else
                {
                    int addNum = minCount - useCount;
                    addCount = "＋" + addNum;
                }
            }

            string damageString = damage.ToString().PadRight( 3, ' ' );

            string skillExplain = MonoSingleton<ProgramTextMan>.instance.GetText(
                ProgramTextMan.eTarget.TSE_PARAM_SKILL_LEVEL_AND_DAMAGE,
                data.SkillRange,
                damageString );

            string skillDiscipline = MonoSingleton<ProgramTextMan>.instance.GetText(
                ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING,
                discipline );

            string skillUseCount = MonoSingleton<ProgramTextMan>.instance.GetText(
                ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING,
                useCount + addCount );

            m_SelectSlotName[index].SetText( data.SkillName );
            m_SelectSlotExplain[index].SetText( skillExplain );
            m_SelectSlotExplainDiscipline[index].SetText( skillDiscipline );
            m_SelectSlotExplainCount[index].SetText( skillUseCount );
        }
        // Slot 3 holds the performance. As with skills, an id of 0 or below falls back to id 1.
        for( int index = 3 ; index <= 3 ; ++index )
        {
            int performanceId = ( m_SelectItem[index] <= 0) ? 1 : m_SelectItem[index];
            PerformanceInfoData data = MonoSingleton<PerformanceInfo>.instance.GetData( performanceId );
            m_SelectSlotName[index].SetText( data.m_Name );
        }
        for( int index = 4 ; index <= 4 ; ++index )
        {
            // Voice ids fall back to 0 rather than 1, so a voice id of 0 is looked up as a real
            // entry.
            int voiceId = ( m_SelectItem[index] < 0 ) ? 0 : m_SelectItem[index];
            VoiceInfoData data = MonoSingleton<VoiceInfo>.instance.GetData( voiceId );
            m_SelectSlotName[index].SetText( data.m_Name );
            m_SelectSlotExplain[index].SetText( data.m_Serif );
            m_SelectSlotExplain[index].SetText( string.Empty );
        }

        // Number
        m_Number[3].ChangeDisp( m_AddPower );
        m_Number[1].ChangeDisp( m_TotalPower );
        m_Number[2].ChangeDisp( m_RegulationMaxPower );

        // Gauge
        m_GaugeMeter[0].ChangeDisp( m_EquipPower, -1.0f );
    }
    
    //! 所持スキル選択表示に再セットアップする
    public void ChangeDispSelectSkill()
    {
        int itemWindowIndex = 0;//スキルアイテムウィンドウ
        // Reloading makes the skill item window redraw its entries from current data.
        m_ItemWindow[itemWindowIndex].Reload();

    }

    //! 所持パフォーマンス選択表示に再セットアップする
    public void ChangeDispSelectPerformance()
    {
        int itemWindowIndex = 1;//パフォーマンスアイテムウィンドウ
        m_ItemWindow[itemWindowIndex].Reload();
    }

    //! 所持ボイス選択表示に再セットアップする
    public void ChangeDispSelectVoice()
    {
        int itemWindowIndex = 2;//ボイスアイテムウィンドウ
        m_ItemWindow[itemWindowIndex].Reload();
    }
    
    //! スキルない容確認表示に再セットアップする
    public void ChangeDispExplainSkill()
    {
        // Draws the detail view for the skill held in m_TempSelectItem. A missing SkillInfo entry
        // is allowed, and each field falls back to a placeholder such as "DisableData".
        int skill_id = m_TempSelectItem;
        SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( skill_id );
        MenuServerDataMan.ShopItemParam param = MenuServerDataMan.GetComponent().GetShopItemSkillData( skill_id );
        // Skill ownership comes from SkillInfoData.HaveFlag. The performance and voice views ask
        // MenuServerDataMan instead.
        bool has_flag = ( data != null ) ? data.HaveFlag : false;
        bool not_have_flag = has_flag ? false : true;

        // 持っていない場合のマーク表示
        m_Sprite[13].SetVisible( not_have_flag );
        m_Sprite[14].SetVisible( not_have_flag );

        // Button
        if( has_flag )
        {
            // 所持中
            m_Button[10].SetDisable( false , false );
            // When the skill is owned, buttons 10, 12 and 13 are enabled and the purchase button
            // 11 is disabled. Button 13 is also disabled when the skill has no BaseAddCount or is
            // not on sale.
            m_Button[11].SetDisable( true , false );
            m_Button[12].SetDisable( false , false );
            m_Button[13].SetDisable( false , false );
            if( data == null || data.BaseAddCount <= 0 || ( data.IsSale == false ) )
            {
                m_Button[13].SetDisable( true , false );
            }
        } else {
            // 未購入
            m_Button[10].SetDisable( true , false );
            m_Button[11].SetDisable( false , false );
            m_Button[12].SetDisable( true , false );
            m_Button[13].SetDisable( true , false );
        }
        // 達人
        int enhance = (data != null) ? data.MaxEnhanceLevel : 0;
        // Number 14 shows the skill's MaxEnhanceLevel, or 0 when there is no data.
        m_Number[14].ChangeDisp( enhance );
        m_Number[14].SetVisible( true );

        // Font
        for( int ii = 0; ii < 9; ++ii )
        {
            // Fields 5 and 6 hold the money and gold prices. They are skipped here and shown
            // further down only when the skill is not owned.
            if( ii == 5 || ii == 6 )
            {
                continue;
            }
            m_SkillExplain[ii].SetVisible( true );
        }
        m_SkillExplain[5].SetVisible( not_have_flag );
        m_SkillExplain[6].SetVisible( not_have_flag );

        string skill_name = (data != null) ? data.SkillName : "DisableData";
        int damage = (data != null) ? data.Damage : 1;
        int discipline = (data != null) ? data.Discipline : 0;
        int max_enhance_level = (data != null) ? data.MaxEnhanceLevel : 0;
        int default_count = (data != null) ? data.DefaultCount : 1;
        int base_add_count = (data != null) ? data.BaseAddCount : 0;
        int use_count = default_count + base_add_count;
        string add_count = ( data != null && data.AddCount >= 1 ) ? "＋" + data.AddCount : string.Empty;
        // A missing shop entry gives -1. That counts as "no price" in the checks below, just as 0
        // does.
        int buy_money = (param != null) ? param.m_Money : -1;
        int buy_gold = (param != null) ? param.m_Gold : -1;

        // A discipline that has reached MaxEnhanceLevel is shown as a red "MAX" rich-text tag.
        // With no data, both values are 0, so the view also shows MAX.
        string discipline_show = ( discipline >= max_enhance_level ) ? "<color=#ff2222ff>MAX</color>" : discipline.ToString();
        // 各文字列連結
        string skill_level = MonoSingleton<ProgramTextMan>.instance.GetText(
            ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL,
            (data != null) ? data.SkillRange : 0 );

        string skill_damage = MonoSingleton<ProgramTextMan>.instance.GetText(
            ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE,
            damage );

        string skill_discipline = MonoSingleton<ProgramTextMan>.instance.GetText(
            ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING,
            discipline_show );
        
        string skill_use_count = MonoSingleton<ProgramTextMan>.instance.GetText(
            ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING,
            use_count + add_count );

        // Prices of 0 or below, including the -1 for a missing shop entry, are shown as "----".
        string bay_money = (buy_money > 0) ? buy_money.ToString() : "----";
        string bay_gold = (buy_gold > 0) ? buy_gold.ToString() : "----";

        m_SkillExplain[0].SetText( skill_name );
        m_SkillExplain[1].SetText( skill_level );
        m_SkillExplain[2].SetText( skill_damage );
        m_SkillExplain[3].SetText( skill_discipline );
        m_SkillExplain[4].SetText( skill_use_count );
        m_SkillExplain[5].SetText( bay_money );
        m_SkillExplain[6].SetText( bay_gold );

        // 説明文表示
        const int LONG_SKILL_TITLE_CHAR_NUM = 16;    // スキル名がこの文字数を超えていたら縮小表示する
        // Names longer than 16 characters are squeezed horizontally. For example, 20 characters
        // gives 1 - 4 × 0.035 = 0.86 on the x scale. Very long names keep shrinking, because no
        // lower bound is applied here.
        if(skill_name.Length <= LONG_SKILL_TITLE_CHAR_NUM) {
            m_SkillExplain[0].transform.localScale = Vector3.one;
        }
        else {
            const float LONG_NAME_CHAR_SIZE_RATE = 0.035f;
            float rate = 1f - ((skill_name.Length - LONG_SKILL_TITLE_CHAR_NUM) * LONG_NAME_CHAR_SIZE_RATE);
            m_SkillExplain[0].transform.localScale = new Vector3(rate, 1f, 1f);
        }

        string skill_comment = (data != null) ? data.SkillComment : "DisableData";
        int text_length = skill_comment.Length;
        int text_num = TEXT_LINE_CHANGE_NUM;    // 書き出すテキストの文字数
        // Newlines are inserted every TEXT_LINE_CHANGE_NUM characters, working from the last break
        // backwards so that each insert does not shift the positions still to come. With a width
        // of 10 and 25 characters, breaks go in at 20 and then at 10. A length that is an exact
        // multiple also gets a break at the very end.
        for(int ii = text_length / text_num; ii > 0; --ii)
        {
            skill_comment = skill_comment.Insert(text_num * ii, "\n");
        }
        m_SkillExplain[7].SetText( skill_comment );
        // The wrapped comment is stored in field 7 but left hidden.
        m_SkillExplain[7].SetVisible( false );

        // The "how to obtain" line in field 8 appears only for an item that is not owned and has
        // neither a positive money nor a positive gold price. Its text is the SalesType means
        // wrapped in parentheses.
        if( has_flag == true || buy_money > 0 || buy_gold > 0 )
        {
            m_SkillExplain[8].SetVisible( false );
            m_SkillExplain[8].SetText( string.Empty );
        }
        else
        {
            int sales_type = ( data != null ) ? data.SalesType : 0;
            string sales_type_str = MenuCommon.GetItemMeansText( (MenuServerDataMan.eItemMeans) sales_type );
            sales_type_str = "(" + sales_type_str + ")";
            m_SkillExplain[8].SetVisible( true );
            m_SkillExplain[8].SetText( sales_type_str );
        }

        int item_window_index = 0;
        // The skill list is reloaded too, so the detail view and the list stay in step.
        m_ItemWindow[item_window_index].Reload();
    }

    //! パフォーマンス説明表示に再セットアップする
    public void ChangeDispExplainPerformance()
    {
        // Works like ChangeDispExplainSkill for performances, using sprites 18 and 19, buttons 17
        // to 19 and the four m_PerformanceExplain fields. Ownership comes from MenuServerDataMan.
        int performance_id = m_TempSelectItem;
        bool has_flag = MenuServerDataMan.GetComponent().IsHavePerformance( performance_id );
        PerformanceInfoData data = MonoSingleton<PerformanceInfo>.instance.GetData( performance_id );
        MenuServerDataMan.ShopItemParam param = MenuServerDataMan.GetComponent().GetShopItemPerformanceData( performance_id );
        bool not_have_flag = has_flag ? false : true;

        // 持っていない場合のマーク表示
        m_Sprite[18].SetVisible( not_have_flag );
        m_Sprite[19].SetVisible( not_have_flag );

        // Button
        if( has_flag )
        {
            // 所持中
            m_Button[17].SetDisable( false , false );
            // When the performance is owned, button 18 is the only one disabled. When it is not
            // owned, button 18 is the only one enabled.
            m_Button[18].SetDisable( true , false );
            m_Button[19].SetDisable( false , false );
        } else {
            // 未購入
            m_Button[17].SetDisable( true , false );
            m_Button[18].SetDisable( false , false );
            m_Button[19].SetDisable( true , false );
        }

        // Font
        for( int ii = 0; ii < 4; ++ii )
        {
            if( ii == 1 || ii == 2 )
            {
                continue;
            }
            m_PerformanceExplain[ii].SetVisible( true );
        }
        // Fields 1 and 2 are the money and gold prices and, as in the skill view, are visible only
        // when the item is not owned.
        m_PerformanceExplain[1].SetVisible( not_have_flag );
        m_PerformanceExplain[2].SetVisible( not_have_flag );

        string name = ( data != null ) ? data.m_Name : "DisableData";
        int buy_money = ( param != null ) ? param.m_Money : -1;
        int buy_gold = ( param != null ) ? param.m_Gold : -1;
        string bay_money = ( buy_money > 0 ) ? buy_money.ToString() : "----";
        string bay_gold = ( buy_gold > 0 ) ? buy_gold.ToString() : "----";
        m_PerformanceExplain[0].SetText( name );
        m_PerformanceExplain[1].SetText( bay_money );
        m_PerformanceExplain[2].SetText( bay_gold );

        // The sales-means text goes in field 3 under the same rule as the skill view: shown only
        // when the item is not owned and has no positive price.
        if( has_flag == true || buy_money > 0 || buy_gold > 0 )
        {
            m_PerformanceExplain[3].SetVisible( false );
            m_PerformanceExplain[3].SetText( string.Empty );
        }
        else
        {
            int sales_type = ( data != null ) ? data.m_SalesType : 0;
            string sales_type_str = MenuCommon.GetItemMeansText( (MenuServerDataMan.eItemMeans) sales_type );
            sales_type_str = "(" + sales_type_str + ")";
            m_PerformanceExplain[3].SetVisible( true );
            m_PerformanceExplain[3].SetText( sales_type_str );
        }

        int item_window_index = 1;
        m_ItemWindow[item_window_index].Reload();
    }

    //! ボイス説明表示に再セットアップする
    public void ChangeDispExplainVoice()
    {
        // Works like the performance view for voices, using sprites 24 and 25, buttons 27 to 29
        // and five m_VoiceExplain fields. Field 3 carries the voice's serif but is kept hidden.
        int voice_id = m_TempSelectItem;
        bool has_flag = MenuServerDataMan.GetComponent().IsHaveVoice( voice_id );
        VoiceInfoData data = MonoSingleton<VoiceInfo>.instance.GetData( voice_id );
        MenuServerDataMan.ShopItemParam param = MenuServerDataMan.GetComponent().GetShopItemVoiceData( voice_id );
        bool not_have_flag = has_flag ? false : true;

        // 持っていない場合のマーク表示
        m_Sprite[24].SetVisible( not_have_flag );
        m_Sprite[25].SetVisible( not_have_flag );

        // Button
        if( has_flag )
        {
            // 所持中
            m_Button[27].SetDisable( false , false );
            m_Button[28].SetDisable( true , false );
            m_Button[29].SetDisable( false , false );
        } else {
            // 未購入
            m_Button[27].SetDisable( true , false );
            m_Button[28].SetDisable( false , false );
            m_Button[29].SetDisable( true , false );
        }

        // Font
        for( int ii = 0; ii < 5; ++ii )
        {
            if( ii == 1 || ii == 2 )
            {
                continue;
            }
            m_VoiceExplain[ii].SetVisible( true );
        }
        m_VoiceExplain[1].SetVisible( not_have_flag );
        m_VoiceExplain[2].SetVisible( not_have_flag );

        string name = ( data != null ) ? data.m_Name : "DisableData";
        string serif = ( data != null ) ? data.m_Serif : "DisableData";
        int buy_money = ( param != null ) ? param.m_Money : -1;
        int buy_gold = ( param != null ) ? param.m_Gold : -1;
        string bay_money = ( buy_money > 0 ) ? buy_money.ToString() : "----";
        string bay_gold = ( buy_gold > 0 ) ? buy_gold.ToString() : "----";
        m_VoiceExplain[0].SetText( name );
        m_VoiceExplain[1].SetText( bay_money );
        m_VoiceExplain[2].SetText( bay_gold );
        m_VoiceExplain[3].SetText( serif );
        m_VoiceExplain[3].SetVisible( false );

        // Field 4 receives the sales-means text under the same not-owned, no-price rule.
        if( has_flag == true || buy_money > 0 || buy_gold > 0 )
        {
            m_VoiceExplain[4].SetVisible( false );
            m_VoiceExplain[4].SetText( string.Empty );
        }
        else
        {
            int sales_type = ( data != null ) ? data.m_SalesType : 0;
            string sales_type_str = MenuCommon.GetItemMeansText( (MenuServerDataMan.eItemMeans) sales_type );
            sales_type_str = "(" + sales_type_str + ")";
            m_VoiceExplain[4].SetVisible( true );
            m_VoiceExplain[4].SetText( sales_type_str );
        }

        int item_window_index = 2;
        m_ItemWindow[item_window_index].Reload();
    }

    /// <summary>
    /// Computes the power-up breakdown for a candidate skill and draws it. skillID 0 or below
    /// resets the combo and total values. The id is stored in m_LastTotalCalcSkillID so that
    /// SetDispUserPowerUpRate can recompute it later.
    /// </summary>
    private void ChangeDispUserTotalPowerUpRate( int skillID )
    {
        bool combo_disp_flag = false;

        if(skillID <= 0)
        {
            m_CompleteCombo = false;
            m_ComboID = 0;
            m_PowerUpTotal = 0;
        }
        else
        {
            // 威力上昇率表示
            // 合計算出
            SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( skillID );
            float total = GetDamage( skillID , -1 );
            // The total gain is the computed damage minus the skill's base Damage. For example,
            // GetDamage 130 with a base of 100 gives 30.
            m_PowerUpTotal = (int)total - data.Damage;

            // 合計計算の時なのでスロットが一つ違うところを反映する
            int skill_id_1 = (m_SelectSlot == 0) ? skillID : m_SelectItem[0];
            int skill_id_2 = (m_SelectSlot == 1) ? skillID : m_SelectItem[1];
            int skill_id_3 = (m_SelectSlot == 2) ? skillID : m_SelectItem[2];
            
            // パフォーマンスとボイスの補正は0にできない
            int performanceId = MonoSingleton<UserData>.instance.Performance;
            int voiceId = MonoSingleton<UserData>.instance.VoiceNumber;
            // 特殊パーツにスペシャルコンボ入っているか
            SpecialPartsData specialPartsData = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataMulti(
                MonoSingleton<UserData>.instance.GetEditPartsParamId(), SpecialPartsBonusData.BonusKind.ATTACK,
                skill_id_1, skill_id_2, skill_id_3, performanceId, voiceId );
            if( specialPartsData != null )
            {
                // パーツによるコンボ加算有
                m_CompleteCombo = true;
                m_ComboID = specialPartsData.m_ComboID;
                m_PowerUpCombo = specialPartsData.m_UpData.m_SkillAttack;
                // コンボ表示仕様が変わりました
                // コンボが成立するのがスキル起因ならアイコンを表示する
                combo_disp_flag = specialPartsData.m_UpData.IsContainSkill( skillID );
            }
            else
            {
                // パーツによるコンボ加算無し
                m_CompleteCombo = false;
                m_ComboID = 0;
                m_PowerUpCombo = 0;
            }

            // 属性倍率
            m_SelectSkillType = (int)data.AttackAttribute;
            float styleskillrate = BattleConst.GetStyleSkillRate( MonoSingleton<UserData>.instance.Style, m_SelectSkillType );
            // The style multiplier is turned into a whole percent, rounding half up. For example,
            // 0.875 gives 875, the last digit 5 adds 10 to make 885, dividing by 10 gives 88, and
            // subtracting 100 gives -12. A multiplier of 1.25 gives 25.
            int rate = (int)(styleskillrate * 1000.0f);
            rate += (rate % 10 >= 5) ? 10 : 0;
            rate = rate / 10;
            int attribute_rate = rate - 100;
            m_PowerUpSkillType = attribute_rate;

            // 個性ボーナス
            int skill_discipline = data.Discipline;
            // Under regulation the discipline is clamped to the cap. The bonus shown is the
            // clamped discipline multiplied by BattleConst.m_SkillDisciplineUp_Num.
            skill_discipline = ( m_TypeDisciplineMax >= 0 && skill_discipline > m_TypeDisciplineMax ) ? m_TypeDisciplineMax : skill_discipline;
            m_PowerUpDiscipline = skill_discipline;
            m_PowerUpDisciplineUp = m_PowerUpDiscipline * BattleConst.m_SkillDisciplineUp_Num;

        }

        m_Sprite[8].SetVisible( combo_disp_flag );
        m_Sprite[9].SetVisible( combo_disp_flag );
        m_Number[11].SetVisible( combo_disp_flag );
        m_Number[4].ChangeDisp( m_PowerUpTotal );
        m_Number[11].ChangeDisp( m_PowerUpCombo );
        m_Number[9].ChangeDisp( m_PowerUpDiscipline );
        m_Number[10].ChangeDisp( m_PowerUpDisciplineUp );
        m_Number[8].ChangeDisp( m_PowerUpSkillType );

        // 各種増減値
        int icon_change_value_5 = 5;

        bool is_valid_icon_change_5 = false;
        int icon_change_5 = ( m_PowerUpTotal >= 0 ) ? 0 : 1;
        m_Icon[icon_change_value_5].ChangeDisp( icon_change_5 );
        m_Icon[icon_change_value_5].SetVisible( is_valid_icon_change_5 );

        //　属性補正はアイコン表示仕様が変わった。属性はいつも保管されているので常に表示する
        int icon_change_value_4 = 4;
        // The attribute icon is shown whenever a skill type has been set (0 or more), and the type
        // selects which icon frame is drawn.
        bool is_valid_icon_change_4 = (m_SelectSkillType >= 0) ? true : false;
        int icon_change_4 = (m_SelectSkillType >= 0) ? m_SelectSkillType : 0;
        m_Icon[icon_change_value_4].ChangeDisp(icon_change_4);
        m_Icon[icon_change_value_4].SetVisible(is_valid_icon_change_4);

        m_LastTotalCalcSkillID = skillID;
    }

    //! レギュレーション制限を満たしているかの表示を行います。true で現在のレギュレーション制限を元に表示、false は表示なし
    public void SetDispSelectSkillRegulationLimit( bool visible, int[] skill )
    {
        // In NORMAL mode there is no limit to check, so the indicator is always hidden.
        if(m_Type == eType.NORMAL)
        {
            visible = false;
        }
        if( visible == true )
        {
            // Sprite
            for(int ii = 7; ii <= 7; ++ii)
            {
                m_Sprite[ii].gameObject.SetActive(true);
            }

            // Number
            int total_power = 0;
            // Adds up GetDamage for the first three entries of skill, so the caller must pass at
            // least three ids. If the sum is over m_RegulationMaxPower, the total number switches
            // to its animated state.
            for(int ii = 0; ii < 3; ++ii)
            {
                float conbine_damage = GetDamage(skill[ii], -1);
                total_power += (int)conbine_damage;
            }
            int power_index = 12;
            m_Number[power_index].SetVisible( visible );
            m_Number[power_index].ChangeDisp( total_power );
            bool is_over = (total_power > m_RegulationMaxPower) ? true : false;
            m_Number[power_index].SetAnime(is_over);
            int lim_index = 13;
            // The limit number is hidden when the regulation power is 0 or below, which is the
            // case InitDisp sets when regulation is off.
            visible &= (m_RegulationMaxPower > 0) ? true : false;   // 威力が０以下の場合は上限を表示しない
            m_Number[lim_index].SetVisible( visible );
            m_Number[lim_index].ChangeDisp( m_RegulationMaxPower );
            return;
        }

        // Sprite
        for(int ii = 7; ii <= 7; ++ii)
        {
            m_Sprite[ii].gameObject.SetActive(false);
        }

        // Number
        for(int ii = 12; ii <= 13; ++ii)
        {
            m_Number[ii].SetVisible( false );
        }
    }

    //! ユーザーの威力アップ率を表示を行います。　第二引数を true　にすると外部（説明画面など）呼び出しの時のみ有効化する。FALSE なら無条件呼び出し
    public void SetDispUserPowerUpRate( bool visible, bool outCall = false )
    {
        // When called from outside with visible true, the slot-selection process gets a full slot
        // redraw instead. Processes outside the skill list, skill detail, sort and sell-confirm
        // views have the panel hidden.
        if(outCall && visible == true)
        {
            // outcall = true はここに来るし、outcall = false　の処理を実行してはならない
            if(m_Process == eProcess.SELECT_SLOT)
            {
                ChangeDispSelectSlot();
                return;
            }
            
            // パーツ側からの強制的な表示切り替えはSELECT_SLOT 以外の場合は即座に非表示にする
            if( m_Process != eProcess.SELECT_SKILL
                && m_Process != eProcess.EXPLAIN_SKILL 
                && m_Process != eProcess.SORT_SKILL
                && m_Process != eProcess.CONFIRM_SELL_SKILL)
            {
                visible = false;
            }
        }

        if( visible == true )
        {
            // 威力上昇率表示
            GetUserDataCondition();

            // Number
            for(int ii = 4; ii <= 10; ++ii)
            {
                if(ii == 9)
                {
                    continue;
                }
                m_Number[ii].SetVisible( true );
            }
            m_Number[5].ChangeDisp( m_PowerUpParts );
            m_Number[6].ChangeDisp( m_PowerUpLevel );
            m_Number[7].ChangeDisp( m_PowerUpCondition );
            m_Number[8].ChangeDisp( m_PowerUpSkillType );
            m_Number[9].ChangeDisp( m_PowerUpDiscipline );
            m_Number[10].ChangeDisp( m_PowerUpDisciplineUp );

            // 各種増減値
            int icon_change_value_4 = 4;
            bool is_valid_icon_change_4 = ( m_SelectSkillType >= 0 ) ? true : false;
            int icon_chage_4 = ( m_SelectSkillType >= 0 ) ? m_SelectSkillType : 0;
            m_Icon[icon_change_value_4].ChangeDisp( icon_chage_4 );
            m_Icon[icon_change_value_4].SetVisible( is_valid_icon_change_4 );

            // Icons 6 to 8 have their frame chosen by the sign of their value (0 when 0 or above,
            // 1 when below) and are hidden afterwards.
            int icon_change_value_6 = 6;
            bool is_valid_icon_change_6 = ( m_PowerUpParts != 0 ) ? true : false;
            int icon_change_6 = ( m_PowerUpParts >= 0 ) ? 0 : 1;
            is_valid_icon_change_6 = false;
            m_Icon[icon_change_value_6].ChangeDisp( icon_change_6 );
            m_Icon[icon_change_value_6].SetVisible( is_valid_icon_change_6 );

            int icon_change_value_7 = 7;
            bool is_valid_icon_change_7 = ( m_PowerUpLevel != 0 ) ? true : false;
            int icon_change_7 = ( m_PowerUpLevel >= 0 ) ? 0 : 1;
            is_valid_icon_change_7 = false;
            m_Icon[icon_change_value_7].ChangeDisp( icon_change_7 );
            m_Icon[icon_change_value_7].SetVisible( is_valid_icon_change_7 );

            int icon_change_value_8 = 8;
            bool is_valid_icon_change_8 = ( m_PowerUpCondition != 0 ) ? true : false;
            int icon_change_8 = ( m_PowerUpCondition >= 0 ) ? 0 : 1;
            is_valid_icon_change_8 = false;
            m_Icon[icon_change_value_8].ChangeDisp( icon_change_8 );
            m_Icon[icon_change_value_8].SetVisible( is_valid_icon_change_8 );

            // OutCallの場合は合計を計算する
            if(outCall == true)
            {
                // When called from outside, the breakdown is recomputed for the last candidate
                // skill and number 3 shows its damage. It shows 1 when no candidate skill has been
                // recorded.
                ChangeDispUserTotalPowerUpRate( m_LastTotalCalcSkillID );
                int total_power = (m_LastTotalCalcSkillID >= 1) ? (int)GetDamage( m_LastTotalCalcSkillID, -1 ) : 1;
                m_Number[3].ChangeDisp( total_power );
            }
            return;
        }

        // Number
        for(int ii = 4; ii <= 11; ++ii)
        {
            m_Number[ii].SetVisible( false );
        }

        for(int ii = 5; ii <= 8; ++ii)
        {
            m_Icon[ii].SetVisible( false );
        }
    }

    /// <summary>
    /// Opens the purchase confirmation for a skill, performance or voice. The slot and item id are
    /// stored before the slot view is cleared and the window opens, because the window and later
    /// updates read m_TempSelectItem. m_Process is switched last, so UpdateInput dispatches to the
    /// matching confirm handler. Any other mode clears the slot view and leaves the process
    /// unchanged.
    /// </summary>
    public void StartDispConfirmBuy( WindowConfirmSkill.eMode mode, int slot, int id )
    {
        m_SelectSlot = slot;
        m_TempSelectItem = id;
        ClearDrawSelectSlot();
        if( mode == WindowConfirmSkill.eMode.SKILL )
        {
            SetDrawSelectSkill( true );
            SetDrawExplainSkill( false );
            m_WindowConfirmSkill.Open( WindowConfirmSkill.eMode.SKILL, m_TempSelectItem, false );
            m_Process = eProcess.CONFIRM_BUY_SKILL;
        } else if( mode == WindowConfirmSkill.eMode.PERFORMANCE ){
            SetDrawSelectPerformance( true );
            SetDrawExplainPerformance( false );
            m_WindowConfirmSkill.Open( WindowConfirmSkill.eMode.PERFORMANCE, m_TempSelectItem, false );
            m_Process = eProcess.CONFIRM_BUY_PERFORMANCE;
        } else if( mode == WindowConfirmSkill.eMode.VOICE ){
            SetDrawSelectVoice( true );
            SetDrawExplainVoice( false );
            m_WindowConfirmSkill.Open( WindowConfirmSkill.eMode.VOICE, m_TempSelectItem, false );
            m_Process = eProcess.CONFIRM_BUY_VOICE;
        }
    }

#endregion
}
