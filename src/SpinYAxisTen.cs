/*
 * Spins the object 5 degrees about local y each frame, which is 300 degrees per second at 60 fps.
 */
using System;
using UnityEngine;

[Serializable]
public class SpinYAxisTen : MonoBehaviour {
    public float rotationAmount;

    public SpinYAxisTen() {
        rotationAmount = 5f;
    }

    public virtual void Update() {
        transform.Rotate(new Vector3(0, rotationAmount, 0));
    }
}
