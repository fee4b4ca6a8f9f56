/*
 * Links a collider's object to the Ball it belongs to.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/Ball_Collider")]
	public class Ball_Collider : MonoBehaviour
	{
		public Ball ball;
	}
}
