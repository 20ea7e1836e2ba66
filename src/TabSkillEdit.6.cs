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
		for (int slot = 0; slot <= 2; slot++)
		{
			// An empty slot (id 0 or below) falls back to skill 1, so GetData always receives a
			// positive id and the row still fills.
			int skillId = (m_SelectItem[slot] <= 0) ? 1 : m_SelectItem[slot];
			SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(skillId);
			int useCount = skillData.DefaultCount + skillData.BaseAddCount;
			string addCountText = (skillData.AddCount < 1) ? string.Empty : ("＋" + skillData.AddCount);
			// Discipline, and later damage, is padded to three characters so the formatted text
			// keeps its column width.
			string disciplineText = (0 <= skillData.Discipline) ? skillData.Discipline.ToString().PadRight(3, ' ') : string.Empty;
			int damage = (int)GetDamage(skillId, playerDamageCondition);
			// A discipline above the type's maximum is shown as that maximum. A negative maximum
			// means no limit applies.
			if (0 <= m_TypeDisciplineMax && skillData.Discipline > m_TypeDisciplineMax)
			{
				disciplineText = ((0 <= m_TypeDisciplineMax) ? m_TypeDisciplineMax.ToString().PadRight(3, ' ') : string.Empty);
			}
			int countCap = m_TypeMaxSkillCount;
			// The shown use-count cap is the smallest of the type-wide limit, the limit for this
			// skill's attack attribute and the limit for its SkillRange. For example, limits of
			// 10, 6 and 8 give a cap of 6.
			countCap = ((countCap >= m_TypeMaxSkillAttributeCount[(int)skillData.AttackAttribute]) ? m_TypeMaxSkillAttributeCount[(int)skillData.AttackAttribute] : countCap);
			countCap = ((countCap >= m_TypeMaxSkillLevelCount[skillData.SkillRange]) ? m_TypeMaxSkillLevelCount[skillData.SkillRange] : countCap);
			// When base plus bonus exceeds the cap, the bonus is trimmed so the sum equals the
			// cap. With base 5, bonus 3 and cap 6, this shows "5＋1". With base 7 and cap 6, it
			// shows "6" with no bonus.
			if (useCount + skillData.AddCount > countCap)
			{
				if (useCount >= countCap)
				{
					useCount = countCap;
					addCountText = string.Empty;
				}
				else
				{
					addCountText = "＋" + (countCap - useCount);
				}
			}
			string damageText = damage.ToString().PadRight(3, ' ');
			string levelAndDamageLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TSE_PARAM_SKILL_LEVEL_AND_DAMAGE, skillData.SkillRange, damageText);
			string disciplineLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, disciplineText);
			string useCountLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, useCount + addCountText);
			m_SelectSlotName[slot].SetText(skillData.SkillName);
			m_SelectSlotExplain[slot].SetText(levelAndDamageLine);
			m_SelectSlotExplainDiscipline[slot].SetText(disciplineLine);
			m_SelectSlotExplainCount[slot].SetText(useCountLine);
		}
		for (int slot = 3; slot <= 3; slot++)
		{
			// Performance ids below 1 fall back to 1. Voice ids below 0 fall back to 0 instead, so
			// voice 0 is a valid entry.
			int performanceId = (m_SelectItem[slot] <= 0) ? 1 : m_SelectItem[slot];
			PerformanceInfoData performanceData = MonoSingleton<PerformanceInfo>.instance.GetData(performanceId);
			m_SelectSlotName[slot].SetText(performanceData.m_Name);
		}
		for (int slot = 4; slot <= 4; slot++)
		{
			int voiceId = (m_SelectItem[slot] >= 0) ? m_SelectItem[slot] : 0;
			VoiceInfoData voiceData = MonoSingleton<VoiceInfo>.instance.GetData(voiceId);
			m_SelectSlotName[slot].SetText(voiceData.m_Name);
			m_SelectSlotExplain[slot].SetText(voiceData.m_Serif);
			// The serif line is cleared right after it is set, so the voice row shows only the
			// name.
			m_SelectSlotExplain[slot].SetText(string.Empty);
		}
		m_Number[3].ChangeDisp(m_AddPower);
		m_Number[3].SetVisible(false);
		// Decks are 0-based internally but shown to the player starting at 1.
		m_Number[0].ChangeDisp(MonoSingleton<UserData>.instance.SelectDeck + 1);
		m_Number[0].SetVisible(true);
		m_Number[1].ChangeDisp(m_TotalPower);
		bool showTotal = true;
		showTotal &= ((m_Type != eType._01_Battle) ? true : false);
		m_Number[1].SetVisible(showTotal);
		// The total power animates only when it goes over the regulation maximum. Equal to the
		// maximum counts as within the limit.
		bool overLimit = (m_TotalPower <= m_RegulationMaxPower) ? false : true;
		m_Number[1].SetAnime(overLimit, 1f, 0);
		m_Number[2].ChangeDisp(m_RegulationMaxPower);
		// The limit number is shown only for a positive regulation maximum. Zero or below is
		// treated as no limit.
		bool showLimit = (0 < m_RegulationMaxPower) ? true : false;
		showLimit &= ((m_Type != eType._01_Battle) ? true : false);
		m_Number[2].SetVisible(showLimit);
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
		int window = 0;
		int swipe = 0;
		int scrollButton = 0;
		if (changeProcess)
		{
			CsvToArray itemWindowSpriteLayout = new CsvToArray(m_ItemWindowSpriteLayout);
			int[] idList = CreateSkillIDList();
			m_ItemWindow[window].Change(itemWindowSpriteLayout, idList, idList.Length);
			m_Scroll[swipe] = 0f;
			m_ItemWindow[window].SetScrollV(m_Scroll[swipe]);
		}
		m_ItemWindow[window].SetCursor(m_SelectItem[m_SelectSlot]);
		m_ItemWindow[window].SetVisible(true);
		// The window ignores input for 0.3 s after opening, so the tap that opened it does not
		// also select an item.
		m_ItemWindow[window].SetDisableTime(0.3f);
		if (changeProcess)
		{
			float maxScrollY = m_ItemWindow[window].GetMaxScrollY();
			// Swipe runs from -maxScroll up to 0, so 0 is the top of the list.
			float scrollMinPos = maxScrollY * -1f;
			float scrollMaxPos = 0f;
			m_InputSwipe[swipe].ResetScroll();
			m_InputSwipe[swipe].SetScrollLoop(false, false);
			m_InputSwipe[swipe].Initialize(scrollMinPos, scrollMaxPos, m_Scroll[swipe], 0);
		}
		m_ScrollButton[scrollButton].SetVisible(true);
		if (changeProcess)
		{
			float windowHeight = m_ItemWindow[window].GetWindowHeight();
			float maxSizeY = m_ItemWindow[window].GetMaxSizeY();
			m_ScrollButton[scrollButton].ChangeDispParam(maxSizeY, windowHeight, 0f);
		}
		m_Text[0].SetVisible(false);
		m_Number[3].SetVisible(true);
		m_Number[3].SetUseSymbol(false);
		m_Number[3].ChangeDisp((int)GetDamage(m_SelectItem[m_SelectSlot], -1));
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
		bool owned = data != null && data.HaveFlag;
		bool notOwned = (!owned) ? true : false;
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
		m_Sprite[13].SetVisible(notOwned);
		m_Sprite[14].SetVisible(notOwned);
		// Price sprites and price texts appear only for unowned items whose shop entry allows
		// buying.
		if (shopItemSkillData == null || !shopItemSkillData.m_EnableBuy)
		{
			m_Sprite[13].SetVisible(false);
			m_Sprite[14].SetVisible(false);
		}
		int photoSprite = 12;
		string skillPhotoTexturePath = MenuCommon.GetSkillPhotoTexturePath(tempSelectItem);
		Rect rRect = new Rect(0f, 0f, m_SpriteInit[photoSprite].m_Rect.width, m_SpriteInit[photoSprite].m_Rect.height);
		m_Sprite[photoSprite].ChangeSpriteTexture(skillPhotoTexturePath, rRect, false);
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
		if (owned)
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
		m_Number[14].ChangeDisp((data != null) ? data.MaxEnhanceLevel : 0);
		m_Number[14].SetVisible(true);
		// The discipline gauge is shown only for owned skills and is scaled to 100.
		bool gaugeVisible = (!owned) ? false : true;
		for (int l = 1; l <= 1; l++)
		{
			m_GaugeMeter[l].SetVisible(gaugeVisible);
		}
		m_SelectDisciplinePoint = ((data != null) ? data.DisciplinePoint : 0f);
		m_GaugeMeter[1].ChangeDisp(m_SelectDisciplinePoint, 100f);
		int changeAttribute = (int)((data != null) ? data.AttackAttribute : BattleConst.eAttackAttribute.STRIKE);
		m_Icon[3].ChangeDisp(changeAttribute);
		for (int m = 3; m <= 3; m++)
		{
			m_Icon[m].SetVisible(true);
		}
		for (int n = 0; n < 9; n++)
		{
			if (n != 5 && n != 6)
			{
				m_SkillExplain[n].SetVisible(true);
			}
		}
		m_SkillExplain[5].SetVisible(notOwned);
		m_SkillExplain[6].SetVisible(notOwned);
		if (shopItemSkillData == null || !shopItemSkillData.m_EnableBuy)
		{
			m_SkillExplain[5].SetVisible(false);
			m_SkillExplain[6].SetVisible(false);
		}
		string skillName = (data != null) ? data.SkillName : "DisableData";
		int baseDamage = (data != null) ? data.Damage : 1;
		int discipline = (data != null) ? data.Discipline : 0;
		int maxEnhanceLevel = (data != null) ? data.MaxEnhanceLevel : 0;
		int defaultCount = (data != null) ? data.DefaultCount : 1;
		int baseAddCount = (data != null) ? data.BaseAddCount : 0;
		int useCount = defaultCount + baseAddCount;
		string addCountText = (data != null && 1 <= data.AddCount) ? ("＋" + data.AddCount) : string.Empty;
		int money = (shopItemSkillData != null) ? shopItemSkillData.m_Money : -1;
		int gold = (shopItemSkillData != null) ? shopItemSkillData.m_Gold : -1;
		// Shows MAX in red once the discipline reaches MaxEnhanceLevel.
		string disciplineText = (maxEnhanceLevel > discipline) ? discipline.ToString() : "<color=#ff2222ff>MAX</color>";
		string levelLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, (data != null) ? data.SkillRange : 0);
		string damageLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, baseDamage);
		string disciplineLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, disciplineText);
		string useCountLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, useCount + addCountText);
		string moneyText = (money > 0) ? money.ToString() : "----";
		string goldText = (gold > 0) ? gold.ToString() : "----";
		m_SkillExplain[0].SetText(skillName);
		m_SkillExplain[1].SetText(levelLine);
		m_SkillExplain[2].SetText(damageLine);
		m_SkillExplain[3].SetText(disciplineLine);
		m_SkillExplain[4].SetText(useCountLine);
		m_SkillExplain[5].SetText(moneyText);
		m_SkillExplain[6].SetText(goldText);
		// Names longer than 16 characters are squeezed horizontally by 3.5% per extra character. A
		// 20-character name scales to 1 - 4*0.035 = 0.86. Names beyond about 44 characters would
		// reach zero or a negative scale.
		int nameLengthMax = 16;
		if (skillName.Length <= nameLengthMax)
		{
			m_SkillExplain[0].transform.localScale = Vector3.one;
		}
		else
		{
			float nameScaleX = 1f - (float)(skillName.Length - nameLengthMax) * 0.035f;
			m_SkillExplain[0].transform.localScale = new Vector3(nameScaleX, 1f, 1f);
		}
		string comment = (data != null) ? data.SkillComment : "DisableData";
		// Breaks are inserted every 20 characters, working from the end so earlier insert
		// positions stay valid. Using length-1 avoids a break after a final full line: a
		// 40-character comment gets one break at 20, not a second at 40.
		int length = comment.Length;
		length--;
		int lineLength = 20;
		for (int line = length / lineLength; line > 0; line--)
		{
			comment = comment.Insert(lineLength * line, "\n");
		}
		m_SkillExplain[7].SetText(comment);
		m_SkillExplain[7].SetVisible(false);
		// The acquisition-means text is shown only for items that are neither owned nor
		// purchasable.
		if (owned || 0 < money || 0 < gold)
		{
			m_SkillExplain[8].SetVisible(false);
			m_SkillExplain[8].SetText(string.Empty);
		}
		else
		{
			int salesType = (data != null) ? data.SalesType : 0;
			string itemMeansText = MenuCommon.GetItemMeansText((MenuServerDataMan.eItemMeans)salesType);
			itemMeansText = "(" + itemMeansText + ")";
			m_SkillExplain[8].SetVisible(true);
			m_SkillExplain[8].SetText(itemMeansText);
		}
		m_Number[3].ChangeDisp((data != null) ? ((int)GetDamage(tempSelectItem, -1)) : 1);
		m_GaugeMeter[0].ChangeDisp((float)m_EquipPower, (float)m_SelectPower);
		m_Process = eProcess.EXPLAIN_SKILL;
	}

	/// <summary>
	/// Opens the sell confirmation for m_TempSelectItem. The window handles the rest, and the
	/// process moves to CONFIRM_SELL_SKILL.
	/// </summary>
	private void SetDrawConfirmSellSkill(bool changeProcess = false)
	{
		m_WindowSellSkill.Open(m_TempSelectItem, false, true);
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
		int window = 1;
		int swipe = 0;
		int scrollButton = 1;
		if (changeProcess)
		{
			CsvToArray itemWindowSpriteLayout = new CsvToArray(m_ItemWindowSpriteLayout);
			int[] idList = CreatePerformanceIDList();
			m_ItemWindow[window].Change(itemWindowSpriteLayout, idList, idList.Length);
			m_Scroll[swipe] = 0f;
			m_ItemWindow[window].SetScrollV(m_Scroll[swipe]);
		}
		m_ItemWindow[window].SetCursor(m_SelectItem[m_SelectSlot]);
		m_ItemWindow[window].SetVisible(true);
		m_ItemWindow[window].SetDisableTime(0.3f);
		if (changeProcess)
		{
			float maxScrollY = m_ItemWindow[window].GetMaxScrollY();
			float scrollMinPos = maxScrollY * -1f;
			float scrollMaxPos = 0f;
			m_InputSwipe[swipe].ResetScroll();
			m_InputSwipe[swipe].SetScrollLoop(false, false);
			m_InputSwipe[swipe].Initialize(scrollMinPos, scrollMaxPos, m_Scroll[swipe], 0);
		}
		m_ScrollButton[scrollButton].SetVisible(true);
		if (changeProcess)
		{
			float windowHeight = m_ItemWindow[window].GetWindowHeight();
			float maxSizeY = m_ItemWindow[window].GetMaxSizeY();
			m_ScrollButton[scrollButton].ChangeDispParam(maxSizeY, windowHeight, 0f);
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
		bool owned = MenuServerDataMan.GetComponent().IsHavePerformance(tempSelectItem);
		PerformanceInfoData data = MonoSingleton<PerformanceInfo>.instance.GetData(tempSelectItem);
		MenuServerDataMan.ShopItemParam shopItemPerformanceData = MenuServerDataMan.GetComponent().GetShopItemPerformanceData(tempSelectItem);
		bool notOwned = (!owned) ? true : false;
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
		m_Sprite[18].SetVisible(notOwned);
		m_Sprite[19].SetVisible(notOwned);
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
		if (owned)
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
		int compCount = (specialPartsDataIDListForItemID != null) ? specialPartsDataIDListForItemID.Length : 0;
		if (4 < compCount)
		{
			compCount = 4;
		}
		for (int l = 0; l < 4; l++)
		{
			m_SelectCompIDList[l] = 0;
		}
		m_SelectCompID = 0;
		m_SelectCompIndex = 0;
		for (int m = 0; m < compCount; m++)
		{
			m_SelectCompIDList[3 - m] = specialPartsDataIDListForItemID[compCount - 1 - m];
		}
		// Completion buttons 20-23 map to the list from the right: n = 0 is button 23 with the
		// last id. Where several ids have marks, the loop runs right to left and keeps overwriting
		// m_SelectCompID and m_SelectCompIndex, so the leftmost marked entry ends up selected. A
		// mark number of 0 hides the button.
		for (int n = 0; n < 4; n++)
		{
			int button = 20 + (3 - n);
			int markNo = 0;
			if (n < compCount)
			{
				SpecialPartsData specialPartsDataMulti = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataMulti(specialPartsDataIDListForItemID[compCount - 1 - n]);
				markNo = specialPartsDataMulti.m_MarkNo;
			}
			if (0 < markNo)
			{
				m_Button[button].SetVisible(true);
				string path = "Ui/Textures/Icon/new_mark";
				string name = "complete_button_" + markNo + ".png";
				string nameOn = "complete_button_" + markNo + "_on.png";
				m_Button[button].GetInActiveSprite().ChangeSpriteTexture(path, name, false);
				m_Button[button].GetActiveSprite().ChangeSpriteTexture(path, nameOn, false);
				m_SelectCompID = specialPartsDataIDListForItemID[compCount - 1 - n];
				m_SelectCompIndex = 3 - n;
			}
			else
			{
				m_Button[button].SetVisible(false);
			}
		}
		for (int textIndex = 0; textIndex < 4; textIndex++)
		{
			if (textIndex != 1 && textIndex != 2)
			{
				m_PerformanceExplain[textIndex].SetVisible(true);
			}
		}
		m_PerformanceExplain[1].SetVisible(notOwned);
		m_PerformanceExplain[2].SetVisible(notOwned);
		if (shopItemPerformanceData == null || !shopItemPerformanceData.m_EnableBuy)
		{
			m_PerformanceExplain[1].SetVisible(false);
			m_PerformanceExplain[2].SetVisible(false);
		}
		string performanceName = (data != null) ? data.m_Name : "DisableData";
		int money = (shopItemPerformanceData != null) ? shopItemPerformanceData.m_Money : -1;
		int gold = (shopItemPerformanceData != null) ? shopItemPerformanceData.m_Gold : -1;
		string moneyText = (money > 0) ? money.ToString() : "----";
		string goldText = (gold > 0) ? gold.ToString() : "----";
		m_PerformanceExplain[0].SetText(performanceName);
		m_PerformanceExplain[1].SetText(moneyText);
		m_PerformanceExplain[2].SetText(goldText);
		if (owned || 0 < money || 0 < gold)
		{
			m_PerformanceExplain[3].SetVisible(false);
			m_PerformanceExplain[3].SetText(string.Empty);
		}
		else
		{
			int salesType = (data != null) ? data.m_SalesType : 0;
			string itemMeansText = MenuCommon.GetItemMeansText((MenuServerDataMan.eItemMeans)salesType);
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
		int window = 2;
		int swipe = 0;
		int scrollButton = 2;
		if (changeProcess)
		{
			CsvToArray itemWindowSpriteLayout = new CsvToArray(m_ItemWindowSpriteLayout);
			int[] idList = CreateVoiceIDList();
			m_ItemWindow[window].Change(itemWindowSpriteLayout, idList, idList.Length);
			m_Scroll[swipe] = 0f;
			m_ItemWindow[window].SetScrollV(m_Scroll[swipe]);
		}
		m_ItemWindow[window].SetCursor(m_SelectItem[m_SelectSlot]);
		m_ItemWindow[window].SetVisible(true);
		m_ItemWindow[window].SetDisableTime(0.3f);
		if (changeProcess)
		{
			float maxScrollY = m_ItemWindow[window].GetMaxScrollY();
			float scrollMinPos = maxScrollY * -1f;
			float scrollMaxPos = 0f;
			m_InputSwipe[swipe].ResetScroll();
			m_InputSwipe[swipe].SetScrollLoop(false, false);
			m_InputSwipe[swipe].Initialize(scrollMinPos, scrollMaxPos, m_Scroll[swipe], 0);
		}
		m_ScrollButton[scrollButton].SetVisible(true);
		if (changeProcess)
		{
			float windowHeight = m_ItemWindow[window].GetWindowHeight();
			float maxSizeY = m_ItemWindow[window].GetMaxSizeY();
			m_ScrollButton[scrollButton].ChangeDispParam(maxSizeY, windowHeight, 0f);
		}
		m_TouchVoiceID = -1;
		m_Process = eProcess.SELECT_VOICE;
	}
}
