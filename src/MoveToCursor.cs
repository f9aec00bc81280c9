/*
 * Keeps the object under the mouse, at start and every frame. The pointer's screen position is
 * converted through the CameraUI3 camera to a world point 18 units in front of it.
 */
using UnityEngine;

public class MoveToCursor : MonoBehaviour 
{
  private Vector3 hitPoint;
  private Camera uicam;
	// Use this for initialization
	void Start () 
	{
    uicam = GameObject.Find("CameraUI3").GetComponent<Camera>();
    FollowMousePosition();
	}
	
	// Update is called once per frame
	void Update () 
	{
   FollowMousePosition();
	}
  
  void FollowMousePosition()
  {
    Vector3 position = Input.mousePosition;
    Vector3 worldPoint = uicam.ScreenToWorldPoint (new Vector3 (position.x, position.y, 18));
    transform.position = worldPoint;
  }
}
