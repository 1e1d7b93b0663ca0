/*
 * Freezes time for its own GameObject through TimeManager when enabled and unfreezes it when
 * disabled, each only if a flag is set or the loaded scene name matches a keyword.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeFreezer : MonoBehaviour
{
    public bool alwaysFreeze;
    public bool alwaysUnFreeze;
    public List<string> freezeTimeSceneKeywords = new List<string>();   
    
    void OnEnable()
    {
        CheckFreezeTime();
    }
    
    void OnDisable()
    {
        CheckUnFreezeTime();
    }

    [ContextMenu("CheckFreezeTime")]
    public void CheckFreezeTime()
    {
        if (alwaysFreeze || CheckSceneKeywords())
        {
            FreezeTime();
        }
    }

    [ContextMenu("CheckUnFreezeTime")]
    public void CheckUnFreezeTime()
    {
        // Unfreezing checks alwaysUnFreeze rather than alwaysFreeze, so a freeze made only by
        // alwaysFreeze stays on at disable unless a keyword matches.
        if (alwaysUnFreeze || CheckSceneKeywords())
        {
            UnFreezeTime();
        }
    }

    public bool CheckSceneKeywords()
    {
        // The match ignores case and needs only a substring, so scene "Level_Boss" with keyword
        // "boss" gives true; an empty list gives false.
        string sceneName = Application.loadedLevelName.ToUpper();
        for (int i = 0; i < freezeTimeSceneKeywords.Count; i++)
        {
            if (sceneName.Contains(freezeTimeSceneKeywords[i].ToUpper()))
            {
                return true;
            }
        }
        return false;
    }

    public void FreezeTime()
    {
        FreezeTime(gameObject);
    }

    public void UnFreezeTime()
    {
        UnFreezeTime(gameObject);
    }    
       
    public void FreezeTime(GameObject item)
    {
        TimeManager.FreezeTime(item);
    }

    public void UnFreezeTime(GameObject item)
    {
        TimeManager.UnFreezeTime(item);        
    }     
}
