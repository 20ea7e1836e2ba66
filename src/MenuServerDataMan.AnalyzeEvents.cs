/*
 * Turns the JSON text held by NetworkUtility.instance into the menu's server-side tables: login
 * bonuses, gachas and their items and bonuses, skill enhancement tables, trainers and their
 * trainings, tag teams, and series event data with its raid bosses and star status. Each Analyze
 * method reads the current response with GetData, parses it with LitJson's JsonMapper, and
 * replaces the matching member array and its count, so a later call discards earlier results. Item
 * type strings go through GetItemKind, which gets the item id along with the type.
 * AnalyzeTrainerTraining writes into the entries built by AnalyzeTrainer, so the trainer list must
 * be parsed first.
 */
using UnityEngine;
using System;
using LitJson;
// The request flags are indexed by request kind (m_EnableFlag[(int)eKind.X]).
using FLAG = MenuServerDataMan.eKind;

public partial class MenuServerDataMan : MonoBehaviour
{
	/// <summary>
	/// The response root is a JSON array, and each element holds a "LoginBonus" object plus a
	/// "LoginBonusItem" array, so one LoginBonusParam is built per root element.
	/// </summary>
	void AnalyzeLoginBonus()
	{
		NetworkUtility.instance.DebugLogData();

		JsonData TEST_1 = JsonMapper.ToObject(NetworkUtility.instance.GetData());
		int dataMax = TEST_1.Count;

		m_LoginBonusMax = dataMax;
		m_LoginBonusData = new LoginBonusParam[m_LoginBonusMax];

		string node_LoginBonus = "LoginBonus";
		string node_LoginBonus_Item = "LoginBonusItem";

		for(int i = 0; i < m_LoginBonusMax; i++)
		{
			LoginBonusParam wk = new LoginBonusParam();

			wk.m_ID = (int)TEST_1[i][node_LoginBonus]["id"];
			wk.m_Title = (string)TEST_1[i][node_LoginBonus]["title"];
			wk.m_PicNo = (int)TEST_1[i][node_LoginBonus]["pic_no"];
			wk.m_CountX = (int)TEST_1[i][node_LoginBonus]["x"];
			wk.m_CountY = (int)TEST_1[i][node_LoginBonus]["y"];

			// Every per-item array of this bonus is sized from the length of its own item array,
			// so different bonuses can have different item counts.
			int itemMax = TEST_1[i][node_LoginBonus_Item].Count;
			wk.m_ItemNum = itemMax;
			wk.m_ItemKind = new eItemKind[itemMax];
			wk.m_ItemID = new int[itemMax];
			wk.m_ItemValue = new int[itemMax];
			wk.m_ItemStampID = new int[itemMax];
			wk.m_ItemSheetID = new int[itemMax];
			wk.m_ItemStampRect = new Rect[itemMax];
			// This loop sets defaults, and the next loop overwrites every slot from the JSON. An
			// empty item array skips both loops.
			for(int j = 0; j < itemMax; j++)
			{
				wk.m_ItemKind[j] = eItemKind.NULL;
				wk.m_ItemID[j] = 0;
				wk.m_ItemValue[j] = 0;
				wk.m_ItemStampID[j] = 0;
				wk.m_ItemSheetID[j] = 0;
			}
			// Starts at -1, so a bonus with no items ends with m_StampMax = -1.
			int stampMax = -1;
			for(int j = 0; j < itemMax; j++)
			{
				string type = (string)TEST_1[i][node_LoginBonus_Item][j]["item_type"];
				int itemID = (int)TEST_1[i][node_LoginBonus_Item][j]["item_id"];
				eItemKind kind = GetItemKind(type, itemID);
				wk.m_ItemKind[j] = kind;
				wk.m_ItemID[j] = itemID;
				wk.m_ItemValue[j] = (int)TEST_1[i][node_LoginBonus_Item][j]["value"];
				wk.m_ItemStampID[j] = (int)TEST_1[i][node_LoginBonus_Item][j]["stamp_id"];
				wk.m_ItemSheetID[j] = (int)TEST_1[i][node_LoginBonus_Item][j]["sheet_id"];
				// Keeps the highest stamp_id seen. For example, stamp ids 0, 3, 1 give m_StampMax
				// = 3.
				if(stampMax < wk.m_ItemStampID[j]) stampMax = wk.m_ItemStampID[j];
				int x = (int)TEST_1[i][node_LoginBonus_Item][j]["x"];
				int y = (int)TEST_1[i][node_LoginBonus_Item][j]["y"];
				int w = (int)TEST_1[i][node_LoginBonus_Item][j]["w"];
				int h = (int)TEST_1[i][node_LoginBonus_Item][j]["h"];
				wk.m_ItemStampRect[j] = new Rect(x, y, w, h);
			}
			wk.m_StampMax = stampMax;

			m_LoginBonusData[i] = wk;
		}
	}

