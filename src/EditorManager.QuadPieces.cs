/*
 * Rebuilds the editor's scene objects for the 2x2 block of grid slots (valueX-1..valueX,
 * valueY-1..valueY) after the level data around a cell changes. Each slot's prefab is picked from
 * the four data cells at its corners, (i,j), (i+1,j), (i,j+1) and (i+1,j+1), so one redraw reads a
 * 3x3 data neighbourhood. Ground pieces come from the boolean dataTilesLayer and use prefabs 0 to
 * 14. Walls come from the integer dataSpecialTilesLayer and use a 15-prefab block per wall type.
 * The erase methods find objects by the same generated names the draw methods give them, so a
 * redraw pairs an erase and a draw with the same arguments, erase first. Both kinds of piece are
 * stored in the shared tilesLayer array.
 */
using UnityEngine;
using DG.Tweening;

public partial class EditorManager : MonoBehaviour {

	/// <summary>
	/// Destroys the ground objects of the 2x2 slot block, found by the "tile_i_j" names
	/// DrawQuadTiles gives them. Example: valueX=4, valueY=7 targets tile_3_6, tile_3_7, tile_4_6
	/// and tile_4_7. tilesLayer is not touched, so its entries for these slots keep referring to
	/// the destroyed objects until a draw call assigns new ones.
	/// </summary>
	private void EraseQuadTiles (int valueX, int valueY) {
		// The upper bounds are exclusive, so each loop visits exactly two values, valueX-1 and
		// valueX (valueY-1 and valueY for j).
		for (int i = valueX - 1; i < valueX + 1; i++) {
			for (int j = valueY -1; j < valueY + 1; j++) {
				// GameObject.Find searches the whole scene by name and returns a single active
				// object, so if two objects share a name, only one of them is destroyed per call.
				GameObject aGameObject = GameObject.Find("tile_" + i + "_" + j);
				// DestroyImmediate removes the object at once, not at the end of the frame as
				// Destroy would, so a draw issued right after does not sit beside a still-present
				// old object with the same name.
				DestroyImmediate(aGameObject);
			}
		}
    }

