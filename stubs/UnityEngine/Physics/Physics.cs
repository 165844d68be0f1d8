// Stands in for UnityEngine.Physics and RaycastHit: box-based queries, the per-frame physics step and trigger messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		// The hit Rigidbody's transform if the collider moves with one, else the collider's.
		public Transform transform
		{
			get
			{
				if (collider == null) return null;
				Rigidbody rb = collider.Body;
				return rb != null ? rb.transform : collider.transform;
			}
		}
	}

	public static class Physics
	{
		public const int AllLayers = -1;
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		const float Eps = 1e-3f;
		static readonly bool[,] ignored = new bool[32, 32];
		// Trigger pairs that overlapped in the last step, by the two collider ids.
		static Dictionary<(int, int), (Collider, Collider)> touching = new Dictionary<(int, int), (Collider, Collider)>();

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook()
		{
			Engine.BeforeUpdate += Step;
			Engine.OnReset += () =>
			{
				System.Array.Clear(ignored);
				touching.Clear();
				gravity = new Vector3(0f, -9.81f, 0f);
			};
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignored[layer1, layer2] = ignore;
			ignored[layer2, layer1] = ignore;
		}

		// ---- queries (triggers are hit too, as with Unity's default queriesHitTriggers) ----
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (RaycastHit h in Cast(origin, Vector3.zero, direction, maxDistance, layerMask, false))
				if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
			return found;
		}

		// Every collider the sphere meets on its way; ones it starts in come at distance 0.
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, new Vector3(radius, radius, radius), direction, maxDistance, layerMask, true).ToArray();
		}

		// True when the box meets a collider on its way (not one it starts in). The box stays axis-aligned.
		public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation,
			float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(center, halfExtents, direction, maxDistance, layerMask, false).Count > 0;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			var list = new List<Collider>();
			foreach (Collider c in Engine.All<Collider>())
			{
				if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.WorldBox(out Vector3 min, out Vector3 max);
				if ((Clamp(position, min, max) - position).sqrMagnitude <= radius * radius) list.Add(c);
			}
			return list.ToArray();
		}

		// Sweeps a box of half size `half` from origin along direction (a ray when half is zero) against each collider's box.
		static List<RaycastHit> Cast(Vector3 origin, Vector3 half, Vector3 direction, float maxDistance, int layerMask, bool withStart)
		{
			var hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			foreach (Collider c in Engine.All<Collider>())
			{
				if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.WorldBox(out Vector3 min, out Vector3 max);
				if (!Slab(origin, dir, min - half, max + half, out float t)) continue;
				if (t < 0f)
				{
					if (withStart) hits.Add(new RaycastHit { collider = c, distance = 0f, point = Vector3.zero });
					continue;
				}
				if (t > maxDistance) continue;
				hits.Add(new RaycastHit { collider = c, distance = t, point = Clamp(origin + dir * t, min, max) });
			}
			return hits;
		}

		// Ray against a box: t is where the ray enters it (negative when the origin is inside).
		static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int a = 0; a < 3; a++)
			{
				float oa = Get(o, a), da = Get(d, a), lo = Get(min, a), hi = Get(max, a);
				if (Mathf.Abs(da) < 1e-8f)
				{
					if (oa <= lo || oa >= hi) { t = 0f; return false; }
					continue;
				}
				float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
				tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
				tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
			}
			t = tmin;
			return tmax >= tmin && tmax > 0f;
		}

		static Vector3 Clamp(Vector3 p, Vector3 min, Vector3 max) =>
			new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));

		static float Get(Vector3 v, int a) => a == 0 ? v.x : a == 1 ? v.y : v.z;
		static void Add(ref Vector3 v, int a, float d) { if (a == 0) v.x += d; else if (a == 1) v.y += d; else v.z += d; }

		// ---- movement ----
		// Moves body by motion one axis at a time; the box of its colliders `own` stops at the faces of the
		// non-trigger colliders around it (ones it already overlaps do not hold it). motion becomes the move made.
		internal static void MoveBody(Transform body, Collider[] own, int layer, ref Vector3 motion, out bool below)
		{
			below = false;
			if (own.Length == 0)
			{
				body.position += motion;
				return;
			}
			own[0].WorldBox(out Vector3 min, out Vector3 max);
			for (int i = 1; i < own.Length; i++)
			{
				own[i].WorldBox(out Vector3 a, out Vector3 b);
				min = Vector3.Min(min, a);
				max = Vector3.Max(max, b);
			}
			var walls = new List<(Vector3 min, Vector3 max)>();
			foreach (Collider c in Engine.All<Collider>())
				if (c.Live && !c.isTrigger && !Under(c.transform, body) && !ignored[layer, c.gameObject.layer])
				{
					c.WorldBox(out Vector3 a, out Vector3 b);
					walls.Add((a, b));
				}
			Vector3 done = Vector3.zero;
			for (int a = 0; a < 3; a++)
			{
				float d = Get(motion, a);
				if (d == 0f) continue;
				foreach (var w in walls)
				{
					if (!Across(min, max, w.min, w.max, (a + 1) % 3) || !Across(min, max, w.min, w.max, (a + 2) % 3)) continue;
					if (d > 0f && Get(max, a) <= Get(w.min, a) + Eps) d = Mathf.Min(d, Mathf.Max(0f, Get(w.min, a) - Get(max, a)));
					else if (d < 0f && Get(min, a) >= Get(w.max, a) - Eps) d = Mathf.Max(d, Mathf.Min(0f, Get(w.max, a) - Get(min, a)));
				}
				if (a == 1 && d > Get(motion, a)) below = true;
				Add(ref min, a, d);
				Add(ref max, a, d);
				Add(ref done, a, d);
			}
			body.position += done;
			motion = done;
		}

		static bool Across(Vector3 min, Vector3 max, Vector3 wmin, Vector3 wmax, int a) =>
			Get(min, a) < Get(wmax, a) - Eps && Get(max, a) > Get(wmin, a) + Eps;

		static bool Under(Transform t, Transform root)
		{
			for (; t != null; t = t.parent)
				if (t == root) return true;
			return false;
		}

		// ---- the step: rigidbodies move, then trigger pairs get Enter / Stay / Exit ----
		static void Step()
		{
			float dt = Time.deltaTime;
			if (dt <= 0f) return;
			foreach (Rigidbody rb in Engine.All<Rigidbody>())
				if (rb.IsAlive && rb.gameObject.activeInHierarchy && !rb.isKinematic) rb.Integrate(dt);

			var live = new List<(Collider c, Vector3 min, Vector3 max, Rigidbody body)>();
			foreach (Collider c in Engine.All<Collider>())
				if (c.Live)
				{
					c.WorldBox(out Vector3 min, out Vector3 max);
					live.Add((c, min, max, c.Body));
				}
			var now = new Dictionary<(int, int), (Collider, Collider)>();
			foreach (var p in live)
			{
				if (!p.c.isTrigger) continue;
				foreach (var q in live)
				{
					if (q.c == p.c || (q.c.isTrigger && q.c.GetInstanceID() < p.c.GetInstanceID())) continue;
					if (q.c.gameObject == p.c.gameObject || (p.body != null && p.body == q.body)) continue;
					if (ignored[p.c.gameObject.layer, q.c.gameObject.layer]) continue;
					if (p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y
						&& p.min.z < q.max.z && q.min.z < p.max.z)
						now[Key(p.c, q.c)] = (p.c, q.c);
				}
			}
			var last = touching;
			touching = new Dictionary<(int, int), (Collider, Collider)>();
			foreach (var kv in now)
			{
				var (a, b) = kv.Value;
				if (!a.Live || !b.Live) continue;
				touching[kv.Key] = kv.Value;
				Send(last.ContainsKey(kv.Key) ? "OnTriggerStay" : "OnTriggerEnter", a, b);
			}
			// A pair that parted gets Exit; one whose collider went away (disabled, inactive, destroyed) just ends.
			foreach (var kv in last)
				if (!now.ContainsKey(kv.Key) && kv.Value.Item1.Live && kv.Value.Item2.Live)
					Send("OnTriggerExit", kv.Value.Item1, kv.Value.Item2);
		}

		static (int, int) Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x, y) : (y, x);
		}

		// To the scripts of both objects (and of the Rigidbody each collider moves with), each told of the other.
		static void Send(string message, Collider a, Collider b)
		{
			Deliver(message, a, b);
			Deliver(message, b, a);
		}

		static void Deliver(string message, Collider self, Collider other)
		{
			if (!self.IsAlive || !other.IsAlive) return;
			GameObject go = self.gameObject;
			go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = self.Body;
			if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}
	}
}
