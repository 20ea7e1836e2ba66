/*
 * Loads the program's user-facing strings from a serialized text asset into a shared static array
 * and formats entries on request. Init strips tabs and splits the asset into lines. It skips blank
 * lines and lines starting with "//", and fills m_Text only when the number of remaining lines
 * equals eTarget.MAX, so the n-th remaining line becomes the text for enum value n. Each GetText
 * overload indexes m_Text by the enum value, turns "%n" into a newline, then fills "%d", "%f" or
 * "%s" markers from its arguments. Init has to have succeeded before any GetText call, since
 * m_Text starts out null and is static, so one table is shared by every instance.
 */
using UnityEngine;

/// <summary>
/// プログラム内の文字列読み込みマネージャ.
/// </summary>
public class ProgramTextMan : MonoSingleton<ProgramTextMan> {

	//=========================================================================
	// 定数.
	//=========================================================================
	// プログラム使用文字列テーブル.
	public enum eTarget
	{
		/// <summary>
		/// Members take consecutive values from zero in declaration order, and each value is the
		/// position of its string among the valid lines of the text asset. Inserting, removing or
		/// reordering a member here therefore needs the same change in the asset's line order.
		/// </summary>
		COMMON_NAME_APPLICATION					= 0,
		COMMON_NAME_NONE						,
		COMMON_NAME_EXIST						,
		COMMON_NAME_NOT_COMPLETE				,
		COMMON_NAME_COMPLETE					,
		COMMON_NAME_COMPLETED					,
		COMMON_NAME_RECORD						,
		COMMON_NAME_WRESTLER_POINT				,
		COMMON_NAME_POPULAR_POINT				,
		COMMON_NAME_OFFLINE						,
		COMMON_NAME_ONLINE						,
		COMMON_NAME_NJS							,
		COMMON_NAME_NJG							,
		COMMON_NAME_CONSUME_ITEM				,
		COMMON_NAME_EDIT_PARTS					,
		COMMON_NAME_SKILL						,
		COMMON_NAME_PERFORMANCE					,
		COMMON_NAME_VOICE						,
		/// <summary>
		/// GetTextSkillAttribute adds an attack attribute's integer value to this member, so it and
		/// the three members after it must stay adjacent in this order; an attribute value of 2,
		/// for example, resolves to COMMON_NAME_SKILL_FLIP.
		/// </summary>
		COMMON_NAME_SKILL_STRIKE				,
		COMMON_NAME_SKILL_CHOKE					,
		COMMON_NAME_SKILL_FLIP					,
		COMMON_NAME_SKILL_TWO_PLATOONS			,
		COMMON_NAME_SHAPE_JR_HEAVY				,
		COMMON_NAME_SHAPE_HEAVY					,
		COMMON_NAME_SHAPE_SUPER_HEAVY			,
		COMMON_NAME_SHAPE_MACHO					,
		COMMON_NAME_SHAPE_SUMO					,
		COMMON_NAME_STYLE_STRONG				,
		COMMON_NAME_STYLE_SUBMISSION			,
		COMMON_NAME_STYLE_STRIKE				,
		COMMON_NAME_STYLE_POWER					,
		COMMON_NAME_FULL						,
		COMMON_NAME_DETAIL						,
		COMMON_NAME_GACHA_TICKET				,
		COMMON_NAME_SKILL_SELECT				,
		COMMON_NAME_INFORMATION					,
		COMMON_NAME_UNRANKED					,
		COMMON_NAME_FINISH						,
		COMMON_PARAM_SKILL_LEVEL				,
		COMMON_PARAM_SKILL_DAMAGE				,
		COMMON_PARAM_SKILL_DISCIPLINE			,
		COMMON_PARAM_SKILL_USE_COUNT			,
		COMMON_PARAM_SKILL_MISTAKE				,
		COMMON_PARAM_SKILL_LEVEL_WHITE			,
		COMMON_PARAM_SKILL_DAMAGE_WHITE			,
		COMMON_PARAM_SKILL_DISCIPLINE_WHITE		,
		COMMON_PARAM_SKILL_USE_COUNT_WHITE_STRING,
		COMMON_PARAM_SKILL_MISTAKE_WHITE		,
		COMMON_PARAM_SKILL_DISCIPLINE_STRING	,
		COMMON_PARAM_SKILL_USE_COUNT_STRING		,
		COMMON_CONTENT_GET_NJS					,
		COMMON_CONTENT_GET_NJG					,
		COMMON_CONTENT_GET_CONSUME_ITEM			,
		COMMON_CONTENT_GET_EDIT_PARTS			,
		COMMON_CONTENT_GET_SKILL_TWO_PLATOONS	,
		COMMON_CONTENT_GET_SKILL_TWO_PLATOONS_UP_DISCIPLINE	,
		COMMON_CONTENT_GET_SKILL				,
		COMMON_CONTENT_GET_SKILL_UP_USE_COUNT	,
		COMMON_CONTENT_GET_PERFORMANCE			,
		COMMON_CONTENT_GET_VOICE				,
		COMMON_CONTENT_GET_CONSUME_ITEM_SYMPLE	,
		COMMON_CONTENT_GET_AFTER_COUNT			,
		COMMON_MESSAGE_CONDITION_PERFECT		,
		COMMON_MESSAGE_CONDITION_GOOD			,
		COMMON_MESSAGE_CONDITION_LIGHT_GOOD		,
		COMMON_MESSAGE_CONDITION_NORMAL			,
		COMMON_MESSAGE_CONDITION_LIGHT_BAD		,
		COMMON_MESSAGE_CONDITION_BAD			,
		COMMON_MESSAGE_CONDITION_BADEST			,
		COMMON_MESSAGE_CONDITION_NECESSARY_TREATMENT,
		COMMON_MESSAGE_CONDITION_DANGER			,
		COMMON_MESSAGE_CONDITION_DOCTOR_STOP	,
		COMMON_MESSAGE_INJURY_LIGHT				,
		COMMON_MESSAGE_INJURY_NORMAL			,
		COMMON_MESSAGE_INJURY_HARD				,
		COMMON_MESSAGE_LEVEL_UP_RECOVERY_FIGHTING_SPIRIT,
		COMMON_MESSAGE_QUESTION_BUY_NJG			,
		COMMON_EXPLAIN_FINISH_AFTER_NOT_RETURN	,
		BBPP_EXPLAIN_SKILL						,
		IWMC_NAME_PERIOD						,
		IWP_ACHIEVEMENT_STAGE_CLEAR				,
		IWP_ACHIEVEMENT_POPULAR_POINT			,
		IWP_ACHIEVEMENT_ONLINE_BATTLE			,
		IWP_ACHIEVEMENT_DEFAULT					,
		IWR_CHAMPION_CLASS_YOUNG_LION			,
		IWR_CHAMPION_CLASS_JR_HEAVY				,
		IWR_CHAMPION_CLASS_NEVER				,
		IWR_CHAMPION_CLASS_INTERCONTINENTAL		,
		IWR_CHAMPION_CLASS_HEAVY				,
		IWR_CHAMPION_CLASS_YAROUZE_OPENWEIGHT	,
		IWR_CHAMPION_CLASS_YAROUZE_DAILY		,
		IWR_CHAMPION_CLASS_YAROUZE_OPENWEIGHT_TAG,
		/// <summary>
		/// These placeholder members still occupy indices, so the text asset needs a valid line for
		/// each of them or the count check in Init fails.
		/// </summary>
		IWR_CHAMPION_CLASS_DUMMY_0				,
		IWR_CHAMPION_CLASS_DUMMY_1				,
		IWR_CHAMPION_CLASS_DUMMY_2				,
		IWR_RECORD_TOTAL						,
		IWR_FIRST_GENERATION					,
		IWR_AFTER_GENERATION					,
		IWR_TITLE_RESULT_CHAMPION				,
		IWR_TITLE_RESULT_THRONE					,
		IWR_TITLE_RESULT_THRONE_2				,
		IWR_MISSION_PROGRESS					,
		IWR_NOT_ACTIVE_MISSION					,
		MMI_RECOVERY_CONDITION_MASSAGE_1		,
		MMI_RECOVERY_CONDITION_MASSAGE_2		,
		MMI_RECOVERY_CONDITION_MASSAGE_3		,
		MMI_RECOVERY_CONDITION_MASSAGE_4		,
		MMI_RECOVERY_CONDITION_FIGHTING_SPIRIT	,
		MMI_RECOVERY_INJURY_REHABILITATION_1	,
		MMI_RECOVERY_INJURY_REHABILITATION_2	,
		MMI_RECOVERY_INJURY_REHABILITATION_3	,
		MMI_RECOVERY_INJURY_FIGHTING_SPIRIT		,
		MMI_RECOVERY_FIGHTING_SPIRIT_ITEM_1		,
		MMI_RECOVERY_FIGHTING_SPIRIT_ITEM_2		,
		MMI_RECOVERY_FIGHTING_SPIRIT_NJG		,
		MMI_PURCHASE_RECOVERY_FIGHTING_SPIRIT	,
		MMI_MESSAGE_SHORT_FIGHTING_SPIRIT		,
		MMI_MESSAGE_FULL_EVENT_ACTION_POINT		,
		MMI_RECOVERY_EVENT_ACTION_POINT_ITEM_1	,
		MMI_RECOVERY_EVENT_ACTION_POINT_ITEM_2	,
		MMI_RECOVERY_EVENT_ACTION_POINT_NJG		,
		MMI_PURCHASE_RECOVERY_EVENT_ACTION_POINT,
		MMI_MESSAGE_SHORT_EVENT_ACTION_POINT	,
		MMI_QUESTION_CHANGE_WRESTLER_NAME		,
		MMI_QUESTION_CHANGE_TAG_TEAM_NAME		,
		MMI_ORDER_INPUT_WRESTLER_NAME			,
		MMI_ORDER_INPUT_TAG_TEAM_NAME			,
		MMI_MESSAGE_DELETE_DISABLE_CHAR			,
		MMI_REQUEST_WRESTLER_NAME_LENGTH		,
		MMI_REQUEST_TAG_TEAM_NAME_LENGTH		,
		MMI_CONFIRM_CHANGE_WRESTLER_NAME		,
		MMI_CONFIRM_CHANGE_TAG_TEAM_NAME		,
		NIG_MESSAGE_ITEM_GET_MAIL				,
		NIG_MESSAGE_UP_STAMINA					,
		NIG_MESSAGE_UP_FIGHTING_SPIRIT			,
		NIG_MESSAGE_GET_NJG						,
		NIG_MESSAGE_GET_NJS						,
		NIG_MESSAGE_GET_CONSUME_ITEM			,
		NIG_MESSAGE_COMPLETE_ACHIEVEMENT		,
		RGGI_MESSAGE_UP_SKILL_USE_COUNT			,
		RGGI_MESSAGE_UP_SKILL_DISCIPLINE		,
		RGGI_MESSAGE_GET_NJS					,
		RGGI_MESSAGE_GET_NJG					,
		RGGI_MESSAGE_GET_CONSUME_ITEM			,
		RGGI_MESSAGE_GET_EDIT_PARTS				,
		RGGI_MESSAGE_GET_SKILL					,
		RGGI_MESSAGE_GET_SKILL_TWO_PLATOONS		,
		RGGI_MESSAGE_GET_PERFORMANCE			,
		RGGI_MESSAGE_GET_VOICE					,
		RGGI_EXPLAIN_TOUCH_ICON					,
		TBE_QUESTION_ADJUST_PARAM_SET_TO_LOOK_EDIT	,
		TSE_PARAM_SKILL_LEVEL_AND_DAMAGE		,
		TSE_MESSAGE_REGULATION_EXPLAIN			,
		TSE_EXPLAIN_COMP_PRE_TEXT				,
		TSE_EXPLAIN_COMP_POST_TEXT				,
		TSET_MESSAGE_NOT_EQUIP_SKILL			,
		WCR_TEXT_COMPLETE_REWARD				,
		WCR_CONTENT_GET_NJS						,
		WCR_CONTENT_GET_NJG						,
		WCR_MESSAGE_NOT_GET						,
		WCR_MESSAGE_HAVE_ITEM					,
		WCR_MESSAGE_MAX_SKILL_USE_COUNT			,
		WCR_MESSAGE_GET_AFTER_SKILL_USE_COUNT	,
		WCR_MESSAGE_MAX_SKILL_DISCIPLINE		,
		WCR_MESSAGE_GET_AFTER_SKILL_DISCIPLINE	,
		WCB_QUESTION_BUY_EDIT_PARTS				,
		WCB_QUESTION_PURCHASE					,
		WCCS_NAME_WRESTLER_COMP					,
		WCCS_EXPLAIN_COMP						,
		WCI_QUESTION_BUY_ITEM					,
		WCI_QUESTION_USE_ITEM					,
		WCI_QUESTION_USE_ITEM_GACHA_TICKET		,
		WCI_QUESTION_PURCHASE					,
		WCI_QUESTION_HAVE_COUNT_MAX				,
		WCI_QUESTION_HAVE_ALREADY				,
		WCI_NOTICE_NOT_USE_FIGHTING_SPIRIT_MAX	,
		WCI_NOTICE_NOT_USE_STAMINA_MAX			,
		WCI_NOTICE_NOT_USE_GUTS_MAX				,
		WCI_NOTICE_NOT_USE_CONDITION_MAX		,
		WCI_NOTICE_NOT_USE_LASTING_POINT_NECK_MAX,
		WCI_NOTICE_NOT_USE_LASTING_POINT_ARM_MAX,
		WCI_NOTICE_NOT_USE_LASTING_POINT_WAIST_MAX,
		WCI_NOTICE_NOT_USE_LASTING_POINT_LEG_MAX,
		WCI_NOTICE_NOT_USE_NOT_INJURY			,
		WCI_NOTICE_NOT_USE_NOT_COUNT_UP_SKILL	,
		WCI_NOTICE_NOT_USE_FORM_JR_HEAVY_ALREADY,
		WCI_NOTICE_NOT_USE_FORM_HEAVY_ALREADY	,
		WCI_NOTICE_NOT_USE_FORM_SUPER_HEAVY_ALREADY,
		WCI_NOTICE_NOT_USE_FORM_SUMO_ALREADY	,
		WCI_NOTICE_NOT_USE_FORM_MACHO_ALREADY	,
		WCI_NOTICE_NOT_USE_STYLE_STRONG			,
		WCI_NOTICE_NOT_USE_STYLE_SUBMISSION		,
		WCI_NOTICE_NOT_USE_STYLE_POWER			,
		WCI_NOTICE_NOT_USE_STYLE_STRIKE			,
		WCI_NOTICE_NOT_USE_PLAY_GACHA			,
		WCI_NOTICE_NOT_USE_WALL_ALREADY			,
		WCI_NOTICE_NOT_USE_NOT_POWER_UP_SKILL	,
		WCI_NOTICE_NOT_USE_NOT_COUNT_HAVE		,
		WCI_NOTICE_NOT_USE_EVENT_ACTION_POINT_MAX,
		WCI_NOTICE_NOT_USE_ITEM					,
		WCI_NOTICE_HAVE_COUNT_MAX				,
		WCM_QUESTION_BUY_NJS					,
		WCM_QUESTION_BUY_SKILL					,
		WCM_QUESTION_BUY_PERFORMANCE			,
		WCM_QUESTION_BUY_VOICE					,
		WGB_TEXT_DATE							,
		WLBS_CONTENT_GET_CONSUME_ITEM			,
		WLBS_CONTENT_GET_EDIT_PARTS				,
		WLBS_CONTENT_GET_SKILL					,
		WLBS_CONTENT_GET_PERFORMANCE			,
		WLBS_CONTENT_GET_VOICE					,
		WLBS_CONTENT_GET_POST_TEXT				,
		WLBS_CONTENT_STAMP_COUNT_TEXT			,
		WM_MESSAGE_NOT_GET_NJG					,
		WO_EXPLAIN_SETTING_ON_BATTLE_COSTUME	,
		WO_MESSAGE_DELETE_DISABLE_CHAR			,
		WO_NAME_POLICY							,
		WO_MESSAGE_GET_ITEM_2_OVER				,
		WO_MESSAGE_GET_ITEM_1					,
		WO_MESSAGE_GPS_TODAY_ALREADY			,
		WO_TEXT_USER_ID							,
		WO_TEXT_CHANGE_ID						,
		WO_MESSAGE_CONTACT_IS_SEND_USER_ID		,
		WO_MESSAGE_DELETE_CASH_FILE				,
		WO_MESSAGE_FINISH_APPLICATION			,
		WPC_OVER_AVAILABLE_MONEY_MONTH			,
		OPEN_BETA_MESSAGE						,
		WR_DETAIL_RECOVERY_FIGHTING_SPIRIT		,
		WR_QUESTION_RECOVERY_FIGHTING_SPIRIT	,
		WR_DETAIL_MAX_UP_FIGHTING_SPIRIT		,
		WR_QUESTION_MAX_UP_FIGHTING_SPIRIT		,
		WR_PARAMETER_MAX_UP_FIGHTING_SPIRIT		,
		WR_MESSAGE_SHORT_NJG					,
		WR_MESSAGE_FULL_FIGHTIN_SPIRIT			,
		WR_MESSAGE_LIMIT_FIGHTIN_SPIRIT_MAX		,
		WSTB_TEXT_PLEASE_SELECT_UP_PARAM		,
		WSTB_TEXT_ASSIGN_REMAIN_POINT			,
		WSTB_TEXT_SELECT_ITEM_STAMINA_ADD		,
		WSTB_TEXT_SELECT_ITEM_GUTS_ADD			,
		WSTB_TEXT_SELECT_ITEM_SKILL_ADD			,
		WSTB_TEXT_SELECT_ITEM_TWO_PLATOONS_ADD	,
		WSTB_TEXT_SELECT_ITEM_LASTING_NECK_ADD	,
		WSTB_TEXT_SELECT_ITEM_LASTING_ARM_ADD	,
		WSTB_TEXT_SELECT_ITEM_LASTING_WAIST_ADD ,
		WSTB_TEXT_SELECT_ITEM_LASTING_LEG_ADD	,
		WSTB_TEXT_EXPLAIN_SKILL_ADD				,
		WSTB_MESSAGE_FAILED_COMMUNICATION		,
		WSTB_QUESTION_FINISH_SELECT				,
		/// <summary>
		/// This is an ordinary entry with its own text line, not a bound; the bound for the whole
		/// table is MAX.
		/// </summary>
		WSTB_TEXT_MAX							,
		WSI_QUESTION_SELL_ITEM_COUNT			,
		WSI_CONFIRM_SELL_ITEM					,
		WSS_QUESTION_SELL_SKILL_USE_COUNT		,
		WSS_CONFIRM_SELL_SKILL_USE_COUNT		,
		WSCUI_TEXT_HAVE_COUNT					,
		WSCUI_MESSAGE_NOT_UP_SKILL_USE_COUNT	,
		WSDI_MESSAGE_NOT_UP_SKILL_DISCIPLINE	,
		WWO_MESSAGE_PENALTY_00					,
		WWO_MESSAGE_PENALTY_01					,
		WWO_MESSAGE_PENALTY_02					,
		WWO_MESSAGE_PENALTY_03					,
		WWO_MESSAGE_PENALTY_04					,
		WWO_MESSAGE_PENALTY_05					,
		WWO_MESSAGE_WARNING_00					,
		WWO_MESSAGE_WARNING_01					,
		WWO_MESSAGE_WARNING_02					,
		WWO_MESSAGE_WARNING_03					,
		WWO_MESSAGE_WARNING_04					,
		WWO_MESSAGE_WARNING_05					,
		BM_CONFIRM_SAVE_CHANGE					,
		DD_MESSAGE_PLAY_SERVER_MAINTENANCE		,
		DD_MESSAGE_DOWNLOAD_NEW_VERSION_GOOGLE_PLAY,
		DD_MESSAGE_DOWNLOAD_NEW_VERSION_APPLE_STORE,
		GM_QUESTION_PLAY_GACHA_USE_TICKET		,
		GM_CONTENT_CHANGE_COUNT_NJG				,
		GM_CONTENT_CHANGE_COUNT_NJS				,
		GM_QUESTION_PLAY_GACHA					,
		GM_QUESTION_PURCHASE_NJG				,
		GM_QUESTION_PURCHASE_NJS				,
		GM_MESSAGE_WARNING_END_TODAY			,
		GM_MESSAGE_WARNING_GETABLE_ALL_SKILL_USE_COUNT_MAX,
		GM_MESSAGE_WARNING_GETABLE_ALL_SKILL_HAVE,
		GM_MESSAGE_WARNING_GETABLE_ALL_ITEM_HAVE,
		GM_CONTENT_CHANGE_COUNT_TICKET			,
		GM_QUESTION_PLAY_GACHA_RETRY			,
		MM_QUESTION_CHALLENGE_DAILY_CHAMPION	,
		MM_NOTICE_REACH_MAIL					,
		MM_NOTICE_GET_NEW_MISSION				,
		MM_MESSAGE_END_CHALLENGE_DAILY_CHAMPION	,
		MM_MESSAGE_ONLINE_CONNECT_DIFFICULT		,
		MPM_MESSAGE_OPEN_NEW_STAGE				,
		OPEN_BETA_MAP_MESSAGE					,
		MPM_MESSAGE_CONGRATULATIONS_STAGE_CLEAR	,
		MPM_TEXT_TITLE_DAILY					,
		MPM_TEXT_TITLE_REGULAR					,
		MPM_TEXT_TITLE_EXTRA					,
		MPM_TEXT_TITLE_VS_BOSS					,
		MPM_TEXT_TITLE_VS_BOSS_STAGE_06			,
		MPM_TEXT_TITLE_VS_BOSS_STAGE_07			,
		MPM_TEXT_TITLE_VS_BOSS_STAGE_08			,
		MPM_TEXT_TITLE_VS_BOSS_STAGE_09			,
		MPM_TEXT_TITLE_VS_BOSS_STAGE_10			,
		MPM_TEXT_TITLE_VS_BOSS_STAGE_11			,
		MPM_TEXT_TITLE_VS_BOSS_STAGE_12			,
		MPM_TEXT_TITLE_VS_BOSS_STAGE_13			,
		MPM_TEXT_TITLE_VS_BOSS_STAGE_14			,
		MPM_TEXT_EXPLAIN_DAILY_REMAIN_COUNT		,
		MPM_TEXT_EXPLAIN_EXTRA_CLEAR_CONDITON_TITLE,
		MPM_TEXT_EXPLAIN_EXTRA_CLEAR_CONDITON	,
		MPM_TEXT_EXPLAIN_EXTRA_APPEAR_MACHINE_PERCENT,
		MPM_TEXT_EXPLAIN_VS_BOSS_CONDITION_BREAK_PARTS,
		MPM_TEXT_EXPLAIN_VS_BOSS_CONDITION_FORMAT,
		MPMT_MESSAGE_SELECT_PARTNER_SKILL		,
		MPMT_MESSAGE_OPEN_NEW_STAGE				,
		MPMT_MESSAGE_CONGRATULATIONS_STAGE_CLEAR,
		MPMT_TEXT_TITLE_DAILY					,
		MPMT_TEXT_TITLE_REGULAR					,
		MPMT_TEXT_TITLE_VS_BOSS					,
		MPMT_TEXT_TITLE_VS_BOSS_PRACTICE		,
		MPMT_TEXT_EXPLAIN_DAILY_REMAIN_COUNT	,
		MPO_MESSAGE_NOT_CORRECT_ONLINE_CONDITION,
		MPR_MESSAGE_NOT_CORRECT_REGULATION_CONDITION,
		MPR_MESSAGE_NOT_OPEN_EVENT				,
		MPR_MESSAGE_NOT_OPEN					,
		MPR_MESSAGE_NOT_CONDITION_STYLE			,
		MPR_MESSAGE_NOT_CONDITION_SHAPE			,
		MPR_MESSAGE_NOT_CONDITION_SKILL			,
		MPR_MESSAGE_NOT_CONDITION_PERFORMANCE	,
		MPR_MESSAGE_NOT_CONDITION_VOICE			,
		MPR_MESSAGE_NOT_CONDITION_EDIT_PARTS	,
		MPR_MESSAGE_NOT_CONDITION_TOTAL_POWER	,
		MPR_MESSAGE_NOT_CONDITION_DISCIPLINE	,
		MPR_MESSAGE_PLEASE_CHECK				,
		MPS_MESSAGE_NOT_BATTLE_BUY_STAR			,
		MPS_MESSAGE_BUY_NJG						,
		MPS_MESSAGE_NOT_CORRECT_STAR_CONDITION	,
		MS_MESSAGE_GET_MISSION_CARD_REWARD		,
		NJS_MESSAGE_SELECT_SKILL				,
		NJS_NAME_GAME_COUNT						,
		NJS_NAME_GAME_AROUND					,
		NJS_NAME_BIG_MATCH						,
		NJS_CONTENT_GET_POST_TEXT				,
		NJS_RULE_VSBOSS							,
		PC_MESSAGE_NOT_BUY_NJG_MAX				,
		PC_MESSAGE_NOT_BUY_NJS_SHORT_NJG		,
		PC_MESSAGE_FAILED_BUY_NJG				,
		PC_MESSAGE_SUCCESS_BUY_NJG				,
		TG_TEXT_RETRY_CHANGE_FIGHTING_SPIRIT	,
		TG_MESSAGE_CONFIRM_RETRY				,
		TG_TEXT_RETRY_CHANGE_NJG				,
		TG_MESSAGE_LIMIT_SKILL_DISCIPLINE		,
		TG_NAME_TRAINING_SQUAT					,
		TG_NAME_TRAINING_PUSH_UP				,
		TG_NAME_TRAINING_BREAK_FALL				,
		TG_NAME_TRAINING_ROPE_WALK				,
		TG_NAME_TRAINING_BODY_SLUM				,
		WM_MESSAGE_NAME_SIZE_AREA_2_TO_11		,
		WM_MESSAGE_NAME_CONFIRM_DECIDE			,
		WM_MESSAGE_NAME_CONFIRM_MODEL_CHANGE		,
		WM_MESSAGE_NAME_FAILED_MODEL_CHANGE		,
		WMT_MESSAGE_NAME_SIZE_AREA_2_TO_11		,
		WSS_MESSAGE_QUESTION_BUY				,
		B_NAME_NO_USE_COUNT_TARGET_SKILL		,
		B_NAME_NO_USE_COUNT_SKILL				,
		B_MESSAGE_DAILY_CHAMPION_WIN_OVER_TIME	,
		B_MESSAGE_DAILY_CHAMPION_WIN_GET_BELT	,
		B_MESSAGE_DAILY_CHAMPION_LOSE			,
		B_MESSAGE_ONLINE_CUT					,
		B_MESSAGE_ONLINE_FINISH_ENEMY_NOT_INPUT	,
		B_MESSAGE_ONLINE_FINISH_PLAYER_NOT_INPUT,
		B_MESSAGE_ONLINE_FINISH_ENEMY_NOT_SEND_INPUT,
		BR_MESSAGE_GET_ITEM_FOR_MAIL			,
		BR_TEXT_EXTRA_REWARD_GET_PROBABILITY	,
		BR_TEXT_EXTRA_REWARD_GET				,
		BR_TEXT_TAG_DAILY_REMAIN_GET_REWARD		,
		BR_TEXT_TAG_DAILY_FAILED				,
		BR_TEXT_TAG_DAILY_SUCCESS				,
		BR_TEXT_UP_SKILL_DISCIPLINE				,
		BR_TEXT_GAME_AROUND						,
		BR_NAME_ACHIEVEMENT_REPLACE_ONLINE_BEFORE,
		BR_NAME_ACHIEVEMENT_REPLACE_ONLINE_AFTER,
		BR_TEXT_CLEAR_ACHIEVEMENT_COUNT			,
		BR_TEXT_CLEAR_ACHIEVEMENT_POINT			,
		BSC_MESSAGE_QUESTION_PLAY_CONTINUE		,
		VM_TEXT_AGGREGATE						,
		VM_TEXT_CHALLENGER						,
		VM_TEXT_CHAMPION_INTERIM				,
		VM_TEXT_CHAMPION_FOUNDER				,
		VM_TEXT_CHAMPION_NUMBER					,
		VM_MESSAGE_SEARCH_OPPONENT				,
		VM_MESSAGE_NOT_FIND_OPPONENT			,
		VM_MESSAGE_CUT_COMMUNICATION				,
		VM_MESSAGE_FIND_OPPONENT				,
		WC_MESSAGE_GET_INJURY					,
		WC_NAME_INJURY_SMALL					,
		WC_NAME_INJURY_MIDDLE					,
		WC_NAME_INJURY_LARGE					,
		WC_TEXT_POST_GET_INJURY					,
		EFI_TEXT_PRE_CONDITION_BATTLE_REWARD_WRESTLER,
		EFI_TEXT_PRE_CONDITION_NOT_INJURY		,
		EFI_TEXT_PRE_CONDITION_INJURY			,
		EFI_TEXT_PRE_CONDITION_WRESTLER_POINT	,
		EFI_TEXT_PRE_CONDITION_FOR_BATTLE		,
		EFI_TEXT_PRE_CONDITION_FOR_BATTLE_BRACKETS,
		EFI_TEXT_PRE_CONDITION_BRACKETS			,
		EFI_TEXT_PRE_CONDITION_WIN_NOT_USE_REVERSE,
		EFI_TEXT_PRE_CONDITION_WIN_NOT_USE_SPECIAL,
		EFI_TEXT_POST_CONDITION_BATTLE			,
		EFI_TEXT_POST_CONDITION_BATTLE_WIN		,
		EFI_TEXT_POST_CONDITION_GET_OVER		,
		EFI_TEXT_POST_CONDITION_GET_OVER_LOSE	,
		EFI_TEXT_POST_CONDITION_NOT_EQUIP_BATTLE,
		EFI_TEXT_POST_CONDITION_NOT_EQUIP_BATTLE_WIN,
		EFI_TEXT_POST_CONDITION_ONLY_EQUIP_BATTLE,
		EFI_TEXT_POST_CONDITION_ONLY_EQUIP_BATTLE_WIN,
		EFI_TEXT_POST_CONDITION_DAMAGE_SKILL	,
		EFI_TEXT_POST_CONDITION_ATTACK_SKILL	,
		EFI_TEXT_POST_CONDITION_EQUIP_DISCIPLINE_OVER_BATTLE,
		EFI_TEXT_POST_CONDITION_ATTACK_SKILL_BRACKET,
		EFI_TEXT_POST_CONDITION_ATTACK_DAMAGE_OVER	,
		EFI_TEXT_POST_CONDITION_BATTLE_BRACKET	,
		MC_TEXT_GET_ITEM_COUNT					,
		MC_MESSAGE_ITEM_GET_METHOD_ACHIEVEMENT	,
		MC_MESSAGE_ITEM_GET_METHOD_BUY			,
		MC_MESSAGE_ITEM_GET_METHOD_GACHA		,
		MC_MESSAGE_ITEM_GET_METHOD_PRESENT		,
		MC_MESSAGE_ITEM_GET_METHOD_GACHA_CAMPAIGN_NOW,
		MC_MESSAGE_ITEM_GET_METHOD_GACHA_SKILL_NOW,
		MC_MESSAGE_ITEM_GET_METHOD_EVENT		,
		MC_MESSAGE_ITEM_GET_METHOD_GPS			,
		MC_MESSAGE_ITEM_GET_METHOD_CAMPAIGN		,
		MC_MESSAGE_ITEM_GET_METHOD_GACHA_SPECIAL,
		MC_MESSAGE_ITEM_GET_METHOD_EXTRA_FIGHT	,
		MC_MESSAGE_ITEM_GET_METHOD_MISSION		,
		MC_MESSAGE_ITEM_GET_METHOD_GACHA_CAMPAIGN_FUTURE,
		MC_MESSAGE_ITEM_GET_METHOD_GACHA_SKILL_FUTURE,
		MC_MESSAGE_ITEM_GET_METHOD_BUY_SET		,
		NU_MESSAGE_DISABLE_CHANGE_ID			,
		NU_MESSAGE_DISABLE_WORD					,
		NU_MESSAGE_SERVER_MAINTENANCE			,
		NU_MESSAGE_DISCONNECT_USER_CERTIFICATION,
		NU_MESSAGE_COMMUNICATION_ERROR			,
		/// <summary>
		/// MAX is not a text entry: its value equals the number of members above it, and Init
		/// requires the asset's valid line count to match it exactly.
		/// </summary>
		MAX,

