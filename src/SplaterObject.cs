/*
 * Serializable settings for one splatter piece: its sprite, its physics values and the shape of
 * its collider.
 */
using System;
using UnityEngine;

[Serializable]
public class SplaterObject
{
	public Sprite sprite;

	public float mass;

	public float bounciness = 0.1f;

	public float friction = 0.4f;

	public float speedFractor = 1f;

	public bool isCircalCollider;

	public bool noCollider;
}
