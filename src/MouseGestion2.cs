/*
 * Drives a star's hover and click animations with three door flags, each gating one mouse event.
 * Hovering enables exit and click. Leaving resets to hover only. Clicking sets the static
 * question2 and closes all three flags, so the object stops responding.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseGestion2 : MonoBehaviour
{

	public GameObject star;
	public GameObject flash;
	public bool door1;
	public bool door2;
	public bool door3;
	
	[NonSerialized]
	public static bool question2;
	
	/// <summary>
	/// Only door1 starts false, so hovering is the first event that acts.
	/// </summary>
	public MouseGestion2()
	{
		door2 = true;
		door3 = true;
	}

	public virtual void OnMouseOver()
	{
		if (!door1)
		{
			star.animation.Play("Starappear");
			door1 = true;
			door2 = false;
			door3 = false;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if (!door2)
		{
			star.animation.Play("Stardisappear");
			door1 = false;
			door2 = true;
			door3 = true;
		}
	}
	
	public virtual void OnMouseDown()
	{
		if (!door3)
		{
			star.animation.Play("Stardisappeardestroy");
			flash.animation.Play("flash");
			question2 = true;
			door1 = true;
			door2 = true;
			door3 = true;
		}
	}
	
	public virtual void Main()
	{
	}
}
