/*
 * Plays porte's ouverture10 clip when any collider enters this trigger and fermeture10 on exit,
 * and plays porte's AudioSource each time.
 */
using System;
using UnityEngine;

[Serializable]
public class Ouverture_Porte10 : MonoBehaviour
{

	public GameObject porte;
	
	public Ouverture_Porte10()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		porte.animation.Play("ouverture10");
		porte.audio.Play();
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		porte.animation.Play("fermeture10");
		porte.audio.Play();
	}
	
	public virtual void Main()
	{
	}
}
