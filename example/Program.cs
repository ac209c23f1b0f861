// The start: loads Main, then reads commands (click NAME, wait SECONDS) and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The invariant culture makes float.TryParse on "wait" and the 0.00 formats use a dot, whatever
// the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Engine.Start(Scenes.Build);
// Runs one frame after loading, as the tests' Launch also does, so each Start method has run
// before the first screen is printed.
Engine.Run(Time.deltaTime);
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
	// Splits into at most two words, so the second keeps its inner spaces and "click Sound
	// effects" names one button. An empty line gives no words and falls to the usage text.
	var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
	float seconds;
	// Scenes.Click returns null on success and a reason otherwise, so the ?? prints one or the
	// other.
	if (words.Length == 2 && words[0] == "click")
		Console.WriteLine(Scenes.Click(words[1]) ?? "clicked " + words[1]);
	else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out seconds))
		Engine.Run(seconds);
	else
	{
		Console.WriteLine("commands: click NAME, wait SECONDS");
		// Skips Show, so a command that is not understood prints no screen.
		continue;
	}
	Show();
}
// Reached at the end of input. Quit writes PlayerPrefs to the file.
Engine.Quit();

static void Show()
{
	// The cover alpha is GUI.color.a as it stands after the last frame run.
	Console.WriteLine("== {0}, cover alpha {1:0.00}", Application.loadedLevelName, GUI.color.a);
	// Only objects active in the hierarchy are listed, so a panel switched off hides all its
	// children.
	foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
	{
		var shows = new List<string>();
		var text = o.GetComponent<Text>();
		if (text != null) shows.Add("\"" + text.text + "\"");
		var toggle = o.GetComponent<Toggle>();
		if (toggle != null) shows.Add(toggle.isOn ? "on" : "off");
		var image = o.GetComponent<Image>();
		if (image != null) shows.Add(string.Format("colour ({0:0.##}, {1:0.##}, {2:0.##})", image.color.r, image.color.g, image.color.b));
		if (o.GetComponent<Button>() != null) shows.Add("[button]");
		var source = o.GetComponent<AudioSource>();
		if (source != null) shows.Add(string.Format("volume {0:0.##}", source.volume));
		if (o.GetComponent<CircleCollider2D>() != null)
			shows.Add(string.Format("at ({0:0.00}, {1:0.00})", o.transform.position.x, o.transform.position.y));
		if (o.GetComponent<Rigidbody2D>() != null)
			shows.Add(o.transform.localScale.x == 0 ? "hidden" : string.Format("heading {0:0.0}", o.transform.eulerAngles.z));
		// An object with none of these components prints no line.
		if (shows.Count > 0) Console.WriteLine("  {0}: {1}", o.name, string.Join(", ", shows));
	}
}
