// Stand-in for the Unity engine: sound and cameras. Nothing is heard or drawn.
namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float pitch = 1;

		/// <summary>
		/// The last clip that PlayOneShot played, since nothing is heard.
		/// </summary>
		public AudioClip lastOneShot;

		public bool isPlaying { get; protected set; }

		public void PlayOneShot (AudioClip clip) {
			lastOneShot = clip;
		}

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Camera : Component {
		public bool enabled = true;
	}
}