	/// <summary>
	/// Unlike the login bonus response, the rows here sit under a "Gacha" key rather than at the
	/// root.
	/// </summary>
	void AnalyzeGacha()
	{
		NetworkUtility.instance.DebugLogData();

		JsonData TEST_1 = JsonMapper.ToObject(NetworkUtility.instance.GetData());
		int dataMax = TEST_1["Gacha"].Count;

		m_GachaMax = dataMax;
		m_GachaData = new GachaParam[m_GachaMax];

		int num = 0;
		for(int i = 0; i < m_GachaMax; i++)
		{
			GachaParam wk = new GachaParam();

			wk.m_ID = (int)TEST_1["Gacha"][i]["id"];
			wk.m_Group = (int)TEST_1["Gacha"][i]["group"];
			wk.m_Category = (int)TEST_1["Gacha"][i]["category"];
			wk.m_Name = (string)TEST_1["Gacha"][i]["name"];
			wk.m_Description = (string)TEST_1["Gacha"][i]["description"];
			wk.m_PriceCategory = (int)TEST_1["Gacha"][i]["price_category"];
			wk.m_Price = (int)TEST_1["Gacha"][i]["price"];
			wk.m_TicketID = (int)TEST_1["Gacha"][i]["ticket_id"];
			wk.m_DecisionGachaID = (int)TEST_1["Gacha"][i]["decision_gacha_id"];
			// Only the gacha with id 1 depends on the user's daily gacha state, and every other
			// gacha is always drawable.
			if(wk.m_ID == 1)
				wk.m_Lot = (MonoSingleton<UserData>.instance.IsDailyGacha == true) ? true : false;
			else
				wk.m_Lot = true;
			wk.m_Enable = true;

			m_GachaData[i] = wk;
			num++;
		}
		// Second pass, run after all entries exist: m_GroupNum becomes the number of enabled
		// gachas sharing this entry's group, itself included. For example, groups [1, 1, 2] give
		// counts 2, 2, 1.
		for(int i = 0; i < m_GachaMax; i++)
		{
			m_GachaData[i].m_GroupNum = 0;
			for(int j = 0; j < m_GachaMax; j++)
			{
				// Every entry is set enabled above, so as written this check never skips one.
				if(m_GachaData[j].m_Enable == false) continue;
				if(m_GachaData[i].m_Group == m_GachaData[j].m_Group)
				{
					m_GachaData[i].m_GroupNum++;
				}
			}
		}
	}

	/// <summary>
	/// Builds one GachaItemParam per "GachaItem" row, tied to its gacha through gacha_id, with the
	/// weight taken from the row's rate.
	/// </summary>
	void AnalyzeGachaItem()
	{
		NetworkUtility.instance.DebugLogData();

		JsonData TEST_1 = JsonMapper.ToObject(NetworkUtility.instance.GetData());
		int dataMax = TEST_1["GachaItem"].Count;

		m_GachaItemMax = dataMax;
		m_GachaItemData = new GachaItemParam[m_GachaItemMax];

		int num = 0;
		for(int i = 0; i < m_GachaItemMax; i++)
		{
			GachaItemParam wk = new GachaItemParam();

			string type = (string)TEST_1["GachaItem"][i]["item_type"];
			int itemID = (int)TEST_1["GachaItem"][i]["item_id"];
			eItemKind kind = GetItemKind(type, itemID);

			wk.m_ID = (int)TEST_1["GachaItem"][i]["id"];
			wk.m_GachaID = (int)TEST_1["GachaItem"][i]["gacha_id"];
			wk.m_ItemKind = kind;
			wk.m_ItemID = itemID;
			wk.m_Value = (int)TEST_1["GachaItem"][i]["value"];
			wk.m_Rate = (int)TEST_1["GachaItem"][i]["rate"];
			// Flags consumable items so callers can tell them apart without comparing kinds again.
			wk.m_ConsumeItem = (wk.m_ItemKind == eItemKind.CONSUME_ITEM) ? true : false;

			m_GachaItemData[i] = wk;
			num++;
		}
	}