		// 旧名(メインメニューのアイテム使用確認). MAX の後なので行番号は変わらない.
		MMI_MESSAGE_ITEM_MASSAGE_1						= MMI_RECOVERY_CONDITION_MASSAGE_1,
		/// <summary>
		/// Each alias equals an earlier member's value, so casting it to int yields the same index
		/// and GetText returns the same line as for the member it names.
		/// </summary>
		MMI_MESSAGE_ITEM_REHABILITATION_1				= MMI_RECOVERY_INJURY_REHABILITATION_1,
		MMI_MESSAGE_ITEM_STAMINA_DRINK_1				= MMI_RECOVERY_FIGHTING_SPIRIT_ITEM_1,
		MMI_MESSAGE_ITEM_EVENT_ACTION_POINT_DRINK_1		= MMI_RECOVERY_EVENT_ACTION_POINT_ITEM_1,
	}

	//=========================================================================
	// 変数(SerializeField).
	//=========================================================================
	// プログラムで使用する文字列データ.
	[SerializeField]
	private TextAsset m_UseText;
	
	//================================================================
	// 変数(static).
	//================================================================
	public static string[] m_Text = null;

	//=========================================================================
	// 関数.
	//=========================================================================
	/// <summary>
	/// 初期化.
	/// </summary>
	public override void Init ()
	{
		// タブを除去して改行で分割.
		string m_checktext = m_UseText.text.Replace("\t", string.Empty);
		// Only '\n' splits lines, so a '\r' from Windows line endings stays at the end of each
		// line and becomes part of the stored text; a line holding only '\r' is not empty and is
		// counted as an entry.
		string[] m_spltText = m_checktext.Split( '\n' );

		// テキスト行数.
		int textMax = m_spltText.Length;

		// 有効なデータ数を計算.
		int linetext = 0;
		// First pass: counts the lines that will become entries, so the total can be checked
		// against the enum before anything is stored.
		for( int i = 0; i < textMax; ++ i )
		{
			// 空行.
			if( m_spltText[i] == string.Empty )
			{
				// Because tabs were removed first, a line made only of tabs is also empty here and
				// skipped.
				continue;
			}
			// コメント.
			if( m_spltText[i][0] == '/' && m_spltText[i][1] == '/' )
			{
				// Only lines whose first two characters are both '/' are treated as comments; a
				// line starting with a single '/' followed by other text counts as an entry.
				continue;
			}
			// Example: an asset with 3 blank lines, 2 comment lines and 300 other lines gives
			// linetext 300.
			++ linetext;
		}

		// 正常なline数か.
		if ((int)ProgramTextMan.eTarget.MAX != linetext) {
			// The message reports the raw line count, the counted entries and the enum size, so
			// the mismatch can be traced in the asset.
			Debug.LogWarning("プログラム内部使用テキストの数が一致しません : text行数[" + textMax + "] 有効行数[" + linetext + "] enum max[" + (int)ProgramTextMan.eTarget.MAX + "]");

			// Returning here leaves m_Text untouched, which is null if no earlier Init succeeded,
			// so GetText calls after a failed load have no table to read.
			return;
		}

		// テキスト読み込み.
		int index = 0;
		// The array length equals eTarget.MAX here, because the check above passed, so every enum
		// value below MAX has a slot.
		m_Text = new string[linetext];
		// Second pass must use exactly the same skip rules as the first; otherwise index would
		// drift from the count and entries would land on the wrong enum value or run past the
		// array.
		for( int i = 0; i < textMax; ++ i )
		{
			// 空行.
			if( m_spltText[i] == string.Empty )
			{
				continue;
			}
			// コメント.
			if( m_spltText[i][0] == '/' && m_spltText[i][1] == '/' )
			{
				continue;
			}

			// テキスト.
			m_Text[index] = m_spltText[i];

			// index advances only for stored lines, so the k-th non-blank, non-comment line is
			// stored at m_Text[k].
			++ index;
		}
	}
	
