using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state and the scripts' singletons are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs as a fresh start of the program: a PlayerPrefs file of its own, the scripts'
// static singletons cleared as Unity clears them, and the speaker's lines caught.
public abstract class Game : IDisposable
{
	readonly string prefs = Path.GetTempFileName();
	readonly StringWriter speaker = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Game()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Console.SetOut(speaker);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	// As the start does: Main loaded and one frame run.
	protected void Launch(string saved = null)
	{
		if (saved != null) File.WriteAllText(prefs, saved);
		foreach (var type in new[] { typeof(MusicSingleton), typeof(SoundScript) })
			type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		SoundScript.play = false;
		Engine.Start(Scenes.Build);
		Engine.Run(Time.deltaTime);
	}

	// Sound on, Play, and the level started, its rocket still at the centre.
	protected void ToLevel(string saved = null)
	{
		Launch(saved);
		Wait(0.5f);
		Click("Sound");
		Click("Play");
		Wait(2.1f);
		Heard();
	}

	// From the level's start: onto Big1, then straight off it, missing Big2.
	protected void Crash()
	{
		Click("Tap");
		Wait(2);
		Click("Tap");
		Wait(3);
	}

	protected string Saved { get { return File.ReadAllText(prefs); } }

	// The speaker's lines since the last call.
	protected string[] Heard()
	{
		var lines = speaker.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		speaker.GetStringBuilder().Clear();
		return lines;
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Engine.Objects.First(o => o.name == name).GetComponent<T>();
	}

	protected static RocketController Rocket { get { return Get<RocketController>("Rocket"); } }

	protected static void Click(string name) { Assert.Null(Scenes.Click(name)); }
	protected static void Wait(float seconds) { Engine.Run(seconds); }
}
