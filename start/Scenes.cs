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
        { "DungeonBoardRPG", new[] { ("GAMEMANAGER", new[] { typeof(GameManagerRPG) }), ("GUIMANAGER", new[] { typeof(UIManagerRPG) }), ("InventoryObj", new[] { typeof(Inventory) }) } },
        { "DungeonBoardCampaign", new[] { ("GAMEMANAGER", new[] { typeof(GameManagerCAMPAIGN) }), ("GUIMANAGER", new[] { typeof(UIManagerCAMPAIGN) }), ("InventoryObj", new[] { typeof(InventoryCAMPAIGN) }) } },
        { "DungeonBoardRogue", new[] { ("GAMEMANAGER", new[] { typeof(GameManagerROGUE) }), ("GUIMANAGER", new[] { typeof(UIManagerROGUE) }), ("InventoryObj", new[] { typeof(InventoryROGUE) }), ("NameInput", new[] { typeof(OkNameRogue) }) } },
        { "Editor", new[] { ("EDITORMANAGER", new[] { typeof(EditorManager) }) } },
        { "HallOfFame", new[] { ("GUIMANAGER", new[] { typeof(HallManager) }) } },
        { "Credit", new[] { ("Credits", new[] { typeof(MoveCreditUp) }), ("BackToMain", new[] { typeof(BackToMain) }), ("BackToCredit", new[] { typeof(BackToCredit) }) } },
        // Scenes that src loads and holds no code for open empty.
        { "Campaign", new (string, Type[])[0] },
        { "Dialog", new (string, Type[])[0] },
        { "SelectCoop", new (string, Type[])[0] },
        { "DungeonBoardCOOP", new (string, Type[])[0] },
        { "DungeonBoardPVP", new (string, Type[])[0] },
        { "DungeonBoardDMASTER", new (string, Type[])[0] },
    };

    public static bool Build(string scene)
    {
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
                Wire(c);
            }
        }
        foreach (var go in made)
        {
            go.SetActive(true);
        }
        return true;
    }

    // Fills the public fields an editor scene would have set.
    public static void Wire(object c)
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) != null && !(f.GetValue(c) is UnityEngine.Object o && o == null))
            {
                continue;
            }
            var t = f.FieldType;
            if (t == typeof(GameObject))
            {
                f.SetValue(c, Placeholder(f.Name));
            }
            else if (typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t))
            {
                f.SetValue(c, Placeholder(f.Name).GetComponent(t));
            }
            else if (t == typeof(GUIStyle) || t == typeof(GUISkin))
            {
                f.SetValue(c, Activator.CreateInstance(t));
            }
        }
    }

    static GameObject Placeholder(string name)
    {
        foreach (var go in Engine.Objects)
        {
            if (go.name == name)
            {
                return go;
            }
        }
        return GameObject.Find(name);
    }
}
