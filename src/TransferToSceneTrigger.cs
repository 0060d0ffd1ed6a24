using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System; 
/// <summary>
/// When the player enters the trigger, this stores the arrival pose, resets spawn flags, destroys
/// remote avatars and spells, moves the player and loads nextScene.
/// </summary>
public class TransferToSceneTrigger : MonoBehaviour {
			
    /// <summary>
    /// EnchantedForestDay loads the scene named "EFBD". Every other value loads a scene with its
    /// own name.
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
		GrandTerrain = 24
	}

	public Scene nextScene;
	
	public Vector3 transferToPosition = new Vector3(0,0,0);
	/// <summary>
	/// rand.Next(n) gives 0 to n-1, so 8 gives an offset of 0 to 7 on x and z. 0 always gives 0,
	/// and a negative value throws.
	/// </summary>
	public int randomSurface = 8;
	public float YRotationAtArrival;
	public float cameraYRotationAtArrival;

	private string nextLevel = string.Empty;
	
	public bool asynch;
	
	// Gui variables
	public Texture imageToDisplay;
	public float timeToDisplayImage;
	
	private float timeForNextLevel;
	private bool keepSplashScreen;
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	private float percent = 100f;
	public float progression;
	
	public Vector2 barPos0 = new Vector2(350, 90); 
	public Vector2 barSize = new Vector2(15,15);

	public bool passed;
	public Color color = new Color(1.0f, 0.0f, 0.0f, 1.0f);

	private GameObject player;
	private GameObject NtwkCtrl;
	private DB_PlayerSpawnController_02 DBPlaySpCtrl;
	private DB_PersonalSpells_03 DBPersoSpells;
	private GameObject lvlCtnr1;
	/// <summary>
	/// Objects tagged Player and NetworkController must exist when Start runs. Otherwise
	/// FindWithTag returns null and GetComponent throws.
	/// </summary>
	void Start () {
		player = GameObject.FindWithTag("Player");
		NtwkCtrl = GameObject.FindWithTag("NetworkController");
		DBPlaySpCtrl = NtwkCtrl.GetComponent<DB_PlayerSpawnController_02>();
		DBPersoSpells = player.GetComponent<DB_PersonalSpells_03>();		
		keepSplashScreen = false;
	}
	void Update ( )
	{
		passed = StaticSwitches.activated;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			MonoBehaviour.print("je suis dans le trigger de charge de scene, vers "+ nextLevel + ", ");
	
			//######################################
			// on passe le vector de déplacement à la variable statique ! j'aime pas du tout ça ...
			
				StaticSwitches.arrivingPosition = transferToPosition ;
				StaticSwitches.arrivingRotation = YRotationAtArrival ; // hyper important qu'on se place bien à l'arrivée d'un transfert;
				StaticSwitches.arrivingCameraRotation = cameraYRotationAtArrival ; // hyper important qu'on se place bien à l'arrivée d'un transfert;

			//     ************************************
				if (DBPlaySpCtrl != null)
				{
					DBPlaySpCtrl.existingPaxVerified = false; // il faut remettre cette variable à false, pour que ça reparte bien !
					DBPlaySpCtrl.comingFromOutsideScene = true;
				}

				//########  On détruit les spells de liaison des joueurs distants ...
				Debug.Log("ai trouve la scene_1_container,active");
				
				// on cherche tous les objets comportant un tag Humanoid à l'aide de "F("
				GameObject[] items = GameObject.FindGameObjectsWithTag("Humanoid");
				// on vérifie qu'il y a des résultats
				if (items != null)
				{
					// pour chaque objet trouvé, on apelle la méthode Destroy(xxx);
					foreach (GameObject plyr in items)
					{
						// j'essaye de supprimer les personnages déjà comptés
						Destroy(plyr);
					}
				// on cherche tous les objets comportant un tag AvSpell à l'aide de "F("
				}
				// Destroy only takes effect at the end of the frame, so these objects are still
				// present for the rest of this call.
				GameObject[] spellsAvatars = GameObject.FindGameObjectsWithTag("AvSpell");
				// on vérifie qu'il y a des résultats
				if (spellsAvatars != null)
				{
					// pour chaque objet trouvé, on apelle la méthode Destroy(xxx);
					foreach (GameObject spll in spellsAvatars)
					{
						Destroy(spll);
					}
				}
				GameObject[] spells = GameObject.FindGameObjectsWithTag("Spell");
				// on vérifie qu'il y a des résultats
				if (spells != null)
				{
					// pour chaque objet trouvé, on apelle la méthode Destroy(xxx);
					foreach (GameObject spell in spells)
					{
						Destroy(spell);
					}
				}

				// on change un peu le point d'arrivée
				System.Random rand = new System.Random( ) ;

				// Example: x = 10.3 with a draw of 5 gives Ceiling(15.3) = 16. The result is
				// written back into the field, so each entry shifts the point again.
				// StaticSwitches.arrivingPosition was set before this step, so it keeps the
				// unshifted value.
				transferToPosition.x = (int)Math.Ceiling(transferToPosition.x + rand.Next(randomSurface));
				transferToPosition.z = (int)Math.Ceiling(transferToPosition.z + rand.Next(randomSurface));

				// Only the collider that entered is moved. The scene load starts after the move.
				other.transform.position = transferToPosition;
				StartCoroutine(LoadNextScene());
		}
	}
	
	private IEnumerator LoadNextScene()
				{
		// A value with no case keeps the previous nextLevel, which is empty on the first load.
		switch (nextScene)
				{
		case Scene.UnitaryTempleOne:
			nextLevel = "UnitaryTempleOne";
				break;
		case Scene.StationCosmique:
				nextLevel = "StationCosmique"; 
				break;
		case Scene.Exotica:
				nextLevel = "Exotica"; 
				break;
		case Scene.EnchantedForest:
				nextLevel = "EnchantedForest";
				break;
		case Scene.UnitaryTempleOne_defense:
				nextLevel = "UnitaryTempleOne_defense";
				break;
		case Scene.CosmicLife:
				nextLevel = "CosmicLife";
				break;
		case Scene.CiteVaisseau:
				nextLevel = "CiteVaisseau";
				break;
		case Scene.Vimana:
				nextLevel = "Vimana";
				break;
		case Scene.Celestiame_MS:
				nextLevel = "Celestiame_MS";
				break;
		case Scene.FairiesIsland:
				nextLevel = "FairiesIsland";
				break;
		case Scene.Test:
				nextLevel = "Test";
				break;
		case Scene.EnchantedForestDay:
				nextLevel = "EFBD";
				break;
		case Scene.Propulsion:
				nextLevel = "Propulsion";
				break;
		case Scene.Pavillon:
				nextLevel = "Pavillon";
				break;
		case Scene.SpiralLug:
				nextLevel = "SpiralLug";
				break;
		case Scene.Planetoide:
				nextLevel = "Planetoide";
				break;
		case Scene.Pretresses:
				nextLevel = "Pretresses";
				break;
		case Scene.Motu:
				nextLevel = "Motu";
				break;
		case Scene.CielAzul:
				nextLevel = "CielAzul";
				break;
		case Scene.Crinaos:
				nextLevel = "Crinaos";
				break;
		case Scene.SeptPlanetes:
				nextLevel = "SeptPlanetes";
				break;
		case Scene.GrandTerrain:
				nextLevel = "GrandTerrain";
				break;

		}
		
		Debug.Log(" dans transferToSceneTrigger, nextLevel = " + nextLevel); 
		
		if (asynch == false)
				{
			keepSplashScreen = true;
			timeForNextLevel = Time.time + timeToDisplayImage;
			// on détruit les spells mélangeurs ...
			GameObject[] stopShuttle  = GameObject.FindGameObjectsWithTag ("myShuttle");
			// Both branches remove the shuttle spells before loading, so they do not carry into
			// the next scene.
			if (stopShuttle != null)
			{
				foreach(GameObject spell in stopShuttle)
				{
					
					// Without a DB_PersonalSpells_03 on the player, no shuttle spell is deleted.
					if (DBPersoSpells != null)
					{
						// Names shorter than three characters make Substring throw.
						string spellname = spell.name.Substring(0,3); // on garde les 3 premiers caracteres pour le nom
						DBPersoSpells.DeleteNetworkPersonalSpell (spellname);
					}
				}
			}

			AutoFade.LoadLevel(nextLevel, 3, 1, Color.white);
			// Waits only one frame before activated is reset.
			yield return 0;
			StaticSwitches.activated = false;
			Debug.Log("Loading : " + nextLevel + " : complete");
				}
				else
				{
			
			keepSplashScreen = true;
			timeForNextLevel = Time.time + timeToDisplayImage;
			
			GameObject[] stopShuttle  = GameObject.FindGameObjectsWithTag ("myShuttle");
			if (stopShuttle != null)
			{
				foreach(GameObject spell in stopShuttle)
				{
					
					if (DBPersoSpells != null)
					{
						string spellname = spell.name.Substring(0,3); // on garde les 3 premiers caracteres pour le nom
						DBPersoSpells.DeleteNetworkPersonalSpell (spellname);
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
		if (Time.time >= timeForNextLevel )
		{
			keepSplashScreen = false;
		}
			
		if (keepSplashScreen)
		{
			// Hides the Home button while the splash is showing.
			StaticSwitches.display = false;
			// Same curve as the home button: one over the seconds left, clamped to 0..1. With 4 s
			// left it is 25 %, and at 1 s or less it is 100 %.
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
}
