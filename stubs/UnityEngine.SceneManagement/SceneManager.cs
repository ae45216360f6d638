// Stand-in for Unity's SceneManager: a list of scenes, each a name and a builder that creates what the
// scene file would hold. A load takes effect at the end of the frame: the old scene's objects go, with
// their invokes and coroutines, and the builder runs. An async load first raises its progress over about
// half a second of frames and takes effect when it reaches 0.9.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        static int active = -1;
        static int pending = -1;
        static AsyncOperation operation;

        /// <summary>Not in Unity's API: the start registers each scene in build order.</summary>
        public static void Register(string name, Action build)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
                scenes.Add((name, build));
            else
                scenes[index] = (name, build);
        }

        public static Scene GetActiveScene() => new Scene { name = active < 0 ? "" : scenes[active].name };

        public static void LoadScene(string sceneName)
        {
            pending = scenes.FindIndex(s => s.name == sceneName);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            return operation = new AsyncOperation();
        }

        internal static void LoadPending()
        {
            if (pending < 0)
                return;
            if (operation != null && operation.progress < 0.9f)
            {
                operation.progress = Math.Min(0.9f, operation.progress + 0.03f);
                return;
            }
            active = pending;
            pending = -1;
            Engine.Clear();
            scenes[active].build();
            if (operation != null)
            {
                operation.isDone = true;
                operation.progress = 1;
                operation = null;
            }
        }
    }
}
