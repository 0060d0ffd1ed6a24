/*
 * Draws the editor gizmo icon named by icone at this object's position.
 */
using System;
using UnityEngine;

[Serializable]
public class DrawIcon : MonoBehaviour
{
	public string icone;

	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, icone);
	}

	public virtual void Main()
	{
	}
}
