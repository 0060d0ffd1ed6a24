/*
 * Turns the object 1 degree about local x each frame, which is 60 degrees per second at 60 fps.
 */
using System;
using UnityEngine;

[Serializable]
public class Tournegcoteef : MonoBehaviour {
    public float rotationAmount;

    public Tournegcoteef() {
        rotationAmount = 1f;
    }

    public virtual void Update() {
        transform.Rotate(new Vector3(rotationAmount, 0, 0));
    }
}
