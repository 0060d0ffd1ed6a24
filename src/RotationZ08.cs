/*
 * Rolls the object 1 degree about local z each frame, which is 60 degrees per second at 60 fps.
 */
using System;
using UnityEngine;

[Serializable]
public class RotationZ08 : MonoBehaviour {
    public float rotationAmount;

    public RotationZ08() {
        rotationAmount = 1f;
    }

    public virtual void Update() {
        transform.Rotate(new Vector3(0, 0, rotationAmount));
    }
}
