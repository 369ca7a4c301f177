using System;

/// <summary>
/// The program's start: builds the scene, boots it and reads the host's commands from stdin
/// (see README). Logs go to stderr, the screen and answers to stdout.
/// </summary>
public static class Program
{
	public static void Main()
	{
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
}
