// Stand-in for the Unity engine, not Unity itself: the part that Unity runs for a game, driven here by the host:
// the scenes it registers, the frame loop, the scripts' messages, coroutines and trigger boxes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// The builders of the scenes, by build index: each creates the objects that scene holds.
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static HashSet<string> keysDown = new HashSet<string>();
		static HashSet<string> keysPressed = new HashSet<string>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		internal static int frames, activeScene;
		internal static int? pendingScene;
		internal static bool building;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
		}

		// Starts afresh on a scene, as the player opening the game: no OnLevelWasLoaded for this first one.
		public static void Open(int buildIndex) {
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			touching.Clear();
			keysPressed.Clear();
			frames = 0;
			pendingScene = null;
			Load(buildIndex);
		}

		// A prefab stays out of the scene, as Unity keeps it as an asset, until Instantiate copies it in.
		public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

		// The key is down in the next frame.
		public static void Press(string key) => keysPressed.Add(key);

		public static void Run(float seconds) {
			for (float end = Time.time + seconds; Time.time < end - 0.0001f;) Frame();
		}

		public static void Frame() {
			frames++;
			keysDown = keysPressed;
			keysPressed = new HashSet<string>();
			foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
				if (!script.started && script.gameObject.activeInHierarchy) {
					script.started = true;
					Send(script, "Start");
				}
			foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
				if (script.started && script.gameObject.activeInHierarchy) Send(script, "Update");
			routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
			foreach (Routine routine in routines.ToArray())
				if (routines.Contains(routine) && routine.resumeAt <= Time.time + 0.0001f) Step(routine);
			Triggers();
			foreach (GameObject gameObject in doomed) {
				gameObject.transform.SetParent(null, false);
				Kill(gameObject);
			}
			doomed.Clear();
			if (pendingScene is int buildIndex) {
				pendingScene = null;
				foreach (GameObject gameObject in objects.ToArray())
					if (!Root(gameObject).keep) Kill(gameObject);
				Load(buildIndex);
				foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>()) Send(script, "OnLevelWasLoaded", buildIndex);
			}
		}

		// Builds the scene, then wakes what it holds once the whole scene exists.
		static void Load(int buildIndex) {
			activeScene = buildIndex;
			int first = objects.Count;
			building = true;
			Scenes[buildIndex]();
			building = false;
			foreach (GameObject gameObject in objects.Skip(first).ToList())
				if (gameObject.transform.parent == null) EnableTree(gameObject);
		}

		internal static void EnableTree(GameObject gameObject) {
			if (!gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray()) Enable(script);
			foreach (Transform child in gameObject.transform) EnableTree(child.gameObject);
		}

		internal static void Enable(MonoBehaviour script) {
			if (!script.awoken) {
				script.awoken = true;
				Send(script, "Awake");
			}
			Send(script, "OnEnable");
		}

		// Calls the script's method of that name, whatever its access, if it has one.
		internal static void Send(MonoBehaviour script, string message, params object[] args) {
			for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				MethodInfo method = type.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null) {
					method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}

		internal static void Step(Routine routine) {
			routines.Remove(routine);
			if (!routine.steps.MoveNext() || !routine.owner.gameObject.activeInHierarchy) return;
			routine.resumeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
			routines.Add(routine);
		}

		// Boxes of size x scale at their world positions; two that start to overlap both get OnTriggerEnter.
		static void Triggers() {
			BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
					if (Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
			List<(BoxCollider, BoxCollider)> entered = now.Where(pair => !touching.Contains(pair)).ToList();
			touching = now;
			foreach ((BoxCollider a, BoxCollider b) in entered) {
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
			}
		}

		static bool Overlap(BoxCollider a, BoxCollider b) {
			Vector3 gap = a.transform.position - b.transform.position;
			Vector3 reach = (Vector3.Scale(a.size, a.transform.localScale) + Vector3.Scale(b.size, b.transform.localScale)) * 0.5f;
			return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
		}

		static void Kill(GameObject gameObject) {
			gameObject.destroyed = true;
			objects.Remove(gameObject);
			foreach (Transform child in gameObject.transform) Kill(child.gameObject);
		}

		static GameObject Root(GameObject gameObject) =>
			gameObject.transform.parent == null ? gameObject : Root(gameObject.transform.parent.gameObject);
	}
}
