// The daily gift, the free chest, the special offer, the win screen at home and the claim timers they rest on.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests {
	/// <summary>
	/// Seconds since 1970-01-01 by the local clock, rounded to int; the tests write this value,
	/// shifted back, into the "daily_gift_time_stamp" pref to make a claim look older.
	/// </summary>
	static int Now() { return Convert.ToInt32((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds); }

	/// <summary>
	/// The timer is looked up anew from the singleton helper on each call; the tests call Refresh
	/// before reading IsReady or ContinuePeriods so these reflect the current prefs.
	/// </summary>
	static ClaimTimer Timer(ClaimTimerType type) { return ClaimTimerHelper.Instance.GetClaimTimer(type); }

	/// <summary>
	/// Counts unlocked characters plus unlocked guns, so a rise of exactly one shows the free chest
	/// paid an unlock and not coins.
	/// </summary>
	static int Unlocked() {
		int n = 0;
		foreach (PlayerInfo p in DataCenter.Instance.GameData.playerInfoArray) n += p.unlock ? 1 : 0;
		foreach (GunInfo g in DataCenter.Instance.GameData.gunInfoArray) n += g.unlock ? 1 : 0;
		return n;
	}

	[Fact]
	public void DailyGiftPaysTheDaysCoinsOrTheBigBoxAndMovesToTheNextDay() {
		// With no setup the profile is fresh and the daily gift is ready, so the corner shows its
		// button.
		HomeScene.Run();
		Profile profile = DataCenter.Instance.CurrentProfile;
		GameData data = DataCenter.Instance.GameData;
		HomeSceneLeftCornerManager corner = Editor.corner;
		Assert.True(corner.dailyGiftTransform.gameObject.activeSelf);
		Host.Press(corner.dailyGiftButton);
		Host.RunFrames(2);
		DailyRewardPopup popup = HomeScene.Find<DailyRewardPopup>("dailyreward_popup");
		// The selection frame sits on the day about to be claimed; before any claim that is day 0.
		Assert.Equal(popup.daysTransformArray[0].localPosition, popup.xuanZhongKuangTransform.localPosition);
		Assert.Equal(LTLocalization.GetText("51"), popup.daysTransformArray[0].Find("claimtxt").GetComponent<Text>().text);

		Host.Press(popup.claimButton);
		// The profile starts with no coins here, so the balance is exactly day 0's coins.
		Assert.Equal(data.dailyGiftInfoArray[0].coinCount, profile.CoinCount);
		Timer(ClaimTimerType.DailyGift).Refresh();
		Assert.False(Timer(ClaimTimerType.DailyGift).IsReady);
		// The first claim moves ContinuePeriods from -1 to 0.
		Assert.Equal(0, Timer(ClaimTimerType.DailyGift).ContinuePeriods);
		// Over these frames the popup moves the frame on to the next day.
		Host.RunFrames(65);
		Assert.Equal(popup.daysTransformArray[1].localPosition, popup.xuanZhongKuangTransform.localPosition);

		// four more days on, the sixth day's gift is ready: the big box
		PlayerPrefs.SetInt("daily_gift_time_stamp", Now() - 24 * 3600);
		// A claim a full day old with 4 periods kept makes the next claim the sixth day: index 4 +
		// 1 = 5, which pays the big box.
		PlayerPrefs.SetInt("daily_gift_continue_periods", 4);
		// These frames let the corner notice that the gift is ready again.
		Host.RunFrames(60);
		Assert.True(corner.dailyGiftTransform.gameObject.activeSelf);
		Host.Press(corner.dailyGiftButton);
		Host.RunFrames(2);
		popup = HomeScene.Find<DailyRewardPopup>("dailyreward_popup");
		Assert.Equal(popup.daysTransformArray[5].localPosition, popup.xuanZhongKuangTransform.localPosition);
		Host.Press(popup.claimButton);
		Host.RunFrames(2);
		// a second tap before the box closes pays nothing more
		Button claim = HomeScene.Find<DailyRewardBigboxPopup>("dailyreward_bigbox_popup").cliamButton;
		Host.Press(claim);
		Host.Press(claim);
		// Coins are day 0's plus day 5's only.
		Assert.Equal(data.dailyGiftInfoArray[0].coinCount + data.dailyGiftInfoArray[5].coinCount, profile.CoinCount);
		// The big box unlocks character 4 and gun 10. One saved row for each shows the double tap
		// wrote no duplicate.
		Assert.True(data.playerInfoArray[4].unlock && data.gunInfoArray[10].unlock);
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Player, 4));
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Gun, 10));
		// After the box closes, the frame moves on to day 6 and the run count reaches 5.
		Host.RunFrames(130);
		Assert.Equal(popup.daysTransformArray[6].localPosition, popup.xuanZhongKuangTransform.localPosition);
		Timer(ClaimTimerType.DailyGift).Refresh();
		Assert.Equal(5, Timer(ClaimTimerType.DailyGift).ContinuePeriods);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FreeChestSpinsToAnItemAndClaimingPaysItAndRestartsTheTimer() {
		// Claiming the daily gift before home_scene builds makes the corner offer the free chest
		// instead.
		HomeScene.Run(() => Timer(ClaimTimerType.DailyGift).Claim());
		Assert.True(Editor.corner.freeChestTransform.gameObject.activeSelf);
		Host.Press(Editor.corner.freeChestButton);
		Host.RunFrames(60);
		FreeChestPopup popup = HomeScene.Find<FreeChestPopup>("freechest_popup");
		// The roulette's starting x, used to measure how far it has scrolled.
		float x = popup.containerRT.position.x;
		Assert.False(popup.claimButton.gameObject.activeSelf);
		int coins = DataCenter.Instance.CurrentProfile.CoinCount, unlocked = Unlocked();

		// After these frames the strip has moved left by more than 500 * 140 = 70000 units, and
		// the claim button has appeared.
		Host.RunFrames(8 * 60);
		Assert.True(popup.containerRT.position.x < x - 500 * 140);
		Assert.True(popup.claimButton.gameObject.activeSelf);
		Host.Press(popup.claimButton);
		int gained = DataCenter.Instance.CurrentProfile.CoinCount - coins;
		// The prize is one of the listed coin amounts with no new unlock, or else no coins and
		// exactly one new unlock. For example, a gain of 300 needs Unlocked() unchanged.
		Assert.True(Array.IndexOf(new[] { 100, 200, 300, 500, 1000 }, gained) >= 0 ? Unlocked() == unlocked : gained == 0 && Unlocked() == unlocked + 1);
		Timer(ClaimTimerType.FreeChest).Refresh();
		// Claiming restarts the chest's timer, so the chest is no longer ready.
		Assert.False(Timer(ClaimTimerType.FreeChest).IsReady);
		Host.RunFrames(40);
		// The popup is gone 40 frames after the claim.
		Assert.Null(GameObject.Find("freechest_popup(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SpecialOfferShowsPackZeroOrOneByAdsCountsDownAndAnUnpaidPurchaseGrantsNothing() {
		HomeScene.Run(() => {
			// With both gifts claimed the corner may show the special offer; Open reloads home
			// until it does.
			Timer(ClaimTimerType.DailyGift).Claim();
			Timer(ClaimTimerType.FreeChest).Claim();
		});
		GameData data = DataCenter.Instance.GameData;
		SpecialRewardPopup popup = Open();
		// With ads on, pack 0 is shown: its coin cost appears as text and its remove-ads and
		// double-coin parts are visible.
		Assert.Equal(data.specialRewardPackArray[0].coinCost + "", popup.coinTransform.Find("name/Text").GetComponent<Text>().text);
		Assert.True(popup.removeAdsTransform.gameObject.activeSelf && popup.doubleCoinTransform.gameObject.activeSelf);
		string time = popup.timeLimitText.text;
		// The offer's countdown starts just under a day and has changed after 61 frames.
		Assert.StartsWith("23:59:", time);
		Host.RunFrames(61);
		Assert.NotEqual(time, popup.timeLimitText.text);
		// The store has not been set to pay, so the purchase adds no coins and leaves ads on.
		Host.Press(popup.iabButton.GetComponent<Button>());
		Assert.Equal(0, DataCenter.Instance.CurrentProfile.CoinCount);
		Assert.False(PluginManager.Instance.AdsDisable);
		Host.Press(popup.transform.Find("goback_button").GetComponent<Button>());
		Host.RunFrames(1);

		// Turning ads off switches the offer to pack 1, which hides remove-ads and names character
		// 4 and gun 10.
		PluginManager.Instance.SetDontShowAds();
		popup = Open();
		Assert.Equal(data.specialRewardPackArray[1].coinCost + "", popup.coinTransform.Find("name/Text").GetComponent<Text>().text);
		Assert.False(popup.removeAdsTransform.gameObject.activeSelf);
		Assert.Equal(data.playerInfoArray[4].name, popup.unlockPlayerTransform.Find("name/Text").GetComponent<Text>().text);
		Assert.Equal(data.gunInfoArray[10].gunName, popup.unlockGunTransform.Find("name/Text").GetComponent<Text>().text);
		Host.Press(popup.iabButton.GetComponent<Button>());
		Assert.Equal(0, DataCenter.Instance.CurrentProfile.CoinCount);
		// The purchase is again unpaid, so neither unlock is granted.
		Assert.False(data.playerInfoArray[4].unlock || data.gunInfoArray[10].unlock);
		Assert.Empty(Host.Errors);
	}

	// Neither gift ready: the corner shows the free chest's countdown or the special offer by chance, anew on each visit.
	static SpecialRewardPopup Open() {
		// The corner picks by chance which one it shows, so home is rebuilt up to 30 times until
		// the offer's button is active.
		for (int i = 0; i < 30 && !Editor.corner.specialRewardTransform.gameObject.activeSelf; i++)
			HomeScene.Reload();
		Host.Press(Editor.corner.specialRewardButton);
		Host.RunFrames(2);
		return HomeScene.Find<SpecialRewardPopup>("specialreward_popup");
	}

	[Fact]
	public void VictoryAtHomeShowsTheWinningsAndItsAdOpensTheFreeChest() {
		HomeScene.Run(() => {
			// These values are set before home_scene builds, so home opens on the victory popup
			// with 120 coins won and the main root hidden.
			HomeSceneUIManager.EnterShowType = HomeSceneEnterShowType.Victory;
			GameVictoryPopup.winCoinCount = 120;
		});
		GameVictoryPopup popup = HomeScene.Find<GameVictoryPopup>("game_victory_popup");
		Assert.Equal("120", popup.coinCountText.text);
		Assert.Equal(LTLocalization.GetText("98"), popup.watchAdsButton.buttonText.text);
		Assert.False(Editor.home.mainRootTransform.gameObject.activeSelf);

		// Watching the ad counts one ad, closes the victory popup and opens the free chest.
		Host.Press(popup.watchAdsButton.button);
		Host.RunFrames(2);
		Assert.Equal(1, DataCenter.Instance.CurrentProfile.AdsWatched);
		Assert.Null(GameObject.Find("game_victory_popup(Clone)"));
		Assert.NotNull(GameObject.Find("freechest_popup(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ClaimTimersAreReadyAfterTheirPeriodAndCountClaims() {
		// Only the game start runs: no home scene is built, so nothing claims on its own.
		GameStart.Run();
		ClaimTimer gift = Timer(ClaimTimerType.DailyGift), offer = Timer(ClaimTimerType.SpecialReward1);
		gift.Refresh();
		offer.Refresh();
		// On a fresh profile the gift is ready now with ContinuePeriods -1. The offer's timer has
		// just started and waits about a day; the 2 s of slack allows for the time the test takes
		// to run.
		Assert.True(gift.IsReady);
		Assert.Equal(0, gift.GetTimeToClaim());
		Assert.Equal(-1, gift.ContinuePeriods);
		Assert.False(offer.IsReady);
		Assert.InRange(offer.GetTimeToClaim(), 24 * 3600 - 2, 24 * 3600);

		gift.Claim();
		gift.Refresh();
		Assert.False(gift.IsReady);
		Assert.Equal(0, gift.ContinuePeriods);
		// A claim a day less 100 s ago leaves 100 s to wait; the range 98..100 allows for seconds
		// passing.
		PlayerPrefs.SetInt("daily_gift_time_stamp", Now() - 24 * 3600 + 100);
		gift.Refresh();
		Assert.False(gift.IsReady);
		Assert.InRange(gift.GetTimeToClaim(), 98, 100);
		// A claim exactly a day ago is ready, and claiming it counts a second consecutive period.
		PlayerPrefs.SetInt("daily_gift_time_stamp", Now() - 24 * 3600);
		gift.Refresh();
		Assert.True(gift.IsReady);
		gift.Claim();

		// Running again over the same DataPath reloads the saved prefs, so the count of 1
		// persists.
		GameStart.Run(GameStart.DataPath);
		gift = Timer(ClaimTimerType.DailyGift);
		gift.Refresh();
		Assert.False(gift.IsReady);
		Assert.Equal(1, gift.ContinuePeriods);
	}
}
