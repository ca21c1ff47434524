using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 球的飞行路线: a scripted flight of the ball along a quadratic Bezier arc, from its start through a
/// control point to its end, over a fixed duration. Football.setNumericalAnim runs it.
/// </summary>
public class CCBallFlyWay
{
    private readonly Vector3 start_;
    private readonly Vector3 control_;
    private readonly Vector3 end_;
    private readonly float duration_;
    // false: the flight waits (a pending "pre-move") until it is started again by hand.
    private readonly bool playOnSet_;
    private bool cancelled_;

    /// <summary>
    /// Raised once when the ball reaches the end of the flight.
    /// </summary>
    public event Action arrived;

    public bool isRunning { get; private set; }

    /// <summary>
    /// isLocal: control and end are given relative to start. Every type is one arc (KICK).
    /// </summary>
    public CCBallFlyWay(Vector3 start, Vector3 control, Vector3 end, BallParabolaType type, float duration, bool isLocal, bool playOnSet)
    {
        start_ = start;
        control_ = isLocal ? start + control : control;
        end_ = isLocal ? start + end : end;
        duration_ = duration;
        playOnSet_ = playOnSet;
        // A flight that plays on being set counts as running from the start, so a caller that
        // waits on isRunning right after setNumericalAnim waits for the whole flight.
        isRunning = playOnSet;
    }

    /// <summary>
    /// Point of the arc at t in 0..1.
    /// </summary>
    public Vector3 evaluate(float t)
    {
        float u = 1f - t;
        return u * u * start_ + 2f * u * t * control_ + t * t * end_;
    }

    /// <summary>
    /// Moves the target along the arc frame by frame (scaled time) until the flight ends or is
    /// cancelled.
    /// </summary>
    public IEnumerator run(Transform target)
    {
        if (!playOnSet_)
        {
            yield break;
        }
        float elapsed = 0f;
        while (!cancelled_ && elapsed < duration_)
        {
            target.position = evaluate(duration_ > 0f ? elapsed / duration_ : 1f);
            yield return null;
            elapsed += Time.deltaTime;
        }
        if (!cancelled_)
        {
            target.position = end_;
            if (arrived != null)
            {
                arrived();
            }
        }
        isRunning = false;
    }

    /// <summary>
    /// Stops the flight where it is; a flight not yet run will not run.
    /// </summary>
    public void CancelPreMoveTask()
    {
        cancelled_ = true;
        isRunning = false;
    }

    public void RemoveAllListeners()
    {
        arrived = null;
    }
}
