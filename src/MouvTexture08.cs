using System;
using UnityEngine;

[Serializable]
public class MouvTexture08 : MonoBehaviour {
    public float scrollSpeed;

    public MouvTexture08() {
        scrollSpeed = 0.1f;
    }

    public virtual void Update() {
        // The maps drift apart sideways. At t=20s offset is 2, giving bump (-0.29, 2) and main (0.2,
        // 2).
        float offset = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_BumpMap", new Vector2(offset / -7.0f, offset));
        renderer.material.SetTextureOffset("_MainTex", new Vector2(offset / 10f, offset));
    }
}
