using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Evdenex.Chrono;

namespace Evdenex.Core
{
    /// <summary>
    /// Kept across scene loads. Runs the ISystem components on its object and children: InitSystem
    /// on all, then StartSystem, then UpdateSystem every frame.
    /// </summary>
    public class WEngine : MonoBehaviour
    {
        public static WEngine Ins { get; private set; }
        public static ISettingsProvider Settings => Ins != null ? Ins.GetManager<ISettingsProvider>() : null;

        public float DeltaTime => Time.deltaTime;
        public WTimerCtrl TimerCtrl { get; } = new WTimerCtrl();

        List<ISystem> _systems;

        void Awake()
        {
            // A second engine coming with a reloaded scene leaves the first one running.
            if (Ins != null && Ins != this)
            {
                gameObject.SetActive(false);
                Destroy(gameObject);
                return;
            }
            Ins = this;
            DontDestroyOnLoad(gameObject);
            _systems = GetComponentsInChildren<ISystem>(true).ToList();
            foreach (var system in _systems)
                system.InitSystem();
            foreach (var system in _systems)
                system.StartSystem(this);
        }

        void Update()
        {
            if (Ins != this) return;
            foreach (var system in _systems)
                system.UpdateSystem(DeltaTime);
        }

        void LateUpdate()
        {
            // Timers their owners did not advance this frame run on the engine's clock.
            if (Ins == this) TimerCtrl.Tick(Time.deltaTime);
        }

        void OnDestroy()
        {
            if (Ins == this) Ins = null;
        }

        public T GetManager<T>() where T : class => _systems?.OfType<T>().FirstOrDefault();
    }
}
