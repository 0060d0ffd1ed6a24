// A plain stand-in of the game server the SmartFox client talks to. It keeps one zone: users (ids
// given at login: 1, 2, 3...), rooms (created when first joined) and the users in each room. It
// answers login (again on a connection still in no room, as after logKO), logout, the room list
// and joins, relays public messages and objects to the other users of a room, and prints and
// records every request. The game's extensions (MSY, LSY, ASY, TSY, PSY, RSY, OSY, SSY, NSY) are
// not rebuilt: their requests are only printed and recorded, and the operator (console or tests,
// through this API) sends their answers.
// Wire format: one JSON object per line, UTF-8, both ways (see SmartFoxClientAPI/SmartFoxClient.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace SmartFoxServer
{
    /// <summary>One request a client sent, as recorded and printed.</summary>
    public sealed class Request
    {
        /// <summary>The sender's user id, -1 if not logged in (for "login": the id it got, if any).</summary>
        public int UserId;
        public string UserName;
        /// <summary>"login", "logout", "roomList", "join", "pubMsg", "object" or "xt".</summary>
        public string Kind;
        public string Ext;
        public string Cmd;
        /// <summary>For "xt": "str", "json" or "xml".</summary>
        public string Type;
        /// <summary>For "xt" "str": the parameters as strings, in order (empty otherwise).</summary>
        public List<string> Params = new List<string>();
        /// <summary>"xt" "json"/"xml" fields, the object's fields, or for "login" zone and pass
        /// (empty otherwise). Values: string, int, long, double, bool, null, nested
        /// Dictionary&lt;string, object&gt;, List&lt;object&gt;.</summary>
        public Dictionary<string, object> Data = new Dictionary<string, object>();
        /// <summary>The login name, the room name or the public message.</summary>
        public string Text;

        internal int Connection;
        internal string Note;

        /// <summary>The printed line, e.g. "[user 1 alice] xt ASY loDa str [1, alice]".</summary>
        public override string ToString()
        {
            string who = UserId > 0 ? "[user " + UserId + " " + UserName + "]" : "[conn " + Connection + "]";
            string what;
            switch (Kind)
            {
                case "login": what = "login " + Text + " zone=" + Server.Format(Data.GetValueOrDefault("zone")); break;
                case "join": case "pubMsg": what = Kind + " " + Text; break;
                case "object": what = "object " + Server.Format(Data); break;
                case "xt": what = "xt " + Ext + " " + Cmd + " " + Type + " " + (Type == "str" ? "[" + string.Join(", ", Params) + "]" : Server.Format(Data)); break;
                default: what = Kind; break;
            }
            return who + " " + what + (Note == null ? string.Empty : "  (" + Note + ")");
        }
    }

    public sealed class Server : IDisposable
    {
        private sealed class Conn
        {
            public int Number;
            public TcpClient Tcp;
            public StreamWriter Writer;
            public readonly object WriteLock = new object();
            public Member User;
        }

        private sealed class Member
        {
            public int Id;
            public string Name;
            public Conn Conn;
            public Place Room;
        }

        private sealed class Place
        {
            public int Id;
            public string Name;
            public readonly List<Member> Users = new List<Member>();
        }

        private readonly TcpListener listener;
        private readonly object gate = new object();
        private readonly List<Request> requests = new List<Request>();
        private readonly List<Conn> conns = new List<Conn>();
        private readonly Dictionary<int, Member> users = new Dictionary<int, Member>();
        private readonly List<Place> rooms = new List<Place>();
        private int nextUserId = 1, nextRoomId = 1, nextConn = 1;
        private Thread acceptThread;
        private volatile bool stopped;

        /// <summary>Binds 127.0.0.1:port at once (0 = a free port, then read Port).</summary>
        public Server(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public int Port { get; }

        /// <summary>Starts accepting clients on 127.0.0.1:Port.</summary>
        public void Start()
        {
            lock (gate)
            {
                if (acceptThread != null || stopped) return;
                acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "SmartFoxServer accept" };
                acceptThread.Start();
            }
        }

        /// <summary>Stops listening and closes every client.</summary>
        public void Dispose()
        {
            List<Conn> all;
            lock (gate)
            {
                if (stopped) return;
                stopped = true;
                all = conns.ToList();
            }
            listener.Stop();
            foreach (Conn c in all) c.Tcp.Close();
        }

        /// <summary>Every request so far, in order (a snapshot).</summary>
        public IReadOnlyList<Request> Requests { get { lock (gate) return requests.ToArray(); } }

        /// <summary>The first request so far, or arriving within timeoutMs, that matches; else null.</summary>
        public Request WaitFor(Func<Request, bool> match, int timeoutMs = 5000)
        {
            long deadline = Environment.TickCount64 + timeoutMs;
            int seen = 0;
            lock (gate)
            {
                while (true)
                {
                    for (; seen < requests.Count; seen++)
                        if (match(requests[seen])) return requests[seen];
                    long left = deadline - Environment.TickCount64;
                    if (left <= 0) return null;
                    Monitor.Wait(gate, (int)Math.Min(left, int.MaxValue));
                }
            }
        }

        public Request WaitForXt(string ext, string cmd, int timeoutMs = 5000)
        {
            return WaitFor(r => r.Kind == "xt" && r.Ext == ext && r.Cmd == cmd, timeoutMs);
        }

        /// <summary>The id of the logged-in user of that name, -1 if none.</summary>
        public int UserId(string name)
        {
            lock (gate)
            {
                Member u = users.Values.FirstOrDefault(m => m.Name == name);
                return u == null ? -1 : u.Id;
            }
        }

        /// <summary>onExtensionResponse(text, "str") to that user; ArgumentException if not logged in.</summary>
        public void SendStr(int userId, string text)
        {
            lock (gate) Answer(Find(userId), "str", w => w.WriteStringValue(text), text);
        }

        /// <summary>onExtensionResponse(SFSObject, "xml") to that user; nested dictionaries become nested
        /// SFSObjects. ArgumentException if the user is not logged in.</summary>
        public void SendXml(int userId, IDictionary<string, object> obj)
        {
            lock (gate) Answer(Find(userId), "xml", w => SmartFoxClientAPI.Data.Wire.WriteValue(w, obj ?? new Dictionary<string, object>()), Format(obj));
        }

        /// <summary>onExtensionResponse(text, "str") to every user in that room (none if no such room).</summary>
        public void SendStrToRoom(string roomName, string text)
        {
            lock (gate)
            {
                Place room = rooms.FirstOrDefault(r => r.Name == roomName);
                if (room == null) { Console.WriteLine("-> room " + roomName + ": no such room, str " + text + " not sent"); return; }
                foreach (Member u in room.Users.ToList()) Answer(u, "str", w => w.WriteStringValue(text), text);
            }
        }

        // ---- for the console ----

        internal int Resolve(string idOrName)
        {
            lock (gate)
            {
                if (int.TryParse(idOrName, out int id) && users.ContainsKey(id)) return id;
                return UserId(idOrName);
            }
        }

        internal string DescribeUsers()
        {
            lock (gate)
            {
                if (users.Count == 0) return "no user logged in";
                return string.Join(Environment.NewLine, users.Values.OrderBy(u => u.Id).Select(u =>
                    "user " + u.Id + " " + u.Name + (u.Room == null ? " (no room)" : " in " + u.Room.Name + " (room " + u.Room.Id + ")")));
            }
        }

        internal string DescribeRooms()
        {
            lock (gate)
            {
                if (rooms.Count == 0) return "no room yet";
                return string.Join(Environment.NewLine, rooms.Select(r =>
                    "room " + r.Id + " " + r.Name + ": " + (r.Users.Count == 0 ? "empty" : string.Join(", ", r.Users.Select(u => u.Id + " " + u.Name)))));
            }
        }

        // ---- connections ----

        private void AcceptLoop()
        {
            while (!stopped)
            {
                TcpClient t;
                try { t = listener.AcceptTcpClient(); }
                catch (Exception) { break; }
                t.NoDelay = true;
                Conn c = new Conn { Tcp = t, Writer = new StreamWriter(t.GetStream(), new UTF8Encoding(false)) { NewLine = "\n" } };
                lock (gate)
                {
                    if (stopped) { t.Close(); break; }
                    c.Number = nextConn++;
                    conns.Add(c);
                    Console.WriteLine("[conn " + c.Number + "] connected");
                }
                new Thread(() => ReadLoop(c)) { IsBackground = true, Name = "SmartFoxServer conn " + c.Number }.Start();
            }
        }

        private void ReadLoop(Conn c)
        {
            try
            {
                StreamReader reader = new StreamReader(c.Tcp.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length == 0) continue;
                    try { Handle(c, line); }
                    catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException)
                    {
                        lock (gate) Console.WriteLine("[conn " + c.Number + "] bad request (" + e.Message + "): " + line);
                    }
                }
            }
            catch (Exception) { } // closed
            c.Tcp.Close();
            lock (gate)
            {
                conns.Remove(c);
                Member u = c.User;
                if (u != null)
                {
                    LeaveRoom(u);
                    users.Remove(u.Id);
                    c.User = null;
                }
                if (!stopped) Console.WriteLine((u == null ? "[conn " + c.Number + "]" : "[user " + u.Id + " " + u.Name + "]") + " disconnected");
            }
        }

        private void Handle(Conn c, string line)
        {
            using JsonDocument doc = JsonDocument.Parse(line);
            JsonElement m = doc.RootElement;
            Request r = new Request { Kind = m.GetProperty("t").GetString(), Connection = c.Number };
            lock (gate)
            {
                Member me = c.User;
                r.UserId = me == null ? -1 : me.Id;
                r.UserName = me?.Name;
                if (me == null && r.Kind != "login" && r.Kind != "roomList") r.Note = "not logged in";
                switch (r.Kind)
                {
                    case "login": Login(c, r, m); break;
                    case "logout":
                        if (me == null) break;
                        LeaveRoom(me);
                        users.Remove(me.Id);
                        c.User = null;
                        Send(c, Msg(w => w.WriteString("t", "logout")));
                        break;
                    case "roomList":
                        Send(c, Msg(w =>
                        {
                            w.WriteString("t", "roomList");
                            w.WriteStartArray("rooms");
                            foreach (Place p in rooms) WriteRoom(w, p);
                            w.WriteEndArray();
                        }));
                        break;
                    case "join":
                        r.Text = m.GetProperty("room").GetString();
                        if (me != null) Join(me, r);
                        break;
                    case "pubMsg":
                        r.Text = m.GetProperty("text").GetString();
                        if (me == null) break;
                        if (me.Room == null) { r.Note = "in no room, not relayed"; break; }
                        string pub = Msg(w =>
                        {
                            w.WriteString("t", "pubMsg"); w.WriteString("text", r.Text);
                            w.WritePropertyName("user"); WriteUser(w, me); w.WriteNumber("roomId", me.Room.Id);
                        });
                        // The sender is skipped here, so it never gets its own public message
                        // back; SmartFoxServer also delivers a public message to the user who sent
                        // it.
                        foreach (Member o in me.Room.Users) if (o != me) Send(o.Conn, pub);
                        break;
                    case "object":
                        JsonElement obj = m.GetProperty("obj");
                        r.Data = ToDictionary(obj);
                        if (me == null) break;
                        if (me.Room == null) { r.Note = "in no room, not relayed"; break; }
                        string om = Msg(w =>
                        {
                            w.WriteString("t", "object"); w.WritePropertyName("obj"); obj.WriteTo(w);
                            w.WritePropertyName("user"); WriteUser(w, me);
                        });
                        foreach (Member o in me.Room.Users) if (o != me) Send(o.Conn, om);
                        break;
                    case "xt":
                        r.Ext = m.GetProperty("ext").GetString();
                        r.Cmd = m.GetProperty("cmd").GetString();
                        r.Type = m.GetProperty("type").GetString();
                        JsonElement ps = m.GetProperty("params");
                        if (ps.ValueKind == JsonValueKind.Array) r.Params = ps.EnumerateArray().Select(p => p.ValueKind == JsonValueKind.String ? p.GetString() : p.GetRawText()).ToList();
                        else r.Data = ToDictionary(ps);
                        break;
                    default:
                        r.Note = "unknown request";
                        break;
                }
                requests.Add(r);
                Console.WriteLine(r.ToString());
                Monitor.PulseAll(gate);
            }
        }

        private void Login(Conn c, Request r, JsonElement m)
        {
            string name = m.GetProperty("name").GetString() ?? string.Empty;
            r.Text = name;
            r.Data["zone"] = m.TryGetProperty("zone", out JsonElement z) ? z.GetString() : null;
            r.Data["pass"] = m.TryGetProperty("pass", out JsonElement p) ? p.GetString() : null;
            string error = null;
            // A login still in no room (the game's server may have answered logKO) is replaced.
            if (c.User != null && c.User.Room == null) { users.Remove(c.User.Id); c.User = null; }
            if (c.User != null) error = "Already logged in as " + c.User.Name;
            else if (name.Length == 0) error = "Empty user name";
            else if (users.Values.Any(u => u.Name == name)) error = "User name " + name + " is already logged in";
            if (error != null)
            {
                r.Note = "refused: " + error;
                Send(c, Msg(w => { w.WriteString("t", "login"); w.WriteBoolean("ok", false); w.WriteString("name", name); w.WriteString("error", error); }));
                return;
            }
            Member me = new Member { Id = nextUserId++, Name = name, Conn = c };
            users[me.Id] = me;
            c.User = me;
            r.UserId = me.Id;
            r.UserName = name;
            Send(c, Msg(w => { w.WriteString("t", "login"); w.WriteBoolean("ok", true); w.WriteString("name", name); w.WriteNumber("id", me.Id); }));
        }

        private void Join(Member me, Request r)
        {
            if (string.IsNullOrEmpty(r.Text)) { r.Note = "no room name"; return; }
            if (me.Room != null && me.Room.Name == r.Text) { r.Note = "already in that room"; return; }
            LeaveRoom(me);
            Place room = rooms.FirstOrDefault(p => p.Name == r.Text);
            if (room == null)
            {
                room = new Place { Id = nextRoomId++, Name = r.Text };
                rooms.Add(room);
                r.Note = "room " + room.Id + " created";
            }
            room.Users.Add(me);
            me.Room = room;
            Send(me.Conn, Msg(w => { w.WriteString("t", "join"); w.WritePropertyName("room"); WriteRoom(w, room); }));
            string enter = Msg(w => { w.WriteString("t", "userEnter"); w.WriteNumber("roomId", room.Id); w.WritePropertyName("user"); WriteUser(w, me); });
            foreach (Member o in room.Users) if (o != me) Send(o.Conn, enter);
        }

        /// <summary>Takes the user out of its room and tells the others there.</summary>
        private void LeaveRoom(Member me)
        {
            Place room = me.Room;
            if (room == null) return;
            room.Users.Remove(me);
            me.Room = null;
            string leave = Msg(w => { w.WriteString("t", "userLeave"); w.WriteNumber("roomId", room.Id); w.WritePropertyName("user"); WriteUser(w, me); });
            foreach (Member o in room.Users) Send(o.Conn, leave);
        }

        private Member Find(int userId)
        {
            if (!users.TryGetValue(userId, out Member u)) throw new ArgumentException("No user " + userId + " is logged in", nameof(userId));
            return u;
        }

        private void Answer(Member u, string type, Action<Utf8JsonWriter> data, string shown)
        {
            Send(u.Conn, Msg(w => { w.WriteString("t", "xt"); w.WriteString("type", type); w.WritePropertyName("data"); data(w); }));
            Console.WriteLine("-> [user " + u.Id + " " + u.Name + "] " + type + " " + shown);
        }

        private static void Send(Conn c, string line)
        {
            lock (c.WriteLock)
            {
                try { c.Writer.WriteLine(line); c.Writer.Flush(); }
                catch (Exception) { c.Tcp.Close(); }
            }
        }

        // ---- JSON ----

        private static string Msg(Action<Utf8JsonWriter> body)
        {
            MemoryStream ms = new MemoryStream();
            using (Utf8JsonWriter w = new Utf8JsonWriter(ms)) { w.WriteStartObject(); body(w); w.WriteEndObject(); }
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        private static void WriteUser(Utf8JsonWriter w, Member u)
        {
            w.WriteStartObject(); w.WriteNumber("id", u.Id); w.WriteString("name", u.Name); w.WriteEndObject();
        }

        private static void WriteRoom(Utf8JsonWriter w, Place p)
        {
            // Every room is reported as not private, with "priv" fixed to false; SmartFoxServer
            // rooms can be private, password-protected ones.
            w.WriteStartObject(); w.WriteNumber("id", p.Id); w.WriteString("name", p.Name); w.WriteBoolean("priv", false); w.WriteEndObject();
        }

        private static Dictionary<string, object> ToDictionary(JsonElement e)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            if (e.ValueKind == JsonValueKind.Object)
                foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = ToValue(p.Value);
            return d;
        }

        /// <summary>Objects and arrays as plain dictionaries and lists; other values as the client reads them.</summary>
        private static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return ToDictionary(e);
                case JsonValueKind.Array: return e.EnumerateArray().Select(ToValue).ToList();
                default: return SmartFoxClientAPI.Data.Wire.ReadValue(e);
            }
        }

        /// <summary>A value as printed: {k=v, ...}, [a, b], numbers in invariant culture.</summary>
        internal static string Format(object v)
        {
            switch (v)
            {
                case null: return "null";
                case string s: return s;
                case IDictionary<string, object> d: return "{" + string.Join(", ", d.Select(kv => kv.Key + "=" + Format(kv.Value))) + "}";
                case IDictionary d: return "{" + string.Join(", ", d.Cast<DictionaryEntry>().Select(e => e.Key + "=" + Format(e.Value))) + "}";
                case IEnumerable list: return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return v.ToString();
            }
        }
    }
}
