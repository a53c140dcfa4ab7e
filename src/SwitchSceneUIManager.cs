/*
 * Loads scenes in two steps. LoadScene stores the target name in a static field and opens the
 * loading scene, and Start later loads whatever name was last stored, so LoadScene must have been
 * called first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SwitchSceneUIManager : MonoBehaviour
{
	public static string targetSceneName;

	void Start ()
	{
		SceneManager.LoadScene (targetSceneName);
	}
	
	public static void LoadScene (string name)
	{
		targetSceneName = name;
		SceneManager.LoadScene (SceneType.loading_scene.ToString ());
	}
}
