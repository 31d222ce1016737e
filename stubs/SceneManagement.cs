// Stand-in for the engine's scene loading (UnityEngine.SceneManagement): the host registers how each
// scene is built, and a load asked for during a frame is carried out at the end of that frame, after
// OnDestroy on the old scene's scripts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static int? pending;

        public static int ActiveScene { get; private set; } = -1;

        public static void Register(int sceneBuildIndex, Action build) => scenes[sceneBuildIndex] = build;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void LoadPending()
        {
            if (pending is int index)
            {
                pending = null;
                foreach (var script in Engine.Objects.SelectMany(o => o.components).OfType<MonoBehaviour>())
                {
                    script.Call("OnDestroy");
                }
                Engine.Objects.Clear();
                ActiveScene = index;
                scenes[index]();
            }
        }
    }
}
