using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The program's start: builds the scene, boots it and reads the host's commands from stdin
/// (see README). Logs go to stderr, the screen and answers to stdout.
/// </summary>
public static class Program
{
	public static void Main()
	{
		StartGameServer();
		SceneBuilder.Build();
		Shell shell = new Shell();
		Console.WriteLine("ready");
		string line;
		while (!shell.Quit && (line = Console.ReadLine()) != null)
		{
			string output = shell.Run(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
	}

	/// <summary>The game server stand-in, in-process, on the port of settings.json's serverUrl, keeping its file in the data folder.</summary>
	static void StartGameServer()
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url))
		{
			string settings = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "settings.json"));
			url = (string)((Dictionary<string, object>)MiniJSON.Json.Deserialize(settings))["serverUrl"];
		}
		try
		{
			GameServer.Server.Start(new Uri(url).Port, UnityEngine.Application.persistentDataPath);
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("game server not started: " + e.Message);
		}
	}
}