	/// <summary>
	/// Each bonus row holds several "bonuses" point tiers, and each tier lists "items". All the
	/// items are flattened into one list of at most eight per bonus, and each flattened item keeps
	/// the point value of its tier.
	/// </summary>
	void AnalyzeGachaBonus()
	{
		NetworkUtility.instance.DebugLogData();

		JsonData DATA = JsonMapper.ToObject(NetworkUtility.instance.GetData());
		string node_gachaBonus = "GachaBonus";
		string node_bonuses = "bonuses";
		string node_items = "items";

		m_GachaBonusMax = DATA[node_gachaBonus].Count;
		// At least one slot is always allocated, so readers of m_GachaBonusData[0] find an entry
		// even when the server sends none.
		int mallocMax = (m_GachaBonusMax <= 0) ? 1 : m_GachaBonusMax;
		m_GachaBonusData = new GachaBonusParam[mallocMax];
		Debug.Log("Analyze gacha bonus : max[" + m_GachaBonusMax + "] memory[" + mallocMax + "]");
		if(m_GachaBonusMax <= 0)
		{
			// 0データ生成
			GachaBonusParam wk = new GachaBonusParam();
			wk.m_EnableReceive = false;
			m_GachaBonusData[0] = wk;
			// The count is raised to 1 so that the placeholder, with m_EnableReceive false, is
			// what callers see.
			m_GachaBonusMax = 1;
			return;
		}

		for(int i = 0; i < m_GachaBonusMax; i++)
		{
			GachaBonusParam wk = new GachaBonusParam();

			string gachaBonus_start_at = (string)DATA[node_gachaBonus][i]["start_at"];
			string gachaBonus_end_at = (string)DATA[node_gachaBonus][i]["end_at"];

			wk.m_ID = (int)DATA[node_gachaBonus][i]["id"];
			wk.m_ID = 1;
			wk.m_Title = (string)DATA[node_gachaBonus][i]["title"];
			wk.m_Repeat = (bool)DATA[node_gachaBonus][i]["is_repeat"];
			wk.m_StartTime = DateTime.Parse(gachaBonus_start_at);
			wk.m_EndTime = DateTime.Parse(gachaBonus_end_at);
			wk.m_UseNJG = (int)DATA[node_gachaBonus][i]["use_special_money"];
			wk.m_EnableReceive = true;
			wk.m_GetNJG = 0;

			int j_max = DATA[node_gachaBonus][i][node_bonuses].Count;

			int malloc_num = 0;
			// First pass only totals the items across all tiers so the stored count can be capped
			// before filling.
			for(int j = 0; j < j_max; j++)
			{
				int k_max = DATA[node_gachaBonus][i][node_bonuses][j][node_items].Count;
				malloc_num += k_max;
			}
			// Caps the count at eight. For example, tiers with 5 and 4 items give a total of 9, so
			// m_ItemNum = 8.
			malloc_num = (malloc_num < 8) ? malloc_num : 8;
			wk.m_ItemNum = malloc_num;
			int index = 0;
			for(int j = 0; j < j_max; j++)
			{
				int k_max = DATA[node_gachaBonus][i][node_bonuses][j][node_items].Count;
				int need_njg = (int)DATA[node_gachaBonus][i][node_bonuses][j]["point"];

				// Keeps the smallest positive tier point as the amount needed to receive the
				// bonus. For example, points 300, 100, 500 give 300, then 100, and 100 stays.
				if(wk.m_GetNJG <= 0 || wk.m_GetNJG > need_njg) wk.m_GetNJG = need_njg;

				for(int k = 0; k < k_max; k++)
				{
					string type = (string)DATA[node_gachaBonus][i][node_bonuses][j][node_items][k]["item_type"];
					int itemID = (int)DATA[node_gachaBonus][i][node_bonuses][j][node_items][k]["item_id"];
					eItemKind kind = GetItemKind(type, itemID);
					wk.m_ItemKind[index] = kind;
					wk.m_ItemID[index] = itemID;
					wk.m_ItemValue[index] = (int)DATA[node_gachaBonus][i][node_bonuses][j][node_items][k]["value"];
					wk.m_ItemGetNJG[index] = need_njg;
					// An edit part item sets the single edit parts id, so the last one listed
					// wins. Technic items are appended to the skill list in order.
					if(wk.m_ItemKind[index] == eItemKind.EDIT_PARTS) wk.m_EditPartsID = wk.m_ItemID[index];
					else if(wk.m_ItemKind[index] == eItemKind.TECHNIC)
					{
						wk.m_SkillID[wk.m_SkillNum] = wk.m_ItemID[index];
						wk.m_SkillNum++;
					}
					index++;
					// Setting j to j_max before the break also ends the outer tier loop, so
					// nothing is read past the eighth item. With tiers of 5 and 4 items, reading
					// stops after the third item of the second tier.
					if(index >= 8)
					{
						j = j_max;
						break;
					}
				}
			}
			Debug.Log("Gacha bonus : index[" + i + "/" + m_GachaBonusMax + "] gacha bonus id[" + wk.m_ID + "] title[" + wk.m_Title
					 +"] item num[" + wk.m_ItemNum + "] edit[" + wk.m_EditPartsID
					 +"] skill[" + wk.m_SkillID[0] + ", " + wk.m_SkillID[1] + ", " + wk.m_SkillID[2] + ", " + wk.m_SkillID[3] + ", " + wk.m_SkillID[4]
					 +"] skill num[" + wk.m_SkillNum + "] get need njg[" + wk.m_GetNJG + "] user njg[" + wk.m_UseNJG + "]");

			m_GachaBonusData[i] = wk;
		}
	}

