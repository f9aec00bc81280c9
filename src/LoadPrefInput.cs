/*
 * Shows the names and descriptions of four save slots and handles the menu's quick-load and cancel
 * choices. Start copies each slot's name and description from GlobalData into two text meshes
 * apiece, the plain one and its Empty twin, so both show the same text. QuickLoad records which
 * slot to load and closes the menu. ToCancelQLoad closes it without choosing. Both close it the
 * same way: they destroy HoldSave, reset the Selector and Save sprites to opaque white, hide
 * Holder1 and clear the EditorManager menu flags.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadPrefInput : MonoBehaviour
{
  public tk2dTextMesh slot1Name;
  public tk2dTextMesh slot1NameEmpty;
  public tk2dTextMesh slot1Description;
  public tk2dTextMesh slot1DescriptionEmpty;
  public tk2dTextMesh slot2Name;
  public tk2dTextMesh slot2NameEmpty;
  public tk2dTextMesh slot2Description;
  public tk2dTextMesh slot2DescriptionEmpty;
  public tk2dTextMesh slot3Name;
  public tk2dTextMesh slot3NameEmpty;
  public tk2dTextMesh slot3Description;
  public tk2dTextMesh slot3DescriptionEmpty;
  public tk2dTextMesh slot4Name;
  public tk2dTextMesh slot4NameEmpty;
  public tk2dTextMesh slot4Description;
  public tk2dTextMesh slot4DescriptionEmpty;
  


  // Use this for initialization
  void Start ()
  {
    // Marks a question as open while this menu is up. QuickLoad and ToCancelQLoad set it back to
    // false.
    GlobalData.questionAsk = true;

    GameObject SaveHolder = GameObject.Find ("SaveHolder");
    Destroy(SaveHolder);
  
    // A tk2dTextMesh only redraws after Commit, so each text assignment is followed by one.
    this.slot1Name.text = GlobalData.slot1Name;
    this.slot1Name.Commit ();
    this.slot1NameEmpty.text = GlobalData.slot1Name;
    this.slot1NameEmpty.Commit ();
    this.slot1Description.text = GlobalData.slot1Description;
    this.slot1Description.Commit ();
    this.slot1DescriptionEmpty.text = GlobalData.slot1Description;
    this.slot1DescriptionEmpty.Commit ();

    this.slot2Name.text = GlobalData.slot2Name;
    this.slot2Name.Commit ();
    this.slot2NameEmpty.text = GlobalData.slot2Name;
    this.slot2NameEmpty.Commit ();
    this.slot2Description.text = GlobalData.slot2Description;
    this.slot2Description.Commit ();
    this.slot2DescriptionEmpty.text = GlobalData.slot2Description;
    this.slot2DescriptionEmpty.Commit ();

    this.slot3Name.text = GlobalData.slot3Name;
    this.slot3Name.Commit ();
    this.slot3NameEmpty.text = GlobalData.slot3Name;
    this.slot3NameEmpty.Commit ();
    this.slot3Description.text = GlobalData.slot3Description;
    this.slot3Description.Commit ();
    this.slot3DescriptionEmpty.text = GlobalData.slot3Description;
    this.slot3DescriptionEmpty.Commit ();

    this.slot4Name.text = GlobalData.slot4Name;
    this.slot4Name.Commit ();
    this.slot4NameEmpty.text = GlobalData.slot4Name;
    this.slot4NameEmpty.Commit ();
    this.slot4Description.text = GlobalData.slot4Description;
    this.slot4Description.Commit ();
    this.slot4DescriptionEmpty.text = GlobalData.slot4Description;
    this.slot4DescriptionEmpty.Commit ();


  }
  
  /// <summary>
  /// Only numbers 1 to 4 pick a slot. For example, 3 sets levelToLoad to "slot3" and ReloadTested
  /// to true. Any other number skips that part and still closes the menu below.
  /// </summary>
  void QuickLoad (int number)
  {
    
    if (number == 1) {
      GlobalData.ReloadTested = true;
      GlobalData.levelToLoad = "slot1";
      GlobalData.questionAsk = false;
      GameObject HoldSave = GameObject.Find ("HoldSave");
      Destroy (HoldSave);
      // GameObject.Find returns only active objects, so Selector and Save must be active here.
      // Otherwise GetComponent is called on null and throws.
      GameObject Highlight1 = GameObject.Find ("Selector");
      Highlight1.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
      GameObject Highlight2 = GameObject.Find ("Save");
      Highlight2.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
    } else if (number == 2) {
      GlobalData.ReloadTested = true;
      GlobalData.levelToLoad = "slot2";
      GlobalData.questionAsk = false;
      GameObject HoldSave = GameObject.Find ("HoldSave");
      Destroy (HoldSave);
      GameObject Highlight1 = GameObject.Find ("Selector");
      Highlight1.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
      GameObject Highlight2 = GameObject.Find ("Save");
      Highlight2.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
    } else if (number == 3) {
      GlobalData.ReloadTested = true;
      GlobalData.levelToLoad = "slot3";
      GlobalData.questionAsk = false;
      GameObject HoldSave = GameObject.Find ("HoldSave");
      Destroy (HoldSave);
      GameObject Highlight1 = GameObject.Find ("Selector");
      Highlight1.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
      GameObject Highlight2 = GameObject.Find ("Save");
      Highlight2.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
    } else if (number == 4) {
      GlobalData.ReloadTested = true;
      GlobalData.levelToLoad = "slot4";
      GlobalData.questionAsk = false;
      GameObject HoldSave = GameObject.Find ("HoldSave");
      Destroy (HoldSave);
      GameObject Highlight1 = GameObject.Find ("Selector");
      Highlight1.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
      GameObject Highlight2 = GameObject.Find ("Save");
      Highlight2.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
    }
    // Holder1 must be active when this runs, because Find skips inactive objects. After
    // SetActive(false), a later close in the same state finds null here.
    GameObject Holder1 = GameObject.Find ("Holder1");
    Holder1.SetActive (false);

    // Both EditorManager flags are cleared on every close path, here and in ToCancelQLoad.
    EditorManager.subQuestionAsk = false;
    EditorManager.menuShown = false;
    

  }

  /// <summary>
  /// Uses the same closing steps as QuickLoad, but plays the SubClick sound and leaves levelToLoad
  /// and ReloadTested untouched.
  /// </summary>
  void ToCancelQLoad ()
  {
    AudioController.Play ("SubClick");
    GlobalData.questionAsk = false;
    GameObject HoldSave = GameObject.Find ("HoldSave");
    Destroy (HoldSave);
    GameObject Highlight1 = GameObject.Find ("Selector");
    Highlight1.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
    GameObject Highlight2 = GameObject.Find ("Save");
    Highlight2.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
    GameObject Holder1 = GameObject.Find ("Holder1");
    Holder1.SetActive (false);
    EditorManager.subQuestionAsk = false;
    EditorManager.menuShown = false;
  }

}
