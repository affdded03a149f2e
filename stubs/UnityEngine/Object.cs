// Stand-in for the Unity engine (UnityEngine): not Unity; it lets the project's code run here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        int m_Id = System.Threading.Interlocked.Increment(ref s_NextId);
        internal string m_Name;
        internal bool m_Destroyed;

        public string name
        {
            get { return this is Component c && c.m_GameObject is GameObject g ? g.m_Name : m_Name; }
            set { if (this is Component c && c.m_GameObject is GameObject g) g.m_Name = value; else m_Name = value; }
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override int GetHashCode() { return m_Id; }
        public override bool Equals(object other) { return other is Object o ? this == o : other is null && m_Destroyed; }

        static bool IsNull(Object o) { return o is null || o.m_Destroyed; }
        public static bool operator ==(Object x, Object y) { return IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y); }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        internal Object CloneShallow()
        {
            Object o = (Object)MemberwiseClone();
            o.m_Id = System.Threading.Interlocked.Increment(ref s_NextId);
            return o;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) EngineHost.QueueDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
            // The root is marked even when the target is a child, unlike Unity, which accepts only
            // root objects here and warns otherwise.
            if (go) go.transform.root.gameObject.m_Keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, position, rotation); }

        public static T FindObjectOfType<T>() where T : Object
        {
            List<Object> all = EngineHost.FindAll(typeof(T));
            return all.Count > 0 ? (T)all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return EngineHost.FindAll(typeof(T)).ConvertAll(o => (T)o).ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true, m_Keep, m_Asset;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            m_Name = name;
            m_Components.Add(new Transform { m_GameObject = this, m_Awoken = true });
            EngineHost.s_Objects.Add(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Destroyed) return false;
                Transform p = transform.m_Parent;
                return p is null ? !m_Asset : p.m_GameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            EngineHost.Propagate(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb) EngineHost.s_Behaviours.Add(mb);
            if (activeInHierarchy) EngineHost.Awaken(c);
            return c;
        }

        public Component GetComponent(Type type) { return m_Components.Find(c => type.IsInstanceOfType(c)); }
        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T t) return t;
            return default(T);
        }
        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in m_Components) if (c is T t) r.Add(t);
            return r.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> r = new List<T>();
            Collect(this, includeInactive, r);
            return r.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> r)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            r.AddRange(go.GetComponents<T>());
            foreach (Transform ch in go.transform.m_Children) Collect(ch.m_GameObject, includeInactive, r);
        }

        public void SendMessage(string methodName, object value = null) { EngineHost.SendMessage(this, methodName, value); }

        /// <summary>
        /// Only whole names match, unlike Unity, which treats a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return EngineHost.s_Objects.Find(g => g.m_Name == name && g.activeInHierarchy); }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_Started;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public Transform root { get { return m_Parent is null ? this : m_Parent.root; } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }

        public Vector3 lossyScale { get { return m_Parent is null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }
        public Vector3 position
        {
            // The parents' rotations are ignored, unlike Unity, whose world position also rotates
            // the local offset by them.
            get { return m_Parent is null ? localPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, localPosition); }
            set
            {
                if (m_Parent is null) { localPosition = value; return; }
                Vector3 s = m_Parent.lossyScale, d = value - m_Parent.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        /// <summary>
        /// Adds to localPosition as given, unlike Unity, which by default moves along the object's
        /// own rotated axes in world units.
        /// </summary>
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }

        // Keeps the local values (Unity would keep the world position).
        public void SetParent(Transform p)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            bool was = m_GameObject.activeInHierarchy;
            if (!(m_Parent is null)) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if (!(p is null)) p.m_Children.Add(this);
            EngineHost.Propagate(m_GameObject, was);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.m_Children.Find(c => c.m_GameObject.m_Name == part);
                if (t is null) return null;
            }
            return t;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_Awoken && m_GameObject != null && m_GameObject.activeInHierarchy)
                    EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && !m_Destroyed && !(m_GameObject is null) && m_GameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            System.Reflection.MethodInfo m = EngineHost.FindMethod(GetType(), methodName, null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, c => c.m_Method == methodName); }
        public void StopCoroutine(Coroutine routine) { EngineHost.StopCoroutines(this, c => c == routine); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.s_Invokes.Add(new EngineHost.Invocation { Owner = this, Method = methodName, Due = Time.time + time, Rate = repeatRate });
        }
        public void CancelInvoke(string methodName) { EngineHost.s_Invokes.RemoveAll(i => ReferenceEquals(i.Owner, this) && i.Method == methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_Method;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_Frame;
        internal float m_Until;
        internal bool m_Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal readonly int m_Frame = Time.frameCount;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal virtual void Poll() { }
    }
}
