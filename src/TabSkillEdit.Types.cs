/*
 * Numbers the buttons, layouts, sprites, number displays, gauges, icons, text fields, process
 * steps and conditions of the skill-edit tab as enums, so the rest of the partial class can index
 * and switch on them. It also defines ConnectData, which bundles the input flag, next process,
 * condition and current selections. Most enums count up from 0 to a MAX member equal to their
 * count, plus a NULL of -1 outside that range. Several enums add alias names after NULL that reuse
 * earlier values. A few small enums are built by casting members of others, so reordering one enum
 * shifts the values the others take.
 */
using UnityEngine;

public partial class TabSkillEdit : MonoBehaviour
{
	/// <summary>
	/// Values run from 0 to 33, so MAX is 34. The alias names below reuse those values, so an alias
	/// compares equal to its original, and a switch cannot hold case labels for both.
	/// </summary>
	private enum eButton
	{
		Equipment_Plate_Skill01 = 0,
		Equipment_Plate_Skill02,
		Equipment_Plate_Skill03,
		Equipment_Plate_Performance,
		Equipment_Plate_Voice,
		Select_Deck_L,
		Select_Deck_R,
		SelectSkill_Back,
		SkillSort,
		ExplainSkill_Back,
		SkillPlay,
		SkillBuy,
		SkillEquipment,
		SkillSale,
		SelectPerformance_Back,
		SelectPerformance_SortHave,
		ExplainPerformance_Back,
		PerformancePlay,
		PerformanceBuy,
		PerformanceEquipment,
		PerformanceConfirmComp_00,
		PerformanceConfirmComp_01,
		PerformanceConfirmComp_02,
		PerformanceConfirmComp_03,
		SelectVoice_Back,
		SelectVoice_SortHave,
		ExplainVoice_Back,
		VoicePlay,
		VoiceBuy,
		VoiceEquipment,
		VoiceConfirmComp_00,
		VoiceConfirmComp_01,
		VoiceConfirmComp_02,
		VoiceConfirmComp_03,

		/// <summary>
		/// New ordinary members belong above MAX so it keeps counting them. Members below NULL need
		/// explicit values, since an implicit one would continue from the member above it.
		/// </summary>
		MAX,
		NULL = -1,

		// Names used by the drawing pieces for the same buttons.
		SELECT_SLOT_DECIDE = Equipment_Plate_Skill01,
		SELECT_SLOT_4 = Equipment_Plate_Voice,
		SELECT_SLOT_SELECT_1 = Select_Deck_L,
		SELECT_SLOT_SELECT_2 = Select_Deck_R,
		SELECT_SKILL_DECIDE = SelectSkill_Back,
		SELECT_SKILL_SORT = SkillSort,
		EXPLAIN_SKILL_DECIDE = ExplainSkill_Back,
		/// <summary>
		/// EXPLAIN_SKILL_BUY takes the value of SkillSale (13), not SkillBuy (11).
		/// </summary>
		EXPLAIN_SKILL_BUY = SkillSale,
		SELECT_PERFORMANCE_DECIDE = SelectPerformance_Back,
		SELECT_PERFORMANCE_SORT = SelectPerformance_SortHave,
		EXPLAIN_PERFORMANCE_DECIDE = ExplainPerformance_Back,
		EXPLAIN_PERFORMANCE_SKILL_2 = PerformanceEquipment,
		EXPLAIN_PERFORMANCE_SELECT_1 = PerformanceConfirmComp_00,
		EXPLAIN_PERFORMANCE_BUY = PerformanceConfirmComp_03,
		SELECT_VOICE_DECIDE = SelectVoice_Back,
		SELECT_VOICE_SORT = SelectVoice_SortHave,
		EXPLAIN_VOICE_DECIDE = VoiceEquipment,
		EXPLAIN_VOICE_BUY = VoiceBuy,
		EXPLAIN_VOICE_COMP_REFERENCE_EACH_0 = VoiceConfirmComp_00,
		EXPLAIN_VOICE_COMP_CURRENT = VoiceConfirmComp_03,
	}

	private enum eClip
	{
		WINDOW_CAMERA_1 = 0,
		WINDOW_CAMERA_2,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Public, with 17 members, so MAX is 17. ConnectData.m_Condition holds one of these, or NULL
	/// after Clear.
	/// </summary>
	public enum eCondition
	{

