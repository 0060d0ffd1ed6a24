/*
 * Coroutine that, once started, fires three shots from lazerN with clip "LazerNP1", then four from
 * lazer with "LazerP1". Each shot plays, stops and replays the clip 0.01 seconds apart so it
 * restarts from the beginning, then plays that object's audio.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Lazer3Nuage : MonoBehaviour
{
	public GameObject lazer;
	public GameObject lazerN;
	public virtual IEnumerator  LazerP1 (){
		
		// Shots start at 3, 9.02 and 13.04 seconds after launch for lazerN, then at 19.06, 23.08,
		// 26.10 and 30.12 for lazer. Each replay follows 0.02 seconds later, and frame timing can
		// push all of these slightly back.
		yield return new WaitForSeconds(3);
		
		
		lazerN.animation.Play("LazerNP1");
		yield return new WaitForSeconds(.01f);
		lazerN.animation.Stop();
		yield return new WaitForSeconds(.01f);
		lazerN.animation.Play("LazerNP1");
		lazerN.audio.Play();
		yield return new WaitForSeconds(6);
		
		
		
		lazerN.animation.Play("LazerNP1");
		yield return new WaitForSeconds(.01f);
		lazerN.animation.Stop();
		yield return new WaitForSeconds(.01f);
		lazerN.animation.Play("LazerNP1");
		lazerN.audio.Play();
		yield return new WaitForSeconds(4);
		
		
		
		lazerN.animation.Play("LazerNP1");
		yield return new WaitForSeconds(.01f);
		lazerN.animation.Stop();
		yield return new WaitForSeconds(.01f);
		lazerN.animation.Play("LazerNP1");
		lazerN.audio.Play();
		yield return new WaitForSeconds(6);
		
		
		lazer.animation.Play("LazerP1");
		yield return new WaitForSeconds(.01f);
		lazer.animation.Stop();
		yield return new WaitForSeconds(.01f);
		lazer.animation.Play("LazerP1");
		lazer.audio.Play();
		yield return new WaitForSeconds(4);
		
		
		
		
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
		yield return new WaitForSeconds(4);
		
		
		
		
		lazer.animation.Play("LazerP1");
		yield return new WaitForSeconds(.01f);
		lazer.animation.Stop();
		yield return new WaitForSeconds(.01f);
		lazer.animation.Play("LazerP1");
		lazer.audio.Play();
		
		
	}
}
