// Stand-in for UnityEngine.ParticleSystem (play state and play count; nothing is emitted).
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool _loop = true;
        bool _playOnAwake = true;

        public bool isPlaying { get; private set; }
        /// <summary>How many times Play was called.</summary>
        public int playCount { get; private set; }

        public MainModule main => new MainModule(this);

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            isPlaying = true;
            playCount++;
            if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>()) if (ps != this) ps.Play(false);
        }

        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>()) if (ps != this) ps.Stop(false);
        }

        public struct MainModule
        {
            readonly ParticleSystem _ps;
            internal MainModule(ParticleSystem ps) { _ps = ps; }

            public bool loop { get => _ps._loop; set => _ps._loop = value; }
            public bool playOnAwake { get => _ps._playOnAwake; set => _ps._playOnAwake = value; }
        }
    }
}
