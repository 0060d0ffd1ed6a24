/*
 * Turns the object about local y at 4 degrees per second. Update runs only while a renderer on
 * this object is visible to some camera.
 */
using System;
using UnityEngine;

[Serializable]
public class tourdroite2 : MonoBehaviour {
    public tourdroite2() {
    }

    public virtual void Update() {
        transform.Rotate(0, 4 * Time.deltaTime, 0);
    }

    public virtual void OnBecameVisible() {
        enabled = true;
    }

    public virtual void OnBecameInvisible() {
        enabled = false;
    }
}
