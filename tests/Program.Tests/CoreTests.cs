using System.Linq;
using SmartFoxServer;
using UnityEngine;
using Xunit;

public class CoreTests
{
	public CoreTests() { Kit.ResetWorld(); }

	// The game scene as the prefabs hold it: the NetworkController object (with the spawn
	// controller beside it), the local player tagged Player and, under an inactive parent, the
	// avatar prefab allianceF, used for both the local (DB_DefineLocalPlayer_02) and remote avatars.
	static GameObject Scene(out DB_PlayerSpawnController_02 spawn)
	{
		GameObject prefabs = Kit.Obj("prefabs");
		prefabs.SetActive(false);
		GameObject allianceF = Kit.Obj("allianceF", null, prefabs.transform);
		allianceF.AddComponent<Animation>();
		allianceF.AddComponent<SimpleMove06_Anims>();
		allianceF.AddComponent<AnimationSynchronizer_02>();
		allianceF.AddComponent<NetworkTransformReceiver>();

		GameObject player = Kit.Obj("localPlayer", "Player");
		player.AddComponent<NetworkTransformSender>();
		player.AddComponent<DB_DefineLocalPlayer_02>().allianceF = allianceF.transform;

		GameObject net = Kit.Obj("NetworkController", "NetworkController");
		net.AddComponent<NetworkController>();
		spawn = net.AddComponent<DB_PlayerSpawnController_02>();
		spawn.allianceF = allianceF.transform;
		spawn.localPlayerObject = player.transform;
		return player;
	}

	static bool Asked(Server server, string cmd) { return server.Requests.Any(r => r.Cmd == cmd); }

	static string[] Errors() { return Host.Log.Where(l => l.StartsWith("Error:")).ToArray(); }

	// Job 4: joining a room asks ASY loDa; AvDa builds the allianceF avatar under the local
	// player and asks the spawn controller for the remote players of the room.
	[Fact]
	public void JoiningBuildsTheLocalAvatarAndAsksForRemotePlayers()
	{
		using Server server = Kit.StartServer();
		var client = Kit.LoggedIn(server, "alice");
		GameObject player = Scene(out _);
		client.JoinRoom("Room_01");

		Assert.True(Kit.FramesUntil(() => Asked(server, "loDa")));
		Assert.True(Asked(server, "InRm"));
		server.SendStr(client.myUserId, "AvDa%x%42%F%B%alice");
		Assert.True(Kit.FramesUntil(() => player.transform.childCount == 1));

		Assert.Equal("allianceF(Clone)", player.transform.GetChild(0).name);
		Assert.Equal("F", StaticSwitches.avatarGenre);
		Request rmPl = server.WaitForXt("ASY", "RmPl");
		Assert.Equal(new[] { StaticSwitches.InRoomId.ToString() }, rmPl.Params);
		Assert.Empty(Errors());
	}

	// Job 5: another user entering the room is asked for (ASY RmDa [name, id]); the RmDa reply
	// creates remote_<id>, which starts receiving and asks that user for its transform ("f");
	// the user's leaving destroys it.
	[Fact]
	public void RemotePlayerAppearsFromRmDaAndGoesWhenLeaving()
	{
		using Server server = Kit.StartServer();
		var client = Kit.LoggedIn(server, "alice");
		Scene(out _);
		client.JoinRoom("Room_01");
		Assert.True(Kit.FramesUntil(() => Asked(server, "InRm")));

		Peer bob = new Peer(server, "bob", "Room_01");
		Assert.True(Kit.FramesUntil(() => Asked(server, "RmDa")));
		Assert.Equal(new[] { "bob", bob.Id.ToString() }, server.WaitForXt("ASY", "RmDa").Params);
		server.SendStr(client.myUserId, "RmDa%x%B%F%" + bob.Id + "%alice%" + bob.Id + "%bob");
		Assert.True(Kit.FramesUntil(() => GameObject.Find("remote_" + bob.Id) != null));

		GameObject remote = GameObject.Find("remote_" + bob.Id);
		Assert.True(remote.animation.IsPlaying("idle"));
		Assert.Equal(bob.Id.ToString(), bob.WaitFor("object", m => m.GetProperty("obj").GetProperty("_cmd").GetString() == "f")
			.GetProperty("obj").GetProperty("to_uid").ToString());

		bob.Dispose();
		Assert.True(Kit.FramesUntil(() => remote == null));
		// No script of the game receives GetAvatarName (left as found): Unity logs that and goes on.
		Assert.All(Errors(), e => Assert.Contains("GetAvatarName has no receiver", e));
	}

	// Job 8: Ctrl+Alt shows the chat; Enter, text, Enter sends the public message and lists
	// "me: text"; the other player's public message is listed as "other: text".
	[Fact]
	public void ChatSendsOneselfsLineAndListsTheOthers()
	{
		using Server server = Kit.StartServer();
		var client = Kit.LoggedIn(server, "me");
		GameObject player = Kit.Obj("Player", "Player");
		player.AddComponent<CharacterController>();
		player.AddComponent<MAv_UniversalMove_01>();
		Kit.Obj("NetworkController", "NetworkController").AddComponent<NetworkController>();
		Kit.Obj("chat").AddComponent<ChatController_02>();
		client.JoinRoom("Room_01");
		Assert.True(Kit.FramesUntil(() => client.GetActiveRoom() != null));
		using Peer other = new Peer(server, "other", "Room_01");

		Host.PressKey(KeyCode.LeftControl);
		Host.Frame();
		Host.PressKey(KeyCode.LeftAlt);
		Host.Frames(2);
		Assert.True(StaticSwitches.display);
		Assert.True(Host.WasDrawn("Press Enter to type"));

		Host.SendKeyEvent(KeyCode.Return);
		Host.Frame();
		Host.Type("text", "hello");
		Host.Frame();
		Assert.True(player.GetComponent<MAv_UniversalMove_01>().enterKey); // the mover leaves the keys to the chat
		Host.SendKeyEvent(KeyCode.Return);
		Host.Frames(2);
		Assert.True(Host.WasDrawn("me: hello"));
		Assert.Equal("hello", other.WaitFor("pubMsg").GetProperty("text").GetString());

		other.Say("hi");
		Assert.True(Kit.FramesUntil(() => Host.WasDrawn("other: hi")));
		Assert.False(player.GetComponent<MAv_UniversalMove_01>().enterKey);

		Host.ReleaseKey(KeyCode.LeftAlt);
		Host.Frame();
		Host.PressKey(KeyCode.LeftAlt);
		Host.Frames(2);
		Assert.False(Host.WasDrawn("other: hi"));
		Assert.Empty(Errors());
	}
}
