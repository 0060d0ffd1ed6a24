/*
 * Runs the connect-and-login screen and hands the shared SmartFox connection to the next scene.
 * Awake reuses the connection kept in SmartFox.Connection or creates a new client in queue mode,
 * then subscribes the handlers to the static SFSEvent delegates. FixedUpdate drains the queue, so
 * every handler runs on the main thread. OnGUI first asks for server and port, then for username
 * and password once connected. Server replies arrive as extension messages: "logOK" and "nwUs"
 * request the room list, and OnRoomList removes the handlers and loads Scene_00 or
 * character_select depending on logOK.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DB_LoginGUI : MonoBehaviour 
{
	
	/// <summary>
	/// Taken from SmartFox.Connection when one exists, otherwise created in Awake; OnConnection
	/// writes it back to SmartFox.Connection on success.
	/// </summary>
	private SmartFoxClientAPI.SmartFoxClient smartFox;
    private bool shuttingDown;

    public GUISkin gSkin; // unset it near the custom inspector

    private string serverIP = "203.0.113.10";
    private string serverPort = "9349";
    private string zone = "Synthetic_MS";
    public bool debug = true;
    private string username = string.Empty;
    private string password = string.Empty;
    private string loginErrorMessage = string.Empty;
	/// <summary>
	/// loginSuccess only drives the success label; logOK picks the scene OnRoomList loads. Both are
	/// set by "logOK", and "logKO" clears logOK only.
	/// </summary>
	private bool loginSuccess = false;
    private bool logOK = false;

    private int sfs_Id;
        
	private string errorLogin = string.Empty;
	private string err = string.Empty;
	private string nam = string.Empty;
	private string av_Typ = string.Empty;
	private string levelCod = string.Empty;
			
	private string[] roomStrings;
	private bool roomListReceived = false;
	
	/// <summary>
	/// Switches OnGUI from the server fields to the login form. It is set once and never reset
	/// here, so a failed connect leaves the "Waiting for connection" label and the error text on
	/// screen.
	/// </summary>
	private bool connectionAttempt = false;
	
	private static Dictionary<string, int> dq;  // cf. StaticSwitches  // sur l unity du connector && smartUser
	private static Dictionary<string, int> dr;


	void OnApplicationQuit()
    {
        shuttingDown = true;

    }

    void Awake()
    {
		
        // Keeps the player running without focus, so FixedUpdate keeps draining server events.
        Application.runInBackground = true;

        if (Application.isWebPlayer || Application.isEditor)
        {
            // Runs once in Awake with the initial serverIP and a fixed port, before the user can
            // edit either field.
            Security.PrefetchSocketPolicy(serverIP, 9349);
        }
        
        // Reusing the stored client keeps one socket across scenes instead of opening a second
        // one.
        if (SmartFox.IsInitialized())
        {

            smartFox = SmartFox.Connection; // pour les messages stand Alone
           
        }
        else
        {
            try
            {

                smartFox = new SmartFoxClientAPI.SmartFoxClient(debug);
                // In queue mode incoming events wait until ProcessEventQueue in FixedUpdate
                // dispatches them.
                smartFox.runInQueueMode = true;
            }
            catch (System.Exception e)
            {

                // The construction error is shown later by the loginErrorMessage label in OnGUI.
                loginErrorMessage = e.ToString();

            }

            Debug.Log("The API version is : " + smartFox.GetVersion());
        }

        // These are static delegates, so they keep calling this instance until
        // UnregisterSFSSceneCallbacks removes each one.
        SmartFoxClientAPI.SFSEvent.onConnection += OnConnection;
        SmartFoxClientAPI.SFSEvent.onConnectionLost += OnConnectionLost;
        SmartFoxClientAPI.SFSEvent.onLogin += OnLogin;
        SmartFoxClientAPI.SFSEvent.onRoomListUpdate += OnRoomList;
        SmartFoxClientAPI.SFSEvent.onDebugMessage += OnDebugMessage;
        SmartFoxClientAPI.SFSEvent.onExtensionResponse += OnExtensionResponse;
    }

    void FixedUpdate()
    {
        
        smartFox.ProcessEventQueue();
        

    }

   
	void OnGUI()
	{
        GUI.skin = gSkin;
       
	    if (!connectionAttempt)
	    {
	        GUI.Label(new Rect(10, 116, 100, 100), "IP: ");
            serverIP = GUI.TextField(new Rect(100, 116, 200, 20), serverIP, 25);

	        GUI.Label(new Rect(10, 136, 100, 100), "Port: ");
            serverPort = GUI.TextField(new Rect(100, 136, 200, 20), serverPort, 25);

	        // Enter in the current GUI event also counts as a click on Connect.
	        if (GUI.Button(new Rect(100, 166, 100, 24), "Connect") || (Event.current.type == EventType.keyDown && Event.current.character == '\n'))
	        {
	            // Convert.ToInt32 throws on a non-numeric port, so the fields stay up to correct it.
	            smartFox.Connect(serverIP, System.Convert.ToInt32(serverPort));
	            connectionAttempt = true;
	        }
	    }
	    else
	    {
	        if (smartFox.IsConnected())
	        {

				GUI.Label(new Rect(300, 75, 100, 100), "New Account ? : ");
				
				GUI.Label(new Rect(10, 116, 100, 100), "Username: ");
            	username = GUI.TextField(new Rect(100, 116, 200, 20), username, 25);
				
				GUI.Label(new Rect(10, 218, 100, 100), loginErrorMessage);
			
            	GUI.Label(new Rect(10, 156, 100, 100), "Password: ");
            	// "*"[0] gives the mask character '*'; input is capped at 25 characters.
            	password = GUI.PasswordField(new Rect(100, 156, 200, 20), password, "*"[0], 25);
				
				GUI.Label(new Rect(10, 300, 600, 100), errorLogin);
																
            	if (GUI.Button(new Rect(100, 246, 100, 24), "Login") || (Event.current.type == EventType.keyDown && Event.current.character == '\n'))
	            {
                  smartFox.Login(zone, username, password);
	            }
				
				 if (GUI.Button(new Rect(400, 75, 100, 24), "Register"))
	            {
	             
					// Sends a login with fixed placeholder credentials. If the server answers
					// "nwUs", the room list arrives with logOK still false, so OnRoomList loads
					// character_select.
					smartFox.Login(zone, "empty", "empty");
	            } 

	        }
	        else
	        {

	            GUI.Label(new Rect(10, 150, 100, 100), "Waiting for connection");
	            GUI.Label(new Rect(10, 218, 100, 100), loginErrorMessage);
	        }
	    }
    	
	   
	    if (loginSuccess)
	    { 
	        GUI.Label(new Rect(10, 198, 600, 100), "Your Login is correct! You are directed to the CosmicLife Base!  .......... Please wait!");
	       
	    }
	}

    /// <summary>
    /// Must remove exactly the six handlers added in Awake. OnRoomList calls it just before loading
    /// a scene, so the unloaded component receives no further events.
    /// </summary>
    private void UnregisterSFSSceneCallbacks()
    {
        // Remove SFS2X listeners
        SmartFoxClientAPI.SFSEvent.onConnection -= OnConnection;
        SmartFoxClientAPI.SFSEvent.onConnectionLost -= OnConnectionLost;
        SmartFoxClientAPI.SFSEvent.onLogin -= OnLogin;
        SmartFoxClientAPI.SFSEvent.onRoomListUpdate -= OnRoomList;
        SmartFoxClientAPI.SFSEvent.onDebugMessage -= OnDebugMessage;
        SmartFoxClientAPI.SFSEvent.onExtensionResponse -= OnExtensionResponse;
    }

    private void OnConnection(bool success, string error)
    {
        if (success)
        {
            // Other components read the stored client back through SmartFox.Connection, as this
            // class's Awake does.
            SmartFox.Connection = smartFox; // Keeps SmartFox2X alive between scenes
        }
        else
        {

            loginErrorMessage = error;
        }
    }

    private void OnConnectionLost()
    {
        loginErrorMessage = "Connection lost / no connection to server";
       
    }

    // trace debug 
    public void OnDebugMessage(string message)
    {

    }
	
	// LOGIN RESULT
    public void OnLogin(bool success, string name, string error)
    {
        
        
        // A successful login changes nothing here; the screen only advances on the extension's
        // "logOK" or "nwUs" messages.
        if (success)
        { 
			 
                 
                  
            
        }
        else
        {
            loginErrorMessage = error;
        }


    }
		
	
	public void OnExtensionResponse(object data, string type)
	{
			
			// "xml" replies carry an SFSObject whose "_cmd" field selects the action.
			if (type == "xml") 
			{
				SmartFoxClientAPI.Data.SFSObject d = (SmartFoxClientAPI.Data.SFSObject)data;
				switch (d.GetString ("_cmd")) 
				{
				case "nwlg":
					SmartFoxClientAPI.Data.SFSObject msgObject = d.GetObj ("db");
					int itemCount = msgObject.Size ();

					for (int i = 0; i < msgObject.Size (); i++) {
																			
						// Entries are keyed by their index as a string, so i = 0 reads "0".
						// int.Parse throws if "id" is not numeric.
						int sfsObjectId = int.Parse (msgObject.GetObj (string.Empty + i).GetString ("id"));
						string sfsObjectUsername = msgObject.GetObj (string.Empty + i).GetString ("username");
						string sfsObjectPassword = msgObject.GetObj (string.Empty + i).GetString ("pass");
					}
					break;
				}

			}
			
			
			if (type == "str")
			{
				
				string stringData = (string)data;
				// The command is at index 0 and its fields start at index 2. For example
				// "gvId%x%42%Ann%B%C" splits into six parts, and index 2 gives 42.
				string[] strData = stringData.Split ('%');
				
				switch (strData [0]) 
				{
				case "nwUs":
					// Leads to OnRoomList with logOK false, which loads character_select.
					smartFox.GetRoomList();
					break;
				
				// The room list requested below triggers the scene change; logOK makes it
				// Scene_00.
				case "logOK":
					logOK = true; // when unregister
					loginSuccess = true;
					Debug.Log ("Login Ok"); 
					errorLogin = string.Empty;
					smartFox.GetRoomList()	;
						  			
					break;
				
				case "logKO":
					// Needs at least three parts; a shorter message throws
					// IndexOutOfRangeException.
					err = strData [2];
					logOK = false;
					errorLogin = " Error with the Login process, sorry...\n Pleaser retry..., or click on Register to create a new account ";
					break;
					
					
				case "gvId":
					
	             		// Needs at least six parts, and int.Parse throws on a non-numeric id.
	             		sfs_Id = int.Parse (strData [2]);
						nam = strData [3];
						av_Typ = strData [4];
						levelCod = strData [5];
					
						smartFox.myUserId = sfs_Id; //  MUST BE SET in extension Zone Handler server
						smartFox.myUserName = nam;
						 
						        
						// Later scenes read these values; PierreDeFoyer compares levelCode to
						// choose a home point.
						StaticSwitches.avatarType = av_Typ;
						StaticSwitches.levelCode = levelCod;
					
						break;	
				}
			}
	}

	private void OnRoomList(System.Collections.Hashtable roomList)
    {

       
        try
        {


            // Get rooms from server
            List<string> rooms = new List<string>();
            // The foreach casts each key to int; any other key type throws and ends in the catch
            // below.
            foreach (int key in roomList.Keys)
            {

                SmartFoxClientAPI.Data.Room room = (SmartFoxClientAPI.Data.Room)roomList[key];

                // Private rooms are left out of roomStrings.
                if (room.IsPrivate()) // Si c'est une room privée (GM room) ne list pas
                {

                }
                else
                {


                    Debug.Log("Room id : " + key + " has as name :" + room.GetName());
                    rooms.Add(room.GetName());
                }
            }

            roomListReceived = true;
            roomStrings = rooms.ToArray();

            // The scene only changes while the client is in no room; otherwise the list is stored
            // and the screen stays.
            if (smartFox.GetActiveRoom() == null)
            {

                UnregisterSFSSceneCallbacks();
				
				if(logOK == true) // lancer la channel du personnage, le loader ... n etait pas lancée lors de la connection
				{
					logOK = false;	// ainsi le channel n est pas lancé, on lance le channel ou c est nécessaire
					Application.LoadLevel("Scene_00");	  // application loadLevel les scenes ne sont pas connectées  tt le monde est virtuel on peut donc y revenir et voir les textures, objets qui ont pu étre precedemment swithes ou eteints.
				}
				 
				else	
				Application.LoadLevel("character_select");
	
            }

		
		}
        catch (System.Exception e)
        {
            // Any failure while reading the list is logged and no scene is loaded.
            Debug.Log("Room list error: " + e.Message + " " + e.StackTrace);
        }
    }
}
