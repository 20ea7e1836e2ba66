/*
 * Declares the enums and plain data-holder classes nested in the partial MenuServerDataMan: item
 * kinds, ways items are obtained, server request kinds, mail categories, rankings, prices and
 * difficulties, plus records for tournaments, stages, shop items, missions, trainers and gacha,
 * GPS and serial rewards. In every enum here except eGachaGroup, MAX is one past the highest value
 * before it, so it works as a count and array size; NULL is -1 and aliases come after MAX. Most
 * holder classes reset their fields in a constructor or a Clear method. Their arrays are either
 * fixed in size (3, 8, 10 or one per difficulty) or allocated later by sizing methods. Several
 * classes keep parallel item arrays (kind, ID, amount) that are read with the same index.
 */
using System;
using UnityEngine;

public partial class MenuServerDataMan : MonoBehaviour
{
	/// <summary>
	/// NON takes 0 and the five titles take 1 to 5, so MAX is 6. A loop up to MAX therefore covers
	/// only this first block.
	/// </summary>
	public enum eChampion : int
	{
		NON			= 0,
		YOUNG_LION,						// 若獅子
		IWGP_JR_HEAVY,					// IWGPジュニアヘビー
		NEVER_OPEN_WEIGHT,				// ネバーオープンヘビー
		IWGP_INTERCONTINENTAL,			// IWGPインターコンチネンタル
		IWGP_HEAVY,						// IWGPヘビー

		MAX,
		NULL		= -1,

		/// <summary>
		/// Assigning MAX restarts implicit numbering at 6, so the YAROUZE members become 6, 7 and 8
		/// and TOTAL_MAX is 9; only a loop up to TOTAL_MAX reaches them. NULL above is explicit, so
		/// it shifts nothing, but a member without an initializer placed right after NULL would get
		/// 0 and share NON's value.
		/// </summary>
		YAROUZE_OPEN_WEIGHT		= MAX,
		YAROUZE_DAILY,
		YAROUZE_TAG_OPEN_WEIGHT,

		TOTAL_MAX
	};

	/// <summary>
	/// Members run from NON at 0 to PICKUP_05_SPECIAL at 21, and MAX is set equal to that last
	/// value rather than one past it. An array indexed by group therefore needs MAX + 1 slots, and
	/// a loop written as i &lt; MAX skips PICKUP_05_SPECIAL.
	/// </summary>
	public enum eGachaGroup : int
	{
		NON			= 0,
		DAILY,
		DAILY_SPECIAL,
		EVENT,
		CONTINUE_01,
		CONTINUE_01_SPECIAL,
		CONTINUE_10,
		CONTINUE_10_SPECIAL,
		SKILL_01,
		SKILL_01_SPECIAL,
		SKILL_10,
		SKILL_10_SPECIAL,
		LIMITED_TIME,
		LIMITED_TIME_2,
		SKILL,
		COSTUME,
		PERFORMANCE,
		VOICE,
		PICKUP_01,
		PICKUP_01_SPECIAL,
		PICKUP_05,
		PICKUP_05_SPECIAL,

		MAX			= PICKUP_05_SPECIAL,
		NULL		= -1
	};

	/// <summary>
	/// MONEY is explicitly 0, so default(eItemKind), an unset field or a fresh array element, reads
	/// as MONEY and not NULL. That is why holder classes below assign eItemKind.NULL themselves.
	/// TRIVIA is 7 and MAX is 8.
	/// </summary>
	public enum eItemKind : int
	{
		NULL		= -1,

		MONEY		= 0,
		GOLD,
		CONSUME_ITEM,
		EDIT_PARTS,
		TECHNIC,
		PERFORMANCE,
		VOICE,
		TRIVIA,

		MAX,
		NUM_NULL	= MONEY,	// a gacha/extra reward counted as game money
	};

	/// <summary>
	/// The first block runs from INITIALIZE at 0 to NOT_GET at 26, so ENABLE_MAX is 27.
	/// </summary>
	public enum eItemMeans : int
	{
		INITIALIZE	= 0,
		ACHIEVEMENT,
		BUY_SHOP,
		GACHA,
		PRESENT,
		GACHA_CAMPAIGN,
		GACHA_SKILL,
		EVENT,
		GPS,
		CAMPAIGN,
		GACHA_SPECIAL,
		EXTRA_FIGHT,
		MISSION,
		AFTER_GACHA_CAMPAIGN,
		AFTER_GACHA_SKILL,
		SET_BUY,
		/// <summary>
		/// The DUMMY members hold values 16 to 21; removing any of them would renumber AFTER_EVENT
		/// and every later member, changing every stored or exchanged integer value.
		/// </summary>
		DUMMY_00,
		DUMMY_01,
		DUMMY_02,
		DUMMY_03,
		DUMMY_04,
		DUMMY_05,
		AFTER_EVENT,
		AFTER_CAMPAIGN,
		AFTER_SET_BUY,
		AFTER_GACHA,
		NOT_GET,

		ENABLE_MAX,
		/// <summary>
		/// CARD_MISSION shares 27 with ENABLE_MAX, so numbering continues without a gap:
		/// LOGIN_BONUS is 28, DAILY_FIGHT is 44 and MAX is 45. A test like value &lt; ENABLE_MAX
		/// separates the first block from this one.
		/// </summary>
		CARD_MISSION	= ENABLE_MAX,
		LOGIN_BONUS,
		EVENT_REGULATION,
		EVENT_CHAMPIONSHIP,
		EVENT_G1,
		EVENT_ELLALIO_CUP,
		EVENT_ROB_STAR,
		EVENT_REWARD,
		GACHA_NOW_CAMPAIGN_5,
		GACHA_NOW_SKILL_10,
		GACHA_CAMPAIGN_5,
		GACHA_SKILL_10,
		GACHA_TICKET,
		TRAINING_HALL,
		BELT_MATCH,
		BOSS_RETRY,
		SERIAL_CODE,
		DAILY_FIGHT,

