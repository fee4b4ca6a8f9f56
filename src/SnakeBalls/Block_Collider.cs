/*
 * Forwards qualifying ball contacts to the block, both on entering and while staying in contact,
 * and the ball's CanHit decides whether each contact counts.
 */
using UnityEngine;
using DG.Tweening;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/Block_Collider")]
	public class Block_Collider : MonoBehaviour
	{
		public Block block;

		void OnCollisionEnter(Collision collision)
		{
			UpdateCollision(collision);
		}

		void OnCollisionStay(Collision collision)
		{
			UpdateCollision(collision);
		}

		void UpdateCollision(Collision collision)
		{
			var normal = collision.contacts[0].normal;
			// Only contacts whose first normal is positive in y and more vertical than horizontal
			// count.
			if(!(normal.y > 0.0f && Mathf.Abs(normal.x) < Mathf.Abs(normal.y))) return;
			var ballCollider = collision.collider.GetComponent<Ball_Collider>();
			if(ballCollider == null) return;
			if(ballCollider.ball.CanHit)
			{
				SoundManager.Instance.source.PlayOneShot(SoundManager.Instance.hitSound);
				BallMovementManager.Instance.NotifyBallHitBlock(block);
				ballCollider.ball.Hit(block);
				block.Hit();
			}
		}
	}
}
