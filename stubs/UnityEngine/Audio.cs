// Stand-in for Unity's audio: an AudioSource holds its clip, whether it was told to play and the last one-shot clip; nothing sounds.
namespace UnityEngine {
	public class AudioClip : Object { }

	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public AudioClip oneShotClip;

		public void PlayOneShot(AudioClip clip) { oneShotClip = clip; }
	}
}
