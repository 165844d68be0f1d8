// Stands in for UnityEngine.AudioSource and AudioClip: play state and time only, no sound.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length => frequency > 0 ? (float)samples / frequency : 0f;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		// Seconds into the clip; audio runs on real time, not scaled time.
		public float time;
		public bool isPlaying { get; private set; }

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook()
		{
			Engine.AfterUpdate += () =>
			{
				foreach (AudioSource s in Engine.All<AudioSource>())
					if (s.isPlaying && s.IsAlive) s.Tick(Time.unscaledDeltaTime);
			};
		}

		public void Play()
		{
			time = 0f;
			isPlaying = clip != null;
		}
		public void Stop() { isPlaying = false; time = 0f; }
		public void Pause() { isPlaying = false; }

		// A clip that does not loop ends by itself.
		void Tick(float dt)
		{
			if (clip == null) { Stop(); return; }
			time += dt;
			if (time < clip.length) return;
			if (loop) time = clip.length > 0f ? time % clip.length : 0f;
			else Stop();
		}
	}
}
