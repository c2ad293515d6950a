// Stand-in for the Unity engine: AndroidJavaObject / AndroidJavaClass, the bridge to Java on Android.
// There is no Java here (the code reaches these only on Android branches): they are plain objects;
// calls do nothing and every value asked for is the type's default (null for objects).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public T GetStatic<T>(string fieldName) => default(T);

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