		MAX,
		NULL		= -1
	};

	/// <summary>
	/// Members are numbered straight through: RECEIVE_POLICY_VERSION 0 to
	/// RECEIVE_SHOP_ITEM_PURCHASE 75, then TRANSMIT_UPDATE_USER_DATA 76 to
	/// TRANSMIT_CHECK_SHARE_SERIAL_CODE 116, so MAX is 117. Inserting a member anywhere renumbers
	/// everything after it.
	/// </summary>
	public enum eKind : int
	{
		RECEIVE_POLICY_VERSION	= 0,
		RECEIVE_POLICY,
		RECEIVE_POLICY_TEXTURE,
		RECEIVE_ALERT_COUNT,
		RECEIVE_ALERT_TEXTURE,
		RECEIVE_TITLE_BG_COUNT,
		RECEIVE_TITLE_BG_TEXTURE,
		RECEIVE_TITLE_VOICE_COUNT,
		RECEIVE_TITLE_VOICE_AUDIO,
		RECEIVE_TITLE_GPS_JUMP_ENABLE,
		RECEIVE_TITLE_GPS_BUTTON_OFF_TEXTURE,
		RECEIVE_TITLE_GPS_BUTTON_ON_TEXTURE,
		RECEIVE_GACHA_EVENT_TEXTURE,
		RECEIVE_GACHA_PICKUP_TEXTURE,
		RECEIVE_TRIVIA_PHOTO_TEXTURE,
		RECEIVE_ENABLE_RANKING,
		RECEIVE_GACHA_LAYOUT_PARAM,
		RECEIVE_REGULATION_PARAM,
		RECEIVE_REGULATION_BUTTON_OFF_TEXTURE,
		RECEIVE_REGULATION_BUTTON_ON_TEXTURE,
		RECEIVE_REGULATION_SUB_BUTTON_OFF_TEXTURE,
		RECEIVE_REGULATION_SUB_BUTTON_ON_TEXTURE,
		RECEIVE_REGULATION_TITLE_TEXTURE,
		RECEIVE_RAID_TITLE_TEXTURE,
		RECEIVE_USER_DATA,
		RECEIVE_USER_TAG_DATA,
		RECEIVE_WRESTLER_EDIT,
		RECEIVE_WRESTLER_EDIT_PARAM,
		RECEIVE_MAIL,
		RECEIVE_CHAMPION,
		RECEIVE_MISSION,
		RECEIVE_RAID,
		RECEIVE_WRESTLER,
		RECEIVE_PARTS,
		RECEIVE_SKILL,
		RECEIVE_PERFORMANCE,
		RECEIVE_VOICE,
		RECEIVE_RANKING,
		RECEIVE_RANKING_EVENT,
		RECEIVE_LOGIN_BONUS,
		RECEIVE_GACHA,
		RECEIVE_GACHA_ITEM,
		RECEIVE_GACHA_BONUS,
		RECEIVE_EXTRA_REWARD,
		RECEIVE_TECHNIC_ADD_ENHANCE_POINTS,
		RECEIVE_TRAINER,
		RECEIVE_TRAINER_TRAINING,
		RECEIVE_TAG_TEAM,
		RECEIVE_SERIES_EVENT_POINT,
		RECEIVE_SERIES_EVENT,
		RECEIVE_SERIES_EVENT_RAID_BOSS,
		RECEIVE_SERIES_EVENT_SUPER_STAR,
		RECEIVE_ELLALIO_STAGE,
		RECEIVE_ELLALIO_STAGE_WRESTLER,
		RECEIVE_ELLALIO_STAGE_ACHIEVEMENT,
		RECEIVE_ELLALIO_STAGE_WRESTLER_CLEAR,
		RECEIVE_HAVE_CARD,
		RECEIVE_PROGRESS_CARD,
		RECEIVE_HAVE_SKILL,
		RECEIVE_HAVE_PERFORMANCE,
		RECEIVE_HAVE_VOICE,
		RECEIVE_HAVE_ACHIEVEMENT,
		RECEIVE_HAVE_TRIVIA,
		RECEIVE_SHOP_ITEM_SKILL,
		RECEIVE_SHOP_ITEM_PERFORMANCE,
		RECEIVE_SHOP_ITEM_VOICE,
		RECEIVE_SHOP_ITEM_CONSUME_ITEM,
		RECEIVE_SHOP_ITEM_PARTS,
		RECEIVE_SHOP_ITEM_MONEY,
		RECEIVE_SET_ITEM,
		RECEIVE_SHOP_ITEM_ITEM,
		RECEIVE_SHOP_ITEM_BODY_MAKE,
		RECEIVE_SHOP_ITEM_SKILL_EDIT,
		RECEIVE_SHOP_ITEM_EQUIP,
		RECEIVE_SHOP_ITEM_PROFILE,
		RECEIVE_SHOP_ITEM_PURCHASE,
		TRANSMIT_UPDATE_USER_DATA,
		TRANSMIT_UPDATE_USER_TAG_DATA,
		TRANSMIT_UPDATE_WRESTLER_EDIT,
		TRANSMIT_UPDATE_WRESTLER_EDIT_PARAM,
		TRANSMIT_UPDATE_USER_MAIN,
		TRANSMIT_UPDATE_USER_TAG_MAIN,
		TRANSMIT_SET_USER_BURST_TYPE,
		TRANSMIT_READ_MAIL,
		TRANSMIT_GET_MAIL_ITEM,
		TRANSMIT_DELETE_MAIL,
		TRANSMIT_SELECT_NEW_SKILL,
		TRANSMIT_SELECT_NEW_PERFORMANCE,
		TRANSMIT_SELECT_NEW_VOICE,
		TRANSMIT_SELECT_NEW_PARTS,
		TRANSMIT_SELECT_NEW_TRIVIA,
		TRANSMIT_BUY_SHOP_ITEM,
		TRANSMIT_SELL_SHOP_ITEM,
		TRANSMIT_BUY_SET_ITEM,
		TRANSMIT_USE_CONSUME_ITEM,
		TRANSMIT_USE_CONSUME_ITEM_COUNT_UP,
		TRANSMIT_USE_CONSUME_ITEM_DISCIPLINE,
		TRANSMIT_USE_TAG_CONSUME_ITEM,
		TRANSMIT_USE_TAG_CONSUME_ITEM_BONUS_SELECT,
		TRANSMIT_ADD_CONSUME_ITEM,
		TRANSMIT_PURCHASE_BILLING,
		TRANSMIT_GET_ACHIEVEMENT,
		TRANSMIT_REHABILITATION,
		TRANSMIT_PARTNER_SELECT_REHABILITATION,
		TRANSMIT_BUY_ACTION_POINT,
		TRANSMIT_BUY_EVENT_ACTION_POINT,
		TRANSMIT_BUY_STAR,
		TRANSMIT_START_SLOT,
		TRANSMIT_PARTNER_SELECT_BONUS,
		TRANSMIT_GET_ELLALIO_STAGE_ACHIEVEMENT,
		TRANSMIT_SKILL_TRAINING,
		TRANSMIT_PLAY_GACHA,
		TRANSMIT_GET_EXTRA_REWARD,
		TRANSMIT_GET_CARD_REWARD,
		TRANSMIT_CHECK_GPS,
		TRANSMIT_CHECK_SERIAL_CODE,
		TRANSMIT_CHECK_SHARE_SERIAL_CODE,

