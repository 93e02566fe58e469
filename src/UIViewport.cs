using UnityEngine;

/// <summary>
/// UI Viewport is a way to limit the 3D camera's rendering to a specific area.
/// Note that this script should be attached to a 3D camera that renders a potentially visible object.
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
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftScreenPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightScreenPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rects are 0..1 fractions with y measured from the bottom, so the lower
			// corner sets y. For example, corners at (100,500) and (300,200) on 800x600 give x
			// 0.125, y 0.333, width 0.25, height 0.5.
			Rect rect = new Rect(
				topLeftScreenPos.x / Screen.width, bottomRightScreenPos.y / Screen.height,
				(bottomRightScreenPos.x - topLeftScreenPos.x) / Screen.width,
				(topLeftScreenPos.y - bottomRightScreenPos.y) / Screen.height );

			// Orthographic size scales with the rect height, so content keeps its apparent size.
			float val = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != val) mCam.orthographicSize = val;
		}
	}
}
