/// <summary>
/// 実績情報データ.
/// </summary>
public class AchievementInfoData
{
    /// <summary>
    /// 実績カテゴリ.
    /// </summary>
    public enum eCategory : int
    {
        /// <summary>
        /// Values start at 1, so the stored Category number compares to these directly; ListSort
        /// separates LEVEL_UP from every other category.
        /// </summary>
        LEVEL_UP = 1,
        STAGE_CLEAR,
        ACCESS,
        WIN,
        TECHNIC_WIN,
        POPULAR_POINT,
        COMEBACK_WIN,
        VS_COUNT,
        VS_WIN,
        VS_LOSE,
		HAVE_SKILL,
		ENHANCE_SKILL,

        /// <summary>
        /// MAX aliases the last real category rather than one past it, so a loop bound on MAX must
        /// be inclusive.
        /// </summary>
        MAX = ENHANCE_SKILL,

        CONTINUE_WIN = ENHANCE_SKILL + 1, // 連勝 (Value2 を使う)
        CONTINUE_WIN_ALL_TIME,  // 通算の連勝 (Value2 を使う)

        // 1回勝つ: ステージクリアと同じ (Value はステージ番号).
        ONCE_WIN = STAGE_CLEAR,
    };
    public enum eItemKind : int
    {
        MONEY = 0,
        GOLD,
        CONSUME_ITEM,
        EDIT_PARTS,
        TECHNIC,
        PERFORMANCE,
        VOICE,
        TRIVIA,

        /// <summary>
        /// MAX is one past TRIVIA and is only a count, never a kind a bonus gets.
        /// </summary>
        MAX,
    };

    public class BonusData
    {
        public eItemKind ItemKind;
        public int ItemId;
        public int Value;
    }

    public int  Id;                 //!< 管理ID.
    public string Title;            //!< タイトル.
    public int SortBy;              //! ソート.
    public int Category;            //!< カテゴリ.
    public int Value;               //!< 目的値.
    public int Value2;              //!< 目的値サブ.
    /// <summary>
    /// Bonus always has BonusNum entries, since both come from the same JSON array length.
    /// </summary>
    public BonusData[] Bonus;       //!< 報酬ボーナス.
    public int BonusNum;            //!< 報酬ボーナス種類.

    public bool TagFlag;            //!<　通常に対しタグ付きか.
}
