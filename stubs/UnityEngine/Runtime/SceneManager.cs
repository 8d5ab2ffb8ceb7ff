// Stand-in for UnityEngine.SceneManagement (engine host, not rebuilt): scenes are not files; each scene name is
// registered by the host with a callback that builds its root objects (Host.RegisterScene). LoadScene takes
// effect at the start of the next frame: the objects not kept by DontDestroyOnLoad are destroyed, the scene is
// built, then every script gets OnLevelWasLoaded(buildIndex).
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly int _index;

        internal Scene(int index) { _index = index; }

        public string name { get { return Host.SceneName(_index) ?? ""; } }

        public int buildIndex { get { return _index; } }

        public bool isLoaded { get { return _index >= 0 && _index == Host.ActiveSceneIndex; } }

        public bool IsValid() { return _index >= 0; }

        public GameObject[] GetRootGameObjects() { return isLoaded ? Host.Roots() : new GameObject[0]; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Host.ActiveSceneIndex); }

        public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }

        public static void LoadScene(int sceneBuildIndex) { Host.RequestScene(Host.SceneName(sceneBuildIndex) ?? "#" + sceneBuildIndex); }
    }
}
