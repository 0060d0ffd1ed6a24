// Shared helpers of the tests: an empty world, the server stand-in in-process, a logged-in client
// and a second player speaking the server stand-in's protocol.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using SmartFoxClientAPI;
using SmartFoxServer;
using UnityEngine;

static class Kit
{
	// An empty world: no objects, time 0, no input, no client, no event handlers, switches off.
	public static void ResetWorld()
	{
		Host.Reset();
		foreach (FieldInfo f in typeof(SFSEvent).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		SmartFox.Connection = null;
		foreach (FieldInfo f in typeof(StaticSwitches).GetFields(BindingFlags.Static | BindingFlags.Public))
			f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
	}

	// Whether one of the client's static events still holds a handler of target.
	public static bool Subscribed(object target)
	{
		foreach (FieldInfo f in typeof(SFSEvent).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			if (f.GetValue(null) is Delegate d && Array.Exists(d.GetInvocationList(), h => h.Target == target)) return true;
		return false;
	}

	public static GameObject Obj(string name, string tag = null, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	// Runs frames until cond holds, letting the network threads work in between; false on timeout.
	public static bool FramesUntil(Func<bool> cond, int timeoutMs = 5000)
	{
		DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
		while (DateTime.UtcNow < end)
		{
			Host.Frame();
			if (cond()) return true;
			Thread.Sleep(2);
		}
		return false;
	}

	public static Server StartServer()
	{
		Server server = new Server(0);
		server.Start();
		return server;
	}

	// A client in queue mode, connected and logged in as name, stored as the shared connection.
	public static SmartFoxClient LoggedIn(Server server, string name)
	{
		SmartFoxClient client = new SmartFoxClient(false);
		client.runInQueueMode = true;
		client.Connect("127.0.0.1", server.Port);
		Until(client.IsConnected);
		client.Login("Synthetic_MS", name, "pw");
		Until(() => server.UserId(name) > 0);
		client.ProcessEventQueue();
		client.myUserId = server.UserId(name);
		client.myUserName = name;
		SmartFox.Connection = client;
		return client;
	}

	public static void Until(Func<bool> cond, int timeoutMs = 5000)
	{
		DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
		while (!cond())
		{
			if (DateTime.UtcNow > end) throw new TimeoutException("condition not met");
			Thread.Sleep(2);
		}
	}
}

// A second player, speaking the server stand-in's line protocol directly: the client library's
// events are static, so a second SmartFoxClient in this process would reach the game's handlers.
sealed class Peer : IDisposable
{
	readonly TcpClient tcp;
	readonly StreamWriter writer;
	readonly List<JsonElement> received = new List<JsonElement>();
	public int Id;

	public Peer(Server server, string name, string room)
	{
		tcp = new TcpClient("127.0.0.1", server.Port);
		writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true };
		StreamReader reader = new StreamReader(tcp.GetStream());
		new Thread(() =>
		{
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
					lock (received) received.Add(JsonDocument.Parse(line).RootElement.Clone());
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException) { } // closed by Dispose
		}) { IsBackground = true }.Start();
		Send(new { t = "login", zone = "Synthetic_MS", name = name, pass = "pw" });
		Kit.Until(() => server.UserId(name) > 0);
		Id = server.UserId(name);
		if (room != null) Join(room);
	}

	public void Join(string room) { Send(new { t = "join", room = room }); }
	public void Say(string text) { Send(new { t = "pubMsg", text = text }); }
	public void SendObject(object obj) { Send(new { t = "object", obj = obj }); }

	public void Send(object message) { writer.WriteLine(JsonSerializer.Serialize(message)); }

	// The first message of kind t matching match, waiting for it.
	public JsonElement WaitFor(string t, Func<JsonElement, bool> match = null)
	{
		JsonElement found = default;
		Kit.Until(() =>
		{
			lock (received)
				foreach (JsonElement m in received)
					if (m.GetProperty("t").GetString() == t && (match == null || match(m))) { found = m; return true; }
			return false;
		});
		return found;
	}

	public void Dispose() { tcp.Close(); }
}
