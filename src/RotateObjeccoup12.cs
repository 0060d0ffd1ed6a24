/*
 * Each frame adds -1 degree on x and z, plus speed times deltaTime on y, so the x and z spin
 * depends on frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateObjeccoup12 : MonoBehaviour {
    public float speed;

    public RotateObjeccoup12() {
        speed = 10f;
    }

    public virtual void Update() {
        float angle = Time.deltaTime * speed;
        transform.Rotate(-1, angle, -1);
    }
}
