using System.Linq;
using SmartFoxServer;
using UnityEngine;
using Xunit;

public class CoreTests
{
	public CoreTests() { Kit.ResetWorld(); }

	// The room scene: the NetworkController object with the spawn controller, the local player
	// and, under an inactive parent, the allianceF avatar prefab (local and remote).
	static GameObject Scene()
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
		var spawn = net.AddComponent<DB_PlayerSpawnController_02>();
		spawn.allianceF = allianceF.transform;
		spawn.localPlayerObject = player.transform;
		return player;
	}

	static bool Asked(Server server, string cmd) { return server.Requests.Any(r => r.Cmd == cmd); }

	static string[] Errors() { return Host.Log.Where(l => l.StartsWith("Error:")).ToArray(); }

	// Job 4: joining a room asks ASY loDa; AvDa builds the allianceF avatar under the local
	// player and asks the spawn controller for the remote players of the room; the RmPl list
	// spawns the others but not oneself; the destroyed scene lets go of the client's events.
	[Fact]
	public void JoiningBuildsTheLocalAvatarAndAsksForRemotePlayers()
	{
		using Server server = Kit.StartServer();
		var client = Kit.LoggedIn(server, "alice");
		GameObject player = Scene();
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

		GameObject net = GameObject.Find("NetworkController");
		DB_PlayerSpawnController_02 spawn = net.GetComponent<DB_PlayerSpawnController_02>();
		spawn.comingFromOutsideScene = false;
		server.SendStr(client.myUserId, "RmPl%x%alice%B%F%idle%" + client.myUserId + "%1%alice%9");
		server.SendStr(client.myUserId, "RmPl%x%bob%B%F%idle%77%1%alice%9");
		Assert.True(Kit.FramesUntil(() => GameObject.Find("remote_77") != null));
		Assert.Null(GameObject.Find("remote_" + client.myUserId));
		Assert.All(Errors(), e => Assert.Contains("has no receiver", e));

		DB_DefineLocalPlayer_02 define = player.GetComponent<DB_DefineLocalPlayer_02>();
		Object.Destroy(net);
		Object.Destroy(player);
		Host.Frame();
		Assert.False(Kit.Subscribed(spawn));
		Assert.False(Kit.Subscribed(define));
	}

	// Job 5: a user entering asks ASY RmDa [name, id]; the reply creates remote_<id>, which
	// plays idle and asks that user for its transform ("f"); the user's leaving destroys it.
	[Fact]
	public void RemotePlayerAppearsFromRmDaAndGoesWhenLeaving()
	{
		using Server server = Kit.StartServer();
		var client = Kit.LoggedIn(server, "alice");
		Scene();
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
		// No script of the game receives GetAvatarName (left as found).
		Assert.All(Errors(), e => Assert.Contains("GetAvatarName has no receiver", e));
	}

	// Job 6: two players of one avatar type, each spawned from the allianceF prefab, each move
	// their own remote avatar.
	[Fact]
	public void RemoteAvatarsOfOnePrefabFollowTheirOwnPlayers()
	{
		using Server server = Kit.StartServer();
		var client = Kit.LoggedIn(server, "alice");
		Scene();
		client.JoinRoom("Room_01");
		Assert.True(Kit.FramesUntil(() => Asked(server, "InRm")));
		using Peer bob = new Peer(server, "bob", "Room_01");
		using Peer carol = new Peer(server, "carol", "Room_01");
		foreach ((Peer p, string name) in new[] { (bob, "bob"), (carol, "carol") })
		{
			server.SendStr(client.myUserId, "RmDa%x%B%F%" + p.Id + "%alice%" + p.Id + "%" + name);
			Assert.True(Kit.FramesUntil(() => GameObject.Find("remote_" + p.Id) != null));
		}

		bob.SendObject(new { _cmd = "t", x = 1.0, y = 0.0, z = 0.0, rx = 0.0, ry = 0.0, rz = 0.0, rw = 1.0 });
		Assert.True(Kit.FramesUntil(() => GameObject.Find("remote_" + bob.Id).transform.position.x == 1));
		carol.SendObject(new { _cmd = "t", x = 2.0, y = 0.0, z = 0.0, rx = 0.0, ry = 0.0, rz = 0.0, rw = 1.0 });
		Assert.True(Kit.FramesUntil(() => GameObject.Find("remote_" + carol.Id).transform.position.x == 2));
		Assert.Equal(1, GameObject.Find("remote_" + bob.Id).transform.position.x);
	}

	// Job 8: Ctrl+Alt shows the chat (also before the avatar exists), Enter/text/Enter sends and
	// lists "me: text", the other's message is listed as "other: text"; Ctrl+Alt again hides it.
	[Fact]
	public void ChatSendsOneselfsLineAndListsTheOthers()
	{
		using Server server = Kit.StartServer();
		var client = Kit.LoggedIn(server, "me");
		Kit.Obj("NetworkController", "NetworkController").AddComponent<NetworkController>();
		Kit.Obj("chat").AddComponent<ChatController_02>();
		client.JoinRoom("Room_01");
		Assert.True(Kit.FramesUntil(() => client.GetActiveRoom() != null));
		using Peer other = new Peer(server, "other", "Room_01");
		Kit.Until(() => server.Requests.Any(r => r.Kind == "join" && r.UserName == "other"));

		Host.PressKey(KeyCode.LeftControl);
		Host.Frame();
		Host.PressKey(KeyCode.LeftAlt);
		Host.Frames(2);
		Assert.True(StaticSwitches.display);
		Assert.True(Host.WasDrawn("Press Enter to type"));
		GameObject player = Kit.Obj("Player", "Player");
		player.AddComponent<CharacterController>();
		player.AddComponent<MAv_UniversalMove_01>();

		Host.SendKeyEvent(KeyCode.Return);
		Host.Frame();
		Host.Type("text", "hello");
		Host.Frame();
		Assert.True(player.GetComponent<MAv_UniversalMove_01>().enterKey);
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

	// The cursor staying over the object: OnMouseOver every frame.
	sealed class Hover : MonoBehaviour { void Update() { Host.Send(gameObject, "OnMouseOver"); } }

	// A scene to leave: the Player (off the camera's line), the main camera, the NetworkController.
	static GameObject TravelScene()
	{
		GameObject player = Kit.Obj("Player", "Player");
		player.transform.position = new Vector3(0, 0, -5);
		player.AddComponent<BoxCollider>();
		player.AddComponent<Animation>();
		GameObject cam = Kit.Obj("Camera", "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<Animation>();
		Kit.Obj("NetworkController", "NetworkController").AddComponent<DB_PlayerSpawnController_02>();
		return player;
	}

	// Job 19: the Player entering stores the arrival point and lands there, remote avatars go,
	// and the level loads after the 3 s fade, or at once when asynch; the shared switch is reset.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TransferTriggerStoresTheArrivalAndLoadsTheLevel(bool asynch)
	{
		GameObject player = TravelScene();
		GameObject remote = Kit.Obj("remote_7", "Humanoid");
		var transfer = Kit.Obj("transfer").AddComponent<TransferToSceneTrigger>();
		transfer.nextScene = TransferToSceneTrigger.Scene.EnchantedForestDay;
		transfer.transferToPosition = new Vector3(10, 0, 20);
		transfer.randomSurface = 1;
		transfer.YRotationAtArrival = 90;
		transfer.asynch = asynch;
		StaticSwitches.activated = true;
		Host.Frame();

		Host.Send(transfer.gameObject, "OnTriggerEnter", player);
		Assert.Equal(new Vector3(10, 0, 20), StaticSwitches.arrivingPosition);
		Assert.Equal(90f, StaticSwitches.arrivingRotation);
		Assert.Equal(new Vector3(10, 0, 20), player.transform.position);
		Host.RunFor(2.9f);
		Assert.True(remote == null);
		Assert.Equal(asynch ? "EFBD" : "", Host.LoadedLevel);
		Host.RunFor(0.2f);
		Assert.Equal(new[] { "EFBD" }, Host.LoadedLevels);
		Assert.False(StaticSwitches.activated);
		Assert.Empty(Errors());
	}

	// Job 19: a click on a "transfert" collider stores a point near transferToPosition, moves
	// the player there after the camera's second, then loads through the fade; held down, and
	// with another portal in the scene, it starts one transfer.
	[Fact]
	public void ClickOnATransferColliderMovesThePlayerThenLoads()
	{
		GameObject player = TravelScene();
		GameObject door = Kit.Obj("door", "transfert");
		door.transform.position = new Vector3(0, 0, 10);
		door.AddComponent<BoxCollider>();
		var click = door.AddComponent<DirectClickToNextScene>();
		click.nextScene = DirectClickToNextScene.Scene.Vimana;
		click.transferToPosition = new Vector3(10, 0, 20);
		Animation cam = GameObject.Find("Camera").animation;
		cam.clip = new AnimationClip("flash");
		GameObject other = Kit.Obj("door2", "transfert");
		other.transform.position = new Vector3(50, 0, 10);
		other.AddComponent<BoxCollider>();
		other.AddComponent<DirectClickToNextScene>();
		Host.Frame();

		Host.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
		Host.PressMouseButton(0);
		Host.Frames(3);
		Assert.Single(cam.Played);
		Vector3 arrival = StaticSwitches.arrivingPosition;
		Assert.InRange(arrival.x, 10, 12);
		Assert.InRange(arrival.z, 20, 22);
		Host.RunFor(1.02f);
		Assert.Equal(arrival, player.transform.position);
		Host.RunFor(3.1f);
		Assert.Equal(new[] { "Vimana" }, Host.LoadedLevels);
		Assert.Empty(Errors());
	}

	// Job 19: only the Player, once, adds Celestiame_MS, arriving at the linked spawn point.
	[Fact]
	public void FirstSceneIsAddedOnceForThePlayer()
	{
		GameObject player = TravelScene();
		GameObject rock = Kit.Obj("rock");
		rock.AddComponent<BoxCollider>();
		GameObject spawn = Kit.Obj("spawn");
		spawn.transform.position = new Vector3(3, 4, 5);
		GameObject gate = Kit.Obj("gate");
		gate.SetActive(false);
		var first = gate.AddComponent<LoadFirstScene>();
		first.followingArrivalPoint = true;
		first.spawnPointLinked = spawn.transform;
		gate.SetActive(true);

		Host.Send(gate, "OnTriggerEnter", rock);
		Host.Frames(3);
		Assert.Empty(Host.LoadedLevels);
		Host.Send(gate, "OnTriggerEnter", player);
		Host.Send(gate, "OnTriggerEnter", player);
		Host.Frames(3);
		Assert.Equal(new[] { "Celestiame_MS" }, Host.LoadedLevels);
		Assert.True(player != null);
		Assert.Equal(new Vector3(3, 4, 5), StaticSwitches.arrivingPosition);
		Assert.True(StaticSwitches.activated);
	}

	// Job 19, the near-copies of both parts: a trigger (through the fade), a click on the
	// object or a GUI button loads the script's level (LoadLevelExoticaFade: the next test).
	[Theory]
	[InlineData("LoadLevelCiteVaisseau", null, "CiteVaisseau")]
	[InlineData("LoadLevelEnchantedForest", null, "EnchantedForest")]
	[InlineData("LoadLevelStationCosmic", null, "StationCosmique")]
	[InlineData("LoadLevelAuberge", null, "Auberge")]
	[InlineData("LoadLevelCosmicLife", null, "CosmicLife")]
	[InlineData("LoadLevelEFN", null, "EnchantedForest")]
	[InlineData("LoadLevelExotica", null, "Exotica")]
	[InlineData("LoadLevelStationCosmique", null, "StationCosmique")]
	[InlineData("LoadLevelUTO", null, "UnitaryTempleOne2")]
	[InlineData("LoadLevelButton", "Auberge", "Auberge")]
	[InlineData("LoadLevelButtonTextureEFN", "EnchantedForest", "EnchantedForest")]
	[InlineData("LoadLevelButtonTextureEFN1", "EnchantedForest", "EnchantedForest")]
	[InlineData("LoadLevelButtonTextureExotica", "Exotica", "Exotica")]
	[InlineData("LoadLevelButtonTextureUTO", "UnitaryTempleOne", "UnitaryTempleOne")]
	public void LevelLoadersLoadTheirLevel(string script, string button, string level)
	{
		GameObject player = Kit.Obj("Player", "Player");
		player.AddComponent<BoxCollider>();
		GameObject go = Kit.Obj("loader");
		Component loader = go.AddComponent(typeof(StaticSwitches).Assembly.GetType(script));
		loader.GetType().GetField("btnTexture")?.SetValue(loader, new Texture2D(1, 1));

		if (button != null) Host.ClickButton(button);
		else if (loader.GetType().GetMethod("OnMouseOver") != null) { go.AddComponent<Hover>(); Host.TapKey(KeyCode.Mouse0); }
		else Host.Send(go, "OnTriggerEnter", player);
		Host.RunFor(3.1f);
		Assert.Equal(new[] { level }, Host.LoadedLevels);
		Assert.Empty(Errors());
	}

	// The fade: only the Player starts LoadLevelExoticaFade; a load asked during a fade is
	// ignored; the fader survives the load, goes after fading in, and can fade again.
	[Fact]
	public void FadeIgnoresASecondLoadAndRemovesItselfAfter()
	{
		GameObject player = Kit.Obj("Player", "Player");
		player.AddComponent<BoxCollider>();
		GameObject rock = Kit.Obj("rock");
		rock.AddComponent<BoxCollider>();
		var exotica = Kit.Obj("toExotica").AddComponent<LoadLevelExoticaFade>();
		exotica.destination = new Vector3(1, 2, 3);
		GameObject cite = Kit.Obj("toCite");
		cite.AddComponent<LoadLevelCiteVaisseau>();

		Host.Send(exotica.gameObject, "OnTriggerEnter", rock);
		Assert.True(GameObject.Find("AutoFade") == null);
		Host.Send(exotica.gameObject, "OnTriggerEnter", player);
		Assert.Equal(new Vector3(1, 2, 3), player.transform.position);
		Host.RunFor(1);
		Host.Send(cite, "OnTriggerEnter", rock);
		Host.RunFor(2.1f);
		Assert.Equal(new[] { "Exotica" }, Host.LoadedLevels);
		Assert.True(GameObject.Find("AutoFade") != null);
		Host.RunFor(1.05f);
		Assert.True(GameObject.Find("AutoFade") == null);

		AutoFade.LoadLevel("Vimana", 0, 0, Color.black);
		Host.Frames(2);
		Assert.Equal("Vimana", Host.LoadedLevel);
	}

	// Job 19: the bar draws once startLoad is set, filled to bargraphSpeed_2 clamped to 1; the
	// overlay shows on show(), a second LoadingScreen goes and hides it; it outlives a load.
	[Fact]
	public void LoadingBarAndScreenShowOnlyWhenAsked()
	{
		var bar = Kit.Obj("bar").AddComponent<LoadingBarGraph>();
		bar.bargraphSpeed_2 = 0.5f;
		Host.Frame();
		Assert.False(Host.WasDrawn("%"));
		bar.startLoad = true;
		Host.Frame();
		Assert.True(Host.WasDrawn("% 50"));
		bar.bargraphSpeed_2 = 3;
		Host.Frame();
		Assert.True(Host.WasDrawn("% 100"));

		GameObject screen = Kit.Obj("screen");
		screen.SetActive(false);
		screen.AddComponent<LoadingScreen>().texture = new Texture2D(1, 1);
		screen.SetActive(true);
		GUITexture overlay = screen.GetComponent<GUITexture>();
		Assert.False(overlay.enabled);
		LoadingScreen.show();
		Assert.True(overlay.enabled);
		GameObject second = Kit.Obj("screen2");
		second.AddComponent<LoadingScreen>();
		Host.Frame();
		Assert.True(second == null);
		Assert.False(overlay.enabled);
		Application.LoadLevel("Next");
		Assert.True(overlay != null);
	}

	// The main camera, the two home points and the player carrying the stone.
	static GameObject HomeScene<T>() where T : MonoBehaviour
	{
		GameObject cam = Kit.Obj("Camera", "MainCamera");
		cam.AddComponent<Animation>();
		Kit.Obj("home").transform.position = new Vector3(1, 0, 1);
		Kit.Obj("gm").transform.position = new Vector3(2, 0, 2);
		GameObject player = Kit.Obj("Player", "Player");
		player.AddComponent<Animation>();
		T stone = player.AddComponent<T>();
		typeof(T).GetField("homePoint").SetValue(stone, GameObject.Find("home"));
		typeof(T).GetField("GM_HomePoint").SetValue(stone, GameObject.Find("gm"));
		return player;
	}

	// Job 20: the Home button, drawn while display is on, moves the player to homePoint
	// (GM_HomePoint for level code 111111) after the camera's second.
	[Theory]
	[InlineData("000001", "home")]
	[InlineData("111111", "gm")]
	public void HomeButtonTakesThePlayerHomeAfterTheCamera(string levelCode, string point)
	{
		GameObject player = HomeScene<PierreDeFoyer>();
		StaticSwitches.levelCode = levelCode;
		Host.Frame();
		Assert.False(Host.WasDrawn("Home"));

		StaticSwitches.display = true;
		Host.ClickButton("Home");
		Host.Frames(2);
		Assert.Equal(new Vector3(0, 0, 0), player.transform.position);
		Host.RunFor(1);
		Assert.Equal(GameObject.Find(point).transform.position, player.transform.position);
		Assert.True(player.animation.IsPlaying("Vitesse1"));
		Assert.Empty(Errors());
	}

	// Job 20: while switchGUI is on the button only raises the alert, cleared with switchGUI.
	[Fact]
	public void HomeButtonIsRefusedWhileSeated()
	{
		GameObject player = HomeScene<PierreDeFoyer>();
		StaticSwitches.display = true;
		StaticSwitches.switchGUI = true;
		Host.ClickButton("Home");
		Host.Frames(2);
		Assert.True(Host.WasDrawn("offSeat"));
		Host.RunFor(1.1f);
		Assert.Equal(new Vector3(0, 0, 0), player.transform.position);

		StaticSwitches.switchGUI = false;
		Host.Frame();
		Assert.False(StaticSwitches.alert);
		Assert.False(Host.WasDrawn("offSeat"));
	}

	// Job 20: PierreDeFoyer_MS moves to homePoint in room 33; elsewhere to destination, then
	// loads homeScene through the fade.
	[Theory]
	[InlineData(33)]
	[InlineData(5)]
	public void HomeStoneOfMSLoadsTheHomeSceneOutsideRoom33(int room)
	{
		GameObject player = HomeScene<PierreDeFoyer_MS>();
		var stone = player.GetComponent<PierreDeFoyer_MS>();
		stone.homeScene = PierreDeFoyer_MS.Scene.Vimana;
		stone.destination = new Vector3(4, 0, 4);
		StaticSwitches.InRoomId = room;
		StaticSwitches.display = true;
		Host.ClickButton("Home");
		Host.Frames(2);
		Host.RunFor(1.05f);
		Assert.Equal(room == 33 ? new Vector3(1, 0, 1) : new Vector3(4, 0, 4), player.transform.position);
		Host.RunFor(3.1f);
		Assert.Equal(room == 33 ? new string[0] : new[] { "Vimana" }, Host.LoadedLevels);
		Assert.Empty(Errors());
	}
}
