/*
 * Plays a sprite-sheet animation by shrinking the main texture to one grid cell and moving its
 * offset to the current cell, stepping framesPerSecond times a second and wrapping after the last
 * cell.
 */
using System;
using UnityEngine;

[Serializable]
public class Animatetexture : MonoBehaviour {
    public int uvAnimationTileX;
    public int uvAnimationTileY;
    public float framesPerSecond;

    public Animatetexture() {
        uvAnimationTileX = 4;
        uvAnimationTileY = 1;
        framesPerSecond = 10f;
    }

    public virtual void Update() {
        int index = (int)(Time.time * framesPerSecond);
        // Both tile counts must be positive, since a zero count divides by zero here.
        index = index % (uvAnimationTileX * uvAnimationTileY);
        Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
        int uIndex = index % uvAnimationTileX;
        int vIndex = index / uvAnimationTileX;
        // Rows count from the top down because texture v runs upward: at t=0.75s, index 7 wraps to
        // 3, giving size (0.25, 1) and offset (0.75, 0).
        Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - (vIndex * size.y));
        renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", size);
    }
}
