// Stands in for UnityEngine's Canvas (root of a UI tree) and RectTransformUtility (screen to UI coordinates).
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		// The camera a "Screen Space - Camera" or world canvas is seen through; null for an overlay canvas.
		public Camera worldCamera;
	}

	public static class RectTransformUtility
	{
		// Casts the screen point's ray (through cam, or straight into the screen when cam is null) onto
		// the plane of rect and gives the hit in rect's local coordinates.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Vector3 origin, dir;
			if (cam == null)
			{
				origin = new Vector3(screenPoint.x, screenPoint.y, -100f);
				dir = Vector3.forward;
			}
			else
			{
				origin = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
				dir = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 1f)) - origin;
			}
			Vector3 normal = rect.rotation * Vector3.back;
			float denom = Vector3.Dot(dir, normal);
			if (Mathf.Abs(denom) < 1e-6f) return false;
			float t = Vector3.Dot(rect.position - origin, normal) / denom;
			if (t < 0f) return false;
			localPoint = rect.InverseTransformPoint(origin + dir * t);
			return true;
		}
	}
}
