// Stand-in for UnityEngine.SceneManagement.SceneManager: the host registers a builder per scene
// name in Engine.scenes; a load happens at the end of the frame and destroys all but the objects
// kept by DontDestroyOnLoad. An async load held with allowSceneActivation false stops at 0.9.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName, null);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.RequestLoad(sceneName, operation);
            return operation;
        }
    }
}
