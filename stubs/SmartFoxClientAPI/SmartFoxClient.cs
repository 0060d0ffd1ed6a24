// A small working replacement of the SmartFox client library (SmartFoxClientAPI), written from
// the game's own calls: only the members the scripts use. It talks to the plain server stand-in
// (stubs/SmartFoxServer) over TCP, one JSON object per line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using SmartFoxClientAPI.Data;

namespace SmartFoxClientAPI
{
    public class SmartFoxClient
    {
        /// <summary>How long Connect waits for an address that does not answer.</summary>
        private const int ConnectTimeoutMs = 5000;

        /// <summary>When set, events wait in a queue until ProcessEventQueue delivers them;
        /// otherwise they are raised on the reading thread as they arrive.</summary>
        public bool runInQueueMode;
        /// <summary>Set by a successful login; the game also sets it from its extension's reply.</summary>
        public int myUserId = -1;
        public string myUserName = string.Empty;

        private readonly bool debug;
        private readonly Queue<Action> queue = new Queue<Action>();
        private readonly object sendLock = new object();
        private TcpClient tcp;
        private StreamWriter writer;
        private volatile bool connected;
        private volatile bool connecting;
        private Room activeRoom;

        /// <param name="debug">When true, every line sent and received is also raised as onDebugMessage.</param>
        public SmartFoxClient(bool debug = false) { this.debug = debug; }

        public string GetVersion() { return "1.0 (stand-in)"; }

        public bool IsConnected() { return connected; }

        /// <summary>The room joined last, or null.</summary>
        public Room GetActiveRoom() { return activeRoom; }

        /// <summary>
        /// Connects in the background to ip:port; raises onConnection(true, "") once connected, or
        /// onConnection(false, message) if the address refuses, cannot be reached or times out.
        /// </summary>
        public void Connect(string ip, int port)
        {
            if (connected || connecting) { Debug("Connect ignored: already connected"); return; }
            connecting = true;
            Thread t = new Thread(() => Run(ip, port)) { IsBackground = true, Name = "SmartFoxClient " + ip + ":" + port };
            t.Start();
        }

        /// <summary>Closes the connection; onConnectionLost follows.</summary>
        public void Disconnect()
        {
            TcpClient c = tcp;
            if (c != null) c.Close();
        }

        public void Login(string zone, string name, string pass)
        {
            Send(w => { w.WriteString("t", "login"); w.WriteString("zone", zone); w.WriteString("name", name); w.WriteString("pass", pass); });
        }

        public void Logout() { Send(w => w.WriteString("t", "logout")); }

        public void GetRoomList() { Send(w => w.WriteString("t", "roomList")); }

        public void JoinRoom(string roomName)
        {
            Send(w => { w.WriteString("t", "join"); w.WriteString("room", roomName); });
        }

        /// <summary>A chat line to the other users of the room.</summary>
        public void SendPublicMessage(string message)
        {
            Send(w => { w.WriteString("t", "pubMsg"); w.WriteString("text", message); });
        }

        /// <summary>An object to the other users of the room (onObjectReceived).</summary>
        public void SendObject(SFSObject obj)
        {
            Send(w => { w.WriteString("t", "object"); w.WritePropertyName("obj"); (obj ?? new SFSObject()).Write(w); });
        }

        /// <summary>
        /// A request to a server extension. type "str": parameters is a list (ArrayList) sent as
        /// strings, in order; "json" and "xml": parameters is a dictionary (Hashtable) or an SFSObject.
        /// </summary>
        public void SendXtMessage(string extensionName, string cmd, object parameters, string type)
        {
            Send(w =>
            {
                w.WriteString("t", "xt"); w.WriteString("ext", extensionName); w.WriteString("cmd", cmd); w.WriteString("type", type);
                w.WritePropertyName("params");
                if (type == "str")
                {
                    w.WriteStartArray();
                    if (parameters is IEnumerable list && !(parameters is string))
                        foreach (object p in list) w.WriteStringValue(p is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : p?.ToString() ?? string.Empty);
                    else if (parameters != null) w.WriteStringValue(parameters.ToString());
                    w.WriteEndArray();
                }
                else if (parameters is IDictionary || parameters is SFSObject) Wire.WriteValue(w, parameters);
                else { w.WriteStartObject(); w.WriteEndObject(); }
            });
        }

        /// <summary>Raises, on the calling thread, every event queued so far (queue mode).</summary>
        public void ProcessEventQueue()
        {
            while (true)
            {
                Action a;
                lock (queue)
                {
                    if (queue.Count == 0) return;
                    a = queue.Dequeue();
                }
                a(); // a handler's exception reaches the caller; the rest stays queued
            }
        }

        // ---- inside ----

        private void Post(Action a)
        {
            if (runInQueueMode)
            {
                lock (queue) queue.Enqueue(a);
                return;
            }
            try { a(); }
            catch (Exception e) { Console.Error.WriteLine("SmartFoxClient: an event handler threw: " + e); }
        }