	//=========================================================================
	/// <summary>
	/// テキスト取得.
	/// </summary>
	/// <param name="target"></param>
	/// <returns></returns>
	public string GetText(eTarget target)
	{
		// The enum value is used directly as the array index. "%n" in the asset stands for a line
		// break, since a real newline would split the entry during Init.
		string chengeText = m_Text[(int)target].Replace("%n", "\n");

		return chengeText;
	}

	//=========================================================================
	/// <summary>
	/// テキスト取得(値を配列で渡す形). Each value goes to the overload of its type: one int, one
	/// string, or an int then a string.
	/// </summary>
	public string GetText(eTarget target, object[] param)
	{
		// Exactly two elements are treated as an int followed by a string; the casts require a
		// boxed int at index 0 and a string or null at index 1.
		if (param.Length == 2) return GetText(target, (int)param[0], (string)param[1]);
		// With any other length only the first element is used: a boxed int goes to the int
		// overload, and any other value is cast to string, which throws InvalidCastException for
		// non-string objects such as a boxed float.
		if (param[0] is int) return GetText(target, (int)param[0]);
		return GetText(target, (string)param[0]);
	}

	//=========================================================================
	/// <summary>
	/// テキスト取得.
	/// </summary>
	/// <param name="target"></param>
	/// <param name="param0"></param>
	/// <returns></returns>
	public string GetText(eTarget target, int param0)
	{
		// Every "%d" in the entry receives the same value; for example "%d/%d" with 5 gives "5/5".
		string chengeText = m_Text[(int)target].Replace("%n", "\n");

		chengeText = chengeText.Replace("%d", param0.ToString());

		return chengeText;
	}

