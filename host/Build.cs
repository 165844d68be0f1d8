// Helpers the scene builders share: make objects, add components, set inspector fields, blank art.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class B
{
	const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	// A GameObject under parent with the given components (a RectTransform when one of them is UI).
	public static GameObject Go(string name, Transform parent, params Type[] comps)
	{
		bool ui = Array.Exists(comps, IsUi) || (parent != null && parent is RectTransform);
		var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		foreach (Type t in comps) go.AddComponent(t);
		return go;
	}

	static bool IsUi(Type t) => t == typeof(RectTransform) || t == typeof(Canvas) || t.Namespace == "UnityEngine.UI";

	public static T Add<T>(string name, Transform parent) where T : Component => Go(name, parent, typeof(T)).GetComponent<T>();

	// A root that stays asleep while it is built; SetActive(true) then wakes it (Awake/OnEnable in hierarchy
	// order). A holder that is never woken keeps prefab templates (active themselves) from running.
	public static Transform Root(string name, bool keep = false)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		if (keep) Object.DontDestroyOnLoad(go);
		return go.transform;
	}

	public static GameObject At(this GameObject go, float x, float y, float z = 0)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Off(this GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static GameObject Tag(this GameObject go, string tag, string layer = null)
	{
		if (tag != null) go.tag = tag;
		if (layer != null) go.layer = LayerMask.NameToLayer(layer);
		return go;
	}

	// A box collider (trigger or solid) on go: w wide (x), h high (y), d deep (z), centred cy above it.
	public static GameObject Box(this GameObject go, float w, float h, bool trigger, float cy = 0, float d = 2)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, d);
		box.center = new Vector3(0, cy, 0);
		box.isTrigger = trigger;
		return go;
	}

	public static FieldInfo Field(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, Inst | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		throw new MissingFieldException(name);
	}

	// Sets inspector fields: Set(c, "a", 1, "b", obj, ...).
	public static T Set<T>(this T o, params object[] pairs)
	{
		for (int i = 0; i < pairs.Length; i += 2) Field(o.GetType(), (string)pairs[i]).SetValue(o, pairs[i + 1]);
		return o;
	}

	public static object Get(object o, string field) => Field(o.GetType(), field).GetValue(o);

	// Fills every empty serialized field of c that holds engine things with a blank placeholder: a child
	// object named after the field (with the component the field wants), an empty asset, an empty list.
	// Arrays that are set but hold nulls get their elements filled the same way.
	public static T Fill<T>(this T c, params string[] skip) where T : Component
	{
		for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(Inst | BindingFlags.DeclaredOnly))
			{
				if (Array.IndexOf(skip, f.Name) >= 0 || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
					|| f.GetCustomAttribute<HideInInspector>() != null) continue;
				object v = f.GetValue(c);
				Type ft = f.FieldType;
				if (ft.IsArray && v != null)
				{
					var arr = (Array)v;
					for (int i = 0; i < arr.Length; i++)
						if (arr.GetValue(i) == null) arr.SetValue(Blank(ft.GetElementType(), f.Name + i, c.transform), i);
				}
				else if (v == null && ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (v == null && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				else if (v == null) f.SetValue(c, Blank(ft, f.Name, c.transform));
			}
		return c;
	}

	// A blank thing of type t: a child object for GameObject/Transform/engine components, an empty asset.
	public static object Blank(Type t, string name, Transform parent)
	{
		if (t == typeof(GameObject)) return Go(name, parent);
		if (t == typeof(Transform)) return Go(name, parent).transform;
		if (t == typeof(RectTransform)) return Go(name, parent, typeof(RectTransform)).transform;
		if (t == typeof(Sprite)) return Art.Sprite();
		if (t == typeof(AudioClip)) return Art.Clip(name);
		if (t == typeof(Material)) return Art.Mat();
		if (t == typeof(Texture) || t == typeof(Texture2D)) return Art.Tex();
		if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly && !t.IsAbstract)
			return Go(name, parent, t).GetComponent(t);
		return null;
	}

	// Wires go's Button (or its Toggle, which flips first) to target's handler (target a Type for a static
	// one) with the inspector's argument; held: a held button's pointer down or up, with no Button.
	public static GameObject Wire(this GameObject go, object target, string method, object arg = null, bool held = false)
	{
		Type type = target as Type ?? target.GetType();
		MethodInfo mi = type.GetMethod(method);
		Action call = () => mi.Invoke(target is Type ? null : target, arg == null ? null : new[] { arg });
		var w = go.AddComponent<Wiring>();
		w.type = type;
		w.method = method;
		w.arg = arg is Object o ? o.name : arg?.ToString();
		if (held || go.GetComponent<Toggle>() != null) w.call = call;
		else (go.GetComponent<Button>() ?? go.AddComponent<Button>()).onClick.AddListener(() => call());
		return go;
	}

	// A new child of parent named name, wired as Wire does.
	public static GameObject Wire(this Transform parent, string name, object target, string method, object arg = null) =>
		Go(name, parent).Wire(target, method, arg);

	// n children of parent named name0.., each with component T.
	public static T[] Many<T>(string name, Transform parent, int n) where T : Component
	{
		var a = new T[n];
		for (int i = 0; i < n; i++) a[i] = (T)Blank(typeof(T), name + i, parent);
		return a;
	}

	public static GameObject[] Objs(string name, Transform parent, int n, bool active = true)
	{
		var a = new GameObject[n];
		for (int i = 0; i < n; i++) a[i] = Go(name + i, parent);
		if (!active) foreach (GameObject g in a) g.SetActive(false);
		return a;
	}

	public static Sprite[] Sprites(int n)
	{
		var a = new Sprite[n];
		for (int i = 0; i < n; i++) a[i] = Art.Sprite();
		return a;
	}
}

// What the scene's inspector wires on a Button or Toggle: the handler it calls (type, method, the
// inspector's argument as typed); call, for a Toggle or a held button's down or up, what it does (a Button's press is its onClick).
public class Wiring : MonoBehaviour
{
	public Type type;
	public string method, arg;
	public Action call;
}

// Blank placeholders for art: assets with nothing in them.
static class Art
{
	public static Sprite Sprite() => new Sprite { texture = Tex(), rect = new Rect(0, 0, 4, 4) };
	public static Texture2D Tex() => new Texture2D(4, 4);
	public static AudioClip Clip(string name) => AudioClip.Create(name, 1, 1, 44100, false);
	public static Material Mat() => new Material(Shader.Find("Standard"));
}
