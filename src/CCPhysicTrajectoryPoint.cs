/*
 * Holds one trajectory position together with a duration, as a plain mutable pair.
 */
using UnityEngine;

public sealed class CCPhysicTrajectoryPoint
{
	public Vector3 point;
	public float duration;
}
