/*
 * Turns the last server response held by NetworkUtility into the menu's shop tables and set-item
 * table, and declares the plain data holders the menu keeps for other server data. The voice,
 * consume-item and parts analyzers work alike: each rebuilds its table from a master list, gives
 * each row a temporary shop ID, then walks the response's ShopItem array and merges matching
 * entries into the rows it finds. The money analyzer has no master list and builds its rows only
 * from the response. AnalyzeSetItem combines top-level sale fields with each entry of
 * set_item_list. Temporary IDs start above a sum of every table's stored size, so one analyzer's
 * numbering depends on the sizes the others have already stored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// メニューで使用するデータ管理
/// </summary>
public partial class MenuServerDataMan : MonoBehaviour
{
	/// <summary>
	/// 通信データ解析：ショップアイテム（ボイス）.
	/// </summary>
	private void AnalyzeShopItemVoice()
	{
		// This only warns: parsing still goes on when this slot is unset, so the voice table is
		// rebuilt either way.
		if (m_EnableFlag[36] == false)
		{
			Debug.LogWarning("[RECEIVE_VOICE] のデータを先にサーバーから取得して下さい。");
		}

		// デバッグ
		MonoSingleton<NetworkUtility>.instance.DebugLogData();

		// 通信データ
		JsonData jsonData = JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());

		// ショップID
		int temp_shopid = GetTempShopItemID();

		// ショップアイテムで取り出している数.
		int shopitem_max = jsonData["ShopItem"].Count;

		// 基本データ破棄
		{
			// ショップアイテムの解析前にマスターの値で初期化
			m_SIVoiceMax = MonoSingleton<VoiceInfo>.instance.GetListDataMax();
			// The table is sized from the voice master and replaced as a whole, so rows filled by
			// an earlier call are dropped.
			m_SIVoiceData = new ShopItemParam[m_SIVoiceMax];

			// 基本的なショップアイテムのデータ作成
			for (int i = 0; i < m_SIVoiceMax; i++)
			{
				int voice_id = MonoSingleton<VoiceInfo>.instance.GetListData(i).m_ID;

				ShopItemParam sipData = new ShopItemParam();
				// Pre-increment gives the first row base + 1, so if GetTempShopItemID returned 500
				// the rows get 501, 502 and so on. The base was read before m_SIVoiceMax was
				// reassigned, so it still counts the previous voice table size.
				sipData.m_ID = ++temp_shopid;
				sipData.m_ItemID = voice_id;

				m_SIVoiceData[i] = sipData;
			}

			//	データ取得が成功したのでフラグを立てる.
			m_EnableFlag[65] = true;
		}

		// 最大を取得
		for (int i = 0; i < shopitem_max; i++)
		{
			//	ボイスかチェック.
			if ((string)jsonData["ShopItem"][i]["item_type"] == "Voice")
			{
				// 追加情報
				int voice_id = (int)jsonData["ShopItem"][i]["item_id"];

				// 先頭以外は無視.
				int start_voice_id = MenuCommon.GetCharacterVoiceStartID(voice_id);

				// Rows are found by character ID below. Only the entry whose item_id equals that
				// character's start voice ID is merged, and every other voice ID of the same
				// character is skipped.
				if (voice_id != start_voice_id)
				{
					continue;
				}

				// キャラID
				int chara_id = MenuCommon.GetVoiceCharacterID(voice_id);

				// ショップアイテム検索
				ShopItemParam pShopItemData = GetShopItemVoiceData(chara_id);

				// If no row matches the character, the entry is logged and skipped and the table
				// stays unchanged.
				if (pShopItemData == null)
				{
					Debug.LogWarning("Don't exist voice in shop item: voice id[" + voice_id + "], chara id[" + chara_id + "]");
					continue;
				}

				// ショップアイテム
				int shopitem_id = (int)jsonData["ShopItem"][i]["id"];
				int price_category = (int)jsonData["ShopItem"][i]["price_category"];
				int price = (int)jsonData["ShopItem"][i]["price"];
				int sale = 0;

				// is_sale may be absent. In that case sale stays 0.
				if (MenuCommon.IsJsonDataContainsKey(jsonData["ShopItem"][i], "is_sale"))
				{
					sale = (int)jsonData["ShopItem"][i]["is_sale"];
				}

				// 情報をセット.
				pShopItemData.m_ID = shopitem_id;
				// The response ID replaces the temporary m_ID. Category 2 writes only the Money
				// shop ID and category 1 writes only the Gold shop ID, and any other category
				// keeps the current values. Two entries for one row, one of each category,
				// therefore fill both sides.
				pShopItemData.m_MoneyShopID = (price_category == 2) ? shopitem_id : pShopItemData.m_MoneyShopID;
				pShopItemData.m_GoldShopID = (price_category == 1) ? shopitem_id : pShopItemData.m_GoldShopID;
				pShopItemData.m_Value = (int)jsonData["ShopItem"][i]["value"];

				// Categories are OR-ed in, so every category seen adds its bits. If entries of
				// category 1 and category 2 both reach this row, bits 1 and 2 are both set.
				pShopItemData.m_PriceKind = pShopItemData.m_PriceKind | price_category;
				// m_Price is overwritten every time, so it holds the price of the last matching
				// entry, whatever its category.
				pShopItemData.m_Price = price;
				pShopItemData.m_Money = (price_category == 2) ? price : pShopItemData.m_Money;
				pShopItemData.m_Gold = (price_category == 1) ? price : pShopItemData.m_Gold;

				// Once any entry has a positive price the row stays buyable. A price of 0 or less
				// never clears a flag set earlier.
				pShopItemData.m_EnableBuy = (price > 0) ? true : pShopItemData.m_EnableBuy;	// 即設定しておく.

				// The first non-zero sale value wins, because later entries only fill m_Sale while
				// it is still 0.
				pShopItemData.m_Sale = (pShopItemData.m_Sale == 0) ? sale : pShopItemData.m_Sale;
			}
		}
	}

	/// <summary>
	/// 通信データ解析：ショップアイテム（消費アイテム）.
	/// </summary>
	private void AnalyzeShopItemConsumeItem()
	{
		// デバッグ
		MonoSingleton<NetworkUtility>.instance.DebugLogData();

		// 通信データ
		JsonData jsonData = JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());

		// ショップID
		int temp_shopid = GetTempShopItemID();

		// ショップアイテムで取り出している数.
		int shopitem_max = jsonData["ShopItem"].Count;

		// 基本データ破棄
		{
			// ショップアイテムの解析前にマスターの値で初期化
			m_SIConsumeItemMax = MonoSingleton<ConsumeItemInfo>.instance.GetListDataMax();
			// This is rebuilt from the consume-item master in the same way as the voice table,
			// which drops any earlier rows.
			m_SIConsumeItemData = new ShopItemParam[m_SIConsumeItemMax];

			// 基本的なショップアイテムのデータ作成
			for (int i = 0; i < m_SIConsumeItemMax; i++)
			{
				ConsumeItemData cItemData = MonoSingleton<ConsumeItemInfo>.instance.GetListData(i);

				int civ_id = cItemData.ID;

				ShopItemParam sipData = new ShopItemParam();
				// The base was read before m_SIConsumeItemMax was reassigned, so it includes the
				// previous consume-item count.
				sipData.m_ID = ++temp_shopid;
				sipData.m_ItemID = civ_id;

				m_SIConsumeItemData[i] = sipData;
			}

			//	データ取得が成功したのでフラグを立てる.
			m_EnableFlag[66] = true;
		}

		// 最大を取得
		for (int i = 0; i < shopitem_max; i++)
		{
			//	消費アイテムかチェック.
			if ((string)jsonData["ShopItem"][i]["item_type"] == "ConsumeItem")
			{
				// 追加情報
				int consumeItem_id = (int)jsonData["ShopItem"][i]["item_id"];

				// ショップアイテム検索
				ShopItemParam pShopItemData = GetShopItemConsumeItemData(consumeItem_id);

				// Rows are looked up by the entry's item_id directly. Entries with no row are
				// logged and skipped.
				if (pShopItemData == null)
				{
					Debug.LogWarning("Don't exist cosume item in shop item:" + consumeItem_id);
					continue;
				}

				// ショップアイテム
				int shopitem_id = (int)jsonData["ShopItem"][i]["id"];
				int price_category = (int)jsonData["ShopItem"][i]["price_category"];
				int price = (int)jsonData["ShopItem"][i]["price"];
				int sale = 0;

				if (MenuCommon.IsJsonDataContainsKey(jsonData["ShopItem"][i], "is_sale"))
				{
					sale = (int)jsonData["ShopItem"][i]["is_sale"];
				}

				// 情報をセット.
				pShopItemData.m_ID = shopitem_id;
				// The merge rules match the voice table: category 2 and category 1 feed separate
				// fields, kinds OR together, the last price wins, buyability only turns on, and
				// the first non-zero sale sticks.
				pShopItemData.m_MoneyShopID = (price_category == 2) ? shopitem_id : pShopItemData.m_MoneyShopID;
				pShopItemData.m_GoldShopID = (price_category == 1) ? shopitem_id : pShopItemData.m_GoldShopID;
				pShopItemData.m_Value = (int)jsonData["ShopItem"][i]["value"];

				pShopItemData.m_PriceKind = pShopItemData.m_PriceKind | price_category;
				pShopItemData.m_Price = price;
				pShopItemData.m_Money = (price_category == 2) ? price : pShopItemData.m_Money;
				pShopItemData.m_Gold = (price_category == 1) ? price : pShopItemData.m_Gold;

				pShopItemData.m_EnableBuy = (price > 0) ? true : pShopItemData.m_EnableBuy;	// 即設定しておく.

				pShopItemData.m_Sale = (pShopItemData.m_Sale == 0) ? sale : pShopItemData.m_Sale;
			}
		}
	}

	/// <summary>
	/// 通信データ解析：ショップアイテム（パーツ）.
	/// </summary>
	private void AnalyzeShopItemParts()
	{
		// デバッグ
		MonoSingleton<NetworkUtility>.instance.DebugLogData();

		// 通信データ
		JsonData jsonData = JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());

		// パーツ情報ソート.
		MonoSingleton<EditPartsInfo>.instance.ListSort(-1, -1);

		// ショップID
		int temp_shopid = GetTempShopItemID();

		// ショップアイテムで取り出している数.
		int shopitem_max = jsonData["ShopItem"].Count;

		// 基本データ破棄
		{
			// ショップアイテムの解析前にマスターの値で初期化
			m_SIPartsMax = MonoSingleton<EditPartsInfo>.instance.GetListDataMax();
			// Row order follows EditPartsInfo's list as it stands after the ListSort call above.
			m_SIPartsData = new ShopItemParam[m_SIPartsMax];

			// 基本的なショップアイテムのデータ作成
			for (int i = 0; i < m_SIPartsMax; i++)
			{
				// Each row keys the master part's Id, and the later lookup by the response's
				// item_id is matched against it.
				int parts_id = MonoSingleton<EditPartsInfo>.instance.GetListData(i).Id;

				ShopItemParam sipData = new ShopItemParam();
				sipData.m_ID = ++temp_shopid;
				sipData.m_ItemID = parts_id;

				m_SIPartsData[i] = sipData;
			}

			//	データ取得が成功したのでフラグを立てる.
			m_EnableFlag[67] = true;
		}

		// 最大を取得
		for (int i = 0; i < shopitem_max; i++)
		{
			//	パーツかチェック.
			if ((string)jsonData["ShopItem"][i]["item_type"] == "EditItem")
			{
				// 追加情報
				int parts_id = (int)jsonData["ShopItem"][i]["item_id"];

				// ショップアイテム検索
				ShopItemParam pShopItemData = GetShopItemPartsData(parts_id);

				// Parts entries with no matching row are logged and skipped without changing the
				// table.
				if (pShopItemData == null)
				{
					Debug.LogWarning("Don't exist parts in shop item:" + parts_id);
					continue;
				}

				// ショップアイテム
				int shopitem_id = (int)jsonData["ShopItem"][i]["id"];
				int price_category = (int)jsonData["ShopItem"][i]["price_category"];
				int price = (int)jsonData["ShopItem"][i]["price"];
				int sale = 0;

				if (MenuCommon.IsJsonDataContainsKey(jsonData["ShopItem"][i], "is_sale"))
				{
					sale = (int)jsonData["ShopItem"][i]["is_sale"];
				}

				// 情報をセット.
				pShopItemData.m_ID = shopitem_id;
				// These are the same merge rules as the voice and consume-item tables.
				pShopItemData.m_MoneyShopID = (price_category == 2) ? shopitem_id : pShopItemData.m_MoneyShopID;
				pShopItemData.m_GoldShopID = (price_category == 1) ? shopitem_id : pShopItemData.m_GoldShopID;
				pShopItemData.m_Value = (int)jsonData["ShopItem"][i]["value"];

				pShopItemData.m_PriceKind = pShopItemData.m_PriceKind | price_category;
				pShopItemData.m_Price = price;
				pShopItemData.m_Money = (price_category == 2) ? price : pShopItemData.m_Money;
				pShopItemData.m_Gold = (price_category == 1) ? price : pShopItemData.m_Gold;

				pShopItemData.m_EnableBuy = (price > 0) ? true : pShopItemData.m_EnableBuy;	// 即設定しておく.

				pShopItemData.m_Sale = (pShopItemData.m_Sale == 0) ? sale : pShopItemData.m_Sale;
			}
		}
	}

	/// <summary>
	/// 通信データ解析：ショップアイテム（ナンジャモニー）.
	/// </summary>
	private void AnalyzeShopItemMoney()
	{
		// デバッグ
		MonoSingleton<NetworkUtility>.instance.DebugLogData();

		// 通信データ
		JsonData jsonData = JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());

		// ショップアイテムで取り出している数.
		int shopitem_max = jsonData["ShopItem"].Count;
		// The table is built in two passes. The first counts NumberItem entries so the array is
		// exactly that size, and a response with none gives a zero-length array.
		int money_max = 0;

		// お金の個数を数える.
		for (int i = 0; i < shopitem_max; i++)
		{
			//	お金かチェック.
			if ((string)jsonData["ShopItem"][i]["item_type"] == "NumberItem")
			{
				money_max++;
			}
		}

		// ショップアイテムの解析前にマスターの値で初期化
		m_SIMoneyMax = money_max;
		// There is no master table here, so the earlier contents are dropped and nothing is
		// pre-filled.
		m_SIMoneyData = new ShopItemParam[m_SIMoneyMax];

		// お金の個数をリセット.
		int money_count = 0;

		// 最大を取得
		for (int i = 0; i < shopitem_max; i++)
		{
			//	お金かチェック.
			if ((string)jsonData["ShopItem"][i]["item_type"] == "NumberItem")
			{
				// 新規生成.
				ShopItemParam pShopItemData = new ShopItemParam();

				// ショップアイテム
				int shopitem_id = (int)jsonData["ShopItem"][i]["id"];
				int price_category = (int)jsonData["ShopItem"][i]["price_category"];
				int price = (int)jsonData["ShopItem"][i]["price"];
				// The item ID comes from the response, because no master row supplies it.
				int item_id = (int)jsonData["ShopItem"][i]["item_id"];
				int sale = 0;

				if (MenuCommon.IsJsonDataContainsKey(jsonData["ShopItem"][i], "is_sale"))
				{
					sale = (int)jsonData["ShopItem"][i]["is_sale"];
				}

				// 情報をセット.
				pShopItemData.m_ID = shopitem_id;
				pShopItemData.m_ItemID = item_id;
				// Each row is a new instance, so these conditionals and the OR fall back to
				// whatever a new ShopItemParam holds. Unlike the master-based tables, entries
				// never merge here: each NumberItem entry becomes its own row.
				pShopItemData.m_MoneyShopID = (price_category == 2) ? shopitem_id : pShopItemData.m_MoneyShopID;
				pShopItemData.m_GoldShopID = (price_category == 1) ? shopitem_id : pShopItemData.m_GoldShopID;
				pShopItemData.m_Value = (int)jsonData["ShopItem"][i]["value"];

				pShopItemData.m_PriceKind = pShopItemData.m_PriceKind | price_category;
				pShopItemData.m_Price = price;
				pShopItemData.m_Money = (price_category == 2) ? price : pShopItemData.m_Money;
				pShopItemData.m_Gold = (price_category == 1) ? price : pShopItemData.m_Gold;

				pShopItemData.m_EnableBuy = (price > 0) ? true : pShopItemData.m_EnableBuy;	// 即設定しておく.

				// Because the row is new, this takes the entry's sale value, or 0 when is_sale is
				// absent.
				pShopItemData.m_Sale = (pShopItemData.m_Sale == 0) ? sale : pShopItemData.m_Sale;

				// 設定
				m_SIMoneyData[money_count] = pShopItemData;

				// インデックス加算.
				if (++money_count >= m_SIMoneyMax)
					break;
			}
		}
	}

	/// <summary>
	/// 通信データ解析：セットアイテム.
	/// </summary>
	private void AnalyzeSetItem()
	{
		// デバッグ
		MonoSingleton<NetworkUtility>.instance.DebugLogData();

		// 通信データ
		JsonData jsonData = JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());

		// セットアイテムリスト取得
		string tag_setitem_list = "set_item_list";
		// The set count comes straight from set_item_list, and the array is replaced on every
		// call.
		int setitem_max = jsonData[tag_setitem_list].Count;
		m_SetItemMax = setitem_max;
		m_SetItemData = new SetItemParam[m_SetItemMax];

		// 共通データ取得(要データ配列)
		int common_saletypeid = (int)jsonData["id"];								//	販売タイプID
		// The name and category are shared by every set item below, and are copied into each one.
		string common_saletypename = (string)jsonData["name"];						//	販売タイプ名
		int common_category = (int)jsonData["category"];							//	販売カテゴリ (1:ガチャ券 2:購入)

		// 購入制限グループ数
		int common_salegroupnum = jsonData["purchase_sale_group_count"].Count;		//	購入制限グループ数
		// These are the purchased counts per sale group, indexed by sale_group_id further down.
		int[] common_salegroupcount = new int[common_salegroupnum];
		for (int i = 0; i < common_salegroupnum; i++)
		{
			common_salegroupcount[i] = (int)jsonData["purchase_sale_group_count"][i];
		}
		// 購入制限グループMAX数
		int common_salegrouplimitnum = jsonData["purchase_sale_group_limit_count"].Count;	//	販売制限グループ数
		// These are the limit counts per sale group, indexed the same way.
		int[] common_salegrouplimitcount = new int[common_salegrouplimitnum];
		for (int i = 0; i < common_salegrouplimitnum; i++)
		{
			common_salegrouplimitcount[i] = (int)jsonData["purchase_sale_group_limit_count"][i];
		}

		// 個別データ取得(要データ配列)
		for (int set_loop = 0; set_loop < m_SetItemMax; set_loop++)
		{
			//	新規生成.
			SetItemParam setparam = new SetItemParam();

			// セットアイテム個別データ取得
			setparam.m_ID = (int)jsonData[tag_setitem_list][set_loop]["id"];						//	販売タイプリスト用ID
			setparam.m_Name = (string)jsonData[tag_setitem_list][set_loop]["name"];					//	販売名
			// The campaign ID and the sale type ID both take the same top-level id.
			setparam.m_CampaignID = common_saletypeid;												//	キャンペーンID
			setparam.m_Category = common_category;													//	販売カテゴリ (1:ガチャ券 2:購入)
			setparam.m_SaleType = common_saletypeid;												//	販売タイプID
			setparam.m_SaleTypeName = common_saletypename;											//	販売タイプ名
			setparam.m_Price = (int)jsonData[tag_setitem_list][set_loop]["price"];					//	購入に必要な値段、１つあたり
			setparam.m_PicNo = (int)jsonData[tag_setitem_list][set_loop]["pic_no"];					//	管理画面でアップロードした画像番号
			setparam.m_SortBy = (int)jsonData[tag_setitem_list][set_loop]["sort_by"];				//	表示順
			setparam.m_InEnterFlag = (bool)jsonData[tag_setitem_list][set_loop]["is_enter"];		//	購入入力欄表示フラグ
			// A value of 0 means no limit, as its comment states.
			setparam.m_PurchaseLimitCount = (int)jsonData[tag_setitem_list][set_loop]["purchase_limit_count"];	//	購入制限回数（０の場合は無制限）
			setparam.m_PurchaseCount = (int)jsonData[tag_setitem_list][set_loop]["purchase_count"];	//	購入済み回数
			setparam.m_OnlyOneFlag = (bool)jsonData[tag_setitem_list][set_loop]["is_only_one"];		//	生涯で１度限りかどうか
			// is_purchase also drives the disable flag set below. A set is disabled only when
			// purchase_count <= 0 and is_purchase is false: count 0 with false is disabled, while
			// count 1 with false stays enabled.
			setparam.m_PurchaseFlag = (bool)jsonData[tag_setitem_list][set_loop]["is_purchase"];	//	購入可能かどうか（グレー表示フラグ）
			setparam.m_SaleGroupID = (int)jsonData[tag_setitem_list][set_loop]["sale_group_id"];	//	同一SWに、同じ制限回数になるグループID
			// sale_group_id indexes both group arrays directly, so it must be in range for both.
			// For example, group 2 needs at least 3 entries in each array, or the index throws.
			setparam.m_GroupPurchaseLimitCount = common_salegrouplimitcount[setparam.m_SaleGroupID];//	同一SWの、制限回数
			setparam.m_GroupPurchaseCount = common_salegroupcount[setparam.m_SaleGroupID];	//	同一SWの、購入済み回数

			// 購入済み回数でもし登録されていなくて無理なら無効
			setparam.m_DisableFlag = ((setparam.m_PurchaseCount <= 0) && (setparam.m_PurchaseFlag == false)) ? true : false;

			// アイテム取得
			string tag_item_list = "item_list";
			// Each set's item arrays are sized from its own item_list and may be empty.
			int item_num = jsonData[tag_setitem_list][set_loop][tag_item_list].Count;
			setparam.m_ItemMax = item_num;
			setparam.m_ItemKindArray = new eItemKind[item_num];
			setparam.m_ItemIDArray = new int[item_num];
			setparam.m_ItemValueArray = new int[item_num];

			// リセット
			for (int i = 0; i < item_num; i++)
			{
				// Every slot is cleared to NULL and 0 before the parse loop. The loop then
				// overwrites each slot.
				setparam.m_ItemKindArray[i] = eItemKind.NULL;
				setparam.m_ItemIDArray[i] = 0;
				setparam.m_ItemValueArray[i] = 0;
			}

			// リセット
			setparam.m_GetEditCharaSetID = 0;
			// These shortcut IDs start at 0 for none found. When several items match, the parse
			// loop keeps the last one of each kind.
			setparam.m_GetPerformanceID = 0;
			setparam.m_GetVoiceID = 0;

			// 解析
			for (int loop_count = 0; loop_count < item_num; loop_count++)
			{
				string item_type = (string)jsonData[tag_setitem_list][set_loop][tag_item_list][loop_count]["item_type"];
				int item_id = (int)jsonData[tag_setitem_list][set_loop][tag_item_list][loop_count]["item_id"];

				// アイテム種類を取得し、設定
				setparam.m_ItemKindArray[loop_count] = GetItemKind(item_type, item_id);
				setparam.m_ItemIDArray[loop_count] = item_id;
				setparam.m_ItemValueArray[loop_count] = (int)jsonData[tag_setitem_list][set_loop][tag_item_list][loop_count]["value"];

				//----------------------------------------------------

				// アクセスしやすいようにちょっと解析
				if (setparam.m_ItemKindArray[loop_count] == eItemKind.EDIT_PARTS)
				{
					// 取得
					EditPartsData data = MonoSingleton<EditPartsInfo>.instance.GetData(item_id);

					// 衣装
					if (data.Category == 13)
					{
						// Only edit parts whose master category is 13 set the costume shortcut.
						// Other parts stay only in the arrays.
						setparam.m_GetEditCharaSetID = item_id;
					}
				}
				else if (setparam.m_ItemKindArray[loop_count] == eItemKind.PERFORMANCE)
				{
					// パフォーマンス
					setparam.m_GetPerformanceID = item_id;
				}
				else if (setparam.m_ItemKindArray[loop_count] == eItemKind.VOICE)
				{
					// ボイス
					setparam.m_GetVoiceID = item_id;
				}
			}

			// 配列に入れる
			m_SetItemData[set_loop] = setparam;
		}
	}

	/// <summary>
	/// ショップアイテム取得.
	/// </summary>
	private int GetShopItem(JsonData json, string item_type)
	{
		// Counts the ShopItem entries whose item_type equals the argument exactly. It returns 0
		// when none match or the array is empty.
		int num = json["ShopItem"].Count;
		int itemnum = 0;

		for (int i = 0; i < num; i++)
		{
			if ((string)json["ShopItem"][i]["item_type"] == item_type)
			{
				itemnum++;
			}
		}
		return itemnum;
	}

	/// <summary>
	/// ショップアイテムIDを作成.
	/// </summary>
	private int GetTempShopItemID()
	{
		// Adds UNSET_SHOP_ID to every shop table's current size, so temporary IDs assigned from it
		// sit above that offset. With sizes 10, 5, 20, 8 and 30, the base is UNSET_SHOP_ID + 73.
		int temp_shopid = UNSET_SHOP_ID +
			m_SISkillMax +
			m_SIPerformanceMax +
			m_SIVoiceMax +
			m_SIConsumeItemMax +
			m_SIPartsMax;

		return temp_shopid;
	}

	/// <summary>
	/// ランキングデータ格納.
	/// </summary>
	private void GetJsonToRankingData(ref RankingParam data, JsonData json, int category, string date, int group = 0)
	{
		// Fills the caller's entry in place and marks it enabled. The date and group come from the
		// caller, not from the JSON.
		data.m_UserName =		(string)json["nickname"];
		data.m_Rank =			(int)json["rank"];
		data.m_Value =			(int)json["value"];
		data.m_Win =			(int)json["win"];
		data.m_Lose =			(int)json["lose"];
		data.m_WrestlerPoint =	(int)json["wrestler_point"];
		data.m_Enable =			true;
		data.m_UpdateDate =		date;
		data.m_GroupID =		group;
	}

	/// <summary>
	/// イベントランキングデータ格納.
	/// </summary>
	private void GetJsonToEventRankingData(ref RankingParam data, JsonData json, int group = 0)
	{
		data.m_UserName =		(string)json["nickname"];
		// Event entries read "ranking" rather than "rank". Win and lose are zeroed, wrestler
		// points copy value, m_Mine comes from "myself", and m_UpdateDate is left as it was.
		data.m_Rank =			(int)json["ranking"];
		data.m_Value =			(int)json["value"];
		data.m_Win =			0;
		data.m_Lose =			0;
		data.m_WrestlerPoint =	data.m_Value;
		data.m_Enable =			true;
		data.m_Mine =			(bool)json["myself"];
		data.m_GroupID =		group;
	}

	/// <summary>
	/// ランキングカテゴリから、RankingDataのインデックスへ変換.
	/// </summary>
	private int GetRankingCategoryToRankingDataIndex(int category)
	{
		// Maps nine known categories onto indices 0 to 8. For example, 20007 gives 5 and 40002
		// gives 8.
		switch (category)
		{
		// チャレンジ.
		case 30001:        return 0;
		case 30002:        return 1;
		case 30003:        return 2;
		case 30004:        return 3;
		case 30005:        return 4;
		// ソロ.
		case 20007:        return 5;
		case 20008:        return 6;
		// タッグチャレンジ.
		case 40001:        return 7;
		case 40002:        return 8;
		// 未知.
		default:
			// An unknown category is logged and falls through to -1, so callers must check for -1
			// before using the result as an index.
			Debug.LogWarning("Disable ranking category[" + category + "]");
			break;
		}

		return -1;
	}


	/*
	 * クラス定義
	 */
	//	ポリシーデータ
	public class PolicyParam
	{
		public int		m_Version;
		public string	m_Text;
		public Texture	m_Texture;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public PolicyParam()
		{
			// The version starts at 0 and the text empty. The texture is null until one is
			// assigned.
			m_Version = 0;
			m_Text = string.Empty;
			m_Texture = null;
		}
	}

	//	ガチャバナーデータ
	public class GachaBannerParam
	{
		public bool		m_EnableFlag;
		public int		m_PictureCount;
		public int[]	m_PictureID;
		public int[]	m_ItemID;
		public eItemKind[]	m_ItemKind;
		public string[]	m_PreExplain;
		public string[]	m_PostExplain;
		public Vector2	m_Position;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GachaBannerParam()
		{
			// The picture and item arrays start null, so code that reads them before they are
			// assigned must test for null.
			m_EnableFlag = false;
			m_PictureCount = 0;
			m_PictureID = null;
			m_ItemID = null;
			m_ItemKind = null;
			m_PreExplain = null;
			m_PostExplain = null;
			m_Position = Vector2.zero;
		}
	}

	//	ゲーム設定.
	public class GameSettingParam
	{
		public int		m_AlertCount;
		public int[]	m_AlertID;
		public Texture	m_AlertTexture;
		public int		m_TitleBGCount;
		public int[]	m_TitleBGID;
		public Texture	m_TitleBGTexture;
		public int		m_TitleVoiceCount;
		public int[]	m_TitleVoiceID;
		public AudioClip	m_TitleVoiceFile;
		public int		m_GachaBannerCount;
		public int[]	m_GachaBannerID;
		public int[]	m_GachaBannerSkillID;
		public Vector2	m_GachaBannerPos;
		public int		m_GachaBannerDataNum;
		public GachaBannerParam[]	m_GachaBannerData;
		public bool[]	m_EnableRanking;
		public bool		m_EnableEventRanking;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GameSettingParam()
		{
			m_AlertCount = 0;
			m_AlertID = null;
			m_AlertTexture = null;
			m_TitleBGCount = 0;
			m_TitleBGID = null;
			m_TitleBGTexture = null;
			m_TitleVoiceCount = 0;
			m_TitleVoiceID = null;
			m_TitleVoiceFile = null;
			m_GachaBannerCount = 0;
			m_GachaBannerID = null;
			m_GachaBannerSkillID = null;
			m_GachaBannerPos = Vector2.zero;
			m_GachaBannerDataNum = 0;
			m_GachaBannerData = null;
			// Nine slots, matching the nine indices 0 to 8 returned by
			// GetRankingCategoryToRankingDataIndex. Every slot starts false.
			m_EnableRanking = new bool[9];
			for(int i = 0;i < 9;i++)
			{
				m_EnableRanking[i] = false;
			}
			m_EnableEventRanking = false;
		}
	}

	//	アイテムリスト
	public class ItemList
	{
		public int m_ItemNum;
		public eItemKind[] m_ItemKind;
		public int[] m_ItemID;
		public int[] m_ItemValue;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public ItemList()
		{
			// The arrays are null until Initialize is called.
			m_ItemNum = 0;
			m_ItemKind = null;
			m_ItemID = null;
			m_ItemValue = null;
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		public void Initialize(int max)
		{
			// Replaces all three arrays with new ones of length max and clears them, so earlier
			// contents are lost. A max of 0 gives empty arrays, and a negative max throws.
			m_ItemNum = max;
			m_ItemKind = new eItemKind[max];
			m_ItemID = new int[max];
			m_ItemValue = new int[max];
			for (int i = 0; i < max; i++)
			{
				m_ItemKind[i] = eItemKind.NULL;
				m_ItemID[i] = 0;
				m_ItemValue[i] = 0;
			}
		}
	}

	//	パフォーマンスデータ
	public class PerformanceParam
	{
		public int		m_ID;
		public string	m_Name;
		public bool		m_HaveFlag;
		public bool		m_NewFlag;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public PerformanceParam()
		{
			// The ID 0 and the empty name are the starting values, and both flags start false.
			m_ID = 0;
			m_Name = string.Empty;
			m_HaveFlag = false;
			m_NewFlag = false;
		}
	}

	//	ボイスデータ
	public class VoiceParam
	{
		public int		m_ID;
		public string	m_Name;
		public string	m_Serif;
		public int		m_VoiceID;
		public bool		m_HaveFlag;
		public bool		m_NewFlag;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public VoiceParam()
		{
			// Every field starts at zero or empty, and both flags start false.
			m_ID = 0;
			m_Name = string.Empty;
			m_Serif = string.Empty;
			m_VoiceID = 0;
			m_HaveFlag = false;
			m_NewFlag = false;
		}
	}

	//	トリビアデータ
	public class TriviaParam
	{
		public int		m_ID;
		public string	m_Title;
		public string	m_Description;
		public string	m_File;
		public int		m_UserTriviaID;
		public bool		m_HaveFlag;
		public bool		m_NewFlag;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public TriviaParam()
		{
			// The title, description and file start empty, and both flags start false.
			m_ID = 0;
			m_Title = string.Empty;
			m_Description = string.Empty;
			m_File = string.Empty;
			m_UserTriviaID = 0;
			m_HaveFlag = false;
			m_NewFlag = false;
		}
	}

	//	ランキングデータ
	public class RankingParam
	{
		public int		m_ID;
		public int		m_Category;
		public string	m_UpdateDate;
		public string	m_UserName;
		public int		m_Rank;
		public int		m_Value;
		public int		m_Win;
		public int		m_Lose;
		public int		m_WrestlerPoint;
		public bool		m_Champion;
		public bool		m_Mine;
		public bool		m_Enable;
		public int		m_GroupID;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public RankingParam()
		{
			// m_Enable starts false, and the ranking fill methods set it true.
			m_ID = 0;
			m_Category = 0;
			m_UpdateDate = string.Empty;
			m_UserName = string.Empty;
			m_Rank = 0;
			m_Value = 0;
			m_Win = 0;
			m_Lose = 0;
			m_WrestlerPoint = 0;
			m_Champion = false;
			m_Mine = false;
			m_Enable = false;
			m_GroupID = 0;
		}
	}

	//	ログインボーナス
	public class LoginBonusParam
	{
		public int			m_ID;
		public string		m_Title;
		public int			m_ItemNum;
		public eItemKind[]	m_ItemKind;
		public int[]		m_ItemID;
		public int[]		m_ItemValue;
		public int[]		m_ItemStampID;
		public int[]		m_ItemSheetID;
		public Rect[]		m_ItemStampRect;
		public int			m_PicNo;
		public int			m_StampMax;
		public int			m_CountX;
		public int			m_CountY;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public LoginBonusParam()
		{
			// The item and stamp arrays stay null until filled, while the counts start at 0.
			m_ID = 0;
			m_Title = string.Empty;
			m_ItemNum = 0;
			m_ItemKind = null;
			m_ItemID = null;
			m_ItemValue = null;
			m_ItemStampID = null;
			m_ItemSheetID = null;
			m_ItemStampRect = null;
			m_PicNo = 0;
			m_StampMax = 0;
			m_CountX = 0;
			m_CountY = 0;
		}
	}

	//	ログインボーナス報酬中を手に入れたかのパラメータ.
	public class LoginBonusGetItemParam
	{
		public int			m_BonusID;
		public int			m_SeatID;
		public int			m_StampID;
		public int			m_TotalDay;
		public eItemKind	m_ItemKind;
		public int			m_ItemID;
		public int			m_ItemValue;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public LoginBonusGetItemParam()
		{
			m_BonusID = 0;
			m_SeatID = 0;
			m_StampID = 0;
			m_TotalDay = 0;
			// The item kind starts as NULL, and the numeric fields start at 0.
			m_ItemKind = eItemKind.NULL;
			m_ItemID = 0;
			m_ItemValue = 0;
		}
	}

	//	ガチャ情報
	public class GachaParam
	{
		public int	m_ID;
		public int	m_Group;
		public int	m_Category;
		public string m_Name;
		public string m_Description;
		public int	m_PriceCategory;
		public int	m_Price;
		public int	m_TicketID;
		public int	m_DecisionGachaID;
		public int	m_GroupNum;
		public bool m_Lot;
		public bool m_Enable;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GachaParam()
		{
			m_ID = 0;
			m_Group = 0;
			m_Category = 0;
			m_Name = string.Empty;
			m_Description = string.Empty;
			m_PriceCategory = 0;
			m_Price = 0;
			m_TicketID = 0;
			m_DecisionGachaID = 0;
			m_GroupNum = 0;
			m_Lot = false;
			m_Enable = false;
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GachaParam(int id, int group, int category, string name, string desc, int priceCategory, int price, int ticket=0, int decision=0)
		{
			// This form leaves m_GroupNum at 0 and m_Lot and m_Enable false, the field defaults.
			// The ticket and decision IDs default to 0 when omitted.
			m_ID = id;
			m_Group = group;
			m_Category = category;
			m_Name = name;
			m_Description = desc;
			m_PriceCategory = priceCategory;
			m_Price = price;
			m_TicketID = ticket;
			m_DecisionGachaID = decision;
		}
	}

	//	ガチャリスト
	public class GachaItemParam
	{
		public int	m_ID;
		public int	m_GachaID;
		public eItemKind	m_ItemKind;
		public int	m_ItemID;
		public int	m_Value;
		public int	m_Rate;
		public bool m_ConsumeItem;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GachaItemParam()
		{
			m_ID = 0;
			m_GachaID = 0;
			m_ItemKind = eItemKind.NULL;
			m_ItemID = 0;
			m_Value = 0;
			m_Rate = 0;
			m_ConsumeItem = false;
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GachaItemParam(int id, int gachaID, eItemKind itemKind, int itemID, int value, int rate, bool consumeItem)
		{
			// Copies every argument as given, with no checks.
			m_ID = id;
			m_GachaID = gachaID;
			m_ItemKind = itemKind;
			m_ItemID = itemID;
			m_Value = value;
			m_Rate = rate;
			m_ConsumeItem = consumeItem;
		}
	}

	//	ガチャボーナス
	public class GachaBonusParam
	{
		public int					m_ID;
		public string				m_Title;
		public bool					m_Repeat;
		public DateTime				m_StartTime;
		public DateTime				m_EndTime;
		public int					m_UseNJG;
		public bool					m_EnableReceive;
		public int					m_ItemNum;
		public eItemKind[]			m_ItemKind;
		public int[]				m_ItemID;
		public int[]				m_ItemValue;
		public int[]				m_ItemGetNJG;
		public int					m_GetNJG;
		public int					m_EditPartsID;
		public int[]				m_SkillID;
		public int					m_SkillNum;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GachaBonusParam()
		{
			m_ID = 0;
			m_Title = string.Empty;
			m_Repeat = false;
			// new DateTime() is DateTime.MinValue, so both times start at the earliest date.
			m_StartTime = new DateTime();
			m_EndTime = new DateTime();
			m_UseNJG = 0;
			m_EnableReceive = false;
			m_ItemNum = 0;
			// There are eight fixed slots whatever m_ItemNum says, so an index of 8 or more
			// throws.
			m_ItemKind = new eItemKind[8];
			m_ItemID = new int[8];
			m_ItemValue = new int[8];
			m_ItemGetNJG = new int[8];
			m_GetNJG = 0;
			m_EditPartsID = 0;
			m_SkillID = new int[8];
			m_SkillNum = 0;
			// Every slot in the five arrays starts empty: kind NULL and the numbers 0.
			for (int i = 0; i < 8; i++)
			{
				m_ItemKind[i] = eItemKind.NULL;
				m_ItemID[i] = 0;
				m_ItemValue[i] = 0;
				m_ItemGetNJG[i] = 0;
				m_SkillID[i] = 0;
			}
		}
	}

	public class MailParam
	{
		public int		m_ID;
		public int		m_Category;
		public int		m_TargetID;
		public bool		m_New;
		public bool		m_Received;
		public string	m_Title;
		public string	m_Description;
		public bool		m_Get;
		public int		m_GetNJG;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MailParam()
		{
			// Both flags start false, and the text fields start empty.
			m_ID = 0;
			m_Category = 0;
			m_TargetID = 0;
			m_New = false;
			m_Received = false;
			m_Title = string.Empty;
			m_Description = string.Empty;
			m_Get = false;
			m_GetNJG = 0;
		}
	}

	public class ChampionParam
	{
		public int	m_ID;
		public int	m_Category;
		public int	m_Generation;
		public int	m_DefendCount;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ChampionParam()
		{
			// All four counters start at 0.
			m_ID = 0;
			m_Category = 0;
			m_Generation = 0;
			m_DefendCount = 0;
		}
	}

	public class MissionParam
	{
		public int		m_ID;
		public string	m_Title;
		public int		m_TargetNum;
		public int		m_NowCount;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MissionParam()
		{
			// The target and current counts both start at 0.
			m_ID = 0;
			m_Title = string.Empty;
			m_TargetNum = 0;
			m_NowCount = 0;
		}
	}

	public class RaidParam
	{
		public bool		m_Enable;
		public int		m_SeriesEventID;
		public int		m_BossLevel;
		public int		m_BossCount;
		public int		m_BossStamina;
		public int		m_Ranking;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RaidParam()
		{
			// The raid starts disabled, with its counters at 0.
			m_Enable = false;
			m_SeriesEventID = 0;
			m_BossLevel = 0;
			m_BossCount = 0;
			m_BossStamina = 0;
			m_Ranking = 0;
		}
	}

	public class TagTeamParam
	{
		public int		m_ID;
		public string	m_StageName;
		public string	m_TeamName;
		public int		m_WrestlerID1;
		public int		m_WrestlerID2;
		public int		m_AppearanceRatio;
		public int		m_BossFlag;
		public int		m_TwoPlatoonsSkillID;
		public int		m_BonusTwoPlatoons;
		public int		m_FriendshipPoint;
		public int		m_BalancePoint;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TagTeamParam()
		{
			// Every ID and point value starts at 0, and both names start empty.
			m_ID = 0;
			m_StageName = string.Empty;
			m_TeamName = string.Empty;
			m_WrestlerID1 = 0;
			m_WrestlerID2 = 0;
			m_AppearanceRatio = 0;
			m_BossFlag = 0;
			m_TwoPlatoonsSkillID = 0;
			m_BonusTwoPlatoons = 0;
			m_FriendshipPoint = 0;
			m_BalancePoint = 0;
		}
	}

	public class SeriesEventPointParam
	{
		public int			m_ID;
		public bool			m_Enable;
		public int			m_GetNum;
		public int			m_Point;
		public int			m_NowPoint;
		public bool			m_Complete;
		public eItemKind[]	m_ItemKind;
		public int[]		m_ItemID;
		public int[]		m_ItemNum;
		public int			m_ThisPointIndex;
		public int			m_ThisGetIndex;
		public eItemKind	m_ThisItemKind;
		public int			m_ThisItemID;
		public int			m_ThisItemNum;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SeriesEventPointParam()
		{
			m_ID = 0;
			m_Enable = false;
			m_GetNum = 0;
			m_Point = 0;
			m_NowPoint = 0;
			m_Complete = false;
			// There are eight fixed reward slots per point entry, so an index of 8 or more throws.
			m_ItemKind = new eItemKind[8];
			m_ItemID = new int[8];
			m_ItemNum = new int[8];
			for(int i = 0;i < 8;i++)
			{
				m_ItemKind[i] = eItemKind.NULL;
				m_ItemID[i] = 0;
				m_ItemNum[i] = 0;
			}
			// The single-item fields start at NULL and 0, separate from the reward arrays.
			m_ThisPointIndex = 0;
			m_ThisGetIndex = 0;
			m_ThisItemKind = eItemKind.NULL;
			m_ThisItemID = 0;
			m_ThisItemNum = 0;
		}
	}

	public class SeriesEventParam
	{
		public int								m_ID;
		public string							m_Title;
		public BattleConst.eSeriesCategory		m_Category;
		public DateTime							m_StartTime;
		public DateTime							m_EndTime;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SeriesEventParam()
		{
			m_ID = 0;
			m_Title = string.Empty;
			// The category starts at NON, and both times start at DateTime.MinValue.
			m_Category = BattleConst.eSeriesCategory.NON;
			m_StartTime = new DateTime();
			m_EndTime = new DateTime();
		}
	}

	public class SeriesEventRaidBossParam
	{
		public int							m_ID;
		public int							m_SeriesEventID;
		public int							m_AppearLevel;
		public string						m_Serif;
		public int							m_PicNo;
		public int							m_FileID;
		public int							m_SubID;
		public string						m_Name;
		public int							m_Level;
		public int							m_Performance;
		public BattleConst.eWrestlerType	m_Style;
		public int							m_Stamina;
		public int							m_BossFlag;
		public int							m_Guts;
		public int							m_SkillID1;
		public int							m_SkillID2;
		public int							m_SkillID3;
		public int							m_AddSkillCount1;
		public int							m_AddSkillCount2;
		public int							m_AddSkillCount3;
		public int							m_TotalDamage;
		public int							m_Voice;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SeriesEventRaidBossParam()
		{
			m_ID = 0;
			m_SeriesEventID = 0;
			m_AppearLevel = 0;
			m_Serif = string.Empty;
			m_PicNo = 0;
			m_FileID = 0;
			m_SubID = 0;
			m_Name = string.Empty;
			m_Level = 0;
			m_Performance = 0;
			// The style starts at STRONG rather than at a neutral value.
			m_Style = BattleConst.eWrestlerType.STRONG;
			m_Stamina = 0;
			m_BossFlag = 0;
			m_Guts = 0;
			m_SkillID1 = 0;
			m_SkillID2 = 0;
			m_SkillID3 = 0;
			m_AddSkillCount1 = 0;
			m_AddSkillCount2 = 0;
			m_AddSkillCount3 = 0;
			m_TotalDamage = 0;
			m_Voice = 0;
		}
	}

	public class SeriesEventStarParam
	{
		public int			m_SeriesID;
		public int			m_HaveStar;
		public int			m_ContinueWin;
		public int			m_ContinueLose;
		public int			m_CacheStarPoint;
		public int			m_CacheBurstType;
		public bool			m_CacheResetFlag;
		public int			m_RecoveryStar;
		public int			m_BattleNeedStar;
		public int			m_Ranking;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SeriesEventStarParam()
		{
			m_SeriesID = 0;
			m_HaveStar = 0;
			m_ContinueWin = 0;
			m_ContinueLose = 0;
			m_CacheStarPoint = 0;
			m_CacheBurstType = 0;
			m_CacheResetFlag = false;
			m_RecoveryStar = 0;
			m_BattleNeedStar = 0;
			// m_Ranking starts at -1, unlike the other counters, which start at 0.
			m_Ranking = -1;
		}
	}
}
