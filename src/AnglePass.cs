using UnityEngine;

/// <summary>
/// 角度传球: the start velocity of a ball thrown at a given angle so that it lands on its target,
/// and its flight time.
/// </summary>
public struct AnglePass
{
    public Vector3 velocity;
    public float time;
}
