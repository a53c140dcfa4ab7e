/*
 * Turns one sprite part of a ragdoll character into a physics body and handles hits on it. After
 * the owning PlayerController is set, AddSpriteAndPhysics stores the part in the controller's slot
 * for its BodyType and adds a kinematic Rigidbody2D tuned from the skeleton's physics data.
 * AddJoint then hinges child parts to it by reading those controller slots, so every part must
 * finish AddSpriteAndPhysics before any part runs AddJoint. When a Projectile collides with a
 * part, the part lowers the controller's BloodCount, triggers the matching reaction and, in some
 * game modes, pays coins. BackToStartStatus restores the local transform captured in Start.
 */
using UnityEngine;

public class BodyComponent : MonoBehaviour
{
	private int woundLevel = 0;

	/// <summary>
	/// Selects which controller slot this part fills, which physics data it uses, which joints it
	/// owns in AddJoint and how a hit on it is scored.
	/// </summary>
	public BodyType bodyType;

	/// <summary>
	/// Stays null until AddSpriteAndPhysics runs; other parts read it through Rgdbody2D as the
	/// connected body of their hinges.
	/// </summary>
	private Rigidbody2D rgdbody2D;

	private SpriteRenderer spriteRenderer;

	/// <summary>
	/// Must be set through SetPlayerController before AddSpriteAndPhysics, AddJoint or any
	/// collision, since all of them dereference it without a null check.
	/// </summary>
	private PlayerController playerController;

	/// <summary>
	/// Captured in local space in Start, so BackToStartStatus puts the part back relative to its
	/// parent, not at a world position.
	/// </summary>
	private Vector3 startPosition;

	private Quaternion startRotation;

	private Vector3 startScale;

	public Rigidbody2D Rgdbody2D
	{
		get
		{
			return this.rgdbody2D;
		}
	}

	public SpriteRenderer SpriteRenderer
	{
		get
		{
			return this.spriteRenderer;
		}
	}

	/// <summary>
	/// Call before AddSpriteAndPhysics; that method dereferences this controller to register the
	/// part and to read its skeleton type.
	/// </summary>
	public void SetPlayerController(PlayerController pController)
	{
		this.playerController = pController;
	}

	/// <summary>
	/// Runs once, on the first frame the component is enabled, so the snapshot is the pose the part
	/// has at that moment.
	/// </summary>
	private void Start()
	{
		this.startPosition = base.transform.localPosition;
		this.startRotation = base.transform.localRotation;
		this.startScale = base.transform.localScale;
	}

	/// <summary>
	/// Restores the snapshot from Start; it changes no Rigidbody2D velocity, so a part that is
	/// still moving keeps that motion.
	/// </summary>
	public void BackToStartStatus()
	{
		base.transform.localPosition = this.startPosition;
		base.transform.localRotation = this.startRotation;
		base.transform.localScale = this.startScale;
	}

