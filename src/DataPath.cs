using UnityEngine;

/// <summary>
/// リソースのパス(Resources.Load/GameDataMan.LoadTextureに渡すフォルダ名)
/// </summary>
public static class DataPath
{
	//! バトル用UIテクスチャ(skill_icon_2 等)
	public const string IMAGE_BATTLE = "Ui/Textures/Battle/";
}
