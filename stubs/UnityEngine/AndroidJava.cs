// Stands in for the Unity engine: AndroidJavaObject and AndroidJavaClass, the Android player's bridge to Java.
// Here the "Java" side is a C# stand-in type of the same full name (com.x.Y, nested Y$Z as Y+Z) found among
// the loaded assemblies and those they reference; a class with no stand-in throws as a missing Java class.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        const BindingFlags StaticFlags = BindingFlags.Public | BindingFlags.Static;
        const BindingFlags InstanceFlags = BindingFlags.Public | BindingFlags.Instance;

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal Type m_Type;
        internal object m_Target;

        // Makes an instance of the Java class through its constructor that takes these arguments.
        public AndroidJavaObject(string className, params object[] args)
        {
            m_Type = FindClass(className);
            object[] values = Unwrap(args);
            foreach (ConstructorInfo ctor in m_Type.GetConstructors(InstanceFlags))
            {
                object[] converted;
                if (Fits(ctor.GetParameters(), values, out converted))
                {
                    m_Target = Run(ctor, null, converted);
                    return;
                }
            }
            throw new Exception("AndroidJavaObject: no constructor of " + className + " takes " + values.Length + " such arguments");
        }

        internal AndroidJavaObject() { }

        internal AndroidJavaObject(object target)
        {
            m_Target = target;
            m_Type = target.GetType();
        }

        internal static Type FindClass(string className)
        {
            string name = className.Replace('/', '.').Replace('$', '+');
            Type found;
            lock (s_Types)
            {
                if (s_Types.TryGetValue(name, out found)) return found;
                HashSet<string> seen = new HashSet<string>();
                Queue<Assembly> queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
                Assembly entry = Assembly.GetEntryAssembly();
                if (entry != null) queue.Enqueue(entry);
                while (found == null && queue.Count > 0)
                {
                    Assembly asm = queue.Dequeue();
                    if (!seen.Add(asm.FullName)) continue;
                    found = asm.GetType(name, false);
                    foreach (AssemblyName reference in asm.GetReferencedAssemblies())
                    {
                        if (seen.Contains(reference.FullName) || reference.Name.StartsWith("System") || reference.Name.StartsWith("Microsoft")) continue;
                        try
                        {
                            queue.Enqueue(Assembly.Load(reference));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // A plain Exception here, where Unity on a device throws an AndroidJavaException
                // for a Java class it cannot find.
                if (found == null) throw new Exception("AndroidJavaObject: no Java class " + className + " on this player");
                s_Types[name] = found;
            }
            return found;
        }

        public void Call(string methodName, params object[] args) { Invoke(m_Target, methodName, args); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return As<ReturnType>(Invoke(m_Target, methodName, args)); }
        public FieldType Get<FieldType>(string fieldName) { return As<FieldType>(Read(m_Target, fieldName)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return As<ReturnType>(Invoke(null, methodName, args)); }
        public FieldType GetStatic<FieldType>(string fieldName) { return As<FieldType>(Read(null, fieldName)); }

        /// <summary>
        /// Releases nothing, since no Java reference is held, only the C# object; Unity's Dispose
        /// frees the Java reference.
        /// </summary>
        public void Dispose() { }

        // Java names its members in lower camel case; a C# member with the first letter raised answers too
        // (toString is ToString).
        static IEnumerable<string> Names(string name)
        {
            yield return name;
            if (name.Length > 0 && char.IsLower(name[0])) yield return char.ToUpperInvariant(name[0]) + name.Substring(1);
        }

        object Invoke(object target, string methodName, object[] args)
        {
            object[] values = Unwrap(args);
            BindingFlags flags = target == null ? StaticFlags : InstanceFlags | StaticFlags;
            foreach (string name in Names(methodName))
            {
                foreach (MethodInfo method in m_Type.GetMethods(flags))
                {
                    object[] converted;
                    if (method.Name == name && !method.IsGenericMethodDefinition && Fits(method.GetParameters(), values, out converted))
                    {
                        return Run(method, method.IsStatic ? null : target, converted);
                    }
                }
            }
            throw new Exception("AndroidJavaObject: " + m_Type.FullName + " has no method " + methodName + " taking " + values.Length + " such arguments");
        }

        object Read(object target, string fieldName)
        {
            BindingFlags flags = target == null ? StaticFlags : InstanceFlags | StaticFlags;
            foreach (string name in Names(fieldName))
            {
                FieldInfo field = m_Type.GetField(name, flags);
                if (field != null) return field.GetValue(field.IsStatic ? null : target);
                // Properties answer here as fields do, while Unity's Get and GetStatic look up
                // Java fields only.
                PropertyInfo property = m_Type.GetProperty(name, flags);
                if (property != null && property.GetIndexParameters().Length == 0) return Run(property.GetGetMethod(), property.GetGetMethod().IsStatic ? null : target, null);
            }
            throw new Exception("AndroidJavaObject: " + m_Type.FullName + " has no field " + fieldName);
        }

        static object Run(MethodBase method, object target, object[] args)
        {
            try
            {
                ConstructorInfo ctor = method as ConstructorInfo;
                return ctor != null ? ctor.Invoke(args) : method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                throw;
            }
        }

        // Java objects passed back in are the stand-in objects they wrap; a class passes its type.
        static object[] Unwrap(object[] args)
        {
            if (args == null) return new object[0];
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                AndroidJavaObject jo = args[i] as AndroidJavaObject;
                values[i] = jo == null ? args[i] : (jo.m_Target ?? jo.m_Type);
            }
            return values;
        }

        static bool Fits(ParameterInfo[] parameters, object[] values, out object[] converted)
        {
            converted = null;
            if (parameters.Length != values.Length) return false;
            object[] result = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                object value = values[i];
                if (value == null)
                {
                    if (type.IsValueType) return false;
                }
                else if (!type.IsInstanceOfType(value))
                {
                    // Arguments match by their values, and a convertible primitive is converted,
                    // so an int reaches a long parameter; Unity instead builds the method
                    // signature from the C# argument types and then finds no such Java method.
                    if (!type.IsPrimitive || !(value is IConvertible) || value is string) return false;
                    try
                    {
                        value = Convert.ChangeType(value, type);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                result[i] = value;
            }
            converted = result;
            return true;
        }

        // What Java hands back: objects asked for as AndroidJavaObject come wrapped, values as they are.
        static T As<T>(object value)
        {
            if (value == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
            if (value is T) return (T)value;
            if (typeof(T) == typeof(string)) return (T)(object)value.ToString();
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            m_Type = FindClass(className);
        }
    }
}
