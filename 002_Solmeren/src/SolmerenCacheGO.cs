/*
 * Pools instances of a component prefab under one parent. Reserve and Release feed a queue of idle
 * items; Retain takes from that queue, creating an item when it is empty, and appends it to
 * ActiveItems; Release moves the oldest active item back to the queue. OnCreate runs once per
 * newly made item and is not run again when a pooled item is reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evdenex;
using Evdenex.ListExt;
using Object = UnityEngine.Object;

namespace Solmeren
{
    public class SolmerenCacheGO<TComponent> where TComponent : Component
    {
        public Action<TComponent> OnCreate { get; set; }

        Queue<TComponent> _poolItems;

        public List<TComponent> ActiveItems { get; private set; }

        TComponent _prefab;
        Transform _parent;

        public SolmerenCacheGO(TComponent prefab, Transform parent)
        {
            _prefab = prefab;
            _parent = parent;
            _poolItems = new Queue<TComponent>();
            ActiveItems = new List<TComponent>();
        }

        /// <param name="count">number of GO to reserve</param>
        /// <param name="eachItem">while reserve/create</param>
        public void Reserve(int count = 1, Action<TComponent> eachItem = null)
        {
            // Each new item gets OnCreate before eachItem and goes straight to the idle queue, not
            // to ActiveItems.
            0.Until(count, _ =>
            {
                var item = _parent.NewGO(_prefab);
                OnCreate?.Invoke(item);
                eachItem?.Invoke(item);
                _poolItems.Enqueue(item);
            });
        }

        /// <summary>
        /// Moves the oldest active item (index 0) into the pool; with no active items a new one is
        /// created instead.
        /// </summary>
        public void Release(Action<TComponent> onRelease = null)
        {
            TComponent item;
            if (ActiveItems.Count > 0)
            {
                item = ActiveItems[0];
                ActiveItems.RemoveAt(0);
            }
            else
            {
                // With nothing active, a fresh item is made and queued, so the pool grows by one.
                item = _parent.NewGO(_prefab);
                OnCreate?.Invoke(item);
            }

            onRelease?.Invoke(item);
            _poolItems.Enqueue(item);
        }

        public void Retain(Action<TComponent> eachItem = null)
        {
            var item = GetOrCreate();
            eachItem?.Invoke(item);
            ActiveItems.Add(item);
        }

        TComponent GetOrCreate()
        {
            // Idle items come back in the order they were queued.
            if (_poolItems.Count > 0)
            {
                return _poolItems.Dequeue();
            }

            var newItem = _parent.NewGO(_prefab);
            OnCreate?.Invoke(newItem);

            return newItem;
        }
    }
}
