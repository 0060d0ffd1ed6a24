/*
 * Swaps which water object is shown. While a collider is inside this trigger, eauInt is active and
 * eauExt is hidden; exiting restores eauExt.
 */
using System;
using UnityEngine;

[Serializable]
public class EauTrigger : MonoBehaviour
{

	public GameObject eauExt;
	public GameObject eauInt;
	
	public virtual void OnTriggerEnter()
	{
		eauExt.active = false;
		eauInt.active = true;
	}
	
	public virtual void OnTriggerExit()
	{
		eauExt.active = true;
		eauInt.active = false;
	}
	
	public virtual void Main()
	{
	}
}
