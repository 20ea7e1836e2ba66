/*
 * Wrestler master data is parsed from the JSON "Wrestler" array into a dictionary keyed by
 * wrestler id, with each row's style label mapped to a fighting type. SetInfoData fills the
 * dictionary once. GetData and GetIdName read it directly. The ListSort methods rebuild a separate
 * list, filtered by boss flag and sorted by ascending Id, which GetListDataMax and GetListData
 * then index. The list starts empty after Init, so a ListSort variant must run before indexed
 * access.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class WrestlerInfoData
{
	public string TeamName;								//チーム名
	public int Id;										//ID
	public int FileId;									//ファイルID
	public int SubId;									//サブID
	public string Name;									//名前
	public int Level;									//レベル
	public int AppearanceRatio;							//出現率
	public int Appeal;									//アピール値
	public BattleConst.eWrestlerType Style;				//スタイル
	public int Stamina;									//スタミナ
	public int SkillId_1;								//技１
	public int SkillId_2;								//技２
	public int SkillId_3;								//技３
	public int AddSkillCnt_1;							//技１追加回数
	public int AddSkillCnt_2;							//技２追加回数
	public int AddSkillCnt_3;							//技３追加回数
	public int TotalDamage;								//総ダメージ
	public int Boss;									//ボス化フラグ
	public int CryNumber;								//咆哮番号
	public int GatsuPoint;								//ガッツポイント
};

public class WrestlerInfo : MonoSingleton<WrestlerInfo>
{
	private Dictionary<int, WrestlerInfoData> m_WrestlerInfoData;		// 試合用成長レスラー情報
	private List<WrestlerInfoData> m_WrestlerInfoDataList;		// 試合用成長レスラー情報
	/// <summary>
	/// This is set only after a full parse. It guards against reloading and is reported by IsReady.
	/// </summary>
	private bool m_InitFlag;											// 初期化フラグ

	// @breif	初期化
	public override void Init()
	{
		m_WrestlerInfoData = new Dictionary<int, WrestlerInfoData>();
		m_WrestlerInfoDataList = new List<WrestlerInfoData>();
		m_InitFlag = false;
	}

	// @brief	レスラー情報設定
	// @param	text	ファイルから読み込んだテキスト
	public void SetInfoData( string text )
	{
		// Repeated calls are ignored once data has loaded, even with different text.
		if( m_InitFlag == true ){
			// 2回目読み込み防止
			return;
		}
		
		// Jsonデータから変換
		JsonData jsonObject = JsonMapper.ToObject( text );
		
		int dataMax = jsonObject["Wrestler"].Count;

		// This replaces the empty dictionary from Init. If two rows share an id, the later row
		// overwrites the earlier one.
		m_WrestlerInfoData = new Dictionary<int, WrestlerInfoData>( dataMax );
		for( int i=0; i<dataMax; i++ ){
			WrestlerInfoData infoData = new WrestlerInfoData();
			
			int wrestlerId = (int)jsonObject["Wrestler"][i]["id"];
			int subId = (int)jsonObject["Wrestler"][i]["sub_id"];
			string style = (string)jsonObject["Wrestler"][i]["style"];
			
			infoData.TeamName = (string)jsonObject["Wrestler"][i]["team_name"];
			infoData.Id = (int)jsonObject["Wrestler"][i]["id"];
			infoData.FileId = (int)jsonObject["Wrestler"][i]["file_id"];
			infoData.SubId = subId;
			infoData.Name = (string)jsonObject["Wrestler"][i]["wrestler_name"];
			infoData.Level = (int)jsonObject["Wrestler"][i]["level"];
			infoData.AppearanceRatio = (int)jsonObject["Wrestler"][i]["appearance_ratio"];
			infoData.Appeal = (int)jsonObject["Wrestler"][i]["appeal"];
			infoData.Stamina = (int)jsonObject["Wrestler"][i]["stamina_point"];
			infoData.SkillId_1 = (int)jsonObject["Wrestler"][i]["technic1_id"];
			infoData.SkillId_2 = (int)jsonObject["Wrestler"][i]["technic2_id"];
			infoData.SkillId_3 = (int)jsonObject["Wrestler"][i]["technic3_id"];
			infoData.AddSkillCnt_1 = (int)jsonObject["Wrestler"][i]["technic1_count"];
			infoData.AddSkillCnt_2 = (int)jsonObject["Wrestler"][i]["technic2_count"];
			infoData.AddSkillCnt_3 = (int)jsonObject["Wrestler"][i]["technic3_count"];
			infoData.TotalDamage = (int)jsonObject["Wrestler"][i]["corrected_value"];
			infoData.Boss = (int)jsonObject["Wrestler"][i]["boss_flag"];
			infoData.CryNumber = (int)jsonObject["Wrestler"][i]["voice_number"];
			infoData.GatsuPoint = (int)jsonObject["Wrestler"][i]["mental_point"];

			//! スタイル
			if (style == "ｽﾄﾛﾝｸﾞ")
			{
				infoData.Style = BattleConst.eWrestlerType.STRONG;
			}
			else if (style == "ｻﾌﾞﾐｯｼｮﾝ")
			{
				infoData.Style = BattleConst.eWrestlerType.SUBMISSION;
			}
			else if (style == "打撃")
			{
				infoData.Style = BattleConst.eWrestlerType.STRIKE;
			}
			else if (style == "ﾊﾟﾜｰ")
			{
				infoData.Style = BattleConst.eWrestlerType.POWER;
			}

			m_WrestlerInfoData[wrestlerId] = infoData;
		}
		
		m_InitFlag = true;
	}

	// @brief	指定したIDの育成成長レスラー情報を取得する
	// @parma	wrestlerId		取得したい成長レスラーのID
	// @return	育成成長レスラー情報
	public WrestlerInfoData GetData( int wrestlerId )
	{
		// An id that was not loaded, or a call before SetInfoData, makes the indexer throw
		// KeyNotFoundException.
		return m_WrestlerInfoData[wrestlerId];
	}

	public int GetIdName( string name )
	{
		// This scans linearly and returns the key of the first name match in dictionary
		// enumeration order. It returns -1 when no wrestler has that name.
		foreach (var data in m_WrestlerInfoData)
		{
			if (data.Value.Name == name)
			{
				return data.Key;
			}
		}
		return -1;
	}

	public void ListSort(int bossNum)
	{
		// The list is rebuilt from scratch on each call and holds the same objects as the
		// dictionary, so changes to an entry show in both.
		m_WrestlerInfoDataList.Clear();
		foreach (var data in m_WrestlerInfoData)
		{
			WrestlerInfoData d = data.Value;
			if (d.Boss == bossNum)
			{
				m_WrestlerInfoDataList.Add(d);
			}
		}
		// The sort subtracts ids to put them in ascending order. For example, a.Id 3 and b.Id 7
		// give -4, so a comes first. Ids are the dictionary keys, so ties do not occur.
		m_WrestlerInfoDataList.Sort((a, b) => a.Id - b.Id);
	}

	public void ListSort(int[] bossFlag, int bossFlagNum)
	{
		m_WrestlerInfoDataList.Clear();
		foreach (var data in m_WrestlerInfoData)
		{
			WrestlerInfoData d = data.Value;
			// Only the first bossFlagNum entries of bossFlag are checked. The break stops a
			// wrestler being added twice when a flag value repeats.
			for (int i = 0; i < bossFlagNum; i++)
			{
				if (d.Boss == bossFlag[i])
				{
					m_WrestlerInfoDataList.Add(d);
					break;
				}
			}
		}
		m_WrestlerInfoDataList.Sort((a, b) => a.Id - b.Id);
	}

	public void ListSortAll()
	{
		m_WrestlerInfoDataList.Clear();
		foreach (var data in m_WrestlerInfoData)
		{
			WrestlerInfoData d = data.Value;
			m_WrestlerInfoDataList.Add(d);
		}
		m_WrestlerInfoDataList.Sort((a, b) => a.Id - b.Id);
	}
	
	public int GetListDataMax()
	{
		// This reflects the most recent ListSort call and is 0 before any call.
		return m_WrestlerInfoDataList.Count;
	}

	public WrestlerInfoData GetListData(int index)
	{
		return m_WrestlerInfoDataList[index];
	}

	
	// @breif	情報がすべてそろっているかチェックする
	// @return	[true]すべてそろっている [false]足りないデータがある
	public bool IsReady()
	{
		return m_InitFlag;
	}
}
