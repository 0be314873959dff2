using System;
using System.Collections.Generic;
using System.Linq;

namespace Evdenex.Generic
{
    /// <summary>
    /// A value whose listeners hear every change; Emit tells them the current value again.
    /// </summary>
    public class WObservable<T>
    {
        T _value;

        public Action<T> OnValueChange { get; set; }

        public T Value
        {
            get => _value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value)) return;
                _value = value;
                Emit();
            }
        }

        public WObservable() { }

        public WObservable(T value)
        {
            _value = value;
        }

        public WObservable(Action<T> onValueChange, T value)
        {
            OnValueChange = onValueChange;
            _value = value;
        }

        public void Emit() => OnValueChange?.Invoke(_value);

        /// <summary>
        /// Adds the listener unless it is already there.
        /// </summary>
        public void AddListenerOnce(Action<T> listener)
        {
            if (OnValueChange == null || !OnValueChange.GetInvocationList().Contains(listener))
                OnValueChange += listener;
        }

        /// <summary>
        /// Adds the listener and calls it with the current value.
        /// </summary>
        public void Subscribe(Action<T> listener)
        {
            OnValueChange += listener;
            listener(_value);
        }
    }

    public static class GenericExtensions
    {
        /// <summary>
        /// Runs action on a copy of the list, skipping null entries, so the action may change the
        /// list.
        /// </summary>
        public static void ForEachSafe<T>(this List<T> list, Action<T> action)
        {
            if (list == null) return;
            foreach (var item in list.ToArray())
                if (item != null) action(item);
        }
    }
}
