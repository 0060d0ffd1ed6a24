/*
 * Destruction removes the GameObject holding this component. Unity carries out the destroy after
 * the current update loop.
 */
using System;
using UnityEngine;

[Serializable]
public class Destroy : MonoBehaviour
{
	public virtual void Destruction()
	{
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public virtual void Main()
	{
	}
}
