/*
 * Pooled projectile. BulletManager creates and Inits each bullet once, then calls Fire on every
 * reuse. The bullet returns itself to the shared queue when its lifetime runs out or when it
 * touches the bullet-receiver layer. Mass, sprite and trail settings are copied from BulletInfo in
 * Init, so a reused bullet keeps them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bullet : Projectile
{
	private Queue<Bullet> bulletQueue;
	private Transform parent;
	private BulletInfo bulletInfo;
	private float hitGroundY;

	public void Init(Queue<Bullet> bQueue, Transform pParent, BulletInfo pBulletInfo, float pDamage)
	{
		this.bulletQueue = bQueue;
		this.parent = pParent;
		this.bulletInfo = pBulletInfo;
		this.rigidBody2D = this.GetComponent<Rigidbody2D>();
		this.rigidBody2D.mass = bulletInfo.mass;

		this.GetComponent<SpriteRenderer>().sprite = bulletInfo.bulletSprite;

		GameObject particle = GameObject.Instantiate(bulletInfo.trailParticle) as GameObject;

		particle.transform.SetParent(this.transform, false);
		particle.transform.localPosition = Vector3.zero;
		particle.transform.localScale = Vector3.one;

		TrailRenderer trail = particle.GetComponent<TrailRenderer>();
		// Trail time and widths are set per bullet type; any other type keeps the trail prefab's
		// own values.
		switch (pBulletInfo.bulletType)
		{
			case BulletType.BulletPistol:
				trail.time = 0.05f;
				trail.startWidth = 0.1f;
				trail.endWidth = 0.2f;
				break;
			case BulletType.BulletArlmg:
			case BulletType.BulletSMG:
				trail.time = 0.1f;
				trail.startWidth = 0.15f;
				trail.endWidth = 0.25f;
				break;
			case BulletType.BulletSniper:
				trail.time = 0.3f;
				trail.startWidth = 0.2f;
				trail.endWidth = 0.3f;
				break;
			case BulletType.BulletShotgun:
				trail.time = 0.05f;
				trail.startWidth = 0.1f;
				trail.endWidth = 0.2f;
				break;
			default:
				break;
		}
		this.damage = pDamage;

		hitGroundY = Utility.bulletRecieverOnGroundY;
	}

	public void Fire(Vector3 vBase)
	{
		this.rigidBody2D.velocity = vBase * bulletInfo.velocityFactor;
		// A new lifetime countdown starts on each Fire. If Remove runs first, deactivating the
		// object stops this coroutine, because Unity halts coroutines on inactive objects.
		StartCoroutine(CoroutineRemove());

		this.velocityBase = vBase;
	}

	public IEnumerator CoroutineRemove()
	{
		yield return new WaitForSeconds(bulletInfo.lifeTime);

		this.rigidBody2D.velocity = Vector3.zero;
		this.transform.SetParent(parent);
		this.gameObject.SetActive(false);
		this.transform.localPosition = Vector3.zero;
		this.transform.localRotation = Quaternion.identity;

		this.bulletQueue.Enqueue(this);

		yield return 0;
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		int triggerLayerId = collider.gameObject.layer;
		if (triggerLayerId == Utility.LayerId_BulletReciever)
		{
			// The hole uses the bullet's x and z but the fixed ground height read in Init, so it
			// always sits on the ground line.
			Vector3 localPositionToSpawn = new Vector3(this.transform.position.x, hitGroundY, this.transform.position.z);
			EffectManager.Instance.PlayEffect(EffectManager.EffectType.BulletHole, localPositionToSpawn, Quaternion.Euler(new Vector3(-90, 0, 0)));
			AudioManager.Instance.PlayRandomTone(ToneType.ricochet1, 3);
			Remove();
		}
	}

	private void OnCollisionEnter2D(Collision2D collider)
	{
		Projectile projectile = collider.gameObject.GetComponent<Projectile>();
		if (projectile != null)
		{
			if (projectile.projectileType == ProjectileType.Bullet) { return; }
		}
		else { return; }
	}

	public override void Remove(Transform p = null)
	{
		this.rigidBody2D.velocity = Vector3.zero;
		// Reparenting to the pool owner comes before the resets, so the zeroed local position and
		// rotation are relative to the pool owner. The bullet then waits, inactive, until
		// GetBullet dequeues it.
		this.transform.SetParent(parent);
		this.gameObject.SetActive(false);
		this.transform.localPosition = Vector3.zero;
		this.transform.localRotation = Quaternion.identity;

		this.bulletQueue.Enqueue(this);
	}
}
