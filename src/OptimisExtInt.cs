/*
 * When any collider enters this trigger, the active asteroid and water objects are shown and their
 * inactive counterparts hidden. The collider is not checked, and nothing here reverses the swap.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class OptimisExtInt : MonoBehaviour
{
    public GameObject asteroideActif;
    public GameObject eauActive;
    public GameObject asteroideInactif;
    public GameObject eauInactive;
    public GameObject joueur;
    public virtual void OnTriggerEnter(Collider other)
    {
        asteroideActif.active = true;
        eauActive.active = true;
        asteroideInactif.active = false;
        eauInactive.active = false;
    }
}
