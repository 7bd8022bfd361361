// Stand-in for the Unity engine's AndroidJavaObject: there is no Java VM, so a call does nothing
// and returns the default value; every call is recorded in Calls ("Object.method(arg, ...)") so
// that a plugin call can be seen. A static field of object type reads as an object standing for
// that field, whose calls are recorded the same way.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		static readonly List<string> s_Calls = new List<string>();

		readonly string m_Name;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_Name = className;
			Record("new " + className, "", args);
		}

		// A copy of the calls made so far.
		public static List<string> Calls
		{
			get { lock (s_Calls) return new List<string>(s_Calls); }
		}

		internal string JavaName { get { return m_Name; } }

		internal static void Record(string target, string method, object[] args)
		{
			List<string> parts = new List<string>();
			if (args != null)
				foreach (object arg in args) parts.Add(arg == null ? "null" : arg.ToString());
			string call = (method.Length > 0 ? target + "." + method : target) + "(" + string.Join(", ", parts) + ")";
			lock (s_Calls) s_Calls.Add(call);
		}

		public void Call(string methodName, params object[] args)
		{
			Record(m_Name, methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Record(m_Name, methodName, args);
			return default(ReturnType);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Record(m_Name, methodName, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			Record(m_Name, methodName, args);
			return default(ReturnType);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Record(m_Name, "GetStatic", new object[] { fieldName });
			if (typeof(FieldType) == typeof(AndroidJavaObject))
				return (FieldType)(object)new AndroidJavaObject(m_Name + "." + fieldName, true);
			return default(FieldType);
		}

		// An object standing for a field, made without a recorded constructor call.
		AndroidJavaObject(string name, bool field)
		{
			m_Name = name;
		}

		public void Dispose() { }
	}
}
