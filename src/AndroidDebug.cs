using UnityEngine;

/// <summary>
/// Debug messages from device builds, written to the log.
/// </summary>
public static class AndroidDebug
{
    public static void debug(string message)
    {
        Debug.Log(message);
    }
}
