/*
 * Keeps a vessel and its seats in step with replies from the SmartFox "SSY" extension. Awake
 * subscribes OnExtensionResponse and obtains the connection; each string reply is split on '%' and
 * dispatched by its first part: "VesPo" sets this object's pose, while "StLi", "UpSt" and "DlSt"
 * pass a passenger id and seat index to the DB_VesselSeatsManagement_02 on the matching entry of
 * seat_. Each frame Update also passes this object through a NetworkTransform via MotionDetect.
 */
using UnityEngine;

using SmartFoxClientAPI;
using SmartFoxClientAPI.Data;

public class DB_FlyShipCentralCommand:MonoBehaviour
{
    
    public Transform myself;
    public bool displayPosition;
    /// <summary>
    /// Seat objects indexed by the seat number in messages; a number outside the array throws when
    /// its message arrives.
    /// </summary>
    public GameObject[] seat_;
    
    SmartFoxClient smartFox;
    
    NetworkTransform motion;
    DB_VesselSeatsManagement_02 seatInstallRmScript;
   
    private int seatN;
    
    public bool debug = true;
    string loginErrorMessage = string.Empty;
    string rem_newPaxId=string.Empty;
    string rem_newPaxSeat=string.Empty;
    
    string rem_dbSfsId=string.Empty;
    string rem_dbSeat=string.Empty;
    
    string rem_LeavingPaxId=string.Empty;
    string rem_SeatLeft=string.Empty;
    
    private string extensionName="SSY";

    
    void SubscribeEvents()
    {
        SFSEvent.onExtensionResponse += OnExtensionResponse;
    }
 
    void UnSubscribeEvents()
    {
       SFSEvent.onExtensionResponse -= OnExtensionResponse;
    }
    
    void Awake ()
    {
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
        // PositioningVessel ignores poses until this is set here in Start.
        myself=transform;
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Built on the first Update and reused afterwards, so the MotionDetect call below has an
        // object to use.
        if(motion==null){
            motion=new NetworkTransform(gameObject);
        }
        
        // Inspector switch that prints position and rotation quaternion components every frame.
        if(displayPosition){
            print("transformee = "+transform.position.x+", "+transform.position.y+", "+transform.position.z+", "+
            transform.rotation.x+", "+transform.rotation.y+", "+transform.rotation.z+", "+transform.rotation.w+", ");
        }
        
        MotionDetect();
    }
    
