/*
 * Starts the game from a fresh data folder, checks the new profile file, first user id and start
 * text, then presses play and expects the loading scene, then home_scene, to load.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void StartShowsTheStartTextAndPlayGoesThroughLoadingToHome() {
		GameStart.Run();
		Assert.True(File.Exists(Path.Combine(GameStart.DataPath, "profile.db")));
		Assert.Equal("0", DataCenter.Instance.CurrentProfile.userid);
		Assert.Equal(LTLocalization.GetText("1"), Program.start.txt.text);
		Assert.True(DataCenter.Instance.GameData.playerInfoArray[0].unlock);

		Host.Press(Program.start.playButton);
		// Unlike Editor.Play, no home_scene builder is registered here; a fixed 120 frames must
		// cover both scene loads.
		Host.RunFrames(120);
		Assert.Equal(new[] { "loading_scene", "home_scene" }, Host.LoadedScenes.ToArray());
		Assert.Equal(SceneType.home_scene, SceneLoader.Instance.CurrentSceneType);
		Assert.Empty(Host.Errors);
	}
}
