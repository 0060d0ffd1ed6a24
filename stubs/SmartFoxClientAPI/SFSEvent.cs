// A small working replacement of the SmartFox client library (SmartFoxClientAPI), written from
// the game's own calls: only the members the scripts use. The events are static, as the scripts
// subscribe to them on the class; a client raises them from ProcessEventQueue in queue mode,
// otherwise on its reading thread as messages arrive.
using System.Collections;
using SmartFoxClientAPI.Data;

namespace SmartFoxClientAPI
{
    public static class SFSEvent
    {
        public delegate void OnConnectionDelegate(bool success, string error);
        public delegate void OnConnectionLostDelegate();
        public delegate void OnLoginDelegate(bool success, string name, string error);
        public delegate void OnLogoutDelegate();
        public delegate void OnRoomListUpdateDelegate(Hashtable roomList);
        public delegate void OnJoinRoomDelegate(Room room);
        public delegate void OnUserEnterRoomDelegate(int roomId, User user);
        public delegate void OnUserLeaveRoomDelegate(int roomId, int userId, string userName);
        public delegate void OnExtensionResponseDelegate(object data, string type);
        public delegate void OnDebugMessageDelegate(string message);
        public delegate void OnPublicMessageDelegate(string message, User sender, int roomId);
        public delegate void OnObjectReceivedDelegate(SFSObject obj, User sender);

        /// <summary>Connect's outcome: (true, "") or (false, the error message).</summary>
        public static event OnConnectionDelegate onConnection;
        /// <summary>The connection closed (by the server, the network or Disconnect).</summary>
        public static event OnConnectionLostDelegate onConnectionLost;
        /// <summary>Login's outcome: (true, name, "") or (false, name, error).</summary>
        public static event OnLoginDelegate onLogin;
        public static event OnLogoutDelegate onLogout;
        /// <summary>Every room of the zone, as Room values keyed by their int id.</summary>
        public static event OnRoomListUpdateDelegate onRoomListUpdate;
        public static event OnJoinRoomDelegate onJoinRoom;
        public static event OnUserEnterRoomDelegate onUserEnterRoom;
        public static event OnUserLeaveRoomDelegate onUserLeaveRoom;
        /// <summary>data is a string for type "str", an SFSObject for type "xml".</summary>
        public static event OnExtensionResponseDelegate onExtensionResponse;
        public static event OnDebugMessageDelegate onDebugMessage;
        /// <summary>A public message of another user of the room.</summary>
        public static event OnPublicMessageDelegate onPublicMessage;
        /// <summary>An object sent with SendObject by another user of the room.</summary>
        public static event OnObjectReceivedDelegate onObjectReceived;

        internal static void Connection(bool success, string error) { onConnection?.Invoke(success, error); }
        internal static void ConnectionLost() { onConnectionLost?.Invoke(); }
        internal static void Login(bool success, string name, string error) { onLogin?.Invoke(success, name, error); }
        internal static void Logout() { onLogout?.Invoke(); }
        internal static void RoomListUpdate(Hashtable rooms) { onRoomListUpdate?.Invoke(rooms); }
        internal static void JoinRoom(Room room) { onJoinRoom?.Invoke(room); }
        internal static void UserEnterRoom(int roomId, User user) { onUserEnterRoom?.Invoke(roomId, user); }
        internal static void UserLeaveRoom(int roomId, int userId, string name) { onUserLeaveRoom?.Invoke(roomId, userId, name); }
        internal static void ExtensionResponse(object data, string type) { onExtensionResponse?.Invoke(data, type); }
        internal static void DebugMessage(string message) { onDebugMessage?.Invoke(message); }
        internal static void PublicMessage(string message, User sender, int roomId) { onPublicMessage?.Invoke(message, sender, roomId); }
        internal static void ObjectReceived(SFSObject obj, User sender) { onObjectReceived?.Invoke(obj, sender); }
    }
}
