/*
 * Each public method starts a fade-out and, once the screen is covered, hands the scene name to
 * SwitchSceneUIManager and records which scene type is now current.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
	private SceneType currentSceneType;
	public static SceneLoader Instance;

	public SceneType CurrentSceneType {
		get {
			return currentSceneType;
		}
	}

	void Awake ()
	{
		Instance = this;
	}

	public void LoadStartGameScene ()
	{
		FadeScreenManager.CreateFadeOut (() => {
			// The enum member's name is used as the scene name, so enum names must match scene
			// names in the build.
			SwitchSceneUIManager.LoadScene (SceneType.start_scene.ToString ());
			currentSceneType = SceneType.start_scene;
		});
	}

	public void LoadHomeScene ()
	{
		FadeScreenManager.CreateFadeOut (() => {
			SwitchSceneUIManager.LoadScene (SceneType.home_scene.ToString ());
			currentSceneType = SceneType.home_scene;
		});
	}

	public void LoadFightScene ()
	{
		FadeScreenManager.CreateFadeOut (() => {
			SwitchSceneUIManager.LoadScene (SceneType.fight_scene.ToString ());
			currentSceneType = SceneType.fight_scene;
		});
	}
}
