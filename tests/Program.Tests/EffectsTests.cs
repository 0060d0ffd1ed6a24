/*
 * xUnit tests for the effect, alert, UI-event and tool scripts. Each test builds a small scene
 * with the Kit helpers and drives it through Host by stepping frames or seconds, tapping keys,
 * clicking buttons or sending messages. It then asserts on the animation names played, active
 * flags, log lines and static fields. xUnit makes a new instance for each test, so the constructor
 * resets the world every time. Statics that scripts keep across instances, such as alerte,
 * question1 or auractive, are also cleared by hand in the tests that read them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	public EffectsTests() { Kit.ResetWorld(); }

	/// <summary>
	/// Creates a fresh named object and returns only the added component; reach the object through
	/// its gameObject.
	/// </summary>
	static T Add<T>(string name) where T : Component { return Kit.Obj(name).AddComponent<T>(); }

	/// <summary>
	/// Makes an inactive object, used for prefab holders and for targets a script is expected to
	/// switch on, so an active result can only come from the script.
	/// </summary>
	static GameObject Off(string name, Transform parent = null)
	{
		var g = Kit.Obj(name, null, parent);
		g.active = false;
		return g;
	}

	// An object with an Animation and an AudioSource.
	static GameObject Anim(string name, Transform parent = null)
	{
		var g = Kit.Obj(name, null, parent);
		g.AddComponent<Animation>();
		g.AddComponent<AudioSource>();
		return g;
	}

	/// <summary>
	/// Returns null when nothing has been played yet, so an assertion against a clip name fails
	/// rather than throwing.
	/// </summary>
	static string Last(GameObject g) { return g.animation.Played.LastOrDefault(); }

	/// <summary>
	/// Writes a public field by reflection so numbered fields such as OnLight1..OnLight8 or
	/// emitter01..emitter19 can be filled in a loop; a misspelt name makes GetField return null and
	/// the call throw.
	/// </summary>
	static void Set(object o, string field, object value) { o.GetType().GetField(field).SetValue(o, value); }

	// Job 28: the files are read (the shipped ones hold 1), a value outside (0, 10] counts 0, the
	// files are reread every 10 s and summed into megaScore every 15 s.
	[Fact]
	public void ScoresFromTheFilesAreSummedEvery15Seconds()
	{
		// The scripts are pointed at copies in a temporary folder, so the shipped Magnitude files
		// are only read, never rewritten.
		string dir = Directory.CreateTempSubdirectory().FullName;
		// Traced through the (0, 10] rule: 2 + 10 + 0 (12 is too big) + 0 (-1 is too small) + 3.5
		// = 15.5.
		string[] values = { "2", "10", "12", "-1", "3.5" };
		var central = Add<CentraliseurNoir>("CentraliseurNoir");
		for (int i = 1; i <= 5; i++)
		{
			Assert.Equal("1", File.ReadAllText("Magnitude" + i + ".txt").Trim());
			File.WriteAllText(Path.Combine(dir, "Magnitude" + i + ".txt"), values[i - 1]);
			// Score1 to Score5 are separate types fetched by name from Score1's assembly, so
			// dynamic is used to set their fields.
			dynamic score = Kit.Obj("score" + i).AddComponent(typeof(Score1).Assembly.GetType("Score" + i));
			score.fileName = Path.Combine(dir, "Magnitude" + i + ".txt");
			score.centraliseurNoir = central.gameObject;
		}
		// One frame is enough for the first read and the first sum.
		Host.Frame();
		Assert.Equal(15.5f, CentraliseurNoir.megaScore);

		// File 1 drops to 0 and file 3 to 7. After 11 s the reread has updated score3, but
		// megaScore keeps 15.5 until the 15 s sum. After 16 s the sum is 0 + 10 + 7 + 0 + 3.5 =
		// 20.5.
		File.WriteAllText(Path.Combine(dir, "Magnitude1.txt"), "0");
		File.WriteAllText(Path.Combine(dir, "Magnitude3.txt"), "7");
		Host.RunFor(11);
		Assert.Equal(7f, CentraliseurNoir.score3);
		Assert.Equal(15.5f, CentraliseurNoir.megaScore);
		Host.RunFor(5);
		Assert.Equal(20.5f, CentraliseurNoir.megaScore);
		Directory.Delete(dir, true);
	}

	// Job 28: after F11 the 25 s check lets the cloud turn; after F9 it scales and launches the
	// formalisation and hands on to the next cloud.
	[Fact]
	public void F9LetsTheCloudFormaliseAndHandOn()
	{
		var central = Add<CentraliseurNoir>("CentraliseurNoir").gameObject;
		// Only score1 is non-zero, so the grading that follows depends on this one value.
		CentraliseurNoir.score1 = 20;
		CentraliseurNoir.score2 = CentraliseurNoir.score3 = CentraliseurNoir.score4 = CentraliseurNoir.score5 = 0;
		// The next cloud starts disabled with both busy flags set, so next.enabled at the end can
		// only come from the hand-on by the first cloud.
		var next = Add<NuageIA>("next");
		next.formalisation = Off("form2");
		next.centraliseurNoir = central;
		next.enabled = false;
		next.time1busy = next.time2busy = true;
		var cloud = Add<NuageIA>("cloud");
		cloud.formalisation = Off("form");
		cloud.preformel = Anim("preformel");
		cloud.suivant = next.gameObject;
		cloud.centraliseurNoir = central;

		// The first 25.1 s run follows F11 alone and must leave the formalisation inactive. The
		// second run, after F9, is the one that scales and shows it.
		Host.TapKey(KeyCode.F11);
		Host.RunFor(25.1f);
		Assert.False(cloud.formalisation.active);
		Host.TapKey(KeyCode.F9);
		Host.RunFor(25.1f);
		Assert.Equal(new Vector3(20000, 20000, 20000), cloud.formalisation.transform.localScale);
		Assert.True(cloud.formalisation.active && !cloud.enabled && next.enabled);
		Assert.Contains("Nuage de Classe 2", Host.Log);
		Assert.Equal("Lancement", Last(cloud.preformel));
		// Counts every log line starting with megaScore1 over both runs; exactly three are
		// expected.
		Assert.Equal(3, Host.Log.Count(l => l.StartsWith("megaScore1")));
	}

	// Job 28: a "Nuage" entering Vigilance turns the lights ON, is graded and gets the ships of its
	// class (none out of the bands); FinOperation sends them back; 70 s on the lights go OFF.
	[Theory]
	[InlineData(5f, 1)]
	[InlineData(20f, 2)]
	[InlineData(30f, 3)]
	[InlineData(50f, 4)]
	[InlineData(1f, 0)]
	public void CloudInVigilanceStartsTheInterventionOfItsClass(float preclasse, int classe)
	{
		// These flags are statics and would carry over from an earlier test case.
		AlertCentralisor.alerte = AlertCentralisor.busy = AlertCentralisor.vigilance = false;
		var alert = Add<AlertCentralisor>("alert");
		for (int i = 1; i <= 8; i++)
		{
			Set(alert, "OnLight" + i, Anim("on" + i));
			Set(alert, "OffLight" + i, Anim("off" + i));
		}
		var hangar = Kit.Obj("hangar").transform;
		var fin = Add<FinOperation>("fin");
		fin.desactivation = Kit.Obj("lasers");
		for (int i = 1; i <= 4; i++)
		{
			var ship = Anim("ship" + i, hangar);
			// Each ship sits at x = i, so ship 4 must come back to (4, 0, 0) after FinOpe.
			ship.transform.position = new Vector3(i, 0, 0);
			ship.AddComponent<RetourMission>();
			Set(alert, "vaisseau" + i, ship.transform);
			// FinOperation's array is zero-based, so vaisseau[3] is the same ship as
			// alert.vaisseau4.
			fin.vaisseau[i - 1] = ship;
		}
		// The "Nuage" tag is what the test later expects to turn into "Mutant" and back.
		var cloud = Kit.Obj("cloud", "Nuage");
		cloud.transform.position = new Vector3(0, 100, 0);
		cloud.AddComponent<BoxCollider>();
		GetClass grade = cloud.AddComponent<GetClass>();
		grade.cible = Kit.Obj("form");
		// The grade reads the x scale, which is preclasse times 5000. For example, 20 gives 100000
		// and class 2, while 1 gives 5000 and class 0.
		grade.cible.transform.localScale = new Vector3(preclasse * 5000, 1, 1);
		var vigil = Kit.Obj("vigilance");
		vigil.AddComponent<Vigilance>();
		// One frame lets the scripts start before the trigger message is sent.
		Host.Frame();

		Host.Send(vigil, "OnTriggerEnter", cloud);
		Host.Frame();
		Assert.Equal("ON", Last(alert.OnLight1));
		// Grading and dispatch take up to 0.4 s after the lights come on.
		Host.RunFor(0.4f);
		Assert.Equal(classe, alert.classe);
		// Ship 4 is parented to the cloud exactly when a class was given; class 0 stops the test
		// here.
		Assert.Equal(classe > 0, alert.vaisseau4.parent == cloud.transform);
		if (classe == 0) return;
		Assert.Equal(new Vector3(0, 100, 0), alert.vaisseau4.position);
		Assert.Equal("InterventionAtk4", Last(alert.vaisseau4.gameObject));
		Assert.Equal("Mutant", cloud.tag);

		// FinOpe should turn the lasers off, clear the ship's retour flag and re-parent ship 4 to
		// the hangar at its old place.
		Host.Send(fin.gameObject, "FinOpe");
		Host.Frame();
		Assert.False(fin.desactivation.active || fin.vaisseau[3].GetComponent<RetourMission>().retour);
		Assert.Equal(hangar, alert.vaisseau4.parent);
		Assert.Equal(new Vector3(4, 0, 0), alert.vaisseau4.position);
		// Only after 70 s do the lights go OFF and the cloud get its "Nuage" tag back.
		Host.RunFor(70);
		Assert.Equal("OFF", Last(alert.OnLight1));
		Assert.Equal("Nuage", cloud.tag);
	}

	// Job 28: the intervention's animation events dock the ships, fire the lasers, light up.
	[Fact]
	public void InterventionEventsDockShipsFireLasersAndLight()
	{
		var si = Add<SpaceshipIntervention>("target");
		for (int i = 0; i < 4; i++) si.vaisseau[i] = Anim("ship" + i);
		Host.Send(si.gameObject, "Intervention");
		Host.RunFor(0.5f);
		// Index 2 is the third ship, so its clip is InterventionAtk3.
		Assert.Equal(si.transform, si.vaisseau[2].transform.parent);
		Assert.Equal("InterventionAtk3", Last(si.vaisseau[2]));

		var ln = Add<LazerNuage>("lazers");
		for (int i = 0; i < 8; i++) ln.lazer[i] = Anim("l" + i);
		ln.lazerB = Anim("lb"); ln.sonN = Anim("sn"); ln.sonB = Anim("sb"); ln.sonBlu = Anim("sbl");
		// The flash renderers start hidden, so an enabled one shows that the laser sequence lit
		// it.
		for (int i = 0; i < 4; i++) (ln.eclair[i] = Kit.Obj("e" + i)).AddComponent<MeshRenderer>().enabled = false;
		dynamic[] p = new dynamic[3];
		for (int i = 0; i < 3; i++)
		{
			// Lazer2Nuage to Lazer4Nuage are fetched by name. Each gets LazerP1 before the main
			// Lazer event, and after the run each has played its lazer 4 times and its lazerN 3
			// times.
			p[i] = Kit.Obj("p" + i).AddComponent(typeof(LazerNuage).Assembly.GetType("Lazer" + (i + 2) + "Nuage"));
			p[i].lazer = Anim("lazer" + i);
			p[i].lazerN = Anim("lazerN" + i);
			Host.Send(p[i].gameObject, "LazerP1");
		}
		Host.Send(ln.gameObject, "Lazer");
		// At 45.1 s the last laser has played three clips and flash 3 is on. It is off again 7 s
		// later.
		Host.RunFor(45.1f);
		Assert.Equal(3, ln.lazer[7].animation.Played.Count);
		Assert.Equal("LazerB", Last(ln.lazerB));
		Assert.True(ln.eclair[3].renderer.enabled);
		Host.RunFor(7);
		Assert.False(ln.eclair[3].renderer.enabled);
		foreach (dynamic c in p)
		{
			Assert.Equal(4, c.lazer.audio.PlayCount);
			Assert.Equal(3, c.lazerN.audio.PlayCount);
		}

		var vl = Add<VaisseauLumiere>("vl");
		for (int i = 0; i < 6; i++) vl.lumiere[i] = Anim("lum" + i);
		var na = Add<NuageLancerAnim>("na");
		na.nuageExt = Anim("ext"); na.nuageInt = Anim("int"); na.lumiere = Anim("lum");
		Host.Send(vl.gameObject, "VaisseauLight");
		Host.Send(na.gameObject, "NuageOn");
		Assert.Equal("VaisseauLumiere", Last(vl.lumiere[5]));
		Assert.Equal("NuageIntApparait", Last(na.nuageInt));
	}

	// Job 28: the star shows on hover, hides on exit; a click while shown answers the question.
	[Fact]
	public void StarHoverAndClickAnswerTheQuestion()
	{
		MouseGestion1.question1 = MouseGestion2.question2 = false;
		var m = Add<MouseGestion1>("star1");
		m.star = Anim("s1"); m.flash = Anim("f1");
		Host.Send(m.gameObject, "OnMouseOver");
		Assert.Equal("Starappear", Last(m.star));
		Host.Send(m.gameObject, "OnMouseExit");
		Assert.Equal("Stardisappear", Last(m.star));
		// A click while the star is hidden must not answer the question.
		Host.Send(m.gameObject, "OnMouseDown");
		Assert.False(MouseGestion1.question1);
		Host.Send(m.gameObject, "OnMouseOver");
		Host.Send(m.gameObject, "OnMouseDown");
		// Exit after a click plays the destroying variant and the flash.
		Host.Send(m.gameObject, "OnMouseExit");
		Assert.Equal("Stardisappeardestroy", Last(m.star));
		Assert.Equal("flash", Last(m.flash));
		Assert.True(MouseGestion1.question1);

		var m2 = Add<MouseGestion2>("star2");
		m2.star = Anim("s2"); m2.flash = Anim("f2");
		Host.Send(m2.gameObject, "OnMouseOver");
		Host.Send(m2.gameObject, "OnMouseDown");
		Assert.True(MouseGestion2.question2);
	}

	// Job 29: "OBE/IBE" spawns the ether clone, disables the move and effect scripts and swaps the
	// cameras; again restores them and destroys the clone.
	[Fact]
	public void ObeButtonSwitchesToTheEtherAndBack()
	{
		var obe = Add<OBE>("avatar");
		// The ether prefab sits under an inactive holder, so GameObject.Find only finds the clone
		// that OBE creates.
		obe.etherique = Kit.Obj("UnitorEther", null, Off("prefabs").transform).transform;
		obe.cordon = Kit.Obj("cordon").transform;
		obe.cordon.position = new Vector3(1, 2, 3);
		obe.formel = Off("formel");
		MAv_UniversalMove_01 move = obe.formel.AddComponent<MAv_UniversalMove_01>();
		// The effects script is placed at 01localPlayer/UnitorFormel(Clone) under the avatar; the
		// test checks that the button disables it and enables it again.
		var effects = Kit.Obj("UnitorFormel(Clone)", null, Kit.Obj("01localPlayer", null, obe.transform).transform).AddComponent<GameObjectViaKey>();
		obe.flash = Kit.Obj("flash");
		obe.switchCam = Off("switchCam");
		obe.cam1 = Kit.Obj("cam1");
		obe.cam2 = Off("cam2");

		Host.ClickButton("OBE/IBE");
		Host.RunFor(0.4f);
		GameObject clone = GameObject.Find("UnitorEther(Clone)");
		// The clone appears at the cordon's position.
		Assert.Equal(new Vector3(1, 2, 3), clone.transform.position);
		Assert.False(move.enabled || effects.enabled);
		Assert.True(obe.switchCam.active && obe.cam2.active && !obe.cam1.active);

		Host.ClickButton("OBE/IBE");
		Host.RunFor(0.4f);
		// Unity's overloaded == reports a destroyed object as null.
		Assert.True(clone == null);
		Assert.True(move.enabled && effects.enabled);
		Assert.True(!obe.switchCam.active && !obe.cam2.active && obe.cam1.active);
	}

	// Job 30: cover above -0.5 rains 100 with its sound, above -0.1 300 with heavy rain, else none;
	// a storm front near the rain starts the storm (sound, fog, wind, sun).
	[Theory]
	[InlineData(-0.5f, 0f, false, false)]
	[InlineData(-0.3f, 100f, false, false)]
	[InlineData(0f, 300f, true, false)]
	[InlineData(-0.6f, 100f, true, true)]
	public void CloudCoverAndFrontSetTheRain(float cover, float emission, bool heavy, bool storm)
	{
		var layer = Add<RainCloudLayer>("Rain Cloud Layer");
		layer.cloudScript.cloudCover = cover;
		// rainCover 0 with the rain at the origin places the front near the rain; -2 and 5000
		// units away keep it out.
		layer.rainCover = storm ? 0 : -2;
		layer.activeRainPosition = new Vector3(storm ? 0 : 5000, 0, 0);
		layer.sunLight = Add<Light>("Sun");
		foreach (string n in new[] { "Thunder SoundFX", "Rain SoundFX", "Ambient SFX", "Storm SFX" }) Add<AudioSource>(n);
		Add<Terrain>("UniSky");
		Add<Camera>("Offscreen Particle Cam");
		Add<WindZone>("WindZone");
		foreach (string n in new[] { "Rain Particle", "Heavy Rain Particle", "drops" }) Add<ParticleEmitter>(n).gameObject.AddComponent<ParticleRenderer>();
		GameObject.Find("drops").AddComponent<ParticleAnimator>();
		// The camera is activated only after its fields and the objects it looks up by name are in
		// place.
		var cam = Off("rain camera");
		cam.AddComponent<Camera>();
		CameraRain rain = cam.AddComponent<CameraRain>();
		rain.textGO = Add<TextMesh>("text").gameObject;
		rain.particleGO = GameObject.Find("drops");
		rain.lightGO = Kit.Obj("light");
		rain.cameraRainMaterial = new Material();
		cam.active = true;

		Host.Frames(10);
		Assert.Equal(emission, GameObject.Find("Rain Particle").particleEmitter.maxEmission);
		Assert.Equal(cover > -0.5f, rain.rainSFX.isPlaying && !rain.lightGO.active);
		Assert.Equal(heavy, GameObject.Find("Heavy Rain Particle").particleEmitter.enabled);
		Assert.Equal(storm, rain.stormSFX.isPlaying && RenderSettings.fogDensity > 0.01f);
		Assert.Equal(storm, ((WindZone)rain.windScript).windMain > 1f && rain.sun.intensity < 1f);
		// None of the ten frames may log an error line.
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
	}

	// Job 31: a collider entering a face sets its die's value; the texts show "v+" and the sum.
	[Fact]
	public void DieFacesSetTheValuesShown()
	{
		DieValue[] dice = new DieValue[2];
		for (int i = 0; i < 2; i++)
		{
			dice[i] = Add<DieValue>("SixSidedDie_0" + (i + 1));
			dice[i].textMesh = Add<TextMesh>("DieText" + i).gameObject;
			var face = Kit.Obj("face", null, dice[i].transform).AddComponent<SideTrigger>();
			// Die 0's face is worth 4 and die 1's face 3. Die 1 knows die 0, so its text shows its
			// own value and the sum, "3=7", while die 0 shows "4+".
			face.faceValue = 4 - i;
			face.myParent = dice[i].transform;
			Host.Send(face.gameObject, "OnTriggerEnter", Add<BoxCollider>("table"));
		}
		dice[1].otherDie = dice[0].gameObject;
		Host.Frame();
		Assert.Equal("4+", dice[0].textMesh.GetComponent<TextMesh>().text);
		Assert.Equal("3=7", dice[1].textMesh.GetComponent<TextMesh>().text);
	}

	// Job 32: each of the nineteen keys spawns its emitter at the generator's place.
	[Fact]
	public void EffectKeysSpawnTheirEmitters()
	{
		var prefabs = Off("prefabs").transform;
		var gen = Add<GameObjectViaKey>("gen");
		gen.transform.position = new Vector3(5, 0, 5);
		// The nineteen letters fill emitter01 to emitter19 in this order.
		string keys = "tsfmavglocrnuedpjxh";
		for (int i = 0; i < keys.Length; i++)
		{
			Set(gen, "emitter" + (i + 1).ToString("00"), Kit.Obj("fx" + keys[i], null, prefabs));
			// Letter key codes are consecutive, so for example 'f' - 'a' = 5 gives KeyCode.F.
			Host.TapKey(KeyCode.A + (keys[i] - 'a'));
		}
		Host.Frame();
		foreach (char k in keys) Assert.Equal(new Vector3(5, 0, 5), GameObject.Find("fx" + k + "(Clone)").transform.position);
	}

	// Job 32: the key toggles the hidden element; in temp mode it hides it for latence seconds.
	[Fact]
	public void KeyTogglesTheElement()
	{
		// The holder stays inactive until the fields are set; on activation the element is hidden.
		var holder = Off("holder");
		AppearDisappear_02 ad = holder.AddComponent<AppearDisappear_02>();
		ad.element = Kit.Obj("element");
		ad.ActiveKey = "k";
		ad.latence = 1;
		holder.active = true;
		Assert.False(ad.element.active);
		Host.TapKey(KeyCode.K);
		Host.Frames(2);
		Assert.True(ad.element.active);
		Host.TapKey(KeyCode.K);
		Host.Frames(2);
		Assert.False(ad.element.active);

		ad.temp = true;
		Host.TapKey(KeyCode.K);
		// In temp mode the element stays hidden for latence (1 s): it is still hidden at 0.9 s and
		// shown at 1.1 s, and temp stays set.
		Host.RunFor(0.9f);
		Assert.False(ad.element.active);
		Host.RunFor(0.2f);
		Assert.True(ad.element.active && ad.temp);
	}

	// Job 32: TimedDeleteef1, FadeParticleEffet (switched: until "m") and FadeSpell1 keep their times.
	[Fact]
	public void TimedEffectsRunTheirCourse()
	{
		var gone = Add<TimedDeleteef1>("gone");
		// Only the object with switchOn false and timeLine 2 is gone 2.3 s later; the one with
		// defaults survives.
		gone.switchOn = false;
		gone.timeLine = 2;
		var kept = Add<TimedDeleteef1>("kept");
		ParticleEmitter[] em = new ParticleEmitter[2];
		for (int i = 0; i < 2; i++)
		{
			em[i] = Add<ParticleEmitter>("fx" + i);
			em[i].emit = false;
			FadeParticleEffet f = em[i].gameObject.AddComponent<FadeParticleEffet>();
			// Emitter 0 runs on its own. Emitter 1 waits for the M key, after which emitter 0 has
			// stopped and emitter 1 emits until its timeline ends.
			f.switchOn = i == 0;
			f.waitStart = 1;
			f.timeLine = 2;
		}
		var spell = Add<FadeSpell1>("spell");
		Material mat = spell.gameObject.AddComponent<MeshRenderer>().material;
		mat.color = new Color(1, 1, 1, 0);
		spell.switchOn = false;
		spell.waitStart = 1;

		Host.RunFor(0.9f);
		// At 0.9 s the spell, waiting for M, is still fully transparent. By 6.2 s it has faded in
		// to alpha 1 or more, and 5 s later it is fading back below 0.8.
		Assert.True(em[0].emit && !em[1].emit && mat.color.a == 0);
		Host.TapKey(KeyCode.M);
		Host.RunFor(0.3f);
		Assert.True(!em[0].emit && em[1].emit && mat.color.a > 0);
		Host.RunFor(2);
		Assert.True(gone == null && kept != null && !em[1].emit);
		Host.RunFor(4);
		Assert.True(mat.color.a >= 1);
		Host.RunFor(5);
		Assert.True(mat.color.a < 0.8f);
	}

	// Job 32: the aura's alpha follows the distance while ActivTrig is entered, and is 0 once left.
	[Fact]
	public void AuraShowsWhileInTheTrigger()
	{
		ActivTrig.auractive = false;
		var trig = Add<ActivTrig>("trig").gameObject;
		var g = Add<GestionAura>("aura holder");
		g.other = Add<BoxCollider>("other").transform;
		// The other collider stands 10 units away; at that distance alpha is 0.8 to four decimals.
		g.other.position = new Vector3(10, 0, 0);
		g.aura = Add<MeshRenderer>("aura").gameObject;
		Host.Send(trig, "OnTriggerEnter", g.other.gameObject);
		Host.Frame();
		Assert.Equal(0.8f, g.aura.renderer.material.color.a, 4);
		Host.Send(trig, "OnTriggerExit", g.other.gameObject);
		Host.Frame();
		Assert.Equal(0f, g.aura.renderer.material.color.a);
	}

	// Job 32: hovering highlights, plays the marker and sound, shows the helper; leaving undoes it.
	[Fact]
	public void HoverHighlightsAndLeavingRestores()
	{
		var h = Anim("thing").AddComponent<HoverHighlight>();
		h.gameObject.AddComponent<MeshRenderer>().material.color = Color.red;
		h.clickme = new AudioClip("clickme");
		h.interro = Anim("interro");
		h.interro.animation.clip = new AnimationClip("spin");
		h.mouse = Off("mouse");
		// A frame before the hover lets the script start before the colour changes, and red
		// returns within three frames after the exit.
		Host.Frame();
		Host.Send(h.gameObject, "OnMouseEnter");
		Assert.Equal(Color.white, h.renderer.material.color);
		Assert.True(h.interro.animation.IsPlaying("spin") && h.mouse.active);
		Assert.Equal("clickme", h.audio.Played.Last());
		Host.Send(h.gameObject, "OnMouseExit");
		Host.Frames(3);
		Assert.Equal(Color.red, h.renderer.material.color);
		Assert.False(h.interro.animation.isPlaying || h.mouse.active);
	}

	// Job 32: the event methods that clips call do what they say.
	[Fact]
	public void EventMethodsDoWhatTheySay()
	{
		var feu = Add<Feu>("feu");
		feu.feu1 = Kit.Obj("f1");
		feu.feu2 = Kit.Obj("f2");
		Host.Send(feu.gameObject, "FeuOff");
		Assert.False(feu.feu1.active || feu.feu2.active);
		Host.Send(feu.gameObject, "FeuOn");
		Assert.True(feu.feu1.active && feu.feu2.active);

		var flash = Anim("flash");
		flash.AddComponent<FlashEffectHider>();
		flash.animation.Play("Flash");
		Host.Send(flash, "FlashStop");
		Assert.False(flash.active || flash.animation.IsPlaying("Flash"));

		var ft = Add<FonduTitre>("titre");
		ft.tex = Anim("tex");
		Host.Send(ft.gameObject, "WtoTranTitre");
		Assert.Equal("FonduOut", Last(ft.tex));
		Host.Send(ft.gameObject, "TrantoWTitre");
		Assert.Equal("FonduIn", Last(ft.tex));
		var fondu = Add<Fondu>("fondu");
		fondu.tex = Anim("tex2");
		Host.Send(fondu.gameObject, "WtoTran");
		Assert.Equal("FonduOut", Last(fondu.tex));
		Host.Send(fondu.gameObject, "TrantoW");
		Assert.Equal("FonduIn", Last(fondu.tex));

		var alpha = Add<MeshRenderer>("alpha").gameObject;
		alpha.renderer.material.color = Color.red;
		// Azero turns red into white with alpha 0, not only a lower alpha; Aone gives plain white.
		alpha.AddComponent<ColorAlphaZero>();
		alpha.AddComponent<ColorAlphaOne>();
		Host.Send(alpha, "Azero");
		Assert.Equal(new Color(1, 1, 1, 0), alpha.renderer.material.color);
		Host.Send(alpha, "Aone");
		Assert.Equal(Color.white, alpha.renderer.material.color);

		var snd = Anim("snd");
		snd.AddComponent<PlaySound>();
		snd.AddComponent<SoundMuter>();
		Host.Send(snd, "Son");
		Host.Send(snd, "SoundZero");
		// The muted sound keeps playing at volume 0.
		Assert.True(snd.audio.isPlaying && snd.audio.volume == 0);

		var self = Add<Destroy>("self").gameObject;
		var dm = Add<DestroyMesure>("dm");
		dm.mesure = Kit.Obj("mesure");
		Host.Send(self, "Destruction");
		Host.Send(dm.gameObject, "DestructionMesure");
		// Destruction takes effect after a frame. DestructionMesure removes only the measured
		// object and keeps its own component.
		Host.Frame();
		Assert.True(self == null && dm.mesure == null && dm != null);
	}

	// Job 33: PositionCheckTool copies the height; MouseDowntest logs what a held click hits;
	// DontDestroyAtLoad keeps its object through a level load.
	[Fact]
	public void ToolsCopyKeepAndLog()
	{
		var pc = Add<PositionCheckTool>("check");
		pc.ObjectToCheck = Kit.Obj("watched").transform;
		pc.ObjectToCheck.position = new Vector3(1, 7.5f, 2);
		var keep = Add<DontDestroyAtLoad>("keep").gameObject;
		// The MainCamera tag makes this the camera Camera.main returns.
		var cam = Kit.Obj("cam", "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<MouseDowntest>();
		var cube = Kit.Obj("Cube", "Box");
		cube.transform.position = new Vector3(0, 0, 10);
		cube.AddComponent<BoxCollider>();
		// With the mouse at screen centre, the ray from the camera at the origin hits the cube 10
		// units ahead.
		Host.SetMousePosition(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		Host.PressMouseButton(0);
		Host.Frame();
		Assert.Equal(7.5f, pc.YPosition);
		Assert.Contains("Name = Cube", Host.Log);
		Assert.Contains("Tag = Box", Host.Log);

		// After the level load the object with DontDestroyAtLoad remains, while the cube is
		// destroyed.
		Application.LoadLevel("Next");
		Assert.True(keep != null && cube == null);
	}
}
