using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The editor's part for the fight modes: home_scene and fight_scene (engine scenes) and the prefabs their code loads,
// built of the few objects the code looks up. The engine's part, collisions and animation events, is sent by the tests.
static class Arena {
	public static HomeSceneUIManager home;
	public static FightSceneUIManager ui;
	static ParticleWrapper particle;
	static readonly Type[] widgets = { typeof(Button), typeof(Text), typeof(Image), typeof(ButtonCoin), typeof(ButtonWatchAds) };

	public static Transform Node(Transform parent, string path) {
		foreach (string name in path.Split('/')) {
			Transform next = parent.Find(name);
			if (next == null) {
				next = new GameObject(name).transform;
				next.SetParent(parent, false);
			}
			parent = next;
		}
		return parent;
	}

	static T Add<T>(Transform parent, string path) where T : Component {
		return Node(parent, path).gameObject.AddComponent<T>();
	}

	// Every empty button, text, image, object or transform field gets a child named after it.
	static T Fill<T>(T c) where T : Component {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			Type t = f.FieldType;
			if (f.GetValue(c) != null || t != typeof(GameObject) && t != typeof(Transform) && Array.IndexOf(widgets, t) < 0)
				continue;
			GameObject go = Node(c.transform, f.Name).gameObject;
			if (t == typeof(ButtonCoin))
				go.AddComponent<Button>();
			f.SetValue(c, t == typeof(GameObject) ? go : t == typeof(Transform) ? (object)go.transform
				: Fill((Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(t).Invoke(go, null)));
		}
		return c;
	}

	static GameObject Ui(string name) {
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		return go;
	}

	static T Popup<T>(string path) where T : PopupBase {
		T p = Fill(Ui(path).AddComponent<T>());
		p.type = PoupType.PurePopup;
		Host.RegisterPrefab("Prefab/UI/" + path, p.gameObject);
		return p;
	}

	public static ArmController Arm(Transform t) {
		ArmController arm = t.gameObject.AddComponent<ArmController>();
		arm.gunRootTransform = Node(t, "gun");
		return arm;
	}

	// A player: the body parts (in the paths the bottle code looks up), two arms, the animator root, the wound renderers.
	static GameObject Player() {
		GameObject go = new GameObject("player");
		PlayerController pc = go.AddComponent<PlayerController>();
		Transform body = pc.bodyRootTransform = Node(go.transform, "player");
		body.gameObject.AddComponent<Animator>();
		body.gameObject.AddComponent<PlayerAnimatorRoot>();
		string[] parts = { "trunk/head/head/head", "trunk", "trunk/front_arm", "trunk/front_arm/forearm/forearm/forearm",
			"trunk/front_thigh/thigh/thigh", "trunk/front_thigh/shank", "trunk/front_thigh/shank/shose/shose/shose", "trunk/back_arm",
			"trunk/back_arm/forearm2/forearm2/forearm", "trunk/back_thigh", "trunk/back_thigh/shank", "trunk/back_thigh/shank/shose" };
		for (int i = 0; i < parts.Length; i++)
			Add<BodyComponent>(body, parts[i]).bodyType = (BodyType)(i + 1);
		Node(body, "trunk/head/hat");
		pc.frontArmController = Arm(Node(body, "trunk/arm"));
		pc.frontBigarmUnderTrunk = Arm(Node(body, "trunk/arm_under")).transform;
		pc.frontForearmUnderTrunk = pc.armPositionTransform = Node(body, "trunk/shoulder");
		Transform pose = Node(body, "pose");
		foreach (FieldInfo f in typeof(PlayerController).GetFields())
			if (f.FieldType == typeof(Transform) && f.GetValue(pc) == null)
				f.SetValue(pc, pose);
		SpriteRenderer wound = Add<SpriteRenderer>(body, "trunk/wound");
		pc.woundConfig = new WoundConfigObject { headRootTransform = Node(body, "trunk/head/skin") };
		foreach (FieldInfo f in typeof(WoundConfigObject).GetFields())
			if (f.FieldType == typeof(SpriteRenderer))
				f.SetValue(pc.woundConfig, wound);
		pc.headExtraSplaterArray = pc.trunkExtraSplaterArray = new ExtraSplaterObject[0];
		pc.headWoundBaseSprite = new Sprite[4];
		return go;
	}

