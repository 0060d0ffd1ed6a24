/*
 * Scrolls this object's main texture offset at constant U and V rates over time.
 */
using UnityEngine;

public class WaterFlow : MonoBehaviour {
	
	public float m_SpeedU = 0.1f;
	public float m_SpeedV = -0.1f;
		
	void Update () {
		
		// Offset is computed from total elapsed time, so 10 seconds at 0.1 gives 1.0.
		float newU = Time.time * m_SpeedU;
		float newV = Time.time * m_SpeedV;
		
		if (renderer) {
			renderer.material.mainTextureOffset = new Vector2 (newU, newV);
		}
	}
}
