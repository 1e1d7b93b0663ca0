/*
 * Show walks Level1, Level2 and so on until GetNowLevelData returns null, and writes one text line
 * for each level whose belongscene equals the user's nowScene. OnLevel repeats those checks before
 * storing the level number and loading the ingame scene.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

// The level panel of the current scene; an unlocked level starts the game there.
public class LevelAndScenePanelControl : MonoBehaviour
{
    public static LevelAndScenePanelControl instance;
    public GameObject panel;
    public Text levels;

    void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        string scene = Main.Sington().GetUserData().nowScene;
        levels.text = scene;
        // Stops at the first missing number, so with Level1, Level2 and Level4 present, Level4 is
        // never listed.
        for (int n = 1; Main.Sington().GetNowLevelData(n) != null; n++)
        {
            GDELevelData level = Main.Sington().GetNowLevelData(n);
            if (level.belongscene == scene)
                levels.text += "\nLevel " + n + (level.isunlcok ? ": " + level.nowStars + " stars" : ": locked");
        }
        panel.SetActive(true);
    }

    public void OnLevel(int n)
    {
        GDELevelData level = Main.Sington().GetNowLevelData(n);
        // Rechecks existence, scene and lock, so a number for another scene, for a locked level or
        // for no level does nothing.
        if (level != null && level.belongscene == Main.Sington().GetUserData().nowScene && level.isunlcok)
        {
            Main.Sington().GetUserData().nowlevel = n;
            Loading.LoadScene("ingame", "Loading");
        }
    }
}
