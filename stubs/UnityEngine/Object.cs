// Stand-in for the Unity engine: objects, components and the transform tree, with only the members
// that the game calls. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }

		internal virtual bool alive {
			get { return true; }
		}

		public static implicit operator bool (Object obj) {
			return obj != null && obj.alive;
		}

		public static Object Instantiate (Object original) {
			Transform source = (original as GameObject ?? ((Component)original).gameObject).transform;
			return Instantiate(original, source.position, source.rotation);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Component, Component> clones = new Dictionary<Component, Component>();
			GameObject clone = Clone(source, null, clones);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component component in clones.Values) {
				Engine.Call(component, "Awake");
			}
			return original is GameObject ? clone : clones[(Component)original];
		}

		/// <summary>
		/// Clones the whole hierarchy. Each component is made anew and gets the original's public
		/// instance fields, as Unity copies serialized fields. The clone is live, so Instantiate runs
		/// Awake on it.
		/// </summary>
		static GameObject Clone (GameObject source, Transform parent, Dictionary<Component, Component> clones) {
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.transform.parent = parent;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			foreach (Component component in source.components) {
				Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
				// Only public instance fields are copied, and a field that points into the source
				// hierarchy keeps pointing there; Unity also copies private [SerializeField]
				// fields and points such references at the clone's own parts.
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					field.SetValue(copy, field.GetValue(component));
				}
				clone.Add(copy);
				clones[component] = copy;
			}
			foreach (Transform child in source.transform.children) {
				Clone(child.gameObject, clone.transform, clones);
			}
			return clone;
		}

		public static void Destroy (Object obj) {
			// Destruction takes effect at once here, and a component passed in is ignored; Unity
			// removes the object at the end of the frame and can destroy a lone component.
			GameObject gameObject = obj as GameObject;
			if (!gameObject) return;
			gameObject.destroyed = true;
			if (gameObject.transform._parent != null) gameObject.transform._parent.children.Remove(gameObject.transform);
			foreach (Transform child in gameObject.transform.children.ToArray()) {
				Destroy(child.gameObject);
			}
			foreach (Component component in gameObject.components) {
				Engine.Call(component, "OnDestroy");
			}
			Engine.objects.Remove(gameObject);
		}

		public static void Destroy (Object obj, float t) {
			Engine.timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static T FindObjectOfType<T> () where T : Object {
			foreach (T found in FindObjectsOfType<T>()) {
				return found;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			List<T> found = new List<T>();
			foreach (GameObject gameObject in Engine.objects) {
				foreach (Component component in gameObject.components) {
					// Only components are collected, so asking for GameObject finds nothing here,
					// while Unity returns the GameObjects.
					if (component is T) found.Add((T)(Object)component);
				}
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool live;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();
		protected Transform _transform;

		public GameObject (string name) : this(name, true) {
		}

		internal GameObject (string name, bool live) {
			this.name = name;
			this.live = live;
			_transform = new Transform();
			_transform._gameObject = this;
			if (live) Engine.objects.Add(this);
		}

		internal override bool alive {
			get { return !destroyed; }
		}

		public Transform transform {
			get { return _transform; }
		}

		internal void Add (Component component) {
			component._gameObject = this;
			components.Add(component);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			Add(component);
			if (live) Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T> () {
			foreach (Component component in components) {
				if (component is T) return (T)(object)component;
			}
			return default(T);
		}

		public T GetComponentInChildren<T> () {
			T found = GetComponent<T>();
			foreach (Transform child in transform.children) {
				if (found != null) break;
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}
	}

	public class Component : Object {
		internal GameObject _gameObject;

		internal override bool alive {
			get { return _gameObject != null && _gameObject.alive; }
		}

		public GameObject gameObject {
			get { return _gameObject; }
		}

		public Transform transform {
			get { return _gameObject.transform; }
		}

		public string tag {
			get { return _gameObject.tag; }
		}

		public T GetComponent<T> () {
			return _gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T> () {
			return _gameObject.GetComponentInChildren<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	/// <summary>
	/// Keeps its place relative to its parent, so children follow it. position and rotation are in
	/// world space; scale is not kept.
	/// </summary>
	public class Transform : Component {
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		internal Transform _parent;

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : _parent.rotation.inverse * (value - _parent.position); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value.unit : _parent.rotation.inverse * value.unit; }
		}

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 oldPosition = position;
				Quaternion oldRotation = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (_parent != null) _parent.children.Add(this);
				position = oldPosition;
				rotation = oldRotation;
			}
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public void Rotate (Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public Transform Find (string name) {
			// Only a direct child with exactly this name matches; Unity's Find also follows paths
			// separated by '/'.
			return children.Find(child => child.gameObject.name == name);
		}
	}
}
