/*
 * Sets up the player on arriving in an area through a trigger volume. On entry it can switch off
 * gravity on the MAv_UniversalMove_01 found in Start, turns the player to Y_PlayerRotation,
 * applies skybox, fog and ambient light, and crossfades a speed clip. While the player stays, it
 * keeps gravity off and forces the chosen character animation. It skips this while the player
 * steers or sits in a shuttle, a state that Update copies from StaticSwitches each frame.
 */
using UnityEngine;

public class GravityAtArrival : MonoBehaviour {

	public enum SpeedFromHere
	{
		Vitesse_01 ,
		Vitesse_02 ,
		Vitesse_03 ,
		Vitesse_04 ,
	}
	
	public enum CharacterState
	{
		Idle			,
		Walk			,
		Run				,
		FlyIdle			,
		Fly				,
		Lotus			,
	}

	public bool gravityAtArrival = true;
	public bool Y_RotationAtArrival = true;
	public float Y_PlayerRotation;
	public bool animationsAtArrival = true;	
	/// <summary>
	/// This field hides the inherited animation property, so inside this class animation means the
	/// chosen CharacterState, while other.animation is still the component.
	/// </summary>
	public CharacterState animation; 			
	public SpeedFromHere vitesse;
	public Material skybox_1;
	public float fogDensity_1 ;	
	public Color ambientLight_1;

	private GameObject player;
	private GameObject cam;
	private MAv_UniversalMove_01 univMoveScrpt;
	private SimpleMove06_Anims simpleMoveAnimsScrpt;
	private bool onShuttleSeat;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag ("Player");
		// A Player-tagged object must exist at start, because all three trigger handlers use this
		// reference.
		univMoveScrpt = player.GetComponent<MAv_UniversalMove_01>();
		cam = GameObject.FindWithTag("MainCamera");
	}
	
	// Update is called once per frame
	void Update () {

		onShuttleSeat = StaticSwitches.drivingShuttle;
	
	}

		void OnTriggerEnter (Collider other) 
		{
			if(other.CompareTag("Player"))
			{
				if (!gravityAtArrival)
				{
					univMoveScrpt.gravityField = false;
					// grounded is cleared only on entry. gravityField is cleared again on every
					// stay and exit call.
					univMoveScrpt.grounded = false;
				}
			
				if (Y_RotationAtArrival)
				{
					Quaternion rotation = Quaternion.Euler(new Vector3(0, Y_PlayerRotation, 0));
					other.transform.rotation = rotation;
				}
			
				StaticSwitches.walking = false;
			
			
			
				RenderSettings.skybox = skybox_1;
				
				// Fog is switched on for every entry, with the density taken from fogDensity_1.
				RenderSettings.fog = true ;
				RenderSettings.fogDensity = fogDensity_1;
				RenderSettings.ambientLight = ambientLight_1;
				

			
				switch (vitesse)
				{	
				case SpeedFromHere.Vitesse_01 :
					// Each speed setting crossfades the matching clip on the player's own
					// Animation component over two seconds.
					other.animation.CrossFade ("Vitesse1", 2f);	
					break;
				case SpeedFromHere.Vitesse_02 :
					other.animation.CrossFade ("Vitesse2", 2f);	
					break;
				case SpeedFromHere.Vitesse_03 :
					other.animation.CrossFade ("Vitesse3", 2f);	
					break;
				case SpeedFromHere.Vitesse_04 :
					other.animation.CrossFade ("Vitesse4", 2f);	
					break;			}
			
			
			
			}
		}
		
		
		
		
		
		
		void OnTriggerStay(Collider other) 
		{
			if(other.CompareTag("Player"))
			{
				if (!gravityAtArrival)
				{
					univMoveScrpt.gravityField = false;
				}
			
			
				// The chosen animation is reapplied on every stay call whenever the player is not
				// moving by arrows or by mouse.
				if (animationsAtArrival && !univMoveScrpt.makingWayByArrows && !univMoveScrpt.makingWayByMouse)
				{
					simpleMoveAnimsScrpt = other.GetComponentInChildren<SimpleMove06_Anims> ();
					if (simpleMoveAnimsScrpt != null && !onShuttleSeat)
					{
						switch(animation)
						{
							case CharacterState.Idle:
								simpleMoveAnimsScrpt.Idle();
							break;
							
							case CharacterState.Walk:
								simpleMoveAnimsScrpt.Walk();
							break;
							
							case CharacterState.Run:
								simpleMoveAnimsScrpt.Run();
							break;

							case CharacterState.FlyIdle:
								simpleMoveAnimsScrpt.FlyIdle();
							break;
							
							case CharacterState.Fly:
								simpleMoveAnimsScrpt.Fly();
							break;

							case CharacterState.Lotus:
								simpleMoveAnimsScrpt.Lotus();
							break;

							default:
								simpleMoveAnimsScrpt.Idle();
							break;
						}
					}
				}
			}
		}
		
		void OnTriggerExit(Collider other) 
		{
			if(other.CompareTag("Player"))
			{
				if (!gravityAtArrival)
				{
					univMoveScrpt.gravityField = false;
				}
			}
		}
		
	
}
