/*
 * While ActivTrig.auractive is set, sets the aura material's alpha each frame from the distance
 * between other and this object; otherwise sets the alpha to zero.
 */
using System;
using UnityEngine;

[Serializable]
public class GestionAura : MonoBehaviour
{
	public Transform other;
	
	public GameObject aura;
	
	public virtual void Update()
	{
		float distance = Vector3.Distance(other.position, transform.position);
		if (ActivTrig.auractive)
		{
			Color aurarender = aura.renderer.material.color;
			// Alpha grows linearly with distance: 5 units gives 0.4, and 12.5 units reaches 1.
			aurarender.a = distance*0.08f;
			aura.renderer.material.color = aurarender;
		}
		else
		{
			Color aurarender = aura.renderer.material.color;
			aurarender.a = 0;
			aura.renderer.material.color = aurarender;
		}
	}
	
	public virtual void Main()
	{
	}
}
