// Stands in for SpringManager of the Unity-chan "SpringBone" swaying-bone scripts (outside code): steps its
// SpringBones each LateUpdate while the component is enabled.
using UnityEngine;

public class SpringManager : MonoBehaviour
{
	public SpringBone[] springBones;

	private void LateUpdate()
	{
		if (springBones == null) return;
		for (int i = 0; i < springBones.Length; i++)
		{
			if (springBones[i] != null) springBones[i].UpdateSpring();
		}
	}
}
