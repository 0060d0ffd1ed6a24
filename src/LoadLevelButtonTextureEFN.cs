/*
 * Draws an image button that only logs its clicks. Below it, at y 240, a text button loads
 * "EnchantedForest".
 */
using System;
using UnityEngine;

[Serializable]
public class LoadLevelButtonTextureEFN : MonoBehaviour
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
		if (GUI.Button(new Rect(10, 140, 120, 100), btnTexture))
		{
			Debug.Log("Clicked the button with an image");
		}
		if (GUI.Button(new Rect(10, 240, 120, 30), "EnchantedForest"))
		{
			Application.LoadLevel("EnchantedForest");
		}
	}

	public virtual void Main()
	{
	}
}
