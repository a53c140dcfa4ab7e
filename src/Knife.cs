/*
 * Drives a thrown knife. A bullet hit stops it and fires hitCallback at most once. On the ground,
 * it turns into a random broken sprite at a fixed height and loses its physics. Remove sticks it
 * into a given parent.
 */
using System;
using UnityEngine;

public class Knife : Projectile
{
	public Action hitCallback;

	public GameObject trailObject;

	private SpriteRenderer spriteRenderer;

	private PolygonCollider2D pCollider;

	/// <summary>
	/// Set after the first callback, so later bullet hits do not fire hitCallback again.
	/// </summary>
	private bool deActive;

	/// <summary>
	/// Ground heights matched by index to the broken sprites; brokenIndex reads both arrays, so the
	/// sprite array must not hold more than three entries.
	/// </summary>
	private static float[] positionYArray = new float[]
	{
		-2.42f,
		-2.24f,
		-2f
	};

	public SpriteRenderer SpriteRenderer
	{
		get
		{
			return this.spriteRenderer;
		}
	}

	private void Start()
	{
		this.rigidBody2D = base.GetComponent<Rigidbody2D>();
		this.spriteRenderer = base.GetComponent<SpriteRenderer>();
		this.pCollider = base.GetComponent<PolygonCollider2D>();
		AudioManager.Instance.PlayRandomTone(ToneType.knifethrow1, 4);
	}

	private void OnCollisionEnter2D(Collision2D collider)
	{
		int layer = collider.gameObject.layer;
		Projectile projectile = collider.gameObject.GetComponent<Projectile>();
		if (projectile != null)
		{
			if (projectile.projectileType == ProjectileType.Bullet)
			{
				EffectManager.Instance.PlayEffect(EffectManager.EffectType.KnifeShoot, base.transform.position, Quaternion.identity, null, false);
				this.rigidBody2D.velocity = Vector2.zero;
				if (this.hitCallback != null && !this.deActive)
				{
					this.hitCallback();
					this.deActive = true;
				}
				DataCenter.Instance.AddAchievement(AchievementType.KnifeShot, 1);
			}
			projectile.Remove(null);
			AudioManager.Instance.PlayRandomTone(ToneType.knifehit1, 3);
		}
		// Destroying the Rigidbody2D and the collider leaves the broken knife lying in place
		// without further collisions.
		if (layer == Utility.GroundLayerId)
		{
			int brokenSpriteCount = DataCenter.Instance.GameData.knifeBrokenSpriteArray.Length;
			int brokenIndex = UnityEngine.Random.Range(0, brokenSpriteCount);
			Sprite sprite = DataCenter.Instance.GameData.knifeBrokenSpriteArray[brokenIndex];
			this.spriteRenderer.sprite = sprite;
			Destroy(this.rigidBody2D);
			Destroy(this.pCollider);
			base.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
			base.transform.position = new Vector3(base.transform.position.x, Knife.positionYArray[brokenIndex], 0f);
		}
	}

	/// <summary>
	/// Removes the knife's physics and reparents it. With a parent, its up axis turns toward the
	/// parent's position and its local position becomes half its world offset from the parent. With
	/// null, it only detaches.
	/// </summary>
	public override void Remove(Transform parent = null)
	{
		Destroy(this.pCollider);
		Destroy(this.rigidBody2D);
		base.transform.SetParent(parent);
		if (parent != null)
		{
			base.transform.rotation = Quaternion.FromToRotation(Vector3.up, parent.position - base.transform.position);
			base.transform.localPosition = (base.transform.position - parent.position) * 0.5f;
		}
		base.transform.localScale = Vector3.one;
		this.trailObject.SetActive(false);
	}
}
