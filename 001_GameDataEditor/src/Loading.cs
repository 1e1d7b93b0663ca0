using UnityEngine.SceneManagement;

// Loads a scene; the loading screen scene is not shown.
public class Loading
{
    public static void LoadScene(string target, string loadingScene)
    {
        SceneManager.LoadScene(target);
    }
}
