using UnityEngine;

public class DynamicOwnerLabel : MonoBehaviour {
	public Transform parentObject;
	private MA_ShuttleOwner OwnerNameScrpt;
	public string label=string.Empty;
	
	// Use this for initialization
	void Start () {
		// parentObject must be assigned. Without an MA_ShuttleOwner on it, the label text is left
		// unchanged.
		OwnerNameScrpt=parentObject.GetComponent<MA_ShuttleOwner>();
		if(OwnerNameScrpt !=null)
		{
	    // An ownerName of "X" gives "X's Shuttle".
	    label=OwnerNameScrpt.ownerName+"'s Shuttle";
		// Expects a TextMesh on this same object.
		TextMesh tm=GetComponent<TextMesh>();
		tm.text=label;
		}
	}
}
