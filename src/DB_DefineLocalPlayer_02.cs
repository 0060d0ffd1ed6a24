/*
 * Spawns the local player's avatar from account data once the client has joined a room. Awake
 * hooks the room-join and extension events and obtains the SmartFox connection; OnJoinRoom records
 * the room and, after a first arrival, moves this object to the stored arrival point. The next
 * Update sends one "loDa" request to the "ASY" extension, and the "AvDa" reply picks a prefab by
 * genre and type, instantiates it under this object, then asks the NetworkController's spawn
 * controller to bring in remote players for the same room.
 */
using UnityEngine;
using System.Collections;

using SmartFoxClientAPI;
using SmartFoxClientAPI.Data;

public class DB_DefineLocalPlayer_02:MonoBehaviour
{
    private SmartFoxClient smartFox;
    
    /// <summary>
    /// Ten avatar prefabs, one per type letter A to E for each genre; the hord pair also serves
    /// unknown type letters.
    /// </summary>
    public Transform unitaryM;
    public Transform unitaryF;
    public Transform allianceM;
    public Transform allianceF;
    public Transform guildeM;
    public Transform guildeF;
    public Transform tribeM;
    public Transform tribeF;
    public Transform hordM;
    public Transform hordF;
    
    private int sfs_Id;
    /// <summary>
    /// Set by OnJoinRoom; avOk limits the data request to one, and created limits avatar creation
    /// to one.
    /// </summary>
    private bool joinRoomOk;
    private bool avOk;
    private bool created;
    
    public string levCode=string.Empty;
    private string extensionName="ASY";
    private string nam=string.Empty;
    
    /// <summary>
    /// Spawn point for the avatar: the position seen at Start, replaced by the arrival point on
    /// later room joins.
    /// </summary>
    public float x;
    public float y;
    public float z;
    
    SFSObject myObject;
    
    string loginErrorMessage = string.Empty;
    
    public bool debug =true;
    
    void SubscribeEvents()
    {
        SFSEvent.onJoinRoom += OnJoinRoom; 
        SFSEvent.onExtensionResponse += OnExtensionResponse;
    }
 
    void UnSubscribeEvents()
    {
        SFSEvent.onJoinRoom -= OnJoinRoom;
        SFSEvent.onExtensionResponse -= OnExtensionResponse;
        
    }
 
    public void OnDebugMessage(string message)
    {
        Debug.Log("[SFS DEBUG] " + message);
    }
    
    
    void Awake ()
    {
        
	   created = false;
	   avOk = false;
	   
	   
        // Handlers are attached in Awake and stay attached until OnApplicationQuit or OnDestroy.
        SubscribeEvents();
        
        if(SmartFox.IsInitialized())
        {
            smartFox = SmartFox.Connection;
        }
        else
        {
            try
            {
                smartFox = new SmartFoxClient(debug);
                smartFox.runInQueueMode=true;
            }
            catch (System.Exception e)
            {
                loginErrorMessage = e.ToString();
            }
        }
	    
	    
	   
    }
    
    // Use this for initialization
    void Start ()
    {
	   x=transform.position.x;
	   y=transform.position.y;
	   z=transform.position.z;
    }

    // Update is called once per frame
    void Update ()
    {
        
        // Waits for OnJoinRoom; avOk is set right after the request so later frames send nothing.
        if (!avOk && joinRoomOk)
        {
        	AskDataFromDB();
        	avOk = true;
        }
        
    }
    

    public void OnJoinRoom(Room room)
    {
        int roomId=room.GetId();

        // ON GARDE L'ID DE LA ROOM EN COURS
        joinRoomOk = true;
        StaticSwitches.InRoomId = roomId;                                                           
        
        // The arrival point applies only once an avatar has been created, so the first join keeps
        // the scene position.
        if(StaticSwitches.firstArrivalDone)
        {
            transform.position = StaticSwitches.arrivingPosition; 
            x=transform.position.x;
	        y=transform.position.y;
	        z=transform.position.z;
	        
	        Debug.Log("ici, DB_DefineLocalPlayer_02, OnJoinRoom(),\n" +
	        "x = "+x+", \ny = "+y+", \nz = "+z+".");
        }
        
    }
    
    void FixedUpdate () 
    {
    }
    
    void AskDataFromDB()
    {
        ArrayList list=new ArrayList();
        // The request carries no parameters; its reply comes back through OnExtensionResponse.
        smartFox.SendXtMessage(extensionName,"loDa",list,"str"); 
    }
    
