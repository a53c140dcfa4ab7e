/*
 * When a projectile hits a target, the target handles bullets only: it hides its parent, reports
 * its type through shootCallback, counts a bird-shot achievement and plays an effect. Coin and
 * Time targets get the bottle effect and sound, and every other type gets the bird effect. Any
 * projectile, bullet or not, is removed.
 */
using UnityEngine;
using System;

public class FlyingObject : MonoBehaviour
{
	public FlyingObjectType type;
	[HideInInspector]
	public Action<FlyingObjectType> shootCallback;

	private void OnCollisionEnter2D(Collision2D collider)
	{
		Projectile projectile = collider.gameObject.GetComponent<Projectile>();

		if (projectile != null)
		{
			if (projectile.projectileType == ProjectileType.Bullet)
			{
				this.gameObject.transform.parent.gameObject.SetActive(false);

				shootCallback.Invoke(type);

				DataCenter.Instance.AddAchievement(AchievementType.BirdShot, 1);

				if (type != FlyingObjectType.Coin && type != FlyingObjectType.Time)
				{
					EffectManager.Instance.PlayEffect(EffectManager.EffectType.BirdShoot, this.transform.position, Quaternion.identity);					
				}
				else
				{					
					EffectManager.Instance.PlayEffect(EffectManager.EffectType.BottleBroken, this.transform.position, Quaternion.identity);					
					AudioManager.Instance.PlayRandomTone(ToneType.birdfall1, 2);
				}
			}
			projectile.Remove();
		}
	}
}
