using System;
using UnityEngine;

[Serializable]
public class ScrollTextureOffset : MonoBehaviour {
    public float scrollSpeed;

    public ScrollTextureOffset() {
        scrollSpeed = 0.1f;
    }

    public virtual void Update() {
        // The offset keeps growing with time. At t=20s offset is 2, giving bump (-0.29, 2) and main
        // (0.2, 2).
        float offset = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_BumpMap", new Vector2(offset / -7.0f, offset));
        renderer.material.SetTextureOffset("_MainTex", new Vector2(offset / 10f, offset));
    }
}
