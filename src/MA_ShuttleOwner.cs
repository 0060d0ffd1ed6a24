using UnityEngine;

/// <summary>
/// On a remote shuttle: the id and name of the player who owns it (set by DB_RemoteShuttle, shown by
/// DynamicOwnerLabel).
/// </summary>
public class MA_ShuttleOwner : MonoBehaviour
{
	public int ownerCode;
	public string ownerName = string.Empty;
}
