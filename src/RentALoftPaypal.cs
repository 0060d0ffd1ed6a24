/*
 * On click, opens the lofts page. In the web player this runs window.open in the hosting page
 * through ExternalEval; elsewhere it uses Application.OpenURL.
 */
using System;
using UnityEngine;

[Serializable]
public class RentALoftPaypal : MonoBehaviour
{
	public virtual void OnMouseDown()
	{
		if (Application.isWebPlayer)
		{
			string script = "window.open('http://www.loftrentals.example/lofts')";
			Application.ExternalEval(script);
		}
		else
		{
			Application.OpenURL("http://www.loftrentals.example/lofts");
		}
	}

	public virtual void Main()
	{
	}
}
