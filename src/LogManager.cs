/*
 * Static wrappers that forward each message to the LoggerHelper method of the same level, passing
 * true as the second argument, and also 0 for Debug.
 */
using UnityEngine;

public class LogManager : MonoBehaviour
{
    public static void Critical(string message)
    {
        LoggerHelper.Critical(message,true);
    }

    public static void Warning(string message)
    {
        LoggerHelper.Warning(message,true);
    }

    public static void Info(string message)
    {
        LoggerHelper.Info(message,true);
    }

    public static void Error(string message)
    {
        LoggerHelper.Error(message,true);
    }

    public static void Debug(string message)
    {
        LoggerHelper.Debug(message, true, 0);
    }
}
