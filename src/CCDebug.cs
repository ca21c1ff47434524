/*
 * Debug helpers for the Unity console and Scene view: a call counter, a timer that reports the
 * time since its last call, and line drawing for rectangles and circles. Debug.DrawLine with no
 * duration shows for one frame only, so the drawing calls must be made every frame.
 */
using UnityEngine;

public class CCDebug : object
{
    static private int times_ = 0;
    /// <summary>
    /// Set when the class is first initialized, so the first LogDeltaTime reports the time since
    /// then.
    /// </summary>
    static private float deltaTime_ = Time.realtimeSinceStartup;
    public static void LogTimes()
    {
        Debug.Log(times_++);
    }

    public static void LogDeltaTime()
    {
        Debug.Log(Time.realtimeSinceStartup - deltaTime_);
        deltaTime_ = Time.realtimeSinceStartup;
    }

    static void DrawLine(Vector3 start, Vector3 end)
    {
        Debug.DrawLine(start, end, Color.red);
    }

    public static void DrawRect(Vector3 leftBottom, Vector3 rightTop)
    {
        Vector3 rightBottom = new Vector3(rightTop.x, leftBottom.y, leftBottom.z);
        // Only x and y are swapped between corners: leftTop takes z from rightTop, and rightBottom
        // takes z from leftBottom.
        Vector3 leftTop = new Vector3(leftBottom.x, rightTop.y, rightTop.z);
        DrawLine(leftBottom, rightBottom);
        DrawLine(rightBottom, rightTop);
        DrawLine(rightTop, leftTop);
        DrawLine(leftTop, leftBottom);
    }

    public static void DrawCrircle(Vector3 center, float r, Color color, int drawCount = 50)
    {
        Vector3 radiusFlag = center + Vector3.right * r;
        Vector3 dirFlag = Vector3.right * r;
        float angle = 360f / drawCount;
        // Runs drawCount + 1 times. Step 0 joins the start point to itself and the last step
        // reaches 360 degrees, which closes the circle; with drawCount 4 each step is 90 degrees.
        for(int i = 0; i < drawCount + 1; ++i)
        {
            Vector3 newRadiusFlag = center + CCMath.RotateYByCW(dirFlag, angle * i);
            Debug.DrawLine(radiusFlag, newRadiusFlag, color);
            radiusFlag = newRadiusFlag;
        }
    }

    public static void ClearConsole()
    {
        
    }
}
