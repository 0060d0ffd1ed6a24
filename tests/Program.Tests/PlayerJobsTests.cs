using UnityEngine;
using Xunit;

// Jobs 12-18: moving the avatar, its animations, the follow camera, seats, water, gravity zones, the elevator.
public class PlayerJobsTests
{
	public PlayerJobsTests() { Kit.ResetWorld(); }

	// The local player as the prefab holds it: controller, mover, Vitesse clips on it, the avatar model below.
	static GameObject Player(Vector3 at)
	{
		GameObject p = Kit.Obj("Player", "Player");
		p.transform.position = at;
		p.AddComponent<CharacterController>();
		p.AddComponent<Animation>();
		p.AddComponent<MAv_UniversalMove_01>().speed = 10;
		GameObject avatar = Kit.Obj("avatar", "localAvatar", p.transform);
		avatar.AddComponent<Animation>();
		avatar.AddComponent<SimpleMove06_Anims>();
		return p;
	}

	static Animation Avatar(GameObject p) { return p.transform.Find("avatar").animation; }
	static MAv_UniversalMove_01 Mover(GameObject p) { return p.GetComponent<MAv_UniversalMove_01>(); }

	static WowCamera_003 Cam()
	{
		GameObject c = Kit.Obj("Main Camera", "MainCamera");
		c.AddComponent<Camera>();
		return c.AddComponent<WowCamera_003>();
	}

	static void Ground() { Kit.Obj("ground").AddComponent<BoxCollider>().size = new Vector3(100, 1, 100); }

	static GameObject With<T>(string name, string tag = null) where T : Component
	{
		GameObject g = Kit.Obj(name, tag);
		g.AddComponent<T>();
		return g;
	}

	// Scripts run without their errors, but for the avatar's missing network synchronizer.
	static void NoErrors()
	{
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:") && !l.Contains("has no receiver"));
	}

	// Job 12: x on the ground sits; Vertical stands up and walks or runs as StaticSwitches.walking says; space climbs and flies, then gravity goes off; x descends.
	// The avatar animates whatever other child the player holds after it.
	[Fact]
	public void VerticalAxisWalksOrRunsSpaceFliesXDescends()
	{
		Ground();
		GameObject p = Player(new Vector3(0, 1.5f, 0));
		Kit.Obj("nameLabel", null, p.transform);
		Animation anim = Avatar(p);
		Host.Frames(2);
		Host.TapKey(KeyCode.X);
		Host.Frames(3);
		Assert.True(anim.IsPlaying("lotus"));
		Host.SetAxis("Vertical", 1);
		Host.Frames(3);
		Assert.True(p.transform.position.z > 0.1f);
		Assert.Equal(1.5f, p.transform.position.y, 3);
		Assert.True(anim.IsPlaying("walk"));
		StaticSwitches.walking = false;
		Host.Frame();
		Assert.True(anim.IsPlaying("run"));

		Host.PressKey(KeyCode.Space);
		Host.Frames(30);
		Assert.True(p.transform.position.y > 3);
		Assert.True(anim.IsPlaying("fly"));
		Assert.False(Mover(p).gravityField);

		Host.ReleaseKey(KeyCode.Space);
		Host.SetAxis("Vertical", 0);
		Host.Frame();
		float y = p.transform.position.y;
		Host.Frames(3);
		Assert.Equal(y, p.transform.position.y, 3);
		Assert.True(anim.IsPlaying("flyidle"));
		Host.PressKey(KeyCode.X);
		Host.Frames(3);
		Assert.True(p.transform.position.y < y - 0.5f);
		NoErrors();
	}

