/*
 * Teleports the player and opens a URL, triggered either by the player walking into this collider
 * or by a mouse click on it, as chosen by EnterWithMouse. Both paths play the main camera's
 * animation, wait one second, move a target to destination, open URL_ToOpen, then pause briefly.
 * Objects tagged "passenger" only replay the camera animation.
 */
using UnityEngine;
using System.Collections;

public class OpenURL_ByMouseOrTrigger : MonoBehaviour
{
	// each script has A) var GameObject player OR B) C camera get with "find Method" in update or void start.
	// the scripts run do the condition IF PLAYER (with A) or B)
    public bool EnterWithMouse;
    /// <summary>
    /// Optional; when null the move is skipped and only the URL step runs.
    /// </summary>
    public Transform destination;
    public string URL_ToOpen = string.Empty;
	
	/// <summary>
	/// Looked up once in Start by tag; if none exists, both handlers skip the teleport entirely.
	/// </summary>
	private GameObject cam;
	private GameObject player;
	

	
	void Start ()
	{
		cam = GameObject.FindWithTag("MainCamera");
		player = GameObject.FindWithTag ("Player");
	}
   
    /// <summary>
    /// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so the waits below really delay the
    /// move.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider other)
    {
        if (EnterWithMouse == false)
        {
			if (other.CompareTag ("Player") && cam) 
			{
				 cam.animation.Play();
                 yield return new WaitForSeconds(1);
				if (destination != null)
                {
                     other.transform.position = destination.transform.position;
                                                                                  
                }
                // Only null skips this; an empty string still reaches the open call.
                if (URL_ToOpen != null)
				{
					if (Application.isWebPlayer)
                    {
                        // Backslashes are doubled before quotes are escaped, so a'b becomes a\'b
                        // and the added backslash isn't doubled again, keeping the URL one
                        // JavaScript string literal.
                        string extTab = "window.open('" + URL_ToOpen.Replace("\\", "\\\\").Replace("'", "\\'") + "')";
                        Application.ExternalEval(extTab);
                    }
					else
                        Application.OpenURL(URL_ToOpen);
                }
                yield return new WaitForSeconds(0.05f);
                
                
            }
            
            if (other.CompareTag ("passenger") && cam)
            {    
               
                cam.animation.Play();
                
            }
        }
    }

    IEnumerator OnMouseDown()
    {
        if (EnterWithMouse == true)
        {
            
            if (cam)
            {
                cam.animation.Play();
                yield return new WaitForSeconds(1);
                if (destination != null)
                {
                    
                    // Moves the Player-tagged object found in Start, not the clicked object.
                    player.transform.position = destination.transform.position;
                   
                }
                if (URL_ToOpen != null)
                {
                    if (Application.isWebPlayer)
                    {
                        string extTab = "window.open('" + URL_ToOpen.Replace("\\", "\\\\").Replace("'", "\\'") + "')";
                        Application.ExternalEval(extTab);
                    }
                    else
                        Application.OpenURL(URL_ToOpen);
                }
                yield return new WaitForSeconds(0.05f);
            }
            
            // Plays the camera animation once per passenger; with no passengers this loop does
            // nothing.
            GameObject[] passengers = GameObject.FindGameObjectsWithTag("passenger");
			foreach (GameObject passenger in passengers)
            {
				if(cam)
				{
                    cam.animation.Play();
                }
            }
        }
    }
}
