/*
 * Opens a fixed web page in the browser when any collider enters this trigger, whatever the
 * collider.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerHtmlAllianceTemple : MonoBehaviour {
    public TriggerHtmlAllianceTemple() {
    }

    public virtual void OnTriggerEnter(Collider other) {
        Application.OpenURL("http://www.worldportal.example/unity/alliancetemple/index.htm");
    }
}
