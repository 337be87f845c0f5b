// A plain stand-in for the Unity engine: objects, components, behaviours and the transform.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Only a GameObject can be destroyed here; a component throws InvalidCastException, where
		/// Unity removes just that component.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.doomed.Add((GameObject) obj);
		}

		public static Object Instantiate (Object original) {
			Transform from = ((GameObject) original).transform;
			return Instantiate(original, from.position, from.rotation);
		}

		/// <summary>
		/// Only this object is copied, not its children, which Unity clones along with it.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject prefab = (GameObject) original, copy = new GameObject();
			copy.name = prefab.name;
			copy.tag = prefab.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = prefab.transform.localScale;
			foreach (Component component in prefab.components) {
				Component clone = (Component) component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.Wake();
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print (object message) {
			Debug.Log(message);
		}

		// Unity calls a script's messages by name, private ones too.
		internal void Call (string message, object argument = null) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { argument });
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool live = true, awake;
		private bool _active = true;

		public GameObject () {
			transform = new Transform();
			transform.gameObject = this;
			Engine.scene.Add(this);
		}

		public bool active {
			get { return _active; }
			set {
				_active = value;
				Wake();
			}
		}

		public void SetActiveRecursively (bool state) {
			active = state;
			foreach (Transform child in transform.children) {
				child.gameObject.SetActiveRecursively(state);
			}
		}

		/// <summary>
		/// The transform is kept outside this list, so GetComponent&lt;Transform&gt;() gives null
		/// here, while Unity returns the transform.
		/// </summary>
		public T GetComponent<T> () where T : Component {
			return (T) components.Find(component => component is T);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SendMessage (string message, object argument = null) {
			foreach (Component component in components.ToArray()) {
				(component as MonoBehaviour)?.Call(message, argument);
			}
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.scene.Find(obj => obj.active && obj.tag == tag);
		}

		// Awake, once, when the object first comes alive in the scene.
		internal void Wake () {
			if (!live || !_active || awake || Engine.loading) {
				return;
			}
			awake = true;
			SendMessage("Awake");
		}
	}

	public class Transform : Component {
		private Vector3 _position;
		private Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.Euler(Vector3.zero);
		public Vector3 localScale = new Vector3(1, 1, 1);

		// The stand-in keeps world positions; a child follows its parent's moves.
		public Vector3 position {
			get { return _position; }
			set {
				Vector3 move = value - _position;
				_position = value;
				foreach (Transform child in children) {
					child.position += move;
				}
			}
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Transform parent {
			get { return _parent; }
			set {
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
			}
		}

		public void Rotate (Vector3 eulerAngles) {
			rotation = rotation * Quaternion.Euler(eulerAngles);
		}

		public void Translate (Vector3 translation) {
			position += rotation * translation;
		}

		public Transform FindChild (string path) {
			Transform found = this;
			foreach (string name in path.Split('/')) {
				// A missing name before the path's end makes the next search throw here, where
				// Unity returns null.
				found = found.children.Find(child => child.name == name);
			}
			return found;
		}
	}
}
