/*
 * Exercises the networked game components against an in-process server started by Kit.StartServer:
 * alice logs in as the shared connection, and bob, when needed, is a Peer on his own socket. Each
 * test builds scene objects with Kit.Obj and pushes server replies with SendStr as "%"-separated
 * strings: command, "x", then parameters. Kit.FramesUntil runs frames until the reply's effect
 * shows. Outgoing traffic is checked in server.Requests by Kind, Ext and Cmd. Every test starts
 * from Kit.ResetWorld because the client's events, StaticSwitches and SmartFox.Connection are
 * static.
 */
using System.Globalization;
using System.Linq;
using SmartFoxClientAPI;
using SmartFoxClientAPI.Data;
using SmartFoxServer;
using UnityEngine;
using Xunit;

public class SyncTests
{
	/// <summary>
	/// ResetWorld nulls every delegate field of SFSEvent, so handlers of components from an earlier
	/// test do not stay on the static events.
	/// </summary>
	public SyncTests() { Kit.ResetWorld(); }

	// alice logged in (and in room, if given), with the scene's NetworkController pumping her events.
	static SmartFoxClient Alice(Server server, string room = null)
	{
		// LoggedIn already fills myUserId and myUserName and stores the client in
		// SmartFox.Connection.
		SmartFoxClient client = Kit.LoggedIn(server, "alice");
		if (room != null)
		{
			client.JoinRoom(room);
			// The join is pumped here by hand with ProcessEventQueue because the client runs in
			// queue mode and the NetworkController that pumps it is only added afterwards.
			Kit.Until(() => { client.ProcessEventQueue(); return client.GetActiveRoom() != null; });
		}
		// Named and tagged NetworkController so GameObject.Find("NetworkController") finds it, as
		// the flyship test does when adding the spawn controller.
		Kit.Obj("NetworkController", "NetworkController").AddComponent<NetworkController>();
		return client;
	}

	static Peer Bob(Server server, string room)
	{
		Peer bob = new Peer(server, "bob", room);
		// Waiting until the server has logged bob's join keeps the test from sending room traffic
		// before bob is in the room.
		server.WaitFor(r => r.Kind == "join" && r.UserName == "bob");
		return bob;
	}

	/// <summary>
	/// Returns alice's extension requests for one extension and command, in the order
	/// server.Requests yields them.
	/// </summary>
	static Request[] Xt(Server server, string ext, string cmd) =>
		server.Requests.Where(r => r.Kind == "xt" && r.Ext == ext && r.Cmd == cmd).ToArray();

	/// <summary>
	/// Gives an avatar the Animation, collider, move-animation and synchronizer components that the
	/// animation and zone tests drive.
	/// </summary>
	static GameObject Avatar(string name, string tag = null)
	{
		GameObject go = Kit.Obj(name, tag);
		go.AddComponent<Animation>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<SimpleMove06_Anims>();
		go.AddComponent<AnimationSynchronizer_02>();
		return go;
	}

