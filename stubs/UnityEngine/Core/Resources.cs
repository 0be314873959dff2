// Stand-in for UnityEngine.Resources, TextAsset and JsonUtility (files under Resources.Root, prefabs registered by the host, JSON through System.Text.Json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> _registered = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> _loaded = new Dictionary<(string, Type), Object>();

        /// Makes a prefab (or other object) loadable at path; a GameObject becomes an asset (no messages, not in the scene).
        public static void Register(string path, Object obj)
        {
            _registered[path] = Host.Prefab(obj);
        }

        internal static void Clear()
        {
            _registered.Clear();
            _loaded.Clear();
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// Registered objects first; ScriptableObjects from <Root>/<path>.json, TextAssets from the file, other assets (sprites, clips, textures) as blank placeholders named after the path.
        public static Object Load(string path, Type type)
        {
            if (_registered.TryGetValue(path, out var reg))
            {
                var go = reg as GameObject ?? (reg as Component)?.gameObject;
                return type.IsInstanceOfType(reg) ? reg : type == typeof(GameObject) ? go : typeof(Component).IsAssignableFrom(type) ? go?.GetComponent(type) : null;
            }
            if (_loaded.TryGetValue((path, type), out var done)) return done;
            Object r = null;
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var file = Path.Combine(Root, path + ".json");
                if (File.Exists(file))
                {
                    r = ScriptableObject.CreateInstance(type);
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(file), r);
                }
            }
            else if (type == typeof(TextAsset))
            {
                var dir = Path.GetDirectoryName(Path.Combine(Root, path));
                // Any file named after the path's last part followed by a dot and any extension is
                // read as text here, while Unity makes TextAssets only from its text file types,
                // so for example a .png would not load as one.
                var file = Directory.Exists(dir) ? Directory.EnumerateFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file != null) r = new TextAsset(File.ReadAllText(file));
            }
            else if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                r = (Object)Host.New(type);
            if (r == null) return null;
            r.name = Path.GetFileName(path);
            return _loaded[(path, type)] = r;
        }

        /// Registered objects under the folder, then the files in <Root>/<path>.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            foreach (var key in _registered.Keys)
                if ((path.Length == 0 || key.StartsWith(path.TrimEnd('/') + "/")) && Load(key, typeof(T)) is T t) list.Add(t);
            var dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                foreach (var file in Directory.GetFiles(dir).OrderBy(f => f))
                    if (Load(Path.Combine(path, Path.GetFileNameWithoutExtension(file)).Replace('\\', '/'), typeof(T)) is T t && !list.Contains(t)) list.Add(t);
            return list.ToArray();
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// Unity's rules: fields only (public or [SerializeField]); references to UnityEngine.Object are left out.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UseFields } },
        };
        static readonly JsonSerializerOptions Pretty = new JsonSerializerOptions(Options) { WriteIndented = true, IndentSize = 4 };

        static void UseFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            foreach (var f in Host.SerializedFields(info.Type))
            {
                if (IsReference(f.FieldType)) continue;
                var p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = f.GetValue;
                p.Set = f.SetValue;
                info.Properties.Add(p);
            }
            if (!info.Type.IsAbstract && !info.Type.IsValueType) info.CreateObject = () => Host.New(info.Type);
        }

        static bool IsReference(Type t) =>
            typeof(Object).IsAssignableFrom(t) || t.IsArray && IsReference(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsReference(t.GetGenericArguments()[0]);

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? Pretty : Options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);

        /// Sets the fields named in the JSON; the others keep their values.
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using var doc = JsonDocument.Parse(json);
            foreach (var f in Host.SerializedFields(objectToOverwrite.GetType()))
                if (!IsReference(f.FieldType) && doc.RootElement.TryGetProperty(f.Name, out var v))
                    f.SetValue(objectToOverwrite, v.Deserialize(f.FieldType, Options));
        }
    }
}
