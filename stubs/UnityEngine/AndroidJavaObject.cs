// Stand-in for UnityEngine.AndroidJavaObject (Unity 4 API): a Java object on the device; each call is logged as one line and answers nothing.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string javaName;

		public AndroidJavaObject(string className, params object[] args)
		{
			javaName = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Log(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Log(methodName, args);
			return Answer<ReturnType>(methodName);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Debug.Log("Android: " + javaName + "." + fieldName);
			return Answer<FieldType>(fieldName);
		}

		public void Dispose()
		{
		}

		// A Java object is answered with a stand-in for it, so calls on it are logged too; any other value is the default.
		ReturnType Answer<ReturnType>(string member)
		{
			if (typeof(ReturnType) == typeof(AndroidJavaObject))
			{
				return (ReturnType)(object)new AndroidJavaObject(javaName + "." + member);
			}
			return default(ReturnType);
		}

		void Log(string methodName, object[] args)
		{
			string[] parts = new string[args == null ? 0 : args.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i] = args[i] is string ? "\"" + args[i] + "\"" : Convert.ToString(args[i], System.Globalization.CultureInfo.InvariantCulture);
			}
			Debug.Log("Android: " + javaName + "." + methodName + "(" + string.Join(", ", parts) + ")");
		}
	}
}
