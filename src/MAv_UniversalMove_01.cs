/*
 * Moves and animates either this object or, when StaticSwitches.LinkedToRobot is set and an object
 * tagged myRobot exists, that robot, through the controller and body that InitComponents picks at
 * Start. FixedUpdate reads keyboard and mouse, turns body, builds moveDirection, picks an
 * animation and moves the controller. Update separately applies gravity through its own Move call
 * and detects ground. Holding a climb key past TimeToGraviteZero switches gravity off, and landing
 * switches it back on. Other scripts tune it by writing the public speed, gravity and gravityField
 * fields.
 */
using UnityEngine;
using System.Collections;

public class MAv_UniversalMove_01 : MonoBehaviour {
	
	public enum Axes { MouseXandY = 0, MouseX = 1, MouseY = 2 }
	/// <summary>
	/// Fixed at MouseXandY, so the two-button branch in FixedUpdate always takes its MouseXandY
	/// path.
	/// </summary>
	private Axes Axis = Axes.MouseXandY;

	//van base
	public float sensitivityX = 5F;
	public float sensitivityY = 5F;
	public float sensitivityZ = 5F;
	public float minimumX = -360F;
	public float maximumX = 360F;
	public float minimumY = -80F;
	public float maximumY = 80F;
	public float minimumZ = -60F;
	public float maximumZ = 60F;
	/// <summary>
	/// Angles in degrees, kept in range by Adjust360andClamp; currentRotX and currentRotZ are
	/// reloaded from body's yaw and roll at the start of every FixedUpdate.
	/// </summary>
	private float rotationX = 0;
	private float rotationY = 0;
	private float rotationZ = 0;
	private float currentRotX = 0;
	private float currentRotZ = 0;
	//van base
	
	//virus gravity field
	public float gravity = 10.0f;
	//virus gravity field
	public float speed = 100f;
	public float robotSpeed = 60f;
	public float rotateSpeed = 5f;
	public float verticMagnitude = 10f;
	public float rotationDampening = 3.0f;
	public float smoothX = 0.5f;
	public float smoothZ = 1.0f;
	Vector3 moveDirection = Vector3.zero;
	public bool enterKey;
	public bool externalAnims;
	/// <summary>
	/// Seconds the climb key (space or Keypad0) has been held without release; it is compared with
	/// TimeToGraviteZero.
	/// </summary>
	float chrono;
	private bool mouvement;
	
	//virus gravity field
	public bool gravityField = true;
	public bool grounded  = false;
	public float TimeToGraviteZero = 0.5f;
	/// <summary>
	/// True while gravity is on; GravityOff clears it so the switch-off fires once per climb, and
	/// GravityOn runs only on landing.
	/// </summary>
	private bool gravityDispo = true;
	private float moveSpeed ;
	public float verticalSpeed ;
	private float horizontalSpeed ;
	public bool makingWayByArrows ;
	public bool makingWayByMouse ;
	Quaternion camRotation = Quaternion.identity;  
	Quaternion playRotation = Quaternion.identity;
	//virus gravity field
	
	private SimpleMove06_Anims anims ;
	/// <summary>
	/// Set when the Lotus pose starts; cleared by arrow movement, climbing or the two-button
	/// forward push.
	/// </summary>
	private bool amISat = false;
	CharacterController controller;
	bool avatarTypeDone;
	public bool humanoid = true;
	GameObject controlableVessel;
	GameObject controlableRobot;
	public bool drivingVessel;
	public bool drivingShuttle;
	public bool drivingRobot;
	Transform body;
	/// <summary>
	/// Y value given to the center of the WaterTrig box collider whenever a swim or fly-idle
	/// animation is picked.
	/// </summary>
	public float swimColl_Y = -0.0151f;
	GameObject waterVolume;
	BoxCollider swimCollider ;
	
	void Awake()
	{
		
	}
	
	
	// Use this for initialization
	void Start () {
		// Must run before the first FixedUpdate, which reads body and controller without checks.
		InitComponents();
	}
	
