using UnityEngine;
using SmartFoxClientAPI;
using SmartFoxClientAPI.Data;

/// <summary>
/// On the local avatar: once StartSending is received, sends the avatar's position and rotation to
/// the room whenever they change, and at once when another player asks for them.
/// </summary>
public class NetworkTransformSender : MonoBehaviour
{
	private bool sendMode = false;
	private NetworkTransform lastState;

	void StartSending()
	{
		lastState = new NetworkTransform(gameObject);
		sendMode = true;
		SendTransform();
	}

	void FixedUpdate()
	{
		if (sendMode && lastState.UpdateIfDifferent())
		{
			SendTransform();
		}
	}

	// A player who has just spawned this avatar asks for its transform (the "f" object).
	public void ForceSendTransform()
	{
		if (sendMode) SendTransform();
	}

	void SendTransform()
	{
		SFSObject data = new SFSObject();
		data.Put("_cmd", "t");
		data.Put("x", transform.position.x);
		data.Put("y", transform.position.y);
		data.Put("z", transform.position.z);
		data.Put("rx", transform.rotation.x);
		data.Put("ry", transform.rotation.y);
		data.Put("rz", transform.rotation.z);
		data.Put("rw", transform.rotation.w);
		NetworkController.GetClient().SendObject(data);
	}
}
