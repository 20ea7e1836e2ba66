/// <summary>
/// バトル終了時の、サーバーに送るデータの格納クラス.
/// </summary>
public class BattleSendData {
	/// <summary>
	/// Each value indexes m_VersusString, so the order of the two must match.
	/// </summary>
	public enum eVersusType {
		HUMAN = 0,	//対人戦.
		CPU,		//CPU戦.

		MAX
	};

	/// <summary>
	/// LOSE through WRESTLER_NO index m_ResultString in the same order. NULL marks that no result
	/// has been set, and it is not a valid argument to SetResult.
	/// </summary>
	public enum eResultType {
		LOSE = 0,			//敗北.
		WIN,				//勝利.
		TECHNIC_WIN,		//技能勝利.
		PERFECT_WIN,		//完全勝利.
		COMEBACK_WIN,		//逆転勝利
		WRESTLER_NO,		//選手NO取得出来なかった時

		MAX,

		NULL = -1,
	};

	/// <summary>
	/// SetHurt and SetTagHurt take plain ints rather than this enum.
	/// </summary>
	public enum eHurtType {
		WITHOUT_INJURY = 0,		//無傷.
		SMALL_INJURY,			//軽傷.
		MIDDLE_INJURY,			//中傷.
		LARGE_INJURY,			//重傷.

		MAX,
	};


	private string m_Result;
	private string m_Versus;
	private string m_PublicCode;
	private int m_StageNumber;
	private int m_WrestlerPoint;
	private int m_PopularPoint;
	private int m_GameMoney;
	private int m_NeckHp;
	private int m_ArmHp;
	private int m_WeistHp;
	private int m_LegHp;
	private int m_HurtCategory;
	/// <summary>
	/// Bosses defeated in the current stage. It is seeded from UserData, and the constructor
	/// replaces it with the tag count in tag match mode.
	/// </summary>
	private int m_StageBossCount;
	/// <summary>
	/// Uses per skill slot 0 to 2. GetData subtracts these from the skill counts in UserData to
	/// report the uses left.
	/// </summary>
	private int[] m_SkillCount;
	private int[] m_TagSkillCount;
	private int m_TouchSkillCount;
	private int m_IntrusionSkillCount;
	private int m_TwoPlatoonsSkillCount;
	private bool m_TechnicWin;
	private bool m_ComebackWin;
	private int m_WrestlerNo;
	private bool m_NetworkBattle;
	private bool m_StageClear;
	private int m_StageCount;
	private int m_SpecialSkillID;
	private bool m_PlaySpecialSkill;
	private int m_RaidBossStamina;
	private int m_TagWrestlerPoint;
	private int m_TagSpecialSkillID;
	private bool m_TagPlaySpecialSkill;
	private int m_TwoPlatoonsSkillID;
	private bool m_PlayTwoPlatoonsSkill;
	private int m_TagNeckHp;
	private int m_TagArmHp;
	private int m_TagWeistHp;
	private int m_TagLegHp;
	private int m_TagHurtCategory;
	private int m_BondsPoint;
	private eResultType m_ResultType;

	/// <summary>
	/// The order must match eResultType, because SetResult picks the string to send in data[0] by
	/// the enum's value.
	/// </summary>
	private string[] m_ResultString = new string[] { "lose", "win", "technic_win", "perfect_win", "comeback_win", "wrestler_no" };
	private string[] m_VersusString = new string[] { "human", "cpu" };


