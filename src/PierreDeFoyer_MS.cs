/*
 * Draws a Home button that, while the GUI switch is off, either moves the player to a home point
 * when in room 33 or loads the scene chosen by homeScene; while the switch is on, it raises an
 * alert instead. GoHome and LoadNextScene run as coroutines that play the main camera's animation
 * and wait one second before moving the transform. LoadNextScene sets keepSplashScreen and
 * timeForNextLevel, which OnGUI reads each frame to draw a full-screen image and progress bar
 * until that time passes. State is shared through StaticSwitches flags, and Start must run first
 * so cam is set.
 */
using System.Collections;

using UnityEngine;




[ExecuteInEditMode]
public class PierreDeFoyer_MS : MonoBehaviour 
{
	public GameObject homePoint;
	public GameObject GM_HomePoint;
	
	public GUISkin gSkin;
	
	/// <summary>
	/// LoadNextScene maps each value to a scene name and one of the nine splash textures; a value
	/// with no case leaves nextLevel and imageToDisplay as they were.
	/// </summary>
	public enum Scene
	{
		UnitaryTempleOne = 3,
		StationCosmique = 4,
		Exotica = 5,
		EnchantedForest = 6,
		UnitaryTempleOne_defense = 7,
		CosmicLife = 8,
		CiteVaisseau = 9,
		Vimana = 10,
		Celestiame_MS = 11
	}

	public Scene homeScene;

	public Vector3 destination;

	private string nextLevel = string.Empty;
	
	private Texture imageToDisplay;
    public Texture imageToDisplay_01;
    public Texture imageToDisplay_02;
    public Texture imageToDisplay_03;
    public Texture imageToDisplay_04;
    public Texture imageToDisplay_05;
    public Texture imageToDisplay_06;
    public Texture imageToDisplay_07;
    public Texture imageToDisplay_08;
    public Texture imageToDisplay_09;
	
	public float timeToDisplayImage;
	
	public bool asynch;
	
	private int roomToLeave;
	public Vector2 barPos0 = new Vector2(350, 90); 
	public Vector2 barSize = new Vector2(15,15);
	
	private float timeForNextLevel;
	private bool keepSplashScreen;
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	/// <summary>
	/// Scales the clamped progression into the label, e.g. 0.25 shows "% 25".
	/// </summary>
	private float percent = 100f;
	public float progression;
	public Color color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
	
	private GameObject cam;
//	*******************************************************************************
//	**	HOME
//	*******************************************************************************
	private string alert05 = "To go home, please click first the \"offSeat\" button !";
	
	
	
	void Start() 
	{
		cam = GameObject.FindWithTag("MainCamera");
	}
	
	void Update() 
	{
	}
	
