/*
 * Keeps the consumable-item master table and the player's owned counts as a singleton. SetInfoData
 * parses the item JSON once into an id-keyed dictionary, plus a list of the same objects sorted by
 * SortBy. SetUserInfoData, which does nothing before that, then writes owned counts into those
 * shared objects and sets the number of owned kinds. The Set and Add methods adjust that kind
 * count as counts cross between zero and positive. The GetHave methods walk the sorted list to
 * turn an index among owned items into an item id, and the icon helpers build a resource path from
 * an id and load it through GameDataMan.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


/// <summary>
/// 消費アイテム情報
/// </summary>
public class ConsumeItemInfo : MonoSingleton<ConsumeItemInfo> {
    /// <summary>
    /// Holds the same ConsumeItemData objects as the list below, so a HaveNum change made through
    /// either one is seen by both.
    /// </summary>
    private Dictionary<int, ConsumeItemData> m_ConsumeItemData;  //!< 消費アイテムデータ管理

    /// <summary>
    /// Sorted by SortBy in SetInfoData; every index-based getter and owned-item search walks this
    /// order.
    /// </summary>
    private List<ConsumeItemData> m_ConsumeItemDataList;  //!< 生成して配列の方に突っ込む　リスト作る時便利　ソート

    private bool m_InitFlag;    //!< 初期化が行われたか

    /// <summary>
    /// Set by SetUserInfoData from the entries whose value is above zero, then moved up or down by
    /// the Set and Add methods when a count crosses zero.
    /// </summary>
    private int m_HaveKindNum;  //!< 所持アイテム種類数

    /// <summary>
    /// 初期化.
    /// </summary>
    public override void Init() {
        m_ConsumeItemData =  null;
        m_ConsumeItemDataList = new List<ConsumeItemData>();
        m_InitFlag = false;
        m_HaveKindNum = 0;
    }

    /// <summary>
    /// Sets the info data.
    /// </summary>
    /// <param name="text">Text.</param>
    public void SetInfoData(string text) {
        // Guards against a second parse; Init clears the flag and the list so a reload starts
        // empty.
        if (m_InitFlag)  {
            return ;
        }
        // Each "ConsumeItem" element must carry id, name, description, sale_price, sort_by,
        // is_sale, is_only_one, use_partner, once_num and an effect array; the casts fail on
        // missing fields or other JSON types.
        JsonData jsonData = JsonMapper.ToObject(text);   

        int num = jsonData["ConsumeItem"].Count;
        m_ConsumeItemData = new Dictionary<int, ConsumeItemData>(num);
        for( int i = 0; i < num; i++ )
        {
            ConsumeItemData data = new  ConsumeItemData();
            int id = (int)jsonData["ConsumeItem"][i]["id"];
            data.ID = id;
            data.Name = (string)jsonData["ConsumeItem"][i]["name"];
            data.Description = (string)jsonData["ConsumeItem"][i]["description"];
            data.SalePrice = (int)jsonData["ConsumeItem"][i]["sale_price"];
            data.SortBy = (int)jsonData["ConsumeItem"][i]["sort_by"];

            data.IsSale = (bool)jsonData["ConsumeItem"][i]["is_sale"];
            data.IsOnlyOne = (bool)jsonData["ConsumeItem"][i]["is_only_one"];
            data.UsePartner = (int)jsonData["ConsumeItem"][i]["use_partner"];
            data.OnceNum = (int)jsonData["ConsumeItem"][i]["once_num"];

            // IsUseMulti starts true and each effect may overwrite it, so the last effect that
            // sets it decides. RECOVER_ACTION_POINT then TAG_BONUS_SELECT leaves it true, the
            // reverse order leaves it false, and GROW effects leave it unchanged.
            data.IsUseMulti = true;
            // With several effects, stat effects fill their own fields. ItemEffect keeps the last
            // effect that reaches the TAG_BONUS_SELECT or default branch, and Value keeps the
            // value of the last effect in the array.
            data.EffectNum = jsonData["ConsumeItem"][i]["effect"].Count;
            for( int j = 0; j < data.EffectNum; j++ ) {
                ConsumeItemData.eItemEffect category = (ConsumeItemData.eItemEffect)(int)jsonData["ConsumeItem"][i]["effect"][j]["category"];
                int value = (int)jsonData["ConsumeItem"][i]["effect"][j]["value"];
                switch( category ) {
                case ConsumeItemData.eItemEffect.RECOVER_ACTION_POINT:
                    data.RecoverActionPoint = value;
                    data.IsUseMulti = false;
                    break;
                case ConsumeItemData.eItemEffect.GROW_STAMINA:
                    data.GrowStamina = value;
                    break;
                case ConsumeItemData.eItemEffect.GROW_GUTS:
                    data.GrowGuts = value;
                    break;
                case ConsumeItemData.eItemEffect.RECOVER_CONDITION:
                    data.RecoverCondition = value;
                    data.IsUseMulti = false;
                    break;
                case ConsumeItemData.eItemEffect.GROW_HP_NECK:
                    data.GrowHpNeck = value;
                    break;
                case ConsumeItemData.eItemEffect.GROW_HP_ARM:
                    data.GrowHpArm = value;
                    break;
                case ConsumeItemData.eItemEffect.GROW_HP_WAIST:
                    data.GrowHpWaist = value;
                    break;
                case ConsumeItemData.eItemEffect.GROW_HP_LEG:
                    data.GrowHpLeg = value;
                    break;
                case ConsumeItemData.eItemEffect.RECOVER_INJURY:
                    data.RecoverInjury = value;
                    data.IsUseMulti = false;
                    break;
                case ConsumeItemData.eItemEffect.TAG_BONUS_SELECT:
                    data.ItemEffect = category;
                    data.IsUseMulti = true;
                    break;
                // Any category without its own case, such as PLAY_GACHA or the CHANGE_ effects, is
                // stored as ItemEffect and sets IsUseMulti false.
                default:
                    data.ItemEffect = category;
                    data.IsUseMulti = false;
                    break;
                }
                data.Value = value;
            }
            // Owned counts start at zero here and are filled in later by SetUserInfoData.
            data.HaveNum = 0;
            m_ConsumeItemData[ id ] = data;

            m_ConsumeItemDataList.Add(data);
        }

        // Ascending SortBy; items with equal SortBy have no guaranteed relative order, since
        // List.Sort is not stable.
        m_ConsumeItemDataList.Sort(
            (ConsumeItemData x, ConsumeItemData y) => {
                return x.SortBy - y.SortBy;
            }
        );

        m_InitFlag = true;
    }

    public void SetUserInfoData(string text)
    {
        // Owned counts need the master objects, so this call is ignored until SetInfoData has run.
        if (!m_InitFlag) {
            return ;
        }
        JsonData jsonData = JsonMapper.ToObject(text);   

        int num = jsonData["UserConsumeItem"].Count;
        int noHaveKindNum = 0;
        for( int i = 0; i < num; i++ )
        {
            int itemID = (int)jsonData["UserConsumeItem"][i]["consume_item_id"];
            int haveNum = (int)jsonData["UserConsumeItem"][i]["value"];
            // An item id absent from the master data throws KeyNotFoundException through GetData.
            ConsumeItemData itemData = GetData(itemID);
            itemData.HaveNum = haveNum;
            if (haveNum <= 0) {
                noHaveKindNum++;
            }
        }

        // Kinds owned equals the entries whose value is above zero: 5 entries, two of them zero,
        // give 3. Items missing from the user data are not touched and keep their current HaveNum.
        m_HaveKindNum = num - noHaveKindNum;
    }

    /// <summary>
    /// 消費アイテムの所持数を設定.
    /// </summary>
    /// <param name="itemID">Item I.</param>
    /// <param name="num">Number.</param>
    public void SetConsumeItemHaveNum(int itemID, int num)
    {
        ConsumeItemData data = GetData(itemID);
        int beforeHaveNum = data.HaveNum;
        // Changes the kind count only when ownership changes. 3 to 0 decrements it and clamps a
        // negative target to 0; 0 to 4 increments it; 2 to 5 leaves it as is. The decrement stops
        // at zero.
        if (beforeHaveNum >= 1 && num <= 0) {
            if (m_HaveKindNum > 0) {
                m_HaveKindNum--;
            }
            num = 0;
        } else if (beforeHaveNum <= 0 && num >= 1) {
            m_HaveKindNum++;
        }
        data.HaveNum = num;
    }

    /// <summary>
    /// 消費アイテムの所持数を増やす.
    /// </summary>
    /// <param name="itemID">Item I.</param>
    /// <param name="add">number.</param>
    public void AddConsumeItemHaveNum(int itemID, int add)
    {
        ConsumeItemData data = GetData(itemID);
        int beforeHaveNum = data.HaveNum;
        data.HaveNum += add;
        // Caps the stored count at 99, so 95 plus 10 stores 99. The kind count is then updated
        // from the before and after values, as in SetConsumeItemHaveNum.
        data.HaveNum = (data.HaveNum > 99) ? 99 : data.HaveNum;
        if (beforeHaveNum >= 1 && data.HaveNum <= 0) {
            if (m_HaveKindNum > 0) {
                m_HaveKindNum--;
            }
        } else if (beforeHaveNum <= 0 && data.HaveNum >= 1) {
            m_HaveKindNum++;
        }
    }

    /// <summary>
    /// 消費アイテムのアイコンテクスチャパスを取得.
    /// </summary>
    /// <returns>Path to the consume item icon texture.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="size">If set to <c>true</c> large icon.</param>
    public string GetConsumeItemIconTexturePath( int id, bool size ) {
        // Ids at or below zero fall back to 1, so the path is built for item 1.
        if( id <= 0 )    {
            //消費アイテムのIDは1スタートなので指定がない時はエラーになる.
            id = 1;
        }

        string parame = size ? "l" : "s";
        string sizeTex = size ? "L" : "S";
        string dirPath =  "Ui/Textures/Equip/Item/" + sizeTex + "/";
        // Zero-pads the id to four digits: id 12 with size true gives
        // Ui/Textures/Equip/Item/L/i_0012_l, and with size false gives
        // Ui/Textures/Equip/Item/S/i_0012_s.
        string itemName  = "i_" + id.ToString("0000") + "_" + parame;
        return dirPath + itemName;
    }

    /// <summary>
    /// 消費アイテムアイコンテクスチャの取得
    /// </summary>
    /// <returns>The data icon texture.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="size">If set to <c>true</c> large icon.</param>
    public Texture GetDataIconTexture( int id, bool size = true ) {
        Texture texture;
        texture =  GameDataMan.instance.LoadTexture ( GetConsumeItemIconTexturePath( id, true ) );
        return texture;
    }

 

    /// <summary>
    /// 消費アイテム情報を返す.
    /// </summary>
    /// <returns>The data.</returns>
    /// <param name="itemId">Item identifier.</param>
    public ConsumeItemData GetData(int itemId) {
        // Throws KeyNotFoundException for an unknown id, and fails on the null dictionary before
        // SetInfoData has built it.
        return m_ConsumeItemData[itemId];
    }

    /// <summary>
    /// アイテムリスト数の取得.
    /// </summary>
    /// <returns>The list data max.</returns>
    public int GetListDataMax() {
        return m_ConsumeItemDataList.Count;
    }

    /// <summary>
    /// アイテムリストデータの取得.
    /// </summary>
    /// <returns>The list data.</returns>
    /// <param name="index">Index.</param>
    public ConsumeItemData GetListData(int index)   {
        return m_ConsumeItemDataList[index];
    }

    /// <summary>
    /// 所持しているアイテムの種類数を取得.
    /// </summary>
    /// <returns>所持アイテム種類数</returns>
    public int GetHaveKindNum() {
        return m_HaveKindNum;
    }

    /// <summary>
    /// 所持しているガチャ使用チケット種類数を取得.
    /// </summary>
    /// <returns>所持アイテム種類数</returns>
    public int GetHaveGachaTicketKindNum() {
        int haveNum = 0;
        // Counts PLAY_GACHA items with a positive HaveNum by scanning the whole list,
        // independently of m_HaveKindNum.
        for(int i = 0; i < m_ConsumeItemDataList.Count; i++) {
            ConsumeItemData itemData = m_ConsumeItemDataList[i];
            if (itemData.ItemEffect != ConsumeItemData.eItemEffect.PLAY_GACHA) {
                continue;
            }
            if (itemData.HaveNum <= 0) {
                continue;
            }
            haveNum++;
        }
        return haveNum;
    }

    /// <summary>
    /// アイテム所持数を取得
    /// </summary>
    /// <param name="itemID">アイテムID.</param>
    /// <returns>指定アイテムを所持している数</returns>
    public int GetHaveNum(int itemID) {
        ConsumeItemData data = GetData(itemID);
        return data.HaveNum;
    }

    /// <summary>
    /// 所持アイテムのIDを取得.
    /// </summary>
    /// <returns>所持アイテムID.</returns>
    /// <param name="index">所持アイテムの数分のインデックス.</param>
    public int GetHaveID(int index)
    {
        // Turns an index among owned items into an id. With owned items at sorted positions 1 and
        // 4, index 0 returns the first and index 1 the second; items with HaveNum 0 or less are
        // skipped.
        int targetIndex = index;

        for (int i = 0; i < m_ConsumeItemDataList.Count; ++i) {
            ConsumeItemData data = m_ConsumeItemDataList[i];
            int itemID = data.ID;
            if (data.HaveNum > 0) {
                if (targetIndex == 0) {
                    return itemID;
                }
                targetIndex--;
            }
        }

        // Reached when index is at or past the number of owned items in the list; 0 is returned
        // after the warning.
        Debug.LogWarning("Don't find target consume item. index[" + index + " -> " + targetIndex + "]"
                        + " max[" + m_ConsumeItemDataList.Count + "] have[" + m_HaveKindNum + "]");
        return 0;
    }

    /// <summary>
    /// 所持アイテム(ガチャ用)のIDを取得.
    /// </summary>
    /// <returns>所持アイテムID.</returns>
    /// <param name="index">所持アイテムの数分のインデックス.</param>
    public int GetHaveGachaTicketID(int index)
    {
        // Same walk as GetHaveID, but counting only owned PLAY_GACHA items, so valid indexes run
        // from 0 to GetHaveGachaTicketKindNum minus one.
        int targetIndex = index;

        for (int i = 0; i < m_ConsumeItemDataList.Count; ++i) {
            ConsumeItemData data = m_ConsumeItemDataList[i];
            int itemID = data.ID;
            if (data.ItemEffect != ConsumeItemData.eItemEffect.PLAY_GACHA) {
                continue;
            }
            if (data.HaveNum <= 0) {
                continue;
            }
            if (targetIndex == 0) {
                return itemID;
            }
            targetIndex--;
        }

        // The warning reports m_HaveKindNum, the count of all owned kinds, not the ticket count.
        Debug.LogWarning("Don't find target consume item gacha ticket. index[" + index + " -> " + targetIndex + "]"
                        + " max[" + m_ConsumeItemDataList.Count + "] have[" + m_HaveKindNum + "]");
        return 0;
    }

}
