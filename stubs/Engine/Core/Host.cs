// Part of the stand-in for the Unity engine: the host API (frame loop, input, reset) and the engine's inner bookkeeping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    /// <summary>What the player and the tests drive the engine with.</summary>
    public static class Host
    {
        private static readonly List<Component> s_comps = new List<Component>();
        internal static readonly List<Transform> RootTransforms = new List<Transform>();
        private static readonly List<(Object obj, float due)> s_destroyQueue = new List<(Object, float)>();
        private static bool s_inStep;
        private static string s_dataPath;
        /// <summary>
        /// SystemInfo.deviceUniqueIdentifier is this fixed string until DeviceId is set. Unity
        /// returns an identifier unique to the device.
        /// </summary>
        private static string s_deviceId = "device-0";
        internal static string s_pendingScene;

        /// <summary>Raised once per frame after Update and coroutines, before LateUpdate (DOTween).</summary>
        public static event Action Tick;

        /// <summary>Raised by Reset.</summary>
        public static event Action Resetting;

        /// <summary>Exceptions thrown by game code inside engine messages, coroutines, invokes and events (also logged).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>When set, an exception from game code is rethrown out of Step/Click after being recorded.</summary>
        public static bool Rethrow { get; set; }

        /// <summary>SystemInfo.deviceUniqueIdentifier; each device keeps its own PlayerPrefs.</summary>
        public static string DeviceId
        {
            get => s_deviceId;
            set
            {
                s_deviceId = value;
                PlayerPrefs.Reload();
            }
        }

        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Application.persistentDataPath; PlayerPrefs are kept there in a file per device.</summary>
        public static string DataPath
        {
            get => s_dataPath ?? (s_dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData"));
            set
            {
                s_dataPath = value;
                PlayerPrefs.Reload();
            }
        }

        public static IEnumerable<GameObject> Roots
        {
            get
            {
                List<GameObject> list = new List<GameObject>();
                foreach (Transform t in RootTransforms)
                    list.Add(t.m_go);
                return list;
            }
        }

        /// <summary>One frame.</summary>
        public static void Step(float deltaTime)
        {
            if (s_inStep)
                throw new InvalidOperationException("Host.Step called inside a frame");
            s_inStep = true;
            try
            {
                Time.Advance(deltaTime);
                Input.BeginFrame();
                if (s_pendingScene != null)
                    LoadPendingScene();
                RunStarts();
                Time.s_fixedAccumulator += Time.deltaTime;
                for (int n = 0; Time.s_fixedAccumulator >= Time.fixedDeltaTime && n < 50; n++)
                {
                    Time.s_fixedAccumulator -= Time.fixedDeltaTime;
                    Time.s_inFixed = true;
                    Phase(Msg.FixedUpdate);
                    Physics2D.Simulate();
                    Time.s_inFixed = false;
                }
                if (Time.s_fixedAccumulator > Time.fixedDeltaTime)
                    Time.s_fixedAccumulator = 0;
                Phase(Msg.Update);
                Scheduler.RunCoroutines();
                Scheduler.RunInvokes();
                try
                {
                    Tick?.Invoke();
                }
                catch (Exception e)
                {
                    Report(e);
                }
                Phase(Msg.LateUpdate);
                ProcessDestroyQueue();
                Input.EndFrame();
                s_comps.RemoveAll(c => c.m_destroyed);
            }
            finally
            {
                Time.s_inFixed = false;
                s_inStep = false;
            }
        }

        /// <summary>Destroys every object at once (no messages) and clears coroutines, invokes, scene handlers, input and time.</summary>
        public static void Reset()
        {
            foreach (Transform t in RootTransforms.ToArray())
                MarkDestroyed(t.m_go);
            foreach (Component c in s_comps)
                c.m_destroyed = true;
            s_comps.Clear();
            RootTransforms.Clear();
            s_destroyQueue.Clear();
            Scheduler.Clear();
            s_pendingScene = null;
            SceneManager.ResetState();
            Time.Reset();
            Input.Reset();
            Resources.ClearCache();
            PlayerPrefs.Reload();
            Camera.s_all.Clear();
            Physics2D.Clear();
            Errors.Clear();
            Resetting?.Invoke();
        }

        /// <summary>A tap on go: pointer down, up and click go to the nearest object (go or a parent) with a handler of each kind; none when go's graphic has raycastTarget off.</summary>
        public static bool Click(GameObject go)
        {
            // Unlike Unity's EventSystem, which raycasts the screen and delivers to the topmost
            // hit, go is the target here directly. Objects drawn over it never stop the tap. A
            // Graphic on go itself with raycastTarget off makes the tap do nothing rather than
            // pass through to what lies behind.
            if (!Object.Alive(go) || !go.activeInHierarchy || Blocked(go))
                return false;
            PointerEventData data = Pointer(go);
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            return Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
        }

        /// <summary>Pointer down on go only (a press held until Up).</summary>
        public static bool Down(GameObject go) => Object.Alive(go) && go.activeInHierarchy && !Blocked(go) && Send<IPointerDownHandler>(go, h => h.OnPointerDown(Pointer(go)));

        public static bool Up(GameObject go) => Object.Alive(go) && !Blocked(go) && Send<IPointerUpHandler>(go, h => h.OnPointerUp(Pointer(go)));

        /// <summary>Mouse (touch) button 0 goes down at screen x, y for the next frame.</summary>
        public static void Press(float x, float y) { Input.Press(x, y); }

        public static void Release() { Input.Release(); }

        /// <summary>The key goes down for the next frame.</summary>
        public static void Key(KeyCode k) { Input.KeyTap(k); }

        private static bool Blocked(GameObject go) => go.GetComponent<UI.Graphic>() is UI.Graphic g && !g.raycastTarget;

        private static PointerEventData Pointer(GameObject go) =>
            new PointerEventData { position = Input.mousePosition, pointerPress = go, button = PointerEventData.InputButton.Left };

        private static bool Send<T>(GameObject go, Action<T> call)
        {
            for (Transform t = go.transform; t != null; t = t.m_parent)
            {
                List<T> handlers = new List<T>();
                foreach (Component c in t.m_go.m_components)
                    if (c is T h && !c.m_destroyed && (!(c is Behaviour b) || b.m_enabled))
                        handlers.Add(h);
                if (handlers.Count == 0)
                    continue;
                foreach (T h in handlers)
                {
                    try
                    {
                        call(h);
                    }
                    catch (Exception e)
                    {
                        Report(e);
                    }
                }
                return true;
            }
            return false;
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
            if (Rethrow)
                ExceptionDispatchInfo.Capture(e).Throw();
        }

        // ---- registry ----

        internal static void AddLive(GameObject go)
        {
            s_comps.Add(go.m_transform);
            RootTransforms.Add(go.m_transform);
        }

        internal static void AddRoot(GameObject go)
        {
            if (!RootTransforms.Contains(go.m_transform))
                RootTransforms.Add(go.m_transform);
        }

        internal static void RemoveRoot(GameObject go) { RootTransforms.Remove(go.m_transform); }

        internal static void Register(Component c) { s_comps.Add(c); }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (Component c in s_comps.ToArray())
            {
                if (c.m_destroyed || !c.m_go.activeInHierarchy)
                    continue;
                if (type == typeof(GameObject))
                {
                    if (c is Transform)
                        yield return c.m_go;
                }
                else if (type.IsInstanceOfType(c))
                    yield return c;
            }
        }

        // ---- messages ----

        internal enum Msg { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnTriggerEnter2D, OnTriggerStay2D, OnTriggerExit2D }

        private static readonly Dictionary<Type, MethodInfo[]> s_messages = new Dictionary<Type, MethodInfo[]>();

        private static MethodInfo Message(Type type, Msg msg)
        {
            if (!s_messages.TryGetValue(type, out MethodInfo[] found))
            {
                string[] names = Enum.GetNames(typeof(Msg));
                found = new MethodInfo[names.Length];
                for (int i = 0; i < names.Length; i++)
                    found[i] = FindMethod(type, names[i], i >= (int)Msg.OnTriggerEnter2D ? typeof(Collider2D) : null);
                s_messages[type] = found;
            }
            return found[(int)msg];
        }

        /// <summary>A method by name, public or not, declared on the type or a base below the engine's own classes.</summary>
        internal static MethodInfo FindMethod(Type type, string name, Type arg)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsAbstract || m.ContainsGenericParameters)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 || (arg != null && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(arg)))
                        return m;
                }
            return null;
        }

        internal static void Call(Component c, Msg msg, object arg = null)
        {
            MethodInfo m = Message(c.GetType(), msg);
            if (m != null)
                Invoke(c, m, arg);
        }

        internal static void Invoke(Component c, MethodInfo m, object arg)
        {
            try
            {
                object r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
                if (r is IEnumerator e && c is MonoBehaviour mb)
                    mb.StartCoroutine(e);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        private static void Phase(Msg msg)
        {
            foreach (Component c in s_comps.ToArray())
                if (c.m_started && !c.m_destroyed && c is Behaviour b && b.m_enabled && c.m_go.activeInHierarchy)
                    Call(c, msg);
        }

        private static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (Component c in s_comps.ToArray())
                    if (!c.m_started && c.m_awoken && !c.m_destroyed && c is Behaviour b && b.m_enabled && c.m_go.activeInHierarchy)
                    {
                        c.m_started = true;
                        any = true;
                        Call(c, Msg.Start);
                    }
            }
        }

        /// <summary>A component added to a live object: Awake and OnEnable now if the object is active.</summary>
        internal static void Attached(Component c)
        {
            Register(c);
            if (!c.m_go.activeInHierarchy)
                return;
            AwakeAndEnable(c);
        }

        /// <summary>go has become active in the hierarchy: Awake (first time) and OnEnable, parents first.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.IsLive || !go.activeInHierarchy)
                return;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c.m_destroyed)
                    continue;
                if (!go.activeInHierarchy)
                    return;
                AwakeAndEnable(c);
            }
            foreach (Transform ch in go.m_transform.m_children.ToArray())
                if (ch.m_go.m_activeSelf && ReferenceEquals(ch.m_parent, go.m_transform))
                    Activate(ch.m_go);
        }

        /// <summary>go has become inactive in the hierarchy: OnDisable, and its coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                    Scheduler.StopAll(mb);
                SendDisable(c);
            }
            foreach (Transform ch in go.m_transform.m_children.ToArray())
                if (ch.m_go.m_activeSelf)
                    Deactivate(ch.m_go);
        }

        /// <summary>Awake if not yet awoken, then OnEnable if enabled, not yet signalled, not destroyed and active.</summary>
        private static void AwakeAndEnable(Component c)
        {
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                Call(c, Msg.Awake);
            }
            if (c is Behaviour b && b.m_enabled && !c.m_enabledSignalled && !c.m_destroyed && c.m_go.activeInHierarchy)
            {
                c.m_enabledSignalled = true;
                Call(c, Msg.OnEnable);
            }
        }

        /// <summary>OnDisable if OnEnable was signalled and the component is not destroyed.</summary>
        private static void SendDisable(Component c)
        {
            if (c.m_enabledSignalled && !c.m_destroyed)
            {
                c.m_enabledSignalled = false;
                Call(c, Msg.OnDisable);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_go == null || !b.m_go.IsLive || b.m_destroyed || !b.m_go.activeInHierarchy)
                return;
            if (b.m_enabled && !b.m_enabledSignalled)
            {
                if (!b.m_awoken)
                {
                    b.m_awoken = true;
                    Call(b, Msg.Awake);
                }
                b.m_enabledSignalled = true;
                Call(b, Msg.OnEnable);
            }
            else if (!b.m_enabled)
                SendDisable(b);
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float delay) { s_destroyQueue.Add((obj, Time.time + delay)); }

        private static void ProcessDestroyQueue()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                List<(Object obj, float due)> due = s_destroyQueue.FindAll(d => d.due <= Time.time + 1e-6f);
                if (due.Count == 0)
                    return;
                s_destroyQueue.RemoveAll(d => d.due <= Time.time + 1e-6f);
                foreach ((Object obj, float _) in due)
                    DestroyNow(obj, true);
            }
        }

        internal static void DestroyNow(Object obj, bool messages)
        {
            if (!Object.Alive(obj))
                return;
            if (obj is GameObject go)
            {
                if (messages && go.IsLive)
                {
                    if (go.activeInHierarchy)
                        Deactivate(go);
                    SendDestroy(go);
                    if (go.m_destroyed)
                        return;
                }
                go.m_transform.Detach();
                MarkDestroyed(go);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (messages && c.m_go.IsLive)
                {
                    SendDisable(c);
                    if (c.m_awoken)
                        Call(c, Msg.OnDestroy);
                }
                c.m_go.m_components.Remove(c);
                MarkDestroyed(c);
            }
            else
                obj.m_destroyed = true;
        }

        private static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c.m_awoken && !c.m_destroyed)
                    Call(c, Msg.OnDestroy);
            foreach (Transform ch in go.m_transform.m_children.ToArray())
                SendDestroy(ch.m_go);
        }

        private static void MarkDestroyed(Component c)
        {
            c.m_destroyed = true;
            if (c is MonoBehaviour mb)
            {
                Scheduler.StopAll(mb);
                Scheduler.CancelInvoke(mb);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go.m_components)
                MarkDestroyed(c);
            foreach (Transform ch in go.m_transform.m_children)
                MarkDestroyed(ch.m_go);
            go.m_destroyed = true;
        }

        // ---- scenes ----

        private static void LoadPendingScene()
        {
            string name = s_pendingScene;
            s_pendingScene = null;
            foreach (Transform t in RootTransforms.ToArray())
                if (!t.m_go.m_dontDestroy)
                    DestroyNow(t.m_go, true);
            SceneManager.Loaded(name);
        }
    }
}