		MAX,
		NULL		= -1,
		/// <summary>
		/// This alias has the same value as TRANSMIT_SKILL_TRAINING (110), so a switch cannot have
		/// a case for both names, and Enum.ToString may return either name for 110.
		/// </summary>
		RECEIVE_TECHNIC_LIST	= TRANSMIT_SKILL_TRAINING,	// its answer holds the technic (discipline) list
	};

	/// <summary>
	/// NON is 0 and MOB_HUNT is 23, so MAX is 24; DUMYY_00 at 11 keeps INDIVIDUAL at 12 and
	/// everything after it in place.
	/// </summary>
	public enum eMailCategory : int
	{
		NON			= 0,
		INFORMATION,
		PRESENT,
		SERIES_EVENT,
		LEVEL_UP,
		SERIAL_CODE,
		ACHIEVEMENT,
		GPS,
		MISSION_RECEIVE,
		MISSION_COMPLETE,
		RANKING_PRESENT,
		DUMYY_00,
		INDIVIDUAL,
		INDIVIDUAL_ITEM,
		SERIAL_CODE_SHARE,
		SERIES_EVENT_REWARD,
		LOGIN_BONUS,
		GACHA_BONUS,
		STAMP_LOGIN_BONUS,
		CARD_MISSION_COMPLETE,
		DAILY_CHAMPION_REWARD,
		DAILY_CHAMPION_RETAIN,
		DAILY_CHAMPION_FAILED,
		MOB_HUNT,

		MAX,
		NULL		= -1
	};

	/// <summary>
	/// MAX (5) is the size of the per-difficulty arrays in EllaLioStageParam, so adding a
	/// difficulty also grows those arrays.
	/// </summary>
	public enum eNJSDifficulty : int
	{
		VERY_EASY	= 0,
		EASY,
		NORMAL,
		HARD,
		VERY_HARD,

		MAX,
		NULL		= -1
	};

	/// <summary>
	/// There is no NULL member, so PLAY at 0 is also the default value, and it is what
	/// EllaLioStageAchievementParam starts with.
	/// </summary>
	public enum eNJSRewardCond : int
	{
		PLAY		= 0,
		COMPLETE,
		GET,

		MAX
	};

	/// <summary>
	/// NON 0, GOLD 1 and MONEY 2 give MAX 3, and ALL shares that 3. ShopItemParam.GetPriceKindEnum
	/// maps these values to a different order.
	/// </summary>
	public enum ePriceKind : int
	{
		NON			= 0,
		GOLD,
		MONEY,

		MAX,
		NULL		= -1,
		ALL			= MAX
	};

	/// <summary>
	/// The first block, YOUNG_LION 0 to DAILY_YESTERDAY 8, is contiguous, so MAX (9) can size an
	/// array indexed by ranking.
	/// </summary>
	public enum eRanking : int
	{
		YOUNG_LION	= 0,				// 若獅子
		IWGP_JR_HEAVY,					// IWGPジュニアヘビー
		NEVER_OPEN_WEIGHT,				// ネバーオープンヘビー
		IWGP_INTERCONTINENTAL,			// IWGPインターコンチネンタル
		IWGP_HEAVY,						// IWGPヘビー
		TOTAL,							// 総合
		EVENT,							// イベントランキング識別名を返すためにtypeのみ使用
		DAILY_TODAY,					// 本日
		DAILY_YESTERDAY,				// 昨日 

		MAX,
		NULL		= -1,

		/// <summary>
		/// The CATEGORY_ values are explicit and lie outside the 0 to 8 block, in several separate
		/// ranges. No arithmetic turns a CATEGORY_ member into its index member, so converting
		/// between them needs an explicit mapping.
		/// </summary>
		CATEGORY_YOUNG_LION				= 30001,
		CATEGORY_IWGP_JR_HEAVY			= 30002,
		CATEGORY_NEVER_OPEN_WEIGHT		= 30003,
		CATEGORY_IWGP_INTERCONTINENTAL	= 30004,
		CATEGORY_IWGP_HEAVY				= 30005,
		CATEGORY_TOTAL					= 20007,
		CATEGORY_EVENT_SERIES			= 20008,
		CATEGORY_DAILY_TODAY			= 40001,
		CATEGORY_DAILY_YESTERDAY		= 40002
	};

