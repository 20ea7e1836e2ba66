using UnityEngine;

/// <summary>
/// Skill シーン(技編集: TabSkillEdit / SkillTag: TabSkillEditTag).
/// Other scenes set s_SourceScene before loading "Skill" or "SkillTag", so the skill edit tab knows
/// where it was entered from (a championship, REGULATION, limits the skills it may equip).
/// </summary>
public partial class Skill
{
	public enum eNextScene
	{
		MAIN_MENU = 0,					// メインメニュー
		MAIN_MENU_TAG,					// メインメニュー-タッグ

		MAP,							// マップ
		MAP_TAG,						// マップ-タッグ

		ONLINE,							// オンライン
		ONLINE_TAG,						// オンライン-タッグ

		REGULATION,						// 選手権試合
		REGULATION_TAG,					// 選手権試合-タッグ

		RAID,							// レイドバトル
		RAID_TAG,						// レイドバトル-タッグ

		G1,								// G1

		STAR,							// スター
		STAR_TAG,						// スター-タッグ

		PURCHASE,						// 課金
		TRAINING,						// 訓練

		MAX,
		NULL = -1
	}

	public static eNextScene s_SourceScene = eNextScene.MAIN_MENU;
}
