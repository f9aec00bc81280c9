/*
 * Makes a floating white number drift and fade like MoveBlueNumbers, but sets the alpha on two to
 * four child sprites, depending on how many GetComponentsInChildren finds.
 */
using UnityEngine;

public class MoveNumbers : MonoBehaviour
{
  public float speed = 0.2f;
  public float duration = 5.0f;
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
    // Invoke is queued every frame, so after the first half second ChangeTransp runs about once
    // per frame.
    Invoke ("ChangeTransp", 0.5f);
  }
  
  void ChangeTransp ()
  {
    transpAdd = transpAdd + 0.025f;
    
    if (transpAdd == 1.025f) {
      transpAdd = 1;
    }
    lerpedColor = new Color (1, 1, 1, 1 - transpAdd);
    
    GetComponent<tk2dSprite>().color = lerpedColor;
    
    script = GetComponentsInChildren<tk2dSprite>();
    
    script [0].color = lerpedColor;
    script [1].color = lerpedColor;
    if (script.Length > 2){
      script [2].color = lerpedColor;
      if (script.Length > 3){
        script [3].color = lerpedColor;
      }
    }
    
    
  }
  
  
  
  
  
}
