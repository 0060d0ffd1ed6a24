/*
 * SoundZero sets this object's AudioSource volume to zero without stopping playback.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundMuter : MonoBehaviour
{

	public virtual void SoundZero()
	{
		this.audio.volume = 0;
	}
	
	public virtual void Main()
	{
	}
}
