/*
 * Once this object carries the Cible tag, which Vigilance assigns, computes preclasse from cible's
 * x scale one time; switchy blocks later frames.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GetClass : MonoBehaviour
{

	public GameObject cible;
	public float preclasse;
	public bool switchy;
	
	public virtual void Update()
	{
		if (this.tag == "Cible" && !switchy)
		{
			Definir();
		}
	}
	
	public virtual void Definir()
	{
		switchy = true;
		// Example: an x scale of 2500 gives a preclasse of 0.5.
		preclasse = cible.transform.localScale.x / 5000;
		Debug.Log(RuntimeServices.op_Addition("preclasse vaut ", preclasse));
	}
	
	public virtual void Main()
	{
	}
}
