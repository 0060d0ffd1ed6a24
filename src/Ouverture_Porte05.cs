/*
 * Plays porte's ouverture05 clip when any collider enters this trigger and fermeture05 on exit,
 * and plays porte's AudioSource each time.
 */
using System;
using UnityEngine;

[Serializable]
public class Ouverture_Porte05 : MonoBehaviour
{

	public GameObject porte;
	
	public Ouverture_Porte05()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		porte.animation.Play("ouverture05");
		porte.audio.Play();
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		porte.animation.Play("fermeture05");
		porte.audio.Play();
	}
	
	public virtual void Main()
	{
	}
}
