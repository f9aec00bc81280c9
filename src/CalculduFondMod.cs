/*
 * Scales the object to the screen size in pixels, width by height, at Awake.
 */
using UnityEngine;

public class CalculduFondMod : MonoBehaviour {
	
	void Awake () 
	{
		transform.localScale = new Vector3(Screen.width, Screen.height, 1);
	}
}
