using UnityEngine;

/// <summary>
/// Static, so every elevator reads one shared value; with several instances, the last Start to run
/// sets it.
/// </summary>
public class ElevatorZeroReference : MonoBehaviour {
	
	//zero for the elevators, to know if the object is low or high
	
	public static float zeroPosition;
	// Use this for initialization
	void Start () {
		zeroPosition = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
