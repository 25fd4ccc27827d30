// Stand-in for the Unity engine: scenes registered by the host, loaded by name or index.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;
        internal int index;

        public string name => sceneName;
        public int buildIndex => index;
        public bool isLoaded => sceneName != null;

        public bool IsValid()
        {
            return sceneName != null;
        }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static Scene active = new Scene { index = -1 };

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            int index = scenes.FindIndex(s => s.name == sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            LoadScene(index);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
                return;
            }
            if (Engine.inFrame)
            {
                Engine.pendingSceneLoad = () => Load(sceneBuildIndex);
            }
            else
            {
                // Outside a frame this stub loads the scene at once, while Unity always completes
                // a LoadScene on the next frame.
                Load(sceneBuildIndex);
            }
        }

        static void Load(int index)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.destroyed && go.transform.parentT == null && !go.dontDestroy && !go.prefabRoot)
                {
                    Engine.DestroyNow(go);
                }
            }
            active = new Scene { sceneName = scenes[index].name, index = index };
            scenes[index].build?.Invoke();
        }
    }
}
