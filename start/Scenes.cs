// The start's scene table: what the Unity editor's scenes would hold. Each scene is a list of
// objects, each with the game's own components that run it. Public fields the editor would wire
// get the scene object of that name, or a blank placeholder named after the field.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    // scene -> (object name, components)
    public static readonly Dictionary<string, (string, Type[])[]> Table = new Dictionary<string, (string, Type[])[]>
    {
        { "Intro", new[] { ("INTROMANAGER", new[] { typeof(IntroManager) }), ("GAMEMODE", new[] { typeof(GameModeManager) }) } },
        { "SelectLevel", new[] { ("GUIMANAGER", new[] { typeof(SelectLevelManager) }) } },
        { "SelectLevelPuzzle1", new[] { ("GUIMANAGER", new[] { typeof(SelectLevelManagerPuzzle1) }) } },
        { "SelectLevelPuzzle2", new[] { ("GUIMANAGER", new[] { typeof(SelectLevelManagerPuzzle1) }) } },
        { "SelectLevelPuzzle3", new[] { ("GUIMANAGER", new[] { typeof(SelectLevelManagerPuzzle1) }) } },
        { "SelectLevelPuzzle4", new[] { ("GUIMANAGER", new[] { typeof(SelectLevelManagerPuzzle1) }) } },
        { "SelectLevelRPG1", new[] { ("GUIMANAGER", new[] { typeof(SelectLevelManagerRPG1) }) } },
        { "SelectLevelRPG2", new[] { ("GUIMANAGER", new[] { typeof(SelectLevelManagerRPG1) }) } },
        { "SelectLevelRPG3", new[] { ("GUIMANAGER", new[] { typeof(SelectLevelManagerRPG1) }) } },
        { "SelectLevelRPG4", new[] { ("GUIMANAGER", new[] { typeof(SelectLevelManagerRPG1) }) } },
        { "IntroRPG1", new[] { ("GUIMANAGER", new[] { typeof(IntroRPG1Manager) }) } },
        { "DiceSelect", new[] { ("GUIMANAGER", new[] { typeof(DiceManager) }) } },
        { "DungeonBoard", new[] { ("GAMEMANAGER", new[] { typeof(GameManager) }), ("GUIMANAGER", new[] { typeof(UIManager) }) } },
        // The inventory starts first: the board's Start puts a saved inventory back into it.
        { "DungeonBoardRPG", new[] { ("InventoryObj", new[] { typeof(Inventory) }), ("GAMEMANAGER", new[] { typeof(GameManagerRPG) }), ("GUIMANAGER", new[] { typeof(UIManagerRPG) }) } },
        // The inventory starts first: the board's Start puts the carried-over items back in it.
        { "DungeonBoardCampaign", new[] { ("InventoryObj", new[] { typeof(InventoryCAMPAIGN) }), ("GAMEMANAGER", new[] { typeof(GameManagerCAMPAIGN) }), ("GUIMANAGER", new[] { typeof(UIManagerCAMPAIGN) }) } },
        { "DialogRPG", new[] { ("GUIMANAGER", new[] { typeof(DialogRPGManager) }) } },
        { "Dialog", new[] { ("GUIMANAGER", new[] { typeof(DialogManager) }) } },
        { "Campaign", new[] { ("GUIMANAGER", new[] { typeof(CampaignManager) }) } },
        // The inventory starts first: the board's Start puts the saved bag back into it.
        { "DungeonBoardRogue", new[] { ("InventoryObj", new[] { typeof(InventoryROGUE) }), ("GAMEMANAGER", new[] { typeof(GameManagerROGUE) }), ("GUIMANAGER", new[] { typeof(UIManagerROGUE) }), ("NameInput", new[] { typeof(OkNameRogue) }) } },
        { "Editor", new[] { ("EDITORMANAGER", new[] { typeof(EditorManager) }), ("BackToMain", new[] { typeof(BackToMain) }) } },
        { "HallOfFame", new[] { ("GUIMANAGER", new[] { typeof(HallManager) }) } },
        { "Credit", new[] { ("Credits", new[] { typeof(MoveCreditUp) }), ("BackToMain", new[] { typeof(BackToMain) }), ("BackToCredit", new[] { typeof(BackToCredit) }) } },
        // Scenes that src loads and holds no code for open empty.
        { "SelectCoop", new (string, Type[])[0] },
        { "DungeonBoardCOOP", new (string, Type[])[0] },
        { "DungeonBoardPVP", new (string, Type[])[0] },
        { "DungeonBoardDMASTER", new (string, Type[])[0] },
    };

    // Resources prefab -> the game's own components its asset holds.
    public static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>
    {
        { "Prefabs/Menus/LogIn", new[] { typeof(LogIn) } },
        { "Prefabs/Menus/Codex", new[] { typeof(Codex) } },
        { "Prefabs/Menus/SearchUI", new[] { typeof(SearchOnlineMenu) } },
        { "Prefabs/Online/SearchOnlineManager", new[] { typeof(SearchOnlineMenu) } },
        { "Prefabs/Online/SearchOnlineManagerMenu", new[] { typeof(SearchOnlineMenu) } },
        { "Prefabs/Online/SpecificSearch", new[] { typeof(SearchSpecific) } },
        { "Prefabs/Editor/FileManagerSave", new[] { typeof(FileManagerSave) } },
        { "Prefabs/Editor/FileManagerLoad", new[] { typeof(FileManagerLoad) } },
        { "Prefabs/Editor/LoadPrefInput", new[] { typeof(LoadPrefInput) } },
        { "Prefabs/Editor/LoadPublish", new[] { typeof(LoadPublish) } },
        { "Prefabs/Editor/InputText", new[] { typeof(InputText) } },
        { "Prefabs/Editor/FileManagerSaveCampaign", new[] { typeof(FileManagerSaveCampaign) } },
        { "Prefabs/Editor/FileManagerLoadCampaign", new[] { typeof(FileManagerLoadCampaign) } },
        { "Prefabs/Editor/FileManagerLoadFullCampaign", new[] { typeof(FileManagerLoadFullCampaign) } },
    };

    public static void Prefab(string path, GameObject asset)
    {
        Type[] types;
        if (Prefabs.TryGetValue(path, out types))
        {
            foreach (var t in types)
            {
                Wire(asset.AddComponent(t), asset);
            }
        }
        // Items in the inventory bag follow the cursor while held; the script starts off.
        if (path.StartsWith("Prefabs/DropInBag/"))
        {
            asset.AddComponent<MoveToCursor>().enabled = false;
        }
    }

    public static bool Build(string scene)
    {
        Engine.PrefabBuilder = Prefab;
        (string, Type[])[] objects;
        if (!Table.TryGetValue(scene, out objects))
        {
            return false;
        }
        var made = new List<GameObject>();
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        foreach (var (name, types) in objects)
        {
            var go = new GameObject(name);
            // Built inactive so that every field is wired before the first Awake.
            go.SetActive(false);
            foreach (var t in types)
            {
                go.AddComponent(t);
            }
            made.Add(go);
        }
        foreach (var go in made)
        {
            foreach (var c in go.GetComponents<MonoBehaviour>())
            {
                Wire(c, null);
            }
        }
        foreach (var go in made)
        {
            go.SetActive(true);
        }
        return true;
    }

    // Fills the public fields an editor scene would have set: with the scene object of the field's
    // name, or a blank placeholder; in a prefab, with a child placeholder.
    public static void Wire(object c, GameObject prefab)
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var t = f.FieldType;
            if (t.IsArray && t.GetArrayRank() == 1 && f.GetValue(c) is Array array && Wired(t.GetElementType()))
            {
                for (int i = 0; i < array.Length; i++)
                {
                    if (array.GetValue(i) == null)
                    {
                        array.SetValue(Placeholder(f.Name + i, t.GetElementType(), prefab), i);
                    }
                }
            }
            if (f.GetValue(c) is Texture[] textures)
            {
                for (int i = 0; i < textures.Length; i++)
                {
                    textures[i] = textures[i] ?? new Texture2D(2, 2) { name = f.Name + i };
                }
            }
            if (f.GetValue(c) != null && !(f.GetValue(c) is UnityEngine.Object o && o == null))
            {
                continue;
            }
            if (Wired(t))
            {
                f.SetValue(c, Placeholder(f.Name, t, prefab));
            }
            else if (t == typeof(GUIStyle) || t == typeof(GUISkin) || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                f.SetValue(c, Activator.CreateInstance(t));
            }
            else if (t == typeof(string))
            {
                f.SetValue(c, "");
            }
            else if (t.IsArray && t.GetArrayRank() == 1)
            {
                f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
            }
        }
    }

    static bool Wired(Type t)
    {
        return t == typeof(GameObject) || t == typeof(Texture) || t == typeof(Texture2D) || (typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t));
    }

    // Fields that the editor scenes wire to one object under another name: the board's tk2dCamera
    // sits on the camera object that the code moves as camSprite; gameM is the board's manager.
    static readonly Dictionary<string, string> SameObject = new Dictionary<string, string> { { "TCAM", "camSprite" }, { "gameM", "GAMEMANAGER" } };

    static object Placeholder(string name, Type t, GameObject prefab)
    {
        name = prefab == null && SameObject.TryGetValue(name, out var same) ? same : name;
        if (t == typeof(Texture) || t == typeof(Texture2D))
        {
            return new Texture2D(1, 1) { name = name };
        }
        GameObject go = prefab != null ? prefab.transform.Find(name).gameObject : null;
        foreach (var o in Engine.Objects)
        {
            if (go == null && o.name == name)
            {
                go = o;
            }
        }
        go = go ?? GameObject.Find(name);
        return t == typeof(GameObject) ? (object)go : go.GetComponent(t);
    }
}
