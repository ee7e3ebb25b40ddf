// Part of the stand-in for the Unity engine: UnityEngine.SceneManagement (scene loads at the start of the next frame).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal string m_name;

        public string name => m_name ?? "";

        public static bool operator ==(Scene a, Scene b) => a.m_name == b.m_name;
        public static bool operator !=(Scene a, Scene b) => a.m_name != b.m_name;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => name.GetHashCode();
    }

    public static class SceneManager
    {
        private static Scene s_active = new Scene { m_name = "" };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => s_active;

        /// <summary>Takes effect at the start of the next frame: the roots not kept by DontDestroyOnLoad go, then sceneLoaded.</summary>
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Host.s_pendingScene = sceneName;
            return new AsyncOperation();
        }

        internal static void Loaded(string sceneName)
        {
            Scene scene = new Scene { m_name = sceneName };
            s_active = scene;
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }

        internal static void ResetState()
        {
            s_active = new Scene { m_name = "" };
            sceneLoaded = null;
        }
    }
}
