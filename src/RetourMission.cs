using UnityEngine;

/// <summary>
/// On each intervention ship: once FinOperation sets retour, the ship leaves the cloud it was
/// parented to and goes back to where it stood at Start.
/// </summary>
[System.Serializable]
public class RetourMission : MonoBehaviour
{
	public bool retour;
	private Transform baseParent;
	private Vector3 basePosition;
	private Quaternion baseRotation;
	
	public virtual void Start (){
		baseParent = transform.parent;
		basePosition = transform.position;
		baseRotation = transform.rotation;
	}
	
	public virtual void Update (){
		if (retour)
		{
			transform.parent = baseParent;
			transform.position = basePosition;
			transform.rotation = baseRotation;
			retour = false;
		}
	}
}
