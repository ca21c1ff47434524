using System.Diagnostics;

/// <summary>
/// Writes log lines by level to the Unity log; with withStack the caller's stack is appended,
/// skipping the given number of frames above the caller.
/// </summary>
public static class LoggerHelper
{
    public static void Critical(string message, bool withStack)
    {
        UnityEngine.Debug.LogError("[CRITICAL] " + message + stack(withStack, 0));
    }

    public static void Warning(string message, bool withStack)
    {
        UnityEngine.Debug.LogWarning("[WARNING] " + message + stack(withStack, 0));
    }

    public static void Info(string message, bool withStack)
    {
        UnityEngine.Debug.Log("[INFO] " + message + stack(withStack, 0));
    }

    public static void Error(string message, bool withStack)
    {
        UnityEngine.Debug.LogError("[ERROR] " + message + stack(withStack, 0));
    }

    public static void Debug(string message, bool withStack, int skipFrames)
    {
        UnityEngine.Debug.Log("[DEBUG] " + message + stack(withStack, skipFrames));
    }

    // Frame 0 is this helper, 1 the level method, 2 the wrapper in LogManager, 3 its caller.
    static string stack(bool withStack, int skipFrames)
    {
        if (!withStack)
        {
            return string.Empty;
        }
        return "\n" + new StackTrace(3 + skipFrames, true).ToString();
    }
}
