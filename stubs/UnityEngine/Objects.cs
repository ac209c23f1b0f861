// Stand-in for the Unity engine, which is not on these machines: objects, components, sound and 2D bodies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		// Removes the object, and a GameObject's children with it.
		public static void Destroy(Object obj)
		{
			// Takes effect at once in this stub, unlike Unity, which delays destruction until
			// after the current frame's Update loop.
			obj.destroyed = true;
			foreach (var o in Engine.objects)
				if (obj is GameObject && o.Under((GameObject)obj)) o.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).kept = true; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool self = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public Transform transform { get; private set; }
		public bool active { get { return self; } set { self = value; } }
		public bool activeInHierarchy { get { return self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		internal bool Under(GameObject g) { return this == g || (transform.parent != null && transform.parent.gameObject.Under(g)); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Rigidbody2D rigidbody2D { get { return gameObject.GetComponent<Rigidbody2D>(); } }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine_Auto(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	// World position kept relative to the parent's, so a child follows its parent's moves.
	public class Transform : Component
	{
		Vector3 local;
		Transform above;
		N.Quaternion turn = N.Quaternion.Identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// The parent's rotation and scale are not applied to the local offset here, unlike
			// Unity, where a child turns and scales with its parent.
			get { return above == null ? local : above.position + local; }
			set { local = above == null ? value : value - above.position; }
		}

		public Transform parent
		{
			get { return above; }
			set { var p = position; above = value; position = p; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.From(turn); }
			set { turn = N.Quaternion.Normalize(value.Num); }
		}

		// Degrees; the game only turns about z.
		public Vector3 eulerAngles
		{
			get
			{
				var x = N.Vector3.Transform(N.Vector3.UnitX, turn);
				// Only the z angle is computed and x and y always read 0, unlike Unity, which
				// returns all three angles.
				return new Vector3(0, 0, (float)((Math.Atan2(x.Y, x.X) * 180 / Math.PI + 360) % 360));
			}
			set { turn = N.Quaternion.CreateFromYawPitchRoll(value.y * Radian, value.x * Radian, value.z * Radian); }
		}

		public Vector3 up { get { return TransformDirection(new Vector3(0, 1, 0)); } }

		public void Translate(Vector3 translation) { position += TransformDirection(translation); }
		public Vector3 TransformDirection(Vector3 direction) { return Vector3.From(N.Vector3.Transform(direction.Num, turn)); }

		const float Radian = (float)(Math.PI / 180);
	}

	// Orthographic, looking along z; z of a viewport point is the distance in front of it.
	public class Camera : Component
	{
		public float orthographicSize = 5;

		/// <summary>
		/// Returns the first active camera whatever its tag, unlike Unity, which returns the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(); } }

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float high = orthographicSize, wide = high * Screen.width / Screen.height;
			var c = transform.position;
			return new Vector3(c.x + (2 * position.x - 1) * wide, c.y + (2 * position.y - 1) * high, c.z + position.z);
		}
	}

	// Mass 1, no gravity: a force works for one physics step of 0.02 s.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		internal List<CircleCollider2D> touching = new List<CircleCollider2D>();

		public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f); }
	}

	public class CircleCollider2D : Component
	{
		public float radius = 0.5f;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;

		// The speaker says it when the frame's sound is mixed.
		public void Play() { Engine.Play(this); }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		readonly Color[,] pixels;
		public bool applied;

		public Texture2D(int width, int height) { pixels = new Color[width, height]; }

		public void SetPixel(int x, int y, Color color) { pixels[x, y] = color; applied = false; }
		public Color GetPixel(int x, int y) { return pixels[x, y]; }
		public void Apply() { applied = true; }
	}
}
