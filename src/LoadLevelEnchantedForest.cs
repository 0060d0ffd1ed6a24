using UnityEngine;

// Important!!! Create a very small collider box.

public class LoadLevelEnchantedForest : MonoBehaviour {
	// Construcor
	public LoadLevelEnchantedForest(){}

	void OnTriggerEnter(Collider other){
		// Reacts to any collider entering, with no tag check.
		AutoFade.LoadLevel("EnchantedForest",3,1,Color.white);
				
	}
}