	public BattleSendData() {
		m_Result = string.Empty;
		m_Versus = string.Empty;
		m_PublicCode = "0";
		// The stage number and boss count are a snapshot taken from UserData when the object is
		// built.
		m_StageNumber = MonoSingleton<UserData>.instance.NowStageNumber;
		m_WrestlerPoint = 0;
		m_PopularPoint = 0;
		m_GameMoney = 0;
		m_NeckHp = 0;
		m_ArmHp = 0;
		m_WeistHp = 0;
		m_LegHp = 0;
		m_HurtCategory = 0;
		m_StageBossCount = MonoSingleton<UserData>.instance.StageBossCount;
		m_SkillCount = new int[3];
		m_TagSkillCount = new int[3];
		for( int i=0; i<3; i++ ) {
			m_SkillCount[i] = 0;
			m_TagSkillCount[i] = 0;
		}
		m_TechnicWin = false;
		m_ComebackWin = false;
		m_TouchSkillCount = 0;
		m_IntrusionSkillCount = 0;
		m_TwoPlatoonsSkillCount = 0;
		m_WrestlerNo = 0;
		m_NetworkBattle = false;
		m_StageClear = false;
		m_StageCount = 0;
		m_SpecialSkillID = 0;
		m_PlaySpecialSkill = false;
		m_RaidBossStamina = 0;
		m_TagWrestlerPoint = 0;
		m_TagSpecialSkillID = 0;
		m_TagPlaySpecialSkill = false;
		m_TwoPlatoonsSkillID = 0;
		m_PlayTwoPlatoonsSkill = false;
		m_TagNeckHp = 0;
		m_TagArmHp = 0;
		m_TagWeistHp = 0;
		m_TagLegHp = 0;
		m_TagHurtCategory = 0;
		m_BondsPoint = 0;
		m_ResultType = eResultType.NULL;

		// NetworkMatch_Mode 1 is the same condition GetData uses to send tag fields, so in that
		// mode the boss count starts from the tag count instead.
		if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 ) {
			m_StageBossCount = MonoSingleton<UserData>.instance.TagStageBossCount;
		}
	}



	public void SetResult( eResultType type ) {
		// Both the server string and the enum are kept, because GetData reads the enum to decide
		// whether stars are sent.
		m_Result = m_ResultString[(int)type];
		m_ResultType = type;
	}
	public eResultType GetResultType() { return m_ResultType; }
	/// <summary>
	/// 対戦種別設定.
	/// </summary>
	public void SetVersus( eVersusType type ) { m_Versus = m_VersusString[(int)type]; }
	public void SetPublicCode( string code ) { m_PublicCode = code; }
	/// <summary>
	/// tagPoint defaults to 0, so a call without it also resets the tag points.
	/// </summary>
	public void SetWrestlerPoint( int point, int tagPoint = 0 ) {
		m_WrestlerPoint = point;
		m_TagWrestlerPoint = tagPoint;
	}
	public int GetWrestlerPoint() { return m_WrestlerPoint; }
	public int GetTagWrestlerPoint() { return m_TagWrestlerPoint; }
	public void SetTagSpecialSkillID( int id ) { m_TagSpecialSkillID = id; }
	public void SetTagPlaySpecialSkill( bool flg ) { m_TagPlaySpecialSkill = flg; }
	public void SetTwoPlatoonsSkillID( int id ) { m_TwoPlatoonsSkillID = id; }
	public void SetPlayTwoPlatoonsSkill( bool flg ) { m_PlayTwoPlatoonsSkill = flg; }
	public void SetTagDamage( int neck, int arm, int waist, int leg ) {
		m_TagNeckHp = neck;
		m_TagArmHp = arm;
		m_TagWeistHp = waist;
		m_TagLegHp = leg;
	}
	public void SetTagHurt( int type ) { m_TagHurtCategory = type; }
	public void SetBondsPoint( int point ) { m_BondsPoint = point; }
	public int GetBondsPoint() { return m_BondsPoint; }
	public void SetPopularPoint( int point ) { m_PopularPoint = point; }
	public int GetPopularPoint() { return m_PopularPoint; }
	public void SetGameMoney( int money ) { m_GameMoney = money; }
	public void SetNeckDamage( int damage ) { m_NeckHp = damage; }
	public void SetArmDamage( int damage ) { m_ArmHp = damage; }
	public void SetWeistDamage( int damage ) { m_WeistHp = damage; }
	public void SetLegDamage( int damage ) { m_LegHp = damage; }
	public void SetHurt( int type ) { m_HurtCategory = type; }
	public void SetWrestlerNo( int no ) { m_WrestlerNo = no; }
	public void SetNetworkBattle( bool flg ) { m_NetworkBattle = flg; }
	public void SetStageClear( bool flg ) { m_StageClear = flg; }
	public void SetStageCount( int count ) { m_StageCount = count; }
	public void SetSpecialSkillID( int id ) { m_SpecialSkillID = id; }
	public void SetPlaySpecialSkill( bool flg ) { m_PlaySpecialSkill = flg; }
	public void SetRaidBossStamina( int stamina ) { m_RaidBossStamina = stamina; }
	public bool GetNetworkBattle() { return m_NetworkBattle; }
	public int GetTouchSkillCount() { return m_TouchSkillCount; }
	public int GetCutSkillCount() { return m_IntrusionSkillCount; }
	public int GetTwoPlatoonsSkillCount() { return m_TwoPlatoonsSkillCount; }



	/// <summary>
	/// ステージボス撃破数設定. ステージが進んだらtrue.
	/// </summary>
	public bool SetStageBossCount( int count, bool paramOnly = false ) {
		bool stageUp = false;
		if( paramOnly ) {
			m_StageBossCount = count;
			return false;
		}
		if( m_StageNumber < 6 ) {
			if( count >= BattleConst.GetStageBossCharaCount( m_StageNumber ) ) {
				m_StageNumber++;
				m_StageBossCount = 0;
				stageUp = true;
				if( m_StageNumber >= 6 ) {
					m_StageNumber = 6;
				}
			} else {
				m_StageBossCount = count;
			}
		}
		return stageUp;
	}

	/// <summary>
	/// index is zero-based, so index + 1 is the number defeated including this one; the result is
	/// true once that reaches the stage's boss total.
	/// </summary>
	public bool IsStageBossBreakAll( int stage, int index ) {
		if( index + 1 >= BattleConst.GetStageBossCharaCount( stage ) ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// タッグステージボス撃破数設定. ステージが進んだらtrue.
	/// </summary>
	public bool SetTagStageBossCount( int count, bool paramOnly = false ) {
		bool stageUp = false;
		if( paramOnly ) {
			m_StageBossCount = count;
			return false;
		}
		if( m_StageNumber < 6 ) {
			if( count >= BattleConst.GetTagStageBossCharaCount( m_StageNumber ) ) {
				m_StageNumber++;
				m_StageBossCount = 0;
				stageUp = true;
				if( m_StageNumber >= 6 ) {
					m_StageNumber = 6;
				}
			} else {
				m_StageBossCount = count;
			}
		}
		return stageUp;
	}

	public bool IsTagStageBossBreakAll( int stage, int index ) {
		if( index + 1 >= BattleConst.GetTagStageBossCharaCount( stage ) ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Slots 10, 11 and 12 go to special counters shared with AddTagSkillCount. Any other slot must
	/// be 0 to 2 to index m_SkillCount.
	/// </summary>
	public void AddSkillCount( int slot ) {
		if( slot == 11 ) {
			m_TwoPlatoonsSkillCount++;
			return;
		}
		if( slot == 10 ) {
			m_TouchSkillCount++;
			return;
		}
		if( slot == 12 ) {
			m_IntrusionSkillCount++;
			return;
		}
		m_SkillCount[slot]++;
	}

	/// <summary>
	/// Tag counterpart of AddSkillCount: the special slots feed the same shared counters, and only
	/// slots 0 to 2 count as tag skill uses.
	/// </summary>
	public void AddTagSkillCount( int slot ) {
		if( slot == 11 ) {
			m_TwoPlatoonsSkillCount++;
			return;
		}
		if( slot == 10 ) {
			m_TouchSkillCount++;
			return;
		}
		if( slot == 12 ) {
			m_IntrusionSkillCount++;
			return;
		}
		m_TagSkillCount[slot]++;
	}

	public void SetTechnicWin( bool flag ) { m_TechnicWin = flag; }
	public void SetComebackWin( bool flag ) { m_ComebackWin = flag; }



	/// <summary>
	/// 送信データ取得.
	/// </summary>
	public string[] GetData() {
		// The array has 128 positions, and the server reads it by position. Only the indices set
		// below are filled; the rest stay null.
		string[] data = new string[128];

		// The versus string is always derived from the fight mode here, whatever was stored
		// earlier.
		if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE ) {
			m_Versus = m_VersusString[(int)eVersusType.HUMAN];
		} else {
			m_Versus = m_VersusString[(int)eVersusType.CPU];
		}

		data[0] = m_Result;
		data[1] = m_Versus;
		data[2] = m_PublicCode;
		data[3] = m_StageNumber.ToString();
		data[4] = m_WrestlerPoint.ToString();
		data[5] = m_PopularPoint.ToString();
		data[6] = m_GameMoney.ToString();
		data[7] = m_NeckHp.ToString();
		data[8] = m_ArmHp.ToString();
		data[9] = m_WeistHp.ToString();
		data[10] = m_LegHp.ToString();
		data[11] = m_HurtCategory.ToString();
		data[12] = m_StageBossCount.ToString();
		// Event, raid, star and special-stage fields default to "0", and later mode-specific
		// blocks overwrite them.
		data[24] = "0";
		data[25] = "0";
		data[26] = "0";
		data[27] = "0";
		data[29] = "0";
		data[30] = "0";
		data[31] = "0";

		// 残りスキル回数.
		int rest = 0;
		// Remaining uses are clamped at zero; for example, a count of 3 in UserData with 5 used is
		// sent as "0".
		rest = MonoSingleton<UserData>.instance.SkillCount1 - m_SkillCount[0];
		if( rest < 0 ) {
			rest = 0;
		}
		data[13] = rest.ToString();
		rest = MonoSingleton<UserData>.instance.SkillCount2 - m_SkillCount[1];
		if( rest < 0 ) {
			rest = 0;
		}
		data[14] = rest.ToString();
		rest = MonoSingleton<UserData>.instance.SkillCount3 - m_SkillCount[2];
		if( rest < 0 ) {
			rest = 0;
		}
		data[15] = rest.ToString();

		if( (int)MonoSingleton<UserData>.instance.FightMode == 0 ) {
			data[16] = "true";
		} else {
			data[16] = "false";
		}
		if( m_TechnicWin ) {
			data[17] = "true";
		} else {
			data[17] = "false";
		}
		if( m_ComebackWin ) {
			data[18] = "true";
		} else {
			data[18] = "false";
		}
		data[19] = m_WrestlerNo.ToString();

		// Defaults to "0" for fight modes the switch does not list.
		data[20] = "0";
		switch( MonoSingleton<UserData>.instance.FightMode ) {
		case BattleConst.eFightMode.DAILY:
			data[20] = "1";
			break;
		case BattleConst.eFightMode.REGULAR:
			data[20] = "0";
			break;
		case BattleConst.eFightMode.EXTRA:
			data[20] = "2";
			break;
		case BattleConst.eFightMode.BOSS:
			data[20] = "3";
			break;
		case BattleConst.eFightMode.ONLINE:
			if( MonoSingleton<UserData>.instance.NetworkBattle_Mode == 0 ) {
				data[20] = "10";
			} else {
				data[20] = "11";
			}
			break;
		case BattleConst.eFightMode.DAILY_CHAMPION_SHIP:
			data[20] = "41";
			break;
		case BattleConst.eFightMode.DAILY_CHAMPION_MATCH:
			data[20] = "40";
			break;
		}

		data[21] = m_StageClear ? "true" : "false";
		data[22] = m_SpecialSkillID.ToString();
		data[23] = m_PlaySpecialSkill ? "true" : "false";

		if( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE ) {
			string missionJson = MonoSingleton<MissionInfo>.instance.GetCompleteMissionJson();
			data[28] = missionJson;
		} else {
			data[28] = string.Empty;
		}

		// A network battle sets the mode code to 10 or 11 even when FightMode is not ONLINE.
		if( m_NetworkBattle ) {
			if( MonoSingleton<UserData>.instance.NetworkBattle_Mode == 0 ) {
				data[20] = "10";
			} else {
				data[20] = "11";
			}
		}

		// タッグ.
		if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 ) {
			data[100] = m_TagWrestlerPoint.ToString();
			int tagRest = 0;
			tagRest = MonoSingleton<UserData>.instance.TagSkillCount1 - m_TagSkillCount[0];
			if( tagRest < 0 ) {
				tagRest = 0;
			}
			data[101] = tagRest.ToString();
			tagRest = MonoSingleton<UserData>.instance.TagSkillCount2 - m_TagSkillCount[1];
			if( tagRest < 0 ) {
				tagRest = 0;
			}
			data[102] = tagRest.ToString();
			tagRest = MonoSingleton<UserData>.instance.TagSkillCount3 - m_TagSkillCount[2];
			if( tagRest < 0 ) {
				tagRest = 0;
			}
			data[103] = tagRest.ToString();
			data[104] = m_TagSpecialSkillID.ToString();
			data[105] = m_TagPlaySpecialSkill ? "true" : "false";
			data[106] = m_TwoPlatoonsSkillID.ToString();
			data[107] = m_PlayTwoPlatoonsSkill ? "true" : "false";
			data[108] = m_TagNeckHp.ToString();
			data[109] = m_TagArmHp.ToString();
			data[110] = m_TagWeistHp.ToString();
			data[111] = m_TagLegHp.ToString();
			data[112] = m_TagHurtCategory.ToString();
			data[113] = m_StageCount.ToString();
		}

		// The event blocks below each send stage "0", mode code "20" and the event ID in data[24].
		// They run in order, so when several apply, later blocks win; the special-stage block near
		// the end sets mode code "50".
		if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && MonoSingleton<UserData>.instance.NetworkBattle_Mode == 2 ) {
			data[3] = "0";
			data[20] = "20";
			data[24] = MonoSingleton<RegulationBattleInfo>.instance.GetOpenSeriesEventID().ToString();
		}

		// レイド.
		int eventCategory = MonoSingleton<RegulationBattleInfo>.instance.GetOpenSeriesEventCategory();
		if( eventCategory == 3 && MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 4 ) {
			data[24] = MonoSingleton<RegulationBattleInfo>.instance.GetOpenSeriesEventID().ToString();
			data[25] = m_RaidBossStamina.ToString();
			data[26] = MonoSingleton<UserData>.instance.RaidUsePoint.ToString();
			data[3] = "0";
			data[20] = "20";
		}

		if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 5 ) {
			data[3] = "0";
			data[20] = "20";
			data[24] = MonoSingleton<RegulationBattleInfo>.instance.GetOpenSeriesEventID().ToString();
		}

		if( eventCategory == 4 && MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 6 ) {
			if( m_ResultType == eResultType.WIN ) {
				// Stars are the total times the rate; for example, 4 × 2 is sent as "8". This
				// happens only on a plain WIN, and any other result leaves data[27] at "0".
				int star = MonoSingleton<UserData>.instance.NetworkSeriesEvent_TotalGetStar * MonoSingleton<UserData>.instance.NetworkSeriesEvent_StarUpRate;
				data[27] = star.ToString();
			}
			data[3] = "0";
			data[20] = "20";
			data[24] = MonoSingleton<RegulationBattleInfo>.instance.GetOpenSeriesEventID().ToString();
		}

		if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD || MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS ) {
			// The difficulty is sent one higher than stored, so a stored 0 is sent as "1".
			int difficulty = MonoSingleton<UserData>.instance.LastEllaLioStageDifficulty + 1;
			data[29] = MonoSingleton<UserData>.instance.LastEllaLioStageID.ToString();
			data[30] = difficulty.ToString();
			data[31] = MonoSingleton<UserData>.instance.EllaLioStageWrestlerData.Id.ToString();
			data[3] = "0";
			data[20] = "50";
		}

		// Runs last, so in battle mode 1 the wrestler points and game money are sent as "0"
		// whatever the earlier blocks set.
		if( MonoSingleton<UserData>.instance.NetworkBattle_Mode == 1 ) {
			data[4] = "0";
			data[6] = "0";
		}

		return data;
	}
}
