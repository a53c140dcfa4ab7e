// Characters, guns, buying coins and the purchase rules. HomeScene plays the editor's part for home_scene and the popups it loads.
using System;
using System.Reflection;
using Mono.Data.Sqlite;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Editor;

/// <summary>
/// Plays the editor's part for home_scene: it builds the popup objects the scripts look up. It also
/// offers helpers to drag and step carousels, find clones and query the saved profile database.
/// </summary>
static class HomeScene {
	// Starts the game, runs setup on the loaded profile, plays on to home_scene and lets it start.
	public static void Run(Action setup = null) {
		GameStart.Run();
		// Setup runs on the loaded profile before home_scene is built, so any coins, claimed
		// timers or enter show type it sets are in place when the scene starts.
		if (setup != null) setup();
		Prefabs();
		Play(() => {
			BuildHome();
			Popups();
		});
	}

	// Home again, as on the way back from a fight: the scene is built anew.
	public static void Reload() {
		// Loads home through the scene loader and then arrives, as the game does after a fight.
		SceneLoader.Instance.LoadHomeScene();
		Arrive();
	}

	// The popups the home screen's buttons open, with only the objects the scripts look up.
	static void Popups() {
		// The customize popup holds a character carousel and a gun carousel. Each has a scroll
		// helper and a choose button whose child Text the scripts set.
		CustomizePopup customize = Popup<CustomizePopup>("Prefab/UI/HomeScene/customize_popup");
		ChosePlayerUIManager players = Make<ChosePlayerUIManager>(customize.gameObject, "player");
		players.scrollRectHelper = Scroll(Make<PlayerScrollRectHelper>(players.gameObject, "scroll"));
		// Each character item needs an Image at "mask/profile" for its portrait.
		players.scrollRectHelper.playerItemPrefab = Fill(Prefab<PlayerItemManager>("Prefab/UI/HomeScene/player_item"));
		Make<Image>(players.scrollRectHelper.playerItemPrefab.gameObject, "mask/profile");
		Make<Text>(Fill(players).buttonChose.gameObject, "Text");
		ChoseGunUIManager guns = Make<ChoseGunUIManager>(customize.gameObject, "gun");
		guns.scrollRectHelper = Make<GunScrollRectHelper>(guns.gameObject, "scroll");
		guns.scrollRectHelper.gunItemPrefab = Prefab<Image>("Prefab/UI/HomeScene/gun_item").gameObject;
		Scroll(guns.scrollRectHelper);
		Make<Text>(Fill(guns).buttonChose.gameObject, "Text");

		BuyCoinPopup buyCoin = Popup<BuyCoinPopup>("Prefab/UI/Common/buycoin_popup");
		buyCoin.iconSpriteArray = new Sprite[5];
		// Each coin pack item carries an icon, a title at "displaycoin/title" and a purchase
		// button; the tests read the title and press the button.
		buyCoin.itemPrefab = Prefab<Image>("Prefab/UI/Common/buycoin_item").gameObject;
		Make<Image>(buyCoin.itemPrefab, "icon");
		Make<Text>(buyCoin.itemPrefab, "displaycoin/title");
		Fill(Make<ButtonIab>(buyCoin.itemPrefab, "buybutton"));
		Fill(buyCoin);

		DailyRewardPopup daily = Popup<DailyRewardPopup>("Prefab/UI/HomeScene/dailyreward_popup");
		daily.xuanZhongKuangTransform = Make<Animator>(daily.gameObject, "xuanzhongkuang").transform;
		// The seven day slots sit 100 units apart in x, so a test can tell the selected day by
		// comparing the frame's localPosition with a slot's. Day 5, for example, sits at (500, 0,
		// 0).
		daily.daysTransformArray = new Transform[7];
		for (int i = 0; i < 7; i++) {
			Transform day = daily.daysTransformArray[i] = Make<RectTransform>(daily.gameObject, "day" + i);
			day.localPosition = new Vector3(100 * i, 0, 0);
			Make<Text>(day.gameObject, "claimtxt");
			Make<Text>(day.gameObject, "count");
			Make<RectTransform>(day.gameObject, "tickday");
		}
		Fill(daily);
		// The big box's coin, character and gun parts each get a name text and a profile image.
		DailyRewardBigboxPopup bigbox = Fill(Popup<DailyRewardBigboxPopup>("Prefab/UI/HomeScene/dailyreward_bigbox_popup"));
		foreach (Transform t in new[] { bigbox.coinTransform, bigbox.unlockPlayerTransform, bigbox.unlockGunTransform }) {
			Make<Text>(t.gameObject, "name");
			Make<Image>(t.gameObject, "profile");
		}

		FreeChestPopup chest = Popup<FreeChestPopup>("Prefab/UI/HomeScene/freechest_popup");
		chest.xuanzhongkuangTransform = Make<Animator>(chest.gameObject, "xuanzhongkuang").transform;
		// One prefab serves as both the roulette item and the character item, with an image, a
		// portrait at "mask/profile" and a tag text.
		chest.roulettePrefab = chest.playerItemPrefab = Prefab<RectTransform>("Prefab/UI/HomeScene/chest_item").gameObject;
		Make<Image>(chest.roulettePrefab, "img");
		Make<Image>(chest.roulettePrefab, "mask/profile");
		Make<Text>(chest.roulettePrefab, "tag");
		Fill(chest);
		SpecialRewardPopup special = Fill(Popup<SpecialRewardPopup>("Prefab/UI/HomeScene/specialreward_popup"));
		foreach (Transform t in new[] { special.coinTransform, special.unlockPlayerTransform, special.unlockGunTransform }) {
			Make<Text>(t.gameObject, "name/Text");
			Make<Image>(t.gameObject, "bg/profile");
		}
		// the offer's parts are saved hidden: the popup shows those of its pack
		foreach (FieldInfo f in typeof(SpecialRewardPopup).GetFields())
			if (f.FieldType == typeof(Transform))
				((Transform)f.GetValue(special)).gameObject.SetActive(false);

		Fill(Popup<StartNewCareerPopup>("Prefab/UI/HomeScene/startcareer_popup"));
		Fill(Popup<GameVictoryPopup>("Prefab/UI/FightScene/game_victory_popup"));
	}

