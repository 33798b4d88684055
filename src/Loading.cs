using UnityEngine;

/// <summary>
/// Lives in the loading scene: LoadScene shows that scene, which then loads the scene asked for.
/// </summary>
public class Loading : MonoBehaviour
{
    static string nextScene;

    public static void LoadScene(string scene, string loadingScene)
    {
        nextScene = scene;
        Application.LoadLevel(loadingScene);
    }

    void Start()
    {
        Application.LoadLevel(nextScene);
    }
}
