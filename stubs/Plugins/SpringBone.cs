// Stands in for SpringBone of the Unity-chan "SpringBone" swaying-bone scripts (outside code): one bone
// that swings its child tip under stiffness, drag and a constant force, kept clear of SpringColliders.
using UnityEngine;

public class SpringBone : MonoBehaviour
{
	public Transform child;
	public Vector3 boneAxis = new Vector3(-1.0f, 0.0f, 0.0f);
	public float radius = 0.05f;
	public float stiffnessForce = 0.01f;
	public float dragForce = 0.4f;
	public Vector3 springForce = new Vector3(0.0f, -0.0001f, 0.0f);
	public SpringCollider[] colliders;

	private float springLength;
	private Quaternion localRotation;
	private Vector3 currTipPos;
	private Vector3 prevTipPos;
	private bool started;

	private void Awake()
	{
		localRotation = transform.localRotation;
	}

	private void Begin()
	{
		started = true;
		if (child == null) return;
		springLength = Vector3.Distance(transform.position, child.position);
		currTipPos = child.position;
		prevTipPos = child.position;
	}

	// Called by SpringManager once a frame, after the animation has placed the bones.
	internal void UpdateSpring()
	{
		if (!started) Begin();
		if (child == null) return;
		float dt = Time.deltaTime;
		if (dt <= 0.0f) return;
		float sqrDt = dt * dt;
		Transform trs = transform;

		trs.localRotation = localRotation;
		Vector3 force = trs.rotation * (boneAxis * stiffnessForce) / sqrDt;
		force += (prevTipPos - currTipPos) * dragForce / sqrDt;
		force += springForce / sqrDt;

		Vector3 temp = currTipPos;
		currTipPos = (currTipPos - prevTipPos) + currTipPos + (force * sqrDt);
		currTipPos = ((currTipPos - trs.position).normalized * springLength) + trs.position;

		if (colliders != null)
		{
			foreach (SpringCollider col in colliders)
			{
				if (col == null) continue;
				Vector3 colPos = col.transform.position;
				if (Vector3.Distance(currTipPos, colPos) <= (radius + col.radius))
				{
					Vector3 normal = (currTipPos - colPos).normalized;
					currTipPos = colPos + (normal * (radius + col.radius));
					currTipPos = ((currTipPos - trs.position).normalized * springLength) + trs.position;
				}
			}
		}
		prevTipPos = temp;

		Vector3 aimVector = trs.TransformDirection(boneAxis);
		Quaternion aimRotation = FromToRotation(aimVector, currTipPos - trs.position);
		trs.rotation = aimRotation * trs.rotation;
	}

	// The shortest rotation that turns direction a onto direction b.
	private static Quaternion FromToRotation(Vector3 a, Vector3 b)
	{
		a = a.normalized;
		b = b.normalized;
		if (a.sqrMagnitude == 0.0f || b.sqrMagnitude == 0.0f) return Quaternion.identity;
		float dot = Vector3.Dot(a, b);
		if (dot < -0.999999f)
		{
			Vector3 axis = Vector3.Cross(Vector3.right, a);
			if (axis.sqrMagnitude < 1E-06f) axis = Vector3.Cross(Vector3.up, a);
			return Quaternion.AngleAxis(180.0f, axis);
		}
		Vector3 c = Vector3.Cross(a, b);
		Quaternion q = new Quaternion(c.x, c.y, c.z, 1.0f + dot);
		float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
	}
}
