/*
 * Loads the "CosmicLife" scene when the left button is pressed while the cursor is over this
 * object's collider.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadLevelCosmicLife : MonoBehaviour
{
	public virtual void OnMouseOver()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Application.LoadLevel("CosmicLife");
		}
	}

	public virtual void Main()
	{
	}
}
