/*
 * Tiles the texture once per 64 screen pixels without rounding, so 1366x768 gives about 21.34 by
 * 12.
 */
using UnityEngine;

public class CalculduFond3 : MonoBehaviour {
	
	void Awake () 
	{
		float width = (float) Screen.width/64.0f;
		float hauteur = (float) Screen.height/64.0f;
		renderer.material.mainTextureScale = new Vector2(width, hauteur);
	}
}
