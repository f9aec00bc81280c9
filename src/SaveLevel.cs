using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// All saving. Player prefs keep one PlayerPrefs key per GlobalData member, named like the member.
/// A save point keeps the board layers and the GlobalData run state of one mode in an ES2 file
/// "SavePoints/{Puzzle|Rpg|Rogue|Campaign}.txt" (tag "point", and tag "level" for levelToLoad).
/// LoadLevelo reads all of it back.
/// </summary>
public static class SaveLevel
{
  // Kept across runs and never rolled back by a save point: profile, settings, progress.
  internal static readonly string[] ProfileKeys = {
    "PLAYER_ID", "PLAYER_NAME", "MusicVolume", "SoundVolume", "ShowAnim", "showCursorEffect",
    "showFightDetails", "showdiceroll", "clickdicebar", "zoomState", "firstTimeHelp", "VISUALIZATION_MODE",
    "LevelReached", "lastLevelLoad", "ClassUnlocked", "UnlockEquipTier", "UnlockEquipTierVoid", "officialDone",
    "reachSpecialROGUE", "ownedDice", "ownedNew", "playerDiceSet", "VOID", "VOID_ENABLED", "ROGUE_ENABLED",
    "RogueCompleted", "WARRIOR_GENDER", "ARCHER_GENDER", "PRIEST_GENDER", "MAGE_GENDER", "THIEF_GENDER",
    "ListScoreClassic", "ListScoreVoid", "ListLastPlayed", "ListCode", "ListDungeonTXT", "ListName", "ListSize",
    "ListTier", "lootsInInventoryTXTRPG", "lootsInInventoryTXTRPGVOID", "InventoryFullRPG", "InventoryFullRPGVOID",
    "slot1Name", "slot1Description", "slot2Name", "slot2Description", "slot3Name", "slot3Description",
    "slot4Name", "slot4Description"
  };

  // Kept across runs so the menus can offer "continue"; a save point leaves them alone.
  internal static readonly string[] ContinueKeys = {
    "ExistSavePointPUZZLE", "ExistSavePointRPG", "ExistSavePointROGUE", "ExistSavePointCAMPAIGN",
    "puzzledungeonLayersTXT", "rpgdungeonLayersTXT", "roguedungeonLayersTXT", "loadbackRogue", "newRogueGame",
    "nextRogueLevel", "loadbackCampaign", "newCampaignGame", "nextCampaignLevel"
  };

  // Kept across runs, and also restored by a save point since they belong to the hero of the run.
  internal static readonly string[] HeroKeys = {
    "PLAYER_CLASS", "PLAYER_CLASSNUM", "PLAYER_GENDER", "PLAYER_PITCH", "setDiceChosen", "KnownPotions",
    "KnownScrolls", "KnownPotionsCampaign", "KnownScrollsCampaign", "KnownPotionsRogue", "KnownScrollsRogue"
  };

  // Never restored by a save point: licence, password, fixed tables and the flags callers set
  // around a save or load.
  static readonly string[] SceneKeys = {
    "isLiteVersion", "PLAYER_PASSWORD", "GameState", "GameMode", "questionAsk", "moveState", "MOB_LIFE",
    "reloadBoard", "restartCampaignLevel", "ReloadSavePointPUZZLE", "ReloadSavePointRPG", "ReloadSavePointROGUE",
    "ReloadSavePointCAMPAIGN", "reInitEditor", "reInitEditorCampaign", "ReloadTested", "ResetCodex", "ResetLogIn",
    "ResetSearchOnline", "MultiLoaded", "SearchSpecific", "NextRandomLoaded", "pageToReload", "LOAD_MODE",
    "CharNames", "NumVersion", "WinLevel"
  };

  static readonly string[] BoardLayers = {
    "dataTilesLayer", "dataSpecialTilesLayer", "dataRandomLayer", "dataObjectsLayer", "dataDarksLayer",
    "dataFullLayer", "dataFullLife"
  };

  static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions {
    NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
  };

