using UnityEngine;

/// <summary>
/// Asks for a rating when a level is completed; with no store to rate in, it logs and calls back.
/// </summary>
public class RatemeLevelHandler
{
    static RatemeLevelHandler instance;

    public static RatemeLevelHandler GetInstance()
    {
        if (instance == null)
            instance = new RatemeLevelHandler();
        return instance;
    }

    public void CompleteLevel(string level, System.Action callback)
    {
        Debug.Log("Rate me: level " + level + " complete");
        callback();
    }
}
