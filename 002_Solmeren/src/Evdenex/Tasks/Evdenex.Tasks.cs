using System;
using System.Collections;
using System.Collections.Generic;

namespace Evdenex.Tasks
{
    /// <summary>
    /// A step of a sequence. LinkBefore adds a task that runs before this one, LinkAfter one that
    /// runs after it; AsCoroutine runs them all in order.
    /// </summary>
    public abstract class WTask
    {
        readonly List<WTask> _before = new List<WTask>();
        readonly List<WTask> _after = new List<WTask>();

        public WTask LinkBefore(WTask task)
        {
            _before.Add(task);
            return this;
        }

        public WTask LinkAfter(WTask task)
        {
            _after.Add(task);
            return this;
        }

        public IEnumerator AsCoroutine()
        {
            foreach (var task in _before)
                yield return task.AsCoroutine();
            yield return Run();
            foreach (var task in _after)
                yield return task.AsCoroutine();
        }

        protected abstract IEnumerator Run();
    }

    public class WDelegateTask : WTask
    {
        Action<WDelegateTask> _action;

        public WDelegateTask Set(Action action)
        {
            _action = _ => action();
            return this;
        }

        public WDelegateTask Set(Action<WDelegateTask> action)
        {
            _action = action;
            return this;
        }

        protected override IEnumerator Run()
        {
            _action?.Invoke(this);
            yield break;
        }
    }

    /// <summary>
    /// Waits on a yield instruction such as WaitForSeconds.
    /// </summary>
    public class WWaitForTask : WTask
    {
        readonly object _wait;

        public WWaitForTask(object wait)
        {
            _wait = wait;
        }

        protected override IEnumerator Run()
        {
            yield return _wait;
        }
    }

    public class WTasks
    {
        public static WTasks Ins { get; } = new WTasks();

        /// <summary>
        /// An empty task to link a sequence onto.
        /// </summary>
        public WTask NewSeq() => new WDelegateTask();
    }
}