	// A started game with the prefabs the fight code loads, and the gun, bullet and player prefabs set where the editor sets them.
	public static void Prepare() {
		GameStart.Run();
		home = null;
		ui = null;
		HomeSceneUIManager.EnterShowType = HomeSceneEnterShowType.Normal;
		GameData gd = DataCenter.Instance.GameData;
		Host.Build(() => {
			GameObject gun = new GameObject("gun");
			gun.AddComponent<Animator>();
			Fill(gun.AddComponent<GunManager>()).gunPointTransform.localPosition = Vector3.right;
			Host.RegisterPrefab("Prefab/Gun/gun", gun);
			foreach (GunInfo g in gd.gunInfoArray)
				g.gunPrefab = gun;
			gd.bulletPrefab = new GameObject("bullet").AddComponent<Bullet>();
			gd.bulletPrefab.gameObject.AddComponent<Rigidbody2D>();
			gd.bulletPrefab.gameObject.AddComponent<SpriteRenderer>();
			Host.RegisterPrefab("Prefab/Bullet/bullet", gd.bulletPrefab.gameObject);
			GameObject trail = new GameObject("trail");
			trail.AddComponent<TrailRenderer>();
			Host.RegisterPrefab("Prefab/Bullet/trail", trail);
			foreach (BulletInfo b in gd.bulletInfoArray)
				b.trailParticle = trail;
			particle = new GameObject("particle").AddComponent<ParticleWrapper>();
			particle.gameObject.AddComponent<ParticleSystem>();
			Host.RegisterPrefab("Prefab/Effect/particle", particle.gameObject);

			GameObject player = Player();
			for (int i = 0; i < gd.playerInfoArray.Length; i++)
				Host.RegisterPrefab("Prefab/Player/player" + i, player);
			BackGroundManager bg = new GameObject("bg").AddComponent<BackGroundManager>();
			bg.tiledGroundObjectList = new List<TiledGroundObject>();
			bg.movingObjectList = new List<MovingObject>();
			bg.layerScaleObjectList = new List<LayerScaleObject>();
			bg.randomParticleObjectList = new List<RandomParticleObject>();
			for (int i = 1; i <= gd.backgroundCount; i++)
				Host.RegisterPrefab("Prefab/Background/bg" + i, bg.gameObject);
			BottleOnBody bottle = new GameObject("BottleOnBody").AddComponent<BottleOnBody>();
			Node(bottle.transform, "Trail");
			Knife knife = new GameObject("knife").AddComponent<Knife>();
			knife.trailObject = Node(knife.transform, "trail").gameObject;
			knife.gameObject.AddComponent<SpriteRenderer>();
			knife.gameObject.AddComponent<PolygonCollider2D>();
			Apple apple = new GameObject("apple").AddComponent<Apple>();
			foreach (Projectile p in new Projectile[] { bottle, knife, apple }) {
				p.gameObject.AddComponent<Rigidbody2D>();
				Host.RegisterPrefab("Prefab/Props/" + p.name, p.gameObject);
			}

			GameObject mask = Ui("mask");
			mask.AddComponent<Image>();
			mask.AddComponent<UIMask>();
			Host.RegisterPrefab("Prefab/UI/Common/mask", mask);
			Host.RegisterPrefab("Prefab/UI/Common/coin_display", Fill(Ui("coin_display").AddComponent<CoinDisplay>()).gameObject);
			Host.RegisterPrefab("Prefab/UI/FightScene/fightTipDisplay_popup", Fill(Ui("tips").AddComponent<FightTipsManager>()).gameObject);
			Popup<PausePopup>("FightScene/pause_popup");
			Popup<QuickAndCareerGameFailPopup>("FightScene/quick_career_fail_popup");
			Popup<CurrentRoundVictoryPopup>("FightScene/currentroundvictory_popup");
			Popup<CurrentRoundFailPopup>("FightScene/currentroundfail_popup");
			Popup<CareerVictoryPopup>("FightScene/careervictory_popup");
			CareerModePopup career = Ui("career").AddComponent<CareerModePopup>();
			career.iconSpriteArray = new Sprite[5];
			Transform item = (career.itemPrefab = Node(career.transform, "item").gameObject).transform;
			foreach (string p in new[] { "icon", "go", "blooddowm/bloodup" })
				Add<Image>(item, p);
			Add<Button>(item, "go");
			foreach (string p in new[] { "go/lock", "go/pass", "go/Image" })
				Node(item, p);
			foreach (string p in new[] { "item/title", "item/percenttxt", "background/currentandtopscore/topscore", "background/currentandtopscore/currentscore" })
				Add<Text>(career.transform, p);
			Fill(career).type = PoupType.PurePopup;
			Host.RegisterPrefab("Prefab/UI/HomeScene/Careermode_popup", career.gameObject);
		});
	}

