/*
 * Keeps the scene's BallManager reachable through Instance and, when Game starts the game, turns
 * on the main ball's movement controller.
 */
using UnityEngine;
using GameFramework;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/BallManager")]
	public class BallManager : GameBehaviour
	{
		private static BallManager instance;
		public static BallManager Instance { get { return instance; } }

		public Ball MainBall;

		void Awake()
		{
			instance = this;
		}

		void OnDestroy()
		{
			if(instance == this)
			{
				instance = null;
			}
		}

		protected override void OnStartGame()
		{
			MainBall.movementController.Active = true;
		}
	}
}
