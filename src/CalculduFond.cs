/*
 * Tiles the material's main texture over the screen in 64-pixel steps by rounding each screen size
 * up to a multiple of modif and dividing back. A 1366x768 screen gives 22 by 12 repeats.
 */
using UnityEngine;

public class CalculduFond : MonoBehaviour {
	public static float modif = 64.0f;
	
	void Awake () 
	{
		float hauteur = ((Mathf.Ceil(Screen.height /modif)*modif));
		float width = ((Mathf.Ceil(Screen.width /modif)*modif));
		//UV classique TOP
		renderer.material.mainTextureScale = new Vector2(width / modif, hauteur / modif);
	}
}
