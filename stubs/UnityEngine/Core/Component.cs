// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (messages and coroutines run by Host).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _go;

        public GameObject gameObject => _go;
        public Transform transform => _go.transform;
        public override string name { get => _go.name; set => _go.name = value; }

        public T GetComponent<T>() => _go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Host.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => _enabled && _go != null && _go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _enableSent, _started;
        internal readonly List<Coroutine> _routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void StopAllCoroutines()
        {
            foreach (var c in _routines) c._done = true;
        }

        /// Stops the coroutines running the iterator method of that name.
        public void StopCoroutine(string methodName)
        {
            // Unity's string form stops only coroutines started by name, while this one stops any
            // routine whose outermost iterator's type name begins with < and the method name.
            foreach (var c in _routines) if (System.Linq.Enumerable.LastOrDefault(c._stack)?.GetType().Name.StartsWith("<" + methodName + ">") == true) c._done = true;
        }
    }
}
