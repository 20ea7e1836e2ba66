/*
 * Parses JSON replies taken from the NetworkUtility singleton into the data tables of
 * MenuServerDataMan. Each Analyze method reads the reply that NetworkUtility holds at that moment,
 * parses it with LitJson, sizes arrays from the reply's record count and fills one param object
 * per record. Stage parsing also builds two index tables: years for each tournament, and
 * tournaments for each year. The ownership methods first clear the flags on lists that are already
 * loaded, then set them from the reply. Square clear parsing needs the stage wrestler data to be
 * loaded first, and the shop methods create one row per master entry before adding the server
 * prices to those rows.
 */
using UnityEngine;
using System.Collections.Generic;

//=========================================================
//サーバから持ってきた情報を扱う
//=========================================================
#region ★サーバから持ってきた情報を扱う

public partial class MenuServerDataMan : MonoBehaviour {

	//☆新日本プロレスステージデータ
	private void AnalyzeEllaLioStage()
	{
		// Nothing is requested here; the method parses whatever reply NetworkUtility currently
		// holds, so it must run only after the stage request has returned.
		NetworkUtility netUti = MonoSingleton<NetworkUtility>.instance;
		netUti.DebugLogData();
		
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(netUti.GetData());

		string keyWord = "EllaLioStage";

		// This is the real record count, and every loop below is bounded by it, not by the array
		// length.
		m_EllaLioStageMax = json[keyWord].Count;
		
		// Arrays always get at least one slot, so an empty reply still yields one default record.
		// Callers can read index 0 without a bounds check, but the real count stays in
		// m_EllaLioStageMax.
		int memMax = (m_EllaLioStageMax <= 0) ? 1 : m_EllaLioStageMax;
		
		m_EllaLioStageData = new EllaLioStageParam[memMax];
		// The tournament index object is rebuilt on every call, but its Initialize methods are
		// only reached on the non-empty path, so an empty reply leaves it unsized.
		m_EllaLioStageTournamentData = new EllaLioStageTournamentParam();

		Debug.Log("Analyze ellalio stage : max[" + m_EllaLioStageMax + "] memory[" + memMax + "]");

		//データ数が0以下の場合はダミーデータを設定する
		if (m_EllaLioStageMax <= 0) {
			EllaLioStageParam info = new EllaLioStageParam();
			
			m_EllaLioStageData[0] = info;

			return;
		}

		// tournamentList maps each title to the latest year seen for it, and yearList maps each
		// year to the first title met in reply order. The capacity of 128 is only an initial size,
		// not a limit.
		Dictionary<string, int> tournamentList = new Dictionary<string, int>(128);
		Dictionary<int, string> yearList = new Dictionary<int, string>(128);

		// Every record is stored, so id always equals i in this loop.
		int id = 0;

		for (int i = 0; i < m_EllaLioStageMax; i++)
		{
			EllaLioStageParam info = new EllaLioStageParam();
			
			//ID
			info.m_ID = (int)json[keyWord][i]["id"];
			//年
			info.m_Year = (int)json[keyWord][i]["year"];
			//シリーズ
			info.m_No = (int)json[keyWord][i]["no"];
			//タイトル
			info.m_Title = (string)json[keyWord][i]["title"];
			//サブタイトル
			info.m_Description = (string)json[keyWord][i]["description"];
			//ルール
			info.m_Rule = (string)json[keyWord][i]["rule"];
			//報酬を受け取れるかどうか
			info.m_ReceivableFlag = (bool)json[keyWord][i]["is_receivable"];
			
			//ステージ毎のクリア情報
			string stageKeyName = "progress";
			// Stage levels 1 to 5 go to indices 0 to 4 of each of the three per-level arrays, so
			// each array needs at least five slots.
			info.m_StageClearCount[0] = (int)json[keyWord][i][stageKeyName]["clear_stage_level_1"];
			info.m_StageClearCount[1] = (int)json[keyWord][i][stageKeyName]["clear_stage_level_2"];
			info.m_StageClearCount[2] = (int)json[keyWord][i][stageKeyName]["clear_stage_level_3"];
			info.m_StageClearCount[3] = (int)json[keyWord][i][stageKeyName]["clear_stage_level_4"];
			info.m_StageClearCount[4] = (int)json[keyWord][i][stageKeyName]["clear_stage_level_5"];

			info.m_StageProgress[0] = (int)json[keyWord][i][stageKeyName]["progress_stage_level_1"];
			info.m_StageProgress[1] = (int)json[keyWord][i][stageKeyName]["progress_stage_level_2"];
			info.m_StageProgress[2] = (int)json[keyWord][i][stageKeyName]["progress_stage_level_3"];
			info.m_StageProgress[3] = (int)json[keyWord][i][stageKeyName]["progress_stage_level_4"];
			info.m_StageProgress[4] = (int)json[keyWord][i][stageKeyName]["progress_stage_level_5"];

			info.m_BigMatch[0] = (int)json[keyWord][i][stageKeyName]["big_match_stage_level_1"];
			info.m_BigMatch[1] = (int)json[keyWord][i][stageKeyName]["big_match_stage_level_2"];
			info.m_BigMatch[2] = (int)json[keyWord][i][stageKeyName]["big_match_stage_level_3"];
			info.m_BigMatch[3] = (int)json[keyWord][i][stageKeyName]["big_match_stage_level_4"];
			info.m_BigMatch[4] = (int)json[keyWord][i][stageKeyName]["big_match_stage_level_5"];

			// This keeps the highest year per title. For example, records (A, 2015), (A, 2017) and
			// (A, 2016) leave tournamentList[A] at 2017.
			if(tournamentList.ContainsKey(info.m_Title))
			{
				if( tournamentList[info.m_Title] < info.m_Year )
				{
					//開催年を更新
					tournamentList[info.m_Title] = info.m_Year;
				}
			}
			else
			{
				//存在しなかった場合は追加
				tournamentList[info.m_Title] = info.m_Year;
			}

			// Only the first title seen for a year is kept. For example, (A, 2017) followed by (B,
			// 2017) leaves yearList[2017] as A.
			if(yearList.ContainsKey(info.m_Year))
			{
			}
			else
			{
				//存在しなかった場合は追加
				yearList[info.m_Year] = info.m_Title;
			}

			m_EllaLioStageData[id] = info;
			
			id++;
		}
		
		//☆年とトーナメント一覧を取得する

		//●取得したデータを元に作成する
		//トーナメント一覧
		m_EllaLioStageTournamentData.InitializeTournamentData(tournamentList.Count);
		
		// Both passes over tournamentList walk the same unchanged dictionary and count
		// tournamentID up from 0, so row n of every tournament array refers to the same title.
		int tournamentID = 0;
		int tournamentMax = 0;
		List<int> yearListBuffer = new List<int>();

		foreach( KeyValuePair<string, int> _tournamentInfo in tournamentList )
		{
			m_EllaLioStageTournamentData.m_TournamentName[tournamentID] = _tournamentInfo.Key;
			m_EllaLioStageTournamentData.m_LatestYear[tournamentID]	= _tournamentInfo.Value;
			int num = 0;

			// The count includes repeated years, because it counts records and not distinct years.
			// For example, A held in 2015, 2016 and 2017 gives num 3.
			for (int i = 0; i < m_EllaLioStageMax; i++)
			{
				if(m_EllaLioStageData[i].m_Title == _tournamentInfo.Key)
				{
					num++;
				}
			}

			m_EllaLioStageTournamentData.m_TournamentYearNum[tournamentID] = num;

			// tournamentMax becomes the widest row, which later sets the column count of the
			// two-dimensional year tables.
			if(tournamentMax < num)
			{
				tournamentMax = num;
			}

			tournamentID++;
		}

		//年ごとのデータを設定する
		tournamentID = 0;
		// This call depends on tournamentMax, so the first pass has to finish before the tables
		// are sized.
		m_EllaLioStageTournamentData.InitializeTournamentYearData(tournamentMax);

		foreach( KeyValuePair<string, int> _tournamentInfo in tournamentList )
		{
			// The buffer is reused for every title, so it is emptied first to keep years from one
			// title out of the next.
			yearListBuffer.Clear();

			for (int i = 0; i < m_EllaLioStageMax; i++)
			{
				if(m_EllaLioStageData[i].m_Title == _tournamentInfo.Key)
				{
					yearListBuffer.Add( m_EllaLioStageData[i].m_Year );
				}
			}

			//新しい年順に並べ替える
			yearListBuffer.Sort();
			// An ascending sort followed by Reverse gives newest first. For example, [2015, 2017,
			// 2016] becomes [2015, 2016, 2017] and then [2017, 2016, 2015].
			yearListBuffer.Reverse();

			for (int i = 0; i < yearListBuffer.Count; i++)
			{
				// Matches on both title and year, so every cell gets the ID of the stage held that
				// year. Duplicate title and year pairs resolve to whichever record
				// GetEllaLioStageData returns.
				EllaLioStageParam data = GetEllaLioStageData(_tournamentInfo.Key, yearListBuffer[i]);
				
				// Column i holds the i-th newest year. Columns past this title's record count keep
				// whatever InitializeTournamentYearData gave them.
				m_EllaLioStageTournamentData.m_TournamentYear[tournamentID, i] = yearListBuffer[i];
				m_EllaLioStageTournamentData.m_TournamentDataID[tournamentID, i] = data.m_ID;
			}
			
			tournamentID++;
		}


		//年
		m_EllaLioStageTournamentData.InitializeYearData(yearList.Count);
		
		// This is the mirror index: one row per distinct year, each listing the tournaments held
		// in that year.
		int yearID = 0;
		int yearMax = 0;
		List<string> yearTournamentListBuffer = new List<string>();
		
		//値が大きい順に並び替えて取得する
		List<KeyValuePair<int, string>> yearListSort = new List<KeyValuePair<int, string>>(yearList);
		// The comparer returns y.Key - x.Key, which orders keys from largest to smallest, so rows
		// begin with the newest year. For example, keys 2015 and 2017 give 2017 first.
		yearListSort.Sort((KeyValuePair<int, string> x, KeyValuePair<int, string> y) => {return y.Key - x.Key;});

		foreach( KeyValuePair<int, string> _yearListInfo in yearListSort )
		{
			m_EllaLioStageTournamentData.m_YearValue[yearID]  = _yearListInfo.Key;
			// m_FirstTournament is the title that appeared first in reply order for this year, as
			// recorded in yearList, not the first title after any sorting.
			m_EllaLioStageTournamentData.m_FirstTournament[yearID] = _yearListInfo.Value;
			
			int num = 0;

			// The count is taken over records, so yearMax ends as the largest number of stages in
			// any single year and becomes the column count below.
			for (int i = 0; i < m_EllaLioStageMax; i++)
			{
				if(m_EllaLioStageData[i].m_Year == _yearListInfo.Key)
				{
					num++;
				}
			}

			m_EllaLioStageTournamentData.m_YearTournamentNum[yearID] = num;

			if(yearMax < num)
			{
				yearMax = num;
			}
			
			yearID++;
		}

		//年ごとのデータを設定する
		yearID = 0;

		// This is sized only after yearMax is known, in the same way as the tournament table
		// above.
		m_EllaLioStageTournamentData.InitializeYearTournamentData(yearMax);

		foreach( KeyValuePair<int, string> _yearListInfo in yearListSort )
		{
			yearTournamentListBuffer.Clear();

			// Titles within a year stay in reply order; unlike the year columns of the tournament
			// table, they are not sorted.
			for (int i = 0; i < m_EllaLioStageMax; i++)
			{
				if(m_EllaLioStageData[i].m_Year == _yearListInfo.Key)
				{
					//トーナメントの名前を取得
					yearTournamentListBuffer.Add( m_EllaLioStageData[i].m_Title );
				}
			}

			for (int i = 0; i < yearTournamentListBuffer.Count; i++)
			{
				// The title and year pair identifies the stage record whose ID fills this cell.
				EllaLioStageParam data = GetEllaLioStageData(yearTournamentListBuffer[i], _yearListInfo.Key);

				m_EllaLioStageTournamentData.m_YearTournament[yearID, i] = yearTournamentListBuffer[i];

				m_EllaLioStageTournamentData.m_YearDataID[yearID, i] = data.m_ID;
			}

			yearID++;
		}
	}

