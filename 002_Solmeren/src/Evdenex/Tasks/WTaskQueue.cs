using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Evdenex.Core;
using Solmeren;

namespace Evdenex.Tasks
{
    /// <summary>
    /// Runs its tasks one at a time, in order. A task given by Push holds the queue until Next is
    /// called; a named task (EnqueueTask, Load) goes on to the next one once it returns. Works as a
    /// component, a system of the engine, or a plain object.
    /// </summary>
    public class WTaskQueue : MonoBehaviour, ISystem
    {
        public class Task
        {
            public string name;
            public Action action;
            public bool waitsForNext;
        }

        readonly Queue<Task> _tasks = new Queue<Task>();
        bool _isRunning;

        public virtual void InitSystem()
        {
            _tasks.Clear();
            _isRunning = false;
        }

        public virtual void StartSystem(WEngine gameEngine) { }

        public virtual void UpdateSystem(float dt) => RunNext();

        public virtual void Load(IEnumerable<Task> tasks)
        {
            foreach (var task in tasks)
                _tasks.Enqueue(task);
            RunNext();
        }

        public void Push(Action action)
        {
            _tasks.Enqueue(new Task { action = action, waitsForNext = true });
            RunNext();
        }

        public void EnqueueTask(string name, Action action)
        {
            _tasks.Enqueue(new Task { name = name, action = action });
            RunNext();
        }

        /// <summary>
        /// Ends the running task and starts the next one.
        /// </summary>
        public void Next()
        {
            _isRunning = false;
            RunNext();
        }

        /// <summary>
        /// Runs the linked tasks as a coroutine of this component and goes on when they end.
        /// </summary>
        public void Add(WDelegateTask task) => Push(() => StartCoroutine(RunTask(task)));

        /// <summary>
        /// Queues the scene change the setup describes.
        /// </summary>
        public void Start(SolmerenSceneController.TaskSetupData setup) =>
            EnqueueTask(setup.taskIdentifier, () => SceneManager.LoadScene(setup.sceneToLoad, setup.mode));

        IEnumerator RunTask(WTask task)
        {
            yield return task.AsCoroutine();
            Next();
        }

        void RunNext()
        {
            while (!_isRunning && _tasks.Count > 0)
            {
                var task = _tasks.Dequeue();
                _isRunning = task.waitsForNext;
                task.action?.Invoke();
            }
        }
    }
}
