/*
 * Fills the level grid with random items and mobs, and drives the editor's dropdown menus for
 * pencil, eraser, dungeon type, floor, mode, zone and size. Randomize reads per-type counts that
 * InitNumbers resets and a candidate tile list from TestAvailableTiles. It writes placement
 * strings into LevelData.dataObjectsLayer and then re-runs the tile, object and panel-text
 * refreshes. The Select* handlers open a menu only when GlobalData.questionAsk and
 * GlobalData.moveState are both false, and they set questionAsk so that no second menu or
 * randomize starts until an answer handler clears it. Opening a dungeon menu swaps a closed button
 * object for an open prefab named with an "On" suffix. Choosing an answer swaps it back and moves
 * the chosen id to slot 0 of its menu array.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public partial class EditorManager : MonoBehaviour
{
    /// <summary>
    /// Takes candidate tiles from tempList in three bands per pass: one pick from the first third
    /// of what remains, one from roughly the next third and one from roughly the third after that.
    /// Each group of three placements is therefore spread across the list order. The run first
    /// places fixed items, then interleaves mobs and items.
    /// </summary>
    void Randomize()
    {
        // This first reset only supplies the full per-type counts for totalObj. The counts are
        // reset again after the old layers are cleared.
        InitNumbers();
        int totalObj = 0;
        // All eight item counts are summed; objNumToPlace[5], [6] and [7] are
        // decremented below and are part of this total.
        for (int i = 0; i < 8; i++)
        {
            totalObj += objNumToPlace[i];
        }
        // Randomizing is blocked while a move is in progress or while a menu or dialog has
        // questionAsk set.
        if (!GlobalData.moveState && !GlobalData.questionAsk)
        {
            AudioController.Play("Dices");
            TestAvailableTiles();
            List<int> tempList = new List<int>();
            tempList.Clear();

            // tempList holds the indices 0..compte-1 into availableTilesX and availableTilesY.
            // Removing an entry marks that tile as used, so no tile receives two placements.
            for (int i = 0; i < compte; i++)
            {
                tempList.Add(i);
            }

            // The old placements are torn down, and the counts and object layer are reset, before
            // anything new is written.
            InitDestroyMobItems();
            InitDestroyTiles();
            InitNumbers();
            LevelData.InitDataObjectsLayers();

            // When a mob or item sub-panel is open, its buttons and colours are refreshed from the
            // reset counts before placement begins.
            if (activeButton == 3)
            {
                RestoreSubButtonMobs();
                testMobsColor();
                refreshMobsColor();
            }

            if (activeButton == 4)
            {
                RestoreSubButtonObjs();
                testObjsColor();
                refreshObjsColor();
            }

            int DestX, DestY;
            int nearObj1, nearObj2;
            int test = 0;
            float test2;
            int test3;
            int actualObj = 0;

            totalMobsPlaced = 0;
            totalObjsPlaced = 0;

            // pseudoRandom only picks mob types. Tile positions come from UnityEngine.Random.
            System.Random pseudoRandom = new System.Random();
            int mobLevel = 1;
            int objLevel = 1;

            // There is one alternation flag per band. After a band places a mob, its flag is set
            // so that band's next turn places an item, and the reverse.
            bool mobNow = false;
            bool objNow = false;
            bool item_mobNow = false;

            // These gates decide which band may take mobs. Band one takes mob levels below
            // maxLevelItemA, band two takes levels from maxLevelItemA up to below maxLevelItemB,
            // and band three takes the rest.
            bool firstLimitReached = false;
            bool firstItemPlace = true;
            bool secondItemPlace = true;

            // The level thresholds grow with dungeon size. Any DUNGEON_SIZE other than 1, 2 or 3
            // keeps the size-1 values 3 and 5.
            int maxLevelItemA = 3;
            int maxLevelItemB = 5;
            switch (GlobalData.DUNGEON_SIZE)
            {
                case 1:
                    maxLevelItemA = 3;
                    maxLevelItemB = 5;
                    break;
                case 2:
                    maxLevelItemA = 5;
                    maxLevelItemB = 9;
                    break;
                case 3:
                    maxLevelItemA = 7;
                    maxLevelItemB = 13;
                    break;
            }

            // Places the items of types 6, 7 and 5 once each. One full pass brings actualObj to 3,
            // and the loop exits early if tiles run out.
            while (actualObj != 3)
            {
                if (tempList.Count == 0) { break; }
                // Band one, with 30 tiles left: test = ceil(30/3) = 10, and Range(1, 10) gives
                // 1..9 because the int overload excludes its upper bound, so indices 0..8 are
                // used. With 1 to 3 tiles left, test is 1 and Range(1, 1) returns 1, the first
                // entry.
                test2 = Mathf.Ceil((float)tempList.Count / 3);
                test = Mathf.RoundToInt(test2);
                test3 = UnityEngine.Random.Range(1, test);

                // test3 is 1-based, hence the -1 on every index into tempList.
                DestX = availableTilesX[tempList[test3 - 1]];
                DestY = availableTilesY[tempList[test3 - 1]];

                tempList.RemoveAt(test3 - 1);

                // Layer cells are strings of the form KIND-type-level-place. These fixed items use
                // level 0 and place 1.
                LevelData.dataObjectsLayer[DestX, DestY] = "ITEM-" + 6 + "-" + 0 + "-" + 1;
                objNumToPlace[6]--;
                actualObj++;
                totalObjsPlaced++;
                if (tempList.Count == 0) { break; }

                // Band two: nearObj1 = 2 * test, clamped to at most Count - 1 and at least 1.
                // Continuing the example, 29 tiles remain, nearObj1 is 20, and Range(10, 20) gives
                // 10..19, which is indices 9..18.
                nearObj1 = test + test;
                nearObj1 = nearObj1 >= tempList.Count ? tempList.Count - 1 : nearObj1;
                nearObj1 = nearObj1 < 1 ? 1 : nearObj1;

                test3 = UnityEngine.Random.Range(test, nearObj1);

                DestX = availableTilesX[tempList[test3 - 1]];
                DestY = availableTilesY[tempList[test3 - 1]];

                tempList.RemoveAt(test3 - 1);

                LevelData.dataObjectsLayer[DestX, DestY] = "ITEM-" + 7 + "-" + 0 + "-" + 1;
                objNumToPlace[7]--;
                actualObj++;
                totalObjsPlaced++;
                if (tempList.Count == 0) { break; }

                // Band three: nearObj2 = nearObj1 + test, clamped the same way. With 28 left, 30
                // clamps to 27, and Range(20, 27) gives 20..26, which is indices 19..25.
                nearObj2 = nearObj1 + test;
                nearObj2 = nearObj2 >= tempList.Count ? tempList.Count - 1 : nearObj2;
                nearObj2 = nearObj2 < 1 ? 1 : nearObj2;

                test3 = UnityEngine.Random.Range(nearObj1, nearObj2);

                DestX = availableTilesX[tempList[test3 - 1]];
                DestY = availableTilesY[tempList[test3 - 1]];

                tempList.RemoveAt(test3 - 1);
                LevelData.dataObjectsLayer[DestX, DestY] = "ITEM-" + 5 + "-" + 0 + "-" + 1;
                objNumToPlace[5]--;
                actualObj++;
                totalObjsPlaced++;
            }

            // Uses the same three-band pattern to place three type-0 items, taking
            // objNumToPlace[0] down by three and bringing actualObj to 6.
            while (actualObj != 6)
            {
                if (tempList.Count == 0) { break; }
                test2 = Mathf.Ceil((float)tempList.Count / 3);
                test = Mathf.RoundToInt(test2);
                test3 = UnityEngine.Random.Range(1, test);

                DestX = availableTilesX[tempList[test3 - 1]];
                DestY = availableTilesY[tempList[test3 - 1]];

                tempList.RemoveAt(test3 - 1);

                LevelData.dataObjectsLayer[DestX, DestY] = "ITEM-" + 0 + "-" + 0 + "-" + 1;
                objNumToPlace[0]--;
                actualObj++;
                totalObjsPlaced++;
                if (tempList.Count == 0) { break; }

                nearObj1 = test + test;
                nearObj1 = nearObj1 >= tempList.Count ? tempList.Count - 1 : nearObj1;
                nearObj1 = nearObj1 < 1 ? 1 : nearObj1;

                test3 = UnityEngine.Random.Range(test, nearObj1);

                DestX = availableTilesX[tempList[test3 - 1]];
                DestY = availableTilesY[tempList[test3 - 1]];

                tempList.RemoveAt(test3 - 1);

                LevelData.dataObjectsLayer[DestX, DestY] = "ITEM-" + 0 + "-" + 0 + "-" + 1;
                objNumToPlace[0]--;
                actualObj++;
                totalObjsPlaced++;
                if (tempList.Count == 0) { break; }

                nearObj2 = nearObj1 + test;
                nearObj2 = nearObj2 >= tempList.Count ? tempList.Count - 1 : nearObj2;
                nearObj2 = nearObj2 < 1 ? 1 : nearObj2;

                test3 = UnityEngine.Random.Range(nearObj1, nearObj2);

                DestX = availableTilesX[tempList[test3 - 1]];
                DestY = availableTilesY[tempList[test3 - 1]];

                tempList.RemoveAt(test3 - 1);

                LevelData.dataObjectsLayer[DestX, DestY] = "ITEM-" + 0 + "-" + 0 + "-" + 1;
                objNumToPlace[0]--;
                actualObj++;
                totalObjsPlaced++;
            }

            // testBase is the number of placements in a full run. The six fixed items above
            // already count toward actualObj and are included in totalObj.
            int testBase = totalMobs + totalObj;
            // Each pass offers one tile per band, and each band may place either a mob or an item.
            // A band whose mob turn is blocked by its level gate places nothing that pass and
            // keeps its tile, so actualObj rises by 0 to 3 per pass.
            while (actualObj != testBase)
            {
                if (tempList.Count == 0) { break; }
                test2 = Mathf.Ceil((float)tempList.Count / 3);
                test = Mathf.RoundToInt(test2);
                test3 = UnityEngine.Random.Range(1, test);

                DestX = availableTilesX[tempList[test3 - 1]];
                DestY = availableTilesY[tempList[test3 - 1]];

                // Band one's choice: once every item is placed, mobNow is cleared to force a mob.
                // Once every mob is placed, or band one's mob range is used up, it is set to force
                // an item. The second test wins when both hold.
                if (totalObjsPlaced == totalObj)
                {
                    mobNow = false;
                }
                if (totalMobsPlaced == totalMobs || firstLimitReached){
                    mobNow = true;
                }

                // mobLevels is indexed from 0 while mobLevel starts at 1. The level moves up one
                // step when the current level's remaining count is zero.
                if (!mobNow & totalMobsPlaced != totalMobs)
                {               
                    if (mobLevels[mobLevel - 1] == 0) { mobLevel++; }
                    // Reaching maxLevelItemA closes band one to mobs for the rest of the run and
                    // opens band two by clearing firstItemPlace. No mob is placed in this slot,
                    // and the tile stays in tempList.
                    if (mobLevel == maxLevelItemA) { firstLimitReached = true; firstItemPlace = false; }

                    if (!firstLimitReached)
                    {
                        // Next(maxMobType - 4) returns a type from 0 to maxMobType - 5; with
                        // maxMobType 8 that is 0..3. randomPlace fills the last field of the
                        // string.
                        int typeRandomMob = pseudoRandom.Next(maxMobType - 4);
                        LevelData.dataObjectsLayer[DestX, DestY] = "MOB-" + typeRandomMob + "-" + mobLevel + "-" + randomPlace;
                        mobLevels[mobLevel - 1]--;
                        totalMobsPlaced++;

                        mobNow = true;
                        tempList.RemoveAt(test3 - 1);

                        actualObj++;
                    }
                    

                }
                else if (mobNow && totalObjsPlaced != totalObj)
                {
                    // objLevel starts at 1, so type 0, already placed by the second loop, is
                    // skipped here. The type advances by one when its remaining count is zero.
                    if (objNumToPlace[objLevel] == 0) { objLevel++; }
                    LevelData.dataObjectsLayer[DestX, DestY] = "ITEM-" + objLevel + "-0-" + randomPlace;
                    objNumToPlace[objLevel]--;
                    totalObjsPlaced++;
                    mobNow = false;
                    tempList.RemoveAt(test3 - 1);

                    actualObj++;
                }
                if (tempList.Count == 0) { break; }

                // Band two of the mixed pass uses the same range arithmetic as the earlier loops.
                nearObj1 = test + test;
                nearObj1 = nearObj1 >= tempList.Count ? tempList.Count - 1 : nearObj1;
                nearObj1 = nearObj1 < 1 ? 1 : nearObj1;

                test3 = UnityEngine.Random.Range(test, nearObj1);

                DestX = availableTilesX[tempList[test3 - 1]];
                DestY = availableTilesY[tempList[test3 - 1]];

                if (totalObjsPlaced == totalObj)
                {
                    objNow = false;
                }
                // firstItemPlace starts true, so band two places only items until band one's mob
                // range closes.
                if (totalMobsPlaced == totalMobs || firstItemPlace){
                    objNow = true;
                }

                if (!objNow && totalMobsPlaced != totalMobs && !firstItemPlace)
                {
                    if (mobLevels[mobLevel - 1] == 0) { mobLevel++; }
                    // Reaching maxLevelItemB closes band two to mobs again and opens band three by
                    // clearing secondItemPlace.
                    if (mobLevel == maxLevelItemB) { firstItemPlace = true; secondItemPlace = false; }

                    if (!firstItemPlace)
                    {
                        int typeRandomMob = pseudoRandom.Next(maxMobType - 4);
                        LevelData.dataObjectsLayer[DestX, DestY] = "MOB-" + typeRandomMob + "-" + mobLevel + "-" + randomPlace;
                        mobLevels[mobLevel - 1]--;
                        totalMobsPlaced++;
                        objNow = true;
                        tempList.RemoveAt(test3 - 1);
                        actualObj++;
                    }
                }
                else if (objNow && totalObjsPlaced != totalObj)
                {
                    if (objNumToPlace[objLevel] == 0) { objLevel++; }
                    LevelData.dataObjectsLayer[DestX, DestY] = "ITEM-" + objLevel + "-0-" + randomPlace;
                    objNumToPlace[objLevel]--;
                    totalObjsPlaced++;
                    objNow = false;
                    tempList.RemoveAt(test3 - 1);
                    actualObj++;
                }
                if (tempList.Count == 0) { break; }

                // Band three of the mixed pass, again with the earlier arithmetic.
                nearObj2 = nearObj1 + test;
                nearObj2 = nearObj2 >= tempList.Count ? tempList.Count - 1 : nearObj2;
                nearObj2 = nearObj2 < 1 ? 1 : nearObj2;

                test3 = UnityEngine.Random.Range(nearObj1, nearObj2);

                DestX = availableTilesX[tempList[test3 - 1]];
                DestY = availableTilesY[tempList[test3 - 1]];

                if (totalObjsPlaced == totalObj)
                {
                    item_mobNow = false;
                }
                // secondItemPlace starts true, so band three places only items until band two's
                // mob range closes.
                if (totalMobsPlaced == totalMobs || secondItemPlace)
                {
                    item_mobNow = true;
                }

                if (!item_mobNow && totalMobsPlaced != totalMobs)
                {
                    if (mobLevels[mobLevel - 1] == 0) { mobLevel++; }
                    if (!secondItemPlace)
                    {
                        int typeRandomMob = pseudoRandom.Next(maxMobType - 4);
                        LevelData.dataObjectsLayer[DestX, DestY] = "MOB-" + typeRandomMob + "-" + mobLevel + "-" + randomPlace;
                        mobLevels[mobLevel - 1]--;
                        totalMobsPlaced++;
                        item_mobNow = true;
                        tempList.RemoveAt(test3 - 1);

                        actualObj++;
                    }
                }
                else if (item_mobNow && totalObjsPlaced != totalObj)
                {
                    // Item placement here mirrors bands one and two, sharing objLevel and the
                    // counts with them.
                    if (objNumToPlace[objLevel] == 0) { objLevel++; }
                    LevelData.dataObjectsLayer[DestX, DestY] = "ITEM-" + objLevel + "-0-" + randomPlace;
                    objNumToPlace[objLevel]--;
                    totalObjsPlaced++;
                    item_mobNow = false;
                    tempList.RemoveAt(test3 - 1);
                    actualObj++;
                }
            }
            // The player marker is written after all placements, so it replaces whatever landed on
            // the player's cell.
            redrawIcon = true;
            LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "PLAYER-0-1-0";
            // Tiles and objects are rebuilt from the new layers, then the mob and item colours are
            // recomputed for the new counts.
            InitTiles();
            InitObjects();

            testMobsColor();
            testObjsColor();

            // Refreshes the open mob panel's counter. With limitedItems, it shows how many mobs of
            // the selected base level are left to place; otherwise it shows the player level
            // lvlXpReached.
            if (activeButton == 3)
            {
                GameObject tileValid;
                tileValid = GameObject.Find("TextToPlaceMobs");
                RestoreSubButtonMobs();
                if (limitedItems)
                {
                    tileValid.GetComponent<tk2dTextMesh>().text = mobLevels[baseLevelSelected - 1] + " TO PLACE";
                    tileValid.GetComponent<tk2dTextMesh>().Commit();
                }
                else
                {
                    tileValid.GetComponent<tk2dTextMesh>().text = "Player lvl " + lvlXpReached;
                    tileValid.GetComponent<tk2dTextMesh>().Commit();
                }
                refreshMobsColor();
            }


            // Same refresh for the item panel, where the limited count belongs to the selected
            // item type objSelected.
            if (activeButton == 4)
            {
                GameObject tileValid;

                tileValid = GameObject.Find("TextToPlaceObjs");
                RestoreSubButtonObjs();
                if (limitedItems)
                {
                    tileValid.GetComponent<tk2dTextMesh>().text = objNumToPlace[objSelected] + " TO PLACE";
                    tileValid.GetComponent<tk2dTextMesh>().Commit();
                }
                else
                {
                    tileValid.GetComponent<tk2dTextMesh>().text = "Player lvl " + lvlXpReached;
                    tileValid.GetComponent<tk2dTextMesh>().Commit();
                }
                refreshObjsColor();
            }
        }
    }

    #region Buttons
    #region firstPanel

    #region firstPart
    /// <summary>
    /// Confirming the trash dialog reloads the Editor scene by name, which rebuilds the editor.
    /// questionAsk is cleared first because it is a static GlobalData field and keeps its value
    /// across the reload.
    /// </summary>
    void EraseYes()
    {
        GlobalData.questionAsk = false;

        Application.LoadLevel("Editor");

    }
    /// <summary>
    /// Declining closes the dialog and sets the Trash sprite back to opaque white.
    /// </summary>
    void EraseNo()
    {
        GlobalData.questionAsk = false;
        Destroy(myQuestion);
        GameObject trash;
        trash = GameObject.Find("Trash");
        trash.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
    }



    /// <summary>
    /// Opens the erase confirmation from prefab 11, moved to emptyQuestion's position. The Yes and
    /// No buttons get editorM as their target, so their click messages go to that object.
    /// </summary>
    void TrashClick()
    {
        if (!GlobalData.questionAsk)
        {
            GlobalData.questionAsk = true;
            myQuestion = Instantiate(EditorData.editorPrefabs[11], transform.position, transform.rotation) as GameObject;
            myQuestion.transform.position = emptyQuestion.transform.position;
            GameObject yesButton, noButton;
            yesButton = GameObject.Find("SpriteYes");
            noButton = GameObject.Find("SpriteNo");
            yesButton.GetComponent<tk2dButton>().targetObject = editorM;
            noButton.GetComponent<tk2dButton>().targetObject = editorM;
        }
    }

    /// <summary>
    /// Opens the pencil dropdown. It shows the dark backdrop fondNoir, hides the cursor by setting
    /// its alpha to 0, switches the pencil and eraser backgrounds, and moves the selector.
    /// </summary>
    void SelectPencil()
    {

        if (!GlobalData.questionAsk && !GlobalData.moveState)
        {
            fondNoir.SetActive(true);
            GlobalData.questionAsk = true;
            questionPencil = true;
            cursor.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
            FondEraserSelected.SetActive(false);
            FondEraserSelectedOff.SetActive(true);
			FondPencilSelectedOff.SetActive(false);
            FondPencilSelected.SetActive(false);
            FondPencilDropDown.SetActive(true);
            FondPencilSelector.transform.localPosition = new Vector3(0, -72, -1);
            #region pencilLayers
            GameObject pencil1ParentPosition;
            pencil1ParentPosition = GameObject.Find("PencilAPos");
            // menuPencil holds 1-based ids, so each id is shifted down by one to index numiPencil,
            // which yields the prefab index. Each preview is parented to its slot object.
            GameObject currentPencil1 = Instantiate(EditorData.editorPrefabs[numiPencil[menuPencil[0] - 1]], pencil1ParentPosition.transform.position, pencil1ParentPosition.transform.rotation) as GameObject;
            currentPencil1.transform.parent = pencil1ParentPosition.transform;
            currentPencil1.name = "pencil1";

            GameObject pencil2ParentPosition;
            pencil2ParentPosition = GameObject.Find("PencilBPos");
            GameObject currentPencil2 = Instantiate(EditorData.editorPrefabs[numiPencil[menuPencil[1] - 1]], pencil2ParentPosition.transform.position, pencil2ParentPosition.transform.rotation) as GameObject;
            currentPencil2.transform.parent = pencil2ParentPosition.transform;
            currentPencil2.name = "pencil2";

            GameObject pencil3ParentPosition;
            pencil3ParentPosition = GameObject.Find("PencilCPos");
            GameObject currentPencil3 = Instantiate(EditorData.editorPrefabs[numiPencil[menuPencil[2] - 1]], pencil3ParentPosition.transform.position, pencil3ParentPosition.transform.rotation) as GameObject;
            currentPencil3.transform.parent = pencil3ParentPosition.transform;
            currentPencil3.name = "pencil3";

            GameObject pencil4ParentPosition;
            pencil4ParentPosition = GameObject.Find("PencilDPos");
            GameObject currentPencil4 = Instantiate(EditorData.editorPrefabs[numiPencil[menuPencil[3] - 1]], pencil4ParentPosition.transform.position, pencil4ParentPosition.transform.rotation) as GameObject;
            currentPencil4.transform.parent = pencil4ParentPosition.transform;
            currentPencil4.name = "pencil4";
            #endregion

        }
    }

    /// <summary>
    /// Opens the eraser dropdown in the same way as the pencil one, with two preview slots filled
    /// from menuEraser and numiEraser.
    /// </summary>
    void SelectEraser()
    {
        if (!GlobalData.questionAsk && !GlobalData.moveState)
        {
            fondNoir.SetActive(true);
            GlobalData.questionAsk = true;
            questionEraser = true;
            cursor.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
            FondPencilSelected.SetActive(false);
			FondPencilSelectedOff.SetActive(true);
			FondEraserSelected.SetActive(false);
			FondEraserSelectedOff.SetActive(false);
			FondEraserDropDown.SetActive(true);
            FondEraserSelector.transform.localPosition = new Vector3(0, -72, -2);
            #region eraserLayers
            GameObject eraser1ParentPosition;
            eraser1ParentPosition = GameObject.Find("EraserAPos");
            GameObject currentEraser1 = Instantiate(EditorData.editorPrefabs[numiEraser[menuEraser[0] - 1]], eraser1ParentPosition.transform.position, eraser1ParentPosition.transform.rotation) as GameObject;
            currentEraser1.transform.parent = eraser1ParentPosition.transform;
            currentEraser1.name = "eraser1";

            GameObject eraser2ParentPosition;
            eraser2ParentPosition = GameObject.Find("EraserBPos");
            GameObject currentEraser2 = Instantiate(EditorData.editorPrefabs[numiEraser[menuEraser[1] - 1]], eraser2ParentPosition.transform.position, eraser2ParentPosition.transform.rotation) as GameObject;
            currentEraser2.transform.parent = eraser2ParentPosition.transform;
            currentEraser2.name = "eraser2";

            #endregion

        }
    }

    #endregion

    #region SecondPart
    /// <summary>
    /// Swaps the closed DungeonType button for the open menu prefab 13 at the same spot under
    /// Anchor. The open menu is named DungeonTypeOn, the name TypeSelected looks up to close it.
    /// </summary>
    void SelectDungeonType()
    {
        if (!GlobalData.questionAsk && !GlobalData.moveState)
        {
            fondNoir.SetActive(true);
            GlobalData.questionAsk = true;
            questionType = true;
            cursor.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
            GameObject parentPosition;
            parentPosition = GameObject.Find("DungeonType");
            myQuestion = Instantiate(EditorData.editorPrefabs[13], parentPosition.transform.position, transform.rotation) as GameObject;
            myQuestion.transform.parent = Anchor.transform;
            Destroy(parentPosition);
            myQuestion.transform.name = "DungeonTypeOn";

            // The six options report to editorM. Their sprites follow menuType, whose first entry
            // is the current type after TypeSelected's swap, so option 1 shows the current choice.
            paperPos[0] = GameObject.Find("Type1");
            paperPos[0].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            paperPos[1] = GameObject.Find("Type2");
            paperPos[1].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            paperPos[2] = GameObject.Find("Type3");
            paperPos[2].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            paperPos[3] = GameObject.Find("Type4");
            paperPos[3].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            paperPos[4] = GameObject.Find("Type5");
            paperPos[4].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            paperPos[5] = GameObject.Find("Type6");
            paperPos[5].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            positionPaper = GameObject.Find("PositionType");

            paperPos[0].GetComponent<tk2dSprite>().spriteId = numiType[menuType[0] - 1];
            paperPos[1].GetComponent<tk2dSprite>().spriteId = numiType[menuType[1] - 1];
            paperPos[2].GetComponent<tk2dSprite>().spriteId = numiType[menuType[2] - 1];
            paperPos[3].GetComponent<tk2dSprite>().spriteId = numiType[menuType[3] - 1];
            paperPos[4].GetComponent<tk2dSprite>().spriteId = numiType[menuType[4] - 1];
            paperPos[5].GetComponent<tk2dSprite>().spriteId = numiType[menuType[5] - 1];
        }
    }

    /// <summary>
    /// Opens the floor menu from prefab 33 in the same way. numiFloor is indexed by floor id and by
    /// the 1-based DUNGEON_ZONE, so the previews match the current zone.
    /// </summary>
    void SelectDungeonFloor()
    {
        if (!GlobalData.questionAsk && !GlobalData.moveState)
        {
            fondNoir.SetActive(true);
            GlobalData.questionAsk = true;
            questionFloor = true;
            cursor.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);

            GameObject parentPosition;
            parentPosition = GameObject.Find("DungeonFloor");
            myQuestion = Instantiate(EditorData.editorPrefabs[33], parentPosition.transform.position, parentPosition.transform.rotation) as GameObject;
            myQuestion.transform.parent = Anchor.transform;
            myQuestion.name = "DungeonFloorOn";
            Destroy(parentPosition);

            positionFloor = GameObject.Find("PositionFloor");
            floorPos[0] = GameObject.Find("Floor1");
            floorPos[0].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            floorPos[1] = GameObject.Find("Floor2");
            floorPos[1].GetComponent<tk2dButtonTooltip>().targetObject = editorM;

            floorPos[0].GetComponent<tk2dSprite>().spriteId = numiFloor[menuFloor[0] - 1, GlobalData.DUNGEON_ZONE - 1];
            floorPos[1].GetComponent<tk2dSprite>().spriteId = numiFloor[menuFloor[1] - 1, GlobalData.DUNGEON_ZONE - 1];

        }
    }

    /// <summary>
    /// Opens the mode menu from prefab 35 with two options, whose sprites come from menuMode
    /// through numiMode.
    /// </summary>
    void SelectDungeonMode()
    {
        if (!GlobalData.questionAsk && !GlobalData.moveState)
        {
            fondNoir.SetActive(true);
            GlobalData.questionAsk = true;
            questionMode = true;
            cursor.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);

            GameObject parentPosition;
            parentPosition = GameObject.Find("DungeonMode");
                        myQuestion = Instantiate(EditorData.editorPrefabs[35], parentPosition.transform.position, parentPosition.transform.rotation) as GameObject;
			myQuestion.transform.parent = Anchor.transform;
			myQuestion.name = "DungeonModeOn";
            Destroy(parentPosition);
            positionMode = GameObject.Find("PositionMode");
            modePos[0] = GameObject.Find("Mode1");
            modePos[0].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            modePos[1] = GameObject.Find("Mode2");
            modePos[1].GetComponent<tk2dButtonTooltip>().targetObject = editorM;

            modePos[0].GetComponent<tk2dSprite>().spriteId = numiMode[menuMode[0] - 1];
            modePos[1].GetComponent<tk2dSprite>().spriteId = numiMode[menuMode[1] - 1];

        }
    }

    /// <summary>
    /// Opens the zone menu from prefab 37 with four options, whose sprites come from menuZone
    /// through numiZone.
    /// </summary>
    void SelectDungeonZone()
    {
        if (!GlobalData.questionAsk && !GlobalData.moveState)
        {
            fondNoir.SetActive(true);
            GlobalData.questionAsk = true;
            questionZone = true;
            cursor.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);

            GameObject parentPosition;
            parentPosition = GameObject.Find("DungeonZone");
                        myQuestion = Instantiate(EditorData.editorPrefabs[37], parentPosition.transform.position, parentPosition.transform.rotation) as GameObject;
			myQuestion.transform.parent = Anchor.transform;
			myQuestion.name = "DungeonZoneOn";
            Destroy(parentPosition);
            positionZone = GameObject.Find("PositionZone");
            zonePos[0] = GameObject.Find("Zone1");
            zonePos[0].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            zonePos[1] = GameObject.Find("Zone2");
            zonePos[1].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            zonePos[2] = GameObject.Find("Zone3");
            zonePos[2].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            zonePos[3] = GameObject.Find("Zone4");
            zonePos[3].GetComponent<tk2dButtonTooltip>().targetObject = editorM;

            zonePos[0].GetComponent<tk2dSprite>().spriteId = numiZone[menuZone[0] - 1];
            zonePos[1].GetComponent<tk2dSprite>().spriteId = numiZone[menuZone[1] - 1];
            zonePos[2].GetComponent<tk2dSprite>().spriteId = numiZone[menuZone[2] - 1];
            zonePos[3].GetComponent<tk2dSprite>().spriteId = numiZone[menuZone[3] - 1];

        }
    }

    /// <summary>
    /// Opens the size menu from prefab 15 with three options, whose sprites come from menuSize
    /// through numiSize.
    /// </summary>
    void SelectDungeonSize()
    {
        if (!GlobalData.questionAsk && !GlobalData.moveState)
        {
            fondNoir.SetActive(true);
            GlobalData.questionAsk = true;
            questionSize = true;
            cursor.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);

            GameObject parentPosition;
            parentPosition = GameObject.Find("DungeonSize");
                        myQuestion = Instantiate(EditorData.editorPrefabs[15], parentPosition.transform.position, parentPosition.transform.rotation) as GameObject;
			myQuestion.transform.parent = Anchor.transform;
			myQuestion.name = "DungeonSizeOn";
            Destroy(parentPosition);
            positionSize = GameObject.Find("PositionSize");
            sizePos[0] = GameObject.Find("Size1");
            sizePos[0].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            sizePos[1] = GameObject.Find("Size2");
            sizePos[1].GetComponent<tk2dButtonTooltip>().targetObject = editorM;
            sizePos[2] = GameObject.Find("Size3");
            sizePos[2].GetComponent<tk2dButtonTooltip>().targetObject = editorM;

            sizePos[0].GetComponent<tk2dSprite>().spriteId = numiSize[menuSize[0] - 1];
            sizePos[1].GetComponent<tk2dSprite>().spriteId = numiSize[menuSize[1] - 1];
            sizePos[2].GetComponent<tk2dSprite>().spriteId = numiSize[menuSize[2] - 1];

        }
    }
    #endregion

    #endregion

    #region secondPanel
    /// <summary>
    /// answer is the 1-based position of the clicked option. Menu id 1 selects alternate floor "a",
    /// and any other id selects "b".
    /// </summary>
    void FloorSelected(int answer)
    {
        fondNoir.SetActive(false);
        questionFloor = false;
        GlobalData.questionAsk = false;
        cursor.GetComponent<tk2dSprite>().color = activeColor;
        if (menuFloor[answer - 1] == 1) { GlobalData.DUNGEON_ALTFLOOR = "a"; } else { GlobalData.DUNGEON_ALTFLOOR = "b"; }

        #region init and sprite
        LevelData.LoadLevelResources();

        GameObject parentPosition;
        parentPosition = GameObject.Find("DungeonFloorOn");
                myQuestion = Instantiate(EditorData.editorPrefabs[32], parentPosition.transform.position, transform.rotation) as GameObject;
        myQuestion.transform.name = "DungeonFloor";
        
		myQuestion.transform.parent = Anchor.transform;
		myQuestion.GetComponent<tk2dButton>().targetObject = editorM;
        Destroy(parentPosition);



        // Swaps so the chosen id sits at menuFloor[0]. For example, {1, 2} with answer 2 becomes
        // {2, 1}, and both the header sprite and the first option of the next menu then show floor
        // 2.
        int tempInt = menuFloor[0];
        int tempInt2 = menuFloor[answer - 1];
        menuFloor[answer - 1] = tempInt;
        menuFloor[0] = tempInt2;

        GameObject Floor;

        Floor = GameObject.Find("Floor");
        Floor.GetComponent<tk2dSprite>().spriteId = numiFloor[menuFloor[0] - 1, GlobalData.DUNGEON_ZONE - 1];

        // Resources are reloaded and the tiles rebuilt so the grid shows the new floor, and
        // redrawIcon is raised.
        LevelData.LoadResources();
        EditorData.LoadResources();
        InitDestroyTiles();
        InitTiles();
        InitFondDraw();
        redrawIcon = true;
        #endregion

    }

    void TypeSelected(int answer)
    {
        fondNoir.SetActive(false);
        questionType = false;
        GlobalData.questionAsk = false;
        cursor.GetComponent<tk2dSprite>().color = activeColor;
        // The chosen type is read before the swap below, while menuType[answer - 1] still holds
        // it.
        GlobalData.DUNGEON_TYPE = menuType[answer - 1];

        #region init and sprite
        LevelData.LoadLevelResources();

        GameObject parentPosition;
        parentPosition = GameObject.Find("DungeonTypeOn");
                myQuestion = Instantiate(EditorData.editorPrefabs[12], parentPosition.transform.position, transform.rotation) as GameObject;
        myQuestion.transform.name = "DungeonType";
        
		myQuestion.transform.parent = Anchor.transform;
		myQuestion.GetComponent<tk2dButton>().targetObject = editorM;
        Destroy(parentPosition);



        // For example, menuType {3,1,2,4,5,6} with answer 4 sets DUNGEON_TYPE to 4 and becomes
        // {4,1,2,3,5,6}.
        int tempInt = menuType[0];
        int tempInt2 = menuType[answer - 1];
        menuType[answer - 1] = tempInt;
        menuType[0] = tempInt2;

        GameObject Type;

        Type = GameObject.Find("Type");
        Type.GetComponent<tk2dSprite>().spriteId = numiType[menuType[0] - 1];

        LevelData.LoadResources();
        EditorData.LoadResources();
        InitDestroyTiles();
        InitTiles();
        InitFondDraw();

        #endregion
    }

    void ZoneSelected(int answer)
    {
        fondNoir.SetActive(false);
        questionZone = false;
        GlobalData.questionAsk = false;
        cursor.GetComponent<tk2dSprite>().color = activeColor;
        GlobalData.DUNGEON_ZONE = menuZone[answer - 1];
        // Each zone spans 20 levels: zone 1 starts at level 1 and zone 3 at level 41.
        GlobalData.DUNGEON_STARTLEVEL = 20 * (GlobalData.DUNGEON_ZONE - 1) + 1;

        #region init and sprite
        LevelData.LoadLevelResources();
        // Mob data is initialised here and again after realLevelSelected is recomputed below.
        LevelData.InitMobsData();

        GameObject parentPosition;
        parentPosition = GameObject.Find("DungeonZoneOn");
                myQuestion = Instantiate(EditorData.editorPrefabs[36], parentPosition.transform.position, transform.rotation) as GameObject;
        myQuestion.transform.name = "DungeonZone";
        
		myQuestion.transform.parent = Anchor.transform;
		myQuestion.GetComponent<tk2dButton>().targetObject = editorM;
        Destroy(parentPosition);


        // Same swap as in the other handlers: the chosen zone id moves to menuZone[0].
        int tempInt = menuZone[0];
        int tempInt2 = menuZone[answer - 1];
        menuZone[answer - 1] = tempInt;
        menuZone[0] = tempInt2;

        GameObject Zone;

        Zone = GameObject.Find("Zone");
        Zone.GetComponent<tk2dSprite>().spriteId = numiZone[menuZone[0] - 1];

        LevelData.LoadResources();
        EditorData.LoadResources();
        InitDestroyTiles();
        InitTiles();
        // Mobs and items are rebuilt here as well, which the floor and type handlers do not do.
        InitDestroyMobItems();
        InitObjects();
        InitFondDraw();
        redrawIcon = true;

        #endregion

        // Maps the zone-relative base level into the global range: base 5 in zone 2 gives 25.
        realLevelSelected = baseLevelSelected + (GlobalData.DUNGEON_ZONE - 1) * 20;

        LevelData.InitMobsData();

        // When activeButton is not 3, FondMob is switched on while the previews are rebuilt and
        // switched off again at the end.
        if (activeButton != 3)
        {
            FondMob.SetActive(true);
        }

        // DestroyImmediate removes the old previews at once rather than at the end of the frame,
        // before the new ones take their places.
        DestroyImmediate(mob1);
        DestroyImmediate(mob2);
        DestroyImmediate(mob3);

        // All three previews come from the same zone prefab; only their sprite ids differ.
        mob1 = Instantiate(EditorData.mobRef[GlobalData.DUNGEON_ZONE - 1], mob1Loc.transform.position, mob1Loc.transform.rotation) as GameObject;
        mob2 = Instantiate(EditorData.mobRef[GlobalData.DUNGEON_ZONE - 1], mob2Loc.transform.position, mob2Loc.transform.rotation) as GameObject;
        mob3 = Instantiate(EditorData.mobRef[GlobalData.DUNGEON_ZONE - 1], mob3Loc.transform.position, mob3Loc.transform.rotation) as GameObject;

        mob1.transform.parent = mob1Loc.transform;
        mob2.transform.parent = mob2Loc.transform;
        mob3.transform.parent = mob3Loc.transform;

        // mob1 shows the type before mobSelected, wrapping from 0 to maxMobType - 1. mob3 shows
        // the type after it, wrapping to 0. With maxMobType 8 and mobSelected 7, the previews show
        // 6, 7 and 0.
        int boxCheck = 0;
        if (mobSelected == 0)
        {
            boxCheck = maxMobType - 1;
        }
        else { boxCheck = mobSelected - 1; }

        // numiMob's second index comes from LevelData.rapportLevel for baseLevelSelected, shifted
        // down by one to be 0-based.
        int levelNoZone = LevelData.rapportLevel[baseLevelSelected] - 1;

        mob1.GetComponent<tk2dSprite>().spriteId = numiMob[GlobalData.DUNGEON_ZONE - 1, levelNoZone, boxCheck];
        mob2.GetComponent<tk2dSprite>().spriteId = numiMob[GlobalData.DUNGEON_ZONE - 1, levelNoZone, mobSelected];

        int squareCheck = 0;
        if (mobSelected + 1 == maxMobType)
        {
            squareCheck = 0;
        }
        else { squareCheck = mobSelected + 1; }

        mob3.GetComponent<tk2dSprite>().spriteId = numiMob[GlobalData.DUNGEON_ZONE - 1, levelNoZone, squareCheck];

        if (activeButton != 3)
        {
            FondMob.SetActive(false);
        }

    }
    #endregion
    #endregion

}
