/*
 * @file	EditPartsData.cs
 * @brief	エディットパーツのマスターデータ(1パーツ分)
 */

// @brief	エディットパーツデータ
// One part of the wrestler's body/costume (hair, face, mask, tights, ...): its master values from
// edit_items/load and the user's ownership flags from user_edit_items/load.
public class EditPartsData
{
	public int		Index;				// マスター内の並び順
	public int		Id;					// パーツID
	public string	Name;				// 名前
	public string	FileName;			// パーツデータのファイル名 (Data/EditPartsData/ 以下)
	public int		Category;			// カテゴリ (BattleConst.eEditPartsCategory)
	public int		Unit;				// ユニット (0 以下はユニット指定なし)
	public string	Comment;			// 説明
	public bool		ColorFlag;			// 色替え可能
	public bool		DisplayFlag;		// 条件表示 (true: 所持するまで一覧に出さない)
	public bool		IsScroll;			// 一覧のジャンプ先にする
	public int		SalesType;			// 販売タイプ (MenuServerDataMan.eItemMeans)
	public int		SalePrice;			// 価格
	public bool		IsSale;				// 販売中
	public int		SortBy;				// 並び順
	public int		TagCondStage;		// タッグで使える条件: ステージ
	public int		TagCondLevel;		// タッグで使える条件: レベル
	public int		AddStamina;			// 装備ボーナス: スタミナ
	public int		AddMental;			// 装備ボーナス: 根性
	public int		AddNeckHp;			// 装備ボーナス: 首耐久
	public int		AddArmHp;			// 装備ボーナス: 腕耐久
	public int		AddWaistHp;			// 装備ボーナス: 腰耐久
	public int		AddLegHp;			// 装備ボーナス: 足耐久
	public bool		HaveFlag;			// 所持
	public bool		NewFlag;			// New
	public int		HaveNum;			// 所持数

	// @brief	ユニット指定に合うか
	// @param	unit	ユニット (0 以下はすべて)
	public bool IsUnit( int unit )
	{
		if( unit <= 0 || Unit <= 0 ){
			return true;
		}
		return Unit == unit;
	}
}
