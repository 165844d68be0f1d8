// Not a Unity API: the driver that host/ and tests use in place of the engine's player loop.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 45f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		internal static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
		internal static readonly HashSet<GameObject> dontDestroy = new HashSet<GameObject>();
		internal static readonly List<(string name, LoadSceneMode mode)> pendingLoads = new List<(string, LoadSceneMode)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static Func<string, Action> SceneResolver;
		public static event Action BeforeUpdate;
		public static event Action AfterUpdate;
		public static event Action OnReset;

		internal sealed class Timer
		{
			public readonly MonoBehaviour owner;
			public readonly string method;
			public readonly float at;
			public Timer(MonoBehaviour owner, string method, float at)
			{
				this.owner = owner; this.method = method; this.at = at;
			}
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Every live component of type T, active or not.
		public static T[] All<T>() where T : class
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		internal static void Register(Component c)
		{
			components.Add(c);
			if (c is MonoBehaviour mb) behaviours.Add(mb);
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame()
		{
			DoPendingLoads();
			Time.Advance();
			Input.BeginFrame();

			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && mb.awoken && Runs(mb))
				{
					mb.started = true;
					Messages.Call(mb, Messages.Of(mb).Start);
				}
			BeforeUpdate?.Invoke();
			// Frame itself runs no FixedUpdate pass, unlike Unity's player loop: a Step gives each
			// started, enabled script on an active object one Update here and one LateUpdate
			// below.
			RunAll(m => m.Update);

			foreach (Timer t in invokes.ToArray())
			{
				if (t.at > Time.time || !invokes.Contains(t)) continue;
				invokes.Remove(t);
				if (!t.owner.destroyed) MethodInfoCall(t.owner, t.method);
			}

			foreach (Coroutine co in coroutines.ToArray())
				if (co.Ready()) co.Advance();
			AfterUpdate?.Invoke();
			RunAll(m => m.LateUpdate);

			foreach (var (obj, at) in pendingDestroy.ToArray())
				if (at <= Time.time)
				{
					pendingDestroy.Remove((obj, at));
					DestroyNow(obj);
				}
			DoPendingLoads();
			Compact();
		}

		static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.go.activeInHierarchy;

		static void RunAll(Func<Messages, System.Reflection.MethodInfo> pick)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				var m = pick(Messages.Of(mb));
				if (m != null && mb.started && Runs(mb)) Messages.Call(mb, m);
			}
		}

		static void MethodInfoCall(MonoBehaviour mb, string name)
		{
			var m = Messages.Find(mb.GetType(), name);
			if (m == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
			else Messages.Call(mb, m);
		}

		static void Compact()
		{
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
			behaviours.RemoveAll(c => c.destroyed);
			coroutines.RemoveAll(c => c.done);
		}

		// ---- life cycle ----
		// Awake then OnEnable, as AddComponent on an active object does.
		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Messages.Call(mb, Messages.Of(mb).Awake);
			}
			if (mb.enabled && !mb.live && !mb.destroyed && mb.go.activeInHierarchy)
			{
				mb.live = true;
				Messages.Call(mb, Messages.Of(mb).OnEnable);
			}
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.live) return;
			mb.live = false;
			Messages.Call(mb, Messages.Of(mb).OnDisable);
		}

		// Runs Awake/OnEnable over a newly made tree that is active.
		internal static void Activate(GameObject root)
		{
			if (root.activeInHierarchy) ActiveChanged(root, false);
		}

		// The object's activeInHierarchy was `was`; wake or put to sleep the subtree whose state changed.
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now) return;
			Walk(go, now);
		}

		static void Walk(GameObject go, bool now)
		{
			if (go.destroyed || go.activeInHierarchy != now) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (now)
				{
					if (go.activeInHierarchy) Wake(mb);
				}
				else
				{
					Disable(mb);
					StopCoroutines(mb);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Walk(child.gameObject, now);
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)mb) co.done = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				Subtree(go, all);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb) Disable(mb);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken) Messages.Call(mb, Messages.Of(mb).OnDestroy);
				go.transform.SetParentRaw(null);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components) Forget(c);
					g.destroyed = true;
					dontDestroy.Remove(g);
				}
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
			}
			else if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb && mb.awoken)
				{
					Disable(mb);
					Messages.Call(mb, Messages.Of(mb).OnDestroy);
				}
				comp.go?.components.Remove(comp);
				Forget(comp);
			}
			else obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb);
				invokes.RemoveAll(t => t.owner == (object)mb);
			}
		}

		static void Subtree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform c in go.transform.children) Subtree(c.gameObject, into);
		}

		// ---- scenes ----
		internal static string activeScene = "";

		static void DoPendingLoads()
		{
			var loads = pendingLoads.ToArray();
			pendingLoads.Clear();
			foreach (var (name, mode) in loads)
			{
				Action build = scenes.TryGetValue(name, out Action b) ? b : SceneResolver?.Invoke(name);
				if (build == null)
				{
					Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
					continue;
				}
				if (mode == LoadSceneMode.Single)
				{
					foreach (GameObject go in objects.ToArray())
						if (!go.destroyed && go.transform.parentT == null && !dontDestroy.Contains(go)) DestroyNow(go);
					Time.LevelLoaded();
					activeScene = name;
				}
				build();
			}
		}

		// The app quits: every live script gets OnApplicationQuit, then every object is destroyed
		// (OnDisable, OnDestroy).
		public static void Quit()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.awoken) Messages.Send(mb, "OnApplicationQuit", null);
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null) DestroyNow(go);
		}

		// Forgets every object, time, input and pending work; keeps the registered scene builders.
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear();
			components.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			dontDestroy.Clear();
			pendingLoads.Clear();
			activeScene = "";
			Time.Clear();
			Input.Clear();
			PlayerPrefs.Forget();
			Debug.Clear();
			OnReset?.Invoke();
		}
	}
}
