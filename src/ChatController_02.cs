/*
 * Draws a toggleable chat window and sends typed lines as SmartFox public messages. Ctrl+Alt flips
 * the shared StaticSwitches.display flag in Update; OnGUI then draws the window, and Enter
 * switches between browsing and typing, sending on the second press. While drawing, the window
 * also tells the Player's MAv_UniversalMove_01 whether chat is taking keys.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartFoxClientAPI;

[ExecuteInEditMode]
public class ChatController_02:MonoBehaviour
{
    public GUISkin skin;
    private List<string> messages = new List<string>();
    private string userMessage=string.Empty;
    private Vector2 scrollPosition;
    private Rect chatWindow;
    private bool typingMessage;
    public bool enter;
    
    public int XChatWindow = 290;
    public int YChatWindow = 250;
    public int XSizeChatWindow = 280;
    public int YSizeChatWindow = 240;
    
    // Update is called once per frame
    
    void Update ()
    {
        	// Alt must go down while Ctrl is already held; pressing them in the other order does
        	// not toggle.
        	if(Input.GetKeyDown("left alt") && Input.GetKey("left ctrl"))
    	    {
    		    if(StaticSwitches.display){
    		        StaticSwitches.display = false;
    		    }
    		    else
    		    {
    		        StaticSwitches.display = true;
    		    }
    	    }
    	
    }
    
    void OnGUI()
    {
        if (StaticSwitches.display)
        {
            GUI.skin = skin;
    
            // Rebuilt on every GUI call and anchored from the bottom: with Screen.height 768 and
            // the default values the window spans x 291 to 571 and y 518 to 758.
            chatWindow = new Rect(1+XChatWindow, Screen.height-YChatWindow, XSizeChatWindow, YSizeChatWindow);
    
            if (EnterPressed())
            {
                if (!typingMessage)
                {
                    typingMessage = true;
                }
                else
                {
                    if (userMessage.Length > 0)
                    {
                        AddMyChatMessage(userMessage);
                        userMessage = string.Empty;
                    }
                    typingMessage = false;
                }
                        
                // Consuming the Enter event stops the text field from also handling it; the window
                // is not drawn for that event.
                Event.current.Use();
            }
            else
            {
                chatWindow = GUI.Window(1, chatWindow, ShowChatWindow, "Cosmic Life Chat");
            }
       }
    
    }
    
    bool EnterPressed()
    {
        return Event.current.type == EventType.keyDown && Event.current.character == '\n';
    }
    
    void ShowChatWindow(int id)
    {
    
        GUI.SetNextControlName("scroll");
        scrollPosition = GUILayout.BeginScrollView(scrollPosition);
        
        foreach (string message in messages)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label(message);
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.Space(3);
        }
        GUILayout.EndScrollView();
        
        // Browsing passes true, which sets the mover's enterKey to false; typing passes false and
        // sets it to true.
        if (!typingMessage)
        {
            enter = true;
            ControlMove(enter);
            GUI.FocusControl("scroll");
        }
        
        GUI.SetNextControlName("text");
        userMessage = GUILayout.TextField(userMessage);
        
        if (typingMessage)
        {
            enter = false;
            ControlMove(enter);
            GUI.FocusControl("text");
        }
    
        GUILayout.Label("Press Enter to type \nand again to send");
        
    }
    
    void AddMyChatMessage(string message)
    {
        SmartFoxClient _client = NetworkController.GetClient();;
        // The line shown locally is prefixed with the user's own name, while the text sent out is
        // the bare message.
        string myUserName = _client.myUserName;
        AddChatMessage(myUserName + ": " + message);
        SendChatMessage(message);
    }
    
    void AddChatMessage(string message)
    {
        messages.Add(message);
        // An offset far beyond any content height leaves the scroll view showing the newest line.
        scrollPosition.y = 10000000000.0f;
    }
    
    void SendChatMessage(string message)
    {
        SmartFoxClient _client = NetworkController.GetClient();;
        _client.SendPublicMessage(message);
    }
    
     void ControlMove(bool inv)
    {
       // This runs on every window draw; until an object tagged "Player" exists there is no mover
       // to set.
       GameObject player = GameObject.FindGameObjectWithTag("Player");
       if (player == null) return;
       MAv_UniversalMove_01 mover = player.GetComponent<MAv_UniversalMove_01>();
       mover.enterKey = !inv;
    }
    
}
