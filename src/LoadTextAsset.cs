using UnityEngine;

public class LoadTextAsset : MonoBehaviour
{
  public static string path;
  TextAsset puzdata = Resources.Load (GlobalData.levelToLoad, typeof(TextAsset)) as TextAsset;
  
  
  public static void LoadLevelToFile (string savename)
  {
    GlobalData.dungeonLayersTXT = ES2.Load<string> ("Saves/" + savename + ".txt?savelocation=file&tag=layers");
  }
  
  public static void LoadGameLevelToFile (string savename)
  {
    path = "Saves/";
    GlobalData.dungeonLayersTXT = ES2.Load<string> (path + savename + ".txt?savelocation=file&tag=layers");
  }
  
  public static void LoadGameLevelToTxtAsset (string savename)
  {
    path = "Temp/";
    TextAsset dataMap = Resources.Load ("Levels/" + savename + ".bytes") as TextAsset;
    ES2.SaveRaw (dataMap.bytes, path + savename + ".txt?savelocation=file");
    GlobalData.dungeonLayersTXT = ES2.Load<string> (path + savename + ".txt?savelocation=file&tag=layers");
  }
}