		BACK_SCENE = 0,
		CHANGE_PROCESS,
		SELECT_SKILL,
		SELECT_PERFORMANCE,
		SELECT_VOICE,
		PLAY_ANIMATION_SKILL,
		PLAY_ANIMATION_PERFORMANCE,
		PLAY_VOICE,
		USE_ITEM,
		BUY_SKILL,
		BUY_PERFORMANCE,
		BUY_VOICE,
		SELECT_NEW_SKILL,
		SELECT_NEW_PERFORMANCE,
		SELECT_NEW_VOICE,
		SELL_SKILL,
		PLAY_PURCHASE,

		MAX,
		NULL = -1,
	}

	private enum eGaugeMeter
	{
		POWER = 0,
		SKILL_DISCIPLINE_POINT,

		MAX,
		NULL = -1,
	}

	private enum eIcon
	{
		SLOT_SKILL_ICON_01 = 0,
		SLOT_SKILL_ICON_02,
		SLOT_SKILL_ICON_03,
		SKILL_ICON_DETAIL,
		SKILL_ICON_UP_STYLE,
		POWER_UP_TOTAL,
		POWER_UP_PARTS,
		POWER_UP_LEVEL,
		POWER_UP_CONDITION,
		POWER_UP_COMBO,

		MAX,
		NULL = -1,

		SELECT_SLOT_ICON_1 = SLOT_SKILL_ICON_01,
		SELECT_SLOT_ICON_3 = SLOT_SKILL_ICON_03,
		EXPLAIN_SKILL_ICON = SKILL_ICON_DETAIL,
		SELECT_SKILL_ICON_1 = SKILL_ICON_UP_STYLE,
	}

	private enum eIconPowerUp
	{
		UP = 0,
		DOWN,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// START and WindowBase are both 0, so MarkCombo is 1 and WindowBase through BackExplainVoice
	/// take 0 to 26, the same values eSprite gives those names.
	/// </summary>
	private enum eLayout
	{
		START = 0,

		WindowBase = 0,

		MarkCombo,

		WindowSelectSlot,

		TextSelectSkillAttack,

		PlateSkillAttackFade,

		WindowSelectSkill,
		WindowTitleSelectSkill,

		TextSelectSkillAttackNow,

		TitleCombo,

		MarkComboPercent,

		WindowExplainSkill,

		TextDisciplinePoint,

		PhotoExplainSkill,
		PriceKindExplainSkillA,
		PriceKindExplainSkillB,

		WindowSelectPerformance,
		WindowTitleSelectPerformance,

		WindowExplainPerformance,

		PriceKindExplainPerformanceA,
		PriceKindExplainPerformanceB,

		BackExplainPerformance,

		WindowSelectVoice,
		WindowTitleSelectVoice,

		WindowExplainVoice,

		PriceKindExplainVoiceA,
		PriceKindExplainVoiceB,

		BackExplainVoice,

		/// <summary>
		/// The number block starts at 27 and follows eNumber's order, so Number_SelectDeck plus an
		/// eNumber value gives its layout entry: POWER_UP_COMBO (11) gives 27 + 11 = 38, which is
		/// Number_PowerUpCombo.
		/// </summary>
		Number_SelectDeck,
		Number_TotalPower,
		Number_RegulationMaxPower,
		Number_NowSkillPower,
		Number_PowerUpTotal,
		Number_PowerUpParts,
		Number_PowerUpLevel,
		Number_PowerUpCondition,
		Number_PowerUpSkillType,
		Number_PowerUpDiscipline,
		Number_PowerUpDisciplineUp,
		Number_PowerUpCombo,
		Number_SelectSkillTotalPower,
		Number_SelectSkillRegulationMaxPower,
		Number_ExplainDiscipline,

		/// <summary>
		/// The gauges sit at 42 and 43, in eGaugeMeter order.
		/// </summary>
		Gauge_Power,
		Gauge_SkillDisciplinePoint,

		/// <summary>
		/// The icons occupy 44 to 52. These nine entries follow the order of eIcon's first nine
		/// members; eIcon.POWER_UP_COMBO has no entry here.
		/// </summary>
		Icon_SlotSkillType01,
		Icon_SlotSkillType02,
		Icon_SlotSkillType03,
		Icon_ExplainSkillType,
		Icon_SkillIconUpStyle,
		Icon_PowerUpTotal,
		Icon_PowerUpParts,
		Icon_PowerUpLevel,
		Icon_PowerUpCondition,

