// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass: the bridge to Android's Java; this Linux player has no Java VM, so each call is logged and answers the type's default.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string _className;

        protected AndroidJavaObject(string className) { _className = className; }

        void Log(string kind, string member, object[] args)
        {
            Debug.LogWarning("No Java VM: " + kind + " " + _className + "." + member + " (" + (args == null ? 0 : args.Length) + " args) not run");
        }

        public void Call(string methodName, params object[] args) { Log("Call", methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Log("Call", methodName, args);
            return default(ReturnType);
        }

        public void CallStatic(string methodName, params object[] args) { Log("CallStatic", methodName, args); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Log("CallStatic", methodName, args);
            return default(ReturnType);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Log("GetStatic", fieldName, null);
            return default(FieldType);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
