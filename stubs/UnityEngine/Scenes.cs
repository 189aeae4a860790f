// Stand-in for the Unity engine's scene management: scenes are builder actions the host registers in build order.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool IsValid() => handle != 0;
        public bool isLoaded => SceneManager.loaded.Contains(this);
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> buildScenes = new List<(string, Action)>();
        internal static readonly List<Scene> loaded = new List<Scene>();
        static readonly List<(int index, LoadSceneMode mode, AsyncOperation op)> pending = new List<(int, LoadSceneMode, AsyncOperation)>();
        static Scene active;
        static int nextHandle = 1;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void Clear()
        {
            loaded.Clear();
            pending.Clear();
            active = default;
            sceneLoaded = null;
        }

        public static Scene GetActiveScene() => active;
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            active = scene;
            return true;
        }

        static int IndexOf(string name)
        {
            var i = buildScenes.FindIndex(s => s.name == name);
            // This stub throws here, while Unity's SceneManager logs this error and loads nothing.
            if (i < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return i;
        }

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName), LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(IndexOf(sceneName), mode);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => pending.Add((sceneBuildIndex, mode, null));
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            pending.Add((sceneBuildIndex, mode, op));
            return op;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(IndexOf(sceneName), mode);

        internal static void LoadPending()
        {
            while (pending.Count > 0)
            {
                var (index, mode, op) = pending[0];
                pending.RemoveAt(0);
                Load(index, mode);
                if (op != null) op.isDone = true;
            }
        }

        internal static void Load(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in World.Objects.Where(g => g.transform.parent == null && g.scene != World.DontDestroyScene).ToList())
                    World.DestroyNow(go);
                loaded.Clear();
            }
            var scene = new Scene { handle = nextHandle++, name = buildScenes[index].name, buildIndex = index };
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single || !active.IsValid()) active = scene;
            World.LoadingScene = scene;
            World.SuspendWake++;
            try { buildScenes[index].build(); }
            finally
            {
                World.SuspendWake--;
                World.LoadingScene = default;
            }
            World.WakePending();
            sceneLoaded?.Invoke(scene, mode);
        }
    }
}
