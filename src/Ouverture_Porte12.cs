/*
 * Plays porte's ouverture12 clip when any collider enters this trigger and fermeture12 on exit,
 * and plays porte's AudioSource each time.
 */
using System;
using UnityEngine;

[Serializable]
public class Ouverture_Porte12 : MonoBehaviour
{

	public GameObject porte;
	
	public Ouverture_Porte12()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		porte.animation.Play("ouverture12");
		porte.audio.Play();
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		porte.animation.Play("fermeture12");
		porte.audio.Play();
	}
	
	public virtual void Main()
	{
	}
}
