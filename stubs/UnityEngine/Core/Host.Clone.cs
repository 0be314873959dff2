// Stand-in for Unity's Instantiate copy and serialization rules (which fields are serialized, how they are copied).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Host
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, List<FieldInfo>> _serialized = new Dictionary<Type, List<FieldInfo>>();

        /// Copies the object (a GameObject or Component: its whole tree; references inside the tree point at the copies).
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)New(original.GetType());
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var go = CloneTree(srcGo, map);
            foreach (var pair in map) if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            go.name = srcGo.name + "(Clone)";
            Transform src = srcGo.transform, t = go.transform;
            Vector3 pos = position ?? src.position;
            Quaternion rot = position.HasValue ? rotation : src.rotation;
            if (parent != null)
            {
                t._parent = parent;
                parent._children.Add(t);
            }
            if (parent == null || position.HasValue)
            {
                t.position = pos;
                t.rotation = rot;
            }
            if (_building == 0) Activate(go);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            go._activeSelf = src._activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src._components)
            {
                if (c is Transform) continue;
                var n = (Component)New(c.GetType());
                go.Attach(n);
                Added(n, false);
                map[c] = n;
            }
            foreach (var ch in src.transform._children)
            {
                var t = CloneTree(ch.gameObject, map).transform;
                t._parent = go.transform;
                go.transform._children.Add(t);
            }
            return go;
        }

        /// Stand-in types copy every field (their state is what Unity keeps natively); game types copy their serialized fields.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(Fields))
                    if (stub ? !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) : IsSerialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
            }
            if (src is Behaviour b) ((Behaviour)dst)._enabled = b._enabled;
            if (src is Transform s && dst is Transform d)
            {
                d._localPosition = s._localPosition;
                d._localRotation = s._localRotation;
                d._localScale = s._localScale;
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                // A null field stays null in the copy, whereas Unity's serializer does not keep
                // null for a serializable class, array or list field and gives it a new empty
                // value instead.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return arr;
            }
            var type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) list.Add(CopyValue(e, map, depth));
                return list;
            }
            if (!type.IsValueType && IsSerializableClass(type) && depth < 10)
            {
                var copy = New(type);
                foreach (var f in SerializedFields(type)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }

        internal static object New(Type t) =>
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);

        /// Unity's rule: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type.
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            if (_serialized.TryGetValue(type, out var found)) return found;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (IsSerialized(f)) list.Add(f);
            return _serialized[type] = list;
        }

        static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType);

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            // A list or array whose elements are themselves lists or arrays counts as serializable
            // here, unlike Unity, which does not serialize nested containers such as jagged arrays
            // or lists of lists.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false);
            return IsSerializableClass(t);
        }

        static bool IsSerializableClass(Type t) =>
            !t.IsAbstract && !t.IsInterface && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
    }
}
