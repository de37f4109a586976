// Stand-in for the Unity engine: a plain replacement holding only what src/ and the example call, so that
// the scripts run outside Unity. It keeps objects, components, Invoke and the frame loop (Engine.Run); it
// draws nothing and has no physics or sound output: the example delivers presses and triggers itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString ()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

		public static Color Lerp (Color a, Color b, float t)
		{
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString ()
		{
			return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Time
	{
		internal static int frameCount;

		public static float time { get { return frameCount * deltaTime; } }
		public static float deltaTime { get { return 0.02f; } }
	}

	/// <summary>
	/// The frame loop that Unity runs. Each frame of 0.02 s calls Start once before a behaviour's first
	/// Update, Update on every enabled behaviour of an active object, then each Invoke that falls due.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();

		// A new scene: the objects of the last one are gone and time starts again.
		public static void Clear ()
		{
			objects.Clear();
			Time.frameCount = 0;
		}

		public static void Run (float seconds)
		{
			for(int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--)
			{
				Time.frameCount++;
				foreach(GameObject go in objects.ToArray())
				{
					foreach(MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
					{
						if(go.activeSelf && behaviour.enabled)
						{
							if(!behaviour.started)
							{
								behaviour.started = true;
								Call(behaviour, "Start");
							}
							Call(behaviour, "Update");
						}
						behaviour.RunDueInvokes();
					}
				}
			}
		}

		// Calls the named method, public or private, declared on the object's class or a base class.
		internal static void Call (object target, string method, params object[] args)
		{
			for(Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo info = type.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if(info != null && info.GetParameters().Length == args.Length)
				{
					info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;

		private bool active = true;
		private readonly List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		// Reaches every MonoBehaviour of the object, disabled ones too.
		public void SendMessage (string methodName, object value)
		{
			foreach(MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
				Engine.Call(behaviour, methodName, value);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }

		public string name { get { return gameObject.name; } }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T> () where T : Component
		{
			return gameObject.GetComponents<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 eulerAngles;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		private readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		public void Invoke (string methodName, float time)
		{
			invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
		}

		public void CancelInvoke ()
		{
			invokes.Clear();
		}

		public void CancelInvoke (string methodName)
		{
			invokes.RemoveAll(invoke => invoke.Key == methodName);
		}

		internal void RunDueInvokes ()
		{
			KeyValuePair<string, float> due;
			while((due = invokes.OrderBy(invoke => invoke.Value).FirstOrDefault()).Key != null && due.Value <= Time.time + 0.001f)
			{
				invokes.Remove(due);
				Engine.Call(this, due.Key);
			}
		}
	}

	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public bool useGravity;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;

		public int particleCount { get; private set; }

		public void Emit (int count)
		{
			particleCount += count;
		}
	}

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}
}
