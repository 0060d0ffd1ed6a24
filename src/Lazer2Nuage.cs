/*
 * Coroutine that, once started, fires a timed laser sequence: three shots from lazerN with clip
 * "LazerNP1", then four from lazer with "LazerP1". Each shot plays the clip, stops it and plays it
 * again 0.01 seconds apart, so the clip restarts even if it was still running. It then plays the
 * object's audio.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Lazer2Nuage : MonoBehaviour
{
	public GameObject lazer;
	public GameObject lazerN;
	public virtual IEnumerator  LazerP1 (){
		
		// Shots start at 2, 7.02 and 12.04 seconds after launch for lazerN, then at 17.06, 20.08,
		// 25.10 and 28.12 for lazer. Each replay comes 0.02 seconds after its shot, and frame
		// timing can make all of them slightly later.
		yield return new WaitForSeconds(2);
		
		
		lazerN.animation.Play("LazerNP1");
		yield return new WaitForSeconds(.01f);
		lazerN.animation.Stop();
		yield return new WaitForSeconds(.01f);
		lazerN.animation.Play("LazerNP1");
		lazerN.audio.Play();
		yield return new WaitForSeconds(5);
		
		
		
		lazerN.animation.Play("LazerNP1");
		yield return new WaitForSeconds(.01f);
		lazerN.animation.Stop();
		yield return new WaitForSeconds(.01f);
		lazerN.animation.Play("LazerNP1");
		lazerN.audio.Play();
		yield return new WaitForSeconds(5);
		
		
		
		lazerN.animation.Play("LazerNP1");
		yield return new WaitForSeconds(.01f);
		lazerN.animation.Stop();
		yield return new WaitForSeconds(.01f);
		lazerN.animation.Play("LazerNP1");
		lazerN.audio.Play();
		yield return new WaitForSeconds(5);
		
		
		lazer.animation.Play("LazerP1");
		yield return new WaitForSeconds(.01f);
		lazer.animation.Stop();
		yield return new WaitForSeconds(.01f);
		lazer.animation.Play("LazerP1");
		lazer.audio.Play();
		yield return new WaitForSeconds(3);
		
		
		
		
		lazer.animation.Play("LazerP1");
		yield return new WaitForSeconds(.01f);
		lazer.animation.Stop();
		yield return new WaitForSeconds(.01f);
		lazer.animation.Play("LazerP1");
		lazer.audio.Play();
		yield return new WaitForSeconds(5);
		
		
		
		
		lazer.animation.Play("LazerP1");
		yield return new WaitForSeconds(.01f);
		lazer.animation.Stop();
		yield return new WaitForSeconds(.01f);
		lazer.animation.Play("LazerP1");
		lazer.audio.Play();
		yield return new WaitForSeconds(3);
		
		
		
		
		lazer.animation.Play("LazerP1");
		yield return new WaitForSeconds(.01f);
		lazer.animation.Stop();
		yield return new WaitForSeconds(.01f);
		lazer.animation.Play("LazerP1");
		lazer.audio.Play();
		
		
	}
}