	//新日本プロレスステージのボスデータ
	private void AnalyzeEllaLioStageWrestler()
	{
		// Reads boss and square wrestlers for every stage. AnalyzeEllaLioStageWrestlerClaear
		// depends on this data and must run after it.
		NetworkUtility netUti = MonoSingleton<NetworkUtility>.instance;
		netUti.DebugLogData();
		
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(netUti.GetData());
		
		string keyWord = "EllaLioStageWrestler";
		
		// The real record count; on an empty reply the array still gets one default record, as
		// with the stage data.
		m_EllaLioStageWrestlerMax = json[keyWord].Count;
		
		int memMax = (m_EllaLioStageWrestlerMax <= 0) ? 1 : m_EllaLioStageWrestlerMax;
		
		m_EllaLioStageWrestlerData = new EllaLioStageWrestlerParam[memMax];
		
		Debug.Log("Analyze ellalio stage boss : max[" + m_EllaLioStageWrestlerMax + "] memory[" + memMax + "]");

		//データ数が0以下の場合はダミーデータを設定する
		if (m_EllaLioStageWrestlerMax <= 0) {
			EllaLioStageWrestlerParam info = new EllaLioStageWrestlerParam();
			
			m_EllaLioStageWrestlerData[0] = info;
			
			return;
		}

		// The square count is reset only after the empty check, so it is rebuilt from zero on
		// every non-empty reply.
		m_EllaLioStageWrestlerSquareMax = 0;
		
		int id = 0;

		for (int i = 0; i < m_EllaLioStageWrestlerMax; i++)
		{
			EllaLioStageWrestlerParam info = new EllaLioStageWrestlerParam();
			
			//ID
			info.m_ID = (int)json[keyWord][i]["id"];
			//ステージのID
			info.m_EllaLioStageID = (int)json[keyWord][i]["ellalio_stage_id"];
			//のレベル
			info.m_StageLevel = (int)json[keyWord][i]["stage_level"];
			//レスラーの画像ID
			info.m_PicNo = (int)json[keyWord][i]["pic_no"];
			//マス目の画像ID
			info.m_SquareNo = (int)json[keyWord][i]["mass_no"];
			//キャラのセリフ
			info.m_Serif = (string)json[keyWord][i]["team_name"];
			//ボスかどうか
			info.m_BossFlag = (int)json[keyWord][i]["boss_flag"];
			//総ダウン数
			info.m_TotalDamage = (int)json[keyWord][i]["corrected_value"];
			//ベルト
			info.m_Belt = (int)json[keyWord][i]["belt"];
			//セカンドネーム
			info.m_SecondName = (string)json[keyWord][i]["second_name"];
			//レスラーファイルID
			info.m_FileID = (int)json[keyWord][i]["file_id"];
			//サブID
			info.m_SubID = (int)json[keyWord][i]["sub_id"];
			//名前
			info.m_Name = (string)json[keyWord][i]["wrestler_name"];
			//レベル
			info.m_Level = (int)json[keyWord][i]["level"];
			//スタミナ
			info.m_Stamina = (int)json[keyWord][i]["stamina_point"];
			//精神力
			info.m_Guts = (int)json[keyWord][i]["mental_point"];
			//技ID
			info.m_SkillID[0] = (int)json[keyWord][i]["technic1_id"];
			// Skill slots 0 to 2 come from technic1 to technic3, so m_SkillID and m_AddSkillCount
			// need at least three slots each.
			info.m_SkillID[1] = (int)json[keyWord][i]["technic2_id"];
			info.m_SkillID[2] = (int)json[keyWord][i]["technic3_id"];
			//技の補正
			info.m_AddSkillCount[0] = (int)json[keyWord][i]["technic1_count"];
			info.m_AddSkillCount[1] = (int)json[keyWord][i]["technic2_count"];
			info.m_AddSkillCount[2] = (int)json[keyWord][i]["technic3_count"];
			//パフォーマンスID
			info.m_Performance = (int)json[keyWord][i]["appeal"];
			//ボイスID
			info.m_Voice = (int)json[keyWord][i]["voice_number"];
			//スタイル
			string styleTempStr = (string)json[keyWord][i]["style"];
			//テクニカル,ファイティング,ハードなスタイル
			info.m_Style = GetWrestlerStyle(styleTempStr);

			// Only records with boss_flag 0 count as square wrestlers. Any other value is left out
			// of m_EllaLioStageWrestlerSquareMax and is also skipped by the square clear parsing.
			if(info.m_BossFlag == 0)
			{
				m_EllaLioStageWrestlerSquareMax++;
			}

			m_EllaLioStageWrestlerData[id] = info;
			
			id++;
		}
	}

