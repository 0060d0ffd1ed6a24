/*
 * Coroutine that, once started, fires three shots from lazerN with clip "LazerNP1", then four from
 * lazer with "LazerP1". Each shot plays, stops and replays the clip 0.01 seconds apart so it
 * restarts from its first frame, then plays that object's audio.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Lazer4Nuage : MonoBehaviour
{
	public GameObject lazer;
	public GameObject lazerN;
	public virtual IEnumerator  LazerP1 (){
		
		// Shots start at 4, 9.02 and 14.04 seconds after launch for lazerN, then at 17.06, 22.08,
		// 26.10 and 29.12 for lazer. Each replay follows 0.02 seconds later, and frame timing can
		// push all of these slightly back.
		yield return new WaitForSeconds(4);
		
		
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
		
		
	}
}
