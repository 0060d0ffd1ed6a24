/*
 * Spins the object 5 degrees about local z each frame, which is 300 degrees per second at 60 fps.
 */
using System;
using UnityEngine;

[Serializable]
public class SpinOnZAxis : MonoBehaviour {
    public float rotationAmount;

    public SpinOnZAxis() {
        rotationAmount = 5f;
    }

    public virtual void Update() {
        transform.Rotate(new Vector3(0, 0, rotationAmount));
    }
}
