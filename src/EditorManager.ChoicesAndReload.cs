/*
 * Handles the level editor's drop-down answers, tool switches, menu closing, test runs and level
 * reloads. Each Selected handler takes a 1-based position in its menu array, applies the value
 * stored there to GlobalData, rebuilds the affected scene objects, then swaps that value into slot
 * 0 so the menu lists the current choice first. ReInit and ReInitTry parse a saved level's
 * '$'-separated header, look each value up in those reordered arrays, and replay the handlers in
 * the order type, size, mode, floor, zone before parsing the layers back in. The subQuestionAsk
 * and GlobalData.questionAsk flags are set when a dialog opens and cleared when it closes.
 * CallFile, Help, BackToIntro and TryLevel check subQuestionAsk first and do nothing while another
 * dialog is open.
 */
using UnityEngine;
using System;

public partial class EditorManager : MonoBehaviour
{
    #region FUNCTIONS

    /// <summary>
    /// Applies the mode picked from the mode drop-down. answer is 1-based, so it must lie in
    /// 1..menuMode.Length. The value read from menuMode[answer - 1] is the mode itself, not the
    /// position. MAP_TYPE is stored as mode minus one, and ReInit reverses this when it reads a
    /// saved level.
    /// </summary>
    private void ModeSelected(int answer)
    {


        // Turns fondNoir off, clears both question flags and gives the cursor back activeColor,
        // which ends the question state opened for this menu.
        fondNoir.SetActive(false);

        questionMode = false;
        GlobalData.questionAsk = false;
        cursor.GetComponent<tk2dSprite>().color = activeColor;

        GlobalData.DUNGEON_MODE = menuMode[answer - 1];
        GlobalData.MAP_TYPE = GlobalData.DUNGEON_MODE - 1;
        // Mode 2 turns random placement on, for both the bool and its int twin, which RandomOff
        // later flips together. Every other mode turns both off. Example: picking the entry that
        // holds 2 gives DUNGEON_MODE 2, MAP_TYPE 1, randomItems true and randomPlace 1.
        if (GlobalData.DUNGEON_MODE == 2)
        {
            randomItems = true;
            randomPlace = 1;
        }
        else
        {
            randomItems = false;
            randomPlace = 0;
        }

        float middlesize = 1f;

        if (!GlobalData.VOID & GlobalData.DUNGEON_MODE != 1)
        {
            middlesize = 2;
        }

        LevelData.InitMobsData();

        // The current-mode button is replaced. A new prefab is placed where DungeonModeOn sits,
        // named DungeonMode and wired to send its clicks to editorM. The placeholder is destroyed
        // only after its position has been read.
        GameObject stylediv = GameObject.Find("DungeonModeOn");
        myQuestion = Instantiate(EditorData.editorPrefabs[34], stylediv.transform.position, transform.rotation) as GameObject;
        myQuestion.name = "DungeonMode";
        myQuestion.transform.parent = Anchor.transform;
        myQuestion.GetComponent<tk2dButton>().targetObject = editorM;

        Destroy(stylediv);

        // Swaps the chosen value into slot 0 so the drop-down lists the current mode first. This
        // must run after DUNGEON_MODE was read, because it moves the value out of answer - 1.
        // Example: menuMode {1, 2} with answer 2 becomes {2, 1}, and the Mode sprite then shows
        // numiMode[1].
        int bufferi = menuMode[0];
        int bufferj = menuMode[answer - 1];
        menuMode[answer - 1] = bufferi;
        menuMode[0] = bufferj;

        GameObject numimode = GameObject.Find("Mode");
        numimode.GetComponent<tk2dSprite>().spriteId = numiMode[menuMode[0] - 1];

        // Resources are reloaded for the new mode before the tiles are torn down and rebuilt.
        // InitFondDraw then redraws the background.
        LevelData.LoadResources();
        EditorData.LoadResources();
        InitDestroyTiles();

        InitTiles();

        InitFondDraw();

    }



