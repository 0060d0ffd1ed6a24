/*
 * Turns the clicked object into a seat. A click while free moves the Player-tagged object onto it,
 * parents the object's root under the player and writes the "on" speed, turn, climb, gravity and
 * camera values into MAv_UniversalMove_01, the controller and WowCamera_003. While seated, Update
 * requests Lotus each frame, and an on-screen button undoes the seat with the Off values. Start
 * needs objects tagged MainCamera, Player and vehicleTagName.
 */
using UnityEngine;

public class MoveVehicleMonoPlay : MonoBehaviour {
	
	// Construcor
	public MoveVehicleMonoPlay(){}
	
	public string vehicleTagName = string.Empty;
	
	public float speed;
	public float rotateSpeed;
	public float verticalMag;
	public Vector3 controllerCenter;
	public float maxCamDistance = 10000;
	public GUISkin gSkin;
	public Texture buttonTexture;
	public float speedOff;
	public float rotateSpeedOff;
	public float verticalMagOff;
	public Vector3 controllerCenterOff;
	public float maxCamDistanceOff = 10000;
	public float gravityOff;
	public bool gravityFieldOff;
	
	public bool seatBusy = false;
	private MAv_UniversalMove_01 mavUnivMove;
	private SimpleMove06_Anims anim06;
	private WowCamera_003 camScrpt; // name of the script on the camera
	private CharacterController controller;
	private GameObject localPlayer;
	private GameObject vehicle;
	private GameObject camera_01;
	// Use this for initialization
	void Start () {
		camera_01 = GameObject.FindWithTag ("MainCamera");
		localPlayer = GameObject.FindWithTag ("Player");
		controller = localPlayer.GetComponent<CharacterController>();
		mavUnivMove = localPlayer.GetComponent(typeof(MAv_UniversalMove_01)) as MAv_UniversalMove_01 ;
		vehicle = GameObject.FindWithTag (vehicleTagName);
		camScrpt = (WowCamera_003) camera_01.GetComponent (typeof(WowCamera_003));
		
	}
	
	// Update is called once per frame
	void Update () {
		if(seatBusy == true)
		{
			// anim06 is looked up once, at the click; Lotus is then requested every frame while
			// seated.
			if(anim06 != null)
			{
			anim06.Lotus();
			}
			else
			{
				print(" dans MoveVehicleMonoPlay, pas trouvé SimpleMove06_Anims");
			}
		}
	} 

	void OnMouseDown(){
		if(seatBusy == false)
		{
		localPlayer.transform.position = transform.position;
		localPlayer.transform.rotation = transform.rotation;
		seatBusy = true;
		anim06 = localPlayer.GetComponentInChildren (typeof(SimpleMove06_Anims)) as SimpleMove06_Anims ;
		
		// Parenting the root to the player makes it follow every move and turn;
		// MAv_UniversalMove_01 treats it as a driven vessel when it is the Vessel-tagged object.
		transform.root.parent = localPlayer.transform;
		
		controller.center = controllerCenter;
		if(mavUnivMove != null)
		{
		mavUnivMove.speed = speed;
		mavUnivMove.rotateSpeed = rotateSpeed;
		mavUnivMove.verticMagnitude = verticalMag;
		// Gravity is off while seated, so only the climb and descent keys change height.
		mavUnivMove.gravity = 0.0f;
		mavUnivMove.gravityField = false;
		}
		if(camera_01 != null)
		{
		camScrpt.maxDistance = maxCamDistance;
		}
	}
	}
		
	void OnGUI()
	{
		GUI.skin = gSkin;
		GUI.contentColor = Color.blue;
		
			          
            if(seatBusy	== true)
			{
				// A 43 by 43 button placed 200 pixels from the right edge and 50 from the bottom.
				if(GUI.Button(new Rect(Screen.width - 200,Screen.height - 50, 43, 43), "Off\nSeat"))
				{
					// Detaches the object found by vehicleTagName, which need not be the root
					// parented at the click, then restores the Off values.
					vehicle.transform.parent = null;
					controller.center = controllerCenterOff;
					if(mavUnivMove != null)
					{
					mavUnivMove.speed = speedOff;
					mavUnivMove.rotateSpeed= rotateSpeedOff;
					mavUnivMove.verticMagnitude = verticalMagOff;
					mavUnivMove.gravity = gravityOff;
					mavUnivMove.gravityField = gravityFieldOff;
					}
					if(camera_01 != null)
					{
					camScrpt.maxDistance = maxCamDistanceOff;
					}
					seatBusy = false;
					if(anim06 != null) anim06.FlyIdle();
				}
			}
	}	


}
