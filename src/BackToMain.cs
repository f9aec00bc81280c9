/*
 * When BackMain is invoked, plays the SubClick sound and loads the Intro scene.
 */
using UnityEngine;

public class BackToMain : MonoBehaviour {
	
	void BackMain() 
	{
		AudioController.Play("SubClick");
		Application.LoadLevel ("Intro");
	}
}
