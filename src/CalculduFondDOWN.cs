/*
 * Sizes a strip to the screen width rounded up to a multiple of 64, and to a fixed height of 340
 * rounded up to 384, then tiles its texture once per 64 units, giving 6 rows. It places the strip
 * at x -64 and at y half the screen height minus 600.
 */
using UnityEngine;

public class CalculduFondDOWN : MonoBehaviour {
	public static float modif = 64.0f;
	int large;
	
	void Awake () 
	{
		large = 340;
		float hauteur = ((Mathf.Ceil(large /modif)*modif));
		float width = ((Mathf.Ceil(Screen.width /modif)*modif));
		
		transform.localScale = new Vector3(width, hauteur, 1);
		transform.position = new Vector3(-64, Screen.height/2f - 600, 0);
		//UV classique TOP
		renderer.material.mainTextureScale = new Vector2(width / modif, hauteur / modif);
	}
}