    /// <summary>
    /// Applies the size picked from the size drop-down, with answer as a 1-based menu position. It
    /// discards placed tiles, mobs, items and all panel and NPC texts, then reallocates every layer
    /// array and rebuilds an empty grid, so the current level content is lost. ReInit therefore
    /// parses the layers back in only after this runs.
    /// </summary>
    private void SizeSelected(int answer)
    {


        fondNoir.SetActive(false);

        questionSize = false;
        GlobalData.questionAsk = false;
        cursor.GetComponent<tk2dSprite>().color = activeColor;

        GlobalData.DUNGEON_SIZE = menuSize[answer - 1];
        InitDestroyTiles();
        InitDestroyMobItems();
        // The selected base level restarts at 1. The mob counter text below reads
        // mobLevels[baseLevelSelected - 1], which is mobLevels[0].
        baseLevelSelected = 1;
        LevelData.InitDataLayers();

        // activeButton 3 is the mob tool that PencilSelected sets for pencil value 3.
        if (activeButton == 3)
            RestoreSubButtonMobs();

        InitNumbers();



        // Panel and NPC texts are reset to ten null entries each, so no text from the previous
        // grid carries over.
        GlobalData.panelContent = new string[10];
        GlobalData.npc1Content = new string[10];
        GlobalData.npc2Content = new string[10];
        GlobalData.npc3Content = new string[10];

        GameObject stylediv = GameObject.Find("DungeonSizeOn");
        myQuestion = Instantiate(EditorData.editorPrefabs[14], stylediv.transform.position, transform.rotation) as GameObject;
        myQuestion.name = "DungeonSize";
        myQuestion.transform.parent = Anchor.transform;
        myQuestion.GetComponent<tk2dButton>().targetObject = editorM;

        Destroy(stylediv);

        // Same slot-0 swap as in ModeSelected, done after DUNGEON_SIZE was read from answer - 1.
        // The Size sprite then shows numiSize for the chosen value.
        int bufferi = 0;
        int bufferj = 0;
        bufferi = menuSize[0];
        bufferj = menuSize[answer - 1];
        menuSize[answer - 1] = bufferi;
        menuSize[0] = bufferj;

        GameObject numisize = GameObject.Find("Size");
        numisize.GetComponent<tk2dSprite>().spriteId = numiSize[menuSize[0] - 1];

        // Scene and data layers are always allocated at 36 by 32, whatever size was chosen. The
        // new arrays start at default values, so InitDataLayers runs again here on these arrays
        // rather than on the ones it set up above.
        tilesLayer = new GameObject[36, 32];
        objectsLayer = new GameObject[36, 32];
        darksLayer = new GameObject[36, 32];

        LevelData.dataTilesLayer = new bool[36, 32];
        LevelData.dataSpecialTilesLayer = new int[36, 32];
        LevelData.dataRandomLayer = new bool[36, 32];
        LevelData.dataObjectsLayer = new string[36, 32];
        LevelData.dataDarksLayer = new bool[36, 32];
        LevelData.dataFullLayer = new bool[36, 32];

        LevelData.InitDataLayers();

        InitObjects();
        InitTiles();

        InitNumbers();

        // Refreshes the counter text of whichever placement tool is open. With limitedItems on, it
        // shows how many remain to place: from mobLevels for the base level (mobs) or from
        // objNumToPlace for the selected object (objects). With it off, it shows the player level.
        // Example: baseLevelSelected 1 and mobLevels[0] = 3 give "3 TO PLACE".
        if (activeButton == 3)
        {
            GameObject textmob = GameObject.Find("TextToPlaceMobs");
            if (limitedItems)
            {
                // tk2dTextMesh rebuilds its mesh only on Commit, so each text change is followed
                // by one.
                textmob.GetComponent<tk2dTextMesh>().text = mobLevels[baseLevelSelected - 1] + " TO PLACE";
                textmob.GetComponent<tk2dTextMesh>().Commit();
            }
            else
            {
                textmob.GetComponent<tk2dTextMesh>().text = "Player lvl " + lvlXpReached;
                textmob.GetComponent<tk2dTextMesh>().Commit();
            }

            testMobsColor();

            refreshMobsColor();
        }

        if (activeButton == 4)
        {
            GameObject textobj = GameObject.Find("TextToPlaceObjs");
            if (limitedItems)
            {
                textobj.GetComponent<tk2dTextMesh>().text = objNumToPlace[objSelected] + " TO PLACE";
                textobj.GetComponent<tk2dTextMesh>().Commit();

            }

            else
            {
                textobj.GetComponent<tk2dTextMesh>().text = "Player lvl " + lvlXpReached;
                textobj.GetComponent<tk2dTextMesh>().Commit();
            }
            testObjsColor();

            refreshObjsColor();
        }

        // These buffers are used by TestAvailableTiles and sized from the current COLUMNS and
        // ROWS. testLayer is about twice the grid plus a margin, because the spiral there starts
        // at its centre and has to reach every map cell from any player position. Example: COLUMNS
        // 12 and ROWS 10 give 80-entry tile lists and a 26 by 22 testLayer.
        availableTilesX = new int[(GlobalData.COLUMNS - 2) * (GlobalData.ROWS - 2)];
        availableTilesY = new int[(GlobalData.COLUMNS - 2) * (GlobalData.ROWS - 2)];
        testLayer = new bool[GlobalData.COLUMNS * 2 + 2, GlobalData.ROWS * 2 + 2];

    }

