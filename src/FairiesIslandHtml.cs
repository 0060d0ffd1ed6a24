/*
 * Logs a message and opens a fixed web page in the browser whenever any collider enters this
 * trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class FairiesIslandHtml : MonoBehaviour {
    public FairiesIslandHtml() {
    }

    public virtual void OnTriggerEnter() {
        Debug.Log(" je suis dans le trigger qui déclenche mon url chéri");
        Application.OpenURL("http://www.worldportal.example/unity/index.htm");
    }
}
