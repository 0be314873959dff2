// Stand-in for the Unity player loop: frame stepping, messages, coroutines, activation, destroys, scene loads and pointer input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static partial class Host
    {
        public static float FrameStep = 1f / 30f;
        /// Builds the named scene's objects; called (messages held until it returns) when a scene loads.
        public static Action<string> OnLoadScene;
        /// Build index -> scene name.
        public static readonly List<string> BuildScenes = new List<string>();
        /// Raised by Reset so other stand-ins can drop their state.
        public static event Action Cleared;
        /// Exceptions thrown by messages, coroutines and pointer handlers (logged, then the frame goes on, as in Unity).
        public static readonly List<Exception> Errors = new List<Exception>();

        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Component> _updaters = new List<Component>();   // stand-in components with an Update (audio, rigidbody)
        static readonly List<MonoBehaviour> _startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> _routines = new List<Coroutine>();
        static readonly List<Object> _destroyQueue = new List<Object>();
        static readonly Dictionary<Type, MethodInfo[]> _messages = new Dictionary<Type, MethodInfo[]>();
        /// <summary>
        /// FixedUpdate and the physics and collision messages are never sent in this stub, unlike
        /// Unity's player loop.
        /// </summary>
        static readonly string[] MessageNames = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "OnDisable", "OnDestroy" };
        const int Awake = 0, OnEnable = 1, Start = 2, Update = 3, LateUpdate = 4, OnDisable = 5, OnDestroy = 6;
        static int _building;
        static string _pendingScene;
        static AsyncOperation _pendingOp;

        public static string SceneName { get; private set; } = "";

        /// Live scene objects (no prefabs, nothing destroyed), in creation order.
        public static List<GameObject> Objects => _objects.FindAll(g => !g._destroyed && !g.IsAsset);

        public static void Step(float dt)
        {
            // deltaTime is not capped here, unlike Unity, which clamps it to
            // Time.maximumDeltaTime; Step(1) with timeScale 1 gives a deltaTime of 1.
            Time.deltaTime = dt * Time.timeScale;
            Time.timeAsDouble += Time.deltaTime;
            Time.frameCount++;
            RunStarts();
            foreach (var mb in _behaviours.ToArray()) if (mb._enableSent && mb._started && !mb._destroyed) Send(mb, Update);
            foreach (var c in _updaters.ToArray())
                if (!c._destroyed && (c is not Behaviour b || b._enabled) && !c._go.IsAsset && c._go.activeInHierarchy) Send(c, Update);
            foreach (var c in _routines.ToArray())
                if (!c._done && c._frame != Time.frameCount && Ready(c)) Advance(c);
            foreach (var mb in _behaviours.ToArray()) if (mb._enableSent && mb._started && !mb._destroyed) Send(mb, LateUpdate);
            EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / FrameStep - 1e-4); i > 0; i--) Step(FrameStep);
        }

        /// Destroys every object (without messages) and clears the static state, for tests.
        public static void Reset()
        {
            foreach (var go in _objects) Kill(go);
            _objects.Clear(); _behaviours.Clear(); _updaters.Clear(); _startQueue.Clear(); _routines.Clear(); _destroyQueue.Clear();
            Errors.Clear(); BuildScenes.Clear();
            OnLoadScene = null;
            _building = 0; _pendingScene = null; _pendingOp = null; _pointer = null; SceneName = "";
            Time.deltaTime = 0f; Time.timeAsDouble = 0; Time.frameCount = 0; Time.timeScale = 1f;
            Resources.Clear();
            PlayerPrefs.Clear();
            Cleared?.Invoke();
        }

        /// Holds Awake/OnEnable while a scene (or prefab set) is built, as Unity sets serialized fields first; dispose to send them.
        public static IDisposable Build()
        {
            _building++;
            return new BuildScope();
        }

        sealed class BuildScope : IDisposable
        {
            public void Dispose()
            {
                if (--_building > 0) return;
                foreach (var go in _objects.ToArray())
                    if (!go._destroyed && go.transform._parent == null) Activate(go);
            }
        }

        /// Marks a prefab: its object tree gets no messages and is not part of the scene; Instantiate copies are live.
        public static T Prefab<T>(T obj) where T : Object
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go == null) return obj;
            if (!go.IsAsset && go.activeInHierarchy) Deactivate(go);
            go._asset = true;
            return obj;
        }

        /// Loads a scene now: destroys the scene's objects except DontDestroyOnLoad ones, then builds it through OnLoadScene.
        public static void LoadScene(string name)
        {
            foreach (var go in _objects.ToArray())
                if (!go._destroyed && !go.IsAsset && go.transform._parent == null && !go._keep) DestroyNow(go);
            SceneName = name;
            using (Build()) OnLoadScene?.Invoke(name);
        }

        internal static AsyncOperation RequestScene(string name)
        {
            _pendingScene = name;
            return _pendingOp = new AsyncOperation();
        }

        static void EndFrame()
        {
            while (_destroyQueue.Count > 0)
            {
                var list = _destroyQueue.ToArray();
                _destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            if (_pendingScene != null)
            {
                var name = _pendingScene;
                var op = _pendingOp;
                _pendingScene = null;
                _pendingOp = null;
                LoadScene(name);
                op?.Complete();
            }
            _objects.RemoveAll(g => g._destroyed);
            _behaviours.RemoveAll(b => b._destroyed);
            _updaters.RemoveAll(c => c._destroyed);
            _routines.RemoveAll(c => c._done);
        }

        // ---- objects and messages

        internal static void Register(GameObject go) => _objects.Add(go);

        internal static void Added(Component c, bool wake = true)
        {
            if (c is not MonoBehaviour mb)
            {
                if (Messages(c.GetType())[Update] != null) _updaters.Add(c);
                return;
            }
            _behaviours.Add(mb);
            if (wake && _building == 0 && !c._go.IsAsset && c._go.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb._awoken)
            {
                mb._awoken = true;
                Send(mb, Awake);
            }
            if (mb._enabled && !mb._enableSent && !mb._destroyed && mb._go.activeInHierarchy)
            {
                mb._enableSent = true;
                Send(mb, OnEnable);
                if (!mb._started && !_startQueue.Contains(mb)) _startQueue.Add(mb);
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now || _building > 0 || go.IsAsset || go._destroyed) return;
            if (now) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            if (go._destroyed || go.IsAsset || !go.activeInHierarchy) return;
            foreach (var c in go._components.ToArray())
                if (c is MonoBehaviour mb && !mb._destroyed) Wake(mb);
            foreach (var ch in go.transform._children.ToArray()) Activate(ch.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go._components.ToArray())
            {
                if (c is not MonoBehaviour mb) continue;
                StopAll(mb);
                if (mb._enableSent)
                {
                    mb._enableSent = false;
                    Send(mb, OnDisable);
                }
            }
            foreach (var ch in go.transform._children.ToArray()) Deactivate(ch.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is not MonoBehaviour mb || _building > 0 || !mb._awoken || mb._destroyed || !mb._go.activeInHierarchy) return;
            if (mb._enabled) Wake(mb);
            else if (mb._enableSent)
            {
                mb._enableSent = false;
                Send(mb, OnDisable);
            }
        }

        static void RunStarts()
        {
            while (_startQueue.Count > 0)
            {
                var list = _startQueue.ToArray();
                _startQueue.Clear();
                foreach (var mb in list)
                {
                    if (mb._started || !mb._enableSent || mb._destroyed) continue;
                    mb._started = true;
                    if (Send(mb, Start) is IEnumerator routine) StartCoroutine(mb, routine);
                }
            }
        }

        static object Send(Component mb, int message)
        {
            var m = Messages(mb.GetType())[message];
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
            return null;
        }

        static MethodInfo[] Messages(Type type)
        {
            if (_messages.TryGetValue(type, out var found)) return found;
            var ms = new MethodInfo[MessageNames.Length];
            for (int i = 0; i < ms.Length; i++)
                for (var t = type; ms[i] == null && t != typeof(Component); t = t.BaseType)
                    ms[i] = t.GetMethod(MessageNames[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return _messages[type] = ms;
        }

        static void Fail(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        // ---- destroy

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj._destroyed) return;
            if (!_destroyQueue.Contains(obj)) _destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            // A Transform is skipped here without any message, whereas Unity logs an error when
            // code tries to destroy a Transform and leaves it in place.
            if (obj._destroyed || obj is Transform) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && !go.IsAsset) Deactivate(go);
                SendDestroy(go);
                go.transform._parent?._children.Remove(go.transform);
                go.transform._parent = null;
                Kill(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    StopAll(mb);
                    if (mb._enableSent) { mb._enableSent = false; Send(mb, OnDisable); }
                    if (mb._awoken) Send(mb, OnDestroy);
                }
                c._go._components.Remove(c);
                c._destroyed = true;
            }
            else obj._destroyed = true;
        }

        static void SendDestroy(GameObject go)
        {
            foreach (var c in go._components.ToArray())
                if (c is MonoBehaviour mb && mb._awoken && !mb._destroyed) Send(mb, OnDestroy);
            foreach (var ch in go.transform._children.ToArray()) SendDestroy(ch.gameObject);
        }

        static void Kill(GameObject go)
        {
            go._destroyed = true;
            foreach (var c in go._components)
            {
                c._destroyed = true;
                if (c is MonoBehaviour mb) StopAll(mb);
            }
            foreach (var ch in go.transform._children) Kill(ch.gameObject);
        }

        // ---- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb._go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{mb.name}' is inactive!");
                return null;
            }
            var c = new Coroutine(mb, routine) { _frame = Time.frameCount };
            mb._routines.Add(c);
            _routines.Add(c);
            Advance(c);
            return c;
        }

        static void StopAll(MonoBehaviour mb)
        {
            foreach (var c in mb._routines) c._done = true;
            mb._routines.Clear();
        }

        static bool Ready(Coroutine c) => c._wait is not WaitForSeconds || Time.timeAsDouble >= c._resumeAt - 1e-5;

        static void Advance(Coroutine c)
        {
            while (!c._done)
            {
                var top = c._stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Fail(e); moved = false; c._stack.Clear(); }
                if (c._done) return;
                if (!moved)
                {
                    if (c._stack.Count > 0) c._stack.Pop();
                    if (c._stack.Count == 0) { c._done = true; c._owner._routines.Remove(c); }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { c._stack.Push(nested); continue; }
                c._wait = y;
                if (y is WaitForSeconds w) c._resumeAt = Time.timeAsDouble + w._seconds;
                return;
            }
        }

        // ---- pointer input (Unity's touch input module, reduced)

        static PointerEventData _pointer;

        /// Press, release and click on the object (the handler search bubbles to parents); false if it cannot be hit.
        public static bool Tap(GameObject go)
        {
            if (!PointerDown(go)) return false;
            PointerUp();
            return true;
        }

        /// Press, drag by (dx, dy) screen units in a few moves, release.
        public static bool Drag(GameObject go, float dx, float dy)
        {
            if (!PointerDown(go)) return false;
            var e = _pointer;
            if (e._drag != null)
            {
                const int moves = 5;
                var step = new Vector2(dx / moves, dy / moves);
                e.delta = step;
                e._dragging = true;
                // OnBeginDrag is sent however short the move, even for a drag of (0, 0), unlike
                // Unity's event system, which begins a drag only after the pointer passes its drag
                // threshold.
                Execute<IBeginDragHandler>(e._drag, h => h.OnBeginDrag(e));
                if (e._press != e._drag)
                {
                    Execute<IPointerUpHandler>(e._press, h => h.OnPointerUp(e));
                    e._eligibleForClick = false;
                    e._press = null;
                }
                for (int i = 0; i < moves; i++)
                {
                    e.position += step;
                    Input.mousePosition = e.position;
                    Execute<IDragHandler>(e._drag, h => h.OnDrag(e));
                }
            }
            else Input.mousePosition = e.position += new Vector2(dx, dy);
            PointerUp();
            return true;
        }

        /// A press held until PointerUp (for hold-to-press controls).
        public static bool PointerDown(GameObject go)
        {
            if (go == null || go.IsAsset || !go.activeInHierarchy) return false;
            // No raycast is made: the press goes straight to this object even where, in Unity, a
            // UI element or collider in front of it would take it; only a Collider2D on the object
            // itself, with none enabled, stops the hit.
            bool hasCollider = false, hit = false;
            foreach (var c in go._components)
                if (c is Collider2D col) { hasCollider = true; hit |= col.enabled; }
            if (hasCollider && !hit) return false;
            var cam = Camera.main;
            var p = go.transform.position;
            // No IPointerEnterHandler is sent on the press, although Unity's touch handling enters
            // the pressed object at that point, before the exit sent on release.
            var e = _pointer = new PointerEventData { _over = go, _eligibleForClick = true };
            e.position = e.pressPosition = cam != null ? (Vector2)cam.WorldToScreenPoint(p) : (Vector2)p;
            Input.mousePosition = e.position;
            e._press = Handler<IPointerDownHandler>(go);
            Execute<IPointerDownHandler>(e._press, h => h.OnPointerDown(e));
            if (e._press == null) e._press = Handler<IPointerClickHandler>(go);
            e._drag = Handler<IDragHandler>(go);
            return true;
        }

        public static void PointerUp()
        {
            var e = _pointer;
            if (e == null) return;
            _pointer = null;
            Execute<IPointerUpHandler>(e._press, h => h.OnPointerUp(e));
            if (e._press != null && e._eligibleForClick && e._press == Handler<IPointerClickHandler>(e._over))
                Execute<IPointerClickHandler>(e._press, h => h.OnPointerClick(e));
            // No IDropHandler is called here, unlike Unity, which sends OnDrop to the object under
            // the pointer before OnEndDrag.
            if (e._drag != null && e._dragging) Execute<IEndDragHandler>(e._drag, h => h.OnEndDrag(e));
            // A lifted touch leaves the objects it was over.
            for (var t = e._over.transform; t != null && !t._destroyed; t = t._parent)
                Execute<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(e));
        }

        static bool Handles<T>(Component c) => c is T && (c is not Behaviour b || b.isActiveAndEnabled);

        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go.transform; t != null; t = t._parent)
                foreach (var c in t.gameObject._components)
                    if (Handles<T>(c)) return t.gameObject;
            return null;
        }

        static void Execute<T>(GameObject go, Action<T> action)
        {
            if (go == null) return;
            foreach (var c in go._components.ToArray())
                if (Handles<T>(c))
                    try { action((T)(object)c); } catch (Exception e) { Fail(e); }
        }
    }
}
