/*
 * Account-creation screen on the SmartFox connection. Start takes the shared client and falls back
 * to the login scene when there is none; otherwise it subscribes to logout and extension responses
 * and joins the "Earth" room. FixedUpdate then pumps the client's event queue, which is where
 * those handlers fire. The window gathers a name, password, gender and group, and Register sends
 * them as an "nwLg" request to the "LSY" extension. A "GdUsr" reply leads through GiveSomeDelay to
 * a logout and back to login, while "WrgUsr" shows an error and lets the user try again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartFoxClientAPI;

public class DB_Register : MonoBehaviour {

	/// <summary>
	/// regWell marks that a complete form was submitted and regProb an incomplete one. regist marks
	/// a request in flight, wrongUsr a name refusal, and forward that the post-reply delay has
	/// elapsed.
	/// </summary>
	private bool regWell;
	private bool regProb;
	private bool started;
	private bool regist;
	private bool wrongUsr;
	private bool forward;

	private static SmartFoxClient smartFoxClient;

	public GUIStyle guiStyleWindow;
	public GUIStyle guiStyleButtons;

	public bool female;
	public bool alliance;
	public bool guilde;
	public bool tribe;
	public bool horde;

	public GUIStyle guiStyleAvatarMA;
	public GUIStyle guiStyleAvatarMB;
	public GUIStyle guiStyleAvatarMC;
	public GUIStyle guiStyleAvatarMD;
	public GUIStyle guiStyleAvatarME;
	public GUIStyle guiStyleAvatarFA;
	public GUIStyle guiStyleAvatarFB;
	public GUIStyle guiStyleAvatarFC;
	public GUIStyle guiStyleAvatarFD;
	public GUIStyle guiStyleAvatarFE;

	private static Dictionary<string, int> ds;

	private string errorLogin = string.Empty;
	private string loginErrorMessage = string.Empty;
	private string extensionName = "LSY";
	private string username = string.Empty;
	private string password = string.Empty;
	private string levelCode = string.Empty;
	/// <summary>
	/// avG holds "M" or "F" and av a letter from "A" to "E"; both stay empty until a button is
	/// pressed, and Register requires both.
	/// </summary>
	private string avG = string.Empty;
	private string av = string.Empty;

	/// <summary>
	/// male and unitary start true, so the preview shows the first male avatar before any choice.
	/// av and avG are still empty at that point, so Register reports empty fields until both a
	/// gender and a group button are pressed.
	/// </summary>
	public bool male = true;
	public bool unitary = true;

	public static SmartFoxClient GetClient(){
		return SmartFox.Connection;
	}

	private void SubscribeEvents(){
		SFSEvent.onLogout += OnLogOut;
		SFSEvent.onExtensionResponse += OnExtensionResponse;
	}

	private void UnsubscribeEvents(){
		SFSEvent.onLogout -= OnLogOut;
		SFSEvent.onExtensionResponse -= OnExtensionResponse;
	}

	void Start () {
		Application.runInBackground = true;
		smartFoxClient = GetClient();
		if(smartFoxClient == null){
			Application.LoadLevel("login");
			return;
		}
		SubscribeEvents();
		started = true;
		smartFoxClient.JoinRoom("Earth");
	}

	/// <summary>
	/// Events queued by the client are dispatched only here, once per physics step, and only after
	/// Start found a client.
	/// </summary>
	void FixedUpdate () {
		if(started){
			smartFoxClient.ProcessEventQueue();
		}
	}

	void OnGUI () {
		// Centers a 700 by 600 window: on a 1920 by 1080 screen its top-left corner lands at 610,
		// 240.
		GUI.Window(0, new Rect(Screen.width / 2 - 350, Screen.height / 2 - 300, 700, 600), Contenu, string.Empty, guiStyleWindow);
	}

	void Contenu(int windowId){
		GUI.Label(new Rect(10, 20, 100, 24), "New Username: ");
		// TextField caps each entry at 25 characters.
		username = GUI.TextField(new Rect(120, 20, 250, 24), username, 25);
		GUI.Label(new Rect(10, 218, 100, 100), loginErrorMessage);
		GUI.Label(new Rect(10, 50, 100, 24), "New Password: ");
		password = GUI.TextField(new Rect(120, 50, 250, 24), password, 25);
		GUI.Label(new Rect(10, 300, 600, 100), errorLogin);

		if(GUI.Button(new Rect(110, 95, 230, 40), "Male", guiStyleButtons)){
			avG = "M";
			Debug.Log(" The character's choice is : " + avG);
			male = true;
			female = false;
		}
		if(GUI.Button(new Rect(360, 95, 230, 40), "Female", guiStyleButtons)){
			avG = "F";
			Debug.Log(" The character's choice is : " + avG);
			female = true;
			male = false;
		}

		// The five group buttons are exclusive: each sets its own flag and clears the other four,
		// so after a click only one group flag is set for the avatar boxes below.
		if(GUI.Button(new Rect(90, 430, 80, 40), "Unitary", guiStyleButtons)){
			av = "A";
			Debug.Log(" The character's choice is : " + av);
			unitary = true;
			alliance = false;
			guilde = false;
			tribe = false;
			horde = false;
		}
		if(GUI.Button(new Rect(200, 430, 80, 40), "Alliance", guiStyleButtons)){
			av = "B";
			Debug.Log(" The character's choice is : " + av);
			alliance = true;
			unitary = false;
			guilde = false;
			tribe = false;
			horde = false;
		}
		if(GUI.Button(new Rect(310, 430, 80, 40), "Guilde", guiStyleButtons)){
			av = "C";
			Debug.Log(" The character's choice is : " + av);
			guilde = true;
			unitary = false;
			alliance = false;
			tribe = false;
			horde = false;
		}
		if(GUI.Button(new Rect(420, 430, 80, 40), "Tribe", guiStyleButtons)){
			av = "D";
			Debug.Log(" The character's choice is : " + av);
			tribe = true;
			unitary = false;
			alliance = false;
			guilde = false;
			horde = false;
		}
		if(GUI.Button(new Rect(530, 430, 80, 40), "Horde", guiStyleButtons)){
			av = "E";
			Debug.Log(" The character's choice is : " + av);
			horde = true;
			unitary = false;
			alliance = false;
			guilde = false;
			tribe = false;
		}

		// Only the button goes back; Enter belongs to the Register condition below.
		if(GUI.Button(new Rect(110, 520, 80, 40), "Back", guiStyleButtons)){
			smartFoxClient.Logout();
			Application.LoadLevel("login");
		}

		// Pressing Enter in the window counts the same as clicking Register.
		if(GUI.Button(new Rect(310, 520, 80, 40), "Register", guiStyleButtons) || (Event.current.type == EventType.KeyDown && Event.current.character == '\n')){
			if(username == string.Empty || password == string.Empty || av == string.Empty || avG == string.Empty){
				regProb = true;
			} else {
				regProb = false;
				regWell = true;
				// One request at a time: regist is cleared again only when the name is refused.
				if(!regist){
					AddLoginDataToDB(username, password, av, avG);
					regist = true;
				}
			}
		}

		if(regProb){
			GUI.Label(new Rect(10, 230, 200, 200), "Some fields are empty, please complete!");
		}
		if(regWell && !wrongUsr && forward){
			GUI.Label(new Rect(10, 230, 200, 200), "You are successfully registred, Thank You !");
		}
		if(wrongUsr){
			GUI.Label(new Rect(10, 170, 200, 200), "This User Name already exists! Please choose a different one!");
		}

		if(male && unitary){
			GUI.Box(new Rect(170, 150, 360, 280), string.Empty, guiStyleAvatarMA);
		}
		if(male && alliance){
			GUI.Box(new Rect(170, 150, 360, 280), string.Empty, guiStyleAvatarMB);
		}
		if(male && guilde){
			GUI.Box(new Rect(170, 150, 360, 280), string.Empty, guiStyleAvatarMC);
		}
		if(male && tribe){
			GUI.Box(new Rect(170, 150, 360, 280), string.Empty, guiStyleAvatarMD);
		}
		if(male && horde){
			GUI.Box(new Rect(170, 150, 360, 280), string.Empty, guiStyleAvatarME);
		}
		if(female && unitary){
			GUI.Box(new Rect(170, 150, 360, 280), string.Empty, guiStyleAvatarFA);
		}
		if(female && alliance){
			GUI.Box(new Rect(170, 150, 360, 280), string.Empty, guiStyleAvatarFB);
		}
		if(female && guilde){
			GUI.Box(new Rect(170, 150, 360, 280), string.Empty, guiStyleAvatarFC);
		}
		if(female && tribe){
			GUI.Box(new Rect(170, 150, 360, 280), string.Empty, guiStyleAvatarFD);
		}
		if(female && horde){
			GUI.Box(new Rect(170, 150, 360, 280), string.Empty, guiStyleAvatarFE);
		}
	}

	/// <summary>
	/// Sends the five fields as a Hashtable under the keys the server reads, with levelCode under
	/// "leCo", encoded as JSON.
	/// </summary>
	public void AddLoginDataToDB(string username, string password, string av, string avG){
		Hashtable loginData = new Hashtable();
		loginData.Add("username", username);
		loginData.Add("password", password);
		loginData.Add("av", av);
		loginData.Add("avG", avG);
		loginData.Add("leCo", levelCode);
		smartFoxClient.SendXtMessage(extensionName, "nwLg", loginData, "json");
	}

	public void OnDebugMessage(string message){
	}

	private void OnLogOut(){
		Debug.Log("Logged out Successfully");
		UnsubscribeEvents();
		// After a name refusal no scene is loaded here; the Back button loads the login scene
		// itself after its own Logout.
		if(!wrongUsr){
			Application.LoadLevel("login");
		}
	}

	public void OnExtensionResponse(object data, string type){
		// Only string replies are handled. The text is split on '%' and the first field picks the
		// case, so "WrgUsr%..." gives "WrgUsr"; any other first field is ignored.
		if(type == "str"){
			string response = (string)data;
			string[] parts = response.Split('%');
			switch(parts[0]){
				case "GdUsr":
					print(" the UserName is free! You can proceed further!");
					wrongUsr = false;
					// The coroutine sets forward after one second, which is when the success label
					// appears; its logout a second later then returns to login through OnLogOut.
					StartCoroutine(GiveSomeDelay(1f));
					break;
				case "WrgUsr":
					print(" the UserName already exists! Please choose a different one!");
					wrongUsr = true;
					regist = false;
					StartCoroutine(GiveSomeDelay(1f));
					break;
			}
		}
	}

	/// <summary>
	/// When the name was refused, only forward is set and no logout follows, so the user stays on
	/// this screen with regist cleared for another attempt.
	/// </summary>
	private IEnumerator GiveSomeDelay(float waitTime){
		yield return new WaitForSeconds(waitTime);
		forward = true;
		if(!wrongUsr){
			yield return new WaitForSeconds(waitTime);
			smartFoxClient.Logout();
		}
	}

	/// <summary>
	/// The events are static, so a screen left before the logout reply takes its handlers along.
	/// </summary>
	void OnDestroy(){
		UnsubscribeEvents();
	}
}