	/// <summary>
	/// NON 0 to NEW_APPEAR 3, so MAX is 4; there is no NULL member.
	/// </summary>
	public enum eSaleKind : int
	{
		NON			= 0,
		SALE,
		NEW_RELEASE,
		NEW_APPEAR,

		MAX
	};

	/// <summary>
	/// Holds the same tournament and year data in two layouts: tournament-major (name, latest year
	/// and per-tournament year rows) and year-major (year value, first tournament and per-year
	/// tournament rows).
	/// </summary>
	public class EllaLioStageTournamentParam
	{// 大河ストーリーの大会パラメーター構造体
		public int m_TournamentNum;						// 大会数
		public string[] m_TournamentName;				// 大会名
		public int[] m_LatestYear;						// 大会ごとの最新年代(回ではない)
		public int[] m_TournamentYearNum;				// 大会が持つ年代/大会回数
		public int m_TournamentSetYearMax;				// 大会－年代確保数コンパクト用
		public int[,] m_TournamentYear;					// 大会ｘ年代（回）
		public int[,] m_TournamentDataID;				// 大会xIDデータ
		public int m_YearNum;							// 年代数
		public int[] m_YearValue;						// 対象年代
		public string[] m_FirstTournament;				// 年代の最初の大会名
		public int[] m_YearTournamentNum;				// 年代が持つ大会数(回ではない)
		public int m_YearSetTournamentMax;				// 年代－大会確保数コンパクト用
		public string[,] m_YearTournament;				// 年代ｘ大会
		public int[,] m_YearDataID;						// 年代ｘIDデータ

		/// <summary>
		/// Every array stays null and every count stays 0 until the Initialize methods run.
		/// </summary>
		public EllaLioStageTournamentParam()
		{
			m_TournamentNum			= 0;
			m_TournamentName		= null;
			m_LatestYear			= null;
			m_TournamentYearNum		= null;

			m_TournamentSetYearMax	= 0;
			m_TournamentYear		= null;
			m_TournamentDataID		= null;

			m_YearNum				= 0;
			m_YearValue				= null;
			m_FirstTournament		= null;
			m_YearTournamentNum		= null;

			m_YearSetTournamentMax	= 0;
			m_YearTournament		= null;
			m_YearDataID			= null;
		}

		/// <summary>
		/// Must run before InitializeTournamentYearData, which takes its first dimension from
		/// m_TournamentNum. Calling it again replaces these arrays but leaves the two-dimensional
		/// ones at the old size until that method runs again. A count of 0 gives empty arrays; a
		/// negative count throws OverflowException at the first new.
		/// </summary>
		public void InitializeTournamentData( int tournamentNum )
		{
			m_TournamentNum			= tournamentNum;

			m_TournamentName		= new string[m_TournamentNum];
			m_LatestYear			= new int[m_TournamentNum];
			m_TournamentYearNum		= new int[m_TournamentNum];

			// String elements default to null; setting them to string.Empty lets readers use names
			// without null checks.
			for ( int i = 0; i < m_TournamentNum; i++ )
			{
				m_TournamentName[i]		= string.Empty;
				m_LatestYear[i]			= 0;
				m_TournamentYearNum[i]	= 0;
			}
		}

		/// <summary>
		/// Rows are sized by the largest per-tournament count, so every tournament fits. For
		/// example, 3 tournaments with at most 5 years each give [3,5] arrays of 15 cells. If
		/// InitializeTournamentData has not run, the first dimension is 0.
		/// </summary>
		public void InitializeTournamentYearData( int tournamentAgeMax )
		{
			m_TournamentSetYearMax	= tournamentAgeMax;
			Debug.Log( "大会ｘ年代数分確保 : 大会数[" + m_TournamentNum + "] 大会が持つ最高年代数[" + m_TournamentSetYearMax + "]" );

			m_TournamentYear		= new int[m_TournamentNum,m_TournamentSetYearMax];
			m_TournamentDataID		= new int[m_TournamentNum,m_TournamentSetYearMax];

			for ( int tournamentLoop = 0; tournamentLoop < m_TournamentNum; tournamentLoop++ )
			{
				for ( int yearLoop = 0; yearLoop < m_TournamentSetYearMax; yearLoop++ )
				{
					m_TournamentYear[tournamentLoop,yearLoop]	= 0;
					m_TournamentDataID[tournamentLoop,yearLoop]	= 0;
				}
			}
		}

		/// <summary>
		/// Must run before InitializeYearTournamentData, which sizes its first dimension from
		/// m_YearNum; the same empty and negative rules as InitializeTournamentData apply.
		/// </summary>
		public void InitializeYearData( int yearNum )
		{
			m_YearNum = yearNum;
			
			m_YearValue = new int[m_YearNum];
			m_FirstTournament = new string[m_YearNum];
			m_YearTournamentNum = new int[m_YearNum];
			
			for ( int i = 0; i < m_YearNum; i++ )
			{
				m_YearValue[i] = 0;
				m_FirstTournament[i] = string.Empty;
				m_YearTournamentNum[i] = 0;
			}
		}

