/*
 * Shows a "Home" button that returns this object to a home point. When StaticSwitches.display is
 * set, a click starts GoHome if switchGUI is false; otherwise it raises StaticSwitches.alert, and
 * a warning text appears while switchGUI stays set. GoHome plays the camera animation, waits one
 * second, moves to the home point and crossfades into "Vitesse1".
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// OnGUI also runs in the editor because of this attribute.
/// </summary>
[ExecuteInEditMode]
public class PierreDeFoyer : MonoBehaviour {
	
	public GameObject homePoint;
    public GameObject GM_HomePoint;
    public GUISkin gSkin;

    private GameObject cam;

    private string alert05 = "To go home, please click first the \"offSeat\" button !";
	
	
	// Use this for initialization
	void Start () 
	{
	    cam = GameObject.FindWithTag("MainCamera");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	 
   void OnGUI()
   {
       GUI.skin = gSkin ; 
       GUI.contentColor =  Color.blue;

       if (StaticSwitches.display == true)
       {

           if (GUI.Button(new Rect(Screen.width - 50, Screen.height - 50, 47, 43), "Home"))
           {

               if (StaticSwitches.switchGUI == false)
               {

                   StartCoroutine(GoHome());
               }
               else
                   StaticSwitches.alert = true;
           }
       }
       // Whenever switchGUI is false the alert is cleared, so the warning only shows while both
       // flags are set.
       if (StaticSwitches.alert == true && StaticSwitches.switchGUI == true)
       {
           
           GUI.contentColor = Color.yellow;
           alert05 = GUI.TextField(new Rect(Screen.width / 2 -160, Screen.height / 2 - 100, 320, 100), alert05);
       }
       else
           StaticSwitches.alert = false;
   }

	IEnumerator GoHome()
	{	
		if(cam)
		{
			cam.animation.Play();	
			yield return new WaitForSeconds (1);
			
			// levelCode comes from DB_LoginGUI's "gvId" message; only this exact value selects
			// GM_HomePoint.
			if (StaticSwitches.levelCode == "111111")
			{
				transform.position = GM_HomePoint.transform.position;
			}
			else
			transform.position = homePoint.transform.position;
			
			transform.animation.CrossFade("Vitesse1",2);
			yield return new WaitForSeconds(0.05f);
		}
		
		
		else
		{
			print (" Player ne trouve pas la camera");
		}
	}	
} // END PierreDeFoyer CLas
