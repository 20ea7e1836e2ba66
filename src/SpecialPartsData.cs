/*
 * Holds one entry parsed from server JSON: item requirements, attack and defense values, an
 * optional skill boost, display fields and an active date window. AnalyzeJson fills the fields
 * from a JSON object. It builds ConditionData from the CONDITION list before UpData, because the
 * boost's skill IDs are copied from those conditions. It ends by checking the date window against
 * the current local time and setting m_Initialize. CheckEnableToday can be called again later to
 * refresh m_EnableDate for another moment.
 */
using System;


public class SpecialPartsData
{
	//----------------------------------------
	// クラス定義.
	//----------------------------------------
	
	// 条件用組み合わせデータ.
	public class ConditionData
	{
		/// <summary>
		/// These are parallel arrays with one slot per CONDITION element, each of length
		/// m_ConditionDataNum.
		/// </summary>
		public MenuServerDataMan.eItemKind[] m_ItemKind;	// アイテム種別.
		/// <summary>
		/// A jagged array: m_ItemID[t] holds the ITEM_ID list of condition t, and its length is
		/// also stored in m_ItemNum[t].
		/// </summary>
		public int[][] m_ItemID;						// アイテムID.
		public int[]  m_ItemNum;						// アイテム数.
		/// <summary>
		/// Set to -1 when a condition has no ITEM_CATEGORY key.
		/// </summary>
		public int[] m_ItemCategory;					// アイテムカテゴリ.
		/// <summary>
		/// Set to true when a condition has no ITEM_SET key.
		/// </summary>
		public bool[]  m_ItemSet;						// セット装備.
		public int    m_ConditionDataNum;			// リスト数.

		public ConditionData() {
			m_ItemKind = null;
			m_ItemID = null;
			m_ItemNum = null;
			m_ItemCategory = null;
			m_ItemSet = null;
			m_ConditionDataNum = 0;
		}
	}

	// UPするパラメータデータ.
	public class UpData
	{
		public int   m_Attack;
		public int   m_Defense;
		/// <summary>
		/// Copied from the first TECHNIC condition with at least three IDs; otherwise it stays null
		/// and m_SkillNum stays 0.
		/// </summary>
		public int[] m_SkillID;
		public int   m_SkillNum;
		/// <summary>
		/// Holds the raw UP_RATE value from the JSON.
		/// </summary>
		public int   m_SkillAttack;

		public UpData() {
			m_Attack = 0;
			m_Defense = 0;
			m_SkillID = null;
			m_SkillNum = 0;
			m_SkillAttack = 0;
		}

		/// <summary>
		/// パラメータ上昇する技IDが含まれているか.
		/// </summary>
		public bool IsContainSkill(int skillID) {
			// The loop is bounded by m_SkillNum rather than the array length, so a null m_SkillID
			// with m_SkillNum 0 returns false.
			for(int i = 0; i < m_SkillNum; i++ ) {
				if( skillID == m_SkillID[i] ) {
					return true;
				}
			}
			return false;
		}
	}


	//----------------------------------------
	// メンバ変数.
	//----------------------------------------
	public bool					 m_Initialize;				// 初期化済みか？
	/// <summary>
	/// Written only by CheckEnableToday.
	/// </summary>
	public bool					 m_EnableDate;				// 日付的に成立するか？
	public ConditionData m_ConditionData;			// 組み合わせ条件.
	public UpData				 m_UpData;						// 上昇パラメータ.

	public int m_IconID;			// アイコン番号.
	public int m_MarkNo;			// マーク番号.
	public int m_ComboID;			// コンボID.

	public string m_WrestlerName;	//レスラー名.
	public string m_ComboName;		//コンボ名.

	public MenuServerDataMan.eItemKind m_ItemKind;	// アイテム種別.
	public int m_ItemID;			// アイテムID.

	public int[] m_ItemIDList;			// アイテムIDリスト.
	/// <summary>
	/// Stays 0 with a null list when ITEM_ID_LIST is absent or empty.
	/// </summary>
	public int m_ItemIDListNum;		// アイテム数.

	public int m_Attack;			// 攻撃力.
	public int m_Defense;			// 防御力.

	/// <summary>
	/// Both dates hold DateTime's default value until AnalyzeJson runs.
	/// </summary>
	public DateTime m_StartTime;		// 開始時刻.
	public DateTime m_EndTime;			// 終了時刻.

