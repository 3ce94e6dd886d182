// Stand-in for UnityEngine.SceneManagement: scenes registered by the host with their builders, loaded asynchronously.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal string mScene;
        internal SceneManagement.LoadSceneMode mMode;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        public bool IsValid() => handle > 0;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action builder)> mBuild = new List<(string, Action)>();
        static readonly List<Scene> mLoaded = new List<Scene>();
        static readonly List<AsyncOperation> mOps = new List<AsyncOperation>();
        internal static int mActive;
        static int mNextHandle = 1;

        /// <summary>Every scene loaded, by name, as the host prints it.</summary>
        public static event Action<string> sceneLoaded;

        /// <summary>The host registers the scenes in build order, each with the builder of its objects.</summary>
        public static void Register(string name, Action builder)
        {
            int i = mBuild.FindIndex(b => b.name == name);
            if (i < 0) mBuild.Add((name, builder)); else mBuild[i] = (name, builder);
        }
        internal static void Reset() { mLoaded.Clear(); mOps.Clear(); mActive = 0; }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(mBuild[sceneBuildIndex].name, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation { mScene = sceneName, mMode = mode };
            mOps.Add(op);
            return op;
        }
        /// <summary>
        /// Loads at once, where Unity's LoadScene completes in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Load(mBuild[sceneBuildIndex].name, LoadSceneMode.Single);

        internal static void Update()
        {
            foreach (var op in mOps.ToList())
            {
                // A load gives 0.3, 0.6, then 0.9 and activates on the third Update, not after
                // real loading work as in Unity.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress < 0.9f || !op.allowSceneActivation) continue;
                mOps.Remove(op);
                Load(op.mScene, op.mMode);
                op.progress = 1;
                op.isDone = true;
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            int index = mBuild.FindIndex(b => b.name == name);
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in mLoaded) Engine.UnloadScene(s.handle);
                mLoaded.Clear();
            }
            var scene = new Scene { handle = mNextHandle++, name = name };
            mLoaded.Add(scene);
            mActive = scene.handle;
            // Raised with the name only and before the scene's objects are built, whereas Unity
            // passes a Scene and mode after its objects have awoken.
            sceneLoaded?.Invoke(name);
            Engine.BuildScene(scene.handle, mBuild[index].builder);
        }

        public static Scene GetActiveScene() => mLoaded.FirstOrDefault(s => s.handle == mActive);
        public static Scene GetSceneByName(string name) => mLoaded.FirstOrDefault(s => s.name == name);
        public static bool SetActiveScene(Scene scene) { if (scene.IsValid()) mActive = scene.handle; return scene.IsValid(); }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var s = GetSceneByName(sceneName);
            if (!s.IsValid()) return null;
            mLoaded.Remove(s);
            Engine.UnloadScene(s.handle);
            // The scene is gone before this returns, where Unity unloads over later frames.
            return new AsyncOperation { progress = 1, isDone = true };
        }
    }
}
