/*
 * Turns the mouse position into a snapped grid cursor and board coordinates, and lifts the dark
 * layer from the 3x3 block of tiles around the player. The input coroutines hold cantClick or
 * cantHitKey true until the watched button is released, so other input code can ignore a press
 * that is still held. detectLocation writes GlobalData.boardX/boardY and compares a one-number
 * tile index with the one from its previous call. When the tile changes, it clears "path" objects,
 * refreshes the UI and traces a new path; when the tile is the same, it sets secondTap.
 * testQuadDark reads the player position, removes dark tiles, updates the pathfinding world for
 * cells that can be walked, and heals once for each tile it reveals.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public partial class GameManagerROGUE : MonoBehaviour
{
    #region public vars
    public static GameManagerROGUE Instance { get; private set; }
    public tk2dCamera TCAM;
    public GameObject cursor;
    /// <summary>
    /// Set true when detectLocation sees the same tile index as on its previous call, and reset to
    /// false when the index changes.
    /// </summary>
    private bool secondTap;
    /// <summary>
    /// While true, detectLocation does not call TracePath on a tile change.
    /// </summary>
    private bool moveToFight;
    //New Rogue
    private bool cantHitKey;
    /// <summary>
    /// Built in WaitForCamera from GlobalData.BasePosX/BasePosY with z fixed at -500.
    /// </summary>
    private Vector3 newCamPosition;
    private Transform camera;
    /// <summary>
    /// When true, the next testQuadDark subtracts one round of fire damage and then clears this
    /// flag, so the damage applies only once.
    /// </summary>
    private bool firstFireDamages;
    /// <summary>
    /// Cursor world position snapped to a multiple of 64, the tile size used throughout this class.
    /// </summary>
    private float posX;
    private float posY;
    /// <summary>
    /// Tile index from the previous detectLocation call, boardX + boardY * COLUMNS.
    /// </summary>
    private int oldPos;
    private int actualPos;
    //End
    //New Rogue
    public GameObject[,] darksLayer = new GameObject[36, 32];
    /// <summary>
    /// testQuadDark sets this true as its last step, so the healing sound plays only if it was
    /// already true when that call began.
    /// </summary>
    private bool nothurt;
    private float smoothMove;
    /// <summary>
    /// Read right after each testValues2 call: element 0 is compared with "MOB", "WALL" and "ITEM",
    /// and values2[1] is checked against the item ranges.
    /// </summary>
    private string[] indexValues2;
    private int[] values2 = new int[8];
    /// <summary>
    /// Screen-space limits in pixels: detectLocation acts only when mouse x &lt; dontGo and dontGo3
    /// &lt; mouse y &lt; dontGo2.
    /// </summary>
    private int dontGo;
    private int dontGo2;
    private int dontGo3;
    //pathfinding
    private World world = new World(36, 32, 1);
    /// <summary>
    /// Static, so any script can see that a mouse button is still held down from an earlier press.
    /// </summary>
    public static bool cantClick;
    /// <summary>
    /// While true, detectLocation does not trace a path to the hovered tile.
    /// </summary>
    public static bool cantRun;
    #endregion public vars

    #region events

    /// <summary>
    /// Holds cantClick true until a frame where Fire2 reports release. The loop yields before its
    /// first check, and GetButtonUp is true only in the release frame. If the button was already up
    /// when this starts, it therefore waits for the next full press and release.
    /// </summary>
    IEnumerator WaitForButtonUpRight()
    {
        cantClick = true;
        do
        {
            yield return null;

        } while (!Input.GetButtonUp("Fire2"));
        cantClick = false;

    }

    /// <summary>
    /// Same wait as WaitForButtonUpRight, but for Fire1.
    /// </summary>
    IEnumerator WaitForButtonUp()
    {
        cantClick = true;
        do
        {
            yield return null;

        } while (!Input.GetButtonUp("Fire1"));
        cantClick = false;

    }

    //New Rogue
    IEnumerator WaitForKeyUp(string hitkey)
    {
        // Holds cantHitKey true until the named input button is released. Both key coroutines
        // share this one flag, so a second wait that ends first clears it for the other.
        cantHitKey = true;
        do
        {
            yield return null;

        } while (!Input.GetButtonUp(hitkey));
        cantHitKey = false;

    }

    IEnumerator WaitForKeyUp2(string hitkey)
    {
        // Has the same body as WaitForKeyUp and sets the same flag.
        cantHitKey = true;
        do
        {
            yield return null;

        } while (!Input.GetButtonUp(hitkey));
        cantHitKey = false;

    }

    IEnumerator WaitForCamera()
    {
        // Waits one frame, then moves the camera with the smoothMove value.
        yield return 0;
        newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
        MoveToPosition(newCamPosition, smoothMove);
    }

    #endregion events

    #region functions

    void detectLocation()
    {
        // Uses non-short-circuit &, so all three bound checks run; outside the bounds nothing
        // changes, including oldPos and secondTap.
        if (Input.mousePosition.x < dontGo & Input.mousePosition.y < dontGo2 & Input.mousePosition.y > dontGo3)
        {
            // Converts the mouse pixel into a world point through the tk2d camera, at depth 1.
            Vector3 DetectPosition = TCAM.camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));

            // Snaps to the nearest tile corner: world x 150 gives 150/64 = 2.34, which rounds to
            // 2, so posX is 128.
            posX = Mathf.RoundToInt(DetectPosition.x / 64) * 64;
            posY = Mathf.RoundToInt(DetectPosition.y / 64) * 64;

            // Recovers the tile column and row from the snapped values, so 128 gives boardX 2.
            GlobalData.boardX = Mathf.RoundToInt(posX / 64);
            GlobalData.boardY = Mathf.RoundToInt(posY / 64);

            // Clamped copies that are used only to index dataFullLayer; they keep the raw tile,
            // including border tiles, inside the array.
            int ColumnsMin = Mathf.Clamp(GlobalData.boardX, 0, GlobalData.COLUMNS - 1);
            int RowsMin = Mathf.Clamp(GlobalData.boardY, 0, GlobalData.ROWS - 1);

            // The stored board position excludes the outer ring: a raw column of 0 becomes 1 and a
            // raw column of COLUMNS-1 becomes COLUMNS-2, while the cursor still sits at the raw
            // snapped tile.
            GlobalData.boardX = Mathf.Clamp(GlobalData.boardX, 1, GlobalData.COLUMNS - 2);
            GlobalData.boardY = Mathf.Clamp(GlobalData.boardY, 1, GlobalData.ROWS - 2);

            // The cursor is shown and moved only over tiles not set in dataFullLayer; otherwise it
            // stays where it was and is not hidden.
            if (!LevelData.dataFullLayer[ColumnsMin, RowsMin])
            {
                cursor.SetActive(true);
                cursor.transform.position = new Vector3(posX, posY, 0);
            }

            // Tiles are compared by one index built from column and row, so each tile has its
            // own value.
            actualPos = (GlobalData.boardX + GlobalData.boardY * GlobalData.COLUMNS);

            // A new tile drops the old path markers and clears the second-tap state before the UI
            // refresh and the new trace.
            if (actualPos != oldPos)
            {
                DestroyTagObjects("path");
                secondTap = false;

                UIManagerROGUE.Instance.refreshInfo();
                if (!cantRun & !moveToFight)
                {
                    TracePath();
                }

            }
            else
            {
                // Reaching this needs two calls that resolve to the same clamped tile with no
                // change in between.
                secondTap = true;

            }
            // Stored after both branches, so the next call compares against this tile.
            oldPos = (GlobalData.boardX + GlobalData.boardY * GlobalData.COLUMNS);
        }
    }

    /// <summary>
    /// Checks the player tile and its eight neighbours at player ±1 with no bounds test, so the
    /// player must not stand on the outer ring of the 36 by 32 arrays. Each cell that is still dark
    /// follows the same steps: destroy the object, spawn a "shatter" effect, clear the flag, update
    /// the world and heal.
    /// </summary>
    void testQuadDark()
    {
        // Running total of healing applied by this call; it only decides whether the healing sound
        // plays.
        int i = 0;
        int actualX = GlobalData.PlayerPosX;
        int actualY = GlobalData.PlayerPosY;
        int sx = actualX - 1;
        int dx = actualX + 1;
        int ay = actualY - 1;
        int by = actualY + 1;

        bool sound = false;

        if (firstFireDamages)
        {
            // Subtracts the fire damage for the current minizone; row index is DUNGEON_MINIZONE -
            // 1, so minizones are numbered from 1.
            GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFE - LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 0];
            if (GlobalData.PLAYER_LIFE <= 0)
            {
                // Only marks the kill type here; this method neither ends the game nor stops at
                // zero life.
                GlobalData.KillType = 4;
            }
            firstFireDamages = false;
        }

        // Player's own tile. Its effect is placed at (x*64, y*64, -4), in front of the board at z
        // 0.
        if (LevelData.dataDarksLayer[actualX, actualY])
        {
            sound = true;
            DestroyImmediate(darksLayer[actualX, actualY]);
            GameObject shatter2 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
            shatter2.transform.position = new Vector3(actualX * 64, actualY * 64, -4);
            shatter2.tag = "shatter";

            LevelData.dataDarksLayer[actualX, actualY] = false;
            // Must run before the test below, because that test reads indexValues2 and values2
            // that this call fills.
            testValues2(actualX, actualY);
            // Passes only if the cell has no tile-layer entry, holds neither a MOB nor a WALL, and
            // is not an ITEM with values2[1] in 0–5, 8–15 or 27–33. An ITEM with value 6 passes,
            // while one with value 12 does not.
            if (!LevelData.dataTilesLayer[actualX, actualY] & (indexValues2[0] != "MOB") & (indexValues2[0] != "WALL") & !((indexValues2[0] == "ITEM") & ((values2[1] >= 0) & (values2[1] <= 5))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 8) & (values2[1] <= 15))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 27) & (values2[1] <= 33))))
            {
                world.MarkPosition(new Point3D(actualX, actualY, 0), false);
            }


            // Heals only while below maximum, clamped between -DamageTiles and PLAYER_LIFEMAX.
            // With life 8, maximum 10 and heal 3, life becomes 10, and later tiles in this call
            // skip healing.
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) // heal
            {
                i = i + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(actualX, actualY);
            }
        }

        // Left neighbour, at column actualX-1 on the player's row.
        if (LevelData.dataDarksLayer[sx, actualY])
        {
            sound = true;
            DestroyImmediate(darksLayer[sx, actualY]);
            GameObject shatter2 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
            shatter2.transform.position = new Vector3(sx * 64, actualY * 64, -4);
            shatter2.tag = "shatter";
            LevelData.dataDarksLayer[sx, actualY] = false;
            testValues2(sx, actualY);
            if (!LevelData.dataTilesLayer[sx, actualY] & (indexValues2[0] != "MOB") & (indexValues2[0] != "WALL") & !((indexValues2[0] == "ITEM") & ((values2[1] >= 0) & (values2[1] <= 5))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 8) & (values2[1] <= 15))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 27) & (values2[1] <= 33))))
            {
                world.MarkPosition(new Point3D(sx, actualY, 0), false);
            }


            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) // heal
            {
                i = i + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(sx, actualY);
            }

        }

        // Right neighbour, at column actualX+1.
        if (LevelData.dataDarksLayer[dx, actualY])
        {
            sound = true;
            DestroyImmediate(darksLayer[dx, actualY]);
            GameObject shatter2 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
            shatter2.transform.position = new Vector3(dx * 64, actualY * 64, -4);
            shatter2.tag = "shatter";
            LevelData.dataDarksLayer[dx, actualY] = false;
            testValues2(dx, actualY);
            if (!LevelData.dataTilesLayer[dx, actualY] & (indexValues2[0] != "MOB") & (indexValues2[0] != "WALL") & !((indexValues2[0] == "ITEM") & ((values2[1] >= 0) & (values2[1] <= 5))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 8) & (values2[1] <= 15))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 27) & (values2[1] <= 33))))
            {
                world.MarkPosition(new Point3D(dx, actualY, 0), false);
            }


            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) // heal
            {
                i = i + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(dx, actualY);
            }

        }

        // Diagonal at column actualX-1, row actualY-1.
        if (LevelData.dataDarksLayer[sx, ay])
        {
            sound = true;
            DestroyImmediate(darksLayer[sx, ay]);
            GameObject shatter2 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
            shatter2.transform.position = new Vector3(sx * 64, ay * 64, -4);
            shatter2.tag = "shatter";
            LevelData.dataDarksLayer[sx, ay] = false;
            testValues2(sx, ay);
            if (!LevelData.dataTilesLayer[sx, ay] & (indexValues2[0] != "MOB") & (indexValues2[0] != "WALL") & !((indexValues2[0] == "ITEM") & ((values2[1] >= 0) & (values2[1] <= 5))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 8) & (values2[1] <= 15))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 27) & (values2[1] <= 33))))
            {
                world.MarkPosition(new Point3D(sx, ay, 0), false);
            }


            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) // heal
            {
                i = i + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(sx, ay);
            }

        }

        // Tile directly at row actualY-1 in the player's column.
        if (LevelData.dataDarksLayer[actualX, ay])
        {
            sound = true;
            DestroyImmediate(darksLayer[actualX, ay]);
            GameObject shatter2 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
            shatter2.transform.position = new Vector3(actualX * 64, ay * 64, -4);
            shatter2.tag = "shatter";
            LevelData.dataDarksLayer[actualX, ay] = false;
            testValues2(actualX, ay);
            if (!LevelData.dataTilesLayer[actualX, ay] & (indexValues2[0] != "MOB") & (indexValues2[0] != "WALL") & !((indexValues2[0] == "ITEM") & ((values2[1] >= 0) & (values2[1] <= 5))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 8) & (values2[1] <= 15))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 27) & (values2[1] <= 33))))
            {
                world.MarkPosition(new Point3D(actualX, ay, 0), false);
            }


            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) // heal
            {
                i = i + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(actualX, ay);
            }

        }

        // Diagonal at column actualX+1, row actualY-1.
        if (LevelData.dataDarksLayer[dx, ay])
        {
            sound = true;
            DestroyImmediate(darksLayer[dx, ay]);
            GameObject shatter2 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
            shatter2.transform.position = new Vector3(dx * 64, ay * 64, -4);
            shatter2.tag = "shatter";
            LevelData.dataDarksLayer[dx, ay] = false;
            testValues2(dx, ay);
            if (!LevelData.dataTilesLayer[dx, ay] & (indexValues2[0] != "MOB") & (indexValues2[0] != "WALL") & !((indexValues2[0] == "ITEM") & ((values2[1] >= 0) & (values2[1] <= 5))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 8) & (values2[1] <= 15))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 27) & (values2[1] <= 33))))
            {
                world.MarkPosition(new Point3D(dx, ay, 0), false);
            }


            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) // heal
            {
                i = i + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(dx, ay);
            }

        }

        // Row actualY+1 begins here, at column actualX-1. The same walkability test and heal apply
        // as above.
        if (LevelData.dataDarksLayer[sx, by])
        {
            sound = true;
            DestroyImmediate(darksLayer[sx, by]);
            GameObject shatter2 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
            shatter2.transform.position = new Vector3(sx * 64, by * 64, -4);
            shatter2.tag = "shatter";
            LevelData.dataDarksLayer[sx, by] = false;
            testValues2(sx, by);
            if (!LevelData.dataTilesLayer[sx, by] & (indexValues2[0] != "MOB") & (indexValues2[0] != "WALL") & !((indexValues2[0] == "ITEM") & ((values2[1] >= 0) & (values2[1] <= 5))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 8) & (values2[1] <= 15))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 27) & (values2[1] <= 33))))
            {
                world.MarkPosition(new Point3D(sx, by, 0), false);
            }


            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) // heal
            {
                i = i + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(sx, by);
            }

        }

        // Tile at row actualY+1 in the player's column.
        if (LevelData.dataDarksLayer[actualX, by])
        {
            sound = true;
            DestroyImmediate(darksLayer[actualX, by]);
            GameObject shatter2 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
            shatter2.transform.position = new Vector3(actualX * 64, by * 64, -4);
            shatter2.tag = "shatter";
            LevelData.dataDarksLayer[actualX, by] = false;
            testValues2(actualX, by);
            if (!LevelData.dataTilesLayer[actualX, by] & (indexValues2[0] != "MOB") & (indexValues2[0] != "WALL") & !((indexValues2[0] == "ITEM") & ((values2[1] >= 0) & (values2[1] <= 5))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 8) & (values2[1] <= 15))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 27) & (values2[1] <= 33))))
            {
                world.MarkPosition(new Point3D(actualX, by, 0), false);
            }


            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) // heal
            {
                i = i + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(actualX, by);
            }

        }

        // Last of the nine cells, at column actualX+1, row actualY+1.
        if (LevelData.dataDarksLayer[dx, by])
        {
            sound = true;
            DestroyImmediate(darksLayer[dx, by]);
            GameObject shatter2 = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
            shatter2.transform.position = new Vector3(dx * 64, by * 64, -4);
            shatter2.tag = "shatter";
            LevelData.dataDarksLayer[dx, by] = false;
            testValues2(dx, by);
            if (!LevelData.dataTilesLayer[dx, by] & (indexValues2[0] != "MOB") & (indexValues2[0] != "WALL") & !((indexValues2[0] == "ITEM") & ((values2[1] >= 0) & (values2[1] <= 5))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 8) & (values2[1] <= 15))) & !((indexValues2[0] == "ITEM") & ((values2[1] >= 27) & (values2[1] <= 33))))
            {
                world.MarkPosition(new Point3D(dx, by, 0), false);
            }


            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) // heal
            {
                i = i + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(dx, by);
            }

        }

        // Needs at least one heal this call and nothurt already true. If HealTiles is 0 for the
        // minizone, i stays 0 and no sound plays.
        if (i != 0 && nothurt)
        {
            AudioController.Play("HealingTile");
        }
        // Plays once per call, however many of the nine tiles were revealed.
        if (sound)
        {
            AudioController.Play("DiscoverDark");
        }
        nothurt = true;
    }

    #endregion functions
}
