using System;
using UnityEngine;

[Serializable]
public class Fondu : MonoBehaviour
{
	public GameObject tex;

	public virtual void WtoTran()
	{
		// tex needs an Animation component with a "FonduOut" clip.
		tex.animation.Play("FonduOut");
	}

	public virtual void TrantoW()
	{
		// tex needs an Animation component with a "FonduIn" clip.
		tex.animation.Play("FonduIn");
	}

	public virtual void Main()
	{
	}
}
