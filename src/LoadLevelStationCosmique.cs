/*
 * Loads the "StationCosmique" scene when the left button is pressed while the cursor is over this
 * object's collider.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadLevelStationCosmique : MonoBehaviour
{
	public virtual void OnMouseOver()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Application.LoadLevel("StationCosmique");
		}
	}

	public virtual void Main()
	{
	}
}
