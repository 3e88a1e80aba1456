using System;

/// <summary>
/// Writes one line with its tag and message through the engine's log.
/// </summary>
public static class Logger
{
    public static void Log(string message, string tag)
    {
        UnityEngine.Debug.Log("[" + tag + "] " + message);
    }

    public static void LogFormat(string format, string tag, params object[] args)
    {
        Log(String.Format(format, args), tag);
    }
}
