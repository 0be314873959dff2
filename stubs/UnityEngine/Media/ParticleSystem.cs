// Stand-in for UnityEngine.ParticleSystem (play state; nothing is emitted).
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public MainModule main => default;

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            isPlaying = true;
            if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>()) if (ps != this) ps.Play(false);
        }

        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>()) if (ps != this) ps.Stop(false);
        }

        /// Settings the game writes and nothing reads back (nothing is emitted).
        public struct MainModule
        {
            public bool loop { get; set; }
            public bool playOnAwake { get; set; }
        }
    }
}
