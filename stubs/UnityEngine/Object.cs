// A stand-in for the Unity engine: objects, the scene hierarchy and the messages sent to scripts,
// with only the members that the game's scripts, its host and its tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;
		internal bool destroyed;

		// A destroyed object counts as null, as in the engine.
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Clones a GameObject with its children: new components whose public and [SerializeField]
		/// fields are copied, references inside the clone pointing at the clone's own parts.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			var copy = ((GameObject)original).Copy(map);
			foreach (var pair in map) {
				if (pair.Key is Component c && c is not Transform) CopyFields(c, (Component)pair.Value, map);
			}
			copy.transform.position = position;
			copy.Enter();
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (var t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					var value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
					else if (value is Array array) value = array.Clone();
					f.SetValue(to, value);
				}
			}
		}

		/// <summary>Destroys the object and its children at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			Application.doomed.Add((GameObject)obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return Application.live.SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
		}

		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer>();

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : Component {
			return Hierarchy().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c is not null);
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Application.live.Where(g => g.tag == tag).ToArray();
		}

		internal List<GameObject> Hierarchy() {
			var all = new List<GameObject> { this };
			foreach (var child in transform.children) all.AddRange(child.gameObject.Hierarchy());
			return all;
		}

		internal GameObject Copy(Dictionary<Object, Object> map) {
			var copy = new GameObject(name) { tag = tag };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.eulerAngles = transform.eulerAngles;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (var c in components) {
				var component = (Component)Activator.CreateInstance(c.GetType());
				component.gameObject = copy;
				copy.components.Add(component);
				map[c] = component;
			}
			foreach (var child in transform.children) child.gameObject.Copy(map).transform.Attach(copy.transform);
			return copy;
		}

		/// <summary>Puts the object and its children in the scene: Awake, then OnEnable.</summary>
		internal void Enter() {
			var all = Hierarchy();
			Application.live.AddRange(all);
			foreach (var b in all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) {
				b.Send("Awake");
				if (b.enabled) b.Send("OnEnable");
			}
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {

		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool started;

		// Messages are the scripts' own methods, private ones included, called by name.
		internal void Send(string message) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	/// <summary>Positions without rotation or scale: a child keeps its offset from its parent.</summary>
	public class Transform : Component {

		public Vector3 localPosition;
		public Vector3 eulerAngles;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				var world = position;
				Attach(value);
				position = world;
			}
		}

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		internal void Attach(Transform newParent) {
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}
	}
}
