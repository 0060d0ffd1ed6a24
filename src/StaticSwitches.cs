using UnityEngine;

/// <summary>
/// The state the scripts share across scenes: one static switch each, all off until a script sets it.
/// </summary>
public class StaticSwitches
{
	public static bool display;             // the in-game GUIs (chat, home stone, day/night, anims) are drawn
	public static bool LinkedToRobot;
	public static bool activated;           // a room change at arrival was done
	public static bool walking;             // walk rather than run
	public static bool swimming;
	public static bool switchGUI;
	public static bool alert;
	public static bool elevatorText;
	public static bool elevatorInOut;
	public static bool drivingShuttle;
	public static bool firstArrivalDone;

	public static Vector3 arrivingPosition;
	public static float arrivingRotation;
	public static float arrivingCameraRotation;

	public static int InRoomId;

	public static string avatarType;
	public static string avatarGenre;
	public static string levelCode;
}