	//=========================================================================
	/// <summary>
	/// テキスト取得.
	/// </summary>
	/// <param name="target"></param>
	/// <param name="param0"></param>
	/// <returns></returns>
	public string GetText(eTarget target, float param0)
	{
		string chengeText = m_Text[(int)target].Replace("%n", "\n");
		
		// float.ToString() without arguments formats with the current culture, so the decimal
		// separator can differ between devices; only "%f" markers are replaced.
		chengeText = chengeText.Replace("%f", param0.ToString());
		
		return chengeText;
	}

	//=========================================================================
	/// <summary>
	/// テキスト取得.
	/// </summary>
	/// <param name="target"></param>
	/// <param name="param0"></param>
	/// <returns></returns>
	public string GetText(eTarget target, string param0)
	{
		string chengeText = m_Text[(int)target].Replace("%n", "\n");

		// All "%s" markers receive param0; a null param0 makes Replace remove them.
		chengeText = chengeText.Replace("%s", param0);

		return chengeText;
	}

	//=========================================================================
	/// <summary>
	/// テキスト取得.
	/// </summary>
	/// <param name="target"></param>
	/// <param name="param0"></param>
	/// <param name="param1"></param>
	/// <returns></returns>
	public string GetText(eTarget target, int param0, int param1)
	{
		string chengeText = m_Text[(int)target].Replace("%n", "\n");
		
		// Both marker positions are found before any insertion, so they refer to the same
		// unmodified string.
		int index_0 = chengeText.IndexOf("%d");
		if (index_0 < 0)
		{
			// With no "%d" the entry is returned with only the "%n" conversion, and both numbers
			// are ignored.
			return chengeText;
		}
		
		// Searching from index_0+2 starts just past the first two-character marker, so the same
		// marker is not found again.
		int index_1 = chengeText.IndexOf("%d", index_0+2);
		if (index_1 < 0)
		{
			// With a single marker only param0 is used and param1 is ignored.
			chengeText = chengeText.Replace("%d", param0.ToString());
			
			return chengeText;
		}

		// The later position is filled first so index_0 is still valid; inserting at index_0 first
		// would shift the second marker. Example: "%d-%d" with 3 and 1 has index_0 0 and index_1
		// 3, giving "%d-1%d" here and then "3%d-1%d".
		chengeText = chengeText.Insert(index_1, param1.ToString());

		chengeText = chengeText.Insert(index_0, param0.ToString());

		// Values were inserted in front of the markers rather than over them, so the markers are
		// stripped here, turning "3%d-1%d" into "3-1"; this also deletes any third "%d" in the
		// entry.
		chengeText = chengeText.Replace("%d", string.Empty);

		return chengeText;
	}
	
