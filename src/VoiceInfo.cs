/*
 * @file	VoiceInfo.cs
 * @brief	声の図鑑情報
 * @date	2017/02/26 作成開始
 */

// using
using UnityEngine;
using System.Collections.Generic;
using LitJson;

// @brief	声の図鑑データ
public class VoiceInfoData
{
	public int		m_Index;			// インデックスNO
	public int		m_ID;				// キャラクターID
	public string	m_Name;				// 名前
	public string	m_Serif;			// セリフ
	public int		m_VoiceID;			// ボイスID
	public bool		m_DisplayFlag;		// 表示フラグ
	public int		m_SalesType;		// 販売タイプ
	public bool		m_HaveFlag;			// 購入フラグ
	public bool		m_NewFlag;			// New
};


public class VoiceInfo : MonoSingleton<VoiceInfo> 
{
	#region member
	/// <summary>
	/// The dictionary is keyed by character ID. The list keeps load order with one entry per
	/// distinct set name, and GetListData indexes into it.
	/// </summary>
	private Dictionary<int, VoiceInfoData>	m_VoiceInfoData;		// 音源情報
	private List<VoiceInfoData>				m_VoiceInfoDataList;	// 音源情報
	private bool							m_InitFlag;
	private bool							m_InitUserFlag;

	[SerializeField]
	private bool							m_DebugSetFlag;
	[SerializeField]
	private bool							m_DebugSetUserFlag;
	/// <summary>
	/// These counters record whether each load ran and how many entries it produced. They are
	/// serialized, so they can be seen on the component.
	/// </summary>
	[SerializeField]
	private int								m_DebugDataNum;
	[SerializeField]
	private int								m_DebugDataUserNum;
	#endregion

	#region MonoBehaviour methods
	#endregion

	#region private method
	#endregion

	#region get/set accessor
	#endregion

	#region public method

	// @brief	初期化
	public override void Init()
	{
		m_VoiceInfoData = null;
		m_VoiceInfoDataList = null;
		m_InitFlag = false;
		m_InitUserFlag = false;
		m_DebugSetFlag = false;
		m_DebugSetUserFlag = false;
		m_DebugDataNum = 0;
		m_DebugDataUserNum = 0;
	}

	// @brief	音源情報設定
	// @param	text	ファイルから読み込んだテキスト
	public void SetInfoData( string text )
	{
		// After a successful load, later calls do nothing until ResetInfoData clears m_InitFlag.
		if( m_InitFlag == true ){
			// 2回目読み込み防止
			return;
		}

		// Jsonデータから変換
		JsonData jsonObject = JsonMapper.ToObject( text );

		int dataMax = jsonObject["Voice"].Count;
		int num = 0;
		m_VoiceInfoData = new Dictionary<int, VoiceInfoData>( dataMax );
		m_VoiceInfoDataList = new List<VoiceInfoData>();
		for( int i=0; i<dataMax; i++ ){
			string voiceName = (string)jsonObject["Voice"][i]["set_name"];

			// The check is a linear search by set name over entries added so far, so the first row
			// with a given set_name wins and later rows with that name are skipped.
			bool already = false;
			foreach (VoiceInfoData addedData in m_VoiceInfoDataList) {
				if (addedData.m_Name == voiceName) {
					already = true;
					break;
				}
			}
			if (already == true) {
				continue;
			}

			VoiceInfoData infoData = new VoiceInfoData();
			int voiceId = (int)jsonObject["Voice"][i]["id"];
			// Both IDs are derived from the row's voice ID. The entry stores the character's start
			// voice ID, not the row's own ID.
			int charaId = MenuCommon.GetVoiceCharacterID( voiceId );
			int startVoiceId = MenuCommon.GetCharacterVoiceStartID( voiceId );

			// m_Index is the JSON row number, not the position in the list, so skipped duplicates
			// leave gaps. For example, rows 0 and 1 sharing a name give list entries with indices
			// 0 and 2.
			infoData.m_Index = i;
			infoData.m_ID = charaId;
			infoData.m_Name = voiceName;
			infoData.m_Serif = (string)jsonObject["Voice"][i]["name"];
			infoData.m_VoiceID = startVoiceId;
			infoData.m_DisplayFlag = (bool)jsonObject["Voice"][i]["is_condition_display"];
			infoData.m_SalesType = (int)jsonObject["Voice"][i]["sales_type"];
			infoData.m_HaveFlag = false;
			infoData.m_NewFlag = false;
			// If two set names map to the same character ID, the later entry replaces the earlier
			// one in the dictionary, while both remain in the list.
			m_VoiceInfoData[charaId] = infoData;
			m_VoiceInfoDataList.Add( infoData );

			num++;
		}

		m_InitFlag = true;

		m_DebugSetFlag = true;
		m_DebugDataNum = num;
	}

