/*
 * Builds the starting state of a dungeon run and the scene objects for its grid. InitNumbers
 * resets the player, combat, shop and religion values in GlobalData, picks the grid size from
 * DUNGEON_SIZE, allocates the LevelData and GameObject layers, and creates the pathfinding World
 * from COLUMNS and ROWS. InitTiles fills the board through LevelData.InitBoard, lays randomly
 * coloured floor tiles in visualization mode 1, picks one wall prefab for each 2x2 block of tile
 * flags, and then runs three drawing passes. InitDarks reads the same layers and the World, so
 * InitNumbers must have run before it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Script principal : permet de gérer les affichages, leurs mouvements et les actions effectués
/// </summary>
public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Initialisation des variables
    /// </summary>
    private void InitNumbers()
    {
        // Numieri
        GlobalData.doorsKey[0] = 0;
        GlobalData.doorsKey[1] = 0;
        GlobalData.doorsKey[2] = 0;

        // Six pairs of ints, all starting at zero.
        teleportCoord = new int[6,2];

        // Only indexes 0 to 10 are written here and the array is not created in this method, so it
        // must already hold at least 11 entries or these assignments throw.
        numiRedNumbers[0] = 23;
        numiRedNumbers[1] = 43;
        numiRedNumbers[2] = 29;
        numiRedNumbers[3] = 18;
        numiRedNumbers[4] = 4;
        numiRedNumbers[5] = 8;
        numiRedNumbers[6] = 28;
        numiRedNumbers[7] = 32;
        numiRedNumbers[8] = 9;
        numiRedNumbers[9] = 1;
        numiRedNumbers[10] = 52;

        GlobalData.isOnFire = 0;

        // "f" for Female and an empty suffix for Male; any other PLAYER_GENDER string leaves sex
        // at its previous value.
        if (GlobalData.PLAYER_GENDER == "Female")
        {
            sex = "f";
        }
        else if (GlobalData.PLAYER_GENDER == "Male")
        {
            sex = "";
        }
        
        // Class number 4 gets 6 poison rounds; every other class gets 12.
        if (GlobalData.PLAYER_CLASSNUM == 4)
        {
            GlobalData.NbRoundPoison = 6;
        }
        else
        {
            GlobalData.NbRoundPoison = 12;
        }

        GlobalData.BonusEvasion = false;

        // Grid size per dungeon size: 1 gives 16x12, 2 gives 26x22 and 3 gives 36x32 (columns x
        // rows). Any other value leaves ROWS and COLUMNS as they were, and the World below is
        // built from those leftover values.
        if (GlobalData.DUNGEON_SIZE == 1)
        {
            GlobalData.ROWS = 12;
            GlobalData.COLUMNS = 16;
        }
        else if (GlobalData.DUNGEON_SIZE == 2)
        {
            GlobalData.ROWS = 22;
            GlobalData.COLUMNS = 26;
        }
        else if (GlobalData.DUNGEON_SIZE == 3)
        {
            GlobalData.ROWS = 32;
            GlobalData.COLUMNS = 36;
        }

        GlobalData.doorsKey = new int[3] { 0, 0, 0 };

        // The layers are indexed [column, row] and sized 36x32, which matches the largest dungeon
        // size. Every size therefore fits, and cells beyond COLUMNS or ROWS are simply not visited
        // by the loops in this file.
        LevelData.dataTilesLayer = new bool[36, 32];
        LevelData.dataObjectsLayer = new string[36, 32];
        LevelData.dataDarksLayer = new bool[36, 32];
        LevelData.dataFullLayer = new bool[36, 32];
        LevelData.dataSpecialTilesLayer = new int[36, 32];

        // Assigning new arrays only drops the references; any GameObjects held in earlier arrays
        // are not destroyed by this.
        tilesLayer = new GameObject[36, 32];
        objectsLayer = new GameObject[36, 32];
        darksLayer = new GameObject[36, 32];

        // Mob stat tables are 10 by BOSSLEVEL, so BOSSLEVEL must be set before this call; a
        // negative value makes the allocation throw OverflowException.
        LevelData.mobHP = new int[10, GlobalData.BOSSLEVEL];
        LevelData.mobATT = new int[10, GlobalData.BOSSLEVEL];
        LevelData.mobDEF = new int[10, GlobalData.BOSSLEVEL];
            
        GlobalData.PLAYER_XP = 0;

        // Starting level jumps by 20 per zone: zone 1 gives 1, zone 2 gives 21 and zone 3 gives
        // 41.
        GlobalData.PLAYER_LEVEL = 1 + ((GlobalData.DUNGEON_ZONE -1) * 20);
        // The XP needed is 30 times the starting level: zone 1 needs 30 and zone 3 needs 30 x 41 =
        // 1230.
        GlobalData.PLAYER_XPTOLEVEL = 30 * (1 + (GlobalData.DUNGEON_ZONE-1) * 20);// Global Xp required variation zone. Start 30 each levels
        GlobalData.PLAYER_XPSURPLUS = 0;

        GlobalData.spellTaken = 0;
        GlobalData.chikenTaken = 0;
        GlobalData.manaTaken = 0;
        GlobalData.PLAYER_GOLD = 0;
        GlobalData.PLAYER_PIETY = 0;
        GlobalData.PLAYER_LEVEL = 1 + ((GlobalData.DUNGEON_ZONE -1) * 20);
        GlobalData.PLAYER_ATTACK_BONUS = 0;
        GlobalData.PLAYER_DEFENSE_BONUS = 0;
        GlobalData.POISON_FORCE = 0;
        GlobalData.POISON_POWER = 0;
        GlobalData.WEAKNESS_FORCE = 0;

        GlobalData.isPoisoned = false;
        GlobalData.inReligion = false;
        GlobalData.WallSpell = false;
        GlobalData.IceSpell = false;
        GlobalData.LifeBonus = 0;
        GlobalData.ManaBonus = 0;
        GlobalData.ResistPoison = false;
        GlobalData.FirstStrike = false;
        GlobalData.ResistWeakness = false;
        GlobalData.FirstStrike = false;
        GlobalData.BonusEvasion = false;
        GlobalData.BonusRestoreLife = false;
        GlobalData.BonusPlant = false;
        GlobalData.BonusEarth = false;
        GlobalData.BonusWalls = false;
        GlobalData.BonusUndead = false;
        GlobalData.BonusLifeAfterFight = false;
        GlobalData.BonusMana = false;
        GlobalData.BonusSpell = false;
        GlobalData.BonusDamages = false;
        GlobalData.ReflectDamages = false;
        GlobalData.BonusPoison = false;
        GlobalData.BonusEvade = false;
        GlobalData.BonusBlind = false;
        GlobalData.BenedictionChosen = 0;
        GlobalData.MobDetected = false;
        
        // Religion variables
        GlobalData.inReligion = false;
        GlobalData.Religious = false;

        //Combat variables
        GlobalData.MOB_ATTACK = 1;
        // Mob attack and defense start at a base and total of 1, with no bonus or malus, until a
        // fight sets them.
        GlobalData.MOB_ATTACK_TOTAL = 1;
        GlobalData.MOB_ATTACK_BONUS = 0;
        GlobalData.MOB_ATTACK_MALUS = 0;
        GlobalData.MOB_DEFENSE = 1;
        GlobalData.MOB_DEFENSE_BONUS = 0;
        GlobalData.MOB_DEFENSE_TOTAL = 1;
        GlobalData.MOB_DEFENSE_MALUS = 0;

        //Shop
        GlobalData.buyItem1 = false;
        GlobalData.buyItem2 = false;
        GlobalData.buyItem3 = false;
        GlobalData.buyItem4 = false;

        //Religion
        GlobalData.deity1Bene1 = false;
        GlobalData.deity1Bene2 = false;
        GlobalData.deity2Bene1 = false;
        GlobalData.deity2Bene2 = false;

        // Init world in 3D
        world = new World(GlobalData.COLUMNS, GlobalData.ROWS, 1);
    }
    

    /// <summary>
    /// Getter GameManager
    /// </summary>
    public static GameManager Instance{ get { return instance; } }

    /// <summary>
    /// Initialisation des brouillards
    /// </summary>
    public void InitDarks()
    {
        // Holds the dark flag of the current cell.
        bool values1;

        // Visits only the cells inside the current COLUMNS x ROWS, not the full 36x32 arrays.
        for (int i = 0; i < GlobalData.COLUMNS; i++)
        {
            for (int j = 0; j < GlobalData.ROWS; j++)
            {
                values1 = LevelData.dataDarksLayer[i, j];

                // Called before the checks below, which read indexValues2[0] and values2[1] for
                // this same cell (i, j).
                testValues2(i, j);
                
                // A dark cell gets an overlay and is marked in the World. Otherwise a cell is
                // marked only when its tile flag is set, when indexValues2[0] is MOB or WALL, or
                // when it is an ITEM whose values2[1] is 0-5 or 8-15. An ITEM with value 6, 7 or
                // above 15 stays unmarked.
                if (values1)
                {
                    // The overlay sits at z -5, in front of the floor tiles placed at z 100 in
                    // InitTiles.
                    darksLayer [i, j] = Instantiate (LevelData.floorPrefabs [0], transform.position, transform.rotation) as GameObject;
                    darksLayer [i, j].name = "dark_" + i + "_" + j;
                    // Mode 1 shifts the overlay 4 units left and 4 up; cell (2, 3) lands at (124,
                    // 196) instead of (128, 192).
                    if (GlobalData.VISUALIZATION_MODE == 1)
                    {
                        // Visualization mod
                        darksLayer [i, j].transform.position = new Vector3 ((i * 64) - 4, (j * 64) + 4, -5);
                        world.MarkPosition (new Point3D (i, j, 0), true);
                    }
                    else
                    {
                        darksLayer [i, j].transform.position = new Vector3 (i * 64, j * 64, -5);
                    }

                    // Mark position to check pathfinding
                    world.MarkPosition (new Point3D (i, j, 0), true);
                }
                else if (LevelData.dataTilesLayer[i,j] || indexValues2[0] == "MOB" || indexValues2[0] == "WALL" || (indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) || (indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15))
                {
                    // Mark position to check pathfinding if door or mob or item or wall
                    world.MarkPosition (new Point3D (i, j, 0), true);
                }
            }
        }
    }

    /// <summary>
    /// Initialisation de la structure du donjon
    /// </summary>
    public void InitTiles()
    {
        // Runs first because every branch below reads LevelData.dataTilesLayer.
        LevelData.InitBoard ();

        // Floor sprites are created only in visualization mode 1; in other modes only wall tiles
        // and passes are built.
        if (GlobalData.VISUALIZATION_MODE == 1)
        {
            bool CoinFlipped = false;

            // Colour bag of 16 entries: indexes 0 to 4 appear three times each and 5 once. Drawing
            // without replacement means every run of 16 cells uses each colour exactly that many
            // times, so colour 5 covers 1 cell in 16.
            List<int> values = new List<int> {0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4 };

            // Create walls for display
            for (int i = 1; i < GlobalData.COLUMNS-1; i++)
            {
                // Only interior cells get a floor; the outer ring of columns and rows is skipped.
                for (int j = 1; j < GlobalData.ROWS-1; j++)
                {   
                    // Returns 0 to values.Count - 1, a position in the bag rather than a colour
                    // index.
                    int random = rand.Next (values.Count);

                    floorLayer [i, j] = Instantiate (LevelData.floorColorPrefabs[values [random]], transform.position, transform.rotation) as GameObject;
                    floorLayer [i, j].name = "floor_" + i + "_" + j;
                    floorLayer [i, j].transform.position = new Vector3 (i * 64, j * 64, 100);

                    // Every other cell is tinted to half brightness, producing alternating light
                    // and dark squares.
                    if (CoinFlipped)
                    {
                        floorLayer [i, j].GetComponent<tk2dSprite> ().color = new Color (0.5f, 0.5f, 0.5f, 1f);
                    }

                    CoinFlipped = !CoinFlipped;

                    floorLayer [i, j].tag = "floor";
                    // Removes the drawn entry so it cannot be drawn again until the bag is
                    // refilled.
                    values.RemoveAt (random);

                    // Refills the bag once all 16 entries are used, starting the next cycle of
                    // draws.
                    if (values.Count == 0) 
                    {
                        values = new List<int> {0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4 };
                    }
                }

                // Each column has ROWS - 2 interior cells: 10, 20 or 30, always an even count.
                // Without this extra flip every column would start on the same shade and form
                // stripes; flipping here makes neighbouring columns start on opposite shades,
                // giving a checkerboard.
                CoinFlipped = !CoinFlipped;
            }
        }

        // Stops one short in each direction so that i + 1 and j + 1 stay inside the grid. Each
        // block of four neighbouring flags chooses one of 15 prefabs. When all four flags are
        // false, nothing is created and tilesLayer[i, j] keeps its previous value.
        for (int i = 0; i < GlobalData.COLUMNS - 1; i++)
        {
            for (int j = 0; j < GlobalData.ROWS - 1; j++)
            {
                // Example: topLeft, bottomLeft and bottomRight true with topRight false match the
                // first branch and use prefab 4. The other three-corner cases use 5, 6 and 7.
                bool topLeft = LevelData.dataTilesLayer[i, j];
                bool topRight = LevelData.dataTilesLayer[i + 1, j];
                bool bottomLeft = LevelData.dataTilesLayer[i, j + 1];
                bool bottomRight = LevelData.dataTilesLayer[i + 1, j + 1];

                if (topLeft == true && topRight == false && bottomLeft == true && bottomRight == true)
                {
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [4], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    // The tile is centred on the block, half a cell (32) past cell (i, j), with
                    // its depth taken from GlobalData.calcZ for that cell.
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == false && topRight == true && bottomLeft == true && bottomRight == true)
                {
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [5], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == true && topRight == true && bottomLeft == false && bottomRight == true)
                {
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [6], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == true && topRight == true && bottomLeft == true && bottomRight == false)
                {
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [7], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == false && topRight == false && bottomLeft == true && bottomRight == false)
                {
                    // Single-corner cases use prefabs 0 to 3: bottomLeft alone gives 2,
                    // bottomRight 1, topRight 0 and topLeft 3.
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [2], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == false && topRight == false && bottomLeft == false && bottomRight == true)
                {
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [1], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == false && topRight == true && bottomLeft == false && bottomRight == false)
                {
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [0], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == true && topRight == false && bottomLeft == false && bottomRight == false)
                {
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [3], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == true && topRight == false && bottomLeft == true && bottomRight == false)
                {
                    // Two-corner cases: left pair gives 8, bottom pair 9, right pair 10, top pair
                    // 11, and the diagonals give 12 (topLeft with bottomRight) and 13 (topRight
                    // with bottomLeft).
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [8], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == false && topRight == false && bottomLeft == true && bottomRight == true)
                {
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [9], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == false && topRight == true && bottomLeft == false && bottomRight == true)
                {
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [10], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == true && topRight == true && bottomLeft == false && bottomRight == false)
                {
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [11], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == false && topRight == true && bottomLeft == true && bottomRight == false)
                {
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [13], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == true && topRight == false && bottomLeft == false && bottomRight == true)
                {
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [12], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
                else if (topLeft == true && topRight == true && bottomLeft == true && bottomRight == true)
                {
                    // All four corners set gives prefab 14.
                    tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [14], transform.position, transform.rotation) as GameObject;
                    tilesLayer [i, j].name = "tile_" + i + "_" + j;
                    tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
                    tilesLayer [i, j].tag = "tile";
                }
            }
        }

        // The three passes run over the whole grid one after another, so pass 1 reaches every
        // block before pass 2 starts and pass 2 finishes before pass 3. They cover the same block
        // range as the tile loop above.
        for (int i = 0; i < GlobalData.COLUMNS-1; i++)
        {
            for (int j = 0; j < GlobalData.ROWS-1; j++)
            {
                DrawWalls(i, j, 1);
            }
        }

        for (int i = 0; i < GlobalData.COLUMNS-1; i++)
        {
            for (int j = 0; j < GlobalData.ROWS-1; j++)
            {
                // The DrawFireWalls pass sits between the two DrawWalls passes, receiving 2 as its
                // third argument.
                DrawFireWalls(i, j, 2);
            }
        }

        for (int i = 0; i < GlobalData.COLUMNS-1; i++)
        {
            for (int j = 0; j < GlobalData.ROWS-1; j++)
            {
                DrawWalls(i, j, 3);
            }
        }
    }
}
