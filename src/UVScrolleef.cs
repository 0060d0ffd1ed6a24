using System;
using UnityEngine;

[Serializable]
public class UVScrolleef : MonoBehaviour {
    public float scrollSpeed;

    public UVScrolleef() {
        scrollSpeed = 0.1f;
    }

    public virtual void Update() {
        // At t=20s offset is 2, giving bump (-2, 2) and main (0.67, 2). The bump map moves equally on
        // both axes.
        float offset = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_BumpMap", new Vector2(offset / -1.0f, offset));
        renderer.material.SetTextureOffset("_MainTex", new Vector2(offset / 3f, offset));
    }
}
