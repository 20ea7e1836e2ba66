using UnityEngine;

/// <summary>
/// Purchase シーン.
/// Its level script is not among the scripts; the other scenes use this class by name to say which
/// scene they were entered from before loading it.
/// </summary>
public class Purchase : MonoBehaviour
{
	public enum eNextScene
	{
		MAP = 0,
		ITEM,
		ITEM_TAG,
		BODY_MAKE,
		BODY_MAKE_TAG,
		GACHA,
		RANKING,
		STATUS,
		STATUS_TAG,
		TRAINING,
		TRIVIA,
		OPTION,

		MAX,
		NULL = -1
	}

	public static eNextScene s_SourceScene = eNextScene.NULL;
}
