using System;
using UnityEngine;

[Serializable]
public class ColorAlphaZero : MonoBehaviour
{
	public virtual void Azero()
	{
		// Alpha 0 gives fully transparent white.
		Color white = Color.white;
		white.a = 0f;
	}

	public virtual void Main()
	{
	}
}
