/*
 * Sets a fixed texture tiling that ignores the screen size: in 32-unit steps, 900 rounds up to 928
 * and 1440 stays 1440, giving 29 by 45 repeats.
 */
using UnityEngine;

public class CalculduFondPlane : MonoBehaviour {
	public static float modif = 32.0f;
	
	void Awake () 
	{
		float hauteur = ((Mathf.Ceil(1440 /modif)*modif));
		float width = ((Mathf.Ceil(900 /modif)*modif));
		//UV classique TOP
		renderer.material.mainTextureScale = new Vector2(width / modif, hauteur / modif);
	}
}
