/*
 * Models a bottle that a character carries and that can be shot or dropped. It starts kinematic
 * each time it is enabled and stays upright in the swing mode while it is carried. A bullet hit or
 * a hit on the ground hides it, detaches it and shows a break effect; only a bullet hit fires
 * brokenCallback and counts toward an achievement.
 */
using System;
using UnityEngine;

public class BottleOnBody : Projectile
{
	public Action brokenCallback;

	/// <summary>
	/// Mirrors whether the bottle is still carried; OnEnable sets it and FallOnGround clears it,
	/// but a bullet hit leaves it unchanged.
	/// </summary>
	public bool isKinematic;

	private void Start()
	{
		this.rigidBody2D = base.GetComponent<Rigidbody2D>();
		if (DataCenter.CurentGameMode == GameMode.ShotThrowBottleMode)
		{
			base.transform.Find("Trail").gameObject.SetActive(true);
		}
		else
		{
			base.transform.Find("Trail").gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		switch (DataCenter.CurentGameMode)
		{
		case GameMode.ShotThrowBottleMode:
			break;
		// Keeping rotation and scale fixed each frame holds the bottle upright and unscaled under
		// a parent that turns.
		case GameMode.SwingBottleMode:
			if (this.isKinematic)
			{
				base.transform.rotation = Quaternion.identity;
				base.transform.localScale = Vector3.one;
			}
			break;
		default:
			break;
		}
	}

	private void OnCollisionEnter2D(Collision2D collider)
	{
		int layer = collider.gameObject.layer;
		Projectile projectile = collider.gameObject.GetComponent<Projectile>();
		if (projectile != null)
		{
			// Only bullets break the bottle, but any Projectile that hits it is removed.
			if (projectile.projectileType == ProjectileType.Bullet)
			{
				EffectManager.Instance.PlayEffect(EffectManager.EffectType.BottleBroken, base.transform.position, Quaternion.identity, null, false);
				base.gameObject.SetActive(false);
				base.transform.SetParent(null);
				this.rigidBody2D.isKinematic = false;
				if (this.brokenCallback != null)
				{
					this.brokenCallback();
				}
				DataCenter.Instance.AddAchievement(AchievementType.BottleShot, 1);
			}
			projectile.Remove(null);
			AudioManager.Instance.PlayRandomTone(ToneType.bottleshot1, 4);
		}
		if (layer == Utility.GroundLayerId)
		{
			EffectManager.Instance.PlayEffect(EffectManager.EffectType.BottleBroken, base.transform.position, Quaternion.identity, null, false);
			base.gameObject.SetActive(false);
			base.transform.SetParent(null);
			this.rigidBody2D.isKinematic = false;
			AudioManager.Instance.PlayRandomTone(ToneType.bottleshot1, 4);
		}
	}

	/// <summary>
	/// On the first enable, Start has not yet looked up the Rigidbody2D, so only the flag is set
	/// then.
	/// </summary>
	private void OnEnable()
	{
		this.isKinematic = true;
		if (this.rigidBody2D != null)
		{
			this.rigidBody2D.isKinematic = true;
		}
	}

	public void FallOnGround()
	{
		this.isKinematic = false;
		this.rigidBody2D.isKinematic = false;
		base.transform.SetParent(null);
	}

	/// <summary>
	/// Unlike a hit, removal destroys the bottle object outright.
	/// </summary>
	public override void Remove(Transform parent = null)
	{
		EffectManager.Instance.PlayEffect(EffectManager.EffectType.BottleBroken, base.transform.position, Quaternion.identity, null, false);
		Destroy(base.gameObject);
	}
}
