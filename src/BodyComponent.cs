using UnityEngine;

public class BodyComponent : MonoBehaviour
{
	private int woundLevel = 0;

	public BodyType bodyType;

	private Rigidbody2D rgdbody2D;

	private SpriteRenderer spriteRenderer;

	private PlayerController playerController;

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

	public void SetPlayerController(PlayerController pController)
	{
		this.playerController = pController;
	}

	private void Start()
	{
		this.startPosition = base.transform.localPosition;
		this.startRotation = base.transform.localRotation;
		this.startScale = base.transform.localScale;
	}

	public void BackToStartStatus()
	{
		base.transform.localPosition = this.startPosition;
		base.transform.localRotation = this.startRotation;
		base.transform.localScale = this.startScale;
	}

	public void AddSpriteAndPhysics()
	{
		GameData gameData = DataCenter.Instance.GameData;
		this.spriteRenderer = base.GetComponent<SpriteRenderer>();
		PhysicsMaterial2D physicsMaterial2D = new PhysicsMaterial2D();
		BodyComponentPhysicsInfo bodyComponentPhysicsInfo = gameData.skeletonPhysicsInfoArray[0].trunkPhysicsInfo;
		BodyType bodyType = this.bodyType;
		switch (bodyType)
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
			PolygonCollider2D component = base.gameObject.GetComponent<PolygonCollider2D>();
			if (component != null)
			{
				component.sharedMaterial = physicsMaterial2D;
			}
			this.rgdbody2D.isKinematic = true;
			this.rgdbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;
			this.rgdbody2D.mass = bodyComponentPhysicsInfo.mass;
			this.rgdbody2D.drag = bodyComponentPhysicsInfo.linearDrag;
			this.rgdbody2D.angularDrag = bodyComponentPhysicsInfo.angularDrag;
			this.rgdbody2D.gravityScale = bodyComponentPhysicsInfo.gravityScale;
		}
	}

	public void AddJoint()
	{
		JointAngleLimits2D jointAngleLimits2D = default(JointAngleLimits2D);
		BodyType bodyType = this.bodyType;
		switch (bodyType)
		{
		case BodyType.trunk:
		{
			HingeJoint2D hingeJoint2D = base.gameObject.AddComponent<HingeJoint2D>();
			HingeJoint2D hingeJoint2D2 = base.gameObject.AddComponent<HingeJoint2D>();
			HingeJoint2D hingeJoint2D3 = base.gameObject.AddComponent<HingeJoint2D>();
			HingeJoint2D hingeJoint2D4 = base.gameObject.AddComponent<HingeJoint2D>();
			HingeJoint2D hingeJoint2D5 = base.gameObject.AddComponent<HingeJoint2D>();
			hingeJoint2D.connectedBody = this.playerController.head.Rgdbody2D;
			hingeJoint2D.useLimits = true;
			JointAngleLimits2D limits = default(JointAngleLimits2D);
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				hingeJoint2D.anchor = new Vector2(0f, 1.09f);
			}
			limits.min = -40f;
			limits.max = 40f;
			hingeJoint2D.limits = limits;
			hingeJoint2D.autoConfigureConnectedAnchor = false;
			hingeJoint2D2.connectedBody = this.playerController.frontBigarm.Rgdbody2D;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				hingeJoint2D2.anchor = new Vector2(0f, 0.44f);
			}
			hingeJoint2D2.useLimits = false;
			hingeJoint2D2.enabled = false;
			hingeJoint2D2.autoConfigureConnectedAnchor = false;
			hingeJoint2D3.connectedBody = this.playerController.backBigarm.Rgdbody2D;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				hingeJoint2D3.anchor = new Vector2(0f, 0.44f);
			}
			hingeJoint2D3.useLimits = false;
			hingeJoint2D3.autoConfigureConnectedAnchor = false;
			jointAngleLimits2D = default(JointAngleLimits2D);
			jointAngleLimits2D.min = -110f;
			jointAngleLimits2D.max = 110f;
			hingeJoint2D4.connectedBody = this.playerController.frontThigh.Rgdbody2D;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				hingeJoint2D4.anchor = new Vector2(0f, -1.16f);
			}
			hingeJoint2D4.useLimits = true;
			hingeJoint2D4.limits = jointAngleLimits2D;
			hingeJoint2D4.autoConfigureConnectedAnchor = false;
			hingeJoint2D5.connectedBody = this.playerController.backThigh.Rgdbody2D;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				hingeJoint2D5.anchor = new Vector2(0f, -1.16f);
			}
			hingeJoint2D5.useLimits = true;
			hingeJoint2D5.limits = jointAngleLimits2D;
			hingeJoint2D5.autoConfigureConnectedAnchor = false;
			this.playerController.headJoint = hingeJoint2D;
			this.playerController.frontBigarmJoint = hingeJoint2D2;
			this.playerController.backBigarmJoint = hingeJoint2D3;
			this.playerController.frontThighJoint = hingeJoint2D4;
			this.playerController.backThighJoint = hingeJoint2D5;
			break;
		}
		case BodyType.front_thigh:
		{
			HingeJoint2D hingeJoint2D6 = base.gameObject.AddComponent<HingeJoint2D>();
			hingeJoint2D6.connectedBody = this.playerController.frontShank.Rgdbody2D;
			hingeJoint2D6.useLimits = true;
			JointAngleLimits2D limits2 = default(JointAngleLimits2D);
			limits2.min = 0f;
			limits2.max = -130f;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				hingeJoint2D6.anchor = new Vector2(0f, -0.47f);
			}
			hingeJoint2D6.limits = limits2;
			this.playerController.frontShankJoint = hingeJoint2D6;
			hingeJoint2D6.autoConfigureConnectedAnchor = false;
			break;
		}
		case BodyType.front_shank:
		{
			HingeJoint2D hingeJoint2D7 = base.gameObject.AddComponent<HingeJoint2D>();
			hingeJoint2D7.connectedBody = this.playerController.frontShose.Rgdbody2D;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				hingeJoint2D7.anchor = new Vector2(0f, -0.54f);
			}
			hingeJoint2D7.useLimits = true;
			JointAngleLimits2D limits3 = default(JointAngleLimits2D);
			limits3.min = -50f;
			limits3.max = 50f;
			hingeJoint2D7.limits = limits3;
			hingeJoint2D7.autoConfigureConnectedAnchor = false;
			break;
		}
		case BodyType.back_thigh:
		{
			HingeJoint2D hingeJoint2D8 = base.gameObject.AddComponent<HingeJoint2D>();
			hingeJoint2D8.connectedBody = this.playerController.backShank.Rgdbody2D;
			hingeJoint2D8.useLimits = true;
			JointAngleLimits2D limits4 = default(JointAngleLimits2D);
			limits4.min = 0f;
			limits4.max = -130f;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				hingeJoint2D8.anchor = new Vector2(0f, -0.47f);
			}
			hingeJoint2D8.limits = limits4;
			this.playerController.backShankJoint = hingeJoint2D8;
			hingeJoint2D8.autoConfigureConnectedAnchor = false;
			break;
		}
		case BodyType.back_shank:
		{
			HingeJoint2D hingeJoint2D9 = base.gameObject.AddComponent<HingeJoint2D>();
			hingeJoint2D9.connectedBody = this.playerController.backShose.Rgdbody2D;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				hingeJoint2D9.anchor = new Vector2(0f, -0.54f);
			}
			hingeJoint2D9.useLimits = true;
			JointAngleLimits2D limits5 = default(JointAngleLimits2D);
			limits5.min = -50f;
			limits5.max = 50f;
			hingeJoint2D9.limits = limits5;
			hingeJoint2D9.autoConfigureConnectedAnchor = false;
			break;
		}
		case BodyType.front_bigarm:
		{
			HingeJoint2D hingeJoint2D10 = base.gameObject.AddComponent<HingeJoint2D>();
			hingeJoint2D10.connectedBody = this.playerController.frontForearm.Rgdbody2D;
			hingeJoint2D10.useLimits = true;
			JointAngleLimits2D limits6 = default(JointAngleLimits2D);
			limits6.min = -5f;
			limits6.max = 130f;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				hingeJoint2D10.anchor = new Vector2(0f, -0.49f);
			}
			hingeJoint2D10.limits = limits6;
			hingeJoint2D10.autoConfigureConnectedAnchor = false;
			this.playerController.frontForearmJoint = hingeJoint2D10;
			break;
		}
		case BodyType.back_bigarm:
		{
			HingeJoint2D hingeJoint2D11 = base.gameObject.AddComponent<HingeJoint2D>();
			hingeJoint2D11.connectedBody = this.playerController.backForearm.Rgdbody2D;
			hingeJoint2D11.useLimits = true;
			JointAngleLimits2D limits7 = default(JointAngleLimits2D);
			limits7.min = -5f;
			limits7.max = 130f;
			if (this.playerController.skeleton == SkeletonType.BaseSkeleton)
			{
				hingeJoint2D11.anchor = new Vector2(0f, -0.49f);
			}
			hingeJoint2D11.limits = limits7;
			hingeJoint2D11.autoConfigureConnectedAnchor = false;
			this.playerController.backForearmJoint = hingeJoint2D11;
			break;
		}
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		int layer = collider.gameObject.layer;
	}

	private void OnCollisionEnter2D(Collision2D collider)
	{
		int layer = collider.gameObject.layer;
		Projectile component = collider.gameObject.GetComponent<Projectile>();
		if (component != null)
		{
			ProjectileType projectileType = component.projectileType;
			if (projectileType == ProjectileType.Bullet || projectileType == ProjectileType.Bottle || projectileType == ProjectileType.Knife)
			{
				Projectile damageProjectile = component;
				BodyType bodyType = this.bodyType;
				switch (bodyType)
				{
				case BodyType.hat:
					if (this.rgdbody2D.isKinematic)
					{
						PlayerController playerController = this.playerController;
						playerController.BloodCount -= (1f + 0.1f * component.Damage) * Utility.HeadShotDamage * (1f - this.playerController.Stamina);
						if (this.playerController.allowShoot)
						{
							this.playerController.HeadShot(damageProjectile);
						}
					}
					break;
				case BodyType.head:
				{
					AudioManager.Instance.PlayTone((ToneType)(133 + UnityEngine.Random.Range(0, 3)));
					PlayerController playerController2 = this.playerController;
					playerController2.BloodCount -= (1f + 0.1f * component.Damage) * Utility.HeadShotDamage * (1f - this.playerController.Stamina);
					if (this.playerController.allowShoot)
					{
						this.playerController.HeadShot(damageProjectile);
					}
					this.BodyHitInDiffGameMode();
					break;
				}
				case BodyType.trunk:
				{
					AudioManager.Instance.PlayTone((ToneType)(70 + UnityEngine.Random.Range(0, 9)));
					PlayerController playerController3 = this.playerController;
					playerController3.BloodCount -= (1f + 0.1f * component.Damage) * Utility.ChestShotDamage * (1f - this.playerController.Stamina);
					if (this.playerController.allowShoot)
					{
						this.playerController.TrunkShot(damageProjectile);
					}
					this.BodyHitInDiffGameMode();
					break;
				}
				case BodyType.front_thigh:
				{
					AudioManager.Instance.PlayTone((ToneType)(70 + UnityEngine.Random.Range(0, 9)));
					PlayerController playerController4 = this.playerController;
					playerController4.BloodCount -= (1f + 0.1f * component.Damage) * Utility.LimbShotDamage * (1f - this.playerController.Stamina);
					this.playerController.FrontThighShot(damageProjectile);
					this.BodyHitInDiffGameMode();
					break;
				}
				case BodyType.front_shank:
				case BodyType.front_shose:
				{
					AudioManager.Instance.PlayTone((ToneType)(70 + UnityEngine.Random.Range(0, 9)));
					PlayerController playerController7 = this.playerController;
					playerController7.BloodCount -= (1f + 0.1f * component.Damage) * Utility.LimbShotDamage * (1f - this.playerController.Stamina);
					this.playerController.FrontShankShot(damageProjectile);
					this.BodyHitInDiffGameMode();
					break;
				}
				case BodyType.back_thigh:
				{
					AudioManager.Instance.PlayTone((ToneType)(70 + UnityEngine.Random.Range(0, 9)));
					PlayerController playerController5 = this.playerController;
					playerController5.BloodCount -= (1f + 0.1f * component.Damage) * Utility.LimbShotDamage * (1f - this.playerController.Stamina);
					this.playerController.BackThighShot(damageProjectile);
					this.BodyHitInDiffGameMode();
					break;
				}
				case BodyType.back_shank:
				case BodyType.back_shose:
				{
					AudioManager.Instance.PlayTone((ToneType)(70 + UnityEngine.Random.Range(0, 9)));
					PlayerController playerController6 = this.playerController;
					playerController6.BloodCount -= (1f + 0.1f * component.Damage) * Utility.LimbShotDamage * (1f - this.playerController.Stamina);
					this.playerController.BackShankShot(damageProjectile);
					this.BodyHitInDiffGameMode();
					break;
				}
				}
			}
			this.playerController.ShootYell();
			component.Remove(base.transform);
		}
	}

	private void BodyHitInDiffGameMode()
	{
		int num = 0;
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
		case GameMode.FastMode:
		case GameMode.CareerMode:
			if (this.playerController.PlayerType == PlayerType.Opponent)
			{
				BodyType bodyType = this.bodyType;
				switch (bodyType)
				{
				case BodyType.head:
					num = gameData.valueInfoWrapper.HeadShotValue;
					DataCenter.Instance.CurrentProfile.CoinCount += ((!DataCenter.Instance.DoubleCoin) ? num : (2 * num));
					FightTipsManager.Create(FightTipsType.HeadShot, num);
					DataCenter.Instance.AddAchievement(AchievementType.HeadShot, 1);
					break;
				case BodyType.trunk:
					num = gameData.valueInfoWrapper.ChestShotValue;
					DataCenter.Instance.CurrentProfile.CoinCount += ((!DataCenter.Instance.DoubleCoin) ? num : (2 * num));
					FightTipsManager.Create(FightTipsType.ChestShot, num);
					break;
				case BodyType.front_thigh:
				case BodyType.back_thigh:
				case BodyType.front_shank:
				case BodyType.back_shank:
				case BodyType.front_shose:
				case BodyType.back_shose:
					num = gameData.valueInfoWrapper.LimbShotValue;
					DataCenter.Instance.CurrentProfile.CoinCount += ((!DataCenter.Instance.DoubleCoin) ? num : (2 * num));
					break;
				}
			}
			break;
		}
	}
}
