// Stands in for the Unity engine: UnityEngine.Object, the base of everything the engine keeps
// (instance ids, names, the overloaded == that treats a destroyed object as null, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextInstanceID;
        // Objects other than GameObjects and components (textures, materials ...), for FindObjectsOfTypeAll.
        static readonly List<WeakReference<Object>> s_Assets = new List<WeakReference<Object>>();

        int m_InstanceID;
        string m_Name;
        internal bool m_Destroyed;
        // Set while its OnDisable/OnDestroy run, so a Destroy from inside them does nothing more.
        internal bool m_Destroying;

        public HideFlags hideFlags;

        public Object()
        {
            m_InstanceID = ++s_NextInstanceID;
            m_Name = string.Empty;
            if (!(this is GameObject) && !(this is Component)) TrackAsset(this);
        }

        static void TrackAsset(Object o)
        {
            lock (s_Assets)
            {
                if (s_Assets.Count >= 1024 && (s_Assets.Count & 1023) == 0)
                {
                    Object unused;
                    s_Assets.RemoveAll(w => !w.TryGetTarget(out unused));
                }
                s_Assets.Add(new WeakReference<Object>(o));
            }
        }

        internal static List<Object> LiveAssets(Type type)
        {
            List<Object> list = new List<Object>();
            lock (s_Assets)
            {
                foreach (WeakReference<Object> w in s_Assets)
                {
                    Object o;
                    if (w.TryGetTarget(out o) && !o.m_Destroyed && type.IsInstanceOfType(o)) list.Add(o);
                }
            }
            return list;
        }

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value ?? string.Empty; }
        }

        public int GetInstanceID() { return m_InstanceID; }

        public override int GetHashCode() { return m_InstanceID; }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return CompareBaseObjects(this, other as Object);
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsAlive(Object o) { return (object)o != null && !o.m_Destroyed; }

        static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = !IsAlive(lhs);
            bool rhsNull = !IsAlive(rhs);
            if (lhsNull && rhsNull) return true;
            if (lhsNull || rhsNull) return false;
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
        public static implicit operator bool(Object exists) { return IsAlive(exists); }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            CheckNullArgument(original);
            return CloneObject(original, false, Vector3.zero, Quaternion.identity, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            CheckNullArgument(original);
            return CloneObject(original, true, position, rotation, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        static void CheckNullArgument(Object original)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        }

        static Object CloneObject(Object original, bool placed, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject sourceGO = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null) sourceGO = sourceComponent.gameObject;
            if (sourceGO == null)
            {
                Object copy = original.CloneAsset();
                copy.m_InstanceID = ++s_NextInstanceID;
                TrackAsset(copy);
                copy.m_Destroyed = false;
                copy.m_Destroying = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            Transform srcTransform = sourceGO.transform;
            GameObject clone = CloneTree(sourceGO, map);
            Transform t = clone.transform;
            if (parent != null)
            {
                t.SetParent(parent, false);
            }
            else
            {
                t.localPosition = placed ? position : srcTransform.position;
                t.localRotation = placed ? rotation : srcTransform.rotation;
            }
            clone.name = sourceGO.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component c = pair.Value as Component;
                if (c != null && !(c is Transform)) CopySerializedFields(pair.Key, c, map);
            }
            clone.AwakeTree();
            return sourceComponent != null ? map[sourceComponent] : clone;
        }

        // A copy of an asset (material, mesh ...) for Instantiate.
        internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.layer = source.layer;
            clone.tag = source.tag;
            clone.isStatic = source.isStatic;
            clone.hideFlags = source.hideFlags;
            clone.SetActiveSelfSilently(source.activeSelf);
            map[source] = clone;
            Transform st = source.transform;
            Transform ct = clone.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            foreach (Component c in source.ComponentList)
            {
                if (c is Transform) continue;
                Component copy = clone.AttachNew(c.GetType());
                map[c] = copy;
            }
            for (int i = 0; i < st.childCount; i++)
            {
                GameObject child = CloneTree(st.GetChild(i).gameObject, map);
                child.transform.SetParent(ct, false);
            }
            return clone;
        }

        // Copies what the engine would serialize: public fields and [SerializeField] ones of the game's
        // types; every field of the engine's own components (their state), Object references inside the
        // copied tree pointing at the copies.
        static void CopySerializedFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != null && !IsEngineBase(type); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (engineType)
                    {
                        f.SetValue(target, CopyEngineValue(f.GetValue(source), map));
                    }
                    else if (IsSerializedField(f) && IsSerializableType(f.FieldType))
                    {
                        f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, 0));
                    }
                }
            }
        }

        static bool IsEngineBase(Type type)
        {
            return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour)
                || type == typeof(MonoBehaviour) || type == typeof(Transform);
        }

        static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            // An array of arrays, or a list of lists or of arrays, passes here and is copied,
            // though Unity does not serialize nested containers and leaves such a field out of the
            // clone.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            // Any struct passes here, even one without [Serializable] that Unity would not
            // serialize, and CopyValue then copies it whole.
            if (t.IsValueType) return true;
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsSerializable && !t.IsGenericType;
        }

        static object RemapReference(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            Object mapped;
            if ((object)obj != null && map.TryGetValue(obj, out mapped)) return mapped;
            return value;
        }

        // An engine component's own state: collections are copied so the two objects share none.
        static object CopyEngineValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(RemapReference(copy.GetValue(i), map), i);
                return copy;
            }
            Type t = value.GetType();
            if (t.IsGenericType)
            {
                Type def = t.GetGenericTypeDefinition();
                if (def == typeof(List<>) || def == typeof(Dictionary<,>) || def == typeof(HashSet<>))
                    return Activator.CreateInstance(t, value);
            }
            return RemapReference(value, map);
        }

        static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth)
        {
            // A null stays null in the copy here, while Unity, which keeps no null for a field of
            // a plain serializable class, gives the clone a new instance of it.
            if (value == null) return null;
            if (value is Object) return RemapReference(value, map);
            Type t = value.GetType();
            if (t.IsValueType || t == typeof(string)) return value;
            // A class, array or list nested more than seven levels below the component's field
            // comes out null here, where Unity's serialization depth limit is ten.
            if (depth > 7) return null;
            if (t.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), t.GetElementType(), map, depth + 1), i);
                return dst;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList dst = (IList)Activator.CreateInstance(t);
                Type element = t.GetGenericArguments()[0];
                foreach (object item in src) dst.Add(CopyValue(item, element, map, depth + 1));
                return dst;
            }
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            for (Type type = t; type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (IsSerializedField(f) && IsSerializableType(f.FieldType))
                        f.SetValue(copy, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
                    else
                        f.SetValue(copy, f.GetValue(value));
                }
            }
            return copy;
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        // ---- Destroy ----

        struct PendingDestroy
        {
            public Object target;
            public float time;
        }

        static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!CanDestroy(obj)) return;
            PendingDestroy p;
            p.target = obj;
            p.time = Time.time + Math.Max(0f, t);
            s_PendingDestroys.Add(p);
        }

        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
        /// <summary>
        /// The flag is ignored here; Unity, when it is false, refuses to destroy a project asset
        /// and logs an error instead.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (CanDestroy(obj)) obj.DestroyNow();
        }

        static bool CanDestroy(Object obj)
        {
            if (!IsAlive(obj)) return false;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return false;
            }
            return true;
        }

        // Runs at the end of a frame: everything whose delay has passed goes.
        internal static void ProcessPendingDestroys()
        {
            if (s_PendingDestroys.Count == 0) return;
            List<PendingDestroy> due = new List<PendingDestroy>();
            for (int i = s_PendingDestroys.Count - 1; i >= 0; i--)
            {
                if (s_PendingDestroys[i].time <= Time.time)
                {
                    due.Add(s_PendingDestroys[i]);
                    s_PendingDestroys.RemoveAt(i);
                }
            }
            for (int i = due.Count - 1; i >= 0; i--)
            {
                if (IsAlive(due[i].target)) due[i].target.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }

        // ---- Finding ----

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            Component c = target as Component;
            if (c != null) go = c.gameObject;
            if (go != null) go.transform.root.gameObject.m_KeepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return GameObject.CollectObjects(type, false).ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<Object> found = GameObject.CollectObjects(typeof(T), false);
            T[] result = new T[found.Count];
            for (int i = 0; i < found.Count; i++) result[i] = (T)found[i];
            return result;
        }
    }
}
