// Stand-in for UnityEngine.ParticleSystem (Unity engine): keeps whether it plays; emits nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren = true) { Each(withChildren, p => p.isPlaying = true); }
		public void Stop(bool withChildren = true) { Each(withChildren, p => p.isPlaying = false); }
		public void Clear(bool withChildren = true) { }
		/// <summary>
		/// Here this only echoes isPlaying, while in Unity particles still alive after Stop keep it
		/// true.
		/// </summary>
		public bool IsAlive(bool withChildren = true) { return isPlaying; }

		void Each(bool withChildren, System.Action<ParticleSystem> action)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) action(p);
		}
	}
}
