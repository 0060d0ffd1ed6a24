/*
 * With switchOn cleared, destroys its game object after timeLine seconds, 10 by default. With
 * switchOn set, the coroutine ends at once and the object stays.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TimedDeleteef1 : MonoBehaviour {
    public bool switchOn;
    public float timeLine;
    public bool switchMode;
    public bool alphaOn;
    private bool appuis;

    public TimedDeleteef1() {
        switchOn = true;
        timeLine = 10f;
    }

    public virtual IEnumerator Start() {
        if(switchOn)
        {
            appuis = true;
        }
        if(!switchOn)
        {
            yield return new WaitForSeconds(timeLine);
            Destroy(gameObject);
        }
    }
}
