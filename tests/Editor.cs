// The editor's part the tests share: the prefabs and scene objects the code loads and looks up, built of
// their few parts and wired as the editor would have wired them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

static class Editor {
	public static HomeSceneUIManager home;
	public static HomeSceneLeftCornerManager corner;
	static readonly MethodInfo add = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes);

	// A child at path ("a/b": the parts it lacks are made, those it has are taken) holding T; a button has its image, a game button its Button.
	public static T Make<T>(GameObject parent, string path) where T : Component { return (T)Make(typeof(T), parent, path); }
	static Component Make(Type type, GameObject parent, string path) {
		Transform t = parent != null ? parent.transform : null;
		foreach (string name in path.Split('/')) {
			Transform next = t != null ? t.Find(name) : null;
			if (next == null) {
				next = new GameObject(name).AddComponent<RectTransform>();
				if (t != null)
					next.SetParent(t, false);
			}
			t = next;
		}
		if (type == typeof(Button))
			t.gameObject.AddComponent<Image>();
		else if (type.Name.StartsWith("Button"))
			t.gameObject.AddComponent<Button>();
		return typeof(Transform).IsAssignableFrom(type) ? t : (Component)add.MakeGenericMethod(type).Invoke(t.gameObject, null);
	}

	public static Transform Node(Transform parent, string path) { return Make<Transform>(parent.gameObject, path); }

	// Wires each public field left empty: a list, or a child named after it holding its kind (a game script is wired in turn).
	public static T Fill<T>(T c) where T : Component {
		foreach (FieldInfo f in c.GetType().GetFields()) {
			Type t = f.FieldType;
			if (f.IsStatic || f.GetValue(c) != null)
				continue;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				f.SetValue(c, Activator.CreateInstance(t));
			else if (t == typeof(GameObject))
				f.SetValue(c, Make<Transform>(c.gameObject, f.Name).gameObject);
			else if (typeof(Component).IsAssignableFrom(t)) {
				Component child = Make(t, c.gameObject, f.Name);
				f.SetValue(c, child);
				if (t.Assembly == typeof(PopupBase).Assembly)
					Fill(child);
			}
		}
		return c;
	}

	public static T Prefab<T>(string path) where T : Component {
		T c = Make<T>(null, path.Substring(path.LastIndexOf('/') + 1));
		Host.RegisterPrefab(path, c.gameObject);
		return c;
	}

	// A popup prefab with its back button (a normal popup wires it and shows the coins).
	public static T Popup<T>(string path) where T : PopupBase {
		T p = Prefab<T>(path);
		Make<Button>(p.gameObject, "goback_button");
		return p;
	}

	// A wired popup that has neither back button nor coins.
	public static T Pure<T>(string path) where T : PopupBase {
		T p = Fill(Popup<T>(path));
		p.type = PoupType.PurePopup;
		return p;
	}

	public static GameObject Tagged(string name, string tag) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		return go;
	}

	public static GameObject MainCamera() {
		GameObject cam = Tagged("Main Camera", "MainCamera");
		cam.AddComponent<Camera>();
		return cam;
	}

	// An EffectManager whose every effect is one particle prefab.
	public static void Effects() {
		ParticleWrapper particle = Prefab<ParticleWrapper>("Prefab/Effect/particle");
		particle.gameObject.AddComponent<ParticleSystem>();
		EffectManager em = new GameObject("EffectManager").AddComponent<EffectManager>();
		em.particleInfoArray = new ParticleInfo[(int)EffectManager.EffectType.None + 1];
		for (int i = 0; i < em.particleInfoArray.Length; i++)
			em.particleInfoArray[i] = new ParticleInfo { particlePrefab = particle, duration = 1 };
	}

	public static ArmController Arm(Transform t) {
		return Fill(t.gameObject.AddComponent<ArmController>());
	}

	// The prefabs every screen loads: mask, coin display, backgrounds, one gun for every gun id and the bullet set where the editor
	// sets it, one player for every player id.
	public static void Prefabs() {
		GameData gd = DataCenter.Instance.GameData;
		Host.Build(() => {
			Prefab<UIMask>("Prefab/UI/Common/mask").gameObject.AddComponent<Image>();
			Fill(Prefab<CoinDisplay>("Prefab/UI/Common/coin_display"));
			BackGroundManager bg = Fill(Prefab<BackGroundManager>("Prefab/Background/bg0"));
			for (int i = 1; i <= gd.backgroundCount; i++)
				Host.RegisterPrefab("Prefab/Background/bg" + i, bg.gameObject);
			GunManager gun = Fill(Prefab<GunManager>("Prefab/Gun/gun"));
			gun.gameObject.AddComponent<Animator>();
			gun.gunPointTransform.localPosition = Vector3.right;
			foreach (GunInfo g in gd.gunInfoArray)
				g.gunPrefab = gun.gameObject;
			gd.bulletPrefab = Prefab<Bullet>("Prefab/Bullet/bullet");
			gd.bulletPrefab.gameObject.AddComponent<Rigidbody2D>();
			gd.bulletPrefab.gameObject.AddComponent<SpriteRenderer>();
			GameObject trail = Prefab<TrailRenderer>("Prefab/Bullet/trail").gameObject;
			foreach (BulletInfo b in gd.bulletInfoArray)
				b.trailParticle = trail;

			// the body parts in the paths the bottle code looks up, two arms, the animator root, the wound renderers
			PlayerController pc = Prefab<PlayerController>("Prefab/Player/player0");
			Transform body = pc.bodyRootTransform = Make<Animator>(pc.gameObject, "player").transform;
			body.gameObject.AddComponent<PlayerAnimatorRoot>();
			string[] parts = { "trunk/head/head/head", "trunk", "trunk/front_arm", "trunk/front_arm/forearm/forearm/forearm",
				"trunk/front_thigh/thigh/thigh", "trunk/front_thigh/shank", "trunk/front_thigh/shank/shose/shose/shose", "trunk/back_arm",
				"trunk/back_arm/forearm2/forearm2/forearm", "trunk/back_thigh", "trunk/back_thigh/shank", "trunk/back_thigh/shank/shose" };
			for (int i = 0; i < parts.Length; i++)
				Make<BodyComponent>(body.gameObject, parts[i]).bodyType = (BodyType)(i + 1);
			Node(body, "trunk/head/hat");
			pc.frontArmController = Arm(Node(body, "trunk/arm"));
			pc.frontBigarmUnderTrunk = Arm(Node(body, "trunk/arm_under")).transform;
			pc.frontForearmUnderTrunk = pc.armPositionTransform = Node(body, "trunk/shoulder");
			Transform pose = Node(body, "pose");
			foreach (FieldInfo f in typeof(PlayerController).GetFields())
				if (f.FieldType == typeof(Transform) && f.GetValue(pc) == null)
					f.SetValue(pc, pose);
			SpriteRenderer wound = Make<SpriteRenderer>(body.gameObject, "trunk/wound");
			pc.woundConfig = new WoundConfigObject { headRootTransform = Node(body, "trunk/head/skin") };
			foreach (FieldInfo f in typeof(WoundConfigObject).GetFields())
				if (f.FieldType == typeof(SpriteRenderer))
					f.SetValue(pc.woundConfig, wound);
			pc.headExtraSplaterArray = pc.trunkExtraSplaterArray = new ExtraSplaterObject[0];
			pc.headWoundBaseSprite = new Sprite[4];
			for (int i = 1; i < gd.playerInfoArray.Length; i++)
				Host.RegisterPrefab("Prefab/Player/player" + i, pc.gameObject);
		});
	}

	// home_scene: camera, effects, the showcase, UIRoot with the left corner and the menu; and the popups its own start may open.
	public static void BuildHome() {
		MainCamera();
		Effects();
		new GameObject("PlayerRoleController").AddComponent<PlayerRoleController>();
		GameObject root = Tagged("UIRoot", "UIRoot");
		corner = Make<HomeSceneLeftCornerManager>(root, "leftcorner");
		corner.dailyGiftTransform = (corner.dailyGiftButton = Make<Button>(corner.gameObject, "dailygift")).transform;
		corner.freeChestTransform = (corner.freeChestButton = Make<Button>(corner.gameObject, "freechest")).transform;
		corner.specialRewardTransform = (corner.specialRewardButton = Make<Button>(corner.gameObject, "specialreward")).transform;
		Fill(corner);
		home = root.AddComponent<HomeSceneUIManager>();
		home.leftCornerButton = corner.gameObject;
		home.backgroundIndexArray = new[] { 1 };
		Fill(home);
		Make<Transform>(Pure<RatePopup>("Prefab/UI/HomeScene/rate_popup").gameObject, "background/tickchoose/tick");

		CareerModePopup career = Popup<CareerModePopup>("Prefab/UI/HomeScene/Careermode_popup");
		career.iconSpriteArray = new Sprite[5];
		GameObject item = career.itemPrefab = Prefab<RectTransform>("Prefab/UI/HomeScene/career_item").gameObject;
		Make<Image>(item, "icon");
		Make<Text>(item, "title");
		Make<Button>(item, "go");
		foreach (string s in new[] { "go/lock", "go/pass", "go/Image" })
			Make<Transform>(item, s);
		Make<Image>(item, "blooddowm/bloodup");
		Make<Text>(item, "percenttxt");
		Make<Text>(career.gameObject, "background/currentandtopscore/topscore");
		Make<Text>(career.gameObject, "background/currentandtopscore/currentscore");
		Fill(career);
	}

	// Presses play on the start screen and runs until home_scene, built by build, has started.
	public static void Play(Action build) {
		Host.RegisterScene("home_scene", build);
		Host.Press(Program.start.playButton);
		Arrive();
	}

	// Runs until the scene asked for is built, after the loading scene, and has started.
	public static void Arrive() {
		int scenes = Host.LoadedScenes.Count;
		Until(() => Host.LoadedScenes.Count >= scenes + 2);
		Host.RunFrames(2);
	}

	public static void Until(Func<bool> done) {
		for (int i = 0; i < 6000 && !done(); i++)
			Host.Frame();
		Assert.True(done());
	}
}
