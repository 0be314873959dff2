// The start's scene list: each scene's builder puts up the objects its scene file would hold.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static readonly List<(string shortName, string name, Action build)> All = new List<(string, string, Action)>();

        public static IEnumerable<string> ShortNames => All.Select(s => s.shortName);

        static void Add(string shortName, string name, Action build) => All.Add((shortName, name, build));

        /// Wires scene loads to the builders, then loads the scene named by its short name (intro, menu, game, ...).
        public static bool Open(string shortName)
        {
            if (All.Count == 0) Register();
            var scene = All.FirstOrDefault(s => s.shortName == shortName);
            if (scene.name == null) return false;
            Host.BuildScenes.Clear();
            Host.BuildScenes.AddRange(All.Select(s => s.name));
            Host.OnLoadScene = Build;
            Host.LoadScene(scene.name);
            Host.Step(Host.FrameStep);
            return true;
        }

        static void Build(string name)
        {
            Console.WriteLine($"[scene] {name}");
            All.First(s => s.name == name).build();
        }

        /// A new object, under the parent if one is given.
        public static GameObject Go(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        /// Adds the component and sets its inspector values (public or serialized private fields) by name.
        public static T Add<T>(GameObject go, params (string field, object value)[] values) where T : Component
        {
            var c = go.GetComponent<T>() ?? go.AddComponent<T>();
            return Set(c, values);
        }

        public static T Set<T>(T target, params (string field, object value)[] values)
        {
            foreach (var (field, value) in values)
            {
                FieldInfo f = null;
                for (var t = target.GetType(); f == null && t != null; t = t.BaseType)
                    f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f == null) throw new MissingFieldException(target.GetType().Name, field);
                f.SetValue(target, value);
            }
            return target;
        }
    }
}
