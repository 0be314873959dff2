using System.IO;
using UnityEngine;

namespace Evdenex
{
    /// <summary>
    /// Loads one asset from Resources on first use and keeps it.
    /// </summary>
    public class WResourcesCache<T> where T : Object
    {
        readonly string _path;
        T _asset;

        public WResourcesCache(string path, string assetName)
        {
            _path = Path.Combine(path, assetName).Replace('\\', '/');
        }

        public T Load => _asset != null ? _asset : _asset = Resources.Load<T>(_path);
    }
}
