// Stand-in for Unity's scene manager, not the engine: scenes are names in the build list that
// Engine.BuildScenes sets; loading one destroys every object not kept with DontDestroyOnLoad.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.scenes[Engine.activeScene], buildIndex = Engine.activeScene };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.scenes.Length)
            {
                Console.Error.WriteLine("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it is not in the build list");
                return;
            }
            Engine.Load(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            int index = Array.IndexOf(Engine.scenes, sceneName);
            if (index < 0)
            {
                Console.Error.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it is not in the build list");
                return;
            }
            Engine.Load(index);
        }
    }
}