	void OnGUI()
{
		GUI.skin = gSkin;
		GUI.contentColor = Color.blue;
		
		// The splash branch below sets display to false, so this button is not drawn while a
		// splash shows.
		if (StaticSwitches.display && GUI.Button(new Rect(Screen.width - 50, Screen.height - 50, 47, 43), "Home"))
		{
			if (StaticSwitches.switchGUI == false)
			{
				StartCoroutine(GoHome());
			}
			else
			{
				StaticSwitches.alert = true;
			}
		}

		// As soon as switchGUI is off, the else branch clears alert, so a stale alert does not
		// reappear later.
		if (StaticSwitches.alert == true && StaticSwitches.switchGUI == true )
		{
			GUI.contentColor = Color.yellow;
			// Assigning the field's result back to alert05 keeps any typed text between frames.
			alert05 = GUI.TextField(new Rect((Screen.width/2) - 160 ,(Screen.height/2) - 100 , 320,100), alert05 );
		}
		else
		{
			StaticSwitches.alert = false;
		}

		// This check runs before the division below, so that division never sees zero or negative
		// time left.
		if (Time.time >= timeForNextLevel )
		{
			keepSplashScreen = false;
		}
		GUI.contentColor = color;

		if (keepSplashScreen)
		{
			StaticSwitches.display = false;
			// The fill is the inverse of the seconds left: 4 s gives 0.25, 2 s gives 0.5, and
			// anything under 1 s exceeds 1 and is clamped to a full bar.
			progression = 1.0f/(timeForNextLevel - Time.time);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), imageToDisplay);
			// Draw the background image
			GUI.DrawTexture(new Rect(barPos0.x, Screen.height-barPos0.y, Screen.width / 2, barSize.y), progressBarEmpty);
			// Draw the full bar at the current percentage
			GUI.DrawTexture(new Rect(barPos0.x, Screen.height-barPos0.y, (Screen.width / 2) * Mathf.Clamp01(progression), barSize.y), progressBarFull);
			// Draw the current percentage
			GUI.Label(new Rect(Screen.width / 2, Screen.height-barPos0.y, 100, 20), ("% " + Mathf.Clamp01(progression) * percent));
		}
	}
	
	private IEnumerator GoHome()
	{
		// Room 33 moves the player within the current scene instead of loading homeScene.
		if (StaticSwitches.InRoomId == 33)
		{
			if (cam)
			{
				cam.animation.Play();
				yield return new WaitForSeconds(1.0f);
				
				if (StaticSwitches.levelCode == "111111")
				{
					transform.position =  GM_HomePoint.transform.position;
				}
				else
				{
					transform.position = homePoint.transform.position;
				}
				// Blends into "Vitesse1" over 2 seconds, but the coroutine only waits 0.05 s and
				// does not wait for the blend.
				transform.animation.CrossFade("Vitesse1", 2);
				yield return new WaitForSeconds(0.05f);

			}
			else 
				{
				print(" Player ne trouve pas la camera");
			}
		}
		else
		{
			StartCoroutine(LoadNextScene());
		}
	}
	
	private IEnumerator LoadNextScene()
			{
		switch (homeScene)
			{
		case Scene.UnitaryTempleOne:
		    nextLevel = "UnitaryTempleOne";
		    imageToDisplay = imageToDisplay_01;
			break;
		case Scene.StationCosmique:
			nextLevel = "StationCosmique"; 
			imageToDisplay = imageToDisplay_02;
			break;
		case Scene.Exotica:
			nextLevel = "Exotica"; 
		    imageToDisplay = imageToDisplay_03;
			break;
		case Scene.EnchantedForest:
			nextLevel = "EnchantedForest";
		    imageToDisplay = imageToDisplay_04;
			break;
		case Scene.UnitaryTempleOne_defense:
			nextLevel = "UnitaryTempleOne_defense";
		    imageToDisplay = imageToDisplay_05;
			break;
		case Scene.CosmicLife:
			nextLevel = "CosmicLife";
		    imageToDisplay = imageToDisplay_06;
			break;
		case Scene.CiteVaisseau:
			nextLevel = "CiteVaisseau";
		    imageToDisplay = imageToDisplay_07;
			break;
		case Scene.Vimana:
			nextLevel = "Vimana";
		    imageToDisplay = imageToDisplay_08;
			break;
		case Scene.Celestiame_MS:
			nextLevel = "Celestiame_MS";
		    imageToDisplay = imageToDisplay_09;
			break;

			}
		
		Debug.Log(" dans transferToSceneTrigger, nextLevel = " + nextLevel);

		// Without a camera, the move to destination is skipped, but the scene load below still
		// runs.
		if (cam)
			{
			cam.animation.Play();
			yield return new WaitForSeconds(1.0f);
		
			transform.position = destination;
			
			yield return new WaitForSeconds(0.05f);
			}
		else 
			{
			print(" Player ne trouve pas la camera");
			}
		
		if (asynch == false)
		{
			keepSplashScreen = true;
			timeForNextLevel = Time.time + timeToDisplayImage;
			// The single-frame yield means activated is reset and "complete" logged one frame
			// after this call, without waiting on AutoFade.
			AutoFade.LoadLevel(nextLevel, 3, 1, Color.white);
			yield return 0;
			StaticSwitches.activated = false;
			Debug.Log("Loading : " + nextLevel + " : complete");
		}
		else
		{
			keepSplashScreen = true;
			timeForNextLevel = Time.time + timeToDisplayImage;
			AsyncOperation async = Application.LoadLevelAsync(nextLevel);
			// Suspends until the AsyncOperation reports done, so activated is reset only after the
			// load finishes.
			yield return async;
			StaticSwitches.activated = false;
			Debug.Log("Loading : " + nextLevel + " : complete");
		}
		
	}
}
