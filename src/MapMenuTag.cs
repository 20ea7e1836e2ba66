using UnityEngine;

/// <summary>
/// MapMenuTag シーン.
/// Its level script is not among the scripts; the other scenes use this class by name to say which
/// scene they were entered from before loading it.
/// </summary>
public class MapMenuTag : MonoBehaviour
{
	public enum eNextScene
	{
		BATTLE = 0,
		ITEM,
		ITEM_TAG,
		PARTS,
		PARTS_TAG,
		GACHA,
		GACHA_TAG,

		MAX,
		NULL = -1
	}

	public static eNextScene s_SourceScene = eNextScene.NULL;
}
