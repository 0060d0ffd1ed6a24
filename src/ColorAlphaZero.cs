using System;
using UnityEngine;

[Serializable]
public class ColorAlphaZero : MonoBehaviour
{
	public virtual void Azero()
	{
		// Alpha 0 makes the object fully transparent white.
		Color white = Color.white;
		white.a = 0f;
		renderer.material.color = white;
	}

	public virtual void Main()
	{
	}
}
