// Plain stand-in for the engine's leaderboard, a sign-in service that is not here: it only logs.
using UnityEngine;

public class GameCenterMgr : MonoSingleton<GameCenterMgr>
{
	public void ShowLeaderboardUI()
	{
		Debug.Log("GameCenterMgr: the leaderboard would show here (no sign-in service in this project)");
	}
}
