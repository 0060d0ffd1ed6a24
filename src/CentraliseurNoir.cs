/*
 * Holds five static scores, which Score1 to Score5 set by name, and sums them into megaScore.
 * Update starts EnvoiScore whenever switchy is false. The coroutine sets switchy before its first
 * yield, so the sum is recomputed and logged once, and again only after the 15-second wait clears
 * the flag.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CentraliseurNoir : MonoBehaviour
{

	[NonSerialized]
	public static float score1;
	[NonSerialized]
	public static float score2;
	[NonSerialized]
	public static float score3;
	[NonSerialized]
	public static float score4;
	[NonSerialized]
	public static float score5;
	[NonSerialized]
	public static float megaScore;
	
	public bool switchy;
	
	public virtual void Update()
	{
		if (!switchy)
		{
			StartCoroutine(EnvoiScore());
		}
	}
	
	public virtual IEnumerator EnvoiScore()
	{
		switchy = true;
		// Example: scores of 2, 3, 0, 0 and 5 give a megaScore of 10.
		megaScore = score1 + score2 + score3 + score4 + score5;
		Debug.Log(RuntimeServices.op_Addition("le score megaScore est ", megaScore));
		yield return new WaitForSeconds(15);
		switchy = false;
	}
	
	public virtual void Main()
	{
	}
}
