/*
 * Scatters the level's movable mobs and items over free tiles, so that mobs with lower levels land
 * near the player and higher levels land farther away. It also holds a few turn-time helpers for
 * tiles and monsters. CalcRandom first calls TestAvailableTiles, which lifts every mob and item
 * with values[3] equal to 1 out of LevelData.dataObjectsLayer into mobToPlace, mobLevels and
 * dataToPlace. TestAvailableTiles then walks a spiral outward from the player's cell and fills
 * availableTilesX/Y with free tiles in the order it reaches them. CalcRandom cuts that ordered
 * list into 3, 6 or 9 bands by GlobalData.DUNGEON_SIZE and writes each lifted object back into a
 * tile from the band its level selects. TestDir is the single spiral step and shares dir, xtest,
 * ytest and testLayer with TestAvailableTiles.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using ES2Types;

public partial class GameManagerRPG : MonoBehaviour {
	/// <summary>
	/// Each loop pass can place one mob and then one item, and every placement removes its tile
	/// entry, so no two objects are written to the same list entry.
	/// </summary>
	void CalcRandom()
	{
		// The lists are cleared before TestAvailableTiles appends to them, and that call must come
		// before the index list is built because it sets compte and the availableTiles arrays.
		dataToPlace.Clear ();
		mobToPlace.Clear ();
		mobLevels.Clear();
		TestAvailableTiles ();
		// TilesAvailableIndex holds positions into availableTilesX/Y, not grid coordinates. Used
		// entries are removed, so later entries shift down, and the band bounds are recomputed on
		// every pass from the shrinking count.
		List<int> TilesAvailableIndex = new List<int>();  
		TilesAvailableIndex.Clear ();
		// max is the number of objects to place and compteur counts placements. The loop ends when
		// they match or when the index list is empty, and in the second case the remaining objects
		// are not written back.
		int max = dataToPlace.Count + mobToPlace.Count;

		for (int i = 0; i < compte; i++) {
			TilesAvailableIndex.Add (i);	
		}
		int x=0;
		int y=0;
		int compteur = 0;

		float value;
		int index1,index2,index3,index4,index5,index6,index7,index8,index9;
		// ty holds the level of the mob at the head of mobToPlace. indexGroup starts at 1 and
		// keeps its last value between passes.
		int ty = 1;
		int indexGroup = 1;
		switch (GlobalData.DUNGEON_SIZE) 
		{
		case 1:
			
			// Size 1 splits levels at a third and two thirds of BOSSLEVEL. With BOSSLEVEL 12,
			// maxGroup1 is 4 and minGroup2 is 8, so levels up to 4 are group 1, levels 5 to 8 are
			// group 2, and levels above 8 are group 3.
			int maxGroup1 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 3f)  ;
			int minGroup2 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 3f * 2f)  ;

			while (compteur!=max) 
			{
				if (TilesAvailableIndex.Count == 0) break;
				// Each band is a third of the remaining list. With 30 entries, index1 is 10,
				// index2 is 20, and index3 is 30 clamped to 29. Every bound after the first is
				// clamped into 1..Count-1 so that the draws stay inside the list.
				value = 	Mathf.Ceil (TilesAvailableIndex.Count / 3f);
				index1 = Mathf.RoundToInt (value); 
				index2 = index1 + index1;
				index2 = index2 >= TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index2;
				index2 = index2 < 1 ? 1 : index2;
				index3 = index2 + index1;
				index3 = index3>=TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index3;
				index3 = index3 < 1 ? 1 : index3;

				// Random.Range with int bounds excludes the upper bound, and 1 is subtracted to
				// get a list position. With index1 10, this draws positions 0 to 8. Only group 1
				// uses this tile; the other groups redraw from their own band.
				int indexR = Random.Range (1, index1);
				x = availableTilesX [TilesAvailableIndex [indexR - 1]];
				y = availableTilesY [TilesAvailableIndex [indexR - 1]];

				if (mobToPlace.Count!=0) 
				{
					// Mobs are taken in the order the scan found them. mobLevels stays parallel to
					// mobToPlace because both are removed at index 0 together.
					ty = mobLevels[0];
					if (ty <= maxGroup1) 
					{
						indexGroup = 1;
					}else if (ty > maxGroup1 && ty <= minGroup2 ) {
						indexGroup = 2;
					}else if (ty > minGroup2) {
						indexGroup = 3;
					}

					bool stop = false;
					switch (indexGroup)
					{
					case 1:
						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR-1);
						compteur++;
						stop = true;
						break;
					case 2:
						// Group 2 draws from index1 up to index2 exclusive. With 30 entries, that
						// is list positions 9 to 18, the middle band.
						indexR = Random.Range (index1, index2);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;	
					case 3:
						// Group 3 takes the band reached last by the spiral. With 30 entries, that
						// is positions 19 to 27.
						indexR = Random.Range (index2, index3);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;
					
						break;
					}
					// Runs only when indexGroup matched no case above, and then draws from the
					// whole banded range.
					if (!stop)
					{
						indexR = Random.Range (1, index3);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
					}

				}

				// Items ignore bands and take any position from 0 to index3-2. index3 was computed
				// before this pass's mob removal, but it was at most the old Count-1, so the draw
				// still fits the shrunken list.
				if (dataToPlace.Count!=0) 
				{
					indexR = Random.Range (1, index3);
					x = availableTilesX [TilesAvailableIndex [indexR - 1]];
					y = availableTilesY [TilesAvailableIndex [indexR - 1]];

					LevelData.dataObjectsLayer [x, y] = dataToPlace [0];
					dataToPlace.RemoveAt (0);
					TilesAvailableIndex.RemoveAt (indexR-1);
					compteur++;
				}
			}
			break;

		case 2:
			// Size 2 uses six level groups cut at ceilings of BOSSLEVEL sixths minus 1. With
			// BOSSLEVEL 12, the cuts are 1, 3, 6, 8 and 10, so level 7 falls in group 4 and level
			// 11 in group 6.
			int maxGroup2 = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f )  -1;
			int minGroup3 = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f * 2f ) -1 ;
			int minGroup4 = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f *3.5f) -1  ;
			int minGroup5 = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f *4.5f) -1  ;
			int minGroup6 = Mathf.CeilToInt(GlobalData.BOSSLEVEL / 6f * 5.5f) -1  ;
			while (compteur!=max) 
			{
				if (TilesAvailableIndex.Count == 0) break;
				// Six bands of a sixth of the remaining list each. With 60 entries, index1 is 10
				// and the bounds are 20, 30, 40, 50, and 60 clamped to 59.
				value = 	Mathf.Ceil (TilesAvailableIndex.Count / 6f );

				index1 = Mathf.RoundToInt (value); 
				index2 = index1 + index1;
				index2 = index2 >= TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index2;
				index2 = index2 < 1 ? 1 : index2;
				index3 = index2 + index1;
				index3 = index3>=TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index3;
				index3 = index3 < 1 ? 1 : index3;
				index4 = index3 + index1;
				index4 = index4>=TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index4;
				index4 = index4 < 1 ? 1 : index4;
				index5 = index4 + index1;
				index5 = index5>=TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index5;
				index5 = index5 < 1 ? 1 : index5;
				index6 = index5 + index1;
				index6 = index6>=TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index6;
				index6 = index6 < 1 ? 1 : index6;

				// First-band tile, kept only for group 1.
				int indexR = Random.Range (1, index1);
				x = availableTilesX [TilesAvailableIndex [indexR - 1]];
				y = availableTilesY [TilesAvailableIndex [indexR - 1]];

				if (mobToPlace.Count!=0) 
				{
					ty = mobLevels[0];
					if (ty <= maxGroup2) 
					{
						indexGroup = 1;
					}else if (ty > maxGroup2 && ty <= minGroup3 ) {
						indexGroup = 2;
					}else if (ty > minGroup3 && ty <= minGroup4) {
						indexGroup = 3;
					}else if (ty > minGroup4 && ty <= minGroup5) {
						indexGroup = 4;
					}else if (ty > minGroup5 && ty <= minGroup6) {
						indexGroup = 5;
					}else if (ty > minGroup6) {
						indexGroup = 6;
					}

					bool stop = false;
					// Group k draws from the bound below it up to bound k exclusive, so each
					// higher level group lands in a band the spiral reached later.
					switch (indexGroup)
					{
					case 1:
						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR-1);
						compteur++;
						stop = true;
						break;
					case 2:
						indexR = Random.Range (index1, index2);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;	
					case 3:
						indexR = Random.Range (index2, index3);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;
					case 4:
						indexR = Random.Range (index3, index4);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;
					case 5:
						indexR = Random.Range (index4, index5);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;
					case 6:
						indexR = Random.Range (index5, index6);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;
					}
					if (!stop)
					{
						indexR = Random.Range (1, index6);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
					}

				}

				if (dataToPlace.Count!=0) 
				{
					// Items draw from the whole banded range up to index6.
					indexR = Random.Range (1, index6);
					x = availableTilesX [TilesAvailableIndex [indexR - 1]];
					y = availableTilesY [TilesAvailableIndex [indexR - 1]];

					LevelData.dataObjectsLayer [x, y] = dataToPlace [0];
					dataToPlace.RemoveAt (0);
					TilesAvailableIndex.RemoveAt (indexR-1);
					compteur++;
				}
			} 
			break;

		case 3:
			// Size 3 uses nine groups with rounded cuts minus 1. With BOSSLEVEL 12, the cuts are
			// 1, 3, 4, 5, 6, 7, 9 and 10, so level 8 or 9 falls in group 7 and anything above 10
			// falls in group 9.
			int maxGroup11 = Mathf.RoundToInt(GlobalData.BOSSLEVEL /6f )-1;
			int minGroup21 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f * 1.8f )-1;
			int minGroup31 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f * 2.5f )-1;
			int minGroup41 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f *3f )-1;
			int minGroup51 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f *3.6f )-1;
			int minGroup61 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f *4.2f)-1;
			int minGroup71 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f *4.8f)-1;
			int minGroup81 = Mathf.RoundToInt(GlobalData.BOSSLEVEL / 6f * 5.4f)-1;
			while (compteur!=max) 
			{
				if (TilesAvailableIndex.Count == 0) break;
				// Nine bands of a ninth of the remaining list. With 90 entries, each band holds 10
				// positions until the clamp at Count-1.
				value = 	Mathf.Ceil (TilesAvailableIndex.Count / 9f );
				index1 = Mathf.RoundToInt (value); 
				index2 = index1 + index1;
				index2 = index2 >= TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index2;
				index2 = index2 < 1 ? 1 : index2;

				index3 = index2 + index1;
				index3 = index3>=TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index3;
				index3 = index3 < 1 ? 1 : index3;

				index4 = index3 + index1;
				index4 = index4>=TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index4;
				index4 = index4 < 1 ? 1 : index4;

				index5 = index4 + index1;
				index5 = index5>=TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index5;
				index5 = index5 < 1 ? 1 : index5;

				index6 = index5 + index1;
				index6 = index6>=TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index6;
				index6 = index6 < 1 ? 1 : index6;

				index7 = index6 + index1;
				index7 = index7>=TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index7;
				index7 = index7 < 1 ? 1 : index7;

				index8 = index7 + index1;
				index8 = index8>=TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index8;
				index8 = index8 < 1 ? 1 : index8;

				index9 = index8 + index1;
				index9 = index9>=TilesAvailableIndex.Count? TilesAvailableIndex.Count-1:index9;
				index9 = index9 < 1 ? 1 : index9;

				int indexR = Random.Range (1, index1);
				x = availableTilesX [TilesAvailableIndex [indexR - 1]];
				y = availableTilesY [TilesAvailableIndex [indexR - 1]];

				if (mobToPlace.Count!=0) 
				{
					ty = mobLevels[0];
					if (ty <= maxGroup11) 
					{
						indexGroup = 1;
					}else if (ty > maxGroup11 && ty <= minGroup21 ) {
						indexGroup = 2;
					}else if (ty > minGroup21 && ty <= minGroup31) {
						indexGroup = 3;
					}else if (ty > minGroup31 && ty <= minGroup41) {
						indexGroup = 4;
					}else if (ty > minGroup41 && ty <= minGroup51) {
						indexGroup = 5;
					}else if (ty > minGroup51 && ty <= minGroup61) {
						indexGroup = 6;
					}else if (ty > minGroup61 && ty <= minGroup71) {
						indexGroup = 7;
					}else if (ty > minGroup71 && ty <= minGroup81) {
						indexGroup = 8;
					}else if (ty > minGroup81) {
						indexGroup = 9;
					}

					bool stop = false;
					// Same pattern as the smaller sizes: group 1 reuses the first-band tile, and
					// group k draws between bounds k-1 and k.
					switch (indexGroup)
					{
					case 1:
						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR-1);
						compteur++;
						stop = true;
						break;
					case 2:
						indexR = Random.Range (index1, index2);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;	
					case 3:
						indexR = Random.Range (index2, index3);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;
					case 4:
						indexR = Random.Range (index3, index4);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;
					case 5:
						indexR = Random.Range (index4, index5);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;
					case 6:
						indexR = Random.Range (index5, index6);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;
					case 7:
						indexR = Random.Range (index6, index7);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;
					case 8:
						indexR = Random.Range (index7, index8);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;
					case 9:
						indexR = Random.Range (index8, index9);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
						stop = true;

						break;
					}
					if (!stop)
					{
						indexR = Random.Range (1, index9);
						x = availableTilesX [TilesAvailableIndex [indexR - 1]];
						y = availableTilesY [TilesAvailableIndex [indexR - 1]];

						LevelData.dataObjectsLayer [x, y] = mobToPlace [0];
						mobToPlace.RemoveAt (0);
						mobLevels.RemoveAt (0);
						TilesAvailableIndex.RemoveAt (indexR - 1);
						compteur++;
					}

				}

				if (dataToPlace.Count!=0) 
				{
					// Items draw from the whole banded range up to index9.
					indexR = Random.Range (1, index9);
					x = availableTilesX [TilesAvailableIndex [indexR - 1]];
					y = availableTilesY [TilesAvailableIndex [indexR - 1]];

					LevelData.dataObjectsLayer [x, y] = dataToPlace [0];
					dataToPlace.RemoveAt (0);
					TilesAvailableIndex.RemoveAt (indexR-1);
					compteur++;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Scans the grid once to count free tiles and lift movable objects, then walks the spiral
	/// until it has recorded that many free tiles. It leaves compte as the number recorded.
	/// </summary>
	void TestAvailableTiles()
	{
		// compte indexes both arrays in step, so entry i of X and entry i of Y form one tile.
		availableTilesX = new int[(GlobalData.COLUMNS-2)*(GlobalData.ROWS-2)];
		availableTilesY = new int[(GlobalData.COLUMNS-2)*(GlobalData.ROWS-2)];
		// testLayer marks visited spiral cells. Its centre (COLUMNS+1, ROWS+1) stands for the
		// player's cell, and the size of twice the grid plus a margin lets the spiral reach a full
		// grid width in every direction from any player position.
		testLayer = new bool[GlobalData.COLUMNS*2+2,GlobalData.ROWS*2+2];
		dir = 1;
		compte = 0;
		int val1 = 0;
		int val2 = 0;
		// The spiral starts at the centre of testLayer, which maps back to the player's cell.
		xtest = GlobalData.COLUMNS +1;
		ytest = GlobalData.ROWS+1;
		// dataToTest is the number of free tiles the spiral must find before it stops.
		int dataToTest = 0;
		for (int x=0; x<GlobalData.COLUMNS; x++) {
			for (int y=0; y<GlobalData.ROWS; y++) {
				testValues (x, y);
				// After testValues for this cell, a tile counts as not free when dataTilesLayer is
				// set, its special tile is 1 or 2, or it holds the player or a mob or item whose
				// values[3] is 0. Mobs and items with values[3] equal to 1 count as free because
				// they are lifted just below.
				if (LevelData.dataTilesLayer [x, y] || LevelData.dataSpecialTilesLayer [x, y] == 1 || LevelData.dataSpecialTilesLayer [x, y] == 2 || indexValues [0] == "PLAYER" || (indexValues [0] == "MOB" && values [3] == 0) || (indexValues [0] == "ITEM" && values [3] == 0)) {
				} else {
					dataToTest++;
				}

				// Lifted mobs keep their level from values[2] in mobLevels. Their cell is
				// overwritten with "0-0-0-1" before CalcRandom writes objects back.
				if (indexValues [0] == "MOB" && values [3] == 1) {
					mobToPlace.Add (LevelData.dataObjectsLayer [x, y]);
					mobLevels.Add (values [2]);
					LevelData.dataObjectsLayer [x, y] = "0-0-0-1";
				} else if (indexValues [0] == "ITEM" && values [3] == 1) {
					dataToPlace.Add (LevelData.dataObjectsLayer [x, y]);
					LevelData.dataObjectsLayer [x, y] = "0-0-0-1";
				} else if (indexValues [0] == "PLAYER") {
					// The player's cell is recorded during this scan, and the spiral below starts
					// from it, so the scan must run first.
					GlobalData.PlayerPosX = x;
					GlobalData.PlayerPosY = y;
				}
			}
		}

		int indexXX = GlobalData.PlayerPosX;
		int indexYY = GlobalData.PlayerPosY;
		for (int x = 0; x <= GlobalData.COLUMNS*2; x++) 
		{
			for (int y = 0; y <= GlobalData.ROWS*2; y++) 
			{
				testLayer [x, y] = false;
			}
		}
		// Marks the centre as visited so that the spiral never records the player's own cell.
		testLayer [GlobalData.COLUMNS+1, GlobalData.ROWS+1] = true;

		// These offsets turn spiral coordinates into grid coordinates: val1 = xtest - COLUMNS +
		// PlayerPosX - 1, so the centre COLUMNS+1 maps back to PlayerPosX.
		int minusX = -GlobalData.COLUMNS + indexXX - 1;
		int minusY = -GlobalData.ROWS + indexYY - 1;

		// Each pass takes one spiral step and marks it visited. Free tiles are appended in the
		// order the spiral reaches them, which gives CalcRandom's bands their near-to-far
		// ordering.
		while (dataToTest != 0) {
			TestDir ();
			testLayer [xtest, ytest] = true;
			val1 = xtest + minusX;
			val2 = ytest + minusY;

			// Spiral cells outside the grid are clamped onto its border before testValues and the
			// layer lookups.
			if (val1 < 0)
				val1 = 0;
			if (val2 < 0)
				val2 = 0;			
			if (val1 > GlobalData.COLUMNS - 1)
				val1 = GlobalData.COLUMNS - 1;
			if (val2 > GlobalData.ROWS - 1)
				val2 = GlobalData.ROWS - 1;

			testValues (val1, val2);

			if (LevelData.dataTilesLayer [val1, val2] || LevelData.dataSpecialTilesLayer [val1, val2] == 1 || LevelData.dataSpecialTilesLayer [val1, val2] == 2 || indexValues [0] == "PLAYER" || (indexValues [0] == "MOB" && values [3] == 0) || (indexValues [0] == "ITEM" && values [3] == 0)) {				
			} else {
				availableTilesX [compte] = val1;
				availableTilesY [compte] = val2;
				compte++;
				dataToTest--;
			}
		}
	}

	/// <summary>
	/// Moves (xtest, ytest) one cell along a square spiral without marking it, because the caller
	/// marks it. Directions 1 to 4 step +x, -y, -x and +y, and dir wraps from 5 to 1 and from 0 to
	/// 4. Landing on an unvisited cell turns to the next direction. Landing on a visited cell
	/// instead tries the diagonal that undoes the step and moves sideways, which keeps the walk
	/// hugging the visited cells. Starting from the centre (c,c) with dir 1, it visits (c+1,c),
	/// (c+1,c-1) and (c,c-1), then finds (c,c) visited and moves to (c-1,c-1).
	/// </summary>
	void TestDir()
	{
			if (dir == 5) {
				dir = 1;
			}

			if (dir == 0) {
				dir = 4;
			}

			switch (dir) {
			case 1:
				xtest = xtest + 1;
				if (testLayer [xtest, ytest]) {
					if (!testLayer [xtest - 1, ytest + 1]) {
						xtest = xtest - 1;
						ytest = ytest + 1;
					}
				} else {
					dir = dir + 1;
				}
				break;
			case 2:
				ytest = ytest - 1;
				if (testLayer [xtest, ytest]) {
					if (!testLayer [xtest + 1, ytest + 1]) {
						ytest = ytest + 1;
						xtest = xtest + 1;
					}
				} else {
					dir = dir + 1;
				}
				break;
			case 3:
				xtest = xtest - 1;
				if (testLayer [xtest, ytest]) {
					if (!testLayer [xtest + 1, ytest - 1]) {
						xtest = xtest + 1;
						ytest = ytest - 1;
					}
				} else {
					dir = dir + 1;
				}
				break;
			case 4:
				ytest = ytest + 1;
				if (testLayer [xtest, ytest]) {
					if (!testLayer [xtest - 1, ytest - 1]) {
						ytest = ytest - 1;
						xtest = xtest - 1;
					}
				} else {
					dir = dir + 1;
				}
				break;
			}
	}

	/// <summary>
	/// On special tile 3 at (x, y), TestFire receives one less than toMove and fireOffPlayer
	/// follows. Otherwise TestFire receives toMove unchanged.
	/// </summary>
	void TestWater (int x, int y, int toMove)
	{
		if (LevelData.dataSpecialTilesLayer [x, y] == 3) {
			TestFire (toMove - 1);
			fireOffPlayer ();
		} else {
			TestFire (toMove);
		}
	}

	/// <summary>
	/// Checks path entries 1 to toMove of aPathX/aPathY, skipping entry 0. Each step on special
	/// tile 3 calls fireOffPlayer, and every other step calls TestFire(1).
	/// </summary>
	void TestClickWater (int x, int y, int toMove)
	{
		for (int i = 1; i <= toMove; i++) {
			if (LevelData.dataSpecialTilesLayer [aPathX [i], aPathY [i]] == 3) {
				fireOffPlayer ();
			} else {
				TestFire (1);
			}
		}
	}

	/// <summary>
	/// Looks for a monster whose mobState is DOWN and whose mobAttack is set. If several match, the
	/// last one in listMonsters wins because monsterIndex is overwritten. attackMe is reset first
	/// so that it stays false when none match.
	/// </summary>
	void MoveMonsters()
	{
		int monsterIndex = -1;
		attackMe = false;
		for (int i = 0; i < listMonsters.Count; i++) {
			if (listMonsters [i].mobState == eMobDirection.DOWN & listMonsters [i].mobAttack) {
				monsterIndex = i;
				attackMe = true;	
			}
		}
		// The attack starts only outside a fight. When moreThanOne is set,
		// FinishMovePlayer(smoothMove) runs first, and then the monster's location is copied into
		// boardX/Y and MOB_LOCX/Y before StartAttack receives it.
		if (attackMe & !inFight) {
			attackClicked = false;
			AudioController.Play ("MoveMob");
			GlobalData.boardX = listMonsters [monsterIndex].locX;
			GlobalData.boardY = listMonsters [monsterIndex].locY;
			firstHit = true;
			cantRun = true;
			if (moreThanOne) {
				FinishMovePlayer (smoothMove);
			}
			GlobalData.MOB_LOCX = listMonsters [monsterIndex].locX;
			GlobalData.MOB_LOCY = listMonsters [monsterIndex].locY; 
			StartAttack (listMonsters [monsterIndex].locX, listMonsters [monsterIndex].locY); 
		}
	}
}
