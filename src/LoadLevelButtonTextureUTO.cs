/*
 * Draws an image button in the top-left corner that only logs its clicks. Below it, at y 105, a
 * text button loads "UnitaryTempleOne".
 */
using System;
using UnityEngine;

[Serializable]
public class LoadLevelButtonTextureUTO : MonoBehaviour
{
	public Texture btnTexture;

	public virtual void OnGUI()
	{
		// With no texture assigned, this logs an error on every GUI pass and draws neither button.
		if (!btnTexture)
		{
			Debug.LogError("Please assign a texture on the inspector");
			return;
		}
		if (GUI.Button(new Rect(10, 10, 120, 100), btnTexture))
		{
			Debug.Log("Clicked the button with an image");
		}
		if (GUI.Button(new Rect(10, 105, 120, 30), "UnitaryTempleOne"))
		{
			Application.LoadLevel("UnitaryTempleOne");
		}
	}

	public virtual void Main()
	{
	}
}
