using UnityEngine;
using System.Collections;

/// <summary>
/// Loads a level behind a fade: the screen is covered with the colour over fadeOutTime, the level
/// is loaded, then uncovered over fadeInTime. The fader survives the load and removes itself after;
/// a call while a fade runs is ignored.
/// </summary>
public class AutoFade : MonoBehaviour
{
	private static AutoFade instance;

	private Texture2D fadeTexture;
	private Color fadeColor;
	private float alpha;

	public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color)
	{
		if (instance != null) return;
		GameObject fader = new GameObject("AutoFade");
		DontDestroyOnLoad(fader);
		instance = fader.AddComponent<AutoFade>();
		instance.fadeColor = color;
		instance.StartCoroutine(instance.Fade(level, fadeOutTime, fadeInTime));
	}

	private IEnumerator Fade(string level, float fadeOutTime, float fadeInTime)
	{
		fadeTexture = new Texture2D(1, 1);
		float t = 0;
		while (t < fadeOutTime)
		{
			t += Time.deltaTime;
			alpha = Mathf.Clamp01(t / fadeOutTime);
			yield return null;
		}
		alpha = 1;
		Application.LoadLevel(level);
		yield return null;
		t = 0;
		while (t < fadeInTime)
		{
			t += Time.deltaTime;
			alpha = 1 - Mathf.Clamp01(t / fadeInTime);
			yield return null;
		}
		instance = null;
		Destroy(gameObject);
	}

	void OnGUI()
	{
		GUI.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
		GUI.color = Color.white;
	}
}
