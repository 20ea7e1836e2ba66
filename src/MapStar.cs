using UnityEngine;

/// <summary>
/// MapStar シーン.
/// Its level script is not among the scripts; the other scenes use this class by name to say which
/// scene they were entered from before loading it.
/// </summary>
public class MapStar : MonoBehaviour
{
	public enum eNextScene
	{
		MAIN_MENU = 0,
		BATTLE,
		ITEM,
		PARTS,
		RANKING,

		MAX,
		NULL = -1
	}

	public static eNextScene s_SourceScene = eNextScene.NULL;
}
