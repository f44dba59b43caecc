// Stand-in for the Unity engine's player loop. This is the host's part, not Unity API: the start calls
// Frame once a frame, as Unity's player would.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float deltaTime = 1f / 30f;

		public static int frameCount { get; private set; }

		/// <summary>
		/// The live objects that are not destroyed, in the order they were made.
		/// </summary>
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		static HashSet<KeyValuePair<Collider, Collider>> _touching = new HashSet<KeyValuePair<Collider, Collider>>();

		/// <summary>
		/// A template (prefab) is not live: no Awake, Start or Update, and no hits, until Instantiate
		/// makes a live clone of it.
		/// </summary>
		public static GameObject Template (string name) {
			return new GameObject(name, false);
		}

		/// <summary>
		/// Destroys every live object and starts time again, as a new run of the program would.
		/// </summary>
		public static void Reset () {
			foreach (GameObject gameObject in objects.ToArray()) {
				Object.Destroy(gameObject);
			}
			timedDestroys.Clear();
			_touching.Clear();
			frameCount = 0;
			Application.quitRequested = false;
		}

		/// <summary>
		/// Runs Start for the behaviours not yet started, then Update, LateUpdate, the collisions and
		/// the timed Destroys, and then advances Time.
		/// </summary>
		public static void Frame () {
			List<MonoBehaviour> behaviours;
			while ((behaviours = Behaviours(false)).Count > 0) {
				foreach (MonoBehaviour behaviour in behaviours) {
					behaviour.started = true;
					if (behaviour) Call(behaviour, "Start");
				}
			}
			behaviours = Behaviours(true);
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour) Call(behaviour, "Update");
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour) Call(behaviour, "LateUpdate");
			}
			Collide();
			foreach (KeyValuePair<Object, float> destroy in timedDestroys.ToArray()) {
				if (destroy.Value <= Time.time) {
					Object.Destroy(destroy.Key);
					timedDestroys.Remove(destroy);
				}
			}
			frameCount++;
		}

		static List<MonoBehaviour> Behaviours (bool started) {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (behaviour.started == started) behaviours.Add(behaviour);
			}
			return behaviours;
		}

		/// <summary>
		/// When two boxes start to overlap, both objects get OnTriggerEnter if either box is a trigger,
		/// and OnCollisionEnter otherwise.
		/// </summary>
		static void Collide () {
			Collider[] colliders = Object.FindObjectsOfType<Collider>();
			HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i];
					Collider b = colliders[j];
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					if (!a || !b || !Physics.Overlap(a.bounds, b.bounds)) continue;
					touching.Add(pair);
					if (_touching.Contains(pair)) continue;
					if (a.isTrigger || b.isTrigger) {
						Send(a.gameObject, "OnTriggerEnter", b);
						Send(b.gameObject, "OnTriggerEnter", a);
					} else {
						Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
						Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			}
			_touching = touching;
		}

		static void Send (GameObject gameObject, string message, object argument) {
			foreach (Component component in gameObject.components.ToArray()) {
				if (component) Call(component, message, argument);
			}
		}

		/// <summary>
		/// Calls the named method of a behaviour, public or not, when it has one.
		/// </summary>
		internal static void Call (Component component, string message, params object[] arguments) {
			if (!(component is MonoBehaviour)) return;
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method != null) method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}
	}
}
