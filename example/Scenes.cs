// The two scenes that Unity would load from scene files, made in code in build order, every
// inspector field set; the art is blank.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Array order is build order: Engine.Start loads index 0 (Main), and Application.LoadLevel
	/// goes by these indexes and names.
	/// </summary>
	public static readonly (string name, Action make)[] Build = { ("Main", MainScene), ("Level", LevelScene) };

	static void MainScene()
	{
		var menu = Add<Menu>("Menu");
		menu.fadeOutTexture = new Texture2D(16, 16);
		Button("Play", menu.Play);
		// The Toggle and Image live on the button's own object, so Show prints the name, on or
		// off, the colour and "[button]" on one line.
		var sound = Button("Sound", menu.Sound).gameObject;
		menu.soundT = sound.AddComponent<Toggle>();
		menu.soundI = sound.AddComponent<Image>();
		var music = Button("Music", menu.Music).gameObject;
		menu.musicT = music.AddComponent<Toggle>();
		menu.musicI = music.AddComponent<Image>();

		// Numbered as the scripts play them.
		var effects = Add<SoundScript>("Sound effects");
		effects.gameObject.AddComponent<AudioSource>();
		// Each clip carries only a name, which the engine prints in its "sound:" line.
		effects.audioClips = new[] { "point", "launch", "crash", "click", "bounce" }.Select(n => new AudioClip { name = n }).ToArray();

		var player = Add<AudioSource>("Music player");
		player.gameObject.AddComponent<MusicSingleton>();
		player.clip = new AudioClip { name = "music" };
		// Queued while the scene is built, so the first frame prints a "sound: music" line.
		player.Play();
	}

	static void LevelScene()
	{
		// The camera must exist before the rocket's facing is set at the end of this method, which
		// finds it through Camera.main.
		Add<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
		var rocket = Add<RocketController>("Rocket");
		rocket.FirstPlanet = Add<CircleCollider2D>("Big1").gameObject;
		rocket.SecondPlanet = Add<CircleCollider2D>("Big2").gameObject;
		// Both planets get radius 1.25; the tap test expects this value back after a launch.
		rocket.FirstPlanet.GetComponent<CircleCollider2D>().radius = rocket.SecondPlanet.GetComponent<CircleCollider2D>().radius = 1.25f;
		rocket.gameObject.AddComponent<Rigidbody2D>();
		// Physics tests this collider against the planets. Without it the rocket would move but
		// never land.
		rocket.gameObject.AddComponent<CircleCollider2D>().radius = 0.25f;
		rocket.planet1Texture = new Texture2D(16, 16);
		rocket.planet2Texture = new Texture2D(16, 16);
		rocket.rocketTexture = new Texture2D(16, 16);
		rocket.fadeOutTexture = new Texture2D(16, 16);
		rocket.scoreScreen = Add<Text>("Score");
		rocket.best = Add<Text>("Best");
		rocket.TapButton = Button("Tap", rocket.Tap);

		// The panel starts inactive, so its children are hidden from Show and its buttons refuse
		// clicks until the scripts switch it on.
		rocket.mainUi = new GameObject("End panel") { active = false };
		rocket.endScore = Add<Text>("End score", rocket.mainUi);
		rocket.restart = Button("Restart", rocket.RestartLevel, rocket.mainUi).gameObject;
		Button("Menu", rocket.MainMenu, rocket.mainUi);
		Button("Reset", rocket.ResetBest, rocket.mainUi);
		rocket.green1 = Add<Image>("Marker 1", rocket.mainUi);
		rocket.green2 = Add<Image>("Marker 2", rocket.mainUi);

		rocket.resetUi = new GameObject("Reset panel") { active = false };
		Button("Yes", rocket.ResetBestYes, rocket.resetUi);
		Button("No", rocket.ResetBestNo, rocket.resetUi);

		// Facing where Start puts Big1, the left edge at y -2, so the first tap lands on it.
		var corner = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
		// With orthographicSize 5 and a 480 by 800 screen, the half width is 5 × 480 / 800 = 3.
		// The corner is therefore (-3, -5, -10), and the rocket at the origin faces (-3, -2, 0).
		rocket.transform.rotation = Quaternion.LookRotation(Vector3.forward, new Vector3(corner.x, -2, 0) - rocket.transform.position);
	}

	/// <summary>
	/// Makes a new object, under parent when one is given, with one component of type T, and
	/// returns that component for wiring.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		var o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		return o.AddComponent<T>();
	}

	/// <summary>
	/// The given method is itself the listener, so a click calls it directly with no arguments.
	/// </summary>
	static Button Button(string name, Action onClick, GameObject parent = null)
	{
		var button = Add<Button>(name, parent);
		button.onClick.AddListener(onClick);
		return button;
	}

	// A player's tap on the named button, and the frame it lands in; says why when it can't be clicked.
	public static string Click(string name)
	{
		// Engine.Objects leaves out destroyed objects but not inactive ones. A button on a
		// switched-off panel is still found and then refused by its Click.
		var button = Engine.Objects.Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.gameObject.name == name);
		if (button == null) return "no button " + name;
		if (!button.Click()) return name + " is off now";
		// Runs one frame after the tap, so the Updates and any sound the listener queued are
		// processed and printed before this returns.
		Engine.Run(Time.deltaTime);
		return null;
	}
}
