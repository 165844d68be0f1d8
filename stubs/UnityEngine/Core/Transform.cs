// Stands in for UnityEngine's Transform (position/rotation/scale hierarchy) and RectTransform (UI layout).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Local position, rotation and scale are stored fields. World values are derived by walking up
	/// the parent chain on every read, with nothing cached, and a world-space write is converted
	/// into the parent's space before it is stored.
	/// </summary>
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		protected internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPos + localRot * Vector3.Scale(localScl, p);
			return parentT == null ? inParent : parentT.TransformPoint(inParent);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentT == null ? p : parentT.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}
		static float Div(float a, float b) => b == 0f ? 0f : a / b;
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRot = localRot * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		// ---- hierarchy ----
		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.parentT) if (t == p) return true;
			return false;
		}
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			for (Transform t = p; t != null; t = t.parentT)
				if (t == this) { Debug.LogError("Cannot make a GameObject a child of itself"); return; }
			Vector3 pos = position, scl = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			SetParentRaw(p);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				localScl = parentT == null ? scl : new Vector3(Div(scl.x, parentT.lossyScale.x), Div(scl.y, parentT.lossyScale.y), Div(scl.z, parentT.lossyScale.z));
			}
			Engine.ActiveChanged(gameObject, was);
		}
		internal void SetParentRaw(Transform p)
		{
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
		}

		// A child by name, or a path of names joined by '/'; inactive children count too.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public void SetSiblingIndex(int index)
		{
			// A root object keeps its place here, whereas Unity would reorder it among the scene's
			// root objects.
			if (parentT == null) return;
			parentT.children.Remove(this);
			parentT.children.Insert(Mathf.Clamp(index, 0, parentT.children.Count), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		/// <summary>
		/// Enumerates a copy of the child list taken at the start, so reparenting children inside
		/// the loop doesn't skip any. Unity's enumerator reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		// AddComponent<RectTransform>() on a plain object swaps its Transform for a RectTransform.
		internal RectTransform BecomeRect()
		{
			var r = new RectTransform();
			r.gameObject = gameObject;
			r.localPos = localPos; r.localRot = localRot; r.localScl = localScl;
			r.parentT = parentT;
			if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = r;
			r.children = children;
			foreach (Transform c in children) c.parentT = r;
			children = new List<Transform>();
			GameObject g = gameObject;
			g.components[g.components.IndexOf(this)] = r;
			g.transformC = r;
			destroyed = true;
			Engine.Register(r);
			return r;
		}
	}

	// Layout in the parent's rect: localPosition.xy = anchor reference point + anchoredPosition.
	public sealed class RectTransform : Transform
	{
		/// <summary>
		/// These are plain fields. Changing an anchor, the pivot or the parent's rect keeps
		/// localPosition and so shifts anchoredPosition, whereas Unity keeps anchoredPosition and
		/// sizeDelta and moves the object.
		/// </summary>
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100f, 100f);

		public RectTransform() { }

		Rect ParentRect => parentT is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

		public Rect rect
		{
			get
			{
				Rect pr = ParentRect;
				Vector2 size = Vector2.Scale(pr.size, anchorMax - anchorMin) + sizeDelta;
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}

		Vector2 AnchorReference
		{
			get
			{
				Rect pr = ParentRect;
				Vector2 a = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
				return pr.min + Vector2.Scale(pr.size, a);
			}
		}

		public Vector2 anchoredPosition
		{
			get { Vector3 p = localPosition; return new Vector2(p.x, p.y) - AnchorReference; }
			set { Vector2 r = AnchorReference; localPosition = new Vector3(r.x + value.x, r.y + value.y, localPosition.z); }
		}
		public Vector3 anchoredPosition3D
		{
			get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
			set { Vector2 r = AnchorReference; localPosition = new Vector3(r.x + value.x, r.y + value.y, value.z); }
		}
	}
}
