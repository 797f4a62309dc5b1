using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the host, as a player starts it, with its own saved-values file; Run feeds host
/// commands and returns what the game printed meanwhile.
/// </summary>
public sealed class Play : IDisposable
{
	public const string ToMissionSelect = @"
		frames 3
		seconds 2
		tap MainMenuScreen/PlayBtn
		tap TutorialScreen/NextBtn
		tap TutorialScreen/GoBtn
		tap CreateCharacterScreen/SaveBtn";

	public const string StartLevel0 = ToMissionSelect + @"
		tap MissionSelect/List/Mover/#0/Button
		frames 2
		tap InGameInterface/LevelIntro";

	// A throw up and to the right from the ball at the screen's centre.
	public const string Throw = @"
		touch began 480 320
		touch moved 680 520
		touch ended 680 520";

	readonly StringWriter log = new StringWriter();
	readonly string prefsFile;
	public readonly GameHost Host;

	public Play(string savedPrefs = null)
	{
		prefsFile = Path.Combine(Path.GetTempPath(), "trickshots-test-" + Guid.NewGuid() + ".txt");
		if (savedPrefs != null)
			File.WriteAllText(prefsFile, savedPrefs.Replace("\\t", "\t"));
		Host = new GameHost(prefsFile, log);
	}

	public string Run(string commands)
	{
		int start = log.GetStringBuilder().Length;
		foreach (string line in commands.Split('\n'))
			Host.Execute(line);
		return log.ToString().Substring(start);
	}

	public static GameObject Find(string path) { return GameHost.Find(path); }

	public static T Get<T>(string path) where T : Component { return GameHost.Find(path).GetComponent<T>(); }

	public static string Text(string path) { return Get<SpriteText>(path).Text; }

	public static bool Shown(string path) { return GameHost.Find(path).activeInHierarchy; }

	public string SavedFile { get { return File.Exists(prefsFile) ? File.ReadAllText(prefsFile) : ""; } }

	public void Dispose()
	{
		Debug.output = Console.Out;
		File.Delete(prefsFile);
	}
}
