/*
 * Confirms the rogue name on Submit. WaitForKeyUp blocks further calls until the button is
 * released, so holding it fires OkName once.
 */
using UnityEngine;
using System.Collections;

public class OkNameRogue : MonoBehaviour {
  private bool cantHitKey;
  void Update () {
    
    if (Input.GetButton ("Submit") && !cantHitKey) {
      UIManagerROGUE.Instance.OkName ();
      StartCoroutine (WaitForKeyUp ("Submit"));
    }
  }
  
  IEnumerator WaitForKeyUp(string hitkey) {
    cantHitKey=true;
    do {
      yield return null;
    } while (!Input.GetButtonUp(hitkey));
    cantHitKey=false;
  }


}
