/*
 * Drives every fight mode end to end through Host. Arena.Start runs the game, registers the fight
 * props and popups, and plays to the home screen. Each test then presses a mode button and waits
 * in Arena.Scene for fight_scene. Arena.Hit, Land and Throw send the collisions and animation
 * events, and Arena.Open waits for a popup under the UIRoot object before its buttons are pressed.
 * The static Arena.ui is set by each build of the fight scene, so it points at the latest fight's
 * UI manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Editor;

// The editor's part for the fight modes beyond Editor.cs: fight_scene (an engine scene) and the prefabs only the fight
// code loads, built of the few objects the code looks up. The engine's part, collisions and animation events, is sent by the tests.
static class Arena {
	/// <summary>
	/// Set only in BuildFight, so tests read it only after Arena.Scene has waited for a fight scene
	/// to be built.
	/// </summary>
	public static FightSceneUIManager ui;

	// A started game with the prefabs the fight code loads.
	public static void Prepare() {
		// A fresh game comes first, because GameStart.Run resets Host and starts on a new data
		// folder; the prefabs registered next add to that state.
		GameStart.Run();
		Prefabs();
		Host.Build(() => {
			// The bottle needs a Trail child and every projectile needs a Rigidbody2D. The knife
			// also gets a sprite renderer and a polygon collider, since these are the objects the
			// fight code looks up on the props it spawns.
			BottleOnBody bottle = Prefab<BottleOnBody>("Prefab/Props/BottleOnBody");
			Node(bottle.transform, "Trail");
			Knife knife = Fill(Prefab<Knife>("Prefab/Props/knife"));
			knife.projectileType = ProjectileType.Knife;
			knife.gameObject.AddComponent<SpriteRenderer>();
			knife.gameObject.AddComponent<PolygonCollider2D>();
			foreach (Projectile p in new Projectile[] { bottle, knife, Prefab<Apple>("Prefab/Props/apple") })
				p.gameObject.AddComponent<Rigidbody2D>();

			// The popups are registered as bare prefabs with Pure, and the tips popup is also
			// filled; Arena.Open later finds each one by its type.
			Fill(Prefab<FightTipsManager>("Prefab/UI/FightScene/fightTipDisplay_popup"));
			Pure<PausePopup>("Prefab/UI/FightScene/pause_popup");
			Pure<QuickAndCareerGameFailPopup>("Prefab/UI/FightScene/quick_career_fail_popup");
			Pure<CurrentRoundVictoryPopup>("Prefab/UI/FightScene/currentroundvictory_popup");
			Pure<CurrentRoundFailPopup>("Prefab/UI/FightScene/currentroundfail_popup");
			Pure<CareerVictoryPopup>("Prefab/UI/FightScene/careervictory_popup");
		});
	}

	// Plays from the start screen to the home screen.
	public static void Start() {
		Prepare();
		// The fight builder is registered before play, so any mode button pressed later can load
		// fight_scene.
		Host.RegisterScene("fight_scene", BuildFight);
		Play(() => {
			BuildHome();
			// The home screen a fight goes back to is tested with the win screen at home: asked for, not built again here.
			Host.RegisterScene("home_scene", () => { });
		});
	}

	/// <summary>
	/// Builds one prefab named after the type, with a body child holding a FlyingObject of that
	/// type, and wraps it in a MovingObject with count copies and distance 2. Bird1 with 10 gives
	/// ten birds, and the bird test hits each one once.
	/// </summary>
	static MovingObject Flock(FlyingObjectType type, int count) {
		GameObject bird = Prefab<Transform>("Prefab/Birds/" + type).gameObject;
		Make<FlyingObject>(bird, "body").type = type;
		return new MovingObject { prefabArray = new[] { bird }, count = count, distance = 2 };
	}

	static void BuildFight() {
		// The camera's CameraMove gets a two-shooter duel zoom; tests reach both players through
		// CameraMove.Instance.
		MainCamera().AddComponent<CameraMove>().zoomCamera1 = new ZoomCameraTwoShooterDuel();
		Effects();
		// The UI manager sits on the object tagged UIRoot, the same object Arena.Open searches
		// below for popups.
		GameObject root = Tagged("UIRoot", "UIRoot");
		ui = root.AddComponent<FightSceneUIManager>();
		ui.coinSumText = Make<Text>(root, "coin/Text");
		Fill(ui);
		Transform info = ui.gameInfoTransform, start = ui.startPopupTransform;
		// Each path gets a Text where the UI manager reads it under its game info panel.
		foreach (string p in new[] { "challenge_info/Text", "swingbottle_info/Text", "throwbottle_info/Text", "shootknife_info/Text",
			"shootapple_info/apple/Text", "shootbird_info/bird/Text", "shootbird_info/time/Text" })
			Make<Text>(info.gameObject, p);
		// The same is done for the start popups' coin, record, name and weapon texts.
		foreach (string p in new[] { "challenge_info_popup/bg/pb/coin/Text", "bottle_info_popup/bg/pb/coin/Text", "shootknife_info_popup/bg/pb/coin/Text",
			"shootapple_info_popup/bg/pb/coin/Text", "shootbird_info_popup/bg/pb/coin/Text", "shootbird_info_popup/bg/sd/pb/Text",
			"opponent_info_popup/bg/name/Text", "opponent_info_popup/bg/weapon/Text" })
			Make<Text>(start.gameObject, p);
		Make<Image>(start.gameObject, "opponent_info_popup/bg/pb/mask/profile");
		Node(start, "challenge_info_popup/bg/right_rule");
		Node(start, "challenge_info_popup/bg/left_rule");
		// Five difficulty stars per popup and three apple miss marks all start inactive, so a test
		// sees only the ones the fight turns on. For example, round 205 must show star 1 on and
		// star 2 off, and the i-th apple miss must turn mark i on.
		for (int i = 0; i < 5; i++) {
			Node(start, "challenge_info_popup/bg/difficulty/" + i + "/Image").gameObject.SetActive(false);
			Node(start, "opponent_info_popup/bg/difficulty/" + i + "/Image").gameObject.SetActive(false);
			if (i < 3)
				Node(info, "shootapple_info/miss/" + i + "/Image").gameObject.SetActive(false);
		}
		// Ten birds, one coin item and one time item make twelve targets, which matches the
		// BirdsKiller count of 12 in the bird test.
		ui.birdsFlyingObjectArray = new[] { Flock(FlyingObjectType.Bird1, 10), Flock(FlyingObjectType.Coin, 1), Flock(FlyingObjectType.Time, 1) };
	}

	// Runs until the scene is built and its objects (and the players they create) have started.
	public static void Scene(string name) {
		// Waiting for LastLoadedScene is not enough: the two extra frames let the new scene's
		// objects run their Start, which is where the players appear.
		Until(() => Host.LastLoadedScene == name);
		Host.RunFrames(2);
	}

	// Runs until the popup is up and started.
	public static T Open<T>() where T : PopupBase {
		T p = null;
		// The first frame lets a popup requested by the last press be created. The search then
		// repeats each frame, and one more frame lets the found popup run its Start.
		Host.Frame();
		// p is assigned inside the condition, so the found popup is returned without a second
		// search.
		Until(() => (p = GameObject.FindGameObjectWithTag("UIRoot").transform.GetComponentInChildren<T>()) != null);
		Host.Frame();
		return p;
	}

	// A touch on the screen, held for the given frames.
	public static void Tap(int frames = 2) {
		// Both ends of the touch are at the screen origin. The hold length matters: the quick duel
		// holds 240 frames before it expects firing to be allowed.
		Host.MouseDown(Vector3.zero);
		Host.RunFrames(frames);
		Host.MouseUp(Vector3.zero);
		// The frame after the release lets the game handle the mouse-up before the caller asserts.
		Host.Frame();
	}

	// A bullet striking the target, as the engine reports the collision.
	public static void Hit(Component target, float damage = 0) {
		// The shot is a bare Projectile on its own object. With the default damage of 0 it hits
		// without killing, as in the quick duel's trunk shot; 1000 is used for killing head shots.
		Projectile shot = new GameObject("shot").AddComponent<Projectile>();
		shot.damage = damage;
		Host.Send(target.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = shot.gameObject });
	}

	public static void Land(Component prop) {
		// The ground is recognised only by its layer, Utility.GroundLayerId; a prop landing on it
		// counts as a miss in the apple round.
		GameObject ground = new GameObject("ground");
		ground.layer = Utility.GroundLayerId;
		Host.Send(prop.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = ground });
	}

	// The assistant's throwing animation: its events put the prop in its hand, then let it fly.
	public static T Throw<T>() where T : Component {
		// Here the opponent is the assistant. The prop is read from its gun root between the two
		// events, while it is still in hand, and one frame runs between them.
		PlayerController assistant = CameraMove.Instance.opponent;
		Host.Send(assistant.bodyRootTransform.gameObject, "ThrowWeapenStart");
		T prop = assistant.frontArmController.gunRootTransform.GetComponentInChildren<T>();
		Host.Frame();
		Host.Send(assistant.bodyRootTransform.gameObject, "ThrowWeapenOut");
		return prop;
	}
}

public class FightTests {
	/// <summary>
	/// Read on every use, so after a new GameStart.Run it gives the newly loaded profile.
	/// </summary>
	static Profile Me { get { return DataCenter.Instance.CurrentProfile; } }

	/// <summary>
	/// Counts are indexed by the achievement type's enum value in the game data's array.
	/// </summary>
	static int Count(AchievementType type) { return DataCenter.Instance.GameData.achievementArray[(int)type].count; }

	static Text Shown(Transform root, string path) { return root.Find(path).GetComponent<Text>(); }

	/// <summary>
	/// Presses a home mode button, then waits until fight_scene is built and its objects have
	/// started.
	/// </summary>
	static void Fight(Button modeButton) {
		Host.Press(modeButton);
		Arena.Scene("fight_scene");
	}

	[Fact]
	public void CareerWinScoresByTheRoundSubmitsAndGoesOnToTheNextRound() {
		// Round 205 is set before the career popup opens, so the popup is laid out for that round.
		Arena.Start();
		Me.CareerRound = 205;
		Host.Press(home.careerModeButton);
		CareerModePopup career = Arena.Open<CareerModePopup>();
		// shown again, the popup still loads the fight once a tap
		career.gameObject.SetActive(false);
		career.gameObject.SetActive(true);
		int coins = Me.CoinCount;
		// The second item is the one pressed. As ProfileTests shows, round 250 sits in item 1
		// reading 50/200, so rounds from 200 up fall in that item.
		Fight(career.parent.GetChild(1).Find("go").GetComponent<Button>());
		// The 2 is the total of every loading_scene load Host lists; a popup that loaded twice
		// after being shown again would push it higher.
		Assert.Equal(2, Host.LoadedScenes.FindAll(s => s == "loading_scene").Count);
		Assert.Equal(GameMode.CareerMode, DataCenter.CurentGameMode);
		Transform stars = Arena.ui.startPopupTransform.Find("opponent_info_popup/bg/difficulty");
		// Round 205 must light star 1 and leave star 2 dark.
		Assert.True(stars.GetChild(1).Find("Image").gameObject.activeSelf);
		Assert.False(stars.GetChild(2).Find("Image").gameObject.activeSelf);

		Arena.Hit(CameraMove.Instance.opponent.head, 1000);
		// A killing head shot in round 205 scores 20500, which is 100 per round number. It also
		// becomes the high score and the one leaderboard submission.
		Assert.Equal(20500, Me.CurrentScore);
		Assert.Equal(20500, Me.HighScore);
		Assert.Equal(new[] { 20500 }, Plugins.LeaderboardService.SubmittedScores);
		CareerVictoryPopup victory = Arena.Open<CareerVictoryPopup>();
		// Only HeadShotValue is paid, and the victory popup shows that same difference.
		Assert.Equal(DataCenter.Instance.GameData.valueInfoWrapper.HeadShotValue, Me.CoinCount - coins);
		Assert.Equal((Me.CoinCount - coins).ToString(), victory.coinCoutText.text);
		Host.Press(victory.nextRoundButton);
		// Next round advances the round to 206 and counts one CareerGameRound before fight_scene
		// loads a second time.
		Assert.Equal(206, Me.CareerRound);
		Assert.Equal(1, Count(AchievementType.CareerGameRound));
		Until(() => Host.LoadedScenes.FindAll(s => s == "fight_scene").Count == 2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void QuickDuelKillCountsKillAndRoundAndExitsVictorious() {
		Arena.Start();
		Fight(home.quickButton);
		Assert.Equal(GameMode.FastMode, DataCenter.CurentGameMode);
		// After 240 held frames, firing must be allowed and the countdown text must show localised
		// text 73.
		Arena.Tap(240);
		Assert.True(DataCenter.Instance.allowFire);
		Assert.Equal(LTLocalization.GetText("73"), Arena.ui.countDownText.text);

		// back home the win screen is shown, with both hits' coins: the killing shot's are paid after the kill
		Host.RegisterScene("home_scene", () => {
			BuildHome();
			Fill(Popup<GameVictoryPopup>("Prefab/UI/FightScene/game_victory_popup"));
		});
		// The trunk hit with no damage pays ChestShotValue without a kill. The 1000-damage head
		// shot then kills and counts Kill, FastGameRound and HeadShot once each, so coins total
		// ChestShotValue plus HeadShotValue from 0.
		Arena.Hit(CameraMove.Instance.opponent.trunk);
		Assert.Equal(0, Count(AchievementType.Kill));
		Arena.Hit(CameraMove.Instance.opponent.head, 1000);
		Assert.Equal(1, Count(AchievementType.Kill));
		Assert.Equal(1, Count(AchievementType.FastGameRound));
		Assert.Equal(1, Count(AchievementType.HeadShot));
		GameValueInfoWrapper value = DataCenter.Instance.GameData.valueInfoWrapper;
		Assert.Equal(value.ChestShotValue + value.HeadShotValue, Me.CoinCount);
		// After the kill the game goes home by itself, with EnterShowType set to Victory and the
		// win popup showing the whole coin count.
		Arena.Scene("home_scene");
		Assert.Equal(HomeSceneEnterShowType.Victory, HomeSceneUIManager.EnterShowType);
		Assert.Equal(Me.CoinCount.ToString(), home.GetComponentInChildren<GameVictoryPopup>().coinCountText.text);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ChallengePaysMoreEachRoundAndQuitsWithTheCoins() {
		Arena.Start();
		Fight(home.challengeButton);
		// The per-kill reward is read from the start popup's text: x50 in round one, x60 once the
		// next opponent is in place.
		Text perKill = Shown(Arena.ui.startPopupTransform, "challenge_info_popup/bg/pb/coin/Text");
		Assert.Equal("x50", perKill.text);
		PlayerController first = CameraMove.Instance.opponent;
		Arena.Hit(first.head, 1000);
		Host.Press(Arena.Open<CurrentRoundVictoryPopup>().nextButton);
		// Waits for a new opponent object, because the next round replaces the opponent's player
		// controller.
		Until(() => CameraMove.Instance.opponent != first);
		Assert.Equal("x60", perKill.text);

		// One frame lets the new opponent start before it is hit.
		Host.Frame();
		Arena.Hit(CameraMove.Instance.opponent.head, 1000);
		CurrentRoundVictoryPopup won = Arena.Open<CurrentRoundVictoryPopup>();
		// 50 + 60 = 110 is both shown in the popup and paid on quit, and both rounds count toward
		// ChallengeGameRound.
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
		Fight(home.swingBottleButton);
		Arena.Tap();
		for (int i = 1; i <= 6; i++) {
			// The bottle is looked up again on every pass rather than kept, and the first one must
			// hang from the opponent.
			BottleOnBody bottle = GameObject.Find("BottleOnBody(Clone)").GetComponent<BottleOnBody>();
			if (i == 1)
				Assert.Equal(CameraMove.Instance.opponent.transform, bottle.transform.root);
			Arena.Hit(bottle);
			// Each bottle pays 20 coins, giving 20, 40 and so on up to 120; firing stays allowed
			// until the sixth shot ends the round.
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
		// DoubleCoin is set before the fight, so quitting pays the round's 40 twice (80) while the
		// popup still shows 40.
		DataCenter.Instance.DoubleCoin = true;
		Fight(home.throwBottleButto);
		Arena.Tap();
		// Each throw returns the bottle from the assistant's hand, and each hit pays 20.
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
		// The stored knife count starts at 1. Two knives hit make it 2, not 1 + 2 = 3, so the
		// count keeps the best round rather than a sum.
		DataCenter.Instance.GameData.achievementArray[(int)AchievementType.KnifeShooter].count = 1;
		Fight(home.shootKnifeButton);
		Arena.Tap();
		// The rate is x20 per knife, so two hits pay 40.
		Assert.Equal("x20", Shown(Arena.ui.startPopupTransform, "shootknife_info_popup/bg/pb/coin/Text").text);
		Arena.Hit(Arena.Throw<Knife>());
		Arena.Hit(Arena.Throw<Knife>());
		// a knife that runs into another knocks it out of the air and pays nothing
		Knife flying = Arena.Throw<Knife>();
		// The third knife meets the fourth in the air. Neither pays, and the round then ends with
		// the victory popup at 40 coins.
		Host.Send(flying.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = Arena.Throw<Knife>().gameObject });
		Host.Press(Arena.Open<CurrentRoundVictoryPopup>().quitButton);
		Assert.Equal(40, Me.CoinCount);
		Arena.Scene("home_scene");
		Assert.Equal(2, Count(AchievementType.KnifeShooter));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ApplesShotPayCoinsAndTheThirdMissFails() {
		Arena.Start();
		Fight(home.shootAppleButton);
		Arena.Tap();
		// One apple hit pays 20.
		Arena.Hit(Arena.Throw<Apple>());
		Assert.Equal("20", Arena.ui.coinSumText.text);
		Transform miss = Arena.ui.gameInfoTransform.Find("shootapple_info/miss");
		// No fail popup may exist before each landing. Each landing lights miss mark i, and the
		// third landing opens the fail popup.
		for (int i = 0; i < 3; i++) {
			Assert.Null(Arena.ui.transform.GetComponentInChildren<CurrentRoundFailPopup>());
			Arena.Land(Arena.Throw<Apple>());
			Assert.True(miss.GetChild(i).Find("Image").gameObject.activeSelf);
		}
		CurrentRoundFailPopup failed = Arena.Open<CurrentRoundFailPopup>();
		// Paying to go on costs the round's 20 coins divided by Utility.RoundGameFailCoinDivide.
		// Quitting keeps none of the round's coins, so the profile stays at 0.
		Assert.Equal(20 / Utility.RoundGameFailCoinDivide, failed.payCoinButton.CoinCost);
		Host.Press(failed.quitButton);
		Arena.Scene("home_scene");
		Assert.Equal(0, Me.CoinCount);
		Assert.Equal(HomeSceneEnterShowType.Fail, HomeSceneUIManager.EnterShowType);
		// The lost apple round still counts once toward AppleShooter.
		Assert.Equal(1, Count(AchievementType.AppleShooter));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BirdsShotInTimeWinWithTheCoinAndTimeItems() {
		Arena.Start();
		Fight(home.shootBirdButton);
		Arena.Tap();
		// Time.time is read after the tap, so the elapsed time measures the round itself.
		float started = Time.time;
		// Every spawned object of each flock is hit once: ten birds, the coin item and the time
		// item. That gives twelve BirdsKiller counts and 110 coins on the readout.
		foreach (MovingObject flock in Arena.ui.birdsFlyingObjectArray)
			foreach (Transform bird in flock.TransformList)
				Arena.Hit(bird.GetComponentInChildren<FlyingObject>());
		Assert.Equal("110", Arena.ui.coinSumText.text);
		CurrentRoundVictoryPopup won = Arena.Open<CurrentRoundVictoryPopup>();
		// The victory popup comes only after 65 to 69 seconds, so hitting every target does not
		// end the round early.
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
		Fight(home.quickButton);
		// Here the player is hit, not the opponent: a 1000-damage head shot loses the quick round.
		PlayerController me = CameraMove.Instance.player;
		Arena.Hit(me.head, 1000);
		// The ad button shows one reward ad, adds one to adsWatched, restores full blood and
		// allows firing again.
		Host.Press(Arena.Open<QuickAndCareerGameFailPopup>().watchAdsButton.button);
		Assert.Equal(1, Plugins.AdService.RewardAdsShown);
		Assert.Equal(1, Me.adsWatched);
		Assert.Equal(Utility.FullBlood, me.BloodCount);
		Assert.True(DataCenter.Instance.allowFire);
		Assert.Empty(Host.Errors);

		// Each part starts a fresh game, so the coin count is set to 100 here.
		Arena.Start();
		Me.CoinCount = 100;
		Fight(home.shootKnifeButton);
		Arena.Tap();
		// One knife hit puts 20 coins in the round, and that sets the cost to go on: 100 − 20 /
		// RoundGameFailCoinDivide remain after paying.
		Arena.Hit(Arena.Throw<Knife>());
		me = CameraMove.Instance.player;
		Arena.Hit(me.head, 1000);
		Host.Press(Arena.Open<CurrentRoundFailPopup>().payCoinButton.GetComponent<Button>());
		Assert.Equal(100 - 20 / Utility.RoundGameFailCoinDivide, Me.CoinCount);
		Assert.Equal(Utility.FullBlood, me.BloodCount);
		// Going on shows the knife start popup again at the same x20 rate, with the player at full
		// blood.
		Assert.True(Arena.ui.startPopupTransform.gameObject.activeSelf);
		Assert.Equal("x20", Shown(Arena.ui.startPopupTransform, "shootknife_info_popup/bg/pb/coin/Text").text);
		Assert.Empty(Host.Errors);

		// an apple round paid on after three misses lets the player shoot again
		Arena.Start();
		Fight(home.shootAppleButton);
		Arena.Tap();
		for (int i = 0; i < 3; i++)
			Arena.Land(Arena.Throw<Apple>());
		Host.Press(Arena.Open<CurrentRoundFailPopup>().payCoinButton.GetComponent<Button>());
		// A tap after paying must give the player back the right to shoot.
		Arena.Tap();
		Assert.True(CameraMove.Instance.player.allowShoot);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseStopsTimeAndTouchTogglesMusicAndSoundAndGoesHome() {
		Arena.Start();
		Fight(home.quickButton);
		// Pausing stops time and disables touch. Each pause button turns its setting off and shows
		// the same localised text 120 that HomeTests uses as Off.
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
		// Time resumes only after one more frame, so that frame runs before timeScale is checked.
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(DataCenter.Instance.playerTouchDisable);

		Host.Press(Arena.ui.pauseButton);
		// The main menu button leaves the fight for home_scene, which Arena.Start registered to
		// build nothing.
		Host.Press(Arena.Open<PausePopup>().mainMenuButton);
		Arena.Scene("home_scene");
		Assert.Empty(Host.Errors);
	}
}