	// Jobs 12, 14 and 16: in the water trigger the player swims without gravity and the camera is lowered; out, both come back.
	[Fact]
	public void WaterTriggerSwimsWithoutGravityAndLowersTheCamera()
	{
		GameObject p = Player(new Vector3(0, 5, 0));
		WowCamera_003 cam = Cam();
		GameObject water = With<WaterSwimTrigger>("water", "WaterTrig");
		water.AddComponent<BoxCollider>().isTrigger = true;
		Host.Frame();
		Host.Send(water, "OnTriggerEnter", p);
		Host.SetAxis("Vertical", 1);
		Host.Frames(2);
		Assert.True(StaticSwitches.swimming);
		Assert.False(Mover(p).gravityField);
		Assert.True(Avatar(p).IsPlaying("swim"));
		Assert.Equal(p.transform.position.y + 1, cam.transform.position.y, 3);
		float y = p.transform.position.y;
		Host.SetAxis("Vertical", 0);
		Host.Frames(2);
		Assert.True(Avatar(p).IsPlaying("swimidle"));
		Assert.Equal(y, p.transform.position.y, 3);

		Host.Send(water, "OnTriggerExit", p);
		Assert.False(StaticSwitches.swimming);
		Assert.True(Mover(p).gravityField);
		Assert.Equal(3.5f, cam.targetHeight);
		NoErrors();
	}

	// Job 14: the camera stays maxDistance behind the player and targetHeight above it, looking at it, as it moves and turns.
	[Fact]
	public void CameraFollowsBehindThePlayer()
	{
		Ground();
		GameObject p = Player(new Vector3(0, 1.5f, 0));
		WowCamera_003 cam = Cam();
		Host.SetAxis("Vertical", 1);
		Host.SetAxis("Horizontal", 1);
		Host.Frames(10);
		Transform t = p.transform;
		Vector3 aim = t.position + Vector3.up * 3.5f;
		Assert.True(t.position.z > 0.5f && t.eulerAngles.y > 10);
		Assert.True(Vector3.Distance(aim - t.forward * 20, cam.transform.position) < 0.01f);
		Assert.True(Vector3.Distance(cam.transform.forward, t.forward) < 0.01f);
	}

	// Job 13: the anims menu plays a dance on the player and keeps the mover from overriding it; Close plays idle.
	[Fact]
	public void AnimsMenuDancesAndCloses()
	{
		GameObject p = Player(new Vector3(0, 5, 0));
		p.AddComponent<AnimsGUI>();
		Host.Frame();
		Assert.False(Host.WasDrawn("Player\nAnims"));
		StaticSwitches.display = true;
		Host.ClickButton("Player\nAnims");
		Host.Frame();
		Assert.True(Host.WasDrawn("Dance 1"));
		Host.ClickButton("Dance 1");
		Host.Frames(3);
		Assert.True(Avatar(p).IsPlaying("dance1"));
		Assert.True(Mover(p).externalAnims);
		Assert.False(Host.WasDrawn("Dance 1"));

		Host.ClickButton("Player\nAnims");
		Host.Frame();
		Host.ClickButton("Close");
		Host.Frame();
		Assert.False(Mover(p).externalAnims);
		Assert.True(Avatar(p).IsPlaying("idle"));
		NoErrors();
	}

	// Job 13: a player whose grandparent is a chair sits; elsewhere it does not.
	[Fact]
	public void PlayerOnAChairSits()
	{
		GameObject chair = Kit.Obj("chair", "chair");
		GameObject p = Player(Vector3.zero);
		p.transform.parent = chair.transform;
		p.transform.Find("avatar").gameObject.AddComponent<AmISit>();
		GameObject other = Player(Vector3.zero);
		other.transform.parent = Kit.Obj("bench").transform;
		other.transform.Find("avatar").gameObject.AddComponent<AmISit>();
		Host.Frame();
		Assert.True(Avatar(p).IsPlaying("sit"));
		Assert.DoesNotContain("sit", Avatar(other).Played);
	}

	// Job 13: ANiMFAST sets the Ambient clip's speed; AnimBlend crossfades fly 0.5 s after it starts.
	[Fact]
	public void AmbientSpeedAndDelayedFly()
	{
		GameObject g = With<Animation>("creature");
		g.AddComponent<ANiMFAST>().speeed = 0.5f;
		g.AddComponent<AnimBlend>();
		Host.Frames(20);
		Assert.Equal(0.5f, g.animation["Ambient"].speed);
		Assert.False(g.animation.IsPlaying("fly"));
		Host.Frames(6);
		Assert.True(g.animation.IsPlaying("fly"));
	}

