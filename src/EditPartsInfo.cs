/*
 * @file	EditPartsInfo.cs
 * @brief	エディットパーツのマスター情報
 */

// using
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The catalogue of edit parts keyed by part ID (edit_items/load, "EditItem"), with the user's
/// owned parts (user_edit_items/load, "UserEditItem") and a working list that ListSort fills for
/// the body-edit screens.
/// </summary>
public class EditPartsInfo : MonoSingleton<EditPartsInfo>
{
	#region member
	/// <summary>
	/// The indexer assignment below lets a duplicate ID replace the earlier entry here without
	/// throwing, while both entries stay in the ordered list.
	/// </summary>
	private Dictionary<int, EditPartsData>	m_EditPartsData;		// パーツ情報 (ID)
	private List<EditPartsData>				m_EditPartsDataList;	// パーツ情報 (マスター順)
	/// <summary>
	/// After a catalogue load it holds every part in master order; ListSort later replaces it with
	/// a filtered, sorted list.
	/// </summary>
	private List<EditPartsData>				m_SortList;				// ListSort の結果
	private bool							m_InitFlag;
	/// <summary>
	/// Set only by SetUserInfoData, and only after the catalogue flag is already true.
	/// </summary>
	private bool							m_InitUserFlag;
	#endregion

	#region public method

	// @brief	初期化
	public override void Init()
	{
		// The catalogue containers become null, so every reader checks m_InitFlag before touching
		// them; the sort list becomes empty rather than null.
		m_EditPartsData = null;
		m_EditPartsDataList = null;
		m_SortList = new List<EditPartsData>();
		m_InitFlag = false;
		m_InitUserFlag = false;
	}

	// @brief	パーツ情報設定
	// @param	text	サーバーから受け取ったテキスト
	public void SetEditPartsData( string text )
	{
		// Parsing finishes before any field is replaced, so if it throws, the previous catalogue
		// stays in place.
		JsonData jsonObject = JsonMapper.ToObject( text );
		JsonData list = jsonObject["EditItem"];

		// A new catalogue replaces the old one, keeping the ownership already known.
		Dictionary<int, EditPartsData> old = m_EditPartsData;
		// The old dictionary is kept only to copy ownership flags onto parts with the same ID.
		int dataMax = list.Count;
		m_EditPartsData = new Dictionary<int, EditPartsData>( dataMax );
		m_EditPartsDataList = new List<EditPartsData>( dataMax );
		for( int i = 0; i < dataMax; i++ ){
			JsonData json = list[i];
			EditPartsData data = new EditPartsData();
			// Records the position in the server order, which stays fixed even after the sort list
			// is rearranged.
			data.Index			= i;
			data.Id				= MenuCommon.ReadJsonInt( json, "id", 0 );
			data.Name			= ReadString( json, "name", "" );
			data.FileName		= ReadString( json, "file_name", "" );
			data.Category		= MenuCommon.ReadJsonInt( json, "category", 0 );
			data.Unit			= MenuCommon.ReadJsonInt( json, "unit", 0 );
			data.Comment		= ReadString( json, "description", "" );
			// An explicit color_flag wins. Without it, a part counts as coloured only when it has
			// more than one colour, so color_num 3 gives true and 1 or a missing key gives false.
			data.ColorFlag		= MenuCommon.IsJsonDataContainsKey( json, "color_flag" ) ? ReadBool( json, "color_flag", false ) : ( MenuCommon.ReadJsonInt( json, "color_num", 0 ) > 1 );
			data.DisplayFlag	= ReadBool( json, "is_condition_display", false );
			data.IsScroll		= ReadBool( json, "is_scroll", false );
			data.SalesType		= MenuCommon.ReadJsonInt( json, "sales_type", 0 );
			data.SalePrice		= MenuCommon.ReadJsonInt( json, "sale_price", 0 );
			data.IsSale			= ReadBool( json, "is_sale", false );
			// Defaults to the part's own ID, so parts without sort_by fall back to ID order in the
			// sorts below.
			data.SortBy			= MenuCommon.ReadJsonInt( json, "sort_by", data.Id );
			data.TagCondStage	= MenuCommon.ReadJsonInt( json, "tag_cond_stage", 0 );
			data.TagCondLevel	= MenuCommon.ReadJsonInt( json, "tag_cond_level", 0 );
			data.AddStamina		= MenuCommon.ReadJsonInt( json, "add_stamina", 0 );
			data.AddMental		= MenuCommon.ReadJsonInt( json, "add_mental", 0 );
			data.AddNeckHp		= MenuCommon.ReadJsonInt( json, "add_neck_hp", 0 );
			data.AddArmHp		= MenuCommon.ReadJsonInt( json, "add_arm_hp", 0 );
			data.AddWaistHp		= MenuCommon.ReadJsonInt( json, "add_waist_hp", 0 );
			data.AddLegHp		= MenuCommon.ReadJsonInt( json, "add_leg_hp", 0 );
			EditPartsData before;
			// Reloading the catalogue after the user data keeps owned, new and count values. Parts
			// that did not exist before keep whatever defaults EditPartsData starts with.
			if( old != null && old.TryGetValue( data.Id, out before ) ){
				data.HaveFlag	= before.HaveFlag;
				data.NewFlag	= before.NewFlag;
				data.HaveNum	= before.HaveNum;
			}
			m_EditPartsData[data.Id] = data;
			m_EditPartsDataList.Add( data );
		}
		// A separate list, so the working list can be replaced without touching the master order.
		m_SortList = new List<EditPartsData>( m_EditPartsDataList );
		// Set last, so the flag becomes true only after every entry has been added.
		m_InitFlag = true;
	}