	//新日本プロレスのステージの達成報酬の内容
	private void AnalyzeEllaLioStageAchievement()
	{
		NetworkUtility netUti = MonoSingleton<NetworkUtility>.instance;
		netUti.DebugLogData();
		
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(netUti.GetData());
		
		string keyWord = "EllaLioStageAchievement";
		
		m_EllaLioStageAchievementMax = json[keyWord].Count;
		
		int memMax = (m_EllaLioStageAchievementMax <= 0) ? 1 : m_EllaLioStageAchievementMax;
		
		m_EllaLioStageAchievementData = new EllaLioStageAchievementParam[memMax];

		Debug.Log("Analyze ellalio stage achievement : max[" + m_EllaLioStageAchievementMax + "] memory[" + memMax + "]");
		
		//データ数が0以下の場合はダミーデータを設定する
		if (m_EllaLioStageAchievementMax <= 0) {
			EllaLioStageAchievementParam info = new EllaLioStageAchievementParam();
			
			m_EllaLioStageAchievementData[0] = info;
			
			return;
		}

		int id = 0;

		for (int i = 0; i < m_EllaLioStageAchievementMax; i++)
		{
			EllaLioStageAchievementParam info = new EllaLioStageAchievementParam();

			//ID
			info.m_ID = (int)json[keyWord][i]["id"];
			//ステージのID
			info.m_EllaLioStageID = (int)json[keyWord][i]["ellalio_stage_id"];
			//レベル
			info.m_StageLevel = (int)json[keyWord][i]["stage_level"];
			//文言
			info.m_Title = (string)json[keyWord][i]["title"];
			//カテゴリ
			info.m_Category = (string)json[keyWord][i]["category"];
			//値
			info.m_Value = (int)json[keyWord][i]["value"];
			//値2
			info.m_Value2 = (int)json[keyWord][i]["value2"];

			//条件
			int bonus_status = (int)json[keyWord][i]["bonus_status"];

			// Casting an int to an enum does not check its range, so a bonus_status value outside
			// eNJSRewardCond is stored unchanged.
			info.m_BonusStatus = (eNJSRewardCond)bonus_status;

			//報酬数
			string bonusKeyName = "bonus";
			// When the bonus list is empty, no item arrays are allocated and the loop below does
			// nothing, so m_ItemNum of 0 is the only sign that the record has no items.
			info.m_ItemNum = json[keyWord][i][bonusKeyName].Count;

			if(info.m_ItemNum > 0)
			{
				info.m_ItemKind = new eItemKind[info.m_ItemNum];
				info.m_ItemID = new int[info.m_ItemNum];
				info.m_ItemValue = new int[info.m_ItemNum];
			}

			//報酬データ
			for(int j=0; j < info.m_ItemNum; j++)
			{
				string itemTempStr = (string)json[keyWord][i][bonusKeyName][j]["item_type"];
				//アイテムID
				info.m_ItemID[j] = (int)json[keyWord][i][bonusKeyName][j]["item_id"];
				//アイテム数
				info.m_ItemValue[j] = (int)json[keyWord][i][bonusKeyName][j]["value"];
				//アイテムの種類
				info.m_ItemKind[j] = GetItemKind(itemTempStr, info.m_ItemID[j]);
			}

			m_EllaLioStageAchievementData[id] = info;
			
			id++;
		}
	}