	//=========================================================================
	/// <summary>
	/// テキスト取得.
	/// </summary>
	/// <param name="target"></param>
	/// <param name="param0"></param>
	/// <param name="param1"></param>
	/// <returns></returns>
	public string GetText(eTarget target, string param0, string param1)
	{
		string chengeText = m_Text[(int)target].Replace("%n", "\n");
		
		// Same two-marker scheme as the int pair overload, applied to "%s": no marker returns the
		// text unchanged, one marker takes param0 only.
		int index_0 = chengeText.IndexOf("%s");
		if (index_0 < 0)
		{
			return chengeText;
		}
		
		// Searching from index_0+2 skips the first marker so the second occurrence is found.
		int index_1 = chengeText.IndexOf("%s", index_0+2);
		if (index_1 < 0)
		{
			chengeText = chengeText.Replace("%s", param0);
			
			return chengeText;
		}

		// The second value goes in first so index_0 still points at the first marker.
		chengeText = chengeText.Insert(index_1, param1);

		chengeText = chengeText.Insert(index_0, param0);

		// Because stripping happens after insertion, any "%s" contained in param0 or param1 is
		// removed along with the markers.
		chengeText = chengeText.Replace("%s", string.Empty);

		return chengeText;
	}

	//=========================================================================
	/// <summary>
	/// テキスト取得.
	/// </summary>
	/// <param name="target"></param>
	/// <param name="param0"></param>
	/// <param name="param1"></param>
	/// <returns></returns>
	public string GetText(eTarget target, int param0, string param1)
	{
		// Each "%d" gets param0 and then each "%s" gets param1; since "%d" is replaced first, a
		// "%d" inside param1 stays literally in the result.
		string chengeText = m_Text[(int)target].Replace("%n", "\n");
		chengeText = chengeText.Replace("%d", param0.ToString());
		chengeText = chengeText.Replace("%s", param1);

		return chengeText;
	}

