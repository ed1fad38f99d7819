// Stand-in for the Android activity that hosts the player (UnityEngine.AndroidJavaObject /
// AndroidJavaClass): every call is recorded with its object's class and arguments, in a list the
// host reads; the calls that return a value answer from the host's settings; runOnUiThread runs the
// runnable; a java.util.HashMap keeps what is put in it. Written for this project; not the engine's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        /// <summary>Every call made on any Java object, in order.</summary>
        public static readonly List<(string className, string method, object[] args)> Calls = new List<(string, string, object[])>();
        /// <summary>What a call that returns a value answers, by method name (else the type's default).</summary>
        public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

        readonly Dictionary<string, string> m_Map = new Dictionary<string, string>();

        public string className { get; }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Calls.Add((className, methodName, args));
            if (methodName == "runOnUiThread" && args.Length == 1 && args[0] is AndroidJavaRunnable run) run();
            if (className == "java.util.HashMap" && methodName == "put")
            {
                m_Map.TryGetValue((string)args[0], out string previous);
                m_Map[(string)args[0]] = (string)args[1];
                return (ReturnType)(object)previous;
            }
            return Answers.TryGetValue(methodName, out object answer) ? (ReturnType)answer : default;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (typeof(FieldType) == typeof(AndroidJavaObject) && fieldName == "currentActivity")
                return (FieldType)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            return Answers.TryGetValue(fieldName, out object answer) ? (FieldType)answer : default;
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Calls.Add((className, methodName, args));
            if (typeof(ReturnType) == typeof(AndroidJavaObject))
                return (ReturnType)(object)new AndroidJavaObject(className == "android.widget.Toast" ? className : className + "." + methodName);
            return Answers.TryGetValue(methodName, out object answer) ? (ReturnType)answer : default;
        }

        public override string ToString() =>
            className == "java.util.HashMap" ? "{" + string.Join(", ", m_Map.Select(p => p.Key + "=" + p.Value)) + "}" : className;

        internal static void Reset()
        {
            Calls.Clear();
            Answers.Clear();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