	/// <summary>
	/// "technic_add_enhance_points" is an array of rows: the first six are per-personality tables,
	/// and rows 6 to 8, when present, are the two-platoon tables. The response must contain at
	/// least six rows.
	/// </summary>
	void AnalyzeSkillAddEnhance()
	{
		NetworkUtility.instance.DebugLogData();

		JsonData DATA = JsonMapper.ToObject(NetworkUtility.instance.GetData());
		string node = "technic_add_enhance_points";

		// 強化値に合わせてtype数を増加
		int enhanceValueNum = DATA[node].Count;

		// 基本はレスラーの性格毎(*6)
		int wrestlerPersonalityMax = 6;
		// レスラーの性格毎のスキル加算数で最大値を取得
		int maxSkillAddEnhanceMax = 0;
		m_SkillAddEnhanceMax = new int[wrestlerPersonalityMax];
		for(int i = 0; i < wrestlerPersonalityMax; i++)
		{
			// Rows may differ in length, so each row's own length is kept as its valid bound.
			m_SkillAddEnhanceMax[i] = DATA[node][i].Count;
		}
		for(int i = 0; i < wrestlerPersonalityMax; i++)
		{
			if(maxSkillAddEnhanceMax < m_SkillAddEnhanceMax[i]) maxSkillAddEnhanceMax = m_SkillAddEnhanceMax[i];
		}

		// type毎の最大値でnew
		m_SkillAddEnhanceData = new float[wrestlerPersonalityMax, maxSkillAddEnhanceMax];
		for(int j = 0; j < wrestlerPersonalityMax; j++)
		{
			// The 2D array is as wide as the longest row, so shorter rows are padded with zero
			// past their own length. For example, lengths 3 and 5 give width 5, and columns 3 and
			// 4 of the short row read as 0.
			for(int k = 0; k < maxSkillAddEnhanceMax; k++)
			{
				m_SkillAddEnhanceData[j, k] = 0;
			}
		}

		// スキル強化配列取得
		for(int i = 0; i < wrestlerPersonalityMax; i++)
		{
			for(int j = 0; j < m_SkillAddEnhanceMax[i]; j++)
			{
				// The values are read as JSON integers and stored in the float table.
				m_SkillAddEnhanceData[i, j] = (int)DATA[node][i][j];
			}
		}


		// 基本配列数を加算位置にする
		int twoPlatoons_base = wrestlerPersonalityMax;
		// 二部制用に3つの配列を追加
		int twoPlatoons_num = 3;
		// The two-platoon tables are parsed only when the response has at least nine rows (6 + 3).
		// Otherwise the m_TwoPlatoons fields are left as they were.
		int twoPlatoons_addpos = twoPlatoons_base + twoPlatoons_num;
		int twoPlatoonsSkillAddEnhanceMax = 0;
		// 二部制別用のデータがあったら解析
		if(enhanceValueNum >= twoPlatoons_addpos)
		{
			// 3つあるので配列数を取得
			m_TwoPlatoonsSkillAddEnhanceMax = new int[twoPlatoons_num];
			for(int i = 0; i < twoPlatoons_num; i++)
			{
				int addpos = twoPlatoons_base + i;
				m_TwoPlatoonsSkillAddEnhanceMax[i] = DATA[node][addpos].Count;
			}
			for(int i = 0; i < twoPlatoons_num; i++)
			{
				if(twoPlatoonsSkillAddEnhanceMax < m_TwoPlatoonsSkillAddEnhanceMax[i]) twoPlatoonsSkillAddEnhanceMax = m_TwoPlatoonsSkillAddEnhanceMax[i];
			}

			// type毎の最大値でnew
			m_TwoPlatoonsSkillAddEnhanceData = new float[twoPlatoons_num, twoPlatoonsSkillAddEnhanceMax];
			for(int j = 0; j < twoPlatoons_num; j++)
			{
				for(int k = 0; k < twoPlatoonsSkillAddEnhanceMax; k++)
				{
					m_TwoPlatoonsSkillAddEnhanceData[j, k] = 0;
				}
			}

			// スキル強化配列取得
			for(int i = 0; i < twoPlatoons_num; i++)
			{
				int addpos = twoPlatoons_base + i;
				// Indexing by i (0..2) pairs the offset slot base + i with the two-platoon
				// bounds and targets, so a row read from DATA[node][6 + i]
				// lands in m_TwoPlatoonsSkillAddEnhanceData[i, *], and the loop length comes from
				// m_TwoPlatoonsSkillAddEnhanceMax[i].
				for(int j = 0; j < m_TwoPlatoonsSkillAddEnhanceMax[i]; j++)
				{
					m_TwoPlatoonsSkillAddEnhanceData[i, j] = (int)DATA[node][addpos][j];
				}
			}
		}
	}

