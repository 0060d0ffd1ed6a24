using UnityEngine;

/// <summary>
/// The follow camera, on the MainCamera: each LateUpdate it stands maxDistance behind the object
/// tagged "Player" and targetHeight above it, looking at it. Seats and water change the two values.
/// </summary>
public class WowCamera_003 : MonoBehaviour
{
	public float maxDistance = 20;
	public float targetHeight = 3.5f;

	void LateUpdate()
	{
		GameObject target = GameObject.FindWithTag("Player");
		if (target == null) return;
		Vector3 aim = target.transform.position + Vector3.up * targetHeight;
		transform.position = aim - target.transform.forward * maxDistance;
		transform.LookAt(aim);
	}
}