	//新日本プロレスステージのマス目解放情報
	private void AnalyzeEllaLioStageWrestlerClaear()
	{
		NetworkUtility netUti = MonoSingleton<NetworkUtility>.instance;
		netUti.DebugLogData();
		
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(netUti.GetData());

		// The square flags are written into the wrestler records, so AnalyzeEllaLioStageWrestler
		// must have filled them first. Otherwise this returns with every flag, including
		// m_EllaLioStageAllClearFlag, unchanged.
		if(m_EllaLioStageWrestlerMax <= 0)
		{
			Debug.LogWarning("先にステージのボスデータを取得して下さい。");
			return;
		}

		// allClear starts as true and becomes false only when a matched non-boss square reports
		// false. Missing keys and squares with no matching wrestler do not affect it, so a reply
		// with no square keys counts as all clear.
		bool allClear = true;

		// Squares 1 to 99 are probed with two-digit keys: i = 7 gives "mass_no_07" and i = 42
		// gives "mass_no_42". Keys that are absent are skipped.
		for (int i = 1; i < 100; i++)
		{
			string keyWord = "mass_no_" + i.ToString("00");
			
			if(!MenuCommon.IsJsonDataContainsKey(json, keyWord))
			{
				continue;
			}
			
			bool clearFlag = (bool)json[keyWord];

			
			// Because of the break, only the first non-boss wrestler on this square receives the
			// flag. Boss rows with the same square number are passed over.
			for(int j=0; j < m_EllaLioStageWrestlerMax; j++)
			{
				if(m_EllaLioStageWrestlerData[j].m_SquareNo == i && m_EllaLioStageWrestlerData[j].m_BossFlag == 0)
				{
					m_EllaLioStageWrestlerData[j].m_IsClearSquareFlag = clearFlag;

					if(!clearFlag)
					{
						allClear = false;
					}

					break;
				}
			}
		}

		m_EllaLioStageAllClearFlag = allClear;
	}

	//☆ミッションカードデータを解析する
	private void AnalyzeMissionCard()
	{ 
		NetworkUtility netUti = MonoSingleton<NetworkUtility>.instance;
		netUti.DebugLogData();

		LitJson.JsonData json = LitJson.JsonMapper.ToObject(netUti.GetData());
		
		// This reply is a top-level array, so records are indexed directly instead of under a
		// named key as in the stage replies.
		m_MissionCardMax = json.Count;
		
		int memMax = (m_MissionCardMax <= 0) ? 1 : m_MissionCardMax;
		
		m_MissionCardData = new MissionCardParam[memMax];
		
		Debug.Log("Analyze mission card : max[" + m_MissionCardMax + "] memory[" + memMax + "]");

		//データ数が0以下の場合はダミーデータを設定する
		if (m_MissionCardMax <= 0) {
			MissionCardParam info = new MissionCardParam();
			
			m_MissionCardData[0] = info;
			
			return;
		}

		int id = 0;
		
		for (int i = 0; i < m_MissionCardMax; ++i) {
			MissionCardParam info = new MissionCardParam();
			
			string startTime = (string)json[i]["start_at"];
			string endTime = (string)json[i]["end_at"];
			
			info.m_ID = (int)json[i]["id"];
			info.m_Title = (string)json[i]["title"];
			info.m_FileName = (string)json[i]["file"];
			// DateTime.Parse uses the current culture and throws a FormatException on text it
			// cannot parse.
			info.m_StartTime = System.DateTime.Parse(startTime);
			info.m_EndTime = System.DateTime.Parse(endTime);
			info.m_Term = (string)json[i]["term"];
			info.m_TotalNum = (int)json[i]["total_num"];
			info.m_CompleteNum = (int)json[i]["complete_num"];
			info.m_IsComplete = (bool)json[i]["is_complete"];
			info.m_IsAllComplete = (bool)json[i]["is_all_complete"];
			info.m_IsFinish = (bool)json[i]["is_finish"];
			// m_IsEnable is always set to false here and is not read from the reply.
			info.m_IsEnable = false;
						
			m_MissionCardData[id] = info;
			id++;
		}
	}