	//=========================================================================
	/// <summary>
	/// テキスト取得.
	/// </summary>
	/// <param name="target"></param>
	/// <param name="param0"></param>
	/// <param name="param1"></param>
	/// <returns></returns>
	public string GetText(eTarget target, string param0, int param1)
	{
		string chengeText = m_Text[(int)target].Replace("%n", "\n");
		// Here the string argument fills "%s" and the number fills "%d".
		chengeText = chengeText.Replace("%d", param1.ToString());
		// Because "%d" is handled before the string is inserted, a "%d" inside param0 is left as
		// is.
		chengeText = chengeText.Replace("%s", param0);
		
		return chengeText;
	}

	//=========================================================================
	/// <summary>
	/// テキスト取得.
	/// </summary>
	/// <param name="target"></param>
	/// <param name="param0"></param>
	/// <param name="param1"></param>
	/// <param name="param2"></param>
	/// <returns></returns>
	public string GetText(eTarget target, int param0, int param1, int param2)
	{
		string chengeText = m_Text[(int)target].Replace("%n", "\n");
		
		// Same scheme as the two-int overload, extended to a third marker; fewer markers than
		// values means the trailing values are ignored.
		int index_0 = chengeText.IndexOf("%d");
		if (index_0 < 0)
		{
			return chengeText;
		}
		
		int index_1 = chengeText.IndexOf("%d", index_0+2);
		if (index_1 < 0)
		{
			chengeText = chengeText.Replace("%d", param0.ToString());
			
			return chengeText;
		}

		// A third marker is searched from just past the second one; when it is absent the entry is
		// handled exactly like the two-int overload and param2 is ignored.
		int index_2 = chengeText.IndexOf("%d", index_1+2);
		if (index_2 < 0)
		{
			chengeText = chengeText.Insert(index_1, param1.ToString());
			
			chengeText = chengeText.Insert(index_0, param0.ToString());
			
			chengeText = chengeText.Replace("%d", string.Empty);
			
			return chengeText;
		}

		// Insertions run right to left, third, then second, then first, so each earlier index
		// still points at its marker. Example: "%d:%d:%d" with 1, 2, 3 has markers at 0, 3 and 6
		// and becomes "1%d:2%d:3%d", then "1:2:3" after stripping.
		chengeText = chengeText.Insert(index_2, param2.ToString());
		chengeText = chengeText.Insert(index_1, param1.ToString());
		chengeText = chengeText.Insert(index_0, param0.ToString());
		// This also removes any fourth or later "%d".
		chengeText = chengeText.Replace("%d", string.Empty);

		return chengeText;
	}

