using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own data folder, its own game server on a free port, and the scene as the
/// host builds it.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly Shell shell = new Shell();
	protected GameServer.Server server;
	readonly string dir, seed;
	readonly int port;

	protected SceneTest()
	{
		dir = Path.Combine(Path.GetTempPath(), "bigtwo-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		port = FreePort();
		// The shipped seed's diff, without its award: tests give their own awards.
		Directory.CreateDirectory(dir);
		Dictionary<string, object> shipped = (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServer", "seed.json")));
		shipped["awards"] = new List<object>();
		seed = Path.Combine(dir, "seed.json");
		File.WriteAllText(seed, MiniJSON.Json.Serialize(shipped));
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
		Restart();
	}

	public void Dispose() { server.Stop(); }

	protected static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>A new run of the program, its game server among it, on the same saved data.</summary>
	protected void Restart()
	{
		if (server != null) server.Stop();
		server = GameServer.Server.Start(port, dir, seed);
		Step.Reset();
		SceneBuilder.Build();
	}

	/// <summary>Runs frames, at a device's pace, until the condition holds (5 s at most).</summary>
	protected static void WaitFor(Func<bool> condition)
	{
		for (int i = 0; i < 500 && !condition(); i++)
		{
			Step.Frame();
			Thread.Sleep(10);
		}
		Assert.True(condition());
	}

	protected void Do(params string[] commands)
	{
		foreach (string c in commands) Assert.Equal("", shell.Run(c));
	}

	protected static GameObject Obj(string path) { return Shell.Find(path, false); }

	protected static bool Active(string path) { return Shell.Find(path) != null; }

	protected static string Text(string path) { return Obj(path).GetComponent<UILabel>().text; }

	/// <summary>What the game logs (the device's Java calls among it) while the commands run.</summary>
	protected string Logged(params string[] commands) { return Logged(() => Do(commands)); }

	protected static string Logged(Action run)
	{
		TextWriter stderr = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try { run(); }
		finally { Console.SetError(stderr); }
		return log.ToString();
	}
}
