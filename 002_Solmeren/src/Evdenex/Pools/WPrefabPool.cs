using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Evdenex.TwoDee
{
    /// <summary>
    /// Copies of prefabs loaded from Resources by id; Return puts a copy back for the next Get.
    /// </summary>
    public class WPrefabPool
    {
        public static WPrefabPool Ins { get; } = new WPrefabPool();

        readonly Dictionary<string, Stack<Transform>> _idle = new Dictionary<string, Stack<Transform>>();

        /// <param name="group">name of the object the copies are made under</param>
        public void Get(string id, Action<Transform> onGet, string group = null)
        {
            Transform item = null;
            if (_idle.TryGetValue(id, out var stack))
                while (item == null && stack.Count > 0)
                    item = stack.Pop();
            if (item == null)
            {
                var parent = group == null ? null : (GameObject.Find(group) ?? new GameObject(group)).transform;
                item = Object.Instantiate(Resources.Load<GameObject>(id), parent).transform;
            }
            item.gameObject.SetActive(true);
            onGet?.Invoke(item);
        }

        public void Return(string id, Transform item)
        {
            item.gameObject.SetActive(false);
            if (!_idle.TryGetValue(id, out var stack))
                _idle[id] = stack = new Stack<Transform>();
            stack.Push(item);
        }
    }
}
