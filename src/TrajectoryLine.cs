using UnityEngine;

/// <summary>
/// 轨迹线: shows the arc a ball will fly from one point to another in a given time, on the
/// LineRenderer of this object.
/// </summary>
public class TrajectoryLine : MonoBehaviour
{
    // Points the arc is drawn with.
    private const int pointCount = 20;

    /// <summary>
    /// Draws the path of a ball thrown from start that reaches end after time seconds under
    /// gravity: the start velocity is (end - start - g t²/2) / t.
    /// </summary>
    public void DrawPath(Vector3 start, Vector3 end, float time)
    {
        LineRenderer line = GetComponent<LineRenderer>();
        if (line == null || time <= 0f)
        {
            return;
        }
        Vector3 gravity = Physics.gravity;
        Vector3 velocity = (end - start - 0.5f * gravity * time * time) / time;
        line.positionCount = pointCount;
        for (int i = 0; i < pointCount; i++)
        {
            float t = time * i / (pointCount - 1);
            line.SetPosition(i, start + velocity * t + 0.5f * gravity * t * t);
        }
    }
}
