/*
 * Spins the object in place about world axes passing through its own position. In automatic mode
 * it turns each frame about world right, up and forward by ySpeed, xSpeed and zSpeed degrees per
 * second. With manual set, the Horizontal axis turns it about up and the Vertical axis about
 * right, and z is left alone.
 */
using System;
using UnityEngine;

[Serializable]
public class rotater : MonoBehaviour {
    public float xSpeed;
    public float ySpeed;
    public float zSpeed;
    public bool manual;

    public rotater() {
        xSpeed = 1;
        ySpeed = 1;
        zSpeed = 1;
    }

    public virtual void Update() {
        if(!manual)
        {
            transform.RotateAround(transform.position, Vector3.right, ySpeed*Time.deltaTime);
            transform.RotateAround(transform.position, Vector3.up, xSpeed*Time.deltaTime);
            transform.RotateAround(transform.position, Vector3.forward, zSpeed*Time.deltaTime);
        }
        else
        {
            // While the axis rests at zero no rotation is applied. An axis value of 0.5 with
            // xSpeed 1 turns the object 0.5 degrees per second.
            if(Input.GetAxis("Horizontal") != 0)
            transform.RotateAround(transform.position, Vector3.up, Input.GetAxis("Horizontal")*xSpeed*Time.deltaTime);
            if(Input.GetAxis("Vertical") != 0)
            transform.RotateAround(transform.position, Vector3.right, Input.GetAxis("Vertical")*ySpeed*Time.deltaTime);        
        }
    }
}
