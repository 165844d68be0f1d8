// Stands in for UnityEngine's Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable); the Java side it reaches is UnityPlayerActivity.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		// a Java method this object does not have
		public virtual void Call(string methodName, params object[] args)
		{
			throw new InvalidOperationException("java.lang.NoSuchMethodError: " + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (FieldType)(object)UnityPlayerActivity.current;
			throw new InvalidOperationException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}
	}
}
