/*
 * Draws each screen of the tag-team skill settings tab: the skill list and skill detail, the sell
 * and sort windows, the performance list and detail, the voice list and detail, and the
 * two-platoon list. Each SetDraw method turns on its own numbered groups of sprites, buttons,
 * icons and text, fills them from UserData, the info singletons and MenuServerDataMan, and ends by
 * setting m_Process to the matching eProcess. The four list screens share one pattern. When
 * changeProcess is true, they rebuild their item window from the CSV layout and an ID list, reset
 * m_Scroll[0] to zero, and set up the shared swipe input and their scroll bar; otherwise they keep
 * the current contents and scroll position. The three detail screens read m_TempSelectItem,
 * recompute the m_EnableBuy field, and choose which buttons are enabled from ownership and shop
 * price.
 */
using UnityEngine;

//----------------------------------------------------------
// タッグ編成のスキル設定タブ
//----------------------------------------------------------
public partial class TabSkillEditTag : MonoBehaviour
{
    //------------------------
    // ローカル関数
    //------------------------
    //--------
    // スキル確認
    //--------
    // 選択スキルの描画
    private void SetDrawSelectSkill(bool changeProcess = false)
    {
        // スキルの攻撃力などを反映
        SetSkillPowerForID(m_SelectItem[m_SelectSlot], m_SelectItem[m_SelectSlot]);

        // Sprites 7 and 8 make up the skill list frame. Both are activated on every redraw, but
        // only sprite 7 gets the opening animation below.
        for (int i = 7; i <= 8; ++i)
        {
            m_Sprite[i].gameObject.SetActive(true);
        }

        //アニメーション開始
        if (m_ProcessPlayAnimeStart)
        {
            // This loop runs exactly once, for sprite 7. On the list screens only
            // m_ProcessPlayAnimeStart gates the animation. On the detail screens changeProcess
            // must also be true, so a plain redraw there does not restart it.
            for (int i = 7; i <= 7; ++i)
            {
                m_Sprite[i].AnimPlay(0);
                m_Sprite[i].AnimSample();
            }                   
        }

        // コンボ数の描画
        SetDispCombo(MonoSingleton<UserData>.instance.TagPerformance, MonoSingleton<UserData>.instance.TagVoiceNumber, -1, 0);

        // ボタン
        for (int i = 8; i <= 9; ++i)
        {
            m_Button[i].gameObject.SetActive(true);
        }

        // アイコン
        for (int i = 6; i <= 6; ++i)
        {
            m_Icon[i].SetVisible(true);
        }

        // The skill list uses item window 0 and scroll bar 0. The performance, voice and
        // two-platoon lists use windows and bars 1, 2 and 3. All four lists share swipe input and
        // scroll slot 0, so entering any list with changeProcess resets the scroll that the others
        // used.
        int itemWindowID = 0;
        int scrollWindowID = 0;
        int scrollBarID = 0;


        // changeProcess marks entry into this screen, which rebuilds the list and resets
        // scrolling. A redraw without it reuses the existing list and keeps the user's scroll
        // position.
        if (changeProcess)
        {
            // アイテムウィンドウを切り替える
            CsvToArray layout = new CsvToArray(m_ItemWindowSpriteLayout);
            // The ID list length is passed as the item count, so an empty list gives Change a
            // count of 0.
            int[] skillIDs = CreateSkillIDList();
            m_ItemWindow[itemWindowID].Change(layout, skillIDs, skillIDs.Length);
            // The stored scroll is zeroed before it is applied, so the list opens at the top. The
            // same zero is later handed to the swipe Initialize call as its start value.
            m_Scroll[scrollWindowID] = 0.0f;
            m_ItemWindow[itemWindowID].SetScrollV(m_Scroll[scrollWindowID]);
        }

        // The cursor goes to the skill equipped in the current slot, not to m_TempSelectItem. Only
        // the skill list also calls ClearSelectCursor here; the other lists just set the cursor.
        m_ItemWindow[itemWindowID].SetCursor(m_SelectItem[m_SelectSlot]);
        m_ItemWindow[itemWindowID].ClearSelectCursor();
        m_ItemWindow[itemWindowID].SetVisible(true);
        // SetDisableTime(0.3f) is applied on every redraw, not only on entry, so the window gets
        // this disable time each time the screen is drawn.
        m_ItemWindow[itemWindowID].SetDisableTime(0.3f);

        // This block comes after Change, so the scroll range is read from the freshly built list.
        if (changeProcess)
        {
            // スクロールを決定
            float range1 = m_ItemWindow[itemWindowID].GetMaxScrollY() * -1;
            float range2 = 0.0f;
            // The swipe is reset and looping is turned off on both flags before Initialize, so no
            // leftover motion or wrap-around carries over from the previous list.
            m_InputSwipe[scrollWindowID].ResetScroll();
            m_InputSwipe[scrollWindowID].SetScrollLoop(false, false);
            m_InputSwipe[scrollWindowID].Initialize(range1, range2, m_Scroll[scrollWindowID], 0);
        }

        // スクロールボタン
        m_ScrollButton[scrollBarID].SetVisible(true);

        // The scroll bar receives the full content height and the visible window height, both read
        // after the list rebuild, with 0.0f as its third argument.
        if (changeProcess)
        {
            // スクロールバーを決定
            float visibleDistance = m_ItemWindow[itemWindowID].GetWindowHeight();
            float totalDistance = m_ItemWindow[itemWindowID].GetMaxSizeY();
            m_ScrollButton[scrollBarID].ChangeDispParam(totalDistance, visibleDistance, 0.0f);
        }

        // テキスト
		m_Text[0].SetVisible(false);

        // 数値
        for (int i = 3; i <= 3; ++i)
        {
            // Number 3 is the damage readout. It is made visible here and filled below with the
            // damage of the equipped skill.
            m_Number[i].SetVisible(true);
        }

        // The symbol flag is switched off before the value is written into number 3.
        m_Number[3].SetUseSymbol(false);

        // ダメージ
        int damage = (int)GetDamage(m_SelectItem[m_SelectSlot], -1);
        // The skill detail screen later overwrites number 3 with the damage of the inspected
        // skill.
        m_Number[3].ChangeDisp(damage);

        // ゲージ
        m_GaugeMeter[0].ChangeDisp(m_EquipPower, -1.0f);

        // パーティー総合力の上昇率表示を更新
        ChangeDispUserTotalPowerUpRate(m_SelectItem[m_SelectSlot]);

        // ユーザー総合力の上昇率の数値
        SetDispUserPowerUpRate(true, false, 0);

        // スキル所持制限の表示
        int[] cursorSkillIds = {
            MonoSingleton<UserData>.instance.GetTagDeckSkillId( MonoSingleton<UserData>.instance.TagSkillSetId, 0 ),
            MonoSingleton<UserData>.instance.GetTagDeckSkillId( MonoSingleton<UserData>.instance.TagSkillSetId, 1 ),
            MonoSingleton<UserData>.instance.GetTagDeckSkillId( MonoSingleton<UserData>.instance.TagSkillSetId, 2 ),
        };
        // The three IDs are deck slots 0, 1 and 2 of the current TagSkillSetId. They are passed
        // together so the limit display can judge the whole set at once.
        SetDispSelectSkillRegulationLimit( true, cursorSkillIds );

        // The touched skill is reset to -1, so no touch from an earlier visit is carried into the
        // new list.
        m_TouchSkillID = -1;
        // m_Process is set last, after all widgets are prepared, so the state and the screen
        // always match when the method returns.
        m_Process = eProcess.SELECT_SKILL;
    }

