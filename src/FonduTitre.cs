/*
 * Plays the "FonduOut" or "FonduIn" clip on tex's Animation component, one clip per public method.
 */
using System;
using UnityEngine;

[Serializable]
public class FonduTitre : MonoBehaviour
{
	public GameObject tex;

	public virtual void WtoTranTitre()
	{
		tex.animation.Play("FonduOut");
	}

	public virtual void TrantoWTitre()
	{
		tex.animation.Play("FonduIn");
	}

	public virtual void Main()
	{
	}
}
