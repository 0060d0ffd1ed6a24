/*
 * Turns the object about its local y axis at speed degrees per second, 10 by default.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateObjectright12 : MonoBehaviour {
    public float speed;

    public RotateObjectright12() {
        speed = 10f;
    }

    public virtual void Update() {
        float angle = Time.deltaTime * speed;
        transform.Rotate(0, angle, 0);
    }
}
