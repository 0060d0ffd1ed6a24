using UnityEngine;

// Important!!! Create a very small collider box.

public class LoadLevelStationCosmic : MonoBehaviour {
	// Construcor
	public LoadLevelStationCosmic(){}

	void OnTriggerEnter(Collider other){
		// Reacts to any collider entering, with no tag check.
		AutoFade.LoadLevel("StationCosmique",3,1,Color.black);
				
	}
}
