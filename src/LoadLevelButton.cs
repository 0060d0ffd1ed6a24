/*
 * Each GUI pass applies mySkin and draws an empty full-screen box as a backdrop. It then draws two
 * buttons at fixed pixel positions that load "EnchantedForest" or "Auberge".
 */
using System;
using UnityEngine;

[Serializable]
public class LoadLevelButton : MonoBehaviour
{
	public GUISkin mySkin;

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
		if (GUI.Button(new Rect(50, 100, 47, 43), "EnchantedForest"))
		{
			Application.LoadLevel("EnchantedForest");
		}
		if (GUI.Button(new Rect(520, 400, 300, 250), "Auberge"))
		{
			Application.LoadLevel("Auberge");
		}
	}

	public virtual void Main()
	{
	}
}
