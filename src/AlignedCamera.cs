/*
 * Builds a pixel-aligned orthographic projection for the attached camera and rebuilds it every
 * frame, so it follows changes to the view size. Awake fetches the camera and publishes this
 * instance through the static inst field. UpdateCameraMatrix then recomputes orthoSize and
 * resolution and writes a hand-built matrix into projectionMatrix.
 */
using UnityEngine;

public class AlignedCamera : MonoBehaviour
{
	public Camera mainCamera;
	/// <summary>
	/// Holds the last instance to run Awake or UpdateCameraMatrix, and is reassigned every frame.
	/// </summary>
	public static AlignedCamera inst;
	public float scale = 1.0f;
	public float orthoSize = 1.0f;
	[System.NonSerialized] public Vector2 resolution = new Vector2(1.0f, 1.0f);

	void Awake()
	{
		mainCamera = GetComponent<Camera>();
		if (mainCamera != null)
		{
			UpdateCameraMatrix();
		}
		inst = this;
	}
	
	void Update()
	{
		UpdateCameraMatrix();
	}
	
	public void UpdateCameraMatrix()
	{	
		inst = this;
		
		int width = mainCamera.pixelWidth;
		int height = mainCamera.pixelHeight;
				
		float left = 0;
		float bottom = 0;
		float right = width;
		float top = height;
		float far = mainCamera.farClipPlane;
		float near = mainCamera.nearClipPlane;
		
		orthoSize = (top - bottom)/2f;
		// Gives the view size in logical units; with scale 2 on a 1280x720 view it becomes
		// 640x360.
		resolution = new Vector2(right / scale, top / scale);

		// On Windows platforms the x and y translations shift by half a screen pixel at scale 1:
		// tx becomes -1 - 1/width and ty becomes -1 + 1/height.
		bool halfOffset = false;
		halfOffset = (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsEditor);
		float yOffset = (halfOffset==true)? 1.0f : 0.0f;
		
		// a and b map pixel coordinates to clip space, multiplied by scale, while c and tz give
		// the usual depth mapping between near and far.
		float a = 2.0f / (right - left) * scale;
		float b = 2.0f / (top - bottom) * scale;
		float c = -2.0f / (far - near);
		
		float tx = -(right + left + yOffset) / (right - left);
		float ty = -(bottom + top - yOffset) / (top - bottom);
		float tz = -(2.0f * far * near) / (far - near);
		
		Matrix4x4 matrix = new Matrix4x4();
		matrix[0,0] = a;
		matrix[0,1] = 0;
		matrix[0,2] = 0;
		matrix[0,3] = tx;
		matrix[1,0] = 0;
		matrix[1,1] = b;
		matrix[1,2] = 0;
		matrix[1,3] = ty;
		matrix[2,0] = 0;
		matrix[2,1] = 0;
		matrix[2,2] = c;
		matrix[2,3] = tz;
		matrix[3,0] = 0;
		matrix[3,1] = 0;
		matrix[3,2] = 0;
		matrix[3,3] = 1;
		
		mainCamera.projectionMatrix = matrix;
	}
}
