/*
 * Moves the level's relocatable monsters and items onto free board cells: weaker monsters land
 * near the player and stronger ones farther out. Helpers for water tiles and for starting a
 * monster attack sit alongside. CalcRandom first calls TestAvailableTiles, which lifts flagged
 * objects into mobToPlace, mobLevels and dataToPlace and blanks their cells. It then lists
 * candidate cells in availableTilesX/Y, ordered by a spiral walk outward from the player that
 * TestDir drives through the shared fields xtest, ytest, dir and testLayer. CalcRandom then cuts
 * that nearest-first list into distance bands and writes each object into
 * LevelData.dataObjectsLayer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;

public partial class GameManagerCAMPAIGN : MonoBehaviour {

	/// <summary>
	/// Places every lifted object on a free cell. The candidate list is split into 3, 6 or 9
	/// consecutive bands by DUNGEON_SIZE, and each monster's level picks its band. Each loop pass
	/// places at most one monster and one item. Sizes other than 1, 2 or 3 place nothing, leaving
	/// the lifted objects off the board.
	/// </summary>
	void CalcRandom(){
		dataToPlace.Clear ();
		mobToPlace.Clear ();
		mobLevels.Clear ();
		// This call must follow the clears, because it appends the objects to relocate and
		// rebuilds availableTilesX/Y and compte.
		TestAvailableTiles ();
		List<int> tilesLeft = new List<int>();
		tilesLeft.Clear ();
		// Counted after TestAvailableTiles so it covers exactly the objects just lifted.
		int toPlaceCount = dataToPlace.Count + mobToPlace.Count;
		// Holds indices into availableTilesX/Y, nearest to the player first. RemoveAt keeps the
		// remaining order, so low positions always stay the nearest unused cells.
		for (int i = 0; i < compte; i++) {
			tilesLeft.Add (i);
		}
		int placed = 0;

		int tX = 0;
		int tY = 0;
		int n1 = 0;
		int n2 = 0;
		int n3 = 0;
		int n4 = 0;
		int n5 = 0;
		int n6 = 0;
		int n7 = 0;
		int n8 = 0;
		int n9 = 0;
		int rnd = 0;
		float partV = 0;
		int mobLevel = 0;
		int rndZone = 0;

		int dungeonSizeL = 0;
	
		int dungeonSize = GlobalData.DUNGEON_SIZE;

		switch (dungeonSize)
		{
		case 1:

			// Example with BOSSLEVEL 30: dungeonSizeL = 10 and dungeonSizeL2 = 20. Levels up to 10
			// go to zone 1, 11 to 20 to zone 2, and higher ones to zone 3.
			dungeonSizeL = (int)Mathf.RoundToInt (GlobalData.BOSSLEVEL / 3.0f);
			int dungeonSizeL2 = (int)Mathf.RoundToInt ((GlobalData.BOSSLEVEL / 3.0f) * 2.0f);

			// Stops when everything is placed or the candidate cells run out; in the second case
			// the leftover objects stay unplaced.
			while(placed != toPlaceCount){
				if (tilesLeft.Count == 0) {
					break;
				}
				// The bounds are recomputed each pass from the shrinking list. With 10 tiles left:
				// partV = ceil(10/3) = 4, so n1 = 4, n2 = 8, and n3 = 12, which is clamped to 9.
				// Every later bound is capped at Count - 1 and raised to at least 1.
				partV = Mathf.Ceil (tilesLeft.Count/3.0f);
				n1 = Mathf.RoundToInt (partV);
				n2 = n1 + n1;
				n2 = n2 >= tilesLeft.Count ? tilesLeft.Count - 1 : n2;
				n2 = n2 < 1 ? 1 : n2;
				n3 = n2 + n1;
				n3 = n3 >= tilesLeft.Count ? tilesLeft.Count - 1 : n3;
				n3 = n3 < 1 ? 1 : n3;
				// Integer Random.Range excludes its upper bound and rnd is treated as 1-based,
				// hence rnd - 1. With n1 = 4, rnd is 1 to 3, so the pick is one of list positions
				// 0 to 2. This pick is used directly for zone 1.
				rnd = UnityEngine.Random.Range (1, n1);
				tX = availableTilesX [tilesLeft [rnd - 1]];
				tY = availableTilesY [tilesLeft [rnd - 1]];
				// The monster list and mobLevels are consumed in step from index 0, so
				// mobLevels[0] is always the level of mobToPlace[0].
				if (mobToPlace.Count != 0) {
					mobLevel = mobLevels [0];
					if (mobLevel <= dungeonSizeL) {
						rndZone = 1;
					} else if (mobLevel > dungeonSizeL && mobLevel <= dungeonSizeL2) {
						rndZone = 2;
					} else if (mobLevel > dungeonSizeL2) {
						rndZone = 3;
					}
					bool ba = false;
					switch (rndZone) {
					case 1:
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						// Removing the chosen index keeps any later object from landing on the
						// same cell.
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 2:
						// With the 10-tile example, Range(4, 8) gives rnd 4 to 7, so the pick is
						// one of positions 3 to 6 in the middle band.
						rnd = UnityEngine.Random.Range (n1, n2);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 3:
						rnd = UnityEngine.Random.Range (n2, n3);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					}
					if (!ba) {
						rnd = UnityEngine.Random.Range (1, n3);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
					}
				}

				// Items ignore the bands and go anywhere among the first n3 - 1 positions, using
				// the bounds computed at the top of this pass.
				if (dataToPlace.Count != 0) {
					rnd = UnityEngine.Random.Range (1, n3);
					tX = availableTilesX [tilesLeft [rnd - 1]];
					tY = availableTilesY [tilesLeft [rnd - 1]];
					LevelData.dataObjectsLayer [tX, tY] = dataToPlace [0];
					dataToPlace.RemoveAt (0);
					tilesLeft.RemoveAt (rnd - 1);
					placed++;
				}


			} 
			break;
		case 2:
			// dungeonSizeL2 is declared in the case 1 section but, being in the same switch block,
			// it is in scope here and is reassigned before use. With BOSSLEVEL 30 the thresholds
			// come out as 4, 9, 17, 22 and 27.
			dungeonSizeL = (int)Mathf.CeilToInt (GlobalData.BOSSLEVEL / 6.0f) - 1;
			dungeonSizeL2 = (int)Mathf.CeilToInt ((GlobalData.BOSSLEVEL / 6.0f) * 2.0f) - 1;
			int dungeonSizeL3 = (int)Mathf.CeilToInt ((GlobalData.BOSSLEVEL / 6.0f) * 3.5f) - 1;
			int dungeonSizeL4 = (int)Mathf.CeilToInt ((GlobalData.BOSSLEVEL / 6.0f) * 4.5f) - 1;
			int dungeonSizeL5 = (int)Mathf.CeilToInt ((GlobalData.BOSSLEVEL / 6.0f) * 5.5f) - 1;

			while(placed != toPlaceCount){
				if (tilesLeft.Count == 0) {
					break;
				}
				// Six bands. With 12 tiles left: n1 = 2, then n2 to n6 are 4, 6, 8 and 10, and the
				// last is 12, clamped to 11.
				partV = Mathf.Ceil (tilesLeft.Count/6.0f);
				n1 = Mathf.RoundToInt (partV);
				n2 = n1 + n1;
				n2 = n2 >= tilesLeft.Count ? tilesLeft.Count - 1 : n2;
				n2 = n2 < 1 ? 1 : n2;
				n3 = n2 + n1;
				n3 = n3 >= tilesLeft.Count ? tilesLeft.Count - 1 : n3;
				n3 = n3 < 1 ? 1 : n3;
				n4 = n3 + n1;
				n4 = n4 >= tilesLeft.Count ? tilesLeft.Count - 1 : n4;
				n4 = n4 < 1 ? 1 : n4;
				n5 = n4 + n1;
				n5 = n5 >= tilesLeft.Count ? tilesLeft.Count - 1 : n5;
				n5 = n5 < 1 ? 1 : n5;
				n6 = n5 + n1;
				n6 = n6 >= tilesLeft.Count ? tilesLeft.Count - 1 : n6;
				n6 = n6 < 1 ? 1 : n6;
				rnd = UnityEngine.Random.Range (1, n1);
				tX = availableTilesX [tilesLeft [rnd - 1]];
				tY = availableTilesY [tilesLeft [rnd - 1]];
				if (mobToPlace.Count != 0) {
					mobLevel = mobLevels [0];
					// Each zone test pairs a lower and an upper threshold. Any level above
					// dungeonSizeL5 falls into the outermost band, 6.
					if (mobLevel <= dungeonSizeL) {
						rndZone = 1;
					} else if (mobLevel > dungeonSizeL && mobLevel <= dungeonSizeL2) {
						rndZone = 2;
					} else if (mobLevel > dungeonSizeL2 && mobLevel <= dungeonSizeL3) {
						rndZone = 3;
					} else if (mobLevel > dungeonSizeL3 && mobLevel <= dungeonSizeL4) {
						rndZone = 4;
					} else if (mobLevel > dungeonSizeL4 && mobLevel <= dungeonSizeL5) {
						rndZone = 5;
					} else if (mobLevel > dungeonSizeL5) {
						rndZone = 6;
					}
					bool ba = false;
					switch (rndZone) {
					case 1:
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 2:
						rnd = UnityEngine.Random.Range (n1, n2);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 3:
						rnd = UnityEngine.Random.Range (n2, n3);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 4:
						rnd = UnityEngine.Random.Range (n3, n4);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 5:
						rnd = UnityEngine.Random.Range (n4, n5);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 6:
						rnd = UnityEngine.Random.Range (n5, n6);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					}
					if (!ba) {
						rnd = UnityEngine.Random.Range (1, n6);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
					}
				}

				if (dataToPlace.Count != 0) {
					rnd = UnityEngine.Random.Range (1, n6);
					tX = availableTilesX [tilesLeft [rnd - 1]];
					tY = availableTilesY [tilesLeft [rnd - 1]];
					LevelData.dataObjectsLayer [tX, tY] = dataToPlace [0];
					dataToPlace.RemoveAt (0);
					tilesLeft.RemoveAt (rnd - 1);
					placed++;
				}


			} 
			break;
		case 3:
			// Nine zones, with thresholds scaled from BOSSLEVEL / 6. With BOSSLEVEL 60 they are 9,
			// 17, 24, 29, 35, 41, 47 and 53; levels above 53 use band 9.
			dungeonSizeL = (int)Mathf.RoundToInt (GlobalData.BOSSLEVEL / 6.0f)-1;
			dungeonSizeL2 = (int)Mathf.RoundToInt ((GlobalData.BOSSLEVEL / 6.0f)*1.8f)-1;
			dungeonSizeL3 = (int)Mathf.RoundToInt ((GlobalData.BOSSLEVEL / 6.0f)*2.5f)-1;
			dungeonSizeL4 = (int)Mathf.RoundToInt ((GlobalData.BOSSLEVEL / 6.0f)*3.0f)-1;
			dungeonSizeL5 = (int)Mathf.RoundToInt ((GlobalData.BOSSLEVEL / 6.0f)*3.6f)-1;
			int dungeonSizeL6 = (int)Mathf.RoundToInt ((GlobalData.BOSSLEVEL / 6.0f)*4.2f)-1;
			int dungeonSizeL7 = (int)Mathf.RoundToInt ((GlobalData.BOSSLEVEL / 6.0f)*4.8f)-1;
			int dungeonSizeL8 = (int)Mathf.RoundToInt ((GlobalData.BOSSLEVEL / 6.0f)*5.4f)-1;

			while(placed != toPlaceCount){
				if (tilesLeft.Count == 0) {
					break;
				}
				// Nine bands of roughly Count / 9 tiles each, built the same way as the 3- and
				// 6-band versions.
				partV = Mathf.Ceil (tilesLeft.Count/9.0f);
				n1 = Mathf.RoundToInt (partV);
				n2 = n1 + n1;
				n2 = n2 >= tilesLeft.Count ? tilesLeft.Count - 1 : n2;
				n2 = n2 < 1 ? 1 : n2;
				n3 = n2 + n1;
				n3 = n3 >= tilesLeft.Count ? tilesLeft.Count - 1 : n3;
				n3 = n3 < 1 ? 1 : n3;
				n4 = n3 + n1;
				n4 = n4 >= tilesLeft.Count ? tilesLeft.Count - 1 : n4;
				n4 = n4 < 1 ? 1 : n4;
				n5 = n4 + n1;
				n5 = n5 >= tilesLeft.Count ? tilesLeft.Count - 1 : n5;
				n5 = n5 < 1 ? 1 : n5;
				n6 = n5 + n1;
				n6 = n6 >= tilesLeft.Count ? tilesLeft.Count - 1 : n6;
				n6 = n6 < 1 ? 1 : n6;
				n7 = n6 + n1;
				n7 = n7 >= tilesLeft.Count ? tilesLeft.Count - 1 : n7;
				n7 = n7 < 1 ? 1 : n7;
				n8 = n7 + n1;
				n8 = n8 >= tilesLeft.Count ? tilesLeft.Count - 1 : n8;
				n8 = n8 < 1 ? 1 : n8;
				n9 = n8 + n1;
				n9 = n9 >= tilesLeft.Count ? tilesLeft.Count - 1 : n9;
				n9 = n9 < 1 ? 1 : n9;
				rnd = UnityEngine.Random.Range (1, n1);
				tX = availableTilesX [tilesLeft [rnd - 1]];
				tY = availableTilesY [tilesLeft [rnd - 1]];
				if (mobToPlace.Count != 0) {
					mobLevel = mobLevels [0];
					if (mobLevel <= dungeonSizeL) {
						rndZone = 1;
					} else if (mobLevel > dungeonSizeL && mobLevel <= dungeonSizeL2) {
						rndZone = 2;
					} else if (mobLevel > dungeonSizeL2 && mobLevel <= dungeonSizeL3) {
						rndZone = 3;
					} else if (mobLevel > dungeonSizeL3 && mobLevel <= dungeonSizeL4) {
						rndZone = 4;
					} else if (mobLevel > dungeonSizeL4 && mobLevel <= dungeonSizeL5) {
						rndZone = 5;
					} else if (mobLevel > dungeonSizeL5 && mobLevel <= dungeonSizeL6) {
						rndZone = 6;
					}else if (mobLevel > dungeonSizeL6 && mobLevel <= dungeonSizeL7) {
						rndZone = 7;
					}else if (mobLevel > dungeonSizeL7 && mobLevel <= dungeonSizeL8) {
						rndZone = 8;
					}else if (mobLevel > dungeonSizeL8) {
						rndZone = 9;
					}
					bool ba = false;
					switch (rndZone) {
					case 1:
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 2:
						rnd = UnityEngine.Random.Range (n1, n2);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 3:
						rnd = UnityEngine.Random.Range (n2, n3);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 4:
						rnd = UnityEngine.Random.Range (n3, n4);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 5:
						rnd = UnityEngine.Random.Range (n4, n5);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 6:
						rnd = UnityEngine.Random.Range (n5, n6);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 7:
						rnd = UnityEngine.Random.Range (n6, n7);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 8:
						rnd = UnityEngine.Random.Range (n7, n8);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					case 9:
						rnd = UnityEngine.Random.Range (n8, n9);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
						ba = true;
						break;
					}
					if (!ba) {
						rnd = UnityEngine.Random.Range (1, n9);
						tX = availableTilesX [tilesLeft [rnd - 1]];
						tY = availableTilesY [tilesLeft [rnd - 1]];
						LevelData.dataObjectsLayer [tX, tY] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						tilesLeft.RemoveAt (rnd - 1);
						placed++;
					}
				}

				if (dataToPlace.Count != 0) {
					rnd = UnityEngine.Random.Range (1, n9);
					tX = availableTilesX [tilesLeft [rnd - 1]];
					tY = availableTilesY [tilesLeft [rnd - 1]];
					LevelData.dataObjectsLayer [tX, tY] = dataToPlace [0];
					dataToPlace.RemoveAt (0);
					tilesLeft.RemoveAt (rnd - 1);
					placed++;
				}


			} 
			break;
		}
	}

	/// <summary>
	/// Does two passes over the board. The first counts eligible cells into toTest, lifts
	/// relocatable monsters and items, and records the player position. The second spirals outward
	/// from the player through TestDir and appends eligible cells to availableTilesX/Y in visit
	/// order until toTest is used up, leaving compte as the number appended.
	/// </summary>
	void TestAvailableTiles(){
		// Sized for the board minus a one-cell border on each side.
		availableTilesX = new int[(GlobalData.COLUMNS-2)*(GlobalData.ROWS-2)];
		availableTilesY = new int[(GlobalData.COLUMNS-2)*(GlobalData.ROWS-2)];
		// The grid is about twice the board size so a spiral centred on the player can reach every
		// board cell wherever the player stands.
		testLayer = new bool[(GlobalData.COLUMNS*2)+2,(GlobalData.ROWS*2)+2];
		dir = 1;
		compte = 0;
		int tX =0, tY = 0;
		int toTest = 0;
		xtest = GlobalData.COLUMNS + 1;
		ytest = GlobalData.ROWS + 1;
		for (int x = 0; x < GlobalData.COLUMNS; x++) {
			for (int y = 0; y < GlobalData.ROWS; y++) {
				testValues (x, y);
				// A cell is eligible when it has no tile, its special tile is neither 1 nor 2, and
				// it holds no player. A monster or item whose values[3] is 0 also excludes the
				// cell. testValues must run first because it fills indexValues and values for this
				// cell.
				if(!LevelData.dataTilesLayer [x, y] && (LevelData.dataSpecialTilesLayer [x, y] != 1) && (LevelData.dataSpecialTilesLayer [x, y] != 2) && (indexValues [0] != "PLAYER")){
					if (!(indexValues [0] == "MOB" && values[3] == 0)) {
						if (!(indexValues [0] == "ITEM" && values[3] == 0)) {
							toTest++;
						}
					}
				}
				// Objects with values[3] equal to 1 are queued for relocation, with a monster's
				// level taken from values[2]. The cell is then overwritten with a fixed
				// empty-object string.
				if (indexValues [0] == "MOB" && values[3]==1) {
					mobToPlace.Add (LevelData.dataObjectsLayer [x, y]);
					mobLevels.Add (values[2]);
					LevelData.dataObjectsLayer [x, y] = "0-0-0-1-0-0-0-0";
				} else if (indexValues [0] == "ITEM"&& values[3]==1) {
					dataToPlace.Add (LevelData.dataObjectsLayer [x, y]);
					LevelData.dataObjectsLayer [x, y] = "0-0-0-1-0-0-0-0";
				} else if (indexValues [0] == "PLAYER") {
					GlobalData.PlayerPosX = x;
					GlobalData.PlayerPosY = y;
				}
			}
		}

		// These are read after the first pass. If no PLAYER cell was found, the previous
		// GlobalData position is used.
		int tOffSetX = GlobalData.PlayerPosX;
		int tOffSetY = GlobalData.PlayerPosY;

		for (int x=0; x<=GlobalData.COLUMNS*2; x++) {
			for (int y=0; y<=GlobalData.ROWS*2; y++) {
				testLayer [x, y] = false;
			}
		}
		// The spiral starts at the grid centre, which stands for the player's own cell.
		testLayer [GlobalData.COLUMNS + 1, GlobalData.ROWS + 1] = true;
		// Maps grid coordinates to board coordinates. Example: COLUMNS 10 and player x 3 give
		// offSetX = -8, so the centre column 11 maps to board column 3.
		int offSetX = -(GlobalData.COLUMNS) + tOffSetX - 1;
		int offSetY = -(GlobalData.ROWS) + tOffSetY - 1;

		while (toTest!=0) {
			TestDir ();
			testLayer [xtest, ytest] = true;
			tX = xtest + offSetX;
			tY = ytest + offSetY;
			// Grid cells that fall outside the board are clamped to the nearest edge cell before
			// testing.
			if (tX < 0) {
				tX = 0;
			}
			if (tY < 0) {
				tY = 0;
			}

			if (tX > GlobalData.COLUMNS -1) {
				tX = GlobalData.COLUMNS-1;
			}
			if (tY > GlobalData.ROWS -1) {
				tY = GlobalData.ROWS-1;
			}
			testValues (tX, tY);
			// Uses the same eligibility test as the first pass, so every cell counted there can be
			// matched here. The nearest-first order comes from the spiral.
			if(!LevelData.dataTilesLayer [tX, tY] && (LevelData.dataSpecialTilesLayer [tX, tY] != 1) && (LevelData.dataSpecialTilesLayer [tX, tY] != 2) && (indexValues [0] != "PLAYER")){
				if (!(indexValues [0] == "MOB" && values[3] == 0)) {
					if (!(indexValues [0] == "ITEM" && values[3] == 0)) {
						availableTilesX [compte] = tX;
						availableTilesY [compte] = tY;
						compte++;
						toTest--;
					}
				}
			}
		}
	}

	/// <summary>
	/// Advances the cursor (xtest, ytest) by one cell so that repeated calls trace an outward
	/// square spiral around the centre. From the centre, the offsets visited are (+1,0), (+1,-1),
	/// (0,-1), (-1,-1), (-1,0), (-1,+1), (0,+1), (+1,+1) and then (+2,+1). The caller marks each
	/// visited cell in testLayer.
	/// </summary>
	void TestDir(){
		// Keeps dir within 1 to 4: a 5 left by the last turn wraps to 1, and 0 maps to 4.
		if (dir == 5) {
			dir = 1;
		}
		if (dir == 0) {
			dir = 4;
		}
		switch (dir) {
		case 1:
			// Step in this direction. Landing on a fresh cell means a turn on the next call.
			// Landing on a visited cell moves the cursor diagonally instead, to the unvisited
			// neighbour beside its old position, so it hugs the outside of the visited area.
			xtest++;
			if (!testLayer [xtest, ytest]) {
				dir++;
				
			} else if (!testLayer [xtest - 1, ytest + 1]) { 
				xtest--;
				ytest++;
				
			}
			break;
		case 2:
			ytest--;
			if (!testLayer [xtest, ytest]) {
				dir++;
				
			} else if (!testLayer [xtest + 1, ytest + 1]) { 
				ytest++;
				xtest++;
				
			}
			break;
		case 3:
			xtest--;
			if (!testLayer [xtest, ytest]) {
				dir++;
				
			} else if (!testLayer [xtest + 1, ytest - 1]) { 
				xtest++;
				ytest--;
				
			}
			break;
		case 4:
			ytest++;
			if (!testLayer [xtest, ytest]) {
				dir++;
				
			} else if (!testLayer [xtest - 1, ytest - 1]) { 
				ytest--;
				xtest--;
				
			}
			break;
		
		}
	}

	/// <summary>
	/// A special tile value of 3 at the destination reduces the count passed to TestFire by one and
	/// then calls fireOffPlayer.
	/// </summary>
	private void TestWater(int x, int y, int toMove){
		if (LevelData.dataSpecialTilesLayer [x, y] == 3) {
			TestFire (toMove - 1);
			fireOffPlayer ();
		} else {
			TestFire (toMove);
		}
	}
	/// <summary>
	/// Walks path steps 1 to toMove of aPathX/aPathY. Each step on a special tile 3 calls
	/// fireOffPlayer, and every other step calls TestFire(1).
	/// </summary>
	private void TestClickWater(int x, int y, int toMove){
		for (int i = 1; i <= toMove; i++) {
			if (LevelData.dataSpecialTilesLayer [aPathX[i], aPathY[i]] == 3) {
				fireOffPlayer ();
			} else {
				TestFire (1);
			}
		}
	} 
	/// <summary>
	/// Moves no monsters itself. It looks for a monster whose mobState is 3 and whose mobAttack is
	/// set, and if one exists while no fight is running, it starts an attack from that monster's
	/// location.
	/// </summary>
	private void MoveMonsters(){
		int lemonstre = -1;
		attackMe = false;
		for (int i = 0; i < listMonsters.Count; i++) {
			// If several monsters match, the last one in the list is used.
			if (listMonsters [i].mobState == 3 & listMonsters [i].mobAttack) {
				lemonstre = i;
				attackMe = true;
			}
		}
		// lemonstre is only read inside this branch, where attackMe guarantees it was set to a
		// valid index.
		if (attackMe & !inFight) {
			attackClicked = false;
			AudioController.Play ("MoveMob");
			GlobalData.boardX = listMonsters [lemonstre].locX;
			GlobalData.boardY = listMonsters [lemonstre].locY;
			firstHit = true;
			cantRun = true;
			// When moreThanOne is set, the player's move is finished before the attack begins.
			if(moreThanOne){
				FinishMovePlayer (smoothMove);
			}
			GlobalData.MOB_LOCX = listMonsters [lemonstre].locX;
			GlobalData.MOB_LOCY = listMonsters [lemonstre].locY;
			StartAttack (listMonsters[lemonstre].locX, listMonsters[lemonstre].locY);
		}
	}
}
