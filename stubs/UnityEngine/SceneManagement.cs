// Stand-in for the game engine's scene manager, which does not run here: a load happens at the end
// of the frame; the start registers the scenes with Engine.AddScene (shared/ENGINE.md).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = Engine.SceneIndex(sceneName);

        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName(Engine.activeScene), buildIndex = Engine.activeScene };
    }
}
