// The start: does Unity's part for the first scene, start_scene, as the editor saved it, then runs the
// game on the stand-in until it asks for home_scene (an engine scene, not written here).
using System;
using UnityEngine;
using UnityEngine.UI;
using Plugins;

public class Program {
	/// <summary>
	/// Loopback prefix shared by the listener started in Main and the configuration URL given to
	/// BuildStartScene, so both must use the same host and port.
	/// </summary>
	const string ConfigServerPrefix = "http://127.0.0.1:8765/";

	/// <summary>
	/// Set by BuildStartScene inside Host.Build; Main and PrintScreen read it afterwards, so it is
	/// null until the scene is built.
	/// </summary>
	public static StartSceneUIManager start;

	/// <summary>
	/// Returns 0 only when the last scene asked for is home_scene and no exception was recorded,
	/// otherwise 1.
	/// </summary>
	static int Main() {
		// The online configuration server stand-in, on this machine.
		ConfigServer.Start(ConfigServerPrefix);
		// Registered before Build because Host builds a requested scene only from this table; an
		// unregistered name such as home_scene clears the old scene objects and builds nothing.
		RegisterScenes();
		// Checked before any script runs, so it reports whether an earlier run left a profile file
		// behind.
		bool saved = System.IO.File.Exists(Application.persistentDataPath + "/profile.db");
		Console.WriteLine("persistentDataPath: " + Application.persistentDataPath + (saved ? " (saved data reused)" : " (first launch)"));
		Host.Build(() => BuildStartScene(ConfigServerPrefix + "onlineconfig/config.php?appkey="));

		// 60 frames of Host.Step (1/60 s) give one second of game time for the Start calls and the
		// configuration request coroutine to run.
		Host.RunFrames(60);
		PrintScreen();
		Console.WriteLine("coins: " + DataCenter.Instance.CurrentProfile.CoinCount + ", player " + DataCenter.Instance.CurrentProfile.Playerid
			+ ", gun " + DataCenter.Instance.CurrentProfile.Weapenid + "; online config StartAds " + OnlineConfig.Instance.StartAds
			+ ", MiddleAds " + OnlineConfig.Instance.MiddleAds + ", ShowBanner " + OnlineConfig.Instance.ShowBanner);

		Console.WriteLine("press playButton");
		Host.Press(start.playButton);
		// At most 600 frames, ten seconds of game time, stopping as soon as home_scene has been
		// asked for.
		for (int i = 0; i < 600 && !Host.LoadedScenes.Contains("home_scene"); i++)
			Host.Frame();
		Console.WriteLine("scenes asked for: " + string.Join(", ", Host.LoadedScenes.ToArray()));
		foreach (Exception e in Host.Errors)
			Console.WriteLine("error: " + e);
		ConfigServer.Stop();
		return Host.LastLoadedScene == "home_scene" && Host.Errors.Count == 0 ? 0 : 1;
	}

	// The scenes the editor's build settings list beside start_scene and that are written here.
	public static void RegisterScenes() {
		Host.RegisterScene("loading_scene", () => new GameObject("SwitchSceneUIManager").AddComponent<SwitchSceneUIManager>());
	}

	// start_scene's objects; OnlineConfig asks configUrl + appkey.
	public static void BuildStartScene(string configUrl) {
		GameObject main = new GameObject("GameManager");
		main.AddComponent<DataCenter>();
		Utility utility = main.AddComponent<Utility>();
		utility.developerEmail = "developer@example.com";
		// Order follows ClaimTimerType, whose values index claimTimerArray; 24 * 3600 is 86400 and
		// 4 * 3600 is 14400.
		main.AddComponent<ClaimTimerHelper>().claimTimerArray = new ClaimTimer[] {
			Timer(ClaimTimerType.DailyGift, "daily_gift", 24 * 3600, true),
			Timer(ClaimTimerType.FreeChest, "free_chest", 4 * 3600, true),
			Timer(ClaimTimerType.SpecialReward1, "special_reward1", 24 * 3600, false),
			Timer(ClaimTimerType.SpecialReward2, "special_reward2", 24 * 3600, false)
		};
		main.AddComponent<SceneLoader>();
		main.AddComponent<PluginManager>();
		main.AddComponent<AudioManager>();
		main.AddComponent<OnlineConfig>().url = configUrl;

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject uiRoot = new GameObject("UIRoot");
		uiRoot.tag = "UIRoot";
		start = uiRoot.AddComponent<StartSceneUIManager>();
		start.txt = Child(uiRoot, "txt").AddComponent<Text>();
		// txt and finger start inactive, and PrintScreen reports activeSelf, so it shows them as
		// hidden until the game turns them on.
		start.txt.gameObject.SetActive(false);
		start.load = Child(uiRoot, "load").AddComponent<Image>();
		start.finger = Child(uiRoot, "finger").AddComponent<Image>();
		start.finger.gameObject.SetActive(false);
		start.playButton = Child(uiRoot, "playButton").AddComponent<Button>();
	}

	static ClaimTimer Timer(ClaimTimerType type, string slot, int period, bool startAvailable) {
		return new ClaimTimer { timerType = type, slotName = slot, period = period, startAvailable = startAvailable };
	}

	static GameObject Child(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}

	static void PrintScreen() {
		Console.WriteLine("screen: load " + (start.load.gameObject.activeSelf ? "shown" : "hidden")
			+ ", finger " + (start.finger.gameObject.activeSelf ? "shown" : "hidden")
			+ ", txt " + (start.txt.gameObject.activeSelf ? "\"" + start.txt.text + "\"" : "hidden"));
	}
}
