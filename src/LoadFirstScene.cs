/*
 * Additively loads the Celestiame_MS scene the first time the player enters this trigger. Awake
 * fixes the arrival point, which is either the linked spawn point or this object's own position.
 * The trigger then writes that point and the arrival rotations into StaticSwitches and sets
 * activated before starting the asynchronous load.
 */
using UnityEngine;
using System.Collections;

public class LoadFirstScene : MonoBehaviour
{

	public bool followingArrivalPoint = false;
	public Transform spawnPointLinked;
	private Vector3 transferToPosition;
	public float YRotationAtArrival = 183;
	public float cameraYRotationAtArrival = 180;
	public bool FSPass;

	void Awake ()
	{
		FSPass = false;
		
		if (followingArrivalPoint)
		{
			if (spawnPointLinked != null)
			{
				transferToPosition = spawnPointLinked.transform.position;
			}
			else
			{
				transferToPosition = transform.position;
			}
		}
		else
		{
			transferToPosition = transform.position;
		}
		Debug.Log(" dans LoadFirstScene, transferToPosition x, y, z = " + transferToPosition);
	}
	

	void OnTriggerEnter(Collider other) 
	{
		if(other.CompareTag("Player") && !FSPass)
		{
			StaticSwitches.arrivingPosition = transferToPosition;
			StaticSwitches.arrivingRotation = YRotationAtArrival;
			StaticSwitches.arrivingCameraRotation = cameraYRotationAtArrival;
			StaticSwitches.activated = true;
			
			print ("je suis dans le trigger de charge de scene_01, le nom de mon parent est " + transform.name);
			
			StartCoroutine(LoadNextScene()); 
			
			// Setting FSPass right after the coroutine starts keeps repeated entries from loading
			// the scene again; only Awake clears it.
			FSPass = true;		
		}
	}
	
	
	
	IEnumerator LoadNextScene()
	{
		print ("je suis dans LoadFirstScene, vers scene_01");
		
		AsyncOperation async = Application.LoadLevelAdditiveAsync("Celestiame_MS");
		yield return async;
		print (" dans loadFirstScene, je viens de charger la scene : " + Application.loadedLevelName);
		
		Debug.Log("Loading complete");
	}
	
}
