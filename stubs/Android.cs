// Stand-in for Unity's Android bridge and the game's Android activity: each Call is recorded and logged,
// nothing is answered. `fail` makes the activity's calls throw, as on a device without it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();
        public static bool fail;

        public void Call(string methodName, params object[] args)
        {
            if (fail) throw new InvalidOperationException("no activity for " + methodName);
            string call = methodName + "(" + string.Join(", ", args) + ")";
            calls.Add(call);
            Debug.Log("Android " + call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }
}
