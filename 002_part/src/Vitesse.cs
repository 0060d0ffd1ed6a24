using System;
using UnityEngine;

[Serializable]
public class Vitesse : MonoBehaviour
{
	public GameObject joueur;
	
	/// <summary>
	/// The checks are not exclusive, so if several keys are held the last one checked wins; each
	/// blend lasts 2 seconds.
	/// </summary>
	public virtual void Update()
	{
		if (Input.GetKey("f1"))
		{
			joueur.animation.CrossFade("Vitesse1", 2);
		}
		if (Input.GetKey("f2"))
		{
			joueur.animation.CrossFade("Vitesse2", 2);
		}
		if (Input.GetKey("f3"))
		{
			joueur.animation.CrossFade("Vitesse3", 2);
		}
		if (Input.GetKey("f4"))
		{
			joueur.animation.CrossFade("Vitesse4", 2);
		}
	}
	
	public virtual void Main()
	{
	}
}
