// Stand-in for Unity's scene manager (UnityEngine.SceneManagement). Scenes are laid out by the host
// (Engine.Scenes); a load asked for here is carried out at the start of the next frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };

        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
