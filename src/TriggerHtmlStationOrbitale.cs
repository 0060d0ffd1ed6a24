/*
 * Opens a fixed web page in the browser when any collider enters this trigger, whatever the
 * collider.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerHtmlStationOrbitale : MonoBehaviour {
    public TriggerHtmlStationOrbitale() {
    }

    public virtual void OnTriggerEnter(Collider other) {
        Application.OpenURL("http://www.worldportal.example/unity/stationorbitale/WebPlayer.html");
    }
}
