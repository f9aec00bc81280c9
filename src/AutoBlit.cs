/*
 * Blinks a tk2d sprite three times by scheduling alternating off and on colours at multiples of
 * colorTime, and ends on coloOn.
 */
using UnityEngine;

public class AutoBlit : MonoBehaviour {
	tk2dSprite script;
	GameObject toColor;
	public int blitTime = 6;
	public float colorTime = 1f;
	public Color coloOn = Color.white;
	public Color coloOff = new Color(1, 1, 1, 0);

	void Start () {
		// With colorTime 1 the sprite takes coloOff at 1, 3 and 5 seconds and coloOn at 2, 4 and
		// 6.
		Invoke ("GoColoOff", colorTime);
		Invoke ("GoColoOn", colorTime*2);
		Invoke ("GoColoOff", colorTime*3);
		Invoke ("GoColoOn", colorTime*4);
		Invoke ("GoColoOff", colorTime*5);
		Invoke ("GoColoOn", colorTime*6);
	}
	void GoColoOff () {
		GetComponent<tk2dSprite> ().color = coloOff;
	}
	void GoColoOn () {
		GetComponent<tk2dSprite> ().color = coloOn;
	}
}
