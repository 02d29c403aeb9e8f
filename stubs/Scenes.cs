// The stand-in for the Unity engine (see UnityEngine.cs): UI labels and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The scene builders in build order; the host registers them.</summary>
        public static readonly List<Action> scenesInBuild = new List<Action>();
        static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= scenesInBuild.Count)
            {
                Debug.Log($"Scene {sceneBuildIndex} couldn't be loaded: it is not in the build.");
                return;
            }
            GameObject.live.Clear();
            active = sceneBuildIndex;
            scenesInBuild[sceneBuildIndex]();
        }
    }
}
