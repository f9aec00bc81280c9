/*
 * Sets the texture tiling to one repeat per 32 screen pixels, so 1024x768 gives 32 by 24.
 */
using UnityEngine;

public class CalculduFond0 : MonoBehaviour {
	
	void Awake () 
	{
		float width = (float) Screen.width/32.0f;
		float hauteur = (float) Screen.height/32.0f;
		renderer.material.mainTextureScale = new Vector2(width, hauteur);
	}
}