		/// <summary>
		/// Despite the parameter name, the value here is the second dimension of the year-major
		/// arrays: the largest number of tournaments in any one year.
		/// </summary>
		public void InitializeYearTournamentData( int tournamentAgeMax )
		{
			m_YearSetTournamentMax		= tournamentAgeMax;
			Debug.Log( "年代ｘ大会数分確保 : 年代数[" + m_YearNum + "] 年代が持つ最高大会数[" + m_YearSetTournamentMax + "]" );

			m_YearTournament			= new string[m_YearNum,m_YearSetTournamentMax];
			m_YearDataID				= new int[m_YearNum,m_YearSetTournamentMax];

			for ( int yearLoop = 0; yearLoop < m_YearNum; yearLoop++ )
			{
				for ( int tournamentLoop = 0; tournamentLoop < m_YearSetTournamentMax; tournamentLoop++ )
				{
					// The year-major table stores tournament names as strings, so each cell is set
					// to string.Empty rather than left null.
					m_YearTournament[yearLoop,tournamentLoop]	= string.Empty;
					m_YearDataID[yearLoop,tournamentLoop]		= 0;
				}
			}
		}
	};

	/// <summary>
	/// One record per stage; the three int arrays are indexed by eNJSDifficulty, from VERY_EASY 0
	/// to VERY_HARD 4.
	/// </summary>
	public class EllaLioStageParam
	{// 大河ストーリーの配置パラメーター構造体
		public int m_ID;								// No	マスタＩＤ
		public int m_Year;								// 年代	年代
		public int m_No;								// 回	NOの最大値
		public string m_Title;							// タイトル
		public string m_Description;					// 説明テキスト
		public string m_Rule;							// ルールテキスト
		public bool m_ReceivableFlag;					// 達成したインセンティブを獲得しているかどうか
		public int[] m_StageClearCount;					// クリアカウント
		public int[] m_StageProgress;					// クリア率
		public int[] m_BigMatch;						// NO/上限値	大試合回数
		
		public EllaLioStageParam()
		{
			m_ID						= 0;
			m_Year						= 0;
			m_No						= 0;
			m_Title						= string.Empty;
			m_Description				= string.Empty;
			m_Rule						= string.Empty;
			m_ReceivableFlag			= false;
			
			// Sized by eNJSDifficulty.MAX (5), so indexes 0 to 4 are valid and any other
			// difficulty value, NULL (-1) included, throws IndexOutOfRangeException.
			m_StageClearCount			= new int[(int)eNJSDifficulty.MAX];
			m_StageProgress				= new int[(int)eNJSDifficulty.MAX];
			m_BigMatch					= new int[(int)eNJSDifficulty.MAX];
			
			for ( int i = 0; i < (int)eNJSDifficulty.MAX; i++ )
			{
				m_StageClearCount[i]	= 0;
				m_StageProgress[i]		= 0;
				m_BigMatch[i]			= 0;
			}

		}
	};

	/// <summary>
	/// m_SkillID and m_AddSkillCount are parallel, three slots each; m_FileID and m_SubID feed
	/// GetPackageFileName.
	/// </summary>
	public class EllaLioStageWrestlerParam
	{// 大河ストーリーの対戦レスラーパラメーター
		public int m_ID;								//ID						マスタＩＤ
		public int m_EllaLioStageID;					//大河ストーリーID（親ID）
		public int m_StageLevel;						//レベルごとの挑戦回数		0：Very Easy 1：Easy	2：Normal	3：Hard	4：Very Hard		
		public int m_PicNo;								//イベントＩＣＯＮ番号		郡選択画面で表示するNO
		public int m_SquareNo;							//クリアスクウェアNO		0=クリアなし
		public string m_Serif;							//キャラクター表示セリフ	クリアスクウェアタップ時に表示するセリフ
		public int m_BossFlag;							//ボスフラグ				0/1	他選手でもボスにするためのフラグ
		public int m_TotalDamage;						//DAMAGE POINT				総ダメージ
		public int m_Belt;								//ベルト数					タイトル戦としての試合回数
		public string m_SecondName;						//サードネーム※				謎の選手に使用する
		public int m_FileID;							//FileID					試合に出現するレスラーのファイルＩＤ
		public int m_SubID;								//SubID						試合に出現するレスラーのサブＩＤ
		public string m_Name;							//レスラー名
		public int m_Level;								//Lv						表示するレスラーレベル
		public BattleConst.eWrestlerType m_Style;		//Style						レスラーの試合戦型
		public int m_Stamina;							//スタミナ					試合に出現するレスラーの総スタミナ
		public int m_Guts;								//ガッツ						試合に出現するレスラーのガッツ
		public int[] m_SkillID;							//技・必殺技・SP必殺技ID	試合に出現するレスラーのスキル
		public int[] m_AddSkillCount;					//技・必殺技・SP必殺技追加値		0=追加技なし
		public int m_Performance;						//入場ﾊﾟﾌｫｰﾏﾝｽ					マスターにあるのはデフォルトのパフォーマンス
		public int m_Voice;								//ボイス						マスターにあるのはデフォルトのボイス
		public bool m_IsClearSquareFlag;				//クリアスクウェア演出フラグかどうか
		
		public EllaLioStageWrestlerParam()
		{
			m_ID				= 0;
			m_EllaLioStageID	= 0;
			m_StageLevel		= 0;
			m_PicNo				= 0;
			m_SquareNo			= 0;
			m_Serif				= string.Empty;
			m_BossFlag			= 0;
			m_TotalDamage		= 0;
			m_Belt				= 0;
			m_SecondName		= string.Empty;
			m_FileID			= 0;
			m_SubID				= 0;
			m_Name				= string.Empty;
			m_Level				= 0;
			// An enum field would otherwise default to its 0 member, so STRONG is set explicitly
			// as the starting style.
			m_Style				= BattleConst.eWrestlerType.STRONG;
			m_Stamina			= 0;
			m_Guts				= 0;
			// Fixed at three slots; code filling them must not go past index 2.
			m_SkillID			= new int[3];
			m_AddSkillCount		= new int[3];
			m_Performance		= 0;
			m_Voice				= 0;
			m_IsClearSquareFlag	= false;

			for ( int i = 0; i < 3; i++ )
			{
				m_SkillID[i]		= 0;
				m_AddSkillCount[i]	= 0;
			}
		}

