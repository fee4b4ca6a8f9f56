using System.Collections.Generic;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine (no objects, empty PlayerPrefs, time 0) with the host's scenes registered.
public abstract class TestBase
{
	protected TestBase() : this("badminton") { }

	protected TestBase(string mode)
	{
		Driver.Reset();
		Driver.DataPath = Path.Combine(Path.GetTempPath(), "game-tests");
		SceneList.Register(mode);
	}

	protected void Load(string scene)
	{
		Driver.LoadScene(scene);
		Driver.Frame();
	}

	protected List<string> Do(string command)
	{
		return Commands.Execute(command);
	}
}