  public static void SavePlayerPrefs ()
  {
    // isLiteVersion is written for the record only: LoadPlayerPrefs never reads it back.
    PlayerPrefs.SetInt ("isLiteVersion", GlobalData.isLiteVersion ? 1 : 0);
    foreach (string key in PrefsKeys ()) {
      FieldInfo f = typeof(GlobalData).GetField (key);
      if (f == null)
        continue;
      object v = f.GetValue (null);
      if (f.FieldType == typeof(int))
        PlayerPrefs.SetInt (key, (int)v);
      else if (f.FieldType == typeof(bool))
        PlayerPrefs.SetInt (key, (bool)v ? 1 : 0);
      else if (f.FieldType == typeof(float))
        PlayerPrefs.SetFloat (key, (float)v);
      else if (f.FieldType == typeof(string))
        PlayerPrefs.SetString (key, (string)v);
      else
        PlayerPrefs.SetString (key, Encode (v));
    }
    PlayerPrefs.Save ();
  }

  /// <summary>
  /// Puzzle board (GameState "PUZZLE") or RPG board save point. The board text is also kept as the
  /// mode's continue text, which ContinueLevel hands back to the loader.
  /// </summary>
  public static void SavePoint ()
  {
    if (GlobalData.GameState == "PUZZLE") {
      GlobalData.puzzledungeonLayersTXT = GlobalData.dungeonLayersTXT;
      WritePoint ("Puzzle");
    } else {
      GlobalData.rpgdungeonLayersTXT = GlobalData.dungeonLayersTXT;
      WritePoint ("Rpg");
    }
  }

  public static void SavePointRogue ()
  {
    WritePoint ("Rogue");
  }

  public static void SavePointCampaign ()
  {
    WritePoint ("Campaign");
  }

  /// <summary>
  /// Keeps dungeonLayersTXT in PlayerPrefs under name. PrepareCampaign fills campaignLevels[n-1]
  /// before saving "CampaignMap"+n without touching dungeonLayersTXT, so those maps come from there.
  /// </summary>
  public static void SaveLevelToPrefs (string name)
  {
    string text = GlobalData.dungeonLayersTXT;
    int n;
    if (name.StartsWith ("CampaignMap") && int.TryParse (name.Substring (11), out n) && n >= 1
        && n <= GlobalData.campaignLevels.Length && !string.IsNullOrEmpty (GlobalData.campaignLevels[n - 1]))
      text = GlobalData.campaignLevels[n - 1];
    ES2.Save<string> (text, PrefsLevelId (name));
  }

  public static void SaveLevelToFile (string name)
  {
    string folder = GlobalData.DUNGEON_MODE == 1 ? "Saves/Puzzle/" : "Saves/Rpg/";
    ES2.Save<string> (GlobalData.dungeonLayersTXT, folder + name + ".txt?savelocation=file&tag=layers");
  }

  public static void SaveCampaignToFile (string name)
  {
    ES2.Save<string> (GlobalData.CampaignTXT, "Saves/CampaignsUser/" + name + ".txt?savelocation=file&tag=campaign");
  }

  //-----------------------------------------------------------------------------

  internal static string PrefsLevelId (string name)
  {
    return name + ".txt?savelocation=playerprefs&tag=layers";
  }

  internal static string PointId (string mode, string tag)
  {
    return "SavePoints/" + mode + ".txt?savelocation=file&tag=" + tag;
  }

  internal static IEnumerable<string> PrefsKeys ()
  {
    foreach (string k in ProfileKeys) yield return k;
    foreach (string k in ContinueKeys) yield return k;
    foreach (string k in HeroKeys) yield return k;
  }

  static bool InPoint (FieldInfo f)
  {
    if (f.IsLiteral || f.IsInitOnly || !IsPlain (f.FieldType))
      return false;
    return Array.IndexOf (ProfileKeys, f.Name) < 0 && Array.IndexOf (ContinueKeys, f.Name) < 0
      && Array.IndexOf (SceneKeys, f.Name) < 0;
  }