	/// <summary>
	/// Wires a carousel: a 300 x 100 viewport with a content panel, left and right arrow buttons
	/// and three items per view. The fields are set by name through reflection, so one method
	/// serves both helper types. If a helper lacks one of these public fields, GetField returns
	/// null and the call throws.
	/// </summary>
	static T Scroll<T>(T helper) where T : Component {
		Type t = typeof(T);
		RectTransform content = Make<RectTransform>(helper.gameObject, "content");
		((RectTransform)helper.transform).sizeDelta = new Vector2(300, 100);
		helper.gameObject.AddComponent<ScrollRect>().content = content;
		t.GetField("scrollPanelRt").SetValue(helper, content);
		t.GetField("leftArrowRt").SetValue(helper, Make<Button>(helper.gameObject, "left").transform);
		t.GetField("rightArrowRt").SetValue(helper, Make<Button>(helper.gameObject, "right").transform);
		t.GetField("itemCountInContainer").SetValue(helper, 3);
		return Fill(helper);
	}

	// The player's drag: the scroll content stops with item index in the middle (items 100 apart).
	public static void Drag(RectTransform content, int index) {
		// Items sit 100 units apart, so content x = -100 * index centres the item; index 83 gives
		// -8300. The y value is kept, and two frames let the helper settle and update the shown
		// name.
		content.anchoredPosition = new Vector2(-100 * index, content.anchoredPosition.y);
		Host.RunFrames(2);
	}

