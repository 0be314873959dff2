using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Solmeren
{
    /// <summary>
    /// Exposes a particle system through Fx, made from the prefab under the parent.
    /// </summary>
    public class SolmerenFxLoader
    {
        ParticleSystem _prefab;
        Transform _parent;

        public SolmerenFxLoader(ParticleSystem prefab, Transform parent)
        {
            _prefab = prefab;
            _parent = parent;
            _fx = Object.Instantiate(_prefab, _parent);
        }

        ParticleSystem _fx;
        public ParticleSystem Fx => _fx;
    }
}
