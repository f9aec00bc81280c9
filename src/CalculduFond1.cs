/*
 * Tiles vertically once per 64 pixels and horizontally as if 1366 pixels spanned 360, so a
 * 1366-wide screen gives 5.625 repeats.
 */
using UnityEngine;

public class CalculduFond1 : MonoBehaviour {
	
	void Awake () 
	{
		float width = (float) Screen.width/1366.0f*360.0f/64.0f;
		float hauteur = (float) Screen.height/64.0f;
		renderer.material.mainTextureScale = new Vector2(width, hauteur);
	}
}
