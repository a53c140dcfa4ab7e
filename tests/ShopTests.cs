// J8-J10 and the purchase rules. HomeScene plays the editor's part for home_scene and the popups it loads.
using System;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

static class HomeScene {
	public static HomeSceneUIManager ui;
	public static HomeSceneLeftCornerManager corner;

	// Starts the game, runs setup on the loaded profile, plays on to home_scene and lets it start.
	public static void Run(Action setup = null) {
		GameStart.Run();
		// a new run starts with the static's first value, whatever an earlier test's fight left in it
		HomeSceneUIManager.EnterShowType = HomeSceneEnterShowType.Normal;
		if (setup != null) setup();
		Host.RegisterScene("home_scene", Build);
		Host.Press(Program.start.playButton);
		Arrive();
	}

	// Home again, as on the way back from a fight: the scene is built anew.
	public static void Reload() {
		SceneLoader.Instance.LoadHomeScene();
		Arrive();
	}

	static void Arrive() {
		int scenes = Host.LoadedScenes.Count;
		for (int i = 0; i < 600 && Host.LoadedScenes.Count < scenes + 2; i++)
			Host.Frame();
		Host.RunFrames(2);
	}

	// home_scene and the prefabs, with only the objects the scripts look up.
	static void Build() {
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		ParticleWrapper effect = Prefab<ParticleWrapper>("Prefab/Effect/effect");
		effect.gameObject.AddComponent<ParticleSystem>();
		EffectManager effects = new GameObject("EffectManager").AddComponent<EffectManager>();
		effects.particleInfoArray = new ParticleInfo[(int)EffectManager.EffectType.None + 1];
		for (int i = 0; i < effects.particleInfoArray.Length; i++)
			effects.particleInfoArray[i] = new ParticleInfo { particlePrefab = effect, duration = 1 };

		// the showcase: a player with the two arms PlayerController swaps, one gun for every gun id
		PlayerController player = Prefab<PlayerController>("Prefab/Player/player0");
		Make<Animator>(player.gameObject, "player");
		player.bodyRootTransform = Make<PlayerAnimatorRoot>(player.gameObject, "body").transform;
		SpriteRenderer skull = Make<SpriteRenderer>(player.gameObject, "skull");
		player.woundConfig = new WoundConfigObject { skullBaseSpriteRender = skull, eyeballSpriteRender = skull };
		player.frontArmController = Fill(Make<ArmController>(player.gameObject, "arm"));
		player.frontBigarmUnderTrunk = player.frontForearmUnderTrunk = Fill(Make<ArmController>(player.gameObject, "arm2")).transform;
		for (int i = 1; i < DataCenter.Instance.GameData.playerInfoArray.Length; i++)
			Host.RegisterPrefab("Prefab/Player/player" + i, player.gameObject);
		GameObject gun = Fill(Prefab<GunManager>("Prefab/Gun/gun")).gameObject;
		foreach (GunInfo g in DataCenter.Instance.GameData.gunInfoArray)
			g.gunPrefab = gun;
		new GameObject("PlayerRoleController").AddComponent<PlayerRoleController>();

		GameObject root = new GameObject("UIRoot");
		root.tag = "UIRoot";
		corner = Make<HomeSceneLeftCornerManager>(root, "leftcorner");
		corner.dailyGiftTransform = (corner.dailyGiftButton = Make<Button>(corner.gameObject, "dailygift")).transform;
		corner.freeChestTransform = (corner.freeChestButton = Make<Button>(corner.gameObject, "freechest")).transform;
		corner.specialRewardTransform = (corner.specialRewardButton = Make<Button>(corner.gameObject, "specialreward")).transform;
		Fill(corner);
		ui = root.AddComponent<HomeSceneUIManager>();
		ui.leftCornerButton = corner.gameObject;
		ui.backgroundIndexArray = new[] { 1 };
		Fill(ui);
		Fill(Prefab<BackGroundManager>("Prefab/Background/bg1"));
		Prefab<UIMask>("Prefab/UI/Common/mask").gameObject.AddComponent<Image>();
		Fill(Prefab<CoinDisplay>("Prefab/UI/Common/coin_display"));

		CustomizePopup customize = Popup<CustomizePopup>("Prefab/UI/HomeScene/customize_popup");
		ChosePlayerUIManager players = Make<ChosePlayerUIManager>(customize.gameObject, "player");
		players.scrollRectHelper = Scroll(Make<PlayerScrollRectHelper>(players.gameObject, "scroll"));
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
		buyCoin.itemPrefab = Prefab<Image>("Prefab/UI/Common/buycoin_item").gameObject;
		Make<Image>(buyCoin.itemPrefab, "icon");
		Make<Text>(buyCoin.itemPrefab, "displaycoin/title");
		Fill(Make<ButtonIab>(buyCoin.itemPrefab, "buybutton"));
		Fill(buyCoin);

		DailyRewardPopup daily = Popup<DailyRewardPopup>("Prefab/UI/HomeScene/dailyreward_popup");
		daily.xuanZhongKuangTransform = Make<Animator>(daily.gameObject, "xuanzhongkuang").transform;
		daily.daysTransformArray = new Transform[7];
		for (int i = 0; i < 7; i++) {
			Transform day = daily.daysTransformArray[i] = Make<RectTransform>(daily.gameObject, "day" + i);
			day.localPosition = new Vector3(100 * i, 0, 0);
			Make<Text>(day.gameObject, "claimtxt");
			Make<Text>(day.gameObject, "count");
			Make<RectTransform>(day.gameObject, "tickday");
		}
		Fill(daily);
		DailyRewardBigboxPopup bigbox = Fill(Popup<DailyRewardBigboxPopup>("Prefab/UI/HomeScene/dailyreward_bigbox_popup"));
		foreach (Transform t in new[] { bigbox.coinTransform, bigbox.unlockPlayerTransform, bigbox.unlockGunTransform }) {
			Make<Text>(t.gameObject, "name");
			Make<Image>(t.gameObject, "profile");
		}

		FreeChestPopup chest = Popup<FreeChestPopup>("Prefab/UI/HomeScene/freechest_popup");
		chest.xuanzhongkuangTransform = Make<Animator>(chest.gameObject, "xuanzhongkuang").transform;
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

		CareerModePopup career = Popup<CareerModePopup>("Prefab/UI/HomeScene/Careermode_popup");
		career.iconSpriteArray = new Sprite[5];
		GameObject item = career.itemPrefab = Prefab<RectTransform>("Prefab/UI/HomeScene/career_item").gameObject;
		Make<Image>(item, "icon");
		Make<Text>(item, "title");
		Make<Button>(item, "go");
		foreach (string s in new[] { "go/lock", "go/pass", "go/Image" })
			Make<RectTransform>(item, s);
		Make<Image>(item, "blooddowm/bloodup");
		Make<Text>(item, "percenttxt");
		Make<Text>(career.gameObject, "background/currentandtopscore/topscore");
		Make<Text>(career.gameObject, "background/currentandtopscore/currentscore");
		Fill(career);
		Fill(Popup<StartNewCareerPopup>("Prefab/UI/HomeScene/startcareer_popup"));
		Fill(Popup<GameVictoryPopup>("Prefab/UI/FightScene/game_victory_popup"));
	}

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
		content.anchoredPosition = new Vector2(-100 * index, content.anchoredPosition.y);
		Host.RunFrames(2);
	}

	static T Popup<T>(string path) where T : PopupBase {
		T popup = Prefab<T>(path);
		Make<Button>(popup.gameObject, "goback_button");
		return popup;
	}

	static T Prefab<T>(string path) where T : Component {
		T c = Make<T>(null, path.Substring(path.LastIndexOf('/') + 1));
		Host.RegisterPrefab(path, c.gameObject);
		return c;
	}

	static readonly MethodInfo add = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes);

	// A child (path "a/b" makes the parents it lacks) holding T; a button has its image, a game button its Button.
	public static T Make<T>(GameObject parent, string path) where T : Component { return (T)Make(typeof(T), parent, path); }
	static Component Make(Type type, GameObject parent, string path) {
		int slash = path.LastIndexOf('/');
		if (slash >= 0) {
			Transform p = parent.transform.Find(path.Substring(0, slash));
			parent = p != null ? p.gameObject : Make<RectTransform>(parent, path.Substring(0, slash)).gameObject;
			path = path.Substring(slash + 1);
		}
		GameObject go = new GameObject(path);
		go.AddComponent<RectTransform>();
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		if (type == typeof(Button))
			go.AddComponent<Image>();
		else if (type.Name.StartsWith("Button"))
			go.AddComponent<Button>();
		return typeof(Transform).IsAssignableFrom(type) ? go.transform : (Component)add.MakeGenericMethod(type).Invoke(go, null);
	}

	// Wires each public field left empty as the editor would have: a child named after it, holding its kind.
	public static T Fill<T>(T c) where T : Component {
		foreach (FieldInfo f in c.GetType().GetFields()) {
			Type t = f.FieldType;
			if (f.IsStatic || f.GetValue(c) != null)
				continue;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				f.SetValue(c, Activator.CreateInstance(t));
			else if (t == typeof(GameObject))
				f.SetValue(c, Make<RectTransform>(c.gameObject, f.Name).gameObject);
			else if (typeof(Component).IsAssignableFrom(t)) {
				Component child = Make(t, c.gameObject, f.Name);
				f.SetValue(c, child);
				if (t.Assembly == typeof(PopupBase).Assembly)
					Fill(child);
			}
		}
		return c;
	}

	public static T Find<T>(string prefabName) { return GameObject.Find(prefabName + "(Clone)").GetComponent<T>(); }

	// A value from the saved profile database.
	public static long Scalar(string sql, params object[] values) {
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
		return Scalar("SELECT COUNT(*) FROM object_unlock WHERE type=@0 AND eid=@1 AND userid='0'", (int)type, eid);
	}
}

