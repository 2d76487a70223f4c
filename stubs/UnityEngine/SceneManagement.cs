// Stand-in for Unity: scene loading. A load takes effect at the end of the frame: the old scene's
// objects are destroyed, but for those kept by DontDestroyOnLoad, and the host is told the name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        // A scene's index is the order in which it was first loaded.
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(Engine.sceneOrder[sceneBuildIndex]); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(op);
            return op;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene, buildIndex = Engine.sceneOrder.IndexOf(Engine.activeScene) };
        }
    }
}

namespace UnityEngine
{
    // Loading stops at 0.9 until allowSceneActivation; then the scene loads at the end of the frame.
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;

        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get { return progress >= 1f; } }
    }
}
