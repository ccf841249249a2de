// Stand-in for Unity's SceneManager: a scene load at the end of the frame, then the sceneLoaded event for the host.
using System;
using System.Collections.Generic;


namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene("");
        static string pending;

        // Raised after a scene load, when the old scene's objects are gone: the host lays out the new scene's objects.
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { pending = sceneName; }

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
            active = new Scene(name);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void ResetScenes()
        {
            active = new Scene("");
            pending = null;
            sceneLoaded = null;
        }
    }
}
