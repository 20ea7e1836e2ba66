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
		this.m_EnableSelectDeckL = ((0 < MonoSingleton<UserData>.instance.SelectDeck) ? true : false);
		this.m_EnableSelectDeckR = ((MonoSingleton<UserData>.instance.SelectDeck < MonoSingleton<UserData>.instance.DeckNum - 1) ? true : false);
		for (int i = 0; i <= 2; i++)
		{
			this.m_SelectItem[i] = MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, i);
		}
		this.SetSkillPower(0, 0);
		this.GetUserTotalSkillAttack();
		for (int j = 2; j <= 4; j++)
		{
			this.m_Sprite[j].gameObject.SetActive(true);
		}
		// Sprites 3 and 4 and the total and limit numbers are hidden in the _01_Battle type.
		bool state = (this.m_Type != TabSkillEdit.eType._01_Battle) ? true : false;
		for (int k = 3; k <= 4; k++)
		{
			this.m_Sprite[k].gameObject.SetActive(state);
		}
		this.SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int l = 0; l <= 4; l++)
		{
			this.m_Button[l].gameObject.SetActive(true);
		}
		this.m_Button[5].SetVisible(this.m_EnableSelectDeckL);
		this.m_Button[6].SetVisible(this.m_EnableSelectDeckR);
		for (int m = 0; m <= 2; m++)
		{
			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(this.m_SelectItem[m]);
			this.m_Icon[m].ChangeDisp((int)data.AttackAttribute);
			this.m_Icon[m].SetVisible(true);
		}
		this.m_Text[0].SetVisible(false);
		for (int n = 0; n < 5; n++)
		{
			if (this.m_SelectSlotName[n] != null)
			{
				this.m_SelectSlotName[n].SetVisible(true);
			}
			if (this.m_SelectSlotExplain[n] != null)
			{
				this.m_SelectSlotExplain[n].SetVisible(true);
			}
			if (this.m_SelectSlotExplainDiscipline[n] != null)
			{
				this.m_SelectSlotExplainDiscipline[n].SetVisible(true);
			}
			if (this.m_SelectSlotExplainCount[n] != null)
			{
				this.m_SelectSlotExplainCount[n].SetVisible(true);
			}
		}
		int playerDamageCondition = MenuCommon.GetPlayerDamageCondition();
		for (int num = 0; num <= 2; num++)
		{
			// An empty slot (id 0 or below) falls back to skill 1, so GetData always receives a
			// positive id and the row still fills.
			int num2 = (this.m_SelectItem[num] <= 0) ? 1 : this.m_SelectItem[num];
			SkillInfoData data2 = MonoSingleton<SkillInfo>.instance.GetData(num2);
			int num3 = data2.DefaultCount + data2.BaseAddCount;
			string text = (data2.AddCount < 1) ? string.Empty : ("＋" + data2.AddCount);
			// Discipline, and later damage, is padded to three characters so the formatted text
			// keeps its column width.
			string text2 = (0 <= data2.Discipline) ? data2.Discipline.ToString().PadRight(3, ' ') : string.Empty;
			int num4 = (int)this.GetDamage(num2, playerDamageCondition);
			// A discipline above the type's maximum is shown as that maximum. A negative maximum
			// means no limit applies.
			if (0 <= this.m_TypeDisciplineMax && data2.Discipline > this.m_TypeDisciplineMax)
			{
				text2 = ((0 <= this.m_TypeDisciplineMax) ? this.m_TypeDisciplineMax.ToString().PadRight(3, ' ') : string.Empty);
			}
			int num5 = this.m_TypeMaxSkillCount;
			// The shown use-count cap is the smallest of the type-wide limit, the limit for this
			// skill's attack attribute and the limit for its SkillRange. For example, limits of
			// 10, 6 and 8 give a cap of 6.
			num5 = ((num5 >= this.m_TypeMaxSkillAttributeCount[(int)data2.AttackAttribute]) ? this.m_TypeMaxSkillAttributeCount[(int)data2.AttackAttribute] : num5);
			num5 = ((num5 >= this.m_TypeMaxSkillLevelCount[data2.SkillRange]) ? this.m_TypeMaxSkillLevelCount[data2.SkillRange] : num5);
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
			this.m_SelectSlotName[num].SetText(data2.SkillName);
			this.m_SelectSlotExplain[num].SetText(text4);
			this.m_SelectSlotExplainDiscipline[num].SetText(text5);
			this.m_SelectSlotExplainCount[num].SetText(text6);
		}
		for (int num7 = 3; num7 <= 3; num7++)
		{
			// Performance ids below 1 fall back to 1. Voice ids below 0 fall back to 0 instead, so
			// voice 0 is a valid entry.
			int num8 = (this.m_SelectItem[num7] <= 0) ? 1 : this.m_SelectItem[num7];
			PerformanceInfoData data3 = MonoSingleton<PerformanceInfo>.instance.GetData(num8);
			this.m_SelectSlotName[num7].SetText(data3.m_Name);
		}
		for (int num9 = 4; num9 <= 4; num9++)
		{
			int num10 = (this.m_SelectItem[num9] >= 0) ? this.m_SelectItem[num9] : 0;
			VoiceInfoData data4 = MonoSingleton<VoiceInfo>.instance.GetData(num10);
			this.m_SelectSlotName[num9].SetText(data4.m_Name);
			this.m_SelectSlotExplain[num9].SetText(data4.m_Serif);
			// The serif line is cleared right after it is set, so the voice row shows only the
			// name.
			this.m_SelectSlotExplain[num9].SetText(string.Empty);
		}
		this.m_Number[3].ChangeDisp(this.m_AddPower);
		this.m_Number[3].SetVisible(false);
		// Decks are 0-based internally but shown to the player starting at 1.
		int num11 = MonoSingleton<UserData>.instance.SelectDeck + 1;
		this.m_Number[0].ChangeDisp(num11);
		this.m_Number[0].SetVisible(true);
		this.m_Number[1].ChangeDisp(this.m_TotalPower);
		bool flag = true;
		flag &= ((this.m_Type != TabSkillEdit.eType._01_Battle) ? true : false);
		this.m_Number[1].SetVisible(flag);
		// The total power animates only when it goes over the regulation maximum. Equal to the
		// maximum counts as within the limit.
		bool flag2 = (this.m_TotalPower <= this.m_RegulationMaxPower) ? false : true;
		this.m_Number[1].SetAnime(flag2, 1f, 0);
		this.m_Number[2].ChangeDisp(this.m_RegulationMaxPower);
		// The limit number is shown only for a positive regulation maximum. Zero or below is
		// treated as no limit.
		bool flag3 = (0 < this.m_RegulationMaxPower) ? true : false;
		flag3 &= ((this.m_Type != TabSkillEdit.eType._01_Battle) ? true : false);
		this.m_Number[2].SetVisible(flag3);
		this.m_GaugeMeter[0].ChangeDisp((float)this.m_EquipPower, -1f);
		this.SetDispUserPowerUpRate(false, false);
		this.m_Process = TabSkillEdit.eProcess.SELECT_SLOT;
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
		this.SetSkillPowerForID(this.m_SelectItem[this.m_SelectSlot], this.m_SelectItem[this.m_SelectSlot]);
		for (int i = 5; i <= 6; i++)
		{
			this.m_Sprite[i].gameObject.SetActive(true);
		}
		if (this.m_ProcessPlayAnimeStart)
		{
			for (int j = 5; j <= 5; j++)
			{
				this.m_Sprite[j].AnimPlay(0);
				this.m_Sprite[j].AnimSample();
			}
		}
		this.SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int k = 7; k <= 8; k++)
		{
			this.m_Button[k].gameObject.SetActive(true);
		}
		for (int l = 4; l <= 4; l++)
		{
			this.m_Icon[l].SetVisible(true);
		}
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		if (changeProcess)
		{
			CsvToArray itemWindowSpriteLayout = new CsvToArray(this.m_ItemWindowSpriteLayout);
			int[] array = this.CreateSkillIDList();
			this.m_ItemWindow[num].Change(itemWindowSpriteLayout, array, array.Length);
			this.m_Scroll[num2] = 0f;
			this.m_ItemWindow[num].SetScrollV(this.m_Scroll[num2]);
		}
		this.m_ItemWindow[num].SetCursor(this.m_SelectItem[this.m_SelectSlot]);
		this.m_ItemWindow[num].SetVisible(true);
		// The window ignores input for 0.3 s after opening, so the tap that opened it does not
		// also select an item.
		this.m_ItemWindow[num].SetDisableTime(0.3f);
		if (changeProcess)
		{
			float maxScrollY = this.m_ItemWindow[num].GetMaxScrollY();
			// Swipe runs from -maxScroll up to 0, so 0 is the top of the list.
			float scrollMinPos = maxScrollY * -1f;
			float scrollMaxPos = 0f;
			this.m_InputSwipe[num2].ResetScroll();
			this.m_InputSwipe[num2].SetScrollLoop(false, false);
			this.m_InputSwipe[num2].Initialize(scrollMinPos, scrollMaxPos, this.m_Scroll[num2], 0);
		}
		this.m_ScrollButton[num3].SetVisible(true);
		if (changeProcess)
		{
			float windowHeight = this.m_ItemWindow[num].GetWindowHeight();
			float maxSizeY = this.m_ItemWindow[num].GetMaxSizeY();
			this.m_ScrollButton[num3].ChangeDispParam(maxSizeY, windowHeight, 0f);
		}
		this.m_Text[0].SetVisible(false);
		this.m_Number[3].SetVisible(true);
		this.m_Number[3].SetUseSymbol(false);
		int v = (int)this.GetDamage(this.m_SelectItem[this.m_SelectSlot], -1);
		this.m_Number[3].ChangeDisp(v);
		this.m_GaugeMeter[0].ChangeDisp((float)this.m_EquipPower, -1f);
		this.ChangeDispUserTotalPowerUpRate(this.m_SelectItem[this.m_SelectSlot]);
		this.SetDispUserPowerUpRate(true, false);
		// The regulation limit check uses the stored deck contents, not m_SelectItem, so it
		// reflects the saved deck.
		int[] ids = new int[]
		{
			MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 0),
			MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 1),
			MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 2)
		};
		this.SetDispSelectSkillRegulationLimit(true, ids);
		// -1 means no item is being touched yet.
		this.m_TouchSkillID = -1;
		this.m_Process = TabSkillEdit.eProcess.SELECT_SKILL;
	}

	/// <summary>
	/// Draws the detail view of m_TempSelectItem: owned state, shop prices and the buy, equip and
	/// sell buttons. The data and the shop entry may be null; fallback values keep the view
	/// drawable in that case.
	/// </summary>
	private void SetDrawExplainSkill(bool changeProcess = false)
	{
		int tempSelectItem = this.m_TempSelectItem;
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
		this.SetSkillPowerForID(-1, tempSelectItem);
		for (int i = 10; i <= 14; i++)
		{
			this.m_Sprite[i].gameObject.SetActive(true);
		}
		this.m_Sprite[13].SetVisible(flag2);
		this.m_Sprite[14].SetVisible(flag2);
		// Price sprites and price texts appear only for unowned items whose shop entry allows
		// buying.
		if (shopItemSkillData == null || !shopItemSkillData.m_EnableBuy)
		{
			this.m_Sprite[13].SetVisible(false);
			this.m_Sprite[14].SetVisible(false);
		}
		int num = 12;
		string skillPhotoTexturePath = MenuCommon.GetSkillPhotoTexturePath(tempSelectItem);
		Rect rRect = new Rect(0f, 0f, this.m_SpriteInit[num].m_Rect.width, this.m_SpriteInit[num].m_Rect.height);
		this.m_Sprite[num].ChangeSpriteTexture(skillPhotoTexturePath, rRect, false);
		if (changeProcess && this.m_ProcessPlayAnimeStart)
		{
			for (int j = 10; j <= 10; j++)
			{
				this.m_Sprite[j].AnimPlay(0);
				this.m_Sprite[j].AnimSample();
			}
		}
		this.SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, this.m_SelectSlot, tempSelectItem);
		for (int k = 9; k <= 13; k++)
		{
			this.m_Button[k].gameObject.SetActive(true);
		}
		// Button states by case. Owned items cannot be bought again. Equip is disabled when the
		// item is already in this slot. Sell needs BaseAddCount above 0 and IsSale. Unowned items
		// priced in either currency can be bought when the shop allows it. Anything else can only
		// be closed or viewed.
		if (flag)
		{
			this.m_Button[10].SetDisable(false, false);
			this.m_Button[11].SetDisable(true, false);
			this.m_Button[12].SetDisable(false, false);
			this.m_Button[13].SetDisable(false, false);
			if (this.m_SelectItem[this.m_SelectSlot] == tempSelectItem)
			{
				this.m_Button[12].SetDisable(true, false);
			}
			if (data == null || data.BaseAddCount <= 0 || !data.IsSale)
			{
				this.m_Button[13].SetDisable(true, false);
			}
		}
		else if (shopItemSkillData != null && (shopItemSkillData.m_Money > 0 || shopItemSkillData.m_Gold > 0))
		{
			this.m_Button[10].SetDisable(false, false);
			this.m_Button[11].SetDisable(false, false);
			this.m_Button[12].SetDisable(true, false);
			this.m_Button[13].SetDisable(true, false);
			if (!shopItemSkillData.m_EnableBuy)
			{
				this.m_Button[11].SetDisable(true, false);
			}
		}
		else
		{
			this.m_Button[10].SetDisable(false, false);
			this.m_Button[11].SetDisable(true, false);
			this.m_Button[12].SetDisable(true, false);
			this.m_Button[13].SetDisable(true, false);
		}
		int num2 = (data != null) ? data.MaxEnhanceLevel : 0;
		this.m_Number[14].ChangeDisp(num2);
		this.m_Number[14].SetVisible(true);
		// The discipline gauge is shown only for owned skills and is scaled to 100.
		bool state = (!flag) ? false : true;
		for (int l = 1; l <= 1; l++)
		{
			this.m_GaugeMeter[l].SetVisible(state);
		}
		this.m_SelectDisciplinePoint = ((data != null) ? data.DisciplinePoint : 0f);
		this.m_GaugeMeter[1].ChangeDisp(this.m_SelectDisciplinePoint, 100f);
		int changeAttribute = (int)((data != null) ? data.AttackAttribute : BattleConst.eAttackAttribute.STRIKE);
		this.m_Icon[3].ChangeDisp(changeAttribute);
		for (int m = 3; m <= 3; m++)
		{
			this.m_Icon[m].SetVisible(true);
		}
		int v = 0;
		for (int n = 0; n < 9; n++)
		{
			if (n != 5 && n != 6)
			{
				this.m_SkillExplain[n].SetVisible(true);
			}
		}
		this.m_SkillExplain[5].SetVisible(flag2);
		this.m_SkillExplain[6].SetVisible(flag2);
		if (shopItemSkillData == null || !shopItemSkillData.m_EnableBuy)
		{
			this.m_SkillExplain[5].SetVisible(false);
			this.m_SkillExplain[6].SetVisible(false);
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
		this.m_SkillExplain[0].SetText(changeText);
		this.m_SkillExplain[1].SetText(text3);
		this.m_SkillExplain[2].SetText(text4);
		this.m_SkillExplain[3].SetText(text5);
		this.m_SkillExplain[4].SetText(text6);
		this.m_SkillExplain[5].SetText(changeText2);
		this.m_SkillExplain[6].SetText(changeText3);
		// Names longer than 16 characters are squeezed horizontally by 3.5% per extra character. A
		// 20-character name scales to 1 - 4*0.035 = 0.86. Names beyond about 44 characters would
		// reach zero or a negative scale.
		int num11 = 16;
		if (changeText.Length <= num11)
		{
			this.m_SkillExplain[0].transform.localScale = Vector3.one;
		}
		else
		{
			float num12 = 1f - (float)(changeText.Length - num11) * 0.035f;
			this.m_SkillExplain[0].transform.localScale = new Vector3(num12, 1f, 1f);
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
		this.m_SkillExplain[7].SetText(text7);
		this.m_SkillExplain[7].SetVisible(false);
		// The acquisition-means text is shown only for items that are neither owned nor
		// purchasable.
		if (flag || 0 < num9 || 0 < num10)
		{
			this.m_SkillExplain[8].SetVisible(false);
			this.m_SkillExplain[8].SetText(string.Empty);
		}
		else
		{
			int num15 = (data != null) ? data.SalesType : 0;
			string itemMeansText = MenuCommon.GetItemMeansText((MenuServerDataMan.eItemMeans)num15);
			itemMeansText = "(" + itemMeansText + ")";
			this.m_SkillExplain[8].SetVisible(true);
			this.m_SkillExplain[8].SetText(itemMeansText);
		}
		v = ((data != null) ? ((int)this.GetDamage(tempSelectItem, -1)) : 1);
		this.m_Number[3].ChangeDisp(v);
		this.m_GaugeMeter[0].ChangeDisp((float)this.m_EquipPower, (float)this.m_SelectPower);
		this.m_Process = TabSkillEdit.eProcess.EXPLAIN_SKILL;
	}

	/// <summary>
	/// Opens the sell confirmation for m_TempSelectItem. The window handles the rest, and the
	/// process moves to CONFIRM_SELL_SKILL.
	/// </summary>
	private void SetDrawConfirmSellSkill(bool changeProcess = false)
	{
		int tempSelectItem = this.m_TempSelectItem;
		this.m_WindowSellSkill.Open(tempSelectItem, false, true);
		this.m_Process = TabSkillEdit.eProcess.CONFIRM_SELL_SKILL;
	}

	/// <summary>
	/// Opens the sort window preloaded with the current sort filters.
	/// </summary>
	private void SetDrawSortSkill(bool changeProcess = false)
	{
		this.m_WindowSortSkill.Open();
		this.m_WindowSortSkill.SetSortCategory(this.m_SortSkillType, this.m_SortSkillLevel, this.m_SortSkillWrestler, this.m_SortLimitedFlag);
		this.m_Process = TabSkillEdit.eProcess.SORT_SKILL;
	}

	/// <summary>
	/// Same flow as the skill picker, using item window 1 and scroll button 1. It shares swipe and
	/// scroll index 0 with the other pickers, so only one of them should be active at a time.
	/// </summary>
	private void SetDrawSelectPerformance(bool changeProcess = false)
	{
		for (int i = 15; i <= 16; i++)
		{
			this.m_Sprite[i].gameObject.SetActive(true);
		}
		if (this.m_ProcessPlayAnimeStart)
		{
			for (int j = 15; j <= 15; j++)
			{
				this.m_Sprite[j].AnimPlay(0);
				this.m_Sprite[j].AnimSample();
			}
		}
		this.SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int k = 14; k <= 15; k++)
		{
			this.m_Button[k].gameObject.SetActive(true);
		}
		this.SetDispButtonSortHavePerformance();
		int num = 1;
		int num2 = 0;
		int num3 = 1;
		if (changeProcess)
		{
			CsvToArray itemWindowSpriteLayout = new CsvToArray(this.m_ItemWindowSpriteLayout);
			int[] array = this.CreatePerformanceIDList();
			this.m_ItemWindow[num].Change(itemWindowSpriteLayout, array, array.Length);
			this.m_Scroll[num2] = 0f;
			this.m_ItemWindow[num].SetScrollV(this.m_Scroll[num2]);
		}
		this.m_ItemWindow[num].SetCursor(this.m_SelectItem[this.m_SelectSlot]);
		this.m_ItemWindow[num].SetVisible(true);
		this.m_ItemWindow[num].SetDisableTime(0.3f);
		if (changeProcess)
		{
			float maxScrollY = this.m_ItemWindow[num].GetMaxScrollY();
			float scrollMinPos = maxScrollY * -1f;
			float scrollMaxPos = 0f;
			this.m_InputSwipe[num2].ResetScroll();
			this.m_InputSwipe[num2].SetScrollLoop(false, false);
			this.m_InputSwipe[num2].Initialize(scrollMinPos, scrollMaxPos, this.m_Scroll[num2], 0);
		}
		this.m_ScrollButton[num3].SetVisible(true);
		if (changeProcess)
		{
			float windowHeight = this.m_ItemWindow[num].GetWindowHeight();
			float maxSizeY = this.m_ItemWindow[num].GetMaxSizeY();
			this.m_ScrollButton[num3].ChangeDispParam(maxSizeY, windowHeight, 0f);
		}
		this.m_TouchPerformanceID = -1;
		this.m_Process = TabSkillEdit.eProcess.SELECT_PERFORMANCE;
	}

	/// <summary>
	/// Draws the performance detail view. The combo preview uses the item under view instead of the
	/// equipped performance, so the player sees what it would look like.
	/// </summary>
	private void SetDrawExplainPerformance(bool changeProcess = false)
	{
		int tempSelectItem = this.m_TempSelectItem;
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
			this.m_Sprite[i].gameObject.SetActive(true);
		}
		this.m_Sprite[18].SetVisible(flag2);
		this.m_Sprite[19].SetVisible(flag2);
		if (shopItemPerformanceData == null || !shopItemPerformanceData.m_EnableBuy)
		{
			this.m_Sprite[18].SetVisible(false);
			this.m_Sprite[19].SetVisible(false);
		}
		if (changeProcess && this.m_ProcessPlayAnimeStart)
		{
			for (int j = 17; j <= 17; j++)
			{
				this.m_Sprite[j].AnimPlay(0);
				this.m_Sprite[j].AnimSample();
			}
		}
		this.SetDispCombo(tempSelectItem, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int k = 16; k <= 19; k++)
		{
			this.m_Button[k].gameObject.SetActive(true);
		}
		if (flag)
		{
			this.m_Button[17].SetDisable(false, false);
			this.m_Button[18].SetDisable(true, false);
			this.m_Button[19].SetDisable(false, false);
		}
		else if (shopItemPerformanceData != null && (shopItemPerformanceData.m_Money > 0 || shopItemPerformanceData.m_Gold > 0))
		{
			this.m_Button[17].SetDisable(false, false);
			this.m_Button[18].SetDisable(false, false);
			this.m_Button[19].SetDisable(true, false);
			if (!shopItemPerformanceData.m_EnableBuy)
			{
				this.m_Button[18].SetDisable(true, false);
			}
		}
		else
		{
			this.m_Button[17].SetDisable(false, false);
			this.m_Button[18].SetDisable(true, false);
			this.m_Button[19].SetDisable(true, false);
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
			this.m_SelectCompIDList[l] = 0;
		}
		this.m_SelectCompID = 0;
		this.m_SelectCompIndex = 0;
		for (int m = 0; m < num; m++)
		{
			int num2 = 3 - m;
			int num3 = num - 1 - m;
			this.m_SelectCompIDList[num2] = specialPartsDataIDListForItemID[num3];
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
				this.m_Button[num4].SetVisible(true);
				string path = "Ui/Textures/Icon/new_mark";
				string name = "complete_button_" + num5 + ".png";
				string name2 = "complete_button_" + num5 + "_on.png";
				this.m_Button[num4].GetInActiveSprite().ChangeSpriteTexture(path, name, false);
				this.m_Button[num4].GetActiveSprite().ChangeSpriteTexture(path, name2, false);
				int num7 = num - 1 - n;
				this.m_SelectCompID = specialPartsDataIDListForItemID[num7];
				this.m_SelectCompIndex = 3 - n;
			}
			else
			{
				this.m_Button[num4].SetVisible(false);
			}
		}
		for (int num8 = 0; num8 < 4; num8++)
		{
			if (num8 != 1 && num8 != 2)
			{
				this.m_PerformanceExplain[num8].SetVisible(true);
			}
		}
		this.m_PerformanceExplain[1].SetVisible(flag2);
		this.m_PerformanceExplain[2].SetVisible(flag2);
		if (shopItemPerformanceData == null || !shopItemPerformanceData.m_EnableBuy)
		{
			this.m_PerformanceExplain[1].SetVisible(false);
			this.m_PerformanceExplain[2].SetVisible(false);
		}
		string changeText = (data != null) ? data.m_Name : "DisableData";
		int num9 = (shopItemPerformanceData != null) ? shopItemPerformanceData.m_Money : -1;
		int num10 = (shopItemPerformanceData != null) ? shopItemPerformanceData.m_Gold : -1;
		string changeText2 = (num9 > 0) ? num9.ToString() : "----";
		string changeText3 = (num10 > 0) ? num10.ToString() : "----";
		this.m_PerformanceExplain[0].SetText(changeText);
		this.m_PerformanceExplain[1].SetText(changeText2);
		this.m_PerformanceExplain[2].SetText(changeText3);
		if (flag || 0 < num9 || 0 < num10)
		{
			this.m_PerformanceExplain[3].SetVisible(false);
			this.m_PerformanceExplain[3].SetText(string.Empty);
		}
		else
		{
			int num11 = (data != null) ? data.m_SalesType : 0;
			string itemMeansText = MenuCommon.GetItemMeansText((MenuServerDataMan.eItemMeans)num11);
			itemMeansText = "(" + itemMeansText + ")";
			this.m_PerformanceExplain[3].SetVisible(true);
			this.m_PerformanceExplain[3].SetText(itemMeansText);
		}
		this.m_Process = TabSkillEdit.eProcess.EXPLAIN_PERFORMANCE;
	}

	/// <summary>
	/// Same flow as the skill picker, using item window 2 and scroll button 2.
	/// </summary>
	private void SetDrawSelectVoice(bool changeProcess = false)
	{
		for (int i = 21; i <= 22; i++)
		{
			this.m_Sprite[i].gameObject.SetActive(true);
		}
		if (this.m_ProcessPlayAnimeStart)
		{
			for (int j = 21; j <= 21; j++)
			{
				this.m_Sprite[j].AnimPlay(0);
				this.m_Sprite[j].AnimSample();
			}
		}
		this.SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int k = 24; k <= 25; k++)
		{
			this.m_Button[k].gameObject.SetActive(true);
		}
		this.SetDispButtonSortHaveVoice();
		int num = 2;
		int num2 = 0;
		int num3 = 2;
		if (changeProcess)
		{
			CsvToArray itemWindowSpriteLayout = new CsvToArray(this.m_ItemWindowSpriteLayout);
			int[] array = this.CreateVoiceIDList();
			this.m_ItemWindow[num].Change(itemWindowSpriteLayout, array, array.Length);
			this.m_Scroll[num2] = 0f;
			this.m_ItemWindow[num].SetScrollV(this.m_Scroll[num2]);
		}
		this.m_ItemWindow[num].SetCursor(this.m_SelectItem[this.m_SelectSlot]);
		this.m_ItemWindow[num].SetVisible(true);
		this.m_ItemWindow[num].SetDisableTime(0.3f);
		if (changeProcess)
		{
			float maxScrollY = this.m_ItemWindow[num].GetMaxScrollY();
			float scrollMinPos = maxScrollY * -1f;
			float scrollMaxPos = 0f;
			this.m_InputSwipe[num2].ResetScroll();
			this.m_InputSwipe[num2].SetScrollLoop(false, false);
			this.m_InputSwipe[num2].Initialize(scrollMinPos, scrollMaxPos, this.m_Scroll[num2], 0);
		}
		this.m_ScrollButton[num3].SetVisible(true);
		if (changeProcess)
		{
			float windowHeight = this.m_ItemWindow[num].GetWindowHeight();
			float maxSizeY = this.m_ItemWindow[num].GetMaxSizeY();
			this.m_ScrollButton[num3].ChangeDispParam(maxSizeY, windowHeight, 0f);
		}
		this.m_TouchVoiceID = -1;
		this.m_Process = TabSkillEdit.eProcess.SELECT_VOICE;
	}
}
