/*
 * DestructionMesure destroys the separately assigned mesure object and leaves the object holding
 * this component in place.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyMesure : MonoBehaviour
{

	public GameObject mesure;

	public DestroyMesure()
	{
	}

	public virtual void DestructionMesure()
	{
		UnityEngine.Object.Destroy(mesure);
	}
	
	public virtual void Main()
	{
	}
}
