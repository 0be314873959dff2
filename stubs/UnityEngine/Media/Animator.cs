// Stand-in for UnityEngine.Animator (records the parameters set).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _params = new Dictionary<string, bool>();

        public IReadOnlyDictionary<string, bool> parameters => _params;

        /// <summary>
        /// Stores any name, where Unity warns when the controller has no such parameter.
        /// </summary>
        public void SetBool(string name, bool value) => _params[name] = value;
    }
}
