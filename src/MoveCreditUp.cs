/*
 * Scrolls the credits from startPosY to endPosY over duration seconds. Near the top it fades four
 * elements, and once the end is reached it restarts the scroll.
 */
using UnityEngine;

public class MoveCreditUp : MonoBehaviour
{
  public tk2dSprite lastMob;
  public tk2dSprite lastMob2;
  public tk2dSprite lastMob3;
  public tk2dTextMesh lastMob4;

  public float duration = 4.0f;
  Vector3 startPos;
  Vector3 endPos;
  
  public float xpos=-800f;
  public float startPosY=-300;
  public float endPosY=4000;

  float t;
  float u;

  void Start ()
  {
    
    startPos = new Vector3 (xpos, startPosY, 4);
    endPos = new Vector3 (xpos, endPosY, 4);
  }
 

  void Update ()
  {
    // Reaching endPosY resets t and u. The fade check below then sets the elements back to nearly
    // opaque, and the lerp snaps the roll to startPos.
    if (transform.localPosition.y >= endPosY) {
      t=0.0f;
      u=0.0f;
    }
    if (transform.localPosition.y >= endPosY - 300) {
      u += Time.deltaTime / 3;
      lastMob.color = Color.Lerp (Color.white, new Color (1, 1, 1, 0), u);
      lastMob2.color = Color.Lerp (Color.white, new Color (1, 1, 1, 0), u);
      lastMob3.color = Color.Lerp (Color.white, new Color (1, 1, 1, 0), u);
      lastMob4.color = Color.Lerp (Color.white, new Color (1, 1, 1, 0), u);
    }
    
    transform.localPosition = Vector3.Lerp (startPos, endPos, t);
    
    if (t < 1.0f) {
      t += Time.deltaTime / duration;
    }


  }   
}
