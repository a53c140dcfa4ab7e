/*
 * Drives the fight classes through the Host loop. Each test prepares an arena or a game start and
 * builds objects with Editor's helpers. It then runs frames or sends messages by hand and checks
 * what results. Time is counted in frames run through Host. Most tests end by requiring
 * Host.Errors to be empty, so anything recorded there fails them. Some tests change shared game
 * data in place, such as a gun's capacity or the current game mode.
 */
using UnityEngine;
using Xunit;

// The rules the fight jobs rest on: the gun arm, the apple, the enemy's AI, animation names, damage by body part, the moving layers.
public class FightRulesTests {
	// A shot turns the arm by the gun's recoil on top of the aim (0 degrees, the target straight ahead).
	static bool Fires(ArmController arm) {
		arm.DrawGun(arm.transform.position + Vector3.right * 10, true);
		// eulerAngles wraps into 0 to 360, so an unfired arm reads 0 and only an upward turn
		// between 1 and 180 degrees counts as a shot.
		float z = arm.transform.localRotation.eulerAngles.z;
		return z > 1 && z < 180;
	}

	[Fact]
	public void ArmFiresOnlyWhenAskedEmptiesTheMagazineAndReloadsOnGunReady() {
		Arena.Prepare();
		Host.Build(Editor.Effects);
		Host.RunFrames(60);
		ArmController arm = Editor.Arm(new GameObject("arm").transform);
		arm.InitWithGun(0, PlayerType.Player, Direction.Right, 0);
		GunManager gun = arm.gunRootTransform.GetComponentInChildren<GunManager>();
		GunInfo info = DataCenter.Instance.GameData.gunInfoArray[0];

		// Aiming without the fire flag leaves the arm at 0 degrees and makes no bullet.
		arm.DrawGun(Vector3.right * 10, false);
		Assert.Null(GameObject.Find("bullet(Clone)"));
		Assert.Equal(0f, arm.transform.localRotation.eulerAngles.z);
		Assert.True(Fires(arm));
		Bullet bullet = GameObject.Find("bullet(Clone)").GetComponent<Bullet>();
		// The bullet flies right at the velocity factor of the gun's bullet type, compared to 3
		// decimals.
		Assert.Equal(DataCenter.Instance.GameData.bulletInfoArray[(int)info.bulletType].velocityFactor, bullet.RigidBody2D.velocity.x, 3);
		// a bullet that hits nothing goes back to the pool at the end of its life, and the next shot takes it again
		Host.RunFrames(61);
		Assert.False(bullet.gameObject.activeSelf);
		Assert.True(Fires(arm));
		Assert.True(bullet.gameObject.activeSelf);
		// Shots one and two are already fired, so each pass fires shot i. With a capacity of 6 the
		// loop runs i = 3 to 6, and the sixth shot empties the magazine.
		for (int i = 3; i <= info.capacity; i++) {
			Assert.Equal(GunManager.GunStatusEnum.READY, gun.GunStatus);
			Host.RunFrames(30);
			Assert.True(Fires(arm));
		}
		Assert.Equal(GunManager.GunStatusEnum.RELOADING, gun.GunStatus);
		// Time alone does not end the reload. The gun fires again only after its object gets the
		// GunReady message.
		Host.RunFrames(60);
		Assert.False(Fires(arm));
		Host.Send(gun.gameObject, "GunReady");
		Assert.True(Fires(arm));

		// a magazine that its shots don't empty exactly reloads once it can't pay for another shot
		GunInfo uneven = DataCenter.Instance.GameData.gunInfoArray[1];
		uneven.capacity = 3;
		uneven.bulletPerShoot = 2;
		ArmController second = Editor.Arm(new GameObject("second_arm").transform);
		second.InitWithGun(1, PlayerType.Player, Direction.Right, 0);
		// The first shot takes 2 of 3 bullets, and the 1 left can't pay for another shot, so the
		// gun is reloading after a single shot.
		Assert.True(Fires(second));
		Assert.Equal(GunManager.GunStatusEnum.RELOADING, second.gunRootTransform.GetComponentInChildren<GunManager>().GunStatus);

		ArmController enemy = Editor.Arm(new GameObject("enemy_arm").transform);
		// With 1 as the last argument the enemy's first shot is refused until 61 frames have run,
		// while the player's 0 lets it shoot at once.
		enemy.InitWithGun(0, PlayerType.Opponent, Direction.Right, 1f);
		Assert.False(Fires(enemy));
		Host.RunFrames(61);
		Assert.True(Fires(enemy));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AppleHitByABulletCallsBackOnceAndALandedOneFalls() {
		Arena.Prepare();
		Host.Build(Editor.Effects);
		GameObject prefab = Resources.Load("Prefab/Props/apple") as GameObject;
		// Both apples come from the prefab that Resources.Load returns, so each has its own
		// callbacks.
		Apple hit = Object.Instantiate(prefab).GetComponent<Apple>(), landed = Object.Instantiate(prefab).GetComponent<Apple>();
		int hits = 0, falls = 0;
		foreach (Apple a in new[] { hit, landed }) {
			a.hitCallback = () => hits++;
			a.fallOnGroundCallback = () => falls++;
		}
		Host.Frame();
		BulletManager gun = new GameObject("gun").AddComponent<BulletManager>();
		gun.Init(PlayerType.Player, GunType.OTHER, BulletType.BulletPistol, 2);

		Bullet bullet = gun.GetBullet();
		Host.Send(hit.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = bullet.gameObject });
		Assert.False(bullet.gameObject.activeSelf);
		// A second bullet and then a landing reach the apple that was already hit, and neither
		// adds to the counts checked below.
		Host.Send(hit.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = gun.GetBullet().gameObject });
		Arena.Land(hit);
		Host.Frame();
		Assert.Equal(1, hits);
		Assert.Equal(0, falls);
		// Destroy is only queued, so the apple reads as null only after the frame above.
		Assert.True(hit == null);

