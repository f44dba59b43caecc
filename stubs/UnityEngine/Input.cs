// Stand-in for the Unity engine's input. The host sets the tilt, the touches and the keys for each
// frame, as a phone would give them.
namespace UnityEngine {
	public enum TouchPhase {
		Began,
		Stationary
	}

	/// <summary>
	/// position is in screen pixels from the bottom-left corner.
	/// </summary>
	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode {
		None,
		Escape
	}

	public static class Input {
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];

		/// <summary>
		/// The key that went down this frame, and the one that came up.
		/// </summary>
		public static KeyCode keyDown;
		public static KeyCode keyUp;

		public static int touchCount {
			get { return touches.Length; }
		}

		public static bool GetKeyDown (KeyCode key) {
			return key == keyDown;
		}

		public static bool GetKeyUp (KeyCode key) {
			return key == keyUp;
		}
	}
}
