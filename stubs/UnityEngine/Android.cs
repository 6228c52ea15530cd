// Stand-in for Unity's Android Java bridge: calls are logged and recorded, and answer default values (a stand-in object where a Java object is expected).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> calls = new List<string>();
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("<init>", args);
        }

        AndroidJavaObject(string className, bool answer) { this.className = className; }

        public override string ToString() => className;

        void Record(string method, object[] args)
        {
            string line = className + "." + method + "(" + string.Join(", ", args ?? new object[0]) + ")";
            calls.Add(line);
            Debug.Log("Android " + line);
        }

        /// <summary>
        /// A string answers "" instead of a Java value, and a Java-object answer is a new object
        /// named after the class and member, for example "X.getActivity".
        /// </summary>
        T Answer<T>(string method, object[] args)
        {
            Record(method, args);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + method, true);
            return typeof(T) == typeof(string) ? (T)(object)"" : default;
        }

        public void Call(string methodName, params object[] args) => Record(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public void CallStatic(string methodName, params object[] args) => Record(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public T Get<T>(string fieldName) => Answer<T>(fieldName, null);
        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName, null);
        /// <summary>
        /// Frees nothing here, whereas Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
