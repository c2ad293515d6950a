// Stand-in for the Unity engine: AndroidJavaObject / AndroidJavaClass, the bridge to Java on Android.
// There is no Java here (the code reaches these only on Android branches): they are plain objects;
// calls do nothing and every value asked for is the type's default (null for objects).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }

        internal string ClassName { get; }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default(T);
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => default(T);
        public T Get<T>(string fieldName) => default(T);
        public void Set<T>(string fieldName, T val) { }
        public T GetStatic<T>(string fieldName) => default(T);
        public void SetStatic<T>(string fieldName, T val) { }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
