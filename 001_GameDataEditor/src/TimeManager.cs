/*
 * Sets Time.timeScale from a stored scale and a set of freezing objects: while any live freezer is
 * registered the scale is 0, otherwise it is the stored value.
 */
using System.Collections.Generic;
using UnityEngine;

// The game's time scale; any freezer holds Time.timeScale at 0 until it lets go.
public class TimeManager
{
    static float _scale = 1;
    static readonly HashSet<GameObject> freezers = new HashSet<GameObject>();

    public static float scale
    {
        get { return _scale; }
        set { _scale = value; Apply(); }
    }

    public static void FreezeTime(GameObject item)
    {
        freezers.Add(item);
        Apply();
    }

    public static void UnFreezeTime(GameObject item)
    {
        freezers.Remove(item);
        Apply();
    }

    static void Apply()
    {
        // Destroyed objects compare equal to null under Unity's ==, so dropping them here keeps a
        // destroyed freezer from holding time at 0.
        freezers.RemoveWhere(g => g == null);
        Time.timeScale = freezers.Count > 0 ? 0 : _scale;
    }
}
