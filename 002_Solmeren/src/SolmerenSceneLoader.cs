/*
 * A task queue that shows a cover CanvasGroup and fades its alpha from 1 to 0 over one second,
 * deactivating the cover when the fade calls Hide. Updates reach the base queue only after Load
 * has stored tasks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evdenex;
using Evdenex.Tasks;

namespace Solmeren
{
    public class SolmerenSceneLoader : WTaskQueue
    {
        public CanvasGroup canvasGroup;

        IEnumerable<Task> _pendingTasks;
        public override void InitSystem()
        {
            base.InitSystem();

            InitLerp(1, 0, Hide);
        }

        public override void UpdateSystem(float dt)
        {
            // Before the first Load, the base queue is not ticked at all.
            if (_pendingTasks == null) return;

            base.UpdateSystem(dt);
        }

        #region Implementation
        public override void Load(IEnumerable<WTaskQueue.Task> tasks)
        {
            _pendingTasks = tasks;
            // Load shows the cover and re-runs InitSystem, so every call starts another alpha lerp
            // that hides the cover when it ends.
            canvasGroup.gameObject.SetActive(true);
            InitSystem();
            base.Load(_pendingTasks);
        }

        /// <summary>
        /// The setter writes each interpolated value straight into the cover's alpha, and the
        /// callback is passed on as the completion step.
        /// </summary>
        void InitLerp(float from, float to, Action callback)
        {
            Lerpers
               ._(v =>
               {
                   canvasGroup.alpha = v;
               }, from, to, 1f)
               .AddSpeedTick(0.01f * to, callback);
        }

        void Hide()
        {
            canvasGroup.gameObject.SetActive(false);
        }
        #endregion
    }
}
