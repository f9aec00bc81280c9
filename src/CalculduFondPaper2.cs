/*
 * Scales the object to the screen size rounded up to multiples of 48, so 1366x768 becomes
 * 1392x768.
 */
using UnityEngine;

public class CalculduFondPaper2 : MonoBehaviour {
	public static float modif = 48.0f;
	
	void Awake () 
	{
		float hauteur = ((Mathf.Ceil(Screen.height /modif)*modif));
		float width = ((Mathf.Ceil(Screen.width /modif)*modif));
		
		transform.localScale = new Vector3(width, hauteur, 1);
	}
}
