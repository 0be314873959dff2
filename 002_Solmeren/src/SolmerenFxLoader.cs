using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Solmeren
{
    /// <summary>
    /// Exposes a particle system through Fx; nothing here assigns it.
    /// </summary>
    public class SolmerenFxLoader
    {
        ParticleSystem _prefab;
        Transform _parent;

        ParticleSystem _fx;
        public ParticleSystem Fx => _fx;
    }
}
