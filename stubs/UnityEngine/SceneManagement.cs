// Stand-in for UnityEngine.SceneManagement: scenes are not written here; LoadScene is recorded and
// takes effect at the start of the next frame step (EngineLoop.LoadScene), where the host's
// EngineLoop.SceneBuilder creates the scene's root objects.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = EngineLoop.ActiveScene };

		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

		public static void LoadScene(string sceneName, LoadSceneMode mode) => EngineLoop.LoadScene(sceneName);
	}
}
