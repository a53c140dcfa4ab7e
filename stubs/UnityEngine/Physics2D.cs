// Stand-in for Unity's 2D physics: bodies, colliders, joints and materials hold the values set on them; nothing is simulated.
namespace UnityEngine {
	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
	}

	public enum CollisionDetectionMode2D { Discrete, Continuous }
	public enum RigidbodyInterpolation2D { None, Interpolate }
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2 }

	public sealed class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1, drag, angularDrag = 0.05f, gravityScale = 1;
		public bool isKinematic;
		public RigidbodyConstraints2D constraints;
		public CollisionDetectionMode2D collisionDetectionMode;
		public RigidbodyInterpolation2D interpolation;

		public void AddForce(Vector2 force) { }
		public void AddForceAtPosition(Vector2 force, Vector2 position) { }
	}

	public sealed class PhysicsMaterial2D : Object {
		public float friction = 0.4f, bounciness;
	}

	public class Collider2D : Behaviour {
		public PhysicsMaterial2D sharedMaterial;
	}
	public sealed class CircleCollider2D : Collider2D { }
	public sealed class PolygonCollider2D : Collider2D { }

	// What OnCollisionEnter2D receives; the host fills it in when it sends the message.
	public class Collision2D {
		public GameObject gameObject;
	}

	public struct JointAngleLimits2D {
		public float min, max;
	}

	public sealed class HingeJoint2D : Behaviour {
		public Rigidbody2D connectedBody;
		public Vector2 anchor;
		public bool useLimits, autoConfigureConnectedAnchor = true;
		public JointAngleLimits2D limits;
	}
}
