/*
 * Lets the player lock an object to the "Vessel"-tagged ship while standing in this trigger.
 * OnTriggerEnter sets okForAttach, which makes OnGUI draw a LOCK or UNLOCK button. That button
 * flips lockUnlock, and OnTriggerStay turns the flag into parenting: while locked, elementToAttach
 * becomes a child of the ship once, and while unlocked it is detached on every stay call.
 */
using UnityEngine;

public class AttachTrigger : MonoBehaviour {
	public Transform elementToAttach;
	public Vector3 attachmentPositionOffset;
	public Vector3 attachmentRotationOffset;
	public GUISkin gSkin;
    public int HorizontalButtonOffset;
	public Color colorButton;
	public bool okForAttach=false;
	public bool lockUnlock=false;
	private bool attached=false;
	private GameObject ship;

	// Use this for initialization
	void Start () {
		ship=GameObject.FindGameObjectWithTag("Vessel");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider other)
	{
	// Entry counts only when the ship's transform is the player's transform or lies under it in
	// the hierarchy.
	if(other.CompareTag("Player") && ship!=null && ship.transform.IsChildOf(other.transform))
	  {
	  if(elementToAttach!=null)
	    {
		print("Bingo, suis dans AttachTrigger");
		okForAttach=true;
		}
	  }
	} 
	void OnTriggerStay(Collider other)
	{
	if(other.CompareTag("Player") && ship!=null)
	 {
	 if(elementToAttach!=null)
	    {
		if(lockUnlock==true)
		 {
		 // attached limits the reparenting to a single assignment per lock.
		 if(attached==false)
		   {
		   elementToAttach.transform.parent=ship.transform;
		   attached=true;
		   }
		 }
		 else
		 {
		 elementToAttach.transform.parent=null;
		 attached=false;
		}
	  }
     }
	}
	void OnTriggerExit(Collider other)
	{
    if(other.CompareTag("Player"))
	 {
	 if(elementToAttach!=null)
	    {
		print("Bingo, je quitte AttachTrigger");
		okForAttach=false;
		}
	  }
	}
void OnGUI () {
	GUI.skin=gSkin;
	   if(okForAttach==true)
	    {
		if(lockUnlock==false)
		  {
		GUI.contentColor=colorButton;
		if (GUI.Button(new Rect(Screen.width-200+HorizontalButtonOffset, Screen.height-50, 43, 43),"LOCK"))
			{
			print("Bingo, suis dans LOCK");
			lockUnlock=true;
			}
          }
         else
          {
		  GUI.contentColor=colorButton;
		if (GUI.Button(new Rect(Screen.width-200+HorizontalButtonOffset, Screen.height-50, 43, 43),"UN\nLOCK"))
			{
			print("Bingo, suis dans UNLOCK");
			lockUnlock=false;
			elementToAttach.transform.parent=null;
			}  
          }
		 }
		
	}
}
