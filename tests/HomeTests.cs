/*
 * Checks the home screen after the game starts. Home.Go plays from the start screen to home, and
 * Home.Open registers a popup prefab, presses the button that shows it and returns its single
 * instance. Settings, blood colour and rate choices are checked twice: once as pressed, then after
 * GameStart.Run on the same data path, which starts the game again on the saved data and
 * PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Editor;

// The home screen's own helpers; the shared editor's part is in Editor.cs.
static class Home {
	// Registers the prefabs, presses play on the start screen and runs until the home screen has started.
	public static HomeSceneUIManager Go() {
		// The prefabs are registered first so the home screen built by Play finds them.
		Prefabs();
		Play(BuildHome);
		Assert.Empty(Host.Errors);
		return home;
	}

	// A daily gift claimed four periods in a row allows the rate popup from the next start on.
	public static void StartWithRateAllowed() {
		// The first run creates the data folder. The pref is set between runs, so the second start
		// on the same path reads four continued periods.
		GameStart.Run();
		PlayerPrefs.SetInt("daily_gift_continue_periods", 4);
		GameStart.Run(GameStart.DataPath);
	}

	/// <summary>
	/// Registers a bare popup prefab at the path; the optional action adds whatever extra objects
	/// that popup needs.
	/// </summary>
	public static void Popup<T>(string path, Action<T> more = null) where T : PopupBase {
		Host.Build(() => {
			T p = Pure<T>(path);
			if (more != null)
				more(p);
		});
	}

	/// <summary>
	/// The popup is registered before the press so the button can load it, and Single fails unless
	/// exactly one instance opened.
	/// </summary>
	public static T Open<T>(Button button, string path, Action<T> more = null) where T : PopupBase {
		Popup<T>(path, more);
		Host.Press(button);
		Host.Frame();
		return home.GetComponentsInChildren<T>().Single();
	}

	public static SetupPopup OpenSetup() {
		// The three check marks start inactive, so the mark that ends up on is the one the popup
		// itself chose.
		return Open<SetupPopup>(home.setupButton, "Prefab/UI/HomeScene/setup_popup", p => {
			p.redCheckObject.SetActive(false);
			p.yellowCheckObject.SetActive(false);
			p.greenCheckObject.SetActive(false);
		});
	}

	public static AudioSource Music() {
		// The looping source is taken as the music; First throws if no source under AudioManager
		// loops.
		return AudioManager.Instance.GetComponentsInChildren<AudioSource>().First(s => s.loop);
	}

	/// <summary>
	/// Built from the bundle identifier, so it matches the store page the rate buttons open.
	/// </summary>
	public static string StoreUrl { get { return "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier; } }
}

public class HomeTests {
	/// <summary>
	/// Both labels are localised texts, so the comparisons follow the current language.
	/// </summary>
	static string On { get { return LTLocalization.GetText("119"); } }
	static string Off { get { return LTLocalization.GetText("120"); } }

	[Fact]
	public void HomeScreenAsksAnAdShowsCoinsPlaysMusicShowsTheCharacterAndTheRatePopupWhenAllowed() {
		Home.StartWithRateAllowed();
		// Coins and gun are set before Go, so the home screen shows them when it is first built.
		DataCenter.Instance.CurrentProfile.CoinCount = 250;
		DataCenter.Instance.CurrentProfile.Weapenid = 12;
		HomeSceneUIManager home = Home.Go();

		// Entering home shows exactly one interstitial.
		Assert.Equal(1, Plugins.AdService.InterstitialsShown);
		Assert.Equal("250", home.GetComponentsInChildren<CoinDisplay>().Single().coinText.text);
		Assert.True(Home.Music().isPlaying);
		Transform player = PlayerRoleController.Instance.PlayerTransform;
		Assert.True(player.gameObject.activeInHierarchy);
		// The player's parent sits at (-6.9, -2.34) and the player itself at y 202 in local space.
		Assert.Equal(new Vector3(-6.9f, -2.34f, 0), player.parent.localPosition);
		Assert.Equal(new Vector3(0, 202, 0), player.localPosition);
		// the shown arm holds the profile's gun (its damage is gun 12's, not gun 0's) and the idle animation's shot fires it
		PlayerController pc = player.parent.GetComponent<PlayerController>();
		Assert.True(pc.frontArmController.gameObject.activeSelf);
		Assert.Single(pc.frontArmController.gunRootTransform.GetComponentsInChildren<GunManager>());
		// The callback only asks for the shot; one frame later the bullet exists and can be found
		// by its clone name.
		player.GetComponent<PlayerAnimatorRoot>().shootInHomeSceneCallabck(true);
		Host.Frame();
		Assert.Equal(DataCenter.Instance.GameData.gunInfoArray[12].damage, GameObject.Find("bullet(Clone)").GetComponent<Bullet>().damage);
		// The rate popup appears because this start allowed it.
		Assert.Single(home.GetComponentsInChildren<RatePopup>());
	}

	[Fact]
	public void SettingsButtonsFlipMusicSoundAndNotificationAndTheNextStartKeepsThem() {
		GameStart.Run();
		Home.Go();
		SetupPopup setup = Home.OpenSetup();
		// All three settings start On in a fresh game. Each press flips one to Off, and the music
		// stops.
		Assert.Equal(new[] { On, On, On }, new[] { setup.musicText.text, setup.soundText.text, setup.notificationText.text });
		Host.Press(setup.musicButton);
		Host.Press(setup.soundButton);
		Host.Press(setup.notificationButton);
		Assert.False(AudioManager.Instance.MusicStatus || AudioManager.Instance.SoundStatus || Utility.Instance.NotificationSwitch);
		Assert.False(Home.Music().isPlaying);
		Assert.Equal(new[] { Off, Off, Off }, new[] { setup.musicText.text, setup.soundText.text, setup.notificationText.text });

		// The second start on the same data keeps all three off before home is entered, and home
		// plays no music. Pressing music again turns it On and starts playback.
		GameStart.Run(GameStart.DataPath);
		Assert.False(AudioManager.Instance.MusicStatus || AudioManager.Instance.SoundStatus || Utility.Instance.NotificationSwitch);
		Home.Go();
		Assert.False(Home.Music().isPlaying);
		setup = Home.OpenSetup();
		Assert.Equal(new[] { Off, Off, Off }, new[] { setup.musicText.text, setup.soundText.text, setup.notificationText.text });
		Host.Press(setup.musicButton);
		Assert.Equal(On, setup.musicText.text);
		Assert.True(Home.Music().isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BloodColourButtonSetsTheColourThatTheNextStartReadsBack() {
		GameStart.Run();
		// A fresh game starts with red blood and the red mark on. Yellow sets the colour and moves
		// the mark, and the restart reads yellow back.
		Assert.Equal(Color.red, Utility.Instance.BloodColor);
		Home.Go();
		SetupPopup setup = Home.OpenSetup();
		Assert.True(setup.redCheckObject.activeSelf);
		Host.Press(setup.yellowBloodColourButton);
		Assert.Equal(Color.yellow, Utility.Instance.BloodColor);
		Assert.Equal(new[] { false, true, false }, new[] { setup.redCheckObject.activeSelf, setup.yellowCheckObject.activeSelf, setup.greenCheckObject.activeSelf });

		GameStart.Run(GameStart.DataPath);
		Assert.Equal(Color.yellow, Utility.Instance.BloodColor);
		Home.Go();
		setup = Home.OpenSetup();
		Assert.Equal(new[] { false, true, false }, new[] { setup.redCheckObject.activeSelf, setup.yellowCheckObject.activeSelf, setup.greenCheckObject.activeSelf });
	}

	[Fact]
	public void RateOpensTheStorePageAndTheTickTurnsTheRatePopupOffForGood() {
		Home.StartWithRateAllowed();
		RatePopup rate = Home.Go().GetComponentsInChildren<RatePopup>().Single();
		// The rate button opens the store page once, and the tick then turns the rate popup off.
		// After a restart no rate popup appears, while the setup popup's rate button still opens
		// the store.
		Host.Press(rate.RateButton);
		Assert.Equal(new[] { Home.StoreUrl }, Host.OpenedUrls.ToArray());
		Host.Press(rate.tickCheckButton);
		Assert.False(DataCenter.Instance.AllowRateusPopup);
		// The tick mark hides once the popup is turned off.
		Assert.False(rate.transform.Find("background/tickchoose/tick").gameObject.activeSelf);

		GameStart.Run(GameStart.DataPath);
		Assert.False(DataCenter.Instance.AllowRateusPopup);
		Assert.Empty(Home.Go().GetComponentsInChildren<RatePopup>());
		Host.Press(Home.OpenSetup().rateusButton);
		Assert.Equal(new[] { Home.StoreUrl }, Host.OpenedUrls.ToArray());
	}

	[Fact]
	public void EmailButtonOpensAMailToTheDeveloper() {
		GameStart.Run();
		Home.Go();
		Host.Press(Home.OpenSetup().emailButton);
		string url = Host.OpenedUrls.Single();
		// The mail link must start with the developer's address and a subject, carry a body, and
		// contain no '+' anywhere.
		Assert.StartsWith("mailto:" + Utility.Instance.developerEmail + "?subject=", url);
		Assert.Contains("&body=", url);
		Assert.DoesNotContain("+", url);
	}

	[Fact]
	public void AchievementsShowOneItemEachWithItsTextsAndTheCountFromTheDatabase() {
		GameStart.Run();
		// The Kill count of 3 is saved and then read back by a new start, so the popup shows the
		// stored value.
		DataCenter.Instance.AddAchievement(AchievementType.Kill, 3);
		DataCenter.Instance.UpdateAchievement();
		GameStart.Run(GameStart.DataPath);
		GameObject item = null;
		Host.Build(() => {
			// The item prefab holds the children the popup fills: icon, title, explain, the count
			// text and the lock.
			item = Prefab<Transform>("Prefab/UI/HomeScene/achievement_item").gameObject;
			Make<Image>(item, "icon");
			Make<Text>(item, "title");
			Make<Text>(item, "explain");
			Make<Text>(item, "Image/Text");
			Make<Transform>(item, "Image/lock");
		});
		Home.Go();
		// itemPrefab is set before the popup opens, so the list is built from this item.
		AchievementPopup popup = Home.Open<AchievementPopup>(home.achievementButton, "Prefab/UI/HomeScene/achievement_popup", p => p.itemPrefab = item);

		int n = DataCenter.Instance.GameData.achievementArray.Length;
		Transform[] items = popup.parent.Cast<Transform>().ToArray();
		Assert.Equal(n, items.Length);
		for (int i = 0; i < n; i++) {
			Transform t = items[i];
			// Item i uses text keys 22 + 2i and 23 + 2i: item 0 reads keys 22 and 23, and item 1
			// reads keys 24 and 25.
			Assert.Equal(LTLocalization.GetText(22 + 2 * i + ""), t.Find("title").GetComponent<Text>().text);
			Assert.Equal(LTLocalization.GetText(23 + 2 * i + ""), t.Find("explain").GetComponent<Text>().text);
			bool kill = i == (int)AchievementType.Kill;
			// Only Kill has a count: its item shows "3" with the lock hidden, while every other
			// item holds "0" hidden behind its lock.
			Assert.Equal(kill ? "3" : "0", t.Find("Image/Text").GetComponent<Text>().text);
			Assert.Equal(kill, t.Find("Image/Text").gameObject.activeSelf);
			Assert.Equal(!kill, t.Find("Image/lock").gameObject.activeSelf);
		}
	}

	[Fact]
	public void EscapeAtHomeOpensTheQuitPopupWhoseQuitButtonQuits() {
		GameStart.Run();
		HomeSceneUIManager home = Home.Go();
		// The quit popup is registered before Escape is pressed, and two frames let it open.
		Home.Popup<QuitPopup>("Prefab/UI/HomeScene/quitgame_popup");
		Host.PressKey(KeyCode.Escape);
		Host.RunFrames(2);
		QuitPopup quit = home.GetComponentsInChildren<QuitPopup>().Single();
		// Opening the popup does not ask to quit; only its button does.
		Assert.False(Host.QuitAsked);
		Host.Press(quit.quitButton);
		Assert.True(Host.QuitAsked);
	}
}
