/*
 * Plays the same VaisseauLumiere animation on six ship light objects when VaisseauLight is called,
 * then logs a message.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class VaisseauLumiere : MonoBehaviour
{
    public GameObject[] lumiere;
    public VaisseauLumiere()
    {
        // The six slots match indexes 0 to 5 in VaisseauLight, and each must hold an object with
        // an Animation component.
        lumiere = new GameObject[6];
    }
    public virtual void VaisseauLight()
    {
        lumiere[0].animation.Play("VaisseauLumiere");
        lumiere[1].animation.Play("VaisseauLumiere");
        lumiere[2].animation.Play("VaisseauLumiere");
        lumiere[3].animation.Play("VaisseauLumiere");
        lumiere[4].animation.Play("VaisseauLumiere");
        lumiere[5].animation.Play("VaisseauLumiere");
        Debug.Log("LUMIEEEEEERREEEEEEE");
    }
}
