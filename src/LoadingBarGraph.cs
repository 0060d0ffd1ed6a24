/*
 * Draws a two-layer progress bar while startLoad is set, filling it from bargraphSpeed_2. Nothing
 * in this class changes either value.
 */
using UnityEngine;

public class LoadingBarGraph : MonoBehaviour
{
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	public float bargraphSpeed_2;
	public float progressRateCached = 0.0003f;
	public int percent = 100;
	public Vector2 barPos0 = new Vector2(350,90);
	public Vector2 barSize = new Vector2(15, 15);
	public Color color = new Color(1,0,0,1);
	public bool startLoad;

	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	
	
	
	
	void OnGUI()
	{
		GUI.contentColor = color;
		
		
		
		
		
		if(startLoad)
		{
			
			
			GUI.DrawTexture(new Rect(barPos0.x, Screen.height - barPos0.y, Screen.width / 2, barSize.y), progressBarEmpty);
			// The fill is half the screen width times bargraphSpeed_2 clamped to 0..1: 0.25 on a
			// 1024 px screen gives 128 px and the label % 25.
			GUI.DrawTexture(new Rect(barPos0.x, Screen.height - barPos0.y, Screen.width / 2 * Mathf.Clamp01(bargraphSpeed_2), barSize.y), progressBarFull);
			GUI.Label(new Rect(Screen.width / 4, (Screen.height - barPos0.y), 100, 20), "% " + Mathf.Clamp01(bargraphSpeed_2) * percent);
		}
		
	}
	
	
}