    /// <summary>
    /// Switches to the drawing tool picked from the pencil drop-down; answer is a 1-based position.
    /// The menu value chooses the tool: 1 sets activeButton 1, 2 sets 5, 3 sets 3 and 4 sets 4. The
    /// cursor turns green, and its sprite uses numiLocator[1] only for value 2.
    /// </summary>
    private void PencilSelected(int answer)
    {


        fondNoir.SetActive(false);
        AudioController.Play("SubClick");
        questionPencil = false;
        GlobalData.questionAsk = false;

        activeColor = Color.green;
        cursor.GetComponent<tk2dSprite>().color = activeColor;


        // The entries and the old Pencil icon are removed with DestroyImmediate rather than
        // Destroy. Destroy waits until the end of the frame, so the old Pencil would otherwise
        // still exist under the same name as the new icon created below.
        GameObject pencilnumi1 = GameObject.Find("pencil1");
        DestroyImmediate(pencilnumi1);
        GameObject pencilnumi2 = GameObject.Find("pencil2");
        DestroyImmediate(pencilnumi2);
        GameObject pencilnumi3 = GameObject.Find("pencil3");
        DestroyImmediate(pencilnumi3);
        GameObject pencilnumi4 = GameObject.Find("pencil4");
        DestroyImmediate(pencilnumi4);



        FondPencilSelected.SetActive(true);
        FondPencilSelected.GetComponent<tk2dSprite>().color = Color.white;

        FondPencilDropDown.SetActive(false);



        GameObject pencilzone = GameObject.Find("Pencil");
        DestroyImmediate(pencilzone);



        GameObject planepencil = GameObject.Find("PencilPos");
        // The prefab index comes from numiPencil through the chosen menu value, not the position.
        // Example: menuPencil {1, 2, 3, 4} with answer 2 uses editorPrefabs[numiPencil[1]].
        GameObject cursorpencil = Instantiate(EditorData.editorPrefabs[numiPencil[menuPencil[answer - 1] - 1]], planepencil.transform.position, planepencil.transform.rotation) as GameObject;
        cursorpencil.transform.parent = planepencil.transform;
        cursorpencil.name = "Pencil";

        // All tool backgrounds are switched off first, so only the one chosen by the branches
        // below ends up on.
        FondEraser1.SetActive(false);
        FondEraser4.SetActive(false);

        FondPencil1.SetActive(false);
        FondPencil4.SetActive(false);
        FondMob.SetActive(false);
        FondItem.SetActive(false);

        // Both tile pencils start with tile 1 selected and show it through DrawTile1 or DrawTile4.
        // Holder2 stays on for values 1 and 4 and off for 2 and 3.
        if (menuPencil[answer - 1] == 1)
        {
            activeButton = 1;

            cursor.GetComponent<tk2dSprite>().spriteId = numiLocator[0];
            FondPencil1.SetActive(true);
            InitFondDraw();
            DrawTile1(1);
            tileToDraw = 1;
            Holder2.SetActive(true);
        }
        if (menuPencil[answer - 1] == 2)
        {
            activeButton = 5;

            cursor.GetComponent<tk2dSprite>().spriteId = numiLocator[1];
            FondPencil4.SetActive(true);
            InitFondDraw();
            DrawTile4(1);
            tileToDraw = 1;
            Holder2.SetActive(false);
        }

        if (menuPencil[answer - 1] == 3)
        {
            activeButton = 3;

            cursor.GetComponent<tk2dSprite>().spriteId = numiLocator[0];
            FondMob.SetActive(true);
            InitFondDraw();
            Holder2.SetActive(false);
        }

        if (menuPencil[answer - 1] == 4)
        {
            activeButton = 4;

            cursor.GetComponent<tk2dSprite>().spriteId = numiLocator[0];
            FondItem.SetActive(true);
            InitFondDraw();
            Holder2.SetActive(true);
        }

        // The swap runs last because each branch above reads menuPencil[answer - 1] before the
        // value moves to slot 0.
        int bufferi = 0;
        int bufferj = 0;
        bufferi = menuPencil[0];
        bufferj = menuPencil[answer - 1];
        menuPencil[answer - 1] = bufferi;
        menuPencil[0] = bufferj;

    }

    /// <summary>
    /// Eraser counterpart of PencilSelected. The cursor turns red. Menu value 1 sets activeButton 2
    /// with numiLocator[0]; value 2 sets activeButton 6 with numiLocator[1]. Holder2 is always
    /// shown.
    /// </summary>
    private void EraserSelected(int answer)
    {


        fondNoir.SetActive(false);
        AudioController.Play("SubClick");
        questionEraser = false;
        GlobalData.questionAsk = false;

        activeColor = Color.red;
        cursor.GetComponent<tk2dSprite>().color = activeColor;

        // DestroyImmediate removes the entries and the old Eraser icon at once, so only the icon
        // instantiated below carries the name Eraser.
        GameObject erasernumi1 = GameObject.Find("eraser1");
        DestroyImmediate(erasernumi1);
        GameObject erasernumi2 = GameObject.Find("eraser2");
        DestroyImmediate(erasernumi2);

        Holder2.SetActive(true);
        FondEraserSelected.SetActive(true);
        FondEraserSelected.GetComponent<tk2dSprite>().color = Color.white;

        FondEraserDropDown.SetActive(false);



        GameObject erasertype = GameObject.Find("Eraser");
        DestroyImmediate(erasertype);



        GameObject planeeraser = GameObject.Find("EraserPos");
        GameObject cursoreraser = Instantiate(EditorData.editorPrefabs[numiEraser[menuEraser[answer - 1] - 1]], planeeraser.transform.position, planeeraser.transform.rotation) as GameObject;
        cursoreraser.transform.parent = planeeraser.transform;
        cursoreraser.name = "Eraser";

        FondEraser1.SetActive(false);
        FondEraser4.SetActive(false);
        FondPencil1.SetActive(false);
        FondPencil4.SetActive(false);
        FondMob.SetActive(false);
        FondItem.SetActive(false);


        if (menuEraser[answer - 1] == 1)
        {
            activeButton = 2;
            cursor.GetComponent<tk2dSprite>().spriteId = numiLocator[0];
            FondEraser1.SetActive(true);
        }
        if (menuEraser[answer - 1] == 2)
        {
            activeButton = 6;
            cursor.GetComponent<tk2dSprite>().spriteId = numiLocator[1];
            FondEraser4.SetActive(true);
        }

        // Moves the chosen eraser value to slot 0, after the branches above have read it.
        int bufferi = 0;
        int bufferj = 0;
        bufferi = menuEraser[0];
        bufferj = menuEraser[answer - 1];
        menuEraser[answer - 1] = bufferi;
        menuEraser[0] = bufferj;


    }

