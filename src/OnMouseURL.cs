/*
 * Opens URL_ToOpen with Application.OpenURL when the Player-tagged object enters this trigger, or
 * instead when this object is clicked if EnterWithMouse is set.
 */
using UnityEngine;

public class OnMouseURL : MonoBehaviour {
	
	public string URL_ToOpen = string.Empty;
	public bool EnterWithMouse = false;
	GameObject player;
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag ("Player");
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (!EnterWithMouse)
		{
			if (other.CompareTag ("Player"))
			{
				Application.OpenURL(URL_ToOpen);
			}
		}
	}
	
	void OnMouseDown()
	{
		if (EnterWithMouse){
			Application.OpenURL(URL_ToOpen);
		}	
	}
}
