/*
 * Plays porte's ouverture06 clip when any collider enters this trigger and fermeture06 on exit,
 * and plays porte's AudioSource each time.
 */
using System;
using UnityEngine;

[Serializable]
public class Ouverture_Porte06 : MonoBehaviour
{

	public GameObject porte;
	
	public Ouverture_Porte06()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		porte.animation.Play("ouverture06");
		porte.audio.Play();
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		porte.animation.Play("fermeture06");
		porte.audio.Play();
	}
	
	public virtual void Main()
	{
	}
}