	//=========================================================================
	/// <summary>
	/// テキスト取得.
	/// </summary>
	/// <param name="target"></param>
	/// <param name="param0"></param>
	/// <param name="param1"></param>
	/// <param name="param2"></param>
	/// <returns></returns>
	public string GetText(eTarget target, int param0, int param1, string param2)
	{
		string chengeText = m_Text[(int)target].Replace("%n", "\n");

		// The string is substituted before the "%d" positions are found, so the positions refer to
		// the text with param2 already in place; a "%d" inside param2 would be counted as a
		// marker.
		chengeText = chengeText.Replace("%s", param2);
		
		int index_0 = chengeText.IndexOf("%d");
		if (index_0 < 0)
		{
			return chengeText;
		}
		
		int index_1 = chengeText.IndexOf("%d", index_0 + 2);
		if (index_1 < 0)
		{
			// With one marker only param0 fills it and param1 is ignored.
			chengeText = chengeText.Replace("%d", param0.ToString());
			
			return chengeText;
		}
		
		chengeText = chengeText.Insert(index_1, param1.ToString());
		
		chengeText = chengeText.Insert(index_0, param0.ToString());
		
		chengeText = chengeText.Replace("%d", string.Empty);

		return chengeText;
	}

	//=========================================================================
	/// <summary>
	/// テキスト取得.
	/// </summary>
	/// <param name="target"></param>
	/// <param name="param0"></param>
	/// <param name="param1"></param>
	/// <param name="param2"></param>
	/// <returns></returns>
	public string GetText(eTarget target, string param0, int param1, int param2)
	{
		string chengeText = m_Text[(int)target].Replace("%n", "\n");

		// param0 is the string here; it replaces every "%s" before the number markers are located,
		// just as in the int, int, string overload.
		chengeText = chengeText.Replace("%s", param0);
		
		int index_0 = chengeText.IndexOf("%d");
		if (index_0 < 0)
		{
			return chengeText;
		}
		
		int index_1 = chengeText.IndexOf("%d", index_0 + 2);
		if (index_1 < 0)
		{
			// The single-marker case takes param1, the first number, because param0 is the string.
			chengeText = chengeText.Replace("%d", param1.ToString());
			
			return chengeText;
		}
		
		// param2 fills the second marker first, then param1 the first, keeping index_0 valid.
		chengeText = chengeText.Insert(index_1, param2.ToString());
		
		chengeText = chengeText.Insert(index_0, param1.ToString());
		
		chengeText = chengeText.Replace("%d", string.Empty);

		return chengeText;
	}

	//=========================================================================
	/// <summary>
	/// テキスト取得.
	/// </summary>
	/// <param name="attribute"></param>
	/// <returns></returns>
	public string GetTextSkillAttribute(BattleConst.eAttackAttribute attribute)
	{
		// メッセージ取得.
		int textTarget = (int)ProgramTextMan.eTarget.COMMON_NAME_SKILL_STRIKE + (int)attribute;
		// The attribute's integer value is an offset from COMMON_NAME_SKILL_STRIKE: 0 gives that
		// member, 1 COMMON_NAME_SKILL_CHOKE, 3 COMMON_NAME_SKILL_TWO_PLATOONS, and values beyond 3
		// map onto the shape entries that follow.
		string message = GetText((ProgramTextMan.eTarget)textTarget);
		
		return message;
	}
}
