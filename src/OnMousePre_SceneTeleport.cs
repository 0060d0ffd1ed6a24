/*
 * Teleports the player to the orbital object, either by walking into this trigger or, with
 * EnterWithMouse set, by clicking it. In trigger mode, OnTriggerEnter plays the camera animation,
 * waits a second and moves the player onto orbital's position. In click mode, FixedUpdate raycasts
 * a new press onto this object and messages OnMouseDown, which clones orbital and places the
 * player near the clone at a random offset.
 */
using UnityEngine;
using System.Collections;
using System;


public class OnMousePre_SceneTeleport : MonoBehaviour {

	public enum Scene
	{
		UnitaryTempleOne = 3,
		StationCosmique = 4,
		Exotica = 5,
		EnchantedForestNight = 6,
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
		GrandTerrain = 24,
		
	}
	
	public Scene prepaSceneName;				
	public GameObject orbital;
	public bool EnterWithMouse = false;
	/// <summary>
	/// This is the exclusive upper bound for each random axis offset: 40 allows 0 to 39 units.
	/// </summary>
	public int randomSphere = 40;
	private bool onePass;
	private bool mouseWasDown;
	private GameObject cam;
	private GameObject player;
	
	
	
	// Use this for initialization
	void Start () {

		onePass = false;
		cam = GameObject.FindWithTag("MainCamera");
		player = GameObject.FindWithTag("Player");
	}
	
	
	// Only the first physics step of a press clicks this portal, however long the button is held
	// and whatever other portals hold this script.
	void FixedUpdate()
	{
		bool pressed = Input.GetMouseButton(0) && !mouseWasDown;
		mouseWasDown = Input.GetMouseButton(0);
		if (EnterWithMouse)
		{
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
	}
	
	
	IEnumerator OnTriggerEnter(Collider other)
	{
		if (!EnterWithMouse)
		{

			if(other.CompareTag("Player") && cam)
			{
				cam.animation.Play();
				yield return new WaitForSeconds(1f);
				// orbital must be assigned. A passenger entering only triggers the camera
				// animation and the same pauses, without being moved.
				other.transform.position = orbital.transform.position;
				yield return new WaitForSeconds(0.05f);
			}
			if(other.CompareTag("passenger") && cam)
			{
				cam.animation.Play();
				yield return new WaitForSeconds(1f);
				yield return new WaitForSeconds(0.05f);

			}
		}
		
	}
	
	
	
	
	void OnTriggerExit(Collider other)
	{
		if (!EnterWithMouse)
		{
			if(other.CompareTag("Player"))
			{
				// This only clears onePass; trigger mode never sets it.
				onePass = false;
			}
		}
	}
	
	
	IEnumerator OnMouseDown()
	{
		if (EnterWithMouse)
		{
			// onePass keeps a click during a teleport from starting another; it is cleared once the
			// teleport is done.
			if (!onePass)
			{
				// Each click clones orbital, and the clone stays in the scene after the move.
				GameObject destination = Instantiate(orbital) as GameObject;
				onePass = true;
				if (cam)
				{
					cam.animation.Play();
					yield return new WaitForSeconds(1f);
					System.Random r = new System.Random();
					Vector3 myPosition = destination.transform.position ;					
					// Each axis gets r.Next(randomSphere) added and is then rounded up: x = 5.2
					// plus 17 gives 23.
					myPosition.x = (int)Math.Ceiling(myPosition.x + r.Next(randomSphere));
					myPosition.y = (int)Math.Ceiling(myPosition.y + r.Next(randomSphere));
					myPosition.z = (int)Math.Ceiling(myPosition.z + r.Next(randomSphere));
					player.transform.position = myPosition;
					yield return new WaitForSeconds(0.05f);
				}
				else
				{
					print (" Player ne trouve pas la camera");
				}
				onePass = false;
			}

			// This runs even while onePass blocks the teleport, replaying the camera animation
			// once for each passenger found.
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
			
		}
		
	}

	
}
