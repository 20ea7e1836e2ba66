/*
 * @file	SeriesEventData.cs
 * @brief	シリーズイベントの種別
 */

public class SeriesEventData
{
	// @brief	シリーズ種別 (TabSkillEdit の m_SeriesEventCategory と比べる値, BattleConst.eSeriesCategory の番号)
	public static class Category
	{
		public const int LEAGUE = (int)BattleConst.eSeriesCategory.REGULATION;
	}
}
