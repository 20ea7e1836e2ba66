/// <summary>
/// 消費アイテムパラメータ.
/// </summary>
public class ConsumeItemData
{
    /// <summary>
    /// アイテム振る舞い.
    /// </summary>
    public enum eItemEffect : int
    {
        /// <summary>
        /// 効果無し.
        /// </summary>
        NON = 0,
        /// <summary>
        /// 行動力回復.
        /// </summary>
        RECOVER_ACTION_POINT,
        /// <summary>
        /// スタミナ増強.
        /// </summary>
        GROW_STAMINA,
        /// <summary>
        /// 根性増強.
        /// </summary>
        GROW_GUTS,
        /// <summary>
        /// コンディション回復.
        /// </summary>
        RECOVER_CONDITION,
        /// <summary>
        /// 首HP増強.
        /// </summary>
        GROW_HP_NECK,
        /// <summary>
        /// 腕HP増強.
        /// </summary>
        GROW_HP_ARM,
        /// <summary>
        /// 腰HP増強.
        /// </summary>
        GROW_HP_WAIST,
        /// <summary>
        /// 脚HP増強.
        /// </summary>
        GROW_HP_LEG,
        /// <summary>
        /// 怪我の全回復.
        /// </summary>
        RECOVER_INJURY,
        /// <summary>
        /// 各関節技0LVの技数増加.
        /// </summary>
        COUNT_UP_USE_SKILL_LV2,
        /// <summary>
        /// 各関節技1LVの技数増加.
        /// </summary>
        COUNT_UP_USE_SKILL_LV3,
        /// <summary>
        /// 各関節技2LVの技数増加.
        /// </summary>
        COUNT_UP_USE_SKILL_LV4,
        /// <summary>
        /// 各関節技3LVの技数増加.
        /// </summary>
        COUNT_UP_USE_SKILL_LV5,
        /// <summary>
        /// 打撃技数増加.
        /// </summary>
        COUNT_UP_USE_SKILL_STRIKE,
        /// <summary>
        /// 絞め技数増加.
        /// </summary>
        COUNT_UP_USE_SKILL_CHOKE,
        /// <summary>
        /// 投げ技数増加.
        /// </summary>
        COUNT_UP_USE_SKILL_FLIP,
        /// <summary>
        /// 飛び技数増加.
        /// </summary>
        COUNT_UP_USE_SKILL_JUMP,
        /// <summary>
        /// 技全て数増加.
        /// </summary>
        COUNT_UP_USE_SKILL_ALL,
        /// <summary>
        /// ジュニア体質化.
        /// </summary>
        CHANGE_PHYSIQUE_JR,
        /// <summary>
        /// ヘビー級体質化.
        /// </summary>
        CHANGE_PHYSIQUE_HEAVY,
        /// <summary>
        /// スーパーヘビー級体質化.
        /// </summary>
        CHANGE_PHYSIQUE_SUPER_HEAVY,
        /// <summary>
        /// デブ体質化.
        /// </summary>
        CHANGE_PHYSIQUE_FAT,
        /// <summary>
        /// マッチョ体質化.
        /// </summary>
        CHANGE_PHYSIQUE_MUSCLE,
        /// <summary>
        /// ファイトスタイル肉弾.
        /// </summary>
        CHANGE_STYLE_STRONG,
        /// <summary>
        /// ファイトスタイル関節.
        /// </summary>
        CHANGE_STYLE_SUBMISSION,
        /// <summary>
        /// ファイトスタイルパワー.
        /// </summary>
        CHANGE_STYLE_POWER,
        /// <summary>
        /// ファイトスタイル打撃.
        /// </summary>
        CHANGE_STYLE_STRIKE,
		/// <summary>
		/// 各関節技LV0を関節技LV1まで上げる.
		/// </summary>
		DISCIPLINE_USE_SKILL_LV0 = 54,
		/// <summary>
		/// 各関節技LV1を関節技LV2まで上げる.
		/// </summary>
		DISCIPLINE_USE_SKILL_LV1 = 55,
		/// <summary>
		/// 各関節技LV2を関節技LV3まで上げる.
		/// </summary>
		DISCIPLINE_USE_SKILL_LV2 = 56,
		/// <summary>
		/// 各関節技LV3を関節技LV4まで上げる.
		/// </summary>
		DISCIPLINE_USE_SKILL_LV3 = 57,
		/// <summary>
		/// 各関節技LV4を関節技LV5まで上げる.
		/// </summary>
		DISCIPLINE_USE_SKILL_LV4 = 58,
		/// <summary>
		/// 各関節技LV5を関節技LV6まで上げる.
		/// </summary>
		DISCIPLINE_USE_SKILL_LV5 = 59,
		/// <summary>
		/// 打撃技を以下同下.
		/// </summary>
		DISCIPLINE_USE_SKILL_STRIKE = 51,
		/// <summary>
		/// 絞め技.
		/// </summary>
		DISCIPLINE_USE_SKILL_CHOKE = 52,
		/// <summary>
		/// 投げ技.
		/// </summary>
		DISCIPLINE_USE_SKILL_FLIP = 53,
		/// <summary>
		/// 技全て.
		/// </summary>
		DISCIPLINE_USE_SKILL_ALL = 50,
        /// <summary>
        /// ガチャを引くアイテム.
        /// </summary>
        PLAY_GACHA = 100,
        /// <summary>
        /// 背景壁紙変更.
        /// </summary>
        CHANGE_WALLPAPER = 150,
		/// <summary>
		/// 行動力回復.
		/// </summary>
		RECOVER_EVENT_ACTION_POINT = 30,
        /// <summary>
        /// タグチケットボーナスを選択に変更.
        /// </summary>
        TAG_BONUS_SELECT = 200,
        /// <summary>
        /// レスラーポイント増加.
        /// </summary>
        UP_GET_WRESTLER_POINT = 250,

