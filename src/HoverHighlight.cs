/*
 * Turns this object white while the pointer is over it, plays interro's animation and a click
 * sound, and shows mouse. On exit it restores the color cached in Start and hides mouse.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HoverHighlight : MonoBehaviour
{
	public Color initialColor;
	public GameObject interro;
	public GameObject mouse;
	public AudioClip clickme;
	public virtual void  Start (){
		initialColor = renderer.material.color;
	}
	public virtual void  OnMouseEnter (){
		renderer.material.color = Color.white;
		interro.animation.Play();
		audio.PlayOneShot(clickme);
		mouse.active = true;
	}
	/// <summary>
	/// Runs as a coroutine, ending with a brief replay of interro's animation between two stops.
	/// </summary>
	public virtual IEnumerator  OnMouseExit (){
		renderer.material.color = initialColor;
		mouse.active = false;
		interro.animation.Stop();
		yield return new WaitForSeconds(.01f);
		interro.animation.Play();
		yield return new WaitForSeconds(.01f);
		interro.animation.Stop();
	}
}
