// Stand-in for the Unity engine: the player's loop of levels and frames, time, input, screen and log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		// The levels by name, each built in code by the host
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static bool building;
		internal static List<Component> awaking = new List<Component>();
		private static string _next;

		public static string loadedLevelName { get; private set; }

		// Takes effect at the end of the frame
		public static void LoadLevel(string name)
		{
			_next = name;
		}

		// Begins a new game at the given level, with nothing kept from an earlier one
		public static void Start(string level)
		{
			GameObject.all.ForEach(g => g.dead = true);
			GameObject.all.Clear();
			Coroutine.running.Clear();
			AudioSource.played.Clear();
			Time.time = 0;
			Time.frameCount = 0;
			Input.Next(new string[0]);
			_next = null;
			Build(level);
		}

		public static void Quit()
		{
			Send("OnApplicationQuit");
		}

		// One frame with these keys held
		public static void Frame(params string[] keys)
		{
			Input.Next(keys);
			foreach (Behaviour behaviour in Object.FindObjectsOfType<Behaviour>())
			{
				if (behaviour.enabled && !behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			// FixedUpdate runs exactly once per frame here; Unity may run it several times in a
			// frame or not at all.
			Send("FixedUpdate");
			Physics2D.Step();
			Send("Update");
			Coroutine.RunAll();
			GUI.labels.Clear();
			Send("OnGUI");
			Time.time += Time.deltaTime;
			Time.frameCount++;
			if (_next != null)
			{
				string next = _next;
				_next = null;
				Build(next);
			}
		}

		// Runs a message on the started, enabled behaviours of active objects
		private static void Send(string message)
		{
			foreach (Behaviour behaviour in Object.FindObjectsOfType<Behaviour>())
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
					behaviour.Call(message);
		}

		private static void Build(string level)
		{
			foreach (GameObject gameObject in GameObject.all.Where(g => !g.kept))
				gameObject.dead = true;
			GameObject.all.RemoveAll(g => g.dead);
			building = true;
			levels[level]();
			building = false;
			loadedLevelName = level;
			List<Component> built = awaking;
			awaking = new List<Component>();
			built.ForEach(c => c.Call("Awake"));
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Every frame lasts a fixed sixtieth of a second here, while Unity measures each frame's
		/// real time.
		/// </summary>
		public static float deltaTime => 1f / 60;
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		UpArrow,
		DownArrow
	}

	// Keys by name: up, down, left, right, w, a, s, d, space, return
	public static class Input
	{
		private static HashSet<string> _held = new HashSet<string>();
		private static HashSet<string> _last = new HashSet<string>();

		internal static void Next(string[] keys)
		{
			_last = _held;
			_held = new HashSet<string>(keys);
		}

		public static bool anyKeyDown => _held.Any(k => !_last.Contains(k));

		public static bool GetKeyDown(string name) => _held.Contains(name) && !_last.Contains(name);

		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().Replace("Arrow", "").ToLower());

		// The button "Action" is space or return
		public static bool GetButton(string name) => name == "Action" && (_held.Contains("space") || _held.Contains("return"));

		public static bool GetButtonDown(string name) => name == "Action" && (GetKeyDown("space") || GetKeyDown("return"));

		public static float GetAxisRaw(string axis)
		{
			bool horizontal = axis == "Horizontal";
			return Held(horizontal ? "right" : "up", horizontal ? "d" : "w") - Held(horizontal ? "left" : "down", horizontal ? "a" : "s");
		}

		private static int Held(string arrow, string letter) => _held.Contains(arrow) || _held.Contains(letter) ? 1 : 0;
	}

	// The game's base resolution
	public static class Screen
	{
		public static int width { get { Object.NotConstructing("get_width"); return 512; } }
		public static int height { get { Object.NotConstructing("get_height"); return 288; } }
	}

	// Logs to standard error, so that standard output is the screen
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Mathf
	{
		public static int Max(params int[] values) => values.Max();
	}
}