	// @brief	ユーザーの所持パーツ情報設定
	// @param	text	サーバーから受け取ったテキスト
	public void SetUserInfoData( string text )
	{
		// Ownership needs the catalogue first: it only sets flags on parts already loaded.
		if( m_InitFlag == false ){
			// Returns quietly and leaves m_InitUserFlag false, so IsReady(true) keeps reporting
			// not ready until the user data is sent again after the catalogue.
			return;
		}
		JsonData jsonObject = JsonMapper.ToObject( text );
		JsonData list = jsonObject["UserEditItem"];

		// Every part is reset first, so the response is treated as the complete owned set and
		// anything missing from it becomes unowned.
		foreach( EditPartsData data in m_EditPartsDataList ){
			data.HaveFlag = false;
			data.NewFlag = false;
			data.HaveNum = 0;
		}
		for( int i = 0; i < list.Count; i++ ){
			JsonData json = list[i];
			int id = MenuCommon.ReadJsonInt( json, "edit_item_id", 0 );
			// IDs not in the catalogue are skipped instead of creating entries.
			EditPartsData data = GetData( id );
			if( data == null ){
				continue;
			}
			data.HaveFlag = true;
			data.NewFlag = ReadBool( json, "is_new", false );
			// An owned entry without a value counts as one copy.
			data.HaveNum = MenuCommon.ReadJsonInt( json, "value", 1 );
		}
		m_InitUserFlag = true;
	}

	// @brief	情報リセット
	public void ResetInfoData()
	{
		// Clears both ready flags, so the catalogue and then the user data must be loaded again in
		// that order.
		Init();
	}

	// @brief	指定したIDのパーツ情報を取得する
	// @return	パーツ情報 (無いときは null)
	public EditPartsData GetData( int id )
	{
		if( m_InitFlag == false ){
			return null;
		}
		EditPartsData data;
		// Unknown IDs return null, as does any ID before the catalogue has loaded.
		return m_EditPartsData.TryGetValue( id, out data ) ? data : null;
	}

	// @brief	ファイル名からパーツIDを取得する
	// @return	パーツID (無いとき、"NULL" のときは 0)
	public int GetId( string fileName )
	{
		// Before the catalogue loads, or for a null or empty name, the result is 0.
		if( m_InitFlag == false || string.IsNullOrEmpty( fileName ) ){
			return 0;
		}
		// A linear scan in master order returns the first part with that file name, so with
		// duplicate names the earlier entry wins.
		foreach( EditPartsData data in m_EditPartsDataList ){
			if( data.FileName == fileName ){
				return data.Id;
			}
		}
		return 0;
	}

	// @brief	パーツのデータ(PartsSaveData の JSON)を取得する
	public string GetDataEditPartsJson( int id )
	{
		EditPartsData data = GetData( id );
		if( data == null ){
			return null;
		}
		// The DRARIREN category is read from its own folder; every other category shares the other
		// one.
		string path = ( data.Category == (int)BattleConst.eEditPartsCategory.DRARIREN ) ? "Data/EditPartsSetData/" : "Data/EditPartsData/";
		// The as cast turns a missing or non-text asset into null, so callers must handle a null
		// result.
		TextAsset asset = MonoSingleton<GameDataMan>.instance.LoadTextAsset( path + data.FileName ) as TextAsset;
		return ( asset != null ) ? asset.text : null;
	}

