/*
 * Trigger volume that moves the player into a SmartFox room while they stay inside it. Start
 * resolves the inspector-chosen roomNow into a room name. OnTriggerStay then starts ChangeRoom,
 * which joins that room and sets the shared StaticSwitches.activated flag, so later stays skip the
 * join until other code clears it. It can also switch on the player's gravity field, and it
 * cross-fades any animated collider to the clip picked by vitesse. StaticSwitches.display is
 * raised both in Start and on each join.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartFoxClientAPI;
using SmartFoxClientAPI.Data;

public class ChangeRoomAtArrival : MonoBehaviour {

	
	public Rooms roomNow;
	
	public bool gravityNow = false;
	
	/// <summary>
	/// Only the member names are used here: Start turns each one into the identical string, so
	/// renaming a member changes the room joined, and the numeric values are not read.
	/// </summary>
	public enum Rooms{
		Room_00=33, Room_01=34, Room_02=35, Room_03=36, Room_04=37, Room_05=38, Room_06=39, Room_07=40, 
		Room_08=41, Room_09=42, Room_10=43, Room_11=44, Room_12=45, Room_13=46, Room_14=47, Room_15=48, Room_16=49,
		Room_17=50, Room_18=51, Room_19=52, Room_20=53, Room_21=54
	}
	/// <summary>
	/// Selects the clip that OnTriggerStay cross-fades: Vitesse_01 plays "Vitesse1", and so on up
	/// to Vitesse_04 playing "Vitesse4".
	/// </summary>
	public enum SpeedFromHere{
		Vitesse_01, Vitesse_02, Vitesse_03, Vitesse_04
	}
	public SpeedFromHere vitesse;
	
	private GameObject localPlayer;
	private string nextRoom;
	private MAv_UniversalMove_01 univMoveScrpt;
	
	public bool passed;
	
	public bool vesselpassengersChecked;
	public bool existingPaxVerified;
	
	/// <summary>
	/// Guards the room-name mapping in Start; it is set true once Start has run and reset by
	/// OnTriggerExit.
	/// </summary>
	private bool switchOnce = false;
	
	GameObject NtwkCtrl;
	DB_PlayerSpawnController_02 PlSpwCtrlScrpt;
	GameObject flyship_01;
	DB_VesselSeatsManagement_02 chairScript;
	
	
	private string loginErrorMessage = string.Empty;
	private string extensionName2 = "SSY";
	
	 public static SmartFoxClientAPI.SmartFoxClient GetClient(){
        return SmartFox.Connection;
    }
	 
	 public bool debug = true;
	
	private SmartFoxClientAPI.SmartFoxClient smartFox = null;
	
	void Awake () {
	}
	
	void Start () {
		
		Debug.Log(" dans ChangeRoomAtArrival, Start(), StaticSwitches.activated = " + StaticSwitches.activated);
		
		// The forward nudge happens only while no room change is active; Translate moves
		// Time.deltaTime units along the player's local forward, about 0.016 at 60 frames per
		// second.
		if(!StaticSwitches.activated){
			localPlayer = GameObject.FindGameObjectWithTag("Player");
			
			 if ( localPlayer   != null ) {
				univMoveScrpt = localPlayer.GetComponent<MAv_UniversalMove_01>();
				Debug.Log(" LocalPlayer est present dans Start");
				localPlayer.transform.Translate(Vector3.forward * Time.deltaTime);
			}
		}
		
    	NtwkCtrl = GameObject.FindGameObjectWithTag("NetworkController");
    	PlSpwCtrlScrpt = NtwkCtrl.GetComponent<DB_PlayerSpawnController_02>();
		
		smartFox = GetClient();
		
	// Maps roomNow to the name passed to JoinRoom, so Room_07 gives "Room_07"; a value outside the
	// enum leaves nextRoom null.
	if(!switchOnce){	switch(roomNow){
					case Rooms.Room_00:
					nextRoom = "Room_00";
					break;
					case Rooms.Room_01:
					nextRoom = "Room_01";
					break;
					case Rooms.Room_02:
					nextRoom = "Room_02";
					break;
					case Rooms.Room_03:
					nextRoom = "Room_03";
					break;
					case Rooms.Room_04:
					nextRoom = "Room_04";
					break;
					case Rooms.Room_05:
					nextRoom = "Room_05";
					break;
					case Rooms.Room_06:
					nextRoom = "Room_06";
					break;
					case Rooms.Room_07:
					nextRoom = "Room_07";
					break;
					case Rooms.Room_08:
					nextRoom = "Room_08";
					break;
					case Rooms.Room_09:
					nextRoom = "Room_09";
					break;
					case Rooms.Room_10:
					nextRoom = "Room_10";
					break;
					case Rooms.Room_11:
					nextRoom = "Room_11";
					break;
					case Rooms.Room_12:
					nextRoom = "Room_12";
					break;
					case Rooms.Room_13:
					nextRoom = "Room_13";
					break;
					case Rooms.Room_14:
					nextRoom = "Room_14";
					break;
					case Rooms.Room_15:
					nextRoom = "Room_15";
					break;
					case Rooms.Room_16:
					nextRoom = "Room_16";
					break;
					case Rooms.Room_17:
					nextRoom = "Room_17";
					break;
					case Rooms.Room_18:
					nextRoom = "Room_18";
					break;
					case Rooms.Room_19:
					nextRoom = "Room_19";
					break;
					case Rooms.Room_20:
					nextRoom = "Room_20";
					break;
					case Rooms.Room_21:
					nextRoom = "Room_21";
					break;
					}
		}
    	
    	Debug.Log("apres switch, nextRoom = " + nextRoom);
		
		switchOnce = true;
		
		StaticSwitches.display = true;
		
		
	}
	
	/// <summary>
	/// passed shows the shared activation flag, refreshed each frame.
	/// </summary>
	void Update(){
		passed = StaticSwitches.activated;
	}
	
	void OnTriggerStay(Collider other){
		
		// Runs on every physics step while a collider stays inside, so the player and its move
		// script are looked up again each time.
		localPlayer = GameObject.FindGameObjectWithTag("Player");
		
		univMoveScrpt = localPlayer.GetComponent<MAv_UniversalMove_01>();
		
		// The activated check makes the join happen once. ChangeRoom sets the flag before its
		// first yield, so the flag is already true when StartCoroutine returns and later steps
		// skip this block.
		if(other.CompareTag("Player") && !StaticSwitches.activated){
			Debug.Log(" je fais le changement (1) de SFS room Now pour " + nextRoom + " !");
				
			StaticSwitches.display = true;
			StartCoroutine(ChangeRoom(nextRoom));
			if(gravityNow){
				localPlayer = GameObject.FindGameObjectWithTag("Player");
				if ( localPlayer   != null ) {
					univMoveScrpt = localPlayer.GetComponent<MAv_UniversalMove_01>();
					Debug.Log(" LocalPlayer est present");
					univMoveScrpt.gravityField = true;
					}
			}
		}
		// Not restricted to the player: any collider staying here that carries an Animation gets
		// it cross-faded.
		if(other.animation != null)
		switch(vitesse){
			case SpeedFromHere.Vitesse_01:
				other.animation.CrossFade("Vitesse1", 2f);
				break;
			case SpeedFromHere.Vitesse_02:
				other.animation.CrossFade("Vitesse2", 2f);
				break;
			case SpeedFromHere.Vitesse_03:
				other.animation.CrossFade("Vitesse3", 2f);
				break;
			case SpeedFromHere.Vitesse_04:
				other.animation.CrossFade("Vitesse4", 2f);
				break;
		}
	}
	/// <summary>
	/// Re-arms the Start mapping guard; because it takes no parameter, Unity calls it for any
	/// collider that leaves.
	/// </summary>
	void OnTriggerExit(){
		switchOnce = false;
	}
	/// <summary>
	/// StartCoroutine runs this body up to the yield at once, so JoinRoom is sent and the flag is
	/// set within the calling OnTriggerStay; yield return 0 only ends the coroutine a frame later.
	/// </summary>
	IEnumerator ChangeRoom(string room){
		Debug.Log(" je fais le changement (2) de SFS room Now pour " + room + " !");
		smartFox.JoinRoom(room);
	
	StaticSwitches.activated = true;
	
		yield return 0;
	}
	
	
}
