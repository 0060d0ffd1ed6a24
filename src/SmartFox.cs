using SmartFoxClientAPI;

/// <summary>
/// Holds the one SmartFoxClient kept between scenes: the login screen stores it once connected,
/// every other script takes it from here.
/// </summary>
public class SmartFox
{
	private static SmartFoxClient smartFox;

	public static SmartFoxClient Connection
	{
		get { return smartFox; }
		set { smartFox = value; }
	}

	public static bool IsInitialized()
	{
		return smartFox != null;
	}
}
