/// <summary>
/// Refreshes the kept city scene for the scene now running (e.g. its light in a level).
/// </summary>
public static class CityScene
{
    public static void CheckCityScene()
    {
        SceneItem item = MultiSceneManage.GetSingle().nowScene;
        if (item != null)
            item.FillInfo();
    }
}
