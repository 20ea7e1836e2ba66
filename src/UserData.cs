/*
 * Keeps the player's state in one singleton built from four private bodies. A body saved locally
 * holds settings, tutorial flags, decks and purchase ids, and goes to userdata.dat through LitJson
 * and Encryption. Bodies filled from JSON hold the player, the tag team, the daily champion and
 * opponents. A temp body is rebuilt on every Init. Init either writes a default save or loads and
 * repairs the existing one, then resets all runtime state. SetNetBody and SetNetTagBody unpack
 * option strings into retry-boss and extra-fight arrays, which the Create*Text methods pack back.
 * ApplyFullParam and ApplyTagFullParam combine parts, decks and special-parts data into the temp
 * body's full values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Some members read decks and flags through MonoSingleton&lt;UserData&gt;.instance rather than
/// through this. Examples are ApplyFullParam, ApplyTagFullParam, GetEditPartsIdSelectMode and
/// SetNetBody's UserBuff step. They therefore see the singleton's state.
/// </summary>
public class UserData : MonoSingleton <UserData> {

    /// <summary>
    /// The only state written to disk. MakeSaveData serializes its public fields by name, and
    /// DecodeSaveData reads them back the same way. Renaming a field changes the saved JSON, and a
    /// file written before the rename reads that field back as its default.
    /// </summary>
    private class UserDataBody {
        public string m_UserId;
        public string m_Password;

        public bool m_Sound;

        public bool m_BGM;
        public bool m_SE;
        public bool m_Voice;

        public bool m_Tutorial;
        /// <summary>
        /// Plain counter with no range check here; new saves start it at 0.
        /// </summary>
        public int  m_TutorialStep;
		public bool m_TutorialBattle;
		public bool m_TutorialNoSpirit;
		public bool m_TutorialNormalCondition;
		public bool m_TutorialInjury;
		public bool m_TutorialInjury2;
		public bool m_TutorialLevelUp2;
		public bool m_TutorialLoseDrariren;
		public bool m_TutorialFirstEdit;
        public bool m_TutorialStartDrarirenLv1;
        public bool m_TutorialStartDrarirenAttack400;
		public bool m_TutorialLose3Stage1;
		public bool m_TutorialLose5Stage1Drariren;
		public bool m_TutorialStage9FirstSelect;
        public bool m_TutorialStartTagMode;
        public bool m_TutorialFirstTagMain;
		public bool m_TutorialFirstTagBattle;

        /// <summary>
        /// Stored as an int rather than a bool; new saves start it at 0.
        /// </summary>
        public int  m_AgreePolicy;
        /// <summary>
        /// Another int step counter that new saves start at 0; nothing in this class reads it
        /// except the InitStep property.
        /// </summary>
        public int m_InitStep;

		public int m_LoseStage1DrarirenCount;
		public int m_NewMailNum;

		/// <summary>
		/// These hold the last stage and fight mode for single and tag play. The fight modes are
		/// BattleConst.eFightMode values cast to int, and new saves start at stage 1 in STORY.
		/// </summary>
		public int m_LastStage;
		public int m_LastFightMode;
		public int m_LastTagStage;
		public int m_LastTagFightMode;

		/// <summary>
		/// The last EllaLio stage id, difficulty and clear count are persisted here. The temp
		/// body's ellalio_* fields hold the current session's selection, and Init resets those.
		/// </summary>
		public int m_LastEllaLioStageID;
		public int m_LastEllaLioStageDifficulty;
		public int m_LastEllaLioStageClearCount;

		/// <summary>
		/// Persisted counter exposed as ExtraCount; nothing in this class changes it apart from the
		/// property setter.
		/// </summary>
		public int m_ExtraCount;

		public bool m_MapLevelUpMessage;
		public int m_MapStageClearMessage;

		public int m_SelectTrainerID;

        /// <summary>
        /// A running total that UpdateUsingExpense sets back to 0 when the stored year and month
        /// fall behind the current month. The year and month fields below are that stored month.
        /// </summary>
        public int m_UsingExpense;
		public int m_UsingExpenseYear;
		public int m_UsingExpenseMonth;

        public int m_SelectServer;

        /// <summary>
        /// Starts at 5, while DeckSkillId has room for 10 decks. DeckNum is a count kept apart from
        /// the array's capacity, and no method here ties the two together.
        /// </summary>
        public int DeckNum;
        public int SelectDeck;

        /// <summary>
        /// Flat array of 10 decks with 3 slots each, where entry deck*3+slot holds a skill id. For
        /// example, deck 2 slot 1 is index 7. InitCheckData grows shorter arrays to 30 entries
        /// after a load.
        /// </summary>
        public int[] DeckSkillId;

        public int TagDeckNum;
        /// <summary>
        /// Tag decks use the same 10 × 3 layout, with the deck chosen by TagSkillSetId in
        /// ApplyTagFullParam.
        /// </summary>
        public int[] TagDeckSkillId;

        /// <summary>
        /// Backs the purchase list used by AddPurchase, RemovePurchase, GetPurchaseCount,
        /// GetPurchaseId and PurchaseClear. Because it is a List, one id can appear more than once.
        /// </summary>
        public List<int> MagicNumber;

        /// <summary>
        /// Accumulator behind AddTagSelectParam, ClearTagSelectParam and GetTagSelectParam, saved
        /// with the rest of this body.
        /// </summary>
        public int HogeNumber;
    }

    /// <summary>
    /// One category/ranking pair from a Ranking array. GetRanking and OppositionGetRanking return
    /// the ranking of the first pair whose category matches.
    /// </summary>
    private class RankingData {
        public int category;
        public int ranking;
    }

    /// <summary>
    /// Mirrors the JSON read by SetNetBody and written by GetNetBodyJson, and also holds opponents
    /// through SetOppositionNetBody. LitJson matches keys to these snake_case field names, so each
    /// field must keep its key's exact spelling.
    /// </summary>
    private class UserDataNetBody {
        public string username;
        public string public_code;
        public string nickname;
        public int special_money;
        public int game_money;
        public int level;
        public int stage_number;
        public int stage_boss_count;
        public int stamina_point;
        public int mental_point;
        /// <summary>
        /// Exposed as NeckDamage, ArmDamage, LegDamage and WaistDamage despite the hp names. The
        /// Opposition* getters follow the same naming.
        /// </summary>
        public int neck_hp;
        public int arm_hp;
        public int leg_hp;
        public int waist_hp;
        /// <summary>
        /// Base values: ApplyFullParam adds edit-part bonuses to them to fill the temp body's
        /// *_lasting_full_point fields.
        /// </summary>
        public int neck_lasting_point;
        public int arm_lasting_point;
        public int leg_lasting_point;
        public int waist_lasting_point;
        public int hurt_category;
        public int action_point;
        public int max_action_point;
        public int event_action_point;
        public int max_event_action_point;
        /// <summary>
        /// Time values are kept as plain text and never parsed in this class. The new-save branch
        /// of Init puts the literal text NULL here and in the other string fields. After a load
        /// they stay null until SetNetBody runs.
        /// </summary>
        public string cure_start_at;
        public string event_cure_start_at;
        public int event_burst_point;
        public int max_event_burst_point;
        public string event_burst_start_at;
        public int event_burst_type;
        public int popular_point;
        public int monthly_wrestler_point;
        public int term_wrestler_point;
        public int wrestler_point;
        public int lose;
        public int win;
		public int technic_win;
		public int perfect_win;
		public int comback_win;
        public int vs_lose;
        public int vs_win;
        public int skill1;
        public int skill_count1;
        public int skill_enhance_level1;
        public int skill2;
        public int skill_count2;
        public int skill_enhance_level2;
        public int skill3;
        public int skill_count3;
        public int skill_enhance_level3;
        public int performance;
        public int voice_number;
        public int style;
        public string shape_name;
        public int muscle_category;
        /// <summary>
        /// access_count is exposed as AccessCount. continue_access_count has no accessor here and
        /// is only carried through the JSON.
        /// </summary>
        public int access_count;
        public int continue_access_count;
        public bool is_daily_gacha;
        public int daily_battle_max;
        /// <summary>
        /// GetDailyBattleCount reads this 1-based, where stage 1 is index 0. A null or empty list
        /// reads as 0 for every stage.
        /// </summary>
        public int[] daily_battle_count_list;
        public int wallpaper_number;
        public bool is_dressup;
        public bool is_regist_tag;
        public bool is_self;
		public bool is_vs_warning;
        public bool is_vs_penalty;
        public int wrestler_file_id;
        /// <summary>
        /// Holds champion numbers that GetChampion filters by match mode. The array must be
        /// non-null, and every entry must be 0–8, before GetChampion runs.
        /// </summary>
        public int[] Champion;
        /// <summary>
        /// Searched linearly by GetRanking; it must be non-null when GetRanking is called.
        /// </summary>
        public RankingData[] Ranking;

		/// <summary>
		/// Three packed text slots. option_001 holds the skill-set list from CreateSkillSetText,
		/// option_002 the retry-boss JSON, and option_003 the extra-fight JSON. SetNetBody also
		/// copies them from a nested Option object when the input has one.
		/// </summary>
		public string option_001;
		public string option_002;
		public string option_003;
	}

    /// <summary>
    /// Tag-team counterpart of the net body. SetNetTagBody fills it for the own team and
    /// SetOppositionNetTagBody for an opponent. GetNetTagBodyJson writes it under a UserTag key.
    /// </summary>
    private class UserTagDataNetBody {
        public int id;
        public string nickname;
        public int level;
        public int stage_number;
        public int stage_boss_count;
        public int stamina_point;
        public int mental_point;
        public int neck_hp;
        public int arm_hp;
        public int leg_hp;
        public int waist_hp;
        public int hurt_category;
        public int popular_point;
        public int wrestler_point;
        public int lose;
        public int win;
		public int technic_win;
		public int comback_win;
        public int vs_lose;
        public int vs_win;
        public int skill1;
        public int skill_count1;
        public int skill_enhance_level1;
        public int skill2;
        public int skill_count2;
        public int skill_enhance_level2;
        public int skill3;
        public int skill_count3;
        public int skill_enhance_level3;
        public int performance;
        public int voice_number;
        public int style;
        public string shape_name;
        public int muscle_category;
        /// <summary>
        /// Bonus inputs for derived tag stats. SetNetTagBody multiplies bonus_stamina_point by 10
        /// and adds the guts and lasting bonuses unscaled.
        /// </summary>
        public int bonus_stamina_point;
        public int bonus_guts_point;
        public int bonus_technic_point;
        public int bonus_two_platoons;
        public int bonus_neck_lasting_point;
        public int bonus_arm_lasting_point;
        public int bonus_leg_lasting_point;
        public int bonus_waist_lasting_point;
        /// <summary>
        /// Chooses which tag deck ApplyTagFullParam reads; it must lie in 0–9 because the tag deck
        /// array holds 10 decks.
        /// </summary>
        public int skill_set_id;
        /// <summary>
        /// Exposed as TagTwoPlatoonsSkill, with sort_by_enhance_level exposed as
        /// TagTwoPlatoonsSkillEnhanceLevel, so those properties rely on these field names.
        /// </summary>
        public int sort_by;
        public int sort_by_count;
        public int sort_by_enhance_level;
        /// <summary>
        /// Becomes the last entry of the fixed parts table returned by GetTagEditPartsParamId.
        /// </summary>
        public int package;
        public int wrestler_file_id;
        public bool is_dressup;
        public int[] daily_battle_count_list;


        /// <summary>
        /// Exposed only through the read-only TagOption and TagOption02 properties; nothing in this
        /// class parses them.
        /// </summary>
        public string option;
        public string option_02;
        /// <summary>
        /// Packed like the player's option fields: CreateTagSkillSetText writes option_001 and
        /// CreateTagRetryBossText writes option_002.
        /// </summary>
        public string option_001;
        public string option_002;
        public string option_003;
    }

    /// <summary>
    /// Parsed whole from the JSON given to SetDailyChampionNetBody. Its values also seed
    /// DailyChampionWrestlerInfoData.
    /// </summary>
    private class DailyChampionDataNetBody {
        public int level;
        public bool is_dressup;
        public int performance;
        public int voice_number;
        public int style;
        public int stamina_point;
        public int mental_point;
        public int neck_hp;
        public int arm_hp;
        public int leg_hp;
        public int waist_hp;
        public int neck_lasting_point;
        public int arm_lasting_point;
        public int leg_lasting_point;
        public int waist_lasting_point;
        public string nickname;
        public string shape_name;
        public int hurt_category;
        public int wrestler_file_id;
        public int skill1;
        public int skill_count1;
        public int skill_enhance_level1;
        public int skill2;
        public int skill_count2;
        public int skill_enhance_level2;
        public int skill3;
        public int skill_count3;
        public int skill_enhance_level3;
        /// <summary>
        /// SetDailyChampionNetBody treats option as the appearance edit text and option_02 as the
        /// parameter edit text. It falls back to option when is_dressup is false.
        /// </summary>
        public string option;
        public string option_02;
    }

    /// <summary>
    /// Runtime-only state. Save never writes it, and Init assigns its fields on both branches, so
    /// values set here do not outlast the next Init.
    /// </summary>
    private class UserDataTempBody {
        public int server_version;
        public bool first_information;
        public bool retry_boss;
        public bool online_battle;
        public int champion_belt;
        public int tag_champion_belt;
        public bool training_mode_flag;
        public int training_skill_slot;
        /// <summary>
        /// These hold ApplyFullParam's output, each a base stat from the net body plus the
        /// edit-part bonuses.
        /// </summary>
        public int stamina_full_point;
        public int mental_full_point;
        public int neck_lasting_full_point;
        public int arm_lasting_full_point;
        public int leg_lasting_full_point;
        public int waist_lasting_full_point;
        /// <summary>
        /// Multipliers where 1.0 means no change. ApplyFullParam computes them as a percent divided
        /// by 100.
        /// </summary>
        public float attack_up_rate_full_point;
        public float defense_up_rate_full_point;
        public int[] combination_up_skill_id;
        public int combination_up_skill_num;
        public int combination_up_skill_attack;
        /// <summary>
        /// SetNetTagBody computes the tag stamina, guts and lasting values. ApplyTagFullParam fills
        /// the tag rates and combination fields.
        /// </summary>
        public int tag_stamina_full_point;
        public int tag_guts_full_point;
        public int tag_neck_lasting_full_point;
        public int tag_arm_lasting_full_point;
        public int tag_leg_lasting_full_point;
        public int tag_waist_lasting_full_point;
        public float tag_attack_up_rate_full_point;
        public float tag_defense_up_rate_full_point;
        public int[] tag_combination_up_skill_id;
        public int tag_combination_up_skill_num;
        public int tag_combination_up_skill_attack;
        /// <summary>
        /// These arrays are indexed by eEditPartsType. EditPartsId holds appearance parts, with
        /// EditPartsIdColorNum as their colors. EditPartsParamId holds the parts whose stats
        /// ApplyFullParam adds.
        /// </summary>
        public int[] EditPartsId;
        public int[] EditPartsIdColorNum;
        /// <summary>
        /// These icon arrays are indexed by eEditPartsCategory rather than by part type. The
        /// parameterless SetEditPartsIconId methods fill them through
        /// BattleConst.PartsCategoryToPartsType.
        /// </summary>
        public int[] EditPartsIconId;
        public int[] EditPartsParamId;
        public int[] EditPartsParamIconId;
        /// <summary>
        /// When IsDressup is true, 0 selects the appearance arrays and any other value selects the
        /// param arrays. When IsDressup is false it is ignored.
        /// </summary>
        public int edit_parts_select_mode;
        public int selected_consume_item;
        public int selected_consume_item_num;
        public int selected_skill;
        public int selected_performance;
        public int selected_voice;
        public int selected_parts;
        public int selected_skill_slot;
        public int selected_parts_point;
        public int selected_parts_point_decide;
        public int selected_training_skill;
        /// <summary>
        /// Init sets kind, group and category to -1 but the gacha id to 0.
        /// </summary>
        public int selected_gacha_kind;
        public int selected_gacha_id;
        public int selected_gacha_group;
        public int selected_gacha_category;
        public int selected_tag_front_wrestler;
        public int map_fight_mode;
        public int map_online_class;
        public int tag_map_fight_mode;
        public int tag_map_online_class;
        public int ellalio_stage_id;
        public int ellalio_stage_difficulty;
        public int ellalio_stage_wrestler_id;
        public bool ellalio_stage_purchase_state;
        /// <summary>
        /// Init starts the last raid stamina gauge and max at -1, unlike the other raid values,
        /// which start at 0.
        /// </summary>
        public int last_raid_stamina_gauge;
        public int last_raid_stamina_max;
        public int last_raid_boss_level;
        public int last_raid_burst_state;
        public int last_server_hour;
        public float time_bonus_rate;
        public float up_attack_rate;
        public float item_bonus_rate;
        public int item_bonus_type;
        public int item_bonus_rest;
        public int raid_use_point;
        public int raid_boss_level;
        public int raid_boss_stamina;
        public int raid_boss_battle_count;
        public int raid_boss_power_up_level;
        /// <summary>
        /// Init gives both wrestler data fields a new empty WrestlerInfoData rather than null.
        /// </summary>
        public WrestlerInfoData raid_wrestler_data;
        public int next_raid_boss_stamina_max;
        public WrestlerInfoData ellalio_stage_wrestler_data;
        public int ellalio_stage_boss_belt;
        public bool ellalio_stage_big_match;
        public bool ellalio_stage_played_battle;
        public float challenge_bonus_rate;
        public bool request_vs_warning_message;
        public bool request_get_new_mission_message;
        public bool init_retry_boss;
        /// <summary>
        /// Five entries, one per stage 1–5, reached through clamped accessors such as
        /// GetBossRetryCount. Init fills counts with 1 and progress with 0. The
        /// Analyze*RetryBossText methods overwrite them.
        /// </summary>
        public int[] retry_count;
        public int[] retry_prog;
        public bool tag_init_retry_boss;
        public int[] tag_retry_count;
        public int[] tag_retry_prog;
        /// <summary>
        /// Five-entry extra-fight arrays. Init and AnalyzeExtraFightText both use 0, 0, 0, 2 and
        /// 999 as the per-entry defaults for prob, count, type, challenge id and update hour.
        /// </summary>
        public int[] reward_prob;
        public int[] reward_count;
        public int[] reward_type;
        public int[] challenge_id;
        public int[] update_hour;
        public int wrestler_set_item_sale_type;
        public int wrestler_set_item_remain_time;
    }

    /// <summary>
    /// NULL (-1) means no result is set; both the field initializer and Init start m_BattleResult
    /// there.
    /// </summary>
    public enum eBattleResult {
        WIN,
        LOSE,
		NULL=-1,
    }

    /// <summary>
    /// ONE is an alias of SINGLE, both 0, and MAX is 2. GetChampion grants titles only in SINGLE
    /// and TAG.
    /// </summary>
    public enum eMatch {
        SINGLE,
        TAG,
        MAX,
		NULL=-1,
        ONE = SINGLE,   // 1人(シングル)
    };

    // オンライン対戦の種類.
    public enum eOnlineMatch {
        NORMAL,         // 通常対戦.
        EXHIBITION,     // 公開対戦.
        REGULATION,     // レギュレーション対戦.
        MAX
    };

    // NetworkBattle_Mode の値 (BattleSendData: 0 通常, 1 ポイント・お金なし, 2 イベント).
    public enum NetworkBattleMode
    {
        Normal = 0,
        FreeMatch = 1,
        EventMatch = 2,
    };

    // NetworkMatch_Mode の値 (BattleConst.eNetworkMatchMode の番号).
    public static class eNetworkMatchMode {
        public const int JALVIVIA_MATCH = (int)BattleConst.eNetworkMatchMode.PAIR_MIX;   // タッグ
    }

    // NetworkRegulation_Mode の値 (RaidController.RAID_REG_MODE の番号).
    public static class eNetworkRegulationMode {
        public const int RAIDBOSS = (int)RaidController.RAID_REG_MODE.Boss;   // レイドボス戦
    }

    // JSON text of an object, indented when pretty is true.
    private static string ToJsonText( object obj, bool pretty )
    {
        LitJson.JsonWriter writer = new LitJson.JsonWriter();
        writer.PrettyPrint = pretty;
        // JsonMapper.ToJson writes into the supplied writer, so the PrettyPrint flag set above
        // applies. Public field names become the JSON keys.
        LitJson.JsonMapper.ToJson( obj, writer );
        return writer.ToString();
    }

    /// <summary>
    /// NOT is 0 and MAX is 7, one past STAR.
    /// </summary>
    public enum eRegulation
    {
        NOT,
        NORMAL,
        JANKEN,
        SINGLE,
        RAID,
        G1,
        STAR,
        MAX,
    };

    /// <summary>
    /// Deck loops use SPECIAL_SKILL_SLOT+1 as the slot count, so 2 gives the 3 slots behind the
    /// deck*3+slot layout. A different value would break that layout.
    /// </summary>
    const int SPECIAL_SKILL_SLOT = 2;

    public const int MONEY_KIND_SPECIAL = 1;
	public const int MONEY_KIND_GAME = 2;

    /// <summary>
    /// Init sets this back to false on both branches.
    /// </summary>
    private bool m_UseLogin = false;

	/// <summary>
	/// Assigned only in Init's new-save branch or in DecodeSaveData, so each m_Body accessor needs
	/// Init to have run first.
	/// </summary>
	private UserDataBody	m_Body;
    private BattleConst.eFightMode m_FightMode = BattleConst.eFightMode.DAILY;
    private BattleConst.eFightMode m_LastFinishFightMode = BattleConst.eFightMode.NON;
	private eBattleResult	m_BattleResult = eBattleResult.NULL;

    /// <summary>
    /// Created empty in Init and replaced wholesale by each SetNetBody call.
    /// </summary>
    private UserDataNetBody m_NetBody;

    private UserTagDataNetBody m_NetTagBody;

    private int m_PlayerDailyWrestlerId = 0;
    private int m_EnemyWrestlerId = 0;
    private int m_TagWrestlerId = 0;

    private int m_TagTeamId = 0;

    /// <summary>
    /// SetNetBody reads this to zero the UserBuff bonus in TAG mode, so it must be set before
    /// SetNetBody is called.
    /// </summary>
    private eMatch m_GameMatchMode = eMatch.SINGLE;
    /// <summary>
    /// Chooses the champion-number filter in GetChampion.
    /// </summary>
    private eMatch m_MainMenuMatchMode = eMatch.SINGLE;

    private int m_StageNumber = 0;
    private int m_StageBossIndex = 0;

    private UserDataTempBody m_TempBody;

    private bool m_InitTagWrestler = false;

    // デイリーチャンピオン情報.
    private DailyChampionDataNetBody    m_DailyChampionNetBody;
    /// <summary>
    /// Filled by SetDailyChampionNetBody and reset to empty by Init.
    /// </summary>
    private string m_DailyChampionEditText = string.Empty;
    private string m_DailyChampionParamEditText = string.Empty;
    private WrestlerInfoData m_DailyChampionWrestlerInfoData;

    private int m_DailyChampionNumber = 0;
    private string m_DailyChampionNickName = string.Empty;

    // タッグチーム情報.
    private MenuServerDataMan.TagTeamParam  m_EnemyTagTeamData = null;

    // 対戦相手情報.
    private UserDataNetBody     m_OppositionNetBody = null;
    /// <summary>
    /// OppositionParamEditText sets this from outside. Init resets it with the opponent bodies,
    /// which stay null until SetOppositionNetBody and SetOppositionNetTagBody run.
    /// </summary>
    private string              m_OppositionParamEditText = string.Empty;
    private UserTagDataNetBody  m_OppositionNetTagBody = null;

    /// <summary>
    /// Stores a NetworkBattleMode value as a plain int. The regulation and match modes below hold
    /// numbers from RaidController and BattleConst, as the enum comments above describe.
    /// </summary>
    private int m_NetworkBattle_Mode = 0;
    private int m_NetworkRegulation_Mode = 0;
    private int m_NetworkMatch_Mode = 0;

    private int m_NetworkSeriesEvent_ID = 0;
    private int m_NetworkSeriesEvent_TotalGetStar = 0;
    private int m_NetworkSeriesEvent_NeedUseStar = 0;
    /// <summary>
    /// Starts at 1, while the other series-event values start at 0. Init restores the same values.
    /// </summary>
    private int m_NetworkSeriesEvent_StarUpRate = 1;
    private bool m_DailyChampionStage_Flag = false;

	/// <summary>
	/// Starts at SPECIAL_SKILL_SLOT (2), and Init restores that value.
	/// </summary>
	private int m_SpecialSkill_Slot = SPECIAL_SKILL_SLOT;

	//=============================================================================
	/*!
	 *	@brief  初期化
	 *
	 *	@param	なし
	 *
	 *	@return	なし
	 */
	//=============================================================================
	public override void Init(){
		// Init recreates every JSON-fed and temp body, so repeated calls discard earlier server
		// data as well as runtime state. After the branch below it resets all runtime fields.
		m_NetBody = new UserDataNetBody();
		m_NetTagBody = new UserTagDataNetBody();

		m_TempBody = new UserDataTempBody();

		m_DailyChampionNetBody = new DailyChampionDataNetBody();

		// userdata.dat under the persistent data path picks the branch. Load does no error
		// handling, so a failed read, or a LitJson parse failure, propagates out of Init.
		if( !System.IO.File.Exists(GetUserDataPath()+"userdata.dat") ) {
			m_Body = new UserDataBody();
			// Id and password start as null; DecodeSaveData turns empty strings into null, so both
			// branches use null for an unset value.
			m_Body.m_UserId = null;
			m_Body.m_Password = null;
			m_Body.m_Sound = true;
			m_Body.m_BGM = true;
			m_Body.m_SE = true;
			m_Body.m_Voice = true;
			m_Body.m_Tutorial = false;
            m_Body.m_TutorialStep = 0;
			m_Body.m_TutorialBattle = false;
			m_Body.m_TutorialNoSpirit = false;
			m_Body.m_TutorialNormalCondition = false;
			m_Body.m_TutorialInjury = false;
			m_Body.m_TutorialInjury2 = false;
			m_Body.m_TutorialLevelUp2 = false;
			m_Body.m_TutorialLoseDrariren = false;
			m_Body.m_TutorialFirstEdit = false;
            m_Body.m_TutorialStartDrarirenLv1 = false;
            m_Body.m_TutorialStartDrarirenAttack400 = false;
			m_Body.m_TutorialLose3Stage1 = false;
			m_Body.m_TutorialLose5Stage1Drariren = false;
			m_Body.m_TutorialStage9FirstSelect = false;
            m_Body.m_TutorialStartTagMode = false;
            m_Body.m_TutorialFirstTagMain = false;
			m_Body.m_TutorialFirstTagBattle = false;
			m_Body.m_AgreePolicy = 0;

            m_Body.m_InitStep = 0;

			m_Body.m_LoseStage1DrarirenCount = 0;
			m_Body.m_NewMailNum = 0;

			m_Body.m_LastStage = 1;
			m_Body.m_LastFightMode = (int)BattleConst.eFightMode.STORY;
			m_Body.m_LastTagStage = 1;
			m_Body.m_LastTagFightMode = (int)BattleConst.eFightMode.STORY;

			m_Body.m_LastEllaLioStageID = 0;
			m_Body.m_LastEllaLioStageDifficulty = 0;
			m_Body.m_LastEllaLioStageClearCount = 0;

			m_Body.m_ExtraCount = 0;

			m_Body.m_MapLevelUpMessage = false;
			m_Body.m_MapStageClearMessage = 0;

			m_Body.m_SelectTrainerID = 0;

            m_Body.m_UsingExpense = 0;
			m_Body.m_UsingExpenseYear = 0;
			m_Body.m_UsingExpenseMonth = 0;

            m_Body.m_SelectServer = 0;

            // Five decks counted as usable, while the loop below fills all 10 decks.
            m_Body.DeckNum = 5;
            m_Body.SelectDeck = 0;

            m_Body.DeckSkillId = new int[30];

            int  deck = 0;
            int  slot = 0;

            // Fills every deck with skill ids 1, 2 and 3 in slots 0, 1 and 2, since skillId = 1 +
            // slot. For example, deck 4 gets indices 12, 13 and 14.
            for( deck=0; deck<10; deck++ ) {
                for( slot=0; slot<SPECIAL_SKILL_SLOT+1; slot++ ) {
                    int  skillId = 1 + slot;
                    m_Body.DeckSkillId[deck*3+slot] = skillId;
                }
            }

            m_Body.TagDeckNum = 5;

            m_Body.TagDeckSkillId = new int[30];

            for( deck=0; deck<10; deck++ ) {
                for( slot=0; slot<SPECIAL_SKILL_SLOT+1; slot++ ) {
                    int  skillId = 1 + slot;
                    m_Body.TagDeckSkillId[deck*3+slot] = skillId;
                }
            }

            m_Body.MagicNumber = new List<int>();
            m_Body.HogeNumber = 0;

            // These net defaults exist only on the new-save branch. After Load, m_NetBody keeps
            // the empty object made above, with null strings, null arrays and zeros, until
            // SetNetBody replaces it.
            m_NetBody.username = "NULL";
            m_NetBody.public_code = "NULL";
            m_NetBody.nickname = "NULL";
            m_NetBody.special_money = 0;
            m_NetBody.game_money = 0;
            m_NetBody.level = 1;
            m_NetBody.stage_number = 1;
            m_NetBody.stage_boss_count = 0;
            m_NetBody.stamina_point = 0;
            m_NetBody.mental_point = 0;
            m_NetBody.neck_hp = 0;
            m_NetBody.arm_hp = 0;
            m_NetBody.leg_hp = 0;
            m_NetBody.waist_hp = 0;
            m_NetBody.neck_lasting_point = 0;
            m_NetBody.arm_lasting_point = 0;
            m_NetBody.leg_lasting_point = 0;
            m_NetBody.waist_lasting_point = 0;
            m_NetBody.hurt_category = 0;
            m_NetBody.action_point = 0;
            m_NetBody.max_action_point = 0;
            m_NetBody.event_action_point = 0;
            m_NetBody.max_event_action_point = 0;
            m_NetBody.cure_start_at = "NULL";
            m_NetBody.event_cure_start_at = "NULL";
            m_NetBody.event_burst_point = 0;
            m_NetBody.max_event_burst_point = 0;
            m_NetBody.event_burst_start_at = "NULL";
            m_NetBody.event_burst_type = 0;
            m_NetBody.popular_point = 0;
            m_NetBody.monthly_wrestler_point = 0;
            m_NetBody.term_wrestler_point = 0;
            m_NetBody.wrestler_point = 0;
            m_NetBody.lose = 0;
            m_NetBody.win = 0;
			m_NetBody.technic_win = 0;
			m_NetBody.perfect_win = 0;
			m_NetBody.comback_win = 0;
            m_NetBody.vs_lose = 0;
            m_NetBody.vs_win = 0;
            m_NetBody.skill1 = 0;
            m_NetBody.skill_count1 = 0;
            m_NetBody.skill_enhance_level1 = 0;
            m_NetBody.skill2 = 0;
            m_NetBody.skill_count2 = 0;
            m_NetBody.skill_enhance_level2 = 0;
            m_NetBody.skill3 = 0;
            m_NetBody.skill_count3 = 0;
            m_NetBody.skill_enhance_level3 = 0;
            m_NetBody.performance = 0;
            m_NetBody.voice_number = 0;
            m_NetBody.style = 0;
            m_NetBody.shape_name = "NULL";
            m_NetBody.muscle_category = 0;
            m_NetBody.access_count = 0;
            m_NetBody.continue_access_count = 0;
            m_NetBody.is_daily_gacha = false;
            m_NetBody.daily_battle_max = 0;
            m_NetBody.daily_battle_count_list = null;
            m_NetBody.wallpaper_number = 0;
            m_NetBody.is_dressup = false;
            m_NetBody.is_regist_tag = false;
            m_NetBody.is_self = false;
			m_NetBody.is_vs_warning = false;
            m_NetBody.is_vs_penalty = false;
            m_NetBody.wrestler_file_id = 0;
            // Left null here. GetChampion and GetRanking read these arrays without a null check,
            // so SetNetBody must supply them first.
            m_NetBody.Champion = null;
            m_NetBody.Ranking = null;

			m_NetBody.option_001 = "";
			m_NetBody.option_002 = "";
			m_NetBody.option_003 = "";

            // Tag defaults, set like the player's and likewise only on the new-save branch.
            m_NetTagBody.id = 0;
            m_NetTagBody.nickname = "team";
            m_NetTagBody.level = 0;
            m_NetTagBody.stage_number = 0;
            m_NetTagBody.stage_boss_count = 0;
            m_NetTagBody.stamina_point = 0;
            m_NetTagBody.mental_point = 0;
            m_NetTagBody.neck_hp = 0;
            m_NetTagBody.arm_hp = 0;
            m_NetTagBody.leg_hp = 0;
            m_NetTagBody.waist_hp = 0;
            m_NetTagBody.hurt_category = 0;
            m_NetTagBody.popular_point = 0;
            m_NetTagBody.wrestler_point = 0;
            m_NetTagBody.lose = 0;
            m_NetTagBody.win = 0;
			m_NetTagBody.technic_win = 0;
			m_NetTagBody.comback_win = 0;
            m_NetTagBody.vs_lose = 0;
            m_NetTagBody.vs_win = 0;
            m_NetTagBody.skill1 = 0;
            m_NetTagBody.skill_count1 = 0;
            m_NetTagBody.skill_enhance_level1 = 0;
            m_NetTagBody.skill2 = 0;
            m_NetTagBody.skill_count2 = 0;
            m_NetTagBody.skill_enhance_level2 = 0;
            m_NetTagBody.skill3 = 0;
            m_NetTagBody.skill_count3 = 0;
            m_NetTagBody.skill_enhance_level3 = 0;
            m_NetTagBody.performance = 0;
            m_NetTagBody.voice_number = 0;
            m_NetTagBody.style = 0;
            m_NetTagBody.shape_name = "Jr";
            m_NetTagBody.muscle_category = 0;
            m_NetTagBody.bonus_stamina_point = 0;
            m_NetTagBody.bonus_guts_point = 0;
            m_NetTagBody.bonus_technic_point = 0;
            m_NetTagBody.bonus_two_platoons = 0;
            m_NetTagBody.bonus_neck_lasting_point = 0;
            m_NetTagBody.bonus_arm_lasting_point = 0;
            m_NetTagBody.bonus_leg_lasting_point = 0;
            m_NetTagBody.bonus_waist_lasting_point = 0;
            m_NetTagBody.skill_set_id = 0;
            m_NetTagBody.sort_by = 0;
            m_NetTagBody.sort_by_count = 0;
            m_NetTagBody.sort_by_enhance_level = 0;
            m_NetTagBody.package = 0;
            m_NetTagBody.is_dressup = false;
            m_NetTagBody.wrestler_file_id = 0;
            m_NetTagBody.daily_battle_count_list = null;
            m_NetTagBody.option = "";
            m_NetTagBody.option_02 = "";

			m_NetTagBody.option_001 = "";
			m_NetTagBody.option_002 = "";
			m_NetTagBody.option_003 = "";

            // Daily champion defaults. SetDailyChampionNetBody replaces this object entirely.
            m_DailyChampionNetBody.nickname = "NULL";
            m_DailyChampionNetBody.level = 1;
            m_DailyChampionNetBody.style = 0;
            m_DailyChampionNetBody.stamina_point = 0;
            m_DailyChampionNetBody.mental_point = 0;
            m_DailyChampionNetBody.neck_hp = 0;
            m_DailyChampionNetBody.arm_hp = 0;
            m_DailyChampionNetBody.leg_hp = 0;
            m_DailyChampionNetBody.waist_hp = 0;
            m_DailyChampionNetBody.skill1 = 0;
            m_DailyChampionNetBody.skill_count1 = 0;
            m_DailyChampionNetBody.skill_enhance_level1 = 0;
            m_DailyChampionNetBody.skill2 = 0;
            m_DailyChampionNetBody.skill_count2 = 0;
            m_DailyChampionNetBody.skill_enhance_level2 = 0;
            m_DailyChampionNetBody.skill3 = 0;
            m_DailyChampionNetBody.skill_count3 = 0;
            m_DailyChampionNetBody.skill_enhance_level3 = 0;
            m_DailyChampionNetBody.performance = 0;
            m_DailyChampionNetBody.neck_lasting_point = 0;
            m_DailyChampionNetBody.arm_lasting_point = 0;
            m_DailyChampionNetBody.leg_lasting_point = 0;
            m_DailyChampionNetBody.waist_lasting_point = 0;
            m_DailyChampionNetBody.voice_number = 0;
            m_DailyChampionNetBody.shape_name = string.Empty;
            m_DailyChampionNetBody.wrestler_file_id = 0;
            m_DailyChampionNetBody.hurt_category = 0;
            m_DailyChampionNetBody.is_dressup = false;
            m_DailyChampionNetBody.option = string.Empty;
            m_DailyChampionNetBody.option_02 = string.Empty;

            Debug.Log( "NEW SAVE" );
            // Save writes only m_Body. None of the net, tag or champion defaults above reach the
            // file.
            Save();
		}
		else {
            Debug.Log( "LOAD" );
			Load();
            // Load does not repair the decks itself, so this call brings short or missing deck
            // arrays up to 30 entries.
            InitCheckData();
		}

		m_UseLogin = false;

        // フィールドメンバ.
        m_FightMode = BattleConst.eFightMode.DAILY;
        // Everything from here runs on both branches, resetting the runtime fields to their
        // declared initial values.
        m_LastFinishFightMode = BattleConst.eFightMode.NON;
        m_BattleResult = eBattleResult.NULL;

        m_PlayerDailyWrestlerId = 0;
        m_EnemyWrestlerId = 0;
        m_TagWrestlerId = 0;

        m_TagTeamId = 0;

        m_GameMatchMode = eMatch.SINGLE;
        m_MainMenuMatchMode = eMatch.SINGLE;

        m_StageNumber = 0;
        m_StageBossIndex = 0;

        m_InitTagWrestler = false;

        // デイリーチャンピオン情報.
        m_DailyChampionEditText = string.Empty;
        m_DailyChampionParamEditText = string.Empty;
        m_DailyChampionWrestlerInfoData = null;

        m_DailyChampionNumber = 0;
        m_DailyChampionNickName = string.Empty;

        // タッグチーム情報.
        m_EnemyTagTeamData = null;

        // 対戦相手情報.
        m_OppositionNetBody = null;
        m_OppositionParamEditText = string.Empty;
        m_OppositionNetTagBody = null;

        m_NetworkBattle_Mode = 0;
        m_NetworkRegulation_Mode = 0;
        m_NetworkMatch_Mode = 0;

        m_NetworkSeriesEvent_ID = 0;
        m_NetworkSeriesEvent_TotalGetStar = 0;
        m_NetworkSeriesEvent_NeedUseStar = 0;
        m_NetworkSeriesEvent_StarUpRate = 1;
        m_DailyChampionStage_Flag = false;

        m_SpecialSkill_Slot = SPECIAL_SKILL_SLOT;

        // 一時使用データ.
        {
            // Every temp field is assigned here, so the temp body begins each Init with these
            // values.
            m_TempBody.server_version = 100;
            m_TempBody.first_information = false;
            m_TempBody.retry_boss = false;
            m_TempBody.online_battle = false;
            m_TempBody.champion_belt = 0;
            m_TempBody.tag_champion_belt = 0;
            m_TempBody.training_mode_flag = false;
            m_TempBody.training_skill_slot = 0;
            m_TempBody.stamina_full_point = 0;
            m_TempBody.mental_full_point = 0;
            m_TempBody.neck_lasting_full_point = 0;
            m_TempBody.arm_lasting_full_point = 0;
            m_TempBody.leg_lasting_full_point = 0;
            m_TempBody.waist_lasting_full_point = 0;
            m_TempBody.attack_up_rate_full_point = 1.0f;
            m_TempBody.defense_up_rate_full_point = 1.0f;
            m_TempBody.combination_up_skill_id = null;
            m_TempBody.combination_up_skill_num = 0;
            m_TempBody.combination_up_skill_attack = 0;
            m_TempBody.tag_stamina_full_point = 0;
            m_TempBody.tag_guts_full_point = 0;
            m_TempBody.tag_neck_lasting_full_point = 0;
            m_TempBody.tag_arm_lasting_full_point = 0;
            m_TempBody.tag_leg_lasting_full_point = 0;
            m_TempBody.tag_waist_lasting_full_point = 0;
            m_TempBody.tag_combination_up_skill_id = null;
            m_TempBody.tag_attack_up_rate_full_point = 1.0f;
            m_TempBody.tag_defense_up_rate_full_point = 1.0f;
            m_TempBody.tag_combination_up_skill_num = 0;
            m_TempBody.tag_combination_up_skill_attack = 0;
            // The part arrays get one slot per eEditPartsType, and the icon arrays further down
            // one per eEditPartsCategory. SetEditPartsId and the icon setters index them with
            // those enums.
            m_TempBody.EditPartsId = new int[(int)BattleConst.eEditPartsType.NUM];
            m_TempBody.EditPartsIdColorNum = new int[(int)BattleConst.eEditPartsType.NUM];
            m_TempBody.EditPartsParamId = new int[(int)BattleConst.eEditPartsType.NUM];
            for( int index=0; index<(int)BattleConst.eEditPartsType.NUM; index++ ) {
                m_TempBody.EditPartsId[index] = 0;
                m_TempBody.EditPartsIdColorNum[index] = 0;
                m_TempBody.EditPartsParamId[index] = 0;
            }
            m_TempBody.EditPartsIconId = new int[(int)BattleConst.eEditPartsCategory.NUM];
            m_TempBody.EditPartsParamIconId = new int[(int)BattleConst.eEditPartsCategory.NUM];
            for( int index=0; index<(int)BattleConst.eEditPartsCategory.NUM; index++ ) {
                m_TempBody.EditPartsIconId[index] = 0;
                m_TempBody.EditPartsParamIconId[index] = 0;
            }
            m_TempBody.edit_parts_select_mode = 0;
            m_TempBody.selected_consume_item = 0;
            m_TempBody.selected_consume_item_num = 0;
            m_TempBody.selected_skill = 0;
            m_TempBody.selected_performance = 0;
            m_TempBody.selected_voice = 0;
            m_TempBody.selected_parts = 0;
            m_TempBody.selected_skill_slot = 0;
            m_TempBody.selected_parts_point = 0;
            m_TempBody.selected_parts_point_decide = 0;
            m_TempBody.selected_training_skill = 0;
            m_TempBody.selected_gacha_kind = -1;
            m_TempBody.selected_gacha_id = 0;
            m_TempBody.selected_gacha_group = -1;
            m_TempBody.selected_gacha_category = -1;
            m_TempBody.selected_tag_front_wrestler = 0;
            m_TempBody.map_fight_mode = 0;
            // Both single and tag map online classes start at
            // CommonCharaInfoOnline.eOnlineClass.SECOND.
            m_TempBody.map_online_class = (int)CommonCharaInfoOnline.eOnlineClass.SECOND;
            m_TempBody.tag_map_fight_mode = 0;
            m_TempBody.tag_map_online_class = (int)CommonCharaInfoOnline.eOnlineClass.SECOND;
            m_TempBody.ellalio_stage_id = 0;
            m_TempBody.ellalio_stage_difficulty = 0;
            m_TempBody.ellalio_stage_wrestler_id = 0;
            m_TempBody.ellalio_stage_purchase_state = false;
            // -1 for both raid stamina values, and the burst state starts at
            // EventStaminaState.eBurstState.NONE.
            m_TempBody.last_raid_stamina_gauge = -1;
            m_TempBody.last_raid_stamina_max = -1;
            m_TempBody.last_raid_boss_level = 0;
            m_TempBody.last_raid_burst_state = (int)EventStaminaState.eBurstState.NONE;
            m_TempBody.last_server_hour = 0;
            m_TempBody.time_bonus_rate = 1.0f;
            m_TempBody.up_attack_rate = 1.0f;
            m_TempBody.item_bonus_rate = 1.0f;
            m_TempBody.item_bonus_type = 0;
            m_TempBody.item_bonus_rest = 0;
            m_TempBody.raid_use_point = 0;
            m_TempBody.raid_boss_level = 0;
            m_TempBody.raid_boss_stamina = 0;
            m_TempBody.raid_boss_battle_count = 0;
            m_TempBody.raid_boss_power_up_level = 0;
            m_TempBody.raid_wrestler_data = new WrestlerInfoData();
            m_TempBody.next_raid_boss_stamina_max = 0;
            m_TempBody.ellalio_stage_wrestler_data = new WrestlerInfoData();
            m_TempBody.ellalio_stage_boss_belt = 0;
            m_TempBody.ellalio_stage_big_match = false;
            m_TempBody.ellalio_stage_played_battle = false;
            m_TempBody.challenge_bonus_rate = 1.0f; // 挑戦ボーナス情報.
            m_TempBody.request_vs_warning_message = false;
            m_TempBody.request_get_new_mission_message = false;
            m_TempBody.init_retry_boss = false;
            // Counts start at 1 and progress at 0, the same values the Analyze*RetryBossText
            // methods give a stage that is not yet cleared.
            m_TempBody.retry_count = new int[5];
            m_TempBody.retry_prog = new int[5];
            for( int index=0; index<5; index++ ) {
                m_TempBody.retry_count[index] = 1;
                m_TempBody.retry_prog[index] = 0;
            }
            m_TempBody.tag_init_retry_boss = false;
            m_TempBody.tag_retry_count = new int[5];
            m_TempBody.tag_retry_prog = new int[5];
            for( int index=0; index<5; index++ ) {
                m_TempBody.tag_retry_count[index] = 1;
                m_TempBody.tag_retry_prog[index] = 0;
            }
            m_TempBody.reward_prob = new int[5];
            m_TempBody.reward_count = new int[5];
            m_TempBody.reward_type = new int[5];
            m_TempBody.challenge_id = new int[5];
            m_TempBody.update_hour = new int[5];
            // These per-entry defaults must match the missing-entry defaults in
            // AnalyzeExtraFightText, which leaves these values untouched when option_003 is empty.
            for( int index=0; index<5; index++ ) {
                m_TempBody.reward_prob[index] = 0;
                m_TempBody.reward_count[index] = 0;
                m_TempBody.reward_type[index] = 0;
                m_TempBody.challenge_id[index] = 2;
                m_TempBody.update_hour[index] = 999;
            }
            m_TempBody.wrestler_set_item_sale_type = 0;
            m_TempBody.wrestler_set_item_remain_time = 0;
        }
	}

    /// <summary>
    /// Repairs the deck arrays after a load, and only these two arrays. A null array gets the 1, 2,
    /// 3 defaults. An array shorter than 30 gets the defaults with its saved entries copied over
    /// the same indices. A saved 15-entry array keeps decks 0–4, and decks 5–9 get 1, 2, 3. Arrays
    /// of 30 or more entries are left as they are.
    /// </summary>
    private void InitCheckData() {
        if( m_Body.DeckSkillId == null ) {
            int[] work = new int[30];

            int  deck = 0;
            int  slot = 0;
            for( deck=0; deck<10; deck++ ) {
                for( slot=0; slot<SPECIAL_SKILL_SLOT+1; slot++ ) {
                    int  skillId = 1 + slot;
                    work[deck*3+slot] = skillId;
                }
            }

            m_Body.DeckSkillId = work;
        } else if( m_Body.DeckSkillId.Length < 30 ) {
            int[] work = new int[30];

            int  deck = 0;
            int  slot = 0;
            for( deck=0; deck<10; deck++ ) {
                for( slot=0; slot<SPECIAL_SKILL_SLOT+1; slot++ ) {
                    int  skillId = 1 + slot;
                    work[deck*3+slot] = skillId;
                }
            }

            // Saved values win over defaults at each index they cover.
            for( int index=0; index<m_Body.DeckSkillId.Length; index++ ) {
                work[index] = m_Body.DeckSkillId[index];
            }

            m_Body.DeckSkillId = work;
        }

        if( m_Body.TagDeckSkillId == null ) {
            int[] work = new int[30];

            int  deck = 0;
            int  slot = 0;
            for( deck=0; deck<10; deck++ ) {
                for( slot=0; slot<SPECIAL_SKILL_SLOT+1; slot++ ) {
                    int  skillId = 1 + slot;
                    work[deck*3+slot] = skillId;
                }
            }

            m_Body.TagDeckSkillId = work;
        }
        else if( m_Body.TagDeckSkillId.Length < 30 ) {
            int[] work = new int[30];

            int  deck = 0;
            int  slot = 0;
            for( deck=0; deck<10; deck++ ) {
                for( slot=0; slot<SPECIAL_SKILL_SLOT+1; slot++ ) {
                    int  skillId = 1 + slot;
                    work[deck*3+slot] = skillId;
                }
            }

            for( int index=0; index<m_Body.TagDeckSkillId.Length; index++ ) {
                work[index] = m_Body.TagDeckSkillId[index];
            }

            m_Body.TagDeckSkillId = work;
        }
    }

    /************************************************/
    /*  便利な関数をここから.                       */
    /************************************************/

    // 追加のセーブデータをチェック.
    public bool  InitAddData() {
        // Returns false and changes no state.
        bool  result = false;

        return result;
    }

    // ログイン送信.
    public bool  UseLogin {
        get { return m_UseLogin; }
        set { m_UseLogin = value; }
    }

    public BattleConst.eFightMode FightMode {
        get { return m_FightMode; }
        set { m_FightMode = value; }
    }

    public BattleConst.eFightMode LastFinishFightMode {
        get { return m_LastFinishFightMode; }
        set { m_LastFinishFightMode = value; }
    }

    public eBattleResult BattleResult {
        get { return m_BattleResult; }
        set { m_BattleResult = value; }
    }

    public int  PlayerDailyWrestlerId {
        get { return m_PlayerDailyWrestlerId; }
        set { m_PlayerDailyWrestlerId = value; }
    }

    public int  EnemyWrestlerId {
        get { return m_EnemyWrestlerId; }
        set { m_EnemyWrestlerId = value; }
    }
    public int  TagWrestlerId {
        get { return m_TagWrestlerId; }
        set { m_TagWrestlerId = value; }
    }

    public int  TagTeamId {
        get { return m_TagTeamId; }
        set { m_TagTeamId = value; }
    }

    public eMatch GameMatchMode {
        get { return m_GameMatchMode; }
        set { m_GameMatchMode = value; }
    }

    public eMatch MainMenuMatchMode {
        get { return m_MainMenuMatchMode; }
        set { m_MainMenuMatchMode = value; }
    }

    /// <summary>
    /// Runtime-only stage selection that Init resets. It is separate from StageNumber, which reads
    /// the stage_number field filled from JSON.
    /// </summary>
    public int  NowStageNumber {
        get { return m_StageNumber; }
        set { m_StageNumber = value; }
    }

    public int  NowStageBossIndex {
        get { return m_StageBossIndex; }
        set { m_StageBossIndex = value; }
    }


    public bool  InitTagWrestler {
        get { return m_InitTagWrestler; }
        set { m_InitTagWrestler = value; }
    }

    // オンライン対戦の試合形式.
    public int NetworkBattle_Mode {
        get { return m_NetworkBattle_Mode; }
        set { m_NetworkBattle_Mode = value; }
    }

    // レギュレーション対戦のレギュレーションの種類.
    public int NetworkRegulation_Mode {
        get { return m_NetworkRegulation_Mode; }
        set { m_NetworkRegulation_Mode = value; }
    }

    // オンライン対戦の種類.
    public int NetworkMatch_Mode {
        get { return m_NetworkMatch_Mode; }
        set { m_NetworkMatch_Mode = value; }
    }

    public int  NetworkSeriesEvent_ID {
        get { return m_NetworkSeriesEvent_ID; }
        set { m_NetworkSeriesEvent_ID = value; }
    }

    public int  NetworkSeriesEvent_TotalGetStar {
        get { return m_NetworkSeriesEvent_TotalGetStar; }
        set { m_NetworkSeriesEvent_TotalGetStar = value; }
    }

    public int  NetworkSeriesEvent_NeedUseStar{
        get { return m_NetworkSeriesEvent_NeedUseStar; }
        set { m_NetworkSeriesEvent_NeedUseStar = value; }
    }

    public int  NetworkSeriesEvent_StarUpRate {
        get { return m_NetworkSeriesEvent_StarUpRate; }
        set { m_NetworkSeriesEvent_StarUpRate = value; }
    }

    public bool DailyChampionStage_Flag {
        get { return m_DailyChampionStage_Flag; }
        set { m_DailyChampionStage_Flag = value; }
    }


	/// <summary>
	/// Runtime value that Init resets to 2. Nothing else in this class reads it.
	/// </summary>
	public int SpecialSkill_Slot {
		get { return m_SpecialSkill_Slot; }
		set { m_SpecialSkill_Slot = value; }
	}


    // 一時使用データをここから.
    public int ServerVersion {
        // From here, properties read and write m_TempBody, so their values last only until the
        // next Init.
        get { return m_TempBody.server_version; }
        set { m_TempBody.server_version = value; }
    }

    public bool FirstInformation {
        get { return m_TempBody.first_information; }
        set { m_TempBody.first_information = value; }
    }

    public bool  RetryBoss {
        get { return m_TempBody.retry_boss; }
        set { m_TempBody.retry_boss = value; }
    }

    public bool  OnlineBattle {
        get { return m_TempBody.online_battle; }
        set { m_TempBody.online_battle = value; }
    }

    public int   ChampionBelt {
        get { return m_TempBody.champion_belt; }
        set { m_TempBody.champion_belt = value; }
    }
    public int   TagChampionBelt {
        get { return m_TempBody.tag_champion_belt; }
        set { m_TempBody.tag_champion_belt = value; }
    }

    public bool  TrainingModeFlag {
		get { return m_TempBody.training_mode_flag; }
		set { m_TempBody.training_mode_flag = value; }
    }

    public int   TrainingSkillSlot {
		get { return m_TempBody.training_skill_slot; }
		set { m_TempBody.training_skill_slot = value; }
    }

    public int StaminaFullPoint {
        get { return m_TempBody.stamina_full_point; }
        set { m_TempBody.stamina_full_point = value; }
    }

    public int MentalFullPoint {
        get { return m_TempBody.mental_full_point; }
        set { m_TempBody.mental_full_point = value; }
    }

    public int NeckLastingFullPoint {
        get { return m_TempBody.neck_lasting_full_point; }
        set { m_TempBody.neck_lasting_full_point = value; }
    }

    public int ArmLastingFullPoint {
        get { return m_TempBody.arm_lasting_full_point; }
        set { m_TempBody.arm_lasting_full_point = value; }
    }

    public int LegLastingFullPoint {
        get { return m_TempBody.leg_lasting_full_point; }
        set { m_TempBody.leg_lasting_full_point = value; }
    }

    public int WaistLastingFullPoint {
        get { return m_TempBody.waist_lasting_full_point; }
        set { m_TempBody.waist_lasting_full_point = value; }
    }

    public float AttackUpRateFullPoint {
        get { return m_TempBody.attack_up_rate_full_point; }
        set { m_TempBody.attack_up_rate_full_point = value; }
    }

    public float DefenseUpRateFullPoint {
        get { return m_TempBody.defense_up_rate_full_point; }
        set { m_TempBody.defense_up_rate_full_point = value; }
    }

    public int[] CombinationUpSkillId {
        get { return m_TempBody.combination_up_skill_id; }
        set { m_TempBody.combination_up_skill_id = value; }
    }

    public int CombinationUpSkillNum {
        get { return m_TempBody.combination_up_skill_num; }
        set { m_TempBody.combination_up_skill_num = value; }
    }

    public int CombinationUpSkillAttack {
        get { return m_TempBody.combination_up_skill_attack; }
        set { m_TempBody.combination_up_skill_attack = value; }
    }

    public int TagStaminaFullPoint {
        get { return m_TempBody.tag_stamina_full_point; }
        set { m_TempBody.tag_stamina_full_point = value; }
    }

    public int TagGutsFullPoint {
        get { return m_TempBody.tag_guts_full_point; }
        set { m_TempBody.tag_guts_full_point = value; }
    }

    public int TagNeckLastingFullPoint {
        get { return m_TempBody.tag_neck_lasting_full_point; }
        set { m_TempBody.tag_neck_lasting_full_point = value; }
    }

    public int TagArmLastingFullPoint {
        get { return m_TempBody.tag_arm_lasting_full_point; }
        set { m_TempBody.tag_arm_lasting_full_point = value; }
    }

    public int TagLegLastingFullPoint {
        get { return m_TempBody.tag_leg_lasting_full_point; }
        set { m_TempBody.tag_leg_lasting_full_point = value; }
    }

    public int TagWaistLastingFullPoint {
        get { return m_TempBody.tag_waist_lasting_full_point; }
        set { m_TempBody.tag_waist_lasting_full_point = value; }
    }

    public float TagAttackUpRateFullPoint {
        get { return m_TempBody.tag_attack_up_rate_full_point; }
        set { m_TempBody.tag_attack_up_rate_full_point = value; }
    }

    public float TagDefenseUpRateFullPoint {
        get { return m_TempBody.tag_defense_up_rate_full_point; }
        set { m_TempBody.tag_defense_up_rate_full_point = value; }
    }

    public int[] TagCombinationUpSkillId {
        get { return m_TempBody.tag_combination_up_skill_id; }
        set { m_TempBody.tag_combination_up_skill_id = value; }
    }

    public int TagCombinationUpSkillNum {
        get { return m_TempBody.tag_combination_up_skill_num; }
        set { m_TempBody.tag_combination_up_skill_num = value; }
    }

    public int TagCombinationUpSkillAttack {
        get { return m_TempBody.tag_combination_up_skill_attack; }
        set { m_TempBody.tag_combination_up_skill_attack = value; }
    }

    public int SelectedConsumeItem {
        get { return m_TempBody.selected_consume_item; }
        set { m_TempBody.selected_consume_item = value; }
    }

    public int SelectedConsumeItemNum {
        get { return m_TempBody.selected_consume_item_num; }
        set { m_TempBody.selected_consume_item_num = value; }
    }

    public int SelectedSkill {
        get { return m_TempBody.selected_skill; }
        set { m_TempBody.selected_skill = value; }
    }

    public int SelectedPerformance {
        get { return m_TempBody.selected_performance; }
        set { m_TempBody.selected_performance = value; }
    }

    public int SelectedVoice {
        get { return m_TempBody.selected_voice; }
        set { m_TempBody.selected_voice = value; }
    }

    public int SelectedParts {
        get { return m_TempBody.selected_parts; }
        set { m_TempBody.selected_parts = value; }
    }

    public int SelectedSkillSlot {
        get { return m_TempBody.selected_skill_slot; }
        set { m_TempBody.selected_skill_slot = value; }
    }

    public int SelectedPartsPoint {
        get { return m_TempBody.selected_parts_point; }
        set { m_TempBody.selected_parts_point = value; }
    }

    public int SelectedPartsPointDecide {
        get { return m_TempBody.selected_parts_point_decide; }
        set { m_TempBody.selected_parts_point_decide = value; }
    }

    public int SelectedTrainingSkill {
        get { return m_TempBody.selected_training_skill; }
        set { m_TempBody.selected_training_skill = value; }
    }

    public int SelectedGachaKind {
        get { return m_TempBody.selected_gacha_kind; }
        set { m_TempBody.selected_gacha_kind = value; }
    }

    public int SelectedGachaID {
        get { return m_TempBody.selected_gacha_id; }
        set { m_TempBody.selected_gacha_id = value; }
    }

    public int SelectedGachaGroup {
        get { return m_TempBody.selected_gacha_group; }
        set { m_TempBody.selected_gacha_group = value; }
    }

    public int SelectedGachaCategory {
        get { return m_TempBody.selected_gacha_category; }
        set { m_TempBody.selected_gacha_category = value; }
    }

    public int SelectedTagFrontWrestler {
        get { return m_TempBody.selected_tag_front_wrestler; }
        set { m_TempBody.selected_tag_front_wrestler = value; }
    }

    public int MapFightMode {
        get { return m_TempBody.map_fight_mode; }
        set { m_TempBody.map_fight_mode = value; }
    }

    public int MapOnlineClass {
        get { return m_TempBody.map_online_class; }
        set { m_TempBody.map_online_class = value; }
    }

    public int TagMapFightMode {
        get { return m_TempBody.tag_map_fight_mode; }
        set { m_TempBody.tag_map_fight_mode = value; }
    }

    public int TagMapOnlineClass {
        get { return m_TempBody.tag_map_online_class; }
        set { m_TempBody.tag_map_online_class = value; }
    }

    public int EllaLioStageID {
        get { return m_TempBody.ellalio_stage_id; }
        set { m_TempBody.ellalio_stage_id = value; }
    }

    public int EllaLioStageDifficulty {
        get { return m_TempBody.ellalio_stage_difficulty; }
        set { m_TempBody.ellalio_stage_difficulty = value; }
    }

    public int EllaLioStageWrestlerID {
        get { return m_TempBody.ellalio_stage_wrestler_id; }
        set { m_TempBody.ellalio_stage_wrestler_id = value; }
    }

    public bool EllaLioStagePurchaseState {
        get { return m_TempBody.ellalio_stage_purchase_state; }
        set { m_TempBody.ellalio_stage_purchase_state = value; }
    }

    /// <summary>
    /// Reads -1 until something sets it, since Init starts both last-raid stamina values there.
    /// </summary>
    public int LastRaidStaminaGauge {
        get { return m_TempBody.last_raid_stamina_gauge; }
        set { m_TempBody.last_raid_stamina_gauge = value; }
    }

    public int LastRaidStaminaMax {
        get { return m_TempBody.last_raid_stamina_max; }
        set { m_TempBody.last_raid_stamina_max = value; }
    }

    public int LastRaidBossLevel {
        get { return m_TempBody.last_raid_boss_level; }
        set { m_TempBody.last_raid_boss_level = value; }
    }

    public int LastRaidBurstState {
        get { return m_TempBody.last_raid_burst_state; }
        set { m_TempBody.last_raid_burst_state = value; }
    }

    public int LastServerHour {
        get { return m_TempBody.last_server_hour; }
        set { m_TempBody.last_server_hour = value; }
    }

    public float TimeBonusRate {
        get { return m_TempBody.time_bonus_rate; }
        set { m_TempBody.time_bonus_rate = value; }
    }

    public float UpAttackRate {
        get { return m_TempBody.up_attack_rate; }
        set { m_TempBody.up_attack_rate = value; }
    }

    public float ItemBonusRate {
        get { return m_TempBody.item_bonus_rate; }
        set { m_TempBody.item_bonus_rate = value; }
    }

    public int ItemBonusType {
        get { return m_TempBody.item_bonus_type; }
        set { m_TempBody.item_bonus_type = value; }
    }

    public int ItemBonusRest {
        get { return m_TempBody.item_bonus_rest; }
        set { m_TempBody.item_bonus_rest = value; }
    }

    public int RaidUsePoint {
        get { return m_TempBody.raid_use_point; }
        set { m_TempBody.raid_use_point = value; }
    }

    public int RaidBossLevel {
        get { return m_TempBody.raid_boss_level; }
        set { m_TempBody.raid_boss_level = value; }
    }

    public int RaidBossStamina {
        get { return m_TempBody.raid_boss_stamina; }
        set { m_TempBody.raid_boss_stamina = value; }
    }

    public int RaidBossBattleCount {
        get { return m_TempBody.raid_boss_battle_count; }
        set { m_TempBody.raid_boss_battle_count = value; }
    }

    public int RaidBossPowerUpLevel {
        get { return m_TempBody.raid_boss_power_up_level; }
        set { m_TempBody.raid_boss_power_up_level = value; }
    }

    /// <summary>
    /// Hands out the stored WrestlerInfoData reference, so changes the caller makes to it show up
    /// here.
    /// </summary>
    public WrestlerInfoData RaidWrestlerData {
        get { return m_TempBody.raid_wrestler_data; }
        set { m_TempBody.raid_wrestler_data = value; }
    }

    public int NextRaidBossStaminaMax {
        get { return m_TempBody.next_raid_boss_stamina_max; }
        set { m_TempBody.next_raid_boss_stamina_max = value; }
    }

    public WrestlerInfoData EllaLioStageWrestlerData {
        get { return m_TempBody.ellalio_stage_wrestler_data; }
        set { m_TempBody.ellalio_stage_wrestler_data = value; }
    }

    public int EllaLioStageBossBelt {
        get { return m_TempBody.ellalio_stage_boss_belt; }
        set { m_TempBody.ellalio_stage_boss_belt = value; }
    }

    public bool EllaLioStageBigMatch {
        get { return m_TempBody.ellalio_stage_big_match; }
        set { m_TempBody.ellalio_stage_big_match = value; }
    }

    public bool EllaLioStagePlayedBattle {
        get { return m_TempBody.ellalio_stage_played_battle; }
        set { m_TempBody.ellalio_stage_played_battle = value; }
    }

    public float ChallengeBonusRate {
        get { return m_TempBody.challenge_bonus_rate; }
        set { m_TempBody.challenge_bonus_rate = value; }
    }

    public bool RequestVsWarningMessage {
        get { return m_TempBody.request_vs_warning_message; }
        set { m_TempBody.request_vs_warning_message = value; }
    }

    public bool RequestGetNewMissionMessage {
        get { return m_TempBody.request_get_new_mission_message; }
        set { m_TempBody.request_get_new_mission_message = value; }
    }

    public bool  InitRetryBoss {
        get { return m_TempBody.init_retry_boss; }
        set { m_TempBody.init_retry_boss = value; }
    }
    /// <summary>
    /// Stage is 1-based and maps to index stage-1. Stage 0 or a negative stage clamps to index 0.
    /// Stage 6 or higher clamps to the 5-entry array's last entry (stage 5's).
    /// </summary>
    public void  SetBossRetryCount( int stage, int count ) {
        // Worked example: stage 3 gives Math.Min(3, 5) - 1 = 2, and stage 9 gives Math.Min(9, 5) -
        // 1 = 4.
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.retry_count.Length) - 1;
        m_TempBody.retry_count[stage] = count;
    }
    /// <summary>
    /// Shares the setter's clamp, so a count set for stage 8 reads back for stage 5 and for any
    /// stage above 5.
    /// </summary>
    public int  GetBossRetryCount( int stage ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.retry_count.Length) - 1;
        return m_TempBody.retry_count[stage];
    }
    /// <summary>
    /// Progress entries use the same clamp and the same 5-entry layout as the counts.
    /// </summary>
    public void  SetBossRetryProg( int stage, int prog ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.retry_prog.Length) - 1;
        m_TempBody.retry_prog[stage] = prog;
    }
    public int  GetBossRetryProg( int stage ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.retry_prog.Length) - 1;
        return m_TempBody.retry_prog[stage];
    }

    /// <summary>
    /// Tag flag set by AnalyzeTagRetryBossText, separate from InitRetryBoss.
    /// </summary>
    public bool  TagInitRetryBoss {
        get { return m_TempBody.tag_init_retry_boss; }
        set { m_TempBody.tag_init_retry_boss = value; }
    }
    /// <summary>
    /// The tag accessors apply the same clamp to the separate tag arrays.
    /// </summary>
    public void  SetTagBossRetryCount( int stage, int count ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.tag_retry_count.Length) - 1;
        m_TempBody.tag_retry_count[stage] = count;
    }
    public int  GetTagBossRetryCount( int stage ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.tag_retry_count.Length) - 1;
        return m_TempBody.tag_retry_count[stage];
    }
    public void  SetTagBossRetryProg( int stage, int prog ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.tag_retry_prog.Length) - 1;
        m_TempBody.tag_retry_prog[stage] = prog;
    }
    public int  GetTagBossRetryProg( int stage ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.tag_retry_prog.Length) - 1;
        return m_TempBody.tag_retry_prog[stage];
    }
    /// <summary>
    /// The bonus-fight accessors below use the same 1-based stage index and clamps (stage 6 or higher uses stage 5's entry).
    /// </summary>
    public void  SetExtraRewardProb( int stage, int prob ) {
        // Example: stage -2 and stage 0 both write index 0, the same slot as stage 1.
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.reward_prob.Length) - 1;
        m_TempBody.reward_prob[stage] = prob;
    }
    public int  GetExtraRewardProb( int stage ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.reward_prob.Length) - 1;
        return m_TempBody.reward_prob[stage];
    }
    public void  SetExtraRewardCount( int stage, int count ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.reward_count.Length) - 1;
        m_TempBody.reward_count[stage] = count;
    }
    public int  GetExtraRewardCount( int stage ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.reward_count.Length) - 1;
        return m_TempBody.reward_count[stage];
    }
    public void  SetExtraRewardType( int stage, int type ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.reward_type.Length) - 1;
        m_TempBody.reward_type[stage] = type;
    }
    public int  GetExtraRewardType( int stage ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.reward_type.Length) - 1;
        return m_TempBody.reward_type[stage];
    }
    public void  SetExtraChallengeID( int stage, int id ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.challenge_id.Length) - 1;
        m_TempBody.challenge_id[stage] = id;
    }
    public int  GetExtraChallengeID( int stage ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.challenge_id.Length) - 1;
        return m_TempBody.challenge_id[stage];
    }
    /// <summary>
    /// The count parameter is stored as the update hour for the clamped stage.
    /// </summary>
    public void  SetExtraUpdateHour( int stage, int count ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.update_hour.Length) - 1;
        m_TempBody.update_hour[stage] = count;
    }
    public int  GetExtraUpdateHour( int stage ) {
        stage = (stage <= 0) ? 0 : Math.Min(stage, m_TempBody.update_hour.Length) - 1;
        return m_TempBody.update_hour[stage];
    }

    public int  WrestlerSetItemSaleType {
        get { return m_TempBody.wrestler_set_item_sale_type; }
        set { m_TempBody.wrestler_set_item_sale_type = value; }
    }
    public int  WrestlerSetItemRemainTime {
        get { return m_TempBody.wrestler_set_item_remain_time; }
        set { m_TempBody.wrestler_set_item_remain_time = value; }
    }

    /// <summary>
    /// Recomputes the temp body's full stats, attack and defense rates, and combination skills. It
    /// uses the param parts, the selected deck, and the net body's performance and voice. A
    /// skillSlot from 0 to 2 with a positive skillID uses that skill in place of the deck's slot,
    /// and the deck itself is left unchanged. The defaults (-1, 0) use the deck as it is. m_NetBody
    /// must already hold the base stats.
    /// </summary>
    public void  ApplyFullParam( int skillSlot = -1, int skillID = 0 )
    {
        // paramAdd order is stamina, mental, neck, arm, waist, leg. Note waist at 4 and leg at 5,
        // and the final writes use the same order.
        int paramNum = 6;
        int[] paramAdd = new int[paramNum];
        for( int paramIndex=0; paramIndex<paramNum; paramIndex++ ) {
            paramAdd[paramIndex] = 0;
        }
        // Percent bases where 100 means ×1.0. Special-parts m_Attack and m_Defense add percentage
        // points to them.
        int  skillAttack = 100;
        int  skillDefense = 100;
        int  skillIdMax = SkillInfo.instance.GetDataMax();
        // Scratch buffer sized to the skill table. The multi lookup's m_SkillNum must not exceed
        // this size.
        int[] skillId = new int[skillIdMax];
        int  skillIdNum = 0;
        int  skillAttackNum = 0;

        // A TIGHTS param part replaces the per-part sum. When one is set, only its stat and
        // special bonuses count. Otherwise every other part type is summed and TIGHTS is skipped.
        int  setPartsId = m_TempBody.EditPartsParamId[(int)BattleConst.eEditPartsType.TIGHTS];
        if( setPartsId > 0 ) {
            EditPartsData  data = EditPartsInfo.instance.GetData( setPartsId );
            if( data != null ) {
                paramAdd[0] += data.AddStamina;
                paramAdd[1] += data.AddMental;
                paramAdd[2] += data.AddNeckHp;
                paramAdd[3] += data.AddArmHp;
                paramAdd[4] += data.AddWaistHp;
                paramAdd[5] += data.AddLegHp;
            }

            // 特殊パーツ情報があった場合.
            {
                // Special-parts data adds to the attack and defense percents and does not change
                // paramAdd.
                SpecialPartsData  spData = RegulationBattleInfo.instance.GetSpecialPartsData( MenuServerDataMan.eItemKind.EDIT_PARTS, setPartsId );
                if( spData != null ) {
                    skillAttack += spData.m_Attack;
                    skillDefense += spData.m_Defense;
                }
            }
        } else {
            // ボーナス情報の取得.
            for( int partsTypeIndex=0; partsTypeIndex<(int)BattleConst.eEditPartsType.NUM; partsTypeIndex++ ) {
                if( partsTypeIndex == (int)BattleConst.eEditPartsType.TIGHTS ) {
                    continue;
                }
                int  partsId = m_TempBody.EditPartsParamId[partsTypeIndex];
                // Ids below 1 skip the stat lookup, but the special-parts lookup below still runs
                // with that id.
                EditPartsData  data = (partsId >= 1) ? EditPartsInfo.instance.GetData( partsId ) : null;
                if( data != null ) {
                    paramAdd[0] += data.AddStamina;
                    paramAdd[1] += data.AddMental;
                    paramAdd[2] += data.AddNeckHp;
                    paramAdd[3] += data.AddArmHp;
                    paramAdd[4] += data.AddWaistHp;
                    paramAdd[5] += data.AddLegHp;
                }

                // 特殊パーツ情報があった場合.
                {
                    SpecialPartsData  spData = RegulationBattleInfo.instance.GetSpecialPartsData( MenuServerDataMan.eItemKind.EDIT_PARTS, partsId );
                    if( spData != null ) {
                        skillAttack += spData.m_Attack;
                        skillDefense += spData.m_Defense;
                    }
                }
            }
        }

        // The deck comes from the saved SelectDeck. It must be 0–9 so that GetDeckSkillId stays
        // inside the 30-entry array.
        int  deck = MonoSingleton<UserData>.instance.SelectDeck;

        int  skillIdSlot0 = MonoSingleton<UserData>.instance.GetDeckSkillId( deck, 0 );
        int  skillIdSlot1 = MonoSingleton<UserData>.instance.GetDeckSkillId( deck, 1 );
        int  skillIdSlot2 = MonoSingleton<UserData>.instance.GetDeckSkillId( deck, 2 );
        // Only slots 0–2 can be overridden, and only when skillID > 0. A skillSlot of -1 or 3, or
        // a skillID of 0, leaves the deck's skills as they are.
        if( skillID > 0 ) {
            if( skillSlot == 0 ) {
                skillIdSlot0 = skillID;
            } else if( skillSlot == 1 ) {
                skillIdSlot1 = skillID;
            } else if( skillSlot == 2 ) {
                skillIdSlot2 = skillID;
            }
        }

        // One combined lookup over all param parts, the three skills, performance and voice. Its
        // UpData supplies the combination skill ids and the attack bonus, and a null result leaves
        // both at zero.
        SpecialPartsData  multiData = RegulationBattleInfo.instance.GetSpecialPartsDataMulti(
            m_TempBody.EditPartsParamId,
            (int)BattleConst.eEditPartsType.NUM,

            skillIdSlot0,
            skillIdSlot1,
            skillIdSlot2,
            m_NetBody.performance,
            m_NetBody.voice_number
        );
        if( multiData != null ) {
            SpecialPartsData.UpData  upData = multiData.m_UpData;
            for( int index=0; index<upData.m_SkillNum; index++ ) {
                int corrSkillIndex = index;
                skillId[corrSkillIndex] = upData.m_SkillID[index];
            }
            skillIdNum += upData.m_SkillNum;
            skillAttackNum += upData.m_SkillAttack;
        }

        // Worked example: a tights special part with m_Attack 20 and m_Defense 0 gives 120/100 =
        // 1.2 attack and 100/100 = 1.0 defense.
        m_TempBody.attack_up_rate_full_point = (float)skillAttack/100.0f;
        m_TempBody.defense_up_rate_full_point = (float)skillDefense/100.0f;

        // A fresh array each call, sized to the combination count, so an array a caller got
        // earlier does not change.
        m_TempBody.combination_up_skill_id = new int[skillIdNum];
        for( int index=0; index<skillIdNum; index++ ) {
            m_TempBody.combination_up_skill_id[index] = skillId[index];
        }
        m_TempBody.combination_up_skill_num = skillIdNum;
        m_TempBody.combination_up_skill_attack = skillAttackNum;

        // Base plus bonus: for example, stamina_point 500 with tights adding 40 stamina gives 540.
        m_TempBody.stamina_full_point = m_NetBody.stamina_point + paramAdd[0];
        m_TempBody.mental_full_point = m_NetBody.mental_point + paramAdd[1];
        m_TempBody.neck_lasting_full_point = m_NetBody.neck_lasting_point + paramAdd[2];
        m_TempBody.arm_lasting_full_point = m_NetBody.arm_lasting_point + paramAdd[3];
        m_TempBody.waist_lasting_full_point = m_NetBody.waist_lasting_point + paramAdd[4];
        m_TempBody.leg_lasting_full_point = m_NetBody.leg_lasting_point + paramAdd[5];
    }

    /// <summary>
    /// Tag counterpart of ApplyFullParam. It uses the fixed table from GetTagEditPartsParamId and
    /// the tag deck picked by TagSkillSetId. It updates only the tag rates and combination fields.
    /// Tag stamina, guts and lasting values come from SetNetTagBody.
    /// </summary>
    public void  ApplyTagFullParam( int skillSlot = -1, int skillID = 0 )
    {
        // No code in this method adds to these percents, so both tag rates come out as 1.0.
        int  skillAttack = 100;
        int  skillDefense = 100;
        int  skillIdMax = SkillInfo.instance.GetDataMax();
        int[] skillId = new int[skillIdMax];
        int  skillIdNum = 0;
        int  skillAttackNum = 0;

        int[] deckParamId = GetTagEditPartsParamId();

        // TagSkillSetId comes from the tag body filled from JSON and must lie in 0–9 for
        // GetTagDeckSkillId.
        int  deck = MonoSingleton<UserData>.instance.TagSkillSetId;

        int  skillIdSlot0 = MonoSingleton<UserData>.instance.GetTagDeckSkillId( deck, 0 );
        int  skillIdSlot1 = MonoSingleton<UserData>.instance.GetTagDeckSkillId( deck, 1 );
        int  skillIdSlot2 = MonoSingleton<UserData>.instance.GetTagDeckSkillId( deck, 2 );
        if( skillID > 0 ) {
            if( skillSlot == 0 ) {
                skillIdSlot0 = skillID;
            } else if( skillSlot == 1 ) {
                skillIdSlot1 = skillID;
            } else if( skillSlot == 2 ) {
                skillIdSlot2 = skillID;
            }
        }

        // Same combined lookup as ApplyFullParam, using the tag body's performance and voice.
        SpecialPartsData  spData = RegulationBattleInfo.instance.GetSpecialPartsDataMulti(
            deckParamId,
            (int)BattleConst.eEditPartsType.NUM,

            skillIdSlot0,
            skillIdSlot1,
            skillIdSlot2,
            m_NetTagBody.performance,
            m_NetTagBody.voice_number
        );
        if( spData != null ) {
            SpecialPartsData.UpData  upData = spData.m_UpData;
            for( int index=0; index<upData.m_SkillNum; index++ ) {
                int corrSkillIndex = index;
                skillId[corrSkillIndex] = upData.m_SkillID[index];
            }
            skillIdNum += upData.m_SkillNum;
            skillAttackNum += upData.m_SkillAttack;
        }

        m_TempBody.tag_attack_up_rate_full_point = (float)skillAttack/100.0f;
        m_TempBody.tag_defense_up_rate_full_point = (float)skillDefense/100.0f;

        m_TempBody.tag_combination_up_skill_id = new int[skillIdNum];
        for( int index=0; index<skillIdNum; index++ ) {
            m_TempBody.tag_combination_up_skill_id[index] = skillId[index];
        }
        m_TempBody.tag_combination_up_skill_num = skillIdNum;
        m_TempBody.tag_combination_up_skill_attack = skillAttackNum;
    }

    /// <summary>
    /// The properties from here to SelectServer read and write the saved body; a change reaches
    /// disk only when Save runs.
    /// </summary>
    public string UserId {
        get { return m_Body.m_UserId; }
        set { m_Body.m_UserId = value; }
    }

    public string Password {
        get { return m_Body.m_Password; }
        set { m_Body.m_Password = value; }
    }

    public bool Sound {
        get { return m_Body.m_Sound; }
        set { m_Body.m_Sound = value; }
    }

    public bool BGM {
        get { return m_Body.m_BGM; }
        set { m_Body.m_BGM = value; }
    }

    public bool SE {
        get { return m_Body.m_SE; }
        set { m_Body.m_SE = value; }
    }

    public bool Voice {
        get { return m_Body.m_Voice; }
        set { m_Body.m_Voice = value; }
    }

    /// <summary>
    /// The tutorial flags all start false on a new save and are persisted by Save like the rest of
    /// m_Body.
    /// </summary>
    public bool  Tutorial {
        get { return m_Body.m_Tutorial; }
        set { m_Body.m_Tutorial = value; }
    }

    public int  TutorialStep {
        get { return m_Body.m_TutorialStep; }
        set { m_Body.m_TutorialStep = value; }
    }

	public bool  TutorialBattle {
		get { return m_Body.m_TutorialBattle; }
		set { m_Body.m_TutorialBattle = value; }
	}

	public bool  TutorialNoSpirit {
		get { return m_Body.m_TutorialNoSpirit; }
		set { m_Body.m_TutorialNoSpirit = value; }
	}

	public bool  TutorialNormalCondition {
		get { return m_Body.m_TutorialNormalCondition; }
		set { m_Body.m_TutorialNormalCondition = value; }
	}

	public bool  TutorialInjury {
		get { return m_Body.m_TutorialInjury; }
		set { m_Body.m_TutorialInjury = value; }
	}

	public bool  TutorialInjury2 {
		get { return m_Body.m_TutorialInjury2; }
		set { m_Body.m_TutorialInjury2 = value; }
	}

	public bool  TutorialLevelUp2 {
		get { return m_Body.m_TutorialLevelUp2; }
		set { m_Body.m_TutorialLevelUp2 = value; }
	}

	public bool  TutorialLoseDrariren {
		get { return m_Body.m_TutorialLoseDrariren; }
		set { m_Body.m_TutorialLoseDrariren = value; }
	}

	public bool  TutorialFirstEdit {
		get { return m_Body.m_TutorialFirstEdit; }
		set { m_Body.m_TutorialFirstEdit = value; }
	}

    public bool  TutorialStartDrarirenLv1 {
        get { return m_Body.m_TutorialStartDrarirenLv1; }
        set { m_Body.m_TutorialStartDrarirenLv1 = value; }
    }

    public bool  TutorialStartDrarirenAttack400 {
        get { return m_Body.m_TutorialStartDrarirenAttack400; }
        set { m_Body.m_TutorialStartDrarirenAttack400 = value; }
    }

	public bool  TutorialLose3Stage1 {
		get { return m_Body.m_TutorialLose3Stage1; }
		set { m_Body.m_TutorialLose3Stage1 = value; }
	}

	public bool  TutorialLose5Stage1Drariren {
		get { return m_Body.m_TutorialLose5Stage1Drariren; }
		set { m_Body.m_TutorialLose5Stage1Drariren = value; }
	}

	public bool  TutorialStage9FirstSelect {
		get { return m_Body.m_TutorialStage9FirstSelect; }
		set { m_Body.m_TutorialStage9FirstSelect = value; }
	}

    public bool  TutorialStartTagMode {
        get { return m_Body.m_TutorialStartTagMode; }
        set { m_Body.m_TutorialStartTagMode = value; }
    }

    public bool TutorialFirstTagMain {
        get { return m_Body.m_TutorialFirstTagMain; }
        set { m_Body.m_TutorialFirstTagMain = value; }
    }

	public bool TutorialFirstTagBattle {
		get { return m_Body.m_TutorialFirstTagBattle; }
		set { m_Body.m_TutorialFirstTagBattle = value; }
	}

    /// <summary>
    /// Plain int stored in the save; new saves start it at 0.
    /// </summary>
    public int  AgreePolicy {
        get { return m_Body.m_AgreePolicy; }
        set { m_Body.m_AgreePolicy = value; }
    }
    public int  InitStep {
        get { return m_Body.m_InitStep; }
        set { m_Body.m_InitStep = value; }
    }

    public int  LoseStage1DrarirenCount {
        get { return m_Body.m_LoseStage1DrarirenCount; }
        set { m_Body.m_LoseStage1DrarirenCount = value; }
    }
    public int  NewMailNum {
        get { return m_Body.m_NewMailNum; }
        set { m_Body.m_NewMailNum = value; }
    }

    /// <summary>
    /// Last single and tag stage and fight mode, persisted so that they survive a restart; new
    /// saves start at stage 1 in STORY mode.
    /// </summary>
    public int  LastStage {
        get { return m_Body.m_LastStage; }
        set { m_Body.m_LastStage = value; }
    }
    public int  LastFightMode {
        get { return m_Body.m_LastFightMode; }
        set { m_Body.m_LastFightMode = value; }
    }
    public int  LastTagStage {
        get { return m_Body.m_LastTagStage; }
        set { m_Body.m_LastTagStage = value; }
    }
    public int  LastTagFightMode {
        get { return m_Body.m_LastTagFightMode; }
        set { m_Body.m_LastTagFightMode = value; }
    }
    public int  LastEllaLioStageID {
        get { return m_Body.m_LastEllaLioStageID; }
        set { m_Body.m_LastEllaLioStageID = value; }
    }
    public int  LastEllaLioStageDifficulty {
        get { return m_Body.m_LastEllaLioStageDifficulty; }
        set { m_Body.m_LastEllaLioStageDifficulty = value; }
    }
    public int  LastEllaLioStageClearCount {
        get { return m_Body.m_LastEllaLioStageClearCount; }
        set { m_Body.m_LastEllaLioStageClearCount = value; }
    }
    public int  ExtraCount {
        get { return m_Body.m_ExtraCount; }
        set { m_Body.m_ExtraCount = value; }
    }
    public bool  MapLevelUpMessage {
        get { return m_Body.m_MapLevelUpMessage; }
        set { m_Body.m_MapLevelUpMessage = value; }
    }
    public int  MapStageClearMessage {
        get { return m_Body.m_MapStageClearMessage; }
        set { m_Body.m_MapStageClearMessage = value; }
    }
    public int  SelectTrainerID {
        get { return m_Body.m_SelectTrainerID; }
        set { m_Body.m_SelectTrainerID = value; }
    }
    /// <summary>
    /// UpdateUsingExpense may set this back to 0 when the month changes.
    /// </summary>
    public int  UsingExpense {
        get { return m_Body.m_UsingExpense; }
        set { m_Body.m_UsingExpense = value; }
    }
	public int  UsingExpenseYear {
		get { return m_Body.m_UsingExpenseYear; }
		set { m_Body.m_UsingExpenseYear = value; }
	}
	public int  UsingExpenseMonth {
		get { return m_Body.m_UsingExpenseMonth; }
		set { m_Body.m_UsingExpenseMonth = value; }
	}
    public int  SelectServer {
        get { return m_Body.m_SelectServer; }
        set { m_Body.m_SelectServer = value; }
    }
    /// <summary>
    /// Sets one appearance part and its color, with color defaulting to 0; the type indexes both
    /// arrays.
    /// </summary>
    public void SetEditPartsId( BattleConst.eEditPartsType type, int partsId, int color = 0 ) {
        m_TempBody.EditPartsId[(int)type] = partsId;
        m_TempBody.EditPartsIdColorNum[(int)type] = color;
    }

    /// <summary>
    /// Expects JSON with PartsId and ColorNum arrays, as GetEditPartsParamSaveData produces.
    /// Position i in each array is applied to eEditPartsType i.
    /// </summary>
    public void SetEditPartsId( string text ) {
        LitJson.JsonData  json = LitJson.JsonMapper.ToObject( text );
        int partsNum = json["PartsId"].Count;
        int colorNum = json["ColorNum"].Count;
        // A length mismatch is only logged. The loop still runs over PartsId's count and reads
        // ColorNum at the same positions.
        if( partsNum != colorNum ) {
            Debug.Log( "Dif num parts[" + partsNum + "] and color[" + colorNum + "]" );
        }
        for( int index=0; index<partsNum; index++ ) {
            int partsId = (int)json["PartsId"][index];
            int colorNo = (int)json["ColorNum"][index];
            // Position in the array becomes the part type, so entries must be in eEditPartsType
            // order.
            SetEditPartsId( (BattleConst.eEditPartsType)index, partsId, colorNo );
        }
    }

    public void SetEditPartsParamId( BattleConst.eEditPartsType type, int partsId ) {
        m_TempBody.EditPartsParamId[(int)type] = partsId;
    }

    /// <summary>
    /// Param version: reads only PartsId, ignores any ColorNum, and maps each position to
    /// eEditPartsType as above.
    /// </summary>
    public void SetEditPartsParamId( string text ) {
        LitJson.JsonData  json = LitJson.JsonMapper.ToObject( text );
        int partsNum = json["PartsId"].Count;
        for( int index=0; index<partsNum; index++ ) {
            int partsId = (int)json["PartsId"][index];
            SetEditPartsParamId( (BattleConst.eEditPartsType)index, partsId );
        }
    }

    /// <summary>
    /// Returns the temp body's own array, so writes through it change the stored appearance ids.
    /// </summary>
    public int[] GetEditPartsId() {
        return m_TempBody.EditPartsId;
    }

    public int GetEditPartsId( BattleConst.eEditPartsType type ) {
        return m_TempBody.EditPartsId[(int)type];
    }

    public int GetEditPartsIdColor( BattleConst.eEditPartsType type ) {
        return m_TempBody.EditPartsIdColorNum[(int)type];
    }
    /// <summary>
    /// Returns the stored param array itself, so ApplyFullParam and callers see one shared array.
    /// </summary>
    public int[] GetEditPartsParamId() {
        return m_TempBody.EditPartsParamId;
    }

    public int GetEditPartsParamId( BattleConst.eEditPartsType type ) {
        return m_TempBody.EditPartsParamId[(int)type];
    }

    /// <summary>
    /// Builds a new 17-entry table on each call, with fixed part ids and m_NetTagBody.package as
    /// the final entry. ApplyTagFullParam passes it along with eEditPartsType.NUM as the count.
    /// </summary>
    public int[] GetTagEditPartsParamId() {
        int[] tagParamEditParts = {
            8,
            104,
            233,
            143,
            131,
            243,
            0,
            258,
            313,
            318,
            506,
            329,
            373,
            395,
            0,
            411,
            m_NetTagBody.package
        };
        return tagParamEditParts;
    }
    
    /// <summary>
    /// Picks the id array to show. With IsDressup true, select mode 0 uses appearance parts and any
    /// other mode uses param parts. Without dressup it always uses appearance parts.
    /// </summary>
    public int GetEditPartsIdSelectMode( BattleConst.eEditPartsType type ) {
        int id = 0;
        if( MonoSingleton<UserData>.instance.IsDressup ) {
            if( MonoSingleton<UserData>.instance.EditPartsSelectMode == 0 ) {
                id = m_TempBody.EditPartsId[(int)type];
            } else {
                id = m_TempBody.EditPartsParamId[(int)type];
            }
        } else {
            id = m_TempBody.EditPartsId[(int)type];
        }
        return id;
    }

    public void  SetEditPartsIconId( BattleConst.eEditPartsCategory category, int id ) {
        m_TempBody.EditPartsIconId[(int)category] = id;
    }

    /// <summary>
    /// Copies appearance part ids into the icon array for each category from CIRCUS_HAT to NUM.
    /// Categories before CIRCUS_HAT keep their current icon ids.
    /// </summary>
    public void  SetEditPartsIconId() {
        for( int index=(int)BattleConst.eEditPartsCategory.CIRCUS_HAT; index<(int)BattleConst.eEditPartsCategory.NUM; index++ ) {
            // PartsCategoryToPartsType turns the category index into the part type that indexes
            // EditPartsId.
            int  type = (int)BattleConst.PartsCategoryToPartsType[index];
            int  editId = m_TempBody.EditPartsId[type];
            SetEditPartsIconId( (BattleConst.eEditPartsCategory)index, editId );
        }

        // HACK 一部初期アイコンがいないので、こちらで設定.
        {
            // Each of the three blocks below fills a fixed icon id only when its category's icon
            // is still 0.
            BattleConst.eEditPartsCategory  category = BattleConst.eEditPartsCategory.ACCE_HEAD;
            int  icon = GetEditPartsIconId( category );
            if( icon == 0 ) {
                SetEditPartsIconId( category, 243 );
            }
        }
        {
            BattleConst.eEditPartsCategory  category = BattleConst.eEditPartsCategory.ARM;
            int  icon = GetEditPartsIconId( category );
            if( icon == 0 ) {
                SetEditPartsIconId( category, 313 );
            }
        }
        {
            BattleConst.eEditPartsCategory  category = BattleConst.eEditPartsCategory.ACCE_ARM;
            int  icon = GetEditPartsIconId( category );
            if( icon == 0 ) {
                SetEditPartsIconId( category, 506 );
            }
        }
    }

    public void  SetEditPartsParamIconId( BattleConst.eEditPartsCategory category, int id ) {
        m_TempBody.EditPartsParamIconId[(int)category] = id;
    }

    /// <summary>
    /// Same mapping over EditPartsParamId. Its fallback fills only ACCE_HEAD and ACCE_ARM, and does
    /// not fill ARM the way the appearance version does.
    /// </summary>
    public void  SetEditPartsParamIconId() {
        for( int index=(int)BattleConst.eEditPartsCategory.CIRCUS_HAT; index<(int)BattleConst.eEditPartsCategory.NUM; index++ ) {
            int  type = (int)BattleConst.PartsCategoryToPartsType[index];
            int  editId = m_TempBody.EditPartsParamId[type];
            SetEditPartsParamIconId( (BattleConst.eEditPartsCategory)index, editId );
        }

        // HACK 一部初期アイコンがいないので、こちらで設定.

        {
            BattleConst.eEditPartsCategory  category = BattleConst.eEditPartsCategory.ACCE_HEAD;
            int  icon = GetEditPartsParamIconId( category );
            if( icon == 0 ) {
                SetEditPartsParamIconId( category, 243 );
            }
        }
        {
            BattleConst.eEditPartsCategory  category = BattleConst.eEditPartsCategory.ACCE_ARM;
            int  icon = GetEditPartsParamIconId( category );
            if( icon == 0 ) {
                SetEditPartsParamIconId( category, 506 );
            }
        }
    }

    public int  GetEditPartsIconId( BattleConst.eEditPartsCategory category ) {
        return m_TempBody.EditPartsIconId[(int)category];
    }

    public int  GetEditPartsParamIconId( BattleConst.eEditPartsCategory category ) {
        return m_TempBody.EditPartsParamIconId[(int)category];
    }

    /// <summary>
    /// Icon counterpart of GetEditPartsIdSelectMode, with the same dressup and select-mode rule.
    /// </summary>
    public int GetEditPartsIconIdSelectMode( BattleConst.eEditPartsCategory category ) {
        int id = 0;
        if( MonoSingleton<UserData>.instance.IsDressup ) {
            if( MonoSingleton<UserData>.instance.EditPartsSelectMode == 0 ) {
                id = m_TempBody.EditPartsIconId[(int)category];
            } else {
                id = m_TempBody.EditPartsParamIconId[(int)category];
            }
        } else {
            id = m_TempBody.EditPartsIconId[(int)category];
        }
        return id;
    }

    /// <summary>
    /// 0 selects appearance data in the two SelectMode getters when IsDressup is true.
    /// </summary>
    public int EditPartsSelectMode {
        get { return m_TempBody.edit_parts_select_mode; }
        set { m_TempBody.edit_parts_select_mode = value; }
    }

    /// <summary>
    /// Hand-builds JSON that the string overloads of SetEditPartsId and SetEditPartsParamId can
    /// read back. The output looks like {"PartsId":[...],"ColorNum":[...]}, with param ids in type
    /// order and every ColorNum entry 0.
    /// </summary>
    public string GetEditPartsParamSaveData() {
        string text = "{";
        text += "\"PartsId\":[";
        for( int index=0; index<(int)BattleConst.eEditPartsType.NUM; index++ ) {
            text += m_TempBody.EditPartsParamId[index].ToString();
            if( index +1 < (int)BattleConst.eEditPartsType.NUM ) {
                text += ",";
            }
        }
        text += "],";
        text += "\"ColorNum\":[";
        for( int index=0; index<(int)BattleConst.eEditPartsType.NUM; index++ ) {
            text += "0";
            if( index +1 < (int)BattleConst.eEditPartsType.NUM ) {
                text += ",";
            }
        }
        text += "]";
        text += "}";
        return text;
    }

    /// <summary>
    /// Same text with every quote written as backslash-quote, for placing inside another JSON
    /// string. Parts 5, 0 and 7 would give {\"PartsId\":[5,0,7],\"ColorNum\":[0,0,0]}.
    /// </summary>
    public string GetEditPartsParamSaveDataEx() {
        string text = "{";
        text += "\\\"PartsId\\\":[";
        for( int index=0; index<(int)BattleConst.eEditPartsType.NUM; index++ ) {
            text += m_TempBody.EditPartsParamId[index].ToString();
            if( index +1 < (int)BattleConst.eEditPartsType.NUM ) {
                text += ",";
            }
        }
        text += "],";
        text += "\\\"ColorNum\\\":[";
        for( int index=0; index<(int)BattleConst.eEditPartsType.NUM; index++ ) {
            text += "0";
            if( index +1 < (int)BattleConst.eEditPartsType.NUM ) {
                text += ",";
            }
        }
        text += "]";
        text += "}";
        return text;
    }

    // デッキ情報.
    public int DeckNum {
        // Reports the saved usable-deck count, not the 10 decks stored in DeckSkillId.
        get { return m_Body.DeckNum; }
        set { m_Body.DeckNum = value; }
    }

    public int SelectDeck {
        get { return m_Body.SelectDeck; }
        set { m_Body.SelectDeck = value; }
    }

    /// <summary>
    /// No bounds check: deck must be 0–9 and slot 0–2. Slot 3 would land in the next deck's slot 0.
    /// </summary>
    public void SetDeckSkillId( int deck, int slot, int skill ) {
        m_Body.DeckSkillId[deck*3+slot] = skill;
    }

    public int GetDeckSkillId( int deck, int slot ) {
        return m_Body.DeckSkillId[deck*3+slot];
    }

    public int TagDeckNum {
        get { return m_Body.TagDeckNum; }
        set { m_Body.TagDeckNum = value; }
    }
    
    /// <summary>
    /// Tag decks use the same unchecked deck*3+slot index into TagDeckSkillId.
    /// </summary>
    public void SetTagDeckSkillId( int deck, int slot, int skill ) {
        m_Body.TagDeckSkillId[deck*3+slot] = skill;
    }

    public int GetTagDeckSkillId( int deck, int slot ) {
        return m_Body.TagDeckSkillId[deck*3+slot];
    }

    /// <summary>
    /// Starts a new month's expense total and returns true when the stored month is older than the
    /// local current month. Otherwise it changes nothing and returns false.
    /// </summary>
    public bool  UpdateUsingExpense() {
        DateTime  dt = DateTime.Now;
        // Months are counted as year*12+month so they compare across years. A stored (Y, 12) gives
        // 12Y+12, and the following January (Y+1, 1) gives 12Y+13, which is larger and triggers
        // the reset. A new save's 0 and 0 give 0, so the first call resets.
        int  usingYear = m_Body.m_UsingExpenseYear * 12 + m_Body.m_UsingExpenseMonth;
        int  currentYear = dt.Year * 12 + dt.Month;
        if( usingYear < currentYear ) {
            Debug.Log( "Clear purchase expense : use[" + m_Body.m_UsingExpense + "] last month["
                + m_Body.m_UsingExpenseYear + ", " + m_Body.m_UsingExpenseMonth + "] new month["
                + dt.Year + ", " + dt.Month + "]"
            );
            m_Body.m_UsingExpense = 0;
            m_Body.m_UsingExpenseYear = dt.Year;
            m_Body.m_UsingExpenseMonth = dt.Month;
            return true;
        }
        return false;
    }

    // 購入ロックをここから.
    public void AddPurchase( int id ) {
        // Duplicates are kept, and the list reaches disk only on Save.
        m_Body.MagicNumber.Add( id );
    }

    /// <summary>
    /// List.Remove drops only the first matching id, so an id added twice needs two calls.
    /// </summary>
    public void RemovePurchase( int id ) {
        if( m_Body.MagicNumber.Contains( id ) ) {
            m_Body.MagicNumber.Remove( id );
        }
    }

    public int  GetPurchaseCount() {
        return m_Body.MagicNumber.Count;
    }

    /// <summary>
    /// Index must be below GetPurchaseCount(); List indexing throws otherwise.
    /// </summary>
    public int  GetPurchaseId( int index ) {
        return m_Body.MagicNumber[index];
    }

    public void  PurchaseClear() {
        m_Body.MagicNumber.Clear();
    }

    /// <summary>
    /// Adds into the saved HogeNumber accumulator; a negative value lowers it. Nothing here caps
    /// it.
    /// </summary>
    public void AddTagSelectParam( int add ) {
        m_Body.HogeNumber += add;
    }

    public void ClearTagSelectParam() {
        m_Body.HogeNumber = 0;
    }

    public int GetTagSelectParam() {
        return m_Body.HogeNumber;
    }

    /// <summary>
    /// UserName and PublicCode are read-only and change only when SetNetBody replaces the net body.
    /// </summary>
    public string UserName {
        get { return m_NetBody.username; }
    }

    public string PublicCode {
        get { return m_NetBody.public_code; }
    }

    public string NickName {
        get { return m_NetBody.nickname; }
        set { m_NetBody.nickname = value; }
    }

    public int SpecialMoney {
        get { return m_NetBody.special_money; }
        set { m_NetBody.special_money = value; }
    }

    public int GameMoney {
        get { return m_NetBody.game_money; }
        set { m_NetBody.game_money = value; }
    }

    /// <summary>
    /// From here these properties read and write the JSON-fed net body. Their values are lost on
    /// the next SetNetBody or Init, and Save never writes them.
    /// </summary>
    public int level {
        get { return m_NetBody.level; }
        set { m_NetBody.level = value; }
    }

    /// <summary>
    /// Backed by the popular_point field.
    /// </summary>
    public int PopularCount {
        get { return m_NetBody.popular_point; }
        set { m_NetBody.popular_point = value; }
    }

    public int ActionPoint {
        get { return m_NetBody.action_point; }
        set { m_NetBody.action_point = value; }
    }

    /// <summary>
    /// Term, monthly and total wrestler points come from three separate net fields.
    /// </summary>
    public int WrestlerPointTerm {
        get { return m_NetBody.term_wrestler_point; }
        set { m_NetBody.term_wrestler_point = value; }
    }

    public int WrestlerPointMonthly {
        get { return m_NetBody.monthly_wrestler_point; }
        set { m_NetBody.monthly_wrestler_point = value; }
    }

    public int WrestlerPointTotal {
        get { return m_NetBody.wrestler_point; }
        set { m_NetBody.wrestler_point = value; }
    }

    /// <summary>
    /// The stage_number and stage_boss_count fields also drive the retry-boss rules in
    /// AnalyzeRetryBossText.
    /// </summary>
    public int StageNumber {
        get { return m_NetBody.stage_number; }
        set { m_NetBody.stage_number = value; }
    }

    public int StageBossCount {
        get { return m_NetBody.stage_boss_count; }
        set { m_NetBody.stage_boss_count = value; }
    }

    public int Style {
        get { return m_NetBody.style; }
        set { m_NetBody.style = value; }
    }

    public int StaminaPoint {
        get { return m_NetBody.stamina_point; }
        set { m_NetBody.stamina_point = value; }
    }

    public int MentalPoint {
        get { return m_NetBody.mental_point; }
        set { m_NetBody.mental_point = value; }
    }

    /// <summary>
    /// The Damage properties are backed by the *_hp fields of the net body.
    /// </summary>
    public int NeckDamage {
        get { return m_NetBody.neck_hp; }
        set { m_NetBody.neck_hp = value; }
    }

    public int ArmDamage {
        get { return m_NetBody.arm_hp; }
        set { m_NetBody.arm_hp = value; }
    }

    public int LegDamage {
        get { return m_NetBody.leg_hp; }
        set { m_NetBody.leg_hp = value; }
    }

    public int WaistDamage {
        get { return m_NetBody.waist_hp; }
        set { m_NetBody.waist_hp = value; }
    }

    public int LoseCount {
        get { return m_NetBody.lose; }
        set { m_NetBody.lose = value; }
    }

    public int WinCount {
        get { return m_NetBody.win; }
        set { m_NetBody.win = value; }
    }

    public int TechnicWinCount {
        get { return m_NetBody.technic_win; }
        set { m_NetBody.technic_win = value; }
    }

    public int PerfectWinCount {
        get { return m_NetBody.perfect_win; }
        set { m_NetBody.perfect_win = value; }
    }

    public int ComebackWinCount {
        get { return m_NetBody.comback_win; }
        set { m_NetBody.comback_win = value; }
    }

    public int OnlineLoseCount {
        get { return m_NetBody.vs_lose; }
        set { m_NetBody.vs_lose = value; }
    }

    public int OnlineWinCount {
        get { return m_NetBody.vs_win; }
        set { m_NetBody.vs_win = value; }
    }
    
    /// <summary>
    /// Skill, count and enhance level for the three skill positions map one-to-one onto skill1–3,
    /// skill_count1–3 and skill_enhance_level1–3.
    /// </summary>
    public int Skill1 {
        get { return m_NetBody.skill1; }
        set { m_NetBody.skill1 = value; }
    }

    public int SkillCount1 {
        get { return m_NetBody.skill_count1; }
        set { m_NetBody.skill_count1 = value; }
    }

    public int SkillEnhanceLevel1 {
        get { return m_NetBody.skill_enhance_level1; }
        set { m_NetBody.skill_enhance_level1 = value; }
    }

    public int Skill2 {
        get { return m_NetBody.skill2; }
        set { m_NetBody.skill2 = value; }
    }

    public int SkillCount2 {
        get { return m_NetBody.skill_count2; }
        set { m_NetBody.skill_count2 = value; }
    }

    public int SkillEnhanceLevel2 {
        get { return m_NetBody.skill_enhance_level2; }
        set { m_NetBody.skill_enhance_level2 = value; }
    }

    public int Skill3 {
        get { return m_NetBody.skill3; }
        set { m_NetBody.skill3 = value; }
    }

    public int SkillCount3 {
        get { return m_NetBody.skill_count3; }
        set { m_NetBody.skill_count3 = value; }
    }

    public int SkillEnhanceLevel3 {
        get { return m_NetBody.skill_enhance_level3; }
        set { m_NetBody.skill_enhance_level3 = value; }
    }

    public int Performance {
        get { return m_NetBody.performance; }
        set { m_NetBody.performance = value; }
    }

    public int MaxActionPoint {
        get { return m_NetBody.max_action_point; }
        set { m_NetBody.max_action_point = value; }
    }

    public int AccessCount {
        get { return m_NetBody.access_count; }
        set { m_NetBody.access_count = value; }
    }

    /// <summary>
    /// Passes the text through unparsed; after a load it stays null until SetNetBody runs.
    /// </summary>
    public string CureStartAt {
        get { return m_NetBody.cure_start_at; }
        set { m_NetBody.cure_start_at = value; }
    }

    public int EventActionPoint {
        get { return m_NetBody.event_action_point; }
        set { m_NetBody.event_action_point = value; }
    }

    public int MaxEventActionPoint {
        get { return m_NetBody.max_event_action_point; }
        set { m_NetBody.max_event_action_point = value; }
    }

    public string EventCureStartAt {
        get { return m_NetBody.event_cure_start_at; }
        set { m_NetBody.event_cure_start_at = value; }
    }

    public int EventBurstPoint {
        get { return m_NetBody.event_burst_point; }
        set { m_NetBody.event_burst_point = value; }
    }

    public int MaxEventBurstPoint {
        get { return m_NetBody.max_event_burst_point; }
        set { m_NetBody.max_event_burst_point = value; }
    }

    public string EventBurstCureStartAt {
        get { return m_NetBody.event_burst_start_at; }
        set { m_NetBody.event_burst_start_at = value; }
    }

    public int EventBurstType {
        get { return m_NetBody.event_burst_type; }
        set { m_NetBody.event_burst_type = value; }
    }

    public int NeckLastingPoint {
        get { return m_NetBody.neck_lasting_point; }
        set { m_NetBody.neck_lasting_point = value; }
    }

    public int ArmLastingPoint {
        get { return m_NetBody.arm_lasting_point; }
        set { m_NetBody.arm_lasting_point = value; }
    }

    public int LegLastingPoint {
        get { return m_NetBody.leg_lasting_point; }
        set { m_NetBody.leg_lasting_point = value; }
    }

    public int WaistLastingPoint {
        get { return m_NetBody.waist_lasting_point; }
        set { m_NetBody.waist_lasting_point = value; }
    }

    public int VoiceNumber {
        get { return m_NetBody.voice_number; }
        set { m_NetBody.voice_number = value; }
    }

    public string ShapeName {
        get { return m_NetBody.shape_name; }
        set { m_NetBody.shape_name = value; }
    }

    public int MuscleCategory {
        get { return m_NetBody.muscle_category; }
        set { m_NetBody.muscle_category = value; }
    }

    public int WrestlerFileId {
        get { return m_NetBody.wrestler_file_id; }
        set { m_NetBody.wrestler_file_id = value; }
    }

    public int HurtCategory {
        get { return m_NetBody.hurt_category; }
        set { m_NetBody.hurt_category = value; }
    }

    /// <summary>
    /// Also steers the SelectMode getters, which use param parts only when this is true.
    /// </summary>
    public bool IsDressup {
        get { return m_NetBody.is_dressup; }
        set { m_NetBody.is_dressup = value; }
    }

    public bool IsRegistTag {
        get{ return m_NetBody.is_regist_tag; }
        set{ m_NetBody.is_regist_tag = value; }
    }

    /// <summary>
    /// Returns the highest champion number the current main-menu mode allows, or 0 when none
    /// qualifies. SINGLE allows 2–7 and TAG allows 8. Any other mode allows none.
    /// </summary>
    public int GetChampion()
    {
        int  result = 0;
        bool[] championType = new bool[9];

        // The table has 9 flags, so each entry in Champion must be 0–8 to index it.
        if( m_MainMenuMatchMode == eMatch.SINGLE ) {
            championType[0] = false;
            championType[1] = false;
            championType[2] = true;
            championType[3] = true;
            championType[4] = true;
            championType[5] = true;
            championType[6] = true;
            championType[7] = true;
            championType[8] = false;
        } else if( m_MainMenuMatchMode == eMatch.TAG ) {
            championType[0] = false;
            championType[1] = false;
            championType[2] = false;
            championType[3] = false;
            championType[4] = false;
            championType[5] = false;
            championType[6] = false;
            championType[7] = false;
            championType[8] = true;
        }

        // Champion must be non-null here, because the Length read has no null check.
        if( m_NetBody.Champion.Length > 0 ) {
            for( int index=0; index<m_NetBody.Champion.Length; index++ ) {
                int  championNo = m_NetBody.Champion[index];
                // Worked example: with Champion [3, 8, 5] in SINGLE, 3 is taken, 8 is not allowed,
                // and 5 ≥ 3 is taken, so the result is 5. In TAG only 8 qualifies.
                if( championNo >= result ) {
                    if( championType[championNo] ) {
                        result = championNo;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the first matching category's ranking, or -1 when the array is empty or has no
    /// match. Ranking must be non-null.
    /// </summary>
    public int GetRanking( int category )
    {
        int  result = -1;

        if( m_NetBody.Ranking.Length > 0 ) {
            for( int index=0; index<m_NetBody.Ranking.Length; index++ ) {
                if( m_NetBody.Ranking[index].category == category ) {
                    result = m_NetBody.Ranking[index].ranking;
                    break;
                }
            }
        }

        return result;
    }

    public bool IsDailyGacha {
        get { return m_NetBody.is_daily_gacha; }
        set { m_NetBody.is_daily_gacha = value; }
    }

    public int DailyBattleMax {
        get { return m_NetBody.daily_battle_max; }
        set { m_NetBody.daily_battle_max = value; }
    }
    // １回めの取得からなので１〜５で引数を渡す。
    public int GetDailyBattleCount( int stage ) {
        // Valid stages are 1–5; any other value returns 0 without touching the list.
        if( stage <= 0 || 5 < stage ) {
            return 0;
        }

        // A null or empty list counts as 0 battles. A non-empty list must hold at least stage
        // entries.
        if( m_NetBody.daily_battle_count_list == null || m_NetBody.daily_battle_count_list.Length <= 0 ) {
            return 0;
        }

        int  index = stage - 1;
        return m_NetBody.daily_battle_count_list[index];
    }

    public int WallpaperNumber {
        get { return m_NetBody.wallpaper_number; }
        set { m_NetBody.wallpaper_number = value; }
    }

    public bool IsVsWarning {
        get { return m_NetBody.is_vs_warning; }
        set { m_NetBody.is_vs_warning = value; }
    }

    public bool IsVsPenalty {
        get { return m_NetBody.is_vs_penalty; }
        set { m_NetBody.is_vs_penalty = value; }
    }

	/// <summary>
	/// Option001 to Option003 expose the packed text that the Create* methods write and the
	/// Analyze* methods read.
	/// </summary>
	public string Option001 {
		get { return m_NetBody.option_001; }
		set { m_NetBody.option_001 = value; }
	}

	public string Option002 {
		get { return m_NetBody.option_002; }
		set { m_NetBody.option_002 = value; }
	}

	public string Option003 {
		get { return m_NetBody.option_003; }
		set { m_NetBody.option_003 = value; }
	}

	/// <summary>
	/// Writes all 10 decks, whatever DeckNum is, as a JSON array of 30 numbers into option_001.
	/// Default decks give [1,2,3,1,2,3,...].
	/// </summary>
	public void CreateSkillSetText() {
        string text = "[";
        for( int deck=0; deck<10; deck++ ) {
            int slot0 = GetDeckSkillId( deck, 0 );
            int slot1 = GetDeckSkillId( deck, 1 );
            int slot2 = GetDeckSkillId( deck, 2 );
            // The tenth deck closes the array instead of adding a trailing comma.
            if( deck +1 >= 10 ) {
                text += slot0 + "," + slot1 + "," + slot2 + "]";
            } else {
                text += slot0 + "," + slot1 + "," + slot2 + ",";
            }
        }
        m_NetBody.option_001 = text;
    }

    // テキストデータからスキルセットを作成.
    public void  AnalyzeSkillSetText() {
        // Null or empty text only logs a warning and leaves the decks unchanged.
        if( m_NetBody.option_001 == null ||
            m_NetBody.option_001 == string.Empty
            )
        {
            Debug.LogWarning( "disable skiil set text" );
            return;
        }

        // The text must be a JSON array of at most 30 numbers, because a 31st entry would address
        // deck 10. A shorter list leaves the remaining slots as they are.
        LitJson.JsonData  json = LitJson.JsonMapper.ToObject( m_NetBody.option_001 );
        int listIndex = 0;
        int listNum = json.Count;
        
        for( listIndex=0; listIndex<listNum; listIndex++ ) {
            // Position i goes to deck i/3 and slot i%3, so entry 7 lands in deck 2, slot 1.
            int  skillId = (int)json[listIndex];

            int  deck = listIndex / 3;
            int  slot = listIndex % 3;

            SetDeckSkillId( deck, slot, skillId );
        }
    }

    /// <summary>
    /// Same 30-number format for the tag decks, written into the tag body's option_001.
    /// </summary>
    public void CreateTagSkillSetText() {
        string text = "[";
        for( int deck=0; deck<10; deck++ ) {
            int slot0 = GetTagDeckSkillId( deck, 0 );
            int slot1 = GetTagDeckSkillId( deck, 1 );
            int slot2 = GetTagDeckSkillId( deck, 2 );
            if( deck +1 >= 10 ) {
                text += slot0 + "," + slot1 + "," + slot2 + "]";
            } else {
                text += slot0 + "," + slot1 + "," + slot2 + ",";
            }
        }
        m_NetTagBody.option_001 = text;
    }

    // テキストデータからスキルセットを作成.
    public void  AnalyzeTagSkillSetText() {
        // Mirror of AnalyzeSkillSetText for TagDeckSkillId. Empty text leaves the tag decks
        // unchanged.
        if( m_NetTagBody.option_001 == null ||
            m_NetTagBody.option_001 == string.Empty
            )
        {
            Debug.LogWarning( "disable tag skiil set text" );
            return;
        }

        LitJson.JsonData  json = LitJson.JsonMapper.ToObject( m_NetTagBody.option_001 );
        int listIndex = 0;
        int listNum = json.Count;
        
        for( listIndex=0; listIndex<listNum; listIndex++ ) {
            int  skillId = (int)json[listIndex];

            int  deck = listIndex / 3;
            int  slot = listIndex % 3;

            SetTagDeckSkillId( deck, slot, skillId );
        }
    }

    /// <summary>
    /// Writes the five counts and progress values as JSON into option_002. Init's defaults give
    /// {"RetryCount": [1,1,1,1,1],"RetryProg": [0,0,0,0,0]}.
    /// </summary>
    public void  CreateRetryBossText() {
        string text = string.Empty;

        string retryCountText = "\"RetryCount\": [";
        string retryProgText = "\"RetryProg\": [";
        for( int listIndex=0; listIndex<5; listIndex++ ) {
            retryCountText += m_TempBody.retry_count[listIndex].ToString();
            retryProgText += m_TempBody.retry_prog[listIndex].ToString();

            if( listIndex +1 < 5 ) {
                retryCountText += ",";
                retryProgText += ",";
            } else {
                retryCountText += "],";
                retryProgText += "]";
            }
        }
        // The closing "]," of the RetryCount list supplies the comma between the two keys.
        text = "{" + retryCountText + retryProgText + "}";

        Debug.Log( "ボスの周回プレイデータ作成 text:" + text );
        m_NetBody.option_002 = text;
    }

    // テキストデータから周回プレイデータを作成.
	public void  AnalyzeRetryBossText() {
        // When the text is absent, the arrays are rebuilt from stage_number alone and
        // init_retry_boss is set, so callers can tell the data was regenerated.
        if( m_NetBody.option_002 == null ||
            m_NetBody.option_002 == string.Empty
        ) {
            Debug.Log( "ボスの周回プレイデータ(テキスト)がサーバーにないため、ユーザーデータを進行状況から初期化します" );

            // 初期化処理.
            for( int stageIndex=0; stageIndex<5; stageIndex++ ) {
                // Stage i+1 counts as cleared when it is below stage_number. With stage_number 3,
                // stages 1 and 2 get count 2, stages 3–5 get count 1, and all progress is 0.
                bool  inStageClear = ( stageIndex+1 < m_NetBody.stage_number ) ? true : false;

                int  retryCount = ( inStageClear ) ? 2 : 1;
                int  retryProg = 0;

                Debug.Log( "initialize retry boss[" + stageIndex + "/" + 5 + "] now pl stage[" + m_NetBody.stage_number + "] stage clear["
                    + inStageClear + "] retryCount[" + retryCount + "] retryProg[" + retryProg + "]"
                );

                m_TempBody.retry_count[stageIndex] = retryCount;
                m_TempBody.retry_prog[stageIndex] = retryProg;
            }
            m_TempBody.init_retry_boss = true;

            return;
        }

        // Present text must parse as an object with RetryCount and RetryProg arrays. Either array
        // may be shorter than five entries.
        LitJson.JsonData  jsonTop = LitJson.JsonMapper.ToObject( m_NetBody.option_002 );
        int retryCountNum = jsonTop["RetryCount"].Count;
        int retryProgNum = jsonTop["RetryProg"].Count;

        bool isInitNetData = false;
        bool isCheckInit = false;

        for( int stageIndex=0; stageIndex<5; stageIndex++ ) {

            int  correctStage = stageIndex+1;
            // Cleared means a stage number from 1 to 5 that is below the current stage_number.
            bool  inStageClear = ( correctStage <= 5 &&
                                correctStage < m_NetBody.stage_number ) ? true : false;
            // Missing entries default to count 1 and progress 0, and are also flagged through
            // isInitNetData below.
            int  retryCount = ( stageIndex < retryCountNum ) ? (int)jsonTop["RetryCount"][stageIndex] : 1;
            int  retryProg = ( stageIndex < retryProgNum ) ? (int)jsonTop["RetryProg"][stageIndex] : 0;

            // デバッグ用復元対応策データ.
            int  oldRetryCount = retryCount;
            int  oldRetryProg = retryProg;
            int  debugType = 0;

            // Worked example with stage_number 3, stage_boss_count 2, counts [2,1,3,1,1] and
            // progress [0,0,1,5,0]. Stage 1 keeps (2,0). Stage 2 becomes (2,0). Stage 3 has count
            // 3 at the current stage, so it drops to (1,0). Stage 4 becomes (1,0), losing its 5.
            // Stage 5 stays (1,0). Stages 2–4 changed, so init_retry_boss ends true.
            if( correctStage <= 5 ) {
                                                // 未クリア or 再挑戦数消費済
                if( retryCount <= 1 ) {

                                                // すでにクリアだが、再挑戦数未付与.
                    if( inStageClear ) {
                        retryCount = 2;
                        retryProg = 0;
                        debugType |= 1;
                    }
                                                // 今のステージの再挑戦数未付与.
                    else if( correctStage == m_NetBody.stage_number ) {
                        retryCount = 1;
                        // The current stage's progress is replaced with stage_boss_count, whatever
                        // the text held.
                        retryProg = m_NetBody.stage_boss_count;
                        debugType |= 1<<1;  // 2
                    }
                                                // 次のステージの再挑戦数未付与.
                    else if( correctStage > m_NetBody.stage_number ) {
                        retryCount = 1;
                        retryProg = 0;
                        debugType |= 1<<2;  // 4
                    }
                }
                                                // すでに再挑戦数があるものや、ここまで来たが現在のステージ番号より後のステージ.
                else if( correctStage >= m_NetBody.stage_number ) {
                    // A count above 1 on the current or a later stage is reset to (1,0); a count
                    // above 1 on a cleared stage is kept as parsed.
                    retryCount = 1;
                    retryProg = 0;
                    debugType |= 1<<3;  // 8
                }
            }

            // ステージ６以降は常に周回プレイ 初期化.
            if( correctStage >= 6 &&
                m_NetBody.stage_number < 6 )
            {
                retryCount = 1;
                retryProg = 0;
                debugType |= 1<<4;  // 16
            }

            // エリアが存在しないので.
            if( correctStage > 11 ) {
                retryCount = 1;
                retryProg = 0;
                debugType |= 1<<5;  // 32
            }

            // サーバーに存在しないデータがある場合.
            if( retryCountNum <= stageIndex ||
                retryProgNum <= stageIndex
            ) {
                // Any list with fewer than five entries marks the data as incomplete.
                isInitNetData = true;
            }

            if( oldRetryCount != retryCount ||
                oldRetryProg != retryProg
            ) {
                // Any value changed by the rules above also raises the flag.
                isCheckInit = true;
            }

            // Each of the five entries is overwritten, so no value from before the call remains.
            m_TempBody.retry_count[stageIndex] = retryCount;
            m_TempBody.retry_prog[stageIndex] = retryProg;
        }

        // Assigned on every parse, so a clean pass also clears a true left by an earlier call.
        m_TempBody.init_retry_boss = ( isInitNetData || isCheckInit ) ? true : false;
    }

    /// <summary>
    /// Same format as CreateRetryBossText, built from the tag arrays and written into the tag
    /// body's option_002.
    /// </summary>
    public void  CreateTagRetryBossText() {
        string text = string.Empty;

        string retryCountText = "\"RetryCount\": [";
        string retryProgText = "\"RetryProg\": [";
        for( int listIndex=0; listIndex<5; listIndex++ ) {
            retryCountText += m_TempBody.tag_retry_count[listIndex].ToString();
            retryProgText += m_TempBody.tag_retry_prog[listIndex].ToString();

            if( listIndex +1 < 5 ) {
                retryCountText += ",";
                retryProgText += ",";
            } else {
                retryCountText += "],";
                retryProgText += "]";
            }
        }
        text = "{" + retryCountText + retryProgText + "}";

        Debug.Log( "タッグモードのボスの周回プレイデータ作成 text:" + text );
        m_NetTagBody.option_002 = text;
    }

    // テキストデータから周回プレイデータを作成.
	public void  AnalyzeTagRetryBossText() {
        // Applies AnalyzeRetryBossText's rules to the tag body's stage_number, stage_boss_count
        // and option_002, writing the tag arrays and tag_init_retry_boss.
        if( m_NetTagBody.option_002 == null ||
            m_NetTagBody.option_002 == string.Empty
            ) {
            Debug.Log( "ボスの周回プレイデータ(テキスト)がサーバーにないため、ユーザーデータを進行状況から初期化します" );

            // 初期化処理.
            for( int stageIndex=0; stageIndex<5; stageIndex++ ) {
                bool  inStageClear = ( stageIndex+1 < m_NetTagBody.stage_number ) ? true : false;

                int  retryCount = ( inStageClear ) ? 2 : 1;
                int  retryProg = 0;

                Debug.Log( "initialize tag retry boss[" + stageIndex + "/" + 5 + "] now pl stage[" + m_NetTagBody.stage_number + "] stage clear["
                    + inStageClear + "] retryCount[" + retryCount + "] retryProg[" + retryProg + "]"
                );

                m_TempBody.tag_retry_count[stageIndex] = retryCount;
                m_TempBody.tag_retry_prog[stageIndex] = retryProg;
            }
            m_TempBody.tag_init_retry_boss = true;

            return;
        }

        LitJson.JsonData  jsonTop = LitJson.JsonMapper.ToObject( m_NetTagBody.option_002 );
        int retryCountNum = jsonTop["RetryCount"].Count;
        int retryProgNum = jsonTop["RetryProg"].Count;

        bool isInitNetData = false;
        bool isCheckInit = false;

        for( int stageIndex=0; stageIndex<5; stageIndex++ ) {

            int  correctStage = stageIndex+1;
            bool  inStageClear = ( correctStage <= 5 &&
                                correctStage < m_NetTagBody.stage_number ) ? true : false;
            int  retryCount = ( stageIndex < retryCountNum ) ? (int)jsonTop["RetryCount"][stageIndex] : 1;
            int  retryProg = ( stageIndex < retryProgNum ) ? (int)jsonTop["RetryProg"][stageIndex] : 0;

            // デバッグ用復元対応策データ.
            int  oldRetryCount = retryCount;
            int  oldRetryProg = retryProg;
            int  debugType = 0;

            if( correctStage <= 5 ) {
                                                // 未クリア or 再挑戦数消費済
                if( retryCount <= 1 ) {

                                                // すでにクリアだが、再挑戦数未付与.
                    if( inStageClear ) {
                        retryCount = 2;
                        retryProg = 0;
                        debugType |= 1;
                    }
                                                // 今のステージの再挑戦数未付与.
                    else if( correctStage == m_NetTagBody.stage_number ) {
                        retryCount = 1;
                        // As in the single version, the current tag stage takes its progress from
                        // the tag stage_boss_count.
                        retryProg = m_NetTagBody.stage_boss_count;
                        debugType |= 1<<1;  // 2
                    }
                                                // 次のステージの再挑戦数未付与.
                    else if( correctStage > m_NetTagBody.stage_number ) {
                        retryCount = 1;
                        retryProg = 0;
                        debugType |= 1<<2;  // 4
                    }
                }
                                                // すでに再挑戦数があるものや、ここまで来たが現在のステージ番号より後のステージ.
                else if( correctStage >= m_NetTagBody.stage_number ) {
                    retryCount = 1;
                    retryProg = 0;
                    debugType |= 1<<3;  // 8
                }
            }

            // ステージ６以降は常に周回プレイ 初期化.
            if( correctStage >= 6 &&
                m_NetTagBody.stage_number < 6 )
            {
                retryCount = 1;
                retryProg = 0;
                debugType |= 1<<4;  // 16
            }

            // タッグのボスは６段まで.
            if( correctStage > 6 ) {
                retryCount = 1;
                retryProg = 0;
                debugType |= 1<<5;  // 32
            }

            // サーバーに存在しないデータがある場合.
            if( retryCountNum <= stageIndex ||
                retryProgNum <= stageIndex
            ) {
                isInitNetData = true;
            }

            if( oldRetryCount != retryCount ||
                oldRetryProg != retryProg
            ) {
                isCheckInit = true;
            }

            m_TempBody.tag_retry_count[stageIndex] = retryCount;
            m_TempBody.tag_retry_prog[stageIndex] = retryProg;
        }

        // Cleared on a clean parse, raised on missing or changed entries.
        m_TempBody.tag_init_retry_boss = ( isInitNetData || isCheckInit ) ? true : false;
    }

    /// <summary>
    /// Packs the five extra-fight arrays into option_003. With Init's defaults every RewardProb,
    /// RewardCount and RewardType entry is 0, every ChallengeID entry is 2, and every UpdateHour
    /// entry is 999.
    /// </summary>
    public void  CreateExtraFightText() {
        string text = string.Empty;

        string rewardProbText = "\"RewardProb\": [";
        string rewardCountText = "\"RewardCount\": [";
        string rewardTypeText = "\"RewardType\": [";
        string challengeIDText = "\"ChallengeID\": [";
        string updateHourText = "\"UpdateHour\": [";
        for( int listIndex=0; listIndex<5; listIndex++ ) {
            rewardProbText += m_TempBody.reward_prob[listIndex].ToString();
            rewardCountText += m_TempBody.reward_count[listIndex].ToString();
            rewardTypeText += m_TempBody.reward_type[listIndex].ToString();
            challengeIDText += m_TempBody.challenge_id[listIndex].ToString();
            updateHourText += m_TempBody.update_hour[listIndex].ToString();

            if( listIndex +1 < 5 ) {
                rewardProbText += ",";
                rewardCountText += ",";
                rewardTypeText += ",";
                challengeIDText += ",";
                updateHourText += ",";
            } else {
                rewardProbText += "],";
                rewardCountText += "],";
                rewardTypeText += "],";
                challengeIDText += "],";
                updateHourText += "]";
            }
        }
        // Each list but the last ends with "],", which provides the commas between keys.
        text = "{" + rewardProbText + rewardCountText + rewardTypeText + challengeIDText + updateHourText + "}";

        Debug.Log( "エクストラファイトデータ作成 text:" + text );
        m_NetBody.option_003 = text;
    }

    // テキストデータからエクストラファイトデータを作成.
	public void  AnalyzeExtraFightText() {
        // Unlike the retry-boss parser, empty text returns without touching the arrays and sets no
        // flag.
        if( m_NetBody.option_003 == null ||
            m_NetBody.option_003 == string.Empty
        ) {
            Debug.Log( "エクストラファイトデータがサーバーにないため、一旦初期化します" );
            return;
        }

        // All five keys must exist in the object; each list may be shorter than five entries.
        LitJson.JsonData  jsonTop = LitJson.JsonMapper.ToObject( m_NetBody.option_003 );
        int rewardProbNum = jsonTop["RewardProb"].Count;
        int rewardCountNum = jsonTop["RewardCount"].Count;
        int rewardTypeNum = jsonTop["RewardType"].Count;
        int challengeIDNum = jsonTop["ChallengeID"].Count;
        int updateHourNum = jsonTop["UpdateHour"].Count;

		for( int stageIndex=0; stageIndex<5; stageIndex++ ) {
            // Missing entries get the same 0, 0, 0, 2 and 999 defaults that Init uses.
            int  rewardProb = ( rewardProbNum > stageIndex ) ? (int)jsonTop["RewardProb"][stageIndex] : 0;
            int  rewardCount = ( rewardCountNum > stageIndex ) ? (int)jsonTop["RewardCount"][stageIndex] : 0;
            int  rewardType = ( rewardTypeNum > stageIndex ) ? (int)jsonTop["RewardType"][stageIndex] : 0;
            int  challengeID = ( challengeIDNum > stageIndex ) ? (int)jsonTop["ChallengeID"][stageIndex] : 2;
            int  updateHour = ( updateHourNum > stageIndex ) ? (int)jsonTop["UpdateHour"][stageIndex] : 999;

            m_TempBody.reward_prob[stageIndex] = rewardProb;
            m_TempBody.reward_count[stageIndex] = rewardCount;
            m_TempBody.reward_type[stageIndex] = rewardType;
            m_TempBody.challenge_id[stageIndex] = challengeID;
            m_TempBody.update_hour[stageIndex] = updateHour;
        }
    }


    ////////////////////////////////////////////////////////////////////////
//    
//                      ここからタッグ情報.
//
////////////////////////////////////////////////////////////////////////
    public int  TagID {
        // Tag properties read the tag body filled from JSON. Many are read-only and change only
        // when SetNetTagBody replaces the body.
        get { return m_NetTagBody.id; }
    }

    public string TagNickName {
        get { return m_NetTagBody.nickname; }
        set { m_NetTagBody.nickname = value; }
    }

    /// <summary>
    /// The level read here is also the one that SetNetTagBody uses to scale the derived tag stats.
    /// </summary>
    public int TagLevel {
        get { return m_NetTagBody.level; }
    }

    /// <summary>
    /// These two also drive AnalyzeTagRetryBossText's rules.
    /// </summary>
    public int TagStageNumber {
        get { return m_NetTagBody.stage_number; }
        set { m_NetTagBody.stage_number = value; }
    }

    public int TagStageBossCount {
        get { return m_NetTagBody.stage_boss_count; }
        set { m_NetTagBody.stage_boss_count = value; }
    }

    public int TagStaminaPoint {
        get { return m_NetTagBody.stamina_point; }
    }

    public int TagMentalPoint {
        get { return m_NetTagBody.mental_point; }
    }

    /// <summary>
    /// Tag damage values are read and written directly on the tag body, so they last until the next
    /// SetNetTagBody.
    /// </summary>
    public int TagNeckHp {
        get { return m_NetTagBody.neck_hp; }
        set { m_NetTagBody.neck_hp = value; }
    }

    public int TagArmHp {
        get { return m_NetTagBody.arm_hp; }
        set { m_NetTagBody.arm_hp = value; }
    }

    public int TagLegHp {
        get { return m_NetTagBody.leg_hp; }
        set { m_NetTagBody.leg_hp = value; }
    }

    public int TagWaistHp {
        get { return m_NetTagBody.waist_hp; }
        set { m_NetTagBody.waist_hp = value; }
    }

    public int TagHurtCategory {
        get { return m_NetTagBody.hurt_category; }
        set { m_NetTagBody.hurt_category = value; }
    }

    public int TagPopularPoint {
        get { return m_NetTagBody.popular_point; }
    }

    public int TagWrestlerPoint {
        get { return m_NetTagBody.wrestler_point; }
    }

    public int TagLose {
        get { return m_NetTagBody.lose; }
    }

    public int TagWin {
        get { return m_NetTagBody.win; }
    }

    public int TagTechnicWin {
        get { return m_NetTagBody.technic_win; }
    }

    public int TagCombackWin {
        get { return m_NetTagBody.comback_win; }
    }

    public int TagVsLose {
        get { return m_NetTagBody.vs_lose; }
    }

    public int TagVsWin {
        get { return m_NetTagBody.vs_win; }
    }
    
    public int TagSkill1 {
        get { return m_NetTagBody.skill1; }
        set { m_NetTagBody.skill1 = value; }
    }

    public int TagSkillCount1 {
        get { return m_NetTagBody.skill_count1; }
    }

    public int TagSkillEnhanceLevel1 {
        get { return m_NetTagBody.skill_enhance_level1; }
    }

    public int TagSkill2 {
        get { return m_NetTagBody.skill2; }
        set { m_NetTagBody.skill2 = value; }
    }

    public int TagSkillCount2 {
        get { return m_NetTagBody.skill_count2; }
    }

    public int TagSkillEnhanceLevel2 {
        get { return m_NetTagBody.skill_enhance_level2; }
    }

    public int TagSkill3 {
        get { return m_NetTagBody.skill3; }
        set { m_NetTagBody.skill3 = value; }
    }

    public int TagSkillCount3 {
        get { return m_NetTagBody.skill_count3; }
    }

    public int TagSkillEnhanceLevel3 {
        get { return m_NetTagBody.skill_enhance_level3; }
    }

    public int TagPerformance {
        get { return m_NetTagBody.performance; }
        set { m_NetTagBody.performance = value; }
    }

    public int TagVoiceNumber {
        get { return m_NetTagBody.voice_number; }
        set { m_NetTagBody.voice_number = value; }
    }

    public int TagStyle {
        get { return m_NetTagBody.style; }
        set { m_NetTagBody.style = value; }
    }

    public string TagShapeName {
        get { return m_NetTagBody.shape_name; }
    }

    public int TagMuscleCategory {
        get { return m_NetTagBody.muscle_category; }
    }

    /// <summary>
    /// A bonus changed here does not update the derived full points; ResetTagFullStamina recomputes
    /// stamina only.
    /// </summary>
    public int TagBonusStaminaPoint {
        get { return m_NetTagBody.bonus_stamina_point; }
        set { m_NetTagBody.bonus_stamina_point = value; }
    }

    public int TagBonusGutsPoint {
        get { return m_NetTagBody.bonus_guts_point; }
        set { m_NetTagBody.bonus_guts_point = value; }
    }

    public int TagBonusTechnicPoint {
        get { return m_NetTagBody.bonus_technic_point; }
        set { m_NetTagBody.bonus_technic_point = value; }
    }

    public int TagBonusTwoPlatoons {
        get { return m_NetTagBody.bonus_two_platoons; }
        set { m_NetTagBody.bonus_two_platoons = value; }
    }

    public int TagBonusNeckLastingPoint {
        get { return m_NetTagBody.bonus_neck_lasting_point; }
        set { m_NetTagBody.bonus_neck_lasting_point = value; }
    }

    public int TagBonusArmLastingPoint {
        get { return m_NetTagBody.bonus_arm_lasting_point; }
        set { m_NetTagBody.bonus_arm_lasting_point = value; }
    }

    public int TagBonusLegLastingPoint {
        get { return m_NetTagBody.bonus_leg_lasting_point; }
        set { m_NetTagBody.bonus_leg_lasting_point = value; }
    }

    public int TagBonusWaistLastingPoint {
        get { return m_NetTagBody.bonus_waist_lasting_point; }
        set { m_NetTagBody.bonus_waist_lasting_point = value; }
    }

    /// <summary>
    /// Selects the tag deck (0–9) that ApplyTagFullParam reads.
    /// </summary>
    public int TagSkillSetId {
        get { return m_NetTagBody.skill_set_id; }
        set { m_NetTagBody.skill_set_id = value; }
    }

    /// <summary>
    /// Backed by sort_by.
    /// </summary>
    public int TagTwoPlatoonsSkill {
        get { return m_NetTagBody.sort_by; }
        set { m_NetTagBody.sort_by = value; }
    }

    /// <summary>
    /// Backed by sort_by_enhance_level; read-only.
    /// </summary>
    public int TagTwoPlatoonsSkillEnhanceLevel {
        get { return m_NetTagBody.sort_by_enhance_level; }
    }

    /// <summary>
    /// Changing the package changes the last entry of GetTagEditPartsParamId's table on its next
    /// call.
    /// </summary>
    public int TagPackage {
        get { return m_NetTagBody.package; }
        set { m_NetTagBody.package = value; }
    }

    public int TagWrestlerFileId {
        get { return m_NetTagBody.wrestler_file_id; }
    }

    public bool TagIsDressup {
        get { return m_NetTagBody.is_dressup; }
    }

    /// <summary>
    /// Same 1–5 stage rule and zero fallbacks as GetDailyBattleCount, applied to the tag list.
    /// </summary>
    public int GetTagDailyBattleCount( int stage ) {
        if( stage <= 0 || 5 < stage ) {
            return 0;
        }

        if( m_NetTagBody.daily_battle_count_list == null || m_NetTagBody.daily_battle_count_list.Length <= 0 ) {
            return 0;
        }

        int  index = stage - 1;
        return m_NetTagBody.daily_battle_count_list[index];
    }

    /// <summary>
    /// Read-only views of the tag body's option text; the tag Create* methods write option_001 and
    /// option_002.
    /// </summary>
    public string TagOption {
        get { return m_NetTagBody.option; }
    }

    public string TagOption02 {
        get { return m_NetTagBody.option_02; }
    }

    public string TagOption001 {
        get { return m_NetTagBody.option_001; }
    }

    public string TagOption002 {
        get { return m_NetTagBody.option_002; }
    }

    public string TagOption003 {
        get { return m_NetTagBody.option_003; }
    }
    
    /// <summary>
    /// Full tag stamina is param + (level-1)*30 + bonus*10. For example, 500 at level 4 with bonus
    /// 3 gives 500 + 90 + 30 = 620.
    /// </summary>
    public int GetTagFullStamina( int param, int level, int bonus ) {
        int  bonusLevel = ( level - 1 ) * 30;
        int  bonusParam = bonus * 10;

        int  param2 = param + bonusLevel + bonusParam;

        return param2;
    }

    /// <summary>
    /// Full tag guts is param + (level-1) + bonus. No 200 cap is applied here, unlike the value
    /// SetNetTagBody stores.
    /// </summary>
    public int GetTagFullGuts( int param, int level, int bonus ) {
        int  bonusLevel = ( level - 1 ) * 1;
        int  bonusParam = bonus;

        int  param2 = param + bonusLevel + bonusParam;

        return param2;
    }

    public void  SetDailyChampionNetBody( string jsonData, int number, string nickName )
    {
        // Replaces the champion body wholesale; fields missing from jsonData keep their defaults.
        m_DailyChampionNetBody = LitJson.JsonMapper.ToObject<DailyChampionDataNetBody>( jsonData );

        m_DailyChampionEditText = m_DailyChampionNetBody.option;

        // The param edit text is option_02 for a dressed-up champion and option otherwise, while
        // the appearance text is always option.
        m_DailyChampionParamEditText = m_DailyChampionNetBody.option_02;
        if( !m_DailyChampionNetBody.is_dressup ) {
            m_DailyChampionParamEditText = m_DailyChampionNetBody.option;
        }

        m_DailyChampionNumber = number;
        m_DailyChampionNickName = nickName;
        // The nickname argument overrides whatever the JSON held, so DailyChampionNickName and
        // DailyChampionNickName2 agree after this call.
        m_DailyChampionNetBody.nickname = nickName;

        // Builds a fresh battle record from the champion body. Team name, ids, file id, damage and
        // boss values are fixed, and the rest is copied from the parsed fields.
        m_DailyChampionWrestlerInfoData = new WrestlerInfoData();
        m_DailyChampionWrestlerInfoData.TeamName = "チャンピオン";
        m_DailyChampionWrestlerInfoData.Id = 10000;
        m_DailyChampionWrestlerInfoData.FileId = 1;
        m_DailyChampionWrestlerInfoData.SubId = 0;
        m_DailyChampionWrestlerInfoData.Name = m_DailyChampionNetBody.nickname;
        m_DailyChampionWrestlerInfoData.Level = m_DailyChampionNetBody.level;
        m_DailyChampionWrestlerInfoData.AppearanceRatio = 0;
        m_DailyChampionWrestlerInfoData.Appeal = m_DailyChampionNetBody.performance;
        m_DailyChampionWrestlerInfoData.Style = (BattleConst.eWrestlerType)m_DailyChampionNetBody.style;
        m_DailyChampionWrestlerInfoData.Stamina = m_DailyChampionNetBody.stamina_point;
        m_DailyChampionWrestlerInfoData.SkillId_1 = m_DailyChampionNetBody.skill1;
        m_DailyChampionWrestlerInfoData.SkillId_2 = m_DailyChampionNetBody.skill2;
        m_DailyChampionWrestlerInfoData.SkillId_3 = m_DailyChampionNetBody.skill3;
        m_DailyChampionWrestlerInfoData.AddSkillCnt_1 = m_DailyChampionNetBody.skill_count1;
        m_DailyChampionWrestlerInfoData.AddSkillCnt_2 = m_DailyChampionNetBody.skill_count2;
        m_DailyChampionWrestlerInfoData.AddSkillCnt_3 = m_DailyChampionNetBody.skill_count3;
        m_DailyChampionWrestlerInfoData.TotalDamage = 10000;
        m_DailyChampionWrestlerInfoData.Boss = 1000;
        m_DailyChampionWrestlerInfoData.CryNumber = m_DailyChampionNetBody.voice_number;
        m_DailyChampionWrestlerInfoData.GatsuPoint = m_DailyChampionNetBody.mental_point;

        Debug.Log( "デイリーチャンピオンレスラーデータ:" + jsonData );
        Debug.Log( "デイリーチャンピオン見た目edit:" + m_DailyChampionEditText );
        Debug.Log( "デイリーチャンピオンパラメータedit:" + m_DailyChampionParamEditText );
        Debug.Log( "デイリーチャンピオン第 " + m_DailyChampionNumber + " 代王者, 名前:" + nickName );
    }

    /// <summary>
    /// Before SetDailyChampionNetBody this shows the Init default: the text NULL on a new save,
    /// null after a load.
    /// </summary>
    public string DailyChampionNickName {
        get { return m_DailyChampionNetBody.nickname; }
    }

    public int DailyChampionWrestlerPointTotal {
        get { return m_DailyChampionNetBody.level; }
    }

    public int DailyChampionLevel {
        get { return m_DailyChampionNetBody.level; }
    }

    public int DailyChampionStyle {
        get { return m_DailyChampionNetBody.style; }
    }

    public int DailyChampionStaminaPoint {
        get { return m_DailyChampionNetBody.stamina_point; }
    }

    public int DailyChampionMentalPoint {
        get { return m_DailyChampionNetBody.mental_point; }
    }

    public int DailyChampionNeckDamage {
        get { return m_DailyChampionNetBody.neck_hp; }
    }

    public int DailyChampionArmDamage {
        get { return m_DailyChampionNetBody.arm_hp; }
    }

    public int DailyChampionLegDamage {
        get { return m_DailyChampionNetBody.leg_hp; }
    }

    public int DailyChampionWaistDamage {
        get { return m_DailyChampionNetBody.waist_hp; }
    }

    public int DailyChampionSkill1 {
        get { return m_DailyChampionNetBody.skill1; }
    }

    public int DailyChampionSkillCount1 {
        get { return m_DailyChampionNetBody.skill_count1; }
    }

    public int DailyChampionSkillEnhanceLevel1 {
        get { return m_DailyChampionNetBody.skill_enhance_level1; }
    }

    public int DailyChampionSkill2 {
        get { return m_DailyChampionNetBody.skill2; }
    }

    public int DailyChampionSkillCount2 {
        get { return m_DailyChampionNetBody.skill_count2; }
    }

    public int DailyChampionSkillEnhanceLevel2 {
        get { return m_DailyChampionNetBody.skill_enhance_level2; }
    }

    public int DailyChampionSkill3 {
        get { return m_DailyChampionNetBody.skill3; }
    }

    public int DailyChampionSkillCount3 {
        get { return m_DailyChampionNetBody.skill_count3; }
    }

    public int DailyChampionSkillEnhanceLevel3 {
        get { return m_DailyChampionNetBody.skill_enhance_level3; }
    }

    public int DailyChampionPerformance {
        get { return m_DailyChampionNetBody.performance; }
    }

    public int DailyChampionNeckLastingPoint {
        get { return m_DailyChampionNetBody.neck_lasting_point; }
    }

    public int DailyChampionArmLastingPoint {
        get { return m_DailyChampionNetBody.arm_lasting_point; }
    }

    public int DailyChampionLegLastingPoint {
        get { return m_DailyChampionNetBody.leg_lasting_point; }
    }

    public int DailyChampionWaistLastingPoint {
        get { return m_DailyChampionNetBody.waist_lasting_point; }
    }

    public int DailyChampionVoiceNumber {
        get { return m_DailyChampionNetBody.voice_number; }
    }

    public string DailyChampionShapeName {
        get { return m_DailyChampionNetBody.shape_name; }
    }

    public int DailyChampionHurtCategory {
        get { return m_DailyChampionNetBody.hurt_category; }
    }

    /// <summary>
    /// Both edit texts are set by SetDailyChampionNetBody and are empty after Init.
    /// </summary>
    public string DailyChampionEditText {
        get { return m_DailyChampionEditText; }
    }

    public string DailyChampionParamEditText {
        get { return m_DailyChampionParamEditText; }
    }

    /// <summary>
    /// Null until SetDailyChampionNetBody runs; Init resets it to null.
    /// </summary>
    public WrestlerInfoData DailyChampionWrestlerInfoData {
        get { return m_DailyChampionWrestlerInfoData; }
    }

    public int DailyChampionNumber {
        get { return m_DailyChampionNumber; }
    }

    /// <summary>
    /// Backed by a separate field that is empty until SetDailyChampionNetBody stores the nickname
    /// argument.
    /// </summary>
    public string DailyChampionNickName2 {
        get { return m_DailyChampionNickName; }
    }

    // タッグチーム情報.
    public void SetEnemyTagTeamData( MenuServerDataMan.TagTeamParam data ) {
        // Copies eleven fields into a new instance, so the stored object is never the caller's
        // instance itself.
        m_EnemyTagTeamData = new MenuServerDataMan.TagTeamParam();

        m_EnemyTagTeamData.m_ID = data.m_ID;
        m_EnemyTagTeamData.m_StageName = data.m_StageName;
        m_EnemyTagTeamData.m_TeamName = data.m_TeamName;
        m_EnemyTagTeamData.m_WrestlerID1 = data.m_WrestlerID1;
        m_EnemyTagTeamData.m_WrestlerID2 = data.m_WrestlerID2;
        m_EnemyTagTeamData.m_AppearanceRatio = data.m_AppearanceRatio;
        m_EnemyTagTeamData.m_BossFlag = data.m_BossFlag;
        m_EnemyTagTeamData.m_TwoPlatoonsSkillID = data.m_TwoPlatoonsSkillID;
        m_EnemyTagTeamData.m_BonusTwoPlatoons = data.m_BonusTwoPlatoons;
        m_EnemyTagTeamData.m_FriendshipPoint = data.m_FriendshipPoint;
        m_EnemyTagTeamData.m_BalancePoint = data.m_BalancePoint;
    }

    /// <summary>
    /// Null until SetEnemyTagTeamData runs; Init resets it to null.
    /// </summary>
    public MenuServerDataMan.TagTeamParam  EnemyTagTeamData {
        get { return m_EnemyTagTeamData; }
    }


    // 対戦相手情報.
    public string OppositionNickname {
        // Every Opposition getter dereferences m_OppositionNetBody, so SetOppositionNetBody must
        // run after Init before any of them is read.
        get { return m_OppositionNetBody.nickname; }
    }

    public int OppositionWrestlerPointTotal {
        get { return m_OppositionNetBody.wrestler_point; }
    }

    public int OppositionLevel {
        get { return m_OppositionNetBody.level; }
    }

    public int OppositionStageNumber {
        get { return m_OppositionNetBody.stage_number; }
    }

    public int OppositionStyle {
        get { return m_OppositionNetBody.style; }
    }

    public int OppositionStaminaPoint {
        get { return m_OppositionNetBody.stamina_point; }
    }

    public int OppositionMentalPoint {
        get { return m_OppositionNetBody.mental_point; }
    }

    public int OppositionNeckDamage {
        get { return m_OppositionNetBody.neck_hp; }
    }

    public int OppositionArmDamage {
        get { return m_OppositionNetBody.arm_hp; }
    }

    public int OppositionLegDamage {
        get { return m_OppositionNetBody.leg_hp; }
    }

    public int OppositionWaistDamage {
        get { return m_OppositionNetBody.waist_hp; }
    }

    public int OppositionSkill1 {
        get { return m_OppositionNetBody.skill1; }
    }

    public int OppositionSkillCount1 {
        get { return m_OppositionNetBody.skill_count1; }
    }

    public int OppositionSkillEnhanceLevel1 {
        get { return m_OppositionNetBody.skill_enhance_level1; }
    }

    public int OppositionSkill2 {
        get { return m_OppositionNetBody.skill2; }
    }

    public int OppositionSkillCount2 {
        get { return m_OppositionNetBody.skill_count2; }
    }

    public int OppositionSkillEnhanceLevel2 {
        get { return m_OppositionNetBody.skill_enhance_level2; }
    }

    public int OppositionSkill3 {
        get { return m_OppositionNetBody.skill3; }
    }

    public int OppositionSkillCount3 {
        get { return m_OppositionNetBody.skill_count3; }
    }

    public int OppositionSkillEnhanceLevel3 {
        get { return m_OppositionNetBody.skill_enhance_level3; }
    }

    public int OppositionPerformance {
        get { return m_OppositionNetBody.performance; }
    }

    public int OppositionNeckLastingPoint {
        get { return m_OppositionNetBody.neck_lasting_point; }
    }

    public int OppositionArmLastingPoint {
        get { return m_OppositionNetBody.arm_lasting_point; }
    }

    public int OppositionLegLastingPoint {
        get { return m_OppositionNetBody.leg_lasting_point; }
    }

    public int OppositionWaistLastingPoint {
        get { return m_OppositionNetBody.waist_lasting_point; }
    }

    public int OppositionVoiceNumber {
        get { return m_OppositionNetBody.voice_number; }
    }

    /// <summary>
    /// Same first-match search as GetRanking, with -1 for no match; the opponent's Ranking must be
    /// non-null.
    /// </summary>
    public int OppositionGetRanking( int category )
    {
        int  result = -1;

        if( m_OppositionNetBody.Ranking.Length > 0 ) {
            for( int index=0; index<m_OppositionNetBody.Ranking.Length; index++ ) {
                if( m_OppositionNetBody.Ranking[index].category == category ) {
                    result = m_OppositionNetBody.Ranking[index].ranking;
                    break;
                }
            }
        }

        return result;
    }

    public string OppositionShapeName {
        get { return m_OppositionNetBody.shape_name; }
    }

    public int OppositionHurtCategory {
        get { return m_OppositionNetBody.hurt_category; }
    }

    public int OppositionEventBurstType {
        get { return m_OppositionNetBody.event_burst_type; }
    }

    /// <summary>
    /// Set from outside; Init resets it to empty.
    /// </summary>
    public string OppositionParamEditText {
        get { return m_OppositionParamEditText; }
        set { m_OppositionParamEditText = value; }
    }



    ////////////////////////////////////////////////////////////////////////
//    
//                      ここからタッグ情報.
//
////////////////////////////////////////////////////////////////////////
    public string OppositionTagNickName {
        // The opponent tag getters and setters need SetOppositionNetTagBody to have run, because
        // Init leaves the opponent tag body null.
        get { return m_OppositionNetTagBody.nickname; }
        set { m_OppositionNetTagBody.nickname = value; }
    }

    /// <summary>
    /// Same 17-entry fixed table as GetTagEditPartsParamId, ending with the opponent's package.
    /// </summary>
    public int[] OppositionGetTagEditPartsParamId() {
        int[] tagParamEditParts = {
            8,
            104,
            233,
            143,
            131,
            243,
            0,
            258,
            313,
            318,
            506,
            329,
            373,
            395,
            0,
            411,
            m_OppositionNetTagBody.package
        };
        return tagParamEditParts;
    }

    /// <summary>
    /// Opponent level also scales the two GetOppositionTagFull* results.
    /// </summary>
    public int OppositionTagLevel {
        get { return m_OppositionNetTagBody.level; }
    }

    public int OppositionTagStaminaPoint {
        get { return m_OppositionNetTagBody.stamina_point; }
    }

    public int OppositionTagMentalPoint {
        get { return m_OppositionNetTagBody.mental_point; }
    }

    public int OppositionTagWrestlerPoint {
        get { return m_OppositionNetTagBody.wrestler_point; }
    }

    public int OppositionTagNeckDamage {
        get { return m_OppositionNetTagBody.neck_hp; }
    }

    public int OppositionTagArmDamage {
        get { return m_OppositionNetTagBody.arm_hp; }
    }

    public int OppositionTagLegDamage {
        get { return m_OppositionNetTagBody.leg_hp; }
    }

    public int OppositionTagWaistDamage {
        get { return m_OppositionNetTagBody.waist_hp; }
    }

    public int OppositionTagHurtCategory {
        get { return m_OppositionNetTagBody.hurt_category; }
    }

    public int OppositionTagLose {
        get { return m_OppositionNetTagBody.lose; }
    }

    public int OppositionTagWin {
        get { return m_OppositionNetTagBody.win; }
    }

    public int OppositionTagVsLose {
        get { return m_OppositionNetTagBody.vs_lose; }
    }

    public int OppositionTagVsWin {
        get { return m_OppositionNetTagBody.vs_win; }
    }
    
    public int OppositionTagSkill1 {
        get { return m_OppositionNetTagBody.skill1; }
        set { m_OppositionNetTagBody.skill1 = value; }
    }

    public int OppositionTagSkillCount1 {
        get { return m_OppositionNetTagBody.skill_count1; }
    }

    public int OppositionTagSkillEnhanceLevel1 {
        get { return m_OppositionNetTagBody.skill_enhance_level1; }
    }

    public int OppositionTagSkill2 {
        get { return m_OppositionNetTagBody.skill2; }
        set { m_OppositionNetTagBody.skill2 = value; }
    }

    public int OppositionTagSkillCount2 {
        get { return m_OppositionNetTagBody.skill_count2; }
    }

    public int OppositionTagSkillEnhanceLevel2 {
        get { return m_OppositionNetTagBody.skill_enhance_level2; }
    }

    public int OppositionTagSkill3 {
        get { return m_OppositionNetTagBody.skill3; }
        set { m_OppositionNetTagBody.skill3 = value; }
    }

    public int OppositionTagSkillCount3 {
        get { return m_OppositionNetTagBody.skill_count3; }
    }

    public int OppositionTagSkillEnhanceLevel3 {
        get { return m_OppositionNetTagBody.skill_enhance_level3; }
    }

    public int OppositionTagPerformance {
        get { return m_OppositionNetTagBody.performance; }
        set { m_OppositionNetTagBody.performance = value; }
    }

    public int OppositionTagVoiceNumber {
        get { return m_OppositionNetTagBody.voice_number; }
        set { m_OppositionNetTagBody.voice_number = value; }
    }

    public int OppositionTagStyle {
        get { return m_OppositionNetTagBody.style; }
        set { m_OppositionNetTagBody.style = value; }
    }

    public int OppositionTagBonusStaminaPoint {
        get { return m_OppositionNetTagBody.bonus_stamina_point; }
        set { m_OppositionNetTagBody.bonus_stamina_point = value; }
    }

    public int OppositionTagBonusGutsPoint {
        get { return m_OppositionNetTagBody.bonus_guts_point; }
        set { m_OppositionNetTagBody.bonus_guts_point = value; }
    }

    public int OppositionTagBonusTechnicPoint {
        get { return m_OppositionNetTagBody.bonus_technic_point; }
        set { m_OppositionNetTagBody.bonus_technic_point = value; }
    }

    public int OppositionTagBonusTwoPlatoons {
        get { return m_OppositionNetTagBody.bonus_two_platoons; }
        set { m_OppositionNetTagBody.bonus_two_platoons = value; }
    }

    public int OppositionTagSkillSetId {
        get { return m_OppositionNetTagBody.skill_set_id; }
        set { m_OppositionNetTagBody.skill_set_id = value; }
    }

    /// <summary>
    /// Backed by the opponent's sort_by field.
    /// </summary>
    public int OppositionTagTwoPlatoonsSkill {
        get { return m_OppositionNetTagBody.sort_by; }
        set { m_OppositionNetTagBody.sort_by = value; }
    }

    public int OppositionTagTwoPlatoonsSkillEnhanceLevel {
        get { return m_OppositionNetTagBody.sort_by_enhance_level; }
    }

    public int OppositionTagPackage {
        get { return m_OppositionNetTagBody.package; }
        set { m_OppositionNetTagBody.package = value; }
    }

    /// <summary>
    /// Same formula as GetTagFullStamina, using the opponent's stamina, level and stamina bonus.
    /// </summary>
    public int GetOppositionTagFullStamina() {
        int  bonusLevel = ( m_OppositionNetTagBody.level - 1 ) * 30;
        int  bonusParam = m_OppositionNetTagBody.bonus_stamina_point * 10;

        int  param2 = m_OppositionNetTagBody.stamina_point + bonusLevel + bonusParam;

        return param2;
    }

    /// <summary>
    /// Same formula as GetTagFullGuts with the opponent's values; no 200 cap is applied.
    /// </summary>
    public int GetOppositionTagFullGuts() {
        int  bonusLevel = ( m_OppositionNetTagBody.level - 1 ) * 1;
        int  bonusParam = m_OppositionNetTagBody.bonus_guts_point;

        int  param2 = m_OppositionNetTagBody.mental_point + bonusLevel + bonusParam;

        return param2;
    }

    private string GetUserDataPath()
    {
        // The save file name userdata.dat is appended to this path by Init, Save and Load.
        return Application.persistentDataPath + "/";
    }

	private string MakeSaveData()
	{
		// Pretty-printed JSON of the saved body only; the net, tag and temp bodies are not
		// included.
		string text = ToJsonText( m_Body, true );

		// Whatever Encryption.EncryptString returns is exactly what Save writes to the file.
		string saveData = Encryption.EncryptString(text);
		return saveData;
	}


    private void DecodeSaveData( string data )
    {
		// Reverses MakeSaveData: Encryption.DecryptString, then LitJson into a new UserDataBody
		// that replaces m_Body.
		string text = Encryption.DecryptString(data);

        m_Body = LitJson.JsonMapper.ToObject<UserDataBody>( text );
        // Empty id or password strings become null, matching the null a new save starts with.
        if( m_Body.m_UserId != null && m_Body.m_UserId.Length == 0 ) {
            m_Body.m_UserId = null;
        }
        if( m_Body.m_Password != null && m_Body.m_Password.Length == 0 ) {
            m_Body.m_Password = null;
        }
    }

    public void DebugLogTutorialStage9( string comment ) {
    }

    /// <summary>
    /// Overwrites userdata.dat with the current m_Body; file errors from File.WriteAllText
    /// propagate to the caller.
    /// </summary>
    public void	Save()
    {
        DebugLogTutorialStage9( "ユーザーデータセーブ" );

        string filepath = GetUserDataPath() + "userdata.dat";
        System.IO.File.WriteAllText(filepath, MakeSaveData());
    }

    public void	Load()
    {
        string filepath = GetUserDataPath() + "userdata.dat";
        // Replaces m_Body from the file without running InitCheckData; Init runs that repair right
        // after its own Load call.
        DecodeSaveData( System.IO.File.ReadAllText(filepath) );

        DebugLogTutorialStage9( "ユーザーデータロード" );
    }


    /// <summary>
    /// Replaces the net body from jsonData, then applies the optional Option and UserBuff objects.
    /// Call order matters here: m_GameMatchMode must already be set, and the retry-boss and
    /// extra-fight arrays are overwritten when Option is present.
    /// </summary>
    public void  SetNetBody( string jsonData ) {
        // A new object each call, so fields absent from jsonData reset to defaults rather than
        // keeping earlier values.
        m_NetBody = LitJson.JsonMapper.ToObject<UserDataNetBody>( jsonData );

        // A second, untyped parse reaches the nested Option and UserBuff objects, which the typed
        // body has no fields for.
        LitJson.JsonData json1 = LitJson.JsonMapper.ToObject( jsonData );

		// オプションの設定.
        if( MenuCommon.IsJsonDataContainsKey( json1, "Option" ) ) {
	        // Nested option strings override any top-level option_00x values the typed parse
	        // filled.
	        if( MenuCommon.IsJsonDataContainsKey( json1["Option"], "option_001") ) {
		        m_NetBody.option_001 = (string)json1["Option"]["option_001"];
	        }
	        if( MenuCommon.IsJsonDataContainsKey( json1["Option"], "option_002") ) {
		        m_NetBody.option_002 = (string)json1["Option"]["option_002"];
	        }
	        if( MenuCommon.IsJsonDataContainsKey( json1["Option"], "option_003") ) {
		        m_NetBody.option_003 = (string)json1["Option"]["option_003"];
	        }

            // The analyzers run only when Option exists and after the three strings are copied in,
            // so they parse the nested values.
            AnalyzeRetryBossText();
            AnalyzeExtraFightText();
        }

        // Only raises the request flag; nothing here lowers it when is_vs_warning is false.
        if( m_NetBody.is_vs_warning ) {
            m_TempBody.request_vs_warning_message = true;
        }

        if( MenuCommon.IsJsonDataContainsKey( json1, "UserBuff" ) ) {
            // type, value and rest_time are read without checks, so all three must be present in
            // UserBuff.
            int  type = (int)json1["UserBuff"]["type"];
            int  buff = (int)json1["UserBuff"]["value"];
            int  restTime = (int)json1["UserBuff"]["rest_time"];
            // In TAG match mode the buff is forced to type 0, rate 0.0 and rest 0.
            if( m_GameMatchMode == eMatch.TAG ) {
                type = 0;
                buff = 0;
                restTime = 0;
            }
            MonoSingleton<UserData>.instance.ItemBonusType = type;
            // The percent becomes a rate: a value of 150 gives 1.5, and a value of 0 gives 0.0.
            MonoSingleton<UserData>.instance.ItemBonusRate = (float)( buff / 100.0f );
            MonoSingleton<UserData>.instance.ItemBonusRest = restTime;
        }
    }
    public string GetNetBodyJson() {
        // Compact JSON of the whole net body. The option strings appear as top-level keys, not
        // under an Option object.
        string text = ToJsonText( m_NetBody, false );
        return text;
    }

    /// <summary>
    /// Replaces the tag body and unpacks its Option object the same way SetNetBody does. Only the
    /// retry-boss text is analyzed. It then recomputes the tag full stamina, guts and lasting
    /// points from level and bonuses.
    /// </summary>
    public void  SetNetTagBody( string jsonData ) {
        m_NetTagBody = LitJson.JsonMapper.ToObject<UserTagDataNetBody>( jsonData );

        LitJson.JsonData json1 = LitJson.JsonMapper.ToObject( jsonData );

		// オプションの設定.
        if( MenuCommon.IsJsonDataContainsKey( json1, "Option" ) ) {
	        if( MenuCommon.IsJsonDataContainsKey( json1["Option"], "option_001") ) {
		        m_NetTagBody.option_001 = (string)json1["Option"]["option_001"];
	        }
	        if( MenuCommon.IsJsonDataContainsKey( json1["Option"], "option_002") ) {
		        m_NetTagBody.option_002 = (string)json1["Option"]["option_002"];
	        }
	        if( MenuCommon.IsJsonDataContainsKey( json1["Option"], "option_003") ) {
		        m_NetTagBody.option_003 = (string)json1["Option"]["option_003"];
	        }

            AnalyzeTagRetryBossText();
        }

		{
			// Example: stamina 500 at level 4 with bonus 3 gives 500 + 90 + 30 = 620, the same
			// formula as GetTagFullStamina.
			int  bonusLevel = ( m_NetTagBody.level - 1 ) * 30;
			int  bonusParam = m_NetTagBody.bonus_stamina_point * 10;

			m_TempBody.tag_stamina_full_point = m_NetTagBody.stamina_point + bonusLevel + bonusParam;
		}
		{
            int  bonusLevel = ( m_NetTagBody.level - 1 ) * 1;
            int  bonusParam = m_NetTagBody.bonus_guts_point;

            m_TempBody.tag_guts_full_point = m_NetTagBody.mental_point + bonusLevel + bonusParam;
            // Guts is capped at 200. Mental 150 at level 61 with bonus 5 gives 150 + 60 + 5 = 215,
            // stored as 200.
            if( m_TempBody.tag_guts_full_point > 200 ) {
                m_TempBody.tag_guts_full_point = 200;
            }
		}
		{
            int  bonusLevel = ( m_NetTagBody.level - 1 ) * 3;
            int  bonusParam = m_NetTagBody.bonus_neck_lasting_point;

            // Lasting values have no base stat, only (level-1)*3 plus the bonus, capped at 250.
            // Level 10 with bonus 20 gives 27 + 20 = 47, and level 80 with bonus 30 gives 267,
            // stored as 250.
            m_TempBody.tag_neck_lasting_full_point = bonusLevel + bonusParam;
            if( m_TempBody.tag_neck_lasting_full_point > 250 ) {
                m_TempBody.tag_neck_lasting_full_point = 250;
            }
		}
		{
            int  bonusLevel = ( m_NetTagBody.level - 1 ) * 3;
            int  bonus = m_NetTagBody.bonus_arm_lasting_point;
            m_TempBody.tag_arm_lasting_full_point = bonusLevel + bonus;
            if( m_TempBody.tag_arm_lasting_full_point > 250 ) {
                m_TempBody.tag_arm_lasting_full_point = 250;
            }
		}
		{
            int  bonusLevel = ( m_NetTagBody.level - 1 ) * 3;
            int  bonus = m_NetTagBody.bonus_waist_lasting_point;
            m_TempBody.tag_waist_lasting_full_point = bonusLevel + bonus;
            if( m_TempBody.tag_waist_lasting_full_point > 250 ) {
                m_TempBody.tag_waist_lasting_full_point = 250;
            }
		}
		{
            int  bonusLevel = ( m_NetTagBody.level - 1 ) * 3;
            int  bonus = m_NetTagBody.bonus_leg_lasting_point;
            m_TempBody.tag_leg_lasting_full_point = bonusLevel + bonus;
            if( m_TempBody.tag_leg_lasting_full_point > 250 ) {
                m_TempBody.tag_leg_lasting_full_point = 250;
            }
		}
    }
    /// <summary>
    /// Recomputes only the full stamina from the current tag body, replacing any value set through
    /// TagStaminaFullPoint.
    /// </summary>
    public void  ResetTagFullStamina() {
			int  bonusLevel = ( m_NetTagBody.level - 1 ) * 30;
			int  bonusParam = m_NetTagBody.bonus_stamina_point * 10;

            m_TempBody.tag_stamina_full_point = m_NetTagBody.stamina_point + bonusLevel + bonusParam;
    }
    public string GetNetTagBodyJson() {
        // The tag body's JSON is wrapped as the value of a UserTag key, unlike GetNetBodyJson,
        // which returns the body unwrapped.
        string text = "{\"UserTag\":" + ToJsonText( m_NetTagBody, false ) + "}";
        return text;
    }

    /// <summary>
    /// Replaces any earlier opponent with a body parsed from jsonData. Unlike SetNetBody, it reads
    /// no Option or UserBuff data.
    /// </summary>
    public void  SetOppositionNetBody( string jsonData ) {
        if( m_OppositionNetBody != null ) {
            m_OppositionNetBody = null;
        }
        m_OppositionNetBody = new UserDataNetBody();
        m_OppositionNetBody = LitJson.JsonMapper.ToObject<UserDataNetBody>( jsonData );
    }

    /// <summary>
    /// Same replacement for the opponent tag body. No derived stats or retry data are computed for
    /// it here.
    /// </summary>
    public void  SetOppositionNetTagBody( string jsonData ) {
        if( m_OppositionNetTagBody != null ) {
            m_OppositionNetTagBody = null;
        }
        m_OppositionNetTagBody = new UserTagDataNetBody();
        m_OppositionNetTagBody = LitJson.JsonMapper.ToObject<UserTagDataNetBody>( jsonData );
    }
}
