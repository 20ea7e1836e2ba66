/*
 * Loads a catalogue of missions from JSON, records one battle's setup and tallies, then decides
 * which missions that battle completed and reports them as a JSON fragment. SetInfoData fills a
 * dictionary of MissionInfoData keyed by mission id, and the battle code writes its state through
 * the properties at the bottom. AnalyzeCompleteMission passes every mission through a chain of
 * filters, marking each one that passes and working out how many times it was met.
 * GetCompleteMissionJson then lists the marked missions. ClearCheckCompleteParam resets the
 * per-mission marks and all battle state, so it belongs between battles.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class MissionInfo : MonoSingleton<MissionInfo> {

	/// <summary>
	/// Grades a timed input. NULL (-1) means no grade has been recorded; Init and
	/// ClearCheckBattleAllParam restore it, and CheckCondTechnicFinishSpecial treats it as
	/// disqualifying.
	/// </summary>
	public enum eTimingResult
	{
		PERFECT	= 0,
		GOOD,
		MISS,
		MAX,
		NULL	= -1,
	}

	/// <summary>
	/// Loaded missions keyed by their JSON id. It stays null until SetInfoData runs, so the
	/// analyze, clear and JSON methods, which enumerate it, must not be called before then.
	/// </summary>
	Dictionary<int, MissionInfoData> m_MissionInfoData		= null;
	/// <summary>
	/// Number of entries in the loaded JSON array, not of distinct ids. A repeated id overwrites
	/// the earlier dictionary entry but still counts here.
	/// </summary>
	int m_MissionDataMax									= 0;
	/// <summary>
	/// Set once SetInfoData finishes. While it is true, further SetInfoData calls return at once,
	/// and only Init clears it.
	/// </summary>
	bool m_InitFlag											= false;

	// 戦闘の進行中情報を記憶
	//   ミッションの進行を成立させるのに使う。

	// 進行状況
	int m_Stage;												// ステージ
	global::BattleConst.eFightMode m_FightMode;									// プレイモード
	UserData.eMatch m_MatchMode;								// タッグマッチ

	// プレイヤー初期情報
	int[] m_EditParts;											// 編集パーツ
	int m_StartCondition;										// 初期コンディション
	int m_StartInjury;											// 初期怪我
	/// <summary>
	/// Three slots, indexed the same way as m_PlayerSkillStartPower, m_PlayerAttackCount and
	/// m_PlayerUseCount; every technic check pairs these arrays by index.
	/// </summary>
	int[] m_PlayerSkillID;										// 戦闘スキルID
	int[] m_PlayerSkillStartPower;								// 戦闘開始時使用威力
	int m_PlayerMaxStamina;										// 最大スタミナ
	int m_PlayerPerformance;									// 演出ID
	int m_PlayerVoice;											// ボイスID

	// エネミー初期情報
	int m_EnemyWrestlerFileID;									// 対戦相手ID
	int m_EnemyWrestlerFileSubID;								// 対戦相手サブID
	int[] m_EnemySkillID;										// 戦闘スキルID
	int[] m_EnemySkillStartPower;								// 戦闘開始時使用威力
	int m_EnemyMaxStamina;										// 最大スタミナ
	int m_EnemyPerformance;										// 演出ID
	int m_EnemyVoice;											// ボイスID

	// 戦闘の結果
	eTimingResult m_NowSkillTimingResult;						// 直近で使ったスキルの成功度
	bool m_WinFlag;												// 戦闘に勝ったかのフラグ
	int m_FinishSkillID;										// 勝った時に終了させたスキルのID
	eTimingResult m_FinishSkillTimingResult;					// 勝った時に終了させたスキルの成功度

	// 試合結果タブで扱うもの。
	//  消しても良い。
	int m_ContinueCount;										// 続行回数
	int m_GetWrestlerPoint;										// レスラーポイント
	int m_EndCondition;											// 終了時コンディション
	int m_EndInjury;											// 終了時怪我
	int m_PlayerStamina;										// 残りスタミナ
	int m_EnemyStamina;											// 残りスタミナ

	// 戦闘ターン
	int[] m_PlayerAttackCount;									// プレイヤーの使った技のダメージカウント
	int[] m_PlayerUseCount;										// プレイヤーの使った技カウント（ダメはと無関係）
	int m_PlayerMaxDamage;										// プレイヤーの与えた最高ダメージ
	int m_PlayerReverseCount;									// プレイヤーの成功技返し回数
	int m_PlayerReverseCriticalCount;							// プレイヤーの成功タイミング技返し回数
	int m_PlayerMistakeCount;									// プレイヤーの失敗回数
	int m_PlayerSpecialCount;									// プレイヤーのスペシャル使用カウント
	int m_PlayerRevivalCount;									// プレイヤーのスキル回復使用カウント
	int m_PlayerEscapeCount;									// プレイヤーのエスケープ使用カウント
	int m_PlayerSpecialPerfectCount;							// プレイヤーのスペシャルパーフェクトカウント
	int m_PlayerSpecialGoodCount;								// プレイヤーのスペシャルグッドカウント
	int m_PlayerSpecialMissCount;								// プレイヤーのスペシャルミスカウント
	int m_PlayerSuperAttackCount;								// プレイヤーのスーパー攻撃カウント

	int[] m_EnemyAttackCount;									// エネミーの使った技のダメージカウント
	int[] m_EnemyUseCount;										// エネミーの使った技カウント（ダメはと無関係）
	int m_EnemyMaxDamage;										// エネミーの与えた最高ダメージ
	int m_EnemyReverseCount;									// エネミーの成功技返し回数
	int m_EnemyReverseCriticalCount;							// エネミーの成功タイミング技返し回数
	int m_EnemyMistakeCount;									// エネミーの失敗回数
	int m_EnemySpecialCount;									// エネミーのスペシャル使用カウント
	int m_EnemyRevivalCount;									// エネミーのスキル回復使用カウント
	int m_EnemyEscapeCount;										// エネミーのエスケープ使用カウント
	int m_EnemySpecialPerfectCount;								// エネミーのスペシャルパーフェクトカウント
	int m_EnemySpecialGoodCount;								// エネミーのスペシャルグッドカウント
	int m_EnemySpecialMissCount;								// エネミーのスペシャルミスカウント
	int m_EnemySuperAttackCount;								// エネミーのスーパー攻撃カウント


	// ---------------------------------------------------------
	// オリジナル初期化
	public override void Init() 
	{
		// Resets everything, including the loaded catalogue and its flag, so SetInfoData will
		// parse again afterwards; unlike ClearCheckBattleAllParam it also drops the mission
		// dictionary.
		m_MissionInfoData			= null;
		m_MissionDataMax			= 0;
		m_InitFlag					= false;

		m_Stage						= 0;
		m_FightMode					= global::BattleConst.eFightMode.REGULAR;
		m_MatchMode					= UserData.eMatch.SINGLE;
		// Edit parts hold 16 slots and the skill and tally arrays hold 3. AnalyzeCompleteMission
		// and the technic checks index up to these bounds, so any array assigned later through the
		// properties needs at least this length.
		m_EditParts					= new int[ 16 ];
		m_StartCondition			= 0;
		m_StartInjury				= 0;
		m_PlayerSkillID				= new int[ 3 ];
		m_PlayerSkillStartPower		= new int[ 3 ];
		m_PlayerMaxStamina			= 0;
		m_PlayerPerformance			= 0;
		m_PlayerVoice				= 0;
		m_EnemyWrestlerFileID		= 0;
		m_EnemyWrestlerFileSubID	= 0;
		m_EnemySkillID				= new int[ 3 ];
		m_EnemySkillStartPower		= new int[ 3 ];
		m_EnemyMaxStamina			= 0;
		m_EnemyPerformance			= 0;
		m_EnemyVoice				= 0;

		// NULL rather than PERFECT (0), so an unset grade cannot be mistaken for a real one.
		m_NowSkillTimingResult		= eTimingResult.NULL;
		m_WinFlag					= false;
		m_FinishSkillID				= 0;
		m_FinishSkillTimingResult	= eTimingResult.NULL;

		m_ContinueCount				= 0;
		m_GetWrestlerPoint			= 0;
		m_EndCondition				= 0;
		m_EndInjury					= 0;
		m_PlayerStamina				= 0;
		m_EnemyStamina				= 0;

		m_PlayerAttackCount			= new int[ 3 ];
		m_PlayerUseCount			= new int[ 3 ];
		m_PlayerMaxDamage			= 0;
		m_PlayerReverseCount		= 0;
		m_PlayerReverseCriticalCount= 0;
		m_PlayerMistakeCount		= 0;
		m_PlayerSpecialCount		= 0;
		m_PlayerRevivalCount		= 0;
		m_PlayerEscapeCount			= 0;
		m_PlayerSpecialPerfectCount	= 0;
		m_PlayerSpecialGoodCount	= 0;
		m_PlayerSpecialMissCount	= 0;
		m_PlayerSuperAttackCount	= 0;

		m_EnemyAttackCount			= new int[ 3 ];
		m_EnemyUseCount				= new int[ 3 ];
		m_EnemyMaxDamage			= 0;
		m_EnemyReverseCount			= 0;
		m_EnemyReverseCriticalCount	= 0;
		m_EnemyMistakeCount			= 0;
		m_EnemySpecialCount			= 0;
		m_EnemyRevivalCount			= 0;
		m_EnemyEscapeCount			= 0;
		m_EnemySpecialPerfectCount	= 0;
		m_EnemySpecialGoodCount		= 0;
		m_EnemySpecialMissCount		= 0;
		m_EnemySuperAttackCount		= 0;

		for( int i=0; i<16; i++ )
		{
			m_EditParts[i]	= 0;
		}

		for( int i=0; i<3; i++ )
		{
			m_PlayerSkillID[i]			= 0;
			m_PlayerSkillStartPower[i]	= 0;
			m_EnemySkillID[i]			= 0;
			m_EnemySkillStartPower[i]	= 0;
			m_PlayerAttackCount[i]		= 0;
			m_PlayerUseCount[i]			= 0;
			m_EnemyAttackCount[i]		= 0;
			m_EnemyUseCount[i]			= 0;
		}
	}


	// ---------------------------------------------------------
	// テキストデータをクラスに登録
	public void SetInfoData(string text) 
	{
		// Loading happens once. A second call, even with different text, changes nothing until
		// Init clears the flag.
		if( m_InitFlag == true ) return;

		// The text must parse to a JSON array of mission objects, because Count and the integer
		// index i below both assume array form.
		JsonData MissionInfomation = JsonMapper.ToObject(text);
		m_MissionDataMax = MissionInfomation.Count;
		m_MissionInfoData = new Dictionary<int, MissionInfoData>(m_MissionDataMax);

		for( int i=0; i<m_MissionDataMax; i++ )
		{
			MissionInfoData data	= new MissionInfoData();
			
			// Required keys are read without a presence check, unlike the optional ones guarded
			// further down, so each mission object must carry all of them.
			int id					= (int)MissionInfomation[i]["id"];
			data.m_Id				= id;
			data.m_Title			= (string)MissionInfomation[i]["title"];
			data.m_Description		= (string)MissionInfomation[i]["description"];
			data.m_Stage			= (int)MissionInfomation[i]["stage"];
			int mode				= (int)MissionInfomation[i]["play_mode"];
			int match				= 0;// 設定画面で設定しないので固有情報必要なし
			data.m_IsWin			= (bool)MissionInfomation[i]["is_win"];
			data.m_IsExhaust		= (bool)MissionInfomation[i]["is_exhaust"];
			data.m_IsEndure			= (bool)MissionInfomation[i]["is_endure"];
			data.m_WrestlerFileId	= (int)MissionInfomation[i]["wrestler_file_id"];
			data.m_WrestlerSubId	= (int)MissionInfomation[i]["wrestler_sub_id"];
			int paramCriteria		= (int)MissionInfomation[i]["parameter_criteria"];
			data.m_ParameterValue	= (int)MissionInfomation[i]["parameter_value"];
			int paramSign			= (int)MissionInfomation[i]["parameter_sign"];
			int techCriteria		= (int)MissionInfomation[i]["technic_criteria"];
			int techAttribute		= (int)MissionInfomation[i]["technic_attribute"];
			int techAttributeSign	= (int)MissionInfomation[i]["technic_attribute_sign"];
			data.m_TechnicLevel		= (int)MissionInfomation[i]["technic_level"];
			int techLevelSign		= (int)MissionInfomation[i]["technic_level_sign"];
			data.m_TechnicPower		= (int)MissionInfomation[i]["technic_power"];
			int techPowerSign		= (int)MissionInfomation[i]["technic_power_sign"];
			// Defaults for the optional keys. A mission without them keeps 0 for these criteria
			// and signs, and its m_IsLose, m_ParameterValue2 and m_TechnicCount keep whatever a
			// new MissionInfoData holds.
			int paramCri2			= 0;
			int paramSign2			= 0;
			int techCountSign		= 0;

			// オプションパラメータ
			if( MenuCommon.IsJsonDataContainsKey( MissionInfomation[i], "is_lose" ) == true ) data.m_IsLose = (bool)MissionInfomation[i]["is_lose"];
			if( MenuCommon.IsJsonDataContainsKey( MissionInfomation[i], "parameter_criteria2" ) == true ) paramCri2 = (int)MissionInfomation[i]["parameter_criteria2"];
			if( MenuCommon.IsJsonDataContainsKey( MissionInfomation[i], "parameter_value2" ) == true ) data.m_ParameterValue2 = (int)MissionInfomation[i]["parameter_value2"];
			if( MenuCommon.IsJsonDataContainsKey( MissionInfomation[i], "parameter_sign2" ) == true ) paramSign2 = (int)MissionInfomation[i]["parameter_sign2"];
			if( MenuCommon.IsJsonDataContainsKey( MissionInfomation[i], "technic_count" ) == true ) data.m_TechnicCount = (int)MissionInfomation[i]["technic_count"];
			if( MenuCommon.IsJsonDataContainsKey( MissionInfomation[i], "technic_count_sign" ) == true ) techCountSign = (int)MissionInfomation[i]["technic_count_sign"];

			// Raw integers are cast straight to the enums with no range check. A JSON value
			// outside an enum's members yields an unnamed value that no switch case matches, so
			// the related check falls through to its default result.
			data.m_PlayMode						= (BattleConst.eFightMode)mode;
			// Every mission therefore gets (UserData.eMatch)0 as its match filter, since no match
			// key is read from the JSON.
			data.m_Match						= (UserData.eMatch)match;
			data.m_ParameterCriteria			= (MissionInfoData.eCondParameter)paramCriteria;
			data.m_ParameterSign				= (MissionInfoData.eCondSign)paramSign;
			data.m_ParameterCriteria2			= (MissionInfoData.eCondParameter)paramCri2;
			data.m_ParameterSign2				= (MissionInfoData.eCondSign)paramSign2;
			data.m_TechnicCriteria				= (MissionInfoData.eCondTechnic)techCriteria;
			data.m_TechnicAttribute				= (BattleConst.eAttackAttribute)techAttribute;
			data.m_TechnicAttributeSign			= (MissionInfoData.eCondSign)techAttributeSign;
			data.m_TechnicLevelSign				= (MissionInfoData.eCondSign)techLevelSign;
			data.m_TechnicPowerSign				= (MissionInfoData.eCondSign)techPowerSign;
			data.m_TechnicCountSign				= (MissionInfoData.eCondSign)techCountSign;

			// technic_card_mission_condition_set_id
			string tconstArrayKey = "technic_card_mission_condition_set_id";
			// Each of the five id-set blocks below follows one pattern. An absent key leaves the
			// fields untouched, while a present key that is null or an empty array stores a null
			// array and a count of 0. A count of 1 or more is what later switches the matching id
			// filter on; for example [4, 9] gives the array {4, 9} and a count of 2.
			if( MenuCommon.IsJsonDataContainsKey( MissionInfomation[i], tconstArrayKey ) == true )
			{
				int num = 0;
				if( MissionInfomation[i][ tconstArrayKey ] != null )
				{
					num = MissionInfomation[i][ tconstArrayKey ].Count;
					if( num >= 1 )
					{// データがある場合
						data.m_TechnicCardMissionConditionSetId = new int[ num ];

						for( int j = 0; j < num; j++ )
						{
							data.m_TechnicCardMissionConditionSetId[ j ] = (int)MissionInfomation[ i ][ tconstArrayKey ][ j ];
						}
					}	
				}

				// Runs for both the null case and the empty case, so a count of 0 and a null array
				// always go together.
				if( num <= 0 )
				{// データなしの場合
					data.m_TechnicCardMissionConditionSetId = null;
				}

				// データ数
				data.m_TechnicCardMissionConditionSetIdNum = num;
			}

			// edit_card_mission_condition_set_id
			string econstArrayKey = "edit_card_mission_condition_set_id";
			// Read by AnalyzeCompleteMission against the player's edit-part slots.
			if( MenuCommon.IsJsonDataContainsKey( MissionInfomation[i], econstArrayKey ) == true )
			{
				int num = 0;
				if( MissionInfomation[i][ econstArrayKey ] != null )
				{
					num = MissionInfomation[i][ econstArrayKey ].Count;
					if( num >= 1 )
					{// データがある場合
						data.m_EditCardMissionConditionSetId = new int[ num ];

						for( int j = 0; j < num; j++ )
						{
							data.m_EditCardMissionConditionSetId[ j ] = (int)MissionInfomation[ i ][ econstArrayKey ][ j ];
						}
					}	
				}
				
				if( num <= 0 )
				{// データなしの場合
					data.m_EditCardMissionConditionSetId = null;
				}
				
				// データ数
				data.m_EditCardMissionConditionSetIdNum = num;
			}

			// wrestler_card_mission_condition_set_id
			string wconstArrayKey = "wrestler_card_mission_condition_set_id";
			// Read by AnalyzeCompleteMission against the enemy's wrestler file id.
			if( MenuCommon.IsJsonDataContainsKey( MissionInfomation[i], wconstArrayKey ) == true )
			{
				int num = 0;
				if( MissionInfomation[i][ wconstArrayKey ] != null )
				{
					num = MissionInfomation[i][ wconstArrayKey ].Count;
					if( num >= 1 )
					{// データがある場合
						data.m_WrestlerCardMissionConditionSetId = new int[ num ];
						
						for( int j = 0; j < num; j++ )
						{
							data.m_WrestlerCardMissionConditionSetId[ j ] = (int)MissionInfomation[ i ][ wconstArrayKey ][ j ];
						}
					}	
				}
				
				if( num <= 0 )
				{// データなしの場合
					data.m_WrestlerCardMissionConditionSetId = null;
				}
				
				// データ数
				data.m_WrestlerCardMissionConditionSetIdNum = num;
			}

			// parameter1_card_mission_condition_set_id
			string p1constArrayKey = "param1_card_mission_condition_set_id";
			if( MenuCommon.IsJsonDataContainsKey( MissionInfomation[i], p1constArrayKey ) == true )
			{
				int num = 0;
				if( MissionInfomation[i][ p1constArrayKey ] != null )
				{
					num = MissionInfomation[i][ p1constArrayKey ].Count;
					if( num >= 1 )
					{// データがある場合
						data.m_Parameter1CardMissionConditionSetId = new int[ num ];
						
						for( int j = 0; j < num; j++ )
						{
							data.m_Parameter1CardMissionConditionSetId[ j ] = (int)MissionInfomation[ i ][ p1constArrayKey ][ j ];
						}
					}	
				}
				
				if( num <= 0 )
				{// データなしの場合
					data.m_Parameter1CardMissionConditionSetId = null;
				}
				
				// データ数
				data.m_Parameter1CardMissionConditionSetIdNum = num;
			}

			// parameter2_card_mission_condition_set_id
			string p2constArrayKey = "param2_card_mission_condition_set_id";
			if( MenuCommon.IsJsonDataContainsKey( MissionInfomation[i], p2constArrayKey ) == true )
			{
				int num = 0;
				if( MissionInfomation[i][ p2constArrayKey ] != null )
				{
					num = MissionInfomation[i][ p2constArrayKey ].Count;
					if( num >= 1 )
					{// データがある場合
						data.m_Parameter2CardMissionConditionSetId = new int[ num ];
						
						for( int j = 0; j < num; j++ )
						{
							data.m_Parameter2CardMissionConditionSetId[ j ] = (int)MissionInfomation[ i ][ p2constArrayKey ][ j ];
						}
					}	
				}
				
				if( num <= 0 )
				{// データなしの場合
					data.m_Parameter2CardMissionConditionSetId = null;
				}
				
				// データ数
				data.m_Parameter2CardMissionConditionSetIdNum = num;
			}

			// 判定用
			// 戦闘終了ごと
			data.m_IsNowBattleCondComplete		= false;
			// -1 means no repeat count has been worked out. AnalyzeCompleteMission and the TOTAL
			// criteria overwrite these values, and ClearCheckCompleteParam restores -1 after each
			// battle.
			data.m_ClearCondCount				= -1;

			// 個別達成回数
			data.m_ClearSkillCondCount			= -1;
			data.m_ClearParam1CondCount			= -1;
			data.m_ClearParam2CondCount			= -1;

			// ---------------------------------------------
			m_MissionInfoData[id]				= data;
		}

		m_InitFlag = true;
	}


	// ---------------------------------------------------------
	// クラスにあるデータを渡す
	public MissionInfoData GetData( int missionId ) 
	{
		// Throws KeyNotFoundException for an id that was not loaded, and NullReferenceException
		// before SetInfoData has run.
		return m_MissionInfoData[ missionId ];
	}

	// ---------------------------------------------------------
	// クラスにあるデータ数を渡す
	public int GetDataMax() 
	{
		// Count of JSON entries from the last load; 0 before loading or after Init.
		return m_MissionDataMax;
	}


	// ---------------------------------------------------------
	// 戦闘終了ごとに行う
	public void ClearCheckCompleteParam()
	{
		// Must run between battles. AnalyzeCompleteMission only ever sets
		// m_IsNowBattleCondComplete to true, so without this reset a mission cleared earlier would
		// be reported again by GetCompleteMissionJson.
		foreach( KeyValuePair<int, MissionInfoData> element in m_MissionInfoData )
		{
			MissionInfoData data				= element.Value;
			data.m_IsNowBattleCondComplete		= false;
			data.m_ClearCondCount				= -1;
			
			data.m_ClearSkillCondCount			= -1;
			data.m_ClearParam1CondCount			= -1;
			data.m_ClearParam2CondCount			= -1;
		}

		// 戦闘関係の情報情報もクリアする
		ClearCheckBattleAllParam();
	}
	
	public void ClearCheckBattleAllParam()
	{
		// Resets the battle setup and result fields but keeps the mission catalogue and the
		// per-mission marks. It also clears the per-turn tallies through
		// ClearCheckBattleTurnParam.
		m_Stage						= 0;
		m_FightMode					= global::BattleConst.eFightMode.REGULAR;
		m_MatchMode					= UserData.eMatch.SINGLE;
		// A fresh array replaces m_EditParts, so a reference obtained earlier through EditParts
		// stops tracking this field. The skill arrays below are zeroed in place instead and stay
		// shared with any holder.
		m_EditParts					= new int[ 16 ];
		m_StartCondition			= 0;
		m_StartInjury				= 0;
		m_PlayerMaxStamina			= 0;
		m_PlayerMaxStamina			= 0;
		m_PlayerPerformance			= 0;
		m_EnemyWrestlerFileID		= 0;
		m_EnemyWrestlerFileSubID	= 0;
		m_EnemyMaxStamina			= 0;
		m_EnemyPerformance			= 0;
		m_EnemyVoice				= 0;

		m_NowSkillTimingResult		= eTimingResult.NULL;
		m_WinFlag					= false;
		m_FinishSkillID				= 0;
		m_FinishSkillTimingResult	= eTimingResult.NULL;

		m_ContinueCount				= 0;
		m_GetWrestlerPoint			= 0;
		m_EndCondition				= 0;
		m_EndInjury					= 0;
		m_PlayerStamina				= 0;
		m_EnemyStamina				= 0;

		ClearCheckBattleTurnParam();

		for( int i=0; i<16; i++ )
		{
			m_EditParts[i]	= 0;
		}

		for( int i=0; i<3; i++ )
		{
			m_PlayerSkillID[i]			= 0;
			m_PlayerSkillStartPower[i]	= 0;
			m_EnemySkillID[i]			= 0;
			m_EnemySkillStartPower[i]	= 0;
		}
	}

	public void ClearCheckBattleTurnParam()
	{
		// Zeroes the tallies gathered during play. The four per-slot arrays are cleared in place,
		// keeping their length and any outside references.
		m_PlayerMaxDamage			= 0;
		m_PlayerReverseCount		= 0;
		m_PlayerReverseCriticalCount= 0;
		m_PlayerSpecialCount		= 0;
		m_PlayerRevivalCount		= 0;
		m_PlayerEscapeCount			= 0;
		m_PlayerSpecialPerfectCount	= 0;
		m_PlayerSpecialGoodCount	= 0;
		m_PlayerSpecialMissCount	= 0;
		m_PlayerSuperAttackCount	= 0;

		m_EnemyMaxDamage			= 0;
		m_EnemyReverseCount			= 0;
		m_EnemyReverseCriticalCount	= 0;
		m_EnemySpecialCount			= 0;
		m_EnemyRevivalCount			= 0;
		m_EnemyEscapeCount			= 0;
		m_EnemySpecialPerfectCount	= 0;
		m_EnemySpecialGoodCount		= 0;
		m_EnemySpecialMissCount		= 0;
		m_EnemySuperAttackCount		= 0;

		for( int i=0; i<3; i++ )
		{
			m_PlayerAttackCount[i]		= 0;
			m_PlayerUseCount[i]			= 0;
			m_EnemyAttackCount[i]		= 0;
			m_EnemyUseCount[i]			= 0;
		}
	}


	// ---------------------------------------------------------
	// 判定処理と結果
	public int AnalyzeCompleteMission()
	{
		// Counts the missions met by the current battle. Each mission must pass every filter in
		// order, and the first failing one skips it through continue.
		int clearNum = 0;

		foreach( KeyValuePair<int, MissionInfoData> element in m_MissionInfoData )
		{
			MissionInfoData data = element.Value;

			// --- 固有処理
			if( data.m_Stage != 0 && data.m_Stage != m_Stage ) continue;
			if( data.m_PlayMode != BattleConst.eFightMode.NON && data.m_PlayMode != m_FightMode ) continue;
			if( data.m_Match != UserData.eMatch.NULL && data.m_Match != m_MatchMode ) continue;
			// m_IsWin demands a win and m_IsLose demands a loss, so a mission with both set can
			// never pass.
			if( data.m_IsWin == true && m_WinFlag == false ) continue;
			if( data.m_IsLose == true && m_WinFlag == true ) continue;
			// Requires all three player slots to have landed at least once. Tallies [2,0,5] fail
			// because slot 1 is 0.
			if( data.m_IsExhaust == true )
			{// あり
				if( m_PlayerAttackCount[ 0 ] == 0 ||
				   m_PlayerAttackCount[ 1 ] == 0 ||
				   m_PlayerAttackCount[ 2 ] == 0 ) continue;
			}
			// The same test over the enemy's three slots.
			if( data.m_IsEndure == true )
			{// あり
				if( m_EnemyAttackCount[ 0 ] == 0 ||
				   m_EnemyAttackCount[ 1 ] == 0 ||
				   m_EnemyAttackCount[ 2 ] == 0 ) continue;
			}
			// The wrestler filter applies only when the mission's id is positive.
			if( data.m_WrestlerFileId > 0 )
			{// IDがある
				if( data.m_WrestlerFileId != m_EnemyWrestlerFileID ) continue;
				if( data.m_WrestlerSubId != -1 && data.m_WrestlerSubId != m_EnemyWrestlerFileSubID ) continue;// -1は無関係
			}
			// These three checks may also store repeat counts on the mission (the TOTAL criteria),
			// which the minimum step below reads. They run only when the earlier filters pass, so
			// a skipped mission keeps the counts it had.
			bool condParam = CheckCondParameter( data );
			if( condParam == false ) continue;

			bool condParam2 = CheckCondParameter2( data );
			if( condParam2 == false ) continue;

			bool condTech = CheckCondTechnic( data );
			if( condTech == false ) continue;

			// When slot 13 holds a positive value, only that slot is tested. Otherwise every other
			// slot is tested and any single match is enough; for example, slot 13 at 0 and slot 4
			// matching the id set passes even if no other slot matches.
			if( data.m_EditCardMissionConditionSetIdNum >= 1 )
			{// 編集項目フラグ
				bool condEdit = false;
				int beast = m_EditParts[ 13 ];// ビースト
				if( beast > 0 )
				{// ビーストを着けている場合
					if( data.IsConditionIDParts( beast ) == true ) condEdit = true;
				}else{
					// 条件IDを持つパーツがあるか(番号バラバラなので、全部見る)
					for( int i=0; i<16; i++ )
					{
						if( i == 13 ) continue;// ビーストは見ない

						if( data.IsConditionIDParts( m_EditParts[ i ] ) == true )
						{// なにかの条件を満たしたので、正解
							condEdit = true;
							break;
						}
					}
				}

				if( condEdit == false ) continue;
			}

			// Tests the enemy's wrestler file id, not the sub id, against the mission's wrestler
			// id set.
			if( data.m_WrestlerCardMissionConditionSetIdNum >= 1 )
			{// 編集項目フラグ
				bool condWrestler = data.IsConditionIDWrestler( m_EnemyWrestlerFileID );
				if( condWrestler == false ) continue;
			}

			// ---------------------------------------------
			// 以下、クリアした場合
			// ---------------------------------------------
			// 戦闘完了フラグ(一つでもクリアと見なす戦闘の回数を調べる目的)
			data.m_IsNowBattleCondComplete = true;
			clearNum++;

			// 9999 stands for "no count found". Only positive per-item counts take part, and the
			// smallest one wins: skill 3, param1 -1 and param2 2 give 2. If all three are below 1,
			// m_ClearCondCount stays -1.
			int notNum				= 9999;
			int clearCondCount		= notNum;

			// まず初期化しておく
			data.m_ClearCondCount	= -1;

			// 各項目の達成回数で、一番低い回数をミッションの達成回数にする。
			if( data.m_ClearSkillCondCount >= 1 && clearCondCount > data.m_ClearSkillCondCount )
			{// スキルカウント
				clearCondCount = data.m_ClearSkillCondCount;
			}
			if( data.m_ClearParam1CondCount >= 1 && clearCondCount > data.m_ClearParam1CondCount )
			{// 汎用数値1
				clearCondCount = data.m_ClearParam1CondCount;
			}
			if( data.m_ClearParam2CondCount >= 1 && clearCondCount > data.m_ClearParam2CondCount )
			{// 汎用数値2
				clearCondCount = data.m_ClearParam2CondCount;
			}

			// 最終判定
			if( clearCondCount < notNum )
			{
				data.m_ClearCondCount = clearCondCount;
			}
		}

		// Missions are marked in place as they pass, so GetCompleteMissionJson must be called
		// after this and before ClearCheckCompleteParam.
		return clearNum;
	}


	// ---------------------------------------------------------
	// どのミッションをクリアしたかJSON生成
	public string GetCompleteMissionJson()
	{
		// Builds a key-and-array pair rather than a whole JSON object, so the caller must embed it
		// inside one. With no marked missions the result is the key followed by [].
		string json = "\"card_mission_detail\": [";

		// 完了表示(連続戦闘クリアの場合はクリア回数をtimesにする)
		int count = 0;
		// Entries appear in the dictionary's enumeration order. Mission 5 with count -1 and
		// mission 8 with count 3 give [{"id" : 5, "times" : 1 },{"id" : 8, "times" : 3 }].
		foreach( KeyValuePair<int, MissionInfoData> element in m_MissionInfoData )
		{
			MissionInfoData data = element.Value;
			if( data.m_IsNowBattleCondComplete == false ) continue;

			// 文法チェック
			if( count >= 1 ) json += ",";

			// クリア回数は-1もありうるため、最低値1（内容が不明な時はクリア回数は1回扱いにする）
			int times = ( data.m_ClearCondCount < 1 ) ? 1 : data.m_ClearCondCount;

			json += "{\"id\" : " + data.m_Id + ", \"times\" : " + times + " }";
			count++;
		}

		json += "]";
		
		return json;
	}



	// ---------------------------------------------------------
	// 条件設定チェック
	bool CheckCondParameter( MissionInfoData data )
	{
		// Starts true, so an unlisted criterion, including any enum value with no case, passes.
		// The single-value cases replace cond, while USE_ALL and RESTORE_SKILL_BOTH AND two tests
		// against the same threshold.
		bool cond = true;
		switch( data.m_ParameterCriteria )
		{
		case MissionInfoData.eCondParameter.GET_WRESTLER_POINT:
			cond = data.IsConditionParameter( m_GetWrestlerPoint );
			break;
		case MissionInfoData.eCondParameter.LAST_STAMINA:
			// Percentage of stamina left, truncated: 37 of 120 gives 3700 / 120 = 30.
			// PlayerMaxStamina must be nonzero before this criterion is checked, because integer
			// division by zero throws.
			int staPercent = m_PlayerStamina * 100 / m_PlayerMaxStamina;
			cond = data.IsConditionParameter( staPercent );
			break;
		case MissionInfoData.eCondParameter.USE_SPECIAL:
			cond = data.IsConditionParameter( m_PlayerSpecialCount );
			break;
		case MissionInfoData.eCondParameter.USE_REVERSAL:
			cond = data.IsConditionParameter( m_PlayerReverseCount );
			break;
		case MissionInfoData.eCondParameter.USE_ALL:
			cond &= data.IsConditionParameter( m_PlayerSpecialCount );
			cond &= data.IsConditionParameter( m_PlayerReverseCount );
			break;
		case MissionInfoData.eCondParameter.RESTORE_SKILL_PLAYER:
			cond = data.IsConditionParameter( m_PlayerRevivalCount );
			break;
		case MissionInfoData.eCondParameter.RESTORE_SKILL_ENEMY:
			cond = data.IsConditionParameter( m_EnemyRevivalCount );
			break;
		case MissionInfoData.eCondParameter.RESTORE_SKILL_BOTH:
			cond &= data.IsConditionParameter( m_PlayerRevivalCount );
			cond &= data.IsConditionParameter( m_EnemyRevivalCount );
			break;
		case MissionInfoData.eCondParameter.ATTACK_DAMAGE:
			cond = data.IsConditionParameter( m_PlayerMaxDamage );
			break;
		case MissionInfoData.eCondParameter.ESCAPE_PLAYER:
			cond = data.IsConditionParameter( m_PlayerEscapeCount );
			break;
		case MissionInfoData.eCondParameter.ESCAPE_ENEMY:
			cond = data.IsConditionParameter( m_EnemyEscapeCount );
			break;
		case MissionInfoData.eCondParameter.EQUIP_PERFORMANCE_PLAYER:
			// The equip criteria test an id through IsConditionIDParameter1 instead of comparing a
			// count against a threshold.
			cond = data.IsConditionIDParameter1( m_PlayerPerformance );
			break;
		case MissionInfoData.eCondParameter.EQUIP_PERFORMANCE_ENEMY:
			cond = data.IsConditionIDParameter1( m_EnemyPerformance );
			break;
		case MissionInfoData.eCondParameter.EQUIP_VOICE_PLAYER:
			cond = data.IsConditionIDParameter1( m_PlayerVoice );
			break;
		case MissionInfoData.eCondParameter.EQUIP_VOICE_ENEMY:
			cond = data.IsConditionIDParameter1( m_EnemyVoice );
			break;
		case MissionInfoData.eCondParameter.USE_SPECIAL_PERFECT:
			cond = data.IsConditionParameter( m_PlayerSpecialPerfectCount );
			break;
		case MissionInfoData.eCondParameter.USE_SPECIAL_GOOD:
			cond = data.IsConditionParameter( m_PlayerSpecialGoodCount );
			break;
		case MissionInfoData.eCondParameter.USE_SPECIAL_MISS:
			cond = data.IsConditionParameter( m_PlayerSpecialMissCount );
			break;
		case MissionInfoData.eCondParameter.TOTAL_USE_SPECIAL:
			// The TOTAL criteria store how many times the threshold was met in
			// m_ClearParam1CondCount, for AnalyzeCompleteMission's minimum step. They pass only
			// when that count is at least 1.
			data.m_ClearParam1CondCount = data.GetConditionParameterCount( m_PlayerSpecialCount );
			cond = ( data.m_ClearParam1CondCount <= 0 ) ? false : true;
			break;
		case MissionInfoData.eCondParameter.TOTAL_RESTORE_SKILL_PLAYER:
			data.m_ClearParam1CondCount = data.GetConditionParameterCount( m_PlayerRevivalCount );
			cond = ( data.m_ClearParam1CondCount <= 0 ) ? false : true;
			break;
		case MissionInfoData.eCondParameter.TOTAL_ESCAPE_PLAYER:
			data.m_ClearParam1CondCount = data.GetConditionParameterCount( m_PlayerEscapeCount );
			cond = ( data.m_ClearParam1CondCount <= 0 ) ? false : true;
			break;
		case MissionInfoData.eCondParameter.SUPER_ATTACK_PLAYER:
			cond = data.IsConditionParameter( m_PlayerSuperAttackCount );
			break;
		case MissionInfoData.eCondParameter.SUPER_ATTACK_ENEMY:
			cond = data.IsConditionParameter( m_EnemySuperAttackCount );
			break;
		}

		return cond;
	}

	bool CheckCondParameter2( MissionInfoData data )
	{
		// Mirrors CheckCondParameter case for case, but tests the second criterion with the *2
		// methods and writes repeat counts to m_ClearParam2CondCount. A mission needs both checks
		// to pass.
		bool cond = true;
		switch( data.m_ParameterCriteria2 )
		{
		case MissionInfoData.eCondParameter.GET_WRESTLER_POINT:
			cond = data.IsConditionParameter2( m_GetWrestlerPoint );
			break;
		case MissionInfoData.eCondParameter.LAST_STAMINA:
			// Same truncated percentage as in the first check, with the same need for a nonzero
			// PlayerMaxStamina.
			int staPercent = m_PlayerStamina * 100 / m_PlayerMaxStamina;
			cond = data.IsConditionParameter2( staPercent );
			break;
		case MissionInfoData.eCondParameter.USE_SPECIAL:
			cond = data.IsConditionParameter2( m_PlayerSpecialCount );
			break;
		case MissionInfoData.eCondParameter.USE_REVERSAL:
			cond = data.IsConditionParameter2( m_PlayerReverseCount );
			break;
		case MissionInfoData.eCondParameter.USE_ALL:
			cond &= data.IsConditionParameter2( m_PlayerSpecialCount );
			cond &= data.IsConditionParameter2( m_PlayerReverseCount );
			break;
		case MissionInfoData.eCondParameter.RESTORE_SKILL_PLAYER:
			cond = data.IsConditionParameter2( m_PlayerRevivalCount );
			break;
		case MissionInfoData.eCondParameter.RESTORE_SKILL_ENEMY:
			cond = data.IsConditionParameter2( m_EnemyRevivalCount );
			break;
		case MissionInfoData.eCondParameter.RESTORE_SKILL_BOTH:
			cond &= data.IsConditionParameter2( m_PlayerRevivalCount );
			cond &= data.IsConditionParameter2( m_EnemyRevivalCount );
			break;
		case MissionInfoData.eCondParameter.ATTACK_DAMAGE:
			cond = data.IsConditionParameter2( m_PlayerMaxDamage );
			break;
		case MissionInfoData.eCondParameter.ESCAPE_PLAYER:
			cond = data.IsConditionParameter2( m_PlayerEscapeCount );
			break;
		case MissionInfoData.eCondParameter.ESCAPE_ENEMY:
			cond = data.IsConditionParameter2( m_EnemyEscapeCount );
			break;
		case MissionInfoData.eCondParameter.EQUIP_PERFORMANCE_PLAYER:
			cond = data.IsConditionIDParameter2( m_PlayerPerformance );
			break;
		case MissionInfoData.eCondParameter.EQUIP_PERFORMANCE_ENEMY:
			cond = data.IsConditionIDParameter2( m_EnemyPerformance );
			break;
		case MissionInfoData.eCondParameter.EQUIP_VOICE_PLAYER:
			cond = data.IsConditionIDParameter2( m_PlayerVoice );
			break;
		case MissionInfoData.eCondParameter.EQUIP_VOICE_ENEMY:
			cond = data.IsConditionIDParameter2( m_EnemyVoice );
			break;
		case MissionInfoData.eCondParameter.USE_SPECIAL_PERFECT:
			cond = data.IsConditionParameter2( m_PlayerSpecialPerfectCount );
			break;
		case MissionInfoData.eCondParameter.USE_SPECIAL_GOOD:
			cond = data.IsConditionParameter2( m_PlayerSpecialGoodCount );
			break;
		case MissionInfoData.eCondParameter.USE_SPECIAL_MISS:
			cond = data.IsConditionParameter2( m_PlayerSpecialMissCount );
			break;
		case MissionInfoData.eCondParameter.TOTAL_USE_SPECIAL:
			data.m_ClearParam2CondCount = data.GetConditionParameterCount2( m_PlayerSpecialCount );
			cond = ( data.m_ClearParam2CondCount <= 0 ) ? false : true;
			break;
		case MissionInfoData.eCondParameter.TOTAL_RESTORE_SKILL_PLAYER:
			data.m_ClearParam2CondCount = data.GetConditionParameterCount2( m_PlayerRevivalCount );
			cond = ( data.m_ClearParam2CondCount <= 0 ) ? false : true;
			break;
		case MissionInfoData.eCondParameter.TOTAL_ESCAPE_PLAYER:
			data.m_ClearParam2CondCount = data.GetConditionParameterCount2( m_PlayerEscapeCount );
			cond = ( data.m_ClearParam2CondCount <= 0 ) ? false : true;
			break;
		case MissionInfoData.eCondParameter.SUPER_ATTACK_PLAYER:
			cond = data.IsConditionParameter2( m_PlayerSuperAttackCount );
			break;
		case MissionInfoData.eCondParameter.SUPER_ATTACK_ENEMY:
			cond = data.IsConditionParameter2( m_EnemySuperAttackCount );
			break;
		}

		return cond;
	}

	bool CheckCondTechnic( MissionInfoData data )
	{
		// Dispatches on the technic criterion. The boolean checks only gate the mission, the two
		// TOTAL criteria also leave their repeat count in m_ClearSkillCondCount, and any other
		// value passes.
		bool cond = true;
		switch( data.m_TechnicCriteria )
		{
		case MissionInfoData.eCondTechnic.ATTACK:
			cond = CheckCondTechnicAttack( data );
			break;
			
		case MissionInfoData.eCondTechnic.FINISH:
			cond = CheckCondTechnicFinish( data );
			break;
			
		case MissionInfoData.eCondTechnic.DAMAGE:
			cond = CheckCondTechnicDamage( data );
			break;
			
		case MissionInfoData.eCondTechnic.EQUIP:
			cond = CheckCondTechnicEquip( data );
			break;
		case MissionInfoData.eCondTechnic.FINISH_SPECIAL:
			cond = CheckCondTechnicFinishSpecial( data );
			break;
		case MissionInfoData.eCondTechnic.FINISH_REVERSE:
			cond = CheckCondTechnicFinishReverse( data );
			break;
		case MissionInfoData.eCondTechnic.FINISH_FAVORITE:
			cond = CheckCondTechnicFinishFavorite( data );
			break;
			
		case MissionInfoData.eCondTechnic.TOTAL_ATTACK:
			data.m_ClearSkillCondCount = CheckCondTechnicTotalAttack( data );
			cond = ( data.m_ClearSkillCondCount <= 0 ) ? false : true;
			break;
		case MissionInfoData.eCondTechnic.TOTAL_DAMAGE:
			data.m_ClearSkillCondCount = CheckCondTechnicTotalDamage( data );
			cond = ( data.m_ClearSkillCondCount <= 0 ) ? false : true;
			break;
		}
		
		
		return cond;
	}

	bool CheckCondTechnicAttack( MissionInfoData data )
	{
		// Each active filter (attribute, level, start power, id set) sums the hit tallies of the
		// player slots it accepts and tests that sum on its own. The filters are ANDed but need
		// not match the same slot. Tallies [2,0,3] with the attribute accepting slots 0 and 2 test
		// 5.
		if( data.m_TechnicAttribute != BattleConst.eAttackAttribute.NON )
		{// 属性フラグがある場合
			int attrCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionAttributeTechnic( m_PlayerSkillID[i] ) == false ) continue;
				attrCount += m_PlayerAttackCount[i];
			}
			bool cond = data.IsConditionCountTechnic( attrCount );
			if( cond == false ) return false; 
		}

		// A value of -1 on level or power switches that filter off.
		if( data.m_TechnicLevel != -1 )
		{// 難易度フラグがある場合
			int levelCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionLevelTechnic( m_PlayerSkillID[i] ) == false ) continue;
				levelCount += m_PlayerAttackCount[i];
			}
			bool cond = data.IsConditionCountTechnic( levelCount );
			if( cond == false ) return false; 
		}

		if( data.m_TechnicPower != -1 )
		{// 威力フラグがある場合
			int powerCount = 0;
			for( int i=0; i<3; i++ )
			{
				// The power filter looks at each slot's starting power, not its skill id.
				if( data.IsConditionPowerTechnic( m_PlayerSkillStartPower[i] ) == false ) continue;
				powerCount += m_PlayerAttackCount[i];
			}
			bool cond = data.IsConditionCountTechnic( powerCount );
			if( cond == false ) return false; 
		}

		if( data.m_TechnicCardMissionConditionSetIdNum >= 1 )
		{// ID指定の場合
			int techCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionIDTechnic( m_PlayerSkillID[i] ) == false ) continue;
				techCount += m_PlayerAttackCount[i];
			}
			bool cond = data.IsConditionCountTechnic( techCount );
			if( cond == false ) return false; 
		}

		return true;
	}

	bool CheckCondTechnicFinish( MissionInfoData data )
	{
		// Only a win can satisfy a finish criterion.
		if( m_WinFlag == false ) return false;

		// Works like the attack check, plus a second pass per filter that requires the finishing
		// skill to sit in a slot that filter accepts. If the attribute accepts only slot 2,
		// FinishSkillID must equal PlayerSkillID[2].
		if( data.m_TechnicAttribute != BattleConst.eAttackAttribute.NON )
		{// 属性フラグがある場合
			int attrCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionAttributeTechnic( m_PlayerSkillID[i] ) == false ) continue;
				attrCount += m_PlayerAttackCount[i];
			}

			// 回数チェック
			bool cond = data.IsConditionCountTechnic( attrCount );
			if( cond == false ) return false; 

			// 決め手が特定のものか
			cond = false;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionAttributeTechnic( m_PlayerSkillID[i] ) == false ) continue;
				if( m_PlayerSkillID[i] != m_FinishSkillID ) continue;
				cond = true;
				break;
			}
			if( cond == false ) return false; 
		}
		
		if( data.m_TechnicLevel != -1 )
		{// 難易度フラグがある場合
			int levelCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionLevelTechnic( m_PlayerSkillID[i] ) == false ) continue;
				levelCount += m_PlayerAttackCount[i];
			}

			// 回数チェック
			bool cond = data.IsConditionCountTechnic( levelCount );
			if( cond == false ) return false; 

			// 決め手が特定のものか
			cond = false;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionLevelTechnic( m_PlayerSkillID[i] ) == false ) continue;
				if( m_PlayerSkillID[i] != m_FinishSkillID ) continue;
				cond = true;
				break;
			}
			if( cond == false ) return false; 
		}
		
		if( data.m_TechnicPower != -1 )
		{// 威力フラグがある場合
			int powerCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionPowerTechnic( m_PlayerSkillStartPower[i] ) == false ) continue;
				powerCount += m_PlayerAttackCount[i];
			}
			
			// 回数チェック
			bool cond = data.IsConditionCountTechnic( powerCount );
			if( cond == false ) return false; 

			// 決め手が特定のものか
			cond = false;
			// Slots are chosen by power here, but matched to the finisher by the skill id in the
			// same slot.
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionPowerTechnic( m_PlayerSkillStartPower[i] ) == false ) continue;
				if( m_PlayerSkillID[i] != m_FinishSkillID ) continue;
				cond = true;
				break;
			}
			if( cond == false ) return false; 
		}
		
		if( data.m_TechnicCardMissionConditionSetIdNum >= 1 )
		{// ID指定の場合
			int techCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionIDTechnic( m_PlayerSkillID[i] ) == false ) continue;
				techCount += m_PlayerAttackCount[i];
			}

			// 回数チェック
			bool cond = data.IsConditionCountTechnic( techCount );
			if( cond == false ) return false; 

			// 決め手が特定のものか
			cond = false;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionIDTechnic( m_PlayerSkillID[i] ) == false ) continue;
				if( m_PlayerSkillID[i] != m_FinishSkillID ) continue;
				cond = true;
				break;
			}
			if( cond == false ) return false; 
		}
		
		return true;
	}

	bool CheckCondTechnicDamage( MissionInfoData data )
	{
		// Same shape as the attack check, but over the enemy's slots and tallies, so it measures
		// hits the player took from matching moves.
		if( data.m_TechnicAttribute != BattleConst.eAttackAttribute.NON )
		{// 属性フラグがある場合
			int attrCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionAttributeTechnic( m_EnemySkillID[i] ) == false ) continue;
				attrCount += m_EnemyAttackCount[i];
			}
			bool cond = data.IsConditionCountTechnic( attrCount );
			if( cond == false ) return false; 
		}
		
		if( data.m_TechnicLevel != -1 )
		{// 難易度フラグがある場合
			int levelCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionLevelTechnic( m_EnemySkillID[i] ) == false ) continue;
				levelCount += m_EnemyAttackCount[i];
			}
			bool cond = data.IsConditionCountTechnic( levelCount );
			if( cond == false ) return false; 
		}
		
		if( data.m_TechnicPower != -1 )
		{// 威力フラグがある場合
			int powerCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionPowerTechnic( m_EnemySkillStartPower[i] ) == false ) continue;
				powerCount += m_EnemyAttackCount[i];
			}
			bool cond = data.IsConditionCountTechnic( powerCount );
			if( cond == false ) return false; 
		}
		
		if( data.m_TechnicCardMissionConditionSetIdNum >= 1 )
		{// ID指定の場合
			int techCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionIDTechnic( m_EnemySkillID[i] ) == false ) continue;
				techCount += m_EnemyAttackCount[i];
			}
			bool cond = data.IsConditionCountTechnic( techCount );
			if( cond == false ) return false; 
		}
		
		return true;
		
	}
	
	bool CheckCondTechnicEquip( MissionInfoData data )
	{
		// Counts matching slots instead of summing hits, so each filter tests a value from 0 to 3.
		// Two slots of the wanted attribute give 2, however often they were used in battle.
		if( data.m_TechnicAttribute != BattleConst.eAttackAttribute.NON )
		{// 属性フラグがある場合
			int attrCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionAttributeTechnic( m_PlayerSkillID[i] ) == false ) continue;
				attrCount++;
			}
			bool cond = data.IsConditionCountTechnic( attrCount );
			if( cond == false ) return false; 
		}
		
		if( data.m_TechnicLevel != -1 )
		{// 難易度フラグがある場合
			int levelCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionLevelTechnic( m_PlayerSkillID[i] ) == false ) continue;
				levelCount++;
			}
			bool cond = data.IsConditionCountTechnic( levelCount );
			if( cond == false ) return false; 
		}
		
		if( data.m_TechnicPower != -1 )
		{// 威力フラグがある場合
			int powerCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionPowerTechnic( m_PlayerSkillStartPower[i] ) == false ) continue;
				powerCount++;
			}
			bool cond = data.IsConditionCountTechnic( powerCount );
			if( cond == false ) return false; 
		}
		
		if( data.m_TechnicCardMissionConditionSetIdNum >= 1 )
		{// ID指定の場合
			int techCount = 0;
			for( int i=0; i<3; i++ )
			{
				if( data.IsConditionIDTechnic( m_PlayerSkillID[i] ) == false ) continue;
				techCount++;
			}
			bool cond = data.IsConditionCountTechnic( techCount );
			if( cond == false ) return false; 
		}
		
		return true;
		
	}

	bool CheckCondTechnicFinishSpecial( MissionInfoData data )
	{
		if( m_WinFlag == false ) return false;

		if( m_FinishSkillTimingResult == eTimingResult.NULL ) return false;// 決め手のタイミング結果がない場合は対象外

		// 回数チェック
		int specialCount = m_PlayerSpecialCount;
		// Only the player's total special count is tested. Beyond having a grade set, the finisher
		// itself is not examined.
		bool cond = data.IsConditionCountTechnic( specialCount );
		if( cond == false ) return false; 
		
		return true;
	}

	bool CheckCondTechnicFinishReverse( MissionInfoData data )
	{
		if( m_WinFlag == false ) return false;
		
		// The finishing skill is looked up in the SkillInfo singleton, and only a SkillRange of
		// exactly 99 qualifies. After that, the player's reversal count is the value tested.
		SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData( m_FinishSkillID );
		if( skillData.SkillRange != 99 ) return false;
		
		// 回数チェック
		int revCount = m_PlayerReverseCount;
		bool cond = data.IsConditionCountTechnic( revCount );
		if( cond == false ) return false; 
		
		return true;
	}

	bool CheckCondTechnicFinishFavorite( MissionInfoData data )
	{
		if( m_WinFlag == false ) return false;

		// Finds the first slot whose skill id equals the finisher. If no slot matches, -1 remains
		// and the check fails.
		int getSkillId = -1;
		for( int i=0; i<3; i++ )
		{
			if( m_PlayerSkillID[i] != m_FinishSkillID ) continue;

			// あった
			getSkillId = i;
			break;
		}

		if( getSkillId < 0 ) return false;

		// 決め手のスキルが一番威力高いか
		for( int i=0; i<3; i++ )
		{
			// The finisher's starting power must be at least that of every other slot, ties
			// allowed. Powers [5,8,8] with the finisher in slot 1 pass.
			if( getSkillId == i ) continue;
			if( m_PlayerSkillStartPower[getSkillId] < m_PlayerSkillStartPower[i] ) return false;
		}

		// 回数チェック
		int revCount = m_PlayerAttackCount[ getSkillId ];
		// Only the finisher slot's hit tally is tested.
		bool cond = data.IsConditionCountTechnic( revCount );
		if( cond == false ) return false; 
		
		return true;
	}

	// ---------------------------------------------------------
	// 際号扱いの場合

	int CheckCondTechnicTotalAttack( MissionInfoData data )
	{
		// ステージや戦闘終了などの項目とは異なり、実際の達成回数を返す
		int completeCount = 0;// 達成回数は0回の場合も考えられる

		// Unlike CheckCondTechnicAttack, a slot counts only if it passes every active filter by
		// itself.
		for( int i=0; i<3; i++ )
		{
			// 条件チェック
			if( data.m_TechnicAttribute != BattleConst.eAttackAttribute.NON )
			{
				if( data.IsConditionAttributeTechnic( m_PlayerSkillID[i] ) == false ) continue;
			}

			if( data.m_TechnicLevel != -1 )
			{
				if( data.IsConditionLevelTechnic( m_PlayerSkillID[i] ) == false ) continue;
			}

			if( data.m_TechnicPower != -1 )
			{
				if( data.IsConditionPowerTechnic( m_PlayerSkillStartPower[i] ) == false ) continue;
			}

			if( data.m_TechnicCardMissionConditionSetIdNum >= 1 )
			{
				if( data.IsConditionIDTechnic( m_PlayerSkillID[i] ) == false ) continue;
			}

			// 攻撃回数ループ
			int remByCount = m_PlayerAttackCount[i];
			// Each pass removes one threshold's worth of hits and adds one completion while the
			// remainder still passes. With MORE_THAN and a technic count of 2, each pass removes
			// 3, so a tally of 7 is tested as 7, 4, 1 and onward until the count check rejects it.
			while( true )
			{
				bool cond = data.IsConditionCountTechnic( remByCount );
				if( cond == false ) break;

				completeCount++;
				if( data.m_TechnicCountSign == MissionInfoData.eCondSign.NOT_SPECIFIED )
				{
					remByCount--;
				}else if( data.m_TechnicCountSign == MissionInfoData.eCondSign.EQUAL )
				{
					remByCount -= data.m_TechnicCount;
				}else if( data.m_TechnicCountSign == MissionInfoData.eCondSign.OR_MORE )
				{
					remByCount -= data.m_TechnicCount;
				}else if( data.m_TechnicCountSign == MissionInfoData.eCondSign.MORE_THAN )
				{
					remByCount -= data.m_TechnicCount+1;
				}else{
					break;// ここには来ない
				}
			}
		}

		// Completions are summed across slots, so two slots each worth 2 give 4.
		return completeCount;
	}

	int CheckCondTechnicTotalDamage( MissionInfoData data )
	{
		// ステージや戦闘終了などの項目とは異なり、実際の達成回数を返す
		int completeCount = 0;// 達成回数は0回の場合も考えられる
		
		// Same counting as CheckCondTechnicTotalAttack, applied to the enemy's slots and hit
		// tallies.
		for( int i=0; i<3; i++ )
		{
			// 条件チェック
			if( data.m_TechnicAttribute != BattleConst.eAttackAttribute.NON )
			{
				if( data.IsConditionAttributeTechnic( m_EnemySkillID[i] ) == false ) continue;
			}
			
			if( data.m_TechnicLevel != -1 )
			{
				if( data.IsConditionLevelTechnic( m_EnemySkillID[i] ) == false ) continue;
			}
			
			if( data.m_TechnicPower != -1 )
			{
				if( data.IsConditionPowerTechnic( m_EnemySkillStartPower[i] ) == false ) continue;
			}
			
			if( data.m_TechnicCardMissionConditionSetIdNum >= 1 )
			{
				if( data.IsConditionIDTechnic( m_EnemySkillID[i] ) == false ) continue;
			}

			// 攻撃回数ループ
			int remByCount = m_EnemyAttackCount[i];
			while( true )
			{
				bool cond = data.IsConditionCountTechnic( remByCount );
				if( cond == false ) break;

				completeCount++;
				if( data.m_TechnicCountSign == MissionInfoData.eCondSign.NOT_SPECIFIED )
				{
					remByCount--;
				}else if( data.m_TechnicCountSign == MissionInfoData.eCondSign.EQUAL )
				{
					remByCount -= data.m_TechnicCount;
				}else if( data.m_TechnicCountSign == MissionInfoData.eCondSign.OR_MORE )
				{
					remByCount -= data.m_TechnicCount;
				}else if( data.m_TechnicCountSign == MissionInfoData.eCondSign.MORE_THAN )
				{
					remByCount -= data.m_TechnicCount+1;
				}else{
					break;// ここには来ない
				}
			}
		}
		
		return completeCount;
	}

	// getter

	public int Stage								{ get { return m_Stage; }								set { m_Stage = value; } }
	/// <summary>
	/// The accessors hand out and accept the live field values. Array properties share the array
	/// itself, so writing PlayerSkillID[0] from outside changes what the checks read. A replacement
	/// array must keep at least the length the loops index (16 for edit parts, 3 otherwise).
	/// </summary>
	public global::BattleConst.eFightMode	FightMode								{ get { return m_FightMode; }							set { m_FightMode = value; } }
	public UserData.eMatch	MatchMode								{ get { return m_MatchMode; }							set { m_MatchMode = value; } }
	public int[]	EditParts								{ get { return m_EditParts; }							set { m_EditParts = value; } }
	public int	StartCondition							{ get { return m_StartCondition; }						set { m_StartCondition = value; } }
	public int	StartInjury								{ get { return m_StartInjury; }							set { m_StartInjury = value; } }
	public int[]	PlayerSkillID							{ get { return m_PlayerSkillID; }						set { m_PlayerSkillID = value; } }
	public int[]	PlayerSkillStartPower					{ get { return m_PlayerSkillStartPower; }				set { m_PlayerSkillStartPower = value; } }
	public int	PlayerMaxStamina						{ get { return m_PlayerMaxStamina; }					set { m_PlayerMaxStamina = value; } }
	public int	PlayerPerformance						{ get { return m_PlayerPerformance; }					set { m_PlayerPerformance = value; } }
	public int	PlayerVoice								{ get { return m_PlayerVoice; }							set { m_PlayerVoice = value; } }
	public int	EnemyWrestlerFileID						{ get { return m_EnemyWrestlerFileID; }					set { m_EnemyWrestlerFileID = value; } }
	public int	EnemyWrestlerFileSubID					{ get { return m_EnemyWrestlerFileSubID; }				set { m_EnemyWrestlerFileSubID = value; } }
	public int[]	EnemySkillID							{ get { return m_EnemySkillID; }						set { m_EnemySkillID = value; } }
	public int[]	EnemySkillStartPower					{ get { return m_EnemySkillStartPower; }				set { m_EnemySkillStartPower = value; } }
	public int	EnemyMaxStamina							{ get { return m_EnemyMaxStamina; }						set { m_EnemyMaxStamina = value; } }
	public int	EnemyPerformance						{ get { return m_EnemyPerformance; }					set { m_EnemyPerformance = value; } }
	public int	EnemyVoice								{ get { return m_EnemyVoice; }							set { m_EnemyVoice = value; } }
	public MissionInfo.eTimingResult	NowSkillTimingResult					{ get { return m_NowSkillTimingResult; }				set { m_NowSkillTimingResult = value; } }
	/// <summary>
	/// WinFlag gates the win and lose filters and every finish criterion.
	/// </summary>
	public bool	WinFlag									{ get { return m_WinFlag; }								set { m_WinFlag = value; } }
	/// <summary>
	/// The finish checks match FinishSkillID against the PlayerSkillID slots, and the reverse check
	/// looks it up in SkillInfo.
	/// </summary>
	public int	FinishSkillID							{ get { return m_FinishSkillID; }						set { m_FinishSkillID = value; } }
	public MissionInfo.eTimingResult	FinishSkillTimingResult					{ get { return m_FinishSkillTimingResult; }				set { m_FinishSkillTimingResult = value; } }
	public int	ContinueCount							{ get { return m_ContinueCount; }						set { m_ContinueCount = value; } }
	public int	GetWrestlerPoint						{ get { return m_GetWrestlerPoint; }					set { m_GetWrestlerPoint = value; } }
	public int	EndCondition							{ get { return m_EndCondition; }						set { m_EndCondition = value; } }
	public int	EndInjury								{ get { return m_EndInjury; }							set { m_EndInjury = value; } }
	/// <summary>
	/// Together with PlayerMaxStamina, this forms the LAST_STAMINA percentage.
	/// </summary>
	public int	PlayerStamina							{ get { return m_PlayerStamina; }						set { m_PlayerStamina = value; } }
	public int	EnemyStamina							{ get { return m_EnemyStamina; }						set { m_EnemyStamina = value; } }
	/// <summary>
	/// These per-slot hit tallies drive the exhaust, attack, finish and TOTAL checks; slot i
	/// belongs to the skill at PlayerSkillID[i].
	/// </summary>
	public int[]	PlayerAttackCount						{ get { return m_PlayerAttackCount; }					set { m_PlayerAttackCount = value; } }
	public int[]	PlayerUseCount							{ get { return m_PlayerUseCount; }						set { m_PlayerUseCount = value; } }
	public int	PlayerMaxDamage							{ get { return m_PlayerMaxDamage; }						set { m_PlayerMaxDamage = value; } }
	public int	PlayerReverseCount						{ get { return m_PlayerReverseCount; }					set { m_PlayerReverseCount = value; } }
	public int	PlayerReverseCriticalCount				{ get { return m_PlayerReverseCriticalCount; }			set { m_PlayerReverseCriticalCount = value; } }
	public int	PlayerMistakeCount						{ get { return m_PlayerMistakeCount; }					set { m_PlayerMistakeCount = value; } }
	public int	PlayerSpecialCount						{ get { return m_PlayerSpecialCount; }					set { m_PlayerSpecialCount = value; } }
	public int	PlayerRevivalCount						{ get { return m_PlayerRevivalCount; }					set { m_PlayerRevivalCount = value; } }
	public int	PlayerEscapeCount						{ get { return m_PlayerEscapeCount; }					set { m_PlayerEscapeCount = value; } }
	public int	PlayerSpecialPerfectCount				{ get { return m_PlayerSpecialPerfectCount; }			set { m_PlayerSpecialPerfectCount = value; } }
	public int	PlayerSpecialGoodCount					{ get { return m_PlayerSpecialGoodCount; }				set { m_PlayerSpecialGoodCount = value; } }
	public int	PlayerSpecialMissCount					{ get { return m_PlayerSpecialMissCount; }				set { m_PlayerSpecialMissCount = value; } }
	public int	PlayerSuperAttackCount					{ get { return m_PlayerSuperAttackCount; }				set { m_PlayerSuperAttackCount = value; } }
	/// <summary>
	/// Enemy counterparts, read by the endure filter and the DAMAGE checks; slot i belongs to
	/// EnemySkillID[i].
	/// </summary>
	public int[]	EnemyAttackCount						{ get { return m_EnemyAttackCount; }					set { m_EnemyAttackCount = value; } }
	public int[]	EnemyUseCount							{ get { return m_EnemyUseCount; }						set { m_EnemyUseCount = value; } }
	public int	EnemyMaxDamage							{ get { return m_EnemyMaxDamage; }						set { m_EnemyMaxDamage = value; } }
	public int	EnemyReverseCount						{ get { return m_EnemyReverseCount; }					set { m_EnemyReverseCount = value; } }
	public int	EnemyReverseCriticalCount				{ get { return m_EnemyReverseCriticalCount; }			set { m_EnemyReverseCriticalCount = value; } }
	public int	EnemyMistakeCount						{ get { return m_EnemyMistakeCount; }					set { m_EnemyMistakeCount = value; } }
	public int	EnemySpecialCount						{ get { return m_EnemySpecialCount; }					set { m_EnemySpecialCount = value; } }
	public int	EnemyRevivalCount						{ get { return m_EnemyRevivalCount; }					set { m_EnemyRevivalCount = value; } }
	public int	EnemyEscapeCount						{ get { return m_EnemyEscapeCount; }					set { m_EnemyEscapeCount = value; } }
	public int	EnemySpecialPerfectCount				{ get { return m_EnemySpecialPerfectCount; }			set { m_EnemySpecialPerfectCount = value; } }
	public int	EnemySpecialGoodCount					{ get { return m_EnemySpecialGoodCount; }				set { m_EnemySpecialGoodCount = value; } }
	public int	EnemySpecialMissCount					{ get { return m_EnemySpecialMissCount; }				set { m_EnemySpecialMissCount = value; } }
	public int	EnemySuperAttackCount					{ get { return m_EnemySuperAttackCount; }				set { m_EnemySuperAttackCount = value; } }

}
