/*
 * Breaks an object into flying physics pieces: each entry in splaterObjectArray becomes a new
 * sprite GameObject with its own Rigidbody2D, a fresh PhysicsMaterial2D and an optional collider,
 * placed at splaterRoot and launched with a random upward force. Every entry in objectHideArray is
 * then destroyed. OrganSplater follows the same path with a narrower, stronger launch and attaches
 * a coloured blood-trail effect to each piece. The spawned pieces are not tracked or removed by
 * this class.
 */
using UnityEngine;

[System.Serializable]
public class ExtraSplaterObject
{
	public SplaterObject[] splaterObjectArray;
	public GameObject[] objectHideArray;
	public void Splater(Transform splaterRoot)
	{
		for (int i=0 ; i < splaterObjectArray.Length; ++i)
		{
			
			// Each entry gets its own GameObject, so a null entry throws here before any later
			// piece is spawned.
			GameObject g = new GameObject();
			g.layer = Utility.LayerId_SplaterStuff;
			SpriteRenderer s = g.AddComponent<SpriteRenderer>();
			s.sprite = splaterObjectArray[i].sprite;
			Rigidbody2D rigidbody = g.AddComponent<Rigidbody2D>();
			rigidbody.mass = splaterObjectArray[i].mass;
			
			// A new material is built per piece even when noCollider is set, in which case it is
			// never assigned.
			PhysicsMaterial2D physicsMaterial = new PhysicsMaterial2D();
			physicsMaterial.bounciness = splaterObjectArray[i].bounciness;
			physicsMaterial.friction = splaterObjectArray[i].friction;
			if (!splaterObjectArray[i].noCollider)
			{
				if (splaterObjectArray[i].isCircalCollider)
				{
					CircleCollider2D c = g.AddComponent<CircleCollider2D>();
					c.sharedMaterial = physicsMaterial;
				}
				else
				{
					PolygonCollider2D p = g.AddComponent<PolygonCollider2D>();
					p.sharedMaterial = physicsMaterial;
				}
			}

			g.transform.position = splaterRoot.position;
			// With speedFractor 100, the sideways force falls between -100 and 100 and the upward
			// force between 100 and 200.
			Vector3 dir = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(1.0f, 2.0f), 0);
			rigidbody.AddForce(dir * splaterObjectArray[i].speedFractor);
			// Applied at the world origin rather than at the piece, so besides a (1,1) push scaled
			// by speedFractor it adds spin that depends on how far the piece is from the origin.
			rigidbody.AddForceAtPosition(Vector2.one * splaterObjectArray[i].speedFractor, Vector3.zero);
		}
		for (int i = 0; i < objectHideArray.Length; ++i)
		{
			// Runs after spawning, so the spawn position is read first. Destroy takes effect at
			// the end of the frame.
			GameObject.Destroy(objectHideArray[i]);
		}
	}

	public void OrganSplater(Transform splaterRoot, Color color)
	{
		for (int i=0 ; i < splaterObjectArray.Length; ++i)
		{
			GameObject g = new GameObject();
			g.layer = Utility.LayerId_SplaterStuff;
			SpriteRenderer s = g.AddComponent<SpriteRenderer>();
			s.sprite = splaterObjectArray[i].sprite;
			Rigidbody2D rigidbody = g.AddComponent<Rigidbody2D>();
			rigidbody.mass = splaterObjectArray[i].mass;
			
			PhysicsMaterial2D physicsMaterial = new PhysicsMaterial2D();
			physicsMaterial.bounciness = splaterObjectArray[i].bounciness;
			physicsMaterial.friction = splaterObjectArray[i].friction;
			if (!splaterObjectArray[i].noCollider)
			{
				if (splaterObjectArray[i].isCircalCollider)
				{
					CircleCollider2D c = g.AddComponent<CircleCollider2D>();
					c.sharedMaterial = physicsMaterial;
				}
				else
				{
					PolygonCollider2D p = g.AddComponent<PolygonCollider2D>();
					p.sharedMaterial = physicsMaterial;
				}
			}

			g.transform.position = splaterRoot.position;
			// With speedFractor 100, the sideways force is at most ±50 and the upward force lies
			// between 200 and 400.
			Vector3 dir = new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(2.0f, 4.0f), 0);
			rigidbody.AddForce(dir * splaterObjectArray[i].speedFractor);
			rigidbody.AddForceAtPosition(Vector2.one * splaterObjectArray[i].speedFractor * 0.3f, Vector3.zero);
			// The effect is coloured with the given colour and is passed the piece's transform.
			EffectManager.Instance.PlayBloodEffect(EffectManager.EffectType.BloodTrails1, 
			                       g.transform.position, Quaternion.identity, color, g.transform, false, false);
		}
		
		for (int i = 0; i < objectHideArray.Length; ++i)
		{
			GameObject.Destroy(objectHideArray[i]);
		}
	}
}
