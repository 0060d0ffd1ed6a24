using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FadeSpell1 : MonoBehaviour {
    public bool switchOn;
    public float waitStart;
    public float delayTimeFadeIn;
    public float timeLine;
    public float delayTimeFadeOut;
    private bool fadeInDoor;
    private bool fadeOutDoor;
    private bool timeLineDoor;
    private bool switchMode;

    public FadeSpell1() {
        switchOn = true;
        delayTimeFadeIn = 0.2f;
        timeLine = 10f;
        delayTimeFadeOut = 0.2f;
    }

    /// <summary>
    /// switchOn fades in at once. Otherwise the fade-in waits waitStart seconds.
    /// </summary>
    public virtual IEnumerator Start() {
        if(switchOn)
        {
            switchMode = true;
            fadeInDoor = true;
        }
        if(!switchOn)
        {
            yield return new WaitForSeconds(waitStart);
            fadeInDoor = true;
        }
        yield break;
    }

    public virtual void Update() {
        // Alpha rises by delayTimeFadeIn per second. At 0.2, going from 0 to 1 takes 5 seconds.
        if(fadeInDoor)
        {
            Color color = renderer.material.color;
            color.a = color.a + delayTimeFadeIn * Time.deltaTime;
            renderer.material.color = color;
        }
        // switchMode stays false only when switchOn is false, so only that mode ever fades out;
        // it is then set so the timer starts once. The timer starts on the first frame, not after
        // waitStart: with waitStart 3 and timeLine 10, fade-in starts at 3s and fade-out at 10s.
        if(!switchMode)
        {
            timeLineDoor = true;
            switchMode = true;
        }
        if(renderer.material.color.a >= 1)
        {
            fadeInDoor = false;
        }
        if(timeLineDoor)
        {
            StartCoroutine(TimeLife());
        }
        if(fadeOutDoor)
        {
            Color color = renderer.material.color;
            color.a = color.a - delayTimeFadeOut * Time.deltaTime;
            renderer.material.color = color;
        }
        // Fade-out stops only once alpha has dropped below zero.
        if(renderer.material.color.a < 0)
        {
            fadeOutDoor = false;
        }
    }

    public virtual IEnumerator TimeLife() {
        timeLineDoor = false;
        yield return new WaitForSeconds(timeLine);
        fadeOutDoor = true;
    }
}
