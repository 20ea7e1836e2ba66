using UnityEngine;

public partial class MenuServerDataMan : MonoBehaviour
{
	public enum eTagChampion
	{
		NON = 0,
		IWGP_JR_HEAVY,
		IWGP_HEAVY,
		MAX,
		NULL = -1
	}

	public enum eTrainingKind
	{
		NON = 0,

		SQUAT,
		PUSH_UP,
		BREAK_FALL,
		ROPE_WALK,
		BODY_SLUM,

		MAX,
		NULL = -1
	}

	public enum eTrainingMode
	{
		PLAYER = 0,
		NJG,
		MAX,
		NULL = -1
	}
}
