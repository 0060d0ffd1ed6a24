/*
 * Moves the object tagged Joueur to the TriggerExit position when any collider enters this
 * trigger, leaving its rotation unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class Triggerenter : MonoBehaviour {
    public Transform TriggerExit;

    public Triggerenter() {
    }

    public virtual void OnTriggerEnter(Collider other) {
        GameObject player = GameObject.FindWithTag("Joueur");
        player.transform.position = TriggerExit.position;
    }
}
