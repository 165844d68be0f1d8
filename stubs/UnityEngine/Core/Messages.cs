// Stands in for the engine's script messages: finds Awake/Start/Update... by reflection, once per type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Finds message methods by reflection on a script's class and its base classes up to
	/// MonoBehaviour, and caches them per type and per name under locks. Lifecycle calls use the
	/// most derived parameterless method. Send prefers a one-parameter method whose type accepts
	/// the value. Exceptions thrown inside a called method are logged, not rethrown.
	/// </summary>
	internal sealed class Messages
	{
		public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy;

		static readonly Dictionary<Type, Messages> byType = new Dictionary<Type, Messages>();
		static readonly Dictionary<(Type, string), MethodInfo[]> byName = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static Messages Of(MonoBehaviour mb)
		{
			Type t = mb.GetType();
			lock (byType)
			{
				if (byType.TryGetValue(t, out Messages m)) return m;
				m = new Messages
				{
					Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), Start = Find(t, "Start"),
					Update = Find(t, "Update"), LateUpdate = Find(t, "LateUpdate"),
					OnDisable = Find(t, "OnDisable"), OnDestroy = Find(t, "OnDestroy"),
				};
				return byType[t] = m;
			}
		}

		// The most derived parameterless method of that name, public or private.
		public static MethodInfo Find(Type type, string name)
		{
			foreach (MethodInfo m in Named(type, name))
				if (m.GetParameters().Length == 0) return m;
			return null;
		}

		// Methods of that name from the class down to MonoBehaviour, most derived first.
		static MethodInfo[] Named(Type type, string name)
		{
			lock (byName)
			{
				if (byName.TryGetValue((type, name), out MethodInfo[] ms)) return ms;
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(Flags))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
				return byName[(type, name)] = list.ToArray();
			}
		}

		public static void Call(MonoBehaviour mb, MethodInfo m, object arg = null)
		{
			if (m == null) return;
			try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		}

		// SendMessage to one script: a one-parameter method that takes the value, else a parameterless one.
		public static bool Send(MonoBehaviour mb, string name, object value)
		{
			MethodInfo[] ms = Named(mb.GetType(), name);
			MethodInfo pick = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					if (value != null) { pick = m; break; }
					pick = pick ?? m;
				}
				else if (ps.Length == 0 && (pick == null || value == null))
				{
					pick = m;
					if (value == null) break;
				}
			}
			if (pick == null) return false;
			Call(mb, pick, value);
			return true;
		}
	}
}
