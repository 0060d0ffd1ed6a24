/*
 * Teleports the Player-tagged object to destination, either when it enters this trigger or, with
 * EnterWithMouse set, when this object is clicked. Both paths play the MainCamera's animation,
 * wait one second, move the player, then wait a further 0.05 seconds. Passengers only replay the
 * camera animation.
 */
using UnityEngine;
using System.Collections;

// Important!!! Create a very small collider box.

public class OnMouseTeleport : MonoBehaviour {
	
	public Transform destination;
	public bool EnterWithMouse = false;
	GameObject cam;
	GameObject flyship;
	GameObject player;
	
	
	
	
	
	
	// Construcor
	public OnMouseTeleport(){}
	
	
	void Awake()
	{
		
	}
	
	
	// Use this for initialization
	void Start () {
		cam  = GameObject.FindWithTag ("MainCamera");
		flyship = GameObject.FindWithTag("Vessel");
		player = GameObject.FindWithTag ("Player");
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	IEnumerator OnTriggerEnter (Collider other)
	{
		if (!EnterWithMouse)
		{
			if (other.CompareTag ("Player") && cam)
			{
				cam.animation.Play();
				// The camera animation runs for one second before the player is moved.
				yield return new WaitForSeconds(1.0f); 
				other.transform.position = destination.transform.position;
				yield return new WaitForSeconds(0.05f);
			}
			
			if (other.CompareTag ("passenger") && cam)
			{
				cam.animation.Play();
			}
		}
	}
	
	
	
	IEnumerator OnMouseDown() 
	{
		if (EnterWithMouse)
		{
			Debug.Log ("c'est avec le click de la souris que je m'active! ");
			if (cam)
			{
				cam.animation.Play();
				yield return new WaitForSeconds(1.0f); 
				player.transform.position = destination.transform.position;
				yield return new WaitForSeconds(0.05f);
			}
			// Plays the camera animation once per passenger found; passengers themselves are not
			// moved.
			GameObject[] passengers = GameObject.FindGameObjectsWithTag("passenger");
			foreach(GameObject passenger in passengers)
			{
				if (cam)
				{
					cam.animation.Play();
				}
			}
		
		}	
	}

}
