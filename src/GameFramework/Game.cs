/*
 * On Start, raises LoadCount and calls LoadGame on every enabled GameBehaviour. On the button's
 * first press, marks the game started and calls StartGame on each. Both loops walk a copy of
 * GameBehaviour.all, so a behaviour enabled or disabled during a call doesn't break them.
 */
using UnityEngine;
using UniButton;

namespace GameFramework
{
	public class Game : MonoBehaviour
	{
		private static Game instance;
		public static Game Instance { get { return instance; } }

		// The player's first press on it starts the game.
		public TouchButtonController touchButtonController;

		bool started;
		public bool IsGameStarted { get { return started; } }

		internal int LoadCount;

		void Awake()
		{
			instance = this;
			touchButtonController.controlledButton.onDown += OnDown;
		}

		void OnDestroy()
		{
			if(instance == this)
			{
				instance = null;
			}
			// Awake subscribed OnDown, so it is removed here to keep the button from calling a
			// destroyed Game.
			touchButtonController.controlledButton.onDown -= OnDown;
		}

		void Start()
		{
			++LoadCount;
			started = false;
			foreach(var behaviour in GameBehaviour.all.ToArray())
			{
				behaviour.LoadGame();
			}
		}

		void OnDown()
		{
			if(started) return;
			started = true;
			Debug.Log("Game started");
			foreach(var behaviour in GameBehaviour.all.ToArray())
			{
				behaviour.StartGame();
			}
		}
	}
}
