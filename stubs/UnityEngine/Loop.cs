// Stand-in for the Unity engine (UnityEngine): not Unity; it lets the project's code run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // The player loop and the host's handle on it (example/ and tests/ drive frames through it).
    public static class EngineHost
    {
        internal sealed class Invocation { public MonoBehaviour Owner; public string Method; public float Due, Rate; }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        internal static readonly List<AsyncOperation> s_Ops = new List<AsyncOperation>();
        internal static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly HashSet<KeyCode> s_FedKeys = new HashSet<KeyCode>();
        static readonly Queue<Event> s_Mouse = new Queue<Event>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> s_Methods = new Dictionary<(Type, string, Type), MethodInfo>();
        static readonly object s_LogLock = new object();
        static bool s_InTick, s_InEndOfFrame;
        static int s_ErrorCount;

        public static bool QuitRequested { get; set; }
        public static int ErrorCount { get { return s_ErrorCount; } }
        public static event Action<string> Logged;

        public static void Tick(float deltaTime)
        {
            s_InTick = true;
            try
            {
                Time.frameCount++;
                Time.unscaledDeltaTime = deltaTime;
                Time.deltaTime = deltaTime * Time.timeScale;
                Time.time += Time.deltaTime;
                // Steps by the deltaTime passed to Tick, not by wall-clock time as Unity's
                // realtimeSinceStartup does.
                Time.realtimeSinceStartup += deltaTime;
                s_KeysDown.Clear();
                s_KeysDown.UnionWith(s_FedKeys);
                s_FedKeys.Clear();
                Event ev = s_Mouse.Count > 0 ? s_Mouse.Dequeue() : new Event { type = EventType.Repaint };
                foreach (AsyncOperation op in s_Ops.ToArray()) op.Poll();
                s_Ops.RemoveAll(o => o.isDone);

                for (bool any = true; any;)
                {
                    any = false;
                    foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                        if (!mb.m_Started && mb.m_Awoken && !mb.m_Destroyed && mb.isActiveAndEnabled) { mb.m_Started = any = true; Send(mb, "Start"); }
                }
                // Tick sends only Start, Update and OnGUI; FixedUpdate and LateUpdate, which Unity
                // also calls each frame, are never sent here.
                SendToStarted("Update");
                StepCoroutines(false);
                RunInvokes();
                Event.current = ev;
                // OnGUI runs once per frame with a single event, a queued mouse event or else
                // Repaint; Unity calls it for a Layout pass and again for each event.
                SendToStarted("OnGUI");
                Event.current = null;
                s_InEndOfFrame = true;
                StepCoroutines(true);
                RunDestroys();
                foreach (AsyncOperation op in s_Ops.ToArray())
                    if (op is SceneManagement.SceneManager.SceneOp so && !so.isDone && so.progress >= 0.9f && so.allowSceneActivation)
                    {
                        LoadSceneNow(so.m_Name);
                        so.progress = 1f;
                        so.isDone = true;
                    }
                s_Ops.RemoveAll(o => o.isDone);
            }
            finally { s_InTick = s_InEndOfFrame = false; }
        }

        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        public static void RegisterPrefab(string path, GameObject root)
        {
            root.transform.SetParent(null);
            Forget(root);
            root.m_Asset = root.m_ActiveSelf = true;
            s_Prefabs[path] = root;
        }

        public static void FeedKey(KeyCode key) { s_FedKeys.Add(key); }
        public static void FeedMouse(EventType type, Vector2 position) { s_Mouse.Enqueue(new Event { type = type, mousePosition = position }); }

        public static void SendMessage(GameObject go, string method, object arg = null)
        {
            if (!go.activeInHierarchy) return;
            bool found = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour ? FindMethod(c.GetType(), method, arg) : null;
                if (m != null) { found = true; Call(c, m, arg); }
            }
            if (!found) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static void Reset()
        {
            for (int i = 0; i < 5 && s_Objects.Count > 0; i++)
                foreach (GameObject go in s_Objects.ToArray()) if (go && go.transform.m_Parent is null) DestroyNow(go);
            foreach (GameObject go in s_Objects) go.m_Destroyed = true;
            s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_Ops.Clear();
            s_FedKeys.Clear(); s_KeysDown.Clear(); s_Mouse.Clear();
            QuitRequested = false;
            Time.timeScale = 1f;
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type t, string name, object arg)
        {
            var key = (t, name, arg?.GetType());
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo zero = null, one = null;
            for (Type x = t; x != null && x != typeof(Object) && zero == null && one == null; x = x.BaseType)
                foreach (MethodInfo m in x.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) zero = m;
                    else if (ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) one = m;
                }
            return s_Methods[key] = arg != null ? one ?? zero : zero ?? one;
        }

        internal static void Call(Component c, MethodInfo m, object arg)
        {
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal static void Send(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name, null);
            if (m != null) Call(c, m, null);
        }

        static void SendToStarted(string name)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled) Send(mb, name);
        }

        internal static void SendToAll(string name) { foreach (MonoBehaviour mb in s_Behaviours.ToArray()) if (mb.m_Awoken) Send(mb, name); }

        // ---- activation and destruction ----

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb)) { c.m_Awoken = true; return; }
            if (!mb.m_Awoken) { mb.m_Awoken = true; Send(mb, "Awake"); }
            if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void Propagate(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now && !was) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!c.m_Destroyed) Awaken(c);
            }
            foreach (Transform ch in go.transform.m_Children.ToArray())
                if (ch.m_GameObject.m_ActiveSelf && go.activeInHierarchy) Activate(ch.m_GameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_Enabled && mb.m_Awoken) Send(mb, "OnDisable");
                    StopCoroutines(mb, x => true);
                }
            foreach (Transform ch in go.transform.m_Children.ToArray())
                if (ch.m_GameObject.m_ActiveSelf) Deactivate(ch.m_GameObject);
        }

        internal static void QueueDestroy(Object o, float t) { s_Destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

        static void RunDestroys()
        {
            for (List<KeyValuePair<Object, float>> due; (due = s_Destroys.FindAll(d => d.Value <= Time.time)).Count > 0;)
            {
                s_Destroys.RemoveAll(d => d.Value <= Time.time);
                foreach (var d in due) DestroyNow(d.Key);
            }
        }

        static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                Finish(go);
                go.transform.m_Parent?.m_Children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored here, where Unity logs an error and
                // keeps the component.
                if (c is Transform) return;
                if (c is MonoBehaviour mb && mb.m_Enabled && mb.m_Awoken && c.m_GameObject.activeInHierarchy) Send(mb, "OnDisable");
                Kill(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else o.m_Destroyed = true;
        }

        static void Finish(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray()) Kill(c);
            foreach (Transform ch in go.transform.m_Children.ToArray()) Finish(ch.m_GameObject);
            go.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        static void Kill(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.m_Awoken) Send(mb, "OnDestroy");
                StopCoroutines(mb, x => true);
                s_Invokes.RemoveAll(i => ReferenceEquals(i.Owner, mb));
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
        }

        // Takes a hierarchy out of the scene (a prefab asset): no messages, not found.
        static void Forget(GameObject go)
        {
            s_Objects.Remove(go);
            foreach (Component c in go.m_Components)
                if (c is MonoBehaviour mb) { s_Behaviours.Remove(mb); StopCoroutines(mb, x => true); s_Invokes.RemoveAll(i => ReferenceEquals(i.Owner, mb)); }
            foreach (Transform ch in go.transform.m_Children) Forget(ch.m_GameObject);
        }

        internal static List<Object> FindAll(Type t)
        {
            List<Object> r = new List<Object>();
            foreach (GameObject go in s_Objects)
            {
                if (!go.activeInHierarchy) continue;
                if (t.IsInstanceOfType(go)) r.Add(go);
                else foreach (Component c in go.m_Components) if (t.IsInstanceOfType(c)) r.Add(c);
            }
            return r;
        }

        // ---- scenes ----

        internal static AsyncOperation RequestScene(string name, bool sync)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            // Outside Tick a sync load runs at once; Unity's LoadScene always completes in the
            // next frame. Inside Tick it is queued at 0.9 and activates at the end of this frame.
            if (sync && !s_InTick) { LoadSceneNow(name); return null; }
            var op = new SceneManagement.SceneManager.SceneOp { m_Name = name };
            if (sync) op.progress = 0.9f;
            s_Ops.Add(op);
            return op;
        }

        static void LoadSceneNow(string name)
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (go && go.transform.m_Parent is null && !go.m_Keep) DestroyNow(go);
            try { s_Scenes[name](); }
            catch (Exception e) { Debug.LogError(e); }
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_Method = method };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_Coroutines) if (ReferenceEquals(c.m_Owner, owner) && which(c)) c.m_Done = true;
        }

        static void Step(Coroutine c)
        {
            while (true)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); c.m_Done = true; return; }
                if (c.m_Done) return;
                if (!more)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0) { c.m_Done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = y;
                c.m_Frame = Time.frameCount + (y is WaitForEndOfFrame && s_InTick && !s_InEndOfFrame ? 0 : 1);
                if (y is WaitForSeconds w) c.m_Until = Time.time + w.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (Time.frameCount < c.m_Frame || (c.m_Wait is WaitForEndOfFrame) != endOfFrame) return false;
            switch (c.m_Wait)
            {
                case WaitForSeconds _: return Time.time >= c.m_Until;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.m_Done;
                default: return true;
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                if (!c.m_Owner || !c.m_Owner.gameObject.activeInHierarchy) c.m_Done = true;
                else if (Ready(c, endOfFrame)) Step(c);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in s_Invokes.ToArray())
            {
                if (Time.time < inv.Due || !s_Invokes.Contains(inv)) continue;
                if (inv.Rate > 0f) inv.Due += inv.Rate; else s_Invokes.Remove(inv);
                MethodInfo m = FindMethod(inv.Owner.GetType(), inv.Method, null);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.Owner.GetType().Name + "." + inv.Method + " couldn't be called.");
                else Call(inv.Owner, m, null);
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            if (src is null) { Object o = original.CloneShallow(); o.name = original.name + "(Clone)"; return o; }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map);
            foreach (var kv in map)
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
            copy.m_Name = src.m_Name + "(Clone)";
            if (position.HasValue) copy.transform.localPosition = position.Value;
            if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
            if (copy.activeInHierarchy) Activate(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.m_Name) { m_ActiveSelf = src.m_ActiveSelf, tag = src.tag };
            Transform s = src.transform, t = go.transform;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            map[src] = go;
            map[s] = t;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                go.m_Components.Add(n);
                if (n is Behaviour b) b.m_Enabled = ((Behaviour)c).m_Enabled;
                if (n is MonoBehaviour mb) s_Behaviours.Add(mb);
                map[c] = n;
            }
            foreach (Transform ch in s.m_Children)
            {
                Transform ct = CopyTree(ch.m_GameObject, map).transform;
                ct.m_Parent = t;
                t.m_Children.Add(ct);
            }
            return go;
        }

        /// <summary>
        /// Every field of each type down to MonoBehaviour is copied, private and non-serialized
        /// ones included, where Unity's Instantiate copies only serialized fields and leaves the
        /// rest at their defaults; arrays and List&lt;T&gt; get a new container, other reference
        /// values stay shared with the original.
        /// </summary>
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return !(o is null) && map.TryGetValue(o, out Object m) ? m : v;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType && a.Rank == 1)
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            return v;
        }

        // ---- console ----

        internal static void Emit(string prefix, object message, bool error)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_LogLock)
            {
                if (error) { s_ErrorCount++; Console.Error.WriteLine(prefix + text); }
                else Console.Out.WriteLine(prefix + text);
                Logged?.Invoke(text);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        /// <summary>
        /// True only during the Tick after FeedKey was called for the key; no keyboard is read, as
        /// Unity does.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return EngineHost.s_KeysDown.Contains(key); }
    }

    public sealed class Event
    {
        public static Event current { get; set; }
        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8 }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319
    }
}
