using UnityEngine;

/// <summary>
/// 3D geometry helpers.
/// </summary>
public static class CCMath3D
{
    /// <summary>
    /// Intersects the line through a0 and a1 with the line through b0 and b1, both seen from above
    /// (the XZ plane). The point found has y 0; false when the lines are parallel.
    /// </summary>
    public static bool LineIntersection3DPointXZ(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1, out Vector3 intersection)
    {
        float dax = a1.x - a0.x;
        float daz = a1.z - a0.z;
        float dbx = b1.x - b0.x;
        float dbz = b1.z - b0.z;
        float cross = dax * dbz - daz * dbx;
        if (Mathf.Abs(cross) < 1e-6f)
        {
            intersection = Vector3.zero;
            return false;
        }
        // a0 + t * (a1 - a0) meets b0 + s * (b1 - b0).
        float t = ((b0.x - a0.x) * dbz - (b0.z - a0.z) * dbx) / cross;
        intersection = new Vector3(a0.x + t * dax, 0f, a0.z + t * daz);
        return true;
    }
}
