/*
 * Base of the game's behaviours: each is listed while enabled, and Game reaches its OnLoadGame and
 * OnStartGame hooks through LoadGame and StartGame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameFramework
{
	public abstract class GameBehaviour : MonoBehaviour
	{
		// The enabled behaviours, that Game loads and starts.
		internal static readonly List<GameBehaviour> all = new List<GameBehaviour>();

		/// <summary>
		/// True only while LoadCount is 1, and it needs Game.Instance set, else it throws.
		/// </summary>
		protected bool FirstLevelStart { get { return Game.Instance.LoadCount == 1; } }

		protected virtual void OnLoadGame() { }

		protected virtual void OnStartGame() { }

		internal void LoadGame() { OnLoadGame(); }

		internal void StartGame() { OnStartGame(); }

		protected void OnEnable() { all.Add(this); }

		protected void OnDisable() { all.Remove(this); }
	}
}
