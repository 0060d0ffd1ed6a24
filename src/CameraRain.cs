/*
 * Drives a weather cycle on the camera: Awake looks up scene objects by name, caches their audio,
 * light, particle and terrain components, and sets up a 512x512 drop buffer. Each Update then runs
 * the rain tiers, the storm and the receding stage in that order, so a later stage overwrites
 * emission rates set by an earlier one. All state moves in small fixed steps per frame, so every
 * ramp depends on frame rate. Shared values such as progressiveRain and the audio volumes carry
 * the fades from one stage to the next.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]


public class CameraRain : MonoBehaviour {
	public GameObject lightGO;
	public GameObject textGO;
	public TextMesh texty;
	
	private ParticleEmitter dropEmitter;
	private ParticleAnimator dropAnimator;
	public GameObject particleGO;
	
	public GameObject rainGO;
	/// <summary>
	/// Declared dynamic, so members such as activeFront, cloudScript and rainCover are only
	/// resolved at run time.
	/// </summary>
	public dynamic rainScript;
	
	public RenderTexture accumDropBuffer;
	public Material cameraRainMaterial;
	
	public GameObject windZone;
	public dynamic windScript;
	
	public GameObject sunGO;
	public Light sun;
	
	public GameObject thunderGO;
	public AudioSource thunder;
	
	public GameObject rainSFXGO;
	public AudioSource rainSFX;
	public GameObject stormSFXGO;
	public AudioSource stormSFX;
	public GameObject ambientSFXGO;
	public AudioSource ambientSFX;
	
	public GameObject uniskyGO;
	/// <summary>
	/// Holds the Terrain array from GetComponentsInChildren and is cast to IEnumerable wherever it
	/// is looped over.
	/// </summary>
	public object uniskyTerrains;
	
	public GameObject offscreenParticleGO;
	public Camera offscreenParticleCam;
	
	/// <summary>
	/// Chance per frame, out of 200 when the storm is close and out of 100 when far; a value of 2
	/// gives 1% and 2% a frame.
	/// </summary>
	public float thunderFrequency;
	/// <summary>
	/// Subtracted from thunder volume, so larger values make thunder quieter.
	/// </summary>
	public float stormVolume;
	/// <summary>
	/// Per-frame volume step; at 0.0005 the light-rain cap of 0.05 is reached after 100 frames.
	/// </summary>
	public float rainVolumeFade;
	public float randomFlash;
	private GameObject rain;

	private ParticleEmitter rainEmitter;
	private ParticleRenderer rainRenderer;
	private GameObject heavyRain;

	private ParticleEmitter heavyRainEmitter;
	private ParticleRenderer heavyRainRenderer;

	/// <summary>
	/// Flips every frame while lightning is active, giving alternate bright and black frames.
	/// </summary>
	private bool lightningSwitch;
	private bool lightningActive;
	/// <summary>
	/// Counts bright frames only; the sixth is turned black at once and ends the flash.
	/// </summary>
	private int lightningCount;
	/// <summary>
	/// Alpha of the heavy-rain tint, raised and lowered by 0.001 a frame.
	/// </summary>
	private float progressiveRain;
	
   public void Awake() {
   
   	// Every lookup below is by name, so renaming a scene object breaks the Awake that follows.
   	texty = textGO.GetComponent("TextMesh") as TextMesh;
   	
   	rainGO = GameObject.Find("Rain Cloud Layer");
     	rainScript = rainGO.GetComponent("RainCloudLayer");

     	thunderGO = GameObject.Find("Thunder SoundFX");
     	thunder = thunderGO.GetComponent("AudioSource") as AudioSource;
     	
     	rainSFXGO = GameObject.Find("Rain SoundFX");
     	rainSFX = rainSFXGO.GetComponent("AudioSource") as AudioSource;
     	
     	ambientSFXGO = GameObject.Find("Ambient SFX");
     	ambientSFX = ambientSFXGO.GetComponent("AudioSource") as AudioSource;
     	
     	stormSFXGO = GameObject.Find("Storm SFX");
     	stormSFX = stormSFXGO.GetComponent("AudioSource") as AudioSource;
     	
     	uniskyGO = GameObject.Find("UniSky");
    	uniskyTerrains = uniskyGO.GetComponentsInChildren(typeof(Terrain));
    	
    	offscreenParticleGO = GameObject.Find("Offscreen Particle Cam");
    	offscreenParticleCam = offscreenParticleGO.GetComponent("Camera") as Camera;

    	
    	rainVolumeFade = .0005f;
    	rainSFX.volume = 0;
    	
    	lightningSwitch = false;
    	lightningCount = 0;
    	
    	sunGO = GameObject.Find("Sun");
    	sun = sunGO.GetComponent("Light") as Light;
     	
     	// 24 is the depth-buffer bit count; Create allocates the texture on the GPU before the
     	// first Blit uses it.
     	accumDropBuffer = new RenderTexture (512, 512, 24);
     	accumDropBuffer.filterMode = FilterMode.Bilinear;
     	accumDropBuffer.Create();
     	
     	dropEmitter = particleGO.GetComponent("ParticleEmitter") as ParticleEmitter;
     	dropAnimator = particleGO.GetComponent("ParticleAnimator") as ParticleAnimator;
     	
     	// Pass 0 of the material is run on the buffer here and again when the storm has cleared.
     	Graphics.Blit (accumDropBuffer, accumDropBuffer, cameraRainMaterial, 0);
     	
     	windZone = GameObject.Find("WindZone");
     	windScript = windZone.GetComponent("WindZone");
     	
     	rain = GameObject.Find("Rain Particle");
     	rainEmitter = rain.GetComponent("ParticleEmitter") as ParticleEmitter;
     	rainRenderer = rain.GetComponent("ParticleRenderer") as ParticleRenderer;
     	 
     	heavyRain = GameObject.Find("Heavy Rain Particle");
     	heavyRainEmitter = heavyRain.GetComponent("ParticleEmitter") as ParticleEmitter;
     	heavyRainRenderer = heavyRain.GetComponent("ParticleRenderer") as ParticleRenderer;
     	
     	// Heavy rain stays off until the heavy tier or the storm turns it on.
     	heavyRainEmitter.enabled = false;
     	heavyRainRenderer.enabled = false;
     	
     	dropEmitter.minEmission = 0.00f;
     	dropEmitter.maxEmission = 0.00f;

     	rainEmitter.minEmission = 0.00f;
     	rainEmitter.maxEmission = 0.00f;
     	
     	progressiveRain = 0;
   }
	 
   public void Update () {
   
	// The camera renders into the buffer every frame, and pass 1 is then run over it.
	GetComponent<Camera>().targetTexture = accumDropBuffer;
	cameraRainMaterial.SetTexture ("_Texture1", accumDropBuffer);
   	Graphics.Blit (accumDropBuffer, accumDropBuffer, cameraRainMaterial, 1);

   	
	// Wind adjustment for front to pass

	if (rainScript.activeFront == true) {
   	
   		// While a front is active, turbulence grows 0.002 a frame up to 1.5, and main wind up to
   		// 1.
   		if (windScript.windTurbulence < 1.5f) {
   			windScript.windTurbulence += .002f;
   		}
   		
   		if (windScript.windMain < 1f) {
   			windScript.windMain += .002f;
		}   		
   	}

   	texty.text = rainScript.cloudScript.ToString();
   	
   	// Rain
   	if (rainScript.cloudScript.cloudCover > -.5f) {
  			// Cloud cover above -0.5 gives light rain; above -0.1 the heavy tier is added on top.
  			lightGO.active = false;

	   		rainEmitter.minEmission = 100;
	   		rainEmitter.maxEmission = 100;
	   		
	   		if (rainSFX.volume < .05f) {
	   			rainSFX.volume = rainSFX.volume + rainVolumeFade;
	   		}
	   		
	   		if (rainSFX.isPlaying == false) {
	   			rainSFX.Play();
	   			rainSFX.loop = true;
	   		}

   		// Heavy Rain
   		if (rainScript.cloudScript.cloudCover > -.1f) {

		   		rainEmitter.minEmission = 300;
		   		rainEmitter.maxEmission = 300;
		   		
		   		dropEmitter.minEmission = 1;
		   		dropEmitter.maxEmission = 1;
				
				heavyRainEmitter.enabled = true;
				heavyRainRenderer.enabled = true;
				
		   		if (rainSFX.volume < .1f) {
		   			rainSFX.volume = rainSFX.volume + rainVolumeFade;
		   		}
				
				heavyRainEmitter.minSize = 50;
				heavyRainEmitter.maxSize = 50;
				heavyRainEmitter.minEnergy = 2;
				heavyRainEmitter.maxEnergy = 2;
				heavyRainEmitter.minEmission = 30;
				heavyRainEmitter.maxEmission = 30;
				heavyRainRenderer.lengthScale = 5;
				// Alpha climbs to about 0.2 over 200 frames and is multiplied by the sun colour,
				// so the rain dims with the light.
				if (progressiveRain < .2f) progressiveRain += .001f;
				heavyRainRenderer.material.SetColor("_TintColor", new Color(.83f, .83f, .83f, progressiveRain)*sun.color);
   		}
   		
   	} else {
   		// Below the threshold all three emitters stop, but heavy rain stays enabled; only the
   		// receding stage disables it.
   		heavyRainEmitter.minEmission = 0;
   		heavyRainEmitter.maxEmission = 0;

   		rainEmitter.minEmission = 0;
   		rainEmitter.maxEmission = 0;
   		
   		dropEmitter.minEmission = 0;
   		dropEmitter.maxEmission = 0;
   	}
   	
   	// Storm
	if (Vector3.Distance((Vector3)rainScript.activeRainPosition, rain.gameObject.transform.position) < 4000) {
   	
	   	// The storm needs both nearness, within 4000 units of the active rain position, and
	   	// rainCover above -1.5.
	   	if (rainScript.rainCover > -1.5f) {
	   		if (RenderSettings.fogDensity < .02f) {
	   			RenderSettings.fogDensity += .00002f;
	   		}

		    if (stormSFX.isPlaying == false) {
	   			stormSFX.Play();
	   			stormSFX.loop = true;
	   		}
	   		
	   		if (stormSFX.volume < .4f) {
	   			stormSFX.volume = stormSFX.volume + rainVolumeFade;
	   		}

			// A new strike starts only when no thunder is playing, so strikes never overlap.
			if (Random.Range(0f, 200f) < thunderFrequency) {
				if (thunder.isPlaying == false) {
					lightningActive = true;
					thunder.volume = 1-stormVolume;
					thunder.pitch = Random.Range(.5f, 1.5f);
					// The start is delayed by 44100 samples, so the flicker begins before the
					// sound.
					thunder.Play(44100);
				}
			}
			
			if (lightningActive == true) {
				if (lightningSwitch == true) {
					// Frames alternate between black and a random grey up to 0.8 on the offscreen
					// camera background.
					offscreenParticleCam.backgroundColor = new Color(0, 0, 0, 1);
					lightningSwitch = false;
				} else {
					randomFlash = Random.Range(0f, .8f);
					offscreenParticleCam.backgroundColor = new Color(randomFlash, randomFlash, randomFlash, 1);
					lightningSwitch = true;
					lightningCount++;
				}
				
				// Six bright frames plus the black frames between them make roughly eleven frames
				// of flicker.
				if (lightningCount == 6) {
					offscreenParticleCam.backgroundColor = new Color(0, 0, 0, 1);
					lightningCount = 0;
					lightningActive = false;
				}
			}

			if (rainSFX.volume < .4f) {
		   		rainSFX.volume = rainSFX.volume + rainVolumeFade;
		   	}
			
	   		if (windScript.windTurbulence < 5f) {
	   			windScript.windTurbulence += .01f;
		   	}
			
			// Grass speed gains 0.0001 a frame for each terrain for as long as the storm lasts,
			// with no upper limit.
			foreach (Terrain t in (IEnumerable)uniskyTerrains) {
				t.terrainData.wavingGrassSpeed = t.terrainData.wavingGrassSpeed + .0001f;
			}
			
	   		if (windScript.windMain < 2f) {
	   			windScript.windMain += .01f;
		   	}

			// The storm lets alpha reach 0.4 with a darker tint than the heavy tier.
			if (progressiveRain < .4f) progressiveRain += .001f;
			heavyRainRenderer.material.SetColor("_TintColor", new Color(.32f, .32f, .32f, progressiveRain)*sun.color);

			heavyRainEmitter.enabled = true;
			heavyRainRenderer.enabled = true;

			heavyRainEmitter.minSize = 40;
			heavyRainEmitter.maxSize = 40;
			heavyRainEmitter.minEnergy = 2;
			heavyRainEmitter.maxEnergy = 2;
			heavyRainEmitter.minEmission = 100;
			heavyRainEmitter.maxEmission = 100;
			heavyRainRenderer.lengthScale = 5;
			
			dropEmitter.minEmission = 5;
			dropEmitter.maxEmission = 5;

			rainEmitter.minEmission = 100;
			rainEmitter.maxEmission = 100;

			// The sun dims 0.0003 a frame down to 0.1, so this takes about 3000 frames from full
			// intensity.
			if (rainScript.sunLight.intensity > .1f) {
				rainScript.sunLight.intensity -= .0003f;
			}
	   	}
	   	
	} else if (rainScript.rainCover > -1.5f) {
	   	// A far storm gives only random, quieter, lower-pitched thunder with no flash.
	   	if (Random.Range(0f, 100f) < thunderFrequency) {
	   		if (thunder.isPlaying == false) {
				thunder.volume = Random.Range(.5f, 1f) - stormVolume;
				thunder.pitch = Random.Range(0f, .5f);
				thunder.Play();
			}
		}
	}
		
	// Receding Rain	
    if (rainScript.recedingRain == true) {
    		 
	   	// Turbulence drops 0.008 a frame, and grass speed falls by the same 0.0001 it gained.
	   	if (windScript.windTurbulence > .1f) {
	   		windScript.windTurbulence -= .008f;
	   		foreach (Terrain f in (IEnumerable)uniskyTerrains) {
				f.terrainData.wavingGrassSpeed = f.terrainData.wavingGrassSpeed - .0001f;
			}
	   	}    		

	   	heavyRainEmitter.minSize = 40;
	   	heavyRainEmitter.maxSize = 40;
	   	heavyRainEmitter.minEnergy = 2;
	   	heavyRainEmitter.maxEnergy = 2;
	   	heavyRainEmitter.minEmission = 15;
	   	heavyRainEmitter.maxEmission = 15;
	   	heavyRainRenderer.lengthScale = 5;
	   	rainEmitter.minEmission = 15;
	   	rainEmitter.maxEmission = 15;
	   	
	   	if (progressiveRain >= 0) progressiveRain -= .001f;
	   	
	   	// Storm audio fades five times faster than rain audio.
	   	if (rainSFX.volume >= 0) rainSFX.volume = rainSFX.volume - rainVolumeFade*2;
	   	if (stormSFX.volume >= 0) stormSFX.volume = stormSFX.volume - rainVolumeFade*10;
	   	
	   	heavyRainRenderer.material.SetColor("_TintColor", new Color(.83f, .83f, .83f, progressiveRain)*sun.color);
		if (RenderSettings.fogDensity > 0) RenderSettings.fogDensity -= .00004f;

		// Once the fog is nearly gone, the buffer gets pass 0 again and heavy rain is switched
		// off.
		if (RenderSettings.fogDensity < .00001f) {
			Graphics.Blit (accumDropBuffer, accumDropBuffer, cameraRainMaterial, 0);
			heavyRainEmitter.enabled = false;
			heavyRainRenderer.enabled = false;
			heavyRainEmitter.minEmission = 0;
			heavyRainEmitter.maxEmission = 0;
			rainEmitter.minEmission = 0;
			rainEmitter.maxEmission = 0;
		}
		
		dropEmitter.minEmission = 0;
	   	dropEmitter.maxEmission = 0;

   	}
		
	// Damping is drawn anew each frame in the range 0.8 to 1.2.
	dropAnimator.damping = Random.Range(.8f, 1.2f);
   }

   // The drop buffer made in Awake is let go with the camera.
   public void OnDestroy () {
	if (accumDropBuffer != null)
		accumDropBuffer.Release();
   }
}