	// Job 6: the local avatar sends where it is (at start, on an "f" for it, when moved); bob's remote_<id> follows bob.
	[Fact]
	public void AvatarsSendTheirMovesAndRemoteAvatarsFollow()
	{
		using Server server = Kit.StartServer();
		SmartFoxClient alice = Alice(server, "Room_01");
		using Peer bob = Bob(server, "Room_01");
		GameObject me = Kit.Obj("Player", "Player");
		me.AddComponent<NetworkTransformSender>();
		GameObject remote = Kit.Obj("remote_" + bob.Id);
		remote.AddComponent<NetworkTransformReceiver>();
		// Counts the object messages alice has sent so far; each transform sent by the Player adds
		// one.
		int Sent() => server.Requests.Count(r => r.Kind == "object" && r.UserName == "alice");

		Host.Send(me, "StartSending");
		// StartSending sends the transform once at start, so the count reaches 1.
		Assert.True(Kit.FramesUntil(() => Sent() == 1));
		// The "f" naming user 999 is meant for someone else; only the second one, naming alice's
		// id, should bring the count to 2.
		bob.SendObject(new { _cmd = "f", to_uid = 999 });
		bob.SendObject(new { _cmd = "f", to_uid = alice.myUserId });
		Assert.True(Kit.FramesUntil(() => Sent() == 2));

		me.transform.position = new Vector3(1, 2, 3);
		Host.Frame();
		// Waits for the send whose x is 1, then the count must be exactly 3: one at start, one for
		// the "f", one for the move.
		server.WaitFor(r => r.Kind == "object" && r.UserName == "alice" && System.Convert.ToDouble(r.Data["x"]) == 1);
		Assert.Equal(3, Sent());
		// Bob receives the relayed object with obj.x equal to 1.
		bob.WaitFor("object", m => m.GetProperty("obj").GetProperty("x").GetDouble() == 1);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));

		// A "t" carries position x, y, z and quaternion rx, ry, rz, rw; (0, 1, 0, 0) is a half
		// turn about Y.
		bob.SendObject(new { _cmd = "t", x = 5.0, y = 0.5, z = -2.0, rx = 0.0, ry = 1.0, rz = 0.0, rw = 0.0 });
		// Frames are run until the receiver named after bob's id has applied the queued transform.
		Assert.True(Kit.FramesUntil(() => remote.transform.position == new Vector3(5, 0.5f, -2)));
		Assert.True(remote.transform.rotation == new Quaternion(0, 1, 0, 0));
	}

	// The receiver moves through the queued transforms one a frame, in order; emptyQueue drops the rest.
	[Fact]
	public void ReceiverWalksItsQueueInOrderUntilEmptied()
	{
		// Needs no server: transforms are fed straight into ReceiveTransform.
		NetworkTransformReceiver receiver = Kit.Obj("remote_3").AddComponent<NetworkTransformReceiver>();
		void Queue(float x)
		{
			// Each queued transform carries only x and rw.
			SFSObject data = new SFSObject();
			data.Put("x", x);
			data.Put("rw", 1);
			receiver.ReceiveTransform(data);
		}
		// Two transforms queued together are applied one per frame: x becomes 1, then 2.
		Queue(1); Queue(2);
		Host.Frame();
		Assert.Equal(1, receiver.transform.position.x);
		Host.Frame();
		Assert.Equal(2, receiver.transform.position.x);
		Queue(3); Queue(4);
		// With emptyQueue set, neither 3 nor 4 is applied in the next two frames, so x stays 2.
		receiver.emptyQueue = true;
		Host.Frames(2);
		Assert.Equal(2, receiver.transform.position.x);
		// A transform queued after those frames is applied again, moving x to 5.
		Queue(5);
		Host.Frame();
		Assert.Equal(5, receiver.transform.position.x);
	}

	// Job 7: Walk crossfades "walk" and sends TSY "an" once per change; a remote avatar plays the state the TSY reply names.
	[Fact]
	public void AnimationStatesAreSentOncePerChangeAndPlayedOnRemoteAvatars()
	{
		using Server server = Kit.StartServer();
		// No room is joined; the TSY requests are checked on the server whatever room alice is in.
		SmartFoxClient alice = Alice(server);
		GameObject me = Avatar("Player", "Player");
		SimpleMove06_Anims anims = me.GetComponent<SimpleMove06_Anims>();
		// Named remote_7 so the reply "an%x%walk%7" addresses it.
		GameObject remote = Avatar("remote_7");

		// Of Idle, Walk, Walk, Idle, the leading Idle and the repeated Walk add no request: the
		// expected list is walk, then idle.
		anims.Idle();
		anims.Walk();
		Assert.True(me.animation.IsPlaying("walk"));
		anims.Walk();
		anims.Idle();
		// Waiting for the idle request makes sure both sends have arrived before the list is
		// compared.
		server.WaitFor(r => r.Cmd == "an" && r.Params[0] == "idle");
		string id = alice.myUserId.ToString();
		// Each request's parameters are the state, then alice's user id.
		Assert.Equal(new[] { "walk," + id, "idle," + id }, Xt(server, "TSY", "an").Select(r => string.Join(",", r.Params)));

		// Starting to receive puts the remote avatar on "idle" at once.
		Host.Send(remote, "StartReceiving");
		Assert.True(remote.animation.IsPlaying("idle"));
		// Fields after the command: "x", the state "walk", and user id 7.
		server.SendStr(alice.myUserId, "an%x%walk%7");
		Assert.True(Kit.FramesUntil(() => remote.animation.IsPlaying("walk")));
		// The reply changes only the remote avatar; the local one keeps playing "idle".
		Assert.True(me.animation.IsPlaying("idle"));
	}

	// Job 9: the zone, started before the avatar exists, has the player staying in it join its room once; another
	// body staying there only changes its pace.
	[Fact]
	public void PlayerStayingInArrivalZoneJoinsItsRoomOnce()
	{
		using Server server = Kit.StartServer();
		SmartFoxClient alice = Alice(server);
		ChangeRoomAtArrival zone = Kit.Obj("zone").AddComponent<ChangeRoomAtArrival>();
		zone.roomNow = ChangeRoomAtArrival.Rooms.Room_05;
		zone.vitesse = ChangeRoomAtArrival.SpeedFromHere.Vitesse_02;
		// This frame runs the zone's start while no avatar exists yet.
		Host.Frame();
		GameObject player = Avatar("Player", "Player");
		GameObject other = Avatar("remote_4", "Humanoid");

		// A Humanoid body only gets the Vitesse2 pace; the activated switch stays off.
		Host.Send(zone.gameObject, "OnTriggerStay", other);
		Assert.False(StaticSwitches.activated);
		Assert.True(other.animation.IsPlaying("Vitesse2"));
		// The player stays twice with a frame between, yet only one join may result.
		Host.Send(zone.gameObject, "OnTriggerStay", player);
		Host.Frame();
		Host.Send(zone.gameObject, "OnTriggerStay", player);
		// The room-list request goes out after any join on the same connection, so once the server
		// has it, every earlier request is in server.Requests.
		alice.GetRoomList();
		server.WaitFor(r => r.Kind == "roomList");

		// Exactly one join request, naming Room_05.
		Assert.Equal(new[] { "Room_05" }, server.Requests.Where(r => r.Kind == "join").Select(r => r.Text));
		Assert.True(StaticSwitches.activated);
		Assert.True(StaticSwitches.display);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
	}

	// Job 10: VesPo places the vessel (dot decimals, on a comma culture too); StLi/UpSt seat remote avatars (a pilot on
	// chair00 carries the vessel), DlSt frees a seat, and a pilot's leave makes the spawn controller send where the vessel
	// stays; the destroyed vessel lets go of the client's events.
	[Fact]
	public void FlyshipPlacesItselfSeatsPassengersAndKeepsItsPilotsLastPosition()
	{
		using Server server = Kit.StartServer();
		SmartFoxClient alice = Alice(server, "Room_01");
		using Peer bob = Bob(server, "Room_01");
		Kit.Obj("Player", "Player");
		GameObject vessel = Kit.Obj("flyship", "Vessel");
		// Each seat is a child of the vessel, named and tagged after its chair, at local (0, 1,
		// z).
		DB_VesselSeatsManagement_02 Seat(string tag, float z)
		{
			GameObject seat = Kit.Obj(tag, tag, vessel.transform);
			seat.transform.localPosition = new Vector3(0, 1, z);
			return seat.AddComponent<DB_VesselSeatsManagement_02>();
		}
		// chair00 is seat 0, the pilot's, at z 2; chair01 is seat 1, at z -2.
		DB_VesselSeatsManagement_02 pilot = Seat("chair00", 2), back = Seat("chair01", -2);
		DB_FlyShipCentralCommand command = vessel.AddComponent<DB_FlyShipCentralCommand>();
		command.seat_ = new[] { pilot.gameObject, back.gameObject };
		// The spawn controller goes on the NetworkController object that Alice created.
		GameObject.Find("NetworkController").AddComponent<DB_PlayerSpawnController_02>();
		GameObject pax = Kit.Obj("remote_9"), late = Kit.Obj("remote_10"), pilotAvatar = Kit.Obj("remote_" + bob.Id);
		// Pushes one server string to alice and runs frames until done holds.
		void Reply(string text, System.Func<bool> done)
		{
			server.SendStr(alice.myUserId, text);
			Assert.True(Kit.FramesUntil(done));
		}

		CultureInfo culture = CultureInfo.CurrentCulture;
		// fr-FR writes decimals with a comma, so this checks that "4.5" still reads as 4.5;
		// finally restores the culture even if the reply times out.
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		// VesPo fields: "00", position 4.5, 5, 6, then rotation 0, 1, 0, 0, a half turn about Y.
		try { Reply("VesPo%x%00%4.5%5%6%0%1%0%0", () => vessel.transform.position == new Vector3(4.5f, 5, 6)); }
		finally { CultureInfo.CurrentCulture = culture; }
		Assert.True(vessel.transform.rotation == new Quaternion(0, 1, 0, 0));
		// StLi seats remote_9 on seat 1.
		Reply("StLi%x%9%1", () => back.occupiedSeat);
		Assert.Same(back.transform, pax.transform.parent);
		// The half turn maps seat 1's local (0, 1, -2) to (0, 1, 2); added to (4.5, 5, 6) that
		// gives (4.5, 6, 8).
		Assert.True(pax.transform.position == new Vector3(4.5f, 6, 8));
		// remote_10 asks for seat 1, already taken by remote_9, so it stays unparented.
		server.SendStr(alice.myUserId, "UpSt%x%10%1");
		// Bob on seat 0 is the pilot, so the vessel becomes a child of his avatar.
		Reply("UpSt%x%" + bob.Id + "%0", () => pilot.occupiedSeat);
		Assert.Null(late.transform.parent);
		Assert.Same(pilotAvatar.transform, vessel.transform.parent);
		// Seat 0's local (0, 1, 2) turns to (0, 1, -2); with the vessel at (4.5, 5, 6) the pilot
		// stands at (4.5, 6, 4).
		Assert.True(pilotAvatar.transform.position == new Vector3(4.5f, 6, 4));
		// DlSt frees seat 1 and unparents remote_9.
		Reply("DlSt%x%9%1", () => !back.occupiedSeat);
		Assert.Null(pax.transform.parent);

		// Moving the pilot 5.5 along x carries the child vessel from x 4.5 to 10.
		pilotAvatar.transform.position = new Vector3(10, 6, 4);
		bob.Dispose();
		Assert.True(Kit.FramesUntil(() => pilotAvatar == null));
		// After bob leaves, the VesPo sent keeps the vessel where the pilot left it: x 10, y 5, z
		// 6, rotation unchanged.
		Assert.Equal(new[] { "00", "10", "5", "6", "0", "1", "0", "0" }, server.WaitForXt("SSY", "VesPo").Params);
		Assert.Null(vessel.transform.parent);
		Assert.False(pilot.occupiedSeat);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
		// Destroy takes effect at the end of the frame, so a frame runs before checking that no
		// SFSEvent handler still targets the command component.
		Object.Destroy(vessel);
		Host.Frame();
		Assert.False(Kit.Subscribed(command));
	}

	/// <summary>
	/// Builds the shuttle scene: a RemoteShuttle prefab with an owner label, the DB_RemoteShuttle
	/// spawner with a one-second hide time, remote_5 at (7, 0, 7), and a free local shuttle tagged
	/// vehicle_01 with its seat.
	/// </summary>
	static (GameObject remote, GameObject local) ShuttleScene()
	{
		Kit.Obj("camera", "MainCamera");
		GameObject prefabs = Kit.Obj("prefabs");
		// The prefab sits under an inactive parent so tag searches, which skip inactive objects,
		// never find the template itself.
		prefabs.SetActive(false);
		GameObject prefab = Kit.Obj("RemoteShuttle", "RemoteShuttle", prefabs.transform);
		prefab.AddComponent<MA_ShuttleOwner>();
		GameObject label = Kit.Obj("label", null, prefab.transform);
		label.AddComponent<TextMesh>();
		label.AddComponent<DynamicOwnerLabel>().parentObject = prefab.transform;
		DB_RemoteShuttle shuttles = Kit.Obj("shuttles").AddComponent<DB_RemoteShuttle>();
		shuttles.remoteShuttle = prefab;
		shuttles.hideShuttleTime = 1;
		GameObject remote = Kit.Obj("remote_5", "Humanoid");
		remote.AddComponent<NetworkTransformReceiver>();
		remote.transform.position = new Vector3(7, 0, 7);
		GameObject local = Kit.Obj("shuttle01", "vehicle_01");
		Kit.Obj("seat", null, local.transform).AddComponent<MoveVehicleMonoPlay>().vehicleTagName = "vehicle_01";
		return (remote, local);
	}

	// Job 11: another player's Sh builds its labelled shuttle under its avatar and hides the free local shuttle a while, also
	// when a second Sh names another vehicle; DSh removes it.
	[Fact]
	public void RemoteShuttlesAppearUnderTheirOwnerAndGo()
	{
		using Server server = Kit.StartServer();
		SmartFoxClient alice = Alice(server);
		Kit.Obj("Player", "Player");
		var (remote, local) = ShuttleScene();
		// This frame runs the start of the spawner and the seat before any reply.
		Host.Frame();

		// The first Sh names alice's own id and must build nothing; the second, for user 5, builds
		// the one shuttle found below.
		server.SendStr(alice.myUserId, "Sh%x%01%" + alice.myUserId + "%alice");
		server.SendStr(alice.myUserId, "Sh%x%01%5%bob");
		Assert.True(Kit.FramesUntil(() => GameObject.FindWithTag("RemoteShuttle") != null));
		GameObject shuttle = GameObject.FindGameObjectsWithTag("RemoteShuttle").Single();
		Assert.Same(remote.transform, shuttle.transform.parent);
		Assert.True(shuttle.transform.position == new Vector3(7, 0, 7));
		Assert.Equal(5, shuttle.GetComponent<MA_ShuttleOwner>().ownerCode);
		Assert.False(local.activeSelf);
		// The label's text is only set on the following frame.
		Host.Frame();
		Assert.Equal("bob's Shuttle", shuttle.GetComponentInChildren<TextMesh>().text);
		// The local shuttle stays hidden for hideShuttleTime: still hidden after 0.9 s, shown
		// again at 1.0 s.
		Host.RunFor(0.9f);
		Assert.False(local.activeSelf);
		Host.RunFor(0.1f);
		Assert.True(local.activeSelf);

		// With its seat busy, a new Sh adds a second shuttle but no longer hides the local one.
		local.GetComponentInChildren<MoveVehicleMonoPlay>().seatBusy = true;
		server.SendStr(alice.myUserId, "Sh%x%01%5%bob");
		Assert.True(Kit.FramesUntil(() => GameObject.FindGameObjectsWithTag("RemoteShuttle").Length == 2));
		Assert.True(local.activeSelf);
		// DSh removes both of bob's shuttles.
		server.SendStr(alice.myUserId, "DSh%x%01%5%bob");
		Assert.True(Kit.FramesUntil(() => GameObject.FindWithTag("RemoteShuttle") == null));

		local.GetComponentInChildren<MoveVehicleMonoPlay>().seatBusy = false;
		server.SendStr(alice.myUserId, "Sh%x%01%5%bob");
		// A second Sh naming vehicle 02 still makes the local shuttle hide, again for 1 s.
		server.SendStr(alice.myUserId, "Sh%x%02%5%bob");
		Assert.True(Kit.FramesUntil(() => GameObject.FindGameObjectsWithTag("RemoteShuttle").Length == 2));
		Assert.False(local.activeSelf);
		Host.RunFor(1f);
		Assert.True(local.activeSelf);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
	}

	// Job 11: leaving the scene through a transfer trigger asks the server to delete the player's shuttle for everyone.
	[Fact]
	public void TransferToAnotherSceneDeletesMyShuttle()
	{
		using Server server = Kit.StartServer();
		SmartFoxClient alice = Alice(server);
		GameObject player = Kit.Obj("Player", "Player");
		player.AddComponent<BoxCollider>();
		player.AddComponent<DB_PersonalSpells_03>();
		// The player's own shuttle, named Sh1_alice; its parts become the DSh parameters.
		Kit.Obj("Sh1_alice", "myShuttle");
		TransferToSceneTrigger trigger = Kit.Obj("door").AddComponent<TransferToSceneTrigger>();
		trigger.nextScene = TransferToSceneTrigger.Scene.Exotica;
		// This frame runs the start of the trigger and the player's components before the player
		// enters.
		Host.Frame();

		Host.Send(trigger.gameObject, "OnTriggerEnter", player);
		Request deletion = server.WaitForXt("NSY", "DSh");
		// Parameters: the shuttle name, alice's user id and her name.
		Assert.Equal(new[] { "Sh1", alice.myUserId.ToString(), "alice" }, deletion.Params);
	}
}
