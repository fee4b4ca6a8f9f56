/*
 * Holds the ball movement's tuning values as inspector fields, reachable through Instance while
 * the component lives, and turns each ball hit on a block into one saved coin.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/BallMovementManager")]
	public class BallMovementManager : MonoBehaviour
	{
		private static BallMovementManager instance;
		public static BallMovementManager Instance { get { return instance; } }

		public bool useSwipe = false;
		public float swipeVelocityMax = 5.0f;
		public bool maxSpeedRectification = true;
		public float HorizontalCentimeterToWorldUnit = 1.0f;
		public bool normalStickControl = false;
		public float normalStickHorizontalAmplitudeInCentimeter = 1.0f;
		public float normalStickHorizontalSpeed = 10.0f;
		public float HorizontalAmplitudeMax = 4.0f;
		public float HorizontalSmoothTime = 0.1f;
		public bool limitHorizontalSpeed = true;
		public float HorizontalSpeedMax = 40.0f;
		public float VerticalSpeed = 5.0f;
		public float verticalToHorizontalWeight = 0.5f;
		public float verticalToHorizontalTreshold = 10.0f;
		public float VerticalSmoothTime = 0.1f;

		void Awake()
		{
			instance = this;
		}

		void OnDestroy()
		{
			// The check keeps a newer instance, set by a later Awake, from being cleared when an
			// older one is destroyed.
			if(instance == this)
			{
				instance = null;
			}
		}

		// Every hit earns the player one coin for the skin store.
		public void NotifyBallHitBlock(Block block)
		{
			PrefData.AddCoins(1);
		}
	}
}
