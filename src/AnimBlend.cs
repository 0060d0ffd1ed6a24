/*
 * Half a second after start, cross-fades this object's animation to "fly" over two seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AnimBlend : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.5f);
		animation.CrossFade("fly", 2f);
	}

	public virtual void Main()
	{
	}
}
