/*
 * Turns the object -0.02 degrees about local y each frame, the reverse of tourdroiteef1's default
 * direction.
 */
using System;
using UnityEngine;

[Serializable]
public class tourgaucheef : MonoBehaviour {
    public float rotationAmount;

    public tourgaucheef() {
        rotationAmount = -0.02f;
    }

    public virtual void Update() {
        transform.Rotate(new Vector3(0, rotationAmount, 0));
    }
}
