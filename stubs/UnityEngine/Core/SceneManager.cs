// Stands in for UnityEngine.SceneManagement: LoadScene (done at the end of the frame) and the active scene.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.pendingLoads.Add((sceneName, mode)); }
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
	}
}
