/*
 * Wraps the Android Answers singleton, fetched through JNI, and forwards logging calls to it.
 */
using UnityEngine;

namespace Fabric.Answers.Internal
{
    internal class AnswersSharedInstanceJavaObject
	{
		private AndroidJavaObject javaObject;

		public AnswersSharedInstanceJavaObject()
		{
			var androidJavaClass = new AndroidJavaClass("com.crashlytics.android.answers.Answers");
			javaObject = androidJavaClass.CallStatic<AndroidJavaObject>("getInstance");
		}

		/// <summary>
		/// Invokes the named Java method on the singleton, passing the event's wrapped Java object.
		/// </summary>
		public void Log(string methodName, AnswersEventInstanceJavaObject eventInstance)
		{
			javaObject.Call(methodName, eventInstance.javaObject);
		}
	}
}
