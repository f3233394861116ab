// A plain stand-in for the Unity engine, which these machines lack: only the members that src/
// calls, doing their real work, and Engine, the host's side (the frame and an empty world).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new(0, 0);
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
		public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		N.Quaternion q;
		Quaternion(N.Quaternion q) { this.q = q; }
		public static Quaternion identity => new(N.Quaternion.Identity);

		// z toward forward, x = up × forward, y = z × x; identity for a zero forward.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			var z = new N.Vector3(forward.x, forward.y, forward.z);
			if (z == N.Vector3.Zero)
				return identity;
			z = N.Vector3.Normalize(z);
			var x = N.Vector3.Normalize(N.Vector3.Cross(new N.Vector3(upwards.x, upwards.y, upwards.z), z));
			var y = N.Vector3.Cross(z, x);
			return new(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
				x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
		public static Vector3 operator *(Quaternion r, Vector3 v)
		{
			var p = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
			return new(p.X, p.Y, p.Z);
		}
		public override string ToString() => $"({q.X:F2}, {q.Y:F2}, {q.Z:F2}, {q.W:F2})";
	}

	public class GameObject
	{
		public string name, tag;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal readonly List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			(c as MonoBehaviour)?.Send("Awake");
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Only the flag changes here, whereas Unity also sends OnEnable or OnDisable to the
		/// object's behaviours.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new(1, 1, 1);
		public Vector3 up => rotation * new Vector3(0, 1, 0);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void Send(string method, params object[] args) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		public void Invoke(string method, float delay) => Engine.invokes.Add((this, method, Time.time + delay));
	}

	public class Animator : Behaviour
	{
		public string state;
		/// <summary>
		/// Play only records the state name; unlike in Unity, no animation runs or changes the
		/// transform.
		/// </summary>
		public void Play(string stateName) => state = stateName;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collision2D { }

	public class Camera : Behaviour
	{
		public static Camera main => Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		// Orthographic, 10 world units high over a 1080 × 1920 screen; pixel (0, 0) at the bottom left.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new(c.x + (p.x - 540) * 10 / 1920, c.y + (p.y - 960) * 10 / 1920, c.z + p.z);
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Application
	{
		public static int targetFrameRate;
	}

	public static class Time
	{
		public static float time, timeScale = 1;
		/// <summary>
		/// Unity measures deltaTime from the real frame; here it is a fixed step of timeScale over
		/// targetFrameRate, so a timeScale of 0 freezes both motion and Time.time.
		/// </summary>
		public static float deltaTime => timeScale / Application.targetFrameRate;
	}

	public static class Physics2D
	{
		public static Vector2 gravity;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// NextDouble is below 1, so max is never returned, whereas Unity's float Range can return
		/// it.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static readonly Dictionary<string, int> values = File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new();

		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key) => values.GetValueOrDefault(key);
		public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
	}

	// The host's side: the world of objects, the pending Invokes and the engine's frame.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new();
		static readonly HashSet<(Rigidbody2D, Rigidbody2D)> touching = new();

		// Starts from an empty world, as loading a scene does.
		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			touching.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Input.touches = new Touch[0];
		}

		public static void Frame()
		{
			var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
			var behaviours = live.OfType<MonoBehaviour>().ToList();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				b.Send("Start");
			}
			foreach (var b in behaviours)
				b.Send("Update");
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(i);
				i.target.Send(i.method);
			}
			var bodies = live.OfType<Rigidbody2D>().ToList();
			// Bodies move by velocity alone: unlike in Unity, Physics2D.gravity is never applied,
			// and overlapping bodies are only reported, not pushed apart.
			foreach (var b in bodies)
			{
				var p = b.transform.position;
				b.transform.position = new(p.x + b.velocity.x * Time.deltaTime, p.y + b.velocity.y * Time.deltaTime, p.z);
			}
			// Each of two bodies whose boxes begin to overlap tells its own behaviours once.
			foreach (var a in bodies)
				foreach (var b in bodies)
					if (a == b || !Overlap(a.transform, b.transform))
						touching.Remove((a, b));
					else if (touching.Add((a, b)))
						foreach (var m in a.gameObject.components.OfType<MonoBehaviour>())
							m.Send("OnCollisionEnter2D", new Collision2D());
			Time.time += Time.deltaTime;
		}

		static bool Overlap(Transform a, Transform b) =>
			Math.Abs(a.position.x - b.position.x) * 2 < Math.Abs(a.localScale.x) + Math.Abs(b.localScale.x) &&
			Math.Abs(a.position.y - b.position.y) * 2 < Math.Abs(a.localScale.y) + Math.Abs(b.localScale.y);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class UnityEvent
	{
		readonly List<Action> listeners = new();
		public void AddListener(Action call) => listeners.Add(call);
		public void Invoke() => listeners.ForEach(l => l());
	}

	public class Button : Behaviour
	{
		public readonly UnityEvent onClick = new UnityEvent();

		// The host's press: a hidden button takes none.
		public void Press()
		{
			if (gameObject.activeSelf)
				onClick.Invoke();
		}
	}
}
