// Stand-in for the Unity engine: scenes and the scene manager (UnityEngine.SceneManagement).
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        internal Scene(int h) { handle = h; }
        public int buildIndex => handle == Engine.DontDestroyScene ? -1 : Engine.SceneIndexOfHandle.TryGetValue(handle, out int i) ? i : -1;
        public string name => handle == Engine.DontDestroyScene ? "DontDestroyOnLoad" : Engine.SceneName(buildIndex) ?? "";
        public bool IsValid() => handle != 0;
        public bool isLoaded => handle == Engine.ActiveSceneHandle || handle == Engine.DontDestroyScene;
        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return Engine.AllGameObjects().Where(g => g.transform.parent == null && g.sceneHandle == h).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object o) => o is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        internal static void ClearEvents() { sceneLoaded = null; sceneUnloaded = null; }
        internal static void RaiseLoaded(Scene s) => sceneLoaded?.Invoke(s, LoadSceneMode.Single);

        /// <summary>
        /// Always one, whereas Unity counts every loaded scene.
        /// </summary>
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => Engine.SceneCount;
        public static Scene GetActiveScene() => new Scene(Engine.ActiveSceneHandle);
        static int Index(string name)
        {
            int i = Engine.SceneIndex(name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return i;
        }
        public static void LoadScene(string name) => Engine.RequestLoad(Index(name), null);
        public static void LoadScene(int index) => Engine.RequestLoad(index, null);
        /// <summary>
        /// The mode is ignored, so an additive load replaces the scene here.
        /// </summary>
        public static void LoadScene(string name, LoadSceneMode m) => LoadScene(name);
        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(Index(name));
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode m) => LoadSceneAsync(name);
        public static AsyncOperation LoadSceneAsync(int index)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestLoad(index, op);
            return op;
        }
    }
}
