/*
 * Keeps a queue-based bullet pool per manager, and Init must run before GetBullet. GetBullet
 * reuses a queued bullet or creates and Inits a new one on the player or enemy bullet layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BulletManager : MonoBehaviour
{
	private Bullet bulletPrefab;
	private Queue<Bullet> bulletQueue = new Queue<Bullet>();
	private PlayerType playerType;
	private BulletInfo bulletInfo;
	private float damage;

	public void Init(PlayerType pType, GunType gType, BulletType pBulletType, float pDamage)
	{
		this.playerType = pType;
		// The enum value indexes bulletInfoArray, so the array must follow BulletType's order.
		this.bulletInfo = DataCenter.Instance.GameData.bulletInfoArray[(int)pBulletType];
		this.damage = pDamage;

		this.bulletPrefab = DataCenter.Instance.GameData.bulletPrefab;
	}

	public Bullet GetBullet()
	{
		Bullet bullet;

		if (this.bulletQueue.Count > 0)
		{
			bullet = this.bulletQueue.Dequeue();
		}
		else
		{
			bullet = GameObject.Instantiate(this.bulletPrefab) as Bullet;
			bullet.Init(this.bulletQueue, this.transform, bulletInfo, this.damage);
			if (this.playerType == PlayerType.Player)
			{
				this.SetLayerId(bullet.transform, LayerMask.NameToLayer("bullet_player"));
			}
			else
			{
				this.SetLayerId(bullet.transform, LayerMask.NameToLayer("bullet_enemy"));
			}
		}

		bullet.gameObject.SetActive(true);

		return bullet;
	}

	public void SetLayerId(Transform tf, int layerId)
	{
		// Only objects still on the default layer are changed, so children with their own layer
		// keep it. The walk covers every descendant.
		if (tf.gameObject.layer == Utility.LayerId_Default)
		{
			tf.gameObject.layer = layerId;
		}

		foreach (Transform child in tf)
		{
			SetLayerId(child, layerId);
		}
	}
}
