// Stands in for UnityEngine.ParticleSystem: its play state (no particles); Play and Stop reach child systems too, as in Unity.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = true;
		}

		public void Stop()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = false;
		}
	}
}
