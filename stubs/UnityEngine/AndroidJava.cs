// Stands in for the Unity engine: AndroidJavaObject and AndroidJavaClass as on a player that is not
// Android: there is no Java VM, so making one throws (callers catch it or check the platform first).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw NoJava(className);
        }

        internal AndroidJavaObject() { }

        internal static Exception NoJava(string className)
        {
            return new Exception("AndroidJavaObject: Java classes exist only on Android (" + className + ")");
        }

        public void Call(string methodName, params object[] args) { throw NoJava(methodName); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { throw NoJava(methodName); }
        public FieldType Get<FieldType>(string fieldName) { throw NoJava(fieldName); }
        public void CallStatic(string methodName, params object[] args) { throw NoJava(methodName); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { throw NoJava(methodName); }
        public FieldType GetStatic<FieldType>(string fieldName) { throw NoJava(fieldName); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw NoJava(className);
        }
    }
}
