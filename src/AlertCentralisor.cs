/*
 * Drives an alert light display and a four-ship response from three static flags that Update polls
 * every frame. When vigilance is set and no sequence is running, AlerteOFF switches the light
 * groups to their idle state. When alerte is set, AlerteON switches them to the alert state, waits
 * briefly, reads a value from the object tagged Cible, maps it to a level from 1 to 4 and starts
 * the matching intervention coroutine. Each intervention moves the four ships onto that object one
 * after another, retags it, waits 70 seconds and then restores the idle lights. The static busy
 * flag stops Update from starting another sequence while it is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AlertCentralisor : MonoBehaviour {

	 /// <summary>
	 /// During an alert these lights play their ON clip; each OffLight field gets the opposite clip
	 /// at the same moment.
	 /// </summary>
	 public  GameObject OnLight1;
	 public  GameObject OnLight2;
	 public  GameObject OnLight3;
	 public  GameObject OnLight4;
	 public  GameObject OnLight5;
	 public  GameObject OnLight6;
	 public  GameObject OnLight7;
	 public  GameObject OnLight8;
	 public  GameObject OffLight1;
	 public  GameObject OffLight2;
	 public  GameObject OffLight3;
	 public  GameObject OffLight4;
	 public  GameObject OffLight5;
	 public  GameObject OffLight6;
	 public  GameObject OffLight7;
	 public  GameObject OffLight8;
	 /// <summary>
	 /// Ships sent to the target; each is reparented under it and plays its own InterventionAtk
	 /// clip.
	 /// </summary>
	 public  Transform vaisseau1;
	 public  Transform vaisseau2;
	 public  Transform vaisseau3;
	 public  Transform vaisseau4;

	 public  GameObject dispo1;
	 public  GameObject dispo2;
	 public  GameObject dispo3;
	 public  GameObject dispo4;

	/// <summary>
	/// These flags are static, so every AlertCentralisor instance shares them; this class only
	/// reads alerte and vigilance.
	/// </summary>
	[System.NonSerialized]
	public static bool alerte;
	/// <summary>
	/// AlerteOFF and AlerteON set busy; the intervention coroutines clear it, and then their
	/// closing AlerteOFF call sets it again.
	/// </summary>
	[System.NonSerialized]
	public static bool busy;
	[System.NonSerialized]
	public static bool vigilance;
	
	/// <summary>
	/// Public, so it keeps its Inspector value or the last level chosen whenever the value read in
	/// AlerteON falls outside every range.
	/// </summary>
	public  int classe;
	
	/// <summary>
	/// vigilance is checked first. AlerteOFF sets busy, so when both flags are set in the same
	/// frame only the idle switch runs. AlerteON sets busy before its first yield, so while busy
	/// stays set the coroutine is not started a second time.
	/// </summary>
	public virtual void Update () {
		if(vigilance == true && busy == false)
				AlerteOFF();
		if(alerte == true && busy == false)
				StartCoroutine(AlerteON());
	}

/// <summary>
/// Switches the lights to idle: OnLight objects play OFF and OffLight objects play ON. It sets busy
/// and never clears it, so after this call Update starts neither branch.
/// </summary>
public virtual void AlerteOFF () {
		busy=true;
		OnLight1.animation.Play("OFF");
		OnLight2.animation.Play("OFF");
		OnLight3.animation.Play("OFF");
		OnLight4.animation.Play("OFF");
		OnLight5.animation.Play("OFF");
		OnLight6.animation.Play("OFF");
		OnLight7.animation.Play("OFF");
		OnLight8.animation.Play("OFF");
		OffLight1.animation.Play("ON");
		OffLight2.animation.Play("ON");
		OffLight3.animation.Play("ON");
		OffLight4.animation.Play("ON");
		OffLight5.animation.Play("ON");
		OffLight6.animation.Play("ON");
		OffLight7.animation.Play("ON");
		OffLight8.animation.Play("ON");
	}

/// <summary>
/// Switches the lights to the alert state, then picks and starts an intervention. busy is set
/// before the first yield because StartCoroutine runs the body synchronously up to that point.
/// </summary>
public virtual IEnumerator  AlerteON () {
		busy=true;
		OnLight1.animation.Play("ON");
		OnLight2.animation.Play("ON");
		OnLight3.animation.Play("ON");
		OnLight4.animation.Play("ON");
		OnLight5.animation.Play("ON");
		OnLight6.animation.Play("ON");
		OnLight7.animation.Play("ON");
		OnLight8.animation.Play("ON");
		OffLight1.animation.Play("OFF");
		OffLight2.animation.Play("OFF");
		OffLight3.animation.Play("OFF");
		OffLight4.animation.Play("OFF");
		OffLight5.animation.Play("OFF");
		OffLight6.animation.Play("OFF");
		OffLight7.animation.Play("OFF");
		OffLight8.animation.Play("OFF");
		
		// After a 0.05 second wait, the code looks up an object tagged Cible; if none exists,
		// cible is null and the GetComponent call on the next line throws.
		yield return new  WaitForSeconds (0.05f);
		GameObject cible = GameObject.FindWithTag("Cible");
	  	var valeur = cible.GetComponent<GetClass>().preclasse;
	 	Debug.Log("valeur vaut " + valeur);
		// Ranges: above 1 and below 15 gives 1, 15 up to below 25 gives 2, 25 up to below 35 gives
		// 3, and 35 to 50 inclusive gives 4. For example, 20 fails the first test and passes the
		// second, so classe becomes 2. A value of 1 or less, or above 50, matches no range and
		// leaves classe unchanged.
		if (valeur > 1 && valeur < 15)
			{
			classe = 1;
			Debug.Log("Nuage de Classe 1");
			}
		if ((valeur >= 15 && valeur < 25))
			{
			classe = 2;
			Debug.Log("Nuage de Classe 2");
			}
		if ((valeur >= 25 && valeur < 35)) 
			{
			classe = 3;
			Debug.Log("Nuage de Classe 3");
			}
		if ((valeur >= 35 && valeur <= 50))
			{
			classe = 4;
			Debug.Log("Nuage de Classe 4");
			}
		
		// Only one branch can run because classe holds a single value; if it is not between 1 and
		// 4, no intervention starts and busy stays set.
		if (classe == 1)
			{
				StartCoroutine(InterventionClasse1());
				
			}
		if (classe == 2)
			{
				StartCoroutine(InterventionClasse2());
			}
		if (classe == 3)
			{
				StartCoroutine(InterventionClasse3());
			}
		if (classe == 4)
			{
				StartCoroutine(InterventionClasse4());
			}
		
	
	}

/// <summary>
/// Sends the four ships to the target in turn and holds them there for 70 seconds. The target is
/// kept in a local variable, so it can still be retagged after its tag no longer matches Cible.
/// </summary>
public virtual IEnumerator  InterventionClasse1 () {
		GameObject cible = GameObject.FindWithTag("Cible");

		Debug.Log("Intervention lancee niveau 1, SUITE");


		// Each ship's animation is stopped and rewound, and the ship is reparented under the
		// target. After a 0.05 second wait, its local position and rotation are zeroed, which puts
		// it at the target's origin with the target's orientation, and then its clip plays. The
		// four waits add up to 0.2 seconds before the retag.
		vaisseau1.animation.Stop ();
		vaisseau1.animation.Rewind ();
		vaisseau1.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau1.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau1.transform.localRotation = Quaternion.identity;
		vaisseau1.animation.Play ("InterventionAtk");
		
		vaisseau2.animation.Stop ();
		vaisseau2.animation.Rewind ();
		vaisseau2.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau2.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau2.transform.localRotation = Quaternion.identity;
		vaisseau2.animation.Play ("InterventionAtk2");
		
		vaisseau3.animation.Stop ();
		vaisseau3.animation.Rewind ();
		vaisseau3.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau3.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau3.transform.localRotation = Quaternion.identity;
		vaisseau3.animation.Play ("InterventionAtk3");

		vaisseau4.animation.Stop ();
		vaisseau4.animation.Rewind ();
		vaisseau4.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau4.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau4.transform.localRotation = Quaternion.identity;
		vaisseau4.animation.Play ("InterventionAtk4");
		
		// Once the object is retagged Mutant, FindWithTag("Cible") no longer returns it during the
		// 70 second wait.
		cible.tag = "Mutant";
		yield return new  WaitForSeconds (70);
		// busy is cleared here, and AlerteOFF sets it again while restoring the idle lights; the
		// target ends up tagged Nuage. Only this level writes the end-of-intervention log line.
		busy=false;
		AlerteOFF();
		Debug.Log("Fin de l'intervention");
		cible.tag = "Nuage";
	}

/// <summary>
/// Follows the same sequence as InterventionClasse1, including the level 1 log message, but without
/// the closing log line.
/// </summary>
public virtual IEnumerator  InterventionClasse2 () {
		GameObject cible = GameObject.FindWithTag("Cible");

		Debug.Log("Intervention lancee niveau 1, SUITE");


		vaisseau1.animation.Stop ();
		vaisseau1.animation.Rewind ();
		vaisseau1.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau1.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau1.transform.localRotation = Quaternion.identity;
		vaisseau1.animation.Play ("InterventionAtk");
		
		vaisseau2.animation.Stop ();
		vaisseau2.animation.Rewind ();
		vaisseau2.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau2.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau2.transform.localRotation = Quaternion.identity;
		vaisseau2.animation.Play ("InterventionAtk2");
		
		vaisseau3.animation.Stop ();
		vaisseau3.animation.Rewind ();
		vaisseau3.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau3.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau3.transform.localRotation = Quaternion.identity;
		vaisseau3.animation.Play ("InterventionAtk3");

		vaisseau4.animation.Stop ();
		vaisseau4.animation.Rewind ();
		vaisseau4.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau4.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau4.transform.localRotation = Quaternion.identity;
		vaisseau4.animation.Play ("InterventionAtk4");
		
		cible.tag = "Mutant";
		yield return new  WaitForSeconds (70);
		busy=false;
		AlerteOFF();
		cible.tag = "Nuage";
	}

/// <summary>
/// Follows the same sequence and timings as InterventionClasse2.
/// </summary>
public virtual IEnumerator  InterventionClasse3 () {
		GameObject cible = GameObject.FindWithTag("Cible");

		Debug.Log("Intervention lancee niveau 1, SUITE");


		vaisseau1.animation.Stop ();
		vaisseau1.animation.Rewind ();
		vaisseau1.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau1.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau1.transform.localRotation = Quaternion.identity;
		vaisseau1.animation.Play ("InterventionAtk");
		
		vaisseau2.animation.Stop ();
		vaisseau2.animation.Rewind ();
		vaisseau2.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau2.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau2.transform.localRotation = Quaternion.identity;
		vaisseau2.animation.Play ("InterventionAtk2");
		
		vaisseau3.animation.Stop ();
		vaisseau3.animation.Rewind ();
		vaisseau3.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau3.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau3.transform.localRotation = Quaternion.identity;
		vaisseau3.animation.Play ("InterventionAtk3");

		vaisseau4.animation.Stop ();
		vaisseau4.animation.Rewind ();
		vaisseau4.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau4.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau4.transform.localRotation = Quaternion.identity;
		vaisseau4.animation.Play ("InterventionAtk4");
		
		cible.tag = "Mutant";
		yield return new  WaitForSeconds (70);
		busy=false;
		AlerteOFF();
		cible.tag = "Nuage";
	}

/// <summary>
/// Follows the same sequence and timings as InterventionClasse2.
/// </summary>
public virtual IEnumerator  InterventionClasse4 () {
		GameObject cible = GameObject.FindWithTag("Cible");

		Debug.Log("Intervention lancee niveau 1, SUITE");


		vaisseau1.animation.Stop ();
		vaisseau1.animation.Rewind ();
		vaisseau1.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau1.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau1.transform.localRotation = Quaternion.identity;
		vaisseau1.animation.Play ("InterventionAtk");

		vaisseau2.animation.Stop ();
		vaisseau2.animation.Rewind ();
		vaisseau2.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau2.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau2.transform.localRotation = Quaternion.identity;
		vaisseau2.animation.Play ("InterventionAtk2");
		
		vaisseau3.animation.Stop ();
		vaisseau3.animation.Rewind ();
		vaisseau3.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau3.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau3.transform.localRotation = Quaternion.identity;
		vaisseau3.animation.Play ("InterventionAtk3");

		vaisseau4.animation.Stop ();
		vaisseau4.animation.Rewind ();
		vaisseau4.transform.parent = cible.transform;
		yield return new  WaitForSeconds (0.05f);
		vaisseau4.transform.localPosition = new Vector3 (0, 0, 0);
		vaisseau4.transform.localRotation = Quaternion.identity;
		vaisseau4.animation.Play ("InterventionAtk4");
		
		cible.tag = "Mutant";
		yield return new  WaitForSeconds (70);
		busy=false;
		AlerteOFF();
		cible.tag = "Nuage";
	}
}
