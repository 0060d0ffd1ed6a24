/*
 * Toggles a GameObject on and off with a key. When temp is set, the key instead hides it and a
 * coroutine shows it again after latence seconds, then sets temp back so the next press repeats
 * the blink.
 */
using UnityEngine;
using System.Collections;

public class AppearDisappear_02 : MonoBehaviour {
	public GameObject element;
	public string ActiveKey=string.Empty;
	public bool onOff;
	public bool temp;
	public float latence;

	// Use this for initialization
	void Awake () {
		// The element starts hidden.
		element.SetActiveRecursively(false);
		onOff=false;
	}
	
	// Update is called once per frame
	void Update () {
	if(Input.GetKeyDown(ActiveKey))
	    {
		if(temp==false)
		  {
		  if(onOff==false){element.SetActiveRecursively(true);onOff=true;}
		  else {element.SetActiveRecursively(false);onOff=false;}
		 }
		else
		 {
		 element.SetActiveRecursively(false);
		 temp=false; onOff=false;
		 StartCoroutine(Delayed(latence));
		 }
	    }
	}
	
    IEnumerator Delayed(float delay) 
	 {
     yield return new WaitForSeconds(delay);
	 element.SetActiveRecursively(true);
	 temp=true;onOff=true;
     } 
}
