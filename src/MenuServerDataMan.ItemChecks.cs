/*
 * Decides whether consumable items can be used right now, and parses server JSON replies into the
 * manager's cached arrays. The item checks compare each effect of a ConsumeItemData against the
 * player's current values in the UserData singleton. GetItemUsePoint, GetItemPointEffect and
 * CheckUseConsumeItemEffect split one item into single stat effects, their amounts and a
 * per-effect limit test. The gacha queries read m_GachaData and m_GachaItemData and answer nothing
 * useful until the RECEIVE_GACHA entry of m_EnableFlag is set. Each Analyze method parses the
 * latest NetworkUtility response and replaces the matching member array and its count.
 */
using UnityEngine;

public partial class MenuServerDataMan : MonoBehaviour
{
	/// <summary>
	/// Returns whether the item has at least one effect that can still take hold. Unknown item IDs
	/// give false. Without once, any stat effect whose value is already at its limit rejects the
	/// whole item. With once, such effects are skipped and the item passes if another effect
	/// applies. The special-effect groups further down assign use directly, so a matching later
	/// group overrides the stat results.
	/// </summary>
	public bool CheckUseConsumeItem(int itemID, bool once = false, bool isTag = false)
	{
		// enable never changes, so each "use |= enable" below simply sets use to true.
		bool enable	= true;
		bool use	= false;

		ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(itemID);
		if (data != null)
		{
			if (data.RecoverActionPoint > 0)
			{
				// Action points count as full at MaxActionPoint, not at a fixed number.
				if (MonoSingleton<UserData>.instance.ActionPoint >= MonoSingleton<UserData>.instance.MaxActionPoint)
				{
					if (!once) return false;
				}
				else
				{
					use = (use == false) ? true : use;
				}
			}
			if (data.GrowStamina > 0)
			{
				// Stamina, guts and the four body-part values use the fixed limits 4000, 999 and
				// 250. CheckUseConsumeItemMulti and CheckUseConsumeItemEffect repeat these same
				// limits, so a change must be made in all three places.
				if (MonoSingleton<UserData>.instance.StaminaPoint >= 4000f)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.GrowGuts > 0)
			{
				if (MonoSingleton<UserData>.instance.MentalPoint >= 999f)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.RecoverCondition > 0)
			{
				// The damage condition comes from the player, or from the partner when isTag is
				// set; the item applies only while it is above 0.
				int point = MenuCommon.GetPlayerDamageCondition();
				if (isTag) point = MenuCommon.GetPartnerDamageCondition();
				if (point <= 0)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.GrowHpNeck > 0)
			{
				if (MonoSingleton<UserData>.instance.NeckLastingPoint >= 250)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.GrowHpArm > 0)
			{
				if (MonoSingleton<UserData>.instance.ArmLastingPoint >= 250)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.GrowHpLeg > 0)
			{
				if (MonoSingleton<UserData>.instance.LegLastingPoint >= 250)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.GrowHpWaist > 0)
			{
				if (MonoSingleton<UserData>.instance.WaistLastingPoint >= 250)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.RecoverInjury > 0)
			{
				// A HurtCategory of 1 or below leaves nothing for RecoverInjury to do.
				if (MonoSingleton<UserData>.instance.HurtCategory <= 1)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			// Every effect from CHANGE_BIG through CHANGE_MACHO is always usable, whatever the
			// stat checks above decided.
			if ((int)ConsumeItemData.eItemEffect.CHANGE_BIG <= (int)data.ItemEffect &&
				ConsumeItemData.eItemEffect.CHANGE_MACHO >= data.ItemEffect)
			{
				use = true;
			}
			// The index is the offset from CHANGE_JR, so the arrays need one entry for each enum
			// value up to CHANGE_MACHO_2. For example, CHANGE_JR gives index 0 and compares
			// against "jr". The item is refused only when the player already has that shape.
			// muscle is used only in the log line.
			if ((int)ConsumeItemData.eItemEffect.CHANGE_JR <= (int)data.ItemEffect &&
				ConsumeItemData.eItemEffect.CHANGE_MACHO_2 >= data.ItemEffect)
			{
				string[] bodyType = { "jr", "heavy", "super_heavy", "sumou", "macho" };
				int[] muscle = { 2, 2, 0, 1, 2 };
				int index = (int)data.ItemEffect - (int)ConsumeItemData.eItemEffect.CHANGE_JR;
				use = (MonoSingleton<UserData>.instance.ShapeName != bodyType[index]) ? true : false;
				Debug.Log("Check use item change body : item[" + itemID + "] eff[" + data.ItemEffect + "] index[" + index + "] before[" + MonoSingleton<UserData>.instance.ShapeName + ", " + MonoSingleton<UserData>.instance.MuscleCategory + "] after[" + bodyType[index] + ", " + muscle[index] + "] enable[" + use + "]");
			}
			if ((int)ConsumeItemData.eItemEffect.CHANGE_STYLE_STRONG <= (int)data.ItemEffect &&
				ConsumeItemData.eItemEffect.CHANGE_STYLE_STRIKE >= data.ItemEffect)
			{
				// Maps the offset from CHANGE_STYLE_STRONG to a style number: the first value
				// gives 0, the second 1, the third 3 and CHANGE_STYLE_STRIKE gives 2. The style
				// compared is the tag partner's when isTag is set. The item is refused when that
				// style already matches.
				int[] styleType = { 0, 1, 3, 2 };
				int index = (int)data.ItemEffect - (int)ConsumeItemData.eItemEffect.CHANGE_STYLE_STRONG;
				int before = MonoSingleton<UserData>.instance.Style;
				if (isTag) before = MonoSingleton<UserData>.instance.TagStyle;
				use = (before != styleType[index]) ? true : false;
				Debug.Log("Check use item change style : item[" + itemID + "] eff[" + data.ItemEffect + "] index[" + index + "] before[" + before + "] after[" + styleType[index] + "] enable[" + use + "] mode[" + MonoSingleton<UserData>.instance.GameMatchMode + "]");
			}
			if ((int)ConsumeItemData.eItemEffect.OPEN_HAIR <= (int)data.ItemEffect &&
				ConsumeItemData.eItemEffect.OPEN_TOPS_ZIPPLE >= data.ItemEffect)
			{
				use = true;
			}
			if (data.ItemEffect == ConsumeItemData.eItemEffect.TAG_BONUS_SELECT)
			{
				// A selection bonus needs at least OnceNum items in stock; here the stock check
				// replaces any earlier result.
				if (data.HaveNum >= data.OnceNum)
				{
					use = true;
				}
				else
				{
					use = false;
				}
			}
			if (data.ItemEffect == ConsumeItemData.eItemEffect.UP_GET_WRESTLER_POINT)
			{
				use = true;
			}
			if ((ConsumeItemData.eItemEffect.SKILL_COUNT_UP_BEGIN <= data.ItemEffect && data.ItemEffect <= ConsumeItemData.eItemEffect.SKILL_COUNT_UP_END) ||
				(ConsumeItemData.eItemEffect.DISCIPLINE_1 <= data.ItemEffect && data.ItemEffect <= ConsumeItemData.eItemEffect.DISCIPLINE_10))
			{
				use = true;
			}
			if (data.ItemEffect == ConsumeItemData.eItemEffect.PLAY_GACHA)
			{
				// A gacha ticket is usable when any loaded gacha names this item as its ticket.
				for (int i = 0; i < m_GachaMax; i++)
				{
					if (m_GachaData[i].m_TicketID == itemID)
					{
						use = true;
					}
				}
			}
			if (data.ItemEffect == ConsumeItemData.eItemEffect.CHANGE_WALLPAPER)
			{
				// When the current wallpaper number is 0 or 1, only values above 1 count as a
				// change. For example, current 0 and Value 1 gives false, while current 3 and
				// Value 1 gives true.
				if (MonoSingleton<UserData>.instance.WallpaperNumber <= 1)
				{
					use = (data.Value > 1) ? true : false;
				}
				else
				{
					use = (MonoSingleton<UserData>.instance.WallpaperNumber != data.Value) ? true : false;
				}
			}
			// The event action point follows the same pattern as the normal action point, using
			// its own maximum.
			if (data.ItemEffect == ConsumeItemData.eItemEffect.RECOVER_EVENT_ACTION_POINT) {
				if (MonoSingleton<UserData>.instance.EventActionPoint >= MonoSingleton<UserData>.instance.MaxEventActionPoint) {
					if (!once) {
						return false;
					}
				} else {
					use |= enable;
				}
			}
			return use;
		}
		return false;
	}

	/// <summary>
	/// A bulk-use check that is only allowed for items flagged IsUseMulti. It looks at the value
	/// the stat would have after useNum - 1 uses, which is the state just before the last use. For
	/// example, stamina 3800, GrowStamina 100 and useNum 3 gives 3800 + 200 = 4000, which is
	/// refused; useNum 2 gives 3900, which passes. Action point, condition and injury effects are
	/// not checked here. So an item with only those effects returns false unless it is a tag-bonus
	/// or wrestler-point item.
	/// </summary>
	public bool CheckUseConsumeItemMulti(int itemID, bool once = false, int useNum = 1, bool isTag = false)
	{
		bool enable	= true;
		bool use	= false;

		ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(itemID);
		if (data != null)
		{
			if (!data.IsUseMulti)
			{
				return false;
			}
			// count is the number of uses that come before the last one, so useNum 1 tests the
			// current value unchanged.
			int count = useNum - 1;
			if (data.GrowStamina > 0)
			{
				int stamina = MonoSingleton<UserData>.instance.StaminaPoint + (data.GrowStamina * count);
				if (stamina >= 4000f)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.GrowGuts > 0)
			{
				int guts = MonoSingleton<UserData>.instance.MentalPoint + (data.GrowGuts * count);
				if (guts >= 999f)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.GrowHpNeck > 0)
			{
				int hp = MonoSingleton<UserData>.instance.NeckLastingPoint + (data.GrowHpNeck * count);
				if (hp >= 250)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.GrowHpArm > 0)
			{
				int hp = MonoSingleton<UserData>.instance.ArmLastingPoint + (data.GrowHpArm * count);
				if (hp >= 250)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.GrowHpLeg > 0)
			{
				int hp = MonoSingleton<UserData>.instance.LegLastingPoint + (data.GrowHpLeg * count);
				if (hp >= 250)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.GrowHpWaist > 0)
			{
				int hp = MonoSingleton<UserData>.instance.WaistLastingPoint + (data.GrowHpWaist * count);
				if (hp >= 250)
				{
					if (!once) return false;
				}
				else
				{
					use |= enable;
				}
			}
			if (data.ItemEffect == ConsumeItemData.eItemEffect.TAG_BONUS_SELECT)
			{
				use |= enable;
			}
			if (data.ItemEffect == ConsumeItemData.eItemEffect.UP_GET_WRESTLER_POINT)
			{
				use |= enable;
			}
			return use;
		}
		return false;
	}

	/// <summary>
	/// Tests one stat effect against its limit after adding addParam to the current value, and
	/// returns true while there is still room. RECOVER_INJURY ignores addParam. RECOVER_CONDITION
	/// passes while condition plus addParam stays above 0. Any effect not listed gives false.
	/// </summary>
	public bool CheckUseConsumeItemEffect(ConsumeItemData.eItemEffect point, int addParam = 0, bool isTag = false)
	{
		switch (point)
		{
		case ConsumeItemData.eItemEffect.RECOVER_ACTION_POINT:
			return (MonoSingleton<UserData>.instance.ActionPoint + addParam >= MonoSingleton<UserData>.instance.MaxActionPoint) ? false : true;

		case ConsumeItemData.eItemEffect.GROW_STAMINA:
			return (MonoSingleton<UserData>.instance.StaminaPoint + addParam >= 4000f) ? false : true;

		case ConsumeItemData.eItemEffect.GROW_GUTS:
			return (MonoSingleton<UserData>.instance.MentalPoint + addParam >= 999f) ? false : true;

		case ConsumeItemData.eItemEffect.RECOVER_INJURY:
			return (MonoSingleton<UserData>.instance.HurtCategory <= 1) ? false : true;

		case ConsumeItemData.eItemEffect.GROW_HP_NECK:
			return (MonoSingleton<UserData>.instance.NeckLastingPoint + addParam >= 250) ? false : true;

		case ConsumeItemData.eItemEffect.GROW_HP_ARM:
			return (MonoSingleton<UserData>.instance.ArmLastingPoint + addParam >= 250) ? false : true;

		case ConsumeItemData.eItemEffect.GROW_HP_WAIST:
			return (MonoSingleton<UserData>.instance.WaistLastingPoint + addParam >= 250) ? false : true;

		case ConsumeItemData.eItemEffect.GROW_HP_LEG:
			return (MonoSingleton<UserData>.instance.LegLastingPoint + addParam >= 250) ? false : true;

		case ConsumeItemData.eItemEffect.RECOVER_CONDITION:
			int playerCondition = MenuCommon.GetPlayerDamageCondition();
			if (isTag) playerCondition = MenuCommon.GetPartnerDamageCondition();
			return (playerCondition + addParam <= 0) ? false : true;

		default:
			return false;
		}
	}

	/// <summary>
	/// Returns the count-th stat effect the item actually has, in a fixed order: action point,
	/// stamina, guts, injury, neck, arm, waist, leg, then condition. Each present effect either
	/// matches count 0 or uses up one step of count. For example, an item with only GrowStamina and
	/// GrowHpArm gives GROW_STAMINA for 0, GROW_HP_ARM for 1 and NULL for 2. This order differs
	/// from the order of the checks in CheckUseConsumeItem.
	/// </summary>
	public ConsumeItemData.eItemEffect GetItemUsePoint(ConsumeItemData data, int count, bool extra = false)
	{
		if (data.RecoverActionPoint > 0)
		{
			if (count == 0)
			{
				return ConsumeItemData.eItemEffect.RECOVER_ACTION_POINT;
			}
			else
			{
				count--;
			}
		}

		if (data.GrowStamina > 0)
		{
			if (count == 0)
			{
				return ConsumeItemData.eItemEffect.GROW_STAMINA;
			}
			else
			{
				count--;
			}
		}

		if (data.GrowGuts > 0)
		{
			if (count == 0)
			{
				return ConsumeItemData.eItemEffect.GROW_GUTS;
			}
			else
			{
				count--;
			}
		}

		if (data.RecoverInjury > 0)
		{
			if (count == 0)
			{
				return ConsumeItemData.eItemEffect.RECOVER_INJURY;
			}
			else
			{
				count--;
			}
		}

		if (data.GrowHpNeck > 0)
		{
			if (count == 0)
			{
				return ConsumeItemData.eItemEffect.GROW_HP_NECK;
			}
			else
			{
				count--;
			}
		}

		if (data.GrowHpArm > 0)
		{
			if (count == 0)
			{
				return ConsumeItemData.eItemEffect.GROW_HP_ARM;
			}
			else
			{
				count--;
			}
		}

		if (data.GrowHpWaist > 0)
		{
			if (count == 0)
			{
				return ConsumeItemData.eItemEffect.GROW_HP_WAIST;
			}
			else
			{
				count--;
			}
		}

		if (data.GrowHpLeg > 0)
		{
			if (count == 0)
			{
				return ConsumeItemData.eItemEffect.GROW_HP_LEG;
			}
			else
			{
				count--;
			}
		}

		if (data.RecoverCondition > 0)
		{
			if (count == 0)
			{
				return ConsumeItemData.eItemEffect.RECOVER_CONDITION;
			}
			else
			{
				count--;
			}
		}

		// With extra set, every count past the last stat effect returns the item's own ItemEffect,
		// not just the next count. A loop that stops on NULL therefore needs its own bound when
		// extra is true and ItemEffect is not NULL.
		if (extra && data.ItemEffect != ConsumeItemData.eItemEffect.NULL)
		{
			return data.ItemEffect;
		}

		return ConsumeItemData.eItemEffect.NULL;
	}

	/// <summary>
	/// The reverse of GetItemUsePoint: gives the amount the item holds for one stat effect, and 0
	/// for any effect not listed.
	/// </summary>
	public int GetItemPointEffect(ConsumeItemData data, ConsumeItemData.eItemEffect point)
	{
		switch (point)
		{
		case ConsumeItemData.eItemEffect.RECOVER_ACTION_POINT:
			return data.RecoverActionPoint;

		case ConsumeItemData.eItemEffect.GROW_STAMINA:
			return data.GrowStamina;

		case ConsumeItemData.eItemEffect.GROW_GUTS:
			return data.GrowGuts;

		case ConsumeItemData.eItemEffect.RECOVER_INJURY:
			return data.RecoverInjury;

		case ConsumeItemData.eItemEffect.GROW_HP_NECK:
			return data.GrowHpNeck;

		case ConsumeItemData.eItemEffect.GROW_HP_ARM:
			return data.GrowHpArm;

		case ConsumeItemData.eItemEffect.GROW_HP_WAIST:
			return data.GrowHpWaist;

		case ConsumeItemData.eItemEffect.GROW_HP_LEG:
			return data.GrowHpLeg;

		case ConsumeItemData.eItemEffect.RECOVER_CONDITION:
			return data.RecoverCondition;

		default:
			return 0;
		}
	}

	/// <summary>
	/// Returns the m_ID of the first gacha whose ticket is ticketID. It returns 0 when no gacha
	/// matches or when the gacha data has not been received.
	/// </summary>
	public int GetGachaTicketPlayGachaID(int ticketID)
	{
		// The gacha arrays are read only after the RECEIVE_GACHA flag is set; before that a
		// warning is logged and a neutral value is returned.
		if (!m_EnableFlag[(int)Network.eReceive.RECEIVE_GACHA])
		{
			Debug.LogWarning("[RECEIVE_GACHA] のデータを先にサーバーから取得して下さい。");
			return 0;
		}

		for (int i = 0; i < m_GachaMax; i++)
		{
			if (m_GachaData[i].m_TicketID == ticketID)
			{
				return m_GachaData[i].m_ID;
			}
		}

		return 0;
	}

	/// <summary>
	/// True only if every countable prize of the gacha is owned and at least one prize was counted.
	/// Entries flagged m_ConsumeItem are skipped. Money, gold, consumable and unlisted kinds are
	/// passed over without counting. With param 0, skills need to be owned. With param 1, skills
	/// need to be fully raised instead. Any other param counts skills without checking them.
	/// </summary>
	public bool IsAllGetGachaItem(int gachaID, int param = 0)
	{
		if (!m_EnableFlag[(int)Network.eReceive.RECEIVE_GACHA])
		{
			Debug.LogWarning("[RECEIVE_GACHA] のデータを先にサーバーから取得して下さい。");
			return false;
		}

		int count = 0;
		for (int i = 0; i < m_GachaItemMax; i++)
		{
			if (m_GachaItemData[i].m_GachaID != gachaID)
			{
				continue;
			}
			if (m_GachaItemData[i].m_ConsumeItem)
			{
				continue;
			}
			int itemID = m_GachaItemData[i].m_ItemID;
			switch (m_GachaItemData[i].m_ItemKind)
			{
			case eItemKind.MONEY:
				break;
			case eItemKind.GOLD:
				break;
			case eItemKind.CONSUME_ITEM:
				break;
			case eItemKind.EDIT_PARTS:
				EditPartsData editData = MonoSingleton<EditPartsInfo>.instance.GetData(itemID);
				bool editHave = (editData != null) ? editData.HaveFlag : false;
				if (!editHave)
				{
					return false;
				}
				count++;
				break;
			case eItemKind.TECHNIC:
				SkillInfoData techData = MonoSingleton<SkillInfo>.instance.GetData(itemID);
				bool techHave = (techData != null) ? techData.HaveFlag : false;
				if (param == 0)
				{
					if (!techHave)
					{
						return false;
					}
				}
				else if (param == 1)
				{
					// With param 1, a prize missing from the skill table counts as not complete.
					if (techData == null)
					{
						return false;
					}
					// For a skill with TwoPlatoonsFlag, Discipline must reach MaxEnhanceLevel.
					// Otherwise DefaultCount + BaseAddCount must reach 99. Ownership itself is not
					// tested under param 1.
					if (techData.TwoPlatoonsFlag)
					{
						if (techData.Discipline < techData.MaxEnhanceLevel)
						{
							return false;
						}
					}
					else
					{
						if (techData.DefaultCount + techData.BaseAddCount < 99)
						{
							return false;
						}
					}
				}
				count++;
				break;
			case eItemKind.PERFORMANCE:
				PerformanceInfoData perfData = MonoSingleton<PerformanceInfo>.instance.GetData(itemID);
				bool perfHave = (perfData != null) ? perfData.m_HaveFlag : false;
				if (!perfHave)
				{
					return false;
				}
				count++;
				break;
			case eItemKind.VOICE:
				// Voice prizes carry a voice ID, which is turned into a character ID before the
				// ownership lookup.
				int charaID = MenuCommon.GetVoiceCharacterID(itemID);
				VoiceInfoData voiceData = MonoSingleton<VoiceInfo>.instance.GetData(charaID);
				bool voiceHave = (voiceData != null) ? voiceData.m_HaveFlag : false;
				if (!voiceHave)
				{
					return false;
				}
				count++;
				break;
			}
		}

		// A gacha with no countable prizes is reported as not complete rather than complete.
		if (count == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// True if the gacha lists any prize of the given kind. Unlike IsAllGetGachaItem, entries
	/// flagged m_ConsumeItem are included.
	/// </summary>
	public bool IsContainGachaItem(int gachaID, eItemKind itemKind)
	{
		if (!m_EnableFlag[(int)Network.eReceive.RECEIVE_GACHA])
		{
			Debug.LogWarning("[RECEIVE_GACHA] のデータを先にサーバーから取得して下さい。");
			return false;
		}

		for (int i = 0; i < m_GachaItemMax; i++)
		{
			if (m_GachaItemData[i].m_GachaID != gachaID)
			{
				continue;
			}
			if (m_GachaItemData[i].m_ItemKind == itemKind)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Converts a server item-type string to eItemKind, and gives NULL for unknown strings.
	/// "NumberItem" depends on param: 2 gives MONEY, 1 gives GOLD, and any other value gives NULL.
	/// AnalyzeMail passes the item ID as param.
	/// </summary>
	public eItemKind GetItemKind(string kind, int param = 0)
	{
		eItemKind ret = eItemKind.NULL;
		if (kind == "ConsumeItem")
		{
			ret = eItemKind.CONSUME_ITEM;
		}
		else if (kind == "EditItem")
		{
			ret = eItemKind.EDIT_PARTS;
		}
		else if (kind == "Technic")
		{
			ret = eItemKind.TECHNIC;
		}
		else if (kind == "Performance")
		{
			ret = eItemKind.PERFORMANCE;
		}
		else if (kind == "Voice")
		{
			ret = eItemKind.VOICE;
		}
		else if (kind == "Trivia")
		{
			ret = eItemKind.TRIVIA;
		}
		else if (kind == "GameMoney" || (kind == "NumberItem" && param == 2))
		{
			ret = eItemKind.MONEY;
		}
		else if (kind == "SpecialMoney" || (kind == "NumberItem" && param == 1))
		{
			ret = eItemKind.GOLD;
		}
		return ret;
	}

	/// <summary>
	/// Matches four fixed style labels exactly. Any other text is logged and falls back to STRONG,
	/// so an unknown label cannot be told apart from a real STRONG.
	/// </summary>
	public BattleConst.eWrestlerType GetWrestlerStyle(string style)
	{
		if (style == "ｽﾄﾛﾝｸﾞ") return BattleConst.eWrestlerType.STRONG;
		if (style == "ｻﾌﾞﾐｯｼｮﾝ") return BattleConst.eWrestlerType.SUBMISSION;
		if (style == "打撃") return BattleConst.eWrestlerType.STRIKE;
		if (style == "ﾊﾟﾜｰ") return BattleConst.eWrestlerType.POWER;

		Debug.LogWarning("Disable wrestler style : str[" + style + "]");
		return BattleConst.eWrestlerType.STRONG;
	}

	/// <summary>
	/// Parses one page of the UserInformation list. Entries go to slot m_PageIndex * 10 + i, so a
	/// page of 10 starting at page 2 fills slots 20 to 29. Slots from other pages stay in place
	/// because the array is created only once.
	/// </summary>
	private void AnalyzeMail()
	{
		//============================================================
		//	Json.
		//============================================================
		MonoSingleton<NetworkUtility>.instance.DebugLogData();
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
		string dataName = "UserInformation";
		// total_count is the whole list size on the server; m_MailMax is only the number of
		// entries in this reply.
		m_TotalMainMax = (int)jsonData[dataName]["total_count"];
		m_MailMax = jsonData[dataName]["data"].Count;
		if (m_MailData == null)
		{
			m_MailData = new MailParam[MAX_INFORMATION_NUM];
		}
		int count = 0;
		int offset = m_PageIndex * 10;
		// Indexed by category to set m_Get, so each category must be between 0 and 22 or the
		// lookup throws.
		bool[] mailType = { false, false, true, true, true, true, true, true, false, true, true, false, false, true, true, true, true, true, true, true, true, false, false };
		for (int i = 0; i < m_MailMax; i++)
		{
			MailParam param = new MailParam();
			param.m_ID = (int)jsonData[dataName]["data"][i]["id"];
			param.m_Category = (int)jsonData[dataName]["data"][i]["category"];
			param.m_TargetID = (int)jsonData[dataName]["data"][i]["target_id"];
			param.m_New = (bool)jsonData[dataName]["data"][i]["is_new"];
			param.m_Received = (bool)jsonData[dataName]["data"][i]["is_received"];
			param.m_Title = (string)jsonData[dataName]["data"][i]["information"]["title"];
			param.m_Description = (string)jsonData[dataName]["data"][i]["information"]["description"];
			param.m_Get = mailType[param.m_Category];
			int addGold = 0;
			string bonus = "bonus";
			if (MenuCommon.IsJsonDataContainsKey(jsonData[dataName]["data"][i]["information"], bonus))
			{
				int num = jsonData[dataName]["data"][i]["information"][bonus].Count;
				// Bonus entries without item_type or item_id are skipped. Only a GOLD bonus with a
				// value is kept, and a later gold bonus overwrites an earlier one.
				for (int k = 0; k < num; k++)
				{
					if (!MenuCommon.IsJsonDataContainsKey(jsonData[dataName]["data"][i]["information"][bonus][k], "item_type"))
					{
						continue;
					}
					if (!MenuCommon.IsJsonDataContainsKey(jsonData[dataName]["data"][i]["information"][bonus][k], "item_id"))
					{
						continue;
					}
					string itemType = (string)jsonData[dataName]["data"][i]["information"][bonus][k]["item_type"];
					int itemID = (int)jsonData[dataName]["data"][i]["information"][bonus][k]["item_id"];
					eItemKind itemKind = GetItemKind(itemType, itemID);
					if (itemKind == eItemKind.GOLD)
					{
						if (MenuCommon.IsJsonDataContainsKey(jsonData[dataName]["data"][i]["information"][bonus][k], "value"))
						{
							addGold = (int)jsonData[dataName]["data"][i]["information"][bonus][k]["value"];
						}
					}
				}
			}
			param.m_GetNJG = addGold;
			m_MailData[offset + i] = param;
			count++;
		}
	}

	/// <summary>
	/// Rebuilds the champion list from UserChampion. An empty list leaves m_ChampionData null, so
	/// readers must check m_ChampionMax first.
	/// </summary>
	private void AnalyzeChampion()
	{
		//============================================================
		//	Json.
		//============================================================
		MonoSingleton<NetworkUtility>.instance.DebugLogData();
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
		m_ChampionMax = jsonData["UserChampion"].Count;
		m_ChampionData = (m_ChampionMax >= 1) ? new ChampionParam[m_ChampionMax] : null;
		int count = 0;
		for (int i = 0; i < m_ChampionMax; i++)
		{
			ChampionParam param = new ChampionParam();
			param.m_ID = (int)jsonData["UserChampion"][i]["id"];
			param.m_Category = (int)jsonData["UserChampion"][i]["category"];
			param.m_Generation = (int)jsonData["UserChampion"][i]["number"];
			param.m_DefendCount = (int)jsonData["UserChampion"][i]["count"];
			m_ChampionData[i] = param;
			count++;
		}
	}

	/// <summary>
	/// Rebuilds the mission list. As with champions, an empty list leaves m_MissionData null with
	/// m_MissionMax 0.
	/// </summary>
	private void AnalyzeMission()
	{
		//============================================================
		//	Json.
		//============================================================
		MonoSingleton<NetworkUtility>.instance.DebugLogData();
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
		m_MissionMax = jsonData["Mission"].Count;
		m_MissionData = (m_MissionMax >= 1) ? new MissionParam[m_MissionMax] : null;
		int count = 0;
		for (int i = 0; i < m_MissionMax; i++)
		{
			MissionParam param = new MissionParam();
			param.m_ID = (int)jsonData["Mission"][i]["id"];
			param.m_Title = (string)jsonData["Mission"][i]["title"];
			param.m_TargetNum = (int)jsonData["Mission"][i]["target_value"];
			param.m_NowCount = (int)jsonData["Mission"][i]["now_value"];
			m_MissionData[i] = param;
			count++;
		}
	}

	/// <summary>
	/// The raid reply holds a single record in top-level fields, so m_RaidMax is fixed at 1 and the
	/// loop runs once. A series_event_id of 0 or less stores a default RaidParam without setting
	/// m_Enable. Otherwise the boss and ranking fields are filled in and m_Enable is set.
	/// </summary>
	private void AnalyzeRaid()
	{
		//============================================================
		//	Json.
		//============================================================
		MonoSingleton<NetworkUtility>.instance.DebugLogData();
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
		m_RaidMax = 1;
		int num = (m_RaidMax <= 0) ? 1 : m_RaidMax;
		m_RaidData = new RaidParam[num];
		int count = 0;
		for (int i = 0; i < m_RaidMax; i++)
		{
			RaidParam param = new RaidParam();
			int eventID = (int)jsonData["series_event_id"];
			if (eventID <= 0)
			{
				m_RaidData[count] = param;
				count++;
				break;
			}
			param.m_SeriesEventID = eventID;
			param.m_BossLevel = (int)jsonData["current_boss_level"];
			param.m_BossCount = (int)jsonData["current_boss_battle_count"];
			param.m_BossStamina = (int)jsonData["current_boss_stamina_point"];
			param.m_Ranking = (int)jsonData["ranking"];
			param.m_Enable = true;
			m_RaidData[count] = param;
			count++;
		}
	}

	/// <summary>
	/// Rebuilds the performance list with every m_HaveFlag reset to false. Ownership must be
	/// applied afterwards.
	/// </summary>
	private void AnalyzePerformance()
	{
		//============================================================
		//	Json.
		//============================================================
		MonoSingleton<NetworkUtility>.instance.DebugLogData();
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
		m_PerformanceMax = jsonData["Performance"].Count;
		m_PerformanceData = new PerformanceParam[m_PerformanceMax];
		int count = 0;
		for (int i = 0; i < m_PerformanceMax; i++)
		{
			PerformanceParam param = new PerformanceParam();
			param.m_ID = (int)jsonData["Performance"][i]["id"];
			param.m_Name = (string)jsonData["Performance"][i]["name"];
			param.m_HaveFlag = false;
			m_PerformanceData[i] = param;
			count++;
		}
	}

	/// <summary>
	/// Builds one VoiceParam per distinct set_name, kept from the first entry of each set. The
	/// array is sized at a third of the entries, so the number of distinct sets must not exceed
	/// that. For example, 9 entries in 3 sets give IDs 0, 1 and 2. m_VoiceMax stays at entries / 3
	/// even if fewer sets appear.
	/// </summary>
	private void AnalyzeVoice()
	{
		//============================================================
		//	Json.
		//============================================================
		MonoSingleton<NetworkUtility>.instance.DebugLogData();
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
		int max = jsonData["Voice"].Count;
		m_VoiceMax = jsonData["Voice"].Count;
		m_VoiceMax /= 3;
		m_VoiceData = new VoiceParam[m_VoiceMax];
		int count = 0;
		for (int i = 0; i < max; i++)
		{
			string name = (string)jsonData["Voice"][i]["set_name"];
			bool isExist = false;
			for (int k = 0; k < count; k++)
			{
				if (m_VoiceData[k].m_Name == name)
				{
					isExist = true;
					break;
				}
			}
			if (isExist) continue;
			VoiceParam param = new VoiceParam();
			int voiceID = (int)jsonData["Voice"][i]["id"];
			// m_VoiceID is the start ID derived from the first voice of the set, not that entry's
			// own id.
			int startID = MenuCommon.GetCharacterVoiceStartID(voiceID);
			param.m_ID = count;
			param.m_Name = name;
			param.m_Serif = (string)jsonData["Voice"][i]["name"];
			param.m_VoiceID = startID;
			param.m_HaveFlag = false;
			m_VoiceData[count] = param;
			count++;
		}
	}

	/// <summary>
	/// Flattens every ranking type into m_RankingData. For each type it adds an enabled champion
	/// row, then exactly 10 ranking rows, then the player's own row when its rank is above 10. That
	/// is up to 12 rows per type, which MAX_RANKING_NUM must cover. m_RankingMax ends up as the
	/// number of rows actually filled.
	/// </summary>
	private void AnalyzeRanking()
	{
		//============================================================
		//	Json.
		//============================================================
		MonoSingleton<NetworkUtility>.instance.DebugLogData();
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
		int maxType = jsonData["Ranking"].Count;
		int maxData = MAX_RANKING_NUM;
		int maxRankingData = maxType * maxData;
		m_RankingMax = maxRankingData;
		m_RankingData = new RankingParam[m_RankingMax];
		m_EventRankingGroupNum = 1;
		if (MenuCommon.IsJsonDataContainsKey(jsonData, "series_event_ranking_num"))
		{
			m_EventRankingGroupNum = (int)jsonData["series_event_ranking_num"];
		}
		m_EventRankingEntryGroup = 0;
		if (MenuCommon.IsJsonDataContainsKey(jsonData, "series_event_ranking_entry_group_id"))
		{
			m_EventRankingEntryGroup = (int)jsonData["series_event_ranking_entry_group_id"];
		}

		// Created on demand so the enable flags below have somewhere to be written.
		if (m_GameSettingData == null)
		{
			m_GameSettingData = new GameSettingParam();
		}
		int count = 0;
		string eventRankDate = string.Empty;
		for (int typeIndex = 0; typeIndex < maxType; typeIndex++)
		{
			int category = (int)jsonData["Ranking"][typeIndex]["category"];
			// Server categories are mapped to local slot indexes. The per-slot arrays below, such
			// as m_OpenRanking and m_RankingUpdateDate, are indexed by that slot.
			int toRankingDataType = GetRankingCategoryToRankingDataIndex(category);
			bool nowOpen = (bool)jsonData["Ranking"][typeIndex]["comming_soon"];
			int groupId = 0;
			if (MenuCommon.IsJsonDataContainsKey(jsonData["Ranking"][typeIndex], "group_id")) {
				groupId = (int)jsonData["Ranking"][typeIndex]["group_id"];
			}
			// A type flagged comming_soon is stored as disabled. is_open, is_aggregate and date
			// are optional and default to false, false and empty.
			m_GameSettingData.m_EnableRanking[toRankingDataType] = (nowOpen) ? false : true;

			bool isOpenFlag = false;
			if (MenuCommon.IsJsonDataContainsKey(jsonData["Ranking"][typeIndex], "is_open")) {
				isOpenFlag = (bool)jsonData["Ranking"][typeIndex]["is_open"];
			}
			m_OpenRanking[toRankingDataType] = isOpenFlag;

			bool isAggregateFlag = false;
			if (MenuCommon.IsJsonDataContainsKey(jsonData["Ranking"][typeIndex], "is_aggregate")) {
				isAggregateFlag = (bool)jsonData["Ranking"][typeIndex]["is_aggregate"];
			}
			m_AggregateRanking[toRankingDataType] = isAggregateFlag;

			string updateDate = string.Empty;
			if (MenuCommon.IsJsonDataContainsKey(jsonData["Ranking"][typeIndex], "date")) {
				updateDate = (string)jsonData["Ranking"][typeIndex]["date"];
			}
			// Slot 6's update date is kept separately as the event ranking date.
			if (toRankingDataType == 6) {
				eventRankDate = updateDate;
			}
			m_RankingUpdateDate[toRankingDataType] = updateDate;

			//============================================================
			//	自分の.
			//============================================================
			RankingParam myParam = new RankingParam();
			bool myExist = MenuCommon.IsJsonDataContainsKey(jsonData["Ranking"][typeIndex], "user_rank");
			// The player's own row is parsed first, so the top-10 rows can mark themselves as the
			// player's by comparing ranks.
			int myRankingNum = (myExist) ? jsonData["Ranking"][typeIndex]["user_rank"].Count : 0;
			if (myRankingNum > 0)
			{
				GetJsonToRankingData(ref myParam, jsonData["Ranking"][typeIndex]["user_rank"], toRankingDataType, updateDate, groupId);
			}

			//============================================================
			//	Defend.
			//============================================================
			RankingParam defendParam = new RankingParam();
			bool defendExist = MenuCommon.IsJsonDataContainsKey(jsonData["Ranking"][typeIndex], "champion");
			int defendNum = (defendExist) ? jsonData["Ranking"][typeIndex]["champion"].Count : 0;
			if (defendNum > 0)
			{
				GetJsonToRankingData(ref defendParam, jsonData["Ranking"][typeIndex]["champion"], toRankingDataType, updateDate, groupId);
			}
			defendParam.m_ID = count + 1;
			defendParam.m_Category = toRankingDataType;
			defendParam.m_Champion = true;
			if (defendParam.m_Enable)
			{
				m_RankingData[count] = defendParam;
				count++;
			}

			//============================================================
			//	ランキング10.
			//============================================================
			bool rankingExist = MenuCommon.IsJsonDataContainsKey(jsonData["Ranking"][typeIndex], "ranking");
			int rankingNum = (rankingExist) ? jsonData["Ranking"][typeIndex]["ranking"].Count : 0;
			// Always writes 10 rows. Places the reply does not fill keep only their rank, rank +
			// 1, so the list has no gaps.
			for (int rank = 0; rank < 10; rank++)
			{
				RankingParam param = new RankingParam();
				param.m_ID = count + 1;
				param.m_Category = toRankingDataType;
				if (rank < rankingNum)
				{
					GetJsonToRankingData(ref param, jsonData["Ranking"][typeIndex]["ranking"][rank], typeIndex, updateDate, groupId);
					// A top-10 row is the player's when its rank equals the player's parsed rank.
					param.m_Mine = (myParam.m_Enable && myParam.m_Rank == param.m_Rank) ? true : false;
				}
				else
				{
					param.m_Rank = rank + 1;
				}
				m_RankingData[count] = param;
				count++;
			}

			//============================================================
			//	自分の（ランキング10位以下）.
			//============================================================
			if (myParam.m_Enable && myParam.m_Rank > 10)
			{
				myParam.m_ID = count + 1;
				myParam.m_Category = toRankingDataType;
				myParam.m_Mine = true;
				m_RankingData[count] = myParam;
				count++;
			}
		}
		// Event ranking availability follows slot 6. The log reads slots 0 to 8, so
		// m_EnableRanking must hold at least 9 entries.
		m_GameSettingData.m_EnableEventRanking = m_GameSettingData.m_EnableRanking[6];
		m_EventRankingUpdateDate = eventRankDate;
		Debug.Log("Enable ranking[" + m_GameSettingData.m_EnableRanking[0] + ", " + m_GameSettingData.m_EnableRanking[1] + ", " + m_GameSettingData.m_EnableRanking[2] + ", " + m_GameSettingData.m_EnableRanking[3] + ", " + m_GameSettingData.m_EnableRanking[4] + ", " + m_GameSettingData.m_EnableRanking[5] + ", " + m_GameSettingData.m_EnableRanking[6] + ", " + m_GameSettingData.m_EnableRanking[7] + ", " + m_GameSettingData.m_EnableRanking[8] + "]\nevent[" + m_GameSettingData.m_EnableEventRanking + "] event rank update date[" + m_EventRankingUpdateDate + "]");

		m_RankingMax = count;
	}

	/// <summary>
	/// Rebuilds the event ranking with the fixed category 20008. The array always has at least one
	/// slot. m_EventMyRank takes the rank of the last row marked as the player's, and keeps its
	/// previous value when no row is marked. The date defaults to empty and replaces the one
	/// AnalyzeRanking stored.
	/// </summary>
	private void AnalyzeEventRanking()
	{
		//============================================================
		//	Json.
		//============================================================
		MonoSingleton<NetworkUtility>.instance.DebugLogData();
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
		int max = jsonData["ranking"].Count;
		m_EventRankingMax = max;
		m_EventRankingData = new RankingParam[(m_EventRankingMax <= 0) ? 1 : m_EventRankingMax];
		for (int i = 0; i < max; i++)
		{
			RankingParam param = new RankingParam();
			param.m_ID = i + 1;
			param.m_Category = 20008;
			GetJsonToEventRankingData(ref param, jsonData["ranking"][i], 0);
			m_EventRankingData[i] = param;
			if (param.m_Mine)
			{
				m_EventMyRank = param.m_Rank;
			}
		}
		m_EventRankingUpdateDate = string.Empty;
		if (MenuCommon.IsJsonDataContainsKey(jsonData, "date")) {
			m_EventRankingUpdateDate = (string)jsonData["date"];
		}
	}
}
