/*
 * Plays a random blood-drop tone whenever this object's particles collide, using the head set of
 * tones when isHead is on.
 */
using UnityEngine;

public class BloodParticleManager : MonoBehaviour {
	ParticleSystem part;
	ParticleCollisionEvent[] collisionEvents;
	public bool isHead;
	// Use this for initialization
	void Start () {
		part = GetComponent<ParticleSystem>();
		collisionEvents = new ParticleCollisionEvent[200];
	}

	/// <summary>
	/// Runs once for every collision message, so a burst of colliding particles plays one tone each
	/// time.
	/// </summary>
	void OnParticleCollision(GameObject other){
		if (isHead) {
			AudioManager.Instance.PlayRandomTone (ToneType.blooddrophead1,5);
		} else {
			AudioManager.Instance.PlayRandomTone (ToneType.blooddrop1,3);
		}
	}
}
