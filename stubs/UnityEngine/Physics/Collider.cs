// Stands in for UnityEngine's 3D colliders (Collider, BoxCollider, SphereCollider, CharacterController) as world axis-aligned boxes.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Bounds bounds
		{
			get
			{
				WorldBox(out Vector3 min, out Vector3 max);
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		internal bool Live => IsAlive && enabled && go.activeInHierarchy;

		// The shape in local space, as a box.
		internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.zero; }

		// The world axis-aligned box around the local box turned and scaled by the transform.
		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			LocalBox(out Vector3 c, out Vector3 s);
			Transform t = transform;
			Vector3 scale = t.lossyScale;
			Quaternion r = t.rotation;
			Vector3 wc = t.position + r * Vector3.Scale(c, scale);
			Vector3 h = Vector3.Scale(s, scale) * 0.5f;
			Vector3 ax = r * new Vector3(h.x, 0f, 0f), ay = r * new Vector3(0f, h.y, 0f), az = r * new Vector3(0f, 0f, h.z);
			var e = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
				Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
				Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
			min = wc - e;
			max = wc + e;
		}

		// The Rigidbody this collider moves with (on its object or a parent), as Unity's attachedRigidbody.
		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * (radius * 2f); }
	}

	// An upright capsule: its box is 2*radius wide and height tall.
	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;

		public bool isGrounded { get; private set; }

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f);
		}

		// Moves by motion, stopping against non-trigger colliders; grounded when stopped from below.
		public void Move(Vector3 motion)
		{
			Physics.MoveBody(transform, new Collider[] { this }, gameObject.layer, ref motion, out bool below);
			isGrounded = below;
		}
	}
}
