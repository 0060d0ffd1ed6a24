using System;
using UnityEngine;

[Serializable]
public class ColorAlphaOne : MonoBehaviour
{
	public virtual void Aone()
	{
		// Alpha 1 gives fully opaque white.
		Color white = Color.white;
		white.a = 1f;
	}

	public virtual void Main()
	{
	}
}
