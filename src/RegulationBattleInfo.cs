/*
 * Downloads a JSON parameter text for regulation battles and parses it into battle entries,
 * special-parts entries and one sub-regulation banner, then answers lookups against them. LoadJson
 * must be polled until it returns true, and only then can AnalyzeJson build the arrays that the
 * remaining methods read. SetOpenSeriesEventID narrows the battle entries to one event through a
 * parallel enable-flag array that the battle queries consult. Parts lookups skip entries whose
 * m_EnableDate flag is off, which CheckEnableTodaySpecialParts refreshes for a given date. Most of
 * them return the first qualifying entry in array order.
 */
using System;
using LitJson;

/// <summary>
/// Singleton whose state Init resets; m_LoadState moves from 0 (nothing requested) to 1 (request
/// sent) to 2 (text received), and m_Initialize becomes true only after an analysis in which both
/// the RegulationBattle and Parts keys were present.
/// </summary>
public class RegulationBattleInfo : MonoSingleton<RegulationBattleInfo>
{
	// 初期化フラグ
	private	bool		m_Initialize;
	// 読み込み状態
	private	int			m_LoadState;
	// 読み込みテキスト
	private	string		m_LoadText;

	// バトル情報数
	private	int			m_BattleDataNum;
	// 有効なバトル情報数
	private	int			m_EnableBattleDataNum;
	// バトル情報データ
	private	RegulationBattleData[]	m_BattleData;
	// 各バトル情報が有効か否か
	private	bool[]		m_EnableBattleData;

	// 開催中のシリーズイベントID
	private	int			m_OpenSeriesEventID;
	// 開催中のシリーズイベント回数
	private	int			m_OpenSeriesEventCategory;
	// 開催中のシリーズイベントバトルグループID
	private	int			m_OpenSeriesEventGroupID;

	// レギュレーションバトル専用パーツデータ数
	private	int					m_PartsDataNum;			// 数
	/// <summary>
	/// Holds m_PartsDataNum elements when that count is at least 1 and stays null otherwise; every
	/// parts loop is bounded by the count, not by the array.
	/// </summary>
	private	SpecialPartsData[]	m_PartsData;			// データ配列

	// サブレギュレーション
	private	SubRegulationData	m_SubRegulationData;

	// サブレギュレーション
	public class SubRegulationData
	{
		public	bool	m_Enable;		// 有効か
		public	int		m_TextureID;	// テクスチャID
		public	eSubType	m_Type;		// 種別
		public	DateTime	m_StartTime;// 開始時間
		public	DateTime	m_EndTime;	// 終了時間

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SubRegulationData()
		{
			// These defaults remain when the SubRegulation key is missing or no button entry is in
			// range, except that the start and end times may already hold dates parsed from
			// skipped entries.
			m_Enable = false;
			m_TextureID = -1;
			m_Type = eSubType.NULL;
			m_StartTime = new DateTime();
			m_EndTime = new DateTime();
		}
	}

	// レギュレーションバトルの初期化処理
	public override void Init()
	{
		m_Initialize = false;
		m_LoadState = 0;
		m_LoadText = string.Empty;

		m_BattleDataNum = 0;
		m_EnableBattleDataNum = 0;
		m_BattleData = null;
		m_EnableBattleData = null;

		m_OpenSeriesEventID = 0;
		m_OpenSeriesEventCategory = 0;
		m_OpenSeriesEventGroupID = 0;

		m_PartsDataNum = 0;
		m_PartsData = null;

		m_SubRegulationData = null;
	}

