/*
 * Opens a fixed web page in the browser whenever any collider enters this trigger, whichever
 * collider it is.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerHtmlOceanTransferBase : MonoBehaviour {
    public TriggerHtmlOceanTransferBase() {
    }

    public virtual void OnTriggerEnter(Collider other) {
        Application.OpenURL("http://www.worldportal.example/unity/transferbaseocean/index.htm");
    }
}
