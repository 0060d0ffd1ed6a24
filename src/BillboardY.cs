/*
 * Each frame, aims the object at the camera's position moved to the object's own height.
 */
using System;
using UnityEngine;

[Serializable]
// Screen-align object and keep only Y orientation.
public class BillboardY : MonoBehaviour
{
	public Camera cameraToLookAt;
	
	public virtual void Update()
	{
		Vector3 v = cameraToLookAt.transform.position - transform.position;
		// Zeroing x and z keeps only the height gap. Example: with the object at the origin and
		// the camera at (3,5,4), v becomes (0,5,0) and the target becomes (3,0,4).
		v.x = v.z = 0;
		transform.LookAt(cameraToLookAt.transform.position - v);
	}
	
	public virtual void Main()
	{
	}
}
