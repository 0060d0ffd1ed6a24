	/*
	 * Places the local avatar when the room is joined and builds one avatar per other user from
	 * '%'-separated string replies of server extensions. Joining a room sends "InRm", then places
	 * the local player either at a spawn point picked from its avatar type or at the position kept
	 * in StaticSwitches, and, once the first arrival is done, asks for the room list with "RmPl".
	 * Each "RmPl" reply carries one user; the replies are counted, and at the set count (or on an
	 * arrival from another scene) spells, present elements, vessel state and passengers are
	 * requested. A user who enters later goes through "RmDa", and one who leaves has the "remote_"
	 * and "formalRemote_" objects bearing their id destroyed.
	 */
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using SmartFoxClientAPI;
	using SmartFoxClientAPI.Data;

	public class DB_PlayerSpawnController_02 : MonoBehaviour 
	{	
		
		
		/// <summary>
		/// Passed to SmartFoxClient when Awake has to build its own client.
		/// </summary>
		public bool debug = true;
		/// <summary>
		/// True means the local player is placed at StaticSwitches.arrivingPosition instead of a
		/// spawn point; reset to false after the first catch-up of remote data in the "RmPl"
		/// handling.
		/// </summary>
		public bool comingFromOutsideScene = true;
		public bool vesselpassengersChecked = false;
		/// <summary>
		/// Set once the catch-up requests have been sent, so reaching the expected reply count
		/// again triggers nothing.
		/// </summary>
		public bool existingPaxVerified = false;
		
		/// <summary>
		/// Avatar prefabs chosen in SpawnRemotePlayer: the first word follows avatar type A to E in
		/// order, M or F the gender field of the reply.
		/// </summary>
		public Transform unitaryM, unitaryF;
		public Transform allianceM, allianceF;
		public Transform guildeM, guildeF;
		public Transform tribeM, tribeF;
		public Transform hordM, hordF;
		public Transform localPlayerObject;
		/// <summary>
		/// Spawn for avatar type "A" and the fallback for any other unknown type; the arrays serve
		/// types "B" to "E".
		/// </summary>
		public Transform spawnPoint1;
		public Transform[] spawnPoints2;
		public Transform[] spawnPoints3;
		public Transform[] spawnPoints4;
		public Transform[] spawnPoints5;
		
		/// <summary>
		/// Extension that carries "InRm", "RmPl" and "RmDa".
		/// </summary>
		private string extensionName = "ASY";
		/// <summary>
		/// Carries "LaPo" and "GtSt"; the next four carry "GtSp", "GtSh", "GtEl" and "ObUp" in that
		/// order.
		/// </summary>
		private string extensionName2 = "SSY";
		private string extensionName3 = "PSY";
		private string extensionName4 = "NSY";
		private string extensionName5 = "RSY";
		private string extensionName6 = "OSY";
		private string dem_nam = string.Empty;
		private string rem_nam = string.Empty;
		private string rem_av_typ = string.Empty;
		private string rem_db_avG = string.Empty;
		private string rem_dbNam = string.Empty;
		private string rem_dbAvTyp = string.Empty;
		private string rem_dbAvG = string.Empty;
		private string rem_dbAnim = string.Empty;
		private string localAvType = string.Empty;
		private string demand_nam = string.Empty;
		private string remName = string.Empty;
		private string loginErrorMessage = string.Empty;

		private SmartFoxClient smartFox;
		private int rem_UnitId;
		private int rem_h2_Id;
		private int rem_sfs_Id;
		private int rem_dbSfsId;
		private int dem_unitId;
		private int idResSize;
		/// <summary>
		/// Counts every "RmPl" reply, the local user's own line included, and is compared against
		/// the list size sent by the server.
		/// </summary>
		private int remotePlayerCount;
		
		private GameObject flyship_01;
		private DB_VesselSeatsManagement_02 chairScript;
		private MAv_UniversalMove_01 MAv_UnivScrpt;
		private Quaternion arrivingRotation;
		private GameObject cam;
		private WowCamera_003 camscript;
		/// <summary>
		/// Lets the delayed robot animation in WaitABit play at most once per component.
		/// </summary>
		private bool onceOnly;
		private SFSObject myObject;
		
		static Dictionary<string, int> em;
    	/// <summary>
    	/// Shared by all instances to pick random spawn points.
    	/// </summary>
    	static System.Random random = new System.Random();
		
		/// <summary>
		/// Handlers are attached before the connection is taken, so replies queued for this client
		/// are already routed here.
		/// </summary>
		private void Awake () 
		{
			//Event Subscribing 
			SubscribeEvents();
			
			// Create or retrieve SmartFoxClient
			if (SmartFox.IsInitialized())
			{
				// Reuses the shared connection so myUserId and myUserName match the session that
				// logged in.
				smartFox = SmartFox.Connection;
			} else {
				try {
					
					smartFox = new SmartFoxClient(debug);
					// overriden to accomodate Unity's update cycle if unity is fast
					smartFox.runInQueueMode = true;
				} catch (Exception e) {
					// A failed construction leaves smartFox null; the text is only kept in
					// loginErrorMessage.
					loginErrorMessage = e.ToString();
				}
			}
			//finding the 1st chair & script
			flyship_01 = GameObject.FindGameObjectWithTag("Vessel");
			// The vessel and first-seat script are looked up here and again in UpdateMainFlyship;
			// chairScript stays null when no "chair00" object exists.
			GameObject firstChair = GameObject.FindGameObjectWithTag("chair00");
			if (firstChair != null)
			{
				chairScript = firstChair.GetComponent<DB_VesselSeatsManagement_02>();
			}
			
		}
		/// <summary>
		/// MAv_UnivScrpt is needed later by AskForElementsPresenceAtArrival; the avatar type read
		/// here drives the spawn point choice.
		/// </summary>
		private void Start()
		{
			
			
			GameObject localPlayer = GameObject.FindGameObjectWithTag("Player");
			this.localAvType = StaticSwitches.avatarType;
			Debug.Log("entree dans Start, avec localAvType = " + localAvType);
			
			//specific script for the global animation state
			
			MAv_UnivScrpt = localPlayer.GetComponent<MAv_UniversalMove_01>();
			
			
		}
		
		
		
		
		
		/// <summary>
		/// The same four handlers are removed in UnSubscribeEvents; both lists must stay in step or
		/// a handler outlives the component.
		/// </summary>
		private void SubscribeEvents()
		{
			SFSEvent.onExtensionResponse += OnExtensionResponse;
			SFSEvent.onJoinRoom += OnJoinRoom;
			SFSEvent.onUserEnterRoom += OnUserEnterRoom;
			SFSEvent.onUserLeaveRoom += OnUserLeaveRoom;
			
		}
		
		private void UnSubscribeEvents()
		{
			SFSEvent.onExtensionResponse -= OnExtensionResponse;
			SFSEvent.onJoinRoom -= OnJoinRoom;
			SFSEvent.onUserEnterRoom -= OnUserEnterRoom;
			SFSEvent.onUserLeaveRoom -= OnUserLeaveRoom;
		}
		
		public void OnDebugMessage(string message) 
		{
		}
		
		/// <summary>
		/// Entry point of the spawn sequence: everything else starts from the room id taken here.
		/// </summary>
		private void OnJoinRoom(Room room) 
		{
				
				int roomNr = room.GetId();
		
				Debug.Log("DB_PlayerSpawnController_02 : Connected !, dans la room suivante : \n" + room.GetName() + " qui a le roomId suivant : " + roomNr);	
				InsertRoom(roomNr);
		}
		
		
		
		private void InsertRoom(int roomNr)
		{
			print("suis dans InsertRoom");
			//Add new challenger in the room
			ArrayList param = new ArrayList
			{
				smartFox.myUserId,
				roomNr
			};
			
			// Sent before the local spawn; the local spawn does not wait for any reply to it.
			smartFox.SendXtMessage(this.extensionName, "InRm", param, "str");
			SpawnLocalPlayer(roomNr);
			
			

		}
		
		
		private IEnumerator Wait (float sec) 
		{
				yield return new WaitForSeconds(sec);
		}
		
		/// <summary>
		/// Example: type "C" with four spawnPoints3 entries gives random.Next(4), an index from 0
		/// to 3. An empty array gives Next(0), which returns 0, and indexing element 0 then throws.
		/// </summary>
		private void SpawnLocalPlayer(int roomNr)
		{
			
		int maxRange;
		
		Transform locPlayerStartPos = spawnPoint1;
		Debug.Log("entree dans SpawnLocalPlayer(int roomNr)_a, avec localAvType = " + localAvType);
		
			if (localAvType == "A")
			{
				locPlayerStartPos = spawnPoint1; 		
			}
			else if (localAvType == "B")
			{
				maxRange = spawnPoints2.Length;
				locPlayerStartPos = spawnPoints2[random.Next(maxRange)]; 		
			}
			
			else if (localAvType == "C")
			{
				maxRange = spawnPoints3.Length;
				locPlayerStartPos = spawnPoints3[random.Next(maxRange)]; 		
			}
			
			else if (localAvType == "D")
			{
				maxRange = spawnPoints4.Length;
				locPlayerStartPos = spawnPoints4[random.Next(maxRange)]; 		
			}
			
			else if (localAvType == "E")
			{
				maxRange = spawnPoints5.Length;
				locPlayerStartPos = spawnPoints5[random.Next(maxRange)]; 		
			}
			
			
			// Inside the scene both position and rotation come from the spawn point; an arrival
			// from outside sets only the position from StaticSwitches.
			if (comingFromOutsideScene == false) 
			{
				if(locPlayerStartPos != null)
				{
					Debug.Log("entree dans SpawnLocalPlayer(int roomNr)_B");
					localPlayerObject.position = locPlayerStartPos.transform.position;
					localPlayerObject.rotation = locPlayerStartPos.transform.rotation;
				}
			} else if (comingFromOutsideScene == true){
				print ("dans dB-PlayerSpawnCtrl, zrrivingPosition = " + StaticSwitches.arrivingPosition + "and zarrivingRotation.y = " + StaticSwitches.arrivingRotation + " + zarrivingYCameraRotation = "  + StaticSwitches.arrivingCameraRotation);
				localPlayerObject.position = StaticSwitches.arrivingPosition;
				Debug.Log("suis dans  SPAWNLOCALPLAYER_00");
				StaticSwitches.activated = true;
				}
			
			Debug.Log("suis dans  SPAWNLOCALPLAYER_01");
			// Unity's SendMessage logs an error by default when no component on the object has a
			// StartSending method.
			localPlayerObject.SendMessage("StartSending");
			
			//cast concerning remotePlayers update
			Debug.Log(" dans DB_PlayerSpawnController_02, end of SpawnLocalPlayer(), StaticSwitches.firstArrivalDone = " + StaticSwitches.firstArrivalDone );
			// The room list is requested only after the first arrival; before that no "RmPl"
			// replies come and no catch-up requests are made.
			if(StaticSwitches.firstArrivalDone == true) //because only 1st arrival to the office3D object scene 
			{
				SpawnRemotePlayers(roomNr);
			}
		}
		
	
	
	
	
		// a new method to make the difference between 1st/ later player  arrival to the flyship
		public void SpawnRemotePlayers(int roomId)
		{
			Debug.Log("SRP++");
			ArrayList param = new ArrayList(){
				roomId,
			};
			
			//Add new challenger in the room
			smartFox.SendXtMessage(this.extensionName, "RmPl", param, "str");	
		}
		
		
		
		/// <summary>
		/// Empty names and the local user's own name are skipped, so only other users trigger a
		/// data request.
		/// </summary>
		private void CheckRemotePlayer(User user)
		{
			this.remName = user.GetName();	
			
			if(remName != string.Empty)
			{
				if(remName != smartFox.myUserName)
				{
					
					RetrieveDataFromDB(remName, user);
				}
				
			}
		}
		
		
		/// <summary>
		/// The reply comes back as "RmDa" and ends in SpawnRemotePlayer.
		/// </summary>
		private void RetrieveDataFromDB(string remName, User user)
		{
			int id = user.GetId();

			ArrayList param = new ArrayList(){
				remName,
				id,
			};
			
			//remote player object instantiation
			this.smartFox.SendXtMessage(this.extensionName, "RmDa", param, "str");
		}
	
		/// <summary>
		/// Only "str" replies are parsed; commands other than the two cases fall through untouched.
		/// A reply with too few fields throws IndexOutOfRangeException and a non-numeric id field
		/// makes Int32.Parse throw FormatException.
		/// </summary>
		private void OnExtensionResponse(object data, string type)
		{
			if (type == "str")
        	{
				string serverAnswer = (string)data;
				
				string[] serverArray = serverAnswer.Split('%');

				switch(serverArray[0])
				{
					
					// Fields: 2 name, 3 avatar type, 4 gender, 5 animation, 6 user id used for the
					// object name, 7 unit id, 8 requested name, 9 size of the list.
					case "RmPl":
					this.rem_dbNam = serverArray[2];
					this.rem_dbAvTyp = serverArray[3];
					this.rem_dbAvG = serverArray[4];
					this.rem_dbAnim = serverArray[5];
					this.rem_dbSfsId = Int32.Parse(serverArray[6]);
					this.dem_unitId = Int32.Parse(serverArray[7]);
					this.demand_nam = serverArray[8];
					idResSize = Int32.Parse(serverArray[9]);
					
					// The list may hold the local user too, who gets no remote avatar.
					if(rem_dbSfsId != smartFox.myUserId){
					SpawnRemotePlayer(rem_dbSfsId, rem_dbAvG, rem_dbAvTyp, rem_dbNam, demand_nam);
					}
					remotePlayerCount = remotePlayerCount + 1;
					Debug.Log("dans RmPl, idResSize = " + idResSize + ", et remotePlayerCount = " + remotePlayerCount 
							+ ", firstArrivalDone  = " + StaticSwitches.firstArrivalDone
							+ ", comingFromOutsideScene = " + comingFromOutsideScene
							+ ", existingPaxVerified = " + existingPaxVerified);
					
					// remotePlayers update occurs only after 1st arrival to the 3dOffice scene
			
					if(StaticSwitches.firstArrivalDone == true) //because only 1st arrival to the office3D object scene
					{
						if(rem_dbSfsId != smartFox.myUserId){
						ApplyRemoteAnimAtArrival(rem_dbSfsId, rem_dbAnim);
						}
						
						// Sent on every "RmPl" reply after first arrival, to the local player and
						// all its children.
						localPlayerObject.BroadcastMessage("GetItemsList");
						
						
						// The && binds before ||, so this runs either when the count equals
						// idResSize - 1 and nothing was verified yet, or whenever
						// comingFromOutsideScene is true. Example: idResSize 4 fires on the third
						// reply.
						if(remotePlayerCount == (idResSize - 1) && existingPaxVerified == false || comingFromOutsideScene == true) //update of remote stuffs
						{
							Debug.Log(" dans DB_PlSpawnCtrl_02, RmPl, Je vais chercher le materiel manquant ;-)"); 
							RequestRemotePersonalSpell();
							// This call also re-reads the vessel and chair and sends "LaPo" and
							// "GtSt" through UpdateMainFlyship.
							AskForElementsPresenceAtArrival();
							AskForOBE_Situation();
							existingPaxVerified = true;
							// Cleared so later replies only pass the count test above.
							comingFromOutsideScene = false;
						}
					}
					
					break;
					
					//RmDa is here used when a new player enter the vessel, not at the scene start
					
					case "RmDa" :
     
                        // Fields: 2 avatar type, 3 gender, 4 user id, 5 requested name, 6 unit id
                        // used for the object name, 7 display name.
                        this.rem_av_typ = serverArray[2];
                        this.rem_db_avG = serverArray[3];
                        this.rem_sfs_Id = Int32.Parse(serverArray[4]);
						this.dem_nam = serverArray[5];
						this.rem_UnitId = Int32.Parse(serverArray[6]);
						this.rem_nam = serverArray[7];
						this.rem_dbAnim = "idle"; // to initiate the remote glboal animation state
						
						SpawnRemotePlayer(rem_UnitId, rem_db_avG, rem_av_typ, rem_nam, dem_nam);
						
						break;
					
					
					
					}
									
        }
    }
	
	
	
    /// <summary>
    /// Picks one of ten prefabs from gender (M/F) and avatar type (A to E); any other pair returns
    /// without spawning. Each branch places the copy far away at (-10000, -10000, -10000) with
    /// identity rotation, names it "remote_" plus the id, switches it to receiving, gives it its
    /// name and asks that user for a transform.
    /// </summary>
    private void SpawnRemotePlayer(int rem_UnitId, string rem_db_avG, string rem_av_typ, string rem_UnitName, string dem_UnitName)
    {
        
		Debug.Log("I'm into DB_PlayerSpawnController.cs,  SPAWN REMOTE PLAYER() avec rem_UnitId = " + rem_UnitId + "; with rem_db_avG =  " + rem_db_avG + ", rem_av-typ = " + rem_av_typ
				 + ", and rem_UnitName = " + rem_UnitName);

        if (rem_db_avG == "M" && rem_av_typ == "A")
        {
            {
                // Identity rotation is (0, 0, 0, 1) in x, y, z, w order; the real pose comes from
                // the transform the remote user is asked to send.
                Transform go = (Transform)Instantiate(unitaryM,  new Vector3(-10000,-10000,-10000), new Quaternion(0, 0, 0, 1) );
                // OnUserLeaveRoom, ApplyRemoteAnimAtArrival and other components find the avatar
                // by this exact name.
                go.name = "remote_" + rem_UnitId;

				if (go != null)
				{
					go.SendMessage("StartReceiving");
					go.SendMessage("GetAvatarName", rem_UnitName);
					
					//force the arriving player to send its transform datas
					ForceRemotePlayerToSendTransform(rem_UnitId);

    
				}
            
            
            }

            
           

        }
        else if (rem_db_avG == "M" && rem_av_typ == "B")
        {
           
              {
                Transform go = (Transform)Instantiate(allianceM,  new Vector3(-10000,-10000,-10000), new Quaternion(0, 0, 0, 1) );
                go.name = "remote_" + rem_UnitId;

				if (go != null)
				{
					go.SendMessage("StartReceiving");
					go.SendMessage("GetAvatarName", rem_UnitName);
					ForceRemotePlayerToSendTransform(rem_UnitId);
    
				}
            
            
            }
            


        }
        else if (rem_db_avG == "M" && rem_av_typ == "C")
        {
                {
                Transform go = (Transform)Instantiate(guildeM,  new Vector3(-10000,-10000,-10000), new Quaternion(0, 0, 0, 1) );
                go.name = "remote_" + rem_UnitId;

				if (go != null)
				{
					go.SendMessage("StartReceiving");
					go.SendMessage("GetAvatarName", rem_UnitName);
					ForceRemotePlayerToSendTransform(rem_UnitId);
    
				}
            
            
            }

        }
        else if (rem_db_avG == "M" && rem_av_typ == "D")
        {
            
                {
                Transform go = (Transform)Instantiate(tribeM,  new Vector3(-10000,-10000,-10000), new Quaternion(0, 0, 0, 1) );
                go.name = "remote_" + rem_UnitId;

				if (go != null)
				{
					go.SendMessage("StartReceiving");
					go.SendMessage("GetAvatarName", rem_UnitName);
					ForceRemotePlayerToSendTransform(rem_UnitId);
    
				}
            
            
            }

        }
        else if (rem_db_avG == "M" && rem_av_typ == "E")
        {
          
                {
                Transform go = (Transform)Instantiate(hordM,  new Vector3(-10000,-10000,-10000), new Quaternion(0, 0, 0, 1) );
                go.name = "remote_" + rem_UnitId;

				if (go != null)
				{
					go.SendMessage("StartReceiving");
					go.SendMessage("GetAvatarName", rem_UnitName);
					ForceRemotePlayerToSendTransform(rem_UnitId);
    
				}
            
            
            }

        }


        // a partir de l'emplacement des remotePlayer.position, on fait spawner l'avatar approprié
        else if (rem_db_avG == "F" && rem_av_typ == "A")
        {
            
             {
                Transform go = (Transform)Instantiate(unitaryF,  new Vector3(-10000,-10000,-10000), new Quaternion(0, 0, 0, 1) );
                go.name = "remote_" + rem_UnitId;

				if (go != null)
				{
					go.SendMessage("StartReceiving");
					go.SendMessage("GetAvatarName", rem_UnitName);
					ForceRemotePlayerToSendTransform(rem_UnitId);
    
				}
            
            
            }

        }
        else if (rem_db_avG == "F" && rem_av_typ == "B") 
        {
          
                {
                Transform go = (Transform)Instantiate(allianceF,  new Vector3(-10000,-10000,-10000), new Quaternion(0, 0, 0, 1) );
                go.name = "remote_" + rem_UnitId;

				if (go != null)
				{
					go.SendMessage("GetAvatarName", rem_UnitName);
					go.SendMessage("StartReceiving");
					ForceRemotePlayerToSendTransform(rem_UnitId);
    
				}
            
            
            }

        }
        else if (rem_db_avG == "F" && rem_av_typ == "C") 
        {
            
                {
                Transform go = (Transform)Instantiate(guildeF,  new Vector3(-10000,-10000,-10000), new Quaternion(0, 0, 0, 1) );
                  go.name = "remote_" + rem_UnitId;

				if (go != null)
				{
					go.SendMessage("StartReceiving");
					go.SendMessage("GetAvatarName", rem_UnitName);
					ForceRemotePlayerToSendTransform(rem_UnitId);
    
				}
            
            
            }

        }
        else if (rem_db_avG == "F" && rem_av_typ == "D")
        {
            
              {
                Transform go = (Transform)Instantiate(tribeF,  new Vector3(-10000,-10000,-10000), new Quaternion(0, 0, 0, 1) );
                go.name = "remote_" + rem_UnitId;

				if (go != null)
				{
					go.SendMessage("StartReceiving");
					go.SendMessage("GetAvatarName", rem_UnitName);
					ForceRemotePlayerToSendTransform(rem_UnitId);
    
				}
            
            
            }

        }
        else if (rem_db_avG == "F" && rem_av_typ == "E")
        {

                {
                Transform go = (Transform)Instantiate(hordF,  new Vector3(-10000,-10000,-10000), new Quaternion(0, 0, 0, 1) );
                go.name = "remote_" + rem_UnitId;

				if (go != null)
				{
					go.SendMessage("StartReceiving");
					go.SendMessage("GetAvatarName", rem_UnitName);
					ForceRemotePlayerToSendTransform(rem_UnitId);
    
				}
            
            
            }

        }


        else return;
		
    }
	// end of instantiation method
	
	private void ForceRemotePlayerToSendTransform(int unit_Id)
	{
		// Goes through NetworkController's client rather than the smartFox field; "to_uid" names
		// the one user meant to answer.
		SmartFoxClient sfsClient = NetworkController.GetClient();
		SFSObject data = new SFSObject();
						data.Put("_cmd", "f");
						data.Put("to_uid", unit_Id);
						sfsClient.SendObject(data);  // adressed only to the arriving remote player
	
	}
	
	
	
	/// <summary>
	/// Sent only from the catch-up step of the "RmPl" handling.
	/// </summary>
	private void RequestRemotePersonalSpell()
	{
		print (" envoie la demande des spells perso existants");
			ArrayList param = new ArrayList();
			smartFox.SendXtMessage(this.extensionName3, "GtSp", param, "str");
	}
	
	private void RequestRemotePersonalShuttle()
	{
		print (" envoie la demande des shuttles associees au remote-players existants");
			ArrayList param = new ArrayList();
			smartFox.SendXtMessage(this.extensionName4, "GtSh", param, "str");
	}
	
	
	private void OnLevelWasLoaded(int level)
	{
		
		Debug.Log(" OnLevelWasLoaded m'indique que je viens de charger la scene : " + level);
		
	}
	
	
	/// <summary>
	/// Public and also called after "GtEl" is sent, because the vessel and chair objects are found
	/// again each time rather than cached from Awake.
	/// </summary>
	public void UpdateMainFlyship()
	{
		//finding the 1st chair & script
			flyship_01 = GameObject.FindGameObjectWithTag("Vessel");
			GameObject firstChair = GameObject.FindGameObjectWithTag("chair00");
			if (firstChair != null)
			{
				chairScript = firstChair.GetComponent<DB_VesselSeatsManagement_02>();
				RetrievingVesselPosition();
				
			}
	}
	
	
	/// <summary>
	/// "LaPo" is sent only while no seat is occupied; "GtSt" is sent in both cases.
	/// </summary>
	private void RetrievingVesselPosition()
	{
		
		Debug.Log ("dans RetrievingVesselPosition()" );
		Debug.Log ("dans RetrievingVesselPosition(), chairScript.occupiedSeat = " + chairScript.occupiedSeat );
		if(chairScript.occupiedSeat == false) // this means that we are alone in the ship
		{
			Debug.Log (" dans RetrievingVesselPosition, j'envoie la demande LaPo !" );
			ArrayList param = new ArrayList();
			smartFox.SendXtMessage(this.extensionName2, "LaPo", param, "str");
		} else {
			Debug.Log (" dans RetrievingVesselPosition, il y a un probleme !" );
		}
			
		CheckExistingVesselPassengers();
	}
	
	private void CheckExistingVesselPassengers() 
	{
		Debug.Log("je suis dans CheckExistingVesselpassengers");
		ArrayList param = new ArrayList();
		smartFox.SendXtMessage(this.extensionName2, "GtSt", param, "str");
	}
	
	
	
	private void ApplyRemoteAnimAtArrival(int rem_dbSfsId, string rem_dbAnim)
	{
		// The implicit bool test of a Unity object is false both for null and for an object
		// already destroyed.
		GameObject remotePlayer = GameObject.Find("remote_" + rem_dbSfsId);
		
		if(remotePlayer)
		{
			remotePlayer.SendMessage("PlayAnimation",rem_dbAnim); //delayed to let the time to the datas to be updated
			// The check runs after 4.5 seconds so a move into the pilot seat during that time can
			// be seen.
			StartCoroutine(WaitABit(4.5f, remotePlayer, rem_dbAnim)); //in the case that the 1st co-pilot has moved apo the pilot seat
			
		}
	}
	
	
	/// <summary>
	/// The robot animation is copied only if the remote avatar is by then a child of the pilot
	/// seat; Unity's null test on remote also fails if the avatar was destroyed during the wait.
	/// </summary>
	private IEnumerator WaitABit (float sec, GameObject remote, string remAnim) 
	{
		yield return new WaitForSeconds(sec);
		GameObject robot = GameObject.FindGameObjectWithTag("myRobot");
		GameObject pilotSeat = GameObject.FindGameObjectWithTag("pilotSeat");
		if (robot != null && onceOnly == false && remote != null && remote.transform.IsChildOf(pilotSeat.transform))
		{
			SimpleMove06_Anims simple06 = robot.GetComponent<SimpleMove06_Anims>();
			simple06.animation.CrossFade(remAnim);
			onceOnly = true;
		}
				
	}
	
	
	private void AskForElementsPresenceAtArrival()
	{
		print (" envoie la demande des elements actuellement presents");
			ArrayList param = new ArrayList();
			smartFox.SendXtMessage(this.extensionName5, "GtEl", param, "str");
		
		// Components of the local mover are set up again before the vessel lookup that follows.
		MAv_UnivScrpt.InitComponents();
		UpdateMainFlyship(); // since new init
		
		
	}
	
	private void AskForOBE_Situation()
	{
			ArrayList param = new ArrayList();
			smartFox.SendXtMessage(this.extensionName6, "ObUp", param, "str");
		
	}
	
	
	
	
	/// <summary>
	/// Users entering after the initial room list reach the spawn path through here and "RmDa".
	/// </summary>
	private void OnUserEnterRoom(int roomId, User user)
	{
		
		Debug.Log(" I am now into DB_PlayerSpawnController_02.cs -- OnUserEnterRoom in room :" 
			+ roomId + " with user : " + user.GetId() + " and username = " + user.GetName());
			
			CheckRemotePlayer(user);	
			
		
	}
	
	private void OnUserLeaveRoom(int roomId, int userId, string userName)
	{
		Debug.Log(" I am now DB_PlayerSpawnController_02.cs -- OnUserLeaveRoom in room :" 
			+ roomId + " with user : " + userId + " and username " + userName);
		
		
		// Finds the avatar built in SpawnRemotePlayer for this user id.
		GameObject deviceFollower = GameObject.Find("remote_" + userId);
		Debug.Log("dans userleaveRoom  (DB_playerspawn...) obj a pour nom " + (deviceFollower != null ? deviceFollower.name : "null"));
		
		 if(deviceFollower != null)
		{
			Debug.Log("Dans DB_PlayerSpawnController_02, UserLeaveRoom, obj a pour nom :" + deviceFollower.name);
			
			//check if the leaving remote user is parented with vessel : if yes, remove the vessel parent and destroy the leaving  remote
			if (flyship_01 != null && flyship_01.transform.IsChildOf(deviceFollower.transform) == true)
			{
				//parent removal and reset
				flyship_01.transform.parent = null;
				// The vessel was unparented just before this, since destroying the avatar would
				// also destroy every child object, the vessel included.
				chairScript.SendVesselPositionLeaving00();
				chairScript.occupiedSeat = false; //used to disable input & mouse look for now
				GameObject.Destroy(deviceFollower);
				
			} else if (deviceFollower != null) //just destroy as it is not the owner of  the current vessel
			{
				GameObject.Destroy(deviceFollower);
			}
				
		} 
		//check for an eventual "formalRemote_" + userId , to be deleted also within room 
		GameObject formalFollower = GameObject.Find ("formalRemote_" + userId);
		// A second object for the same user, under the "formalRemote_" prefix, is removed even
		// when no "remote_" avatar exists.
		if (formalFollower != null)
		{
			GameObject.Destroy(formalFollower);
		}
		
		
	}
		
		
	
	/// <summary>
	/// Unsubscribing happens on quit and on destroy, so a scene change leaves no handler attached.
	/// </summary>
	private void OnApplicationQuit()
	{
		// Handlers are static events on SFSEvent, so removal is needed or they keep firing on a
		// dead component.
		UnSubscribeEvents();
		
	}

	private void OnDestroy()
	{
		UnSubscribeEvents();
	}
}