	// Jsonの読み込み
	public bool LoadJson()
	{
		// Once text has arrived this returns true on every later call without a new request, even
		// after AnalyzeJson has cleared m_LoadText.
		if(m_LoadState >= 2) return true;

		if(m_Initialize) return true;

		if( m_LoadState == 0 ){
			string url = NetworkUtility.SP_PROW_RESOURCE_URL + "Text/regulation_battle_param.txt";
			// Appends the current time to the minute, so requests made in different minutes carry
			// different query strings; a request at 14:05 gets a twelve-digit suffix ending in
			// 1405.
			url = url + "?" + DateTime.Now.ToString("yyyyMMddHHmm");
			MonoSingleton<NetworkUtility>.instance.FileRead(url);
			m_LoadState = 1;
		}
		else if(MonoSingleton<NetworkUtility>.instance.IsReadFile() == true ){
			// Reached in state 1 only once the read has finished; while it is still running,
			// control falls through to return false so the caller keeps polling.
			if(MonoSingleton<NetworkUtility>.instance.IsSuccess() == true ){
				m_LoadText = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
				m_LoadState = 2;
				return true;
			}
			else{
				// On failure the state stays 1; when ErrorWait returns true the same file is
				// requested again with a fresh time suffix and polling goes on.
				if(MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null) == true) 
				{
					string url = NetworkUtility.SP_PROW_RESOURCE_URL + "Text/regulation_battle_param.txt";
					url = url + "?" + DateTime.Now.ToString("yyyyMMddHHmm");
					MonoSingleton<NetworkUtility>.instance.FileRead(url);
				}
			}
		}