	/// <summary>
	/// Registers this part on the controller and adds its physics: friction and bounciness go into
	/// a new PhysicsMaterial2D, while mass, drag, angular drag and gravity scale go onto a newly
	/// added Rigidbody2D. Each call adds another Rigidbody2D, so it is meant to run once per part.
	/// </summary>
	public void AddSpriteAndPhysics()
	{
		GameData gameData = DataCenter.Instance.GameData;
		this.spriteRenderer = base.GetComponent<SpriteRenderer>();
		PhysicsMaterial2D physicsMaterial2D = new PhysicsMaterial2D();
		// Fallback for a BodyType the switch does not list: such a part takes the trunk values of
		// skeleton entry 0 and is not stored on the controller.
		BodyComponentPhysicsInfo bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[0].trunkPhysicsInfo;
		// The controller's skeleton value is cast to an index into skeletonPhysicsInfoArray. Front
		// and back pairs share one entry; both forearms, for example, use forearmPhysicsInfo.
		switch (this.bodyType)
		{
		case BodyType.hat:
			this.playerController.hat = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].hatPhysicsInfo;
			break;
		case BodyType.head:
			this.playerController.head = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].headPhysicsInfo;
			break;
		case BodyType.trunk:
			this.playerController.trunk = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].trunkPhysicsInfo;
			break;
		case BodyType.front_bigarm:
			this.playerController.frontBigarm = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].bigarmPhysicsInfo;
			break;
		case BodyType.back_bigarm:
			this.playerController.backBigarm = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].bigarmPhysicsInfo;
			break;
		case BodyType.front_forearm:
			this.playerController.frontForearm = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].forearmPhysicsInfo;
			break;
		case BodyType.back_forearm:
			this.playerController.backForearm = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].forearmPhysicsInfo;
			break;
		case BodyType.front_thigh:
			this.playerController.frontThigh = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].thighPhysicsInfo;
			break;
		case BodyType.back_thigh:
			this.playerController.backThigh = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].thighPhysicsInfo;
			break;
		case BodyType.front_shank:
			this.playerController.frontShank = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].shankPhysicsInfo;
			break;
		case BodyType.back_shank:
			this.playerController.backShank = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].shankPhysicsInfo;
			break;
		case BodyType.front_shose:
			this.playerController.frontShose = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].shosePhysicsInfo;
			break;
		case BodyType.back_shose:
			this.playerController.backShose = this;
			bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[(int)this.playerController.skeleton].shosePhysicsInfo;
			break;
		}
		if (physicsMaterial2D != null)
		{
			physicsMaterial2D.friction = bodyComponentPhysicsInfo.friction;
			physicsMaterial2D.bounciness = bodyComponentPhysicsInfo.bounciness;
			this.rgdbody2D = base.gameObject.AddComponent<Rigidbody2D>();
			this.rgdbody2D.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
			// The collider is optional; without a PolygonCollider2D the material is built but
			// never applied.
			PolygonCollider2D polygonCollider = base.gameObject.GetComponent<PolygonCollider2D>();
			if (polygonCollider != null)
			{
				polygonCollider.sharedMaterial = physicsMaterial2D;
			}
			// Parts start kinematic, so they follow the transform and ignore gravity until the
			// controller switches them to dynamic.
			this.rgdbody2D.isKinematic = true;
			this.rgdbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;
			this.rgdbody2D.mass = bodyComponentPhysicsInfo.mass;
			this.rgdbody2D.drag = bodyComponentPhysicsInfo.linearDrag;
			this.rgdbody2D.angularDrag = bodyComponentPhysicsInfo.angularDrag;
			this.rgdbody2D.gravityScale = bodyComponentPhysicsInfo.gravityScale;
		}
	}

	/// <summary>
	/// Adds the HingeJoint2D components owned by this part and links them to child parts through
	/// the controller's slots. Only trunk, thighs, shanks and upper arms own joints; the other part
	/// types add none. The anchors are set only for SkeletonType.BaseSkeleton, and other skeletons
	/// keep the default anchor at the part's pivot.
	/// </summary>
	public void AddJoint()
	{
		JointAngleLimits2D thighLimits = default(JointAngleLimits2D);
		switch (this.bodyType)
		{
		// The trunk owns five hinges: the head, both upper arms and both thighs.
		case BodyType.trunk:
		{
			HingeJoint2D headJoint = base.gameObject.AddComponent<HingeJoint2D>();
			HingeJoint2D frontBigarmJoint = base.gameObject.AddComponent<HingeJoint2D>();
			HingeJoint2D backBigarmJoint = base.gameObject.AddComponent<HingeJoint2D>();
			HingeJoint2D frontThighJoint = base.gameObject.AddComponent<HingeJoint2D>();
			HingeJoint2D backThighJoint = base.gameObject.AddComponent<HingeJoint2D>();
			headJoint.connectedBody = this.playerController.head.Rgdbody2D;
			headJoint.useLimits = true;
			// The head swings at most 40 degrees either way from its rest angle.
			JointAngleLimits2D headLimits = default(JointAngleLimits2D);
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				headJoint.anchor = new Vector2(0f, 1.09f);
			}
			headLimits.min = -40f;
			headLimits.max = 40f;
			headJoint.limits = headLimits;
			// The connected anchor is not recomputed, so the joint keeps whatever connected-anchor
			// value it has instead of snapping to the current pose.
			headJoint.autoConfigureConnectedAnchor = false;
			frontBigarmJoint.connectedBody = this.playerController.frontBigarm.Rgdbody2D;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				frontBigarmJoint.anchor = new Vector2(0f, 0.44f);
			}
			frontBigarmJoint.useLimits = false;
			// Created disabled, so this hinge holds nothing until code holding
			// playerController.frontBigarmJoint enables it; the back arm's hinge starts enabled
			// and has no angle limit.
			frontBigarmJoint.enabled = false;
			frontBigarmJoint.autoConfigureConnectedAnchor = false;
			backBigarmJoint.connectedBody = this.playerController.backBigarm.Rgdbody2D;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				backBigarmJoint.anchor = new Vector2(0f, 0.44f);
			}
			backBigarmJoint.useLimits = false;
			backBigarmJoint.autoConfigureConnectedAnchor = false;
			// Both thighs share one limit of 110 degrees either way.
			thighLimits = default(JointAngleLimits2D);
			thighLimits.min = -110f;
			thighLimits.max = 110f;
			frontThighJoint.connectedBody = this.playerController.frontThigh.Rgdbody2D;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				frontThighJoint.anchor = new Vector2(0f, -1.16f);
			}
			frontThighJoint.useLimits = true;
			frontThighJoint.limits = thighLimits;
			frontThighJoint.autoConfigureConnectedAnchor = false;
			backThighJoint.connectedBody = this.playerController.backThigh.Rgdbody2D;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				backThighJoint.anchor = new Vector2(0f, -1.16f);
			}
			backThighJoint.useLimits = true;
			backThighJoint.limits = thighLimits;
			backThighJoint.autoConfigureConnectedAnchor = false;
			// Stored on the controller so that other code can reach these joints later.
			this.playerController.headJoint = headJoint;
			this.playerController.frontBigarmJoint = frontBigarmJoint;
			this.playerController.backBigarmJoint = backBigarmJoint;
			this.playerController.frontThighJoint = frontThighJoint;
			this.playerController.backThighJoint = backThighJoint;
			break;
		}
		// Knee hinge between the front thigh and the front shank, limited to the range from 0 to
		// -130 degrees.
		case BodyType.front_thigh:
		{
			HingeJoint2D frontShankJoint = base.gameObject.AddComponent<HingeJoint2D>();
			frontShankJoint.connectedBody = this.playerController.frontShank.Rgdbody2D;
			frontShankJoint.useLimits = true;
			JointAngleLimits2D limits = default(JointAngleLimits2D);
			limits.min = 0f;
			limits.max = -130f;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				frontShankJoint.anchor = new Vector2(0f, -0.47f);
			}
			frontShankJoint.limits = limits;
			this.playerController.frontShankJoint = frontShankJoint;
			frontShankJoint.autoConfigureConnectedAnchor = false;
			break;
		}
		// Ankle hinge of 50 degrees either way. Unlike the knee and elbow hinges, it is not stored
		// on the controller.
		case BodyType.front_shank:
		{
			HingeJoint2D frontShoseJoint = base.gameObject.AddComponent<HingeJoint2D>();
			frontShoseJoint.connectedBody = this.playerController.frontShose.Rgdbody2D;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				frontShoseJoint.anchor = new Vector2(0f, -0.54f);
			}
			frontShoseJoint.useLimits = true;
			JointAngleLimits2D limits = default(JointAngleLimits2D);
			limits.min = -50f;
			limits.max = 50f;
			frontShoseJoint.limits = limits;
			frontShoseJoint.autoConfigureConnectedAnchor = false;
			break;
		}
		case BodyType.back_thigh:
		{
			HingeJoint2D backShankJoint = base.gameObject.AddComponent<HingeJoint2D>();
			backShankJoint.connectedBody = this.playerController.backShank.Rgdbody2D;
			backShankJoint.useLimits = true;
			JointAngleLimits2D limits = default(JointAngleLimits2D);
			limits.min = 0f;
			limits.max = -130f;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				backShankJoint.anchor = new Vector2(0f, -0.47f);
			}
			backShankJoint.limits = limits;
			this.playerController.backShankJoint = backShankJoint;
			backShankJoint.autoConfigureConnectedAnchor = false;
			break;
		}
		case BodyType.back_shank:
		{
			HingeJoint2D backShoseJoint = base.gameObject.AddComponent<HingeJoint2D>();
			backShoseJoint.connectedBody = this.playerController.backShose.Rgdbody2D;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				backShoseJoint.anchor = new Vector2(0f, -0.54f);
			}
			backShoseJoint.useLimits = true;
			JointAngleLimits2D limits = default(JointAngleLimits2D);
			limits.min = -50f;
			limits.max = 50f;
			backShoseJoint.limits = limits;
			backShoseJoint.autoConfigureConnectedAnchor = false;
			break;
		}
		// Elbow hinge that allows -5 to 130 degrees; the back upper arm gets the same hinge below.
		case BodyType.front_bigarm:
		{
			HingeJoint2D frontForearmJoint = base.gameObject.AddComponent<HingeJoint2D>();
			frontForearmJoint.connectedBody = this.playerController.frontForearm.Rgdbody2D;
			frontForearmJoint.useLimits = true;
			JointAngleLimits2D limits = default(JointAngleLimits2D);
			limits.min = -5f;
			limits.max = 130f;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				frontForearmJoint.anchor = new Vector2(0f, -0.49f);
			}
			frontForearmJoint.limits = limits;
			frontForearmJoint.autoConfigureConnectedAnchor = false;
			this.playerController.frontForearmJoint = frontForearmJoint;
			break;
		}
		case BodyType.back_bigarm:
		{
			HingeJoint2D backForearmJoint = base.gameObject.AddComponent<HingeJoint2D>();
			backForearmJoint.connectedBody = this.playerController.backForearm.Rgdbody2D;
			backForearmJoint.useLimits = true;
			JointAngleLimits2D limits = default(JointAngleLimits2D);
			limits.min = -5f;
			limits.max = 130f;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				backForearmJoint.anchor = new Vector2(0f, -0.49f);
			}
			backForearmJoint.limits = limits;
			backForearmJoint.autoConfigureConnectedAnchor = false;
			this.playerController.backForearmJoint = backForearmJoint;
			break;
		}
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
	}

	/// <summary>
	/// Only collisions with a Projectile count. Bullets, bottles and knives cost blood and trigger
	/// a reaction; any Projectile still makes the player yell and is handed to Remove.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D collider)
	{
		Projectile projectile = collider.gameObject.GetComponent<Projectile>();
		if (projectile != null)
		{
			ProjectileType projectileType = projectile.projectileType;
			if (projectileType == ProjectileType.Bullet || projectileType == ProjectileType.Bottle || projectileType == ProjectileType.Knife)
			{
				switch (this.bodyType)
				{
				// A hat hit costs blood like a head shot, but only while the hat's Rigidbody2D is
				// still kinematic. It plays no tone and pays no reward.
				case BodyType.hat:
					if (this.rgdbody2D.isKinematic)
					{
						// Damage scales with the projectile and is reduced by Stamina. For
						// example, Damage 20 and Stamina 0.2 give (1 + 2) * 0.8 = 2.4 times
						// HeadShotDamage; a Stamina of 1 would block all damage.
						this.playerController.BloodCount -= (1f + 0.1f * projectile.Damage) * Utility.HeadShotDamage * (1f - this.playerController.Stamina);
						if (this.playerController.allowShoot)
						{
							this.playerController.HeadShot(projectile);
						}
					}
					break;
				case BodyType.head:
				{
					// Range with int bounds excludes its upper bound, so this picks one of the
					// three tones from headshot1 onward. The body-hit tones below pick one of
					// nine.
					AudioManager.Instance.PlayTone(ToneType.headshot1 + UnityEngine.Random.Range(0, 3));
					this.playerController.BloodCount -= (1f + 0.1f * projectile.Damage) * Utility.HeadShotDamage * (1f - this.playerController.Stamina);
					if (this.playerController.allowShoot)
					{
						this.playerController.HeadShot(projectile);
					}
					this.BodyHitInDiffGameMode();
					break;
				}
				case BodyType.trunk:
				{
					AudioManager.Instance.PlayTone(ToneType.bodyhit1 + UnityEngine.Random.Range(0, 9));
					this.playerController.BloodCount -= (1f + 0.1f * projectile.Damage) * Utility.ChestShotDamage * (1f - this.playerController.Stamina);
					if (this.playerController.allowShoot)
					{
						this.playerController.TrunkShot(projectile);
					}
					this.BodyHitInDiffGameMode();
					break;
				}
				// Unlike the head and trunk, leg hits trigger their reaction even when allowShoot
				// is false.
				case BodyType.front_thigh:
				{
					AudioManager.Instance.PlayTone(ToneType.bodyhit1 + UnityEngine.Random.Range(0, 9));
					this.playerController.BloodCount -= (1f + 0.1f * projectile.Damage) * Utility.LimbShotDamage * (1f - this.playerController.Stamina);
					this.playerController.FrontThighShot(projectile);
					this.BodyHitInDiffGameMode();
					break;
				}
				// The shank and the shoe trigger the same shank reaction.
				case BodyType.front_shank:
				case BodyType.front_shose:
				{
					AudioManager.Instance.PlayTone(ToneType.bodyhit1 + UnityEngine.Random.Range(0, 9));
					this.playerController.BloodCount -= (1f + 0.1f * projectile.Damage) * Utility.LimbShotDamage * (1f - this.playerController.Stamina);
					this.playerController.FrontShankShot(projectile);
					this.BodyHitInDiffGameMode();
					break;
				}
				case BodyType.back_thigh:
				{
					AudioManager.Instance.PlayTone(ToneType.bodyhit1 + UnityEngine.Random.Range(0, 9));
					this.playerController.BloodCount -= (1f + 0.1f * projectile.Damage) * Utility.LimbShotDamage * (1f - this.playerController.Stamina);
					this.playerController.BackThighShot(projectile);
					this.BodyHitInDiffGameMode();
					break;
				}
				case BodyType.back_shank:
				case BodyType.back_shose:
				{
					AudioManager.Instance.PlayTone(ToneType.bodyhit1 + UnityEngine.Random.Range(0, 9));
					this.playerController.BloodCount -= (1f + 0.1f * projectile.Damage) * Utility.LimbShotDamage * (1f - this.playerController.Stamina);
					this.playerController.BackShankShot(projectile);
					this.BodyHitInDiffGameMode();
					break;
				}
				}
			}
			// Runs for every Projectile, including types the check above skips.
			this.playerController.ShootYell();
			// The projectile receives this part as its new parent; a Knife, for example, stays
			// stuck in the part that was hit.
			projectile.Remove(base.transform);
		}
	}

	/// <summary>
	/// Applies mode-specific effects of a hit. In the bottle modes, a hit on the opponent is
	/// reported to the fight UI. In the fast and career modes, a hit on the opponent pays coins by
	/// body part; in any other mode nothing happens.
	/// </summary>
	private void BodyHitInDiffGameMode()
	{
		int shotValue = 0;
		GameData gameData = DataCenter.Instance.GameData;
		switch (DataCenter.CurentGameMode)
		{
		case GameMode.ShotThrowBottleMode:
		case GameMode.SwingBottleMode:
			if (this.playerController.PlayerType == PlayerType.Opponent)
			{
				FightSceneUIManager.Instance.BottleAssistantShot();
			}
			break;
		// Only the head shows a tip and counts toward an achievement; the trunk shows a tip only,
		// and the legs pay coins with no tip.
		case GameMode.FastMode:
		case GameMode.CareerMode:
			if (this.playerController.PlayerType == PlayerType.Opponent)
			{
				switch (this.bodyType)
				{
				case BodyType.head:
					shotValue = gameData.valueInfoWrapper.HeadShotValue;
					// DoubleCoin pays twice the configured value; a HeadShotValue of 10, for
					// example, adds 20 coins.
					DataCenter.Instance.CurrentProfile.CoinCount += ((!DataCenter.Instance.DoubleCoin) ? shotValue : (2 * shotValue));
					FightTipsManager.Create(FightTipsType.HeadShot, shotValue);
					DataCenter.Instance.AddAchievement(AchievementType.HeadShot, 1);
					break;
				case BodyType.trunk:
					shotValue = gameData.valueInfoWrapper.ChestShotValue;
					DataCenter.Instance.CurrentProfile.CoinCount += ((!DataCenter.Instance.DoubleCoin) ? shotValue : (2 * shotValue));
					FightTipsManager.Create(FightTipsType.ChestShot, shotValue);
					break;
				case BodyType.front_thigh:
				case BodyType.back_thigh:
				case BodyType.front_shank:
				case BodyType.back_shank:
				case BodyType.front_shose:
				case BodyType.back_shose:
					shotValue = gameData.valueInfoWrapper.LimbShotValue;
					DataCenter.Instance.CurrentProfile.CoinCount += ((!DataCenter.Instance.DoubleCoin) ? shotValue : (2 * shotValue));
					break;
				}
			}
			break;
		}
	}
}
