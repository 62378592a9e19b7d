// Stand-in for Unity's bridge to Android's Java classes. There is no Android device and no Java VM
// here: each call is written to the log as class.method(args); a call that returns a Java object
// gives a new stand-in object, GetStatic<string> gives class.FIELD, and other results are empty
// (no ad id, OS version or user agent).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
            return typeof(T) == typeof(string) ? (T)(object)string.Empty : Result<T>(className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Call<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            string name = className + "." + fieldName;
            return typeof(T) == typeof(string) ? (T)(object)name : Result<T>(name);
        }

        static T Result<T>(string name)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
        }

        public override string ToString()
        {
            return className;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
