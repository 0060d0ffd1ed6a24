/*
 * Spins the object 5 degrees about local x each frame, which is 300 degrees per second at 60 fps.
 */
using System;
using UnityEngine;

[Serializable]
public class SpinOnXAxis : MonoBehaviour {
    public float rotationAmount;

    public SpinOnXAxis() {
        rotationAmount = 5f;
    }

    public virtual void Update() {
        transform.Rotate(new Vector3(rotationAmount, 0, 0));
    }
}
