/*
 * Plays porte's ouverture01 clip when any collider enters this trigger and fermeture01 on exit,
 * and plays porte's AudioSource each time.
 */
using System;
using UnityEngine;

[Serializable]
public class Ouverture_Porte01 : MonoBehaviour
{

	public GameObject porte;
	
	public Ouverture_Porte01()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		porte.animation.Play("ouverture01");
		porte.audio.Play();
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		porte.animation.Play("fermeture01");
		porte.audio.Play();
	}
	
	public virtual void Main()
	{
	}
}
