/// <summary>
/// Whether the current play is free driving (the Treasure_hunt mode) rather than a level.
/// </summary>
public class ModeInfo
{
    static ModeInfo single = new ModeInfo();

    public static ModeInfo GetSington()
    {
        return single;
    }

    public bool IsInFreeMode()
    {
        return GameConfiguration.GetGameMode() == GameMode.Treasure_hunt;
    }
}
