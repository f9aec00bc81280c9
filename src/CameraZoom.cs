/*
 * Steps the main camera's field of view between three presets as the scroll wheel moves. zoomState
 * stays between 0 and 2, and ZoomBoard maps state 0 to 60 degrees, 1 to 20 and 2 to 120.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
	public int zoomState = 1;
	
	// Camera zoom speed 
	public float zoomSpeed = 5;
	
	// min FOV
	public float minFOV = 20;
	
	// max FOV
	public float maxFOV = 100;
    
	void Update () 
	{
		// Scrolling back raises the state and scrolling forward lowers it, by one step per frame
		// with scroll input; the state checks stop it at either end.
		if (Input.GetAxis("Mouse ScrollWheel") < 0f  && zoomState!=2 ) // back
		{
			zoomState++ ;
			ZoomBoard();
		}
		else if (Input.GetAxis("Mouse ScrollWheel") > 0f && zoomState!=0 ) 
		{
			zoomState-- ;
			ZoomBoard();

		}
	}
	
	public void ZoomBoard()
	{
		int min = 20;
		int normal = 60;
		int max = 120;
		
		if (zoomState == 1)
		{
			Camera.main.fieldOfView = min;
		}
		
		if (zoomState == 0)
		{
			Camera.main.fieldOfView = normal;
		}
		
		if (zoomState == 2)
		{
			Camera.main.fieldOfView = max;
		}
		
	}
}
