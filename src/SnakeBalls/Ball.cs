using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/Ball")]
	public class Ball : MonoBehaviour
	{
		public Ball_MovementController movementController;
		public SphereCollider sphereCollider;
		// Seconds after a hit before the ball can hit again.
		public float hitInterval = 0.08f;

		float nextHitTime;

		public bool CanHit { get { return Time.time >= nextHitTime; } }

		public void Hit(Block block)
		{
			nextHitTime = Time.time + hitInterval;
		}
	}
}
