/*
 * Plays named avatar animations and passes each one on to the object's other scripts. Every public
 * method crossfades one clip on this GameObject's Animation over 0.2 seconds, then sends
 * "StartSendingAnim" and "PlayAnimation" with the same clip name to components on the same
 * GameObject. The lowercase strings must match clip names in the Animation component, and at least
 * one component must handle each message.
 */
using UnityEngine;

public class SimpleMove06_Anims : MonoBehaviour
{
   


    public void Cercle()
    {
        // A 0.2 second crossfade blends from whatever clip is playing instead of cutting to it.
        animation.CrossFade("cercle", 0.2f);
        // SendMessage reaches every MonoBehaviour on this GameObject; with the default options
        // Unity logs an error when no component defines the method.
        SendMessage("StartSendingAnim");
        // Sent after StartSendingAnim, so a receiver of both already got the start call when the
        // clip name arrives.
        SendMessage("PlayAnimation", "cercle");
       

    }

    public void Connect()
    {
        animation.CrossFade("connect", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "connect");
       

    }

    public void Dance1()
    {
        animation.CrossFade("dance1", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "dance1");
        

    }

    public void Dance2()
    {
        animation.CrossFade("dance2", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "dance2");
        

    }

    public void Dance3()
    {
        animation.CrossFade("dance3", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "dance3");
        

    }

    public void DoubleFlip()
    {
        animation.CrossFade("doubleflip", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "doubleflip");

    }

    public void Fly()
    {
        animation.CrossFade("fly", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "fly");

    }

    /// <summary>
    /// WaterSwimTrigger calls this when the player leaves the water.
    /// </summary>
    public void FlyIdle()
    {
        animation.CrossFade("flyidle", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "flyidle");

    }

    public void Idle()
    {
        animation.CrossFade("idle", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "idle");

    }

    public void Jump()
    {
        animation.CrossFade("jump", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "jump");

    }

    public void Lotus()
    {
        animation.CrossFade("lotus", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "lotus");

    }


    public void Run()
    {
        animation.CrossFade("run", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "run");

    }

    public void Sit()
    {
        animation.CrossFade("sit", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "sit");

    }

    public void Sleep()
    {
        animation.CrossFade("sleep", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "sleep");

    }

    public void Swim() // swim
    {
        animation.CrossFade("swim", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "swim");

    }

    public void SwimIdle() // swimidle
    {
        animation.CrossFade("swimidle", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "swimidle");

    }

    public void Transat() // transat
    {
        animation.CrossFade("transat", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "transat");

    }

    public void Turn()
    {
        animation.CrossFade("turn", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "turn");

    }

    public void Walk() // walk
    {
        animation.CrossFade("walk", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "walk");

    }

    /// <summary>
    /// Same pattern as the others: the string passed to CrossFade and to PlayAnimation must stay
    /// identical.
    /// </summary>
    public void Wave()
    {
        animation.CrossFade("wave", 0.2f);
        SendMessage("StartSendingAnim");
        SendMessage("PlayAnimation", "wave");

    }

}
