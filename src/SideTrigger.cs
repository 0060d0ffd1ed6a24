/*
 * Each face trigger writes its faceValue into the parent die's DieValue on entry, so the last face
 * touched wins.
 */
using UnityEngine;

public class SideTrigger : MonoBehaviour {
	
    public int faceValue;
    public Transform myParent;
    
    private DieValue dieValueComponent;
	
	void Start () {}
	
	void Update () {}
	
	void OnTriggerEnter ( Collider other ) {
        dieValueComponent = myParent.GetComponent<DieValue> ();
        dieValueComponent.currentValue = faceValue;        
	}
	
	
	
}