	//☆選択したミッションカードの解析
	private void AnalyzeSelectMissionCard()
	{
		NetworkUtility netUti = MonoSingleton<NetworkUtility>.instance;
		netUti.DebugLogData();

		LitJson.JsonData json = LitJson.JsonMapper.ToObject(netUti.GetData());

		// This reply is a single card object, so it replaces m_SelectMissionCardData instead of
		// filling an array.
		SelectMissionCardParam info = new SelectMissionCardParam();

		string startTime = (string)json["start_at"];
		string endTime = (string)json["end_at"];

		info.m_ID = (int)json["id"];
		info.m_Title = (string)json["title"];
		info.m_FileName = (string)json["file"];
		info.m_StartTime = System.DateTime.Parse(startTime);
		info.m_EndTime = System.DateTime.Parse(endTime);
		info.m_IsCompleteItem = (bool)json["is_complete_item"];
		info.m_IsComplete = (bool)json["is_complete"];
		info.m_IsFinish = (bool)json["is_finish"];

		string itemKeyName = "item_list";

		//報酬数
		int itemNum = 0;
		// item_list is optional. When it is absent or empty, the item arrays stay unallocated and
		// m_ItemNum is 0.
		if (MenuCommon.IsJsonDataContainsKey(json, itemKeyName))
		{
			itemNum = json[itemKeyName].Count;

			if(itemNum > 0)
			{
				info.m_ItemKind = new eItemKind[itemNum];
				info.m_ItemID = new int[itemNum];
				info.m_ItemValue = new int[itemNum];
			}

			//報酬データ
			for(int j=0; j < itemNum; j++)
			{
				string itemTempStr = (string)json[itemKeyName][j]["item_type"];
				//アイテムID
				info.m_ItemID[j] = (int)json[itemKeyName][j]["item_id"];
				//アイテム数
				info.m_ItemValue[j] = (int)json[itemKeyName][j]["value"];
				//アイテムの種類
				info.m_ItemKind[j] = GetItemKind(itemTempStr, info.m_ItemID[j]);
			}
		}

		info.m_ItemNum = itemNum;

		//ミッション情報
		string missionKeyName = "mission_list";
		// Unlike item_list, mission_list is read without a key check, and the array is sized
		// exactly to its count.
		info.m_MissionInfoDataNum = json[missionKeyName].Count;

		info.m_MissionInfoData = new MissionInfoData[info.m_MissionInfoDataNum];

		//クリア数
		int completeNum = 0;
		// ミッションリスト
		for (int i = 0; i < info.m_MissionInfoDataNum; i++)
		{	
			// ミッション詳細画面用情報を作成
			MissionInfoData tempMissionInfoData = new MissionInfoData();
			
			//----------------------------------------------------------
			// データベースId
			int databaseId = (int)json[missionKeyName][i]["id"];
			tempMissionInfoData.m_Id = databaseId;			
			//タイトル名
			tempMissionInfoData.m_Title = (string)json[missionKeyName][i]["title"]; 
			//内容
			tempMissionInfoData.m_Description = (string)json[missionKeyName][i]["description"]; 
			//表示するステージ番号
			tempMissionInfoData.m_Stage = (int)json[missionKeyName][i]["stage"]; 
			//モード.
			int playMode = (int)json[missionKeyName][i]["play_mode"]; 
			//ミッション条件で「勝利」が指定されている場合
			tempMissionInfoData.m_IsWin = (bool)json[missionKeyName][i]["is_win"]; 
			//ミッション条件で「スタミナ切れで勝利」が指定されている場合
			tempMissionInfoData.m_IsExhaust = (bool)json[missionKeyName][i]["is_exhaust"]; 
			//ミッション条件で「根性値切れで勝利」が指定されている場合
			tempMissionInfoData.m_IsEndure = (bool)json[missionKeyName][i]["is_endure"]; 
			//プレイヤーのファイルID
			tempMissionInfoData.m_WrestlerFileId = (int)json[missionKeyName][i]["wrestler_file_id"]; 
			//プレイヤーのサブID
			tempMissionInfoData.m_WrestlerSubId = (int)json[missionKeyName][i]["wrestler_sub_id"]; 
			//ミッション条件比較演算子
			int technicCriteria = (int)json[missionKeyName][i]["technic_criteria"]; 
			//技の熟練度比較対象の数字
			tempMissionInfoData.m_TechnicLevel = (int)json[missionKeyName][i]["technic_level"]; 
			//技の熟練度比較演算子
			int technicLevelSign = (int)json[missionKeyName][i]["technic_level_sign"]; 
			//技の威力比較対象の数字
			tempMissionInfoData.m_TechnicPower = (int)json[missionKeyName][i]["technic_power"]; 
			//技の威力比較演算子
			int technicPowerSign = (int)json[missionKeyName][i]["technic_power_sign"]; 

			tempMissionInfoData.m_PlayMode =(BattleConst.eFightMode) playMode;
			tempMissionInfoData.m_TechnicCriteria = (MissionInfoData.eCondTechnic)technicCriteria;
			tempMissionInfoData.m_TechnicLevelSign = (MissionInfoData.eCondSign)technicLevelSign;
			tempMissionInfoData.m_TechnicPowerSign = (MissionInfoData.eCondSign)technicPowerSign;

			
			// ミッションと実際のカードとの紐づけ（複数枚対応）
			int technicSetNum = 0;
			// Each set ID list may be null or empty. The array is allocated only for a count of 1
			// or more, and the block after it sets null for a count of 0, so a null array and a
			// count of 0 always go together.
			if( json[missionKeyName][i]["technic_card_mission_condition_set_id"] != null )
			{
				technicSetNum = json[missionKeyName][i]["technic_card_mission_condition_set_id"].Count;

				//setIDが1個以上なら配列を確保する
				if(technicSetNum >= 1)
				{

					tempMissionInfoData.m_TechnicCardMissionConditionSetId = new int[technicSetNum];

					for(int j = 0; j < technicSetNum; j++)
					{
						tempMissionInfoData.m_TechnicCardMissionConditionSetId[j] = (int)json[missionKeyName][i]["technic_card_mission_condition_set_id"][j]; 	
					}
				}
			}

			//配列の数が0以下ならnullを入れる
			if(technicSetNum <= 0)
			{
				tempMissionInfoData.m_TechnicCardMissionConditionSetId = null;
			}
			
			//長さを与えておく
			tempMissionInfoData.m_TechnicCardMissionConditionSetIdNum = technicSetNum;

			// ミッションと実際のカードとの紐づけ（複数枚対応）
			int editSetNum = 0;
			// Edit card set IDs follow the same rule as the technic set IDs: a null array and a
			// count of 0 go together.
			if( json[missionKeyName][i]["edit_card_mission_condition_set_id"] != null )
			{
				editSetNum = json[missionKeyName][i]["edit_card_mission_condition_set_id"].Count;
				
				//setIDが1個以上なら配列を確保する
				if(editSetNum >= 1)
				{
					
					tempMissionInfoData.m_EditCardMissionConditionSetId = new int[editSetNum];
					
					for(int j = 0; j < editSetNum; j++)
					{
						tempMissionInfoData.m_EditCardMissionConditionSetId[j] = (int)json[missionKeyName][i]["edit_card_mission_condition_set_id"][j]; 	
					}
				}
			}
			
			//配列の数が0以下ならnullを入れる
			if(editSetNum <= 0)
			{
				tempMissionInfoData.m_EditCardMissionConditionSetId = null;
			}
			
			//長さを与えておく
			tempMissionInfoData.m_EditCardMissionConditionSetIdNum = editSetNum;

			//現在の戦闘条件達成情報初期化
			tempMissionInfoData.m_IsNowBattleCondComplete = false; 

			//カードミッションID
			tempMissionInfoData.m_CardMissionID = (int)json[missionKeyName][i]["card_mission_id"]; 
			//カードパート
			tempMissionInfoData.m_CardPartID = (int)json[missionKeyName][i]["card_part_id"]; 
			//目標達成回数
			tempMissionInfoData.m_TargetTimes = (int)json[missionKeyName][i]["target_times"]; 
			//達成回数
			tempMissionInfoData.m_AchieveTimes = (int)json[missionKeyName][i]["achieve_times"];
			//達成したか
			tempMissionInfoData.m_IsComplete = (bool)json[missionKeyName][i]["is_complete"];
			//達した直後かどうか
			tempMissionInfoData.m_IsNewComplete = (bool)json[missionKeyName][i]["is_new_complete"];
						
			//クリアしたミッションの数を増やす
			if(tempMissionInfoData.m_IsComplete)
			{
				// completeNum counts missions whose is_complete is true. It becomes m_CompleteNum,
				// and m_TotalNum is simply the number of missions.
				completeNum++;
			}

			info.m_MissionInfoData[i] = tempMissionInfoData;			
		}

		//総ミッション数
		info.m_TotalNum = info.m_MissionInfoDataNum;

		//クリアしたミッションの数
		info.m_CompleteNum = completeNum;

		// The whole selected card object is replaced, so nothing from an earlier selection carries
		// over.
		m_SelectMissionCardData = info;
	}