    // スキルの詳細を表示
    private void SetDrawExplainSkill(bool changeProcess = false)
    {
        // The detail screen works on m_TempSelectItem, the item being inspected, which can differ
        // from the skill already equipped in m_SelectItem[m_SelectSlot].
        int itemID = m_TempSelectItem;
        var skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(itemID);
        // When SkillInfo has no entry for the ID, the skill is treated as not owned, and the later
        // defaults stand in for every field.
        bool HaveFlag = skillInfoData?.HaveFlag ?? false;
        var shopItemSkillData = MenuServerDataMan.GetComponent().GetShopItemSkillData(itemID);

        // Shop sprites and price texts start visible only for unowned skills. They are hidden
        // further below if the shop entry's own m_EnableBuy is false.
        bool isDispShop = !HaveFlag;
        bool isDispBuy = !HaveFlag;

        // 購入可能かをチェック.
        m_EnableBuy = false;
        // m_EnableBuy is the tab's field and becomes true when either priced currency is
        // affordable. For example, a money price of 500 with a gold price of 0 and GameMoney of
        // 600 gives true. With no shop entry, or with both prices at 0, it stays false.
        if (shopItemSkillData != null && shopItemSkillData.m_Money > 0)
        {
            m_EnableBuy |= (MonoSingleton<UserData>.instance.GameMoney >= shopItemSkillData.m_Money);
        }

        if (shopItemSkillData != null && shopItemSkillData.m_Gold > 0)
        {
            m_EnableBuy |= (MonoSingleton<UserData>.instance.SpecialMoney >= shopItemSkillData.m_Gold);
        }

        // コンボ数の描画
        SetDispCombo(MonoSingleton<UserData>.instance.TagPerformance, MonoSingleton<UserData>.instance.TagVoiceNumber, m_SelectSlot, itemID);

        // 攻撃力などを反映
        SetSkillPowerForID(-1, itemID);

        // 選択中のスキルの説明
        for (int i = 12; i <= 16; ++i)
        {
            m_Sprite[i].gameObject.SetActive(true);
        }

        // Sprites 15 and 16 are the shop sprites of the detail frame, among sprites 12 to 16.
        m_Sprite[15].SetVisible(isDispShop);
        m_Sprite[16].SetVisible(isDispShop);

        // The shop entry's m_EnableBuy is a separate flag from the tab's field. When it is false,
        // it hides the shop sprites even for a skill that is not owned.
        if (shopItemSkillData != null && shopItemSkillData.m_EnableBuy == false)
        {
            m_Sprite[15].SetVisible(false);
            m_Sprite[16].SetVisible(false);
        }

        int spriteID = 14;
        // The photo texture is chosen by skill ID and cut to the initial width and height of
        // sprite 14, starting at the origin, so the photo fills the sprite's original rect.
        string assetPath = MenuCommon.GetSkillPhotoTexturePath(itemID);
        Rect rect = new Rect(0.0f, 0.0f, m_SpriteInit[spriteID].m_Rect.width, m_SpriteInit[spriteID].m_Rect.height);
        m_Sprite[spriteID].ChangeSpriteTexture(assetPath, rect, false);

        //アニメーション開始
        if (changeProcess && m_ProcessPlayAnimeStart)
        {
            // This loop runs once, for sprite 12, and only when changeProcess and
            // m_ProcessPlayAnimeStart are both true.
            for (int i = 12; i <= 12; ++i)
            {
                m_Sprite[i].AnimPlay(0);
                m_Sprite[i].AnimSample();
            }
        }        

        // ボタン
        for (int i = 10; i <= 14; ++i)
        {
            // Buttons 10 to 14 are activated first. The branches below only switch each one's
            // enabled state, where SetDisable(true, ...) disables it.
            m_Button[i].gameObject.SetActive(true);
        }

        // For an owned skill, relearning, equipping and selling start enabled and buying is
        // disabled. Equip is then disabled if the skill is already in this slot, and sell is
        // disabled if the skill is not sellable.
        if (HaveFlag == true)
        {
            m_Button[11].SetDisable(false, false); // 覚え直す.
            m_Button[12].SetDisable(true, false);  // 未所持.

            // 所持している場合 (交換は行わない).
            m_Button[13].SetDisable(false, false); // スキルを装着する.
            m_Button[14].SetDisable( false, false); // 売却する.

            // すでに装着しているスキルの場合は「装着する」を無効にする.
            if (m_SelectItem[m_SelectSlot] == itemID)
            {
                m_Button[13].SetDisable(true, false);
            }

            // 売却不可の場合は「売却する」を無効にする.
            if (skillInfoData == null ||
                skillInfoData.BaseAddCount <= 0 ||
                skillInfoData.IsSale == false)
            {
                // Selling is blocked when the info is missing, when BaseAddCount is 0 or less, or
                // when IsSale is false. For example, an owned skill with BaseAddCount 0 cannot be
                // sold.
                m_Button[14].SetDisable(true, false); // 売却する.
            }
        }
        else
        {
            // For an unowned skill with a priced shop entry, only relearn and buy stay enabled,
            // and buy is disabled again if the shop flag is false. An unpriced entry, or no entry
            // at all, leaves only relearn enabled.
            if (shopItemSkillData != null)
            {
                if (shopItemSkillData.m_Money > 0 || shopItemSkillData.m_Gold > 0)
                {
                    // 未所持.
                    m_Button[11].SetDisable(false, false); // 覚え直す.
                    m_Button[12].SetDisable(false, false); // 未所持.
                    m_Button[13].SetDisable(true, false); // スキルを装着する.←※配信していないスキルは装備出来なくする.
                    m_Button[14].SetDisable(true, false); // 売却する.

                    if (shopItemSkillData.m_EnableBuy == false)
                    {
                        m_Button[12].SetDisable(true, false); // 未所持.
                    }
                }
                else
                {
                    // 交換済み 覚える不可(※所持したアイテムは配布に戻せない仕様の場合はここに入る).
                    m_Button[11].SetDisable(false, false); // 覚え直す.
                    m_Button[12].SetDisable(true, false); // 未所持.
                    m_Button[13].SetDisable(true, false); // 装着する.
                    m_Button[14].SetDisable(true, false); // 売却する.
                }
            }
            else
            {
                // 交換済み 覚える不可(※所持したアイテムは配布に戻せない仕様の場合はここに入る).
                m_Button[11].SetDisable(false, false); // 覚え直す.
                m_Button[12].SetDisable(true, false); // 未所持.
                m_Button[13].SetDisable(true, false); // 装着する.
                m_Button[14].SetDisable(true, false); // 売却する.
            }
        }

        // スキル名
		m_Text[0].SetVisible(false);

        // 数値
        for (int i = 14; i <= 14; ++i)
        {
            // Number 14 shows the maximum enhance level, which falls back to 0 when no info
            // exists.
            m_Number[i].SetVisible(true);
        }

        int maxEnhanceLevel = (skillInfoData != null) ? skillInfoData.MaxEnhanceLevel : 0;

        // 最大強化値
        m_Number[14].ChangeDisp(maxEnhanceLevel);

        // ゲージ
        bool hasSkill = (HaveFlag == true);
        // Gauge 1 is shown only for owned skills, but its value is set below either way.
        for (int i = 1; i <= 1; ++i)
        {
            m_GaugeMeter[i].SetVisible(hasSkill);
        }

        // The discipline value is kept in the m_SelectDisciplinePoint field after this method
        // returns, and it is 0 when there is no info.
        m_SelectDisciplinePoint = ( skillInfoData != null ) ? skillInfoData.DisciplinePoint : 0.0f;
        m_GaugeMeter[1].ChangeDisp(m_SelectDisciplinePoint, 100.0f);

        // アイコン
        int attackAttribute = (int)((skillInfoData != null) ? skillInfoData.AttackAttribute : BattleConst.eAttackAttribute.STRIKE);
        // The attack attribute icon falls back to STRIKE when no info exists, so the icon always
        // receives a value.
        m_Icon[4].ChangeDisp(attackAttribute);
        for (int i = 4; i <= 4; ++i)
        {
            m_Icon[i].SetVisible(true);
        }

        // テキスト
        for (int i = 0; i < 9; ++i)
        {
            // Entries 5 and 6 are the price texts, which are skipped here and governed by
            // isDispBuy and the shop flag. Entry 7 is turned on here but hidden again further
            // down.
            if (i == 5 || i == 6)
            {
                continue;
            }
            m_SkillExplain[i].SetVisible(true);
        }

        m_SkillExplain[5].SetVisible(isDispBuy);
        m_SkillExplain[6].SetVisible(isDispBuy);

        if (shopItemSkillData != null && shopItemSkillData.m_EnableBuy == false)
        {
            m_SkillExplain[5].SetVisible(false);
            m_SkillExplain[6].SetVisible(false);
        }

        // Each missing-info fallback gives a displayable value: the name "DisableData", damage 1,
        // use count 1, and 0 for both discipline and enhance count.
        string skillName = (skillInfoData != null) ? skillInfoData.SkillName : "DisableData";
        int damage = (skillInfoData != null) ? skillInfoData.Damage : 1;
        int disciplinePoint = (skillInfoData != null) ? skillInfoData.Discipline : 0;
        int useCount = (skillInfoData != null) ? skillInfoData.DefaultCount : 1;
        int enhanceCount = (skillInfoData != null) ? skillInfoData.BaseAddCount : 0;
        // The total uses are DefaultCount plus BaseAddCount, for example 3 + 2 = 5. A positive
        // AddCount is appended as text, so with an AddCount of 1 the formatted value becomes
        // "5＋1".
        int totalUseCount = useCount + enhanceCount;
        string addEventCount = (skillInfoData != null && skillInfoData.AddCount >= 1) ? ("＋" + skillInfoData.AddCount) : string.Empty;

        // Without a shop entry both prices become -1. Any price of 0 or below is later shown as
        // "----".
        int moneyNum = (shopItemSkillData != null) ? shopItemSkillData.m_Money : -1;
        int goldNum = (shopItemSkillData != null) ? shopItemSkillData.m_Gold : -1;

        // A discipline value at or above the maximum enhance level is shown as a coloured MAX tag.
        // With no info, both values are 0, so MAX is shown.
        string strDisciplinePoint = disciplinePoint >= maxEnhanceLevel ? "<color=#ff2222ff>MAX</color>" : disciplinePoint.ToString();

        string skillLevel = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, (skillInfoData != null) ? skillInfoData.SkillRange : 0);
        string damageStr = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage);
        string disciplinePointStr = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, strDisciplinePoint);
        string useCountStr = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, (totalUseCount + addEventCount));

        string moneyStr = moneyNum > 0 ? moneyNum.ToString() : "----";
        string goldStr = goldNum > 0 ? goldNum.ToString() : "----";

        m_SkillExplain[ 0].SetText(skillName);
        m_SkillExplain[ 1].SetText(skillLevel);
        m_SkillExplain[ 2].SetText(damageStr);
        m_SkillExplain[ 3].SetText(disciplinePointStr);
        m_SkillExplain[ 4].SetText(useCountStr);
        m_SkillExplain[ 5].SetText(moneyStr);
        m_SkillExplain[ 6].SetText(goldStr);

        // 文字列数でサイズを小さくする
        const int  FONT_SIZE_UP_LENGTH = 16; // 拡大させる文字列数
        // Names longer than 16 characters are squeezed horizontally by 0.035 per extra character.
        // A 20-character name gets a scale of 1 - 4 × 0.035 = 0.86, while 16 or fewer characters
        // keep full scale.
        int skillNameLength = skillName.Length;
        if ( skillNameLength <= FONT_SIZE_UP_LENGTH )
        {
            m_SkillExplain[ 0 ].transform.localScale = Vector3.one;
        }
        else
        {
            float scaleX = 1.0f - ( skillNameLength - FONT_SIZE_UP_LENGTH ) * 0.035f;
            m_SkillExplain[ 0 ].transform.localScale = new Vector3( scaleX, 1.0f, 1.0f );
        }

        // 説明文.
        string comment = (skillInfoData != null) ? skillInfoData.SkillComment : "DisableData";
        // A line break is inserted at every multiple of TEXT_LINE_CHANGE_NUM below the last index.
        // With a limit of 20 and 45 characters, breaks go in at 40 and then 20. Working from the
        // highest index down keeps the earlier positions valid.
        int indexMax = comment.Length;
        indexMax--;
        int textNum = TEXT_LINE_CHANGE_NUM;
        for (int i = indexMax / textNum; i > 0; --i)
        {
            comment = comment.Insert(textNum * i, "\n");
        }
        m_SkillExplain[7].SetText(comment);
        // The wrapped comment is stored in entry 7 but left hidden on this screen.
        m_SkillExplain[7].SetVisible(false);

        // The means text in entry 8 appears only for a skill that is not owned and has no price.
        // In that case the means text from SalesType is wrapped in parentheses.
        if (HaveFlag || moneyNum > 0 || goldNum > 0)
        {
            m_SkillExplain[8].SetVisible(false);
            m_SkillExplain[8].SetText(string.Empty);
        }
        else
        {
            // SalesType is cast straight to eItemMeans, and 0 is used when no info exists.
            int salesType = (skillInfoData != null) ? skillInfoData.SalesType : 0;
            string text = MenuCommon.GetItemMeansText((MenuServerDataMan.eItemMeans)salesType);
            text = "(" + text + ")";
            m_SkillExplain[8].SetVisible(true);
            m_SkillExplain[8].SetText(text);
        }

        // Number 3 now shows the damage of the inspected skill, or 1 without info. Gauge 0
        // compares m_EquipPower with m_SelectPower, where the list screen passed -1.0f.
        int damage_ = (skillInfoData != null) ? (int)GetDamage(itemID, -1) : 1;
        m_Number[3].ChangeDisp(damage_);
        m_GaugeMeter[0].ChangeDisp(m_EquipPower, m_SelectPower);

        m_Process = eProcess.EXPLAIN_SKILL;
    }

    // スキル売却確認ウィンドウの表示
    private void SetDrawConfirmSellSkill(bool changeProcess = false)
    {
        // The sell window opens for the inspected item, and the state then moves to the sell
        // confirmation.
        int itemID = m_TempSelectItem;
        m_WindowSellSkill.Open(itemID, false, true);

        m_Process = eProcess.CONFIRM_SELL_SKILL;
    }

    // スキルソートウィンドウの表示
    private void SetDrawSortSkill(bool changeProcess = false)
    {
        // The sort window is opened first and then given the four current sort settings, so it
        // shows the last chosen type, level, wrestler and limited filter.
        m_WindowSortSkill.Open();
        m_WindowSortSkill.SetSortCategory(m_SortSkillType, m_SortSkillLevel, m_SortSkillWrestler, m_SortLimitedFlag);

        m_Process = eProcess.SORT_SKILL;
    }

    //--------
    // 演出選択
    //--------
    // 演出選択を表示
    private void SetDrawSelectPerformance(bool changeProcess = false)
    {
        // 演出の一覧
        for (int i = 17; i <= 18; ++i)
        {
            // Sprites 17 and 18 frame the performance list, and only sprite 17 is animated.
            m_Sprite[i].gameObject.SetActive(true);
        }

        //アニメーション開始
        if (m_ProcessPlayAnimeStart)
        {
            for (int i = 17; i <= 17; ++i)
            {
                m_Sprite[i].AnimPlay(0);
                m_Sprite[i].AnimSample();
            }
        }

        // コンボ数の描画
        SetDispCombo(MonoSingleton<UserData>.instance.TagPerformance, MonoSingleton<UserData>.instance.TagVoiceNumber, -1, 0);

        // ボタン
        for (int i = 15; i <= 16; ++i)
        {
            m_Button[i].gameObject.SetActive(true);
        }

        // The sort and owned-filter button state for performances is refreshed on every redraw.
        SetDispButtonSortHavePerformance();

        // The performance list uses item window 1 and scroll bar 1 but shares swipe and scroll
        // slot 0 with the other lists.
        int itemWindowID = 1;
        int scrollWindowID = 0;
        int scrollBarID = 1;
        if (changeProcess)
        {
            // アイテムウィンドウを切り替える
            CsvToArray layout = new CsvToArray(m_ItemWindowSpriteLayout);
            // The list contents come from CreatePerformanceIDList, and its length is passed as the
            // count.
            int[] performanceIDs = CreatePerformanceIDList();
            m_ItemWindow[itemWindowID].Change(layout, performanceIDs, performanceIDs.Length);
            m_Scroll[scrollWindowID] = 0.0f;
            m_ItemWindow[itemWindowID].SetScrollV(m_Scroll[scrollWindowID]);
        }

        // The cursor index comes from m_SelectItem[m_SelectSlot], the same source the skill list
        // uses.
        m_ItemWindow[itemWindowID].SetCursor(m_SelectItem[m_SelectSlot]);
        m_ItemWindow[itemWindowID].SetVisible(true);
        m_ItemWindow[itemWindowID].SetDisableTime(0.3f);

        if (changeProcess)
        {
            // スクロールを決定
            float range1 = m_ItemWindow[itemWindowID].GetMaxScrollY() * -1;
            float range2 = 0.0f;
            m_InputSwipe[scrollWindowID].ResetScroll();
            m_InputSwipe[scrollWindowID].SetScrollLoop(false, false);
            m_InputSwipe[scrollWindowID].Initialize(range1, range2, m_Scroll[scrollWindowID], 0);
        }

        // スクロールボタン
        m_ScrollButton[scrollBarID].SetVisible(true);

        if (changeProcess)
        {
            // スクロールバーを決定
            float visibleDistance = m_ItemWindow[itemWindowID].GetWindowHeight();
            float totalDistance = m_ItemWindow[itemWindowID].GetMaxSizeY();
            m_ScrollButton[scrollBarID].ChangeDispParam(totalDistance, visibleDistance, 0.0f);
        }

        // The touched performance is reset to -1 before the state changes.
        m_TouchPerformanceID = -1;
        m_Process = eProcess.SELECT_PERFORMANCE;
    }

    // 演出の詳細を表示
    private void SetDrawExplainPerformance(bool changeProcess = false)
    {
        // Ownership comes from IsHavePerformance, not from the info data. The combo preview below
        // is drawn with the inspected ID in place of the current TagPerformance.
        int itemID = m_TempSelectItem;
        bool HaveFlag = MenuServerDataMan.GetComponent().IsHavePerformance(itemID);
        var performanceInfoData = MonoSingleton<PerformanceInfo>.instance.GetData(itemID);
        var shopItemPerformance = MenuServerDataMan.GetComponent().GetShopItemPerformanceData(itemID);

        bool isDispShop = !HaveFlag;
        bool isDispBuy = !HaveFlag;

        // 購入可能かをチェック.
        m_EnableBuy = false;
        // Affordability follows the same rule as for skills: either priced currency being covered
        // is enough, and a missing or zero price never enables buying.
        if (shopItemPerformance != null && shopItemPerformance.m_Money > 0)
        {
            m_EnableBuy |= (MonoSingleton<UserData>.instance.GameMoney >= shopItemPerformance.m_Money);
        }

        if (shopItemPerformance != null && shopItemPerformance.m_Gold > 0)
        {
            m_EnableBuy |= (MonoSingleton<UserData>.instance.SpecialMoney >= shopItemPerformance.m_Gold);
        }

        // 選択中の演出の説明
        for (int i = 19; i <= 22; ++i)
        {
            m_Sprite[i].gameObject.SetActive(true);
        }

        // Sprites 20 and 21 are the shop sprites of this detail frame. They show only when the
        // performance is not owned, and the shop flag can hide them again.
        m_Sprite[20].SetVisible(isDispShop);
        m_Sprite[21].SetVisible(isDispShop);

        if (shopItemPerformance != null && shopItemPerformance.m_EnableBuy == false)
        {
            m_Sprite[20].SetVisible(false);
            m_Sprite[21].SetVisible(false);
        }

        //アニメーション開始
        if (changeProcess && m_ProcessPlayAnimeStart)
        {
            // The opening animation plays on sprite 19 only, and only on entry with the animation
            // flag set.
            for (int i = 19; i <= 19; ++i)
            {
                m_Sprite[i].AnimPlay(0);
                m_Sprite[i].AnimSample();
            }
        }

        // コンボ数の描画
        SetDispCombo(itemID, MonoSingleton<UserData>.instance.TagVoiceNumber, -1, 0);

        // ボタン
        for (int i = 17; i <= 20; ++i)
        {
            m_Button[i].gameObject.SetActive(true);
        }

        // An owned performance can be viewed and changed. An unowned one with a price can be
        // viewed and bought unless the shop flag is false. Otherwise only viewing stays enabled.
        if (HaveFlag == true)
        {
            // 所持している.
            m_Button[18].SetDisable(false, false); // 閲覧する.
            m_Button[19].SetDisable(true, false); // 未所持.
            m_Button[20].SetDisable(false, false); // この演出を変更する.
        }
        else
        {
            if (shopItemPerformance != null)
            {
                if (shopItemPerformance.m_Money > 0 || shopItemPerformance.m_Gold > 0)
                {
                    // 未所持.
                    m_Button[18].SetDisable(false, false); // 閲覧する.
                    m_Button[19].SetDisable(false, false); // 未所持.
                    m_Button[20].SetDisable(true, false); // この演出を変更する.←※配信していない演出は装備出来なくする.

                    if (shopItemPerformance.m_EnableBuy == false)
                    {
                        m_Button[19].SetDisable(true, false); // 未所持.
                    }
                }
                else
                {
                    // 交換済み 閲覧する可.
                    m_Button[18].SetDisable(false, false); // 閲覧する.
                    m_Button[19].SetDisable(true, false); // 未所持.
                    m_Button[20].SetDisable(true, false); // この演出を変更する.
                }
            }
            else
            {
                // 交換済み 閲覧する可.
                m_Button[18].SetDisable(false, false); // 閲覧する.
                m_Button[19].SetDisable(true, false); // 未所持.
                m_Button[20].SetDisable(true, false); // この演出を変更する.
            }
        }

        // テキスト
        for (int i = 0; i < 4; ++i)
        {
            // Entries 1 and 2 are the prices and are handled below. Entries 0 and 3 are made
            // visible here, and entry 3 may be hidden again further on.
            if (i == 1 || i == 2)
            {
                continue;
            }
            m_PerformanceExplain[i].SetVisible(true);
        }

        m_PerformanceExplain[1].SetVisible(isDispBuy);
        m_PerformanceExplain[2].SetVisible(isDispBuy);

        if (shopItemPerformance != null && shopItemPerformance.m_EnableBuy == false)
        {
            m_PerformanceExplain[1].SetVisible(false);
            m_PerformanceExplain[2].SetVisible(false);
        }

        string performanceName = (performanceInfoData!=null) ? performanceInfoData.m_Name : "DisableData";

        // A missing shop entry gives -1 for both prices, which then shows as "----".
        int moneyNum = (shopItemPerformance != null) ? shopItemPerformance.m_Money : -1;
        int goldNum = (shopItemPerformance != null) ? shopItemPerformance.m_Gold : -1;

        string moneyStr = moneyNum > 0 ? moneyNum.ToString() : "----";
        string goldStr = goldNum > 0 ? goldNum.ToString() : "----";

        m_PerformanceExplain[0].SetText(performanceName);
        m_PerformanceExplain[1].SetText(moneyStr);
        m_PerformanceExplain[2].SetText(goldStr);

        // The means text shows only when the item is not owned and neither price is positive, and
        // it uses m_SalesType from the info.
        if (HaveFlag || moneyNum > 0 || goldNum > 0)
        {
            m_PerformanceExplain[3].SetVisible(false);
            m_PerformanceExplain[3].SetText(string.Empty);
        }
        else
        {
            int salesType = (performanceInfoData != null) ? performanceInfoData.m_SalesType : 0;
            string text = MenuCommon.GetItemMeansText((MenuServerDataMan.eItemMeans)salesType);
            text = "(" + text + ")";
            m_PerformanceExplain[3].SetVisible(true);
            m_PerformanceExplain[3].SetText(text);
        }

        m_Process = eProcess.EXPLAIN_PERFORMANCE;
    }

    //--------
    // ボイス選択
    //--------
    // ボイスの選択を表示
    private void SetDrawSelectVoice(bool changeProcess = false)
    {
        // ボイスの一覧
        for (int i = 23; i <= 24; ++i)
        {
            // Sprites 23 and 24 frame the voice list, and only sprite 23 is animated.
            m_Sprite[i].gameObject.SetActive(true);
        }

        //アニメーション開始
        if (m_ProcessPlayAnimeStart)
        {
            for (int i = 23; i <= 23; ++i)
            {
                m_Sprite[i].AnimPlay(0);
                m_Sprite[i].AnimSample();
            }                            
        }

        // コンボ数の描画
        SetDispCombo(MonoSingleton<UserData>.instance.TagPerformance, MonoSingleton<UserData>.instance.TagVoiceNumber, -1, 0);

        // ボタン
        for (int i = 21; i <= 22; ++i)
        {
            m_Button[i].gameObject.SetActive(true);
        }

        // The voice sort and filter buttons are refreshed on each redraw, just as for
        // performances.
        SetDispButtonSortHaveVoice();

        // The voice list uses item window 2 and scroll bar 2, with the shared swipe and scroll
        // slot 0.
        int itemWindowID = 2;
        int scrollWindowID = 0;
        int scrollBarID = 2;
        if (changeProcess)
        {
            // アイテムウィンドウを切り替える
            CsvToArray layout = new CsvToArray(m_ItemWindowSpriteLayout);
            // Voice IDs come from CreateVoiceIDList, and the list length sets the item count.
            int[] voiceIDs = CreateVoiceIDList();
            m_ItemWindow[itemWindowID].Change(layout, voiceIDs, voiceIDs.Length);
            m_Scroll[scrollWindowID] = 0.0f;
            m_ItemWindow[itemWindowID].SetScrollV(m_Scroll[scrollWindowID]);
        }

        m_ItemWindow[itemWindowID].SetCursor(m_SelectItem[m_SelectSlot]);
        m_ItemWindow[itemWindowID].SetVisible(true);
        m_ItemWindow[itemWindowID].SetDisableTime(0.3f);

        if (changeProcess)
        {
            // スクロールを決定
            float range1 = m_ItemWindow[itemWindowID].GetMaxScrollY() * -1;
            float range2 = 0.0f;
            m_InputSwipe[scrollWindowID].ResetScroll();
            m_InputSwipe[scrollWindowID].SetScrollLoop(false, false);
            m_InputSwipe[scrollWindowID].Initialize(range1, range2, m_Scroll[scrollWindowID], 0);
        }

        // スクロールボタン
        m_ScrollButton[scrollBarID].SetVisible(true);

        if (changeProcess)
        {
            // スクロールバーを決定
            float visibleDistance = m_ItemWindow[itemWindowID].GetWindowHeight();
            float totalDistance = m_ItemWindow[itemWindowID].GetMaxSizeY();
            m_ScrollButton[scrollBarID].ChangeDispParam(totalDistance, visibleDistance, 0.0f);
        }

        // The touched voice is cleared to -1 before entering SELECT_VOICE.
        m_TouchVoiceID = -1;
        m_Process = eProcess.SELECT_VOICE;
    }

    // ボイスの詳細を表示
    private void SetDrawExplainVoice(bool changeProcess = false)
    {
        int itemID = m_TempSelectItem;
        // Ownership is read from IsHaveVoice, while the name, line text and sales type come from
        // VoiceInfo.
        bool HaveFlag = MenuServerDataMan.GetComponent().IsHaveVoice(itemID);
        var voiceInfoData = MonoSingleton<VoiceInfo>.instance.GetData(itemID);
        var shopItemVoice = MenuServerDataMan.GetComponent().GetShopItemVoiceData(itemID);

        bool isDispShop = !HaveFlag;
        bool isDispBuy = !HaveFlag;

        // 購入可能かをチェック.
        m_EnableBuy = false;
        // The buy check uses the same OR over the two currencies as the other detail screens.
        if (shopItemVoice != null && shopItemVoice.m_Money > 0)
        {
            m_EnableBuy |= (MonoSingleton<UserData>.instance.GameMoney >= shopItemVoice.m_Money);
        }

        if (shopItemVoice != null && shopItemVoice.m_Gold > 0)
        {
            m_EnableBuy |= (MonoSingleton<UserData>.instance.SpecialMoney >= shopItemVoice.m_Gold);
        }

        // 選択中のボイスの説明
        for (int i = 25; i <= 28; ++i)
        {
            m_Sprite[i].gameObject.SetActive(true);
        }

        // Sprites 26 and 27 are the shop sprites, shown only when the voice is not owned and the
        // shop flag does not block them.
        m_Sprite[26].SetVisible(isDispShop);
        m_Sprite[27].SetVisible(isDispShop);

        if (shopItemVoice != null && shopItemVoice.m_EnableBuy == false)
        {
            m_Sprite[26].SetVisible(false);
            m_Sprite[27].SetVisible(false);
        }

        //アニメーション開始
        if (changeProcess && m_ProcessPlayAnimeStart)
        {
            // Only sprite 25 animates, and only when entering with the animation flag set.
            for (int i = 25; i <= 25; ++i)
            {
                m_Sprite[i].AnimPlay(0);
                m_Sprite[i].AnimSample();
            }
        }

        // コンボ数の描画
        int voiceId = MenuCommon.GetCharacterVoiceID(itemID);
        // The combo preview keeps the current TagPerformance but swaps in the voice ID derived
        // from the inspected item through GetCharacterVoiceID.
        SetDispCombo(MonoSingleton<UserData>.instance.TagPerformance, voiceId, -1, 0);

        // ボタン
        for (int i = 23; i <= 26; ++i)
        {
            m_Button[i].gameObject.SetActive(true);
        }

        // An owned voice can be listened to and changed. An unowned priced voice can be listened
        // to and bought unless the shop flag is false. Otherwise only listening is enabled.
        if (HaveFlag == true)
        {
            // 所有している
            m_Button[24].SetDisable(false, false); // 視聴する
            m_Button[25].SetDisable(true, false); // 未所持
            m_Button[26].SetDisable(false, false); // このボイスを変更する
        }
        else
        {
            if (shopItemVoice != null)
            {
                if (shopItemVoice.m_Money > 0 || shopItemVoice.m_Gold > 0)
                {
                    // 未所持.
                    m_Button[24].SetDisable(false, false); // 視聴する.
                    m_Button[25].SetDisable(false, false); // 未所持.
                    m_Button[26].SetDisable(true, false); // このボイスを変更する.←※配信していないボイスは装備出来なくする.

                    if (shopItemVoice.m_EnableBuy == false)
                    {
                        m_Button[25].SetDisable(true, false); // 未所持.
                    }
                }
                else
                {
                    // 交換済み 視聴する可.
                    m_Button[24].SetDisable(false, false); // 視聴する.
                    m_Button[25].SetDisable(true, false); // 未所持.
                    m_Button[26].SetDisable(true, false); // このボイスを変更する.
                }
            }
            else
            {
                // 交換済み 視聴する可.
                m_Button[24].SetDisable(false, false); // 視聴する.
                m_Button[25].SetDisable(true, false); // 未所持.
                m_Button[26].SetDisable(true, false); // このボイスを変更する.
            }
        }

        // テキスト
        for (int i = 0; i < 5; ++i)
        {
            // Entries 1 and 2 are the prices. Entries 0, 3 and 4 are turned on here, and entries 3
            // and 4 are set again further below.
            if (i == 1 || i == 2)
            {
                continue;
            }
            m_VoiceExplain[i].SetVisible(true);
        }

        m_VoiceExplain[1].SetVisible(isDispBuy);
        m_VoiceExplain[2].SetVisible(isDispBuy);

        if (shopItemVoice != null && shopItemVoice.m_EnableBuy == false)
        {
            m_VoiceExplain[1].SetVisible(false);
            m_VoiceExplain[2].SetVisible(false);
        }

        string voiceName = (voiceInfoData!=null) ? voiceInfoData.m_Name : "DisableData";
        string voiceComment = (voiceInfoData != null) ? voiceInfoData.m_Serif : "DisableData";

        // Prices fall back to -1 without a shop entry, and any value of 0 or below is shown as
        // "----".
        int moneyNum = (shopItemVoice != null) ? shopItemVoice.m_Money : -1;
        int goldNum = (shopItemVoice != null) ? shopItemVoice.m_Gold : -1;

        string moneyStr = moneyNum > 0 ? moneyNum.ToString() : "----";
        string goldStr = goldNum > 0 ? goldNum.ToString() : "----";

        m_VoiceExplain[0].SetText(voiceName);
        m_VoiceExplain[1].SetText(moneyStr);
        m_VoiceExplain[2].SetText(goldStr);
        // The voice line text is stored in entry 3 but kept hidden on this screen.
        m_VoiceExplain[3].SetText(voiceComment);
        m_VoiceExplain[3].SetVisible(false);

        // The means text shows only for an unowned voice with no positive price, and it uses
        // m_SalesType from VoiceInfo.
        if (HaveFlag || moneyNum > 0 || goldNum > 0)
        {
            m_VoiceExplain[4].SetVisible(false);
            m_VoiceExplain[4].SetText(string.Empty);
        }
        else
        {
            int salesType = (voiceInfoData != null) ? voiceInfoData.m_SalesType : 0;
            string text = MenuCommon.GetItemMeansText((MenuServerDataMan.eItemMeans)salesType);
            text = "(" + text + ")";
            m_VoiceExplain[4].SetVisible(true);
            m_VoiceExplain[4].SetText(text);
        }

        m_Process = eProcess.EXPLAIN_VOICE;
    }

    //--------
    // 二隊の編成
    //--------
    // 二隊の編成を表示.
    private void SetDrawSelectTwoPlatoons( bool changeProcess = false )
    {
        // 攻撃力などを反映.
        SetSkillPowerForID( m_SelectItem[m_SelectSlot], m_SelectItem[m_SelectSlot] );

        // Sprites 29 and 30 frame the two-platoon list. Sprite 3 is shown and sprite 2 hidden,
        // switching which of the pair appears on this screen.
        for ( int i = 29; i <= 30; ++i ) {
            m_Sprite[i].gameObject.SetActive( true );
        }
        m_Sprite[ 3].SetVisible( true );
        m_Sprite[ 2].SetVisible( false );

        //アニメーション開始
        if ( m_ProcessPlayAnimeStart )
        {
            // This loop animates only sprite 29, and only when m_ProcessPlayAnimeStart is set.
            for ( int i = 29; i <= 29; ++i )
            {
                m_Sprite[ i ].AnimPlay( 0 );
                m_Sprite[ i ].AnimSample();
            }
        }

        // ボタン
        for ( int i = 27; i <= 28; ++i ) {
            m_Button[ i ].gameObject.SetActive( true );
        }

        // The two-platoon sort and filter buttons are refreshed before the list is drawn.
        SetDispButtonSortHaveTwoPlatoons();

        // The two-platoon list uses item window 3 and scroll bar 3, with the shared swipe and
        // scroll slot 0.
        int itemWindowID = 3;
        int scrollWindowID = 0;
        int scrollBarID = 3;
        if ( changeProcess )
        {
            // アイテムウィンドウを切り替える.
            CsvToArray layout = new CsvToArray( m_ItemWindowSpriteLayout );
            // The IDs come from CreateTwoPlatoonsIDList, and the list length is passed as the
            // count.
            int[] detachIDs = CreateTwoPlatoonsIDList();
            m_ItemWindow[ itemWindowID ].Change( layout, detachIDs, detachIDs.Length );
            m_Scroll[ scrollWindowID ] = 0.0f;
            m_ItemWindow[ itemWindowID ].SetScrollV( m_Scroll[ scrollWindowID ] );
        }

        // The cursor again follows the item equipped in the selected slot.
        m_ItemWindow[ itemWindowID ].SetCursor( m_SelectItem[m_SelectSlot] );
        m_ItemWindow[ itemWindowID ].SetVisible( true );
        m_ItemWindow[ itemWindowID ].SetDisableTime( 0.3f );

        if ( changeProcess )
        {
            // スクロールを決定.
            float range1 = m_ItemWindow[ itemWindowID ].GetMaxScrollY() * -1;
            float range2 = 0.0f;
            m_InputSwipe[ scrollWindowID ].ResetScroll();
            m_InputSwipe[ scrollWindowID ].SetScrollLoop( false, false );
            m_InputSwipe[ scrollWindowID ].Initialize( range1, range2, m_Scroll[ scrollWindowID ], 0 );
        }

        // スクロールボタン.
        m_ScrollButton[ scrollBarID ].SetVisible( true );

        if ( changeProcess )
        {
            // スクロールバーを決定.
            float visibleDistance = m_ItemWindow[ itemWindowID ].GetWindowHeight();
            float totalDistance = m_ItemWindow[ itemWindowID ].GetMaxSizeY();
            m_ScrollButton[ scrollBarID ].ChangeDispParam( totalDistance, visibleDistance, 0.0f );
        }

        // テキスト.
        m_Text[ 0 ].SetVisible( false );

        // 数値.
        for ( int i = 3; i <= 3; ++i ) {
            m_Number[ i ].SetVisible( true );
        }

        // Number 3 is reused here for the damage readout, with the symbol turned off as on the
        // skill list.
        m_Number[ 3 ].SetUseSymbol( false );

        // ダメージ.
        int damage = (int)GetDamage( m_SelectItem[m_SelectSlot], -1 );
        // This screen writes to gauge 2 rather than gauge 0. It also passes the equipped item, not
        // 0, as the last argument of SetDispUserPowerUpRate.
        m_Number[ 3 ].ChangeDisp( damage );

        // ゲージ.
        m_GaugeMeter[ 2 ].ChangeDisp( m_EquipPower, -1.0f );

        // パーティー総合力の上昇率表示を更新.
        ChangeDispUserTotalPowerUpRate( m_SelectItem[m_SelectSlot] );

        // ユーザー総合力の上昇率の数値.
        SetDispUserPowerUpRate( true, false, m_SelectItem[m_SelectSlot] );

        // スキル所持制限の表示.
        int[] cursorSkillIds = {
            MonoSingleton<UserData>.instance.GetTagDeckSkillId( MonoSingleton<UserData>.instance.TagSkillSetId, 0 ),
            MonoSingleton<UserData>.instance.GetTagDeckSkillId( MonoSingleton<UserData>.instance.TagSkillSetId, 1 ),
            MonoSingleton<UserData>.instance.GetTagDeckSkillId( MonoSingleton<UserData>.instance.TagSkillSetId, 2 ),
        };
        // The skill limit display again receives deck slots 0 to 2 of the current TagSkillSetId.
        SetDispSelectSkillRegulationLimit( true, cursorSkillIds );

        // The touched skill is reset to -1 and the state becomes SELECT_TWO_PLATOONS, not
        // SELECT_SKILL.
        m_TouchSkillID = -1;
        m_Process = eProcess.SELECT_TWO_PLATOONS;
    }
}
