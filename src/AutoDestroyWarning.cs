/*
 * Destroys its GameObject after destroyTime seconds, or at the end of the frame when Over is
 * called.
 */
using UnityEngine;

public class AutoDestroyWarning : MonoBehaviour
{
	public int destroyTime = 8;
	
	void Start()
	{
		Destroy(gameObject, destroyTime);
	}
	void Over()
	{
		Destroy(gameObject, 0);
	}
	
}