		/// <summary>
		/// The ItemWindow (53), PlateOn (56), PlateDisable (59) and ScrollButton (62) blocks each
		/// list skill, performance and voice, the order of eWindow and eScrollButton. A block start
		/// plus an eWindow value therefore picks one entry. MAX is 65.
		/// </summary>
		ItemWindow_SelectSkill,
		ItemWindow_SelectPerformance,
		ItemWindow_SelectVoice,

		PlateOnSelectSkill,
		PlateOnSelectPerformance,
		PlateOnSelectVoice,

		PlateDisableSkill,
		PlateDisablePerformance,
		PlateDisableVoice,

		ScrollButton_SelectSkill,
		ScrollButton_SelectPerformance,
		ScrollButton_SelectVoice,

		MAX,
		NULL = -1,
	}

	private enum eMessageTask
	{
		WAIT = 0,
		OPEN,
		MAIN,
		CLOSE,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Fifteen members with MAX at 15, in the same order as eLayout's Number_ block.
	/// SELECT_SKILL_POWER and SELECT_SKILL_NEW both equal NOW_SKILL_POWER (3).
	/// </summary>
	private enum eNumber
	{

		SELECT_DECK = 0,
		TOTAL_POWER,
		REGULATION_MAX_POWER,
		NOW_SKILL_POWER,
		POWER_UP_TOTAL,
		POWER_UP_PARTS,
		POWER_UP_LEVEL,
		POWER_UP_CONDITION,
		POWER_UP_SKILL_TYPE,
		POWER_UP_DISCIPLINE,
		POWER_UP_DISCIPLINE_UP,
		POWER_UP_COMBO,
		SELECT_SKILL_TOTAL_POWER,
		SELECT_SKILL_REGULATION_MAX_POWER,
		EXPLAIN_DISCIPLINE,

		MAX,
		NULL = -1,

		SELECT_SLOT_POWER = SELECT_DECK,
		SELECT_SLOT_NEW = REGULATION_MAX_POWER,
		SELECT_SKILL_POWER = NOW_SKILL_POWER,
		SELECT_SKILL_NEW = NOW_SKILL_POWER,
		EXPLAIN_SKILL_NEW = EXPLAIN_DISCIPLINE,
	}

	/// <summary>
	/// Public, with 14 steps, so MAX is 14. ConnectData.m_Process holds one of these, or NULL after
	/// Clear.
	/// </summary>
	public enum eProcess
	{
		WAIT_EFFECT = 0,
		SELECT_SLOT,
		SELECT_SKILL,
		EXPLAIN_SKILL,
		CONFIRM_SELL_SKILL,
		SORT_SKILL,
		SELECT_PERFORMANCE,
		EXPLAIN_PERFORMANCE,
		SELECT_VOICE,
		EXPLAIN_VOICE,
		CONFIRM_BUY_SKILL,
		CONFIRM_BUY_PERFORMANCE,
		CONFIRM_BUY_VOICE,
		CONFIRM_COMP_SET,

		MAX,
		NULL = -1,
	}

	private enum eScrollButton
	{
		SELECT_SKILL_SCROLL = 0,
		SELECT_PERFORMANCE_SCROLL,
		SELECT_VOICE_SCROLL,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// The three skill slots are 0 to 2, then performance is 3 and voice is 4. MAX is 5, the length
	/// ConnectData gives m_SelectItem.
	/// </summary>
	public enum eSlot
	{
		SKILL_SLOT_1 = 0,
		SKILL_SLOT_2,
		SKILL_SLOT_3,
		PERFORMANCE_SLOT,
		VOICE_SLOT,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Same names and values as eLayout's first 27 members, so eSprite.MAX (27) equals
	/// eLayout.Number_SelectDeck, and these sprite values can be cast straight to layout values.
	/// </summary>
	private enum eSprite
	{
		WindowBase = 0,

		MarkCombo,

		WindowSelectSlot,

		TextSelectSkillAttack,

		PlateSkillAttackFade,

		WindowSelectSkill,
		WindowTitleSelectSkill,

		TextSelectSkillAttackNow,

		TitleCombo,

		MarkComboPercent,

		WindowExplainSkill,

		TextDisciplinePoint,

		PhotoExplainSkill,
		PriceKindExplainSkillA,
		PriceKindExplainSkillB,

