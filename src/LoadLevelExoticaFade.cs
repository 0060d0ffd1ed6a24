using UnityEngine;

// Important!!! Create a very small collider box.

public class LoadLevelExoticaFade : MonoBehaviour {
	// Construcor
	public LoadLevelExoticaFade(){}
	public Vector3 destination;

	void OnTriggerEnter(Collider other){
		if (other.CompareTag("Player"))
		{
			AutoFade.LoadLevel("Exotica",3,1,Color.white);
			// The player is moved in the same call that starts the fade and load.
			other.transform.position = destination;
		}
				
	}
}