	//☆所持パフォーマンス情報
	private void AnalyzeHavePerformance()
	{
		// If the flag is unset, this only logs a warning and goes on to parse.
		if(!m_EnableFlag[35])
		{
			Debug.LogWarning("[RECEIVE_PERFORMANCE] のデータを先にサーバーから取得して下さい。");
		}
				
		//全てのパフォーマンスを仮所持していない事にする
		for (int i = 0; i < m_PerformanceMax; i++)
		{
			// Every entry is reset first, so after parsing, the owned flags reflect only this
			// reply.
			m_PerformanceData[i].m_HaveFlag = false;
		}

		string str = MonoSingleton<NetworkUtility>.instance.GetData();
		
		// A null reference, the text "null" and the text "[]" are all treated as owning nothing:
		// the count is set to 0 and every flag stays cleared.
		if(str == null || str == "null" || str == "[]")
		{
			m_HavePerformanceNum = 0;
			return;
		}

		LitJson.JsonData json = LitJson.JsonMapper.ToObject(str);

		m_HavePerformanceNum = json["UserPerformance"].Count;

		for (int i = 0; i < m_HavePerformanceNum; i++)
		{
			int performanceId = (int)json["UserPerformance"][i]["performance_id"];
			bool isNew = (bool)json["UserPerformance"][i]["is_new"];
			
			// m_HavePerformanceNum is the raw entry count, so a performance_id that appears twice
			// is counted twice but marks only one record.
			PerformanceParam data = GetPerformanceData(performanceId);
			data.m_HaveFlag = true;
			data.m_NewFlag = isNew;
		}
	}

