using UnityEngine;
using SmartFoxClientAPI;
using SmartFoxClientAPI.Data;

/// <summary>
/// On the game scenes' object named and tagged "NetworkController". The shared client runs in queue
/// mode, so its events are delivered here every FixedUpdate; it also hands on what no other script
/// receives: other players' chat lines, their transforms and animation states.
/// </summary>
public class NetworkController : MonoBehaviour
{
	public static SmartFoxClient GetClient()
	{
		return SmartFox.Connection;
	}

	void Awake()
	{
		SFSEvent.onPublicMessage += OnPublicMessage;
		SFSEvent.onObjectReceived += OnObjectReceived;
		SFSEvent.onExtensionResponse += OnExtensionResponse;
	}

	void OnDestroy()
	{
		SFSEvent.onPublicMessage -= OnPublicMessage;
		SFSEvent.onObjectReceived -= OnObjectReceived;
		SFSEvent.onExtensionResponse -= OnExtensionResponse;
	}

	void FixedUpdate()
	{
		if (SmartFox.IsInitialized())
		{
			GetClient().ProcessEventQueue();
		}
	}

	// One's own line is listed by ChatController_02 as it is sent, in the same "name: text" form.
	void OnPublicMessage(string message, User sender, int roomId)
	{
		ChatController_02 chat = (ChatController_02)FindObjectOfType(typeof(ChatController_02));
		if (chat != null)
		{
			chat.SendMessage("AddChatMessage", sender.GetName() + ": " + message);
		}
	}

	// "f" asks the addressed player to send its transform; any other object is a player's transform.
	void OnObjectReceived(SFSObject data, User sender)
	{
		if (data.GetString("_cmd") == "f")
		{
			if (int.Parse(data.GetString("to_uid")) == GetClient().myUserId)
			{
				foreach (NetworkTransformSender localSender in FindObjectsOfType(typeof(NetworkTransformSender)))
				{
					localSender.ForceSendTransform();
				}
			}
			return;
		}
		GameObject remote = GameObject.Find("remote_" + sender.GetId());
		NetworkTransformReceiver receiver = remote != null ? remote.GetComponent<NetworkTransformReceiver>() : null;
		if (receiver != null)
		{
			receiver.ReceiveTransform(data);
		}
	}

	// The TSY reply "an%x%state%userId" carries another player's animation state (AnimationSynchronizer_02).
	void OnExtensionResponse(object data, string type)
	{
		if (type != "str") return;
		string[] strData = ((string)data).Split('%');
		if (strData[0] == "an" && strData.Length > 3)
		{
			GameObject remote = GameObject.Find("remote_" + strData[3]);
			if (remote != null)
			{
				remote.SendMessage("PlayAnimation", strData[2]);
			}
		}
	}
}
