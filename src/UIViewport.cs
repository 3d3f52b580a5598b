// This script allows you to reposition the camera's viewport at runtime.
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	
	private Camera mCam;
	public float fullSize = 1;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		// Without an assigned camera, corners are projected through the main camera.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Corners to a normalized rect: topLeft (100,500) and bottomRight (300,200) on an
			// 800x600 screen give x 0.125, y 0.333, width 0.25, height 0.5.
			Rect rect = new Rect(
				v0.x / Screen.width,
				v1.y / Screen.height,
				(v1.x - v0.x) / Screen.width,
				(v0.y - v1.y) / Screen.height);
			
			// Orthographic size scales with the rect's height, so fullSize 1 and height 0.5 give
			// 0.5.
			float size = fullSize * rect.height;
			
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