		WindowSelectPerformance,
		WindowTitleSelectPerformance,

		WindowExplainPerformance,

		PriceKindExplainPerformanceA,
		PriceKindExplainPerformanceB,

		BackExplainPerformance,

		WindowSelectVoice,
		WindowTitleSelectVoice,

		WindowExplainVoice,

		PriceKindExplainVoiceA,
		PriceKindExplainVoiceB,

		BackExplainVoice,

		MAX,
		NULL = -1,

		COMBO_ICON = MarkCombo,
		SELECT_SLOT_BACK = WindowSelectSlot,
		SELECT_SLOT_TEXT_BACK = PlateSkillAttackFade,
		SELECT_SKILL_BACK = WindowSelectSkill,
		SELECT_SKILL_TEXT_BACK = WindowTitleSelectSkill,
		EXPLAIN_SKILL_NEW = WindowExplainSkill,
		EXPLAIN_SKILL_TEXT_BACK = PriceKindExplainSkillB,
		SELECT_PERFORMANCE_BACK = WindowSelectPerformance,
		SELECT_PERFORMANCE_TEXT_BACK = WindowTitleSelectPerformance,
		EXPLAIN_PERFORMANCE_NEW = WindowExplainPerformance,
		EXPLAIN_VOICE_GET_COST_TOTAL_FIX = BackExplainPerformance,
		SELECT_VOICE_BACK = WindowSelectVoice,
		SELECT_VOICE_TEXT_BACK = WindowTitleSelectVoice,
		EXPLAIN_VOICE_BACK = WindowExplainVoice,
		EXPLAIN_VOICE_GET_COST_EACH = PriceKindExplainVoiceA,
		EXPLAIN_VOICE_GET_COST_TOTAL = PriceKindExplainVoiceB,
		EXPLAIN_VOICE_TEXT_BACK = BackExplainVoice,
	}

	private enum eSwipe
	{
		SCROLL_ITEM_WINDOW = 0,
		SELECT_SKILL_DECK,

		MAX,
		NULL = -1,
	}

	private enum eText
	{
		SKILL_DAMAGE_REVISE = 0,
		MESSAGE,

		MAX,
		NULL = -1,
	}

	private enum eTextExplainPerformance
	{
		NAME = 0,
		PRICE_A,
		PRICE_B,
		GET_MEANS,

		MAX,
		NULL = -1,
	}


	private enum eTextExplainSkill
	{
		NAME = 0,
		LEVEL,
		DAMAGE,
		DISCIPLINE,
		USE,
		PRICE_A,
		PRICE_B,
		EXPLAIN,
		GET_MEANS,

		MAX,
		NULL = -1,
	}

	private enum eTextExplainVoice
	{
		NAME = 0,
		PRICE_A,
		PRICE_B,
		EXPLAIN,
		GET_MEANS,

		MAX,
		NULL = -1,
	}

	private enum eType
	{
		NORMAL = 0,
		REGULATION,
		/// <summary>
		/// 第1試合用の表示: the deck power totals and limits are hidden. Nothing sets it yet.
		/// </summary>
		_01_Battle,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Index into m_VoiceExplain (same order as eTextExplainVoice).
	/// </summary>
	private enum eVoiceExplain
	{
		/// <summary>
		/// BUY_GAMEMONEY and BUY_PREMIUM sit at 1 and 2, the positions of PRICE_A and PRICE_B in
		/// eTextExplainVoice.
		/// </summary>
		NAME = 0,
		BUY_GAMEMONEY,
		BUY_PREMIUM,
		SERIF,
		PRESENT_TEXT,

		MAX,
		NULL = -1,
	}

	private enum eMeter
	{
		/// <summary>
		/// Mirrors eGaugeMeter's values 0 and 1 under other names, so reordering eGaugeMeter
		/// changes these too.
		/// </summary>
		POWER_GAUGE = (int)eGaugeMeter.POWER,
		EXPLAIN_SKILL_GAUGE = (int)eGaugeMeter.SKILL_DISCIPLINE_POINT,
	}

	private enum eSkillNext
	{
		/// <summary>
		/// Equals 3, the same value as eNumber.SELECT_SKILL_POWER and SELECT_SKILL_NEW.
		/// </summary>
		POWER = (int)eNumber.NOW_SKILL_POWER,
	}

