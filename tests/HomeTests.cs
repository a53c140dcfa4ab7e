using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The editor's part for the home screen: home_scene's objects and the prefabs it loads, wired as the code looks them up.
static class Home {
	public static HomeSceneUIManager ui;

	public static GameObject Child(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform);
		return go;
	}

	static GameObject UiObject(string name) {
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		return go;
	}

	// Every empty Button, Text, Image, GameObject or Transform field gets a child named after it.
	public static T Fill<T>(T c) where T : Component {
		Type[] kinds = { typeof(Button), typeof(Text), typeof(Image) };
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			Type t = f.FieldType;
			if (f.GetValue(c) != null || (t != typeof(GameObject) && t != typeof(Transform) && !kinds.Contains(t)))
				continue;
			GameObject go = Child(c.gameObject, f.Name);
			f.SetValue(c, t == typeof(GameObject) ? go : t == typeof(Transform) ? (object)go.transform
				: typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(t).Invoke(go, null));
		}
		return c;
	}

	public static T Popup<T>(string path, Action<T> more = null) where T : PopupBase {
		T p = null;
		Host.Build(() => {
			p = Fill(UiObject(typeof(T).Name).AddComponent<T>());
			p.type = PoupType.PurePopup;
			if (more != null)
				more(p);
			Host.RegisterPrefab(path, p.gameObject);
		});
		return p;
	}

	static ArmController Arm(GameObject body) {
		ArmController arm = Child(body, "arm").AddComponent<ArmController>();
		arm.gunRootTransform = Child(arm.gameObject, "gun_root").transform;
		return arm;
	}

	// Registers what home_scene loads, presses play on the start screen and runs until the home screen has started.
	public static HomeSceneUIManager Go() {
		Host.Build(() => {
			GameObject mask = UiObject("mask");
			mask.AddComponent<Image>();
			mask.AddComponent<UIMask>();
			Host.RegisterPrefab("Prefab/UI/Common/mask", mask);
			CoinDisplay coin = UiObject("coin_display").AddComponent<CoinDisplay>();
			coin.coinText = Child(coin.gameObject, "text").AddComponent<Text>();
			coin.coinImageTransform = Child(coin.gameObject, "image").transform;
			Host.RegisterPrefab("Prefab/UI/Common/coin_display", coin.gameObject);
			for (int i = 0; i < DataCenter.Instance.GameData.backgroundCount; i++) {
				BackGroundManager bg = new GameObject("bg" + i).AddComponent<BackGroundManager>();
				bg.tiledGroundObjectList = new List<TiledGroundObject>();
				bg.movingObjectList = new List<MovingObject>();
				bg.randomParticleObjectList = new List<RandomParticleObject>();
				Host.RegisterPrefab("Prefab/Background/bg" + i, bg.gameObject);
			}
			GameObject gun = new GameObject("gun");
			gun.AddComponent<GunManager>().handleTransform = Child(gun, "handle").transform;
			Host.RegisterPrefab("Prefab/Gun/gun", gun);
			DataCenter.Instance.GameData.gunInfoArray[DataCenter.Instance.CurrentProfile.Weapenid].gunPrefab = gun;

			int pid = DataCenter.Instance.CurrentProfile.Playerid;
			PlayerController pc = new GameObject("player" + pid).AddComponent<PlayerController>();
			GameObject body = Child(pc.gameObject, "player");
			body.AddComponent<Animator>();
			body.AddComponent<PlayerAnimatorRoot>();
			SpriteRenderer sr = body.AddComponent<SpriteRenderer>();
			pc.woundConfig = new WoundConfigObject { skullBaseSpriteRender = sr, eyeballSpriteRender = sr };
			pc.bodyRootTransform = body.transform;
			pc.frontArmController = Arm(body);
			pc.frontBigarmUnderTrunk = Arm(body).transform;
			Host.RegisterPrefab("Prefab/Player/player" + pid, pc.gameObject);
		});
		Popup<RatePopup>("Prefab/UI/HomeScene/rate_popup", p => Child(Child(Child(p.gameObject, "background"), "tickchoose"), "tick"));
		Host.RegisterScene("home_scene", () => {
			new GameObject("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
			ui = Fill(UiObject("UIRoot").AddComponent<HomeSceneUIManager>());
			ui.gameObject.tag = "UIRoot";
			ui.backgroundIndexArray = Enumerable.Range(0, DataCenter.Instance.GameData.backgroundCount).ToArray();
			new GameObject("PlayerRoleController").AddComponent<PlayerRoleController>();
		});
		Host.Press(Program.start.playButton);
		for (int i = 0; i < 600 && Host.LastLoadedScene != "home_scene"; i++)
			Host.Frame();
		Host.RunFrames(2);
		Assert.Empty(Host.Errors);
		return ui;
	}

	// A daily gift claimed four periods in a row allows the rate popup from the next start on.
	public static void StartWithRateAllowed() {
		GameStart.Run();
		PlayerPrefs.SetInt("daily_gift_continue_periods", 4);
		GameStart.Run(GameStart.DataPath);
	}

	public static T Open<T>(Button button, string path, Action<T> more = null) where T : PopupBase {
		Popup<T>(path, more);
		Host.Press(button);
		Host.Frame();
		return ui.GetComponentsInChildren<T>().Single();
	}

	public static SetupPopup OpenSetup() {
		return Open<SetupPopup>(ui.setupButton, "Prefab/UI/HomeScene/setup_popup", p => {
			p.redCheckObject.SetActive(false);
			p.yellowCheckObject.SetActive(false);
			p.greenCheckObject.SetActive(false);
		});
	}

	public static AudioSource Music() {
		return AudioManager.Instance.GetComponentsInChildren<AudioSource>().First(s => s.loop);
	}

	public static string StoreUrl { get { return "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier; } }
}

public class HomeTests {
	static string On { get { return LTLocalization.GetText("119"); } }
	static string Off { get { return LTLocalization.GetText("120"); } }

	[Fact]
	public void HomeScreenAsksAnAdShowsCoinsPlaysMusicShowsTheCharacterAndTheRatePopupWhenAllowed() {
		Home.StartWithRateAllowed();
		DataCenter.Instance.CurrentProfile.CoinCount = 250;
		HomeSceneUIManager home = Home.Go();

		Assert.Equal(1, Plugins.AdService.InterstitialsShown);
		Assert.Equal("250", home.GetComponentsInChildren<CoinDisplay>().Single().coinText.text);
		Assert.True(Home.Music().isPlaying);
		Transform player = PlayerRoleController.Instance.PlayerTransform;
		Assert.True(player.gameObject.activeInHierarchy);
		Assert.Equal(new Vector3(-6.9f, -2.34f, 0), player.parent.localPosition);
		Assert.Equal(new Vector3(0, 202, 0), player.localPosition);
		Assert.Single(home.GetComponentsInChildren<RatePopup>());
	}

	[Fact]
	public void SettingsButtonsFlipMusicSoundAndNotificationAndTheNextStartKeepsThem() {
		GameStart.Run();
		Home.Go();
		SetupPopup setup = Home.OpenSetup();
		Assert.Equal(new[] { On, On, On }, new[] { setup.musicText.text, setup.soundText.text, setup.notificationText.text });
		Host.Press(setup.musicButton);
		Host.Press(setup.soundButton);
		Host.Press(setup.notificationButton);
		Assert.False(AudioManager.Instance.MusicStatus || AudioManager.Instance.SoundStatus || Utility.Instance.NotificationSwitch);
		Assert.False(Home.Music().isPlaying);
		Assert.Equal(new[] { Off, Off, Off }, new[] { setup.musicText.text, setup.soundText.text, setup.notificationText.text });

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
		Host.Press(rate.RateButton);
		Assert.Equal(new[] { Home.StoreUrl }, Host.OpenedUrls.ToArray());
		Host.Press(rate.tickCheckButton);
		Assert.False(DataCenter.Instance.AllowRateusPopup);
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
		Assert.StartsWith("mailto:" + Utility.Instance.developerEmail + "?subject=", url);
		Assert.Contains("&body=", url);
		Assert.DoesNotContain("+", url);
	}

	[Fact]
	public void AchievementsShowOneItemEachWithItsTextsAndTheCountFromTheDatabase() {
		GameStart.Run();
		DataCenter.Instance.AddAchievement(AchievementType.Kill, 3);
		DataCenter.Instance.UpdateAchievement();
		GameStart.Run(GameStart.DataPath);
		GameObject item = null;
		Host.Build(() => {
			item = new GameObject("achievement_item");
			Home.Child(item, "icon").AddComponent<Image>();
			Home.Child(item, "title").AddComponent<Text>();
			Home.Child(item, "explain").AddComponent<Text>();
			GameObject count = Home.Child(item, "Image");
			Home.Child(count, "Text").AddComponent<Text>();
			Home.Child(count, "lock");
			Host.RegisterPrefab("Prefab/UI/HomeScene/achievement_item", item);
		});
		Home.Go();
		AchievementPopup popup = Home.Open<AchievementPopup>(Home.ui.achievementButton, "Prefab/UI/HomeScene/achievement_popup", p => p.itemPrefab = item);

		int n = DataCenter.Instance.GameData.achievementArray.Length;
		Transform[] items = popup.parent.Cast<Transform>().ToArray();
		Assert.Equal(n, items.Length);
		for (int i = 0; i < n; i++) {
			Transform t = items[i];
			Assert.Equal(LTLocalization.GetText(22 + 2 * i + ""), t.Find("title").GetComponent<Text>().text);
			Assert.Equal(LTLocalization.GetText(23 + 2 * i + ""), t.Find("explain").GetComponent<Text>().text);
			bool kill = i == (int)AchievementType.Kill;
			Assert.Equal(kill ? "3" : "0", t.Find("Image/Text").GetComponent<Text>().text);
			Assert.Equal(kill, t.Find("Image/Text").gameObject.activeSelf);
			Assert.Equal(!kill, t.Find("Image/lock").gameObject.activeSelf);
		}
	}

	[Fact]
	public void EscapeAtHomeOpensTheQuitPopupWhoseQuitButtonQuits() {
		GameStart.Run();
		HomeSceneUIManager home = Home.Go();
		Home.Popup<QuitPopup>("Prefab/UI/HomeScene/quitgame_popup");
		Host.PressKey(KeyCode.Escape);
		Host.RunFrames(2);
		QuitPopup quit = home.GetComponentsInChildren<QuitPopup>().Single();
		Assert.False(Host.QuitAsked);
		Host.Press(quit.quitButton);
		Assert.True(Host.QuitAsked);
	}
}
