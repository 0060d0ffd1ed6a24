/*
 * Turns the object 0.02 degrees about local y each frame, which is 1.2 degrees per second at 60
 * fps.
 */
using System;
using UnityEngine;

[Serializable]
public class tourdroiteef1 : MonoBehaviour {
    public float rotationAmount;

    public tourdroiteef1() {
        rotationAmount = 0.02f;
    }

    public virtual void Update() {
        transform.Rotate(new Vector3(0, rotationAmount, 0));
    }
}
