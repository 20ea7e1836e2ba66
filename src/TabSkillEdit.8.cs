using UnityEngine;

public partial class TabSkillEdit : MonoBehaviour
{
	/// <summary>
	/// The first five members line up with eSlot (SKILL_SLOT_1..VOICE_SLOT at 0..4); reordering
	/// either breaks that match.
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
		/// <summary>
		/// Fields the next processing step reads after this screen finishes; Clear resets only the
		/// per-step flags, while slot and item choices persist.
		/// </summary>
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
		/// MAX counts the real members and can size arrays; NULL is -1 so it never collides with a
		/// valid index. The other enums follow the same pattern.
		/// </summary>
		MAX,
		NULL = -1,
	}

	private enum eClip
	{
		WINDOW_CAMERA_1 = 0,
		WINDOW_CAMERA_2,

		MAX,
		NULL = -1,
	}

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
		/// <summary>
		/// The first three icons follow the order of the three skill slots in eSlot.
		/// </summary>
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
	}

	private enum eIconPowerUp
	{
		UP = 0,
		DOWN,

		MAX,
		NULL = -1,
	}

	private enum eLayout
	{
		/// <summary>
		/// START and WindowBase both equal 0, so START marks the first index; the later members
		/// count up from WindowBase.
		/// </summary>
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

		Gauge_Power,
		Gauge_SkillDisciplinePoint,

		Icon_SlotSkillType01,
		Icon_SlotSkillType02,
		Icon_SlotSkillType03,
		Icon_ExplainSkillType,
		Icon_SkillIconUpStyle,
		Icon_PowerUpTotal,
		Icon_PowerUpParts,
		Icon_PowerUpLevel,
		Icon_PowerUpCondition,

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
	}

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
	/// The values here match the first eLayout entries one for one (WindowBase through
	/// BackExplainVoice), so an index can cross between the two enums only while both orders stay
	/// the same.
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

	/// <summary>
	/// Two variants, NORMAL at 0 and REGULATION at 1.
	/// </summary>
	private enum eType
	{
		NORMAL = 0,
		REGULATION,

		MAX,
		NULL = -1,
	}

	private enum eWindow
	{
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
		public int[] m_SelectItem;
		public int m_PlayAnimeID;
		public int m_BuyItemID;
		public int m_SelectItemID;
		public int m_SellSkillID;
		public int m_SellSkillNum;

		public ConnectData()
		{
			// Five entries, one per eSlot value from SKILL_SLOT_1 to VOICE_SLOT; Set copies
			// exactly five, so a shorter array passed there throws IndexOutOfRangeException.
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

		/// <summary>
		/// Resets only the flags and states; the selected slot, items and IDs keep their values, so
		/// a cleared object still remembers the last selection.
		/// </summary>
		public void Clear()
		{
			m_InputEnable = false;
			// NULL (-1) marks "no process requested", distinct from WAIT_EFFECT, which is 0.
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
			m_EnableControl3D = false;
			m_DisableParentInput = false;
		}

		/// <summary>
		/// Copies item element by element rather than keeping the reference, so later changes to
		/// the caller's array do not alter this data. Condition and the 3D and parent-input flags
		/// are left untouched.
		/// </summary>
		public void Set(bool input, eProcess proc, int slot, int[] item, int anime)
		{
			m_InputEnable = input;
			m_Process = proc;
			m_SelectSlot = slot;
			for (int i = 0; i < 5; i++)
			{
				m_SelectItem[i] = item[i];
			}
			m_PlayAnimeID = anime;
		}
	};
}