    /// <summary>
    /// Places one ground piece per slot of the 2x2 block. It reads the four corner cells of each
    /// slot, matches the true/false pattern against fifteen fixed cases, then instantiates, names,
    /// positions and tags the matching prefab. Slots whose corners are all false get nothing. Old
    /// objects are not removed here, so EraseQuadTiles with the same arguments has to run first
    /// when redrawing.
    /// </summary>
    private void DrawQuadTiles (int valueX, int valueY) {
        // The corner reads below reach i+1 and j+1, so valueX-1 through valueX+1 and valueY-1
        // through valueY+1 must all be valid indices of dataTilesLayer, which means valueX and
        // valueY must be at least 1.
        for (int i = valueX - 1; i < valueX + 1; i++) {
            for (int j = valueY - 1; j < valueY + 1; j++) {
                // The suffix digits give the corner: 11 is (i,j), 21 is (i+1,j), 12 is (i,j+1) and
                // 22 is (i+1,j+1).
                bool tile11 = LevelData.dataTilesLayer[i, j];
                bool tile21 = LevelData.dataTilesLayer[i + 1, j];
                bool tile12 = LevelData.dataTilesLayer[i, j + 1];
                bool tile22 = LevelData.dataTilesLayer[i + 1, j + 1];

                // Every condition tests all four corners, so the cases are mutually exclusive and
                // their order does not matter. This branch handles three corners set with (i+1,j)
                // missing, which picks prefab 4.
                if (tile11 == true && tile21 == false && tile12 == true && tile22 == true) {
                    // The object is created at the manager's own position and rotation and then
                    // moved. Only the position is changed afterwards, so it keeps the manager's
                    // rotation.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[4], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    // Slot (i,j) is placed at i*64+32, j*64+32. Example: i=3, j=5 gives (224,
                    // 352), with depth from GlobalData.calcZ(3,5).
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == true && tile12 == true && tile22 == true) {
                    // Three corners set with (i,j) missing picks prefab 5.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[5], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == true && tile12 == false && tile22 == true) {
                    // Three corners set with (i,j+1) missing picks prefab 6.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[6], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == true && tile12 == true && tile22 == false) {
                    // Three corners set with (i+1,j+1) missing picks prefab 7. Prefabs 4 to 7
                    // cover the four "one corner missing" shapes.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[7], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == false && tile12 == true && tile22 == false) {
                    // From here through prefab 3, a single set corner picks prefabs 0 to 3: only
                    // (i,j+1) here gives 2.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[2], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == false && tile12 == false && tile22 == true) {
                    // Only (i+1,j+1) set picks prefab 1.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[1], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == true && tile12 == false && tile22 == false) {
                    // Only (i+1,j) set picks prefab 0.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[0], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == false && tile12 == false && tile22 == false) {
                    // Only (i,j) set picks prefab 3.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[3], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == false && tile12 == true && tile22 == false) {
                    // Two corners sharing column i, (i,j) and (i,j+1), pick prefab 8.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[8], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == false && tile12 == true && tile22 == true) {
                    // Two corners sharing row j+1 pick prefab 9.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[9], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == true && tile12 == false && tile22 == true) {
                    // Two corners sharing column i+1 pick prefab 10.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[10], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == true && tile12 == false && tile22 == false) {
                    // Two corners sharing row j pick prefab 11.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[11], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == true && tile12 == true && tile22 == false) {
                    // The diagonal pair (i+1,j) and (i,j+1) picks prefab 13. The other diagonal,
                    // below, picks 12, so the indices are not in branch order here.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[13], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == false && tile12 == false && tile22 == true) {
                    // The diagonal pair (i,j) and (i+1,j+1) picks prefab 12.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[12], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == true && tile12 == true && tile22 == true) {
                    // All four corners set picks prefab 14, the highest ground index, so
                    // levelPrefabs needs at least 15 entries for this method.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[14], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "tile_" + i + "_" + j;
                    tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
                    tilesLayer[i, j].tag = "tile";
                }

            }
        }
    }

