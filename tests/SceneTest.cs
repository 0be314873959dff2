using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// Opens a scene as the start builds it, with saves in a fresh folder, and types commands into it.
    public abstract class SceneTest : IDisposable
    {
        readonly TextWriter _console = Console.Out;
        readonly string _saves = Path.Combine(Path.GetTempPath(), "solmeren-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly StringWriter Out = new StringWriter();

        protected SceneTest()
        {
            Host.Reset();
            Application.persistentDataPath = _saves;
            Console.SetOut(Out);
        }

        protected void Open(string scene) => Assert.True(Scenes.Open(scene));

        /// Types the commands; returns what they printed.
        protected string Type(params string[] commands)
        {
            var from = Out.GetStringBuilder().Length;
            foreach (var command in commands) Commands.Run(command, Out);
            return Out.ToString().Substring(from);
        }

        /// What the screen shows now.
        protected string Shown() => Type("show");

        public void Dispose()
        {
            Console.SetOut(_console);
            Host.Reset();
            if (Directory.Exists(_saves)) Directory.Delete(_saves, true);
        }
    }
}
