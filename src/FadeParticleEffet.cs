/*
 * Drives a legacy particle emitter over time. With switchOn set, emission starts at once and the m
 * key can later stop it through Disparition. Otherwise emission waits waitStart seconds, runs for
 * timeLine seconds, then stops, and the key has no effect because appuis stays false.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FadeParticleEffet : MonoBehaviour {
    public float waitStart;
    public float timeLine;
    public bool appuis;
    public bool switchOn;

    public FadeParticleEffet() {
        timeLine = 10f;
        switchOn = true;
    }

    public virtual IEnumerator Start() {
        if(switchOn)
        {
            particleEmitter.emit = true;
            appuis = true;
        }
        if(!switchOn)
        {
            yield return new WaitForSeconds(waitStart);
            particleEmitter.emit = true;
            yield return new WaitForSeconds(timeLine);
            particleEmitter.emit = false;
        }
        yield break;
    }

    public virtual void Update() {
        if(appuis && Input.GetKeyDown("m"))
        {
            Disparition();
        }
    }

    public virtual void Disparition() {
        particleEmitter.emit = false;
    }
}
