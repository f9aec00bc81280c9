/*
 * Tiles horizontally once per 64 pixels and vertically as if 768 pixels spanned 200, so a 768-high
 * screen gives 3.125 repeats.
 */
using UnityEngine;

public class CalculduFond2 : MonoBehaviour {
	
	void Awake () 
	{
		float width = (float) Screen.width/64.0f;
		float hauteur = (float) Screen.height/768.0f*200.0f/64.0f;
		renderer.material.mainTextureScale = new Vector2(width, hauteur);
	}
}
