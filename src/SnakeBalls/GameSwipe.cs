/*
 * Singleton that keeps the latest swipe as a unit axis direction, starting as up; the ball
 * controller reads it when swipe mode is on.
 */
using UnityEngine;
using UniButton;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/GameSwipe")]
	public class GameSwipe : MonoBehaviour
	{
        public TouchButtonController touchButtonController;

        private static GameSwipe instance;
		public static GameSwipe Instance { get { return instance; } }

		Vector3 direction = Vector3.zero;
		public Vector3 CurrentDirection { get { return direction; } }

		void Awake()
		{
			if(instance == null)
			{
				instance = this;
				touchButtonController.onSwipe += OnSwipe;
				direction = Vector3.up;
			}
			else
			{
				Debug.LogWarning("A singleton can only be instantiated once!");
				Destroy(gameObject);
			}
		}

		void OnDestroy()
		{
			if(instance == this)
			{
				instance = null;
			}

			if(touchButtonController != null)
			{
				touchButtonController.onSwipe -= OnSwipe;
			}
		}

		void OnSwipe(bool swiping)
		{
			// Calls with swiping false are ignored.
			if(!swiping) return;
			var axis = touchButtonController.CurrentTouchPosition - touchButtonController.StartTouchPosition;
			// The dominant axis wins and ties go vertical; since Mathf.Sign(0) is 1, a zero
			// movement yields up, and e.g. (30, -50) gives down.
			if(Mathf.Abs(axis.x) > Mathf.Abs(axis.y))
            {
				direction = Vector3.right * Mathf.Sign(axis.x);
            }
            else
            {
				direction = Vector3.up * Mathf.Sign(axis.y);
			}
		}
	}
}
