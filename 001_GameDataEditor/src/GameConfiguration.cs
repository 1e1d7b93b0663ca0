using UnityEngine;
using GameDataEditor;

public enum GameMode
{
    Normal,
    Treasure_hunt
}

/// <summary>
/// The play mode and the bought mode unlocks, kept in PlayerPrefs, and the star count that
/// unlocks free mode.
/// </summary>
public class GameConfiguration
{
    public static GameMode GetGameMode()
    {
        return (GameMode)PlayerPrefs.GetInt("GameMode", 0);
    }

    public static void ChangeGameMode(GameMode mode)
    {
        PlayerPrefs.SetInt("GameMode", (int)mode);
    }

    // Scene 1's free mode opens when bought or once enough stars are earned, as FreshFreeModeTip counts it.
    public static bool GetScene1FreeUnlockState() { return PlayerPrefs.GetInt("Scene1FreeUnlock", 0) == 1 || GetNowUnLockStar() >= NeedUnlockStar; }
    public static bool GetScene2FreeUnlockState() { return PlayerPrefs.GetInt("Scene2FreeUnlock", 0) == 1; }
    public static bool GetScene2LevelUnlockState() { return PlayerPrefs.GetInt("Scene2LevelUnlock", 0) == 1; }
    public static void SetScene1FreeUnlockMode() { PlayerPrefs.SetInt("Scene1FreeUnlock", 1); }
    public static void SetScene2FreeUnlockMode() { PlayerPrefs.SetInt("Scene2FreeUnlock", 1); }
    public static void SetScene2LevelUnlockMode() { PlayerPrefs.SetInt("Scene2LevelUnlock", 1); }

    // Stars earned over all levels.
    public static int GetNowUnLockStar()
    {
        int sum = 0;
        foreach (string key in Main.Sington().GetKeysBySchema("Level"))
        {
            GDELevelData level;
            GDEDataManager.DataDictionary.TryGetCustom(key, out level);
            sum += level.nowStars;
        }
        return sum;
    }

    public static int NeedUnlockStar
    {
        get { return Main.Sington().GetUserData().unlockStarsNumber; }
    }
}