    void OnExtensionResponse(object data,string type)
    {
        if(type=="xml")
        {
            SFSObject obj = (SFSObject)data;
            string dataCmd = obj.GetString("_cmd");
        
            switch (dataCmd)
            {
            case "AvDa":
               break;
            }
            
        }else if(type=="str")
        {
            string strData = (string)data;
            // "%"[0] is the character '%'. An "AvDa" reply holds the server id at [2], genre at
            // [3], type at [4] and name at [5]: parts "12", "F", "C" set sfs_Id to 12 and spawn
            // the guildeF prefab. Fewer than six parts, or a non-numeric [2], throw here.
            string[] splitData = strData.Split("%"[0]);
            
            
            if(splitData[0] == "AvDa")
            {
                sfs_Id=int.Parse(splitData[2]);
                string db_avG=splitData[3];
                string av_typ=splitData[4];
                nam=splitData[5];
                
                StaticSwitches.avatarGenre = db_avG;
                
                // Only the first pass creates anything, because created is set then; later replies
                // also skip creation until OnApplicationQuit clears the flag.
                foreach(string s in splitData)
        		{
        		    if(!created)
        		    {
        		        CreateLocalPlayer(db_avG,av_typ);
        		        created = true;
        		        
        		        // Remote players are spawned right after the local avatar exists, using
        		        // the room id OnJoinRoom stored.
        		        GotoSpawnRemotePlayers();
        		    }
        		        
        		}
            }
        }
    }
    
    /// <summary>
    /// Genre "M" or "F" selects a prefab set and letters A to E select within it; any other type
    /// falls back to the hord prefab, and any other genre creates nothing, though firstArrivalDone
    /// is still set.
    /// </summary>
    void CreateLocalPlayer(string db_avG,string av_typ)
    {
        
        if(db_avG=="M")
        {
            switch(av_typ)
            {
            case "A":
                // Each avatar appears at the cached x, y, z with identity rotation and becomes a
                // child of this object.
                Transform unitaryAvatar = Instantiate(unitaryM,
                new Vector3(x,y,z),
                new Quaternion(0,0,0,1))
                as Transform;
                unitaryAvatar.transform.parent = transform;
                break;
                
            case "B":
                Transform allianceAvatar = Instantiate(allianceM,
                new Vector3(x,y,z),
                new Quaternion(0,0,0,1))
                as Transform;
                allianceAvatar.transform.parent = transform;
                break;
                
            case "C":
                Transform guildeAvatar = Instantiate(guildeM,
                new Vector3(x,y,z),
                new Quaternion(0,0,0,1))
                as Transform;
                guildeAvatar.transform.parent = transform;
                break;
                
            case "D":
                Transform tribeAvatar = Instantiate(tribeM,
                new Vector3(x,y,z),
                new Quaternion(0,0,0,1))
                as Transform;
                tribeAvatar.transform.parent = transform;
                break;
                
            case "E":
                Transform hordAvatar = Instantiate(hordM,
                new Vector3(x,y,z),
                new Quaternion(0,0,0,1))
                as Transform;
                hordAvatar.transform.parent = transform;
                break;
                
            default:
                Transform defaultAvatar = Instantiate(hordM,
                new Vector3(x,y,z),
                new Quaternion(0,0,0,1))
                as Transform;
                defaultAvatar.transform.parent = transform;
                break;
            }
        }else if(db_avG=="F")
        {
            
             switch(av_typ)
            {
            case "A":
                Transform unitaryAvatar = Instantiate(unitaryF,
                new Vector3(x,y,z),
                new Quaternion(0,0,0,1))
                as Transform;
                unitaryAvatar.transform.parent = transform;
                break;
                
            case "B":
                Transform allianceAvatar = Instantiate(allianceF,
                new Vector3(x,y,z),
                new Quaternion(0,0,0,1))
                as Transform;
                allianceAvatar.transform.parent = transform;
                break;
                
            case "C":
                Transform guildeAvatar = Instantiate(guildeF,
                new Vector3(x,y,z),
                new Quaternion(0,0,0,1))
                as Transform;
                guildeAvatar.transform.parent = transform;
                break;
                
            case "D":
                Transform tribeAvatar = Instantiate(tribeF,
                new Vector3(x,y,z),
                new Quaternion(0,0,0,1))
                as Transform;
                tribeAvatar.transform.parent = transform;
                break;
                
            case "E":
                Transform hordAvatar = Instantiate(hordF,
                new Vector3(x,y,z),
                new Quaternion(0,0,0,1))
                as Transform;
                hordAvatar.transform.parent = transform;
                break;
                
            default:
                Transform defaultAvatar = Instantiate(hordF,
                new Vector3(x,y,z),
                new Quaternion(0,0,0,1))
                as Transform;
                defaultAvatar.transform.parent = transform;
                break;
            }
        }
        
        // From now on OnJoinRoom moves this object to StaticSwitches.arrivingPosition.
        StaticSwitches.firstArrivalDone = true;
        
    }
    
    void GotoSpawnRemotePlayers()
    {
        GameObject networkController=null;
        networkController=GameObject.Find("NetworkController");
        
        // If no object named "NetworkController" exists, remote players are not spawned.
        if(networkController)
        {
            DB_PlayerSpawnController_02 spawnController = networkController.GetComponent<DB_PlayerSpawnController_02>();
            spawnController.SpawnRemotePlayers(StaticSwitches.InRoomId);
            
        }
        
    }
    
    /// <summary>
    /// Unsubscribing here and again in OnDestroy is harmless, since removing a handler that is not
    /// attached does nothing.
    /// </summary>
    void OnApplicationQuit ()
    {
        UnSubscribeEvents();
        avOk = false;
        created = false;
    }

    void OnDestroy ()
    {
        UnSubscribeEvents();
    }
    
}
