/*
 * Plays porte's ouverture11 clip when any collider enters this trigger and fermeture11 on exit,
 * and plays porte's AudioSource each time.
 */
using System;
using UnityEngine;

[Serializable]
public class Ouverture_Porte11 : MonoBehaviour
{

	public GameObject porte;
	
	public Ouverture_Porte11()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		porte.animation.Play("ouverture11");
		porte.audio.Play();
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		porte.animation.Play("fermeture11");
		porte.audio.Play();
	}
	
	public virtual void Main()
	{
	}
}
