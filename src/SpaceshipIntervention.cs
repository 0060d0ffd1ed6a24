/*
 * Coroutine that pulls each of the four ships in vaisseau under this object, one after another,
 * and starts a clip for each. The first ship plays InterventionAtk and the others play
 * InterventionAtk2 to InterventionAtk4.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpaceshipIntervention : MonoBehaviour
{
	public GameObject[] vaisseau = new GameObject[4];
	
	public virtual IEnumerator  Intervention (){
		
		// Stop and Rewind reset the ship's current animation before reparenting. Assigning parent
		// keeps the world position, so it is the later zeroing of localPosition and localRotation
		// that snaps the ship onto this object.
		vaisseau[0].animation.Stop();
		vaisseau[0].animation.Rewind();
		vaisseau[0].transform.parent = gameObject.transform;
		yield return new WaitForSeconds(0.05f);
		vaisseau[0].transform.localPosition = new Vector3(0,0,0);
		vaisseau[0].transform.localRotation = Quaternion.identity;
		yield return new WaitForSeconds(.05f);
		vaisseau[0].animation.Play("InterventionAtk");
		
		
		
		vaisseau[1].animation.Stop();
		vaisseau[1].animation.Rewind();
		vaisseau[1].transform.parent = gameObject.transform;
		yield return new WaitForSeconds(.05f);
		vaisseau[1].transform.localPosition = new Vector3(0,0,0);
		vaisseau[1].transform.localRotation = Quaternion.identity;
		yield return new WaitForSeconds(.05f);
		vaisseau[1].animation.Play("InterventionAtk2");
		
		
		
		vaisseau[2].animation.Stop();
		vaisseau[2].animation.Rewind();
		vaisseau[2].transform.parent = gameObject.transform;
		yield return new WaitForSeconds(.05f);
		vaisseau[2].transform.localPosition = new Vector3(0,0,0);
		vaisseau[2].transform.localRotation = Quaternion.identity;
		yield return new WaitForSeconds(.05f);
		vaisseau[2].animation.Play("InterventionAtk3");
		
		
		
		// Each ship takes about 0.1 seconds, so the fourth starts roughly 0.3 seconds after the
		// first.
		vaisseau[3].animation.Stop();
		vaisseau[3].animation.Rewind();
		vaisseau[3].transform.parent = gameObject.transform;
		yield return new WaitForSeconds(.05f);
		vaisseau[3].transform.localPosition = new Vector3(0,0,0);
		vaisseau[3].transform.localRotation = Quaternion.identity;
		yield return new WaitForSeconds(.05f);
		vaisseau[3].animation.Play("InterventionAtk4");
		
	}
}