		/// <summary>
		/// Each ID is zero-padded to at least three digits. For example, FileID 7 and SubID 12 give
		/// "cp007_012"; 1234 prints all four digits, and -5 prints as "-005".
		/// </summary>
		public string GetPackageFileName()
		{
			string packageFilename	= "cp" + m_FileID.ToString( "000" ) + "_" + m_SubID.ToString( "000" );
			return packageFilename;
		}
	};

	/// <summary>
	/// m_ItemNum is meant to match the length of the three parallel item arrays, which stay null
	/// until assigned.
	/// </summary>
	public class EllaLioStageAchievementParam
	{// 大河ストーリーの達成条件インセンティブパラメーター構造体
		public int m_ID;								// マスタＩＤ
		public int m_EllaLioStageID;					// 大河ストーリーＩＤ
		public int m_StageLevel;						// 全クリ達成対象レベル
		public string m_Title;							// タイトル
		public string m_Category;						// カテゴリ
		public int m_Value;								// 評価
		public int m_Value2;							// 評価２
		public eNJSRewardCond m_BonusStatus;			// 報酬条件
		public int m_ItemNum;							// 配布アイテム数
		public eItemKind[] m_ItemKind;					// アイテム種別
		public int[] m_ItemID;							// アイテムＩＤ
		public int[] m_ItemValue;						// 獲得アイテム量
		
		public EllaLioStageAchievementParam()
		{
			m_ID					= 0;
			m_EllaLioStageID		= 0;
			m_StageLevel			= 0;
			m_Title					= string.Empty;
			m_Category				= string.Empty;
			m_Value					= 0;
			m_Value2				= 0;
			m_BonusStatus			= eNJSRewardCond.PLAY;
			m_ItemNum				= 0;
			// These stay null, not empty, so a reader that indexes them before they are assigned
			// throws NullReferenceException.
			m_ItemKind				= null;
			m_ItemID				= null;
			m_ItemValue				= null;
		}
	};

	/// <summary>
	/// m_StartTime and m_EndTime have no initializer, so they hold default(DateTime), which is
	/// DateTime.MinValue, until set.
	/// </summary>
	public class MissionCardParam
	{
		public int m_ID = 0;
		public string m_Title = string.Empty;
		public string m_FileName = string.Empty;
		public DateTime m_StartTime;
		public DateTime m_EndTime;
		public string m_Term = string.Empty;
		public int m_TotalNum = 0;
		public int m_CompleteNum = 0;
		public bool m_IsComplete = false;
		public bool m_IsAllComplete = false;
		public bool m_IsFinish = false;
		public bool m_IsEnable = false;
	}

	/// <summary>
	/// The item arrays and m_MissionInfoData start null; m_ItemNum and m_MissionInfoDataNum are
	/// kept separately from the array lengths.
	/// </summary>
	public class SelectMissionCardParam
	{
		public int m_ID = 0;
		public string m_Title = string.Empty;
		public string m_FileName = string.Empty;
		public DateTime m_StartTime;
		public DateTime m_EndTime;
		public eItemKind[] m_ItemKind = null;
		public int[] m_ItemID = null;
		public int[] m_ItemValue = null;
		public bool m_IsCompleteItem = false;
		public bool m_IsComplete = false;
		public bool m_IsFinish = false;
		public int m_TotalNum = 0;
		public int m_CompleteNum = 0;
		public int m_ItemNum = 0;
		public MissionInfoData[] m_MissionInfoData = null;
		public int m_MissionInfoDataNum = 0;
	}

	public class HaveAchievementParam
	{
		public bool m_Achieve = false;
		public bool m_Get = false;
	}

	/// <summary>
	/// m_MoneyShopID and m_GoldShopID are 0 when the item is not in that shop; m_PriceKind holds an
	/// ePriceKind value stored as an int.
	/// </summary>
	public class ShopItemParam
	{
		public int m_ID = 0;				// ID
		public int m_MoneyShopID = 0;		// 帯用ショップの個別ID （帯ショップでない場合は0）
		public int m_GoldShopID = 0;		// ゴールド用ショップの個別ID（ゴールドショップでない場合は0）
		public int m_ItemID = 0;			// アイテムID
		public int m_Value = 0;				// 数
		public int m_PriceKind = 0;			// ゴールドor帯
		public int m_Price = 0;				// 価値
		/// <summary>
		/// These start at -1 rather than 0, so a 0 here is a price that was actually assigned.
		/// </summary>
		public int m_Money = -1;			// 帯用の価格
		public int m_Gold = -1;				// ゴールド用の価格
		public bool m_EnableBuy = false;	// 購入可能か
		public int m_Sale = 0;				// セール中か

		/// <summary>
		/// Reorders ePriceKind into 0 and 1: MONEY (2) becomes 0 and GOLD (1) becomes 1. Any other
		/// value, NON (0), NULL or MAX among them, falls through the switch and also returns 0, the
		/// same as MONEY.
		/// </summary>
		public int GetPriceKindEnum()
		{
			int enumPriceKind = 0;
			switch ( m_PriceKind )
			{
			case (int)ePriceKind.MONEY:
				enumPriceKind = 0;
				break;
			case (int)ePriceKind.GOLD:
				enumPriceKind = 1;
				break;
			}
			return enumPriceKind;
		}
	}

	/// <summary>
	/// The three item arrays are parallel and sized by m_ItemMax; Clear drops them to null instead
	/// of zeroing them.
	/// </summary>
	public class SetItemParam
	{
		public int m_ID = 0;
		public string m_Name = string.Empty;
		public int m_CampaignID = 0;

