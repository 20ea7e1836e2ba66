/*
 * @file	SpecialPartsBonusData.cs
 * @brief	特殊パーツのボーナス種別
 */

public class SpecialPartsBonusData
{
	// @brief	ボーナス種別. ATTACK is what TabSkillEdit passes to GetSpecialPartsDataMulti as its
	//			partsNum: the number of edit parts (17, as TabBodyEditTag passes).
	public static class BonusKind
	{
		public const int ATTACK = (int)BattleConst.eEditPartsType.MAX;
	}
}
