/*
 * Cycles scene lighting presets from an on-screen Time button. compteur is the only state, and it
 * selects which branch of OnGUI sets RenderSettings and toggles the light groups. Awake switches
 * every light group off, so no group is lit until the first press.
 */
using UnityEngine;

/// <summary>
/// The Time button cycles four presets (1 aube, 2 jour, 3 crepuscule, 4 nuit). Each sets the
/// skybox, ambient, fog density and fog colour, switches off the previous preset's active light
/// group and enables its own.
/// </summary>
[ExecuteInEditMode()]
public class DayNightSwitch : MonoBehaviour {
	public GUISkin gSkin;
	public Material skybox_1;
	public Material skybox_2;
	public Material skybox_3;
	public Material skybox_4;

	public float fogDensity_1;
	public float fogDensity_2;
	public float fogDensity_3;
	public float fogDensity_4;
	
	public Color fogColor_1;
	public Color fogColor_2;
	public Color fogColor_3;
	public Color fogColor_4;

	public Color ambientLight_1;
	public Color ambientLight_2;
	public Color ambientLight_3;
	public Color ambientLight_4;

	public GameObject allLights;
	public GameObject aubeActiveLights;
	public GameObject aubeInactiveLights;
	public GameObject jourActiveLights;
	public GameObject jourInactiveLights;
	public GameObject crepusculeActiveLights;
	public GameObject crepusculeInactiveLights;
	public GameObject nuitActiveLights;
	public GameObject nuitInactiveLights;
	Skybox sb;
	/// <summary>
	/// Preset index from 1 to 4; the value 5 never survives a press, because the first branch wraps
	/// it back to 1.
	/// </summary>
	int compteur;
	// Use this for initialization
	void Awake () {
		if(allLights!=null)allLights.SetActive(false);
		if(aubeActiveLights!=null)aubeActiveLights.SetActive(false);
		if(aubeInactiveLights!=null)aubeInactiveLights.SetActive(false);
		if(jourActiveLights!=null)jourActiveLights.SetActive(false);
		if(jourInactiveLights!=null)jourInactiveLights.SetActive(false);
		if(crepusculeActiveLights!=null)crepusculeActiveLights.SetActive(false);
		if(crepusculeInactiveLights!=null)crepusculeInactiveLights.SetActive(false);
		if(nuitActiveLights!=null)nuitActiveLights.SetActive(false);
		if(nuitInactiveLights!=null)nuitInactiveLights.SetActive(false);
		// Starting at 2 means the first press advances to 3, crepuscule, and later presses go 4,
		// 1, 2, 3 and so on. Awake leaves RenderSettings alone, so the scene keeps its own
		// settings until then.
		compteur=2;
	}
	

	void OnGUI () {
	GUI.skin=gSkin;
	GUI.contentColor=Color.blue;
		if (StaticSwitches.display==true)
			{
			if (GUI.Button(new Rect(Screen.width-250, Screen.height-50, 43, 43),"Time"))
			   {
			   compteur++;
			   // The wrap branch sets compteur to 1 before the equality checks below, so exactly
			   // one preset runs per press: 5 becomes 1, and the checks for 2, 3 and 4 all fail.
			   if(compteur>=5)
			     {
				 compteur=1;
				 print("Aube");	
				 RenderSettings.skybox=skybox_1;
				 RenderSettings.ambientLight=ambientLight_1;
				 RenderSettings.fogDensity=fogDensity_1;
				 RenderSettings.fogColor=fogColor_1;
				if(allLights!=null)
				 {
				 allLights.SetActive(false);
				 }
				// Each preset disables only the active group of the preset before it in the cycle,
				// so the order 4, 1, 2, 3 must hold for exactly one active group to stay lit.
				if(nuitActiveLights!=null)nuitActiveLights.SetActive(false);
				if(aubeInactiveLights!=null)
				{
				// The inactive groups are only ever switched off in this class.
				aubeInactiveLights.SetActive(false);
				}
				if(aubeActiveLights!=null)
				 {
				 aubeActiveLights.SetActive(true);
				 }
				 }
			   if(compteur==2)
			    {
				print("Jour");
				 RenderSettings.skybox=skybox_2;
				 RenderSettings.ambientLight=ambientLight_2;
				 RenderSettings.fogDensity=fogDensity_2;
				 RenderSettings.fogColor=fogColor_2;
				if(allLights!=null)
				 {
				 allLights.SetActive(false);
				 }
				if(aubeActiveLights!=null)aubeActiveLights.SetActive(false);
				if(jourInactiveLights!=null)
				 {
				 jourInactiveLights.SetActive(false);
				 }
				if(jourActiveLights!=null)
				 {
				 jourActiveLights.SetActive(true);
				 }
				}
			   if(compteur==3)
			    {
				print("Crepuscule");
				 RenderSettings.skybox=skybox_3;
				 RenderSettings.ambientLight=ambientLight_3;
				 RenderSettings.fogDensity=fogDensity_3;
				 RenderSettings.fogColor=fogColor_3;
				if(allLights!=null)
				 {
				 allLights.SetActive(false);
				 }
				if(jourActiveLights!=null)jourActiveLights.SetActive(false);
				if(crepusculeInactiveLights!=null)
				 {
				 crepusculeInactiveLights.SetActive(false);
				 }
				if(crepusculeActiveLights!=null)
				 {
				 crepusculeActiveLights.SetActive(true);
				 }
				}
			   if(compteur==4)
			    {
				print("Nuit");
				 RenderSettings.skybox=skybox_4;
				 RenderSettings.ambientLight=ambientLight_4;
				 RenderSettings.fogDensity=fogDensity_4;
				 RenderSettings.fogColor=fogColor_4;
				if(crepusculeActiveLights!=null)crepusculeActiveLights.SetActive(false);
				if(nuitInactiveLights!=null)
				{
				nuitInactiveLights.SetActive(false);
				}
				if(allLights!=null)
				{
				// allLights is switched on only by the night preset and off by the other three.
				allLights.SetActive(true);
				 }
				 if(nuitActiveLights!=null)
				 {
				 nuitActiveLights.SetActive(true);
				 }
				}
             }
		    }
	}
}
