// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement). Not Unity's code.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        //the scene is built at the end of the frame, in place of the current one
        public static void LoadScene(string sceneName) => Engine.requestedScene = sceneName;
    }
}