	public void InitComponents()
	{
		controller = (CharacterController) GetComponent(typeof(CharacterController));
		
		controlableVessel = GameObject.FindGameObjectWithTag("Vessel");
		controlableRobot = GameObject.FindGameObjectWithTag("myRobot");
		
		// When linked but no myRobot object is found, body falls back to this transform and
		// controller stays this object's own.
		if (! StaticSwitches.LinkedToRobot)
		{
			controller = (CharacterController) GetComponent(typeof(CharacterController));
			body = transform;
			Debug.Log("___ body = " + body);
		}
		else
		{
			if((controlableRobot != null))
			{
				// Driving the robot swaps speed for robotSpeed and sends all moves and rotations
				// to the robot's controller and transform.
				humanoid = true;
				drivingRobot = true;
				speed = robotSpeed;
				controller = controlableRobot.GetComponent<CharacterController>();
				body = controlableRobot.transform;
				
			}
			else
			{
				body = transform;
				Debug.Log("je n'ai pas trouve le controlableRobot, et body = " + body);
			}
		}
		// Each start resets to walking on land, so grounded movement plays Walk until
		// StaticSwitches.walking changes.
		StaticSwitches.walking = true;
		StaticSwitches.swimming = false;
		
	}
	
	IEnumerator JustWait(float waitTime) 
	{    
		yield return new  WaitForSeconds(waitTime); 
	} 
	
