// Stand-in for the Unity engine: the components the scripts in src/ use. Nothing is drawn or heard,
// and the physics is the box-overlap step of Physics.Simulate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>
		/// The first enabled camera on an active object tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject o in Host.objects)
				{
					Camera c = o.GetComponent<Camera>();
					if (c != null && c.enabled && o.activeInHierarchy && o.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}

		/// <summary>
		/// There is no screen here, so the ray carries nothing.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray();
		}
	}

	public struct Ray
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();

		/// <summary>
		/// Finds nothing: the stand-in has no screen geometry to cast through.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			return false;
		}

		internal static void Forget()
		{
			touching.Clear();
		}

		/// <summary>
		/// Moves each body by its velocity, then sends one enter event for each pair of boxes that
		/// overlap now and did not in the step before.
		/// </summary>
		internal static void Simulate()
		{
			float dt = Time.deltaTime;
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject o in Host.objects)
			{
				if (!o.activeInHierarchy)
					continue;
				Rigidbody body = o.GetComponent<Rigidbody>();
				if (body != null)
				{
					o.transform.position += body.velocity * dt;
					body.velocity *= Math.Max(0f, 1f - body.drag * dt);
				}
				BoxCollider box = o.GetComponent<BoxCollider>();
				if (box != null && box.enabled)
					boxes.Add(box);
			}
			HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			List<Tuple<BoxCollider, BoxCollider>> entered = new List<Tuple<BoxCollider, BoxCollider>>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					if (!Overlap(boxes[i], boxes[j]))
						continue;
					Tuple<BoxCollider, BoxCollider> pair = Tuple.Create(boxes[i], boxes[j]);
					now.Add(pair);
					if (!touching.Contains(pair))
						entered.Add(pair);
				}
			}
			touching = now;
			foreach (Tuple<BoxCollider, BoxCollider> pair in entered)
			{
				BoxCollider a = pair.Item1, b = pair.Item2;
				if (a.isTrigger || b.isTrigger)
				{
					Host.Send(a.gameObject, "OnTriggerEnter", b);
					Host.Send(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Host.Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
					Host.Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
				}
			}
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 d = a.transform.position + a.center - b.transform.position - b.center;
			Vector3 reach = (Vector3.Scale(a.size, a.transform.localScale) + Vector3.Scale(b.size, b.transform.localScale)) / 2f;
			return Math.Abs(d.x) < Math.Abs(reach.x) && Math.Abs(d.y) < Math.Abs(reach.y) && Math.Abs(d.z) < Math.Abs(reach.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }

		internal Collision(GameObject other)
		{
			gameObject = other;
		}
	}

	public enum ForceMode
	{
		Force = 0,
		Impulse = 1
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64
	}

	/// <summary>
	/// Mass 1 and no gravity; constraints are kept but nothing rotates a body here.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public RigidbodyConstraints constraints;

		/// <summary>
		/// A force acts for one frame's step; an impulse changes the velocity at once.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += mode == ForceMode.Impulse ? force : force * Host.FrameTime;
		}

		/// <summary>
		/// Spin is not simulated.
		/// </summary>
		public void AddTorque(Vector3 torque)
		{
		}
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

		/// <summary>
		/// Every name other than Default gets its own number from 8 up, kept for the run.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			int layer;
			if (!layers.TryGetValue(layerName, out layer))
			{
				layer = layers.Count + 7;
				layers[layerName] = layer;
			}
			return layer;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_Material;

		public Material material
		{
			get { return m_Material ?? (m_Material = new Material()); }
		}
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		readonly Dictionary<string, int> parameters = new Dictionary<string, int>();

		public bool GetBool(string name)
		{
			return GetInteger(name) != 0;
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value ? 1 : 0;
		}

		public int GetInteger(string name)
		{
			int value;
			parameters.TryGetValue(name, out value);
			return value;
		}

		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Keeps what is asked of it; no sound is heard.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip)
		{
		}

		/// <summary>
		/// As in Unity, a "One shot audio" object plays the clip where it is asked; clips have no
		/// length here, so it lasts one second.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			GameObject shot = new GameObject("One shot audio");
			shot.transform.position = position;
			AudioSource source = shot.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(shot, 1f);
		}
	}

	public class Light : Behaviour
	{
		public float range = 10f;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public static class Gizmos
	{
		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenuAttribute : Attribute
	{
		public ContextMenuAttribute(string itemName)
		{
		}
	}
}
