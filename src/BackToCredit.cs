/*
 * When BackMain is invoked, plays the SubClick sound and loads the Credit scene.
 */
using UnityEngine;

public class BackToCredit : MonoBehaviour {
	
	void BackMain() 
	{
		AudioController.Play("SubClick");
		Application.LoadLevel ("Credit");
	}
}
