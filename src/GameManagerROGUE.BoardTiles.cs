/*
 * Builds the visible board from LevelData's grid of booleans. InitTiles first calls
 * LevelData.InitBoard, then, in visualization mode 1, lays a floor sprite under each interior
 * cell. Next it turns every 2x2 window of the grid into one tile prefab, chosen by which of the
 * window's four cells are set. It ends with three full sweeps over the same windows: DrawWalls
 * with 1, DrawFireWalls with 2, then DrawWalls with 3. Results are stored in floorLayer and
 * tilesLayer.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class GameManagerROGUE : MonoBehaviour
{
	public void InitTiles()
	{
		// Called before any read of LevelData.dataTilesLayer below.
		LevelData.InitBoard();

		if (GlobalData.VISUALIZATION_MODE == 1) {
			bool pattern = false;

			// A bag drawn from without replacement. Indices 0 to 4 appear three times each and 5
			// once, so across 16 cells color 5 shows once and each other color three times before
			// the bag is refilled.
			List<int> indexColors = new List<int>() { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4};

			// Only interior cells get a floor sprite; column 0, column COLUMNS-1, row 0 and row
			// ROWS-1 are skipped.
			for (int i = 1; i < GlobalData.COLUMNS-1; ++i) {
				for (int j = 1; j < GlobalData.ROWS-1; ++j) {
					
					int rx = rand.Next(indexColors.Count);
					// With rx forced to 0, the bag is emptied from the front, so colors follow the
					// list order 0,1,2,3,4,5,0,1,... rand.Next is still called, so the random
					// sequence advances the same way in both cases.
					if (GlobalData.DUNGEON_MINIZONE == 5)
						rx = 0;
					floorLayer[i, j] = Instantiate(LevelData.floorColorPrefabs[indexColors[rx]], transform.position, transform.rotation) as GameObject; 
					floorLayer[i, j].name = "floor_" + i + "_" + j;
					// Floor cell (i,j) sits at (i*64, j*64) with z 100; for example, (3,2) goes to
					// (192,128).
					floorLayer[i, j].transform.position = new Vector3(i * 64, j*64, 100);
					// pattern flips after every cell, so neighbours along a column alternate
					// between the prefab's own color and a half-gray tint.
					if (pattern) {
						floorLayer[i, j].GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);					
					}
				
					pattern = !pattern;
					floorLayer[i, j].tag = "floor";

					indexColors.RemoveAt(rx);
					if (indexColors.Count == 0)
						indexColors = new List<int>() { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4};
				}
				// An extra flip at the end of each column. When a column has an even count of
				// interior rows, this makes the next column start on the opposite tint, which
				// gives a checkerboard.
				pattern = !pattern;
			}
		}

		// Bounds stop one short of COLUMNS and ROWS because each step also reads index i+1 and
		// j+1.
		for (int i = 0; i < GlobalData.COLUMNS-1; ++i) {
			for (int j = 0; j < GlobalData.ROWS-1; ++j) {
				// The four booleans are the window (i,j), (i+1,j), (i,j+1), (i+1,j+1). Each of the
				// fifteen combinations with at least one cell set maps to its own prefab index;
				// for example, only (i,j) set picks levelPrefabs[3].
				bool eq = LevelData.dataTilesLayer[i, j];
				bool ed = LevelData.dataTilesLayer[i+1, j];
				bool wq = LevelData.dataTilesLayer[i, j+1];
				bool wd = LevelData.dataTilesLayer[i+1, j+1];

				// When none of the four cells is set, no branch matches and tilesLayer[i,j] is not
				// assigned.
				if (eq && !ed && wq && wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[4], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					// The +32 offset centres the tile on the corner shared by the four cells it
					// reads. For example, window (3,2) goes to (224,160). Depth comes from
					// GlobalData.calcZ(i,j).
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (!eq && ed && wq && wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[5], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (eq && ed && !wq && wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[6], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (eq && ed && wq && !wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[7], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (!eq && !ed && wq && !wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[2], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (!eq && !ed && !wq && wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[1], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (!eq && ed && !wq && !wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[0], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (eq && !ed && !wq && !wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[3], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (eq && !ed && wq && !wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[8], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (!eq && !ed && wq && wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[9], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (!eq && ed && !wq && wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[10], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
					tilesLayer[i, j].tag = "tile";
				}
				else if (eq && ed && !wq && !wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[11], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (!eq && ed && wq && !wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[13], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (eq && !ed && !wq && wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[12], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
				else if (eq && ed && wq && wd) {
					tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[14], transform.position, transform.rotation) as GameObject;
					tilesLayer[i, j].name = "tile_" + i + "_" + j;
					tilesLayer[i, j].transform.position = new Vector3(i * 64+32, j * 64+32, GlobalData.calcZ(i, j));
					tilesLayer[i, j].tag = "tile";
				}
			}
		}

		// Three separate sweeps rather than one: every window gets DrawWalls with 1 before any
		// window gets DrawFireWalls with 2, and all of those run before DrawWalls with 3.
		for (int i = 0; i < GlobalData.COLUMNS-1; ++i) {
			for (int j = 0; j < GlobalData.ROWS-1; ++j) {
				DrawWalls(i, j, 1);
			}
		}

		for (int i = 0; i < GlobalData.COLUMNS-1; ++i) {
			for (int j = 0; j < GlobalData.ROWS-1; ++j) {
				DrawFireWalls(i, j, 2);
			}
		}

		for (int i = 0; i < GlobalData.COLUMNS-1; ++i) {
			for (int j = 0; j < GlobalData.ROWS-1; ++j) {
				DrawWalls(i, j, 3);
			}
		}
	}
}
