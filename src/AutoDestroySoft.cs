/*
 * Fades a tk2d text mesh out and then destroys it. Start schedules Destro after 1.5 seconds, while
 * ChangeTransp calls, scheduled from Update 0.1 seconds ahead, each lower alpha by 0.025.
 */
using UnityEngine;

public class AutoDestroySoft : MonoBehaviour
{

	tk2dTextMesh script;
	float alpha;
	float transpAdd;
	GameObject toColor; 
	float destroyTime = 1.5f;
	float colorTime = 0.1f;
	public Color lerpedColor = Color.white;
	public Color transparentColor = new Color (1, 1, 1, 0);
	
	void Start()
	{
		Invoke ("Destro", destroyTime);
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
		transpAdd += 0.025f;
		if (transpAdd == 1.025f)
		{
			transpAdd = 1.0f;
		}
		// Alpha is 1 minus transpAdd, so 40 steps would reach 0; the object is removed at 1.5
		// seconds whatever alpha it has reached.
		lerpedColor  = new Color (1, 1, 1, 1 - transpAdd); // Transparency is incremental
		GetComponent<tk2dTextMesh> ().color = lerpedColor;
		script = GetComponent<tk2dTextMesh>();
		script.color = lerpedColor;
	}
}