    /// <summary>
    /// Fills availableTilesX/Y with the free map cells in the order a square spiral walked outward
    /// from the player meets them, and leaves their count in compte. A cell counts as free when
    /// dataTilesLayer is false and dataSpecialTilesLayer is neither 1 nor 2. SizeSelected must
    /// already have allocated the buffers for the current COLUMNS and ROWS.
    /// </summary>
    private void TestAvailableTiles()
    {


        int px = GlobalData.PlayerPosX;
        int py = GlobalData.PlayerPosY;

        dir = 1;
        compte = 0;

        xtest = GlobalData.COLUMNS + 1;
        ytest = GlobalData.ROWS + 1;

        int vtilesposx, vtilesposy;

        // Counts the free cells the walk below has to collect.
        int vroomtiles = 0;

        for (int i = 0; i < GlobalData.COLUMNS; i++)
        {
            for (int j = 0; j < GlobalData.ROWS; j++)
            {
                if (!LevelData.dataTilesLayer[i, j] & LevelData.dataSpecialTilesLayer[i, j] != 1 & LevelData.dataSpecialTilesLayer[i, j] != 2)
                    vroomtiles += 1;
            }
        }

        // Clears visited marks left from an earlier run, since the walk uses them to know where it
        // has been.
        for (int i = 0; i <= GlobalData.COLUMNS * 2; i++)
        {
            for (int j = 0; j <= GlobalData.ROWS * 2; j++)
            {
                testLayer[i, j] = false;
            }
        }

        // One free cell is taken off the total for the player's own square, which the walk starts
        // on and never records.
        vroomtiles -= 1;

        testLayer[GlobalData.COLUMNS + 1, GlobalData.ROWS + 1] = true;

        // ox and oy map testLayer coordinates to map coordinates so that the centre, where the
        // walk starts, lands on the player. Example: COLUMNS 10 and PlayerPosX 3 give ox = -8, so
        // centre x 11 maps to 3.
        int ox = -GlobalData.COLUMNS + px - 1;
        int oy = -GlobalData.ROWS + py - 1;

        // Each pass takes one spiral step, marks it visited and, if its map cell is free, appends
        // it. The loop ends once the counted number of free cells has been appended.
        while (vroomtiles != 0)
        {

            TestDir();
            testLayer[xtest, ytest] = true;

            vtilesposx = xtest + ox;
            vtilesposy = ytest + oy;

            // Steps that fall outside the map are clamped onto the nearest border cell before the
            // free-cell test.
            if (vtilesposx < 0)
            {
                vtilesposx = 0;
            }
            if (vtilesposy < 0)
            {
                vtilesposy = 0;
            }
            if (vtilesposx > GlobalData.COLUMNS - 1)
            {
                vtilesposx = GlobalData.COLUMNS - 1;
            }

            if (vtilesposy > GlobalData.ROWS - 1)
            {
                vtilesposy = GlobalData.ROWS - 1;
            }


            if (!LevelData.dataTilesLayer[vtilesposx, vtilesposy] && LevelData.dataSpecialTilesLayer[vtilesposx, vtilesposy] != 1 && LevelData.dataSpecialTilesLayer[vtilesposx, vtilesposy] != 2)
            {
                availableTilesX[compte] = vtilesposx;
                availableTilesY[compte] = vtilesposy;
                compte += 1;
                vroomtiles -= 1;
            }


        }
    }

    /// <summary>
    /// Advances (xtest, ytest) one step along a square spiral, using testLayer as the visited set.
    /// dir is the direction to try next: 1 is +x, 2 is -y, 3 is -x, 4 is +y, wrapping from 5 to 1
    /// and from 0 to 4. If the step lands on an unvisited cell, it is kept and dir moves on, so the
    /// next call tries to turn. Otherwise the step is undone and replaced by one in the previous
    /// direction, and dir stays the same for another turn attempt.
    /// </summary>
    private void TestDir()
    {
        if (dir == 5)
            dir = 1;
        if (dir == 0)
            dir = 4;

        // Example from centre (11, 9). Calls visit (12, 9), (12, 8) and (11, 8). Trying +y there
        // would land on the visited centre, so the walk goes -x to (10, 8). It then visits (10,
        // 9), (10, 10), (11, 10) and (12, 10), closing the first ring.
        switch (dir)
        {
            case 1:
                xtest = xtest + 1;
                if (!testLayer[xtest, ytest])
                    dir += 1;
                else if (!testLayer[xtest - 1, ytest + 1])
                {
                    // Undoes the +x step and moves +y, the direction before 1, in one go. The
                    // check above tested that same cell.
                    xtest -= 1;
                    ytest += 1;
                }
                break;
            case 2:
                ytest = ytest - 1;
                if (!testLayer[xtest, ytest])
                    dir += 1;
                else if (!testLayer[xtest + 1, ytest + 1])
                {
                    ytest += 1;
                    xtest += 1;
                }
                break;
            case 3:
                xtest = xtest - 1;
                if (!testLayer[xtest, ytest])
                    dir += 1;
                else if (!testLayer[xtest + 1, ytest - 1])
                {
                    xtest += 1;
                    ytest -= 1;
                }
                break;
            case 4:
                ytest = ytest + 1;
                if (!testLayer[xtest, ytest])
                    dir += 1;
                else if (!testLayer[xtest - 1, ytest - 1])
                {
                    ytest -= 1;
                    xtest -= 1;
                }
                break;
        }
    }

