using System;
using UnityEngine;

[Serializable]
public class UVScrolleef : MonoBehaviour {
    public float scrollSpeed;

    public UVScrolleef() {
        scrollSpeed = 0.1f;
    }

    public virtual void Update() {
        // At t=20s num is 2, giving bump (-2, 2) and main (0.67, 2). The bump map moves equally on
        // both axes.
        float num = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_BumpMap", new Vector2(num / -1.0f, num));
        renderer.material.SetTextureOffset("_MainTex", new Vector2(num / 3f, num));
    }
}