    /// <summary>
    /// Works like DrawQuadTiles for one wall type. A corner counts as set only when its
    /// dataSpecialTilesLayer value equals valueWall, and the prefab comes from that type's block of
    /// 15 using the same pattern-to-offset mapping. Types 2 and 3 are also shifted in x and y, and
    /// type 3 gets a fixed depth. Old objects are not removed here, so EraseQuadWalls with the same
    /// arguments has to run first when redrawing.
    /// </summary>
    private void DrawQuadWalls ( int valueX, int valueY, int valueWall) {
        // These defaults also apply to any valueWall other than 1, 2 or 3. Such a value uses type
        // 1's prefab block with no offset, but still matches only cells equal to that value.
        int prefabIdx = 15;
        int diff = 0;
        int diff2 = 0;

        bool tile11 = false;
        bool tile21 = false;
        bool tile12 = false;
        bool tile22 = false;
        // Each wall type owns 15 consecutive prefabs: type 1 starts at 15, type 2 at 30 and type 3
        // at 45.
        if (valueWall == 1) {
            prefabIdx = 15;
        } else if (valueWall == 2) {
            // diff is added to x and diff2 to y, so type 2 pieces sit 2 units right of and 2 units
            // below the ground grid position in x/y terms.
            prefabIdx = 30;
            diff = 2;
            diff2 = -2;
        } else if (valueWall == 3) {
            // Type 3 is shifted by 4 in each axis, in the same directions as type 2.
            prefabIdx = 45;
            diff = 4;
            diff2 = -4;
        }
        // These are the same two-by-two slots as the ground methods, with the same bound rule:
        // valueX and valueY must be at least 1, and valueX+1 and valueY+1 must be valid indices of
        // dataSpecialTilesLayer.
        for (int i = valueX - 1; i < valueX + 1; i++) {
            for (int j = valueY - 1; j < valueY + 1; j++) {
                // The test is exact equality, so a cell holding a different wall type counts as
                // empty. Each type therefore gets its own shape even where types touch.
                if (LevelData.dataSpecialTilesLayer[i, j] == valueWall) {
                    tile11 = true;
                } else {
                    tile11 = false;
                }
                if (LevelData.dataSpecialTilesLayer[i + 1, j] == valueWall) {
                    tile21 = true;
                } else {
                    tile21 = false;
                }
                if (LevelData.dataSpecialTilesLayer[i, j + 1] == valueWall) {
                    tile12 = true;
                } else {
                    tile12 = false;
                }
                if (LevelData.dataSpecialTilesLayer[i + 1, j + 1] == valueWall) {
                    tile22 = true;
                } else {
                    tile22 = false;
                }

                // The pattern-to-offset mapping matches the ground method's prefab indices, added
                // to prefabIdx, and the branches are again mutually exclusive. Slots whose corners
                // are all unequal to valueWall get nothing.
                if (tile11 == true && tile21 == false && tile12 == true && tile22 == true) {
                    // Example: type 2 with (i+1,j) missing uses prefab 30+4 = 34.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 4], this.transform.position, this.transform.rotation) as GameObject;
                    // The name carries the wall type, so EraseQuadWalls for one type leaves other
                    // types' objects at the same slot alone.
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    // Type 3 always gets depth 99. The other types take their depth from
                    // GlobalData.calcZ1, which is a different function from the calcZ used for
                    // ground pieces.
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        // Example: type 2 at i=3, j=5 lands at (3*64+32+2, 5*64+32-2) = (226,
                        // 350), with depth calcZ1(3,5).
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    // Walls also get the "tile" tag, and this write replaces whatever reference
                    // tilesLayer[i,j] held, including a ground piece placed at the same slot.
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == true && tile12 == true && tile22 == true) {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 5], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == true && tile12 == false && tile22 == true) {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 6], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == true && tile12 == true && tile22 == false) {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 7], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == false && tile12 == true && tile22 == false) {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 2], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == false && tile12 == false && tile22 == true) {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 1], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == true && tile12 == false && tile22 == false) {
                    // Only (i+1,j) set uses offset 0, the first prefab of the type's block.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == false && tile12 == false && tile22 == false) {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 3], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == false && tile12 == true && tile22 == false) {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 8], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == false && tile12 == true && tile22 == true) {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 9], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == true && tile12 == false && tile22 == true) {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 10], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == true && tile12 == false && tile22 == false) {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 11], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == false && tile21 == true && tile12 == true && tile22 == false) {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 13], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == false && tile12 == false && tile22 == true) {
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 12], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                } else if (tile11 == true && tile21 == true && tile12 == true && tile22 == true) {
                    // All four set uses offset 14. For type 3 that is prefab 59, the highest index
                    // read in this file, so walls of type 3 need levelPrefabs to hold at least 60
                    // entries.
                    tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[prefabIdx + 14], this.transform.position, this.transform.rotation) as GameObject;
                    tilesLayer[i, j].name = "wall" + valueWall + "_" + i + "_" + j;
                    if (valueWall == 3) {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, 99f);
                    } else {
                        tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32 + diff, j * 64 + 32 + diff2, GlobalData.calcZ1(i, j));
                    }
                    tilesLayer[i, j].tag = "tile";
                }

            }
        }
    }
	
	/// <summary>
	/// Destroys the 2x2 slot block's objects for one wall type, found by the "wall" + type + "_i_j"
	/// names DrawQuadWalls gives them. Example: valueWall=2, valueX=4, valueY=7 targets wall2_3_6,
	/// wall2_3_7, wall2_4_6 and wall2_4_7. As with the ground version, tilesLayer entries are left
	/// as they are.
	/// </summary>
	private void EraseQuadWalls ( int valueX, int valueY, int valueWall) {
		for (int i = valueX - 1; i < valueX + 1; i++) {
			for (int j = valueY -1; j < valueY + 1; j++) {
				// Only the object whose name carries this valueWall is looked up, so ground pieces
				// and other wall types at the same slot stay.
				GameObject aGameObject = GameObject.Find("wall" + valueWall + "_" + i + "_" + j);
				DestroyImmediate(aGameObject);
			}
		}
	}
}
