/*
 * Makes a sprite hop when the mouse moves over its collider. Start finds a camera if none is
 * assigned. Each frame Update casts a ray from the mouse position through that camera at this
 * object's collider, and testBounce starts a DOTween punch on the first frame of hovering.
 * isBouncing stops the punch from restarting until the mouse has left.
 */
using UnityEngine;
using DG.Tweening;

public class BouncingButtonNoColor : MonoBehaviour
{
	[UnityEngine.HideInInspector]
	public bool mouseOnObject;
	public Camera viewCamera;
	public GameObject withAnim;
	public int SpritIDBefore;
	public int SpritIDAfter;
	
	tk2dSprite spriteSelect;
	bool isBouncing;
	public bool bounceItem = true;
	public bool snap = true;
	
	
	void Start ()
	{
		spriteSelect = GetComponent<tk2dSprite>();
		isBouncing = false;
		if (viewCamera == null) // if no viewCamera has been set, we try to find one above us
		{
			Transform t = transform;
			while (t && t.camera == null) {
				t = t.parent;
			}
			
			if (t && t.camera != null) {
				viewCamera = t.camera;
			}
			
			// Falls back to the tk2d camera instance before trying Camera.main.
			if (viewCamera == null && tk2dCamera.Instance) {
				viewCamera = tk2dCamera.Instance.camera;
			}
			if (viewCamera == null) // if none is found, we take the main camera
				viewCamera = Camera.main;
		}
	}
	
	void Update ()
	{
		Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;
		bool col = collider.Raycast(ray, out hitInfo, 1000000.0f);
		if(col) 
		{
			mouseOnObject = true;
		}else{
			mouseOnObject = false;
		}
		testBounce();
	}
	
	void testBounce()
	{
			if (mouseOnObject & !isBouncing)
			{
				{
					// Completing every tween with the id bounce, on any object, snaps a running
					// punch to its end first so punches don't stack; the new punch moves 4 units
					// up over 0.4 seconds with 4 vibrations and elasticity 1.
					DOTween.Complete("bounce");
					transform.DOPunchPosition(new Vector3(0, 4, 0), 0.4f, 4, 1, snap).SetId("bounce");
				}
				isBouncing = true;
			}
			else if (!mouseOnObject & isBouncing)
			{
				isBouncing = false;
			}
	}
}
