/*
 * Opens both airlock doors when a collider enters this trigger and closes them when one leaves.
 * With several colliders inside, the first one to exit closes the doors.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SasOpenClose : MonoBehaviour
{
    public GameObject porteExt;
    public GameObject porteInt;
    public virtual void OnTriggerEnter(Collider joueur)
    {
        porteExt.animation.Play("PorteExtOpen");
        porteInt.animation.Play("PorteIntOpen");
    }
    public virtual void OnTriggerExit(Collider joueur)
    {
        porteExt.animation.Play("PorteExtClose");
        porteInt.animation.Play("PorteIntClose");
    }
}
