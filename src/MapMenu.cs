using UnityEngine;

/// <summary>
/// MapMenu シーン.
/// Its level script is not among the scripts; the other scenes use this class by name to say which
/// scene they were entered from before loading it.
/// </summary>
public class MapMenu : MonoBehaviour
{
	public enum eNextScene
	{
		BATTLE = 0,
		ITEM,
		PARTS,
		GACHA,

		MAX,
		NULL = -1
	}

	public static eNextScene s_SourceScene = eNextScene.NULL;
}
