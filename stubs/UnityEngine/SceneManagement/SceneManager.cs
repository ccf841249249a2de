// Stand-in for Unity's SceneManager: a scene load at the end of the frame, then the sceneLoaded event for the host.
using System;
using System.Collections.Generic;


namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
        public bool IsValid() { return name != null; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene("", 0);
        static string pending;
        static int loads;

        // Raised after a scene load, when the old scene's objects are gone: the host lays out the new scene's objects.
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { pending = sceneName; }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { pending = sceneName; }

        // Stand-in only: the host opens its first scene at once (as the player does at launch).
        public static void Open(string sceneName)
        {
            pending = sceneName;
            LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (GameObject go in GameObject.Live())
                if (go.transform.parent == null && !go.dontDestroyOnLoad && go) go.DestroyNow();
            active = new Scene(name, ++loads);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void ResetScenes()
        {
            active = new Scene("", 0);
            pending = null;
            sceneLoaded = null;
        }
    }
}
