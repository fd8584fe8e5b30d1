// Stand-in for the Unity engine: the host's side of it. The example and the tests use this one class
// to register the level builders, load a level, run frames and give the player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Game time of one frame, before Time.timeScale.
		/// </summary>
		public const float FrameTime = 0.02f;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int? pendingLevel;
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static int frame;

		/// <summary>
		/// Raised by Application.Quit.
		/// </summary>
		public static bool Quitting { get; internal set; }

		/// <summary>
		/// The objects of the loaded scene, in the order they were made.
		/// </summary>
		public static IList<GameObject> Objects { get { return objects.AsReadOnly(); } }

		public static void Register(int level, Action build)
		{
			levels[level] = build;
		}

		/// <summary>
		/// Destroys every object of the scene and builds the level, which starts the game anew; a
		/// level with no builder is an empty scene.
		/// </summary>
		public static void Load(int level)
		{
			Quitting = false;
			foreach (GameObject o in objects.ToArray())
				Kill(o);
			routines.Clear();
			doomed.Clear();
			Physics.Forget();
			Application.loadedLevel = level;
			Action build;
			if (levels.TryGetValue(level, out build))
				build();
		}

		/// <summary>
		/// The first active object of that name, else the first inactive one.
		/// </summary>
		public static GameObject Find(string name)
		{
			return objects.Find(o => o.name == name && o.activeInHierarchy) ?? objects.Find(o => o.name == name);
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !Quitting; n--)
				Step();
		}

		public static void Step()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject o in objects)
				foreach (Component c in o.components)
					if (c is MonoBehaviour)
						all.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in all)
			{
				if (!b.awoken && Live(b))
				{
					b.awoken = true;
					Send(b, "Awake", null);
				}
			}
			foreach (MonoBehaviour b in all)
			{
				if (b.awoken && !b.started && Live(b))
				{
					b.started = true;
					Send(b, "Start", null);
				}
			}
			if (Time.timeScale > 0)
			{
				Send(all, "FixedUpdate");
				Physics.Simulate();
			}
			Send(all, "Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed)
					routines.Remove(r);
				else if (r.frame < frame && Time.now + 1e-4 >= r.resumeAt && !Resume(r))
					routines.Remove(r);
			}
			Send(all, "LateUpdate");
			foreach (KeyValuePair<Object, double> d in doomed.ToArray())
			{
				if (Time.now + 1e-4 >= d.Value)
				{
					doomed.Remove(d);
					Kill(d.Key);
				}
			}
			Input.escape = false;
			if (Input.phase == TouchPhase.Ended)
				Input.finger = false;
			else if (Input.phase == TouchPhase.Began)
				Input.phase = TouchPhase.Stationary;
			if (pendingLevel.HasValue)
			{
				int level = pendingLevel.Value;
				pendingLevel = null;
				Load(level);
			}
		}

		public static void Tilt(float x)
		{
			Input.tilt = new Vector3(x, 0f, 0f);
		}

		/// <summary>
		/// A finger goes down on the active object of that name, which gets OnMouseDown where it has
		/// an enabled collider. False when there is no such object.
		/// </summary>
		public static bool Press(string name)
		{
			GameObject target = Find(name);
			if (target == null || !target.activeInHierarchy)
				return false;
			Input.finger = true;
			Input.phase = TouchPhase.Began;
			Collider c = target.GetComponent<Collider>();
			if (c != null && c.enabled)
				Send(target, "OnMouseDown", null);
			return true;
		}

		/// <summary>
		/// The finger is lifted: its touch ends in the next frame.
		/// </summary>
		public static void Release()
		{
			if (Input.finger)
				Input.phase = TouchPhase.Ended;
		}

		public static bool Tap(string name)
		{
			if (!Press(name))
				return false;
			Step();
			Release();
			return true;
		}

		/// <summary>
		/// The Escape (Android back) key goes down for one frame.
		/// </summary>
		public static void Escape()
		{
			Input.escape = true;
			Step();
		}

		internal static void Destroy(Object obj, float t)
		{
			doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject o = obj as GameObject;
			if ((object)o == null)
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in o.transform.children.ToArray())
				Kill(child.gameObject);
			if (o.transform.parent != null)
				o.transform.parent.children.Remove(o.transform);
			foreach (Component c in o.components)
				c.destroyed = true;
			o.destroyed = true;
			objects.Remove(o);
		}

		static bool Live(MonoBehaviour b)
		{
			return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
		}

		static void Send(List<MonoBehaviour> all, string message)
		{
			foreach (MonoBehaviour b in all)
				if (b.started && Live(b))
					Send(b, message, null);
		}

		internal static void Send(GameObject target, string message, object argument)
		{
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour && Live((MonoBehaviour)c))
					Send((MonoBehaviour)c, message, argument);
		}

		/// <summary>
		/// Finds the message by name on the script's class, private ones too; what it throws is
		/// printed on one line and the frame goes on.
		/// </summary>
		static void Send(MonoBehaviour b, string message, object argument)
		{
			Type type = b.GetType();
			(Type, string) key = (type, message);
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages[key] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(b, method.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, type.Name + "." + message);
			}
		}

		static void Report(Exception e, string where)
		{
			Console.WriteLine(e.GetType().Name + " in " + where + ": " + e.Message);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine();
			r.owner = owner;
			r.body = body;
			if (Resume(r))
				routines.Add(r);
		}

		/// <summary>
		/// Runs the routine to its next yield; false when it has ended.
		/// </summary>
		static bool Resume(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Report(e, r.owner.GetType().Name + " coroutine");
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = Time.now + (wait == null ? 0f : wait.seconds);
			r.frame = frame;
			return true;
		}
	}
}