	/// <summary>
	/// Builds one TrainerParam per "TechnicTrainer" row with its texts, its three enhance ratios
	/// and its active period. The training lists are filled later by AnalyzeTrainerTraining.
	/// </summary>
	void AnalyzeTrainer()
	{
		NetworkUtility.instance.DebugLogData();

		JsonData DATA = JsonMapper.ToObject(NetworkUtility.instance.GetData());
		string node = "TechnicTrainer";

		int dataMax = DATA[node].Count;

		m_TrainerMax = dataMax;
		m_TrainerData = new TrainerParam[m_TrainerMax];
		int trainerCount = 0;

		for(int i = 0; i < m_TrainerMax; i++)
		{
			TrainerParam wk = new TrainerParam();

			string start_at = (string)DATA[node][i]["start_at"];
			string end_at = (string)DATA[node][i]["end_at"];
			wk.m_ID = (int)DATA[node][i]["id"];
			wk.m_Name = (string)DATA[node][i]["name"];
			wk.m_PicID = (int)DATA[node][i]["pic_no"];
			wk.m_TrainerSelectText = (string)DATA[node][i]["trainer_select_text"];
			wk.m_TrainingSelectText = (string)DATA[node][i]["trainer_menu_text"];
			wk.m_NormalTrainingSerifText = (string)DATA[node][i]["normal_training_select_text"];
			wk.m_SpecialTrainingSerifText = (string)DATA[node][i]["special_training_select_text"];
			wk.m_NormalTrainingMissSerifText = (string)DATA[node][i]["normal_training_failture_text"];
			wk.m_SpecialTrainingMissSerifText = (string)DATA[node][i]["special_training_success_text"];
			wk.m_TrainingSuccessSerifText = (string)DATA[node][i]["technic_level_up_text"];
			wk.m_NormalTrainingRetrySerifText = (string)DATA[node][i]["normal_training_continue_select_text"];
			wk.m_SpecialTrainingRetrySerifText = (string)DATA[node][i]["special_training_continue_select_text"];
			wk.m_StrikeDisciplineUpRate = (int)DATA[node][i]["strike_enhance_ratio"];
			wk.m_ChokeDisciplineUpRate = (int)DATA[node][i]["submission_enhance_ratio"];
			wk.m_FlipDisciplineUpRate = (int)DATA[node][i]["throw_enhance_ratio"];

			// DateTime.Parse throws a FormatException when a start or end string is not a
			// recognizable date.
			wk.m_StartTime = DateTime.Parse(start_at);
			wk.m_EndTime = DateTime.Parse(end_at);

			m_TrainerData[i] = wk;
			trainerCount++;
		}
	}

