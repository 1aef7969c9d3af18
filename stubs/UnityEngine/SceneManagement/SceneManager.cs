// Stand-in for UnityEngine.SceneManagement: scenes are builders the host registers by name; loading happens at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => name != null;
        public bool IsValid() => name != null;
    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static Scene active = new Scene { buildIndex = -1 };
        static string pending;
        static AsyncOperation pendingOperation;

        /// <summary>Registers a scene's builder (the host plays the scene file's part); registration order gives the build index.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static int sceneCountInBuildSettings => scenes.Count;
        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => Request(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Request(NameOf(sceneBuildIndex));
        /// <summary>
        /// The mode is ignored in this stub, so Additive also unloads the current scene; Unity
        /// keeps the loaded scenes and adds the new one.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Request(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Request(sceneName);
            return pendingOperation = new AsyncOperation();
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(NameOf(sceneBuildIndex));

        static string NameOf(int index) => index >= 0 && index < scenes.Count ? scenes[index].Key : null;

        static void Request(string name)
        {
            if (name == null || scenes.FindIndex(s => s.Key == name) < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pending = name;
        }

        /// <summary>Loads the scene at once (the host's start, tests).</summary>
        public static void LoadNow(string name) { Request(name); EndOfFrame(); }

        internal static void EndOfFrame()
        {
            if (pending == null) return;
            var name = pending; pending = null;
            var op = pendingOperation; pendingOperation = null;
            int index = scenes.FindIndex(s => s.Key == name);
            Engine.UnloadScene();
            active = new Scene { name = name, buildIndex = index };
            Time.LevelLoaded();
            using (Engine.LoadScope()) scenes[index].Value();
            if (op != null) op.isDone = true;
        }

        internal static void Reset() { active = new Scene { buildIndex = -1 }; pending = null; pendingOperation = null; }
    }
}
