using UnityEngine;
using System.Collections;
using SmartFoxClientAPI;

/// <summary>
/// On each flyship seat (tag chair00 and its siblings): seats the remote passengers the "SSY"
/// replies name, and keeps whether the seat is taken. A pilot on chair00 carries the vessel.
/// </summary>
public class DB_VesselSeatsManagement_02 : MonoBehaviour
{
	public bool occupiedSeat = false;
	private string extensionName = "SSY";

	// A passenger already on board when this player arrived (StLi).
	public void InstallRemotePlayersOnSeat(string paxId, string seat)
	{
		SeatRemote(paxId);
	}

	// A passenger who sat down after this player arrived (UpSt).
	public void InstallNewRemotePaxOnBoard(string paxId, string seat)
	{
		SeatRemote(paxId);
	}

	public void UnInstallPax(string paxId, string seat)
	{
		GameObject pax = GameObject.Find("remote_" + paxId);
		GameObject vessel = GameObject.FindWithTag("Vessel");
		if (pax != null && vessel.transform.parent == pax.transform)
		{
			vessel.transform.parent = null;
		}
		else if (pax != null && pax.transform.parent == transform)
		{
			pax.transform.parent = null;
		}
		occupiedSeat = false;
	}

	/// <summary>
	/// Sends where the vessel stands, fields in the order of the VesPo reply, so that it stays
	/// where its last passenger left it.
	/// </summary>
	public void SendVesselPositionLeaving00()
	{
		GameObject vessel = GameObject.FindWithTag("Vessel");
		ArrayList param = new ArrayList
		{
			"00",
			vessel.transform.position.x, vessel.transform.position.y, vessel.transform.position.z,
			vessel.transform.rotation.x, vessel.transform.rotation.y, vessel.transform.rotation.z, vessel.transform.rotation.w
		};
		SmartFox.Connection.SendXtMessage(extensionName, "VesPo", param, "str");
	}

	private void SeatRemote(string paxId)
	{
		GameObject pax = GameObject.Find("remote_" + paxId);
		if (pax == null) return;
		pax.transform.position = transform.position;
		pax.transform.rotation = transform.rotation;
		// The pilot's seat (chair00): the vessel follows its pilot, as MoveVehicleMonoPlay makes it
		// follow the local player, so DB_PlayerSpawnController_02 sees who drives it.
		if (CompareTag("chair00"))
		{
			GameObject.FindWithTag("Vessel").transform.parent = pax.transform;
		}
		else
		{
			pax.transform.parent = transform;
		}
		occupiedSeat = true;
	}
}
