/*
 * Plays porte's ouverture09 clip when any collider enters this trigger and fermeture09 on exit,
 * and plays porte's AudioSource each time.
 */
using System;
using UnityEngine;

[Serializable]
public class Ouverture_Porte09 : MonoBehaviour
{

	public GameObject porte;
	
	public Ouverture_Porte09()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		porte.animation.Play("ouverture09");
		porte.audio.Play();
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		porte.animation.Play("fermeture09");
		porte.audio.Play();
	}
	
	public virtual void Main()
	{
	}
}