		Arena.Land(landed);
		// Landing twice still counts one fall.
		Arena.Land(landed);
		Assert.Equal(1, falls);
		Assert.Equal(1, hits);
		Assert.Empty(Host.Errors);
	}

	static void AI(EnemyAIConfig ai, int accuracy, float drawGunTime, float stamina, int firstGun, int lastGun) {
		Assert.Equal(accuracy, ai.accuracy);
		Assert.Equal(drawGunTime, ai.drawGunTime);
		Assert.Equal(stamina, ai.stamina);
		Assert.InRange(ai.gunId, firstGun, lastGun);
	}

	[Fact]
	public void EnemyAIFollowsTheRoundInCareerAndChallengeAndIsDrawnInAQuickDuel() {
		GameStart.Run();
		AI(new EnemyAIConfig(GameMode.CareerMode, 0), 40, 1f, 0f, 0, 5);
		AI(new EnemyAIConfig(GameMode.ChallengeMode, 999), 100, 0.2f, 0.3f, 82, 83);
		AI(new EnemyAIConfig(GameMode.CareerMode, 1234), 60, 0.2f, 0.2f, 6, 14);
		Assert.Equal(1234, new EnemyAIConfig(GameMode.CareerMode, 1234).round);
		// Fast mode picks its values at random, so twenty configs are checked against the allowed
		// sets rather than against one value.
		for (int i = 0; i < 20; i++) {
			EnemyAIConfig quick = new EnemyAIConfig(GameMode.FastMode, 999);
			Assert.Contains(quick.accuracy, new[] { 40, 60, 80, 90, 100 });
			Assert.Contains(quick.drawGunTime, new[] { 1f, 0.8f, 0.6f, 0.4f, 0.2f });
			Assert.Contains(quick.stamina, new[] { 0f, 0.1f, 0.2f, 0.3f });
			Assert.InRange(quick.gunId, 0, DataCenter.Instance.GameData.gunInfoArray.Length - 1);
		}
		// Apple mode gives all zeros and gun 0.
		AI(new EnemyAIConfig(GameMode.ShotAppleMode, 999), 0, 0f, 0f, 0, 0);
	}

	[Fact]
	public void AnimationNamesDropTheFirstCharacterAndFallBackWhenNoneIsGiven() {
		AnimationConfig config = new AnimationConfig {
			victoryArray = new[] { AnimationVictory._victory2 },
			failArray = new AnimationFail[0],
			showGunArray = new[] { AnimationCommon._showgun1 },
			specialArray = new[] { AnimationSpecial._ts_special1, AnimationSpecial._ts_special3 }
		};
		Assert.Equal("ts_special1", config.GetFirstSpecialAnimationName());
		// With two specials, the other one can only be the second.
		Assert.Equal("ts_special3", config.GetOtherSpecialAnimationName());
		Assert.Equal("victory2", config.GetAnimationName(PlayerAnimationType.Victory));
		Assert.Equal("showgun1", config.GetAnimationName(PlayerAnimationType.ShowGun));
		// An empty fail array falls back to a fixed name.
		Assert.Equal("ts_taikonghuabu", config.GetAnimationName(PlayerAnimationType.Fail));
	}

	[Fact]
	public void BodyDamageGrowsWithTheBulletAndDependsOnThePartAndStamina() {
		Arena.Prepare();
		Host.Build(Editor.Effects);
		DataCenter.CurentGameMode = GameMode.ShotAppleMode;
		EnemyAIConfig ai = new EnemyAIConfig(GameMode.CareerMode, 5);
		PlayerController pc = PlayerController.Create(0, Vector3.zero, true, Direction.Left, ai.gunId, ai);
		Host.Frame();
		// damage 10, stamina 0.1: (1 + 0.1 * 10) * factor * 0.9, head 5, trunk 3, limbs 2
		Arena.Hit(pc.head, 10);
		// From 100 blood, a head hit costs (1 + 1) * 5 * 0.9 = 9. The trunk then costs 5.4 and the
		// thigh 3.6.
		Assert.Equal(91, pc.BloodCount, 3);
		Arena.Hit(pc.trunk, 10);
		Assert.Equal(85.6, pc.BloodCount, 3);
		Arena.Hit(pc.frontThigh, 10);
		Assert.Equal(82, pc.BloodCount, 3);
		// Damage 0 still costs blood: (1 + 0.1 * 0) * 2 * 0.9 = 1.8, taking 82 down to 80.2.
		Arena.Hit(pc.backShose, 0);
		Assert.Equal(80.2, pc.BloodCount, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HomeSceneShootEndStopsTheShowcaseShooting() {
		Arena.Prepare();
		DataCenter.CurentGameMode = GameMode.HomeSceneMode;
		PlayerController pc = PlayerController.Create(0, Vector3.zero, false, Direction.Right, 0);
		Host.Frame();
		// The messages go to the body root, the object holding the Animator in the prefab that
		// Editor.Prefabs builds.
		Host.Send(pc.bodyRootTransform.gameObject, "HomeSceneShootStart");
		Assert.True(DataCenter.Instance.allowFire);
		Host.Send(pc.bodyRootTransform.gameObject, "HomeSceneShootEnd");
		Assert.False(DataCenter.Instance.allowFire);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MovingLayersComeRoundAgainInEveryDirectionAndLeaveOutAnEmptySlot() {
		GameStart.Run();
		GameObject piece = new GameObject("piece");
		BackGroundManager bg = Editor.Fill(new GameObject("bg").AddComponent<BackGroundManager>());
		foreach (Direction d in new[] { Direction.Left, Direction.Right, Direction.Up, Direction.Down })
			bg.movingObjectList.Add(new MovingObject { prefabArray = new[] { piece, null }, count = 20, distance = 2, moveVelocityFractor = 10, moveDirection = d, parent = bg.transform });
		Host.RunFrames(300);
		foreach (MovingObject layer in bg.movingObjectList) {
			Assert.InRange(layer.TransformList.Count, 1, 19);
			foreach (Transform t in layer.TransformList)
				Assert.InRange(t.localPosition.magnitude, 0, 24);
		}
		Assert.Empty(Host.Errors);
	}
}
