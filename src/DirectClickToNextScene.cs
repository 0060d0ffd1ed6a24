/*
 * Sends the player to another scene when this object's collider, tagged transfert, is clicked.
 * FixedUpdate turns a fresh mouse press into a raycast and, if the ray lands on this object,
 * messages OnMouseDown. OnMouseDown jitters the arrival point, stores the arrival position and
 * rotations in StaticSwitches, destroys humanoids and spells, plays the camera animation and moves
 * the player. It then starts LoadNextScene, which maps the nextScene enum to a scene name and
 * loads it either through AutoFade or asynchronously. Meanwhile OnGUI draws a splash image and
 * progress bar until timeToDisplayImage seconds have passed since the load began.
 */
using UnityEngine;
using System;
using System.Collections;

public class DirectClickToNextScene : MonoBehaviour
{
	/// <summary>
	/// The values start at 3, and only the switch in LoadNextScene turns them into scene names, so
	/// a new member needs a case there or nextLevel keeps its previous value.
	/// </summary>
	public enum Scene
	{
		UnitaryTempleOne = 3,
		StationCosmique = 4,
		Exotica = 5,
		EnchantedForestNight = 6,
		StationDefense = 7,
		CosmicLife = 8,
		CiteVaisseau = 9,
		Vimana = 10,
		Celestiame_MS = 11,
		FairiesIsland = 12,
		Test = 13,
		EnchantedForestDay = 14,
		Propulsion = 15,
		Pavillon = 16,
		SpiralLug = 17,
		Planetoide = 18,
		Pretresses = 19,
		Motu = 20,
		CielAzul = 21,
		Crinaos = 22,
		SeptPlanetes = 23,
		GrandTerrain = 24,
	
	}

	public Scene nextScene;
	/// <summary>
	/// When this is true and destination is set, Start overwrites transferToPosition with
	/// destination's position, so the inspector value is then ignored.
	/// </summary>
	public bool followingArrivalPoint = false;
	public Transform destination;
	public Vector3 transferToPosition = new Vector3(0,0,0);
	public float YRotationAtArrival;
	public float cameraYRotationAtArrival;
	/// <summary>
	/// Only LoadNextScene fills this. The print in OnMouseDown runs before that, so on the first
	/// click it shows an empty name.
	/// </summary>
	private string nextLevel = string.Empty; 
	
	public bool asynch = false;
	public Texture imageToDisplay;
	public float timeToDisplayImage;
	private GameObject player;
	/// <summary>
	/// Holds the Time.time at which the splash ends. keepSplashScreen stays true from the start of
	/// a load until OnGUI sees that time pass.
	/// </summary>
	float timeForNextLevel;
	bool keepSplashScreen;
	private float percent = 100f;
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	public Vector2 barPos0 = new Vector2(350,90);
	public Vector2 barSize = new Vector2(15, 15);
	public Color color = new Color(1,0,0,1);
	public float progression = 0f;

	public bool passed = false;
	/// <summary>
	/// Holds the button state from the previous physics step, so FixedUpdate can tell a new press
	/// from a held one.
	/// </summary>
	private bool mouseWasDown;
	private GameObject NtwkCtrl ;
	private DB_PlayerSpawnController_02 DBPlaySpCtrl;
	private DB_PersonalSpells_03 DBPersoSpells;
	private GameObject lvlCtnr1;
	private GameObject cam;

	// Use this for initialization
	void Start ()
	{
		cam = GameObject.FindWithTag("MainCamera");
		player = GameObject.FindWithTag("Player");
		NtwkCtrl = GameObject.FindWithTag("NetworkController");
		// Start needs objects tagged NetworkController and Player to exist. GetComponent may still
		// return null, and OnMouseDown and LoadNextScene check for that.
		DBPlaySpCtrl = NtwkCtrl.GetComponent<DB_PlayerSpawnController_02>();
		DBPersoSpells = player.GetComponent<DB_PersonalSpells_03>();
		keepSplashScreen = false;
		if (followingArrivalPoint && destination != null)
		{	transferToPosition = destination.transform.position	;}
		Debug.Log(" dans DirectClickToNextScene, transferToPosition x, y, z = " + transferToPosition);
	}

	/// <summary>
	/// passed shows the shared activation flag, refreshed each frame.
	/// </summary>
	void Update()
	{
		passed = StaticSwitches.activated;
	}

