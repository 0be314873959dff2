/*
 * Holds one Current string that any caller can read but only internal code sets.
 */
using Unity.Services.Core.Internal;

namespace Unity.Services.Core.Environments.Internal
{
    internal class Environments : IEnvironments, IServiceComponent
    {
        private string _current;
        /// <summary>
        /// Null until first set.
        /// </summary>
        public string Current { get => _current; internal set => _current = value; }
    }
}