	// @brief	パーツのアイコンテクスチャを取得する
	public Texture GetDataIconTexture( int id, bool large = true )
	{
		// Unlike the other lookups, this one does not check whether the catalogue has loaded; the
		// path is built from the ID alone.
		return MonoSingleton<GameDataMan>.instance.LoadTexture( MenuCommon.GetEditPartsIconTexturePath( id, large ) );
	}

	// @brief	一覧を作る: カテゴリ・ユニットで絞り、並び順(SortBy, ID)に並べる
	// @param	category	カテゴリ (0 以下はすべて)
	// @param	unit		ユニット (0 以下はすべて)
	public void ListSort( int category, int unit )
	{
		// The list is replaced before the ready check, so calling this before the catalogue loads
		// leaves an empty list.
		m_SortList = new List<EditPartsData>();
		if( m_InitFlag == false ){
			return;
		}
		foreach( EditPartsData data in m_EditPartsDataList ){
			// A category of 0 or less skips this check, so every category passes.
			if( category > 0 && data.Category != category ){
				continue;
			}
			if( !data.IsUnit( unit ) ){
				continue;
			}
			m_SortList.Add( data );
		}
		// Sorts by SortBy, with ID breaking ties, so the order does not depend on List.Sort, which
		// is unstable. Example: A(5, ID 30), B(5, ID 12), C(2, ID 40) sorts as C, B, A.
		m_SortList.Sort( ( a, b ) => ( a.SortBy != b.SortBy ) ? a.SortBy.CompareTo( b.SortBy ) : a.Id.CompareTo( b.Id ) );
	}

	// @brief	ListSort した一覧の数
	public int GetListDataMax()
	{
		// Reports 0 only before Init has ever run; afterwards the list always exists, even when
		// empty.
		return ( m_SortList != null ) ? m_SortList.Count : 0;
	}

	// @brief	ListSort した一覧から取得する
	public EditPartsData GetListData( int index )
	{
		// Out-of-range or negative indexes return null instead of throwing.
		if( m_SortList == null || index < 0 || index >= m_SortList.Count ){
			return null;
		}
		return m_SortList[index];
	}

	// @brief	カテゴリ内の index 番目のパーツ (並び順) を取得する
	public EditPartsData GetListData( int category, int index )
	{
		if( m_InitFlag == false ){
			return null;
		}
		// Builds and sorts a new list on every call, and matches the category exactly, so 0 means
		// only category 0 here, unlike ListSort.
		List<EditPartsData> list = m_EditPartsDataList.FindAll( d => d.Category == category );
		list.Sort( ( a, b ) => ( a.SortBy != b.SortBy ) ? a.SortBy.CompareTo( b.SortBy ) : a.Id.CompareTo( b.Id ) );
		return ( index >= 0 && index < list.Count ) ? list[index] : null;
	}

	// @brief	情報がすべてそろっているかチェックする
	public bool IsReady( bool user = false )
	{
		// With user set to true, both the catalogue and the ownership data must have loaded.
		return user ? ( m_InitFlag && m_InitUserFlag ) : m_InitFlag;
	}

	#endregion

	#region private method
	/// <summary>
	/// Accepts a JSON bool, an int where any non-zero value is true, or text equal to "true" or
	/// "1"; a missing key or null value gives the default. Example: 2 → true, "yes" → false.
	/// </summary>
	private static bool ReadBool( JsonData json, string key, bool def )
	{
		if( !MenuCommon.IsJsonDataContainsKey( json, key ) || json[key] == null ) return def;
		JsonData v = json[key];
		if( v.IsBoolean ) return (bool)v;
		if( v.IsInt ) return (int)v != 0;
		string s = v.ToString();
		return s == "true" || s == "1";
	}

	/// <summary>
	/// Non-string values come back as their text form, so a number 12 becomes "12".
	/// </summary>
	private static string ReadString( JsonData json, string key, string def )
	{
		if( !MenuCommon.IsJsonDataContainsKey( json, key ) || json[key] == null ) return def;
		return json[key].ToString();
	}
	#endregion
}
