/*
 * At Start, assigns movieTexture to the renderer's material and plays it in a loop. The field must
 * be assigned beforehand.
 */
using System;
using UnityEngine;

[Serializable]
public class video2 : MonoBehaviour {
    public MovieTexture movieTexture;

    public video2() {
    }

    public virtual void Start() {
        movieTexture.loop = true;
        renderer.material.mainTexture = movieTexture;
        movieTexture.Play();
    }
}
