/*
 * Base data for fired projectiles: a type tag, the rigidbody, a settable base velocity and public
 * damage; Remove is a virtual hook that does nothing here, for subclasses to override.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public ProjectileType projectileType;

    protected Rigidbody2D rigidBody2D = null;
    public Rigidbody2D RigidBody2D
    {
        get { return rigidBody2D; }
    }
    protected Vector3 velocityBase = Vector3.zero;
    public Vector3 VelocityBase
    {
        get { return velocityBase; }
        set { velocityBase = value; }
    }
    public float damage;
    public float Damage
    {
        get { return damage; }
    }

    public virtual void Remove(Transform parent = null) { }
}
