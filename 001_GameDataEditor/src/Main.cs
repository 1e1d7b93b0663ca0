using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// Entry to the game data. Every record comes from GDEDataManager's shared records, so a new
/// GDEDataManager.Init gives fresh data; the data file beside the program is read on first use.
/// </summary>
public class Main
{
    static Main single = new Main();
    public string scene1Name = "scene1";
    public string scene2Name = "scene2";

    public static Main Sington()
    {
        if (!GDEDataManager.isInitialized)
            GDEDataManager.Init(System.AppContext.BaseDirectory + "gde_data.json");
        return single;
    }

    public GDEUserDataData GetUserData()
    {
        return GDEDataManager.Resolve<GDEUserDataData>("userData");
    }

    // Null past the last level.
    public GDELevelData GetNowLevelData(int n)
    {
        return GDEDataManager.Resolve<GDELevelData>("Level" + n);
    }

    // Keys in data file order.
    public List<string> GetKeysBySchema(string schema)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schema, out keys);
        return keys;
    }
}
