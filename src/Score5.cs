/*
 * Every 10 seconds, reads a number from the text file fileName, keeps it only if it is in range,
 * and stores it as score5 on centraliseurNoir's CentraliseurNoir component. Start reads once
 * immediately. Each Actualiser call then starts Wait, which calls Actualiser again, forming one
 * repeating chain.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Score5 : MonoBehaviour
{

	public string fileName = "Magnitude5.txt";
	public GameObject centraliseurNoir;
	
	public virtual void Start()
	{
		Actualiser();
	}
	
	public virtual IEnumerator Wait()
	{
		yield return new WaitForSeconds(10);
		Actualiser();
	}
	
	public virtual void Actualiser()
	{
		// If the file is missing or its text cannot be parsed, an exception is thrown and no later
		// Wait is started.
		System.IO.StreamReader readFile = new System.IO.StreamReader(fileName);
		string textInFile = readFile.ReadToEnd();
		readFile.Close();
		
		Debug.Log(textInFile);
		
		float fTextInFile = float.Parse(textInFile, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
		
		// Example: 7.5 and 10 pass unchanged, while -1, 0 and 12 all become 0.
		if (fTextInFile < 0 || fTextInFile > 10.0 || fTextInFile == 0)
		{
			fTextInFile = 0;
			Debug.Log("le code était différent des normes et a été transformé en 0.0");
		}
		
		RuntimeServices.SetProperty(centraliseurNoir.GetComponent("CentraliseurNoir"), "score5", fTextInFile);
		
		StartCoroutine(Wait());
	}
	
	public virtual void Main()
	{
	}
}
