/*
 * Moves the object through the waypoints in order at moveSpeed units per second, wrapping from the
 * last back to the first. Start targets waypoints[0], so the array needs at least one entry. Each
 * Update advances at most one waypoint, once the object is closer than minDistance, then steps and
 * turns toward the current target.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveToWaypoint : MonoBehaviour
{
	public Transform[] waypoints;

	private Transform currentWaypoint;

	private int currentIndex;

	public float moveSpeed = 10f;

	public float minDistance = 2f;

	public virtual void Start()
	{
		currentWaypoint = waypoints[0];
		currentIndex = 0;
	}

	public virtual void Update()
	{
		if (Vector3.Distance(currentWaypoint.transform.position, transform.position) < minDistance)
		{
			currentIndex++;
			if (currentIndex > waypoints.Length - 1)
			{
				currentIndex = 0;
			}
			currentWaypoint = waypoints[currentIndex];
		}
		MoveTowardWaypoint();
	}

	public virtual void MoveTowardWaypoint()
	{
		Vector3 toWaypoint = currentWaypoint.transform.position - transform.position;
		Vector3 step = toWaypoint.normalized * moveSpeed * Time.deltaTime;
		transform.position += step;
		// The slerp factor is 4 times deltaTime, so at 60 fps each frame turns about 0.067 of the
		// remaining angle toward the target.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(toWaypoint), 4 * Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
