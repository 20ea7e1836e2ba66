/*
 * Builds and tears down the screens of a skill, performance and voice editing tab, and turns user
 * and master data into the lists and power numbers those screens show. Each SetDraw method fills
 * in one screen and sets m_Process to that screen, and the matching ClearDraw method hides the
 * same enum ranges of sprites, buttons and texts. Shared fields carry data between steps:
 * m_SelectItem holds the three deck skills, the performance and the voice; m_TempSelectItem holds
 * the item being viewed; m_ComboID and m_CompleteCombo link SetDispCombo to the combo icon input.
 * The message window is a small state machine: OpenMessage and CloseMessage only queue requests,
 * and UpdateMessage acts on them each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Ionic.Zip;
using ProductName.DataManager;

public partial class TabSkillEdit : MonoBehaviour
{
    // 解説ボイス表示.
    private void SetDrawExplainVoice( bool changeProcess = false )
    {
        // The voice being explained is whatever ID was last put in m_TempSelectItem; ownership,
        // master data and shop entry are all looked up from that one ID.
        int voiceID = m_TempSelectItem;

        bool have_voice = MenuServerDataMan.GetComponent().IsHaveVoice( voiceID );
        VoiceInfoData voice_data = MonoSingleton<VoiceInfo>.instance.GetData( voiceID );
        MenuServerDataMan.ShopItemParam sale_item = MenuServerDataMan.GetComponent().GetShopItemVoiceData( voiceID );

        // Cost sprites and price texts are shown only for voices the user does not own yet.
        bool enable_buy = (have_voice == false) ? true : false;

        // m_EnableBuy is rebuilt from scratch: it becomes true if the user can afford at least one
        // of the positive prices. For example, a price of 0 money and 50 gold with 40 special
        // money leaves it false. A null shop entry leaves it false.
        m_EnableBuy = false;

        if ( sale_item != null )
        {
            if ( sale_item.m_Money > 0 )
            {
                m_EnableBuy |= (MonoSingleton<UserData>.instance.GameMoney >= sale_item.m_Money ? true : false);
            }

            if ( sale_item.m_Gold > 0 )
            {
                m_EnableBuy |= (MonoSingleton<UserData>.instance.SpecialMoney >= sale_item.m_Gold ? true : false);
            }
        }

        // スプライトの描画を開始.
        for ( int i = (int)eSprite.EXPLAIN_VOICE_BACK ; i <= (int)eSprite.EXPLAIN_VOICE_TEXT_BACK ; i++ ) {
            m_Sprite[i].gameObject.SetActive( true );
        }
        m_Sprite[(int)eSprite.EXPLAIN_VOICE_GET_COST_EACH].SetVisible( enable_buy );
        m_Sprite[(int)eSprite.EXPLAIN_VOICE_GET_COST_TOTAL].SetVisible( enable_buy );
        // A shop entry flagged as not buyable hides the cost sprites even for an unowned voice,
        // overriding the visibility set just above.
        if(sale_item != null && sale_item.m_EnableBuy == false){
            m_Sprite[(int)eSprite.EXPLAIN_VOICE_GET_COST_EACH].SetVisible( false );
            m_Sprite[(int)eSprite.EXPLAIN_VOICE_GET_COST_TOTAL].SetVisible( false );
        }

        // アニメの開始.
        if ( changeProcess == true && m_ProcessPlayAnimeStart == true ) {

            // The range starts and ends at EXPLAIN_VOICE_BACK, so only the back sprite plays its
            // opening animation, and only when the caller asked for a process change and
            // m_ProcessPlayAnimeStart is set.
            for ( int i = (int)eSprite.EXPLAIN_VOICE_BACK ; i <= (int)eSprite.EXPLAIN_VOICE_BACK ; i++ ) {
                m_Sprite[i].AnimPlay( 0 );
                m_Sprite[i].AnimSample();
            }
        }

        // パフォーマンスの表示.
        int perform_id = MenuCommon.GetCharacterVoiceID( voiceID );
        // The voice ID is converted with GetCharacterVoiceID before the combo check, because
        // SetDispCombo compares against that converted ID along with the current performance and
        // the three deck skills.
        SetDispCombo( MonoSingleton<UserData>.instance.Performance, perform_id, -1 );


        // ボタンの描画を開始.
        for ( int i = (int)eButton.ExplainVoice_Back ; i <= (int)eButton.VoiceEquipment ; i++ ) {
            m_Button[i].gameObject.SetActive( true );
        }

        // ボタンのdisable指定.
        if ( have_voice == true )
        {
            // An owned voice can always be decided but never bought again.
            m_Button[(int)eButton.EXPLAIN_VOICE_DECIDE].SetDisable( false );
            m_Button[(int)eButton.EXPLAIN_VOICE_BUY].SetDisable( true );
        }
        else
        {
            if ( sale_item != null )
            {
                // An unowned voice with any positive price can be decided; the buy button follows
                // the shop's own m_EnableBuy flag and not the user's funds. When there is no shop
                // entry at all, both buttons keep whatever disable state they had before.
                if ( sale_item.m_Money > 0 || sale_item.m_Gold > 0 )
                {
                    m_Button[(int)eButton.EXPLAIN_VOICE_DECIDE].SetDisable( false );

                    if ( sale_item.m_EnableBuy == false ) {
                        m_Button[(int)eButton.EXPLAIN_VOICE_BUY].SetDisable( true );
                    }
                    else {
                        m_Button[(int)eButton.EXPLAIN_VOICE_BUY].SetDisable( false );
                    }
                }
                else
                {
                    m_Button[(int)eButton.EXPLAIN_VOICE_DECIDE].SetDisable( true );
                    m_Button[(int)eButton.EXPLAIN_VOICE_BUY].SetDisable( true );
                }
            }
        }

        // 習熟要件.
        int[] disciplines = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataIDListForItemID( MenuServerDataMan.eItemKind.VOICE, voice_data.m_VoiceID );
        // A null requirement list counts as zero requirements, so every rank slot below is drawn
        // empty.
        int disciplines_max = (disciplines != null) ? disciplines.Length : 0;

        // Only the first LEVEL_MAX requirement IDs are used; any extra ones are dropped.
        if ( disciplines_max > TypeSkillState.LEVEL_MAX ) { disciplines_max = TypeSkillState.LEVEL_MAX; }

        // Clearing all slots first keeps entries from a previously viewed voice from showing
        // through when this voice has fewer requirements.
        for ( int i = 0 ;i < TypeSkillState.LEVEL_MAX;i++ ) {
            m_SelectCompIDList[i] = 0;
        }

        m_SelectCompID = 0;
        m_SelectCompIndex = 0;

        // Requirements are packed against the end of m_SelectCompIDList. For example, with a
        // LEVEL_MAX of 5 and three requirements, j = 0 writes slot 4 from element 2, j = 1 writes
        // slot 3 from element 1, and j = 2 writes slot 2 from element 0, leaving slots 0 and 1 at
        // 0.
        for ( int j = 0 ;j < disciplines_max;j++ ) {
            int drawIndex = (TypeSkillState.LEVEL_MAX - 1) - j;
            int compIndex = (disciplines_max - 1) - j;
            m_SelectCompIDList[drawIndex] = disciplines[compIndex];
        }

        // ランク表示.
        for ( int i = 0;i < TypeSkillState.LEVEL_MAX;i++ ) {

            // 絵.
            int ex_sprite_iconID = (int)eButton.EXPLAIN_VOICE_COMP_REFERENCE_EACH_0 + (TypeSkillState.LEVEL_MAX - 1) - i;

            // マーク.
            int ex_button_mark_markState = 0;

            // 必要な習熟を持っているか調べる.
            if ( i < disciplines_max ) {
                // This uses the same reversed index as the fill loop above, so button i shows the
                // requirement stored in m_SelectCompIDList at (LEVEL_MAX - 1) - i.
                int compIndex = (disciplines_max - 1) - i;
                SpecialPartsData spec_data = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataMulti( disciplines[compIndex] );
                ex_button_mark_markState = spec_data.m_MarkNo;
            }
            else {   // 空.
                ex_button_mark_markState = 0;
            }


            // A mark number of 0 hides the slot, whether the slot has no requirement or its parts
            // data has no mark.
            if ( ex_button_mark_markState > 0 ) {

                // アイコン表示用
                m_Button[ex_sprite_iconID].SetVisible( true );

                // マーク上の画像の変更
                string path = "Ui/Textures/Icon/new_mark";
                // The mark number picks the texture pair: the plain file for the inactive sprite
                // and the "_on" file for the active one.
                string markPass1 = "complete_button_" + ex_button_mark_markState + ".png";
                string markPass2 = "complete_button_" + ex_button_mark_markState + "_on" + ".png";
                m_Button[ex_sprite_iconID].GetInActiveSprite().ChangeSpriteTexture( path, markPass1, false );
                m_Button[ex_sprite_iconID].GetActiveSprite().ChangeSpriteTexture( path, markPass2, false );

                // Because i only rises, the last marked slot wins. m_SelectCompID and
                // m_SelectCompIndex end up holding the lowest-numbered marked requirement and its
                // slot, or stay 0 when nothing is marked.
                int compIndex = (disciplines_max - 1) - i;
                m_SelectCompID = disciplines[compIndex];
                m_SelectCompIndex = (TypeSkillState.LEVEL_MAX - 1) - i;
            }
            else {
                m_Button[ex_sprite_iconID].SetVisible( false );
            }
        }

        // The two price texts are skipped here so their visibility can follow the same buy rules
        // as the cost sprites below.
        for ( int i = 0 ;i < (int)eVoiceExplain.MAX;i++ )
        {
            if ( i == (int)eVoiceExplain.BUY_GAMEMONEY ||
                    i == (int)eVoiceExplain.BUY_PREMIUM )
                continue;

            m_VoiceExplain[i].SetVisible( true );
        }
        m_VoiceExplain[(int)eVoiceExplain.BUY_GAMEMONEY].SetVisible( enable_buy );
        m_VoiceExplain[(int)eVoiceExplain.BUY_PREMIUM].SetVisible( enable_buy );
        if(sale_item != null && sale_item.m_EnableBuy == false){
            m_VoiceExplain[(int)eVoiceExplain.BUY_GAMEMONEY].SetVisible( false );
            m_VoiceExplain[(int)eVoiceExplain.BUY_PREMIUM].SetVisible( false );
        }

        // テキスト表示.
        string voiceName = voice_data != null ? voice_data.m_Name : "DisableData";
        string voiceSerif = voice_data != null ? voice_data.m_Serif : "DisableData";
        // -1 marks "no shop entry", so both prices fall into the not-positive case and are shown
        // as dashes.
        int sale_item_Money = sale_item != null ? sale_item.m_Money : -1;
        int sale_item_gamemoeny = sale_item != null ? sale_item.m_Gold : -1;
        string Cost_Item_GameMoney = (sale_item_Money > 0) ? sale_item_Money.ToString() : "----";
        string Cost_Item_Gamemoney = (sale_item_gamemoeny > 0) ? sale_item_gamemoeny.ToString() : "----";

        m_VoiceExplain[(int)eVoiceExplain.NAME].SetText( voiceName );
        m_VoiceExplain[(int)eVoiceExplain.BUY_GAMEMONEY].SetText( Cost_Item_GameMoney );
        m_VoiceExplain[(int)eVoiceExplain.BUY_PREMIUM].SetText( Cost_Item_Gamemoney );
        m_VoiceExplain[(int)eVoiceExplain.SERIF].SetText( voiceSerif );
        m_VoiceExplain[(int)eVoiceExplain.SERIF].SetVisible( false );

        // The acquisition-method text is shown only for an unowned voice with no positive price.
        // It is cleared and hidden in every other case.
        if ( have_voice || sale_item_Money > 0 || sale_item_gamemoeny > 0 )
        {
            m_VoiceExplain[(int)eVoiceExplain.PRESENT_TEXT].SetVisible( false );
            m_VoiceExplain[(int)eVoiceExplain.PRESENT_TEXT].SetText( string.Empty );
        }
        else if ( sale_item_Money <= 0 && sale_item_gamemoeny <= 0 )
        {
            // With no voice record, sales type 0 is passed to GetItemMeansText.
            int sale_item_type = voice_data != null ? (int)(voice_data.m_SalesType) : 0;

            string message = MenuCommon.GetItemMeansText( (MenuServerDataMan.eItemMeans)sale_item_type );
            message = "(" + message + ")";

            m_VoiceExplain[(int)eVoiceExplain.PRESENT_TEXT].SetVisible( true );
            m_VoiceExplain[(int)eVoiceExplain.PRESENT_TEXT].SetText( message );
        }

        // 処理の変更
        m_Process = eProcess.EXPLAIN_VOICE;
    }

    // スキルの購入確認.
    private void SetDrawConfirmBuySkill( bool changeProcess = false )
    {
        // The confirm window opens in skill mode for the item in m_TempSelectItem, and m_Process
        // then moves to the matching confirm state. The two methods below do the same for
        // performance and voice.
        m_WindowConfirmSkill.Open( WindowConfirmSkill.eMode.SKILL,  m_TempSelectItem, true );

        m_Process = eProcess.CONFIRM_BUY_SKILL;
    }

    // パフォーマンスの購入確認.
    private void SetDrawConfirmBuyPerformance( bool changeProcess = false )
    {
        m_WindowConfirmSkill.Open( WindowConfirmSkill.eMode.PERFORMANCE, m_TempSelectItem, true );

        m_Process = eProcess.CONFIRM_BUY_PERFORMANCE;
    }

    // ボイスの購入確認.
    private void SetDrawConfirmBuyVoice( bool changeProcess = false )
    {
        m_WindowConfirmSkill.Open( WindowConfirmSkill.eMode.VOICE,      m_TempSelectItem, true );

        m_Process = eProcess.CONFIRM_BUY_VOICE;
    }

    // 習熟のセット確認.
    private void SetDrawConfirmCompSet( bool changeProcess = false )
    {
        // The comp-set window receives the whole requirement slot list and the slot index chosen
        // in SetDrawExplainVoice, so it must be opened after that screen has filled them.
        m_WindowConfirmCompSet.Open( m_SelectCompIDList, m_SelectCompIndex, true );

        m_Process = eProcess.CONFIRM_COMP_SET;
    }

    // 装備選択の削除.
    private void ClearDrawSelectSlot()
    {
        // スプライトの描画を開始.
        for ( int i = (int)eSprite.SELECT_SLOT_BACK ; i <= (int)eSprite.SELECT_SLOT_TEXT_BACK ; i++ ) {
            // Each clear loop walks a contiguous enum range, so these loops depend on the members
            // between the first and last names staying together in enum order.
            m_Sprite[i].gameObject.SetActive( false );
        }

        // ボタンの描画を開始.
        for ( int i = (int)eButton.SELECT_SLOT_DECIDE ; i <= (int)eButton.SELECT_SLOT_4 ; i++ ) {
            m_Button[i].gameObject.SetActive( false );
        }
        // The two highlight buttons are only hidden and not deactivated, which differs from the
        // slot buttons above.
        m_Button[(int)eButton.SELECT_SLOT_SELECT_1].SetVisible( false );
        m_Button[(int)eButton.SELECT_SLOT_SELECT_2].SetVisible( false );

        // アイコンの描画を開始.
        for ( int i = (int)eIcon.SELECT_SLOT_ICON_1 ; i <= (int)eIcon.SELECT_SLOT_ICON_3 ; i++ ) {
            m_Icon[i].SetVisible( false );
        }

        // 削除.
        for ( int i = 0 ;i < 5; i++) {
            if ( m_SelectSlotName[i] != null ) {
                m_SelectSlotName[i].SetVisible( false );
            }

            if ( m_SelectSlotExplain[i] != null ) {
                m_SelectSlotExplain[i].SetVisible( false );
            }

            if ( m_SelectSlotExplainDiscipline[i] != null ) {
                m_SelectSlotExplainDiscipline[i].SetVisible( false );
            }

            if ( m_SelectSlotExplainCount[i] != null ) {
                m_SelectSlotExplainCount[i].SetVisible( false );
            }
        }

        // 数値の描画を開始.
        for ( int i = (int)eNumber.SELECT_SLOT_POWER ; i <= (int)eNumber.SELECT_SLOT_NEW ; i++ ) {
            m_Number[i].SetVisible( false );
        }
    }

    // スキル選択の削除.
    private void ClearDrawSelectSkill()
    {
        // スプライトの描画を開始.
        for ( int i = (int)eSprite.SELECT_SKILL_BACK ; i <= (int)eSprite.SELECT_SKILL_TEXT_BACK ; i++ ) {
            m_Sprite[i].gameObject.SetActive( false );
        }

        // ボタンの描画を開始.
        for ( int i = (int)eButton.SELECT_SKILL_DECIDE ; i <= (int)eButton.SELECT_SKILL_SORT ; i++ ) {
            m_Button[i].gameObject.SetActive( false );
        }

        // アイコンの描画を開始.
        m_Icon[(int)eIcon.SELECT_SKILL_ICON_1].SetVisible( false );

        // 数値の描画を開始.
        for ( int i = (int)eNumber.SELECT_SKILL_POWER ; i <= (int)eNumber.SELECT_SKILL_NEW ; i++ ) {
            m_Number[i].SetVisible( false );
        }

        // Index 0 of the item window and scroll button arrays belongs to skill selection;
        // performance uses 1 and voice uses 2.
        m_ItemWindow[0].SetVisible(false);
        m_ScrollButton[0].SetVisible(false);
    }

    // スキルの解説の削除.
    private void ClearDrawExplainSkill()
    {
        // スプライトの描画を開始.
        for ( int i = (int)eSprite.EXPLAIN_SKILL_NEW ; i <= (int)eSprite.EXPLAIN_SKILL_TEXT_BACK ; i++ ) {
            m_Sprite[i].gameObject.SetActive( false );
        }

        // ボタンの描画を開始.
        for ( int i = (int)eButton.EXPLAIN_SKILL_DECIDE ; i <= (int)eButton.EXPLAIN_SKILL_BUY ; i++ )
        {
            m_Button[i].gameObject.SetActive( false );
        }

        // 数値の描画を開始.
        m_Number[(int)eNumber.EXPLAIN_SKILL_NEW].SetVisible( false );

        // メーターの描画を開始.
        m_GaugeMeter[(int)eMeter.EXPLAIN_SKILL_GAUGE].SetVisible( false );

        // アイコンの描画を開始.
        m_Icon[(int)eIcon.EXPLAIN_SKILL_ICON].SetVisible( false );

        // スキル説明文章のアクティブ切り替え.
        for ( int i = 0;i < 9; i++ ) {
            m_SkillExplain[i].SetVisible( false );
        }
    }

    // スキルの売却確認の削除.
    private void ClearDrawConfirmSellSkill()
    {
    }

    // 並び替えの削除
    private void ClearDrawSortSkill()
    {
        // Sorting only hides the sort window's canvas and touches no other element.
        m_SortWindow.SetCanvasVisible(false);
    }

    // パフォーマンス選択の削除.
    private void ClearDrawSelectPerformance()
    {
        // スプライトの描画を開始.
        for ( int i = (int)eSprite.SELECT_PERFORMANCE_BACK ; i <= (int)eSprite.SELECT_PERFORMANCE_TEXT_BACK ; i++ ) {
            m_Sprite[i].gameObject.SetActive( false );
        }

        // ボタンの描画を開始.
        for ( int i = (int)eButton.SELECT_PERFORMANCE_DECIDE ; i <= (int)eButton.SELECT_PERFORMANCE_SORT ; i++ ) {
            m_Button[i].gameObject.SetActive( false );
        }

        m_ItemWindow[1].SetVisible(false);
        m_ScrollButton[1].SetVisible(false);
    }

    // パフォーマンスの解説の削除.
    private void ClearDrawExplainPerformance()
    {
        // スプライトの描画を開始.
        for ( int i = (int)eSprite.EXPLAIN_PERFORMANCE_NEW ; i <= (int)eSprite.EXPLAIN_VOICE_GET_COST_TOTAL_FIX ; i++ ) {
            m_Sprite[i].gameObject.SetActive( false );
        }

        // ボタンの描画を開始.
        for ( int i = (int)eButton.EXPLAIN_PERFORMANCE_DECIDE ; i <= (int)eButton.EXPLAIN_PERFORMANCE_SKILL_2 ; i++ ) {
            m_Button[i].gameObject.SetActive( false );
        }

        // The select and buy buttons in this range are hidden with SetVisible and stay active,
        // unlike the range just above.
        for ( int i = (int)eButton.EXPLAIN_PERFORMANCE_SELECT_1 ; i <= (int)eButton.EXPLAIN_PERFORMANCE_BUY ; i++ ) {
            m_Button[i].SetVisible( false );
        }

        // 場所の描画を開始.
        for ( int i = 0 ; i < 4 ; i++ ) {
            m_PerformanceExplain[i].SetVisible( false );
        }
    }

    // ボイス選択の削除.
    private void ClearDrawSelectVoice()
    {
        // スプライトの描画を開始.
        for ( int i = (int)eSprite.SELECT_VOICE_BACK ; i <= (int)eSprite.SELECT_VOICE_TEXT_BACK ; i++ ) {
            m_Sprite[i].gameObject.SetActive( false );
        }

        // ボタンの描画を開始.
        for ( int i = (int)eButton.SELECT_VOICE_DECIDE ; i <= (int)eButton.SELECT_VOICE_SORT ; i++ ) {
            m_Button[i].gameObject.SetActive( false );
        }

        m_ItemWindow[2].SetVisible(false);
        m_ScrollButton[2].SetVisible(false);
    }

    // ボイスの解説の削除.
    private void ClearDrawExplainVoice()
    {
        // スプライトの描画を開始.
        for ( int i = (int)eSprite.EXPLAIN_VOICE_BACK ; i <= (int)eSprite.EXPLAIN_VOICE_TEXT_BACK ; i++ ) {
            m_Sprite[i].gameObject.SetActive( false );
        }

        // ボタンの描画を開始.
        for ( int i = (int)eButton.ExplainVoice_Back ; i <= (int)eButton.VoiceEquipment ; i++ )
        {
            m_Button[i].gameObject.SetActive( false );
        }

        for ( int i = (int)eButton.EXPLAIN_VOICE_COMP_REFERENCE_EACH_0 ; i <= (int)eButton.EXPLAIN_VOICE_COMP_CURRENT ; i++ )
        {
            m_Button[i].SetVisible( false );
        }

        // 場所の描画を開始.
        for ( int i = (int)eVoiceExplain.NAME ; i <= (int)eVoiceExplain.PRESENT_TEXT ; i++ ) {
            m_VoiceExplain[i].SetVisible( false );
        }
    }

    // スキル購入確認の削除.
    private void ClearDrawConfirmBuySkill()
    {
    }

    // パフォーマンス購入確認の削除.
    private void ClearDrawConfirmBuyPerformance()
    {
    }

    // ボイス購入確認の削除.
    private void ClearDrawConfirmBuyVoice()
    {
    }
    // 習熟のセット確認の削除.
    private void ClearDrawConfirmCompSet()
    {
    }


    /// <summary>
    /// 所持スキルでの最大攻撃力を求める
    /// </summary>
    public int GetMaxDamage()
    {
        // Returns the highest whole-number damage among eligible skills, or 0 when no skill
        // qualifies.
        int rate = 0;

        int listMax = MonoSingleton<SkillInfo>.instance.GetListDataMax();
        for(int i = 0; i < listMax; i++)
        {
            SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetListData(i);

            int skillID = data.SkillId;
            int combNum = MonoSingleton<RegulationBattleInfo>.instance.GetSkillComboMaxUp(skillID);
            int[] skillIDArray = { skillID };
            // Combo is flagged only when the regulation gives the skill a positive combo bonus,
            // and the skill is paired only with itself as its combination.
            int combFlag = ((combNum > 0) ? 1 : 0);
            int powerFlag = 1;

            int drivanceSkillSortie		= 0;//!< ディバインスキル出撃数
            // Second-platoon skills are always left out. Unowned skills that are displayed are
            // left out as well, so the candidates are owned skills plus unowned ones with
            // DisplayFlag false.
            if (data.TwoPlatoonsFlag == true)
            {   // 2中隊目は除外.
                continue;
            }

            if( (!data.HaveFlag) && (data.DisplayFlag == true) )
            {
                continue;
            }

            // This uses the user's own level, not m_TypeLevel as GetDamage below does.
            float dmg = BattleConst.GetDamage(
                skillID,
                MonoSingleton<UserData>.instance.Style,
                true,
                MonoSingleton<UserData>.instance.level,
                MonoSingleton<UserData>.instance.AttackUpRateFullPoint,
                skillIDArray,
                combFlag,
                combNum,
                powerFlag,
                drivanceSkillSortie,
                0,
                -1,
                BattleConst.eMemberType.MAIN,
                0
            );

            // The damage is truncated before the comparison, so 152.9 and 152.1 both count as 152.
            if( rate < (int)dmg )
            {
                rate = (int)dmg;
            }
        }

        return rate;
    }

    // ユーザーデータから個数を取得.
    private void GetUserData()
    {
        // Slots 0 to 2 hold the selected deck's three skills, slot 3 the performance and slot 4
        // the voice converted by GetVoiceCharacterID. SetUserData writes them back in the same
        // layout and reverses that conversion.
        m_SelectItem[0] = MonoSingleton<UserData>.instance.GetDeckSkillId( MonoSingleton<UserData>.instance.SelectDeck, 0 );
        m_SelectItem[1] = MonoSingleton<UserData>.instance.GetDeckSkillId( MonoSingleton<UserData>.instance.SelectDeck, 1 );
        m_SelectItem[2] = MonoSingleton<UserData>.instance.GetDeckSkillId( MonoSingleton<UserData>.instance.SelectDeck, 2 );
        m_SelectItem[3] = MonoSingleton<UserData>.instance.Performance;
        m_SelectItem[4] = MenuCommon.GetVoiceCharacterID( MonoSingleton<UserData>.instance.VoiceNumber );
    }

    // ユーザーデータから条件を取得.
    private void GetUserDataCondition()
    {
        // 設定値の取得.
        float PowerParts = MonoSingleton<UserData>.instance.AttackUpRateFullPoint;
        // Rounding to hundredths, kept as a percentage: the rate times 1000 is truncated, 10 is
        // added when the last digit is 5 or more, and the sum is divided by 10. For example, 1.156
        // gives 1156, then 1166, then 116, and 100 is then subtracted to give a bonus of 16.
        int powerpartsNumber = (int)(PowerParts * 1000.0f);
        int powerpartsFour = powerpartsNumber % 10;
        if ( powerpartsFour >= 5 ) {
            powerpartsNumber += 10;
        }
        powerpartsNumber /= 10;
        int powerUP = powerpartsNumber - 100;           // 0 ～ パーツの修正値.
        m_PowerUpParts = powerUP;

        // ランク値の取得.
        int powerLevel = m_TypeLevel * 3;
        // Each type level adds 3 points; level 4 gives 12.
        m_PowerUpLevel = powerLevel;

        // デバフ.
        float PowerCondition = 0.0f;
        // A hurt category of 2 or more takes its rate from the hurt table; lower categories use
        // the current damage condition instead.
        if ( MonoSingleton<UserData>.instance.HurtCategory >= 2 ) {
            // デバフ中の再計算.
            PowerCondition = BattleConst.GetHurtPowerRate( MonoSingleton<UserData>.instance.HurtCategory );
        }
        else {
            int Condition = MenuCommon.GetPlayerDamageCondition();
            PowerCondition = BattleConst.GetConditionPowerRate( Condition );
        }

        // Same rounding as the parts bonus; a rate of 0.954 gives 954, stays 95 after dividing,
        // and ends as -5.
        int ConditionNumber = (int)(PowerCondition * 1000.0f);
        int ConditionFour = ConditionNumber % 10;
        if ( ConditionFour >= 5 ) {
            ConditionNumber += 10;
        }
        ConditionNumber /= 10;
        int ConditionUP = ConditionNumber - 100;        // 0 ～ 状態補正.
        m_PowerUpCondition = ConditionUP;

        // ギャラリアのスタイル情報を取る.
        int SkillAttribute = 0;
        // With no skill calculated yet, attribute 0 is used for the style rate and
        // m_SelectSkillType is set to -1.
        if ( m_LastTotalCalcSkillID >= 1 ) {
            var spec = MonoSingleton<SkillInfo>.instance.GetData( m_LastTotalCalcSkillID );
            SkillAttribute = (int)spec.AttackAttribute;
            m_SelectSkillType = SkillAttribute;
        }
        else {
            m_SelectSkillType = -1;
        }

        float StyleSkill = BattleConst.GetStyleSkillRate( MonoSingleton<UserData>.instance.Style, SkillAttribute );
        int StyleSkillNumber = (int)(StyleSkill * 1000.0f);
        int StyleSkillFour = StyleSkillNumber % 10;
        if ( StyleSkillFour >= 5 ) {
            StyleSkillNumber += 10;
        }
        StyleSkillNumber /= 10;
        int StyleSkillUP = StyleSkillNumber - 100;      // 0 ～ スキル補正.
        m_PowerUpSkillType = StyleSkillUP;

        // 習熟補正.
        if ( m_LastTotalCalcSkillID >= 1 ) {
            var spec = MonoSingleton<SkillInfo>.instance.GetData( m_LastTotalCalcSkillID );
            int discipline = spec.Discipline;

            // A negative m_TypeDisciplineMax means no cap; otherwise discipline is clamped to it,
            // so a cap of 3 turns 5 into 3. When there is no skill ID, both discipline fields keep
            // their earlier values.
            discipline = m_TypeDisciplineMax >= 0 && discipline > m_TypeDisciplineMax ? m_TypeDisciplineMax : discipline;

            m_PowerUpDiscipline = discipline;
            m_PowerUpDisciplineUp = m_PowerUpDiscipline * BattleConst.m_SkillDisciplineUp_Num;
        }

        // コンボ補正.
        float PowerCombo = MonoSingleton<UserData>.instance.AttackUpRateFullPoint;
        int powerNumber = (int)(PowerCombo * 1000.0f);
        int powerFour = powerNumber % 10;
        if ( powerFour >= 5 ) {
            powerNumber += 10;
        }
        powerNumber /= 10;
        int powerComboUP = powerNumber - 100;           // 0 ～ コンボ補正.
        m_PowerUpCombo = powerComboUP;
        m_PowerUpCombo = 0;
    }

    // 合計スキル攻撃力を取得.
    private void GetUserTotalSkillAttack()
    {
        // The total is the sum of the three deck skills' damages, each truncated before adding, so
        // 10.9 + 10.9 + 10.9 gives 30 and not 32.
        m_TotalPower = 0;

        for(int i = 0 ; i <= 2 ; i++ ) {

            int skillID = MonoSingleton<UserData>.instance.GetDeckSkillId( MonoSingleton<UserData>.instance.SelectDeck, i );
            float DamageRate = GetDamage( skillID );

            m_TotalPower += (int)DamageRate;
        }
    }

    // ユーザーデータにセット.
    private void SetUserData()
    {
        MonoSingleton<UserData>.instance.SetDeckSkillId( MonoSingleton<UserData>.instance.SelectDeck, 0, m_SelectItem[0] );
        MonoSingleton<UserData>.instance.SetDeckSkillId( MonoSingleton<UserData>.instance.SelectDeck, 1, m_SelectItem[1] );
        MonoSingleton<UserData>.instance.SetDeckSkillId( MonoSingleton<UserData>.instance.SelectDeck, 2, m_SelectItem[2] );
        MonoSingleton<UserData>.instance.Performance = m_SelectItem[3];
        MonoSingleton<UserData>.instance.VoiceNumber = MenuCommon.GetCharacterVoiceID( m_SelectItem[4] );
    }

    // スキルのIDリストを生成.
    private int[] CreateSkillIDList()
    {
        // The scratch array is sized for the whole master list. Entries are packed from index 0,
        // and only the first i are copied into the exact-length result.
        int num = MonoSingleton<SkillInfo>.instance.GetListDataMax();
        int[] targetList = new int[ num ];
        int i = 0;
        for ( int j = 0 ; j < num ; j++ ) {

            SkillInfoData infoSkill = MonoSingleton<SkillInfo>.instance.GetListData( j );
            int skill_fmID = infoSkill.SkillId;
            bool invitation = (infoSkill != null) ? infoSkill.HaveFlag : false;     // 招待したか.

            // Second-platoon skills never appear in skill selection.
            if(infoSkill.TwoPlatoonsFlag == true){
                continue;       // 2中隊目はスキル選択には表示しない.
            }

            int stageNumber = MonoSingleton<UserData>.instance.StageNumber;

            // Owned skills always appear. Unowned skills appear only when DisplayFlag is false and
            // their SkillRange fits the current stage.
            if ( invitation )   // 招待情報を使用.
            {
                targetList[ i ] = skill_fmID;
                i++;
            }
            else if ( infoSkill.DisplayFlag == false ) { // サーバーからの非表示情報を使用.

                // The stage conditions exclude each other, so a skill is added at most once. Stage
                // 1 allows range 2 or less, stage 2 allows 3, stage 3 allows 4, and stage 4 or
                // higher allows 5. A stage below 1 adds no unowned skills; for example, at stage 2
                // a range-4 skill is left out.
                if ( stageNumber == 1 && infoSkill.SkillRange <= 2 ) {
                    targetList[ i ] = skill_fmID;
                    i++;
                }
                if ( stageNumber == 2 && infoSkill.SkillRange <= 3 ) {
                    targetList[ i ] = skill_fmID;
                    i++;
                }
                if ( stageNumber == 3 && infoSkill.SkillRange <= 4 ) {
                    targetList[ i ] = skill_fmID;
                    i++;
                }
                if ( stageNumber >= 4 && infoSkill.SkillRange <= 5 )
                {
                    targetList[ i ] = skill_fmID;
                    i++;
                }
            }
        }

        // m_SkillMax has to match the returned length, because other code sizes the skill list by
        // it.
        this.m_SkillMax = i;
        int[] pLShopList = new int[ this.m_SkillMax ];
        for ( int k = 0 ; k < this.m_SkillMax ; k++ ) {
            pLShopList[ k ] = targetList[ k ];
        }

        return pLShopList;
    }

    // パフォーマンスのIDリストを生成.
    private int[] CreatePerformanceIDList()
    {
        int num = MonoSingleton<PerformanceInfo>.instance.GetListDataMax();
        int[] targetList = new int[ num ];
        int i = 0;
        for ( int j = 0 ; j < num ; j++ ) {

            PerformanceInfoData infoSkill = MonoSingleton<PerformanceInfo>.instance.GetListData( j );
            int skill_fmID = infoSkill.m_ID;
            bool invitation = MenuServerDataMan.GetComponent().IsHavePerformance( skill_fmID );     // 招待したか.

            // With the owned-only sort flag set, only owned performances are listed. Otherwise
            // unowned ones with DisplayFlag false are added too. Master list order is kept either
            // way.
            if ( m_SortHavePerformanceFlag ) {

                if ( invitation ) {
                    targetList[ i ] = skill_fmID;
                    i++;
                }
            }
            else
            {
                if ( invitation )   // 招待情報を使用.
                {
                    targetList[ i ] = skill_fmID;
                    i++;
                }
                else if ( infoSkill.m_DisplayFlag == false ) // サーバーからの非表示情報を使用.
                {
                    targetList[ i ] = skill_fmID;
                    i++;
                }
            }
        }

        this.m_PerformanceMax = i;
        int[] pLShopList = new int[ this.m_PerformanceMax ];
        for ( int k = 0 ; k < this.m_PerformanceMax ; k++ ) {
            pLShopList[ k ] = targetList[ k ];
        }

        return pLShopList;
    }

    // ボイスのIDリストを生成.
    private int[] CreateVoiceIDList()
    {
        int num = MonoSingleton<VoiceInfo>.instance.GetListDataMax();
        int[] targetList = new int[ num ];
        int i = 0;
        for ( int j = 0 ; j < num ; j++ ) {

            VoiceInfoData infoSkill = MonoSingleton<VoiceInfo>.instance.GetListData( j );
            int skill_fmID = infoSkill.m_ID;
            bool invitation = MenuServerDataMan.GetComponent().IsHaveVoice( skill_fmID );     // 招待したか.

            // Voices follow the same owned-only and DisplayFlag rules as performances, using
            // m_SortHaveVoiceFlag.
            if ( m_SortHaveVoiceFlag ) {

                if ( invitation ) {
                    targetList[ i ] = skill_fmID;
                    i++;
                }
            }
            else
            {
                if ( invitation )   // 招待情報を使用.
                {
                    targetList[ i ] = skill_fmID;
                    i++;
                }
                else if ( infoSkill.m_DisplayFlag == false ) // サーバーからの非表示情報を使用.
                {
                    targetList[ i ] = skill_fmID;
                    i++;
                }
            }
        }

        this.m_VoiceMax = i;
        int[] pLShopList = new int[ this.m_VoiceMax ];
        for ( int k = 0 ; k < this.m_VoiceMax ; k++ ) {
            pLShopList[ k ] = targetList[ k ];
        }

        return pLShopList;
    }

    // 攻撃力を設定.
    private void SetSkillPower( int equipSkillPower = 0,int selectSkillPower = 0)
    {
        m_EquipPower = equipSkillPower;
        m_SelectPower = selectSkillPower;

        // 加算力の算出.
        m_AddPower = m_SelectPower - m_EquipPower;
    }

    // 攻撃力を設定.
    private void SetSkillPowerForID( int equipSkillID = -1,int selectSkillID = -1)
    {
        // Passing -1 for either ID keeps the previously stored power for that side. Both new
        // values use one condition value read once, so they are compared under the same state.
        int eqPow = m_EquipPower;
        int seSkill = m_SelectPower;

        int Condicion = MenuCommon.GetPlayerDamageCondition();

        if( equipSkillID >= 0 ) {
            eqPow = (int)GetDamage( equipSkillID, Condicion );
        }

        if( selectSkillID >= 0 ) {
            seSkill = (int)GetDamage( selectSkillID, Condicion );
        }

        SetSkillPower( eqPow, seSkill );
    }

    // ダメージ計算を取得.
    private float GetDamage( int skillID,int damageCond = -1 )
    {
        // A negative condition means "use the player's current damage condition".
        if( damageCond < 0 )
        {
            damageCond = MenuCommon.GetPlayerDamageCondition();
        }

        SkillInfoData specSkill = MonoSingleton<SkillInfo>.instance.GetData( skillID );
        int discipline = specSkill.Discipline;

        // Discipline uses the same cap as in GetUserDataCondition, so the damage shown matches the
        // discipline bonus shown.
        discipline = m_TypeDisciplineMax >= 0 && discipline > m_TypeDisciplineMax ? m_TypeDisciplineMax : discipline;

        float DamageRate = BattleConst.GetDamage(
            skillID,
            MonoSingleton<UserData>.instance.Style,
            true,
            m_TypeLevel,
            MonoSingleton<UserData>.instance.AttackUpRateFullPoint,
            MonoSingleton<UserData>.instance.CombinationUpSkillId,
            MonoSingleton<UserData>.instance.CombinationUpSkillNum,
            MonoSingleton<UserData>.instance.CombinationUpSkillAttack,
            MonoSingleton<UserData>.instance.HurtCategory,
            damageCond,
            0,
            discipline,
            BattleConst.eMemberType.MAIN,	// プレイヤー分
            0
        );

        return DamageRate;
    }

    // タブのアニメーションを更新.
    private void UpdateSkillTabAnimation()
    {
        // -1 means idle; otherwise m_SkillTabAnime counts frames 0 to 4.
        if ( m_SkillTabAnime > -1 ) {

            float AnimeTime = 0.02f;

            m_SkillTabTimer += Time.deltaTime;
            // One frame is advanced per 0.02 seconds, at most one per Update. Subtracting
            // AnimeTime keeps the leftover time instead of dropping it.
            if ( m_SkillTabTimer >= AnimeTime ) {
                m_SkillTabTimer -= AnimeTime;

                int AnimeRange = 5;

                int ChangeID = 0;
                // Type 0 plays texture IDs 5, 4, 3, 2, 1; other types play 1 to 5. After the fifth
                // frame the counter goes back to -1.
                if ( (int)m_Type == 0 )
                {
                    ChangeID = AnimeRange - m_SkillTabAnime;
                }
                else
                {
                    ChangeID = m_SkillTabAnime + 1;
                }
                ChangeSkillTabTexture( ChangeID );
                m_SkillTabAnime ++;

                if ( m_SkillTabAnime >= AnimeRange ) {
                    m_SkillTabAnime = -1;
                }
            }
        }
    }

    // タブのアニメーションを開始.
    private void StartSkillTabAnimation()
    {
        // A start request while the animation is already running is ignored, so the animation is
        // never restarted partway through.
        if ( m_SkillTabAnime == -1 ) {
            m_SkillTabTimer = 0.0f;
            m_SkillTabAnime = 0;
        }
    }

    // タブの画像を変更.
    private void ChangeSkillTabTexture( int id )
    {
    }

    // スキル攻撃フェードの更新.
    private void UpdateSkillAttackFade()
    {
        if ( m_SkillAttackFade )
        {
            // Alpha moves by one unit per second and bounces between 0 and 1, so a full fade in
            // and out takes about two seconds.
            m_SkillAttackFadeAlpha += m_SkillAttackFadeAdd * Time.deltaTime;
            if ( m_SkillAttackFadeAdd >= 0.0f )
            {
                if ( m_SkillAttackFadeAlpha >= 1.0f )
                {
                    m_SkillAttackFadeAlpha = 1.0f;
                    m_SkillAttackFadeAdd = -1.0f;
                }
            }
            else
            {
                if ( m_SkillAttackFadeAlpha <= 0.0f )
                {
                    m_SkillAttackFadeAlpha = 0.0f;
                    m_SkillAttackFadeAdd = 1.0f;
                }
            }

            m_Sprite[(int)eSprite.SELECT_SLOT_TEXT_BACK].SetAlpha( m_SkillAttackFadeAlpha );
        }
    }

    // スキル攻撃フェードの設定.
    private void SetSkillAttackFade( bool enable )
    {
        // Setting the same state again does nothing, so repeated calls do not restart the fade.
        // Any change resets alpha to 0, rising.
        if ( m_SkillAttackFade != enable )
        {
            int attackSpriteID = (int)eSprite.SELECT_SLOT_TEXT_BACK;

            m_SkillAttackFade = enable;
            m_SkillAttackFadeAlpha = 0.0f;
            m_SkillAttackFadeAdd = 1.0f;

		    if ( m_SkillAttackFade )
		    {
				m_Sprite[attackSpriteID].gameObject.SetActive( true );
				m_Sprite[attackSpriteID].SetAlpha( m_SkillAttackFadeAlpha );
			}
			else
			{
				// Turning the fade off only makes the sprite transparent; the object stays active.
				m_Sprite[attackSpriteID].SetAlpha( m_SkillAttackFadeAlpha );
			}
        }
    }

    // メッセージの更新.
    private void UpdateMessage()
    {
        switch ( m_MessageTask )
        {
        case eMessageTask.WAIT:
            break;
        case eMessageTask.OPEN:
            {
                // OPEN runs for one frame: it moves the message text under the window root,
                // centres it while keeping its depth, styles it, opens the window and moves on to
                // MAIN.
                int TextNum = (int)eText.MESSAGE;

                m_Text[TextNum].transform.parent = m_WindowMessage.GetRootTransform();
                m_Text[TextNum].SetText( m_MessageText );
                Vector3 vec = new Vector3( 0.0f, 0.0f, m_Text[TextNum].transform.localPosition.z );
                m_Text[TextNum].transform.localPosition = vec;
                m_Text[TextNum].SetVisible( true );
                m_Text[TextNum].gameObject.layer = 26;
                m_Text[TextNum].SetSize( 0.6f );
                m_Text[TextNum].SetLineSpacing( 0.6f );
                m_Text[TextNum].SetAnchor( TextAnchor.MiddleCenter );

                // ウィンドウのセッティング.
                m_WindowMessage.SetPosition( 480.0f, 320.0f, -1.0f );
                m_WindowMessage.SetSize( 480.0f, 280.0f );
                m_WindowMessage.Open( string.Empty,true );

                m_MessageTask = eMessageTask.MAIN;
                m_RequestCloseMessage = false;
            }
            break;
        case eMessageTask.MAIN:
            // A close request is only acted on once the window reports it is fully open. Until
            // then the request stays pending.
            if ( m_WindowMessage.IsOpen() == false ) { break; }
            
            if ( m_RequestCloseMessage )
            {
                m_WindowMessage.Close( true );
                m_MessageTask = eMessageTask.CLOSE;
                m_RequestCloseMessage = false;
            }
            else { break; }
            break;
        case eMessageTask.CLOSE:
            // The text is hidden and the task goes back to WAIT only after the window has finished
            // closing, so a new message cannot start during the close.
            if ( m_WindowMessage.IsClose() == false ) { break; }
            m_Text[(int)eText.MESSAGE].SetVisible( false );
            m_MessageTask = eMessageTask.WAIT;
            break;
        }
    }

    // メッセージを開く.
    private bool OpenMessage( string text )
    {
        // A request made while another message is in any state other than WAIT returns false and
        // its text is dropped.
        if ( m_MessageTask == eMessageTask.WAIT )
        {
            m_MessageTask = eMessageTask.OPEN;
            m_MessageText = text;
            return true;
        }

        return false;
    }

    // メッセージを閉じる.
    private bool CloseMessage()
    {
        // Closing only sets a flag; UpdateMessage closes the window on a later frame, and only
        // from MAIN.
        if ( m_MessageTask == eMessageTask.MAIN )
        {
            m_RequestCloseMessage = true;
            return true;
        }

        return false;
    }

    // メッセージを開いているか.
    private bool IsOpenMessage()
    {
        // Counts the open, shown and closing states all as open.
        if ( m_MessageTask == eMessageTask.WAIT ) { return false; }
        return true;
    }


    // 編成を変更したときのメッセージ.
    private void OpenMessageRegulation() {

        // 一度だけ開く.
        if ( !m_OnceBootChangeRegulationFlag ) {

            // Shown at most once per instance, because the flag is set right after the request.
            string comp_description = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.TSE_MESSAGE_REGULATION_EXPLAIN );
            OpenMessage( comp_description );

            m_OnceBootChangeRegulationFlag = true;
        }
    }

    // パフォーマンス表示をするかどうか.
    private void SetDispCombo( int performanceID,int voiceID,int skillSlot = -1,int skillID = 0 )
    {
        bool targetActive = false;
        int targetCombo = -1;

        int confSkillID1 = m_SelectItem[0];
        int confSkillID2 = m_SelectItem[1];
        int confSkillID3 = m_SelectItem[2];
        int confParfrmanceID = performanceID;
        int confVoiceID = voiceID;

        // A positive skillID replaces the skill in slot 0, 1 or 2 so a candidate can be tested
        // without changing m_SelectItem. Any other slot value leaves all three slots as they are.
        if ( skillID > 0 )
        {
            if ( skillSlot == 0 ){ confSkillID1 = skillID; }
            else if ( skillSlot == 1 ){ confSkillID2 = skillID; }
            else if ( skillSlot == 2 ){ confSkillID3 = skillID; }
        }

        // 絵の場合
        SpecialPartsData specPartsData = RegulationBattleInfo.instance.GetSpecialPartsDataMulti(
            MonoSingleton<UserData>.instance.GetEditPartsParamId(),
            17,
            confSkillID1,
            confSkillID2,
            confSkillID3,
            confParfrmanceID,
            confVoiceID );

        // The found combo's ID and flag are kept for UpdateInpuComboIcon, which only reacts to
        // icon clicks while m_CompleteCombo is true.
        if ( specPartsData != null ) {
            targetActive = true;
            targetCombo = specPartsData.m_IconID;
            m_CompleteCombo = true;
            m_ComboID = specPartsData.m_ComboID;
        }
        else {
            targetActive = false;
            m_CompleteCombo = false;
            m_ComboID = 0;
        }

        int spID = (int)eSprite.COMBO_ICON;
        bool act = targetActive;
        m_Sprite[spID].gameObject.SetActive( act );
        // The icon ID is formatted with two digits, so 7 becomes "combo_icon_07.png". With no
        // combo, targetCombo stays -1 and the texture is left unchanged while the sprite is
        // deactivated.
        if ( targetCombo >= 0 ) {
            string spriteName = "Ui/Textures/Icon/combo_icon";
            string spritePass = "combo_icon_" + targetCombo.ToString( "00" ) + ".png";
            m_Sprite[spID].ChangeSpriteTexture( spriteName, spritePass );
        }
    }

    // コンボ合成の入力.
    private bool UpdateInpuComboIcon( bool inputEnable,bool checkClose = false )
    {
        // The three nested ifs mean a click is handled only when input is enabled, a combo is
        // showing, and the left mouse button went down this frame.
        if ( inputEnable )              // コンボを表示を開いていて
            if ( m_CompleteCombo == true ) // 今開いているのがコンボだったなら
                if ( Input.GetMouseButtonDown( 0 ) ) // マウスが押された
        {
            // Input.mousePosition counts y from the bottom of the screen, so it is flipped to
            // count from the top before the IsInside test.
            Vector3 pos = new Vector3( Input.mousePosition.x,Screen.height - Input.mousePosition.y, 0.0f );

            int spriteID = (int)eSprite.COMBO_ICON;
            if ( m_Sprite[spriteID].IsInside( pos.x, pos.y ) == true ) {

                SpecialPartsData upData = RegulationBattleInfo.instance.GetSpecialPartsDataMulti( m_ComboID );

                if ( upData != null ) {

                    // コンボの説明を作る
                    string comp_description = MonoSingleton<ProgramTextMan>.instance.GetText( 
                        ProgramTextMan.eTarget.TSE_EXPLAIN_COMP_PRE_TEXT );

                    // The description is the lead-in text, then each skill name on its own line
                    // after a full-width space, then the closing text filled in with the attack
                    // value.
                    for ( int j = 0; j < upData.m_UpData.m_SkillNum; j++ ) {
                        SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData( upData.m_UpData.m_SkillID[j] );
                        comp_description = comp_description + "　" + skillData.SkillName + "\n";
                    }

                    comp_description = comp_description + MonoSingleton<ProgramTextMan>.instance.GetText( 
                        ProgramTextMan.eTarget.TSE_EXPLAIN_COMP_POST_TEXT,
                        upData.m_UpData.m_SkillAttack );

                    // The input is treated as used only if the message could actually be queued;
                    // returning false tells the caller not to handle this click again.
                    if ( OpenMessage( comp_description ) )
                    {
			            inputEnable = false;
                        MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
                    }
                }
            }
        }

        // A click on the icon that just opened a message does not close it here, because closing
        // needs a click outside the icon.
        if ( checkClose == true ) {

            if ( IsOpenMessage() == true ) {
                if ( Input.GetMouseButtonDown( 0 ) ) // マウスが押された
                {
                    Vector3 pos = new Vector3( Input.mousePosition.x,Screen.height - Input.mousePosition.y, 0.0f );

                    int spriteID = (int)eSprite.COMBO_ICON;
                    if ( m_Sprite[spriteID].IsInside( pos.x, pos.y ) == false )
                    {
                        if ( CloseMessage() )
                        {
                            // Closing the combo message also stops the attack fade and uses up the
                            // click.
                            SetSkillAttackFade( false );
                            MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
                            inputEnable = false;
                        }

                    }
                }
            }
        }

        return inputEnable;
    }

    // パフォーマンス並び替えのボタン表示.
    private void SetDispButtonSortHavePerformance() {

        int buttonIndex_ = (int)eButton.SELECT_PERFORMANCE_SORT;
        // The layout index points at a pair of textures: the next index is used while the
        // owned-only sort is on, and the layout index itself when it is off. Both button sprites
        // get the same texture, so pressing does not change how the button looks.
        int imageIndex_ = m_SortHavePerformanceButtonLayout;


        if ( m_SortHavePerformanceFlag ) {
            m_Button[buttonIndex_].GetInActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[imageIndex_ + 1] );
            m_Button[buttonIndex_].GetActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[imageIndex_ + 1] );
        }
        else {
            m_Button[buttonIndex_].GetInActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[imageIndex_] );
            m_Button[buttonIndex_].GetActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[imageIndex_] );
        }

    }

    // ボイス並び替えのボタン表示.
    private void SetDispButtonSortHaveVoice() {

        int buttonIndex_ = (int)eButton.SELECT_VOICE_SORT;
        // Uses the same texture-pair layout as the performance sort button, driven by
        // m_SortHaveVoiceFlag.
        int imageIndex_ = m_SortHaveVoiceButtonLayout;


        if ( m_SortHaveVoiceFlag ) {
            m_Button[buttonIndex_].GetInActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[imageIndex_ + 1] );
            m_Button[buttonIndex_].GetActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[imageIndex_ + 1] );
        }
        else {
            m_Button[buttonIndex_].GetInActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[imageIndex_] );
            m_Button[buttonIndex_].GetActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[imageIndex_] );
        }

    }
}