		return false;
	}

	// Jsonの解析
	public bool AnalyzeJson()
	{
		if(m_Initialize) return true;

		// Empty text means LoadJson has not delivered yet or an earlier analysis already cleared
		// it, so a second call after a failed analysis returns false here.
		if(m_LoadText == null || m_LoadText == string.Empty) return false;

		JsonData json = JsonMapper.ToObject(m_LoadText);

		bool ret = true;

		string key;

		// バトル情報
		key = "RegulationBattle";
		if(MenuCommon.IsJsonDataContainsKey(json, key) == true)
		{
			m_BattleDataNum = json[key].Count;
			// Every parsed battle entry starts enabled until SetOpenSeriesEventID filters them; an
			// empty array leaves the count at 0 and both arrays null.
			m_EnableBattleDataNum = m_BattleDataNum;
			if( m_BattleDataNum >= 1 )
			{
				// データ格納領域を確保
				m_BattleData = new RegulationBattleData[m_BattleDataNum];
				// 各データ取得
				for(int i = 0; i < m_BattleDataNum; i++)
				{
					m_BattleData[i] = new RegulationBattleData();
					m_BattleData[i].AnalyzeJson(json[key][i]);
				}
				// 使用フラグを立てる
				m_EnableBattleData = new bool[m_BattleDataNum];
				for(int i = 0; i < m_BattleDataNum; i++)
				{
					m_EnableBattleData[i] = true;
				}
			}
		}
		else
		{
			// A missing RegulationBattle key makes the whole analysis report failure, yet the
			// Parts and SubRegulation sections are still parsed.
			ret = false;
		}

		// 専用パーツ情報
		key = "Parts";
		if(MenuCommon.IsJsonDataContainsKey(json, key) == true)
		{
			m_PartsDataNum = json[key].Count;
			if( m_PartsDataNum >= 1 )
			{
				// データ格納領域を確保
				m_PartsData = new SpecialPartsData[m_PartsDataNum];
				// 各データ取得
				for(int i = 0; i < m_PartsDataNum; i++)
				{
					m_PartsData[i] = new SpecialPartsData();
					m_PartsData[i].AnalyzeJson(json[key][i]);
				}
			}
		}
		else
		{
			ret = false;
		}

		// サブレギュレーション
		key = "SubRegulation";
		// Created on every analysis that gets this far, so GetSubRegulationData returns an object
		// afterward even when the SubRegulation key is absent.
		m_SubRegulationData = new SubRegulationData();
		if(MenuCommon.IsJsonDataContainsKey(json, key) == true)
		{
			string key2, key3;
			DateTime nowDate = DateTime.Now;

			// サブレギュレーションボタン
			key2 = "Button";
			if(MenuCommon.IsJsonDataContainsKey(json[key], key2) == true)
			{
				int num = json[key][key2].Count;
				// Entries are scanned in order and the first whose range contains the current time
				// wins; entries lacking START_DATE or END_DATE are skipped.
				for(int i = 0; i < num; i++)
				{
					string str;

					// 期間中でないなら次へ
					key3 = "START_DATE";
					if(MenuCommon.IsJsonDataContainsKey(json[key][key2][i], key3) == false) continue;
					str = (string)json[key][key2][i][key3];
					m_SubRegulationData.m_StartTime = DateTime.Parse(str);
					// Each date is written into the shared object before its check, so a skipped
					// entry leaves its dates behind.
					if(nowDate < m_SubRegulationData.m_StartTime) continue;

					key3 = "END_DATE";
					if(MenuCommon.IsJsonDataContainsKey(json[key][key2][i], key3) == false) continue;
					str = (string)json[key][key2][i][key3];
					m_SubRegulationData.m_EndTime = DateTime.Parse(str);
					// Both bounds are inclusive: with now at 12:00, an entry from 10:00 to 12:00
					// is used, while one ending at 11:00 is skipped here.
					if(m_SubRegulationData.m_EndTime < nowDate) continue;

					// 有効にする
					m_SubRegulationData.m_Enable = true;

					// テクスチャID
					key3 = "TEXTURE_ID";
					if(MenuCommon.IsJsonDataContainsKey(json[key][key2][i], key3) == true){
						m_SubRegulationData.m_TextureID = (int)json[key][key2][i][key3];
					}

					// 種別
					key3 = "TYPE";
					if(MenuCommon.IsJsonDataContainsKey(json[key][key2][i], key3) == true){
						m_SubRegulationData.m_Type = (eSubType)(int)json[key][key2][i][key3];
					}
					// Later overlapping entries are ignored once one is in range.
					break;
				}
			}
		}

		// The text is dropped whether or not parsing succeeded; since m_LoadState stays 2, only
		// Init lets LoadJson fetch again.
		m_LoadText = string.Empty;

		m_Initialize = ret;

		return ret;
	}

	// 初期化済みか
	public bool IsInitialize()
	{
		return m_Initialize;
	}


	// 有効なレギュレーション数
	public int GetRegulationBattleDataNum()
	{
		return m_EnableBattleDataNum;
	}
	// レギュレーションを表示しているときのみ存在、Index指定
	public RegulationBattleData GetRegulationBattleData(int index = 0)
	{
		// The index ranges over all parsed entries, not only enabled ones, so after filtering the
		// valid indices are not simply 0 up to GetRegulationBattleDataNum() - 1; disabled entries
		// give null.
		if( index < 0 || m_BattleDataNum <= index ) return null;

		// 有効化されていないなら返さない
		if( !m_EnableBattleData[index] ) return null;

		return m_BattleData[index];
	}

	// 利用可能なバトル情報か
	public bool GetEnableBattleData(int index = 0)
	{
		if( index < 0 || m_BattleDataNum <= index ) return false;

		return m_EnableBattleData[index];
	}

	// 必要パーツのみIDが一致したら返す
	public bool IsContainConditionParts(int parts)
	{
		// Same pattern as the following searches: only enabled battle entries are asked, and the
		// first match returns true.
		for(int i = 0; i < m_BattleDataNum; i++)
		{
			// 有効なイベント内のみ
			if( m_EnableBattleData[i] )
			{
				bool isMatch = m_BattleData[i].IsContainConditionParts(parts);
				if(isMatch) return true;
			}
		}

		return false;
	}
	// 必要スキルのみIDが一致したら返す
	public bool IsContainConditionSkill(int skill)
	{
		for(int i = 0; i < m_BattleDataNum; i++)
		{
			// 有効なイベント内のみ
			if( m_EnableBattleData[i] )
			{
				bool isMatch = m_BattleData[i].IsContainConditionSkill(skill);
				if(isMatch) return true;
			}
		}

		return false;
	}
	// 必要表情のみIDが一致したら返す
	public bool IsContainConditionPerformance(int performance)
	{
		for(int i = 0; i < m_BattleDataNum; i++)
		{
			// 有効なイベント内のみ
			if( m_EnableBattleData[i] )
			{
				bool isMatch = m_BattleData[i].IsContainConditionPerformance(performance);
				if(isMatch) return true;
			}
		}

		return false;
	}
	// 必要ボイスのみIDが一致したら返す
	public bool IsContainConditionVoice(int voice)
	{
		for(int i = 0; i < m_BattleDataNum; i++)
		{
			// 有効なイベント内のみ
			if( m_EnableBattleData[i] )
			{
				bool isMatch = m_BattleData[i].IsContainConditionVoice(voice);
				if(isMatch) return true;
			}
		}

		return false;
	}

	// パーツを持っているか
	public bool IsExistConditionParts( BattleConst.eEditPartsCategory category )
	{
		for(int i = 0; i < m_BattleDataNum; i++)
		{
			// 有効なイベント内のみ
			if( m_EnableBattleData[i] )
			{
				bool isExist = m_BattleData[i].IsExistConditionParts(category);
				if(isExist) return true;
			}
		}

		return false;
	}


	// 開催中のシリーズイベントIDをセットし、それのみ有効化する
	public void SetOpenSeriesEventID(int id, int category, int groupID)
	{
		m_OpenSeriesEventID = id;
		m_OpenSeriesEventCategory = category;
		m_OpenSeriesEventGroupID = groupID;

		// The enabled count is rebuilt from zero; entries with EventID 5, 7, 5 and id 5 leave
		// flags true, false, true and a count of 2. Category and group ID are only stored for the
		// getters below.
		m_EnableBattleDataNum = 0;

		for(int i = 0; i < m_BattleDataNum; i++)
		{
			if(m_BattleData[i].EventID == id)
			{
				m_EnableBattleData[i] = true;
				m_EnableBattleDataNum++;
			}
			else
			{
				m_EnableBattleData[i] = false;
			}
		}
	}

	// 開催中のシリーズイベント情報を取得
	public int GetOpenSeriesEventID()
	{
		return m_OpenSeriesEventID;
	}
	public int GetOpenSeriesEventCategory()
	{
		return m_OpenSeriesEventCategory;
	}
	public int GetOpenSeriesEventGroupID()
	{
		return m_OpenSeriesEventGroupID;
	}

	// 専用パーツ数取得
	public int GetPartsDataNum()
	{
		return m_PartsDataNum;
	}
	// 専用パーツデータ配列取得
	public SpecialPartsData[] GetPartsData()
	{
		return m_PartsData;
	}

	// 今日が出現期間内の専用パーツとする
	public void CheckEnableTodaySpecialParts(DateTime date)
	{
		// Each entry sets its own m_EnableDate from the date, which the lookups below use as their
		// first filter.
		for(int i = 0; i < m_PartsDataNum; i++){
			m_PartsData[i].CheckEnableToday(date);
		}
	}

	// 指定の専用パーツのデータを取得
	public SpecialPartsData GetSpecialPartsData(MenuServerDataMan.eItemKind itemKind, int itemID)
	{
		for(int i = 0; i < m_PartsDataNum; i++)
		{
			if(!m_PartsData[i].m_EnableDate) continue;

			if(m_PartsData[i].m_ItemKind != itemKind) continue;

			// ItemIDじゃなくItemIDListに設定されているかチェック
			if( m_PartsData[i].m_ItemID <= 0 )
			{
				// An entry whose m_ItemID is 0 or less is matched through its ID list instead, and
				// a miss there moves on without comparing m_ItemID.
				for(int j = 0; j < m_PartsData[i].m_ItemIDListNum; j++)
				{
					if( m_PartsData[i].m_ItemIDList[j] == itemID ) return m_PartsData[i];
				}

				continue;
			}
			else
			{
				if(m_PartsData[i].m_ItemID != itemID) continue;
			}

			return m_PartsData[i];
		}

		return null;
	}

	// サブレギュレーションのデータを取得
	public SubRegulationData GetSubRegulationData()
	{
		return m_SubRegulationData;
	}

	// 指定の専用パーツのデータを取得（合成式）
	public SpecialPartsData GetSpecialPartsDataMulti(int[] parts, int partsNum, int skill1, int skill2, int skill3, int performance, int voice)
	{
		// Returns the first date-enabled entry whose every condition holds for the given loadout;
		// an entry with zero conditions matches at once.
		for(int i = 0; i < m_PartsDataNum; i++)
		{
			if(!m_PartsData[i].m_EnableDate) continue;

			SpecialPartsData.ConditionData condition = m_PartsData[i].m_ConditionData;
			if(condition == null) continue;

			bool isCon = true;
			for(int j = 0; j < condition.m_ConditionDataNum; j++)
			{
				bool isMatch = false;
				// Kinds without a case leave isMatch false and reject the entry, while MONEY,
				// GOLD, CONSUME_ITEM and TRIVIA always pass.
				switch(condition.m_ItemKind[j])
				{
					case MenuServerDataMan.eItemKind.MONEY:
					{
						// 未実装
						isMatch = true;
						break;
					}
					case MenuServerDataMan.eItemKind.GOLD:
					{
						// 未実装
						isMatch = true;
						break;
					}
					case MenuServerDataMan.eItemKind.CONSUME_ITEM:
					{
						// 未実装
						isMatch = true;
						break;
					}
					case MenuServerDataMan.eItemKind.EDIT_PARTS:
					{
						// A category of 0 or more matches when any equipped part, looked up by ID,
						// has that category, with IDs below 1 treated as empty slots; otherwise
						// the listed IDs are compared with the equipped IDs directly.
						bool is_ok = false;

						// カテゴリ指定
						if( condition.m_ItemCategory[j] >= 0 )
						{
							for(int n = 0; n < partsNum; n++){
								EditPartsData parts_data = (parts[n] >= 1)? EditPartsInfo.instance.GetData(parts[n]):null;
								if( parts_data != null ){
									if( condition.m_ItemCategory[j] == parts_data.Category ){
										is_ok = true;
										break;
									}
								}
							}
						}
						else
						{
							// 指定のパーツを装備しているか
							for(int k = 0; k < condition.m_ItemNum[j]; k++)
							{
								// The break leaves only this inner loop; later listed IDs are
								// still checked, but is_ok cannot return to false.
								for(int n = 0; n < partsNum; n++)
								{
									if(condition.m_ItemID[j][k] == parts[n])
									{
										is_ok = true;
										break;
									}
								}
							}
						}

						// 持っているならtrue
						if(condition.m_ItemSet[j]){
							// m_ItemSet true requires a hit and false requires none; a condition
							// listing part 30 with the flag off, checked against parts 30 and 41,
							// finds a hit and rejects the entry.
							isMatch = (is_ok) ? true : false;
						}
						else{
							isMatch = (!is_ok) ? true : false;
						}

						break;
					}
					case MenuServerDataMan.eItemKind.TECHNIC:
					{
						// スキル指定なしならOK
						if(condition.m_ItemNum[j] <= 0){
							isMatch = true;
						}
						else{
							// 指定のスキルを装備しているか
							int cnt = 0;
							for(int k = 0; k < condition.m_ItemNum[j]; k++)
							{
								// cnt counts listed IDs found among the three skills, so a listed
								// ID equal to two skill arguments still adds only one.
								if(condition.m_ItemID[j][k] == skill1 ||
									condition.m_ItemID[j][k] == skill2 ||
									condition.m_ItemID[j][k] == skill3)
								{
									cnt++;
								}
							}
							// 持っているならtrue
							if(condition.m_ItemSet[j]){
								// With the flag set, this passes only when every listed ID, up to
								// three, matches one of the three equipped skills; e.g. listing
								// 10, 11, 12 with skills 10, 11, 12 gives cnt 3 and matches.
								isMatch = (cnt >= Math.Min(3, condition.m_ItemNum[j])) ? true : false;
							}else{
								// With the flag off, any listed skill being equipped rejects the
								// entry.
								isMatch = (cnt <= 0) ? true : false;
							}
						}

						break;
					}
					case MenuServerDataMan.eItemKind.PERFORMANCE:
					{
						// 表情指定なしならOK
						if(condition.m_ItemNum[j] <= 0){
							isMatch = true;
						}
						else{
							// 指定の専用表情が設定されているか
							bool is_ok = false;
							// With no IDs listed the condition passes whatever m_ItemSet says;
							// otherwise it works like the parts ID check against the single
							// performance ID, and the voice case below does the same.
							for(int k = 0; k < condition.m_ItemNum[j]; k++)
							{
								if(condition.m_ItemID[j][k] == performance)
								{
									is_ok = true;
									break;
								}
							}

							// 持っているならtrue
							if(condition.m_ItemSet[j]){
								isMatch = (is_ok) ? true : false;
							}else{
								isMatch = (!is_ok) ? true : false;
							}
						}

						break;
					}
					case MenuServerDataMan.eItemKind.VOICE:
					{
						// ボイス指定なしならOK
						if(condition.m_ItemNum[j] <= 0){
							isMatch = true;
						}
						else{
							// 指定の専用ボイスが設定されているか
							bool is_ok = false;
							for(int k = 0; k < condition.m_ItemNum[j]; k++)
							{
								if(condition.m_ItemID[j][k] == voice)
								{
									is_ok = true;
									break;
								}
							}

							// 持っているならtrue
							if(condition.m_ItemSet[j]){
								isMatch = (is_ok) ? true : false;
							}else{
								isMatch = (!is_ok) ? true : false;
							}
						}

						break;
					}
					case MenuServerDataMan.eItemKind.TRIVIA:
					{
						// 未実装
						isMatch = true;
						break;
					}
				}

				// One failed condition ends the scan of this entry's conditions.
				if(!isMatch){
					isCon = false;
					break;
				}
			}

			// 条件を100%満たす場合
			if(isCon)
			{
				return m_PartsData[i];
			}
		}

		return null;
	}

	// コンボIDから専用パーツのデータを取得
	public SpecialPartsData GetSpecialPartsDataMulti(int comboID)
	{
		// Condition data is also required, so an entry with this combo ID but no conditions is
		// never returned.
		for(int i = 0; i < m_PartsDataNum; i++)
		{
			if(!m_PartsData[i].m_EnableDate) continue;

			SpecialPartsData.ConditionData condition = m_PartsData[i].m_ConditionData;
			if(condition == null) continue;

			if(m_PartsData[i].m_ComboID != comboID) continue;

			return m_PartsData[i];
		}

		return null;
	}

	// 指定のスキルが持つコンボ最大倍率を検索、なければ0
	public int GetSkillComboMaxUp(int skill)
	{
		int ret = 0;

		// Keeps the largest m_SkillAttack among enabled entries with conditions whose skill list
		// holds the skill; two such entries with 20 and 35 give 35, and since ret starts at 0,
		// values of 0 or less give 0.
		for(int i = 0; i < m_PartsDataNum; i++)
		{
			if(!m_PartsData[i].m_EnableDate) continue;

			SpecialPartsData.ConditionData condition = m_PartsData[i].m_ConditionData;
			if(condition == null) continue;

			// スキル倍率がある場合のみ
			for(int j = 0; j < m_PartsData[i].m_UpData.m_SkillNum; j++)
			{
				if( skill == m_PartsData[i].m_UpData.m_SkillID[j] )
				{
					// Stops scanning this entry's list after raising the result; when the value
					// does not exceed ret the rest of the list is compared without effect.
					if(ret < m_PartsData[i].m_UpData.m_SkillAttack)
					{
						ret = m_PartsData[i].m_UpData.m_SkillAttack;
						break;
					}
				}
			}
		}

		return ret;
	}

	// 指定のItemIDが条件に含まれるComboIDを配列で返す
	public int[] GetSpecialPartsDataIDListForItemID(MenuServerDataMan.eItemKind itemKind, int itemID)
	{
		// Starts at the entry count and grows when needed, since the same item listed under
		// several conditions of one entry adds its combo ID again.
		int[] list = new int[m_PartsDataNum];
		int curNum = 0;

		for(int i = 0; i < m_PartsDataNum; i++){
			list[i] = 0;
		}

		for(int i = 0; i < m_PartsDataNum; i++)
		{
			if(!m_PartsData[i].m_EnableDate) continue;

			SpecialPartsData.ConditionData condition = m_PartsData[i].m_ConditionData;
			if(condition == null) continue;

			for(int j = 0; j < condition.m_ConditionDataNum; j++)
			{
				if(itemKind == condition.m_ItemKind[j])
				{
					int num = condition.m_ItemNum[j];
					for(int k = 0; k < num; k++)
					{
						if(itemID == condition.m_ItemID[j][k])
						{
							// Doubling plus one lets the array grow even from length 0; length 4
							// becomes 9.
							if(curNum >= list.Length) Array.Resize(ref list, list.Length * 2 + 1);
							list[curNum] = m_PartsData[i].m_ComboID;
							curNum++;
						}
					}
				}
			}
		}

		// Returns null, not an empty array, when no condition lists the item, and a combo ID can
		// appear more than once.
		int[] ret = null;

		if(curNum >= 1)
		{
			ret = new int[curNum];
			for(int i = 0; i < curNum; i++){
				ret[i] = list[i];
			}
		}

		return ret;
	}

	// 指定のItemIDが条件に含まれるかどうか
	public SpecialPartsData GetSpecialPartsDataItemID(MenuServerDataMan.eItemKind itemKind, int itemID)
	{
		// Returns the first enabled entry with conditions in which any condition of this kind
		// lists the ID, ignoring m_ItemSet, so an item a condition forbids still matches.
		for(int i = 0; i < m_PartsDataNum; i++)
		{
			if(!m_PartsData[i].m_EnableDate) continue;

			SpecialPartsData.ConditionData condition = m_PartsData[i].m_ConditionData;
			if(condition == null) continue;

			for(int j = 0; j < condition.m_ConditionDataNum; j++)
			{
				if(itemKind == condition.m_ItemKind[j])
				{
					int num = condition.m_ItemNum[j];
					for(int k = 0; k < num; k++)
					{
						if(itemID == condition.m_ItemID[j][k])
						{
							return m_PartsData[i];
						}
					}
				}
			}
		}

		return null;
	}

	// 指定のItemIDが条件に含まれる場合のマークを取得
	// 0 なしor不明
	public int GetCompMarkNo(MenuServerDataMan.eItemKind itemKind, int itemID)
	{
		// Takes the mark of the first entry found by GetSpecialPartsDataItemID, or 0 when none
		// exists.
		SpecialPartsData specialPartsData = GetSpecialPartsDataItemID(itemKind, itemID);
		if(specialPartsData != null){
			return specialPartsData.m_MarkNo;
		}

		return 0;
	}

	/// <summary>
	/// Same lookup as GetCompMarkNo, returning the icon ID instead, with 0 when no entry matches.
	/// </summary>
	public int GetCompIconID(MenuServerDataMan.eItemKind itemKind, int itemID)
	{
		SpecialPartsData specialPartsData = GetSpecialPartsDataItemID(itemKind, itemID);
		if(specialPartsData != null)
		{
			return specialPartsData.m_IconID;
		}

		return 0;
	}


	// サブレギュレーション種別
	public enum eSubType
	{
		/// <summary>
		/// Values read from the TYPE key are cast without a range check, so a number outside these
		/// members is stored as it is.
		/// </summary>
		BANNER = 0,			// バナー
		JUMP_MAP,			// マップにジャンプ
		JUMP_ONLINE,		// オンラインにジャンプ
		JUMP_GACHA,			// ガチャにジャンプ

		MAX,
		/// <summary>
		/// The default set by the SubRegulationData constructor, kept when no TYPE was read.
		/// </summary>
		NULL = -1,
	}
}
