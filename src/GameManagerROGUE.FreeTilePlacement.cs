/*
 * Places randomised mobs and items on free floor tiles of the current level, and runs a few checks
 * during a turn. TestAvailableTiles lifts every mob and item flagged with values[3] of 1 off
 * LevelData.dataObjectsLayer into mobToPlace, mobLevels and dataToPlace. It then walks a square
 * spiral outward from the player, using TestDir and the testLayer grid, to list free tiles in
 * availableTilesX/availableTilesY with the nearest first. CalcRandom splits that list into three,
 * six or nine distance bands, chosen by GlobalData.DUNGEON_SIZE, and puts each mob in the band
 * that matches its level, so lower-level mobs sit nearer the player; items may go in any band.
 * TestWater and TestClickWater look for tiles with special value 3 before calling TestFire or
 * fireOffPlayer, and MoveMonsters starts a fight with a monster in state 3 that is flagged to
 * attack.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

public partial class GameManagerROGUE : MonoBehaviour
{

    /// <summary>
    /// Scatters every queued mob and item onto distinct free tiles. Each pass of a placement loop
    /// recomputes the band edges from the number of tiles still free, places at most one mob and
    /// then at most one item, and removes each used index from nonDupArray. The loop ends once
    /// every queued object is placed or no free index is left.
    /// </summary>
    private void CalcRandom()
    {
        // TestAvailableTiles only appends to these lists, so any entries left from an earlier call
        // would otherwise be placed a second time.
        dataToPlace.Clear();
        mobToPlace.Clear();
        mobLevels.Clear();

        // Must run before toPlace and nonDupArray are built: it fills the three queues and sets
        // compte and availableTilesX/availableTilesY, ordered by spiral distance from the player.
        TestAvailableTiles();

        // Holds the still-unused indices into availableTilesX/availableTilesY. Removing an entry
        // by position keeps the rest in distance order, so a low position always means a tile near
        // the player.
        List<int> nonDupArray = new List<int>();

        nonDupArray.Clear();

        
        // One index per listed free tile: compte 30 gives 0 to 29.
        for (int i = 0; i < compte; i++)
        {
            nonDupArray.Add(i);
        }


        int objectCounter = 0;
        int possibility;
        int posX = 0;
        int posY = 0;
        System.Random rnd = new System.Random();
        int mlevel = 1;
        // zFixer is a 1-based position into nonDupArray, which is why every lookup subtracts one.
        int zFixer = 1;

        // objectCounter must reach this total for the loop to end normally rather than through the
        // empty-list break.
        int toPlace = dataToPlace.Count + mobToPlace.Count;

        // DUNGEON_SIZE 1, 2 and 3 use three, six and nine bands; any other value places nothing.
        switch (GlobalData.DUNGEON_SIZE)
        {
            case 1:

                // With BOSSLEVEL 30 this gives firstLevel 10 and secondLevel 20. Levels up to 10
                // then go to band 1, levels 11 to 20 to band 2, and higher levels to band 3.
                int firstLevel = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 3f);
                int secondLevel = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 3f * 2f);


                // A pass may place one mob and one item, so objectCounter rises by up to two per
                // pass.
                while (objectCounter != toPlace)
                {
                    // Stops the loop when free tiles run out before all objects are placed.
                    if (nonDupArray.Count == 0)
                    {
                        break;
                    }
                    // With 30 free tiles, firstZone = ceil(30/3) = 10, secondZone = 20, and
                    // thirdZone = 30, which is clamped to 29. The edges are clamped to at most
                    // count-1 and at least 1 so that Random.Range and the zFixer-1 lookup stay
                    // inside the list.
                    float fraction = Mathf.Ceil(nonDupArray.Count / 3f);
                    float fractionX = Mathf.RoundToInt(fraction);

                    int firstZone = Mathf.RoundToInt(fractionX);
                    int secondZone = firstZone + firstZone;
                    // When few tiles remain, the clamps make later edges equal and bands collapse.
                    // With 4 free tiles, firstZone is 2 and both secondZone and thirdZone are 3;
                    // Random.Range(3, 3) returns its minimum, 3.
                    secondZone = secondZone >= nonDupArray.Count ? nonDupArray.Count - 1 : secondZone;
                    secondZone = secondZone < 1 ? 1 : secondZone;
                    int thirdZone = secondZone + firstZone;
                    thirdZone = thirdZone >= nonDupArray.Count ? nonDupArray.Count - 1 : thirdZone;
                    thirdZone = thirdZone < 1 ? 1 : thirdZone;

                    // The int overload of UnityEngine.Random.Range excludes its upper bound. With
                    // firstZone 10 this picks positions 1 to 9, that is nonDupArray indices 0 to
                    // 8, the nearest band. Only possibility 1 uses this pick directly; the other
                    // cases roll again.
                    zFixer = UnityEngine.Random.Range(1, firstZone);
                    posX = availableTilesX[nonDupArray[zFixer - 1]];
                    posY = availableTilesY[nonDupArray[zFixer - 1]];
                    if (mobToPlace.Count != 0)
                    {
                        // Mobs are taken in queue order. mobLevels runs parallel to mobToPlace, so
                        // both must lose their first entry together to stay aligned.
                        mlevel = mobLevels[0];

                        if (mlevel <= firstLevel)
                        {
                            possibility = 1;
                        }
                        else if (mlevel > firstLevel && mlevel <= secondLevel)
                        {
                            possibility = 2;
                        }
                        else if (mlevel > secondLevel)
                        {
                            possibility = 3;
                        }
                        else
                        {
                            possibility = 0;
                        }

                        // With 30 free tiles, possibility 2 picks positions 10 to 19 (indices 9 to
                        // 18) and possibility 3 picks 20 to 28 (indices 19 to 27). The bands are
                        // contiguous and move outward from the player.
                        switch (possibility)
                        {
                            case 1:
                                // Copies the queued object string into the chosen map cell, then
                                // drops the mob, its level and the used index so that none of them
                                // is used twice.
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 2:
                                zFixer = UnityEngine.Random.Range(firstZone, secondZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 3:
                                zFixer = UnityEngine.Random.Range(secondZone, thirdZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            default:
                                zFixer = UnityEngine.Random.Range(1, thirdZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                        }
                    }
                    // Items ignore level and may land at any position from 1 up to thirdZone minus
                    // one. thirdZone is the value computed at the top of this pass, before any mob
                    // placed in the same pass shrank the list.
                    if (dataToPlace.Count != 0)
                    {
                        zFixer = UnityEngine.Random.Range(1, thirdZone);
                        posX = availableTilesX[nonDupArray[zFixer - 1]];
                        posY = availableTilesY[nonDupArray[zFixer - 1]];
                        LevelData.dataObjectsLayer[posX, posY] = dataToPlace[0];
                        dataToPlace.RemoveAt(0);
                        nonDupArray.RemoveAt(zFixer - 1);
                        objectCounter++;
                    }
                }
                break;
            case 2:

                // Six-band thresholds. With BOSSLEVEL 60, 60/6 is 10, which gives 9, 19, 34, 44
                // and 54. A level-20 mob is above 19 and at most 34, so it goes to band 3.
                int firstLevelIN = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f) - 1;
                int secondLevelIN = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f * 2f) - 1;
                int thirdLevelIN = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f * 3.5f) - 1;
                int fourthLevelIN = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f * 4.5f) - 1;
                int fifthLevelIN = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f * 5.5f) - 1;


                while (objectCounter != toPlace)
                {
                    if (nonDupArray.Count == 0)
                    {
                        break;
                    }
                    // Same banding as the three-band case, but in sixths. With 60 free tiles
                    // firstZone is 10 and the edges are 20, 30, 40, 50, and 60 clamped to 59.
                    float fraction = Mathf.Ceil(nonDupArray.Count / 6f);
                    float fractionX = Mathf.RoundToInt(fraction);

                    int firstZone = Mathf.RoundToInt(fractionX);
                    int secondZone = firstZone + firstZone;
                    secondZone = secondZone >= nonDupArray.Count ? nonDupArray.Count - 1 : secondZone;
                    secondZone = secondZone < 1 ? 1 : secondZone;
                    int thirdZone = secondZone + firstZone;
                    thirdZone = thirdZone >= nonDupArray.Count ? nonDupArray.Count - 1 : thirdZone;
                    thirdZone = thirdZone < 1 ? 1 : thirdZone;
                    int fourthZone = thirdZone + firstZone;
                    fourthZone = fourthZone >= nonDupArray.Count ? nonDupArray.Count - 1 : fourthZone;
                    fourthZone = fourthZone < 1 ? 1 : fourthZone;
                    int fifthZone = fourthZone + firstZone;
                    fifthZone = fifthZone >= nonDupArray.Count ? nonDupArray.Count - 1 : fifthZone;
                    fifthZone = fifthZone < 1 ? 1 : fifthZone;
                    int sixthZone = fifthZone + firstZone;
                    sixthZone = sixthZone >= nonDupArray.Count ? nonDupArray.Count - 1 : sixthZone;
                    sixthZone = sixthZone < 1 ? 1 : sixthZone;

                    // Nearest-band pick; only possibility 1 uses it directly.
                    zFixer = UnityEngine.Random.Range(1, firstZone);
                    posX = availableTilesX[nonDupArray[zFixer - 1]];
                    posY = availableTilesY[nonDupArray[zFixer - 1]];
                    if (mobToPlace.Count != 0)
                    {
                        mlevel = mobLevels[0];

                        if (mlevel <= firstLevelIN)
                        {
                            possibility = 1;
                        }
                        else if (mlevel > firstLevelIN && mlevel <= secondLevelIN)
                        {
                            possibility = 2;
                        }
                        else if (mlevel > secondLevelIN && mlevel <= thirdLevelIN)
                        {
                            possibility = 3;
                        }
                        else if (mlevel > thirdLevelIN && mlevel <= fourthLevelIN)
                        {
                            possibility = 4;
                        }
                        else if (mlevel > fourthLevelIN && mlevel <= fifthLevelIN)
                        {
                            possibility = 5;
                        }
                        else if (mlevel > fifthLevelIN)
                        {
                            possibility = 6;
                        }
                        else
                        {
                            possibility = 0;
                        }

                        // Case n draws positions from band edge n-1 up to, but not including, edge
                        // n. With 60 free tiles, case 4 picks positions 30 to 39, which are
                        // nonDupArray indices 29 to 38.
                        switch (possibility)
                        {
                            case 1:
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 2:
                                zFixer = UnityEngine.Random.Range(firstZone, secondZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 3:
                                zFixer = UnityEngine.Random.Range(secondZone, thirdZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 4:
                                zFixer = UnityEngine.Random.Range(thirdZone, fourthZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 5:
                                zFixer = UnityEngine.Random.Range(fourthZone, fifthZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 6:
                                zFixer = UnityEngine.Random.Range(fifthZone, sixthZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            default:
                                zFixer = UnityEngine.Random.Range(1, sixthZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                        }
                    }
                    if (dataToPlace.Count != 0)
                    {
                        // Items draw from every band up to sixthZone.
                        zFixer = UnityEngine.Random.Range(1, sixthZone);
                        posX = availableTilesX[nonDupArray[zFixer - 1]];
                        posY = availableTilesY[nonDupArray[zFixer - 1]];
                        LevelData.dataObjectsLayer[posX, posY] = dataToPlace[0];
                        dataToPlace.RemoveAt(0);
                        nonDupArray.RemoveAt(zFixer - 1);
                        objectCounter++;
                    }
                }
                break;
            case 3:

                // Nine-band thresholds use RoundToInt. With BOSSLEVEL 60 they are 9, 17, 24, 29,
                // 35, 41, 47 and 53. Mathf.RoundToInt returns the even integer for a value ending
                // in .5, so a product such as 12.5 rounds down.
                int firstLevelEXT = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f) - 1;
                int secondLevelEXT = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f * 1.8f) - 1;
                int thirdLevelEXT = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f * 2.5f) - 1;
                int fourthLevelEXT = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f * 3f) - 1;
                int fifthLevelEXT = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f * 3.6f) - 1;
                int sixthLevelEXT = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f * 4.2f) - 1;
                int seventhLevelEXT = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f * 4.8f) - 1;
                int eighthLevelEXT = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f * 5.4f) - 1;

                while (objectCounter != toPlace)
                {
                    if (nonDupArray.Count == 0)
                    {
                        break;
                    }
                    // Ninths. With 90 free tiles firstZone is 10, the edges run 20, 30 and so on
                    // up to 80, and the ninth is clamped to 89. With only 4 free tiles the edges
                    // are 1, 2, and 3 for all the rest, so most bands collapse onto the last tile.
                    float fraction = Mathf.Ceil(nonDupArray.Count / 9f);
                    float fractionX = Mathf.RoundToInt(fraction);

                    int firstZone = Mathf.RoundToInt(fractionX);
                    int secondZone = firstZone + firstZone;
                    secondZone = secondZone >= nonDupArray.Count ? nonDupArray.Count - 1 : secondZone;
                    secondZone = secondZone < 1 ? 1 : secondZone;
                    int thirdZone = secondZone + firstZone;
                    thirdZone = thirdZone >= nonDupArray.Count ? nonDupArray.Count - 1 : thirdZone;
                    thirdZone = thirdZone < 1 ? 1 : thirdZone;
                    int fourthZone = thirdZone + firstZone;
                    fourthZone = fourthZone >= nonDupArray.Count ? nonDupArray.Count - 1 : fourthZone;
                    fourthZone = fourthZone < 1 ? 1 : fourthZone;
                    int fifthZone = fourthZone + firstZone;
                    fifthZone = fifthZone >= nonDupArray.Count ? nonDupArray.Count - 1 : fifthZone;
                    fifthZone = fifthZone < 1 ? 1 : fifthZone;
                    int sixthZone = fifthZone + firstZone;
                    sixthZone = sixthZone >= nonDupArray.Count ? nonDupArray.Count - 1 : sixthZone;
                    sixthZone = sixthZone < 1 ? 1 : sixthZone;
                    int seventhZone = sixthZone + firstZone;
                    seventhZone = seventhZone >= nonDupArray.Count ? nonDupArray.Count - 1 : seventhZone;
                    seventhZone = seventhZone < 1 ? 1 : seventhZone;
                    int eighthZone = seventhZone + firstZone;
                    eighthZone = eighthZone >= nonDupArray.Count ? nonDupArray.Count - 1 : eighthZone;
                    eighthZone = eighthZone < 1 ? 1 : eighthZone;
                    int ninethZone = eighthZone + firstZone;
                    ninethZone = ninethZone >= nonDupArray.Count ? nonDupArray.Count - 1 : ninethZone;
                    ninethZone = ninethZone < 1 ? 1 : ninethZone;

                    zFixer = UnityEngine.Random.Range(1, firstZone);
                    posX = availableTilesX[nonDupArray[zFixer - 1]];
                    posY = availableTilesY[nonDupArray[zFixer - 1]];
                    if (mobToPlace.Count != 0)
                    {
                        mlevel = mobLevels[0];

                        if (mlevel <= firstLevelEXT)
                        {
                            possibility = 1;
                        }
                        else if (mlevel > firstLevelEXT && mlevel <= secondLevelEXT)
                        {
                            possibility = 2;
                        }
                        else if (mlevel > secondLevelEXT && mlevel <= thirdLevelEXT)
                        {
                            possibility = 3;
                        }
                        else if (mlevel > thirdLevelEXT && mlevel <= fourthLevelEXT)
                        {
                            possibility = 4;
                        }
                        else if (mlevel > fourthLevelEXT && mlevel <= fifthLevelEXT)
                        {
                            possibility = 5;
                        }
                        else if (mlevel > fifthLevelEXT && mlevel <= sixthLevelEXT)
                        {
                            possibility = 6;
                        }
                        else if (mlevel > sixthLevelEXT && mlevel <= seventhLevelEXT)
                        {
                            possibility = 7;
                        }
                        else if (mlevel > seventhLevelEXT && mlevel <= eighthLevelEXT)
                        {
                            possibility = 8;
                        }
                        else if (mlevel > eighthLevelEXT)
                        {
                            possibility = 9;
                        }
                        else
                        {
                            possibility = 0;
                        }

                        // Same band selection as above, extended to nine cases. Case 9 picks
                        // between eighthZone and ninethZone, the farthest tiles still free.
                        switch (possibility)
                        {
                            case 1:
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 2:
                                zFixer = UnityEngine.Random.Range(firstZone, secondZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 3:
                                zFixer = UnityEngine.Random.Range(secondZone, thirdZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 4:
                                zFixer = UnityEngine.Random.Range(thirdZone, fourthZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 5:
                                zFixer = UnityEngine.Random.Range(fourthZone, fifthZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 6:
                                zFixer = UnityEngine.Random.Range(fifthZone, sixthZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 7:
                                zFixer = UnityEngine.Random.Range(sixthZone, seventhZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 8:
                                zFixer = UnityEngine.Random.Range(seventhZone, eighthZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            case 9:
                                zFixer = UnityEngine.Random.Range(eighthZone, ninethZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                            default:
                                zFixer = UnityEngine.Random.Range(1, ninethZone);
                                posX = availableTilesX[nonDupArray[zFixer - 1]];
                                posY = availableTilesY[nonDupArray[zFixer - 1]];
                                LevelData.dataObjectsLayer[posX, posY] = mobToPlace[0];
                                mobToPlace.RemoveAt(0);
                                mobLevels.RemoveAt(0);
                                nonDupArray.RemoveAt(zFixer - 1);
                                objectCounter++;
                                break;
                        }
                    }
                    if (dataToPlace.Count != 0)
                    {
                        // Items draw from every band up to ninethZone.
                        zFixer = UnityEngine.Random.Range(1, ninethZone);
                        posX = availableTilesX[nonDupArray[zFixer - 1]];
                        posY = availableTilesY[nonDupArray[zFixer - 1]];
                        LevelData.dataObjectsLayer[posX, posY] = dataToPlace[0];
                        dataToPlace.RemoveAt(0);
                        nonDupArray.RemoveAt(zFixer - 1);
                        objectCounter++;
                    }
                }
                break;
        }

    }


    /// <summary>
    /// Builds the placement queues and the distance-ordered list of free tiles. A first pass scans
    /// the whole map: it counts free tiles into toCalc, lifts flagged mobs and items off the map,
    /// and records the player tile. A second pass walks a spiral around the player on testLayer
    /// until it has listed that many free tiles.
    /// </summary>
    void TestAvailableTiles()
    {
        // Sized for the map without its one-tile border; compte indexes these arrays and must stay
        // below this size.
        availableTilesX = new int[(GlobalData.COLUMNS - 2) * (GlobalData.ROWS - 2)];
        availableTilesY = new int[(GlobalData.COLUMNS - 2) * (GlobalData.ROWS - 2)];
        // testLayer marks visited spiral cells in coordinates relative to the player, with its
        // centre at (COLUMNS+1, ROWS+1) standing for the player tile. This leaves room for any map
        // tile wherever the player stands: with COLUMNS 20 and the player at x 0, map x 19 sits at
        // testLayer x 40, inside the 42-wide array.
        testLayer = new bool[GlobalData.COLUMNS * 2 + 2, GlobalData.ROWS * 2 + 2];

        // Spiral state shared with TestDir: dir is the next direction to try, and xtest/ytest is
        // the current cell, starting at the centre.
        dir = 1;
        compte = 0;
        int valuePosX = 0;
        int valuePosY = 0;

        int toCalc = 0;
        xtest = GlobalData.COLUMNS + 1;
        ytest = GlobalData.ROWS + 1;


        // check how many tiles are "walkable"
        for (int x = 0; x < GlobalData.COLUMNS; x++)
        {
            for (int y = 0; y < GlobalData.ROWS; y++)
            {
                // testValues fills indexValues and values for the object in this cell. The checks
                // below read indexValues[0] as the object kind. A mob or item with values[3] of 0
                // keeps its tile occupied; one with 1 is queued and lifted off.
                testValues(x, y);
                // A tile counts as free when it is not set in dataTilesLayer, its special value is
                // not 1 or 2, it does not hold the player, and any mob or item on it has values[3]
                // other than 0. A flagged mob or item is lifted off just below, so its tile counts
                // as free too.
                if (LevelData.dataTilesLayer[x, y] == false && LevelData.dataSpecialTilesLayer[x, y] != 1 && LevelData.dataSpecialTilesLayer[x, y] != 2 && indexValues[0] != "PLAYER")
                {
                    if (indexValues[0] != "MOB" || values[3] != 0)
                    {
                        if (indexValues[0] != "ITEM" || values[3] != 0)
                        {
                            toCalc++;
                        }
                    }
                }
                // Keeps the mob string with values[2] as its level and overwrites the cell with a
                // fixed placeholder string. The spiral pass re-reads this cell through testValues,
                // so the placeholder must still pass the same free-tile test for the spiral to
                // list as many tiles as were counted here.
                if (indexValues[0] == "MOB" && values[3] == 1)
                {
                    mobToPlace.Add(LevelData.dataObjectsLayer[x, y]);
                    mobLevels.Add(values[2]);
                    LevelData.dataObjectsLayer[x, y] = "0-0-0-1-0-0-0-0";
                }
                else if (indexValues[0] == "ITEM" && values[3] == 1)
                {
                    dataToPlace.Add(LevelData.dataObjectsLayer[x, y]);
                    LevelData.dataObjectsLayer[x, y] = "0-0-0-1-0-0-0-0";
                }
                else if (indexValues[0] == "PLAYER")
                {
                    // Records the player tile, which centres the spiral below. If no PLAYER is
                    // found, the values already in GlobalData.PlayerPosX/PlayerPosY are used.
                    GlobalData.PlayerPosX = x;
                    GlobalData.PlayerPosY = y;
                }

            }
        }

        int tempX = GlobalData.PlayerPosX;
        int tempY = GlobalData.PlayerPosY;

        // dirty circle checker (start checking from around the player)
        for (int r = 0; r <= GlobalData.COLUMNS * 2; r++)
        {
            for (int c = 0; c <= GlobalData.ROWS * 2; c++)
            {
                testLayer[r, c] = false;
            }
        }
        // Marks the centre (the player tile) as visited, so the spiral starts around it and never
        // lists the player tile itself.
        testLayer[GlobalData.COLUMNS + 1, GlobalData.ROWS + 1] = true;

        // Converts testLayer coordinates to map coordinates: valuePosX = xtest - (COLUMNS + 1) +
        // player x, so the centre maps back to the player tile.
        int tempScaleX = -GlobalData.COLUMNS + tempX - 1;
        int tempScaleY = -GlobalData.ROWS + tempY - 1;

        // Each pass advances one spiral step, and only steps onto free tiles decrement toCalc. The
        // loop therefore runs until as many tiles have been listed as the first scan counted.
        while (toCalc != 0)
        {
            // TestDir moves xtest/ytest by one cell. Marking that cell visited is what lets the
            // next TestDir call turn around the growing square.
            TestDir();
            testLayer[xtest, ytest] = true;
            valuePosX = xtest + tempScaleX;
            // Spiral cells that fall outside the map are clamped to the nearest edge tile so that
            // the layer lookups stay in bounds.
            if (valuePosX < 0)
            {
                valuePosX = 0;
            }
            valuePosY = ytest + tempScaleY;
            if (valuePosY < 0)
            {
                valuePosY = 0;
            }
            if (valuePosX > GlobalData.COLUMNS - 1)
            {
                valuePosX = GlobalData.COLUMNS - 1;
            }
            if (valuePosY > GlobalData.ROWS - 1)
            {
                valuePosY = GlobalData.ROWS - 1;
            }


            testValues(valuePosX, valuePosY);
            if (LevelData.dataTilesLayer[valuePosX, valuePosY] == false && LevelData.dataSpecialTilesLayer[valuePosX, valuePosY] != 1 && LevelData.dataSpecialTilesLayer[valuePosX, valuePosY] != 2 && indexValues[0] != "PLAYER")
            {
                if (indexValues[0] != "MOB" || values[3] != 0)
                {
                    if (indexValues[0] != "ITEM" || values[3] != 0)
                    {
                        // Appended in spiral order, so lower indices lie nearer the player;
                        // CalcRandom's distance bands depend on this order.
                        availableTilesX[compte] = valuePosX;
                        availableTilesY[compte] = valuePosY;
                        compte++;
                        toCalc--;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Advances the spiral by one cell. Directions 1 to 4 step +x, -y, -x and +y. It takes the step
    /// for the current dir; if the new cell is unvisited, it stays there and dir moves on.
    /// Otherwise it moves from the old cell one step along the previous direction instead and keeps
    /// dir. From the centre, the first eight calls visit (+1,0), (+1,-1), (0,-1), (-1,-1), (-1,0),
    /// (-1,+1), (0,+1) and (+1,+1), closing one ring before moving outward. If both cells are
    /// already visited, the first step stands.
    /// </summary>
    void TestDir()
    {
        // dir reaches 5 after turning on from direction 4 and wraps back to 1 here; the check for
        // 0 wraps the other way.
        if (dir == 5)
        {
            dir = 1;
        }
        if (dir == 0)
        {
            dir = 4;
        }

        switch (dir)
        {
            case 1:
                xtest = xtest + 1;
                // An unvisited cell means the turn worked, so the next call tries the following
                // direction.
                if (testLayer[xtest, ytest] == false)
                {
                    dir = dir + 1;
                }
                else if (testLayer[xtest - 1, ytest + 1] == false)
                {
                    // Undoes the +x step and moves +y instead, continuing along direction 4.
                    xtest = xtest - 1;
                    ytest = ytest + 1;
                }

                break;
            case 2:
                ytest = ytest - 1;
                if (testLayer[xtest, ytest] == false)
                {
                    dir = dir + 1;
                }
                else if (testLayer[xtest + 1, ytest + 1] == false)
                {
                    // Undoes the -y step and moves +x instead, continuing along direction 1.
                    ytest = ytest + 1;
                    xtest = xtest + 1;
                }
                break;
            case 3:
                xtest = xtest - 1;
                if (testLayer[xtest, ytest] == false)
                {
                    dir = dir + 1;
                }
                else if (testLayer[xtest + 1, ytest - 1] == false)
                {
                    // Undoes the -x step and moves -y instead, continuing along direction 2.
                    xtest = xtest + 1;
                    ytest = ytest - 1;
                }
                break;
            case 4:
                ytest = ytest + 1;
                if (testLayer[xtest, ytest] == false)
                {
                    dir = dir + 1;
                }
                else if (testLayer[xtest - 1, ytest - 1] == false)
                {
                    // Undoes the +y step and moves -x instead, continuing along direction 3.
                    ytest = ytest - 1;
                    xtest = xtest - 1;
                }
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// Checks only the single tile at (x, y). On special value 3 it passes one less than toMove to
    /// TestFire and then calls fireOffPlayer; otherwise it passes toMove unchanged.
    /// </summary>
    void TestWater(int x, int y, int toMove)
    {
        if (LevelData.dataSpecialTilesLayer[x, y] == 3)
        {
            TestFire(toMove - 1);
            fireOffPlayer();
        }
        else
        {
            TestFire(toMove);
        }
        return;
    }

    /// <summary>
    /// Walks path steps 1 to toMove through aPathX/aPathY, skipping index 0, so both arrays must
    /// hold at least toMove+1 entries. A step on a special-value-3 tile calls fireOffPlayer and any
    /// other step calls TestFire(1), in path order.
    /// </summary>
    void TestClickWater(int x, int y, int toMove)
    {
        for (int i = 1; i <= toMove; i++)
        {
            if (LevelData.dataSpecialTilesLayer[aPathX[i], aPathY[i]] == 3)
            {
                fireOffPlayer();
            }
            else
            {
                TestFire(1);
            }
        }
    }

    /// <summary>
    /// Finds a monster with mobState 3 and mobAttack set and, when not already in a fight, starts
    /// an attack with it. If several match, the last one in listMonsters wins, because tk is
    /// overwritten on every match.
    /// </summary>
    void MoveMonsters()
    {
        // tk keeps -1 only when no monster matched; in that case attackMe stays false and
        // listMonsters[tk] is never read.
        int tk = -1;
        attackMe = false;
        for (int mon = 0; mon < listMonsters.Count; mon++)
        {
            if (listMonsters[mon].mobState == 3 && listMonsters[mon].mobAttack == true)
            {
                tk = mon;
                attackMe = true;
            }
        }

        // inFight stops a second StartAttack from beginning while a fight is under way.
        if (attackMe && !inFight)
        {
            attackClicked = false;
            AudioController.Play("MoveMob");
            GlobalData.boardX = listMonsters[tk].locX;
            GlobalData.boardY = listMonsters[tk].locY;
            firstHit = true;
            cantRun = true;
            // Runs ahead of StartAttack, so whatever FinishMovePlayer does with smoothMove happens
            // before the attack starts.
            if (moreThanOne)
            {
                FinishMovePlayer(smoothMove);
            }
            GlobalData.MOB_LOCX = listMonsters[tk].locX;
            GlobalData.MOB_LOCY = listMonsters[tk].locY;
            // Receives the same mob coordinates that were just stored in GlobalData.boardX/boardY
            // and MOB_LOCX/MOB_LOCY.
            StartAttack(listMonsters[tk].locX, listMonsters[tk].locY);

        }
    }
}
