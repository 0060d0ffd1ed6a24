using UnityEngine;

// Important!!! Create a very small collider box.

public class LoadLevelCiteVaisseau : MonoBehaviour {
	// Construcor
	public LoadLevelCiteVaisseau(){}

	void OnTriggerEnter(Collider other){
		// Reacts to any collider entering, with no tag check.
		AutoFade.LoadLevel("CiteVaisseau",3,1,Color.black);

	}
}
