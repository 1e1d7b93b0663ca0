using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps one city scene loaded beside the garage and the level scenes.
/// </summary>
public class MultiSceneManage
{
    static MultiSceneManage single;
    public SceneItem nowScene;

    public static MultiSceneManage GetSingle()
    {
        if (single == null)
            single = new MultiSceneManage();
        return single;
    }

    public void LoadScene(string sceneName)
    {
        if (nowScene != null && nowScene.sceneName == sceneName)
            return;
        // Another city was kept: drop it so only one stays.
        if (nowScene != null)
            Object.Destroy(nowScene.gameObject);
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
    }
}
