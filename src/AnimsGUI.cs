/*
 * Draws an on-screen animation menu that plays named animations either on the local player or on a
 * robot found by the "myRobot" tag, depending on StaticSwitches.LinkedToRobot. OnGUI runs the
 * whole flow on every GUI event. A bottom-right toggle button opens the panel by setting click.
 * Each panel button sets externalAnims on the current MAv_UniversalMove_01, looks up a
 * SimpleMove06_Anims on the target, calls the matching method and closes the panel. moveCtrlScript
 * is shared state: it points at this object's controller while unlinked, and at the robot's
 * controller once the toggle is pressed in robot mode.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class AnimsGUI : MonoBehaviour {
	public GUISkin gSkin;
	string buttonname_01="Player\nAnims";
	/// <summary>
	/// Set by the toggle button to show the panel; every panel button, Close included, clears it,
	/// so the panel shuts after one choice.
	/// </summary>
	public bool click=false;
	/// <summary>
	/// Controller whose externalAnims flag is raised while a panel animation plays; it points
	/// either at this object's controller or at the robot's.
	/// </summary>
	MAv_UniversalMove_01 moveCtrlScript;
	/// <summary>
	/// Holds the last SimpleMove06_Anims a panel button found; each button looks it up again before
	/// use, so the stored value is never relied on.
	/// </summary>
	SimpleMove06_Anims anims;
	// Use this for initialization
	void Start () {
		moveCtrlScript=GetComponent<MAv_UniversalMove_01>();
	}
	
	void OnGUI () {
	GUI.skin=gSkin;
	GUI.contentColor=Color.blue;
		
		// The whole GUI is hidden while StaticSwitches.display is false, for example while the
		// elevator entrance trigger has cleared it.
		if (StaticSwitches.display==true)
			{
			// The full-screen toggle is offered only in the web player.
			if(Application.isWebPlayer)
			{
			if(GUI.Button(new Rect(10, 10, 100, 20), "Full Screen"))
			   Screen.fullScreen=!Screen.fullScreen;
		    }
			if(!StaticSwitches.LinkedToRobot){
			// Fetched again on every GUI event while unlinked, so after unlinking from a robot the
			// reference returns to this object's own controller.
			moveCtrlScript=GetComponent<MAv_UniversalMove_01>();
			buttonname_01="Player\nAnims";
			}
			else{
			buttonname_01="Robot\nAnims";
			}
			// Anchored to the bottom-right corner: on a 1920x1080 screen the 43x43 button sits at
			// x 1570, y 1030.
			if (GUI.Button(new Rect(Screen.width-350, Screen.height-50, 43, 43),buttonname_01))
			   {
				if(!StaticSwitches.LinkedToRobot)moveCtrlScript.externalAnims=false;
				else
				{
				// In robot mode the controller is retargeted only here, on the toggle press, so
				// from then on the panel buttons act on the robot's controller.
				GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			    moveCtrlScript=robot.GetComponent<MAv_UniversalMove_01>();
				}
				click=true;
			   }
			if(click==true)
			 {
			 // The panel is a 110-pixel-wide column near the top-right corner; the Begin and End
			 // layout calls must stay paired on every event.
			 GUILayout.BeginArea(new Rect(Screen.width-135, 10, 110, 800));
             GUILayout.BeginVertical();

             GUILayout.Label("Player Animations");
                if(GUILayout.Button("Cercle"))
				  {
				  // externalAnims is raised before the animation starts; Close and the toggle
				  // press in player mode are the only places that lower it.
				  moveCtrlScript.externalAnims=true;
				  SimpleMove06_Anims playerAnims; 
				  if(!StaticSwitches.LinkedToRobot)
				   {
				  // Player animations are searched for in child objects, robot animations on the
				  // robot object itself.
				  playerAnims=GetComponentInChildren<SimpleMove06_Anims>(); 
				  if(playerAnims) playerAnims.Cercle();
				   }
				   else{
				   GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        // If no robot is found, the button only raises externalAnims and closes the
			        // panel.
			        if (robot!=null)
			         {
					 SimpleMove06_Anims robotAnims=robot.GetComponent<SimpleMove06_Anims>();
			         if(robotAnims) robotAnims.Cercle(); 
			         }
				   }
				  click=false;
				  }
			   if(GUILayout.Button("Connect"))
				  {
				  moveCtrlScript.externalAnims=true;
				  if(!StaticSwitches.LinkedToRobot)
				   {
				  anims=GetComponentInChildren<SimpleMove06_Anims>(); 
				  if(anims) anims.Connect();
				   }
				   else{
				    GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        if (robot!=null)
			         {
			         anims=robot.GetComponent<SimpleMove06_Anims>();
			         if(anims) anims.Connect(); 
			         }
				   }
				  click=false;
				  }  
			 if(GUILayout.Button("Dance 1"))
				  {
				  moveCtrlScript.externalAnims=true;
				  if(!StaticSwitches.LinkedToRobot){
				  anims=GetComponentInChildren<SimpleMove06_Anims>(); 
				  if(anims) anims.Dance1();
				  }
				   else{
				    GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        if (robot!=null)
			         {
			         anims=robot.GetComponent<SimpleMove06_Anims>();
			         if(anims) anims.Dance1(); 
			         }
				   }
				  click=false;
				  }
			 if(GUILayout.Button("Dance 2"))
				  {
				  moveCtrlScript.externalAnims=true;
				  if(!StaticSwitches.LinkedToRobot){
				  anims=GetComponentInChildren<SimpleMove06_Anims>(); 
				  if(anims) anims.Dance2();
				  }
				   else{
				    GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        if (robot!=null)
			         {
			         anims=robot.GetComponent<SimpleMove06_Anims>();
			         if(anims) anims.Dance2(); 
			         }
				   }
				  click=false;
				  }
			 if(GUILayout.Button("Dance 3"))
				  {
				  moveCtrlScript.externalAnims=true;
				  if(!StaticSwitches.LinkedToRobot){
				  anims=GetComponentInChildren<SimpleMove06_Anims>(); 
				  if(anims) anims.Dance3();
				  }
				   else{
				    GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        if (robot!=null)
			         {
			         anims=robot.GetComponent<SimpleMove06_Anims>();
			         if(anims) anims.Dance3(); 
			         }
				   }
				  click=false;
				  }
			 if(GUILayout.Button("Double Flip"))
				  {
				  moveCtrlScript.externalAnims=true;
				  if(!StaticSwitches.LinkedToRobot){
				  anims=GetComponentInChildren<SimpleMove06_Anims>(); 
				  if(anims) anims.DoubleFlip();
				  }
				   else{
				    GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        if (robot!=null)
			         {
			         anims=robot.GetComponent<SimpleMove06_Anims>();
			         if(anims) anims.DoubleFlip(); 
			         }
				   }
				  click=false;
				  } 
			 if(GUILayout.Button("Lotus"))
				  {
				  moveCtrlScript.externalAnims=true;
				  if(!StaticSwitches.LinkedToRobot){
				  anims=GetComponentInChildren<SimpleMove06_Anims>(); 
				  if(anims) anims.Lotus();
				  }
				   else{
				    GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        if (robot!=null)
			         {
			         anims=robot.GetComponent<SimpleMove06_Anims>();
			         if(anims) anims.Lotus(); 
			         }
				   }
				  click=false;
				  }      
			 if(GUILayout.Button("Jump"))
				  {
				  moveCtrlScript.externalAnims=true;
				  if(!StaticSwitches.LinkedToRobot){
				  }
				   else{
				    GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        if (robot!=null)
			         {
			         anims=robot.GetComponent<SimpleMove06_Anims>();
			         if(anims) anims.Jump(); 
			         }
				   }
				  click=false;
				  }   
			 if(GUILayout.Button("Sleep"))
				  {
				  moveCtrlScript.externalAnims=true;
				  if(!StaticSwitches.LinkedToRobot){
				  anims=GetComponentInChildren<SimpleMove06_Anims>(); 
				  if(anims) anims.Sleep();
				  }
				   else{
				    GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        if (robot!=null)
			         {
			         anims=robot.GetComponent<SimpleMove06_Anims>();
			         if(anims) anims.Sleep(); 
			         }
				   }
				  click=false;
				  } 
			 if(GUILayout.Button("Transat"))
				  {
				  moveCtrlScript.externalAnims=true;
				  if(!StaticSwitches.LinkedToRobot){
				  anims=GetComponentInChildren<SimpleMove06_Anims>(); 
				  if(anims) anims.Transat();
				  }
				   else{
				    GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        if (robot!=null)
			         {
			         anims=robot.GetComponent<SimpleMove06_Anims>();
			         if(anims) anims.Transat(); 
			         }
				   }
				  click=false;
				  }
			 if(GUILayout.Button("Turn"))
				  {
				  moveCtrlScript.externalAnims=true;
				  if(!StaticSwitches.LinkedToRobot){
				  anims=GetComponentInChildren<SimpleMove06_Anims>(); 
				  if(anims) anims.Turn();
				  }
				   else{
				    GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        if (robot!=null)
			         {
			         anims=robot.GetComponent<SimpleMove06_Anims>();
			         if(anims) anims.Turn(); 
			         }
				   }
				  click=false;
				  }
			 if(GUILayout.Button("Wave"))
				  {
				  moveCtrlScript.externalAnims=true;
				  if(!StaticSwitches.LinkedToRobot){
				  }
				   else{
				    GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        if (robot!=null)
			         {
			         anims=robot.GetComponent<SimpleMove06_Anims>();
			         if(anims) anims.Wave(); 
			         }
				   }
				  click=false;
				  } 
					 if(GUILayout.Button("Close"))
				  {
				  // Close lowers externalAnims and returns the target to Idle instead of playing a
				  // new animation.
				  moveCtrlScript.externalAnims=false;
				  if(!StaticSwitches.LinkedToRobot){
				  anims=GetComponentInChildren<SimpleMove06_Anims>(); 
				  if(anims) anims.Idle();
				  }
				   else{
				    GameObject robot=GameObject.FindGameObjectWithTag("myRobot");
			        if (robot!=null)
			         {
			         anims=robot.GetComponent<SimpleMove06_Anims>();
			         if(anims) anims.Idle(); 
			         }
				   }
				  click=false;
				  } 
		     GUILayout.EndVertical();
             GUILayout.EndArea();
			 }
		    }
	}
}
