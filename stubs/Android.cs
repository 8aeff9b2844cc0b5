// Stand-in for the Android activity (AndroidJavaClass / AndroidJavaObject): a device is not rebuilt; a call
// on the activity prints the method with its arguments.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }
		public void Call(string methodName, params object[] args) { Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
