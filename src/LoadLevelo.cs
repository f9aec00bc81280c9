using UnityEngine;
using System.Reflection;

/// <summary>
/// All loading: the reverse of SaveLevel, and the built-in levels under Resources/Levels
/// ({Puzzle|Rpg|Rogue}/Level N, Campaign/Board N).
/// </summary>
public static class LoadLevelo
{
  public static string path;
  
  
  public static void LoadLevelToFile (string savename)
  {
    GlobalData.dungeonLayersTXT = ES2.Load<string> ("Saves/" + savename + ".txt?savelocation=file&tag=layers");
  }
  
  /// <summary>
  /// Editor level saved by SaveLevel.SaveLevelToFile, looked up in the folder of the editor's load
  /// tab first.
  /// </summary>
  public static void LoadGameLevelToFile (string savename)
  {
    path = "Saves/";
    string[] folders = GlobalData.LOAD_MODE == 1 ? new string[] { "Puzzle/", "Rpg/", "" } : new string[] { "Rpg/", "Puzzle/", "" };
    foreach (string folder in folders) {
      string id = path + folder + savename + ".txt?savelocation=file&tag=layers";
      if (ES2.Exists (id)) {
        GlobalData.dungeonLayersTXT = ES2.Load<string> (id);
        return;
      }
    }
    Debug.LogError ("No saved level " + savename);
  }
  
  public static void LoadGameLevelToPrefs (string savename)
  {
    string id = SaveLevel.PrefsLevelId (savename);
    if (ES2.Exists (id))
      GlobalData.dungeonLayersTXT = ES2.Load<string> (id);
    else
      Debug.LogError ("No level " + savename + " in the prefs");
  }
  
  /// <summary>
  /// Built-in level of the current mode. A continue puts the save point's text in dungeonLayersTXT
  /// before calling this; that text is kept when it is the one saved for this level.
  /// </summary>
  public static void LoadGameLevelToTxtAsset (string savename)
  {
    if (KeepsSavePoint (savename))
      return;
    path = "Temp/";
    TextAsset dataMap = FindLevel (savename);
    // A campaign's maps ("CampaignMap"+n) are no assets: PrepareCampaign keeps them in the prefs.
    if (dataMap == null && ES2.Exists (SaveLevel.PrefsLevelId (savename))) {
      LoadGameLevelToPrefs (savename);
      return;
    }
    if (dataMap == null) {
      Debug.LogError ("No built-in level " + savename);
      return;
    }
    ES2.SaveRaw (dataMap.bytes, path + savename + ".txt?savelocation=file");
    GlobalData.dungeonLayersTXT = ES2.Load<string> (path + savename + ".txt?savelocation=file&tag=layers").Replace ("\r\n", "\n");
  }
  
  /// <summary>
  /// Campaign board numi (the '~'-separated campaign text) into CampaignTXT.
  /// </summary>
  public static void LoadBoardToTxtAsset (int numi)
  {
    TextAsset board = Resources.Load ("Levels/Campaign/Board " + numi, typeof(TextAsset)) as TextAsset;
    if (board == null) {
      Debug.LogError ("No campaign board " + numi);
      return;
    }
    GlobalData.CampaignTXT = board.text.Replace ("\r\n", "\n");
  }
  
  public static void LoadCampaignToFile (string savename)
  {
    string id = "Saves/CampaignsUser/" + savename + ".txt?savelocation=file&tag=campaign";
    if (ES2.Exists (id))
      GlobalData.CampaignTXT = ES2.Load<string> (id);
    else
      Debug.LogError ("No saved campaign " + savename);
  }
  
  public static void LoadPlayerPrefs ()
  {
    foreach (string key in SaveLevel.PrefsKeys ()) {
      FieldInfo f = typeof(GlobalData).GetField (key);
      if (f == null || !PlayerPrefs.HasKey (key))
        continue;
      try {
        if (f.FieldType == typeof(int))
          f.SetValue (null, PlayerPrefs.GetInt (key));
        else if (f.FieldType == typeof(bool))
          f.SetValue (null, PlayerPrefs.GetInt (key) != 0);
        else if (f.FieldType == typeof(float))
          f.SetValue (null, PlayerPrefs.GetFloat (key));
        else if (f.FieldType == typeof(string))
          f.SetValue (null, PlayerPrefs.GetString (key));
        else
          SaveLevel.Assign (f, SaveLevel.Decode (PlayerPrefs.GetString (key), f.FieldType));
      } catch (System.Exception ex) {
        Debug.LogWarning ("Pref " + key + " not loaded: " + ex.Message);
      }
    }
    // Thumbnails are not saved: each kept online map gets a blank one so the lists stay in step.
    for (int i = 0; i < GlobalData.ListName.Length; i++) {
      while (GlobalData.ListTexture[i].Count < GlobalData.ListName[i].Count)
        GlobalData.ListTexture[i].Add (new Texture2D (2, 2));
    }
  }
  
  /// <summary>
  /// Board and hero of the puzzle (GameState "PUZZLE") or RPG save point, as SaveLevel.SavePoint
  /// left them.
  /// </summary>
  public static void LoadPoint ()
  {
    SaveLevel.ReadPoint (GlobalData.GameState == "PUZZLE" ? "Puzzle" : "Rpg");
  }
  
  public static void LoadPointRogue ()
  {
    SaveLevel.ReadPoint ("Rogue");
  }
  
  public static void LoadPointCampaign ()
  {
    SaveLevel.ReadPoint ("Campaign");
  }
  
  //-----------------------------------------------------------------------------
  
  static bool KeepsSavePoint (string savename)
  {
    string mode;
    string saved;
    bool reload;
    if (GlobalData.GameState == "PUZZLE") {
      mode = "Puzzle";
      saved = GlobalData.puzzledungeonLayersTXT;
      reload = GlobalData.ReloadSavePointPUZZLE;
    } else if (GlobalData.GameState == "RPG") {
      mode = "Rpg";
      saved = GlobalData.rpgdungeonLayersTXT;
      reload = GlobalData.ReloadSavePointRPG;
    } else {
      return false;
    }
    // The reload flag can be left over from an earlier continue, so the text must also be the one
    // saved with this very level.
    if (!reload || string.IsNullOrEmpty (saved) || GlobalData.dungeonLayersTXT != saved)
      return false;
    string id = SaveLevel.PointId (mode, "level");
    return ES2.Exists (id) && ES2.Load<string> (id) == savename;
  }
  
  // Puzzle and RPG levels share the names "Level N", so the mode picks the folder first.
  static TextAsset FindLevel (string savename)
  {
    string first = "Rpg/";
    if (GlobalData.GameState == "ROGUE" || GlobalData.DUNGEON_MODE == 3)
      first = "Rogue/";
    else if (GlobalData.GameState == "PUZZLE")
      first = "Puzzle/";
    foreach (string folder in new string[] { first, "", "Rpg/", "Puzzle/", "Rogue/" }) {
      TextAsset level = Resources.Load ("Levels/" + folder + savename, typeof(TextAsset)) as TextAsset;
      if (level != null)
        return level;
    }
    return null;
  }
}