    void OnExtensionResponse(object data,string type)
    {
	    if (type=="str")
	    {
	        string strData=(string)data;
	        string[] splitData=strData.Split("%"[0]);
	        switch(splitData[0])
	        {
	        	
	            case "VesPo":
                    string mokiId=splitData[2];
                    
                    // VesPo fields are [3..5] for position and [6..9] for quaternion x, y, z, w,
                    // with a dot as the decimal separator whatever the machine's culture.
                    float itemX = System.Convert.ToSingle(splitData[3], System.Globalization.CultureInfo.InvariantCulture);
                    float itemY = System.Convert.ToSingle(splitData[4], System.Globalization.CultureInfo.InvariantCulture);
                    float itemZ = System.Convert.ToSingle(splitData[5], System.Globalization.CultureInfo.InvariantCulture);
                    float itemT = System.Convert.ToSingle(splitData[6], System.Globalization.CultureInfo.InvariantCulture);
                    float itemU = System.Convert.ToSingle(splitData[7], System.Globalization.CultureInfo.InvariantCulture);
                    float itemV = System.Convert.ToSingle(splitData[8], System.Globalization.CultureInfo.InvariantCulture);
                    float itemW = System.Convert.ToSingle(splitData[9], System.Globalization.CultureInfo.InvariantCulture);
                    
                    // With parts [3..9] of "1.5", "0", "2", "0", "0", "0", "1" the vessel goes to
                    // (1.5, 0, 2) with identity rotation.
                    PositioningVessel(mokiId, itemX, itemY, itemZ, itemT, itemU, itemV, itemW);
	            break;  
	            
	            case "StLi":
	                rem_dbSfsId=splitData[2];
                    rem_dbSeat=splitData[3];
                    
                    // The passenger id comes from [2] and the seat index from [3]; a non-numeric
                    // index throws before any seat is touched.
                    seatN = int.Parse(rem_dbSeat);
                    
                    Debug.Log(" SUIS DANS STLI, avec le pax no "+rem_dbSfsId+
                    ", sur le siege : "+rem_dbSeat+", et donc seatN = "+seatN+"......................");
                    
                    seatInstallRmScript=seat_[seatN].GetComponent<DB_VesselSeatsManagement_02>();
                    // A seat without the management script only logs.
                    if(seatInstallRmScript!=null)
                    {
                        Debug.Log("OK, j'ai le dbVesselseatmanagement sur le siege no = "+seat_[seatN]+
                        ", pour le pax no "+rem_dbSfsId);
                        seatInstallRmScript.InstallRemotePlayersOnSeat(rem_dbSfsId,rem_dbSeat);
                    }else{Debug.Log(" pas de script dbVesselseatmanagement ");}
        		    
        		break;
        		
        		case "UpSt":
        			rem_newPaxId=splitData[2];
                    rem_newPaxSeat=splitData[3];
                    
                    int newPaxId = int.Parse(rem_newPaxId);
                    int newSeatIndex = int.Parse(rem_newPaxSeat);
                    
            		DB_VesselSeatsManagement_02 seatInstallNwRmPxScript=
            			seat_[newSeatIndex].GetComponent<DB_VesselSeatsManagement_02>();
            		
            		Debug.Log(smartFox.myUserId+" EST DANS UPST, avec rem_newPaxId = "+rem_newPaxId+", et rem_newPaxSeat = "+rem_newPaxSeat+
            		", occupiedSeat = "+(seatInstallNwRmPxScript!=null && seatInstallNwRmPxScript.occupiedSeat)+" ......................");
            		
            		if(seatInstallNwRmPxScript!=null)
            		{
            		    Debug.Log("seatInstallNwRmPxScript!=null");
            		    
            		    // The install is skipped for the local user's own id and for a seat
            		    // already marked occupied, so a repeated UpSt does not place a second
            		    // passenger.
            		    if(newPaxId!=smartFox.myUserId && !seatInstallNwRmPxScript.occupiedSeat)
            		    {
            		        Debug.Log(" OKE pour aller dans INSTALLNEWREMOTEPAXONBOARD ");
            		        seatInstallNwRmPxScript.InstallNewRemotePaxOnBoard(rem_newPaxId,rem_newPaxSeat);
            		    }
    		        
    		        }else{Debug.Log("seatInstallNwRmPxScript is completely null");}
        		break;
        		
        		case "DlSt":
        			Debug.Log(" SUIS DANS DLST......................");
        			
        			rem_LeavingPaxId=splitData[2];
                    rem_SeatLeft=splitData[3];
                    
                    int leftSeatIndex = int.Parse(rem_SeatLeft);
                    
            		DB_VesselSeatsManagement_02 leftSeatScript=seat_[leftSeatIndex].GetComponent<DB_VesselSeatsManagement_02>();
            		
		            // The leaving passenger's id and seat index are passed on as the raw strings
		            // received.
		            leftSeatScript.UnInstallPax(rem_LeavingPaxId, rem_SeatLeft);
        		break;
        	}
        }
    }

    
    void PositioningVessel(string vesselId, float itemX, float itemY, float itemZ, float itemT, float itemU, float itemV, float itemW)
    {
        if(myself!=null)
        {
            myself.position = new Vector3(itemX, itemY, itemZ);
            // The four received components go straight into the quaternion without normalising.
            myself.rotation = new Quaternion(itemT, itemU, itemV, itemW);
        }
    }

    /// <summary>
    /// Returns what UpdateIfDifferent reports; Update discards the result.
    /// </summary>
    public bool MotionDetect()
    {
        if (motion.UpdateIfDifferent())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Both hooks unsubscribe; removing a handler that is not attached does nothing, so the second
    /// call is harmless.
    /// </summary>
    void OnApplicationQuit ()
    {
        UnSubscribeEvents();
    }

    void OnDestroy ()
    {
        UnSubscribeEvents();
    }
}
