/*
 * Each frame, turns this object so its forward axis points at cam, tilting on every axis.
 */
using System;
using UnityEngine;

[Serializable]
public class Billboard_ : MonoBehaviour
{

	public Transform cam;
	
	public Billboard_()
	{
	}
	public virtual void Update()
	{
		transform.LookAt(cam.transform);
	}
	
	public virtual void Main()
	{
	}
}
