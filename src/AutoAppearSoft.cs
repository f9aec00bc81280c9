/*
 * Fades a tk2d text mesh in from transparent. Each ChangeTransp call, which Update schedules
 * through Invoke after 0.1 seconds, raises alpha by 0.025.
 */
using UnityEngine;

public class AutoAppearSoft : MonoBehaviour
{
	tk2dTextMesh script;
	float alpha;
	float transpAdd;
	GameObject toColor; 
	float destroyTime = 1.5f;
	float colorTime = 0.1f;
	public Color lerpedColor = new Color (1, 1, 1, 0);
	public Color transparentColor = Color.white;
	
	void Start()
	{
	}
	
	void Update()
	{
		Invoke ("ChangeTransp", colorTime);
	}
	
	void Destro()
	{
		DestroyImmediate (gameObject);
	}
	
	void ChangeTransp()
	{
		// RGB stays white and only alpha grows, reaching about 1 after 40 steps.
		transpAdd += 0.025f;
		if (transpAdd == 1.025f)
		{
			transpAdd = 1.0f;
		}
		lerpedColor  = new Color (1, 1, 1,  0 + transpAdd); // Transparency is incremental
		GetComponent<tk2dTextMesh> ().color = lerpedColor;
		script = GetComponent<tk2dTextMesh>();
		script.color = lerpedColor;
	}
}
