// Starts the game for a test as the player would: a fresh data folder, start_scene built by the
// example's own builder, frames run until the profile is loaded.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class GameStart {
	// Nothing listens here: OnlineConfig keeps its PlayerPrefs defaults.
	public const string ClosedConfigUrl = "http://127.0.0.1:9/onlineconfig/config.php?appkey=";

	public static string DataPath;

	public static void Run(string dataPath = null, string configUrl = ClosedConfigUrl) {
		Host.Reset();
		Plugins.AdService.RewardAdsShown = Plugins.AdService.InterstitialsShown = 0;
		Plugins.AdService.BannerShown = false;
		Plugins.LeaderboardService.SubmittedScores.Clear();
		Plugins.LeaderboardService.BoardShown = 0;
		Soomla.Store.SoomlaStore.PaidByTest = false;
		// The game's statics as a new process has them.
		HomeSceneUIManager.EnterShowType = HomeSceneEnterShowType.Normal;
		DataCenter.CurentGameMode = GameMode.FastMode;
		GameVictoryPopup.winCoinCount = 0;
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		Program.RegisterScenes();
		Host.Build(() => Program.BuildStartScene(configUrl));
		for (int i = 0; i < 300 && (DataCenter.Instance.CurrentProfile == null || !Program.start.txt.gameObject.activeSelf); i++)
			Host.Frame();
		Assert.Empty(Host.Errors);
	}
}
