/*
 * Sets up the skill edit screen for each of its menu states and finishes by storing that state in
 * m_Process. The select-slot view reads the current deck from UserData into m_SelectItem and fills
 * each slot's text, applying count and discipline caps. The three list views (skill, performance,
 * voice) follow one pattern. When changeProcess is true they rebuild the item list and reset
 * scrolling; otherwise they only refresh the cursor and visibility. The two explain views work on
 * m_TempSelectItem: they work out affordability into m_EnableBuy and enable or disable buttons by
 * ownership and shop price. Sell and sort views only open their sub-windows.
 */
using UnityEngine;

public partial class TabSkillEdit : MonoBehaviour
{
	/// <summary>
	/// Redraws the deck overview. The deck arrows, the three skill slots, the performance and voice
	/// slots, and the power and regulation numbers are all derived from UserData and the m_Type*
	/// limits.
	/// </summary>
	private void SetDrawSelectSlot(bool changeProcess = false)
	{
		// Each arrow is enabled only when a neighbouring deck exists. For example, with DeckNum 3,
		// SelectDeck 0 gives left false and right true, while SelectDeck 2 gives left true and
		// right false.
		m_EnableSelectDeckL = 0 < MonoSingleton<UserData>.instance.SelectDeck;
		m_EnableSelectDeckR = MonoSingleton<UserData>.instance.SelectDeck < MonoSingleton<UserData>.instance.DeckNum - 1;
		// Only the three skill entries of m_SelectItem are reloaded from the deck here; the
		// performance and voice entries keep their current values.
		for (int i = (int)eSlot.SKILL_SLOT_1; i <= (int)eSlot.SKILL_SLOT_3; i++)
		{
			m_SelectItem[i] = MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, i);
		}
		SetSkillPower(0, 0);
		GetUserTotalSkillAttack();
		// The whole sprite range is switched on first so the next loop can switch a sub-range back
		// off; reversing the two loops would leave the skill attack plates showing in battle type.
		for (int j = (int)eSprite.WindowSelectSlot; j <= (int)eSprite.PlateSkillAttackFade; j++)
		{
			m_Sprite[j].gameObject.SetActive(true);
		}
		bool state = m_Type != eType._01_Battle;
		// In battle type, the sprites from TextSelectSkillAttack to PlateSkillAttackFade stay
		// hidden; other types show them.
		for (int k = (int)eSprite.TextSelectSkillAttack; k <= (int)eSprite.PlateSkillAttackFade; k++)
		{
			m_Sprite[k].gameObject.SetActive(state);
		}
		SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int l = (int)eButton.Equipment_Plate_Skill01; l <= (int)eButton.Equipment_Plate_Voice; l++)
		{
			m_Button[l].gameObject.SetActive(true);
		}
		m_Button[(int)eButton.Select_Deck_L].SetVisible(m_EnableSelectDeckL);
		m_Button[(int)eButton.Select_Deck_R].SetVisible(m_EnableSelectDeckR);
		for (int m = (int)eSlot.SKILL_SLOT_1; m <= (int)eSlot.SKILL_SLOT_3; m++)
		{
			// The icon frame is chosen from the skill's attack attribute, cast to int.
			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_SelectItem[m]);
			m_Icon[m].ChangeDisp((int)data.AttackAttribute);
			m_Icon[m].SetVisible(true);
		}
		m_Text[(int)eText.SKILL_DAMAGE_REVISE].SetVisible(false);
		// The loop runs over every slot up to eSlot.MAX, and each text array is null-checked, so a
		// slot without one of the four text objects is simply skipped.
		for (int n = 0; n < (int)eSlot.MAX; n++)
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
		// The damage condition is read once here and reused for all three slots below.
		int playerDamageCondition = MenuCommon.GetPlayerDamageCondition();
		for (int slot = (int)eSlot.SKILL_SLOT_1; slot <= (int)eSlot.SKILL_SLOT_3; slot++)
		{
			// Any id of zero or less falls back to skill id 1 before the lookup.
			int skillId = (m_SelectItem[slot] <= 0) ? 1 : m_SelectItem[slot];
			SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(skillId);
			int useCount = skillData.DefaultCount + skillData.BaseAddCount;
			// The bonus count gets a full-width plus sign, so AddCount 3 gives "＋3"; AddCount
			// below 1 gives no bonus text.
			string addCountText = (skillData.AddCount < 1) ? string.Empty : ("＋" + skillData.AddCount);
			// The discipline is right-padded to three characters, so 5 becomes "5  "; a negative
			// discipline shows nothing.
			string disciplineText = (0 <= skillData.Discipline) ? skillData.Discipline.ToString().PadRight(3, ' ') : string.Empty;
			int damage = (int)GetDamage(skillId, playerDamageCondition);
			// When a type limit is set (0 or more), a higher discipline is shown clamped to it.
			// For example, discipline 12 with a limit of 10 shows "10 ".
			if (0 <= m_TypeDisciplineMax && skillData.Discipline > m_TypeDisciplineMax)
			{
				disciplineText = ((0 <= m_TypeDisciplineMax) ? m_TypeDisciplineMax.ToString().PadRight(3, ' ') : string.Empty);
			}
			// countCap becomes the smallest of three limits: the type limit, the limit for the
			// skill's attack attribute, and the limit for its SkillRange. For example, limits of
			// 10, 6 and 8 give 6.
			int countCap = m_TypeMaxSkillCount;
			countCap = ((countCap >= m_TypeMaxSkillAttributeCount[(int)skillData.AttackAttribute]) ? m_TypeMaxSkillAttributeCount[(int)skillData.AttackAttribute] : countCap);
			countCap = ((countCap >= m_TypeMaxSkillLevelCount[skillData.SkillRange]) ? m_TypeMaxSkillLevelCount[skillData.SkillRange] : countCap);
			// The use count plus bonus is fitted to the cap. With cap 6 and AddCount 3, a use
			// count of 4 shows "4＋2", and a use count of 7 shows "6" with no bonus; when the total
			// fits, it is left unchanged.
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
			// The damage is padded to three characters like the discipline text, so the columns
			// line up.
			string damageText = damage.ToString().PadRight(3, ' ');
			string levelAndDamageLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TSE_PARAM_SKILL_LEVEL_AND_DAMAGE, skillData.SkillRange, damageText);
			string disciplineLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, disciplineText);
			string useCountLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, useCount + addCountText);
			m_SelectSlotName[slot].SetText(skillData.SkillName);
			m_SelectSlotExplain[slot].SetText(levelAndDamageLine);
			m_SelectSlotExplainDiscipline[slot].SetText(disciplineLine);
			m_SelectSlotExplainCount[slot].SetText(useCountLine);
		}
		// The loop runs exactly once, for the performance slot; an id of zero or less falls back
		// to 1, and only the name is set.
		for (int slot = (int)eSlot.PERFORMANCE_SLOT; slot <= (int)eSlot.PERFORMANCE_SLOT; slot++)
		{
			int performanceId = (m_SelectItem[slot] <= 0) ? 1 : m_SelectItem[slot];
			PerformanceInfoData performanceData = MonoSingleton<PerformanceInfo>.instance.GetData(performanceId);
			m_SelectSlotName[slot].SetText(performanceData.m_Name);
		}
		for (int slot = (int)eSlot.VOICE_SLOT; slot <= (int)eSlot.VOICE_SLOT; slot++)
		{
			// For voice, only a negative id is replaced, and it becomes 0; 0 itself is used as is,
			// unlike the skill and performance slots.
			int voiceId = (m_SelectItem[slot] >= 0) ? m_SelectItem[slot] : 0;
			VoiceInfoData voiceData = MonoSingleton<VoiceInfo>.instance.GetData(voiceId);
			m_SelectSlotName[slot].SetText(voiceData.m_Name);
			m_SelectSlotExplain[slot].SetText(voiceData.m_Serif);
			m_SelectSlotExplain[slot].SetText(string.Empty);
		}
		// The current skill power is loaded from m_AddPower but kept hidden in this view; the
		// select-skill view shows it instead.
		m_Number[(int)eNumber.NOW_SKILL_POWER].ChangeDisp(m_AddPower);
		m_Number[(int)eNumber.NOW_SKILL_POWER].SetVisible(false);
		// The deck number is shown 1-based, so SelectDeck 0 displays as 1.
		m_Number[(int)eNumber.SELECT_DECK].ChangeDisp(MonoSingleton<UserData>.instance.SelectDeck + 1);
		m_Number[(int)eNumber.SELECT_DECK].SetVisible(true);
		m_Number[(int)eNumber.TOTAL_POWER].ChangeDisp(m_TotalPower);
		bool showTotal = true;
		showTotal &= m_Type != eType._01_Battle;
		m_Number[(int)eNumber.TOTAL_POWER].SetVisible(showTotal);
		// The total power animates when it is above the regulation maximum. For example, 120
		// against 100 animates, while 100 against 100 does not.
		bool overLimit = m_TotalPower > m_RegulationMaxPower;
		m_Number[(int)eNumber.TOTAL_POWER].SetAnime(overLimit, 1f, 0);
		m_Number[(int)eNumber.REGULATION_MAX_POWER].ChangeDisp(m_RegulationMaxPower);
		// The limit number is shown only when the maximum is positive and the type is not battle.
		bool showLimit = 0 < m_RegulationMaxPower;
		showLimit &= m_Type != eType._01_Battle;
		m_Number[(int)eNumber.REGULATION_MAX_POWER].SetVisible(showLimit);
		m_GaugeMeter[(int)eGaugeMeter.POWER].ChangeDisp((float)m_EquipPower, -1f);
		SetDispUserPowerUpRate(false, false);
		// The process state is set last, after the whole view has been drawn.
		m_Process = eProcess.SELECT_SLOT;
		if (changeProcess)
		{
		}
	}

	/// <summary>
	/// Shows the skill list for the slot m_SelectSlot. When changeProcess is true, the list
	/// contents, the scroll position and the swipe bounds are rebuilt; otherwise the existing list
	/// and scroll stay as they are.
	/// </summary>
	private void SetDrawSelectSkill(bool changeProcess = false)
	{
		// The same id is passed for both arguments, so the power calculation starts from the skill
		// already equipped in the slot.
		SetSkillPowerForID(m_SelectItem[m_SelectSlot], m_SelectItem[m_SelectSlot]);
		for (int i = (int)eSprite.WindowSelectSkill; i <= (int)eSprite.WindowTitleSelectSkill; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}
		// The window animation depends only on m_ProcessPlayAnimeStart here, while the explain
		// views also require changeProcess.
		if (m_ProcessPlayAnimeStart)
		{
			for (int j = (int)eSprite.WindowSelectSkill; j <= (int)eSprite.WindowSelectSkill; j++)
			{
				m_Sprite[j].AnimPlay(0);
				m_Sprite[j].AnimSample();
			}
		}
		SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int k = (int)eButton.SelectSkill_Back; k <= (int)eButton.SkillSort; k++)
		{
			m_Button[k].gameObject.SetActive(true);
		}
		for (int l = (int)eIcon.SKILL_ICON_UP_STYLE; l <= (int)eIcon.SKILL_ICON_UP_STYLE; l++)
		{
			m_Icon[l].SetVisible(true);
		}
		int window = (int)eWindow.SELECT_SKILL;
		int swipe = (int)eSwipe.SCROLL_ITEM_WINDOW;
		int scrollButton = (int)eScrollButton.SELECT_SKILL_SCROLL;
		if (changeProcess)
		{
			// A fresh id list is built from CreateSkillIDList, and the scroll is set back to 0 so
			// the new list opens at that position.
			CsvToArray itemWindowSpriteLayout = new CsvToArray(m_ItemWindowSpriteLayout);
			int[] idList = CreateSkillIDList();
			m_ItemWindow[window].Change(itemWindowSpriteLayout, idList, idList.Length);
			m_Scroll[swipe] = 0f;
			m_ItemWindow[window].SetScrollV(m_Scroll[swipe]);
		}
		// The cursor is set on every call, so it follows the slot's current skill even when the
		// list is not rebuilt.
		m_ItemWindow[window].SetCursor(m_SelectItem[m_SelectSlot]);
		m_ItemWindow[window].SetVisible(true);
		m_ItemWindow[window].SetDisableTime(0.3f);
		if (changeProcess)
		{
			float maxScrollY = m_ItemWindow[window].GetMaxScrollY();
			// The swipe range runs from minus the window's maximum scroll up to 0. For example, a
			// maxScrollY of 400 gives a range of -400 to 0, starting at the stored scroll value.
			float scrollMinPos = maxScrollY * -1f;
			float scrollMaxPos = 0f;
			m_InputSwipe[swipe].ResetScroll();
			m_InputSwipe[swipe].SetScrollLoop(false, false);
			m_InputSwipe[swipe].Initialize(scrollMinPos, scrollMaxPos, m_Scroll[swipe], 0);
		}
		m_ScrollButton[scrollButton].SetVisible(true);
		if (changeProcess)
		{
			// The scroll button is sized from the full content height compared with the visible
			// window height; both are read after the list has been rebuilt.
			float windowHeight = m_ItemWindow[window].GetWindowHeight();
			float maxSizeY = m_ItemWindow[window].GetMaxSizeY();
			m_ScrollButton[scrollButton].ChangeDispParam(maxSizeY, windowHeight, 0f);
		}
		m_Text[(int)eText.SKILL_DAMAGE_REVISE].SetVisible(false);
		m_Number[(int)eNumber.NOW_SKILL_POWER].SetVisible(true);
		m_Number[(int)eNumber.NOW_SKILL_POWER].SetUseSymbol(false);
		// Damage here uses condition -1, while the slot view uses the player's damage condition.
		m_Number[(int)eNumber.NOW_SKILL_POWER].ChangeDisp((int)GetDamage(m_SelectItem[m_SelectSlot], -1));
		m_GaugeMeter[(int)eGaugeMeter.POWER].ChangeDisp((float)m_EquipPower, -1f);
		ChangeDispUserTotalPowerUpRate(m_SelectItem[m_SelectSlot]);
		SetDispUserPowerUpRate(true, false);
		// The three equipped skill ids are read again from UserData rather than from m_SelectItem,
		// and are passed to the regulation limit display.
		int[] ids = new int[]
		{
			MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 0),
			MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 1),
			MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 2)
		};
		SetDispSelectSkillRegulationLimit(true, ids);
		// The touch id is cleared so that no list item counts as touched when the view opens.
		m_TouchSkillID = -1;
		m_Process = eProcess.SELECT_SKILL;
	}

	/// <summary>
	/// Fills the detail panel for m_TempSelectItem. Ownership comes from the skill's HaveFlag,
	/// price and buy permission come from the shop entry, and every field falls back to a
	/// placeholder when the skill data is null.
	/// </summary>
	private void SetDrawExplainSkill(bool changeProcess = false)
	{
		int tempSelectItem = m_TempSelectItem;
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(tempSelectItem);
		MenuServerDataMan.ShopItemParam shopItemSkillData = MenuServerDataMan.GetComponent().GetShopItemSkillData(tempSelectItem);
		bool owned = data != null && data.HaveFlag;
		bool notOwned = !owned;
		this.m_EnableBuy = false;
		// Buying is allowed if either currency covers its positive price. For example, a price of
		// 500 money and 0 gold with 300 GameMoney gives false, while 600 GameMoney gives true.
		if (shopItemSkillData != null && shopItemSkillData.m_Money > 0)
		{
			this.m_EnableBuy |= ((MonoSingleton<UserData>.instance.GameMoney >= shopItemSkillData.m_Money) ? true : false);
		}
		if (shopItemSkillData != null && shopItemSkillData.m_Gold > 0)
		{
			this.m_EnableBuy |= ((MonoSingleton<UserData>.instance.SpecialMoney >= shopItemSkillData.m_Gold) ? true : false);
		}
		SetSkillPowerForID(-1, tempSelectItem);
		for (int i = (int)eSprite.WindowExplainSkill; i <= (int)eSprite.PriceKindExplainSkillB; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}
		// The price sprites show for unowned skills, then are hidden again if there is no shop
		// entry or the entry does not allow buying.
		m_Sprite[(int)eSprite.PriceKindExplainSkillA].SetVisible(notOwned);
		m_Sprite[(int)eSprite.PriceKindExplainSkillB].SetVisible(notOwned);
		if (shopItemSkillData == null || !shopItemSkillData.m_EnableBuy)
		{
			m_Sprite[(int)eSprite.PriceKindExplainSkillA].SetVisible(false);
			m_Sprite[(int)eSprite.PriceKindExplainSkillB].SetVisible(false);
		}
		int photoSprite = (int)eSprite.PhotoExplainSkill;
		string skillPhotoTexturePath = MenuCommon.GetSkillPhotoTexturePath(tempSelectItem);
		// The photo rect uses the sprite's initial size, so the swapped texture keeps the original
		// frame size.
		Rect rRect = new Rect(0f, 0f, m_SpriteInit[photoSprite].m_Rect.width, m_SpriteInit[photoSprite].m_Rect.height);
		m_Sprite[photoSprite].ChangeSpriteTexture(skillPhotoTexturePath, rRect, false);
		if (changeProcess && m_ProcessPlayAnimeStart)
		{
			for (int j = (int)eSprite.WindowExplainSkill; j <= (int)eSprite.WindowExplainSkill; j++)
			{
				m_Sprite[j].AnimPlay(0);
				m_Sprite[j].AnimSample();
			}
		}
		SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, m_SelectSlot, tempSelectItem);
		for (int k = (int)eButton.ExplainSkill_Back; k <= (int)eButton.SkillSale; k++)
		{
			m_Button[k].gameObject.SetActive(true);
		}
		// An owned skill can be played, equipped and sold but not bought. An unowned skill with a
		// positive price can be played and bought. Anything else can only be played.
		if (owned)
		{
			m_Button[(int)eButton.SkillPlay].SetDisable(false, false);
			m_Button[(int)eButton.SkillBuy].SetDisable(true, false);
			m_Button[(int)eButton.SkillEquipment].SetDisable(false, false);
			m_Button[(int)eButton.SkillSale].SetDisable(false, false);
			// Equipping is disabled when the skill is already the one in the current slot.
			if (m_SelectItem[m_SelectSlot] == tempSelectItem)
			{
				m_Button[(int)eButton.SkillEquipment].SetDisable(true, false);
			}
			// Selling needs a positive BaseAddCount and IsSale set.
			if (data == null || data.BaseAddCount <= 0 || !data.IsSale)
			{
				m_Button[(int)eButton.SkillSale].SetDisable(true, false);
			}
		}
		else if (shopItemSkillData != null && (shopItemSkillData.m_Money > 0 || shopItemSkillData.m_Gold > 0))
		{
			m_Button[(int)eButton.SkillPlay].SetDisable(false, false);
			m_Button[(int)eButton.SkillBuy].SetDisable(false, false);
			m_Button[(int)eButton.SkillEquipment].SetDisable(true, false);
			m_Button[(int)eButton.SkillSale].SetDisable(true, false);
			// The Buy button follows the shop entry's m_EnableBuy flag, not the affordability
			// result stored in this.m_EnableBuy.
			if (!shopItemSkillData.m_EnableBuy)
			{
				m_Button[(int)eButton.SkillBuy].SetDisable(true, false);
			}
		}
		else
		{
			m_Button[(int)eButton.SkillPlay].SetDisable(false, false);
			m_Button[(int)eButton.SkillBuy].SetDisable(true, false);
			m_Button[(int)eButton.SkillEquipment].SetDisable(true, false);
			m_Button[(int)eButton.SkillSale].SetDisable(true, false);
		}
		m_Number[(int)eNumber.EXPLAIN_DISCIPLINE].ChangeDisp((data != null) ? data.MaxEnhanceLevel : 0);
		m_Number[(int)eNumber.EXPLAIN_DISCIPLINE].SetVisible(true);
		// The discipline point gauge is shown only for owned skills.
		bool gaugeVisible = owned;
		for (int l = (int)eGaugeMeter.SKILL_DISCIPLINE_POINT; l <= (int)eGaugeMeter.SKILL_DISCIPLINE_POINT; l++)
		{
			m_GaugeMeter[l].SetVisible(gaugeVisible);
		}
		m_SelectDisciplinePoint = ((data != null) ? data.DisciplinePoint : 0f);
		// The gauge is drawn against 100, so a DisciplinePoint of 25 fills a quarter of it.
		m_GaugeMeter[(int)eGaugeMeter.SKILL_DISCIPLINE_POINT].ChangeDisp(m_SelectDisciplinePoint, 100f);
		// With no data, the icon falls back to the STRIKE attribute.
		int changeAttribute = (int)((data != null) ? data.AttackAttribute : BattleConst.eAttackAttribute.STRIKE);
		m_Icon[(int)eIcon.SKILL_ICON_DETAIL].ChangeDisp(changeAttribute);
		for (int m = (int)eIcon.SKILL_ICON_DETAIL; m <= (int)eIcon.SKILL_ICON_DETAIL; m++)
		{
			m_Icon[m].SetVisible(true);
		}
		// Every explain text except the two prices is shown here; the price texts follow the same
		// ownership and shop rules as the price sprites.
		for (int n = 0; n < (int)eTextExplainSkill.MAX; n++)
		{
			if (n != (int)eTextExplainSkill.PRICE_A && n != (int)eTextExplainSkill.PRICE_B)
			{
				m_SkillExplain[n].SetVisible(true);
			}
		}
		m_SkillExplain[(int)eTextExplainSkill.PRICE_A].SetVisible(notOwned);
		m_SkillExplain[(int)eTextExplainSkill.PRICE_B].SetVisible(notOwned);
		if (shopItemSkillData == null || !shopItemSkillData.m_EnableBuy)
		{
			m_SkillExplain[(int)eTextExplainSkill.PRICE_A].SetVisible(false);
			m_SkillExplain[(int)eTextExplainSkill.PRICE_B].SetVisible(false);
		}
		string skillName = (data != null) ? data.SkillName : "DisableData";
		int baseDamage = (data != null) ? data.Damage : 1;
		int discipline = (data != null) ? data.Discipline : 0;
		int maxEnhanceLevel = (data != null) ? data.MaxEnhanceLevel : 0;
		int defaultCount = (data != null) ? data.DefaultCount : 1;
		int baseAddCount = (data != null) ? data.BaseAddCount : 0;
		int useCount = defaultCount + baseAddCount;
		string addCountText = (data != null && 1 <= data.AddCount) ? ("＋" + data.AddCount) : string.Empty;
		// A value of -1 marks a missing shop entry; any price that is not positive is later shown
		// as "----".
		int money = (shopItemSkillData != null) ? shopItemSkillData.m_Money : -1;
		int gold = (shopItemSkillData != null) ? shopItemSkillData.m_Gold : -1;
		// The level number is shown until it reaches MaxEnhanceLevel. For example, 3 of 5 shows
		// "3", while 5 of 5 shows MAX in red rich text.
		string disciplineText = (maxEnhanceLevel > discipline) ? discipline.ToString() : "<color=#ff2222ff>MAX</color>";
		string levelLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, (data != null) ? data.SkillRange : 0);
		string damageLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, baseDamage);
		string disciplineLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, disciplineText);
		string useCountLine = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, useCount + addCountText);
		string moneyText = (money > 0) ? money.ToString() : "----";
		string goldText = (gold > 0) ? gold.ToString() : "----";
		m_SkillExplain[(int)eTextExplainSkill.NAME].SetText(skillName);
		m_SkillExplain[(int)eTextExplainSkill.LEVEL].SetText(levelLine);
		m_SkillExplain[(int)eTextExplainSkill.DAMAGE].SetText(damageLine);
		m_SkillExplain[(int)eTextExplainSkill.DISCIPLINE].SetText(disciplineLine);
		m_SkillExplain[(int)eTextExplainSkill.USE].SetText(useCountLine);
		m_SkillExplain[(int)eTextExplainSkill.PRICE_A].SetText(moneyText);
		m_SkillExplain[(int)eTextExplainSkill.PRICE_B].SetText(goldText);
		// Names longer than 16 characters are squeezed horizontally by 0.035 for each extra
		// character. For example, 20 characters gives 1 - 4 × 0.035 = 0.86.
		int nameLengthMax = 16;
		if (skillName.Length <= nameLengthMax)
		{
			m_SkillExplain[(int)eTextExplainSkill.NAME].transform.localScale = Vector3.one;
		}
		else
		{
			float nameScaleX = 1f - (float)(skillName.Length - nameLengthMax) * 0.035f;
			m_SkillExplain[(int)eTextExplainSkill.NAME].transform.localScale = new Vector3(nameScaleX, 1f, 1f);
		}
		string comment = (data != null) ? data.SkillComment : "DisableData";
		// Using length minus one avoids a trailing line break when the comment is an exact
		// multiple of 20 characters. For example, 40 characters gives one break at 20, 41
		// characters gives breaks at 40 and 20, and an empty comment gives -1 / 20 = 0, so no
		// break is inserted.
		int length = comment.Length;
		length--;
		int lineLength = 20;
		// Breaks are inserted from the end backwards, so each insert leaves the earlier offsets
		// unchanged.
		for (int line = length / lineLength; line > 0; line--)
		{
			comment = comment.Insert(lineLength * line, "\n");
		}
		m_SkillExplain[(int)eTextExplainSkill.EXPLAIN].SetText(comment);
		// The wrapped comment is stored in the text but kept hidden in this view.
		m_SkillExplain[(int)eTextExplainSkill.EXPLAIN].SetVisible(false);
		// The way to obtain the item is shown, in parentheses, only when it is not owned and has
		// no positive price; SalesType is cast directly to eItemMeans.
		if (owned || 0 < money || 0 < gold)
		{
			m_SkillExplain[(int)eTextExplainSkill.GET_MEANS].SetVisible(false);
			m_SkillExplain[(int)eTextExplainSkill.GET_MEANS].SetText(string.Empty);
		}
		else
		{
			int salesType = (data != null) ? data.SalesType : 0;
			string itemMeansText = MenuCommon.GetItemMeansText((MenuServerDataMan.eItemMeans)salesType);
			itemMeansText = "(" + itemMeansText + ")";
			m_SkillExplain[(int)eTextExplainSkill.GET_MEANS].SetVisible(true);
			m_SkillExplain[(int)eTextExplainSkill.GET_MEANS].SetText(itemMeansText);
		}
		// With no data, the power number shows 1.
		m_Number[(int)eNumber.NOW_SKILL_POWER].ChangeDisp((data != null) ? ((int)GetDamage(tempSelectItem, -1)) : 1);
		// The gauge shows the equipped power together with m_SelectPower for comparison.
		m_GaugeMeter[(int)eGaugeMeter.POWER].ChangeDisp((float)m_EquipPower, (float)m_SelectPower);
		m_Process = eProcess.EXPLAIN_SKILL;
	}

	/// <summary>
	/// Opens the sell confirmation window for the skill currently being viewed.
	/// </summary>
	private void SetDrawConfirmSellSkill(bool changeProcess = false)
	{
		m_WindowSellSkill.Open(m_TempSelectItem, false, true);
		m_Process = eProcess.CONFIRM_SELL_SKILL;
	}

	/// <summary>
	/// The sort window is opened first and then loaded with the four current sort settings, so it
	/// reflects the existing choice.
	/// </summary>
	private void SetDrawSortSkill(bool changeProcess = false)
	{
		m_WindowSortSkill.Open();
		m_WindowSortSkill.SetSortCategory(m_SortSkillType, m_SortSkillLevel, m_SortSkillWrestler, m_SortLimitedFlag);
		m_Process = eProcess.SORT_SKILL;
	}

	/// <summary>
	/// The performance list follows the same rebuild-on-changeProcess pattern as the skill list,
	/// adding a sort-by-owned button and leaving out the power and regulation displays.
	/// </summary>
	private void SetDrawSelectPerformance(bool changeProcess = false)
	{
		for (int i = (int)eSprite.WindowSelectPerformance; i <= (int)eSprite.WindowTitleSelectPerformance; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}
		if (m_ProcessPlayAnimeStart)
		{
			for (int j = (int)eSprite.WindowSelectPerformance; j <= (int)eSprite.WindowSelectPerformance; j++)
			{
				m_Sprite[j].AnimPlay(0);
				m_Sprite[j].AnimSample();
			}
		}
		SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int k = (int)eButton.SelectPerformance_Back; k <= (int)eButton.SelectPerformance_SortHave; k++)
		{
			m_Button[k].gameObject.SetActive(true);
		}
		SetDispButtonSortHavePerformance();
		int window = (int)eWindow.SELECT_PERFORMANCE;
		int swipe = (int)eSwipe.SCROLL_ITEM_WINDOW;
		int scrollButton = (int)eScrollButton.SELECT_PERFORMANCE_SCROLL;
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
	/// Fills the performance detail panel. Ownership here comes from the server data rather than
	/// from an info flag, and the combo preview uses the viewed performance instead of the equipped
	/// one.
	/// </summary>
	private void SetDrawExplainPerformance(bool changeProcess = false)
	{
		int tempSelectItem = m_TempSelectItem;
		bool owned = MenuServerDataMan.GetComponent().IsHavePerformance(tempSelectItem);
		PerformanceInfoData data = MonoSingleton<PerformanceInfo>.instance.GetData(tempSelectItem);
		MenuServerDataMan.ShopItemParam shopItemPerformanceData = MenuServerDataMan.GetComponent().GetShopItemPerformanceData(tempSelectItem);
		bool notOwned = !owned;
		this.m_EnableBuy = false;
		if (shopItemPerformanceData != null && shopItemPerformanceData.m_Money > 0)
		{
			this.m_EnableBuy |= ((MonoSingleton<UserData>.instance.GameMoney >= shopItemPerformanceData.m_Money) ? true : false);
		}
		if (shopItemPerformanceData != null && shopItemPerformanceData.m_Gold > 0)
		{
			this.m_EnableBuy |= ((MonoSingleton<UserData>.instance.SpecialMoney >= shopItemPerformanceData.m_Gold) ? true : false);
		}
		for (int i = (int)eSprite.WindowExplainPerformance; i <= (int)eSprite.BackExplainPerformance; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}
		m_Sprite[(int)eSprite.PriceKindExplainPerformanceA].SetVisible(notOwned);
		m_Sprite[(int)eSprite.PriceKindExplainPerformanceB].SetVisible(notOwned);
		if (shopItemPerformanceData == null || !shopItemPerformanceData.m_EnableBuy)
		{
			m_Sprite[(int)eSprite.PriceKindExplainPerformanceA].SetVisible(false);
			m_Sprite[(int)eSprite.PriceKindExplainPerformanceB].SetVisible(false);
		}
		if (changeProcess && m_ProcessPlayAnimeStart)
		{
			for (int j = (int)eSprite.WindowExplainPerformance; j <= (int)eSprite.WindowExplainPerformance; j++)
			{
				m_Sprite[j].AnimPlay(0);
				m_Sprite[j].AnimSample();
			}
		}
		// The viewed performance is passed in place of the equipped one, so the combo preview
		// shows it.
		SetDispCombo(tempSelectItem, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int k = (int)eButton.ExplainPerformance_Back; k <= (int)eButton.PerformanceEquipment; k++)
		{
			m_Button[k].gameObject.SetActive(true);
		}
		if (owned)
		{
			m_Button[(int)eButton.PerformancePlay].SetDisable(false, false);
			m_Button[(int)eButton.PerformanceBuy].SetDisable(true, false);
			m_Button[(int)eButton.PerformanceEquipment].SetDisable(false, false);
		}
		else if (shopItemPerformanceData != null && (shopItemPerformanceData.m_Money > 0 || shopItemPerformanceData.m_Gold > 0))
		{
			m_Button[(int)eButton.PerformancePlay].SetDisable(false, false);
			m_Button[(int)eButton.PerformanceBuy].SetDisable(false, false);
			m_Button[(int)eButton.PerformanceEquipment].SetDisable(true, false);
			if (!shopItemPerformanceData.m_EnableBuy)
			{
				m_Button[(int)eButton.PerformanceBuy].SetDisable(true, false);
			}
		}
		else
		{
			m_Button[(int)eButton.PerformancePlay].SetDisable(false, false);
			m_Button[(int)eButton.PerformanceBuy].SetDisable(true, false);
			m_Button[(int)eButton.PerformanceEquipment].SetDisable(true, false);
		}
		// The special parts ids for this performance determine the up to four completion buttons.
		int[] specialPartsDataIDListForItemID = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataIDListForItemID(MenuServerDataMan.eItemKind.PERFORMANCE, tempSelectItem);
		int compCount = (specialPartsDataIDListForItemID != null) ? specialPartsDataIDListForItemID.Length : 0;
		// Lists longer than four are cut to their first four ids.
		if (4 < compCount)
		{
			compCount = 4;
		}
		for (int l = 0; l < 4; l++)
		{
			// All four entries are cleared first, so ids from a previously viewed item cannot
			// remain.
			m_SelectCompIDList[l] = 0;
		}
		m_SelectCompID = 0;
		m_SelectCompIndex = 0;
		// The ids are right-aligned into the four entries. For example, a list [x, y] leaves
		// entries 0 and 1 at 0 and sets entry 2 to x and entry 3 to y.
		for (int m = 0; m < compCount; m++)
		{
			m_SelectCompIDList[3 - m] = specialPartsDataIDListForItemID[compCount - 1 - m];
		}
		// The buttons use the same right-aligned mapping. Because n rises while the index falls,
		// m_SelectCompID and m_SelectCompIndex end on the earliest list entry that has a positive
		// mark number.
		for (int n = 0; n < 4; n++)
		{
			int button = (int)eButton.PerformanceConfirmComp_00 + (3 - n);
			int markNo = 0;
			if (n < compCount)
			{
				SpecialPartsData specialPartsDataMulti = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataMulti(specialPartsDataIDListForItemID[compCount - 1 - n]);
				markNo = specialPartsDataMulti.m_MarkNo;
			}
			// A button is shown only when its mark number is positive; the number is used in the
			// names of both its normal and active textures.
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
		for (int textIndex = 0; textIndex < (int)eTextExplainPerformance.MAX; textIndex++)
		{
			if (textIndex != (int)eTextExplainPerformance.PRICE_A && textIndex != (int)eTextExplainPerformance.PRICE_B)
			{
				m_PerformanceExplain[textIndex].SetVisible(true);
			}
		}
		m_PerformanceExplain[(int)eTextExplainPerformance.PRICE_A].SetVisible(notOwned);
		m_PerformanceExplain[(int)eTextExplainPerformance.PRICE_B].SetVisible(notOwned);
		if (shopItemPerformanceData == null || !shopItemPerformanceData.m_EnableBuy)
		{
			m_PerformanceExplain[(int)eTextExplainPerformance.PRICE_A].SetVisible(false);
			m_PerformanceExplain[(int)eTextExplainPerformance.PRICE_B].SetVisible(false);
		}
		// A missing performance shows "DisableData", and missing shop prices show "----", the same
		// as in the skill panel.
		string performanceName = (data != null) ? data.m_Name : "DisableData";
		int money = (shopItemPerformanceData != null) ? shopItemPerformanceData.m_Money : -1;
		int gold = (shopItemPerformanceData != null) ? shopItemPerformanceData.m_Gold : -1;
		string moneyText = (money > 0) ? money.ToString() : "----";
		string goldText = (gold > 0) ? gold.ToString() : "----";
		m_PerformanceExplain[(int)eTextExplainPerformance.NAME].SetText(performanceName);
		m_PerformanceExplain[(int)eTextExplainPerformance.PRICE_A].SetText(moneyText);
		m_PerformanceExplain[(int)eTextExplainPerformance.PRICE_B].SetText(goldText);
		// The way to obtain the item is shown only for unowned performances with no positive
		// price, in the same way as for skills.
		if (owned || 0 < money || 0 < gold)
		{
			m_PerformanceExplain[(int)eTextExplainPerformance.GET_MEANS].SetVisible(false);
			m_PerformanceExplain[(int)eTextExplainPerformance.GET_MEANS].SetText(string.Empty);
		}
		else
		{
			int salesType = (data != null) ? data.m_SalesType : 0;
			string itemMeansText = MenuCommon.GetItemMeansText((MenuServerDataMan.eItemMeans)salesType);
			itemMeansText = "(" + itemMeansText + ")";
			m_PerformanceExplain[(int)eTextExplainPerformance.GET_MEANS].SetVisible(true);
			m_PerformanceExplain[(int)eTextExplainPerformance.GET_MEANS].SetText(itemMeansText);
		}
		m_Process = eProcess.EXPLAIN_PERFORMANCE;
	}

	/// <summary>
	/// The voice list follows the same pattern as the skill and performance lists: it rebuilds the
	/// list and scroll bounds only when changeProcess is true, and clears the touched voice id.
	/// </summary>
	private void SetDrawSelectVoice(bool changeProcess = false)
	{
		for (int i = (int)eSprite.WindowSelectVoice; i <= (int)eSprite.WindowTitleSelectVoice; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}
		if (m_ProcessPlayAnimeStart)
		{
			for (int j = (int)eSprite.WindowSelectVoice; j <= (int)eSprite.WindowSelectVoice; j++)
			{
				m_Sprite[j].AnimPlay(0);
				m_Sprite[j].AnimSample();
			}
		}
		SetDispCombo(MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0);
		for (int k = (int)eButton.SelectVoice_Back; k <= (int)eButton.SelectVoice_SortHave; k++)
		{
			m_Button[k].gameObject.SetActive(true);
		}
		SetDispButtonSortHaveVoice();
		int window = (int)eWindow.SELECT_VOICE;
		int swipe = (int)eSwipe.SCROLL_ITEM_WINDOW;
		int scrollButton = (int)eScrollButton.SELECT_VOICE_SCROLL;
		// The list is rebuilt from CreateVoiceIDList and the scroll is reset to 0.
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
