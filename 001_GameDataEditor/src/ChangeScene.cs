using UnityEngine.SceneManagement;

// Loads a scene; the fade of the given length is not shown.
public class ChangeScene
{
    public static void StartChange(string scene, float time)
    {
        SceneManager.LoadScene(scene);
    }
}
