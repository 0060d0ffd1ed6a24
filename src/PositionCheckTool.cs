using UnityEngine;

public class PositionCheckTool : MonoBehaviour
{
	public Transform ObjectToCheck;
	public float YPosition;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Copied every frame so the current height can be watched as a public field in the
		// Inspector.
		YPosition = ObjectToCheck.position.y;
	}
}
