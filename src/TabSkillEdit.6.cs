using UnityEngine;

public partial class TabSkillEdit : MonoBehaviour
{
	/// <summary>
	/// Draws the slot-list screen for the selected deck: three skill slots (0-2), a performance
	/// slot (3) and a voice slot (4), with total power against the regulation limit. Ends in
	/// SELECT_SLOT; the changeProcess argument has no effect here.
	/// </summary>
	private void SetDrawSelectSlot(bool changeProcess = false)
	{
		// The left and right deck arrows are shown only when a neighbouring deck exists within
		// 0..DeckNum-1.
		m_EnableSelectDeckL = ((0 < MonoSingleton<UserData>.instance.SelectDeck) ? true : false);
		m_EnableSelectDeckR = ((MonoSingleton<UserData>.instance.SelectDeck < MonoSingleton<UserData>.instance.DeckNum - 1) ? true : false);
		for (int i = 0; i <= 2; i++)
		{
			m_SelectItem[i] = MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, i);
		}
		SetSkillPower(0, 0);
		GetUserTotalSkillAttack();
		for (int j = 2; j <= 4; j++)
		{
			m_Sprite[j].gameObject.SetActive(true);
		}
		// Sprites 3 and 4 and the total and limit numbers are hidden in the _01_Battle type.
		bool state = (m_Type != eType._01_Battle) ? true : false;
		for (int k = 3; k <= 4; k++)
		{
			m_Sprite[k].gameObject.SetActive(state);
		}
		SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int l = 0; l <= 4; l++)
		{
			m_Button[l].gameObject.SetActive(true);
		}
		m_Button[5].SetVisible(m_EnableSelectDeckL);
		m_Button[6].SetVisible(m_EnableSelectDeckR);
		for (int m = 0; m <= 2; m++)
		{
			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_SelectItem[m]);
			m_Icon[m].ChangeDisp((int)data.AttackAttribute);
			m_Icon[m].SetVisible(true);
		}
		m_Text[0].SetVisible(false);
		for (int n = 0; n < 5; n++)
		{
			if (m_SelectSlotName[n] != null)
			{
				m_SelectSlotName[n].SetVisible(true);
			}
			if (m_SelectSlotExplain[n] != null)
			{
				m_SelectSlotExplain[n].SetVisible(true);
			}
			if (m_SelectSlotExplainDiscipline[n] != null)
			{
				m_SelectSlotExplainDiscipline[n].SetVisible(true);
			}
			if (m_SelectSlotExplainCount[n] != null)
			{
				m_SelectSlotExplainCount[n].SetVisible(true);
			}
		}
		int playerDamageCondition = MenuCommon.GetPlayerDamageCondition();
		for (int num = 0; num <= 2; num++)
		{
			// An empty slot (id 0 or below) falls back to skill 1, so GetData always receives a
			// positive id and the row still fills.
			int num2 = (m_SelectItem[num] <= 0) ? 1 : m_SelectItem[num];
			SkillInfoData data2 = MonoSingleton<SkillInfo>.instance.GetData(num2);
			int num3 = data2.DefaultCount + data2.BaseAddCount;
			string text = (data2.AddCount < 1) ? string.Empty : ("＋" + data2.AddCount);
			// Discipline, and later damage, is padded to three characters so the formatted text
			// keeps its column width.
			string text2 = (0 <= data2.Discipline) ? data2.Discipline.ToString().PadRight(3, ' ') : string.Empty;
			int num4 = (int)GetDamage(num2, playerDamageCondition);
			// A discipline above the type's maximum is shown as that maximum. A negative maximum
			// means no limit applies.
			if (0 <= m_TypeDisciplineMax && data2.Discipline > m_TypeDisciplineMax)
			{
				text2 = ((0 <= m_TypeDisciplineMax) ? m_TypeDisciplineMax.ToString().PadRight(3, ' ') : string.Empty);
			}
			int num5 = m_TypeMaxSkillCount;
			// The shown use-count cap is the smallest of the type-wide limit, the limit for this
			// skill's attack attribute and the limit for its SkillRange. For example, limits of
			// 10, 6 and 8 give a cap of 6.
			num5 = ((num5 >= m_TypeMaxSkillAttributeCount[(int)data2.AttackAttribute]) ? m_TypeMaxSkillAttributeCount[(int)data2.AttackAttribute] : num5);
			num5 = ((num5 >= m_TypeMaxSkillLevelCount[data2.SkillRange]) ? m_TypeMaxSkillLevelCount[data2.SkillRange] : num5);
			// When base plus bonus exceeds the cap, the bonus is trimmed so the sum equals the
			// cap. With base 5, bonus 3 and cap 6, this shows "5＋1". With base 7 and cap 6, it
			// shows "6" with no bonus.
			if (num3 + data2.AddCount > num5)
			{
				if (num3 >= num5)
				{
					num3 = num5;
					text = string.Empty;
				}
				else
				{
					int num6 = num5 - num3;
					text = "＋" + num6;
				}
			}
			string text3 = num4.ToString().PadRight(3, ' ');
			string text4 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TSE_PARAM_SKILL_LEVEL_AND_DAMAGE, data2.SkillRange, text3);
			string text5 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, text2);
			string text6 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, num3 + text);
			m_SelectSlotName[num].SetText(data2.SkillName);
			m_SelectSlotExplain[num].SetText(text4);
			m_SelectSlotExplainDiscipline[num].SetText(text5);
			m_SelectSlotExplainCount[num].SetText(text6);
		}
		for (int num7 = 3; num7 <= 3; num7++)
		{
			// Performance ids below 1 fall back to 1. Voice ids below 0 fall back to 0 instead, so
			// voice 0 is a valid entry.
			int num8 = (m_SelectItem[num7] <= 0) ? 1 : m_SelectItem[num7];
			PerformanceInfoData data3 = MonoSingleton<PerformanceInfo>.instance.GetData(num8);
			m_SelectSlotName[num7].SetText(data3.m_Name);
		}
		for (int num9 = 4; num9 <= 4; num9++)
		{
			int num10 = (m_SelectItem[num9] >= 0) ? m_SelectItem[num9] : 0;
			VoiceInfoData data4 = MonoSingleton<VoiceInfo>.instance.GetData(num10);
			m_SelectSlotName[num9].SetText(data4.m_Name);
			m_SelectSlotExplain[num9].SetText(data4.m_Serif);
			// The serif line is cleared right after it is set, so the voice row shows only the
			// name.
			m_SelectSlotExplain[num9].SetText(string.Empty);
		}
		m_Number[3].ChangeDisp(m_AddPower);
		m_Number[3].SetVisible(false);
		// Decks are 0-based internally but shown to the player starting at 1.
		int num11 = MonoSingleton<UserData>.instance.SelectDeck + 1;
		m_Number[0].ChangeDisp(num11);
		m_Number[0].SetVisible(true);
		m_Number[1].ChangeDisp(m_TotalPower);
		bool flag = true;
		flag &= ((m_Type != eType._01_Battle) ? true : false);
		m_Number[1].SetVisible(flag);
		// The total power animates only when it goes over the regulation maximum. Equal to the
		// maximum counts as within the limit.
		bool flag2 = (m_TotalPower <= m_RegulationMaxPower) ? false : true;
		m_Number[1].SetAnime(flag2, 1f, 0);
		m_Number[2].ChangeDisp(m_RegulationMaxPower);
		// The limit number is shown only for a positive regulation maximum. Zero or below is
		// treated as no limit.
		bool flag3 = (0 < m_RegulationMaxPower) ? true : false;
		flag3 &= ((m_Type != eType._01_Battle) ? true : false);
		m_Number[2].SetVisible(flag3);
		m_GaugeMeter[0].ChangeDisp((float)m_EquipPower, -1f);
		SetDispUserPowerUpRate(false, false);
		m_Process = eProcess.SELECT_SLOT;
		if (changeProcess)
		{
		}
	}

	/// <summary>
	/// Draws the skill picker for m_SelectSlot. A true changeProcess rebuilds the list, resets the
	/// scroll to the top and re-initialises swipe bounds. A false one only refreshes the cursor and
	/// the values shown.
	/// </summary>
	private void SetDrawSelectSkill(bool changeProcess = false)
	{
		SetSkillPowerForID(m_SelectItem[m_SelectSlot], m_SelectItem[m_SelectSlot]);
		for (int i = 5; i <= 6; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}
		if (m_ProcessPlayAnimeStart)
		{
			for (int j = 5; j <= 5; j++)
			{
				m_Sprite[j].AnimPlay(0);
				m_Sprite[j].AnimSample();
			}
		}
		SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int k = 7; k <= 8; k++)
		{
			m_Button[k].gameObject.SetActive(true);
		}
		for (int l = 4; l <= 4; l++)
		{
			m_Icon[l].SetVisible(true);
		}
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		if (changeProcess)
		{
			CsvToArray itemWindowSpriteLayout = new CsvToArray(m_ItemWindowSpriteLayout);
			int[] array = CreateSkillIDList();
			m_ItemWindow[num].Change(itemWindowSpriteLayout, array, array.Length);
			m_Scroll[num2] = 0f;
			m_ItemWindow[num].SetScrollV(m_Scroll[num2]);
		}
		m_ItemWindow[num].SetCursor(m_SelectItem[m_SelectSlot]);
		m_ItemWindow[num].SetVisible(true);
		// The window ignores input for 0.3 s after opening, so the tap that opened it does not
		// also select an item.
		m_ItemWindow[num].SetDisableTime(0.3f);
		if (changeProcess)
		{
			float maxScrollY = m_ItemWindow[num].GetMaxScrollY();
			// Swipe runs from -maxScroll up to 0, so 0 is the top of the list.
			float scrollMinPos = maxScrollY * -1f;
			float scrollMaxPos = 0f;
			m_InputSwipe[num2].ResetScroll();
			m_InputSwipe[num2].SetScrollLoop(false, false);
			m_InputSwipe[num2].Initialize(scrollMinPos, scrollMaxPos, m_Scroll[num2], 0);
		}
		m_ScrollButton[num3].SetVisible(true);
		if (changeProcess)
		{
			float windowHeight = m_ItemWindow[num].GetWindowHeight();
			float maxSizeY = m_ItemWindow[num].GetMaxSizeY();
			m_ScrollButton[num3].ChangeDispParam(maxSizeY, windowHeight, 0f);
		}
		m_Text[0].SetVisible(false);
		m_Number[3].SetVisible(true);
		m_Number[3].SetUseSymbol(false);
		int v = (int)GetDamage(m_SelectItem[m_SelectSlot], -1);
		m_Number[3].ChangeDisp(v);
		m_GaugeMeter[0].ChangeDisp((float)m_EquipPower, -1f);
		ChangeDispUserTotalPowerUpRate(m_SelectItem[m_SelectSlot]);
		SetDispUserPowerUpRate(true, false);
		// The regulation limit check uses the stored deck contents, not m_SelectItem, so it
		// reflects the saved deck.
		int[] ids = new int[]
		{
			MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 0),
			MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 1),
			MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 2)
		};
		SetDispSelectSkillRegulationLimit(true, ids);
		// -1 means no item is being touched yet.
		m_TouchSkillID = -1;
		m_Process = eProcess.SELECT_SKILL;
	}

	/// <summary>
	/// Draws the detail view of m_TempSelectItem: owned state, shop prices and the buy, equip and
	/// sell buttons. The data and the shop entry may be null; fallback values keep the view
	/// drawable in that case.
	/// </summary>
	private void SetDrawExplainSkill(bool changeProcess = false)
	{
		int tempSelectItem = m_TempSelectItem;
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(tempSelectItem);
		MenuServerDataMan.ShopItemParam shopItemSkillData = MenuServerDataMan.GetComponent().GetShopItemSkillData(tempSelectItem);
		bool flag = data != null && data.HaveFlag;
		bool flag2 = (!flag) ? true : false;
		// Buying is possible if either currency covers its price. A price of 0 or below means that
		// currency is not offered.
		this.m_EnableBuy = false;
		if (shopItemSkillData != null && shopItemSkillData.m_Money > 0)
		{
			this.m_EnableBuy |= ((MonoSingleton<UserData>.instance.GameMoney >= shopItemSkillData.m_Money) ? true : false);
		}
		if (shopItemSkillData != null && shopItemSkillData.m_Gold > 0)
		{
			this.m_EnableBuy |= ((MonoSingleton<UserData>.instance.SpecialMoney >= shopItemSkillData.m_Gold) ? true : false);
		}
		SetSkillPowerForID(-1, tempSelectItem);
		for (int i = 10; i <= 14; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}
		m_Sprite[13].SetVisible(flag2);
		m_Sprite[14].SetVisible(flag2);
		// Price sprites and price texts appear only for unowned items whose shop entry allows
		// buying.
		if (shopItemSkillData == null || !shopItemSkillData.m_EnableBuy)
		{
			m_Sprite[13].SetVisible(false);
			m_Sprite[14].SetVisible(false);
		}
		int num = 12;
		string skillPhotoTexturePath = MenuCommon.GetSkillPhotoTexturePath(tempSelectItem);
		Rect rRect = new Rect(0f, 0f, m_SpriteInit[num].m_Rect.width, m_SpriteInit[num].m_Rect.height);
		m_Sprite[num].ChangeSpriteTexture(skillPhotoTexturePath, rRect, false);
		if (changeProcess && m_ProcessPlayAnimeStart)
		{
			for (int j = 10; j <= 10; j++)
			{
				m_Sprite[j].AnimPlay(0);
				m_Sprite[j].AnimSample();
			}
		}
		SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, m_SelectSlot, tempSelectItem);
		for (int k = 9; k <= 13; k++)
		{
			m_Button[k].gameObject.SetActive(true);
		}
		// Button states by case. Owned items cannot be bought again. Equip is disabled when the
		// item is already in this slot. Sell needs BaseAddCount above 0 and IsSale. Unowned items
		// priced in either currency can be bought when the shop allows it. Anything else can only
		// be closed or viewed.
		if (flag)
		{
			m_Button[10].SetDisable(false, false);
			m_Button[11].SetDisable(true, false);
			m_Button[12].SetDisable(false, false);
			m_Button[13].SetDisable(false, false);
			if (m_SelectItem[m_SelectSlot] == tempSelectItem)
			{
				m_Button[12].SetDisable(true, false);
			}
			if (data == null || data.BaseAddCount <= 0 || !data.IsSale)
			{
				m_Button[13].SetDisable(true, false);
			}
		}
		else if (shopItemSkillData != null && (shopItemSkillData.m_Money > 0 || shopItemSkillData.m_Gold > 0))
		{
			m_Button[10].SetDisable(false, false);
			m_Button[11].SetDisable(false, false);
			m_Button[12].SetDisable(true, false);
			m_Button[13].SetDisable(true, false);
			if (!shopItemSkillData.m_EnableBuy)
			{
				m_Button[11].SetDisable(true, false);
			}
		}
		else
		{
			m_Button[10].SetDisable(false, false);
			m_Button[11].SetDisable(true, false);
			m_Button[12].SetDisable(true, false);
			m_Button[13].SetDisable(true, false);
		}
		int num2 = (data != null) ? data.MaxEnhanceLevel : 0;
		m_Number[14].ChangeDisp(num2);
		m_Number[14].SetVisible(true);
		// The discipline gauge is shown only for owned skills and is scaled to 100.
		bool state = (!flag) ? false : true;
		for (int l = 1; l <= 1; l++)
		{
			m_GaugeMeter[l].SetVisible(state);
		}
		m_SelectDisciplinePoint = ((data != null) ? data.DisciplinePoint : 0f);
		m_GaugeMeter[1].ChangeDisp(m_SelectDisciplinePoint, 100f);
		int changeAttribute = (int)((data != null) ? data.AttackAttribute : BattleConst.eAttackAttribute.STRIKE);
		m_Icon[3].ChangeDisp(changeAttribute);
		for (int m = 3; m <= 3; m++)
		{
			m_Icon[m].SetVisible(true);
		}
		int v = 0;
		for (int n = 0; n < 9; n++)
		{
			if (n != 5 && n != 6)
			{
				m_SkillExplain[n].SetVisible(true);
			}
		}
		m_SkillExplain[5].SetVisible(flag2);
		m_SkillExplain[6].SetVisible(flag2);
		if (shopItemSkillData == null || !shopItemSkillData.m_EnableBuy)
		{
			m_SkillExplain[5].SetVisible(false);
			m_SkillExplain[6].SetVisible(false);
		}
		string changeText = (data != null) ? data.SkillName : "DisableData";
		int num3 = (data != null) ? data.Damage : 1;
		int num4 = (data != null) ? data.Discipline : 0;
		int num5 = (data != null) ? data.MaxEnhanceLevel : 0;
		int num6 = (data != null) ? data.DefaultCount : 1;
		int num7 = (data != null) ? data.BaseAddCount : 0;
		int num8 = num6 + num7;
		string text = (data != null && 1 <= data.AddCount) ? ("＋" + data.AddCount) : string.Empty;
		int num9 = (shopItemSkillData != null) ? shopItemSkillData.m_Money : -1;
		int num10 = (shopItemSkillData != null) ? shopItemSkillData.m_Gold : -1;
		// Shows MAX in red once the discipline reaches MaxEnhanceLevel.
		string text2 = (num5 > num4) ? num4.ToString() : "<color=#ff2222ff>MAX</color>";
		string text3 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, (data != null) ? data.SkillRange : 0);
		string text4 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, num3);
		string text5 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, text2);
		string text6 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, num8 + text);
		string changeText2 = (num9 > 0) ? num9.ToString() : "----";
		string changeText3 = (num10 > 0) ? num10.ToString() : "----";
		m_SkillExplain[0].SetText(changeText);
		m_SkillExplain[1].SetText(text3);
		m_SkillExplain[2].SetText(text4);
		m_SkillExplain[3].SetText(text5);
		m_SkillExplain[4].SetText(text6);
		m_SkillExplain[5].SetText(changeText2);
		m_SkillExplain[6].SetText(changeText3);
		// Names longer than 16 characters are squeezed horizontally by 3.5% per extra character. A
		// 20-character name scales to 1 - 4*0.035 = 0.86. Names beyond about 44 characters would
		// reach zero or a negative scale.
		int num11 = 16;
		if (changeText.Length <= num11)
		{
			m_SkillExplain[0].transform.localScale = Vector3.one;
		}
		else
		{
			float num12 = 1f - (float)(changeText.Length - num11) * 0.035f;
			m_SkillExplain[0].transform.localScale = new Vector3(num12, 1f, 1f);
		}
		string text7 = (data != null) ? data.SkillComment : "DisableData";
		// Breaks are inserted every 20 characters, working from the end so earlier insert
		// positions stay valid. Using length-1 avoids a break after a final full line: a
		// 40-character comment gets one break at 20, not a second at 40.
		int length = text7.Length;
		length--;
		int num13 = 20;
		for (int num14 = length / num13; num14 > 0; num14--)
		{
			text7 = text7.Insert(num13 * num14, "\n");
		}
		m_SkillExplain[7].SetText(text7);
		m_SkillExplain[7].SetVisible(false);
		// The acquisition-means text is shown only for items that are neither owned nor
		// purchasable.
		if (flag || 0 < num9 || 0 < num10)
		{
			m_SkillExplain[8].SetVisible(false);
			m_SkillExplain[8].SetText(string.Empty);
		}
		else
		{
			int num15 = (data != null) ? data.SalesType : 0;
			string itemMeansText = MenuCommon.GetItemMeansText((MenuServerDataMan.eItemMeans)num15);
			itemMeansText = "(" + itemMeansText + ")";
			m_SkillExplain[8].SetVisible(true);
			m_SkillExplain[8].SetText(itemMeansText);
		}
		v = ((data != null) ? ((int)GetDamage(tempSelectItem, -1)) : 1);
		m_Number[3].ChangeDisp(v);
		m_GaugeMeter[0].ChangeDisp((float)m_EquipPower, (float)m_SelectPower);
		m_Process = eProcess.EXPLAIN_SKILL;
	}

	/// <summary>
	/// Opens the sell confirmation for m_TempSelectItem. The window handles the rest, and the
	/// process moves to CONFIRM_SELL_SKILL.
	/// </summary>
	private void SetDrawConfirmSellSkill(bool changeProcess = false)
	{
		int tempSelectItem = m_TempSelectItem;
		m_WindowSellSkill.Open(tempSelectItem, false, true);
		m_Process = eProcess.CONFIRM_SELL_SKILL;
	}

	/// <summary>
	/// Opens the sort window preloaded with the current sort filters.
	/// </summary>
	private void SetDrawSortSkill(bool changeProcess = false)
	{
		m_WindowSortSkill.Open();
		m_WindowSortSkill.SetSortCategory(m_SortSkillType, m_SortSkillLevel, m_SortSkillWrestler, m_SortLimitedFlag);
		m_Process = eProcess.SORT_SKILL;
	}

	/// <summary>
	/// Same flow as the skill picker, using item window 1 and scroll button 1. It shares swipe and
	/// scroll index 0 with the other pickers, so only one of them should be active at a time.
	/// </summary>
	private void SetDrawSelectPerformance(bool changeProcess = false)
	{
		for (int i = 15; i <= 16; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}
		if (m_ProcessPlayAnimeStart)
		{
			for (int j = 15; j <= 15; j++)
			{
				m_Sprite[j].AnimPlay(0);
				m_Sprite[j].AnimSample();
			}
		}
		SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int k = 14; k <= 15; k++)
		{
			m_Button[k].gameObject.SetActive(true);
		}
		SetDispButtonSortHavePerformance();
		int num = 1;
		int num2 = 0;
		int num3 = 1;
		if (changeProcess)
		{
			CsvToArray itemWindowSpriteLayout = new CsvToArray(m_ItemWindowSpriteLayout);
			int[] array = CreatePerformanceIDList();
			m_ItemWindow[num].Change(itemWindowSpriteLayout, array, array.Length);
			m_Scroll[num2] = 0f;
			m_ItemWindow[num].SetScrollV(m_Scroll[num2]);
		}
		m_ItemWindow[num].SetCursor(m_SelectItem[m_SelectSlot]);
		m_ItemWindow[num].SetVisible(true);
		m_ItemWindow[num].SetDisableTime(0.3f);
		if (changeProcess)
		{
			float maxScrollY = m_ItemWindow[num].GetMaxScrollY();
			float scrollMinPos = maxScrollY * -1f;
			float scrollMaxPos = 0f;
			m_InputSwipe[num2].ResetScroll();
			m_InputSwipe[num2].SetScrollLoop(false, false);
			m_InputSwipe[num2].Initialize(scrollMinPos, scrollMaxPos, m_Scroll[num2], 0);
		}
		m_ScrollButton[num3].SetVisible(true);
		if (changeProcess)
		{
			float windowHeight = m_ItemWindow[num].GetWindowHeight();
			float maxSizeY = m_ItemWindow[num].GetMaxSizeY();
			m_ScrollButton[num3].ChangeDispParam(maxSizeY, windowHeight, 0f);
		}
		m_TouchPerformanceID = -1;
		m_Process = eProcess.SELECT_PERFORMANCE;
	}

	/// <summary>
	/// Draws the performance detail view. The combo preview uses the item under view instead of the
	/// equipped performance, so the player sees what it would look like.
	/// </summary>
	private void SetDrawExplainPerformance(bool changeProcess = false)
	{
		int tempSelectItem = m_TempSelectItem;
		bool flag = MenuServerDataMan.GetComponent().IsHavePerformance(tempSelectItem);
		PerformanceInfoData data = MonoSingleton<PerformanceInfo>.instance.GetData(tempSelectItem);
		MenuServerDataMan.ShopItemParam shopItemPerformanceData = MenuServerDataMan.GetComponent().GetShopItemPerformanceData(tempSelectItem);
		bool flag2 = (!flag) ? true : false;
		this.m_EnableBuy = false;
		if (shopItemPerformanceData != null && shopItemPerformanceData.m_Money > 0)
		{
			this.m_EnableBuy |= ((MonoSingleton<UserData>.instance.GameMoney >= shopItemPerformanceData.m_Money) ? true : false);
		}
		if (shopItemPerformanceData != null && shopItemPerformanceData.m_Gold > 0)
		{
			this.m_EnableBuy |= ((MonoSingleton<UserData>.instance.SpecialMoney >= shopItemPerformanceData.m_Gold) ? true : false);
		}
		for (int i = 17; i <= 20; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}
		m_Sprite[18].SetVisible(flag2);
		m_Sprite[19].SetVisible(flag2);
		if (shopItemPerformanceData == null || !shopItemPerformanceData.m_EnableBuy)
		{
			m_Sprite[18].SetVisible(false);
			m_Sprite[19].SetVisible(false);
		}
		if (changeProcess && m_ProcessPlayAnimeStart)
		{
			for (int j = 17; j <= 17; j++)
			{
				m_Sprite[j].AnimPlay(0);
				m_Sprite[j].AnimSample();
			}
		}
		SetDispCombo(tempSelectItem, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int k = 16; k <= 19; k++)
		{
			m_Button[k].gameObject.SetActive(true);
		}
		if (flag)
		{
			m_Button[17].SetDisable(false, false);
			m_Button[18].SetDisable(true, false);
			m_Button[19].SetDisable(false, false);
		}
		else if (shopItemPerformanceData != null && (shopItemPerformanceData.m_Money > 0 || shopItemPerformanceData.m_Gold > 0))
		{
			m_Button[17].SetDisable(false, false);
			m_Button[18].SetDisable(false, false);
			m_Button[19].SetDisable(true, false);
			if (!shopItemPerformanceData.m_EnableBuy)
			{
				m_Button[18].SetDisable(true, false);
			}
		}
		else
		{
			m_Button[17].SetDisable(false, false);
			m_Button[18].SetDisable(true, false);
			m_Button[19].SetDisable(true, false);
		}
		// Up to four special-parts ids are kept, right-aligned into m_SelectCompIDList. With 2
		// ids, entries 2 and 3 are filled and 0 and 1 stay 0.
		int[] specialPartsDataIDListForItemID = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataIDListForItemID(MenuServerDataMan.eItemKind.PERFORMANCE, tempSelectItem);
		int num = (specialPartsDataIDListForItemID != null) ? specialPartsDataIDListForItemID.Length : 0;
		if (4 < num)
		{
			num = 4;
		}
		for (int l = 0; l < 4; l++)
		{
			m_SelectCompIDList[l] = 0;
		}
		m_SelectCompID = 0;
		m_SelectCompIndex = 0;
		for (int m = 0; m < num; m++)
		{
			int num2 = 3 - m;
			int num3 = num - 1 - m;
			m_SelectCompIDList[num2] = specialPartsDataIDListForItemID[num3];
		}
		// Completion buttons 20-23 map to the list from the right: n = 0 is button 23 with the
		// last id. Where several ids have marks, the loop runs right to left and keeps overwriting
		// m_SelectCompID and m_SelectCompIndex, so the leftmost marked entry ends up selected. A
		// mark number of 0 hides the button.
		for (int n = 0; n < 4; n++)
		{
			int num4 = 20 + (3 - n);
			int num5 = 0;
			if (n < num)
			{
				int num6 = num - 1 - n;
				SpecialPartsData specialPartsDataMulti = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataMulti(specialPartsDataIDListForItemID[num6]);
				num5 = specialPartsDataMulti.m_MarkNo;
			}
			if (0 < num5)
			{
				m_Button[num4].SetVisible(true);
				string path = "Ui/Textures/Icon/new_mark";
				string name = "complete_button_" + num5 + ".png";
				string name2 = "complete_button_" + num5 + "_on.png";
				m_Button[num4].GetInActiveSprite().ChangeSpriteTexture(path, name, false);
				m_Button[num4].GetActiveSprite().ChangeSpriteTexture(path, name2, false);
				int num7 = num - 1 - n;
				m_SelectCompID = specialPartsDataIDListForItemID[num7];
				m_SelectCompIndex = 3 - n;
			}
			else
			{
				m_Button[num4].SetVisible(false);
			}
		}
		for (int num8 = 0; num8 < 4; num8++)
		{
			if (num8 != 1 && num8 != 2)
			{
				m_PerformanceExplain[num8].SetVisible(true);
			}
		}
		m_PerformanceExplain[1].SetVisible(flag2);
		m_PerformanceExplain[2].SetVisible(flag2);
		if (shopItemPerformanceData == null || !shopItemPerformanceData.m_EnableBuy)
		{
			m_PerformanceExplain[1].SetVisible(false);
			m_PerformanceExplain[2].SetVisible(false);
		}
		string changeText = (data != null) ? data.m_Name : "DisableData";
		int num9 = (shopItemPerformanceData != null) ? shopItemPerformanceData.m_Money : -1;
		int num10 = (shopItemPerformanceData != null) ? shopItemPerformanceData.m_Gold : -1;
		string changeText2 = (num9 > 0) ? num9.ToString() : "----";
		string changeText3 = (num10 > 0) ? num10.ToString() : "----";
		m_PerformanceExplain[0].SetText(changeText);
		m_PerformanceExplain[1].SetText(changeText2);
		m_PerformanceExplain[2].SetText(changeText3);
		if (flag || 0 < num9 || 0 < num10)
		{
			m_PerformanceExplain[3].SetVisible(false);
			m_PerformanceExplain[3].SetText(string.Empty);
		}
		else
		{
			int num11 = (data != null) ? data.m_SalesType : 0;
			string itemMeansText = MenuCommon.GetItemMeansText((MenuServerDataMan.eItemMeans)num11);
			itemMeansText = "(" + itemMeansText + ")";
			m_PerformanceExplain[3].SetVisible(true);
			m_PerformanceExplain[3].SetText(itemMeansText);
		}
		m_Process = eProcess.EXPLAIN_PERFORMANCE;
	}

	/// <summary>
	/// Same flow as the skill picker, using item window 2 and scroll button 2.
	/// </summary>
	private void SetDrawSelectVoice(bool changeProcess = false)
	{
		for (int i = 21; i <= 22; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}
		if (m_ProcessPlayAnimeStart)
		{
			for (int j = 21; j <= 21; j++)
			{
				m_Sprite[j].AnimPlay(0);
				m_Sprite[j].AnimSample();
			}
		}
		SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int k = 24; k <= 25; k++)
		{
			m_Button[k].gameObject.SetActive(true);
		}
		SetDispButtonSortHaveVoice();
		int num = 2;
		int num2 = 0;
		int num3 = 2;
		if (changeProcess)
		{
			CsvToArray itemWindowSpriteLayout = new CsvToArray(m_ItemWindowSpriteLayout);
			int[] array = CreateVoiceIDList();
			m_ItemWindow[num].Change(itemWindowSpriteLayout, array, array.Length);
			m_Scroll[num2] = 0f;
			m_ItemWindow[num].SetScrollV(m_Scroll[num2]);
		}
		m_ItemWindow[num].SetCursor(m_SelectItem[m_SelectSlot]);
		m_ItemWindow[num].SetVisible(true);
		m_ItemWindow[num].SetDisableTime(0.3f);
		if (changeProcess)
		{
			float maxScrollY = m_ItemWindow[num].GetMaxScrollY();
			float scrollMinPos = maxScrollY * -1f;
			float scrollMaxPos = 0f;
			m_InputSwipe[num2].ResetScroll();
			m_InputSwipe[num2].SetScrollLoop(false, false);
			m_InputSwipe[num2].Initialize(scrollMinPos, scrollMaxPos, m_Scroll[num2], 0);
		}
		m_ScrollButton[num3].SetVisible(true);
		if (changeProcess)
		{
			float windowHeight = m_ItemWindow[num].GetWindowHeight();
			float maxSizeY = m_ItemWindow[num].GetMaxSizeY();
			m_ScrollButton[num3].ChangeDispParam(maxSizeY, windowHeight, 0f);
		}
		m_TouchVoiceID = -1;
		m_Process = eProcess.SELECT_VOICE;
	}
}
