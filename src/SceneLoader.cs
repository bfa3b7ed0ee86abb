/*
 * Wraps SceneManager in static methods that load a scene by name, either synchronously or
 * asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {

    public static AsyncOperation LoadSceneAsync(string sceneName, bool autoActivate = true)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
        // With autoActivate false, the load stops short of activating the scene until the caller
        // sets allowSceneActivation to true.
        async.allowSceneActivation = autoActivate;

        return async;
    }

    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
