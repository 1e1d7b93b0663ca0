/*
 * Static helpers that write each game event as one Debug.Log line starting with "Analytics:".
 * Nothing is sent anywhere, so callers need no setup and no instance.
 */
using UnityEngine;

// Analytics events; with no analytics service each is logged.
public class AnalyticsEvent
{
    /// <summary>
    /// Runs action only when isUse is true, so a caller can put any Log call behind one flag. If
    /// action is null and isUse is true, the call throws.
    /// </summary>
    public static void CheckLogEvent(bool isUse, System.Action action)
    {
        if (isUse) action();
    }

    public static void LogEvent(string name, string value)
    {
        Debug.Log("Analytics: " + name + " " + value);
    }

    /// <summary>
    /// way defaults to empty, which leaves a trailing space in the logged line.
    /// </summary>
    public static void LogItemClickEvent(string item, string way = "")
    {
        Debug.Log("Analytics: item click " + item + " " + way);
    }

    public static void LogItemSuccessEvent(string item, string way = "")
    {
        Debug.Log("Analytics: item success " + item + " " + way);
    }

    public static void LogItemShowMenuEvent(string menu)
    {
        Debug.Log("Analytics: show menu " + menu);
    }

    public static void LogUnlockItemClickEvent(string item, string way)
    {
        Debug.Log("Analytics: unlock click " + item + " " + way);
    }

    public static void LogUnlockItemSuccessEvent(string item, string way)
    {
        Debug.Log("Analytics: unlock success " + item + " " + way);
    }
}
