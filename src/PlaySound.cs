/*
 * Son starts the AudioSource on this object, restarting it from the beginning if it is already
 * playing.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaySound : MonoBehaviour
{

	public virtual void Son()
	{
		this.audio.Play();
	}
	
	public virtual void Main()
	{
	}
}
