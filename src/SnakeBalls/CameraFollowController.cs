/*
 * Moves the camera up after the main ball with SmoothDamp, keeping the vertical gap measured at
 * the first level start. Later loads restore the starting position and clear the smoothing
 * velocity.
 */
using UnityEngine;
using GameFramework;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/CameraFollowController")]
    public class CameraFollowController : GameBehaviour
    {
        public float smoothTime = 0.5f;

        Ball ball;
        float currentVelocity = 0.0f;
        float offset = 0.0f;
        Vector3 initialPosition = Vector3.zero;

        protected override void OnLoadGame()
        {
            if(FirstLevelStart)
            {
                offset = transform.position.y - BallManager.Instance.MainBall.movementController.Position_Visual.y;
                initialPosition = transform.position;
            }
            else
            {
                transform.position = initialPosition;
                currentVelocity = 0.0f;
            }
        }

        void LateUpdate()
        {
            UpdateFollow(Time.deltaTime);
        }

        void UpdateFollow(float deltaTime)
        {
            // Nothing moves while there is no main ball.
            if(BallManager.Instance.MainBall == null) return;
            var ballPosition = BallManager.Instance.MainBall.movementController.Position_Visual;
            var newPosition = transform.position;
            // Smoothing runs in ball space: the offset is removed first and added back afterwards.
            newPosition.y = Mathf.SmoothDamp(newPosition.y - offset, ballPosition.y, ref currentVelocity, smoothTime, float.PositiveInfinity, deltaTime) + offset;
            // Only upward moves are applied, so the camera never follows the ball down.
            if(newPosition.y > transform.position.y)
            {
                transform.position = newPosition;
            }
        }
    }
}
