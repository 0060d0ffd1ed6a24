/*
 * Stops and rewinds the Flash animation clip, then deactivates the whole game object.
 */
using System;
using UnityEngine;

[Serializable]
public class FlashEffectHider : MonoBehaviour {
    public FlashEffectHider() {
    }

    public virtual void FlashStop() {
        animation.Stop("Flash");
        animation.Rewind("Flash");
        gameObject.active = false;
    }
}
