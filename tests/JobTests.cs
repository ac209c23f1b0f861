/*
 * Checks the game from outside, one job per test. Each test starts the program afresh through
 * Game's Launch or ToLevel, then drives it only by clicking buttons by name through Scenes.Click
 * and by advancing whole frames of 1/60 s with Wait. Results are read back from the scene objects,
 * GUI.color, the PlayerPrefs file and the "sound:" lines the engine prints once per frame. Many
 * waits sit just before or just after a fade or delay in the scripts. A change to the frame length
 * or to those delays therefore moves the expected values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job in shared/jobs.md, through the example's scenes and the engine's frames.
public class JobTests : Game
{
	/// <summary>
	/// The colours the scripts give a toggle's Image when its choice is on or off. Assert.Equal
	/// compares Color field by field and exactly, so these must match the scripts' values to the
	/// last digit.
	/// </summary>
	static readonly Color On = new Color(0, 0.74f, 0.14f), Off = new Color(0.34f, 0.14f, 0.14f);

	[Fact]
	public void Menu_opens_with_the_saved_choices_and_fades_in()
	{
		// PrevSound is saved but PrevMusic is not. GetInt gives 0 for the missing key, so Music
		// starts off.
		Launch("PrevSound=1");
		Assert.True(Get<Toggle>("Sound").isOn);
		Assert.False(Get<Toggle>("Music").isOn);
		// One frame into the fade-in, alpha has dropped only slightly below 1. Two seconds later
		// it is exactly 0.
		Assert.InRange(GUI.color.a, 0.98f, 0.999f);
		Wait(2);
		Assert.Equal(0, GUI.color.a);
	}

	[Fact]
	public void Sound_button_turns_sound_on_and_off_and_saves_it()
	{
		Launch();
		Wait(0.5f);
		Click("Sound");
		Assert.Equal(1, SoundScript.volume);
		Assert.Equal(On, Get<Image>("Sound").color);
		// Engine.Start drops the cached prefs, so this relaunch reads the file. Sound showing on
		// proves the earlier click had saved it.
		Launch();
		Assert.True(Get<Toggle>("Sound").isOn);
		Click("Sound");
		Assert.False(Get<Toggle>("Sound").isOn);
		Assert.Equal(0, SoundScript.volume);
		Assert.Equal(Off, Get<Image>("Sound").color);
		Assert.Contains("PrevSound=0", Saved);
	}

	[Fact]
	public void Music_button_sets_the_music_volume_and_saves_it()
	{
		Launch();
		Click("Music");
		// When music is on its volume is 0.6, not full volume.
		Assert.Equal(0.6f, Get<AudioSource>("Music player").volume);
		Assert.Equal(On, Get<Image>("Music").color);
		Launch();
		Assert.True(Get<Toggle>("Music").isOn);
		Click("Music");
		Assert.Equal(0, Get<AudioSource>("Music player").volume);
		Assert.Equal(Off, Get<Image>("Music").color);
		Assert.Contains("PrevMusic=0", Saved);
	}

	[Fact]
	public void Play_clicks_fades_out_and_loads_the_level_once_the_screen_is_covered()
	{
		Launch();
		Wait(2);
		Click("Sound");
		// Clears the speaker, so the next check sees only the sound from the Play click, which
		// plays because Sound is now on.
		Heard();
		Click("Play");
		Assert.Contains(Heard(), l => l.StartsWith("sound: click"));
		// The click ran one frame and 1.96 s rounds up to 118 frames, so 119 have passed. The
		// cover is nearly opaque but Main is still loaded. The next frame, the 120th or 2 s, loads
		// Level at its end.
		Wait(1.96f);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.InRange(GUI.color.a, 0.99f, 1);
		Wait(Time.deltaTime);
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void Level_starts_with_the_planets_at_the_edges_fresh_textures_and_the_saved_best()
	{
		ToLevel("Best=4");
		var rocket = Rocket;
		// With the camera's half width 3 and half height 5, Big1 sits at the left edge and Big2 at
		// the right, at y -2 and 2. Bottom and top hold the half height.
		Assert.Equal(new Vector3(-3, -2, 0), rocket.FirstPlanet.transform.position);
		Assert.Equal(new Vector3(3, 2, 0), rocket.SecondPlanet.transform.position);
		Assert.Equal(-5, rocket.bottom);
		Assert.Equal(5, rocket.top);
		foreach (var texture in new[] { rocket.planet1Texture, rocket.planet2Texture, rocket.rocketTexture })
		{
			// Each texture was filled and applied by the script, with the centre pixel (7, 7) of
			// its 16 by 16 left opaque.
			Assert.True(texture.applied);
			Assert.Equal(1, texture.GetPixel(7, 7).a);
		}
		Assert.Equal("4", Get<Text>("Best").text);
		// The score shows "Tap" until the first landing.
		Assert.Equal("Tap", Get<Text>("Score").text);
	}

	[Fact]
	public void Tap_launches_along_the_heading_once_and_restores_the_colliders()
	{
		ToLevel();
		var rocket = Rocket;
		// The heading is read before the tap, because the launch velocity follows it.
		var up = rocket.transform.up;
		// The tap must set both planet colliders back to 1.25, so Big1's is shrunk first to make
		// the change visible.
		Get<CircleCollider2D>("Big1").radius = 0.5f;
		Click("Tap");
		Assert.Contains(Heard(), l => l.StartsWith("sound: launch"));
		var velocity = rocket.rigidbody2D.velocity;
		// A force of 1000/15 along up, times 0.02 s at mass 1, gives about 1.333 per unit of the
		// heading.
		Assert.Equal(up.x * 1000 / 15 * 0.02f, velocity.x, 3);
		Assert.Equal(up.y * 1000 / 15 * 0.02f, velocity.y, 3);
		// The Tap button's object was switched off by the launch, so a second click is refused at
		// once.
		Assert.Equal("Tap is off now", Scenes.Click("Tap"));
		Wait(0.1f);
		Assert.Equal(1.25f, Get<CircleCollider2D>("Big1").radius);
		Assert.Equal(1.25f, Get<CircleCollider2D>("Big2").radius);
	}

	[Fact]
	public void Landing_stops_turns_away_rides_and_scores()
	{
		ToLevel();
		var rocket = Rocket;
		var planet = rocket.FirstPlanet.transform;
		Click("Tap");
		Wait(2);
		// Two seconds after the tap the rocket has landed on Big1: it is parented to the planet,
		// made kinematic and stopped.
		Assert.Same(planet, rocket.transform.parent);
		Assert.True(rocket.rigidbody2D.isKinematic);
		Assert.Equal(0, rocket.rigidbody2D.velocity.x);
		var away = rocket.transform.position - planet.position;
		// The offset from the planet's centre, taken along the rocket's up and divided by 1.5,
		// comes out near 1. So the rocket sits about 1.5 out and points away from the planet.
		Assert.InRange((away.x * rocket.transform.up.x + away.y * rocket.transform.up.y) / 1.5f, 0.95f, 1.05f);
		Assert.True(rocket.TapButton.active);
		Assert.Equal("1", Get<Text>("Score").text);
		Assert.Contains(Heard(), l => l.StartsWith("sound: point"));
		Assert.Contains("Best=1", Saved);
		float y = planet.position.y, x = rocket.transform.position.x;
		Wait(1);
		// Over one second the planet climbs by 1 and the rocket, its child, rides up with it,
		// while Big2 stays mirrored at minus Big1's height.
		Assert.Equal(y + 1, planet.position.y, 1);
		Assert.Equal(y + 1 + away.y, rocket.transform.position.y, 1);
		Assert.Equal(-y - 1, rocket.SecondPlanet.transform.position.y, 1);
		// This wait is timed so that the next tap carries the rocket onto Big2 within 3 s, for a
		// score of 2.
		Wait(11.5f);
		Click("Tap");
		Wait(3);
		Assert.Same(rocket.SecondPlanet.transform, rocket.transform.parent);
		Assert.Equal("2", Get<Text>("Score").text);
	}

	/// <summary>
	/// Just past a bound (top 5, bottom -5), the heading h becomes 180 - h modulo 360, so 30 turns
	/// to 150 and 210 to 330. The rocket is then put 0.1 inside the bound.
	/// </summary>
	[Theory]
	[InlineData(5.05f, 30, 4.9f, 150)]
	[InlineData(-5.05f, 210, -4.9f, 330)]
	public void Bounce_mirrors_the_heading_and_relaunches_inside_the_bound(float y, float heading, float inside, float mirrored)
	{
		ToLevel();
		var rocket = Rocket;
		rocket.transform.eulerAngles = new Vector3(0, 0, heading);
		rocket.transform.position = new Vector3(0, y, 0);
		Wait(Time.deltaTime);
		Assert.Equal(mirrored, rocket.transform.eulerAngles.z, 2);
		var velocity = rocket.rigidbody2D.velocity;
		// Physics runs after Update in the same frame, so y is the placed value plus one frame's
		// step at the new velocity.
		Assert.Equal(inside + velocity.y * Time.deltaTime, rocket.transform.position.y, 4);
		Assert.Equal(rocket.transform.up.y * 1000 / 15 * 0.02f, velocity.y, 3);
		Wait(Time.deltaTime);
		Assert.Contains(Heard(), l => l.StartsWith("sound: bounce"));
	}

	[Theory]
	[InlineData(null, true)]
	[InlineData("Best=5", false)]
	public void Game_over_shows_the_end_panel_and_hides_the_play(string saved, bool newBest)
	{
		ToLevel(saved);
		var rocket = Rocket;
		// Crash taps onto Big1, scoring 1, then taps off it and misses Big2.
		Crash();
		Assert.Contains(Heard(), l => l.StartsWith("sound: crash"));
		Assert.True(rocket.mainUi.activeInHierarchy);
		Assert.Equal("1", Get<Text>("End score").text);
		Assert.Equal(newBest ? "1" : "5", Get<Text>("Best").text);
		// The markers turn green only when the score beat the saved best: 1 beats an empty save
		// but not a saved 5.
		Assert.Equal(newBest, rocket.green1.color.Equals(Color.green));
		Assert.Equal(newBest, rocket.green2.color.Equals(Color.green));
		Assert.False(rocket.FirstPlanet.activeInHierarchy || rocket.SecondPlanet.activeInHierarchy);
		Assert.False(rocket.scoreScreen.gameObject.activeInHierarchy);
		// The crashed rocket is scaled to zero across, which Program's Show prints as hidden.
		Assert.Equal(0, rocket.transform.localScale.x);
	}

	[Fact]
	public void Restart_fades_and_reloads_the_level_keeping_the_best()
	{
		ToLevel();
		var old = Rocket;
		Crash();
		Heard();
		Click("Restart");
		Assert.Contains(Heard(), l => l.StartsWith("sound: click"));
		// Two seconds covers the restart fade; then the level is built anew and the best of 1 is
		// read back from prefs.
		Wait(2);
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.NotSame(old, Rocket);
		Assert.Equal("Tap", Get<Text>("Score").text);
		Assert.Equal("1", Get<Text>("Best").text);
	}

	[Fact]
	public void Menu_goes_back_keeping_the_first_sound_and_music_objects()
	{
		ToLevel();
		var effects = Get<SoundScript>("Sound effects");
		var music = Get<MusicSingleton>("Music player");
		Crash();
		Heard();
		Click("Menu");
		Assert.Contains(Heard(), l => l.StartsWith("sound: click"));
		Wait(2);
		Assert.Equal("Main", Application.loadedLevelName);
		// Main builds a new Sound effects object and a new Music player. Only the originals
		// surviving means the copies were removed and the first objects were carried across loads.
		Assert.Same(effects, Engine.Objects.Select(o => o.GetComponent<SoundScript>()).Single(s => s != null));
		Assert.Same(music, Engine.Objects.Select(o => o.GetComponent<MusicSingleton>()).Single(s => s != null));
		// Sound stays on from ToLevel; Music is still off because it was never clicked.
		Assert.True(Get<Toggle>("Sound").isOn);
		Assert.False(Get<Toggle>("Music").isOn);
	}

	[Fact]
	public void Reset_best_asks_first_and_Yes_sets_it_to_0_while_No_keeps_it()
	{
		ToLevel();
		var rocket = Rocket;
		Crash();
		Click("Reset");
		Assert.True(rocket.resetUi.activeInHierarchy);
		Assert.False(rocket.mainUi.activeInHierarchy);
		Click("No");
		Assert.True(rocket.mainUi.activeInHierarchy);
		Assert.False(rocket.resetUi.activeInHierarchy);
		Assert.Equal("1", Get<Text>("Best").text);
		Click("Reset");
		Click("Yes");
		Assert.True(rocket.mainUi.activeInHierarchy);
		Assert.Equal("0", Get<Text>("Best").text);
		// Engine.Quit writes PlayerPrefs to the file, which Saved then reads.
		Engine.Quit();
		Assert.Contains("Best=0", Saved);
	}

	[Fact]
	public void Sound_effects_play_once_at_a_random_pitch_and_the_chosen_volume_but_not_in_the_first_10_frames()
	{
		Launch();
		Heard();
		Click("Sound");
		// Launch and this click are within the first 10 frames, so the click makes no sound.
		Assert.Empty(Heard());
		// After this wait, 14 frames have run in all: 1 for the launch, 1 for the click and 12 for
		// 0.2 s.
		Wait(0.2f);
		// Each click prints exactly one line, split into words: "sound:", the clip, "pitch", its
		// value, "volume", its value.
		var clicks = new[] { 0, 1, 2, 3 }.Select(n => { Click("Sound"); return Assert.Single(Heard()).Split(' '); }).ToList();
		Assert.All(clicks, words => Assert.Equal("click", words[1]));
		Assert.All(clicks, words => Assert.InRange(float.Parse(words[3]), 0.5f, 1.5f));
		Assert.True(clicks.Select(words => words[3]).Distinct().Count() > 1);
		// The first click turned sound on, so these four turn it off, on, off, on. Each click
		// sound is printed at the volume just chosen.
		Assert.Equal(new[] { "0", "1", "0", "1" }, clicks.Select(words => words[5]));
	}
}