	void CheckPlayerType()
	{
		// A child tagged localAvatar makes the player humanoid and ends the search; otherwise the
		// last child decides. With no children, avatarTypeDone stays false and this check repeats
		// every frame.
		foreach(Transform child in transform)
		{
			if(child.tag == "localAvatar")
			{humanoid = true; avatarTypeDone = true; break;}
			else
			{humanoid = false;}
			avatarTypeDone = true ;
		}
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		if(!avatarTypeDone)
			CheckPlayerType();
		
		if(StaticSwitches.LinkedToRobot)
		{
			humanoid = true;
		}
		
		// Recomputed each frame: true when drivingShuttle is set or the Vessel-tagged object is
		// parented under this player, as MoveVehicleMonoPlay does; it suppresses movement
		// animations and keeps grounding from re-enabling gravityField.
		if( (drivingShuttle == true) || ((controlableVessel != null) && (controlableVessel.transform.IsChildOf(transform))) )
		{
			drivingVessel = true;
		}
		else
		{
			drivingVessel = false;
		}
		
		
		// verticalSpeed is in units per second, so scaling by Time.deltaTime turns it into this
		// frame's displacement.
		Vector3 speedimpact = moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0);
		speedimpact *= Time.deltaTime;
		
		
		if (gravityField)
		{
			// Only this Move reports CollisionFlags, so grounded is refreshed only while
			// gravityField is on; with it off, grounded keeps its last value.
			CollisionFlags flags = controller.Move(speedimpact);
			grounded = (flags & CollisionFlags.Below) != 0;
			if (grounded)
			{
				StaticSwitches.swimming = false;
				
				if(!gravityDispo)
					GravityOn();
				// On ground verticalSpeed is reset and then lowered once: with gravity 10 and
				// deltaTime 0.02 it ends at -0.2, so the next Move still presses into the floor.
				verticalSpeed = 0;
			}
			verticalSpeed -= gravity * Time.deltaTime;
			
		}
		
	}
	
	void FixedUpdate() 
	{
		// Yaw and roll are read back from body each step, so mouse deltas add to the current
		// orientation rather than to a stored total.
		currentRotX = body.rotation.eulerAngles.y;
		currentRotZ = body.rotation.eulerAngles.z;
		
		if(Input.GetMouseButton(1))
		{
			camRotation = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
			// The Lerp factor is deltaTime times rotationDampening, e.g. 0.02 x 3 = 0.06, so the
			// body covers 6% of the remaining gap to the camera's yaw per step.
			playRotation = Quaternion.Lerp(body.rotation, camRotation, Time.deltaTime * rotationDampening);
		
			body.rotation = playRotation;
		}
		
			// With enterKey true all input is skipped, but moveDirection keeps its last value and
			// is still applied by the Move near the end of this method.
			if (enterKey == false)
			{
				// The x key does double duty: a fresh press on ground while standing starts the
				// Lotus pose, and holding it sets a downward moveDirection.y below.
				if (grounded && amISat == false && Input.GetKeyDown("x") && !Input.GetKey("right shift"))
				{
					externalAnims = false;
					StartLotus();
					amISat = true;
				}
				
				
				// Both mouse buttons steer from mouse deltas; pitch and roll are added only while
				// airborne.
				if (Input.GetMouseButton(0) && Input.GetMouseButton(1))
				{
					//**Horizontal Axis Only** (Only When One Axis Is Selected)
					//***************
					if (Axis == Axes.MouseXandY)
					{
						currentRotX += Input.GetAxis("Mouse X") * sensitivityX;
						rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
						currentRotZ += Input.GetAxis("Mouse X") * -sensitivityZ;
						Adjust360andClamp();
						KeyLookAround();
						if (!grounded)
							KeyLookUp();
						if (!grounded)
							KeyLookRoll();
						camRotation = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
						playRotation = Quaternion.Lerp(body.rotation, camRotation, Time.deltaTime * rotationDampening);
				
						body.rotation = playRotation;
					}
				}
				else
				{
					///reset the rot X
					currentRotX-= Mathf.Lerp(rotationX, 0, Time.deltaTime * sensitivityX );
					rotationY -= Mathf.Lerp(rotationY, 0, Time.deltaTime * sensitivityY);
					currentRotZ -= Mathf.Lerp(rotationZ, 0, Time.deltaTime * sensitivityZ );
				}
			
				
				// Only the Vertical axis moves the body; it is turned into body space and scaled
				// by speed, e.g. axis 1 and speed 100 give 100 units per second forward.
				moveDirection = new Vector3 (0, 0, Input.GetAxis("Vertical"));
				moveDirection = body.TransformDirection (moveDirection);
				
				moveDirection *= speed;
				// 0.1 is a dead zone on the axis; stronger input counts as moving by arrows and
				// stands a seated player up.
				if (Mathf.Abs(Input.GetAxis("Vertical")) > 0.1)
				{
					makingWayByArrows = true;
					makingWayByMouse = false;
					if(amISat == true)
					{
						StartIdle();
						externalAnims = false;
						amISat = false;
					}
				}
				else
				{
					makingWayByArrows = false;
				}
				
				if(Input.GetMouseButton(0) && Input.GetMouseButton(1))
				{
					amISat = false;
					
					// Both buttons push forward at full speed through a separate Move call using a
					// local vector, independent of the Vertical axis.
					Vector3 moveDirection = new Vector3(0, 0, 1);
				    moveDirection = body.TransformDirection (moveDirection);
				    moveDirection *= speed;
				    controller.Move (moveDirection * Time.deltaTime); 
					makingWayByArrows = false;
					makingWayByMouse = true;
				}
				else
				{
					makingWayByMouse = false;
				}
				
				if (Input.GetKey("space") || Input.GetKey(KeyCode.Keypad0))
				{	
					amISat = false;
					// Overwrites the y component, so climbing speed is verticMagnitude whatever
					// the forward input; chrono counts how long the climb is held.
					moveDirection.y = verticMagnitude; 
					chrono += 1.0f * Time.deltaTime;
				}
				// Checked after the climb keys, so holding both makes the descent win.
				if (Input.GetKey("x") || Input.GetKey(KeyCode.Keypad1))
				{	
					moveDirection.y = -verticMagnitude; 
				}
				
				// Turning is applied here and again near the end of the method, so with enterKey
				// false each step turns by 2 x rotateSpeed x axis, e.g. 10 degrees for axis 1 and
				// rotateSpeed 5.
				body.Rotate(0, Input.GetAxis("Horizontal") * rotateSpeed, 0);
				
				// Reset on any step with neither climb key held, so a release between two steps is
				// not missed.
				if(!Input.GetKey("space") && !Input.GetKey(KeyCode.Keypad0))
				{
					chrono = 0.0f;
				}
				
				
			}

		
		//Animations de DEPLACEMENT
		if(drivingVessel || amISat || drivingShuttle)
		{
			
		}
		else//!amISat && !drivingVessel
		{

				// On ground, movement plays Walk or Run by StaticSwitches.walking; in the air it
				// plays Swim or Fly by StaticSwitches.swimming; idle variants play only while
				// externalAnims is false, so another script can keep its own animation.
				if(grounded)
				{
					if((makingWayByArrows || makingWayByMouse ) && enterKey == false)
					{
						externalAnims = false;
						if (StaticSwitches.walking)
						{
							StartWalk();
						}
						else
						{
							StartRun();
						}
					}
					else//not making way, not externalAnims
					{
						if (!externalAnims)
						{
							StartIdle();
						}
					}
				}
				else//if it's NOT grounded
				{
					if(makingWayByArrows || makingWayByMouse )
					{
						externalAnims = false;
						if(StaticSwitches.swimming)
						{
							// The WaterTrig object is looked up on every swimming step, and its
							// box collider center is moved to swimColl_Y before the swim animation
							// starts.
							waterVolume = GameObject.FindGameObjectWithTag("WaterTrig");
							swimCollider = waterVolume.collider as BoxCollider;
							if ( swimCollider != null )
							{
								swimCollider.center = new Vector3(0, swimColl_Y, 0);
								StartSwim();
							}
							
							
						}
						else
						{
						   StartFly();
						}
					}
					else
					{
						if (!externalAnims)
						{
							if(StaticSwitches.swimming)
							{
								waterVolume = GameObject.FindGameObjectWithTag("WaterTrig");
								swimCollider = waterVolume.collider as BoxCollider;
								if ( swimCollider != null )
								{
								swimCollider.center = new Vector3(0, swimColl_Y, 0);
								StartSwimIdle();
								}
							}
							else
							{ 
								// Reuses the collider found during the last swim, if any, to reset
								// its center before flying idle.
								if ( swimCollider != null )
								{
								swimCollider.center = new Vector3(0, swimColl_Y, 0);
								}
							    StartFlyIdle();
							}
							
						}
					}
				}
				
		}
				
		//virus gravity field
		if(chrono >= TimeToGraviteZero)
		{ 
			// After TimeToGraviteZero seconds of holding climb (0.5 by default, about 25 steps at
			// 0.02), gravity is switched off once; gravityDispo stops a repeat.
			if(gravityDispo == true)
				GravityOff();
		}
		// Uses the controller's own isGrounded to re-enable gravityField on ground unless driving
		// a vessel; Update then restores gravity through GravityOn.
		if(controller.isGrounded == true && drivingVessel == false)
		{
			gravityField = true;
		}
		// Applies this step's moveDirection including its climb or descent; Update's Move adds
		// gravity separately.
		controller.Move (moveDirection * Time.deltaTime);
		//virus gravity field
		if(! enterKey)
		{
			body.Rotate(0, Input.GetAxis("Horizontal") * rotateSpeed, 0);
		}
		
		

		
		// Pitch and roll ease toward level every step: with smoothX 0.5 and a 0.02 step, t is
		// 0.01, so 1% of the tilt is removed per step while yaw is kept.
		float anglesx = Mathf.LerpAngle(body.eulerAngles.x, 0, Time.deltaTime * smoothX);
		float anglesz = Mathf.LerpAngle(body.eulerAngles.z, 0, Time.deltaTime * smoothZ);
		body.eulerAngles = new Vector3(anglesx , body.eulerAngles.y, anglesz);
		
	}
	
	//van base
	void KeyLookAround ()
	{
		Adjust360andClamp();
		// Replaces the whole local rotation with yaw only; KeyLookUp and KeyLookRoll multiply
		// pitch and roll onto it, so they must run after this.
		body.localRotation = Quaternion.AngleAxis(currentRotX, Vector3.up);
	}
 
	void KeyLookUp ()
	{
		Adjust360andClamp();
		body.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
	}
	
	void KeyLookRoll ()
	{
		Adjust360andClamp();
		body.localRotation *= Quaternion.AngleAxis(currentRotZ, Vector3.forward);    
	}
	
	/// <summary>
	/// Wraps each angle by at most one 360 step and then clamps it: rotationY 370 becomes 10, while
	/// rotationY 100 clamps to maximumY 80.
	/// </summary>
	void Adjust360andClamp()
	{
		// Adjust the rotation angles to within 360 degrees
		if (rotationX < -360F)
		{
			rotationX += 360F;
		}
		else if(rotationX > 360F)
		{
			rotationX -= 360F;
		}

		if (rotationY < -360F)
		{
			rotationY += 360F;
		}
		else if(rotationY > 360F)
		{
			rotationY -= 360F;
		}
		
		if (rotationZ < -360F)
		{
			rotationZ += 360F;
		}
		else if(rotationZ > 360F)
		{
			rotationZ -= 360F;
		}
		
		// Clam them to their maximum and minumum values
		rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
		rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
		rotationZ = Mathf.Clamp (rotationZ, minimumZ, maximumZ);

	}
	
	
	//van base
	
	void GravityOff()
	{
		// Also clears gravityField, so Update stops calling controller.Move and stops refreshing
		// grounded until FixedUpdate finds the controller grounded again.
		gravityDispo = false;
		gravityField = false;
		gravity = 0.0f;
	}
	
	void GravityOn()
	{
		gravityDispo = true;
		// Restores a fixed 10, replacing any gravity written by other scripts; gravityField is
		// left as it is.
		gravity = 10.0f;
	}
	
	/// <summary>
	/// Each Start method acts only for humanoid players and fetches SimpleMove06_Anims anew, from
	/// this object's children or, when drivingRobot, from the robot's children, then plays the
	/// matching animation if one is found.
	/// </summary>
	void StartIdle()
	{
		if(humanoid)
		{
			JustWait( .01f);
			if(! drivingRobot)
			{
				anims = (SimpleMove06_Anims) GetComponentInChildren (typeof(SimpleMove06_Anims));
			}
			else
			{anims = (SimpleMove06_Anims) controlableRobot.GetComponentInChildren (typeof(SimpleMove06_Anims));}
			if (anims)
		          anims.Idle(); 
		}
	}
	void StartWalk()
	{
		if(humanoid)
		{
			JustWait( .01f);
			if(! drivingRobot)
			{
				anims = (SimpleMove06_Anims) GetComponentInChildren (typeof(SimpleMove06_Anims));
			}
			else
			{anims = (SimpleMove06_Anims) controlableRobot.GetComponentInChildren (typeof(SimpleMove06_Anims));}
			if (anims)
		          anims.Walk(); 
		}
	}
	void StartRun()
	{
		if(humanoid)
		{
			JustWait(.01f);
			// Here a missing robot leaves anims at its previous value, which is then played.
			if(! drivingRobot)
			{
				anims = (SimpleMove06_Anims) GetComponentInChildren (typeof(SimpleMove06_Anims));
			}
			else
			if(controlableRobot != null)
			{anims = (SimpleMove06_Anims) controlableRobot.GetComponentInChildren (typeof(SimpleMove06_Anims));}
			if (anims)
				anims.Run(); 
		}
	}
	void StartFly()
	{
		if(humanoid)
		{

			JustWait( .01f);
			if(! drivingRobot)
			{
				anims = (SimpleMove06_Anims) GetComponentInChildren (typeof(SimpleMove06_Anims));
			}
			else
			{anims = (SimpleMove06_Anims) controlableRobot.GetComponentInChildren (typeof(SimpleMove06_Anims));}
			if (anims)
			anims.Fly(); 
		}
	}
	void StartFlyIdle()
	{
		if(humanoid)
		{
			JustWait( .01f);
			if(! drivingRobot)
			{
				anims = (SimpleMove06_Anims) GetComponentInChildren (typeof(SimpleMove06_Anims));
			}
			else
			{
				// Looks the robot up again and falls back to this object's own children when none
				// is found.
				controlableRobot = GameObject.FindGameObjectWithTag("myRobot");
				if((controlableRobot != null))
				anims = (SimpleMove06_Anims) controlableRobot.GetComponentInChildren (typeof(SimpleMove06_Anims));
				else
				anims = (SimpleMove06_Anims) GetComponentInChildren (typeof(SimpleMove06_Anims));
					
			}

			
			if (anims)
			anims.FlyIdle();
		}

	}
	
	
	void StartSit()
	{
		
		if(humanoid)
		{
			JustWait( .01f);
			if(! drivingRobot)
			{
				anims = (SimpleMove06_Anims) GetComponentInChildren (typeof(SimpleMove06_Anims));
			}
			else
			{anims = (SimpleMove06_Anims) controlableRobot.GetComponentInChildren (typeof(SimpleMove06_Anims));}
			if (anims)
			anims.Sit();
		}
	}
	
	
	void StartLotus()
	{
		if(humanoid)
		{
			JustWait( .01f);
			// Always takes the animation from this object's children, even when driving the robot,
			// and keeps it in a local rather than in anims.
			SimpleMove06_Anims anims = (SimpleMove06_Anims) GetComponentInChildren (typeof(SimpleMove06_Anims));
			if (anims)
			anims.Lotus();
		}
	}
	
	void StartSwim()
	{
		if(humanoid)
		{
			JustWait( .01f);
			if(! drivingRobot)
			{
				anims = (SimpleMove06_Anims) GetComponentInChildren (typeof(SimpleMove06_Anims));
			}
			else
			{anims = (SimpleMove06_Anims) controlableRobot.GetComponentInChildren (typeof(SimpleMove06_Anims));}
			if (anims)
			anims.Swim();
		}
	}
	
	
	void StartSwimIdle()
	{
		if(humanoid)
		{
			JustWait( .01f);
			
			if(! drivingRobot)
			{
				anims = (SimpleMove06_Anims) GetComponentInChildren (typeof(SimpleMove06_Anims));
			}
			else
			{anims = (SimpleMove06_Anims) controlableRobot.GetComponentInChildren (typeof(SimpleMove06_Anims));}
			if (anims)
			anims.SwimIdle();
		}
	}

}
