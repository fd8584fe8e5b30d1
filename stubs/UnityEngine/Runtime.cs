// Stand-in for the Unity engine: time, input, logging, saved settings and the application, as the
// scripts in src/ use them. The host (Host.cs) moves time on and gives the input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		internal static Vector3 tilt;
		internal static bool finger;
		internal static TouchPhase phase;
		internal static bool escape;

		public static Vector3 acceleration { get { return tilt; } }
		public static int touchCount { get { return finger ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			Touch touch = new Touch();
			touch.phase = phase;
			return touch;
		}

		/// <summary>
		/// True only in the frame the key went down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Escape && escape;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Kept in memory for the run only.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, float> values = new Dictionary<string, float>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }

		public static float GetFloat(string key)
		{
			float value;
			values.TryGetValue(key, out value);
			return value;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Host.pendingLevel = index;
		}

		public static void Quit()
		{
			Host.Quitting = true;
		}
	}

	public static class Screen
	{
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
