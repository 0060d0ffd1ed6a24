/*
 * Relays avatar animation state over SmartFox: in send mode a changed state name goes to the "TSY"
 * extension with the local user id, and in receive mode a state name is cross-faded on a
 * SimpleMove06_Anims animation. StartSendingAnim and StartReceiving pick the mode, and until one
 * is called PlayAnimation does nothing.
 */
using UnityEngine;
using System.Collections;
using SmartFoxClientAPI;
using SmartFoxClientAPI.Data;

[ExecuteInEditMode]
public class AnimationSynchronizer_02:MonoBehaviour
{
    public string lastState="idle";
    private string extensionName="TSY";
    
    private bool sendMode;
    private bool receiveMode;
    
    SmartFoxClient smartFox;
    public bool debug=false;
    string loginErrorMessage=string.Empty;
    bool connect=false;
    SimpleMove06_Anims simple06;
    
    private AnimationSynchronizer_02 AS_02;
    
    /// <summary>
    /// Reuses the shared SmartFox connection when one exists, else builds a queued client and keeps
    /// any construction failure as text.
    /// </summary>
    void Connect()
    {
        if(SmartFox.IsInitialized())
        {
            smartFox = SmartFox.Connection;
        }
        else
        {
            try
            {
                smartFox = new SmartFoxClient(debug);
                smartFox.runInQueueMode=true;
            }
            catch (System.Exception e)
            {
                loginErrorMessage = e.ToString();
            }
        }
    }

    void StartSendingAnim()
    {
        sendMode = true;
        receiveMode = false;
    }

    public void StartReceiving()
    {
        sendMode = false;
        receiveMode = true;
        animation.Play(lastState);
    }

    /// <summary>
    /// Only a change is sent: from "idle", "walk" sends once and a second "walk" sends nothing.
    /// </summary>
    void PlayAnimation(string message)
    {
        if (sendMode)
        {
            if (lastState != message)
            {
                lastState = message;
                SendAnimationMessage(message);
            }
        }
        else if (receiveMode)
        {
            // A "myRobot" object under this object's root gets the cross-fade; otherwise this
            // object's own component does.
            GameObject targ= GameObject.FindGameObjectWithTag("myRobot");
            if(targ!=null){
                if(targ.transform.IsChildOf(transform.root)){
                   simple06 = targ.GetComponent<SimpleMove06_Anims>();
                   simple06.animation.CrossFade(message);
                }else{
                    simple06 = transform.GetComponent<SimpleMove06_Anims>();
                    simple06.animation.CrossFade(message);
                }
            }
            else{
                simple06 = transform.GetComponent<SimpleMove06_Anims>();
                simple06.animation.CrossFade(message);
            }            
        }
    }

    void SendAnimationMessage(string message)
    {
        SmartFoxClient _client = NetworkController.GetClient();
        Connect();
        connect=true;
        // The user id comes from NetworkController's client, while the send goes through the
        // connection Connect just set; the payload is the state name, then the id.
        int id = _client.myUserId;
        
        ArrayList arr = new ArrayList();
        arr.Add(message); 
        arr.Add(id);        
        
        smartFox.SendXtMessage(extensionName,"an",arr,"str");
    }
    
}
