using System;
using UnityEngine;

[Serializable]
public class GestionAura : MonoBehaviour
{
	public Transform other;
	
	public GameObject aura;
	
	public virtual void Update()
	{
		bool oui = true;
		float distance = Vector3.Distance(other.position, transform.position);
		if (ActivTrig.auractive == oui)
		{
			// The alpha grows with distance, for example 10 units gives 0.8; beyond 12.5 units it
			// goes above 1.
			float scoreRate = distance*0.08f;
			Color aurarender = aura.renderer.material.color;
			aurarender.a = scoreRate;
			aura.renderer.material.color = aurarender;
		}
		else
		{
			int non = 0;
			Color aurarender = aura.renderer.material.color;
			aurarender.a = non;
			aura.renderer.material.color = aurarender;
		}
	}
	
	public virtual void Main()
	{
	}
}
