// Stand-in for Unity's ScriptableObject: data assets made in code with CreateInstance.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var s = (ScriptableObject)Activator.CreateInstance(type, true);
            s.name = "";
            return Register(s);
        }

        internal static ScriptableObject Register(ScriptableObject s)
        {
            PlayerLoop.assets.Add(s);
            Messages.Send(s, "Awake");
            Messages.Send(s, "OnEnable");
            return s;
        }
    }
}
