// Stand-in for the Unity engine (not rebuilt: objects, messages, time; no renderer, no sound output, no collision detection): plain rigidbodies, colliders as data.
namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
	public static class Physics { public static Vector3 gravity = new Vector3(0, -9.81f, 0); }
	public static class Physics2D { public static Vector2 gravity = new Vector2(0, -9.81f); }

	// Each fixed step (unless kinematic): gravity and drag change the velocity, then the transform moves by it.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, gravityScale = 1, mass = 1, drag;
		public bool isKinematic;
		public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
		public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
		{
			if (isKinematic) return;
			velocity += f / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1);
		}
		internal void Step(float dt)
		{
			if (isKinematic) return;
			velocity += Physics2D.gravity * gravityScale * dt;
			velocity *= 1 / (1 + dt * drag);
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag;
		public bool useGravity = true, isKinematic;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			velocity += (mode == ForceMode.Force || mode == ForceMode.Impulse ? f / mass : f) * (mode <= ForceMode.Acceleration ? Time.fixedDeltaTime : 1);
		}
		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= 1 / (1 + dt * drag);
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
	}
	public class BoxCollider : Collider { public Vector3 size = Vector3.one, center; }
	public class SphereCollider : Collider { public float radius = 0.5f; public Vector3 center; }
	public class Collider2D : Component
	{
		public bool enabled = true, isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
	}
	public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
	public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

	public struct ContactPoint { public Vector3 point, normal; }
	public struct ContactPoint2D { public Vector2 point, normal; }

	// Made by the host when it delivers a contact.
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
		public Collision(Collider other, Vector3 normal)
		{
			collider = other;
			contacts = new[] { new ContactPoint { point = other.transform.position, normal = normal } };
		}
	}

	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
		public Vector2 relativeVelocity;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody2D rigidbody => collider.attachedRigidbody;
		public Collision2D(Collider2D other, Vector2 normal = default)
		{
			collider = other;
			contacts = new[] { new ContactPoint2D { point = other.transform.position, normal = normal } };
		}
	}
}
