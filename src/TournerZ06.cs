/*
 * Rolls the object 1 degree about local z each frame, which is 60 degrees per second at 60 fps.
 */
using System;
using UnityEngine;

[Serializable]
public class TournerZ06 : MonoBehaviour {
    public float rotationAmount;

    public TournerZ06() {
        rotationAmount = 1;
    }

    public virtual void Update() {
        transform.Rotate(new Vector3(0, 0, rotationAmount));
    }
}
