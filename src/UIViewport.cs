/*
 * Each frame, projects two marker transforms through a source camera, turns them into this
 * camera's normalized viewport rectangle and scales its orthographic size to match. While the
 * top-left marker is inactive, the camera is switched off.
 */
using UnityEngine;

/// <summary>
/// Viewport allows you to make this camera only render within the specified rectangle.
/// It's similar to UIDrawCall's clipping, except Viewport is not able to specify the
/// alpha fade range, and requires a separate camera.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Screen y grows upward, so the rectangle starts at the bottom-right marker's y;
				// e.g. on a 1000x500 screen with tl at (100,400) and br at (600,150) this gives
				// (0.1, 0.3, 0.5, 0.5).
				Rect rect = new Rect(tl.x / Screen.width , br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
				float screenSize = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != screenSize) mCam.orthographicSize = screenSize;

				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
