// A plain stand-in for the Unity engine: immediate-mode GUI that lists what each frame drew.
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		// What OnGUI drew in the last frame, with screen rects.
		internal static List<Drawn> drawn = new List<Drawn>();
		private static Vector2 group;
		public static GUISkin skin = new GUISkin();
		public static Color color = new Color(1, 1, 1, 1);
		public static Matrix4x4 matrix;

		/// <summary>
		/// Keeps only the latest group's corner and does no clipping, so nested groups do not add
		/// up as they do in Unity.
		/// </summary>
		public static void BeginGroup (Rect position) {
			group = new Vector2(position.x, position.y);
		}

		public static void EndGroup () {
			group = new Vector2(0, 0);
		}

		public static void Box (Rect position, string text) {
			Draw("Box", position, text);
		}

		public static bool Button (Rect position, string text) {
			Rect r = Draw("Button", position, text).rect;
			Vector2 click = Input.click.GetValueOrDefault(new Vector2(-1, -1));
			return click.x >= r.x && click.x < r.x + r.width && click.y >= r.y && click.y < r.y + r.height;
		}

		/// <summary>
		/// Returns the text unchanged because no typing reaches it, unlike Unity, which returns the
		/// edited text.
		/// </summary>
		public static string TextField (Rect position, string text) {
			Draw("TextField", position, text);
			return text;
		}

		public static void DrawTexture (Rect position, Texture2D image) {
			Draw("DrawTexture", position, image.name);
		}

		static Drawn Draw (string kind, Rect position, string text) {
			Drawn item = new Drawn { kind = kind, text = text, rect = new Rect(position.x + group.x, position.y + group.y, position.width, position.height), angle = matrix.angle, alpha = color.a };
			drawn.Add(item);
			return item;
		}

		internal class Drawn {
			internal string kind, text;
			internal Rect rect;
			internal float angle, alpha;

			public override string ToString () {
				return $"{kind} {rect} turn {angle:0.#} alpha {alpha:0.##} \"{text.Replace("\n", "\\n")}\"";
			}
		}
	}

	public class GUISkin {
		public GUIStyle box = new GUIStyle();
	}

	public class GUIStyle {
		public bool wordWrap;
	}

	public static class GUIUtility {
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) {
			GUI.matrix.angle += angle;
		}
	}

	public class Texture2D : Object {
		public Texture2D (int width, int height) {
		}
	}
}