	// @brief	ユーザデータ音源情報設定
	// @param	text	ファイルから読み込んだテキスト
	public void SetUserInfoData( string text )
	{
		// User data is applied to entries created by SetInfoData, so calling this first does
		// nothing and leaves IsReady(true) false.
		if( m_InitFlag == false ){
			// 音源情報がない
			return;
		}

		// Jsonデータから変換
		JsonData jsonObject = JsonMapper.ToObject( text );

		int dataMax = jsonObject["UserVoice"].Count;
		int num = 0;
		for( int i=0; i<dataMax; i++ ){
			int voiceId = (int)jsonObject["UserVoice"][i]["voice_id"];
			int startVoiceId = MenuCommon.GetCharacterVoiceStartID( voiceId );
			// Only the row whose voice ID equals the character's start ID is counted. This matches
			// the start ID stored in each entry.
			if( voiceId != startVoiceId ){
				// ２個目以降のデータは無視
				continue;
			}
			bool newFlag = (bool)jsonObject["UserVoice"][i]["is_new"];

			int charaId = MenuCommon.GetVoiceCharacterID( voiceId );
			// The lookup uses the character ID. A character missing from the master data makes the
			// dictionary indexer throw KeyNotFoundException.
			VoiceInfoData infoData = GetData( charaId );
			infoData.m_HaveFlag = true;
			infoData.m_NewFlag = newFlag;
			num++;
		}

		m_InitUserFlag = true;

		m_DebugSetUserFlag = true;
		m_DebugDataUserNum = num;
	}

	// @brief	音源情報リセット
	// @note	バージョンが上がったことで情報データが再読み込みされてしまうので、その防止
	public void ResetInfoData()
	{
		// This drops both collections and clears every flag and counter, so the next SetInfoData
		// parses its text again.
		if( m_VoiceInfoDataList != null ){
			m_VoiceInfoDataList.Clear();
			m_VoiceInfoDataList = null;
		}
		if( m_VoiceInfoData != null ){
			m_VoiceInfoData.Clear();
			m_VoiceInfoData = null;
		}
		m_InitFlag = false;
		m_InitUserFlag = false;
		m_DebugSetFlag = false;
		m_DebugSetUserFlag = false;
		m_DebugDataNum = 0;
		m_DebugDataUserNum = 0;
	}

	// @brief	指定した音源の音源情報を取得する
	// @param	voiceId			取得したい音源の音源ID
	// @return	音源情報データ
	public VoiceInfoData GetData( int voiceId )
	{
		if( m_InitFlag == false ){
			return null;
		}

		// The key is a character ID. An unknown key throws KeyNotFoundException rather than
		// returning null.
		return m_VoiceInfoData[voiceId];
	}

	// @brief	登録されている音源情報の総数を取得する
	// @return	登録されている音源情報の総数
	public int GetListDataMax()
	{
		if( m_InitFlag == false ){
			return 0;
		}

		return m_VoiceInfoDataList.Count;
	}

	// @brief	登録された音源情報の中から音源情報を取得する
	// @param	index	音源情報リストに格納されているインデックス
	// @return	音源情報データ
	public VoiceInfoData GetListData( int index )
	{
		if( m_InitFlag == false ){
			return null;
		}

		return m_VoiceInfoDataList[index];
	}

	// @brief	情報がすべてそろっているかチェックする
	// @param	user	ユーザー情報を含むかどうか
	// @return	[true]すべてそろっている [false]足りないデータがある
	public bool IsReady( bool user = false )
	{
		// With user true, both loads must have run. With the default false, only the master data
		// is needed.
		return user ? (m_InitFlag && m_InitUserFlag) : m_InitFlag;
	}

	#endregion

	#region Coroutine
	#endregion
}
