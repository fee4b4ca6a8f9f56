/*
 * Turns touch input into a Rigidbody velocity for one ball on each physics step. OnEnable sets up
 * the Rigidbody and subscribes OnDown to GameStick.onDown, so each new touch resets the drag
 * anchor. FixedUpdate then either tears down physics for an inactive ball or calls UpdateMovement.
 * The anchor, the last commanded x and the SmoothDamp velocities persist between steps and shape
 * the next one.
 */
using System;
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/Ball_MovementController")]
	public class Ball_MovementController : MonoBehaviour
	{
		public Action onChangeDirection;

		public Ball ball;
        public Rigidbody rigidbodyComponent;

		/// <summary>
		/// Each ball keeps its own drag anchor, set by its OnDown to its own x, so one ball's
		/// corrections never move another ball's anchor.
		/// </summary>
		private float dragStartHorizontalPosition = 0.0f;
		private float currentHorizontalSmoothVelocity = 0.0f;
		private float currentVerticalSmoothVelocity = 0.0f;
		/// <summary>
		/// Smoothed x that the previous step aimed for, compared against the real x when
		/// maxSpeedRectification is on.
		/// </summary>
		private float lastCommand_NextHorizontal = 0.0f;
		private float currentVerticalVelocity = 0.0f;

		private bool active;
		public bool Active
		{
			get { return active; }
			// True re-enables the component, which runs OnEnable; false only acts in the next
			// FixedUpdate, which removes the Rigidbody and disables the component.
			set
			{
				active = value;
				if(active) enabled = true;
			}
		}

		public Vector3 Position_Physical
		{
			get { return rigidbodyComponent.position; }
			set
			{
				rigidbodyComponent.position = value;
				transform.position = value;
			}
		}

		public Vector3 Position_Visual
		{
			get { return transform.position; }
		}
  
		public float VerticalVelocity
        {
			get { return currentVerticalVelocity; }
		}

        #region Private

        void OnEnable()
		{
			if(rigidbodyComponent == null)
			{
				rigidbodyComponent = gameObject.AddComponent<Rigidbody>();
			}
			rigidbodyComponent.useGravity = false;
			rigidbodyComponent.interpolation = RigidbodyInterpolation.Interpolate;
			rigidbodyComponent.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
			ball.sphereCollider.enabled = true;

			GameStick.onDown += OnDown;

			lastCommand_NextHorizontal = Position_Visual.x;
			currentHorizontalSmoothVelocity = 0.0f;
			currentVerticalSmoothVelocity = 0.0f;
			rigidbodyComponent.velocity = Vector3.zero;
			currentVerticalVelocity = 0.0f;
		}

		void OnDisable()
		{
            GameStick.onDown -= OnDown;
        }

        void FixedUpdate()
		{
			if(!active)
			{
				if(rigidbodyComponent != null)
				{
					DestroyImmediate(rigidbodyComponent);
					rigidbodyComponent = null;
					ball.sphereCollider.enabled = false;
				}
				enabled = false;
				return;
			}
			UpdateMovement();
		}

		void UpdateMovement()
		{
			if(!GameFramework.Game.Instance.IsGameStarted)
			{
				return;
			}

			var velocity = rigidbodyComponent.velocity;
			if(BallMovementManager.Instance.useSwipe)
			{
				// Swipe mode replaces the whole velocity with a fixed-speed axis direction and
				// leaves VerticalVelocity untouched.
				velocity = GameSwipe.Instance.CurrentDirection * BallMovementManager.Instance.swipeVelocityMax;
			}
			else
			{
				if(GameStick.Instance.touchButtonController.controlledButton.Pressed)
				{
					var horizontal = rigidbodyComponent.position.x;

					if(BallMovementManager.Instance.maxSpeedRectification)
					{
						// When the ball ended short of last step's target, the anchor shifts by
						// that gap, so the drag is measured from where the ball actually is.
						var d = horizontal - lastCommand_NextHorizontal;
						dragStartHorizontalPosition += d;
					}

					var nextHorizontal = dragStartHorizontalPosition + GameStick.Instance.Horizontal * BallMovementManager.Instance.HorizontalCentimeterToWorldUnit;

					if(BallMovementManager.Instance.normalStickControl)
					{
						// Rate mode: the drag distance, divided by the amplitude and clamped to
						// ±1, sets a speed; e.g. 1 cm over amplitude 2 at speed 6 and 0.02 s moves
						// the ball 0.06.
						nextHorizontal = horizontal + Mathf.Clamp(GameStick.Instance.Horizontal / BallMovementManager.Instance.normalStickHorizontalAmplitudeInCentimeter, -1.0f, 1.0f) * BallMovementManager.Instance.normalStickHorizontalSpeed * Time.deltaTime;
					}

					#region bounds collision rectifier

					var horizontalAmplitudeMax = BallMovementManager.Instance.HorizontalAmplitudeMax;
					var nextHorizontalModule = Mathf.Abs(nextHorizontal);
					if(nextHorizontalModule > horizontalAmplitudeMax)
					{
						// Pulls the target back to the edge and moves the anchor by the same
						// amount, so pushing further does not build up hidden offset; e.g. with
						// max 2, next -2.5 gives rectifier +0.5 and next -2.
						var recitifierModule = horizontalAmplitudeMax - nextHorizontalModule;
						var sign = Mathf.Sign(nextHorizontal);
						var rectifier = recitifierModule * sign;
						nextHorizontal += rectifier;
						dragStartHorizontalPosition += rectifier;
					}

					#endregion

					var horizontizeSmooth = Mathf.SmoothDamp(horizontal, nextHorizontal, ref currentHorizontalSmoothVelocity, BallMovementManager.Instance.HorizontalSmoothTime);
					lastCommand_NextHorizontal = horizontizeSmooth;
					// Velocity that covers the smoothed step in exactly one frame.
					velocity.x = (horizontizeSmooth - horizontal) / Time.deltaTime;
					if(BallMovementManager.Instance.limitHorizontalSpeed)
					{
						velocity.x = Mathf.Clamp(velocity.x, -BallMovementManager.Instance.HorizontalSpeedMax, BallMovementManager.Instance.HorizontalSpeedMax);
					}
				}
				else
				{
					velocity.x = 0.0f;
				}

				var verticalCurrent = rigidbodyComponent.velocity.y;
				var verticalMode = BallMovementManager.Instance.VerticalSpeed;
				// Vertical speed drops as sideways speed grows; e.g. speed 10, weight 0.5,
				// threshold 4 and vx 2 give 10 × (1 − 0.5 × 0.5) = 7.5.
				verticalMode *= 1.0f - BallMovementManager.Instance.verticalToHorizontalWeight * 
					Mathf.Clamp01(Mathf.Abs(velocity.x / BallMovementManager.Instance.verticalToHorizontalTreshold));
				var verticalSmooth = Mathf.SmoothDamp(verticalCurrent, verticalMode, ref currentVerticalSmoothVelocity, BallMovementManager.Instance.VerticalSmoothTime);
				velocity.y = verticalSmooth;
				currentVerticalVelocity = verticalSmooth;
			}

			rigidbodyComponent.velocity = velocity;
		}

		void OnDown()
		{
			if(rigidbodyComponent == null) return;

			dragStartHorizontalPosition = rigidbodyComponent.position.x;
			lastCommand_NextHorizontal = Position_Visual.x;
		}

		#endregion
	}
}
