// Stands in for the Unity engine: finds and calls a MonoBehaviour's message methods (Awake, Update,
// SendMessage targets ...) by name, private or public, as the engine does by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // The methods of that name, most derived first.
        internal static MethodInfo[] Find(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_Cache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                s_Cache[type] = byName;
            }
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition && !m.IsAbstract) list.Add(m);
                    }
                }
                found = list.ToArray();
                byName[name] = found;
            }
            return found;
        }

        // A method of that name taking no arguments, or null.
        internal static MethodInfo FindNoArgs(Type type, string name)
        {
            foreach (MethodInfo m in Find(type, name))
            {
                if (m.GetParameters().Length == 0) return m;
            }
            return null;
        }

        // Calls a life-cycle method if the script has one; an IEnumerator result runs as a coroutine.
        internal static void Call(MonoBehaviour target, string name)
        {
            MethodInfo m = FindNoArgs(target.GetType(), name);
            if (m != null) Invoke(target, m, null);
        }

        // SendMessage: a method taking the value (or nothing); true when one was found.
        internal static bool Send(MonoBehaviour target, string name, object value)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            MethodInfo chosen = null;
            object[] args = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    chosen = m;
                    args = new object[] { value };
                    break;
                }
            }
            if (chosen == null)
            {
                foreach (MethodInfo m in methods)
                {
                    if (m.GetParameters().Length == 0)
                    {
                        chosen = m;
                        break;
                    }
                }
            }
            if (chosen == null) return false;
            Invoke(target, chosen, args);
            return true;
        }

        static void Invoke(MonoBehaviour target, MethodInfo m, object[] args)
        {
            object result;
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return;
            }
            System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
            if (routine != null) target.StartCoroutine(routine);
        }
    }
}
