// Stands in for UnityEngine.Object: fake null, Instantiate (deep copy of a GameObject tree), Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A destroyed flag makes == null and the bool conversion treat a destroyed object as null.
	/// Destroy only queues the object with a due time for the engine loop. Instantiate copies a
	/// GameObject tree with MemberwiseClone and points fields that referred into the source tree at
	/// the matching copies. It then rebuilds the child lists, registers the copies and activates
	/// the new root.
	/// </summary>
	public class Object
	{
		static int lastId;
		int id = ++lastId;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		// False once destroyed; a Component also needs a GameObject (one made with `new` has none).
		internal virtual bool IsAlive => !destroyed;

		public static bool operator ==(Object x, Object y)
		{
			bool xn = (object)x == null, yn = (object)y == null;
			if (xn && yn) return true;
			if (yn) return !x.IsAlive;
			if (xn) return !y.IsAlive;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object o) => (object)o != null && o.IsAlive;

		// ---- Destroy ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if ((object)obj == null) return;
			Engine.pendingDestroy.Add((obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj)
		{
			if ((object)obj != null) Engine.DestroyNow(obj);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) Engine.dontDestroy.Add(go.transform.root.gameObject);
		}

		// ---- Instantiate ----
		public static Object Instantiate(Object original) => Clone(original, null, false, null, null);
		public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null, null);
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) =>
			Clone(original, parent, instantiateInWorldSpace, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Clone(original, null, true, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) =>
			Clone(original, parent, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)Clone(original, null, true, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
			(T)Clone(original, parent, true, position, rotation);

		static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// A plain asset (material, clip, ...): a field-by-field copy.
				Object copy = (Object)original.MemberwiseClone();
				copy.id = ++lastId;
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var gos = new List<GameObject>();
			var comps = new List<Component>();
			GameObject root = CopyTree(srcGo, map, gos, comps);
			foreach (Component c in comps)
			{
				foreach (FieldInfo f in RefFields(c.GetType()))
				{
					object v = f.GetValue(c);
					object nv = Remap(v, map);
					if (!ReferenceEquals(v, nv)) f.SetValue(c, nv);
				}
			}
			// Engine state of the copies: own hierarchy links, nothing run yet.
			foreach (GameObject g in gos)
			{
				var t = g.transform;
				t.children = new List<Transform>();
			}
			foreach (GameObject g in gos)
			{
				var t = g.transform;
				if (g != root) t.parentT.children.Add(t);
			}
			Transform rt = root.transform;
			rt.parentT = null;
			if (parent != null)
			{
				if (worldStays && !pos.HasValue)
				{
					Vector3 p = srcGo.transform.position; Quaternion q = srcGo.transform.rotation;
					rt.SetParentRaw(parent);
					rt.position = p; rt.rotation = q;
				}
				else rt.SetParentRaw(parent);
			}
			if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot.Value; }
			root.name = srcGo.name + "(Clone)";

			foreach (GameObject g in gos) Engine.objects.Add(g);
			foreach (Component c in comps) Engine.Register(c);
			foreach (Component c in comps) c.OnCloned();
			Engine.Activate(root);
			return original is GameObject ? root : map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> gos, List<Component> comps)
		{
			var go = new GameObject(src);
			map[src] = go;
			gos.Add(go);
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				// MemberwiseClone copies every field, including private and non-serialized ones.
				// Unity's Instantiate carries over only serialized fields.
				var copy = (Component)c.MemberwiseClone();
				copy.id = ++lastId;
				copy.gameObject = go;
				copy.ResetState();
				go.components.Add(copy);
				if (copy is Transform t) go.transformC = t;
				map[c] = copy;
				comps.Add(copy);
			}
			foreach (Transform child in src.transform.children.ToArray())
				CopyTree(child.gameObject, map, gos, comps);
			return go;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++)
						if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) copy.SetValue(ne, i);
				return copy;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var src = (IList)v;
				var copy = (IList)Activator.CreateInstance(t, src.Count);
				foreach (object e in src)
					copy.Add(e is Object eo && map.TryGetValue(eo, out Object ne) ? ne : e);
				return copy;
			}
			// Any other reference value is shared with the original here, such as an instance of a
			// nested serializable class or a dictionary. Unity's serialization-based copy would
			// give the clone its own instance of a serializable one.
			return v;
		}

		static readonly Dictionary<Type, FieldInfo[]> refFieldCache = new Dictionary<Type, FieldInfo[]>();
		// Every instance field of reference type, private ones of base classes too.
		static FieldInfo[] RefFields(Type type)
		{
			lock (refFieldCache)
			{
				if (refFieldCache.TryGetValue(type, out FieldInfo[] fs)) return fs;
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.FieldType.IsValueType && !f.FieldType.IsPointer && f.FieldType != typeof(string)) list.Add(f);
				return refFieldCache[type] = list.ToArray();
			}
		}
	}
}
