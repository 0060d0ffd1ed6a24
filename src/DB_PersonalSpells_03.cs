using UnityEngine;
using System.Collections;
using SmartFoxClientAPI;

/// <summary>
/// On the local player: its personal spells (such as its shuttle) as the other players see them.
/// </summary>
public class DB_PersonalSpells_03 : MonoBehaviour
{
	private string extensionName = "NSY";

	// The others get it as the "DSh" reply (DB_RemoteShuttle), with the same fields.
	public void DeleteNetworkPersonalSpell(string spellName)
	{
		SmartFoxClient smartFox = SmartFox.Connection;
		ArrayList param = new ArrayList
		{
			spellName,
			smartFox.myUserId,
			smartFox.myUserName
		};
		smartFox.SendXtMessage(extensionName, "DSh", param, "str");
	}
}
