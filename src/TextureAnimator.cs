/*
 * Cycles a GUI texture through frames at a fixed rate based on elapsed game time.
 */
using UnityEngine;

public class TextureAnimator : MonoBehaviour {
	
	public Texture2D[] frames;
	public float framesPerSecond = 10.0f;
	
	public void Update() {
		int index = (int)(Time.time * framesPerSecond);
		index = index % frames.Length;
		guiTexture.texture = frames[index];
	}
}
