/*
 * Sets the playback speed of the Animation clip named Ambient every frame, 0.2 by default.
 */
using System;
using UnityEngine;

[Serializable]
public class ANiMFAST : MonoBehaviour {
    public float speeed;

    public ANiMFAST() {
        speeed = 0.2f;
    }

    public virtual void Update() {
        animation["Ambient"].speed = speeed;
    }
}
