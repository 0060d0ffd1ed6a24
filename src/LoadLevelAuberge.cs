/*
 * Loads the "Auberge" scene when the left button is pressed while the cursor is over this object's
 * collider.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadLevelAuberge : MonoBehaviour
{
	public virtual void OnMouseOver()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Application.LoadLevel("Auberge");
		}
	}

	public virtual void Main()
	{
	}
}
