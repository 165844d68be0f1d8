// Stands in for UnityEngine.Camera: Camera.main and its projection (orthographic, or perspective with a 60 degree view) onto the 1280x720 screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		const float FieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		// The part of the screen drawn into, in 0..1 viewport units.
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// The first enabled camera tagged MainCamera, else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in Engine.All<Camera>())
				{
					if (!c.IsAlive || !c.isActiveAndEnabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		// Half the height of the view at distance z.
		float HalfHeight(float z) => orthographic ? orthographicSize : z * (float)System.Math.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);

		Rect PixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);

		// x, y in pixels from the bottom left; z = distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect px = PixelRect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = HalfHeight(local.z), halfW = halfH * px.width / px.height;
			return new Vector3(px.x + (local.x / halfW * 0.5f + 0.5f) * px.width,
				px.y + (local.y / halfH * 0.5f + 0.5f) * px.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect px = PixelRect;
			float halfH = HalfHeight(position.z), halfW = halfH * px.width / px.height;
			var local = new Vector3(((position.x - px.x) / px.width - 0.5f) * 2f * halfW,
				((position.y - px.y) / px.height - 0.5f) * 2f * halfH, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
