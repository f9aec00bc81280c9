/*
 * Tests the level editor end to end by sending command strings to a GameHarness and checking what
 * each command prints, the on-screen object listing and the static LevelData and GlobalData state
 * the editor writes. Every test enters through Editor(), which leaves the editor open with its
 * help panel dismissed, and disposes the harness through using. Helpers turn grid cells into mouse
 * positions, run the save dialog and type into the panel prompt, so each test is a short script of
 * clicks and asserts. Most tests end by checking that Engine.Errors stayed empty.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The level editor: drawing, the save and load dialogs, quick slots and trying the level.
public class EditorTests
{
    // True when the screen lists an active object of exactly this name.
    static bool Shows(string screen, string name)
    {
        // A line matches when, trimmed, it equals the name, or when it starts with the name
        // followed by a colon; so "tile_6_6" matches "tile_6_6" and "tile_6_6: ..." but not
        // "tile_6_60", which keeps one name from matching a longer one.
        return screen.Split('\n').Any(l => l.Trim() == name || l.StartsWith(name + ":"));
    }

    // From the main menu into the editor, past the first-time help, the camera settled.
    static GameHarness Editor()
    {
        // The first assert checks that the press switched scenes; the second checks that the
        // first-time help INFO1 is up, so that the cancel that follows has something to close.
        var game = new GameHarness();
        game.Open("Intro");
        Assert.Contains("scene Editor", game.Run("press INTROMANAGER GoEditor"));
        Assert.True(Shows(game.Run("screen INFO"), "INFO1"));
        game.Run("press EDITORMANAGER CancelMenu2 INFO1");
        // Gives the camera a second to reach its resting place, since Mouse maps cells through
        // that camera.
        game.Run("wait 1");
        return game;
    }

    // The screen point over a cell, as the player moves the mouse there.
    static string Mouse(int x, int y)
    {
        // A cell is 64 world units wide, so cell (5, 6) is the world point (320, 384, 0). It is
        // projected through the Camera on the first active tk2dCamera, which throws if no such
        // camera exists.
        Vector3 p = tk2dCamera.Instance.GetComponent<Camera>().WorldToScreenPoint(new Vector3(x * 64, y * 64, 0));
        // Invariant culture keeps the decimal point a dot whatever the machine's culture, so the
        // harness reads the same numbers everywhere.
        return "mouse " + p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + p.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Goes through the menu to the save dialog and presses SaveFile, but checks nothing itself;
    /// callers assert whether the save was accepted or refused.
    /// </summary>
    static void Save(GameHarness game, string name, string description = "")
    {
        game.Run("press EDITORMANAGER ShowMenu");
        game.Run("press EDITORMANAGER CallFile");
        game.Run("press EDITORMANAGER SaveMenu 16");
        game.Run("text slotName " + name);
        game.Run("text slotDescription " + description);
        game.Run("press HoldSave SaveFile");
    }

    [Fact]
    public void PencilWallsAndFloorDrawnWithTheMouseHeldEraserClears()
    {
        using (var game = Editor())
        {
            game.Run("press EDITORMANAGER SelectPencil");
            game.Run("press EDITORMANAGER PencilSelected 1");
            game.Run("press EDITORMANAGER DrawTile1 2");
            game.Run("cell 4 6");
            // Tile 2 on the first tile bar is a wall, which goes into the objects layer as a code
            // string rather than into the tiles layer.
            Assert.Equal("WALL-1-0-0", LevelData.dataObjectsLayer[4, 6]);

            game.Run("press EDITORMANAGER DrawTile1 1");
            // Holding the left button while moving over cells paints every cell passed, here (5,
            // 6) and then (6, 6).
            game.Run("hold #mouse0");
            game.Run(Mouse(5, 6));
            game.Run(Mouse(6, 6));
            game.Run("hold #mouse0 off");
            Assert.True(LevelData.dataTilesLayer[5, 6] && LevelData.dataTilesLayer[6, 6]);
            Assert.True(Shows(game.Run("screen tile_"), "tile_6_6"));

            game.Run("press EDITORMANAGER SelectEraser");
            game.Run("press EDITORMANAGER EraserSelected 1");
            game.Run("cell 6 6");
            Assert.False(LevelData.dataTilesLayer[6, 6]);
            // The eraser clears both the layer cell and its tile object on screen.
            Assert.False(Shows(game.Run("screen tile_"), "tile_6_6"));

            // The fourth tile is a special tile, drawn even under the hero; erased, the hero stays.
            game.Run("press EDITORMANAGER SelectPencil");
            game.Run("press EDITORMANAGER PencilSelected 1");
            game.Run("press EDITORMANAGER DrawTile1 4");
            game.Run("cell 2 2");
            Assert.Equal(3, LevelData.dataSpecialTilesLayer[2, 2]);
            game.Run("press EDITORMANAGER SelectEraser");
            game.Run("press EDITORMANAGER EraserSelected 1");
            game.Run("cell 2 2");
            Assert.Equal(0, LevelData.dataSpecialTilesLayer[2, 2]);
            // The hero stands on (2, 2) in a fresh level, and erasing the special tile there
            // leaves the hero's code in the objects layer.
            Assert.Equal("PLAYER-0-1-0", LevelData.dataObjectsLayer[2, 2]);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void MonstersItemsAndNpcsArePlacedMovedAndThrownAway()
    {
        using (var game = Editor())
        {
            game.Run("press EDITORMANAGER SelectPencil");
            game.Run("press EDITORMANAGER PencilSelected 3");
            game.Run("cell 8 4");
            // Pencil 3 places mobs; after one is placed, the counter shows that two remain.
            Assert.StartsWith("MOB-", LevelData.dataObjectsLayer[8, 4]);
            Assert.Contains("TextToPlaceMobs: 2 TO PLACE", game.Run("screen TextToPlace"));
            // A click on a placed mob picks it up, a click on an empty cell puts it down.
            game.Run("cell 8 4");
            game.Run("cell 9 4");
            // "0-0-0-1" is the code an empty object cell holds after its contents are moved or
            // thrown away.
            Assert.Equal("0-0-0-1", LevelData.dataObjectsLayer[8, 4]);
            Assert.StartsWith("MOB-", LevelData.dataObjectsLayer[9, 4]);
            game.Run("cell 9 4");
            // Picks the mob up again, and DestroyItem2 discards what is held instead of putting it
            // down.
            game.Run("press EDITORMANAGER DestroyItem2");
            Assert.Equal("0-0-0-1", LevelData.dataObjectsLayer[9, 4]);

            // The item pencil places items, not mobs; six steps back from the key is the first NPC.
            game.Run("press EDITORMANAGER SelectPencil");
            game.Run("press EDITORMANAGER PencilSelected 4");
            game.Run("cell 10 4");
            Assert.StartsWith("ITEM-0-", LevelData.dataObjectsLayer[10, 4]);
            for (int i = 0; i < 6; i++)
            {
                game.Run("press EDITORMANAGER testObjDown");
            }
            game.Run("cell 11 4");
            // Six steps down from the default item gives item type 28; placing it opens the NPC
            // dialog, which sets questionAsk.
            Assert.StartsWith("ITEM-28-1-", LevelData.dataObjectsLayer[11, 4]);
            Assert.True(GlobalData.questionAsk);
            game.Run("text canvasNPC1 Hello traveller");
            game.Run("text canvasNPC1Answer1 Yes");
            game.Run("press EDITORMANAGER ShowRewardsPanel 1");
            game.Run("press EDITORMANAGER Reward GOLD-10");
            game.Run("press EDITORMANAGER Npc1Validate");
            // Npc1Validate stores the typed question, the answer and the chosen reward as one
            // '#'-joined string in slot 0 of npc1Content, and closes the dialog.
            Assert.Equal("Hello traveller#Yes#GOLD-10##EMPTY-0#NPC1", GlobalData.npc1Content[0]);
            Assert.False(GlobalData.questionAsk);

            // The selection has moved on to the second NPC, one step more is the third; picked up
            // and thrown away, it leaves its cell empty.
            game.Run("press EDITORMANAGER testObjUp");
            // One step up from where the selection rests after the first NPC gives item type 30.
            game.Run("cell 12 4");
            Assert.StartsWith("ITEM-30-1-", LevelData.dataObjectsLayer[12, 4]);
            game.Run("press EDITORMANAGER Npc3Validate");
            game.Run("cell 12 4");
            game.Run("press EDITORMANAGER DestroyItem2");
            Assert.Equal("0-0-0-1", LevelData.dataObjectsLayer[12, 4]);
            Assert.Empty(Engine.Errors);
        }
    }

    // The editor's text prompt for a panel, typed, submitted and closed.
    static void TypePanel(GameHarness game, string text)
    {
        // The prompt is instantiated directly from editor prefab 20 and given one frame to start
        // before its input field is filled in.
        Object prompt = Object.Instantiate(EditorData.editorPrefabs[20]);
        game.Run("frames 1");
        game.Run("text txtInputPanel " + text);
        game.Run("button Submit");
        // Destroying the prompt here keeps a leftover one from catching the next TypePanel's text.
        Object.Destroy(prompt);
    }

    [Fact]
    public void APanelsTextTypedInThePromptIsKeptForThatPanel()
    {
        using (var game = Editor())
        {
            game.Run("press EDITORMANAGER SelectPencil");
            game.Run("press EDITORMANAGER PencilSelected 4");
            for (int i = 0; i < 7; i++)
            {
                game.Run("press EDITORMANAGER testObjDown");
            }
            game.Run("cell 11 4");
            // Seven steps down gives item type 23, the panel.
            Assert.StartsWith("ITEM-23-1-", LevelData.dataObjectsLayer[11, 4]);
            TypePanel(game, "Mind the gap");
            // The typed text lands in slot 0 of panelContent, and slot 1 stays null.
            Assert.Equal(new[] { "Mind the gap", null }, GlobalData.panelContent.Take(2));
            game.Run("text canvasPanel Mind the gap");
            game.Run("press EDITORMANAGER PanelValidate");

            // Moved, the panel shows its text and a new one replaces it.
            game.Run("cell 11 4");
            game.Run("cell 12 4");
            // Moving the panel loads its stored text into EditorManager.infoPanel.
            Assert.Equal("Mind the gap", EditorManager.infoPanel);
            TypePanel(game, "Turn back");
            // The new text overwrites slot 0 instead of filling slot 1.
            Assert.Equal(new[] { "Turn back", null }, GlobalData.panelContent.Take(2));
        }
    }

    [Fact]
    public void RandomizeTrashSettingsZoomAndPan()
    {
        using (var game = Editor())
        {
            game.Run("press EDITORMANAGER Randomize");
            // The mob count is kept so the EraseNo branch can be checked against it.
            int mobs = LevelData.dataObjectsLayer.Cast<string>().Count(c => c != null && c.StartsWith("MOB-"));
            Assert.True(mobs > 0);
            // Size 1 lays out ten items: the counts of the first eight item types.
            Assert.Equal(10, LevelData.dataObjectsLayer.Cast<string>().Count(c => c != null && c.StartsWith("ITEM-")));
            // Clearing asks first: No keeps the level, Yes opens the editor again empty.
            game.Run("press EDITORMANAGER TrashClick");
            game.Run("press EDITORMANAGER EraseNo");
            Assert.Equal(mobs, LevelData.dataObjectsLayer.Cast<string>().Count(c => c != null && c.StartsWith("MOB-")));
            game.Run("press EDITORMANAGER TrashClick");
            game.Run("press EDITORMANAGER EraseYes");
            Assert.Equal(0, LevelData.dataObjectsLayer.Cast<string>().Count(c => c != null && c.StartsWith("MOB-")));

            game.Run("press EDITORMANAGER SelectDungeonSize");
            game.Run("press EDITORMANAGER SizeSelected 2");
            game.Run("press EDITORMANAGER SelectDungeonZone");
            game.Run("press EDITORMANAGER ZoneSelected 3");
            game.Run("press EDITORMANAGER SelectDungeonType");
            game.Run("press EDITORMANAGER TypeSelected 4");
            // Size 2 sets COLUMNS to 26, while zone 3 and type 4 are stored as pressed.
            Assert.Equal("2 26 3 4", GlobalData.DUNGEON_SIZE + " " + GlobalData.COLUMNS + " " + GlobalData.DUNGEON_ZONE + " " + GlobalData.DUNGEON_TYPE);

            game.Run("press EDITORMANAGER ZoomOut");
            Assert.Equal(2, GlobalData.zoomState);
            // Lets the zoom settle before BasePosX is read.
            game.Run("wait 1");
            float x = GlobalData.BasePosX;
            game.Run("touch On_SwipeStart2Fingers");
            game.Run("touch On_Swipe2Fingers Right");
            game.Run("touch On_SwipeEnd2Fingers");
            // A two-finger swipe to the right shifts the base position left by one 64-unit cell.
            Assert.Equal(x - 64, GlobalData.BasePosX);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void LevelSavedUnderATypedNameIsListedAndLoadsBackWithTheSameCells()
    {
        using (var game = Editor())
        {
            game.Run("press EDITORMANAGER SelectPencil");
            game.Run("press EDITORMANAGER PencilSelected 1");
            game.Run("cell 4 6");
            Save(game, "Cave One", "A small cave");
            // A level made in the default mode is written as "<name>.txt" under Saves/Rpg in the
            // harness data path, and a good save closes the dialog.
            Assert.True(File.Exists(Path.Combine(game.DataPath, "Saves/Rpg/Cave One.txt")));
            Assert.False(Shows(game.Run("screen Hold"), "HoldSave"));

            game.Open("Intro");
            game.Run("press INTROMANAGER GoEditor");
            // Reopening the editor from Intro starts with an empty board, so the cell drawn before
            // the save must come from the load.
            Assert.False(LevelData.dataTilesLayer[4, 6]);
            game.Run("press EDITORMANAGER ShowMenu");
            game.Run("press EDITORMANAGER CallFile");
            game.Run("press EDITORMANAGER LoadMenu 17");
            Assert.Contains("FileMapName(Clone): Cave One", game.Run("screen FileMapName"));
            // Files are chosen by their 1-based position in the list; "Cave One" is the only file,
            // so it is 1.
            game.Run("press HoldSave SelectThisFile 1");
            game.Run("press HoldSave LoadFile");
            // The loaded cells are checked only after a frame, once the reopened editor has
            // applied them.
            game.Run("frames 1");
            Assert.True(LevelData.dataTilesLayer[4, 6]);
            // Exactly one floor cell proves the load brought back only the saved cell.
            Assert.Equal(1, LevelData.dataTilesLayer.Cast<bool>().Count(b => b));
            Assert.Equal("Cave One", GlobalData.DUNGEON_NAME);
            Assert.True(Shows(game.Run("screen tile_"), "tile_4_6"));
            Assert.False(Shows(game.Run("screen Hold"), "HoldSave"));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void EachSaveBecomesTheNewestQuickSlotAndAQuickSlotLoadsItsLevel()
    {
        using (var game = Editor())
        {
            game.Run("press EDITORMANAGER SelectPencil");
            game.Run("press EDITORMANAGER PencilSelected 1");
            game.Run("cell 4 6");
            Save(game, "Cave One", "first");
            game.Run("cell 5 6");
            Save(game, "Cave Two", "second");

            game.Run("press EDITORMANAGER ShowMenu");
            game.Run("press EDITORMANAGER CallFile");
            game.Run("press EDITORMANAGER LoadMenu 18");
            string slots = game.Run("screen slot");
            // The newest save takes slot 1 and pushes the older one to slot 2, along with its
            // description.
            Assert.Contains("slot1Name: Cave Two", slots);
            Assert.Contains("slot2Name: Cave One", slots);
            Assert.Contains("slot2Description: first", slots);
            game.Run("press HoldSave QuickLoad 2");
            game.Run("frames 1");
            Assert.True(LevelData.dataTilesLayer[4, 6]);
            // Quick slot 2 holds "Cave One", saved before (5, 6) was drawn, so that cell comes
            // back empty.
            Assert.False(LevelData.dataTilesLayer[5, 6]);
            Assert.False(GlobalData.questionAsk);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void PuzzleLevelIsPlayedAndBackEditorKeepsIt()
    {
        using (var game = Editor())
        {
            game.Run("press EDITORMANAGER SelectDungeonMode");
            game.Run("press EDITORMANAGER ModeSelected 2");
            // Mode option 2 is stored as DUNGEON_MODE 1; the pressed number and the stored value
            // are not the same.
            Assert.Equal(1, GlobalData.DUNGEON_MODE);
            game.Run("press EDITORMANAGER SelectPencil");
            game.Run("press EDITORMANAGER PencilSelected 1");
            game.Run("cell 4 6");

            // The newline after the scene name keeps this from matching "DungeonBoardRPG".
            Assert.Contains("scene DungeonBoard\n", game.Run("press EDITORMANAGER TryLevel"));
            game.Run("wait 1");
            Assert.Equal(2, GlobalData.PlayerPosX);
            game.Run("cell 3 2");
            // Two clicks on the cell next to the hero move the hero one step, from x 2 to x 3,
            // once the wait lets the move finish.
            game.Run("cell 3 2");
            game.Run("wait 1");
            Assert.Equal(3, GlobalData.PlayerPosX);

            Assert.Contains("scene Editor", game.Run("press GAMEMANAGER BackEditor"));
            game.Run("frames 1");
            Assert.True(LevelData.dataTilesLayer[4, 6]);
            // Coming back from the board, the editor still holds the drawn cell, the hero's place
            // and the mode.
            Assert.Equal("PLAYER-0-1-0", LevelData.dataObjectsLayer[2, 2]);
            Assert.Equal(1, GlobalData.DUNGEON_MODE);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void RpgLevelOpensTheRpgBoardAndComesBackIntact()
    {
        using (var game = Editor())
        {
            game.Run("press EDITORMANAGER SelectPencil");
            game.Run("press EDITORMANAGER PencilSelected 1");
            game.Run("cell 7 3");
            // Without a mode choice the level is an RPG level, which opens DungeonBoardRPG with
            // its life display.
            Assert.Contains("scene DungeonBoardRPG", game.Run("press EDITORMANAGER TryLevel"));
            Assert.Contains("TxtLife: LIFE", game.Run("screen TxtLife"));
            Assert.Contains("scene Editor", game.Run("press GAMEMANAGER BackEditor"));
            game.Run("frames 1");
            Assert.True(LevelData.dataTilesLayer[7, 3]);
            Assert.Equal(2, GlobalData.DUNGEON_MODE);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void BadNamesAreRefusedAndTheDialogStaysOpen()
    {
        using (var game = Editor())
        {
            // An empty name is refused first, then a slash in the name, then a '$' in the
            // description, each shown in infoTXT while the dialog stays open.
            Save(game, "");
            Assert.Contains("infoTXT: Empty name", game.Run("screen infoTXT"));
            game.Run("text slotName Cave/One");
            game.Run("press HoldSave SaveFile");
            Assert.Contains("infoTXT: No special characters allowed in name", game.Run("screen infoTXT"));
            game.Run("text slotName Cave");
            game.Run("text slotDescription costs $5");
            game.Run("press HoldSave SaveFile");
            Assert.Contains("infoTXT: No character $ allowed in the description", game.Run("screen infoTXT"));
            Assert.True(Shows(game.Run("screen Hold"), "HoldSave"));
            Assert.Empty(Directory.GetFiles(Path.Combine(game.DataPath, "Saves/Rpg")));
            // Refused saves write no file and leave quick slot 1 empty.
            Assert.Equal("", GlobalData.slot1Name);

            game.Run("press HoldSave ToCancelSave");
            Assert.False(Shows(game.Run("screen Hold"), "HoldSave"));
            // Cancelling closes the dialog and clears questionAsk.
            Assert.False(GlobalData.questionAsk);
        }
    }

    [Fact]
    public void LoadingNeedsAChosenFileAndDeleteRemovesIt()
    {
        using (var game = Editor())
        {
            Save(game, "Alpha");
            Save(game, "Beta");
            game.Run("press EDITORMANAGER ShowMenu");
            game.Run("press EDITORMANAGER CallFile");
            game.Run("press EDITORMANAGER LoadMenu 17");
            // LoadFile with no file chosen does nothing: the dialog stays and reInitEditor is not
            // set.
            game.Run("press HoldSave LoadFile");
            Assert.True(Shows(game.Run("screen Hold"), "HoldSave"));
            Assert.False(GlobalData.reInitEditor);
            // The puzzle tab lists the other folder.
            game.Run("press HoldSave SelectPuzzle");
            // Both saves were made in RPG mode, so the puzzle tab lists no files.
            Assert.DoesNotContain("FileMapName", game.Run("screen FileMapName"));
            game.Run("press HoldSave SelectRPG");
            string list = game.Run("screen FileMapName");
            int alpha = list.Split('\n').Where(l => l.StartsWith("FileMapName")).ToList().FindIndex(l => l.EndsWith("Alpha"));
            // The list order is looked up rather than assumed, and 1 is added because
            // SelectThisFile counts from 1.
            game.Run("press HoldSave SelectThisFile " + (alpha + 1));
            game.Run("press HoldSave DeleteFile");
            // Deleting removes both the list entry and the file, leaving only "Beta".
            Assert.Equal(new[] { "FileMapName(Clone): Beta" }, game.Run("screen FileMapName").Split('\n').Where(l => l.StartsWith("FileMapName")).ToArray());
            Assert.False(File.Exists(Path.Combine(game.DataPath, "Saves/Rpg/Alpha.txt")));
        }
    }
}