	// A tap on a carousel arrow: the scroll steps to the item whose name is then shown.
	public static void Step(RectTransform arrow, Text shown, string name) {
		// Two frames after the press let the scroll settle before the shown name is checked.
		Host.Press(arrow.GetComponent<Button>());
		Host.RunFrames(2);
		Assert.Equal(name, shown.text);
	}

	/// <summary>
	/// Instantiated prefabs carry a "(Clone)" suffix. GameObject.Find sees only active objects and
	/// returns null for a missing one, in which case GetComponent throws.
	/// </summary>
	public static T Find<T>(string prefabName) { return GameObject.Find(prefabName + "(Clone)").GetComponent<T>(); }

	// A value from the saved profile database.
	public static long Scalar(string sql, params object[] values) {
		// Opens profile.db under DataPath anew for each query, so it reads what the game has
		// saved. Values bind by position to @0, @1 and so on.
		using (SqliteConnection db = new SqliteConnection("Data Source=" + GameStart.DataPath + "/profile.db")) {
			db.Open();
			SqliteCommand cmd = db.CreateCommand();
			cmd.CommandText = sql;
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("@" + i, values[i]);
			return Convert.ToInt64(cmd.ExecuteScalar());
		}
	}

	public static long Unlocks(UnlockObjectType type, int eid) {
		// Counts the saved unlock rows for profile "0"; the tests expect 1 after an unlock and 0
		// when none was granted.
		return Scalar("SELECT COUNT(*) FROM object_unlock WHERE type=@0 AND eid=@1 AND userid='0'", (int)type, eid);
	}
}