	// Plays from the start screen to the home screen.
	public static void Start() {
		Prepare();
		Host.RegisterScene("home_scene", BuildHome);
		Host.RegisterScene("fight_scene", BuildFight);
		Host.Press(Program.start.playButton);
		Scene("home_scene");
	}

	static GameObject Tagged(string name, string tag) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		return go;
	}

	static GameObject MainCamera() {
		GameObject cam = Tagged("Main Camera", "MainCamera");
		cam.AddComponent<Camera>();
		return cam;
	}

	static void BuildHome() {
		MainCamera();
		Effects();
		home = Fill(Tagged("UIRoot", "UIRoot").AddComponent<HomeSceneUIManager>());
		home.backgroundIndexArray = new[] { 1 };
		// The home screen a fight goes back to is the home tests' (J26): asked for, not built again here.
		Host.RegisterScene("home_scene", () => { });
	}

	public static void Effects() {
		EffectManager em = new GameObject("EffectManager").AddComponent<EffectManager>();
		em.particleInfoArray = new ParticleInfo[(int)EffectManager.EffectType.None + 1];
		for (int i = 0; i < em.particleInfoArray.Length; i++)
			em.particleInfoArray[i] = new ParticleInfo { particlePrefab = particle, duration = 1 };
	}

	static MovingObject Flock(FlyingObjectType type, int count) {
		GameObject bird = new GameObject(type.ToString());
		Add<FlyingObject>(bird.transform, "body").type = type;
		Host.RegisterPrefab("Prefab/Birds/" + type, bird);
		return new MovingObject { prefabArray = new[] { bird }, count = count, distance = 2 };
	}

	static void BuildFight() {
		MainCamera().AddComponent<CameraMove>().zoomCamera1 = new ZoomCameraTwoShooterDuel();
		Effects();
		GameObject root = Tagged("UIRoot", "UIRoot");
		ui = root.AddComponent<FightSceneUIManager>();
		ui.coinSumText = Add<Text>(root.transform, "coin/Text");
		Fill(ui);
		Transform info = ui.gameInfoTransform, start = ui.startPopupTransform;
		foreach (string p in new[] { "challenge_info/Text", "swingbottle_info/Text", "throwbottle_info/Text", "shootknife_info/Text",
			"shootapple_info/apple/Text", "shootbird_info/bird/Text", "shootbird_info/time/Text" })
			Add<Text>(info, p);
		foreach (string p in new[] { "challenge_info_popup/bg/pb/coin/Text", "bottle_info_popup/bg/pb/coin/Text", "shootknife_info_popup/bg/pb/coin/Text",
			"shootapple_info_popup/bg/pb/coin/Text", "shootbird_info_popup/bg/pb/coin/Text", "shootbird_info_popup/bg/sd/pb/Text",
			"opponent_info_popup/bg/name/Text", "opponent_info_popup/bg/weapon/Text" })
			Add<Text>(start, p);
		Add<Image>(start, "opponent_info_popup/bg/pb/mask/profile");
		Node(start, "challenge_info_popup/bg/right_rule");
		Node(start, "challenge_info_popup/bg/left_rule");
		for (int i = 0; i < 5; i++) {
			Node(start, "challenge_info_popup/bg/difficulty/" + i + "/Image").gameObject.SetActive(false);
			Node(start, "opponent_info_popup/bg/difficulty/" + i + "/Image").gameObject.SetActive(false);
			if (i < 3)
				Node(info, "shootapple_info/miss/" + i + "/Image").gameObject.SetActive(false);
		}
		ui.birdsFlyingObjectArray = new[] { Flock(FlyingObjectType.Bird1, 10), Flock(FlyingObjectType.Coin, 1), Flock(FlyingObjectType.Time, 1) };
	}

	public static void Until(Func<bool> done) {
		for (int i = 0; i < 6000 && !done(); i++)
			Host.Frame();
		Assert.True(done());
	}

	// Runs until the scene is built and its objects (and the players they create) have started.
	public static void Scene(string name) {
		Until(() => Host.LastLoadedScene == name);
		Host.RunFrames(2);
	}

	// Runs until the popup is up and started.
	public static T Open<T>() where T : PopupBase {
		T p = null;
		Host.Frame();
		Until(() => (p = GameObject.FindGameObjectWithTag("UIRoot").transform.GetComponentInChildren<T>()) != null);
		Host.Frame();
		return p;
	}

	// A touch on the screen, held for the given frames.
	public static void Tap(int frames = 2) {
		Host.MouseDown(Vector3.zero);
		Host.RunFrames(frames);
		Host.MouseUp(Vector3.zero);
		Host.Frame();
	}

	// A bullet striking the target, as the engine reports the collision.
	public static void Hit(Component target, float damage = 0) {
		Projectile shot = new GameObject("shot").AddComponent<Projectile>();
		shot.damage = damage;
		Host.Send(target.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = shot.gameObject });
	}

	public static void Land(Component prop) {
		GameObject ground = new GameObject("ground");
		ground.layer = Utility.GroundLayerId;
		Host.Send(prop.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = ground });
	}

	// The assistant's throwing animation: its events put the prop in its hand, then let it fly.
	public static T Throw<T>() where T : Component {
		PlayerController assistant = CameraMove.Instance.opponent;
		Host.Send(assistant.bodyRootTransform.gameObject, "ThrowWeapenStart");
		T prop = assistant.frontArmController.gunRootTransform.GetComponentInChildren<T>();
		Host.Frame();
		Host.Send(assistant.bodyRootTransform.gameObject, "ThrowWeapenOut");
		return prop;
	}
}

