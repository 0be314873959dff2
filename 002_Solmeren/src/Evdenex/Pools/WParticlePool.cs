using System.Collections.Generic;
using UnityEngine;

namespace Evdenex.TwoDee
{
    public class ParticlePack
    {
        public Transform Transform;
        public ParticleSystem P;
    }

    /// <summary>
    /// Copies of one particle prefab (loaded from Resources) under a parent; Get hands out a copy
    /// that is not playing, making one when all are busy.
    /// </summary>
    public class WParticlePool
    {
        readonly string _path;
        ParticleSystem _prefab;
        Transform _parent;
        readonly List<ParticlePack> _packs = new List<ParticlePack>();

        public WParticlePool(string resourcePath, Transform parent)
        {
            _path = resourcePath;
            _parent = parent;
        }

        public ParticlePack Get()
        {
            var pack = _packs.Find(p => p.P != null && !p.P.isPlaying);
            if (pack != null)
                return pack;
            if (_prefab == null)
                _prefab = Resources.Load<ParticleSystem>(_path);
            var ps = Object.Instantiate(_prefab, _parent);
            pack = new ParticlePack { Transform = ps.transform, P = ps };
            _packs.Add(pack);
            return pack;
        }

        /// <summary>
        /// Moves the pool, and the copies made so far, under go.
        /// </summary>
        public void InjectTo(GameObject go)
        {
            _parent = go.transform;
            _packs.ForEach(p => p.Transform.SetParent(_parent));
        }
    }
}