public class ShopTests {
	[Fact]
	public void CharacterUnlocksByCoinsOrAdsButNotByAnUnpaidPurchaseAndTheChoiceIsKept() {
		// 1000 coins is exactly character 1's cost, so buying it leaves 0.
		HomeScene.Run(() => DataCenter.Instance.CurrentProfile.CoinCount = 1000);
		Profile profile = DataCenter.Instance.CurrentProfile;
		PlayerInfo[] players = DataCenter.Instance.GameData.playerInfoArray;
		Host.Press(Editor.home.customizeButton);
		Host.RunFrames(2);
		ChosePlayerUIManager m = ChosePlayerUIManager.Instance;

		HomeScene.Drag(m.scrollRectHelper.scrollPanelRt, 1);
		Assert.Equal(players[1].name, m.playerNameText.text);
		Assert.Equal("1000", m.buttonCoin.coinText.text);
		// The choose button stays hidden until the character is unlocked.
		Assert.False(m.buttonChose.gameObject.activeSelf);
		Host.Press(m.buttonCoin.GetComponent<Button>());
		Assert.Equal(0, profile.CoinCount);
		Assert.True(players[1].unlock);
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Player, 1));
		Assert.True(m.buttonChose.gameObject.activeSelf);
		Host.Press(m.buttonChose);
		// A fresh Profile("0") reads back the saved choice, which shows it was stored and not just
		// held in memory.
		Assert.Equal(1, new Profile("0").Playerid);
		Host.Press(m.buttonChose);

		HomeScene.Drag(m.scrollRectHelper.scrollPanelRt, 2);
		// Each press watches one ad, and the character stays locked until the unlockAdsAmout count
		// is reached.
		for (int i = 0; i < players[2].unlockAdsAmout; i++) {
			Assert.False(players[2].unlock);
			Host.Press(m.buttonAds.GetComponent<Button>());
		}
		Assert.True(players[2].unlock);
		// This profile watched no other ads, so the saved ad count equals that requirement.
		Assert.Equal(players[2].unlockAdsAmout, new Profile("0").AdsWatched);
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Player, 2));
		// the right arrow steps on to the next character, the left one back
		HomeScene.Step(m.scrollRectHelper.rightArrowRt, m.playerNameText, players[3].name);
		HomeScene.Step(m.scrollRectHelper.leftArrowRt, m.playerNameText, players[2].name);

		HomeScene.Drag(m.scrollRectHelper.scrollPanelRt, 3);
		// The store has not been set to pay, so the purchase grants nothing and saves no row.
		Host.Press(m.buttonIab.GetComponent<Button>());
		Assert.False(players[3].unlock);
		Assert.Equal(0, HomeScene.Unlocks(UnlockObjectType.Player, 3));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GunUnlocksByCoinsOrAdsButNotByAnUnpaidPurchaseAndTheChoiceIsKept() {
		// 100 coins is exactly gun 1's cost, so buying it leaves 0.
		HomeScene.Run(() => DataCenter.Instance.CurrentProfile.CoinCount = 100);
		GunInfo[] guns = DataCenter.Instance.GameData.gunInfoArray;
		Host.Press(Editor.home.customizeButton);
		Host.RunFrames(2);
		ChoseGunUIManager m = ChoseGunUIManager.Instance;

		HomeScene.Drag(m.scrollRectHelper.scrollPanelRt, 1);
		Assert.Equal(guns[1].gunName, m.gunNameText.text);
		Host.Press(m.buttonCoin.GetComponent<Button>());
		Assert.Equal(0, DataCenter.Instance.CurrentProfile.CoinCount);
		Assert.True(guns[1].unlock);
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Gun, 1));
		Host.Press(m.buttonChose);
		Assert.Equal(1, new Profile("0").Weapenid);
		Host.Press(m.buttonChose);

		HomeScene.Drag(m.scrollRectHelper.scrollPanelRt, 2);
		for (int i = 0; i < guns[2].unlockAdsAmout; i++) {
			Assert.False(guns[2].unlock);
			Host.Press(m.buttonAds.GetComponent<Button>());
		}
		Assert.True(guns[2].unlock);
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Gun, 2));
		HomeScene.Step(m.scrollRectHelper.rightArrowRt, m.gunNameText, guns[3].gunName);
		HomeScene.Step(m.scrollRectHelper.leftArrowRt, m.gunNameText, guns[2].gunName);

		// Gun 83 is sold by purchase; the drag centres it at x = -8300.
		HomeScene.Drag(m.scrollRectHelper.scrollPanelRt, 83);
		Host.Press(m.buttonIab.GetComponent<Button>());
		Assert.False(guns[83].unlock);
		Assert.Equal(0, HomeScene.Unlocks(UnlockObjectType.Gun, 83));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ShortOfCoinsOpensBuyCoinsWherePayingAloneAddsThePack() {
		HomeScene.Run();
		Profile profile = DataCenter.Instance.CurrentProfile;
		Host.Press(Editor.home.customizeButton);
		Host.RunFrames(2);
		ChosePlayerUIManager m = ChosePlayerUIManager.Instance;
		HomeScene.Drag(m.scrollRectHelper.scrollPanelRt, 1);
		Host.Press(m.buttonCoin.GetComponent<Button>());
		Host.RunFrames(2);
		BuyCoinPopup buy = HomeScene.Find<BuyCoinPopup>("buycoin_popup");
		// The first pack in the list offers 1000 coins.
		Transform pack = buy.parent.GetChild(0);
		Assert.Equal("1000", pack.Find("displaycoin/title").GetComponent<Text>().text);
		Button buyButton = pack.Find("buybutton").GetComponent<Button>();

		// Before the store pays, a press adds nothing and unlocks nothing. Once PaidByTest is set,
		// the same button adds the 1000.
		Host.Press(buyButton);
		Assert.Equal(0, profile.CoinCount);
		Assert.False(DataCenter.Instance.GameData.playerInfoArray[1].unlock);
		SoomlaStore.PaidByTest = true;
		Host.Press(buyButton);
		Assert.Equal(1000, profile.CoinCount);
		// the purchase's end re-arms the character's coin button
		Host.Press(m.buttonCoin.GetComponent<Button>());
		Assert.True(DataCenter.Instance.GameData.playerInfoArray[1].unlock);
		Assert.Equal(0, profile.CoinCount);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CoinButtonSpendsWhenCoinsReachTheCostThenWaitsForInitAndOpensBuyCoinsWhenShort() {
		// 30 coins against a cost of 30: spending needs coins to reach the cost, not exceed it.
		HomeScene.Run(() => DataCenter.Instance.CurrentProfile.CoinCount = 30);
		ButtonCoin coin = null;
		int bought = 0;
		// The coin button is made under UIRoot inside Host.Build. Its cost and success callback
		// are set afterwards, and a frame runs before the first press.
		Host.Build(() => coin = Fill(Make<ButtonCoin>(GameObject.Find("UIRoot"), "coin")));
		coin.CoinCost = 30;
		coin.successDelegate = () => bought++;
		Host.RunFrames(1);
		Button button = coin.GetComponent<Button>();

		Host.Press(button);
		Assert.Equal(0, DataCenter.Instance.CurrentProfile.CoinCount);
		Assert.Equal(1, bought);
		DataCenter.Instance.CurrentProfile.CoinCount = 100;
		// After a spend the button does nothing, even with coins to spare, until Init re-arms it.
		Host.Press(button);
		Assert.Equal(100, DataCenter.Instance.CurrentProfile.CoinCount);
		Assert.Null(GameObject.Find("buycoin_popup(Clone)"));

		// Re-armed with a cost of 101 against 100 coins, the button opens buy coins for the
		// shortfall and does not call the callback.
		coin.CoinCost = 101;
		coin.Init();
		Host.Press(button);
		Assert.Equal(100, DataCenter.Instance.CurrentProfile.CoinCount);
		Assert.Equal(1, bought);
		Assert.NotNull(GameObject.Find("buycoin_popup(Clone)"));
	}

	[Fact]
	public void PaidPurchasesGrantWhatEachKindSells() {
		GameStart.Run();
		GameData data = DataCenter.Instance.GameData;
		Profile profile = DataCenter.Instance.CurrentProfile;
		PluginManager plugins = PluginManager.Instance;
		// Every purchase in this test is paid, so each grant can be checked straight after its
		// call.
		SoomlaStore.PaidByTest = true;

		plugins.BuyProduct(data.iabCoinPackArray[2]);
		Assert.Equal(data.iabCoinPackArray[2].coinCost, profile.CoinCount);
		plugins.BuyProduct(data.gunInfoArray[83]);
		plugins.BuyProduct(data.playerInfoArray[3]);
		Assert.True(data.gunInfoArray[83].unlock && data.playerInfoArray[3].unlock);
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Gun, 83));
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Player, 3));

		profile.CoinCount = 0;
		// Pack 0 pays 5000 coins, turns ads off and turns on double coin, which is also saved
		// under KEY_DOUBLE_COIN.
		plugins.BuyProduct(data.specialRewardPackArray[0]);
		Assert.Equal(5000, profile.CoinCount);
		Assert.True(plugins.AdsDisable);
		Assert.True(DataCenter.Instance.DoubleCoin);
		Assert.True(PlayerPrefs.HasKey(DataCenter.KEY_DOUBLE_COIN));

		SpecialRewardPack pack = data.specialRewardPackArray[1];
		plugins.BuyProduct(pack);
		// Pack 1 adds its coins and unlocks its character and gun.
		Assert.Equal(5000 + pack.coinCost, profile.CoinCount);
		Assert.True(data.playerInfoArray[pack.playerId].unlock && data.gunInfoArray[pack.gunId].unlock);
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Player, pack.playerId));
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Gun, pack.gunId));
		// With both ids set to -1 the pack pays coins only. The table then holds 4 rows: gun 83,
		// character 3 and pack 1's two unlocks.
		pack.playerId = pack.gunId = -1;
		plugins.BuyProduct(pack);
		Assert.Equal(5000 + 2 * pack.coinCost, profile.CoinCount);
		Assert.Equal(4, HomeScene.Scalar("SELECT COUNT(*) FROM object_unlock"));
	}
}