    /// <summary>
    /// Opens the save/publish menu unless a dialog is already open or GlobalData.moveState is set.
    /// The cursor is made fully transparent while the menu is up, and CancelMenuSave makes it
    /// opaque again.
    /// </summary>
    private void CallFile()
    {
        if (!subQuestionAsk & !GlobalData.moveState)
        {
            AudioController.Play("SubClick");
            subQuestionAsk = true;
            cursor.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);

            mainMenuSave.SetActive(true);


            // For the Guest player id, the publish button is dimmed to half alpha, given the
            // NotGood sound, and its target object is cleared so its clicks are not sent to
            // editorM. Other players get editorM as the target.
            if (GlobalData.PLAYER_ID == "Guest")
            {
                publishButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.5f);
                publishButton.GetComponent<tk2dButtonOriginal>().SoundChosen = "NotGood";
                publishButton.GetComponent<tk2dButtonOriginal>().targetObject = null;
            }
            else
            {
                publishButton.GetComponent<tk2dButtonOriginal>().targetObject = editorM;
            }
        }
    }

    #endregion


    #region SUBFUNCTIONS


    /// <summary>
    /// Closes the intro menu opened by BackToIntro. It stores the slider values as the sound and
    /// music volumes, applies them to the SFX and Music categories, hides Holder1 and saves the
    /// player prefs.
    /// </summary>
    private void Cancel()
    {

        GlobalData.questionAsk = false;
        subQuestionAsk = false;
        mainMenuOn = false;
        mainMenuIntro.SetActive(false);

        GlobalData.SoundVolume = soundSlide.Value;
        GlobalData.MusicVolume = musicSlide.Value;

        AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
        AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);

        print("cancel");
        Holder1.SetActive(false);
        menuShown = false;
        AudioController.Play("SubClick");
        SaveLevel.SavePlayerPrefs();
    }

    /// <summary>
    /// Closes the menu opened by CallFile and restores the cursor to opaque white, undoing the
    /// transparent colour set there.
    /// </summary>
    private void CancelMenuSave()
    {
        GlobalData.questionAsk = false;
        subQuestionAsk = false;
        cursor.GetComponent<tk2dSprite>().color = Color.white;
        mainMenuSave.SetActive(false);

        Holder1.SetActive(false);
        menuShown = false;
        AudioController.Play("SubClick");
    }

    /// <summary>
    /// Static, so it reaches scene objects through GameObject.Find and can only assign static
    /// state; subQuestionAsk and menuShown are therefore static fields. GameObject.Find returns
    /// only active objects, so Holder1, Selector and the named menu must be active when this runs.
    /// </summary>
    public static void CancelMenu(string menuname)
    {

        AudioController.Play("SubClick");
        GlobalData.questionAsk = false;
        subQuestionAsk = false;

        GameObject bckgd = GameObject.Find("Holder1");

        bckgd.SetActive(false);

        GameObject menuLookCenter = GameObject.Find("Selector");
        menuLookCenter.GetComponent<tk2dSprite>().color = Color.green;

        GameObject quest = GameObject.Find(menuname);

        // Destroy is deferred to the end of the frame, so the menu object can still be found until
        // then.
        Destroy(quest);

        menuShown = false;
    }

    /// <summary>
    /// Instance variant of CancelMenu. It uses the Holder1 field instead of a lookup and sets
    /// Selector back to white instead of green.
    /// </summary>
    private void CancelMenu2(string menuname)
    {
        AudioController.Play("SubClick");
        GlobalData.questionAsk = false;
        subQuestionAsk = false;
        GameObject menuLook = GameObject.Find("Selector");

        menuLook.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);

        GameObject quest = GameObject.Find(menuname);

        Destroy(quest);

        Holder1.SetActive(false);
        menuShown = false;
    }
    /// <summary>
    /// Closes the dialog named QUESTION and sets the Try sprite back to opaque white.
    /// </summary>
    private void ToCancel()
    {
        AudioController.Play("SubClick");
        GlobalData.questionAsk = false;
        subQuestionAsk = false;

        GameObject quest = GameObject.Find("QUESTION");

        Destroy(quest);

        GameObject menuLook = GameObject.Find("Try");
        menuLook.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);

        Holder1.SetActive(false);
        menuShown = false;

    }

    /// <summary>
    /// Before the save dialog opens, the level totals are recomputed and the layers are serialised
    /// into GlobalData.dungeonLayersTXT, so the dialog works with the current grid as text.
    /// menuNumber indexes EditorData.editorPrefabs.
    /// </summary>
    private void SaveMenu(int menuNumber)
    {
        mainMenuSave.SetActive(false);

        LevelData.CalcMaxLevel();
        LevelData.CalcDragonLevel();
        GlobalData.dungeonLayersTXT = LevelData.ConvertLevelToText(LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
        myQuestion = Instantiate(EditorData.editorPrefabs[menuNumber], emptyQuestion.transform.position, emptyQuestion.transform.rotation) as GameObject;
        myQuestion.name = "HoldSave";
        myQuestion.transform.parent = emptyQuestion.transform;

    }

    /// <summary>
    /// Same dialog setup as SaveMenu, but without serialising the level. Both dialogs are named
    /// HoldSave, so a lookup by that name finds either one.
    /// </summary>
    private void LoadMenu(int menuNumber)
    {
        myQuestion = Instantiate(EditorData.editorPrefabs[menuNumber], emptyQuestion.transform.position, emptyQuestion.transform.rotation) as GameObject;
        myQuestion.name = "HoldSave";
        myQuestion.transform.parent = emptyQuestion.transform;
    }

    /// <summary>
    /// Opens the intro menu, doing nothing while moveState is set or another dialog is open.
    /// Opening copies the current volumes into the sliders and labels the style button from
    /// VISUALIZATION_MODE: 1 shows BOARD STYLE, any other value shows PAPER STYLE.
    /// </summary>
    private void BackToIntro()
    {
        if (!GlobalData.moveState & !subQuestionAsk)
        {
            if (!mainMenuOn)
            {
                AudioController.Play("Click");
                subQuestionAsk = true;

                mainMenuIntro.SetActive(true);
                mainMenuOn = true;

                soundSlide.Value = GlobalData.SoundVolume;
                musicSlide.Value = GlobalData.MusicVolume;

                if (GlobalData.VISUALIZATION_MODE == 1)
                {
                    txtStyle.text = "BOARD STYLE";
                    txtStyle.Commit();
                    icoStyle.spriteId = 8;
                }
                else
                {
                    txtStyle.text = "PAPER STYLE";
                    txtStyle.Commit();
                    icoStyle.spriteId = 9;
                }


            }
            else
            {
                // Closing branch: stores the slider values as volumes, applies them and saves the
                // prefs, as Cancel does, but without hiding Holder1 or resetting menuShown.
                AudioController.Play("SubClick");
                GlobalData.questionAsk = false;
                subQuestionAsk = false;
                mainMenuOn = false;
                mainMenuIntro.SetActive(false);

                GlobalData.SoundVolume = soundSlide.Value;
                GlobalData.MusicVolume = musicSlide.Value;

                AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
                AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);

                SaveLevel.SavePlayerPrefs();
            }
        }
    }


    /// <summary>
    /// Rebuilds the editor from the saved level file named by GlobalData.levelToLoad, then clears
    /// reInitEditor. The text parsed here is GlobalData.dungeonLayersTXT as the load leaves it. Its
    /// '$'-separated fields give map type at 1, size at 2, type at 3, zone at 8 and, when present,
    /// the floor letter at 10.
    /// </summary>
    private void ReInit()
    {



        LoadLevelo.LoadGameLevelToFile(GlobalData.levelToLoad);

        char[] splitChars = new char[] { '$' };
        string[] dungeonlines = GlobalData.dungeonLayersTXT.Split(splitChars);

        GlobalData.DUNGEON_SIZE = int.Parse(dungeonlines[2]);
        GlobalData.DUNGEON_TYPE = int.Parse(dungeonlines[3]);
        GlobalData.DUNGEON_ZONE = int.Parse(dungeonlines[8]);
        GlobalData.MAP_TYPE = int.Parse(dungeonlines[1]);
        GlobalData.DUNGEON_MODE = GlobalData.MAP_TYPE + 1;
        // Files without field 10 fall back to floor "a". Any letter other than "a" maps to floor
        // 2.
        if (dungeonlines.Length > 10)
        {
            GlobalData.DUNGEON_ALTFLOOR = dungeonlines[10];
        }
        else
            GlobalData.DUNGEON_ALTFLOOR = "a";

        Sizetodo = GlobalData.DUNGEON_SIZE;
        Typetodo = GlobalData.DUNGEON_TYPE;
        Modetodo = GlobalData.DUNGEON_MODE;
        string AltFloor = GlobalData.DUNGEON_ALTFLOOR;
        if (AltFloor == "a")
            Floortodo = 1;
        else
            Floortodo = 2;

        Zonetodo = GlobalData.DUNGEON_ZONE;

        // Earlier slot-0 swaps have reordered the menus, so each value is looked up to find its
        // current 1-based position, which is what the handlers take. Example: menuSize {2, 1, 3}
        // and size 1 give sizeto 2. If no entry matches, the field keeps its earlier value.
        for (int i = 0; i <= 1; i++)
        {
            if (Modetodo == menuMode[i])
                modeto = i + 1;
        }
        for (int i = 0; i <= 4; i++)
        {
            if (Zonetodo == menuZone[i])
                zoneto = i + 1;
        }

        for (int i = 0; i <= 1; i++)
        {
            if (Floortodo == menuFloor[i])
                floorto = i + 1;
        }

        for (int i = 0; i <= 5; i++)
        {
            if (Typetodo == menuType[i])
                styleto = i + 1;
        }
        for (int i = 0; i <= 2; i++)
        {
            if (Sizetodo == menuSize[i])
                sizeto = i + 1;
        }

        // Replays the five menu choices in the order type, size, mode, floor, zone, each Select
        // call followed by its handler.
        SelectDungeonType();
        TypeSelected(styleto);
        SelectDungeonSize();
        SizeSelected(sizeto);
        SelectDungeonMode();
        ModeSelected(modeto);
        SelectDungeonFloor();
        FloorSelected(floorto);
        SelectDungeonZone();
        ZoneSelected(zoneto);



        // SizeSelected replaced and reset the data arrays, so the level is loaded again and its
        // layers are parsed into the new arrays only now. Tiles and objects are then created from
        // them.
        InitDestroyMobItems();
        InitDestroyTiles();
        LoadLevelo.LoadGameLevelToFile(GlobalData.levelToLoad);
        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
        InitTiles();
        InitObjects();
        // Ends in the single-tile pencil, with limited and random placement both on and the mob
        // and object colours rechecked.
        activeButton = 1;
        DrawTiles();
        GlobalData.reInitEditor = false;
        redrawIcon = true;

        ResetTraceTool();
        limitedItems = true;
        randomItems = true;
        testObjsColor();
        testMobsColor();

    }
    /// <summary>
    /// Same rebuild as ReInit, but it reads the level back from the prefs slot that TryLevel writes
    /// and names in levelToLoad, and clears the ReloadTested flag TryLevel sets. Field 10 is read
    /// without a length check, so the text must have at least eleven fields.
    /// </summary>
    private void ReInitTry()
    {

        LoadLevelo.LoadGameLevelToPrefs(GlobalData.levelToLoad);

        char[] splitChars = new char[] { '$' };
        string[] dungeonlines = GlobalData.dungeonLayersTXT.Split(splitChars);

        GlobalData.DUNGEON_SIZE = int.Parse(dungeonlines[2]);
        GlobalData.DUNGEON_TYPE = int.Parse(dungeonlines[3]);
        GlobalData.DUNGEON_ZONE = int.Parse(dungeonlines[8]);
        GlobalData.MAP_TYPE = int.Parse(dungeonlines[1]);
        GlobalData.DUNGEON_MODE = GlobalData.MAP_TYPE + 1;
        GlobalData.DUNGEON_ALTFLOOR = dungeonlines[10];

        Sizetodo = GlobalData.DUNGEON_SIZE;
        Typetodo = GlobalData.DUNGEON_TYPE;
        Modetodo = GlobalData.DUNGEON_MODE;
        string AltFloor = GlobalData.DUNGEON_ALTFLOOR;
        if (AltFloor == "a")
            Floortodo = 1;
        else
            Floortodo = 2;

        Zonetodo = GlobalData.DUNGEON_ZONE;

        for (int i = 0; i <= 1; i++)
        {
            if (Modetodo == menuMode[i])
                modeto = i + 1;
        }
        for (int i = 0; i <= 4; i++)
        {
            if (Zonetodo == menuZone[i])
                zoneto = i + 1;
        }

        for (int i = 0; i <= 1; i++)
        {
            if (Floortodo == menuFloor[i])
                floorto = i + 1;
        }

        for (int i = 0; i <= 5; i++)
        {
            if (Typetodo == menuType[i])
                styleto = i + 1;
        }
        for (int i = 0; i <= 2; i++)
        {
            if (Sizetodo == menuSize[i])
                sizeto = i + 1;
        }

        SelectDungeonType();
        TypeSelected(styleto);
        SelectDungeonSize();
        SizeSelected(sizeto);
        SelectDungeonMode();
        ModeSelected(modeto);
        SelectDungeonFloor();
        FloorSelected(floorto);
        SelectDungeonZone();
        ZoneSelected(zoneto);



        InitDestroyMobItems();
        InitDestroyTiles();
        LoadLevelo.LoadGameLevelToPrefs(GlobalData.levelToLoad);
        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
        InitTiles();
        InitObjects();
        activeButton = 1;
        DrawTiles();
        GlobalData.ReloadTested = false;
        redrawIcon = true;

        ResetTraceTool();
        limitedItems = true;
        randomItems = true;
        testObjsColor();
        testMobsColor();

    }


    /// <summary>
    /// Saves the current grid under the prefs slot TEST and loads the play scene to try it. The
    /// first dice-set entry is filled in when it holds -1, before and regardless of the
    /// subQuestionAsk check.
    /// </summary>
    private void TryLevel()
    {


        if (GlobalData.playerDiceSet[0, 0] == -1)
        {
            GlobalData.playerDiceSet[0, 0] = 0;
            GlobalData.playerDiceSet[1, 0] = 1;
        }

        // subQuestionAsk blocks a second launch while the loading screen is up.
        if (!subQuestionAsk)
        {
            subQuestionAsk = true;
            myLoading.SetActive(true);

            GlobalData.GameMode = "EDITOR";

            // Only an exactly empty name or comment is replaced by the TEST defaults. A null value
            // is not equal to string.Empty and is kept.
            if (GlobalData.DUNGEON_NAME == string.Empty)
                GlobalData.DUNGEON_NAME = "TEST";

            if (GlobalData.DUNGEON_COMMENT == string.Empty)
                GlobalData.DUNGEON_COMMENT = "TEST LEVEL";

            LevelData.CalcMaxLevel();
            LevelData.CalcDragonLevel();
            // The grid is serialised, stored in prefs and parsed straight back into the arrays, so
            // the editor holds what was saved. levelToLoad and ReloadTested tell ReInitTry where
            // to reload from.
            GlobalData.dungeonLayersTXT = LevelData.ConvertLevelToText(LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
            SaveLevel.SaveLevelToPrefs("TEST");
            GlobalData.levelToLoad = "TEST";
            GlobalData.ReloadTested = true;
            LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);


            // Mode 1 plays in the DungeonBoard scene and every other mode in DungeonBoardRPG. The
            // two save-point flags for that scene are cleared before it loads.
            if (GlobalData.DUNGEON_MODE == 1)
            {

                GlobalData.ExistSavePointPUZZLE = false;
                GlobalData.ReloadSavePointPUZZLE = false;
                Application.LoadLevel("DungeonBoard");
            }
            else
            {

                GlobalData.ExistSavePointRPG = false;
                GlobalData.ReloadSavePointRPG = false;
                Application.LoadLevel("DungeonBoardRPG");
            }
        }
    }

    /// <summary>
    /// Flips limitedItems, the same flag LimitedOffItem flips. It shows sprite 28 when the flag is
    /// off and 47 when on, then refreshes the mob buttons and colours.
    /// </summary>
    private void LimitedOff()
    {

        if (limitedItems)
        {

            limitedItems = false;
            limitedOff.GetComponent<tk2dSprite>().spriteId = 28;

        }
        else
        {

            limitedItems = true;
            limitedOff.GetComponent<tk2dSprite>().spriteId = 47;


        }
        RestoreSubButtonMobs();
        refreshMobsColor();

    }

    /// <summary>
    /// Item-side twin of LimitedOff, with the same flag and sprite numbers, refreshing the object
    /// buttons and colours instead.
    /// </summary>
    private void LimitedOffItem()
    {

        if (limitedItems)
        {

            limitedItems = false;
            limitedOffItem.GetComponent<tk2dSprite>().spriteId = 28;


        }
        else
        {

            limitedItems = true;
            limitedOffItem.GetComponent<tk2dSprite>().spriteId = 47;


        }
        RestoreSubButtonObjs();
        refreshObjsColor();
    }

    /// <summary>
    /// Does nothing in mode 1. Otherwise it flips randomItems and randomPlace together, the same
    /// pair ModeSelected sets, and swaps the two indicator sprites: 105 and 54 when turned off, 106
    /// and 66 when on.
    /// </summary>
    private void RandomOff()
    {
        if (GlobalData.DUNGEON_MODE != 1)
        {
            if (randomPlace == 1)
            {
                randomItems = false;
                randomPlace = 0;
                NoRandomShow.GetComponent<tk2dSprite>().spriteId = 105;
                randomOff.GetComponent<tk2dSprite>().spriteId = 54;
            }
            else
            {
                randomItems = true;
                randomPlace = 1;
                NoRandomShow.GetComponent<tk2dSprite>().spriteId = 106;

                randomOff.GetComponent<tk2dSprite>().spriteId = 66;
            }
            RestoreSubButtonMobs();
            refreshMobsColor();
        }
    }

    /// <summary>
    /// Item-side copy of RandomOff: same flag pair and same mode-1 guard, but it updates the item
    /// indicators and refreshes the object buttons instead.
    /// </summary>
    private void RandomOffItem()
    {

        if (GlobalData.DUNGEON_MODE != 1)
        {
            if (randomPlace == 1)
            {
                randomItems = false;
                randomPlace = 0;
                NoRandomShowItem.GetComponent<tk2dSprite>().spriteId = 105;
                randomOffItem.GetComponent<tk2dSprite>().spriteId = 54;
            }
            else
            {
                randomItems = true;
                randomPlace = 1;
                NoRandomShowItem.GetComponent<tk2dSprite>().spriteId = 106;

                randomOffItem.GetComponent<tk2dSprite>().spriteId = 66;
            }
            RestoreSubButtonObjs();
            refreshObjsColor();
        }
    }

    /// <summary>
    /// Flips deplaceMode and shows sprite 108 when it is on and 109 when off.
    /// </summary>
    private void OnClickToggle()
    {


        deplaceMode = !deplaceMode;

        if (deplaceMode)
        {
            onClick.GetComponent<tk2dSprite>().spriteId = 108;
        }
        else
        {
            onClick.GetComponent<tk2dSprite>().spriteId = 109;
        }
    }

    /// <summary>
    /// Opens the first help page, offset 300 units left inside emptyQuestion, unless a dialog is
    /// open or moveState is set. Its ToCancel1 and More1 buttons are found by name right after
    /// Instantiate and wired to editorM, so those names must be unique among active objects.
    /// </summary>
    private void Help()
    {
        if (!subQuestionAsk & !GlobalData.moveState)
        {
            AudioController.Play("SubClick");

            subQuestionAsk = true;
            cursor.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);

            myQuestion = Instantiate(EditorData.editorPrefabs[23], emptyQuestion.transform.position, transform.rotation) as GameObject;
            myQuestion.transform.parent = emptyQuestion.transform;
            myQuestion.transform.localPosition = new Vector3(-300, 0, 0);
            myQuestion.name = "INFO1";

            GameObject tocanc1 = GameObject.Find("ToCancel1");
            tocanc1.GetComponent<tk2dButtonOriginal>().targetObject = editorM;

            GameObject more1 = GameObject.Find("More1");
            more1.GetComponent<tk2dButtonOriginal>().targetObject = editorM;
        }
    }

    /// <summary>
    /// Moves from help page helpnum to the next, cycling between two pages. Page 1 gives prefab 24
    /// named INFO2. Page 2 resets helpnum to 0 and gives prefab 23 named INFO1 again. The new
    /// page's ToCancel and More buttons, numbered like the page, are wired to editorM.
    /// </summary>
    private void ClickMore(int helpnum)
    {
        GameObject delinfo = GameObject.Find("INFO" + helpnum);
        // Destroy takes effect only at the end of the frame, but the old page's buttons carry the
        // other number, so the lookups below still find the new page's buttons.
        Destroy(delinfo);

        if (helpnum == 2)
            helpnum = 0;

        GameObject infopanel = Instantiate(EditorData.editorPrefabs[23 + helpnum], emptyQuestion.transform.position, transform.rotation) as GameObject;
        infopanel.transform.parent = emptyQuestion.transform;
        infopanel.transform.localPosition = new Vector3(-300, 0, 0);
        infopanel.name = "INFO" + (helpnum + 1);

        GameObject tocanc1 = GameObject.Find("ToCancel" + (helpnum + 1));
        tocanc1.GetComponent<tk2dButtonOriginal>().targetObject = editorM;

        GameObject more1 = GameObject.Find("More" + (helpnum + 1));
        more1.GetComponent<tk2dButtonOriginal>().targetObject = editorM;

    }



    #endregion
}
