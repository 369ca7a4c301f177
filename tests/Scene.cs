using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets its own data folder and the scene as the host builds it.</summary>
public abstract class SceneTest
{
	protected readonly Shell shell = new Shell();

	protected SceneTest()
	{
		string dir = Path.Combine(Path.GetTempPath(), "bigtwo-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Restart();
	}

	/// <summary>A new run of the program on the same saved data.</summary>
	protected void Restart()
	{
		Step.Reset();
		SceneBuilder.Build();
	}

	protected void Do(params string[] commands)
	{
		foreach (string c in commands) Assert.Equal("", shell.Run(c));
	}

	protected static GameObject Obj(string path) { return Shell.Find(path, false); }
}
