/*
 * Loads the "UnitaryTempleOne2" scene when the left button is pressed while the cursor is over
 * this object's collider.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadLevelUTO : MonoBehaviour
{
	public virtual void OnMouseOver()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Application.LoadLevel("UnitaryTempleOne2");
		}
	}

	public virtual void Main()
	{
	}
}
