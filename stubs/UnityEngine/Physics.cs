// Stand-in for the Unity engine's physics: box colliders, raycasts and the overlaps that Engine.Frame
// turns into OnTriggerEnter and OnCollisionEnter. There is no rigid-body motion.
using System;

namespace UnityEngine {
	public abstract class Collider : Component {
		public bool isTrigger;

		/// <summary>
		/// The box in world space.
		/// </summary>
		public abstract Bounds bounds { get; }
	}

	/// <summary>
	/// Its world box follows the object's position and ignores its rotation.
	/// </summary>
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds {
			get { return new Bounds(transform.position + center, size); }
		}
	}

	/// <summary>
	/// velocity is only stored.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Collision {
		public Collider collider;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance, int layerMask) {
			RaycastHit hitInfo;
			return Raycast(origin, direction, out hitInfo, maxDistance, layerMask);
		}

		/// <summary>
		/// Returns the nearest box on a layer in layerMask. A box that the ray starts inside is not hit.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			direction = direction / (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			float nearest = maxDistance;
			foreach (Collider collider in Object.FindObjectsOfType<Collider>()) {
				if ((layerMask & (1 << collider.gameObject.layer)) == 0) continue;
				float distance = Enter(collider.bounds, origin, direction);
				if (distance >= 0 && distance <= nearest) {
					nearest = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// The distance at which the ray enters the box, or -1 when it misses it or starts inside it.
		/// </summary>
		static float Enter (Bounds box, Vector3 origin, Vector3 direction) {
			float[] o = { origin.x, origin.y, origin.z };
			float[] d = { direction.x, direction.y, direction.z };
			float[] min = { box.min.x, box.min.y, box.min.z };
			float[] max = { box.max.x, box.max.y, box.max.z };
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (o[i] < min[i] || o[i] > max[i]) return -1;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i];
				float t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near >= 0 && near <= far ? near : -1;
		}

		internal static bool Overlap (Bounds a, Bounds b) {
			return a.min.x <= b.max.x && a.max.x >= b.min.x
				&& a.min.y <= b.max.y && a.max.y >= b.min.y
				&& a.min.z <= b.max.z && a.max.z >= b.min.z;
		}
	}
}
