// Stands in for SpringCollider of the Unity-chan "SpringBone" swaying-bone scripts (outside code): a sphere,
// centred on its transform, that SpringBone tips are kept out of.
using UnityEngine;

public class SpringCollider : MonoBehaviour
{
	public float radius = 0.5f;
}
