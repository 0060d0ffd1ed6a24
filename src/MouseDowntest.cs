/*
 * While the left button is held, casts a ray from the main camera through the cursor each frame
 * and logs the hit collider's name, tag, point and position; OnMouseDown logs when this collider
 * is clicked.
 */
using UnityEngine;

public class MouseDowntest : MonoBehaviour {
	// Construcor
	public MouseDowntest(){}

	void Update(){
		if (Input.GetMouseButton(0)){
		Debug.Log ("down");
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)){
		Debug.Log ("Name = " + hit.collider.name);
		Debug.Log ("Tag = " + hit.collider.tag);
		Debug.Log ("Hit Point = " + hit.point);
		Debug.Log ("Object position = " + hit.collider.gameObject.transform.position);
		Debug.Log ("--------------");	
			}
		}	
	}

	void OnMouseDown(){
	Debug.Log ("c'est avec le click de la souris que je m'active! ");
	}
	
}
