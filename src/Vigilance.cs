/*
 * When a collider tagged Nuage enters, sets AlertCentralisor's static alerte and clears busy and
 * vigilance. It then retags the collider Cible, so the same collider no longer passes the Nuage
 * check.
 */
using System;
using UnityEngine;

[Serializable]
public class Vigilance : MonoBehaviour
{

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Nuage")
		{
			AlertCentralisor.busy = false;
			AlertCentralisor.vigilance = false;
			AlertCentralisor.alerte = true;
			Debug.Log("Nuage detecte, ALERTE!!!!");
			other.tag = "Cible";
		}
	}
	
	public virtual void Main()
	{
	}
}
