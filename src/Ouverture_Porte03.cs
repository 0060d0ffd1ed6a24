/*
 * Plays porte's ouverture03 clip when any collider enters this trigger and fermeture03 on exit,
 * and plays porte's AudioSource each time.
 */
using System;
using UnityEngine;

[Serializable]
public class Ouverture_Porte03 : MonoBehaviour
{

	public GameObject porte;
	
	public Ouverture_Porte03()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		porte.animation.Play("ouverture03");
		porte.audio.Play();
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		porte.animation.Play("fermeture03");
		porte.audio.Play();
	}
	
	public virtual void Main()
	{
	}
}
