// Stand-in for the Unity engine (not rebuilt: objects, messages, time; no renderer, no sound output, no collision detection): plain rigidbodies, colliders as data.
namespace UnityEngine
{
	public enum RigidbodyInterpolation { None, Interpolate }
	public enum CollisionDetectionMode { Discrete, ContinuousDynamic }
	public static class Physics { public static Vector3 gravity = new Vector3(0, -9.81f, 0); }
	public static class Physics2D { public static Vector2 gravity = new Vector2(0, -9.81f); }

	// Each fixed step (unless kinematic): gravity and drag change the velocity, then the transform moves by it.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic;
		public void AddForce(Vector2 f)
		{
			if (isKinematic) return;
			velocity += f * Time.fixedDeltaTime;
		}
		internal void Step(float dt)
		{
			if (isKinematic) return;
			velocity += Physics2D.gravity * gravityScale * dt;
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		internal void Step(float dt)
		{
			if (useGravity) velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; }
	public class SphereCollider : Collider { }
	public class Collider2D : Component { public bool enabled = true; }
	public class BoxCollider2D : Collider2D { }

	public struct ContactPoint { public Vector3 normal; }

	// Made by the host when it delivers a contact.
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject => collider.gameObject;
		public Collision(Collider other, Vector3 normal)
		{
			collider = other;
			contacts = new[] { new ContactPoint { normal = normal } };
		}
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject => collider.gameObject;
		public Collision2D(Collider2D other) { collider = other; }
	}
}