	//ボイス
	private void AnalyzeHaveVoice()
	{
		if(!m_EnableFlag[36])
		{
			Debug.LogWarning("[RECEIVE_VOICE] のデータを先にサーバーから取得して下さい。");
		}
		
		//全てのボイスを仮所持していない事にする
		for (int i = 0; i < m_VoiceMax; i++)
		{
			m_VoiceData[i].m_HaveFlag = false;
		}

		string str = MonoSingleton<NetworkUtility>.instance.GetData();
		
		if(str == null || str == "null" || str == "[]")
		{
			m_HaveVoiceNum = 0;
			return;
		}

		LitJson.JsonData json = LitJson.JsonMapper.ToObject(str);
		
		int voiceNum = json["UserVoice"].Count;

		//1キャラ3つのボイス
		m_HaveVoiceNum = json["UserVoice"].Count / 3;
		
		for (int i = 0; i < voiceNum; i++)
		{
			int voiceID = (int)json["UserVoice"][i]["voice_id"];
			// Each voice ID is mapped to a character, so all three voices of one character set the
			// same record. m_NewFlag ends up with the is_new of the last of them in reply order.
			int charaID = MenuCommon.GetVoiceCharacterID(voiceID);
			bool isNew = (bool)json["UserVoice"][i]["is_new"];
			
			VoiceParam data = GetVoiceData(charaID);
			data.m_HaveFlag = true;
			data.m_NewFlag = isNew;
		}
	}

	//称号
	private void AnalyzeHaveAchievement()
	{
		m_AchievementDataMax = MonoSingleton<AchievementInfo>.instance.GetTotalListDataMax();

		// An entry is created in advance for every master achievement, so each achievement_id in
		// the reply must exist in the master list for the indexer below to find it.
		m_HaveAchievementData = new Dictionary<int, HaveAchievementParam>(m_AchievementDataMax);

		for (int i = 0; i < m_AchievementDataMax; i++)
		{
			AchievementInfoData achievementInfoData = MonoSingleton<AchievementInfo>.instance.GetTotalListData(i);
			int id = achievementInfoData.Id;

			//称号情報のハッシュ生成
			m_HaveAchievementData[id] = new HaveAchievementParam();

		}

		string str = MonoSingleton<NetworkUtility>.instance.GetData();

		if(str == null || str == "null" || str == "[]")
		{
			m_HaveAchievementNum = 0;
			m_HaveSingleAchievementNum = 0;
			m_HaveTagAchievementNum = 0;
			return;
		}


		LitJson.JsonData json = LitJson.JsonMapper.ToObject(str);

		//今回獲得した称号の数(普通の称号だけ)
		m_HaveAchievementNum = json["UserAchievement"].Count;		
		m_HaveSingleAchievementNum = 0;
		m_HaveTagAchievementNum = 0;
		//カード解放報酬称号の数
		int cardRewardCount = 0;
		
		for (int i = 0; i < m_HaveAchievementNum; i++)
		{
			int achievementId = (int)json["UserAchievement"][i]["achievement_id"];
			// For example, 10 entries of which 2 have Category 1 end with m_HaveAchievementNum at
			// 8, split between the single and tag counts. The skipped entries never get m_Achieve
			// set.
			AchievementInfoData achievementInfo = MonoSingleton<AchievementInfo>.instance.GetData(achievementId);

			//カードごとの解放報酬称号は表示しない
			if(achievementInfo.Category == 1)
			{
				cardRewardCount++;
				continue;
			}

			if(achievementInfo.TagFlag == false )
			{
				m_HaveSingleAchievementNum++;
			}
			else
			{
				m_HaveTagAchievementNum++;
			}

			m_HaveAchievementData[achievementId].m_Achieve = true;

			//未報酬獲得かどうか
			m_HaveAchievementData[achievementId].m_Get = (bool)json["UserAchievement"][i]["is_received"];
		}

		//今回獲得した称号から、カード用の称号を減らしておく
		m_HaveAchievementNum -= cardRewardCount;
	}

	//豆知識
	private void AnalyzeHaveTrivia()
	{
		NetworkUtility netUti = MonoSingleton<NetworkUtility>.instance;
		netUti.DebugLogData();
		
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(netUti.GetData());

		m_TriviaDataMax = json["UserTrivia"].Count;

		// Unlike the stage arrays, this array has no minimum of one slot, so an empty UserTrivia
		// list gives an array of length zero.
		m_TriviaData = new TriviaParam[m_TriviaDataMax];

		m_HaveTriviaNum = 0;

		for (int i = 0; i < m_TriviaDataMax; i++)
		{
			TriviaParam info = new TriviaParam();
			
			info.m_ID = (int)json["UserTrivia"][i]["id"];
			info.m_Title = (string)json["UserTrivia"][i]["title"];
			info.m_Description = (string)json["UserTrivia"][i]["description"];
			info.m_File = (string)json["UserTrivia"][i]["file_name"];
			info.m_UserTriviaID = (int)json["UserTrivia"][i]["user_trivia_id"];

			bool lockFlag = (bool)json["UserTrivia"][i]["is_lock"];

			// A trivia entry counts as owned exactly when it is not locked.
			info.m_HaveFlag = (lockFlag == false) ? true : false;

			info.m_NewFlag = (bool)json["UserTrivia"][i]["is_new"];


			m_TriviaData[i] = info;

			if(info.m_HaveFlag)
			{
				m_HaveTriviaNum++;
			}
		}
	}

