// A stand-in for the Unity engine: the frame loop, level loading, time, keys, random numbers and
// the log, with only the members that the game's scripts, its host and its tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Application {

		/// <summary>What the host builds for each level name: the scene's root objects.</summary>
		public static readonly Dictionary<string, Func<GameObject[]>> levels = new Dictionary<string, Func<GameObject[]>>();
		public static string loadedLevelName { get; private set; }
		public static bool quitRequested;

		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static string nextLevel;

		/// <summary>The level replaces the scene at the start of the next frame.</summary>
		public static void LoadLevel(string name) {
			nextLevel = name;
		}

		public static void Quit() {
			quitRequested = true;
		}

		public static void RunFrame() {
			if (nextLevel != null) {
				doomed.AddRange(live);
				DestroyDoomed();
				loadedLevelName = nextLevel;
				nextLevel = null;
				foreach (var root in levels[loadedLevelName]()) root.Enter();
			}
			Time.time += 0.02f;
			Input.NextFrame();
			List<MonoBehaviour> unstarted;
			while ((unstarted = Scripts().Where(b => !b.started).ToList()).Count > 0) {
				foreach (var b in unstarted) {
					b.started = true;
					b.Send("Start");
				}
			}
			foreach (var b in Scripts()) b.Send("FixedUpdate");
			foreach (var b in Scripts().Where(b => b.started)) b.Send("Update");
			DestroyDoomed();
		}

		static List<MonoBehaviour> Scripts() {
			return live.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		// Every OnDestroy runs before any of the objects counts as destroyed.
		static void DestroyDoomed() {
			while (doomed.Count > 0) {
				var all = doomed.Where(g => g).SelectMany(g => g.Hierarchy()).Distinct().ToList();
				doomed.Clear();
				foreach (var b in all.SelectMany(g => g.components).OfType<MonoBehaviour>()) b.Send("OnDestroy");
				foreach (var g in all) {
					g.transform.Attach(null);
					g.destroyed = g.transform.destroyed = true;
					g.components.ForEach(c => c.destroyed = true);
					live.Remove(g);
				}
			}
		}
	}

	public static class Time {

		public static float time { get; internal set; }
	}

	public enum KeyCode { Space, Escape, Q, UpArrow, DownArrow, RightArrow, LeftArrow }

	/// <summary>A pressed key is down in the next frame and released in the one after.</summary>
	public static class Input {

		static KeyCode? pressed, down, up;

		public static void Press(KeyCode key) {
			pressed = key;
		}

		internal static void NextFrame() {
			up = down;
			down = pressed;
			pressed = null;
		}

		public static bool GetKeyUp(KeyCode key) => up == key;

		public static bool anyKeyDown => down.HasValue;
	}

	public static class Random {

		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class Debug {

		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}

		// Nothing is drawn: there is no screen.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) {
		}
	}
}
