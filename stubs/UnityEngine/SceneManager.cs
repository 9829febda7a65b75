// Stand-in for the Unity engine: loading the build's scenes, which the host lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // Stands in for Build Settings and the scene files: each scene's name and the code that builds it.
        public static readonly List<(string name, Action build)> buildScenes = new List<(string name, Action build)>();
        private static Scene activeScene;

        public static Scene GetActiveScene() => activeScene;

        public static void LoadScene(string sceneName)
        {
            LoadScene(buildScenes.FindIndex(s => s.name == sceneName));
        }

        // Drops every object of the loaded scene, then builds the new one.
        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.loaded.Clear();
            activeScene = new Scene { name = buildScenes[sceneBuildIndex].name, buildIndex = sceneBuildIndex };
            buildScenes[sceneBuildIndex].build();
        }
    }
}