	private enum eSelectSlot
	{
		/// <summary>
		/// Names only the three skill slots, 0 to 2; the performance and voice slots have no member
		/// here.
		/// </summary>
		SKILL_1 = (int)eSlot.SKILL_SLOT_1,
		SKILL_2 = (int)eSlot.SKILL_SLOT_2,
		SKILL_3 = (int)eSlot.SKILL_SLOT_3,
	}

	/// <summary>
	/// Hit areas of the skill explanation: a tap inside BACK_GROUND but outside WINDOW closes it.
	/// </summary>
	private enum eSkillExplain
	{
		/// <summary>
		/// These resolve to 0 and 10 through eSprite.
		/// </summary>
		BACK_GROUND = (int)eSprite.WindowBase,
		WINDOW = (int)eSprite.WindowExplainSkill,
	}

	/// <summary>
	/// The window root sprite of each screen.
	/// </summary>
	private enum eSpriteName
	{
		/// <summary>
		/// These resolve to sprite values 2, 5, 10, 15, 17, 21 and 23.
		/// </summary>
		SELECT_SLOT_BASE = (int)eSprite.WindowSelectSlot,
		SELECT_SKILL_BASE = (int)eSprite.WindowSelectSkill,
		EXPLAIN_SKILL_BASE = (int)eSprite.WindowExplainSkill,
		SELECT_PERFORMANCE_BASE = (int)eSprite.WindowSelectPerformance,
		EXPLAIN_PERFORMANCE_BASE = (int)eSprite.WindowExplainPerformance,
		SELECT_VOICE_BASE = (int)eSprite.WindowSelectVoice,
		EXPLAIN_VOICE_BASE = (int)eSprite.WindowExplainVoice,
	}

	/// <summary>
	/// Window sprite animations: 0 opens, 1 closes.
	/// </summary>
	private enum eWindowAnimation
	{
		SELECT_SLOT_START = 0,
		SELECT_SLOT_END = 1,
	}

	private enum eWindow
	{
		/// <summary>
		/// The order matches eLayout's per-window blocks and eScrollButton, so the same index
		/// serves both.
		/// </summary>
		SELECT_SKILL = 0,
		SELECT_PERFORMANCE,
		SELECT_VOICE,

		MAX,
		NULL = -1,
	}


	// 次に進むためのデータ
	public class ConnectData
	{
		public bool m_InputEnable;
		public eProcess m_Process;
		public eCondition m_Condition;
		public bool m_EnableControl3D;
		public bool m_DisableParentInput;
		public int m_SelectSlot;
		/// <summary>
		/// Holds five entries, one per eSlot member. Set copies values into this array rather than
		/// keeping the caller's array.
		/// </summary>
		public int[] m_SelectItem;
		public int m_PlayAnimeID;
		public int m_BuyItemID;
		public int m_SelectItemID;
		public int m_SellSkillID;
		public int m_SellSkillNum;

		public ConnectData()
		{
			// The array is allocated before Clear, which leaves it and the selection fields alone.
			// The zeroing below runs only here, so after later Clear calls the slot, items and IDs
			// keep their last values.
			m_SelectItem = new int[5];

			Clear();

			m_SelectSlot = 0;
			for (int i = 0; i < 5; i++)
			{
				m_SelectItem[i] = 0;
			}
			m_PlayAnimeID = 0;
			m_BuyItemID = 0;
			m_SelectItemID = 0;
			m_SellSkillID = 0;
			m_SellSkillNum = 0;
		}

		public void Clear()
		{
			// Clear resets only the five flow fields. m_Process and m_Condition become NULL (-1),
			// which lies outside 0 to MAX-1.
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
			m_EnableControl3D = false;
			m_DisableParentInput = false;
		}

		/// <summary>
		/// Overwrites input, process, slot, items and animation. It leaves m_Condition, the 3D and
		/// parent-input flags, and the buy, select and sell IDs as they were.
		/// </summary>
		public void Set(bool input, eProcess proc, int slot, int[] item, int anime)
		{
			m_InputEnable = input;
			m_Process = proc;
			m_SelectSlot = slot;
			// Copies exactly five values. If item has fewer than five entries this throws
			// IndexOutOfRangeException, and a null item throws NullReferenceException. Later
			// changes to item do not reach m_SelectItem.
			for (int i = 0; i < 5; i++)
			{
				m_SelectItem[i] = item[i];
			}
			m_PlayAnimeID = anime;
		}
	};
}