		public int m_Category = 0;

		public int m_SaleType = 0;
		public string m_SaleTypeName;

		public int m_Price = 0;

		public int m_PicNo = 0;

		public int m_SortBy = 0;

		public bool m_InEnterFlag = false;

		public int m_PurchaseLimitCount = 0;
		public int m_PurchaseCount = 0;
		public bool m_OnlyOneFlag = false;
		public bool m_PurchaseFlag = false;

		public int m_SaleGroupID = 0;
		public int m_GroupPurchaseLimitCount = 0;
		public int m_GroupPurchaseCount = 0;

		public bool m_DisableFlag = false;

		public int m_ItemMax = 0;
		public eItemKind[] m_ItemKindArray = null;
		public int[] m_ItemIDArray = null;
		public int[] m_ItemValueArray = null;

		public int m_GetEditCharaSetID = 0;
		public int m_GetPerformanceID = 0;
		public int m_GetVoiceID = 0;

		/// <summary>
		/// Field initializers run before this body, so Clear mostly repeats them. m_SaleTypeName
		/// has no initializer, though, and only this Clear call makes it string.Empty instead of
		/// null.
		/// </summary>
		public SetItemParam() { Clear(); }

		public void Clear()
		{
			m_ID = 0;
			m_Name = string.Empty;
			m_CampaignID = 0;
			m_Category = 0;
			m_SaleType = 0;
			m_SaleTypeName = string.Empty;
			m_Price = 0;
			m_PicNo = 0;
			m_SortBy = 0;
			m_InEnterFlag = false;
			m_PurchaseLimitCount = 0;
			m_PurchaseCount = 0;
			m_OnlyOneFlag = false;
			m_PurchaseFlag = false;
			m_SaleGroupID = 0;
			m_GroupPurchaseLimitCount = 0;
			m_GroupPurchaseCount = 0;
			m_DisableFlag = false;
			m_ItemMax = 0;
			m_ItemKindArray = null;
			m_ItemIDArray = null;
			m_ItemValueArray = null;
			m_GetEditCharaSetID = 0;
			m_GetPerformanceID = 0;
			m_GetVoiceID = 0;
		}
	}

	/// <summary>
	/// Keeps a skill's discipline level and points before and after a change as pairs; Clear zeroes
	/// both pairs and m_Enable.
	/// </summary>
	public class SkillDisciplineParam
	{
		public bool m_Enable = false;
		public int m_SkillID = 0;
		public int m_SkillBeforeDiscipline = 0;
		public float m_SkillBeforeDisciplinePoint = 0.0f;
		public int m_SkillAfterDiscipline = 0;
		public float m_SkillAfterDisciplinePoint = 0.0f;

		public SkillDisciplineParam() { Clear(); }

		public void Clear()
		{
			m_Enable = false;
			m_SkillID = 0;
			m_SkillBeforeDiscipline = 0;
			m_SkillBeforeDisciplinePoint = 0.0f;
			m_SkillAfterDiscipline = 0;
			m_SkillAfterDisciplinePoint = 0.0f;
		}
	}

	/// <summary>
	/// The three rate fields are separate per-category values; m_TrainingID and
	/// m_TrainingDiscipline start null and are allocated elsewhere.
	/// </summary>
	public class TrainerParam
	{//トレーナー情報
		public int m_ID = 0;											//コーチID
		public string m_Name = string.Empty;							//コーチ名
		public int m_PicID = 0;											//立ち絵ID
		public string m_TrainerSelectText = string.Empty;				//コーチ選択画面に表示するテキスト
		public string m_TrainingSelectText = string.Empty;				//特訓メニュー選択画面に表示するテキスト
		public string m_NormalTrainingSerifText = string.Empty;			//普段の特訓に挑戦した際に表示するテキスト
		public string m_SpecialTrainingSerifText = string.Empty;		//メニュー内のスペシャル特訓に挑戦した際に表示するテキスト
		public string m_NormalTrainingMissSerifText = string.Empty;		//普段の特訓に失敗した際に表示するテキスト
		public string m_SpecialTrainingMissSerifText = string.Empty;	//スペシャル特訓に失敗した際に表示するテキスト
		public string m_TrainingSuccessSerifText = string.Empty;		//最終特訓クリアの際にコーチが表示するテキスト
		public string m_NormalTrainingRetrySerifText = string.Empty;	//普段の特訓の際リトライ時に表示するテキスト
		public string m_SpecialTrainingRetrySerifText = string.Empty;	//スペシャル特訓の際リトライ時に表示するテキスト

		public int m_StrikeDisciplineUpRate = 0;						//打撃関連技の修練度アップ時の増加率
		public int m_ChokeDisciplineUpRate = 0;							//締め関連技の修練度アップ時の増加率
		public int m_FlipDisciplineUpRate = 0;							//投げ関連技の修練度アップ時の増加率

		public DateTime m_StartTime;									//開始時間
		public DateTime m_EndTime;										//終了時間

		public int m_TrainingMax;               			    		//特訓の総数
		public int m_TrainingCount;               			    		//特訓の最高回数
		public int m_TrainingDisciplineMax;               		    	//特訓の修練度の最高数
		public int[] m_TrainingID;										//特訓のID
		public int[] m_TrainingDiscipline;								//特訓の修練度データ

		public TrainerParam() { Clear(); }

