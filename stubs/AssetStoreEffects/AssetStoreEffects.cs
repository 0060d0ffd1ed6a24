// Plain stand-ins of the asset-store rendering and sky effects the scripts name, with only the
// members they touch: nothing is drawn, the fields are the whole state.
using UnityEngine;

// The underwater blur image effect on the camera; its enabled flag is the whole state.
public class Dream : MonoBehaviour
{
}

// The sky package's rain cloud layer, read by CameraRain.
public class RainCloudLayer : MonoBehaviour
{
	public bool activeFront;
	public CloudLayer cloudScript = new CloudLayer();
	public Vector3 activeRainPosition;
	public float rainCover;
	public Light sunLight;
	public bool recedingRain;
}

public class CloudLayer
{
	public float cloudCover;

	public override string ToString()
	{
		return "cloudCover " + cloudCover;
	}
}