	/// <summary>
	/// Fills the per-trainer training lists from the "TechnicTrainerTraining" rows. Each row names
	/// a trainer by id and adds one training id and its range to that trainer.
	/// </summary>
	void AnalyzeTrainerTraining()
	{
		// Only a warning is logged, and parsing continues against whatever m_TrainerData holds.
		if(m_EnableFlag[(int)FLAG.RECEIVE_TRAINER] == false)
		{
			Debug.LogWarning("[RECEIVE_TRAINER] のデータを先にサーバーから取得して下さい。");
		}

		// 初期化
		for(int i = 0; i < m_TrainerMax; i++)
		{
			// Every trainer is reset first, so an empty response leaves all of them with zero
			// counts and null arrays.
			m_TrainerData[i].m_TrainingMax = 0;
			m_TrainerData[i].m_TrainingCount = 0;
			m_TrainerData[i].m_TrainingDisciplineMax = 0;
			m_TrainerData[i].m_TrainingID = null;
			m_TrainerData[i].m_TrainingDiscipline = null;
		}

		// 解析
		string nowData = NetworkUtility.instance.GetData();
		// A null response, the text "null" or an empty JSON array means there are no trainings,
		// and the reset above is the result.
		if(nowData == null || nowData == "null" || nowData == "[]")
		{
			return;
		}
		JsonData DATA = JsonMapper.ToObject(nowData);
		string node = "TechnicTrainerTraining";

		int dataMax = DATA[node].Count;
		for(int i = 0; i < dataMax; i++)
		{
			int trainerID = (int)DATA[node][i]["technic_trainer_id"];
			TrainerParam data = GetTrainerData(trainerID);
			// A row whose trainer id has no match ends the parse here. Trainers not yet reached
			// keep the values from the reset.
			if(data == null) return;
			data.m_TrainingMax++;
		}
		// The arrays are sized from the counts made in the first pass, which is why the rows are
		// walked twice.
		for(int i = 0; i < m_TrainerMax; i++)
		{
			int trainingMax = m_TrainerData[i].m_TrainingMax;
			m_TrainerData[i].m_TrainingID = new int[trainingMax];
			m_TrainerData[i].m_TrainingDiscipline = new int[trainingMax];
		}

		for(int i = 0; i < dataMax; i++)
		{
			int trainerID = (int)DATA[node][i]["technic_trainer_id"];
			TrainerParam data = GetTrainerData(trainerID);
			if(data == null) return;
			data.m_TrainingID[data.m_TrainingCount] = (int)DATA[node][i]["technic_training_id"];
			data.m_TrainingDiscipline[data.m_TrainingCount] = (int)DATA[node][i]["technic_training_range"];
			// m_TrainingDisciplineMax totals the ranges of a trainer's trainings. For example,
			// ranges 10 and 30 give 40.
			data.m_TrainingDisciplineMax += data.m_TrainingDiscipline[data.m_TrainingCount];
			data.m_TrainingCount++;
		}
	}

	/// <summary>
	/// Copies each "WrestlerTag" row into a TagTeamParam: both wrestler ids, appearance ratio, boss
	/// flag, two-platoon skill and bonus, and friendship and balance points.
	/// </summary>
	void AnalyzeTagTeam()
	{
		NetworkUtility.instance.DebugLogData();

		JsonData DATA = JsonMapper.ToObject(NetworkUtility.instance.GetData());
		string node = "WrestlerTag";
		int dataMax = DATA[node].Count;
		m_TagTeamMax = dataMax;
		m_TagTeamData = new TagTeamParam[m_TagTeamMax];

		int num = 0;
		for(int i = 0; i < m_TagTeamMax; i++)
		{
			TagTeamParam wk = new TagTeamParam();

			wk.m_ID = (int)DATA[node][i]["id"];
			wk.m_StageName = (string)DATA[node][i]["team_name"];
			wk.m_TeamName = (string)DATA[node][i]["tag_name"];
			wk.m_WrestlerID1 = (int)DATA[node][i]["wrestler_id_1"];
			wk.m_WrestlerID2 = (int)DATA[node][i]["wrestler_id_2"];
			wk.m_AppearanceRatio = (int)DATA[node][i]["appearance_ratio"];
			wk.m_BossFlag = (int)DATA[node][i]["boss_flag"];
			wk.m_TwoPlatoonsSkillID = (int)DATA[node][i]["two_platoons_id"];
			wk.m_BonusTwoPlatoons = (int)DATA[node][i]["bonus_two_platoons"];
			wk.m_FriendshipPoint = (int)DATA[node][i]["friendship_points"];
			wk.m_BalancePoint = (int)DATA[node][i]["balance_points"];

			m_TagTeamData[i] = wk;
			num++;
		}
	}

