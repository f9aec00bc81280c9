/*
 * Floats a level-up sprite upward while it grows and fades. Update moves it and schedules
 * ChangeTransp, which scales the object and lowers its alpha.
 */
using UnityEngine;

public class MoveLevelUp : MonoBehaviour
{
  public float speed = 5;
  public float speed2 = 0.5f;

  public float duration = 2.0f;
  tk2dSprite[] script;
  float alpha;
  float transpAdd;
  private bool toGo = true;
  public Color lerpedColor = Color.white;
  public Color transparentColor = new Color (1, 1, 1, 0);
  GameObject toColor;
  
  
  
  // Update is called once per frame
  void Update ()
  {
    transform.Translate (0, 1, speed * Time.deltaTime);
    Invoke ("ChangeTransp", 0.001f);
  }
  
  void ChangeTransp ()
  {
    transform.localScale += new Vector3 (speed2 * Time.deltaTime, speed2 * Time.deltaTime, 1);

    // Alpha drops 0.01 per call, so about 100 calls reach full transparency.
    transpAdd = transpAdd + 0.01f;
    
    if (transpAdd == 1.025f) {
      transpAdd = 1;
    }
    lerpedColor = new Color (1, 1, 1, 1 - transpAdd);
    
    GetComponent<tk2dSprite>().color = lerpedColor;
    

  }
  
  
  
  
  
}
