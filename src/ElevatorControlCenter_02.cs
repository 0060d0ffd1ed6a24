/*
 * Eases this object's height toward a requested floor with Mathf.SmoothDamp while go is set; the
 * elevator entrance trigger writes floorIAm, destinationFloor and go.
 */
using UnityEngine;
public class ElevatorControlCenter_02 : MonoBehaviour {
	public string floorIAm;
	public string destinationFloor;
	int floorNbrIAm;
	int choosedFloor;
	float verticalDistanceToMove;
	public int topFloorNumber;
	public int lowestfloorNumber;
	public float floorHeight;
	public float coefCompensation;
	public bool go;
    CharacterController controller;
    MAv_UniversalMove_01 universalMove;
	float yVelocity;
	public float smoothTime = 0.3F;

    void Awake(){
	controller=transform.GetComponent<CharacterController>();
	universalMove=transform.GetComponent<MAv_UniversalMove_01>();
	}
	// Use this for initialization
	void Start () {
	destinationFloor=string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
	if(go==true && !string.IsNullOrEmpty(destinationFloor))
	  { 
		// Both strings must hold integer text, because int.Parse throws otherwise. Requests are
		// clamped, so with topFloorNumber 10 a request of 15 becomes 10.
		choosedFloor=int.Parse(destinationFloor);
		floorNbrIAm=int.Parse(floorIAm);
	    if(choosedFloor>=topFloorNumber)choosedFloor=topFloorNumber;
	    if(choosedFloor<=lowestfloorNumber)choosedFloor=lowestfloorNumber;
		float yPosFloorChoosed;
		// Floor 4 with floorHeight 3 and coefCompensation 0.5 gives 12.5, which is then offset by
		// ElevatorZeroReference.zeroPosition.
		yPosFloorChoosed=choosedFloor*floorHeight;
		yPosFloorChoosed+=coefCompensation;
		if(choosedFloor>floorNbrIAm)
		    {
		    verticalDistanceToMove=(choosedFloor-floorNbrIAm)*floorHeight;
		    }
		 else if(choosedFloor<floorNbrIAm)
		   {
		   verticalDistanceToMove=(floorNbrIAm-choosedFloor)*floorHeight;
		   }
		
	  float yPosFinal=yPosFloorChoosed+ElevatorZeroReference.zeroPosition;
	  
	  float newYpos = Mathf.SmoothDamp(transform.position.y, yPosFinal, ref yVelocity, smoothTime);
      transform.position = new Vector3(transform.position.x, newYpos, transform.position.z); 
	  
	    }
	 else return;
	 // The request is cleared and go drops only when the requested floor equals floorIAm.
	 if(choosedFloor==floorNbrIAm){go=false;destinationFloor=string.Empty;}
	}
}
