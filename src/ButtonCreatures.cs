/*
 * Spawns one copy of the Button prefab at the world origin with no rotation when Start runs.
 */
using UnityEngine;

public class ButtonCreatures : MonoBehaviour 
{
	public GameObject Button;

	void Start () 
	{
		Vector3 position = new Vector3(0,0,0);
		Quaternion rotation = Quaternion.identity;
		Instantiate(Button, position, rotation);
	}
	
	void Update () 
	{
	
	}
}
