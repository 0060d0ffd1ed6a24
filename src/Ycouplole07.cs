/*
 * Spins the object 5 degrees about local y each frame, which is 300 degrees per second at 60 fps.
 */
using System;
using UnityEngine;

[Serializable]
public class Ycouplole07 : MonoBehaviour {
    public float rotationAmount;

    public Ycouplole07() {
        rotationAmount = 5f;
    }

    public virtual void Update() {
        transform.Rotate(new Vector3(0, rotationAmount, 0));
    }
}
