// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: the load is asked for now and done by the host at the end of the frame.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Host.LoadedScenes.Add(sceneName);
			Host.pendingScene = sceneName;
		}
	}
}
