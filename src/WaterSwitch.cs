/*
 * Toggles the sonSurface and sonDeep fades when a collider leaves this trigger, choosing the
 * direction by whether switcheur is active. DeDeepA plays FadeIn3 on sonSurface and FadeOut3 on
 * sonDeep, then deactivates both switchers. DeSurfaceA does the reverse and activates them, so
 * unguarded exits alternate direction. An active boutonInt or boutonExt blocks its direction.
 */
using System;
using UnityEngine;

[Serializable]
public class WaterSwitch : MonoBehaviour
{

	public GameObject joueur;
	public GameObject switcheur;
	public GameObject switcheur2;
	public GameObject boutonExt;
	public GameObject boutonInt;
	public GameObject sonSurface;
	public GameObject sonDeep;
	
	public virtual void OnTriggerExit(Collider other)
	{
		if (switcheur.active)
		{
			DeDeepA();
		}
		else
		{
			DeSurfaceA();
		}
	}
	
	public virtual void DeDeepA()
	{
		// Returning here leaves the switchers unchanged, so the next exit retries the same
		// direction.
		if (boutonInt.active)
		{
			return;
		}
		// This branch does not return, so the fade block below still runs afterwards.
		if (sonSurface.animation.IsPlaying("FadeIn3"))
		{
			switcheur.active = false;
			switcheur2.active = false;
		}
		// CrossFade blends out of a fade still in progress. The else path uses Play, which starts
		// each clip from its beginning.
		if (sonSurface.animation.IsPlaying("FadeOut3"))
		{
			sonSurface.animation.CrossFade("FadeIn3");
			sonDeep.animation.CrossFade("FadeOut3");
			switcheur.active = false;
			switcheur2.active = false;
		}
		else
		{
			sonSurface.animation.Play("FadeIn3");
			sonDeep.animation.Play("FadeOut3");
			switcheur.active = false;
			switcheur2.active = false;
		}
	}
	
	public virtual void DeSurfaceA()
	{
		if (boutonExt.active)
		{
			return;
		}
		if (sonDeep.animation.IsPlaying("FadeIn3"))
		{
			switcheur.active = true;
			switcheur2.active = true;
		}
		if (sonDeep.animation.IsPlaying("FadeOut3"))
		{
			sonDeep.animation.CrossFade("FadeIn3");
			sonSurface.animation.CrossFade("FadeOut3");
			switcheur.active = true;
			switcheur2.active = true;
		}
		else
		{
			sonDeep.animation.Play("FadeIn3");
			sonSurface.animation.Play("FadeOut3");
			switcheur.active = true;
			switcheur2.active = true;
		}
	}
	
	public virtual void Main()
	{
	}
}