  static void WritePoint (string mode)
  {
    Dictionary<string, object> point = new Dictionary<string, object> ();
    foreach (FieldInfo f in typeof(GlobalData).GetFields (BindingFlags.Public | BindingFlags.Static)) {
      if (InPoint (f))
        point[f.Name] = ToPlain (f.GetValue (null));
    }
    foreach (string layer in BoardLayers)
      point["LevelData." + layer] = ToPlain (typeof(LevelData).GetField (layer).GetValue (null));
    ES2.Save<string> (JsonSerializer.Serialize (point, jsonOptions), PointId (mode, "point"));
    ES2.Save<string> (GlobalData.levelToLoad, PointId (mode, "level"));
  }

  /// <summary>
  /// Puts back the save point of mode written by WritePoint; false when there is none.
  /// </summary>
  internal static bool ReadPoint (string mode)
  {
    if (!ES2.Exists (PointId (mode, "point")))
      return false;
    Dictionary<string, JsonElement> point = JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (
      ES2.Load<string> (PointId (mode, "point")), jsonOptions);
    foreach (KeyValuePair<string, JsonElement> e in point) {
      FieldInfo f = e.Key.StartsWith ("LevelData.") ? typeof(LevelData).GetField (e.Key.Substring (10))
        : typeof(GlobalData).GetField (e.Key);
      if (f == null || (f.DeclaringType == typeof(GlobalData) && !InPoint (f)))
        continue;
      try {
        Assign (f, FromPlain (e.Value.Deserialize (PlainType (f.FieldType), jsonOptions), f.FieldType));
      } catch (Exception ex) {
        Debug.LogWarning ("Save point " + mode + ": " + e.Key + " not restored: " + ex.Message);
      }
    }
    return true;
  }

  // Arrays of the same shape are filled in place, since scenes may hold on to them.
  internal static void Assign (FieldInfo f, object value)
  {
    Array old = f.GetValue (null) as Array;
    Array now = value as Array;
    if (old != null && now != null && old.Rank == now.Rank && old.Length == now.Length
        && (old.Rank == 1 || old.GetLength (1) == now.GetLength (1)))
      Array.Copy (now, old, now.Length);
    else
      f.SetValue (null, value);
  }

  internal static string Encode (object value)
  {
    return JsonSerializer.Serialize (ToPlain (value), jsonOptions);
  }

  internal static object Decode (string text, Type type)
  {
    return FromPlain (JsonSerializer.Deserialize (text, PlainType (type), jsonOptions), type);
  }

  // Values of these types are saved: numbers, bools, strings, and arrays or lists of them.
  static bool IsPlain (Type t)
  {
    if (t.IsPrimitive || t == typeof(string) || t.IsEnum)
      return true;
    if (t.IsArray)
      return t.GetArrayRank () <= 2 && IsPlain (t.GetElementType ());
    return t.IsGenericType && t.GetGenericTypeDefinition () == typeof(List<>) && IsPlain (t.GetGenericArguments ()[0]);
  }

  // JSON has no two-dimensional arrays: they travel as arrays of rows.
  static Type PlainType (Type t)
  {
    return t.IsArray && t.GetArrayRank () == 2 ? t.GetElementType ().MakeArrayType ().MakeArrayType () : t;
  }

  static object ToPlain (object value)
  {
    Array a = value as Array;
    if (a == null || a.Rank != 2)
      return value;
    Type et = a.GetType ().GetElementType ();
    Array rows = Array.CreateInstance (et.MakeArrayType (), a.GetLength (0));
    for (int i = 0; i < a.GetLength (0); i++) {
      Array row = Array.CreateInstance (et, a.GetLength (1));
      for (int j = 0; j < a.GetLength (1); j++)
        row.SetValue (a.GetValue (i, j), j);
      rows.SetValue (row, i);
    }
    return rows;
  }

  static object FromPlain (object value, Type type)
  {
    Array rows = value as Array;
    if (rows == null || !type.IsArray || type.GetArrayRank () != 2)
      return value;
    int width = 0;
    foreach (Array row in rows)
      width = Math.Max (width, row == null ? 0 : row.Length);
    Array a = Array.CreateInstance (type.GetElementType (), rows.Length, width);
    for (int i = 0; i < rows.Length; i++) {
      Array row = (Array)rows.GetValue (i);
      for (int j = 0; row != null && j < row.Length; j++)
        a.SetValue (row.GetValue (j), i, j);
    }
    return a;
  }
}