	// Job 15: a click on the seat seats the player, the vessel under it, gravity off, the camera further;
	// in an AttachTrigger (only with the vessel under the player) LOCK hangs the element under the vessel, UNLOCK releases it;
	// Off Seat restores the Off values.
	[Fact]
	public void SeatCarriesTheVesselAndAttachTriggerLocksAnElement()
	{
		GameObject p = Player(Vector3.zero);
		WowCamera_003 cam = Cam();
		GameObject vessel = Kit.Obj("ship", "Vessel");
		GameObject seat = Kit.Obj("seat", null, vessel.transform);
		seat.transform.position = new Vector3(5, 2, 0);
		MoveVehicleMonoPlay m = seat.AddComponent<MoveVehicleMonoPlay>();
		m.vehicleTagName = "Vessel";
		m.maxCamDistance = 40;
		m.maxCamDistanceOff = 20;
		m.speedOff = 10;
		m.gravityOff = 10;
		m.gravityFieldOff = true;
		GameObject zone = With<BoxCollider>("dock");
		AttachTrigger at = zone.AddComponent<AttachTrigger>();
		at.elementToAttach = Kit.Obj("crate").transform;
		Host.Frame();
		Host.Send(zone, "OnTriggerEnter", p);
		Host.Frame();
		Assert.False(Host.WasDrawn("LOCK"));

		Host.Send(seat, "OnMouseDown");
		Host.Frame();
		Assert.Equal(new Vector3(5, 2, 0), p.transform.position);
		Assert.Same(p.transform, vessel.transform.parent);
		Assert.False(Mover(p).gravityField);
		Assert.True(Mover(p).drivingVessel);
		Assert.Equal(40f, Vector3.Distance(p.transform.position + Vector3.up * 3.5f, cam.transform.position), 3);
		Assert.True(Avatar(p).IsPlaying("lotus"));

		Host.Send(zone, "OnTriggerEnter", p);
		Host.ClickButton("LOCK");
		Host.Frame();
		Host.Send(zone, "OnTriggerStay", p);
		Assert.Same(vessel.transform, at.elementToAttach.parent);
		Host.ClickButton("UN\nLOCK");
		Host.Frame();
		Assert.Null(at.elementToAttach.parent);

		Host.ClickButton("Off\nSeat");
		Host.Frame();
		Assert.Null(vessel.transform.parent);
		Assert.True(Mover(p).gravityField);
		Assert.Equal(10f, Mover(p).speed);
		Assert.Equal(20f, cam.maxDistance);
		Assert.False(m.seatBusy);
		Assert.True(Avatar(p).IsPlaying("flyidle"));
		NoErrors();
	}

	static GameObject Sound(string name)
	{
		GameObject g = With<AudioSource>(name);
		g.AddComponent<Animation>();
		return g;
	}

	// Job 16: WaterZone's enter sets the underwater fog, the blur and the inner water and sounds; exit reverses;
	// flou does the same look; SortieEau turns the blur off.
	[Fact]
	public void WaterZoneSwitchesTheUnderwaterLook()
	{
		GameObject p = Player(Vector3.zero);
		GameObject blur = With<Dream>("blur");
		GameObject inner = Kit.Obj("eauInt"), outer = Kit.Obj("eauExt");
		WaterZone z = Kit.Obj("zone").AddComponent<WaterZone>();
		z.fogSousEauCoul = Color.blue;
		z.fogDehorsCoul = Color.white;
		z.blurEffect = blur; z.eauInt = inner; z.eauExt = outer;
		z.musiqueExt = Sound("musiqueExt"); z.sonPlonge = Sound("plonge"); z.sonSors = Sound("sors");
		z.sonAmbianceSurface = Sound("surface"); z.musiqueInt = Sound("musiqueInt");
		Host.Frame();
		Assert.False(blur.GetComponent<Dream>().enabled);

		Host.Send(z.gameObject, "OnTriggerEnter", p);
		Assert.Equal(0.005f, RenderSettings.fogDensity);
		Assert.Equal(Color.blue, RenderSettings.fogColor);
		Assert.True(blur.GetComponent<Dream>().enabled);
		Assert.True(inner.activeSelf && !outer.activeSelf);
		Assert.Equal(0f, z.musiqueExt.audio.volume);
		Assert.True(z.sonPlonge.audio.isPlaying);
		Assert.True(z.musiqueInt.animation.IsPlaying("FadeIn6"));

		Host.Send(z.gameObject, "OnTriggerExit", p);
		Assert.Equal(0.0003f, RenderSettings.fogDensity);
		Assert.False(blur.GetComponent<Dream>().enabled);
		Assert.True(!inner.activeSelf && outer.activeSelf);
		Assert.False(z.musiqueInt.animation.IsPlaying("FadeIn6"));

		flou f = Kit.Obj("flou").AddComponent<flou>();
		f.blurEffect = blur; f.eauInt = inner; f.eauExt = outer;
		Host.Send(f.gameObject, "OnTriggerEnter", p);
		Assert.True(blur.GetComponent<Dream>().enabled && inner.activeSelf && !outer.activeSelf);
		SortieEau s = Kit.Obj("sortie").AddComponent<SortieEau>();
		s.blurEffect = blur;
		Host.Frame();
		blur.GetComponent<Dream>().enabled = true;
		RenderSettings.fogDensity = 1;
		Host.Send(s.gameObject, "OnTriggerEnter", p);
		Assert.False(blur.GetComponent<Dream>().enabled);
		Assert.Equal(0.0003f, RenderSettings.fogDensity);
		NoErrors();
	}

