/*
 * While the Player-tagged object stays in this trigger, its MAv_UniversalMove_01 gets gravity 10
 * and gravityField on at every physics step, and StaticSwitches.elevatorInOut is set. Entering and
 * leaving both crossfade to Vitesse1 over 2 seconds.
 */
using UnityEngine;

public class FloorTrigger : MonoBehaviour {
	private GameObject localPlayer;
	private CharacterController controller;
	private MAv_UniversalMove_01 universalMove;
	private Animation anim;
	
	private void Awake()
	{
		// An object tagged Player must already exist at Awake, or the GetComponent calls that
		// follow fail.
		localPlayer = GameObject.FindWithTag("Player");
		controller = localPlayer.GetComponent<CharacterController>();
		universalMove = localPlayer.GetComponent<MAv_UniversalMove_01>();
		anim = localPlayer.GetComponent<Animation>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	private void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag("Player"))
		{
			anim.CrossFade("Vitesse1", 2);
		}
		
	}
	
	private void OnTriggerStay (Collider other)
	{
		if (other.CompareTag("Player"))
		{
			universalMove.gravity = 10;
			universalMove.gravityField = true;
			StaticSwitches.elevatorInOut = true;
		}
		
	}
	
	private void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			anim.CrossFade("Vitesse1", 2);
			
		}
		
	
	}
}
