/*
 * Places wall sprites on a grid of 64-unit tiles. Each sprite is chosen by comparing a 2x2 block
 * of LevelData.dataSpecialTilesLayer against one wall value. The four yes/no matches form a corner
 * pattern, and the pattern selects one of 15 consecutive prefabs in LevelData.levelPrefabs. Both
 * methods share the same setup of base index and pixel shift and the same pattern table.
 * DrawQuadWalls handles four neighbouring cells, keeps each new object in fireLayer and tags it
 * "tile". DrawWalls handles one cell, keeps no reference and tags the object "wall".
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GameManagerROGUE : MonoBehaviour 
{
    /// <summary>
    /// Runs the 2x2 corner lookup for each of four cells, from (valueX-1, valueY-1) to (valueX,
    /// valueY). Each chosen prefab is instantiated, stored in fireLayer at that cell, named and
    /// moved to the cell's centre. A cell whose block has no matching corner gets no new object,
    /// and its fireLayer entry is left as it was.
    /// </summary>
    private void DrawQuadWalls(int valueX, int valueY, int valueWall)
    {
        // Base index into LevelData.levelPrefabs for the current wall value. A pattern adds 0 to
        // 14 to it, so each wall value owns a run of 15 prefabs.
        int offsetTile;
        // correctX and correctY are extra world units added to the cell-centre position, so
        // different wall values sit slightly offset from each other.
        int correctX;
        int correctY;
        // s1 to s4 record whether the four corners of the sampled 2x2 block hold valueWall: s1 is
        // (n,m), s2 is (n+1,m), s3 is (n,m+1) and s4 is (n+1,m+1).
        bool s1;
        bool s2;
        bool s3;
        bool s4;

        // These defaults are what any valueWall other than 2 or 3 ends up with: base 15 and no
        // shift. Value 1 and unknown values therefore draw the same prefabs. The initial true
        // flags never reach a test, because every flag is rewritten before the pattern chain.
        offsetTile = 15;
        correctX = 0;
        correctY = 0;
        s1 = true;
        s2 = true;
        s3 = true;
        s4 = true;

        // The three checks are independent ifs, but at most one can match a given value, so their
        // order does not matter.
        if (valueWall == 1)
        {
            offsetTile = 15;
        }
        if (valueWall == 2)
        {
            // Wall value 2 uses prefabs 30 to 44 and is shifted +2 on x and -2 on y.
            offsetTile = 30;
            correctX = 2;
            correctY = -2;
        }
        if (valueWall == 3)
        {
            // Wall value 3 uses prefabs 45 to 59 and is shifted +4 on x and -4 on y. It also gets
            // a fixed depth later on.
            offsetTile = 45;
            correctX = 4;
            correctY = -4;
        }

        // n takes only valueX-1 and valueX, and m only valueY-1 and valueY, so exactly four cells
        // are drawn. For valueX=5 and valueY=7 these are (4,6), (5,6), (4,7) and (5,7). The reads
        // reach indices valueX-1 to valueX+1 and valueY-1 to valueY+1, so both arguments must be
        // at least 1, and the +1 index must stay inside dataSpecialTilesLayer, or an
        // IndexOutOfRangeException is thrown.
        for (int n = valueX - 1; n < valueX + 1; n++)
        {
            for (int m = valueY - 1; m < valueY + 1; m++)
            {
                // The corner at the cell itself. Each flag is true only for an exact match with
                // valueWall, so a neighbouring wall of another value counts as empty.
                if (LevelData.dataSpecialTilesLayer[n, m] == valueWall)
                {
                    s1 = true;
                }
                else
                {
                    s1 = false;
                }
                // The corner one column to the right, at n+1.
                if (LevelData.dataSpecialTilesLayer[n + 1, m] == valueWall)
                {
                    s2 = true;
                }
                else
                {
                    s2 = false;
                }

                // The corner one row up, at m+1, which lies at a higher world y because y grows as
                // m*64.
                if (LevelData.dataSpecialTilesLayer[n, m + 1] == valueWall)
                {
                    s3 = true;
                }
                else
                {
                    s3 = false;
                }

                // The diagonal corner (n+1, m+1), completing the 2x2 block.
                if (LevelData.dataSpecialTilesLayer[n + 1, m + 1] == valueWall)
                {
                    s4 = true;
                }
                else
                {
                    s4 = false;
                }


                // The else-if chain below covers 15 of the 16 possible corner patterns. When no
                // corner matches, no branch runs and nothing is created for this cell. Here all
                // corners except s2 match, which selects offsetTile+4.
                if (s1 && !s2 && s3 && s4)
                {
                    // The object is created at this manager's position and rotation. The position
                    // is replaced a few lines later, but the rotation is kept.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 4], transform.position, transform.rotation) as GameObject;
                    // The name encodes wall value and cell, for example "wall2_4_6" for value 2 at
                    // (4,6).
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    // Wall value 3 always gets depth 99. Other values take their depth from
                    // GlobalData.calcZ1 for the same cell.
                    if (valueWall == 3)
                    {
                        // Cell centre plus shift. For value 3 at (4,6): x = 4*64+32+4 = 292, y =
                        // 6*64+32-4 = 412, z = 99.
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        // For value 2 at (4,6) this gives x = 290 and y = 414, with z from
                        // calcZ1(4,6).
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    // The tag "tile" is what separates objects from this method from the "wall"
                    // objects made by DrawWalls.
                    fireLayer[n, m].tag = "tile";
                }
                else if (!s1 && s2 && s3 && s4)
                {
                    // All corners except s1 match, which selects offsetTile+5. For value 1 that is
                    // prefab 20.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 5], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (s1 && s2 && !s3 && s4)
                {
                    // All corners except s3 match, which selects offsetTile+6.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 6], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (s1 && s2 && s3 && !s4)
                {
                    // All corners except s4 match, which selects offsetTile+7. Together with the
                    // two branches above and the first one, these are the four three-corner cases,
                    // using +4 to +7.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 7], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (!s1 && !s2 && s3 && !s4)
                {
                    // Only s3, the (n,m+1) corner, matches, which selects offsetTile+2.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 2], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (!s1 && !s2 && !s3 && s4)
                {
                    // Only s4, the diagonal (n+1,m+1) corner, matches, which selects offsetTile+1.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 1], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (!s1 && s2 && !s3 && !s4)
                {
                    // Only s2, the (n+1,m) corner, matches. This uses offsetTile itself, with
                    // nothing added: prefab 15, 30 or 45 depending on the wall value.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (s1 && !s2 && !s3 && !s4)
                {
                    // Only s1, the cell's own corner, matches, which selects offsetTile+3. The
                    // four single-corner cases therefore use +0 to +3.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 3], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (s1 && !s2 && s3 && !s4)
                {
                    // The left column (s1 and s3) matches, which selects offsetTile+8.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 8], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (!s1 && !s2 && s3 && s4)
                {
                    // The upper row (s3 and s4) matches, which selects offsetTile+9.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 9], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (!s1 && s2 && !s3 && s4)
                {
                    // The right column (s2 and s4) matches, which selects offsetTile+10.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 10], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (s1 && s2 && !s3 && !s4)
                {
                    // The lower row (s1 and s2) matches, which selects offsetTile+11. The four
                    // straight two-corner cases use +8 to +11.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 11], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (!s1 && s2 && s3 && !s4)
                {
                    // The anti-diagonal pair s2 and s3 matches, which selects offsetTile+13. The
                    // index follows the pattern, not the branch order, so this comes before +12 in
                    // the chain.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 13], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (s1 && !s2 && !s3 && s4)
                {
                    // The diagonal pair s1 and s4 matches, which selects offsetTile+12.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 12], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
                else if (s1 && s2 && s3 && s4)
                {
                    // All four corners match, which selects offsetTile+14, the last prefab in the
                    // wall value's run of 15. For value 3 that is prefab 59.
                    fireLayer[n, m] = Instantiate(LevelData.levelPrefabs[offsetTile + 14], transform.position, transform.rotation) as GameObject;
                    fireLayer[n, m].name = "wall" + valueWall + "_" + n + "_" + m;
                    if (valueWall == 3)
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, 99f);
                    }
                    else
                    {
                        fireLayer[n, m].transform.position = new Vector3((n * 64) + 32 + correctX, (m * 64) + 32 + correctY, GlobalData.calcZ1(n, m));
                    }
                    fireLayer[n, m].tag = "tile";
                }
            }
        }
    }

    /// <summary>
    /// Does the same 2x2 corner lookup as DrawQuadWalls, but for the single cell (x,y). The object
    /// it creates is tagged "wall" and is not stored anywhere, so it can only be found again by its
    /// name or tag. The reads reach x+1 and y+1, so x and y must be at least 0 and x+1 and y+1 must
    /// stay inside dataSpecialTilesLayer.
    /// </summary>
    private void DrawWalls(int x, int y, int valueWall)
    {
        // offsetTile, correctX, correctY and s1 to s4 have the same meaning as in DrawQuadWalls,
        // with x and y in place of n and m.
        int offsetTile;
        int correctX;
        int correctY;
        bool s1;
        bool s2;
        bool s3;
        bool s4;

        // As in DrawQuadWalls, wall values other than 2 and 3 fall back to base 15 with no shift,
        // and the initial flag values are always overwritten before use.
        offsetTile = 15;
        correctX = 0;
        correctY = 0;
        s1 = true;
        s2 = true;
        s3 = true;
        s4 = true;

        if (valueWall == 1)
        {
            offsetTile = 15;
        }
        if (valueWall == 2)
        {
            // Value 2 uses prefabs 30 to 44 with a +2/-2 shift, matching DrawQuadWalls so both
            // methods draw the same wall the same way.
            offsetTile = 30;
            correctX = 2;
            correctY = -2;
        }
        if (valueWall == 3)
        {
            // Value 3 uses prefabs 45 to 59 with a +4/-4 shift and fixed depth 99.
            offsetTile = 45;
            correctX = 4;
            correctY = -4;
        }
        
        // s1 is the cell's own corner. Only an exact match with valueWall counts.
        if (LevelData.dataSpecialTilesLayer[x, y] == valueWall)
        {
            s1 = true;
        }
        else
        {
            s1 = false;
        }
        // s2 is the cell to the right, at x+1.
        if (LevelData.dataSpecialTilesLayer[x + 1, y] == valueWall)
        {
            s2 = true;
        }
        else
        {
            s2 = false;
        }

        // s3 is the cell above, at y+1.
        if (LevelData.dataSpecialTilesLayer[x, y + 1] == valueWall)
        {
            s3 = true;
        }
        else
        {
            s3 = false;
        }

        // s4 is the diagonal cell (x+1, y+1).
        if (LevelData.dataSpecialTilesLayer[x + 1, y + 1] == valueWall)
        {
            s4 = true;
        }
        else
        {
            s4 = false;
        }


        // The pattern table is identical to DrawQuadWalls. Only the all-empty block creates
        // nothing. This branch, with all corners except s2 matching, uses offsetTile+4.
        if (s1 && !s2 && s3 && s4)
        {
            // Instantiated at this manager's position and rotation. The position is replaced below
            // and the rotation stays.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 4], transform.position, transform.rotation) as GameObject;
            // For example, value 2 at (5,7) is named "wall2_5_7".
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                // For value 3 at (5,7): x = 5*64+32+4 = 356, y = 7*64+32-4 = 476, and z is fixed
                // at 99.
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                // For value 2 at (5,7) this gives (354, 478), with depth from
                // GlobalData.calcZ1(5,7).
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            // The tag "wall" differs from the "tile" tag that DrawQuadWalls uses.
            NewObj.tag = "wall";
        }
        else if (!s1 && s2 && s3 && s4)
        {
            // All corners except s1 match, which selects offsetTile+5.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 5], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (s1 && s2 && !s3 && s4)
        {
            // All corners except s3 match, which selects offsetTile+6.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 6], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (s1 && s2 && s3 && !s4)
        {
            // All corners except s4 match, which selects offsetTile+7.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 7], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (!s1 && !s2 && s3 && !s4)
        {
            // Only s3 matches, which selects offsetTile+2.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 2], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (!s1 && !s2 && !s3 && s4)
        {
            // Only s4 matches, which selects offsetTile+1.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 1], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (!s1 && s2 && !s3 && !s4)
        {
            // Only s2 matches, which uses offsetTile with nothing added.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (s1 && !s2 && !s3 && !s4)
        {
            // Only s1 matches, which selects offsetTile+3.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 3], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (s1 && !s2 && s3 && !s4)
        {
            // The left column (s1 and s3) matches, which selects offsetTile+8.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 8], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (!s1 && !s2 && s3 && s4)
        {
            // The upper row (s3 and s4) matches, which selects offsetTile+9.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 9], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (!s1 && s2 && !s3 && s4)
        {
            // The right column (s2 and s4) matches, which selects offsetTile+10.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 10], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (s1 && s2 && !s3 && !s4)
        {
            // The lower row (s1 and s2) matches, which selects offsetTile+11.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 11], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (!s1 && s2 && s3 && !s4)
        {
            // The anti-diagonal pair s2 and s3 matches, which selects offsetTile+13.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 13], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (s1 && !s2 && !s3 && s4)
        {
            // The diagonal pair s1 and s4 matches, which selects offsetTile+12.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 12], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
        else if (s1 && s2 && s3 && s4)
        {
            // All four corners match, which selects offsetTile+14. For value 2 at base 30 this is
            // prefab 44.
            GameObject NewObj = Instantiate(LevelData.levelPrefabs[offsetTile + 14], transform.position, transform.rotation) as GameObject;
            NewObj.name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, 99f);
            }
            else
            {
                NewObj.transform.position = new Vector3((x * 64) + 32 + correctX, (y * 64) + 32 + correctY, GlobalData.calcZ1(x, y));
            }
            NewObj.tag = "wall";
        }
    }
}