        private void Debug(string message)
        {
            if (debug) Post(() => SFSEvent.DebugMessage(message));
        }

        private void Run(string ip, int port)
        {
            TcpClient c = new TcpClient();
            try
            {
                using (CancellationTokenSource cts = new CancellationTokenSource(ConnectTimeoutMs))
                    c.ConnectAsync(ip, port, cts.Token).AsTask().GetAwaiter().GetResult();
                c.NoDelay = true;
            }
            catch (Exception e)
            {
                c.Dispose();
                string error = e is OperationCanceledException ? "Connection timed out" : e.Message;
                connecting = false;
                Post(() => SFSEvent.Connection(false, error));
                return;
            }
            NetworkStream stream = c.GetStream();
            writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n" };
            tcp = c;
            connected = true;
            connecting = false;
            Post(() => SFSEvent.Connection(true, string.Empty));
            try
            {
                StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Debug("[ Received ]: " + line);
                    try { Receive(line); }
                    catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException)
                    {
                        Debug("Bad message from the server: " + e.Message);
                    }
                }
            }
            catch (Exception) { } // closed by Disconnect, by the server or by the network
            connected = false;
            tcp = null;
            c.Close();
            Post(() => { activeRoom = null; SFSEvent.ConnectionLost(); });
        }

        private void Send(Action<Utf8JsonWriter> body)
        {
            if (!connected) { Debug("Not connected: request not sent"); return; }
            MemoryStream ms = new MemoryStream();
            using (Utf8JsonWriter w = new Utf8JsonWriter(ms))
            {
                w.WriteStartObject();
                body(w);
                w.WriteEndObject();
            }
            string line = Encoding.UTF8.GetString(ms.ToArray());
            Debug("[ Sending ]: " + line);
            try
            {
                lock (sendLock) { writer.WriteLine(line); writer.Flush(); }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                Disconnect();
            }
        }

        /// <summary>One message from the server, turned into its event (state changes go with it).</summary>
        private void Receive(string line)
        {
            using JsonDocument doc = JsonDocument.Parse(line);
            JsonElement m = doc.RootElement;
            switch (m.GetProperty("t").GetString())
            {
                case "login":
                {
                    bool ok = m.GetProperty("ok").GetBoolean();
                    string name = m.GetProperty("name").GetString();
                    int id = ok ? m.GetProperty("id").GetInt32() : -1;
                    string error = ok ? string.Empty : m.GetProperty("error").GetString();
                    Post(() =>
                    {
                        if (ok) { myUserId = id; myUserName = name; }
                        SFSEvent.Login(ok, name, error);
                    });
                    break;
                }
                case "logout":
                    Post(() => { activeRoom = null; SFSEvent.Logout(); });
                    break;
                case "roomList":
                {
                    Hashtable rooms = new Hashtable();
                    foreach (JsonElement r in m.GetProperty("rooms").EnumerateArray()) { Room room = Room.From(r); rooms[room.GetId()] = room; }
                    Post(() => SFSEvent.RoomListUpdate(rooms));
                    break;
                }
                case "join":
                {
                    Room room = Room.From(m.GetProperty("room"));
                    Post(() => { activeRoom = room; SFSEvent.JoinRoom(room); });
                    break;
                }
                case "userEnter":
                {
                    int roomId = m.GetProperty("roomId").GetInt32();
                    User user = User.From(m.GetProperty("user"));
                    Post(() => SFSEvent.UserEnterRoom(roomId, user));
                    break;
                }
                case "userLeave":
                {
                    int roomId = m.GetProperty("roomId").GetInt32();
                    User user = User.From(m.GetProperty("user"));
                    Post(() => SFSEvent.UserLeaveRoom(roomId, user.GetId(), user.GetName()));
                    break;
                }
                case "pubMsg":
                {
                    string text = m.GetProperty("text").GetString();
                    User user = User.From(m.GetProperty("user"));
                    int roomId = m.GetProperty("roomId").GetInt32();
                    Post(() => SFSEvent.PublicMessage(text, user, roomId));
                    break;
                }
                case "object":
                {
                    SFSObject obj = SFSObject.From(m.GetProperty("obj"));
                    User user = User.From(m.GetProperty("user"));
                    Post(() => SFSEvent.ObjectReceived(obj, user));
                    break;
                }
                case "xt":
                {
                    string type = m.GetProperty("type").GetString();
                    JsonElement d = m.GetProperty("data");
                    object data = d.ValueKind == JsonValueKind.String ? d.GetString() : SFSObject.From(d);
                    Post(() => SFSEvent.ExtensionResponse(data, type));
                    break;
                }
                default:
                    Debug("Unknown message from the server: " + line);
                    break;
            }
        }
    }
}
