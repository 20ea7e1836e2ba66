/*
 * Runs the post-battle result screen as a per-frame state machine. A caller passes battle data
 * through SetData, may register extra-fight, daily-tag, retry-boss or tag-boss details with the
 * public setters, calls StartResult, then polls IsResult. Update runs one phase method per frame,
 * chosen by m_Phase. The network phases post the result, refresh user and tag data and fetch
 * extra-fight rewards, resending whenever ErrorWait allows. jsonToData turns the replies into
 * flags and five-slot BonusItem arrays. The display phases then show popularity, the point tally
 * and each pending reward group, returning to BONUS_LOOP after each group.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class BattleResult : MonoBehaviour
{
	/// <summary>
	/// Order of the 102 GUI sprites built in Awake. A member's position is its index into m_Sprite
	/// and m_SpriteInit, and the phase code uses these raw indices. For example, 38 is
	/// RESULT_WIN_1, 40 is RESULT_WIN_3, 60–64 are the wrestler-point digits from ten-thousands
	/// down to ones, 65–69 the money digits, 70–74 the tag point digits and 94–97 the
	/// attack-attribute icons. MAX equals the array size used in Awake.
	/// </summary>
	private enum eSprite
	{
		LEVEL_UP_1,
		LEVEL_UP_2,
		LEVEL_UP_3,
		LEVEL_UP_4,
		LEVEL_UP_5,
		LEVEL_UP_6,
		LEVEL_UP_W_1,
		LEVEL_UP_W_2,
		TAG_LEVEL_UP_1,
		TAG_LEVEL_UP_2,
		TAG_LEVEL_UP_3,
		TAG_LEVEL_UP_4,
		TAG_LEVEL_UP_5,
		TAG_LEVEL_UP_6,
		TAG_LEVEL_UP_W_1,
		TAG_LEVEL_UP_W_2,
		ACHIEVEMENT_1,
		ACHIEVEMENT_W_1,
		ACHIEVEMENT_W_2,
		STAGE_CLEAR_1,
		STAGE_CLEAR_2,
		STAGE_CLEAR_W_1,
		STAGE_CLEAR_W_2,
		GET_REWARD_1,
		GET_REWARD_W_1,
		GET_REWARD_W_2,
		RETRY_BOSS_1,
		RETRY_BOSS_2,
		RETRY_BOSS_W_1,
		RETRY_BOSS_W_2,
		SKILL_DISCIPLINE_1,
		SKILL_DISCIPLINE_2,
		SKILL_DISCIPLINE_3,
		SKILL_DISCIPLINE_4,
		SKILL_DISCIPLINE_5,
		SKILL_DISCIPLINE_6,
		SKILL_DISCIPLINE_W_1,
		SKILL_DISCIPLINE_W_2,
		RESULT_WIN_1,
		RESULT_WIN_2,
		RESULT_WIN_3,
		RESULT_WIN_4,
		RESULT_WIN_EXTRA,
		RESULT_EXTRA_CLEAR,
		RESULT_EXTRA_FAILED,
		RESULT_EXTRA_ARROW,
		RESULT_WIN_DAILY_TAG,
		RESULT_DAILY_TAG_CLEAR,
		RESULT_DAILY_TAG_FAILED,
		RETRY_BOSS_PLATE,
		CHALLENGE,
		LEVEL_UP_GET,
		STAGE_CLEAR_GET,
		ITEM_GET,
		SKILL_GET,
		EDIT_PARTS_GET,
		ACHIEVEMENT_GET,
		SKILL_POWER_UP,
		GOLD_COIN,
		SILVER_COIN,
		WRES_POINT_10000,
		WRES_POINT_1000,
		WRES_POINT_100,
		WRES_POINT_10,
		WRES_POINT_1,
		MONEY_POINT_10000,
		MONEY_POINT_1000,
		MONEY_POINT_100,
		MONEY_POINT_10,
		MONEY_POINT_1,
		TAG_WRES_POINT_10000,
		TAG_WRES_POINT_1000,
		TAG_WRES_POINT_100,
		TAG_WRES_POINT_10,
		TAG_WRES_POINT_1,
		WINDOW_TAG_BOSS_CLEAR_COND,
		CLEAR_TAG_WRES_POINT_10000,
		CLEAR_TAG_WRES_POINT_1000,
		CLEAR_TAG_WRES_POINT_100,
		CLEAR_TAG_WRES_POINT_10,
		CLEAR_TAG_WRES_POINT_1,
		MARK_TAG_BOSS_FAILED,
		MARK_TAG_BOSS_CLEAR,
		WINDOW_TAG_EFFECT,
		TEXT_CAMPAIGN_BONUS,
		TEXT_TIME_BONUS,
		TEXT_CHALLENGE_BONUS,
		TEXT_ITEM_BONUS,
		TEXT_COMBINATION_POINT,
		TEXT_TAG_WRESTLER_POINT,
		PLATE_STAR,
		SIGN_GET_STAR,
		NUMBER_GET_STAR_10,
		NUMBER_GET_STAR_1,
		SKILL_STRIKE,
		SKILL_CHOKE,
		SKILL_FLIP,
		SKILL_TWO_PLATOONS,
		GET_ICON,
		WINDOW_MESSAGE_01,
		WINDOW_MESSAGE_02,
		WINDOW_MESSAGE_03,
		MAX
	}

	private enum eFont
	{
		NUMBER_1,
		NUMBER_2,
		NUMBER_3,
		NUMBER_4,
		NUMBER_5,
		NUMBER_6,
		NUMBER_7,
		NUMBER_8,
		NUMBER_9,
		NUMBER_10,
		MESSAGE,
		MAX
	}

	/// <summary>
	/// Each member except STANDBY has a matching phase method called from Update. In STANDBY the
	/// component does nothing, both before StartResult and after phaseEnd. Transitions are not
	/// implied by the order here; every phase method assigns the next phase itself.
	/// </summary>
	public enum ePhase
	{
		STANDBY,
		NETWORK_RESULT_START,
		NETWORK_RESULT_WAIT,
		NETWORK_USER_GET_START,
		NETWORK_USER_GET_WAIT,
		NETWORK_USER_UPDATE_START,
		NETWORK_USER_UPDATE_WAIT,
		NETWORK_USER_TAG_GET_START,
		NETWORK_USER_TAG_GET_WAIT,
		NETWORK_USER_TAG_UPDATE_START,
		NETWORK_USER_TAG_UPDATE_WAIT,
		NETWORK_REWARD_START,
		NETWORK_REWARD_WAIT,
		POPULAR_INPUT_START,
		POPULAR_INPUT_SEND,
		POPULAR_INPUT_WAIT,
		POPULAR_OPEN,
		POPULAR_WAIT,
		RESULT_INIT,
		RESULT_OPEN,
		RESULT_TAG_CLEAR_COND,
		RESULT_TAG_STAMP,
		RESULT_TAG_EFFECT,
		RESULT_WAIT,
		BONUS_LOOP,
		STAGE_CLEAR_ANIM_WAIT,
		STAGE_CLEAR_INFO,
		STAGE_CLEAR_INFO_WAIT,
		STAGE_CLEAR_BONUS_LOOP,
		LEVEL_UP_ANIM_WAIT,
		LEVEL_UP_BONUS_LOOP,
		TAG_LEVEL_UP_ANIM_WAIT,
		TAG_LEVEL_UP_BONUS_LOOP,
		ACHIEVEMENT_ANIM_WAIT,
		ACHIEVEMENT_LIST,
		ACHIEVEMENT_LIST_WAIT,
		ACHIEVEMENT_BONUS_LOOP,
		EXTRA_FIGHT_RESULT,
		EXTRA_FIGHT_ANIM_WAIT,
		EXTRA_FIGHT_BONUS_LOOP,
		EXTRA_FIGHT_ADD_COUNT,
		DAILY_TAG_FIGHT_RESULT,
		DAILY_TAG_FIGHT_ANIM_WAIT,
		DAILY_TAG_FIGHT_BONUS_LOOP,
		DAILY_TAG_FIGHT_ADD_COUNT,
		RETRY_BOSS_ANIM_WAIT,
		RETRY_BOSS_BONUS_LOOP,
		SKILL_DISCIPLINE_ANIM_WAIT,
		SKILL_DISCIPLINE_BONUS_LOOP,
		OPEN_WINDOW,
		TOUCH_SCREEN_WAIT,
		GET_BONUS_MESSAGE_WAIT,
		TAG_SELECT_BONUS_INPUT_START,
		TAG_SELECT_BONUS_INPUT_SEND,
		TAG_SELECT_BONUS_INPUT_WAIT,
		OPEN_WINDOW_EXTRA,
		TOUCH_SCREEN_WAIT_EXTRA,
		OPEN_WINDOW_DAILY_TAG,
		TOUCH_SCREEN_WAIT_DAILY_TAG,
		OPEN_WINDOW_SKILL_DISCIPLINE,
		END
	}

	/// <summary>
	/// Kind of reward. The five real kinds choose which icon sprites the get windows show. NULL
	/// (-1) is used when a window opens with no item icon. An empty bonus slot is marked by a zero
	/// m_Id, not by this type.
	/// </summary>
	public enum eItemType
	{
		GOLD_COIN,
		SILVER_COIN,
		SKILL,
		EDIT_PARTS,
		CONSUME,
		MAX,
		NULL = -1
	}

	private enum eDisciplineSkill : int
	{
		MAIN,
		PARTNER,
		TWO_PLATOONS,
		MAX,
		NULL = -1
	}

	private enum eButton
	{
		OK,
		MAX
	}

	/// <summary>
	/// One reward entry. A slot counts as filled only while m_Id is non-zero; each bonus loop
	/// zeroes m_Id after showing the entry, which is how the loops move on to the next item.
	/// m_BaseAddCount is read from extra-fight lot results, and m_AddCount from those results or
	/// from add_value of the daily-tag bonus.
	/// </summary>
	public class BonusItem
	{
		public int m_Id;
		public eItemType m_ItemType;
		public int m_Number;
		public int m_BaseAddCount;
		public int m_AddCount;
	}

	/// <summary>
	/// Rewards for one achievement that is not a stage clear, kept in the same five-slot layout as
	/// the other bonus arrays.
	/// </summary>
	public class AchievementBonus
	{
		public int m_Id;
		public BonusItem[] m_AchievementBonus;
	}

	/// <summary>
	/// Set by setExtraFightData. m_Prob is the reward probability shown first. A non-zero m_AddProb
	/// runs the arrow animation in phaseTouchScreenWaitExtra, which ends by showing m_Prob +
	/// m_AddProb.
	/// </summary>
	public class ExtraFight
	{
		public int m_Id;
		public bool m_Success;
		public int m_Prob;
		public int m_AddProb;
	}

	/// <summary>
	/// m_RemainBattle has already been reduced by one for a success in setDailyTagFightData. It
	/// decides which daily message is shown.
	/// </summary>
	public class DailyTagFight
	{
		public int m_RemainBattle;
		public bool m_Success;
	}

	/// <summary>
	/// m_Retry feeds both the retry-count text and the tag-boss clear-condition lookup.
	/// </summary>
	public class RetryBoss
	{
		public bool m_Clear;
		public int m_Stage;
		public int m_Retry;
	}

	[SerializeField]
	private GameObject m_Gui;

	[SerializeField]
	private GameObject m_Btn;

	[SerializeField]
	private GameObject m_Font;

	[SerializeField]
	private TextAsset m_GuiSpriteLayout;

	/// <summary>
	/// Number glyph table. The phase code reads it as runs of ten digit entries at offsets 0
	/// (wrestler point), 10 (money and popularity) and 20 (tag point and clear condition), so it
	/// needs at least thirty entries.
	/// </summary>
	[SerializeField]
	private TextAsset m_ResultNumberCsv;

	[SerializeField]
	private TextAsset m_BtnSpriteLayout;

	/// <summary>
	/// Needs at least eight clips, because Awake reuses them for the level-up, tag level-up and
	/// skill-discipline sprite groups.
	/// </summary>
	[SerializeField]
	private AnimationClip[] m_LevelUpAnim;

	/// <summary>
	/// Needs at least three clips, used by both the achievement group and the get-reward group.
	/// </summary>
	[SerializeField]
	private AnimationClip[] m_AchievementAnim;

	/// <summary>
	/// Needs at least four clips, used by both the stage-clear group and the retry-boss group.
	/// </summary>
	[SerializeField]
	private AnimationClip[] m_StageClearAnim;

	/// <summary>
	/// Needs at least two clips, for the tag-boss failed and clear marks (sprites 81 and 82).
	/// </summary>
	[SerializeField]
	private AnimationClip[] m_TagClearAnim;

	[SerializeField]
	private GameObject m_WindowSelectTagBonusPrefab;

	private GameSpriteMan.SpriteInit[] m_SpriteInit;

	/// <summary>
	/// Every GUI sprite, indexed in eSprite order. All are created hidden, and each phase turns on
	/// only what it needs.
	/// </summary>
	private GameSprite2D[] m_Sprite;

	private GameSpriteMan.SpriteInit[] m_ResultNumberInit;

	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;

	private GameButton[] m_Button;

	/// <summary>
	/// Full-screen button. Its IsButton result is the tap that advances every wait phase in this
	/// class.
	/// </summary>
	private GameButton m_TouchScreen;

	/// <summary>
	/// Item text of the get window, written by setGetMessage or setGetMessageSkillDiscipline and
	/// shown by the open-window phases.
	/// </summary>
	private GameFont m_MsgGet;

	private GameFont[] m_MsgExtra;

	private GameFont[] m_MsgDailyTag;

	private GameFont m_MsgRetry;

	/// <summary>
	/// Eleven right-anchored labels. 0–4 hold the point breakdown, 5–8 the campaign, time,
	/// challenge and item multipliers, 9 the combination point and 10 the skill use-count popup.
	/// 0–2 are also borrowed for the popularity window.
	/// </summary>
	private GameFont[] m_MsgBonusPoint;

	/// <summary>
	/// Built in jsonToData with one label per listed achievement. It is null when no achievement
	/// list has been built, so both readers check it first.
	/// </summary>
	private GameFont[] m_MsgAchievementTitle;

	/// <summary>
	/// Two notices of the stage-clear info window: stamina in slot 0 and fighting spirit in slot 1.
	/// </summary>
	private GameFont[] m_MsgLevelUp;

	private WindowSelectTagBonus m_WindowSelectTagBonus;

	private ePhase m_Phase;

	/// <summary>
	/// Phase entered after a tap in the shared touch-wait phases (TOUCH_SCREEN_WAIT,
	/// TOUCH_SCREEN_WAIT_EXTRA and TOUCH_SCREEN_WAIT_DAILY_TAG). The bonus loops and result phases
	/// set it before opening a window, so one touch handler can return to whichever loop opened it.
	/// </summary>
	private ePhase m_NextPhase;

	private BattleSendData m_SendData;

	private BonusPointData m_BonusPointData;

	/// <summary>
	/// Pending-group flags. Each one is set from server data or by a public setter, and cleared by
	/// its own bonus loop once its slots are empty. phaseBonusLoop can end the screen only when all
	/// eight such flags are false.
	/// </summary>
	private bool m_StageClear;

	private BonusItem[] m_StageClearBonus;

	private bool m_LevelUp;

	/// <summary>
	/// One row per level gained, each with the five-slot layout. Rows are m_LevelUpNum long.
	/// </summary>
	private BonusItem[,] m_LevelUpBonus;

	private int m_LevelUpNum;

	/// <summary>
	/// First level row whose items have not all been shown. phaseLevelUpBonusLoop starts scanning
	/// from here.
	/// </summary>
	private int m_LevelUpDispCount;

	private bool m_TagLevelUp;

	private BonusItem[,] m_TagLevelUpBonus;

	/// <summary>
	/// Set when any tag level-up arrived. After the mail dialog it sends the flow to the tag bonus
	/// assignment window instead of ending.
	/// </summary>
	private bool m_TagLevelUpGetFlag;

	private int m_TagLevelUpNum;

	private int m_TagLevelUpDispCount;

	private bool m_Achievement;

	/// <summary>
	/// Index into m_AchievementBonusList of the achievement whose items are being shown.
	/// </summary>
	private int m_AchievementBonusCnt;

	private List<AchievementBonus> m_AchievementBonusList;

	private bool m_ExtraFight;

	private ExtraFight m_ExtraFightData;

	private BonusItem[] m_ExtraFightBonus;

	private float m_ExtraFightTime;

	/// <summary>
	/// Step of the probability arrow animation: 0 before it starts, 1–4 for the arrow frames, 5
	/// when the new probability is shown and a tap may close the window.
	/// </summary>
	private int m_ExtraFightArrow;

	/// <summary>
	/// True when extra-fight reward items should be requested from the server and shown after the
	/// animation.
	/// </summary>
	private bool m_ExtraFightReward;

	private int m_ExtraFightRewardStage;

	private int m_ExtraFightRewardType;

	private int m_ExtraFightRewardID;

	private bool m_DailyTagFight;

	private DailyTagFight m_DailyTagFightData;

	private BonusItem[] m_DailyTagFightBonus;

	private bool m_DailyTagFightReward;

	private int m_DailyTagFightRewardID;

	private bool m_RetryBoss;

	private RetryBoss m_RetryBossData;

	private BonusItem[] m_RetryBossBonus;

	private bool m_SkillDiscipline;

	private BonusItem[] m_SkillDisciplineBonus;

	private bool m_GetChampion;

	/// <summary>
	/// Open-scale shared by whichever window is animating. Each open phase resets it to 0 and grows
	/// it to 1, so only one window can be opening at a time.
	/// </summary>
	private float m_Scale;

	/// <summary>
	/// Timer shared by the animation and tag-boss phases. In the clear-condition and stamp phases,
	/// a value of -1 means the phase is waiting for a tap.
	/// </summary>
	private float m_WaitTime;

	/// <summary>
	/// Decides which icon sprites the open-window phases show. NULL shows none.
	/// </summary>
	private eItemType m_GetItemType = eItemType.NULL;

	/// <summary>
	/// Set when a stage-clear, level-up, tag level-up or achievement item has been shown.
	/// phaseBonusLoop then opens the mail notice dialog before ending.
	/// </summary>
	private bool m_GetMessage;

	/// <summary>
	/// Offset from sprite 94 (SKILL_STRIKE) used to show the attribute icon of the last skill
	/// message.
	/// </summary>
	private BattleConst.eAttackAttribute m_SkillAttackAttribute = BattleConst.eAttackAttribute.STRIKE;

	private bool m_ResultEnd;

	private Battle_ResultEvaluate m_ResultEvaluate;

	private Battle m_scriptBattle;

	/// <summary>
	/// When true, the next tap keeps the get window on screen, so the skill use-count popup can
	/// open over it.
	/// </summary>
	private bool m_DisableClearBonusLoop;

	/// <summary>
	/// Set through setTagBossStageCond. A value of 1 makes winning tag boss fights show the
	/// clear-condition window and stamp.
	/// </summary>
	private int m_TagBossCond;

	private bool m_TagBossClear;

	/// <summary>
	/// Up to five tag effect ids drawn at start; the first zero ends the list.
	/// </summary>
	private int[] m_TagEffect;

	private int m_TagEffectNum;

	private int m_TagEffectState;

	/// <summary>
	/// Elapsed seconds used by the popularity input and wait phases for their 3, 4 and 10 second
	/// limits.
	/// </summary>
	private float m_finish_timeout;

	private bool m_flg_finish_timeout;

	/// <summary>
	/// Enemy popularity invented for Get_Network_ComBattle battles. phasePopularInputWait stores it
	/// and phasePopularOpen reads it back, so both phases compute the same total.
	/// </summary>
	private int m_Network_ComBattle_PopularPoint;

	/// <summary>
	/// Set once the battle-finish exchange is over, or forced after 4 seconds. The popularity
	/// window may close only after this is set.
	/// </summary>
	private bool m_flg_Finish;

	/// <summary>
	/// Builds every sprite, button and label hidden, attaches animation clips and resets all state.
	/// It needs a "LevelScript" object carrying a Battle component, and a Battle_ResultEvaluate
	/// component on this object.
	/// </summary>
	private void Awake()
	{
		base.gameObject.AddComponent<GlobalScriptManLoader>();
		// GameObject.Find returns null when no object has that name, and the GetComponent call
		// below would then throw.
		GameObject levelScript = GameObject.Find("LevelScript");
		m_scriptBattle = levelScript.GetComponent<Battle>();
		m_ResultNumberInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ResultNumberCsv);
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteLayout);
		// 102 equals eSprite.MAX, so the GUI layout asset must supply at least that many entries
		// in eSprite order.
		m_Sprite = new GameSprite2D[102];
		for (int i = 0; i < 102; i++)
		{
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			m_Sprite[i].SetVisible(false);
		}
		// Clip i of a group goes to sprite i of that group, so clip order must match sprite order.
		// Level-up uses 0–7, tag level-up 8–15 (same eight clips), achievement 16–18, stage clear
		// 19–22, get-reward 23–25, retry boss 26–29 and skill discipline 30–37.
		for (int i = 0; i <= 7; i++)
		{
			m_Sprite[i].AddAnimation(0, m_LevelUpAnim[i], "SpriteAnim");
		}
		for (int i = 8; i <= 15; i++)
		{
			m_Sprite[i].AddAnimation(0, m_LevelUpAnim[i - 8], "SpriteAnim");
		}
		for (int i = 16; i <= 18; i++)
		{
			m_Sprite[i].AddAnimation(0, m_AchievementAnim[i - 16], "SpriteAnim");
		}
		for (int i = 19; i <= 22; i++)
		{
			m_Sprite[i].AddAnimation(0, m_StageClearAnim[i - 19], "SpriteAnim");
		}
		for (int i = 23; i <= 25; i++)
		{
			m_Sprite[i].AddAnimation(0, m_AchievementAnim[i - 23], "SpriteAnim");
		}
		for (int i = 26; i <= 29; i++)
		{
			m_Sprite[i].AddAnimation(0, m_StageClearAnim[i - 26], "SpriteAnim");
		}
		for (int i = 30; i <= 37; i++)
		{
			m_Sprite[i].AddAnimation(0, m_LevelUpAnim[i - 30], "SpriteAnim");
		}
		// Failed and clear stamp marks; phaseResultTagStamp plays clip 0 on one of them.
		for (int i = 81; i <= 82; i++)
		{
			m_Sprite[i].AddAnimation(0, m_TagClearAnim[i - 81], "SpriteAnim");
		}
		// Sprite 100 gets an "open" clip. The use-count popup parents sprites 99 and 101 and label
		// 10 under sprite 100, so the whole popup plays this animation together.
		AnimationClip clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		m_Sprite[100].AddAnimation(0, clip, "open");
		// Attack-attribute icons 94–97 are scaled down to fit the get window.
		for (int i = 94; i <= 97; i++)
		{
			m_Sprite[i].SetScale(0.425f, 0.425f);
		}
		// Gold and silver coin icons (58, 59) and the generic item icon (98) are shown at 70
		// percent.
		m_Sprite[58].SetScale(0.7f, 0.7f);
		m_Sprite[59].SetScale(0.7f, 0.7f);
		m_Sprite[98].SetScale(0.7f, 0.7f);
		// Only one button exists. The button layout stores two sprite entries per button, read as
		// the pair i*2 and i*2+1.
		m_Button = new GameButton[1];
		for (int i = 0; i < 1; i++)
		{
			m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout);
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(m_BtnSpriteInit[i * 2], m_BtnSpriteInit[i * 2 + 1], m_Btn.transform);
			m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			m_Button[i].SetVisible(isVisible: false);
		}
		// One full-screen button serves every "tap to continue" phase.
		m_TouchScreen = MonoSingleton<GameButtonMan>.instance.CreateFullScreen(m_Btn.transform);
		m_MsgBonusPoint = new GameFont[11];
		// Bonus labels go on layer 21 at z 9; the clear-condition phase later moves them to z 14.
		for (int i = 0; i < 11; i++)
		{
			m_MsgBonusPoint[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0f, 0f, "0", m_Font.transform);
			m_MsgBonusPoint[i].SetSize(0.8f);
			m_MsgBonusPoint[i].SetVisible(isVisible: false);
			m_MsgBonusPoint[i].SetAnchor(TextAnchor.UpperRight);
			((Component)m_MsgBonusPoint[i]).gameObject.layer = 21;
			MenuCommon.SetGameObjectPosZ(((Component)m_MsgBonusPoint[i]).transform, 9f);
		}
		// Rows 5–9 share a placeholder spot. phaseResultInit repositions whichever multiplier rows
		// are visible, and the popularity phases move 0–2.
		m_MsgBonusPoint[0].SetPosition(new Vector2(620f, 180f));
		m_MsgBonusPoint[1].SetPosition(new Vector2(620f, 256f));
		m_MsgBonusPoint[2].SetPosition(new Vector2(620f, 286f));
		m_MsgBonusPoint[3].SetPosition(new Vector2(620f, 316f));
		m_MsgBonusPoint[4].SetPosition(new Vector2(620f, 346f));
		m_MsgBonusPoint[5].SetPosition(new Vector2(620f, 376f));
		m_MsgBonusPoint[6].SetPosition(new Vector2(620f, 376f));
		m_MsgBonusPoint[7].SetPosition(new Vector2(620f, 376f));
		m_MsgBonusPoint[8].SetPosition(new Vector2(620f, 376f));
		m_MsgBonusPoint[9].SetPosition(new Vector2(620f, 376f));
		// Label 10 is the skill use-count text; the add-count phases re-anchor and resize it when
		// shown.
		m_MsgBonusPoint[10].SetPosition(new Vector2(480f, 320f));
		m_MsgLevelUp = new GameFont[2];
		for (int i = 0; i < 2; i++)
		{
			// Both stage-clear notices start at the same centre. phaseStageClearInfo spreads them
			// apart when both are shown.
			m_MsgLevelUp[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 336f, string.Empty, m_Font.transform);
			m_MsgLevelUp[i].SetSize(0.8f);
			m_MsgLevelUp[i].SetVisible(isVisible: false);
			m_MsgLevelUp[i].SetAnchor(TextAnchor.MiddleCenter);
		}
		m_MsgGet = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 360f, 320f, string.Empty, m_Font.transform);
		m_MsgGet.SetSize(0.75f);
		m_MsgGet.SetVisible(isVisible: false);
		m_MsgGet.SetLineSpacing(0.5f);
		m_MsgGet.SetAnchor(TextAnchor.MiddleLeft);
		MenuCommon.SetGameObjectPosZ(m_MsgGet.transform, 3f);
		m_MsgExtra = new GameFont[2];
		// Extra-fight window text: slot 0 is the centred title and slot 1 the left-aligned
		// probability line.
		m_MsgExtra[0] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 302f, string.Empty, m_Font.transform);
		m_MsgExtra[0].SetSize(0.75f);
		m_MsgExtra[0].SetVisible(isVisible: false);
		m_MsgExtra[0].SetLineSpacing(0.5f);
		m_MsgExtra[0].SetAnchor(TextAnchor.MiddleCenter);
		m_MsgExtra[1] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 440f, 400f, string.Empty, m_Font.transform);
		m_MsgExtra[1].SetSize(0.75f);
		m_MsgExtra[1].SetVisible(isVisible: false);
		m_MsgExtra[1].SetLineSpacing(0.5f);
		m_MsgExtra[1].SetAnchor(TextAnchor.MiddleLeft);
		m_MsgDailyTag = new GameFont[2];
		// Daily-tag window text: slot 0 is the title and slot 1 the remaining-battles or result
		// message.
		m_MsgDailyTag[0] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 210f, string.Empty, m_Font.transform);
		m_MsgDailyTag[0].SetSize(0.85f);
		m_MsgDailyTag[0].SetVisible(isVisible: false);
		m_MsgDailyTag[0].SetLineSpacing(0.5f);
		m_MsgDailyTag[0].SetAnchor(TextAnchor.MiddleCenter);
		m_MsgDailyTag[1] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 420f, string.Empty, m_Font.transform);
		m_MsgDailyTag[1].SetSize(0.7f);
		m_MsgDailyTag[1].SetVisible(isVisible: false);
		m_MsgDailyTag[1].SetLineSpacing(0.5f);
		m_MsgDailyTag[1].SetAnchor(TextAnchor.MiddleCenter);
		// Retry-count text shown with the retry-boss plate during its animation.
		m_MsgRetry = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 480f, string.Empty, m_Font.transform);
		m_MsgRetry.SetSize(0.75f);
		m_MsgRetry.SetVisible(isVisible: false);
		m_MsgRetry.SetLineSpacing(0.5f);
		m_MsgRetry.SetAnchor(TextAnchor.MiddleCenter);
		// Achievement titles are created for each result in jsonToData.
		m_MsgAchievementTitle = null;
		// The tag bonus assignment window is instantiated once and opened later by
		// phaseTagSelectBonusInputStart.
		GameObject windowObject = UnityEngine.Object.Instantiate(m_WindowSelectTagBonusPrefab);
		m_WindowSelectTagBonus = windowObject.GetComponent<WindowSelectTagBonus>();
		m_WindowSelectTagBonus.Init(GameSpriteMan.eLayer.WINDOW_4);
		// The component idles in STANDBY until StartResult.
		m_Phase = ePhase.STANDBY;
		m_NextPhase = ePhase.STANDBY;
		m_SendData = null;
		m_BonusPointData = null;
		m_StageClear = false;
		// The five-slot arrays use a fixed slot per reward kind, as jsonToData fills them: 0 gold
		// coin, 1 silver coin, 2 skill, 3 edit parts, 4 consumable. Skill discipline has three
		// slots, one per enhance key.
		m_StageClearBonus = new BonusItem[5];
		m_LevelUp = false;
		m_LevelUpBonus = null;
		m_LevelUpNum = 0;
		m_LevelUpDispCount = 0;
		m_TagLevelUp = false;
		m_TagLevelUpBonus = null;
		m_TagLevelUpGetFlag = false;
		m_TagLevelUpNum = 0;
		m_TagLevelUpDispCount = 0;
		m_Achievement = false;
		m_AchievementBonusCnt = 0;
		m_AchievementBonusList = null;
		m_ExtraFight = false;
		m_ExtraFightData = new ExtraFight();
		m_ExtraFightBonus = new BonusItem[5];
		m_ExtraFightTime = 0f;
		m_ExtraFightArrow = 0;
		m_ExtraFightReward = false;
		m_ExtraFightRewardStage = 0;
		m_ExtraFightRewardType = 0;
		m_ExtraFightRewardID = 0;
		m_DailyTagFight = false;
		m_DailyTagFightData = new DailyTagFight();
		m_DailyTagFightBonus = new BonusItem[5];
		m_DailyTagFightReward = false;
		m_DailyTagFightRewardID = 0;
		m_RetryBoss = false;
		m_RetryBossData = new RetryBoss();
		m_RetryBossBonus = new BonusItem[5];
		m_SkillDiscipline = false;
		m_SkillDisciplineBonus = new BonusItem[3];
		m_GetChampion = false;
		m_Scale = 0f;
		m_WaitTime = 0f;
		m_GetItemType = eItemType.NULL;
		m_GetMessage = false;
		m_SkillAttackAttribute = BattleConst.eAttackAttribute.STRIKE;
		m_ResultEnd = false;
		// Supplies the player's popularity evaluation window and its point.
		m_ResultEvaluate = ((Component)this).gameObject.GetComponent<Battle_ResultEvaluate>();
		m_DisableClearBonusLoop = false;
		m_TagBossCond = 0;
		m_TagBossClear = false;
		m_TagEffect = null;
		m_TagEffectNum = 0;
		m_TagEffectState = 0;
		// Every slot starts with id 0, so the bonus loops see nothing to show until server data or
		// a setter fills a slot.
		for (int i = 0; i < 5; i++)
		{
			m_StageClearBonus[i] = new BonusItem();
			m_StageClearBonus[i].m_Id = 0;
			m_StageClearBonus[i].m_ItemType = eItemType.NULL;
			m_StageClearBonus[i].m_Number = 0;
			m_ExtraFightBonus[i] = new BonusItem();
			m_ExtraFightBonus[i].m_Id = 0;
			m_ExtraFightBonus[i].m_ItemType = eItemType.NULL;
			m_ExtraFightBonus[i].m_Number = 0;
			m_DailyTagFightBonus[i] = new BonusItem();
			m_DailyTagFightBonus[i].m_Id = 0;
			m_DailyTagFightBonus[i].m_ItemType = eItemType.NULL;
			m_DailyTagFightBonus[i].m_Number = 0;
			m_RetryBossBonus[i] = new BonusItem();
			m_RetryBossBonus[i].m_Id = 0;
			m_RetryBossBonus[i].m_ItemType = eItemType.NULL;
			m_RetryBossBonus[i].m_Number = 0;
		}
		for (int i = 0; i < 3; i++)
		{
			m_SkillDisciplineBonus[i] = new BonusItem();
			m_SkillDisciplineBonus[i].m_Id = 0;
			m_SkillDisciplineBonus[i].m_ItemType = eItemType.NULL;
			m_SkillDisciplineBonus[i].m_Number = 0;
		}
		m_ExtraFightData.m_Id = 0;
		m_ExtraFightData.m_Success = false;
		m_ExtraFightData.m_Prob = 0;
		m_ExtraFightData.m_AddProb = 0;
		m_DailyTagFightData.m_RemainBattle = 0;
		m_DailyTagFightData.m_Success = false;
		m_RetryBossData.m_Clear = false;
		m_RetryBossData.m_Stage = 0;
		m_RetryBossData.m_Retry = 0;
	}

	/// <summary>
	/// Calls exactly one phase method per frame. STANDBY, and any value without a case, does
	/// nothing.
	/// </summary>
	private void Update()
	{
		switch (m_Phase)
		{
		case ePhase.NETWORK_RESULT_START:
			phaseNetworkResultStart();
			break;
		case ePhase.NETWORK_RESULT_WAIT:
			phaseNetworkResultWait();
			break;
		case ePhase.NETWORK_USER_GET_START:
			phaseNetworkUserGetStart();
			break;
		case ePhase.NETWORK_USER_GET_WAIT:
			phaseNetworkUserGetWait();
			break;
		case ePhase.NETWORK_USER_UPDATE_START:
			phaseNetworkUserUpdateStart();
			break;
		case ePhase.NETWORK_USER_UPDATE_WAIT:
			phaseNetworkUserUpdateWait();
			break;
		case ePhase.NETWORK_USER_TAG_GET_START:
			phaseNetworkUserTagGetStart();
			break;
		case ePhase.NETWORK_USER_TAG_GET_WAIT:
			phaseNetworkUserTagGetWait();
			break;
		case ePhase.NETWORK_USER_TAG_UPDATE_START:
			phaseNetworkUserTagUpdateStart();
			break;
		case ePhase.NETWORK_USER_TAG_UPDATE_WAIT:
			phaseNetworkUserTagUpdateWait();
			break;
		case ePhase.NETWORK_REWARD_START:
			phaseNetworkRewardStart();
			break;
		case ePhase.NETWORK_REWARD_WAIT:
			phaseNetworkRewardWait();
			break;
		case ePhase.POPULAR_INPUT_START:
			phasePopularInputStart();
			break;
		case ePhase.POPULAR_INPUT_SEND:
			phasePopularInputSend();
			break;
		case ePhase.POPULAR_INPUT_WAIT:
			phasePopularInputWait();
			break;
		case ePhase.POPULAR_OPEN:
			phasePopularOpen();
			break;
		case ePhase.POPULAR_WAIT:
			phasePopularWait();
			break;
		case ePhase.RESULT_INIT:
			phaseResultInit();
			break;
		case ePhase.RESULT_OPEN:
			phaseResultOpen();
			break;
		case ePhase.RESULT_TAG_CLEAR_COND:
			phaseResultTagClearCond();
			break;
		case ePhase.RESULT_TAG_STAMP:
			phaseResultTagStamp();
			break;
		case ePhase.RESULT_TAG_EFFECT:
			phaseResultTagEffect();
			break;
		case ePhase.RESULT_WAIT:
			phaseResultWait();
			break;
		case ePhase.BONUS_LOOP:
			phaseBonusLoop();
			break;
		case ePhase.STAGE_CLEAR_ANIM_WAIT:
			phaseStageClearAnimWait();
			break;
		case ePhase.STAGE_CLEAR_INFO:
			phaseStageClearInfo();
			break;
		case ePhase.STAGE_CLEAR_INFO_WAIT:
			phaseStageClearInfoWait();
			break;
		case ePhase.STAGE_CLEAR_BONUS_LOOP:
			phaseStageClearBonusLoop();
			break;
		case ePhase.LEVEL_UP_ANIM_WAIT:
			phaseLevelUpAnimWait();
			break;
		case ePhase.LEVEL_UP_BONUS_LOOP:
			phaseLevelUpBonusLoop();
			break;
		case ePhase.TAG_LEVEL_UP_ANIM_WAIT:
			phaseTagLevelUpAnimWait();
			break;
		case ePhase.TAG_LEVEL_UP_BONUS_LOOP:
			phaseTagLevelUpBonusLoop();
			break;
		case ePhase.ACHIEVEMENT_ANIM_WAIT:
			phaseAchievementAnimWait();
			break;
		case ePhase.ACHIEVEMENT_LIST:
			phaseAchievementList();
			break;
		case ePhase.ACHIEVEMENT_LIST_WAIT:
			phaseAchievementListWait();
			break;
		case ePhase.ACHIEVEMENT_BONUS_LOOP:
			phaseAchievementBonusLoop();
			break;
		case ePhase.EXTRA_FIGHT_RESULT:
			phaseExtraFightResult();
			break;
		case ePhase.EXTRA_FIGHT_ANIM_WAIT:
			phaseExtraFightAnimWait();
			break;
		case ePhase.EXTRA_FIGHT_BONUS_LOOP:
			phaseExtraFightBonusLoop();
			break;
		case ePhase.EXTRA_FIGHT_ADD_COUNT:
			phaseExtraFightAddCount();
			break;
		case ePhase.DAILY_TAG_FIGHT_RESULT:
			phaseDailyTagFightResult();
			break;
		case ePhase.DAILY_TAG_FIGHT_ANIM_WAIT:
			phaseDailyTagFightAnimWait();
			break;
		case ePhase.DAILY_TAG_FIGHT_BONUS_LOOP:
			phaseDailyTagFightBonusLoop();
			break;
		case ePhase.DAILY_TAG_FIGHT_ADD_COUNT:
			phaseDailyTagFightAddCount();
			break;
		case ePhase.RETRY_BOSS_ANIM_WAIT:
			phaseRetryBossAnimWait();
			break;
		case ePhase.RETRY_BOSS_BONUS_LOOP:
			phaseRetryBossBonusLoop();
			break;
		case ePhase.SKILL_DISCIPLINE_ANIM_WAIT:
			phaseSkillDisciplineAnimWait();
			break;
		case ePhase.SKILL_DISCIPLINE_BONUS_LOOP:
			phaseSkillDisciplineBonusLoop();
			break;
		case ePhase.OPEN_WINDOW:
			phaseOpenWindow();
			break;
		case ePhase.TOUCH_SCREEN_WAIT:
			phaseTouchScreenWait();
			break;
		case ePhase.GET_BONUS_MESSAGE_WAIT:
			phaseGetBonusMessageWait();
			break;
		case ePhase.TAG_SELECT_BONUS_INPUT_START:
			phaseTagSelectBonusInputStart();
			break;
		case ePhase.TAG_SELECT_BONUS_INPUT_SEND:
			phaseTagSelectBonusInputSend();
			break;
		case ePhase.TAG_SELECT_BONUS_INPUT_WAIT:
			phaseTagSelectBonusInputWait();
			break;
		case ePhase.OPEN_WINDOW_EXTRA:
			phaseOpenWindowExtra();
			break;
		case ePhase.TOUCH_SCREEN_WAIT_EXTRA:
			phaseTouchScreenWaitExtra();
			break;
		case ePhase.OPEN_WINDOW_DAILY_TAG:
			phaseOpenWindowDailyTag();
			break;
		case ePhase.TOUCH_SCREEN_WAIT_DAILY_TAG:
			phaseTouchScreenWaitDailyTag();
			break;
		case ePhase.OPEN_WINDOW_SKILL_DISCIPLINE:
			phaseOpenWindowSkillDiscipline();
			break;
		case ePhase.END:
			phaseEnd();
			break;
		}
	}

	private void OnGUI()
	{
	}

	/// <summary>
	/// Must be called before StartResult, because almost every phase reads m_SendData and
	/// m_BonusPointData without checking for null.
	/// </summary>
	public void SetData(BattleSendData send, BonusPointData bonus)
	{
		m_SendData = send;
		m_BonusPointData = bonus;
	}

	/// <summary>
	/// Clears the finished flag and starts the chain. Callers poll IsResult until it turns true.
	/// </summary>
	public void StartResult()
	{
		m_ResultEnd = false;
		m_Phase = ePhase.NETWORK_RESULT_START;
	}

	/// <summary>
	/// True once phaseEnd has run.
	/// </summary>
	public bool IsResult()
	{
		return m_ResultEnd;
	}

	public ePhase GetPhase()
	{
		return m_Phase;
	}

	/// <summary>
	/// Server's is_get_champion value; it is updated only when the reply contains that key.
	/// </summary>
	public bool getChampion()
	{
		return m_GetChampion;
	}

	/// <summary>
	/// Chooses the first branch of the result flow from the battle kind.
	/// </summary>
	private void phaseNetworkResultStart()
	{
		m_finish_timeout = 0f;
		m_flg_finish_timeout = false;
		// Tag matches draw up to five random tag effects from the bonds point. The count stops at
		// the first zero; for example, {3, 7, 0, …} gives m_TagEffectNum 2.
		if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
		{
			m_TagEffect = BattleConst.GetRandomTagEfffect(m_SendData.GetBondsPoint());
			m_TagEffectNum = 0;
			for (int i = 0; i < 5; i++)
			{
				if (m_TagEffect[i] == 0)
				{
					break;
				}
				m_TagEffectNum++;
			}
		}
		// With Get_Network_ComBattle set, the popularity window runs and the result is posted
		// later from phasePopularWait.
		if (m_scriptBattle.Get_Network_ComBattle())
		{
			MonoSingleton<NetworkUtility>.instance.ClearRequest();
			m_StageClear = false;
			m_Phase = ePhase.POPULAR_INPUT_START;
		}
		else if (m_scriptBattle.m_flg_OnlineBattle && (MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE || MonoSingleton<NetworkUtility>.instance.GetTimeout()))
		{
			// Online flag set, but the fight mode is not ONLINE or the connection has timed out:
			// nothing is posted and the screen ends.
			m_Phase = ePhase.END;
		}
		else if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE || MonoSingleton<NetworkUtility>.instance.GetTimeout())
		{
			// Online fight mode, or a timeout without the online flag: pending requests are
			// cleared and popularity input comes first. The result itself is sent by the finish
			// request or by the later fallbacks.
			MonoSingleton<NetworkUtility>.instance.ClearRequest();
			m_StageClear = false;
			m_Phase = ePhase.POPULAR_INPUT_START;
		}
		else if (MonoSingleton<UserData>.instance.TutorialBattle)
		{
			// Tutorial battles derive the win flags from the bonus points. Any skill-win
			// popularity marks a technic win, and any pin-fall-win point marks a comeback win.
			if (m_BonusPointData.GetPopularPlayerSkillWin() > 0)
			{
				m_SendData.SetTechnicWin(flag: true);
			}
			else
			{
				m_SendData.SetTechnicWin(flag: false);
			}
			if (m_BonusPointData.GetPinFallWinPoint() > 0)
			{
				m_SendData.SetComebackWin(flag: true);
			}
			else
			{
				m_SendData.SetComebackWin(flag: false);
			}
			// The result goes to ID0206 for single matches (mode 0) and ID0210 for tag matches
			// (mode 1).
			if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 0)
			{
				Debug.Log((object)"00 ------------------------------------------------------------------- ID0206 ");
				MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0206, m_SendData.GetData());
			}
			else if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
			{
				Debug.Log((object)"00 ------------------------------------------------------------------- ID0210 ");
				MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0210, m_SendData.GetData());
			}
			m_Phase = ePhase.NETWORK_RESULT_WAIT;
		}
		else
		{
			// Any other battle posts nothing and ends.
			m_Phase = ePhase.END;
		}
	}

	/// <summary>
	/// Polls the posted result. On success jsonToData fills the reward flags. EXTRA and BOSS fights
	/// then refresh the stored user data before rewards, while other modes go straight to the
	/// reward step. On failure the same payload is resent whenever ErrorWait returns true, and
	/// polling continues.
	/// </summary>
	private void phaseNetworkResultWait()
	{
		if (MonoSingleton<NetworkUtility>.instance.IsEnd())
		{
			if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
			{
				jsonToData(MonoSingleton<NetworkUtility>.instance.GetData());
				if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.EXTRA || MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.BOSS)
				{
					m_Phase = ePhase.NETWORK_USER_GET_START;
				}
				else
				{
					m_Phase = ePhase.NETWORK_REWARD_START;
				}
			}
			else if (MonoSingleton<NetworkUtility>.instance.ErrorWait())
			{
				if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 0)
				{
					Debug.Log((object)"11 ------------------------------------------------------------------- ID0206 ");
					MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0206, m_SendData.GetData());
				}
				else if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
				{
					Debug.Log((object)"11 ------------------------------------------------------------------- ID0210 ");
					MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0210, m_SendData.GetData());
				}
			}
		}
	}

	/// <summary>
	/// Fetches user data. The body stored on success is then changed by Battle.setUpdateUserData
	/// and uploaded, so this get has to finish first.
	/// </summary>
	private void phaseNetworkUserGetStart()
	{
		MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0201);
		m_Phase = ePhase.NETWORK_USER_GET_WAIT;
	}

	private void phaseNetworkUserGetWait()
	{
		if (MonoSingleton<NetworkUtility>.instance.IsEnd())
		{
			if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
			{
				MonoSingleton<NetworkUtility>.instance.DebugLogData();
				MonoSingleton<UserData>.instance.SetNetBody(MonoSingleton<NetworkUtility>.instance.GetData());
				m_Phase = ePhase.NETWORK_USER_UPDATE_START;
			}
			else if (MonoSingleton<NetworkUtility>.instance.ErrorWait())
			{
				MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0201);
			}
		}
	}

	/// <summary>
	/// Applies the battle's changes to the fetched body, then uploads the resulting JSON.
	/// </summary>
	private void phaseNetworkUserUpdateStart()
	{
		m_scriptBattle.setUpdateUserData();
		string netBodyJson = MonoSingleton<UserData>.instance.GetNetBodyJson();
		MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0202, netBodyJson);
		m_Phase = ePhase.NETWORK_USER_UPDATE_WAIT;
	}

	/// <summary>
	/// After the upload, single matches go to the reward step and tag matches make the same
	/// get-then-update round trip for tag data. Any other match mode leaves this phase polling.
	/// </summary>
	private void phaseNetworkUserUpdateWait()
	{
		if (!MonoSingleton<NetworkUtility>.instance.IsEnd())
		{
			return;
		}
		if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
		{
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 0)
			{
				m_Phase = ePhase.NETWORK_REWARD_START;
			}
			else if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
			{
				m_Phase = ePhase.NETWORK_USER_TAG_GET_START;
			}
		}
		else if (MonoSingleton<NetworkUtility>.instance.ErrorWait())
		{
			string netBodyJson = MonoSingleton<UserData>.instance.GetNetBodyJson();
			MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0202, netBodyJson);
		}
	}

	/// <summary>
	/// Fetches tag user data, to be changed by setUpdateUserTagData and uploaded as ID1503.
	/// </summary>
	private void phaseNetworkUserTagGetStart()
	{
		MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID1502);
		m_Phase = ePhase.NETWORK_USER_TAG_GET_WAIT;
	}

	private void phaseNetworkUserTagGetWait()
	{
		if (MonoSingleton<NetworkUtility>.instance.IsEnd())
		{
			if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
			{
				MonoSingleton<NetworkUtility>.instance.DebugLogData();
				MonoSingleton<UserData>.instance.SetNetTagBody(MonoSingleton<NetworkUtility>.instance.GetData());
				m_Phase = ePhase.NETWORK_USER_TAG_UPDATE_START;
			}
			else if (MonoSingleton<NetworkUtility>.instance.ErrorWait())
			{
				MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID1502);
			}
		}
	}

	private void phaseNetworkUserTagUpdateStart()
	{
		m_scriptBattle.setUpdateUserTagData();
		string netTagBodyJson = MonoSingleton<UserData>.instance.GetNetTagBodyJson();
		MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID1503, netTagBodyJson);
		m_Phase = ePhase.NETWORK_USER_TAG_UPDATE_WAIT;
	}

	private void phaseNetworkUserTagUpdateWait()
	{
		if (MonoSingleton<NetworkUtility>.instance.IsEnd())
		{
			if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
			{
				MonoSingleton<NetworkUtility>.instance.DebugLogData();
				m_Phase = ePhase.NETWORK_REWARD_START;
			}
			else if (MonoSingleton<NetworkUtility>.instance.ErrorWait())
			{
				string netTagBodyJson = MonoSingleton<UserData>.instance.GetNetTagBodyJson();
				MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID1503, netTagBodyJson);
			}
		}
	}

	/// <summary>
	/// The ID0904 lot request runs only when m_ExtraFightReward is set. Its parameters are the
	/// reward stage and reward type as strings; otherwise the tally starts directly.
	/// </summary>
	private void phaseNetworkRewardStart()
	{
		if (m_ExtraFightReward)
		{
			Debug.Log((object)"00 ------------------------------------------------------------------- ID0904 ");
			string[] paramArray = new string[2]
			{
				m_ExtraFightRewardStage.ToString(),
				m_ExtraFightRewardType.ToString()
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0904, paramArray);
			m_Phase = ePhase.NETWORK_REWARD_WAIT;
		}
		else
		{
			m_Phase = ePhase.RESULT_INIT;
		}
	}

	/// <summary>
	/// On success the lot result fills the extra-fight slots through jsonToDataExtraFight. On
	/// failure the same request is resent whenever ErrorWait allows.
	/// </summary>
	private void phaseNetworkRewardWait()
	{
		if (MonoSingleton<NetworkUtility>.instance.IsEnd())
		{
			if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
			{
				jsonToDataExtraFight(MonoSingleton<NetworkUtility>.instance.GetData());
				m_Phase = ePhase.RESULT_INIT;
				return;
			}
			if (MonoSingleton<NetworkUtility>.instance.ErrorWait())
			{
				Debug.Log((object)"11 ------------------------------------------------------------------- ID0904 ");
				string[] paramArray = new string[2]
				{
					m_ExtraFightRewardStage.ToString(),
					m_ExtraFightRewardType.ToString()
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0904, paramArray);
				return;
			}
		}
	}

	/// <summary>
	/// Opens the player's popularity evaluation window.
	/// </summary>
	private void phasePopularInputStart()
	{
		m_ResultEvaluate.Start_Window();
		m_Phase = ePhase.POPULAR_INPUT_SEND;
	}

	private void phasePopularInputSend()
	{
		// Is_Active is true while the popularity evaluation window stays open; the send happens on
		// the first frame after it has closed.
		if (!m_ResultEvaluate.Is_Active())
		{
			// With Get_Network_ComBattle set, no popularity request is sent; phasePopularInputWait
			// makes up the enemy value locally.
			if (!m_scriptBattle.Get_Network_ComBattle())
			{
				MonoSingleton<NetworkUtility>.instance.PopularRequest(m_ResultEvaluate.Get_Point());
			}
			m_Phase = ePhase.POPULAR_INPUT_WAIT;
			// Starts the timer for the 3 and 10 second limits of the next phase.
			m_finish_timeout = 0f;
		}
	}

	/// <summary>
	/// Waits for the enemy popularity value, then fills the popularity window (sprite 39) collapsed
	/// and records the total in the send data.
	/// </summary>
	private void phasePopularInputWait()
	{
		bool forceClose = false;
		m_finish_timeout += Time.deltaTime;
		if (m_scriptBattle.Get_Network_ComBattle())
		{
			// With Get_Network_ComBattle set, the phase waits 3 seconds and then makes up the
			// enemy value. Random.Range with int bounds excludes the maximum, so the value is 5 to
			// 99.
			if (m_finish_timeout > 3f)
			{
				int enemyPoint = UnityEngine.Random.Range(5, 100);
				m_Network_ComBattle_PopularPoint = enemyPoint;
				// The player's own evaluation counts for half, using integer division: 31 becomes
				// 15.
				int evaluatePoint = m_ResultEvaluate.Get_Point() / 2;
				m_MsgBonusPoint[0].SetPosition(new Vector2(620f, 230f));
				m_MsgBonusPoint[1].SetPosition(new Vector2(620f, 278f));
				m_MsgBonusPoint[2].SetPosition(new Vector2(620f, 326f));
				m_MsgBonusPoint[0].SetText(m_BonusPointData.GetPopularTotalPoint().ToString());
				m_MsgBonusPoint[1].SetText(enemyPoint.ToString());
				m_MsgBonusPoint[2].SetText(evaluatePoint.ToString());
				// The total is audience points + enemy value + half evaluation; for example 40 +
				// 23 + 15 = 78. In online battles with NetworkBattle_Mode 1 only the enemy value
				// counts.
				int totalPoint = m_BonusPointData.GetPopularTotalPoint() + enemyPoint + evaluatePoint;
				if (m_scriptBattle.m_flg_OnlineBattle && MonoSingleton<UserData>.instance.NetworkBattle_Mode == 1)
				{
					totalPoint = enemyPoint;
				}
				// Splits the total into hundreds, tens and ones: 78 gives 0, 7, 8. C# division and
				// remainder keep the sign of a negative total, so negative digits are forced to 0.
				int digit100 = totalPoint / 100;
				if (digit100 < 0)
				{
					digit100 = 0;
				}
				int digit10 = totalPoint % 100 / 10;
				if (digit10 < 0)
				{
					digit10 = 0;
				}
				int digit1 = totalPoint % 10;
				if (digit1 < 0)
				{
					digit1 = 0;
				}
				// Borrows money digit sprites 67–69 for the three popularity digits.
				// phasePopularWait moves them back when the window closes.
				m_Sprite[67].SetPosition(554f, 394f);
				m_Sprite[68].SetPosition(583f, 394f);
				m_Sprite[69].SetPosition(612f, 394f);
				// Popularity digits use the glyph run at offset 10 of the number table.
				m_Sprite[67].SetUv(m_ResultNumberInit[digit100 + 10].m_TexUv, m_ResultNumberInit[digit100 + 10].m_Rot);
				m_Sprite[68].SetUv(m_ResultNumberInit[digit10 + 10].m_TexUv, m_ResultNumberInit[digit10 + 10].m_Rot);
				m_Sprite[69].SetUv(m_ResultNumberInit[digit1 + 10].m_TexUv, m_ResultNumberInit[digit1 + 10].m_Rot);
				m_Scale = 0f;
				m_Sprite[39].SetVisible(isVisible: true);
				m_Sprite[39].SetScale(1f, m_Scale);
				Debug.Log((object)("========================================= SetPopularPoint : audiance[" + m_BonusPointData.GetPopularTotalPoint() + "] enemy[" + enemyPoint + "] total get[" + totalPoint + "] my[" + m_ResultEvaluate.Get_Point() + "] com[" + m_scriptBattle.Get_Network_ComBattle() + "]"));
				// The total is stored before the finish request in phasePopularOpen sends the send
				// data.
				m_SendData.SetPopularPoint(totalPoint);
				m_Phase = ePhase.POPULAR_OPEN;
			}
		}
		else
		{
			// A real opponent gets 10 seconds; after that the socket is closed and the window goes
			// ahead anyway.
			if (m_finish_timeout > 10f)
			{
				MonoSingleton<NetworkUtility>.instance.WebSocketClose();
				forceClose = true;
			}
			// GetPopular returns -1 while no value has arrived.
			if (MonoSingleton<NetworkUtility>.instance.GetPopular() != -1 || MonoSingleton<NetworkUtility>.instance.GetTimeout() || forceClose)
			{
				// The enemy value falls back to 1 on a timeout. Any reported value of 0 or less,
				// including -1 after a forced close, is raised to 1.
				int enemyPoint = 1;
				if (!MonoSingleton<NetworkUtility>.instance.GetTimeout())
				{
					enemyPoint = MonoSingleton<NetworkUtility>.instance.GetPopular();
					if (enemyPoint <= 0)
					{
						enemyPoint = 1;
					}
				}
				int evaluatePoint = m_ResultEvaluate.Get_Point() / 2;
				m_MsgBonusPoint[0].SetPosition(new Vector2(620f, 230f));
				m_MsgBonusPoint[1].SetPosition(new Vector2(620f, 278f));
				m_MsgBonusPoint[2].SetPosition(new Vector2(620f, 326f));
				m_MsgBonusPoint[0].SetText(m_BonusPointData.GetPopularTotalPoint().ToString());
				m_MsgBonusPoint[1].SetText(enemyPoint.ToString());
				m_MsgBonusPoint[2].SetText(evaluatePoint.ToString());
				int totalPoint = m_BonusPointData.GetPopularTotalPoint() + enemyPoint + evaluatePoint;
				if (m_scriptBattle.m_flg_OnlineBattle && MonoSingleton<UserData>.instance.NetworkBattle_Mode == 1)
				{
					totalPoint = enemyPoint;
				}
				int digit100 = totalPoint / 100;
				if (digit100 < 0)
				{
					digit100 = 0;
				}
				int digit10 = totalPoint % 100 / 10;
				if (digit10 < 0)
				{
					digit10 = 0;
				}
				int digit1 = totalPoint % 10;
				if (digit1 < 0)
				{
					digit1 = 0;
				}
				m_Sprite[67].SetPosition(554f, 394f);
				m_Sprite[68].SetPosition(583f, 394f);
				m_Sprite[69].SetPosition(612f, 394f);
				m_Sprite[67].SetUv(m_ResultNumberInit[digit100 + 10].m_TexUv, m_ResultNumberInit[digit100 + 10].m_Rot);
				m_Sprite[68].SetUv(m_ResultNumberInit[digit10 + 10].m_TexUv, m_ResultNumberInit[digit10 + 10].m_Rot);
				m_Sprite[69].SetUv(m_ResultNumberInit[digit1 + 10].m_TexUv, m_ResultNumberInit[digit1 + 10].m_Rot);
				m_Scale = 0f;
				m_Sprite[39].SetVisible(isVisible: true);
				m_Sprite[39].SetScale(1f, m_Scale);
				Debug.Log((object)("========================================= SetPopularPoint : audiance[" + m_BonusPointData.GetPopularTotalPoint() + "] enemy[" + enemyPoint + "] total get[" + totalPoint + "] my[" + m_ResultEvaluate.Get_Point() + "] com[" + m_scriptBattle.Get_Network_ComBattle() + "]"));
				m_SendData.SetPopularPoint(totalPoint);
				m_Phase = ePhase.POPULAR_OPEN;
			}
		}
	}

	/// <summary>
	/// Grows window 39 vertically. Each step is deltaTime measured in 60 fps frames and divided by
	/// 10, so the window opens in about one sixth of a second whatever the frame rate.
	/// </summary>
	private void phasePopularOpen()
	{
		m_Scale += 1f * (Time.deltaTime / (1f / 60f) / 10f);
		if (m_Scale >= 1f)
		{
			m_Scale = 1f;
			for (int i = 0; i <= 2; i++)
			{
				m_MsgBonusPoint[i].SetVisible(isVisible: true);
			}
			// Recomputes the same total as phasePopularInputWait, here only to choose which digits
			// to show. The enemy value is read back from the stored made-up value or from
			// NetworkUtility, with the same floor of 1.
			int evaluatePoint = m_ResultEvaluate.Get_Point() / 2;
			int enemyPoint = 1;
			if (m_scriptBattle.Get_Network_ComBattle())
			{
				enemyPoint = m_Network_ComBattle_PopularPoint;
			}
			else if (!MonoSingleton<NetworkUtility>.instance.GetTimeout())
			{
				enemyPoint = MonoSingleton<NetworkUtility>.instance.GetPopular();
				if (enemyPoint <= 0)
				{
					enemyPoint = 1;
				}
			}
			int totalPoint = m_BonusPointData.GetPopularTotalPoint() + enemyPoint + evaluatePoint;
			if (m_scriptBattle.m_flg_OnlineBattle && MonoSingleton<UserData>.instance.NetworkBattle_Mode == 1)
			{
				totalPoint = enemyPoint;
			}
			int digit100 = totalPoint / 100;
			if (digit100 < 0)
			{
				digit100 = 0;
			}
			int digit10 = totalPoint % 100 / 10;
			if (digit10 < 0)
			{
				digit10 = 0;
			}
			int digit1 = totalPoint % 10;
			if (digit1 < 0)
			{
				digit1 = 0;
			}
			// Hides leading zeros. 78 shows the tens and ones, 5 shows only the ones, and the ones
			// digit always shows.
			if (digit100 != 0)
			{
				m_Sprite[67].SetVisible(isVisible: true);
				m_Sprite[68].SetVisible(isVisible: true);
				m_Sprite[69].SetVisible(isVisible: true);
			}
			else if (digit10 != 0)
			{
				m_Sprite[67].SetVisible(isVisible: false);
				m_Sprite[68].SetVisible(isVisible: true);
				m_Sprite[69].SetVisible(isVisible: true);
			}
			else
			{
				m_Sprite[67].SetVisible(isVisible: false);
				m_Sprite[68].SetVisible(isVisible: false);
				m_Sprite[69].SetVisible(isVisible: true);
			}
			// These flags are set before the finish request so that the request carries them.
			if (m_BonusPointData.GetPopularPlayerSkillWin() > 0)
			{
				m_SendData.SetTechnicWin(flag: true);
			}
			else
			{
				m_SendData.SetTechnicWin(flag: false);
			}
			if (m_BonusPointData.GetPinFallWinPoint() > 0)
			{
				m_SendData.SetComebackWin(flag: true);
			}
			else
			{
				m_SendData.SetComebackWin(flag: false);
			}
			Debug.Log((object)("================================ phasePopularOpen : audiance[" + m_BonusPointData.GetPopularTotalPoint() + "] enemy[" + enemyPoint + "] total get[" + totalPoint + "] my[" + m_ResultEvaluate.Get_Point() + "] com[" + m_scriptBattle.Get_Network_ComBattle() + "]"));
			// The finish request goes out only when the connection has not timed out and the
			// opponent is real: FinishRequest for single matches and FinishRequestTag for tag
			// matches.
			if (!MonoSingleton<NetworkUtility>.instance.GetTimeout())
			{
				if (m_scriptBattle.Get_Network_ComBattle())
				{
					Debug.Log((object)"22 ------------------------------------------------------------------- finish cpu fake online ");
				}
				else if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 0)
				{
					Debug.Log((object)"22 ------------------------------------------------------------------- finish single ");
					MonoSingleton<NetworkUtility>.instance.FinishRequest(m_SendData.GetData());
				}
				else if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
				{
					Debug.Log((object)"22 ------------------------------------------------------------------- finish tag ");
					MonoSingleton<NetworkUtility>.instance.FinishRequestTag(m_SendData.GetData());
				}
			}
			// phasePopularWait restarts its own timer and finish flag from here.
			m_flg_Finish = false;
			m_Phase = ePhase.POPULAR_WAIT;
			m_finish_timeout = 0f;
		}
		m_Sprite[39].SetScale(1f, m_Scale);
	}

	/// <summary>
	/// Waits for the finish signal and a close trigger. For real battles, a non-zero
	/// is_BattleFinish or a timeout closes the socket and sets m_flg_Finish. After 4 seconds it is
	/// forced and marked as a timeout. The window closes once m_flg_Finish is set and either 3
	/// seconds have passed or the screen is tapped. With Get_Network_ComBattle, nothing sets the
	/// flag before 4 seconds, so that window closes just after 4 seconds.
	/// </summary>
	private void phasePopularWait()
	{
		if (!m_flg_Finish && !m_scriptBattle.Get_Network_ComBattle())
		{
			// Cleared on every frame until finish, so a finish seen before 4 seconds is not
			// treated as a timeout.
			m_flg_finish_timeout = false;
			if (MonoSingleton<NetworkUtility>.instance.is_BattleFinish() != 0 || MonoSingleton<NetworkUtility>.instance.GetTimeout())
			{
				Debug.Log((object)("NetworkUtility.instance.is_BattleFinish " + MonoSingleton<NetworkUtility>.instance.is_BattleFinish()));
				Debug.Log((object)("NetworkUtility.instance.GetTimeout " + MonoSingleton<NetworkUtility>.instance.GetTimeout()));
				MonoSingleton<NetworkUtility>.instance.WebSocketClose();
				m_flg_Finish = true;
			}
		}
		m_finish_timeout += Time.deltaTime;
		if (m_finish_timeout > 4f)
		{
			if (!m_scriptBattle.Get_Network_ComBattle())
			{
				MonoSingleton<NetworkUtility>.instance.WebSocketClose();
			}
			m_flg_Finish = true;
			m_flg_finish_timeout = true;
		}
		bool isClose = false;
		if (m_finish_timeout > 3f)
		{
			isClose = true;
		}
		else if (m_TouchScreen.IsButton())
		{
			isClose = true;
		}
		if (!isClose || !m_flg_Finish)
		{
			return;
		}
		Debug.Log((object)("人気ウインドウクローズ : fin[" + m_flg_Finish + "] time[" + m_finish_timeout + "] touch[" + isClose + "] cpu[" + m_scriptBattle.Get_Network_ComBattle() + "]"));
		m_Sprite[39].SetVisible(isVisible: false);
		for (int i = 0; i < 11; i++)
		{
			m_MsgBonusPoint[i].SetVisible(isVisible: false);
		}
		for (int j = 62; j <= 69; j++)
		{
			m_Sprite[j].SetVisible(isVisible: false);
		}
		// Moves digits 67–69 back to their money-point place, ready for the tally.
		m_Sprite[67].SetPosition(573f, 494f);
		m_Sprite[68].SetPosition(602f, 494f);
		m_Sprite[69].SetPosition(631f, 494f);
		if (m_scriptBattle.Get_Network_ComBattle())
		{
			// Get_Network_ComBattle: posts the result now as ID0206 or ID0210 and goes straight to
			// the tally. The reply is not awaited here.
			if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 0)
			{
				Debug.Log((object)"33 ------------------------ ID0206 Get_Network_ComBattle ");
				MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0206, m_SendData.GetData());
			}
			else if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
			{
				Debug.Log((object)"33 ------------------------ ID0210 Get_Network_ComBattle ");
				MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0210, m_SendData.GetData());
			}
			m_Phase = ePhase.RESULT_INIT;
		}
		else if (m_flg_finish_timeout)
		{
			// Forced after 4 seconds: NetworkBattle_Mode 1 skips the tally; other modes show it.
			if (MonoSingleton<UserData>.instance.NetworkBattle_Mode == 1)
			{
				m_Phase = ePhase.END;
			}
			else
			{
				m_Phase = ePhase.RESULT_INIT;
			}
		}
		else if (!MonoSingleton<NetworkUtility>.instance.GetTimeout())
		{
			// The online result arrives inside an outer object. The code keeps the text from the
			// second '{' up to, but not including, the last '}'. For {"r":{"a":1}} that leaves
			// {"a":1}, which jsonToData parses. An empty string means there is no result to parse.
			string onlineResult = MonoSingleton<NetworkUtility>.instance.GetOnlineResult();
			if (onlineResult == string.Empty)
			{
				m_Phase = ePhase.RESULT_INIT;
				return;
			}
			int index = onlineResult.IndexOf("{");
			index = onlineResult.IndexOf("{", index + 1);
			onlineResult = onlineResult.Remove(0, index);
			index = onlineResult.LastIndexOf("}");
			onlineResult = onlineResult.Substring(0, index);
			jsonToData(onlineResult);
			m_Phase = ePhase.RESULT_INIT;
		}
		else
		{
			// After a timeout the result is posted by HTTP instead. NetworkBattle_Mode 1 ends the
			// screen; for other modes the last assignment leaves the phase at RESULT_INIT.
			if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 0)
			{
				Debug.Log((object)"33 ------------------------------------------------------------------- ID0206 ");
				MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0206, m_SendData.GetData());
			}
			else if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
			{
				Debug.Log((object)"33 ------------------------------------------------------------------- ID0210 ");
				MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0210, m_SendData.GetData());
			}
			if (MonoSingleton<UserData>.instance.NetworkBattle_Mode == 1)
			{
				m_Phase = ePhase.END;
				return;
			}
			else
			{
				m_Phase = ePhase.NETWORK_RESULT_WAIT;
			}
			m_Phase = ePhase.RESULT_INIT;
		}
	}

	/// <summary>
	/// Prepares tally window 38 collapsed. It fills the five base point labels, then stacks
	/// optional rows 30 px apart from y 334, each only when it applies: first the combination point
	/// for tag matches, then the campaign, time, challenge and item multipliers. A single online
	/// fight with campaign 1.5 and time bonus 2 puts the campaign row at 334 and the time row at
	/// 364.
	/// </summary>
	private void phaseResultInit()
	{
		m_Scale = 0f;
		m_Sprite[38].SetVisible(isVisible: true);
		m_Sprite[38].SetScale(1f, m_Scale);
		m_MsgBonusPoint[0].SetPosition(new Vector2(620f, 139f));
		m_MsgBonusPoint[1].SetPosition(new Vector2(620f, 214f));
		m_MsgBonusPoint[2].SetPosition(new Vector2(620f, 244f));
		m_MsgBonusPoint[3].SetPosition(new Vector2(620f, 274f));
		m_MsgBonusPoint[4].SetPosition(new Vector2(620f, 304f));
		m_MsgBonusPoint[0].SetText(m_BonusPointData.GetWinPoint().ToString());
		m_MsgBonusPoint[1].SetText(m_BonusPointData.GetDiamondCutDiamondPoint().ToString());
		m_MsgBonusPoint[2].SetText(m_BonusPointData.GetPinFallReversePoint().ToString());
		m_MsgBonusPoint[3].SetText(m_BonusPointData.GetUseSkillPoint().ToString());
		m_MsgBonusPoint[4].SetText(m_BonusPointData.GetPinFallWinPoint().ToString());
		float lineHeight = 30f;
		float lineCount = 0f;
		// Tag matches take the first row for the combination point, and the tag point plate (89)
		// opens with the window.
		if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
		{
			m_Sprite[88].SetScale(1f, m_Scale);
			m_Sprite[89].SetScale(1f, m_Scale);
			float combinationPoint = m_BonusPointData.GetCombinationPoint();
			Debug.Log((object)("combination point[" + combinationPoint + "] stage[" + MonoSingleton<UserData>.instance.NowStageNumber + "] mode[" + MonoSingleton<UserData>.instance.FightMode + "]"));
			m_Sprite[88].SetVisible(isVisible: true);
			m_Sprite[88].SetPosOffset(0f, lineHeight * lineCount);
			m_MsgBonusPoint[9].SetPosition(new Vector2(620f, 334f + lineHeight * lineCount));
			m_MsgBonusPoint[9].SetText(combinationPoint.ToString());
			lineCount += 1f;
		}
		else
		{
			m_Sprite[88].SetVisible(isVisible: false);
			m_MsgBonusPoint[9].SetText(string.Empty);
			m_Sprite[89].SetVisible(isVisible: false);
		}
		// Hides the tag point digits, the clear-condition window and digits, and both stamp marks
		// left from an earlier run.
		m_Sprite[70].SetVisible(isVisible: false);
		m_Sprite[71].SetVisible(isVisible: false);
		m_Sprite[72].SetVisible(isVisible: false);
		m_Sprite[73].SetVisible(isVisible: false);
		m_Sprite[74].SetVisible(isVisible: false);
		m_Sprite[75].SetVisible(isVisible: false);
		m_Sprite[76].SetVisible(isVisible: false);
		m_Sprite[77].SetVisible(isVisible: false);
		m_Sprite[78].SetVisible(isVisible: false);
		m_Sprite[79].SetVisible(isVisible: false);
		m_Sprite[80].SetVisible(isVisible: false);
		m_Sprite[81].SetVisible(isVisible: false);
		m_Sprite[82].SetVisible(isVisible: false);
		m_Sprite[84].SetScale(1f, m_Scale);
		m_Sprite[85].SetScale(1f, m_Scale);
		m_Sprite[86].SetScale(1f, m_Scale);
		m_Sprite[87].SetScale(1f, m_Scale);
		// NowStageNumber is 1-based, while the campaign lookup takes a 0-based index.
		int stageIdx = MonoSingleton<UserData>.instance.NowStageNumber - 1;
		float campaignBonusExp = m_BonusPointData.GetCampaignBonusExp(stageIdx, MonoSingleton<UserData>.instance.FightMode, MonoSingleton<UserData>.instance.NetworkMatch_Mode);
		Debug.Log((object)("campaign bonus[" + campaignBonusExp + "] stage[" + MonoSingleton<UserData>.instance.NowStageNumber + "] mode[" + MonoSingleton<UserData>.instance.FightMode + "] stage idx[" + stageIdx + "]"));
		// A multiplier row is shown only when it is above 1, as "x 1.5".
		if (campaignBonusExp > 1f)
		{
			m_Sprite[84].SetVisible(isVisible: true);
			m_Sprite[84].SetPosOffset(0f, lineHeight * lineCount);
			m_MsgBonusPoint[5].SetPosition(new Vector2(620f, 334f + lineHeight * lineCount));
			m_MsgBonusPoint[5].SetText("x " + campaignBonusExp);
			lineCount += 1f;
		}
		else
		{
			m_Sprite[84].SetVisible(isVisible: false);
			m_MsgBonusPoint[5].SetText(string.Empty);
		}
		float timeBonus = MonoSingleton<UserData>.instance.TimeBonusRate;
		// The time and challenge multipliers apply only to ONLINE fights; other modes use 1.
		if (MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE)
		{
			timeBonus = 1f;
		}
		Debug.Log((object)("time bonus[" + MonoSingleton<UserData>.instance.TimeBonusRate + "] hour[" + MonoSingleton<UserData>.instance.LastServerHour + "] mode[" + MonoSingleton<UserData>.instance.FightMode + "] mode考慮ボーナス[" + timeBonus + "]"));
		if (timeBonus > 1f)
		{
			m_Sprite[85].SetVisible(isVisible: true);
			m_Sprite[85].SetPosOffset(0f, lineHeight * lineCount);
			m_MsgBonusPoint[6].SetPosition(new Vector2(620f, 334f + lineHeight * lineCount));
			m_MsgBonusPoint[6].SetText("x " + timeBonus);
			lineCount += 1f;
		}
		else
		{
			m_Sprite[85].SetVisible(isVisible: false);
			m_MsgBonusPoint[6].SetText(string.Empty);
		}
		float challengeBonus = MonoSingleton<UserData>.instance.ChallengeBonusRate;
		if (MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE)
		{
			challengeBonus = 1f;
		}
		Debug.Log((object)("challenge bonus[" + MonoSingleton<UserData>.instance.ChallengeBonusRate + "] mode[" + MonoSingleton<UserData>.instance.FightMode + "] mode考慮ボーナス[" + challengeBonus + "]"));
		if (challengeBonus > 1f)
		{
			m_Sprite[86].SetVisible(isVisible: true);
			m_Sprite[86].SetPosOffset(0f, lineHeight * lineCount);
			m_MsgBonusPoint[7].SetPosition(new Vector2(620f, 334f + lineHeight * lineCount));
			m_MsgBonusPoint[7].SetText("x " + challengeBonus);
			lineCount += 1f;
		}
		else
		{
			m_Sprite[86].SetVisible(isVisible: false);
			m_MsgBonusPoint[7].SetText(string.Empty);
		}
		float itemBonus = MonoSingleton<UserData>.instance.ItemBonusRate;
		bool itemBonusEnable = false;
		// The item multiplier applies only outside ONLINE mode, with regulation mode 0, outside
		// tag matches and with item bonus type 1. phaseResultOpen repeats the same test.
		if (MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE && MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 0 && MonoSingleton<UserData>.instance.NetworkMatch_Mode != 1 && MonoSingleton<UserData>.instance.ItemBonusType == 1)
		{
			itemBonusEnable = true;
		}
		if (!itemBonusEnable)
		{
			itemBonus = 1f;
		}
		Debug.Log((object)("バトルリザルト mode[" + MonoSingleton<UserData>.instance.FightMode + "] reglation[" + (UserData.eRegulation)MonoSingleton<UserData>.instance.NetworkRegulation_Mode + "] match[" + (UserData.eMatch)MonoSingleton<UserData>.instance.NetworkMatch_Mode + "] enable[" + itemBonusEnable + "] 考慮しないボーナス[" + MonoSingleton<UserData>.instance.ItemBonusRate + "] mode考慮ボーナス[" + itemBonus + "] item効果[" + MonoSingleton<UserData>.instance.ItemBonusType + "]"));
		if (itemBonus > 1f)
		{
			m_Sprite[87].SetVisible(isVisible: true);
			m_Sprite[87].SetPosOffset(0f, lineHeight * lineCount);
			m_MsgBonusPoint[8].SetPosition(new Vector2(620f, 334f + lineHeight * lineCount));
			m_MsgBonusPoint[8].SetText("x " + itemBonus);
			lineCount += 1f;
		}
		else
		{
			m_Sprite[87].SetVisible(isVisible: false);
			m_MsgBonusPoint[8].SetText(string.Empty);
		}
		// Plays SE_BC_007 when every extra bonus point is zero.
		if (m_BonusPointData.GetDiamondCutDiamondPoint() == 0 && m_BonusPointData.GetPinFallReversePoint() == 0 && m_BonusPointData.GetUseSkillPoint() == 0 && m_BonusPointData.GetPinFallWinPoint() == 0 && m_BonusPointData.GetCombinationPoint() == 0)
		{
			MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_007);
		}
		m_Phase = ePhase.RESULT_OPEN;
	}

	/// <summary>
	/// Grows the tally window. Once it is full, the phase shows labels 0–9 and computes the
	/// displayed numbers. The next phase is RESULT_WAIT unless a tag-boss clear condition follows.
	/// </summary>
	private void phaseResultOpen()
	{
		m_Scale += 1f * (Time.deltaTime / (1f / 60f) / 10f);
		if (m_Scale >= 1f)
		{
			m_Scale = 1f;
			for (int i = 0; i <= 9; i++)
			{
				m_MsgBonusPoint[i].SetVisible(isVisible: true);
			}
			m_Phase = ePhase.RESULT_WAIT;
			int stageIdx = MonoSingleton<UserData>.instance.NowStageNumber - 1;
			float totalPoint = m_BonusPointData.GetTotalPoint();
			float basePoint = totalPoint;
			bool itemBonusEnable = false;
			if (MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE && MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 0 && MonoSingleton<UserData>.instance.NetworkMatch_Mode != 1 && MonoSingleton<UserData>.instance.ItemBonusType == 1)
			{
				itemBonusEnable = true;
			}
			float campaignBonusExp = m_BonusPointData.GetCampaignBonusExp(stageIdx, MonoSingleton<UserData>.instance.FightMode, MonoSingleton<UserData>.instance.NetworkMatch_Mode);
			float timeBonus = ((MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE) ? MonoSingleton<UserData>.instance.TimeBonusRate : 1f);
			float challengeBonus = ((MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE) ? MonoSingleton<UserData>.instance.ChallengeBonusRate : 1f);
			float itemBonus = (itemBonusEnable ? MonoSingleton<UserData>.instance.ItemBonusRate : 1f);
			// Wrestler point = total × campaign × time × challenge × item, truncated to int; for
			// example 1200 × 1.5 = 1800. Tag matches show the server's value from the send data
			// instead.
			int wresPoint = (int)(basePoint * campaignBonusExp * timeBonus * challengeBonus * itemBonus);
			if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
			{
				wresPoint = m_SendData.GetWrestlerPoint();
			}
			// Clamped to 0–99999 so that five digit sprites are enough.
			if (wresPoint > 99999)
			{
				wresPoint = 99999;
			}
			else if (wresPoint < 0)
			{
				wresPoint = 0;
			}
			// 1800 splits into 0, 1, 8, 0, 0, which use glyph run 0 of the number table.
			int wres10000 = wresPoint % 100000 / 10000;
			int wres1000 = wresPoint % 10000 / 1000;
			int wres100 = wresPoint % 1000 / 100;
			int wres10 = wresPoint % 100 / 10;
			int wres1 = wresPoint % 10;
			if (wres10000 < 0)
			{
				wres10000 = 0;
			}
			if (wres1000 < 0)
			{
				wres1000 = 0;
			}
			if (wres100 < 0)
			{
				wres100 = 0;
			}
			if (wres10 < 0)
			{
				wres10 = 0;
			}
			if (wres1 < 0)
			{
				wres1 = 0;
			}
			m_Sprite[60].SetUv(m_ResultNumberInit[wres10000].m_TexUv, m_ResultNumberInit[wres10000].m_Rot);
			m_Sprite[61].SetUv(m_ResultNumberInit[wres1000].m_TexUv, m_ResultNumberInit[wres1000].m_Rot);
			m_Sprite[62].SetUv(m_ResultNumberInit[wres100].m_TexUv, m_ResultNumberInit[wres100].m_Rot);
			m_Sprite[63].SetUv(m_ResultNumberInit[wres10].m_TexUv, m_ResultNumberInit[wres10].m_Rot);
			m_Sprite[64].SetUv(m_ResultNumberInit[wres1].m_TexUv, m_ResultNumberInit[wres1].m_Rot);
			// Leading-zero suppression: 1800 hides only the ten-thousands digit, and 0 shows a
			// single 0.
			if (wres10000 != 0)
			{
				m_Sprite[60].SetVisible(isVisible: true);
				m_Sprite[61].SetVisible(isVisible: true);
				m_Sprite[62].SetVisible(isVisible: true);
				m_Sprite[63].SetVisible(isVisible: true);
				m_Sprite[64].SetVisible(isVisible: true);
			}
			else if (wres1000 != 0)
			{
				m_Sprite[60].SetVisible(isVisible: false);
				m_Sprite[61].SetVisible(isVisible: true);
				m_Sprite[62].SetVisible(isVisible: true);
				m_Sprite[63].SetVisible(isVisible: true);
				m_Sprite[64].SetVisible(isVisible: true);
			}
			else if (wres100 != 0)
			{
				m_Sprite[60].SetVisible(isVisible: false);
				m_Sprite[61].SetVisible(isVisible: false);
				m_Sprite[62].SetVisible(isVisible: true);
				m_Sprite[63].SetVisible(isVisible: true);
				m_Sprite[64].SetVisible(isVisible: true);
			}
			else if (wres10 != 0)
			{
				m_Sprite[60].SetVisible(isVisible: false);
				m_Sprite[61].SetVisible(isVisible: false);
				m_Sprite[62].SetVisible(isVisible: false);
				m_Sprite[63].SetVisible(isVisible: true);
				m_Sprite[64].SetVisible(isVisible: true);
			}
			else
			{
				m_Sprite[60].SetVisible(isVisible: false);
				m_Sprite[61].SetVisible(isVisible: false);
				m_Sprite[62].SetVisible(isVisible: false);
				m_Sprite[63].SetVisible(isVisible: false);
				m_Sprite[64].SetVisible(isVisible: true);
			}
			float campaignBonusNJS = m_BonusPointData.GetCampaignBonusNJS(stageIdx, MonoSingleton<UserData>.instance.FightMode, MonoSingleton<UserData>.instance.NetworkMatch_Mode);
			// Money = base total × the NJS campaign rate, truncated and clamped like the wrestler
			// point. It is drawn with glyph run 10 on sprites 65–69.
			int moneyPoint = (int)(totalPoint * campaignBonusNJS);
			if (moneyPoint > 99999)
			{
				moneyPoint = 99999;
			}
			else if (moneyPoint < 0)
			{
				moneyPoint = 0;
			}
			int money10000 = moneyPoint % 100000 / 10000;
			int money1000 = moneyPoint % 10000 / 1000;
			int money100 = moneyPoint % 1000 / 100;
			int money10 = moneyPoint % 100 / 10;
			int money1 = moneyPoint % 10;
			if (money10000 < 0)
			{
				money10000 = 0;
			}
			if (money1000 < 0)
			{
				money1000 = 0;
			}
			if (money100 < 0)
			{
				money100 = 0;
			}
			if (money10 < 0)
			{
				money10 = 0;
			}
			if (money1 < 0)
			{
				money1 = 0;
			}
			m_Sprite[65].SetUv(m_ResultNumberInit[money10000 + 10].m_TexUv, m_ResultNumberInit[money10000 + 10].m_Rot);
			m_Sprite[66].SetUv(m_ResultNumberInit[money1000 + 10].m_TexUv, m_ResultNumberInit[money1000 + 10].m_Rot);
			m_Sprite[67].SetUv(m_ResultNumberInit[money100 + 10].m_TexUv, m_ResultNumberInit[money100 + 10].m_Rot);
			m_Sprite[68].SetUv(m_ResultNumberInit[money10 + 10].m_TexUv, m_ResultNumberInit[money10 + 10].m_Rot);
			m_Sprite[69].SetUv(m_ResultNumberInit[money1 + 10].m_TexUv, m_ResultNumberInit[money1 + 10].m_Rot);
			if (money10000 != 0)
			{
				m_Sprite[65].SetVisible(isVisible: true);
				m_Sprite[66].SetVisible(isVisible: true);
				m_Sprite[67].SetVisible(isVisible: true);
				m_Sprite[68].SetVisible(isVisible: true);
				m_Sprite[69].SetVisible(isVisible: true);
			}
			else if (money1000 != 0)
			{
				m_Sprite[65].SetVisible(isVisible: false);
				m_Sprite[66].SetVisible(isVisible: true);
				m_Sprite[67].SetVisible(isVisible: true);
				m_Sprite[68].SetVisible(isVisible: true);
				m_Sprite[69].SetVisible(isVisible: true);
			}
			else if (money100 != 0)
			{
				m_Sprite[65].SetVisible(isVisible: false);
				m_Sprite[66].SetVisible(isVisible: false);
				m_Sprite[67].SetVisible(isVisible: true);
				m_Sprite[68].SetVisible(isVisible: true);
				m_Sprite[69].SetVisible(isVisible: true);
			}
			else if (money10 != 0)
			{
				m_Sprite[65].SetVisible(isVisible: false);
				m_Sprite[66].SetVisible(isVisible: false);
				m_Sprite[67].SetVisible(isVisible: false);
				m_Sprite[68].SetVisible(isVisible: true);
				m_Sprite[69].SetVisible(isVisible: true);
			}
			else
			{
				m_Sprite[65].SetVisible(isVisible: false);
				m_Sprite[66].SetVisible(isVisible: false);
				m_Sprite[67].SetVisible(isVisible: false);
				m_Sprite[68].SetVisible(isVisible: false);
				m_Sprite[69].SetVisible(isVisible: true);
			}
			// Series event category 4 under regulation mode 6 adds the star plate (90–93).
			int id = MonoSingleton<RegulationBattleInfo>.instance.GetOpenSeriesEventCategory();
			if (id == 4 && MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 6)
			{
				BattleSendData.eResultType resultType = m_SendData.GetResultType();
				for (int j = 90; j <= 93; j++)
				{
					m_Sprite[j].SetVisible(isVisible: true);
				}
				int needUseStar = MonoSingleton<UserData>.instance.NetworkSeriesEvent_NeedUseStar;
				// Stars earned = total stars gained × the star-up rate.
				int getStar = MonoSingleton<UserData>.instance.NetworkSeriesEvent_TotalGetStar * MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate;
				if (resultType == BattleSendData.eResultType.WIN)
				{
					// A win shows the net gain, earned minus required; for example 6 × 2 − 3 = 9,
					// shown as the single glyph star_plus9. The tens sprite is used only from 10
					// upwards, and only the tens and ones digits are shown.
					int starDiff = getStar - needUseStar;
					int star10 = starDiff / 10 % 10;
					int star1 = starDiff % 10;
					string textureName = "Ui/Textures/Battle/battle_result_evaluation";
					string spriteNameUV = "star_plus" + star10 + ".png";
					string spriteNameUV2 = "star_plus" + star1 + ".png";
					if (starDiff >= 10)
					{
						m_Sprite[92].ChangeSpriteTexture(textureName, spriteNameUV);
						m_Sprite[93].ChangeSpriteTexture(textureName, spriteNameUV2);
					}
					else
					{
						m_Sprite[92].SetVisible(isVisible: false);
						m_Sprite[93].ChangeSpriteTexture(textureName, spriteNameUV2);
					}
				}
				else
				{
					// A loss shows the stars used with minus glyphs and swaps the sign sprite (91)
					// to a minus.
					int useStar = needUseStar;
					int useStar10 = useStar / 10 % 10;
					int useStar1 = useStar % 10;
					string textureName2 = "Ui/Textures/Battle/battle_result_evaluation";
					string spriteNameUV3 = "star_minus" + useStar10 + ".png";
					string spriteNameUV4 = "star_minus" + useStar1 + ".png";
					if (useStar >= 10)
					{
						m_Sprite[92].ChangeSpriteTexture(textureName2, spriteNameUV3);
						m_Sprite[93].ChangeSpriteTexture(textureName2, spriteNameUV4);
					}
					else
					{
						m_Sprite[92].SetVisible(isVisible: false);
						m_Sprite[93].ChangeSpriteTexture(textureName2, spriteNameUV4);
					}
					string spriteNameUV5 = "star_minus.png";
					m_Sprite[91].ChangeSpriteTexture(textureName2, spriteNameUV5);
				}
				// Tag matches shift the star plate by 48 on y.
				if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
				{
					for (int k = 90; k <= 93; k++)
					{
						m_Sprite[k].SetPosOffset(0f, 48f);
					}
				}
			}
			// Tag point from the server, clamped and drawn with glyph run 20 on sprites 70–74
			// using the same leading-zero rule.
			if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
			{
				m_Sprite[89].SetVisible(isVisible: true);
				int tagWrestlerPoint = m_SendData.GetTagWrestlerPoint();
				int tagPoint = 0;
				tagPoint = tagWrestlerPoint;
				if (tagPoint > 99999)
				{
					tagPoint = 99999;
				}
				else if (tagPoint < 0)
				{
					tagPoint = 0;
				}
				int tag10000 = tagPoint % 100000 / 10000;
				int tag1000 = tagPoint % 10000 / 1000;
				int tag100 = tagPoint % 1000 / 100;
				int tag10 = tagPoint % 100 / 10;
				int tag1 = tagPoint % 10;
				if (tag10000 < 0)
				{
					tag10000 = 0;
				}
				if (tag1000 < 0)
				{
					tag1000 = 0;
				}
				if (tag100 < 0)
				{
					tag100 = 0;
				}
				if (tag10 < 0)
				{
					tag10 = 0;
				}
				if (tag1 < 0)
				{
					tag1 = 0;
				}
				int numberOffset = 20;
				m_Sprite[70].SetUv(m_ResultNumberInit[numberOffset + tag10000].m_TexUv, m_ResultNumberInit[numberOffset + tag10000].m_Rot);
				m_Sprite[71].SetUv(m_ResultNumberInit[numberOffset + tag1000].m_TexUv, m_ResultNumberInit[numberOffset + tag1000].m_Rot);
				m_Sprite[72].SetUv(m_ResultNumberInit[numberOffset + tag100].m_TexUv, m_ResultNumberInit[numberOffset + tag100].m_Rot);
				m_Sprite[73].SetUv(m_ResultNumberInit[numberOffset + tag10].m_TexUv, m_ResultNumberInit[numberOffset + tag10].m_Rot);
				m_Sprite[74].SetUv(m_ResultNumberInit[numberOffset + tag1].m_TexUv, m_ResultNumberInit[numberOffset + tag1].m_Rot);
				if (tag10000 != 0)
				{
					m_Sprite[70].SetVisible(isVisible: true);
					m_Sprite[71].SetVisible(isVisible: true);
					m_Sprite[72].SetVisible(isVisible: true);
					m_Sprite[73].SetVisible(isVisible: true);
					m_Sprite[74].SetVisible(isVisible: true);
				}
				else if (tag1000 != 0)
				{
					m_Sprite[70].SetVisible(isVisible: false);
					m_Sprite[71].SetVisible(isVisible: true);
					m_Sprite[72].SetVisible(isVisible: true);
					m_Sprite[73].SetVisible(isVisible: true);
					m_Sprite[74].SetVisible(isVisible: true);
				}
				else if (tag100 != 0)
				{
					m_Sprite[70].SetVisible(isVisible: false);
					m_Sprite[71].SetVisible(isVisible: false);
					m_Sprite[72].SetVisible(isVisible: true);
					m_Sprite[73].SetVisible(isVisible: true);
					m_Sprite[74].SetVisible(isVisible: true);
				}
				else if (tag10 != 0)
				{
					m_Sprite[70].SetVisible(isVisible: false);
					m_Sprite[71].SetVisible(isVisible: false);
					m_Sprite[72].SetVisible(isVisible: false);
					m_Sprite[73].SetVisible(isVisible: true);
					m_Sprite[74].SetVisible(isVisible: true);
				}
				else
				{
					m_Sprite[70].SetVisible(isVisible: false);
					m_Sprite[71].SetVisible(isVisible: false);
					m_Sprite[72].SetVisible(isVisible: false);
					m_Sprite[73].SetVisible(isVisible: false);
					m_Sprite[74].SetVisible(isVisible: true);
				}
				// A boss fight with m_TagBossCond 1 that was won goes on to the clear-condition
				// window. A wait time of -1 makes that phase wait for a tap first.
				if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.BOSS && m_TagBossCond == 1)
				{
					BattleSendData.eResultType resultType2 = m_SendData.GetResultType();
					if (resultType2 == BattleSendData.eResultType.WIN)
					{
						m_Phase = ePhase.RESULT_TAG_CLEAR_COND;
						m_WaitTime = -1f;
					}
				}
			}
		}
		// Applied on every frame so that all tally rows follow the window's opening scale.
		m_Sprite[38].SetScale(1f, m_Scale);
		m_Sprite[84].SetScale(1f, m_Scale);
		m_Sprite[85].SetScale(1f, m_Scale);
		m_Sprite[86].SetScale(1f, m_Scale);
		m_Sprite[87].SetScale(1f, m_Scale);
		m_Sprite[88].SetScale(1f, m_Scale);
		m_Sprite[89].SetScale(1f, m_Scale);
	}

	/// <summary>
	/// Two stages keyed on m_WaitTime. A negative value waits for a tap and then builds the
	/// clear-condition window. A non-negative value runs a 0.1 s opening and, at the 0.5 s mark,
	/// moves to the stamp phase.
	/// </summary>
	private void phaseResultTagClearCond()
	{
		if (m_WaitTime < 0f)
		{
			if (m_TouchScreen.IsButton())
			{
				m_Sprite[75].SetVisible(isVisible: true);
				int stageIdx = MonoSingleton<UserData>.instance.NowStageNumber - 1;
				int retry = m_RetryBossData.m_Retry;
				// The required tag point comes from BattleConst for the 0-based stage, the current
				// boss index and the retry count.
				int clearCond = BattleConst.Get_TagBossBattle_Condition(stageIdx, MonoSingleton<UserData>.instance.NowStageBossIndex, retry);
				if (clearCond > 99999)
				{
					clearCond = 99999;
				}
				else if (clearCond < 0)
				{
					clearCond = 0;
				}
				// Split and drawn like the tag point: clamped to five digits, glyph run 20,
				// leading zeros hidden.
				int cond10000 = clearCond % 100000 / 10000;
				int cond1000 = clearCond % 10000 / 1000;
				int cond100 = clearCond % 1000 / 100;
				int cond10 = clearCond % 100 / 10;
				int cond1 = clearCond % 10;
				if (cond10000 < 0)
				{
					cond10000 = 0;
				}
				if (cond1000 < 0)
				{
					cond1000 = 0;
				}
				if (cond100 < 0)
				{
					cond100 = 0;
				}
				if (cond10 < 0)
				{
					cond10 = 0;
				}
				if (cond1 < 0)
				{
					cond1 = 0;
				}
				int numberOffset = 20;
				m_Sprite[76].SetUv(m_ResultNumberInit[numberOffset + cond10000].m_TexUv, m_ResultNumberInit[numberOffset + cond10000].m_Rot);
				m_Sprite[77].SetUv(m_ResultNumberInit[numberOffset + cond1000].m_TexUv, m_ResultNumberInit[numberOffset + cond1000].m_Rot);
				m_Sprite[78].SetUv(m_ResultNumberInit[numberOffset + cond100].m_TexUv, m_ResultNumberInit[numberOffset + cond100].m_Rot);
				m_Sprite[79].SetUv(m_ResultNumberInit[numberOffset + cond10].m_TexUv, m_ResultNumberInit[numberOffset + cond10].m_Rot);
				m_Sprite[80].SetUv(m_ResultNumberInit[numberOffset + cond1].m_TexUv, m_ResultNumberInit[numberOffset + cond1].m_Rot);
				if (cond10000 != 0)
				{
					m_Sprite[76].SetVisible(isVisible: true);
					m_Sprite[77].SetVisible(isVisible: true);
					m_Sprite[78].SetVisible(isVisible: true);
					m_Sprite[79].SetVisible(isVisible: true);
					m_Sprite[80].SetVisible(isVisible: true);
				}
				else if (cond1000 != 0)
				{
					m_Sprite[76].SetVisible(isVisible: false);
					m_Sprite[77].SetVisible(isVisible: true);
					m_Sprite[78].SetVisible(isVisible: true);
					m_Sprite[79].SetVisible(isVisible: true);
					m_Sprite[80].SetVisible(isVisible: true);
				}
				else if (cond100 != 0)
				{
					m_Sprite[76].SetVisible(isVisible: false);
					m_Sprite[77].SetVisible(isVisible: false);
					m_Sprite[78].SetVisible(isVisible: true);
					m_Sprite[79].SetVisible(isVisible: true);
					m_Sprite[80].SetVisible(isVisible: true);
				}
				else if (cond10 != 0)
				{
					m_Sprite[76].SetVisible(isVisible: false);
					m_Sprite[77].SetVisible(isVisible: false);
					m_Sprite[78].SetVisible(isVisible: false);
					m_Sprite[79].SetVisible(isVisible: true);
					m_Sprite[80].SetVisible(isVisible: true);
				}
				else
				{
					m_Sprite[76].SetVisible(isVisible: false);
					m_Sprite[77].SetVisible(isVisible: false);
					m_Sprite[78].SetVisible(isVisible: false);
					m_Sprite[79].SetVisible(isVisible: false);
					m_Sprite[80].SetVisible(isVisible: true);
				}
				// Parents digits 76–80 to window 75, so the window's y scale collapses and grows
				// them too.
				Transform transform = m_Sprite[75].transform;
				((Component)m_Sprite[76]).transform.parent = transform;
				((Component)m_Sprite[77]).transform.parent = transform;
				((Component)m_Sprite[78]).transform.parent = transform;
				((Component)m_Sprite[79]).transform.parent = transform;
				((Component)m_Sprite[80]).transform.parent = transform;
				m_Scale = 0f;
				m_Sprite[75].SetScale(1f, m_Scale);
				int tagWrestlerPoint = m_SendData.GetTagWrestlerPoint();
				// The condition counts as met when the tag point reaches the requirement: 3200
				// against 3000 is a clear, 2999 is not.
				if (tagWrestlerPoint >= clearCond)
				{
					m_TagBossClear = true;
				}
				else
				{
					m_TagBossClear = false;
				}
				// All bonus labels move to z 14 while this window is up.
				for (int i = 0; i < 11; i++)
				{
					((Component)m_MsgBonusPoint[i]).gameObject.layer = 21;
					MenuCommon.SetGameObjectPosZ(((Component)m_MsgBonusPoint[i]).transform, 14f);
				}
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				// A non-negative value switches this phase to its timer branch on the next frame.
				m_WaitTime = 0.01f;
			}
		}
		else
		{
			float waitTime = m_WaitTime;
			m_WaitTime += Time.deltaTime;
			float openTime = 0.1f;
			m_Scale = m_WaitTime / openTime;
			if (m_Scale > 1f)
			{
				m_Scale = 1f;
			}
			m_Sprite[75].SetScale(1f, m_Scale, 1f);
			float stampTime = 0.5f;
			// Fires once, only on the frame where the timer crosses 0.5 s.
			if (waitTime < stampTime && m_WaitTime >= stampTime)
			{
				m_Phase = ePhase.RESULT_TAG_STAMP;
				m_WaitTime = -1f;
			}
		}
	}

	/// <summary>
	/// A tap shows the failed mark (81) for a loss or an unmet condition, and the clear mark (82)
	/// otherwise, playing its clip. At the 0.4 s crossing the matching sound plays (SE_M_002 for a
	/// clear, SE_M_001 otherwise). The phase then returns to RESULT_WAIT, with the windows still up
	/// until the next tap.
	/// </summary>
	private void phaseResultTagStamp()
	{
		if (m_WaitTime < 0f)
		{
			if (m_TouchScreen.IsButton())
			{
				BattleSendData.eResultType resultType = m_SendData.GetResultType();
				switch (resultType)
				{
				case BattleSendData.eResultType.LOSE:
					m_Sprite[81].SetVisible(isVisible: true);
					m_Sprite[81].AnimPlay(0);
					break;
				default:
					if (m_TagBossClear)
					{
						m_Sprite[82].SetVisible(isVisible: true);
						m_Sprite[82].AnimPlay(0);
					}
					else
					{
						m_Sprite[81].SetVisible(isVisible: true);
						m_Sprite[81].AnimPlay(0);
					}
					break;
				}
				m_WaitTime = 0f;
			}
		}
		else
		{
			float seTime = 0.4f;
			float waitTime = m_WaitTime;
			m_WaitTime += Time.deltaTime;
			if (waitTime < seTime && m_WaitTime >= seTime)
			{
				BattleSendData.eResultType resultType2 = m_SendData.GetResultType();
				switch (resultType2)
				{
				case BattleSendData.eResultType.LOSE:
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				default:
					if (m_TagBossClear)
					{
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					}
					else
					{
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					}
					break;
				}
				m_Phase = ePhase.RESULT_WAIT;
			}
		}
	}

	/// <summary>
	/// Four-step window for the tag effects: wait for a tap, show sprite 83 collapsed, grow it,
	/// then a further tap hides it and returns to RESULT_WAIT.
	/// </summary>
	private void phaseResultTagEffect()
	{
		switch (m_TagEffectState)
		{
		case 0:
			if (m_TouchScreen.IsButton())
			{
				m_TagEffectState = 1;
			}
			break;
		case 1:
			m_Scale = 0f;
			m_GetItemType = eItemType.NULL;
			m_Sprite[83].SetVisible(isVisible: true);
			m_Sprite[83].SetScale(1f, m_Scale);
			Debug.Log((object)("特殊効果ウインドウopen : eff num[" + m_TagEffectNum + "]"));
			m_TagEffectState = 2;
			break;
		case 2:
			m_Scale += 1f * (Time.deltaTime / (1f / 60f) / 10f);
			if (m_Scale >= 1f)
			{
				m_Scale = 1f;
				m_TagEffectState = 3;
			}
			m_Sprite[83].SetScale(1f, m_Scale);
			break;
		case 3:
			if (m_TouchScreen.IsButton())
			{
				m_Sprite[83].SetVisible(isVisible: false);
				m_Phase = ePhase.RESULT_WAIT;
			}
			break;
		}
	}

	/// <summary>
	/// A tap hides the whole tally, including the clear-condition window, the stamps and the star
	/// plate, then starts the reward groups.
	/// </summary>
	private void phaseResultWait()
	{
		if (m_TouchScreen.IsButton())
		{
			m_Sprite[38].SetVisible(isVisible: false);
			for (int i = 0; i < 11; i++)
			{
				m_MsgBonusPoint[i].SetVisible(isVisible: false);
			}
			for (int j = 60; j <= 82; j++)
			{
				m_Sprite[j].SetVisible(isVisible: false);
			}
			for (int k = 84; k <= 89; k++)
			{
				m_Sprite[k].SetVisible(isVisible: false);
			}
			for (int l = 90; l <= 93; l++)
			{
				m_Sprite[l].SetVisible(isVisible: false);
			}
			m_Phase = ePhase.BONUS_LOOP;
		}
	}

	/// <summary>
	/// Picks the next pending reward group in a fixed priority: extra fight, daily tag, stage
	/// clear, retry boss, level-up, tag level-up, achievement, then skill discipline. Each group's
	/// loop clears its flag when done and returns here.
	/// </summary>
	private void phaseBonusLoop()
	{
		if (m_ExtraFight)
		{
			m_WaitTime = 0f;
			m_Phase = ePhase.EXTRA_FIGHT_RESULT;
			return;
		}
		if (m_DailyTagFight)
		{
			m_WaitTime = 0f;
			m_Phase = ePhase.DAILY_TAG_FIGHT_RESULT;
			return;
		}
		if (m_StageClear)
		{
			stageClearAnimPlay();
			m_WaitTime = 0f;
			m_Phase = ePhase.STAGE_CLEAR_ANIM_WAIT;
		}
		else if (m_RetryBoss)
		{
			retryBossAnimPlay();
			m_WaitTime = 0f;
			m_Phase = ePhase.RETRY_BOSS_ANIM_WAIT;
		}
		else if (m_LevelUp)
		{
			levelUpAnimPlay();
			m_WaitTime = 0f;
			m_Phase = ePhase.LEVEL_UP_ANIM_WAIT;
		}
		else if (m_TagLevelUp)
		{
			tagLevelUpAnimPlay();
			m_WaitTime = 0f;
			m_Phase = ePhase.TAG_LEVEL_UP_ANIM_WAIT;
		}
		else if (m_Achievement)
		{
			achievementAnimPlay();
			m_WaitTime = 0f;
			m_Phase = ePhase.ACHIEVEMENT_ANIM_WAIT;
		}
		else if (m_SkillDiscipline)
		{
			skillDisciplineAnimPlay();
			m_WaitTime = 0f;
			m_Phase = ePhase.SKILL_DISCIPLINE_ANIM_WAIT;
		}
		// Nothing is pending. If a stage-clear, level-up, tag level-up or achievement item was
		// shown, the BR_MESSAGE_GET_ITEM_FOR_MAIL dialog appears before the end; otherwise the
		// screen ends.
		if (!m_StageClear && !m_LevelUp && !m_TagLevelUp && !m_Achievement && !m_ExtraFight && !m_DailyTagFight && !m_RetryBoss && !m_SkillDiscipline)
		{
			if (m_GetMessage)
			{
				string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_MESSAGE_GET_ITEM_FOR_MAIL);
				MonoSingleton<GameDialog>.instance.OpenDialog(text);
				m_Phase = ePhase.GET_BONUS_MESSAGE_WAIT;
			}
			else
			{
				m_Phase = ePhase.END;
			}
		}
	}

	/// <summary>
	/// After the 1.25 s animation, get-window frame 40 starts collapsed. Single matches with
	/// stamina under 4000 or max action point under 10 first show the info window; otherwise the
	/// rewards follow.
	/// </summary>
	private void phaseStageClearAnimWait()
	{
		m_WaitTime += Time.deltaTime;
		if (m_WaitTime >= 1.25f)
		{
			stageClearAnimStop();
			m_Scale = 0f;
			m_Sprite[40].SetVisible(isVisible: true);
			m_Sprite[40].SetScale(1.3f, m_Scale);
			if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 0)
			{
				if (MonoSingleton<UserData>.instance.StaminaPoint >= 4000f && MonoSingleton<UserData>.instance.MaxActionPoint >= 10)
				{
					m_Phase = ePhase.STAGE_CLEAR_BONUS_LOOP;
				}
				else
				{
					m_Phase = ePhase.STAGE_CLEAR_INFO;
				}
			}
			else
			{
				m_Phase = ePhase.STAGE_CLEAR_BONUS_LOOP;
			}
		}
	}

	/// <summary>
	/// Grows frame 40 and then shows one notice for each stat still below its threshold.
	/// </summary>
	private void phaseStageClearInfo()
	{
		m_Scale += 1f * (Time.deltaTime / (1f / 60f) / 10f);
		if (m_Scale >= 1f)
		{
			m_Scale = 1f;
			m_Sprite[52].SetVisible(isVisible: true);
			int msgCount = 0;
			if (MonoSingleton<UserData>.instance.StaminaPoint < 4000f && MonoSingleton<UserData>.instance.NetworkMatch_Mode == 0)
			{
				string staminaText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NIG_MESSAGE_UP_STAMINA);
				m_MsgLevelUp[0].SetText(staminaText);
				m_MsgLevelUp[0].SetVisible(isVisible: true);
				msgCount++;
			}
			if (MonoSingleton<UserData>.instance.MaxActionPoint < 10 && MonoSingleton<UserData>.instance.NetworkMatch_Mode == 0)
			{
				string spiritText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NIG_MESSAGE_UP_FIGHTING_SPIRIT);
				m_MsgLevelUp[1].SetText(spiritText);
				m_MsgLevelUp[1].SetVisible(isVisible: true);
				msgCount++;
			}
			// With both notices, they are pushed 16 up and 16 down from the shared centre so they
			// stack.
			if (msgCount > 1)
			{
				m_MsgLevelUp[0].SetPosOffset(0f, -16f);
				m_MsgLevelUp[1].SetPosOffset(0f, 16f);
			}
			m_Phase = ePhase.STAGE_CLEAR_INFO_WAIT;
		}
		m_Sprite[40].SetScale(1.3f, m_Scale);
	}

	private void phaseStageClearInfoWait()
	{
		if (m_TouchScreen.IsButton())
		{
			m_Sprite[52].SetVisible(isVisible: false);
			m_Sprite[40].SetVisible(isVisible: false);
			m_MsgLevelUp[0].SetVisible(isVisible: false);
			m_MsgLevelUp[1].SetVisible(isVisible: false);
			m_Phase = ePhase.STAGE_CLEAR_BONUS_LOOP;
		}
	}

	/// <summary>
	/// Shows the first filled slot (gold, silver, skill, edit parts, then consumable) and zeroes
	/// its id, so each return here after a tap shows the next one. When none are left the flag is
	/// cleared.
	/// </summary>
	private void phaseStageClearBonusLoop()
	{
		bool found = false;
		for (int i = 0; i < 5; i++)
		{
			if (m_StageClearBonus[i].m_Id != 0)
			{
				m_Scale = 0f;
				found = true;
				m_GetMessage = true;
				m_NextPhase = ePhase.STAGE_CLEAR_BONUS_LOOP;
				m_GetItemType = m_StageClearBonus[i].m_ItemType;
				setGetMessage(m_GetItemType, m_StageClearBonus[i].m_Id, m_StageClearBonus[i].m_Number);
				m_Sprite[40].SetVisible(isVisible: true);
				m_Sprite[40].SetScale(1.3f, m_Scale);
				m_StageClearBonus[i].m_Id = 0;
				break;
			}
		}
		if (found)
		{
			m_DisableClearBonusLoop = false;
			m_Phase = ePhase.OPEN_WINDOW;
		}
		else
		{
			m_StageClear = false;
			m_Phase = ePhase.BONUS_LOOP;
		}
	}

	private void phaseLevelUpAnimWait()
	{
		m_WaitTime += Time.deltaTime;
		if (m_WaitTime >= 1.25f)
		{
			levelUpAnimStop();
			m_Phase = ePhase.LEVEL_UP_BONUS_LOOP;
		}
	}

	/// <summary>
	/// Shows one item per pass, scanning level rows from m_LevelUpDispCount. When a row empties and
	/// more rows remain, the next phase is BONUS_LOOP, which plays the level-up animation again
	/// before the next row. For example, with two levels where level 1 has gold and skill: gold,
	/// skill, animation, then level 2's items. A row with no items is skipped without moving the
	/// count.
	/// </summary>
	private void phaseLevelUpBonusLoop()
	{
		bool found = false;
		for (int i = m_LevelUpDispCount; i < m_LevelUpNum; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				if (m_LevelUpBonus[i, j].m_Id != 0)
				{
					m_Scale = 0f;
					found = true;
					m_GetMessage = true;
					m_NextPhase = ePhase.LEVEL_UP_BONUS_LOOP;
					m_GetItemType = m_LevelUpBonus[i, j].m_ItemType;
					setGetMessage(m_GetItemType, m_LevelUpBonus[i, j].m_Id, m_LevelUpBonus[i, j].m_Number);
					m_Sprite[40].SetVisible(isVisible: true);
					m_Sprite[40].SetScale(1.3f, m_Scale);
					m_LevelUpBonus[i, j].m_Id = 0;
					break;
				}
			}
			if (found)
			{
				bool allShown = true;
				for (int k = 0; k < 5; k++)
				{
					if (m_LevelUpBonus[i, k].m_Id != 0)
					{
						allShown = false;
						break;
					}
				}
				// The last row's final item keeps LEVEL_UP_BONUS_LOOP as the next phase; that pass
				// finds nothing and clears m_LevelUp.
				if (allShown)
				{
					m_LevelUpDispCount++;
					if (m_LevelUpDispCount < m_LevelUpNum)
					{
						m_NextPhase = ePhase.BONUS_LOOP;
					}
				}
				break;
			}
		}
		if (found)
		{
			m_DisableClearBonusLoop = false;
			m_Phase = ePhase.OPEN_WINDOW;
		}
		else
		{
			m_LevelUp = false;
			m_Phase = ePhase.BONUS_LOOP;
		}
	}

	private void phaseTagLevelUpAnimWait()
	{
		m_WaitTime += Time.deltaTime;
		if (m_WaitTime >= 1.25f)
		{
			tagLevelUpAnimStop();
			m_Phase = ePhase.TAG_LEVEL_UP_BONUS_LOOP;
		}
	}

	/// <summary>
	/// Same per-row walk as phaseLevelUpBonusLoop, over the tag level-up rows.
	/// </summary>
	private void phaseTagLevelUpBonusLoop()
	{
		bool found = false;
		for (int i = m_TagLevelUpDispCount; i < m_TagLevelUpNum; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				if (m_TagLevelUpBonus[i, j].m_Id != 0)
				{
					m_Scale = 0f;
					found = true;
					m_GetMessage = true;
					m_NextPhase = ePhase.TAG_LEVEL_UP_BONUS_LOOP;
					m_GetItemType = m_TagLevelUpBonus[i, j].m_ItemType;
					setGetMessage(m_GetItemType, m_TagLevelUpBonus[i, j].m_Id, m_TagLevelUpBonus[i, j].m_Number);
					m_Sprite[40].SetVisible(isVisible: true);
					m_Sprite[40].SetScale(1.3f, m_Scale);
					m_TagLevelUpBonus[i, j].m_Id = 0;
					break;
				}
			}
			if (found)
			{
				bool allShown = true;
				for (int k = 0; k < 5; k++)
				{
					if (m_TagLevelUpBonus[i, k].m_Id != 0)
					{
						allShown = false;
						break;
					}
				}
				if (allShown)
				{
					m_TagLevelUpDispCount++;
					if (m_TagLevelUpDispCount < m_TagLevelUpNum)
					{
						m_NextPhase = ePhase.BONUS_LOOP;
					}
				}
				break;
			}
		}
		if (found)
		{
			m_DisableClearBonusLoop = false;
			m_Phase = ePhase.OPEN_WINDOW;
		}
		else
		{
			m_TagLevelUp = false;
			m_Phase = ePhase.BONUS_LOOP;
		}
	}

	/// <summary>
	/// After the 1.25 s animation, frame 40 opens for the achievement title list.
	/// </summary>
	private void phaseAchievementAnimWait()
	{
		m_WaitTime += Time.deltaTime;
		if (m_WaitTime >= 1.25f)
		{
			achievementAnimStop();
			m_Scale = 0f;
			m_Sprite[40].SetVisible(isVisible: true);
			m_Sprite[40].SetScale(1.3f, m_Scale);
			m_Phase = ePhase.ACHIEVEMENT_LIST;
		}
	}

	/// <summary>
	/// Centres the titles 32 px apart: with three titles, the starting offset −(3−1)×16 = −32 gives
	/// −32, 0 and +32.
	/// </summary>
	private void phaseAchievementList()
	{
		m_Scale += 1f * (Time.deltaTime / (1f / 60f) / 10f);
		if (m_Scale >= 1f)
		{
			m_Scale = 1f;
			m_Sprite[56].SetVisible(isVisible: true);
			if (m_MsgAchievementTitle != null)
			{
				float offsetY = (float)(m_MsgAchievementTitle.Length - 1) * 16f * -1f;
				for (int i = 0; i < m_MsgAchievementTitle.Length; i++)
				{
					m_MsgAchievementTitle[i].SetVisible(isVisible: true);
					m_MsgAchievementTitle[i].SetPosOffset(0f, offsetY + (float)i * 32f);
				}
			}
			m_Phase = ePhase.ACHIEVEMENT_LIST_WAIT;
		}
		m_Sprite[40].SetScale(1.3f, m_Scale);
	}

	/// <summary>
	/// A tap hides the list and starts the per-achievement item popups.
	/// </summary>
	private void phaseAchievementListWait()
	{
		if (m_TouchScreen.IsButton())
		{
			m_Sprite[56].SetVisible(isVisible: false);
			m_Sprite[40].SetVisible(isVisible: false);
			if (m_MsgAchievementTitle != null)
			{
				for (int i = 0; i < m_MsgAchievementTitle.Length; i++)
				{
					m_MsgAchievementTitle[i].SetVisible(isVisible: false);
				}
			}
			m_Phase = ePhase.ACHIEVEMENT_BONUS_LOOP;
		}
	}

	/// <summary>
	/// Shows the next filled slot of the current achievement. When none is left, the index moves to
	/// the next achievement on the following frame, and past the last one the group ends. Requires
	/// m_AchievementBonusList to hold at least one entry whenever m_Achievement is set.
	/// </summary>
	private void phaseAchievementBonusLoop()
	{
		bool found = false;
		for (int i = 0; i < 5; i++)
		{
			if (m_AchievementBonusList[m_AchievementBonusCnt].m_AchievementBonus[i].m_Id != 0)
			{
				m_Scale = 0f;
				found = true;
				m_GetMessage = true;
				m_NextPhase = ePhase.ACHIEVEMENT_BONUS_LOOP;
				m_GetItemType = m_AchievementBonusList[m_AchievementBonusCnt].m_AchievementBonus[i].m_ItemType;
				setGetMessage(m_GetItemType, m_AchievementBonusList[m_AchievementBonusCnt].m_AchievementBonus[i].m_Id, m_AchievementBonusList[m_AchievementBonusCnt].m_AchievementBonus[i].m_Number);
				m_Sprite[40].SetVisible(isVisible: true);
				m_Sprite[40].SetScale(1.3f, m_Scale);
				// AchievementBonus is a class, so zeroing the id through value already changes the
				// entry held in the list.
				AchievementBonus value = m_AchievementBonusList[m_AchievementBonusCnt];
				value.m_AchievementBonus[i].m_Id = 0;
				m_AchievementBonusList[m_AchievementBonusCnt] = value;
				break;
			}
		}
		if (!found)
		{
			m_AchievementBonusCnt++;
			if (m_AchievementBonusCnt >= m_AchievementBonusList.Count)
			{
				m_Achievement = false;
				m_Phase = ePhase.BONUS_LOOP;
			}
		}
		else
		{
			m_DisableClearBonusLoop = false;
			m_Phase = ePhase.OPEN_WINDOW;
		}
	}

	/// <summary>
	/// Fills the extra-fight window (42) collapsed with the title and probability line. When a
	/// reward is pending, the window leads to the animation and the reward items. Otherwise the
	/// window is shown once and m_ExtraFight is cleared, so BONUS_LOOP moves on after the tap.
	/// </summary>
	private void phaseExtraFightResult()
	{
		m_Scale = 0f;
		m_GetItemType = eItemType.NULL;
		m_Sprite[42].SetVisible(isVisible: true);
		m_Sprite[42].SetScale(1f, m_Scale);
		string title = MonoSingleton<ExtraFightInfo>.instance.GetTitle(m_ExtraFightData.m_Id);
		string probText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_TEXT_EXTRA_REWARD_GET_PROBABILITY, m_ExtraFightData.m_Prob);
		// Titles of 20 or more characters get a line break inserted at position 18.
		if (title.Length >= 20)
		{
			title = title.Insert(18, "\n");
		}
		m_MsgExtra[0].SetText(title);
		m_MsgExtra[0].SetSize(0.75f);
		m_MsgExtra[1].SetText(probText);
		m_MsgExtra[1].SetSize(0.75f);
		m_WaitTime = 0f;
		if (m_ExtraFightReward)
		{
			m_Phase = ePhase.OPEN_WINDOW_EXTRA;
			m_NextPhase = ePhase.EXTRA_FIGHT_ANIM_WAIT;
			return;
		}
		m_ExtraFight = false;
		m_ExtraFightReward = true;
		m_Phase = ePhase.OPEN_WINDOW_EXTRA;
		m_NextPhase = ePhase.BONUS_LOOP;
	}

	/// <summary>
	/// The first frame plays the get-reward animation and nudges the timer above zero, so the
	/// animation starts only once; it is stopped after 1.25 s.
	/// </summary>
	private void phaseExtraFightAnimWait()
	{
		if (m_WaitTime <= 0f)
		{
			extraFightAnimPlay();
			m_WaitTime += 0.01f;
		}
		m_WaitTime += Time.deltaTime;
		if (m_WaitTime >= 1.25f)
		{
			extraFightAnimStop();
			m_Phase = ePhase.EXTRA_FIGHT_BONUS_LOOP;
		}
	}

	/// <summary>
	/// Shows one lot reward per pass, in slot order, and wraps its text in the
	/// BR_TEXT_EXTRA_REWARD_GET message. A skill in slot 2 with a base add count of at least 1 sets
	/// the next phase to the use-count popup and keeps the get window visible through the tap. The
	/// group ends, clearing both extra-fight flags, when every slot is empty.
	/// </summary>
	private void phaseExtraFightBonusLoop()
	{
		bool found = false;
		bool disableClearBonusLoop = false;
		for (int i = 0; i < 5; i++)
		{
			if (m_ExtraFightBonus[i].m_Id != 0)
			{
				m_Scale = 0f;
				found = true;
				m_GetItemType = m_ExtraFightBonus[i].m_ItemType;
				if (i == 2 && m_ExtraFightBonus[2].m_BaseAddCount >= 1)
				{
					m_NextPhase = ePhase.EXTRA_FIGHT_ADD_COUNT;
					m_ExtraFightRewardID = m_ExtraFightBonus[i].m_Id;
					disableClearBonusLoop = true;
				}
				else
				{
					m_NextPhase = ePhase.EXTRA_FIGHT_BONUS_LOOP;
				}
				setGetMessage(m_GetItemType, m_ExtraFightBonus[i].m_Id, m_ExtraFightBonus[i].m_Number);
				m_Sprite[40].SetVisible(isVisible: true);
				m_Sprite[40].SetScale(1.3f, m_Scale);
				m_ExtraFightBonus[i].m_Id = 0;
				// setGetMessage has just written the item text; here it is read back and wrapped.
				string text = m_MsgGet.GetText();
				string rewardText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_TEXT_EXTRA_REWARD_GET, text);
				m_MsgGet.SetText(rewardText);
				break;
			}
		}
		if (found)
		{
			m_DisableClearBonusLoop = disableClearBonusLoop;
			m_Phase = ePhase.OPEN_WINDOW;
		}
		else
		{
			m_ExtraFight = false;
			m_ExtraFightReward = false;
			m_Phase = ePhase.BONUS_LOOP;
		}
	}

	/// <summary>
	/// Shows the use-count popup (99–101 and label 10) over the get window. The count is the
	/// skill's default count plus its base add count, for example 3 + 2 = 5.
	/// </summary>
	private void phaseExtraFightAddCount()
	{
		m_Sprite[99].SetVisible(isVisible: true);
		m_Sprite[100].SetVisible(isVisible: true);
		m_Sprite[101].SetVisible(isVisible: true);
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_ExtraFightRewardID);
		int useCount = data.DefaultCount + data.BaseAddCount;
		string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_UP_SKILL_USE_COUNT, useCount, data.SkillName);
		m_MsgBonusPoint[10].SetText(text);
		m_MsgBonusPoint[10].SetVisible(isVisible: true);
		m_MsgBonusPoint[10].SetAnchor(TextAnchor.MiddleCenter);
		m_MsgBonusPoint[10].SetSize(0.6f);
		m_MsgBonusPoint[10].SetLineSpacing(0.7f);
		// Parents the popup parts under sprite 100 so its "open" clip animates them together.
		Transform transform = m_Sprite[100].transform;
		((Component)m_Sprite[99]).transform.parent = transform;
		((Component)m_Sprite[101]).transform.parent = transform;
		((Component)m_MsgBonusPoint[10]).transform.parent = transform;
		m_Sprite[100].SetLayer(GameSpriteMan.eLayer.FONT);
		m_Sprite[100].AnimPlay(0);
		MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
		m_Phase = ePhase.TOUCH_SCREEN_WAIT;
		m_NextPhase = ePhase.EXTRA_FIGHT_BONUS_LOOP;
		// Cleared so that the next tap hides everything from sprite 40 up, including this popup,
		// before the next reward.
		m_DisableClearBonusLoop = false;
	}

	/// <summary>
	/// Fills the daily-tag window (46) collapsed. The message is the remaining-battle text by
	/// default, the failed text when the fight was lost, and the success text for a win with
	/// nothing left; for example a win with 2 left shows the remaining text with 2.
	/// </summary>
	private void phaseDailyTagFightResult()
	{
		m_Scale = 0f;
		m_GetItemType = eItemType.NULL;
		m_Sprite[46].SetVisible(isVisible: true);
		m_Sprite[46].SetScale(1f, m_Scale);
		string title = "DAILY FIGHT";
		string message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_TEXT_TAG_DAILY_REMAIN_GET_REWARD, m_DailyTagFightData.m_RemainBattle);
		if (!m_DailyTagFightData.m_Success)
		{
			message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_TEXT_TAG_DAILY_FAILED);
		}
		else if (m_DailyTagFightData.m_RemainBattle <= 0)
		{
			message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_TEXT_TAG_DAILY_SUCCESS);
		}
		m_MsgDailyTag[0].SetText(title);
		m_MsgDailyTag[0].SetSize(1f);
		m_MsgDailyTag[1].SetText(message);
		m_MsgDailyTag[1].SetSize(0.75f);
		m_WaitTime = 0f;
		// With a reward pending, the window leads to the animation and the items. Otherwise it is
		// shown once and the group ends.
		if (m_DailyTagFightReward)
		{
			m_Phase = ePhase.OPEN_WINDOW_DAILY_TAG;
			m_NextPhase = ePhase.DAILY_TAG_FIGHT_ANIM_WAIT;
			return;
		}
		m_DailyTagFight = false;
		m_DailyTagFightReward = true;
		m_Phase = ePhase.OPEN_WINDOW_DAILY_TAG;
		m_NextPhase = ePhase.BONUS_LOOP;
	}

	/// <summary>
	/// Uses the same get-reward animation group as the extra fight, started once on the first frame
	/// and stopped after 1.25 s.
	/// </summary>
	private void phaseDailyTagFightAnimWait()
	{
		if (m_WaitTime <= 0f)
		{
			extraFightAnimPlay();
			m_WaitTime += 0.01f;
		}
		m_WaitTime += Time.deltaTime;
		if (m_WaitTime >= 1.25f)
		{
			extraFightAnimStop();
			m_Phase = ePhase.DAILY_TAG_FIGHT_BONUS_LOOP;
		}
	}

	/// <summary>
	/// Same single-item walk as the extra-fight loop, but the amount shown is m_AddCount (the
	/// add_value from the server) rather than m_Number.
	/// </summary>
	private void phaseDailyTagFightBonusLoop()
	{
		bool found = false;
		bool disableClearBonusLoop = false;
		for (int i = 0; i < 5; i++)
		{
			if (m_DailyTagFightBonus[i].m_Id != 0)
			{
				m_Scale = 0f;
				found = true;
				m_GetItemType = m_DailyTagFightBonus[i].m_ItemType;
				if (i == 2 && m_DailyTagFightBonus[i].m_BaseAddCount >= 1)
				{
					m_NextPhase = ePhase.DAILY_TAG_FIGHT_ADD_COUNT;
					m_DailyTagFightRewardID = m_DailyTagFightBonus[i].m_Id;
					disableClearBonusLoop = true;
				}
				else
				{
					m_NextPhase = ePhase.DAILY_TAG_FIGHT_BONUS_LOOP;
				}
				setGetMessage(m_GetItemType, m_DailyTagFightBonus[i].m_Id, m_DailyTagFightBonus[i].m_AddCount);
				m_Sprite[40].SetVisible(isVisible: true);
				m_Sprite[40].SetScale(1.3f, m_Scale);
				m_DailyTagFightBonus[i].m_Id = 0;
				string text = m_MsgGet.GetText();
				string rewardText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_TEXT_EXTRA_REWARD_GET, text);
				m_MsgGet.SetText(rewardText);
				break;
			}
		}
		if (found)
		{
			m_DisableClearBonusLoop = disableClearBonusLoop;
			m_Phase = ePhase.OPEN_WINDOW;
		}
		else
		{
			m_DailyTagFight = false;
			m_DailyTagFightReward = false;
			m_Phase = ePhase.BONUS_LOOP;
		}
	}

	/// <summary>
	/// Same use-count popup as phaseExtraFightAddCount, using the daily reward's skill id, and
	/// returning to the daily loop.
	/// </summary>
	private void phaseDailyTagFightAddCount()
	{
		m_Sprite[99].SetVisible(isVisible: true);
		m_Sprite[100].SetVisible(isVisible: true);
		m_Sprite[101].SetVisible(isVisible: true);
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_DailyTagFightRewardID);
		int useCount = data.DefaultCount + data.BaseAddCount;
		string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_UP_SKILL_USE_COUNT, useCount, data.SkillName);
		m_MsgBonusPoint[10].SetText(text);
		m_MsgBonusPoint[10].SetVisible(isVisible: true);
		m_MsgBonusPoint[10].SetAnchor(TextAnchor.MiddleCenter);
		m_MsgBonusPoint[10].SetSize(0.6f);
		m_MsgBonusPoint[10].SetLineSpacing(0.7f);
		Transform transform = m_Sprite[100].transform;
		((Component)m_Sprite[99]).transform.parent = transform;
		((Component)m_Sprite[101]).transform.parent = transform;
		((Component)m_MsgBonusPoint[10]).transform.parent = transform;
		m_Sprite[100].SetLayer(GameSpriteMan.eLayer.FONT);
		m_Sprite[100].AnimPlay(0);
		MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
		m_Phase = ePhase.TOUCH_SCREEN_WAIT;
		m_NextPhase = ePhase.DAILY_TAG_FIGHT_BONUS_LOOP;
		m_DisableClearBonusLoop = false;
	}

	/// <summary>
	/// The retry-boss animation runs for 2.25 s. At the end it also hides the plate (49) and retry
	/// text shown by retryBossAnimPlay, and opens frame 40.
	/// </summary>
	private void phaseRetryBossAnimWait()
	{
		m_WaitTime += Time.deltaTime;
		if (m_WaitTime >= 2.25f)
		{
			retryBossAnimStop();
			m_Scale = 0f;
			m_Sprite[40].SetVisible(isVisible: true);
			m_Sprite[40].SetScale(1.3f, m_Scale);
			m_Sprite[49].SetVisible(isVisible: false);
			m_MsgRetry.SetVisible(isVisible: false);
			m_Phase = ePhase.RETRY_BOSS_BONUS_LOOP;
		}
	}

	/// <summary>
	/// Walks the retry-boss slots like the other loops. It does not set m_GetMessage, so these
	/// items alone do not trigger the mail dialog.
	/// </summary>
	private void phaseRetryBossBonusLoop()
	{
		bool found = false;
		for (int i = 0; i < 5; i++)
		{
			if (m_RetryBossBonus[i].m_Id != 0)
			{
				m_Scale = 0f;
				found = true;
				m_NextPhase = ePhase.RETRY_BOSS_BONUS_LOOP;
				m_GetItemType = m_RetryBossBonus[i].m_ItemType;
				setGetMessage(m_GetItemType, m_RetryBossBonus[i].m_Id, m_RetryBossBonus[i].m_Number);
				m_Sprite[40].SetVisible(isVisible: true);
				m_Sprite[40].SetScale(1.3f, m_Scale);
				m_RetryBossBonus[i].m_Id = 0;
				break;
			}
		}
		if (found)
		{
			m_DisableClearBonusLoop = false;
			m_Phase = ePhase.OPEN_WINDOW;
		}
		else
		{
			m_RetryBoss = false;
			m_Phase = ePhase.BONUS_LOOP;
		}
	}

	/// <summary>
	/// After the 1.25 s animation, frame 40 opens for the discipline messages.
	/// </summary>
	private void phaseSkillDisciplineAnimWait()
	{
		m_WaitTime += Time.deltaTime;
		if (m_WaitTime >= 1.25f)
		{
			skillDisciplineAnimStop();
			m_Scale = 0f;
			m_Sprite[40].SetVisible(isVisible: true);
			m_Sprite[40].SetScale(1.3f, m_Scale);
			m_Phase = ePhase.SKILL_DISCIPLINE_BONUS_LOOP;
		}
	}

	/// <summary>
	/// Walks the three discipline slots and uses the discipline text and its own open phase.
	/// </summary>
	private void phaseSkillDisciplineBonusLoop()
	{
		bool found = false;
		for (int i = 0; i < 3; i++)
		{
			if (m_SkillDisciplineBonus[i].m_Id != 0)
			{
				m_Scale = 0f;
				found = true;
				m_NextPhase = ePhase.SKILL_DISCIPLINE_BONUS_LOOP;
				m_GetItemType = m_SkillDisciplineBonus[i].m_ItemType;
				setGetMessageSkillDiscipline(m_SkillDisciplineBonus[i].m_Id, m_SkillDisciplineBonus[i].m_Number);
				m_Sprite[40].SetVisible(isVisible: true);
				m_Sprite[40].SetScale(1.3f, m_Scale);
				m_SkillDisciplineBonus[i].m_Id = 0;
				break;
			}
		}
		if (found)
		{
			m_DisableClearBonusLoop = false;
			m_Phase = ePhase.OPEN_WINDOW_SKILL_DISCIPLINE;
		}
		else
		{
			m_SkillDiscipline = false;
			m_Phase = ePhase.BONUS_LOOP;
		}
	}

	/// <summary>
	/// Grows frames 40 and 41, then plays the sound, shows the text and the icons for
	/// m_GetItemType: item plate plus coin for coins, skill plate plus attribute icon for skills,
	/// edit plate plus item icon for edit parts, and item plate plus item icon for consumables.
	/// </summary>
	private void phaseOpenWindow()
	{
		m_Scale += 1f * (Time.deltaTime / (1f / 60f) / 10f);
		if (m_Scale >= 1f)
		{
			m_Scale = 1f;
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
			m_Sprite[41].SetVisible(isVisible: true);
			m_MsgGet.SetVisible(isVisible: true);
			switch (m_GetItemType)
			{
			case eItemType.GOLD_COIN:
				m_Sprite[53].SetVisible(isVisible: true);
				m_Sprite[58].SetVisible(isVisible: true);
				break;
			case eItemType.SILVER_COIN:
				m_Sprite[53].SetVisible(isVisible: true);
				m_Sprite[59].SetVisible(isVisible: true);
				break;
			case eItemType.SKILL:
				m_Sprite[54].SetVisible(isVisible: true);
				// The attribute icon is sprite 94 offset by the attack attribute's integer value,
				// as stored by setGetMessage.
				m_Sprite[94 + (int)m_SkillAttackAttribute].SetVisible(isVisible: true);
				break;
			case eItemType.EDIT_PARTS:
				m_Sprite[55].SetVisible(isVisible: true);
				m_Sprite[98].SetVisible(isVisible: true);
				break;
			case eItemType.CONSUME:
				m_Sprite[53].SetVisible(isVisible: true);
				m_Sprite[98].SetVisible(isVisible: true);
				break;
			}
			m_Phase = ePhase.TOUCH_SCREEN_WAIT;
		}
		m_Sprite[40].SetScale(1.3f, m_Scale);
		m_Sprite[41].SetScale(1.5f, m_Scale);
	}

	/// <summary>
	/// A tap hides every sprite from 40 to 101 along with the get text and popup label, unless
	/// m_DisableClearBonusLoop keeps them for the use-count popup, then continues at m_NextPhase.
	/// </summary>
	private void phaseTouchScreenWait()
	{
		if (m_TouchScreen.IsButton())
		{
			if (!m_DisableClearBonusLoop)
			{
				for (int i = 40; i < 102; i++)
				{
					m_Sprite[i].SetVisible(isVisible: false);
				}
				m_MsgGet.SetVisible(isVisible: false);
				m_MsgBonusPoint[10].SetVisible(isVisible: false);
			}
			m_Phase = m_NextPhase;
		}
	}

	/// <summary>
	/// After OK on the mail dialog, the flow goes to tag bonus assignment if any tag level-up
	/// arrived, otherwise it ends.
	/// </summary>
	private void phaseGetBonusMessageWait()
	{
		if (MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
		{
			MonoSingleton<GameDialog>.instance.CloseDialog();
			if (m_TagLevelUpGetFlag)
			{
				m_Phase = ePhase.TAG_SELECT_BONUS_INPUT_START;
			}
			else
			{
				m_Phase = ePhase.END;
			}
		}
	}

	/// <summary>
	/// Opens the assignment window with 3 points per tag level-up, the same amount jsonToData added
	/// to UserData; two level-ups give 6.
	/// </summary>
	private void phaseTagSelectBonusInputStart()
	{
		int selectParam = 3 * m_TagLevelUpNum;
		m_WindowSelectTagBonus.Open(selectParam);
		m_Phase = ePhase.TAG_SELECT_BONUS_INPUT_SEND;
	}

	/// <summary>
	/// This phase drives the window's input every frame. Once the player closes it, the eight
	/// assigned values are sent as ID1507.
	/// </summary>
	private void phaseTagSelectBonusInputSend()
	{
		m_WindowSelectTagBonus.UpdateInput();
		if (!m_WindowSelectTagBonus.IsOpen())
		{
			int[] selectAssignNum = m_WindowSelectTagBonus.GetSelectAssignNum();
			string[] paramArray = new string[8]
			{
				selectAssignNum[0].ToString(),
				selectAssignNum[1].ToString(),
				selectAssignNum[2].ToString(),
				selectAssignNum[3].ToString(),
				selectAssignNum[4].ToString(),
				selectAssignNum[5].ToString(),
				selectAssignNum[6].ToString(),
				selectAssignNum[7].ToString()
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID1507, paramArray);
			m_Phase = ePhase.TAG_SELECT_BONUS_INPUT_WAIT;
		}
	}

	/// <summary>
	/// On success the eight returned bonus values are stored in UserData. The pending select points
	/// are then cleared and saved before the end. Each field must be present and an integer for the
	/// casts to succeed. On failure the same assignments are resent.
	/// </summary>
	private void phaseTagSelectBonusInputWait()
	{
		if (!MonoSingleton<NetworkUtility>.instance.IsEnd())
		{
			return;
		}
		if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
		{
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			string data = MonoSingleton<NetworkUtility>.instance.GetData();
			JsonData jsonData = JsonMapper.ToObject(data);
			MonoSingleton<UserData>.instance.TagBonusStaminaPoint = (int)jsonData["bonus_stamina_point"];
			MonoSingleton<UserData>.instance.TagBonusTechnicPoint = (int)jsonData["bonus_technic_point"];
			MonoSingleton<UserData>.instance.TagBonusTwoPlatoons = (int)jsonData["bonus_two_platoons"];
			MonoSingleton<UserData>.instance.TagBonusGutsPoint = (int)jsonData["bonus_guts_point"];
			MonoSingleton<UserData>.instance.TagBonusNeckLastingPoint = (int)jsonData["bonus_neck_lasting_point"];
			MonoSingleton<UserData>.instance.TagBonusArmLastingPoint = (int)jsonData["bonus_arm_lasting_point"];
			MonoSingleton<UserData>.instance.TagBonusWaistLastingPoint = (int)jsonData["bonus_waist_lasting_point"];
			MonoSingleton<UserData>.instance.TagBonusLegLastingPoint = (int)jsonData["bonus_leg_lasting_point"];
			MonoSingleton<UserData>.instance.ClearTagSelectParam();
			MonoSingleton<UserData>.instance.Save();
			m_Phase = ePhase.END;
		}
		else if (MonoSingleton<NetworkUtility>.instance.ErrorWait())
		{
			int[] selectAssignNum = m_WindowSelectTagBonus.GetSelectAssignNum();
			string[] paramArray = new string[8]
			{
				selectAssignNum[0].ToString(),
				selectAssignNum[1].ToString(),
				selectAssignNum[2].ToString(),
				selectAssignNum[3].ToString(),
				selectAssignNum[4].ToString(),
				selectAssignNum[5].ToString(),
				selectAssignNum[6].ToString(),
				selectAssignNum[7].ToString()
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID1507, paramArray);
		}
	}

	/// <summary>
	/// Grows window 42, then shows the clear or failed sprite (43 or 44) by m_Success, both text
	/// lines and the item icons. It also resets the arrow timer and step.
	/// </summary>
	private void phaseOpenWindowExtra()
	{
		m_Scale += 1f * (Time.deltaTime / (1f / 60f) / 10f);
		if (m_Scale >= 1f)
		{
			m_Scale = 1f;
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
			m_ExtraFightTime = 0f;
			m_ExtraFightArrow = 0;
			if (m_ExtraFightData.m_Success)
			{
				m_Sprite[43].SetVisible(isVisible: true);
			}
			else
			{
				m_Sprite[44].SetVisible(isVisible: true);
			}
			m_MsgExtra[0].SetVisible(isVisible: true);
			m_MsgExtra[1].SetVisible(isVisible: true);
			switch (m_GetItemType)
			{
			case eItemType.GOLD_COIN:
				m_Sprite[53].SetVisible(isVisible: true);
				m_Sprite[58].SetVisible(isVisible: true);
				break;
			case eItemType.SILVER_COIN:
				m_Sprite[53].SetVisible(isVisible: true);
				m_Sprite[59].SetVisible(isVisible: true);
				break;
			case eItemType.SKILL:
				m_Sprite[54].SetVisible(isVisible: true);
				m_Sprite[94 + (int)m_SkillAttackAttribute].SetVisible(isVisible: true);
				break;
			case eItemType.EDIT_PARTS:
				m_Sprite[55].SetVisible(isVisible: true);
				m_Sprite[98].SetVisible(isVisible: true);
				break;
			case eItemType.CONSUME:
				m_Sprite[53].SetVisible(isVisible: true);
				m_Sprite[98].SetVisible(isVisible: true);
				break;
			}
			m_Phase = ePhase.TOUCH_SCREEN_WAIT_EXTRA;
		}
		m_Sprite[42].SetScale(1f, m_Scale);
	}

	/// <summary>
	/// When m_AddProb is non-zero, the arrow plays before a tap is accepted: frame 1 at 1.0 s (up
	/// for a positive change, down for a negative one), frames 2–4 every 0.2 s, then at 1.8 s the
	/// arrow hides and the line shows m_Prob + m_AddProb (30 + 10 shows 40). Each step advances at
	/// most once per frame.
	/// </summary>
	private void phaseTouchScreenWaitExtra()
	{
		bool canClose = false;
		m_ExtraFightTime += Time.deltaTime;
		if (m_ExtraFightData.m_AddProb != 0)
		{
			float arrowStart = 1f;
			if (m_ExtraFightArrow == 0)
			{
				if (m_ExtraFightTime >= arrowStart)
				{
					m_Sprite[45].SetVisible(isVisible: true);
					string spriteNameUV = ((m_ExtraFightData.m_AddProb > 0) ? "Arrowup_01.png" : "ArrowDown_01.png");
					m_Sprite[45].ChangeSpriteTexture("Ui/Textures/Battle/battle_powerup", spriteNameUV);
					m_ExtraFightArrow = 1;
				}
			}
			else if (m_ExtraFightArrow == 1)
			{
				if (m_ExtraFightTime >= arrowStart + 0.2f)
				{
					string spriteNameUV2 = ((m_ExtraFightData.m_AddProb > 0) ? "Arrowup_02.png" : "ArrowDown_02.png");
					m_Sprite[45].ChangeSpriteTexture("Ui/Textures/Battle/battle_powerup", spriteNameUV2);
					m_ExtraFightArrow = 2;
				}
			}
			else if (m_ExtraFightArrow == 2)
			{
				if (m_ExtraFightTime >= arrowStart + 0.4f)
				{
					string spriteNameUV3 = ((m_ExtraFightData.m_AddProb > 0) ? "Arrowup_03.png" : "ArrowDown_03.png");
					m_Sprite[45].ChangeSpriteTexture("Ui/Textures/Battle/battle_powerup", spriteNameUV3);
					m_ExtraFightArrow = 3;
				}
			}
			else if (m_ExtraFightArrow == 3)
			{
				if (m_ExtraFightTime >= arrowStart + 0.6f)
				{
					string spriteNameUV4 = ((m_ExtraFightData.m_AddProb > 0) ? "Arrowup_04.png" : "ArrowDown_04.png");
					m_Sprite[45].ChangeSpriteTexture("Ui/Textures/Battle/battle_powerup", spriteNameUV4);
					m_ExtraFightArrow = 4;
				}
			}
			else if (m_ExtraFightArrow == 4)
			{
				if (m_ExtraFightTime >= arrowStart + 0.8f)
				{
					m_Sprite[45].SetVisible(isVisible: false);
					string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_TEXT_EXTRA_REWARD_GET_PROBABILITY, m_ExtraFightData.m_Prob + m_ExtraFightData.m_AddProb);
					m_MsgExtra[1].SetText(text);
					m_ExtraFightArrow = 5;
				}
			}
			else if (m_ExtraFightArrow == 5)
			{
				canClose = true;
			}
		}
		else
		{
			canClose = true;
		}
		// A tap hides sprites 42–45 and both texts, then continues at m_NextPhase.
		if (canClose && m_TouchScreen.IsButton())
		{
			for (int i = 42; i <= 45; i++)
			{
				m_Sprite[i].SetVisible(isVisible: false);
			}
			m_MsgExtra[0].SetVisible(isVisible: false);
			m_MsgExtra[1].SetVisible(isVisible: false);
			m_Phase = m_NextPhase;
		}
	}

	/// <summary>
	/// Grows window 46, then shows the clear or failed sprite (47 or 48), the texts and any item
	/// icons.
	/// </summary>
	private void phaseOpenWindowDailyTag()
	{
		m_Scale += 1f * (Time.deltaTime / (1f / 60f) / 10f);
		if (m_Scale >= 1f)
		{
			m_Scale = 1f;
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
			if (m_DailyTagFightData.m_Success)
			{
				m_Sprite[47].SetVisible(isVisible: true);
			}
			else
			{
				m_Sprite[48].SetVisible(isVisible: true);
			}
			m_MsgDailyTag[0].SetVisible(isVisible: true);
			m_MsgDailyTag[1].SetVisible(isVisible: true);
			switch (m_GetItemType)
			{
			case eItemType.GOLD_COIN:
				m_Sprite[53].SetVisible(isVisible: true);
				m_Sprite[58].SetVisible(isVisible: true);
				break;
			case eItemType.SILVER_COIN:
				m_Sprite[53].SetVisible(isVisible: true);
				m_Sprite[59].SetVisible(isVisible: true);
				break;
			case eItemType.SKILL:
				m_Sprite[54].SetVisible(isVisible: true);
				m_Sprite[94 + (int)m_SkillAttackAttribute].SetVisible(isVisible: true);
				break;
			case eItemType.EDIT_PARTS:
				m_Sprite[55].SetVisible(isVisible: true);
				m_Sprite[98].SetVisible(isVisible: true);
				break;
			case eItemType.CONSUME:
				m_Sprite[53].SetVisible(isVisible: true);
				m_Sprite[98].SetVisible(isVisible: true);
				break;
			}
			m_Phase = ePhase.TOUCH_SCREEN_WAIT_DAILY_TAG;
		}
		m_Sprite[46].SetScale(1f, m_Scale);
	}

	/// <summary>
	/// A tap hides sprites 46–48 and both texts, then continues at m_NextPhase.
	/// </summary>
	private void phaseTouchScreenWaitDailyTag()
	{
		if (m_TouchScreen.IsButton())
		{
			for (int i = 46; i <= 48; i++)
			{
				m_Sprite[i].SetVisible(isVisible: false);
			}
			m_MsgDailyTag[0].SetVisible(isVisible: false);
			m_MsgDailyTag[1].SetVisible(isVisible: false);
			m_Phase = m_NextPhase;
		}
	}

	/// <summary>
	/// Same as phaseOpenWindow, except that skills use the power-up plate (57) instead of the skill
	/// plate.
	/// </summary>
	private void phaseOpenWindowSkillDiscipline()
	{
		m_Scale += 1f * (Time.deltaTime / (1f / 60f) / 10f);
		if (m_Scale >= 1f)
		{
			m_Scale = 1f;
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
			m_Sprite[41].SetVisible(isVisible: true);
			m_MsgGet.SetVisible(isVisible: true);
			switch (m_GetItemType)
			{
			case eItemType.GOLD_COIN:
				m_Sprite[53].SetVisible(isVisible: true);
				m_Sprite[58].SetVisible(isVisible: true);
				break;
			case eItemType.SILVER_COIN:
				m_Sprite[53].SetVisible(isVisible: true);
				m_Sprite[59].SetVisible(isVisible: true);
				break;
			case eItemType.SKILL:
				m_Sprite[57].SetVisible(isVisible: true);
				m_Sprite[94 + (int)m_SkillAttackAttribute].SetVisible(isVisible: true);
				break;
			case eItemType.EDIT_PARTS:
				m_Sprite[55].SetVisible(isVisible: true);
				m_Sprite[98].SetVisible(isVisible: true);
				break;
			case eItemType.CONSUME:
				m_Sprite[53].SetVisible(isVisible: true);
				m_Sprite[98].SetVisible(isVisible: true);
				break;
			}
			m_Phase = ePhase.TOUCH_SCREEN_WAIT;
		}
		m_Sprite[40].SetScale(1.3f, m_Scale);
		m_Sprite[41].SetScale(1.5f, m_Scale);
	}

	/// <summary>
	/// Marks the result as finished for IsResult and returns to STANDBY so Update stops calling
	/// phases.
	/// </summary>
	private void phaseEnd()
	{
		m_ResultEnd = true;
		m_Phase = ePhase.STANDBY;
	}

	/// <summary>
	/// Writes the item text for one reward. Coins use the amount text. Skill, edit-parts and
	/// consumable names go through MenuCommon.ConvertCheckCodeText with width 20, and the font
	/// shrinks to 0.7 when that changes the name. The size resets to 0.75 on each call, so a shrink
	/// does not carry over. Unknown types give empty text.
	/// </summary>
	private void setGetMessage(eItemType type, int id, int num)
	{
		string text = string.Empty;
		m_MsgGet.SetSize(0.75f);
		switch (type)
		{
		case eItemType.GOLD_COIN:
			text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NIG_MESSAGE_GET_NJG, num);
			break;
		case eItemType.SILVER_COIN:
			text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NIG_MESSAGE_GET_NJS, num);
			break;
		case eItemType.SKILL:
		{
			string skillName = MonoSingleton<SkillInfo>.instance.GetData(id).SkillName;
			int maxWidth = 20;
			string convName = MenuCommon.ConvertCheckCodeText(skillName, maxWidth);
			if (skillName != convName)
			{
				skillName = convName;
				m_MsgGet.SetSize(0.7f);
			}
			text = skillName;
			// Stored so the open-window phases can pick the matching attribute icon.
			m_SkillAttackAttribute = MonoSingleton<SkillInfo>.instance.GetData(id).AttackAttribute;
			break;
		}
		case eItemType.EDIT_PARTS:
		{
			string name = MonoSingleton<EditPartsInfo>.instance.GetData(id).Name;
			int maxWidth = 20;
			string convName = MenuCommon.ConvertCheckCodeText(name, maxWidth);
			if (name != convName)
			{
				name = convName;
				m_MsgGet.SetSize(0.7f);
			}
			text = name;
			// Edit-parts and consumable rewards load their own icon into sprite 98.
			m_Sprite[98].SetTexture(MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture(id));
			break;
		}
		case eItemType.CONSUME:
		{
			string itemName = MonoSingleton<ConsumeItemInfo>.instance.GetData(id).Name;
			int maxWidth = 20;
			string convName = MenuCommon.ConvertCheckCodeText(itemName, maxWidth);
			if (itemName != convName)
			{
				itemName = convName;
				m_MsgGet.SetSize(0.7f);
			}
			text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NIG_MESSAGE_GET_CONSUME_ITEM, num, itemName);
			m_Sprite[98].SetTexture(MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture(id));
			break;
		}
		default:
			text = string.Empty;
			break;
		}
		m_MsgGet.SetText(text);
	}

	/// <summary>
	/// The discipline text shows the level gain and the stat increase, num ×
	/// BattleConst.m_SkillDisciplineUp_Num, with the skill's short name; a gain of 2 shows twice
	/// that constant. The attribute is stored for the icon.
	/// </summary>
	private void setGetMessageSkillDiscipline(int id, int num)
	{
		string text = string.Empty;
		m_MsgGet.SetSize(0.65f);
		int upValue = num * BattleConst.m_SkillDisciplineUp_Num;
		string skillShortName = MonoSingleton<SkillInfo>.instance.GetData(id).SkillShortName;
		text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_TEXT_UP_SKILL_DISCIPLINE, num, upValue, skillShortName);
		m_SkillAttackAttribute = MonoSingleton<SkillInfo>.instance.GetData(id).AttackAttribute;
		m_MsgGet.SetText(text);
	}

	/// <summary>
	/// Each Play/Stop pair shows and plays, or hides and stops, clip 0 on one sprite group:
	/// level-up 0–7, tag level-up 8–15, achievement 16–18, stage clear 19–22, get-reward 23–25,
	/// retry boss 26–29 and skill discipline 30–37.
	/// </summary>
	private void levelUpAnimPlay()
	{
		for (int i = 0; i <= 7; i++)
		{
			m_Sprite[i].SetVisible(isVisible: true);
			m_Sprite[i].AnimPlay(0);
		}
	}

	private void levelUpAnimStop()
	{
		for (int i = 0; i <= 7; i++)
		{
			m_Sprite[i].SetVisible(isVisible: false);
			m_Sprite[i].AnimStop(0);
		}
	}

	private void tagLevelUpAnimPlay()
	{
		for (int i = 8; i <= 15; i++)
		{
			m_Sprite[i].SetVisible(isVisible: true);
			m_Sprite[i].AnimPlay(0);
		}
	}

	private void tagLevelUpAnimStop()
	{
		for (int i = 8; i <= 15; i++)
		{
			m_Sprite[i].SetVisible(isVisible: false);
			m_Sprite[i].AnimStop(0);
		}
	}

	private void achievementAnimPlay()
	{
		for (int i = 16; i <= 18; i++)
		{
			m_Sprite[i].SetVisible(isVisible: true);
			m_Sprite[i].AnimPlay(0);
		}
	}

	private void achievementAnimStop()
	{
		for (int i = 16; i <= 18; i++)
		{
			m_Sprite[i].SetVisible(isVisible: false);
			m_Sprite[i].AnimStop(0);
		}
	}

	private void stageClearAnimPlay()
	{
		for (int i = 19; i <= 22; i++)
		{
			m_Sprite[i].SetVisible(isVisible: true);
			m_Sprite[i].AnimPlay(0);
		}
	}

	private void stageClearAnimStop()
	{
		for (int i = 19; i <= 22; i++)
		{
			m_Sprite[i].SetVisible(isVisible: false);
			m_Sprite[i].AnimStop(0);
		}
	}

	private void extraFightAnimPlay()
	{
		for (int i = 23; i <= 25; i++)
		{
			m_Sprite[i].SetVisible(isVisible: true);
			m_Sprite[i].AnimPlay(0);
		}
	}

	private void extraFightAnimStop()
	{
		for (int i = 23; i <= 25; i++)
		{
			m_Sprite[i].SetVisible(isVisible: false);
			m_Sprite[i].AnimStop(0);
		}
	}

	/// <summary>
	/// Also shows the retry plate and the retry-count text; phaseRetryBossAnimWait hides them.
	/// </summary>
	private void retryBossAnimPlay()
	{
		for (int i = 26; i <= 29; i++)
		{
			m_Sprite[i].SetVisible(isVisible: true);
			m_Sprite[i].AnimPlay(0);
		}
		m_Sprite[49].SetVisible(isVisible: true);
		m_MsgRetry.SetVisible(isVisible: true);
		string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_TEXT_GAME_AROUND, m_RetryBossData.m_Retry);
		m_MsgRetry.SetText(text);
	}

	private void retryBossAnimStop()
	{
		for (int i = 26; i <= 29; i++)
		{
			m_Sprite[i].SetVisible(isVisible: false);
			m_Sprite[i].AnimStop(0);
		}
	}

	private void skillDisciplineAnimPlay()
	{
		for (int i = 30; i <= 37; i++)
		{
			m_Sprite[i].SetVisible(isVisible: true);
			m_Sprite[i].AnimPlay(0);
		}
	}

	private void skillDisciplineAnimStop()
	{
		for (int i = 30; i <= 37; i++)
		{
			m_Sprite[i].SetVisible(isVisible: false);
			m_Sprite[i].AnimStop(0);
		}
	}

	/// <summary>
	/// Turns the battle-result reply into pending reward groups and saves UserData when stage or
	/// level state changed. The "Achievement" and "levelup" arrays are read without a key check, so
	/// they must be present; the other keys are optional.
	/// </summary>
	private void jsonToData(string text)
	{
		JsonData jsonData = JsonMapper.ToObject(text);
		bool needSave = false;
		m_StageClear = false;
		m_LevelUp = false;
		m_TagLevelUp = false;
		m_Achievement = false;
		string achievementKey = "Achievement";
		int achievementCount = jsonData[achievementKey].Count;
		if (achievementCount > 0)
		{
			m_AchievementBonusList = new List<AchievementBonus>();
			for (int i = 0; i < achievementCount; i++)
			{
				int achievementId = (int)jsonData[achievementKey][i]["achievement_id"];
				// Category 2 achievements are stage clears. Their rewards fill m_StageClearBonus,
				// and all the others become entries in the achievement list.
				if (MonoSingleton<AchievementInfo>.instance.GetData(achievementId).Category == 2)
				{
					for (int j = 0; j < jsonData[achievementKey][i]["bonus"].Count; j++)
					{
						string itemType = (string)jsonData[achievementKey][i]["bonus"][j]["item_type"];
						int itemId = (int)jsonData[achievementKey][i]["bonus"][j]["item_id"];
						// Each reward kind has a fixed slot. A later entry of the same kind
						// overwrites the earlier one, and unknown item types are ignored.
						if (itemType == "NumberItem" && itemId == 1)
						{
							m_StageClearBonus[0].m_Id = itemId;
							m_StageClearBonus[0].m_ItemType = eItemType.GOLD_COIN;
							m_StageClearBonus[0].m_Number = (int)jsonData[achievementKey][i]["bonus"][j]["value"];
						}
						else if (itemType == "NumberItem" && itemId == 2)
						{
							m_StageClearBonus[1].m_Id = itemId;
							m_StageClearBonus[1].m_ItemType = eItemType.SILVER_COIN;
							m_StageClearBonus[1].m_Number = (int)jsonData[achievementKey][i]["bonus"][j]["value"];
						}
						else if (itemType == "ConsumeItem")
						{
							m_StageClearBonus[4].m_Id = itemId;
							m_StageClearBonus[4].m_ItemType = eItemType.CONSUME;
							m_StageClearBonus[4].m_Number = (int)jsonData[achievementKey][i]["bonus"][j]["value"];
						}
						else if (itemType == "EditItem")
						{
							m_StageClearBonus[3].m_Id = itemId;
							m_StageClearBonus[3].m_ItemType = eItemType.EDIT_PARTS;
							m_StageClearBonus[3].m_Number = (int)jsonData[achievementKey][i]["bonus"][j]["value"];
						}
						else if (itemType == "Technic")
						{
							m_StageClearBonus[2].m_Id = itemId;
							m_StageClearBonus[2].m_ItemType = eItemType.SKILL;
							m_StageClearBonus[2].m_Number = (int)jsonData[achievementKey][i]["bonus"][j]["value"];
						}
					}
					m_StageClear = true;
					// Value is the cleared stage and Value2 the clear kind. Tag matches update
					// only when Value2 is 1.
					int clearStage = MonoSingleton<AchievementInfo>.instance.GetData(achievementId).Value;
					int clearMatch = MonoSingleton<AchievementInfo>.instance.GetData(achievementId).Value2;
					if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
					{
						if (clearMatch == 1)
						{
							if (clearStage == 5)
							{
								MonoSingleton<UserData>.instance.MapStageClearMessage = clearStage;
							}
							else if (clearStage < 5)
							{
								MonoSingleton<UserData>.instance.MapStageClearMessage = clearStage;
							}
							// The next stage is the cleared stage plus one, capped at 5: clearing
							// 3 stores 4, clearing 5 stores 5.
							if (clearStage + 1 < 5 + 1)
							{
								clearStage++;
							}
							MonoSingleton<UserData>.instance.LastTagStage = clearStage;
						}
					}
					else
					{
						if (clearStage == 5)
						{
							MonoSingleton<UserData>.instance.MapStageClearMessage = clearStage;
						}
						else if (clearStage < 5)
						{
							MonoSingleton<UserData>.instance.MapStageClearMessage = clearStage;
						}
						if (clearStage + 1 < 5 + 1)
						{
							clearStage++;
						}
						MonoSingleton<UserData>.instance.LastStage = clearStage;
					}
					needSave = true;
				}
				else
				{
					// Other achievements get their own five slots. m_Id is set inside the bonus
					// loop, so an achievement without bonuses keeps id 0.
					AchievementBonus achievementBonus = new AchievementBonus();
					achievementBonus.m_AchievementBonus = new BonusItem[5];
					for (int k = 0; k < 5; k++)
					{
						achievementBonus.m_AchievementBonus[k] = new BonusItem();
						achievementBonus.m_AchievementBonus[k].m_Id = 0;
						achievementBonus.m_AchievementBonus[k].m_ItemType = eItemType.NULL;
						achievementBonus.m_AchievementBonus[k].m_Number = 0;
					}
					for (int l = 0; l < jsonData[achievementKey][i]["bonus"].Count; l++)
					{
						string itemType = (string)jsonData[achievementKey][i]["bonus"][l]["item_type"];
						int itemId = (int)jsonData[achievementKey][i]["bonus"][l]["item_id"];
						achievementBonus.m_Id = (int)jsonData[achievementKey][i]["achievement_id"];
						if (itemType == "NumberItem" && itemId == 1)
						{
							achievementBonus.m_AchievementBonus[0].m_Id = itemId;
							achievementBonus.m_AchievementBonus[0].m_ItemType = eItemType.GOLD_COIN;
							achievementBonus.m_AchievementBonus[0].m_Number = (int)jsonData[achievementKey][i]["bonus"][l]["value"];
						}
						else if (itemType == "NumberItem" && itemId == 2)
						{
							achievementBonus.m_AchievementBonus[1].m_Id = itemId;
							achievementBonus.m_AchievementBonus[1].m_ItemType = eItemType.SILVER_COIN;
							achievementBonus.m_AchievementBonus[1].m_Number = (int)jsonData[achievementKey][i]["bonus"][l]["value"];
						}
						else if (itemType == "ConsumeItem")
						{
							achievementBonus.m_AchievementBonus[4].m_Id = itemId;
							achievementBonus.m_AchievementBonus[4].m_ItemType = eItemType.CONSUME;
							achievementBonus.m_AchievementBonus[4].m_Number = (int)jsonData[achievementKey][i]["bonus"][l]["value"];
						}
						else if (itemType == "EditItem")
						{
							achievementBonus.m_AchievementBonus[3].m_Id = itemId;
							achievementBonus.m_AchievementBonus[3].m_ItemType = eItemType.EDIT_PARTS;
							achievementBonus.m_AchievementBonus[3].m_Number = (int)jsonData[achievementKey][i]["bonus"][l]["value"];
						}
						else if (itemType == "Technic")
						{
							achievementBonus.m_AchievementBonus[2].m_Id = itemId;
							achievementBonus.m_AchievementBonus[2].m_ItemType = eItemType.SKILL;
							achievementBonus.m_AchievementBonus[2].m_Number = (int)jsonData[achievementKey][i]["bonus"][l]["value"];
						}
					}
					m_AchievementBonusList.Add(achievementBonus);
					m_Achievement = true;
				}
			}
			// One hidden title label per listed achievement. Category 6 uses the point text and
			// others the count text, after the two replacement texts are applied to the title.
			int titleCount = m_AchievementBonusList.Count;
			if (titleCount > 0)
			{
				m_MsgAchievementTitle = new GameFont[titleCount];
				for (int m = 0; m < titleCount; m++)
				{
					string title = MonoSingleton<AchievementInfo>.instance.GetData(m_AchievementBonusList[m].m_Id).Title.Replace(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_NAME_ACHIEVEMENT_REPLACE_ONLINE_BEFORE), MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_NAME_ACHIEVEMENT_REPLACE_ONLINE_AFTER));
					string valueText = MonoSingleton<AchievementInfo>.instance.GetData(m_AchievementBonusList[m].m_Id).Value.ToString();
					string message = string.Empty;
					message = ((MonoSingleton<AchievementInfo>.instance.GetData(m_AchievementBonusList[m].m_Id).Category != 6) ? MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_TEXT_CLEAR_ACHIEVEMENT_COUNT, title, valueText) : MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BR_TEXT_CLEAR_ACHIEVEMENT_POINT, title, valueText));
					m_MsgAchievementTitle[m] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 336f, message, m_Font.transform);
					m_MsgAchievementTitle[m].SetSize(0.8f);
					m_MsgAchievementTitle[m].SetVisible(isVisible: false);
					m_MsgAchievementTitle[m].SetAnchor(TextAnchor.MiddleCenter);
				}
			}
		}
		else
		{
			m_Achievement = false;
		}
		string levelUpKey = "levelup";
		// Each level-up entry becomes one row of five slots. The map level-up message flag is
		// raised and a save is requested.
		int levelUpCount = jsonData[levelUpKey].Count;
		if (levelUpCount > 0)
		{
			m_LevelUpNum = levelUpCount;
			m_LevelUpDispCount = 0;
			m_LevelUpBonus = new BonusItem[levelUpCount, 5];
			for (int n = 0; n < levelUpCount; n++)
			{
				int bonusCount = jsonData[levelUpKey][n]["bonus"].Count;
				for (int j = 0; j < 5; j++)
				{
					m_LevelUpBonus[n, j] = new BonusItem();
					m_LevelUpBonus[n, j].m_Id = 0;
					m_LevelUpBonus[n, j].m_ItemType = eItemType.NULL;
					m_LevelUpBonus[n, j].m_Number = 0;
				}
				for (int k = 0; k < bonusCount; k++)
				{
					string itemType = (string)jsonData[levelUpKey][n]["bonus"][k]["item_type"];
					int itemId = (int)jsonData[levelUpKey][n]["bonus"][k]["item_id"];
					if (itemType == "NumberItem" && itemId == 1)
					{
						m_LevelUpBonus[n, 0].m_Id = itemId;
						m_LevelUpBonus[n, 0].m_ItemType = eItemType.GOLD_COIN;
						m_LevelUpBonus[n, 0].m_Number = (int)jsonData[levelUpKey][n]["bonus"][k]["value"];
					}
					else if (itemType == "NumberItem" && itemId == 2)
					{
						m_LevelUpBonus[n, 1].m_Id = itemId;
						m_LevelUpBonus[n, 1].m_ItemType = eItemType.SILVER_COIN;
						m_LevelUpBonus[n, 1].m_Number = (int)jsonData[levelUpKey][n]["bonus"][k]["value"];
					}
					else if (itemType == "ConsumeItem")
					{
						m_LevelUpBonus[n, 4].m_Id = itemId;
						m_LevelUpBonus[n, 4].m_ItemType = eItemType.CONSUME;
						m_LevelUpBonus[n, 4].m_Number = (int)jsonData[levelUpKey][n]["bonus"][k]["value"];
					}
					else if (itemType == "EditItem")
					{
						m_LevelUpBonus[n, 3].m_Id = itemId;
						m_LevelUpBonus[n, 3].m_ItemType = eItemType.EDIT_PARTS;
						m_LevelUpBonus[n, 3].m_Number = (int)jsonData[levelUpKey][n]["bonus"][k]["value"];
					}
					else if (itemType == "Technic")
					{
						m_LevelUpBonus[n, 2].m_Id = itemId;
						m_LevelUpBonus[n, 2].m_ItemType = eItemType.SKILL;
						m_LevelUpBonus[n, 2].m_Number = (int)jsonData[levelUpKey][n]["bonus"][k]["value"];
					}
				}
			}
			m_LevelUp = true;
			MonoSingleton<UserData>.instance.MapLevelUpMessage = true;
			needSave = true;
		}
		else
		{
			m_LevelUp = false;
		}
		string tagLevelUpKey = "tag_levelup";
		// Tag level-ups fill rows the same way and set m_TagLevelUpGetFlag. Three select points
		// per level-up are added to UserData and saved at once.
		if (MenuCommon.IsJsonDataContainsKey(jsonData, tagLevelUpKey))
		{
			int tagLevelUpCount = jsonData[tagLevelUpKey].Count;
			if (tagLevelUpCount > 0)
			{
				m_TagLevelUpNum = tagLevelUpCount;
				m_TagLevelUpDispCount = 0;
				m_TagLevelUpBonus = new BonusItem[tagLevelUpCount, 5];
				for (int n = 0; n < tagLevelUpCount; n++)
				{
					int bonusCount = jsonData[tagLevelUpKey][n]["bonus"].Count;
					for (int j = 0; j < 5; j++)
					{
						m_TagLevelUpBonus[n, j] = new BonusItem();
						m_TagLevelUpBonus[n, j].m_Id = 0;
						m_TagLevelUpBonus[n, j].m_ItemType = eItemType.NULL;
						m_TagLevelUpBonus[n, j].m_Number = 0;
					}
					for (int k = 0; k < bonusCount; k++)
					{
						string itemType = (string)jsonData[tagLevelUpKey][n]["bonus"][k]["item_type"];
						int itemId = (int)jsonData[tagLevelUpKey][n]["bonus"][k]["item_id"];
						if (itemType == "NumberItem" && itemId == 1)
						{
							m_TagLevelUpBonus[n, 0].m_Id = itemId;
							m_TagLevelUpBonus[n, 0].m_ItemType = eItemType.GOLD_COIN;
							m_TagLevelUpBonus[n, 0].m_Number = (int)jsonData[tagLevelUpKey][n]["bonus"][k]["value"];
						}
						else if (itemType == "NumberItem" && itemId == 2)
						{
							m_TagLevelUpBonus[n, 1].m_Id = itemId;
							m_TagLevelUpBonus[n, 1].m_ItemType = eItemType.SILVER_COIN;
							m_TagLevelUpBonus[n, 1].m_Number = (int)jsonData[tagLevelUpKey][n]["bonus"][k]["value"];
						}
						else if (itemType == "ConsumeItem")
						{
							m_TagLevelUpBonus[n, 4].m_Id = itemId;
							m_TagLevelUpBonus[n, 4].m_ItemType = eItemType.CONSUME;
							m_TagLevelUpBonus[n, 4].m_Number = (int)jsonData[tagLevelUpKey][n]["bonus"][k]["value"];
						}
						else if (itemType == "EditItem")
						{
							m_TagLevelUpBonus[n, 3].m_Id = itemId;
							m_TagLevelUpBonus[n, 3].m_ItemType = eItemType.EDIT_PARTS;
							m_TagLevelUpBonus[n, 3].m_Number = (int)jsonData[tagLevelUpKey][n]["bonus"][k]["value"];
						}
						else if (itemType == "Technic")
						{
							m_TagLevelUpBonus[n, 2].m_Id = itemId;
							m_TagLevelUpBonus[n, 2].m_ItemType = eItemType.SKILL;
							m_TagLevelUpBonus[n, 2].m_Number = (int)jsonData[tagLevelUpKey][n]["bonus"][k]["value"];
						}
					}
					m_TagLevelUp = true;
					m_TagLevelUpGetFlag = true;
					MonoSingleton<UserData>.instance.MapLevelUpMessage = true;
					needSave = true;
				}
				int param = 3 * m_TagLevelUpNum;
				MonoSingleton<UserData>.instance.AddTagSelectParam(param);
				MonoSingleton<UserData>.instance.Save();
			}
			else
			{
				m_TagLevelUp = false;
			}
		}
		// Each enhance key reads only its first entry. A raised level fills the next discipline
		// slot with the technic id and the gain (before 2, after 4 gives 2). The final flag
		// depends only on how many slots were filled.
		int disciplineCount = 0;
		string enhanceKey = "enhance";
		if (MenuCommon.IsJsonDataContainsKey(jsonData, enhanceKey))
		{
			int enhanceCount = jsonData[enhanceKey].Count;
			if (enhanceCount > 0)
			{
				int beforeLevel = (int)jsonData[enhanceKey][0]["before"]["enhance_level"];
				int afterLevel = (int)jsonData[enhanceKey][0]["after"]["enhance_level"];
				if (beforeLevel < afterLevel)
				{
					m_SkillDisciplineBonus[disciplineCount].m_Id = (int)jsonData[enhanceKey][0]["technic_id"];
					m_SkillDisciplineBonus[disciplineCount].m_ItemType = eItemType.SKILL;
					m_SkillDisciplineBonus[disciplineCount].m_Number = afterLevel - beforeLevel;
					disciplineCount++;
					m_SkillDiscipline = true;
				}
				else
				{
					m_SkillDiscipline = false;
				}
			}
			else
			{
				m_SkillDiscipline = false;
			}
		}
		string tagEnhanceKey = "tag_enhance";
		if (MenuCommon.IsJsonDataContainsKey(jsonData, tagEnhanceKey))
		{
			int enhanceCount = jsonData[tagEnhanceKey].Count;
			if (enhanceCount > 0)
			{
				int beforeLevel = (int)jsonData[tagEnhanceKey][0]["before"]["enhance_level"];
				int afterLevel = (int)jsonData[tagEnhanceKey][0]["after"]["enhance_level"];
				if (beforeLevel < afterLevel)
				{
					m_SkillDisciplineBonus[disciplineCount].m_Id = (int)jsonData[tagEnhanceKey][0]["technic_id"];
					m_SkillDisciplineBonus[disciplineCount].m_ItemType = eItemType.SKILL;
					m_SkillDisciplineBonus[disciplineCount].m_Number = afterLevel - beforeLevel;
					disciplineCount++;
					m_SkillDiscipline = true;
				}
				else
				{
					m_SkillDiscipline = false;
				}
			}
			else
			{
				m_SkillDiscipline = false;
			}
		}
		string twoPlatoonsKey = "two_platoons_enhance";
		if (MenuCommon.IsJsonDataContainsKey(jsonData, twoPlatoonsKey))
		{
			int enhanceCount = jsonData[twoPlatoonsKey].Count;
			if (enhanceCount > 0)
			{
				int beforeLevel = (int)jsonData[twoPlatoonsKey][0]["before"]["enhance_level"];
				int afterLevel = (int)jsonData[twoPlatoonsKey][0]["after"]["enhance_level"];
				if (beforeLevel < afterLevel)
				{
					m_SkillDisciplineBonus[disciplineCount].m_Id = (int)jsonData[twoPlatoonsKey][0]["technic_id"];
					m_SkillDisciplineBonus[disciplineCount].m_ItemType = eItemType.SKILL;
					m_SkillDisciplineBonus[disciplineCount].m_Number = afterLevel - beforeLevel;
					disciplineCount++;
					m_SkillDiscipline = true;
				}
				else
				{
					m_SkillDiscipline = false;
				}
			}
			else
			{
				m_SkillDiscipline = false;
			}
		}
		if (disciplineCount >= 1)
		{
			m_SkillDiscipline = true;
		}
		else
		{
			m_SkillDiscipline = false;
		}
		string dailyBonusKey = "daily_battle_bonus";
		// A present, non-null daily bonus fills its fixed slot with value and add_value, and
		// updates the local item records. Consumables have their held count set to value, edit
		// parts are marked held and new, and skills are either marked held and new or have their
		// counts replaced.
		if (MenuCommon.IsJsonDataContainsKey(jsonData, dailyBonusKey) && jsonData[dailyBonusKey] != null)
		{
			string itemType = (string)jsonData[dailyBonusKey]["item_type"];
			int itemId = (int)jsonData[dailyBonusKey]["item_id"];
			if (itemType == "NumberItem" && itemId == 1)
			{
				m_DailyTagFightBonus[0].m_Id = itemId;
				m_DailyTagFightBonus[0].m_ItemType = eItemType.GOLD_COIN;
				m_DailyTagFightBonus[0].m_Number = (int)jsonData[dailyBonusKey]["value"];
				m_DailyTagFightBonus[0].m_AddCount = (int)jsonData[dailyBonusKey]["add_value"];
			}
			else if (itemType == "NumberItem" && itemId == 2)
			{
				m_DailyTagFightBonus[1].m_Id = itemId;
				m_DailyTagFightBonus[1].m_ItemType = eItemType.SILVER_COIN;
				m_DailyTagFightBonus[1].m_Number = (int)jsonData[dailyBonusKey]["value"];
				m_DailyTagFightBonus[1].m_AddCount = (int)jsonData[dailyBonusKey]["add_value"];
			}
			else if (itemType == "ConsumeItem")
			{
				m_DailyTagFightBonus[4].m_Id = itemId;
				m_DailyTagFightBonus[4].m_ItemType = eItemType.CONSUME;
				m_DailyTagFightBonus[4].m_Number = (int)jsonData[dailyBonusKey]["value"];
				m_DailyTagFightBonus[4].m_AddCount = (int)jsonData[dailyBonusKey]["add_value"];
				MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum(m_DailyTagFightBonus[4].m_Id, m_DailyTagFightBonus[4].m_Number);
			}
			else if (itemType == "EditItem")
			{
				m_DailyTagFightBonus[3].m_Id = itemId;
				m_DailyTagFightBonus[3].m_ItemType = eItemType.EDIT_PARTS;
				m_DailyTagFightBonus[3].m_Number = (int)jsonData[dailyBonusKey]["value"];
				m_DailyTagFightBonus[3].m_AddCount = (int)jsonData[dailyBonusKey]["add_value"];
				EditPartsData editPartsData = MonoSingleton<EditPartsInfo>.instance.GetData(m_DailyTagFightBonus[3].m_Id);
				editPartsData.HaveFlag = true;
				editPartsData.NewFlag = true;
			}
			else if (itemType == "Technic")
			{
				m_DailyTagFightBonus[2].m_Id = itemId;
				m_DailyTagFightBonus[2].m_ItemType = eItemType.SKILL;
				m_DailyTagFightBonus[2].m_Number = (int)jsonData[dailyBonusKey]["value"];
				m_DailyTagFightBonus[2].m_AddCount = (int)jsonData[dailyBonusKey]["add_value"];
				SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_DailyTagFightBonus[2].m_Id);
				if (m_DailyTagFightBonus[2].m_BaseAddCount == 0)
				{
					data.HaveFlag = true;
					data.NewFlag = true;
				}
				else
				{
					data.BaseAddCount = m_DailyTagFightBonus[2].m_BaseAddCount;
					data.AddCount = m_DailyTagFightBonus[2].m_AddCount;
				}
			}
			// Setting the reward flag here means the daily window goes on to the animation and
			// items.
			m_DailyTagFight = true;
			m_DailyTagFightReward = true;
		}
		string championKey = "is_get_champion";
		if (MenuCommon.IsJsonDataContainsKey(jsonData, championKey))
		{
			m_GetChampion = (bool)jsonData[championKey];
		}
		// The single save covers stage-clear and level-up changes. Tag level-ups have already
		// saved.
		if (needSave)
		{
			MonoSingleton<UserData>.instance.Save();
		}
	}

	/// <summary>
	/// Registers an extra-fight outcome for the window shown first in the bonus phases.
	/// </summary>
	public void setExtraFightData(int id, bool success, int prob, int add)
	{
		m_ExtraFight = true;
		m_ExtraFightData.m_Id = id;
		m_ExtraFightData.m_Success = success;
		m_ExtraFightData.m_Prob = prob;
		m_ExtraFightData.m_AddProb = add;
	}

	/// <summary>
	/// Requests the ID0904 lot for this stage and reward type, and clears the slots that the lot
	/// reply will fill.
	/// </summary>
	public void setExtraFightRewardData(int stage, int reward)
	{
		m_ExtraFight = true;
		m_ExtraFightReward = true;
		m_ExtraFightRewardStage = stage;
		m_ExtraFightRewardType = reward;
		for (int i = 0; i < 5; i++)
		{
			m_ExtraFightBonus[i].m_Id = 0;
			m_ExtraFightBonus[i].m_ItemType = eItemType.NULL;
			m_ExtraFightBonus[i].m_Number = 0;
		}
	}

	/// <summary>
	/// Puts the parsed amount into the gold slot as the only extra-fight reward. int.Parse throws
	/// FormatException on non-numeric text.
	/// </summary>
	public void setExtraFightJsonData(string text)
	{
		int value = int.Parse(text);
		m_ExtraFight = true;
		m_ExtraFightReward = true;
		for (int i = 0; i < 5; i++)
		{
			m_ExtraFightBonus[i].m_Id = 0;
			m_ExtraFightBonus[i].m_ItemType = eItemType.NULL;
			m_ExtraFightBonus[i].m_Number = 0;
		}
		for (int j = 0; j < 1; j++)
		{
			m_ExtraFightBonus[j].m_Id = 1;
			m_ExtraFightBonus[j].m_ItemType = eItemType.GOLD_COIN;
			m_ExtraFightBonus[j].m_Number = value;
			Debug.Log((object)("エクストラ報酬表示設定 : type[" + m_ExtraFightBonus[j].m_ItemType + "] id[" + m_ExtraFightBonus[j].m_Id + "] num[" + m_ExtraFightBonus[j].m_Number + "]"));
		}
	}

	/// <summary>
	/// Fills the extra-fight slots from lot_result in the same fixed-slot layout. Consumables are
	/// added to the held count, edit parts are marked held and new, and a skill with
	/// plus_attack_number 0 is marked held and new; otherwise its counts are replaced. An empty lot
	/// clears m_ExtraFightReward, so only the window is shown.
	/// </summary>
	private void jsonToDataExtraFight(string text)
	{
		JsonData jsonData = JsonMapper.ToObject(text);
		if (jsonData["lot_result"].Count > 0)
		{
			for (int i = 0; i < jsonData["lot_result"].Count; i++)
			{
				if ((string)jsonData["lot_result"][i]["item_type"] == "NumberItem" && (int)jsonData["lot_result"][i]["item_id"] == 1)
				{
					m_ExtraFightBonus[0].m_Id = (int)jsonData["lot_result"][i]["item_id"];
					m_ExtraFightBonus[0].m_ItemType = eItemType.GOLD_COIN;
					m_ExtraFightBonus[0].m_Number = (int)jsonData["lot_result"][i]["value"];
				}
				else if ((string)jsonData["lot_result"][i]["item_type"] == "NumberItem" && (int)jsonData["lot_result"][i]["item_id"] == 2)
				{
					m_ExtraFightBonus[1].m_Id = (int)jsonData["lot_result"][i]["item_id"];
					m_ExtraFightBonus[1].m_ItemType = eItemType.SILVER_COIN;
					m_ExtraFightBonus[1].m_Number = (int)jsonData["lot_result"][i]["value"];
				}
				else if ((string)jsonData["lot_result"][i]["item_type"] == "ConsumeItem")
				{
					m_ExtraFightBonus[4].m_Id = (int)jsonData["lot_result"][i]["item_id"];
					m_ExtraFightBonus[4].m_ItemType = eItemType.CONSUME;
					m_ExtraFightBonus[4].m_Number = (int)jsonData["lot_result"][i]["value"];
					MonoSingleton<ConsumeItemInfo>.instance.AddConsumeItemHaveNum(m_ExtraFightBonus[4].m_Id, m_ExtraFightBonus[4].m_Number);
				}
				else if ((string)jsonData["lot_result"][i]["item_type"] == "EditItem")
				{
					m_ExtraFightBonus[3].m_Id = (int)jsonData["lot_result"][i]["item_id"];
					m_ExtraFightBonus[3].m_ItemType = eItemType.EDIT_PARTS;
					m_ExtraFightBonus[3].m_Number = (int)jsonData["lot_result"][i]["value"];
					EditPartsData editPartsData = MonoSingleton<EditPartsInfo>.instance.GetData(m_ExtraFightBonus[3].m_Id);
					editPartsData.HaveFlag = true;
					editPartsData.NewFlag = true;
				}
				else if ((string)jsonData["lot_result"][i]["item_type"] == "Technic")
				{
					m_ExtraFightBonus[2].m_Id = (int)jsonData["lot_result"][i]["item_id"];
					m_ExtraFightBonus[2].m_ItemType = eItemType.SKILL;
					m_ExtraFightBonus[2].m_Number = (int)jsonData["lot_result"][i]["value"];
					m_ExtraFightBonus[2].m_BaseAddCount = (int)jsonData["lot_result"][i]["plus_attack_number"];
					m_ExtraFightBonus[2].m_AddCount = (int)jsonData["lot_result"][i]["item_attack_number"];
					SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_ExtraFightBonus[2].m_Id);
					if (m_ExtraFightBonus[2].m_BaseAddCount == 0)
					{
						data.HaveFlag = true;
						data.NewFlag = true;
					}
					else
					{
						data.BaseAddCount = m_ExtraFightBonus[2].m_BaseAddCount;
						data.AddCount = m_ExtraFightBonus[2].m_AddCount;
					}
				}
			}
			m_ExtraFightReward = true;
		}
		else
		{
			m_ExtraFightReward = false;
		}
	}

	/// <summary>
	/// Success reduces the remaining count by one, so a win with 3 left shows 2. The reward flag
	/// starts false until jsonToData finds a daily bonus.
	/// </summary>
	public void setDailyTagFightData(bool success, int remain)
	{
		m_DailyTagFight = true;
		m_DailyTagFightReward = false;
		m_DailyTagFightData.m_Success = success;
		m_DailyTagFightData.m_RemainBattle = (success ? (remain - 1) : remain);
	}

	/// <summary>
	/// Registers the retry-boss group with a fixed reward of one gold coin in slot 0.
	/// </summary>
	public void setRetryBossData(bool clear, int stage, int retry)
	{
		m_RetryBoss = true;
		m_RetryBossData.m_Clear = clear;
		m_RetryBossData.m_Stage = stage;
		m_RetryBossData.m_Retry = retry;
		for (int i = 0; i < 5; i++)
		{
			m_RetryBossBonus[i].m_Id = 0;
			m_RetryBossBonus[i].m_ItemType = eItemType.NULL;
			m_RetryBossBonus[i].m_Number = 0;
		}
		for (int j = 0; j < 1; j++)
		{
			m_RetryBossBonus[j].m_Id = 1;
			m_RetryBossBonus[j].m_ItemType = eItemType.GOLD_COIN;
			m_RetryBossBonus[j].m_Number = 1;
		}
	}

	/// <summary>
	/// Updates the stage and retry count used by the clear-condition lookup without queuing the
	/// retry-boss group.
	/// </summary>
	public void setRetryBossNowData(int stage, int retry)
	{
		m_RetryBossData.m_Stage = stage;
		m_RetryBossData.m_Retry = retry;
	}

	/// <summary>
	/// A value of 1 makes a won tag boss fight show the clear-condition window and stamp after the
	/// tally.
	/// </summary>
	public void setTagBossStageCond(int cond)
	{
		m_TagBossCond = cond;
	}
}
