/*
 * Ends an operation by setting retour on the RetourMission component of each of the four ships in
 * vaisseau, then deactivating desactivation. Every slot from 0 to 3 must hold an object with that
 * component.
 */
using UnityEngine;

[System.Serializable]
public class FinOperation : MonoBehaviour
{
	public GameObject desactivation;
	public GameObject[] vaisseau = new GameObject[4];
	
	public virtual void  FinOpe (){
		vaisseau[0].GetComponent<RetourMission>().retour = true;
		vaisseau[1].GetComponent<RetourMission>().retour = true;
		vaisseau[2].GetComponent<RetourMission>().retour = true;
		vaisseau[3].GetComponent<RetourMission>().retour = true;
		desactivation.active = false;
	}
}
