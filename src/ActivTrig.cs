/*
 * Raises the static auractive flag when any collider enters this trigger and clears it on exit.
 * GestionAura reads the flag each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class ActivTrig : MonoBehaviour
{

	[NonSerialized]
	public static bool auractive;
	
	public virtual void OnTriggerEnter(Collider other)
	{
		auractive = true;
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		auractive = false;
	}
	
	public virtual void Main()
	{
	}
}
