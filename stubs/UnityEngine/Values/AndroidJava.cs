// Stand-in for the Unity engine: AndroidJavaObject and AndroidJavaClass (no Java VM here: calls are logged).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Log("new", args);
        }

        protected void Log(string member, object[] args)
        {
            Debug.Log("[Java] " + className + "." + member + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }

        // A Java object in a result is another logging stand-in; anything else is the default.
        protected T Result<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member);
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(className + "." + member);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { Log(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Log(methodName, args); return Result<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) { Log(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Log(methodName, args); return Result<T>(methodName); }
        public T Get<T>(string fieldName) { Log("get " + fieldName, null); return Result<T>(fieldName); }
        public T GetStatic<T>(string fieldName) { Log("get " + fieldName, null); return Result<T>(fieldName); }
        public void Set<T>(string fieldName, T value) { Log("set " + fieldName, new object[] { value }); }
        public void SetStatic<T>(string fieldName, T value) { Log("set " + fieldName, new object[] { value }); }

        /// <summary>
        /// Nothing is released here; in Unity this frees the reference to the Java object.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// This runs the object constructor, so it logs a "new" call; Unity's AndroidJavaClass only
        /// looks the class up and creates no instance.
        /// </summary>
        public AndroidJavaClass(string className) : base(className) { }
    }
}
