/*
 * An on-screen "OBE/IBE" button toggles control between the formel body and a spawned copy of
 * etherique. EtherOn shows flash and sets switchy, then waits 0.3 s before spawning the copy at
 * cordon, disabling the two named control components and switching from cam1 to cam2. EtherOff
 * reverses these steps and destroys the copy by name. It reuses the effectScript that EtherOn
 * looks up.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class OBE : MonoBehaviour
{
	public Transform cordon;

	public Transform etherique;

	public GameObject formel;

	public bool switchy = false;

	public GameObject switchCam;

	public GameObject cam1;

	public GameObject cam2;

	public GameObject flash;

	public Transform effectScript;

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width - 100, Screen.height - 50, 60, 30), "OBE/IBE"))
		{
			// switchy flips as each coroutine starts, so a second click during the 0.3 s wait
			// turns back instead of spawning a second ether clone.
			if (!switchy)
			{
				StartCoroutine_Auto(EtherOn());
			}
			else
			{
				StartCoroutine_Auto(EtherOff());
			}
		}
	}

	public virtual void Detruire()
	{
		// GameObject.Find returns a single match, so each call destroys at most one object with
		// this name.
		GameObject etherClone = GameObject.Find("UnitorEther(Clone)");
		Destroy(etherClone);
	}

	public virtual IEnumerator EtherOn()
	{
		Debug.Log("SUIS DANS IF");
		flash.active = true;
		switchy = true;
		yield return new WaitForSeconds(0.3f);
		Transform etherCreature = (Transform)Instantiate(etherique, cordon.position, cordon.rotation);
		etherique.transform.position = cordon.position;
		etherique.transform.rotation = cordon.rotation;
		Debug.Log("j'ai instancie");
		// GetComponent by name returns a plain Component, so enabled is set through Boo's runtime
		// property setter.
		RuntimeServices.SetProperty(formel.GetComponent("MAv_UniversalMove_01"), "enabled", false);
		// The path is resolved relative to this object's transform.
		effectScript = transform.Find("01localPlayer/UnitorFormel(Clone)");
		RuntimeServices.SetProperty(effectScript.GetComponent("GameObjectViaKey"), "enabled", false);
		Debug.Log("j'ai desactive les controles");
		switchCam.active = true;
		cam1.active = false;
		cam2.active = true;
	}

	public virtual System.Collections.IEnumerator EtherOff()
	{
		Debug.Log("SUIS DANS ELSE AVANT DESTROY");
		flash.active = true;
		flash.active = false;
		switchy = false;
		yield return new WaitForSeconds(0.3f);
		RuntimeServices.SetProperty(formel.GetComponent("MAv_UniversalMove_01"), "enabled", true);
		RuntimeServices.SetProperty(effectScript.GetComponent("GameObjectViaKey"), "enabled", true);
		Detruire();
		switchCam.active = false;
		cam1.active = true;
		cam2.active = false;
	}

	public virtual void Main()
	{
	}
}
