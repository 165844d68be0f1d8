// Stands in for UnityEngine.GameObject: components, active state, tag and layer, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformC;
		bool active = true;
		string tagName = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			transformC = rect ? new RectTransform() : new Transform();
			transformC.gameObject = this;
			this.components.Add(transformC);
			Engine.objects.Add(this);
			Engine.Register(transformC);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		// A copy for Instantiate: no components yet.
		internal GameObject(GameObject src)
		{
			name = src.name;
			active = src.active;
			tagName = src.tagName;
			layer = src.layer;
		}

		public Transform transform => transformC;
		public GameObject gameObject => this;

		public string tag
		{
			get { return tagName; }
			set
			{
				if (!Tags.IsDefined(value)) throw new UnityException("Tag: " + value + " is not defined.");
				tagName = value;
			}
		}
		public bool CompareTag(string tag) => tagName == tag;

		public bool activeSelf => active;
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformC; t != null; t = t.parentT)
					if (!t.gameObject.active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value || destroyed) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.ActiveChanged(this, was);
		}

		// The old API: sets the flag on the object and every descendant.
		public void SetActiveRecursively(bool state)
		{
			bool was = activeInHierarchy;
			SetFlagRecursively(transformC, state);
			Engine.ActiveChanged(this, was);
		}
		static void SetFlagRecursively(Transform t, bool state)
		{
			t.gameObject.active = state;
			foreach (Transform c in t.children) SetFlagRecursively(c, state);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			if (type == typeof(RectTransform) && !(transformC is RectTransform))
				return transformC.BecomeRect();
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Register(c);
			if (c is MonoBehaviour mb && activeInHierarchy) Engine.Wake(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(transformC, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components)
				if (c is T x) list.Add(x);
			foreach (Transform child in t.children) Collect(child, includeInactive, list);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transformC; t != null; t = t.parentT)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) received |= Messages.Send(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		// ---- finding ----
		// Active objects only; "a/b" names a path from an object named a.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || go.name != parts[0]) continue;
				if (name.StartsWith("/") && go.transformC.parentT != null) continue;
				if (parts.Length == 1)
				{
					if (go.activeInHierarchy) return go;
					continue;
				}
				Transform t = go.transformC.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		/// <summary>
		/// Unity throws a UnityException for a tag that is not defined, but this stub does not
		/// check the tag and just returns null when no active object carries it.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.tagName == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