public class FightTests {
	static Profile Me { get { return DataCenter.Instance.CurrentProfile; } }

	static int Count(AchievementType type) { return DataCenter.Instance.GameData.achievementArray[(int)type].count; }

	static Text Shown(Transform root, string path) { return root.Find(path).GetComponent<Text>(); }

	static void Fight(Button modeButton) {
		Host.Press(modeButton);
		Arena.Scene("fight_scene");
	}

	[Fact]
	public void CareerWinScoresByTheRoundSubmitsAndGoesOnToTheNextRound() {
		Arena.Start();
		Me.CareerRound = 205;
		Host.Press(Arena.home.careerModeButton);
		CareerModePopup career = Arena.Open<CareerModePopup>();
		Fight(career.parent.GetChild(1).Find("go").GetComponent<Button>());
		Assert.Equal(GameMode.CareerMode, DataCenter.CurentGameMode);
		Transform stars = Arena.ui.startPopupTransform.Find("opponent_info_popup/bg/difficulty");
		Assert.True(stars.GetChild(1).Find("Image").gameObject.activeSelf);
		Assert.False(stars.GetChild(2).Find("Image").gameObject.activeSelf);

		Arena.Hit(CameraMove.Instance.opponent.head, 1000);
		Assert.Equal(20500, Me.CurrentScore);
		Assert.Equal(20500, Me.HighScore);
		Assert.Equal(new[] { 20500 }, Plugins.LeaderboardService.SubmittedScores);
		Host.Press(Arena.Open<CareerVictoryPopup>().nextRoundButton);
		Assert.Equal(206, Me.CareerRound);
		Assert.Equal(1, Count(AchievementType.CareerGameRound));
		Arena.Until(() => Host.LoadedScenes.FindAll(s => s == "fight_scene").Count == 2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void QuickDuelKillCountsKillAndRoundAndExitsVictorious() {
		Arena.Start();
		Fight(Arena.home.quickButton);
		Assert.Equal(GameMode.FastMode, DataCenter.CurentGameMode);
		Arena.Tap(240);
		Assert.True(DataCenter.Instance.allowFire);
		Assert.Equal(LTLocalization.GetText("73"), Arena.ui.countDownText.text);

		Arena.Hit(CameraMove.Instance.opponent.head, 1000);
		Assert.Equal(1, Count(AchievementType.Kill));
		Assert.Equal(1, Count(AchievementType.FastGameRound));
		Assert.Equal(1, Count(AchievementType.HeadShot));
		Assert.Equal(DataCenter.Instance.GameData.valueInfoWrapper.HeadShotValue, Me.CoinCount);
		Arena.Scene("home_scene");
		Assert.Equal(HomeSceneEnterShowType.Victory, HomeSceneUIManager.EnterShowType);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ChallengePaysMoreEachRoundAndQuitsWithTheCoins() {
		Arena.Start();
		Fight(Arena.home.challengeButton);
		Text perKill = Shown(Arena.ui.startPopupTransform, "challenge_info_popup/bg/pb/coin/Text");
		Assert.Equal("x50", perKill.text);
		PlayerController first = CameraMove.Instance.opponent;
		Arena.Hit(first.head, 1000);
		Host.Press(Arena.Open<CurrentRoundVictoryPopup>().nextButton);
		Arena.Until(() => CameraMove.Instance.opponent != first);
		Assert.Equal("x60", perKill.text);

		Host.Frame();
		Arena.Hit(CameraMove.Instance.opponent.head, 1000);
		CurrentRoundVictoryPopup won = Arena.Open<CurrentRoundVictoryPopup>();
		Assert.Equal("110", won.coinText.text);
		Host.Press(won.quitButton);
		Assert.Equal(110, Me.CoinCount);
		Assert.Equal(2, Count(AchievementType.ChallengeGameRound));
		Arena.Scene("home_scene");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SwingBottleShotsPayEachAndTheSixthWins() {
		Arena.Start();
		Fight(Arena.home.swingBottleButton);
		Arena.Tap();
		for (int i = 1; i <= 6; i++) {
			BottleOnBody bottle = GameObject.Find("BottleOnBody(Clone)").GetComponent<BottleOnBody>();
			if (i == 1)
				Assert.Equal(CameraMove.Instance.opponent.transform, bottle.transform.root);
			Arena.Hit(bottle);
			Assert.Equal(20 * i + "", Arena.ui.coinSumText.text);
			Assert.Equal(i < 6, DataCenter.Instance.allowFire);
		}
		Assert.Equal(6, Count(AchievementType.BottleShot));
		Host.Press(Arena.Open<CurrentRoundVictoryPopup>().quitButton);
		Assert.Equal(120, Me.CoinCount);
		Arena.Scene("home_scene");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ThrowBottleVictoryPaysTheCoinsTwiceWithDoubleCoin() {
		Arena.Start();
		DataCenter.Instance.DoubleCoin = true;
		Fight(Arena.home.throwBottleButto);
		Arena.Tap();
		Arena.Hit(Arena.Throw<BottleOnBody>());
		Arena.Hit(Arena.Throw<BottleOnBody>());
		Assert.Equal("40", Arena.ui.coinSumText.text);
		CurrentRoundVictoryPopup won = Arena.Open<CurrentRoundVictoryPopup>();
		Assert.Equal("40", won.coinText.text);
		Host.Press(won.quitButton);
		Assert.Equal(80, Me.CoinCount);
		Arena.Scene("home_scene");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void KnivesShotPayCoinsAndTheBestKnifeCountIsKept() {
		Arena.Start();
		DataCenter.Instance.GameData.achievementArray[(int)AchievementType.KnifeShooter].count = 1;
		Fight(Arena.home.shootKnifeButton);
		Arena.Tap();
		Assert.Equal("x20", Shown(Arena.ui.startPopupTransform, "shootknife_info_popup/bg/pb/coin/Text").text);
		Arena.Hit(Arena.Throw<Knife>());
		Arena.Hit(Arena.Throw<Knife>());
		Host.Press(Arena.Open<CurrentRoundVictoryPopup>().quitButton);
		Assert.Equal(40, Me.CoinCount);
		Arena.Scene("home_scene");
		Assert.Equal(2, Count(AchievementType.KnifeShooter));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ApplesShotPayCoinsAndTheThirdMissFails() {
		Arena.Start();
		Fight(Arena.home.shootAppleButton);
		Arena.Tap();
		Arena.Hit(Arena.Throw<Apple>());
		Assert.Equal("20", Arena.ui.coinSumText.text);
		Transform miss = Arena.ui.gameInfoTransform.Find("shootapple_info/miss");
		for (int i = 0; i < 3; i++) {
			Assert.Null(Arena.ui.transform.GetComponentInChildren<CurrentRoundFailPopup>());
			Arena.Land(Arena.Throw<Apple>());
			Assert.True(miss.GetChild(i).Find("Image").gameObject.activeSelf);
		}
		CurrentRoundFailPopup failed = Arena.Open<CurrentRoundFailPopup>();
		Assert.Equal(20 / Utility.RoundGameFailCoinDivide, failed.payCoinButton.CoinCost);
		Host.Press(failed.quitButton);
		Arena.Scene("home_scene");
		Assert.Equal(0, Me.CoinCount);
		Assert.Equal(HomeSceneEnterShowType.Fail, HomeSceneUIManager.EnterShowType);
		Assert.Equal(1, Count(AchievementType.AppleShooter));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BirdsShotInTimeWinWithTheCoinAndTimeItems() {
		Arena.Start();
		Fight(Arena.home.shootBirdButton);
		Arena.Tap();
		float started = Time.time;
		foreach (MovingObject flock in Arena.ui.birdsFlyingObjectArray)
			foreach (Transform bird in flock.TransformList)
				Arena.Hit(bird.GetComponentInChildren<FlyingObject>());
		Assert.Equal("110", Arena.ui.coinSumText.text);
		CurrentRoundVictoryPopup won = Arena.Open<CurrentRoundVictoryPopup>();
		Assert.InRange(Time.time - started, 65, 69);
		Host.Press(won.quitButton);
		Assert.Equal(110, Me.CoinCount);
		Arena.Scene("home_scene");
		Assert.Equal(12, Count(AchievementType.BirdsKiller));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LostRoundGoesOnByAdOrByAThirdOfTheCoins() {
		Arena.Start();
		Fight(Arena.home.quickButton);
		PlayerController me = CameraMove.Instance.player;
		Arena.Hit(me.head, 1000);
		Host.Press(Arena.Open<QuickAndCareerGameFailPopup>().watchAdsButton.button);
		Assert.Equal(1, Plugins.AdService.RewardAdsShown);
		Assert.Equal(1, Me.adsWatched);
		Assert.Equal(Utility.FullBlood, me.BloodCount);
		Assert.True(DataCenter.Instance.allowFire);
		Assert.Empty(Host.Errors);

		Arena.Start();
		Me.CoinCount = 100;
		Fight(Arena.home.shootKnifeButton);
		Arena.Tap();
		Arena.Hit(Arena.Throw<Knife>());
		me = CameraMove.Instance.player;
		Arena.Hit(me.head, 1000);
		Host.Press(Arena.Open<CurrentRoundFailPopup>().payCoinButton.GetComponent<Button>());
		Assert.Equal(100 - 20 / Utility.RoundGameFailCoinDivide, Me.CoinCount);
		Assert.Equal(Utility.FullBlood, me.BloodCount);
		Assert.True(Arena.ui.startPopupTransform.gameObject.activeSelf);
		Assert.Equal("x20", Shown(Arena.ui.startPopupTransform, "shootknife_info_popup/bg/pb/coin/Text").text);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseStopsTimeAndTouchTogglesMusicAndSoundAndGoesHome() {
		Arena.Start();
		Fight(Arena.home.quickButton);
		Host.Press(Arena.ui.pauseButton);
		PausePopup pause = Arena.Open<PausePopup>();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(DataCenter.Instance.playerTouchDisable);
		Host.Press(pause.musicButton);
		Host.Press(pause.soundButton);
		Assert.False(AudioManager.Instance.MusicStatus);
		Assert.False(AudioManager.Instance.SoundStatus);
		Assert.Equal(LTLocalization.GetText("120"), pause.musicText.text);
		Assert.Equal(LTLocalization.GetText("120"), pause.soundText.text);
		Host.Press(pause.resumeButton);
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(DataCenter.Instance.playerTouchDisable);

		Host.Press(Arena.ui.pauseButton);
		Host.Press(Arena.Open<PausePopup>().mainMenuButton);
		Arena.Scene("home_scene");
		Assert.Empty(Host.Errors);
	}
}
