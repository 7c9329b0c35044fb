// Stand-in for the loading-screen overlay package: it loads the scene with no overlay drawn.
using UnityEngine;
using UnityEngine.SceneManagement;

public class Demo_LoadingOverlay : MonoBehaviour
{
    public static Demo_LoadingOverlay Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
    }
}
