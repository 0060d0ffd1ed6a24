using System;
using UnityEngine;

// The other part of this class (the joueur field and the F1..F4 Update) is in Vitesse.cs.
[Serializable]
public partial class Vitesse : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
