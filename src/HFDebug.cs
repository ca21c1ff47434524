using UnityEngine;

/// <summary>
/// Debug log used by the training drills; it hands each message to Unity's log.
/// </summary>
public static class HFDebug
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }
}
