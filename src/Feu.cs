/*
 * Switches two assigned game objects on together, or off together, through two public calls.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Feu : MonoBehaviour
{
    public GameObject feu1;
    public GameObject feu2;
    public virtual void FeuOn()
    {
        feu1.active = true;
        feu2.active = true;
    }
    public virtual void FeuOff()
    {
        feu1.active = false;
        feu2.active = false;
    }
}