	// Job 16: EauTrigger swaps the water meshes both ways; OptimisExtInt shows the active asteroid and water.
	[Fact]
	public void WaterMeshesSwap()
	{
		EauTrigger e = Kit.Obj("eau").AddComponent<EauTrigger>();
		e.eauInt = Kit.Obj("int"); e.eauExt = Kit.Obj("ext");
		Host.Send(e.gameObject, "OnTriggerEnter", Kit.Obj("someone"));
		Assert.True(e.eauInt.activeSelf && !e.eauExt.activeSelf);
		Host.Send(e.gameObject, "OnTriggerExit", Kit.Obj("someone"));
		Assert.True(!e.eauInt.activeSelf && e.eauExt.activeSelf);

		OptimisExtInt o = Kit.Obj("optim").AddComponent<OptimisExtInt>();
		o.asteroideActif = Kit.Obj("a1"); o.eauActive = Kit.Obj("e1");
		o.asteroideInactif = Kit.Obj("a0"); o.eauInactive = Kit.Obj("e0");
		o.asteroideActif.SetActive(false);
		o.eauActive.SetActive(false);
		Host.Send(o.gameObject, "OnTriggerEnter", With<BoxCollider>("someone"));
		Assert.True(o.asteroideActif.activeSelf && o.eauActive.activeSelf);
		Assert.False(o.asteroideInactif.activeSelf || o.eauInactive.activeSelf);
	}

	// Job 16: leaving a DeepSwitch/WaterSwitch swaps surface and deep ambience each way, and does nothing while the button of that side is shown.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AmbienceSwitchesOnExit(bool deep)
	{
		GameObject g = Kit.Obj("switch");
		GameObject sw = Kit.Obj("sw"), sw2 = Kit.Obj("sw2"), bExt = Kit.Obj("bExt"), bInt = Kit.Obj("bInt");
		GameObject surface = Sound("surface"), deepSound = Sound("deep");
		if (deep)
		{
			DeepSwitch d = g.AddComponent<DeepSwitch>();
			d.switcheur = sw; d.switcheur2 = sw2; d.boutonExt = bExt; d.boutonInt = bInt;
			d.sonSurface = surface; d.sonDeep = deepSound; d.musiqueDeep = Sound("mDeep"); d.musiqueBase = Sound("mBase");
		}
		else
		{
			WaterSwitch w = g.AddComponent<WaterSwitch>();
			w.switcheur = sw; w.switcheur2 = sw2; w.boutonExt = bExt; w.boutonInt = bInt;
			w.sonSurface = surface; w.sonDeep = deepSound;
		}
		GameObject p = With<BoxCollider>("Player", "Player");

		Host.Send(g, "OnTriggerExit", p);
		Assert.Empty(surface.animation.Played);
		bInt.SetActive(false);
		Host.Send(g, "OnTriggerExit", p);
		Assert.True(surface.animation.IsPlaying("FadeIn3") && deepSound.animation.IsPlaying("FadeOut3"));
		Assert.False(sw.activeSelf || sw2.activeSelf);

		Host.Send(g, "OnTriggerExit", p);
		Assert.False(sw.activeSelf);
		bExt.SetActive(false);
		Host.Send(g, "OnTriggerExit", p);
		Assert.True(deepSound.animation.IsPlaying("FadeIn3") && surface.animation.IsPlaying("FadeOut3"));
		Assert.True(sw.activeSelf && sw2.activeSelf);
	}

