// Stands in for the Unity engine: UnityEngine.GameObject, a node of the scene holding a Transform and
// components; activation drives the MonoBehaviour life cycle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Every live GameObject, in the order they were made.
        static readonly List<GameObject> s_All = new List<GameObject>();

        readonly List<Component> m_Components = new List<Component>();
        Transform m_Transform;
        bool m_ActiveSelf = true;
        string m_Tag = "Untagged";
        internal bool m_KeepOnLoad;

        /// <summary>
        /// Any int is kept here, while Unity's layer setter only takes 0 to 31 and logs an error
        /// for other values.
        /// </summary>
        public int layer;
        public bool isStatic;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = (Transform)AttachNew(typeof(Transform));
            s_All.Add(this);
        }

        internal List<Component> ComponentList { get { return m_Components; } }
        internal static List<GameObject> All { get { return s_All; } }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public string tag
        {
            get { return m_Tag; }
            // Any string becomes the tag here, and null becomes "Untagged"; Unity throws when the
            // tag is not defined in the project's tag list.
            set { m_Tag = value ?? "Untagged"; }
        }

        /// <summary>
        /// A plain string comparison, so an undefined tag just gives false, where Unity logs an
        /// error that the tag is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Destroyed) return false;
                Transform p = m_Transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            List<KeyValuePair<GameObject, bool>> before = SnapshotActivity();
            m_ActiveSelf = value;
            ApplyActivity(before);
        }

        internal void SetActiveSelfSilently(bool value) { m_ActiveSelf = value; }

        // The subtree in depth-first order with each node's activeInHierarchy before a change.
        internal List<KeyValuePair<GameObject, bool>> SnapshotActivity()
        {
            List<KeyValuePair<GameObject, bool>> list = new List<KeyValuePair<GameObject, bool>>();
            CollectActivity(this, list);
            return list;
        }

        static void CollectActivity(GameObject go, List<KeyValuePair<GameObject, bool>> list)
        {
            list.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
            Transform t = go.m_Transform;
            for (int i = 0; i < t.childCount; i++) CollectActivity(t.GetChild(i).gameObject, list);
        }

        internal static void ApplyActivity(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (KeyValuePair<GameObject, bool> pair in before)
            {
                GameObject go = pair.Key;
                if (go.m_Destroyed) continue;
                bool now = go.activeInHierarchy;
                if (now == pair.Value) continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb == null || mb.m_Destroyed) continue;
                    if (now) mb.EnsureAwake();
                    else mb.StopAllCoroutines();
                    mb.RefreshLive();
                }
            }
        }

        // Wakes a freshly made tree (Instantiate) where it is active.
        internal void AwakeTree()
        {
            List<KeyValuePair<GameObject, bool>> list = SnapshotActivity();
            foreach (KeyValuePair<GameObject, bool> pair in list)
            {
                if (!pair.Key.activeInHierarchy) continue;
                foreach (Component c in pair.Key.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb == null || mb.m_Destroyed) continue;
                    mb.EnsureAwake();
                    mb.RefreshLive();
                }
            }
        }

        // ---- components ----

        internal Component AttachNew(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (componentType == typeof(Transform)) return m_Transform;
            foreach (object attr in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type of each RequireComponent is read; Unity also adds the second
                // and third types the attribute can name.
                Type needed = ((RequireComponent)attr).m_Type0;
                if (needed == typeof(RectTransform)) UseRectTransform();
                else if (needed != null && GetComponent(needed) == null) AddComponent(needed);
            }
            Component c = AttachNew(componentType);
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null && activeInHierarchy)
            {
                mb.EnsureAwake();
                mb.RefreshLive();
            }
            return c;
        }

        // UI components want a RectTransform: it takes the Transform's place, hierarchy and values.
        void UseRectTransform()
        {
            if (m_Transform is RectTransform) return;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            m_Transform.HandOver(rt);
            m_Components[m_Components.IndexOf(m_Transform)] = rt;
            m_Transform.m_Destroyed = true;
            m_Transform = rt;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        static bool IsOfType(Component c, Type type)
        {
            return !c.m_Destroyed && type.IsInstanceOfType(c);
        }

        public Component GetComponent(Type type)
        {
            if (type == null) return null;
            foreach (Component c in m_Components)
            {
                if (IsOfType(c, type)) return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (c.m_Destroyed) continue;
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    if (t.Name == type || t.FullName == type) return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
            {
                if (IsOfType(c, typeof(T))) list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            for (int i = 0; i < m_Transform.childCount; i++)
            {
                c = m_Transform.GetChild(i).gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, list);
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
            return result;
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in m_Components)
            {
                if (IsOfType(c, type)) list.Add(c);
            }
            for (int i = 0; i < m_Transform.childCount; i++)
            {
                m_Transform.GetChild(i).gameObject.CollectInChildren(type, includeInactive, list);
            }
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = activeInHierarchy && Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver) NoReceiver(methodName);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy && t.gameObject.Deliver(methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver) NoReceiver(methodName);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            foreach (KeyValuePair<GameObject, bool> pair in SnapshotActivity())
            {
                if (pair.Value && pair.Key.Deliver(methodName, parameter)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver) NoReceiver(methodName);
        }

        void NoReceiver(string methodName)
        {
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Calls the method on every MonoBehaviour here that has it; true when one had.
        internal bool Deliver(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_Destroyed) continue;
                if (Messages.Send(mb, methodName, value)) received = true;
            }
            return received;
        }

        // ---- finding ----

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in s_All)
                {
                    if (go.name == name && go.activeInHierarchy) return go;
                }
                return null;
            }
            bool rooted = name.StartsWith("/");
            string path = rooted ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? string.Empty : path.Substring(slash + 1);
            foreach (GameObject go in s_All.ToArray())
            {
                if (go.name != first || !go.activeInHierarchy) continue;
                if (rooted && go.transform.parent != null) continue;
                Transform t = rest.Length == 0 ? go.transform : go.transform.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// An undefined tag just gives null here, and an empty array in FindGameObjectsWithTag,
        /// where Unity throws an exception that the tag is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in s_All)
            {
                if (go.m_Tag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_All)
            {
                if (go.m_Tag == tag && go.activeInHierarchy) list.Add(go);
            }
            return list.ToArray();
        }

        internal static List<Object> CollectObjects(Type type, bool includeInactive)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in s_All)
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.m_Components)
                {
                    if (IsOfType(c, type)) list.Add(c);
                }
            }
            return list;
        }

        // ---- destruction ----

        internal override void DestroyNow()
        {
            if (m_Destroyed || m_Destroying) return;
            List<KeyValuePair<GameObject, bool>> tree = SnapshotActivity();
            foreach (KeyValuePair<GameObject, bool> pair in tree) pair.Key.m_Destroying = true;
            foreach (KeyValuePair<GameObject, bool> pair in tree)
            {
                foreach (Component c in pair.Key.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && !mb.m_Destroyed) mb.Shutdown(false);
                }
            }
            foreach (KeyValuePair<GameObject, bool> pair in tree)
            {
                foreach (Component c in pair.Key.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && !mb.m_Destroyed) mb.Shutdown(true);
                }
            }
            m_Transform.DetachFromParent();
            foreach (KeyValuePair<GameObject, bool> pair in tree)
            {
                GameObject go = pair.Key;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
                go.m_Destroyed = true;
                s_All.Remove(go);
            }
        }

        internal void RemoveComponent(Component c)
        {
            m_Components.Remove(c);
        }
    }
}
