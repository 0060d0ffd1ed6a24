/*
 * Shows a pair of dice on text meshes. The die named SixSidedDie_01 writes its value followed by
 * "+", and SixSidedDie_02 writes its value, "=" and the sum with otherDie, so 3 and 4 give "3+"
 * and "4=7".
 */
using UnityEngine;

public class DieValue : MonoBehaviour {
    
    public GameObject textMesh;
    public GameObject otherDie;
    public int currentValue;

    private TextMesh textMeshComponent;
    private DieValue dieValueScript;
    
	void Update () {
        GameObject textMeshObject = GameObject.Find ( textMesh.name );
        textMeshComponent = textMeshObject.GetComponent<TextMesh> ();
        
        if ( transform.name == "SixSidedDie_01" ) {
            textMeshComponent.text = currentValue.ToString () + "+";
        }
        else if ( transform.name == "SixSidedDie_02" ) {
            dieValueScript = otherDie.GetComponent<DieValue> ();
            int otherValue = dieValueScript.currentValue;
            
            textMeshComponent.text = currentValue.ToString () + "=" + ( currentValue + otherValue );
        }
	}
}
