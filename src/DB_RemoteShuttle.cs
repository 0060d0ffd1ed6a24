	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using SmartFoxClientAPI;
	using SmartFoxClientAPI.Data;


	/// <summary>
	/// Creates or destroys shuttles of other players from extension replies, ignoring messages
	/// about the local user.
	/// </summary>
	public class DB_RemoteShuttle : MonoBehaviour 
	{
		public GameObject remoteShuttle; //prefab receptionned inspector
		public float hideShuttleTime;
		public bool debug;
		
		private string loginErrorMessage = string.Empty;
		private GameObject[] remotePlayersContainer;
		private GameObject newShuttle;
		private GameObject localShuttle;
		private bool uniqueShuttleCreation;
		private NetworkTransformReceiver ntwkTransfReceiverScrpt;
		
		private SmartFoxClient smartFox;
		private static Dictionary<string, int> en;
		
		private void SubscribeEvents()
		{
			SFSEvent.onUserLeaveRoom += OnUserLeaveRoom;
			SFSEvent.onExtensionResponse += OnExtensionResponse;
			
		}
		
		private void UnSubscribeEvents()
		{
			SFSEvent.onUserLeaveRoom -= OnUserLeaveRoom;
			SFSEvent.onExtensionResponse -= OnExtensionResponse;
		}
		
		// Use this for activation
		void Awake () 
		{
			//Event Subscribing 
			SubscribeEvents();
			
			// Create or retrieve SmartFoxClient
			if (SmartFox.IsInitialized())
			{
				smartFox= SmartFox.Connection;
			} else {
				try {
					
					smartFox = new SmartFoxClient(this.debug);
				} catch (Exception e) {
					loginErrorMessage = e.ToString();
				}
			}
			
		}
		
		// Use this for initialization
		void Start () 
		{
			
		}
		
		// Update is called once per frame
		void Update () 
		{
			
		}
		
		void OnExtensionResponse(object data, string type)
		{
			if (type == "str")
        	{
				string serverAnswer = (string)data;
				
				string[] serverArray = serverAnswer.Split('%');

				switch(serverArray[0])
				{	
					case "Sh":  //remote player has clicked the MA engine
						
						string navS = serverArray[2];
						int navOwnerId = Int32.Parse(serverArray[3]);
						string playerName = serverArray[4];
						
						if(navOwnerId != smartFox.myUserId)
						{
							// Set only for live "Sh" messages, so latecomer "ShLi" replays never
							// hide the local shuttle.
							uniqueShuttleCreation = true;
							CreateRemoteAvatarShuttle(navS, navOwnerId, playerName);
						}

					break;
					
					case "DSh":  //remote player has clicked a 2nd time the MA engine, so he wants a shuttle destruction
						
						string navDS = serverArray[2];
						int navOwnerDId = Int32.Parse(serverArray[3]);
						string playerDName = serverArray[4];
						
						if(navOwnerDId != smartFox.myUserId)
						{
							DeleteRemoteAvatarShuttle(navDS, navOwnerDId, playerDName);
						}

					break;
					
					case "ShLi": //exists for latecomers who haven't received the "Sh" datas in due time
						
						string navL = serverArray[2];
						int navOwnerLId = Int32.Parse(serverArray[3]);
						string playerLName = serverArray[4];
						
						if(navOwnerLId != smartFox.myUserId)
						{
							CreateRemoteAvatarShuttle(navL, navOwnerLId, playerLName);
						}

					break;
					
				}
			}
		}
		
		
		
		/// <summary>
		/// The shuttle is parented to the avatar named "remote_" + owner id; no shuttle is made if
		/// that avatar is not tagged "Humanoid" yet.
		/// </summary>
		private void CreateRemoteAvatarShuttle(string nav, int navOwnerId, string navOwnerName)
		{
			remotePlayersContainer = GameObject.FindGameObjectsWithTag("Humanoid");
			
				if(remotePlayersContainer != null)
				{
					foreach (GameObject remoteAvatar in remotePlayersContainer)
       				{
						string remName = remoteAvatar.transform.name;
						
						if(remName == "remote_" + navOwnerId)
						{
						newShuttle = (GameObject)Instantiate(remoteShuttle,  remoteAvatar.transform.position, 
							remoteAvatar.transform.rotation );
						
							newShuttle.transform.parent = remoteAvatar.transform;
							
							MA_ShuttleOwner maOwnerScrpt = newShuttle.GetComponent<MA_ShuttleOwner>();
							maOwnerScrpt.ownerCode = navOwnerId;
							maOwnerScrpt.ownerName = navOwnerName;
							
							//On doit désactiver le transform receiver qui va interpoler la rotation persistence sur la rotation de la shuttle
							ntwkTransfReceiverScrpt = remoteAvatar.GetComponent<NetworkTransformReceiver>();
							// Clearing the receiver queue stops buffered rotations from being
							// interpolated onto the new shuttle.
							ntwkTransfReceiverScrpt.emptyQueue = true;
							
							
						}
						
					}
					
				}
				
				if(uniqueShuttleCreation)
				{
					//hide the local shuttle if local shuttle creation with hideShuttleTime delay
					localShuttle = GameObject.FindGameObjectWithTag("vehicle_" + nav);
					if (localShuttle != null)
					{
						MoveVehicleMonoPlay vehicleMove = localShuttle.GetComponentInChildren<MoveVehicleMonoPlay>();
						if(vehicleMove.seatBusy == false)
						{
							// Hidden only when its seat is free, then shown again after
							// hideShuttleTime seconds; each coroutine keeps the shuttle it hid.
							localShuttle.SetActiveRecursively(false);
							StartCoroutine(HideLocalShuttleLittleTime(hideShuttleTime, localShuttle));
						}
					}
					
					uniqueShuttleCreation = false; // new boolean to be disabled once done
				}
		}
		
		private IEnumerator HideLocalShuttleLittleTime(float waitTime, GameObject hiddenShuttle)
		{
			yield return new WaitForSeconds(waitTime);
			hiddenShuttle.SetActiveRecursively(true);
		}
		
		
		private void DeleteRemoteAvatarShuttle(string delNav, int delNavOwnerId, string delNavOwnerName)
		{
			GameObject[] remoteShuttles  = GameObject.FindGameObjectsWithTag("RemoteShuttle");
			if(remoteShuttles != null)
				{
					foreach (GameObject remoteShuttle in remoteShuttles)
       				{
						MA_ShuttleOwner maOwnerScrpt = remoteShuttle.GetComponent<MA_ShuttleOwner>();
						string readOwnerName = maOwnerScrpt.ownerName;
						int readOwnerId = maOwnerScrpt.ownerCode;
						
						if(remoteShuttle.tag == "RemoteShuttle")
						{
							// Matching by id or name removes every shuttle of that owner, even
							// when one of the two is stale.
							if(delNavOwnerId == readOwnerId || readOwnerName == delNavOwnerName)
							{
								GameObject.Destroy(remoteShuttle);
							}
							
						}
						
					}
					
				}
		}

		
		private void OnUserLeaveRoom(int roomId, int userId, string userName)
		{
			string remoteUid = userId.ToString();
			string remoteAvName = "remote_" + remoteUid;	
	
		}
		
		

		private void OnApplicationQuit()
		{
			UnSubscribeEvents();
			
		}

		private void OnDestroy()
		{
			UnSubscribeEvents();
		}
		
	}
