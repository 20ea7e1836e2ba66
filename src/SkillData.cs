/*
 * @file	SkillData.cs
 * @brief	技・演出・ボイス・パーツの種別 (NEWマーク削除の送信で使う種別名の元)
 */

// @brief	所持データの種別. The per-skill master values are SkillInfoData (SkillInfo.GetData).
public class SkillData
{
	public enum eType : int
	{
		TECHNIC = 0,	// 技 ("Technic")
		PERFORMANCE,	// 演出 ("Performance")
		VOICE,			// ボイス ("Voice")
		EDIT_PARTS,		// パーツ ("EditItem")
		MAX,
	}

	// @brief	サーバーが受け取る種別名
	public static string GetTypeName( eType type )
	{
		switch( type ){
		case eType.TECHNIC:		return "Technic";
		case eType.PERFORMANCE:	return "Performance";
		case eType.VOICE:		return "Voice";
		case eType.EDIT_PARTS:	return "EditItem";
		}
		return string.Empty;
	}
}
