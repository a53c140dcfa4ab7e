/*
 * One pooled particle effect. Init stores its home queue, play time and home parent and hides it.
 * Play shows it at a position and schedules End. End stops it, returns it to the home parent
 * hidden, and re-enqueues it for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParticleWrapper : MonoBehaviour {

	public bool immortal = false;
	ParticleSystem particle;
	 
	float duration;

	Queue<ParticleWrapper> queue;

	Transform parent ;

	public void Init(Queue<ParticleWrapper> pQueue, float pDuration,Transform pParent , bool playNow = false){
		particle = gameObject.GetComponent<ParticleSystem>();
		gameObject.SetActive (false);
		queue = pQueue;
		duration = pDuration;
		parent = pParent;
		if (!playNow)
			queue.Enqueue(this);
	}

	public void Play(Vector3 position, Quaternion rotaion,Color color,Transform parent =null,  bool defaultRotation = false, bool defaultColor  = true){

		gameObject.SetActive(true);
		// The parameter hides the field, so the home parent stored by Init is kept for End, and
		// world position stays as it was.
		transform.SetParent(parent ,true);
		transform.localScale = Vector3.one;
		transform.position = position;
		if(!defaultRotation)
		transform.rotation = rotaion;

		if (!defaultColor) {
		
			//If the particle contain child ,set child color
			ParticleSystem[] childarray =  GetComponentsInChildren<ParticleSystem>();

			// GetComponentsInChildren also returns this object's own ParticleSystem, so the root
			// is tinted along with its children.
			for(int i = 0 ; i < childarray.Length ; i++)
			{
			

				childarray[i].startColor = color;
			}

		}

		particle.Play();
		// An immortal wrapper never goes back to the pool by itself; only an explicit call to End
		// returns it.
		if (!immortal) {
			Invoke ("End", duration);
		}
	}

	public void  End(){
		
		particle.Stop();
		transform.SetParent(this.parent);
		gameObject.SetActive (false);
		// Re-enqueued last, after being stopped, reparented and hidden, so every wrapper taken
		// from a queue is in that state.
		queue.Enqueue(this);
	}
}
