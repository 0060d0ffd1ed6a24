using UnityEngine;


/// <summary>
/// Only restores surface fog and turns off the blur (the "Dream" component) on entry; sound and
/// water objects are left as they are.
/// </summary>
public class SortieEau : MonoBehaviour {

public float fogDehorsDens= 0.0003F;
public Color fogDehorsCoul;
public GameObject blurEffect;
public GameObject joueur;

    public void Start () {	

	// Valeurs originales pour le Fog
			RenderSettings.fogDensity = fogDehorsDens;
			RenderSettings.fogColor = fogDehorsCoul;
	// BlurOff
			((Behaviour)blurEffect.GetComponent("Dream")).enabled=false;
					Debug.Log("BlurOff de start");	
}

    public void OnTriggerEnter (Collider other) {
	// valeurs orignales pour le fog
			RenderSettings.fogDensity = fogDehorsDens;
			RenderSettings.fogColor = fogDehorsCoul;
	// BlurOff
			((Behaviour)blurEffect.GetComponent("Dream")).enabled=false;
					Debug.Log("BlurOff de trigger enter entree eau");	
}
}
