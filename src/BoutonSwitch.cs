/*
 * Shows the bouton object while a collider is inside this trigger and hides it again on exit.
 */
using System;
using UnityEngine;

[Serializable]
public class BoutonSwitch : MonoBehaviour
{

	public GameObject bouton;
	
	public virtual void OnTriggerEnter()
	{
		bouton.active = true;
	}
	
	public virtual void OnTriggerExit()
	{
		bouton.active = false;
	}
	
	public virtual void Main()
	{
	}
}