public class ShopTests {
	[Fact]
	public void CharacterUnlocksByCoinsOrAdsButNotByAnUnpaidPurchaseAndTheChoiceIsKept() {
		HomeScene.Run(() => DataCenter.Instance.CurrentProfile.CoinCount = 1000);
		Profile profile = DataCenter.Instance.CurrentProfile;
		PlayerInfo[] players = DataCenter.Instance.GameData.playerInfoArray;
		Host.Press(HomeScene.ui.customizeButton);
		Host.RunFrames(2);
		ChosePlayerUIManager m = ChosePlayerUIManager.Instance;

		HomeScene.Drag(m.scrollRectHelper.scrollPanelRt, 1);
		Assert.Equal(players[1].name, m.playerNameText.text);
		Assert.Equal("1000", m.buttonCoin.coinText.text);
		Assert.False(m.buttonChose.gameObject.activeSelf);
		Host.Press(m.buttonCoin.GetComponent<Button>());
		Assert.Equal(0, profile.CoinCount);
		Assert.True(players[1].unlock);
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Player, 1));
		Assert.True(m.buttonChose.gameObject.activeSelf);
		Host.Press(m.buttonChose);
		Assert.Equal(1, new Profile("0").Playerid);
		Host.Press(m.buttonChose);

		HomeScene.Drag(m.scrollRectHelper.scrollPanelRt, 2);
		for (int i = 0; i < players[2].unlockAdsAmout; i++) {
			Assert.False(players[2].unlock);
			Host.Press(m.buttonAds.GetComponent<Button>());
		}
		Assert.True(players[2].unlock);
		Assert.Equal(players[2].unlockAdsAmout, new Profile("0").AdsWatched);
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Player, 2));

		HomeScene.Drag(m.scrollRectHelper.scrollPanelRt, 3);
		Host.Press(m.buttonIab.GetComponent<Button>());
		Assert.False(players[3].unlock);
		Assert.Equal(0, HomeScene.Unlocks(UnlockObjectType.Player, 3));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GunUnlocksByCoinsOrAdsButNotByAnUnpaidPurchaseAndTheChoiceIsKept() {
		HomeScene.Run(() => DataCenter.Instance.CurrentProfile.CoinCount = 100);
		GunInfo[] guns = DataCenter.Instance.GameData.gunInfoArray;
		Host.Press(HomeScene.ui.customizeButton);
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
		Host.Press(HomeScene.ui.customizeButton);
		Host.RunFrames(2);
		ChosePlayerUIManager m = ChosePlayerUIManager.Instance;
		HomeScene.Drag(m.scrollRectHelper.scrollPanelRt, 1);
		Host.Press(m.buttonCoin.GetComponent<Button>());
		Host.RunFrames(2);
		BuyCoinPopup buy = HomeScene.Find<BuyCoinPopup>("buycoin_popup");
		Transform pack = buy.parent.GetChild(0);
		Assert.Equal("1000", pack.Find("displaycoin/title").GetComponent<Text>().text);
		Button buyButton = pack.Find("buybutton").GetComponent<Button>();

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
		HomeScene.Run(() => DataCenter.Instance.CurrentProfile.CoinCount = 30);
		ButtonCoin coin = null;
		int bought = 0;
		Host.Build(() => coin = HomeScene.Fill(HomeScene.Make<ButtonCoin>(GameObject.Find("UIRoot"), "coin")));
		coin.CoinCost = 30;
		coin.successDelegate = () => bought++;
		Host.RunFrames(1);
		Button button = coin.GetComponent<Button>();

		Host.Press(button);
		Assert.Equal(0, DataCenter.Instance.CurrentProfile.CoinCount);
		Assert.Equal(1, bought);
		DataCenter.Instance.CurrentProfile.CoinCount = 100;
		Host.Press(button);
		Assert.Equal(100, DataCenter.Instance.CurrentProfile.CoinCount);
		Assert.Null(GameObject.Find("buycoin_popup(Clone)"));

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
		SoomlaStore.PaidByTest = true;

		plugins.BuyProduct(data.iabCoinPackArray[2]);
		Assert.Equal(data.iabCoinPackArray[2].coinCost, profile.CoinCount);
		plugins.BuyProduct(data.gunInfoArray[83]);
		plugins.BuyProduct(data.playerInfoArray[3]);
		Assert.True(data.gunInfoArray[83].unlock && data.playerInfoArray[3].unlock);
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Gun, 83));
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Player, 3));

		profile.CoinCount = 0;
		plugins.BuyProduct(data.specialRewardPackArray[0]);
		Assert.Equal(5000, profile.CoinCount);
		Assert.True(plugins.AdsDisable);
		Assert.True(DataCenter.Instance.DoubleCoin);
		Assert.True(PlayerPrefs.HasKey(DataCenter.KEY_DOUBLE_COIN));

		SpecialRewardPack pack = data.specialRewardPackArray[1];
		plugins.BuyProduct(pack);
		Assert.Equal(5000 + pack.coinCost, profile.CoinCount);
		Assert.True(data.playerInfoArray[pack.playerId].unlock && data.gunInfoArray[pack.gunId].unlock);
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Player, pack.playerId));
		Assert.Equal(1, HomeScene.Unlocks(UnlockObjectType.Gun, pack.gunId));
		pack.playerId = pack.gunId = -1;
		plugins.BuyProduct(pack);
		Assert.Equal(5000 + 2 * pack.coinCost, profile.CoinCount);
		Assert.Equal(4, HomeScene.Scalar("SELECT COUNT(*) FROM object_unlock"));
	}
}
