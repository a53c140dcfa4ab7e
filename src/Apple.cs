/*
 * A target that reacts once, either to a bullet hit or to landing on the ground, and reports which
 * through its two callbacks; every projectile that touches it is removed.
 */
using System;
using UnityEngine;

public class Apple : Projectile
{
	public Action hitCallback;

	public Action fallOnGroundCallback;

	private bool deActive;

	private void Start()
	{
		this.rigidBody2D = base.GetComponent<Rigidbody2D>();
	}

	private void OnCollisionEnter2D(Collision2D collider)
	{
		int layer = collider.gameObject.layer;
		Projectile projectile = collider.gameObject.GetComponent<Projectile>();
		if (projectile != null)
		{
			if (projectile.projectileType == ProjectileType.Bullet && !this.deActive)
			{
				EffectManager.Instance.PlayEffect(EffectManager.EffectType.AppleShoot, base.transform.position, Quaternion.identity, null, false);
				this.deActive = true;
				if (this.hitCallback != null)
				{
					this.hitCallback();
				}
				Destroy(base.gameObject);
			}
			// Runs for any projectile contact, even after the apple has already reacted.
			projectile.Remove(null);
		}
		// Whichever branch runs first sets deActive, so at most one callback fires; Destroy above
		// does not take effect at once, hence this guard.
		if (layer == Utility.GroundLayerId && !this.deActive)
		{
			this.deActive = true;
			if (this.fallOnGroundCallback != null)
			{
				this.fallOnGroundCallback();
			}
		}
	}
}