        /// <summary>
        /// パーツ解放 (髪型 .. トップスのジッパー). The project holds no effect numbers for these
        /// parts-unlock items; they take the numbers after UP_GET_WRESTLER_POINT.
        /// </summary>
        OPEN_HAIR = 300,
        OPEN_TOPS_ZIPPLE = 301,

        // Range names the item screens use for the groups above.
        SKILL_COUNT_UP_BEGIN = COUNT_UP_USE_SKILL_LV2,
        SKILL_COUNT_UP_END = COUNT_UP_USE_SKILL_ALL,
        SKILLCUTIN_CLIMAX = COUNT_UP_USE_SKILL_LV2,
        SPSKILLCUTIN_CRITICAL = COUNT_UP_USE_SKILL_ALL,
        SKILL_DISCIPLINE_START = DISCIPLINE_USE_SKILL_ALL,
        SKILL_DISCIPLINE_END = DISCIPLINE_USE_SKILL_LV5,
        DISCIPLINE_1 = DISCIPLINE_USE_SKILL_ALL,
        DISCIPLINE_10 = DISCIPLINE_USE_SKILL_LV5,
        // Body-change names (jr, heavy, super_heavy, sumou, macho) for the physique group.
        CHANGE_JR = CHANGE_PHYSIQUE_JR,
        CHANGE_BIG = CHANGE_PHYSIQUE_HEAVY,
        CHANGE_MACHO = CHANGE_PHYSIQUE_MUSCLE,
        CHANGE_MACHO_2 = CHANGE_PHYSIQUE_MUSCLE,

        /// <summary>
        /// MAX works out to 42, below the explicitly numbered values such as PLAY_GACHA at 100, so
        /// it is not an upper bound on effects.
        /// </summary>
        MAX = CHANGE_STYLE_STRIKE + 15,
        /// <summary>
        /// NULL is -1 and is not the default; a new item with no effects keeps NON.
        /// </summary>
        NULL = -1
    };

    /// <summary>
    /// パートナー使用.
    /// </summary>
    public enum ePartnerUse : int
    {
        /// <summary>
        /// メインレスラーのみ使える.
        /// </summary>
        USE_MAIN = 0,
        /// <summary>
        /// パートナーレスラーのみ使える.
        /// </summary>
        USE_PARTNER,
        /// <summary>
        /// 使えない.
        /// </summary>
        NOT_USE,
        /// <summary>
        /// パートナーレスラーのみ使える.
        /// </summary>
        ONLY_PARTNER,

        /// <summary>
        /// MAX counts the four partner-use values; UsePartner is stored as a plain int and is not
        /// checked against it.
        /// </summary>
        MAX,
    };

    public int ID;                  //!< hash値.
    public string Name;             //!< アイテム名.
    public string Description;      //!< 説明.
    /// <summary>
    /// Number of effect entries read from JSON; only the last effect's category and value survive
    /// in ItemEffect and Value.
    /// </summary>
    public int EffectNum;           //!< 使用時効果回数.

    public int RecoverActionPoint;  //!< 回復値行動力.
    public int GrowStamina;         //!< スタミナ増強値
    public int GrowGuts;            //!< 根性増強値
    public int RecoverCondition;    //!< コンディション回復.
    public int GrowHpNeck;          //!< 首HP増強値.
    public int GrowHpArm;           //!< 腕HP増強値.
    public int GrowHpWaist;         //!< 腰HP増強値.
    public int GrowHpLeg;           //!< 脚HP増強値.
    public int RecoverInjury;       //!< 怪我の回復値.
    /// <summary>
    /// Set only for effects without their own field, so stat-boost items keep NON here.
    /// </summary>
    public eItemEffect ItemEffect;  //!< アイテムの効果.
    public int Value;               //!< アイテムの効果値.
	public int SalePrice;			//!< 売却金額.
    public int SortBy;              //!< ソート.

    public bool IsSale;             //!< 販売可フラグ.
    public bool IsOnlyOne;          //!< 所持できるのは1つか.
    public int UsePartner;          //!< パートナーの使用の可否.
    public int OnceNum;             //!< ガチャアイテムの回数.
    /// <summary>
    /// Starts at 0 on load and is filled from user data; the Add path caps it at 99.
    /// </summary>
    public int HaveNum;             //!< 所持数.

    /// <summary>
    /// False if any effect is a recovery effect or falls through to the default branch.
    /// </summary>
    public bool IsUseMulti;         //!< 何個でも使える.
};
