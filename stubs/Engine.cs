// A plain stand-in of the Unity engine: objects, components, the frame loop and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public Object() { Engine.objects.Add(this); }

		public virtual string name { get; set; }

		/// <summary>The object is gone t seconds of game time later, at the end of that frame.</summary>
		public static void Destroy(Object obj, float t = 0f) { Engine.destroys.Add((obj, Engine.now + t)); }

		internal virtual void Remove()
		{
			destroyed = true;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal override void Remove()
		{
			base.Remove();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) => Debug.Log(message);

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName, null));

		/// <summary>Runs the routine to its first yield now; the frame loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

		/// <summary>Calls the method of that name, private ones too, if this script has one.</summary>
		internal object Call(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return null;
			return method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public bool CompareTag(string tag) => this.tag == tag;

		/// <summary>OnEnable and OnDisable run at once on the scripts that have started.</summary>
		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			// Unity calls OnEnable on activation even for scripts whose Start has not run yet;
			// here such scripts get OnEnable only when the frame loop first starts them.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().Where(s => s.started).ToList())
				script.Call(value ? "OnEnable" : "OnDisable", null);
		}

		/// <summary>
		/// Here a method name that no script has is ignored silently, whereas Unity by default logs
		/// an error for a message with no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				script.Call(methodName, value);
		}

		internal override void Remove()
		{
			base.Remove();
			foreach (Component component in components.ToList())
				component.Remove();
		}
	}

	/// <summary>
	/// The engine's frame loop, the one class of this stand-in that Unity does not have. A host
	/// builds the scene, then steps it; tests call Reset between runs.
	/// </summary>
	public static class Engine
	{
		const float frameTime = 0.02f;
		internal static readonly List<Object> objects = new List<Object>();
		internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double at, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, double, int)>();
		internal static double now;
		static int frame;
		const double epsilon = 1e-6;

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				frame++;
				// Every frame here lasts a fixed 0.02 s times timeScale, and FixedUpdate runs
				// exactly once per frame. Unity instead varies deltaTime with real frame time and
				// runs FixedUpdate zero or more times per frame on its own fixed step.
				Time.deltaTime = frameTime * Time.timeScale;
				now += Time.deltaTime;
				Input.NextFrame();
				List<MonoBehaviour> scripts = objects.OfType<MonoBehaviour>().ToList();
				List<MonoBehaviour> fresh = scripts.Where(s => !s.started && Runs(s)).ToList();
				fresh.ForEach(s => s.Call("OnEnable", null));
				fresh.ForEach(s => { s.started = true; s.Call("Start", null); });
				foreach (string method in new[] { "FixedUpdate", "Update", "OnGUI" })
					foreach (MonoBehaviour script in scripts.Where(s => s.started && Runs(s)))
						script.Call(method, null);
				foreach (var c in coroutines.ToList())
				{
					if (c.frame < frame && c.at <= now + epsilon)
					{
						coroutines.Remove(c);
						if (!c.owner.destroyed)
							Resume(c.owner, c.routine);
					}
				}
				foreach (var d in destroys.Where(d => d.at <= now + epsilon).ToList())
				{
					destroys.Remove(d);
					if (!d.obj.destroyed)
						d.obj.Remove();
				}
			}
		}

		static bool Runs(MonoBehaviour script) => !script.destroyed && script.enabled && script.gameObject.activeSelf;

		/// <summary>Runs a coroutine to its next yield: null or 0 waits a frame, WaitForSeconds its time.</summary>
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
		}

		public static void Reset()
		{
			objects.Clear();
			destroys.Clear();
			coroutines.Clear();
			now = 0;
			frame = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			PlayerPrefs.values.Clear();
			Input.Reset();
			Application.platform = RuntimePlatform.LinuxPlayer;
			Screen.width = 800;
			Screen.height = 480;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time => (float)Engine.now;
		public static float timeScale = 1f;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Resources
	{
		/// <summary>Every live object of the type, inactive ones included.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type) => Engine.objects.Where(type.IsInstanceOfType).ToArray();
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class HideInInspector : Attribute { }
}
