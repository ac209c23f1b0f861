// Stand-in for the Unity engine, which is not on these machines: the player loop that a host program
// drives (levels, frames, messages, coroutines, plain 2D physics, the speaker), with time, GUI and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static (string name, Action make)[] scenes;
		internal static int pending = -1;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<AudioSource> playing = new List<AudioSource>();
		static int frame;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public int at; }

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

		// A fresh start of the program: the scenes in build order, the first one loaded.
		public static void Start(params (string name, Action make)[] buildScenes)
		{
			objects.Clear();
			routines.Clear();
			playing.Clear();
			frame = 0;
			pending = -1;
			PlayerPrefs.prefs = null;
			GUI.color = new Color(1, 1, 1);
			scenes = buildScenes;
			Load(0, false);
		}

		public static void Run(float seconds)
		{
			for (int n = Frames(seconds); n > 0; n--)
				Frame();
		}

		public static void Quit() { PlayerPrefs.Save(); }

		static void Frame()
		{
			frame++;
			foreach (var b in Behaviours(objects))
				if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
			foreach (var b in Behaviours(objects)) Send(b, "Update");
			routines.RemoveAll(r => r.owner.gameObject.destroyed);
			foreach (var r in routines.ToList())
				if (frame >= r.at && !r.owner.gameObject.destroyed) Step(r);
			Physics();
			foreach (var b in Behaviours(objects)) Send(b, "OnGUI");
			foreach (var s in playing.Where(s => !s.gameObject.destroyed))
				Console.WriteLine("sound: {0} pitch {1:0.00} volume {2:0.##}", s.clip.name, s.pitch, s.volume);
			playing.Clear();
			if (pending >= 0)
			{
				int level = pending;
				pending = -1;
				Load(level, true);
			}
		}

		static void Load(int index, bool message)
		{
			foreach (var o in objects)
				if (!o.root.kept) Object.Destroy(o);
			objects.RemoveAll(o => o.destroyed);
			int made = objects.Count;
			Application.loadedLevel = index;
			scenes[index].make();
			foreach (var b in Behaviours(objects.Skip(made))) Send(b, "Awake");
			if (message)
				foreach (var b in Behaviours(objects)) Send(b, "OnLevelWasLoaded", index);
		}

		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> from)
		{
			return from.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static List<T> Live<T>() where T : Component
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		// By name, as Unity does; the message's argument only where the method takes one.
		static void Send(MonoBehaviour b, string message, object argument = null)
		{
			if (!b.gameObject.activeInHierarchy) return;
			var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) { Step(new Routine { owner = owner, body = body }); }

		static void Step(Routine r)
		{
			routines.Remove(r);
			if (!r.body.MoveNext()) return;
			var wait = r.body.Current as WaitForSeconds;
			// WaitForSeconds resumes after its seconds rounded up to whole frames. Any other
			// yielded value waits one frame, so Unity's other yield instructions such as
			// WaitForEndOfFrame are not told apart in this stub.
			r.at = frame + (wait == null ? 1 : Frames(wait.seconds));
			routines.Add(r);
		}

		static int Frames(float seconds) { return (int)Math.Ceiling(seconds / Time.deltaTime - 0.001); }

		// Free bodies move; one that comes to overlap a collider it did not overlap before stops there.
		static void Physics()
		{
			var colliders = Live<CircleCollider2D>();
			foreach (var body in Live<Rigidbody2D>())
			{
				if (!body.isKinematic) body.transform.position += body.velocity * Time.deltaTime;
				var mine = body.gameObject.GetComponent<CircleCollider2D>();
				if (mine == null) continue;
				var now = colliders.Where(c => c != mine && Overlap(c, mine)).ToList();
				foreach (var c in now.Except(body.touching))
				{
					if (body.isKinematic || !body.gameObject.activeInHierarchy) continue;
					body.velocity = new Vector2(0, 0);
					var hit = new Collision2D { gameObject = c.gameObject };
					foreach (var b in Behaviours(new[] { body.gameObject })) Send(b, "OnCollisionEnter2D", hit);
				}
				body.touching = now;
			}
		}

		static bool Overlap(CircleCollider2D a, CircleCollider2D b)
		{
			Vector3 d = a.transform.position - b.transform.position;
			float reach = a.radius * a.transform.localScale.x + b.radius * b.transform.localScale.x;
			return d.x * d.x + d.y * d.y < reach * reach;
		}

		internal static void Play(AudioSource source)
		{
			if (!playing.Contains(source)) playing.Add(source);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Engine.scenes[loadedLevel].name; } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index) { Engine.pending = index; }
		public static void LoadLevel(string name) { LoadLevel(Array.FindIndex(Engine.scenes, s => s.name == name)); }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at a sixtieth of a second in this stub, unlike Unity, where deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 in this stub, unlike Unity, which reports the real screen or window
		/// size.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	// No renderer: DrawTexture draws nothing.
	public static class GUI
	{
		public static Color color = new Color(1, 1, 1);
		public static int depth;

		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Lines of key=value in the file that PLAYERPREFS_FILE names, else PlayerPrefs.txt; read at first use.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> prefs;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, int> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(FilePath)
						? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				return prefs;
			}
		}

		public static int GetInt(string key)
		{
			int value;
			Prefs.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void Save() { File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "=" + p.Value)); }
	}
}
