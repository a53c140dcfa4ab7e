/*
 * Pools particle effects by type. Each EffectType owns a queue of idle ParticleWrapper copies.
 * PlayEffect and PlayBloodEffect take one from the queue, or build a new one when the queue is
 * empty, and play it. After its duration, the wrapper's own End puts it back into that same queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
/// <summary>
/// Inspector entry for one effect: the prefab to copy and how many seconds a copy plays before it
/// returns to the pool.
/// </summary>
[System.Serializable]
public class ParticleInfo
{
	public ParticleWrapper  particlePrefab;
	public float duration;
}
public class EffectManager : MonoBehaviour {

	public static EffectManager Instance;

	/// <summary>
	/// Indexed by the integer value of EffectType, so entry i must describe the member whose value
	/// is i; for example, BulletHole (7) reads particleInfoArray[7].
	/// </summary>
	public ParticleInfo[]  particleInfoArray;

	/// <summary>
	/// Queues are created on first use. A wrapper is out of its queue while it plays and comes back
	/// only through End.
	/// </summary>
	private Dictionary<EffectType , Queue< ParticleWrapper>> effectDictionary = new Dictionary<EffectType, Queue<ParticleWrapper>>();

	#region MonsterBehaviour

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	#endregion

	/// <summary>
	/// Always instantiates a fresh copy. With playNow true, Init does not enqueue it, so the caller
	/// gets it directly and it joins the queue only when End runs.
	/// </summary>
	ParticleWrapper MakeEffectWraper(EffectType et , bool playNow = true)
	{
		ParticleWrapper ewrapper = null;
		float duration = 3;

		Queue<ParticleWrapper> Queue = null;

		if (effectDictionary.ContainsKey (et)) {
			Queue = effectDictionary [et];
		} else {
			Queue =  new Queue< ParticleWrapper>  ();
			effectDictionary.Add(et, Queue);
		}

		ewrapper =  particleInfoArray[(int)et].particlePrefab;

		duration = particleInfoArray [(int)et].duration;

		ParticleWrapper newWrapper = Instantiate(ewrapper) as ParticleWrapper;
		// This manager's transform becomes the home parent that End restores each time the effect
		// finishes.
		newWrapper.Init (Queue , duration , transform , playNow);
		return newWrapper;
	}

	/// <summary>
	/// Color.white is passed with defaultColor true, so the prefab's own particle colours stay
	/// untouched.
	/// </summary>
	public GameObject PlayEffect(EffectType eType  ,  Vector3 position, Quaternion rotation, Transform parent = null,bool defaultRotation = false)
	{
		Queue<ParticleWrapper> Queue = null;
		ParticleWrapper ewrapper;
		if (effectDictionary.ContainsKey (eType)) {
			Queue = effectDictionary [eType];
			if(Queue.Count > 0)
				ewrapper = Queue.Dequeue ();
			else
				ewrapper = MakeEffectWraper (eType);
		} else
			ewrapper = MakeEffectWraper (eType);

		ewrapper.Play(position , rotation , Color.white, parent, defaultRotation, true);
		return ewrapper.gameObject;
	}

	/// <summary>
	/// Same pooling as PlayEffect, but it first plays a splat tone, then tints every particle
	/// system in the effect with color unless defaultColor is true.
	/// </summary>
	public GameObject PlayBloodEffect(EffectType eType  ,  Vector3 position, Quaternion rotation , Color color, Transform parent = null,bool defaultRotation = false,bool defaultColor = false)
	{

		AudioManager.Instance.PlayRandomTone (ToneType.bloodsplat1,3);
		Queue<ParticleWrapper> Queue = null;
		ParticleWrapper ewrapper;
		if (effectDictionary.ContainsKey (eType)) {
			Queue = effectDictionary [eType];
			if(Queue.Count > 0)
				ewrapper = Queue.Dequeue ();
			else
				ewrapper = MakeEffectWraper (eType);
		} else
			ewrapper = MakeEffectWraper (eType);

		ewrapper.Play(position , rotation , color,parent, defaultRotation, defaultColor);

		return ewrapper.gameObject;
	}

	/// <summary>
	/// Member order must match particleInfoArray, because values are used directly as array
	/// indexes.
	/// </summary>
	public enum EffectType 
	{
		PistolFire,
		SniperFire,
		ShotgunFire,
		SMGAutoFire,
		SideAutoFire,
		MachineGunAutoFire,
		SmokyFire,
		BulletHole,
		DashPuffLeft,
		BloodSplaterLow,
		BloodSplaterMedium,
		BloodSplaterHigh,
		BloodSplaterSuperHigh,
		BottleBroken,
		BloodExplode,
		BloodTrails1,
		BloodSpray1,
		KnifeShoot,
		AppleShoot,
		AddCoin,
		BirdShoot,
		UI_Victory_Firework,
		UI_Ribbon,
		Claim,
		OnClick,
		None
	}
}
