/*
 * Spins the object 5 degrees about local x each frame, which is 300 degrees per second at 60 fps.
 */
using System;
using UnityEngine;

[Serializable]
public class Xeffet : MonoBehaviour {
    public float rotationAmount;

    public Xeffet() {
        rotationAmount = 5f;
    }

    public virtual void Update() {
        transform.Rotate(new Vector3(rotationAmount, 0, 0));
    }
}
