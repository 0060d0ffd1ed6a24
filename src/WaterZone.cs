using UnityEngine;


/// <summary>
/// Any collider entering this trigger switches the scene to underwater settings, and leaving
/// switches it back. Fog lives in RenderSettings, which is global, so the last zone or script to
/// run decides the look.
/// </summary>
public class WaterZone : MonoBehaviour {
public float fogDehorsDens= 0.0003F;
public Color fogDehorsCoul;
public float fogSousEauDens = 0.005F;
public Color fogSousEauCoul;
public GameObject blurEffect;
public GameObject joueur;
public GameObject eauInt;
public GameObject eauExt;
public GameObject musiqueExt;
public GameObject sonPlonge;
public GameObject sonSors;
public GameObject sonAmbianceSurface;
public GameObject musiqueInt;

    /// <summary>
    /// Forces the surface state at load so the scene opens with surface fog and no blur, whatever
    /// the editor render settings were.
    /// </summary>
    public void Start () {	

	// Valeurs originales pour le Fog
			RenderSettings.fogDensity = fogDehorsDens;
			RenderSettings.fogColor = fogDehorsCoul;
	// BlurOff
			((Behaviour)blurEffect.GetComponent("Dream")).enabled=false;
					Debug.Log("BlurOff de start");	
}

    /// <summary>
    /// Any collider is accepted here, not just the player.
    /// </summary>
    public void OnTriggerEnter (Collider other) {
	// valeurs améliorées pour le fog
			RenderSettings.fogDensity = fogSousEauDens;
			RenderSettings.fogColor = fogSousEauCoul;
			
	// BlurOn
			((Behaviour)blurEffect.GetComponent("Dream")).enabled=true;
					Debug.Log("BlurOn de Trigger exit panneau");	
	eauExt.active = false;
	eauInt.active = true;
	
	// Le chant des dauphins baisse le volume extérieur, le son en dessous de l'eau arrive sans fade
	musiqueExt.audio.volume = 0;
	sonPlonge.audio.Play();
	
	// Le son de fond de la surface est coupé brutalement par celui de dessous l'eau et la musique arrive lentement
	sonAmbianceSurface.animation.Play("FadeIn3");
	musiqueInt.animation.Play("FadeIn6");
}

    /// <summary>
    /// Mirrors OnTriggerEnter so that every underwater setting is undone on the way out.
    /// </summary>
    public void OnTriggerExit (Collider other) {
	// valeurs orignales pour le fog
			RenderSettings.fogDensity = fogDehorsDens;
			RenderSettings.fogColor = fogDehorsCoul;
	// BlurOff
			((Behaviour)blurEffect.GetComponent("Dream")).enabled=false;
					Debug.Log("BlurOff de trigger enter entree eau");	
	eauExt.active = true;
	eauInt.active = false;
	
	// Le son de l'eau est brutalement remplacé par les chants de dauphins et le bruit ambiant de la mer
	musiqueExt.audio.volume = 1;
	sonSors.audio.Play();
	
	// La musique sous l'eau est amputée sans fade
	if(sonAmbianceSurface.animation.IsPlaying("FadeIn3")) sonAmbianceSurface.animation.Stop("FadeIn3");
	sonAmbianceSurface.audio.volume = 0;
	if (musiqueInt.animation.IsPlaying("FadeIn6")) musiqueInt.animation.Stop("FadeIn6");
	musiqueInt.audio.volume = 0;
	
}
}
