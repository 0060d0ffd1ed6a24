/*
 * Plays porte's ouverture clip when any collider enters this trigger and fermeture on exit, and
 * plays porte's AudioSource each time.
 */
using System;
using UnityEngine;

[Serializable]
public class Ouverture_Porte : MonoBehaviour
{

	public GameObject porte;
	
	public Ouverture_Porte()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		porte.animation.Play("ouverture");
		porte.audio.Play();
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		porte.animation.Play("fermeture");
		porte.audio.Play();
	}
	
	public virtual void Main()
	{
	}
}
