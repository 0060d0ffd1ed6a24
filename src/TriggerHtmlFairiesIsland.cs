/*
 * Opens a fixed web page in the browser whenever any collider enters this trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerHtmlFairiesIsland : MonoBehaviour {
    public TriggerHtmlFairiesIsland() {
    }

    public virtual void OnTriggerEnter(Collider other) {
        Application.OpenURL("http://www.worldportal.example/unity/index.htm");
    }
}
