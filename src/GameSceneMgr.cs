using UnityEngine;

/// <summary>
/// Loads the scenes of the menus by name.
/// </summary>
public class GameSceneMgr : MonoSingleton<GameSceneMgr>
{
	public enum SceneEnum { start, BFUI, BFGame, TCSGame }

	public void ChangeScene(SceneEnum scene)
	{
		Application.LoadLevel(scene.ToString());
	}
}
