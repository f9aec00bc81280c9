/*
 * Destroys its GameObject destroyTime seconds after Start, with the int read as float seconds.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
	public int destroyTime = 1;
	
	void Start()
	{
		Destroy(gameObject, destroyTime);
	}
	
}