	/// <summary>
	/// Flattens the point reward tiers under "rewards" into one entry per reward item. Each entry
	/// also carries the user's current "my_point" and the full item list of its tier.
	/// </summary>
	void AnalyzeSeriesEventPoint()
	{
		NetworkUtility.instance.DebugLogData();

		JsonData DATA = JsonMapper.ToObject(NetworkUtility.instance.GetData());
		string node_series_event_point = "rewards";
		string node_point = "items";

		// The total is counted first so the array holds one slot per item across all tiers.
		m_SeriesEventPointMax = DATA[node_series_event_point].Count;
		m_SeriesEventPointDataMax = 0;
		for(int i = 0; i < m_SeriesEventPointMax; i++)
		{
			int rewardNum = DATA[node_series_event_point][i][node_point].Count;
			m_SeriesEventPointDataMax += rewardNum;
		}
		// With no reward items at all, the data array is null rather than empty.
		m_SeriesEventPointData = (m_SeriesEventPointDataMax >= 1) ? new SeriesEventPointParam[m_SeriesEventPointDataMax] : null;
		int nowPoint = (int)DATA["my_point"];
		m_SeriesEventUserPoint = nowPoint;
		int index = 0;
		// These scratch arrays hold one tier's items at a time and are reused for each tier. Only
		// the first rewardNum slots are read.
		int[] itemID = new int[8];
		int[] itemNum = new int[8];
		eItemKind[] itemKind = new eItemKind[8];
		for(int i = 0; i < m_SeriesEventPointMax; i++)
		{
			int rewardNum = DATA[node_series_event_point][i][node_point].Count;
			int needPoint = (int)DATA[node_series_event_point][i]["point"];
			bool flag = (bool)DATA[node_series_event_point][i]["is_complete"];

			// At most eight items per tier are read.
			rewardNum = (rewardNum > 8) ? 8 : rewardNum;
			for(int j = 0; j < rewardNum; j++)
			{
				itemID[j] = (int)DATA[node_series_event_point][i][node_point][j]["item_id"];
				itemNum[j] = (int)DATA[node_series_event_point][i][node_point][j]["value"];
				string type = (string)DATA[node_series_event_point][i][node_point][j]["item_type"];
				itemKind[j] = GetItemKind(type, itemID[j]);
				// For voice items the stored id is replaced by the character id from MenuCommon,
				// both in the tier list and in the entry's own item.
				if(itemKind[j] == eItemKind.VOICE) itemID[j] = MenuCommon.GetVoiceCharacterID(itemID[j]);
			}
			// One entry is made per item. For example, tiers of 2 and 3 items give five entries
			// with ids 1 to 5, point indexes 0, 0, 1, 1, 1 and get indexes 0, 1, 0, 1, 2.
			for(int j = 0; j < rewardNum; j++)
			{
				SeriesEventPointParam wk = new SeriesEventPointParam();

				wk.m_ID = index + 1;
				wk.m_Enable = true;
				wk.m_GetNum = rewardNum;
				wk.m_Point = needPoint;
				wk.m_NowPoint = nowPoint;
				wk.m_Complete = flag;
				// Each entry copies the whole tier list, so any item of a tier can show its
				// siblings.
				for(int k = 0; k < rewardNum; k++)
				{
					wk.m_ItemKind[k] = itemKind[k];
					wk.m_ItemID[k] = itemID[k];
					wk.m_ItemNum[k] = itemNum[k];
				}

				wk.m_ThisPointIndex = i;
				wk.m_ThisGetIndex = j;
				wk.m_ThisItemKind = itemKind[j];
				wk.m_ThisItemID = itemID[j];
				wk.m_ThisItemNum = itemNum[j];

				m_SeriesEventPointData[index] = wk;
				index++;
			}
		}
	}

	/// <summary>
	/// Reads each "SeriesEvent" row's title, category and active period.
	/// </summary>
	void AnalyzeSeriesEvent()
	{
		NetworkUtility.instance.DebugLogData();

		JsonData DATA = JsonMapper.ToObject(NetworkUtility.instance.GetData());
		string node = "SeriesEvent";
		m_SeriesEventMax = DATA[node].Count;
		int mallocMax = (m_SeriesEventMax <= 0) ? 1 : m_SeriesEventMax;
		m_SeriesEventData = new SeriesEventParam[mallocMax];
		Debug.Log("Analyze series event : max[" + m_SeriesEventMax + "] memory[" + mallocMax + "]");
		// When there are no events, one default entry fills slot 0 but m_SeriesEventMax stays 0,
		// unlike the gacha bonus case, which reports a count of 1.
		if(m_SeriesEventMax <= 0)
		{
			// 0データ生成
			SeriesEventParam wk = new SeriesEventParam();
			m_SeriesEventData[0] = wk;
			return;
		}
		int num = 0;
		for(int i = 0; i < m_SeriesEventMax; i++)
		{
			SeriesEventParam wk = new SeriesEventParam();

			string start_at = (string)DATA[node][i]["start_at"];
			string end_at = (string)DATA[node][i]["end_at"];
			wk.m_Title = (string)DATA[node][i]["title"];
			wk.m_Category = (BattleConst.eSeriesCategory)((int)DATA[node][i]["category"]);
			wk.m_StartTime = DateTime.Parse(start_at);
			wk.m_EndTime = DateTime.Parse(end_at);

			m_SeriesEventData[i] = wk;
			num++;
		}
	}

