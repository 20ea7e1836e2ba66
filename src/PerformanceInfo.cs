/*
 * Holds a catalogue of performances parsed from JSON, plus the user's ownership of them.
 * SetInfoData must run first: it builds m_PerformanceInfoDataList in JSON order and
 * m_PerformanceInfoData keyed by id over the same objects, so a change made through one is seen
 * through the other. SetUserInfoData then marks owned and new entries on those objects. Each
 * setter runs once until ResetInfoData clears the data and flags, and IsReady reports which stages
 * are done.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// パフォーマンスINFOデータ情報.
/// </summary>
public class PerformanceInfoData {
	/// <summary>
	/// The entry's position in the JSON array, which equals its index in the list.
	/// </summary>
	public int		m_Index;			// index.
	public string	m_Name;				// 名前.
	public int		m_ID;				// ID.
	public bool		m_DisplayFlag;		// 表示.
	public int		m_SalesType;		// 販売タイプ.
	public bool		m_PlayMainMenuFlag;	// 再生.
	/// <summary>
	/// Both flags start false and change only in SetUserInfoData.
	/// </summary>
	public bool		m_HaveFlag;			// user所持フラグ.
	public bool		m_NewFlag;			// new更新フラグ.
	public PerformanceInfoData() {
	}
}

/// <summary>
/// パフォーマンスINFO情報管理.
/// </summary>
public class PerformanceInfo : MonoSingleton<PerformanceInfo> {
	/// <summary>
	/// 管理情報.
	/// </summary>
	private Dictionary<int, PerformanceInfoData>			m_PerformanceInfoData;
	/// <summary>
	/// The same objects as the dictionary, in JSON order, for access by index.
	/// </summary>
	private List<PerformanceInfoData>						m_PerformanceInfoDataList;
	private bool											m_InitFlag;
	private bool											m_InitUserFlag;
	/// <summary>
	/// These serialized fields mirror the load state, so it can be seen in the Unity inspector.
	/// </summary>
	[SerializeField] private bool							m_DebugSetFlag;
	[SerializeField] private bool							m_DebugSetUserFlag;
	[SerializeField] private int							m_DebugDataNum;
	[SerializeField] private int							m_DebugDataUserNum;

	/// <summary>
	/// Init this instance.
	/// </summary>
	override public void Init(){
		m_PerformanceInfoData = null;
		m_PerformanceInfoDataList = null;
		m_InitFlag		= false;
		m_InitUserFlag	= false;
		m_DebugSetFlag		= false;
		m_DebugSetUserFlag	= false;
		m_DebugDataNum		= 0;
		m_DebugDataUserNum	= 0;
	}

	/// <summary>
	/// 情報取得.
	/// </summary>
	public void SetInfoData(string text) {
		// 初期化済みなら反応しない.
		if(m_InitFlag == true) {
			// A second call is ignored, so loading new text needs ResetInfoData first.
			return;
		}

		// JSON情報取得.
		JsonData info = JsonMapper.ToObject(text);

		// パフォーマンス情報数取得.
		int setNum = info["Performance"].Count;
		
		// パフォーマンス表示情報作成.
		m_PerformanceInfoData = new Dictionary<int, PerformanceInfoData>(setNum);
		m_PerformanceInfoDataList = new List<PerformanceInfoData>();
		for(int i = 0; i < setNum; ++i) {
			// パフォーマンス表示情報作成.
			PerformanceInfoData tempData = new PerformanceInfoData();

			// Each entry needs the keys id, name, is_condition_display, is_play and sales_type.
			int			performance_id = (int)info["Performance"][i]["id"];

			tempData.m_Index				= i;
			tempData.m_Name					= (string)info["Performance"][i]["name"];
			tempData.m_ID					= performance_id;
			tempData.m_DisplayFlag			= (bool)info["Performance"][i]["is_condition_display"];
			tempData.m_PlayMainMenuFlag		= (bool)info["Performance"][i]["is_play"];
			tempData.m_SalesType			=  (int)info["Performance"][i]["sales_type"];
			tempData.m_HaveFlag				= false;
			tempData.m_NewFlag				= false;

			// An id seen twice replaces the earlier dictionary entry, while both entries stay in
			// the list.
			m_PerformanceInfoData[performance_id] = tempData;
			m_PerformanceInfoDataList.Add(tempData);
		}

		m_InitFlag = true;

		m_DebugSetFlag	 = true;
		m_DebugDataNum	 = setNum;
	}

	/// <summary>
	/// User情報取得.
	/// </summary>
	public void SetUserInfoData(string text) {
		// 初期化前なら反応しない.
		if(m_InitFlag == false) {
			// Ownership can only be applied to entries that SetInfoData has already created.
			return;
		}
		// 初期化済みなら反応しない.
		if(m_InitUserFlag == true) {
			return;
		}
		// JSON情報取得.
		JsonData info = JsonMapper.ToObject(text);

		// パフォーマンス情報数取得.
		int setNum = info["UserPerformance"].Count;

		for(int i = 0; i < setNum; ++i) {
			int		performance_id		= (int)info["UserPerformance"][i]["performance_id"];
			bool	is_new				= (bool)info["UserPerformance"][i]["is_new"];

			// Every performance_id in the user data must exist in the catalogue, since GetData
			// uses the dictionary indexer, which throws KeyNotFoundException for an unknown key.
			PerformanceInfoData tempData = GetData(performance_id);
			// Entries missing from the user data keep m_HaveFlag and m_NewFlag false.
			tempData.m_HaveFlag = true;
			tempData.m_NewFlag	= is_new;
		}

		m_InitUserFlag = true;

		m_DebugSetUserFlag	= true;
		m_DebugDataUserNum	= setNum;
	}

	/// <summary>
	/// リセット.
	/// </summary>
	public void ResetInfoData() {
		// パフォーマンス管理情報を空にする.
		if(m_PerformanceInfoDataList != null) {
			// Clearing the data also resets both flags, so the next SetInfoData and
			// SetUserInfoData calls load again.
			m_PerformanceInfoDataList.Clear();
			m_PerformanceInfoDataList = null;
		}
		if(m_PerformanceInfoData != null) {
			m_PerformanceInfoData.Clear();
			m_PerformanceInfoData = null;
		}
		m_InitFlag		= false;
		m_InitUserFlag	= false;

		m_DebugSetFlag		= false;
		m_DebugSetUserFlag	= false;
		m_DebugDataNum		= 0;
		m_DebugDataUserNum	= 0;
	}

	/// <summary>
	/// データ取得.
	/// </summary>
	public PerformanceInfoData GetData(int performanceId) {
		if(m_InitFlag == false) {
			return null;
		}
		// The dictionary indexer throws KeyNotFoundException for an id that is not in the
		// catalogue.
		return m_PerformanceInfoData[performanceId];
	}
	/// <summary>
	/// データ数取得.
	/// </summary>
	public int GetListDataMax() {
		if(m_InitFlag == false) {
			return 0;
		}
		return m_PerformanceInfoDataList.Count;
	}
	/// <summary>
	/// データ取得.
	/// </summary>
	public PerformanceInfoData GetListData(int index) {
		if(m_InitFlag == false) {
			return null;
		}
		// index must be below GetListDataMax.
		return m_PerformanceInfoDataList[index];
	}
	/// <summary>
	/// 利用準備完了状態かの判定.
	/// </summary>
	public bool IsReady(bool user = false) {
		if(user) {
			// With user true, both loading stages must be done.
			return (m_InitFlag && m_InitUserFlag) ? true : false;
		}
		return m_InitFlag;
	}
}
