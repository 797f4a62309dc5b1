using System;

/// <summary>
/// The start: dotnet run --project host [-- prefs-file] reads commands from standard input.
/// </summary>
static class Program
{
	static void Main(string[] args)
	{
		GameHost host = new GameHost(args.Length > 0 ? args[0] : "playerprefs.txt", Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null && host.Execute(line))
		{
		}
		// The end of input stops the game as quit does.
		UnityEngine.Engine.Quit();
	}
}
