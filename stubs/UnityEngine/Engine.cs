// A plain stand-in for the Unity engine: the scene, the frame loop, time, input, screen, levels and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// The host's side: what Unity does between the scripts' calls.
	internal static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<Action> levels = new List<Action>();
		internal static int pending = -1;
		internal static bool loading;

		internal static void Frame () {
			if (pending >= 0) {
				Load();
			}
			Time.realtime += Time.step;
			// FixedUpdate runs exactly once per frame unless timeScale is 0; Unity runs it once
			// per elapsed fixed step, so zero or several times.
			if (Time.timeScale != 0) {
				Each("FixedUpdate");
			}
			Each("Update");
			GUI.drawn.Clear();
			GUI.color = new Color(1, 1, 1, 1);
			GUI.matrix = new Matrix4x4();
			Each("OnGUI");
			foreach (GameObject obj in doomed) {
				Remove(obj);
			}
			doomed.Clear();
		}

		static void Each (string message) {
			foreach (GameObject obj in scene.ToArray()) {
				foreach (Component component in obj.components.ToArray()) {
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && behaviour.enabled && obj.active && obj.live) {
						if (!behaviour.started) {
							behaviour.started = true;
							behaviour.Call("Start");
						}
						behaviour.Call(message);
					}
				}
			}
		}

		static void Remove (GameObject obj) {
			obj.live = false;
			scene.Remove(obj);
			foreach (Transform child in obj.transform.children) {
				Remove(child.gameObject);
			}
		}

		static void Load () {
			foreach (GameObject obj in scene.ToArray()) {
				Remove(obj);
			}
			Application.loadedLevel = pending;
			pending = -1;
			loading = true;
			levels[Application.loadedLevel]();
			loading = false;
			foreach (GameObject obj in scene.ToArray()) {
				obj.Wake();
			}
		}

		// A prefab is kept out of the scene: it never runs and is only copied.
		internal static GameObject Prefab (GameObject obj) {
			Remove(obj);
			return obj;
		}
	}

	public static class Time {
		internal const float step = 0.02f;
		internal static float realtime;
		public static float timeScale = 1;
		public static float deltaTime { get { return step * timeScale; } }
	}

	public static class Input {
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector2? click;
		public static Vector3 mousePosition;

		/// <summary>
		/// An unset axis reads 0 here; Unity throws for an axis its input settings lack.
		/// </summary>
		public static float GetAxis (string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}
	}

	public static class Screen {
		public static int width = 800, height = 600;
	}

	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel (int index) {
			Engine.pending = index;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}
}
