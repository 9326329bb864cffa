// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager, which runs the host's scene builders.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { buildIndex = Host.scene };

        // Inside a frame it takes effect at the end of that frame; outside, at once.
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.pendingScene = sceneBuildIndex;
            if (!Host.inFrame) LoadNow();
        }

        // Destroys what DontDestroyOnLoad does not keep, then builds the scene the host registered.
        internal static void LoadNow()
        {
            int i = Host.scene = Host.pendingScene;
            Host.pendingScene = -1;
            foreach (var g in Host.roots.ToArray())
                if (!g.keep) Host.DestroyNow(g);
            Host.scenes.TryGetValue(i, out var build);
            Host.Building(build);
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Clear() => sceneLoaded = null;
    }
}
