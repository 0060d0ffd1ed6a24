using System;
using UnityEngine;

[Serializable]
public class Fondu : MonoBehaviour
{
	public GameObject tex;

	public virtual void WtoTran()
	{
	}

	public virtual void TrantoW()
	{
	}

	public virtual void Main()
	{
	}
}
