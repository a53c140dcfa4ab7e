// A new career, the leaderboard and the profile rules: what a second launch keeps, achievements, the rate-us flag.
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileTests {
	/// <summary>
	/// Opens the career popup from home and gives it two frames to appear before finding it by
	/// name.
	/// </summary>
	static CareerModePopup OpenCareer() {
		Host.Press(Editor.home.careerModeButton);
		Host.RunFrames(2);
		return HomeScene.Find<CareerModePopup>("Careermode_popup");
	}

	/// <summary>
	/// Reads the current score text from the popup.
	/// </summary>
	static string Score(CareerModePopup career) {
		return career.transform.Find("background/currentandtopscore/currentscore").GetComponent<Text>().text;
	}

	[Fact]
	public void NewCareerResetsTheRoundAndTheCurrentScore() {
		// Round 250 and score 40 are set before home is entered.
		HomeScene.Run(() => {
			DataCenter.Instance.CurrentProfile.CareerRound = 250;
			DataCenter.Instance.CurrentProfile.CurrentScore = 40;
		});
		CareerModePopup career = OpenCareer();
		Assert.Equal("40", Score(career));
		// Round 250 lands in the second item as 50/200, that is 250 − 200 of a 200-round item.
		Assert.Equal("50/200", career.parent.GetChild(1).Find("percenttxt").GetComponent<Text>().text);

		Host.Press(career.newCareerButton);
		Host.RunFrames(2);
		Host.Press(HomeScene.Find<StartNewCareerPopup>("startcareer_popup").confirmButton);
		Host.RunFrames(1);
		// A new Profile for user "0" reads the stored row, so the reset must have been saved, not
		// only changed in memory.
		Profile saved = new Profile("0");
		Assert.Equal(0, saved.CareerRound);
		Assert.Equal(0, saved.CurrentScore);
		Assert.Equal("0", Score(career));
		// Round 0 moves back to the first item at 0/200, and the new career button stays enabled.
		Assert.Equal("0/200", career.parent.GetChild(0).Find("percenttxt").GetComponent<Text>().text);
		Assert.True(career.newCareerButton.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LeaderboardButtonShowsTheBoard() {
		HomeScene.Run();
		// The career popup's leaderboard button shows the board exactly once.
		Host.Press(OpenCareer().goGoogleButton);
		Assert.Equal(1, Plugins.LeaderboardService.BoardShown);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ASecondLaunchKeepsTheProfileUnlocksAndAchievementCounts() {
		GameStart.Run();
		Profile p = DataCenter.Instance.CurrentProfile;
		p.CoinCount = 1234;
		p.Playerid = 2;
		p.Weapenid = 5;
		p.CareerRound = 7;
		p.CurrentScore = 30;
		p.HighScore = 90;
		p.AdsWatched = 3;
		// Gun 7 is unlocked and gun 8 is not, so the restart must bring back only the saved
		// unlock.
		DataCenter.Instance.UnlockObject(UnlockObjectType.Gun, 7);
		Achievement[] achievements = DataCenter.Instance.GameData.achievementArray;
		// The counts 100 + i tell the achievements apart, so any mix-up between rows shows as a
		// wrong count.
		for (int i = 0; i < achievements.Length; i++)
			achievements[i].count = 100 + i;
		DataCenter.Instance.UpdateAchievement();

		GameStart.Run(GameStart.DataPath);
		p = DataCenter.Instance.CurrentProfile;
		Assert.Equal(new[] { 1234, 2, 5, 7, 30, 90, 3 }, new[] { p.CoinCount, p.Playerid, p.Weapenid, p.CareerRound, p.CurrentScore, p.HighScore, p.AdsWatched });
		Assert.True(DataCenter.Instance.GameData.gunInfoArray[7].unlock);
		Assert.False(DataCenter.Instance.GameData.gunInfoArray[8].unlock);
		achievements = DataCenter.Instance.GameData.achievementArray;
		for (int i = 0; i < achievements.Length; i++)
			Assert.Equal(100 + i, achievements[i].count);
	}

	[Fact]
	public void AUserIdWithAQuoteReadsAndWritesItsOwnRows() {
		GameStart.Run();
		string user = "O'Neil";
		// Rows for a user id containing a quote are written straight into profile.db, with the id
		// passed as a parameter.
		using (SqliteConnection db = new SqliteConnection("Data Source=" + GameStart.DataPath + "/profile.db")) {
			db.Open();
			SqliteCommand cmd = db.CreateCommand();
			cmd.CommandText = "INSERT INTO profile VALUES(@u, 1, 2, 3, 4, 5, 6, 7); INSERT INTO achievement VALUES(4, 9, @u); INSERT INTO object_unlock VALUES(3, 0, @u)";
			cmd.Parameters.AddWithValue("@u", user);
			cmd.ExecuteNonQuery();
		}
		GameData data = DataCenter.Instance.GameData;
		// Init with that id loads its rows: the profile values 1, 2, 6 and 7 give Playerid,
		// Weapenid, CoinCount and AdsWatched.
		DataCenter.Instance.Init(user, data);
		Profile p = DataCenter.Instance.CurrentProfile;
		Assert.Equal(user, p.userid);
		Assert.Equal(new[] { 1, 2, 6, 7 }, new[] { p.Playerid, p.Weapenid, p.CoinCount, p.AdsWatched });
		Assert.Equal(9, data.achievementArray[4].count);
		Assert.True(data.playerInfoArray[3].unlock);

		p.CoinCount = 60;
		data.achievementArray[4].count = 11;
		DataCenter.Instance.UpdateAchievement();
		DataCenter.Instance.UnlockObject(UnlockObjectType.Gun, 9);
		// Each write must land only on the quoted user's rows; the default user "0" keeps 0 coins,
		// a count of 0 for aid 4 and no gun 9 unlock.
		Assert.Equal(60, HomeScene.Scalar("SELECT coin_count FROM profile WHERE userid=@0", user));
		Assert.Equal(0, HomeScene.Scalar("SELECT coin_count FROM profile WHERE userid='0'"));
		Assert.Equal(11, HomeScene.Scalar("SELECT count FROM achievement WHERE aid=4 AND userid=@0", user));
		Assert.Equal(0, HomeScene.Scalar("SELECT count FROM achievement WHERE aid=4 AND userid='0'"));
		Assert.Equal(1, HomeScene.Scalar("SELECT COUNT(*) FROM object_unlock WHERE eid=9 AND type=1 AND userid=@0", user));
		Assert.Equal(0, HomeScene.Unlocks(UnlockObjectType.Gun, 9));
	}

	[Fact]
	public void GainedCoinsCountTowardTheCoinAchievementAndSpendingDoesNot() {
		GameStart.Run();
		Profile p = DataCenter.Instance.CurrentProfile;
		List<int> changes = new List<int>();
		// The event receives each change as a signed amount.
		p.coinRefreshEvent += changes.Add;
		p.CoinCount += 150;
		p.CoinCount -= 30;
		// Only the gain of 150 counts toward CoinReward, and the saved coin count is 150 − 30 =
		// 120.
		Assert.Equal(150, DataCenter.Instance.GameData.achievementArray[(int)AchievementType.CoinReward].count);
		Assert.Equal(new[] { 150, -30 }, changes);
		Assert.Equal(120, new Profile("0").CoinCount);
	}

	[Fact]
	public void RatePromptIsAllowedFromTheFourthContinuedDailyGiftUnlessTurnedOff() {
		GameStart.Run();
		string data = GameStart.DataPath;
		Assert.False(DataCenter.Instance.AllowRateusPopup);
		// Three continued periods do not allow the prompt and four do; turning it off survives a
		// restart even with four.
		PlayerPrefs.SetInt("daily_gift_continue_periods", 3);
		GameStart.Run(data);
		Assert.False(DataCenter.Instance.AllowRateusPopup);
		PlayerPrefs.SetInt("daily_gift_continue_periods", 4);
		GameStart.Run(data);
		Assert.True(DataCenter.Instance.AllowRateusPopup);
		DataCenter.Instance.AllowRateusPopup = false;
		GameStart.Run(data);
		Assert.False(DataCenter.Instance.AllowRateusPopup);
	}
}