	//----------------------------------------
	// 関数群.
	//----------------------------------------

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SpecialPartsData()
	{
		m_Initialize = false;
		m_EnableDate = false;
		m_ConditionData = null;
		m_UpData = null;

		m_IconID = 0;
		m_MarkNo = 0;
		m_ComboID = 0;

		m_WrestlerName = string.Empty;
		m_ComboName = string.Empty;
		
		m_ItemKind = MenuServerDataMan.eItemKind.NULL;
		m_ItemID = 0;

		m_ItemIDList = null;
		m_ItemIDListNum = 0;

		m_Attack = 0;
		m_Defense = 0;

		m_StartTime = new DateTime();
		m_EndTime = new DateTime();
	}

	/// <summary>
	/// JSONから解析する.
	/// </summary>
	public void AnalyzeJson(LitJson.JsonData json)
	{
		// アイテム情報が存在するか？.
		string strItemKind = string.Empty;
		int nItemID = 0;
		int[] nAryItemID = null;
		int nAryItemIDNum = 0;
		int nAttack = 0;
		int nDefense = 0;

		// Both dates are read without a presence check, unlike the other keys, so START_DATE and
		// END_DATE must exist as strings.
		string strStartTime = (string)(json["START_DATE"]);
		string strEndTime = (string)(json["END_DATE"]);

		// 種別.
		string keyItemKind = "ITEM_KIND";
		if (MenuCommon.IsJsonDataContainsKey(json, keyItemKind) == true)
		{
			strItemKind = (string)(json[keyItemKind]);
		}
		// ID.
		string keyItemID = "ITEM_ID";
		if (MenuCommon.IsJsonDataContainsKey(json, keyItemID) == true)
		{
			nItemID = (int)(json[keyItemID]);
		}
		// IDリスト.
		string keyItemIDList = "ITEM_ID_LIST";
		if (MenuCommon.IsJsonDataContainsKey(json, keyItemIDList) == true )
		{
			// An empty list leaves nAryItemID null, not a zero-length array.
			nAryItemIDNum = (int)(json[keyItemIDList].Count);
			if( nAryItemIDNum >= 1 ) {
				nAryItemID = new int[nAryItemIDNum];
				for( int i = 0; i < nAryItemIDNum; i++ ) {
					nAryItemID[i] = (int)(json[keyItemIDList][i]);
				}
			}
		}
		// 攻撃力.
		string keyAttack = "ATTACK";
		if (MenuCommon.IsJsonDataContainsKey(json, keyAttack) == true )
		{
			nAttack = (int)(json[keyAttack]);
		}
		// 防御力.
		string keyDefense = "DEFENSE";
		if (MenuCommon.IsJsonDataContainsKey(json, keyDefense) == true )
		{
			nDefense = (int)(json[keyDefense]);
		}

		// キャスト.
		MenuServerDataMan.eItemKind itemKind = MenuServerDataMan.GetComponent().GetItemKind(strItemKind, 0);

		// Update.
		m_ItemKind = itemKind;
		// All item and stat fields are written before the dates are parsed. A date that fails to
		// parse makes DateTime.Parse throw and leaves these fields already changed while
		// m_Initialize stays false.
		m_ItemID = nItemID;
		m_ItemIDList = nAryItemID;
		m_ItemIDListNum = nAryItemIDNum;
		m_Attack = nAttack;
		m_Defense = nDefense;

		// Parsing follows the current culture's date format.
		m_StartTime = DateTime.Parse( strStartTime );
		m_EndTime = DateTime.Parse( strEndTime );

		// ENDは23：59:59まで有効にするために翌日00:00:00まで有効にする
		m_EndTime = m_EndTime.AddDays(1);

		// 組み合わせ条件.
		string keyCondition = "CONDITION";
		if( MenuCommon.IsJsonDataContainsKey(json, keyCondition) == true )
		{
			int nConditionNum = json[keyCondition].Count;
			if( nConditionNum >= 1 ) {
				m_ConditionData = new ConditionData();
				m_ConditionData.m_ItemKind = new MenuServerDataMan.eItemKind[nConditionNum];
				m_ConditionData.m_ItemID = new int[nConditionNum][];
				m_ConditionData.m_ItemNum = new int[nConditionNum];
				m_ConditionData.m_ItemCategory = new int[nConditionNum];
				m_ConditionData.m_ItemSet = new bool[nConditionNum];
				m_ConditionData.m_ConditionDataNum = nConditionNum;
				for( int t = 0; t < nConditionNum; t++ ) {
					string strConditionItemKind = (string)(json[keyCondition][t]["ITEM_KIND"]);
					MenuServerDataMan.eItemKind ConditionItemKind = MenuServerDataMan.GetComponent().GetItemKind(strConditionItemKind, 0);
					// ITEM_ID is required in every condition; its count sets both the inner array
					// length and m_ItemNum[t].
					int nConditionItemIDNum = json[keyCondition][t]["ITEM_ID"].Count;
					int nConditionItemCategory = -1;
					bool isConditionItemSet = true;
					m_ConditionData.m_ItemID[t] = new int[nConditionItemIDNum];	// アイテムID.
					for( int j = 0; j < nConditionItemIDNum; j++ ) {
						m_ConditionData.m_ItemID[t][j] = (int)(json[keyCondition][t]["ITEM_ID"][j]);
					}
					m_ConditionData.m_ItemKind[t] = ConditionItemKind;
					m_ConditionData.m_ItemNum[t] = nConditionItemIDNum;
					if( MenuCommon.IsJsonDataContainsKey(json[keyCondition][t], "ITEM_CATEGORY") ) {
						nConditionItemCategory = (int)(json[keyCondition][t]["ITEM_CATEGORY"]);
					}
					m_ConditionData.m_ItemCategory[t] = nConditionItemCategory;
					if( MenuCommon.IsJsonDataContainsKey(json[keyCondition][t], "ITEM_SET") ) {
						isConditionItemSet = (bool)(json[keyCondition][t]["ITEM_SET"]);
					}
					m_ConditionData.m_ItemSet[t] = isConditionItemSet;
				}
			} else {
				// A present but empty CONDITION list clears any earlier condition data, the same
				// as a missing key.
				m_ConditionData = null;
			}
		} else {
			m_ConditionData = null;
		}

		// UP値.
		string keyUp = "UP_RATE";
		if( MenuCommon.IsJsonDataContainsKey(json, keyUp) == true ) {
			m_UpData = new UpData();
			m_UpData.m_SkillAttack = (int)(json[keyUp]);
			// スキルにアタックアップするか？.
			for( int n = 0; m_ConditionData != null && n < m_ConditionData.m_ConditionDataNum; n++ ) {
				int nItemIDNum = m_ConditionData.m_ItemNum[n];
				if( m_ConditionData.m_ItemKind[n] == MenuServerDataMan.eItemKind.TECHNIC
				&& nItemIDNum >= 3 ) {
					m_UpData.m_SkillNum = nItemIDNum;
					m_UpData.m_SkillID = new int[nItemIDNum];
					for( int m = 0; m < nItemIDNum; m++ ) {
						m_UpData.m_SkillID[m] = m_ConditionData.m_ItemID[n][m];
					}
					break;
				}
			}
		} else {
			// Without UP_RATE, any earlier boost is cleared.
			m_UpData = null;
		}

		string keyComboID = "COMBO_ID";
		// The remaining optional keys are assigned only when present, so a missing key keeps the
		// field's previous value instead of resetting it.
		if (MenuCommon.IsJsonDataContainsKey(json, keyComboID) == true) { m_ComboID = (int)(json[keyComboID]); }

		string keyMarkNo = "MARK_NO";
		if (MenuCommon.IsJsonDataContainsKey(json, keyMarkNo) == true) { m_MarkNo = (int)(json[keyMarkNo]); }
		
		string keyIconID = "ICON_ID";
		if (MenuCommon.IsJsonDataContainsKey(json, keyIconID) == true) { m_IconID = (int)(json[keyIconID]); }

		string keyWrestlerName = "WRESTLER";
		if (MenuCommon.IsJsonDataContainsKey(json, keyWrestlerName) == true) { m_WrestlerName = (string)(json[keyWrestlerName]); }

		string keyComboName = "TITLE";
		if (MenuCommon.IsJsonDataContainsKey(json, keyComboName) == true) { m_ComboName = (string)(json[keyComboName]); }

		// Uses local time, matching how the parsed dates are compared.
		DateTime now = DateTime.Now;
		CheckEnableToday(now);

		// Set only after every step above has completed.
		m_Initialize = true;
	}

	/// <summary>
	/// 今日は対象日か？.
	/// </summary>
	public bool CheckEnableToday(DateTime date)
	{
		bool isOk = true;

		// Both bounds are inclusive: a date equal to m_EndTime still passes. Because the end was
		// moved forward one day, midnight after the listed end day still counts.
		if( date < m_StartTime
		||	m_EndTime < date ) {
			isOk = false;
		}

		m_EnableDate = isOk;

		return m_EnableDate;
	}
}