	/// <summary>
	/// A press of the button (the first physics step it is down) on this transfer collider starts
	/// its transfer once, whatever other portals hold this script.
	/// </summary>
	void FixedUpdate()
	{
		bool pressed = Input.GetMouseButton(0) && !mouseWasDown;
		mouseWasDown = Input.GetMouseButton(0);
		if (pressed)
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition) ;
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit) && hit.collider.tag == "transfert" && hit.collider.gameObject == gameObject) 
			{
				hit.collider.SendMessage("OnMouseDown");
			}
		}
	}	

	IEnumerator OnMouseDown()
	{
		System.Random r = new System.Random();
		// r.Next(3) adds 0, 1 or 2, and Ceiling then rounds up: x = 10.4 plus 2 gives 13. The
		// result is written back into the field, so offsets from earlier clicks remain in it.
		transferToPosition.x = (int)Math.Ceiling(transferToPosition.x + r.Next(3));
		transferToPosition.z = (int)Math.Ceiling(transferToPosition.z + r.Next(3));
		print ("je suis dans OnMouseDown, vers " + nextLevel + ", ");
		// Arrival position and rotations go into static fields, which outlive the scene change.
		StaticSwitches.arrivingPosition = transferToPosition;
		StaticSwitches.arrivingRotation = YRotationAtArrival;
		StaticSwitches.arrivingCameraRotation = cameraYRotationAtArrival;
		if (DBPlaySpCtrl != null)
		{
			// The spawn controller flags are reset before leaving. This is skipped when the
			// NetworkController has no such component.
			DBPlaySpCtrl.existingPaxVerified = false;
			DBPlaySpCtrl.comingFromOutsideScene = true;
		}
		
		// Remote humanoids and both kinds of spell objects are destroyed before the transfer.
		// FindGameObjectsWithTag returns an empty array when none exist.
		GameObject[] humanoidContainer = GameObject.FindGameObjectsWithTag("Humanoid");
		if (humanoidContainer != null)
		{
			foreach (GameObject humaRemote in humanoidContainer)
			{Destroy(humaRemote);}
		}
		
		
		GameObject[] stopSpell = GameObject.FindGameObjectsWithTag("AvSpell");
		if(stopSpell != null) 
		{
			foreach(GameObject spell in stopSpell)
			{Destroy(spell);}
		}
		
		
		GameObject[] stopItems = GameObject.FindGameObjectsWithTag("Spell");	
		if(stopItems != null) 
		{
			foreach(GameObject spell in stopItems)
			{Destroy(spell);}
		}
		
		
		
		// With a camera, the player is moved one second after the camera animation starts. Without
		// one, the player is not moved here and only the scene load follows.
		if (cam)
		{
			cam.animation.Play();
			yield return new WaitForSeconds(1f);
			player.transform.position = transferToPosition;
			yield return new WaitForSeconds(0.05f);
		}
		else
		{
			print (" Player ne trouve pas la camera");
		}
		
		// The camera animation is played again once for each passenger found; the passengers
		// themselves are not moved.
		GameObject[] passengers = GameObject.FindGameObjectsWithTag("passenger");
		if(passengers.Length > 0)
		{
			foreach (GameObject passenger in passengers)
			{
				if (cam)
				{
					cam.animation.Play();
				}
			}
		}

		StartCoroutine(LoadNextScene());
	}
	
	
	
	
	
	
	IEnumerator LoadNextScene()
	{
		
		// Use a switch statement for telling which levels to load
		switch(nextScene)
		{
		case Scene.UnitaryTempleOne:
			nextLevel = "UnitaryTempleOne";		break;
		case Scene.StationCosmique: 
			nextLevel = "StationCosmique"; 		break;
		case Scene.Exotica: 
			nextLevel = "Exotica"; 				break;
		case Scene.EnchantedForestNight: 
			nextLevel = "EnchantedForest"; 	break;
		case Scene.StationDefense: 
			nextLevel = "StationDefense"; 	break;
		case Scene.CosmicLife: 
			nextLevel = "CosmicLife"; 			break;
		case Scene.CiteVaisseau: 
			nextLevel = "CiteVaisseau"; 		break;
		case Scene.Vimana: 
			nextLevel = "Vimana"; 					break;
		case Scene.Celestiame_MS: 
			nextLevel = "Celestiame_MS"; 		break;
		case Scene.FairiesIsland: 
			nextLevel = "FairiesIsland"; 		break;
		case Scene.Test: 
			nextLevel = "Test"; 	 		break;
		case Scene.EnchantedForestDay: 
			nextLevel = "EFBD"; 	 			break;
		case Scene.Propulsion: 
			nextLevel = "Propulsion"; 	break;
		case Scene.Pavillon: 
			nextLevel = "Pavillon"; 		break;
		case Scene.SpiralLug: 
			nextLevel = "SpiralLug"; 		break;
		case Scene.Planetoide: 
			nextLevel = "Planetoide"; 		break;
		case Scene.Pretresses: 
			nextLevel = "Pretresses"; 		break;
		case Scene.Motu: 
			nextLevel = "Motu"; 		break;
		case Scene.CielAzul: 
			nextLevel = "CielAzul"; 		break;
		case Scene.Crinaos: 
			nextLevel = "Crinaos"; 		break;
		case Scene.SeptPlanetes: 
			nextLevel = "SeptPlanetes"; 		break;
		case Scene.GrandTerrain: 
			nextLevel = "GrandTerrain"; 		break;
		}
		Debug.Log(" dans transferToSceneTrigger, nextLevel = " + nextLevel);
		
		
		// Both branches start the splash timer and remove shuttle spells; they differ only in how
		// the level is loaded.
		if (!asynch)
		{
			keepSplashScreen = true;
			// For example, timeToDisplayImage 5 at Time.time 20 puts the end of the splash at 25.
			timeForNextLevel = Time.time + timeToDisplayImage;

			// Each shuttle's spell is deleted by the first three characters of its object name.
			// Substring throws if a name is shorter than three characters.
			GameObject[] stopShuttle = GameObject.FindGameObjectsWithTag("myShuttle");	
			if(stopShuttle != null) 
			{
				foreach(GameObject spell in stopShuttle)
				{
					if(DBPersoSpells != null)
					{
						string spellname = spell.name.Substring(0,3); // in order to have the right spell-nbr
						DBPersoSpells.DeleteNetworkPersonalSpell(spellname);
					}
				}
			}
			
			AutoFade.LoadLevel(nextLevel, 3.0f, 1f, Color.white);
			yield return(0);
			// activated is cleared one frame after the fade load is requested.
			StaticSwitches.activated = false;
			Debug.Log("Loading : " + nextLevel + " : complete");
		}
		else
		{
			keepSplashScreen = true;
			timeForNextLevel = Time.time + timeToDisplayImage;

			GameObject[] stopShuttle = GameObject.FindGameObjectsWithTag("myShuttle");	
			if(stopShuttle != null) 
			{
				foreach(GameObject spell in stopShuttle)
				{
					if(DBPersoSpells != null)
					{
						string spellname = spell.name.Substring(0,3); // in order to have the right spell-nbr
						DBPersoSpells.DeleteNetworkPersonalSpell(spellname);
					}
				}
			}
			
			AsyncOperation async = Application.LoadLevelAsync(nextLevel);
			// activated is reset as the load starts: the new scene replaces this object, which
			// ends the coroutine.
			StaticSwitches.activated = false;
			yield return async;
			Debug.Log("Loading : " + nextLevel + " : complete");
		}
		
		
		
		
	}
	
	
	
	
	
	
	public void OnGUI()
	{
		GUI.contentColor = color;
		// timeForNextLevel is 0 until a load starts, so the splash stays off before any click.
		if (Time.time >= timeForNextLevel)
		{
			keepSplashScreen = false;
		}
		if (keepSplashScreen)
		{
			Debug.Log(" suis dans keepSplashScreen");
			// While the splash shows, both display and activated are forced false on every GUI
			// pass. Update copies activated into passed, so passed follows it.
			StaticSwitches.display = false;
			// progression is the inverse of the seconds left: 4 s left gives 0.25, and from 1 s
			// left onward the clamped bar is full. The label scales the clamped value by percent,
			// so 0.25 shows as % 25.
			progression = 1 / (timeForNextLevel - Time.time);
			if (imageToDisplay != null)
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), imageToDisplay);
			}
			
			GUI.DrawTexture(new Rect(barPos0.x, Screen.height - barPos0.y, Screen.width / 2, barSize.y), progressBarEmpty);
			GUI.DrawTexture(new Rect(barPos0.x, Screen.height - barPos0.y, Screen.width / 2 * Mathf.Clamp01(progression), barSize.y), progressBarFull);
			GUI.Label(new Rect(Screen.width / 2, (Screen.height - barPos0.y), 100, 20), "% " + Mathf.Clamp01(progression) * percent);
			StaticSwitches.activated = false;
		}
		
	}
	
	
	
	/// <summary>
	/// Puts a SimpleMove06_Anims found on this object or its children into Idle. Nothing happens if
	/// none is found.
	/// </summary>
	void StartIdle()
	{
		
		SimpleMove06_Anims anims = GetComponentInChildren<SimpleMove06_Anims>();
		if(anims)
		{
			Debug.Log(" dans directClickToNextScene, suis dans StartIdle(), script_00");
			anims.Idle();
		}
		
		
	}
	

}
