/*
 * Covers teleports, web-page triggers, hostess dialogs, the day and night switch, doors, and
 * turning or scrolling scenery on a fresh world without a server. Components are added by type
 * name through Add and driven with Host messages, frames, simulated time, mouse input and GUI
 * button clicks. Many scripts read a "flash" clip on the MainCamera, recorded in its Played list.
 * Dispose runs after every test and fails it when any log line starts with "Error:".
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TravelWorldTests : IDisposable
{
	public TravelWorldTests() { Kit.ResetWorld(); }
	public void Dispose() => Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:"));

	/// <summary>
	/// Looks the type name up in the assembly that holds Vitesse; the dynamic result lets a theory
	/// set fields on differing types without casts.
	/// </summary>
	static dynamic Add(GameObject go, string type) => go.AddComponent(typeof(Vitesse).Assembly.GetType(type));

	/// <summary>
	/// A MainCamera-tagged Animation whose default clip is "flash"; each play of it is recorded in
	/// Played.
	/// </summary>
	static Animation Cam()
	{
		Animation a = Kit.Obj("cam", "MainCamera").AddComponent<Animation>();
		a.clip = new AnimationClip("flash");
		return a;
	}

	// Job 21: the camera effect plays at once, the player stands at destination 1 s later (and the page opens).
	[Theory]
	[InlineData("OnMouseTeleport", false)]
	[InlineData("OnMouseTeleport", true)]
	[InlineData("TeleportAllianceTemple", false)]
	[InlineData("OpenURL_ByMouseOrTrigger", false)]
	[InlineData("OpenURL_ByMouseOrTrigger", true)]
	public void PlayerStandsAtDestinationASecondAfterTheCameraEffect(string type, bool click)
	{
		Animation cam = Cam();
		GameObject player = Kit.Obj("player", "Player");
		player.AddComponent<BoxCollider>();
		Transform dest = Kit.Obj("dest").transform;
		dest.position = new Vector3(5, 6, 7);
		GameObject portal = Kit.Obj("portal");
		dynamic t = Add(portal, type);
		t.destination = dest;
		if (click) t.EnterWithMouse = true;
		if (t is OpenURL_ByMouseOrTrigger u) u.URL_ToOpen = "http://page.example/";
		// This frame runs the component's start before it is triggered.
		Host.Frame();

		// A click carries no collider; otherwise the player's collider enters the trigger.
		Host.Send(portal, click ? "OnMouseDown" : "OnTriggerEnter", click ? null : player);
		Assert.Equal(new[] { "flash" }, cam.Played);
		// 0.9 s in, the player is still at the origin; by 1.1 s it stands on (5, 6, 7).
		Host.RunFor(0.9f);
		Assert.True(player.transform.position == Vector3.zero);
		Host.RunFor(0.2f);
		Assert.True(player.transform.position == dest.position);
		// Only OpenURL_ByMouseOrTrigger opens a page; the other types open none.
		Assert.Equal(t is OpenURL_ByMouseOrTrigger ? new[] { "http://page.example/" } : new string[0], Host.OpenedUrls);
	}

	// Job 21: a passenger only replays the camera effect; each mode ignores the other's start; Triggerenter moves "Joueur".
	[Fact]
	public void TeleportBranchesAndTriggerenter()
	{
		Animation cam = Cam();
		GameObject player = Kit.Obj("player", "Player");
		GameObject passenger = Kit.Obj("passenger", "passenger");
		Transform dest = Kit.Obj("dest").transform;
		dest.position = new Vector3(5, 6, 7);
		GameObject portal = Kit.Obj("portal");
		OnMouseTeleport t = portal.AddComponent<OnMouseTeleport>();
		t.destination = dest;
		Host.Frame();

		// In trigger mode a passenger only replays the flash and the click is ignored, so there is
		// one play in all and the passenger stays put.
		Host.Send(portal, "OnTriggerEnter", passenger.AddComponent<BoxCollider>());
		Host.Send(portal, "OnMouseDown");
		Host.RunFor(1.1f);
		Assert.Single(cam.Played);
		Assert.True(passenger.transform.position == Vector3.zero);

		// In mouse mode the player walking in is ignored: still one play, and the player does not
		// move.
		t.EnterWithMouse = true;
		Host.Send(portal, "OnTriggerEnter", player.AddComponent<BoxCollider>());
		Host.RunFor(1.1f);
		Assert.Single(cam.Played);
		Assert.True(player.transform.position == Vector3.zero);

		GameObject joueur = Kit.Obj("avatar", "Joueur");
		GameObject gate = Kit.Obj("gate");
		gate.AddComponent<Triggerenter>().TriggerExit = dest;
		// Triggerenter moves the Joueur-tagged object whatever collider enters, here the
		// passenger.
		Host.Send(gate, "OnTriggerEnter", passenger);
		Assert.True(joueur.transform.position == dest.position);
	}

	// Job 22: each web-page script opens its page on its start.
	[Theory]
	[InlineData("OnMouseURL", "OnTriggerEnter", "http://page.example/")]
	[InlineData("TriggerHtmlAllianceTemple", "OnTriggerEnter", "http://www.worldportal.example/unity/alliancetemple/index.htm")]
	[InlineData("TriggerHtmlEnchantedForestNight", "OnTriggerEnter", "http://www.worldportal.example/unity/foretnuit3/index.htm")]
	[InlineData("TriggerHtmlFairiesIsland", "OnTriggerEnter", "http://www.worldportal.example/unity/index.htm")]
	[InlineData("TriggerHtmlOceanTransferBase", "OnTriggerEnter", "http://www.worldportal.example/unity/transferbaseocean/index.htm")]
	[InlineData("TriggerHtmlStationOrbitale", "OnTriggerEnter", "http://www.worldportal.example/unity/stationorbitale/WebPlayer.html")]
	[InlineData("FairiesIslandHtml", "OnTriggerEnter", "http://www.worldportal.example/unity/index.htm")]
	[InlineData("OceanTransferBaseHtml", "OnTriggerEnter", "http://www.worldportal.example/unity/transferbaseocean/index.htm")]
	[InlineData("RentALoftPaypal", "OnMouseDown", "http://www.loftrentals.example/lofts")]
	public void WebPageScriptsOpenTheirPage(string type, string message, string url)
	{
		GameObject player = Kit.Obj("player", "Player");
		GameObject zone = Kit.Obj("zone");
		dynamic s = Add(zone, type);
		// Only OnMouseURL is given its URL; every other type opens its own fixed page.
		if (s is OnMouseURL m) m.URL_ToOpen = url;
		Host.Frame();
		// RentALoftPaypal opens on a click, with no collider; the rest react to the player
		// entering.
		Host.Send(zone, message, message == "OnMouseDown" ? null : player.AddComponent<BoxCollider>());
		Assert.Equal(new[] { url }, Host.OpenedUrls);
	}

	// Job 22: OnMouseURL opens only for a Player walking in, or only on a click with EnterWithMouse.
	[Fact]
	public void OnMouseUrlKeepsToItsMode()
	{
		GameObject zone = Kit.Obj("zone");
		OnMouseURL s = zone.AddComponent<OnMouseURL>();
		s.URL_ToOpen = "http://page.example/";
		Host.Frame();
		// A non-Player collider and a click outside mouse mode open nothing.
		Host.Send(zone, "OnTriggerEnter", Kit.Obj("ball").AddComponent<BoxCollider>());
		Host.Send(zone, "OnMouseDown");
		Assert.Empty(Host.OpenedUrls);
		s.EnterWithMouse = true;
		Host.Send(zone, "OnTriggerEnter", Kit.Obj("player", "Player").AddComponent<BoxCollider>());
		Assert.Empty(Host.OpenedUrls);
		Host.Send(zone, "OnMouseDown");
		Assert.Single(Host.OpenedUrls);
	}

	// Job 21: holding the mouse on a "transfert" portal clicks it once; the player lands in the 40-unit cube above the orbital's copy,
	// and again on the next click.
	[Fact]
	public void PreSceneTeleportClickLandsNearTheOrbital()
	{
		Animation cam = Cam();
		// A Camera at the origin faces +Z, so the portal's collider at (0, 0, 10) lies ahead of it
		// for the held mouse position.
		cam.gameObject.AddComponent<Camera>();
		GameObject player = Kit.Obj("player", "Player");
		GameObject orbital = Kit.Obj("orbital");
		orbital.transform.position = new Vector3(100, 0, 0);
		GameObject portal = Kit.Obj("portal", "transfert");
		portal.transform.position = new Vector3(0, 0, 10);
		portal.AddComponent<BoxCollider>();
		OnMousePre_SceneTeleport t = portal.AddComponent<OnMousePre_SceneTeleport>();
		t.orbital = orbital;
		t.EnterWithMouse = true;
		Host.SetMousePosition(new Vector3(512, 384, 0));
		Host.PressMouseButton(0);
		// Holding the button for 1.1 s counts as a single click: one flash.
		Host.RunFor(1.1f);

		Assert.Single(cam.Played);
		// The orbital is copied, and the copy keeps Unity's "(Clone)" name.
		Assert.NotNull(GameObject.Find("orbital(Clone)"));
		Vector3 p = player.transform.position;
		// With the copy at (100, 0, 0), each coordinate lies within 40 units above it; the
		// rounding check expects whole-number coordinates.
		Assert.InRange(p.x, 100, 139);
		Assert.InRange(p.y, 0, 39);
		Assert.InRange(p.z, 0, 39);
		Assert.Equal(Mathf.Round(p.x + p.y + p.z), p.x + p.y + p.z);

		player.transform.position = Vector3.zero;
		// Releasing, running a frame and pressing again makes a second click: a second flash and a
		// new landing.
		Host.ReleaseMouseButton(0);
		Host.Frame();
		Host.PressMouseButton(0);
		Host.RunFor(1.1f);
		Assert.Equal(2, cam.Played.Count);
		Assert.InRange(player.transform.position.x, 100, 139);
	}

	static (GameObject hostess, GameObject marker, Animation cam, Transform joueur) Hostess(string type)
	{
		Animation cam = Cam();
		GameObject hostess = Kit.Obj("hostess");
		hostess.AddComponent<AudioSource>();
		GameObject marker = Kit.Obj("?");
		dynamic h = Add(hostess, type);
		h.bonjourVoyageur = new AudioClip("bonjour");
		h.cEstTresSimple = new AudioClip("simple");
		h.interro = marker;
		h.joueur = Kit.Obj("joueur").transform;
		h.destination1 = Kit.Obj("d1").transform;
		h.destination1.position = new Vector3(1, 2, 3);
		// The four page textures are set by reflection because their field names are built from
		// the loop index; they are named page1 to page4.
		for (int i = 1; i <= 4; i++) ((object)h).GetType().GetField("image" + i).SetValue(h, new Texture2D(8, 8) { name = "page" + i });
		// This frame runs the hostess's start.
		Host.Frame();
		return (hostess, marker, cam, h.joueur);
	}

	// Job 23: a click plays the greeting and opens the window, hiding the marker; "Au revoir" closes it and shows the marker.
	[Theory]
	[InlineData("HostessHelpSimple")]
	[InlineData("HostessHelpTeleport")]
	[InlineData("CoupoleOneGuide")]
	[InlineData("CoupoleTwoGuide")]
	[InlineData("ShipTransferHelp")]
	[InlineData("ShipWelcomeGuide")]
	public void HostessGreetsAndSaysGoodbye(string type)
	{
		var (hostess, marker, _, _) = Hostess(type);
		// The window titled "Hotesse d'accueil" is not drawn before a click.
		Assert.False(Host.WasDrawn("Hotesse d'accueil"));
		Host.Send(hostess, "OnMouseDown");
		Assert.Equal(new[] { "bonjour" }, hostess.audio.Played);
		// The window appears on the frame after the click, and the marker is hidden.
		Host.Frame();
		Assert.True(Host.WasDrawn("Hotesse d'accueil"));
		Assert.False(marker.activeSelf);
		Host.ClickButton("Au revoir");
		// Two frames after "Au revoir" the window is gone and the marker shows again.
		Host.Frames(2);
		Assert.False(Host.WasDrawn("Hotesse d'accueil"));
		Assert.True(marker.activeSelf);
	}

	// Job 23: HostessHelpSimple's four help pages end on "Merci !"; its teleport moves the player to destination1 1 s after the camera effect.
	[Fact]
	public void HostessHelpPagesAndTeleport()
	{
		var (hostess, marker, cam, joueur) = Hostess("HostessHelpSimple");
		Host.Send(hostess, "OnMouseDown");
		Host.Frame();
		Host.ClickButton("Comment deplacer mon avatar ?");
		Host.Frame();
		// Choosing the help plays the "simple" clip.
		Assert.Equal("simple", hostess.audio.Played.Last());
		for (int i = 1; i <= 4; i++)
		{
			// Page i shows texture page i; "Suivant >>" moves on three times and "Merci !" closes
			// after page 4.
			Assert.Equal("page" + i, Host.Drawn.Last(c => c.Kind == "Box").Text);
			Host.ClickButton(i < 4 ? "Suivant >>" : "Merci !");
			Host.Frames(2);
		}
		Assert.Empty(Host.Drawn);
		Assert.True(marker.activeSelf);

		Host.Send(hostess, "OnMouseDown");
		Host.Frame();
		Host.ClickButton("Je voudrais me teleporter");
		Host.Frame();
		// "Stars Temple" plays the flash, and 1 s later the joueur stands on destination1 at (1,
		// 2, 3).
		Host.ClickButton("Stars Temple");
		Host.Frame();
		Assert.Equal(new[] { "flash" }, cam.Played);
		Host.RunFor(1f);
		Assert.True(joueur.position == new Vector3(1, 2, 3));
	}

	// Job 24: from day each "Time" click applies the next preset: dusk, night, dawn, day, with only its own active lights on;
	// hidden without the GUI switch.
	[Fact]
	public void TimeButtonCyclesThePresets()
	{
		GameObject o = Kit.Obj("sky");
		// The object is kept inactive while its fields are set, so its start sees the full
		// configuration once activated.
		o.SetActive(false);
		DayNightSwitch d = o.AddComponent<DayNightSwitch>();
		// Preset i (aube 0, jour 1, crepuscule 2, nuit 3) gets fog density i+1, fog color (i, 0,
		// 0) and ambient light (0, i, 0).
		string[] names = { "aube", "jour", "crepuscule", "nuit" };
		GameObject[] on = names.Select(n => Kit.Obj(n + "On")).ToArray(), off = names.Select(n => Kit.Obj(n + "Off")).ToArray();
		GameObject all = Kit.Obj("all");
		void Set(string field, object v) => typeof(DayNightSwitch).GetField(field).SetValue(d, v);
		for (int i = 0; i < 4; i++)
		{
			Set("skybox_" + (i + 1), new Material { name = names[i] });
			Set("fogDensity_" + (i + 1), i + 1f);
			Set("fogColor_" + (i + 1), new Color(i, 0, 0));
			Set("ambientLight_" + (i + 1), new Color(0, i, 0));
			Set(names[i] + "ActiveLights", on[i]);
			Set(names[i] + "InactiveLights", off[i]);
		}
		d.allLights = all;
		o.SetActive(true);
		// Activation turns every light group off.
		Assert.DoesNotContain(on.Concat(off).Append(all), g => g.activeSelf);
		Host.Frame();
		// Without StaticSwitches.display no "Time" button is drawn.
		Assert.False(Host.WasDrawn("Time"));

		StaticSwitches.display = true;
		// Starting from day, clicks give crepuscule (2), nuit (3), aube (0), then jour (1).
		foreach (int i in new[] { 2, 3, 0, 1 })
		{
			Host.ClickButton("Time");
			Host.Frame();
			Assert.Equal(names[i], RenderSettings.skybox.name);
			Assert.Equal(i + 1f, RenderSettings.fogDensity);
			Assert.Equal(new Color(i, 0, 0), RenderSettings.fogColor);
			Assert.Equal(new Color(0, i, 0), RenderSettings.ambientLight);
			Assert.Equal(new[] { on[i] }, on.Where(g => g.activeSelf));
			// allLights is on only at night, index 3.
			Assert.Equal(i == 3, all.activeSelf);
		}
		Assert.DoesNotContain(off, g => g.activeSelf);
	}

	// Job 25: a collider entering a door's trigger plays "ouverture"+suffix and the door's sound; leaving plays "fermeture"+suffix.
	[Theory]
	[InlineData("")] [InlineData("01")] [InlineData("02")] [InlineData("03")] [InlineData("04")] [InlineData("05")] [InlineData("06")]
	[InlineData("07")] [InlineData("08")] [InlineData("09")] [InlineData("10")] [InlineData("11")] [InlineData("12")]
	public void DoorOpensAndCloses(string suffix)
	{
		GameObject porte = Kit.Obj("porte");
		porte.AddComponent<Animation>();
		porte.AddComponent<AudioSource>().clip = new AudioClip("grince");
		GameObject zone = Kit.Obj("zone");
		// An empty suffix selects Ouverture_Porte; "01" to "12" select the numbered doors and
		// their clip names.
		Add(zone, "Ouverture_Porte" + suffix).porte = porte;
		Collider ball = Kit.Obj("ball").AddComponent<BoxCollider>();
		Host.Send(zone, "OnTriggerEnter", ball);
		Assert.True(porte.animation.IsPlaying("ouverture" + suffix));
		// The door's sound plays once on entering and once more on leaving.
		Assert.Equal(1, porte.audio.PlayCount);
		Host.Send(zone, "OnTriggerExit", ball);
		Assert.True(porte.animation.IsPlaying("fermeture" + suffix));
		Assert.Equal(2, porte.audio.PlayCount);
	}

	// Job 25: the airlock opens and closes both doors; the button shows only while something is inside.
	[Fact]
	public void AirlockAndButtonFollowTheTrigger()
	{
		GameObject ext = Kit.Obj("ext"), inner = Kit.Obj("int"), bouton = Kit.Obj("bouton"), zone = Kit.Obj("zone");
		ext.AddComponent<Animation>();
		inner.AddComponent<Animation>();
		// The button is shown while something is inside and hidden when it leaves.
		SasOpenClose sas = zone.AddComponent<SasOpenClose>();
		sas.porteExt = ext;
		sas.porteInt = inner;
		zone.AddComponent<BoutonSwitch>().bouton = bouton;
		bouton.SetActive(false);
		Collider ball = Kit.Obj("ball").AddComponent<BoxCollider>();
		Host.Send(zone, "OnTriggerEnter", ball);
		Assert.True(ext.animation.IsPlaying("PorteExtOpen") && inner.animation.IsPlaying("PorteIntOpen"));
		Assert.True(bouton.activeSelf);
		Host.Send(zone, "OnTriggerExit", ball);
		Assert.True(ext.animation.IsPlaying("PorteExtClose") && inner.animation.IsPlaying("PorteIntClose"));
		Assert.False(bouton.activeSelf);
	}

	// Job 26: each turning script's rotation after 5 frames is its per-frame step (degrees) taken 5 times.
	[Theory]
	[InlineData("SpinOnXAxis", 5, 0, 0)]
	[InlineData("SpinOnYAxis", 0, 5, 0)]
	[InlineData("SpinOnZAxis", 0, 0, 5)]
	[InlineData("SpinYAxisTen", 0, 5, 0)]
	[InlineData("TournerY06", 0, 5, 0)]
	[InlineData("TournerZ06", 0, 0, 1)]
	[InlineData("Tournegcoteef", 1, 0, 0)]
	[InlineData("Ycouplole07", 0, 5, 0)]
	[InlineData("Xeffet", 5, 0, 0)]
	[InlineData("RotationZ08", 0, 0, 1)]
	[InlineData("tourdroite2", 0, 0.08f, 0)]
	[InlineData("tourdroiteef1", 0, 0.02f, 0)]
	[InlineData("tourgaucheef", 0, -0.02f, 0)]
	[InlineData("RotateObjectright12", 0, 0.2f, 0)]
	[InlineData("RotateObjeccoup12", -1, 0.2f, -1)]
	[InlineData("rotater", 0.02f, 0.02f, 0.02f)]
	public void SceneryTurnsByItsStep(string type, float x, float y, float z)
	{
		GameObject o = Kit.Obj("o");
		Add(o, type);
		Host.Frames(5);
		Quaternion q = Quaternion.identity;
		// The expected rotation applies the Euler step five times from identity; for SpinOnYAxis
		// that is 5 degrees a frame, 25 in all about Y.
		for (int i = 0; i < 5; i++) q = q * Quaternion.Euler(x, y, z);
		Quaternion r = o.transform.rotation;
		// The summed absolute differences of the four components must stay under 1e-4.
		Assert.True(Math.Abs(r.x - q.x) + Math.Abs(r.y - q.y) + Math.Abs(r.z - q.z) + Math.Abs(r.w - q.w) < 1e-4, r + " vs " + q);
	}

	// Job 26: rotater in manual mode turns by the arrow axes only.
	[Fact]
	public void RotaterManualFollowsTheAxes()
	{
		GameObject o = Kit.Obj("o");
		o.AddComponent<rotater>().manual = true;
		Host.Frame();
		// Without axis input the manual rotater does not turn.
		Assert.True(o.transform.rotation == Quaternion.identity);
		Host.SetAxis("Horizontal", 1);
		Host.Frames(50);
		// Horizontal at 1 for 50 frames gives 1 degree about Y, that is 0.02 degree a frame.
		Assert.True(Vector3.Distance(o.transform.eulerAngles, new Vector3(0, 1, 0)) < 1e-3);
	}

	// Job 26: billboards face the camera (BillboardY turning about Y only); MoveToWaypoint heads for the next waypoint and wraps to the first.
	[Fact]
	public void BillboardsFaceTheCameraAndMoverFollowsWaypoints()
	{
		GameObject cam = Kit.Obj("cam");
		cam.transform.position = new Vector3(10, 5, 0);
		GameObject a = Kit.Obj("a"), b = Kit.Obj("b");
		a.AddComponent<Billboard_>().cam = cam.transform;
		b.AddComponent<BillboardY>().cameraToLookAt = cam.AddComponent<Camera>();
		GameObject mover = Kit.Obj("mover");
		MoveToWaypoint m = mover.AddComponent<MoveToWaypoint>();
		Transform w1 = Kit.Obj("w1").transform;
		w1.position = new Vector3(6.1f, 0, 0);
		m.waypoints = new[] { Kit.Obj("w0").transform, w1 };
		Host.Frame();
		// a looks straight at the camera at (10, 5, 0); b turns about Y only, so its forward is
		// (1, 0, 0).
		Assert.True(a.transform.forward == new Vector3(10, 5, 0).normalized);
		Assert.True(b.transform.forward == Vector3.right);

		Host.Frames(20);
		// After these 21 frames at 0.2 a frame, the mover is at x 4.2 on its way to w1 at 6.1.
		Assert.Equal(4.2f, mover.transform.position.x, 3);
		Host.Frames(2);
		// Dropping from 4.2 to 3.8 over two frames shows it is heading back to w0 at the origin.
		Assert.Equal(3.8f, mover.transform.position.x, 3);
	}

	// Job 27: the scrolling scripts set the bump and main offsets from Time.time * 0.1.
	[Theory]
	[InlineData("MouvTexture08", -7, 10)]
	[InlineData("ScrollTextureOffset", -7, 10)]
	[InlineData("UVScrolleef", -1, 3)]
	[InlineData("UVScrollercoup07", -7, -10)]
	public void TextureOffsetsFollowTime(string type, float bumpDiv, float mainDiv)
	{
		GameObject o = Kit.Obj("o");
		o.AddComponent<MeshRenderer>();
		Add(o, type);
		Host.Frames(50);
		// 50 frames give Time.time 1, so n = 0.1; for MouvTexture08 the bump offset is (0.1 / -7,
		// 0.1).
		float n = 0.1f;
		Assert.True(o.renderer.material.GetTextureOffset("_BumpMap") == new Vector2(n / bumpDiv, n));
		Assert.True(o.renderer.material.GetTextureOffset("_MainTex") == new Vector2(n / mainDiv, n));
	}

	// Job 27: WaterFlow follows time; Animatetexture and TextureAnimator step frames at 10 per second and wrap; video2 plays its movie looped.
	[Fact]
	public void AnimatedTexturesStepAndTheMovieLoops()
	{
		GameObject water = Kit.Obj("water"), tiles = Kit.Obj("tiles"), gui = Kit.Obj("gui"), screen = Kit.Obj("screen");
		water.AddComponent<MeshRenderer>();
		water.AddComponent<WaterFlow>();
		tiles.AddComponent<MeshRenderer>();
		tiles.AddComponent<Animatetexture>();
		gui.AddComponent<GUITexture>();
		gui.AddComponent<TextureAnimator>().frames = Enumerable.Range(0, 3).Select(i => new Texture2D(1, 1) { name = "f" + i }).ToArray();
		screen.AddComponent<MeshRenderer>();
		MovieTexture movie = new MovieTexture();
		screen.AddComponent<video2>().movieTexture = movie;

		// 13 frames give Time.time 0.26: water offset (0.026, -0.026); tile 2 of 4 gives offset
		// 0.5 and scale 0.25; frame 2 of 3 is f2.
		Host.Frames(13);
		Assert.True(water.renderer.material.mainTextureOffset == new Vector2(0.026f, -0.026f));
		Assert.True(tiles.renderer.material.GetTextureOffset("_MainTex") == new Vector2(0.5f, 0));
		Assert.True(tiles.renderer.material.GetTextureScale("_MainTex") == new Vector2(0.25f, 1));
		Assert.Equal("f2", gui.guiTexture.texture.name);
		Assert.True(movie.isPlaying && movie.loop);
		Assert.Same(movie, screen.renderer.material.mainTexture);

		// At 21 frames Time.time is 0.42, so step 4: 4 wraps to tile 0 of 4 and to frame 1 of 3.
		Host.Frames(8);
		Assert.True(tiles.renderer.material.GetTextureOffset("_MainTex") == Vector2.zero);
		Assert.Equal("f1", gui.guiTexture.texture.name);
	}
}
