// A plain stand-in for the Unity engine: sound that plays for its clip's length, and renderers.
namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float) lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour {
		public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500, panLevel = 1;
		public int priority = 128;
		public AudioClip clip;
		internal AudioClip playing;
		private float startedAt;

		// Heard for the clip's length in frame time, whatever the timeScale.
		public bool isPlaying { get { return playing != null && Time.realtime - startedAt < playing.length; } }

		public void Play () {
			PlayOneShot(clip);
		}

		public void PlayOneShot (AudioClip clip) {
			playing = clip;
			startedAt = Time.realtime;
		}
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
	}
}
