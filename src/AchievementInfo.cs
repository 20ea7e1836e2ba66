/*
 * Holds the achievement master table as a singleton. SetInfoData parses a JSON text once into an
 * id-keyed dictionary and counts tagged and untagged entries. ListSort then splits that dictionary
 * into four lists, by tag flag and by whether the category is LEVEL_UP. The list getters index
 * those lists, so ListSort must run after SetInfoData, and again whenever the lists should be
 * rebuilt. Init empties the lists and clears the once-only flag, so a later SetInfoData call can
 * reload the table, and GetBonusData decodes each entry's rewards from whichever item key the JSON
 * object carries.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


/// <summary>
/// 実績インフォメーションクラス.
/// </summary>
public class AchievementInfo : MonoSingleton<AchievementInfo> {
    /// <summary>
    /// Every parsed achievement, keyed by its id. It is null until SetInfoData runs, so GetData and
    /// ListSort need that call first.
    /// </summary>
    private Dictionary<int, AchievementInfoData> m_AchievementInfoData;
    private List<AchievementInfoData> m_AchievementDataList;        //!< 実績データリスト通常.
    private List<AchievementInfoData> m_AchievementLvDataList;      //!< 実績データリスト通常レベル.

    private List<AchievementInfoData> m_AchievementTagDataList;     //!< 実績データリストタグ付き.
    private List<AchievementInfoData> m_AchievementTagLvDataList;   //!< 実績データリストタグ付きレベル.

    /// <summary>
    /// Set at the end of SetInfoData; while true, further SetInfoData calls return without parsing.
    /// </summary>
    private bool m_InitFlag;    //!< 初期化が行われたか.

    /// <summary>
    /// Counts of untagged and tagged entries across all categories, taken at parse time. Unlike the
    /// list counts, they are not split further by LEVEL_UP.
    /// </summary>
    private int m_SingleAchievementNum;
    private int m_TagAchievementNum;

    /// <summary>
    /// 初期化.
    /// </summary>
    public override void Init() {
        m_AchievementInfoData =  null;
        m_AchievementDataList     = new List<AchievementInfoData>();
        m_AchievementLvDataList   = new List<AchievementInfoData>();
        m_AchievementTagDataList  = new List<AchievementInfoData>();
        m_AchievementTagLvDataList= new List<AchievementInfoData>();
        m_InitFlag = false;
        m_SingleAchievementNum = 0;
        m_TagAchievementNum = 0;
    }

    /// <summary>
    /// 指定した実績データを返す
    /// </summary>
    /// <param name="achiId">Achi identifier.</param>
    public AchievementInfoData GetData(int achiId)  {
        // Dictionary indexer: an id that was not parsed throws KeyNotFoundException rather than
        // returning null.
        return m_AchievementInfoData[achiId];
    }

    /// <summary>
    /// Sets the info data.
    /// </summary>
    /// <param name="text">Text.</param>
    public void SetInfoData(string text) {
        // Once loaded, later texts are ignored until Init clears the flag.
        if (m_InitFlag)  {
            return ;
        }
        // Expects an object whose "Achievement" member is an array. Each element must hold id,
        // is_tag, title, sort_by, category, value, value2 and a bonus array, and the explicit
        // casts fail if a field is missing or has another JSON type.
        JsonData jsonData = JsonMapper.ToObject(text);   

        int num = jsonData["Achievement"].Count;
        m_SingleAchievementNum = 0;
        m_TagAchievementNum = 0;
        // A new dictionary replaces any earlier one and the counters restart at zero, so both
        // describe only this text.
        m_AchievementInfoData = new Dictionary<int, AchievementInfoData>(num);
        for( int i = 0; i < num; i++ )  {
            AchievementInfoData data = new  AchievementInfoData();
            int id = (int)jsonData["Achievement"][i]["id"];
            int tag = (int)jsonData["Achievement"][i]["is_tag"];

			data.Id = id;
            data.Title = (string)jsonData["Achievement"][i]["title"];
			data.SortBy = (int)jsonData["Achievement"][i]["sort_by"];
            data.Category = (int)jsonData["Achievement"][i]["category"];
            data.Value = (int)jsonData["Achievement"][i]["value"];
            // Any non-zero is_tag counts as tagged; for example 2 gives true.
            data.TagFlag = tag == 0 ? false : true;
            data.Value2 = (int)jsonData["Achievement"][i]["value2"];

            // BonusNum mirrors the array length so callers can loop over Bonus; an empty bonus
            // array gives 0 and an empty Bonus array.
            data.BonusNum = jsonData["Achievement"][i]["bonus"].Count;
            data.Bonus = new AchievementInfoData.BonusData[data.BonusNum];
            for( int j = 0; j < data.BonusNum; j++ )    {
                data.Bonus[j] =  GetBonusData( jsonData["Achievement"][i]["bonus"][j] );
            }
            if( data.TagFlag )  {
                m_TagAchievementNum++;
            } else {
                m_SingleAchievementNum++;
            }
            // Assigning through the indexer means a repeated id replaces the earlier entry, while
            // the counters above have already counted both.
            m_AchievementInfoData[id] = data;
        }
        m_InitFlag = true;
    }

    /// <summary>
    /// リストの生成
    /// </summary>
    public void ListSort()  {
        // Clearing first lets ListSort be called repeatedly without duplicating entries.
        m_AchievementDataList.Clear();
        m_AchievementLvDataList.Clear();
        m_AchievementTagDataList.Clear();
        m_AchievementTagLvDataList.Clear();

        // Walks the dictionary, so SetInfoData must have run; a null dictionary here throws.
        foreach ( KeyValuePair<int, AchievementInfoData> pair in m_AchievementInfoData )    {
            AchievementInfoData data = pair.Value;
            // Routes each entry into one of four buckets: for example, a tagged LEVEL_UP entry
            // goes to the tagged level list and an untagged STAGE_CLEAR entry goes to the plain
            // list.
            if( data.Category != (int)AchievementInfoData.eCategory.LEVEL_UP )  {
               if( data.TagFlag ) {
                   m_AchievementTagDataList.Add( data );
               } else {
                   m_AchievementDataList.Add( data );
               }
            } else {
                if( data.TagFlag ) {
                    m_AchievementTagLvDataList.Add( data );
                } else {
                    m_AchievementLvDataList.Add( data );
                }
            }   
        }
        // Only the two non-level lists are ordered by ascending SortBy; the level lists keep
        // dictionary enumeration order.
        m_AchievementDataList.Sort(
            (AchievementInfoData x, AchievementInfoData y) => {
                return x.SortBy - y.SortBy;
            }
        );

        m_AchievementTagDataList.Sort(
            (AchievementInfoData x, AchievementInfoData y) => {
                return x.SortBy - y.SortBy;
            }
        );
    }

    // 通常

    /// <summary>
    /// 実績リスト数の取得
    /// </summary>
    /// <returns>The list data max.</returns>
    public int GetListDataMax() {
        return m_AchievementDataList.Count;
    }

    /// <summary>
    /// 実績リスト数(タグ)の取得
    /// </summary>
    /// <returns>The tag list data max.</returns>
    public int GetTagListDataMax()  {
        return m_AchievementTagDataList.Count;
    }

    /// <summary>
    /// 実績リスト数(全て)の取得
    /// </summary>
    /// <returns>The total list data max.</returns>
    public int GetTotalListDataMax()    {
        // Combined length matching GetTotalListData, which treats the plain list followed by the
        // tagged list as one sequence.
        int dataMax =  m_AchievementDataList.Count + m_AchievementTagDataList.Count;
        return dataMax;
    }

    /// <summary>
    /// 実績通常数(タグなし)の取得.
    /// </summary>
    /// <returns>The single data max.</returns>
    public int GetSingleDataMax()   {
        // Unlike GetListDataMax, this includes LEVEL_UP entries, because it comes from the
        // parse-time counter.
        return m_SingleAchievementNum;
    }

    /// <summary>
    /// 実績数(タグあり)の取得
    /// </summary>
    /// <returns>The tag data max.</returns>
    public int GetTagDataMax()   {
        return m_TagAchievementNum;
    }

    /// <summary>
    /// 実績データの取得
    /// </summary>
    /// <returns>The list data.</returns>
    /// <param name="index">Index.</param>
    public AchievementInfoData GetListData(int index) {
        // Index must be below GetListDataMax; an index out of range throws
        // ArgumentOutOfRangeException.
        return m_AchievementDataList[index];
    }

    /// <summary>
    /// 実績データ(タグ付き)の取得
    /// </summary>
    /// <returns>The tag list data.</returns>
    /// <param name="index">Index.</param>
    public AchievementInfoData GetTagListData(int index)    {
        return m_AchievementTagDataList[index];
    }

    /// <summary>
    /// 実績データ(全て)の取得
    /// </summary>
    /// <returns>The total list data.</returns>
    /// <param name="index">Index.</param>
    public AchievementInfoData GetTotalListData(int index)  {
        // Indexes the plain list followed by the tagged list. With 5 plain and 3 tagged entries,
        // index 6 returns tagged entry 1, and index 8 or more returns null.
        if( index < m_AchievementDataList.Count ) {
            return m_AchievementDataList[index];
        } else {
            index -= m_AchievementDataList.Count;
            if( index < m_AchievementTagDataList.Count )    {
                return m_AchievementTagDataList[index];
            } else {
                 index -= m_AchievementDataList.Count;
            }
        }
        return null;
    }

    // レベル系
    /// <summary>
    /// 実績リスト数(レベル系)の取得
    /// </summary>
    /// <returns>The list lv data max.</returns>
    public int GetListLvDataMax() {
        return m_AchievementLvDataList.Count;
    }

    /// <summary>
    /// 実績リスト数(レベル系・タグ付き)の取得
    /// </summary>
    /// <returns>レベル系数</returns>
    public int GetTagListLvDataMax()    {
        return m_AchievementTagLvDataList.Count;
    }

    /// <summary>
    /// 実績データの取得(レベル系)
    /// </summary>
    /// <returns>The list lv data.</returns>
    /// <param name="index">Index.</param>
    public AchievementInfoData GetListLvData(int index) {
        return m_AchievementLvDataList[index];
    }

    /// <summary>
    /// 実績データの取得(レベル系、タグあり)
    /// </summary>
    /// <returns>実績データ</returns>
    /// <param name="index">インデックス.</param>
    public AchievementInfoData GetTagListLvData(int index)  {
        return m_AchievementTagLvDataList[index];
    }

    /// <summary>
    /// 報酬ボーナスデータ.
    /// </summary>
    /// <returns>報酬ボーナス.</returns>
    private AchievementInfoData.BonusData GetBonusData( JsonData json ) {
        // A JSON object carrying none of the listed keys yields ItemKind MONEY, ItemId 0 and Value
        // 0. The "value" field is read first, so it must be present either way.
        AchievementInfoData.BonusData data = new AchievementInfoData.BonusData();

        int value = (int)json[ "value" ];

        // Keys are tested in this order and the first one found wins, so an object carrying two
        // item keys is read as the earlier kind.
        if( MenuCommon.IsJsonDataContainsKey( json, "ConsumeItem" ) ) {
            data.ItemId = (int)json["ConsumeItem"];
            data.ItemKind = AchievementInfoData.eItemKind.CONSUME_ITEM;
            data.Value =  value;
        } else if( MenuCommon.IsJsonDataContainsKey( json, "EditItem" ) ) {
            data.ItemId = (int)json["EditItem"];
            data.ItemKind = AchievementInfoData.eItemKind.EDIT_PARTS;
            data.Value = value;
        } else if( MenuCommon.IsJsonDataContainsKey( json, "Technic" ) ) {
            data.ItemId = (int)json["Technic"];
            data.ItemKind = AchievementInfoData.eItemKind.TECHNIC;
            data.Value = value;
        } else if( MenuCommon.IsJsonDataContainsKey( json, "Performance" ) ) {
            data.ItemId = (int)json["Performance"];
            data.ItemKind = AchievementInfoData.eItemKind.PERFORMANCE;
            data.Value = value;
        } else if( MenuCommon.IsJsonDataContainsKey( json, "Voice" ) ) {
            data.ItemId = (int)json["Voice"];
            data.ItemKind = AchievementInfoData.eItemKind.VOICE;
            data.Value = value;
        } else if( MenuCommon.IsJsonDataContainsKey( json, "Trivia" ) ) {
            data.ItemId = (int)json["Trivia"];
            data.ItemKind = AchievementInfoData.eItemKind.TRIVIA;
            data.Value = value;
        } else if( MenuCommon.IsJsonDataContainsKey( json, "NumberItem" ) ) {
            data.ItemId = (int)json["NumberItem"];
            // NumberItem id 2 maps to MONEY, and every other NumberItem id maps to GOLD.
            if( data.ItemId == 2 )  {   //ゴールドは2固定
                data.ItemKind = AchievementInfoData.eItemKind.MONEY;
            } else {
               data.ItemKind = AchievementInfoData.eItemKind.GOLD;
            }
            data.Value = value;
        }
        return data;
    }
}
