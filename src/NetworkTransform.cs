using UnityEngine;

/// <summary>
/// The last position and rotation of an object that were sent or received.
/// </summary>
public class NetworkTransform
{
	private GameObject obj;
	public Vector3 position;
	public Quaternion rotation;

	public NetworkTransform(GameObject obj)
	{
		this.obj = obj;
		position = obj.transform.position;
		rotation = obj.transform.rotation;
	}

	/// <summary>
	/// Remembers the object's position and rotation and returns true when it moved or turned since
	/// they were last remembered.
	/// </summary>
	public bool UpdateIfDifferent()
	{
		if (obj.transform.position == position && obj.transform.rotation == rotation) return false;
		position = obj.transform.position;
		rotation = obj.transform.rotation;
		return true;
	}
}
