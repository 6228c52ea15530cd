// Stands in for Fabric Answers' event wrapper: the Java event object handed to the Answers bridge.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric.Answers.Internal
{
    public class AnswersEventInstanceJavaObject
    {
        public AndroidJavaObject javaObject;

        public AnswersEventInstanceJavaObject(string className, Dictionary<string, object> customAttributes, params string[] args)
        {
            javaObject = new AndroidJavaObject("com.crashlytics.android.answers." + className, args);
            if (customAttributes == null)
                return;
            foreach (KeyValuePair<string, object> pair in customAttributes)
                javaObject.Call("putCustomAttribute", pair.Key, pair.Value);
        }
    }
}
