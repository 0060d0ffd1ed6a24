/*
 * Hands the player's floor input to ElevatorControlCenter_02. While the player stays inside, it
 * hides the shared GUI through StaticSwitches, zeroes the player's gravity and shows a floor text
 * field. Pressing Enter copies the typed text to the control center and sets its go flag. Leaving
 * the trigger restores the shared GUI and clears the input.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class ElevatorEntranceTrigger : MonoBehaviour {
	public GUISkin gSkin;
	public string floorNumberYouAre=string.Empty;
	public static int floorNbrYouAre;
	public string desiredFloorNumber=string.Empty;
	private GameObject welcome;
	private GameObject byeBye;
	private GameObject localPlayer;
    MAv_UniversalMove_01 universalMove;
    ElevatorControlCenter_02 elevControl;
	public bool display;
	public bool go;
	public bool inOut;
	GameObject elevatorText;
	GameObject elevatorInOut;
    public static int guiDepth=0;
	
	void Awake (){
	welcome=GameObject.FindWithTag("Welcome");
	byeBye=GameObject.FindWithTag("ByeBye");
	localPlayer=GameObject.FindWithTag("Player");
	// A Player-tagged object must exist when Awake runs, because its components are fetched
	// straight away.
	universalMove=localPlayer.GetComponent<MAv_UniversalMove_01>();
	elevControl=localPlayer.GetComponent<ElevatorControlCenter_02>();
	}
	
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}

void OnTriggerStay (Collider other){
if(other.CompareTag("Player"))
   { 
   StaticSwitches.display=false;
	display=true;
	// Written on every stay call, so the control center's current floor follows the entrance the
	// player stands at.
	elevControl.floorIAm=floorNumberYouAre;
	StaticSwitches.elevatorText=false;
	StaticSwitches.elevatorInOut=false;
	universalMove.gravity=0;
	universalMove.gravityField=false;
    }
}
void OnTriggerExit (Collider other)
   {
	if(other.CompareTag("Player"))
	{
	StaticSwitches.display=true;
	display=false;
	StaticSwitches.elevatorText=true;
	desiredFloorNumber=string.Empty;
	}
  }
	
void OnGUI () {
  GUI.skin=gSkin;
	if(display==true)
	{
	desiredFloorNumber=GUI.TextField(new Rect(Screen.width/2-30, Screen.height/2-240, 60, 30), desiredFloorNumber, 25);
    // Enter is detected on the raw keyDown event by its newline character; the text field above
    // accepts at most 25 characters.
    if(Event.current.type==EventType.keyDown && Event.current.character=='\n')
	{
	elevControl.destinationFloor=desiredFloorNumber;
	universalMove.gravity=0;
	universalMove.gravityField=false;
	elevControl.go=true;
	}
	string displayFloorYouAre="You Are\nat : "+floorNumberYouAre;
	displayFloorYouAre=GUI.TextField(new Rect(Screen.width/2-30, Screen.height/2-290, 60, 40), displayFloorYouAre, 25);
	}
}
}
