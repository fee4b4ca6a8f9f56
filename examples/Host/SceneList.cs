using System;
using UnityEngine;
using Host.Scenes;

namespace Host
{
	// The scenes that GameSceneMgr.ChangeScene reaches by name; "start" is the badminton title or the dress-up start screen.
	public static class SceneList
	{
		public static void Register(string mode)
		{
			Driver.RegisterScene("start", mode == "dressup" ? (Action)DressupScene.Build : BadmintonScene.Build);
			Driver.RegisterScene("BFUI", BFScene.Build);
			Driver.RegisterScene("BFGame", BFScene.BuildGame);
			Driver.RegisterScene("TCSGame", () => { TcsGameplayScene.Build(); TcsStoreScene.Build(); });
		}
	}
}
