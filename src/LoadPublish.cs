/*
 * Draws an IMGUI window where a map name is typed, then downloads that map through Easy Save's web
 * API and stores it as the level to load. OnGUI runs on every GUI event, so its first steps repeat
 * each time. The Load button starts the LoadMap coroutine with the name prefixed by "map_".
 * LoadMap fills the level layer arrays, saves the map to the prefs as OnlineMap and points
 * levelToLoad at it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using DG.Tweening;
using System.Security.Cryptography;


public class LoadPublish : MonoBehaviour {
  
   public GUISkin myGUISkin;
   /// <summary>
   /// Computed once from the screen size when the component is created, so the window's offset does
   /// not follow a later resize. For example, a width of 1280 gives 440.
   /// </summary>
   private int sizeW = Screen.width/2 - 200;
   private int sizeH = Screen.height/2 - 200;
   public GUIStyle style;

   private string fileName = string.Empty;
   private string descript = string.Empty;
  
   string toggle="Loading map";


  private string secretKey = "YOUR_SECRET_KEY"; // Edit this value and make sure it's the same as the one stored on the server
  public string publishURL = "http://www.dungeon-maps.example/paperdungeonsdatabase/loadmap.php?";
  
  /// <summary>
  /// Returns true when any character is outside ASCII letters, digits and space. For example, "map
  /// 2" gives false and "map_2" gives true.
  /// </summary>
  public bool IsContainSpecialCharacters(string stringToCheck)
  {
    Regex regex = new Regex("[^A-Za-z0-9 ]");
    return regex.IsMatch(stringToCheck);
  }

  // Use this for initialization
  void Start () {
    
    
    
  }


  void OnGUI () {

    GlobalData.questionAsk = true;

    GameObject SaveHolder = GameObject.Find ("SaveHolder");
    Destroy(SaveHolder);

    GUI.skin = myGUISkin;
       
    GUILayout.BeginArea(new Rect(sizeW, sizeH, 280, 300), "Publish Map", GUI.skin.window);    

    // The text field accepts at most 19 characters.
    this.fileName = GUI.TextField (new Rect (20, 50, 240, 30), this.fileName, 19);

    GUI.Label (new Rect (24, 200, 200, 100), toggle, style);

    

    // Cancel button
    if ( GUI.Button(new Rect(80, 250, 60, 30), "Cancel") ) {
      EditorManager.CancelMenu("HoldSave");
    }

    // Ok button
    if ( GUI.Button(new Rect(180, 250, 60, 30), "Load") ) {
        StartCoroutine(LoadMap("map_"+fileName));
    }



    GUILayout.EndArea();
    
  }

  

  public IEnumerator LoadMap(string name) {
    print(name);
    string myURL= "http://www.dungeon-maps.example/paperdungeonsdatabase/ES2.php?webfilename="+name+".txt";
    ES2Web web = new ES2Web(myURL);
    yield return StartCoroutine(web.Download());
    // On a failed download nothing is saved, and levelToLoad keeps its earlier value.
    if( web.isError ) {
      Debug.LogError(web.errorCode + ":" + web.error);
      AudioController.Play ("NotGood");
      yield break;
    }
    web.SaveToFile("myOnlineMap.txt?savelocation=playerprefs");
    GlobalData.dungeonLayersTXT = ES2.Load<string>("myOnlineMap.txt?savelocation=playerprefs&tag=map");
    LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
    SaveLevel.SaveLevelToPrefs ("OnlineMap");
      
      GlobalData.ReloadTested = true;
      GlobalData.levelToLoad = "OnlineMap";
      AudioController.Play ("HealingTile");
      EditorManager.CancelMenu("HoldSave");
      
      
  }
  
  
}
