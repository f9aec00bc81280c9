/*
 * Tiles horizontally once per 64 pixels and vertically as if 768 pixels spanned 100, so a 768-high
 * screen gives 1.5625 repeats.
 */
using UnityEngine;

public class CalculduFond4 : MonoBehaviour {
	
	void Awake () 
	{
		float width = (float) Screen.width/64.0f;
		float hauteur = (float) Screen.height/768.0f*100.0f/64.0f;
		renderer.material.mainTextureScale = new Vector2(width, hauteur);
	}
}