		public void Clear()
		{
			m_ID = 0;
			m_Name = string.Empty;
			m_PicID = 0;
			m_TrainerSelectText = string.Empty;
			m_TrainingSelectText = string.Empty;
			m_NormalTrainingSerifText = string.Empty;
			m_SpecialTrainingSerifText = string.Empty;

			m_NormalTrainingMissSerifText = string.Empty;
			m_SpecialTrainingMissSerifText = string.Empty;

			m_TrainingSuccessSerifText = string.Empty;

			m_NormalTrainingRetrySerifText = string.Empty;
			m_SpecialTrainingRetrySerifText = string.Empty;

			m_StrikeDisciplineUpRate = 0;
			m_ChokeDisciplineUpRate = 0;
			m_FlipDisciplineUpRate = 0;

			// new DateTime() is DateTime.MinValue, the same value the fields hold when unset.
			m_StartTime = new DateTime();
			m_EndTime = new DateTime();

			m_TrainingMax = 0;
			m_TrainingCount = 0;
			m_TrainingDisciplineMax = 0;
			m_TrainingID = null;
			m_TrainingDiscipline = null;
		}
	}

	/// <summary>
	/// The single fields describe one drawn item, and the ten-slot arrays hold up to ten results in
	/// parallel; Copy moves one slot into the single fields.
	/// </summary>
	public class GetGachaParam
	{//ガチャ取得情報
		public int m_GachaID;
		public eItemKind m_ItemKind;
		public int m_ItemID;
		public int m_Value;
		public bool m_New;
		public bool m_ReceiveBonus;
		public DateTime m_PlayTime;
		public int m_BaseAddCount;
		public int m_AddCount;
		public int m_Discipline;

		public int m_ItemMax;
		public eItemKind[] m_ItemKindArray;
		public int[] m_ItemIDArray;
		public int[] m_ValueArray;
		public bool[] m_NewArray;
		public int[] m_BaseAddCountArray;
		public int[] m_AddCountArray;
		public int[] m_DisciplineArray;

		public GetGachaParam()
		{
			// The arrays must exist before Clear runs, because Clear writes into all ten slots;
			// calling Clear first would throw NullReferenceException.
			m_ItemKindArray		= new eItemKind[10];
			m_ItemIDArray		= new int[10];
			m_ValueArray		= new int[10];
			m_NewArray			= new bool[10];
			m_BaseAddCountArray	= new int[10];
			m_AddCountArray		= new int[10];
			m_DisciplineArray	= new int[10];
			Clear();
		}

		/// <summary>
		/// Unlike SetItemParam.Clear, this keeps the arrays and resets each slot, with kinds set to
		/// eItemKind.NULL because the default element would read as MONEY.
		/// </summary>
		public void Clear()
		{
			m_GachaID		= 0;
			m_ItemKind		= eItemKind.NULL;
			m_ItemID		= 0;
			m_Value			= 0;
			m_New			= false;
			m_ReceiveBonus	= false;
			m_PlayTime		= new DateTime();
			m_BaseAddCount	= 0;
			m_AddCount		= 0;
			m_Discipline	= 0;
			m_ItemMax		= 0;

			for ( int i = 0; i < 10; i++ )
			{
				m_ItemKindArray[i]		= eItemKind.NULL;
				m_ItemIDArray[i]		= 0;
				m_ValueArray[i]			= 0;
				m_NewArray[i]			= false;
				m_BaseAddCountArray[i]	= 0;
				m_AddCountArray[i]		= 0;
				m_DisciplineArray[i]	= 0;
			}
		}

		// 指定番号の取得情報を単体の情報へコピー
		public void Copy( int index )
		{
			// Only slots below m_ItemMax are copied; an index out of range leaves the single
			// fields unchanged without an error. m_GachaID, m_ReceiveBonus and m_PlayTime are
			// never touched. m_ItemMax must stay at 10 or below, or a valid-looking index reads
			// past the arrays and throws.
			if ( 0 <= index && index < m_ItemMax )
			{
				m_ItemID		= m_ItemIDArray[index];
				m_Value			= m_ValueArray[index];
				m_ItemKind		= m_ItemKindArray[index];
				m_New			= m_NewArray[index];
				m_BaseAddCount	= m_BaseAddCountArray[index];
				m_AddCount		= m_AddCountArray[index];
				m_Discipline	= m_DisciplineArray[index];
			}
		}
	}

	/// <summary>
	/// Eight fixed parallel slots; there is no Clear, so reusing an instance keeps the old slot
	/// values.
	/// </summary>
	public class GetGpsParam
	{//GPS取得情報
		public bool m_Enable;
		public int m_GetNum;
		public int m_EnableGetNum;
		public int m_Promoter;
		public bool[] m_Get;
		public eItemKind[] m_ItemKind;
		public int[] m_ItemID;
		public int[] m_ItemNum;

		public GetGpsParam()
		{
			m_Enable		= false;
			m_GetNum		= 0;
			m_EnableGetNum	= 0;
			m_Promoter		= 0;
			m_Get			= new bool[8];
			m_ItemKind		= new eItemKind[8];
			m_ItemID		= new int[8];
			m_ItemNum		= new int[8];

			for ( int i = 0; i < 8; i++ )
			{
				m_Get[i]		= false;
				// Set to NULL because an unassigned element would default to MONEY (0).
				m_ItemKind[i]	= eItemKind.NULL;
				m_ItemID[i]		= 0;
				m_ItemNum[i]	= 0;
			}
		}
	}

	/// <summary>
	/// A single reward record; m_Enable and m_Get both start false, and m_ItemKind starts at NULL
	/// rather than the default MONEY.
	/// </summary>
	public class GetSerialParam
	{//シリアルコード取得情報
		public bool m_Enable;
		public bool m_Get;
		public string m_Title;
		public eItemKind m_ItemKind;
		public int m_ItemID;
		public int m_ItemNum;

		public GetSerialParam()
		{
			m_Enable	= false;
			m_Get		= false;
			m_Title		= string.Empty;
			m_ItemKind	= eItemKind.NULL;
			m_ItemID	= 0;
			m_ItemNum	= 0;
		}
	}
}
