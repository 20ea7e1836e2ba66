using UnityEngine;

/// <summary>
/// EllaLioStage シーン.
/// Its level script is not among the scripts; the other scenes use this class by name to say which
/// scene they were entered from before loading it.
/// </summary>
public class EllaLioStage : MonoBehaviour
{
	public enum eNextScene
	{
		ITEM = 0,
		PARTS,
		GACHA,

		MAX,
		NULL = -1
	}

	public static eNextScene s_SourceScene = eNextScene.NULL;
}