	/// <summary>
	/// Reads each raid boss row of "SeriesEventSoloRadeBoss" into a SeriesEventRaidBossParam, with
	/// its style string converted by GetWrestlerStyle.
	/// </summary>
	void AnalyzeSeriesEventRaidBoss()
	{
		NetworkUtility.instance.DebugLogData();

		JsonData DATA = JsonMapper.ToObject(NetworkUtility.instance.GetData());
		string node = "SeriesEventSoloRadeBoss";
		m_SeriesEventRaidBossMax = DATA[node].Count;
		int mallocMax = (m_SeriesEventRaidBossMax <= 0) ? 1 : m_SeriesEventRaidBossMax;
		m_SeriesEventRaidBossData = new SeriesEventRaidBossParam[mallocMax];
		Debug.Log("Analyze series event raid boss : max[" + m_SeriesEventRaidBossMax + "] memory[" + mallocMax + "]");
		// Reset before the empty-data return, so no bosses means a count of 0.
		m_SeriesEventRaidBossRetryNum = 0;
		if(m_SeriesEventRaidBossMax <= 0)
		{
			// 0データ生成
			SeriesEventRaidBossParam wk = new SeriesEventRaidBossParam();
			m_SeriesEventRaidBossData[0] = wk;
			return;
		}

		int num = 0;
		for(int i = 0; i < m_SeriesEventRaidBossMax; i++)
		{
			SeriesEventRaidBossParam wk = new SeriesEventRaidBossParam();
			string styleData = (string)DATA[node][i]["style"];
			wk.m_ID = (int)DATA[node][i]["id"];
			wk.m_SeriesEventID = (int)DATA[node][i]["series_event_id"];
			wk.m_AppearLevel = (int)DATA[node][i]["appearance_level"];
			wk.m_Serif = (string)DATA[node][i]["team_name"];
			wk.m_PicNo = (int)DATA[node][i]["pic_no"];
			wk.m_FileID = (int)DATA[node][i]["file_id"];
			wk.m_SubID = (int)DATA[node][i]["sub_id"];
			wk.m_Name = (string)DATA[node][i]["wrestler_name"];
			wk.m_Level = (int)DATA[node][i]["level"];
			wk.m_Performance = (int)DATA[node][i]["appeal"];
			wk.m_Stamina = (int)DATA[node][i]["stamina_point"];
			wk.m_BossFlag	 = (int)DATA[node][i]["boss_flag"];
			wk.m_Guts = (int)DATA[node][i]["mental_point"];
			wk.m_SkillID1 = (int)DATA[node][i]["technic1_id"];
			wk.m_SkillID2 = (int)DATA[node][i]["technic2_id"];
			wk.m_SkillID3 = (int)DATA[node][i]["technic3_id"];
			wk.m_AddSkillCount1 = (int)DATA[node][i]["technic1_count"];
			wk.m_AddSkillCount2 = (int)DATA[node][i]["technic2_count"];
			wk.m_AddSkillCount3 = (int)DATA[node][i]["technic3_count"];
			wk.m_TotalDamage = (int)DATA[node][i]["corrected_value"];
			wk.m_Voice = (int)DATA[node][i]["voice_number"];
			wk.m_Style = GetWrestlerStyle(styleData);

			// The retry count is the number of rows with a nonzero boss_flag. For example, flags
			// 0, 1, 2 give 2.
			if(wk.m_BossFlag != 0) m_SeriesEventRaidBossRetryNum++;

			m_SeriesEventRaidBossData[i] = wk;
			num++;
		}
	}

	/// <summary>
	/// The response is a single object rather than a list, so one SeriesEventStarParam is rebuilt
	/// from its top-level keys.
	/// </summary>
	void AnalyzeSeriesEventSuperStar()
	{
		NetworkUtility.instance.DebugLogData();

		JsonData DATA = JsonMapper.ToObject(NetworkUtility.instance.GetData());

		m_SeriesEventStarData = new SeriesEventStarParam();
		m_SeriesEventStarData.m_SeriesID = (int)DATA["series_event_id"];
		m_SeriesEventStarData.m_HaveStar = (int)DATA["super_star_point"];
		m_SeriesEventStarData.m_ContinueWin = (int)DATA["continue_win"];
		m_SeriesEventStarData.m_ContinueLose = (int)DATA["continue_lose"];
		m_SeriesEventStarData.m_RecoveryStar = (int)DATA["cure_super_star_point"];
		m_SeriesEventStarData.m_BattleNeedStar = (int)DATA["battle_super_star_point"];
		m_SeriesEventStarData.m_Ranking = (int)DATA["ranking"];
	}
}
