using System;
using UnityEngine;

[Serializable]
public class ColorAlphaOne : MonoBehaviour
{
	public virtual void Aone()
	{
		// Alpha 1 makes the object fully opaque white.
		Color white = Color.white;
		white.a = 1f;
		renderer.material.color = white;
	}

	public virtual void Main()
	{
	}
}