	//☆ショップのスキルデータ
	private void AnalyzeShopItemSkill()
	{
		NetworkUtility netUti = MonoSingleton<NetworkUtility>.instance;
		netUti.DebugLogData();

		LitJson.JsonData json = LitJson.JsonMapper.ToObject(netUti.GetData());

		// Rows get temporary IDs counting up from one past this value, because of the
		// pre-increment, and keep them unless a shop entry overwrites m_ID.
		int id = GetTempShopItemID();
		int num = json["ShopItem"].Count;

		// One row is created for every master skill, in master list order, whether or not the shop
		// sells it.
		m_SISkillMax = MonoSingleton<SkillInfo>.instance.GetListDataMax();

		m_SISkillData = new ShopItemParam[m_SISkillMax];

		for(int i=0; i < m_SISkillMax; i++)
		{
			int skillID = MonoSingleton<SkillInfo>.instance.GetListData(i).SkillId;

			ShopItemParam info = new ShopItemParam();
			
			info.m_ID = ++id;
			info.m_ItemID = skillID;

			m_SISkillData[i] = info;
		}

		//初期化が終わった
		m_EnableFlag[63]= true;
		
		for (int i = 0; i < num; i++)
		{
			string itemType = (string)json["ShopItem"][i]["item_type"];

			// Only Technic entries update rows; all other item types in the reply are ignored.
			if(itemType == "Technic")
			{
				int itemID = (int)json["ShopItem"][i]["item_id"];

				ShopItemParam data = GetShopItemSkillData(itemID);

				//念の為の確認
				if(data == null)
				{
					Debug.LogWarning("Don't exist skill in shop item:" + itemID);
					continue;
				}

				//値段区分
				int priceCategory = (int)json["ShopItem"][i]["price_category"];
				//価格
				int price = (int)json["ShopItem"][i]["price"];
				//セール中か
				int sale = 0;

				//セール中であれば設定
				if(MenuCommon.IsJsonDataContainsKey(json["ShopItem"][i], "is_sale"))
				{
					sale = (int)json["ShopItem"][i]["is_sale"];
				}

				data.m_ID = (int)json["ShopItem"][i]["id"];
				// Category 2 sets the money fields and category 1 sets the gold fields, so one
				// skill listed twice adds up both. For example, a category 1 row at 300 sets
				// m_Gold to 300; a later category 2 row at 100 sets m_Money to 100, turns
				// m_PriceKind into 3, and leaves m_ID and m_Price from that last row.
				data.m_MoneyShopID = priceCategory == 2 ? data.m_ID : data.m_MoneyShopID;
				data.m_GoldShopID = priceCategory == 1 ? data.m_ID : data.m_GoldShopID;
				data.m_Value = (int)json["ShopItem"][i]["value"];
				data.m_PriceKind |= priceCategory;
				data.m_Price = price;
				data.m_Money = priceCategory == 2 ? price : data.m_Money;
				data.m_Gold = priceCategory == 1 ? price : data.m_Gold;
				// m_EnableBuy can only change from false to true here; a price of 0 leaves it as
				// it was.
				data.m_EnableBuy = price > 0 ? true : data.m_EnableBuy;
				// The first non-zero sale value is kept; later entries for the same item do not
				// change it.
				data.m_Sale = data.m_Sale == 0 ? sale : data.m_Sale;
			}
		}
	}

	//☆ショップのパフォーマンスデータ
	private void AnalyzeShopItemPerformance()
	{
		// As in the owned performance parsing, a missing flag only logs a warning and parsing
		// continues.
		if(!m_EnableFlag[35])
		{
			Debug.LogWarning("[RECEIVE_PERFORMANCE] のデータを先にサーバーから取得して下さい。");
		}

		NetworkUtility netUti = MonoSingleton<NetworkUtility>.instance;
		netUti.DebugLogData();
		
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(netUti.GetData());
		
		// This uses the same temporary ID scheme as the skill shop, with one row for each master
		// performance.
		int id = GetTempShopItemID();
		int num = json["ShopItem"].Count;
		
		m_SIPerformanceMax = MonoSingleton<PerformanceInfo>.instance.GetListDataMax();
		
		m_SIPerformanceData = new ShopItemParam[m_SIPerformanceMax];
		
		for(int i=0; i < m_SIPerformanceMax; i++)
		{
			int performanceID = MonoSingleton<PerformanceInfo>.instance.GetListData(i).m_ID;
			
			ShopItemParam info = new ShopItemParam();
			
			info.m_ID = ++id;
			info.m_ItemID = performanceID;
			
			m_SIPerformanceData[i] = info;
		}
		
		//初期化が終わった
		m_EnableFlag[64]= true;
		
		for (int i = 0; i < num; i++)
		{
			string itemType = (string)json["ShopItem"][i]["item_type"];
			
			// Only Performance entries update rows; all other item types are ignored.
			if(itemType == "Performance")
			{
				int itemID = (int)json["ShopItem"][i]["item_id"];
				
				ShopItemParam data = GetShopItemPerformanceData(itemID);
				
				//念の為の確認
				if(data == null)
				{
					Debug.LogWarning("Don't exist performance in shop item:" + itemID);
					continue;
				}
				
				//値段区分
				int priceCategory = (int)json["ShopItem"][i]["price_category"];
				//価格
				int price = (int)json["ShopItem"][i]["price"];
				//セール中か
				int sale = 0;
				
				//セール中であれば設定
				if(MenuCommon.IsJsonDataContainsKey(json["ShopItem"][i], "is_sale"))
				{
					sale = (int)json["ShopItem"][i]["is_sale"];
				}
				
				data.m_ID = (int)json["ShopItem"][i]["id"];
				// The price is added the same way as for skills: a performance listed once per
				// category gets both gold and money prices, and m_PriceKind is the OR of the
				// categories.
				data.m_MoneyShopID = priceCategory == 2 ? data.m_ID : data.m_MoneyShopID;
				data.m_GoldShopID = priceCategory == 1 ? data.m_ID : data.m_GoldShopID;
				data.m_Value = (int)json["ShopItem"][i]["value"];
				data.m_PriceKind |= priceCategory;
				data.m_Price = price;
				data.m_Money = priceCategory == 2 ? price : data.m_Money;
				data.m_Gold = priceCategory == 1 ? price : data.m_Gold;
				data.m_EnableBuy = price > 0 ? true : data.m_EnableBuy;
				// The first non-zero sale value is kept, and m_EnableBuy can only change from
				// false to true.
				data.m_Sale = data.m_Sale == 0 ? sale : data.m_Sale;
			}
		}
	}

#endregion
}
