/*
 * Switches between outdoor and underwater looks as colliders enter or leave this trigger. Start
 * and OnTriggerExit restore the outdoor fog, at a default density of 0.0003, and disable the Dream
 * blur. OnTriggerExit also shows eauExt. OnTriggerEnter applies the underwater fog, at a default
 * density of 0.005, enables the blur and swaps eauExt for eauInt. Fog lives in global
 * RenderSettings, so these values replace whatever fog was set before.
 */
using System;
using UnityEngine;

[Serializable]
public class flou : MonoBehaviour
{
	public float fogDehorsDens = 0.0003f;

	public Color fogDehorsCoul;

	public float fogSousEauDens = 0.005f;

	public Color fogSousEauCoul;

	public GameObject blurEffect;

	public GameObject joueur;

	public GameObject eauInt;

	public GameObject eauExt;

	public virtual void Start()
	{
		RenderSettings.fogDensity = fogDehorsDens;
		RenderSettings.fogColor = fogDehorsCoul;
		blurEffect.GetComponent<Dream>().enabled = false;
		Debug.Log("BlurOff de start");
	}

	/// <summary>
	/// Any collider entering fires this, not only the joueur field.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		Debug.Log("BlurOn de Trigger exit panneau");
		RenderSettings.fogDensity = fogSousEauDens;
		RenderSettings.fogColor = fogSousEauCoul;
		blurEffect.GetComponent<Dream>().enabled = true;
		eauExt.active = false;
		eauInt.active = true;
	}

	public virtual void OnTriggerExit(Collider other)
	{
		Debug.Log("BlurOff de trigger enter entree eau");
		RenderSettings.fogDensity = fogDehorsDens;
		RenderSettings.fogColor = fogDehorsCoul;
		blurEffect.GetComponent<Dream>().enabled = false;
		eauExt.active = true;
		eauInt.active = false;
	}

	public virtual void Main()
	{
	}
}
