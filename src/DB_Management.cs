/*
 * Lets a keyboard chord send database maintenance commands to a server extension over a SmartFox
 * connection. Awake subscribes to extension responses and then either takes the existing shared
 * connection or builds a new client. Each frame, Update checks whether right alt and insert are
 * held while one of F1 to F5 goes down, and sends that key's command code with an empty parameter
 * list in string format. OnDestroy removes the handler that Awake added.
 */
using UnityEngine;
using System.Collections;
using SmartFoxClientAPI;

public class DB_Management : MonoBehaviour {
    
    private SmartFoxClient smartFox;
  
    public bool debug = true;
    /// <summary>
    /// Every command sent from Update is addressed to this extension.
    /// </summary>
    private string extensionName= "MSY";
  

    public DB_Management()
    {
    }
  
    void SubscribeEvents()
    {
        SFSEvent.onExtensionResponse += OnExtensionResponse;
    }
  
    void UnSubscribeEvents()
    {
        SFSEvent.onExtensionResponse -= OnExtensionResponse;
    }

    /// <summary>
    /// Holds the exception text when client construction fails in Awake, and stays empty otherwise.
    /// </summary>
    private string loginErrorMessage = string.Empty;
    
    void Awake()
    {
        SubscribeEvents();

        // Reuses the shared connection when SmartFox reports it is initialized, so no second
        // client is built.
        if (SmartFox.IsInitialized())
        {
            smartFox = SmartFox.Connection;
        }
        else
        {
            try
            {
                smartFox = new SmartFoxClient(debug);
            }
            catch (System.Exception ex)
            {
                loginErrorMessage = ex.ToString();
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

        // GetKey tests held state, while GetKeyDown is true only on the frame F2 goes down, so
        // holding the chord sends one message rather than one per frame.
        if(Input.GetKey("right alt") && Input.GetKey("insert") && Input.GetKeyDown("f2"))
        {
            print("making way to clean the table Unity_Players");
            ArrayList paramList =new ArrayList();
            smartFox.SendXtMessage(extensionName,"rzup",paramList,"str"); 
            
        }

        if(Input.GetKey("right alt") && Input.GetKey("insert") && Input.GetKeyDown("f3"))
        {
            print("making way to clean the table Global_Scene_Inventory");
            ArrayList paramList =new ArrayList();
            smartFox.SendXtMessage(extensionName,"rzgsi",paramList,"str");
            
        }


        if(Input.GetKey("right alt") && Input.GetKey("insert") && Input.GetKeyDown("f4"))
        {
            print("making way to clean the table Seats");
            ArrayList paramList =new ArrayList();
            smartFox.SendXtMessage(extensionName,"rzst",paramList,"str");
            
        }

        if(Input.GetKey("right alt") && Input.GetKey("insert") && Input.GetKeyDown("f5"))
        {
            print("making way to clean the table Vessel_Position");
            ArrayList paramList =new ArrayList();
            smartFox.SendXtMessage(extensionName,"rzvp",paramList,"str");
            
        }

        // F1 sends the command whose log names every table rather than a single one.
        if(Input.GetKey("right alt") && Input.GetKey("insert") && Input.GetKeyDown("f1"))
        {
            print("making way to clean all the tables of the DataBase");
            ArrayList paramList =new ArrayList();
            smartFox.SendXtMessage(extensionName,"rzall",paramList,"str");
            
        }
    }

    /// <summary>
    /// Awake registers this handler, but it ignores the responses it receives.
    /// </summary>
    void OnExtensionResponse(object data, string type)
    {
    }

    /// <summary>
    /// The event is static, so without unsubscribing it would keep a reference to this destroyed
    /// component.
    /// </summary>
    void OnDestroy()
    {
        UnSubscribeEvents();
    }
} // main structure
