/*
 * Removes an overlay together with its title and description objects, either three seconds after
 * Start or on a left mouse press. After a press, WaitForButtonUp keeps cantClick set until the
 * button is released.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroySoftFond1 : MonoBehaviour 
{
	public GameObject title;
	public GameObject description;
	bool cantClick;
	
	float destroyTime = 3.0f;
	void Start()
	{
		cantClick = false;
		Invoke ("Destro", destroyTime);
	}
	
	void Update()
	{
		if (Input.GetMouseButton(0) && !cantClick)
		{
			Destro();
			StartCoroutine(WaitForButtonUp());
		}
	}
	void Destro()
	{
		// title and description go at once, and the overlay itself at the end of the frame.
		DestroyImmediate (title);
		DestroyImmediate (description);
		Destroy (gameObject);
	}
	
	IEnumerator WaitForButtonUp() {
		cantClick = true;
		do
		{
			yield return null;
		}
		while (!Input.GetMouseButtonUp(0));
		cantClick = false;
	}
}
