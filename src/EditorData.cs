using UnityEngine;

/// <summary>
/// Prefab tables of the level editor: palette tiles, menus and dialogs, mob and item previews.
/// </summary>
public static class EditorData
{
    // 0-3 palette tiles (force, hard, fire, water), 4-7 and 8-11 the selected-tile previews.
    public static GameObject[] editorItems = new GameObject[12];
    // 0-5 pencil and eraser cursors, 9 moved item, 11 erase question, 12-15 and 32-37 the setting
    // menus, 16-22 and 25 the file dialogs (see Dialogs), 23-24 help pages, 40-41 random tags.
    public static GameObject[] editorPrefabs = new GameObject[42];
    // Mob preview per zone.
    public static GameObject[] mobRef = new GameObject[5];
    // Item preview per object type (0 to 29).
    public static GameObject[] ShowItemPrefabs = new GameObject[30];
    // Mob cards: mob * 3 + rank for mobs 0-5, then 18-21 for mobs 6-9.
    public static GameObject[] showMobPrefabs = new GameObject[22];

    public static void LoadResources()
    {
        string[] items = { "ForceWall", "HardWall", "FireWall", "WaterTile" };
        for (int i = 0; i < 4; i++)
        {
            editorItems[i] = Resources.Load("Prefabs/Editor/" + items[i]) as GameObject;
            editorItems[i + 4] = Resources.Load("Prefabs/Editor/Selected" + items[i]) as GameObject;
            editorItems[i + 8] = Resources.Load("Prefabs/Editor/BigSelected" + items[i]) as GameObject;
        }

        for (int i = 0; i < editorPrefabs.Length; i++)
        {
            editorPrefabs[i] = Resources.Load("Prefabs/Editor/Editor" + i) as GameObject;
        }
        string[] named = { "0:Pencil1", "1:Eraser1", "2:Pencil2", "3:Eraser2", "4:Pencil3", "5:Pencil4", "9:MoveItem",
            "11:EraseQuestion", "12:FloorMenu", "13:TypeMenu", "14:SizeMenu", "15:SizeQuestion", "23:Info1", "24:Info2",
            "32:FloorSelect", "33:FloorQuestion", "34:ModeMenu", "35:ModeQuestion", "36:ZoneMenu", "37:ZoneQuestion",
            "40:RandomTag", "41:RandomTagOff", "16:FileManagerSave", "17:FileManagerLoad", "18:LoadPrefInput",
            "19:LoadPublish", "20:InputText", "21:FileManagerSaveCampaign", "22:FileManagerLoadCampaign",
            "25:FileManagerLoadFullCampaign" };
        foreach (string n in named)
        {
            string[] parts = n.Split(':');
            editorPrefabs[int.Parse(parts[0])] = Resources.Load("Prefabs/Editor/" + parts[1]) as GameObject;
        }

        for (int i = 0; i < mobRef.Length; i++)
        {
            mobRef[i] = Resources.Load("Prefabs/Editor/MobRefZone" + (i + 1)) as GameObject;
        }
        for (int i = 0; i < ShowItemPrefabs.Length; i++)
        {
            ShowItemPrefabs[i] = Resources.Load("Prefabs/Editor/ShowItem" + i) as GameObject;
        }
        for (int i = 0; i < showMobPrefabs.Length; i++)
        {
            showMobPrefabs[i] = Resources.Load("Prefabs/Editor/ShowMob" + i) as GameObject;
        }
    }
}
