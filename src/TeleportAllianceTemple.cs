using UnityEngine;
using System.Collections;

/// <summary>
/// Despite the file name, this class only teleports the player to destination after a one-second
/// camera effect.
/// </summary>
public class TeleportAllianceTemple : MonoBehaviour {

	// variables supl globales sur sfs
	private SmartFoxClientAPI.SmartFoxClient smartFox;
    private string extensionName1 = "SA"; // variable pour les Extensions JAVA coté SERVEUR !
    public bool debug = true;
	private string loginErrorMessage = string.Empty;
	
	// portal FlyShips
	public Transform destination;
	
	private GameObject cam;
	private GameObject flyship;
	private GameObject player;
	
	// use SmartFox II 
	private NetworkTransformSender scriptNTS;
	private NetworkTransformReceiver scriptNTR;

	// Use this for initialization
	void Awake ()
    {
        // smartFox is set only when a connection already exists from an earlier scene, and it is
        // not used in the code shown here.
        if (SmartFox.IsInitialized())
        {
            smartFox = SmartFox.Connection; // pour les messages stand Alone
        }
	}
		
	void Start ()
	{
		cam = GameObject.FindWithTag("MainCamera");
		flyship = GameObject.FindWithTag ("Vessel"); 
		player = GameObject.FindWithTag ("Player");
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	 
	}
	
	IEnumerator OnTriggerEnter(Collider other)
    {
		if (other.CompareTag ("Player") && cam) 
		{
			cam.animation.Play();
			yield return new WaitForSeconds(1);
			if (destination != null)
            {
				other.transform.position = destination.transform.position;
                

            }
			
            yield return new WaitForSeconds(0.05f);

				
		}
		
		// A passenger triggers the camera effect but is never moved.
		if (other.CompareTag ("passenger") && cam)
        {    
            
            cam.animation.Play();

        }
		

    }
}
