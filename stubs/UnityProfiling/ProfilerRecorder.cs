// Stand-in for Unity.Profiling ProfilerRecorder and ProfilerCategory (memory counters read from the .NET process).
using System;

namespace Unity.Profiling
{
    public readonly struct ProfilerCategory
    {
        public static ProfilerCategory Memory => default;
    }

    public readonly struct ProfilerRecorder
    {
        readonly string _statName;

        ProfilerRecorder(string statName) { _statName = statName; }

        public static ProfilerRecorder StartNew(ProfilerCategory category, string statName) => new ProfilerRecorder(statName);

        /// <summary>Bytes: the process working set for "System ..." counters, the managed heap otherwise.</summary>
        public long LastValue => _statName != null && _statName.StartsWith("System") ? Environment.WorkingSet : GC.GetTotalMemory(false);

        /// <summary>Releases the recorder; the stand-in holds nothing native.</summary>
        public void Dispose() { }
    }
}
