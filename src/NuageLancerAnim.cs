/*
 * Makes the cloud appear by starting three animations together: outer cloud, inner cloud and
 * light. NuageOn must be called by other code.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class NuageLancerAnim : MonoBehaviour
{
    public GameObject nuageExt;
    public GameObject nuageInt;
    public GameObject lumiere;
    public virtual void NuageOn()
    {
        nuageExt.animation.Play("NuageExtApparait");
        nuageInt.animation.Play("NuageIntApparait");
        lumiere.animation.Play("LumiereOn");
    }
}
