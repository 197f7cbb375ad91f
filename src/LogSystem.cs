/*
 * Passes warnings and errors straight to Unity's Debug log.
 */
using UnityEngine;

public class LogSystem
{
    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