	// Job 17: a Player entering the arrival zone gets the zone's sky, fog, light, facing and speed clip, loses gravity
	// if the zone says so, and takes the zone's animation while it stays; FloorTrigger restores gravity 10 and the field.
	[Fact]
	public void ArrivalZoneSetsTheSkyAndFloorTriggerRestoresGravity()
	{
		GameObject p = Player(new Vector3(0, 5, 0));
		GravityAtArrival z = Kit.Obj("arrival").AddComponent<GravityAtArrival>();
		z.gravityAtArrival = false;
		z.Y_PlayerRotation = 90;
		z.skybox_1 = new Material();
		z.fogDensity_1 = 0.02f;
		z.ambientLight_1 = Color.red;
		z.vitesse = GravityAtArrival.SpeedFromHere.Vitesse_03;
		z.animation = GravityAtArrival.CharacterState.Lotus;
		FloorTrigger floor = Kit.Obj("floor").AddComponent<FloorTrigger>();
		Host.Frame();

		Host.Send(z.gameObject, "OnTriggerEnter", p);
		Assert.Same(z.skybox_1, RenderSettings.skybox);
		Assert.True(RenderSettings.fog);
		Assert.Equal(0.02f, RenderSettings.fogDensity);
		Assert.Equal(Color.red, RenderSettings.ambientLight);
		Assert.Equal(90f, p.transform.eulerAngles.y, 3);
		Assert.False(StaticSwitches.walking);
		Assert.True(p.animation.IsPlaying("Vitesse3"));
		Assert.False(Mover(p).gravityField);
		Host.Send(z.gameObject, "OnTriggerStay", p);
		Assert.True(Avatar(p).IsPlaying("lotus"));

		Mover(p).gravity = 0;
		Host.Send(floor.gameObject, "OnTriggerEnter", p);
		Host.Send(floor.gameObject, "OnTriggerStay", p);
		Assert.True(p.animation.IsPlaying("Vitesse1"));
		Assert.Equal(10f, Mover(p).gravity);
		Assert.True(Mover(p).gravityField);
		Assert.True(StaticSwitches.elevatorInOut);
		NoErrors();
	}

	static ElevatorEntranceTrigger Entrance(string floor)
	{
		ElevatorEntranceTrigger e = Kit.Obj("entrance" + floor).AddComponent<ElevatorEntranceTrigger>();
		e.floorNumberYouAre = floor;
		return e;
	}

	// Job 18: a Player in the entrance at floor 0 types a floor and Enter; the car goes to floor x floorHeight + zero
	// + compensation (a floor above the top stops at the top) and stops when it is at that floor.
	[Theory]
	[InlineData("2", 2)]
	[InlineData("9", 3)]
	public void ElevatorGoesToTheTypedFloor(string typed, int floor)
	{
		GameObject p = Player(Vector3.zero);
		ElevatorControlCenter_02 car = p.AddComponent<ElevatorControlCenter_02>();
		car.floorHeight = 4; car.coefCompensation = 0.5f; car.topFloorNumber = 3;
		With<ElevatorZeroReference>("zero").transform.position = new Vector3(0, 10, 0);
		ElevatorEntranceTrigger ground = Entrance("0"), arrival = Entrance(floor.ToString());
		Host.Frame();

		Host.Send(ground.gameObject, "OnTriggerStay", p);
		Host.Type(0, typed);
		Host.SendKeyEvent(KeyCode.Return);
		Host.Frame();
		Assert.True(car.go);
		Assert.False(Mover(p).gravityField);
		Host.Send(ground.gameObject, "OnTriggerExit", p);
		Host.RunFor(3);
		float target = floor * 4 + 0.5f + 10;
		Assert.Equal(target, p.transform.position.y, 2);
		Host.Send(arrival.gameObject, "OnTriggerStay", p);
		Host.Frame();
		Assert.False(car.go);
		Assert.Equal("", car.destinationFloor);
		NoErrors();
	}
}
