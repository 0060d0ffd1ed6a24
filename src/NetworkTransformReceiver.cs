using UnityEngine;
using System.Collections.Generic;
using SmartFoxClientAPI.Data;

/// <summary>
/// On a remote avatar: queues the transforms received from its player and moves the avatar through
/// them in order, one a frame. emptyQueue drops what is queued.
/// </summary>
public class NetworkTransformReceiver : MonoBehaviour
{
	public bool emptyQueue = false;
	private Queue<SFSObject> queue = new Queue<SFSObject>();

	public void ReceiveTransform(SFSObject data)
	{
		queue.Enqueue(data);
	}

	void Update()
	{
		if (emptyQueue)
		{
			queue.Clear();
			emptyQueue = false;
		}
		if (queue.Count > 0)
		{
			SFSObject data = queue.Dequeue();
			transform.position = new Vector3(Number(data, "x"), Number(data, "y"), Number(data, "z"));
			transform.rotation = new Quaternion(Number(data, "rx"), Number(data, "ry"), Number(data, "rz"), Number(data, "rw"));
		}
	}

	static float Number(SFSObject data, string key)
	{
		return System.Convert.ToSingle(data.GetNumber(key));
	}
}
